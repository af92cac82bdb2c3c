// Stands in for Microsoft.Office.Interop.PowerPoint: PowerPoint holding real files. A presentation
// is read into memory when it is opened and written back to disk by Save and SaveAs; opening one
// with a window raises WindowActivate, closing raises PresentationClose, as PowerPoint does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType
    {
        ppSaveAsDefault = 11
    }

    /// <summary>The PowerPoint application: its open presentations, the active one, and its events.</summary>
    public class _Application
    {
        internal readonly List<Presentation> list = new List<Presentation>();
        internal Presentation active;

        public _Application()
        {
            Presentations = new Presentations(this);
        }

        public Presentations Presentations { get; }

        /// <summary>The presentation whose window was last activated; like PowerPoint, fails when there is none.</summary>
        public Presentation ActivePresentation => active ?? throw new COMException("Application.ActivePresentation : Invalid request.  There is no active presentation.");

        public DocumentWindow ActiveWindow => ActivePresentation.window;

        public event Action<Presentation, DocumentWindow> WindowActivate;
        public event Action<Presentation> PresentationClose;

        internal void Activate(Presentation pres)
        {
            active = pres;
            if (pres != null)
                WindowActivate?.Invoke(pres, pres.window);
        }

        internal void Close(Presentation pres)
        {
            PresentationClose?.Invoke(pres);
            list.Remove(pres);
            if (active == pres)
                Activate(list.FindLast(p => p.window != null));
        }
    }

    public class Application : _Application
    {
    }

    public class Presentations
    {
        private readonly _Application app;

        internal Presentations(_Application app)
        {
            this.app = app;
        }

        public int Count => app.list.Count;

        /// <summary>Reads the file into a new presentation; with a window, it becomes the active one.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation pres = new Presentation(app, FileName, File.ReadAllBytes(FileName), WithWindow == MsoTriState.msoTrue);
            app.list.Add(pres);
            if (pres.window != null)
                app.Activate(pres);
            return pres;
        }
    }

    public class _Presentation
    {
        private readonly _Application app;
        private readonly byte[] content;
        internal readonly DocumentWindow window;

        internal _Presentation(_Application app, string fullName, byte[] content, bool withWindow)
        {
            this.app = app;
            this.content = content;
            FullName = fullName;
            window = withWindow ? new DocumentWindow() : null;
        }

        /// <summary>The path of the file on disk.</summary>
        public string FullName { get; private set; }

        public string Name => Path.GetFileName(FullName);

        public void Save()
        {
            File.WriteAllBytes(FullName, content);
        }

        /// <summary>Writes the presentation to FileName, which becomes its file; with the default format
        /// a name without extension gets the presentation's own.</summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoFalse)
        {
            FullName = Path.HasExtension(FileName) ? FileName : FileName + Path.GetExtension(FullName);
            Save();
        }

        /// <summary>Closes without saving, as PowerPoint's Close does.</summary>
        public void Close()
        {
            app.Close((Presentation)this);
        }
    }

    public class Presentation : _Presentation
    {
        internal Presentation(_Application app, string fullName, byte[] content, bool withWindow) : base(app, fullName, content, withWindow)
        {
        }
    }

    /// <summary>The window of a presentation, showing its current slide.</summary>
    public class DocumentWindow
    {
        public View View { get; } = new View();
    }

    public class View
    {
        public object Slide { get; } = new Slide();
    }

    public class Slide
    {
        public Shapes Shapes { get; } = new Shapes();
    }

    /// <summary>The shapes on a slide; pictures added here are held in memory with the presentation.</summary>
    public class Shapes
    {
        private readonly List<Shape> list = new List<Shape>();

        public int Count => list.Count;

        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            Shape shape = new Shape(File.ReadAllBytes(FileName));
            list.Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        internal readonly byte[] picture;

        internal Shape(byte[] picture)
        {
            this.picture = picture;
        }
    }
}
