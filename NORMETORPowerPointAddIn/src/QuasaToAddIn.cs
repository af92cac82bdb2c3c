/*
 * Connects PowerPoint to a remote document repository reached through
 * AddinModule.normetorWebservice. It opens repository documents locally, uploads new
 * presentations, checks edited ones back in or cancels their checkout, and inserts repository
 * images into the current slide. It passes itself to each form it builds and implements the
 * handler interfaces whose Accepted and Cancelled methods those forms are given. A document opened
 * from the explorer is checked out, written to a local file and recorded in docXML. checkin and
 * cancelCheckout later find that record by the presentation's local filename, act on the server,
 * drop the record and delete the file. Uploads and check-ins may then loop through the metadata
 * form to attach property groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using com.quasato.sdk4csharp.bean;
using com.quasato.bean;
using com.quasato.util;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;

namespace NORMETORPowerPointAddIn
{
    /**
     * QuasaToAddIn
     */
    public class QuasaToAddIn : ExplorerHandler, TreeHandler, ConfigurationHandler
    {
        private DictionaryHelper dictionary;
        private ConfigurationForm configurationForm = null;
        private ExplorerForm explorerForm = null;
        private TreeForm treeForm = null;
        private ConfigXML configXML = null;
        private DocumentXML docXML = null;
        /// <summary>
        /// Set by showTreeForm and read by treeButtonAccepted, which saves and uploads it; it stays
        /// null until showTreeForm has been called.
        /// </summary>
        private Presentation document = null;
        private SelectMetadataForm selectMetadataForm = null;
        /// <summary>
        /// The uuid of the document last opened from the explorer. Checkin and cancel find the
        /// record of the active presentation by its file instead.
        /// </summary>
        private String actualUuid = String.Empty;
        /// <summary>
        /// nodeType, multiSelect and extension are passed unchanged to every construction and
        /// reload of explorerForm. explorerImageForm uses the same values except multi-select,
        /// which is always true for it.
        /// </summary>
        private int nodeType = 1;
        private Boolean multiSelect = false;
        private String extension = String.Empty;
        /// <summary>
        /// Second explorer instance used to pick pictures to insert; the constructor restricts it
        /// to AddinModule.imageExtensions.
        /// </summary>
        private ExplorerForm explorerImageForm = null;

        // Current request application ( For avoid automatic incremental version number )
        private int requestApp = 8;

        /**
         * QuasaToAddIn
         */
        public QuasaToAddIn(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML)
        {
            this.configXML = configXML;
            this.docXML = docXML;
            this.dictionary = dictionary;

            Dictionary<String, String> availableLanguages = new Dictionary<string, string>();
            // Read on the install location
            availableLanguages = FileUtil.getLanguagesList(AddinModule.appPath, "NORMETORAddin*.properties", "NORMETORAddin-");

            Dictionary<int, string> chkNode = new Dictionary<int, string>();

            // The ConfigBean copies the stored settings for the configuration form. int.Parse
            // throws on a non-numeric version, and with no catch here that aborts construction.
            ConfigBean config = new ConfigBean();

            config.Host = configXML.getHost();
            config.User = configXML.getUser();
            config.Password = configXML.getPassword();
            config.Version = int.Parse(configXML.getVersion());
            config.Language = configXML.getLanguage();
            config.AddMetadata = configXML.getAddMetadata();

            // Every form gets the current service client. After configurationButtonAccepted
            // replaces it, the forms are reloaded with the new one.
            configurationForm = new ConfigurationForm(this, dictionary, AddinModule.normetorWebservice, config, availableLanguages, requestApp);
            explorerForm = new ExplorerForm(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension, 1);
            // First the button Add will be deactivated
            explorerForm.setActiveButtons(false, true);
            treeForm = new TreeForm(this, dictionary, AddinModule.normetorWebservice);
            selectMetadataForm = new SelectMetadataForm(dictionary, AddinModule.normetorWebservice);

            // Explorer Image form is used for select and download Image for current document
            explorerImageForm = new ExplorerForm(this, dictionary, AddinModule.normetorWebservice, nodeType, true, extension, 1);
            // Gets the opposite button state from explorerForm and, unlike explorerForm, is built
            // with multi-select on.
            explorerImageForm.setActiveButtons(true, false);

            explorerImageForm.validExtensions = AddinModule.imageExtensions;
        }

        /**
         * showConfigurationForm
         */
        public void showConfigurationForm()
        {
            try
            {
                // ShowDialog blocks until the form closes. The reloads below then hand the forms
                // AddinModule.normetorWebservice, which configurationButtonAccepted may have replaced.
                configurationForm.ShowDialog();

                explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
                treeForm.reload(this, dictionary, AddinModule.normetorWebservice);
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * showExplorerForm
         */
        public void showExplorerForm(Presentations presentations)
        {
            try
            {
                // The tree form is reloaded before the explorer opens. Show returns without
                // waiting for the explorer to close, unlike the ShowDialog calls used for the tree
                // and configuration forms.
                treeForm.reload();
                explorerForm.setFirstTime(true);
                explorerForm.Show();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * showTreeForm
         * 
         * @param presentation
         */
        public void showTreeForm(Presentation presentationDocument)
        {
            try
            {
                // Stores the target so that treeButtonAccepted can save and upload it; ShowDialog
                // then blocks until the tree form closes.
                document = presentationDocument;
                treeForm.setFirstTime(true);
                treeForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * DocumentXML
         */
        public DocumentXML getDocXML()
        {
            return docXML;
        }

        /**
         * Perform a check-in
         * 
         * @param presentationDocument
         */
        public void checkin(Presentation presentationDocument)
        {
            try
            {
                // Nothing happens unless the user confirms with OK.
                if (MessageBox.Show(dictionary.getTranslation("addins.confirm.check.in"), dictionary.getTranslation("addins.status.checkin"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // The full name is captured before Close because it is still needed
                    // afterwards: it is the key for the docXML lookup and the file deleted at the
                    // end.
                    string fileName = presentationDocument.FullName;

                    // Saving and then closing writes the edits to the local file and releases
                    // PowerPoint's hold on it before it is opened for upload and deleted.
                    presentationDocument.Save();
                    presentationDocument.Close();

                    // docXML is refreshed before the lookup. A presentation with no matching
                    // record is only saved and closed, with no server call.
                    docXML.refresh();

                    if (docXML.isQuasaToDocument(fileName))
                    {
                        // The record matches by local filename ignoring case, so the repository
                        // path comes from the record, not from the presentation.
                        XMLDocumentBean docXMLBean = docXML.getDocumentList().Find(d => d.getLocalFilename().Equals(fileName, StringComparison.OrdinalIgnoreCase));

                        string comment = "";

                        // The local file is streamed to the record's repository path with an empty
                        // comment; finally closes the stream whether or not the upload throws.
                        FileStream fis = File.Open(docXMLBean.getLocalFilename(),FileMode.Open);
                        try
                        {
                            AddinModule.normetorWebservice.checkin(docXMLBean.getPath(), comment, fis);
                        }
                        finally
                        {
                            fis.Close();
                        }
                        // The record is removed only after the upload. If checkin throws, it stays,
                        // so the reopened file can be checked in again.
                        docXML.remove(docXMLBean);

                        // Metadata is requested only when the configuration enables it, and only
                        // for this one document.
                        List<string> documents = new List<string>();
                        documents.Add(docXMLBean.getPath());
                        if (configXML.getAddMetadata()) {
                            addMetadata(documents);
                        }
                        documents.Clear();
                        MessageForm message = new MessageForm(dictionary, dictionary.getTranslation("addins.status.document.send"), "", 0);
                        message.ShowDialog(); 
                        // addMetadata loops only while follow is true, so it is set back to true
                        // here for the next upload to enter that loop again.
                        selectMetadataForm.follow = true;
                        selectMetadataForm.resetMessage();

                        if (File.Exists(fileName)) {
                            File.Delete(fileName);
                        }

                        // Checkins in a folder and the explorer don't show the changes. Implemented by simplicity.
                        explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is only logged; by then the presentation may already be closed and
                // the record removed.
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * Perform a cancel check-out
         * 
         * @param presentationDocument
         */
        public void cancelCheckout(Presentation presentationDocument)
        {
            try
            {
                // Same sequence as checkin without the upload. After confirmation the presentation
                // is saved and closed, its record is looked up by local filename, the server
                // checkout is cancelled, and then the record and local file are removed.
                if (MessageBox.Show(dictionary.getTranslation("addins.confirm.cancel.checkout"), dictionary.getTranslation("addins.status.checkout"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    string fileName = presentationDocument.FullName;
                    presentationDocument.Save();
                    presentationDocument.Close();

                    docXML.refresh();

                    if (docXML.isQuasaToDocument(fileName))
                    {
                        XMLDocumentBean docXMLBean = docXML.getDocumentList().Find(d => d.getLocalFilename().Equals(fileName, StringComparison.OrdinalIgnoreCase));

                        // The record is removed only after this call returns. If it throws, the
                        // record and file remain and the catch logs the error.
                        AddinModule.normetorWebservice.cancelCheckout(docXMLBean.getPath());

                        docXML.remove(docXMLBean);

                        if (File.Exists(fileName)) {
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

        /**
         * TreeButtonCancelled
         * 
         * @see com.quasato.gui.form.TreeHandler#TreeButtonCancelled()
         */
        public void treeButtonCancelled()
        {
            // NOTHING TO DO
        }

        /**
         * TreeButtonAccepted
         * 
         * @param fldPath
         *            Folder path
         * @param fldUuid
         *            Folder uuid
         */
        public void treeButtonAccepted(String fldPath, String fldUuid)
        {
            // Declared outside try so the catch can still find a leftover _TEMP copy.
            string localFileName = "";
            string tmpPath = "";
    	    FileStream fis = null;

            try
            {
                Presentation presentation = document;
                // Save the changes from the editor.
                presentation.Save();

                Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): sourcelFileName= " + presentation.FullName);

                // A full name starting with http is treated as a non-local file, so a copy is
                // first saved into the temp folder, after deleting any older file of that name
                // there. For example, a presentation named deck.pptx ends up at the temp folder
                // plus deck.pptx.
                if (presentation.FullName.StartsWith("http")) {
                    tmpPath = Path.GetTempPath() + presentation.Name;

                    if (File.Exists(tmpPath)) {
                        File.Delete(tmpPath);
                    }

                    // SaveAs is given the name without extension, the default format, and TrueType
                    // fonts embedded; localFileName is then rebuilt from the temp folder and the
                    // presentation's Name.
                    presentation.SaveAs(Path.GetDirectoryName(tmpPath) + "\\" + Path.GetFileNameWithoutExtension(tmpPath), PpSaveAsFileType.ppSaveAsDefault, Office.MsoTriState.msoTrue);
                    localFileName = Path.GetDirectoryName(tmpPath) + "\\" + presentation.Name;
                    Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): create tempFile= " + tmpPath);
                } else {
                    localFileName = presentation.FullName;
                }

                Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): localFileName= " + localFileName);

                // A _TEMP file left by an earlier failed run is removed, because File.Copy without
                // overwrite throws when the target exists.
                if (File.Exists(localFileName+"_TEMP")) {
                    File.Delete(localFileName+"_TEMP");
                }

                // The repository path is derived before _TEMP is appended, so the uploaded
                // document keeps the original file name.
                string documentPath = PathUtils.getQuasaToPath(localFileName, fldPath);
                
                // Duplicates file for workaround kde problem
                File.Copy(localFileName,localFileName+"_TEMP");
                // From here localFileName names the copy, which is uploaded and then deleted; the
                // presentation file itself is left as saved. For example, C:\Docs\deck.pptx is
                // copied to C:\Docs\deck.pptx_TEMP, uploaded as deck.pptx under fldPath, and the
                // copy removed.
                localFileName+="_TEMP";
                // Create the document
        		fis = new FileStream(localFileName, FileMode.Open);
                com.quasato.sdk4csharp.bean.Document newDocument = AddinModule.normetorWebservice.createDocumentSimple(documentPath, fis);
                fis.Close();
                File.Delete(localFileName);
                
                Logger.Instance.info("QuasaToAddIn (treeButtonAccepted): "  + dictionary.getTranslation("addins.status.document.send"));
                // As in checkin, metadata is requested for the single new document only when the
                // configuration enables it.
                List<string> documents = new List<string>();
                documents.Add(documentPath);
                if (configXML.getAddMetadata()) {
                    addMetadata(documents);
                }
                documents.Clear();
                MessageForm message = new MessageForm(dictionary, dictionary.getTranslation("addins.status.document.send"), "", 0);
                message.ShowDialog(); 
                selectMetadataForm.follow = true;
                selectMetadataForm.resetMessage();
            }
            catch (Exception ex)
            {
                if (fis!=null) {
                    fis.Close();
                }
                // Before File.Copy succeeded localFileName still names the user's presentation,
                // which stays; only the _TEMP copy is deleted.
                if (localFileName.EndsWith("_TEMP") && File.Exists(localFileName)) {
                    File.Delete(localFileName);
                }
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * TreeButtonAccepted
         * 
         * @param fldPath
         *            Folder path
         * @param fldUuid
         *            Folder uuid
         * @param grouped
         */
        public void treeButtonAccepted(string fldPath, string fldUuid, bool grouped)
        {
            // The grouped flag plays no part; both overloads upload the same way.
            treeButtonAccepted(fldPath, fldUuid);
        }

        /**
         * ConfigurationButtonCancelled
         * 
         * @see com.quasato.gui.form.ConfigurationHandler#ConfigurationButtonCancelled()
         */
        public void configurationButtonCancelled()
        {
            // NOTHING TO DO
        }

        /**
         * ConfigurationButtonAccepted
         * 
         * @param configBean
         * 
         * @see com.quasato.gui.form.ConfigurationHandler#ConfigurationButtonAccepted()
         */
        public void configurationButtonAccepted(ConfigBean configBean)
        {
            try
            {
                // This local ConfigXML hides the field of the same name. It only writes the new
                // settings to the file, and the shared AddinModule.configXML picks them up through
                // ReadConfig.
                ConfigXML configXML = new ConfigXML(AddinModule.myDocumentskey, AddinModule.REGISTRY_KEY, AddinModule.NORMETOR_VERSION);

                configXML.setHost(configBean.Host);
                configXML.setUser(configBean.User);
                configXML.setPassword(configBean.Password);
                configXML.setVersion(configBean.Version.ToString());
                configXML.setLanguage(configBean.Language);
                configXML.setAddMetadata(configBean.AddMetadata);
                
                configXML.CreateConfigurationFile();

                AddinModule.configXML.ReadConfig();
                // A new service client is built from the entered host and credentials and replaces
                // AddinModule.normetorWebservice; showConfigurationForm reloads its forms with it
                // once the dialog closes.
                AddinModule.normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(),configXML.getUser(),configXML.getPassword());
                AddinModule.normetorWebservice.refreshConfiguration(AddinModule.configXML.getHost(),AddinModule.configXML.getUser(),AddinModule.configXML.getPassword());
                AddinModule.instance.loadDictionary();
            }
            catch (Exception ex)
            {
                // Failures are only logged; settings already written to the file stay written.
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * ExplorerButtonCancelled
         * 
         * @see com.quasato.gui.form.ExplorerHandler#ExplorerButtonCancelled()
         */
        public void explorerButtonCancelled()
        {
            // NOTHING TO DO
        }

        /**
         * ExplorerButtonAccepted
         * 
         * @param docPath
         * @param docUuid
         * 
         * @see com.quasato.gui.form.ExplorerHandler#ExplorerButtonAccepted(String,
         *      String)
         */
        public void explorerButtonAccepted(string docPath, string docUuid)
        {
            try
            {
                // The last opened document.
                actualUuid = docUuid;
                bool open = true;
                
                // Files that fail the PowerPoint check get a warning. Cancel stops before any
                // checkout, so nothing changes on the server.
                if (!FileUtil.isDocumentValidToOpenWithMSPowerPoint(docPath))
                {
                    string msg = String.Format(dictionary.getTranslation("addins.powerpoint.document.extension.warning"), PathUtils.getDocumentName(docPath)); 
                    open = MessageBox.Show(msg, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
                }

                if (open)
                {
                    // Checkout comes before the download, so if it throws, nothing is written
                    // locally or recorded.
                    AddinModule.normetorWebservice.checkout(docPath);
                    Stream fis = AddinModule.normetorWebservice.getContent(docPath);
                    // The local path from getFilenameWithoutCollision later serves as the key that
                    // checkin and cancelCheckout use to find this record.
                    string tmpPath = FileUtil.getFilenameWithoutCollision(docPath);
                    try
                    {
                        FileUtil.dumpFile(fis, tmpPath);
                    }
                    finally
                    {
                        fis.Close();
                    }

                    // Saving document info
                    XMLDocumentBean docXMLBean = new XMLDocumentBean();
                    docXMLBean.setPath(docPath);
                    docXMLBean.setUUID(docUuid);
                    docXMLBean.setName(PathUtils.getDocumentName(docPath));
                    docXMLBean.setType("powerpoint");
                    docXMLBean.setLocalFilename(tmpPath);
                    // The record is added before the file is opened, so a failing Open still
                    // leaves a recorded, checked-out document.
                    docXML.add(docXMLBean);

                    // Openning the file in MS PowerPoint
                    string inFile = docXMLBean.getLocalFilename();
					// The arguments are ReadOnly, Untitled and WithWindow: the file opens
					// read-write, as a titled presentation, in a window.
					AddinModule.getInstance().PowerPointApp.Presentations.Open(inFile, Office.MsoTriState.msoFalse,Office.MsoTriState.msoFalse,Office.MsoTriState.msoTrue);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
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
         * executeScript
         * 
         * If does not exist creates NORMETORScript.bsh on Tmp directory
         */
        private ScriptExecutionResult executeScript()
        {
            string scriptName = "NORMETORScript.bsh";
            string tmpPath = AddinModule.tmpPath;

            if (!File.Exists(tmpPath + "\\" + scriptName))
            {
                string buffer = "import com.quasato.bean.*;\r\n" + "import com.quasato.dao.*;\r\n" + "import com.quasato.dao.bean.*;\r\n" + "import com.quasato.spring.PrincipalUtils;\r\n" + "Profile up = new Profile();\r\n" + "UserConfig uc = UserConfigDAO.findByPk(PrincipalUtils.getUser());\r\n" + "up = uc.getProfile();\r\n" + "return up.getPrfMisc().getIncreaseVersion();";

                StreamWriter fw = new StreamWriter(tmpPath + "\\" + scriptName);
                fw.WriteLine(buffer);
                fw.Close();
            }

            FileStream fis = new FileStream(tmpPath + "\\" + scriptName, FileMode.Open);
            ScriptExecutionResult result = AddinModule.normetorWebservice.executeScript(fis);
            fis.Close();

            return result;

        }

        /**
         * Process result of documents selected from ExplorerNORMETORAddInForm.cs
         */
        public void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Document> documents)
        {
            // Gets download folder name
            string mediaFolder = Path.Combine(AddinModule.tmpPath, AddinModule.DOWNLOAD_FOLDER);
            // Creates download folder if not exists
            if (!Directory.Exists(mediaFolder))
            {
                // Download and insertion share the folder tmpPath plus DOWNLOAD_FOLDER. Files keep
                // their document names, so a later download with the same name overwrites the
                // earlier file.
                Directory.CreateDirectory(mediaFolder);
            }

            // Download images
            List<String> downloaded = downloadImages(documents, mediaFolder);

            // Add images to presentation
            addImageToPresentation(downloaded);
        }

        /**
         * Refresh language
         */
        public void refresh(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML)
        {
            // Replaces the three shared objects, reloads every form with them and the current
            // service client, and only then refreshes each form's texts. int.Parse failures here
            // are not caught.
            this.configXML = configXML;
            this.docXML = docXML;
            this.dictionary = dictionary;

            Dictionary<String, String> availableLanguages = new Dictionary<string, string>();
            availableLanguages = FileUtil.getLanguagesList(AddinModule.appPath, "NORMETORAddin*.properties", "NORMETORAddin-");
 
            ConfigBean config = new ConfigBean();

            config.Host = configXML.getHost();
            config.User = configXML.getUser();
            config.Password = configXML.getPassword();
            config.Version = int.Parse(configXML.getVersion());
            config.Language = configXML.getLanguage();
            config.AddMetadata = configXML.getAddMetadata();

            configurationForm.reload(this, dictionary, AddinModule.normetorWebservice, config, availableLanguages);
            treeForm.reload(this, dictionary, AddinModule.normetorWebservice);
            explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
            explorerImageForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, true, extension);
            
            configurationForm.langRefresh();
            treeForm.langRefresh();
            explorerForm.langRefresh();
            explorerImageForm.langRefresh();

            AddinModule.instance.refresh();
            selectMetadataForm.reload(dictionary, AddinModule.normetorWebservice);
        }

        /**
         * Reload dictionary
         */
        public void loadDictionary()
        {
            try
            {
                // Errors are logged rather than thrown to the caller.
                AddinModule.instance.loadDictionary();
            }
            catch (Exception e)
            {
                Logger.Instance.error("Error loading file system dictionary", e);
            }
        }

        /// <summary>
        /// Lets the user attach property groups to documents[0], repeatedly. Each pass rereads the
        /// groups that document already has, removes them from the full list by label, and shows
        /// the form with the rest. The loop ends when no group remains or when follow is false when
        /// the condition is checked; callers set follow back to true afterwards.
        /// </summary>
        private void addMetadata(List<string> documents)
        {
            Logger.Instance.info("QuasaToAddIn(addMetadata):start");
            selectMetadataForm.setDocumentList(documents);
            List<PropertyGroup> propertyGroupList = new List<PropertyGroup>();
            List<PropertyGroup> documentPropertyGroupList = new List<PropertyGroup>();
            // All Group
            propertyGroupList = AddinModule.normetorWebservice.getAllGroups();

            // First call, for draw iface without any message about group changes
            selectMetadataForm.resetMessage();
            while (selectMetadataForm.follow)
            {
                selectMetadataForm.enableAddButton(true);
                // Document PropertyGroups
                documentPropertyGroupList = AddinModule.normetorWebservice.getGroups(documents[0]);

                // If gets no document property group, all are available
                if (documentPropertyGroupList.Count == 0)
                {
                    selectMetadataForm.propertyGroup = propertyGroupList;
                }
                else
                {
                    foreach (PropertyGroup group in documentPropertyGroupList)
                    {
                        // Matching is by label. SingleOrDefault throws if two groups share a
                        // label, and a label with no match removes nothing.
                        var tmp = propertyGroupList.SingleOrDefault(r => r.label == group.label);
                        propertyGroupList.Remove(tmp);
                    }

                    // Update Available Groups
                    selectMetadataForm.propertyGroup = propertyGroupList;
                }

                documentPropertyGroupList.Clear();

                // Breaks action if doesn't exist more groups
                if (propertyGroupList.Count == 0)
                {
                    // When every group is already assigned, this exits without showing the dialog.
                    break;
                }

                // Displays information message if any
                if (selectMetadataForm.message != String.Empty)
                {
                    selectMetadataForm.showMessage();
                }
                else
                {
                    selectMetadataForm.resetMessage();
                }

                // Each pass blocks here; after the dialog closes, the document's groups are read
                // again at the top of the loop.
                selectMetadataForm.ShowDialog();  
            }

            Logger.Instance.info("QuasaToAddIn(addMetadata):finish");
        }
        
        /**
         * showExplorerImageForm
         */
        public void showExplorerImageForm()
        {
            try
            {
                // Works like showExplorerForm but shows the multi-select image explorer.
                treeForm.reload();
                explorerImageForm.setFirstTime(true);
                explorerImageForm.Show();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }
    	
		/**
         * Download Image from a document list
         * 
         * @param documents
         * @param path
         * @return Image list path
         */
        private List<string> downloadImages(List<com.quasato.sdk4csharp.bean.Document> documents, string path) {
            List<String> paths = new List<String>();

            try
            {
                Logger.Instance.info("QuasaToAddIn(downloadImages): Start");

                // Each document is fetched by uuid and written under its document name with
                // FileMode.Create, replacing any existing file; the using blocks dispose both
                // streams. Any exception stops the loop and returns null instead of the partial
                // list, so addImageToPresentation inserts nothing even if some files were written.
                foreach (com.quasato.sdk4csharp.bean.Document document in documents) {
                    String filename = Path.Combine(path, PathUtils.getDocumentName(document.path));
                    using (Stream download = AddinModule.normetorWebservice.getContent(document.uuid))
                    using (FileStream stream = new FileStream(filename, FileMode.Create))
                    {
                        download.CopyTo(stream);
                    }
                    paths.Add(filename);

                    Logger.Instance.info("QuasaToAddIn(downloadImages):" + filename);
                }

                Logger.Instance.info("QuasaToAddIn(downloadImages): Finish");

                return paths;

            } catch (Exception ex) {
                Logger.Instance.error("QuasaToAddIn(downloadImages): " + ex.Message, ex);
                return null;
            }
        }
    	
		/**
		 * Add Image to current presentation
		 * 
		 * @param imagesPath
		 */
        private void addImageToPresentation(List<string> imagesPath) {
            try {
                // A null or empty list does nothing.
                if (imagesPath != null && imagesPath.Count > 0) {
                    
                    Logger.Instance.info("QuasaToAddIn(addImageToPresentation): Start");

                    // The target is the slide shown in the active window. If the active view has
                    // no slide, the exception is logged and nothing is inserted.
                    Slide activeSlide = (Slide)AddinModule.CurrentInstance.PowerPointApp.ActiveWindow.View.Slide;
                    Shapes shapes = activeSlide.Shapes;
                    
                    foreach (string f in imagesPath)
                    {
                        // Each picture is embedded, not linked (LinkToFile false, SaveWithDocument
                        // true), at the top-left corner; width and height of -1 keep the picture's
                        // own size. Every picture lands at 0,0, so several overlap, and a failure
                        // partway leaves the earlier ones inserted.
                        shapes.AddPicture(f, Office.MsoTriState.msoFalse, Office.MsoTriState.msoTrue, 0, 0, -1, -1);

                        Logger.Instance.info("QuasaToAddIn(addImageToPresentation): Add " + f);
                    }
                    
                    Logger.Instance.info("QuasaToAddIn(addImageToPresentation): Finish");
                }
            } catch (Exception ex) {
                Logger.Instance.error("QuasaToAddIn(addImageToPresentation): " + ex.Message, ex);
            }
        } 
    }
}
