// Stand-in for the Internet Explorer WebBrowser control (System.Windows.Forms.WebBrowser,
// HtmlDocument, HtmlElement, HtmlElementCollection and their event types): Mono has no browser
// engine here. Compiled into the assemblies that use WebBrowser when not building on Windows.
// It keeps the document as HTML text, shows the body's HTML in a multiline TextBox that the user
// types into, finds img and a tags for Images and Links, and applies ExecCommand to the TextBox
// selection by wrapping it in the matching tags. It renders nothing.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Windows.Forms
{
    public delegate void HtmlElementEventHandler(object sender, HtmlElementEventArgs e);

    /// <summary>
    /// HtmlElementEventArgs carries no data in this stub. The real class reports the mouse
    /// position, the buttons pressed and the Alt, Ctrl and Shift keys.
    /// </summary>
    public class HtmlElementEventArgs : EventArgs
    {
    }

    public class WebBrowser : Control
    {
        private readonly TextBox view = new TextBox();
        private HtmlDocument document;
        private bool showing;

        public WebBrowser()
        {
            view.Multiline = true;
            view.ScrollBars = ScrollBars.Vertical;
            view.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            view.TextChanged += (s, e) => { if (!showing && document != null) document.SetBody(view.Text, false); };
            view.Click += (s, e) => { if (document != null) document.Raise(true); };
            view.Enter += (s, e) => { if (document != null) document.Raise(false); };
            // Mono's TextBox opens its built-in menu until its ContextMenu has been replaced and
            // cleared; after that a right-click opens the ContextMenuStrip that the editor hands on.
            view.ContextMenu = new ContextMenu();
            view.ContextMenu = null;
            Controls.Add(view);
        }

        public bool IsWebBrowserContextMenuEnabled { get; set; }

        public HtmlDocument Document { get { return document; } }

        public new ContextMenuStrip ContextMenuStrip
        {
            get { return view.ContextMenuStrip; }
            set { view.ContextMenuStrip = value; }
        }

        internal TextBox View { get { return view; } }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            view.Bounds = ClientRectangle;
        }

        /// <summary>about:blank gives an empty document; a file path (or file:// URL) loads that file.</summary>
        public void Navigate(string urlString)
        {
            // Navigate reads the file and replaces Document before it returns, and this stub has
            // no DocumentCompleted event. The real control navigates asynchronously and raises
            // DocumentCompleted once the new document has loaded.
            document = new HtmlDocument(this);
            if (urlString == "about:blank") ShowBody("");
            else document.Write(File.ReadAllText(urlString.StartsWith("file:") ? new Uri(urlString).LocalPath : urlString, Encoding.Default));
        }

        internal void ShowBody(string html)
        {
            showing = true;
            view.Text = html;
            showing = false;
        }
    }

    public class HtmlDocument : mshtml.IHTMLDocument2
    {
        private readonly WebBrowser browser;
        private string body = "";

        internal HtmlDocument(WebBrowser browser)
        {
            this.browser = browser;
        }

        public event HtmlElementEventHandler Click;
        public event HtmlElementEventHandler Focusing;

        /// <summary>
        /// Body here stands for the whole body text: its InnerHtml and InnerText read or replace
        /// all of it. The real Body is a DOM element of the loaded page.
        /// </summary>
        public HtmlElement Body { get { return new HtmlElement(this, null, 0); } }
        public object DomDocument { get { return this; } }
        /// <summary>
        /// Images and Links are found by regular expressions over the raw body text, not from a
        /// parsed DOM, so a matching tag inside an HTML comment also counts.
        /// </summary>
        public HtmlElementCollection Images { get { return Collect(@"<img\b[^>]*>"); } }
        public HtmlElementCollection Links { get { return Collect(@"<a\s[^>]*\bhref\s*=[^>]*>"); } }

        internal string BodyHtml { get { return body; } }

        /// <summary>Replaces the document; text without a body tag becomes the body.</summary>
        public void Write(string text)
        {
            Match m = Regex.Match(text, @"<body\b[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            SetBody(m.Success ? m.Groups[1].Value : text, true);
        }

        public void Focus()
        {
            browser.View.Focus();
        }

        internal void SetBody(string html, bool show)
        {
            body = html ?? "";
            if (show) browser.ShowBody(body);
        }

        internal void Raise(bool click)
        {
            HtmlElementEventHandler handler = click ? Click : Focusing;
            if (handler != null) handler(this, new HtmlElementEventArgs());
        }

        private HtmlElementCollection Collect(string pattern)
        {
            List<HtmlElement> list = new List<HtmlElement>();
            int count = Regex.Matches(body, pattern, RegexOptions.IgnoreCase).Count;
            for (int i = 0; i < count; i++)
                list.Add(new HtmlElement(this, pattern, i));
            return new HtmlElementCollection(list);
        }

        /// <summary>
        /// ExecCommand edits the raw HTML in the TextBox as plain text, wrapping or replacing the
        /// selection, where the real control changes the DOM; command names outside this switch do
        /// nothing.
        /// </summary>
        public void ExecCommand(string command, bool showUI, object value)
        {
            TextBox v = browser.View;
            switch (command.ToLowerInvariant())
            {
                case "bold": Wrap("<b>", "</b>"); break;
                case "italic": Wrap("<i>", "</i>"); break;
                case "underline": Wrap("<u>", "</u>"); break;
                case "fontname": Wrap("<font face=\"" + value + "\">", "</font>"); break;
                case "fontsize": Wrap("<font size=\"" + value + "\">", "</font>"); break;
                case "forecolor": Wrap("<font color=\"" + value + "\">", "</font>"); break;
                case "justifyleft": Wrap("<p align=\"left\">", "</p>"); break;
                case "justifycenter": Wrap("<p align=\"center\">", "</p>"); break;
                case "justifyright": Wrap("<p align=\"right\">", "</p>"); break;
                case "justifyfull": Wrap("<p align=\"justify\">", "</p>"); break;
                case "insertorderedlist": Wrap("<ol><li>", "</li></ol>"); break;
                case "insertunorderedlist": Wrap("<ul><li>", "</li></ul>"); break;
                case "indent": Wrap("<blockquote>", "</blockquote>"); break;
                case "inserthorizontalrule": v.SelectedText = "<hr>"; break;
                case "createlink":
                    string href = showUI ? Microsoft.VisualBasic.Interaction.InputBox("URL:", "超链接", "http://") : value as string;
                    if (!string.IsNullOrEmpty(href)) Wrap("<a href=\"" + href + "\">", "</a>");
                    break;
                case "insertimage":
                    string src = showUI ? Microsoft.VisualBasic.Interaction.InputBox("图片地址:", "图片", "") : value as string;
                    if (!string.IsNullOrEmpty(src)) v.SelectedText = "<img src=\"" + src + "\">";
                    break;
                case "copy": v.Copy(); break;
                case "cut": v.Cut(); break;
                case "paste": v.Paste(); break;
                case "selectall": v.SelectAll(); break;
            }
        }

        /// <summary>Formatting applies to a selection; with nothing selected it does nothing.</summary>
        private void Wrap(string open, string close)
        {
            TextBox v = browser.View;
            if (v.SelectionLength == 0) return;
            int start = v.SelectionStart, length = v.SelectionLength;
            v.SelectedText = open + v.SelectedText + close;
            v.Select(start + open.Length, length);
        }

        /// <summary>The tags opened before the caret and not yet closed, innermost last.</summary>
        private List<Match> OpenTags()
        {
            List<Match> open = new List<Match>();
            string before = body.Substring(0, Math.Min(browser.View.SelectionStart, body.Length));
            foreach (Match m in Regex.Matches(before, @"<(/?)(\w+)[^>]*>"))
            {
                if (m.Groups[1].Value == "") open.Add(m);
                else open.RemoveAll(t => t.Groups[2].Value.Equals(m.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
            }
            return open;
        }

        private string Open(string tag, string attribute)
        {
            List<Match> open = OpenTags();
            for (int i = open.Count - 1; i >= 0; i--)
            {
                if (!open[i].Groups[2].Value.Equals(tag, StringComparison.OrdinalIgnoreCase)) continue;
                if (attribute == null) return "";
                string value = HtmlElement.Attribute(open[i].Value, attribute);
                if (value != null) return value;
            }
            return null;
        }

        public bool queryCommandState(string cmdID)
        {
            switch (cmdID.ToLowerInvariant())
            {
                case "bold": return Open("b", null) != null;
                case "italic": return Open("i", null) != null;
                case "underline": return Open("u", null) != null;
                case "insertorderedlist": return Open("ol", null) != null;
                case "insertunorderedlist": return Open("ul", null) != null;
                case "justifyleft": return Open("p", "align") == "left";
                case "justifycenter": return Open("p", "align") == "center";
                case "justifyright": return Open("p", "align") == "right";
                case "justifyfull": return Open("p", "align") == "justify";
            }
            return false;
        }

        public object queryCommandValue(string cmdID)
        {
            switch (cmdID.ToLowerInvariant())
            {
                case "fontname": return Open("font", "face") ?? browser.View.Font.Name;
                case "fontsize":
                    int size;
                    return int.TryParse(Open("font", "size"), out size) ? size : 3;
                case "forecolor":
                    Color c = ColorTranslator.FromHtml(Open("font", "color") ?? "#000000");
                    return c.R | (c.G << 8) | (c.B << 16);
            }
            return null;
        }
    }

    public class HtmlElement
    {
        private readonly HtmlDocument document;
        private readonly string pattern;
        private readonly int index;

        /// <summary>pattern null is the body; otherwise the index-th tag in the body that matches it.</summary>
        internal HtmlElement(HtmlDocument document, string pattern, int index)
        {
            this.document = document;
            this.pattern = pattern;
            this.index = index;
        }

        public string InnerHtml
        {
            get { return document.BodyHtml; }
            set { document.SetBody(value, true); }
        }

        public string InnerText
        {
            // InnerText strips every tag from the body markup and decodes entities, instead of
            // giving the text as the real browser lays it out.
            get { return WebUtility.HtmlDecode(Regex.Replace(document.BodyHtml, "<[^>]*>", "")); }
            set { document.SetBody(WebUtility.HtmlEncode(value), true); }
        }

        public string GetAttribute(string attributeName)
        {
            return Attribute(Tag().Value, attributeName) ?? "";
        }

        public void SetAttribute(string attributeName, string value)
        {
            Match tag = Tag();
            Match a = AttributePattern(attributeName).Match(tag.Value);
            string text = " " + attributeName + "=\"" + value + "\"";
            string newTag = a.Success ? tag.Value.Remove(a.Index, a.Length).Insert(a.Index, text)
                : tag.Value.Insert(tag.Value.Length - (tag.Value.EndsWith("/>") ? 2 : 1), text);
            document.SetBody(document.BodyHtml.Remove(tag.Index, tag.Length).Insert(tag.Index, newTag), true);
        }

        internal static string Attribute(string tag, string name)
        {
            Match a = AttributePattern(name).Match(tag);
            return a.Success ? WebUtility.HtmlDecode(a.Groups[2].Value + a.Groups[3].Value + a.Groups[4].Value) : null;
        }

        private static Regex AttributePattern(string name)
        {
            return new Regex(@"\s" + Regex.Escape(name) + @"\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]*))", RegexOptions.IgnoreCase);
        }

        private Match Tag()
        {
            return Regex.Matches(document.BodyHtml, pattern, RegexOptions.IgnoreCase)[index];
        }
    }

    /// <summary>
    /// Only enumeration is supported here; the real HtmlElementCollection also has Count and
    /// indexers by position and by name.
    /// </summary>
    public class HtmlElementCollection : IEnumerable
    {
        private readonly List<HtmlElement> elements;

        internal HtmlElementCollection(List<HtmlElement> elements)
        {
            this.elements = elements;
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }
}
