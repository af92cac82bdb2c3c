using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The server could not convert the document.
    /// </summary>
    public class ConversionException : WebserviceException
    {
        public ConversionException(String message) : base(message)
        {
        }
    }
}
