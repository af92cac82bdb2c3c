using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The server could not read its users or roles.
    /// </summary>
    public class PrincipalAdapterException : WebserviceException
    {
        public PrincipalAdapterException(String message) : base(message)
        {
        }
    }
}
