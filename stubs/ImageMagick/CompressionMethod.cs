// Stand-in for Magick.NET's ImageMagick.CompressionMethod: only the values 008's PDFWrapper needs.
namespace ImageMagick
{
    /// <summary>
    /// How an image is compressed when it is written. Undefined keeps the image as it is.
    /// </summary>
    public enum CompressionMethod
    {
        Undefined,
        Group4
    }
}
