/*
 * Code-behind for the license window. Its constructor fills the labels, buttons and update tooltip
 * with localized strings from SchedulerResource.
 */
#region using

using AppResource;
using System.Windows;
using System.Windows.Controls;

#endregion using

namespace MyServer.Views
{
    /// <summary>
    /// Interaction logic for LicenseView.xaml
    /// </summary>
    public partial class LicenseView : Window
    {
        #region Constructor

        //===========================================================

        public LicenseView()
        {
            // This must run first, because it creates the named controls; they are null before it
            // runs.
            this.InitializeComponent();

            // Joins the product and license captions with an ampersand into one label.
            labelProductLicense.Content = SchedulerResource.C_Product + " & " + SchedulerResource.C_License;
            labelServer.Text = SchedulerResource.Prod_Server + ":";
            labelEDoc.Text = SchedulerResource.Prod_EDoc + ":";

            Buy.Content = SchedulerResource.Label_License_Buy;
            ChangeLicense.Content = SchedulerResource.C_Update;
            ChangeLicense.ToolTip = SchedulerResource.Btn_Loading_UpdateLicense;
        }

        #endregion Constructor
    }
}
