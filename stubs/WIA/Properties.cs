// Stand-in for WIA.Properties and WIA.Property: the named, numbered values of a device or item.
using System;
using System.Collections;
using System.Collections.Generic;

namespace WIA
{
    /// <summary>
    /// A device's or item's properties. The indexer takes the property ID (as a number or as
    /// text, e.g. "6147") or the name; an unknown one throws ArgumentException, as in WIA.
    /// </summary>
    public class Properties : IEnumerable
    {
        private readonly List<Property> properties;

        internal Properties(params Property[] properties)
        {
            this.properties = new List<Property>(properties);
        }

        public Property this[object Index]
        {
            get
            {
                string key = Convert.ToString(Index);
                Property found = properties.Find(p => p.Name == key || p.PropertyID.ToString() == key);
                if (found == null)
                {
                    throw new ArgumentException("Value does not fall within the expected range.");
                }
                return found;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        internal int IntValue(int id)
        {
            return Convert.ToInt32(this[id].get_Value());
        }
    }

    public class Property
    {
        private object value;

        internal Property(int propertyID, string name, object value)
        {
            PropertyID = propertyID;
            Name = name;
            this.value = value;
        }

        public int PropertyID { get; private set; }

        public string Name { get; private set; }

        public object get_Value()
        {
            return value;
        }

        /// <summary>
        /// Sets the value, converted to the property's type (number or text).
        /// </summary>
        public void set_Value(ref object Value)
        {
            value = Convert.ChangeType(Value, value.GetType());
        }
    }
}
