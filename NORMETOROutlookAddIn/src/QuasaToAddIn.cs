/*
 * Connects Outlook with the document server through five forms that are built once and handed back
 * this object, which receives their button callbacks. For attachments, importAttachments lists the
 * selected mail's attachments in the attachment form, attachmentButtonAccepted stores the chosen
 * ones in chosenAttachments, and the two-argument treeButtonAccepted saves each one to tmpPath,
 * uploads it into the chosen folder and deletes the copy. The three-argument treeButtonAccepted
 * saves each selected mail as a .msg file and imports it, optionally into year/month/day
 * subfolders. showExplorerForm remembers the inspector, so selectButtonAccepted can download the
 * chosen documents and attach them to that mail. configurationButtonAccepted writes the settings,
 * rebuilds the shared web service and reloads the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.quasato.sdk4csharp.bean;
using com.quasato.bean;
using com.quasato.util;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace NORMETOROutlookAddIn
{
    /**
     * QuasaToAddIn
     */
    public class QuasaToAddIn : ExplorerHandler, TreeHandler, ConfigurationHandler, AttachmentHandler
    {
        /// <summary>
        /// Handler for the configuration, explorer, tree and attachment forms. The forms are built
        /// once here and reused; later changes reach them through reload.
        /// </summary>
        private DictionaryHelper dictionary;
        private ConfigurationForm configurationForm = null;
        private ExplorerForm explorerForm = null;
        private ExplorerForm mailExplorerForm = null;
        private TreeForm treeForm = null;
        private AttachmentForm attachmentForm = null;
        /// <summary>
        /// Read by getConfigBean to fill the configuration form; configurationButtonAccepted writes
        /// through its own local ConfigXML, and this field changes only when refresh is called.
        /// </summary>
        private ConfigXML configXML = null;
        private DocumentXML docXML = null;
        /// <summary>
        /// The inspector of the mail being written, set when its Add attachment button is pressed.
        /// </summary>
        private Outlook.Inspector inspector = null;
        /// <summary>
        /// The mail whose attachments are imported and the ones chosen in the attachment form, by
        /// their Outlook index.
        /// </summary>
        private Outlook.MailItem attachmentsMail = null;
        private Dictionary<int, string> chosenAttachments = new Dictionary<int, string>();
        /// <summary>
        /// Passed to explorerForm both at construction and on every reload, so a reload keeps the
        /// same explorer settings.
        /// </summary>
        private int nodeType = 1;
        private Boolean multiSelect = true;
        private String extension = String.Empty;

        // Current request application: the configuration form shows the Outlook options
        private int requestApp = 2;

        /**
         * QuasaToAddIn
         */
        public QuasaToAddIn(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML)
        {
            // These fields are assigned before the forms are built because getConfigBean reads
            // configXML; with the order reversed it would throw NullReferenceException.
            this.configXML = configXML;
            this.docXML = docXML;
            this.dictionary = dictionary;

            // Read on the install location
            Dictionary<String, String> availableLanguages = FileUtil.getLanguagesList(AddinModule.appPath, "NORMETORAddin*.properties", "NORMETORAddin-");

            // getConfigBean parses the stored version with int.Parse, so a non-numeric version
            // makes this constructor throw.
            configurationForm = new ConfigurationForm(this, dictionary, AddinModule.normetorWebservice, getConfigBean(), availableLanguages, requestApp);
            // Documents chosen here are attached to the mail being written, so only Select is shown
            explorerForm = new ExplorerForm(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension, 1);
            explorerForm.setActiveButtons(true, false);
            // Mails on the server are only browsed
            mailExplorerForm = new ExplorerForm(this, dictionary, AddinModule.normetorWebservice, 2, false, extension, 1);
            mailExplorerForm.hideButtons();
            treeForm = new TreeForm(this, dictionary, AddinModule.normetorWebservice);
            // Starts with no attachment list; importAttachments supplies the real one through
            // reload before each showing.
            attachmentForm = new AttachmentForm(this, dictionary, null);
            attachmentForm.langRefresh();
        }

        /**
         * showConfigurationForm
         */
        public void showConfigurationForm()
        {
            try
            {
                // ShowDialog blocks until the form closes, and configurationButtonAccepted runs
                // inside it and may replace AddinModule.normetorWebservice; the reloads below then
                // hand the current service to the other forms.
                configurationForm.ShowDialog();

                explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
                mailExplorerForm.reload(this, dictionary, AddinModule.normetorWebservice, 2, false, extension);
                treeForm.reload(this, dictionary, AddinModule.normetorWebservice);
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * showTreeForm: the folder the mails selected in the explorer are imported into
         */
        public void showTreeForm()
        {
            try
            {
                treeForm.setFirstTime(true);
                // The mail context is offered, and with it the grouped box
                treeForm.showMail(true);
                treeForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * importAttachments: lists the attachments of the selected mail; the chosen ones are
         * uploaded to the folder chosen next
         */
        public void importAttachments(Outlook.Explorers explorers)
        {
            try
            {
                // Outlook collections are 1-based, so Item(1) is the first explorer and the first
                // selected item. When that item is not a MailItem, the as cast yields null and
                // nothing is shown.
                Outlook.Selection selection = explorers.Item(1).Selection;
                attachmentsMail = selection.Count >= 1 ? selection.Item(1) as Outlook.MailItem : null;
                if (attachmentsMail != null && attachmentsMail.Attachments.Count > 0)
                {
                    Dictionary<int, string> attachments = new Dictionary<int, string>();
                    // Keys are the 1-based Outlook attachment indexes, which treeButtonAccepted
                    // later uses with attachmentsMail. Two attachments give {1: "a.pdf", 2:
                    // "b.png"}.
                    for (int i = 1; i <= attachmentsMail.Attachments.Count; i++)
                    {
                        attachments.Add(i, attachmentsMail.Attachments[i].FileName);
                    }
                    // Emptied before the dialog, so a cancelled or closed form leaves the count at
                    // 0 and the folder tree is skipped; Accept replaces it with the form's choice.
                    chosenAttachments.Clear();
                    attachmentForm.reload(this, dictionary, attachments);
                    attachmentForm.ShowDialog();

                    if (chosenAttachments.Count > 0)
                    {
                        // The mail option is turned off here, unlike in showTreeForm, because
                        // attachments are uploaded rather than whole mails.
                        treeForm.showMail(false);
                        treeForm.setFirstTime(true);
                        treeForm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * showExplorerForm: the documents chosen are attached to the mail of the inspector
         */
        public void showExplorerForm(Outlook.Inspector inspector)
        {
            try
            {
                this.inspector = inspector;
                explorerForm.setFirstTime(true);
                // Show is modeless; the chosen documents arrive through selectButtonAccepted
                explorerForm.Show();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * showMailExplorerForm
         */
        public void showMailExplorerForm()
        {
            try
            {
                mailExplorerForm.setFirstTime(true);
                mailExplorerForm.Show();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * TreeButtonCancelled
         */
        public void treeButtonCancelled()
        {
            // NOTHING TO DO
        }

        /**
         * TreeButtonAccepted: uploads the chosen attachments into the folder
         *
         * @param fldPath
         *            Folder path
         * @param fldUuid
         *            Folder uuid
         */
        public void treeButtonAccepted(String fldPath, String fldUuid)
        {
            // Both are declared outside the try so the catch can close the stream and delete the
            // file of the item that failed.
            string tmpFile = "";
            FileStream fis = null;

            try
            {
                foreach (KeyValuePair<int, string> attachment in chosenAttachments)
                {
                    // The temp copy carries the attachment's own name; items are handled one at a
                    // time, each copy deleted before the next, so two attachments with the same
                    // name do not collide. fldPath "Projects/Offers" and "quote.pdf" give the
                    // server path "Projects/Offers/quote.pdf".
                    tmpFile = Path.Combine(AddinModule.tmpPath, attachment.Value);
                    attachmentsMail.Attachments[attachment.Key].SaveAsFile(tmpFile);
                    fis = new FileStream(tmpFile, FileMode.Open);
                    AddinModule.normetorWebservice.createDocumentSimple(fldPath + "/" + attachment.Value, fis);
                    fis.Close();
                    File.Delete(tmpFile);
                    Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): attachment imported " + fldPath + "/" + attachment.Value);
                }
                // Reached only when every upload succeeded; an exception stops the loop, leaving
                // earlier attachments uploaded and later ones untried.
                AddinModule.instance.refreshADXOIFromTreeView();
            }
            catch (Exception ex)
            {
                // fis may still point to a stream an earlier item already closed; closing a
                // FileStream twice does nothing more.
                if (fis != null)
                {
                    fis.Close();
                }
                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * TreeButtonAccepted: imports the mails selected in the explorer into the folder, when
         * grouped into its year/month/day folders of each mail's received date
         *
         * @param fldPath
         * @param fldUuid
         * @param grouped
         */
        public void treeButtonAccepted(string fldPath, string fldUuid, bool grouped)
        {
            // One fixed temp name serves every mail, which works because each copy is deleted
            // before the next mail is saved.
            string tmpFile = Path.Combine(AddinModule.tmpPath, "mail.msg");
            FileStream fis = null;

            try
            {
                // The selection is read when the folder is accepted, not when the tree form was
                // opened.
                Outlook.Selection selection = AddinModule.instance.OutlookApp.Explorers.Item(1).Selection;
                for (int i = 1; i <= selection.Count; i++)
                {
                    Outlook.MailItem mail = selection.Item(i) as Outlook.MailItem;
                    // Items that are not mails, such as meeting requests, fail the as cast and are
                    // skipped.
                    if (mail != null)
                    {
                        // When grouped, month 3 and day 7 of the received date give
                        // fldPath/<year>/03/07; otherwise the mail goes straight into fldPath.
                        string folder = grouped ? getDateFolder(fldPath, mail.ReceivedTime) : fldPath;
                        mail.SaveAs(tmpFile, Outlook.OlSaveAsType.olMSG);
                        fis = new FileStream(tmpFile, FileMode.Open);
                        AddinModule.normetorWebservice.importMsg(folder, mail.Subject, fis);
                        fis.Close();
                        File.Delete(tmpFile);
                        Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): mail imported into " + folder);
                    }
                }
                AddinModule.instance.refreshADXOIFromTreeView();
            }
            catch (Exception ex)
            {
                if (fis != null)
                {
                    fis.Close();
                }
                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * The folder fldPath/yyyy/MM/dd of the date, each level created where missing
         */
        private string getDateFolder(string fldPath, DateTime date)
        {
            string path = fldPath;
            // Levels are checked and created in order, so each parent exists before its child. The
            // year is not padded, while month and day are padded to two digits with D2.
            foreach (string level in new string[] { date.Year.ToString(), date.Month.ToString("D2"), date.Day.ToString("D2") })
            {
                path = path + "/" + level;
                if (!AddinModule.normetorWebservice.hasNode(path))
                {
                    AddinModule.normetorWebservice.createFolderSimple(path);
                }
            }
            return path;
        }

        /**
         * AttachmentButtonCancelled
         */
        public void attachmentButtonCancelled()
        {
            // With the choice emptied, importAttachments finds a count of 0 and does not open the
            // folder tree.
            chosenAttachments.Clear();
        }

        /**
         * AttachmentButtonAccepted
         *
         * @param attachments chosen attachments by their Outlook index
         */
        public void attachmentButtonAccepted(Dictionary<int, string> attachments)
        {
            // Keys are Outlook attachment indexes of attachmentsMail, read back by the
            // two-argument treeButtonAccepted.
            chosenAttachments = attachments;
        }

        /**
         * ConfigurationButtonCancelled
         */
        public void configurationButtonCancelled()
        {
            // NOTHING TO DO
        }

        /**
         * ConfigurationButtonAccepted
         *
         * @param configBean
         */
        public void configurationButtonAccepted(ConfigBean configBean)
        {
            try
            {
                // This local hides the configXML field. It starts a new configuration from the
                // same registry key and version, filled only from the form's values.
                ConfigXML configXML = new ConfigXML(AddinModule.myDocumentskey, AddinModule.REGISTRY_KEY, AddinModule.NORMETOR_VERSION);

                configXML.setHost(configBean.Host);
                configXML.setUser(configBean.User);
                configXML.setPassword(configBean.Password);
                // Stored as text; getConfigBean parses it back with int.Parse.
                configXML.setVersion(configBean.Version.ToString());
                configXML.setLanguage(configBean.Language);
                configXML.setAddMetadata(configBean.AddMetadata);
                configXML.setAttachment(configBean.Attachment);
                configXML.setInterceptAttachment(configBean.Intercept);
                configXML.setAttachmentLog(configBean.AttachmentLog);

                configXML.CreateConfigurationFile();

                // The shared configuration re-reads the file just written, so it holds the values
                // the form accepted.
                AddinModule.configXML.ReadConfig();
                // Built from the values just written. If this throws, the file is already saved
                // but the dictionary and view are not refreshed.
                AddinModule.normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
                AddinModule.instance.loadDictionary();
                AddinModule.instance.refreshADXOIFromTreeView();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * ExplorerButtonCancelled
         */
        public void explorerButtonCancelled()
        {
            // NOTHING TO DO
        }

        /**
         * ExplorerButtonAccepted: the explorer's Edit button is hidden here
         */
        public void explorerButtonAccepted(string docPath, string docUuid)
        {
            // NOTHING TO DO
        }

        /**
         * Process result of documents selected from the explorer: each is downloaded and attached
         * to the mail being written
         */
        public void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Document> documents)
        {
            try
            {
                // inspector comes from the last showExplorerForm call. A current item that is not
                // a mail makes the cast throw, and the error is only logged.
                Outlook.MailItem mail = (Outlook.MailItem)inspector.CurrentItem;
                foreach (com.quasato.sdk4csharp.bean.Document document in documents)
                {
                    // The download is written under the document's own name in tmpPath. It can be
                    // deleted after Attachments.Add because Outlook embeds the file content in the
                    // mail.
                    string fileName = Path.Combine(AddinModule.tmpPath, PathUtils.getDocumentName(document.path));
                    Stream download = AddinModule.normetorWebservice.getContent(document.uuid);
                    FileUtil.dumpFile(download, fileName);
                    download.Close();
                    mail.Attachments.Add(fileName);
                    File.Delete(fileName);
                    Logger.Instance.info("QuasaToAddIn(selectButtonAccepted): attached " + document.path);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error("QuasaToAddIn(selectButtonAccepted): " + ex.Message, ex);
            }
        }

        /**
         * SelectButtonAccepted
         */
        public void selectButtonAccepted(List<Folder> folders)
        {
        }

        /**
         * SelectButtonAccepted
         */
        public void selectButtonAccepted(List<Mail> mails)
        {
        }

        /**
         * SelectButtonAccepted
         */
        public void selectButtonAccepted(List<Record> records)
        {
        }

        /**
         * Refresh language
         */
        public void refresh(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML)
        {
            // Replaced first because getConfigBean, called below, reads configXML.
            this.configXML = configXML;
            this.docXML = docXML;
            this.dictionary = dictionary;

            Dictionary<String, String> availableLanguages = FileUtil.getLanguagesList(AddinModule.appPath, "NORMETORAddin*.properties", "NORMETORAddin-");

            // The configuration form gets a fresh ConfigBean so it shows the values that were just
            // saved.
            configurationForm.reload(this, dictionary, AddinModule.normetorWebservice, getConfigBean(), availableLanguages);
            treeForm.reload(this, dictionary, AddinModule.normetorWebservice);
            explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
            mailExplorerForm.reload(this, dictionary, AddinModule.normetorWebservice, 2, false, extension);

            configurationForm.langRefresh();
            treeForm.langRefresh();
            explorerForm.langRefresh();
            mailExplorerForm.langRefresh();
            // Resets the attachment list to null, as in the constructor; importAttachments fills
            // it again.
            attachmentForm.reload(this, dictionary, null);
            attachmentForm.langRefresh();

            // Runs last, after every form has been given the new dictionary.
            AddinModule.instance.refresh();
        }

        /**
         * The configuration as the configuration form shows it, with the Outlook options
         */
        private ConfigBean getConfigBean()
        {
            // int.Parse throws FormatException when the stored version is not a whole number, and
            // the exception reaches the caller.
            ConfigBean config = new ConfigBean();

            config.Host = configXML.getHost();
            config.User = configXML.getUser();
            config.Password = configXML.getPassword();
            config.Version = int.Parse(configXML.getVersion());
            config.Language = configXML.getLanguage();
            config.AddMetadata = configXML.getAddMetadata();
            config.Attachment = configXML.getAttachment();
            config.Intercept = configXML.getInterceptAttachment();
            config.AttachmentLog = configXML.getAttachmentLog();
            return config;
        }
    }
}
