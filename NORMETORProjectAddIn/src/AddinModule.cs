/*
 * Hosts the add-in inside Microsoft Project as a COM-registered Add-in Express module, wiring a
 * classic command bar and a ribbon tab to a document check-in/check-out workflow. On
 * initialization it resolves the user's documents folder from the registry, sets up logging,
 * creates the web service client, loads a language dictionary from a file or an embedded resource,
 * and then captions and icons both button sets. Add, edit, check-in and cancel clicks from either
 * button set log the action, then act only when the matching flag in the shared CommandBarOption
 * allows it, and delegate the work to the workflow helper. refreshIcons recomputes those flags
 * from whether the active project's file is a tracked document and swaps icons to match; the
 * window-activate and project-close events drive it. Static fields hold configuration, document
 * state, paths and the web service client for the whole process.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSProject;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Microsoft.Win32;
using System.Drawing;
using System.IO;
using System.Text;
using System.ComponentModel;
using com.quasato.sdk4csharp;
using System.Drawing.Text;
using System.Reflection;
using com.quasato.util;

namespace NORMETORProjectAddIn
{
    [Guid("DF0B9165-7181-4486-9A0B-9CD5B1CECE29")]
    [ProgId("NORMETORProjectAddIn.AddinModule")]
    public partial class AddinModule
    {
        /// <summary>
        /// Register this addin in registry
        /// </summary>
        [ComRegisterFunction]
        public static void AddinRegister(Type t)
        {
            // Delegates to Add-in Express, which writes the registry entries the host needs to
            // find and load this module; COM registration calls it because of the
            // ComRegisterFunction attribute.
            ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// UnRegister this addin in registry
        /// </summary>
        [ComUnregisterFunction]
        public static void AddinUnregister(Type t)
        {
        	// Reverses AddinRegister by letting Add-in Express remove the module's registry
        	// entries when the assembly is unregistered from COM.
        	ADXAddinModule.ADXUnregister(t);
        }
        
        /// <summary>
        /// Adds nothing to the base behaviour; removal of the command bar and ribbon controls is
        /// left entirely to the library.
        /// </summary>
        public override void UninstallControls()
        {
            base.UninstallControls();
        }
        
        /// <summary>
        /// Registry user shell Folders
        /// </summary>
        public static RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders\\");
        
        /// <summary>
        /// Quasato default folder
        /// </summary>
        public static string DEFAULT_FOLDER_NAME = "QuasaTo";

        /// <summary>
        /// Registry key (Personal)
        /// </summary>
        public static string REGISTRY_KEY = "Personal";

        /// <summary>
        /// Default QuasaTo REST version
        /// </summary>
        public static string NORMETOR_VERSION = "6.4";
        
        /// <summary>
        /// Configuration object about host, url, user and password
        /// </summary>
        public static ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
        
        /// <summary>
        /// Test if document is check out
        /// </summary>
        public static DocumentXML docXML = new DocumentXML();
        
        /// <summary>
        /// Tmp path
        /// </summary>
        public static string tmpPath;
        
        /// <summary>
        /// Application path
        /// </summary>
        public static string appPath;
        
        /// <summary>
        /// Language dictionary
        /// </summary>
        DictionaryHelper dictionary;
        
        /// <summary>
        ///  Resources encoding
        /// </summary>
        public static Encoding iso_8859_1 = Encoding.GetEncoding("iso-8859-1");
        
        /// <summary>
        /// Class workflow add in
        /// </summary>
        QuasaToAddIn quasaToAddIn;
        
        /// <summary>
        /// Holds the enable flags for add, edit, check-in and cancel. refreshIcons writes them and
        /// every click handler reads them, so a click acts only if the last refresh allowed it. It
        /// is null until AddinModule_AddinInitialize creates it.
        /// </summary>
        CommandBarOption commandBarOption;
        
        /// <summary>
        /// Supplies the small image list shared by every classic and ribbon button; each button's
        /// Image is an index into it, taken from an IconsMenu value.
        /// </summary>
        ImageToolBar imageToolBar;
        
        /// <summary>
        /// Supplies a second image list; initialization configures only its image size.
        /// </summary>
        ImageLargeToolbar imageLargeToolBar;
        
        /// <summary>
        /// Rest class
        /// </summary>
        public static NORMETORWebservice normetorWebservice;

        /// <summary>
        /// EnableVisualStyles runs before InitializeComponent so that the Windows Forms controls
        /// created afterwards use the themed look.
        /// </summary>
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();
        }
        
        /// <summary>
        /// Set only as the last step of AddinModule_AddinInitialize, so it stays null if
        /// initialization has not run or threw before reaching the end.
        /// </summary>
        public static AddinModule instance;

        /// <summary>
        /// Returns the field set at the end of initialization, unlike CurrentInstance, which asks
        /// the library for its current module.
        /// </summary>
        public static AddinModule getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Creates the container lazily on the first call; later calls return that same container.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        public static AddinModule CurrentInstance
        {
            get
            {
                // The as-cast yields null when the library's current module is not an AddinModule.
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        public Microsoft.Office.Interop.MSProject._MSProject MSProjectApp
        {
            get
            {
                // Yields null if the host application does not implement the Project interop
                // interface.
                return this.HostApplication as Microsoft.Office.Interop.MSProject._MSProject;
            }
        }
        
        /// <summary>
        /// Configure button
        /// </summary>
        /// <param name="sender"></param>
        private void cbbConfigure_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press configuration button");
            quasaToAddIn.showConfigurationForm();
            // Re-reads the settings saved by the configuration form into a fresh ConfigXML object.
            // The static configXML field is not touched here.
            ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            configXML.ReadConfig();
            // Re-enables the four classic workflow buttons whatever the active project's state is;
            // it does not change the ribbon buttons' Enabled state, which only refreshIcons sets.
            enabledButtons();
        }

        /// <summary>
        /// Add button
        /// </summary>
        /// <param name="sender"></param>
        private void cbbAdd_Click(object sender)
        {            
            Logger.Instance.info("QuasaTo[Office Project] User action: press add button");
            // The classic button can be enabled while the flag is false, so this check is what
            // stops an add on a document that is already tracked. The current active project is
            // passed to the tree form.
            if(commandBarOption.isAdd()){
                quasaToAddIn.showTreeForm(MSProjectApp.ActiveProject);
            }
        }

        /// <summary>
        /// Edit button
        /// </summary>
        /// <param name="sender"></param>
        private void cbbEdit_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press edit button");
            // Opens the explorer form only when the last refresh allowed editing; with no document
            // open, refreshIcons leaves edit allowed.
            if(commandBarOption.isEdit()){
                quasaToAddIn.showExplorerForm();
            }
        }

        /// <summary>
        /// Checkin button
        /// </summary>
        /// <param name="sender"></param>
        private void cbbCheckIn_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press checkin button");
            // Check-in works on the active project and is allowed only when refreshIcons found its
            // file to be a tracked document.
            if(commandBarOption.isCheckin()){
                quasaToAddIn.checkin(MSProjectApp.ActiveProject);
            }
        }
        
        /// <summary>
        /// Cancel button
        /// </summary>
        /// <param name="sender"></param>
        private void cbbCancel_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press cancel button");
            // Cancel is gated by the same condition as check-in: the active project's file must be
            // a tracked document.
            if(commandBarOption.isCancelCheckin()){
                 quasaToAddIn.cancelCheckout(MSProjectApp.ActiveProject);
            }
        }

        /// <summary>
        /// Help button
        /// </summary>
        /// <param name="sender"></param>
        private void cbbHelp_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press help button");
            // Process.Start with a URL hands it to the shell, which opens it in the default
            // browser.
            System.Diagnostics.Process.Start("https://docs.quasato.com/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// Configure ribbon button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        private void rbconfigure_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press configuration button");
            quasaToAddIn.showConfigurationForm();
            ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            configXML.ReadConfig();
            // Mirrors the classic configure handler; enabledButtons changes only the classic
            // buttons, so the ribbon buttons keep whatever state refreshIcons last gave them.
            enabledButtons();
        }
        
        /// <summary>
        /// Add ribbon button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        private void rbAdd_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press add button");
            // Ribbon add uses the same flag gate and call as the classic add button.
            if(commandBarOption.isAdd()){
                quasaToAddIn.showTreeForm(MSProjectApp.ActiveProject);
            }
        }
        
        /// <summary>
        /// Edit button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        private void rbEdit_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press edit button");
            // Same gate as the classic edit button.
            if(commandBarOption.isEdit()){
                quasaToAddIn.showExplorerForm();
            }
        }
        
        /// <summary>
        /// Checkin button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        private void rbCheckIn_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press checkin button");
            // Same gate as the classic check-in button.
            if(commandBarOption.isCheckin()){
                quasaToAddIn.checkin(MSProjectApp.ActiveProject);
            }
        }
        
        /// <summary>
        /// Cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        private void rbCancel_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press cancel button");
            // Same gate as the classic cancel button.
            if(commandBarOption.isCancelCheckin()){
                 quasaToAddIn.cancelCheckout(MSProjectApp.ActiveProject);
            }
        }
        
        /// <summary>
        /// Help button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        private void rbHelp_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Project] User action: press help button");
            System.Diagnostics.Process.Start("https://docs.quasato.com/kcenter/view/microsoft-addin");
        }
        
        
        /// <summary>
        /// Disabled buttons
        /// </summary>
         private void disabledButtons()
         {
            // Disables only the four classic workflow buttons; configure, help and the ribbon
            // buttons are left as they are.
            cbbAdd.Enabled = false;
            cbbCheckIn.Enabled = false;
            cbbCancel.Enabled = false;
            cbbEdit.Enabled = false;
         }

         /// <summary>
         /// Enabled buttons
         /// </summary>
         private void enabledButtons()
         {
            // Enables the four classic workflow buttons without consulting the flags, so their
            // images, not their enabled state, show what is allowed.
            cbbAdd.Enabled = true;
            cbbCheckIn.Enabled = true;
            cbbCancel.Enabled = true;
            cbbEdit.Enabled = true;
         }
         
         /// <summary>
         /// Refresh icons
         /// </summary>
         /// <param name="localFileName">Local filename</param>
         private void refreshIcons(string localFileName)
         {
             // Derives the flags in three cases. If there is no file name or no open project, only
             // edit is allowed. If the file is a tracked document, check-in and cancel are
             // allowed. Otherwise add and edit are allowed. Example: activating a tracked plan.mpp
             // gives add=false, edit=false, checkin=true, cancel=true, so the add buttons get
             // ADD_DOCUMENT_GRAY and rbAdd is disabled.
             try {
                 // enabled available button
                 DocumentXML docXML = quasaToAddIn.getDocXML();
                 // Reloads the document state before it is queried, so a check-out or check-in
                 // done since the last refresh is reflected. This local variable hides the static
                 // docXML field of the same name.
                 docXML.refresh();
                 
                 // A null file name is how callers signal "no active document": initialization,
                 // closing the last project, and activation without a host object.
                 if (localFileName != null && MSProjectApp.Projects.Count > 0) {
                    if (docXML.isQuasaToDocument(localFileName)) {
                        commandBarOption.setAdd(false);
                        commandBarOption.setEdit(false);
                        commandBarOption.setCheckin(true);
                        commandBarOption.setCancelCheckin(true);
                    } else {
                        commandBarOption.setAdd(true);
                        commandBarOption.setEdit(true);
                        commandBarOption.setCheckin(false);
                        commandBarOption.setCancelCheckin(false);
                    }
                } else {
                    commandBarOption.setAdd(false);
                    commandBarOption.setEdit(true);
                    commandBarOption.setCheckin(false);
                    commandBarOption.setCancelCheckin(false);
                }
                
                 // Classic buttons only get their image swapped here, while ribbon buttons are
                 // also enabled or disabled; a grayed classic button can still be clicked, and its
                 // handler's flag check then does nothing.
                 if(commandBarOption.isAdd()) {
                    cbbAdd.Image = (int)IconsMenu.ADD_DOCUMENT;
                    rbAdd.Image = (int)IconsMenu.ADD_DOCUMENT;
                    rbAdd.Enabled = true;
                 } else {
                     cbbAdd.Image = (int) IconsMenu.ADD_DOCUMENT_GRAY;
                     rbAdd.Image = (int) IconsMenu.ADD_DOCUMENT_GRAY;
                     rbAdd.Enabled = false;
                 }
                 
                 if(commandBarOption.isEdit()) {
                     cbbEdit.Image = (int)IconsMenu.EDIT;
                     rbEdit.Image = (int)IconsMenu.EDIT;
                     rbEdit.Enabled = true;
                 } else {
                     cbbEdit.Image = (int) IconsMenu.EDIT_GRAY;
                     rbEdit.Image = (int) IconsMenu.EDIT_GRAY;
                     rbEdit.Enabled = false;
                 }
                 
                 if(commandBarOption.isCheckin()) {
                    cbbCheckIn.Image = (int)IconsMenu.CHECK_IN;
                    rbCheckIn.Image = (int)IconsMenu.CHECK_IN;
                    rbCheckIn.Enabled = true;
                 } else {
                    cbbCheckIn.Image = (int)IconsMenu.CHECK_IN_GRAY;
                    rbCheckIn.Image = (int)IconsMenu.CHECK_IN_GRAY;
                    rbCheckIn.Enabled = false;
                 }
                 
                 if(commandBarOption.isCancelCheckin()) {
                    cbbCancel.Image = (int)IconsMenu.CANCEL_CHECK_IN;
                    rbCancel.Image = (int)IconsMenu.CANCEL_CHECK_IN;
                    rbCancel.Enabled = true;
                 } else {
                    cbbCancel.Image = (int)IconsMenu.CANCEL_CHECK_IN_GRAY;
                    rbCancel.Image = (int)IconsMenu.CANCEL_CHECK_IN_GRAY;
                    rbCancel.Enabled = false;
                 }
             } catch (COMException) {
             } catch (Exception ex) {
                 // Any exception other than a COMException goes back to the caller; a COMException
                 // from the interop calls above ends the refresh silently, which can leave flags
                 // and icons partly updated.
                 throw ex;
             }
         }
         
         /// <summary>
         /// loadDictionary
         /// dictionary only use from preferences.
         /// This happend when user change language configuration in preferences.
         /// </summary>
        public void loadDictionary()
        {
             try {
                 // Re-reads the configuration first so that the language just chosen in the
                 // preferences is the one used for the file name.
                 configXML.ReadConfig();
                 // With appPath "C:\AddIn" and language "en", the path is
                 // "C:\AddIn\NORMETORAddin-en.properties". Unlike initialization, there is no
                 // fallback to an embedded resource here.
                 string path = appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                 dictionary = new DictionaryHelper(path, iso_8859_1);
                 // Passes the new dictionary, the static configuration and the static document
                 // state to the workflow helper. Button captions change only when refresh() is
                 // called.
                 quasaToAddIn.refresh(dictionary, configXML, docXML);
             } catch ( Exception ex) {
                 // If the dictionary cannot be built, the error is only logged and the previous
                 // dictionary stays in use.
                 Logger.Instance.error("Error loading file system dictionary", ex);
             }
        }
        
        /// <summary>
        /// refresh
        /// dictionary only use from preferences.
        /// This happend when user change language configuration in preferences.
        /// </summary>
        public void refresh()
        {            
            // Re-captions the buttons from the current dictionary, using the same keys as
            // initialization: commandBar keys for classic buttons and button keys for ribbon
            // buttons. The ribbon tab caption is not updated here.
            cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
            cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
            cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
            cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
            cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
            cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");

            rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
            rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
            rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
            rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
            rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
            rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");
        }
        
        /// <summary>
        /// Init Addin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {            
             // Test user shell folder
             try {               
                // RegistryKey.GetValue expands environment variables in expand-string values, so
                // the documents path is usable as it is. A missing key or value makes this line
                // throw, and the catch below handles it.
                tmpPath = Path.Combine((string) myDocumentskey.GetValue(REGISTRY_KEY), DEFAULT_FOLDER_NAME);
                    if (!Directory.Exists(tmpPath)) {
                        Directory.CreateDirectory(tmpPath); 
                    }
                     // Logging is pointed at the folder only after it is known to exist; from here
                     // on, log entries go there at debug level and errors also show a message box.
                     Logger.Instance.changeLogPath(tmpPath);
                     Logger.Instance.changeLogName("ProjectAddin");
                     Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);  
                     Logger.Instance.enableMessageBox(true);   
                     Logger.Instance.info("Starting QuasaTo for Office Project...");
                     // BaseDirectory ends with a separator, so GetDirectoryName just strips it:
                     // "C:\AddIn\" becomes "C:\AddIn", which the dictionary path code then
                     // extends.
                     appPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                     Logger.Instance.info("User Shell Folder= " + myDocumentskey.Name);
                     Logger.Instance.info("RegistryKey= " + REGISTRY_KEY);
                     Logger.Instance.info("Path= " + tmpPath);
             } catch ( Exception) {
                 // This is the Windows Forms Application.Exit. It returns, and the steps below
                 // still run, with tmpPath and appPath possibly null.
                 System.Windows.Forms.Application.Exit();
             }
                
             // Load REST version
             try {
                 // Parsing the version first means a missing or non-numeric version throws before
                 // the client is created, leaving normetorWebservice null.
                 int version = int.Parse(configXML.getVersion());
                 normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
             } catch ( Exception ex) {
                 // Message boxes are switched off around this log call so that a bad startup
                 // configuration is only written to the log, then switched back on for later
                 // errors.
                 Logger.Instance.enableMessageBox(false);
                 Logger.Instance.error(ex.Message);
                 Logger.Instance.enableMessageBox(true);
             }
             
             // Load language Dictionary
             try {
                 // Same path formula as loadDictionary; a dictionary file next to the assembly
                 // takes priority over the embedded copy.
                 string path = appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                 Logger.Instance.info("Load dictionary =" + path);
                 dictionary = new DictionaryHelper(path, iso_8859_1);
             } catch ( Exception ex) {
                 Logger.Instance.error("Error loading file system dictionary", ex);
             }
             
             // Load from resources
             if (dictionary == null || dictionary.isEmpty()) {
                 // Falls back when the file failed to load or was empty. The resource name joins
                 // the namespace and language, so "fr" gives
                 // "NORMETORProjectAddIn.resources.NORMETORAddin-fr.properties". The stream is
                 // disposed as soon as the constructor returns.
                 try {
                     string resource = "NORMETORProjectAddIn.resources.NORMETORAddin-" + configXML.getLanguage() + ".properties";
                     Logger.Instance.info("Load dictionary from resources =" + resource);
                     using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource)) {
                         dictionary = new DictionaryHelper(stream, iso_8859_1);
                     }
                 } catch (Exception ex) {
                     Logger.Instance.error("Error loading resource dictionary", ex);
                 }
             }
             
             // Inconceivable  :-)
             if (dictionary == null) {
                 // An empty dictionary guarantees a non-null reference, so the caption code below
                 // and refresh() never dereference null.
                 dictionary = new DictionaryHelper();
             }
             
             // The helper gets the same dictionary and the static configuration and document
             // objects, so the helper and this module share that state.
             quasaToAddIn = new QuasaToAddIn(dictionary, configXML, docXML);
             commandBarOption = new CommandBarOption();
             imageToolBar = new ImageToolBar();
             imageLargeToolBar = new ImageLargeToolbar();
                    
             cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
             cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
             cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
             cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
             cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
             cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");
             
             // All classic buttons share one image list; the Image indexes set below pick their
             // icons from it.
             cbbConfigure.ImageList = imageToolBar.get();
             cbbAdd.ImageList = imageToolBar.get();
             cbbEdit.ImageList = imageToolBar.get();
             cbbCheckIn.ImageList = imageToolBar.get();
             cbbCancel.ImageList = imageToolBar.get();
             cbbHelp.ImageList = imageToolBar.get();
                 
             cbbConfigure.Image = (int) IconsMenu.CONFIG;
             cbbAdd.Image = (int) IconsMenu.ADD_DOCUMENT;
             cbbEdit.Image = (int) IconsMenu.EDIT;
             cbbCheckIn.Image = (int) IconsMenu.CHECK_IN;
             cbbCancel.Image = (int) IconsMenu.CANCEL_CHECK_IN;
             cbbHelp.Image = (int) IconsMenu.HELP;
                 
             // Document-action icons treat black as transparent, while the configure and help
             // icons use light gray.
             cbbAdd.ImageTransparentColor = Color.Black;
             cbbEdit.ImageTransparentColor = Color.Black;
             cbbCheckIn.ImageTransparentColor = Color.Black;
             cbbCancel.ImageTransparentColor = Color.Black;
             cbbConfigure.ImageTransparentColor = Color.LightGray;
             cbbHelp.ImageTransparentColor = Color.LightGray;

             rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
             rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
             rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
             rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
             rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
             rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");
             
             // rbHelp is left out of the image list and image assignments; only its transparent
             // colour is set below.
             rbconfigure.ImageList = imageToolBar.get();
             rbAdd.ImageList = imageToolBar.get();
             rbEdit.ImageList = imageToolBar.get();
             rbCheckIn.ImageList = imageToolBar.get();
             rbCancel.ImageList = imageToolBar.get();
             
             // Only the large list's image size, 32 by 32 pixels, is configured here; the ribbon
             // buttons above use the small list.
             imageLargeToolBar.get().ImageSize = new System.Drawing.Size(32, 32);
                 
             rbconfigure.Image = (int) IconsMenu.CONFIG;
             rbAdd.Image = (int) IconsMenu.ADD_DOCUMENT;
             rbEdit.Image = (int) IconsMenu.EDIT;
             rbCheckIn.Image = (int) IconsMenu.CHECK_IN;
             rbCancel.Image = (int) IconsMenu.CANCEL_CHECK_IN;
             
             
            rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            
            // Tab
           string tabCaption = dictionary.getTranslation("addins.main.tab.caption");
           
           // Rejects a null caption, an empty caption, or the key itself echoed back as the
           // translation; any of these falls back to the fixed default caption.
           if (tabCaption != null && !tabCaption.Equals(String.Empty) && !tabCaption.Equals("addins.main.tab.caption")) {
              ribbonTabNORMETOR.Caption = tabCaption;
           } else {
              ribbonTabNORMETOR.Caption = "QuasaTo";
           }
             
            // Buttons
             refreshIcons(null);
             // refreshIcons(null) puts the flags in the no-document state (only edit allowed);
             // enabledButtons then leaves all classic buttons clickable and their click handlers
             // check the flags.
             enabledButtons();
             // The module is published only after everything above has run, so getInstance returns
             // a fully captioned module.
             instance = this;
        }
        
        /// <summary>
        /// WindowActivate event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hostObj"></param>
        private void adxProjectAppEvents_WindowActivate(object sender, object hostObj)
        {
             try {
                if (hostObj != null) {
                    // A null host object means no project window is active; otherwise the active
                    // project's full path decides which actions are offered.
                    refreshIcons(MSProjectApp.ActiveProject.FullName);
                } else {
                    refreshIcons(null);
                }
            } catch (Exception ex) {
                string errorMessage = "NORMETORProjectAddIn - (Application_WindowActivated)\n" + ex.Message + "\n\n" + ex.StackTrace;
                // Errors are shown in a message box with the stack trace instead of being passed
                // on into the host's event dispatch.
                MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        
        /// <summary>
        /// ProjectBeforeClose event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void adxProjectAppEvents_ProjectBeforeClose(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
            // The event fires before the project closes, so a count of 1 means the last project is
            // going away and the buttons are reset to the no-document state. With more than one
            // project open, nothing changes until the next window activation.
            if ( MSProjectApp.Projects.Count == 1) {
                refreshIcons(null);
            }
        }
        
        /// <summary>
        /// userAndPasswordDefined
        /// </summary>
        private void userAndPasswordDefined()
        {
            // Reads the stored settings fresh. An empty user or password opens the configuration
            // form; because the comparison is with String.Empty, a null value does not count as
            // empty.
            configXML.ReadConfig();
            // First use ?
            if (configXML.getUser() == String.Empty || configXML.getPassword() == String.Empty) {
                Logger.Instance.info("QuasaTo[Office Project] First use: true.");
                quasaToAddIn.showConfigurationForm();
            } else {
                Logger.Instance.info("QuasaTo[Office Project] First use: false.");
            }
        }
        
        /// <summary>
        /// AddinStartupComplete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            Logger.Instance.info("AddinModule (AddinModule_AddinStartupComplete): run userAndPasswordDefined()");
            // Captions are refreshed from the dictionary built during initialization before any
            // configuration form can appear on first use.
            refresh();
            userAndPasswordDefined();
        }
        
        
    }
}
