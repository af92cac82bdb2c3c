using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// Base of every SDK exception.
    /// </summary>
    public class ElmeVexException : Exception
    {
        /// <summary>
        /// Heads the server's stack trace in a message.
        /// </summary>
        public static String SERVER_STACKTRACE = "Server stacktrace:\n";

        public ElmeVexException(String message) : base(message)
        {
        }
    }
}
