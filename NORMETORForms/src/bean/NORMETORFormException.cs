using System;

namespace com.quasato.bean
{
    /**
 * NORMETORFormException
 */
    [System.Serializable]
    public class NORMETORFormException : Exception
    {
        /**
	 * Parameter initialization
	 */
        public NORMETORFormException()
        {
        }

        /**
         * Parameter initialization
         */
        public NORMETORFormException(String message) : base(message)
        {
        }

        /**
         * Parameter initialization
         */
        public NORMETORFormException(String message, Exception inner) : base(message, inner)
        {
        }

        /**
         * Parameter initialization
         */
        protected NORMETORFormException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
