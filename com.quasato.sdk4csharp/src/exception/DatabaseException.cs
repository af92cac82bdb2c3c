using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The server's database failed.
    /// </summary>
    public class DatabaseException : WebserviceException
    {
        public DatabaseException(String message) : base(message)
        {
        }
    }
}
