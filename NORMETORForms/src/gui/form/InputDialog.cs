using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    /// <summary>
    /// Modal prompt for one line of text.
    /// </summary>
    public static class InputDialog
    {
        /// <summary>
        /// Returns the text entered (possibly empty) when accepted, null when cancelled.
        /// </summary>
        public static string show(string title, string prompt, string okText, string cancelText, string defaultValue)
        {
            using (Form form = new Form())
            {
                Label label = new Label();
                label.Text = prompt;
                label.Location = new Point(12, 12);
                label.Size = new Size(300, 20);

                TextBox textBox = new TextBox();
                textBox.Text = defaultValue ?? string.Empty;
                textBox.Location = new Point(12, 36);
                textBox.Size = new Size(300, 20);

                Button buttonOk = new Button();
                buttonOk.Text = okText;
                buttonOk.DialogResult = DialogResult.OK;
                buttonOk.Location = new Point(156, 68);

                Button buttonCancel = new Button();
                buttonCancel.Text = cancelText;
                buttonCancel.DialogResult = DialogResult.Cancel;
                buttonCancel.Location = new Point(237, 68);

                form.Text = title;
                form.ClientSize = new Size(324, 103);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;
                form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });

                return form.ShowDialog() == DialogResult.OK ? textBox.Text : null;
            }
        }
    }
}
