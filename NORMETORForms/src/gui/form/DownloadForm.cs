using com.quasato.sdk4csharp;
using com.quasato.util;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    /// <summary>
    /// The relation-group download of the Word task pane's Relations tab. That tab is removed
    /// when the pane loads, so the form is only built and translated, never shown.
    /// </summary>
    public class DownloadForm : Form
    {
        private NORMETORWebservice webservice;
        private DictionaryHelper dictionary;

        public DownloadForm(NORMETORWebservice webservice, DictionaryHelper dictionary)
        {
            this.webservice = webservice;
            this.dictionary = dictionary;
        }

        public void langRefresh()
        {
            Text = dictionary.getTranslation("adxwordtaskpane.tabpage.relation.caption");
        }
    }
}
