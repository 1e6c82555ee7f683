/*
 * Plugin that adds a menu item for previewing in a browser. When clicked, it writes the editor's
 * current content to Pre.htm in a Temp folder under the startup path, then hands that file path to
 * Form2.
 */
using System;
using System.Text;
using BlogWriter.Interface;
using System.Windows.Forms;
using BlogWriter.Interface.Service;
using System.IO;

namespace Aldelin.BlogWriterPlugins
{
    public class PreBrowser : IPlugin
    {
        #region IPlugin 成员

        public PlugBaseInfo BaseInfo
        {
            get
            {
                PlugBaseInfo info = new PlugBaseInfo();
                info.Name = "在浏览器中预览";
                info.Readme = "提供在浏览器中预览功能 \r\n Powered By Aldelin";
                info.Type = "FunctionMenu";
                return info;
            }
        }

        public void Start()
        {
            FunctionMenuService service = new FunctionMenuService();
            ToolStripMenuItem ti = new ToolStripMenuItem("在浏览器中预览(&B)");
            ti.Click += new EventHandler(ti_Click);
            service.AddMenuItem("在浏览器中预览", ti);
        }

        void ti_Click(object sender, EventArgs e)
        {
            string tempdir = Application.StartupPath + "\\Temp\\";
            // The folder must exist first, because File.WriteAllText does not create missing
            // directories.
            if (!Directory.Exists(tempdir))
            {
                Directory.CreateDirectory(tempdir);
            }
            tempdir += "Pre.htm";
            string value = BlogWriter.Interface.App.Host.Editor_Value;
            // Each preview overwrites the same file, so only the latest editor content is kept on
            // disk.
            File.WriteAllText(tempdir, value,Encoding.Default);
            // The form is shown first, then given the file path, then focused.
            Form2.Get().Show();
            Form2.Get().PreUrl(tempdir);
            Form2.Get().Focus();
        }

        #endregion
    }
}
