using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui.control
{
    /// <summary>
    /// Drop-down list whose items carry check boxes: choosing an item toggles its check, and Text
    /// gives the checked items joined by ValueSeparator.
    /// </summary>
    public class CheckComboBox : ComboBox
    {
        private List<object> checkedItems = new List<object>();

        public string ValueSeparator { get; set; }

        public CheckComboBox()
        {
            ValueSeparator = ", ";
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// The checked items in list order.
        /// </summary>
        public IEnumerable CheckedItems
        {
            get
            {
                List<object> items = new List<object>();
                foreach (object item in Items)
                {
                    if (checkedItems.Contains(item))
                    {
                        items.Add(item);
                    }
                }
                return items;
            }
        }

        public void SetItemChecked(int index, bool value)
        {
            object item = Items[index];
            checkedItems.Remove(item);
            if (value)
            {
                checkedItems.Add(item);
            }
            Invalidate();
        }

        private bool GetItemChecked(int index)
        {
            return checkedItems.Contains(Items[index]);
        }

        public override string Text
        {
            get
            {
                List<string> texts = new List<string>();
                foreach (object item in CheckedItems)
                {
                    texts.Add(GetItemText(item));
                }
                return string.Join(ValueSeparator ?? "", texts.ToArray());
            }
            set { base.Text = value; }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectedIndex >= 0)
            {
                SetItemChecked(SelectedIndex, !GetItemChecked(SelectedIndex));
            }
            base.OnSelectionChangeCommitted(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || (e.State & DrawItemState.ComboBoxEdit) != 0)
            {
                TextRenderer.DrawText(e.Graphics, Text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                return;
            }
            Rectangle box = new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Height - 2, e.Bounds.Height - 2);
            ControlPaint.DrawCheckBox(e.Graphics, box, GetItemChecked(e.Index) ? ButtonState.Checked : ButtonState.Normal);
            Rectangle text = new Rectangle(box.Right + 3, e.Bounds.Y, e.Bounds.Width - box.Width - 4, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, text, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }
}
