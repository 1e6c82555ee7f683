namespace BlogWriter.Interface.BlogAPI
{
    #region Post

    /// <summary>
    /// 博客文章
    /// </summary>
    public struct Post
    {
        /// <summary>
        /// 文章标题
        /// </summary>
        public string Title;
        /// <summary>
        /// 文章内容(HTML)
        /// </summary>
        public string Content;
        /// <summary>
        /// 文章分类的名称
        /// </summary>
        public string[] Categories;
    }
    #endregion
}
