namespace com.quasato.gui.form
{
	partial class MainForm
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.configurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.folderSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shutdownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.onlineDocMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openLogFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationMenuItem,
            this.folderSettingsMenuItem,
            this.showHideMenuItem,
            this.shutdownMenuItem,
            this.toolStripSeparator1,
            this.helpMenuItem});
			this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(217, 120);
			// 
			// configurationMenuItem
			// 
			this.configurationMenuItem.Image = global::TorlaRia.Properties.Resources.config;
			this.configurationMenuItem.Name = "configurationMenuItem";
            this.configurationMenuItem.Size = new System.Drawing.Size(216, 22);
			this.configurationMenuItem.Text = "Server configuration";
			this.configurationMenuItem.Click += new System.EventHandler(this.configurationMenuItem_Click);
			// 
			// folderSettingsMenuItem
			// 
			this.folderSettingsMenuItem.Image = global::TorlaRia.Properties.Resources.folder_sync;
			this.folderSettingsMenuItem.Name = "folderSettingsMenuItem";
            this.folderSettingsMenuItem.Size = new System.Drawing.Size(216, 22);
			this.folderSettingsMenuItem.Text = "Folder settings...";
			this.folderSettingsMenuItem.Click += new System.EventHandler(this.folderSettingsMenuItem_Click);
			// 
			// showHideMenuItem
			// 
			this.showHideMenuItem.Name = "showHideMenuItem";
            this.showHideMenuItem.Size = new System.Drawing.Size(216, 22);
			this.showHideMenuItem.Text = "Show/Hide TorlaRia";
			this.showHideMenuItem.Click += new System.EventHandler(this.showHideMenuItem_Click_1);
			// 
			// shutdownMenuItem
			// 
			this.shutdownMenuItem.Name = "shutdownMenuItem";
            this.shutdownMenuItem.Size = new System.Drawing.Size(216, 22);
			this.shutdownMenuItem.Text = "Shutdown TorlaRia";
			this.shutdownMenuItem.Click += new System.EventHandler(this.shutdownMenuItem_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(213, 6);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutMenuItem,
            this.onlineDocMenuItem,
            this.openLogFileMenuItem});
			this.helpMenuItem.Image = global::TorlaRia.Properties.Resources.help;
			this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(216, 22);
			this.helpMenuItem.Text = "Help";
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Image = global::TorlaRia.Properties.Resources.information;
			this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(194, 22);
			this.aboutMenuItem.Text = "About...";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// onlineDocMenuItem
			// 
			this.onlineDocMenuItem.Image = global::TorlaRia.Properties.Resources.documentation;
			this.onlineDocMenuItem.Name = "onlineDocMenuItem";
            this.onlineDocMenuItem.Size = new System.Drawing.Size(194, 22);
			this.onlineDocMenuItem.Text = "Online documentation";
			this.onlineDocMenuItem.Click += new System.EventHandler(this.onlineDocMenuItem_Click);
			// 
			// openLogFileMenuItem
			// 
			this.openLogFileMenuItem.Image = global::TorlaRia.Properties.Resources.log_file;
			this.openLogFileMenuItem.Name = "openLogFileMenuItem";
            this.openLogFileMenuItem.Size = new System.Drawing.Size(194, 22);
			this.openLogFileMenuItem.Text = "Open log file";
			this.openLogFileMenuItem.Click += new System.EventHandler(this.openLogFileMenuItem_Click);
			// 
			// notifyIcon
			// 
			this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "TorlaRia";
			this.notifyIcon.Visible = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(12, 31);
			this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(282, 88);
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// MainForm
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 131);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(325, 170);
            this.MinimumSize = new System.Drawing.Size(325, 170);
			this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TorlaRia CE";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing_1);
			this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem showHideMenuItem;
		private System.Windows.Forms.ToolStripMenuItem shutdownMenuItem;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ToolStripMenuItem folderSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationMenuItem;
		private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlineDocMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openLogFileMenuItem;
	}
}
