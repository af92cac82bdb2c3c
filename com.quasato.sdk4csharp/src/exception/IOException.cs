using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The server could not read or write the content.
    /// </summary>
    public class IOException : WebserviceException
    {
        public IOException(String message) : base(message)
        {
        }
    }
}
