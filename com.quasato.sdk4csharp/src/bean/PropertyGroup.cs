/*
 * A property group as a name and a label, both strings.
 */
using System;

namespace com.quasato.sdk4csharp.bean
{
    public class PropertyGroup
    {
        public String name { get; set; }
        public String label { get; set; }
    }
}
