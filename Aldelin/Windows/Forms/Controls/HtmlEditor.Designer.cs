namespace Aldelin.Windows.Forms.Controls
{
    partial class HtmlEditor
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlEditor));
            this.ToolBar = new System.Windows.Forms.ToolStrip();
            this.ToolFontName = new System.Windows.Forms.ToolStripComboBox();
            this.ToolFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.ToolBlod = new System.Windows.Forms.ToolStripButton();
            this.ToolItalic = new System.Windows.Forms.ToolStripButton();
            this.ToolUnderline = new System.Windows.Forms.ToolStripButton();
            this.ToolFontColor = new System.Windows.Forms.ToolStripButton();
            this.ToolUl = new System.Windows.Forms.ToolStripButton();
            this.ToolNl = new System.Windows.Forms.ToolStripButton();
            this.ToolOutdent = new System.Windows.Forms.ToolStripButton();
            this.ToolIndent = new System.Windows.Forms.ToolStripButton();
            this.ToolLeftAlign = new System.Windows.Forms.ToolStripButton();
            this.ToolCenterAlign = new System.Windows.Forms.ToolStripButton();
            this.ToolRightAlign = new System.Windows.Forms.ToolStripButton();
            this.ToolFullAlign = new System.Windows.Forms.ToolStripButton();
            this.ToolHr = new System.Windows.Forms.ToolStripButton();
            this.ToolCreateLink = new System.Windows.Forms.ToolStripButton();
            this.ToolInsertImages = new System.Windows.Forms.ToolStripButton();
            this.EditorContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.选择全部toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.剪切ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘帖ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.查看源toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Editor = new System.Windows.Forms.WebBrowser();
            this.ToolBar.SuspendLayout();
            this.EditorContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolFontName,
            this.ToolFontSize,
            this.ToolBlod,
            this.ToolItalic,
            this.ToolUnderline,
            this.ToolFontColor,
            this.ToolUl,
            this.ToolNl,
            this.ToolOutdent,
            this.ToolIndent,
            this.ToolLeftAlign,
            this.ToolCenterAlign,
            this.ToolRightAlign,
            this.ToolFullAlign,
            this.ToolHr,
            this.ToolCreateLink,
            this.ToolInsertImages});
            this.ToolBar.Location = new System.Drawing.Point(1, 1);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.ToolBar.Size = new System.Drawing.Size(575, 25);
            this.ToolBar.TabIndex = 0;
            this.ToolBar.Text = "toolStrip1";
            // 
            // ToolFontName
            // 
            this.ToolFontName.Name = "ToolFontName";
            this.ToolFontName.Size = new System.Drawing.Size(121, 25);
            this.ToolFontName.ToolTipText = "字体";
            this.ToolFontName.SelectedIndexChanged += new System.EventHandler(this.ToolFontName_SelectedIndexChanged);
            // 
            // ToolFontSize
            // 
            this.ToolFontSize.Name = "ToolFontSize";
            this.ToolFontSize.Size = new System.Drawing.Size(75, 25);
            this.ToolFontSize.ToolTipText = "字号";
            this.ToolFontSize.SelectedIndexChanged += new System.EventHandler(this.ToolFontSize_SelectedIndexChanged);
            // 
            // ToolBlod
            // 
            this.ToolBlod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolBlod.Image = ((System.Drawing.Image)(resources.GetObject("ToolBlod.Image")));
            this.ToolBlod.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolBlod.Name = "ToolBlod";
            this.ToolBlod.Size = new System.Drawing.Size(23, 22);
            this.ToolBlod.Text = "粗体";
            this.ToolBlod.Click += new System.EventHandler(this.ToolBlod_Click);
            // 
            // ToolItalic
            // 
            this.ToolItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolItalic.Image = ((System.Drawing.Image)(resources.GetObject("ToolItalic.Image")));
            this.ToolItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolItalic.Name = "ToolItalic";
            this.ToolItalic.Size = new System.Drawing.Size(23, 22);
            this.ToolItalic.Text = "斜体";
            this.ToolItalic.Click += new System.EventHandler(this.ToolItalic_Click);
            // 
            // ToolUnderline
            // 
            this.ToolUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolUnderline.Image = ((System.Drawing.Image)(resources.GetObject("ToolUnderline.Image")));
            this.ToolUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolUnderline.Name = "ToolUnderline";
            this.ToolUnderline.Size = new System.Drawing.Size(23, 22);
            this.ToolUnderline.Text = "下划线";
            this.ToolUnderline.Click += new System.EventHandler(this.ToolUnderline_Click);
            // 
            // ToolFontColor
            // 
            this.ToolFontColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolFontColor.Image = ((System.Drawing.Image)(resources.GetObject("ToolFontColor.Image")));
            this.ToolFontColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolFontColor.Name = "ToolFontColor";
            this.ToolFontColor.Size = new System.Drawing.Size(23, 22);
            this.ToolFontColor.Text = "字体颜色";
            this.ToolFontColor.Click += new System.EventHandler(this.ToolFontColor_Click);
            // 
            // ToolUl
            // 
            this.ToolUl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolUl.Image = ((System.Drawing.Image)(resources.GetObject("ToolUl.Image")));
            this.ToolUl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolUl.Name = "ToolUl";
            this.ToolUl.Size = new System.Drawing.Size(23, 22);
            this.ToolUl.Text = "无序列表";
            this.ToolUl.Click += new System.EventHandler(this.ToolUl_Click);
            // 
            // ToolNl
            // 
            this.ToolNl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolNl.Image = ((System.Drawing.Image)(resources.GetObject("ToolNl.Image")));
            this.ToolNl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolNl.Name = "ToolNl";
            this.ToolNl.Size = new System.Drawing.Size(23, 22);
            this.ToolNl.Text = "有序列表";
            this.ToolNl.Click += new System.EventHandler(this.ToolNl_Click);
            // 
            // ToolOutdent
            // 
            this.ToolOutdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolOutdent.Image = ((System.Drawing.Image)(resources.GetObject("ToolOutdent.Image")));
            this.ToolOutdent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolOutdent.Name = "ToolOutdent";
            this.ToolOutdent.Size = new System.Drawing.Size(23, 22);
            this.ToolOutdent.Text = "减少缩进";
            this.ToolOutdent.Click += new System.EventHandler(this.ToolOutdent_Click);
            // 
            // ToolIndent
            // 
            this.ToolIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolIndent.Image = ((System.Drawing.Image)(resources.GetObject("ToolIndent.Image")));
            this.ToolIndent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolIndent.Name = "ToolIndent";
            this.ToolIndent.Size = new System.Drawing.Size(23, 22);
            this.ToolIndent.Text = "增加缩进";
            this.ToolIndent.Click += new System.EventHandler(this.ToolIndent_Click);
            // 
            // ToolLeftAlign
            // 
            this.ToolLeftAlign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolLeftAlign.Image = ((System.Drawing.Image)(resources.GetObject("ToolLeftAlign.Image")));
            this.ToolLeftAlign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolLeftAlign.Name = "ToolLeftAlign";
            this.ToolLeftAlign.Size = new System.Drawing.Size(23, 22);
            this.ToolLeftAlign.Text = "左对齐";
            this.ToolLeftAlign.Click += new System.EventHandler(this.ToolLeftAlign_Click);
            // 
            // ToolCenterAlign
            // 
            this.ToolCenterAlign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolCenterAlign.Image = ((System.Drawing.Image)(resources.GetObject("ToolCenterAlign.Image")));
            this.ToolCenterAlign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolCenterAlign.Name = "ToolCenterAlign";
            this.ToolCenterAlign.Size = new System.Drawing.Size(23, 22);
            this.ToolCenterAlign.Text = "居中对齐";
            this.ToolCenterAlign.Click += new System.EventHandler(this.ToolCenterAlign_Click);
            // 
            // ToolRightAlign
            // 
            this.ToolRightAlign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolRightAlign.Image = ((System.Drawing.Image)(resources.GetObject("ToolRightAlign.Image")));
            this.ToolRightAlign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolRightAlign.Name = "ToolRightAlign";
            this.ToolRightAlign.Size = new System.Drawing.Size(23, 22);
            this.ToolRightAlign.Text = "右对齐";
            this.ToolRightAlign.Click += new System.EventHandler(this.ToolRightAlign_Click);
            // 
            // ToolFullAlign
            // 
            this.ToolFullAlign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolFullAlign.Image = ((System.Drawing.Image)(resources.GetObject("ToolFullAlign.Image")));
            this.ToolFullAlign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolFullAlign.Name = "ToolFullAlign";
            this.ToolFullAlign.Size = new System.Drawing.Size(23, 22);
            this.ToolFullAlign.Text = "两端对齐";
            this.ToolFullAlign.Click += new System.EventHandler(this.ToolFullAlign_Click);
            // 
            // ToolHr
            // 
            this.ToolHr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolHr.Image = ((System.Drawing.Image)(resources.GetObject("ToolHr.Image")));
            this.ToolHr.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolHr.Name = "ToolHr";
            this.ToolHr.Size = new System.Drawing.Size(23, 22);
            this.ToolHr.Text = "水平线";
            this.ToolHr.Click += new System.EventHandler(this.ToolHr_Click);
            // 
            // ToolCreateLink
            // 
            this.ToolCreateLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolCreateLink.Image = ((System.Drawing.Image)(resources.GetObject("ToolCreateLink.Image")));
            this.ToolCreateLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolCreateLink.Name = "ToolCreateLink";
            this.ToolCreateLink.Size = new System.Drawing.Size(23, 22);
            this.ToolCreateLink.Text = "创建或修改超链接";
            this.ToolCreateLink.Click += new System.EventHandler(this.ToolCreateLink_Click);
            // 
            // ToolInsertImages
            // 
            this.ToolInsertImages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolInsertImages.Image = ((System.Drawing.Image)(resources.GetObject("ToolInsertImages.Image")));
            this.ToolInsertImages.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolInsertImages.Name = "ToolInsertImages";
            this.ToolInsertImages.Size = new System.Drawing.Size(23, 22);
            this.ToolInsertImages.Text = "插入或修改图片";
            this.ToolInsertImages.Click += new System.EventHandler(this.ToolInsertImages_Click);
            // 
            // EditorContextMenu
            // 
            this.EditorContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.选择全部toolStripMenuItem,
            this.toolStripMenuItem4,
            this.复制ToolStripMenuItem,
            this.剪切ToolStripMenuItem,
            this.粘帖ToolStripMenuItem,
            this.toolStripSeparator1,
            this.查看源toolStripMenuItem,
            this.toolStripMenuItem1,
            this.关于ToolStripMenuItem});
            this.EditorContextMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.EditorContextMenu.Name = "ContextMenu";
            this.EditorContextMenu.Size = new System.Drawing.Size(123, 154);
            // 
            // 选择全部toolStripMenuItem
            // 
            this.选择全部toolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("选择全部toolStripMenuItem.Image")));
            this.选择全部toolStripMenuItem.Name = "选择全部toolStripMenuItem";
            this.选择全部toolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.选择全部toolStripMenuItem.Text = "选择全部";
            this.选择全部toolStripMenuItem.Click += new System.EventHandler(this.选择全部toolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(119, 6);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("复制ToolStripMenuItem.Image")));
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 剪切ToolStripMenuItem
            // 
            this.剪切ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("剪切ToolStripMenuItem.Image")));
            this.剪切ToolStripMenuItem.Name = "剪切ToolStripMenuItem";
            this.剪切ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.剪切ToolStripMenuItem.Text = "剪切";
            this.剪切ToolStripMenuItem.Click += new System.EventHandler(this.剪切ToolStripMenuItem_Click);
            // 
            // 粘帖ToolStripMenuItem
            // 
            this.粘帖ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("粘帖ToolStripMenuItem.Image")));
            this.粘帖ToolStripMenuItem.Name = "粘帖ToolStripMenuItem";
            this.粘帖ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.粘帖ToolStripMenuItem.Text = "粘帖";
            this.粘帖ToolStripMenuItem.Click += new System.EventHandler(this.粘帖ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(119, 6);
            // 
            // 查看源toolStripMenuItem
            // 
            this.查看源toolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("查看源toolStripMenuItem.Image")));
            this.查看源toolStripMenuItem.Name = "查看源toolStripMenuItem";
            this.查看源toolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.查看源toolStripMenuItem.Text = "查看源";
            this.查看源toolStripMenuItem.Click += new System.EventHandler(this.查看源toolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(119, 6);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("关于ToolStripMenuItem.Image")));
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.关于ToolStripMenuItem.Text = "关于";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // Editor
            // 
            this.Editor.ContextMenuStrip = this.EditorContextMenu;
            this.Editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Editor.IsWebBrowserContextMenuEnabled = false;
            this.Editor.Location = new System.Drawing.Point(1, 26);
            this.Editor.MinimumSize = new System.Drawing.Size(20, 20);
            this.Editor.Name = "Editor";
            this.Editor.Size = new System.Drawing.Size(575, 200);
            this.Editor.TabIndex = 1;
            // 
            // HtmlEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Editor);
            this.Controls.Add(this.ToolBar);
            this.Name = "HtmlEditor";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(577, 227);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HtmlEditor_Paint);
            this.ToolBar.ResumeLayout(false);
            this.ToolBar.PerformLayout();
            this.EditorContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip ToolBar;
        private System.Windows.Forms.ToolStripComboBox ToolFontName;
        private System.Windows.Forms.ToolStripButton ToolBlod;
        private System.Windows.Forms.ToolStripButton ToolItalic;
        private System.Windows.Forms.ToolStripButton ToolUnderline;
        private System.Windows.Forms.ToolStripButton ToolFontColor;
        private System.Windows.Forms.ToolStripButton ToolUl;
        private System.Windows.Forms.ToolStripButton ToolNl;
        private System.Windows.Forms.ToolStripButton ToolOutdent;
        private System.Windows.Forms.ToolStripButton ToolIndent;
        private System.Windows.Forms.ToolStripButton ToolLeftAlign;
        private System.Windows.Forms.ToolStripButton ToolCenterAlign;
        private System.Windows.Forms.ToolStripButton ToolRightAlign;
        private System.Windows.Forms.ToolStripButton ToolFullAlign;
        private System.Windows.Forms.ToolStripButton ToolHr;
        private System.Windows.Forms.ToolStripButton ToolCreateLink;
        private System.Windows.Forms.ToolStripButton ToolInsertImages;
        private System.Windows.Forms.ToolStripComboBox ToolFontSize;
        private System.Windows.Forms.ContextMenuStrip EditorContextMenu;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 剪切ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 粘帖ToolStripMenuItem;
        private System.Windows.Forms.WebBrowser Editor;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 选择全部toolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 查看源toolStripMenuItem;
    }
}
