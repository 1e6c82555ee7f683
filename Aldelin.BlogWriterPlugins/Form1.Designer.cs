namespace Aldelin.BlogWriterPlugins
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.FileName = new System.Windows.Forms.TextBox();
            this.浏览 = new System.Windows.Forms.Button();
            this.确定 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FileName
            // 
            this.FileName.Location = new System.Drawing.Point(19, 16);
            this.FileName.Name = "FileName";
            this.FileName.Size = new System.Drawing.Size(353, 21);
            this.FileName.TabIndex = 0;
            // 
            // 浏览
            // 
            this.浏览.Location = new System.Drawing.Point(378, 15);
            this.浏览.Name = "浏览";
            this.浏览.Size = new System.Drawing.Size(75, 23);
            this.浏览.TabIndex = 1;
            this.浏览.Text = "浏览";
            this.浏览.UseVisualStyleBackColor = true;
            this.浏览.Click += new System.EventHandler(this.浏览_Click);
            // 
            // 确定
            // 
            this.确定.Location = new System.Drawing.Point(378, 52);
            this.确定.Name = "确定";
            this.确定.Size = new System.Drawing.Size(75, 23);
            this.确定.TabIndex = 2;
            this.确定.Text = "确定";
            this.确定.UseVisualStyleBackColor = true;
            this.确定.Click += new System.EventHandler(this.确定_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 92);
            this.Controls.Add(this.确定);
            this.Controls.Add(this.浏览);
            this.Controls.Add(this.FileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "插入文件";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox FileName;
        private System.Windows.Forms.Button 浏览;
        private System.Windows.Forms.Button 确定;
    }
}
