/*
 * The repository's version, its four parts kept as strings, not numbers.
 */
using System;

namespace com.quasato.sdk4csharp.bean
{
    public class AppVersion
    {
        public String major { get; set; }
        public String minor { get; set; }
        public String build { get; set; }
        public String extension { get; set; }
    }
}
