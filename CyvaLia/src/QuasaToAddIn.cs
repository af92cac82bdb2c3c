/*
 * Connects Word to a remote document repository reached through the shared
 * AddinModule.normetorWebservice. The forms built in the constructor call back into this class. It
 * uploads the document held by showTreeForm, opens explorer picks as checked-out local copies
 * recorded in docXML, and checks those copies back in or cancels their checkout. A docXML record
 * links a local file to its repository path and uuid. Check-in, cancel-checkout and the version
 * history find that record by the Word document's full name. When the configuration is accepted
 * the shared service object is replaced, so the forms are reloaded with the new one; refresh does
 * the same for a new dictionary or configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using com.quasato.gui.form;
using com.quasato.sdk4csharp.definition;
using com.quasato.sdk4csharp.bean;
using com.quasato.bean;
using com.quasato.util;
using com.quasato.sdk4csharp;
using AddinExpress.MSO;
using Word = Microsoft.Office.Interop.Word;
using CyvaLia;

namespace CyvaLia
{
	/// <summary>
	/// Controller behind the add-in's forms; it receives their callbacks as the tree,
	/// configuration, explorer and version-history handler, and it keeps the state shared between
	/// them: the target Word document, the UUID of the document being compared and the form
	/// instances.
	/// </summary>
	public class QuasaToAddIn: TreeHandler, ConfigurationHandler, ExplorerHandler, VersionHistoryHandler
	{
		DictionaryHelper dictionary;
		ConfigurationForm configurationForm;
		ExplorerForm explorerForm;
		TreeForm treeForm;
		VersionHistoryForm versionHistoryForm;
		ConfigXML configXML;
		DocumentXML docXML;
		/// <summary>
		/// Document captured by showTreeForm or showVersionHistoryForm; treeButtonAccepted and
		/// versionButtonAccepted work on it, so one of those show methods must run first.
		/// </summary>
		Word.Document document;
		SelectMetadataForm selectMetadataForm;
		/// <summary>
		/// Set when a document is opened from the explorer, and to the registered uuid of the
		/// active document when its version history is shown, for the version fetched to compare.
		/// Check-in and cancel-checkout find the record of the active document by its file.
		/// </summary>
		private string actualUUid = string.Empty;
		/// <summary>
		/// nodeType and extension are passed unchanged to both explorer forms, both when they are
		/// built and on every reload.
		/// </summary>
		private int nodeType = 1;
		/// <summary>
		/// Keeps the document explorer single-select; explorerImageForm is always built and
		/// reloaded with true instead.
		/// </summary>
		private bool multiSelect = false;
		private string extension = string.Empty;
		public string uuidSelect {get;set;}
		/// <summary>
		/// Second explorer, limited to AddinModule.imageExtensions; its selection arrives in
		/// selectButtonAccepted(List&lt;Document&gt;) and is inserted into the active document as
		/// pictures.
		/// </summary>
		ExplorerForm explorerImageForm = null;
	    /// <summary>
	    /// Passed only to the ConfigurationForm constructor.
	    /// </summary>
	    int requestApp = 8;
			
		/// <summary>
		/// Builds a ConfigBean from the saved configuration to seed the configuration dialog, then
		/// creates each form once, all sharing the current web service. Int32.Parse throws if the
		/// stored version is not an integer, and construction then fails.
		/// </summary>
		public QuasaToAddIn(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML)
		{
			this.configXML = configXML;
			this.docXML = docXML;
			this.dictionary = dictionary;

            Dictionary<string, string> languages = new Dictionary<string, string>();
            // The empty dictionary created above is replaced by the language list read from the
            // properties files in AddinModule.appPath.
            languages = FileUtil.getLanguagesList(AddinModule.appPath, "NORMETORAddin*.properties", "NORMETORAddin-");

			ConfigBean config = new ConfigBean();
			config.Host = configXML.getHost();
			config.User = configXML.getUser();
			config.Password = configXML.getPassword();
			config.Version = Int32.Parse(configXML.getVersion());
			config.Language = configXML.getLanguage();
			config.AddMetadata = configXML.getAddMetadata();
			
			// Create forms
			configurationForm = new ConfigurationForm(this, dictionary, AddinModule.normetorWebservice, config, languages, requestApp);
			explorerForm = new ExplorerForm(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension, 1);
			explorerForm.setActiveButtons(false, true);
			treeForm = new TreeForm(this, dictionary, AddinModule.normetorWebservice);
			selectMetadataForm = new SelectMetadataForm(dictionary, AddinModule.normetorWebservice);
			versionHistoryForm = new VersionHistoryForm(this, dictionary, AddinModule.normetorWebservice);
		    explorerImageForm = new ExplorerForm(this, dictionary, AddinModule.normetorWebservice, nodeType, true, extension);	    
		    explorerImageForm.setActiveButtons(true, false);
		    // Only files with these extensions are offered for insertion as images.
		    explorerImageForm.validExtensions = AddinModule.imageExtensions;
		}
			
		/// <summary>
		/// The dialog is modal, so the reloads below run only after it closes, by which time
		/// configurationButtonAccepted may already have run. Errors are logged, not thrown.
		/// </summary>
		public void showConfigurationForm()
		{
			try {
				configurationForm.ShowDialog();
				// The dialog may have replaced AddinModule.normetorWebservice, so the forms are
				// reloaded afterwards to use the new connection.
				treeForm.reload(this, dictionary, AddinModule.normetorWebservice);
				explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
				versionHistoryForm.reload(this, dictionary, AddinModule.normetorWebservice);	
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}			
		}
		
		public void showExplorerForm(Word.Documents documents)
		{
			// Shown modeless with Show, so this returns at once; the chosen document arrives later
			// through explorerButtonAccepted.
			try {
				explorerForm.setFirstTime(true);
				explorerForm.Show();
				
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		public void showTreeForm(Word.Document document)
		{
			try {
				treeForm.reload();
				// The document is stored before the modal tree dialog opens, because
				// treeButtonAccepted, called from that dialog, uploads this stored document into
				// the chosen folder.
				this.document = document;
				treeForm.setFirstTime(true);
				treeForm.ShowDialog();
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		public DocumentXML getDocXML() {
			return docXML;
		}
		
		/// <summary>
		/// Closes the active document with its changes saved, uploads the saved file for its docXML
		/// record, drops the record, optionally runs the metadata dialog loop, and deletes the
		/// local file. Nothing happens if the user cancels the confirmation. A document without a
		/// record is only closed. Errors are logged, not thrown.
		/// </summary>
		public void checkin(Word._Document activeDocument)
		{
			try {				
				Logger.Instance.info("QuasaTo[Office Word] checkin: start");
				
				if (System.Windows.Forms.MessageBox.Show(dictionary.getTranslation("addins.confirm.check.in"),
				                                         dictionary.getTranslation("addins.status.checkin"),
				                                         MessageBoxButtons.OKCancel,
				                                         MessageBoxIcon.Warning) == DialogResult.OK) {			

					object optSave = Word.WdSaveOptions.wdSaveChanges;			
					object optMissing = System.Reflection.Missing.Value;
					
					// The full name is read before Close, since the document object is no longer
					// usable afterwards.
					string path = activeDocument.FullName;
					activeDocument.Close(ref optSave, ref optMissing, ref optMissing);
					// The records are refreshed before being looked up by the closed document's
					// path.
					docXML.refresh();
					
					if (docXML.isQuasaToDocument(path)) {

						XMLDocumentBean xmlDoc = docXML.getQuasaToDocument(path);
						
						if (xmlDoc != null) {
							string comment = "";
							
							Logger.Instance.info("QuasaTo[Office Word] checkin: profile");
							
							Logger.Instance.info("QuasaTo[Office Word] checkin: open file");
							// The upload reads the record's local file; for documents opened
							// through explorerButtonAccepted this is the file Word has just saved
							// and closed.
							FileStream istream = File.Open(xmlDoc.getLocalFilename(), FileMode.Open);
							try {
								Logger.Instance.info("QuasaTo[Office Word] start checkin");

								// The check-in is sent with an empty comment.
								AddinModule.normetorWebservice.checkin(xmlDoc.getPath(), comment, istream);
								Logger.Instance.info("QuasaTo[Office Word] end checkin");
							} finally {
								istream.Close();
							}
							Logger.Instance.info("QuasaTo[Office Word] checkin: close file");
							// The tracking entry goes only once the upload succeeded, so after a
							// failed check-in the reopened file can be checked in again.
							docXML.remove(xmlDoc);
							List<string> filePath = new List<string>();
							filePath.Add(xmlDoc.getPath());
							
							Logger.Instance.info("QuasaTo[Office Word]checkin: addMetadata = " + configXML.getAddMetadata());
							
							if (configXML.getAddMetadata()) {
								addMetadata(filePath);
							}
							
							filePath.Clear();
							Logger.Instance.info("QuasaTo[Office Word] checkin: finish addMetadata ");
							MessageForm msg = new MessageForm(dictionary, dictionary.getTranslation("addins.status.document.send"), "", 0);
							msg.ShowDialog();
							// follow is set back to true so the next addMetadata call enters its
							// loop again.
							selectMetadataForm.follow = true;
							selectMetadataForm.resetMessage();
							
							Logger.Instance.info("QuasaTo[Office Word] checkin: delete tmp file 1 ");
							// The closed document's local file is removed once the upload and the
							// metadata step are done.
							if (File.Exists(path)) {
								File.Delete(path);
							}
							
							Logger.Instance.info("QuasaTo[Office Word] checkin: delete tmp file 2 ");
							explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
						}					
					}				
				}
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		public void cancelCheckout(Word._Document activeDocument)
		{
			try {				
				if (System.Windows.Forms.MessageBox.Show(dictionary.getTranslation("addins.confirm.cancel.checkout"),
				                                         dictionary.getTranslation("addins.status.checkout"),
				                                         MessageBoxButtons.OKCancel,
				                                         MessageBoxIcon.Warning) == DialogResult.OK) {			

					object optSave = Word.WdSaveOptions.wdSaveChanges;
					object optMissing = System.Reflection.Missing.Value;
					string path = activeDocument.FullName;
					
					// Changes are saved on close, but the file is deleted below without being
					// uploaded, so any edits made since checkout are lost.
					activeDocument.Close(ref optSave, ref optMissing, ref optMissing);
					docXML.refresh();
					
					if (docXML.isQuasaToDocument(path)) {
						XMLDocumentBean xmlDoc = docXML.getQuasaToDocument(path);
						
						if (xmlDoc != null) {
							// The server releases the checkout before the record is dropped and
							// the local file deleted.
							AddinModule.normetorWebservice.cancelCheckout(xmlDoc.getPath());
							docXML.remove(xmlDoc);
							
							if (File.Exists(path)) {
								File.Delete(path);
							}
						}
					}
				}
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		// TreeHandler implementation
		public void treeButtonCancelled() {
		}

		/// <summary>
		/// Uploads the document stored by showTreeForm as a new document under the chosen folder
		/// path. It then optionally runs the metadata loop for the new path and confirms with a
		/// message. Errors are logged, and the catch block cleans up the stream and the copy.
		/// </summary>
		public void treeButtonAccepted(string fldPath, string fldUuid)
		{
			string localFileName = string.Empty;
			string tempFile = string.Empty;
			FileStream istream = null;
			
			try {
				Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): fldPath= " + fldPath);
				
				Word.Document mDoc = document;
				// Saving first makes the uploaded file hold the current edits.
				mDoc.Save();
				
				Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): sourcelFileName= " + mDoc.FullName);
				
				// A name starting with http marks a document that is not a local file, so it is
				// saved under the same name in the temp folder, after deleting any earlier copy
				// there. After SaveAs the open document refers to that temp file.
				if (mDoc.FullName.StartsWith("http")) { // Checking non local document
					tempFile = System.IO.Path.GetTempPath() + "\\" + mDoc.Name;
					
					if (System.IO.File.Exists(tempFile)) {
						System.IO.File.Delete(tempFile);
					}
					
					object tmpFilename = tempFile;
					object missingValue = System.Reflection.Missing.Value;
					
					mDoc.SaveAs(ref tmpFilename, ref missingValue, ref missingValue, ref missingValue, 
					            ref missingValue, ref missingValue, ref missingValue, ref missingValue, 
					            ref missingValue, ref missingValue, ref missingValue);
					
					localFileName = tempFile;
					Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): create tempFile= " + tempFile);
				} else {
					localFileName = mDoc.FullName;
				}
				
				Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): localFileName= " + localFileName);
				
				// The upload reads a copy with _TEMP appended to the name. A leftover copy from an
				// earlier run is removed first, because File.Copy without the overwrite flag
				// throws if the target exists.
				if (File.Exists(localFileName + "_TEMP")) {
					File.Delete(localFileName + "_TEMP");
				}
				
				string path = PathUtils.getQuasaToPath(localFileName, fldPath);
				File.Copy(localFileName, localFileName + "_TEMP");
				// From here localFileName names the copy, which lets the catch block tell the copy
				// apart from the user's file.
				localFileName += "_TEMP";
				istream = File.Open(localFileName, FileMode.Open);
				Document newDocument = AddinModule.normetorWebservice.createDocumentSimple(path, istream);
				istream.Close();
				// The copy is deleted only after the stream on it has been closed.
				File.Delete(localFileName);
												
				Logger.Instance.info("QuasaToAddIn (treeButtonAccepted): " + dictionary.getTranslation("addins.status.document.send"));
				List<string> filePath = new List<string>();
				// addMetadata looks up groups for the first entry, which here is the new
				// document's repository path.
				filePath.Add(path);
				if (configXML.getAddMetadata()) {
					addMetadata(filePath);
				}
				filePath.Clear();
				MessageForm msg = new MessageForm(dictionary, dictionary.getTranslation("addins.status.document.send"), "", 0);
				msg.ShowDialog();
				selectMetadataForm.follow = true;
				selectMetadataForm.resetMessage();
			} catch (Exception e) {
				if (istream != null) {
					istream.Close();
				}
				// Before File.Copy succeeded localFileName still names the user's document, which
				// stays; only the _TEMP copy is deleted.
				if (localFileName.EndsWith("_TEMP") && File.Exists(localFileName)) {
					File.Delete(localFileName);
				}
				Logger.Instance.error(e.Message, e);
			}
		}
		
		/// <summary>
		/// The grouped flag is ignored; this overload forwards to the two-argument one.
		/// </summary>
		public void treeButtonAccepted(string fldPath, string fldUuid, bool grouped)
		{
			this.treeButtonAccepted(fldPath, fldUuid);
		}

		
		// ConfigurationHandler implementation
		public void configurationButtonCancelled()
		{
		}
		
		/// <summary>
		/// Writes the accepted settings to a new configuration file and rereads the shared
		/// configuration. It then replaces the shared web service with one built from the new host
		/// and credentials and reloads the dictionary. Errors are logged, so on failure the old
		/// service may remain in place.
		/// </summary>
		public void configurationButtonAccepted(ConfigBean configBean)
		{
			try {
				ConfigXML newConfigXML = new ConfigXML(AddinModule.myDocumentskey, AddinModule.REGISTRY_KEY, AddinModule.NORMETOR_VERSION);
				newConfigXML.setHost(configBean.Host);
				newConfigXML.setUser(configBean.User);
				newConfigXML.setPassword(configBean.Password);
				// The version is stored as text and parsed back with Int32.Parse in the
				// constructor and in refresh.
				newConfigXML.setVersion("" + configBean.Version);
				newConfigXML.setLanguage(configBean.Language);
				newConfigXML.setAddMetadata(configBean.AddMetadata);
				newConfigXML.CreateConfigurationFile();
				
				AddinModule.configXML.ReadConfig();
				AddinModule.normetorWebservice = NORMETORWebservicesFactory.newInstance(newConfigXML.getHost(), newConfigXML.getUser(), newConfigXML.getPassword());
				AddinModule.normetorWebservice.refreshConfiguration(AddinModule.configXML.getHost(),AddinModule.configXML.getUser(),AddinModule.configXML.getPassword());
				AddinModule.instance.loadDictionary();
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		
		// ExplorerHandler implementation
		public void explorerButtonCancelled()
		{
			// Cancelling the explorer hides the task pane.
			AddinModule.instance.showTaskPane(false);
		}
		
		/// <summary>
		/// Checks out the chosen repository document and downloads it to a local file whose name
		/// does not collide with an existing one. It records the path, uuid, name and local file in
		/// docXML for the later check-in, then shows the task pane and opens the file editable in
		/// Word.
		/// </summary>
		public void explorerButtonAccepted(string docPath, string docUuid)
		{		
			try {
				Logger.Instance.info("QuasaToAddIn(explorerButtonAccepted): docPath=" + docPath);
				// actualUUid is set before the extension check, so it changes even when the user
				// then declines.
				actualUUid = docUuid;
				bool valid = true;
				
				// Check if Document extension is really valid to open
				if(!FileUtil.isDocumentValidToOpenWithMSWord(docPath))
				{
					string msg = String.Format(dictionary.getTranslation("addins.word.document.extension.warning"), PathUtils.getDocumentName(docPath));
					// A file whose extension fails the check is still opened if the user confirms
					// with OK.
					valid = MessageBox.Show(msg,"Warning",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning)==DialogResult.OK;
				}
				
				if(valid)
				{
					// Checkout comes before the download, so the server marks the document checked
					// out before any content is fetched.
					AddinModule.normetorWebservice.checkout(docPath);
					Stream istream = AddinModule.normetorWebservice.getContent(docPath);
					string localFilename = FileUtil.getFilenameWithoutCollision(docPath);
					try {
						FileUtil.dumpFile(istream, localFilename);
					} finally {
						istream.Close();
					}
					
					Logger.Instance.info("QuasaToAddIn(explorerButtonAccepted): Saving file=" + localFilename);
					XMLDocumentBean xmlDoc = new XMLDocumentBean();
					xmlDoc.setPath(docPath);
					xmlDoc.setUUID(docUuid);
                    xmlDoc.setName(PathUtils.getDocumentName(docPath));
					xmlDoc.setType("word");
					xmlDoc.setLocalFilename(localFilename);
					// This record is what checkin, cancelCheckout and showVersionHistoryForm later
					// find by the document's file name.
					docXML.add(xmlDoc);				
					
					AddinModule.instance.showTaskPane(true);	
					object missingValue = System.Reflection.Missing.Value;
					object objLocalFileName = xmlDoc.getLocalFilename();
					object readOnly = false;

					AddinModule.getInstance().WordApp.Documents.Open(ref objLocalFileName,
						ref missingValue, ref readOnly, ref missingValue, ref missingValue,
						ref missingValue, ref missingValue, ref missingValue, ref missingValue,
						ref missingValue, ref missingValue, ref missingValue);
				}
						
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}	
						
		}
		
		// SelectButtonHandler implementation, it receives selected Documents from ExplorerForm
		public void selectButtonAccepted(List<Document> documents) 
		{			
			string directoryImages = System.IO.Path.Combine(AddinModule.tmpPath, AddinModule.DOWNLOAD_FOLDER);
			if (! System.IO.Directory.Exists(directoryImages))
        		System.IO.Directory.CreateDirectory(directoryImages);
			
			// downloadImages returns null on any failure, and addImageToDocument treats null as
			// nothing to insert.
			List<String> imagesPath = downloadImages(documents, directoryImages);
			addImageToDocument(imagesPath);
		}

		/// <summary>
		/// The other selection kinds are accepted and ignored.
		/// </summary>
		public void selectButtonAccepted(List<Folder> folders){}
		public void selectButtonAccepted(List<Mail> mails){}
		public void selectButtonAccepted(List<Record> records){}

		/// <summary>
		/// Repeats the constructor's configuration setup with the new dictionary and configuration
		/// objects. Unlike the constructor, it reuses the existing forms: each is reloaded with the
		/// current web service and told to retranslate its labels.
		/// </summary>
		public void refresh(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML)
		{
			this.configXML = configXML;
			this.docXML = docXML;
			this.dictionary = dictionary;
			
			Dictionary<string, string> languages = new Dictionary<string, string>();
            languages = FileUtil.getLanguagesList(AddinModule.appPath, "NORMETORAddin*.properties", "NORMETORAddin-");
			
			ConfigBean config = new ConfigBean();
			config.Host = configXML.getHost();
			config.User = configXML.getUser();
			config.Password = configXML.getPassword();
			config.Version = Int32.Parse(configXML.getVersion());
			config.Language = configXML.getLanguage();
			config.AddMetadata = configXML.getAddMetadata();
			
			configurationForm.reload(this, dictionary, AddinModule.normetorWebservice, config, languages);
			treeForm.reload(this, dictionary, AddinModule.normetorWebservice);
			explorerForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, multiSelect, extension);
			versionHistoryForm.reload(this, dictionary, AddinModule.normetorWebservice);	
			// The image explorer stays multi-select on reload.
			explorerImageForm.reload(this, dictionary, AddinModule.normetorWebservice, nodeType, true, extension);
			
			configurationForm.langRefresh();
			treeForm.langRefresh();
			explorerForm.langRefresh();
			versionHistoryForm.langRefresh();
			explorerImageForm.langRefresh();
			
			// The module itself and the metadata form are refreshed last, after every form has the
			// new dictionary.
			AddinModule.instance.refresh();
			selectMetadataForm.reload(dictionary, AddinModule.normetorWebservice);
		}
		
		public void loadDictionary() 
		{
			try {
				AddinModule.instance.loadDictionary();
			} catch (Exception e) {
				// Failures loading the dictionary are logged, not thrown.
				Logger.Instance.error("Error loading file system dictionary", e);
			} 
		}
		
		/// <summary>
		/// Repeats the metadata dialog for as long as follow stays true. Each pass fetches the
		/// groups already on documents[0], removes those labels from the full group list and offers
		/// the rest. For example, if all groups are A, B and C and the document has B, the dialog
		/// offers A and C. documents must hold at least one path, or documents[0] throws.
		/// </summary>
		private void addMetadata(List<string> documents) 
		{
			Logger.Instance.info("QuasaToAddIn(addMetadata): start");
			selectMetadataForm.setDocumentList(documents);
			
			List<PropertyGroup> addXmlGroup = new List<PropertyGroup>();
			List<PropertyGroup> listXmlGroup = new List<PropertyGroup>();
			// The full list is fetched once, so a group removed in one pass stays removed in later
			// passes.
			addXmlGroup = AddinModule.normetorWebservice.getAllGroups();
			
			selectMetadataForm.resetMessage();
			
			while (selectMetadataForm.follow) {
				selectMetadataForm.enableAddButton(true);
				listXmlGroup = AddinModule.normetorWebservice.getGroups(documents[0]);
				if (listXmlGroup.Count == 0) {
					selectMetadataForm.propertyGroup = addXmlGroup;
				} else {
					foreach (PropertyGroup group in listXmlGroup) {
						// SingleOrDefault throws if two groups share a label; a label with no
						// match yields null, and Remove(null) then removes nothing.
						PropertyGroup grp = addXmlGroup.SingleOrDefault(r => r.label == group.label);
						addXmlGroup.Remove(grp);			
					}
					selectMetadataForm.propertyGroup = addXmlGroup;				
				}
				
				listXmlGroup.Clear();
				
				// The loop ends without showing the dialog once every group is already on the
				// document.
				if (addXmlGroup.Count == 0) {
					break;
				}
				
				// A message left by the previous pass is shown in the next dialog; otherwise the
				// message is cleared.
				if (selectMetadataForm.message != string.Empty) {
					selectMetadataForm.showMessage();
				} else {
					selectMetadataForm.resetMessage();
				}
				
				selectMetadataForm.ShowDialog();
			}	
			
			Logger.Instance.info("QuasaToAddIn(addMetadata): finish");
		}
		
		/**
		 * Execute script by web services
		 */
		private ScriptExecutionResult executeScript() 
		{
			Logger.Instance.info("QuasaToAddIn(executeScript): start");
			ScriptExecutionResult result;
			string script = "NORMETORScript.bsh";
			string path = AddinModule.tmpPath;
			
			if (!File.Exists(path + "\\" + script)) {
				string codeScript = "import com.quasato.bean.*;\r\n"  +
								    "import com.quasato.dao.*;\r\n"  +
								    "import com.quasato.dao.bean.*;\r\n"  +
								    "import com.quasato.spring.PrincipalUtils;\r\n"  +
								    "Profile up = new Profile();\r\n" +
								    "UserConfig uc = UserConfigDAO.findByPk(PrincipalUtils.getUser());\r\n" +
								    "up = uc.getProfile();\r\n" +
								    "return up.getPrfMisc().getIncreaseVersion();";				
				System.IO.StreamWriter file = new System.IO.StreamWriter(path + "\\" + script);
				file.WriteLine(codeScript);
				file.Close();		
			}
			
			FileStream istream = new FileStream(path + "\\" + script, FileMode.Open);
			result = AddinModule.normetorWebservice.executeScript(istream);
			istream.Close();
			
			Logger.Instance.info("QuasaToAddIn(executeScript): finish");
			return result;
	  	}
		
		
		public void versionButtonCancelled(){}

		/// <summary>
		/// Fetches the chosen version of the document whose history is shown, saves it
		/// beside a name such as report_v1.2.docx, and compares the stored document against it.
		/// </summary>
		public void versionButtonAccepted(string versionId) 
		{			
			try {
				Logger.Instance.info("QuasaToAddIn(versionButtonAccepted): Version = " + versionId);
				// The version is fetched by actualUUid, which showVersionHistoryForm sets for the
				// document whose history is shown.
				Stream istream = AddinModule.normetorWebservice.getContentByVersion(actualUUid, versionId);
				Word.Document currentDoc = document;
				string Ext = System.IO.Path.GetExtension(currentDoc.FullName);
				string fileName = System.IO.Path.GetFileNameWithoutExtension(currentDoc.FullName);
				string versionFileName = fileName + "_v" + versionId + Ext;
				// The version file name is turned into a local name that does not collide with an
				// existing file before the content is written.
				string localFileName = FileUtil.getFilenameWithoutCollision(versionFileName);
				try {
					FileUtil.dumpFile(istream, localFileName);
				} finally {
					istream.Close();
				}
				
				currentDoc.Compare(localFileName);
				Logger.Instance.info("QuasaToAddIn(versionButtonAccepted): LocalFileName= " + localFileName);
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		/// <summary>
		/// Stores the document and its registered uuid, then opens the modal history dialog. The
		/// dialog reports the chosen version back through versionButtonAccepted. Errors, including
		/// a lookup that fails for a document without a record, are logged.
		/// </summary>
		public void showVersionHistoryForm(Word.Document document)
		{
			try {
				this.document = document;
				// The uuid registered for the document passed in, so the history and the compared
				// version are those of the active document.
				actualUUid = docXML.getQuasaToDocument(document.FullName).getUUID();
				// The dialog lists the history of the uuid set here.
				versionHistoryForm.uuid = actualUUid;
				versionHistoryForm.ShowDialog();
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		public void showExplorerImageForm()
		{
			// Shown modeless, so the picked images arrive later in selectButtonAccepted.
			try {				
				treeForm.reload();
				explorerImageForm.setFirstTime(true);
				explorerImageForm.Show();
				
			} catch (Exception e) {
				Logger.Instance.error(e.Message, e);
			}
		}
		
		/**
		 * Download images from repository and saved in a local folder. Returns the path of the downloaded images	
		 */
		private List<String> downloadImages(List<Document> documents, string path) {
			
			List<String> documentsPath = new List<string>();

			try {
				Logger.Instance.info("QuasaToAddIn(downloadImages): Start");
				// Each file is written under its repository name; FileMode.Create replaces a file
				// of the same name already in the folder.
				foreach (Node document in documents)
				{
					// The name of the file is taken from its path in the repository
					string nameImage = System.IO.Path.Combine(path,PathUtils.getDocumentName(document.path));
					// Content is fetched by uuid here, while explorerButtonAccepted fetches it by
					// path.
					using (Stream istream = AddinModule.normetorWebservice.getContent(document.uuid))
					using (FileStream stream = new FileStream (nameImage,FileMode.Create))
					{
						istream.CopyTo(stream);
					}
					
					documentsPath.Add(nameImage);
					Logger.Instance.info("QuasaToAddIn(downloadImages):" + nameImage);
				}
				Logger.Instance.info("QuasaToAddIn(downloadImages): Finish");
				return documentsPath;
			} catch (Exception e ) {
				Logger.Instance.error("QuasaToAddIn(downloadImages): " + e.Message, e);
				// Any failure discards the paths gathered so far and returns null.
				return null;
			}
		}
		
		/// <summary>
		/// Inserts each image in list order as an inline picture in the active document. The true
		/// argument is SaveWithDocument, so the picture is stored in the document. A null or empty
		/// list inserts nothing, and errors are logged.
		/// </summary>
		private void addImageToDocument (List<String> imagesPath) {
			try{	
				object missingObject = System.Reflection.Missing.Value;
				object trueValue =  true;
				if(imagesPath != null && imagesPath.Count > 0)
                {
                	Logger.Instance.info("QuasaToAddIn(addImageToDocument): Start");
	                Word.Document currentDoc = AddinModule.CurrentInstance.WordApp.ActiveDocument;
	                foreach( String imagePath in imagesPath)
	                {
	                	Word.InlineShape image = currentDoc.InlineShapes.AddPicture(imagePath, ref missingObject, ref trueValue, ref missingObject);
	                	Logger.Instance.info("QuasaToAddIn(addImageToDocument): Add " + imagePath);
	                }
					Logger.Instance.info("QuasaToAddIn(addImageToDocument): Finish");	              
	            }
			} catch (Exception e ) {
				
				Logger.Instance.error("QuasaToAddIn(addImageToDocument): " + e.Message, e);
			}
		}
	}
}
