// Stands in for Microsoft.Office.Interop.PowerPoint: PowerPoint holding real files. A presentation
// is its file, which the user's edits change: Save leaves it so, SaveAs copies it; opening one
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

        /// <summary>Opens the file as a new presentation; with a window, it becomes the active one.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation pres = new Presentation(app, FileName, WithWindow == MsoTriState.msoTrue);
            app.list.Add(pres);
            if (pres.window != null)
                app.Activate(pres);
            return pres;
        }
    }

    public class _Presentation
    {
        private readonly _Application app;
        internal readonly DocumentWindow window;

        internal _Presentation(_Application app, string fullName, bool withWindow)
        {
            this.app = app;
            FullName = fullName;
            window = withWindow ? new DocumentWindow() : null;
        }

        /// <summary>The path of the file on disk.</summary>
        public string FullName { get; private set; }

        public string Name => Path.GetFileName(FullName);

        /// <summary>The user's edits are in the file itself, which saving leaves as it is.</summary>
        public void Save()
        {
        }

        /// <summary>Copies the presentation's file to FileName, which becomes its file; with the default
        /// format a name without extension gets the presentation's own.</summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoFalse)
        {
            string name = Path.HasExtension(FileName) ? FileName : FileName + Path.GetExtension(FullName);
            if (name != FullName)
                File.Copy(FullName, name, true);
            FullName = name;
        }

        /// <summary>Closes without saving, as PowerPoint's Close does.</summary>
        public void Close()
        {
            app.Close((Presentation)this);
        }
    }

    public class Presentation : _Presentation
    {
        internal Presentation(_Application app, string fullName, bool withWindow) : base(app, fullName, withWindow)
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
