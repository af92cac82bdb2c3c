using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean.form
{
    /// <summary>
    /// A property group field as the server sends it. objClass names its kind (Input, TextArea,
    /// CheckBox, Select, Separator, Text, SuggestBox); value is its value on a node, if any.
    /// </summary>
    public class FormElement
    {
        public String objClass { get; set; }
        public String type { get; set; }
        public String label { get; set; }
        public String name { get; set; }
        public String value { get; set; }
        public String width { get; set; }
        public String height { get; set; }
        public String parentElement { get; set; }
        public List<Option> options { get; set; } = new List<Option>();
        public List<Validator> validators { get; set; } = new List<Validator>();
    }
}
