using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// One version of a document (name "1.0", "1.1", ...); size in bytes.
    /// </summary>
    public class Version
    {
        public String name { get; set; }
        public long size { get; set; }
        public String author { get; set; }
        public DateTime? created { get; set; }
        public String comment { get; set; }
    }
}
