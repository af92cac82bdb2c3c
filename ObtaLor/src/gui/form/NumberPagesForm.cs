/*
 * Collects a page range through two spinners capped at a caller-given limit. Captions come from
 * the dictionary when the form loads, replacing the designer's English texts. Accept checks the
 * range, stores it in the two fields and closes the form. Cancel closes it and leaves both fields
 * at 0.
 */
using com.quasato.util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace com.quasato.gui.form {
	/// <summary>
	/// Asks for a page range from 1 up to the given limit. Callers read getPageFrom and getPageTo
	/// after the dialog closes.
	/// </summary>
	public class NumberPagesForm : Form {
		private DictionaryHelper dictionary;
		private int pageFrom;
		private int pageTo;
		private IContainer components = null;
		private Button buttonAccept;
		private Label labelPages;
		private GroupBox groupBoxRange;
		private NumericUpDown numericTo;
		private NumericUpDown numericFrom;
		private Label labelTo;
		private Label labelFrom;
		private Button buttonCancel;
		/// <summary>
		/// limit caps both spinners. The lower bound stays at the control default, so 0 can be
		/// picked and is rejected on Accept.
		/// </summary>
		public NumberPagesForm(DictionaryHelper dictionary, int limit) {
			this.dictionary = dictionary;
			// Must run before the Maximum assignments below, because that is where the spinners
			// are created; swapping the order would hit null fields.
			this.InitializeComponent();
			this.numericFrom.Maximum = limit;
			this.numericTo.Maximum = limit;
			// Both values stay 0 unless Accept succeeds, so 0 means the dialog was cancelled or
			// closed.
			this.pageFrom = 0;
			this.pageTo = 0;
		}
		/// <summary>
		/// The setters change only the stored fields, not the spinners, and a successful Accept
		/// overwrites both.
		/// </summary>
		public void setPageFrom(int pageFrom) {
			this.pageFrom = pageFrom;
		}
		public void setPageTo(int pageTo) {
			this.pageTo = pageTo;
		}
		public int getPageFrom() {
			return this.pageFrom;
		}
		public int getPageTo() {
			return this.pageTo;
		}
		public void langRefresh() {
			this.groupBoxRange.Text = this.dictionary.getTranslation("numberpages.groupbox.property");
			this.labelPages.Text = this.dictionary.getTranslation("numberpages.label.pages");
			this.labelFrom.Text = this.dictionary.getTranslation("numberpages.label.from");
			this.labelTo.Text = this.dictionary.getTranslation("numberpages.label.to");
			this.buttonAccept.Text = this.dictionary.getTranslation("replaceFile.button.accept");
			this.buttonCancel.Text = this.dictionary.getTranslation("replaceFile.button.cancel");
		}
		private void buttonCancel_Click(object sender, EventArgs e) {
			this.Close();
		}
		private void buttonAccept_Click(object sender, EventArgs e) {
			// Only 1 <= from <= to is accepted. With limit 10, from 3 and to 5 give pages 3 to 5.
			// From 5 and to 3 show the warning and keep the dialog open.
			if (int.Parse(this.numericTo.Value.ToString()) >= int.Parse(this.numericFrom.Value.ToString()) && (int.Parse(this.numericFrom.Value.ToString()) > 0 && int.Parse(this.numericTo.Value.ToString()) > 0)) {
				// Value is a decimal; with the spinners' default of zero decimal places its text
				// parses as a whole int, so 3 becomes "3" and then 3.
				this.pageFrom = int.Parse(this.numericFrom.Value.ToString());
				this.pageTo = int.Parse(this.numericTo.Value.ToString());
				this.Close();
			}
			else {
				// On a rejected range the stored fields keep their earlier values and focus
				// returns to From so the user can correct it.
				System.Windows.Forms.MessageBox.Show(this.dictionary.getTranslation("numberpages.range.invalid"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.numericFrom.Focus();
			}
		}
		private void NumberPagesForm_Load(object sender, EventArgs e) {
			// Runs after the constructor, so the dictionary is already set when the translations
			// are looked up.
			this.langRefresh();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NumberPagesForm));
			this.buttonAccept = new Button();
			this.labelPages = new Label();
			this.groupBoxRange = new GroupBox();
			this.numericTo = new NumericUpDown();
			this.numericFrom = new NumericUpDown();
			this.labelTo = new Label();
			this.labelFrom = new Label();
			this.buttonCancel = new Button();
			this.groupBoxRange.SuspendLayout();
			((ISupportInitialize)(this.numericTo)).BeginInit();
			((ISupportInitialize)(this.numericFrom)).BeginInit();
			this.SuspendLayout();
			this.buttonAccept.Location = new Point(94, 90);
			this.buttonAccept.Name = "buttonAccept";
			this.buttonAccept.Size = new Size(75, 23);
			this.buttonAccept.TabIndex = 0;
			this.buttonAccept.Text = "Accept";
			this.buttonAccept.UseVisualStyleBackColor = true;
			this.buttonAccept.Click += new EventHandler(this.buttonAccept_Click);
			this.labelPages.AutoSize = true;
			this.labelPages.Location = new Point(6, 31);
			this.labelPages.Name = "labelPages";
			this.labelPages.Size = new Size(40, 13);
			this.labelPages.TabIndex = 3;
			this.labelPages.Text = "Pages:";
			this.groupBoxRange.Controls.Add(this.numericTo);
			this.groupBoxRange.Controls.Add(this.numericFrom);
			this.groupBoxRange.Controls.Add(this.labelTo);
			this.groupBoxRange.Controls.Add(this.labelPages);
			this.groupBoxRange.Controls.Add(this.labelFrom);
			this.groupBoxRange.Location = new Point(8, 5);
			this.groupBoxRange.Name = "groupBoxRange";
			this.groupBoxRange.Size = new Size(241, 78);
			this.groupBoxRange.TabIndex = 4;
			this.groupBoxRange.TabStop = false;
			this.groupBoxRange.Text = "Range of pages to delete";
			this.numericTo.Location = new Point(182, 29);
			this.numericTo.Name = "numericTo";
			this.numericTo.Size = new Size(36, 20);
			this.numericTo.TabIndex = 8;
			this.numericFrom.Location = new Point(96, 29);
			this.numericFrom.Name = "numericFrom";
			this.numericFrom.Size = new Size(37, 20);
			this.numericFrom.TabIndex = 7;
			this.labelTo.AutoSize = true;
			this.labelTo.Location = new Point(145, 32);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new Size(23, 13);
			this.labelTo.TabIndex = 6;
			this.labelTo.Text = "To:";
			this.labelFrom.AutoSize = true;
			this.labelFrom.Location = new Point(51, 32);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new Size(33, 13);
			this.labelFrom.TabIndex = 5;
			this.labelFrom.Text = "From:";
			this.buttonCancel.Location = new Point(175, 90);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(256, 118);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBoxRange);
			this.Controls.Add(this.buttonAccept);
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.Name = "NumberPagesForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.NumberPagesForm_Load);
			this.groupBoxRange.ResumeLayout(false);
			this.groupBoxRange.PerformLayout();
			((ISupportInitialize)(this.numericTo)).EndInit();
			((ISupportInitialize)(this.numericFrom)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
