using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// Search criteria. domain holds the kinds sought as bits: 1 document, 2 folder, 4 mail,
    /// 8 record. categories are category paths or uuids a node must have; name a part of its name.
    /// </summary>
    public class QueryParams
    {
        public long domain { get; set; }
        public List<String> categories { get; set; } = new List<String>();
        public String name { get; set; }
    }
}
