/*
 * Lets the user pick a signing certificate by common name and hands it to the sign manager. It
 * then either starts signing at once or first goes through the main form's navigator tree to
 * choose a destination. The combo's first entry is always empty, and Accept stays disabled while
 * that entry is selected, so only a real certificate name reaches setCertificate. Cancel, or
 * closing the window while it is visible, clears the main form's queue instead of signing.
 */
using com.quasato.signature;
using System;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    public class CertificateSelectForm : Form
    {
        /// <summary>
        /// When true, which the constructor sets as the default, Accept checks the destination path
        /// before signing; when false, Accept signs straight away.
        /// </summary>
        private bool using_Navigator_Tree;

        private System.ComponentModel.IContainer components;
        private Label labelCertificate;
        private ComboBox certificateBox;
        private Button buttonCancel;
        private Button buttonAccept;

        public CertificateSelectForm()
        {
            InitializeComponent();
            FormClosed += new FormClosedEventHandler(this.CertificateSelectForm_FormClosed);
            VisibleChanged += new EventHandler(com.quasato.util.Util.enableFormsDisabledByDialog);
            // Stops the window from being resized; it is set after InitializeComponent, which
            // leaves the default border.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            using_Navigator_Tree = true;
        }

        private void CertificateSelectForm_Load(object sender, EventArgs e)
        {
            this.certificateBox.Items.Clear();
            // Index 0 is a blank placeholder; certificateBox_SelectedIndexChanged enables Accept
            // only for index 1 and above.
            this.certificateBox.Items.Add("");
            foreach (String name in LogicalCertificateStore.getCertificates)
            {
                this.certificateBox.Items.Add(name);
            }
            this.certificateBox.SelectedIndex = 0;
            this.buttonAccept.Enabled = false;
            langRefresh();
        }

        public void langRefresh()
        {
            this.Text = Program.dictionary.getTranslation("form.certificate.title");
            this.labelCertificate.Text = Program.dictionary.getTranslation("form.certificate");
            this.buttonCancel.Text = Program.dictionary.getTranslation("button.cancel");
            this.buttonAccept.Text = Program.dictionary.getTranslation("button.accept");
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.executeCancel();
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            if (!this.using_Navigator_Tree)
            {
                // Signs immediately to whatever destination path the sign manager already holds.
                Program.signManager.setCertificate(this.certificateBox.SelectedItem.ToString());
                this.Hide();
                Program.signManager.sign();
            }
            else
            {
                Program.signManager.setCertificate(this.certificateBox.SelectedItem.ToString());
                this.Hide();
                // With no destination yet, the navigator tree is shown so one can be picked. With
                // a destination set, the user is asked whether to change it: Yes opens the tree,
                // and No signs to the current path.
                if (!Program.signManager.isDstPath())
                {
                    Program.mainForm.showNavigatorTree();
                }
                else if (MessageBox.Show(string.Format(Program.dictionary.getTranslation("message.change.path.question"), System.Environment.NewLine + Program.signManager.getDstPath()), Program.dictionary.getTranslation("message.change.path"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)== DialogResult.Yes)
                {
                    Program.mainForm.showNavigatorTree();
                }
                else
                {
                    Program.signManager.sign();
                }
            }
        }

        private void certificateBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.buttonAccept.Enabled = this.certificateBox.SelectedIndex > 0;
        }

        private void CertificateSelectForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Mono also raises FormClosed when a dialog hidden by Accept ends; only a close of the
            // shown form is a cancel.
            if (this.Visible) this.executeCancel();
        }

        /// <summary>
        /// Cancel path shared by the Cancel button and by closing the window while it is shown.
        /// </summary>
        private void executeCancel()
        {
            Program.mainForm.clearQueue();
            this.Hide();
        }

        public void setUsingNavigatorTree(bool navigatorTree)
        {
            this.using_Navigator_Tree = navigatorTree;
        }

        public bool getUsingNavigatorTree()
        {
            return using_Navigator_Tree;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateSelectForm));
            this.labelCertificate = new Label();
            this.certificateBox = new ComboBox();
            this.buttonCancel = new Button();
            this.buttonAccept = new Button();
            this.SuspendLayout();
            // 
            // labelCertificate
            // 
            this.labelCertificate.AutoSize = true;
            this.labelCertificate.Location = new System.Drawing.Point(27, 16);
            this.labelCertificate.Name = "labelCertificate";
            this.labelCertificate.Size = new System.Drawing.Size(35, 13);
            this.labelCertificate.TabIndex = 0;
            this.labelCertificate.Text = "label1";
            // 
            // certificateBox
            // 
            this.certificateBox.FormattingEnabled = true;
            this.certificateBox.Location = new System.Drawing.Point(90, 13);
            this.certificateBox.Name = "certificateBox";
            this.certificateBox.Size = new System.Drawing.Size(237, 21);
            this.certificateBox.TabIndex = 1;
            this.certificateBox.SelectedIndexChanged += new EventHandler(this.certificateBox_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(224, 43);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonAccept
            // 
            this.buttonAccept.Location = new System.Drawing.Point(119, 43);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(75, 23);
            this.buttonAccept.TabIndex = 3;
            this.buttonAccept.Text = "accept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new EventHandler(this.buttonAccept_Click);
            // 
            // CertificateSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 74);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.certificateBox);
            this.Controls.Add(this.labelCertificate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CertificateSelectForm";
            this.Text = "DigitalSignature";
            this.Load += new EventHandler(this.CertificateSelectForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
