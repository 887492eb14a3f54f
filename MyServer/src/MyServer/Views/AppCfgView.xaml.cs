/*
 * Window with two settings selectors whose captions come from localized resources.
 */
using AppResource;
using System.Windows;
using System.Windows.Controls;

namespace MyServer.Views
{
	/// <summary>
	/// AppCfgView.xaml 的交互逻辑
	/// </summary>
	public partial class AppCfgView : Window
	{
		public AppCfgView()
		{
			InitializeComponent();
			SelectAppCfg.Content = SchedulerResource.C_BasicInfo;
			SelectOtherCfg.Content = SchedulerResource.C_License_Other;
		}
	}
}
