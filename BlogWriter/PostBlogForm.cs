/*
 * Collects a title and a set of categories and publishes the main editor's HTML as a new post
 * through the shared ServiceClient. Each time the form is shown it reloads the saved blog config
 * through BlogConfigForm.LoadConfig, which also points ServiceClient at the saved address, and
 * then fills the category list from the server. Publishing needs a non-blank title and a saved
 * config, and passes the saved blog id, user name and password to the service. A numeric result is
 * taken as the new post's id and closes the form; any other result is shown as an error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BlogWriter.Core.Blog;
using BlogWriter.Interface.BlogAPI;

namespace BlogWriter
{
    /// <summary>
    /// 发布文章窗体
    /// </summary>
    public class PostBlogForm : Form
    {
        private static PostBlogForm mPostBlogForm = null;
        private TextBox TitleText = new TextBox();
        private CheckedListBox CategoryList = new CheckedListBox();
        /// <summary>
        /// 打开窗体时读取的Blog配置;没有保存的配置时为 null
        /// </summary>
        private string[] mConfig;

        private PostBlogForm()
        {
            Label titleLabel = new Label();
            titleLabel.Text = "标题:";
            titleLabel.SetBounds(12, 15, 60, 20);
            TitleText.SetBounds(78, 12, 330, 21);
            Label categoryLabel = new Label();
            categoryLabel.Text = "分类:";
            categoryLabel.SetBounds(12, 45, 60, 20);
            CategoryList.SetBounds(78, 42, 330, 100);
            // CheckOnClick lets one click toggle a category; only checked items are published.
            CategoryList.CheckOnClick = true;
            Button 发布Button = new Button();
            发布Button.Text = "发布";
            发布Button.SetBounds(318, 150, 90, 25);
            发布Button.Click += new EventHandler(发布Button_Click);
            this.Controls.AddRange(new Control[] { titleLabel, TitleText, categoryLabel, CategoryList, 发布Button });
            this.ClientSize = new Size(420, 186);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "发布文章";
            this.VisibleChanged += new EventHandler(PostBlogForm_VisibleChanged);
        }

        /// <summary>
        /// 获取窗体的唯一实例
        /// </summary>
        public static PostBlogForm Get()
        {
            if (mPostBlogForm == null || mPostBlogForm.IsDisposed)
            {
                mPostBlogForm = new PostBlogForm();
            }
            return mPostBlogForm;
        }

        /// <summary>
        /// 打开时读取博客的分类
        /// </summary>
        private void PostBlogForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible) return;
            // The list is cleared first so showing the form again doesn't add duplicates; without
            // a saved config it stays empty.
            CategoryList.Items.Clear();
            mConfig = BlogConfigForm.LoadConfig();
            if (mConfig != null)
            {
                // The config indexes follow LoadConfig's order: [3] blog id, [1] user name, [2]
                // password.
                foreach (CategoryInfo category in ServiceClient.Get().getCategories(mConfig[3], mConfig[1], mConfig[2]))
                {
                    // Categories are listed by their description, and entries without one are left
                    // out.
                    if (category.description != null)
                    {
                        CategoryList.Items.Add(category.description);
                    }
                }
            }
        }

        private void 发布Button_Click(object sender, EventArgs e)
        {
            // A title of only spaces counts as empty, and the trimmed title is what gets
            // published.
            if (TitleText.Text.Trim() == "")
            {
                MessageBox.Show("请输入文章标题!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (mConfig == null)
            {
                MessageBox.Show("请先在 工具 > Blog配置 中保存博客的地址、用户名和密码!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Post post = new Post();
            post.Title = TitleText.Text.Trim();
            // The body is the HTML in the main window's editor at the moment of clicking.
            post.Content = MainForm.Get().Editor_Value;
            List<string> categories = new List<string>();
            foreach (object item in CategoryList.CheckedItems)
            {
                categories.Add(item.ToString());
            }
            post.Categories = categories.ToArray();
            // The literal "MetaWeblog" comes first, followed by the blog id, user name and
            // password from the config, the post, and true.
            string result = ServiceClient.Get().NewPost("MetaWeblog", mConfig[3], mConfig[1], mConfig[2], post, true);
            int postid;
            // Success is judged by whether the result parses as an integer, e.g. "123" is reported
            // as the new id, while any non-numeric text is shown as the failure message.
            if (int.TryParse(result, out postid))
            {
                MessageBox.Show("发布成功,文章ID: " + result, "发布文章", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
            }
            else
            {
                MessageBox.Show("发布失败: " + result, "发布文章", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
