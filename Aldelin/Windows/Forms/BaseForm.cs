/*
 * Gives Windows forms a FindControl that looks up a control by name anywhere in the form's control
 * tree.
 */
using System;
using System.Windows.Forms;

namespace Aldelin.Windows.Forms
{
    /// <summary>
    /// AldeLin 基本窗体
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// 取窗体上指定名称的控件
        /// </summary>
        /// <param name="name">控件名称</param>
        /// <returns>控件对象</returns>
        public Control FindControl(string name)
        {
            Control[] cs = this.Controls.Find(name, true);
            if (cs != null)
            {
                try
                {
                    // Controls.Find searches nested controls too and returns an array. When it is
                    // empty, indexing throws and the catch returns null; otherwise the first match
                    // is returned.
                    return cs[0];
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else return null;
        }
    }
}
