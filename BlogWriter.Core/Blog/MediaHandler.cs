/*
 * Rewrites blog HTML so that images and links pointing at local files point at uploaded copies
 * instead. Handle loads the HTML into one shared WebBrowser, passes each image src and each link
 * href to LinkHandle, writes back what it returns, and returns the body markup. LinkHandle uploads
 * through the BlogApi of the ServiceClient singleton, so that must be set up before Handle runs.
 */
using System;
using System.Windows.Forms;

namespace BlogWriter.Core.Blog
{
    /// <summary>
    /// 媒体处理类
    /// </summary>
    public class MediaHandler
    {

        private static WebBrowser wb = new WebBrowser();

        #region 

        /// <summary>
        /// 请求处理
        /// </summary>
        /// <param name="blogcontent">包含媒体的博客内容</param>
        /// <returns>返回处理后的博客内容</returns>
        public static string Handle(string proxytype, string blogid, string username, string password, string blogcontent)
        {
            
            // Null, empty or whitespace-only content returns an empty string without touching the
            // browser.
            if (blogcontent != null && blogcontent.Trim() != "")
            {
                wb.Navigate("about:blank");
                wb.Document.Write(blogcontent);
                HtmlElementCollection images = wb.Document.Images;

                foreach (HtmlElement image in images)
                {
                    string newLink = LinkHandle(proxytype, blogid, username, password, image.GetAttribute("src"));
                    image.SetAttribute("src", newLink);
                    
                }
                HtmlElementCollection links = wb.Document.Links;
                foreach (HtmlElement link in links)
                {
                    
                    string newLink = LinkHandle(proxytype, blogid, username, password, link.GetAttribute("href"));
                    link.SetAttribute("href", newLink);
                    
                }
                // Only the body markup comes back, so anything written outside the body is
                // dropped.
                return wb.Document.Body.InnerHtml;
                
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 连接处理
        /// </summary>
        private static string LinkHandle(string proxytype, string blogid,string username,string password,string linkaddr)
        {

            string lpath = linkaddr.Replace("file:///","").Replace("%20"," ").Replace("file://", "");
            if (System.IO.File.Exists(lpath))
            {

                // The string the blog API returns for the upload replaces the original link.
                return ServiceClient.Get().BlogApi.NewMediaObject(blogid, username, password, lpath);
            }
            
            // Any other link comes back as it was, with its encoded spaces.
            return linkaddr;
            
        }


        #endregion
    }
}
