using System;
using System.Globalization;

namespace com.quasato.sdk4csharp.util
{
    /// <summary>
    /// Dates in the basic ISO 8601 form the server and the metadata forms use: yyyyMMddHHmmss.
    /// </summary>
    public class ISO8601
    {
        private static readonly String[] FORMATS = { "yyyyMMddHHmmss", "yyyyMMdd'T'HHmmss", "yyyyMMdd" };

        public static String formatBasic(DateTime date)
        {
            return date.ToString(FORMATS[0], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads yyyyMMddHHmmss, yyyyMMdd'T'HHmmss or yyyyMMdd; throws FormatException otherwise.
        /// </summary>
        public static DateTime parseBasic(String value)
        {
            return DateTime.ParseExact(value.Trim(), FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
