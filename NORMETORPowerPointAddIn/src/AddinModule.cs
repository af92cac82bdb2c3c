/*
 * Runs a PowerPoint add-in on Add-in Express that offers a command bar and a ribbon tab with
 * configure, add, edit, check-in, cancel, import-image and help buttons, and passes most clicks to
 * quasaToAddIn. AddinModule_AddinInitialize builds everything in order: the working folder under
 * the user's Documents folder, the logger, the web service client, the translation dictionary
 * (disk file, then embedded resource, then empty), the helper objects, and the button captions,
 * images and handlers. The PowerPoint WindowActivate and PresentationClose events then call
 * refreshIcons. That method asks docXML whether the active presentation is one of its documents
 * and sets four flags in commandBarOption to match, along with the button images and ribbon
 * states. Click handlers check those same flags before acting. AddinModule_AddinStartupComplete
 * runs after initialization, reapplies captions and opens the configuration form when no user or
 * password is stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using com.quasato.util;

using com.quasato.sdk4csharp;

using AddinExpress.MSO;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Win32;
using System.Text;

namespace NORMETORPowerPointAddIn
{
    /// <summary>
    /// Guid and ProgId identify the COM class that Office loads; AddinRegister and AddinUnregister
    /// add and remove its registration.
    /// </summary>
    [Guid("E38F4BFF-21CC-4EE7-AC40-FBC09F6CC4AB")]
    [ProgId("NORMETORPowerPointAddIn.AddinModule")]
    public class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Opened read-only for the current user and kept open for the life of the process; every
        /// ConfigXML in this class is built from this handle and REGISTRY_KEY.
        /// </summary>
        public static RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders\\");
        
        /// <summary>
        /// Name of the subfolder created inside the Documents folder; tmpPath and the log files
        /// live there.
        /// </summary>
        public static string DEFAULT_FOLDER_NAME = "QuasaTo";
        public static string REGISTRY_KEY = "Personal";

        public static string DOWNLOAD_FOLDER = "NORMETORFiles";
        public static string NORMETOR_VERSION = "6.4"; 
        /// <summary>
        /// Static fields initialize in declaration order, so myDocumentskey, REGISTRY_KEY and
        /// NORMETOR_VERSION must stay declared above this line. If they were moved below it, they would
        /// still be null when this constructor runs.
        /// </summary>
        public static ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
        /// <summary>
        /// Passed to QuasaToAddIn at startup and by loadDictionary; refreshIcons reads its document
        /// list through quasaToAddIn.getDocXML() instead of this field.
        /// </summary>
        public static DocumentXML docXML = new DocumentXML();
        /// <summary>
        /// Null until AddinModule_AddinInitialize sets it to the Documents folder joined with
        /// DEFAULT_FOLDER_NAME.
        /// </summary>
        public static string tmpPath;
        /// <summary>
        /// Once AddinModule_AddinInitialize finishes this is never null, because its last fallback
        /// builds an empty DictionaryHelper; loadDictionary can replace it later.
        /// </summary>
        private DictionaryHelper dictionary;
        private QuasaToAddIn quasaToAddIn;
        /// <summary>
        /// Holds the add, edit, check-in and cancel flags that refreshIcons sets and each matching
        /// click handler checks before doing anything.
        /// </summary>
        private CommandBarOption commandBarOption;
        private ImageToolBar imageToolBar;
        /// <summary>
        /// Encoding used to read the .properties translation files, whether they come from disk or
        /// from embedded resources.
        /// </summary>
        public static Encoding iso_8859_1 = Encoding.GetEncoding("iso-8859-1");
        private ImageList imageList1;
        private ImageLargeToolbar imageLargeToolBar;
        /// <summary>
        /// Created in AddinModule_AddinInitialize; if connecting with the stored credentials
        /// throws, it is rebuilt from the host alone.
        /// </summary>
        public static NORMETORWebservice normetorWebservice;
        private ADXRibbonBox adxRibbonBox1;
        /// <summary>
        /// Assigned as the very last step of AddinModule_AddinInitialize, so getInstance returns
        /// null before that point.
        /// </summary>
        public static AddinModule instance;
        private ADXRibbonButton rbImportImage;
        private ADXCommandBarButton cbbImportImage;
        /// <summary>
        /// Folder of the running assembly with no trailing separator; both dictionary file paths
        /// are built by appending to it.
        /// </summary>
        public static string appPath;
        /// <summary>
        /// Extensions are joined by hyphens and each keeps its leading dot, for example ".png" and
        /// ".svg".
        /// </summary>
        public static string imageExtensions = ".emf-.wmf-.jpg-.jpeg-.png-.gif-.bmp-.jfif-.dib-.rle-.emz-.wmz-.tif-.tiff-.svg";
        /// <summary>
        /// The command bar lists Excel, Word, PowerPoint and InfoPath as supported hosts, but the
        /// module itself sets SupportedApps to PowerPoint only.
        /// </summary>
        private ADXCommandBar commandBarNORMETOR;
        private ADXCommandBarButton cbbConfigure;
        private ADXCommandBarButton cbbAdd;
        private ADXCommandBarButton cbbEdit;
        private ADXCommandBarButton cbbCheckIn;
        private ADXCommandBarButton cbbCancel;
        private ADXCommandBarButton cbbHelp;
        private ADXRibbonTab ribbonTabNORMETOR;
        private ADXRibbonGroup ribbonGroup;
        private ADXRibbonButton rbconfigure;
        private ADXRibbonButton rbAdd;
        private ADXRibbonButton rbEdit;
        private ADXRibbonButton rbCheckIn;
        private ADXRibbonButton rbCancel;
        private ADXRibbonButton rbHelp;
        /// <summary>
        /// Source of the WindowActivate and PresentationClose events; handlers are attached in
        /// AddinModule_AddinInitialize, not in the designer code.
        /// </summary>
        private ADXPowerPointAppEvents adxPowerPointEvents;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Turns on visual styles for the Windows Forms UI and builds the designer controls;
        /// captions, images and most click handlers are only attached later in
        /// AddinModule_AddinInitialize.
        /// </summary>
        public AddinModule()
        {            
            Application.EnableVisualStyles();      
            InitializeComponent();
        }

        /// <summary>
        /// Returns the field set at the end of initialization; unlike CurrentInstance, it does not
        /// ask Add-in Express for the module.
        /// </summary>
        public static AddinModule getInstance()
        {
            return instance;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support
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
            this.ribbonTabNORMETOR = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.ribbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonBox1 = new AddinExpress.MSO.ADXRibbonBox(this.components);
            this.rbconfigure = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.rbAdd = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbEdit = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCheckIn = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbCancel = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.rbHelp = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxPowerPointEvents = new AddinExpress.MSO.ADXPowerPointAppEvents(this.components);
            this.rbImportImage = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.cbbImportImage = new AddinExpress.MSO.ADXCommandBarButton(this.components);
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
            this.commandBarNORMETOR.Controls.Add(this.cbbImportImage);
            this.commandBarNORMETOR.Controls.Add(this.cbbHelp);
            this.commandBarNORMETOR.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)((((AddinExpress.MSO.ADXOfficeHostApp.ohaExcel | AddinExpress.MSO.ADXOfficeHostApp.ohaWord) 
            | AddinExpress.MSO.ADXOfficeHostApp.ohaPowerPoint) 
            | AddinExpress.MSO.ADXOfficeHostApp.ohaInfoPath)));
            this.commandBarNORMETOR.UpdateCounter = 24;
            // 
            // cbbConfigure
            // 
            this.cbbConfigure.Caption = "cbbConfigure";
            this.cbbConfigure.ControlTag = "f652a373-e9e2-44fd-b80c-15d46bc39dc5";
            this.cbbConfigure.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbConfigure.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbConfigure.UpdateCounter = 11;
            // 
            // cbbAdd
            // 
            this.cbbAdd.Caption = "cbbAdd";
            this.cbbAdd.ControlTag = "becc3145-8eaf-4dd2-9f2e-3f08bd18ef0b";
            this.cbbAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbAdd.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbAdd.UpdateCounter = 9;
            // 
            // cbbEdit
            // 
            this.cbbEdit.Caption = "cbbEdit";
            this.cbbEdit.ControlTag = "952fc0f5-2b5c-40bb-8890-122d7862fd7a";
            this.cbbEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbEdit.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbEdit.UpdateCounter = 9;
            // 
            // cbbCheckIn
            // 
            this.cbbCheckIn.Caption = "cbbCheckIn";
            this.cbbCheckIn.ControlTag = "0e1d9890-548b-4b30-893d-9b107b30ee8a";
            this.cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCheckIn.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCheckIn.UpdateCounter = 9;
            // 
            // cbbCancel
            // 
            this.cbbCancel.Caption = "cbbCancel";
            this.cbbCancel.ControlTag = "89fcb4e1-da93-4b5f-8524-7b4cfb4ba6af";
            this.cbbCancel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCancel.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCancel.UpdateCounter = 9;
            // 
            // cbbHelp
            // 
            this.cbbHelp.Caption = "cbbHelp";
            this.cbbHelp.ControlTag = "f979267a-c4c6-42dd-929c-fa5e17c7ac07";
            this.cbbHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbHelp.UpdateCounter = 9;
            // 
            // ribbonTabNORMETOR
            // 
            this.ribbonTabNORMETOR.Caption = "QuasaTo";
            this.ribbonTabNORMETOR.Controls.Add(this.ribbonGroup);
            this.ribbonTabNORMETOR.Id = "adxRibbonTab_fddd67ed0e234fb799245ccc5da1dad1";
            this.ribbonTabNORMETOR.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // ribbonGroup
            // 
            this.ribbonGroup.Caption = "QuasaTo";
            this.ribbonGroup.Controls.Add(this.adxRibbonBox1);
            this.ribbonGroup.Id = "adxRibbonGroup_03c804e68d6a469fa7ad280301fafa58";
            this.ribbonGroup.Image = 6;
            this.ribbonGroup.ImageList = this.imageList1;
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // adxRibbonBox1
            // 
            this.adxRibbonBox1.BoxStyle = AddinExpress.MSO.ADXRibbonXBoxStyle.Vertical;
            this.adxRibbonBox1.Controls.Add(this.rbconfigure);
            this.adxRibbonBox1.Controls.Add(this.rbAdd);
            this.adxRibbonBox1.Controls.Add(this.rbEdit);
            this.adxRibbonBox1.Controls.Add(this.rbCheckIn);
            this.adxRibbonBox1.Controls.Add(this.rbCancel);
            this.adxRibbonBox1.Controls.Add(this.rbImportImage);
            this.adxRibbonBox1.Controls.Add(this.rbHelp);
            this.adxRibbonBox1.Id = "adxRibbonBox_999cb6af42fd425dbd6c5f40573ad859";
            this.adxRibbonBox1.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // rbconfigure
            // 
            this.rbconfigure.Caption = "rbconfigure";
            this.rbconfigure.Id = "adxRibbonButton_ef63d18d2a444d899324f6efa5589013";
            this.rbconfigure.Image = 0;
            this.rbconfigure.ImageList = this.imageList1;
            this.rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbconfigure.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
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
            this.imageList1.Images.SetKeyName(6, "help.png");
            this.imageList1.Images.SetKeyName(7, "logo.gif");
            this.imageList1.Images.SetKeyName(8, "quasato.gif");
            this.imageList1.Images.SetKeyName(9, "picture_add.png");
            // 
            // rbAdd
            // 
            this.rbAdd.Caption = "rbAdd";
            this.rbAdd.Id = "adxRibbonButton_7f3dcd4590d94ffe8a334567b88c2148";
            this.rbAdd.Image = 1;
            this.rbAdd.ImageList = this.imageList1;
            this.rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbAdd.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // rbEdit
            // 
            this.rbEdit.Caption = "rbEdit";
            this.rbEdit.Id = "adxRibbonButton_9613c0fe4d4a4602a3b1bc584d76bb59";
            this.rbEdit.Image = 4;
            this.rbEdit.ImageList = this.imageList1;
            this.rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbEdit.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // rbCheckIn
            // 
            this.rbCheckIn.Caption = "rbCheckIn";
            this.rbCheckIn.Id = "adxRibbonButton_0058477624a14cb185d54a27f8fbf4f9";
            this.rbCheckIn.Image = 3;
            this.rbCheckIn.ImageList = this.imageList1;
            this.rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCheckIn.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // rbCancel
            // 
            this.rbCancel.Caption = "rbCancel";
            this.rbCancel.Id = "adxRibbonButton_d0d2edf377aa464cae8a78a5242c7d83";
            this.rbCancel.Image = 2;
            this.rbCancel.ImageList = this.imageList1;
            this.rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCancel.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // rbHelp
            // 
            this.rbHelp.Caption = "rbHelp";
            this.rbHelp.Id = "adxRibbonButton_99ba4d4e7e6148e094d0ff609427b1b3";
            this.rbHelp.Image = 6;
            this.rbHelp.ImageList = this.imageList1;
            this.rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbHelp.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            // 
            // rbImportImage
            // 
            this.rbImportImage.Caption = "rbImportImage";
            this.rbImportImage.Id = "adxRibbonButton_7a984f99215445f2b28b075ac552cdca";
            this.rbImportImage.Image = 9;
            this.rbImportImage.ImageList = this.imageList1;
            this.rbImportImage.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbImportImage.Ribbons = AddinExpress.MSO.ADXRibbons.msrPowerPointPresentation;
            this.rbImportImage.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbImportImage_OnClick);
            // 
            // cbbImportImage
            // 
            this.cbbImportImage.Caption = "cbbImportImage";
            this.cbbImportImage.ControlTag = "506a152e-8378-4f9a-830b-e90c510be2f5";
            this.cbbImportImage.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbImportImage.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbImportImage.UpdateCounter = 5;
            this.cbbImportImage.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbImportImage_Click);
            // 
            // AddinModule
            // 
            this.AddinName = "NORMETORPowerPointAddIn";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaPowerPoint;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
        }
        #endregion

        #region UTILS
        /// <summary>
        /// [Required by Add-in Express]
        /// Required module registration function
        /// </summary>
        /// <param name="t"></param>
        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            // Runs during COM registration so Add-in Express can write the entries Office uses to
            // find and load the add-in.
            ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// [Required by Add-in Express]
        /// Required module unregistration function
        /// </summary>
        /// <param name="t"></param>
        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }

        /// <summary>
        /// [Required by Add-in Express]
        /// </summary>
        /// <returns></returns>
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container if it is still null, so callers never get null back.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// [Required by Add-in Express]
        /// Return a reference to the module instance as _AddinModule
        /// </summary>
        public static AddinModule CurrentInstance
        {
            get
            {
                // Uses an as cast, so this is null when the current Add-in Express module is not
                // an AddinModule.
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// Native Document application object
        /// </summary>
        public PowerPoint._Application PowerPointApp
        {
            get
            {
                // Also uses an as cast; the result is null if the host object is not a PowerPoint
                // application.
                return this.HostApplication as PowerPoint._Application;
            }
        }
        #endregion

        #region BUTTON MANAGEMENT
        /// <summary>
        /// configureButton_Click
        /// </summary>
        /// <param name="sender"></param>
        private void configureButton_Click(object sender)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press configuration button");
            
            // Opens the configuration form, reads the saved settings through a fresh ConfigXML
            // built from the same key and version, and then enables the four command-bar buttons.
            quasaToAddIn.showConfigurationForm();
            ConfigXML cXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            cXML.ReadConfig();
            enabledButtons();
        }

        /// <summary>
        /// checkinButton_Click
        /// </summary>
        /// <param name="sender"></param>
        private void checkinButton_Click(object sender)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press checkin button");
            
            // refreshIcons only swaps the command-bar images and never disables these buttons, so
            // this flag check is what stops a check-in when the active presentation is not one of
            // docXML's documents.
            if (commandBarOption.isCheckin())
            {
                quasaToAddIn.checkin(PowerPointApp.ActivePresentation);
            }
        }

        /// <summary>
        /// editButton_Click
        /// </summary>
        /// <param name="sender"></param>
        private void editButton_Click(object sender)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press edit button");
            
            if (commandBarOption.isEdit())
            {
                // Edit receives the whole Presentations collection rather than only the active
                // presentation.
                quasaToAddIn.showExplorerForm(PowerPointApp.Presentations);
            }
        }

        /// <summary>
        /// cancelCheckoutButton_Click
        /// </summary>
        /// <param name="sender"></param>
        private void cancelCheckoutButton_Click(object sender)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press cancel button");
            
            if (commandBarOption.isCancelCheckin())
            {
                quasaToAddIn.cancelCheckout(PowerPointApp.ActivePresentation);
            }
        }

        /// <summary>
        /// helpButton_Click
        /// </summary>
        /// <param name="sender"></param>
        private void helpButton_Click(object sender)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press help button");

            // Opens the help page with the system's default handler for web addresses; the
            // returned Process is not used.
            Process proc = Process.Start("https://docs.example/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// addButton_Click
        /// </summary>
        /// <param name="sender"></param>
        private void addButton_Click(object sender)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press add button");
         
            // The add flag is on only when refreshIcons found an open presentation whose path
            // docXML.isQuasaToDocument did not recognize.
            if (commandBarOption.isAdd())
            {
                quasaToAddIn.showTreeForm(PowerPointApp.ActivePresentation);
            }
        }

        /// <summary>
        /// helpRibbonButton_OnClick
        /// </summary>
        /// <param name="sender"></param>
        private void helpRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press help button");
            
            // Ribbon counterpart of helpButton_Click; it opens the same page.
            Process proc = Process.Start("https://docs.example/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// cancelcheckoutRibbonButton_OnClick
        /// </summary>
        /// <param name="sender"></param>
        private void cancelcheckoutRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press cancel button");
            
            // Same flag check as cancelCheckoutButton_Click; refreshIcons also disables this
            // ribbon button when the flag is off.
            if (commandBarOption.isCancelCheckin())
            {
                quasaToAddIn.cancelCheckout(PowerPointApp.ActivePresentation);
            }
        }

        /// <summary>
        /// checkinRibbonButton_OnClick
        /// </summary>
        /// <param name="sender"></param>
        private void checkinRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press checkin button");
            
            // Same flag check and call as checkinButton_Click, applied to the active presentation.
            if (commandBarOption.isCheckin())
            {
                quasaToAddIn.checkin(PowerPointApp.ActivePresentation);
            }
        }

        /// <summary>
        /// editRibbonButton_OnClick
        /// </summary>
        /// <param name="sender"></param>
        private void editRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press edit button");

            // Same as editButton_Click: the full Presentations collection goes to the explorer
            // form.
            if (commandBarOption.isEdit())
            {
                quasaToAddIn.showExplorerForm(PowerPointApp.Presentations);
            }
        }

        /// <summary>
        /// addRibbonButton_OnClick
        /// </summary>
        /// <param name="sender"></param>
        private void addRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press add button");
         
            // Same as addButton_Click: the tree form gets the active presentation only when the
            // add flag is set.
            if (commandBarOption.isAdd())
            {
                quasaToAddIn.showTreeForm(PowerPointApp.ActivePresentation);
            }
        }

        /// <summary>
        /// configurationRibbonButton_OnClick
        /// </summary>
        /// <param name="sender"></param>
        private void configurationRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press configuration button");
            
            // Same steps as configureButton_Click; only the command-bar buttons are enabled here,
            // and the ribbon buttons keep the state from the last refreshIcons call.
            quasaToAddIn.showConfigurationForm();
            ConfigXML cXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            cXML.ReadConfig();
            enabledButtons();
        }

        /// <summary>
        /// adxPowerPointEvents_PresentationClose
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hostObj"></param>
        private void adxPowerPointEvents_PresentationClose(object sender, object hostObj)
        {
            // A count of 1 is treated as the last presentation closing; refreshIcons(null) then
            // leaves only Edit available.
            if (PowerPointApp.Presentations.Count == 1)
            {
                refreshIcons(null);                
            }
        }

        /// <summary>
        /// adxPowerPointEvents_WindowActivate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hostObj"></param>
        private void adxPowerPointEvents_WindowActivate(object sender, object hostObj, object window)
        {
            try
            {
                // A null hostObj means there is no window to look at, so the state resets through
                // the null path.
                if (hostObj != null)
                {
                    PowerPoint._Presentation pr = PowerPointApp.ActivePresentation;
                    // FullName is the saved path, for example "C:\Docs\deck.pptx", and
                    // docXML.isQuasaToDocument looks it up as given.
                    refreshIcons(pr.FullName);
                }
                else
                {
                    refreshIcons(null);
                }
            }
            catch (Exception exc)
            {
                // Failures here are shown to the user in a message box instead of being logged,
                // and the button state stays as it was before the event.
                string errorMessage = "NORMETORPowerPointAddIn - (Application_DocumentChange)" + "\n" + exc.Message + "\n\n" + exc.StackTrace;
                MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Changes only the Enabled state of the command-bar buttons; ribbon buttons and images are
        /// not touched.
        /// </summary>
        private void disabledButtons()
        {
            cbbAdd.Enabled = false;
            cbbCheckIn.Enabled = false;
            cbbCancel.Enabled = false;
            cbbEdit.Enabled = false;
        }

        /// <summary>
        /// Changes only the Enabled state of the command-bar buttons; refreshIcons sets the ribbon
        /// Enabled state and all images separately.
        /// </summary>
        private void enabledButtons()
        {
            cbbAdd.Enabled = true;
            cbbCheckIn.Enabled = true;
            cbbCancel.Enabled = true;
            cbbEdit.Enabled = true;
        }

        /// <summary>
        /// refreshIcons
        /// </summary>
        /// <param name="localFileName"></param>
        private void refreshIcons(string localFileName)
        {
            try
            {
                // This local docXML comes from quasaToAddIn and hides the static field with the
                // same name; refresh() runs before every lookup.
                DocumentXML docXML = quasaToAddIn.getDocXML();
                docXML.refresh();
                             
                // There are three outcomes. A recognized path enables only check-in and cancel.
                // Any other path enables only add and edit. A null path, or no open presentations,
                // enables only edit.
                if (localFileName != null && PowerPointApp.Presentations.Count > 0)
                {
                    // Example: activating a presentation that docXML lists turns add and edit off
                    // and check-in and cancel on; a new unsaved deck gives the opposite.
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


                #region ENABLE COMMAND BAR BUTTONS
                // Each flag sets three things: the command-bar image, the ribbon image and the
                // ribbon Enabled state. Command-bar buttons only switch to the _DISABLED image and
                // stay clickable.
                if (commandBarOption.isAdd())
                {
                    cbbAdd.Image = ImageToolBar.IMG_TOOLBAR_ADD;
                    rbAdd.Image = ImageToolBar.IMG_TOOLBAR_ADD;
                    rbAdd.Enabled = true;
                }
                else
                {
                    cbbAdd.Image = ImageToolBar.IMG_TOOLBAR_ADD_DISABLED;
                    rbAdd.Image = ImageToolBar.IMG_TOOLBAR_ADD_DISABLED;
                    rbAdd.Enabled = false;
                }

                if (commandBarOption.isEdit())
                {
                    cbbEdit.Image = ImageToolBar.IMG_TOOLBAR_EDIT;
                    rbEdit.Image = ImageToolBar.IMG_TOOLBAR_EDIT;
                    rbEdit.Enabled = true;
                }
                else
                {
                    cbbEdit.Image = ImageToolBar.IMG_TOOLBAR_EDIT_DISABLED;
                    rbEdit.Image = ImageToolBar.IMG_TOOLBAR_EDIT_DISABLED;
                    rbEdit.Enabled = false;
                }

                if (commandBarOption.isCheckin())
                {
                    cbbCheckIn.Image = ImageToolBar.IMG_TOOLBAR_CHECKIN;
                    rbCheckIn.Image = ImageToolBar.IMG_TOOLBAR_CHECKIN;
                    rbCheckIn.Enabled = true;
                }
                else
                {
                    cbbCheckIn.Image = ImageToolBar.IMG_TOOLBAR_CHECKIN_DISABLED;
                    rbCheckIn.Image = ImageToolBar.IMG_TOOLBAR_CHECKIN_DISABLED;
                    rbCheckIn.Enabled = false;
                }

                if (commandBarOption.isCancelCheckin())
                {
                    cbbCancel.Image = ImageToolBar.IMG_TOOLBAR_CANCELCHECKOUT;
                    rbCancel.Image = ImageToolBar.IMG_TOOLBAR_CANCELCHECKOUT;
                    rbCancel.Enabled = true;
                }
                else
                {
                    cbbCancel.Image = ImageToolBar.IMG_TOOLBAR_CANCELCHECKOUT_DISABLED;
                    rbCancel.Image = ImageToolBar.IMG_TOOLBAR_CANCELCHECKOUT_DISABLED;
                    rbCancel.Enabled = false;
                }
                #endregion
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            catch (Exception ex)
            {
                // Any non-COM exception goes back to the event that called this method; COM errors
                // above are dropped silently and leave the flags partly updated.
                throw ex;
            }
        }

        /// <summary>
        /// loadDictionary
        /// </summary>
        public void loadDictionary()
        {
            try
            {
                // Configuration is reread first, so a language changed in the configuration form
                // picks the matching .properties file.
                configXML.ReadConfig();
                // There is no resource fallback here. If loading fails, the previous dictionary
                // stays in place, quasaToAddIn is not refreshed, and the error is only logged.
                string fileDictionaryPath = AddinModule.appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                // quasaToAddIn must already exist, so this only works after
                // AddinModule_AddinInitialize has finished; captions stay unchanged until
                // refresh() runs.
                dictionary = new DictionaryHelper(fileDictionaryPath, AddinModule.iso_8859_1);
                quasaToAddIn.refresh(dictionary, configXML, docXML);
            }
            catch (System.Exception exc)
            {
                // Logger
                Logger.Instance.error("Error loading file system dictionary", exc);
            }
        }

        /// <summary>
        /// refresh
        /// </summary>
        public void refresh()
        {
            #region BUTTONS COMMANDBARRIBBON
            // Reapplies every command-bar and ribbon caption from the current dictionary,
            // including the import-image captions; images, enabled states and the tab caption are
            // not touched.
            if (true)
            {
                // Keys are used exactly as written, including "cheking", so they must match the
                // entries in the .properties file.
                cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
                cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
                cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
                cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
                cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
                cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");
                this.cbbImportImage.Caption = dictionary.getTranslation("addins.ribbon.commandBar.import.image");
            }
            #endregion

            #region RIBBON BUTTONS
            if (true)
            {
                rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
                rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
                rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
                rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
                rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
                rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");
                this.rbImportImage.Caption = dictionary.getTranslation("addins.ribbon.button.import.image");
            }
            #endregion
        }
        #endregion


        #region INITIALIZE & STARTUP
        /// <summary>
        /// AddinModule_AddinInitialize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
		{
			try 
			{
                // The Documents folder plus "QuasaTo". If the "Personal" value is missing, the null
                // string makes Path.Combine throw and the catch below runs.
                tmpPath = System.IO.Path.Combine((string)myDocumentskey.GetValue(REGISTRY_KEY), AddinModule.DEFAULT_FOLDER_NAME);
                // The folder is created on first run; the logger is pointed at it next, so it must
                // exist before logging starts.
                if (!Directory.Exists(AddinModule.tmpPath))
                {
                    Directory.CreateDirectory(AddinModule.tmpPath);
                }
                
                // Change Logger path
                Logger.Instance.changeLogPath(AddinModule.tmpPath);
                Logger.Instance.changeLogName("PowerPointAddin");
                // Debug level is set for every session, so user actions and startup paths are all
                // written to the log in tmpPath.
                Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                Logger.Instance.enableMessageBox(true);
                
                // Logger user and registry key info
                Logger.Instance.info("Starting QuasaTo for Office PowerPoint...");
                // BaseDirectory ends with a separator, so GetDirectoryName returns the folder
                // itself: "C:\Addin\" becomes "C:\Addin".
                AddinModule.appPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                // Logs the registry key, the value name and the resulting folder, so the log shows
                // where the working files were placed.
                Logger.Instance.info("User Shell Folder= " + AddinModule.myDocumentskey.Name);
                Logger.Instance.info("RegistryKey= " + AddinModule.REGISTRY_KEY);
                Logger.Instance.info("Path= " + AddinModule.tmpPath);
			}
            catch(System.Exception)
            {
                Application.Exit();
            }

            #region Add-In Initialization
            
            // 0.- Get Add-In version
            int version = int.Parse(configXML.getVersion());

            // 1.- Get WebServices
            try
            {
                // Connects with the host, user and password held in the static configXML.
                normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
            }
            catch (System.Exception exc)
            {
                // Not configured yet (first start) or no server: the add-in still starts, so Configure can set it up.
                Logger.Instance.info("Not connected to NORMETOR: " + exc.Message);
                normetorWebservice = new NORMETORWebservice(configXML.getHost());
            }

            // 2.- Get Dictionary
            try
            {
                // For language "es-ES" this gives "<appPath>\NORMETORAddin-es-ES.properties", read as
                // ISO-8859-1.
                string fileDictionaryPath = AddinModule.appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                Logger.Instance.info("Load dictionary =" + fileDictionaryPath);
                // If reading throws, the error is logged and dictionary stays as it was; an empty
                // result is also possible. Both cases fall through to the resource check below.
                dictionary = new DictionaryHelper(fileDictionaryPath, AddinModule.iso_8859_1);
            }
            catch (System.Exception exc)
            { // Logger
                Logger.Instance.error("Error loading file system dictionary", exc);
            }
            // The fallback loads an embedded resource whose name follows the same language pattern
            // as the disk file, under the assembly's resources namespace.
            if (dictionary == null || dictionary.isEmpty())
            {
                try
                {
                    string resource = "NORMETORPowerPointAddIn.resources.NORMETORAddin-" + configXML.getLanguage() + ".properties";
                    Logger.Instance.info("Load dictionary from resources =" + resource);
                    // The using block disposes of the resource stream once DictionaryHelper has
                    // been built from it.
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
                    {
                        dictionary = new DictionaryHelper(stream, AddinModule.iso_8859_1);
                    }
                }
                catch (System.Exception exc)
                { // Logger
                    Logger.Instance.error("Error loading resource dictionary", exc);
                }
            }
            // This last fallback guarantees a non-null dictionary, so every getTranslation call
            // below, and later in refresh(), has an object to run on.
            if (dictionary == null)
            {
                dictionary = new DictionaryHelper();
            }

            // 3.- Get QuasaToAddIn
            quasaToAddIn = new QuasaToAddIn(dictionary, configXML, docXML);

            // 4.- Get CommandBoxOption
            commandBarOption = new CommandBarOption();

            // 5.- Get ImageOption
            imageToolBar = new ImageToolBar();

            // 6.- Get LargeImageOption
            imageLargeToolBar = new ImageLargeToolbar();

            #endregion

            #region BUTTON MANAGEMENT
            // COMMANDBAR_QUASATO
            if (true)
            {
                // Captions come from the "commandBar" keys; the ribbon buttons below use separate
                // "button" keys, so the two sets can be translated differently.
                cbbConfigure.Caption = dictionary.getTranslation("addins.ribbon.commandBar.configure");
                cbbAdd.Caption = dictionary.getTranslation("addins.ribbon.commandBar.add");
                cbbEdit.Caption = dictionary.getTranslation("addins.ribbon.commandBar.edit");
                cbbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cheking");
                cbbCancel.Caption = dictionary.getTranslation("addins.ribbon.commandBar.cancel");
                cbbHelp.Caption = dictionary.getTranslation("addins.ribbon.commandBar.help");
                this.cbbImportImage.Caption = dictionary.getTranslation("addins.ribbon.commandBar.import.image");

                // All command-bar buttons share the one ImageList from imageToolBar; the Image
                // values below are indexes into it, taken from the ImageToolBar constants.
                cbbConfigure.ImageList = imageToolBar.get();
                cbbAdd.ImageList = imageToolBar.get();
                cbbEdit.ImageList = imageToolBar.get();
                cbbCheckIn.ImageList = imageToolBar.get();
                cbbCancel.ImageList = imageToolBar.get();
                cbbHelp.ImageList = imageToolBar.get();
                this.cbbImportImage.ImageList = imageToolBar.get();

                cbbConfigure.Image = ImageToolBar.IMG_TOOLBAR_QUASATO;
                cbbAdd.Image = ImageToolBar.IMG_TOOLBAR_ADD;
                cbbEdit.Image = ImageToolBar.IMG_TOOLBAR_EDIT;
                cbbCheckIn.Image = ImageToolBar.IMG_TOOLBAR_CHECKIN;
                cbbCancel.Image = ImageToolBar.IMG_TOOLBAR_CANCELCHECKOUT;
                cbbHelp.Image = ImageToolBar.IMG_TOOLBAR_HELP;
                this.cbbImportImage.Image = ImageToolBar.IMG_TOOLBAR_IMPORT_IMAGE;

                // Black is the transparent color for the add, edit, check-in and cancel icons, and
                // light gray for configure, help and import image.
                cbbConfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
                cbbAdd.ImageTransparentColor = System.Drawing.Color.Black;
                cbbEdit.ImageTransparentColor = System.Drawing.Color.Black;
                cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
                cbbCancel.ImageTransparentColor = System.Drawing.Color.Black;
                cbbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
                this.cbbImportImage.ImageTransparentColor = System.Drawing.Color.LightGray;

                // These handlers are attached here rather than in the designer code;
                // cbbImportImage already has its handler from InitializeComponent, so it is not
                // added again.
                cbbConfigure.Click += new AddinExpress.MSO.ADXClick_EventHandler(configureButton_Click);
                cbbAdd.Click += new AddinExpress.MSO.ADXClick_EventHandler(addButton_Click);
                cbbEdit.Click += new AddinExpress.MSO.ADXClick_EventHandler(editButton_Click);
                cbbCheckIn.Click += new AddinExpress.MSO.ADXClick_EventHandler(checkinButton_Click);
                cbbHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(helpButton_Click);
                cbbCancel.Click += new AddinExpress.MSO.ADXClick_EventHandler(cancelCheckoutButton_Click);
            }
            if (true)
            {
                // rbImportImage gets no caption here; refresh() sets it when
                // AddinModule_AddinStartupComplete runs.
                rbAdd.Caption = dictionary.getTranslation("addins.ribbon.button.add");
                rbconfigure.Caption = dictionary.getTranslation("addins.ribbon.button.configure");
                rbCheckIn.Caption = dictionary.getTranslation("addins.ribbon.button.cheking");
                rbCancel.Caption = dictionary.getTranslation("addins.ribbon.button.cancel");
                rbHelp.Caption = dictionary.getTranslation("addins.ribbon.button.help");
                rbEdit.Caption = dictionary.getTranslation("addins.ribbon.button.edit");

                // rbHelp and rbImportImage keep imageList1 from the designer (images 6 and 9); the
                // other ribbon buttons switch to the shared imageToolBar list.
                rbconfigure.ImageList = imageToolBar.get();
                rbAdd.ImageList = imageToolBar.get();
                rbEdit.ImageList = imageToolBar.get();
                rbCheckIn.ImageList = imageToolBar.get();
                rbCancel.ImageList = imageToolBar.get();
                // Only the size of the large image list is set; none of the buttons shown here is
                // given that list.
                this.imageLargeToolBar.get().ImageSize = new System.Drawing.Size(32, 32);

                rbconfigure.Image = ImageToolBar.IMG_TOOLBAR_QUASATO;
                rbAdd.Image = ImageToolBar.IMG_TOOLBAR_ADD;
                rbEdit.Image = ImageToolBar.IMG_TOOLBAR_EDIT;
                rbCheckIn.Image = ImageToolBar.IMG_TOOLBAR_CHECKIN;
                rbCancel.Image = ImageToolBar.IMG_TOOLBAR_CANCELCHECKOUT;

                rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
                rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
                rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
                rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
                rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
                rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
                
                // The rbImportImage handler was attached in InitializeComponent, so only six
                // ribbon handlers are added here.
                rbconfigure.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(configurationRibbonButton_OnClick);
                rbAdd.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(addRibbonButton_OnClick);
                rbEdit.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(editRibbonButton_OnClick);
                rbCheckIn.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(checkinRibbonButton_OnClick);
                rbCancel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(cancelcheckoutRibbonButton_OnClick);
                rbHelp.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.helpRibbonButton_OnClick);
            }
            #endregion

            #region POWERPOINT EVENTS
            // These events are hooked only after quasaToAddIn and commandBarOption exist, because
            // refreshIcons uses both.
            this.adxPowerPointEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.adxPowerPointEvents_WindowActivate);
            this.adxPowerPointEvents.PresentationClose += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxPowerPointEvents_PresentationClose);
            #endregion

            // TAB CAPTION
            string tabCaption = dictionary.getTranslation("addins.main.tab.caption");
            // A translation that comes back equal to its own key is treated as missing, just like
            // null or empty, and the tab falls back to the fixed default caption.
            if ((tabCaption != null) && (!tabCaption.Equals(string.Empty)) && (!tabCaption.Equals("addins.main.tab.caption")))
            {
                ribbonTabNORMETOR.Caption = tabCaption;
            }
            else
            {
                ribbonTabNORMETOR.Caption = "QuasaTo";
            }

            // Starts in the no-document state, with only the edit flag on.
            refreshIcons(null);

            // All four command-bar buttons are then enabled; their images still show the disabled
            // look that refreshIcons picked for add, check-in and cancel.
            enabledButtons();
            instance = this;
		}

        /// <summary>
        /// userAndPasswordDefined
        /// </summary>
        private void userAndPasswordDefined()
        {
            // Rereads the settings so that values saved since startup are used in the check.
            configXML.ReadConfig();
            // Only an empty string counts as missing here, because the check compares with
            // string.Empty; when user or password is empty, the configuration form opens right
            // away.
            if (configXML.getUser() == string.Empty || configXML.getPassword() == string.Empty)
            {
                // Logger
                Logger.Instance.info("QuasaTo[Office PowerPoint] First use: true.");
                
                this.quasaToAddIn.showConfigurationForm();
            }
            else
            {
                // Logger
                Logger.Instance.info("QuasaTo[Office PowerPoint] First use: false.");
            }
        }

        /// <summary>
        /// AddinModule_AddinStartupComplete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // Logger
            Logger.Instance.info("AddinModule (AddinModule_AddinStartupComplete): run userAndPasswordDefined()");
            
            // Captions are reapplied before the first-use check, which fills in the import-image
            // ribbon caption that initialization skipped.
            refresh();
            userAndPasswordDefined();
        }

        /// <summary>
        /// UninstallControls
        /// Call this method from the Add-in Express automation interface
        /// </summary>
        public override void UninstallControls()
        {
            // Nothing is added to the base behaviour; Add-in Express removes the command bar and
            // ribbon controls.
            base.UninstallControls();
        }
        #endregion

        /// <summary>
        /// Import image has no flag check, so it works whether or not a presentation is open or
        /// known to docXML.
        /// </summary>
        private void rbImportImage_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press import image button");

            quasaToAddIn.showExplorerImageForm();
        }

        /// <summary>
        /// Command-bar counterpart of rbImportImage_OnClick; its Click handler is attached in
        /// InitializeComponent.
        /// </summary>
        private void cbbImportImage_Click(object sender)
        {
            // Logger
            Logger.Instance.info("QuasaTo[Office PowerPoint] User action: press import image button");

            quasaToAddIn.showExplorerImageForm();
        }
    }
}
