namespace BlogWriter.Interface.BlogAPI
{
    /// <summary>
    /// 博客服务接口(MetaWeblog API)
    /// </summary>
    public interface IBlogAPI
    {
        /// <summary>
        /// 服务地址
        /// </summary>
        string Url
        {
            get;
            set;
        }

        /// <summary>
        /// 发布文章,返回新文章的ID
        /// </summary>
        string NewPost(string blogid, string username, string password, Post post, bool publish);

        /// <summary>
        /// 获取用户的博客
        /// </summary>
        BlogInfo[] GetUsersBlogs(string appKey, string username, string password);

        /// <summary>
        /// 获取博客的分类
        /// </summary>
        CategoryInfo[] GetCategories(string blogid, string username, string password);

        /// <summary>
        /// 上传文件,返回文件的URL
        /// </summary>
        string NewMediaObject(string blogid, string username, string password, string filepath);
    }
}
