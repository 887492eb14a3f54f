using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common.Util
{
    /// <summary>
    /// Paths and small helpers. Live data sits under CommonAppRoot, which a setting (AppSettings "AppRoot")
    /// or a caller can move; every live-data path is worked out from it on each read. Presets and the web
    /// root sit beside the program.
    /// </summary>
    public static class AppUtil
    {
        private const string DbFileName = "Scheduler.fdb";
        private static string _commonAppRoot;

        public static string CommonAppRoot
        {
            get { return _commonAppRoot ?? DefaultAppRoot(); }
            set { _commonAppRoot = value; }
        }

        private static string DefaultAppRoot()
        {
            string root = ConfigurationManager.AppSettings["AppRoot"];
            if (!string.IsNullOrEmpty(root)) return root;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Scheduler");
        }

        private static string ProgramDir { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        private static bool IsWindows { get { return Environment.OSVersion.Platform == PlatformID.Win32NT; } }

        // live data
        public static string AppDataPath { get { return Path.Combine(CommonAppRoot, "Data"); } }
        public static string AppBkDataPath { get { return Path.Combine(CommonAppRoot, "DataBk"); } }
        public static string UpgradeTempPath { get { return Path.Combine(CommonAppRoot, "UpgradeTemp"); } }
        public static string TempSysLogPath { get { return Path.Combine(UpgradeTempPath, "SysLog.db"); } }
        public static string LocalCfgPath { get { return Path.Combine(CommonAppRoot, "LocalCfg.xml"); } }
        public static string ServerCfgPath { get { return Path.Combine(CommonAppRoot, "ServerCfg.xml"); } }
        public static string DBFilePath { get { return Path.Combine(AppDataPath, DbFileName); } }
        public static string DBOtherFilePath { get { return Path.Combine(AppDataPath, "Other.db"); } }
        public static string DBSecFilePath { get { return Path.Combine(AppDataPath, "Sec.db"); } }
        public static string MyEventDBFilePath { get { return Path.Combine(AppDataPath, "MyEvent.db"); } }
        public static string SysLogFilePath { get { return Path.Combine(AppDataPath, "SysLog.db"); } }
        public static string TrackDBFilePath { get { return Path.Combine(AppDataPath, "Track.db"); } }
        public static string AppMsgFilePath { get { return Path.Combine(AppDataPath, "Msg.db"); } }
        public static string AppFileBodyPath { get { return Path.Combine(AppDataPath, "FileBody"); } }

        /// <summary>The file store of one customer's documents, in AppFileBodyPath.</summary>
        public static string AppFileDbFile(string clientId)
        {
            return Path.Combine(AppFileBodyPath, clientId + ".db");
        }

        /// <summary>The backup copy of AppFileDbFile, beside it.</summary>
        public static string AppFileDbBkFile(string clientId)
        {
            return Path.Combine(AppFileBodyPath, clientId + "_bk.db");
        }

        // beside the program
        public static string AppPreDbFilePath { get { return Path.Combine(ProgramDir, "Preset", DbFileName); } }
        public static string AppPreCfgFilePath { get { return Path.Combine(ProgramDir, "Preset", "LocalCfg.xml"); } }
        public static string AppPreServerCfgFilePath { get { return Path.Combine(ProgramDir, "Preset", "ServerCfg.xml"); } }
        public static string ServerWebRootPath { get { return Path.Combine(ProgramDir, "WebRoot"); } }
        /// <summary>Present beside the program when it is to start in Chinese.</summary>
        public static string AppCnFlagFile { get { return Path.Combine(ProgramDir, "cn.flag"); } }

        /// <summary>The Firebird client library for a 32-bit process; libfbclient.so.2 off Windows.</summary>
        public static string AppFb32DllPath
        {
            get { return IsWindows ? Path.Combine(ProgramDir, "x86", "fbclient.dll") : "libfbclient.so.2"; }
        }

        public static string AppFb64DllPath
        {
            get { return IsWindows ? Path.Combine(ProgramDir, "x64", "fbclient.dll") : "libfbclient.so.2"; }
        }

        /// <summary>Copies a folder with its subfolders; existing files are overwritten.</summary>
        public static void Copy(string sourceDir, string destDir)
        {
            Directory.CreateDirectory(destDir);
            foreach (string f in Directory.GetFiles(sourceDir))
                File.Copy(f, Path.Combine(destDir, Path.GetFileName(f)), true);
            foreach (string d in Directory.GetDirectories(sourceDir))
                Copy(d, Path.Combine(destDir, Path.GetFileName(d)));
        }

        public static string CreateSalt()
        {
            byte[] salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            return Convert.ToBase64String(salt);
        }

        /// <summary>SHA1 of value followed by salt (UTF-8), as 40 lower-case hex digits.</summary>
        public static string HashStringSHA1(string value, string salt)
        {
            using (var sha1 = SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(value + salt));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        public static void Log(LogLevel level, string msg, string source)
        {
            Trace.WriteLine(DateTime.Now.ToString("s") + " [" + level + "] " + source + ": " + msg);
        }

        /// <summary>Opens the url in the default browser; returns null, or the error text when it fails.</summary>
        public static string OpenUrl(string url)
        {
            try
            {
                Process.Start(url);
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>0 when s is empty or not a number.</summary>
        public static int StrToInt(string s)
        {
            int i;
            int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i);
            return i;
        }

        public static float StrToFloat(string s)
        {
            float f;
            float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
            return f;
        }

        public static string ToUpperFirstLetter(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>Rounds to cents.</summary>
        public static decimal decimalToCurrency(decimal d)
        {
            return Math.Round(d, 2);
        }
    }
}
