using com.quasato.sdk4csharp.bean.form;
using com.quasato.sdk4csharp.impl;
using com.quasato.util;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui.control
{
    /// <summary>
    /// Text field for the property named Name of the property group groupName. When it is first
    /// shown it asks the server for the property's definition and suggests the values of its
    /// options while the user types; any other text is kept as typed.
    /// </summary>
    public class SuggestBoxControl : UserControl
    {
        private TextBox textBox = new TextBox();

        public string groupName { get; set; }
        public NORMETORWebservices normetorWebservice { get; set; }

        public SuggestBoxControl()
        {
            textBox.Dock = DockStyle.Fill;
            textBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            textBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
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

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (normetorWebservice == null || groupName == null)
            {
                return;
            }
            try
            {
                foreach (FormElement element in normetorWebservice.propertyGroup.getPropertyGroupFormDefinition(groupName))
                {
                    if (element.name == Name)
                    {
                        foreach (Option option in element.options)
                        {
                            textBox.AutoCompleteCustomSource.Add(option.value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error("SuggestBoxControl (suggestions)", ex);
            }
        }
    }
}
