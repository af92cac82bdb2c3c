/*
 * A relation group with an id, a name, a relation title and its member nodes, a list that starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean
{
    public class RelationGroup
    {
        public long id { get; set; }
        public String name { get; set; }
        public String relationTitle { get; set; }
        public List<RelationGroupNode> nodes { get; set; } = new List<RelationGroupNode>();
    }
}
