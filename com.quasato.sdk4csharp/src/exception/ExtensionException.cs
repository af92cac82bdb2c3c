using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// A server extension failed.
    /// </summary>
    public class ExtensionException : WebserviceException
    {
        public ExtensionException(String message) : base(message)
        {
        }
    }
}
