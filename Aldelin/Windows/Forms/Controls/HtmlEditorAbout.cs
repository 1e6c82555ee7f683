/*
 * Builds a small fixed-size about dialog that shows the HtmlEditor version. GetHtmlEditorAbout
 * hands out one instance at a time and creates a new one once the previous instance has been
 * disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Aldelin.Windows.Forms.Controls
{
    /// <summary>
    /// HtmlEditor 关于窗体
    /// </summary>
    public class HtmlEditorAbout : Form
    {
        private static HtmlEditorAbout mHtmlEditorAbout = null;

        private HtmlEditorAbout()
        {
            Label info = new Label();
            info.Dock = DockStyle.Fill;
            info.TextAlign = ContentAlignment.MiddleCenter;
            info.Text = "HtmlEditor\r\nVer " + typeof(HtmlEditor).Assembly.GetName().Version.ToString(3) + "\r\nPowered By Aldelin";
            this.Controls.Add(info);
            this.ClientSize = new Size(260, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "关于 HtmlEditor";
        }

        /// <summary>
        /// 获取窗体的唯一实例
        /// </summary>
        public static HtmlEditorAbout GetHtmlEditorAbout()
        {
            // A disposed form cannot be shown again, so it is replaced rather than returned.
            if (mHtmlEditorAbout == null || mHtmlEditorAbout.IsDisposed)
            {
                mHtmlEditorAbout = new HtmlEditorAbout();
            }
            return mHtmlEditorAbout;
        }
    }
}
