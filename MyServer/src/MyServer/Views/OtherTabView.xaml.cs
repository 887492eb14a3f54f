/*
 * Code-behind for a settings tab. Once the XAML builds its controls, the constructor labels the
 * license group, backup path, backup interval and time options, and the save button with localized
 * strings from SchedulerResource. Nothing here reads, validates or stores the settings themselves.
 */
#region using

using AppResource;
using System.Windows;
using System.Windows.Controls;

#endregion using

namespace MyServer.Views
{
    /// <summary>
    /// Interaction logic for OtherTabView.xaml
    /// </summary>
    public partial class OtherTabView : UserControl
    {
        #region Constructor

        //===========================================================

        public OtherTabView()
        {
            this.InitializeComponent();

            // The joined product and license captions are padded with one space on each side.
            this.grpBoxProductLicense.Header = " " + SchedulerResource.C_Product + " & "
                                                          + SchedulerResource.C_License + " ";
            this.ChangeLicense.Content = SchedulerResource.C_Change;

            this.labelBackupPath.Content = SchedulerResource.Label_Cfg_DefaultBackupPath;
            this.SelectBkPath.Content = SchedulerResource.C_Browse;

            this.labelBKInteval.Content = SchedulerResource.Msg_Backup_Interval;

            this.grpBoxBackUp.Header = SchedulerResource.Msg_App_DataBacup;
            this.labelBKTime.Content = SchedulerResource.Msg_BkByTime;
            // Only tooltips are set for the hour and minute options; their items are not filled
            // here.
            this.HourOptions.ToolTip = SchedulerResource.C_Hour;
            this.MinOptions.ToolTip = SchedulerResource.C_Minute;
            this.DoSave.Content = SchedulerResource.C_Save;
        }

        #endregion Constructor
    }
}
