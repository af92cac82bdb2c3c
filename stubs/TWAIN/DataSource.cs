// Stand-in for a TWAIN data source: a virtual scanner whose pages are real bitmaps drawn from its
// capabilities.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace TWAIN
{
    /// <summary>
    /// ICAP_PIXELTYPE values.
    /// </summary>
    public enum PixelType
    {
        BW = 0,
        Gray = 1,
        RGB = 2
    }

    /// <summary>
    /// An open source. Its capabilities are set before Acquire: resolution (ICAP_XRESOLUTION and
    /// ICAP_YRESOLUTION, dpi), pixel type, feeder and duplex (CAP_FEEDERENABLED,
    /// CAP_DUPLEXENABLED), the page frame in inches (DAT_IMAGELAYOUT) and ShowUI. The feeder holds
    /// three sheets.
    /// </summary>
    public class DataSource
    {
        private const int SheetsInFeeder = 3;

        internal DataSource(string productName)
        {
            ProductName = productName;
            Resolution = 200;
            PixelType = PixelType.RGB;
            PageSize = new SizeF(8.27f, 11.69f);
        }

        public string ProductName { get; private set; }

        public int Resolution { get; set; }

        public PixelType PixelType { get; set; }

        public bool FeederEnabled { get; set; }

        public bool DuplexEnabled { get; set; }

        public SizeF PageSize { get; set; }

        /// <summary>
        /// Whether the source shows its own dialog before scanning. The virtual scanner has none
        /// and scans with its capabilities either way.
        /// </summary>
        public bool ShowUI { get; set; }

        /// <summary>
        /// Enables the source and transfers every page (DAT_IMAGENATIVEXFER until no transfer is
        /// pending): one from the glass, three from the feeder, six in duplex.
        /// </summary>
        public IEnumerable<Bitmap> Acquire()
        {
            int pages = !FeederEnabled ? 1 : DuplexEnabled ? 2 * SheetsInFeeder : SheetsInFeeder;
            for (int page = 1; page <= pages; page++)
            {
                yield return DrawPage(page);
            }
        }

        /// <summary>
        /// A white page with a frame, the page number and four colour patches, then turned grey or
        /// black and white as the pixel type asks (kept as 24-bit pixels).
        /// </summary>
        private Bitmap DrawPage(int number)
        {
            int width = (int)(PageSize.Width * Resolution);
            int height = (int)(PageSize.Height * Resolution);
            Bitmap page = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            page.SetResolution(Resolution, Resolution);
            using (Graphics graphics = Graphics.FromImage(page))
            using (Pen pen = new Pen(Color.Black, Resolution / 50f))
            using (Font font = new Font(FontFamily.GenericSansSerif, Resolution / 3f, GraphicsUnit.Pixel))
            {
                graphics.Clear(Color.White);
                graphics.DrawRectangle(pen, Resolution / 4f, Resolution / 4f, width - Resolution / 2f, height - Resolution / 2f);
                graphics.DrawString(ProductName + Environment.NewLine + "Page " + number, font, Brushes.Black, Resolution / 2f, Resolution / 2f);
                Color[] colours = { Color.Red, Color.Green, Color.Blue, Color.Yellow };
                for (int i = 0; i < colours.Length; i++)
                {
                    using (Brush brush = new SolidBrush(colours[i]))
                    {
                        graphics.FillRectangle(brush, Resolution / 2f + i * Resolution, Resolution * 1.5f, Resolution, Resolution / 2f);
                    }
                }
            }
            if (PixelType != PixelType.RGB)
            {
                BitmapData data = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                byte[] row = new byte[width * 3];
                for (int y = 0; y < height; y++)
                {
                    IntPtr line = IntPtr.Add(data.Scan0, y * data.Stride);
                    Marshal.Copy(line, row, 0, row.Length);
                    for (int i = 0; i < row.Length; i += 3)
                    {
                        int grey = (114 * row[i] + 587 * row[i + 1] + 299 * row[i + 2]) / 1000;
                        if (PixelType == PixelType.BW)
                        {
                            grey = grey < 128 ? 0 : 255;
                        }
                        row[i] = row[i + 1] = row[i + 2] = (byte)grey;
                    }
                    Marshal.Copy(row, 0, line, row.Length);
                }
                page.UnlockBits(data);
            }
            return page;
        }
    }
}
