using System;

namespace com.quasato.sdk4csharp.bean.form
{
    /// <summary>
    /// A choice of a Select; parentValue is the value of the parent field it belongs to.
    /// </summary>
    public class Option
    {
        public String label { get; set; }
        public String value { get; set; }
        public bool selected { get; set; }
        public String parentValue { get; set; }
    }
}
