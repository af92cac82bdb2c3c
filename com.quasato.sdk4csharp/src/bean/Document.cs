/*
 * A document node as the web services send it. Its lists start empty, not null, so a new Document
 * can be filled at once. The constructor sets type to "document", the value NodeConverter switches
 * on to build this class.
 */
using System;
using System.Collections.Generic;

namespace com.quasato.sdk4csharp.bean
{
    public class Document : Node
    {
        public String title { get; set; }
        public String language { get; set; }
        public String mimeType { get; set; }
        public String cipherName { get; set; }
        public bool locked { get; set; }
        public bool checkedOut { get; set; }
        public bool signed { get; set; }
        public bool subscribed { get; set; }
        public List<String> keywords { get; set; } = new List<String>();
        /// <summary>
        /// The category folders, under /normetor:categories.
        /// </summary>
        public List<Folder> categories { get; set; } = new List<Folder>();
        public List<Note> notes { get; set; } = new List<Note>();
        public List<String> subscriptors { get; set; } = new List<String>();

        public Document()
        {
            type = "document";
        }
    }
}
