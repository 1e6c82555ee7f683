/*
 * Holds one shared client that posts entries and reads blog and category data through an IBlogAPI.
 * Callers set Url and BlogApi, and each call copies Url onto the API before using it. Failures
 * inside the API calls do not propagate; each method returns a fallback value instead.
 */
using System;

namespace BlogWriter.Core.Blog
{
    /// <summary>
    /// 博客服务类
    /// </summary>
    public class ServiceClient
    {
        private static ServiceClient mServiceClient;
        private string mUrl;
        private Interface.BlogAPI.IBlogAPI mBlogApi;

        /// <summary>
        /// Creates the instance on the first call and returns that same one on later calls.
        /// </summary>
        public static ServiceClient Get()
        {
            if (mServiceClient == null)
            {
                mServiceClient = new ServiceClient();
            }

            return mServiceClient;
        }

        public ServiceClient()
        {

        }

        public string Url
        {
            get { return mUrl; }
            set { mUrl = value; }
        }

        public Interface.BlogAPI.IBlogAPI BlogApi
        {
            get { return mBlogApi; }
            set { mBlogApi = value; }
        }

        public string NewPost(string proxytype, string blogid, string username, string password, Interface.BlogAPI.Post post, bool publish)
        {
            // This assignment sits before the try, so an unset BlogApi throws out of the method.
            BlogApi.Url = Url;
            try
            {
                // Local files in the content are uploaded first, so the post carries their new
                // links.
                post.Content = MediaHandler.Handle(proxytype, blogid, username, password, post.Content);
                return BlogApi.NewPost(blogid, username, password, post, publish);
            }
            catch (Exception ex)
            {
                // Any failure comes back as the exception message in place of the post result.
                return ex.Message;
            }

        }



        public Interface.BlogAPI.BlogInfo getUsersBlogs(string appKey, string username, string password)
        {
            BlogApi.Url = Url;
            try
            {
                // Only the first blog is returned; an empty result lands in the catch and yields a
                // new BlogInfo.
                return BlogApi.GetUsersBlogs(appKey, username, password)[0];
            }
            catch
            {
                return new Interface.BlogAPI.BlogInfo();
            }
        }


        public Interface.BlogAPI.CategoryInfo[] getCategories(string blogid, string username, string password)
        {
            BlogApi.Url = Url;
            try
            {
                return BlogApi.GetCategories(blogid, username, password);
            }
            catch
            {
                // On failure returns a one-element array holding the default value, not an empty
                // array.
                return new Interface.BlogAPI.CategoryInfo[1];
            }
        }

    }
}
