// Stands in for the Word task panes of Add-in Express (AddinExpress.WD): a pane class the add-in
// names is built for each document window while its collection item is enabled, and shown beside
// the document (here as a window of its own).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.MSO;
using Word = Microsoft.Office.Interop.Word;

namespace AddinExpress.WD
{
    [Flags]
    public enum ADXWordAllowedDropPositions
    {
        adxWordAllowedDropLeft = 1,
        adxWordAllowedDropRight = 2,
        adxWordAllowedDropTop = 4,
        adxWordAllowedDropBottom = 8
    }

    public enum ADXWordTaskPanePosition
    {
        adxWordPositionBottom = 3
    }

    /// <summary>The base class of a Word task pane.</summary>
    public class ADXWordTaskPane : Form
    {
    }

    public class ADXWordTaskPanesManager : Component
    {
        public ADXWordTaskPanesManager(IContainer container)
        {
            container.Add(this);
        }

        public List<ADXWordTaskPanesCollectionItem> Items { get; } = new List<ADXWordTaskPanesCollectionItem>();

        /// <summary>Names the module whose panes these are; the items learn it when the module connects.</summary>
        public void SetOwner(ADXAddinModule owner)
        {
        }
    }

    /// <summary>One pane class; while Enabled, each document window gets its own instance.</summary>
    public class ADXWordTaskPanesCollectionItem : Component, IHostPart
    {
        private readonly Dictionary<Word.Document, ADXWordTaskPane> panes = new Dictionary<Word.Document, ADXWordTaskPane>();
        private ADXAddinModule module;
        private bool enabled;

        public ADXWordTaskPanesCollectionItem(IContainer container)
        {
            container.Add(this);
        }

        public ADXWordAllowedDropPositions AllowedDropPositions { get; set; }

        public bool AlwaysShowHeader { get; set; }

        public bool IsDragDropAllowed { get; set; }

        public ADXWordTaskPanePosition Position { get; set; }

        public string TaskPaneClassName { get; set; }

        /// <summary>True shows a pane on the active document window and on every window activated
        /// after; false closes them all.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (enabled)
                {
                    ShowPane(ActiveDocument());
                    return;
                }
                // Dispose, not Close: mono ignores Close on a pane the add-in has disabled.
                foreach (ADXWordTaskPane pane in panes.Values)
                    pane.Dispose();
                panes.Clear();
            }
        }

        /// <summary>The pane of the active document window, or null.</summary>
        public ADXWordTaskPane CurrentTaskPaneInstance
        {
            get
            {
                Word.Document doc = ActiveDocument();
                return doc != null && panes.TryGetValue(doc, out ADXWordTaskPane pane) ? pane : null;
            }
        }

        void IHostPart.Connect(ADXAddinModule module)
        {
            this.module = module;
            if (!(module.HostApplication is Word._Application word))
                return;
            word.WindowActivate += doc => ShowPane(doc);
            word.DocumentBeforeClose += doc =>
            {
                if (panes.TryGetValue(doc, out ADXWordTaskPane pane))
                    pane.Dispose();
                panes.Remove(doc);
            };
        }

        private Word.Document ActiveDocument()
        {
            Word._Application word = module?.HostApplication as Word._Application;
            return word != null && word.Documents.Count > 0 ? word.ActiveDocument : null;
        }

        private void ShowPane(Word.Document doc)
        {
            if (!enabled || doc == null || panes.ContainsKey(doc))
                return;
            ADXAddinModule.Raise(TaskPaneClassName, () =>
            {
                ADXWordTaskPane pane = (ADXWordTaskPane)Activator.CreateInstance(module.GetType().Assembly.GetType(TaskPaneClassName, true));
                panes[doc] = pane;
                pane.Show();
            });
        }
    }
}
