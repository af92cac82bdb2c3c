/*
 * Three MIME type strings. They are instance fields, not constants, so an instance is needed to
 * read them.
 */
using System;

namespace com.quasato.sdk4csharp.util
{
    public class MediaType
    {
        public String APPLICATION_JSON = "application/json";
        public String APPLICATION_OCTET_STREAM = "application/octet-stream";
        public String APPLICATION_PDF = "application/pdf";
    }
}
