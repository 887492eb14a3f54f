using System.Windows;

namespace MySchedular.Views
{
    /// <summary>
    /// The client's main window; Caliburn binds the list Appts to AppViewModel.Appts by its name.
    /// </summary>
    public partial class AppView : Window
    {
        public AppView()
        {
            InitializeComponent();
        }
    }
}
