using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The node is locked or checked out by someone else, or not checked out.
    /// </summary>
    public class LockException : WebserviceException
    {
        public LockException(String message) : base(message)
        {
        }
    }
}
