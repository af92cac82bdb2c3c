using System;

namespace com.quasato.sdk4csharp.exception
{
    /// <summary>
    /// A failed call to the NORMETOR REST server.
    /// </summary>
    public class NORMETORRestException : ElmeVexException
    {
        public NORMETORRestException(String message) : base(message)
        {
        }
    }
}
