using System;

namespace com.quasato.gui.form {
    partial class MainForm {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.mFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mConfigurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSearchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.mainMenu.SuspendLayout();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            //
            // mainMenu
            //
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFileMenuItem,
            this.mHelpMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(424, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "menuStrip1";
            //
            // mFileMenuItem
            //
            this.mFileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mConfigurationMenuItem,
            this.mSearchMenuItem,
            this.mExitMenuItem});
            this.mFileMenuItem.Name = "mFileMenuItem";
            this.mFileMenuItem.Size = new System.Drawing.Size(60, 20);
            this.mFileMenuItem.Text = "Archivo";
            //
            // mConfigurationMenuItem
            //
            this.mConfigurationMenuItem.Name = "mConfigurationMenuItem";
            this.mConfigurationMenuItem.Size = new System.Drawing.Size(152, 22);
            this.mConfigurationMenuItem.Text = "Configuración";
            this.mConfigurationMenuItem.Click += new System.EventHandler(this.configuraciónToolStripMenuItem_Click);
            //
            // mSearchMenuItem
            //
            this.mSearchMenuItem.Name = "mSearchMenuItem";
            this.mSearchMenuItem.Size = new System.Drawing.Size(152, 22);
            this.mSearchMenuItem.Text = "Search";
            this.mSearchMenuItem.Visible = false;
            this.mSearchMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            //
            //mExitMenuItem
            //
            this.mExitMenuItem.Name = "mExitMenuItem";
            this.mExitMenuItem.Size = new System.Drawing.Size(152, 22);
            this.mExitMenuItem.Text = "Salir";
            this.mExitMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            //
            //mHelpMenuItem
            //
            this.mHelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mAboutMenuItem});
            this.mHelpMenuItem.Name = "mHelpMenuItem";
            this.mHelpMenuItem.Size = new System.Drawing.Size(53, 20);
            this.mHelpMenuItem.Text = "Ayuda";
            //
            // mAboutMenuItem
            //
            this.mAboutMenuItem.Name = "mAboutMenuItem";
            this.mAboutMenuItem.Size = new System.Drawing.Size(300, 22);
            this.mAboutMenuItem.Text = "Acerca de QuasaTo Digital Signature Client";
            this.mAboutMenuItem.Click += new System.EventHandler(this.mAboutMenuItem_Click);
            //
            // statusStrip
            //
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 240);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(424, 22);
            this.statusStrip.TabIndex = 2;
            //
            // statusLabel
            //
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(39, 17);
            this.statusLabel.Text = "Status";
            //
            // dataGridView
            //
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 24);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView.Size = new System.Drawing.Size(424, 216);
            this.dataGridView.TabIndex = 1;
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 262);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 300);
            this.Name = "MainForm";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem mFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mConfigurationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mHelpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mAboutMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ToolStripMenuItem mSearchMenuItem;
    }
}
