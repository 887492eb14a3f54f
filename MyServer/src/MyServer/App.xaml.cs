/*
 * Sets up startup profiling and the UI culture when the WPF application object is built. The
 * constructor records a JIT startup profile next to the executable, then switches the resources
 * and the current thread to Simplified Chinese if a flag file is present.
 */
using System.Runtime;
using AppResource;
using Common;
using Common.Util;
using MyServer.Com;
using MyServer.Serv;
using MyServer.Util;

namespace MyServer {
    public partial class App : System.Windows.Application {
        public App() {
            // The profile root must be set before StartProfile, so that the profile file is
            // written to and read from the executable's folder.
            ProfileOptimization.SetProfileRoot(
                System.Windows.Forms.Application.StartupPath);
            ProfileOptimization.StartProfile("Startup.Profile");

            InitialiseCultures();
        }

        #region Initialise cultures

        private static void InitialiseCultures() {
            // If the flag file is absent, nothing is changed and the thread keeps its default
            // culture.
            if (FileUtil.FileExists(AppUtil.AppCnFlagFile)) {
                SchedulerResource.Culture =
                    System.Globalization.CultureInfo.CreateSpecificCulture(
                        SupportedCulture.ChineseCHS);

                System.Threading.Thread.CurrentThread.CurrentCulture =
                    new System.Globalization.CultureInfo(SupportedCulture.ChineseCHS);
                SupportedCulture.currentCulture = SupportedCulture.ChineseCHS;
            }
        }

        #endregion
    }
}
