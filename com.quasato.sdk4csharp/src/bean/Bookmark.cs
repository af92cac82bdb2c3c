using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// A user's bookmark to a node.
    /// </summary>
    public class Bookmark
    {
        public long id { get; set; }
        public String name { get; set; }
        public String node { get; set; }
        public String type { get; set; }
    }
}
