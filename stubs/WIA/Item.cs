// Stand-in for WIA.Item: the scanning item of the virtual scanner. Transfer scans one page, a
// real bitmap drawn from the item's settings.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace WIA
{
    /// <summary>
    /// Its Properties are "Current Intent" (6146: 1 colour, the default; 2 greyscale; 4 black and
    /// white), "Horizontal Resolution" (6147) and "Vertical Resolution" (6148) in dpi, default
    /// 200, and "Horizontal Extent" (6151) and "Vertical Extent" (6152), the page size in pixels,
    /// default A4 at 200 dpi.
    /// </summary>
    public class Item
    {
        private const int IntentId = 6146;
        private const int ResolutionXId = 6147;
        private const int ResolutionYId = 6148;
        private const int ExtentXId = 6151;
        private const int ExtentYId = 6152;
        private const int PaperEmpty = unchecked((int)0x80210003);

        private readonly Device device;
        private int pageNumber;

        internal Item(Device device)
        {
            this.device = device;
            Properties = new Properties(
                new Property(IntentId, "Current Intent", 1),
                new Property(ResolutionXId, "Horizontal Resolution", 200),
                new Property(ResolutionYId, "Vertical Resolution", 200),
                new Property(ExtentXId, "Horizontal Extent", 1654),
                new Property(ExtentYId, "Vertical Extent", 2339));
        }

        public Properties Properties { get; private set; }

        /// <summary>
        /// Scans one page and returns it as an ImageFile in the given WIA format (BMP, PNG, GIF,
        /// JPEG or TIFF; BMP for any other). The glass gives a page on every call. The feeder gives
        /// three pages (six in duplex), then throws COMException 0x80210003 (no paper).
        /// </summary>
        public object Transfer(string FormatID = "{00000000-0000-0000-0000-000000000000}")
        {
            int handling = device.Properties.IntValue(Device.DocumentHandlingSelectId);
            if ((handling & (Device.Feeder | Device.Duplex)) != 0)
            {
                int pages = (handling & Device.Duplex) != 0 ? 2 * Device.SheetsInFeeder : Device.SheetsInFeeder;
                if (device.PagesFed >= pages)
                {
                    throw new COMException("Exception from HRESULT: 0x80210003", PaperEmpty);
                }
                device.PagesFed++;
            }
            pageNumber++;
            using (Bitmap page = DrawPage())
            {
                ImageFormat format = ImageFormat.Bmp;
                foreach (ImageFormat known in new ImageFormat[] { ImageFormat.Png, ImageFormat.Gif, ImageFormat.Jpeg, ImageFormat.Tiff })
                {
                    // WIA's format IDs are the GDI+ ones.
                    if (known.Guid.ToString("B").Equals(FormatID, StringComparison.OrdinalIgnoreCase))
                    {
                        format = known;
                    }
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    page.Save(stream, format);
                    return new ImageFile(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// A white page with a frame, the page number and four colour patches, then turned grey or
        /// black and white as the intent asks. Greyscale and black and white pages keep 24-bit
        /// pixels, which every format can save under mono.
        /// </summary>
        private Bitmap DrawPage()
        {
            int width = Properties.IntValue(ExtentXId);
            int height = Properties.IntValue(ExtentYId);
            int dpi = Properties.IntValue(ResolutionXId);
            Bitmap page = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            page.SetResolution(dpi, Properties.IntValue(ResolutionYId));
            using (Graphics graphics = Graphics.FromImage(page))
            using (Pen pen = new Pen(Color.Black, dpi / 50f))
            using (Font font = new Font(FontFamily.GenericSansSerif, dpi / 3f, GraphicsUnit.Pixel))
            {
                graphics.Clear(Color.White);
                graphics.DrawRectangle(pen, dpi / 4f, dpi / 4f, width - dpi / 2f, height - dpi / 2f);
                graphics.DrawString("Virtual Scanner" + Environment.NewLine + "Page " + pageNumber, font, Brushes.Black, dpi / 2f, dpi / 2f);
                Color[] colours = { Color.Red, Color.Green, Color.Blue, Color.Yellow };
                for (int i = 0; i < colours.Length; i++)
                {
                    using (Brush brush = new SolidBrush(colours[i]))
                    {
                        graphics.FillRectangle(brush, dpi / 2f + i * dpi, dpi * 1.5f, dpi, dpi / 2f);
                    }
                }
            }
            int intent = Properties.IntValue(IntentId);
            if ((intent & 6) != 0)
            {
                ToGreyOrBlackWhite(page, (intent & 4) != 0);
            }
            return page;
        }

        private static void ToGreyOrBlackWhite(Bitmap page, bool blackWhite)
        {
            BitmapData data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            try
            {
                byte[] row = new byte[page.Width * 3];
                for (int y = 0; y < page.Height; y++)
                {
                    IntPtr line = IntPtr.Add(data.Scan0, y * data.Stride);
                    Marshal.Copy(line, row, 0, row.Length);
                    for (int i = 0; i < row.Length; i += 3)
                    {
                        int grey = (114 * row[i] + 587 * row[i + 1] + 299 * row[i + 2]) / 1000;
                        if (blackWhite)
                        {
                            grey = grey < 128 ? 0 : 255;
                        }
                        row[i] = row[i + 1] = row[i + 2] = (byte)grey;
                    }
                    Marshal.Copy(row, 0, line, row.Length);
                }
            }
            finally
            {
                page.UnlockBits(data);
            }
        }
    }
}
