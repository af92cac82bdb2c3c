// Stand-in for Magick.NET's ImageMagick.MagickImageCollection: writes its images as the pages of a
// PDF with iTextSharp, encoding Group 4 images with iTextSharp's CCITT Group 4 encoder.
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.codec;

namespace ImageMagick
{
    /// <summary>
    /// A list of images written together to one file, one page per image.
    /// </summary>
    public class MagickImageCollection : IDisposable
    {
        private readonly List<MagickImage> images = new List<MagickImage>();

        public void Add(MagickImage image)
        {
            images.Add(image);
        }

        /// <summary>
        /// Writes a PDF with one page per image, each page as large as the image at its own
        /// resolution: a 1654x2339 image at 200 dpi gives an A4 page. Images set to Group4 are
        /// stored as 1-bit CCITT Group 4 data, the others as RGB.
        /// An empty collection throws, as in Magick.NET.
        /// </summary>
        public void Write(string fileName)
        {
            if (images.Count == 0)
            {
                throw new InvalidOperationException("Operation requires at least one image.");
            }
            Document document = new Document();
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                PdfWriter writer = PdfWriter.GetInstance(document, stream);
                foreach (MagickImage image in images)
                {
                    int width = image.Bitmap.Width;
                    int height = image.Bitmap.Height;
                    float pageWidth = width * 72f / image.DpiX;
                    float pageHeight = height * 72f / image.DpiY;
                    document.SetPageSize(new Rectangle(pageWidth, pageHeight));
                    if (document.IsOpen())
                    {
                        document.NewPage();
                    }
                    else
                    {
                        document.Open();
                    }
                    byte[] pixels = image.ReadPixels();
                    Image page;
                    if (image.CompressionMethod == CompressionMethod.Group4)
                    {
                        page = Image.GetInstance(width, height, false, Element.CCITTG4, 0, Ccittg4Encoder.Compress(ToBits(pixels, width, height), width, height));
                    }
                    else
                    {
                        page = Image.GetInstance(width, height, 3, 8, ToRgb(pixels));
                    }
                    page.ScaleAbsolute(pageWidth, pageHeight);
                    page.SetAbsolutePosition(0, 0);
                    writer.DirectContent.AddImage(page);
                }
                document.Close();
            }
        }

        /// <summary>
        /// Packs the pixels into rows of bits, first pixel in the highest bit, 1 for black
        /// (grey level below half), as the Group 4 encoder takes them.
        /// </summary>
        private static byte[] ToBits(byte[] pixels, int width, int height)
        {
            int row = (width + 7) / 8;
            byte[] bits = new byte[row * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (MagickImage.Intensity(pixels, (y * width + x) * 3) < 128)
                    {
                        bits[y * row + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
            }
            return bits;
        }

        private static byte[] ToRgb(byte[] pixels)
        {
            byte[] rgb = new byte[pixels.Length];
            for (int i = 0; i + 2 < pixels.Length; i += 3)
            {
                rgb[i] = pixels[i + 2];
                rgb[i + 1] = pixels[i + 1];
                rgb[i + 2] = pixels[i];
            }
            return rgb;
        }

        /// <summary>
        /// Disposes the images too, as Magick.NET does.
        /// </summary>
        public void Dispose()
        {
            foreach (MagickImage image in images)
            {
                image.Dispose();
            }
        }
    }
}
