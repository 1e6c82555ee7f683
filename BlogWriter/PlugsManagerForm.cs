/*
 * Shows the loaded plugins in a details list with name, type and description columns, plus each
 * plugin's icon when it has one. Get hands out one reusable instance, and the rows are built from
 * PluginLoader's list in the Load handler, which runs when the instance is first shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BlogWriter.Interface;

namespace BlogWriter
{
    /// <summary>
    /// 插件管理窗体
    /// </summary>
    public class PlugsManagerForm : Form
    {
        private static PlugsManagerForm mPlugsManagerForm = null;
        private ListView pluginList;

        private PlugsManagerForm()
        {
            this.pluginList = new ListView();
            this.pluginList.Dock = DockStyle.Fill;
            this.pluginList.View = View.Details;
            this.pluginList.FullRowSelect = true;
            // This list view gets an image list of its own, and icons are appended to it as the
            // rows are built.
            this.pluginList.SmallImageList = new ImageList();
            this.pluginList.Columns.Add("名称", 120);
            this.pluginList.Columns.Add("类型", 100);
            this.pluginList.Columns.Add("说明", 260);
            this.Controls.Add(this.pluginList);
            this.ClientSize = new Size(500, 220);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "插件管理";
            this.Load += new EventHandler(PlugsManagerForm_Load);
        }

        /// <summary>
        /// 获取窗体的唯一实例
        /// </summary>
        public static PlugsManagerForm Get()
        {
            if (mPlugsManagerForm == null || mPlugsManagerForm.IsDisposed)
            {
                mPlugsManagerForm = new PlugsManagerForm();
            }
            return mPlugsManagerForm;
        }

        /// <summary>
        /// 列出已加载的插件
        /// </summary>
        private void PlugsManagerForm_Load(object sender, EventArgs e)
        {
            this.pluginList.Items.Clear();
            // Images are cleared together with the items, so image indexes start from zero again
            // in step with the rows.
            this.pluginList.SmallImageList.Images.Clear();
            foreach (IPlugin plugin in PluginLoader.Get().Plugins)
            {
                PlugBaseInfo info = plugin.BaseInfo;
                // A null description shows as empty, and line breaks become spaces so it fits on
                // one row, e.g. "A\r\nB" shows as "A B".
                ListViewItem item = new ListViewItem(new string[] { info.Name, info.Type, (info.Readme ?? "").Replace("\r\n", " ") });
                if (info.Ico != null)
                {
                    this.pluginList.SmallImageList.Images.Add(info.Ico);
                    // The icon just added is the last image, so its index is Count - 1; a plugin
                    // without an icon gets no image index.
                    item.ImageIndex = this.pluginList.SmallImageList.Images.Count - 1;
                }
                this.pluginList.Items.Add(item);
            }
        }
    }
}
