using com.quasato.sdk4csharp.bean.form;
using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// A property group field as the forms paint it (see BeanHelper.copyToFormElementComplex):
    /// objClass is the full class name "com.quasato.bean.form.Input", ... and parentElement is
    /// empty for a field without parent.
    /// </summary>
    public class FormElementComplex
    {
        public String objClass { get; set; }
        public String type { get; set; }
        public String name { get; set; }
        public String label { get; set; }
        public String value { get; set; }
        public String width { get; set; }
        public String height { get; set; }
        public String parentElement { get; set; } = String.Empty;
        public List<Option> options { get; set; } = new List<Option>();
        public List<Validator> validators { get; set; } = new List<Validator>();
    }
}
