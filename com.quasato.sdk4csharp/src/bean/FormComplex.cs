/*
 * Wraps a list of complex form elements that starts empty, not null.
 */
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean
{
    public class FormComplex
    {
        public List<FormElementComplex> formElementsComplex { get; set; } = new List<FormElementComplex>();
    }
}
