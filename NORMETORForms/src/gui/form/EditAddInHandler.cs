using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;

namespace com.quasato.gui.form
{
    /// <summary>
    /// The jobs of an add-in that also edits server documents in its host, as the PowerPoint
    /// add-in's QuasaToAddIn runs them: Edit checks out the document chosen in the explorer form,
    /// downloads it into the QuasaTo folder, records it and opens it in the host; Check in and
    /// Cancel checkout close the host's document and release the checkout, Check in uploading the
    /// file as a new version first.
    /// </summary>
    public abstract class EditAddInHandler : AddInHandler, ExplorerHandler
    {
        private ExplorerForm explorerForm = null;
        private string type;
        private int nodeType = 1;
        private bool multiSelect = false;
        private string extension = String.Empty;

        /// <summary>
        /// type is recorded with each checked-out document (e.g. "project").
        /// </summary>
        protected EditAddInHandler(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML, string appPath, string type) : base(dictionary, configXML, docXML, appPath)
        {
            this.type = type;
            explorerForm = new ExplorerForm(this, dictionary, webservice, nodeType, multiSelect, extension, 1);
            // First the button Add will be deactivated
            explorerForm.setActiveButtons(false, true);
        }

        /// <summary>
        /// Opens the downloaded file in the host.
        /// </summary>
        protected abstract void open(string localFileName);

        /// <summary>
        /// Show is modeless, so this returns at once. The chosen document arrives later through
        /// explorerButtonAccepted.
        /// </summary>
        public void showExplorerForm()
        {
            try
            {
                explorerForm.setFirstTime(true);
                explorerForm.Show();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        protected override void reload()
        {
            base.reload();
            explorerForm.reload(this, dictionary, webservice, nodeType, multiSelect, extension);
            explorerForm.langRefresh();
        }

        /// <summary>
        /// Once the user confirms, saves and closes the document (close) and releases the checkout
        /// of its record: Check in (checkin true) uploads the file as a new version, Cancel
        /// checkout drops the changes. The local file is deleted after either.
        /// </summary>
        protected void release(string fileName, Action close, bool checkin)
        {
            try
            {
                string confirm = checkin ? "addins.confirm.check.in" : "addins.confirm.cancel.checkout";
                string title = checkin ? "addins.status.checkin" : "addins.status.checkout";
                if (MessageBox.Show(dictionary.getTranslation(confirm), dictionary.getTranslation(title), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    close();

                    docXML.refresh();
                    XMLDocumentBean docXMLBean = docXML.getDocumentList().Find(d => d.getLocalFilename().Equals(fileName, StringComparison.OrdinalIgnoreCase));

                    // A file with no checkout record is still saved and closed, but nothing is
                    // sent to the server.
                    if (docXMLBean != null)
                    {
                        docXML.remove(docXMLBean);
                        if (checkin)
                        {
                            FileStream fis = File.Open(docXMLBean.getLocalFilename(), FileMode.Open);
                            webservice.checkin(docXMLBean.getPath(), "", fis);
                            fis.Close();
                            sent(docXMLBean.getPath());
                            // Checkins in a folder and the explorer don't show the changes. Implemented by simplicity.
                            explorerForm.reload(this, dictionary, webservice, nodeType, multiSelect, extension);
                        }
                        else
                        {
                            webservice.cancelCheckout(docXMLBean.getPath());
                        }

                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        public void explorerButtonCancelled()
        {
            // NOTHING TO DO
        }

        /// <summary>
        /// Checks the document out, downloads it into the QuasaTo folder under a free name,
        /// records it and opens it in the host.
        /// </summary>
        public void explorerButtonAccepted(string docPath, string docUuid)
        {
            try
            {
                webservice.checkout(docPath);
                Stream fis = webservice.getContent(docPath);
                string tmpPath = FileUtil.getFilenameWithoutCollision(docPath);
                FileUtil.dumpFile(fis, tmpPath);
                fis.Close();

                XMLDocumentBean docXMLBean = new XMLDocumentBean();
                docXMLBean.setPath(docPath);
                docXMLBean.setUUID(docUuid);
                docXMLBean.setName(PathUtils.getDocumentName(docPath));
                docXMLBean.setType(type);
                docXMLBean.setLocalFilename(tmpPath);
                // The record is written before opening, so it exists whenever the host's events
                // look the file up.
                docXML.add(docXMLBean);

                open(tmpPath);
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        public void selectButtonAccepted(List<Document> documents)
        {
        }

        public void selectButtonAccepted(List<Folder> folders)
        {
        }

        public void selectButtonAccepted(List<Mail> mails)
        {
        }

        public void selectButtonAccepted(List<Record> records)
        {
        }
    }
}
