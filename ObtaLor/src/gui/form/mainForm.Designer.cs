namespace com.quasato.gui.form {

    partial class mainForm {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.configurationScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationHostMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compresionGrupo4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ayudaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.acercaDeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.labelPathOriginal = new System.Windows.Forms.Label();
            this.splitButtonScan = new SplitButton();
            this.contextMenuStripScannerProcess = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemScanToImg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemScanAllToPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemScanSeparateToPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.panelAddToPdf = new System.Windows.Forms.Panel();
            this.pictureBoxStep3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxStep2 = new System.Windows.Forms.PictureBox();
            this.buttonStep3 = new System.Windows.Forms.Button();
            this.buttonStep1 = new System.Windows.Forms.Button();
            this.buttonStep2 = new System.Windows.Forms.Button();
            this.labelPDFSelect = new System.Windows.Forms.Label();
            this.buttonAddPage = new System.Windows.Forms.Button();
            this.buttonDeletePage = new System.Windows.Forms.Button();
            this.labelPath = new System.Windows.Forms.Label();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonLoadServer = new System.Windows.Forms.Button();
            this.buttonConvertToPdf = new System.Windows.Forms.Button();
            this.labelNORMETORPath = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.preferenciasDelEscanerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipMainForm = new System.Windows.Forms.ToolTip(this.components);
            this.buttonRotateRight = new System.Windows.Forms.Button();
            this.buttonFit = new System.Windows.Forms.Button();
            this.buttonRotateLeft = new System.Windows.Forms.Button();
            this.buttonZoomOut = new System.Windows.Forms.Button();
            this.buttonZoomIn = new System.Windows.Forms.Button();
            this.panelOptionView = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.resultLabel = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.contextMenuStripTreeViewScan = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripModify = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.panel4 = new System.Windows.Forms.Panel();
            this.treeView1 = new MultiSelectTreeview();
            this.panelImagenView = new System.Windows.Forms.Panel();
            this.backgroundWorkerConvertPdf = new System.ComponentModel.BackgroundWorker();
            this.panelProgressConvert = new System.Windows.Forms.Panel();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.labelProgessConvert = new System.Windows.Forms.Label();
            this.AcroPDFView = new AxAcroPDFLib.AxAcroPDF();
            this.panelDowloadProgress = new System.Windows.Forms.Panel();
            this.progressBar3 = new System.Windows.Forms.ProgressBar();
            this.labelProgressDowload = new System.Windows.Forms.Label();
            this.mainMenu.SuspendLayout();
            this.panel3.SuspendLayout();
            this.contextMenuStripScannerProcess.SuspendLayout();
            this.panelAddToPdf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep2)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panelOptionView.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelProgress.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStripTreeViewScan.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelImagenView.SuspendLayout();
            this.panelProgressConvert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AcroPDFView)).BeginInit();
            this.panelDowloadProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.configurationToolStripMenuItem,
            this.ayudaToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(984, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.fileToolStripMenuItem.Text = "Archivo";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(96, 22);
            this.exitMenuItem.Text = "&Salir";
            this.exitMenuItem.Click += new System.EventHandler(this.salirToolStripMenuItem_Click);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.configurationScanMenuItem,
            this.configurationHostMenuItem,
            this.compresionGrupo4ToolStripMenuItem});
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(106, 20);
            this.configurationToolStripMenuItem.Text = "Configuraciones";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(184, 6);
            // 
            // configurationScanMenuItem
            // 
            this.configurationScanMenuItem.Name = "configurationScanMenuItem";
            this.configurationScanMenuItem.Size = new System.Drawing.Size(187, 22);
            this.configurationScanMenuItem.Text = "Configurar Escaner";
            this.configurationScanMenuItem.Click += new System.EventHandler(this.configurarEscanerToolStripMenuItem_Click);
            // 
            // configurationHostMenuItem
            // 
            this.configurationHostMenuItem.Name = "configurationHostMenuItem";
            this.configurationHostMenuItem.Size = new System.Drawing.Size(187, 22);
            this.configurationHostMenuItem.Text = "Configurar Servidor";
            this.configurationHostMenuItem.Click += new System.EventHandler(this.configurarToolStripMenuItem_Click);
            // 
            // compresionGrupo4ToolStripMenuItem
            // 
            this.compresionGrupo4ToolStripMenuItem.Name = "compresionGrupo4ToolStripMenuItem";
            this.compresionGrupo4ToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.compresionGrupo4ToolStripMenuItem.Text = "Group4 compression ";
            this.compresionGrupo4ToolStripMenuItem.Click += new System.EventHandler(this.compresionGrupo4ToolStripMenuItem_Click);
            // 
            // ayudaToolStripMenuItem
            // 
            this.ayudaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.acercaDeToolStripMenuItem});
            this.ayudaToolStripMenuItem.Name = "ayudaToolStripMenuItem";
            this.ayudaToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.ayudaToolStripMenuItem.Text = "Ayuda";
            // 
            // acercaDeToolStripMenuItem
            // 
            this.acercaDeToolStripMenuItem.Name = "acercaDeToolStripMenuItem";
            this.acercaDeToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.acercaDeToolStripMenuItem.Text = "Acerca de ...";
            this.acercaDeToolStripMenuItem.Click += new System.EventHandler(this.acercaDeToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Folder-Default-icon.png");
            this.imageList1.Images.SetKeyName(1, "select-icone-6299-96.png");
            this.imageList1.Images.SetKeyName(2, "Icono_de_imagen.png");
            this.imageList1.Images.SetKeyName(3, "icono-pdf.png");
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.buttonDownload);
            this.panel3.Controls.Add(this.labelPathOriginal);
            this.panel3.Controls.Add(this.splitButtonScan);
            this.panel3.Controls.Add(this.panelAddToPdf);
            this.panel3.Controls.Add(this.labelPDFSelect);
            this.panel3.Controls.Add(this.buttonAddPage);
            this.panel3.Controls.Add(this.buttonDeletePage);
            this.panel3.Controls.Add(this.labelPath);
            this.panel3.Controls.Add(this.buttonRefresh);
            this.panel3.Controls.Add(this.buttonLoadServer);
            this.panel3.Controls.Add(this.buttonConvertToPdf);
            this.panel3.Controls.Add(this.labelNORMETORPath);
            this.panel3.Location = new System.Drawing.Point(7, 28);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(963, 44);
            this.panel3.TabIndex = 3;
            // 
            // buttonDownload
            // 
            this.buttonDownload.BackgroundImage = ObtaLor.Properties.Resources.server_download;
            this.buttonDownload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDownload.FlatAppearance.BorderSize = 0;
            this.buttonDownload.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Teal;
            this.buttonDownload.Location = new System.Drawing.Point(169, 2);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(40, 40);
            this.buttonDownload.TabIndex = 27;
            this.toolTipMainForm.SetToolTip(this.buttonDownload, "Download");
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // labelPathOriginal
            // 
            this.labelPathOriginal.AutoSize = true;
            this.labelPathOriginal.Location = new System.Drawing.Point(599, 14);
            this.labelPathOriginal.Name = "labelPathOriginal";
            this.labelPathOriginal.Size = new System.Drawing.Size(35, 13);
            this.labelPathOriginal.TabIndex = 26;
            this.labelPathOriginal.Text = "label1";
            this.labelPathOriginal.Visible = false;
            // 
            // splitButtonScan
            // 
            this.splitButtonScan.AutoSize = true;
            this.splitButtonScan.ContextMenuStrip = this.contextMenuStripScannerProcess;
            this.splitButtonScan.Image = ObtaLor.Properties.Resources.off_scan32x32;
            this.splitButtonScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.splitButtonScan.Location = new System.Drawing.Point(8, 1);
            this.splitButtonScan.Name = "splitButtonScan";
            this.splitButtonScan.Size = new System.Drawing.Size(56, 40);
            this.splitButtonScan.SplitMenuStrip = this.contextMenuStripScannerProcess;
            this.splitButtonScan.TabIndex = 25;
            this.splitButtonScan.UseVisualStyleBackColor = true;
            this.splitButtonScan.Click += new System.EventHandler(this.splitButtonScan_Click);
            // 
            // contextMenuStripScannerProcess
            // 
            this.contextMenuStripScannerProcess.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemScanToImg,
            this.toolStripMenuItemScanAllToPdf,
            this.toolStripMenuItemScanSeparateToPdf});
            this.contextMenuStripScannerProcess.Name = "contextMenuStripScannerProcess";
            this.contextMenuStripScannerProcess.Size = new System.Drawing.Size(264, 70);
            // 
            // toolStripMenuItemScanToImg
            // 
            this.toolStripMenuItemScanToImg.Name = "toolStripMenuItemScanToImg";
            this.toolStripMenuItemScanToImg.Size = new System.Drawing.Size(263, 22);
            this.toolStripMenuItemScanToImg.Text = "Scan";
            this.toolStripMenuItemScanToImg.Click += new System.EventHandler(this.toolStripMenuItemScanToImg_Click);
            // 
            // toolStripMenuItemScanAllToPdf
            // 
            this.toolStripMenuItemScanAllToPdf.Name = "toolStripMenuItemScanAllToPdf";
            this.toolStripMenuItemScanAllToPdf.Size = new System.Drawing.Size(263, 22);
            this.toolStripMenuItemScanAllToPdf.Text = "Scan and convert batch to PDF";
            this.toolStripMenuItemScanAllToPdf.Click += new System.EventHandler(this.toolStripMenuItemScanAllToPdf_Click);
            // 
            // toolStripMenuItemScanSeparateToPdf
            // 
            this.toolStripMenuItemScanSeparateToPdf.Name = "toolStripMenuItemScanSeparateToPdf";
            this.toolStripMenuItemScanSeparateToPdf.Size = new System.Drawing.Size(263, 22);
            this.toolStripMenuItemScanSeparateToPdf.Text = "Scan and convert to individual PDFs";
            this.toolStripMenuItemScanSeparateToPdf.Click += new System.EventHandler(this.toolStripMenuItemScanSeparateToPdf_Click);
            // 
            // panelAddToPdf
            // 
            this.panelAddToPdf.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.panelAddToPdf.Controls.Add(this.pictureBoxStep3);
            this.panelAddToPdf.Controls.Add(this.pictureBoxStep2);
            this.panelAddToPdf.Controls.Add(this.buttonStep3);
            this.panelAddToPdf.Controls.Add(this.buttonStep1);
            this.panelAddToPdf.Controls.Add(this.buttonStep2);
            this.panelAddToPdf.Location = new System.Drawing.Point(359, 0);
            this.panelAddToPdf.Name = "panelAddToPdf";
            this.panelAddToPdf.Size = new System.Drawing.Size(162, 42);
            this.panelAddToPdf.TabIndex = 23;
            this.panelAddToPdf.Visible = false;
            // 
            // pictureBoxStep3
            // 
            this.pictureBoxStep3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxStep3.BackgroundImage = ObtaLor.Properties.Resources.nextStep;
            this.pictureBoxStep3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxStep3.Location = new System.Drawing.Point(102, 2);
            this.pictureBoxStep3.Name = "pictureBoxStep3";
            this.pictureBoxStep3.Size = new System.Drawing.Size(16, 38);
            this.pictureBoxStep3.TabIndex = 23;
            this.pictureBoxStep3.TabStop = false;
            this.pictureBoxStep3.Visible = false;
            // 
            // pictureBoxStep2
            // 
            this.pictureBoxStep2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxStep2.BackgroundImage = ObtaLor.Properties.Resources.nextStep;
            this.pictureBoxStep2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxStep2.Location = new System.Drawing.Point(44, 2);
            this.pictureBoxStep2.Name = "pictureBoxStep2";
            this.pictureBoxStep2.Size = new System.Drawing.Size(16, 38);
            this.pictureBoxStep2.TabIndex = 5;
            this.pictureBoxStep2.TabStop = false;
            this.pictureBoxStep2.Visible = false;
            // 
            // buttonStep3
            // 
            this.buttonStep3.BackgroundImage = ObtaLor.Properties.Resources.off_step3;
            this.buttonStep3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonStep3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonStep3.Enabled = false;
            this.buttonStep3.Location = new System.Drawing.Point(118, 1);
            this.buttonStep3.Name = "buttonStep3";
            this.buttonStep3.Size = new System.Drawing.Size(40, 40);
            this.buttonStep3.TabIndex = 22;
            this.toolTipMainForm.SetToolTip(this.buttonStep3, "Add to PDF");
            this.buttonStep3.UseVisualStyleBackColor = true;
            this.buttonStep3.Click += new System.EventHandler(this.buttonStep3_Click);
            // 
            // buttonStep1
            // 
            this.buttonStep1.BackgroundImage = ObtaLor.Properties.Resources.step1;
            this.buttonStep1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonStep1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonStep1.Location = new System.Drawing.Point(3, 1);
            this.buttonStep1.Name = "buttonStep1";
            this.buttonStep1.Size = new System.Drawing.Size(40, 40);
            this.buttonStep1.TabIndex = 20;
            this.buttonStep1.UseVisualStyleBackColor = true;
            this.buttonStep1.Click += new System.EventHandler(this.buttonPDFSelect_Click);
            // 
            // buttonStep2
            // 
            this.buttonStep2.BackgroundImage = ObtaLor.Properties.Resources.off_step2;
            this.buttonStep2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonStep2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonStep2.Enabled = false;
            this.buttonStep2.Location = new System.Drawing.Point(61, 1);
            this.buttonStep2.Name = "buttonStep2";
            this.buttonStep2.Size = new System.Drawing.Size(40, 40);
            this.buttonStep2.TabIndex = 21;
            this.toolTipMainForm.SetToolTip(this.buttonStep2, "Select");
            this.buttonStep2.UseVisualStyleBackColor = true;
            this.buttonStep2.Click += new System.EventHandler(this.buttonStep2_Click);
            // 
            // labelPDFSelect
            // 
            this.labelPDFSelect.AutoSize = true;
            this.labelPDFSelect.Location = new System.Drawing.Point(688, 15);
            this.labelPDFSelect.Name = "labelPDFSelect";
            this.labelPDFSelect.Size = new System.Drawing.Size(0, 13);
            this.labelPDFSelect.TabIndex = 18;
            this.labelPDFSelect.Visible = false;
            // 
            // buttonAddPage
            // 
            this.buttonAddPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAddPage.BackgroundImage")));
            this.buttonAddPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonAddPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddPage.Location = new System.Drawing.Point(311, 1);
            this.buttonAddPage.Name = "buttonAddPage";
            this.buttonAddPage.Size = new System.Drawing.Size(40, 40);
            this.buttonAddPage.TabIndex = 17;
            this.toolTipMainForm.SetToolTip(this.buttonAddPage, "Add to PDF");
            this.buttonAddPage.UseVisualStyleBackColor = true;
            this.buttonAddPage.Click += new System.EventHandler(this.button4_Click);
            // 
            // buttonDeletePage
            // 
            this.buttonDeletePage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDeletePage.BackgroundImage")));
            this.buttonDeletePage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonDeletePage.Location = new System.Drawing.Point(264, 1);
            this.buttonDeletePage.Name = "buttonDeletePage";
            this.buttonDeletePage.Size = new System.Drawing.Size(40, 40);
            this.buttonDeletePage.TabIndex = 15;
            this.toolTipMainForm.SetToolTip(this.buttonDeletePage, "Remove page");
            this.buttonDeletePage.UseVisualStyleBackColor = true;
            this.buttonDeletePage.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(470, 15);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(22, 13);
            this.labelPath.TabIndex = 14;
            this.labelPath.Text = "[...]";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.BackgroundImage = ObtaLor.Properties.Resources.Refresh;
            this.buttonRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonRefresh.Location = new System.Drawing.Point(216, 1);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(40, 40);
            this.buttonRefresh.TabIndex = 13;
            this.toolTipMainForm.SetToolTip(this.buttonRefresh, "Refresh");
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonLoadServer
            // 
            this.buttonLoadServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLoadServer.BackgroundImage")));
            this.buttonLoadServer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonLoadServer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonLoadServer.FlatAppearance.BorderSize = 0;
            this.buttonLoadServer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Teal;
            this.buttonLoadServer.Location = new System.Drawing.Point(122, 1);
            this.buttonLoadServer.Name = "buttonLoadServer";
            this.buttonLoadServer.Size = new System.Drawing.Size(40, 40);
            this.buttonLoadServer.TabIndex = 2;
            this.toolTipMainForm.SetToolTip(this.buttonLoadServer, "Subir al servidor");
            this.buttonLoadServer.UseVisualStyleBackColor = true;
            this.buttonLoadServer.Click += new System.EventHandler(this.buttonLoadServer_Click);
            // 
            // buttonConvertToPdf
            // 
            this.buttonConvertToPdf.BackgroundImage = ObtaLor.Properties.Resources.off_icon_pdf;
            this.buttonConvertToPdf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonConvertToPdf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonConvertToPdf.Enabled = false;
            this.buttonConvertToPdf.FlatAppearance.BorderSize = 0;
            this.buttonConvertToPdf.Location = new System.Drawing.Point(72, 1);
            this.buttonConvertToPdf.Name = "buttonConvertToPdf";
            this.buttonConvertToPdf.Size = new System.Drawing.Size(42, 40);
            this.buttonConvertToPdf.TabIndex = 1;
            this.toolTipMainForm.SetToolTip(this.buttonConvertToPdf, "Convertir a PDF");
            this.buttonConvertToPdf.UseVisualStyleBackColor = true;
            this.buttonConvertToPdf.Click += new System.EventHandler(this.button2_Click);
            // 
            // labelNORMETORPath
            // 
            this.labelNORMETORPath.AutoSize = true;
            this.labelNORMETORPath.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelNORMETORPath.Location = new System.Drawing.Point(410, 15);
            this.labelNORMETORPath.Name = "labelNORMETORPath";
            this.labelNORMETORPath.Size = new System.Drawing.Size(59, 13);
            this.labelNORMETORPath.TabIndex = 12;
            this.labelNORMETORPath.Text = "NORMETOR Path:";
            this.labelNORMETORPath.Click += new System.EventHandler(this.labelNORMETORPath_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferenciasDelEscanerToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(201, 26);
            // 
            // preferenciasDelEscanerToolStripMenuItem
            // 
            this.preferenciasDelEscanerToolStripMenuItem.Name = "preferenciasDelEscanerToolStripMenuItem";
            this.preferenciasDelEscanerToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.preferenciasDelEscanerToolStripMenuItem.Text = "Preferencias del Escaner";
            this.preferenciasDelEscanerToolStripMenuItem.Click += new System.EventHandler(this.preferenciasDelEscanerToolStripMenuItem_Click);
            // 
            // buttonRotateRight
            // 
            this.buttonRotateRight.BackgroundImage = ObtaLor.Properties.Resources.right;
            this.buttonRotateRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonRotateRight.FlatAppearance.BorderSize = 0;
            this.buttonRotateRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRotateRight.Location = new System.Drawing.Point(150, 5);
            this.buttonRotateRight.Name = "buttonRotateRight";
            this.buttonRotateRight.Size = new System.Drawing.Size(23, 23);
            this.buttonRotateRight.TabIndex = 4;
            this.toolTipMainForm.SetToolTip(this.buttonRotateRight, "Right");
            this.buttonRotateRight.UseVisualStyleBackColor = true;
            this.buttonRotateRight.Click += new System.EventHandler(this.buttonRotateRight_Click);
            // 
            // buttonFit
            // 
            this.buttonFit.BackgroundImage = ObtaLor.Properties.Resources.fit;
            this.buttonFit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonFit.FlatAppearance.BorderSize = 0;
            this.buttonFit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFit.Location = new System.Drawing.Point(81, 5);
            this.buttonFit.Name = "buttonFit";
            this.buttonFit.Size = new System.Drawing.Size(23, 23);
            this.buttonFit.TabIndex = 3;
            this.toolTipMainForm.SetToolTip(this.buttonFit, "Fit");
            this.buttonFit.UseVisualStyleBackColor = true;
            this.buttonFit.Click += new System.EventHandler(this.buttonFit_Click);
            // 
            // buttonRotateLeft
            // 
            this.buttonRotateLeft.BackgroundImage = ObtaLor.Properties.Resources.left;
            this.buttonRotateLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonRotateLeft.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonRotateLeft.FlatAppearance.BorderSize = 0;
            this.buttonRotateLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRotateLeft.Location = new System.Drawing.Point(113, 4);
            this.buttonRotateLeft.Name = "buttonRotateLeft";
            this.buttonRotateLeft.Size = new System.Drawing.Size(23, 23);
            this.buttonRotateLeft.TabIndex = 2;
            this.toolTipMainForm.SetToolTip(this.buttonRotateLeft, "Left");
            this.buttonRotateLeft.UseVisualStyleBackColor = true;
            this.buttonRotateLeft.Click += new System.EventHandler(this.buttonRotateLeft_Click);
            // 
            // buttonZoomOut
            // 
            this.buttonZoomOut.BackgroundImage = ObtaLor.Properties.Resources.zoom_out;
            this.buttonZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonZoomOut.FlatAppearance.BorderSize = 0;
            this.buttonZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonZoomOut.Location = new System.Drawing.Point(48, 5);
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Size = new System.Drawing.Size(23, 23);
            this.buttonZoomOut.TabIndex = 1;
            this.toolTipMainForm.SetToolTip(this.buttonZoomOut, "Zoom out");
            this.buttonZoomOut.UseVisualStyleBackColor = true;
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // buttonZoomIn
            // 
            this.buttonZoomIn.BackgroundImage = ObtaLor.Properties.Resources.zoom_in;
            this.buttonZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonZoomIn.FlatAppearance.BorderSize = 0;
            this.buttonZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonZoomIn.Location = new System.Drawing.Point(17, 5);
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Size = new System.Drawing.Size(23, 23);
            this.buttonZoomIn.TabIndex = 0;
            this.toolTipMainForm.SetToolTip(this.buttonZoomIn, "Zoom in");
            this.buttonZoomIn.UseVisualStyleBackColor = true;
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // panelOptionView
            // 
            this.panelOptionView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelOptionView.BackColor = System.Drawing.Color.Transparent;
            this.panelOptionView.Controls.Add(this.buttonRotateRight);
            this.panelOptionView.Controls.Add(this.buttonFit);
            this.panelOptionView.Controls.Add(this.buttonRotateLeft);
            this.panelOptionView.Controls.Add(this.buttonZoomOut);
            this.panelOptionView.Controls.Add(this.buttonZoomIn);
            this.panelOptionView.Location = new System.Drawing.Point(244, 3);
            this.panelOptionView.Name = "panelOptionView";
            this.panelOptionView.Size = new System.Drawing.Size(190, 34);
            this.panelOptionView.TabIndex = 5;
            this.panelOptionView.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(678, 535);
            this.panel1.TabIndex = 8;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(157, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(365, 384);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // panelProgress
            // 
            this.panelProgress.BackColor = System.Drawing.SystemColors.Control;
            this.panelProgress.Controls.Add(this.progressBar1);
            this.panelProgress.Controls.Add(this.resultLabel);
            this.panelProgress.Controls.Add(this.button1);
            this.panelProgress.Location = new System.Drawing.Point(7, 662);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(338, 28);
            this.panelProgress.TabIndex = 8;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(73, 7);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(190, 14);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 2;
            // 
            // resultLabel
            // 
            this.resultLabel.AutoSize = true;
            this.resultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultLabel.Location = new System.Drawing.Point(4, 5);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(65, 15);
            this.resultLabel.TabIndex = 0;
            this.resultLabel.Text = "Progress...";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(269, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(45, 19);
            this.button1.TabIndex = 1;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.SystemColors.GrayText;
            this.panel2.Controls.Add(this.panelOptionView);
            this.panel2.Location = new System.Drawing.Point(3, 538);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(678, 40);
            this.panel2.TabIndex = 9;
            // 
            // contextMenuStripTreeViewScan
            // 
            this.contextMenuStripTreeViewScan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripModify,
            this.toolStripDelete});
            this.contextMenuStripTreeViewScan.Name = "contextMenuStripTreeViewScan";
            this.contextMenuStripTreeViewScan.Size = new System.Drawing.Size(113, 48);
            // 
            // toolStripModify
            // 
            this.toolStripModify.Name = "toolStripModify";
            this.toolStripModify.Size = new System.Drawing.Size(112, 22);
            this.toolStripModify.Text = "Modify";
            this.toolStripModify.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripDelete
            // 
            this.toolStripDelete.Name = "toolStripDelete";
            this.toolStripDelete.Size = new System.Drawing.Size(112, 22);
            this.toolStripDelete.Text = "Delete";
            this.toolStripDelete.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel4.Controls.Add(this.treeView1);
            this.panel4.Location = new System.Drawing.Point(7, 76);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(269, 583);
            this.panel4.TabIndex = 10;
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(5, 4);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("treeView1.SelectedNodes")));
            this.treeView1.Size = new System.Drawing.Size(257, 575);
            this.treeView1.TabIndex = 7;
            this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // panelImagenView
            // 
            this.panelImagenView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImagenView.AutoScroll = true;
            this.panelImagenView.Controls.Add(this.panel1);
            this.panelImagenView.Controls.Add(this.panel2);
            this.panelImagenView.Location = new System.Drawing.Point(286, 76);
            this.panelImagenView.Name = "panelImagenView";
            this.panelImagenView.Size = new System.Drawing.Size(684, 580);
            this.panelImagenView.TabIndex = 11;
            // 
            // backgroundWorkerConvertPdf
            // 
            this.backgroundWorkerConvertPdf.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerConvertPdf_DoWork);
            this.backgroundWorkerConvertPdf.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerConvertPdf_ProgressChanged);
            this.backgroundWorkerConvertPdf.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerConvertPdf_RunWorkerCompleted);
            // 
            // panelProgressConvert
            // 
            this.panelProgressConvert.BackColor = System.Drawing.SystemColors.Control;
            this.panelProgressConvert.Controls.Add(this.panelDowloadProgress);
            this.panelProgressConvert.Controls.Add(this.progressBar2);
            this.panelProgressConvert.Controls.Add(this.labelProgessConvert);
            this.panelProgressConvert.Location = new System.Drawing.Point(0, 663);
            this.panelProgressConvert.Name = "panelProgressConvert";
            this.panelProgressConvert.Size = new System.Drawing.Size(347, 28);
            this.panelProgressConvert.TabIndex = 12;
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(79, 7);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(190, 14);
            this.progressBar2.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar2.TabIndex = 2;
            // 
            // labelProgessConvert
            // 
            this.labelProgessConvert.AutoSize = true;
            this.labelProgessConvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProgessConvert.Location = new System.Drawing.Point(5, 6);
            this.labelProgessConvert.Name = "labelProgessConvert";
            this.labelProgessConvert.Size = new System.Drawing.Size(65, 15);
            this.labelProgessConvert.TabIndex = 0;
            this.labelProgessConvert.Text = "Progress...";
            // 
            // AcroPDFView
            // 
            this.AcroPDFView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AcroPDFView.Enabled = true;
            this.AcroPDFView.Location = new System.Drawing.Point(351, 662);
            this.AcroPDFView.Name = "AcroPDFView";
            this.AcroPDFView.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("AcroPDFView.OcxState")));
            this.AcroPDFView.Size = new System.Drawing.Size(192, 192);
            this.AcroPDFView.TabIndex = 5;
            this.AcroPDFView.Visible = false;
            // 
            // panelDowloadProgress
            // 
            this.panelDowloadProgress.BackColor = System.Drawing.SystemColors.Control;
            this.panelDowloadProgress.Controls.Add(this.progressBar3);
            this.panelDowloadProgress.Controls.Add(this.labelProgressDowload);
            this.panelDowloadProgress.Location = new System.Drawing.Point(-1, 0);
            this.panelDowloadProgress.Name = "panelDowloadProgress";
            this.panelDowloadProgress.Size = new System.Drawing.Size(347, 28);
            this.panelDowloadProgress.TabIndex = 13;
            // 
            // progressBar3
            // 
            this.progressBar3.Location = new System.Drawing.Point(79, 7);
            this.progressBar3.Name = "progressBar3";
            this.progressBar3.Size = new System.Drawing.Size(190, 14);
            this.progressBar3.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar3.TabIndex = 2;
            // 
            // labelProgressDowload
            // 
            this.labelProgressDowload.AutoSize = true;
            this.labelProgressDowload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProgressDowload.Location = new System.Drawing.Point(5, 6);
            this.labelProgressDowload.Name = "labelProgressDowload";
            this.labelProgressDowload.Size = new System.Drawing.Size(65, 15);
            this.labelProgressDowload.TabIndex = 0;
            this.labelProgressDowload.Text = "Progress...";
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(984, 694);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.mainMenu);
            this.Controls.Add(this.panelProgressConvert);
            this.Controls.Add(this.panelImagenView);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panelProgress);
            this.Controls.Add(this.AcroPDFView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(550, 380);
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ObtaLorTool";
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.SizeChanged += new System.EventHandler(this.mainForm_SizeChanged);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.contextMenuStripScannerProcess.ResumeLayout(false);
            this.panelAddToPdf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStep2)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelOptionView.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelProgress.ResumeLayout(false);
            this.panelProgress.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.contextMenuStripTreeViewScan.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelImagenView.ResumeLayout(false);
            this.panelProgressConvert.ResumeLayout(false);
            this.panelProgressConvert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AcroPDFView)).EndInit();
            this.panelDowloadProgress.ResumeLayout(false);
            this.panelDowloadProgress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button buttonLoadServer;
        private System.Windows.Forms.Button buttonConvertToPdf;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem preferenciasDelEscanerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem configurationScanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationHostMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolTip toolTipMainForm;
        private System.Windows.Forms.Panel panelOptionView;
        private System.Windows.Forms.Button buttonRotateRight;
        private System.Windows.Forms.Button buttonFit;
        private System.Windows.Forms.Button buttonRotateLeft;
        private System.Windows.Forms.Button buttonZoomOut;
        private System.Windows.Forms.Button buttonZoomIn;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTreeViewScan;
        private System.Windows.Forms.ToolStripMenuItem toolStripModify;
        private System.Windows.Forms.ToolStripMenuItem toolStripDelete;
        private System.Windows.Forms.Label labelNORMETORPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private MultiSelectTreeview treeView1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Panel panelImagenView;
        private AxAcroPDFLib.AxAcroPDF AcroPDFView;
        private System.Windows.Forms.Button buttonDeletePage;
        private System.Windows.Forms.Button buttonAddPage;
        private System.Windows.Forms.Label labelPDFSelect;
        private System.Windows.Forms.Button buttonStep3;
        private System.Windows.Forms.Button buttonStep2;
        private System.Windows.Forms.Button buttonStep1;
        private System.Windows.Forms.Panel panelAddToPdf;
        private System.Windows.Forms.PictureBox pictureBoxStep2;
        private System.Windows.Forms.PictureBox pictureBoxStep3;
        private System.Windows.Forms.ToolStripMenuItem ayudaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem acercaDeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compresionGrupo4ToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorkerConvertPdf;
        private System.Windows.Forms.Panel panelProgressConvert;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label labelProgessConvert;
        private SplitButton splitButtonScan;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripScannerProcess;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanToImg;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanAllToPdf;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanSeparateToPdf;
        private System.Windows.Forms.Label labelPathOriginal;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.Panel panelDowloadProgress;
        private System.Windows.Forms.ProgressBar progressBar3;
        private System.Windows.Forms.Label labelProgressDowload;
    }
}
