/*
 * Builds WinForms input controls at run time from form-element metadata, then reads, writes and
 * validates their values as strings. Each paint call turns one element into a label plus an input
 * placed on a Form or inside a Panel. Form-painted inputs go into a list and panel-painted ones
 * into a dictionary keyed to a group name, and both paths register any validators for the new
 * control. Dependent selects are recorded by name and refilled from SelectedValueChanged handlers
 * on their parent, so a parent has to be painted before its children. validateControls writes
 * ErrorProvider marks that isValidateControl later reads, and clearAllList resets all of this
 * shared state between builds.
 */
using com.quasato.bean;
using com.quasato.gui.control;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.form;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.impl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace com.quasato.util
{
    /// <summary>
    /// Keeps state across calls: every paint call appends to the shared collections below, and the
    /// value, validation and cascade methods work only on what those collections hold at the moment
    /// they run.
    /// </summary>
    public class MetadatasPaint
    {
        /// <summary>
        /// Inputs painted onto a Form by the first paint overload; findControl searches it by Name
        /// to resolve form-level parent selects, and getControlList returns this same list instance
        /// rather than a copy.
        /// </summary>
        private List<Control> controlList;
        /// <summary>
        /// Inputs painted into a Panel, each mapped to the group name passed to that paint call;
        /// getControl and findPanelControl search these keys by Name, so setValueControl(string,
        /// string) and the panel cascade can only reach controls registered here.
        /// </summary>
        public Dictionary<Control, string> panelControlList { get; set; }
        /// <summary>
        /// Filled only by the panel overload for single-choice selects: the control maps to the
        /// value of the first option flagged selected in the metadata, or to an empty string when
        /// none is flagged.
        /// </summary>
        public Dictionary<Control, string> comboboxOptionSelect { get; set; }
        /// <summary>
        /// Filled only by the panel overload for multi-choice selects: the control maps to the
        /// values of all flagged options joined with ';', for example "a;c", or to an empty string.
        /// </summary>
        public Dictionary<Control, string> comboboxMultiOptionSelect { get; set; }

        /// <summary>
        /// Width of the label column and basis for the input offset: inputs go at x + labelLength +
        /// 5, so with the default 65 and x = 10 the input starts at 80.
        /// </summary>
        private int labelLength;
        /// <summary>
        /// One provider is shared by all painted controls; validateControls sets its messages,
        /// isValidateControl reads them back and clearAllList wipes them.
        /// </summary>
        public ErrorProvider errorProvider { get; set; }
        /// <summary>
        /// One entry per dependent single-choice select, holding the parent name, the child name
        /// and the child's full option list; the SelectedValueChanged handlers filter these entries
        /// by the parent's name.
        /// </summary>
        public List<ParentChildControl> parentChildControls;
        /// <summary>
        /// Maps each input to the validator list from its metadata; an entry exists only when that
        /// list was non-null, and validateControls iterates exactly these keys.
        /// </summary>
        public Dictionary<Control, List<Validator>> validationControls;
        /// <summary>
        /// Copied into each SuggestBoxControl painted by the Form overload; the Panel overload
        /// passes its grpName argument instead.
        /// </summary>
        public string groupName { get; set; }
        /// <summary>
        /// Handed to each painted suggest box and used by getMessage for "plugin" validators, so it
        /// has to be set before either of those runs.
        /// </summary>
        public NORMETORWebservices normetorWebservice { get; set; }
        /// <summary>
        /// Supplies the translated validation messages; getMessage calls it whenever a rule fails,
        /// so it must be assigned before validateControls runs.
        /// </summary>
        public DictionaryHelper language { get; set; }

        /// <summary>
        /// Starts with empty collections, a label width of 65 and a fresh ErrorProvider; groupName,
        /// the web-service object and the translation helper are left unset for the caller to
        /// assign.
        /// </summary>
        public MetadatasPaint()
        {
            controlList = new List<Control>();
            panelControlList = new Dictionary<Control, string>();
            comboboxOptionSelect = new Dictionary<Control, string>();
            comboboxMultiOptionSelect = new Dictionary<Control, string>();
            labelLength = 65;
            errorProvider = new ErrorProvider();
            parentChildControls = new List<ParentChildControl>();
            validationControls = new Dictionary<Control, List<Validator>>();
        }

        /// <summary>
        /// Only controls painted after this call use the new width; controls already placed keep
        /// their positions and label sizes.
        /// </summary>
        public void setLableLength(int length)
        {
            labelLength = length;
        }

        /// <summary>
        /// Dispatches on the element's class name and adds a label plus an input to form.Controls,
        /// tracking the input in controlList and, when validators exist, in validationControls. A
        /// class name matching no case adds nothing. Widths and heights go through
        /// getNumberFromString and int.Parse, so a size string holding no digit raises
        /// FormatException.
        /// </summary>
        public void paint(FormElementComplex obj, Form form, int x, int y)
        {
            int tabIntex = 0;
            // The comparison is an exact, case-sensitive match against fully qualified class
            // names.
            switch (obj.objClass.ToString())
            {
                case "com.quasato.bean.form.Input":
                    TextBox txt = new TextBox();
                    Label lb0 = new Label();

                    // "date" gets a DateTimePicker; every other Input type first passes through
                    // the special types below, which leave the switch before any text box is
                    // built.
                    if (!obj.type.Equals("date"))
                    {
                        // A separator type draws a bold, auto-sized label wrapped in underscores,
                        // so label "Address" is shown as "___Address___"; no input is created or
                        // tracked.
                        if (obj.type.Equals("separator"))
                        {
                            lb0.AutoSize = true;
                            lb0.Text = "___" + obj.label + "___";
                            lb0.Location = new Point(x, y);
                            lb0.Margin = new Padding(0, 25, 0, 25);
                            lb0.BackColor = Color.Transparent;
                            lb0.Font = new Font(form.Font, FontStyle.Bold);
                            form.Controls.Add(lb0);
                            break;
                        }
                        else if (obj.type.Equals("iframe"))
                        {
                            // The iframe and suggestBox Input types paint nothing here; break
                            // leaves the whole switch, not just this if-chain.
                            break;
                        }
                        else if (obj.type.Equals("suggestBox"))
                        {
                            break;
                        }
                        else if (obj.type.Equals("txt"))
                        {
                            // A "txt" element is display-only text: the label takes the element's
                            // own width instead of labelLength, and nothing is tracked or
                            // validated.
                            lb0.Text = obj.label;
                            lb0.Location = new Point(x, y);
                            lb0.BackColor = Color.Transparent;
                            lb0.Size = new Size(int.Parse(getNumberFromString(obj.width)), 25);
                            form.Controls.Add(lb0);
                            break;
                        }
                        // Any Input type not named above, including an empty one, becomes a
                        // single-line text box; its label is added further down, after the
                        // if/else.
                        txt.Text = "";
                        // Size strings are reduced to their digits, so "200px" gives a width of
                        // 200.
                        txt.Width = int.Parse(getNumberFromString(obj.width));
                        txt.Height = int.Parse(getNumberFromString(obj.height));
                        txt.Name = obj.name;
                        txt.Location = new Point(x + labelLength + 5, y);
                        txt.TabIndex = tabIntex++;
                        form.Controls.Add(txt);
                        // Registering the box here is what lets findControl, getControlList and
                        // callers of getValueControl reach it later.
                        controlList.Add(txt);

                        // Validators are optional; a null list means the control never appears in
                        // validationControls and is skipped by validateControls.
                        if (obj.validators != null)
                        {
                            validationControls.Add(txt, obj.validators);
                        }
                    }
                    else
                    {
                        //Date                        
                        DateTimePicker datePicker = new DateTimePicker();
                        datePicker.Width = int.Parse(getNumberFromString(obj.width));
                        datePicker.Height = int.Parse(getNumberFromString(obj.height));
                        datePicker.Name = obj.name;
                        datePicker.Location = new Point(x + labelLength + 5, y);
                        // A single-space custom format shows an empty field until a date is
                        // chosen, and Checked = false makes getValueControl report an empty string
                        // for an untouched picker.
                        datePicker.Format = DateTimePickerFormat.Custom;
                        datePicker.CustomFormat = " ";
                        datePicker.Checked = false;
                        // Picking a date switches the picker to the short date format, and
                        // pressing Delete puts it back into the blank, unchecked state.
                        datePicker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
                        datePicker.KeyDown += new KeyEventHandler(dateTimePicker_KeyDown);
                        form.Controls.Add(datePicker);
                        controlList.Add(datePicker);

                        if (obj.validators != null)
                        {
                            validationControls.Add(datePicker, obj.validators);
                        }
                    }

                    // Shared label for the text-box and date paths; it is reached only when none
                    // of the special Input types above has already left the switch.
                    lb0.Text = obj.label;
                    lb0.Location = new Point(x, y);
                    lb0.BackColor = Color.Transparent;
                    lb0.Size = new Size(labelLength, 25);
                    form.Controls.Add(lb0);
                    break;

                // A multi-line text box laid out like the single-line one, with a label of width
                // labelLength to its left.
                case "com.quasato.bean.form.TextArea":
                    TextBox txtArea = new TextBox();
                    Label lb3 = new Label();
                    txtArea.Multiline = true;
                    txtArea.Text = "";
                    txtArea.Width = int.Parse(getNumberFromString(obj.width));
                    txtArea.Height = int.Parse(getNumberFromString(obj.height));
                    txtArea.Name = obj.name;
                    txtArea.Location = new Point(x + labelLength + 5, y);
                    txtArea.TabIndex = tabIntex++;
                    lb3.Text = obj.label;
                    lb3.Location = new Point(x, y);
                    lb3.BackColor = Color.Transparent;
                    lb3.Size = new Size(labelLength, 25);
                    form.Controls.Add(lb3);
                    form.Controls.Add(txtArea);
                    controlList.Add(txtArea);
                    y += 50;

                    if (obj.validators != null)
                    {
                        validationControls.Add(txtArea, obj.validators);
                    }
                    break;
                // The caption is the checkbox's own text with the box drawn on the right, so no
                // separate Label is created and the control sits at x rather than at the input
                // offset.
                case "com.quasato.bean.form.CheckBox":
                    CheckBox chBox = new CheckBox();
                    chBox.Name = obj.name;
                    chBox.Location = new Point(x, y);
                    chBox.Checked = false;
                    chBox.Text = obj.label;
                    chBox.TabIndex = tabIntex++;
                    chBox.CheckAlign = ContentAlignment.MiddleRight;
                    chBox.BackColor = Color.Transparent;
                    chBox.AutoSize = true;
                    chBox.Checked = false;
                    form.Controls.Add(chBox);
                    controlList.Add(chBox);

                    if (obj.validators != null)
                    {
                        validationControls.Add(chBox, obj.validators);
                    }
                    break;
                // Type "simple" builds a single-choice ComboBox; any other type builds a
                // multi-choice CheckComboBox.
                case "com.quasato.bean.form.Select":
                    if (obj.type.Equals("simple"))
                    {
                        ComboBox cb_0 = new ComboBox();
                        Label lb4 = new Label();

                        cb_0.Name = obj.name;

                        //Calcula o tamanho do maior item da lista a partir da String
                        int maxWidth;
                        // Measured with a fixed 8-point font regardless of the form's font; the
                        // using block disposes the font once the width is taken.
                        using (Font font = new Font("Microsoft Sans Serif", 8.0f))
                        {
                            // getMaxLengthToComboBoxOption returns the longest label, and + 5
                            // appends the character '5' to that string; for labels "No" and
                            // "Perhaps" the text measured is "Perhaps5".
                            maxWidth = TextRenderer.MeasureText((getMaxLengthToComboBoxOption(obj.options) + 5), font).Width;
                        }
                        // The wider of the declared width and the measured width wins; on a tie
                        // the measured width is used.
                        if (int.Parse(getNumberFromString(obj.width)) > maxWidth)
                        {
                            cb_0.Width = int.Parse(getNumberFromString(obj.width));
                        }
                        else
                        {
                            cb_0.Width = maxWidth;
                        }

                        cb_0.Height = int.Parse(getNumberFromString(obj.height));
                        cb_0.Location = new Point(x + labelLength + 5, y);
                        cb_0.TabIndex = tabIntex++;

                        List<Option> options = obj.options;
                        List<ComboboxItem> cbItems = new List<ComboboxItem>();

                        // Only an exactly empty parentElement marks an independent select; its
                        // list opens with a blank item ahead of the metadata options.
                        if (obj.parentElement == string.Empty)
                        {
                            ComboboxItem item = new ComboboxItem();
                            item.Text = string.Empty;
                            item.Value = string.Empty;
                            cbItems.Add(item);

                            foreach (Option option in options)
                            {
                                ComboboxItem cbItem = new ComboboxItem();
                                cbItem.Text = option.label;
                                cbItem.Value = option.value;
                                cbItems.Add(cbItem);
                            }

                            // DisplayMember and ValueMember name the ComboboxItem properties, so
                            // the list shows Text while SelectedValue returns Value.
                            cb_0.DataSource = cbItems;
                            cb_0.DisplayMember = "Text";
                            cb_0.ValueMember = "Value";
                        }
                        else
                        {
                            // A dependent select gets no items now; the saved entry lets the
                            // parent's handler fill it once the parent's value changes.
                            ParentChildControl pCControl = new ParentChildControl();
                            pCControl.parentControl = obj.parentElement;
                            pCControl.childControl = obj.name;
                            pCControl.options = obj.options;
                            parentChildControls.Add(pCControl);
                        }

                        // DropDownList lets the user pick only listed entries, with no free-text
                        // typing.
                        cb_0.DropDownStyle = ComboBoxStyle.DropDownList;

                        lb4.Text = obj.label;
                        lb4.Location = new Point(x, y);
                        lb4.BackColor = Color.Transparent;
                        lb4.Size = new Size(labelLength, 25);
                        form.Controls.Add(lb4);
                        form.Controls.Add(cb_0);
                        controlList.Add(cb_0);

                        if (obj.validators != null)
                        {
                            validationControls.Add(cb_0, obj.validators);
                        }

                        if (obj.parentElement != string.Empty)
                        {
                            // The parent is looked up by Name in controlList, so it must have been
                            // painted earlier through this overload; a missing parent makes
                            // findControl return null and the subscription throws
                            // NullReferenceException, and a non-ComboBox parent fails the cast.
                            ComboBox parenttb = (ComboBox)findControl(obj.parentElement);
                            parenttb.SelectedValueChanged += new System.EventHandler(cbbSelectedValueChanged);
                        }
                    }
                    else
                    {
                        // The multi-choice box is filled straight through Items, with no leading
                        // blank item and no parent/child handling.
                        CheckComboBox cb_01 = new CheckComboBox();
                        Label lb5 = new Label();

                        cb_01.Name = obj.name;

                        cb_01.Width = int.Parse(getNumberFromString(obj.width));
                        cb_01.Height = int.Parse(getNumberFromString(obj.height));
                        cb_01.Location = new Point(x + labelLength + 5, y);
                        cb_01.TabIndex = tabIntex++;

                        List<Option> options = obj.options;
                        List<ComboboxItem> cbItems = new List<ComboboxItem>();
                        foreach (Option option in options)
                        {
                            ComboboxItem cbItem = new ComboboxItem();
                            cbItem.Text = option.label;
                            cbItem.Value = option.value;
                            cb_01.Items.Add(cbItem);
                        }

                        // The separator, display and value members are set on the box after its
                        // items have been added.
                        cb_01.MaxDropDownItems = 5;
                        cb_01.DisplayMember = "Text";
                        cb_01.ValueSeparator = ", ";
                        cb_01.ValueMember = "Value";

                        lb5.Text = obj.label;
                        lb5.Location = new Point(x, y);
                        lb5.BackColor = Color.Transparent;
                        lb5.Size = new Size(labelLength, 25);

                        form.Controls.Add(lb5);
                        form.Controls.Add(cb_01);
                        controlList.Add(cb_01);

                        if (obj.validators != null)
                        {
                            validationControls.Add(cb_01, obj.validators);
                        }
                    }

                    break;
                // Same bold, underscore-wrapped label as the Input "separator" type, reached
                // through its own class name.
                case "com.quasato.bean.form.Separator":
                    Label lb1 = new Label();
                    lb1.AutoSize = true;
                    lb1.Text = "___" + obj.label + "___";
                    lb1.Location = new Point(x, y);
                    lb1.Margin = new Padding(0, 25, 0, 25);
                    lb1.BackColor = Color.Transparent;
                    lb1.Font = new Font(form.Font, FontStyle.Bold);
                    form.Controls.Add(lb1);
                    break;
                // A bold, auto-sized label with no underscores and no input.
                case "com.quasato.bean.form.Text":
                    Label lb2 = new Label();
                    lb2.AutoSize = true;
                    lb2.Text = obj.label;
                    lb2.Location = new Point(x, y);
                    lb2.Margin = new Padding(0, 25, 0, 25);
                    lb2.BackColor = Color.Transparent;
                    lb2.Font = new Font(form.Font, FontStyle.Bold);
                    form.Controls.Add(lb2);
                    break;
                // The suggest box sits 7 pixels above the label's y and is tracked and validated
                // like any other input.
                case "com.quasato.bean.form.SuggestBox":

                    SuggestBoxControl suggestBox = new SuggestBoxControl();
                    Label lb6 = new Label();

                    suggestBox.Name = obj.name;
                    suggestBox.Location = new Point(x + labelLength + 5, y - 7);
                    suggestBox.TabIndex = tabIntex++;
                    // The Form overload hands the box the groupName field value together with the
                    // shared web-service object.
                    suggestBox.groupName = groupName;
                    suggestBox.normetorWebservice = normetorWebservice;

                    lb6.Text = obj.label;
                    lb6.Location = new Point(x, y);
                    lb6.BackColor = Color.Transparent;
                    lb6.Size = new Size(labelLength, 25);
                    form.Controls.Add(lb6);
                    form.Controls.Add(suggestBox);

                    controlList.Add(suggestBox);

                    if (obj.validators != null)
                    {
                        validationControls.Add(suggestBox, obj.validators);
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors the Form overload but paints into a Panel: inputs are registered in
        /// panelControlList under grpName, selects also record their preselected values, dependent
        /// selects look up their parent among panel controls, and suggest boxes receive grpName.
        /// </summary>
        public void paint(FormElementComplex obj, Panel panel, int x, int y, string grpName)
        {
            int tabIntex = 0;
            switch (obj.objClass.ToString())
            {
                case "com.quasato.bean.form.Input":
                    TextBox txt = new TextBox();
                    Label lb0 = new Label();

                    if (!obj.type.Equals("date"))
                    {
                        if (obj.type.Equals("separator"))
                        {
                            lb0.AutoSize = true;
                            lb0.Text = "___" + obj.label + "___";
                            lb0.Location = new Point(x, y);
                            lb0.Margin = new Padding(0, 25, 0, 25);
                            lb0.BackColor = Color.Transparent;
                            // Bold font derived from the panel's font here, where the Form
                            // overload uses the form's font.
                            lb0.Font = new Font(panel.Font, FontStyle.Bold);
                            panel.Controls.Add(lb0);
                            break;
                        }
                        else if (obj.type.Equals("iframe"))
                        {
                            break;
                        }
                        else if (obj.type.Equals("suggestBox"))
                        {
                            break;
                        }
                        else if (obj.type.Equals("txt"))
                        {
                            lb0.Text = obj.label;
                            lb0.Location = new Point(x, y);
                            lb0.BackColor = Color.Transparent;
                            lb0.Size = new Size(int.Parse(getNumberFromString(obj.width)), 25);
                            panel.Controls.Add(lb0);
                            break;
                        }
                        txt.Text = "";
                        txt.Width = int.Parse(getNumberFromString(obj.width));
                        txt.Height = int.Parse(getNumberFromString(obj.height));
                        txt.Name = obj.name;
                        txt.Location = new Point(x + labelLength + 5, y);
                        txt.TabIndex = tabIntex++;
                        panel.Controls.Add(txt);
                        // Registered under the caller's group name rather than in controlList, so
                        // getControlList never returns panel inputs.
                        panelControlList.Add(txt, grpName);

                        if (obj.validators != null)
                        {
                            validationControls.Add(txt, obj.validators);
                        }
                    }
                    else
                    {
                        //Date                        
                        DateTimePicker datePicker = new DateTimePicker();
                        datePicker.Width = int.Parse(getNumberFromString(obj.width));
                        datePicker.Height = int.Parse(getNumberFromString(obj.height));
                        datePicker.Name = obj.name;
                        datePicker.Location = new Point(x + labelLength + 5, y);
                        datePicker.Format = DateTimePickerFormat.Custom;
                        datePicker.CustomFormat = " ";
                        datePicker.Checked = false;
                        datePicker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
                        datePicker.KeyDown += new KeyEventHandler(dateTimePicker_KeyDown);

                        panel.Controls.Add(datePicker);
                        // Panel date pickers use the same blank-until-chosen setup and handlers as
                        // the Form overload.
                        panelControlList.Add(datePicker, grpName);

                        if (obj.validators != null)
                        {
                            validationControls.Add(datePicker, obj.validators);
                        }
                    }

                    lb0.Text = obj.label;
                    lb0.Location = new Point(x, y);
                    lb0.BackColor = Color.Transparent;
                    lb0.Size = new Size(labelLength, 25);
                    panel.Controls.Add(lb0);
                    break;

                case "com.quasato.bean.form.TextArea":
                    TextBox txtArea = new TextBox();
                    Label lb3 = new Label();
                    txtArea.Multiline = true;
                    txtArea.Text = "";
                    txtArea.Width = int.Parse(getNumberFromString(obj.width));
                    txtArea.Height = int.Parse(getNumberFromString(obj.height));
                    txtArea.Name = obj.name;
                    txtArea.Location = new Point(x + labelLength + 5, y);
                    txtArea.TabIndex = tabIntex++;
                    lb3.Text = obj.label;
                    lb3.Location = new Point(x, y);
                    lb3.BackColor = Color.Transparent;
                    lb3.Size = new Size(labelLength, 25);
                    panel.Controls.Add(lb3);
                    panel.Controls.Add(txtArea);
                    // Panel text areas are tracked in panelControlList under grpName.
                    panelControlList.Add(txtArea, grpName);
                    y += 50;

                    if (obj.validators != null)
                    {
                        validationControls.Add(txtArea, obj.validators);
                    }
                    break;
                case "com.quasato.bean.form.CheckBox":

                    CheckBox chBox = new CheckBox();
                    chBox.Name = obj.name;
                    chBox.Location = new Point(x, y);
                    chBox.Checked = false;
                    chBox.Text = obj.label;
                    chBox.TabIndex = tabIntex++;
                    chBox.CheckAlign = ContentAlignment.MiddleRight;
                    chBox.BackColor = Color.Transparent;
                    chBox.AutoSize = true;
                    chBox.Checked = false;
                    panel.Controls.Add(chBox);
                    // Panel checkboxes are tracked in panelControlList under grpName.
                    panelControlList.Add(chBox, grpName);

                    if (obj.validators != null)
                    {
                        validationControls.Add(chBox, obj.validators);
                    }
                    break;
                case "com.quasato.bean.form.Select":

                    if (obj.type.Equals("simple"))
                    {
                        ComboBox cb_0 = new ComboBox();
                        Label lb4 = new Label();

                        cb_0.Name = obj.name;

                        //Calcula o tamanho do maior item da lista a partir da String
                        int maxWidth;
                        using (Font font = new Font("Microsoft Sans Serif", 8.0f))
                        {
                            // Same width rule as the Form overload: the longest label with '5'
                            // appended, measured in 8-point Microsoft Sans Serif.
                            maxWidth = TextRenderer.MeasureText((getMaxLengthToComboBoxOption(obj.options) + 5), font).Width;
                        }
                        if (int.Parse(getNumberFromString(obj.width)) > maxWidth)
                        {
                            cb_0.Width = int.Parse(getNumberFromString(obj.width));
                        }
                        else
                        {
                            cb_0.Width = maxWidth;
                        }

                        cb_0.Height = int.Parse(getNumberFromString(obj.height));
                        cb_0.Location = new Point(x + labelLength + 5, y);
                        cb_0.TabIndex = tabIntex++;

                        List<Option> options = obj.options;
                        List<ComboboxItem> cbItems = new List<ComboboxItem>();

                        // An independent panel select gets the blank first item and the bound
                        // option list; a dependent one is filled later by
                        // panelcbbSelectedValueChanged.
                        if (obj.parentElement == string.Empty)
                        {
                            ComboboxItem item = new ComboboxItem();
                            item.Text = string.Empty;
                            item.Value = string.Empty;
                            cbItems.Add(item);

                            foreach (Option option in options)
                            {
                                ComboboxItem cbItem = new ComboboxItem();
                                cbItem.Text = option.label;
                                cbItem.Value = option.value;
                                cbItems.Add(cbItem);
                            }

                            cb_0.DataSource = cbItems;
                            cb_0.DisplayMember = "Text";
                            cb_0.ValueMember = "Value";
                        }
                        else
                        {
                            ParentChildControl pCControl = new ParentChildControl();
                            pCControl.parentControl = obj.parentElement;
                            pCControl.childControl = obj.name;
                            pCControl.options = obj.options;
                            parentChildControls.Add(pCControl);
                        }


                        cb_0.DropDownStyle = ComboBoxStyle.DropDownList;

                        lb4.Text = obj.label;
                        lb4.Location = new Point(x, y);
                        lb4.BackColor = Color.Transparent;
                        lb4.Size = new Size(labelLength, 25);
                        panel.Controls.Add(lb4);
                        panel.Controls.Add(cb_0);
                        panelControlList.Add(cb_0, grpName);
                        // Records the option flagged selected in the metadata, for example "B"
                        // when that option carries the flag, or an empty string; this is stored
                        // only, not applied to the combo here.
                        comboboxOptionSelect.Add(cb_0, getValueSelect(obj.options));

                        if (obj.validators != null)
                        {
                            validationControls.Add(cb_0, obj.validators);
                        }

                        if (obj.parentElement != string.Empty)
                        {
                            // The parent must already be registered in panelControlList, under any
                            // group, or the lookup returns null and the subscription throws.
                            ComboBox parenttb = (ComboBox)findPanelControl(obj.parentElement);
                            parenttb.SelectedValueChanged += new System.EventHandler(panelcbbSelectedValueChanged);
                        }
                    }
                    else
                    {
                        CheckComboBox cb_01 = new CheckComboBox();
                        Label lb5 = new Label();

                        cb_01.Name = obj.name;

                        // The multi-choice box takes the declared width as is; only the
                        // single-choice path widens to fit its longest label.
                        cb_01.Width = int.Parse(getNumberFromString(obj.width));

                        cb_01.Height = int.Parse(getNumberFromString(obj.height));
                        cb_01.Location = new Point(x + labelLength + 5, y);
                        cb_01.TabIndex = tabIntex++;

                        List<Option> options = obj.options;
                        List<ComboboxItem> cbItems = new List<ComboboxItem>();
                        foreach (Option option in options)
                        {
                            ComboboxItem cbItem = new ComboboxItem();
                            cbItem.Text = option.label;
                            cbItem.Value = option.value;
                            cb_01.Items.Add(cbItem);
                        }

                        cb_01.MaxDropDownItems = 5;
                        cb_01.DisplayMember = "Text";
                        cb_01.ValueSeparator = ", ";
                        cb_01.ValueMember = "Value";

                        lb5.Text = obj.label;
                        lb5.Location = new Point(x, y);
                        lb5.BackColor = Color.Transparent;
                        lb5.Size = new Size(labelLength, 25);

                        panel.Controls.Add(lb5);
                        panel.Controls.Add(cb_01);
                        panelControlList.Add(cb_01, grpName);
                        // Records every flagged option value, for example "a;c", as the
                        // multi-select's initial choice.
                        comboboxMultiOptionSelect.Add(cb_01, getMultiValueSelect(obj.options));

                        if (obj.validators != null)
                        {
                            validationControls.Add(cb_01, obj.validators);
                        }
                    }

                    break;
                case "com.quasato.bean.form.Separator":
                    Label lb1 = new Label();
                    lb1.AutoSize = true;
                    lb1.Text = "___" + obj.label + "___";
                    lb1.Location = new Point(x, y);
                    lb1.Margin = new Padding(0, 25, 0, 25);
                    lb1.BackColor = Color.Transparent;
                    lb1.Font = new Font(panel.Font, FontStyle.Bold);
                    panel.Controls.Add(lb1);
                    break;
                case "com.quasato.bean.form.Text":
                    Label lb2 = new Label();
                    lb2.AutoSize = true;
                    lb2.Text = obj.label;
                    lb2.Location = new Point(x, y);
                    lb2.Margin = new Padding(0, 25, 0, 25);
                    lb2.BackColor = Color.Transparent;
                    lb2.Font = new Font(panel.Font, FontStyle.Bold);
                    panel.Controls.Add(lb2);
                    break;
                // Panel suggest boxes receive grpName as their group name instead of the groupName
                // field.
                case "com.quasato.bean.form.SuggestBox":

                    SuggestBoxControl suggestBox = new SuggestBoxControl();
                    Label lb6 = new Label();

                    suggestBox.Name = obj.name;
                    suggestBox.Location = new Point(x + labelLength + 5, y - 7);
                    suggestBox.TabIndex = tabIntex++;
                    suggestBox.groupName = grpName;
                    suggestBox.normetorWebservice = normetorWebservice;

                    lb6.Text = obj.label;
                    lb6.Location = new Point(x, y);
                    lb6.BackColor = Color.Transparent;
                    lb6.Size = new Size(labelLength, 25);
                    panel.Controls.Add(lb6);
                    panel.Controls.Add(suggestBox);

                    panelControlList.Add(suggestBox, grpName);

                    if (obj.validators != null)
                    {
                        validationControls.Add(suggestBox, obj.validators);
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps only the digit characters, in order, and drops everything else: "120px" gives
        /// "120", "12.5" gives "125", and "auto" gives an empty string that int.Parse then rejects.
        /// A null argument throws on ToCharArray.
        /// </summary>
        private string getNumberFromString(string texto)
        {
            char[] arrChar = texto.ToCharArray();
            string number = "";
            foreach (char carac in arrChar)
            {
                if (Char.IsDigit(carac))
                {
                    number = number + carac;
                }
            }
            return number;
        }


        /**
        * 
        * @return
        */
        public List<Control> getControlList()
        {
            return controlList;
        }

        /// <summary>
        /// Encodes a control's value as a string that setValueControl(string, string) can read
        /// back. Type tests run in order and the first match decides the format; an unrecognised
        /// control gives an empty string.
        /// </summary>
        public string getValueControl(Control control)
        {
            if (control is TextBox)
            {
                return control.Text;
            }
            else if (control is DateTimePicker)
            {
                DateTimePicker picker = (DateTimePicker)control;
                if (picker.Checked)
                    return picker.Value.ToString("yyyyMMddHHmmss");
                else
                    return string.Empty;
            }
            else if (control is ComboBox)
            {
                // CheckComboBox is tested inside the ComboBox branch so that it gets the
                // multi-value format instead of the single-value one.
                if (control is CheckComboBox)
                {
                    CheckComboBox cBox = (CheckComboBox)control;
                    string checkedStuff = string.Empty;
                    foreach (ComboboxItem i in cBox.CheckedItems)
                    {
                        // Values are joined with commas in brackets, so checked "a" and "b" become
                        // "[a,b]" and nothing checked gives "[]".
                        checkedStuff += i.Value + ",";
                    }
                    return "[" + checkedStuff.TrimEnd(',') + "]";
                }
                else
                {
                    ComboBox cBox = (ComboBox)control;
                    // A selection is wrapped as ["value"], for example ["7"]; no selection gives
                    // "[]".
                    if(cBox.SelectedValue!=null)
                        return "[\"" + cBox.SelectedValue.ToString() + "\"]";
                    else
                        return "[" + string.Empty + "]";
                }
            }
            else if (control is RadioButton)
            {
                RadioButton radio = (RadioButton)control;
                // Boolean.ToString yields "True" or "False", which Boolean.Parse in
                // setValueControl accepts back.
                return radio.Checked.ToString();
            }
            else if (control is CheckBox)
            {
                CheckBox chkBox = (CheckBox)control;
                return chkBox.Checked.ToString();
            }
            else if (control is SuggestBoxControl)
            {
                SuggestBoxControl suggestBox = (SuggestBoxControl)control;
                return suggestBox.getValue();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the widest item text in the combo's own font, or 0 for a combo with no items.
        /// </summary>
        private int DropDownWidth(ComboBox myCombo)
        {
            int maxWidth = 0, temp = 0;
            foreach (var obj in myCombo.Items)
            {
                temp = TextRenderer.MeasureText(obj.ToString(), myCombo.Font).Width;
                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }
            }
            return maxWidth;
        }

        /// <summary>
        /// Returns the longest label; the strict &gt; keeps the first of several equally long
        /// labels, and an empty list or all-empty labels give an empty string.
        /// </summary>
        public string getMaxLengthToLabel(List<FormElement> fElements)
        {
            int tamanho = 0;
            string aux = string.Empty;
            foreach (FormElement fEle in fElements)
            {
                if (fEle.label.Length > tamanho)
                {
                    tamanho = fEle.label.Length;
                    aux = fEle.label;
                }
            }

            return aux;
        }


        /// <summary>
        /// Switching to Short makes the chosen date visible; the blank custom format is left in
        /// place and stays unused until Delete is pressed.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker picker = (DateTimePicker)sender;
            picker.Format = DateTimePickerFormat.Short;
        }

        /// <summary>
        /// Delete restores the single-space format and clears Checked, so getValueControl reports
        /// an empty value again.
        /// </summary>
        private void dateTimePicker_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DateTimePicker picker = (DateTimePicker)sender;
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = " ";
                picker.Checked = false;
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<Control, string> getPanelControlList()
        {
            return panelControlList;
        }

        /// <summary>
        /// Empties every tracking collection and clears all ErrorProvider marks; controls already
        /// added to forms or panels stay there with their event handlers, but lookups, value access
        /// and validation no longer see them.
        /// </summary>
        public void clearAllList()
        {
            controlList.Clear();
            panelControlList.Clear();
            comboboxOptionSelect.Clear();
            comboboxMultiOptionSelect.Clear();
            errorProvider.Clear();
            parentChildControls.Clear();
            validationControls.Clear();
        }


        /// <summary>
        /// The first option flagged selected wins; later flagged options are ignored and no flag
        /// gives an empty string.
        /// </summary>
        private string getValueSelect(List<Option> options)
        {
            string select = string.Empty;
            foreach (Option option in options)
            {
                if(option.selected)
                {
                    select = option.value;
                    break;
                }
            }
            
            return select;
        }

        /// <summary>
        /// Every flagged value is appended with ';' and the trailing one is trimmed, so flags on
        /// "a" and "c" give "a;c".
        /// </summary>
        private string getMultiValueSelect(List<Option> options)
        {
            string select = string.Empty;
            foreach (Option option in options)
            {
                if (option.selected)
                {
                    select = select + option.value + ";";
                }
            }

            return select.TrimEnd(';');
        }

        /// <summary>
        /// Resolves the name only among panel-painted controls; a name that matches none leaves
        /// everything unchanged. Expects values in the format produced by getValueControl.
        /// </summary>
        public void setValueControl(String propName, String value)
        {
            Control control = getControl(propName);
            if (control != null)
            {
                if (control is TextBox)
                {
                    TextBox txt = (TextBox)control;
                    control.Text = value;
                }
                else if (control is DateTimePicker)
                {
                    // An empty or null value leaves the picker as it is; otherwise Checked is set
                    // first so getValueControl reports the parsed date.
                    if (value != null && !value.Equals(string.Empty))
                    {
                        DateTimePicker picker = (DateTimePicker)control;
                        picker.Checked = true;
                        picker.Value = com.quasato.sdk4csharp.util.ISO8601.parseBasic(value);
                    }
                }
                else if (control is ComboBox)
                {
                    if (control is CheckComboBox)
                    {
                        CheckComboBox cBox = (CheckComboBox)control;

                        // Brackets are stripped and the rest split on commas, so "[a, b]" checks
                        // the items whose Value is "a" or "b". Items already checked stay checked,
                        // unmatched values are ignored, and a null value throws on Replace.
                        value = value.Replace("[", "").Replace("]", "");
                        string[] checkedStuff = value.Split(',');

                        foreach (var item in checkedStuff)
                        {
                            for (int i = 0; i < cBox.Items.Count; i++)
                            {
                                ComboboxItem cbItem = (ComboboxItem)cBox.Items[i];
                                if (cbItem.Value.Equals(item.Trim()))
                                {
                                    cBox.SetItemChecked(i, true);
                                }
                            }
                        }
                    }
                    else
                    {
                        ComboBox cBox = (ComboBox)control;

                        // Removes the [" and "] wrapping written by getValueControl, so ["7"]
                        // selects the item whose Value is "7".
                        value = value.Replace("[\"", "").Replace("\"]", "");
                        cBox.SelectedValue = value;
                    }
                }
                else if (control is RadioButton)
                {
                    RadioButton radio = (RadioButton)control;
                    // Boolean.Parse accepts "True" or "false" in any case and throws
                    // FormatException on anything else.
                    radio.Checked = Boolean.Parse(value);
                }
                else if (control is CheckBox)
                {
                    CheckBox chkBox = (CheckBox)control;
                    chkBox.Checked = Boolean.Parse(value);
                }
                else if (control is SuggestBoxControl)
                {
                    SuggestBoxControl suggestBox = (SuggestBoxControl)control;
                    suggestBox.setValue(value);
                }
            }
        }

        /// <summary>
        /// Takes the control directly and uses the value unchanged: no bracket stripping for
        /// selects, and the date is parsed without the empty check and without setting Checked.
        /// </summary>
        public void setValueControl(Control control, String value)
        {
            if (control != null)
            {
                if (control is TextBox)
                {
                    TextBox txt = (TextBox)control;
                    control.Text = value;
                }
                else if (control is DateTimePicker)
                {
                    DateTimePicker picker = (DateTimePicker)control;
                    picker.Value = com.quasato.sdk4csharp.util.ISO8601.parseBasic(value);
                }
                else if (control is ComboBox)
                {
                    if(control is CheckComboBox)
                    {
                        CheckComboBox cBox = (CheckComboBox)control;
                        // Expects plain comma-separated values such as "a,b", without brackets;
                        // each part is trimmed before matching.
                        string[] checkedStuff = value.Split(',');

                        foreach (var item in checkedStuff)
                        {
                            for (int i = 0; i < cBox.Items.Count; i++)
                            {
                                ComboboxItem cbItem = (ComboboxItem)cBox.Items[i];
                                if(cbItem.Value.Equals(item.Trim()))
                                {
                                    cBox.SetItemChecked(i,true);
                                }
                            }
                        }
                    }
                    else
                    {
                        ComboBox cBox = (ComboBox)control;
                        cBox.SelectedValue = value;
                    }
                }
                else if (control is RadioButton)
                {
                    RadioButton radio = (RadioButton)control;
                    radio.Checked = Boolean.Parse(value);
                }
                else if (control is CheckBox)
                {
                    CheckBox chkBox = (CheckBox)control;
                    chkBox.Checked = Boolean.Parse(value);
                }
                else if (control is SuggestBoxControl)
                {
                    SuggestBoxControl suggestBox = (SuggestBoxControl)control;
                    suggestBox.setValue(value);
                }
            }
        }

        /// <summary>
        /// Returns the first panel control with that exact Name, or null when none matches.
        /// </summary>
        private Control getControl(string name)
        {
            return panelControlList.Keys.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// List.Find returns null when no form-painted control has that Name.
        /// </summary>
        private Control findControl(string name)
        {
            return controlList.Find(x => x.Name == name);
        }

        /// <summary>
        /// Same lookup as getControl, used by the panel cascade to resolve parents and children.
        /// </summary>
        private Control findPanelControl(string name)
        {
            return panelControlList.Keys.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// Refills the dependent combo(s) of a form-painted parent combo. Only options whose
        /// parentValue equals the parent's selected value are kept, after a leading blank item.
        /// Every child bound to this parent is refilled.
        /// </summary>
        private void cbbSelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            foreach (ParentChildControl pcControl in parentChildControls)
            {
                if (cb.Name == pcControl.parentControl)
                {
                    // The child is looked up among form-painted controls.
                    ComboBox childtb = (ComboBox)findControl(pcControl.childControl);
                    List<ComboboxItem> cbItems = new List<ComboboxItem>();

                    // The blank first item keeps the refilled child from opening on a real option.
                    ComboboxItem item = new ComboboxItem();
                    item.Text = string.Empty;
                    item.Value = string.Empty;
                    cbItems.Add(item);

                    foreach (Option option in pcControl.options)
                    {
                        // Only options whose parentValue equals the parent's current value are
                        // kept: with the parent on "BR", only options tagged "BR" remain, and the
                        // parent's blank entry keeps options whose parentValue is empty.
                        if (cb.SelectedValue.ToString() == option.parentValue)
                        {
                            ComboboxItem cbItem = new ComboboxItem();
                            cbItem.Text = option.label;
                            cbItem.Value = option.value;
                            cbItems.Add(cbItem);
                        }
                    }

                    // Rebinding replaces the child's previous items entirely instead of adding to
                    // them.
                    childtb.DataSource = cbItems;
                    childtb.DisplayMember = "Text";
                    childtb.ValueMember = "Value";
                    childtb.DropDownStyle = ComboBoxStyle.DropDownList;
                }
            }
        }

        /// <summary>
        /// Panel twin of cbbSelectedValueChanged: on a parent change it rebuilds every child bound
        /// to that parent from a blank item plus the options whose parentValue matches, resolving
        /// children among panel-painted controls.
        /// </summary>
        private void panelcbbSelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            foreach (ParentChildControl pcControl in parentChildControls)
            {
                if (cb.Name == pcControl.parentControl)
                {
                    // The child is resolved through panelControlList, so it must have been painted
                    // into a panel.
                    ComboBox childtb = (ComboBox)findPanelControl(pcControl.childControl);
                    List<ComboboxItem> cbItems = new List<ComboboxItem>();

                    ComboboxItem item = new ComboboxItem();
                    item.Text = string.Empty;
                    item.Value = string.Empty;
                    cbItems.Add(item);

                    foreach (Option option in pcControl.options)
                    {
                        // Same parentValue match as the form-level handler, against the panel
                        // parent's SelectedValue.
                        if (cb.SelectedValue.ToString() == option.parentValue)
                        {
                            ComboboxItem cbItem = new ComboboxItem();
                            cbItem.Text = option.label;
                            cbItem.Value = option.value;
                            cbItems.Add(cbItem);
                        }
                    }

                    childtb.DataSource = cbItems;
                    childtb.DisplayMember = "Text";
                    childtb.ValueMember = "Value";
                    childtb.DropDownStyle = ComboBoxStyle.DropDownList;
                }
            }
        }

        /// <summary>
        /// Returns the longest option label, keeping the first of equal lengths; the paint methods
        /// append '5' to it before measuring.
        /// </summary>
        public string getMaxLengthToComboBoxOption(List<Option> options)
        {
            int tamanho = 0;
            string aux = string.Empty;
            foreach (Option option in options)
            {
                if (option.label.Length > tamanho)
                {
                    tamanho = option.label.Length;
                    aux = option.label;
                }
            }

            return aux;
        }

        /// <summary>
        /// Recomputes the error mark of every control in validationControls from its current value;
        /// an empty or null message from getMessage clears that control's earlier mark.
        /// </summary>
        public void validateControls()
        {
            foreach (KeyValuePair<Control, List<Validator>> keyPair in validationControls)
            {
                //Validando TextBox
                if (keyPair.Key is TextBox)
                {
                    TextBox textBox = (TextBox)keyPair.Key;
                    errorProvider.SetError(textBox, getMessage(keyPair.Value,textBox.Text));
                }

                //Validando DatePicker
                if (keyPair.Key is DateTimePicker)
                {
                    DateTimePicker datePicker = (DateTimePicker)keyPair.Key;
                    // A date picker is checked against its displayed text, trimmed.
                    errorProvider.SetError(datePicker, getMessage(keyPair.Value, datePicker.Text.Trim()));
                }

                //Validando Comboboxes
                if (keyPair.Key is ComboBox)
                {
                    if (keyPair.Key is CheckComboBox)
                    {
                        CheckComboBox cb = (CheckComboBox)keyPair.Key;
                        // A multi-select is checked against its text, trimmed.
                        errorProvider.SetError(cb, getMessage(keyPair.Value, cb.Text.Trim()));
                    }
                    else
                    {
                        ComboBox cb = (ComboBox)keyPair.Key;
                        // A single select is checked against the ToString text of its selected
                        // item, or an empty string when nothing is selected.
                        errorProvider.SetError(cb, getMessage(keyPair.Value, cb.SelectedItem != null ? cb.SelectedItem.ToString() : string.Empty));
                    }
                }

                //Validando Checkbox
                if (keyPair.Key is CheckBox)
                {
                    CheckBox checkBox = (CheckBox)keyPair.Key;
                    // An unticked box is checked as empty text; a ticked one clears an earlier mark.
                    errorProvider.SetError(checkBox, checkBox.Checked ? string.Empty : getMessage(keyPair.Value, ""));
                }

                //Validando SuggestBox
                if (keyPair.Key is SuggestBoxControl)
                {
                    SuggestBoxControl suggestBox = (SuggestBoxControl)keyPair.Key;
                    // A suggest box is checked against the value it reports through getValue.
                    errorProvider.SetError(suggestBox, getMessage(keyPair.Value, suggestBox.getValue()));
                }
            }
        }

        /// <summary>
        /// Only reads the marks, so validateControls has to run first to make the result current.
        /// Returns false as soon as any registered control carries error text, and true when none
        /// does or none is registered.
        /// </summary>
        public bool isValidateControl()
        {
            foreach (KeyValuePair<Control, List<Validator>> keyPair in validationControls)
            {
                if (errorProvider.GetError(keyPair.Key) != "")
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Runs the rules in list order and returns the first failure's translated message. A
        /// passing rule sets the result to null, so the result is null when every known rule
        /// passes, and an empty string when the list is empty or holds only unrecognised types.
        /// </summary>
        public string getMessage(List<Validator> validators, string text)
        {
            string errorMesage = string.Empty;
            foreach (Validator validator in validators)
            {
                if (validator.type == Validator.TYPE_REQUIRED) //FORM_VALIDATOR_REQUIRED
                {
                    // Required trims the text, so a value of spaces fails it; failing stops the
                    // loop immediately.
                    if (String.IsNullOrEmpty(text.Trim()))
                    {
                        errorMesage = language.getTranslation("form.metadata.validator.required");
                        break;
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_ALPHABETIC) //FORM_VALIDATOR_ALPHABETIC
                {
                    // Every other rule lets an exactly empty string pass untested, but a value of
                    // spaces is still checked, since only required trims.
                    if (text != string.Empty)
                    {
                        if (Validation.isAlphabetic(text))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = language.getTranslation("form.metadata.validator.alphabetic");
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_DECIMAL) //FORM_VALIDATOR_DECIMAL
                {
                    if (text != string.Empty)
                    {
                        if (Validation.isDecimal(text))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = language.getTranslation("form.metadata.validator.decimal");
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type==Validator.TYPE_NUMERIC) //FORM_VALIDATOR_NUMERIC
                {
                    if (text != string.Empty)
                    {
                        if (Validation.isNumeric(text))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = language.getTranslation("form.metadata.validator.numeric");
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_EMAIL) //FORM_VALIDATOR_EMAIL
                {
                    if (text != string.Empty)
                    {
                        if (Validation.isEmail(text))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = language.getTranslation("form.metadata.validator.email");
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_URL) //FORM_VALIDATOR_URL
                {
                    if (text != string.Empty)
                    {
                        if (Validation.isUrl(text))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = language.getTranslation("form.metadata.validator.url");
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_MAXLENGTH) //FORM_VALIDATOR_MAXLENGTH
                {
                    if (text != string.Empty)
                    {
                        // Rule parameters are passed to Validation exactly as stored on the
                        // validator.
                        if (Validation.isMaxLength(text, validator.parameter))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            // The translation serves as a format string with the parameter filled
                            // in, so a text "at most {0}" with parameter 10 reads "at most 10".
                            errorMesage = string.Format(language.getTranslation("form.metadata.validator.maxlength"), validator.parameter);
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_MINLENGTH) //FORM_VALIDATOR_MINLENGTH
                {
                    if (text != string.Empty)
                    {
                        if (Validation.isMinLength(text, validator.parameter))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = string.Format(language.getTranslation("form.metadata.validator.minlength"), validator.parameter);
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_LESSTHAN) //FORM_VALIDATOR_LESSTHAN
                {
                    // Like the other rules, an empty value passes; only required rejects it.
                    if (text == string.Empty || Validation.isLessThan(text, validator.parameter))
                    {
                        errorMesage = null;
                    }
                    else
                    {
                        errorMesage = string.Format(language.getTranslation("form.metadata.validator.lessthan"), validator.parameter);
                        break;
                    }
                }

                if (validator.type == Validator.TYPE_GREATERTHAN) //FORM_VALIDATOR_GREATERTHAN
                {
                    if (text == string.Empty || Validation.isGreaterThan(text, validator.parameter))
                    {
                        errorMesage = null;
                    }
                    else
                    {
                        errorMesage = string.Format(language.getTranslation("form.metadata.validator.greaterthen"), validator.parameter);
                        break;
                    }
                }

                if (validator.type == Validator.TYPE_MINIMUN) //FORM_VALIDATOR_MINIMUN
                {
                    if (text != string.Empty)
                    {
                        // Minimum and maximum rules follow the same pattern: skip empty text,
                        // otherwise test against the parameter.
                        if (Validation.isMinimun(text, validator.parameter))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = string.Format(language.getTranslation("form.metadata.validator.minimun"), validator.parameter);
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_MAXIMUN) //FORM_VALIDATOR_MAXIMUN
                {
                    if (text != string.Empty)
                    {
                        if (Validation.isMaximun(text, validator.parameter))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = string.Format(language.getTranslation("form.metadata.validator.maximun"), validator.parameter);
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                if (validator.type == Validator.TYPE_REGEXP) //FORM_VALIDATOR_REGEXP
                {
                    if (text != string.Empty)
                    {
                        // The parameter is handed to Validation.isRegExp unchanged as the pattern.
                        if (Validation.isRegExp(text, validator.parameter))
                        {
                            errorMesage = null;
                        }
                        else
                        {
                            errorMesage = string.Format(language.getTranslation("form.metadata.validator.regexp"), validator.parameter);
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }

                // Compared with the literal "plugin" rather than a Validator constant.
                if (validator.type == "plugin") //FORM_VALIDATOR_PLUGIN
                {

                    if (text != string.Empty)
                    {
                        try
                        {
                            List<string> parameters = new List<string>();
                            // The service call receives a list holding a single empty string as
                            // its extra parameters.
                            parameters.Add(string.Empty);
                            // The service's answer becomes the message; null counts as a pass,
                            // while an empty string stops the loop yet leaves no visible mark.
                            errorMesage = normetorWebservice.propertyGroup.validateField(text, validator.parameter, parameters);
                        }
                        catch (Exception e)
                        {
                            // A failing service call shows its exception message as the field's
                            // validation error.
                            errorMesage = e.Message;
                        }
                        // A refused value ends the checks, as the other rules do.
                        if (errorMesage != null)
                        {
                            break;
                        }
                    }
                    else
                    {
                        errorMesage = null;
                    }
                }
            }

            // Example: validators required then email with text "abc" give null from required,
            // then the email message from the second rule.
            return errorMesage;
        }
    }
}
