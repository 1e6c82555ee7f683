/*
 * The contract a host gives plugins: the function menu that menu services add items to, plus the
 * editor's current text.
 */
using System.Windows.Forms;

namespace BlogWriter.Interface
{
    public interface IHost
    {
        /// <summary>
        /// 功能菜单
        /// </summary>
        ToolStripMenuItem FunctionMenu
        {
            get;
        }
        /// <summary>
        /// 编辑器当前的Value值
        /// </summary>
        string Editor_Value
        {
            get;
            set;
        }

    }
}
