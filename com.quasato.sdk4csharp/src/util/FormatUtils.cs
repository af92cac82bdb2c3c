using System;

namespace com.quasato.sdk4csharp.util
{
    public class FormatUtils
    {
        /// <summary>
        /// The uuid without surrounding blanks or braces.
        /// </summary>
        public static String formatUuid(String uuid)
        {
            return uuid == null ? null : uuid.Trim().Trim('{', '}');
        }
    }
}
