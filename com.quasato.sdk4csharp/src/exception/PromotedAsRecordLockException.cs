using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// The node was promoted as a record and may not change.
    /// </summary>
    public class PromotedAsRecordLockException : WebserviceException
    {
        public PromotedAsRecordLockException(String message) : base(message)
        {
        }
    }
}
