/*
 * Starts the application with no main form of its own: the splash window is shown first, closing
 * the main form ends the message loop, and an optional file path argument is opened after the
 * splash window closes. Once the loop ends, two dialogs are disposed explicitly.
 */
using System;
using System.Windows.Forms;

namespace BlogWriter
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点:先显示启动窗口,由其计时器打开主窗体;主窗体关闭时程序结束。
        /// </summary>
        /// <param name="args">可选:要打开的文章路径</param>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ApplicationContext context = new ApplicationContext();
            // The context has no main form, so the loop runs until this handler calls ExitThread.
            MainForm.Get().FormClosed += delegate { context.ExitThread(); };
            if (args.Length > 0)
            {
                // 启动窗口关闭后再询问,提示框显示在主窗体之上而不被置顶的启动窗口遮住。
                StartForm.Get().FormClosed += delegate
                {
                    MainForm.Get().BeginInvoke(new MethodInvoker(delegate { MainForm.Get().OpenFileFromCmdArgs(args[0]); }));
                };
            }
            StartForm.Get().Show();
            Application.Run(context);
            // 显示过提示框的对话框关闭后只是隐藏,在其字体仍有效时释放;留给退出时的终结器,
            // Mono 会在已回收的字体上重新布局而崩溃。
            PostBlogForm.Get().Dispose();
            BlogConfigForm.Get().Dispose();
        }
    }
}
