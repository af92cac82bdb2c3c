using System.Drawing;
using System.Windows.Forms;

namespace NORMETORForms.com.quasato.gui.control
{
    /// <summary>
    /// A node of a relation group shown as a chip: its icon, its name and a delete button. The
    /// group id and node uuid are kept for the delete button's handler.
    /// </summary>
    public class RelationNodeControl : UserControl
    {
        public PictureBox pictureBox = new PictureBox();
        public Label label = new Label();
        public Button button = new Button();

        public long GroupId { get; set; }

        public string Uuid { get; set; }

        public RelationNodeControl()
        {
            pictureBox.Size = new Size(16, 16);
            pictureBox.Location = new Point(2, 2);
            label.AutoSize = true;
            label.Location = new Point(20, 3);
            button.Size = new Size(16, 16);
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Dock = DockStyle.Right;
            AutoSize = true;
            Height = 20;
            Controls.AddRange(new Control[] { pictureBox, label, button });
        }
    }
}
