/*
 * A mail node whose received date may be null; its constructor sets type to "mail" for
 * NodeConverter.
 */
using System;

namespace com.quasato.sdk4csharp.bean
{
    public class Mail : Node
    {
        public String subject { get; set; }
        public String from { get; set; }
        public long size { get; set; }
        public DateTime? receivedDate { get; set; }
        public bool hasAttachments { get; set; }

        public Mail()
        {
            type = "mail";
        }
    }
}
