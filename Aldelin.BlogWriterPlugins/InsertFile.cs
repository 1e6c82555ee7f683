/*
 * Plugin that adds a menu item through the host's function menu service. Clicking the item opens
 * the file-link dialog, which writes into the host editor.
 */
using System;
using BlogWriter.Interface;
using System.Windows.Forms;
using BlogWriter.Interface.Service;

namespace Aldelin.BlogWriterPlugins
{
    public class InsertFile : IPlugin
    {
        #region IPlugin 成员

        /// <summary>
        /// Builds a new info object on every read, so callers never share one instance.
        /// </summary>
        public PlugBaseInfo BaseInfo
        {
            get 
            {
                PlugBaseInfo info = new PlugBaseInfo();
                info.Name = "插入文件";
                info.Readme = "提供插入文件下载连接功能 \r\n Powered By Aldelin";
                info.Type = "FunctionMenu";
                return info;
            }
        }

        public void Start()
        {
            FunctionMenuService service = new FunctionMenuService();
            ToolStripMenuItem ti = new ToolStripMenuItem("插入文件(&F)");
            ti.Click += new EventHandler(ti_Click);
            service.AddMenuItem("插入文件", ti);
        }

        void ti_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and the using block disposes it after it closes. Each click
            // therefore gets a fresh form with an empty path.
            using (Form1 form = new Form1())
            {
                form.ShowDialog();
            }
        }
        #endregion
    }
}
