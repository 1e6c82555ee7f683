/*
 * Writes text to a file with each byte XORed by 22, and reads such files back by applying the same
 * XOR, which reverses it.
 */
using System;
using System.Text;

namespace BlogWriter.Core.IO
{
    public class File
    {
        public static void EnCodeWriteAllText(string filepath, string context)
        {
            byte[] byt = System.Text.Encoding.Default.GetBytes(context);
            int length = byt.Length;
            for (int i = 0; i < length; i++)
            {
                byt[i] = Convert.ToByte(byt[i] ^ 22);
            }
            System.IO.File.WriteAllBytes(filepath, byt);
        }

        public static string DeCodeReadeAllText(string filepath)
        {
            byte[] file = System.IO.File.ReadAllBytes(filepath);
            int fileLength = file.Length;
            for (int i = 0; i < fileLength; i++)
            {
                file[i] = Convert.ToByte(file[i] ^ 22);
            }
            // Both methods use the system default encoding, so text round-trips only under the
            // same code page.
            return System.Text.Encoding.Default.GetString(file);
        }

    }
}
