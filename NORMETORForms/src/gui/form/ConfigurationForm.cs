/*
 * Shows a modal settings dialog that edits the connection and per-tool options held in a
 * ConfigBean, and hands the edited bean to a ConfigurationHandler when accepted. The constructor
 * stores the collaborators and an app code. Each Load sets the tool flags from that code, copies
 * the bean into the controls, translates the labels and rearranges panels, buttons and form size
 * for that tool. Accept and Test both read the typed fields through getConfigurationBean, which
 * returns null when the fields are incomplete. The folder buttons log in with the typed values and
 * open a TreeForm, which reports the chosen folder back through the TreeHandler methods. The
 * layout helpers move controls relative to where they currently are, so defaulSize has to run
 * first on every Load.
 */
using com.quasato.bean;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.impl;
using com.quasato.util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    /// <summary>
    /// Implements TreeHandler so that the TreeForm it owns can report a chosen folder or a cancel
    /// back through treeButtonAccepted and treeButtonCancelled.
    /// </summary>
    public class ConfigurationForm : Form, TreeHandler
    {
        private Button buttonCancel;
        private Label labelHost;
        private Label labelPassword;
        private Label labelUserName;
        private TextBox textBoxUserName;
        private TextBox textBoxPassword;
        private TextBox textBoxHost;
        private Label labelLanguage;
        private ComboBox languageComboBox;
        private Button buttonAccept;
        private Button buttonTest;
        private Label labelAttachmentPath;
        private Button buttonSelectPath;
        private TextBox textBoxAttachmentPath;
        private Label labelInterceptAttachments;
        private ComboBox comboBoxInterceptAttachments;
        private CheckBox checkBoxAttachmentLog;
        private Label labelAttachmentLog;
        private Label labelAddMetadata;
        private CheckBox checkBoxAddMetadata;
        private Panel panelMoveOption;
        private Panel panelMoveOutlookOption;
        private Panel panelVirtualPrinter;
        private Label labelVPRequestPath;
        private CheckBox checkBoxVPRequestPath;
        private Label labelVPPath;
        private TextBox textBoxVPPath;
        private Button buttonVPSelectPath;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolTip toolTip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hidden in the designer. Only showFindByUuidOption makes it visible, and that runs for
        /// app codes 2 and 8 alone.
        /// </summary>
        private CheckBox checkBoxFindByUuid;
        private Label labelFindByUuid;

        /// <summary>
        /// The client handed to TreeForm at construction, on reload and after Accept. The folder
        /// buttons build their own client from the typed host instead of using this one.
        /// </summary>
        private NORMETORWebservices webservice;
        /// <summary>
        /// Source of every value that Load puts into the controls. Accept replaces it with the bean
        /// built from the form, so the next opening shows the accepted values.
        /// </summary>
        private ConfigBean configBean;
        private ConfigurationHandler configurationHandler;
        /// <summary>
        /// Key is the language code stored in the bean and value is the text shown in the combo.
        /// The same enumeration order is used both to build the combo and to find the selected
        /// index.
        /// </summary>
        private Dictionary<string, string> languages;
        private TreeForm treeForm;
        /// <summary>
        /// Taken from the loaded bean and written unchanged into every bean the form builds,
        /// because no control edits it.
        /// </summary>
        private int version;

        /// <summary>
        /// Tool flags set by Load from the app code. They choose which per-tool language is shown,
        /// and normetorPrinter also decides which path box a chosen folder fills.
        /// </summary>
        public bool obtaLor { get; set; }
        public bool normetorDigitalSignature { get; set; }
        public bool normetorPrinter { get; set; }
        public bool torlaRia { get; set; }
        public bool normetorScanStation { get; set; }
        public bool normetorEncryption { get; set; }
        public bool normetorDigitalCertification { get; set; }
        public bool normetorBulkUploader { get; set; }

        /// <summary>
        /// Supplies every visible text through getTranslation, and is also passed to TreeForm and
        /// MessageForm.
        /// </summary>
        private DictionaryHelper dictionary = null;
        /// <summary>
        /// Read only by the layout switch at the end of oldConfiguraion.
        /// </summary>
        int mode = 0;
        /// <summary>
        /// App code given at construction. reload does not take one, so it stays fixed for the life
        /// of the instance.
        /// </summary>
        long app = 0;

        /// <summary>
        /// langRefresh runs here so the title and labels are translated before the first Load.
        /// </summary>
        public ConfigurationForm(ConfigurationHandler configurationHandler, DictionaryHelper dictionary, NORMETORWebservices webservice, ConfigBean configBean, Dictionary<string, string> languages, long app) {
            this.app = app;
            this.configurationHandler = configurationHandler;
            this.dictionary = dictionary;
            this.webservice = webservice;
            this.configBean = configBean;
            this.languages = languages;
            // Must run before the event hooks and langRefresh below, because those touch controls
            // that do not exist until it has built them.
            InitializeComponent();
            this.FormClosed += new FormClosedEventHandler(ConfigurationForm_FormClosed);
            // Runs the shared Util handler on every show and hide of this form.
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);
            // Passes this form as the TreeHandler, so the tree dialog's accept and cancel calls
            // come back here.
            treeForm = new TreeForm(this, dictionary, webservice, true);
            langRefresh();
        }

        /// <summary>
        /// Replaces the collaborators and rebuilds the tree dialog for them. Fields and layout are
        /// refreshed on the next Load.
        /// </summary>
        public void reload(ConfigurationHandler configurationHandler, DictionaryHelper dictionary, NORMETORWebservices webservice, ConfigBean configBean, Dictionary<string, string> languages) {
            // The app code is not replaced, so the same tool layout is used on the next Load.
            this.configurationHandler = configurationHandler;
            this.dictionary = dictionary;
            this.webservice = webservice;
            this.configBean = configBean;
            this.languages = languages;
            // A new TreeForm is built because the old one still holds the previous dictionary and
            // web service.
            treeForm = new TreeForm(this, dictionary, webservice, true);
        }

        /// <summary>
        /// Designer layout. Input controls sit inside three panels on the right, while their labels
        /// sit directly on the form at x 162. The move helpers later shift the panels and form
        /// width to fit translated labels. The attachment panel, the virtual-printer panel and the
        /// find-by-UUID row start hidden.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
            buttonAccept = new Button();
            buttonCancel = new Button();
            labelHost = new Label();
            labelPassword = new Label();
            labelUserName = new Label();
            textBoxUserName = new TextBox();
            textBoxPassword = new TextBox();
            textBoxHost = new TextBox();
            labelLanguage = new Label();
            languageComboBox = new ComboBox();
            buttonTest = new Button();
            labelAttachmentPath = new Label();
            buttonSelectPath = new Button();
            textBoxAttachmentPath = new TextBox();
            labelInterceptAttachments = new Label();
            comboBoxInterceptAttachments = new ComboBox();
            checkBoxAttachmentLog = new CheckBox();
            labelAttachmentLog = new Label();
            labelAddMetadata = new Label();
            checkBoxAddMetadata = new CheckBox();
            panelMoveOption = new Panel();
            checkBoxFindByUuid = new CheckBox();
            panelMoveOutlookOption = new Panel();
            panelVirtualPrinter = new Panel();
            labelVPRequestPath = new Label();
            checkBoxVPRequestPath = new CheckBox();
            labelVPPath = new Label();
            textBoxVPPath = new TextBox();
            buttonVPSelectPath = new Button();
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            toolTip = new ToolTip(components);
            labelFindByUuid = new Label();
            panelMoveOption.SuspendLayout();
            panelMoveOutlookOption.SuspendLayout();
            panelVirtualPrinter.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // buttonAccept
            buttonAccept.Location = new Point(268, 298);
            buttonAccept.Name = "buttonAccept";
            buttonAccept.Size = new Size(75, 23);
            buttonAccept.TabIndex = 0;
            buttonAccept.UseVisualStyleBackColor = true;
            buttonAccept.Click += new EventHandler(buttonAccept_Click);
            // buttonCancel
            buttonCancel.Location = new Point(366, 298);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 1;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // labelHost
            labelHost.AutoSize = true;
            labelHost.BackColor = Color.Transparent;
            labelHost.Location = new Point(162, 103);
            labelHost.Name = "labelHost";
            labelHost.Size = new Size(29, 13);
            labelHost.TabIndex = 2;
            labelHost.Text = "Host";
            // labelPassword
            labelPassword.AutoSize = true;
            labelPassword.BackColor = Color.Transparent;
            labelPassword.Location = new Point(162, 75);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new Size(53, 13);
            labelPassword.TabIndex = 3;
            labelPassword.Text = "Password";
            // labelUserName
            labelUserName.AutoSize = true;
            labelUserName.BackColor = Color.Transparent;
            labelUserName.Location = new Point(162, 46);
            labelUserName.Name = "labelUserName";
            labelUserName.Size = new Size(27, 13);
            labelUserName.TabIndex = 4;
            labelUserName.Text = "user";
            // textBoxUserName
            textBoxUserName.Location = new Point(3, 36);
            textBoxUserName.Name = "textBoxUserName";
            textBoxUserName.Size = new Size(165, 20);
            textBoxUserName.TabIndex = 5;
            // textBoxPassword
            textBoxPassword.Location = new Point(3, 65);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Size = new Size(165, 20);
            textBoxPassword.TabIndex = 6;
            // textBoxHost
            textBoxHost.Location = new Point(3, 93);
            textBoxHost.Name = "textBoxHost";
            textBoxHost.Size = new Size(273, 20);
            textBoxHost.TabIndex = 7;
            // labelLanguage
            labelLanguage.AutoSize = true;
            labelLanguage.Location = new Point(162, 15);
            labelLanguage.Name = "labelLanguage";
            labelLanguage.Size = new Size(51, 13);
            labelLanguage.TabIndex = 10;
            labelLanguage.Text = "language";
            // languageComboBox
            languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            languageComboBox.FormattingEnabled = true;
            languageComboBox.Location = new Point(3, 5);
            languageComboBox.Name = "languageComboBox";
            languageComboBox.Size = new Size(104, 21);
            languageComboBox.TabIndex = 11;
            // buttonTest
            buttonTest.Location = new Point(466, 298);
            buttonTest.Name = "buttonTest";
            buttonTest.Size = new Size(75, 23);
            buttonTest.TabIndex = 12;
            buttonTest.UseVisualStyleBackColor = true;
            buttonTest.Click += new EventHandler(buttonTest_Click);
            // labelAttachmentPath
            labelAttachmentPath.AutoSize = true;
            labelAttachmentPath.Location = new Point(162, 194);
            labelAttachmentPath.Name = "labelAttachmentPath";
            labelAttachmentPath.Size = new Size(85, 13);
            labelAttachmentPath.TabIndex = 13;
            labelAttachmentPath.Text = "Attachment path";
            // buttonSelectPath
            buttonSelectPath.Image = (Image)resources.GetObject("buttonSelectPath.Image");
            buttonSelectPath.Location = new Point(249, 2);
            buttonSelectPath.Name = "buttonSelectPath";
            buttonSelectPath.Size = new Size(26, 28);
            buttonSelectPath.TabIndex = 14;
            buttonSelectPath.UseVisualStyleBackColor = true;
            buttonSelectPath.Click += new EventHandler(buttonSelectPath_Click);
            // textBoxAttachmentPath
            textBoxAttachmentPath.Location = new Point(3, 6);
            textBoxAttachmentPath.Name = "textBoxAttachmentPath";
            textBoxAttachmentPath.ReadOnly = true;
            textBoxAttachmentPath.Size = new Size(241, 20);
            textBoxAttachmentPath.TabIndex = 15;
            // labelInterceptAttachments
            labelInterceptAttachments.AutoSize = true;
            labelInterceptAttachments.Location = new Point(162, 223);
            labelInterceptAttachments.Name = "labelInterceptAttachments";
            labelInterceptAttachments.Size = new Size(110, 13);
            labelInterceptAttachments.TabIndex = 16;
            labelInterceptAttachments.Text = "Intercept attachments";
            // comboBoxInterceptAttachments
            comboBoxInterceptAttachments.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxInterceptAttachments.FormattingEnabled = true;
            comboBoxInterceptAttachments.Location = new Point(4, 38);
            comboBoxInterceptAttachments.Name = "comboBoxInterceptAttachments";
            comboBoxInterceptAttachments.Size = new Size(104, 21);
            comboBoxInterceptAttachments.TabIndex = 17;
            comboBoxInterceptAttachments.SelectedIndexChanged += new EventHandler(comboBoxInterceptAttachments_SelectedIndexChanged);
            // checkBoxAttachmentLog
            checkBoxAttachmentLog.AutoSize = true;
            checkBoxAttachmentLog.Location = new Point(4, 74);
            checkBoxAttachmentLog.Name = "checkBoxAttachmentLog";
            checkBoxAttachmentLog.Size = new Size(15, 14);
            checkBoxAttachmentLog.TabIndex = 18;
            checkBoxAttachmentLog.UseVisualStyleBackColor = true;
            // labelAttachmentLog
            labelAttachmentLog.AutoSize = true;
            labelAttachmentLog.Location = new Point(162, 256);
            labelAttachmentLog.Name = "labelAttachmentLog";
            labelAttachmentLog.Size = new Size(113, 13);
            labelAttachmentLog.TabIndex = 19;
            labelAttachmentLog.Text = "Enable attachment log";
            // labelAddMetadata
            labelAddMetadata.AutoSize = true;
            labelAddMetadata.Location = new Point(162, 131);
            labelAddMetadata.Name = "labelAddMetadata";
            labelAddMetadata.Size = new Size(73, 13);
            labelAddMetadata.TabIndex = 20;
            labelAddMetadata.Text = "Add metadata";
            // checkBoxAddMetadata
            checkBoxAddMetadata.AutoSize = true;
            checkBoxAddMetadata.Location = new Point(3, 124);
            checkBoxAddMetadata.Name = "checkBoxAddMetadata";
            checkBoxAddMetadata.Size = new Size(15, 14);
            checkBoxAddMetadata.TabIndex = 21;
            checkBoxAddMetadata.UseVisualStyleBackColor = true;
            // panelMoveOption
            panelMoveOption.BackColor = SystemColors.Control;
            panelMoveOption.Controls.Add(checkBoxFindByUuid);
            panelMoveOption.Controls.Add(checkBoxAddMetadata);
            panelMoveOption.Controls.Add(languageComboBox);
            panelMoveOption.Controls.Add(textBoxUserName);
            panelMoveOption.Controls.Add(textBoxPassword);
            panelMoveOption.Controls.Add(textBoxHost);
            panelMoveOption.Location = new Point(280, 7);
            panelMoveOption.Name = "panelMoveOption";
            panelMoveOption.Size = new Size(290, 170);
            panelMoveOption.TabIndex = 22;
            // checkBoxFindByUuid
            checkBoxFindByUuid.AutoSize = true;
            checkBoxFindByUuid.Location = new Point(3, 153);
            checkBoxFindByUuid.Name = "checkBoxFindByUuid";
            checkBoxFindByUuid.Size = new Size(15, 14);
            checkBoxFindByUuid.TabIndex = 21;
            checkBoxFindByUuid.UseVisualStyleBackColor = true;
            checkBoxFindByUuid.Visible = false;
            // panelMoveOutlookOption
            panelMoveOutlookOption.Controls.Add(textBoxAttachmentPath);
            panelMoveOutlookOption.Controls.Add(buttonSelectPath);
            panelMoveOutlookOption.Controls.Add(checkBoxAttachmentLog);
            panelMoveOutlookOption.Controls.Add(comboBoxInterceptAttachments);
            panelMoveOutlookOption.Location = new Point(280, 183);
            panelMoveOutlookOption.Name = "panelMoveOutlookOption";
            panelMoveOutlookOption.Size = new Size(290, 97);
            panelMoveOutlookOption.TabIndex = 23;
            panelMoveOutlookOption.Visible = false;
            // panelVirtualPrinter
            panelVirtualPrinter.Controls.Add(labelVPRequestPath);
            panelVirtualPrinter.Controls.Add(checkBoxVPRequestPath);
            panelVirtualPrinter.Controls.Add(labelVPPath);
            panelVirtualPrinter.Controls.Add(textBoxVPPath);
            panelVirtualPrinter.Controls.Add(buttonVPSelectPath);
            panelVirtualPrinter.Location = new Point(576, 185);
            panelVirtualPrinter.Name = "panelVirtualPrinter";
            panelVirtualPrinter.Size = new Size(431, 56);
            panelVirtualPrinter.TabIndex = 24;
            panelVirtualPrinter.Visible = false;
            // labelVPRequestPath
            labelVPRequestPath.AutoSize = true;
            labelVPRequestPath.Location = new Point(1, 4);
            labelVPRequestPath.Name = "labelVPRequestPath";
            labelVPRequestPath.Size = new Size(118, 13);
            labelVPRequestPath.TabIndex = 20;
            labelVPRequestPath.Text = "Request path to upload";
            // checkBoxVPRequestPath
            checkBoxVPRequestPath.AutoSize = true;
            checkBoxVPRequestPath.Location = new Point(155, 4);
            checkBoxVPRequestPath.Name = "checkBoxVPRequestPath";
            checkBoxVPRequestPath.Size = new Size(15, 14);
            checkBoxVPRequestPath.TabIndex = 19;
            checkBoxVPRequestPath.UseVisualStyleBackColor = true;
            checkBoxVPRequestPath.CheckedChanged += new EventHandler(checkBoxVPRequestPath_CheckedChanged);
            // labelVPPath
            labelVPPath.AutoSize = true;
            labelVPPath.Location = new Point(1, 32);
            labelVPPath.Name = "labelVPPath";
            labelVPPath.Size = new Size(112, 13);
            labelVPPath.TabIndex = 18;
            labelVPPath.Text = "Default path to upload";
            // textBoxVPPath
            textBoxVPPath.Location = new Point(155, 29);
            textBoxVPPath.Name = "textBoxVPPath";
            textBoxVPPath.ReadOnly = true;
            textBoxVPPath.Size = new Size(241, 20);
            textBoxVPPath.TabIndex = 17;
            // buttonVPSelectPath
            buttonVPSelectPath.Image = (Image)resources.GetObject("buttonVPSelectPath.Image");
            buttonVPSelectPath.Location = new Point(402, 24);
            buttonVPSelectPath.Name = "buttonVPSelectPath";
            buttonVPSelectPath.Size = new Size(26, 28);
            buttonVPSelectPath.TabIndex = 16;
            buttonVPSelectPath.UseVisualStyleBackColor = true;
            buttonVPSelectPath.Click += new EventHandler(buttonVPSelectPath_Click);
            // statusStrip
            statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel });
            statusStrip.Location = new Point(0, 331);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new Size(614, 22);
            statusStrip.TabIndex = 25;
            statusStrip.Text = "statusStrip1";
            // statusLabel
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(24, 17);
            statusLabel.Text = "[...]";
            // labelFindByUuid
            labelFindByUuid.AutoSize = true;
            labelFindByUuid.Location = new Point(162, 160);
            labelFindByUuid.Name = "labelFindByUuid";
            labelFindByUuid.Size = new Size(71, 13);
            labelFindByUuid.TabIndex = 20;
            labelFindByUuid.Text = "Find by UUID";
            labelFindByUuid.Visible = false;
            // ConfigurationForm
            AutoSize = true;
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(614, 353);
            Controls.Add(labelFindByUuid);
            Controls.Add(statusStrip);
            Controls.Add(panelVirtualPrinter);
            Controls.Add(panelMoveOutlookOption);
            Controls.Add(panelMoveOption);
            Controls.Add(labelAddMetadata);
            Controls.Add(labelAttachmentLog);
            Controls.Add(labelInterceptAttachments);
            Controls.Add(labelAttachmentPath);
            Controls.Add(buttonTest);
            Controls.Add(labelLanguage);
            Controls.Add(labelUserName);
            Controls.Add(labelPassword);
            Controls.Add(labelHost);
            Controls.Add(buttonCancel);
            Controls.Add(buttonAccept);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigurationForm";
            Load += new EventHandler(ConfigurationForm_Load);
            panelMoveOption.ResumeLayout(false);
            panelMoveOption.PerformLayout();
            panelMoveOutlookOption.ResumeLayout(false);
            panelMoveOutlookOption.PerformLayout();
            panelVirtualPrinter.ResumeLayout(false);
            panelVirtualPrinter.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Hiding instead of closing keeps the instance for reuse. reload swaps in new dependencies
        /// without building a new form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) {
            // Any edits stay in the controls, but the next Load overwrites them from configBean.
            this.Hide();
        }

        /// <summary>
        /// The controls are disabled and the form is repainted before the work starts, so the
        /// "connecting" status is visible while the UI thread is busy. The finally block re-enables
        /// the controls even after the form is hidden, so they are usable when it is shown again.
        /// If validation fails, only the message appears and the form stays open.
        /// </summary>
        private void buttonAccept_Click(object sender, EventArgs e) {
            // Status, disabling and repaint come first so the user sees that work is in progress
            // before any blocking call.
            try {
                setStatusLabel(dictionary.getTranslation("form.statusbar.message.connecting"));
                disabledAllControls();
                Refresh();
                // This shows its own message box and returns null when user, password or host is
                // empty. In that case the form simply stays open.
                ConfigBean refreshedConfig = getConfigurationBean();
                if (refreshedConfig != null) {
                    // Stored before the handler call, so the form and the handler hold the same
                    // bean.
                    configBean = refreshedConfig;
                    // The handler receives the new bean before the tree is reloaded and the form
                    // hides.
                    configurationHandler.configurationButtonAccepted(configBean);
                    // The tree is reloaded with the stored web service field, not with a client
                    // for the host just typed.
                    treeForm.reload(this, dictionary, webservice);
                    this.Hide();

                }
            } catch (Exception ex) {
                // Errors are wrapped rather than handled here, so they reach the caller's handler
                // with context.
                throw new NORMETORFormException("load configuration", ex);
            } finally {
                // The status is cleared and the controls are re-enabled on every path, including
                // validation failure and an exception.
                clearStatusLabel();
                enabledAllControls();
                Refresh();
            }
        }

        /// <summary>
        /// Each app code sets exactly one tool flag, which decides the per-tool language read in
        /// loadConfigValues. It then lays out the form. The order matters: values are loaded before
        /// langRefresh, which sets the label texts that the move helpers measure, and defaulSize
        /// runs before any show or hide step repositions controls. Codes not listed fall back to
        /// oldConfiguraion.
        /// </summary>
        private void ConfigurationForm_Load(object sender, EventArgs e) {
            // Centers the dialog again on every Load, so it opens over its parent each time it is
            // shown.
            this.CenterToParent();
            clearStatusLabel();
            try {
                // Each case sets the flags, then runs loadConfigValues, langRefresh and defaulSize
                // in that order before its own show and hide steps. For example, app 3 shows
                // metadata and sets the panel height to 145. That keeps the add-metadata checkbox
                // at y 124 (ending at 138) and cuts off the UUID row at y 153.
                switch (app) {
                    case 1:
                        obtaLor = false;
                        normetorDigitalSignature = true;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorEncryption = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        // Labels must hold translated text before the show helpers measure them.
                        langRefresh();
                        defaulSize();
                        hideOutlookOptions();
                        panelVirtualPrinter.Visible = false;
                        hideFindByUuidOption();
                        // A height of 120 keeps the host box, which ends at y 113, and cuts off
                        // the add-metadata checkbox at y 124 and the UUID checkbox at y 153.
                        setPanelMoveOptionSize(290, 120);
                        break;
                    case 2:
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorEncryption = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        // In this case showOutlookOptions runs last, so its button positions and
                        // final form size are the ones that remain.
                        showAddMetadataOption();
                        showFindByUuidOption();
                        // showOutlookOptions makes the attachment panel visible and sets the form
                        // size after showFindByUuidOption has run.
                        showOutlookOptions();
                        panelVirtualPrinter.Visible = false;
                        break;
                    case 3:
                        obtaLor = true;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorEncryption = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        showAddMetadataOption();
                        hideFindByUuidOption();
                        setPanelMoveOptionSize(290, 145);
                        break;
                    case 4:
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = true;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorEncryption = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        // The printer panel takes the place of the attachment panel, and the
                        // buttons move down to y 200.
                        showVirtualPrinterOptions();
                        hideFindByUuidOption();
                        setPanelMoveOptionSize(290, 120);
                        break;
                    case 5:
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = true;
                        normetorScanStation = false;
                        normetorEncryption = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        hideOutlookOptions();
                        panelVirtualPrinter.Visible = false;
                        hideFindByUuidOption();
                        setPanelMoveOptionSize(290, 120);
                        break;
                    case 6:
                        // normetorEncryption is not assigned in this case and keeps whatever value
                        // it already has.
                        normetorDigitalCertification = true;
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        hideOutlookOptions();
                        panelVirtualPrinter.Visible = false;
                        hideFindByUuidOption();
                        setPanelMoveOptionSize(290, 120);
                        break;
                    case 7:
                        normetorScanStation = true;
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorEncryption = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        hideOutlookOptions();
                        panelVirtualPrinter.Visible = false;
                        // Styling, positions and sizes applied here stay on the instance, because
                        // no other Load path resets them.
                        buttonCancel.FlatStyle = FlatStyle.Flat;
                        buttonCancel.Cursor = Cursors.Hand;
                        buttonTest.FlatStyle = FlatStyle.Flat;
                        buttonTest.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
                        buttonTest.ForeColor = System.Drawing.Color.White;
                        buttonTest.FlatAppearance.BorderSize = 0;
                        buttonTest.Cursor = Cursors.Hand;
                        buttonAccept.FlatStyle = FlatStyle.Flat;
                        buttonAccept.BackColor = System.Drawing.Color.FromArgb(51, 153, 255);
                        buttonAccept.ForeColor = System.Drawing.Color.White;
                        buttonAccept.FlatAppearance.BorderSize = 0;
                        buttonAccept.Cursor = Cursors.Hand;
                        // hideOutlookOptions already placed the buttons at y 148. Here only the x
                        // positions change, and the order becomes cancel, test, accept.
                        buttonCancel.Location = new Point(320, 148);
                        buttonTest.Location = new Point(400, 148);
                        buttonAccept.Location = new Point(480, 148);
                        buttonAccept.Size = new Size(75, 26);
                        buttonCancel.Size = new Size(75, 26);
                        buttonTest.Size = new Size(75, 26);
                        hideFindByUuidOption();
                        setPanelMoveOptionSize(290, 120);
                        break;
                    case 8:
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorEncryption = false;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        // This is the same as app 2 but without the attachment panel, so
                        // showFindByUuidOption's form size is the one that remains.
                        showAddMetadataOption();
                        showFindByUuidOption();
                        break;
                    case 9:
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorEncryption = true;
                        normetorBulkUploader = false;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        hideOutlookOptions();
                        panelVirtualPrinter.Visible = false;
                        hideFindByUuidOption();
                        setPanelMoveOptionSize(290, 120);
                        break;
                    case 10:
                        obtaLor = false;
                        normetorDigitalSignature = false;
                        normetorPrinter = false;
                        torlaRia = false;
                        normetorScanStation = false;
                        normetorEncryption = false;
                        normetorBulkUploader = true;
                        loadConfigValues();
                        langRefresh();
                        defaulSize();
                        hideOutlookOptions();
                        panelVirtualPrinter.Visible = false;
                        hideFindByUuidOption();
                        setPanelMoveOptionSize(290, 120);
                        break;
                    default:
                        // The flags are left as they were, so the language chosen here depends on
                        // whatever values they already hold.
                        oldConfiguraion();
                        break;
                }
                // A fresh TreeForm is created on every load, so folder browsing never reuses a
                // tree from an earlier opening.
                treeForm = new TreeForm(this, dictionary, webservice, true);
            } catch (Exception ex) {
                // Wraps any failure from loading or layout with the same context text that Accept
                // uses.
                throw new NORMETORFormException("load configuration", ex);
            }
        }

        /// <summary>
        /// This is the same loading as loadConfigValues but for the fallback path. It only knows
        /// the digital signature and scanner languages and does not load the printer fields.
        /// </summary>
        private void oldConfiguraion() {
            // Fills the same controls as loadConfigValues, except for the printer path and the
            // printer request box.
            version = configBean.Version;
            List<ComboboxItem> langcbb = new List<ComboboxItem>();
            foreach (KeyValuePair<string, string> pair in languages) {
                ComboboxItem item = new ComboboxItem();
                item.Text = pair.Value;
                item.Value = pair.Key;
                langcbb.Add(item);
            }
            // Keys 0, 1 and 2 are inserted in order, so each key equals its list index.
            Dictionary<int, string> opions = new Dictionary<int, string>();
            opions.Add(0, dictionary.getTranslation("form.configuration.option.never"));
            opions.Add(1, dictionary.getTranslation("form.configuration.option.ask"));
            opions.Add(2, dictionary.getTranslation("form.configuration.option.always"));
            List<ComboboxItem> cbbitems = new List<ComboboxItem>();
            foreach (KeyValuePair<int, string> pair in opions) {
                ComboboxItem item = new ComboboxItem();
                item.Text = pair.Value;
                item.Value = pair.Key.ToString();
                cbbitems.Add(item);
            }
            comboBoxInterceptAttachments.DataSource = cbbitems;
            comboBoxInterceptAttachments.DisplayMember = "Text";
            comboBoxInterceptAttachments.ValueMember = "Value";
            languageComboBox.DataSource = langcbb;
            languageComboBox.DisplayMember = "Text";
            languageComboBox.ValueMember = "Value";
            textBoxHost.Text = configBean.Host;
            textBoxUserName.Text = configBean.User;
            textBoxPassword.Text = configBean.Password;
            textBoxAttachmentPath.Text = configBean.Attachment;
            checkBoxAttachmentLog.Checked = configBean.AttachmentLog;
            checkBoxAddMetadata.Checked = configBean.AddMetadata;
            checkBoxFindByUuid.Checked = configBean.FindByUuid;
            
            string langStr;
            // Only two tool flags are checked here. Any other tool falls through to the general
            // Language value.
            if (normetorDigitalSignature) {
                langStr = configBean.NORMETORDigitalSignatureLanguage;
            } else if (obtaLor) {
                langStr = configBean.ObtaLorLanguage;
            } else {
                langStr = configBean.Language;
            }
            int indexlang = 0;
            foreach (KeyValuePair<string, string> pair in languages) {
                if (pair.Key.Equals(langStr)) {
                    languageComboBox.SelectedIndex = indexlang;
                    break;
                }
                indexlang++;
            }

            string interceptStr = configBean.Intercept.ToString();
            int indexintercept = 0;
            foreach (KeyValuePair<int, string> pair in opions) {
                // Matches the stored integer against keys 0 to 2. A value outside that range
                // leaves the binding's default selection.
                if (pair.Key.Equals(int.Parse(interceptStr))) {
                    comboBoxInterceptAttachments.SelectedIndex = indexintercept;
                    break;
                }
                indexintercept++;
            }
            // Applies the same "never" rule as the change handler, because this selection was made
            // in code.
            if (comboBoxInterceptAttachments.SelectedIndex == 0) {
                checkBoxAttachmentLog.Checked = false;
                checkBoxAttachmentLog.Enabled = false;
            } else {
                checkBoxAttachmentLog.Enabled = true;
            }
            // This path does its own label translation, because the default branch of Load does
            // not call langRefresh.
            langRefresh();

            // mode is never set in this class and keeps its initial value of 0, so no branch here
            // runs.
            switch (mode) {
                case 1:
                    break;
                case 2:
                    defaulSize();
                    showOutlookOptions();
                    break;
                case 3:
                    defaulSize();
                    showAddMetadataOption();
                    break;
            }
        }

        /// <summary>
        /// Copies configBean into every input control and picks the combo selections. Load calls it
        /// after setting the tool flags, because the flags choose the language value.
        /// </summary>
        private void loadConfigValues() {
            // Kept so that getConfigurationBean can write it back unchanged.
            version = configBean.Version;
            List<ComboboxItem> langcbb = new List<ComboboxItem>();
            foreach (KeyValuePair<string, string> pair in languages) {
                ComboboxItem item = new ComboboxItem();
                item.Text = pair.Value;
                item.Value = pair.Key;
                langcbb.Add(item);
            }

            // Translated option texts are rebuilt on every load, so the intercept combo follows
            // the current dictionary.
            Dictionary<int, string> opions = new Dictionary<int, string>();
            opions.Add(0, dictionary.getTranslation("form.configuration.option.never"));
            opions.Add(1, dictionary.getTranslation("form.configuration.option.ask"));
            opions.Add(2, dictionary.getTranslation("form.configuration.option.always"));
            List<ComboboxItem> cbbitems = new List<ComboboxItem>();
            foreach (KeyValuePair<int, string> pair in opions) {
                ComboboxItem item = new ComboboxItem();
                item.Text = pair.Value;
                item.Value = pair.Key.ToString();
                cbbitems.Add(item);
            }
            // Assigning new DataSource lists on each load replaces the previous items instead of
            // adding to them.
            comboBoxInterceptAttachments.DataSource = cbbitems;
            comboBoxInterceptAttachments.DisplayMember = "Text";
            comboBoxInterceptAttachments.ValueMember = "Value";
            languageComboBox.DataSource = langcbb;
            languageComboBox.DisplayMember = "Text";
            languageComboBox.ValueMember = "Value";
            textBoxHost.Text = configBean.Host;
            textBoxUserName.Text = configBean.User;
            textBoxPassword.Text = configBean.Password;
            textBoxAttachmentPath.Text = configBean.Attachment;
            // The saved log flag is applied first and may be forced off below when the intercept
            // option is "never".
            checkBoxAttachmentLog.Checked = configBean.AttachmentLog;
            checkBoxAddMetadata.Checked = configBean.AddMetadata;
            textBoxVPPath.Text = configBean.NORMETORPrinterPath;
            // The tooltip carries the full path, which may be wider than the read-only box can
            // show.
            toolTip.SetToolTip(textBoxVPPath, configBean.NORMETORPrinterPath);
            checkBoxVPRequestPath.Checked = configBean.NORMETORPrinterRequest;

            // The first true flag in this chain wins. For app 4 only normetorPrinter is true, so
            // NORMETORPrinterLanguage is shown.
            string langStr;
            if (normetorDigitalSignature) {
                langStr = configBean.NORMETORDigitalSignatureLanguage;
            } else if (obtaLor) {
                langStr = configBean.ObtaLorLanguage;
            } else if (normetorPrinter) {
                langStr = configBean.NORMETORPrinterLanguage;
            } else if (torlaRia) {
                langStr = configBean.TorlaRiaLanguage;
            } else if (normetorScanStation) {
                langStr = configBean.NORMETORScanStationLanguage;
            } else if (normetorEncryption) {
                langStr = configBean.NORMETOREncryptionLanguage;
            } else if (normetorDigitalCertification) {
                langStr = configBean.NORMETORDigitalCertificationLanguage;
            } else if (normetorBulkUploader) {
                langStr = configBean.NORMETORBulkUploaderLanguage;
            } else {
                langStr = configBean.Language;
            }
            // The language is selected by position. This relies on the languages dictionary
            // enumerating in the same order here as when langcbb was built above. If no key
            // matches, the combo keeps whatever selection the data binding gave it.
            int indexlang = 0;
            foreach (KeyValuePair<string, string> pair in languages) {
                if (pair.Key.Equals(langStr)) {
                    languageComboBox.SelectedIndex = indexlang;
                    break;
                }
                indexlang++;
            }

            // The intercept setting goes through ToString and then int.Parse, so it is compared as
            // the same integer. With a stored value of 2, the loop stops at index 2, which is
            // "always". A value outside 0 to 2 leaves the binding's default selection.
            string interceptStr = configBean.Intercept.ToString();
            int indexintercept = 0;
            foreach (KeyValuePair<int, string> pair in opions) {
                if (pair.Key.Equals(int.Parse(interceptStr))) {
                    comboBoxInterceptAttachments.SelectedIndex = indexintercept;
                    break;
                }
                indexintercept++;
            }
            // Index 0 means "never". In that case the attachment log is forced off and locked,
            // matching what the SelectedIndexChanged handler does after user changes. The check
            // runs here too because the selection above was made in code.
            if (comboBoxInterceptAttachments.SelectedIndex == 0) {
                checkBoxAttachmentLog.Checked = false;
                checkBoxAttachmentLog.Enabled = false;
            } else {
                checkBoxAttachmentLog.Enabled = true;
            }

            // Loaded even when the checkbox is hidden, so its value is saved back unchanged on
            // Accept.
            checkBoxFindByUuid.Checked = configBean.FindByUuid;
        }

        /// <summary>
        /// Called from the constructor, Load and oldConfiguraion. It must run before any move
        /// helper, because those measure the label texts it sets.
        /// </summary>
        public void langRefresh() {
            Text = dictionary.getTranslation("form.configuration.name");
            labelLanguage.Text = dictionary.getTranslation("form.configuration.language");
            labelUserName.Text = dictionary.getTranslation("form.configuration.userName");
            labelPassword.Text = dictionary.getTranslation("form.configuration.password");
            labelHost.Text = dictionary.getTranslation("form.configuration.host");
            labelAttachmentPath.Text = dictionary.getTranslation("form.configuration.attachment");
            labelAttachmentLog.Text = dictionary.getTranslation("form.configuration.label.attachmentLog");
            labelInterceptAttachments.Text = dictionary.getTranslation("form.configuration.label.intercept.attachments");
            labelAddMetadata.Text = dictionary.getTranslation("form.configuration.label.addMetadata");
            labelVPRequestPath.Text = dictionary.getTranslation("form.configuration.label.request");
            labelVPPath.Text = dictionary.getTranslation("form.configuration.label.path");

            buttonAccept.Text = dictionary.getTranslation("form.configuration.button.accept");
            buttonCancel.Text = dictionary.getTranslation("form.configuration.button.cancel");
            buttonTest.Text = dictionary.getTranslation("form.configuration.button.test");

            labelFindByUuid.Text = dictionary.getTranslation("form.configuration.label.findbyuuid");
        }

        /// <summary>
        /// Builds a ConfigBean from the fields. If user name, password or host is empty, it shows
        /// one message that lists every missing field and returns null. Callers must treat null as
        /// "stay on the form". Only the exact empty string counts as missing, so a field holding
        /// only spaces passes.
        /// </summary>
        private ConfigBean getConfigurationBean() {
            ConfigBean bean = new ConfigBean();
            bool error = false;
            string errorString = "";
            // Each check is independent, so every empty field adds a line to the message.
            if (textBoxUserName.Text.Equals("")) {
                error = true;
                // Each line is the translated template with the field's translated name filled in.
                // For example, empty user and host fields give two lines.
                errorString += string.Format(dictionary.getTranslation("form.configuration.error.msg"), dictionary.getTranslation("form.configuration.userName")) + "\n";
            }
            if (textBoxPassword.Text.Equals("")) {
                error = true;
                errorString += string.Format(dictionary.getTranslation("form.configuration.error.msg"), dictionary.getTranslation("form.configuration.password")) + "\n";
            }
            if (textBoxHost.Text.Equals("")) {
                error = true;
                errorString += string.Format(dictionary.getTranslation("form.configuration.error.msg"), dictionary.getTranslation("form.configuration.host")) + "\n";
            }

            if (error) {
                // Modal, so the caller waits for the user before it sees the null result.
                MessageBox.Show(errorString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            } else {
                bean.Host = textBoxHost.Text;
                bean.User = textBoxUserName.Text;
                bean.Password = textBoxPassword.Text;

                // SelectedValue is the Value member of the chosen item, which is the language key
                // from the languages dictionary.
                string language = (string)languageComboBox.SelectedValue;
                bean.Language = language;
                bean.Version = version;
                bean.Attachment = textBoxAttachmentPath.Text;
                // The intercept value is stored as the combo's index, not its Value. This works
                // because the options are added with keys 0, 1 and 2 in that order, so index and
                // key are the same number. If an option is added or reordered, this stops matching
                // loadConfigValues.
                bean.Intercept = comboBoxInterceptAttachments.SelectedIndex;
                bean.AttachmentLog = checkBoxAttachmentLog.Checked;
                bean.AddMetadata = checkBoxAddMetadata.Checked;
                // One language choice is written to every per-tool language field. Saving from any
                // tool therefore sets the language for all of them.
                bean.ObtaLorLanguage = language;
                bean.NORMETORDigitalSignatureLanguage = language;
                // Printer fields are always read from their controls, even when the printer panel
                // is hidden.
                bean.NORMETORPrinterRequest = checkBoxVPRequestPath.Checked;
                bean.NORMETORPrinterPath = textBoxVPPath.Text;
                bean.NORMETORPrinterLanguage = language;
                bean.TorlaRiaLanguage = language;
                bean.NORMETORScanStationLanguage = language;
                bean.NORMETOREncryptionLanguage = language;
                bean.NORMETORDigitalCertificationLanguage = language;
                bean.NORMETORBulkUploaderLanguage = language;
                // Saved from the checkbox whether or not it is visible.
                bean.FindByUuid = checkBoxFindByUuid.Checked;
                return bean;
            }
        }

        /// <summary>
        /// Logs in with the values currently typed, not the saved configuration. Any failure,
        /// including a rejected login, is logged and reported as a failed test. The status label is
        /// always cleared afterwards.
        /// </summary>
        private void testConfiguration(string host, string user, string pass) {
            // All work runs on the UI thread, so the dialog stays unresponsive until the login and
            // version calls return.
            try {
                setStatusLabel(dictionary.getTranslation("form.statusbar.message.test.connection"));
                // The same validation as Accept. With an empty field, only the validation message
                // appears and no connection is attempted.
                ConfigBean configBean = getConfigurationBean();
                if (configBean != null) {
                    // A separate client is created for the test, so the web service field used by
                    // the tree is not affected.
                    NORMETORWebservices webservices = NORMETORWebservicesFactory.newInstance(configBean.Host);
                    webservices.login(configBean.User, configBean.Password);
                    // Fetching the version makes a real request, so a login that is accepted but
                    // cannot be used still fails the test. The session is closed either way.
                    sdk4csharp.bean.AppVersion appVersion;
                    try {
                        appVersion = webservices.repository.getAppVersion();
                    } finally {
                        webservices.logout();
                    }
                    string info = " - QuasaTo " + appVersion.major + "." + appVersion.minor + " " + appVersion.extension + " build (" + appVersion.build + ")";
                    MessageForm messageForm = new MessageForm(dictionary, dictionary.getTranslation("form.configuration.test.ok"), dictionary.getTranslation("message.successful"), 0);
                    messageForm.ShowDialog();
                }
            } catch (Exception e) {
                // Only the exception message is logged here, without the stack trace.
                Logger.Instance.error("ConfigurationForm (test):" + e.Message);
                setStatusLabel(dictionary.getTranslation("form.configuration.test.error"));
                MessageForm messageForm = new MessageForm(dictionary, dictionary.getTranslation("form.configuration.test.error"), dictionary.getTranslation("message.error"), 1);
                messageForm.ShowDialog();
            } finally {
                clearStatusLabel();
            }
        }

        /// <summary>
        /// Takes effect on the next Load, because that is when loadConfigValues reads the field
        /// into the controls.
        /// </summary>
        public void setConfiguration(ConfigBean configBean) {
            this.configBean = configBean;
        }

        /// <summary>
        /// Closing with the window's close box counts as a cancel for the handler. The form is also
        /// hidden.
        /// </summary>
        private void ConfigurationForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Mono also raises FormClosed when a dialog hidden by Accept ends; only a close of the
            // shown form is a cancel.
            if (Visible) configurationHandler.configurationButtonCancelled();
            // Hides the form whether or not the handler was told about a cancel.
            this.Hide();
        }

        private void buttonTest_Click(object sender, EventArgs e) {
            // Runs synchronously, so the click returns only after the result dialog is closed.
            testConfiguration(textBoxHost.Text.Trim(), textBoxUserName.Text.Trim(), textBoxPassword.Text.Trim());
        }

        /// <summary>
        /// Connects with the values currently typed, so the tree shows folders from that server and
        /// user even before they are saved. Any exception, including a validation null path that
        /// never reaches this point, is shown as a generic connection error.
        /// </summary>
        private void buttonSelectPath_Click(object sender, EventArgs e) {
            // Validation failure returns null, and in that case nothing is shown beyond the
            // validation message.
            try {
                ConfigBean bean = getConfigurationBean();
                if (bean != null) {
                    // A new client built from the typed host, so the folder tree can be browsed
                    // before the settings are saved.
                    NORMETORWebservices webService = NORMETORWebservicesFactory.newInstance(bean.Host);
                    webService.login(bean.User, bean.Password);

                    // A real request that makes a bad host or login fail here, before the tree
                    // dialog opens.
                    com.quasato.sdk4csharp.bean.AppVersion appVersion = webService.repository.getAppVersion();
                    // The tree switches to this new client. The form's web service field keeps its
                    // previous value.
                    treeForm.reload(this, dictionary, webService);
                    // The tree is rebuilt for the new web service before it is shown.
                    treeForm.reload();
                    showNavigatorTree();
                }
            } catch (Exception) {
                // Shown without a caption. The exception itself is not logged.
                MessageBox.Show(dictionary.getTranslation("form.configuration.connection.error"));
            }
        }

        /// <summary>
        /// Shows the tree modally. The selection comes back through treeButtonAccepted or
        /// treeButtonCancelled.
        /// </summary>
        public void showNavigatorTree() {
            try {
                // Set before every show, so each opening of the tree is treated as a first one.
                treeForm.setFirstTime(true);
                treeForm.StartPosition = FormStartPosition.CenterScreen;
                treeForm.ShowDialog();

            } catch (Exception e) {
                // Errors are logged and not rethrown, so a failing tree dialog leaves this form
                // open and usable.
                Logger.Instance.error("treeForm", e);
            }
        }

        /// <summary>
        /// Hides rather than disposes, so the same TreeForm can be shown again.
        /// </summary>
        public void treeButtonCancelled() {
            treeForm.Hide();
        }

        /// <summary>
        /// The chosen folder goes to the printer path for the printer tool and to the attachment
        /// path otherwise. The UUID is not stored.
        /// </summary>
        public void treeButtonAccepted(string fldPath, string fldUuid) {
            // normetorPrinter is set only by app code 4, so every other tool fills the attachment
            // path.
            if (normetorPrinter) {
                textBoxVPPath.Text = fldPath;
                toolTip.SetToolTip(textBoxVPPath, fldPath);
            } else {
                textBoxAttachmentPath.Text = fldPath;
                toolTip.SetToolTip(textBoxAttachmentPath, fldPath);
            }
        }

        /// <summary>
        /// The grouped overload leaves both path boxes unchanged.
        /// </summary>
        public void treeButtonAccepted(string fldPath, string fldUuid, bool grouped) {
        }

        /// <summary>
        /// Locks the log checkbox while "never" is selected. Picking another option enables it
        /// again, but leaves it unchecked.
        /// </summary>
        private void comboBoxInterceptAttachments_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxInterceptAttachments.SelectedIndex == 0) {
                checkBoxAttachmentLog.Checked = false;
                checkBoxAttachmentLog.Enabled = false;
            } else {
                checkBoxAttachmentLog.Enabled = true;
            }
        }

        /// <summary>
        /// Shifts the main panel and sets the form width to fit the add-metadata label. mainY
        /// becomes the form height unchanged.
        /// </summary>
        private void movePanelOptions(int mainX, int mainY) {
            int x = panelMoveOption.Location.X;
            int y = panelMoveOption.Location.Y;
            // The panel is shifted right by the measured width of the add-metadata label minus 85.
            // For example, a translation measuring 120 px moves the panel 35 px right and widens
            // the form by 35 px. A short label moves it left. The shift is relative to the current
            // location, so repeated calls add up unless defaulSize runs first.
            using (Font font = new Font("Microsoft Sans Serif", 8, FontStyle.Regular)) {
                panelMoveOption.Location = new Point(x + (TextRenderer.MeasureText(labelAddMetadata.Text, font).Width - 85), y);
                // The whole form Size is replaced, so any earlier height set by the caller is
                // replaced by mainY.
                Size = new Size(mainX + (TextRenderer.MeasureText(labelAddMetadata.Text, font).Width - 85), mainY);
            }
        }

        /// <summary>
        /// Shifts the attachment panel and widens the form to fit the widest attachment label. For
        /// example, a measured width of 125 moves a panel at x 280 to x 300, and the labels land at
        /// y 194, 224 and 254.
        /// </summary>
        private void movePanelOutlookOptions(int mainX, int mainY) {
            int x = panelMoveOutlookOption.Location.X;
            int y = panelMoveOutlookOption.Location.Y;
            // This is the same idea as movePanelOptions, using the widest of the three attachment
            // labels with 105 as the baseline. The three labels are then re-stacked 30 px apart,
            // starting 11 px below the panel top, so they line up with the panel's rows.
            panelMoveOutlookOption.Location = new Point(x + (majorWidthLabelOutlook() - 105), y);
            // Measures again with the same labels, so the width shift matches the panel shift.
            Size = new Size(mainX + (majorWidthLabelOutlook() - 105), mainY);
            labelAttachmentPath.Location = new Point(labelAttachmentPath.Location.X, panelMoveOutlookOption.Location.Y + 11);
            labelInterceptAttachments.Location = new Point(labelInterceptAttachments.Location.X, labelAttachmentPath.Location.Y + 30);
            labelAttachmentLog.Location = new Point(labelAttachmentLog.Location.X, labelInterceptAttachments.Location.Y + 30);
        }


        /// <summary>
        /// Returns the largest of the three widths, because the sorted list is ascending and always
        /// holds exactly three items.
        /// </summary>
        private int major() {
            // Uses the labels' current Width values, which defaulSize resets to the designer
            // widths.
            List<int> listSize = new List<int>();
            listSize.Add(labelAttachmentPath.Width);
            listSize.Add(labelInterceptAttachments.Width);
            listSize.Add(labelAttachmentLog.Width);
            listSize.Sort();
            return listSize[2];
        }

        /// <summary>
        /// Resets label widths and panel positions to their designer values. The move helpers work
        /// relative to the current location, so this must run before any show* method. Otherwise
        /// reopening the form would shift the panels further each time.
        /// </summary>
        private void defaulSize() {
            // These widths equal the designer sizes of the four labels.
            labelAddMetadata.Width = 73;
            labelAttachmentPath.Width = 85;
            labelInterceptAttachments.Width = 110;
            labelAttachmentLog.Width = 113;
            panelMoveOption.Location = new Point(280, 7);
            // Puts the attachment panel at y 152. showOutlookOptions moves it to y 183 before
            // measuring.
            panelMoveOutlookOption.Location = new Point(280, 152);
        }

        /// <summary>
        /// Shows the attachment and metadata rows together, places the buttons below the attachment
        /// panel and sizes the form to fit.
        /// </summary>
        private void showOutlookOptions() {
            labelAddMetadata.Visible = true;
            labelAttachmentPath.Visible = true;
            labelInterceptAttachments.Visible = true;
            textBoxAttachmentPath.Visible = true;
            buttonSelectPath.Visible = true;
            comboBoxInterceptAttachments.Visible = true;
            labelAttachmentLog.Visible = true;
            checkBoxAttachmentLog.Visible = true;
            checkBoxAddMetadata.Visible = true;
            panelMoveOutlookOption.Visible = true;

            // y 287 clears the attachment panel, which starts at y 183 and is 97 high, so it ends
            // at y 280.
            buttonAccept.Location = new Point(270, 287);
            buttonCancel.Location = new Point(368, 287);
            buttonTest.Location = new Point(468, 287);
            Size = new Size(575, 385);

            // movePanelOptions is called first, and then the outlook panel is put back at its base
            // point. This is needed because movePanelOutlookOptions shifts from whatever location
            // it finds. The final Size comes from that last call.
            movePanelOptions(585, 355);
            panelMoveOutlookOption.Location = new Point(280, 183);
            movePanelOutlookOptions(585, 385);
        }

        /// <summary>
        /// Shows only the add-metadata row, hides every attachment control and fits the form to the
        /// main panel.
        /// </summary>
        private void showAddMetadataOption() {
            labelAddMetadata.Visible = true;
            labelAttachmentPath.Visible = false;
            labelInterceptAttachments.Visible = false;
            textBoxAttachmentPath.Visible = false;
            comboBoxInterceptAttachments.Visible = false;
            buttonSelectPath.Visible = false;
            labelAttachmentLog.Visible = false;
            checkBoxAttachmentLog.Visible = false;
            checkBoxAddMetadata.Visible = true;
            panelMoveOutlookOption.Visible = false;

            // y 180 sits below the main panel, which starts at y 7.
            buttonAccept.Location = new Point(266, 180);
            buttonCancel.Location = new Point(364, 180);
            buttonTest.Location = new Point(464, 180);
            Size = new Size(620, 270);

            // The final width is 635 plus the measured label width minus 85, and the height is
            // 270.
            movePanelOptions(635, 270);
        }

        /// <summary>
        /// Every attachment and metadata control is hidden and the form shrinks to 600 x 250.
        /// Callers then set the panel height to match the fields that remain.
        /// </summary>
        private void hideOutlookOptions() {
            labelAttachmentPath.Visible = false;
            textBoxAttachmentPath.Visible = false;
            labelInterceptAttachments.Visible = false;
            comboBoxInterceptAttachments.Visible = false;
            buttonSelectPath.Visible = false;
            labelAttachmentLog.Visible = false;
            checkBoxAttachmentLog.Visible = false;
            labelAddMetadata.Visible = false;
            checkBoxAddMetadata.Visible = false;
            panelMoveOutlookOption.Visible = false;

            // y 148 sits below a main panel 120 high starting at y 7, which ends at y 127.
            buttonAccept.Location = new Point(266, 148);
            buttonCancel.Location = new Point(364, 148);
            buttonTest.Location = new Point(464, 148);
            Size = new Size(600, 250);
        }

        /// <summary>
        /// The virtual-printer panel takes the area where the attachment controls would be. The
        /// buttons move down to y 200 to clear it.
        /// </summary>
        private void showVirtualPrinterOptions() {
            // Hides every attachment and metadata control before showing the printer panel.
            labelAddMetadata.Visible = false;
            labelAttachmentPath.Visible = false;
            labelInterceptAttachments.Visible = false;
            textBoxAttachmentPath.Visible = false;
            comboBoxInterceptAttachments.Visible = false;
            buttonSelectPath.Visible = false;
            labelAttachmentLog.Visible = false;
            checkBoxAttachmentLog.Visible = false;
            checkBoxAddMetadata.Visible = false;
            panelMoveOutlookOption.Visible = false;

            buttonAccept.Location = new Point(266, 200);
            buttonCancel.Location = new Point(364, 200);
            buttonTest.Location = new Point(464, 200);
            Size = new Size(620, 300);

            // Set to a fixed position rather than measured, so the label width does not move the
            // panel in printer mode.
            panelMoveOption.Location = new Point(310, 7);
            // The printer panel is 56 high, so from y 130 it ends at y 186, above the buttons at y
            // 200.
            panelVirtualPrinter.Location = new Point(158, 130);
            panelVirtualPrinter.Visible = true;
        }

        /// <summary>
        /// Same flow as buttonSelectPath_Click. In printer mode, treeButtonAccepted writes the
        /// chosen folder into textBoxVPPath.
        /// </summary>
        private void buttonVPSelectPath_Click(object sender, EventArgs e) {
            try {
                ConfigBean bean = getConfigurationBean();
                if (bean != null) {
                    NORMETORWebservices webService = NORMETORWebservicesFactory.newInstance(bean.Host);
                    webService.login(bean.User, bean.Password);

                    com.quasato.sdk4csharp.bean.AppVersion appVersion = webService.repository.getAppVersion();
                    treeForm.reload(this, dictionary, webService);
                    treeForm.reload();
                    showNavigatorTree();
                }
            } catch (Exception) {
                // Any failure, whether from login, the version request or the tree, shows the same
                // translated message.
                MessageBox.Show(dictionary.getTranslation("form.configuration.connection.error"));
            }
        }

        /// <summary>
        /// While "request path" is checked, the upload path is asked for each time, so choosing a
        /// default path is locked.
        /// </summary>
        private void checkBoxVPRequestPath_CheckedChanged(object sender, EventArgs e) {
            // Also runs when loadConfigValues sets the checkbox from the bean and that changes its
            // state, so the button state follows the saved value.
            if (checkBoxVPRequestPath.Checked) {
                buttonVPSelectPath.Enabled = false;
            } else {
                buttonVPSelectPath.Enabled = true;
            }
        }

        #region Status control
        /// <summary>
        /// This mirrors disabledAllControls. Panels are toggled as a whole, so their child inputs
        /// follow.
        /// </summary>
        public void enabledAllControls() {
            // Buttons first, then panels. Order does not matter, because each control is set
            // independently.
            buttonAccept.Enabled = true;
            buttonCancel.Enabled = true;
            buttonTest.Enabled = true;
            panelMoveOption.Enabled = true;
            panelMoveOutlookOption.Enabled = true;
            panelVirtualPrinter.Enabled = true;
        }

        /// <summary>
        /// Used while Accept runs. The credential boxes inside panelMoveOption are disabled
        /// together with the panel.
        /// </summary>
        public void disabledAllControls() {
            panelMoveOption.Enabled = false;
            panelMoveOutlookOption.Enabled = false;
            panelVirtualPrinter.Enabled = false;
            buttonAccept.Enabled = false;
            buttonCancel.Enabled = false;
            buttonTest.Enabled = false;

        }

        /// <summary>
        /// Callers repaint with Refresh when the change must appear during blocking work.
        /// </summary>
        public void setStatusLabel(string message) {
            // Only changes the text. Nothing is repainted here.
            this.statusLabel.Text = message;
        }

        /// <summary>
        /// Sets the text to empty, leaving the strip visible with no message.
        /// </summary>
        public void clearStatusLabel() {
            this.statusLabel.Text = string.Empty;
        }
        #endregion

        #region Resize control
        /// <summary>
        /// Returns the text with the most characters. On a tie, the first control wins. An empty
        /// list gives an empty string.
        /// </summary>
        private string getMaxLengthToLabel(List<Control> control) {
            // Uses the strict greater-than test, so a later text of equal length does not replace
            // an earlier one.
            int length = 0;
            string lengthLabel = string.Empty;
            foreach (Control item in control) {
                if (item.Text.Length > length) {
                    length = item.Text.Length;
                    lengthLabel = item.Text;
                }
            }
            return lengthLabel;
        }

        /// <summary>
        /// Used by movePanelOutlookOptions as the width that decides how far the attachment panel
        /// moves.
        /// </summary>
        private int majorWidthLabelOutlook() {
            List<Control> lstControl = new List<Control>();
            lstControl.Add(labelAttachmentPath);
            lstControl.Add(labelInterceptAttachments);
            lstControl.Add(labelAttachmentLog);
            // The label with the most characters is measured, not the one with the most pixels. "+
            // 5" appends the character '5' to that text, so the measure comes out one glyph wider.
            using (Font font = new Font("Microsoft Sans Serif", 8, FontStyle.Regular)) {
                // For example, "Intercept attachments" has more characters than the other two
                // designer texts, so that text plus "5" is measured in 8-point regular type.
                return TextRenderer.MeasureText(getMaxLengthToLabel(lstControl) + 5, font).Width;
            }
        }
        #endregion

        #region Credentials
        /// <summary>
        /// Only the three credential boxes are affected. Language and other options stay editable.
        /// </summary>
        public void enableCredentialsFields(bool enable) {
            // Public and not called in this form. Changes last only until the controls are enabled
            // again by code.
            textBoxHost.Enabled = enable;
            textBoxUserName.Enabled = enable;
            textBoxPassword.Enabled = enable;
        }
        #endregion

        #region Find by UUID
        /// <summary>
        /// Shows the find-by-UUID row, moves the buttons down to y 200 and makes the main panel
        /// tall enough for that row.
        /// </summary>
        private void showFindByUuidOption() {
            labelFindByUuid.Visible = true;
            checkBoxFindByUuid.Visible = true;
            buttonAccept.Location = new Point(266, 200);
            buttonCancel.Location = new Point(364, 200);
            buttonTest.Location = new Point(464, 200);
            // Replaced right away by the Size that movePanelOptions sets.
            Size = new Size(620, 290);
            // This call also resizes the form, so it overrides the Size set just above. The panel
            // is made tall enough to show the find-by-UUID checkbox at y 153.
            movePanelOptions(635, 290);
            // 170 matches the designer height and leaves room for the checkbox, which runs from y
            // 153 to y 167.
            panelMoveOption.Size = new Size(290, 170);
        }

        /// <summary>
        /// This only hides the option. The checkbox keeps its value and is still saved by
        /// getConfigurationBean.
        /// </summary>
        private void hideFindByUuidOption() {
            // The panel height set afterwards by the caller also cuts off this row, so hiding it
            // and shrinking the panel work together.
            labelFindByUuid.Visible = false;
            checkBoxFindByUuid.Visible = false;
        }

        /// <summary>
        /// Only the height matters to callers here. Rows below it are clipped, so 120 shows rows
        /// down to the host box.
        /// </summary>
        private void setPanelMoveOptionSize(int width, int height) {
            panelMoveOption.Size = new Size(width, height);
        }
        #endregion
    }
}
