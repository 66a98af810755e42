/*
 * Reads and writes typed values in an INI file through the Win32 profile-string functions, and
 * every call goes to the path held in the static file field. Reads ask for an empty default and
 * map an empty result to the caller's default, so a missing key and a key set to an empty value
 * look the same. Writes first create the Data folder under the program's base directory. The
 * delete helpers reuse WriteString with null arguments.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Avatar
{
    public abstract class IniHelper
    {
        /// <summary>
        /// Public and mutable: every read and write, deletes included, uses whatever path this
        /// holds when the call runs.
        /// </summary>
        public static string file =    AppDomain.CurrentDomain.BaseDirectory + "Data/Config.ini";
        //声明INI文件的写操作函数 WritePrivateProfileString()
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key,
            string val, string filePath);


        /// <summary>
        /// 自动创建路径
        /// </summary>
        private static void AutoCreatePath()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "Data";
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
        }

        //声明INI文件的读操作函数 GetPrivateProfileString()
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string defVal, Byte[] retVal, int size, string filePath);
      
        
        /// <param name="section">节点名称[如[TypeName]]</param>
        /// <param name="key">键</param>
        /// <param name="defValue">默认值</param>
        /// <returns>得到的字符串</returns>
        public static string GetString(string section, string key, string defValue = "")
        {
            // Values longer than the 254 characters that fit beside the terminator are cut off by
            // GetPrivateProfileString.
            StringBuilder temp = new StringBuilder(255);
            // 每一个线程得到得到一个的temp变量，在单线程和多线程环境下都没有问题
            GetPrivateProfileString(section, key, "", temp, 255, file);
            if (temp.ToString().Length > 0)
                return temp.ToString();
            else
                return defValue;
        }

        public static bool GetBoolean(string section, string key, bool defValue = false)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, file);
            // Matches TRUE without regard to case: "true" or "True" gives true, "1" or "yes" gives
            // false, and a missing or empty value gives defValue.
            if (temp.ToString().Length == 0)
                return defValue;
            else if (temp.ToString().ToUpper() == "TRUE")
                return true;
            else
                return false;
        }

        public static int GetInt(string section, string key, int defValue = -1)
        {
            StringBuilder temp = new StringBuilder(255);
            // 每一个线程得到得到一个的temp变量，在单线程和多线程环境下都没有问题
            GetPrivateProfileString(section, key, "", temp, 255, file);
            // Convert.ToInt32 throws FormatException on non-numeric text such as "abc" and
            // OverflowException outside the int range, and neither is caught here.
            if (temp.ToString().Length > 0)
                return Convert.ToInt32(temp.ToString());
            else
                return defValue;
        }

        public static float GetFloat(string section, string key, int defValue = -1)
        {
            StringBuilder temp = new StringBuilder(255);
            // 每一个线程得到得到一个的temp变量，在单线程和多线程环境下都没有问题
            GetPrivateProfileString(section, key, "", temp, 255, file);
            // Parsed with the current culture, so "1.5" is read differently where the decimal
            // separator is a comma. The int default is widened to float.
            if (temp.ToString().Length > 0)
                return Convert.ToSingle(temp.ToString());
            else
                return defValue;
        }

      
      
      
        public static void WriteString(string section, string key, string value)
        {
            AutoCreatePath();

            // section=配置节，key=键名，value=键值，path=路径
            WritePrivateProfileString(section, key, value, file);
        }



        public static void WriteBoolean(string section, string key, bool value)
        {
            AutoCreatePath();

            // bool.ToString() writes "True" or "False", which GetBoolean reads back through its
            // upper-case comparison.
            WritePrivateProfileString(section, key, value.ToString(), file);
        }


        public static void WriteInt(string section, string key, int value)
        {
            AutoCreatePath();
            // section=配置节，key=键名，value=键值，path=路径
            WritePrivateProfileString(section, key, value.ToString(), file);
        }

        #region 删除

        /// <summary>
        /// 清除ini文件所有内容
        /// </summary>
        public static void ClearAllSection()
        {
            WriteString(null, null, null);

        }

        /// <summary>
        /// 清除某section
        /// </summary>
        public static void ClearSection(string section)
        {
            // A null key makes WritePrivateProfileString remove the whole section.
            WriteString(section, null, null);
        }

        /// <summary>
        /// 在section内清除key=value
        /// </summary>
        public static void DeleteKey(string section, string key)
        {
            // A null value makes WritePrivateProfileString remove just this key.
            WriteString(section, key, null);
        }

        #endregion
    }
}
