using System;

namespace com.quasato.bean
{
    /// <summary>
    /// One entry of a settings combo: the text shown (DisplayMember "Name") and the list position
    /// stored in the settings (ValueMember "Value").
    /// </summary>
    public class Item
    {
        public Item(String name, int value)
        {
            Name = name;
            Value = value;
        }

        public String Name { get; set; }

        public int Value { get; set; }
    }
}
