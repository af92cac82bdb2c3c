using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// A node of that path already exists.
    /// </summary>
    public class ItemExistsException : WebserviceException
    {
        public ItemExistsException(String message) : base(message)
        {
        }
    }
}
