/*
 * Only passes its message to WebserviceException, so it can be caught as either.
 */
using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The repository failed.
    /// </summary>
    public class RepositoryException : WebserviceException
    {
        public RepositoryException(String message) : base(message)
        {
        }
    }
}
