/*
 * Watches a single folder with a FileSystemWatcher and reacts only to newly created files. A new
 * file is polled until it can be opened exclusively, and its path is then passed to
 * ProcessorHelper.Process for upload and deletion. FileSystemWatcher raises its events on
 * thread-pool threads, so the waiting and uploading happen off the UI thread. StartMonitor creates
 * a new watcher, and StopMonitor disables and disposes the current one.
 */
using System.IO;
using System.Threading;
using System.Security.Permissions;
using com.quasato.util;

namespace com.quasato.helpers
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class IOMonitorHelper
    {
        #region ***** FIELD(S) AND PROPERTIE(S) *****
        FileSystemWatcher fsw = null;
        #endregion ***** /FIELD(S) AND PROPERTIE(S) *****

        #region ***** Monitor Methods *****
        /// <summary>
        /// Each call creates a new watcher and assigns it to fsw. A folder that does not exist is
        /// logged, and no watcher is created.
        /// </summary>
        public void StartMonitor(string path)
        {
            if (Directory.Exists(path))
            {
                fsw = new FileSystemWatcher(path);
                fsw.NotifyFilter = NotifyFilters.DirectoryName;
                fsw.NotifyFilter |= NotifyFilters.FileName;
                fsw.NotifyFilter |= NotifyFilters.Attributes;

                // Only Created is subscribed, so renames, changes and deletions in the folder are
                // ignored.
                fsw.Created += new FileSystemEventHandler(fsw_eventHandler);
                try
                {
                    // Setting EnableRaisingEvents can throw ArgumentException. It is logged here
                    // and rethrown to the caller.
                    fsw.EnableRaisingEvents = true;
                }
                catch (System.ArgumentException e)
                {
                    Logger.Instance.error(e.Message, e);
                    throw;
                }
            }
            else
            {
                Logger.Instance.info(string.Format("Unable to monitor folder: {0}. Folder does not exist.", path));
            }
        }

        public void StopMonitor()
        {
            if (fsw != null)
            {
                fsw.EnableRaisingEvents = false;
                fsw.Dispose();
            }
        }
        #endregion ***** /Monitor Methods *****

        #region ***** Private Region *****
        private void fsw_eventHandler(object sender, FileSystemEventArgs e)
        {
            int SLEEPTIME = 100;
            // File.Exists is false for directories, so a newly created subfolder is skipped.
            if (File.Exists(e.FullPath))
            {
                switch (e.ChangeType)
                {
                    case WatcherChangeTypes.Created:

                        // Waits until the writer releases the file; a file held open forever keeps
                        // this loop running, and a file removed meanwhile ends it with nothing done.
                        while (File.Exists(e.FullPath) && IsFileLocked(e.FullPath))
                        {
                            Logger.Instance.info("Locked...Sleeping...");
                            Thread.Sleep(SLEEPTIME);
                        }
                        if (!File.Exists(e.FullPath))
                            break;
                        Logger.Instance.info(string.Format("Created: {0}", e.FullPath));

                        ProcessorHelper.Process(e.FullPath);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the file for reading with FileShare.None. Any IOException, such as a sharing
        /// violation while another process is still writing, counts as locked. The stream is closed
        /// at once.
        /// </summary>
        public static bool IsFileLocked(string filename)
        {
            FileStream fileStream = null;
            FileInfo fileInfo = new FileInfo(filename);

            try
            {
                //Not used only to check if the file status; reading alone also opens a read-only file
                fileStream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }

            return false;
        }
        #endregion ***** /Private Region *****
    }
}
