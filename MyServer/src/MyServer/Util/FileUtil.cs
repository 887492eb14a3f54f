/*
 * Provides static helpers for opening files with their associated program and for checking files
 * and directories. Open failures are reported through PopUpUtil error boxes, not thrown. The
 * existence and writability checks turn I/O failures into a false result.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using AppResource;

namespace MyServer.Util {
    public static class FileUtil {
        public static void OpenPdfUsingSystem(string fileName) {
            try {
                // Starting a document path launches the program associated with it. A
                // Win32Exception, such as when no PDF reader is registered, gets the reader hint.
                // Other exception types are not caught here.
                Process.Start(fileName);
            }
            catch (Win32Exception) {
                PopUpUtil.Error(SchedulerResource.ErrMsg_App_OpenFile + ": " + fileName + "\r\n" + 
                        SchedulerResource.ErrMsg_App_PdfReader);
            }
            catch (FileNotFoundException) {
                PopUpUtil.Error(SchedulerResource.ErrMsg_App_CreateFile + ": " + fileName);
            }
        }

        public static void OpenFileUsingSystem(string fileName) {
            try {
                // Unlike the PDF variant, every exception is caught and shown with the same
                // generic message.
                Process.Start(fileName);
            }
            catch {
                PopUpUtil.Error(SchedulerResource.ErrMsg_App_OpenFile + ": " + fileName);
            }
        }

        public static bool FileExists(string file) {
            try {
                // Only IOException is caught. Any other exception type would propagate.
                if (File.Exists(file)) {
                    return true;
                }
            }
            catch (IOException) {
                return false;
            }

            return false;
        }

        public static bool DirExists(string dir) {
            return Directory.Exists(dir);
        }

        /// <summary>
        /// Checks if a directory is writable
        /// </summary>
        /// <returns>true if the directory is writable</returns>
        /// <param name="directory">The directory which is checked.</param>
        public static bool CheckDirectoryWritable(string directory) {
            try {
                if (!Directory.Exists(directory)) {
                    return false;
                }
            }
            catch (IOException) {
                return false;
            }

            // Any exception while reading the directory's access control list, or while writing
            // and removing a file there, makes the result false.
            try {
                Directory.GetAccessControl(directory);
                // A random file name is used so the probe does not clash with an existing file.
                // The file is closed before it is deleted.
                string probe = Path.Combine(directory, Path.GetRandomFileName());
                using (File.Create(probe)) { }
                File.Delete(probe);
            }
            catch (System.Exception) {
                return false;
            }

            return true;
        }
    }
}
