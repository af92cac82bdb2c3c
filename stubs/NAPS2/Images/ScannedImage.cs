// Stand-in for NAPS2.Scan.Images.ScannedImage: the page a scan driver yields.
using System.Drawing;

namespace NAPS2.Scan.Images
{
    /// <summary>
    /// Keeps the scanned bitmap, with its pixel format and resolution, until it is disposed.
    /// </summary>
    public class ScannedImage : IScannedImage
    {
        private readonly Bitmap image;

        public ScannedImage(Bitmap image)
        {
            this.image = image;
        }

        public Bitmap GetImage()
        {
            return (Bitmap)image.Clone();
        }

        public void Dispose()
        {
            image.Dispose();
        }
    }
}
