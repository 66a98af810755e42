/*
 * Checks a remote XML manifest for newer versions and downloads files while showing progress in
 * WinForms controls. CheckNewVersion stores what it finds in the static fields of Updater, which
 * serve as shared state for later readers. It only ever sets the new-version flags to true and
 * never clears them. DownloadFile streams a URL to a local file in 1 KB chunks and pumps the
 * message loop so the UI keeps repainting. It reports failures only on the label.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Windows.Forms;

namespace Avatar
{
    public struct Updater
    {
        public static string SoftDownUrl = null;
        public static string SoftVerson = null;
        public static string SoftChanges = null;


        public static string UpdaterVerson = null;
        public static string UpdaterDownUrl = null;

        public static bool IsShowMsg = false;
        public static bool IsNewSoft = false;
        public static bool IsNewUpdater = false;
    }

    public class UpdateHelper
    {     
        public const string URL_UPDATE_XML = "http://updates.example/Updater/Updater/Updater.xml";
        public const string URL_DOWN_UPDATER = "http://updates.example/Updater/Updater/Updater.exe";


        /// <summary>
        /// 检查新版本
        /// </summary>
        /// <returns></returns>
        public static bool CheckNewVersion(string softName)
        {
            try
            {           
                using (WebClient client = new WebClient())
                using (Stream stream = client.OpenRead(URL_UPDATE_XML))
                {
                    XmlDocument doc = new XmlDocument();
                    // Stops the parser from fetching external resources, such as a DTD that the
                    // manifest references.
                    doc.XmlResolver = null;
                    doc.Load(stream);
                    XmlNode root = doc.SelectSingleNode("Updater");
                    // A manifest without an Updater root leaves root null, so the loop throws into
                    // the catch below.
                    foreach (XmlNode subNode in root)
                    {
                        // A Soft node without a Name attribute, or a matching node without Verson,
                        // Changes or DownUrl2, throws and makes the whole check return false.
                        if (subNode.Name == "Soft" && subNode.Attributes["Name"].Value == softName)//自己的软件更新版本
                        {
                            Updater.SoftVerson = subNode["Verson"].InnerText;
                            Updater.SoftChanges = subNode["Changes"].InnerText;
                            Updater.SoftDownUrl = subNode["DownUrl2"].InnerText;
                            // Both versions are parsed as dates under the current culture. A
                            // string that does not parse throws and returns false, with the fields
                            // above already set.
                            if (Convert.ToDateTime(Updater.SoftVerson) > Convert.ToDateTime(App.VERSION))
                                Updater.IsNewSoft = true;                           
                        }
                        if (subNode.Name == "Soft" && subNode.Attributes["Name"].Value == "Updater")//更新器更新版本
                        {
                            Updater.UpdaterVerson = subNode["Verson"].InnerText;
                            Updater.UpdaterDownUrl = subNode["DownUrl"].InnerText;
                            if (Convert.ToDateTime(Updater.UpdaterVerson) > Convert.ToDateTime(App.UPDATER_VERSION))
                                Updater.IsNewUpdater = true;
                        }
                    }
                    // True only means the manifest was read and scanned. It is also returned when
                    // no node matched softName.
                    return true;                                     
                }
            }
            catch (Exception)
            {
                return false;
            }

        }


        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="downUrl">下载文件地址</param>
        /// <param name="savePath">存到本地的路径</param>
        /// <param name="progressBar">用于显示的进度条</param>
        /// <param name="label">用于显示进度的标签</param>
        public static void DownloadFile(string downUrl, string savePath, ProgressBar progressBar = null,Label label=null)
        {
            float percent = 0;
            HttpWebResponse response = null;
            Stream responseStream = null, fileStream = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(downUrl);
                response = (HttpWebResponse)request.GetResponse();
                // This is -1 when the server sends no length, and in that case the progress bar is
                // left untouched.
                long totalBytes = response.ContentLength;
                if (progressBar != null && totalBytes >= 0)
                {
                    progressBar.Maximum = (int)totalBytes;
                }
                responseStream = response.GetResponseStream();
                // FileMode.Create replaces any existing file at savePath. A failure partway
                // through leaves the bytes written so far.
                fileStream = new FileStream(savePath, FileMode.Create);
                long totalDownloadedByte = 0;
                byte[] buffer = new byte[1024];
                int readSize = responseStream.Read(buffer, 0, buffer.Length);
                while (readSize > 0)
                {
                    totalDownloadedByte = readSize + totalDownloadedByte;
                    Application.DoEvents();
                    fileStream.Write(buffer, 0, readSize);
                    if (progressBar != null && totalBytes >= 0)
                    {
                        progressBar.Value = (int)totalDownloadedByte;
                    }
                    readSize = responseStream.Read(buffer, 0, buffer.Length);

                    // Computed from bytes already written, before the next chunk is handled. With
                    // 4096 total bytes, the first 1024 give 25 and the label shows 25.00%.
                    percent = (float)totalDownloadedByte / totalBytes*100;
                    if (label != null)
                        label.Text = "当前下载进度：" + percent.ToString("n") + "%";
                    Application.DoEvents();   //必须加注这句代码，否则label将因为循环执行太快而来不及显示信息 
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed, so callers cannot tell success from failure, and
                // without a label the error is silent.
                if (label != null)
                    label.Text = "下载发生错误，请尝试重新升级或联系客服。\n错误原因：" + ex.Message;
           
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
                if (responseStream != null) responseStream.Close();
                if (response != null) response.Close();
            }
        }
    }
}
