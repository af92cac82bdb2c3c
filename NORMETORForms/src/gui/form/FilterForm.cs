/*
 * Shows a navigation window over the repository, with a tree of folders and records on the left
 * and a grid of the selected node's children on the right. The Filter property decides what fills
 * the grid (documents, mails, folders or records), what column 7 shows and how the Select button
 * is enabled. Tree nodes and grid rows keep their repository objects in Tag. The actualNode field
 * names the parent that getChilds and every grid loader read. Select passes the tagged objects of
 * the selected rows to the FilterHandler, and closing only hides the window, so reload can reuse
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;
using com.quasato.sdk4csharp.impl;
using System.Drawing;
using System.IO;
using com.quasato.bean;
using System.ComponentModel;

namespace com.quasato.gui.form
{
    /// <summary>
    /// Also acts as the SearchHandler for the SearchForm opened by bSearch_Click. The
    /// searchSelected* callbacks turn a repository path into a tree selection and a grid row.
    /// </summary>
    public class FilterForm : Form, SearchHandler
    {
        /// <summary>
        /// The first BeforeExpand or BeforeCollapse event only clears this flag and leaves
        /// expandOrCollapseFlag alone. The expansion done by the first refresh therefore does not
        /// block the next node click. setFirstTime lets a caller set it again.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Set by tree_expandOrCollapse whenever a node expands or collapses after the first time.
        /// tree_NodeMouseClick skips its reload while this is true and always clears it at the end,
        /// so each expand or collapse blocks at most the next click.
        /// </summary>
        private bool expandOrCollapseFlag = false;

        /// <summary>
        /// Provides the tree's ImageList and the image index chosen for each Folder or Record node.
        /// </summary>
        private ImageUtil imageList = null;
        /// <summary>
        /// Top node built by getRootFolder. It is reset to null on each node click.
        /// </summary>
        private TreeNode rootNode = null;
        /// <summary>
        /// Node whose Tag is the current parent. Each loader treats the Tag as a Folder if it is
        /// one and otherwise casts it to Record, so both must be the only Tag types placed in the
        /// tree.
        /// </summary>
        private TreeNode actualNode = null;

        // lang resources
        private ComponentResourceManager resources = null;

        /// <summary>
        /// Passed to refresh as the folder index (0 root, 1 templates, 2 personal, anything else
        /// root) and to SearchForm. No code in this class changes it from 0.
        /// </summary>
        private int context = 0;

        /// <summary>
        /// Receives the selected objects from bSelect_Click. Replaced by reload.
        /// </summary>
        private FilterHandler filterHandler;
        /// <summary>
        /// Repository, folder, record, document and mail services used to fetch every node and row.
        /// Replaced by reload.
        /// </summary>
        private NORMETORWebservices webservice;
        /// <summary>
        /// Supplies every translated caption. langRefresh needs it to be set before it runs.
        /// </summary>
        private DictionaryHelper dictionary;

        private Button bSelect;
        private Button bSearch;
        private SplitContainer splitContainer2;
        private TreeView tree;
        private DataGridView dataGridView;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer3;
        private Button bExit;
        /// <summary>
        /// The grid adds these columns in the order Column1, Column2, Column3, Column9, Column8,
        /// Column4, Column5, Column6, Column7. That gives image columns at indices 0 to 4 and text
        /// columns at 5 to 8, and all code addresses cells by these indices, not by name.
        /// </summary>
        private DataGridViewImageColumn Column1;
        private DataGridViewImageColumn Column2;
        private DataGridViewImageColumn Column3;
        private DataGridViewImageColumn Column9;
        private DataGridViewImageColumn Column8;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        /// <summary>
        /// Designer container, disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filterHandler">Interface for auto-fill desktop metadata</param>
        /// <param name="dictionary">NORMETOR dictionary</param>
        /// <param name="webservice">NORMETOR webservices</param>
        public FilterForm(FilterHandler filterHandler, DictionaryHelper dictionary, NORMETORWebservices webservice)
        {
            // Controls must exist before the tree handlers below are attached and before
            // langRefresh writes their captions.
            InitializeComponent();
            resources = new ComponentResourceManager(typeof(ExplorerForm));

            // Stored before langRefresh, which reads dictionary to translate every caption.
            this.filterHandler = filterHandler;
            this.dictionary = dictionary;
            this.webservice = webservice;

            imageList = new ImageUtil();
            // Collapse and expand share one handler, because both only need to record that the
            // tree changed shape.
            tree.BeforeCollapse += new TreeViewCancelEventHandler(tree_expandOrCollapse);
            tree.BeforeExpand += new TreeViewCancelEventHandler(tree_expandOrCollapse);
            // Whatever closes the form, the handler only hides it.
            FormClosed += new FormClosedEventHandler(FilterForm_FormClosed);
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);
            // Runs while filter is still null, because the property is assigned two lines below.
            // Its null check skips the mail and record headers, so column 7 starts as the version
            // header.
            langRefresh();
            tree.ImageList = imageList.get();
            // The default filter lists documents with no other kind enabled. A caller may replace
            // the property before reload.
            filter = new Filter();
            filter.showDocument = true;
        }

        /// <summary>
        /// Reload
        /// </summary>
        /// <param name="filterHandler">Interface for auto-fill desktop metadata</param>
        /// <param name="dictionary">NORMETOR dictionary</param>
        /// <param name="webservice">NORMETOR webservices</param>
        public void reload(FilterHandler filterHandler, DictionaryHelper dictionary, NORMETORWebservices webservice)
        {
            // Swaps in new services, then rebuilds both tree and grid through refresh. Rows from
            // the earlier services do not survive.
            this.filterHandler = filterHandler;
            this.dictionary = dictionary;
            this.webservice = webservice;

            // The header checks run in order and the last true one wins. With showMail and
            // showDocument both true, for example, the header reads size. With showRecord set it
            // reads title, whatever the other flags are.
            if (filter.showDocument || filter.showFolder)
            {
                dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.version");
            }

            if (filter.showMail)
            {
                dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.size");
            }

            if (filter.showRecord)
            {
                dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.title");
            }

            // Rebuilds from the folder chosen by context. That is always the root while context
            // stays 0.
            refresh(context);
        }

        /// <summary>
        /// Filter
        /// </summary>
        public Filter filter { set; get; }

        /// <summary>
        /// Lang refresh
        /// </summary>
        public void langRefresh()
        {
            // Resets every caption and empties the grid. After this call the grid stays blank
            // until a loader such as refreshFolderDocuments fills it again.
            Logger.Instance.info("FilterForm (langRefresh): start");
            Text = dictionary.getTranslation("addins.ribbon.commandBar.navigation");
            bExit.Text = dictionary.getTranslation("form.explorer.button.exit");
            bSearch.Text = dictionary.getTranslation("form.search.button.search");
            bSelect.Text = dictionary.getTranslation("form.explorer.button.select");

            // Datagrid
            dataGridView.Columns[0].HeaderText = "";
            // Columns 0 to 4 hold status and type icons, so their headers are left blank.
            dataGridView.Columns[1].HeaderText = "";
            dataGridView.Columns[2].HeaderText = "";
            dataGridView.Columns[3].HeaderText = "";
            dataGridView.Columns[4].HeaderText = "";
            dataGridView.Columns[5].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.name");
            dataGridView.Columns[6].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.author");
            dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.version");
            if (filter != null)
            {
                if (filter.showMail)
                {
                    dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.size");
                }
                if (filter.showRecord)
                {
                    dataGridView.Columns[7].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.title");
                }
            }

            // Column 8 shows the last-modified date for documents and the received or created date
            // for the other kinds.
            dataGridView.Columns[8].HeaderText = dictionary.getTranslation("form.explorer.dataGrid.column.date");
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Clearing here drops rows whose header meaning may just have changed.
            dataGridView.Rows.Clear();
            Logger.Instance.info("FilterForm (langRefresh): finish");
        }

        /// <summary>
        /// Set first time flag

        /// </summary>
        /// <param name="firstTime">fist time flag</param>
        public void setFirstTime(bool firstTime)
        {
            // Passing true makes the next expand or collapse event be absorbed without setting
            // expandOrCollapseFlag again.
            this.firstTime = firstTime;
        }

        /// <summary>
        /// 刷新

        /// </summary>
        /// <param name="folderIndex"></param>
        private void refresh(int FolderIndex)
        {
            // The tree is rebuilt with redraw suspended. First the old nodes go, then the root is
            // set and selected, then its children are loaded and expanded. Only after EndUpdate is
            // the grid filled from the selected node. Each step relies on actualNode and
            // SelectedNode, which the one before it sets.
            try
            {
                tree.BeginUpdate();

                // Clean
                tree.Nodes.Clear();

                // Set root
                getRootFolder(FolderIndex);

                // Childs
                getChilds();

                // Expand
                tree.ExpandAll();

                // Table
                tree.EndUpdate();

                // Reads tree.SelectedNode, which getRootFolder has just set to the root. The grid
                // therefore lists the root's children.
                refreshFolderDocuments();

                if (filter.showDocument)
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
            catch (Exception ex)
            {
                // Failures are only logged. The tree or grid may be left partly filled, but the
                // tree draws again.
                tree.EndUpdate();
                Logger.Instance.error("FilterForm (refresh): ", ex);
            }
        }

        /// <summary>
        /// Get root folder

        /// </summary>
        /// <param name="folderIndex"></param>
        private void getRootFolder(int folderIndex)
        {
            // Errors are logged and swallowed. If the service call fails, rootNode and actualNode
            // keep their old values and the tree stays empty.
            try
            {
                Folder root = null;

                // Any index other than 1 or 2 falls back to the repository root, just as 0 does.
                switch (folderIndex)
                {
                    case 0: // Root
                        root = webservice.repository.getRootFolder();
                        break;

                    case 1: // Templates
                        root = webservice.repository.getTemplatesFolder();
                        break;

                    case 2: // Personal
                        root = webservice.repository.getPersonalFolder();
                        break;

                    default:
                        root = webservice.repository.getRootFolder();
                        break;
                }

                // The same index is used for the normal and the selected image, so a node's icon
                // does not change when it is selected.
                int imageIndex = imageList.selectImageIndex(root);

                rootNode = new TreeNode(
                    Util.getFolderName(root),
                    imageIndex,
                    imageIndex);

                // The Folder travels with the node. getChilds and the grid loaders cast it back
                // from Tag.
                rootNode.Tag = root;

                // Tree
                rootNode.Name = rootNode.Text;
                // Name is set to Text because recursive finds nodes with Nodes.Find, which matches
                // on Name and so on the displayed folder name.
                tree.Nodes.Add(rootNode);

                // Actual node is root node
                actualNode = rootNode;
                // Both fields point to the root, so the getChilds call that follows in refresh
                // loads the root's children.
                tree.SelectedNode = actualNode;
            }
            catch (Exception ex)
            {
                Logger.Instance.error("FilterForm (getRootFolder): ", ex);
            }
        }

        /// <summary>
        /// Get childs

        /// </summary>
        private void getChilds()
        {
            // The old children are removed first, so each call shows only the direct children
            // returned now. Any deeper levels loaded before are dropped. Folders are added before
            // records. The two branches differ only in whether the parent's uuid comes from a
            // Folder or a Record.
            try
            {
                actualNode.Nodes.Clear();

                if (actualNode.Tag is Folder)
                {
                    // Childs folders
                    List<Folder> foldersChilds = webservice.folder.getFolderChildren(((Folder)actualNode.Tag).uuid);

                    // A null or empty result adds no nodes and is not an error.
                    if (foldersChilds != null && foldersChilds.Count > 0)
                    {
                        foreach (Folder target in foldersChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(target);

                            TreeNode newNode = new TreeNode(
                                Util.getFolderName(target),
                                imageIndex,
                                imageIndex);

                            newNode.Tag = target;
                            // Name is set to Text for path lookups by Nodes.Find in recursive.
                            newNode.Name = newNode.Text;

                            actualNode.Nodes.Add(newNode);
                        }
                    }

                    // Records are queried by the same parent uuid as folders, and their nodes
                    // follow the folder nodes under the same parent.
                    List<Record> recordsChilds = webservice.record.getRecordChildren(((Folder)actualNode.Tag).uuid);

                    if (recordsChilds != null && recordsChilds.Count > 0)
                    {
                        foreach (Record target in recordsChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(target);

                            TreeNode newNode = new TreeNode(
                                Util.getRecordName(target),
                                imageIndex,
                                imageIndex);

                            newNode.Tag = target;
                            newNode.Name = newNode.Text;

                            actualNode.Nodes.Add(newNode);
                        }
                    }
                }
                else
                {
                    // A Record node can also hold child folders and records. They are fetched with
                    // the record's uuid.
                    List<Folder> foldersChilds = webservice.folder.getFolderChildren(((Record)actualNode.Tag).uuid);

                    if (foldersChilds != null && foldersChilds.Count > 0)
                    {
                        foreach (Folder target in foldersChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(target);

                            TreeNode newNode = new TreeNode(
                                Util.getFolderName(target),
                                imageIndex,
                                imageIndex);

                            newNode.Tag = target;
                            newNode.Name = newNode.Text;

                            actualNode.Nodes.Add(newNode);
                        }
                    }

                    List<Record> recordsChilds = webservice.record.getRecordChildren(((Record)actualNode.Tag).uuid);

                    if (recordsChilds != null && recordsChilds.Count > 0)
                    {
                        foreach (Record target in recordsChilds)
                        {
                            int imageIndex = imageList.selectImageIndex(target);

                            TreeNode newNode = new TreeNode(
                                Util.getRecordName(target),
                                imageIndex,
                                imageIndex);

                            newNode.Tag = target;
                            newNode.Name = newNode.Text;

                            actualNode.Nodes.Add(newNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure after the folder query keeps the folder nodes already added and logs
                // the error.
                Logger.Instance.error("FilterForm (getChilds): ", ex);
            }
        }

        /// <summary>
        /// Refresh Folder Documents
        /// </summary>
        private void refreshFolderDocuments()
        {
            // actualNode is taken from the tree's current selection, so callers must set
            // tree.SelectedNode first.
            actualNode = null;
            actualNode = tree.SelectedNode;

            // Every loader clears the grid before filling it. If several flags are true, only the
            // last one in the order document, mail, folder, record decides what stays shown.
            if (filter.showDocument)
            {
                // Documents are loaded first because the permission rule reads the first selected
                // row that getDocumentChilds selects.
                getDocumentChilds();

                if (actualNode.Tag is Folder)
                {
                    evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
                }
                else
                {
                    evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
                }
            }

            if (filter.showMail)
            {
                getMailChilds();
            }

            if (filter.showFolder)
            {
                getFolderChilds();
            }

            if (filter.showRecord)
            {
                getRecordChilds();
            }
        }

        /// <summary>
        /// 获取文档对象

        /// </summary>
		private void getDocumentChilds()
        {
            // Fills one row per document. Columns 0 to 3 hold the signed, locked, checked-out and
            // encrypted icons, or a blank image; column 4 holds the MIME icon. Columns 5 to 8 hold
            // name, author, current version name and last-modified date. The Document sits in the
            // row Tag for Select and the permission checks.
            try
            {
                dataGridView.Rows.Clear();
                // The grid was just cleared, so the row index of each added row equals this
                // counter.
                int row = 0;
                List<Document> docs = new List<Document>();

                if (actualNode.Tag is Folder)
                {
                    docs = webservice.document.getDocumentChildren(((Folder)actualNode.Tag).uuid);
                }
                else
                {
                    docs = webservice.document.getDocumentChildren(((Record)actualNode.Tag).uuid);
                }

                if (docs != null && docs.Count > 0)
                {
                    // Path.GetExtension keeps the leading dot and the case. For "report.pdf" it
                    // yields ".pdf", so showExtension must be ".pdf" to keep that document. An
                    // empty showExtension turns the filter off.
                    if (!filter.showExtension.Equals(string.Empty))
                    {
                        List<Document> temp = new List<Document>();
                        foreach (Document doc in docs)
                        {
                            if (Path.GetExtension(doc.path) == filter.showExtension)
                            {
                                temp.Add(doc);
                            }
                        }
                        docs = temp;
                    }

                    foreach (Document document in docs)
                    {
                        // Adds one empty row at the end, at index row, and its cells are then
                        // filled in place.
                        dataGridView.Rows.Add(1);

                        if (document.signed)
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.digital_signature.png");
                            dataGridView.Rows[row].Cells[0].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }
                        else
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[row].Cells[0].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }

                        // The lock icon shows only for a document that is locked but not checked
                        // out. A checked-out document shows the edit icon in column 2 instead.
                        if (document.locked && !document.checkedOut)
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.lock.gif");
                            dataGridView.Rows[row].Cells[1].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }
                        else
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[row].Cells[1].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }

                        if (document.checkedOut)
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.edit.gif");
                            dataGridView.Rows[row].Cells[2].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }
                        else
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[row].Cells[2].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }
                        // Column 3 gets the key icon when cipherName is neither null nor empty.
                        if (document.cipherName != null && !(document.cipherName == string.Empty))
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.key_add.png");
                            dataGridView.Rows[row].Cells[3].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }
                        else
                        {
                            Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                            dataGridView.Rows[row].Cells[3].Value = Image.FromStream(iStream);
                            iStream.Close();
                        }
                        // The MIME type becomes part of the resource name, with slashes turned
                        // into dots. For example, "text/plain" looks up
                        // "NORMETORForms.images.mime.text.plain.gif". GetManifestResourceStream returns
                        // null for a name that is not embedded, and that case falls back to
                        // void.gif below.
                        Stream mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime." + document.mimeType.Replace("/", ".") + ".gif");

                        // underfined mime type
                        if (mStream == null)
                        {
                            mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.void.gif");
                        }

                        dataGridView.Rows[row].Cells[4].Value = Image.FromStream(mStream);
                        mStream.Close();

                        // The name shown is derived from the document path by
                        // PathUtils.getDocumentName. selectDocument later compares against this
                        // same derived name.
                        dataGridView.Rows[row].Cells[5].Value = PathUtils.getDocumentName(document.path);
                        dataGridView.Rows[row].Cells[6].Value = document.author;
                        dataGridView.Rows[row].Cells[7].Value = document.actualVersion.name;
                        dataGridView.Rows[row].Cells[8].Value = document.lastModified;
                        dataGridView.Rows[row].Tag = document;

                        row++;
                    }

                    // The first row becomes selected and current, so the permission check and the
                    // Select button have a row to act on.
                    if (docs.Count > 0)
                    {
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception ex)
            {
                // An error stops filling, and the rows already added stay in the grid.
                Logger.Instance.error("FilterForm (getDocumentChilds): ", ex);
            }
        }

        /// <summary>
        /// 获取邮件对象
        /// </summary>
        private void getMailChilds()
        {
            // Fills one row per mail, using the same column layout as documents. Column 4 shows
            // the mail icon, with or without an attachment mark. Subject, sender, formatted size
            // and received date fill columns 5 to 8, and the Mail goes into the row Tag.
            try
            {
                dataGridView.Rows.Clear();
                int row = 0;
                List<Mail> mails = new List<Mail>();

                // A Folder parent and a Record parent are both asked for mails by their uuid.
                if (actualNode.Tag is Folder)
                {
                    mails = webservice.mail.getMailChildren(((Folder)actualNode.Tag).uuid);
                }
                else
                {
                    mails = webservice.mail.getMailChildren(((Record)actualNode.Tag).uuid);
                }

                if (mails != null && mails.Count > 0)
                {
                    List<Document> docs = new List<Document>();

                    foreach (Mail mail in mails)
                    {
                        dataGridView.Rows.Add(1);

                        // A single blank image stream fills all four status columns, since mails
                        // carry no signed, lock, edit or key state here.
                        Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[row].Cells[0].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[1].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[2].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[3].Value = Image.FromStream(iStream);
                        iStream.Close();

                        // The attachment flag alone picks the icon. The mail's MIME type is not
                        // looked up.
                        if (mail.hasAttachments)
                        {
                            Stream mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.application.email_attach.png");
                            dataGridView.Rows[row].Cells[4].Value = Image.FromStream(mStream);
                            mStream.Close();
                        }
                        else
                        {
                            Stream mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.application.email.png");
                            dataGridView.Rows[row].Cells[4].Value = Image.FromStream(mStream);
                            mStream.Close();
                        }

                        dataGridView.Rows[row].Cells[5].Value = mail.subject;
                        dataGridView.Rows[row].Cells[6].Value = mail.from;
                        // Column 7 holds the formatted size, matching the size header that
                        // langRefresh and reload set in mail mode.
                        dataGridView.Rows[row].Cells[7].Value = FileUtil.formatSize(mail.size);
                        dataGridView.Rows[row].Cells[8].Value = mail.receivedDate;
                        dataGridView.Rows[row].Tag = mail;

                        row++;
                    }

                    // The first row is selected so that evaluateEnabledButton, called next by the
                    // click handler, finds a selection.
                    if (mails.Count > 0)
                    {
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error("FilterForm (getDocumentChilds): ", ex);
            }
        }

        /// <summary>
        /// 获取文件夹对象

        /// </summary>
        private void getFolderChilds()
        {
            // Fills one row per child folder. It shows a folder icon, the name from the path, the
            // author, a blank column 7 and the created date. The Folder goes into the row Tag.
            try
            {
                dataGridView.Rows.Clear();
                int row = 0;
                List<Folder> folders = new List<Folder>();

                if (actualNode.Tag is Folder)
                {
                    folders = webservice.folder.getFolderChildren(((Folder)actualNode.Tag).uuid);
                }
                else
                {
                    folders = webservice.folder.getFolderChildren(((Record)actualNode.Tag).uuid);
                }

                if (folders != null && folders.Count > 0)
                {
                    foreach (Folder folder in folders)
                    {
                        dataGridView.Rows.Add(1);

                        Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");
                        dataGridView.Rows[row].Cells[0].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[1].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[2].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[3].Value = Image.FromStream(iStream);

                        // If folder.png is not embedded, the stream is null and the generic
                        // void.gif is used instead.
                        Stream mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.folder.png");

                        // underfined mime type
                        if (mStream == null)
                        {
                            mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.void.gif");
                        }

                        dataGridView.Rows[row].Cells[4].Value = Image.FromStream(mStream);
                        dataGridView.Rows[row].Cells[5].Value = PathUtils.getDocumentName(folder.path);
                        dataGridView.Rows[row].Cells[6].Value = folder.author;
                        // Folders have no version; the column stays blank as in ExplorerForm.
                        dataGridView.Rows[row].Cells[7].Value = "";
                        dataGridView.Rows[row].Cells[8].Value = folder.created;
                        dataGridView.Rows[row].Tag = folder;

                        row++;
                        // Both streams are closed only after the row has been filled from them.
                        mStream.Close();
                        iStream.Close();
                    }

                    if (folders.Count > 0)
                    {
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error("FilterForm (getFolderChilds): ", ex);
            }
        }

        /// <summary>
        /// 得到的子记录
        /// </summary>
        private void getRecordChilds()
        {
            // Fills one row per child record. It shows a record icon, the name from the path, the
            // author, the title in column 7 and the created date. The Record goes into the row
            // Tag.
            try
            {
                dataGridView.Rows.Clear();
                int row = 0;
                List<Record> records = new List<Record>();

                if (actualNode.Tag is Folder)
                {
                    records = webservice.record.getRecordChildren(((Folder)actualNode.Tag).uuid);
                }
                else
                {
                    records = webservice.record.getRecordChildren(((Record)actualNode.Tag).uuid);
                }

                if (records != null && records.Count > 0)
                {
                    foreach (Record rec in records)
                    {
                        dataGridView.Rows.Add(1);

                        Stream iStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.empty.gif");

                        dataGridView.Rows[row].Cells[0].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[1].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[2].Value = Image.FromStream(iStream);
                        dataGridView.Rows[row].Cells[3].Value = Image.FromStream(iStream);
                        iStream.Close();

                        // Falls back to void.gif if record.png is not embedded.
                        Stream mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.icons.record.png");

                        // underfined mime type
                        if (mStream == null)
                        {
                            mStream = this.GetType().Assembly.GetManifestResourceStream("NORMETORForms.images.mime.void.gif");
                        }

                        dataGridView.Rows[row].Cells[4].Value = Image.FromStream(mStream);
                        mStream.Close();

                        dataGridView.Rows[row].Cells[5].Value = PathUtils.getDocumentName(rec.path);
                        dataGridView.Rows[row].Cells[6].Value = rec.author;
                        // Column 7 carries the title, matching the header set when showRecord is
                        // true.
                        dataGridView.Rows[row].Cells[7].Value = rec.title;
                        dataGridView.Rows[row].Cells[8].Value = rec.created;
                        dataGridView.Rows[row].Tag = rec;

                        row++;
                    }

                    if (records.Count > 0)
                    {
                        dataGridView.Rows[0].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[0].Cells[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error("FilterForm (getRecordChilds): ", ex);
            }
        }

        /// <summary>
        /// Evaluate enabled button by permissions folder
        /// </summary>
        /// <param name="fld">folder</param>
        private void evaluateEnabledButtonByPermissions(Folder fld)
        {
            // Select is enabled only when three things hold: the parent folder is writable, the
            // grid has a selected row, and the Document in that row's Tag is writable. Anything
            // else disables it.
            if (Util.hasWritePermission(fld))
            {
                if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                {
                    // Only the first selected row is checked, even when several rows are selected.
                    // The direct cast expects the Document tags that getDocumentChilds puts in
                    // each row.
                    Document document = ((Document)dataGridView.Rows[dataGridView.SelectedRows[0].Index].Tag);

                    if (Util.hasWritePermission(document))
                    {
                        bSelect.Enabled = true;
                    }
                    else
                    {
                        bSelect.Enabled = false;
                    }
                }
                else
                {
                    bSelect.Enabled = false;
                }
            }
            else
            {
                bSelect.Enabled = false;
            }
        }

        /// <summary>
        /// Evaluate enabled button by permissions record
        /// </summary>
        /// <param name="rec">record</param>
        private void evaluateEnabledButtonByPermissions(Record rec)
        {
            if (Util.hasWritePermission(rec))
            {
                // Same rule as the folder overload. The parent record and the selected document
                // must both be writable. A record row (record mode) leaves Select off here, and
                // evaluateEnabledButton decides it afterwards.
                if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                {
                    Document document = dataGridView.Rows[dataGridView.SelectedRows[0].Index].Tag as Document;

                    if (document != null && Util.hasWritePermission(document))
                    {
                        bSelect.Enabled = true;
                    }
                    else
                    {
                        bSelect.Enabled = false;
                    }
                }
                else
                {
                    bSelect.Enabled = false;
                }
            }
            else
            {
                bSelect.Enabled = false;
            }
        }

        /// <summary>
        /// Select a folder
        /// </summary>
        /// <param name="path">The path</param>
        private void selectFolder(string path)
        {
            // The leading character is dropped and the rest is split on slashes. For "/root/x/y"
            // that gives ["root","x","y"]. recursive starts at index 1 from the tree's first node,
            // so the first segment is taken to be the root and is never compared.
            string[] hierarchy = path.Substring(1).Split(new Char[] { '/' });
            // With a one-segment path such as "/root" the root node itself is selected.
            tree.SelectedNode = recursive(hierarchy, 1, tree.Nodes[0]);
            // ExpandAll in recursive raised BeforeExpand; cleared so the next node click loads.
            expandOrCollapseFlag = false;
            // The grid is reloaded for the new selection, and actualNode is reset to the selected
            // node.
            refreshFolderDocuments();

            // The Folder or Record overload is picked from actualNode, which now points to the
            // same node as tree.SelectedNode.
            if (filter.showDocument)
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

            // Marks the found node and moves keyboard focus to the tree.
            tree.SelectedNode.Checked = true;
            tree.Focus();
        }

        /// <summary>
        /// Recursive search
        /// </summary>
        /// <param name="hierarchy">Folder hierarchy</param>
        /// <param name="pos">Current pos in the hierarchy</param>
        /// <param name="node">Current explorer node</param>
        /// <returns>The node found</returns>
        private TreeNode recursive(string[] hierarchy, int pos, TreeNode node)
        {
            // Walks one path segment per call. It loads the current node's children, expands them,
            // finds the child named hierarchy[pos] and recurses into it. For ["root","x","y"], pos
            // 1 finds x under the root, pos 2 finds y under x, and pos 3 equals the length, so y
            // is returned.
            if (hierarchy.Length == 1)
            {
                return node; // is root
            }
            else if (pos < hierarchy.Length)
            {
                // getChilds works on actualNode, so the field is set to the node being descended
                // into.
                actualNode = node;
                // Childs
                getChilds();
                // Expand it
                actualNode.ExpandAll();
                // Because getChilds just replaced the children, only direct children can match
                // even with a recursive search. If nothing matches, the array is empty and the
                // index below throws out of this method.
                TreeNode[] nodes = actualNode.Nodes.Find(hierarchy[pos], true);
                pos++;
                return recursive(hierarchy, pos, nodes[0]);
            }
            // Reached when pos equals the segment count, so node is the last segment's node.
            return node;
        }

        /// <summary>
        /// Select a document
        /// </summary>
        /// <param name="documentName">The path</param>
        private void selectDocument(string documentName)
        {
            // Scans the rows for the first one whose derived name equals documentName. Setting row
            // to RowCount ends the loop at the first match. With no match the selection made by
            // the loader, the first row, stays.
            int row = 0;
            while ((dataGridView.RowCount > row))
            {
                if (dataGridView.Rows[row].Tag != null && ((Document)dataGridView.Rows[row].Tag is Document))
                {
                    if (documentName.Equals(PathUtils.getDocumentName(((Document)dataGridView.Rows[row].Tag).path)))
                    {
                        dataGridView.Rows[row].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[row].Cells[0];
                        row = dataGridView.RowCount;
                    }
                    else
                    {
                        row++;
                    }
                }
                else
                {
                    row++;
                }
            }

            // The Folder or Record overload is picked from actualNode, and the value comes from
            // tree.SelectedNode. After selectFolder both refer to the same node.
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
        /// 选择邮件
        /// </summary>
        /// <param name="documentName">文档名称</param>
        private void selectMail(string documentName)
        {
            // Same scan as selectDocument but over Mail rows. Select is then decided only by
            // whether a row is selected.
            int row = 0;
            while ((dataGridView.RowCount > row))
            {
                if (dataGridView.Rows[row].Tag != null && ((Mail)dataGridView.Rows[row].Tag is Mail))
                {
                    if (documentName.Equals(PathUtils.getDocumentName(((Mail)dataGridView.Rows[row].Tag).path)))
                    {
                        dataGridView.Rows[row].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[row].Cells[0];
                        row = dataGridView.RowCount;
                    }
                    else
                    {
                        row++;
                    }
                }
                else
                {
                    row++;
                }
            }

            // Mail mode has no permission rule, so any selected row enables Select.
            evaluateEnabledButton();
        }

        /// <summary>
        /// 选择记录
        /// </summary>
        /// <param name="documentName">文档名称</param>
        private void selectRecord(string documentName)
        {
            // Same scan over Record rows, matching on the name derived from each record's path.
            int row = 0;
            while ((dataGridView.RowCount > row))
            {
                if (dataGridView.Rows[row].Tag != null && ((Record)dataGridView.Rows[row].Tag is Record))
                {
                    if (documentName.Equals(PathUtils.getDocumentName(((Record)dataGridView.Rows[row].Tag).path)))
                    {
                        dataGridView.Rows[row].Selected = true;
                        dataGridView.CurrentCell = dataGridView.Rows[row].Cells[0];
                        row = dataGridView.RowCount;
                    }
                    else
                    {
                        row++;
                    }
                }
                else
                {
                    row++;
                }
            }

            evaluateEnabledButton();
        }

        /// <summary>
        /// 搜索按钮已取消
        /// </summary>
        public void searchButtonCancelled()
        {
        }

        /// <summary>
        /// Search selected folder
        /// </summary>
        /// <param name="nodePath">Node path</param>
        /// <param name="nodeUuid">Node uuid</param>
        public void searchSelectedFolder(string nodePath, string nodeUuid)
        {
            // The folder is located by path alone, through selectFolder.
            selectFolder(nodePath);
        }

        /// <summary>
        /// Search selected document
        /// </summary>
        /// <param name="nodePath">Node path</param>
        /// <param name="nodeUuid">Node uuid</param>
        public void searchSelectedDocument(string nodePath, string nodeUuid)
        {
            // First selects and loads the parent folder, so the grid holds its children. Then it
            // picks the row whose name matches the last part of the path.
            string parentPath = PathUtils.getParentPath(nodePath);
            selectFolder(parentPath);
            string documentName = PathUtils.getDocumentName(nodePath);
            selectDocument(documentName);
        }

        /// <summary>
        /// Search selected mail
        /// </summary>
        /// <param name="nodePath">Node path</param>
        /// <param name="nodeUuid">Node uuid</param>
        public void searchSelectedMail(string nodePath, string nodeUuid)
        {
            // Loads the parent folder, then selects the matching mail row among the mails listed
            // for it.
            string parentPath = PathUtils.getParentPath(nodePath);
            selectFolder(parentPath);
            string documentName = PathUtils.getDocumentName(nodePath);
            selectMail(documentName);
        }

        /// <summary>
        /// Search selected record
        /// </summary>
        /// <param name="nodePath">Node path</param>
        /// <param name="nodeUuid">Node uuid</param>
        public void searchSelectedRecord(string nodePath, string nodeUuid)
        {
            // Loads the parent, then selects the matching record row among the records listed for
            // it.
            string parentPath = PathUtils.getParentPath(nodePath);
            selectFolder(parentPath);
            string documentName = PathUtils.getDocumentName(nodePath);
            selectRecord(documentName);
        }

        /// <summary>
        /// Tree node mouse click

        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event</param>
		private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A click right after an expand or collapse only clears the flag. Any other click
            // rebuilds the clicked node's children and the grid.
            if (!expandOrCollapseFlag)
            {
                // The node is collapsed before its children are reloaded. ExpandAll below then
                // opens it again with the fresh child list.
                e.Node.Collapse();

                try
                {
                    // Both fields are dropped before the clicked node becomes the new parent.
                    rootNode = null;
                    actualNode = null;

                    // A Tag that is neither a Folder nor a Record fails one of these casts and
                    // reaches the catch below before any reload.
                    if (e.Node.Tag.GetType().IsInstanceOfType(new Folder()))
                    {
                        Folder fld = (Folder)e.Node.Tag;
                    }
                    else
                    {
                        Record rec = (Record)e.Node.Tag;
                    }

                    // From here on, getChilds and the loaders treat the clicked node as the
                    // parent.
                    actualNode = e.Node;

                    // Childs
                    getChilds();
                    // Expand it
                    actualNode.ExpandAll();

                    // In document mode, permissions are evaluated for the clicked folder or record.
                    if (filter.showDocument)
                    {
                        // The loader selects the first row, which the permission check then reads.
                        getDocumentChilds();

                        if (actualNode.Tag is Folder)
                        {
                            evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
                        }
                        else
                        {
                            evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
                        }
                    }

                    // Mail and folder modes enable Select whenever a row is selected, with no
                    // permission check.
                    if (filter.showMail)
                    {
                        getMailChilds();
                        evaluateEnabledButton();
                    }

                    if (filter.showFolder)
                    {
                        getFolderChilds();
                        evaluateEnabledButton();
                    }

                    // For a Record node, the Record overload first runs against the row tags,
                    // which are records and not documents, and so turns Select off.
                    // evaluateEnabledButton then turns it back on if a row is selected. For a
                    // Folder node only evaluateEnabledButton runs.
                    if (filter.showRecord)
                    {
                        getRecordChilds();

                        if (actualNode.Tag is Record)
                        {
                            evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
                        }

                        evaluateEnabledButton();
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the loaders, which log and continue, failures here are wrapped and
                    // rethrown to the event's caller.
                    throw new NORMETORFormException("FilterForm (tree_NodeMouseClick)", ex);
                }
            }

            // Cleared on every path, which also discards any flag set by the Collapse and
            // ExpandAll calls made during this reload.
            expandOrCollapseFlag = false;
        }

        /// <summary>
        /// Action collapse or expand
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event</param>
        private void tree_expandOrCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // From the second event on, each expand or collapse, including those from ExpandAll in
            // code, arms the flag that makes the next click skip its reload.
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
        /// Form is hiding
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event</param>
        private void FilterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs only for closes that FilterForm_FormClosing did not cancel. It leaves the form
            // hidden instead of shown.
            this.Hide();
        }

        /// <summary>
        /// Capture close form event and hide this
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event</param>
        private void FilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling a close by the user keeps the form and its state alive. The window is
            // only hidden and is shown again through reload. Other closes go ahead, as does the end
            // of a ShowDialog the form already left by Hide (mono raises it).
            if (e.CloseReason != CloseReason.UserClosing || !Visible)
            {
                return;
            }
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// BExit click action
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event</param>
        private void bExit_Click(object sender, EventArgs e)
        {
            // Hiding keeps the tree, the grid and the filter as they are, for the next time the
            // form is shown.
            this.Hide();
        }

        /// <summary>
        /// BSelect click action
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event</param>
        private void bSelect_Click(object sender, EventArgs e)
        {
            // For each enabled kind, the tags of all selected rows are cast to that kind and
            // handed to filterHandler in one list. When no row is selected the handler is not
            // called. The form hides in every case, including after an error has been shown.
            try
            {
                if (filter.showDocument)
                {
                    List<Document> selObjList = new List<Document>();

                    if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                    {
                        for (int myI = 0; myI < dataGridView.SelectedRows.Count; myI++)
                        {
                            // The row is reached through its index so that its Tag, the Document
                            // placed by getDocumentChilds, is read.
                            Document document = ((Document)dataGridView.Rows[dataGridView.SelectedRows[myI].Index].Tag);
                            selObjList.Add(document);
                        }
                        // The handler gets this list itself, not a copy, and the Clear that
                        // follows empties it once the call returns.
                        filterHandler.selectButtonAccepted(selObjList);
                    }
                    selObjList.Clear();
                }

                if (filter.showMail)
                {
                    List<Mail> selObjList = new List<Mail>();

                    if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                    {
                        for (int myI = 0; myI < dataGridView.SelectedRows.Count; myI++)
                        {
                            Mail mail = ((Mail)dataGridView.Rows[dataGridView.SelectedRows[myI].Index].Tag);
                            selObjList.Add(mail);
                        }

                        filterHandler.selectButtonAccepted(selObjList);
                    }

                    selObjList.Clear();
                }

                if (filter.showFolder)
                {
                    List<Folder> selObjList = new List<Folder>();

                    if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                    {
                        for (int myI = 0; myI < dataGridView.SelectedRows.Count; myI++)
                        {
                            Folder foldr = ((Folder)dataGridView.Rows[dataGridView.SelectedRows[myI].Index].Tag);
                            selObjList.Add(foldr);
                        }

                        filterHandler.selectButtonAccepted(selObjList);
                    }

                    selObjList.Clear();
                }

                if (filter.showRecord)
                {
                    List<Record> selObjList = new List<Record>();

                    if (dataGridView.RowCount > 0 && dataGridView.SelectedRows.Count > 0)
                    {
                        for (int myI = 0; myI < dataGridView.SelectedRows.Count; myI++)
                        {
                            Record rec = ((Record)dataGridView.Rows[dataGridView.SelectedRows[myI].Index].Tag);
                            selObjList.Add(rec);
                        }

                        filterHandler.selectButtonAccepted(selObjList);
                    }

                    selObjList.Clear();
                }
            }
            catch (Exception ex)
            {
                // The error is shown with its message and stack trace, and the finally block still
                // hides the form.
                string msg = "FilterForm (bSelect_Click)\n" + ex.Message + "\n\n" + ex.StackTrace;
                MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Hide();
            }
        }

        /// <summary>
        /// BSearch click action
        /// 搜索按钮点击动作
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event</param>
        private void bSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Each enabled flag overwrites the code: 1 documents, 4 mail, 2 folders, 8
                // records. With showDocument and showRecord both true, for example, 8 is passed.
                // With no flag set the code stays 0.
                int objType = 0;
                if (filter.showDocument)
                {
                    objType = 1;
                }
                if (filter.showMail)
                {
                    objType = 4;
                }
                if (filter.showFolder)
                {
                    objType = 2;
                }
                if (filter.showRecord)
                {
                    objType = 8;
                }

                // This form is passed as the SearchHandler, with the same context, dictionary and
                // services.
                SearchForm search = new SearchForm(
                    context,
                    objType,
                    this,
                    dictionary,
                    webservice);

                // ShowDialog blocks until the search window closes, and the form is disposed right
                // after.
                search.ShowDialog();
                search.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are wrapped and rethrown, and no message box is shown.
                throw new NORMETORFormException("FilterForm (bSearch_Click)", ex);
            }
        }

        /// <summary>
        /// Evaluate enabled button
        /// </summary>
        private void evaluateEnabledButton()
        {
            // With rows and a selection, Select is enabled. With rows but no selection, its state
            // is left as it was. An empty grid disables it.
            if (dataGridView.Rows.Count > 0)
            {
                if (dataGridView.SelectedRows.Count > 0)
                {
                    bSelect.Enabled = true;
                }
            }
            else
            {
                bSelect.Enabled = false;
            }
        }

        /// <summary>
        /// Clean resources
        /// 清理资源
        /// </summary>
        /// <param name="disposing">Disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, and base.Dispose always
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. splitContainer1 divides a left side, where splitContainer2 has an
        /// empty 28-pixel top panel above the tree, from a right side, where splitContainer3 has
        /// the three buttons on top and the read-only grid below. The grid does not let users add
        /// or delete rows, so only the loaders change them. The local resources object is used only
        /// for the window icon.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FilterForm));
            this.bSelect = new Button();
            this.bSearch = new Button();
            this.splitContainer2 = new SplitContainer();
            this.tree = new TreeView();
            this.dataGridView = new DataGridView();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.bExit = new Button();
            this.Column1 = new DataGridViewImageColumn();
            this.Column2 = new DataGridViewImageColumn();
            this.Column3 = new DataGridViewImageColumn();
            this.Column9 = new DataGridViewImageColumn();
            this.Column8 = new DataGridViewImageColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            //
            // bSelect
            //
            this.bSelect.Location = new System.Drawing.Point(360, 2);
            this.bSelect.Name = "bSelect";
            this.bSelect.Size = new System.Drawing.Size(120, 24);
            this.bSelect.TabIndex = 6;
            this.bSelect.Text = "Select";
            this.bSelect.UseVisualStyleBackColor = true;
            this.bSelect.Click += new System.EventHandler(this.bSelect_Click);
            //
            // bSearch
            //
            this.bSearch.Location = new System.Drawing.Point(5, 3);
            this.bSearch.Name = "bSearch";
            this.bSearch.Size = new System.Drawing.Size(120, 23);
            this.bSearch.TabIndex = 1;
            this.bSearch.Text = "Search";
            this.bSearch.UseVisualStyleBackColor = true;
            this.bSearch.Click += new System.EventHandler(this.bSearch_Click);
            //
            // splitContainer2
            //
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            //
            // splitContainer2.Panel2
            //
            this.splitContainer2.Panel2.Controls.Add(this.tree);
            this.splitContainer2.Size = new System.Drawing.Size(283, 582);
            this.splitContainer2.SplitterDistance = 28;
            this.splitContainer2.TabIndex = 0;
            //
            // tree
            //
            this.tree.Dock = DockStyle.Fill;
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.MaximumSize = new System.Drawing.Size(300, 1024);
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(283, 550);
            this.tree.TabIndex = 0;
            this.tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tree_NodeMouseClick);
            //
            // dataGridView
            //
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column9,
            this.Column8,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7});
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.Size = new System.Drawing.Size(609, 550);
            this.dataGridView.TabIndex = 0;
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(896, 582);
            this.splitContainer1.SplitterDistance = 283;
            this.splitContainer1.TabIndex = 1;
            //
            // splitContainer3
            //
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = Orientation.Horizontal;
            //
            // splitContainer3.Panel1
            //
            this.splitContainer3.Panel1.Controls.Add(this.bSelect);
            this.splitContainer3.Panel1.Controls.Add(this.bSearch);
            this.splitContainer3.Panel1.Controls.Add(this.bExit);
            //
            // splitContainer3.Panel2
            //
            this.splitContainer3.Panel2.Controls.Add(this.dataGridView);
            this.splitContainer3.Size = new System.Drawing.Size(609, 582);
            this.splitContainer3.SplitterDistance = 28;
            this.splitContainer3.TabIndex = 0;
            //
            // bExit
            //
            this.bExit.Location = new System.Drawing.Point(486, 3);
            this.bExit.Name = "bExit";
            this.bExit.Size = new System.Drawing.Size(120, 23);
            this.bExit.TabIndex = 4;
            this.bExit.Text = "Exit";
            this.bExit.UseVisualStyleBackColor = true;
            this.bExit.Click += new System.EventHandler(this.bExit_Click);
            //
            // Column1
            //
            this.Column1.HeaderText = "Column1";
            this.Column1.MinimumWidth = 32;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = DataGridViewTriState.False;
            this.Column1.Width = 32;
            //
            // Column2
            //
            this.Column2.HeaderText = "Column2";
            this.Column2.MinimumWidth = 32;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = DataGridViewTriState.False;
            this.Column2.Width = 32;
            //
            // Column3
            //
            this.Column3.HeaderText = "Column3";
            this.Column3.MinimumWidth = 32;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = DataGridViewTriState.False;
            this.Column3.SortMode = DataGridViewColumnSortMode.Automatic;
            this.Column3.Width = 32;
            //
            // Column9
            //
            this.Column9.HeaderText = "Column9";
            this.Column9.MinimumWidth = 32;
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.Resizable = DataGridViewTriState.True;
            this.Column9.SortMode = DataGridViewColumnSortMode.Automatic;
            this.Column9.Width = 32;
            //
            // Column8
            //
            this.Column8.HeaderText = "Column8";
            this.Column8.MinimumWidth = 32;
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.Resizable = DataGridViewTriState.False;
            this.Column8.SortMode = DataGridViewColumnSortMode.Automatic;
            this.Column8.Width = 32;
            //
            // Column4
            //
            this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.HeaderText = "Column4";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            //
            // Column5
            //
            this.Column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column5.HeaderText = "Column5";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            //
            // Column6
            //
            this.Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column6.HeaderText = "Column6";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            //
            // Column7
            //
            this.Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Column7.HeaderText = "Column7";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            //
            // FilterForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(896, 582);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(912, 620);
            this.Name = "FilterForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Navigation";
            this.FormClosing += new FormClosingEventHandler(this.FilterForm_FormClosing);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
