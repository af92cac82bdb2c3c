using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// A repository node. The server names its kind in type ("document", "folder", "mail" or
    /// "record"), and NodeConverter reads a node into the subclass of that kind.
    /// </summary>
    public class Node
    {
        public String uuid { get; set; }
        public String path { get; set; }
        public String author { get; set; }
        public DateTime? created { get; set; }
        public DateTime? lastModified { get; set; }
        /// <summary>
        /// Bits of Permission.
        /// </summary>
        public int permissions { get; set; }
        public String type { get; set; }
        /// <summary>
        /// Never null: a node without versions (a folder, a record) keeps an empty Version, also
        /// when the server sends null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Version actualVersion { get; set; } = new Version();
    }
}
