/*
 * Downloads one file from DownUrl to the path in RestartSoft and then lets the user launch it.
 * Both static fields must be set before the form loads. If either is empty, the load handler
 * disables the timer and the restart and retry buttons. Otherwise the timer fires once about a
 * second after load. The timer and the retry button both call UpdateHelper.DownloadFile, which
 * reports progress to the bar and label.
 */
using System;
using System.Windows.Forms;


namespace Avatar
{
    public partial class FrmUpdater : Form
    {
        //要下载的文件的路径  
        public static string RestartSoft;
        public static string DownUrl;
       public FrmUpdater()
        {
            InitializeComponent();
        }


        private void FrmUpdater_Load(object sender, EventArgs e)
        {

            this.Text = this.Text + " " + App.VERSION;
            chkAutoUpdate.Checked= IniHelper.GetBoolean("Main", "AutoUpdate", true);
            if(string.IsNullOrEmpty(DownUrl)|| string.IsNullOrEmpty(RestartSoft))
            {
                tmrDown.Enabled = false;
                btnRestart.Enabled = false;
                btnReDown.Enabled = false;
            }
         
       }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(RestartSoft);
            Application.Exit();
        }

        private void tmrDown_Tick(object sender, EventArgs e)
        {
            // Stopped first so the download runs only once. DownloadFile pumps messages, so a
            // running timer could fire again in the middle of a download.
            tmrDown.Enabled = false;
            btnRestart.Enabled = btnReDown.Enabled = false;
            UpdateHelper.DownloadFile(DownUrl, RestartSoft, progressBar1,lblMsg);
            btnRestart.Enabled = btnReDown.Enabled = true;
        }

        private void btnReDown_Click(object sender, EventArgs e)
        {
            btnRestart.Enabled = btnReDown.Enabled = false;
            UpdateHelper.DownloadFile(DownUrl, RestartSoft, progressBar1, lblMsg);
            btnRestart.Enabled = btnReDown.Enabled = true;
        }

        private void chkAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            IniHelper.WriteBoolean("Main", "AutoUpdate", chkAutoUpdate.Checked);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }
}
