/*
 * Code-behind for the loading window. It sets the text of the close and continue buttons from
 * SchedulerResource once the XAML is loaded.
 */
#region using

using AppResource;
using System.Windows;
using System.Windows.Controls;

#endregion using

namespace MyServer.Views
{
    /// <summary>
    /// Interaction logic for LoadingView.xaml
    /// </summary>
    public partial class LoadingView : Window
    {
        #region Constructor

        //===========================================================

        public LoadingView()
        {
            // This creates the named buttons, so setting their Content before this line would hit
            // null fields.
            this.InitializeComponent();

            this.DoClose.Content = SchedulerResource.C_Close;
            this.DoContinue.Content = SchedulerResource.C_Continue;
            // The tooltip reuses the continue caption.
            this.DoContinue.ToolTip = SchedulerResource.C_Continue;
        }

        #endregion Constructor
    }
}
