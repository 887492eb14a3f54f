/*
 * Tab of basic server settings whose label, group and checkbox captions all come from localized
 * resources, set after InitializeComponent creates the named controls.
 */
using AppResource;
using System.Windows;
using System.Windows.Controls;

namespace MyServer.Views
{
	/// <summary>
	/// BasicInfoTabView.xaml 的交互逻辑
	/// </summary>
	public partial class BasicInfoTabView : UserControl
	{
		public BasicInfoTabView()
		{
			InitializeComponent();
			labelProductName.Content = SchedulerResource.C_ProductName;
			labelProductVer.Content = SchedulerResource.C_Version;
			labelDbVer.Content = SchedulerResource.C_DbVersion;
			labelServerIp.Content = SchedulerResource.C_ServerIp;
			// Both server-address labels share one resource text.
			labelServerIp2.Content = SchedulerResource.C_ServerIp;
			labelWebIp.Content = SchedulerResource.C_WebIp;
			labelServerPort.Content = SchedulerResource.C_Port;
			// Three port labels share the same port text.
			labelPort.Content = SchedulerResource.C_Port;
			labelPort2.Content = SchedulerResource.C_Port;
			labelLogSize.Content = SchedulerResource.Label_Log_Size;
			labelMaxClients.Content = AppResource.SchedulerResource.Msg_Max_Client;
			labelProcessThread.Content = SchedulerResource.Msg_ProcessThread;
			labelMaxCustomers.Content = SchedulerResource.Msg_Max_Cust;
			labelMaxResources.Content = SchedulerResource.Msg_Max_Resource;
			DoSave.Content = SchedulerResource.C_Save;
			grpBoxServer.Header = SchedulerResource.Label_Server_Setting;
			IsHttpsEnabled.Content = SchedulerResource.Msg_Enable_Https;
		}
	}

}
