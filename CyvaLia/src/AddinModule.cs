/*
 * Runs a Word add-in built on Add-in Express that adds a command bar and a ribbon tab for working
 * with documents held in a repository. When the host loads the add-in, AddinModule_AddinInitialize
 * prepares a folder under the user's documents, starts the logger and creates the web service
 * client from the shared static configXML. It then loads a translation dictionary, trying the
 * install folder first, then an embedded resource, then an empty one, and sets button captions and
 * icons. Word's DocumentChange event drives refreshIcons, which sets the CommandBarOption flags
 * and the button icons for one of three document states. Each click handler checks those flags and
 * hands the work to QuasaToAddIn, so AddinInitialize must have run before any click. At startup
 * completion, refresh applies the captions and the configuration form opens if no user or password
 * is saved.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using System.ComponentModel;
using com.quasato.sdk4csharp;
using com.quasato.util;
using com.quasato.sdk4csharp.exception;
using System.IO;
using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Interop.Office;

namespace CyvaLia
{
    /// <summary>
    ///   Add-in Express Add-in Module
    /// </summary>
    [GuidAttribute("B8D021F1-9304-4FF2-ADA8-30035549AFE0"),
    ProgId("CyvaLia.AddinModule")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        /// <summary>
        /// Set in AddinInitialize to the QuasaTo folder under the user's documents folder. It stays
        /// null if that step fails.
        /// </summary>
        public static string tmpPath;
        /*
         * Registry keys where theirs information is stored
         */
        public static Microsoft.Win32.RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders\\");
        public static string DEFAULT_FOLDER_NAME = "QuasaTo";
        /// <summary>
        /// REGISTRY_KEY and NORMETOR_VERSION are declared above configXML because static field
        /// initializers run in textual order. If they came later, they would still be null when the
        /// ConfigXML constructor receives them.
        /// </summary>
        public static string REGISTRY_KEY = "Personal";

        public static string DOWNLOAD_FOLDER = "NORMETORFiles";
        public static string NORMETOR_VERSION = "6.4";

        /// <summary>
        /// Built when the type loads, before AddinInitialize runs. Host, user, password, language
        /// and version are all read from this shared instance.
        /// </summary>
        public static ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
        /// <summary>
        /// The same instance is handed to QuasaToAddIn and to loadDictionary's refresh call, so the
        /// module and the add-in object share one document list.
        /// </summary>
        public static DocumentXML docXML = new DocumentXML();
        /// <summary>
        /// Used to decode the .properties dictionary, both from the file on disk and from the
        /// embedded resource stream.
        /// </summary>
        public static System.Text.Encoding iso_8859_1 = System.Text.Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Dash-separated list of image extensions, each with its leading dot, e.g. ".png-.gif".
        /// </summary>
        public static string imageExtensions = ".emf-.wmf-.jpg-.jpeg-.png-.gif-.bmp-.jfif-.dib-.rle-.emz-.wmz-.tif-.tiff-.svg";
        /// <summary>
        /// Stays null until AddinInitialize runs. That method always ends with a non-null
        /// dictionary, and loadDictionary can later replace it.
        /// </summary>
        DictionaryHelper dictionary = null;
        /// <summary>
        /// Null until AddinInitialize. Every click handler dereferences it, so a click before
        /// initialization would throw.
        /// </summary>
        QuasaToAddIn quasaToAddIn = null;
        /// <summary>
        /// Holds five flags (add, edit, checkin, cancel, compare). refreshIcons writes them and the
        /// click handlers read them.
        /// </summary>
        CommandBarOption commandBarOption = null;
        /// <summary>
        /// At runtime this list replaces the designer's imageList1 for every command bar button and
        /// for most ribbon buttons.
        /// </summary>
        ImageToolBar imageToolBar = null;
        AddinExpress.WD.ADXWordTaskPanesManager adxWordTaskPanesManager1;
        AddinExpress.WD.ADXWordTaskPanesCollectionItem adxWordTaskPanesCollectionItem1;
        private System.Windows.Forms.ImageList imageList1;
        ImageLargeToolbar imageLargeToolBar = null;
        /// <summary>
        /// Assigned once in AddinInitialize from the host, user and password in configXML at that
        /// moment. Later configuration changes do not rebuild it.
        /// </summary>
        public static com.quasato.sdk4csharp.NORMETORWebservice normetorWebservice = null;
        private AddinExpress.WD.ADXWordTaskPanesCollectionItem adxWordTaskPanesCollectionItem2;

        /// <summary>
        /// Get this Add-in instance
        /// </summary>
        public static AddinModule getInstance()
        {
            // Reads the static field that AddinInitialize sets. CurrentInstance, by contrast, asks
            // the Add-in Express base class.
            return instance;
        }

        /// <summary>
        /// Assigned only at the very end of AddinInitialize. Until then getInstance() returns null.
        /// </summary>
        public static AddinModule instance;

        #region QuasaTo GUI
        private AddinExpress.MSO.ADXCommandBarButton cbbCompare;
        private AddinExpress.MSO.ADXRibbonButton rbCompare;
        private AddinExpress.MSO.ADXCommandBarButton cbbImportImage;
        private AddinExpress.MSO.ADXRibbonButton rbImportImage;
        #endregion
        /// <summary>
        /// Set in AddinInitialize to the add-in's base directory. Both dictionary loaders build the
        /// .properties file path from it.
        /// </summary>
        public static string appPath = null;
        /// <summary>
        /// Source of the DocumentChange, DocumentBeforeClose and WindowActivate events wired in
        /// InitializeComponent.
        /// </summary>
        private AddinExpress.MSO.ADXWordAppEvents adxWordEvents;

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required for Add-in Express.
        /// Do not use InitializeComponent for UI changes.
        /// Use VS .NET Application Add-in Designer instead.
        /// </summary>
        public AddinModule() { System.Windows.Forms.Application.EnableVisualStyles(); InitializeComponent(); }
        private AddinExpress.MSO.ADXCommandBar commandBarNORMETOR;
        private AddinExpress.MSO.ADXRibbonTab ribbonTabNORMETOR;
        private AddinExpress.MSO.ADXRibbonGroup ribbonGroup;
        private AddinExpress.MSO.ADXRibbonButton rbconfigure;
        private AddinExpress.MSO.ADXRibbonButtonGroup adxRibbonButtonGroup1;
        private AddinExpress.MSO.ADXRibbonButton rbAdd;
        private AddinExpress.MSO.ADXRibbonButton rbEdit;
        private AddinExpress.MSO.ADXRibbonButton rbCheckIn;
        private AddinExpress.MSO.ADXCommandBarButton cbbConfigure;
        private AddinExpress.MSO.ADXCommandBarButton cbbAdd;
        private AddinExpress.MSO.ADXCommandBarButton cbbEdit;
        private AddinExpress.MSO.ADXCommandBarButton cbbCheckIn;
        private AddinExpress.MSO.ADXCommandBarButton cbbCancel;
        private AddinExpress.MSO.ADXCommandBarButton cbbHelp;
        private AddinExpress.MSO.ADXRibbonButton rbCancel;
        private AddinExpress.MSO.ADXRibbonButton rbHelp;

        /// <summary>
        /// Called by the framework during COM registration of the assembly. It hands the type to
        /// Add-in Express, which registers it with Office.
        /// </summary>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// The counterpart of AddinRegister, called during COM unregistration.
        /// </summary>
        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        /// <summary>
        /// Creates the container lazily, so the host can ask for it before InitializeComponent has
        /// run.
        /// </summary>
        public override IContainer GetContainer()
        {
            if (components == null)
                components = new Container();
            return components;
        }

        /// <summary>
        /// Every component is created with the components container, so all are disposed together
        /// with the module. The Enabled=false set here on four command bar buttons is overridden by
        /// enabledButtons at the end of AddinInitialize. Most image list and index settings here
        /// are replaced at runtime by imageToolBar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.adxWordEvents = new AddinExpress.MSO.ADXWordAppEvents(this.components);
            this.commandBarNORMETOR = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.cbbConfigure = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbAdd = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbEdit = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbCheckIn = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbCancel = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbCompare = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbHelp = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.ribbonTabNORMETOR = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.ribbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonGroup1 = new AddinExpress.MSO.ADXRibbonButtonGroup(this.components);
            this.rbconfigure = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.rbAdd = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbEdit = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCheckIn = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCancel = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCompare = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbHelp = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxWordTaskPanesManager1 = new AddinExpress.WD.ADXWordTaskPanesManager(this.components);
            this.adxWordTaskPanesCollectionItem2 = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
            this.adxWordTaskPanesCollectionItem1 = new AddinExpress.WD.ADXWordTaskPanesCollectionItem(this.components);
            this.cbbImportImage = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.rbImportImage = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // adxWordEvents
            // 
            this.adxWordEvents.DocumentBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.adxWordEvents_DocumentBeforeClose);
            this.adxWordEvents.DocumentChange += new System.EventHandler(adxWordEvents_DocumentChange);
            this.adxWordEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(adxWordEvents_WindowActivate);
            // 
            // commandBarNORMETOR
            // 
            this.commandBarNORMETOR.CommandBarName = "commandBarNORMETOR";
            this.commandBarNORMETOR.CommandBarTag = "55019a0e-0050-4a37-871c-589d8012a098";
            this.commandBarNORMETOR.Controls.Add(this.cbbConfigure);
            this.commandBarNORMETOR.Controls.Add(this.cbbAdd);
            this.commandBarNORMETOR.Controls.Add(this.cbbEdit);
            this.commandBarNORMETOR.Controls.Add(this.cbbCheckIn);
            this.commandBarNORMETOR.Controls.Add(this.cbbCancel);
            this.commandBarNORMETOR.Controls.Add(this.cbbCompare);
            this.commandBarNORMETOR.Controls.Add(this.cbbImportImage);
            this.commandBarNORMETOR.Controls.Add(this.cbbHelp);
            this.commandBarNORMETOR.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.commandBarNORMETOR.UpdateCounter = 23;
            // 
            // cbbConfigure
            // 
            this.cbbConfigure.Caption = "cbbConfigure";
            this.cbbConfigure.ControlTag = "f652a373-e9e2-44fd-b80c-15d46bc39dc5";
            this.cbbConfigure.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbConfigure.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbConfigure.UpdateCounter = 20;
            this.cbbConfigure.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbConfigure_Click);
            // 
            // cbbAdd
            // 
            this.cbbAdd.Caption = "cbbAdd";
            this.cbbAdd.ControlTag = "becc3145-8eaf-4dd2-9f2e-3f08bd18ef0b";
            this.cbbAdd.Enabled = false;
            this.cbbAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbAdd.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbAdd.UpdateCounter = 13;
            this.cbbAdd.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbAdd_Click);
            // 
            // cbbEdit
            // 
            this.cbbEdit.Caption = "cbbEdit";
            this.cbbEdit.ControlTag = "952fc0f5-2b5c-40bb-8890-122d7862fd7a";
            this.cbbEdit.Enabled = false;
            this.cbbEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbEdit.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbEdit.UpdateCounter = 80;
            this.cbbEdit.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbEdit_Click);
            // 
            // cbbCheckIn
            // 
            this.cbbCheckIn.Caption = "cbbCheckIn";
            this.cbbCheckIn.ControlTag = "0e1d9890-548b-4b30-893d-9b107b30ee8a";
            this.cbbCheckIn.Enabled = false;
            this.cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCheckIn.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCheckIn.UpdateCounter = 4;
            this.cbbCheckIn.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCheckIn_Click);
            // 
            // cbbCancel
            // 
            this.cbbCancel.Caption = "cbbCancel";
            this.cbbCancel.ControlTag = "89fcb4e1-da93-4b5f-8524-7b4cfb4ba6af";
            this.cbbCancel.Enabled = false;
            this.cbbCancel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCancel.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCancel.UpdateCounter = 4;
            this.cbbCancel.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCancel_Click);
            // 
            // cbbCompare
            // 
            this.cbbCompare.Caption = "cbbCompare";
            this.cbbCompare.ControlTag = "c37d9f22-d0c4-4eaa-8e6e-7ec7246b911d";
            this.cbbCompare.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCompare.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCompare.UpdateCounter = 5;
            this.cbbCompare.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCompare_Click);
            // 
            // cbbHelp
            // 
            this.cbbHelp.Caption = "cbbHelp";
            this.cbbHelp.ControlTag = "f979267a-c4c6-42dd-929c-fa5e17c7ac07";
            this.cbbHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbHelp.UpdateCounter = 13;
            this.cbbHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbHelp_Click);
            // 
            // ribbonTabNORMETOR
            // 
            this.ribbonTabNORMETOR.Caption = "QuasaTo";
            this.ribbonTabNORMETOR.Controls.Add(this.ribbonGroup);
            this.ribbonTabNORMETOR.Id = "adxRibbonTab_fddd67ed0e234fb799245ccc5da1dad1";
            this.ribbonTabNORMETOR.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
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
            this.ribbonGroup.Controls.Add(this.rbCompare);
            this.ribbonGroup.Controls.Add(this.rbImportImage);
            this.ribbonGroup.Controls.Add(this.rbHelp);
            this.ribbonGroup.Id = "adxRibbonGroup_03c804e68d6a469fa7ad280301fafa58";
            this.ribbonGroup.Image = 0;
            this.ribbonGroup.ImageList = this.imageList1;
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            // 
            // adxRibbonButtonGroup1
            // 
            this.adxRibbonButtonGroup1.Id = "adxRibbonButtonGroup_9a33e5e6e3114641a185fe531d579065";
            this.adxRibbonButtonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            // 
            // rbconfigure
            // 
            this.rbconfigure.Caption = "rbconfigure";
            this.rbconfigure.Id = "adxRibbonButton_ef63d18d2a444d899324f6efa5589013";
            this.rbconfigure.Image = 0;
            this.rbconfigure.ImageList = this.imageList1;
            this.rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbconfigure.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbconfigure.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.configurationRibbonButton_OnClick);
            imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "quasato.gif");
            imageList1.Images.SetKeyName(1, "add_document.gif");
            imageList1.Images.SetKeyName(2, "cancel_checkout.gif");
            imageList1.Images.SetKeyName(3, "checkin.gif");
            imageList1.Images.SetKeyName(4, "checkout.gif");
            imageList1.Images.SetKeyName(5, "edit.gif");
            imageList1.Images.SetKeyName(6, "help.gif");
            imageList1.Images.SetKeyName(7, "logo.gif");
            imageList1.Images.SetKeyName(8, "compare.gif");
            imageList1.Images.SetKeyName(9, "picture_add.png");
            // 
            // rbAdd
            // 
            this.rbAdd.Caption = "rbAdd";
            this.rbAdd.Id = "adxRibbonButton_7f3dcd4590d94ffe8a334567b88c2148";
            this.rbAdd.Image = 1;
            this.rbAdd.ImageList = this.imageList1;
            this.rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbAdd.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbAdd.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.addRibbonButton_OnClick);
            // 
            // rbEdit
            // 
            this.rbEdit.Caption = "rbEdit";
            this.rbEdit.Id = "adxRibbonButton_9613c0fe4d4a4602a3b1bc584d76bb59";
            this.rbEdit.Image = 4;
            this.rbEdit.ImageList = this.imageList1;
            this.rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbEdit.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbEdit.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.editRibbonButton_OnClick);
            // 
            // rbCheckIn
            // 
            this.rbCheckIn.Caption = "rbCheckIn";
            this.rbCheckIn.Id = "adxRibbonButton_0058477624a14cb185d54a27f8fbf4f9";
            this.rbCheckIn.Image = 3;
            this.rbCheckIn.ImageList = this.imageList1;
            this.rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCheckIn.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbCheckIn.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.checkinRibbonButton_OnClick);
            // 
            // rbCancel
            // 
            this.rbCancel.Caption = "rbCancel";
            this.rbCancel.Id = "adxRibbonButton_d0d2edf377aa464cae8a78a5242c7d83";
            this.rbCancel.Image = 2;
            this.rbCancel.ImageList = this.imageList1;
            this.rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCancel.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbCancel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.cancelcheckoutRibbonButton_OnClick);
            // 
            // rbCompare
            // 
            this.rbCompare.Caption = "rbCompare";
            this.rbCompare.Id = "adxRibbonButton_8efb5e87d05e4f8589ccb2edc9d61fd1";
            this.rbCompare.Image = 8;
            this.rbCompare.ImageList = this.imageList1;
            this.rbCompare.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbCompare.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbCompare.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCompare_OnClick);
            // 
            // rbHelp
            // 
            this.rbHelp.Caption = "rbHelp";
            this.rbHelp.Id = "adxRibbonButton_99ba4d4e7e6148e094d0ff609427b1b3";
            this.rbHelp.Image = 6;
            this.rbHelp.ImageList = this.imageList1;
            this.rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbHelp.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbHelp.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.helpRibbonButton_OnClick);
            // 
            // adxWordTaskPanesManager1
            // 
            this.adxWordTaskPanesManager1.Items.Add(this.adxWordTaskPanesCollectionItem2);
            this.adxWordTaskPanesManager1.SetOwner(this);
            // 
            // adxWordTaskPanesCollectionItem2
            // 
            this.adxWordTaskPanesCollectionItem2.AllowedDropPositions = AddinExpress.WD.ADXWordAllowedDropPositions.adxWordAllowedDropLeft | AddinExpress.WD.ADXWordAllowedDropPositions.adxWordAllowedDropRight | AddinExpress.WD.ADXWordAllowedDropPositions.adxWordAllowedDropTop | AddinExpress.WD.ADXWordAllowedDropPositions.adxWordAllowedDropBottom;
            this.adxWordTaskPanesCollectionItem2.AlwaysShowHeader = true;
            this.adxWordTaskPanesCollectionItem2.Enabled = false;
            this.adxWordTaskPanesCollectionItem2.IsDragDropAllowed = true;
            this.adxWordTaskPanesCollectionItem2.Position = AddinExpress.WD.ADXWordTaskPanePosition.adxWordPositionBottom;
            this.adxWordTaskPanesCollectionItem2.TaskPaneClassName = "CyvaLia.ADXWordTaskPane1";
            // 
            // cbbImportImage
            // 
            this.cbbImportImage.Caption = "cbbImportImage";
            this.cbbImportImage.ControlTag = "cc92bad1-08d5-4f60-9625-5db1c4660e52";
            this.cbbImportImage.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbImportImage.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbImportImage.UpdateCounter = 5;
            this.cbbImportImage.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbImportImage_Click);
            // 
            // rbImportImage
            // 
            this.rbImportImage.Caption = "rbImportImage";
            this.rbImportImage.Id = "adxRibbonButton_51b62555d083411ba6d8ee144df658a9";
            this.rbImportImage.Image = 9;
            this.rbImportImage.ImageList = this.imageList1;
            this.rbImportImage.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbImportImage.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonWord;
            this.rbImportImage.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbImportImage_OnClick);
            // 
            // AddinModule
            // 
            this.AddinName = "QuasaToWord_Add-in";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
        }

        #endregion

        /// <summary>
        /// Adds nothing to the base behaviour and only forwards the call.
        /// </summary>
        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #region Properties

        /// <summary>
        /// Only the legacy command bar buttons are touched here. Ribbon buttons take their Enabled
        /// state from refreshIcons instead.
        /// </summary>
        private void disabledButtons()
        {
            cbbAdd.Enabled = false;
            cbbCheckIn.Enabled = false;
            cbbCancel.Enabled = false;
            cbbEdit.Enabled = false;
            cbbCompare.Enabled = false;
        }

        /// <summary>
        /// Enables the command bar buttons without consulting commandBarOption. The click handlers
        /// still check the option flags before acting.
        /// </summary>
        private void enabledButtons()
        {
            // Called at the end of AddinInitialize and after each configuration form closes.
            cbbAdd.Enabled = true;
            cbbCheckIn.Enabled = true;
            cbbCancel.Enabled = true;
            cbbEdit.Enabled = true;
            cbbCompare.Enabled = true;
        }

        public static AddinModule CurrentInstance
        {
            get
            {
                // The as-cast gives null, not an exception, when the current module is not an
                // AddinModule.
                return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        public Microsoft.Office.Interop.Word._Application WordApp
        {
            get
            {
                // Null when the host is not Word. The handlers use it without a null check,
                // relying on SupportedApps being limited to Word.
                return this.HostApplication as Microsoft.Office.Interop.Word._Application;
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Has the same body as configurationRibbonButton_OnClick. The command bar and the ribbon
        /// are two entry points to one action.
        /// </summary>
        private void cbbConfigure_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press configuration button");
            quasaToAddIn.showConfigurationForm();
            // A fresh local ConfigXML is read after the form closes, so settings are re-read from
            // disk. The static configXML is not replaced by this call.
            ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            configXML.ReadConfig();
            // Re-enables all five command bar buttons whatever the active document is. Whether the
            // action runs still depends on the flags from the last refreshIcons.
            enabledButtons();
        }

        private void cbbAdd_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press add button");
            // The flag comes from the last refreshIcons call, so a click on an enabled button
            // still does nothing when the active document state disallows adding.
            if (commandBarOption.isAdd())
            {
                quasaToAddIn.showTreeForm(WordApp.ActiveDocument);
                // After the tree form is shown, the bottom task pane is switched off. The same
                // happens after checkin and cancel.
                adxWordTaskPanesCollectionItem2.Enabled = false;
            }
        }

        private void cbbEdit_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press edit button");
            // Edit works on WordApp.Documents, not ActiveDocument, so it stays usable with no
            // document open, which is the state in which refreshIcons enables only edit.
            if (commandBarOption.isEdit())
            {
                quasaToAddIn.showExplorerForm(WordApp.Documents);
            }
        }

        private void cbbCheckIn_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press checkin button");
            if (commandBarOption.isCheckin())
            {
                Logger.Instance.info("QuasaTo[Office Word]: cbbCheckIn_Click");
                Logger.Instance.info("QuasaTo[Office Word]: commandBarOption:" + commandBarOption.isCheckin());
                // Sends the active document to checkin. The caller checks only the checkin flag
                // and nothing else about the document.
                quasaToAddIn.checkin(WordApp.ActiveDocument);
                Logger.Instance.info("QuasaTo[Office Word]: finish cbbCheckIn_Click");
                adxWordTaskPanesCollectionItem2.Enabled = false;
            }
        }

        private void cbbCancel_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press cancel button");
            if (commandBarOption.isCancelCheckin())
            {
                // Cancels the checkout of the active document, and only when the cancel flag from
                // refreshIcons is set.
                quasaToAddIn.cancelCheckout(WordApp.ActiveDocument);
                adxWordTaskPanesCollectionItem2.Enabled = false;
            }
        }

        /// <summary>
        /// Help is not gated by any CommandBarOption flag, so it works in every document state.
        /// </summary>
        private void cbbHelp_Click(object sender)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press help button");
            // Opens the help address through the shell's default handler for web links.
            System.Diagnostics.Process.Start("https://help.docs.example/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// The ribbon twin of cbbHelp_Click, with the same log line and address.
        /// </summary>
        private void helpRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press help button");
            System.Diagnostics.Process.Start("https://help.docs.example/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// The ribbon twin of cbbCancel_Click. The control and pressed arguments are not used.
        /// </summary>
        private void cancelcheckoutRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press cancel button");
            if (commandBarOption.isCancelCheckin())
            {
                quasaToAddIn.cancelCheckout(WordApp.ActiveDocument);
                adxWordTaskPanesCollectionItem2.Enabled = false;
            }
        }

        /// <summary>
        /// The ribbon twin of cbbCheckIn_Click, with the same flag check and the same task pane
        /// reset.
        /// </summary>
        private void checkinRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press checkin button");
            if (commandBarOption.isCheckin())
            {
                Logger.Instance.info("QuasaTo[Office Word]: checkinRibbonButton_OnClick");
                Logger.Instance.info("QuasaTo[Office Word]: commandBarOption:" + commandBarOption.isCheckin());
                quasaToAddIn.checkin(WordApp.ActiveDocument);
                Logger.Instance.info("QuasaTo[Office Word]: finish checkinRibbonButton_OnClick");
                adxWordTaskPanesCollectionItem2.Enabled = false;
            }
        }

        /// <summary>
        /// The ribbon twin of cbbEdit_Click. It also passes the whole Documents collection.
        /// </summary>
        private void editRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press edit button");
            if (commandBarOption.isEdit())
            {
                quasaToAddIn.showExplorerForm(WordApp.Documents);
            }
        }

        /// <summary>
        /// The ribbon twin of cbbAdd_Click.
        /// </summary>
        private void addRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press add button");
            if (commandBarOption.isAdd())
            {
                quasaToAddIn.showTreeForm(WordApp.ActiveDocument);
                adxWordTaskPanesCollectionItem2.Enabled = false;
            }
        }

        private void configurationRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press configuration button");
            quasaToAddIn.showConfigurationForm();
            ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            configXML.ReadConfig();
            enabledButtons();
        }

        /// <summary>
        /// Runs on each Word DocumentChange event and is the only caller of refreshIcons in this
        /// module.
        /// </summary>
        void adxWordEvents_DocumentChange(object sender, EventArgs e)
        {
            try
            {
                // When no document is open, ActiveDocument would fail. The null name makes
                // refreshIcons take its no-document branch.
                if (WordApp.Documents.Count > 0)
                {
                    // The full path, not only the file name, is passed on to isQuasaToDocument.
                    refreshIcons(WordApp.ActiveDocument.FullName);
                }
                else
                {
                    refreshIcons(null);
                }
            }
            catch (Exception exception)
            {
                // Shown to the user instead of rethrown, so a failure while refreshing buttons
                // never escapes into the Word event.
                String err = "QuasaToWordAddIn - (Application_DocumentChange)\n" + exception.Message + "\n\n" + exception.StackTrace;
                MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

         /*
         * Refresh buttons status
         */
        private void refreshIcons(String localFileName)
        {
            // A COMException anywhere below is swallowed, so flags and icons keep whatever values
            // were set before it. Any other exception goes back to adxWordEvents_DocumentChange,
            // which shows it in a message box.
            try
            {
                // The document list is re-read before each decision, so a checkin or checkout done
                // elsewhere shows up on the next document change.
                DocumentXML docXML = quasaToAddIn.getDocXML();
                docXML.refresh();
            
                // Three states: an QuasaTo document (only checkin, cancel and compare are allowed),
                // another document (add and edit are allowed), and no document (only edit is
                // allowed, to open a file from the repository).
                if (localFileName != null && WordApp.Documents.Count > 0)
                {
                    Logger.Instance.info("localFileName= " + localFileName + "; counts= " + WordApp.Documents.Count);
                    Logger.Instance.info("AddinModule(refreshIcons):1");
                    // This single test chooses between the QuasaTo-document state and the
                    // plain-document state.
                    if (docXML.isQuasaToDocument(localFileName))
                    {
                        // QuasaTo document
                        Logger.Instance.info("AddinModule(refreshIcons):2");
                        commandBarOption.setAdd(false);
                        commandBarOption.setEdit(false);
                        commandBarOption.setCheckin(true);
                        commandBarOption.setCancelCheckin(true);
                        commandBarOption.setCompare(true);
                    }
                    else
                    {
                        Logger.Instance.info("AddinModule(refreshIcons):3");
                        commandBarOption.setAdd(true);
                        commandBarOption.setEdit(true);
                        commandBarOption.setCheckin(false);
                        commandBarOption.setCancelCheckin(false);
                        commandBarOption.setCompare(false);
                    }
                }
                else
                {
                   // No QuasaTo document
                    Logger.Instance.info("AddinModule(refreshIcons):4");
                    // Edit stays on here because the edit handlers pass WordApp.Documents and need
                    // no active document.
                    commandBarOption.setAdd(false);
                    commandBarOption.setEdit(true);
                    commandBarOption.setCheckin(false);
                    commandBarOption.setCancelCheckin(false);
                    commandBarOption.setCompare(false);
                }

                // Each button has two indexes in the toolbar image list, one for enabled and one
                // for disabled: add 1/5, edit 2/6, checkin 3/7, cancel 4/8 and compare 10/11. The
                // command bar buttons only change icon here, while ribbon buttons also change
                // Enabled.
                if (commandBarOption.isAdd())
                {
                    // Example: with a QuasaTo document active, isAdd is false, so cbbAdd and rbAdd
                    // get index 5 and rbAdd is disabled. isCheckin is true, so both checkin
                    // buttons get index 3 and rbCheckIn is enabled.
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
                   Logger.Instance.info("AddinModule(refreshIcons):5");
                   cbbEdit.Image = 2;
                   rbEdit.Image = 2;
                   rbEdit.Enabled = true;
                }
                else
                {
                    Logger.Instance.info("AddinModule(refreshIcons):6");
                    cbbEdit.Image = 6;
                    rbEdit.Image = 6;
                    rbEdit.Enabled = false;
                }

                if (commandBarOption.isCheckin())
                {
                    Logger.Instance.info("AddinModule(refreshIcons):7");
                    cbbCheckIn.Image = 3;
                    rbCheckIn.Image = 3;
                    rbCheckIn.Enabled = true;
                }
                else
                {
                    Logger.Instance.info("AddinModule(refreshIcons):8");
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

                if (commandBarOption.isCompare())
                {
                    cbbCompare.Image = 10;
                    rbCompare.Image = 10;
                    rbCompare.Enabled = true;
                }
                else
                {
                    cbbCompare.Image = 11;
                    rbCompare.Image = 11;
                    rbCompare.Enabled = false;
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            catch (Exception exception)
            {
               throw exception;
            }
        }

        /// <summary>
        /// Runs before Word closes a document. Only the pane instance that currently exists is
        /// touched.
        /// </summary>
        private void adxWordEvents_DocumentBeforeClose(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
            // Disables the shared task pane before a document closes, so it is not left enabled
            // for the next active document.
            if (this.adxWordTaskPanesCollectionItem2.CurrentTaskPaneInstance != null)
            {
                if (this.adxWordTaskPanesCollectionItem2.CurrentTaskPaneInstance.Enabled)
                {
                    this.adxWordTaskPanesCollectionItem2.CurrentTaskPaneInstance.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rereads the config, rebuilds the dictionary from the install folder only, with no
        /// resource fallback, and passes the new state to quasaToAddIn. Button captions do not
        /// change until refresh() is called after it.
        /// </summary>
        public void loadDictionary()
        {
            try
            {
                // This reads into the static configXML, unlike the configuration click handlers,
                // which read into a local copy. The language used below is therefore the one saved
                // most recently.
                configXML.ReadConfig();
                // The file name is built from the configured language, e.g. appPath "C:\A" and
                // language "xx" give "C:\A\NORMETORAddin-xx.properties". Any failure is logged and the
                // previous dictionary is kept.
                String path = appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                dictionary = new DictionaryHelper(path, iso_8859_1);
                // The add-in object receives the new dictionary and config so its forms use the
                // same language as the buttons.
                quasaToAddIn.refresh(dictionary, configXML, docXML);
            }
            catch (Exception e)
            {
                Logger.Instance.error("Error loading file system dictionary", e);
            }
        }

        /// <summary>
        /// This method throws if dictionary is null. AddinInitialize always assigns one before
        /// startup completes.
        /// </summary>
        public void refresh()
        {
            // CommandBar
            cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
            cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
            cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
            // The key is looked up exactly as written, so the .properties files must spell it
            // "cheking" in the same way.
            cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
            cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
            cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");
            cbbCompare.Caption = dictionary.getTranslation("addins.ribbon.commandBar.compare");
            cbbImportImage.Caption = dictionary.getTranslation("addins.ribbon.commandBar.import.image");

            // RibbonButton
            rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
            rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
            rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
            rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
            rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
            rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");
            // The ribbon Compare caption uses the commandBar key, and it matches the one used at
            // initialization.
            rbCompare.Caption = dictionary.getTranslation("addins.ribbon.commandBar.compare");
            // AddinInitialize gives no caption to rbImportImage. Until this line runs at startup
            // completion, the button shows its designer caption.
            rbImportImage.Caption = dictionary.getTranslation("addins.ribbon.button.import.image");
        }

        private void adxWordEvents_WindowActivate(object sender, object hostObj, object window)
        {
            // The toolbar is shown only when the process main window title contains "Word". The
            // QuasaTo inspector toolbar is hidden first.
            if (System.Diagnostics.Process.GetCurrentProcess().MainWindowTitle.IndexOf("Word") > -1)
            {
                HideOutlookToolbar();   // Hide NORMETOR desktop toolbar
                // Visible is set only when the command bar is connected to the host. Otherwise the
                // toolbar is left as it is.
                if (commandBarNORMETOR.IsConnected) commandBarNORMETOR.Visible = true;    // Show NORMETOR toolbar
            }
        }

        /// <summary>
        /// Hides a command bar found by name, but only when the host is Word and the main window
        /// title contains "Word".
        /// </summary>
        private void HideOutlookToolbar()
        {
            if (this.HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaWord &&
              System.Diagnostics.Process.GetCurrentProcess().MainWindowTitle.IndexOf("Word") > -1)
            {
                Object obj = null;
                try
                {
                    // The command bar is a COM object, and it is released in finally even if
                    // setting Visible throws.
                    obj = this.FindCommandBarObj("adxOlInspectorCommandBarNORMETOR");
                    // A null lookup result skips both the hiding and the release in finally.
                    if (obj != null) (obj as Office.CommandBar).Visible = false;
                }
                finally
                {
                    if (obj != null) Marshal.ReleaseComObject(obj);
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs once when the host loads the add-in. The order is: documents folder and logger, web
        /// service client, dictionary with three fallbacks, helper objects, captions and images,
        /// and instance last.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            // Creating a folder in My Documenst to save the locale file
            try
            {
                tmpPath = Path.Combine((string)myDocumentskey.GetValue(REGISTRY_KEY), DEFAULT_FOLDER_NAME);
                if (!Directory.Exists(tmpPath))
                {
                    Directory.CreateDirectory(tmpPath);
                }

                // Logger init
                Logger.Instance.changeLogPath(tmpPath);
                Logger.Instance.changeLogName("WordAddin");
                Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                Logger.Instance.enableMessageBox(true);

                Logger.Instance.info("Starting QuasaTo for Office Word...");
                // This is the add-in's own install folder. The language .properties files are
                // looked up there first.
                appPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                 
                // Logging startup config
                Logger.Instance.info("User Shell Folder= " + myDocumentskey.Name);
                Logger.Instance.info("RegistryKey= " + REGISTRY_KEY);
                Logger.Instance.info("Path= " + tmpPath);
            }
            catch (Exception)
            {
                // On failure the host is asked to exit, but the code below still runs, using
                // appPath and the config as they stand.
                System.Windows.Forms.Application.Exit();
            }

            // Int32.Parse throws on a version string that is not a plain integer, such as "6.4",
            // which would abort initialization at this point.
            int normetorVersion = Int32.Parse(configXML.getVersion());
            // The web service client is created once with the credentials read at load time.
            normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());

            // Loading file system dictionary
            try
            {
                // If the catch above ran before appPath was set, appPath is null and concatenates
                // as empty. With language "xx", the path is then "\NORMETORAddin-xx.properties".
                String path = appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                Logger.Instance.info("Load dictionary =" + path);
                // If the constructor throws, dictionary stays null. The isEmpty check below also
                // sends a file that loaded with no entries on to the resource fallback.
                dictionary = new DictionaryHelper(path, iso_8859_1);
            }
            catch (Exception ex)
            {
                Logger.Instance.error("Error loading file system dictionary", ex);
            }

            // Loading resources dictionary
            if (dictionary == null || dictionary.isEmpty())
            {
                try
                {
                    // For language "xx" the name is
                    // "CyvaLia.resources.NORMETORAddin-xx.properties". It must match the embedded
                    // resource's name exactly.
                    String resource = "CyvaLia.resources.NORMETORAddin-" + configXML.getLanguage() + ".properties";
                    Logger.Instance.info("Load dictionary from resources =" + resource);
                    // GetManifestResourceStream returns null when no resource has that name. The
                    // DictionaryHelper error is then caught and logged.
                    using (Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
                    {
                        // The stream is disposed as soon as the constructor returns, so
                        // DictionaryHelper has to finish reading in its constructor.
                        dictionary = new DictionaryHelper(stream, iso_8859_1);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.error("Error loading resource dictionary", ex);
                }
            }

            // Last fallback is an empty dictionary, so the caption assignments below never operate
            // on null.
            if (dictionary == null)
            {
                dictionary = new DictionaryHelper();
            }

            // The add-in object gets the static configXML and docXML, so its state is shared with
            // this module and with loadDictionary.
            quasaToAddIn = new QuasaToAddIn(dictionary, configXML, docXML);
            // Until the first refreshIcons call, the flags hold whatever the CommandBarOption
            // constructor sets, and the click handlers read them as they are.
            commandBarOption = new CommandBarOption();
            imageToolBar = new ImageToolBar();
            imageLargeToolBar = new ImageLargeToolbar();

            // CommandBar
            cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");     
            // The same assignment as the line above. Only the result of the second one is kept.
            cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
            cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
            cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
            cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
            cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
            cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");
            cbbCompare.Caption = dictionary.getTranslation("addins.ribbon.commandBar.compare");
            cbbImportImage.Caption = dictionary.getTranslation("addins.ribbon.commandBar.import.image");
            
            // All command bar buttons share one image list. The Image values below are indexes
            // into it, e.g. help uses 9 and import image uses 12.
            cbbConfigure.ImageList = imageToolBar.get(); 
            // From here on the command bar buttons use imageToolBar's list, so the indexes used
            // below and in refreshIcons refer to its images, not to imageList1.
            cbbAdd.ImageList = imageToolBar.get();
            cbbEdit.ImageList = imageToolBar.get();
            cbbCheckIn.ImageList = imageToolBar.get();
            cbbCancel.ImageList = imageToolBar.get();
            cbbHelp.ImageList = imageToolBar.get();
            cbbCompare.ImageList = imageToolBar.get();
            cbbImportImage.ImageList = imageToolBar.get();
            cbbConfigure.Image = 0;
            cbbAdd.Image = 1;
            cbbEdit.Image = 2;
            cbbCheckIn.Image = 3;
            cbbCancel.Image = 4;
            cbbHelp.Image = 9;
            cbbCompare.Image = 10;
            // The highest index used is 12, so ImageToolBar's list must hold at least 13 images.
            cbbImportImage.Image = 12;
            // Black is the transparent color for the four state-dependent buttons, and light gray
            // for configure, help, compare and import image.
            cbbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            cbbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            cbbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            cbbConfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            cbbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            cbbCompare.ImageTransparentColor = System.Drawing.Color.LightGray;
            cbbImportImage.ImageTransparentColor = System.Drawing.Color.LightGray;

            // RibbonButton
            rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
            rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
            rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
            rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
            rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
            rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");
            rbCompare.Caption = dictionary.getTranslation("addins.ribbon.commandBar.compare");
            
            // rbHelp and rbImportImage are not reassigned here. They keep imageList1 with indexes
            // 6 ("help.gif") and 9 ("picture_add.png") from the designer.
            rbconfigure.ImageList = imageToolBar.get();
            rbAdd.ImageList = imageToolBar.get();
            rbEdit.ImageList = imageToolBar.get();
            rbCheckIn.ImageList = imageToolBar.get();
            rbCancel.ImageList = imageToolBar.get();
            rbCompare.ImageList = imageToolBar.get();

            // This list is resized to 32x32, but the ribbon buttons below are given imageToolBar's
            // list, not this one.
            imageLargeToolBar.get().ImageSize = new System.Drawing.Size(32, 32);
            // These indexes now point into imageToolBar's list. For example, rbEdit moves from
            // designer index 4 to 2.
            rbconfigure.Image = 0;
            rbAdd.Image = 1;
            rbEdit.Image = 2;
            rbCheckIn.Image = 3;
            rbCancel.Image = 4;
            rbCompare.Image = 10;
            rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            rbCompare.ImageTransparentColor = System.Drawing.Color.LightGray;

            // RibbonTab
            String caption = dictionary.getTranslation("addins.main.tab.caption");
            // A missing, empty or untranslated caption, where the key itself comes back, falls
            // back to the fixed "QuasaTo" tab name.
            if (caption != null && !caption.Equals(String.Empty) && !caption.Equals("addins.main.tab.caption"))
            {
                // A translated caption replaces the fixed "QuasaTo" tab name.
                ribbonTabNORMETOR.Caption = caption;
            }
            else
            {
                ribbonTabNORMETOR.Caption = "QuasaTo";
            }

            // Command bar buttons start enabled. The first DocumentChange then sets their icons
            // through refreshIcons.
            enabledButtons();
            // Set last, so getInstance() only returns a module whose dictionary, option and add-in
            // objects all exist.
            instance = this;
        }

        /// <summary>
        /// Lets other code switch the bottom task pane on. The add, checkin and cancel handlers
        /// switch it off again after they act.
        /// </summary>
        public void showTaskPane(bool enabled)
        {
            adxWordTaskPanesCollectionItem2.Enabled = enabled;
        }

         private void rbCompare_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
         {
             Logger.Instance.info("QuasaTo[Office Word] User action: press compare button");
             // Compare is enabled only in the QuasaTo-document state, and it opens the version
             // history of the active document.
             if (commandBarOption.isCompare())
             {
                 quasaToAddIn.showVersionHistoryForm(WordApp.ActiveDocument);
             }
         }

         private void cbbCompare_Click(object sender)
         {
             Logger.Instance.info("QuasaTo[Office Word] User action: press compare button");
             if (commandBarOption.isCompare())
             {
                 quasaToAddIn.showVersionHistoryForm(WordApp.ActiveDocument);
             }
         }

         /// <summary>
         /// Reads the saved config into the static configXML before checking the credentials.
         /// </summary>
         private void userAndPasswordDefined()
         {
            configXML.ReadConfig();
            // Treats an empty user or password in the saved config as first use and opens the
            // configuration form once at startup.
            if (configXML.getUser() == String.Empty || configXML.getPassword() == String.Empty)
            {
                Logger.Instance.info("QuasaTo[Office Word] First use: true.");
                quasaToAddIn.showConfigurationForm();
            }
            else
            {
                Logger.Instance.info("QuasaTo[Office Word] First use: false.");
            }
         }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            Logger.Instance.info("AddinModule (AddinModule_AddinStartupComplete): run userAndPasswordDefined()");
            // Captions are applied before the first-use form opens, so the ribbon is already
            // translated while the user fills in settings.
            refresh();
            // Runs after AddinInitialize has created quasaToAddIn, which the first-use form needs.
            userAndPasswordDefined();
        }

        /// <summary>
        /// Import image is not gated by any CommandBarOption flag and works in every document
        /// state.
        /// </summary>
        private void cbbImportImage_Click(object sender)
        {
            // The same log text is used by the ribbon handler below, so both entry points are
            // logged identically.
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press import image button");
            quasaToAddIn.showExplorerImageForm();
        }

        /// <summary>
        /// The ribbon twin of cbbImportImage_Click.
        /// </summary>
        private void rbImportImage_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press import image button");
            quasaToAddIn.showExplorerImageForm();
        }
     }
 }
