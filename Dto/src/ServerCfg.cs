/*
 * Server address and port, backup settings, log size and switches for HTTPS and web access.
 */
using Common;
using System;

namespace Dto
{
    [Serializable]
    public class ServerCfg
    {
        public string ServerIp { get; set; }
        public int ServerPort { get; set; }
        /// <summary>
        /// Null when no backup time has been stored.
        /// </summary>
        public DateTime? LastBackupAt { get; set; }
        public string BkPath { get; set; }
        public int LogSize { get; set; }
        public bool AutoBkEnabled { get; set; }
        public string AutoBkMethod { get; set; }
        /// <summary>
        /// Hour, minute and interval for automatic backups are held as strings, not numbers.
        /// </summary>
        public string AutoBkHour { get; set; }
        public string AutoBkMinue { get; set; }
        public string AutoBkInterval { get; set; }
        public bool IsHttpsEnabled { get; set; }
        public bool IsWebEnabled { get; set; }
    }
}
