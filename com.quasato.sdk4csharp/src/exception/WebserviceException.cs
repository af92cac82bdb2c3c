using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// A failed webservice call; the typed exceptions derive from it, so catching it catches all.
    /// </summary>
    public class WebserviceException : NORMETORRestException
    {
        public WebserviceException(String message) : base(message)
        {
        }
    }
}
