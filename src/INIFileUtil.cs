/*
 * Reads and writes single keys in several INI files through the kernel32 private-profile
 * functions. A device list under mdns/wlan_devices lives in a file beside the executing assembly.
 * A scan-finished flag under Scan/IsOver is looked up under Program Files first, then Program
 * Files (x86). Two more files sit in the application startup folder, and access to test3050.ini
 * depends on the shared static switch ifWriteLogOfPingAndSNMP. Writers to the fixed-location files
 * do nothing when the file is absent, while readers still call the API and return an empty string
 * for a missing key.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SYDERO
{
    public class INIFileUtil
    {
        /// <summary>
        /// Win32 call that stores a key/value pair in a section of the INI file at filePath.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Win32 call that copies a key's value into retVal, at most size characters, using def
        /// when the key is missing.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// 写入SNMP设备
        /// </summary>
        /// <param name="value"></param>
        public static void IniWriteSNMPDev(string value)
        {
            // The leading backslash lets the name be appended straight to Path.GetDirectoryName,
            // which returns no trailing separator.
            string filepackage = @"\GB1403Series_udpr.ini";

            bool fileExists = false;

            // Only a file already beside the executing assembly is written; otherwise the call
            // does nothing.
            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + filepackage))
            {
                fileExists = true;
                filepackage = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + filepackage;
            }
            if (fileExists)
                WritePrivateProfileString("mdns", "wlan_devices", value, filepackage);
        }

        /// <summary>
        /// 写入SNMP设备是否已经搜索完
        /// </summary>
        /// <param name="value"></param>
        public static void IniWriteSNMPDevIfOver(string value)
        {
            string filepackage = @"\TOEC\OEP3050DN\SYDALIA_NET_Param.ini";

            bool fileExists = false;

            // Program Files is checked first, so if the file exists in both locations, the x86
            // copy is left alone.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + filepackage))
            {
                filepackage = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + filepackage;
                fileExists = true;
            }

            else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + filepackage))
            {
                filepackage = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + filepackage;
                fileExists = true;
            }
            

            if (fileExists)
                WritePrivateProfileString("Scan", "IsOver", value, filepackage);
        }
        /// <summary>
        /// 读入SNMP设备是否已经搜索完
        /// </summary>
        public static string IniReadSNMPDevIfOver()
        {
            // The buffer holds 255 * 10 = 2550 characters, and the same figure is passed as the
            // size, so the capacity and the limit match.
            StringBuilder temp = new StringBuilder(255 * 10);
            string filepackage = @"\TOEC\OEP3050DN\SYDALIA_NET_Param.ini";

            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + filepackage))
                filepackage = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + filepackage;

            else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + filepackage))
                filepackage = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + filepackage;

                // Unlike the writer, this read runs even when neither file was found, with
                // filepackage still the bare relative name; the empty default makes a missing key
                // come back as "".
                GetPrivateProfileString("Scan", "IsOver", "", temp, 255 * 10, filepackage);
            return temp.ToString();
        }
        /// <summary>
        /// Both paths are fixed from the startup folder when the class is first used.
        /// </summary>
        public static string path = Application.StartupPath + @"\protservice.ini";
        public static string confpath = Application.StartupPath + @"\test3050.ini";
        /// <summary>
        /// While this is false, IniWriteConfValue writes nothing and IniReadConfValue returns ""
        /// without reading.
        /// </summary>
        public static bool ifWriteLogOfPingAndSNMP = false;
        /// <summary>
        /// 完全按照test3050.ini的格式存取
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        public static void IniWriteConfValue(string Section, string Key, string Value)
        {
            if (!ifWriteLogOfPingAndSNMP)
                return;
            WritePrivateProfileString(Section, Key, Value, confpath);
        }
        /// <summary>
        /// 完全按照test3050.ini的格式取出
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public static string IniReadConfValue(string Section, string Key)
        {
            if (!ifWriteLogOfPingAndSNMP)
                return "";
            StringBuilder temp = new StringBuilder(255 * 10);
            GetPrivateProfileString(Section, Key, "", temp, 255 * 10, confpath);
            return temp.ToString();
        }
        /// <summary>
        /// 读取SNMP设备
        /// </summary>
        /// <returns></returns>
        public static string IniReadSNMPDev()
        {
            StringBuilder temp = new StringBuilder(255 * 10);
            string filepackage = @"\GB1403Series_udpr.ini";
            
            // If the file is not beside the assembly, the read below still runs against the bare
            // relative name.
            if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + filepackage))
            {
                filepackage = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + filepackage;
            }
            GetPrivateProfileString("mdns", "wlan_devices", "", temp, 255 * 10, filepackage);

            return temp.ToString();
        }

        public static string IniReadServValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255 * 10);
            // Reads from protservice.ini in the startup folder; a missing key yields "".
            GetPrivateProfileString(Section, Key, "", temp, 255 * 10, path);
            return temp.ToString();
        }
    }
}
