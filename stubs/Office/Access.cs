// Stands in for Microsoft.Office.Interop.Access: Access with one database file open at a time.
// Access writes to the database file itself, so there is nothing to save; opening and closing the
// database raise the OpenDatabase and CloseDatabase events that Add-in Express reports for Access.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Access
{
    /// <summary>The Access application and its current database.</summary>
    public class _Application
    {
        internal _Application()
        {
        }

        public Application Application => (Application)this;

        public CurrentProject CurrentProject { get; } = new CurrentProject();

        public event Action OpenDatabase;
        public event Action CloseDatabase;

        /// <summary>Makes the database file the current one.</summary>
        public void OpenCurrentDatabase(string filepath, bool Exclusive = false, string bstrPassword = "")
        {
            if (!File.Exists(filepath))
                throw new FileNotFoundException("Access can't find the database file.", filepath);
            CurrentProject.FullName = filepath;
            OpenDatabase?.Invoke();
        }

        public void CloseCurrentDatabase()
        {
            CurrentProject.FullName = "";
            CloseDatabase?.Invoke();
        }
    }

    public class Application : _Application
    {
    }

    /// <summary>The database open in Access; empty and not connected when none is open.</summary>
    public class CurrentProject
    {
        public string FullName { get; internal set; } = "";

        public bool IsConnected => FullName != "";
    }
}
