using System;
using TWAIN;

namespace com.quasato.twain
{
    /// <summary>
    /// TWAIN session of a window: opens the source manager for it, lets the user choose a source
    /// and keeps the chosen source's name ("" while none is chosen).
    /// </summary>
    public class Twain
    {
        private SourceManager manager = new SourceManager();
        private String currentName = "";

        public bool Init(IntPtr hwnd)
        {
            return manager.Open(hwnd);
        }

        /// <summary>
        /// Shows the manager's source selection; cancelling keeps the current source.
        /// </summary>
        public void Select()
        {
            String chosen = manager.UserSelect();
            if (chosen != null)
            {
                currentName = chosen;
            }
        }

        public String GetCurrentName()
        {
            return currentName;
        }

        /// <summary>
        /// Makes the source of that name the current one; false when no such source exists.
        /// </summary>
        public bool SelectByName(String name)
        {
            if (!manager.GetSources().Contains(name))
            {
                return false;
            }
            currentName = name;
            return true;
        }
    }
}
