using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// No host, a wrong user or password, or no valid session.
    /// </summary>
    public class AuthenticationException : WebserviceException
    {
        public AuthenticationException(String message) : base(message)
        {
        }
    }
}
