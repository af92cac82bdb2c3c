/*
 * Shows a message, a progress bar and a Cancel button in a topmost box; callers set Message and
 * ProgressValue and subscribe to Canceled.
 */
using System;
using System.Windows.Forms;

namespace com.quasato.gui.form {
    public partial class AlertForm : Form {

        public string Message {
            set { labelMessage.Text = value; }
        }

        public int ProgressValue {
            // The designer keeps the bar's default range, so values outside 0 to 100 make
            // ProgressBar throw.
            set { progressBar1.Value = value; }
        }

        public AlertForm() {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> Canceled;

        private void buttonCancel_Click(object sender, EventArgs e) {
            EventHandler<EventArgs> handler = Canceled;
            if (handler != null)
                handler(this, e);
        }
    }
}
