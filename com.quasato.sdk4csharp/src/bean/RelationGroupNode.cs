/*
 * One member of a relation group: its uuid, name and type.
 */
using System;

namespace com.quasato.sdk4csharp.bean
{
    public class RelationGroupNode
    {
        public String uuid { get; set; }
        public String name { get; set; }
        public String type { get; set; }
    }
}
