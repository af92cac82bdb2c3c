using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.quasato.bean;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;

namespace com.quasato.gui.form
{
    /// <summary>
    /// The jobs the QuasaToAddIn of an Office add-in runs through the configuration, tree and
    /// metadata forms, as the PowerPoint add-in's QuasaToAddIn runs them: the server configuration,
    /// and the upload of the host's document to the folder chosen in the tree form. The forms are
    /// built once here and reused; later changes reach them through reload. Each add-in derives
    /// its QuasaToAddIn from it and gives its AddinModule's client, dictionary loading and host.
    /// </summary>
    public abstract class AddInHandler : TreeHandler, ConfigurationHandler
    {
        protected DictionaryHelper dictionary;
        private ConfigXML configXML = null;
        protected DocumentXML docXML = null;
        private string appPath;
        private ConfigurationForm configurationForm = null;
        private TreeForm treeForm = null;
        private SelectMetadataForm selectMetadataForm = null;

        // Current request application ( For avoid automatic incremental version number )
        private int requestApp = 8;

        /// <summary>
        /// appPath is the add-in's folder, where its NORMETORAddin-*.properties name the languages
        /// offered.
        /// </summary>
        protected AddInHandler(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML, string appPath)
        {
            this.dictionary = dictionary;
            this.configXML = configXML;
            this.docXML = docXML;
            this.appPath = appPath;

            configurationForm = new ConfigurationForm(this, dictionary, webservice, getConfigBean(), FileUtil.getLanguagesList(appPath, "NORMETORAddin*.properties", "NORMETORAddin-"), requestApp);
            treeForm = new TreeForm(this, dictionary, webservice);
            selectMetadataForm = new SelectMetadataForm(dictionary, webservice);
        }

        /// <summary>
        /// The add-in's client (its AddinModule.normetorWebservice). The forms use it, and an
        /// accepted configuration replaces it.
        /// </summary>
        protected abstract NORMETORWebservice webservice { get; set; }

        /// <summary>
        /// Has the add-in load the dictionary of the configured language (its
        /// AddinModule.loadDictionary), which hands it back through refresh.
        /// </summary>
        protected abstract void loadDictionary();

        /// <summary>
        /// Has the add-in set its captions again from its dictionary (its AddinModule.refresh).
        /// </summary>
        protected abstract void refreshCaptions();

        /// <summary>
        /// Saves the document given to the tree form in the host and returns its local file,
        /// which is uploaded when a folder is accepted.
        /// </summary>
        protected abstract string saveDocument();

        public void showConfigurationForm()
        {
            try
            {
                // ShowDialog blocks until the form closes. The forms then get the client that
                // configurationButtonAccepted may have replaced.
                configurationForm.ShowDialog();
                reload();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Shows the folder choice for the document saveDocument gives; the upload follows in
        /// treeButtonAccepted.
        /// </summary>
        protected void showTreeForm()
        {
            try
            {
                treeForm.setFirstTime(true);
                treeForm.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        public DocumentXML getDocXML()
        {
            return docXML;
        }

        /// <summary>
        /// Hands the forms the current dictionary and client, in its language.
        /// </summary>
        protected virtual void reload()
        {
            treeForm.reload(this, dictionary, webservice);
            treeForm.langRefresh();
        }

        /// <summary>
        /// Refresh language
        /// </summary>
        public void refresh(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML)
        {
            this.dictionary = dictionary;
            this.configXML = configXML;
            this.docXML = docXML;

            configurationForm.reload(this, dictionary, webservice, getConfigBean(), FileUtil.getLanguagesList(appPath, "NORMETORAddin*.properties", "NORMETORAddin-"));
            configurationForm.langRefresh();
            reload();
            refreshCaptions();
            selectMetadataForm.reload(dictionary, webservice);
        }

        public void treeButtonCancelled()
        {
            // NOTHING TO DO
        }

        /// <summary>
        /// Uploads a copy of the saved document into the folder as a new document of the same
        /// name.
        /// </summary>
        public void treeButtonAccepted(string fldPath, string fldUuid)
        {
            string tmpFileName = null;
            FileStream fis = null;

            try
            {
                string localFileName = saveDocument();
                Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): localFileName= " + localFileName);
                string documentPath = PathUtils.getQuasaToPath(localFileName, fldPath);

                // Duplicates file for workaround kde problem. A copy left by an earlier run is
                // removed first, since File.Copy does not overwrite.
                tmpFileName = localFileName + "_TEMP";
                if (File.Exists(tmpFileName))
                {
                    File.Delete(tmpFileName);
                }
                File.Copy(localFileName, tmpFileName);
                fis = new FileStream(tmpFileName, FileMode.Open);
                webservice.createDocumentSimple(documentPath, fis);
                fis.Close();
                File.Delete(tmpFileName);

                sent(documentPath);
            }
            catch (Exception ex)
            {
                if (fis != null)
                {
                    fis.Close();
                }
                if (tmpFileName != null && File.Exists(tmpFileName))
                {
                    File.Delete(tmpFileName);
                }
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /// <summary>
        /// grouped is ignored; both overloads upload the same way.
        /// </summary>
        public void treeButtonAccepted(string fldPath, string fldUuid, bool grouped)
        {
            treeButtonAccepted(fldPath, fldUuid);
        }

        public void configurationButtonCancelled()
        {
            // NOTHING TO DO
        }

        /// <summary>
        /// Writes the settings, builds a client with them and reloads the dictionary of the
        /// chosen language.
        /// </summary>
        public void configurationButtonAccepted(ConfigBean configBean)
        {
            try
            {
                configXML.ReadConfig();
                configXML.setHost(configBean.Host);
                configXML.setUser(configBean.User);
                configXML.setPassword(configBean.Password);
                configXML.setVersion(configBean.Version.ToString());
                configXML.setLanguage(configBean.Language);
                configXML.setAddMetadata(configBean.AddMetadata);
                configXML.CreateConfigurationFile();

                webservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
                loadDictionary();
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /// <summary>
        /// After an upload: the metadata loop when the configuration asks for it, then the sent
        /// message.
        /// </summary>
        protected void sent(string documentPath)
        {
            Logger.Instance.info("QuasaToAddIn: " + dictionary.getTranslation("addins.status.document.send"));
            if (configXML.getAddMetadata())
            {
                addMetadata(documentPath);
            }
            new MessageForm(dictionary, dictionary.getTranslation("addins.status.document.send"), "", 0).ShowDialog();
            // follow is set back to true and the message cleared, so the next addMetadata loop
            // starts from a fresh state.
            selectMetadataForm.follow = true;
            selectMetadataForm.resetMessage();
        }

        /// <summary>
        /// Offers the property groups the document lacks until the user finishes or none is left.
        /// The document's groups are refetched on each pass, so groups added in the last dialog
        /// drop out of the offer.
        /// </summary>
        private void addMetadata(string documentPath)
        {
            Logger.Instance.info("QuasaToAddIn(addMetadata):start");
            selectMetadataForm.setDocumentList(new List<string> { documentPath });
            List<PropertyGroup> propertyGroupList = webservice.getAllGroups();

            // First call, for draw iface without any message about group changes
            selectMetadataForm.resetMessage();
            while (selectMetadataForm.follow)
            {
                selectMetadataForm.enableAddButton(true);
                foreach (PropertyGroup group in webservice.getGroups(documentPath))
                {
                    propertyGroupList.Remove(propertyGroupList.SingleOrDefault(r => r.label == group.label));
                }
                selectMetadataForm.propertyGroup = propertyGroupList;

                // Breaks action if doesn't exist more groups
                if (propertyGroupList.Count == 0)
                {
                    break;
                }

                if (selectMetadataForm.message != String.Empty)
                {
                    selectMetadataForm.showMessage();
                }
                else
                {
                    selectMetadataForm.resetMessage();
                }
                selectMetadataForm.ShowDialog();
            }
            Logger.Instance.info("QuasaToAddIn(addMetadata):finish");
        }

        private ConfigBean getConfigBean()
        {
            ConfigBean config = new ConfigBean();
            config.Host = configXML.getHost();
            config.User = configXML.getUser();
            config.Password = configXML.getPassword();
            config.Version = int.Parse(configXML.getVersion());
            config.Language = configXML.getLanguage();
            config.AddMetadata = configXML.getAddMetadata();
            return config;
        }
    }
}
