/*
 * End-to-end tests that drive the running program through its menu handlers, dialogs and plugin
 * menu items on the UI thread. ProgramFolder runs once for the class: it copies the built plugins
 * beside the test host, shows the splash and waits until the main window is visible. ProgramTests
 * then resets the editor to a saved, empty article before each test. Dialogs and message boxes are
 * answered in advance through Ui.Answer, Ui.AnswerFile and Ui.AnswerMessage, which must be set up
 * before the click that opens them. The blog and publish tests need the local WordPress server
 * that BlogTests uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BlogWriter.Tests
{
    /// <summary>
    /// The program runs in the test host, so its folder (Application.StartupPath) is the host's:
    /// the fixture lays out Plugins and Config/Sys there as the build does beside BlogWriter.exe,
    /// starts the program with its splash, and removes those folders at the end (and at the start,
    /// where a stopped run left them).
    /// </summary>
    public class ProgramFolder : IDisposable
    {
        /// <summary>
        /// Temp is not created here but is deleted with the others, since the preview plugin writes
        /// Temp/Pre.htm during the tests.
        /// </summary>
        private static readonly string[] Folders = { "Plugins", "Config", "Temp" };

        public ProgramFolder()
        {
            Dispose();
            // Goes four levels up from the test output folder and into the program's own output,
            // keeping the same configuration folder name. For example, …/tests/bin/Debug/net48 has
            // the parent folder Debug, which gives …/BlogWriter/bin/Debug/net48.
            string built = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "BlogWriter", "bin",
                new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48"));
            // Config/Sys is created empty, so the recent-articles and blog configuration files
            // start from nothing on each run.
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Plugins"));
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Config", "Sys"));
            // Only the Plugins folder is copied, overwriting any file already there; both plugin
            // menu items are expected to come from these files.
            foreach (string dll in Directory.GetFiles(Path.Combine(built, "Plugins")))
                File.Copy(dll, Path.Combine(Application.StartupPath, "Plugins", Path.GetFileName(dll)), true);

            Ui.Run(() => StartForm.Get().Show());
            // The main window is shown after the splash, so the fixture waits until it is visible
            // before any test runs.
            Ui.WaitFor(() => MainForm.Get().Visible);
        }

        public void Dispose()
        {
            foreach (string folder in Folders)
            {
                string path = Path.Combine(Application.StartupPath, folder);
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
        }
    }

    public class ProgramTests : IClassFixture<ProgramFolder>
    {
        private static MainForm Main { get { return MainForm.Get(); } }

        public ProgramTests()
        {
            // Each test starts from a saved, empty article.
            Ui.Run(() =>
            {
                Main.Editor_Value = "";
                Set(Main, "IsSaveed", true);
                Set(Main, "SavePath", "");
            });
        }

        private static void Set(object target, string field, object value)
        {
            // Reaches private instance fields by name. A name that does not exist makes GetField
            // return null, and SetValue then throws.
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        private static void Type(string html)
        {
            // The text is set and then a key press is reported the way typing would, so the
            // article counts as edited in the save and close tests.
            Main.Editor_Value = html;
            Main.htmlEditor.OnDocumentPreviewKeyDown(Main.htmlEditor, new PreviewKeyDownEventArgs(Keys.A));
        }

        private static ToolStripMenuItem FunctionItem(string text)
        {
            // Matches the exact menu text, including its &F or &B shortcut marker; First throws
            // when no item has that text.
            return Main.FunctionMenu.DropDownItems.Cast<ToolStripItem>().OfType<ToolStripMenuItem>().First(i => i.Text == text);
        }

        private static object Property(object target, string path)
        {
            // Follows a dotted path of public properties from the target; the preview test reads
            // Document.Body.InnerHtml this way from a field typed only as object.
            foreach (string name in path.Split('.'))
                target = target.GetType().GetProperty(name).GetValue(target, null);
            return target;
        }

        [Fact]
        public void StartShowsSplashWithVersionThenMainWindowWithPluginMenus()
        {
            Assert.Equal("Ver 1.0.0", ((Label)Ui.Field(StartForm.Get(), "Ver")).Text);
            // By the time the fixture has seen the main window, the splash form must already be
            // disposed.
            Assert.True(StartForm.Get().IsDisposed);
            Assert.True(Main.Visible);
            string[] items = Ui.Run(() => Main.FunctionMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            // The function menu holds exactly the two plugin items, in this order.
            Assert.Equal(new[] { "插入文件(&F)", "在浏览器中预览(&B)" }, items);
        }

        [Fact]
        public void SaveSaveAsAndOpenWriteAndReadTheArticle()
        {
            string dir = Ui.TempDir();
            string first = Path.Combine(dir, "first.blog"), second = Path.Combine(dir, "second.blog");
            Ui.Run(() => Type("<p>第一篇</p>"));
            Ui.AnswerFile((FileDialog)Ui.Field(Main, "saveFileDialog"), first);
            // The first save has no path yet, so it asks through the save dialog answered above.
            // The file name then appears in the window title.
            Ui.Run(() => Ui.Click(Main, "保存文章MenuItem_Click"));
            Assert.Equal("<p>第一篇</p>", File.ReadAllText(first));
            Assert.Equal("BlogWriter - [first.blog]", Main.Text);

            // A second save goes to the same file without asking.
            Ui.Run(() => Type("<p>改过</p>"));
            Ui.Run(() => Ui.Click(Main, "保存文章MenuItem_Click"));
            Assert.Equal("<p>改过</p>", File.ReadAllText(first));

            Ui.AnswerFile((FileDialog)Ui.Field(Main, "saveFileDialog"), second);
            // Save As asks again even though a path is set; the title follows the new file.
            Ui.Run(() => Ui.Click(Main, "另存为MenuItem_Click"));
            Assert.Equal("<p>改过</p>", File.ReadAllText(second));
            Assert.Equal("BlogWriter - [second.blog]", Main.Text);

            File.WriteAllText(first, "<p>从磁盘</p>");
            Ui.AnswerFile((FileDialog)Ui.Field(Main, "openFileDialog"), first);
            Ui.Run(() => Ui.Click(Main, "打开文章MenuItem_Click"));
            Assert.Equal("<p>从磁盘</p>", Main.Editor_Value);
            Assert.Equal("BlogWriter - [first.blog]", Main.Text);
        }

        [Fact]
        public void RecentListKeepsTheNewestFirstAndReopensFromIt()
        {
            string dir = Ui.TempDir();
            string[] paths = Enumerable.Range(0, 16).Select(i => Path.Combine(dir, "a" + i + ".blog")).ToArray();
            foreach (string path in paths)
            {
                File.WriteAllText(path, "<p>" + Path.GetFileName(path) + "</p>");
                // Sixteen different files are opened, one more than the list keeps.
                Ui.Run(() => Main.OpenFile(path));
            }
            // Opening a file already in the list leaves the order as it is.
            Ui.Run(() => Main.OpenFile(paths[14]));
            string[] lines = File.ReadAllLines(Path.Combine(Application.StartupPath, "Config", "Sys", "最近文章记录.Config")).Where(l => l != "").ToArray();
            Assert.Equal(15, lines.Length);
            // The list holds 15 entries, newest first: a15 is at the top and a1 at the bottom, and
            // a0 has dropped out. Reopening a14 did not move it to the top.
            Assert.Equal(paths[15], lines[0]);
            Assert.Equal(paths[1], lines[14]);

            ToolStripMenuItem recent = (ToolStripMenuItem)Ui.Field(Main, "最近编辑的文章MenuItem");
            // Menu entries are numbered from 1, so the second item, a14, is labelled (2).
            Assert.Equal("(2) - a14.blog", recent.DropDownItems[1].Text);
            Ui.Run(() => recent.DropDownItems[1].PerformClick());
            Assert.Equal("<p>a14.blog</p>", Main.Editor_Value);
        }

        [Fact]
        public void CommandLineFileOpensAfterConfirmation()
        {
            string path = Path.Combine(Ui.TempDir(), "cmd.blog");
            File.WriteAllText(path, "<p>命令行</p>");
            List<string> texts = Ui.AnswerMessage(DialogResult.Cancel);
            Ui.Run(() => Main.OpenFileFromCmdArgs(path));
            Assert.Equal("", Main.Editor_Value);
            // The same texts list is passed on, so the first confirmation stays at texts[0] and
            // each later message adds to it.
            Ui.AnswerMessage(DialogResult.OK, texts);
            Ui.Run(() => Main.OpenFileFromCmdArgs(path));
            // The prompt names the full path, and the editor stays empty until the user confirms.
            Assert.Equal("确认打开文件:" + path, texts[0]);
            Assert.Equal("<p>命令行</p>", Main.Editor_Value);
            Assert.Equal("BlogWriter - [cmd.blog]", Main.Text);
        }

        [Fact]
        public void NewAndClosingAskAboutUnsavedEdits()
        {
            Ui.Run(() => Type("<p>未保存</p>"));
            List<string> texts = Ui.AnswerMessage(DialogResult.Cancel);
            Ui.Run(() => Ui.Click(Main, "新文章MenuItem_Click"));
            Assert.Equal("未命名文章尚未保存,现在要保存吗?", texts[0]);
            Assert.Equal("<p>未保存</p>", Main.Editor_Value);

            Ui.AnswerMessage(DialogResult.Cancel, texts);
            Ui.Run(() => Main.Close());
            // Closing asks the same question again. Cancel stops the close, so the window is still
            // visible and the texts list has two prompts.
            Assert.Equal(2, texts.Count);
            Assert.True(Main.Visible);

            // Yes and then no file chosen keeps the article.
            Ui.AnswerMessage(DialogResult.Yes, texts);
            // Yes leads to the save dialog; cancelling it leaves the unsaved article in place.
            Ui.Answer(f => f.DialogResult = DialogResult.Cancel);
            Ui.Run(() => Ui.Click(Main, "新文章MenuItem_Click"));
            Assert.Equal("<p>未保存</p>", Main.Editor_Value);

            Ui.AnswerMessage(DialogResult.No, texts);
            Ui.Run(() => Ui.Click(Main, "新文章MenuItem_Click"));
            Assert.Equal("", Main.Editor_Value);
            // No discards the edits and resets the title to the bare program name.
            Assert.Equal("BlogWriter", Main.Text);
        }

        /// <summary>Fills Blog配置 and saves; a failed save's message is recorded in messages.</summary>
        private static void SaveBlogConfig(string password, List<string> messages = null)
        {
            Ui.Answer(f =>
            {
                ((TextBox)Ui.Field(f, "UrlText")).Text = BlogTests.XmlRpc;
                ((TextBox)Ui.Field(f, "UserNameText")).Text = BlogTests.User;
                ((TextBox)Ui.Field(f, "PasswordText")).Text = password;
                // The form is filled and saved inside the dialog handler. A failed save leaves it
                // open, so it is closed here so that the click below can return.
                Ui.Click(f, "保存Button_Click");
                if (f.Visible) f.Close();
            });
            // The message answer is registered only when a failure message is expected, and it
            // adds the message text to the given list.
            if (messages != null) Ui.AnswerMessage(DialogResult.OK, messages);
            Ui.Run(() => Ui.Click(Main, "配置ToolStripMenuItem_Click"));
        }

        [Fact]
        public void BlogConfigSavesEncodedSettingsAndReloadsThem()
        {
            SaveBlogConfig(BlogTests.Password);
            string file = BlogConfigForm.ConfigFile;
            Assert.DoesNotContain(BlogTests.Password, File.ReadAllText(file));
            // Decoded, the file holds the address, user name, password, blog ID and blog name, one
            // per line; the last two come from the server during the save.
            Assert.Equal(BlogTests.XmlRpc + "\n" + BlogTests.User + "\n" + BlogTests.Password + "\n1\nBlogWriter", BlogWriter.Core.IO.File.DeCodeReadeAllText(file));

            string[] shown = null;
            Ui.Answer(f =>
            {
                shown = new[] { "UrlText", "UserNameText", "PasswordText", "BlogLabel" }.Select(n => ((Control)Ui.Field(f, n)).Text).ToArray();
                f.Close();
            });
            Ui.Run(() => Ui.Click(Main, "配置ToolStripMenuItem_Click"));
            Assert.Equal(new[] { BlogTests.XmlRpc, BlogTests.User, BlogTests.Password, "博客: BlogWriter (ID: 1)" }, shown);

            // A wrong password is told and not saved.
            List<string> texts = new List<string>();
            SaveBlogConfig("wrong", texts);
            Assert.Equal("未能获取博客,请检查地址、用户名和密码。", texts[0]);
            // After the wrong-password attempt, the file still holds the password from the first
            // save.
            Assert.Contains(BlogTests.Password, BlogWriter.Core.IO.File.DeCodeReadeAllText(file));
        }

        [Fact]
        public void PublishSendsTheArticleWithItsImageOrTellsWhatIsMissing()
        {
            SaveBlogConfig(BlogTests.Password);
            Ui.Run(() => Main.Editor_Value = "<p>发布</p><img src=\"" + BlogTests.LocalPng() + "\">");

            List<string> texts = new List<string>();
            Ui.Answer(f =>
            {
                Ui.Click(f, "发布Button_Click");
                f.Close();
            });
            Ui.AnswerMessage(DialogResult.OK, texts);
            Ui.Run(() => Ui.Click(Main, "发布文章toolStripMenuItem_Click"));
            // Publishing without a title is refused with a message, and the dialog is closed by
            // the handler.
            Assert.Equal("请输入文章标题!", texts[0]);

            string[] categories = null;
            Ui.Answer(f =>
            {
                ((TextBox)Ui.Field(f, "TitleText")).Text = "从程序发布";
                CheckedListBox list = (CheckedListBox)Ui.Field(f, "CategoryList");
                categories = list.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                // Checks the first category listed and publishes. The success message ends with
                // the post ID, which is used below to read the post back from the server.
                list.SetItemChecked(0, true);
                Ui.Click(f, "发布Button_Click");
            });
            Ui.AnswerMessage(DialogResult.OK, texts);
            Ui.Run(() => Ui.Click(Main, "发布文章toolStripMenuItem_Click"));
            Assert.Contains("Uncategorized", categories);
            Assert.StartsWith("发布成功,文章ID: ", texts[1]);
            string content = BlogTests.PostContent(texts[1].Substring("发布成功,文章ID: ".Length));
            // The local image link in the article must have been replaced by an uploads URL on the
            // server.
            Assert.Contains("<p>发布</p><img src=\"http://127.0.0.1:8080/blog/wp-content/uploads/", content);
        }

        [Fact]
        public void PluginManagerListsBothPlugins()
        {
            string[] rows = null;
            Ui.Answer(f =>
            {
                rows = ((ListView)Ui.Field(f, "pluginList")).Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[1].Text).ToArray();
                f.Close();
            });
            Ui.Run(() => Ui.Click(Main, "插件管理MenuItem_Click"));
            // Each row shows the plugin name and its kind, separated by |.
            Assert.Equal(new[] { "插入文件|FunctionMenu", "在浏览器中预览|FunctionMenu" }, rows);
        }

        [Fact]
        public void InsertFileAppendsADownloadLinkAndIgnoresABlankPath()
        {
            Ui.Run(() => Main.Editor_Value = "<p>正文</p>");
            Ui.Answer(f =>
            {
                Ui.Click(f, "确定_Click");
                // With no file name, OK keeps the dialog open and leaves the article unchanged.
                Assert.True(f.Visible);
                f.Close();
            });
            Ui.Run(() => FunctionItem("插入文件(&F)").PerformClick());
            Assert.Equal("<p>正文</p>", Main.Editor_Value);

            Ui.Answer(f =>
            {
                ((TextBox)Ui.Field(f, "FileName")).Text = "/srv/files/code.zip";
                Ui.Click(f, "确定_Click");
            });
            Ui.Run(() => FunctionItem("插入文件(&F)").PerformClick());
            // A path is appended as an anchor that opens in a new window, labelled with the file's
            // name.
            Assert.Equal("<p>正文</p><a href='/srv/files/code.zip' target='_blank'>单击这里下载 code.zip</a>", Main.Editor_Value);
        }

        [Fact]
        public void PreviewWritesThePageAndShowsIt()
        {
            Ui.Run(() => Main.Editor_Value = "<p>预览</p>");
            Ui.Run(() => FunctionItem("在浏览器中预览(&B)").PerformClick());
            Assert.Equal("<p>预览</p>", File.ReadAllText(Path.Combine(Application.StartupPath, "Temp", "Pre.htm")));
            // The preview window is found among the open forms by its type name; its browser must
            // show the same markup that was written to Pre.htm.
            Form preview = Ui.Run(() => Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == "Form2"));
            Assert.True(preview.Visible);
            Assert.Equal("<p>预览</p>", Property(Ui.Field(preview, "webBrowser"), "Document.Body.InnerHtml"));
            Ui.Run(() => preview.Close());
        }

        [Fact]
        public void AboutShowsVersionAndHelpShowsTheAuthor()
        {
            string about = null;
            Ui.Answer(f =>
            {
                about = f.Text + "|" + f.Controls[0].Text;
                f.Close();
            });
            Ui.Run(() => Ui.Click(Main, "关于BlogWriterToolStripMenuItem_Click"));
            // The about form's title and first control's text must start with the program name and
            // version.
            Assert.StartsWith("关于 BlogWriter|BlogWriter\r\nVer 1.0.0", about);

            List<string> texts = Ui.AnswerMessage(DialogResult.OK);
            Ui.Run(() => Ui.Click(Main, "帮助主题MenuItem_Click"));
            // Help shows a message box whose text starts with the author label.
            Assert.StartsWith("作者:", texts[0]);
        }
    }
}
