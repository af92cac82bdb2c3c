/*
 * A Windows Forms dialog for browsing a repository that is reached through the NORMETORWebservices
 * object. A combo box picks a starting root, the tree on the left loads folders and records one
 * level at a time as nodes are clicked, and the grid on the right lists the children of the
 * current node of the kind set by nodeType (documents, mails, records or folders). Select and Edit
 * hand the chosen rows to the ExplorerHandler. Exit and a user close report a cancel and only hide
 * the form, so reload can reuse the same instance. As a SearchHandler it receives a path from a
 * SearchForm, walks the tree down to that path and then selects the matching grid row. The methods
 * share actualNode, the node whose children are being loaded, and expandOrCollapseFlag, which lets
 * a click on a node's expander skip a reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.quasato.bean;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.impl;
using com.quasato.util;

namespace com.quasato.gui.form
{

    public partial class ExplorerForm : Form, SearchHandler
    {
        /// <summary>
        /// The values match the literal cases 1 to 4 in bSelect_Click, which compares cryptAction
        /// against plain numbers rather than against these fields.
        /// </summary>
        public static int ENCRYPT_ACTION = 1;
        public static int DECRYPT_ACTION = 2;
        public static int DECRYPT_QUASATO_ACTION = 3;
        public static int ENCRYPT_QUASATO_ACTION = 4;

        /// <summary>
        /// While true, tree_expandOrCollapse swallows the next BeforeExpand or BeforeCollapse and
        /// clears the flag instead of setting expandOrCollapseFlag; setFirstTime can set it again.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Set by tree_expandOrCollapse and read by tree_NodeMouseClick: while it is true, a click
        /// on a node does not reload children or the grid. Every handler that expands nodes clears
        /// it afterwards.
        /// </summary>
        private bool expandOrCollapseFlag = false;
        /// <summary>
        /// Receives the results of the form: selectButtonAccepted for Select,
        /// explorerButtonAccepted for Edit, and explorerButtonCancelled for Exit or a user close.
        /// </summary>
        private ExplorerHandler explorerHandler;
        /// <summary>
        /// Supplies the tree's ImageList and, through selectImageIndex, the icon index for each
        /// folder or record node.
        /// </summary>
        private ImageUtil imageList = null;
        private TreeNode rootNode = null;
        /// <summary>
        /// The node whose children getChilds and the grid fillers load. Its Tag must be a Folder;
        /// any other Tag is cast to Record.
        /// </summary>
        private TreeNode actualNode = null;
        ComponentResourceManager resources = null;

        private NORMETORWebservices webservice;
        private DictionaryHelper dictionary;
        /// <summary>
        /// Chooses which grid filler runs, how the last column headers read and which search button
        /// is shown. With 0 no grid filler runs at all.
        /// </summary>
        private int nodeType = 0; // 0 = Taxonomia, 1 = Document, 2 = Mail, 3 = Record, 4 = Folder
        private bool multiSelect = false;
        /// <summary>
        /// Extension filter applied only to the documents grid, in the dash-separated form read by
        /// getExtensionList; an empty string lists every document.
        /// </summary>
        string extension = string.Empty;
        /// <summary>
        /// Dash-separated, lower-case extensions with a leading dot, e.g. ".png-.jpg". They
        /// are compared with Path.GetExtension of the lower-cased path. Empty turns the check in
        /// buttonSelect off.
        /// </summary>
        public string validExtensions { get; set; } = string.Empty;
        /// <summary>
        /// Only the second constructor sets this. A value of 1 makes langRefresh add the categories
        /// entry, which is combo index 3.
        /// </summary>
        int sourceApp = 0;
        /// <summary>
        /// Outcome of the last extension check in buttonSelect; its finally block reads it to
        /// decide between hiding the form and showing the format warning.
        /// </summary>
        bool isValidExtension = true;
        /// <summary>
        /// 0 selects with no check; 1 and 4 refuse a selection that holds an encrypted document; 2
        /// and 3 refuse one that holds an unencrypted document.
        /// </summary>
        public int cryptAction = 0;
        //resources used to have correct mouse behavior
        TreeNode tmpNode = null;

        /// <summary>
        /// The fields are set before InitializeComponent and langRefresh because langRefresh reads
        /// dictionary and nodeType. sourceApp stays 0 here, so the combo gets three entries.
        /// </summary>
        public ExplorerForm(ExplorerHandler explorerHandler, DictionaryHelper dictionary,
                NORMETORWebservices webservice, int nodeType, bool multiselect, String extension)
        {
            resources = new ComponentResourceManager(typeof(ExplorerForm));
            this.explorerHandler = explorerHandler;
            this.dictionary = dictionary;
            this.webservice = webservice;
            this.nodeType = nodeType;
            multiSelect = multiselect;
            this.extension = extension;
            imageList = new ImageUtil();
            InitializeComponent();

            // Expanding and collapsing go to the same handler, since both only need to mark that
            // the next click came from the expander.
            tree.BeforeCollapse += new TreeViewCancelEventHandler(tree_expandOrCollapse);
            tree.BeforeExpand += new TreeViewCancelEventHandler(tree_expandOrCollapse);
            // Hides the form once it is closed.
            FormClosed += new FormClosedEventHandler(ExplorerFormNORMETOR_FormClosed);
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);

            // Runs after InitializeComponent because it writes into the combo box, the buttons and
            // the grid columns that this call creates.
            langRefresh();

            tree.ImageList = imageList.get();

            // Only this call and the second constructor copy the multiselect argument to the grid.
            dataGridView.MultiSelect = multiselect;

            // Chooses the visible search buttons from nodeType.
            evaluateEnabledSearchButtons();
            // Select stays off until evaluateEnabledButton sees a selected grid row.
            bSelect.Enabled = false;
        }

        /// <summary>
        /// Same steps as the first constructor, with sourceApp set before langRefresh so a value of
        /// 1 adds the categories entry to the combo.
        /// </summary>
        public ExplorerForm(ExplorerHandler explorerHandler, DictionaryHelper dictionary,
                NORMETORWebservices webservice, int nodeType, bool multiselect, String extension, int sourceApp)
        {
            resources = new ComponentResourceManager(typeof(ExplorerForm));
            this.explorerHandler = explorerHandler;
            this.dictionary = dictionary;
            this.webservice = webservice;
            this.nodeType = nodeType;
            multiSelect = multiselect;
            this.extension = extension;
            this.sourceApp = sourceApp;
            imageList = new ImageUtil();
            InitializeComponent();

            tree.BeforeCollapse += new TreeViewCancelEventHandler(tree_expandOrCollapse);
            tree.BeforeExpand += new TreeViewCancelEventHandler(tree_expandOrCollapse);
            FormClosed += new FormClosedEventHandler(ExplorerFormNORMETOR_FormClosed);
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);

            langRefresh();

            tree.ImageList = imageList.get();

            dataGridView.MultiSelect = multiselect;

            evaluateEnabledSearchButtons();
            bSelect.Enabled = false;
        }

        /// <summary>
        /// Reuses a hidden instance with a new handler and new settings. It does not rebuild the
        /// translated texts or the column headers.
        /// </summary>
        public void reload(ExplorerHandler explorerHandler, DictionaryHelper dictionary,
                NORMETORWebservices webservice, int nodeType, bool multiselect, String extension)
        {
            this.explorerHandler = explorerHandler;
            this.dictionary = dictionary;
            this.webservice = webservice;
            this.nodeType = nodeType;
            multiSelect = multiselect;
            this.extension = extension;

            // Loading happens only when the combo has entries and Util.testConfiguration accepts
            // the webservice; otherwise the tree keeps whatever it showed before.
            if (context.Items.Count > 0)
            {
                if (Util.testConfiguration(webservice))
                {
                    // Setting SelectedIndex fires SelectedIndexChanged only when the index
                    // actually changes; the explicit refresh also covers the case where it was
                    // already 0.
                    context.SelectedIndex = 0;
                    refresh(context.SelectedIndex);
                }
            }

            // Search buttons are reevaluated because nodeType may have changed.
            evaluateEnabledSearchButtons();
        }

        /// <summary>
        /// Rebuilds every translated text. Clearing the combo items also drops its selection, so a
        /// caller has to set SelectedIndex again before the tree loads.
        /// </summary>
        public void langRefresh()
        {
            Logger.Instance.info("ExplorerForm(langRefresh): start");
            context.Items.Clear();
            Text = dictionary.getTranslation("form.search.title");
            if (sourceApp == 1)
            {
                // The order of these entries is the index that getRootFolder maps: 0 root, 1
                // templates, 2 personal, 3 categories.
                context.Items.AddRange(new Object[]
                {
                    dictionary.getTranslation("form.explorer.context.taxonomia"),
                    dictionary.getTranslation("form.explorer.context.plantilla"),
                    dictionary.getTranslation("form.explorer.context.usuario"),
                    dictionary.getTranslation("form.explorer.context.categories")
                     });
            }
            else
            {
                context.Items.AddRange(new Object[]
                {
                    dictionary.getTranslation("form.explorer.context.taxonomia"),
                    dictionary.getTranslation("form.explorer.context.plantilla"),
                    dictionary.getTranslation("form.explorer.context.usuario")});
            }
            bSearchFolder.Text = dictionary.getTranslation("form.explorer.button.searchFolder");
            bSearchDoc.Text = dictionary.getTranslation("form.explorer.button.searchDoc");
            buttonSearchMail.Text = dictionary.getTranslation("form.explorer.button.searchMail");
            buttonSearchRecord.Text = dictionary.getTranslation("form.explorer.button.searchrecord");
            bEdit.Text = dictionary.getTranslation("form.explorer.button.edit");
            bExit.Text = dictionary.getTranslation("form.explorer.button.exit");
            bSelect.Text = dictionary.getTranslation("form.explorer.button.select");

            // The first five columns hold only images (signed, lock, checked out, encrypted, type
            // icon), so they have no header.
            dataGridView.Columns[0].HeaderText = "";
            dataGridView.Columns[1].HeaderText = "";
            dataGridView.Columns[2].HeaderText = "";
            dataGridView.Columns[3].HeaderText = "";
            dataGridView.Columns[4].HeaderText = "";
            dataGridView.Columns[5].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.name");
            dataGridView.Columns[6].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.author");
            // Columns 6 and 7 carry different data per mode: mails show sender and size, records
            // show author and title, and the others show author and version. Folders leave column
            // 7 empty under the version header.
            switch (nodeType)
            {
                case 2:
                    dataGridView.Columns[6].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.from");
                    dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.size");
                    break;
                case 3:
                    dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.title");
                    break;
                default:
                    dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.version");
                    break;
            }
            dataGridView.Columns[8].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.date");
            // Full-row selection is needed because evaluateEnabledButton, buttonSelect and the
            // permission checks read SelectedRows, which counts only rows that are selected as a
            // whole.
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.Rows.Clear();

            buttonSearchMail.Text = dictionary.getTranslation("form.explorer.button.searchMail");

            Logger.Instance.info("ExplorerForm(langRefresh): finish");
        }

        /// <summary>
        /// Shows the taxonomy entry text in the combo and rearms or disarms the first-event skip in
        /// tree_expandOrCollapse.
        /// </summary>
        public void setFirstTime(bool firstTime)
        {
            context.Text = dictionary.getTranslation("form.explorer.context.taxonomia");
            this.firstTime = firstTime;
        }

        /// <summary>
        /// Rebuilds the tree for a combo index: root node, its first level of children, all
        /// expanded, then the grid for the root. The tree redraws only once, at EndUpdate.
        /// </summary>
        private void refresh(int FolderIndex)
        {
            Logger.Instance.info("folderIndex =" + FolderIndex.ToString());
            try
            {
                tree.BeginUpdate();
                tree.Nodes.Clear();
                // Sets rootNode, actualNode and the tree selection, which getChilds and
                // refreshFolderDocuments then read.
                getRootFolder(FolderIndex);
                getChilds();
                // ExpandAll raises BeforeExpand, so after this call expandOrCollapseFlag is set
                // and callers clear it.
                tree.ExpandAll();
                tree.EndUpdate();
                // Reads tree.SelectedNode into actualNode and fills the grid for nodeType.
                refreshFolderDocuments();
                // The Edit button is reevaluated against the root's permissions once the grid
                // holds its documents.
                if (nodeType == 1)
                {
                    if (actualNode.Tag is Folder)
                    {
                        evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
                    }
                    else
                    {
                        evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
                    }
                }
            }
            catch (Exception e)
            {
                // EndUpdate is repeated here so the tree redraws again after a failure.
                // getRootFolder and getChilds log their own errors, so failures reach this point
                // from the later steps, such as a null actualNode when no root was added.
                tree.EndUpdate();
                Logger.Instance.error("refresh", e);
            }
        }

        /// <summary>
        /// Fetches the folder for the combo index (any index out of 0 to 3 falls back to the root
        /// folder) and makes it the only top-level node and the current selection.
        /// </summary>
        private void getRootFolder(int folderIndex)
        {
            try
            {
                Logger.Instance.info("folderIndex =" + folderIndex);
                Folder folder = null;
                switch (folderIndex)
                {
                    case 0:
                        folder = webservice.repository.getRootFolder();
                        break;

                    case 1:
                        folder = webservice.repository.getTemplatesFolder();
                        break;

                    case 2:
                        folder = webservice.repository.getPersonalFolder();
                        break;

                    case 3:
                        folder = webservice.repository.getCategoriesFolder();
                        break;

                    default:
                        folder = webservice.repository.getRootFolder();
                        break;
                }

                int imageIndex = imageList.selectImageIndex(folder);
                rootNode = new TreeNode(Util.getFolderName(folder), imageIndex, imageIndex);
                rootNode.Tag = folder;
                // Name equals the display text because recursive looks nodes up with Nodes.Find,
                // which matches on Name, using path segments.
                rootNode.Name = rootNode.Text;
                tree.Nodes.Add(rootNode);
                actualNode = rootNode;
                tree.SelectedNode = actualNode;
                Logger.Instance.info("rootFolder =" + folder.uuid + "*" + folder.path);
                Logger.Instance.info("rootNode.name =" + rootNode.Name);
            }
            catch (Exception e)
            {
                Logger.Instance.error("getRootFolder", e);
            }
        }

        /// <summary>
        /// Edit is enabled only when the folder is writable, a grid row is selected and that row's
        /// document is writable as well. For example, with a writable folder but a read-only
        /// document in the first selected row, Edit is off.
        /// </summary>
        private void evaluateEnabledButtonByPermissions(Folder fld)
        {
            if (Util.hasWritePermission(fld))
            {
                if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                {
                    // Only the first selected row counts. The cast to Document assumes document
                    // mode, the only mode in which this overload is called.
                    Node node = (Node)dataGridView.Rows[dataGridView.SelectedRows[0].Index].Tag;
                    if (Util.hasWritePermission((Document)(node)))
                    {
                        bEdit.Enabled = true;
                    }
                    else
                    {
                        bEdit.Enabled = false;
                    }
                }
                else
                {
                    bEdit.Enabled = false;
                }
            }
            else
            {
                bEdit.Enabled = false;
            }

        }

        /// <summary>
        /// Same rule as the Folder overload, with a record as the container. In record mode the
        /// rows are records, which Edit does not take, so it stays off for them.
        /// </summary>
        private void evaluateEnabledButtonByPermissions(Record rec)
        {

            if (Util.hasWritePermission(rec))
            {
                if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                {
                    Node node = (Node)dataGridView.Rows[dataGridView.SelectedRows[0].Index].Tag;
                    // The type test lets this check also run while the grid holds records; such
                    // rows leave Edit off.
                    if (node is Document && Util.hasWritePermission((Document)(node)))
                    {
                        bEdit.Enabled = true;
                    }
                    else
                    {
                        bEdit.Enabled = false;
                    }
                }
                else
                {
                    bEdit.Enabled = false;
                }
            }
            else
            {
                bEdit.Enabled = false;
            }

        }

        /// <summary>
        /// Retrieve childs of tree node
        /// </summary>
        private void getChilds()
        {
            // Loads one level only: grandchildren appear after a later click on a child or a walk
            // by recursive. An error is logged and leaves whatever nodes were added before it.
            try
            {
                // Clearing first keeps repeated clicks on the same node from adding its children
                // twice.
                actualNode.Nodes.Clear();

                // Folder children come before record children in the tree. Both branches differ
                // only in the cast used to get the parent uuid.
                if (actualNode.Tag is Folder)
                {
                    List<Folder> fldChilds = webservice.folder.getFolderChildren(((Folder)actualNode.Tag).uuid);

                    if (fldChilds != null && fldChilds.Count > 0)
                    {
                        foreach (Folder folder in fldChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(folder);
                            TreeNode nodeTmp = new TreeNode(Util.getFolderName(folder), imageIndex, imageIndex);
                            nodeTmp.Tag = folder;
                            nodeTmp.Name = nodeTmp.Text;
                            actualNode.Nodes.Add(nodeTmp);
                        }
                    }

                    List<Record> recChilds = webservice.record.getRecordChildren(((Folder)actualNode.Tag).uuid);

                    if (recChilds != null && recChilds.Count > 0)
                    {
                        foreach (Record record in recChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(record);
                            TreeNode nodeTmp = new TreeNode(Util.getRecordName(record), imageIndex, imageIndex);
                            nodeTmp.Tag = record;
                            nodeTmp.Name = nodeTmp.Text;
                            actualNode.Nodes.Add(nodeTmp);
                        }
                    }
                }
                else
                {
                    List<Folder> fldChilds = webservice.folder.getFolderChildren(((Record)actualNode.Tag).uuid);
                    if (fldChilds != null && fldChilds.Count > 0)
                    {
                        foreach (Folder folder in fldChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(folder);
                            TreeNode nodeTmp = new TreeNode(Util.getFolderName(folder), imageIndex, imageIndex);
                            nodeTmp.Tag = folder;
                            nodeTmp.Name = nodeTmp.Text;
                            actualNode.Nodes.Add(nodeTmp);
                        }
                    }

                    List<Record> recChilds = webservice.record.getRecordChildren(((Record)actualNode.Tag).uuid);

                    if (recChilds != null && recChilds.Count > 0)
                    {
                        foreach (Record record in recChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(record);
                            TreeNode nodeTmp = new TreeNode(Util.getRecordName(record), imageIndex, imageIndex);
                            nodeTmp.Tag = record;
                            nodeTmp.Name = nodeTmp.Text;
                            actualNode.Nodes.Add(nodeTmp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.error("getChilds", e);
            }
        }

        /// <summary>
        /// Fills the grid with the current node's documents, one row per document, and selects the
        /// first row.
        /// </summary>
        private void getDocumentChilds()
        {
            try
            {
                dataGridView.Rows.Clear();
                int index = 0;

                List<Document> childs = new List<Document>();

                if (actualNode.Tag is Folder)
                {
                    // Under the categories branch, documents are found by a search on the
                    // category's uuid rather than as children; the categories folder itself lists
                    // nothing.
                    if (((Folder)actualNode.Tag).path.StartsWith("/normetor:categories"))
                    {
                        if (((Folder)actualNode.Tag).uuid != webservice.repository.getCategoriesFolder().uuid){
                            var query = new QueryParams();
                            query.domain = 1L;
                            List<String> categories = new List<String>();
                            categories.Add(((Folder)actualNode.Tag).uuid);
                            query.categories = categories;
                            var nodes = webservice.search.find(query, null);
                            // Every search result is cast to Document, so a result of another kind
                            // ends the loop and is logged by the catch below.
                            foreach (var node in nodes) {
                                childs.Add((Document)node.node);
                            }
                        }
                    } else {
                        childs = webservice.document.getDocumentChildren(((Folder)actualNode.Tag).uuid);
                    }
                }
                else
                {
                    if (((Record)actualNode.Tag).path.StartsWith("/normetor:categories"))
                    {
                        if (((Record)actualNode.Tag).uuid != webservice.repository.getCategoriesFolder().uuid){
                            var query = new QueryParams();
                            query.domain = 1L;
                            List<String> categories = new List<String>();
                            categories.Add(((Record)actualNode.Tag).uuid);
                            query.categories = categories;
                            var nodes = webservice.search.find(query, null);
                            foreach (var node in nodes) {
                                childs.Add((Document)node.node);
                            }
                        }
                    } else {
                        childs = webservice.document.getDocumentChildren(((Record)actualNode.Tag).uuid);
                    }
                }

                if (childs != null && childs.Count > 0)
                {
                    // Filtering runs after the fetch, so only the shown rows are affected.
                    if (extension != string.Empty)
                    {
                        childs = getFilterList(childs, extension);
                    }
                    foreach (Document doc in childs)
                    {
                        // Rows were cleared above and are added in order, so index always points
                        // to the row just added.
                        dataGridView.Rows.Add(1);
                        if (doc.signed)
                        {
                            // Columns 0 to 3 are status icons. Each branch without a status still
                            // writes empty.gif, so every image cell holds an image.
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.digital_signature.png");
                            dataGridView.Rows[index].Cells[0].Value = Image.FromStream(image);
                            dataGridView.Rows[index].Cells[0].ToolTipText = dictionary.getTranslation("form.explorer.tooltip.signed");
                            image.Close();
                        }
                        else
                        {
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[index].Cells[0].Value = Image.FromStream(image);
                            image.Close();
                        }

                        // A checked-out document shows the edit icon in column 2 and no lock, even
                        // when it is locked.
                        if (doc.locked && !doc.checkedOut)
                        {
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.lock.gif");
                            dataGridView.Rows[index].Cells[1].Value = Image.FromStream(image);
                            dataGridView.Rows[index].Cells[1].ToolTipText = dictionary.getTranslation("form.explorer.tooltip.lock");
                            image.Close();
                        }
                        else
                        {
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[index].Cells[1].Value = Image.FromStream(image);
                            image.Close();
                        }

                        if (doc.checkedOut)
                        {
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.edit.gif");
                            dataGridView.Rows[index].Cells[2].Value = Image.FromStream(image);
                            dataGridView.Rows[index].Cells[2].ToolTipText = dictionary.getTranslation("form.explorer.tooltip.edit");
                            image.Close();
                        }
                        else
                        {
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[index].Cells[2].Value = Image.FromStream(image);
                            image.Close();
                        }

                        // A non-empty cipherName marks a document as encrypted; the same test
                        // drives encryptedItemExists.
                        if (doc.cipherName != null && doc.cipherName != string.Empty)
                        {
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.key_add.png");
                            dataGridView.Rows[index].Cells[3].Value = Image.FromStream(image);
                            dataGridView.Rows[index].Cells[3].ToolTipText = dictionary.getTranslation("form.explorer.tooltip.encrypted");
                            image.Close();
                        }
                        else
                        {
                            Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[index].Cells[3].Value = Image.FromStream(image);
                            image.Close();
                        }
                        // The mime type names an embedded resource: "application/pdf" becomes
                        // "NORMETORForms.images.mime.application.pdf.gif". GetManifestResourceStream
                        // returns null for a missing name, which falls back to void.gif.
                        Stream image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime." + (doc.mimeType.Replace("/", ".")) + ".gif");
                        if (image2 == null)
                        {
                            image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.void.gif");
                        }
                        dataGridView.Rows[index].Cells[4].Value = Image.FromStream(image2);
                        image2.Close();
                        dataGridView.Rows[index].Cells[5].Value = PathUtils.getDocumentName(doc.path);
                        dataGridView.Rows[index].Cells[6].Value = doc.author;
                        // Column 7 shows the current version's name, matching the version header
                        // set for document mode.
                        dataGridView.Rows[index].Cells[7].Value = doc.actualVersion.name;
                        dataGridView.Rows[index].Cells[8].Value = doc.lastModified;
                        // The row Tag keeps the document itself; Select, Edit, the crypt checks
                        // and selectDocument read it back from there.
                        dataGridView.Rows[index].Tag = doc;
                        index++;
                    }
                    if (childs.Count > 0)
                    {
                        // Selecting the first row right away gives Select and Edit a row to work
                        // on without a click.
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.error("getDocumentChilds", e);
            }
        }

        /// <summary>
        /// Folder mode: one row per child folder with blank status icons, the folder icon, name,
        /// author, an empty column 7 and the creation date.
        /// </summary>
        private void getFolderChilds()
        {
            try
            {
                dataGridView.Rows.Clear();
                int index = 0;

                List<Folder> childs = new List<Folder>();

                if (actualNode.Tag is Folder)
                {
                    // Only folder children are listed; records under the same node do not appear
                    // here.
                    childs = webservice.folder.getFolderChildren(((Folder)actualNode.Tag).uuid);
                }
                else
                {
                    childs = webservice.folder.getFolderChildren(((Record)actualNode.Tag).uuid);
                }

                if (childs != null && childs.Count > 0)
                {
                    foreach (Folder fld in childs)
                    {
                        dataGridView.Rows.Add(1);

                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[index].Cells[0].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[1].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[2].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[3].Value = Image.FromStream(image);

                        Stream image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.folder.png");
                        if (image2 == null)
                        {
                            image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.void.gif");
                        }
                        dataGridView.Rows[index].Cells[4].Value = Image.FromStream(image2);
                        dataGridView.Rows[index].Cells[5].Value = PathUtils.getDocumentName(fld.path);
                        dataGridView.Rows[index].Cells[6].Value = fld.author;
                        dataGridView.Rows[index].Cells[7].Value = "";
                        dataGridView.Rows[index].Cells[8].Value = fld.created;
                        dataGridView.Rows[index].Tag = fld;
                        index++;
                        image2.Close();
                        image.Close();
                    }
                    if (childs.Count > 0)
                    {
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.error("FilterForm (getFolderChilds): ", e);
            }
        }

        /// <summary>
        /// Record mode: one row per child record, with its title in column 7 and its creation date
        /// in column 8.
        /// </summary>
        private void getRecordChilds()
        {
            try
            {
                dataGridView.Rows.Clear();
                int index = 0;
                List<Record> childs = new List<Record>();

                if (actualNode.Tag is Folder)
                {
                    childs = webservice.record.getRecordChildren(((Folder)actualNode.Tag).uuid);
                }
                else
                {
                    childs = webservice.record.getRecordChildren(((Record)actualNode.Tag).uuid);
                }

                if (childs != null && childs.Count > 0)
                {
                    foreach (Record rec in childs)
                    {
                        dataGridView.Rows.Add(1);

                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[index].Cells[0].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[1].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[2].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[3].Value = Image.FromStream(image);
                        image.Close();

                        Stream image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.record.png");
                        if (image2 == null)
                        {
                            image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.void.gif");
                        }
                        dataGridView.Rows[index].Cells[4].Value = Image.FromStream(image2);
                        image2.Close();

                        dataGridView.Rows[index].Cells[5].Value = PathUtils.getDocumentName(rec.path);
                        dataGridView.Rows[index].Cells[6].Value = rec.author;
                        dataGridView.Rows[index].Cells[7].Value = rec.title;
                        dataGridView.Rows[index].Cells[8].Value = rec.created;
                        dataGridView.Rows[index].Tag = rec;
                        index++;
                    }
                    if (childs.Count > 0)
                    {
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.error("FilterForm (getRecordChilds): ", e);
            }
        }

        /// <summary>
        /// Mail mode: column 4 shows whether the mail has attachments, column 5 the subject, column
        /// 6 the sender, column 7 the formatted size and column 8 the received date.
        /// </summary>
        private void getMailChilds()
        {
            try
            {
                dataGridView.Rows.Clear();
                int index = 0;

                List<Mail> childs = new List<Mail>();

                if (actualNode.Tag is Folder)
                {
                    childs = webservice.mail.getMailChildren(((Folder)actualNode.Tag).uuid);
                }
                else
                {
                    childs = webservice.mail.getMailChildren(((Record)actualNode.Tag).uuid);
                }

                if (childs != null && childs.Count > 0)
                {
                    foreach (Mail mail in childs)
                    {
                        dataGridView.Rows.Add(1);

                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[index].Cells[0].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[1].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[2].Value = Image.FromStream(image);
                        dataGridView.Rows[index].Cells[3].Value = Image.FromStream(image);
                        image.Close();

                        if (mail.hasAttachments)
                        {
                            Stream image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.application.email_attach.png");
                            dataGridView.Rows[index].Cells[4].Value = Image.FromStream(image2);
                            image2.Close();
                        }
                        else
                        {
                            Stream image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.application.email.png");
                            dataGridView.Rows[index].Cells[4].Value = Image.FromStream(image2);
                            image2.Close();
                        }
                        dataGridView.Rows[index].Cells[5].Value = mail.subject;
                        dataGridView.Rows[index].Cells[6].Value = mail.from;
                        // FileUtil.formatSize turns the byte count into the text shown in the size
                        // column.
                        dataGridView.Rows[index].Cells[7].Value = FileUtil.formatSize(mail.size);
                        dataGridView.Rows[index].Cells[8].Value = mail.receivedDate;
                        dataGridView.Rows[index].Tag = mail;
                        index++;
                    }
                    if (childs.Count > 0)
                    {
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.error("getMailChilds", e);
            }
        }

        private void explorerFormNORMETOR_FormClosing(Object sender, FormClosingEventArgs e)
        {
            switch (e.CloseReason)
            {
                case CloseReason.UserClosing:
                    e.Cancel = true;
                    explorerHandler.explorerButtonCancelled();
                    break;
            }
        }

        /// <summary>
        /// Reports a cancel and only hides, so the instance and its loaded tree stay available for
        /// reload.
        /// </summary>
        private void bExit_Click(object sender, EventArgs e)
        {
            explorerHandler.explorerButtonCancelled();
            Hide();
        }

        /// <summary>
        /// Raised before every expand or collapse, whether the user clicks an expander or code
        /// calls Collapse, ExpandAll or Expand.
        /// </summary>
        private void tree_expandOrCollapse(Object sender, TreeViewCancelEventArgs e)
        {
            if (!firstTime)
            {
                expandOrCollapseFlag = true;
            }
            else
            {
                firstTime = false;
            }
        }

        /// <summary>
        /// A plain click on a node collapses it, loads its next level, expands it and fills the
        /// grid for nodeType; a click that came with an expand or collapse only clears the flag.
        /// </summary>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            //expandOrCollapseFlag alows avoid expands and collapses with each click on a node
            if (!expandOrCollapseFlag)
            {
                // Collapse, and ExpandAll further down, raise BeforeCollapse and BeforeExpand,
                // which set expandOrCollapseFlag again; the reset after this block clears it.
                e.Node.Collapse();

                try
                {
                    rootNode = null;
                    actualNode = null;
                    // These casts only check that the Tag is a Folder or a Record; any other Tag
                    // throws and is rethrown below as NORMETORFormException.
                    if (e.Node.Tag.GetType().IsInstanceOfType(new Folder()))
                    {
                        Folder fld = (Folder)e.Node.Tag;
                    }
                    else
                    {
                        Record rec = (Record)e.Node.Tag;
                    }

                    actualNode = e.Node;
                    // actualNode must be the clicked node before this call, because getChilds and
                    // the grid fillers read it.
                    getChilds();
                    actualNode.ExpandAll();


                    // Mode 0 fills no grid. In record mode, Edit permissions are checked only when
                    // the clicked node is itself a record.
                    switch (nodeType)
                    {
                        case 1:
                            getDocumentChilds();
                            if (actualNode.Tag is Folder)
                            {
                                evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
                            }
                            else
                            {
                                evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
                            }
                            // evaluateEnabledButton only turns Select on when rows are selected
                            // and off when the grid is empty; with rows but none selected, it
                            // leaves Select as it was.
                            evaluateEnabledButton();
                            break;
                        case 2:
                            getMailChilds();
                            evaluateEnabledButton();
                            break;
                        case 3:
                            getRecordChilds();
                            if (actualNode.Tag is Record)
                            {
                                evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
                            }
                            evaluateEnabledButton();
                            break;
                        case 4:
                            getFolderChilds();
                            evaluateEnabledButton();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Load failures are rethrown wrapped in NORMETORFormException, whereas refresh and
                    // the grid fillers only log them.
                    throw new NORMETORFormException("nodeMouseClick", ex);
                }
            }
            this.expandOrCollapseFlag = false;
            // After a click, actualNode is the tree's selected node, which the later search and
            // permission steps read.
            this.actualNode = tree.SelectedNode;

            //changes shelected node color
            this.tmpNode = this.actualNode;
            // Resets the selected node to white with black text, the colours setSelectColor
            // replaced after a search.
            this.setUnSelectColor(this.tmpNode);

        }

        /// <summary>
        /// Each change of the combo reloads the whole tree from the chosen root and refills the
        /// grid.
        /// </summary>
        private void context_SelectedIndexChanged(Object sender, EventArgs e)
        {
            refresh(context.SelectedIndex);
            // ExpandAll inside refresh raises BeforeExpand, which sets expandOrCollapseFlag; it is
            // cleared so the next node click loads that node (as TreeForm does after a refresh).
            expandOrCollapseFlag = false;
            // Select is enabled when refresh left a selected row.
            evaluateEnabledButton();
        }

        /// <summary>
        /// Points actualNode at the tree's selected node and refills the grid for nodeType. For
        /// documents it also reevaluates Edit; mode 0 leaves the grid as it was.
        /// </summary>
        private void refreshFolderDocuments()
        {
            actualNode = null;
            actualNode = tree.SelectedNode;
            switch (nodeType)
            {
                case 1:
                    getDocumentChilds();
                    if (actualNode.Tag is Folder)
                    {
                        evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
                    }
                    else
                    {
                        evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
                    }
                    break;
                case 2:
                    getMailChilds();
                    break;
                case 3:
                    getRecordChilds();
                    break;
                case 4:
                    getFolderChilds();
                    break;
            }
        }

        /// <summary>
        /// Selects the tree node for a repository path, loading each level on the way, then refills
        /// the grid and highlights that node.
        /// </summary>
        private void selectFolder(String path)
        {
            //extract folder location(remove first / )
            string[] hierarchy = path.Substring(1).Split('/');
            // "/normetor:root/a/b" becomes ["normetor:root", "a", "b"]. The segments of the root's
            // own path stand for the root already at tree.Nodes[0], so matching starts after them
            // (position 1 for "/normetor:root"). The path must lie under the root currently loaded.
            tree.SelectedNode = recursive(hierarchy, ((Node)tree.Nodes[0].Tag).path.Split('/').Length - 1, tree.Nodes[0]);//because first node is root folder
            // ExpandAll in recursive raised BeforeExpand; cleared so the next node click loads.
            expandOrCollapseFlag = false;
            // The grid is refilled from the node that recursive selected, which also becomes
            // actualNode.
            refreshFolderDocuments();
            if (nodeType == 1)
            {
                if (actualNode.Tag is Folder)
                {
                    evaluateEnabledButtonByPermissions((Folder)tree.SelectedNode.Tag);
                }
                else
                {
                    evaluateEnabledButtonByPermissions((Record)tree.SelectedNode.Tag);
                }
            }
            // Checked only marks the node; the grid is already filled from it.
            tree.SelectedNode.Checked = true;
            tree.Focus();

            //changes shelected node color
            this.setSelectColor(tree.SelectedNode);
        }

        /// <summary>
        /// Linear search of the grid for the first document whose file name equals documentName.
        /// With no match, the first row that getDocumentChilds selected stays selected.
        /// </summary>
        private void selectDocument(String documentName)
        {
            int index = 0;
            while (dataGridView.RowCount > index)
            {
                if ((Document)dataGridView.Rows[index].Tag != null)
                {
                    if (documentName.Equals(PathUtils.getDocumentName(((Document)dataGridView.Rows[index].Tag).path)))
                    {
                        dataGridView.Rows[index].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[index].Cells[0];
                        // Jumping index to RowCount ends the loop after the first match.
                        index = dataGridView.RowCount; // To break sentence
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    index++;
                }
            }
            // Edit is reevaluated for the row now selected, against the selected tree node's
            // permissions.
            if (actualNode.Tag is Folder)
            {
                evaluateEnabledButtonByPermissions((Folder)tree.SelectedNode.Tag);
            }
            else
            {
                evaluateEnabledButtonByPermissions((Record)tree.SelectedNode.Tag);
            }
        }

        /// <summary>
        /// Matches on the last segment of the mail's path, not on the subject shown in column 5.
        /// </summary>
        private void selectMail(String documentName)
        {
            int index = 0;
            while (dataGridView.RowCount > index)
            {
                if ((Mail)dataGridView.Rows[index].Tag != null)
                {
                    if (documentName.Equals(PathUtils.getDocumentName(((Mail)dataGridView.Rows[index].Tag).path)))
                    {
                        dataGridView.Rows[index].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[index].Cells[0];
                        index = dataGridView.RowCount; // To break sentence
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    index++;
                }
            }
            evaluateEnabledButton();
        }

        /// <summary>
        /// Same scan as selectDocument for record rows, matched on the last segment of each
        /// record's path.
        /// </summary>
        private void selectRecord(String documentName)
        {
            int index = 0;
            while (dataGridView.RowCount > index)
            {
                if ((Record)dataGridView.Rows[index].Tag != null)
                {
                    if (documentName.Equals(PathUtils.getDocumentName(((Record)dataGridView.Rows[index].Tag).path)))
                    {
                        dataGridView.Rows[index].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[index].Cells[0];
                        index = dataGridView.RowCount; // To break sentence
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    index++;
                }
            }
            evaluateEnabledButton();
        }

        /// <summary>
        /// Walks down the tree one path segment per call, loading and expanding each node on the
        /// way. For "/normetor:root/a/b" starting at position 1: load the root's children and find
        /// "a", then load a's children and find "b"; at position 3 the position equals the length
        /// and b is returned.
        /// </summary>
        private TreeNode recursive(String[] hierarchy, int pos, TreeNode node)
        {
            // A path of a single segment stands for the root itself, so the root node is returned
            // unchanged.
            if (hierarchy.Length == 1)
            {
                return node;
            }
            else if (pos < hierarchy.Length)
            {
                actualNode = node;
                getChilds();
                actualNode.ExpandAll();
                TreeNode[] tn;
                // Nodes.Find with true searches every descendant by Name. When no node matches, tn
                // is empty and tn[0] throws IndexOutOfRangeException to the caller.
                tn = actualNode.Nodes.Find(hierarchy[pos], true);
                pos++;
                return recursive(hierarchy, pos, tn[0]);
            }
            return node;
        }

        private void ExplorerFormNORMETOR_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled and turned into a cancel notice plus Hide, so the
            // instance stays alive for reload. Other closes (application exit, shutdown) go ahead,
            // as does the end of a ShowDialog the form already left by Hide (mono raises it).
            if (e.CloseReason != CloseReason.UserClosing || !Visible)
            {
                return;
            }
            e.Cancel = true;
            explorerHandler.explorerButtonCancelled();
            Hide();
        }

        /// <summary>
        /// Hides the form once it is closed.
        /// </summary>
        private void ExplorerFormNORMETOR_FormClosed(object sender, FormClosedEventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Opens a modal SearchForm with the current combo index, a search kind number and this
        /// form as its SearchHandler; the chosen result comes back through the searchSelected
        /// methods. Dispose runs only when ShowDialog returns normally; failures are rethrown as
        /// NORMETORFormException.
        /// </summary>
        private void bSearch_Click(object sender, EventArgs e)
        {
            var frm = new SearchForm(context.SelectedIndex, 2, this, dictionary, webservice);
            try
            {
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception ex)
            {
                throw new NORMETORFormException("search", ex);
            }
        }
        /// <summary>
        /// Same as bSearch_Click with the document search kind.
        /// </summary>
        private void bSearchDoc_Click(object sender, EventArgs e)
        {
            var frm = new SearchForm(context.SelectedIndex, 1, this, dictionary, webservice);
            try
            {
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception ex)
            {
                throw new NORMETORFormException("search", ex);
            }
        }

        /// <summary>
        /// Same as bSearch_Click with the mail search kind.
        /// </summary>
        private void buttonSearchMail_Click(object sender, EventArgs e)
        {
            var frm = new SearchForm(context.SelectedIndex, 4, this, dictionary, webservice);
            try
            {
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception ex)
            {
                throw new NORMETORFormException("search", ex);
            }
        }

        /// <summary>
        /// Same as bSearch_Click with the record search kind.
        /// </summary>
        private void buttonSearchRecord_Click(object sender, EventArgs e)
        {
            var frm = new SearchForm(context.SelectedIndex, 8, this, dictionary, webservice);
            try
            {
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception ex)
            {
                throw new NORMETORFormException("search", ex);
            }
        }

        /// <summary>
        /// Passes the path and uuid of the first selected document to the handler. The finally
        /// block hides the form in every case, including when nothing is selected and when the
        /// handler throws.
        /// </summary>
        private void bEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                {
                    Document doc = (Document)dataGridView.Rows[dataGridView.SelectedRows[0].Index].Tag;
                    explorerHandler.explorerButtonAccepted(doc.path, doc.uuid);
                }
            }
            catch (Exception ex)
            {
                string message = "ExplorerForm - (edit_Click)\n" + ex.Message + "\n\n" + ex.StackTrace;
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Hide();
            }
        }

        /// <summary>
        /// Refuses a selection that does not fit cryptAction. For example, with cryptAction 1 and
        /// two selected rows, one of them with a cipherName, the warning shows and buttonSelect
        /// does not run. Any value outside 0 to 4 makes the button do nothing.
        /// </summary>
        private void bSelect_Click(object sender, EventArgs e)
        {
            // Initial execution checks
            switch (cryptAction)
            {
                case 0:
                    buttonSelect();
                    break;
                case 1:
                    if (encryptedItemExists()){
                         MessageBox.Show(dictionary.getTranslation("form.explorer.message.exists.item.encrypted"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } else {
                        buttonSelect();
                    }
                    break;
                case 2:
                    if (decryptedItemExists()){
                         MessageBox.Show(dictionary.getTranslation("form.explorer.message.exists.item.decrypted"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } else {
                        buttonSelect();
                    }
                    break;
                case 3:
                    if (decryptedItemExists()){
                         MessageBox.Show(dictionary.getTranslation("form.explorer.message.exists.item.decrypted"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } else {
                        buttonSelect();
                    }
                    break;
                case 4:
                    if (encryptedItemExists()){
                         MessageBox.Show(dictionary.getTranslation("form.explorer.message.exists.item.encrypted"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } else {
                        buttonSelect();
                    }
                    break;
            }
        }

        /// <summary>
        /// Gathers the row Tags of all selected rows into a list of the mode's type and hands it to
        /// selectButtonAccepted. The handler must copy the list if it keeps it, since Clear runs on
        /// the same instance afterwards.
        /// </summary>
        private void buttonSelect()
        {
            try
            {
                // Reset on every call so that a failed check from an earlier call does not block
                // this one.
                isValidExtension = true;
                switch (nodeType)
                {
                    case 1:
                        List<Document> documentList = new List<Document>();
                        if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                        {
                            for (int i = 0; i < dataGridView.SelectedRows.Count; i++)
                            {
                                Document doc = (Document)dataGridView.Rows[dataGridView.SelectedRows[i].Index].Tag;
                                documentList.Add(doc);

                                // One document with an extension outside validExtensions blocks
                                // the whole selection. With ".png-.jpg", "photo.JPG" passes as
                                // ".jpg", while "scan.pdf" stops the handler call and triggers the
                                // warning.
                                if (this.validExtensions != string.Empty)
                                {
                                    if (!getExtensionList(this.validExtensions).Contains(Path.GetExtension(doc.path.ToLower())))
                                    {
                                        isValidExtension = false;
                                    }
                                }
                            }

                            if (isValidExtension)
                            {
                                explorerHandler.selectButtonAccepted(documentList);
                            }
                        }
                        documentList.Clear();

                        break;
                    case 2:
                        List<Mail> mailList = new List<Mail>();
                        if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                        {
                            for (int i = 0; i < dataGridView.SelectedRows.Count; i++)
                            {
                                Mail mail = (Mail)dataGridView.Rows[dataGridView.SelectedRows[i].Index].Tag;
                                mailList.Add(mail);
                            }
                            explorerHandler.selectButtonAccepted(mailList);
                        }
                        mailList.Clear();

                        break;
                    case 3:
                        List<Record> recordList = new List<Record>();
                        if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                        {
                            for (int i = 0; i < dataGridView.SelectedRows.Count; i++)
                            {
                                Record rec = (Record)dataGridView.Rows[dataGridView.SelectedRows[i].Index].Tag;
                                recordList.Add(rec);
                            }
                            explorerHandler.selectButtonAccepted(recordList);
                        }
                        recordList.Clear();

                        break;
                    case 4:
                        List<Folder> folderList = new List<Folder>();
                        if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                        {
                            for (int i = 0; i < dataGridView.SelectedRows.Count; i++)
                            {
                                Folder fld = (Folder)dataGridView.Rows[dataGridView.SelectedRows[i].Index].Tag;
                                folderList.Add(fld);
                            }
                            explorerHandler.selectButtonAccepted(folderList);
                        }
                        folderList.Clear();

                        break;
                }
            }
            catch (Exception ex)
            {
                string message = "ExplorerForm (bSelect_Click)\n" + ex.Message + "\n\n" + ex.StackTrace;
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // An exception shows the error box and still hides the form as long as the
                // extension check passed. Mode 0 collects nothing and only hides.
                if (isValidExtension)
                {
                    Hide();
                }
                else
                {
                    // The translated text is used as a format string that receives
                    // validExtensions; the form stays open so the user can change the selection.
                    MessageBox.Show(String.Format(dictionary.getTranslation("form.explorer.message.invalid.image.format"), this.validExtensions), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #region SearchHandler functions

        /// <summary>
        /// Leaves the tree and grid as they were.
        /// </summary>
        public void searchButtonCancelled()
        {
        }

        /// <summary>
        /// Only the path is used, through selectFolder; the uuid is ignored.
        /// </summary>
        public void searchSelectedFolder(String nodePath, String nodeUuid)
        {
            selectFolder(nodePath);
        }

        /// <summary>
        /// Selects the parent folder first, which refills the grid, then finds the document row by
        /// its name; the uuid is ignored.
        /// </summary>
        public void searchSelectedDocument(String nodePath, String nodeUuid)
        {
            string parent = PathUtils.getParentPath(nodePath);
            selectFolder(parent);
            string documentName = PathUtils.getDocumentName(nodePath);
            selectDocument(documentName);
        }

        /// <summary>
        /// Same order as searchSelectedDocument, for a mail row.
        /// </summary>
        public void searchSelectedMail(String nodePath, String nodeUuid)
        {
            string parent = PathUtils.getParentPath(nodePath);
            selectFolder(parent);
            string documentName = PathUtils.getDocumentName(nodePath);
            selectMail(documentName);
        }

        /// <summary>
        /// Same order as searchSelectedDocument, for a record row.
        /// </summary>
        public void searchSelectedRecord(String nodePath, String nodeUuid)
        {
            string parent = PathUtils.getParentPath(nodePath);
            selectFolder(parent);
            string documentName = PathUtils.getDocumentName(nodePath);
            selectRecord(documentName);
        }

        /// <summary>
        /// Replaces the grid with one row for a single document, laid out like getDocumentChilds
        /// but without tooltips. A null document leaves the grid empty.
        /// </summary>
        private void viewSearchDocument(Document doc)
        {
            try
            {
                dataGridView.Rows.Clear();
                int index = 0;

                Document bean = doc;
                if (doc != null)
                {
                    dataGridView.Rows.Add(1);
                    if (bean.signed)
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.digital_signature.png");
                        dataGridView.Rows[index].Cells[0].Value = Image.FromStream(image);
                        image.Close();
                    }
                    else
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[index].Cells[0].Value = Image.FromStream(image);
                        image.Close();
                    }

                    if (bean.locked && !bean.checkedOut)
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.lock.gif");
                        dataGridView.Rows[index].Cells[1].Value = Image.FromStream(image);
                        image.Close();
                    }
                    else
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[index].Cells[1].Value = Image.FromStream(image);
                        image.Close();
                    }

                    if (bean.checkedOut)
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.edit.gif");
                        dataGridView.Rows[index].Cells[2].Value = Image.FromStream(image);
                        image.Close();
                    }
                    else
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[index].Cells[2].Value = Image.FromStream(image);
                        image.Close();
                    }

                    if (bean.cipherName != null && bean.cipherName != string.Empty)
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.key_add.png");
                        dataGridView.Rows[index].Cells[3].Value = Image.FromStream(image);
                        image.Close();
                    }
                    else
                    {
                        Stream image = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[index].Cells[3].Value = Image.FromStream(image);
                        image.Close();
                    }
                    Stream image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime." + (bean.mimeType.Replace("/", ".")) + ".gif");
                    if (image2 == null)
                    {
                        image2 = GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.void.gif");
                    }
                    dataGridView.Rows[index].Cells[4].Value = Image.FromStream(image2);
                    image2.Close();
                    dataGridView.Rows[index].Cells[5].Value = PathUtils.getDocumentName(bean.path);
                    dataGridView.Rows[index].Cells[6].Value = bean.author;
                    dataGridView.Rows[index].Cells[7].Value = bean.actualVersion.name;
                    dataGridView.Rows[index].Cells[8].Value = bean.lastModified;
                    dataGridView.Rows[index].Tag = bean;
                    index++;
                    dataGridView.Rows[0].Selected = true;
                    dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                }
            }
            catch (Exception e)
            {
                Logger.Instance.error("getDocumentChilds", e);
            }
        }
        #endregion SearchHandler functions

        /// <summary>
        /// langRefresh clears the combo and its selection. Setting index 0 afterwards loads the
        /// taxonomy root through SelectedIndexChanged; with false, nothing is selected and the tree
        /// is not reloaded.
        /// </summary>
        public void showTaxonomy(bool taxonomyVisible)
        {
            langRefresh();
            if (taxonomyVisible)
            {
                context.SelectedIndex = 0;
            }
        }

        private void evaluateEnabledButton()
        {
            if (dataGridView.Rows.Count > 0)
            {
                // to enable bSelect set selection mode to Column, Row or Cell and enable multiselect because
                // u cant click in the headers...
                if (dataGridView.SelectedRows.Count > 0)
                {
                    bSelect.Enabled = true;
                }
            }
            else
            {
                // An empty grid always turns Select off.
                bSelect.Enabled = false;
            }
        }

        /// <summary>
        /// Folder search is always shown, plus at most one of document, mail or record search by
        /// nodeType; modes 0 and 4 show only the folder search.
        /// </summary>
        public void evaluateEnabledSearchButtons()
        {
            bSearchFolder.Visible = true;
            bSearchDoc.Visible = false;
            buttonSearchMail.Visible = false;
            buttonSearchRecord.Visible = false;

            switch (nodeType) // 0 = Taxonomy, 1 = Document, 2 = Mail, 3 = Record, 4 = Folder
            {
                case 1: //document
                    bSearchDoc.Visible = true;
                    buttonSearchMail.Visible = false;
                    buttonSearchRecord.Visible = false;
                    break;
                case 2: //mail
                    bSearchDoc.Visible = false;
                    buttonSearchMail.Visible = true;
                    buttonSearchRecord.Visible = false;
                    break;
                case 3: //record
                    bSearchDoc.Visible = false;
                    buttonSearchMail.Visible = false;
                    buttonSearchRecord.Visible = true;
                    break;
                default://folder
                    break;
            }
        }

        /// <summary>
        /// Keeps only the documents whose extension is in the list
        /// </summary>
        private List<Document> getFilterList(List<Document> documentBeanArray, String extension)
        {
            List<Document> ret = new List<Document>();
            foreach (Document doc in documentBeanArray)
            {
                // A document is added once per matching entry: ".pdf-.pdf" lists every PDF twice.
                // Document order is kept.
                foreach (String ext in getExtensionList(extension))
                {
                    // The path is lower-cased but the entries are not, so an entry such as ".PDF"
                    // never matches. "Report.PDF" yields ".pdf".
                    if (Path.GetExtension(doc.path.ToLower()) == ext)
                    {
                        ret.Add(doc);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// sets buttons active for use source
        /// </summary>
        /// <param name="select"></param>
        /// <param name="edit"></param>
        public void setActiveButtons(bool select, bool edit)
        {
            // Sets only visibility; whether Select and Edit are enabled still comes from the
            // evaluate methods.
            bSelect.Visible = select;
            bEdit.Visible = edit;
        }
        /// <summary>
        /// Hides Select and Edit, shows the mail search and moves Exit to x=255, where Edit and
        /// Select sit. The author column is relabelled as sender.
        /// </summary>
        public void hideButtons()
        {
            bEdit.Visible = false;
            bSelect.Visible = false;
            buttonSearchMail.Visible = true;
            bExit.Location = new Point(255, 5);
            dataGridView.Columns[6].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.from");
            this.Refresh();
        }

        private List<String> getExtensionList(String extension)
        {
            // Split keeps empty entries and spaces. ".pdf-" yields ".pdf" and "", and "" matches
            // files with no extension. An entry like " .doc" never matches.
            List<String> list = new List<String>(extension.Split('-'));
            return list;
        }

        /// <summary>
        /// True as soon as one selected row holds a document with a non-empty cipherName. The casts
        /// assume the grid holds documents.
        /// </summary>
        private bool encryptedItemExists()
        {
            bool ret = false;
            if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
            {
                for (int i = 0; i < dataGridView.SelectedRows.Count; i++)
                {
                    Document doc = (Document)dataGridView.Rows[dataGridView.SelectedRows[i].Index].Tag;
                    if (doc.cipherName != null && doc.cipherName != string.Empty)
                    {
                        ret = true;
                        break;
                    }
                }
            }           
            return ret;
        }

        /// <summary>
        /// True as soon as one selected row holds a document with no cipherName, that is, an
        /// unencrypted one.
        /// </summary>
        private bool decryptedItemExists()
        {
            bool ret = false;
            if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
            {
                for (int i = 0; i < dataGridView.SelectedRows.Count; i++)
                {
                    Document doc = (Document)dataGridView.Rows[dataGridView.SelectedRows[i].Index].Tag;
                    if (doc.cipherName == null || doc.cipherName == string.Empty)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Marks the node reached by a search in a fixed blue with white text; tree_NodeMouseClick
        /// resets it through setUnSelectColor.
        /// </summary>
        private void setSelectColor(TreeNode tn)
        {
            if (tn != null)
            {
                tn.BackColor = Color.FromArgb(0, 120, 250);
                tn.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// A null node is ignored; otherwise it restores the default white background and black
        /// text.
        /// </summary>
        private void setUnSelectColor(TreeNode tn)
        {
            if (tn != null)
            {
                tn.BackColor = Color.White;
                tn.ForeColor = Color.Black;
            }
        }
    }

}
