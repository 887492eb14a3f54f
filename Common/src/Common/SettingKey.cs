namespace Common
{
    /// <summary>
    /// Keys of APPSETTING rows; a key is stored as the member name. Database_Version is the version key.
    /// </summary>
    public enum SettingKey
    {
        ApptBilledColor, ApptCanceledColor, ApptCheckedInColor, ApptClosedColor, ApptHasBalanceColor,
        ApptNewColor, ApptPaidColor, ApptToolTip, BkPath, CalenderEnd, CalenderStart, ColumnWidth,
        CurrentCulture, Database_Version, DisableWaitingList, EnableBilling, EnableSimpleAuth,
        HeaderBkColor, HeaderHeight, License, OffPeakTimeColor, PeakTimeColor, RowHeight, ScannerDpi,
        ScannerId, ScannerName, ServerIp, ServerPort, TimeScale, TrialFlag,
        VENDOR_Adr1, VENDOR_Adr2, VENDOR_Contact, VENDOR_ID, VENDOR_InvBodFSiz, VENDOR_InvBodMod,
        VENDOR_InvFoot, VENDOR_InvWaterMark, VENDOR_InvWaterMarkFSiz, VENDOR_LOGO, VENDOR_Name, VENDOR_Other
    }
}
