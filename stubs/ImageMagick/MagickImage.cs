// Stand-in for Magick.NET's ImageMagick.MagickImage: reads an image file, thresholds it with
// System.Drawing and remembers the compression the PDF writer should use.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace ImageMagick
{
    /// <summary>
    /// One image held in memory as 24-bit RGB pixels, with the resolution of the file it came
    /// from (72 dpi when the file gives none). The file is not kept open.
    /// </summary>
    public class MagickImage : IDisposable
    {
        internal Bitmap Bitmap { get; private set; }

        internal float DpiX { get; private set; }

        internal float DpiY { get; private set; }

        public CompressionMethod CompressionMethod { get; set; }

        public MagickImage(string fileName)
        {
            // Read through a FileStream, so that MONO_IOMAP maps the path as for any other file.
            using (FileStream stream = File.OpenRead(fileName))
            using (Bitmap source = new Bitmap(stream))
            {
                Bitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb);
                DpiX = source.HorizontalResolution > 0 ? source.HorizontalResolution : 72f;
                DpiY = source.VerticalResolution > 0 ? source.VerticalResolution : 72f;
                using (Graphics graphics = Graphics.FromImage(Bitmap))
                {
                    // Transparent parts end up white, as on paper.
                    graphics.Clear(Color.White);
                    graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
                }
            }
        }

        /// <summary>
        /// Makes every pixel whose intensity is above the percentage of full white white and every
        /// other pixel black.
        /// </summary>
        public void Threshold(Percentage percentage)
        {
            double limit = percentage.Of(255);
            byte[] pixels = ReadPixels();
            for (int i = 0; i + 2 < pixels.Length; i += 3)
            {
                byte level = Intensity(pixels, i) > limit ? (byte)255 : (byte)0;
                pixels[i] = pixels[i + 1] = pixels[i + 2] = level;
            }
            WritePixels(pixels);
        }

        /// <summary>
        /// The pixels as B, G, R bytes, row after row, without row padding.
        /// </summary>
        internal byte[] ReadPixels()
        {
            BitmapData data = Bitmap.LockBits(new Rectangle(0, 0, Bitmap.Width, Bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                int row = Bitmap.Width * 3;
                byte[] pixels = new byte[row * Bitmap.Height];
                for (int y = 0; y < Bitmap.Height; y++)
                {
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), pixels, y * row, row);
                }
                return pixels;
            }
            finally
            {
                Bitmap.UnlockBits(data);
            }
        }

        private void WritePixels(byte[] pixels)
        {
            BitmapData data = Bitmap.LockBits(new Rectangle(0, 0, Bitmap.Width, Bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            try
            {
                int row = Bitmap.Width * 3;
                for (int y = 0; y < Bitmap.Height; y++)
                {
                    Marshal.Copy(pixels, y * row, IntPtr.Add(data.Scan0, y * data.Stride), row);
                }
            }
            finally
            {
                Bitmap.UnlockBits(data);
            }
        }

        /// <summary>
        /// The grey level (0-255) of the B, G, R pixel starting at index i.
        /// </summary>
        internal static double Intensity(byte[] pixels, int i)
        {
            return 0.114 * pixels[i] + 0.587 * pixels[i + 1] + 0.299 * pixels[i + 2];
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }
}
