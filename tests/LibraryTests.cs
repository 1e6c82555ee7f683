/*
 * Unit tests for the helper libraries the editor uses: the code highlighter, the encoded config
 * file, GUID generation, control lookup and table-bound forms, the MIME mail parser, the
 * function-menu service and the HTML editor control. Each test builds its own input and compares
 * exact strings, so any change of markup, separators or decoding in those classes shows up here.
 * The database test drops and recreates its table before use. The menu test assigns the static
 * App.Host, and the editor test runs its form work on the UI thread through Ui.Run.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Aldelin.Data.SqlServer;
using Aldelin.Net.Mail;
using Aldelin.Windows.Forms;
using Aldelin.Windows.Forms.Controls;
using BlogWriter.Core.Text;
using BlogWriter.Interface;
using BlogWriter.Interface.Service;
using Xunit;

namespace BlogWriter.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void CodeHighlighterMarksKeywordsStringsAndComments()
        {
            // The input holds a keyword, a string containing a keyword, a line comment, a block
            // comment and a < sign. The assertions show each space written as two &nbsp; and <
            // escaped as &lt;, for example "a < 2" becoming a&nbsp;&nbsp;&lt;&nbsp;&nbsp;2.
            string html = new CodeHighlighter().Convert("int a = \"if\"; // for x\r\n/* new */ return a < 2;");
            Assert.Contains("<span style='color:blue;'>int</span>", html);
            Assert.Contains("<span style='color:blue;'>return</span>", html);
            // Keywords inside strings and comments are left alone.
            Assert.Contains("<span style='color:brown;'>\"if\"</span>", html);
            // Only the start of the line-comment span is checked, so whether it closes before or
            // after the line break is not pinned. The block-comment span is matched with the two
            // spaces before style that the highlighter writes.
            Assert.Contains("<span style='color:green;'>// for x", html);
            Assert.Contains("<span  style='color:green;'>/* new */</span>", html);
            Assert.Contains("a&nbsp;&nbsp;&lt;&nbsp;&nbsp;2", html);

            // Whole words only, each once; a tilde stays; code between two strings is code;
            // a comment may span lines and ends at its first */.
            html = new CodeHighlighter().Convert("int print = ~1; int y;\r\ns = \"\" + new A() + \"b\"; /* one\r\ntwo */ x; /* c */");
            // "print" contains "int" but must stay plain, while both separate ints are wrapped
            // exactly once. The tilde before 1 must pass through untouched.
            Assert.Contains("<span style='color:blue;'>int</span>&nbsp;&nbsp;print&nbsp;&nbsp;=&nbsp;&nbsp;~1;&nbsp;&nbsp;<span style='color:blue;'>int</span>&nbsp;&nbsp;y;", html);
            // The new between the strings "" and "b" must be highlighted as a keyword, so quotes
            // are paired in order rather than treating everything from the first quote to the last
            // as one string.
            Assert.Contains("<span style='color:brown;'>\"\"</span>&nbsp;&nbsp;+&nbsp;&nbsp;<span style='color:blue;'>new</span>", html);
            Assert.Contains("<span  style='color:green;'>/* one\r<Br/>two */</span>&nbsp;&nbsp;x;&nbsp;&nbsp;<span  style='color:green;'>/* c */</span>", html);
        }

        [Fact]
        public void EncodedFileRoundTripsAndIsNotPlainText()
        {
            string path = Path.Combine(Ui.TempDir(), "blog.config");
            BlogWriter.Core.IO.File.EnCodeWriteAllText(path, "http://127.0.0.1/xmlrpc.php\n用户");
            // Encoding.Default is used only to look for readable text in the raw bytes; the
            // address must not appear there.
            Assert.DoesNotContain("xmlrpc", Encoding.Default.GetString(File.ReadAllBytes(path)));
            // The first stored byte is the first character XOR 22: 'h' is 104, and 104 ^ 22 = 126.
            Assert.Equal((byte)('h' ^ 22), File.ReadAllBytes(path)[0]);
            Assert.Equal("http://127.0.0.1/xmlrpc.php\n用户", BlogWriter.Core.IO.File.DeCodeReadeAllText(path));
        }

        [Fact]
        public void GetGuidGivesNewGuids()
        {
            string a = BlogWriter.Core.Public.Function.GetGuid();
            // Thirty-six characters is the hyphenated 8-4-4-4-12 form. Guid.Parse below throws on
            // anything else, which fails the test.
            Assert.Equal(36, a.Length);
            Assert.NotEqual(a, BlogWriter.Core.Public.Function.GetGuid());
            Guid.Parse(a);
        }

        [Fact]
        public void FindControlSearchesNestedControlsAndGivesNullForUnknown()
        {
            BaseForm form = new BaseForm();
            Panel panel = new Panel();
            TextBox box = new TextBox();
            box.Name = "Inner";
            panel.Controls.Add(box);
            form.Controls.Add(panel);
            // The box sits inside a panel, so FindControl must search below the form's direct
            // children. An unknown name gives null rather than an exception.
            Assert.Same(box, form.FindControl("Inner"));
            Assert.Null(form.FindControl("Missing"));
        }

        /// <summary>
        /// The text boxes are named after the table's columns and DataBaseTable names the table.
        /// The test expects Columns to come out as "Title,Body", in the order the controls were
        /// added.
        /// </summary>
        private class ArticleForm : DataBaseTableOperationBaseForm
        {
            public TextBox Title = new TextBox();
            public TextBox Body = new TextBox();

            public ArticleForm()
            {
                Title.Name = "Title";
                Body.Name = "Body";
                Controls.Add(Title);
                Controls.Add(Body);
                DataBaseTable = "Article";
            }
        }

        private static DataTable Articles()
        {
            // Ordering by ID makes Rows[0] the row with the lowest ID.
            return DbHelperSQL.Query("SELECT * FROM [Article] ORDER BY [ID]").Tables[0];
        }

        [Fact]
        public void BaseFormAddsReadsUpdatesAndDeletesRows()
        {
            // Dropping and recreating the table resets SQLite's AUTOINCREMENT counter, so the
            // first Add gets ID 1, which Read(1) and Update(1) use below.
            DbHelperSQL.ExecuteSql("DROP TABLE IF EXISTS [Article]");
            DbHelperSQL.ExecuteSql("CREATE TABLE [Article] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT, [Title] TEXT, [Body] TEXT)");
            ArticleForm form = new ArticleForm();
            Assert.Equal("Title,Body", form.Columns);

            // The apostrophe checks that values reach the SQL quoted or as parameters: Read must
            // give "It's one" back unchanged.
            form.Title.Text = "It's one";
            form.Body.Text = "first";
            form.Add();
            form.Title.Text = "two";
            // Body is not cleared, so the second row is stored with Body "first" as well; only its
            // Title is checked later.
            form.Add();
            Assert.Equal(2, Articles().Rows.Count);

            // Clearing the boxes first means the values asserted after Read can only have come
            // from the row.
            form.Title.Text = form.Body.Text = "";
            form.Read(1);
            Assert.Equal("It's one", form.Title.Text);
            Assert.Equal("first", form.Body.Text);

            form.Body.Text = "changed";
            form.Update(1);
            Assert.Equal("changed", Articles().Rows[0]["Body"]);

            // Only the numbers of the list are used.
            form.Delete("1,x);DROP TABLE [Article];--");
            DataTable left = Articles();
            Assert.Equal(1, left.Rows.Count);
            Assert.Equal("two", left.Rows[0]["Title"]);
        }

        [Fact]
        public void MimeHelperReadsHeadersBodiesAttachmentsAndInlineImages()
        {
            // A multipart/mixed message holds an alternative part (base64 plain text and
            // quoted-printable HTML referring to cid:pic1), an inline PNG with that Content-ID,
            // and an a.txt attachment.
            string mail = string.Join("\r\n",
                "From: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes("张三")) + "?= <zhang@example.org>",
                "To: li@example.org",
                "Subject: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes("测试邮件")) + "?=",
                "Date: Sun, 13 Dec 2026 10:00:00 +0800",
                "MIME-Version: 1.0",
                "Content-Type: multipart/mixed; boundary=\"MIX\"",
                "",
                "--MIX",
                "Content-Type: multipart/alternative; boundary=\"ALT\"",
                "",
                "--ALT",
                "Content-Type: text/plain; format=flowed; charset=\"utf-8\"",
                "Content-Transfer-Encoding: base64",
                "",
                Convert.ToBase64String(Encoding.UTF8.GetBytes("纯文本正文")),
                "--ALT",
                "Content-Type: text/html; format=flowed; charset=\"utf-8\"",
                "Content-Transfer-Encoding: quoted-printable",
                "",
                "<p>HTML =3D body</p><img src=3D\"cid:pic1\">",
                "--ALT--",
                "--MIX",
                "Content-Type: image/png; name=\"pic.png\"; x-unix-mode=\"0644\"",
                "Content-ID: <pic1>",
                "Content-Transfer-Encoding: base64",
                "",
                Convert.ToBase64String(new byte[] { 1, 2, 3 }),
                "--MIX",
                "Content-Type: application/octet-stream; name=\"a.txt\"",
                "Content-Disposition: attachment; filename=\"a.txt\"",
                "Content-Transfer-Encoding: base64",
                "",
                Convert.ToBase64String(Encoding.ASCII.GetBytes("attached")),
                "--MIX--",
                "");
            MimeHelper mime = new MimeHelper(mail);
            Assert.Equal("测试邮件", mime.Subject);
            // The encoded-word name is decoded and joined to the address with no space between;
            // Trim allows surrounding whitespace.
            Assert.Equal("张三<zhang@example.org>", mime.From.Trim());
            Assert.Equal("li@example.org", mime.To);
            Assert.Equal("Sun, 13 Dec 2026 10:00:00 +0800", mime.SendDate);
            Assert.Equal("纯文本正文", mime.BodyText.Trim());
            // Quoted-printable =3D decodes to "=", both in the text and in the img attribute.
            Assert.Equal("<p>HTML = body</p><img src=\"cid:pic1\">", mime.BodyHtml.Trim());
            // When the message has an HTML part, Body gives that HTML.
            Assert.Equal(mime.BodyHtml.Trim(), mime.Body);

            string dir = Ui.TempDir();
            // SaveAttachment returns the saved file names, each between | marks. The inline PNG is
            // not listed: it has a Content-ID and no attachment disposition.
            Assert.Equal("|a.txt|", mime.SaveAttachment(dir));
            Assert.Equal("attached", File.ReadAllText(Path.Combine(dir, "a.txt")));
            // Inline images are saved and the body points at the saved files.
            mime.SaveInsideImages(dir);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(dir, "pic.png")));
            Assert.Contains("<img src=\"file://" + dir + "/pic.png\">", mime.BodyHtml);

            // Names without an address, a boundary with regex characters, UTF-8 quoted-printable,
            // blank lines in a body, a 7bit attachment whose file name header is followed by another.
            mime = new MimeHelper(string.Join("\r\n",
                "From: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes("张三")) + "?=",
                "To: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes("李四")) + "?=",
                "Content-Type: multipart/mixed; boundary=\"(MIX+1)\"",
                "",
                "--(MIX+1)",
                "Content-Type: multipart/alternative; boundary=\"(ALT+1)\"",
                "",
                "--(ALT+1)",
                "Content-Type: text/html; format=flowed; charset=\"utf-8\"",
                "Content-Transfer-Encoding: quoted-printable",
                "",
                "<p>=E4=B8=AD=E6=96=87</p>",
                "",
                "<p>two</p>",
                "--(ALT+1)--",
                "--(MIX+1)",
                "Content-Disposition: attachment; filename=\"notes.txt\"",
                "Content-Type: text/plain; name=\"notes.txt\"",
                "Content-Transfer-Encoding: 7bit",
                "",
                "line one",
                "",
                "line two",
                "--(MIX+1)--",
                ""));
            Assert.Equal("张三", mime.From);
            Assert.Equal("李四", mime.To);
            Assert.Equal("<p>中文</p>\r\n\r\n<p>two</p>", mime.BodyHtml.Trim());
            dir = Ui.TempDir();
            // The file name comes from the Content-Disposition header even though a Content-Type
            // line with its own name follows it.
            Assert.Equal("|notes.txt|", mime.SaveAttachment(dir));
            // A 7bit part is saved as written, with its inner blank line intact.
            Assert.Equal("line one\r\n\r\nline two", File.ReadAllText(Path.Combine(dir, "notes.txt")));

            // A single-part message with no boundary: the body is everything after the first blank
            // line, including a later blank line.
            mime = new MimeHelper("Subject: one part\r\nContent-Type: text/plain; charset=utf-8\r\n\r\na\r\n\r\nb");
            Assert.Equal("a\r\n\r\nb", mime.BodyText);
        }

        /// <summary>
        /// Host gives the service a menu the test can inspect. App.Host is assigned before the
        /// service is used, and its items are expected to land in Menu.DropDownItems.
        /// </summary>
        private class Host : IHost
        {
            public ToolStripMenuItem Menu = new ToolStripMenuItem("功能");
            public ToolStripMenuItem FunctionMenu { get { return Menu; } }
            public string Editor_Value { get; set; }
        }

        [Fact]
        public void FunctionMenuServiceAddsFindsAndRemovesItems()
        {
            Host host = new Host();
            App.Host = host;
            FunctionMenuService service = new FunctionMenuService();
            ToolStripMenuItem item = new ToolStripMenuItem("插入");
            // AddMenuItem puts the item into the host's FunctionMenu, where GetMenuItem finds it
            // again by the same key.
            service.AddMenuItem("插入", item);
            Assert.Same(item, host.Menu.DropDownItems[0]);
            Assert.Same(item, service.GetMenuItem("插入"));

            ToolStripMenuItem sub = new ToolStripMenuItem("子项");
            // The Name is set to the same text as the label, so the sub-item lookups below work
            // whether they match on Name or on Text.
            sub.Name = "子项";
            service.AddSubMenuItem(item, sub);
            Assert.Same(sub, service.GetSubMenuItem(item, "子项"));
            service.RemoveSubMenuItem(item, "子项");
            Assert.Empty(item.DropDownItems);

            service.RemoveMenuItem("插入");
            Assert.Empty(host.Menu.DropDownItems);
            Assert.Null(service.GetMenuItem("插入"));
        }

        [Fact]
        public void HtmlEditorKeepsValueThroughSourceViewAppliesToolbarCommandsAndShowsAbout()
        {
            Ui.Run(() =>
            {
                Form form = new Form();
                HtmlEditor editor = new HtmlEditor();
                form.Controls.Add(editor);
                form.Show();
                editor.Value = "<p>Hello</p>";
                Assert.Equal("<p>Hello</p>", editor.Value);

                // A click in the document is told once.
                int clicks = 0;
                editor.DocumentClick += (s, e) => clicks++;
                // OnClick is protected, so it is invoked by reflection on the first child of the
                // editor's Editor field. A single click must reach DocumentClick exactly once.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(((Control)Ui.Field(editor, "Editor")).Controls[0], new object[] { EventArgs.Empty });
                Assert.Equal(1, clicks);

                // The source-view item is clicked twice. In source view the markup is the
                // document's text, so InnerText shows the tags; the second click restores it as
                // HTML, so InnerHtml shows the same string.
                Ui.Click(editor, "查看源toolStripMenuItem_Click");
                Assert.Equal("<p>Hello</p>", editor.Value);
                Assert.Equal("<p>Hello</p>", editor.Document.Body.InnerText);
                Ui.Click(editor, "查看源toolStripMenuItem_Click");
                Assert.Equal("<p>Hello</p>", editor.Document.Body.InnerHtml);

                Ui.Click(editor, "选择全部toolStripMenuItem_Click");
                ((ToolStripButton)Ui.Field(editor, "ToolBlod")).PerformClick();
                // After Select All, the Bold button wraps the whole selection, paragraph tags
                // included, in <b> and </b>.
                Assert.Equal("<b><p>Hello</p></b>", editor.Value);

                Ui.Click(editor, "选择全部toolStripMenuItem_Click");
                Ui.Click(editor, "剪切ToolStripMenuItem_Click");
                Assert.Equal("", editor.Value);
                Ui.Click(editor, "粘帖ToolStripMenuItem_Click");
                Ui.Click(editor, "粘帖ToolStripMenuItem_Click");
                // Cut empties the document. Each paste inserts at the caret, which ends up after
                // the pasted text, so two pastes give the cut markup twice in a row.
                Assert.Equal("<b><p>Hello</p></b><b><p>Hello</p></b>", editor.Value);
            });
            string about = null;
            // Ui.Answer handles the next form shown: it records its title and closes it, so the
            // About dialog cannot block Ui.Run.
            Ui.Answer(f =>
            {
                about = f.Text;
                f.Close();
            });
            Ui.Run(() => Ui.Click(new HtmlEditor(), "关于ToolStripMenuItem_Click"));
            Assert.Equal("关于 HtmlEditor", about);
        }
    }
}
