using System;

namespace com.quasato.sdk4csharp.bean.form
{
    /// <summary>
    /// A rule on a field value; parameter is its bound (length, number, pattern) or, for type
    /// "plugin", the server class that validates.
    /// </summary>
    public class Validator
    {
        public const String TYPE_REQUIRED = "required";
        public const String TYPE_ALPHABETIC = "alphabetic";
        public const String TYPE_DECIMAL = "decimal";
        public const String TYPE_NUMERIC = "numeric";
        public const String TYPE_EMAIL = "email";
        public const String TYPE_URL = "url";
        public const String TYPE_MAXLENGTH = "maxlength";
        public const String TYPE_MINLENGTH = "minlength";
        public const String TYPE_LESSTHAN = "lessthan";
        public const String TYPE_GREATERTHAN = "greaterthan";
        public const String TYPE_MINIMUN = "minimum";
        public const String TYPE_MAXIMUN = "maximum";
        public const String TYPE_REGEXP = "regexp";

        public String type { get; set; }
        public String parameter { get; set; }
    }
}
