/*
 * Code-behind for the main server window. After its markup loads, it replaces the captions and
 * tooltips of its buttons, status labels, status lights, menu entries, client table columns and
 * tabs with strings from SchedulerResource.
 */
using System.Windows;
using System.Windows.Controls;
using MyServer;
using MyServer.Util;
namespace MyServer {
    /// <summary>
    /// Interaktionslogik für AppView.xaml
    /// </summary>
    public partial class AppView : Window
    {
        public AppView()
        {
            // The named controls exist only after InitializeComponent has loaded the markup, so
            // every assignment below must follow it.
            InitializeComponent();
            DoStart.Content = AppResource.SchedulerResource.C_Start;
            DoStop.Content = AppResource.SchedulerResource.C_Stop;
            DoStart.ToolTip = AppResource.SchedulerResource.Msg_Start_Service;
            DoStop.ToolTip = AppResource.SchedulerResource.Msg_Stop_Service;
            DoBackup.Header = AppResource.SchedulerResource.C_Backup;
            this.labelStatus.Content = AppResource.SchedulerResource.C_Server_Status;
            this.labelWebStatus.Content = AppResource.SchedulerResource.C_Web_Status;
            OfflineLight1.ToolTip = AppResource.SchedulerResource.C_OffLilne;
            OnlineLight1.ToolTip = AppResource.SchedulerResource.C_OnLine;
            ErrLight1.ToolTip = AppResource.SchedulerResource.C_Error;

            // The web status lights reuse the same three tooltips as the server status lights.
            OfflineLightWeb.ToolTip = AppResource.SchedulerResource.C_OffLilne;
            OnlineLightWeb.ToolTip = AppResource.SchedulerResource.C_OnLine;
            ErrLightWeb.ToolTip = AppResource.SchedulerResource.C_Error;

            DoSetting.Header = AppResource.SchedulerResource.C_Setting;
            DoSetting.ToolTip = AppResource.SchedulerResource.C_Setting;
            ShowAbout.Header = AppResource.SchedulerResource.Header_App_AboutRMCIS;
            ShowAbout.ToolTip = AppResource.SchedulerResource.Header_App_AboutRMCIS;

            // The columns of the client connection list get localized captions for login, host IP
            // and login date.
            this.loginNameColumn.Header = AppResource.SchedulerResource.C_Login;
            this.IpColumn.Header = AppResource.SchedulerResource.C_HostIp;
            this.dtColumn.Header = AppResource.SchedulerResource.Msg_LoginDate;
            this.ClientsTab.Header = AppResource.SchedulerResource.C_Client_Conn;


            this.LogsTab.Header = AppResource.SchedulerResource.C_Logs;
            this.labelLogSize.Content = AppResource.SchedulerResource.Msg_Log_Size;
        }

    }
}
