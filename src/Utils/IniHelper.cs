/*
 * Stores and reads typed settings in an INI file through the Win32 WritePrivateProfileString and
 * GetPrivateProfileString calls. Every read and write resolves its target through the filePath
 * property, which returns a path assigned through its setter, or otherwise config.ini in a
 * NeteaseCloudMusic folder under the roaming application data folder. The int, bool and double
 * getters all go through GetSetting and convert with TryParse, falling back to the caller's
 * default. GetDateSetting calls the native reader itself and parses a fixed yyyyMMddHHmmss layout.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NeteaseCloudMusic.Utils
{
    public static class IniHelper
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Null until filePath is assigned; once set, that path is used as given, with no folder
        /// creation, and it is shared by every caller because the class is static.
        /// </summary>
        private static string setFilePath;

        public static string filePath
        {
            get
            {
                if (setFilePath != null)
                {
                    return setFilePath;
                }
                // Unless a path was set, every read of it also creates the folder if it is
                // missing, so writes can create the file.
                string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NeteaseCloudMusic");
                // 检查文件夹是否存在 
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                return Path.Combine(folderPath, "config.ini");
            }
            set { setFilePath = value; }
        }


        /// <summary>
        /// The string overload writes value as given; the other overloads convert it with ToString
        /// first.
        /// </summary>
        public static void WriteSetting(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, filePath);
        }

        public static void WriteSetting(string section, string key, int value)
        {
            WritePrivateProfileString(section, key, value.ToString(), filePath);
        }

        public static void WriteSetting(string section, string key, bool value)
        {
            WritePrivateProfileString(section, key, value.ToString(), filePath);
        }

        /// <summary>
        /// value.ToString uses the current culture, so 1.5 is stored as 1,5 under a comma-decimal
        /// culture; GetDoubleSetting also parses with the current culture.
        /// </summary>
        public static void WriteSetting(string section, string key, double value)
        {
            WritePrivateProfileString(section, key, value.ToString(), filePath);
        }

        public static string GetSetting(string Section, string Key, string valueDef = "")
        {
            // A missing file returns the default without making the native call.
            if (!File.Exists(filePath))
            {
                return valueDef;
            }
            StringBuilder temp = new StringBuilder(1024 * 12);
            string value = valueDef;
            // The native call returns the number of characters copied into the 12288-character
            // buffer; 0 means the key is missing or its value is empty, and in both cases valueDef
            // is returned.
            if (GetPrivateProfileString(Section, Key, "", temp, 1024 * 12, filePath) != 0)
            {
                value = temp.ToString();
            }
            return value;
        }

        public static DateTime GetDateSetting(string Section, string Key, string valueDef = "")
        {
            // DateTime.MaxValue is returned when the file is missing, whatever valueDef holds.
            DateTime value = DateTime.MaxValue;
            if (!File.Exists(filePath))
            {
                return value;
            }
            StringBuilder temp = new StringBuilder(1024 * 12);
            string str = valueDef;
            if (GetPrivateProfileString(Section, Key, "", temp, 1024 * 12, filePath) != 0)
            {
                str = temp.ToString();
            }
            // The text must be exactly 14 digits in yyyyMMddHHmmss order; if parsing fails,
            // including for the empty default valueDef, TryParseExact sets value to
            // DateTime.MinValue.
            DateTime.TryParseExact(str, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
            return value;
        }

        public static int GetIntSetting(string Section, string Key, int valueDef = 0)
        {
            // The default is passed to GetSetting as text, so a missing file or key yields
            // valueDef after a round trip through ToString and TryParse, and unparseable stored
            // text such as "abc" also yields valueDef.
            string str = valueDef.ToString();
            str = GetSetting(Section, Key, str);
            int value;
            if (!int.TryParse(str, out value))
                value = valueDef;
            return value;
        }

        public static bool GetBoolSetting(string Section, string Key, bool valueDef = false)
        {
            // bool.TryParse accepts True or False in any letter case with surrounding whitespace,
            // which matches the text that WriteSetting stores for a bool.
            string str = valueDef.ToString();
            str = GetSetting(Section, Key, str);
            bool value;
            if (!bool.TryParse(str, out value))
                value = valueDef;
            return value;
        }

        public static double GetDoubleSetting(string Section, string Key, double valueDef = 0.0d)
        {
            string str = valueDef.ToString();
            str = GetSetting(Section, Key, str);
            double value;
            if (!double.TryParse(str, out value))
                value = valueDef;
            return value;
        }
    }
}
