using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.form;
using com.quasato.util;

namespace CyvaLia.util
{
    /// <summary>
    /// MetadatasPaint as the task pane calls it: the panel controls it paints, filled with their
    /// stored values, each registered under its group name; their rules are checked by
    /// validateRequiredControls and isValid.
    /// </summary>
    public class PaintControls : MetadatasPaint
    {
        /// <summary>
        /// The dictionary translates the rule messages.
        /// </summary>
        public PaintControls(DictionaryHelper dictionary)
        {
            // For the server rules ("plugin" validators) and the suggest boxes.
            normetorWebservice = AddinModule.normetorWebservice;
            language = dictionary;
        }

        /// <summary>Control → group name of every painted field.</summary>
        public Dictionary<Control, string> controlList
        {
            get { return panelControlList; }
        }

        /// <summary>The fields that carry rules, with their rules.</summary>
        public Dictionary<Control, List<Validator>> requiredControls
        {
            get { return validationControls; }
        }

        /// <summary>
        /// Paints the field, then shows its stored value; a select shows its stored choice once the
        /// pane restores getComboboxOptionSelectList.
        /// </summary>
        public new void paint(FormElementComplex fec, Panel panel, int x, int y, string groupName)
        {
            base.paint(fec, panel, x, y, groupName);
            if (!String.IsNullOrEmpty(fec.value) && fec.objClass != "com.quasato.bean.form.Select")
            {
                setValueControl(fec.name, fec.value);
            }
        }

        public new Dictionary<Control, string> getControlList()
        {
            return panelControlList;
        }

        public Dictionary<Control, string> getComboboxOptionSelectList()
        {
            return comboboxOptionSelect;
        }

        public Dictionary<Control, string> getComboboxMultiOptionSelectList()
        {
            return comboboxMultiOptionSelect;
        }

        /// <summary>
        /// Marks each field that breaks one of its rules; an empty required field is marked with
        /// the given message.
        /// </summary>
        public void validateRequiredControls(string message)
        {
            validateControls();
            foreach (KeyValuePair<Control, List<Validator>> keyPair in validationControls)
            {
                if (errorProvider.GetError(keyPair.Key) == language.getTranslation("form.metadata.validator.required"))
                {
                    errorProvider.SetError(keyPair.Key, message);
                }
            }
        }

        public bool isValid()
        {
            return isValidateControl();
        }
    }
}
