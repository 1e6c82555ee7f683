/*
 * Builds the application's about dialog from the executing assembly's product name and three-part
 * version. Get hands out one instance at a time and rebuilds it after the previous one has been
 * disposed.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BlogWriter
{
    /// <summary>
    /// 关于窗体
    /// </summary>
    public class AboutForm : Form
    {
        private static AboutForm mAboutForm = null;

        private AboutForm()
        {
            Label info = new Label();
            info.Dock = DockStyle.Fill;
            info.TextAlign = ContentAlignment.MiddleCenter;
            // The label text is made of the product name, the version and a fixed description,
            // placed on separate lines.
            info.Text = AssemblyProduct + "\r\nVer " + AssemblyVersion + "\r\n\r\n用 HTML 撰写博客文章,并通过 MetaWeblog API 发布。";
            this.Controls.Add(info);
            this.ClientSize = new Size(320, 140);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "关于 " + AssemblyProduct;
        }

        /// <summary>
        /// 获取窗体的唯一实例
        /// </summary>
        public static AboutForm Get()
        {
            if (mAboutForm == null || mAboutForm.IsDisposed)
            {
                mAboutForm = new AboutForm();
            }
            return mAboutForm;
        }

        #region 程序集属性
        /// <summary>
        /// 程序集版本(主.次.生成)
        /// </summary>
        public string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(3); }
        }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string AssemblyProduct
        {
            // Reads the AssemblyProduct attribute of the executing assembly; the constructor uses
            // it for both the label and the title bar.
            get { return ((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute))).Product; }
        }
        #endregion
    }
}
