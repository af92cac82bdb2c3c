// Stand-in for NAPS2.Scan.Images.IScannedImage: one scanned page.
using System;
using System.Drawing;

namespace NAPS2.Scan.Images
{
    public interface IScannedImage : IDisposable
    {
        /// <summary>
        /// Returns a new bitmap of the page, which the caller owns.
        /// </summary>
        Bitmap GetImage();
    }
}
