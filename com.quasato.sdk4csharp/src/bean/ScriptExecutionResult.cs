using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// What a server script left: its result and its standard output and error.
    /// </summary>
    public class ScriptExecutionResult
    {
        public String result { get; set; }
        public String stdout { get; set; }
        public String stderr { get; set; }
    }
}
