// Stand-in for Magick.NET's ImageMagick.Percentage.
namespace ImageMagick
{
    /// <summary>
    /// A percentage, for example the threshold of MagickImage.Threshold.
    /// </summary>
    public struct Percentage
    {
        private readonly double value;

        public Percentage(int value)
        {
            this.value = value;
        }

        /// <summary>
        /// Returns the percentage of the given maximum, e.g. 50 % of 255 is 127.5.
        /// </summary>
        internal double Of(double maximum)
        {
            return maximum * value / 100.0;
        }
    }
}
