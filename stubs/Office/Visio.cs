// Stands in for Microsoft.Office.Interop.Visio: Visio holding real drawing files. A document is read
// into memory when opened and written back by Save and SaveAs; opening raises WindowOpened and
// WindowActivated, closing raises BeforeDocumentClose, as Visio does.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Visio
{
    public interface IVApplication
    {
        Document ActiveDocument { get; }

        Documents Documents { get; }
    }

    /// <summary>The Visio application: its open documents, the active one, and its events.</summary>
    public class Application : IVApplication
    {
        public Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; }

        /// <summary>The document whose window was last activated, or null when none is open.</summary>
        public Document ActiveDocument { get; private set; }

        public event Action<Document> WindowOpened;
        public event Action<Document> WindowActivated;
        public event Action<Document> BeforeDocumentClose;

        internal void Open(Document doc)
        {
            Documents.list.Add(doc);
            ActiveDocument = doc;
            WindowOpened?.Invoke(doc);
            WindowActivated?.Invoke(doc);
        }

        internal void Close(Document doc)
        {
            BeforeDocumentClose?.Invoke(doc);
            Documents.list.Remove(doc);
            ActiveDocument = Documents.list.Count > 0 ? Documents.list[Documents.list.Count - 1] : null;
            if (ActiveDocument != null)
                WindowActivated?.Invoke(ActiveDocument);
        }
    }

    public class Documents
    {
        private readonly Application app;
        internal readonly List<Document> list = new List<Document>();

        internal Documents(Application app)
        {
            this.app = app;
        }

        public short Count => (short)list.Count;

        /// <summary>Reads the file into a new document and opens its window.</summary>
        public Document Open(string FileName)
        {
            Document doc = new Document(app, FileName, File.ReadAllBytes(FileName));
            app.Open(doc);
            return doc;
        }
    }

    public class Document
    {
        private readonly Application app;
        private readonly byte[] content;

        internal Document(Application app, string fullName, byte[] content)
        {
            this.app = app;
            this.content = content;
            FullName = fullName;
        }

        /// <summary>The path of the file on disk.</summary>
        public string FullName { get; private set; }

        public string Name => Path.GetFileName(FullName);

        public void Save()
        {
            File.WriteAllBytes(FullName, content);
        }

        /// <summary>Writes the document to FileName, which becomes its file.</summary>
        public void SaveAs(string FileName)
        {
            FullName = FileName;
            Save();
        }

        /// <summary>Closes the document without saving it.</summary>
        public void Close()
        {
            app.Close(this);
        }
    }
}
