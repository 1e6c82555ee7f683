/*
 * Turns a WebBrowser in edit mode into a rich text editor with a formatting toolbar and a context
 * menu. Each toolbar handler sends an MSHTML editing command to the document, then calls
 * RefreshToolBar, which reads the command state at the caret back into the buttons and boxes. A
 * nesting counter marks these programmatic refreshes. The combo box change handlers fire when
 * RefreshToolBar sets them, and the counter makes them return early instead of sending the command
 * again. A source view toggle swaps the body between HTML and its markup shown as text, and Value
 * reads or writes whichever form is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using mshtml;

namespace Aldelin.Windows.Forms.Controls
{
    public partial class HtmlEditor : UserControl
    {
        public HtmlEditor()
        {
            InitializeComponent();

            //相关初始化操作
            dataUpdate = 0;
            InitControl();
        }

        /// <summary>
        /// Puts the browser into edit mode on a blank page with a styled body, fills the font name
        /// and size boxes, and attaches document and key events. All of this runs between
        /// BeginUpdate and EndUpdate, so any index change raised while the boxes are filled is
        /// ignored by the handlers.
        /// </summary>
        private void InitControl()
        {
            BeginUpdate();

            //初始化编辑器(进入编辑模式)
            Editor.Navigate("about:blank");
            Editor.Document.Write("<html><head><style>body{font-size:12px;margin:5px;}</style></head><body></body></html>");
            Editor.Document.ExecCommand("EditMode", false, "");
            Editor.Document.Write("<html><head><style>body{font-size:12px;margin:5px;}</style></head><body></body></html>");

            //枚举系统已安装的所有字体，加入到“字体”ComboBox中
            foreach (FontFamily tmpFont in FontFamily.Families)
            {
                ToolFontName.Items.Add(tmpFont.Name);
            }

            //载入字号
            this.ToolFontSize.Items.AddRange(FontSize.All.ToArray());
        
            //挂接与编辑器相关的事件
            this.Editor.Document.Click += new HtmlElementEventHandler(Document_Click);
            // Focus and key presses refresh the toolbar too, so moving the caret with the keyboard
            // also updates the button states.
            this.Editor.Document.Focusing += new HtmlElementEventHandler(Document_Focusing);
            this.Editor.PreviewKeyDown += new PreviewKeyDownEventHandler(Editor_PreviewKeyDown);

            EndUpdate();

            //重置为空
            Editor.Document.ExecCommand("FontSize", false, 1);
        }

        private void Document_Focusing(object sender, HtmlElementEventArgs e)
        {
            RefreshToolBar();
        }

        private void Document_Click(object sender, HtmlElementEventArgs e)
        {
            // The toolbar is refreshed before the click is forwarded to DocumentClick subscribers,
            // so they see the updated button states.
            this.RefreshToolBar();
            this.OnDocumentClick(sender, e);
        }

        private void Editor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.RefreshToolBar();
            this.OnDocumentPreviewKeyDown(sender, e);
        }

        /// <summary>
        /// 改变字体，字号时，编辑器聚焦
        /// </summary>
        private void ToolFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // RefreshToolBar sets ToolFontName.Text, which raises this event. This guard skips the
            // command in that case; without it, every refresh would reapply the shown font name to
            // the selection.
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("FontName", false, ToolFontName.Text);
            this.RefreshToolBar();
        }

        private void ToolFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Updating) return;
            // An empty selection, which RefreshToolBar leaves for mixed sizes, falls back to HTML
            // size 1. The command takes the item's Value (1 to 7), not its displayed point size.
            int value = (ToolFontSize.SelectedItem == null)
                ? 1 : (ToolFontSize.SelectedItem as FontSize).Value;
            Editor.Document.ExecCommand("FontSize", false, value);
            RefreshToolBar();
        }

        private void ToolBlod_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            // The command toggles bold on the selection. The refresh that follows updates the
            // button's checked state and returns focus to the document, the same pattern the other
            // buttons use.
            this.Editor.Document.ExecCommand("Bold", false, null);
            RefreshToolBar();
        }

        private void ToolItalic_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("Italic", false, null);
            RefreshToolBar();
        }

        private void ToolUnderline_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("Underline", false, null);
            RefreshToolBar();
        }

        private void ToolFontColor_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            try
            {
                ColorDialog colorDialog = new ColorDialog();
                int n = 0;
                try
                {
                    // The code reads red from the low byte, green from the next and blue from the
                    // third. So n = 0x0000FF presets red 255 and n = 0xFF0000 presets blue 255. If
                    // the query or cast fails, for example when there is no single value, the
                    // dialog keeps its default color.
                    n = (int)((IHTMLDocument2)this.Editor.Document.DomDocument).queryCommandValue("ForeColor");
                    colorDialog.Color = Color.FromArgb(255, n & 0xFF, (n >> 8) & 0xFF, (n >> 16) & 0xFF);
                }
                catch (Exception)
                {
                }

                DialogResult dr = colorDialog.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    String c = colorDialog.Color.Name;
                    // For an unnamed color, Color.Name is eight ARGB hex digits, so removing the
                    // first two drops alpha: "ff1a2b3c" becomes "#1a2b3c". A named color is passed
                    // by its name, such as "Red".
                    if (!(colorDialog.Color.IsNamedColor))
                    {
                        c = "#" + c.Remove(0, 2);
                    }
                    this.Editor.Document.ExecCommand("ForeColor", false, c);
                }
                this.RefreshToolBar();
            }
            catch (Exception m)
            {
                // An error from the dialog or the command is shown in a message box instead of
                // escaping the click handler.
                MessageBox.Show("错误:" + m.Message);
            }
        }

        private void ToolUl_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("InsertUnorderedList", false, null);
            RefreshToolBar();
        }

        private void ToolNl_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("InsertOrderedList", false, null);
            RefreshToolBar();
        }

        private void ToolOutdent_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("Outdent", false, null);
            RefreshToolBar();
        }

        private void ToolIndent_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("Indent", false, null);
            RefreshToolBar();
        }

        private void ToolLeftAlign_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("JustifyLeft", false, null);
            RefreshToolBar();
        }

        private void ToolCenterAlign_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("JustifyCenter", false, null);
            RefreshToolBar();
        }

        private void ToolRightAlign_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("JustifyRight", false, null);
            RefreshToolBar();
        }

        private void ToolFullAlign_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("JustifyFull", false, null);
            RefreshToolBar();
        }

        private void ToolHr_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            this.Editor.Document.ExecCommand("InsertHorizontalRule", false, null);
            RefreshToolBar();
        }

        private void ToolCreateLink_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            // With showUI set to true, the browser prompts for the link address itself, so no
            // value is passed.
            this.Editor.Document.ExecCommand("CreateLink", true, null);
            RefreshToolBar();
        }

        private void ToolInsertImages_Click(object sender, EventArgs e)
        {
            if (this.Updating) return;
            // As with links, showUI set to true lets the browser ask for the image source.
            this.Editor.Document.ExecCommand("InsertImage", true, null);
            RefreshToolBar();
        }

        /// <summary>
        /// 刷新工具工具栏
        /// </summary>
        private void RefreshToolBar()
        {
            // Raises the counter so that setting Text and SelectedItem below does not send
            // commands back to the document.
            BeginUpdate();
            try
            {
                IHTMLDocument2 d = (IHTMLDocument2)this.Editor.Document.DomDocument;
                // A selection of mixed fonts or sizes gives no value; the boxes are then left empty.
                ToolFontName.Text = Convert.ToString(d.queryCommandValue("FontName"));
                object size = d.queryCommandValue("FontSize");
                // Find clamps an integer size into the 1 to 7 table. Any non-integer result, as
                // for mixed sizes, clears the box.
                ToolFontSize.SelectedItem = size is int ? FontSize.Find((int)size) : null;
                ToolBlod.Checked = d.queryCommandState("Bold");
                ToolItalic.Checked = d.queryCommandState("Italic");
                ToolUnderline.Checked = d.queryCommandState("Underline");
                ToolNl.Checked = d.queryCommandState("InsertOrderedList");
                ToolUl.Checked = d.queryCommandState("InsertUnorderedList");
                ToolLeftAlign.Checked = d.queryCommandState("JustifyLeft");
                ToolCenterAlign.Checked = d.queryCommandState("JustifyCenter");
                ToolRightAlign.Checked = d.queryCommandState("JustifyRight");
                ToolFullAlign.Checked = d.queryCommandState("JustifyFull");
                // Returns focus to the document after a toolbar click, so typing continues in the
                // editor.
                this.Editor.Document.Focus();
            }
            catch (Exception)
            {

            }
            finally
            {
                // This sits in finally so the counter comes back down even when a query throws;
                // otherwise Updating would stay true and every toolbar handler would return early.
                EndUpdate();
            }
        }

        #region 同步数据过程

        /// <summary>
        /// Holds the nesting depth of BeginUpdate calls. Updating is true while any call is
        /// unmatched, so every BeginUpdate needs a matching EndUpdate.
        /// </summary>
        private int dataUpdate;
        /// <summary>
        /// 正在编辑()
        /// </summary>
        private bool Updating { get { return (this.dataUpdate != 0); } }
        /// <summary>
        /// 启动同步
        /// </summary>
        private void BeginUpdate() { this.dataUpdate++; }
        /// <summary>
        /// 结束同步
        /// </summary>
        private void EndUpdate() { this.dataUpdate--; }

        #endregion

        #region 事件定义

        public delegate void documentpreviewkeydown(object sender, PreviewKeyDownEventArgs e);
        public event documentpreviewkeydown DocumentPreviewKeyDown;
        /// <summary>
        /// Raises DocumentPreviewKeyDown only when it has subscribers. Editor_PreviewKeyDown calls
        /// it after the toolbar refresh for each key.
        /// </summary>
        public void OnDocumentPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (DocumentPreviewKeyDown != null) DocumentPreviewKeyDown(sender, e);
        }

        public delegate void documentclick(object sender, HtmlElementEventArgs e);
        public event documentclick DocumentClick;
        public void OnDocumentClick(object sender, HtmlElementEventArgs e)
        {
            if (DocumentClick != null) DocumentClick(sender, e);
        }

        #endregion

        #region 属性

        /// <summary>
        /// 效果控件的值
        /// </summary>
        public String Value
        {
            get
            {
                if (Editor.Document.Body == null) return "";
                // In source view the body's text is the markup itself, so InnerText returns the
                // HTML source; otherwise InnerHtml is returned. A missing body gives an empty
                // string.
                return 查看源toolStripMenuItem.Checked ? Editor.Document.Body.InnerText : Editor.Document.Body.InnerHtml;
            }
            set
            {
                // The write is skipped when there is no body or when the body's HTML already
                // equals value. In source view the string is written as text, so it appears as
                // literal markup rather than being parsed.
                if (Editor.Document.Body != null && Editor.Document.Body.InnerHtml!=value) 
                {
                    if (!查看源toolStripMenuItem.Checked)
                        Editor.Document.Body.InnerHtml = value;
                    else
                        Editor.Document.Body.InnerText = value;
                }
            }
        }

        /// <summary>
        /// HtmlEditor_Paint reads this color to draw the one-pixel outline.
        /// </summary>
        Color _BoarderColor = Color.Gray;
        /// <summary>
        /// 控件边框色
        /// </summary>
        public Color BoarderColor
        {
            get { return _BoarderColor; }
            set { _BoarderColor = value; }
        }

        /// <summary>
        /// 控件呈现模式
        /// 系列、专业、专业 2003 年、专业 2007 年、系统或托管。
        /// </summary>
        public ToolStripRenderMode ToolBarRenderMode
        {
            get { return ToolBar.RenderMode; }
            set
            {
                // The same render mode goes to both the toolbar and the context menu, so the two
                // look alike.
                ToolBar.RenderMode = value;
                EditorContextMenu.RenderMode = value;
            }
        }

        public HtmlDocument Document { get { return this.Editor.Document; } }

        #endregion

        #region 菜单栏/右击菜单高兼容性功能

        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HtmlEditorAbout.GetHtmlEditorAbout().ShowDialog();
        }

        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Editor.Document.ExecCommand("copy", false, null);
        }

        private void 剪切ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Editor.Document.ExecCommand("cut", false, null);
        }

        private void 粘帖ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Editor.Document.ExecCommand("paste", false, null);
        }

        private void 选择全部toolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Editor.Document.ExecCommand("selectall", false, null);
        }

        private void 查看源toolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Entering source view writes the current HTML into the body as text, so tags appear
            // literally. Leaving parses that text back as HTML, keeping any edits made to it. The
            // toolbar is disabled in source view, so formatting commands cannot be applied to the
            // markup text.
            if (!查看源toolStripMenuItem.Checked)
            {//源码
                Editor.Document.Body.InnerText = Editor.Document.Body.InnerHtml;
                查看源toolStripMenuItem.Checked = true;
                查看源toolStripMenuItem.Text = "[查看源]";
                ToolBar.Enabled = false;
            }
            else
            {//离开
                Editor.Document.Body.InnerHtml = Editor.Document.Body.InnerText;
                查看源toolStripMenuItem.Checked = false;
                查看源toolStripMenuItem.Text = "查看源";
                ToolBar.Enabled = true;
            }
        }

        #endregion

        #region 绘制边框

        //绘制边框
        private void HtmlEditor_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(this.BoarderColor, 1))
            {
                // A one-pixel pen draws on both edges, so a rectangle of Width-1 by Height-1
                // covers exactly Width by Height pixels. The Padding of 1 set in
                // InitializeComponent keeps the toolbar and browser off this line.
                g.DrawRectangle(pen, new Rectangle(new Point(0, 0), new Size(this.Width - 1, this.Height - 1)));
            }
        }

        #endregion
    }
}
