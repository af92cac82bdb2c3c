// Stands in for Microsoft.Office.Interop.Word: Word holding real files. A document is its file, which
// the user's edits change: Save leaves it so, SaveAs copies it to the new name; opening and closing
// raise the application events Word raises (DocumentChange, WindowActivate, DocumentBeforeClose).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// OfficeHost, doing Word's start, raises its DocumentChange.
[assembly: InternalsVisibleTo("OfficeHost")]

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0,
        wdSaveChanges = -1
    }

    /// <summary>The Word application: its open documents, the active one, and its events.</summary>
    public class _Application
    {
        public _Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; }

        /// <summary>The document last opened or activated; like Word, fails when none is open.</summary>
        public Document ActiveDocument => Documents.active ?? throw new COMException("This command is not available because no document is open.");

        public event Action DocumentChange;
        public event Action<Document> WindowActivate;
        public event Action<Document> DocumentBeforeClose;

        internal void Activate(Document doc)
        {
            Documents.active = doc;
            if (doc != null)
                WindowActivate?.Invoke(doc);
            DocumentChange?.Invoke();
        }

        internal void Close(Document doc)
        {
            DocumentBeforeClose?.Invoke(doc);
            Documents.list.Remove(doc);
            Activate(Documents.list.Count > 0 ? Documents.list[Documents.list.Count - 1] : null);
        }
    }

    public class Application : _Application
    {
    }

    public class Documents
    {
        private readonly _Application app;
        internal readonly List<Document> list = new List<Document>();
        internal Document active;

        internal Documents(_Application app)
        {
            this.app = app;
        }

        public int Count => list.Count;

        /// <summary>Opens the file as a new document and makes it the active one.</summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible)
        {
            return Add(new Document(app, (string)FileName));
        }

        internal Document Add(Document doc)
        {
            list.Add(doc);
            app.Activate(doc);
            return doc;
        }
    }

    public class _Document
    {
        private readonly _Application app;

        internal _Document(_Application app, string fullName)
        {
            this.app = app;
            FullName = fullName;
        }

        /// <summary>The path of the file on disk (for a new, unsaved document just its name).</summary>
        public string FullName { get; private set; }

        public string Name => Path.GetFileName(FullName);

        public InlineShapes InlineShapes { get; } = new InlineShapes();

        /// <summary>The user's edits are in the file itself, which saving leaves as it is.</summary>
        public void Save()
        {
        }

        /// <summary>Copies the document's file to FileName, which becomes its file.</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter)
        {
            if ((string)FileName != FullName)
                File.Copy(FullName, (string)FileName, true);
            FullName = (string)FileName;
        }

        /// <summary>Saves first when SaveChanges is wdSaveChanges, then closes the document.</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (Equals(SaveChanges, WdSaveOptions.wdSaveChanges))
                Save();
            app.Close((Document)this);
        }

        /// <summary>Like Word, opens a new, unsaved "Compare Result" document.</summary>
        public void Compare(string Name)
        {
            app.Documents.Add(new Document(app, "Compare Result " + app.Documents.Count));
        }
    }

    public class Document : _Document
    {
        internal Document(_Application app, string fullName) : base(app, fullName)
        {
        }
    }

    /// <summary>The pictures inserted in the text; held in memory with the document.</summary>
    public class InlineShapes
    {
        private readonly List<InlineShape> list = new List<InlineShape>();

        public int Count => list.Count;

        public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
        {
            InlineShape shape = new InlineShape(File.ReadAllBytes(FileName));
            list.Add(shape);
            return shape;
        }
    }

    public class InlineShape
    {
        internal readonly byte[] picture;

        internal InlineShape(byte[] picture)
        {
            this.picture = picture;
        }
    }
}
