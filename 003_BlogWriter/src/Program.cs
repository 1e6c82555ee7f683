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
            MainForm.Get().FormClosed += delegate { context.ExitThread(); };
            if (args.Length > 0)
            {
                MainForm.Get().Shown += delegate { MainForm.Get().OpenFileFromCmdArgs(args[0]); };
            }
            StartForm.Get().Show();
            Application.Run(context);
        }
    }
}
