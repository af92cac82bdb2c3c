using com.quasato.sdk4csharp;
using com.quasato.util;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    /// <summary>
    /// The relation-group picker of the Word task pane's Relations tab (FindGroupSelectHandler).
    /// That tab is removed when the pane loads, so the form is only built and translated, never
    /// shown.
    /// </summary>
    public class FindGroupSelectForm : Form
    {
        private FindGroupSelectHandler handler;
        private DictionaryHelper dictionary;
        private NORMETORWebservice webservice;
        private string docUuid;

        public FindGroupSelectForm(FindGroupSelectHandler handler, DictionaryHelper dictionary, NORMETORWebservice webservice)
        {
            reload(handler, dictionary, webservice, null);
        }

        public void reload(FindGroupSelectHandler handler, DictionaryHelper dictionary, NORMETORWebservice webservice, string docUuid)
        {
            this.handler = handler;
            this.dictionary = dictionary;
            this.webservice = webservice;
            this.docUuid = docUuid;
        }

        public void langRefresh()
        {
            Text = dictionary.getTranslation("adxwordtaskpane.tabpage.relation.caption");
        }
    }
}
