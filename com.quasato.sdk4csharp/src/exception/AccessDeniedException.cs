using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The user may not do this on the node.
    /// </summary>
    public class AccessDeniedException : WebserviceException
    {
        public AccessDeniedException(String message) : base(message)
        {
        }
    }
}
