using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// A server automation rule refused the operation.
    /// </summary>
    public class AutomationException : WebserviceException
    {
        public AutomationException(String message) : base(message)
        {
        }
    }
}
