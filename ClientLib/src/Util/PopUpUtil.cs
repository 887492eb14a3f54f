/*
 * Shows modal message boxes with one OK button, titled from SchedulerResource strings: Info for
 * notices, Error for failures.
 */
using System.Windows;
using AppResource;

namespace MySchedular.Util {
    public class PopUpUtil {
        public static void Info(string msg) {
            MessageBox.Show(msg, SchedulerResource.C_Information, MessageBoxButton.OK,
                MessageBoxImage.Information);
        }
        public static void Error(string msg) {
            MessageBox.Show(msg, SchedulerResource.C_Error, MessageBoxButton.OK,
                MessageBoxImage.Error);
        }
    }
}
