// Stand-in for the TWAIN Data Source Manager (TWAINDSM): the sources installed here, one virtual
// scanner.
using System;
using System.Collections.Generic;

namespace TWAIN
{
    /// <summary>
    /// The manager's operations on a window: open it (MSG_OPENDSM), list the sources
    /// (MSG_GETFIRST/MSG_GETNEXT), let the user choose one (MSG_USERSELECT) and open one
    /// (MSG_OPENDS). Sources are known by their product name.
    /// </summary>
    public class SourceManager
    {
        public const string VirtualScanner = "Virtual TWAIN Scanner";

        private IntPtr parent = IntPtr.Zero;

        /// <summary>
        /// Opens the manager for the window; false without one, as TWAIN needs a parent window.
        /// </summary>
        public bool Open(IntPtr hwnd)
        {
            parent = hwnd;
            return parent != IntPtr.Zero;
        }

        /// <summary>
        /// The product names of the sources; none while the manager is not open.
        /// </summary>
        public List<string> GetSources()
        {
            return parent == IntPtr.Zero ? new List<string>() : new List<string> { VirtualScanner };
        }

        /// <summary>
        /// The source the user chooses, or null when there is none. The selection dialog lists the
        /// sources; the stand-in has only its one scanner, which it returns without asking.
        /// </summary>
        public string UserSelect()
        {
            List<string> sources = GetSources();
            return sources.Count == 0 ? null : sources[0];
        }

        /// <summary>
        /// Opens the source of that product name, or returns null when there is no such source.
        /// </summary>
        public DataSource OpenSource(string productName)
        {
            return GetSources().Contains(productName) ? new DataSource(productName) : null;
        }
    }
}
