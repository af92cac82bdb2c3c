/*
 * Asks the user for a replacement file name, prefilled with the current one, and reports the
 * choice back to the caller. Accept sets the result flag and the new name; Cancel clears the flag.
 * The caller reads both through getResult and getNewFileName once the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using com.quasato.util;
namespace com.quasato.gui.form {
	public class ReplaceFile : Form {
		private DictionaryHelper dictionary;
		private string newFileName = "";
		private string fileName = "";
		private bool result = false;
		private IContainer components = null;
		private Button buttonAccept;
		private Label labelMessage;
		private TextBox textBox1;
		private Button buttonCancel;
		public ReplaceFile(string fileName, DictionaryHelper dictionary) {
			this.dictionary = dictionary;
			this.InitializeComponent();
			this.fileName = fileName;
		}
		private void button1_Click(object sender, EventArgs e) {
			// An empty box shows a warning and keeps the dialog open.
			if (!this.textBox1.Text.Equals("")) {
				this.result = true;
				this.newFileName = this.textBox1.Text;
				string extension = System.IO.Path.GetExtension(this.fileName);
				// The check is a substring test: for "report.pdf", typing "final" gives
				// "final.pdf", and "final.pdf" stays as typed. If the original has no extension,
				// the empty string always matches, so nothing is appended.
				if (!this.newFileName.Contains(extension)) {
					this.newFileName += extension;
				}
				this.Close();
			}
			else {
				System.Windows.Forms.MessageBox.Show(this.dictionary.getTranslation("replaceFile.message.load.file.enter"), this.dictionary.getTranslation("replaceFile.title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void replaceFile_Load(object sender, EventArgs e) {
			this.textBox1.Text = this.fileName;
			this.langRefresh();
		}
		public void langRefresh() {
			this.Text = this.dictionary.getTranslation("replaceFile.title");
			this.labelMessage.Text = this.dictionary.getTranslation("replaceFile.label.message");
			this.buttonAccept.Text = this.dictionary.getTranslation("replaceFile.button.accept");
			this.buttonCancel.Text = this.dictionary.getTranslation("replaceFile.button.cancel");
		}
		public bool getResult() {
			return this.result;
		}
		public void setResult(bool result) {
			this.result = result;
		}
		public string getNewFileName() {
			return this.newFileName;
		}
		public void setNenFileName(string newFileName) {
			this.newFileName = newFileName;
		}
		private void button2_Click(object sender, EventArgs e) {
			// Sets the flag explicitly, so any value left by setResult is overwritten.
			this.result = false;
			this.Close();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ReplaceFile));
			this.buttonAccept = new Button();
			this.labelMessage = new Label();
			this.textBox1 = new TextBox();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			this.buttonAccept.Location = new Point(163, 97);
			this.buttonAccept.Name = "buttonAccept";
			this.buttonAccept.Size = new Size(57, 23);
			this.buttonAccept.TabIndex = 0;
			this.buttonAccept.Text = "Accept";
			this.buttonAccept.UseVisualStyleBackColor = true;
			this.buttonAccept.Click += new EventHandler(this.button1_Click);
			this.labelMessage.AutoSize = true;
			this.labelMessage.Location = new Point(13, 28);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new Size(50, 13);
			this.labelMessage.TabIndex = 1;
			this.labelMessage.Text = "Message";
			this.textBox1.Location = new Point(16, 61);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(267, 20);
			this.textBox1.TabIndex = 2;
			this.buttonCancel.Location = new Point(226, 97);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(57, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.button2_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(300, 132);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonAccept);
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReplaceFile";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Replace File Name Form";
			this.Load += new EventHandler(this.replaceFile_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
