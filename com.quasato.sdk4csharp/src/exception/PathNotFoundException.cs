using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// No node has that path or uuid.
    /// </summary>
    public class PathNotFoundException : WebserviceException
    {
        public PathNotFoundException(String message) : base(message)
        {
        }
    }
}
