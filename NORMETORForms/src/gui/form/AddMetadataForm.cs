/*
 * Shows a dialog whose input fields come from the form definition of the metadata group named by
 * groupName, which is fetched through the webservice when the form loads. The caller sets
 * documents and groupName before showing it. Load paints the fields with MetadatasPaint, stacks
 * them vertically and places the buttons below them. Add validates the painted controls, collects
 * their values keyed by control name and sends them for each document path. getAddMetadata then
 * tells the caller whether anything was written.
 */
using com.quasato.sdk4csharp.factory;
using com.quasato.sdk4csharp.impl;
using com.quasato.sdk4csharp.util;
using com.quasato.util;
using System;
using System.Windows.Forms;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.form;
using System.Collections.Generic;

namespace com.quasato.gui.form
{
    /// <summary>
    /// Dialog that builds input fields from the definition of the metadata group groupName. Add
    /// writes the entered values to every path in documents, and Cancel closes without writing.
    /// </summary>
    public class AddMetadataForm : Form
    {
        private DictionaryHelper dictionary = null;
        private NORMETORWebservices webservice = null;
        private MetadatasPaint paintControls;
        /// <summary>
        /// Becomes true only after Add has written to a non-empty documents list; the constructor,
        /// Load and Cancel all reset it to false.
        /// </summary>
        private bool addMetadata;
        private Button buttonCancel;
        private Button buttonAdd;
        private System.ComponentModel.IContainer components = null;

        public AddMetadataForm(DictionaryHelper dictionary, NORMETORWebservices webservice)
        {
            InitializeComponent();
            // Runs the shared handler on every visibility change, including the Hide at the end of
            // a successful Add.
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);
            this.dictionary = dictionary;
            this.webservice = webservice;
            paintControls = new MetadatasPaint();
            this.addMetadata = false;
        }
        /// <summary>
        /// Read only by Add, so a null or empty list means nothing is written.
        /// </summary>
        public List<string> documents { get; set; }
        /// <summary>
        /// Read by Load to fetch and paint the field definitions, so it must be set before the form
        /// is shown.
        /// </summary>
        public string groupName { get; set; }

        public void langRefresh()
        {
            this.Text = dictionary.getTranslation("form.selectMetadata.caption");
            this.buttonAdd.Text = dictionary.getTranslation("form.selectMetadata.button.add");
            this.buttonCancel.Text = dictionary.getTranslation("form.selectMetadata.button.cancel");
        }
        /// <summary>
        /// Swaps the helpers and reapplies the captions, but the fields that are already painted
        /// stay as they are.
        /// </summary>
        public void reload(DictionaryHelper dictionary, NORMETORWebservices webservice)
        {
            this.dictionary = dictionary;
            this.webservice = webservice;
            this.langRefresh();
        }

        /// <summary>
        /// Nothing was written to the documents yet (only Add writes, and it hides the form), so
        /// Cancel is a plain close.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.addMetadata = false;
            this.Close();
        }

        private void AddMetadataForm_Load(object sender, EventArgs e)
        {
            Logger.Instance.info("AddMetadataForm(Load):Start");
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.langRefresh();
            this.Refresh();
            int x = 10;
            int y = 0;

            List<FormElement> formElements = new List<FormElement>();
            formElements = webservice.propertyGroup.getPropertyGroupFormDefinition(groupName);
            using (System.Drawing.Font font = new System.Drawing.Font("Microsoft Sans Serif", 8))
            {
                // The pixel width of getMaxLengthToLabel(formElements) + 5, measured in an 8-point
                // font, becomes the label length shared by all painted fields; the font is
                // disposed right after.
                paintControls.setLableLength(TextRenderer.MeasureText(paintControls.getMaxLengthToLabel(formElements) + 5, font).Width);
            }

            paintControls.groupName = groupName;
            paintControls.normetorWebservice = webservice;

            paintControls.language = dictionary;

            // Each painted field sits 30 pixels below the previous one. Example: a text field and
            // then a TextArea are painted at y=30 and y=60, and y ends at 140.
            foreach (FormElement formElement in webservice.propertyGroup.getPropertyGroupFormDefinition(groupName))
            {
                FormElementComplex feC = BeanHelper.copyToFormElementComplex(formElement);

                // iframe and suggestBox elements are not painted and add no height.
                if (feC.type != null && feC.type.Equals("iframe"))
                {
                    y = y;
                }
                else if(feC.type != null && feC.type.Equals("suggestBox")){
                    y = y;
                }
                else
                {
                    y = y + 30;
                    paintControls.paint(feC, this, x, y);
                }
                // TextArea elements get 80 more pixels, so the next field or the buttons clear the
                // taller box.
                if(feC.objClass.Equals("com.quasato.bean.form.TextArea"))
                {
                   y += 80;
                }
            }
            // Moves both buttons to the back of the z-order behind the painted controls; the
            // designer positions at y=230 are replaced by 25 pixels below the last field.
            this.buttonAdd.SendToBack();
            this.buttonCancel.SendToBack();
            this.buttonAdd.Location = new System.Drawing.Point(140, y + 25);
            this.buttonCancel.Location = new System.Drawing.Point(225, y + 25);
            this.addMetadata = false;
            Logger.Instance.info("AddMetadataForm(Load):Finish");
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                paintControls.validateControls();
                if (paintControls.isValidateControl())
                {
                    // With a null or empty list, the form still hides but addMetadata stays false.
                    if (this.documents != null)
                    {
                        if (this.documents.Count > 0)
                        {
                            // After a successful write the button stays disabled; only the catch
                            // block below enables it again.
                            buttonAdd.Enabled = false;
                            List<Control> paintedControls = paintControls.getControlList();
                            Dictionary<String, String> groupValues = new Dictionary<string, string>();
                            foreach (Control controlToExtractValue in paintedControls)
                            {
                                // Two painted controls with the same Name make Add throw, and that
                                // error ends up in the catch below.
                                groupValues.Add(controlToExtractValue.Name, paintControls.getValueControl(controlToExtractValue));
                            }
                            foreach (string path in this.documents)
                            {
                                webservice.propertyGroup.addPropertyGroup(path, groupName, groupValues);
                            }
                            // Cleared only once every document has the values: after a failure
                            // the fields still count, and Add again writes them to every document.
                            paintControls.clearAllList();
                            addMetadata = true;
                        }
                    }
                    this.Hide();
                }
                else
                {
                    MessageBox.Show(dictionary.getTranslation("message.required.field"));
                }
            }
            catch (Exception ex)
            {
                string ExceptionMessage = CaptureMessageException.getValidationFormExceptionMessage(ex.Message);
                // An empty mapped message is only logged, so the user sees no dialog for it.
                if (ExceptionMessage != string.Empty)
                {
                    MessageBox.Show(ExceptionMessage);
                }
                else
                {
                    Logger.Instance.error(ex.Message);
                }
                buttonAdd.Enabled = true;
            }
        }

        public void enableAddButton(bool value)
        {
            buttonAdd.Enabled = value;
        }

        /// <summary>
        /// Lets the caller check, once the dialog is hidden, whether the values were sent.
        /// </summary>
        public bool getAddMetadata()
        {
            return addMetadata;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMetadataForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(221, 230);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(140, 230);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // AddMetadataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 262);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddMetadataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddMetadataForm";
            this.Load += new System.EventHandler(this.AddMetadataForm_Load);
            this.ResumeLayout(false);
        }
    }
}
