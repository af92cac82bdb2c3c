using System;

namespace com.quasato.sdk4csharp.factory
{
    public static class CaptureMessageException
    {
        private const String VALIDATION_FORM_EXCEPTION = "ValidationFormException: ";

        /// <summary>
        /// The user text of a server form-validation error, from the message of the SDK exception
        /// ("... ValidationFormException: text\n..."); empty for any other message.
        /// </summary>
        public static String getValidationFormExceptionMessage(String exceptionMessage)
        {
            int start = exceptionMessage == null ? -1 : exceptionMessage.IndexOf(VALIDATION_FORM_EXCEPTION);
            if (start < 0)
            {
                return String.Empty;
            }
            String text = exceptionMessage.Substring(start + VALIDATION_FORM_EXCEPTION.Length);
            int end = text.IndexOf('\n');
            return end < 0 ? text : text.Substring(0, end);
        }
    }
}
