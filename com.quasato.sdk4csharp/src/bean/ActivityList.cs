using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// One page of the activity log and the number of entries in all pages.
    /// </summary>
    public class ActivityList
    {
        public long total { get; set; }
        public List<Activity> activities { get; set; } = new List<Activity>();
    }
}
