namespace com.quasato.gui.form
{
    partial class SyncFoldersForm
    {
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
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncFoldersForm));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.dataGridViewFolders = new System.Windows.Forms.DataGridView();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLocalFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRemoteFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEdit = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnDelete = new System.Windows.Forms.DataGridViewImageColumn();
            this.groupBoxRemoteFolder = new System.Windows.Forms.GroupBox();
            this.buttonRemoteFolder = new System.Windows.Forms.Button();
            this.textBoxRemoteFolder = new System.Windows.Forms.TextBox();
            this.groupBoxLocalFolder = new System.Windows.Forms.GroupBox();
            this.buttonLocalFolder = new System.Windows.Forms.Button();
            this.textBoxLocalFolder = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBoxReplace = new System.Windows.Forms.CheckBox();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFolders)).BeginInit();
            this.groupBoxRemoteFolder.SuspendLayout();
            this.groupBoxLocalFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.checkBoxReplace);
            this.mainPanel.Controls.Add(this.buttonReset);
            this.mainPanel.Controls.Add(this.buttonUpdate);
            this.mainPanel.Controls.Add(this.buttonCancel);
            this.mainPanel.Controls.Add(this.buttonSave);
            this.mainPanel.Controls.Add(this.buttonAdd);
            this.mainPanel.Controls.Add(this.dataGridViewFolders);
            this.mainPanel.Controls.Add(this.groupBoxRemoteFolder);
            this.mainPanel.Controls.Add(this.groupBoxLocalFolder);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(539, 591);
            this.mainPanel.TabIndex = 0;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(90, 553);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(72, 31);
            this.buttonReset.TabIndex = 9;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(12, 161);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(72, 37);
            this.buttonUpdate.TabIndex = 8;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Visible = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(455, 553);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 31);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(12, 553);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(72, 31);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Enabled = false;
            this.buttonAdd.Location = new System.Drawing.Point(12, 161);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(72, 37);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // dataGridViewFolders
            // 
            this.dataGridViewFolders.AllowUserToAddRows = false;
            this.dataGridViewFolders.AllowUserToDeleteRows = false;
            this.dataGridViewFolders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFolders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnLocalFolder,
            this.ColumnRemoteFolder,
            this.ColumnEdit,
            this.ColumnDelete});
            this.dataGridViewFolders.Location = new System.Drawing.Point(12, 203);
            this.dataGridViewFolders.Name = "dataGridViewFolders";
            this.dataGridViewFolders.ReadOnly = true;
            this.dataGridViewFolders.Size = new System.Drawing.Size(515, 344);
            this.dataGridViewFolders.TabIndex = 4;
            this.dataGridViewFolders.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFolders_CellClick);
            this.dataGridViewFolders.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFolders_CellMouseEnter);
            // 
            // ColumnId
            // 
            this.ColumnId.HeaderText = "Uuid";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Visible = false;
            // 
            // ColumnLocalFolder
            // 
            this.ColumnLocalFolder.HeaderText = "Local folder";
            this.ColumnLocalFolder.Name = "ColumnLocalFolder";
            this.ColumnLocalFolder.ReadOnly = true;
            this.ColumnLocalFolder.Width = 210;
            // 
            // ColumnRemoteFolder
            // 
            this.ColumnRemoteFolder.HeaderText = "Remote folder";
            this.ColumnRemoteFolder.Name = "ColumnRemoteFolder";
            this.ColumnRemoteFolder.ReadOnly = true;
            this.ColumnRemoteFolder.Width = 210;
            // 
            // ColumnEdit
            // 
            this.ColumnEdit.HeaderText = "";
            this.ColumnEdit.Name = "ColumnEdit";
            this.ColumnEdit.ReadOnly = true;
            this.ColumnEdit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnEdit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnEdit.Width = 25;
            // 
            // ColumnDelete
            // 
            this.ColumnDelete.HeaderText = "";
            this.ColumnDelete.Name = "ColumnDelete";
            this.ColumnDelete.ReadOnly = true;
            this.ColumnDelete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnDelete.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnDelete.Width = 25;
            // 
            // groupBoxRemoteFolder
            // 
            this.groupBoxRemoteFolder.Controls.Add(this.buttonRemoteFolder);
            this.groupBoxRemoteFolder.Controls.Add(this.textBoxRemoteFolder);
            this.groupBoxRemoteFolder.Location = new System.Drawing.Point(12, 72);
            this.groupBoxRemoteFolder.Name = "groupBoxRemoteFolder";
            this.groupBoxRemoteFolder.Size = new System.Drawing.Size(515, 54);
            this.groupBoxRemoteFolder.TabIndex = 3;
            this.groupBoxRemoteFolder.TabStop = false;
            this.groupBoxRemoteFolder.Text = "Remote Folder";
            // 
            // buttonRemoteFolder
            // 
            this.buttonRemoteFolder.Location = new System.Drawing.Point(422, 17);
            this.buttonRemoteFolder.Name = "buttonRemoteFolder";
            this.buttonRemoteFolder.Size = new System.Drawing.Size(87, 23);
            this.buttonRemoteFolder.TabIndex = 5;
            this.buttonRemoteFolder.Text = "Select...";
            this.buttonRemoteFolder.UseVisualStyleBackColor = true;
            this.buttonRemoteFolder.Click += new System.EventHandler(this.buttonRemoteFolder_Click);
            // 
            // textBoxRemoteFolder
            // 
            this.textBoxRemoteFolder.Location = new System.Drawing.Point(6, 19);
            this.textBoxRemoteFolder.Name = "textBoxRemoteFolder";
            this.textBoxRemoteFolder.ReadOnly = true;
            this.textBoxRemoteFolder.Size = new System.Drawing.Size(412, 20);
            this.textBoxRemoteFolder.TabIndex = 2;
            // 
            // groupBoxLocalFolder
            // 
            this.groupBoxLocalFolder.Controls.Add(this.buttonLocalFolder);
            this.groupBoxLocalFolder.Controls.Add(this.textBoxLocalFolder);
            this.groupBoxLocalFolder.Location = new System.Drawing.Point(12, 12);
            this.groupBoxLocalFolder.Name = "groupBoxLocalFolder";
            this.groupBoxLocalFolder.Size = new System.Drawing.Size(515, 54);
            this.groupBoxLocalFolder.TabIndex = 0;
            this.groupBoxLocalFolder.TabStop = false;
            this.groupBoxLocalFolder.Text = "Local Folder ";
            // 
            // buttonLocalFolder
            // 
            this.buttonLocalFolder.Location = new System.Drawing.Point(422, 17);
            this.buttonLocalFolder.Name = "buttonLocalFolder";
            this.buttonLocalFolder.Size = new System.Drawing.Size(87, 23);
            this.buttonLocalFolder.TabIndex = 4;
            this.buttonLocalFolder.Text = "Select...";
            this.buttonLocalFolder.UseVisualStyleBackColor = true;
            this.buttonLocalFolder.Click += new System.EventHandler(this.buttonLocalFolder_Click);
            // 
            // textBoxLocalFolder
            // 
            this.textBoxLocalFolder.Location = new System.Drawing.Point(6, 19);
            this.textBoxLocalFolder.Name = "textBoxLocalFolder";
            this.textBoxLocalFolder.ReadOnly = true;
            this.textBoxLocalFolder.Size = new System.Drawing.Size(412, 20);
            this.textBoxLocalFolder.TabIndex = 1;
            // 
            // checkBoxReplace
            // 
            this.checkBoxReplace.AutoSize = true;
            this.checkBoxReplace.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxReplace.Location = new System.Drawing.Point(12, 137);
            this.checkBoxReplace.Name = "checkBoxReplace";
            this.checkBoxReplace.Size = new System.Drawing.Size(280, 17);
            this.checkBoxReplace.TabIndex = 10;
            this.checkBoxReplace.Text = "Replace documents that already exist in the repository";
            this.checkBoxReplace.UseVisualStyleBackColor = true;
            // 
            // SyncFoldersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 591);
            this.Controls.Add(this.mainPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(555, 630);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(555, 599);
            this.Name = "SyncFoldersForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SyncFoldersForm";
            this.Load += new System.EventHandler(this.SyncFoldersForm_Load);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFolders)).EndInit();
            this.groupBoxRemoteFolder.ResumeLayout(false);
            this.groupBoxRemoteFolder.PerformLayout();
            this.groupBoxLocalFolder.ResumeLayout(false);
            this.groupBoxLocalFolder.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.DataGridView dataGridViewFolders;
        private System.Windows.Forms.GroupBox groupBoxRemoteFolder;
        private System.Windows.Forms.Button buttonRemoteFolder;
        private System.Windows.Forms.TextBox textBoxRemoteFolder;
        private System.Windows.Forms.GroupBox groupBoxLocalFolder;
        private System.Windows.Forms.Button buttonLocalFolder;
        private System.Windows.Forms.TextBox textBoxLocalFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLocalFolder;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRemoteFolder;
        private System.Windows.Forms.DataGridViewImageColumn ColumnEdit;
        private System.Windows.Forms.DataGridViewImageColumn ColumnDelete;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.CheckBox checkBoxReplace;
    }
}
