/*
 * Plain data structs carrying blog and category details exchanged with a blog server; they hold
 * only public string fields and no logic.
 */
namespace BlogWriter.Interface.BlogAPI
{
    #region blogInfo

    /// <summary>
    /// 与服务器者博客信息进行通讯
    /// </summary>
    public struct BlogInfo
    {
        /// <summary>
        /// 博客的ID
        /// </summary>
        public string blogid;
        /// <summary>
        /// 博客站点的URL
        /// </summary>
        public string url;
        /// <summary>
        /// 博客的名字
        /// </summary>
        public string blogName;

    }
    #endregion


    #region CategoryInfo
    /// <summary>
    /// Category details; every field is a string that stays null until assigned.
    /// </summary>
    public  struct CategoryInfo
    {
         public  string description;
         public string htmlUrl;
         public string rssUrl;
         public string title;
         public string categoryid;



    }
    #endregion
}
