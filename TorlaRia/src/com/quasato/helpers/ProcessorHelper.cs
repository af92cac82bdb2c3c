/*
 * Uploads a file from a watched local folder to the server folder paired with it, using the shared
 * Program.normetorWebservice. The local copy is deleted only when the upload succeeds. The folder
 * pairs are deserialized from the JSON setting FolderSettings and matched by the file's directory.
 * If the connection check fails, Process calls Program.reload once and tries again. remountFiles
 * runs the same upload-and-delete step for every file already present in each configured folder.
 */
using com.quasato.bean;
using com.quasato.util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace com.quasato.helpers
{
    public class ProcessorHelper
    {
        public static void Process(string localFilename)
        {
            // If the check fails, the connection is rebuilt once with Program.reload and the check
            // is repeated. A second failure is only logged, and the file stays in place.
            if (Util.testConfiguration(TorlaRia.Program.normetorWebservice))
            {
                // The local file is deleted only once upload has put it on the server.
                if (upload(localFilename))
                    deleteFile(localFilename);
            }
            else
            {
                TorlaRia.Program.reload();
                if (Util.testConfiguration(TorlaRia.Program.normetorWebservice))
                {
                    if (upload(localFilename))
                        deleteFile(localFilename);
                }
                else
                {
                    Logger.Instance.error("TorlaRia (Upload process):Connection error with the server");
                }
            }
        }

        /// <summary>
        /// True once the file is on the server; false when a server call failed, the user kept
        /// the server copy or no folder pair matched.
        /// </summary>
        private static bool upload(string localFile)
        {
            Logger.Instance.info("ProcessorHelper (upload): Starting...");
            // The pairs are deserialized fresh on each call. The fldUuid assigned below changes
            // only this copy; the setting itself is not rewritten here.
            List<FolderSync> folders = JsonConvert.DeserializeObject<List<FolderSync>>(TorlaRia.Properties.Settings.Default.FolderSettings);

            FileStream file;
            bool uploaded = false;

            foreach (FolderSync folder in folders)
                if (Path.GetDirectoryName(localFile).Equals(folder.localPath))
                {
                    Logger.Instance.info("ProcessorHelper (upload): localFile = " + localFile);
                    Logger.Instance.info("ProcessorHelper (upload): destPath = " + folder.fldPath);

                    // The file is opened outside the try, so a failure to open it propagates out
                    // of upload. The same stream serves a checkin or a create.
                    file = new FileStream(localFile, FileMode.Open, FileAccess.Read);
                    try
                    {
                        // The stored UUID is checked first. If it is missing, the folder path is
                        // created on the server and its new UUID is looked up by path.
                        if (!TorlaRia.Program.normetorWebservice.repository.hasNode(folder.fldUuid))
                        {
                            Logger.Instance.info("ProcessorHelper (upload): The destination path does not exist");
                            Logger.Instance.info("ProcessorHelper (upload): Creating path = " + folder.fldPath);
                            TorlaRia.Program.normetorWebservice.folder.createMissingFolders(folder.fldPath);
                            folder.fldUuid = TorlaRia.Program.normetorWebservice.repository.getNodeUuid(folder.fldPath);
                        }

                        string fileName = Path.GetFileName(localFile);
                        // Existence is tested by path. For example, fldPath /root/In and the file
                        // a.pdf give /root/In/a.pdf.
                        if (TorlaRia.Program.normetorWebservice.repository.hasNode(folder.fldPath + "/" + fileName))
                        {
                            Logger.Instance.info("ProcessorHelper (upload): Item exists = " + localFile + "in" + folder.fldPath);

                            // Rereads the saved settings, so Replace reflects the value stored at
                            // this moment. When Replace is true, a new version is checked in
                            // without asking.
                            TorlaRia.Properties.Settings.Default.Reload();
                            if (TorlaRia.Properties.Settings.Default.Replace)
                            {
                                Logger.Instance.info("ProcessorHelper (upload): Update file=" + folder.fldPath + "/" + fileName);
                                String docId = TorlaRia.Program.normetorWebservice.repository.getNodeUuid(folder.fldPath + "/" + fileName);
                                TorlaRia.Program.normetorWebservice.document.checkout(docId);
                                TorlaRia.Program.normetorWebservice.document.checkin(docId, file, "");
                                uploaded = true;

                                Logger.Instance.info("ProcessorHelper (upload): Update finalized");
                            }
                            else
                            {
                                // Answering No leaves the server copy unchanged and the local file in
                                // place.
                                if (System.Windows.Forms.MessageBox.Show(string.Format(TorlaRia.Program.dictionary.getTranslation("form.message.item.exists"), localFile, folder.fldPath), "", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    Logger.Instance.info("ProcessorHelper (upload): Update file=" + folder.fldPath + "/" + fileName);
                                    String docId = TorlaRia.Program.normetorWebservice.repository.getNodeUuid(folder.fldPath + "/" + fileName);
                                    TorlaRia.Program.normetorWebservice.document.checkout(docId);
                                    TorlaRia.Program.normetorWebservice.document.checkin(docId, file, "");
                                    uploaded = true;

                                    Logger.Instance.info("ProcessorHelper (upload): Update finalized");
                                }
                            }
                        }
                        else
                        {
                            // The extension is lowercased before matching, so Note.EML is imported
                            // as mail named Note. Any other extension becomes a document under its
                            // full file name.
                            switch (Path.GetExtension(localFile).ToLower())
                            {
                                case ".msg":
                                    TorlaRia.Program.normetorWebservice.mail.importMsg(folder.fldUuid, Path.GetFileNameWithoutExtension(localFile), file);
                                    Logger.Instance.info("ProcessorHelper (upload): Finalized");
                                    break;
                                case ".eml":
                                    TorlaRia.Program.normetorWebservice.mail.importEml(folder.fldUuid, Path.GetFileNameWithoutExtension(localFile), file);
                                    Logger.Instance.info("ProcessorHelper (upload): Finalized");
                                    break;
                                default:
                                    TorlaRia.Program.normetorWebservice.document.createDocument(folder.fldUuid, fileName, file);
                                    Logger.Instance.info("ProcessorHelper (upload): Finalized");
                                    break;
                            }
                            // Set only after the server call returns, so an exception leaves the
                            // result false.
                            uploaded = true;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Instance.error("ProcessorHelper (upload)", e);
                    }
                    finally
                    {
                        file.Dispose();
                    }

                    // Only the first matching pair is used, even if another pair has the same
                    // local folder.
                    break;
                }
            // False when no pair matched, in which case the file is neither uploaded nor deleted.
            return uploaded;
        }

        /// <summary>
        /// Runs only when the connection check passes; unlike Process, it makes no reload attempt.
        /// Directory.GetFiles lists top-level files only, and each file is uploaded and deleted
        /// independently.
        /// </summary>
        public static void remountFiles()
        {
            if (Util.testConfiguration(TorlaRia.Program.normetorWebservice))
            {
                List<FolderSync> folders = JsonConvert.DeserializeObject<List<FolderSync>>(TorlaRia.Properties.Settings.Default.FolderSettings);

                foreach (FolderSync folder in folders)
                    foreach (string fileName in Directory.GetFiles(folder.localPath))
                    {
                        Logger.Instance.info("ProcessorHelper (remountFiles): Uploading pending files...");
                        if (upload(fileName))
                            deleteFile(fileName);
                    }
            }
        }

        private static void deleteFile(String localFilename)
        {
            // A read-only file cannot be deleted as it is.
            File.SetAttributes(localFilename, FileAttributes.Normal);
            File.Delete(localFilename);
        }
    }
}
