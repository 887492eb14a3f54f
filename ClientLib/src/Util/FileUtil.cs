/*
 * Reports whether a file exists at the given path, answering false when the check throws an
 * IOException.
 */
using System.IO;

namespace MySchedular.Util {
    public static class FileUtil {
        public static bool FileExists(string file) {
            try {
                if (File.Exists(file)) {
                    return true;
                }
            }
            catch (IOException) {
                return false;
            }

            return false;
        }
    }
}
