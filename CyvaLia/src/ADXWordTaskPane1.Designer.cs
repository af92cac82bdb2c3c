namespace CyvaLia
{
    partial class ADXWordTaskPane1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADXWordTaskPane1));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageProperties = new System.Windows.Forms.TabPage();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.buttonEditTitle = new System.Windows.Forms.Button();
            this.dataGridViewKeywords = new System.Windows.Forms.DataGridView();
            this.ColumnKeyword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeleteKeyword = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewCategories = new System.Windows.Forms.DataGridView();
            this.ColumnCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAction = new System.Windows.Forms.DataGridViewButtonColumn();
            this.labelTagCategories = new System.Windows.Forms.Label();
            this.buttonSelectCategory = new System.Windows.Forms.Button();
            this.listBoxSubscriptors = new System.Windows.Forms.ListBox();
            this.labelTagSubscriptors = new System.Windows.Forms.Label();
            this.textBoxKeyword = new System.Windows.Forms.TextBox();
            this.labelTagKeywords = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelTagStatus = new System.Windows.Forms.Label();
            this.labelHistorySize = new System.Windows.Forms.Label();
            this.labelTagHistorySize = new System.Windows.Forms.Label();
            this.labelSubscribed = new System.Windows.Forms.Label();
            this.labelTagSubscribed = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelTagVersion = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelTagSize = new System.Windows.Forms.Label();
            this.labelFolder = new System.Windows.Forms.Label();
            this.labelTagFolder = new System.Windows.Forms.Label();
            this.labelTagMimeType = new System.Windows.Forms.Label();
            this.labelTagLasMidified = new System.Windows.Forms.Label();
            this.labelTagCreated = new System.Windows.Forms.Label();
            this.labelTagLanguage = new System.Windows.Forms.Label();
            this.labelTagTitle = new System.Windows.Forms.Label();
            this.labelTagName = new System.Windows.Forms.Label();
            this.labelTagUuid = new System.Windows.Forms.Label();
            this.labelMimeType = new System.Windows.Forms.Label();
            this.labelLastModified = new System.Windows.Forms.Label();
            this.labelCreated = new System.Windows.Forms.Label();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelUuid = new System.Windows.Forms.Label();
            this.tabPageNotes = new System.Windows.Forms.TabPage();
            this.panelNotes = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.labelAddNote = new System.Windows.Forms.Label();
            this.textBoxNote = new System.Windows.Forms.TextBox();
            this.dataGridViewNotes = new System.Windows.Forms.DataGridView();
            this.ColumnAuthor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEdit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDelete = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnNoteId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUserId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageRelations = new System.Windows.Forms.TabPage();
            this.panelShowRelations = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelRelation = new System.Windows.Forms.Panel();
            this.comboBoxRelation = new System.Windows.Forms.ComboBox();
            this.labelRelation = new System.Windows.Forms.Label();
            this.panelMany = new System.Windows.Forms.Panel();
            this.textBoxGroupName = new System.Windows.Forms.TextBox();
            this.buttonAddGroup = new System.Windows.Forms.Button();
            this.panelFind = new System.Windows.Forms.Panel();
            this.buttonSelectDocument = new System.Windows.Forms.Button();
            this.buttonSelectRecord = new System.Windows.Forms.Button();
            this.buttonSelectFolder = new System.Windows.Forms.Button();
            this.buttonSelectMail = new System.Windows.Forms.Button();
            this.labelRelationType = new System.Windows.Forms.Label();
            this.comboBoxRelationType = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPageProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeywords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCategories)).BeginInit();
            this.tabPageNotes.SuspendLayout();
            this.panelNotes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNotes)).BeginInit();
            this.tabPageRelations.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelRelation.SuspendLayout();
            this.panelMany.SuspendLayout();
            this.panelFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageProperties);
            this.tabControl1.Controls.Add(this.tabPageNotes);
            this.tabControl1.Controls.Add(this.tabPageRelations);
            this.tabControl1.Location = new System.Drawing.Point(2, 1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(497, 630);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageProperties
            // 
            this.tabPageProperties.Controls.Add(this.textBoxTitle);
            this.tabPageProperties.Controls.Add(this.buttonEditTitle);
            this.tabPageProperties.Controls.Add(this.dataGridViewKeywords);
            this.tabPageProperties.Controls.Add(this.dataGridViewCategories);
            this.tabPageProperties.Controls.Add(this.labelTagCategories);
            this.tabPageProperties.Controls.Add(this.buttonSelectCategory);
            this.tabPageProperties.Controls.Add(this.listBoxSubscriptors);
            this.tabPageProperties.Controls.Add(this.labelTagSubscriptors);
            this.tabPageProperties.Controls.Add(this.textBoxKeyword);
            this.tabPageProperties.Controls.Add(this.labelTagKeywords);
            this.tabPageProperties.Controls.Add(this.labelStatus);
            this.tabPageProperties.Controls.Add(this.labelTagStatus);
            this.tabPageProperties.Controls.Add(this.labelHistorySize);
            this.tabPageProperties.Controls.Add(this.labelTagHistorySize);
            this.tabPageProperties.Controls.Add(this.labelSubscribed);
            this.tabPageProperties.Controls.Add(this.labelTagSubscribed);
            this.tabPageProperties.Controls.Add(this.labelVersion);
            this.tabPageProperties.Controls.Add(this.labelTagVersion);
            this.tabPageProperties.Controls.Add(this.labelSize);
            this.tabPageProperties.Controls.Add(this.labelTagSize);
            this.tabPageProperties.Controls.Add(this.labelFolder);
            this.tabPageProperties.Controls.Add(this.labelTagFolder);
            this.tabPageProperties.Controls.Add(this.labelTagMimeType);
            this.tabPageProperties.Controls.Add(this.labelTagLasMidified);
            this.tabPageProperties.Controls.Add(this.labelTagCreated);
            this.tabPageProperties.Controls.Add(this.labelTagLanguage);
            this.tabPageProperties.Controls.Add(this.labelTagTitle);
            this.tabPageProperties.Controls.Add(this.labelTagName);
            this.tabPageProperties.Controls.Add(this.labelTagUuid);
            this.tabPageProperties.Controls.Add(this.labelMimeType);
            this.tabPageProperties.Controls.Add(this.labelLastModified);
            this.tabPageProperties.Controls.Add(this.labelCreated);
            this.tabPageProperties.Controls.Add(this.labelLanguage);
            this.tabPageProperties.Controls.Add(this.labelTitle);
            this.tabPageProperties.Controls.Add(this.labelName);
            this.tabPageProperties.Controls.Add(this.labelUuid);
            this.tabPageProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPageProperties.Name = "tabPageProperties";
            this.tabPageProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProperties.Size = new System.Drawing.Size(489, 604);
            this.tabPageProperties.TabIndex = 0;
            this.tabPageProperties.Text = "Properties";
            this.tabPageProperties.UseVisualStyleBackColor = true;
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(129, 56);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(104, 20);
            this.textBoxTitle.TabIndex = 38;
            this.textBoxTitle.Visible = false;
            this.textBoxTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTitle_KeyPress);
            // 
            // buttonEditTitle
            // 
            this.buttonEditTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonEditTitle.BackgroundImage")));
            this.buttonEditTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonEditTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonEditTitle.Location = new System.Drawing.Point(96, 53);
            this.buttonEditTitle.Name = "buttonEditTitle";
            this.buttonEditTitle.Size = new System.Drawing.Size(24, 24);
            this.buttonEditTitle.TabIndex = 37;
            this.buttonEditTitle.UseVisualStyleBackColor = true;
            this.buttonEditTitle.Click += new System.EventHandler(this.buttonEditTitle_Click);
            // 
            // dataGridViewKeywords
            // 
            this.dataGridViewKeywords.AllowUserToAddRows = false;
            this.dataGridViewKeywords.AllowUserToDeleteRows = false;
            this.dataGridViewKeywords.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridViewKeywords.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewKeywords.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridViewKeywords.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewKeywords.ColumnHeadersVisible = false;
            this.dataGridViewKeywords.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnKeyword,
            this.ColumnDeleteKeyword});
            this.dataGridViewKeywords.Location = new System.Drawing.Point(26, 371);
            this.dataGridViewKeywords.Name = "dataGridViewKeywords";
            this.dataGridViewKeywords.ReadOnly = true;
            this.dataGridViewKeywords.RowHeadersVisible = false;
            this.dataGridViewKeywords.Size = new System.Drawing.Size(191, 136);
            this.dataGridViewKeywords.TabIndex = 36;
            this.dataGridViewKeywords.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewKeywords_CellClick);
            this.dataGridViewKeywords.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewKeywords_CellMouseEnter);
            this.dataGridViewKeywords.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewKeywords_CellPainting);
            // 
            // ColumnKeyword
            // 
            this.ColumnKeyword.HeaderText = "Column1";
            this.ColumnKeyword.Name = "ColumnKeyword";
            this.ColumnKeyword.ReadOnly = true;
            this.ColumnKeyword.Width = 135;
            // 
            // ColumnDeleteKeyword
            // 
            this.ColumnDeleteKeyword.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ColumnDeleteKeyword.HeaderText = "Column1";
            this.ColumnDeleteKeyword.Name = "ColumnDeleteKeyword";
            this.ColumnDeleteKeyword.ReadOnly = true;
            this.ColumnDeleteKeyword.Width = 25;
            // 
            // dataGridViewCategories
            // 
            this.dataGridViewCategories.AllowUserToAddRows = false;
            this.dataGridViewCategories.AllowUserToDeleteRows = false;
            this.dataGridViewCategories.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridViewCategories.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewCategories.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridViewCategories.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCategories.ColumnHeadersVisible = false;
            this.dataGridViewCategories.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCategory,
            this.ColumnAction});
            this.dataGridViewCategories.Location = new System.Drawing.Point(268, 371);
            this.dataGridViewCategories.Name = "dataGridViewCategories";
            this.dataGridViewCategories.ReadOnly = true;
            this.dataGridViewCategories.RowHeadersVisible = false;
            this.dataGridViewCategories.Size = new System.Drawing.Size(198, 136);
            this.dataGridViewCategories.TabIndex = 35;
            this.dataGridViewCategories.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCategories_CellClick);
            this.dataGridViewCategories.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCategories_CellMouseEnter);
            this.dataGridViewCategories.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewCategories_CellPainting);
            // 
            // ColumnCategory
            // 
            this.ColumnCategory.HeaderText = "Column1";
            this.ColumnCategory.Name = "ColumnCategory";
            this.ColumnCategory.ReadOnly = true;
            this.ColumnCategory.Width = 150;
            // 
            // ColumnAction
            // 
            this.ColumnAction.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ColumnAction.HeaderText = "Column1";
            this.ColumnAction.Name = "ColumnAction";
            this.ColumnAction.ReadOnly = true;
            this.ColumnAction.Width = 25;
            // 
            // labelTagCategories
            // 
            this.labelTagCategories.AutoSize = true;
            this.labelTagCategories.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagCategories.Location = new System.Drawing.Point(280, 338);
            this.labelTagCategories.Name = "labelTagCategories";
            this.labelTagCategories.Size = new System.Drawing.Size(67, 13);
            this.labelTagCategories.TabIndex = 34;
            this.labelTagCategories.Text = "Categories";
            // 
            // buttonSelectCategory
            // 
            this.buttonSelectCategory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSelectCategory.BackgroundImage")));
            this.buttonSelectCategory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSelectCategory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSelectCategory.FlatAppearance.BorderSize = 0;
            this.buttonSelectCategory.Location = new System.Drawing.Point(353, 333);
            this.buttonSelectCategory.Name = "buttonSelectCategory";
            this.buttonSelectCategory.Size = new System.Drawing.Size(24, 24);
            this.buttonSelectCategory.TabIndex = 33;
            this.buttonSelectCategory.UseVisualStyleBackColor = true;
            this.buttonSelectCategory.Click += new System.EventHandler(this.buttonSelectCategory_Click);
            // 
            // listBoxSubscriptors
            // 
            this.listBoxSubscriptors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxSubscriptors.FormattingEnabled = true;
            this.listBoxSubscriptors.Location = new System.Drawing.Point(100, 525);
            this.listBoxSubscriptors.Name = "listBoxSubscriptors";
            this.listBoxSubscriptors.Size = new System.Drawing.Size(120, 65);
            this.listBoxSubscriptors.TabIndex = 29;
            // 
            // labelTagSubscriptors
            // 
            this.labelTagSubscriptors.AutoSize = true;
            this.labelTagSubscriptors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagSubscriptors.Location = new System.Drawing.Point(13, 525);
            this.labelTagSubscriptors.Name = "labelTagSubscriptors";
            this.labelTagSubscriptors.Size = new System.Drawing.Size(77, 13);
            this.labelTagSubscriptors.TabIndex = 28;
            this.labelTagSubscriptors.Text = "Subscriptors";
            // 
            // textBoxKeyword
            // 
            this.textBoxKeyword.Location = new System.Drawing.Point(101, 336);
            this.textBoxKeyword.Name = "textBoxKeyword";
            this.textBoxKeyword.Size = new System.Drawing.Size(119, 20);
            this.textBoxKeyword.TabIndex = 27;
            this.textBoxKeyword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyword_KeyPress);
            // 
            // labelTagKeywords
            // 
            this.labelTagKeywords.AutoSize = true;
            this.labelTagKeywords.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagKeywords.Location = new System.Drawing.Point(13, 339);
            this.labelTagKeywords.Name = "labelTagKeywords";
            this.labelTagKeywords.Size = new System.Drawing.Size(61, 13);
            this.labelTagKeywords.TabIndex = 26;
            this.labelTagKeywords.Text = "Keywords";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(98, 261);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(22, 13);
            this.labelStatus.TabIndex = 25;
            this.labelStatus.Text = "[...]";
            // 
            // labelTagStatus
            // 
            this.labelTagStatus.AutoSize = true;
            this.labelTagStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagStatus.Location = new System.Drawing.Point(13, 261);
            this.labelTagStatus.Name = "labelTagStatus";
            this.labelTagStatus.Size = new System.Drawing.Size(43, 13);
            this.labelTagStatus.TabIndex = 24;
            this.labelTagStatus.Text = "Status";
            // 
            // labelHistorySize
            // 
            this.labelHistorySize.AutoSize = true;
            this.labelHistorySize.Location = new System.Drawing.Point(98, 310);
            this.labelHistorySize.Name = "labelHistorySize";
            this.labelHistorySize.Size = new System.Drawing.Size(22, 13);
            this.labelHistorySize.TabIndex = 23;
            this.labelHistorySize.Text = "[...]";
            // 
            // labelTagHistorySize
            // 
            this.labelTagHistorySize.AutoSize = true;
            this.labelTagHistorySize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagHistorySize.Location = new System.Drawing.Point(13, 310);
            this.labelTagHistorySize.Name = "labelTagHistorySize";
            this.labelTagHistorySize.Size = new System.Drawing.Size(72, 13);
            this.labelTagHistorySize.TabIndex = 22;
            this.labelTagHistorySize.Text = "History size";
            // 
            // labelSubscribed
            // 
            this.labelSubscribed.AutoSize = true;
            this.labelSubscribed.Location = new System.Drawing.Point(98, 284);
            this.labelSubscribed.Name = "labelSubscribed";
            this.labelSubscribed.Size = new System.Drawing.Size(22, 13);
            this.labelSubscribed.TabIndex = 21;
            this.labelSubscribed.Text = "[...]";
            // 
            // labelTagSubscribed
            // 
            this.labelTagSubscribed.AutoSize = true;
            this.labelTagSubscribed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagSubscribed.Location = new System.Drawing.Point(13, 284);
            this.labelTagSubscribed.Name = "labelTagSubscribed";
            this.labelTagSubscribed.Size = new System.Drawing.Size(70, 13);
            this.labelTagSubscribed.TabIndex = 20;
            this.labelTagSubscribed.Text = "Subscribed";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(98, 135);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(22, 13);
            this.labelVersion.TabIndex = 19;
            this.labelVersion.Text = "[...]";
            // 
            // labelTagVersion
            // 
            this.labelTagVersion.AutoSize = true;
            this.labelTagVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagVersion.Location = new System.Drawing.Point(13, 135);
            this.labelTagVersion.Name = "labelTagVersion";
            this.labelTagVersion.Size = new System.Drawing.Size(49, 13);
            this.labelTagVersion.TabIndex = 18;
            this.labelTagVersion.Text = "Version";
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new System.Drawing.Point(98, 109);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(22, 13);
            this.labelSize.TabIndex = 17;
            this.labelSize.Text = "[...]";
            // 
            // labelTagSize
            // 
            this.labelTagSize.AutoSize = true;
            this.labelTagSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagSize.Location = new System.Drawing.Point(13, 109);
            this.labelTagSize.Name = "labelTagSize";
            this.labelTagSize.Size = new System.Drawing.Size(31, 13);
            this.labelTagSize.TabIndex = 16;
            this.labelTagSize.Text = "Size";
            // 
            // labelFolder
            // 
            this.labelFolder.AutoSize = true;
            this.labelFolder.Location = new System.Drawing.Point(98, 83);
            this.labelFolder.Name = "labelFolder";
            this.labelFolder.Size = new System.Drawing.Size(22, 13);
            this.labelFolder.TabIndex = 15;
            this.labelFolder.Text = "[...]";
            // 
            // labelTagFolder
            // 
            this.labelTagFolder.AutoSize = true;
            this.labelTagFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagFolder.Location = new System.Drawing.Point(13, 83);
            this.labelTagFolder.Name = "labelTagFolder";
            this.labelTagFolder.Size = new System.Drawing.Size(42, 13);
            this.labelTagFolder.TabIndex = 14;
            this.labelTagFolder.Text = "Folder";
            // 
            // labelTagMimeType
            // 
            this.labelTagMimeType.AutoSize = true;
            this.labelTagMimeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagMimeType.Location = new System.Drawing.Point(13, 236);
            this.labelTagMimeType.Name = "labelTagMimeType";
            this.labelTagMimeType.Size = new System.Drawing.Size(64, 13);
            this.labelTagMimeType.TabIndex = 13;
            this.labelTagMimeType.Text = "Mime type";
            // 
            // labelTagLasMidified
            // 
            this.labelTagLasMidified.AutoSize = true;
            this.labelTagLasMidified.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagLasMidified.Location = new System.Drawing.Point(13, 209);
            this.labelTagLasMidified.Name = "labelTagLasMidified";
            this.labelTagLasMidified.Size = new System.Drawing.Size(82, 13);
            this.labelTagLasMidified.TabIndex = 12;
            this.labelTagLasMidified.Text = "Last modified";
            // 
            // labelTagCreated
            // 
            this.labelTagCreated.AutoSize = true;
            this.labelTagCreated.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagCreated.Location = new System.Drawing.Point(13, 185);
            this.labelTagCreated.Name = "labelTagCreated";
            this.labelTagCreated.Size = new System.Drawing.Size(51, 13);
            this.labelTagCreated.TabIndex = 11;
            this.labelTagCreated.Text = "Created";
            // 
            // labelTagLanguage
            // 
            this.labelTagLanguage.AutoSize = true;
            this.labelTagLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagLanguage.Location = new System.Drawing.Point(13, 160);
            this.labelTagLanguage.Name = "labelTagLanguage";
            this.labelTagLanguage.Size = new System.Drawing.Size(63, 13);
            this.labelTagLanguage.TabIndex = 10;
            this.labelTagLanguage.Text = "Language";
            // 
            // labelTagTitle
            // 
            this.labelTagTitle.AutoSize = true;
            this.labelTagTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagTitle.Location = new System.Drawing.Point(13, 59);
            this.labelTagTitle.Name = "labelTagTitle";
            this.labelTagTitle.Size = new System.Drawing.Size(32, 13);
            this.labelTagTitle.TabIndex = 9;
            this.labelTagTitle.Text = "Title";
            // 
            // labelTagName
            // 
            this.labelTagName.AutoSize = true;
            this.labelTagName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagName.Location = new System.Drawing.Point(13, 34);
            this.labelTagName.Name = "labelTagName";
            this.labelTagName.Size = new System.Drawing.Size(39, 13);
            this.labelTagName.TabIndex = 8;
            this.labelTagName.Text = "Name";
            // 
            // labelTagUuid
            // 
            this.labelTagUuid.AutoSize = true;
            this.labelTagUuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTagUuid.Location = new System.Drawing.Point(13, 12);
            this.labelTagUuid.Name = "labelTagUuid";
            this.labelTagUuid.Size = new System.Drawing.Size(33, 13);
            this.labelTagUuid.TabIndex = 7;
            this.labelTagUuid.Text = "Uuid";
            // 
            // labelMimeType
            // 
            this.labelMimeType.AutoSize = true;
            this.labelMimeType.Location = new System.Drawing.Point(98, 236);
            this.labelMimeType.Name = "labelMimeType";
            this.labelMimeType.Size = new System.Drawing.Size(22, 13);
            this.labelMimeType.TabIndex = 6;
            this.labelMimeType.Text = "[...]";
            // 
            // labelLastModified
            // 
            this.labelLastModified.AutoSize = true;
            this.labelLastModified.Location = new System.Drawing.Point(98, 209);
            this.labelLastModified.Name = "labelLastModified";
            this.labelLastModified.Size = new System.Drawing.Size(22, 13);
            this.labelLastModified.TabIndex = 5;
            this.labelLastModified.Text = "[...]";
            // 
            // labelCreated
            // 
            this.labelCreated.AutoSize = true;
            this.labelCreated.Location = new System.Drawing.Point(98, 185);
            this.labelCreated.Name = "labelCreated";
            this.labelCreated.Size = new System.Drawing.Size(22, 13);
            this.labelCreated.TabIndex = 4;
            this.labelCreated.Text = "[...]";
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.Location = new System.Drawing.Point(98, 160);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(22, 13);
            this.labelLanguage.TabIndex = 3;
            this.labelLanguage.Text = "[...]";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(126, 59);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(22, 13);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "[...]";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(98, 34);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(22, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "[...]";
            // 
            // labelUuid
            // 
            this.labelUuid.AutoSize = true;
            this.labelUuid.Location = new System.Drawing.Point(98, 12);
            this.labelUuid.Name = "labelUuid";
            this.labelUuid.Size = new System.Drawing.Size(22, 13);
            this.labelUuid.TabIndex = 0;
            this.labelUuid.Text = "[...]";
            // 
            // tabPageNotes
            // 
            this.tabPageNotes.Controls.Add(this.panelNotes);
            this.tabPageNotes.Location = new System.Drawing.Point(4, 22);
            this.tabPageNotes.Name = "tabPageNotes";
            this.tabPageNotes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNotes.Size = new System.Drawing.Size(489, 604);
            this.tabPageNotes.TabIndex = 1;
            this.tabPageNotes.Text = "Notes";
            this.tabPageNotes.UseVisualStyleBackColor = true;
            // 
            // panelNotes
            // 
            this.panelNotes.Controls.Add(this.buttonCancel);
            this.panelNotes.Controls.Add(this.buttonUpdate);
            this.panelNotes.Controls.Add(this.buttonAdd);
            this.panelNotes.Controls.Add(this.labelAddNote);
            this.panelNotes.Controls.Add(this.textBoxNote);
            this.panelNotes.Controls.Add(this.dataGridViewNotes);
            this.panelNotes.Location = new System.Drawing.Point(6, 6);
            this.panelNotes.Name = "panelNotes";
            this.panelNotes.Size = new System.Drawing.Size(477, 527);
            this.panelNotes.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(241, 483);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(160, 483);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdate.TabIndex = 4;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(201, 483);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // labelAddNote
            // 
            this.labelAddNote.AutoSize = true;
            this.labelAddNote.Location = new System.Drawing.Point(215, 352);
            this.labelAddNote.Name = "labelAddNote";
            this.labelAddNote.Size = new System.Drawing.Size(50, 13);
            this.labelAddNote.TabIndex = 2;
            this.labelAddNote.Text = "Add note";
            // 
            // textBoxNote
            // 
            this.textBoxNote.Location = new System.Drawing.Point(16, 375);
            this.textBoxNote.Multiline = true;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(445, 102);
            this.textBoxNote.TabIndex = 1;
            // 
            // dataGridViewNotes
            // 
            this.dataGridViewNotes.AllowUserToAddRows = false;
            this.dataGridViewNotes.AllowUserToDeleteRows = false;
            this.dataGridViewNotes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewNotes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnAuthor,
            this.ColumnText,
            this.ColumnDate,
            this.ColumnEdit,
            this.ColumnDelete,
            this.ColumnNoteId,
            this.ColumnUserId});
            this.dataGridViewNotes.Location = new System.Drawing.Point(16, 19);
            this.dataGridViewNotes.Name = "dataGridViewNotes";
            this.dataGridViewNotes.ReadOnly = true;
            this.dataGridViewNotes.RowHeadersVisible = false;
            this.dataGridViewNotes.Size = new System.Drawing.Size(445, 326);
            this.dataGridViewNotes.TabIndex = 0;
            this.dataGridViewNotes.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNotes_CellClick);
            this.dataGridViewNotes.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewNotes_CellMouseEnter);
            this.dataGridViewNotes.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewNotes_CellPainting);
            // 
            // ColumnAuthor
            // 
            this.ColumnAuthor.HeaderText = "Author";
            this.ColumnAuthor.Name = "ColumnAuthor";
            this.ColumnAuthor.ReadOnly = true;
            // 
            // ColumnText
            // 
            this.ColumnText.HeaderText = "Text";
            this.ColumnText.Name = "ColumnText";
            this.ColumnText.ReadOnly = true;
            this.ColumnText.Width = 190;
            // 
            // ColumnDate
            // 
            this.ColumnDate.HeaderText = "Date";
            this.ColumnDate.Name = "ColumnDate";
            this.ColumnDate.ReadOnly = true;
            // 
            // ColumnEdit
            // 
            this.ColumnEdit.HeaderText = "";
            this.ColumnEdit.Name = "ColumnEdit";
            this.ColumnEdit.ReadOnly = true;
            this.ColumnEdit.Width = 25;
            // 
            // ColumnDelete
            // 
            this.ColumnDelete.HeaderText = "";
            this.ColumnDelete.Name = "ColumnDelete";
            this.ColumnDelete.ReadOnly = true;
            this.ColumnDelete.Width = 25;
            // 
            // ColumnNoteId
            // 
            this.ColumnNoteId.HeaderText = "ColumnNoteId";
            this.ColumnNoteId.Name = "ColumnNoteId";
            this.ColumnNoteId.ReadOnly = true;
            this.ColumnNoteId.Visible = false;
            // 
            // ColumnUserId
            // 
            this.ColumnUserId.HeaderText = "ColumnUserId";
            this.ColumnUserId.Name = "ColumnUserId";
            this.ColumnUserId.ReadOnly = true;
            this.ColumnUserId.Visible = false;
            // 
            // tabPageRelations
            // 
            this.tabPageRelations.AutoScroll = true;
            this.tabPageRelations.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageRelations.Controls.Add(this.panelShowRelations);
            this.tabPageRelations.Controls.Add(this.panel1);
            this.tabPageRelations.Location = new System.Drawing.Point(4, 22);
            this.tabPageRelations.Name = "tabPageRelations";
            this.tabPageRelations.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRelations.Size = new System.Drawing.Size(489, 604);
            this.tabPageRelations.TabIndex = 2;
            this.tabPageRelations.Text = "Relations";
            // 
            // panelShowRelations
            // 
            this.panelShowRelations.AutoScroll = true;
            this.panelShowRelations.AutoSize = true;
            this.panelShowRelations.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelShowRelations.Location = new System.Drawing.Point(0, 70);
            this.panelShowRelations.Name = "panelShowRelations";
            this.panelShowRelations.Size = new System.Drawing.Size(489, 538);
            this.panelShowRelations.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.panelRelation);
            this.panel1.Controls.Add(this.panelMany);
            this.panel1.Controls.Add(this.panelFind);
            this.panel1.Controls.Add(this.labelRelationType);
            this.panel1.Controls.Add(this.comboBoxRelationType);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(489, 64);
            this.panel1.TabIndex = 0;
            // 
            // panelRelation
            // 
            this.panelRelation.Controls.Add(this.comboBoxRelation);
            this.panelRelation.Controls.Add(this.labelRelation);
            this.panelRelation.Location = new System.Drawing.Point(3, 30);
            this.panelRelation.Name = "panelRelation";
            this.panelRelation.Size = new System.Drawing.Size(231, 30);
            this.panelRelation.TabIndex = 11;
            // 
            // comboBoxRelation
            // 
            this.comboBoxRelation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRelation.FormattingEnabled = true;
            this.comboBoxRelation.Location = new System.Drawing.Point(106, 4);
            this.comboBoxRelation.Name = "comboBoxRelation";
            this.comboBoxRelation.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRelation.TabIndex = 1;
            this.comboBoxRelation.SelectedIndexChanged += new System.EventHandler(this.comboBoxRelation_SelectedIndexChanged);
            // 
            // labelRelation
            // 
            this.labelRelation.AutoSize = true;
            this.labelRelation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRelation.Location = new System.Drawing.Point(1, 7);
            this.labelRelation.Name = "labelRelation";
            this.labelRelation.Size = new System.Drawing.Size(54, 13);
            this.labelRelation.TabIndex = 3;
            this.labelRelation.Text = "Relation";
            // 
            // panelMany
            // 
            this.panelMany.Controls.Add(this.textBoxGroupName);
            this.panelMany.Controls.Add(this.buttonAddGroup);
            this.panelMany.Location = new System.Drawing.Point(240, 30);
            this.panelMany.Name = "panelMany";
            this.panelMany.Size = new System.Drawing.Size(174, 30);
            this.panelMany.TabIndex = 10;
            // 
            // textBoxGroupName
            // 
            this.textBoxGroupName.Location = new System.Drawing.Point(4, 5);
            this.textBoxGroupName.Name = "textBoxGroupName";
            this.textBoxGroupName.Size = new System.Drawing.Size(125, 20);
            this.textBoxGroupName.TabIndex = 0;
            // 
            // buttonAddGroup
            // 
            this.buttonAddGroup.BackgroundImage = global::CyvaLia.Properties.Resources.add;
            this.buttonAddGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonAddGroup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddGroup.Location = new System.Drawing.Point(135, 1);
            this.buttonAddGroup.Name = "buttonAddGroup";
            this.buttonAddGroup.Size = new System.Drawing.Size(27, 27);
            this.buttonAddGroup.TabIndex = 4;
            this.buttonAddGroup.UseVisualStyleBackColor = true;
            this.buttonAddGroup.Click += new System.EventHandler(this.buttonAddGroup_Click);
            // 
            // panelFind
            // 
            this.panelFind.Controls.Add(this.buttonSelectDocument);
            this.panelFind.Controls.Add(this.buttonSelectRecord);
            this.panelFind.Controls.Add(this.buttonSelectFolder);
            this.panelFind.Controls.Add(this.buttonSelectMail);
            this.panelFind.Location = new System.Drawing.Point(240, 27);
            this.panelFind.Name = "panelFind";
            this.panelFind.Size = new System.Drawing.Size(129, 33);
            this.panelFind.TabIndex = 9;
            // 
            // buttonSelectDocument
            // 
            this.buttonSelectDocument.BackgroundImage = global::CyvaLia.Properties.Resources.page_find;
            this.buttonSelectDocument.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSelectDocument.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSelectDocument.Location = new System.Drawing.Point(4, 3);
            this.buttonSelectDocument.Name = "buttonSelectDocument";
            this.buttonSelectDocument.Size = new System.Drawing.Size(27, 27);
            this.buttonSelectDocument.TabIndex = 5;
            this.buttonSelectDocument.UseVisualStyleBackColor = true;
            this.buttonSelectDocument.Click += new System.EventHandler(this.buttonSelectDocument_Click);
            // 
            // buttonSelectRecord
            // 
            this.buttonSelectRecord.BackgroundImage = global::CyvaLia.Properties.Resources.record_find;
            this.buttonSelectRecord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSelectRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSelectRecord.Location = new System.Drawing.Point(94, 3);
            this.buttonSelectRecord.Name = "buttonSelectRecord";
            this.buttonSelectRecord.Size = new System.Drawing.Size(27, 27);
            this.buttonSelectRecord.TabIndex = 8;
            this.buttonSelectRecord.UseVisualStyleBackColor = true;
            this.buttonSelectRecord.Click += new System.EventHandler(this.buttonSelectRecord_Click);
            // 
            // buttonSelectFolder
            // 
            this.buttonSelectFolder.BackgroundImage = global::CyvaLia.Properties.Resources.folder_find;
            this.buttonSelectFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSelectFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSelectFolder.Location = new System.Drawing.Point(34, 3);
            this.buttonSelectFolder.Name = "buttonSelectFolder";
            this.buttonSelectFolder.Size = new System.Drawing.Size(27, 27);
            this.buttonSelectFolder.TabIndex = 6;
            this.buttonSelectFolder.UseVisualStyleBackColor = true;
            this.buttonSelectFolder.Click += new System.EventHandler(this.buttonSelectFolder_Click);
            // 
            // buttonSelectMail
            // 
            this.buttonSelectMail.BackgroundImage = global::CyvaLia.Properties.Resources.mail_find;
            this.buttonSelectMail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSelectMail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSelectMail.Location = new System.Drawing.Point(64, 3);
            this.buttonSelectMail.Name = "buttonSelectMail";
            this.buttonSelectMail.Size = new System.Drawing.Size(27, 27);
            this.buttonSelectMail.TabIndex = 7;
            this.buttonSelectMail.UseVisualStyleBackColor = true;
            this.buttonSelectMail.Click += new System.EventHandler(this.buttonSelectMail_Click);
            // 
            // labelRelationType
            // 
            this.labelRelationType.AutoSize = true;
            this.labelRelationType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRelationType.Location = new System.Drawing.Point(4, 9);
            this.labelRelationType.Name = "labelRelationType";
            this.labelRelationType.Size = new System.Drawing.Size(82, 13);
            this.labelRelationType.TabIndex = 2;
            this.labelRelationType.Text = "Relation type";
            // 
            // comboBoxRelationType
            // 
            this.comboBoxRelationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRelationType.FormattingEnabled = true;
            this.comboBoxRelationType.Location = new System.Drawing.Point(109, 5);
            this.comboBoxRelationType.Name = "comboBoxRelationType";
            this.comboBoxRelationType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRelationType.TabIndex = 0;
            this.comboBoxRelationType.SelectedIndexChanged += new System.EventHandler(this.comboBoxRelationType_SelectedIndexChanged);
            // 
            // ADXWordTaskPane1
            // 
            this.ClientSize = new System.Drawing.Size(504, 633);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ADXWordTaskPane1";
            this.Text = "QuasaTo";
            this.Load += new System.EventHandler(this.ADXWordTaskPane1_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageProperties.ResumeLayout(false);
            this.tabPageProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewKeywords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCategories)).EndInit();
            this.tabPageNotes.ResumeLayout(false);
            this.panelNotes.ResumeLayout(false);
            this.panelNotes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNotes)).EndInit();
            this.tabPageRelations.ResumeLayout(false);
            this.tabPageRelations.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelRelation.ResumeLayout(false);
            this.panelRelation.PerformLayout();
            this.panelMany.ResumeLayout(false);
            this.panelMany.PerformLayout();
            this.panelFind.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageProperties;
        private System.Windows.Forms.TabPage tabPageNotes;
        private System.Windows.Forms.Label labelMimeType;
        private System.Windows.Forms.Label labelLastModified;
        private System.Windows.Forms.Label labelCreated;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelUuid;
        private System.Windows.Forms.Label labelTagMimeType;
        private System.Windows.Forms.Label labelTagLasMidified;
        private System.Windows.Forms.Label labelTagCreated;
        private System.Windows.Forms.Label labelTagLanguage;
        private System.Windows.Forms.Label labelTagTitle;
        private System.Windows.Forms.Label labelTagName;
        private System.Windows.Forms.Label labelTagUuid;
        private System.Windows.Forms.Label labelTagFolder;
        private System.Windows.Forms.Label labelFolder;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelTagVersion;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.Label labelTagSize;
        private System.Windows.Forms.Label labelTagHistorySize;
        private System.Windows.Forms.Label labelSubscribed;
        private System.Windows.Forms.Label labelTagSubscribed;
        private System.Windows.Forms.Label labelHistorySize;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelTagStatus;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxKeyword;
        private System.Windows.Forms.Label labelTagKeywords;
        private System.Windows.Forms.ListBox listBoxSubscriptors;
        private System.Windows.Forms.Label labelTagSubscriptors;
        private System.Windows.Forms.Button buttonSelectCategory;
        private System.Windows.Forms.Label labelTagCategories;
        private System.Windows.Forms.DataGridView dataGridViewCategories;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCategory;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnAction;
        private System.Windows.Forms.DataGridView dataGridViewKeywords;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.Button buttonEditTitle;
        private System.Windows.Forms.Panel panelNotes;
        private System.Windows.Forms.DataGridView dataGridViewNotes;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Label labelAddNote;
        private System.Windows.Forms.TextBox textBoxNote;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAuthor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnText;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEdit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNoteId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUserId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnKeyword;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnDeleteKeyword;
        private System.Windows.Forms.TabPage tabPageRelations;
        private System.Windows.Forms.Panel panelShowRelations;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelRelation;
        private System.Windows.Forms.ComboBox comboBoxRelation;
        private System.Windows.Forms.Label labelRelation;
        private System.Windows.Forms.Panel panelMany;
        private System.Windows.Forms.TextBox textBoxGroupName;
        private System.Windows.Forms.Button buttonAddGroup;
        private System.Windows.Forms.Panel panelFind;
        private System.Windows.Forms.Button buttonSelectDocument;
        private System.Windows.Forms.Button buttonSelectRecord;
        private System.Windows.Forms.Button buttonSelectFolder;
        private System.Windows.Forms.Button buttonSelectMail;
        private System.Windows.Forms.Label labelRelationType;
        private System.Windows.Forms.ComboBox comboBoxRelationType;
    }
}
