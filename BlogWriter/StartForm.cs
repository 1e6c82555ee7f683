/*
 * Shows a borderless splash window with the assembly version read from AboutForm. After the
 * designer timer's 2000 ms interval it shows the single MainForm and closes itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BlogWriter
{
    /// <summary>
    /// 启动窗口
    /// </summary>
    public partial class StartForm : Form
    {
        private StartForm()
        {
            InitializeComponent();
            this.Ver.Text = string.Format("Ver {0}", AboutForm.Get().AssemblyVersion);
        }

        private static StartForm mStartForm = null;

        /// <summary>
        /// 获取窗体的唯一实例
        /// </summary>
        /// <returns></returns>
        public static StartForm Get()
        {
            if (mStartForm == null)
            {
                mStartForm = new StartForm();
            }
            return mStartForm;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            MainForm.Get().Show();
            this.Close();
        }

        private void StartForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(Color.FromArgb(110, 110, 110)))
            {
                // Width and Height minus one keep the outline inside the form, because
                // DrawRectangle covers width plus one pixels; on the 364 by 254 form it spans
                // pixels 0 to 363 and 0 to 253.
                g.DrawRectangle(pen, new Rectangle(new Point(0, 0), new Size(this.Width - 1, this.Height - 1)));
            }
        }
    }//StartForm
}
