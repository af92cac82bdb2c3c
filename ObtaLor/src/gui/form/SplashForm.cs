/*
 * Shows the logo in a borderless window that is centered and kept off the taskbar. Load starts a
 * Windows Forms timer, and its first tick closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui.form {
	/// <summary>
	/// Start-up screen with the logo. It closes itself after two seconds.
	/// </summary>
	public class SplashForm : Form {
		private System.ComponentModel.IContainer components = null;
		private PictureBox pictureBoxLogo;
		private Timer timerClose;
		public SplashForm() {
			this.InitializeComponent();
		}
		private void SplashForm_Load(object sender, EventArgs e) {
			this.timerClose.Start();
		}
		private void timerClose_Tick(object sender, EventArgs e) {
			// Stopping the timer first means no later tick can reach Close on a form that is
			// already closing.
			this.timerClose.Stop();
			this.Close();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.pictureBoxLogo = new PictureBox();
			this.timerClose = new Timer(this.components);
			this.SuspendLayout();
			this.pictureBoxLogo.BackgroundImage = ObtaLor.Properties.Resources.logo;
			this.pictureBoxLogo.BackgroundImageLayout = ImageLayout.Zoom;
			this.pictureBoxLogo.Dock = DockStyle.Fill;
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.timerClose.Interval = 2000;
			this.timerClose.Tick += new EventHandler(this.timerClose_Tick);
			this.BackColor = Color.White;
			this.ClientSize = new Size(400, 250);
			this.Controls.Add(this.pictureBoxLogo);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Load += new EventHandler(this.SplashForm_Load);
			this.ResumeLayout(false);
		}
	}
}
