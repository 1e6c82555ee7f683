/*
 * Hosts the single main editor window: an HTML editor control plus menus to create, open, save and
 * publish an article, and to reach configuration, plugins and help. Two fields track the open
 * document: IsSaveed, which any key press in the editor clears, and SavePath, which stays empty
 * until the text is tied to a file. Each open, save or new action sets both fields together with
 * the window title. New, open and closing the window first call 检查文章是否保存 and go ahead only when it
 * returns non-zero. Each successful open or save records the path in a recent-files config file
 * and rebuilds the recent-articles submenu from that file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Aldelin.Windows.Forms.Controls;
using System.IO;
using BlogWriter.Interface;

namespace BlogWriter
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class MainForm : Form,IHost
    {
        #region 私有成员
        /// <summary>
        /// Holds the sole instance, created lazily by Get; the constructor is private, so Get is
        /// the only way to reach the form.
        /// </summary>
        private static MainForm mMainForm = null;
        #endregion

        #region 共有属性
        /// <summary>
        /// 获取"功能"主菜单项
        /// </summary>
        public ToolStripMenuItem FunctionMenu
        {
            get
            {
                // Returns the designer-created top-level menu item, which has no drop-down items
                // of its own here, so outside code can add entries to it.
                return this.功能MenuItem;
            }
        }

        /// <summary>
        /// 获取或设置编辑器的值
        /// </summary>
        public string Editor_Value
        {
            get
            {
                // Reads and writes go straight to the editor control; setting the value does not
                // touch IsSaveed, SavePath or the title.
                return this.htmlEditor.Value;
            }
            set
            {
                this.htmlEditor.Value = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值是否保存文章
        /// </summary>
        private Boolean IsSaveed = true;

        /// <summary>
        /// 获取或设置一个值保存路径
        /// </summary>
        private String SavePath = "";
        #endregion

        #region 构造函数
        private MainForm()
        {
            InitializeComponent();
            // Hooks the editor's key event so that a key press marks the text as unsaved.
            this.htmlEditor.DocumentPreviewKeyDown += new HtmlEditor.documentpreviewkeydown(htmlEditor_DocumentPreviewKeyDown);
        }

        /// <summary>
        /// 当HTML编辑器中编辑一次后，将保存标识置为false
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void htmlEditor_DocumentPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Any key the editor previews counts as a change, including keys that alter nothing;
            // only SaveFile, an open or a new article set the flag back to true.
            this.IsSaveed = false;
        }
        #endregion

        #region Static Function
        /// <summary>
        /// 获取主窗体的唯一实例
        /// </summary>
        /// <returns></returns>
        public static MainForm Get()
        {
            // Creates the form on the first call only; every later call, including the one from
            // StartForm's timer, returns the same window.
            if (mMainForm == null)
            {
                mMainForm = new MainForm();
            }//if

            return mMainForm;
        }
        #endregion

        #region 主菜单事件
        private void 关于BlogWriterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm.Get().ShowDialog();
        }

        /// <summary>
        /// 向文章中插入代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 插入代码toolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void 发布文章toolStripMenuItem_Click(object sender, EventArgs e)
        {
            PostBlogForm.Get().ShowDialog();
        }//ToolStripMenuItem_Click

        private void 配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BlogConfigForm.Get().ShowDialog();
        }//ToolStripMenuItem_Click

        private void 退出MenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on this window, so the unsaved-text check in
            // MainForm_FormClosing still runs and can cancel the exit.
            Application.Exit();
        }

        /// <summary>
        /// 保存文章MenuItem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 保存文章MenuItem_Click(object sender, EventArgs e)
        {
            this.保存文章();
        }


        /// <summary>
        /// 保存文章
        /// </summary>
        private void 保存文章()
        {
            // An empty or whitespace-only SavePath means the text has never been tied to a file,
            // so the user is asked for one; otherwise the known file is overwritten without a
            // prompt.
            if (this.SavePath.Trim() == "")
            {
                this.saveFileDialog.Title = "保存文章.";
                this.saveFileDialog.Filter = "博客文章|*.blog|网页文件|*.html;*.htm|文本文件|*.txt|所有文件|*.*";
                this.saveFileDialog.FileName = "";
                DialogResult result = saveFileDialog.ShowDialog();
                // Cancelling the dialog leaves SavePath and IsSaveed unchanged, and 检查文章是否保存 reads
                // that unchanged flag afterwards to report the save as cancelled.
                if (result == DialogResult.OK && saveFileDialog.FileName.Trim() != "")
                {
                    string FileName = saveFileDialog.FileName;
                    this.SaveFile(FileName);
                    this.SavePath = FileName;
                }
            }
            else
            {
                this.SaveFile(this.SavePath);
            }
        }

        /// <summary>
        /// 另存为文章
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 另存为MenuItem_Click(object sender, EventArgs e)
        {
            // Save As always prompts, and because SaveFile updates SavePath, later plain saves go
            // to the newly chosen file.
            this.saveFileDialog.Title = "文章另存为";
            this.saveFileDialog.Filter = "博客文章|*.blog|网页文件|*.html;*.htm|文本文件|*.txt|所有文件|*.*";
            this.saveFileDialog.FileName = "";
            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK && saveFileDialog.FileName.Trim() != "")
            {
                string FileName = saveFileDialog.FileName;
                this.SaveFile(FileName);
            }
        }

        /// <summary>
        /// 保存文章
        /// </summary>
        /// <param name="filename"></param>
        private void SaveFile(string filename)
        {
            // Writes the editor text in the system default code page, the same encoding OpenFile
            // reads with. If this call throws, the steps below are skipped and the text stays
            // marked unsaved.
            File.WriteAllText(filename, this.htmlEditor.Value, Encoding.Default);
            this.Text = "BlogWriter - [" + Path.GetFileName(filename) + "]";
            // The recent-files helper swallows its own errors, so a failure while recording the
            // path does not stop the flags below from being set.
            this.保存最近编辑的文章记录(filename);
            this.IsSaveed = true;
            this.SavePath = filename;
        }

        /// <summary>
        /// 打开文章
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 打开文章MenuItem_Click(object sender, EventArgs e)
        {
            // 检查文章是否保存 returns 0 only on a cancel, so the open dialog appears when the text was
            // already saved, has just been saved, or the user declined to save it.
            if (检查文章是否保存()!=0)
            {
                this.openFileDialog.Title = "打开文章";
                this.openFileDialog.Filter = "博客文章|*.blog|网页文件|*.html;*.htm|文本文件|*.txt|所有文件|*.*";
                this.openFileDialog.FileName = "";
                DialogResult result = openFileDialog.ShowDialog();
                if (result == DialogResult.OK && openFileDialog.FileName.Trim() != "")
                {
                    string FileName = openFileDialog.FileName;
                    this.OpenFile(FileName);
                }
            }
        }

        /// <summary>
        /// 打开文章
        /// </summary>
        public void OpenFile(string filename)
        {
            // This method does no unsaved-text check itself: 打开文章MenuItem_Click checks before
            // calling it, while 最近文章_Click calls it directly. A missing file only shows a message
            // and leaves the editor, title and flags as they were.
            if (File.Exists(filename))
            {
                string filecontent = File.ReadAllText(filename,Encoding.Default);
                this.htmlEditor.Value = filecontent;
                this.Text = "BlogWriter - [" + Path.GetFileName(filename) + "]";
                this.保存最近编辑的文章记录(filename);
                this.SavePath = filename;
                this.IsSaveed = true;
            }
            else
            {
                MessageBox.Show("文件:" + filename + "不存在!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 读取指定的文件
        /// </summary>
        /// <param name="filename"></param>
        public void OpenFileFromCmdArgs(string filename)
        {
            if (File.Exists(filename))
            {
                // The file is read before the user confirms, and no unsaved-text check is made
                // here; choosing Cancel leaves the editor and flags unchanged.
                string filecontent = File.ReadAllText(filename,Encoding.Default);

                DialogResult ok =MessageBox.Show("确认打开文件:" + filename,"提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Asterisk);
                if(ok == DialogResult.OK)
                {
                    this.htmlEditor.Value = filecontent;
                    this.Text = "BlogWriter - [" + Path.GetFileName(filename) + "]";
                    this.保存最近编辑的文章记录(filename);
                    this.SavePath = filename;
                    this.IsSaveed = true;
                }
            }
            else
            {
                MessageBox.Show("文件:" + filename + "不存在!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 新文章
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 新文章MenuItem_Click(object sender, EventArgs e)
        {
            if (检查文章是否保存() !=0)
            {
                // Once the check passes, the title, text, path and flag are reset, so the next
                // save prompts for a file name.
                this.Text = "BlogWriter";
                this.htmlEditor.Value = "";
                this.SavePath = "";
                this.IsSaveed = true;
            }
        }

        private void 帮助主题MenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("作者:"+"示例作者\r\nBlog: http://blog.example \r\nEmail: author@blog.example", "请联系作者...                                          ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        #region 设置最近编辑的文章记录
        /// <summary>
        /// 将最近编辑的文章作记录
        /// </summary>
        /// <param name="filename"></param>
        private void 保存最近编辑的文章记录(string filename)
        {
            try
            {
                // The path is built from the executable's folder. File.Create does not create
                // missing Config\Sys folders, so in that case the empty catch swallows the
                // exception and nothing is recorded.
                string configfile = Application.StartupPath + @"\Config\Sys\最近文章记录.Config";
                //判断文件是否存在，如果没有存在，则创建文件.
                if (!File.Exists(configfile))
                {
                    FileStream fs = File.Create(configfile);
                    fs.Close();
                }

                string[] readFiles = File.ReadAllLines(configfile, Encoding.Default);
                //如果已经有这个项，退出.
                for (int i = 0; i < readFiles.Length; i++)
                {
                    // Matching is exact and case-sensitive. A path already in the list returns at
                    // once: its position stays the same, and the menu reload at the end is
                    // skipped.
                    if (readFiles[i] == filename)
                    {
                        return;
                    }
                }

                // The new list is the new path followed by at most 14 older lines, 15 entries in
                // all. For example, with 3 existing lines tempLen is 3, and entries 4 to 14 stay
                // null and are written as 11 empty lines, so the file then has 15 lines. The next
                // call reads all 15 and copies only the first 14, dropping the last.
                string[] newfiles = new string[15];
                newfiles[0] = filename;
                int tempLen = 14;
                if (readFiles.Length < 14)
                {
                    tempLen = readFiles.Length;
                }

                Array.ConstrainedCopy(readFiles, 0, newfiles, 1, tempLen);
                File.WriteAllLines(configfile, newfiles, Encoding.Default);
            }
            catch { }
            // Runs after the try block, so the menu is rebuilt even when writing the record
            // failed.
            this.加载最近编辑的文章记录();
        }//函数end

        /// <summary>
        /// 加载最近编辑的文章记录
        /// </summary>
        private void 加载最近编辑的文章记录()
        {
            try
            {
                string configfile = Application.StartupPath + @"\Config\Sys\最近文章记录.Config";
                if (File.Exists(configfile))
                {
                    String[] lineContentList = File.ReadAllLines(configfile, Encoding.Default);
                    // The submenu is cleared only when the file has lines, so an empty or missing
                    // file leaves the existing items in place.
                    if (lineContentList != null && lineContentList.Length > 0)
                    {
                        this.最近编辑的文章MenuItem.DropDownItems.Clear();
                        int Len = lineContentList.Length;
                        // Blank lines, including the empty padding lines written by the record
                        // method, are skipped, and index counts only the items shown; a file
                        // holding a, an empty line and b gives (1) - a and (2) - b.
                        int index = 1;
                        for(int i=0; i < Len; i++)
                        {
                            if (lineContentList[i].Trim() != "")
                            {
                                ToolStripMenuItem item = new ToolStripMenuItem("(" + index + ") - " + Path.GetFileName(lineContentList[i]));
                                item.Click += new EventHandler(最近文章_Click);
                                // The full path is kept in ToolTipText, which 最近文章_Click reads
                                // back; the item text shows only the file name.
                                item.ToolTipText = lineContentList[i];
                                this.最近编辑的文章MenuItem.DropDownItems.Add(item);
                                index++;
                            }//if
                        }//for
                    }//if
                }//if file
            }
            catch { }
        }

        private void 最近文章_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // The tooltip holds the full path stored when the menu was built; if that file has
            // since been removed, OpenFile only shows its message.
            this.OpenFile(item.ToolTipText);
        }
        #endregion

        #region 窗口Load与Closed
        /// <summary>
        /// 当窗体加载时，加载最近编辑文章的记录并启动插件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Fills the recent-articles submenu from the config file before the plugins start.
            this.加载最近编辑的文章记录();
            //加载与启动所有插件
            PluginLoader.Get().StartPlugins();

        }//函数end        

        /// <summary>
        /// 插件管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 插件管理MenuItem_Click(object sender, EventArgs e)
        {
            PlugsManagerForm.Get().ShowDialog();
        }

        /// <summary>
        /// 选项工具栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 选项ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 当窗体关闭前，检查文章是否存储
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, or Yes with the save dialog cancelled, keeps the window open.
            if (检查文章是否保存() ==0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 检查文章是否保存
        /// </summary>
        /// <returns>如果用户点取消按钮或取消保存 返回0，否则返回非0值</returns>
        private int 检查文章是否保存()
        {
            // Returns 0 for Cancel (or Yes when the save dialog was then cancelled), 1 after Yes
            // and a save, 2 for No, and 3 when nothing is unsaved. Callers only compare against 0.
            if (this.IsSaveed == false)
            {
                string saveFileName = this.SavePath;
                // A document not yet tied to a file is named by a fixed placeholder in the prompt.
                if (saveFileName == "")
                {
                    saveFileName = "未命名文章";
                }
                DialogResult result = MessageBox.Show(saveFileName + "尚未保存,现在要保存吗?", "提示",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Asterisk);
                if (result == DialogResult.Yes)
                {
                    // If the user cancels the save dialog here, the text stays unsaved and the
                    // caller keeps it, as after Cancel.
                    this.保存文章();
                    return this.IsSaveed ? 1 : 0;
                }//if
                else if (result == DialogResult.No)
                {
                    return 2;
                }//if
                else if (result == DialogResult.Cancel)
                {
                    return 0;
                }//if
            }//if
            return 3;
        }//函数end

        #endregion

        #region Windows 窗体设计器生成的代码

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
            // InitializeComponent never assigns components here, so it stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。  
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.文件MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新文章MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开文章MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.发布文章MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存文章MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.另存为MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.最近编辑的文章MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.退出MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.功能MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工具MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.配置MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.插件管理MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.选项ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助主题MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.关于MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.htmlEditor = new Aldelin.Windows.Forms.Controls.HtmlEditor();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件MenuItem,
            this.功能MenuItem,
            this.工具MenuItem,
            this.帮助MenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip.Size = new System.Drawing.Size(792, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip1";
            // 
            // 文件MenuItem
            // 
            this.文件MenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新文章MenuItem,
            this.打开文章MenuItem,
            this.toolStripSeparator3,
            this.发布文章MenuItem,
            this.保存文章MenuItem,
            this.另存为MenuItem,
            this.toolStripSeparator2,
            this.最近编辑的文章MenuItem,
            this.toolStripSeparator4,
            this.退出MenuItem});
            this.文件MenuItem.ForeColor = System.Drawing.Color.Black;
            this.文件MenuItem.Name = "文件MenuItem";
            this.文件MenuItem.Size = new System.Drawing.Size(60, 20);
            this.文件MenuItem.Text = "文章(&A)";
            // 
            // 新文章MenuItem
            // 
            this.新文章MenuItem.Name = "新文章MenuItem";
            this.新文章MenuItem.Size = new System.Drawing.Size(160, 22);
            this.新文章MenuItem.Text = "新文章(&N)";
            this.新文章MenuItem.Click += new System.EventHandler(this.新文章MenuItem_Click);
            // 
            // 打开文章MenuItem
            // 
            this.打开文章MenuItem.Name = "打开文章MenuItem";
            this.打开文章MenuItem.Size = new System.Drawing.Size(160, 22);
            this.打开文章MenuItem.Text = "打开文章(&O)";
            this.打开文章MenuItem.Click += new System.EventHandler(this.打开文章MenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(157, 6);
            // 
            // 发布文章MenuItem
            // 
            this.发布文章MenuItem.Name = "发布文章MenuItem";
            this.发布文章MenuItem.Size = new System.Drawing.Size(160, 22);
            this.发布文章MenuItem.Text = "发布文章...(&P)";
            this.发布文章MenuItem.Click += new System.EventHandler(this.发布文章toolStripMenuItem_Click);
            // 
            // 保存文章MenuItem
            // 
            this.保存文章MenuItem.Name = "保存文章MenuItem";
            this.保存文章MenuItem.Size = new System.Drawing.Size(160, 22);
            this.保存文章MenuItem.Text = "保存文章(&S)";
            this.保存文章MenuItem.Click += new System.EventHandler(this.保存文章MenuItem_Click);
            // 
            // 另存为MenuItem
            // 
            this.另存为MenuItem.Name = "另存为MenuItem";
            this.另存为MenuItem.Size = new System.Drawing.Size(160, 22);
            this.另存为MenuItem.Text = "另存为...(&A)";
            this.另存为MenuItem.Click += new System.EventHandler(this.另存为MenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(157, 6);
            // 
            // 最近编辑的文章MenuItem
            // 
            this.最近编辑的文章MenuItem.Name = "最近编辑的文章MenuItem";
            this.最近编辑的文章MenuItem.Size = new System.Drawing.Size(160, 22);
            this.最近编辑的文章MenuItem.Text = "最近编辑的文章";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // 退出MenuItem
            // 
            this.退出MenuItem.Name = "退出MenuItem";
            this.退出MenuItem.Size = new System.Drawing.Size(160, 22);
            this.退出MenuItem.Text = "退出(&X)";
            this.退出MenuItem.Click += new System.EventHandler(this.退出MenuItem_Click);
            // 
            // 功能MenuItem
            // 
            this.功能MenuItem.ForeColor = System.Drawing.Color.Black;
            this.功能MenuItem.Name = "功能MenuItem";
            this.功能MenuItem.Size = new System.Drawing.Size(59, 20);
            this.功能MenuItem.Text = "功能(&B)";
            // 
            // 工具MenuItem
            // 
            this.工具MenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.配置MenuItem,
            this.toolStripSeparator5,
            this.插件管理MenuItem,
            this.toolStripSeparator6,
            this.选项ToolStripMenuItem});
            this.工具MenuItem.ForeColor = System.Drawing.Color.Black;
            this.工具MenuItem.Name = "工具MenuItem";
            this.工具MenuItem.Size = new System.Drawing.Size(58, 20);
            this.工具MenuItem.Text = "工具(&T)";
            // 
            // 配置MenuItem
            // 
            this.配置MenuItem.Name = "配置MenuItem";
            this.配置MenuItem.Size = new System.Drawing.Size(148, 22);
            this.配置MenuItem.Text = "Blog配置...(&B)";
            this.配置MenuItem.Click += new System.EventHandler(this.配置ToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(145, 6);
            // 
            // 插件管理MenuItem
            // 
            this.插件管理MenuItem.Name = "插件管理MenuItem";
            this.插件管理MenuItem.Size = new System.Drawing.Size(148, 22);
            this.插件管理MenuItem.Text = "插件管理(&P)";
            this.插件管理MenuItem.Click += new System.EventHandler(this.插件管理MenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(145, 6);
            // 
            // 选项ToolStripMenuItem
            // 
            this.选项ToolStripMenuItem.Name = "选项ToolStripMenuItem";
            this.选项ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.选项ToolStripMenuItem.Text = "选项...(&O)";
            this.选项ToolStripMenuItem.Click += new System.EventHandler(this.选项ToolStripMenuItem_Click);
            // 
            // 帮助MenuItem
            // 
            this.帮助MenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.帮助主题MenuItem,
            this.toolStripSeparator1,
            this.关于MenuItem});
            this.帮助MenuItem.ForeColor = System.Drawing.Color.Black;
            this.帮助MenuItem.Name = "帮助MenuItem";
            this.帮助MenuItem.Size = new System.Drawing.Size(61, 20);
            this.帮助MenuItem.Text = "帮助(&H)";
            // 
            // 帮助主题MenuItem
            // 
            this.帮助主题MenuItem.Name = "帮助主题MenuItem";
            this.帮助主题MenuItem.Size = new System.Drawing.Size(172, 22);
            this.帮助主题MenuItem.Text = "帮助(&H)";
            this.帮助主题MenuItem.Click += new System.EventHandler(this.帮助主题MenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // 关于MenuItem
            // 
            this.关于MenuItem.Name = "关于MenuItem";
            this.关于MenuItem.Size = new System.Drawing.Size(172, 22);
            this.关于MenuItem.Text = "关于BlogWriter(&A)";
            this.关于MenuItem.Click += new System.EventHandler(this.关于BlogWriterToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 511);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(792, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // htmlEditor
            // 
            this.htmlEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("htmlEditor.BackgroundImage")));
            this.htmlEditor.BoarderColor = System.Drawing.Color.Gray;
            this.htmlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlEditor.Location = new System.Drawing.Point(0, 24);
            this.htmlEditor.Name = "htmlEditor";
            this.htmlEditor.Padding = new System.Windows.Forms.Padding(1);
            this.htmlEditor.Size = new System.Drawing.Size(792, 487);
            this.htmlEditor.TabIndex = 3;
            this.htmlEditor.ToolBarRenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.htmlEditor.Value = null;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 533);
            this.Controls.Add(this.htmlEditor);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BlogWriter";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private MenuStrip menuStrip;
        private ToolStripMenuItem 工具MenuItem;
        private ToolStripMenuItem 帮助MenuItem;
        private ToolStripMenuItem 关于MenuItem;
        private StatusStrip statusStrip;
        private ToolStripMenuItem 文件MenuItem;
        private ToolStripMenuItem 新文章MenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem 发布文章MenuItem;
        private ToolStripMenuItem 保存文章MenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 退出MenuItem;
        private ToolStripMenuItem 帮助主题MenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 打开文章MenuItem;
        private ToolStripMenuItem 配置MenuItem;
        private ToolStripMenuItem 功能MenuItem;
        /// <summary>
        /// 获取HTML编辑器控件
        /// </summary>
        public HtmlEditor htmlEditor;
        /// <summary>
        /// Both dialogs are reused across calls, so each caller sets Title, Filter and FileName
        /// before showing them.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ToolStripMenuItem 最近编辑的文章MenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem 选项ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem 插件管理MenuItem;
        private ToolStripMenuItem 另存为MenuItem;
    }//主窗体类
}
