/*
 * Lets the user enter an XML-RPC address, user name and password, asks the server for the user's
 * blog, and saves the five values to an encoded config file under the startup folder. LoadConfig
 * reads the file back and also points the shared ServiceClient at the saved address with a new
 * MetaWeblog client, which is why other forms call it before talking to the server. Get hands out
 * one reusable instance. Each time the form is shown it reloads the saved values into its fields,
 * and saving fetches the blog again first, so a blog id is written only after the server has
 * returned one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BlogWriter.Core.Blog;
using BlogWriter.Interface.BlogAPI;

namespace BlogWriter
{
    /// <summary>
    /// Blog配置窗体
    /// </summary>
    public class BlogConfigForm : Form
    {
        private static BlogConfigForm mBlogConfigForm = null;
        private TextBox UrlText = new TextBox();
        private TextBox UserNameText = new TextBox();
        private TextBox PasswordText = new TextBox();
        private Label BlogLabel = new Label();
        /// <summary>
        /// Holds the blog from the last fetch or from the config file; a null blogid means no blog
        /// has been found, and the save handler refuses to write in that case.
        /// </summary>
        private BlogInfo mBlog;

        private BlogConfigForm()
        {
            // Rows are placed 30 pixels apart from the given top offsets.
            AddRow("XML-RPC地址:", UrlText, 12);
            AddRow("用户名:", UserNameText, 42);
            AddRow("密码:", PasswordText, 72);
            PasswordText.UseSystemPasswordChar = true;
            BlogLabel.SetBounds(12, 104, 300, 20);
            Button 获取博客Button = new Button();
            获取博客Button.Text = "获取博客";
            获取博客Button.SetBounds(318, 100, 90, 25);
            获取博客Button.Click += new EventHandler(获取博客Button_Click);
            Button 保存Button = new Button();
            保存Button.Text = "保存";
            保存Button.SetBounds(318, 134, 90, 25);
            保存Button.Click += new EventHandler(保存Button_Click);
            this.Controls.AddRange(new Control[] { BlogLabel, 获取博客Button, 保存Button });
            this.ClientSize = new Size(420, 170);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Blog配置";
            this.VisibleChanged += new EventHandler(BlogConfigForm_VisibleChanged);
        }

        /// <summary>
        /// The label sits 3 pixels lower than its text box so their text lines up, and the boxes
        /// start at x=108, to the right of the 90-pixel labels.
        /// </summary>
        private void AddRow(string text, TextBox box, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(12, top + 3, 90, 20);
            box.SetBounds(108, top, 300, 21);
            this.Controls.Add(label);
            this.Controls.Add(box);
        }

        /// <summary>
        /// 获取窗体的唯一实例
        /// </summary>
        public static BlogConfigForm Get()
        {
            if (mBlogConfigForm == null || mBlogConfigForm.IsDisposed)
            {
                mBlogConfigForm = new BlogConfigForm();
            }
            return mBlogConfigForm;
        }

        #region 配置文件
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public static string ConfigFile
        {
            // The path is built under the executable's folder, e.g. a program in C:\App reads
            // C:\App\Config\Sys\Blog配置.Config.
            get { return Application.StartupPath + @"\Config\Sys\Blog配置.Config"; }
        }

        /// <summary>
        /// 读取已保存的配置,并把地址与客户端交给 ServiceClient
        /// </summary>
        /// <returns>[0]地址 [1]用户名 [2]密码 [3]博客ID [4]博客名;没有保存的配置时返回 null</returns>
        public static string[] LoadConfig()
        {
            if (!System.IO.File.Exists(ConfigFile))
            {
                return null;
            }
            // The decoded text is split on newlines into the five values, in the order the save
            // handler joins them: address, user name, password, blog id, blog name.
            string[] config = BlogWriter.Core.IO.File.DeCodeReadeAllText(ConfigFile).Split('\n');
            // Loading also sets up the shared client, so any caller of LoadConfig can use
            // ServiceClient straight away with the saved address.
            ServiceClient.Get().Url = config[0];
            ServiceClient.Get().BlogApi = new MetaWeblog();
            return config;
        }
        #endregion

        private void BlogConfigForm_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged fires on hide as well as show; only showing reloads the saved values,
            // which replaces any unsaved edits in the fields.
            if (!this.Visible) return;
            string[] config = LoadConfig();
            if (config != null)
            {
                UrlText.Text = config[0];
                UserNameText.Text = config[1];
                PasswordText.Text = config[2];
                mBlog.blogid = config[3];
                mBlog.blogName = config[4];
                BlogLabel.Text = "博客: " + mBlog.blogName + " (ID: " + mBlog.blogid + ")";
            }
        }

        private void 获取博客Button_Click(object sender, EventArgs e)
        {
            ServiceClient.Get().Url = UrlText.Text.Trim();
            ServiceClient.Get().BlogApi = new MetaWeblog();
            // The app key is sent empty; the result replaces mBlog, and a null blogid in it is
            // treated as failure.
            mBlog = ServiceClient.Get().getUsersBlogs("", UserNameText.Text, PasswordText.Text);
            BlogLabel.Text = mBlog.blogid == null ? "未能获取博客,请检查地址、用户名和密码。" : "博客: " + mBlog.blogName + " (ID: " + mBlog.blogid + ")";
        }

        private void 保存Button_Click(object sender, EventArgs e)
        {
            // The fetch runs again with the current field values, so the stored blog id always
            // belongs to the address and credentials being saved.
            获取博客Button_Click(sender, e);
            if (mBlog.blogid == null)
            {
                MessageBox.Show(BlogLabel.Text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Values are joined with newlines in the order LoadConfig expects, so none of them may
            // contain a newline or the later fields would shift.
            BlogWriter.Core.IO.File.EnCodeWriteAllText(ConfigFile, String.Join("\n", new string[] { UrlText.Text.Trim(), UserNameText.Text, PasswordText.Text, mBlog.blogid, mBlog.blogName }));
            this.Close();
        }
    }
}
