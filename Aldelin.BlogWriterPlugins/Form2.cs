/*
 * Keeps one reusable window that shows a web page in an embedded browser control. Callers get it
 * through Get and call PreUrl, which navigates to the address and puts it in the title bar. Once a
 * previous window has been disposed, Get builds a new one.
 */
using System;
using System.Windows.Forms;

namespace Aldelin.BlogWriterPlugins
{
    /// <summary>
    /// 预览窗体
    /// </summary>
    public class Form2 : Form
    {
        private static Form2 mForm2 = null;
        private WebBrowser webBrowser;

        private Form2()
        {
            this.webBrowser = new WebBrowser();
            this.webBrowser.Dock = DockStyle.Fill;
            this.Controls.Add(this.webBrowser);
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Text = "在浏览器中预览";
        }

        /// <summary>
        /// 获取预览窗体;上一个窗体关闭后返回新的窗体
        /// </summary>
        public static Form2 Get()
        {
            if (mForm2 == null || mForm2.IsDisposed)
            {
                mForm2 = new Form2();
            }
            return mForm2;
        }

        /// <summary>
        /// 显示指定路径的网页
        /// </summary>
        public void PreUrl(string path)
        {
            this.webBrowser.Navigate(path);
            this.Text = "在浏览器中预览 - " + path;
        }
    }
}
