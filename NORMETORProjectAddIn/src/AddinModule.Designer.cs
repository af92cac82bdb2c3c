namespace NORMETORProjectAddIn
{
    partial class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AddinExpress.MSO.ADXCommandBar commandBarNORMETOR;
        private AddinExpress.MSO.ADXCommandBarButton cbbConfigure;
        private AddinExpress.MSO.ADXCommandBarButton cbbAdd;
        private AddinExpress.MSO.ADXCommandBarButton cbbEdit;
        private AddinExpress.MSO.ADXCommandBarButton cbbCheckIn;
        private AddinExpress.MSO.ADXCommandBarButton cbbCancel;
        private AddinExpress.MSO.ADXCommandBarButton cbbHelp;
        private AddinExpress.MSO.ADXProjectAppEvents adxProjectAppEvents;        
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
        
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.adxProjectAppEvents = new AddinExpress.MSO.ADXProjectAppEvents(this.components);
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
            this.commandBarNORMETOR.CommandBarTag = "8bdb1063-f7fb-48a1-b9ff-59ab56dc08e6";
            this.commandBarNORMETOR.Controls.Add(this.cbbConfigure);
            this.commandBarNORMETOR.Controls.Add(this.cbbAdd);
            this.commandBarNORMETOR.Controls.Add(this.cbbEdit);
            this.commandBarNORMETOR.Controls.Add(this.cbbCheckIn);
            this.commandBarNORMETOR.Controls.Add(this.cbbCancel);
            this.commandBarNORMETOR.Controls.Add(this.cbbHelp);
            this.commandBarNORMETOR.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(AddinExpress.MSO.ADXOfficeHostApp.ohaProject));
            this.commandBarNORMETOR.UpdateCounter = 5;
            // 
            // cbbConfigure
            // 
            this.cbbConfigure.Caption = "cbbConfigure";
            this.cbbConfigure.ControlTag = "ae1b2f99-c1e3-4f22-9714-14935dba1ab7";
            this.cbbConfigure.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbConfigure.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbConfigure.UpdateCounter = 9;
            this.cbbConfigure.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbConfigure_Click);
            // 
            // cbbAdd
            // 
            this.cbbAdd.Caption = "cbbAdd";
            this.cbbAdd.ControlTag = "1ebc0266-6545-4145-92eb-68276b0e11a6";
            this.cbbAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbAdd.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbAdd.UpdateCounter = 5;
            this.cbbAdd.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbAdd_Click);
            // 
            // cbbEdit
            // 
            this.cbbEdit.Caption = "cbbEdit";
            this.cbbEdit.ControlTag = "c59694ba-4d97-4f4d-8a38-070a2b8ac9ad";
            this.cbbEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbEdit.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbEdit.UpdateCounter = 5;
            this.cbbEdit.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbEdit_Click);
            // 
            // cbbCheckIn
            // 
            this.cbbCheckIn.Caption = "cbbCheckIn";
            this.cbbCheckIn.ControlTag = "3091ac0b-9df5-4616-b904-177d556e211f";
            this.cbbCheckIn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCheckIn.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCheckIn.UpdateCounter = 5;
            this.cbbCheckIn.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCheckIn_Click);
            // 
            // cbbCancel
            // 
            this.cbbCancel.Caption = "cbbCancel";
            this.cbbCancel.ControlTag = "c766040b-380d-4c53-8a3f-ad66b7b1d5b2";
            this.cbbCancel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbCancel.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbCancel.UpdateCounter = 5;
            this.cbbCancel.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbCancel_Click);
            // 
            // cbbHelp
            // 
            this.cbbHelp.Caption = "cbbHelp";
            this.cbbHelp.ControlTag = "19cf3845-c5bc-4539-96c1-501455b11037";
            this.cbbHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cbbHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.cbbHelp.UpdateCounter = 5;
            this.cbbHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cbbHelp_Click);
            // 
            // adxProjectAppEvents
            // 
            this.adxProjectAppEvents.ProjectBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.adxProjectAppEvents_ProjectBeforeClose);
            this.adxProjectAppEvents.WindowActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxProjectAppEvents_WindowActivate);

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
            this.ribbonTabNORMETOR.Id = "adxRibbonTab_f73aeaa2c0bb4e3d967a5ce476438bdc";
            this.ribbonTabNORMETOR.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            // 
            // ribbonGroup
            // 
            this.ribbonGroup.Caption = "QuasaTo";
            this.ribbonGroup.Controls.Add(this.adxRibbonButtonGroup1);
            this.ribbonGroup.Id = "adxRibbonGroup_5228ffe348434324a250dab910469b5e";
            this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonGroup.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            // 
            // adxRibbonButtonGroup1
            // 
            this.adxRibbonButtonGroup1.Controls.Add(this.rbconfigure);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbAdd);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbEdit);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbCheckIn);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbCancel);
            this.adxRibbonButtonGroup1.Controls.Add(this.rbHelp);
            this.adxRibbonButtonGroup1.Id = "adxRibbonButtonGroup_9edb3988b320490cb07ef5c6b7d74b92";
            this.adxRibbonButtonGroup1.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            // 
            // rbconfigure
            // 
            this.rbconfigure.Caption = "rbconfigure";
            this.rbconfigure.Id = "adxRibbonButton_6db1ea7cff9343f882b5ad89fe34fc64";
            this.rbconfigure.Image = 0;
            this.rbconfigure.ImageList = this.imageList1;
            this.rbconfigure.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbconfigure.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            this.rbconfigure.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbconfigure_OnClick);
            // 
            // rbAdd
            // 
            this.rbAdd.Caption = "rbAdd";
            this.rbAdd.Id = "adxRibbonButton_014c6f690ed84a81861be0d3ec7679d3";
            this.rbAdd.Image = 1;
            this.rbAdd.ImageList = this.imageList1;
            this.rbAdd.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbAdd.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            this.rbAdd.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbAdd_OnClick);
            // 
            // rbEdit
            // 
            this.rbEdit.Caption = "rbEdit";
            this.rbEdit.Id = "adxRibbonButton_d112bd4b801f4f77a26c0be62aac77b9";
            this.rbEdit.Image = 4;
            this.rbEdit.ImageList = this.imageList1;
            this.rbEdit.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbEdit.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            this.rbEdit.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbEdit_OnClick);
            // 
            // rbCheckIn
            // 
            this.rbCheckIn.Caption = "rbCheckIn";
            this.rbCheckIn.Id = "adxRibbonButton_75068a10796d484abd0c831b56c4c581";
            this.rbCheckIn.Image = 3;
            this.rbCheckIn.ImageList = this.imageList1;
            this.rbCheckIn.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCheckIn.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            this.rbCheckIn.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCheckIn_OnClick);
            // 
            // rbCancel
            // 
            this.rbCancel.Caption = "rbCancel";
            this.rbCancel.Id = "adxRibbonButton_1a7ddcaca3e741b7945213a1a904ecda";
            this.rbCancel.Image = 2;
            this.rbCancel.ImageList = this.imageList1;
            this.rbCancel.ImageTransparentColor = System.Drawing.Color.Black;
            this.rbCancel.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            this.rbCancel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbCancel_OnClick);
            // 
            // rbHelp
            // 
            this.rbHelp.Caption = "rbHelp";
            this.rbHelp.Id = "adxRibbonButton_f97f7c0b88df4ed49b099abb94bb0b11";
            this.rbHelp.Image = 6;
            this.rbHelp.ImageList = this.imageList1;
            this.rbHelp.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.rbHelp.Ribbons = ((AddinExpress.MSO.ADXRibbons)(AddinExpress.MSO.ADXRibbons.rbProject));
            this.rbHelp.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.rbHelp_OnClick);
            // 
            // AddinModule
            // 
            this.AddinName = "NORMETORProjectAddIn";
            this.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(AddinExpress.MSO.ADXOfficeHostApp.ohaProject));
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);

        }
    }
}
