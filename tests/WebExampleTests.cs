/*
 * Drives a web form over HTTP. The test downloads the page, then posts it back with its hidden
 * state fields, the article title and body, an id and a pressed button. Each returned page is kept
 * in the shared page field, which the next post and the field reader both use, so the steps must
 * run in order. One test runs add, read, update and delete, reading the new id from the page text
 * and checking each alert script.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace BlogWriter.Tests
{
    /// <summary>
    /// Against the example site started by scripts/start-example-site.sh.
    /// </summary>
    public class WebExampleTests
    {
        private const string Site = "http://127.0.0.1:8081/";
        private string page;

        private static string Input(string html, string name)
        {
            // Group 1 holds the tag's attributes; group 2 holds a textarea's inner text when the
            // tag is a textarea.
            Match m = Regex.Match(html, "<(?:input|textarea)([^>]*name=\"" + Regex.Escape(name) + "\"[^>]*)>(?:([^<]*)</textarea>)?");
            // Joins the value attribute with the textarea text, then decodes and trims it; a
            // missing field gives "". For example, <textarea
            // name="Article$Body">It&#39;s</textarea> yields "It's".
            return WebUtility.HtmlDecode(Regex.Match(m.Groups[1].Value, "value=\"([^\"]*)\"").Groups[1].Value + m.Groups[2].Value).Trim();
        }

        /// <summary>Posts the page back with the given fields and the pressed button.</summary>
        private string Press(string button, string id, string title = null, string body = null)
        {
            NameValueCollection form = new NameValueCollection();
            // A hidden field is posted only if the last page carried it.
            foreach (string hidden in new[] { "__VIEWSTATE", "__EVENTVALIDATION", "__VIEWSTATEGENERATOR" })
                if (page.Contains("name=\"" + hidden + "\"")) form[hidden] = Input(page, hidden);
            // Null keeps the field's current value from the page; an empty string clears it.
            form["Article$Title"] = title ?? Input(page, "Article$Title");
            form["Article$Body"] = body ?? Input(page, "Article$Body");
            form["Id"] = id;
            // The button is identified by its name; its value only has to be present.
            form[button] = "x";
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            page = Encoding.UTF8.GetString(client.UploadValues(Site + "Default.aspx", form));
            return page;
        }

        [Fact]
        public void UserControlAddsReadsUpdatesAndDeletesWithAlerts()
        {
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            page = client.DownloadString(Site + "Default.aspx");
            Assert.Contains("<script src=\"/aldelin/Alert/js/Alert.js\"", page);
            Assert.Contains("DoneAlert.Show", client.DownloadString(Site + "aldelin/Alert/js/Alert.js"));

            string title = "标题 " + Guid.NewGuid().ToString("N");
            Press("AddButton", "", title, "It's 正文");
            // If the confirmation text is missing, int.Parse fails on the empty match.
            int id = int.Parse(Regex.Match(page, "最新 ID: (\\d+)").Groups[1].Value);
            Assert.Contains("DoneAlert.Show('DoneAlertBox','已添加, 最新 ID: " + id + "',1500,'show')", page);

            Press("ReadButton", id.ToString(), "", "");
            Assert.Equal(title, Input(page, "Article$Title"));
            Assert.Equal("It's 正文", Input(page, "Article$Body"));
            Assert.Contains("已读取 " + id, page);

            Press("UpdateButton", id.ToString(), title, "改过");
            Press("ReadButton", id.ToString(), "", "");
            Assert.Equal("改过", Input(page, "Article$Body"));

            // An id list with a non-number deletes only the numbers.
            Press("AddButton", "", "second", "");
            int second = int.Parse(Regex.Match(page, "最新 ID: (\\d+)").Groups[1].Value);
            Press("DeleteButton", id + ",x'", "", "");
            // The apostrophe is escaped in both string levels of the alert script.
            Assert.Contains("DoneAlert.Show('DoneAlertBox','已删除 " + id + ",x\\\\u0027',1500,'show')", page);
            Press("ReadButton", id.ToString(), "", "");
            // A deleted id reads back with an empty title.
            Assert.Equal("", Input(page, "Article$Title"));
            Press("ReadButton", second.ToString(), "", "");
            Assert.Equal("second", Input(page, "Article$Title"));
        }
    }
}
