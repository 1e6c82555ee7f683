/*
 * Lets the user type a file path or pick one in a file dialog, then appends an HTML download link
 * for it to the end of the host editor's content and closes.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Aldelin.BlogWriterPlugins
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void 浏览_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "所有文件|*.*";
            // Clearing the name stops the dialog from proposing the designer's placeholder
            // "openFileDialog1".
            openFileDialog1.FileName = "";
            DialogResult dr = openFileDialog1.ShowDialog();
            // If the user cancels or the selection is blank, the text box keeps its current text.
            if (dr == DialogResult.OK && openFileDialog1.FileName.Trim() != "")
            {
                FileName.Text = openFileDialog1.FileName;
            }
        }

        private void 确定_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input does nothing, and the form stays open.
            if (FileName.Text.Trim() != "")
            {
                BlogWriter.Interface.IHost host = BlogWriter.Interface.App.Host;
                string all = host.Editor_Value;
                // Single quotes become &#39; so the path cannot end the single-quoted href. The
                // link text shows only the file name: for example, C:\docs\a.zip displays as
                // "a.zip".
                host.Editor_Value =
                    all + "<a href='"
                    + FileName.Text.Replace("'", "&#39;") + "' target='_blank'>单击这里下载 "
                    + Path.GetFileName(FileName.Text) + "</a>";
                this.Close();
            }
        }
    }
}
