// Stand-in for WIA.Device: a connected virtual scanner with a glass, a feeder and duplex.
using System.Collections.Generic;

namespace WIA
{
    /// <summary>
    /// A connected scanner. Its Properties are "Name" (7), "Document Handling Capabilities" (3086,
    /// 7: feeder 1, glass 2, duplex 4) and "Document Handling Select" (3088: 2 glass, the default;
    /// 1 feeder; 5 feeder and duplex). Items[1] is the scanning item.
    /// </summary>
    public class Device
    {
        internal const int NameId = 7;
        internal const int DocumentHandlingSelectId = 3088;
        internal const int Feeder = 1;
        internal const int Duplex = 4;
        internal const int SheetsInFeeder = 3;

        internal Device(string deviceID, string name)
        {
            DeviceID = deviceID;
            Properties = new Properties(
                new Property(NameId, "Name", name),
                new Property(3086, "Document Handling Capabilities", 7),
                new Property(DocumentHandlingSelectId, "Document Handling Select", 2));
            Items = new Items(new Item(this));
        }

        public string DeviceID { get; private set; }

        public Properties Properties { get; private set; }

        public Items Items { get; private set; }

        /// <summary>
        /// Pages taken from the feeder so far (two per sheet in duplex).
        /// </summary>
        internal int PagesFed { get; set; }
    }

    /// <summary>
    /// The items of a device, counted from 1 as in WIA.
    /// </summary>
    public class Items
    {
        private readonly List<Item> items;

        internal Items(params Item[] items)
        {
            this.items = new List<Item>(items);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Item this[int Index]
        {
            get { return items[Index - 1]; }
        }
    }
}
