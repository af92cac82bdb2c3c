using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.util;
using Microsoft.Office.Interop.Access;

namespace NORMETORAccessAddIn
{
    /// <summary>
    /// Runs the add-in's jobs through the forms (see AddInHandler): Configure, and Add, which
    /// uploads the file of the database open in Access.
    /// </summary>
    public class QuasaToAddIn : AddInHandler
    {
        /// <summary>
        /// Set by showTreeForm; its database is uploaded when a folder is accepted.
        /// </summary>
        private Application application = null;

        public QuasaToAddIn(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML) : base(dictionary, configXML, docXML, AddinModule.appPath)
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

        public void showTreeForm(Application application)
        {
            this.application = application;
            showTreeForm();
        }

        /// <summary>
        /// Access writes to the database file itself (the user was asked to save the open
        /// objects), so the file is uploaded as it is.
        /// </summary>
        protected override string saveDocument()
        {
            return application.CurrentProject.FullName;
        }
    }
}
