/*
 * Adds an Outlook add-in that puts configure, import, attachment, navigation and help buttons on
 * command bars, ribbons and context menus, and intercepts outgoing mail. On initialization it sets
 * up a log folder under the user's Documents folder, builds the shared web-service client from
 * ConfigXML, loads translations and wires every button to handlers that delegate to QuasaToAddIn.
 * On ItemSend, depending on the configured intercept option, interceptAttachment uploads each
 * non-embedded attachment to a year/month/day folder on the server, appends download links to the
 * body, optionally logs recipients through an SQL script, and strips the attachments. The static
 * fields configXML, docXML, normetorWebservice and instance are shared with the rest of the
 * add-in, and instance stays null until AddinInitialize has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using AddinExpress.MSO;
using AddinExpress.OL;
using com.quasato.sdk4csharp;
using System.Text;
using System.Configuration;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
namespace NORMETOROutlookAddIn
{
    /// <summary>
    ///   Represents the Add-in Express add-in module class.
    /// </summary>
    [ProgId("NORMETOROutlookAddIn.AddinModule")]
    [Guid("AE27ADC9-1254-4B80-A0D6-D3B5F4E7DF19")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        /// <summary>
        /// Opened once when the type is initialized; its "Personal" value is read as the Documents
        /// folder path by AddinInitialize, interceptAttachment and ConfigXML.
        /// </summary>
        public static RegistryKey myDocumentskey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\");
        /// <summary>
        /// Name of the subfolder under Documents that holds the log, the tmp folder and the SQL
        /// script file.
        /// </summary>
        public static string DEFAULT_FOLDER_NAME = "QuasaTo";
        public static string REGISTRY_KEY = "Personal";

        /// <summary>
        /// Passed to ConfigXML together with the registry key and value name when the static
        /// configuration object is built.
        /// </summary>
        public static string NORMETOR_VERSION = "6.4";
        /// <summary>
        /// Set in AddinInitialize to the Documents subfolder; interceptAttachment uses a local
        /// variable of the same name instead.
        /// </summary>
        public static string tmpPath;
        private DictionaryHelper dictionary;
        /// <summary>
        /// Shared configuration; each handler that needs fresh values calls ReadConfig on it before
        /// reading settings.
        /// </summary>
        public static ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
        public static DocumentXML docXML = new DocumentXML();
        /// <summary>
        /// Encoding used to read the translation .properties files, both from disk and from the
        /// embedded resource.
        /// </summary>
        public static Encoding iso_8859_1 = Encoding.GetEncoding("iso-8859-1");
        private QuasaToAddIn quasaToAddIn;
        private CommandBarOption commandBarOption;
        private ImageToolBar imageToolBar;
        private ImageLargeToolbar imageLargeToolBar;
        /// <summary>
        /// Created once in AddinInitialize from the host, user and password in configXML, and used
        /// for all uploads, folder checks and SQL logging.
        /// </summary>
        public static NORMETORWebservice normetorWebservice;
        /// <summary>
        /// Assigned as the last step of AddinInitialize, so getInstance returns null before
        /// initialization has completed.
        /// </summary>
        public static AddinModule instance;//To get this instance in static method run.
        /// <summary>
        /// Directory of the add-in assembly, set in AddinInitialize and used to find the
        /// NORMETORAddin-&lt;language&gt;.properties files.
        /// </summary>
        public static string appPath;

        private System.Windows.Forms.ImageList imageList1;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTab1;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton4;
        private AddinExpress.MSO.ADXCommandBarButton cbbImportAttachment;
        private AddinExpress.MSO.ADXRibbonContextMenu adxRibbonContextMenu1;
        private AddinExpress.MSO.ADXRibbonMenu adxRibbonMenu1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonImport;
        private AddinExpress.MSO.ADXContextMenu adxContextMenu1;
        private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup1;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonImport;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonImportAttach;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonImportAttach;
        private AddinExpress.OL.ADXOlFormsManager adxOlFormsManager1;
        private AddinExpress.OL.ADXOlFormsCollectionItem adxOlFormsCollectionItem1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton5;
        private AddinExpress.MSO.ADXOlInspectorCommandBar adxOlInspectorCommandBar1;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonConfig;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonAddAttach;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonHelp;
        private AddinExpress.MSO.ADXCommandBarButton cbbNavigation;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonNavigation;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton3;
        private AddinExpress.MSO.ADXCommandBarButton cbbHelp;
        private AddinExpress.MSO.ADXCommandBarButton cbbAdd;
        private AddinExpress.MSO.ADXCommandBarButton cbbConfigure;
        private AddinExpress.MSO.ADXCommandBar commandBarNORMETOR;
        private AddinExpress.MSO.ADXOutlookAppEvents adxOutlookEvents;

        private const int WM_USER = 0x0400;
        /// <summary>
        /// Private window message, WM_USER plus 1000, that the inspector activation handler sends
        /// to the module when the inspector command bar is not yet connected.
        /// </summary>
        private const int WM_SHOWOUTLOOKTOOLBAR = WM_USER + 1000;
        /// <summary>
        /// The inspector from the most recent InspectorActivate event, read by HideWordToolbar to
        /// reach that inspector's command bars.
        /// </summary>
        private object activeInspector;

        /// <summary>
        /// Visual styles are enabled before the designer components are created, so the forms the
        /// add-in shows use themed controls.
        /// </summary>
        public AddinModule()
        {
            Application.EnableVisualStyles();
            InitializeComponent();
        }
        /// <summary>
        /// Returns the module stored at the end of AddinInitialize, or null if initialization has
        /// not reached that point.
        /// </summary>
        public static AddinModule getInstance()
        {
            return instance;
        }
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.cbbHelp = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cbbAdd = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbConfigure = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.commandBarNORMETOR = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.cbbImportAttachment = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cbbNavigation = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxRibbonTab1 = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButton1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButton2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButton4 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButton5 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonNavigation = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButton3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonContextMenu1 = new AddinExpress.MSO.ADXRibbonContextMenu(this.components);
            this.adxRibbonMenu1 = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.adxRibbonButtonImport = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonImportAttach = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxContextMenu1 = new AddinExpress.MSO.ADXContextMenu(this.components);
            this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.adxCommandBarButtonImport = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxCommandBarButtonImportAttach = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxOlFormsManager1 = new AddinExpress.OL.ADXOlFormsManager(this.components);
            this.adxOlFormsCollectionItem1 = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
            this.adxOlInspectorCommandBar1 = new AddinExpress.MSO.ADXOlInspectorCommandBar(this.components);
            this.adxCommandBarButtonConfig = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxCommandBarButtonAddAttach = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxCommandBarButtonHelp = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            // 
            // cbbHelp
            // 
            this.cbbHelp.Caption = "cbbHelp";
            this.cbbHelp.ControlTag = "f979267a-c4c6-42dd-929c-fa5e17c7ac07";
            this.cbbHelp.Image = 6;
            this.cbbHelp.ImageList = this.imageList1;
            this.cbbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.cbbHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbHelp.UpdateCounter = 20;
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
            this.imageList1.Images.SetKeyName(7, "attach.gif");
            this.imageList1.Images.SetKeyName(8, "logo.gif");
            this.imageList1.Images.SetKeyName(9, "quasato.gif");
            this.imageList1.Images.SetKeyName(10, "find.png");
            // 
            // cbbAdd
            // 
            this.cbbAdd.Caption = "cbbAdd";
            this.cbbAdd.ControlTag = "becc3145-8eaf-4dd2-9f2e-3f08bd18ef0b";
            this.cbbAdd.Image = 1;
            this.cbbAdd.ImageList = this.imageList1;
            this.cbbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            this.cbbAdd.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbAdd.UpdateCounter = 18;
            // 
            // cbbConfigure
            // 
            this.cbbConfigure.Caption = "cbbConfigure";
            this.cbbConfigure.ControlTag = "f652a373-e9e2-44fd-b80c-15d46bc39dc5";
            this.cbbConfigure.Image = 0;
            this.cbbConfigure.ImageList = this.imageList1;
            this.cbbConfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.cbbConfigure.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbConfigure.UpdateCounter = 26;
            // 
            // commandBarNORMETOR
            // 
            this.commandBarNORMETOR.CommandBarName = "commandBarNORMETOR";
            this.commandBarNORMETOR.CommandBarTag = "55019a0e-0050-4a37-871c-589d8012a098";
            this.commandBarNORMETOR.Controls.Add(this.cbbConfigure);
            this.commandBarNORMETOR.Controls.Add(this.cbbAdd);
            this.commandBarNORMETOR.Controls.Add(this.cbbImportAttachment);
            this.commandBarNORMETOR.Controls.Add(this.cbbNavigation);
            this.commandBarNORMETOR.Controls.Add(this.cbbHelp);
            this.commandBarNORMETOR.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)((AddinExpress.MSO.ADXOfficeHostApp.ohaWord | AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook)));
            this.commandBarNORMETOR.UpdateCounter = 54;
            this.commandBarNORMETOR.UseForRibbon = true;
            // 
            // cbbImportAttachment
            // 
            this.cbbImportAttachment.Caption = "cbbImportAttachment";
            this.cbbImportAttachment.ControlTag = "74eef05f-4f3a-45c3-805b-ba185aa3f542";
            this.cbbImportAttachment.Image = 7;
            this.cbbImportAttachment.ImageList = this.imageList1;
            this.cbbImportAttachment.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbImportAttachment.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbImportAttachment.UpdateCounter = 14;
            // 
            // cbbNavigation
            // 
            this.cbbNavigation.Caption = "cbbNavigation";
            this.cbbNavigation.ControlTag = "e1565925-a80f-4da5-82b8-32e5e0d4175b";
            this.cbbNavigation.Image = 10;
            this.cbbNavigation.ImageList = this.imageList1;
            this.cbbNavigation.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.cbbNavigation.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbNavigation.UpdateCounter = 7;
            this.cbbNavigation.Visible = false;
            // 
            // adxOutlookEvents
            // 
            this.adxOutlookEvents.ItemSend += new AddinExpress.MSO.ADXOlItemSend_EventHandler(this.adxOutlookEvents_ItemSend);
            this.adxOutlookEvents.InspectorActivate += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_InspectorActivate);
            this.adxOutlookEvents.InspectorAddCommandBars += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_InspectorAddCommandBars);
            // 
            // adxRibbonTab1
            // 
            this.adxRibbonTab1.Caption = "QuasaTo";
            this.adxRibbonTab1.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab1.Id = "adxRibbonTab_a13ce87e789e4306b6b42eccdcdeb93a";
            this.adxRibbonTab1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(520617983L));
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "QuasaTo Actions";
            this.adxRibbonGroup1.CenterVertically = true;
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton1);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton2);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton4);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton5);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButtonNavigation);
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonButton3);
            this.adxRibbonGroup1.Id = "adxRibbonGroup_3fd53cf042fd4ee5a74b232ebfc25f2b";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Turquoise;
            this.adxRibbonGroup1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(520617983L));
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "Configure";
            this.adxRibbonButton1.Id = "adxRibbonButton_cceea0e4c22240b9bb5c80e22c4a3ad0";
            this.adxRibbonButton1.Image = 0;
            this.adxRibbonButton1.ImageList = this.imageList1;
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.adxRibbonButton1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(520617983L));
            // 
            // adxRibbonButton2
            // 
            this.adxRibbonButton2.Caption = "Import";
            this.adxRibbonButton2.Id = "adxRibbonButton_c5b50c9a5e544f88bd92a1c1d786668c";
            this.adxRibbonButton2.Image = 1;
            this.adxRibbonButton2.ImageList = this.imageList1;
            this.adxRibbonButton2.ImageTransparentColor = System.Drawing.Color.Black;
            this.adxRibbonButton2.Ribbons = ((AddinExpress.MSO.ADXRibbons)(520617981L));
            // 
            // adxRibbonButton4
            // 
            this.adxRibbonButton4.Caption = "Attach";
            this.adxRibbonButton4.Id = "adxRibbonButton_69e6d85dc9244107a8fb4824baa150ae";
            this.adxRibbonButton4.Image = 7;
            this.adxRibbonButton4.ImageList = this.imageList1;
            this.adxRibbonButton4.ImageTransparentColor = System.Drawing.Color.White;
            this.adxRibbonButton4.Ribbons = ((AddinExpress.MSO.ADXRibbons)(520617981L));
            // 
            // adxRibbonButton5
            // 
            this.adxRibbonButton5.Caption = "Add attachments";
            this.adxRibbonButton5.Id = "adxRibbonButton_dd9bbbe3b77e4f0b8b92d7a92791cdb0";
            this.adxRibbonButton5.Image = 7;
            this.adxRibbonButton5.ImageList = this.imageList1;
            this.adxRibbonButton5.ImageTransparentColor = System.Drawing.Color.White;
            this.adxRibbonButton5.Ribbons = ((AddinExpress.MSO.ADXRibbons)(2L));
            // 
            // adxRibbonButtonNavigation
            // 
            this.adxRibbonButtonNavigation.Caption = "Navigation";
            this.adxRibbonButtonNavigation.Id = "adxRibbonButton_65f869ec4c8046ea8aabfb388ee0c18c";
            this.adxRibbonButtonNavigation.Image = 10;
            this.adxRibbonButtonNavigation.ImageList = this.imageList1;
            this.adxRibbonButtonNavigation.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.adxRibbonButtonNavigation.Ribbons = ((AddinExpress.MSO.ADXRibbons)(520617981L));
            this.adxRibbonButtonNavigation.Visible = false;
            // 
            // adxRibbonButton3
            // 
            this.adxRibbonButton3.Caption = "Help";
            this.adxRibbonButton3.Id = "adxRibbonButton_a88483d6f4ea4fa1b350ee5e643c6021";
            this.adxRibbonButton3.Image = 6;
            this.adxRibbonButton3.ImageList = this.imageList1;
            this.adxRibbonButton3.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.adxRibbonButton3.Ribbons = ((AddinExpress.MSO.ADXRibbons)(520617983L));
            //
            // adxRibbonContextMenu1
            //
            this.adxRibbonContextMenu1.ContextMenuNames.AddRange(new string[] { "Outlook.Mail.Read.ContextMenuMailMoreActions" });
            this.adxRibbonContextMenu1.Controls.Add(this.adxRibbonMenu1);
            this.adxRibbonContextMenu1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777219L));
            // 
            // adxRibbonMenu1
            // 
            this.adxRibbonMenu1.Caption = "QuasaTo";
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonImport);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonImportAttach);
            this.adxRibbonMenu1.Id = "adxRibbonMenu_aa774039ba2b48778fe1fe0639cdef5a";
            this.adxRibbonMenu1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonMenu1.ItemSize = ((AddinExpress.MSO.ADXRibbonXItemSize)(1));
            this.adxRibbonMenu1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777219L));
            // 
            // adxRibbonButtonImport
            // 
            this.adxRibbonButtonImport.Caption = "Import";
            this.adxRibbonButtonImport.Id = "adxRibbonButton_04e4eba76961449cafd18269297671a6";
            this.adxRibbonButtonImport.Image = 1;
            this.adxRibbonButtonImport.ImageList = this.imageList1;
            this.adxRibbonButtonImport.ImageTransparentColor = System.Drawing.Color.Black;
            this.adxRibbonButtonImport.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777219L));
            // 
            // adxRibbonButtonImportAttach
            // 
            this.adxRibbonButtonImportAttach.Caption = "Import only attachments";
            this.adxRibbonButtonImportAttach.Id = "adxRibbonButton_19256bdc27be4c778460e515a132f3fe";
            this.adxRibbonButtonImportAttach.Image = 7;
            this.adxRibbonButtonImportAttach.ImageList = this.imageList1;
            this.adxRibbonButtonImportAttach.ImageTransparentColor = System.Drawing.Color.White;
            this.adxRibbonButtonImportAttach.Ribbons = ((AddinExpress.MSO.ADXRibbons)(16777219L));
            //
            // adxContextMenu1
            //
            this.adxContextMenu1.CommandBarName = "Context Menu";
            this.adxContextMenu1.CommandBarTag = "231f778d-53ec-4e82-977f-8ecc5948c617";
            this.adxContextMenu1.Controls.Add(this.adxCommandBarPopup1);
            this.adxContextMenu1.SupportedApp = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxContextMenu1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxContextMenu1.Temporary = true;
            this.adxContextMenu1.UpdateCounter = 3;
            // 
            // adxCommandBarPopup1
            // 
            this.adxCommandBarPopup1.BeforeID = 1;
            this.adxCommandBarPopup1.Caption = "QuasaTo";
            this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButtonImport);
            this.adxCommandBarPopup1.Controls.Add(this.adxCommandBarButtonImportAttach);
            this.adxCommandBarPopup1.ControlTag = "25d0ba26-bfc5-47b8-b41c-c24c4051bac4";
            this.adxCommandBarPopup1.Temporary = true;
            this.adxCommandBarPopup1.UpdateCounter = 2;
            // 
            // adxCommandBarButtonImport
            // 
            this.adxCommandBarButtonImport.Caption = "Import";
            this.adxCommandBarButtonImport.ControlTag = "06d33e9f-3af0-4f35-8d05-276c1b69951c";
            this.adxCommandBarButtonImport.Image = 1;
            this.adxCommandBarButtonImport.ImageList = this.imageList1;
            this.adxCommandBarButtonImport.ImageTransparentColor = System.Drawing.Color.Black;
            this.adxCommandBarButtonImport.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButtonImport.Temporary = true;
            this.adxCommandBarButtonImport.UpdateCounter = 11;
            // 
            // adxCommandBarButtonImportAttach
            // 
            this.adxCommandBarButtonImportAttach.Caption = "Import only attachments";
            this.adxCommandBarButtonImportAttach.ControlTag = "9290f0a3-9fa8-40da-8527-9dbfbf513dcf";
            this.adxCommandBarButtonImportAttach.Image = 7;
            this.adxCommandBarButtonImportAttach.ImageList = this.imageList1;
            this.adxCommandBarButtonImportAttach.ImageTransparentColor = System.Drawing.Color.White;
            this.adxCommandBarButtonImportAttach.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButtonImportAttach.Temporary = true;
            this.adxCommandBarButtonImportAttach.UpdateCounter = 6;
            // 
            // adxOlFormsManager1
            // 
            this.adxOlFormsManager1.Items.Add(this.adxOlFormsCollectionItem1);
            this.adxOlFormsManager1.SetOwner(this);
            // 
            // adxOlFormsCollectionItem1
            // 
            this.adxOlFormsCollectionItem1.AlwaysShowHeader = true;
            this.adxOlFormsCollectionItem1.Cached = ((AddinExpress.OL.ADXOlCachingStrategy)(2));
            this.adxOlFormsCollectionItem1.ExplorerItemTypes = ((AddinExpress.OL.ADXOlExplorerItemTypes)(1));
            this.adxOlFormsCollectionItem1.ExplorerLayout = ((AddinExpress.OL.ADXOlExplorerLayout)(8));
            this.adxOlFormsCollectionItem1.FormClassName = "NORMETOROutlookAddIn.ADXOlFormTreeView";
            // 
            // adxOlInspectorCommandBar1
            // 
            this.adxOlInspectorCommandBar1.CommandBarName = "adxOlInspectorCommandBarNORMETOR";
            this.adxOlInspectorCommandBar1.CommandBarTag = "a81bb86b-4c6c-4027-97eb-9cb83378ea91";
            this.adxOlInspectorCommandBar1.Controls.Add(this.adxCommandBarButtonConfig);
            this.adxOlInspectorCommandBar1.Controls.Add(this.adxCommandBarButtonAddAttach);
            this.adxOlInspectorCommandBar1.Controls.Add(this.adxCommandBarButtonHelp);
            this.adxOlInspectorCommandBar1.Temporary = true;
            this.adxOlInspectorCommandBar1.UpdateCounter = 4;
            // 
            // adxCommandBarButtonConfig
            // 
            this.adxCommandBarButtonConfig.Caption = "Configuration";
            this.adxCommandBarButtonConfig.ControlTag = "60b87fb7-bf9b-4cdb-a9d2-82352222e482";
            this.adxCommandBarButtonConfig.Image = 0;
            this.adxCommandBarButtonConfig.ImageList = this.imageList1;
            this.adxCommandBarButtonConfig.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.adxCommandBarButtonConfig.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButtonConfig.Temporary = true;
            this.adxCommandBarButtonConfig.UpdateCounter = 13;
            // 
            // adxCommandBarButtonAddAttach
            // 
            this.adxCommandBarButtonAddAttach.Caption = "Add attachment";
            this.adxCommandBarButtonAddAttach.ControlTag = "af03e25b-46e1-46c7-8b1e-861a7362037e";
            this.adxCommandBarButtonAddAttach.Image = 7;
            this.adxCommandBarButtonAddAttach.ImageList = this.imageList1;
            this.adxCommandBarButtonAddAttach.ImageTransparentColor = System.Drawing.Color.White;
            this.adxCommandBarButtonAddAttach.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButtonAddAttach.Temporary = true;
            this.adxCommandBarButtonAddAttach.UpdateCounter = 6;
            // 
            // adxCommandBarButtonHelp
            // 
            this.adxCommandBarButtonHelp.Caption = "Help";
            this.adxCommandBarButtonHelp.ControlTag = "c267b308-bad2-490b-abee-fcea86ec1f5f";
            this.adxCommandBarButtonHelp.Image = 6;
            this.adxCommandBarButtonHelp.ImageList = this.imageList1;
            this.adxCommandBarButtonHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.adxCommandBarButtonHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.adxCommandBarButtonHelp.Temporary = true;
            this.adxCommandBarButtonHelp.UpdateCounter = 9;
            // 
            // AddinModule
            // 
            this.AddinName = "NORMETOROutlookAddIn";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);

        }
        /// <summary>
        ///   Returns a <see cref="T:System.ComponentModel.IContainer" /> instance 
        ///   that contains all components for the current Add-in module.
        /// </summary>
        /// <returns>
        ///   A <see cref="T:System.ComponentModel.IContainer" /> instance 
        ///   that contains all components for this add-in module.
        /// </returns>
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container lazily, so the framework gets a container even when it calls
            // this before InitializeComponent has assigned one.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
        /// <summary>
        /// Called by COM registration to register the add-in with Office through the Add-in Express
        /// base class.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
        public static void AddinRegister(System.Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// Called by COM unregistration to remove the add-in's Office registration through the base
        /// class.
        /// </summary>
        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
        public static void AddinUnregister(System.Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }
        #endregion
        public override void UninstallControls()
        {
            base.UninstallControls();
        }
        /// <summary>
        /// Casts the framework's current module to this type; the result is null if the current
        /// module is of another type.
        /// </summary>
        public static AddinModule CurrentInstance
        {
            get { return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule; }
        }
        /// <summary>
        /// The host application as an Outlook application object, or null when the host does not
        /// implement that interface.
        /// </summary>
        public Outlook._Application OutlookApp
        {
            get { return base.HostApplication as Outlook._Application; }
        }

        /// <summary>
        /// Shows the import tree form only when the first Outlook explorer has at least one item
        /// selected; an empty selection does nothing.
        /// </summary>
        private void import_Click(Object sender)
        {
            Outlook.Explorers myExplorers = null;
            try
            {
                myExplorers = OutlookApp.Explorers;
                // Explorers is a one-based COM collection, so index 1 is the first open explorer
                // window.
                Outlook._Explorer explorer = (Outlook._Explorer)myExplorers.Item(1);
                Boolean noSelection = explorer.Selection.Count < 1;
                if (!noSelection)
                {
                    quasaToAddIn.showTreeForm();
                }
            }
            catch
            {
            }
            finally
            {
                // Releasing the Explorers collection here frees the COM reference even when the
                // lookup or the form throws, since the catch swallows every exception.
                if (myExplorers != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(myExplorers);
            }
        }

        /// <summary>
        /// Hands the whole Explorers collection to QuasaToAddIn, which decides which selected
        /// items' attachments to import.
        /// </summary>
        private void importAttachment_Click(Object sender)
        {
            Outlook.Explorers myExplorers = OutlookApp.Explorers;
            quasaToAddIn.importAttachments(myExplorers);
        }

        /// <summary>
        /// Reloads the translations before showing the configuration form, so a language change
        /// saved earlier is applied; the Add button is re-enabled afterwards.
        /// </summary>
        private void configureButton_Click(Object sender)
        {
            Logger.Instance.info("QuasaTo[Office Outlook] User action: press configuration button");
            loadDictionary();
            quasaToAddIn.showConfigurationForm();
            enabledButtons();
        }


        /// <summary>
        /// Ribbon callbacks have a different signature from command-bar clicks, so each ribbon
        /// overload only forwards to the single-argument handler.
        /// </summary>
        private void import_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            import_Click(sender);
        }

        private void importAttachment_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            importAttachment_Click(sender);
        }

        private void configureButton_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            configureButton_Click(sender);
        }

        /// <summary>
        /// Opens the help page in the default browser through the shell; helpButton_Click does the
        /// same for command-bar buttons.
        /// </summary>
        private void helpRibbonButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            System.Diagnostics.Process.Start("https://docs.quasato.com/kcenter/view/microsoft-addin");
        }

        private void helpButton_Click(Object sender)
        {
            System.Diagnostics.Process.Start("https://docs.quasato.com/kcenter/view/microsoft-addin");
        }

        /// <summary>
        /// Only the Add command-bar button is toggled; the ribbon and context-menu import buttons
        /// keep their state.
        /// </summary>
        private void disabledButtons()
        {
            this.cbbAdd.Enabled = false;
        }

        private void enabledButtons()
        {
            this.cbbAdd.Enabled = true;
        }

        /// <summary>
        /// Runs before Outlook sends any item; setting e.Cancel keeps the item unsent and open.
        /// </summary>
        private void adxOutlookEvents_ItemSend(object sender, AddinExpress.MSO.ADXOlItemSendEventArgs e)
        {
            Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): item send event");
            // The config is re-read on every send, so a changed intercept option applies without
            // restarting Outlook.
            configXML.ReadConfig();
            // Option 0 leaves the mail untouched, option 1 asks the user first, option 2
            // intercepts without asking; any other value also leaves the mail untouched.
            switch (configXML.getInterceptAttachment())
            {
                case 0:
                    Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): never option");
                    break;
                case 1:
                    // When the server cannot be reached, the user chooses between sending with the
                    // attachments left in place (Yes) and cancelling the send (No).
                    if (!testConfiguration(configXML))
                    {
                        Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): ask option, test configuration fail");
                        DialogResult dr = MessageBox.Show(dictionary.getTranslation("addins.message.sent.continue"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (dr == DialogResult.No)
                        {
                            Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): ask option, test configuration fail, press NO button");
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        // With a working server the user is asked whether to intercept; answering
                        // No sends the mail unchanged.
                        DialogResult dr = MessageBox.Show(dictionary.getTranslation("addins.intercept.message"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): ask option, test configuration ok");
                            interceptAttachment(e);
                        }
                    }
                    break;
                case 2:
                    // Same failure prompt as option 1, but a working server leads straight to
                    // interception with no question.
                    if (testConfiguration(configXML))
                    {
                        Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): always option, test configuration ok");
                        interceptAttachment(e);
                    }
                    else
                    {
                        Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): always option, test configuration fail");
                        DialogResult dr = MessageBox.Show(dictionary.getTranslation("addins.message.sent.continue"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (dr == DialogResult.No)
                        {
                            Logger.Instance.info("AddinModule(adxOutlookEvents_ItemSend): always option, test configuration fail, press NO button");
                            e.Cancel = true;
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Checks connectivity and credentials by building a fresh client from the given config and
        /// calling getAppVersion; any exception, whatever its cause, gives false.
        /// </summary>
        private bool testConfiguration(ConfigXML configXML)
        {
            try
            {
                NORMETORWebservice ws = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
                ws.getAppVersion();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uploads every non-embedded attachment to a dated folder on the server, appends a
        /// download link for each one to the HTML body, optionally logs each recipient, and then
        /// strips those attachments from the mail. Any exception cancels the send, removes the
        /// temporary file and the documents uploaded in this run, and puts the body back.
        /// </summary>
        private void interceptAttachment(AddinExpress.MSO.ADXOlItemSendEventArgs e)
        {
            // The flow per non-embedded attachment: save it to the tmp folder, open it, make sure
            // the year/month/day folder exists, pick a free name, upload, record the uuid, then
            // add a link and optionally log recipients.
            Logger.Instance.info("AddinModule(interceptAttachment): start");
            string tmpPath = string.Empty;
            string tmpFileName = string.Empty;
            string uploadFilePath = string.Empty;
            string uuid = string.Empty;
            // The documents uploaded in this run, removed again when the send is cancelled.
            List<string> uploaded = new List<string>();
            // Holds the body as it was before any link was added; it stays null for items that are
            // not mail items, so the catch block only restores a body that was read.
            string htmlBody = null;
            FileStream fileStream = null;
            // Becomes false after the first non-embedded attachment, so the "Documents attached"
            // line is added at most once per send.
            bool enableIntercept = true;

            try
            {
                // Items that are not mail items, such as meeting requests, fail this cast and pass
                // through without change.
                Outlook.MailItem item = e.Item as Outlook.MailItem;
                if (item != null)
                {
                    htmlBody = item.HTMLBody;
                    string REGISTRY_KEY = "Personal";
                    string DEFAULT_FOLDER_NAME = "QuasaTo";
                    // Builds the Documents subfolder path from the registry each time, the same
                    // way AddinInitialize does.
                    tmpPath = myDocumentskey.GetValue(REGISTRY_KEY) + "\\" + DEFAULT_FOLDER_NAME;

                    DateTime now = DateTime.Now;
                    // Two-digit day and month keep the folder names sorted; for example day 5
                    // gives "05".
                    string day = now.Day.ToString("D2");//2 digit day.
                    string month = now.Month.ToString("D2");//2 digit month.
                    string year = now.Year.ToString();
                    configXML.ReadConfig();
                    // The configured attachment root with a trailing slash, to which year, month
                    // and day segments are appended.
                    string root = configXML.getAttachment() + "/";
                    int i = 0;

                    //Create tmp folder.
                    if (Directory.Exists(tmpPath + "\\tmp"))
                    {
                        // Deleting and recreating the tmp folder throws away files saved by an
                        // earlier send, so only this send's attachments are on disk.
                        Directory.Delete(tmpPath + "\\tmp", true);
                        Directory.CreateDirectory(tmpPath + "\\tmp");
                    }
                    else
                    {
                        Directory.CreateDirectory(tmpPath + "\\tmp");
                    }

                    tmpPath = tmpPath + "\\tmp";
                    Logger.Instance.info("AddinModule(interceptAttachment): folder create= " + tmpPath);
                    Logger.Instance.info("AddinModule(interceptAttachment): up attached to QuasaTo");

                    // Outlook attachment collections are one-based, hence the loop from 1 to Count
                    // inclusive.
                    for (int idx = 1; idx <= item.Attachments.Count; idx++)
                    {
                        Outlook.Attachment att = item.Attachments[idx];
                        // Embedded images referenced by the HTML body are skipped here and kept in
                        // the mail by the deletion loop.
                        if (!isEmbedded(item, att))
                        {
                            if (enableIntercept)
                            {
                                // The check against the plain-text body keeps the header from
                                // being added twice when the mail already ends with it.
                                if (!item.Body.EndsWith("Documents attached"))
                                    item.HTMLBody += "<p>Documents attached</p>";
                                enableIntercept = false;
                            }

                            tmpFileName = att.FileName;

                            uuid = string.Empty;
                            // The attachment is written to disk because the upload methods take a
                            // FileStream rather than the Outlook attachment object.
                            att.SaveAsFile(tmpPath + "\\" + tmpFileName);
                            string changeFilName = string.Empty;
                            // Get input stream
                            fileStream = new FileStream(tmpPath + "\\" + tmpFileName, FileMode.Open);

                            // The three nested checks create only the missing levels of
                            // root/year/month/day; for example an existing year without the month
                            // creates the month and then the day.
                            if (normetorWebservice.hasNode(root + year))
                            {
                                if (normetorWebservice.hasNode(root + year + "/" + month))
                                {
                                    uploadFilePath = root + year + "/" + month + "/" + day;
                                    // A missing day folder is created before the name check; that
                                    // check then looks inside the newly created folder.
                                    if (!normetorWebservice.hasNode(uploadFilePath))
                                    {
                                        normetorWebservice.createFolderSimple(uploadFilePath);
                                        if (normetorWebservice.hasNode(uploadFilePath + "/" + tmpFileName))
                                        {
                                            Logger.Instance.info("AddinModule(interceptAttachment): 1");
                                            // A name clash is resolved by numbering: getIndex
                                            // returns the first free index and numberedName
                                            // inserts it before the extension.
                                            i = getIndex(uploadFilePath, tmpFileName, 1);
                                            changeFilName = numberedName(tmpFileName, i);

                                            uuid = upload(uploadFilePath + "/" + changeFilName, fileStream);
                                        }
                                        else
                                        {
                                            Logger.Instance.info("AddinModule(interceptAttachment): 2");
                                            uuid = upload(uploadFilePath + "/" + tmpFileName, fileStream);
                                            changeFilName = string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        if (normetorWebservice.hasNode(uploadFilePath + "/" + tmpFileName))
                                        {
                                            Logger.Instance.info("AddinModule(interceptAttachment): 3");
                                            i = getIndex(uploadFilePath, tmpFileName, 1);
                                            changeFilName = numberedName(tmpFileName, i);

                                            uuid = upload(uploadFilePath + "/" + changeFilName, fileStream);
                                        }
                                        else
                                        {
                                            Logger.Instance.info("AddinModule(interceptAttachment): 4");
                                            uuid = upload(uploadFilePath + "/" + tmpFileName, fileStream);
                                            changeFilName = string.Empty;
                                        }
                                    }
                                }
                                else
                                {
                                    // Month missing: the month folder is created, then the day
                                    // folder inside it.
                                    uploadFilePath = root + year + "/" + month;
                                    normetorWebservice.createFolderSimple(uploadFilePath);
                                    uploadFilePath = root + year + "/" + month + "/" + day;
                                    normetorWebservice.createFolderSimple(uploadFilePath);

                                    if (normetorWebservice.hasNode(uploadFilePath + "/" + tmpFileName))
                                    {
                                        Logger.Instance.info("AddinModule(interceptAttachment): 5");
                                        i = getIndex(uploadFilePath, tmpFileName, 1);
                                        changeFilName = numberedName(tmpFileName, i);

                                        uuid = upload(uploadFilePath + "/" + changeFilName, fileStream);
                                    }
                                    else
                                    {
                                        Logger.Instance.info("AddinModule(interceptAttachment): 6");
                                        uuid = upload(uploadFilePath + "/" + tmpFileName, fileStream);
                                        changeFilName = string.Empty;
                                    }
                                }
                            }
                            else
                            {
                                // Year missing: all three levels are created in order, since each
                                // folder's parent has to exist before it.
                                uploadFilePath = root + year;
                                normetorWebservice.createFolderSimple(uploadFilePath);
                                uploadFilePath = root + year + "/" + month;
                                normetorWebservice.createFolderSimple(uploadFilePath);
                                uploadFilePath = root + year + "/" + month + "/" + day;
                                normetorWebservice.createFolderSimple(uploadFilePath);

                                if (normetorWebservice.hasNode(uploadFilePath + "/" + tmpFileName))
                                {
                                    Logger.Instance.info("AddinModule(interceptAttachment): 7");
                                    i = getIndex(uploadFilePath, tmpFileName, 1);
                                    changeFilName = numberedName(tmpFileName, i);

                                    uuid = upload(uploadFilePath + "/" + changeFilName, fileStream);
                                }
                                else
                                {
                                    Logger.Instance.info("AddinModule(interceptAttachment): 8");
                                    uuid = upload(uploadFilePath + "/" + tmpFileName, fileStream);
                                    changeFilName = string.Empty;
                                }
                            }

                            Logger.Instance.info("AddinModule(interceptAttachment): attached uploaded");
                            // Recording the uuid right after a successful upload lets both cancel
                            // paths delete it, even if a later step of this attachment fails.
                            uploaded.Add(uuid);
                            // The stream is closed before the link and log steps, so a cancel
                            // through the log prompt leaves no open handle on the tmp file.
                            fileStream.Close();

                            Logger.Instance.info("AddinModule(interceptAttachment): insert links to attachments");
                            string uuidLabel;

                            // changeFilName is empty when the original name was free, so the link
                            // label is the name the document was stored under.
                            if (changeFilName.Equals(""))
                            {
                                uuidLabel = tmpFileName;
                                Logger.Instance.info("AddinModule(interceptAttachment): get uuid 1");
                            }
                            else
                            {
                                uuidLabel = changeFilName;
                                Logger.Instance.info("AddinModule(interceptAttachment): get uuid 2");
                            }

                            // The download link is the server's "application.url" configuration
                            // value with the uuid as query parameter, fetched for each attachment.
                            string url = normetorWebservice.getConfiguration("application.url").value;
                            string downloadUrl = url + "?uuid=" + uuid;

                            // A link is appended only when the plain-text body does not already
                            // end with that same URL.
                            if (!item.Body.EndsWith(downloadUrl))
                            {
                                string input = "<a href=\"" + downloadUrl + "\">" + uuidLabel + "</a><br/>";
                                item.HTMLBody += input;
                                Logger.Instance.info("AddinModule(interceptAttachment): input=" + input);
                            }

                            Logger.Instance.info("AddinModule(interceptAttachment): insert to attachment_log table");
                            // Recipient logging runs once per uploaded attachment, so each
                            // attachment gets one log row per recipient.
                            if (configXML.getAttachmentLog() == true)
                            {
                                Logger.Instance.info("AddinModule(interceptAttachment):enable attachment log option");
                                // The sender stored in the log is the display name of the account
                                // the mail is being sent from.
                                Outlook.MailItem mail = e.Item as Outlook.MailItem;
                                // The send date is now, on a 24-hour clock.
                                if (!executeSqlScript(normetorWebservice, uuid, getAllMailReceivers(item), mail.SendUsingAccount.DisplayName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "NULL", " "))
                                {
                                    Logger.Instance.info("AddinModule(interceptAttachment): " + dictionary.getTranslation("addins.message.notFoundLogTable"));
                                    DialogResult dr = MessageBox.Show(dictionary.getTranslation("addins.message.notFoundLogTable"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                                    // Cancel stops the send, removes the documents uploaded in
                                    // this run, puts the body back and leaves the attachment loop.
                                    // The attachments are then kept.
                                    if (dr == DialogResult.Cancel)
                                    {
                                        Logger.Instance.info("AddinModule(interceptAttachment): " + dictionary.getTranslation("addins.message.notFoundLogTable") + ",press CANCEL  e.Cancel = true");
                                        e.Cancel = true;
                                        item.HTMLBody = htmlBody;
                                        foreach (string done in uploaded)
                                        {
                                            if (normetorWebservice.isValidDocument(done))
                                            {
                                                normetorWebservice.deleteDocument(done);
                                                Logger.Instance.info("AddinModule(interceptAttachment) :delete attachment in to quasato");
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                            Logger.Instance.info("AddinModule(interceptAttachment):disable attachment log option");
                        }
                    }

                    // The count is taken once before deleting. The attachments are examined from the
                    // last one back, so a Delete never shifts one still to be examined.
                    int count = e.Cancel ? 0 : item.Attachments.Count;
                    Logger.Instance.info("AddinModule(interceptAttachment): count =" + count);
                    // Deletion runs only when the send was not cancelled, since count is 0 after a
                    // cancel.
                    for (int j = count; j >= 1; j--)
                    {
                        // Each deletion has its own try, so one failed Delete is logged and the
                        // remaining attachments are still processed.
                        try
                        {
                            Logger.Instance.info("AddinModule(interceptAttachment):start delete mail attachment-" + j);
                            // The embedded check uses the final body, which now includes the added
                            // links, with the same rule as in the upload loop.
                            if (!isEmbedded(item, item.Attachments[j]))
                            {
                                item.Attachments[j].Delete();
                            }

                            Logger.Instance.info("AddinModule(interceptAttachment):finish delete mail attachment-" + j);
                        }
                        catch (Exception exc)
                        {
                            Logger.Instance.error("AddinModule(interceptAttachment):" + exc.Message);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Closing the stream first releases the file handle so the tmp file of the
                // attachment in progress can be deleted.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (System.IO.File.Exists(tmpPath + "\\" + tmpFileName))
                {
                    System.IO.File.Delete(tmpPath + "\\" + tmpFileName);
                }
                // Any failure cancels the send, leaving the mail open with its attachments while
                // the uploads of this run are removed.
                e.Cancel = true;
                Logger.Instance.error("AddinModule(interceptAttachment):" + exc.Message);
                // The documents uploaded in this run are removed, under whichever names they were
                // stored, and the body loses their links.
                foreach (string done in uploaded)
                {
                    if (normetorWebservice.isValidDocument(done))
                    {
                        normetorWebservice.deleteDocument(done);
                    }
                }
                // The body is restored only if it was read; a failure before that point leaves
                // nothing to undo.
                if (htmlBody != null)
                {
                    ((Outlook.MailItem)e.Item).HTMLBody = htmlBody;
                }

                // The exception message is shown to the user, since the send was cancelled without
                // any other notice.
                MessageBox.Show(exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recursively tries increasing indexes until the numbered name is free on the server; for
        /// "a.pdf" with a(1).pdf and a(2).pdf present, a start of 1 returns 3.
        /// </summary>
        private int getIndex(string path, string fileName, int index)
        {
            string numberedFileName = numberedName(fileName, index);
            if (normetorWebservice.hasNode(path + "/" + numberedFileName))
            {
                index += 1;
                return getIndex(path, fileName, index);
            }
            else
            {
                return index;
            }
        }

        /// <summary>
        /// The numbered copy's name: the index goes between the name and its extension, so
        /// "Q3.report.pdf" gives "Q3.report(1).pdf" and "NOTES" gives "NOTES(1)".
        /// </summary>
        private static string numberedName(string fileName, int index)
        {
            return Path.GetFileNameWithoutExtension(fileName) + "(" + index + ")" + Path.GetExtension(fileName);
        }

        /// <summary>
        /// Writes one INSERT statement per recipient to NORMETORScript.sql in the Documents folder,
        /// sends that file to the server and deletes it. Returns false on the first failure, after
        /// closing any open handles and removing the file. Recipients already sent before the
        /// failure stay logged.
        /// </summary>
        private bool executeSqlScript(NORMETORWebservice ws, string uuid, List<string> to, string sender, string sendDate, string downloadDate, string ip)
        {
            Logger.Instance.info("AddinModule(executeSqlScript): start");

            string DEFAULT_FOLDER_NAME = "QuasaTo";
            string FILE_NAME = "NORMETORScript.sql";
            // This reads the Shell Folders key, unlike the static field, which reads User Shell
            // Folders; both supply the "Personal" value.
            RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\");
            string TMP_PATH = myDocumentskey.GetValue("Personal") + "\\" + DEFAULT_FOLDER_NAME;
            StreamWriter sw = null;
            FileStream fs = null;

            try
            {
                // An empty recipient list executes nothing and still returns true.
                foreach (string name in to)
                {
                    string value = "INSERT INTO NORMETOR_ATTACHMENT_LOG(ATL_UUID, ATL_TO, ATL_SENDER, ATL_SEND_DATE, ATL_DOWNLOAD_DATE, ATL_IP)" +
                    "VALUES('" + escapeSql(uuid) + "','" + escapeSql(name) + "','" + escapeSql(sender) + "','" + escapeSql(sendDate) + "'," + downloadDate + ",'" + escapeSql(ip) + "');";
                    // The StreamWriter overwrites the file, so each recipient's statement is sent
                    // on its own; two recipients mean two writes and two executions.
                    sw = new StreamWriter(TMP_PATH + "\\" + FILE_NAME);
                    sw.WriteLine(value);
                    sw.Close();

                    // The script is sent as a stream opened on the file that was just written and
                    // closed.
                    fs = new FileStream(TMP_PATH + "\\" + FILE_NAME, FileMode.Open);
                    ws.executeSqlQuery(fs);
                    fs.Close();
                    if (File.Exists(TMP_PATH + "\\" + FILE_NAME))
                    {
                        File.Delete(TMP_PATH + "\\" + FILE_NAME);
                    }
                }
                Logger.Instance.info("AddinModule(executeSqlScript): finish");
                return true;
            }
            catch (Exception exc)
            {
                // Handles are closed before the file is deleted, since an open handle would keep
                // the file from being deleted.
                if (sw != null)
                {
                    sw.Close();
                }

                if (fs != null)
                {
                    fs.Close();
                }
                if (File.Exists(TMP_PATH + "\\" + FILE_NAME))
                {
                    File.Delete(TMP_PATH + "\\" + FILE_NAME);
                }
                Logger.Instance.error("AddinModule(executeSqlScript):" + exc.Message);
                return false;
            }
        }

        /// <summary>
        /// Doubles single quotes so text can sit inside a quoted SQL literal; for example "it's"
        /// becomes "it''s". Null is returned as null.
        /// </summary>
        private string escapeSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Collects To, CC and BCC into one list without duplicates; To "a; b" with CC "b" gives
        /// ["a", "b"].
        /// </summary>
        private List<string> getAllMailReceivers(Outlook.MailItem mail)
        {
            Logger.Instance.info("AddinModule(getAllMailReceivers): start");
            List<string> mailTo = new List<string>();
            if (mail.To != null)
            {
                // Spaces are removed before splitting on semicolons, and empty entries are
                // dropped, so "a;;b;" gives two names.
                string[] to = mail.To.Replace(" ", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                mailTo = addArray(mailTo, to);
            }

            if (mail.CC != null)
            {
                string[] cc = mail.CC.Replace(" ", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                mailTo = addArray(mailTo, cc);
            }

            if (mail.BCC != null)
            {
                string[] bcc = mail.BCC.Replace(" ", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                mailTo = addArray(mailTo, bcc);
            }
            Logger.Instance.info("AddinModule(getAllMailReceivers): Finish");
            // Distinct keeps the first occurrence of each exact string and compares
            // case-sensitively.
            return mailTo.Distinct().ToList();
        }

        /// <summary>
        /// Appends to the given list in place and returns that same list.
        /// </summary>
        private List<string> addArray(List<string> list, string[] array)
        {
            foreach (string name in array)
            {
                list.Add(name);
            }
            return list;
        }

        /// <summary>
        /// An attachment counts as embedded when the HTML body contains "cid:" followed by its file
        /// name, in any case. Embedded attachments are neither uploaded nor stripped.
        /// </summary>
        private bool isEmbedded(Outlook.MailItem mail, Outlook.Attachment attachment)
        {
            // Both sides are lower-cased, so a body with "CID:Logo.PNG" counts as embedding an
            // attachment named logo.png.
            if (mail.HTMLBody.ToLower().Contains(("cid:" + attachment.FileName).ToLower()))
            {
                return true;
            }
            return false;
        }

        private void addAttachment_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            addAttachment_Click(sender);
        }

        /// <summary>
        /// Opens the explorer form for the active inspector; errors are logged and not shown.
        /// </summary>
        private void addAttachment_Click(Object sender)
        {
            try
            {
                Logger.Instance.info("AddinModule(addAttachment_Click)");
                // ActiveInspector returns the foreground mail window, or null if none is open.
                Outlook.Inspector myInspector = OutlookApp.ActiveInspector();
                quasaToAddIn.showExplorerForm(myInspector);
            }
            catch (Exception exc)
            {
                Logger.Instance.error("addAttachment:" + exc.Message);
            }
        }

        /// <summary>
        /// Re-reads the language from config, loads that language's properties file and pushes the
        /// new dictionary and config to QuasaToAddIn; if loading fails the previous dictionary is
        /// kept.
        /// </summary>
        public void loadDictionary()
        {
            try
            {
                configXML.ReadConfig();
                String file = appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                dictionary = new DictionaryHelper(file, iso_8859_1);
                quasaToAddIn.refresh(dictionary, configXML, docXML);
            }
            catch (Exception exc)
            {
                Logger.Instance.error("Error loading file system dictionary", exc);
            }
        }

        /// <summary>
        /// Applies the current dictionary's translations to every button caption; it needs
        /// dictionary to be set, which AddinInitialize ensures.
        /// </summary>
        public void refresh()
        {
            this.cbbConfigure.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.configure");
            this.cbbAdd.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.cbbImportAttachment.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");
            this.cbbHelp.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.help");
            this.cbbNavigation.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.navigation");

            this.adxCommandBarButtonImport.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.adxCommandBarButtonImportAttach.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");

            this.adxRibbonButton1.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.configure");
            this.adxRibbonButton2.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.adxRibbonButton4.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");
            this.adxRibbonButton5.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.add.attachment");
            this.adxRibbonButton3.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.help");

            this.adxRibbonButtonImport.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.adxRibbonButtonImportAttach.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");
            this.adxRibbonButtonNavigation.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.navigation");

            var ADXOlFormTreeViewInstance = new ADXOlFormTreeView();
            this.adxOlFormsCollectionItem1.FormClassName = "NORMETOROutlookAddIn.ADXOlFormTreeView";

            this.adxCommandBarButtonConfig.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.configure");
            this.adxCommandBarButtonAddAttach.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.add.attachment");
            this.adxCommandBarButtonHelp.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.help");
        }

        /// <summary>
        /// Remembers the inspector, hides the shared command bar in it, and shows the
        /// inspector-specific bar or asks for it through a window message.
        /// </summary>
        private void adxOutlookEvents_InspectorActivate(object sender, object inspector, string folderName)
        {
            activeInspector = inspector;

            // remove Word toolbar from Inspector.CommandBars
            HideWordToolbar();
            
            // see if we need to show instant Outlook toolbar
            if (adxOlInspectorCommandBar1.IsConnected)
                adxOlInspectorCommandBar1.Visible = true;
            else
                SendMessage(WM_SHOWOUTLOOKTOOLBAR, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Acts only when Outlook is the host and the process main window title does not contain
        /// "Word".
        /// </summary>
        void HideWordToolbar()
        {
            if (HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook && Process.GetCurrentProcess().MainWindowTitle.IndexOf("Word") == -1)
            {
                object myCommandBar = null;
                try
                {
                    if (activeInspector is Outlook._Inspector)
                    {
                        // Pointing CommandBarsObj at the inspector's bars makes FindCommandBarObj
                        // search that inspector rather than the explorer.
                        this.CommandBarsObj = (activeInspector as Outlook._Inspector).CommandBars;
                        myCommandBar = this.FindCommandBarObj("commandBarNORMETOR");
                        if (myCommandBar != null)
                            (myCommandBar as Office.CommandBar).Visible = false;
                    }
                }
                finally
                {
                    // Releasing the found bar and clearing CommandBarsObj in finally undoes the
                    // redirect even when the lookup throws.
                    if (myCommandBar != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(myCommandBar);
                    this.CommandBarsObj = null;
                }
            }
        }


        /// <summary>
        /// Before the inspector's bars are added, the registered non-temporary bars are wiped, then
        /// the inspector bar's lifetime and visibility follow the editor type.
        /// </summary>
        private void adxOutlookEvents_InspectorAddCommandBars(object sender, object inspector, string folderName)
        {
            // START, REMOVING OF NON-TEMPORARY COMMAND BARS

            // regular command bars may remain registered,
            // they are removed manually before adding any command bar

            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(
                @"Software\Microsoft\Office\Outlook\Addins\" + this.GetProgID(), true))
            {
                // The key is absent when nothing was registered yet, so no deletion is tried.
                if (regKey != null)
                {
                    // Each subtree deletion ignores failure, so a missing "CommandBars" key does
                    // not stop the "Controls" deletion.
                    try { regKey.DeleteSubKeyTree("CommandBars"); }
                    catch {}

                    try { regKey.DeleteSubKeyTree("Controls"); }
                    catch {}
                }
            }

            // END, REMOVING OF NON-TEMPORARY COMMAND BARS

            if ((inspector as Outlook._Inspector).EditorType == Outlook.OlEditorType.olEditorHTML
                || (inspector as Outlook._Inspector).EditorType == Outlook.OlEditorType.olEditorText)
            {
                // HTML and plain-text editors get a temporary, hidden bar.
                this.adxOlInspectorCommandBar1.Temporary = true;
                this.adxOlInspectorCommandBar1.Visible = false;
            }
            else
            {
                // Every other editor type gets a permanent, visible bar.
                this.adxOlInspectorCommandBar1.Temporary = false;
                this.adxOlInspectorCommandBar1.Visible = true;
            }

        }
        /// <summary>
        /// Sets up logging, the web-service client and the dictionary, then captions, images and
        /// click handlers; instance is set last.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            try
            {
                // Combines the registry Documents path with the default folder name; a missing or
                // non-string value ends in the catch below.
                tmpPath = (System.IO.Path.Combine((string)myDocumentskey.GetValue(REGISTRY_KEY), DEFAULT_FOLDER_NAME));
                if (!System.IO.Directory.Exists(tmpPath))
                {
                    System.IO.Directory.CreateDirectory(tmpPath);
                }

                // The log goes to the Documents subfolder at debug level, and messages may be
                // shown in message boxes.
                Logger.Instance.changeLogPath(tmpPath);
                Logger.Instance.changeLogName("OutlookAddin");
                Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                Logger.Instance.enableMessageBox(true);
                Logger.Instance.info("Starting QuasaTo for Office Outlook...");

                // BaseDirectory ends with a separator, so GetDirectoryName returns the directory
                // itself.
                appPath = System.IO.Path.GetDirectoryName(System.AppDomain.CurrentDomain.BaseDirectory);
                Logger.Instance.info("User Shell Folder= " + myDocumentskey.Name);
                Logger.Instance.info("RegistryKey= " + REGISTRY_KEY);
                Logger.Instance.info("Path= " + tmpPath);
            }
            catch (Exception)
            {
                // A failure in the logging setup asks the application to exit; the rest of
                // initialization still runs after this call.
                Application.Exit();
            }

            // The shared client is built from configXML as loaded by its constructor; a later
            // change of host or user does not rebuild it here.
            normetorWebservice = NORMETORWebservicesFactory.newInstance(AddinModule.configXML.getHost(), AddinModule.configXML.getUser(), AddinModule.configXML.getPassword());

            String file;
            try
            {
                // First choice is a properties file next to the assembly, named by the configured
                // language.
                file = appPath + "\\NORMETORAddin-" + configXML.getLanguage() + ".properties";
                Logger.Instance.info("Load dictionary =" + file);
                dictionary = new DictionaryHelper(file, iso_8859_1);
            }
            catch (Exception exc)
            {
                Logger.Instance.error("Error loading file system dictionary", exc);
            }

            // Search when no properties has been found
            if (dictionary == null || dictionary.isEmpty())
            {
                try
                {
                    // If that file is missing or empty, the same name is loaded from the
                    // assembly's embedded resources.
                    file = "NORMETOROutlookAddIn.resources.NORMETORAddin-" + configXML.getLanguage() + ".properties";
                    Logger.Instance.info("Load dictionary from resources =" + file);
                    // The resource stream is disposed after the dictionary has read it, so the
                    // DictionaryHelper must finish reading inside the using block.
                    using (System.IO.Stream dictStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(file))
                    {
                        dictionary = new DictionaryHelper(dictStream, iso_8859_1);
                    }
                }
                catch (Exception exc)
                {
                    Logger.Instance.error("Error loading resource dictionary", exc);
                }
            }
            // A default empty DictionaryHelper keeps the caption code below from hitting a null
            // dictionary when both sources fail.
            if (dictionary == null)
            {
                dictionary = new DictionaryHelper();
            }

            // QuasaToAddIn receives the dictionary, config and document objects shared with this
            // module.
            quasaToAddIn = new QuasaToAddIn(dictionary, configXML, docXML);
            commandBarOption = new CommandBarOption();
            imageToolBar = new ImageToolBar();
            imageLargeToolBar = new ImageLargeToolbar();

            this.cbbConfigure.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.configure");
            this.cbbAdd.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.cbbImportAttachment.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");
            this.cbbHelp.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.help");
            this.cbbNavigation.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.navigation");

            this.adxCommandBarButtonImport.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.adxCommandBarButtonImportAttach.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");

            this.adxRibbonButton1.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.configure");
            this.adxRibbonButton2.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.adxRibbonButton4.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");
            this.adxRibbonButton5.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.add.attachment");
            this.adxRibbonButton3.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.help");

            this.adxRibbonButtonImport.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import");
            this.adxRibbonButtonImportAttach.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.import.attachment");
            this.adxRibbonButtonNavigation.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.navigation");

            // The first two ribbon buttons get their images from ImageToolBar, replacing the
            // designer image list.
            this.adxRibbonButton1.ImageList = this.imageToolBar.get();
            this.adxRibbonButton2.ImageList = this.imageToolBar.get();
            this.adxRibbonButton1.Image = 0;
            this.adxRibbonButton2.Image = 1;
            this.adxRibbonButton2.ImageTransparentColor = System.Drawing.Color.Black;
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.adxRibbonButton3.ImageTransparentColor = System.Drawing.Color.LightGray;

            // Click handlers are attached here rather than in InitializeComponent, after
            // quasaToAddIn exists, so a click cannot reach a null helper.
            this.cbbConfigure.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.configureButton_Click);
            this.cbbAdd.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.import_Click);
            this.cbbHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.helpButton_Click);
            this.cbbImportAttachment.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.importAttachment_Click);
            this.cbbNavigation.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.navigationButton_Click);

            // Ribbon buttons use the three-argument overloads, which forward to the same actions
            // as the command-bar buttons.
            this.adxRibbonButton1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.configureButton_Click);
            this.adxRibbonButton2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.import_Click);
            this.adxRibbonButton3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.helpRibbonButton_OnClick);
            this.adxRibbonButton4.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.importAttachment_Click);
            this.adxRibbonButton5.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.addAttachment_Click);

            this.adxCommandBarButtonImport.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.import_Click);
            this.adxRibbonButtonImport.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.import_Click);
            this.adxCommandBarButtonImportAttach.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.importAttachment_Click);
            this.adxRibbonButtonImportAttach.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.importAttachment_Click);
            this.adxRibbonButtonNavigation.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.navigationButton_Click);

            // The Add button starts enabled.
            enabledButtons();

            this.adxCommandBarButtonConfig.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.configure");
            this.adxCommandBarButtonAddAttach.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.add.attachment");
            this.adxCommandBarButtonHelp.Caption = this.dictionary.getTranslation("addins.ribbon.commandBar.help");

            this.adxCommandBarButtonConfig.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.adxCommandBarButtonHelp.ImageTransparentColor = System.Drawing.Color.LightGray;

            this.adxCommandBarButtonConfig.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.configureButton_Click);
            this.adxCommandBarButtonAddAttach.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.addAttachment_Click);
            this.adxCommandBarButtonHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.helpButton_Click);

            string caption = dictionary.getTranslation("addins.main.tab.caption");
            // A translation that is null, empty or equal to its own key counts as missing, and the
            // tab falls back to "QuasaTo".
            if (caption != null && !caption.Equals("") && !caption.Equals("addins.main.tab.caption"))
            {
                this.adxRibbonTab1.Caption = caption;
            }
            else
            {
                this.adxRibbonTab1.Caption = "QuasaTo";
            }

            // Storing the instance last lets callers of getInstance see only a fully initialized
            // module.
            instance = this;
        }

        /// <summary>
        /// Reloads and repaints the first tree-view form instance hosted in the explorer.
        /// </summary>
        public void refreshADXOIFromTreeView()
        {
            ((ADXOlFormTreeView)adxOlFormsCollectionItem1.FormInstances(0)).reload();
            ((ADXOlFormTreeView)adxOlFormsCollectionItem1.FormInstances(0)).Refresh();
        }

        /// <summary>
        /// Shows the mail explorer form; its buttons are hidden by the designer settings.
        /// </summary>
        private void navigationButton_Click(Object sender)
        {
            Logger.Instance.info("QuasaTo[Office Outlook] User action: press navigation button");
            quasaToAddIn.showMailExplorerForm();
        }

        private void navigationButton_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            navigationButton_Click(sender);
        }

        /// <summary>
        /// Chooses the upload call by the extension of the target path; the match is
        /// case-sensitive, so ".MSG" takes the default branch.
        /// </summary>
        private string upload(string fileName, FileStream fileStream)
        {
            // .msg and .eml files are imported into the parent folder of the path, so the server
            // names them; other files are created under the full path.
            switch (Path.GetExtension(fileName))
            {
                case ".msg":
                    return normetorWebservice.importMsg(com.quasato.util.PathUtils.getParent(fileName), "", fileStream).uuid;
                case ".eml":
                    return normetorWebservice.importEml(com.quasato.util.PathUtils.getParent(fileName), "", fileStream).uuid;
                default:
                    return normetorWebservice.createDocumentSimple(fileName, fileStream).uuid;
            }
        }

        /// <summary>
        /// Forwards the selection index to the first tree-view form instance.
        /// </summary>
        public void selectContextFromADXOlFormTreeView(int index)
        {
            ((ADXOlFormTreeView)adxOlFormsCollectionItem1.FormInstances(0)).selectContext(index);
        }

        /// <summary>
        /// Clears the nodes of the first tree-view form instance.
        /// </summary>
        public void treeViewNodesClearFromADXOlFormTreeView()
        {
            ((ADXOlFormTreeView)adxOlFormsCollectionItem1.FormInstances(0)).treeViewNodesClear();
        }

        /// <summary>
        /// Opens the configuration form when the saved user or password is empty, which the log
        /// records as first use.
        /// </summary>
        private void userAndPasswordDefined()
        {
            configXML.ReadConfig();
            // Both values are compared with the empty string, so whitespace-only values count as
            // defined.
            if (configXML.getUser() == string.Empty || configXML.getPassword() == string.Empty)
            {
                Logger.Instance.info("QuasaTo[Office Outlook] First use: true.");
                quasaToAddIn.showConfigurationForm();
            }
            else
            {
                Logger.Instance.info("QuasaTo[Office Outlook] First use: false.");
            }
        }

        /// <summary>
        /// Runs after Outlook finishes starting: captions are refreshed first, then the first-use
        /// check may open the configuration form.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            Logger.Instance.info("AddinModule (AddinModule_AddinStartupComplete): run userAndPasswordDefined()");
            this.refresh();
            this.userAndPasswordDefined();
        }
    }
}
