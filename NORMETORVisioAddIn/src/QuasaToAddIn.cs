/*
 * Adapts the shared edit handler to Visio by supplying the Visio-specific steps: saving, closing
 * and opening drawings, and reaching the module's shared web service client, dictionary loader and
 * caption refresh. showTreeForm(Document) stores the drawing that saveDocument later saves,
 * returning its full path. Checkin and cancel checkout hand release the drawing's path plus a
 * callback that saves and closes it.
 */
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.util;
using Microsoft.Office.Interop.Visio;

namespace NORMETORVisioAddIn
{
    /// <summary>
    /// Runs the add-in's jobs through the forms (see EditAddInHandler) on Visio's drawings.
    /// </summary>
    public class QuasaToAddIn : EditAddInHandler
    {
        /// <summary>
        /// Set by showTreeForm; it is uploaded when a folder is accepted.
        /// </summary>
        private Document document = null;

        public QuasaToAddIn(DictionaryHelper dictionary, ConfigXML configXML, DocumentXML docXML) : base(dictionary, configXML, docXML, AddinModule.appPath, "visio")
        {
        }

        /// <summary>
        /// The client lives on AddinModule, so setting it here replaces the one the whole module
        /// uses.
        /// </summary>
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

        public void showTreeForm(Document document)
        {
            this.document = document;
            showTreeForm();
        }

        /// <summary>
        /// document stays null until showTreeForm(Document) has run, so this must not be reached
        /// before that.
        /// </summary>
        protected override string saveDocument()
        {
            document.Save();
            return document.FullName;
        }

        public void showExplorerForm(Documents documents)
        {
            showExplorerForm();
        }

        public void checkin(Document document)
        {
            // Differs from cancelCheckout only in the last argument passed to release.
            release(document.FullName, () => close(document), true);
        }

        public void cancelCheckout(Document document)
        {
            release(document.FullName, () => close(document), false);
        }

        private static void close(Document document)
        {
            // Saving first writes any edits to the local file before the drawing closes.
            document.Save();
            document.Close();
        }

        protected override void open(string localFileName)
        {
            AddinModule.getInstance().VisioApp.Documents.Open(localFileName);
        }
    }
}
