using System;

namespace com.quasato.util
{
    /// <summary>
    /// Helpers on repository paths such as "/normetor:root/folder/file.pdf" (slash separated).
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// The last segment of the path: the document, folder or record name.
        /// </summary>
        public static string getDocumentName(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        public static string getName(string path)
        {
            return getDocumentName(path);
        }

        /// <summary>
        /// The path without its last segment; empty when there is no slash.
        /// </summary>
        public static string getParentPath(string path)
        {
            int index = path.LastIndexOf('/');
            return index < 0 ? string.Empty : path.Substring(0, index);
        }

        public static string getParent(string path)
        {
            return getParentPath(path);
        }

        /// <summary>
        /// Repository path a local file gets when stored in folderPath: the folder plus the file's
        /// name.
        /// </summary>
        public static string getQuasaToPath(string localFile, string folderPath)
        {
            string name = localFile.Substring(Math.Max(localFile.LastIndexOf('\\'), localFile.LastIndexOf('/')) + 1);
            return folderPath + "/" + name;
        }

        /// <summary>
        /// The path cut to at most maxLength characters by keeping its end behind "...".
        /// </summary>
        public static string shortenPath(string path, int maxLength)
        {
            if (path == null || path.Length <= maxLength)
            {
                return path;
            }
            return "..." + path.Substring(path.Length - Math.Max(maxLength - 3, 0));
        }
    }
}
