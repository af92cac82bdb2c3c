using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// A relation of a node to another; type is "normetor:document", "normetor:folder", ...
    /// </summary>
    public class Relation
    {
        public long id { get; set; }
        public String name { get; set; }
        public String type { get; set; }
        public String relationTitle { get; set; }
    }
}
