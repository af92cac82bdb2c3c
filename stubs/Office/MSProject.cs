// Stands in for Microsoft.Office.Interop.MSProject: Project holding real .mpp files. A project is its
// file, which the user's edits change: FileSave leaves it so, FileSaveAs copies it; opening a
// project activates its window (WindowActivate) and closing raises ProjectBeforeClose, as Project does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
    public enum PjSaveType
    {
        pjDoNotSave = 0,
        pjSave = 1,
        pjPromptSave = 2
    }

    /// <summary>The Project application: its open projects, the active one, and its events.</summary>
    public class _MSProject
    {
        internal readonly List<Project> list = new List<Project>();
        private Project active;

        public _MSProject()
        {
            Projects = new Projects(this);
        }

        public Projects Projects { get; }

        /// <summary>The project whose window was last activated; fails when none is open.</summary>
        public Project ActiveProject => active ?? throw new COMException("The method is not available in this situation.");

        public event Action<Project> WindowActivate;
        public event Action<Project> ProjectBeforeClose;

        /// <summary>Opens the file as a new project and activates its window.</summary>
        public bool FileOpenEx(object Name)
        {
            Project project = new Project((string)Name);
            list.Add(project);
            Activate(project);
            return true;
        }

        public bool FileSave()
        {
            ActiveProject.Save();
            return true;
        }

        /// <summary>Copies the active project's file to Name, which becomes its file.</summary>
        public bool FileSaveAs(object Name)
        {
            if ((string)Name != ActiveProject.FullName)
                File.Copy(ActiveProject.FullName, (string)Name, true);
            ActiveProject.FullName = (string)Name;
            return true;
        }

        /// <summary>Closes the active project, saving it first when Save is pjSave.</summary>
        public bool FileCloseEx(PjSaveType Save = PjSaveType.pjPromptSave, object NoAuto = null, object CheckIn = null)
        {
            Project project = ActiveProject;
            ProjectBeforeClose?.Invoke(project);
            if (Save == PjSaveType.pjSave)
                project.Save();
            list.Remove(project);
            Activate(list.Count > 0 ? list[list.Count - 1] : null);
            return true;
        }

        private void Activate(Project project)
        {
            active = project;
            if (project != null)
                WindowActivate?.Invoke(project);
        }
    }

    public class Application : _MSProject
    {
    }

    public class Projects
    {
        private readonly _MSProject app;

        internal Projects(_MSProject app)
        {
            this.app = app;
        }

        public int Count => app.list.Count;
    }

    public class Project
    {
        internal Project(string fullName)
        {
            FullName = fullName;
        }

        /// <summary>The path of the file on disk.</summary>
        public string FullName { get; internal set; }

        public string Name => Path.GetFileName(FullName);

        /// <summary>The user's edits are in the file itself, which saving leaves as it is.</summary>
        internal void Save()
        {
        }
    }
}
