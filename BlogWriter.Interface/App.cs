/*
 * Holds the host shared by plugins in one static property that is read and written without any
 * checks.
 */
namespace BlogWriter.Interface
{
    public class App
    {
        private static IHost _Host;
        /// <summary>
        /// 用于插件的初始化
        /// <para>在插件的Start（）方法中使用。</para>
        /// </summary>
        public static IHost Host
        {
            get { return App._Host; }
            set { App._Host = value; }
        }
    }
}
