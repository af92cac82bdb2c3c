using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NAPS2.Scan;
using NAPS2.Scan.Images;
using WIA;

namespace com.quasato.wia
{
    /// <summary>
    /// Runs one scan job on the WIA scanner ScanDevice with ScanSettings and yields each page as
    /// it is transferred: one page from the glass, every page in the feeder (both sides of each
    /// sheet in duplex). A scanner that cannot be connected gives a NullReferenceException and a
    /// WIA failure its COMException.
    /// </summary>
    public class WiaDriver
    {
        private const string formatBmp = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
        private const int paperEmpty = unchecked((int)0x80210003);
        // Indexed by ScanDpi.
        internal static readonly int[] dpis = { 100, 150, 200, 300, 400, 600, 800, 1200 };
        // Width and height in thousandths of an inch, indexed by ScanPageSize (Letter, Legal, A5,
        // A4, A3, B5, B4).
        internal static readonly int[,] pageSizes = { { 8500, 11000 }, { 8500, 14000 }, { 5827, 8268 }, { 8268, 11693 }, { 11693, 16535 }, { 6929, 9843 }, { 9843, 13898 } };

        public ScanDevice ScanDevice { get; set; }

        public IWin32Window DialogParent { get; set; }

        public ExtendedScanSettings ScanSettings { get; set; }

        public IEnumerable<IScannedImage> Scan()
        {
            Scanner scanner = new Scanner();
            scanner.setDeviceID(ScanDevice.ID);
            Device device = scanner.connect();
            Item item = device.Items[1];
            int dpi = dpis[(int)ScanSettings.Resolution];
            int size = (int)ScanSettings.PageSize;
            // Document Handling Select: 2 glass, 1 feeder, 5 feeder and duplex. Current Intent: 1
            // colour, 2 greyscale, 4 black and white.
            setProperty(device.Properties, "Document Handling Select", new int[] { 2, 1, 5 }[(int)ScanSettings.PaperSource]);
            setProperty(item.Properties, "Current Intent", new int[] { 1, 2, 4 }[(int)ScanSettings.BitDepth]);
            setProperty(item.Properties, "Horizontal Resolution", dpi);
            setProperty(item.Properties, "Vertical Resolution", dpi);
            setProperty(item.Properties, "Horizontal Extent", pageSizes[size, 0] * dpi / 1000);
            setProperty(item.Properties, "Vertical Extent", pageSizes[size, 1] * dpi / 1000);
            bool feeder = ScanSettings.PaperSource != ScanSource.Glass;
            for (ImageFile file = transfer(item, true); file != null; file = feeder ? transfer(item, false) : null)
            {
                yield return new ScannedImage(scale(new Bitmap(new MemoryStream((byte[])file.FileData.get_BinaryData())), ScanSettings.AfterScanScale, dpi));
            }
        }

        /// <summary>
        /// After-scan scale 1:2, 1:4 or 1:8 shrinks the page, keeping its size on paper.
        /// </summary>
        internal static Bitmap scale(Bitmap page, ScanScale afterScanScale, int dpi)
        {
            int factor = 1 << (int)afterScanScale;
            if (factor > 1)
            {
                Bitmap scaled = new Bitmap(page, page.Width / factor, page.Height / factor);
                page.Dispose();
                page = scaled;
            }
            page.SetResolution(dpi / factor, dpi / factor);
            return page;
        }

        /// <summary>
        /// One page, or null once the feeder runs out after the first page. An empty feeder at the
        /// first page is an error.
        /// </summary>
        private static ImageFile transfer(Item item, bool first)
        {
            try
            {
                return (ImageFile)item.Transfer(formatBmp);
            }
            catch (COMException ex) when (!first && ex.ErrorCode == paperEmpty)
            {
                return null;
            }
        }

        private static void setProperty(WIA.Properties properties, string name, object value)
        {
            properties[name].set_Value(ref value);
        }
    }
}
