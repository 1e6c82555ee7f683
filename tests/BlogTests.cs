/*
 * Integration tests for the blog client against a local WordPress XML-RPC endpoint, using fixed
 * credentials. Client points a ServiceClient at that endpoint with the MetaWeblog API before each
 * use. PostContent reads a post back through a separate MetaWeblog object, so the assertions see
 * what the server stored rather than what the client sent. LocalPng writes a small embedded PNG to
 * disk so a post can reference a local image. The tests check that publishing uploads that image
 * and rewrites its link, and how a failed login is reported by each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using BlogWriter.Core.Blog;
using BlogWriter.Interface.BlogAPI;
using Xunit;

namespace BlogWriter.Tests
{
    /// <summary>
    /// Against the local WordPress started by scripts/start-wordpress.sh.
    /// </summary>
    public class BlogTests
    {
        public const string XmlRpc = "http://127.0.0.1:8080/blog/xmlrpc.php";
        public const string User = "blogwriter";
        public const string Password = "blogwriter-pass";

        public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR42mNgGAWjYBSMAggAAAQQAAGvRYgsAAAAAElFTkSuQmCC");

        private static ServiceClient Client()
        {
            // Url and BlogApi are set on every call, so each test talks to the local server
            // through MetaWeblog whatever state Get hands back.
            ServiceClient client = ServiceClient.Get();
            client.Url = XmlRpc;
            client.BlogApi = new MetaWeblog();
            return client;
        }

        /// <summary>The post as the server holds it, and the bytes behind each uploaded image.</summary>
        public static string PostContent(string postid)
        {
            MetaWeblog api = new MetaWeblog();
            api.Url = XmlRpc;
            // getPost returns the post as a struct read here as a dictionary; its description
            // entry holds the stored HTML body.
            return (string)((IDictionary<string, object>)api.Call("metaWeblog.getPost", postid, User, Password))["description"];
        }

        public static string LocalPng()
        {
            // The same file name is overwritten on each call, so repeated calls in one temp folder
            // give one file with the same bytes.
            string path = Path.Combine(Ui.TempDir(), "picture.png");
            File.WriteAllBytes(path, Png);
            return path;
        }

        [Fact]
        public void GetUsersBlogsAndCategories()
        {
            BlogInfo blog = Client().getUsersBlogs("", User, Password);
            Assert.Equal("1", blog.blogid);
            Assert.Equal("BlogWriter", blog.blogName);
            Assert.Equal("http://127.0.0.1:8080/blog/", blog.url);

            CategoryInfo[] categories = Client().getCategories(blog.blogid, User, Password);
            Assert.Contains(categories, c => c.description == "Uncategorized" && c.categoryid == "1");
        }

        [Fact]
        public void NewPostUploadsLocalImagesAndReturnsThePostId()
        {
            Post post = new Post();
            post.Title = "图片";
            post.Content = "<p>看图</p><img src=\"" + LocalPng() + "\"><a href=\"http://example.org/x\">x</a>";
            post.Categories = new string[] { "Uncategorized" };
            // NewPost gives a string either way: here a numeric post id, and in the wrong-password
            // test the server's message, so parsing it as a positive number tells success apart.
            string postid = Ui.Run(() => Client().NewPost("MetaWeblog", "1", User, Password, post, true));
            Assert.True(int.Parse(postid) > 0, postid);

            string content = PostContent(postid);
            Assert.Contains("<a href=\"http://example.org/x\">x</a>", content);
            string src = System.Text.RegularExpressions.Regex.Match(content, "<img src=\"([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith("http://127.0.0.1:8080/blog/wp-content/uploads/", src);
            // The link must now point into the uploads folder, and the downloaded bytes must equal
            // Png exactly, so the local file was uploaded unchanged while the other anchor was
            // left as written.
            Assert.Equal(Png, new WebClient().DownloadData(src));
        }

        [Fact]
        public void WrongPasswordGivesTheServerMessageAndNoBlog()
        {
            Post post = new Post();
            post.Title = "x";
            post.Content = "y";
            Assert.Equal("Incorrect username or password.", Ui.Run(() => Client().NewPost("MetaWeblog", "1", User, "wrong", post, true)));
            // A failed login makes these calls give empty results rather than throw: a BlogInfo
            // with a null id, and a category array whose first entry has no description.
            Assert.Null(Client().getUsersBlogs("", User, "wrong").blogid);
            Assert.Null(Client().getCategories("1", User, "wrong")[0].description);
        }
    }
}
