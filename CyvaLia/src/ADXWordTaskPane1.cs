/*
 * Drives a Word task pane that shows one repository document through a web service client. The
 * document is the last entry of the local document list, taken once at construction. The
 * constructor reads the shared config, loads a translation dictionary, builds the client and the
 * dialogs that share it, then fills the Properties and Notes tabs and adds one tab per property
 * group. Each edit (keyword, category, title, note, group values) goes to the service first, and
 * the affected view is then reloaded from the service, so the grids show server state rather than
 * local guesses. Property-group tabs are tracked in activeTabs and rebuilt as a set, and the
 * designer's Relations tab is taken off the tab control on Load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AddinExpress.WD;
using Microsoft.Win32;
using CyvaLia.bean;
using CyvaLia.util;
using System.IO;
using System.Reflection;
using com.quasato.util;
using com.quasato.sdk4csharp.util;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.form;
using com.quasato.sdk4csharp.definition;
using com.quasato.gui.control;
using com.quasato.gui.form;
using com.quasato.bean;
using Path = System.IO.Path;
using com.quasato.sdk4csharp.bean.conf;

namespace CyvaLia
{
    public partial class ADXWordTaskPane1 : ADXWordTaskPane, CyvaLia.CategoriesFormHandler, com.quasato.gui.form.FilterHandler, com.quasato.gui.form.FindGroupSelectHandler
    {
        /// <summary>
        /// Static, so every pane in the process shares one config object. The host, user and
        /// password read from it during construction decide which service client this pane uses for
        /// its whole life.
        /// </summary>
        public static ConfigXML configXML = new ConfigXML();
        /// <summary>
        /// Encoding passed to both DictionaryHelper constructors in loadDictionary when the
        /// .properties dictionary is read from a file or from the embedded resource.
        /// </summary>
        public static System.Text.Encoding iso_8859_1 = System.Text.Encoding.GetEncoding("iso-8859-1");
        /// <summary>
        /// Local document list. The constructor refreshes it once and takes its last entry as the
        /// document this pane shows.
        /// </summary>
        DocumentXML docXML;
        /// <summary>
        /// Maximum length handed to PathUtils.shortenPath for the folder label and the category
        /// cells. Relation titles use 30 instead.
        /// </summary>
        private int shortenPath = 100;
        /// <summary>
        /// Paints the property-group form controls and keeps the registries that button_MouseClick
        /// reads and then empties: controls by group name, combo selections and required controls.
        /// </summary>
        private CyvaLia.util.PaintControls paintControls;
        /// <summary>
        /// Tab pages created by showTabGroups, one per property group. clearTabs disposes them
        /// before the groups are painted again.
        /// </summary>
        private List<TabPage> activeTabs;
        /// <summary>
        /// Path of the note being edited. The edit cell click sets it, buttonUpdate_Click sends it,
        /// and buttonCancel_Click resets it to empty.
        /// </summary>
        private String noteId;
        /// <summary>
        /// One Filter object is reused by every find button. Each click overwrites its four show
        /// flags and its extension before handing it to filterForm, so no earlier choice carries
        /// over.
        /// </summary>
        private Filter filter = null;
        private DictionaryHelper dictionary = null;
        /// <summary>
        /// Author id whose notes show the raw id instead of a name looked up through getName.
        /// </summary>
        private String SYSTEM_USER = "system";
        /// <summary>
        /// Single service client created in the constructor and shared with all dialogs. It is also
        /// cast to BaseDocument and BasePropertyGroup for the title and group calls, so the
        /// factory's object must implement those interfaces as well.
        /// </summary>
        private com.quasato.sdk4csharp.NORMETORWebservice webservice;
        /// <summary>
        /// Path of the current document, from getPath. Every keyword, category, note, title and
        /// group call uses it as the document key. It stays null when the local list is empty.
        /// </summary>
        private String docId;
        /// <summary>
        /// UUID of the current document. It is only handed on to findGroupSelectForm.
        /// </summary>
        private String docUuid;
        /// <summary>
        /// Category root. refreshCategoryList strips it from paths for display, and
        /// dataGridViewCategories_CellClick puts it back before removeCategory when needed.
        /// </summary>
        private const String rootFolderCategories = "/normetor:categories/";
        /// <summary>
        /// Directory of the add-in. The constructor sets it before loadDictionary builds the
        /// dictionary file path from it.
        /// </summary>
        public static string appPath;

        // Forms from java
        private CategoriesForm categoryForm;
        /// <summary>
        /// Each dialog is built once in the constructor and reused for every opening, with this
        /// pane passed as its callback handler.
        /// </summary>
        private FilterForm filterForm;
        private FindGroupSelectForm findGroupSelectForm;
        private DownloadForm downloadForm;

        /// <summary>
        /// The order of steps matters. The dictionary must exist before the dialogs are built, and
        /// the dialogs before langRefresh, which reloads and relabels them. paintControls must
        /// exist before showTabGroups paints group controls into it.
        /// </summary>
        public ADXWordTaskPane1()
        {
            InitializeComponent();
            docXML = new DocumentXML();
            // The base directory normally ends with a separator, so GetDirectoryName yields that
            // same folder without it. Example: "C:\AddIn\" gives "C:\AddIn".
            appPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
            // Read first, so loadDictionary takes the language saved now and not the one the
            // shared static config held when it was last read.
            configXML.ReadConfig();
            loadDictionary();
            // The client is built once, from the credentials read just above. A later change to
            // host or user in the config does not reach this pane's client.
            webservice = com.quasato.sdk4csharp.NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
            categoryForm = new CategoriesForm(this, webservice, configXML, dictionary);
            filterForm = new FilterForm(this, dictionary, webservice);
            findGroupSelectForm = new FindGroupSelectForm(this, dictionary, webservice);
            downloadForm = new DownloadForm(webservice, dictionary);
            langRefresh();
            paintControls = new PaintControls(dictionary);
            activeTabs = new List<TabPage>();
            // Refresh the list before reading it, so the document picked below is the newest entry
            // known locally.
            docXML.refresh();
            List<XMLDocumentBean> documentList = docXML.getDocumentList();
            if (documentList != null && documentList.Count > 0)
            {
                // The last entry is taken as the current document. Example: with three entries,
                // index 2 is used. With a null or empty list nothing is fetched, and the labels
                // keep their designer text.
                XMLDocumentBean doc = documentList[(documentList.Count - 1)];
                docId = doc.getPath();
                docUuid = doc.getUUID();
                showProperties(doc.getPath());
                showNotes(doc.getPath());
                showTabGroups(doc.getPath());
            }
            filter = new Filter();
            // The three relation sub-panels start hidden.
            panelRelation.Visible = false;
            panelFind.Visible = false;
            panelMany.Visible = false;
        }

        /// <summary>
        /// Tries three sources in turn: the file next to the add-in, then the copy embedded in the
        /// assembly, then an empty DictionaryHelper. Afterwards dictionary is never null, so
        /// getTranslation calls elsewhere need no null check.
        /// </summary>
        private void loadDictionary()
        {
            RegistryKey locateAppPath = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders\\");
            try
            {
                // Example: with appPath "C:\AddIn" and language "en", the file is
                // "C:\AddIn\NORMETORAddin-en.properties".
                String localPath = appPath + "\\" + "NORMETORAddin-" + configXML.getLanguage() + ".properties";
                // A missing or unreadable file throws here and is only logged, which lets the
                // resource fallback below run.
                dictionary = new com.quasato.util.DictionaryHelper(localPath, iso_8859_1);
            }
            catch (Exception e)
            {
                Logger.Instance.error("Error loading file system dictionary", e);
            }

            // Falls back to the embedded copy when the file left no usable dictionary, either
            // because it threw or because it held no entries.
            if (dictionary == null || dictionary.isEmpty())
            {
                try
                {
                    // Manifest resource names are the default namespace plus folder plus file
                    // name. Example: language "en" gives
                    // "CyvaLia.resources.NORMETORAddin-en.properties".
                    String resourcePath = "CyvaLia.resources.NORMETORAddin-" + configXML.getLanguage() + ".properties";
                    using (System.IO.Stream resource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath))
                    {
                        dictionary = new com.quasato.util.DictionaryHelper(resource, iso_8859_1);
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.error("Error loading resource dictionary", e);
                }
            }

            // Last resort, so the rest of the pane still runs with no translations loaded.
            if (dictionary == null)
            {
                dictionary = new com.quasato.util.DictionaryHelper();
            }
        }

        /// <summary>
        /// Public entry point for a language change. It rebuilds the dictionary from the language
        /// in the config and relabels the pane. paintControls and categoryForm keep the dictionary
        /// instance they received at construction.
        /// </summary>
        public void reload()
        {
            loadDictionary();
            langRefresh();
        }

        /// <summary>
        /// Can be called repeatedly. Captions are overwritten, and the relation type combo is
        /// cleared before it is filled, so its items never pile up.
        /// </summary>
        public void langRefresh()
        {
            //			Tabs
            tabPageProperties.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.caption");
            tabPageNotes.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.notes.caption");

            //			Property Tab
            labelTagUuid.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.uuid");
            labelTagName.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.name");
            labelTagTitle.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.title");
            labelTagFolder.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.folder");
            labelTagSize.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.size");
            labelTagVersion.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.version");
            labelTagLanguage.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.language");
            labelTagCreated.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.created");
            labelTagLasMidified.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.lastModified");
            labelTagMimeType.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.mimeType");
            labelTagKeywords.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.keywords");
            labelTagStatus.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.status");
            labelTagSubscribed.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.subscribed");
            labelTagSubscriptors.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.subscriptors");
            labelTagCategories.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.categories");
            labelTagHistorySize.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.label.historySize");

            //			Button
            toolTip1.SetToolTip(buttonEditTitle, dictionary.getTranslation("adxwordtaskpane.tabpage.properties.button.editTitle"));

            //			Notes
            buttonAdd.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.notes.button.add");
            buttonUpdate.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.notes.button.edit");
            buttonCancel.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.notes.button.cancel");
            labelAddNote.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.notes.label.addNote");


            //Relation
            tabPageRelations.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.relation.caption");
            // Clearing the items also drops the current selection. Index 0 is the empty entry,
            // followed by bidirectional (1), parent (2), child (3) and many (4).
            // tabControl1_SelectedIndexChanged and buttonAddGroup_Click reset the combo to index
            // 0.
            this.comboBoxRelationType.Items.Clear();
            this.comboBoxRelationType.Items.AddRange(new Object[] { "", dictionary.getTranslation("adxwordtaskpane.tabpage.relation.type.bidirectional"),
                                                        dictionary.getTranslation("adxwordtaskpane.tabpage.relation.type.parent"),
                                                        dictionary.getTranslation("adxwordtaskpane.tabpage.relation.type.child"),
                                                        dictionary.getTranslation("adxwordtaskpane.tabpage.relation.type.many")
            });
            labelRelationType.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.relation.label.type");
            labelRelation.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.relation.label.title");

            // Each dialog receives the current dictionary and client before it relabels itself, so
            // after reload it shows the new language too.
            filterForm.reload(this, dictionary, webservice);
            filterForm.langRefresh();
            findGroupSelectForm.reload(this, dictionary, webservice, docUuid);
            findGroupSelectForm.langRefresh();
            downloadForm.langRefresh();
        }

        /// <summary>
        /// Runs after the constructor has painted the group tabs, so the stored combo selections
        /// can now be applied to those controls.
        /// </summary>
        private void ADXWordTaskPane1_Load(object sender, EventArgs e)
        {
            optionSelectCombobox();
            optionMultiSelectCombobox();
            // The Relations tab is only removed from the tab control, not disposed, and its field
            // still refers to it.
            tabControl1.TabPages.Remove(tabPageRelations);
        }

        /// <summary>
        /// getComboboxOptionSelectList maps each painted single-choice combo to its stored value.
        /// Every key is cast to ComboBox, so that registry must hold only ComboBoxes.
        /// </summary>
        private void optionSelectCombobox()
        {
            Logger.Instance.info("QuasaTo[Office Word] Load: option selects comboboxes");
            Dictionary<Control, String> cboOptionList = paintControls.getComboboxOptionSelectList();

            foreach (KeyValuePair<Control, String> kvp in cboOptionList)
            {
                ComboBox cbo = (ComboBox)kvp.Key;
                // Selection is by value, not by display text or index.
                cbo.SelectedValue = kvp.Value;
            }
        }

        /// <summary>
        /// Each stored value is a semicolon-separated list. Example: "red; blue" splits into "red"
        /// and " blue"; each part is trimmed, and every item whose Value equals it is checked.
        /// Items not named are left as they are and are not unchecked.
        /// </summary>
        private void optionMultiSelectCombobox()
        {
            Logger.Instance.info("QuasaTo[Office Word] Load: option selects comboboxes");
            Dictionary<Control, String> cboMultiOptionList = paintControls.getComboboxMultiOptionSelectList();
            foreach (KeyValuePair<Control, String> kvp in cboMultiOptionList)
            {
                com.quasato.gui.control.CheckComboBox cbo = (com.quasato.gui.control.CheckComboBox)kvp.Key;
                // An empty stored value splits into one empty token, which matches only an item
                // whose Value is empty.
                String[] valueSelected = kvp.Value.Split(";".ToCharArray());
                foreach (String valSelect in valueSelected)
                {
                    for (int i = 0; i < cbo.Items.Count; i++)
                    {
                        ComboboxItem item = (ComboboxItem)cbo.Items[i];
                        // Only the stored token is trimmed. Item values are compared exactly and
                        // case-sensitively.
                        if (item.Value.Equals(valSelect.Trim()))
                        {
                            cbo.SetItemChecked(i, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The parameter receives docId (a document path) from the constructor, and it is passed
        /// as-is to every web service call.
        /// </summary>
        public void showProperties(String docPath)
        {
            Logger.Instance.info("Show document properties");
            // This fetch feeds the labels. refreshKeywordList and refreshCategoryList each fetch
            // the same properties again, so one call makes three property requests.
            Document document = webservice.getDocumentProperties(docPath);
            // Created shows the author; Last modified the author of the current version; the
            // status the configured user, who checked this document out to open it here.
            String name = webservice.getName(document.author);
            String modifier = webservice.getName(document.actualVersion.author);
            String holder = webservice.getName(configXML.getUser());
            labelUuid.Text = document.uuid;
            // The name label shows only the document name from the path. The folder label shows
            // the parent path shortened to shortenPath characters, and its tooltip holds the full
            // document path.
            labelName.Text = PathUtils.getDocumentName(document.path);
            labelTitle.Visible = true;
            labelTitle.Text = document.title;
            labelFolder.Text = PathUtils.shortenPath(PathUtils.getParent(document.path), shortenPath);
            toolTip1.SetToolTip(labelFolder, document.path);
            double size = document.actualVersion.size;
            labelSize.Text = FileUtil.formatSize(size);
            labelVersion.Text = document.actualVersion.name;
            // The language code is turned into a Spanish language name by ISO639_1.
            labelLanguage.Text = ISO639_1(document.language);
            // Example: the creation timestamp, then the translated "by" text, then the resolved
            // name, all separated by single spaces.
            labelCreated.Text = document.created.ToString() + " " + dictionary.getTranslation("adxwordtaskpane.tabpage.properties.msg.status.by") + " " + name;
            labelLastModified.Text = document.lastModified.ToString() + " " + dictionary.getTranslation("adxwordtaskpane.tabpage.properties.msg.status.by") + " " + modifier;

            labelMimeType.Text = document.mimeType;
            // checkedOut is tested first, so a document both checked out and locked shows the edit
            // text. Available is shown only when neither flag is set. Both non-available texts end
            // with holder.
            if (document.checkedOut)
            {
                labelStatus.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.msg.status.edit") + " " + holder;
            }
            else
            {
                if (document.locked)
                {
                    labelStatus.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.msg.status.locked") + " " + holder;
                }
                else
                {
                    labelStatus.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.msg.status.available");
                }
            }
            if (document.subscribed)
            {
                labelSubscribed.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.msg.subscribed.yes");
            }
            else
            {
                labelSubscribed.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.properties.msg.subscribed.no");
            }

            // The version history size comes from a separate service call and uses the same size
            // formatting as the current version.
            double versionHistorySize = webservice.getVersionHistorySize(docPath);
            labelHistorySize.Text = FileUtil.formatSize(versionHistorySize);

            // The list is hidden unless there are subscriptors. New names are appended to its
            // items, which only clearPropertyTab empties.
            listBoxSubscriptors.Visible = false;
            List<String> sbrs = document.subscriptors;

            if (sbrs != null && sbrs.Count > 0)
            {
                listBoxSubscriptors.Visible = true;
                foreach (String sbr in sbrs)
                {
                    listBoxSubscriptors.Items.Add(sbr);
                }
            }
            refreshKeywordList(docPath);
            refreshCategoryList(docPath);
        }

        /// <summary>
        /// Blanks every value label and empties the keyword, category and notes grids, then
        /// disposes the group tabs through clearTabs. docId is left as it was, so later edits still
        /// go to the previous document.
        /// </summary>
        public void clearPropertyTab()
        {
            Logger.Instance.info("Clear property tab");
            labelUuid.Text = String.Empty;
            labelName.Text = String.Empty;
            labelTitle.Visible = true;
            labelTitle.Text = String.Empty;
            labelFolder.Text = String.Empty;
            toolTip1.SetToolTip(labelFolder, String.Empty);
            labelSize.Text = String.Empty;
            labelVersion.Text = String.Empty;
            labelLanguage.Text = String.Empty;
            labelCreated.Text = String.Empty;
            labelLastModified.Text = String.Empty;
            labelMimeType.Text = String.Empty;
            labelStatus.Text = String.Empty;
            labelSubscribed.Text = String.Empty;
            labelHistorySize.Text = String.Empty;
            listBoxSubscriptors.Visible = false;
            listBoxSubscriptors.Items.Clear();
            dataGridViewKeywords.Rows.Clear();
            dataGridViewCategories.Rows.Clear();
            dataGridViewNotes.Rows.Clear();
            clearTabs();
        }

        /// <summary>
        /// Maps a two-letter language code to a lower-case Spanish language name. Example: "fr"
        /// returns "francés". Any code not listed, null included, falls past the switch and returns
        /// "Inglés".
        /// </summary>
        private string ISO639_1(String lng)
        {
            switch (lng)
            {
                case "sq":
                    return "albanés";
                case "de":
                    return "alemán";
                case "ar":
                    return "árabe";
                case "be":
                    return "bielorruso";
                case "bg":
                    return "búlgaro";
                case "ca":
                    return "catalán";
                case "cs":
                    return "checo";
                case "zh":
                    return "chino";
                case "ko":
                    return "coreano";
                case "hr":
                    return "croata";
                case "da":
                    return "danés";
                case "sk":
                    return "eslovaco";
                case "sl":
                    return "esloveno";
                case "es":
                    return "español";
                case "et":
                    return "estonio";
                case "fi":
                    return "finés";
                case "fr":
                    return "francés";
                case "el":
                    return "griego";
                case "he":
                    return "hebreo";
                case "hi":
                    return "hindi";
                case "hu":
                    return "húngaro";
                case "id":
                    return "indonesio";
                case "en":
                    return "inglés";
                case "ga":
                    return "irlandés";
                case "it":
                    return "italiano";
                case "ja":
                    return "japonés";
                case "lv":
                    return "letón";
                case "lt":
                    return "lituano";
                case "mk":
                    return "macedonio";
                case "ms":
                    return "malayo";
                case "mt":
                    return "maltés";
                case "nl":
                    return "neerlandés";
                case "no":
                    return "noruego";
                case "pl":
                    return "polaco";
                case "pt":
                    return "portugués";
                case "ro":
                    return "rumano";
                case "ru":
                    return "ruso";
                case "sr":
                    return "serbio";
                case "sv":
                    return "sueco";
                case "th":
                    return "tailandés";
                case "tr":
                    return "turco";
                case "uk":
                    return "ucraniano";
                case "vi":
                    return "vietnamita";
            }

            return "Inglés";
        }
        #region Keywords

        private void textBoxKeyword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.Return converts to the carriage-return character, which is what KeyPress
            // reports for the Enter key.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                addKeyword();
            }
        }

        /// <summary>
        /// Sends the text exactly as typed, surrounding spaces included. An empty box does nothing.
        /// The grid is reloaded from the server, and the box is cleared only after the add call has
        /// returned.
        /// </summary>
        private void addKeyword()
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: add keyword");
            if (textBoxKeyword.Text != null && textBoxKeyword.Text != String.Empty)
            {
                webservice.addKeyword(docId, textBoxKeyword.Text);
                refreshKeywordList(docId);
                textBoxKeyword.Clear();
            }
        }

        private void buttonKeywordAdd_Click(object sender, EventArgs e)
        {
            addKeyword();
        }

        private void buttonKeywordRemove_Click(object sender, EventArgs e)
        {
        }

        private void ToolStripMenuItemRemove_Click(object sender, EventArgs e)
        {
        }

        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            addKeyword();
        }
        #endregion

        #region Categories

        /// <summary>
        /// Modal. The dialog reports back through categoriesFormButtonAccepted or
        /// categoriesFormButtonCanceled, and both hide it, which ends ShowDialog.
        /// </summary>
        private void buttonSelectCategory_Click(object sender, EventArgs e)
        {
            categoryForm.ShowDialog();
        }

        /// <summary>
        /// Callback from CategoriesForm. categoryPath is the chosen category path and is added to
        /// the current document.
        /// </summary>
        public void categoriesFormButtonAccepted(String categoryPath)
        {
            // The category is added before the dialog is hidden, and the grid is then rebuilt from
            // the server.
            webservice.addCategory(docId, categoryPath);
            categoryForm.Hide();
            refreshCategoryList(docId);
        }

        /// <summary>
        /// Hides the dialog so ShowDialog returns. Nothing is sent to the service.
        /// </summary>
        public void categoriesFormButtonCanceled()
        {
            categoryForm.Hide();
        }

        private void dataGridViewKeywords_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Applies only to body cells of the delete column. The header row (RowIndex -1) and
            // the row-header column (ColumnIndex -1) keep default painting.
            if (e.ColumnIndex >= 0 && dataGridViewKeywords.Columns[e.ColumnIndex].Name == "ColumnDeleteKeyword" && e.RowIndex >= 0)
            {
                // Paints the normal cell background and border first, then draws the delete icon 3
                // pixels in from the top-left corner. Handled stops the grid from painting over
                // the icon.
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                DataGridViewButtonCell cellButton = dataGridViewKeywords.Rows[e.RowIndex].Cells["ColumnDeleteKeyword"] as DataGridViewButtonCell;
                e.Graphics.DrawIcon(global::CyvaLia.Properties.Resources.delete1, (e.CellBounds.Left + 3), (e.CellBounds.Top + 3));
                e.Handled = true;
            }
        }

        private void dataGridViewCategories_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Same painting as the keyword grid, applied to the remove column of the category
            // grid.
            if (e.ColumnIndex >= 0 && dataGridViewCategories.Columns[e.ColumnIndex].Name == "ColumnAction" && e.RowIndex >= 0)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                DataGridViewButtonCell cellButton = dataGridViewCategories.Rows[e.RowIndex].Cells["ColumnAction"] as DataGridViewButtonCell;
                e.Graphics.DrawIcon(global::CyvaLia.Properties.Resources.delete1, (e.CellBounds.Left + 3), (e.CellBounds.Top + 3));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rebuilds the grid from the server: clear it, add one blank row per keyword in a single
        /// call, then fill the rows by index in service order. Example: three keywords fill rows 0,
        /// 1 and 2.
        /// </summary>
        private void refreshKeywordList(String docPath)
        {
            Logger.Instance.info("QuasaTo[Office Word] Load: keywords");
            Document doc = webservice.getDocumentProperties(docPath);
            dataGridViewKeywords.Rows.Clear();
            if (doc.keywords != null && doc.keywords.Count > 0)
            {
                dataGridViewKeywords.Rows.Add(doc.keywords.Count);
                int i = 0;
                foreach (String keyword in doc.keywords)
                {
                    dataGridViewKeywords.Rows[i].Cells["ColumnKeyword"].Value = keyword;
                    i++;
                }
            }
        }

        /// <summary>
        /// Rebuilt the same way as the keyword grid: one row per category in service order, filled
        /// by index.
        /// </summary>
        private void refreshCategoryList(String docPath)
        {
            Logger.Instance.info("QuasaTo[Office Word] Load: categories");
            Document doc = webservice.getDocumentProperties(docPath);
            dataGridViewCategories.Rows.Clear();
            if (doc.categories != null && doc.categories.Count > 0)
            {
                dataGridViewCategories.Rows.Add(doc.categories.Count);
                int i = 0;
                foreach (Folder folder in doc.categories)
                {
                    // Displays the path with the category root removed. Example:
                    // "/normetor:categories/Sales/2020" shows as "Sales/2020", shortened to 100 chars.
                    // The full path is kept in the tooltip.
                    dataGridViewCategories.Rows[i].Cells["ColumnCategory"].Value = PathUtils.shortenPath(folder.path.Replace(rootFolderCategories, ""), shortenPath);
                    // The tooltip keeps folder.path unchanged. The remove click reads it back,
                    // because the cell text has the root stripped and may be shortened.
                    dataGridViewCategories.Rows[i].Cells["ColumnCategory"].ToolTipText = folder.path;
                    i++;
                }
            }
        }

        /// <summary>
        /// Every cell click writes the log line, but only a click in the action column removes
        /// anything.
        /// </summary>
        private void dataGridViewCategories_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: remove category");
            if (dataGridViewCategories.Columns[e.ColumnIndex].Name == "ColumnAction")
            {
                // This reads the tooltip that holds the full path, not the displayed text that
                // is stripped and may be shortened.
                String category = dataGridViewCategories.Rows[e.RowIndex].Cells["ColumnCategory"].ToolTipText;
                // The first five chars of the root are "/normetor:". Values that already look absolute
                // are sent as-is; anything else gets the root prefixed back on.
                if (category.StartsWith(rootFolderCategories.Substring(0, 5)))
                {
                    // Substring(0, 5) of the root is "/norm", so any stored path beginning with
                    // those five characters is sent unchanged.
                    webservice.removeCategory(docId, category);
                }
                else
                {
                    // Other values get the root put back on. Example: "Sales/2020" becomes
                    // "/normetor:categories/Sales/2020".
                    webservice.removeCategory(docId, (rootFolderCategories + category));
                }
                refreshCategoryList(docId);
            }
        }

        private void dataGridViewKeywords_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: remove keyword");
            // The keyword is removed by the text shown in its row. The grid is then reloaded, so
            // the row disappears only once the service has dropped it.
            if (dataGridViewKeywords.Columns[e.ColumnIndex].Name == "ColumnDeleteKeyword")
            {
                webservice.removeKeyword(docId, dataGridViewKeywords.Rows[e.RowIndex].Cells["ColumnKeyword"].Value.ToString());
                refreshKeywordList(docId);
            }
        }
        #endregion

        #region Title
        /// <summary>
        /// Enters edit mode: the label is hidden, the box is shown, and the edit button stays
        /// disabled until setTitle succeeds.
        /// </summary>
        private void buttonEditTitle_Click(object sender, EventArgs e)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: edit title");
            buttonEditTitle.Enabled = false;
            labelTitle.Visible = false;

            // The box is filled from the label only when the label has text. Otherwise it keeps
            // whatever it already held.
            if (labelTitle.Text != null && labelTitle.Text != String.Empty)
            {
                textBoxTitle.Text = labelTitle.Text;
            }
            textBoxTitle.Visible = true;
        }

        private void textBoxTitle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                setTitle();
            }
        }

        /// <summary>
        /// Read-modify-write: fetch the full properties, change only the title, write the whole
        /// object back through the BaseDocument cast, then read the title again for the label. An
        /// empty title is accepted. On any exception the message is shown and edit mode stays on,
        /// so Enter can be pressed again.
        /// </summary>
        private void setTitle()
        {
            try
            {
                Logger.Instance.info("QuasaTo[Office Word] User action: set title");
                if (textBoxTitle.Text != null)
                {
                    Document doc = webservice.getDocumentProperties(docId);
                    doc.title = textBoxTitle.Text;
                    ((BaseDocument)webservice).setProperties(doc);
                    textBoxTitle.Clear();
                    textBoxTitle.Visible = false;

                    // The label shows the title as the service now stores it, not the typed text.
                    labelTitle.Text = webservice.getDocumentProperties(docId).title;
                    labelTitle.Visible = true;

                    buttonEditTitle.Enabled = true;
                }
            }
            catch (Exception e)
            {
                Logger.Instance.error(e.Message);
                MessageBox.Show(e.Message);
            }
        }

        #endregion


        /// <summary>
        /// Paints one group's form elements down a single column at x 10 and returns the y of the
        /// last element. The first element sits at y 25 and each next one 25 lower; a TextArea
        /// reserves 80 more. Example: Text, TextArea, Text gives y 25, 50 (then 130) and 155, and
        /// 155 is returned. With no elements it returns 0.
        /// </summary>
        private int showMetaData(Panel panel, String docPath, String groupName)
        {
            // AutoSize lets the panel grow to fit whatever paintControls places in it.
            panel.AutoSize = true;

            int locationX = 10;
            int locationY = 0;

            BeanHelper beanHelper = new BeanHelper();
            // The groupName passed to paint is what tags each control in paintControls' registry.
            // button_MouseClick later matches that tag against the save button's Name.
            List<com.quasato.sdk4csharp.bean.form.FormElement> lAllFormElement = webservice.getPropertyGroupProperties(docPath, groupName);

            string longestLabel = paintControls.getMaxLengthToLabel(lAllFormElement);
            // The text measured is the longest label with the digit 5 appended as a string (e.g.
            // "Amount" becomes "Amount5"), as AddMetadataForm measures it.
            paintControls.setLableLength(TextRenderer.MeasureText((longestLabel + 5), new Font("Microsoft Sans Serif", 8)).Width);

            foreach (FormElementComplex fec in beanHelper.copyToFormElementComplexList(lAllFormElement).formElementsComplex)
            {
                locationY = locationY + 25;
                paintControls.paint(fec, panel, locationX, locationY, groupName);
                // The TextArea test compares the full class name string exactly, so another name
                // for the same element does not get the extra 80 pixels.
                if (fec.objClass.Equals("com.quasato.bean.form.TextArea"))
                {
                    locationY = locationY + 80;
                }
            }

            return locationY;
        }

        /// <summary>
        /// docPath is used only to list the groups. Each group becomes a new tab holding a panel
        /// with its painted controls plus save and remove buttons, added after the designer tabs
        /// and recorded in activeTabs.
        /// </summary>
        private void showTabGroups(String docPath)
        {
            Logger.Instance.info("QuasaTo[Office Word] Load: property groups");

            List<PropertyGroup> pgs = ((BasePropertyGroup)webservice).getGroups(docPath);
            foreach (PropertyGroup pg in pgs)
            {
                TabPage myTabPage = new TabPage();
                Panel panel = new Panel();
                // Tab and panel names are built from the group label, so two groups with the same
                // label get the same control names.
                myTabPage.Name = "tabControl" + pg.label;
                myTabPage.Text = pg.label;

                panel.Name = "panel" + pg.label;

                // This always uses docId rather than the docPath parameter.
                int locationY = showMetaData(panel, docId, pg.name);
                Button buttonSave = new Button();
                // Both buttons carry the group name, not its label, as Name. Their handlers use
                // that Name as the group key.
                buttonSave.Name = pg.name;
                // The save button's caption reuses the notes edit translation key.
                buttonSave.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.notes.button.edit");
                // The buttons sit one 25-pixel step below the last painted element, at x 100 and
                // 180. Example: a returned y of 155 places them at y 180.
                buttonSave.Location = new System.Drawing.Point(100, (locationY + 25));
                // Bound to MouseClick, so only a mouse click triggers a save; keyboard activation
                // of the button raises Click only.
                buttonSave.MouseClick += new MouseEventHandler(button_MouseClick);

                Button buttonRemove = new Button();
                buttonRemove.Name = pg.name;
                buttonRemove.Text = dictionary.getTranslation("adxwordtaskpane.tabpage.metadata.button.remove");
                buttonRemove.Location = new System.Drawing.Point(180, (locationY + 25));
                buttonRemove.MouseClick += new MouseEventHandler(button_MouseDeleteClick);

                panel.Controls.Add(buttonSave);
                panel.Controls.Add(buttonRemove);
                myTabPage.Controls.Add(panel);
                this.tabControl1.Controls.Add(myTabPage);
                activeTabs.Add(myTabPage);
            }
        }

        /// <summary>
        /// Validates required fields, sends the values of the clicked group only, then rebuilds all
        /// group tabs and re-applies the combo selections.
        /// </summary>
        private void button_MouseClick(object sender, MouseEventArgs e)
        {
            Logger.Instance.info("QuasaTo[Office Word] User action: press update button in property group tab");
            paintControls.validateRequiredControls(dictionary.getTranslation("message.required"));

            if (paintControls.isValid())
            {
                Button b = (Button)sender;

                Dictionary<Control, String> allControl = paintControls.getControlList();
                Dictionary<String, String> valControl = new Dictionary<string, string>();
                foreach (KeyValuePair<Control, String> kvp in allControl)
                {
                    // Collects only controls registered under the clicked group's name, keyed by
                    // control Name. Dictionary.Add throws if two controls of that group share a
                    // Name.
                    if (kvp.Value.Equals(b.Name))
                    {
                        valControl.Add(kvp.Key.Name, paintControls.getValueControl(kvp.Key));
                    }
                }
                // The Simple variant takes plain name-to-string pairs, built from
                // paintControls.getValueControl for each control.
                webservice.setPropertyGroupPropertiesSimple(docId, b.Name, valControl);

                // The registries are emptied before repainting. clearTabs disposes the old
                // controls, and showTabGroups registers every group's controls again, so keeping
                // them would leave entries for disposed controls.
                paintControls.comboboxOptionSelect.Clear();
                paintControls.comboboxMultiOptionSelect.Clear();
                paintControls.controlList.Clear();
                paintControls.requiredControls.Clear();
                paintControls.errorProvider.Clear();

                clearTabs();
                showTabGroups(docId);
                // Selections are applied after painting, once the new combo controls exist.
                optionSelectCombobox();
                optionMultiSelectCombobox();
            }
            else
            {
                MessageBox.Show(dictionary.getTranslation("message.required.field"));
            }
        }

        private void clearTabs()
        {
            if (activeTabs.Count > 0 && activeTabs != null)
            {
                // Mono fails to dispose the selected tab while it holds the focus.
                tabControl1.SelectedIndex = 0;
                foreach (TabPage tp in activeTabs)
                {
                    // Disposing a page also disposes the group panel and buttons on it.
                    tp.Dispose();
                }
            }
        }
        #region Notes

        /// <summary>
        /// Rebuilds the notes grid from the server and switches the buttons back to add mode. The
        /// hidden columns keep the note path and the raw author id for the edit and delete
        /// handlers.
        /// </summary>
        private void showNotes(string docPath)
        {
            Logger.Instance.info("QuasaTo[Office Word] Load: Notes");
            Document doc = webservice.getDocumentProperties(docPath);
            dataGridViewNotes.Rows.Clear();
            if (doc.notes != null && doc.notes.Count > 0)
            {
                dataGridViewNotes.Rows.Add(doc.notes.Count);
                int i = 0;
                foreach (Note n in doc.notes)
                {
                    // The system user is not looked up and is shown as its id. Every other author
                    // is resolved to a display name through the service.
                    if (n.author.Equals(SYSTEM_USER))
                    {
                        dataGridViewNotes.Rows[i].Cells["ColumnAuthor"].Value = n.author;
                    }
                    else
                    {
                        dataGridViewNotes.Rows[i].Cells["ColumnAuthor"].Value = webservice.getName(n.author);
                    }
                    // Line-break tags are flattened for the one-line cell. Example: "a<br>b" shows
                    // as "a b".
                    dataGridViewNotes.Rows[i].Cells["ColumnText"].Value = n.text.Replace("<br>", " ");
                    dataGridViewNotes.Rows[i].Cells["ColumnDate"].Value = n.date;
                    // The note path is the key later sent to deleteNote and setNote.
                    dataGridViewNotes.Rows[i].Cells["ColumnNoteId"].Value = n.path;
                    // The raw author id, compared with the configured user to decide who may edit.
                    dataGridViewNotes.Rows[i].Cells["ColumnUserId"].Value = n.author;

                    i++;
                }
            }
            // Back to add mode, so after an add, update or delete the Update and Cancel buttons
            // disappear.
            buttonAdd.Visible = true;
            buttonUpdate.Visible = false;
            buttonCancel.Visible = false;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // An empty box does nothing. The multiline text is sent as typed, line breaks
            // included, and the grid is then reloaded from the server.
            if (textBoxNote.Text != String.Empty)
            {
                webservice.addNote(docId, textBoxNote.Text);
                textBoxNote.Clear();
                showNotes(docId);
            }
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            if (textBoxNote.Text != String.Empty)
            {
                // Writes to the note picked by the last edit click. The grid reload also returns
                // the buttons to add mode.
                webservice.setNote(noteId, textBoxNote.Text);
                textBoxNote.Clear();
                showNotes(docId);
            }
        }

        private void dataGridViewNotes_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The delete icon is drawn on every note row, whoever wrote the note.
            if (e.ColumnIndex >= 0 && dataGridViewNotes.Columns[e.ColumnIndex].Name == "ColumnDelete" && e.RowIndex >= 0)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                DataGridViewButtonCell cellButton = dataGridViewNotes.Rows[e.RowIndex].Cells["ColumnDelete"] as DataGridViewButtonCell;
                e.Graphics.DrawIcon(global::CyvaLia.Properties.Resources.delete1, (e.CellBounds.Left + 3), (e.CellBounds.Top + 3));
                e.Handled = true;
            }

            if (e.ColumnIndex >= 0 && dataGridViewNotes.Columns[e.ColumnIndex].Name == "ColumnEdit" && e.RowIndex >= 0)
            {
                // The edit icon is drawn only on rows whose raw author id equals the configured
                // user. Other rows' edit cells keep default painting and stay blank.
                if (dataGridViewNotes.Rows[e.RowIndex].Cells["ColumnUserId"].Value.ToString().Equals(configXML.getUser()))
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                    DataGridViewButtonCell cellButton = dataGridViewNotes.Rows[e.RowIndex].Cells["ColumnEdit"] as DataGridViewButtonCell;
                    e.Graphics.DrawIcon(global::CyvaLia.Properties.Resources.comment_edit1, (e.CellBounds.Left + 3), (e.CellBounds.Top + 3));
                    e.Handled = true;
                }
            }
        }

        private void dataGridViewNotes_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            if (dataGridViewNotes.Columns[e.ColumnIndex].Name == "ColumnDelete")
            {
                Logger.Instance.info("QuasaTo[Office Word] User action: delete note");
                // Deletes by the hidden note path, then reloads the grid. Unlike edit, this branch
                // does not compare the author.
                webservice.deleteNote(dataGridViewNotes.Rows[e.RowIndex].Cells["ColumnNoteId"].Value.ToString());
                showNotes(docId);
            }

            if (dataGridViewNotes.Columns[e.ColumnIndex].Name == "ColumnEdit")
            {
                // Same ownership test as the painting, so clicking the blank edit cell of someone
                // else's note does nothing.
                if (dataGridViewNotes.Rows[e.RowIndex].Cells["ColumnUserId"].Value.ToString().Equals(configXML.getUser()))
                {
                    Logger.Instance.info("QuasaTo[Office Word] User action: edit note");
                    // Loads the grid text, in which "<br>" has already become a space, so an
                    // update sends that flattened text back.
                    textBoxNote.Text = dataGridViewNotes.Rows[e.RowIndex].Cells["ColumnText"].Value.ToString();
                    noteId = dataGridViewNotes.Rows[e.RowIndex].Cells["ColumnNoteId"].Value.ToString();
                    buttonAdd.Visible = false;
                    buttonUpdate.Visible = true;
                    buttonCancel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Leaves edit mode without sending anything and forgets the chosen note.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            textBoxNote.Clear();
            noteId = String.Empty;
            buttonAdd.Visible = true;
            buttonUpdate.Visible = false;
            buttonCancel.Visible = false;
        }
        #endregion

        private void button_MouseDeleteClick(object sender, MouseEventArgs e)
        {
            // Asks for confirmation first. Only Yes removes the group and rebuilds the tabs.
            if (MessageBox.Show(dictionary.getTranslation("adxwordtaskpane.tabpage.metadata.question"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                Logger.Instance.info("QuasaTo[Office Word] User action: press update button in property group tab");
                // The sender's Name is the group name set in showTabGroups.
                Button b = (Button)sender;
                ((BasePropertyGroup)webservice).removeGroup(docId, b.Name);
                clearTabs();
                showTabGroups(docId);
                optionSelectCombobox();
                optionMultiSelectCombobox();
            }
        }

        public void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Document> documents)
        {
        }

        public void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Folder> folders)
        {
        }

        public void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Mail> mails)
        {
        }

        public void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Record> records)
        {
        }
        public void filterButtonCancelled()
        {
        }

        #region Relations
        /// <summary>
        /// Each find button limits the shared filter to one kind of node, clears the extension,
        /// resets the dialog to its first-time state and rebinds it before showing it modally.
        /// </summary>
        private void buttonSelectDocument_Click(object sender, EventArgs e)
        {
            filter.showDocument = true;
            filter.showFolder = false;
            filter.showMail = false;
            filter.showRecord = false;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        /// <summary>
        /// Same as the document button, limited to folders.
        /// </summary>
        private void buttonSelectFolder_Click(object sender, EventArgs e)
        {
            filter.showDocument = false;
            filter.showFolder = true;
            filter.showMail = false;
            filter.showRecord = false;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        /// <summary>
        /// Same as the document button, limited to mails.
        /// </summary>
        private void buttonSelectMail_Click(object sender, EventArgs e)
        {
            filter.showDocument = false;
            filter.showFolder = false;
            filter.showMail = true;
            filter.showRecord = false;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        /// <summary>
        /// Same as the document button, limited to records.
        /// </summary>
        private void buttonSelectRecord_Click(object sender, EventArgs e)
        {
            filter.showDocument = false;
            filter.showFolder = false;
            filter.showMail = false;
            filter.showRecord = true;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        private void comboBoxRelationType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxRelation_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void addRelation(String nodeA, List<com.quasato.sdk4csharp.bean.Node> nodeB, long type)
        {
        }

        private void addRelationGroup(String nodeA, String groupName, long typeId)
        {
        }

        private void deleteRelation(long relationId)
        {
        }

        private void setRelationGroupName(long groupId, String groupName)
        {
        }

        private void deleteRelationGroup(String nodeId, long groupId)
        {
        }

        private void addNodeToGroup(List<com.quasato.sdk4csharp.bean.Node> nodes, long groupId)
        {
        }

        private void addNodeToGroup(String uuid, long groupId)
        {
        }

        private void showRelations()
        {
        }

        /// <summary>
        /// Adds a bold title label and a grid with one row per relation to panelShowRelations, and
        /// returns the vertical space they take. An empty list adds nothing and returns 0.
        /// </summary>
        private int paintRelations(List<Relation> relations, String titleType, String type, Point location)
        {
            int y = 0;
            if (relations.Count > 0)
            {
                Label label = new Label();
                label.Text = titleType;
                label.Name = "label" + type;
                label.AutoSize = true;
                label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                label.Location = location;
                DataGridViewTextBoxColumn labelColumn = new DataGridViewTextBoxColumn();
                DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
                DataGridViewTextBoxColumn fileColumn = new DataGridViewTextBoxColumn();
                DataGridViewTextBoxColumn deleteColumn = new DataGridViewTextBoxColumn();
                DataGridViewTextBoxColumn relationIdColumn = new DataGridViewTextBoxColumn();

                DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
                dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

                labelColumn.DefaultCellStyle = dataGridViewCellStyle1;

                imageColumn.MinimumWidth = 25;
                imageColumn.Width = 25;

                deleteColumn.MinimumWidth = 25;
                deleteColumn.Width = 25;
                deleteColumn.Name = "columnDelete";

                relationIdColumn.Name = "relationId";
                relationIdColumn.Visible = false;

                DataGridView dataGridView = new DataGridView();
                // Cells are filled by index below, so this order is relied on: 0 title, 1 type
                // icon, 2 name, 3 delete (found by name "columnDelete"), 4 hidden relation id.
                dataGridView.Columns.AddRange(new DataGridViewColumn[5] { labelColumn, imageColumn, fileColumn, deleteColumn, relationIdColumn });

                // The grid's x is fixed at 20. location.X only positions the label, and the grid
                // sits 25 pixels below location.Y.
                dataGridView.Location = new Point(20, 25 + location.Y);
                dataGridView.Name = "dgv" + type;
                dataGridView.ColumnHeadersVisible = false;
                dataGridView.RowHeadersVisible = false;
                dataGridView.AllowUserToAddRows = false;
                dataGridView.AllowUserToDeleteRows = false;
                dataGridView.ReadOnly = true;
                dataGridView.BorderStyle = BorderStyle.None;
                dataGridView.BackgroundColor = Color.White;

                DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
                dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle2.BackColor = SystemColors.Window;
                dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
                dataGridViewCellStyle2.SelectionBackColor = SystemColors.ControlLightLight;
                dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
                dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
                dataGridView.DefaultCellStyle = dataGridViewCellStyle2;

                // Each grid created here shares the same three handlers, which work out the grid
                // from sender.
                dataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridViewRelations_CellPainting);
                dataGridView.CellClick += new DataGridViewCellEventHandler(dataGridViewRelations_CellClick);
                dataGridView.CellMouseEnter += new DataGridViewCellEventHandler(dataGridViewRelations_CellMouseEnter);

                int i = 0;
                dataGridView.Rows.Add(relations.Count);
                // Each row gets 31 pixels of height. Example: four relations give a grid 124
                // pixels tall.
                dataGridView.Height = (31 * relations.Count);
                dataGridView.Width = 300;
                foreach (Relation relation in relations)
                {
                    // Titles are shortened to 30 characters for the narrow first column.
                    dataGridView.Rows[i].Cells[0].Value = PathUtils.shortenPath(relation.relationTitle, 30);
                    // The icon is chosen from the node type. An unknown type gets the document
                    // icon.
                    switch (relation.type)
                    {
                        case "normetor:document":
                            System.IO.Stream stmDocImage = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.page.png");
                            dataGridView.Rows[i].Cells[1].Value = Image.FromStream(stmDocImage);
                            stmDocImage.Close();
                            break;
                        case "normetor:folder":
                            System.IO.Stream stmFldImage = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.folder.png");
                            dataGridView.Rows[i].Cells[1].Value = Image.FromStream(stmFldImage);
                            stmFldImage.Close();
                            break;
                        case "normetor:record":
                            System.IO.Stream stmRecImage = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.record.png");
                            dataGridView.Rows[i].Cells[1].Value = Image.FromStream(stmRecImage);
                            stmRecImage.Close();
                            break;
                        case "normetor:mail":
                            System.IO.Stream stmMailImage = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.mail.png");
                            dataGridView.Rows[i].Cells[1].Value = Image.FromStream(stmMailImage);
                            stmMailImage.Close();
                            break;
                        default:
                            System.IO.Stream stmDefaultImage = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.page.png");
                            dataGridView.Rows[i].Cells[1].Value = Image.FromStream(stmDefaultImage);
                            stmDefaultImage.Close();
                            break;
                    }
                    dataGridView.Rows[i].Cells[2].Value = relation.name;
                    // The hidden relation id is parsed back by dataGridViewRelations_CellClick.
                    dataGridView.Rows[i].Cells[4].Value = relation.id;
                    i++;
                }
                panelShowRelations.Controls.Add(label);
                panelShowRelations.Controls.Add(dataGridView);

                // Example: if the label's PreferredHeight is 13 and there are two rows, 13 + 25 +
                // 62 = 100 is returned.
                y = (label.PreferredHeight + 25 + dataGridView.Height);
            }
            return y;
        }

        /// <summary>
        /// A List&lt;Document&gt; cannot be passed where a List&lt;Node&gt; is expected, because
        /// generic lists are not covariant. Each element is copied into a new list, in order. The
        /// three overloads below do the same for mails, folders and records.
        /// </summary>
        private List<com.quasato.sdk4csharp.bean.Node> toNode(List<Document> docs)
        {
            List<com.quasato.sdk4csharp.bean.Node> lNodes = new List<com.quasato.sdk4csharp.bean.Node>();
            foreach (Document doc in docs)
            {
                lNodes.Add(doc);
            }
            return lNodes;
        }
        private List<com.quasato.sdk4csharp.bean.Node> toNode(List<Mail> mails)
        {
            List<com.quasato.sdk4csharp.bean.Node> lNodes = new List<com.quasato.sdk4csharp.bean.Node>();
            foreach (Mail mail in mails)
            {
                lNodes.Add(mail);
            }
            return lNodes;
        }
        private List<com.quasato.sdk4csharp.bean.Node> toNode(List<Folder> flds)
        {
            List<com.quasato.sdk4csharp.bean.Node> lNodes = new List<com.quasato.sdk4csharp.bean.Node>();
            foreach (Folder fld in flds)
            {
                lNodes.Add(fld);
            }
            return lNodes;
        }
        private List<com.quasato.sdk4csharp.bean.Node> toNode(List<Record> recs)
        {
            List<com.quasato.sdk4csharp.bean.Node> lNodes = new List<com.quasato.sdk4csharp.bean.Node>();
            foreach (Record rec in recs)
            {
                lNodes.Add(rec);
            }
            return lNodes;
        }

        private void buttonAddGroup_Click(object sender, EventArgs e)
        {
            // The selected relation item's Value must parse as a long. No selection or a
            // non-numeric value throws here, before the type combo is reset to its empty entry.
            addRelationGroup(docId, textBoxGroupName.Text, Int64.Parse(((ComboboxItem)comboBoxRelation.SelectedItem).Value));
            comboBoxRelationType.SelectedIndex = 0;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches the tab by Name and puts the relation type back on its empty entry each time
            // that tab is selected.
            if (tabControl1.SelectedTab.Name.Equals("tabPageRelations"))
            {
                comboBoxRelationType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same delete-icon painting as the fixed grids, for any grid that paintRelations created.
        /// </summary>
        private void dataGridViewRelations_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            if (e.ColumnIndex >= 0 && dataGridView.Columns[e.ColumnIndex].Name == "columnDelete" && e.RowIndex >= 0)
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                DataGridViewButtonCell cellButton = dataGridView.Rows[e.RowIndex].Cells["columnDelete"] as DataGridViewButtonCell;
                e.Graphics.DrawIcon(global::CyvaLia.Properties.Resources.delete1, (e.CellBounds.Left + 3), (e.CellBounds.Top + 3));
                e.Handled = true;
            }
        }

        private void dataGridViewRelations_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            // Only the column named "columnDelete" reacts to clicks.
            if (dataGridView.Columns[e.ColumnIndex].Name == "columnDelete")
            {
                try
                {
                    if (DialogResult.Yes == MessageBox.Show(dictionary.getTranslation("adxwordtaskpane.tabpage.relation.confirm.question.delete.relation"), dictionary.getTranslation("adxwordtaskpane.tabpage.relation.confirm.title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        // The id comes from the hidden column 4. Parse and service errors are only
                        // logged, and the user sees no message.
                        deleteRelation(Int64.Parse(dataGridView.Rows[e.RowIndex].Cells["relationId"].Value.ToString()));
                        showRelations();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.error("ADXWordTaskPane1 (dataGridViewRelations_CellClick)", ex);
                }
            }
        }

        /// <summary>
        /// The cursor becomes a hand over the delete column and returns to default elsewhere.
        /// </summary>
        private void dataGridViewRelations_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            if (dataGridView.Columns[e.ColumnIndex].Name == "columnDelete")
            {
                dataGridView.Cursor = Cursors.Hand;
            }
            else
                dataGridView.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Stacks one group box per relation group, each placed 10 pixels below the previous one.
        /// location is a Point value, so only this local copy moves and the caller's point is
        /// unchanged. Example: heights 100 and 150 starting at y 0 place the boxes at y 0 and 110.
        /// </summary>
        private void printGroupRelations(List<RelationGroup> relationGroups, Point location)
        {
            foreach (RelationGroup relationGroup in relationGroups)
            {
                GroupBox myGroupBox = generateGroupBoxs(relationGroup, location);
                panelShowRelations.Controls.Add(myGroupBox);
                location.Y = (location.Y + myGroupBox.Height + 10);
            }
        }

        private GroupBox generateGroupBoxs(RelationGroup relationGroup, Point location)
        {
            GroupBox myGroupBox = new GroupBox();
            String name = String.Empty;
            // With a name the caption reads title, " - ", name. Example: "Contracts - Q1".
            // getGroupName splits on the last hyphen to recover the name.
            if (relationGroup.name != "")
            {
                name = " - " + relationGroup.name;
            }
            myGroupBox.AutoSize = true;
            myGroupBox.Text = relationGroup.relationTitle + name;
            myGroupBox.Location = location;
            // Width is fixed at 400, and AutoSize may only grow the height between 100 and 200.
            myGroupBox.MaximumSize = new Size(400, 200);
            myGroupBox.MinimumSize = new Size(400, 100);
            // Every control name built here ends in "_" plus the group id, which is what getLongId
            // parses.
            myGroupBox.Name = "rg_" + relationGroup.id.ToString();
            myGroupBox.Size = new Size(400, 100);
            myGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            int locationY = 18;
            int locationX = 10;
            // The seven 16-pixel buttons sit in one row at y 18. Since locationX += jump runs
            // inside each Point constructor, they land at x 10, 30, 50, 70, 90, 110 and 130.
            int jump = 20;
            Button buttonEditName = new Button();
            buttonEditName.Size = new System.Drawing.Size(16, 16);
            buttonEditName.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonEditName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonEditName.FlatAppearance.BorderSize = 0;
            buttonEditName.FlatAppearance.MouseOverBackColor = Color.White;
            buttonEditName.Name = "bEditName_" + relationGroup.id.ToString();
            buttonEditName.Text = string.Empty;
            buttonEditName.TabIndex = 1;
            buttonEditName.BackgroundImage = global::CyvaLia.Properties.Resources.pencil;
            buttonEditName.BackgroundImageLayout = ImageLayout.Center;
            buttonEditName.Location = new System.Drawing.Point(locationX, locationY);
            buttonEditName.Click += new EventHandler(bEditName_Click);

            Button buttonDelete = new Button();
            buttonDelete.Size = new System.Drawing.Size(16, 16);
            buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonDelete.FlatAppearance.BorderSize = 0;
            buttonDelete.FlatAppearance.MouseOverBackColor = Color.White;
            buttonDelete.Name = "bDeleteGroup_" + relationGroup.id.ToString();
            buttonDelete.Text = string.Empty;
            buttonDelete.TabIndex = 1;
            buttonDelete.BackgroundImage = global::CyvaLia.Properties.Resources.delete;
            buttonDelete.BackgroundImageLayout = ImageLayout.Center;
            buttonDelete.Location = new System.Drawing.Point(locationX += jump, locationY);
            buttonDelete.Click += new EventHandler(bDeleteGroup_Click);

            Button buttonDownload = new Button();
            buttonDownload.Size = new System.Drawing.Size(16, 16);
            buttonDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonDownload.FlatAppearance.BorderSize = 0;
            buttonDownload.FlatAppearance.MouseOverBackColor = Color.White;
            buttonDownload.Name = "bDownloadGroup_" + relationGroup.id.ToString();
            buttonDownload.Text = string.Empty;
            buttonDownload.TabIndex = 1;
            buttonDownload.BackgroundImage = global::CyvaLia.Properties.Resources.download;
            buttonDownload.BackgroundImageLayout = ImageLayout.Center;
            buttonDownload.Location = new System.Drawing.Point(locationX += jump, locationY);
            buttonDownload.Click += new EventHandler(bDownloadGroup_Click);

            Button buttonFindDoc = new Button();
            buttonFindDoc.Size = new System.Drawing.Size(16, 16);
            buttonFindDoc.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonFindDoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonFindDoc.FlatAppearance.BorderSize = 0;
            buttonFindDoc.FlatAppearance.MouseOverBackColor = Color.White;
            buttonFindDoc.Name = "bFindDoc_" + relationGroup.id.ToString();
            buttonFindDoc.Text = string.Empty;
            buttonFindDoc.TabIndex = 1;
            buttonFindDoc.BackgroundImage = global::CyvaLia.Properties.Resources.page_find;
            buttonFindDoc.BackgroundImageLayout = ImageLayout.Center;
            buttonFindDoc.Location = new System.Drawing.Point(locationX += jump, locationY);
            buttonFindDoc.Click += new EventHandler(bFindDoc_Click);

            Button buttonFindFolder = new Button();
            buttonFindFolder.Size = new System.Drawing.Size(16, 16);
            buttonFindFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonFindFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonFindFolder.FlatAppearance.BorderSize = 0;
            buttonFindFolder.FlatAppearance.MouseOverBackColor = Color.White;
            buttonFindFolder.Name = "bFindFolder_" + relationGroup.id.ToString();
            buttonFindFolder.Text = string.Empty;
            buttonFindFolder.TabIndex = 1;
            buttonFindFolder.BackgroundImage = global::CyvaLia.Properties.Resources.folder_find;
            buttonFindFolder.BackgroundImageLayout = ImageLayout.Center;
            buttonFindFolder.Location = new System.Drawing.Point(locationX += jump, locationY);
            buttonFindFolder.Click += new EventHandler(bFindFolder_Click);

            Button buttonFindMail = new Button();
            buttonFindMail.Size = new System.Drawing.Size(16, 16);
            buttonFindMail.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonFindMail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonFindMail.FlatAppearance.BorderSize = 0;
            buttonFindMail.FlatAppearance.MouseOverBackColor = Color.White;
            buttonFindMail.Name = "bFindMail_" + relationGroup.id.ToString();
            buttonFindMail.Text = string.Empty;
            buttonFindMail.TabIndex = 1;
            buttonFindMail.BackgroundImage = global::CyvaLia.Properties.Resources.mail_find;
            buttonFindMail.BackgroundImageLayout = ImageLayout.Center;
            buttonFindMail.Location = new System.Drawing.Point(locationX += jump, locationY);
            buttonFindMail.Click += new EventHandler(bFindMail_Click);

            Button buttonFindRecord = new Button();
            buttonFindRecord.Size = new System.Drawing.Size(16, 16);
            buttonFindRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            buttonFindRecord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonFindRecord.FlatAppearance.BorderSize = 0;
            buttonFindRecord.FlatAppearance.MouseOverBackColor = Color.White;
            buttonFindRecord.Name = "bFindRecord_" + relationGroup.id.ToString();
            buttonFindRecord.Text = string.Empty;
            buttonFindRecord.TabIndex = 1;
            buttonFindRecord.BackgroundImage = global::CyvaLia.Properties.Resources.record_find;
            buttonFindRecord.BackgroundImageLayout = ImageLayout.Center;
            buttonFindRecord.Location = new System.Drawing.Point(locationX += jump, locationY);
            buttonFindRecord.Click += new EventHandler(bFindRecord_Click);

            myGroupBox.Controls.Add(buttonEditName);
            myGroupBox.Controls.Add(buttonDelete);
            myGroupBox.Controls.Add(buttonDownload);
            myGroupBox.Controls.Add(buttonFindDoc);
            myGroupBox.Controls.Add(buttonFindFolder);
            myGroupBox.Controls.Add(buttonFindMail);
            myGroupBox.Controls.Add(buttonFindRecord);

            // The node panel starts at y 40, just below the button row, which ends at y 34.
            myGroupBox.Controls.Add(paintRelationGroupNodes(relationGroup.nodes, relationGroup.id));
            return myGroupBox;
        }

        /// <summary>
        /// One RelationNodeControl is added per node, flowing left to right. The panel caps at 380
        /// by 100 pixels and scrolls beyond that.
        /// </summary>
        private FlowLayoutPanel paintRelationGroupNodes(List<RelationGroupNode> nodes, long groupId)
        {
            FlowLayoutPanel flowLayoutPanel = new FlowLayoutPanel();
            flowLayoutPanel.Location = new Point(10, 40);
            flowLayoutPanel.AutoSize = true;
            flowLayoutPanel.MaximumSize = new System.Drawing.Size(380, 100);
            flowLayoutPanel.Name = "flp_" + groupId.ToString();
            flowLayoutPanel.FlowDirection = FlowDirection.LeftToRight;
            flowLayoutPanel.BorderStyle = BorderStyle.None;
            flowLayoutPanel.AutoScroll = true;

            foreach (RelationGroupNode node in nodes)
            {
                NORMETORForms.com.quasato.gui.control.RelationNodeControl rnc = new NORMETORForms.com.quasato.gui.control.RelationNodeControl();
                switch (node.type)
                {
                    case "normetor:document":
                        System.IO.Stream iconDoc = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.page.png");
                        rnc.pictureBox.Image = Image.FromStream(iconDoc);
                        iconDoc.Close();
                        break;
                    case "normetor:folder":
                        System.IO.Stream iconFld = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.folder.png");
                        rnc.pictureBox.Image = Image.FromStream(iconFld);
                        iconFld.Close();
                        break;
                    case "normetor:record":
                        System.IO.Stream iconRecord = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.record.png");
                        rnc.pictureBox.Image = Image.FromStream(iconRecord);
                        iconRecord.Close();
                        break;
                    case "normetor:mail":
                        System.IO.Stream iconMail = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.mail.png");
                        rnc.pictureBox.Image = Image.FromStream(iconMail);
                        iconMail.Close();
                        break;
                    default:
                        System.IO.Stream iconDefault = this.GetType().Assembly.GetManifestResourceStream("CyvaLia.images.page.png");
                        rnc.pictureBox.Image = Image.FromStream(iconDefault);
                        iconDefault.Close();
                        break;
                }
                rnc.label.Text = node.name;
                rnc.button.BackgroundImage = global::CyvaLia.Properties.Resources.delete;
                rnc.button.BackgroundImageLayout = ImageLayout.Center;
                rnc.button.Cursor = System.Windows.Forms.Cursors.Hand;
                // The group id and node uuid are stored on the node control. The delete handler
                // reads them back through the button's Parent.
                rnc.GroupId = groupId;
                rnc.Uuid = node.uuid;
                rnc.Margin = new Padding(1);
                rnc.button.Click += new EventHandler(bDeleteRelationNode_Click);
                flowLayoutPanel.Controls.Add(rnc);
            }
            return flowLayoutPanel;
        }

        /// <summary>
        /// Parses the number after the last underscore. Example: "rg_42" gives 42 and
        /// "bDeleteGroup_7" gives 7. With no underscore the whole text is parsed, and non-numeric
        /// text throws FormatException.
        /// </summary>
        private Int64 getLongId(String text)
        {
            return Int64.Parse(text.Substring((text.LastIndexOf("_") + 1)));
        }

        /// <summary>
        /// Returns the trimmed text after the last hyphen, or empty when there is none. Example:
        /// "Contracts - Q1" gives "Q1". A name with its own hyphen, such as "Q1-Q2", gives "Q2". A
        /// title containing a hyphen with no name returns part of the title.
        /// </summary>
        private String getGroupName(String text)
        {
            if (text.Contains("-"))
            {
                return text.Substring((text.LastIndexOf("-") + 1)).Trim();
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Turns a mix of uuids into documents, keeping input order. A document uuid adds its
        /// properties, a folder uuid adds every document beneath it, and any other uuid is skipped.
        /// </summary>
        private List<Document> getFolderDocuments(List<string> uuids)
        {
            List<Document> docs = new List<Document>();
            foreach (String uuid in uuids)
            {
                // The document test comes first, so a uuid that passes both checks is treated as a
                // document.
                if (webservice.isValidDocument(uuid))
                {
                    docs.Add(webservice.getDocumentProperties(uuid));
                }
                else
                {
                    if (webservice.isValidFolder(uuid))
                    {
                        foreach (Document doc in evaluateFolders(uuid))
                        {
                            docs.Add(doc);
                        }
                    }
                }
            }
            return docs;
        }

        /// <summary>
        /// Depth-first collection: a folder's own documents come first, then each subfolder's, in
        /// the service's order. Example: folder A holds d1 and subfolder B holding d2, which gives
        /// [d1, d2]. The recursion is as deep as the folder nesting.
        /// </summary>
        private List<Document> evaluateFolders(String uuid)
        {
            List<Document> docs = new List<Document>();
            List<Folder> folders = webservice.getFolderChildren(uuid);
            List<Document> documents = webservice.getDocumentChildren(uuid);
            foreach (Document doc in documents)
            {
                docs.Add(doc);
            }

            foreach (Folder fld in folders)
            {
                foreach (Document doc in evaluateFolders(fld.uuid))
                {
                    docs.Add(doc);
                }
            }
            return docs;
        }

        private void bDeleteGroup_Click(object sender, EventArgs e)
        {
        }

        private void bDownloadGroup_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same steps as buttonSelectDocument_Click, started from a relation group box.
        /// </summary>
        private void bFindDoc_Click(object sender, EventArgs e)
        {
            filter.showDocument = true;
            filter.showFolder = false;
            filter.showMail = false;
            filter.showRecord = false;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        /// <summary>
        /// Same steps as buttonSelectFolder_Click, started from a relation group box.
        /// </summary>
        private void bFindFolder_Click(object sender, EventArgs e)
        {
            filter.showDocument = false;
            filter.showFolder = true;
            filter.showMail = false;
            filter.showRecord = false;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        /// <summary>
        /// Same steps as buttonSelectMail_Click, started from a relation group box.
        /// </summary>
        private void bFindMail_Click(object sender, EventArgs e)
        {
            filter.showDocument = false;
            filter.showFolder = false;
            filter.showMail = true;
            filter.showRecord = false;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        /// <summary>
        /// Same steps as buttonSelectRecord_Click, started from a relation group box.
        /// </summary>
        private void bFindRecord_Click(object sender, EventArgs e)
        {
            filter.showDocument = false;
            filter.showFolder = false;
            filter.showMail = false;
            filter.showRecord = true;
            filter.showExtension = String.Empty;
            filterForm.filter = filter;
            filterForm.setFirstTime(true);
            filterForm.reload(this, dictionary, webservice);
            filterForm.ShowDialog();
        }

        /// <summary>
        /// Runs only after the user confirms with Yes. The relation view is then redrawn.
        /// </summary>
        private void bDeleteRelationNode_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(dictionary.getTranslation("adxwordtaskpane.tabpage.relation.confirm.question.delete.node"), dictionary.getTranslation("adxwordtaskpane.tabpage.relation.confirm.title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // The button must sit directly inside its RelationNodeControl, since the uuid and
                // group id are read from its Parent.
                deleteRelationGroup(((NORMETORForms.com.quasato.gui.control.RelationNodeControl)((Button)sender).Parent).Uuid, ((NORMETORForms.com.quasato.gui.control.RelationNodeControl)((Button)sender).Parent).GroupId);
                showRelations();
            }
        }

        private void bEditName_Click(object sender, EventArgs e)
        {
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            findGroupSelectForm.reload(this, dictionary, webservice, docUuid);
            findGroupSelectForm.langRefresh();
            findGroupSelectForm.ShowDialog();
        }

        public void findSelectButton(long groupId)
        {
        }

        private void dataGridViewNotes_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            // Only the delete column gets the hand cursor. The edit column keeps the default
            // cursor even on the user's own notes.
            if (dataGridView.Columns[e.ColumnIndex].Name == "ColumnDelete")
            {
                dataGridView.Cursor = Cursors.Hand;
            }
            else
                dataGridView.Cursor = Cursors.Default;
        }

        private void dataGridViewKeywords_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            // Hand cursor over the delete column of the keyword grid, default elsewhere.
            if (dataGridView.Columns[e.ColumnIndex].Name == "ColumnDeleteKeyword")
            {
                dataGridView.Cursor = Cursors.Hand;
            }
            else
                dataGridView.Cursor = Cursors.Default;
        }

        private void dataGridViewCategories_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            // Hand cursor over the remove column of the category grid, default elsewhere.
            if (dataGridView.Columns[e.ColumnIndex].Name == "ColumnAction")
            {
                dataGridView.Cursor = Cursors.Hand;
            }
            else
                dataGridView.Cursor = Cursors.Default;
        }
        #endregion
    }
}
