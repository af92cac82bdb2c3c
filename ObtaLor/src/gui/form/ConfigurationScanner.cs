/*
 * Copies scanner preferences between the user settings and a set of controls, and lets the user
 * pick a device through WIA or TWAIN. On Load, langRefresh fills the captions and binds each list
 * to numbered entries, and only then does readConfiguration push the stored values into those
 * controls. While the dialog is open, the handlers keep each brightness and contrast slider in
 * step with its text box. They also keep wiaFormat and deviceId current and turn the preset lists
 * on or off through enableControls. Accept copies the controls into Properties.Settings.Default,
 * saves and reloads them, while Cancel only reloads. The native-UI radio button writes its setting
 * as soon as it changes, which is why Cancel's reload matters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Configuration;
using com.quasato.wia;
using com.quasato.util;
using com.quasato.bean;
using com.quasato.twain;
using Properties = ObtaLor.Properties;

namespace com.quasato.gui.form
{
    /// <summary>
    /// Dialog that picks a WIA or TWAIN scanner and keeps the preset scan values in the user
    /// settings. Nothing is persisted until Accept calls Save.
    /// </summary>
    public class ConfigurationScanner : Form
    {
        private bool useAdf;
        /// <summary>
        /// Accept saves this field rather than reading the format list itself. The list's
        /// SelectedIndexChanged handler is what keeps it current.
        /// </summary>
        private string wiaFormat;
        private int intent;
        /// <summary>
        /// Holds the WIA helper from the most recent Change click made while WIA was selected. Each
        /// such click replaces it with a new one.
        /// </summary>
        private Scanner scanner;
        /// <summary>
        /// For WIA this comes from the picker. For TWAIN it equals the display name. Accept stores
        /// it only under WIA and uses the label text under TWAIN.
        /// </summary>
        private string deviceId;
        private ConfigurationHandler configurationHandler;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxImageFormat;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelDeviceName;
        private System.Windows.Forms.Button buttonChange;
        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.Label labelIntent;
        private System.Windows.Forms.Label labelOrigen;
        private System.Windows.Forms.Label labelScan;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RadioButton radioButtonWIA;
        private System.Windows.Forms.RadioButton radioButtonTWAIN;
        private System.Windows.Forms.Label labelPageSize;
        private System.Windows.Forms.ComboBox comboBoxAlign;
        private System.Windows.Forms.ComboBox comboBoxSource;
        private System.Windows.Forms.ComboBox comboBoxPage;
        private System.Windows.Forms.ComboBox comboBoxResolution;
        private System.Windows.Forms.ComboBox comboBoxDepth;
        private System.Windows.Forms.ComboBox comboBoxScale;
        /// <summary>
        /// Source of every caption, every translated list entry and the warning that Accept shows.
        /// </summary>
        private DictionaryHelper dictionary = null;

        /// <summary>
        /// The dictionary must be non-null, because the Load handler reads every caption from it.
        /// </summary>
        public ConfigurationScanner(ConfigurationHandler configurationHandler, DictionaryHelper dictionary)
        {
            // These are defaults for a fresh dialog. readConfiguration replaces deviceId only when
            // a non-empty id was saved.
            useAdf = false;
            // Kept as the saved format when the user never changes the format list's selection.
            wiaFormat = "JPG";
            intent = 0;
            deviceId = "";
            this.configurationHandler = configurationHandler;
            this.dictionary = dictionary;
            // This creates the controls and hooks up their handlers. Captions and list contents
            // are filled later by the Load handler, not here.
            InitializeComponent();
        }

        /// <summary>
        /// langRefresh must run before readConfiguration. Each refresh binds a new list and resets
        /// the selection, so saved values can only be selected once the lists and their ValueMember
        /// exist. Any failure in either step is rethrown wrapped with the message "load
        /// configuration".
        /// </summary>
        private void ScannerPreferences_Load(object sender, EventArgs e)
        {
            try
            {
                langRefresh();
                readConfiguration();
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException, so the real cause can still be
                // reached.
                throw new Exception("load configuration", ex);
            }
        }

        /// <summary>
        /// Handler for buttonCancel, hooked up in InitializeComponent.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Cancel drops what the dialog already changed in memory (the native UI choice).
            Properties.Settings.Default.Reload();
            // The form closes without Save, so nothing set in this dialog reaches the stored
            // settings.
            Close();
        }

        /// <summary>
        /// Picks a device through the chosen interface. If the picker is cancelled or finds
        /// nothing, the label and deviceId keep their previous values.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // The interface follows the radio button as it is at click time, not the saved
            // setting.
            if (radioButtonWIA.Checked) {
                scanner = new Scanner();
                // selectScanner returns whether a device was chosen. On false, the form keeps its
                // label and id.
                if (scanner.selectScanner()) {
                    labelDeviceName.Text = scanner.getDeviceName();
                    deviceId = scanner.getDeviceID();
                }
            } else {
                // A fresh TWAIN object is made for each click and is not kept in a field after the
                // handler ends.
                Twain twain = new Twain();
                // The TWAIN session is tied to this form's window handle.
                twain.Init(this.Handle);
                // After Select, GetCurrentName is read to learn which source is now current.
                twain.Select();
                String newName = twain.GetCurrentName();
                // An empty name means no TWAIN source was chosen. It is logged and nothing else
                // changes.
                if (!newName.Equals("")) {
                    // GetCurrentName is called again here rather than reusing newName, and both
                    // the label and the id take its result.
                    labelDeviceName.Text = twain.GetCurrentName();
                    // TWAIN has no separate id, so its display name doubles as the id.
                    deviceId = twain.GetCurrentName();
                } else {
                    Logger.Instance.error("Device not detected.");
                }
            }
        }

        /// <summary>
        /// Accept is refused while no device name is shown. Choosing WIA or TWAIN clears the name,
        /// so switching interfaces forces a new device pick.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The device name is the only thing checked before saving. The list selections are
            // cast as they stand.
            if (!labelDeviceName.Text.Equals(""))
            {
                // The display name is saved apart from the id so that readConfiguration can show
                // it again on the next Load.
                Properties.Settings.Default.name = labelDeviceName.Text;
                // Selected is the same than TWAIN name
                if (radioButtonWIA.Checked) {
                       Properties.Settings.Default.deviceId = deviceId;	
                } else {
                       // Under TWAIN the shown name is stored as the id, the same way the picker
                       // branch and readConfiguration treat TWAIN names.
                       Properties.Settings.Default.deviceId = labelDeviceName.Text;
                }
                
                Properties.Settings.Default.useAdf = useAdf;
                // These store list positions, not real values. For example, choosing "300 ppp"
                // stores 3 and choosing A4 stores 3. The casts need every Item value to be a boxed
                // int.
                Properties.Settings.Default.wiaIntent = (int)comboBoxDepth.SelectedValue;
                Properties.Settings.Default.resolution = (int)comboBoxResolution.SelectedValue; 
                Properties.Settings.Default.pageSize = (int)comboBoxPage.SelectedValue;
                Properties.Settings.Default.align = (int)comboBoxAlign.SelectedValue;
                Properties.Settings.Default.source = (int)comboBoxSource.SelectedValue;
                Properties.Settings.Default.scale = (int)comboBoxScale.SelectedValue;
                // Only the format is kept as text, one of PNG, BMP, JPG, TIFF or GIF.
                Properties.Settings.Default.imageFormat = wiaFormat;
                // readConfiguration reads this flag on the next Load to choose between the WIA and
                // TWAIN buttons.
                Properties.Settings.Default.usingWia = radioButtonWIA.Checked;
                // The sliders are saved rather than the text boxes, so typed text that is not a
                // number or is out of range is never stored.
                Properties.Settings.Default.contrast = trackBarContrast.Value;
                Properties.Settings.Default.brightness = trackBarBrightness.Value;
                // This is written again even though the native-UI handler already set it, so the
                // saved value matches the radio state at the moment Accept runs.
                if(radioButtonNativeUI.Checked) { 
                    Properties.Settings.Default.useNativeUI = true; 
                } else {
                    Properties.Settings.Default.useNativeUI = false; 
                }

                Properties.Settings.Default.Save();
                // Reload re-reads the stored values, so Settings.Default then matches what was
                // written.
                Properties.Settings.Default.Reload();
                Close();
            }
            else
            {
                // The dialog stays open, so the user can pick a device and press Accept again.
                System.Windows.Forms.MessageBox.Show(dictionary.getTranslation("form.configuration.scanner.device.select"));
            }
        }

        private void comboBoxWiaFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This keeps wiaFormat in step with the list. It also runs when readConfiguration
            // selects the saved format, provided that string is one of the items.
            wiaFormat = comboBoxImageFormat.SelectedItem.ToString();
        }

        /// <summary>
        /// Setting Checked in code raises no Click event. Because of that, the restored device name
        /// is not cleared by the radio button Click handlers.
        /// </summary>
        private void readConfiguration()
        {
            // Using?
            if (Properties.Settings.Default.usingWia) {
                // Both interface buttons sit directly on the form, so checking one in code
                // unchecks the other.
                radioButtonWIA.Checked = true;
            } else {
                radioButtonTWAIN.Checked = true;
                // The native-UI branch below sets the final enabled state of the preset controls.
                enableControls(false);
            }

            // Device
            if (!Properties.Settings.Default.deviceId.Equals(""))
            {
                // The name is restored only together with a non-empty id. An empty label after
                // Load therefore means no device was saved.
                labelDeviceName.Text = Properties.Settings.Default.name;
                deviceId = Properties.Settings.Default.deviceId;
            }

            // Preferences
            if(Properties.Settings.Default.useNativeUI) { 
                // This raises radioButtonNativeUI_CheckedChanged, which writes useNativeUI to the
                // in-memory settings straight away.
                radioButtonNativeUI.Checked = true;
                // This is also set directly, so the lists end up disabled whatever the
                // CheckedChanged handler did.
                enableControls(false);
            } else {
               radioButtonPredefined.Checked = true;
               // This call is required. Checking the predefined button has no handler of its own,
               // and the native-UI button was not checked, so nothing else re-enables lists that
               // the TWAIN branch disabled.
               enableControls(true);
            }
            // Each saved value must be one of the positions bound in the matching refresh method.
            comboBoxAlign.SelectedValue = Properties.Settings.Default.align;
            comboBoxDepth.SelectedValue = Properties.Settings.Default.wiaIntent;
            comboBoxSource.SelectedValue = Properties.Settings.Default.source;
            comboBoxPage.SelectedValue = Properties.Settings.Default.pageSize;
            comboBoxScale.SelectedValue = Properties.Settings.Default.scale;
            comboBoxResolution.SelectedValue = Properties.Settings.Default.resolution;
            // Items are matched by string equality, so the stored text must equal an entry
            // exactly, including case: "JPG" matches but "jpg" does not.
            comboBoxImageFormat.SelectedItem = Properties.Settings.Default.imageFormat;    
            // Setting the text runs its TextChanged handler, which moves the slider only for a
            // whole number from -1000 to 1000.
            textBoxContrast.Text = Properties.Settings.Default.contrast.ToString();
            textBoxBrightness.Text = Properties.Settings.Default.brightness.ToString();
            // Setting Value to anything outside -1000..1000 throws, and the Load handler reports
            // that wrapped.
            trackBarContrast.Value = Properties.Settings.Default.contrast;
            // The slider is set even if the text handler already moved it, so it holds the saved
            // value either way.
            trackBarBrightness.Value = Properties.Settings.Default.brightness;

        }

        /// <summary>
        /// Both sliders run from -1000 to 1000 with a tick every 200, as set in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarContrast;
        private System.Windows.Forms.TrackBar trackBarBrightness;
        private System.Windows.Forms.RadioButton radioButtonPredefined;
        private System.Windows.Forms.RadioButton radioButtonNativeUI;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelContrast;
        private System.Windows.Forms.Label labelBrightness;
        private System.Windows.Forms.Label labelAlign;
        private System.Windows.Forms.Label labelScale;
        private System.Windows.Forms.TextBox textBoxContrast;
        private System.Windows.Forms.TextBox textBoxBrightness;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationScanner));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxContrast = new System.Windows.Forms.TextBox();
            this.textBoxBrightness = new System.Windows.Forms.TextBox();
            this.labelContrast = new System.Windows.Forms.Label();
            this.labelBrightness = new System.Windows.Forms.Label();
            this.labelAlign = new System.Windows.Forms.Label();
            this.labelScale = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonPredefined = new System.Windows.Forms.RadioButton();
            this.radioButtonNativeUI = new System.Windows.Forms.RadioButton();
            this.labelPageSize = new System.Windows.Forms.Label();
            this.trackBarContrast = new System.Windows.Forms.TrackBar();
            this.trackBarBrightness = new System.Windows.Forms.TrackBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboBoxImageFormat = new System.Windows.Forms.ComboBox();
            this.comboBoxScale = new System.Windows.Forms.ComboBox();
            this.comboBoxAlign = new System.Windows.Forms.ComboBox();
            this.comboBoxDepth = new System.Windows.Forms.ComboBox();
            this.comboBoxResolution = new System.Windows.Forms.ComboBox();
            this.comboBoxPage = new System.Windows.Forms.ComboBox();
            this.labelType = new System.Windows.Forms.Label();
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.comboBoxSource = new System.Windows.Forms.ComboBox();
            this.buttonChange = new System.Windows.Forms.Button();
            this.labelResolution = new System.Windows.Forms.Label();
            this.labelIntent = new System.Windows.Forms.Label();
            this.labelOrigen = new System.Windows.Forms.Label();
            this.labelScan = new System.Windows.Forms.Label();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioButtonWIA = new System.Windows.Forms.RadioButton();
            this.radioButtonTWAIN = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxContrast);
            this.groupBox1.Controls.Add(this.textBoxBrightness);
            this.groupBox1.Controls.Add(this.labelContrast);
            this.groupBox1.Controls.Add(this.labelBrightness);
            this.groupBox1.Controls.Add(this.labelAlign);
            this.groupBox1.Controls.Add(this.labelScale);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.labelPageSize);
            this.groupBox1.Controls.Add(this.trackBarContrast);
            this.groupBox1.Controls.Add(this.trackBarBrightness);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.comboBoxImageFormat);
            this.groupBox1.Controls.Add(this.comboBoxScale);
            this.groupBox1.Controls.Add(this.comboBoxAlign);
            this.groupBox1.Controls.Add(this.comboBoxDepth);
            this.groupBox1.Controls.Add(this.comboBoxResolution);
            this.groupBox1.Controls.Add(this.comboBoxPage);
            this.groupBox1.Controls.Add(this.labelType);
            this.groupBox1.Controls.Add(this.labelDeviceName);
            this.groupBox1.Controls.Add(this.comboBoxSource);
            this.groupBox1.Controls.Add(this.buttonChange);
            this.groupBox1.Controls.Add(this.labelResolution);
            this.groupBox1.Controls.Add(this.labelIntent);
            this.groupBox1.Controls.Add(this.labelOrigen);
            this.groupBox1.Controls.Add(this.labelScan);
            this.groupBox1.Location = new System.Drawing.Point(8, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(573, 317);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // textBoxContrast
            // 
            this.textBoxContrast.Location = new System.Drawing.Point(517, 264);
            this.textBoxContrast.Name = "textBoxContrast";
            this.textBoxContrast.Size = new System.Drawing.Size(39, 20);
            this.textBoxContrast.TabIndex = 35;
            this.textBoxContrast.TextChanged += new System.EventHandler(this.textBoxContrast_TextChanged);
            // 
            // textBoxBrightness
            // 
            this.textBoxBrightness.Location = new System.Drawing.Point(517, 198);
            this.textBoxBrightness.Name = "textBoxBrightness";
            this.textBoxBrightness.Size = new System.Drawing.Size(39, 20);
            this.textBoxBrightness.TabIndex = 34;
            this.textBoxBrightness.TextChanged += new System.EventHandler(this.textBoxBrightness_TextChanged);
            // 
            // labelContrast
            // 
            this.labelContrast.AutoSize = true;
            this.labelContrast.Location = new System.Drawing.Point(385, 248);
            this.labelContrast.Name = "labelContrast";
            this.labelContrast.Size = new System.Drawing.Size(46, 13);
            this.labelContrast.TabIndex = 33;
            this.labelContrast.Text = "Contrast";
            // 
            // labelBrightness
            // 
            this.labelBrightness.AutoSize = true;
            this.labelBrightness.Location = new System.Drawing.Point(385, 182);
            this.labelBrightness.Name = "labelBrightness";
            this.labelBrightness.Size = new System.Drawing.Size(56, 13);
            this.labelBrightness.TabIndex = 32;
            this.labelBrightness.Text = "Brightness";
            // 
            // labelAlign
            // 
            this.labelAlign.AutoSize = true;
            this.labelAlign.Location = new System.Drawing.Point(383, 131);
            this.labelAlign.Name = "labelAlign";
            this.labelAlign.Size = new System.Drawing.Size(82, 13);
            this.labelAlign.TabIndex = 31;
            this.labelAlign.Text = "Horizontal align:";
            // 
            // labelScale
            // 
            this.labelScale.AutoSize = true;
            this.labelScale.Location = new System.Drawing.Point(383, 88);
            this.labelScale.Name = "labelScale";
            this.labelScale.Size = new System.Drawing.Size(37, 13);
            this.labelScale.TabIndex = 30;
            this.labelScale.Text = "Scale:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonPredefined);
            this.panel1.Controls.Add(this.radioButtonNativeUI);
            this.panel1.Location = new System.Drawing.Point(186, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(370, 27);
            this.panel1.TabIndex = 29;
            // 
            // radioButtonPredefined
            // 
            this.radioButtonPredefined.AutoSize = true;
            this.radioButtonPredefined.Location = new System.Drawing.Point(3, 3);
            this.radioButtonPredefined.Name = "radioButtonPredefined";
            this.radioButtonPredefined.Size = new System.Drawing.Size(136, 17);
            this.radioButtonPredefined.TabIndex = 27;
            this.radioButtonPredefined.TabStop = true;
            this.radioButtonPredefined.Text = "Use predefined settings";
            this.radioButtonPredefined.UseVisualStyleBackColor = true;
            // 
            // radioButtonNativeUI
            // 
            this.radioButtonNativeUI.AutoSize = true;
            this.radioButtonNativeUI.Location = new System.Drawing.Point(236, 4);
            this.radioButtonNativeUI.Name = "radioButtonNativeUI";
            this.radioButtonNativeUI.Size = new System.Drawing.Size(90, 17);
            this.radioButtonNativeUI.TabIndex = 28;
            this.radioButtonNativeUI.TabStop = true;
            this.radioButtonNativeUI.Text = "Use native UI";
            this.radioButtonNativeUI.UseVisualStyleBackColor = true;
            this.radioButtonNativeUI.CheckedChanged += new System.EventHandler(this.radioButtonNativeUI_CheckedChanged);
            // 
            // labelPageSize
            // 
            this.labelPageSize.AutoSize = true;
            this.labelPageSize.Location = new System.Drawing.Point(183, 222);
            this.labelPageSize.Name = "labelPageSize";
            this.labelPageSize.Size = new System.Drawing.Size(56, 13);
            this.labelPageSize.TabIndex = 18;
            this.labelPageSize.Text = "Page size:";
            // 
            // trackBarContrast
            // 
            this.trackBarContrast.Location = new System.Drawing.Point(388, 264);
            this.trackBarContrast.Maximum = 1000;
            this.trackBarContrast.Minimum = -1000;
            this.trackBarContrast.Name = "trackBarContrast";
            this.trackBarContrast.Size = new System.Drawing.Size(126, 45);
            this.trackBarContrast.TabIndex = 25;
            this.trackBarContrast.TickFrequency = 200;
            this.trackBarContrast.Scroll += new System.EventHandler(this.trackBarContrast_Scroll);
            // 
            // trackBarBrightness
            // 
            this.trackBarBrightness.Location = new System.Drawing.Point(386, 198);
            this.trackBarBrightness.Maximum = 1000;
            this.trackBarBrightness.Minimum = -1000;
            this.trackBarBrightness.Name = "trackBarBrightness";
            this.trackBarBrightness.Size = new System.Drawing.Size(134, 45);
            this.trackBarBrightness.TabIndex = 26;
            this.trackBarBrightness.TickFrequency = 200;
            this.trackBarBrightness.Scroll += new System.EventHandler(this.trackBarBrightness_Scroll);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::ObtaLor.Properties.Resources.BackgroundImageLogoQuasaTo;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(11, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(151, 147);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // comboBoxImageFormat
            // 
            this.comboBoxImageFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxImageFormat.FormattingEnabled = true;
            this.comboBoxImageFormat.Items.AddRange(new object[] {"PNG", "BMP", "JPG", "TIFF", "GIF"});
            this.comboBoxImageFormat.Location = new System.Drawing.Point(186, 281);
            this.comboBoxImageFormat.Name = "comboBoxImageFormat";
            this.comboBoxImageFormat.Size = new System.Drawing.Size(148, 21);
            this.comboBoxImageFormat.TabIndex = 11;
            this.comboBoxImageFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxWiaFormat_SelectedIndexChanged);
            // 
            // comboBoxScale
            // 
            this.comboBoxScale.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxScale.FormattingEnabled = true;
            this.comboBoxScale.Location = new System.Drawing.Point(386, 104);
            this.comboBoxScale.Name = "comboBoxScale";
            this.comboBoxScale.Size = new System.Drawing.Size(148, 21);
            this.comboBoxScale.TabIndex = 24;
            // 
            // comboBoxAlign
            // 
            this.comboBoxAlign.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAlign.FormattingEnabled = true;
            this.comboBoxAlign.Location = new System.Drawing.Point(386, 147);
            this.comboBoxAlign.Name = "comboBoxAlign";
            this.comboBoxAlign.Size = new System.Drawing.Size(148, 21);
            this.comboBoxAlign.TabIndex = 17;
            // 
            // comboBoxDepth
            // 
            this.comboBoxDepth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDepth.FormattingEnabled = true;
            this.comboBoxDepth.Location = new System.Drawing.Point(186, 147);
            this.comboBoxDepth.Name = "comboBoxDepth";
            this.comboBoxDepth.Size = new System.Drawing.Size(148, 21);
            this.comboBoxDepth.TabIndex = 21;
            // 
            // comboBoxResolution
            // 
            this.comboBoxResolution.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxResolution.FormattingEnabled = true;
            this.comboBoxResolution.Location = new System.Drawing.Point(186, 192);
            this.comboBoxResolution.Name = "comboBoxResolution";
            this.comboBoxResolution.Size = new System.Drawing.Size(148, 21);
            this.comboBoxResolution.TabIndex = 20;
            // 
            // comboBoxPage
            // 
            this.comboBoxPage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPage.FormattingEnabled = true;
            this.comboBoxPage.Location = new System.Drawing.Point(186, 238);
            this.comboBoxPage.Name = "comboBoxPage";
            this.comboBoxPage.Size = new System.Drawing.Size(148, 21);
            this.comboBoxPage.TabIndex = 19;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(183, 265);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(34, 13);
            this.labelType.TabIndex = 10;
            this.labelType.Text = "Type:";
            // 
            // labelDeviceName
            // 
            this.labelDeviceName.AutoSize = true;
            this.labelDeviceName.Location = new System.Drawing.Point(255, 21);
            this.labelDeviceName.Name = "labelDeviceName";
            this.labelDeviceName.Size = new System.Drawing.Size(0, 13);
            this.labelDeviceName.TabIndex = 6;
            // 
            // comboBoxSource
            // 
            this.comboBoxSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSource.FormattingEnabled = true;
            this.comboBoxSource.Location = new System.Drawing.Point(186, 104);
            this.comboBoxSource.Name = "comboBoxSource";
            this.comboBoxSource.Size = new System.Drawing.Size(148, 21);
            this.comboBoxSource.TabIndex = 18;
            // 
            // buttonChange
            // 
            this.buttonChange.Location = new System.Drawing.Point(420, 16);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(81, 23);
            this.buttonChange.TabIndex = 4;
            this.buttonChange.Text = "Change...";
            this.buttonChange.UseVisualStyleBackColor = true;
            this.buttonChange.Click += new System.EventHandler(this.button3_Click);
            // 
            // labelResolution
            // 
            this.labelResolution.AutoSize = true;
            this.labelResolution.Location = new System.Drawing.Point(183, 176);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Size = new System.Drawing.Size(80, 13);
            this.labelResolution.TabIndex = 3;
            this.labelResolution.Text = "Resolution (dpi)";
            // 
            // labelIntent
            // 
            this.labelIntent.AutoSize = true;
            this.labelIntent.Location = new System.Drawing.Point(183, 131);
            this.labelIntent.Name = "labelIntent";
            this.labelIntent.Size = new System.Drawing.Size(66, 13);
            this.labelIntent.TabIndex = 2;
            this.labelIntent.Text = "Color format:";
            // 
            // labelOrigen
            // 
            this.labelOrigen.AutoSize = true;
            this.labelOrigen.Location = new System.Drawing.Point(183, 88);
            this.labelOrigen.Name = "labelOrigen";
            this.labelOrigen.Size = new System.Drawing.Size(44, 13);
            this.labelOrigen.TabIndex = 1;
            this.labelOrigen.Text = "Source:";
            // 
            // labelScan
            // 
            this.labelScan.AutoSize = true;
            this.labelScan.Location = new System.Drawing.Point(189, 21);
            this.labelScan.Name = "labelScan";
            this.labelScan.Size = new System.Drawing.Size(50, 13);
            this.labelScan.TabIndex = 0;
            this.labelScan.Text = "Scanner:";
            // 
            // buttonAccept
            // 
            this.buttonAccept.Location = new System.Drawing.Point(425, 324);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(75, 23);
            this.buttonAccept.TabIndex = 13;
            this.buttonAccept.Text = "Accept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(506, 324);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // radioButtonWIA
            // 
            this.radioButtonWIA.AutoSize = true;
            this.radioButtonWIA.Location = new System.Drawing.Point(27, 184);
            this.radioButtonWIA.Name = "radioButtonWIA";
            this.radioButtonWIA.Size = new System.Drawing.Size(46, 17);
            this.radioButtonWIA.TabIndex = 15;
            this.radioButtonWIA.TabStop = true;
            this.radioButtonWIA.Text = "WIA";
            this.radioButtonWIA.UseVisualStyleBackColor = true;
            this.radioButtonWIA.CheckedChanged += new System.EventHandler(this.radioButtonWIA_CheckedChanged);
            this.radioButtonWIA.Click += new System.EventHandler(this.radioButtonWIA_Click);
            // 
            // radioButtonTWAIN
            // 
            this.radioButtonTWAIN.AutoSize = true;
            this.radioButtonTWAIN.Location = new System.Drawing.Point(95, 184);
            this.radioButtonTWAIN.Name = "radioButtonTWAIN";
            this.radioButtonTWAIN.Size = new System.Drawing.Size(61, 17);
            this.radioButtonTWAIN.TabIndex = 16;
            this.radioButtonTWAIN.TabStop = true;
            this.radioButtonTWAIN.Text = "TWAIN";
            this.radioButtonTWAIN.UseVisualStyleBackColor = true;
            this.radioButtonTWAIN.CheckedChanged += new System.EventHandler(this.radioButtonTWAIN_CheckedChanged);
            this.radioButtonTWAIN.Click += new System.EventHandler(this.radioButtonTWAIN_Click);
            // 
            // ConfigurationScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 353);
            this.Controls.Add(this.radioButtonTWAIN);
            this.Controls.Add(this.radioButtonWIA);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationScanner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration Scanner";
            this.Load += new System.EventHandler(this.ScannerPreferences_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Captions and list items are rebuilt from the dictionary. Every list loses its selection
        /// here, so saved values have to be applied again afterwards.
        /// </summary>
        public void langRefresh () {
            // Each caption comes from a dictionary key. The trailing colon or ellipsis is added
            // here and is not part of the translation.
            this.Text = dictionary.getTranslation("form.configuration.scanner.name");
            labelScan.Text = dictionary.getTranslation("form.configuration.scanner.device") + ":";
            labelOrigen.Text = dictionary.getTranslation("form.configuration.scanner.origen") + ":";
            labelIntent.Text = dictionary.getTranslation("form.configuration.scanner.intent") + ":";
            labelResolution.Text = dictionary.getTranslation("form.configuration.scanner.resolution") + ":";
            labelType.Text = dictionary.getTranslation("form.configuration.scanner.type") + ":";	
            labelAlign.Text = dictionary.getTranslation("form.configuration.scanner.label.align") + ":";
            labelScale.Text = dictionary.getTranslation("form.configuration.scanner.label.scale") + ":";
            labelContrast.Text = dictionary.getTranslation("form.configuration.scanner.label.contrast") + ":";
            labelBrightness.Text = dictionary.getTranslation("form.configuration.scanner.label.brightness") + ":";	
            buttonAccept.Text = dictionary.getTranslation("form.configuration.scanner.button.accept");
            buttonCancel.Text = dictionary.getTranslation("form.configuration.scanner.button.cancel");
            buttonChange.Text = dictionary.getTranslation("form.configuration.scanner.button.change") + "...";
            // Unlike the other labels, this caption gets no colon appended.
            labelPageSize.Text = dictionary.getTranslation("form.configuration.scanner.label.pageSize");
            radioButtonNativeUI.Text = dictionary.getTranslation("form.configuration.scanner.radioButtonNativeUI");
            radioButtonPredefined.Text = dictionary.getTranslation("form.configuration.scanner.radioButtonPredefined");

            // The order of these six calls does not matter, because each one touches only its own
            // list.
            comboBoxAlignRefresh();
            comboBoxDepthRefresh();
            comboBoxSourceRefresh();
            comboBoxPageRefresh();
            comboBoxScaleRefresh();
            comboBoxResolutionRefresh();
        }

        /// <summary>
        /// The positions 0-2 are what gets saved, so reordering or renumbering the entries changes
        /// the meaning of stored settings. The same rule holds for every refresh method below.
        /// </summary>
        public void comboBoxAlignRefresh() {
            // A new list is built each time, so the old DataSource is replaced rather than edited.
            List<Item> comboBoxAlignItems = new List<Item>();
            comboBoxAlignItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxAlign.left"), 0));
            comboBoxAlignItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxAlign.center"), 1));
            comboBoxAlignItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxAlign.right"), 2));
            // DisplayMember and ValueMember are set before DataSource so the binding uses Item's
            // Name and Value from the start.
            comboBoxAlign.DisplayMember = "Name";
            comboBoxAlign.ValueMember = "Value";
            comboBoxAlign.DataSource = comboBoxAlignItems;
        }

        /// <summary>
        /// Accept saves this list's value as wiaIntent. Positions 0 to 2 follow the color,
        /// grayscale and black-and-white keys in that order.
        /// </summary>
        public void comboBoxDepthRefresh() {
            List<Item> comboBoxDepthItems = new List<Item>();
            comboBoxDepthItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxIntent.color"), 0));
            comboBoxDepthItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxIntent.grayscales"), 1));
            comboBoxDepthItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxIntent.whiteblack"), 2));
            comboBoxDepth.DisplayMember = "Name";
            comboBoxDepth.ValueMember = "Value";
            comboBoxDepth.DataSource = comboBoxDepthItems;
        }
        
        /// <summary>
        /// Saved as source. The values 0, 1 and 2 follow the glass, feeder and duplex keys in that
        /// order.
        /// </summary>
        public void comboBoxSourceRefresh() {
            List<Item> comboBoxSourceItems = new List<Item>();
            comboBoxSourceItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxSource.glass"), 0));
            comboBoxSourceItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxSource.feeder"), 1));
            comboBoxSourceItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxSource.duplex"), 2));
            comboBoxSource.DisplayMember = "Name";
            comboBoxSource.ValueMember = "Value";
            comboBoxSource.DataSource = comboBoxSourceItems;
        }

        /// <summary>
        /// The scale labels are fixed text, not translated. For example, choosing 1:4 stores 2.
        /// </summary>
        public void comboBoxScaleRefresh() {
            List<Item> comboBoxScaleItems = new List<Item>();
            comboBoxScaleItems.Add(new Item("1:1", 0));
            comboBoxScaleItems.Add(new Item("1:2", 1));
            comboBoxScaleItems.Add(new Item("1:4", 2));
            comboBoxScaleItems.Add(new Item("1:8", 3));
            comboBoxScale.DisplayMember = "Name";
            comboBoxScale.ValueMember = "Value";
            comboBoxScale.DataSource = comboBoxScaleItems;
        }

        /// <summary>
        /// The resolution labels are fixed, untranslated text. The saved number is the position, so
        /// 1200 ppp is stored as 7, not as 1200.
        /// </summary>
        public void comboBoxResolutionRefresh() {
            List<Item> comboBoxResolutionItems = new List<Item>();
            comboBoxResolutionItems.Add(new Item("100 ppp", 0));
            comboBoxResolutionItems.Add(new Item("150 ppp", 1));
            comboBoxResolutionItems.Add(new Item("200 ppp", 2));
            comboBoxResolutionItems.Add(new Item("300 ppp", 3));
            comboBoxResolutionItems.Add(new Item("400 ppp", 4));
            comboBoxResolutionItems.Add(new Item("600 ppp", 5));
            comboBoxResolutionItems.Add(new Item("800 ppp", 6));
            comboBoxResolutionItems.Add(new Item("1200 ppp", 7));
            comboBoxResolution.DisplayMember = "Name";
            comboBoxResolution.ValueMember = "Value";
            comboBoxResolution.DataSource = comboBoxResolutionItems;
        }

        /// <summary>
        /// There are seven entries, numbered 0 to 6. pageSize stores the position, so legal is 1
        /// and B4 is 6.
        /// </summary>
        public void comboBoxPageRefresh() {
            List<Item> comboBoxPageItems = new List<Item>();
            comboBoxPageItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxPageSize.letter"), 0));
            comboBoxPageItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxPageSize.legal"), 1));
            comboBoxPageItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxPageSize.A5"), 2));
            comboBoxPageItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxPageSize.A4"), 3));
            comboBoxPageItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxPageSize.A3"), 4));
            comboBoxPageItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxPageSize.B5"), 5));
            comboBoxPageItems.Add(new Item(dictionary.getTranslation("form.configuration.scanner.comboboxPageSize.B4"), 6));
            comboBoxPage.DisplayMember = "Name";
            comboBoxPage.ValueMember = "Value";
            comboBoxPage.DataSource = comboBoxPageItems;
        }

        /// <summary>
        /// True enables the preset lists and false disables them. The sliders and text boxes stay
        /// enabled either way.
        /// </summary>
        private void enableControls(bool enabled) {
            if(enabled) {
                comboBoxDepth.Enabled = true;
                comboBoxResolution.Enabled = true;
                comboBoxPage.Enabled = true;
                comboBoxAlign.Enabled = true;
                comboBoxSource.Enabled = true;
                comboBoxScale.Enabled = true;
                // The format list is switched along with the others, so the saved format cannot be
                // changed while native UI is chosen.
                comboBoxImageFormat.Enabled = true;
            } else {
                comboBoxDepth.Enabled = false;
                comboBoxResolution.Enabled = false;
                comboBoxPage.Enabled = false;
                comboBoxAlign.Enabled = false;
                comboBoxSource.Enabled = false;
                comboBoxScale.Enabled = false;
                comboBoxImageFormat.Enabled = false;
            }
        }

        private void radioButtonWIA_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButtonTWAIN_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clearing the name forces a new device pick for the new interface before Accept will
        /// save.
        /// </summary>
        private void radioButtonTWAIN_Click(object sender, EventArgs e)
        {
            labelDeviceName.Text = "";
        }

        /// <summary>
        /// Click fires even when the button was already checked, so clicking the current interface
        /// also clears the name and forces a new pick.
        /// </summary>
        private void radioButtonWIA_Click(object sender, EventArgs e)
        {
            labelDeviceName.Text = "";
        }

        /// <summary>
        /// This changes only the in-memory setting. Accept saves it; Cancel reloads the stored one.
        /// </summary>
        private void radioButtonNativeUI_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both check and uncheck. Choosing the predefined button unchecks this
            // one inside panel1, and the else branch then re-enables the lists.
            if(radioButtonNativeUI.Checked) {
               enableControls(false);
               Properties.Settings.Default.useNativeUI = true;
            } else {
               enableControls(true);
               Properties.Settings.Default.useNativeUI = false;
            }
        }

        /// <summary>
        /// Text that is not a number or falls outside the slider range leaves the slider unchanged.
        /// Setting Value in code raises no Scroll event, so this handler and the Scroll handler do
        /// not call each other in a loop.
        /// </summary>
        private void textBoxBrightness_TextChanged(object sender, EventArgs e)
        {
            int brightness;

            // TryParse accepts a leading sign, so "-250" moves the slider to -250. "1500" parses
            // but fails the range test, and "12a" fails to parse, so in both cases the slider
            // stays where it was.
            if (Int32.TryParse(textBoxBrightness.Text, out brightness)) {
                // The bounds are read from the slider itself, so a change to its Minimum or
                // Maximum also changes what this handler accepts.
                if(brightness >= trackBarBrightness.Minimum && brightness <= trackBarBrightness.Maximum) {
                    trackBarBrightness.Value = brightness;
                }
            }
        }

        /// <summary>
        /// Scroll fires for drags and key presses. The text update then runs the TextChanged
        /// handler, which sets the slider to the value it already has.
        /// </summary>
        private void trackBarBrightness_Scroll(object sender, EventArgs e)
        {
            // "G" writes a plain integer such as -200, which the TextChanged handler parses back
            // to the same value.
            textBoxBrightness.Text = trackBarBrightness.Value.ToString("G");
        }

        private void trackBarContrast_Scroll(object sender, EventArgs e)
        {
            // This is the same pairing as for brightness: the text follows the slider, and "G"
            // gives a plain integer that parses back unchanged.
            textBoxContrast.Text = trackBarContrast.Value.ToString("G");
        }

        /// <summary>
        /// Contrast counterpart of textBoxBrightness_TextChanged, with the same parse and range
        /// rules against trackBarContrast's own bounds.
        /// </summary>
        private void textBoxContrast_TextChanged(object sender, EventArgs e)
        {
            int contrast;

            if (Int32.TryParse(textBoxContrast.Text, out contrast)) {
                if(contrast >= trackBarContrast.Minimum && contrast <= trackBarContrast.Maximum) {
                    trackBarContrast.Value = contrast;
                }
            }
        }
    }
}
