using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.util;
using Microsoft.Office.Interop.MSProject;

namespace NORMETORProjectAddIn
{
    /// <summary>
    /// Runs the add-in's jobs through the forms (see EditAddInHandler) on Project's projects.
    /// Project saves, opens and closes through the application and acts on the active project,
    /// which is the one the buttons pass.
    /// </summary>
    public class QuasaToAddIn : EditAddInHandler
    {
        /// <summary>
        /// Set by showTreeForm; it is uploaded when a folder is accepted.
        /// </summary>
        private Project project = null;

        public QuasaToAddIn(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML) : base(dictionary, configXML, docXML, AddinModule.appPath, "project")
        {
        }

        protected override NORMETORWebservice webservice
        {
            get { return AddinModule.normetorWebservice; }
            set { AddinModule.normetorWebservice = value; }
        }

        protected override void loadDictionary()
        {
            AddinModule.instance.loadDictionary();
        }

        protected override void refreshCaptions()
        {
            AddinModule.instance.refresh();
        }

        public void showTreeForm(Project project)
        {
            this.project = project;
            showTreeForm();
        }

        protected override string saveDocument()
        {
            AddinModule.getInstance().MSProjectApp.FileSave();
            return project.FullName;
        }

        public void checkin(Project project)
        {
            release(project.FullName, close, true);
        }

        public void cancelCheckout(Project project)
        {
            release(project.FullName, close, false);
        }

        /// <summary>
        /// Saves and closes the active project.
        /// </summary>
        private void close()
        {
            AddinModule.getInstance().MSProjectApp.FileCloseEx(PjSaveType.pjSave);
        }

        protected override void open(string localFileName)
        {
            AddinModule.getInstance().MSProjectApp.FileOpenEx(localFileName);
        }
    }
}
