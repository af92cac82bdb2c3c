/*
 * Shows a dialog that builds its input fields from a form definition fetched from the web service
 * for one property group, then writes the entered values to that group on every node path it was
 * given. The constructor only stores the inputs. Loading translates the captions, paints one
 * control per form element stacked downward, and moves the buttons below the last control. Add
 * reads the painted controls back and sends their values to each node path in turn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.quasato.util;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.definition;
using com.quasato.sdk4csharp.util;
namespace com.quasato.gui.form
{
    public class AddPropertyGroupForm : Form
    {
        DictionaryHelper dictionary = null;
        private MetadatasPaint paintControls = null;
        private List<String> nodePathList = null;
        private String groupName = null;
        private Button buttonAdd;
        private Button buttonCancel;
        private System.ComponentModel.IContainer components = null;
       
		public AddPropertyGroupForm(DictionaryHelper dictionary, List<String> nodePathList, String groupName)
		{
			this.InitializeComponent();
			this.dictionary = dictionary;
			this.paintControls = new MetadatasPaint();
			this.nodePathList = nodePathList;
			this.groupName = groupName;
		}
        public void langRefresh() {
            this.Text = dictionary.getTranslation("addPropertyGroupForm.caption");
            buttonAdd.Text = dictionary.getTranslation("addPropertyGroupForm.button.add");
            // Reuses the cancel caption key of the file-replacement dialog.
            buttonCancel.Text = dictionary.getTranslation("replaceFile.button.cancel");
        }
        private void AddPropertyGroupForm_Load(object sender, EventArgs e) {
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.langRefresh();
			this.Refresh();
			int startPointX = 10;
			int startPointY = 0;
			BeanHelper beanHelper = new BeanHelper();
			FormComplex fc = beanHelper.copyToFormElementComplexList(Program.normetorWebservice.getPropertyGroupForm(this.groupName));
			foreach (FormElementComplex fe in fc.formElementsComplex) {
				// Each element sits 25 pixels below the last, and a text area adds 80 more. With a
				// text area followed by one other element, they land at y 25 and 130, and the
				// buttons at 155.
				startPointY += 25;
				this.paintControls.paint(fe, this, startPointX, startPointY);
				if (fe.objClass.ToString().Equals("com.quasato.bean.form.TextArea"))
					startPointY += 80;
			}
			this.buttonAdd.Location = new System.Drawing.Point(140, startPointY + 25);
			this.buttonCancel.Location = new System.Drawing.Point(225, startPointY + 25);
		}
		private void buttonCancel_Click(object sender, EventArgs e) {
			this.Close();
		}
		private void buttonAdd_Click(object sender, EventArgs e) {
			// Stays disabled because the form closes once all the calls finish.
			this.buttonAdd.Enabled = false;
			List<Control> controlList = this.paintControls.getControlList();
			Dictionary<String, String> values = new Dictionary<String, String>();
			foreach (Control control in controlList) {
				// Values are keyed by control name, so two painted controls with the same name
				// make Dictionary.Add throw before anything is sent.
				values.Add(control.Name, this.paintControls.getValueControl(control));
			}
			// Every node path receives the same value map, one web service call per path.
			foreach (String nodePath in this.nodePathList) {
				Program.normetorWebservice.setPropertyGroupPropertiesSimple(nodePath, this.groupName, values);
			}
			this.Close();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AddPropertyGroupForm));
			this.buttonAdd = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			this.buttonAdd.Location = new System.Drawing.Point(140, 230);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 3;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
			this.buttonCancel.Location = new System.Drawing.Point(221, 230);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(437, 262);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonAdd);
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "AddPropertyGroupForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Add Group Property";
			this.Load += new EventHandler(this.AddPropertyGroupForm_Load);
			this.ResumeLayout(false);
		}
	}
}
