using System;

namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// The error body of a failed call: the server exception's simple class name, its message
    /// and its stack trace. simpleName is empty when the answer named no exception.
    /// </summary>
    public class RestException
    {
        public String simpleName { get; set; } = String.Empty;
        public String message { get; set; } = String.Empty;
        public String stacktrace { get; set; } = String.Empty;

        public override String ToString()
        {
            return simpleName == String.Empty ? message : simpleName + ": " + message;
        }
    }
}
