/*
 * Shows a grid of attachments, each with a checkbox, a hidden id and a read-only name, and passes
 * the user's choice to an AttachmentHandler. The constructor only stores the id-to-name
 * dictionary, and the grid is filled only by reload, so reload must run before the form is shown.
 * Captions are set separately by langRefresh. Accept sends the checked ids and names to
 * attachmentButtonAccepted, while Cancel or closing the shown window calls
 * attachmentButtonCancelled, and each path then hides the form.
 */
using com.quasato.util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    /// <summary>
    /// Lists attachments by id and name with a checkbox each, and reports the checked ones to the
    /// handler.
    /// </summary>
    public class AttachmentForm : Form
    {
        private DictionaryHelper dictionary = null;
        private AttachmentHandler attachmentHandler = null;
        /// <summary>
        /// Keys are attachment ids, written to the hidden ColumnId cell and parsed back to int on
        /// Accept.
        /// </summary>
        private Dictionary<int, string> attachments = new Dictionary<int, string>();
        private Panel panel1;
        private Button buttonCancel;
        private Button buttonAcept;
        private DataGridView dataGridViewAttachments;
        private DataGridViewCheckBoxColumn ColumnCheckBox;
        private DataGridViewTextBoxColumn ColumnId;
        private DataGridViewTextBoxColumn ColumnAttachment;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The rows stay empty here: loadAttachments runs only from reload.
        /// </summary>
        public AttachmentForm(AttachmentHandler attachmentHandler, DictionaryHelper dictionary, Dictionary<int, string> attachments)
        {
            InitializeComponent();
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);
            this.dictionary = dictionary;
            this.attachmentHandler = attachmentHandler;
            this.attachments = attachments;           
        }

        public void langRefresh()
        {
            buttonAcept.Text = dictionary.getTranslation("form.attachment.button.next");
            buttonCancel.Text = dictionary.getTranslation("form.attachment.button.cancel");
            this.Text = dictionary.getTranslation("form.attachment.title");
            ColumnAttachment.HeaderText = dictionary.getTranslation("form.attachment.datagridview.column.name");
        }
        /// <summary>
        /// Replaces the data and rebuilds the grid. Captions are not refreshed here.
        /// </summary>
        public void reload(AttachmentHandler attachmentHandler, DictionaryHelper dictionary, Dictionary<int, string> attachments)
        {
            this.dictionary = dictionary;
            this.attachmentHandler = attachmentHandler;
            this.attachments = attachments;
            this.loadAttachments(this.attachments);
        }

        /// <summary>
        /// Every checkbox cell must hold a value for Boolean.Parse. loadAttachments sets each one
        /// to false.
        /// </summary>
        private void buttonAcept_Click(object sender, EventArgs e)
        {
            // If nothing is checked, or the grid has no rows, the handler still gets called with
            // this empty dictionary.
            Dictionary<int, string> selectedRows = new Dictionary<int, string>();

            for (int i = 0; i < dataGridViewAttachments.Rows.Count; i++)
            {
                // Each cell holds a bool, so ToString yields "True" or "False", which
                // Boolean.Parse accepts.
                if (Boolean.Parse(dataGridViewAttachments.Rows[i].Cells["ColumnCheckBox"].Value.ToString()))
                {
                    // The key comes from the hidden id column. Ids are dictionary keys, so Add
                    // cannot collide.
                    selectedRows.Add(Int32.Parse(dataGridViewAttachments.Rows[i].Cells["ColumnId"].Value.ToString()), dataGridViewAttachments.Rows[i].Cells["ColumnAttachment"].Value.ToString());
                }
            }

            // The handler is notified before the form hides, so it runs while the dialog is still
            // visible.
            attachmentHandler.attachmentButtonAccepted(selectedRows);
            this.Hide();
        }
        private void loadAttachments(Dictionary<int, string> attachments)
        {
            // Clearing first keeps a reload from appending rows. A null dictionary leaves the grid
            // empty.
            dataGridViewAttachments.Rows.Clear();
            if (attachments != null)
            {
                // For two attachments {3:"a.pdf", 7:"b.doc"}, row 0 gets id 3 and row 1 gets id 7,
                // each unchecked.
                int j = 0;
                foreach (KeyValuePair<int, string> attachment in attachments)
                {
                    // j matches the new row's index because the grid was just cleared and users
                    // cannot add rows.
                    dataGridViewAttachments.Rows.Add();
                    dataGridViewAttachments.Rows[j].Cells["ColumnId"].Value = attachment.Key;
                    dataGridViewAttachments.Rows[j].Cells["ColumnAttachment"].Value = attachment.Value;
                    dataGridViewAttachments.Rows[j].Cells["ColumnCheckBox"].Value = false;
                    j++;
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The handler is told of the cancel before the form hides.
            attachmentHandler.attachmentButtonCancelled();
            this.Hide();
        }

        /// <summary>
        /// Closing the window reports a cancel. Accept only hides the form; mono raises this event
        /// for that too, when the hidden dialog ends, so only a close of the shown form cancels.
        /// </summary>
        private void AttachmentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // After Cancel or Accept the form is already hidden, so this check keeps the handler
            // from getting a second notice.
            if (Visible) attachmentHandler.attachmentButtonCancelled();
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AllowUserToAddRows is false, so the grid has no blank new-row placeholder. That row's
        /// null checkbox value would make ToString throw in buttonAcept_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAcept = new System.Windows.Forms.Button();
            this.dataGridViewAttachments = new System.Windows.Forms.DataGridView();
            this.ColumnCheckBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAttachment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAttachments)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonAcept);
            this.panel1.Controls.Add(this.dataGridViewAttachments);
            this.panel1.Location = new System.Drawing.Point(1, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(394, 433);
            this.panel1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(306, 403);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAcept
            // 
            this.buttonAcept.Location = new System.Drawing.Point(11, 403);
            this.buttonAcept.Name = "buttonAcept";
            this.buttonAcept.Size = new System.Drawing.Size(75, 23);
            this.buttonAcept.TabIndex = 1;
            this.buttonAcept.Text = "Next";
            this.buttonAcept.UseVisualStyleBackColor = true;
            this.buttonAcept.Click += new System.EventHandler(this.buttonAcept_Click);
            // 
            // dataGridViewAttachments
            // 
            this.dataGridViewAttachments.AllowUserToAddRows = false;
            this.dataGridViewAttachments.AllowUserToDeleteRows = false;
            this.dataGridViewAttachments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAttachments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheckBox,
            this.ColumnId,
            this.ColumnAttachment});
            this.dataGridViewAttachments.Location = new System.Drawing.Point(11, 10);
            this.dataGridViewAttachments.Name = "dataGridViewAttachments";
            this.dataGridViewAttachments.RowHeadersVisible = false;
            this.dataGridViewAttachments.Size = new System.Drawing.Size(370, 387);
            this.dataGridViewAttachments.TabIndex = 0;
            // 
            // ColumnCheckBox
            // 
            this.ColumnCheckBox.HeaderText = "";
            this.ColumnCheckBox.Name = "ColumnCheckBox";
            this.ColumnCheckBox.Width = 25;
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.Visible = false;
            // 
            // ColumnAttachment
            // 
            this.ColumnAttachment.HeaderText = "Attachment";
            this.ColumnAttachment.Name = "ColumnAttachment";
            this.ColumnAttachment.ReadOnly = true;
            this.ColumnAttachment.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnAttachment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnAttachment.Width = 340;
            // 
            // AttachmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(398, 436);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(414, 474);
            this.Name = "AttachmentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AttachmentForm_FormClosed);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAttachments)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
