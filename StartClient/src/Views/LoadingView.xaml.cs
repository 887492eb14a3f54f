/*
 * Builds a login window whose labels, button captions and tooltips are all filled from the
 * SchedulerResource string table when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using MySchedular;
using MySchedular.Util;
using AppResource;

namespace StartClient.Views
{
    /// <summary>
    /// Interaction logic for LoadingView.xaml
    /// </summary>
    public partial class LoadingView : Window
    {
        public LoadingView()
        {
            // Must run first, because the named controls only exist after it; setting their text
            // earlier would hit null references.
            InitializeComponent();
            // The colon is added in code, not taken from the resource string.
            this.labelUserName.Content = SchedulerResource.C_UserName + ':';
            this.labelPassword.Content = SchedulerResource.C_Password + ':';
            
            this.DoClose.Content = SchedulerResource.C_Close;
            this.DoLogin.Content = SchedulerResource.C_Login;
            this.DoLogin.ToolTip = SchedulerResource.C_Login;
            this.SetServer.Content = SchedulerResource.Msg_Set_Server;
            this.SetServer.ToolTip = SchedulerResource.ToolTip_Set_Server;
            this.labelServerIp.Content = SchedulerResource.Msg_Server_Ip;
            this.labelServerPort.Content = SchedulerResource.Msg_Server_Port;
            
        }
    }
}
