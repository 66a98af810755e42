namespace Avatar
{
    partial class FrmUpdater
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpdater));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tmrDown = new System.Windows.Forms.Timer();
            this.chkAutoUpdate = new System.Windows.Forms.CheckBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnReDown = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(26, 162);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(531, 25);
            this.progressBar1.TabIndex = 0;
            // 
            // tmrDown
            // 
            this.tmrDown.Enabled = true;
            this.tmrDown.Interval = 1000;
            this.tmrDown.Tick += new System.EventHandler(this.tmrDown_Tick);
            // 
            // chkAutoUpdate
            // 
            this.chkAutoUpdate.AutoSize = true;
            this.chkAutoUpdate.Location = new System.Drawing.Point(26, 50);
            this.chkAutoUpdate.Name = "chkAutoUpdate";
            this.chkAutoUpdate.Size = new System.Drawing.Size(149, 19);
            this.chkAutoUpdate.TabIndex = 6;
            this.chkAutoUpdate.Text = "打开升级提醒功能";
            this.chkAutoUpdate.UseVisualStyleBackColor = true;
            this.chkAutoUpdate.CheckedChanged += new System.EventHandler(this.chkAutoUpdate_CheckedChanged);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(26, 108);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(105, 15);
            this.lblMsg.TabIndex = 7;
            this.lblMsg.Text = "当前下载进度:";
            // 
            // btnRestart
            // 
            this.btnRestart.Location = new System.Drawing.Point(132, 257);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(100, 31);
            this.btnRestart.TabIndex = 8;
            this.btnRestart.Text = "重启软件";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnReDown
            // 
            this.btnReDown.Location = new System.Drawing.Point(237, 257);
            this.btnReDown.Name = "btnReDown";
            this.btnReDown.Size = new System.Drawing.Size(100, 31);
            this.btnReDown.TabIndex = 9;
            this.btnReDown.Text = "再次升级";
            this.btnReDown.UseVisualStyleBackColor = true;
            this.btnReDown.Click += new System.EventHandler(this.btnReDown_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(342, 257);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 31);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "关闭";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FrmUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(591, 323);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnReDown);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.chkAutoUpdate);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUpdater";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例软件自动升级工具";
            this.Load += new System.EventHandler(this.FrmUpdater_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer tmrDown;
        private System.Windows.Forms.CheckBox chkAutoUpdate;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnReDown;
        private System.Windows.Forms.Button btnExit;
    }
}
