// Stands in for Microsoft.Office.Interop.Visio: Visio holding real drawing files. A document is its
// file, which the user's edits change: Save leaves it so, SaveAs copies it; opening raises
// WindowOpened and WindowActivated, closing raises BeforeDocumentClose, as Visio does.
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

        /// <summary>Opens the file as a new document and opens its window.</summary>
        public Document Open(string FileName)
        {
            Document doc = new Document(app, FileName);
            app.Open(doc);
            return doc;
        }
    }

    public class Document
    {
        private readonly Application app;

        internal Document(Application app, string fullName)
        {
            this.app = app;
            FullName = fullName;
        }

        /// <summary>The path of the file on disk.</summary>
        public string FullName { get; private set; }

        public string Name => Path.GetFileName(FullName);

        /// <summary>The user's edits are in the file itself, which saving leaves as it is.</summary>
        public void Save()
        {
        }

        /// <summary>Copies the document's file to FileName, which becomes its file.</summary>
        public void SaveAs(string FileName)
        {
            if (FileName != FullName)
                File.Copy(FullName, FileName, true);
            FullName = FileName;
        }

        /// <summary>Closes the document without saving it.</summary>
        public void Close()
        {
            app.Close(this);
        }
    }
}
