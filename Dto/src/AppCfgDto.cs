/*
 * Holds application settings as one serializable set of values: calendar grid sizes, appointment
 * and header colours, the visible calendar range and time scale, a background path, scanner choice
 * and resolution, server address and the time of the last backup. Every property reads and writes
 * its backing field directly. No value is validated, converted or defaulted beyond the C#
 * defaults: 0 for numbers, and null for strings and for LastBackupAt. Any consistency between
 * related values, such as a start before an end, depends on whoever fills the object.
 */
using System;

namespace Dto
{
    [Serializable]
    public class AppCfgDto
    {
        /// <summary>
        /// Grid sizes are plain ints; nothing here states their unit or rejects zero or negative
        /// values.
        /// </summary>
        private int _columnWidth; 
        private int _headerHeight; 
        private int _rowHeight; 

        /// <summary>
        /// Status colours are kept as strings rather than colour objects, so parsing and any format
        /// rules belong to the code that reads them; an unset colour stays null.
        /// </summary>
        private String _apptNewColor; 
        private String _apptCheckedInColor;

        private String _apptClosedColor;

        private String _apptBilledColor;

        private String _apptPaidColor; 
        private String _apptCanceledColor;
        private String _apptHasBalanceColor;  
        
        private String _headerBkColor ;
        private String _peakTimeColor;
        private String _offPeakTimeColor;

        /// <summary>
        /// The calendar range bounds are two independent ints: nothing here keeps CalenderStart
        /// below CalenderEnd, and their unit is fixed only by the code that uses them.
        /// </summary>
        private int _calenderStart;
        private int _calenderEnd;

        private String _bkPath; 
        private int _timeScale;
        private string _apptToolTip;
		
        //scanner id
        private string _scannerId;
        private string _scannerName;
        /// <summary>
        /// Scanner resolution is a float, so fractional DPI values are stored as given.
        /// </summary>
        private float _scannerDpi;

        // server ip address
        private string _serverIp;
        /// <summary>
        /// The port is kept as text rather than a number, so it is not range-checked and must be
        /// parsed before use.
        /// </summary>
        private string _serverPort;

        //last Backup at
        private DateTime? _lastBackupAt;

        #region Propertys

        public int ColumnWidth
        {
            get { return _columnWidth; }
            set { _columnWidth = value; }
        }
        public int HeaderHeight
        {
            get { return _headerHeight; }
            set { _headerHeight = value; }
        }
        public int RowHeight
        {
            get { return _rowHeight; }
            set { _rowHeight = value; }
        }

        public String ApptNewColor
        {
            get { return _apptNewColor; }
            set { _apptNewColor = value; }
        }
        public String ApptCheckedInColor
        {
            get { return _apptCheckedInColor; }
            set { _apptCheckedInColor = value; }
        }

        public String ApptClosedColor
        {
            get { return _apptClosedColor; }
            set { _apptClosedColor = value; }
        }

        public String ApptBilledColor
        {
            get { return _apptBilledColor; }
            set { _apptBilledColor = value; }
        }

        public String ApptPaidColor
        {
            get { return _apptPaidColor; }
            set { _apptPaidColor = value; }
        }

        public String ApptCanceledColor
        {
            get { return _apptCanceledColor; }
            set { _apptCanceledColor = value; }
        }

        public String ApptHasBalanceColor
        {
            get { return _apptHasBalanceColor; }
            set { _apptHasBalanceColor = value; }
        }

        public String HeaderBkColor
        {
            get { return _headerBkColor; }
            set { _headerBkColor = value; }
        }
        public String PeakTimeColor
        {
            get { return _peakTimeColor; }
            set { _peakTimeColor = value; }
        }
        public String OffPeakTimeColor
        {
            get { return _offPeakTimeColor; }
            set { _offPeakTimeColor = value; }
        }

        public Int32 CalenderStart
        {
            get { return _calenderStart; }
            set { _calenderStart = value; }
        }

        public Int32 CalenderEnd
        {
            get { return _calenderEnd; }
            set { _calenderEnd = value; }
        }

        public String BkPath
        {
            get { return _bkPath; }
            set { _bkPath = value; }
        }

        public int TimeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        public string ApptToolTip
        {
            get { return _apptToolTip; }
            set { _apptToolTip = value; }
        }

        public string ScannerId
        {
            get { return _scannerId; }
            set { _scannerId = value; }
        }

        public string ScannerName
        {
            get { return _scannerName; }
            set { _scannerName = value; }
        }

        public float ScannerDpi
        {
            get { return _scannerDpi; }
            set { _scannerDpi = value; }
        }

        public string ServerIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }

        public string ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        /// <summary>
        /// Nullable, so null can stand for no backup time having been recorded, distinct from any
        /// real timestamp.
        /// </summary>
        public DateTime? LastBackupAt
        {
            get { return _lastBackupAt; }
            set { _lastBackupAt = value; }
        }

        
        #endregion
    }
}
