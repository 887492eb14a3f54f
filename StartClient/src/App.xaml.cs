/*
 * Runs before the first window opens. It turns on multicore JIT profiling, with the profile kept
 * beside the executable, and switches to the SupportedCulture.ChineseCHS culture when a flag file
 * is present.
 */
using System.Runtime;
using System.Threading;
using System.Windows;
using AppResource;
using Common;
using Common.Util;
using MySchedular.Util;
using System.Windows.Forms;

namespace StartClient
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        public App()
        {
            // The profile root has to be set before StartProfile. Later starts replay the recorded
            // profile to compile methods in the background.
            System.Runtime.ProfileOptimization.SetProfileRoot(System.Windows.Forms.Application.StartupPath);
            ProfileOptimization.StartProfile("Startup.Profile");
            InitialiseCultures();
        }

        private static void InitialiseCultures()
        {
            // Without the flag file, the resource culture and thread culture stay at the system
            // defaults.
            if (MySchedular.Util.FileUtil.FileExists(AppUtil.AppCnFlagFile))
            {
                SchedulerResource.Culture = System.Globalization.CultureInfo.CreateSpecificCulture(SupportedCulture.ChineseCHS);
                // This changes number and date formatting for this thread only.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(SupportedCulture.ChineseCHS);
                SupportedCulture.currentCulture = SupportedCulture.ChineseCHS;
            }
        }
    }
}
