using com.quasato.sdk4csharp.impl;
using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui.control
{
    /// <summary>
    /// Text field for the property named Name of the property group groupName. Suggestions from
    /// the server through normetorWebservice are not offered yet; the value is the text typed.
    /// </summary>
    public class SuggestBoxControl : UserControl
    {
        private TextBox textBox = new TextBox();

        public string groupName { get; set; }
        public NORMETORWebservices normetorWebservice { get; set; }

        public SuggestBoxControl()
        {
            textBox.Dock = DockStyle.Fill;
            Size = new Size(200, 20);
            Controls.Add(textBox);
        }

        public string getValue()
        {
            return textBox.Text;
        }

        public void setValue(string value)
        {
            textBox.Text = value;
        }
    }
}
