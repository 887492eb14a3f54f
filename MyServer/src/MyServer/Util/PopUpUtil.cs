/*
 * Wraps WPF MessageBox calls with localized captions for info, error, warning and confirmation
 * dialogs. The access-denied helpers build an error message that names the missing permission's
 * label and route it through Error. Each call blocks until the user closes the box.
 */
using System.Windows;
using AppResource;
using Common;
using Common.Util;

namespace MyServer.Util {
    public class PopUpUtil {
        public static void Info(string msg) {
            MessageBox.Show(msg, SchedulerResource.C_Information, MessageBoxButton.OK,
                MessageBoxImage.Information);
        }
        public static void Error(string msg) {
            MessageBox.Show(msg, SchedulerResource.C_Error, MessageBoxButton.OK,
                MessageBoxImage.Error);
        }

        public static void Warning(string msg) {
            MessageBox.Show(msg, SchedulerResource.C_Warning, MessageBoxButton.OK,
                MessageBoxImage.Warning);
        }
        /// <summary>
        /// If ok, return true. otherwise false.
        /// </summary>
        public static bool OkOrCancel(string msg) {
            // Any result other than OK, including closing the window, counts as cancel.
            var result = MessageBox.Show(msg, SchedulerResource.C_Information, MessageBoxButton.OKCancel,
                MessageBoxImage.Information);
            if (!result.Equals(MessageBoxResult.OK)) {
                return false;
            }
            return true;
        }
        
        public static bool YesOrNo(string msg) {
            // This uses OK/Cancel buttons under a confirmation caption, and returns true only for
            // OK.
            var result = MessageBox.Show(msg, SchedulerResource.C_Confirmation, MessageBoxButton.OKCancel,
                MessageBoxImage.Information);
            if (!result.Equals(MessageBoxResult.OK)) {
                return false;
            }
            return true;
        }

        public static void AccessDeny(Permission required) {
            // The permission line is formatted from a resource template filled with the
            // permission's display label.
            Error(SchedulerResource.ErrMsg_Util_AccessDenied + "\r\n" + 
                string.Format(SchedulerResource.Msg_Pop_PermissionIsRequired, ConstantUtil.getPermissionLabel(required)));
        }
        public static void AccessDeny(string msg, Permission required) {
            Error(msg + "\r\n " +
                string.Format(SchedulerResource.Msg_Pop_PermissionIsRequired, ConstantUtil.getPermissionLabel(required)));
        }
    }
}
