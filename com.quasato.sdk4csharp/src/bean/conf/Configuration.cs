using System;

namespace com.quasato.sdk4csharp.bean.conf
{
    /// <summary>
    /// A configuration value of the server (e.g. "application.url").
    /// </summary>
    public class Configuration
    {
        public String key { get; set; }
        public String value { get; set; }
    }
}
