/*
 * Window showing installed products; the constructor fills its label and button texts from
 * localized resources.
 */
using MyServer.Util;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace MyServer.Views
{
	/// <summary>
	/// Interaction logic for AboutView.xaml
	/// </summary>
	public partial class AboutView : Window 
	{
		public AboutView()
		{
			InitializeComponent();
			// Named controls exist only after InitializeComponent, so captions are assigned
			// afterwards.
			InstalledProducts.Content =  AppResource.SchedulerResource.Label_About_InstalledProduct + ":";
			DoClose.Content = AppResource.SchedulerResource.C_Ok;
		}
	}

}
