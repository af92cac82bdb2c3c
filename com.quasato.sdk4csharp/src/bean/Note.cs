using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// A note of a node; its path is the id that setNote and deleteNote take.
    /// </summary>
    public class Note
    {
        public String path { get; set; }
        public String author { get; set; }
        public DateTime? date { get; set; }
        public String text { get; set; }
    }
}
