/*
 * Static helpers that log text to files and show message boxes sharing one caption.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Avatar
{
    class MB
    {
        /// <summary>
        /// 保存信息到文件夹
        /// </summary>
        /// <param name="str"></param>
        public static void Log(string str)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "Log";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // Each call writes a new file named by local time to the millisecond. The separators
            // are fullwidth colons, because an ASCII colon is not allowed in Windows file names.
            path = path + "\\" + DateTime.Now.ToString("yyyy-MM-dd_HH：mm：ss.fff") + ".txt";
            // Creates or overwrites the file, so two calls within the same millisecond leave only
            // the later text.
            StreamWriter sw = new StreamWriter(path);
            sw.WriteLine(str);
            sw.Close();
        }


        public static void Log(System.Text.StringBuilder sb)
        {
            // sb must not be null, since ToString is called on it directly.
            Log(sb.ToString());
        }

        /// <summary>
        /// 弹出选择框
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Ask(string str)
        {
            // Blocks until the user answers and returns true only for Yes.
            if (MessageBox.Show(str, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                return true;
            return false;
        }


        /// <summary>
        /// 弹出信息框
        /// </summary>
        /// <param name="str"></param>
        public static void Info(string str)
        {
            MessageBox.Show(str, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// 弹出信息框
        /// </summary>
        /// <param name="stringBuilder"></param>
        public static void Info(StringBuilder stringBuilder)
        {
            MessageBox.Show(stringBuilder.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        public static void Error(string str)
        {
            // Same as Info but with the error icon.
            MessageBox.Show(str, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
