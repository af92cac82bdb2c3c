/*
 * Backs a small settings dialog with the shared user settings object. On load it translates the
 * labels, copies the three saved values into the controls and runs the checkbox handler once so
 * the enabled states match them. Accept writes all three back and persists them; Cancel closes
 * without touching the settings.
 */
using com.quasato.util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace com.quasato.gui.form {
	/// <summary>
	/// Edits the PDF settings of every conversion: Group 4 compression with its threshold, and
	/// A4 pages when compression is off. Accept saves them in the user settings.
	/// </summary>
	public class CompressForm : Form {
		/// <summary>
		/// Supplies every visible caption by key through getTranslation, read only in langRefresh.
		/// </summary>
		private DictionaryHelper dictionary;
		private IContainer components = null;
		private CheckBox checkBoxGroup4;
		private Label labelPercentage;
		private NumericUpDown numericPercentage;
		private CheckBox checkBoxForceA4;
		private Button buttonAccept;
		private Button buttonCancel;
		public CompressForm(DictionaryHelper dictionary) {
			this.dictionary = dictionary;
			this.InitializeComponent();
		}
		/// <summary>
		/// The button captions reuse the replaceFile keys, so changing those translations also
		/// changes this dialog.
		/// </summary>
		public void langRefresh() {
			this.Text = this.dictionary.getTranslation("form.compress.title");
			this.checkBoxGroup4.Text = this.dictionary.getTranslation("form.compress.group4");
			this.labelPercentage.Text = this.dictionary.getTranslation("form.compress.percentage");
			this.checkBoxForceA4.Text = this.dictionary.getTranslation("form.compress.forceA4");
			this.buttonAccept.Text = this.dictionary.getTranslation("replaceFile.button.accept");
			this.buttonCancel.Text = this.dictionary.getTranslation("replaceFile.button.cancel");
		}
		/// <summary>
		/// The dialog always opens on the saved values, so Cancel leaves nothing changed.
		/// </summary>
		private void CompressForm_Load(object sender, EventArgs e) {
			this.langRefresh();
			this.checkBoxGroup4.Checked = ObtaLor.Properties.Settings.Default.group4Compress;
			// NumericUpDown.Value throws when set outside Minimum..Maximum, which stay at the
			// control's default 0..100 here, so a stored 150 is shown as 100 and a stored -5 as 0.
			this.numericPercentage.Value = Math.Max(0, Math.Min(100, ObtaLor.Properties.Settings.Default.percentageCompress));
			this.checkBoxForceA4.Checked = ObtaLor.Properties.Settings.Default.forceA4;
			// Setting Checked raises CheckedChanged only when the value changes, so with a saved
			// false the handler would not run; the direct call sets the enabled states in every
			// case.
			this.checkBoxGroup4_CheckedChanged(this, EventArgs.Empty);
		}
		/// <summary>
		/// The threshold only applies to Group 4 and A4 only without it, so each is enabled only
		/// when it is used.
		/// </summary>
		private void checkBoxGroup4_CheckedChanged(object sender, EventArgs e) {
			this.numericPercentage.Enabled = this.checkBoxGroup4.Checked;
			this.checkBoxForceA4.Enabled = !this.checkBoxGroup4.Checked;
		}
		private void buttonAccept_Click(object sender, EventArgs e) {
			ObtaLor.Properties.Settings.Default.group4Compress = this.checkBoxGroup4.Checked;
			ObtaLor.Properties.Settings.Default.percentageCompress = (int)this.numericPercentage.Value;
			ObtaLor.Properties.Settings.Default.forceA4 = this.checkBoxForceA4.Checked;
			// Without Save the new values would last only until the program exits.
			ObtaLor.Properties.Settings.Default.Save();
			this.Close();
		}
		private void buttonCancel_Click(object sender, EventArgs e) {
			this.Close();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CompressForm));
			this.checkBoxGroup4 = new CheckBox();
			this.labelPercentage = new Label();
			this.numericPercentage = new NumericUpDown();
			this.checkBoxForceA4 = new CheckBox();
			this.buttonAccept = new Button();
			this.buttonCancel = new Button();
			((ISupportInitialize)(this.numericPercentage)).BeginInit();
			this.SuspendLayout();
			this.checkBoxGroup4.AutoSize = true;
			this.checkBoxGroup4.Location = new Point(12, 12);
			this.checkBoxGroup4.Name = "checkBoxGroup4";
			this.checkBoxGroup4.TabIndex = 0;
			this.checkBoxGroup4.Text = "Group 4 compression";
			this.checkBoxGroup4.CheckedChanged += new EventHandler(this.checkBoxGroup4_CheckedChanged);
			this.labelPercentage.AutoSize = true;
			this.labelPercentage.Location = new Point(30, 40);
			this.labelPercentage.Name = "labelPercentage";
			this.labelPercentage.TabIndex = 1;
			this.labelPercentage.Text = "Threshold (%):";
			this.numericPercentage.Location = new Point(180, 38);
			this.numericPercentage.Name = "numericPercentage";
			this.numericPercentage.Size = new Size(50, 20);
			this.numericPercentage.TabIndex = 2;
			this.checkBoxForceA4.AutoSize = true;
			this.checkBoxForceA4.Location = new Point(12, 70);
			this.checkBoxForceA4.Name = "checkBoxForceA4";
			this.checkBoxForceA4.TabIndex = 3;
			this.checkBoxForceA4.Text = "A4 pages";
			this.buttonAccept.Location = new Point(74, 104);
			this.buttonAccept.Name = "buttonAccept";
			this.buttonAccept.Size = new Size(75, 23);
			this.buttonAccept.TabIndex = 4;
			this.buttonAccept.Text = "Accept";
			this.buttonAccept.UseVisualStyleBackColor = true;
			this.buttonAccept.Click += new EventHandler(this.buttonAccept_Click);
			this.buttonCancel.Location = new Point(155, 104);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(242, 136);
			this.Controls.Add(this.checkBoxGroup4);
			this.Controls.Add(this.labelPercentage);
			this.Controls.Add(this.numericPercentage);
			this.Controls.Add(this.checkBoxForceA4);
			this.Controls.Add(this.buttonAccept);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompressForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.CompressForm_Load);
			((ISupportInitialize)(this.numericPercentage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
