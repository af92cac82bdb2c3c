using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// A failure the server did not name, or a status other than OK.
    /// </summary>
    public class UnknownException : WebserviceException
    {
        public UnknownException(String message) : base(message)
        {
        }
    }
}
