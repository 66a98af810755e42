/*
 * Runs the updater window, handing it a download address and restart path from the command line.
 */
using System;
using System.Windows.Forms;

namespace Avatar
{
    static class Program
    {
        /// <summary>
        /// Updater.exe 下载地址 要重启的软件路径
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Fewer than two arguments leave both values as they were; extra arguments are
            // ignored.
            if (args.Length >= 2)
            {
                FrmUpdater.DownUrl = args[0];
                FrmUpdater.RestartSoft = args[1];
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmUpdater());
        }
    }
}
