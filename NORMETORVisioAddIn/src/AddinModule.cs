/*
 * Hosts the QuasaTo commands inside Visio. At startup it finds the Documents folder from the
 * registry, sets up logging, builds the web-service client and a translation dictionary (from a
 * file, then an embedded resource, then an empty one), and labels and images a command bar and a
 * ribbon tab. Each click is logged, checked against commandBarOption and handed to quasaToAddIn
 * with the active drawing or the whole document collection. Window-opened, window-activated and
 * before-close events call refreshIcons, which asks the tracked-document list whether the active
 * file is tracked and sets commandBarOption, the button images and the ribbon Enabled states. The
 * public statics are shared state, and instance is published only at the end of AddinInitialize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Microsoft.Win32;
using Microsoft.Office.Interop.Visio;
using System.Diagnostics;
using com.quasato.util;
using com.quasato.sdk4csharp;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Application = System.Windows.Forms.Application;
using Color = System.Drawing.Color;
using Path = System.IO.Path;

namespace NORMETORVisioAddIn
{
	/// <summary>
	///   Add-in Express Add-in Module
	/// </summary>		
	[GuidAttribute("5341581F-5034-439B-817E-9D78B5DC91F1"), ProgId("NORMETORVisioAddIn.AddinModule")]
	public class AddinModule : ADXAddinModule
	{
        /// <summary>
        /// Read once when the class loads; the Personal value under it gives the Documents folder
        /// path.
        /// </summary>
        public static RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\");
        /// <summary>
        /// Joined to the Documents path in AddinInitialize to give tmpPath.
        /// </summary>
        public static string DEFAULT_FOLDER_NAME = "QuasaTo";
        /// <summary>
        /// Set in AddinInitialize; it stays null if the registry value is missing, because
        /// Path.Combine then throws and the catch there runs instead.
        /// </summary>
        public static string tmpPath;
        /// <summary>
        /// A value name under myDocumentskey, not a key of its own; it is read for the Documents
        /// path and also passed to every ConfigXML built in this module.
        /// </summary>
        public static string REGISTRY_KEY = "Personal";
        /// <summary>
        /// Passed to every ConfigXML constructor here, so each copy of the settings is read with
        /// the same version string.
        /// </summary>
        public static string NORMETOR_VERSION = "6.4";
        /// <summary>
        /// Built from the same key and value name as the local ConfigXML objects in the
        /// configuration handlers, so they all read the same settings.
        /// </summary>
        public static ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
        /// <summary>
        /// Handed to quasaToAddIn at construction and again on each dictionary reload; refreshIcons
        /// reads the list back through quasaToAddIn.getDocXML rather than through this field.
        /// </summary>
        public static DocumentXML docXML = new DocumentXML();
        /// <summary>
        /// Language files are read in this encoding, so captions outside that code page cannot be
        /// used.
        /// </summary>
        public static Encoding iso_8859_1 = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Null until AddinInitialize sets it; after that it is never null, because of the empty
        /// fallback there, and loadDictionary replaces it whole only when the new file loads.
        /// </summary>
        private DictionaryHelper dictionary;
        /// <summary>
        /// Created once in AddinInitialize; every click handler and refreshIcons call through it,
        /// so none of them may run before that point.
        /// </summary>
        private QuasaToAddIn quasaToAddIn;
        /// <summary>
        /// Holds the state refreshIcons last derived; the click handlers read it to decide whether
        /// to act.
        /// </summary>
        private CommandBarOption commandBarOption;

        /// <summary>
        /// Supplies the ImageList for every command bar button and for all ribbon buttons except
        /// rbHelp, which keeps imageList1.
        /// </summary>
        private ImageToolBar imageToolBar;
        /// <summary>
        /// Only its ImageSize is set at startup; no button in this module is given its list.
        /// </summary>
        private ImageLargeToolbar imageLargeToolBar;
        /// <summary>
        /// Stays null if reading the version or the factory call in AddinInitialize throws.
        /// </summary>
        public static NORMETORWebservice normetorWebservice;
        public static AddinModule instance;
        /// <summary>
        /// Example: a base directory of C:\a\bin\ gives C:\a\bin, without the trailing separator,
        /// which is why the language file names built later start with their own backslash.
        /// </summary>
        public static string appPath;

        /// <summary>
        /// Visual styles are turned on before the components are created so the forms they open
        /// pick them up.
        /// </summary>
        public AddinModule()
		{
            Application.EnableVisualStyles();
			// Creates the toolbar, ribbon and event components and wires all handlers; most
			// captions, image lists and images set there are replaced in AddinInitialize.
			InitializeComponent();		
		}

        public static AddinModule getInstance()
        {
            // Returns null while AddinInitialize is still running or if it never finished.
            return instance;
        }
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container if InitializeComponent has not yet done so, so Add-in Express
            // always receives a non-null container.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }		

		[System.Runtime.InteropServices.ComRegisterFunction()]
		public static void AddinRegister(Type t)
		{
			// Hands COM registration of this type to Add-in Express.
			ADXAddinModule.ADXRegister(t);
		}

		[System.Runtime.InteropServices.ComUnregisterFunction()]
		public static void AddinUnregister(Type t)
		{
			// Hands COM unregistration of this type to Add-in Express.
			ADXAddinModule.ADXUnregister(t);
		}		

		public override void UninstallControls()
		{
			base.UninstallControls();
		}

        /// <summary>
        /// Hides the base property and returns null if the running module is not an AddinModule.
        /// </summary>
        new public static AddinModule CurrentInstance
		{
            get { return ADXAddinModule.CurrentInstance as AddinModule; }
		}

		public IVApplication VisioApp
		{
			// Null when the host is not Visio, because the as cast yields null instead of
			// throwing.
			get { return (this.HostApplication as IVApplication); }
		}

        /// <summary>
        /// The form saves the settings; a new ConfigXML is then read and all toolbar buttons are
        /// enabled, whichever document is active.
        /// </summary>
        private void cbbConfigure_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press configuration button");
            quasaToAddIn.showConfigurationForm();
            // This local ConfigXML hides the static one of the same name, so the static settings
            // are not reread by this handler.
            ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            configXML.ReadConfig();
            // Turns the four toolbar commands on regardless of commandBarOption; the click
            // handlers still check the option before acting.
            enabledButtons();
        }

        /// <summary>
        /// The option check guards against a toolbar button that looks disabled but still receives
        /// clicks.
        /// </summary>
        private void cbbAdd_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press add button");
            if (commandBarOption.isAdd())
            {
                // The active drawing is read from VisioApp at the moment of the click.
                quasaToAddIn.showTreeForm(VisioApp.ActiveDocument);
            }
        }
        /// <summary>
        /// Receives the whole document collection, not just the active drawing.
        /// </summary>
        private void cbbEdit_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press edit button");
            if (commandBarOption.isEdit())
            {
                quasaToAddIn.showExplorerForm(VisioApp.Documents);
            }
        }

        private void cbbCheckIn_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press checkin button");
            if (commandBarOption.isCheckin())
            {
                quasaToAddIn.checkin(VisioApp.ActiveDocument);
            }
        }
        private void cbbCancel_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press cancel button");
            if (commandBarOption.isCancelCheckin())
            {
                // The same option guard as the other commands; the active drawing is passed just
                // as for check-in.
                quasaToAddIn.cancelCheckout(VisioApp.ActiveDocument);
            }
        }

        private void cbbHelp_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press help button");
            // Opens the help page through the shell's default handler; there is no option check,
            // so Help works with or without a document.
            Process.Start("https://docs.vendor.example/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// Same steps as the toolbar Configure button, but enabledButtons changes only the toolbar
        /// buttons, so the ribbon buttons keep their state.
        /// </summary>
        private void rbconfigure_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press configuration button");
            quasaToAddIn.showConfigurationForm();
            ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            configXML.ReadConfig();
            enabledButtons();
        }

        private void rbAdd_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press add button");
            // The ribbon button is already disabled by refreshIcons when Add does not apply, so
            // this check is a second guard.
            if (commandBarOption.isAdd())
            {
                quasaToAddIn.showTreeForm(VisioApp.ActiveDocument);
            }
        }
        private void rbEdit_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press edit button");
            if (commandBarOption.isEdit())
            {
                quasaToAddIn.showExplorerForm(VisioApp.Documents);
            }
        }

        private void rbCheckIn_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press checkin button");
            if (commandBarOption.isCheckin())
            {
                quasaToAddIn.checkin(VisioApp.ActiveDocument);
            }
        }
        private void rbCancel_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press cancel button");
            if (commandBarOption.isCancelCheckin())
            {
                quasaToAddIn.cancelCheckout(VisioApp.ActiveDocument);
            }
        }

        private void rbHelp_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Visio] User action: press help button");
            // Same action as the toolbar Help button.
            Process.Start("https://docs.vendor.example/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// Turns off the four document commands on the toolbar; Configure and Help are left as they
        /// are.
        /// </summary>
        private void disabledButtons()
        {
            cbbAdd.Enabled = false;
            cbbCheckIn.Enabled = false;
            cbbCancel.Enabled = false;
            cbbEdit.Enabled = false;
        }

        /// <summary>
        /// Turns the four document commands back on; Configure and Help are not touched here or in
        /// disabledButtons.
        /// </summary>
        private void enabledButtons()
        {
            cbbAdd.Enabled = true;
            cbbCheckIn.Enabled = true;
            cbbCancel.Enabled = true;
            cbbEdit.Enabled = true;
        }

        /// <summary>
        /// Also wired to WindowOpened. hostObj is null when no window is left, which turns the
        /// commands off for the empty editor.
        /// </summary>
        private void adxVisioEvents_WindowActivated(object sender, object hostObj)
        {
            try
            {
                if (hostObj != null)
                {
                    // Uses the active document, not hostObj, to find the file name; a failure here
                    // is shown to the user rather than thrown back into the host.
                    refreshIcons(VisioApp.ActiveDocument.FullName);
                }
                else
                {
                    refreshIcons(null);
                }
            }
            catch (Exception ex)
            {
                // The text names the handler and carries the stack trace, so a report copied from
                // the dialog points at the failure.
                String errorMessage = "NORMETORVisioAddIn - (Application_WindowActivated)\n"
                   + ex.Message + "\n\n" + ex.StackTrace;
                MessageBox.Show(errorMessage, "Error",
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);

            }

        }
        /// <summary>
        /// Derives which commands apply to the given file and sets the toolbar and ribbon together
        /// so both always show the same state. Null means no document is in focus; then only Edit
        /// stays available. Each button takes image N when available and N + 4 when not, e.g. Add
        /// uses 1 or 5 and Cancel uses 4 or 8, so the strip must keep that order.
        /// </summary>
        private void refreshIcons(string localFileName)
        {
            try
            {
                // Needs quasaToAddIn to exist; at startup refreshIcons is first called only after
                // it is constructed.
                DocumentXML docXML = quasaToAddIn.getDocXML();
                // Reloads the tracked-document list before the lookup, so a file checked out or in
                // since the last call is classified correctly.
                docXML.refresh();

                // Both a file name and at least one open document are required; otherwise the
                // no-document branch below applies.
                if (localFileName != null && VisioApp.Documents.Count > 0)
                {
                    // A tracked file can only be checked in or have its checkout cancelled; it
                    // cannot be added again or opened for edit from here.
                    if (docXML.isQuasaToDocument(localFileName))
                    {
                        commandBarOption.setAdd(false);
                        commandBarOption.setEdit(false);
                        commandBarOption.setCheckin(true);
                        commandBarOption.setCancelCheckin(true);
                    }
                    else
                    {
                        // An untracked file can be added or opened for edit but has nothing to
                        // check in.
                        commandBarOption.setAdd(true);
                        commandBarOption.setEdit(true);
                        commandBarOption.setCheckin(false);
                        commandBarOption.setCancelCheckin(false);
                    }
                }
                else
                {
                    // Trace for null: Add 5, Edit 2, Check in 7, Cancel 8, and of the four ribbon
                    // buttons only rbEdit is enabled.
                    commandBarOption.setAdd(false);
                    commandBarOption.setEdit(true);
                    commandBarOption.setCheckin(false);
                    commandBarOption.setCancelCheckin(false);
                }

                // Only the ribbon buttons get Enabled here; the toolbar buttons change only their
                // image and stay clickable, so each click handler checks commandBarOption again
                // before acting.
                if (commandBarOption.isAdd())
                {
                    cbbAdd.Image = 1;
                    rbAdd.Image = 1;
                    rbAdd.Enabled = true;
                }
                else
                {
                    cbbAdd.Image = 5;
                    rbAdd.Image = 5;
                    rbAdd.Enabled = false;
                }

                // Edit is on for an untracked file and for no file, and off only for a tracked
                // one.
                if (commandBarOption.isEdit())
                {
                    cbbEdit.Image = 2;
                    rbEdit.Image = 2;
                    rbEdit.Enabled = true;
                }
                else
                {
                    cbbEdit.Image = 6;
                    rbEdit.Image = 6;
                    rbEdit.Enabled = false;
                }

                // Check in and Cancel always share one state: both on for a tracked file, both off
                // otherwise.
                if (commandBarOption.isCheckin())
                {
                    cbbCheckIn.Image = 3;
                    rbCheckIn.Image = 3;
                    rbCheckIn.Enabled = true;
                }
                else
                {
                    cbbCheckIn.Image = 7;
                    rbCheckIn.Image = 7;
                    rbCheckIn.Enabled = false;
                }

                if (commandBarOption.isCancelCheckin())
                {
                    cbbCancel.Image = 4;
                    rbCancel.Image = 4;
                    rbCancel.Enabled = true;
                }
                else
                {
                    cbbCancel.Image = 8;
                    rbCancel.Image = 8;
                    rbCancel.Enabled = false;
                }
            }
            catch (System.Runtime.InteropServices.COMException )
            {
            }
            catch (Exception ex)
            {
                // COM errors are swallowed by the catch above, leaving the buttons as far as they
                // were set; any other error is rethrown here, and only the window-activated
                // handler turns it into a message box.
                throw ex;
            }

        }

        /// <summary>
        /// Rereads the settings and swaps in the dictionary for the chosen language. A missing file
        /// is only logged, and the old dictionary is still passed to the forms.
        /// </summary>
        public void loadDictionary()
        {
            try
            {
                // Load language properties dictionary.
                AddinModule.configXML.ReadConfig();
                // Unlike startup, this path has no fallback to the embedded resource when the file
                // is missing.
                string path = AddinModule.appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                this.dictionary = new DictionaryHelper(path, AddinModule.iso_8859_1);

                // Set dictionary to GUI controls.
                this.quasaToAddIn.refresh(this.dictionary, configXML, docXML);

            }
            catch (Exception e)
            {
                // Reached also when reading the settings fails, in which case the dictionary and
                // the forms are left unchanged.
                Logger.Instance.error("Error loading file system dictionary", e);
            }
        }

        /// <summary>
        /// Uses the dictionary field, so loadDictionary must run first for a language change to
        /// show. The ribbon tab caption is not updated here.
        /// </summary>
        public void refresh()
        {

            // Ribbon Buttons
            cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
            cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
            cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
            // These keys are spelled cheking, so the properties files must use that same spelling
            // for the check-in captions to translate.
            cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
            cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
            cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");

            // Ribbon captions use their own button keys, separate from the commandBar ones, so the
            // two bars can be labelled differently.
            rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
            rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
            rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
            rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
            rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
            rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");
        }

        /// <summary>
        /// Startup order matters: the log folder must exist before logging, appPath must be set
        /// before the dictionary path is built, and the dictionary must be set up before any
        /// caption is read.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {

            try
            {
                // The Documents folder comes from the per-user shell folders key; QuasaTo under it
                // holds the log and working files.
                tmpPath = Path.Combine((string)AddinModule.myDocumentskey.GetValue(AddinModule.REGISTRY_KEY), AddinModule.DEFAULT_FOLDER_NAME);

                // Ensures the log folder exists before the logger is pointed at it.
                if (!Directory.Exists(tmpPath))
                {
                    Directory.CreateDirectory(tmpPath);
                }

                // Log settings are applied before the first info line, so that line lands in
                // tmpPath under the VisioAddin name.
                Logger.Instance.changeLogPath(tmpPath);
                Logger.Instance.changeLogName("VisioAddin");
                Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                // From here on, logged errors are also shown in a message box unless switched off
                // around a call, as done below.
                Logger.Instance.enableMessageBox(true);
                Logger.Instance.info("Starting QuasaTo for Office Visio...");
                // Must be set before the dictionary path below is built, or that path would begin
                // with an empty folder.
                AddinModule.appPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);

                Logger.Instance.info("User Shell Folder= " + AddinModule.myDocumentskey.Name);
                Logger.Instance.info("RegistryKey= " + AddinModule.REGISTRY_KEY);
                Logger.Instance.info("Path= " + tmpPath);
            }
            catch (Exception)
            {
                // Exit is requested if the folder or log cannot be set up, but the steps below
                // still run in this call.
                Application.Exit();
            }
            
            // A client that cannot be built (no server, or no user configured yet) is only logged,
            // as in the other add-ins, so that the add-in starts and Configure can set it up.
            try
            {
                // int.Parse throws on an empty or non-numeric stored version, which skips the
                // factory call below and leaves normetorWebservice null.
                int version = int.Parse(AddinModule.configXML.getVersion());
                // Created from the settings read at startup; an accepted configuration rebuilds it.
                AddinModule.normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(),
                    configXML.getUser(), configXML.getPassword());
            }
            catch (Exception ex)
            {
                // The message box is switched off only for this one error, so a missing server
                // does not interrupt startup, then switched back on.
                Logger.Instance.enableMessageBox(false);
                Logger.Instance.error(ex.Message);
                Logger.Instance.enableMessageBox(true);
            }

            // Loading properties file.
            try
            {
                // Example: appPath C:\a\bin with language en gives
                // C:\a\bin\NORMETORAddin-en.properties.
                string path = appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                Logger.Instance.info("Load dictionary =" + path);
                this.dictionary = new DictionaryHelper(path, iso_8859_1);
            }
            catch (Exception ex)
            {
                // A missing or unreadable file leaves dictionary null, which sends control to the
                // resource fallback below.
                Logger.Instance.error("Error loading file system dictionary", ex);
            }

            // Loading resources
            if (dictionary == null || dictionary.isEmpty())
            {
                try
                {
                    // The embedded copy must carry this exact name: the default namespace, the
                    // resources folder and the same file name as on disk.
                    string resource = "NORMETORVisioAddIn.resources.NORMETORAddin-" + configXML.getLanguage() + ".properties";
                    Logger.Instance.info("Load dictionary from resources =" + resource);
                    using (Stream stream = System.Reflection.Assembly.GetExecutingAssembly().
                        GetManifestResourceStream(resource))
                    {
                        // GetManifestResourceStream returns null for an unknown name; any
                        // exception from building the dictionary is logged below.
                        dictionary = new DictionaryHelper(stream, iso_8859_1);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.error("Error loading resource dictionary", ex);
                }

            }

            // The last case. No translation :D
            if (dictionary == null)
            {
                // Guarantees every getTranslation call below has an object to call, even with no
                // translations loaded.
                dictionary = new DictionaryHelper();
            }

            // Built after the dictionary is final, so the forms start with the same translations
            // as the captions.
            quasaToAddIn = new QuasaToAddIn( dictionary,configXML,docXML);

            // Starts with default options; refreshIcons(null) below sets them before any click can
            // arrive.
            commandBarOption = new CommandBarOption();

            imageToolBar = new ImageToolBar();
            imageLargeToolBar = new ImageLargeToolbar();

            // Set the initial caption from dictionary
            cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
            cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
            cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
            cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
            cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
            cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");


            //Image List
            cbbConfigure.ImageList = imageToolBar.get();
            // Each button gets the list from its own get call; the image indexes set below are the
            // enabled images, and refreshIcons swaps the four commands to their +4 disabled ones.
            cbbAdd.ImageList = imageToolBar.get();
            cbbEdit.ImageList = imageToolBar.get();
            cbbCheckIn.ImageList = imageToolBar.get();
            cbbCancel.ImageList = imageToolBar.get();
            cbbHelp.ImageList = imageToolBar.get();

            // Set initial properties
            cbbConfigure.Image = 0;
            cbbAdd.Image = 1;
            cbbEdit.Image = 2;
            cbbCheckIn.Image = 3;
            cbbCancel.Image = 4;
            cbbHelp.Image = 9;
            // Command images use black as the transparent colour while Configure and Help use
            // light gray, matching the ribbon buttons set below.
            cbbAdd.ImageTransparentColor = Color.Black;
            cbbEdit.ImageTransparentColor = Color.Black;
            cbbCheckIn.ImageTransparentColor = Color.Black;
            cbbCancel.ImageTransparentColor = Color.Black;
            cbbConfigure.ImageTransparentColor = Color.LightGray;            
            cbbHelp.ImageTransparentColor = Color.LightGray;


            // Rbbonbar
            rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
            rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
            rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
            rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
            rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
            rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");

            // rbHelp is left on imageList1 from InitializeComponent, where index 6 is keyed
            // help.gif.
            rbconfigure.ImageList = imageToolBar.get();
            rbAdd.ImageList = imageToolBar.get();
            rbEdit.ImageList = imageToolBar.get();
            rbCheckIn.ImageList = imageToolBar.get();
            rbCancel.ImageList = imageToolBar.get();

            // LargeImageList
            imageLargeToolBar.get().ImageSize = new System.Drawing.Size(32, 32);

            // Set initial properties
            rbconfigure.Image = 0;
            // The same enabled indexes as the toolbar; until refreshIcons runs, rbAdd, rbEdit,
            // rbCheckIn and rbCancel keep the disabled state set by the designer.
            rbAdd.Image = 1;
            rbEdit.Image = 2;
            rbCheckIn.Image = 3;
            rbCancel.Image = 4;
            rbconfigure.ImageTransparentColor = Color.LightGray;
            rbAdd.ImageTransparentColor = Color.Black;
            rbEdit.ImageTransparentColor = Color.Black;
            rbCheckIn.ImageTransparentColor = Color.Black;
            rbCancel.ImageTransparentColor = Color.Black;
            rbHelp.ImageTransparentColor = Color.LightGray;

            // Ribbon TAB
            String tabCaption = dictionary.getTranslation("addins.main.tab.caption");

            // A missing translation comes back as empty or as the key itself, and both fall back
            // to the fixed tab name.
            if (tabCaption != null && !tabCaption.Equals(string.Empty) && !tabCaption.Equals("addins.main.tab.caption"))
            {
                ribbonTabNORMETOR.Caption = tabCaption;
            }
            else
            {
                ribbonTabNORMETOR.Caption = "QuasaTo";
            }

            // Starts in the no-document state; the first WindowOpened or WindowActivated event
            // then classifies the real drawing.
            refreshIcons(null);

            // All toolbar buttons start enabled; refreshIcons sets only their images.
            enabledButtons();
            // Set last, so getInstance returns null until initialisation has finished.
            instance = this;
        }

        /// <summary>
        /// Fires before the close completes, so a count of 1 means the closing document is the last
        /// one and no window event will follow to reset the buttons.
        /// </summary>
        private void adxVisioEvents_BeforeDocumentClose(object sender, object hostObj)
        {
            if (VisioApp.Documents.Count == 1)
            {
                // Resets both bars to the no-document state, the same as a null window in the
                // activation handler.
                refreshIcons(null);
            }
        }

        /// <summary>
        /// With no user or password saved, the configuration form opens once at startup so the
        /// first connection can be set up.
        /// </summary>
        private void userAndPasswordDefined()
        {
            // Rereads the static settings, so values saved after startup are the ones checked.
            configXML.ReadConfig();

            // Only an empty string opens the form; a null from either getter is not equal to
            // string.Empty and counts as configured.
            if (configXML.getUser() == string.Empty
                || configXML.getPassword() == string.Empty)
            {
                Logger.Instance.info("QuasaTo[Office Visio] First use: true.");
                quasaToAddIn.showConfigurationForm();
            }
            else
            {
                Logger.Instance.info("QuasaTo[Office Visio] First use: false.");
            }
        }

        /// <summary>
        /// Captions are applied again before the first-use check, so the form opens over a labelled
        /// toolbar.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // Logged before the captions are reapplied, so the log shows the first-use check
            // began.
            Logger.Instance.info("AddinModule (AddinModule_AddinStartupComplete): run userAndPasswordDefined()");

            this.refresh();
            this.userAndPasswordDefined();   

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Frees the designer-created components, which include the toolbar, the ribbon and
                // the event objects.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Add-in Express automatic code

		// Required by Add-in Express - do not modify
		// the methods within this region

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Used by ribbonGroup and rbHelp; indexes into it follow the key names set in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Shown only in Visio, per SupportedApps; holds the six toolbar buttons in display order.
        /// </summary>
        private AddinExpress.MSO.ADXCommandBar commandBarNORMETOR;
        private AddinExpress.MSO.ADXRibbonTab ribbonTabNORMETOR;
        /// <summary>
        /// Source of the window-opened, window-activated and before-close events that drive
        /// refreshIcons.
        /// </summary>
        private AddinExpress.MSO.ADXVisioAppEvents adxVisioEvents;
        private AddinExpress.MSO.ADXCommandBarButton cbbConfigure;
        private AddinExpress.MSO.ADXCommandBarButton cbbAdd;
        private AddinExpress.MSO.ADXCommandBarButton cbbEdit;
        private AddinExpress.MSO.ADXCommandBarButton cbbCheckIn;
        private AddinExpress.MSO.ADXCommandBarButton cbbCancel;
        private AddinExpress.MSO.ADXCommandBarButton cbbHelp;
        /// <summary>
        /// Group on the drawing ribbon tab that holds the six ribbon buttons in display order.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonGroup ribbonGroup;
        private AddinExpress.MSO.ADXRibbonButtonGroup adxRibbonButtonGroup1;
        private AddinExpress.MSO.ADXRibbonButton rbconfigure;
        private AddinExpress.MSO.ADXRibbonButton rbAdd;
        private AddinExpress.MSO.ADXRibbonButton rbEdit;
        private AddinExpress.MSO.ADXRibbonButton rbCheckIn;
        private AddinExpress.MSO.ADXRibbonButton rbCancel;
        private AddinExpress.MSO.ADXRibbonButton rbHelp;



		/// <summary>
		/// Designer code: creates every control, sets tags, placeholder captions and images, and
		/// wires the click, window and startup handlers; several of these values are overwritten in
		/// AddinInitialize.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.commandBarNORMETOR = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.cbbConfigure = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbAdd = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbEdit = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbCheckIn = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbCancel = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbHelp = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.ribbonTabNORMETOR = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.ribbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonGroup1 = new AddinExpress.MSO.ADXRibbonButtonGroup(this.components);
            this.rbconfigure = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbAdd = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbEdit = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCheckIn = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCancel = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbHelp = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxVisioEvents = new AddinExpress.MSO.ADXVisioAppEvents(this.components);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "quasato.gif");
            this.imageList1.Images.SetKeyName(1, "add_document.gif");
            this.imageList1.Images.SetKeyName(2, "cancel_checkout.gif");
            this.imageList1.Images.SetKeyName(3, "checkin.gif");
            this.imageList1.Images.SetKeyName(4, "checkout.gif");
            this.imageList1.Images.SetKeyName(5, "edit.gif");
            this.imageList1.Images.SetKeyName(6, "help.gif");
            this.imageList1.Images.SetKeyName(7, "logo.gif");
            // 
            // commandBarNORMETOR
            // 
            this.commandBarNORMETOR.CommandBarName = "commandBarNORMETOR";
            this.commandBarNORMETOR.CommandBarTag = "5b8108ba-ccbc-4809-a768-2a2273e9dfca";
            this.commandBarNORMETOR.Controls.Add(this.cbbConfigure);
            this.commandBarNORMETOR.Controls.Add(this.cbbAdd);
            this.commandBarNORMETOR.Controls.Add(this.cbbEdit);
            this.commandBarNORMETOR.Controls.Add(this.cbbCheckIn);
            this.commandBarNORMETOR.Controls.Add(this.cbbCancel);
            this.commandBarNORMETOR.Controls.Add(this.cbbHelp);
            this.commandBarNORMETOR.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(AddinExpress.MSO.ADXOfficeHostApp.ohaVisio));
            this.commandBarNORMETOR.UpdateCounter = 7;
            // 
            // cbbConfigure
            // 
            this.cbbConfigure.Caption = "cbbConfigure";
            this.cbbConfigure.ControlTag = "bf6872d9-f046-490c-93f6-c7ad030c0231";
            this.cbbConfigure.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbConfigure.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbConfigure.UpdateCounter = 5;
            this.cbbConfigure.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbConfigure_Click);
            // 
            // cbbAdd
            // 
            this.cbbAdd.Caption = "cbbAdd";
            this.cbbAdd.ControlTag = "a92e6436-f72c-43ce-8872-30eef966a8a7";
            this.cbbAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbAdd.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbAdd.UpdateCounter = 5;
            this.cbbAdd.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbAdd_Click);
            // 
            // cbbEdit
            // 
            this.cbbEdit.Caption = "cbbEdit";
            this.cbbEdit.ControlTag = "a3f2f115-3cdb-4bc2-87e7-b62b16ed4062";
            this.cbbEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbEdit.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbEdit.UpdateCounter = 7;
            this.cbbEdit.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbEdit_Click);
            // 
            // cbbCheckIn
            // 
            this.cbbCheckIn.Caption = "cbbCheckIn";
            this.cbbCheckIn.ControlTag = "e53dc3fa-c24b-4631-bd3e-9be84bea5620";
            this.cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCheckIn.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCheckIn.UpdateCounter = 5;
            this.cbbCheckIn.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCheckIn_Click);
            // 
            // cbbCancel
            // 
            this.cbbCancel.Caption = "cbbCancel";
            this.cbbCancel.ControlTag = "d8a6104a-0775-4495-82e2-e712d9ce737d";
            this.cbbCancel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCancel.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCancel.UpdateCounter = 5;
            this.cbbCancel.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCancel_Click);
            // 
            // cbbHelp
            // 
            this.cbbHelp.Caption = "cbbHelp";
            this.cbbHelp.ControlTag = "be7d2aa2-1564-4054-bc90-d8be4f7c5586";
            this.cbbHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbHelp.UpdateCounter = 6;
            this.cbbHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbHelp_Click);
            // 
            // ribbonTabNORMETOR
            // 
            this.ribbonTabNORMETOR.Caption = "QuasaTo";
            this.ribbonTabNORMETOR.Controls.Add(this.ribbonGroup);
            this.ribbonTabNORMETOR.Id = "adxRibbonTab_67c97e7c73f14a08a8e2dc36f9cffa82";
            this.ribbonTabNORMETOR.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            // 
            // ribbonGroup
            // 
            this.ribbonGroup.Caption = "QuasaTo";
            this.ribbonGroup.Controls.Add(this.adxRibbonButtonGroup1);
            this.ribbonGroup.Controls.Add(this.rbconfigure);
            this.ribbonGroup.Controls.Add(this.rbAdd);
            this.ribbonGroup.Controls.Add(this.rbEdit);
            this.ribbonGroup.Controls.Add(this.rbCheckIn);
            this.ribbonGroup.Controls.Add(this.rbCancel);
            this.ribbonGroup.Controls.Add(this.rbHelp);
            this.ribbonGroup.Id = "adxRibbonGroup_0081c1ace6a848da82285c1ae4a6abb3";
            this.ribbonGroup.Image = 0;
            this.ribbonGroup.ImageList = this.imageList1;
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            // 
            // adxRibbonButtonGroup1
            // 
            this.adxRibbonButtonGroup1.Id = "adxRibbonButtonGroup_d3334fd041c04d8296e66aa30a17a9b6";
            this.adxRibbonButtonGroup1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            // 
            // rbconfigure
            // 
            this.rbconfigure.Caption = "rbconfigure";
            this.rbconfigure.Id = "adxRibbonButton_2649bd6c552b4ce7aafb4a93fa646367";
            this.rbconfigure.Image = 0;
            this.rbconfigure.ImageList = this.imageList1;
            this.rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbconfigure.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            this.rbconfigure.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbconfigure_OnClick);
            // 
            // rbAdd
            // 
            this.rbAdd.Caption = "rbAdd";
            this.rbAdd.Enabled = false;
            this.rbAdd.Id = "adxRibbonButton_cad46c47c0f441da857f5ea01e71389d";
            this.rbAdd.Image = 1;
            this.rbAdd.ImageList = this.imageList1;
            this.rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbAdd.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            this.rbAdd.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbAdd_OnClick);
            // 
            // rbEdit
            // 
            this.rbEdit.Caption = "rbEdit";
            this.rbEdit.Enabled = false;
            this.rbEdit.Id = "adxRibbonButton_3c6dbcc286a54fa1b09f1ec4cc766bfd";
            this.rbEdit.Image = 4;
            this.rbEdit.ImageList = this.imageList1;
            this.rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbEdit.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            this.rbEdit.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbEdit_OnClick);
            // 
            // rbCheckIn
            // 
            this.rbCheckIn.Caption = "rbCheckIn";
            this.rbCheckIn.Enabled = false;
            this.rbCheckIn.Id = "adxRibbonButton_c4ecab8e7f0942b88c09abd6d3b36e9a";
            this.rbCheckIn.Image = 3;
            this.rbCheckIn.ImageList = this.imageList1;
            this.rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCheckIn.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            this.rbCheckIn.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCheckIn_OnClick);
            // 
            // rbCancel
            // 
            this.rbCancel.Caption = "rbCancel";
            this.rbCancel.Enabled = false;
            this.rbCancel.Id = "adxRibbonButton_98b5298aba6d49eebbe84fed49272415";
            this.rbCancel.Image = 2;
            this.rbCancel.ImageList = this.imageList1;
            this.rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCancel.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            this.rbCancel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCancel_OnClick);
            // 
            // rbHelp
            // 
            this.rbHelp.Caption = "rbHelp";
            this.rbHelp.Id = "adxRibbonButton_885f183a030c40d7ae028d3d96f50089";
            this.rbHelp.Image = 6;
            this.rbHelp.ImageList = this.imageList1;
            this.rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbHelp.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.adxrbVisioDrawing));
            this.rbHelp.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbHelp_OnClick);
            // 
            // adxVisioEvents
            // 
            this.adxVisioEvents.WindowOpened += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxVisioEvents_WindowActivated);
            this.adxVisioEvents.WindowActivated += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxVisioEvents_WindowActivated);
            this.adxVisioEvents.BeforeDocumentClose += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxVisioEvents_BeforeDocumentClose);
            // 
            // AddinModule
            // 
            this.AddinName = "NORMETORVisioAddIn";
            this.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(AddinExpress.MSO.ADXOfficeHostApp.ohaVisio));
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);

		}
        #endregion

    }
}
