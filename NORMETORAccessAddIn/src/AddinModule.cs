/*
 * Adds a command bar and a ribbon tab to Microsoft Access through an Add-in Express module and
 * routes their clicks to the QuasaToAddIn helper. AddinInitialize runs first: it creates a log
 * folder under My Documents, builds the web service client from the saved configuration, and loads
 * a translation dictionary from a file or an embedded resource. It then sets captions and images
 * on every button. AddinStartupComplete applies the captions again and opens the configuration
 * form when no user or password is stored. Opening a database shows the tab and bar and calls
 * refreshIcons, which uses the shared DocumentXML to decide which actions apply; closing the
 * database hides them. The static ConfigXML and DocumentXML objects are shared by this class and
 * QuasaToAddIn.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using AddinExpress.MSO;
using System.Reflection;

using System.Runtime.InteropServices;
using com.quasato.sdk4csharp;
using com.quasato.util;

using Microsoft.Office.Interop.Access;
using Microsoft.Win32;

namespace NORMETORAccessAddIn
{ 
	/// <summary>
	/// COM identity of the add-in. AddinRegister writes registry entries under this GUID and
	/// ProgId, so changing either one makes Office see a different add-in.
	/// </summary>
	[Guid("6407C768-F74B-4868-9B53-FE2E6DDE3DC5")]
	[ProgId("NORMETORAccessAddIn.AddinModule")]
	public class AddinModule : ADXAddinModule
	{
        /// <summary>
        /// Folder under My Documents that holds the log. AddinInitialize sets it, and it is null
        /// until that runs.
        /// </summary>
        public static String tmpPath;

        /// <summary>
        /// <para>Registry key (My Documents).</para>
        /// </summary>
        public static Microsoft.Win32.RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\");
        
        /// <summary>
        /// <para>Directory name in Mi Documentos.</para>
        /// </summary>
        public static String DEFAULT_FOLDER_NAME = "QuasaTo";

        /// <summary>
        /// <para>Registry key.</para>
        /// </summary>
        public static String REGISTRY_KEY = "Personal";
        
        /// <summary>
        /// <para>Version of QuasaTo.</para>
        /// </summary>
        public static String NORMETOR_VERSION = "6.4";

        /// <summary>
        /// <para>Object XML for load and save user.xml and config.xml</para>
        /// </summary>
        public static ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
        
        /// <summary>
        /// Static initializers run in the order they are written. configXML above works only
        /// because myDocumentskey, REGISTRY_KEY and NORMETOR_VERSION come before it. docXML is the
        /// single DocumentXML passed to QuasaToAddIn at startup and again in loadDictionary.
        /// </summary>
        public static DocumentXML docXML = new DocumentXML();

        /// <summary>
        /// Encoding used to read the .properties dictionaries, both from disk and from the embedded
        /// resource.
        /// </summary>
        public static Encoding iso_8859_1 = Encoding.GetEncoding("iso-8859-1");
        
        /// <summary>
        /// <para>DictionaryHelper QuasaTo</para>
        /// </summary>
        private DictionaryHelper dictionary;

        /// <summary>
        /// <para>Ayuda para secuenciar todo el programa del plugin MS-Office.</para>
        /// </summary>
        private QuasaToAddIn quasaToAddIn;

        /// <summary>
        /// <para>Configuración de las opciones de los botones en la Ribbon.</para>
        /// </summary>
        private CommandBarOption commandBarOption;
        
        /// <summary>
        /// <para>Colección de los Iconos para enseñar en los botones de la Ribbon.</para>
        /// </summary>
        private ImageToolBar imageToolBar;

        private ImageLargeToolbar imageLargeToolBar;

        /// <summary>
        /// <para>Servicios web de QuasaTo 6.0.</para>
        /// </summary>
        public static NORMETORWebservice normetorWebservice;
        
        /// <summary>
        /// <para>Instancia del plugin QuasaTo.</para>
        /// </summary>
        public static AddinModule instance;

        /// <summary>
        /// Add-in folder where the dictionary files are looked up. Path.GetDirectoryName on a base
        /// directory such as C:\AddIn\bin\ drops only the trailing separator, giving C:\AddIn\bin.
        /// </summary>
        public static String appPath;

        /// <summary>
        /// Holds the designer components, each of which receives it in its constructor. Dispose
        /// disposes it together with every component added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each command bar button cbb* has a ribbon twin rb* whose handler repeats the same steps.
        /// Captions, images and states must be kept in step across both sets in AddinInitialize,
        /// refresh and refreshIcons.
        /// </summary>
        private AddinExpress.MSO.ADXCommandBar commandBarNORMETOR;
        private AddinExpress.MSO.ADXAccessAppEvents adxAccessAppEvents;
        private System.Windows.Forms.ImageList imageList1;
        private AddinExpress.MSO.ADXRibbonTab ribbonTabNORMETOR;
        private AddinExpress.MSO.ADXRibbonGroup ribbonGroup;
        private AddinExpress.MSO.ADXRibbonButtonGroup adxRibbonButtonGroup1;
        private AddinExpress.MSO.ADXRibbonButton rbconfigure;
        private AddinExpress.MSO.ADXRibbonButton rbAdd;
        private AddinExpress.MSO.ADXRibbonButton rbEdit;
        private AddinExpress.MSO.ADXRibbonButton rbCheckIn;
        private AddinExpress.MSO.ADXRibbonButton rbCancel;
        private AddinExpress.MSO.ADXRibbonButton rbHelp;
        private AddinExpress.MSO.ADXCommandBarButton cbbConfigure;
        private AddinExpress.MSO.ADXCommandBarButton cbbAdd;
        private AddinExpress.MSO.ADXCommandBarButton cbbEdit;
        private AddinExpress.MSO.ADXCommandBarButton cbbCheckIn;
        private AddinExpress.MSO.ADXCommandBarButton cbbCancel;
        private AddinExpress.MSO.ADXCommandBarButton cbbHelp;

		/// <summary>
		/// Visual styles are enabled before the designer builds any controls, so that forms shown
		/// later by the add-in use themed drawing.
		/// </summary>
		public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            // Required designer variable initialization.
            InitializeComponent();            
        }

        /// <summary>
        /// Returns the instance stored at the end of AddinInitialize, so it is null until
        /// initialization has finished. CurrentInstance below asks the library instead.
        /// </summary>
        public static AddinModule getInstance() 
        {
            return AddinModule.instance;
        }
        
        /// <summary>
        /// Gives the library a component container, creating one on the first call if
        /// InitializeComponent has not already done so.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null) components = new System.ComponentModel.Container();
            return components;
        }
			
		/// <summary>
		/// Runs during COM registration of the assembly and lets the library write the entries
		/// Office needs to load the add-in for type t.
		/// </summary>
		[global::System.Runtime.InteropServices.ComRegisterFunction]
		public static void AddinRegister(Type t)
		{
			ADXAddinModule.ADXRegister(t);
		}
			
		[global::System.Runtime.InteropServices.ComUnregisterFunction]
		public static void AddinUnregister(Type t)
		{
			ADXAddinModule.ADXUnregister(t);
		}
			
		public override void UninstallControls()
		{
			base.UninstallControls();
		}
  		
		/// <summary>
		/// Casts the library's current module to this class; the result is null if that module is
		/// of another type.
		/// </summary>
		public static AddinModule CurrentInstance
		{
            get
            {
                return (ADXAddinModule.CurrentInstance as AddinModule);
            }
        }

        /// <summary>
        /// <para>Host instance of the Access application.</para>
        /// </summary>
        public Microsoft.Office.Interop.Access._Application AccessApp
        {
            get
            { 
                // Null when the host is not Access, because the as cast yields null instead of
                // throwing.
                return (HostApplication as Microsoft.Office.Interop.Access._Application); 
            }
        }

        /// <summary>
        /// <para>User presses the Configuration button in the tool bar.</para>
        /// </summary>
        /// <param name="sender">Object</param>
        private void cbbConfigure_Click(Object sender)
        {
            Logger.Instance.info("QuasaTo[Office Access] User action: press configuration button");
            
            quasaToAddIn.showConfigurationForm();
            ConfigXML configXML = new ConfigXML(myDocumentskey, AddinModule.REGISTRY_KEY, AddinModule.NORMETOR_VERSION);
            configXML.ReadConfig();
            
            // Switches the four command bar action buttons back on after the form closes, whatever
            // state refreshIcons left them in. The ribbon buttons are not touched.
            this.enabledButtons();
        }

        /// <summary>
        /// <para>User presses the Add button in the tool bar.</para>
        /// </summary>
        /// <param name="sender">Object</param>
        private void cbbAdd_Click(Object sender)
        {
            Logger.Instance.info("QuasaTo[Office Access] User action: press add button");
            
            // isAdd becomes true only through refreshIcons, for a connected project that
            // DocumentXML does not recognise. Before any database opens, the flag holds whatever
            // CommandBarOption starts with.
            if (commandBarOption.isAdd())
            {
                Logger.Instance.info("QuasaTo[Office Access] User action: " + dictionary.getTranslation("addins.message.save.elements"));
                
                DialogResult dr = MessageBox.Show(dictionary.getTranslation("addins.message.save.elements"), dictionary.getTranslation("addins.message.warning.title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                
                if (dr == DialogResult.Yes)
                {
                    Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): DialogResult= Yes");
                    // Only a Yes answer continues. The tree form receives the Access Application
                    // object taken from the host.
                    quasaToAddIn.showTreeForm(this.AccessApp.Application);
                }
            }
        }

        /// <summary>
        /// <para>User presses the Edit button in the tool bar.</para>
        /// </summary>
        /// <param name="sender">Object</param>
        private void cbbEdit_Click(Object sender)
        {
            
        }

        /// <summary>
        /// <para>User presses the Checkin button in the tool bar.</para>
        /// </summary>
        /// <param name="sender">Object</param>
        private void cbbCheckIn_Click(Object sender)
        {
            
        }

        /// <summary>
        /// <para>User presses the Cancel Checkin button in the tool bar.</para>
        /// </summary>
        /// <param name="sender">Object</param>
        private void cbbCancel_Click(Object sender)
        {
            
        }

        /// <summary>
        /// <para>User presses the help button in the tool bar.</para>
        /// </summary>
        /// <param name="sender">Object</param>
        private void cbbHelp_Click(Object sender)
        {
            Logger.Instance.info("QuasaTo[Office Access] User action: press help button");
            System.Diagnostics.Process.Start("https://docs.vendor.example/kcenter/view/microsoft-addin");
        }

        private void rbconfigure_OnClick(Object sender, IRibbonControl control, Boolean pressed)
        {
            Logger.Instance.info("QuasaTo[Office Access] User action: press configuration button");

            // Same steps as cbbConfigure_Click, reached from the ribbon button.
            quasaToAddIn.showConfigurationForm();
            ConfigXML configXML = new ConfigXML(myDocumentskey, AddinModule.REGISTRY_KEY, AddinModule.NORMETOR_VERSION);
            configXML.ReadConfig();

            this.enabledButtons();
        }

        private void rbAdd_OnClick(Object sender, IRibbonControl control, Boolean pressed)
        {
            Logger.Instance.info("QuasaTo[Office Access] User action: press add button");

            // Same flow as cbbAdd_Click; both handlers read the shared commandBarOption flag.
            if (commandBarOption.isAdd())
            {
                Logger.Instance.info("QuasaTo[Office Access] User action: " + dictionary.getTranslation("addins.message.save.elements"));

                DialogResult dr = MessageBox.Show(dictionary.getTranslation("addins.message.save.elements"), dictionary.getTranslation("addins.message.warning.title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == DialogResult.Yes)
                {
                    Logger.Instance.info("QuasaToAddIn(treeButtonAccepted): DialogResult= Yes");
                    quasaToAddIn.showTreeForm(this.AccessApp.Application);
                }
            }
        }

        private void rbEdit_OnClick(Object sender, IRibbonControl control, Boolean pressed)
        {

        }

        private void rbCheckIn_OnClick(Object sender, IRibbonControl control, Boolean pressed)
        {

        }

        private void rbCancel_OnClick(Object sender, IRibbonControl control, Boolean pressed)
        {

        }

        private void rbHelp_OnClick(Object sender, IRibbonControl control, Boolean pressed)
        {
            Logger.Instance.info("QuasaTo[Office Access] User action: press help button");
            System.Diagnostics.Process.Start("https://docs.vendor.example/kcenter/view/microsoft-addin");
        }

        private void disabledButtons() 
        {
            cbbAdd.Enabled = false;
            cbbCheckIn.Enabled = false;
            cbbCancel.Enabled = false;
            cbbEdit.Enabled = false;
        }

        private void enabledButtons() 
        {
            // Only the command bar buttons change here. The ribbon buttons get their Enabled state
            // solely from refreshIcons.
            cbbAdd.Enabled = true;
            cbbCheckIn.Enabled = true;
            cbbCancel.Enabled = true;
            cbbEdit.Enabled = true;
        }

        private void refreshIcons(String localFileName) 
        {
            try
            {
                DocumentXML docXML = quasaToAddIn.getDocXML();
                docXML.refresh();
                
                // A connected project whose file DocumentXML recognises gets Check in and Cancel.
                // A connected project it does not recognise gets Add and Edit. A null name or an
                // unconnected project gets only Edit. Example: a connected C:\db\a.accdb that
                // DocumentXML does not list sets Add and Edit true and the other two false. The &&
                // skips the IsConnected COM call when the name is null.
                if (localFileName != null && this.AccessApp.CurrentProject.IsConnected)
                {
                    if (docXML.isQuasaToDocument(localFileName))
                    {
                        commandBarOption.setAdd(false);
                        commandBarOption.setEdit(false);
                        commandBarOption.setCheckin(true);
                        commandBarOption.setCancelCheckin(true);
                    }
                    else
                    {
                        commandBarOption.setAdd(true);
                        commandBarOption.setEdit(true);
                        commandBarOption.setCheckin(false);
                        commandBarOption.setCancelCheckin(false);
                    }
                }
                else
                {
                    commandBarOption.setAdd(false);
                    commandBarOption.setEdit(true);
                    commandBarOption.setCheckin(false);
                    commandBarOption.setCancelCheckin(false);
                }

                // Each flag picks an image: an enabled action uses index 1 to 4, and the disabled
                // form uses the same index plus 4, so Add shows 1 or 5. Only the ribbon buttons
                // change Enabled here; the command bar buttons change their image alone.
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
            catch (COMException)
            {

            }
            catch (Exception) 
            {
                // Non-COM exceptions go on to the caller with their stack trace. A COMException
                // ends the method without a message, leaving whatever flags and images were
                // already set.
                throw;
            }
        }

        public void loadDictionary()
        {
            try
            {
                // Re-reads the configuration so the current language is used. For example,
                // language es gives appPath\NORMETORAddin-es.properties.
                configXML.ReadConfig();
                String path = appPath + @"\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                // Unlike AddinInitialize, there is no fallback to the embedded resource here. If
                // the constructor throws, dictionary keeps its previous value and QuasaToAddIn is
                // not refreshed.
                dictionary = new DictionaryHelper(path, iso_8859_1);

                // Captions are not changed by this method; call refresh afterwards to show the new
                // language.
                quasaToAddIn.refresh(dictionary, configXML, docXML);
            }
            catch (Exception e)
            {
                Logger.Instance.error("Error loading file system dictionary", e);
            }
        }

        public void refresh()
        {
            // Needs a non-null dictionary, which AddinInitialize guarantees by falling back to an
            // empty DictionaryHelper. Call it after loadDictionary to apply a new language.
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

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            try
            {
                // GetValue on the Personal value of User Shell Folders gives the My Documents
                // path, expanding variables such as %USERPROFILE% by default. DEFAULT_FOLDER_NAME
                // is appended, and the folder is created if it is absent.
                tmpPath = Path.Combine((String)myDocumentskey.GetValue(REGISTRY_KEY), DEFAULT_FOLDER_NAME);

                if (!Directory.Exists(tmpPath))
                {
                    Directory.CreateDirectory(tmpPath);
                }
                // Logging is pointed at that folder before anything else is logged. Message boxes
                // are turned on here and are turned off only around the web service error below.
                Logger.Instance.changeLogPath(tmpPath);
                Logger.Instance.changeLogName("AccessAddin");
                Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                Logger.Instance.enableMessageBox(true);
                Logger.Instance.info("Starting QuasaTo for Office Access...");
                appPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                Logger.Instance.info("User Shell Folder= " + myDocumentskey.Name);
                Logger.Instance.info("RegistryKey= " + AddinModule.REGISTRY_KEY);
                Logger.Instance.info("Path= " + tmpPath);
            }
            catch (Exception)
            {
                // Any failure in this block, such as a missing registry value making Path.Combine
                // throw, calls Application.Exit. The method itself still carries on with the steps
                // below.
                System.Windows.Forms.Application.Exit();
            }

            try
            {
                int version = int.Parse(configXML.getVersion());
                // Builds the web service client from the stored host, user and password. int.Parse
                // throws when the stored version is not a whole number, and then the client is not
                // created.
                normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
            }
            catch (Exception ex)
            {

                // Message boxes are off for this one entry, so a bad or missing configuration is
                // logged without a popup; they are turned back on right after.
                Logger.Instance.enableMessageBox(false);
                Logger.Instance.error(ex.Message);
                Logger.Instance.enableMessageBox(true);
            }
            
            try
            {
                String path = appPath + @"\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                Logger.Instance.info("Load dictionary =" + path);
                dictionary = new DictionaryHelper(path, iso_8859_1);
            }
            catch (System.Exception ex)
            {
                Logger.Instance.error("Error loading file system dictionary", ex);
            }

            // A missing dictionary file, or one with no entries, falls back to the copy embedded
            // in the assembly under the same file name.
            if (dictionary == null || dictionary.isEmpty())
            {
                try
                {
                    String resource = "NORMETORAccessAddIn.resources.NORMETORAddin-" + configXML.getLanguage() + ".properties";
                    Logger.Instance.info("Load dictionary from resources =" + resource);
                    // GetManifestResourceStream returns null when no resource has that name. The
                    // using block disposes the stream after the DictionaryHelper constructor
                    // returns.
                    using (Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
                    {
                        dictionary = new DictionaryHelper(stream, iso_8859_1);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.error("Error loading resource dictionary", ex);
                }

            }

            // The last resort is an empty DictionaryHelper, so every getTranslation call below has
            // an object to run on.
            if (dictionary == null)
            {
                dictionary = new DictionaryHelper();
            }

            // Helpers are created only after the dictionary is settled, because QuasaToAddIn takes
            // it in its constructor along with the shared configXML and docXML.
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

            cbbConfigure.ImageList = imageToolBar.get();
            cbbAdd.ImageList = imageToolBar.get();
            cbbEdit.ImageList = imageToolBar.get();
            cbbCheckIn.ImageList = imageToolBar.get();
            cbbCancel.ImageList = imageToolBar.get();
            cbbHelp.ImageList = imageToolBar.get();

            // These starting indices are the enabled images. refreshIcons later swaps 1 to 4 for 5
            // to 8 when an action does not apply.
            cbbConfigure.Image = 0;
            cbbAdd.Image = 1;
            cbbEdit.Image = 2;
            cbbCheckIn.Image = 3;
            cbbCancel.Image = 4;
            cbbHelp.Image = 9;
            cbbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            cbbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            cbbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            cbbConfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            cbbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;

            // ribbon
            rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
            rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
            rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
            rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
            rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
            rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");

            // rbHelp is not in this list, so it keeps the designer's imageList1 and its designer
            // image index 6.
            rbconfigure.ImageList = imageToolBar.get();
            rbAdd.ImageList = imageToolBar.get();
            rbEdit.ImageList = imageToolBar.get();
            rbCheckIn.ImageList = imageToolBar.get();
            rbCancel.ImageList = imageToolBar.get();

            imageLargeToolBar.get().ImageSize = new System.Drawing.Size(32, 32);

            rbconfigure.Image = 0;
            rbAdd.Image = 1;
            rbEdit.Image = 2;
            rbCheckIn.Image = 3;
            rbCancel.Image = 4;
            rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;

            String tabCaption = dictionary.getTranslation("addins.main.tab.caption");
            // A result equal to the key itself, or empty or null, counts as a missing translation.
            // In that case the tab keeps the fixed "QuasaTo" caption instead of showing the raw
            // key.
            if (tabCaption != null && !tabCaption.Equals(String.Empty) && !tabCaption.Equals("addins.main.tab.caption"))
            {
                this.ribbonTabNORMETOR.Caption = tabCaption;
            }
            else
            {
                this.ribbonTabNORMETOR.Caption = "QuasaTo";
            }

            // Command bar actions start enabled, but the ribbon tab stays hidden until a connected
            // database opens.
            this.enabledButtons();

            // Stored last, so getInstance returns null to any caller while initialization is still
            // running.
            AddinModule.instance = this;
        }

        private void adxAccessAppEvents_OpenDatabase(object sender, EventArgs e)
        {
            try
            {
                Logger.Instance.info("AddinModule (adxAccessEvents_OpenDatabase):");
                // The tab and bar are shown only for a connected project. Otherwise they keep
                // their current visibility and refreshIcons gets null, which leaves only Edit on.
                if (this.AccessApp.CurrentProject.IsConnected)
                {
                    this.ribbonTabNORMETOR.Visible = true;
                    this.commandBarNORMETOR.Visible = true;
                    refreshIcons(this.AccessApp.CurrentProject.FullName);
                }
                else 
                {
                    refreshIcons(null);
                }
            }
            catch (Exception ex)
            {
                // Errors from the COM calls, or rethrown by refreshIcons, are shown with message
                // and stack trace and logged instead of reaching Access.
                String errorMessage = "NORMETORAccessAddIn - (adxAccessEvents_OpenDatabase)\n" + ex.Message + "\n\n" + ex.StackTrace;
                MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                Logger.Instance.error("AddinModule (adxAccessEvents_OpenDatabase):", ex);
            }
        }
        
        private void adxAccessAppEvents_CloseDatabase(object sender, EventArgs e)
        {
            // Hides both surfaces; they come back only through adxAccessAppEvents_OpenDatabase.
            this.ribbonTabNORMETOR.Visible = false;
            this.commandBarNORMETOR.Visible = false;
        }

        private void userAndPasswordDefined()
        {
            configXML.ReadConfig();

            // First use means an empty stored user or password. The == comparison matches only the
            // empty string, not null.
            if (configXML.getUser() == string.Empty || configXML.getPassword() == string.Empty)
            {
                Logger.Instance.info("QuasaTo[Office Access] First use: true.");
                quasaToAddIn.showConfigurationForm();
            }
            else
            {
                Logger.Instance.info("QuasaTo[Office Access] First use: false.");
            }
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            Logger.Instance.info("AddinModule (AddinModule_AddinStartupComplete): run userAndPasswordDefined()");
            // Captions are applied again once startup completes; then the credential check may
            // open the configuration form.
            refresh();
            userAndPasswordDefined();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container disposes each designer component registered in it, including
            // the command bar, the ribbon controls and the image list.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-generated setup. It creates every control with the shared container and wires
        /// the clicks and the database open and close events. The ribbon tab starts hidden, as do
        /// the Edit, Check in and Cancel buttons on both bar and ribbon, so only Configure, Add and
        /// Help show by default. The ControlTag and Id strings identify each control to the
        /// library.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.commandBarNORMETOR = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.cbbConfigure = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbAdd = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbEdit = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbCheckIn = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbCancel = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbHelp = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxAccessAppEvents = new AddinExpress.MSO.ADXAccessAppEvents(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ribbonTabNORMETOR = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.ribbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonGroup1 = new AddinExpress.MSO.ADXRibbonButtonGroup(this.components);
            this.rbconfigure = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbAdd = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbEdit = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCheckIn = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCancel = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbHelp = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // commandBarNORMETOR
            // 
            this.commandBarNORMETOR.CommandBarName = "commandBarNORMETOR";
            this.commandBarNORMETOR.CommandBarTag = "b3855416-1b46-40c3-bc37-e7b397f9547a";
            this.commandBarNORMETOR.Controls.Add(this.cbbConfigure);
            this.commandBarNORMETOR.Controls.Add(this.cbbAdd);
            this.commandBarNORMETOR.Controls.Add(this.cbbEdit);
            this.commandBarNORMETOR.Controls.Add(this.cbbCheckIn);
            this.commandBarNORMETOR.Controls.Add(this.cbbCancel);
            this.commandBarNORMETOR.Controls.Add(this.cbbHelp);
            this.commandBarNORMETOR.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaAccess;
            this.commandBarNORMETOR.UpdateCounter = 5;
            // 
            // cbbConfigure
            // 
            this.cbbConfigure.Caption = "cbbConfigure";
            this.cbbConfigure.ControlTag = "57e5eb2d-ee42-4e7c-8a77-02eb1c960c75";
            this.cbbConfigure.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbConfigure.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbConfigure.UpdateCounter = 5;
            this.cbbConfigure.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbConfigure_Click);
            // 
            // cbbAdd
            // 
            this.cbbAdd.Caption = "cbbAdd";
            this.cbbAdd.ControlTag = "04f26c1b-68c0-4639-aecf-cb9b90a90da2";
            this.cbbAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbAdd.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbAdd.UpdateCounter = 5;
            this.cbbAdd.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbAdd_Click);
            // 
            // cbbEdit
            // 
            this.cbbEdit.Caption = "cbbEdit";
            this.cbbEdit.ControlTag = "0ebb4e51-8721-4f00-af8d-c4daf51e3023";
            this.cbbEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbEdit.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbEdit.UpdateCounter = 6;
            this.cbbEdit.Visible = false;
            this.cbbEdit.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbEdit_Click);
            // 
            // cbbCheckIn
            // 
            this.cbbCheckIn.Caption = "cbbCheckIn";
            this.cbbCheckIn.ControlTag = "9fdfa38e-4655-47f9-a933-f1425d622d6a";
            this.cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCheckIn.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCheckIn.UpdateCounter = 6;
            this.cbbCheckIn.Visible = false;
            this.cbbCheckIn.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCheckIn_Click);
            // 
            // cbbCancel
            // 
            this.cbbCancel.Caption = "cbbCancel";
            this.cbbCancel.ControlTag = "37c416e9-a633-4a70-8460-2cb4fc9b729f";
            this.cbbCancel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCancel.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCancel.UpdateCounter = 6;
            this.cbbCancel.Visible = false;
            this.cbbCancel.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCancel_Click);
            // 
            // cbbHelp
            // 
            this.cbbHelp.Caption = "cbbHelp";
            this.cbbHelp.ControlTag = "8fadcbcb-d707-4921-888b-e9cce6ff774b";
            this.cbbHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbHelp.UpdateCounter = 5;
            this.cbbHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbHelp_Click);
            // 
            // adxAccessAppEvents
            // 
            this.adxAccessAppEvents.OpenDatabase += new System.EventHandler(this.adxAccessAppEvents_OpenDatabase);
            this.adxAccessAppEvents.CloseDatabase += new System.EventHandler(this.adxAccessAppEvents_CloseDatabase);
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
            // ribbonTabNORMETOR
            // 
            this.ribbonTabNORMETOR.Caption = "QuasaTo";
            this.ribbonTabNORMETOR.Controls.Add(this.ribbonGroup);
            this.ribbonTabNORMETOR.Id = "adxRibbonTab_851dbbdbd1164818b4f033ab3185c2f6";
            this.ribbonTabNORMETOR.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            this.ribbonTabNORMETOR.Visible = false;
            // 
            // ribbonGroup
            // 
            this.ribbonGroup.Caption = "QuasaTo";
            this.ribbonGroup.Controls.Add(this.adxRibbonButtonGroup1);
            this.ribbonGroup.Id = "adxRibbonGroup_bbfce333eb8a4b83b55ce731cafd33f0";
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            // 
            // adxRibbonButtonGroup1
            // 
            this.adxRibbonButtonGroup1.Controls.Add(this.rbconfigure);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbAdd);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbEdit);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbCheckIn);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbCancel);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbHelp);
            this.adxRibbonButtonGroup1.Id = "adxRibbonButtonGroup_b827bb54dbfc460bab2ec7d387454b81";
            this.adxRibbonButtonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            // 
            // rbconfigure
            // 
            this.rbconfigure.Caption = "rbconfigure";
            this.rbconfigure.Id = "adxRibbonButton_e05fa93593884765b248b3331861d0cb";
            this.rbconfigure.Image = 0;
            this.rbconfigure.ImageList = this.imageList1;
            this.rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbconfigure.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            this.rbconfigure.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbconfigure_OnClick);
            // 
            // rbAdd
            // 
            this.rbAdd.Caption = "rbAdd";
            this.rbAdd.Id = "adxRibbonButton_5db29b314c2546aa8763bf0b9a17d862";
            this.rbAdd.Image = 1;
            this.rbAdd.ImageList = this.imageList1;
            this.rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbAdd.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            this.rbAdd.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbAdd_OnClick);
            // 
            // rbEdit
            // 
            this.rbEdit.Caption = "rbEdit";
            this.rbEdit.Id = "adxRibbonButton_b5087c67435d4ae58575f4708baf5237";
            this.rbEdit.Image = 4;
            this.rbEdit.ImageList = this.imageList1;
            this.rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbEdit.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            this.rbEdit.Visible = false;
            this.rbEdit.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbEdit_OnClick);
            // 
            // rbCheckIn
            // 
            this.rbCheckIn.Caption = "rbCheckIn";
            this.rbCheckIn.Id = "adxRibbonButton_c596df4c25f34a8fb6f7f21eec765541";
            this.rbCheckIn.Image = 3;
            this.rbCheckIn.ImageList = this.imageList1;
            this.rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCheckIn.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            this.rbCheckIn.Visible = false;
            this.rbCheckIn.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCheckIn_OnClick);
            // 
            // rbCancel
            // 
            this.rbCancel.Caption = "rbCancel";
            this.rbCancel.Id = "adxRibbonButton_50159e61a91e465fbab00117fb635f27";
            this.rbCancel.Image = 2;
            this.rbCancel.ImageList = this.imageList1;
            this.rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCancel.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            this.rbCancel.Visible = false;
            this.rbCancel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCancel_OnClick);
            // 
            // rbHelp
            // 
            this.rbHelp.Caption = "rbHelp";
            this.rbHelp.Id = "adxRibbonButton_c8b2acb97987416886310b7cc5c772aa";
            this.rbHelp.Image = 6;
            this.rbHelp.ImageList = this.imageList1;
            this.rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbHelp.Ribbons = AddinExpress.MSO.ADXRibbons.msrAccessDatabase;
            this.rbHelp.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbHelp_OnClick);
            // 
            // AddinModule
            // 
            this.AddinName = "NORMETORAccessAddIn";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaAccess;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
        }

        #endregion
    }
}
