/*
 * Shows a dialog where the user picks a property group and opens a second form that adds metadata
 * to a list of documents. A caller fills propertyGroup and the document list, then shows the form.
 * Load binds the groups to the combo box. Add rebuilds the second form, passes it the chosen group
 * name and the documents, and shows it modally. It then sets message from that form's result and
 * hides. follow and message are the shared state read after the dialog hides: Finish or closing
 * the window set follow to false, and reload swaps the dictionary and webservice in place.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.exception;
using com.quasato.util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.quasato.sdk4csharp.impl;

namespace com.quasato.gui.form
{
    public class SelectMetadataForm : Form
    {
        /// <summary>
        /// Supplies every caption and the banner text; reload replaces it together with webservice.
        /// </summary>
        DictionaryHelper dictionary = null;
        NORMETORWebservices webservice;
        List<string> documentList;
        AddMetadataForm addMetadataForm;

        private System.ComponentModel.IContainer components = null;
        private Button buttonCancel;
        private Button buttonAdd;
        private ComboBox comboBoxGroup;
        private Panel panelMessage;
        private Label labelMessage;

        public SelectMetadataForm(DictionaryHelper dictionary, NORMETORWebservices webservice)
        {
            this.dictionary = dictionary;
            this.webservice = webservice;
            // Created here so that reload can forward new services to an instance even before the
            // first Add.
            addMetadataForm = new AddMetadataForm(dictionary, webservice);

            this.follow = true;
            // Callers fill this before the form loads; Load binds it to the combo box.
            this.propertyGroup = new List<PropertyGroup>();
            this.message = string.Empty;
            InitializeComponent();
            // Runs on every show and hide, because Hide is used instead of Close.
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);
        }

        /// <summary>
        /// Called from Load and from reload, so the captions follow whichever dictionary is
        /// current.
        /// </summary>
        public void langRefresh()
        {
            this.Text = dictionary.getTranslation("form.selectMetadata.caption");
            buttonAdd.Text = dictionary.getTranslation("form.selectMetadata.button.add");
            buttonCancel.Text = dictionary.getTranslation("form.selectMetadata.button.finish");
        }

        public void reload(DictionaryHelper dictionary, NORMETORWebservices webservice)
        {
            this.dictionary = dictionary;
            this.webservice = webservice;
            langRefresh();
            addMetadataForm.reload(dictionary, webservice);

            // A reused dialog continues by default until Finish or close.
            this.follow = true;
        }

        /// <summary>
        /// Stores the reference, not a copy, and the same list object is handed to each new second
        /// form.
        /// </summary>
        public void setDocumentList(List<string> documents)
        {
            this.documentList = documents;
        }

        private void SelectMetadataForm_Load(object sender, EventArgs e)
        {
            // Load fires only on the first show, so propertyGroup must be filled before then.
            // Later changes need a direct loadComboBoxGroup call.
            loadComboBoxGroup(propertyGroup);
            langRefresh();
        }

        /// <summary>
        /// Add stays disabled after this handler, even on an empty list or an error; only
        /// enableAddButton(true) turns it back on.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Disabled before any work, so a repeated click cannot start a second add.
            buttonAdd.Enabled = false;

            try
            {
                // With no documents nothing happens and the dialog stays open. A null list throws
                // here and ends in the catch below.
                if (documentList.Count > 0)
                {
                    // The form shown before is replaced; Close does not release a dialog.
                    addMetadataForm.Dispose();
                    addMetadataForm = new AddMetadataForm(dictionary, webservice);
                    // SelectedValue is the group name bound as ValueMember; with no groups loaded
                    // it is null and the call throws.
                    addMetadataForm.groupName = comboBoxGroup.SelectedValue.ToString();
                    addMetadataForm.documents = this.documentList;

                    // Each new instance is given an enabled Add button before it is shown.
                    addMetadataForm.enableAddButton(true);

                    addMetadataForm.ShowDialog();

                    if (addMetadataForm.getAddMetadata())
                    {
                        // The banner uses the display label, not the group name passed to the
                        // second form.
                        this.message = string.Format(dictionary.getTranslation("form.selectMetadata.add.message"), comboBoxGroup.Text);
                    }
                    else
                    {
                        // An empty message makes a later showMessage leave the banner unchanged.
                        this.message = string.Empty;
                    }

                    addMetadataForm.Close();
                    // Hide rather than Close keeps follow true, so the calling workflow continues
                    // and the dialog can be shown again.
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error("Error adding property group", ex);
                MessageBox.Show(ex.Message, "Error adding property group", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Finish tells the caller to stop.
            this.follow = false;
            this.Hide();
        }

        /// <summary>
        /// Lets the caller re-arm Add after a run has left it disabled.
        /// </summary>
        public void enableAddButton(bool value)
        {
            buttonAdd.Enabled = value;
        }

        /// <summary>
        /// Builds one item per group, showing label and yielding name as the value. For example,
        /// name "inv" with label "Invoices" displays "Invoices" while SelectedValue returns "inv".
        /// An empty list leaves no selection, and a null list throws in the loop.
        /// </summary>
        public void loadComboBoxGroup(List<PropertyGroup> groups)
        {
            List<com.quasato.bean.ComboboxItem> comboBoxList = new List<com.quasato.bean.ComboboxItem>();
            foreach (PropertyGroup propertyGroup in groups)
            {
                com.quasato.bean.ComboboxItem comboBoxItem = new com.quasato.bean.ComboboxItem();
                comboBoxItem.Text = propertyGroup.label;
                comboBoxItem.Value = propertyGroup.name;

                comboBoxList.Add(comboBoxItem);
            }

            comboBoxGroup.DataSource = comboBoxList;
            comboBoxGroup.DisplayMember = "Text";
            comboBoxGroup.ValueMember = "Value";
        }

        /// <summary>
        /// Set to true by the constructor and by reload, and to false by Finish or by closing.
        /// </summary>
        public bool follow { get; set; }

        public List<PropertyGroup> propertyGroup { get; set; }

        /// <summary>
        /// Written by the Add handler and shown only when showMessage is called.
        /// </summary>
        public String message { get; set; }

        public void showMessage()
        {
            // An empty message leaves the banner as it was; only resetMessage clears it.
            if (this.message != string.Empty)
            {
                labelMessage.Text = this.message;
                panelMessage.BackColor = System.Drawing.Color.LightGreen;
                panelMessage.Refresh();
                this.Refresh();
            }
        }

        /// <summary>
        /// Clears both the stored text and the banner, and restores the transparent background set
        /// in the designer.
        /// </summary>
        public void resetMessage()
        {
            this.message = string.Empty;
            labelMessage.Text = this.message;
            panelMessage.BackColor = System.Drawing.Color.Transparent;
            panelMessage.Refresh();
            this.Refresh();
        }

        private void SelectMetadataForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the window also stops the workflow, like Finish.
            this.follow = false;
        }

        /// <summary>
        /// Disposes only the designer's component container before the base form.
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
        /// DropDownList restricts the combo box to the bound items, so SelectedValue is always one
        /// of the group names once groups are loaded.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectMetadataForm));
            this.buttonCancel = new Button();
            this.buttonAdd = new Button();
            this.comboBoxGroup = new ComboBox();
            this.panelMessage = new Panel();
            this.labelMessage = new Label();
            this.panelMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(57, 81);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Finish";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(138, 81);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.Location = new System.Drawing.Point(75, 42);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(121, 21);
            this.comboBoxGroup.TabIndex = 3;
            // 
            // panelMessage
            // 
            this.panelMessage.BackColor = System.Drawing.Color.Transparent;
            this.panelMessage.Controls.Add(this.labelMessage);
            this.panelMessage.Dock = DockStyle.Top;
            this.panelMessage.Location = new System.Drawing.Point(0, 0);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Size = new System.Drawing.Size(270, 28);
            this.panelMessage.TabIndex = 6;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.Location = new System.Drawing.Point(6, 7);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(27, 13);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "[...]";
            // 
            // SelectMetadataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 114);
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.comboBoxGroup);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectMetadataForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SelectMetadataForm";
            this.FormClosed += new FormClosedEventHandler(this.SelectMetadataForm_FormClosed);
            this.Load += new EventHandler(this.SelectMetadataForm_Load);
            this.panelMessage.ResumeLayout(false);
            this.panelMessage.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
