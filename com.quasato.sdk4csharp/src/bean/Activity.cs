using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// One entry of the activity log.
    /// </summary>
    public class Activity
    {
        public DateTime? date { get; set; }
        public String user { get; set; }
        public String action { get; set; }
        public String item { get; set; }
    }
}
