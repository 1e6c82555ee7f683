/*
 * Returns a new GUID as a string in the default hyphenated form.
 */
using System;

namespace BlogWriter.Core.Public
{
    public class Function
    {
        #region 公共方法

        public static string GetGuid()
        {
            return Guid.NewGuid().ToString();
        }
        #endregion
    }
}
