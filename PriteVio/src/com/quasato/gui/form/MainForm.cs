/*
 * Main window that gathers PDF files into a shared queue and starts a signing run through
 * Program.signManager. Files come from two entry points: dropping files or folders onto the
 * window, or signButtonAccepted, which downloads one document through Program.normetorWebservice
 * into a local folder. Both then go through the same steps: pick or keep a certificate, pick or
 * keep a destination path, then sign. The window also receives callbacks from its child forms
 * through the handler interfaces, and logs a row per file in the grid through addFileToTable. All
 * visible text comes from the dictionary and is reapplied by langRefresh.
 */
using com.quasato.bean;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.util;
using com.quasato.util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace com.quasato.gui.form {
    public partial class MainForm : Form, TreeHandler, ConfigurationHandler, ExplorerHandler {

        /// <summary>
        /// Status codes passed to addFileToTable; the method matches on these values, and a value
        /// outside 1 to 5 changes no rows.
        /// </summary>
        public const int STATUS_ADDING = 1;
        public const int STATUS_ADDED = 2;
        public const int STATUS_ERROR = 3;
        public const int STATUS_SKIP = 4;
        public const int STATUS_UPDATED = 5;

        /// <summary>
        /// Static, so the queue is shared by every MainForm instance and by any code that reads
        /// MainForm.filePaths directly; entries are only appended here and only removed by
        /// clearQueue, so a file dropped twice is queued twice.
        /// </summary>
        public static List<String> filePaths = new List<String>();

        private CertificateSelectForm certificateSelectForm;
        private ConfigurationForm configurationForm;
        private AboutForm aboutForm;
        private TreeForm treeForm;
        private DataGridViewTextBoxColumn fileColumn;
        private DataGridViewTextBoxColumn dateColumn;

        private DictionaryHelper dictionary;

        private ExplorerForm explorerForm;
        /// <summary>
        /// Passed unchanged to ConfigurationForm in the constructor.
        /// </summary>
        private int requestApp = 1;

        private string extension = string.Empty;
        /// <summary>
        /// These three values, together with nodeType below, are passed unchanged to ExplorerForm
        /// on construction and on reload.
        /// </summary>
        private bool multiSelect = true;

        private int nodeType = 1;

        /// <summary>
        /// Set false by a drop and true by signButtonAccepted, so it records which of the two entry
        /// points queued the most recent files.
        /// </summary>
        public bool PDF;

        public MainForm(DictionaryHelper dictionary) {
            this.dictionary = dictionary;
            this.PDF = false;

            InitializeComponent();

            // Without AllowDrop the form never raises DragEnter or DragDrop.
            AllowDrop = true;

            // The file column takes the remaining width, while the date column below stays fixed
            // at 120 pixels and cannot be resized.
            fileColumn = new DataGridViewTextBoxColumn();
            fileColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            fileColumn.Resizable = DataGridViewTriState.True;
            fileColumn.ReadOnly = true;
            fileColumn.ValueType = typeof(String);

            dateColumn = new DataGridViewTextBoxColumn();
            dateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dateColumn.Resizable = DataGridViewTriState.False;
            dateColumn.ReadOnly = true;
            dateColumn.Width = 120;
            dateColumn.ValueType = typeof(DateTime);

            // Column order matters: addFileToTable adds rows as (text, date) and colours Cells[1],
            // which is the date column added second.
            dataGridView.Columns.AddRange(fileColumn, dateColumn);

            // Child forms are built once here and reused for every dialog; langRefresh below calls
            // into each of them, so they must exist before it runs.
            certificateSelectForm = new CertificateSelectForm();
            ConfigBean cbean = new ConfigBean();
            ConfigXML config = new ConfigXML();
            // cbean is filled from the saved configuration file, but the ConfigurationForm below
            // is given Program.getActualConfigBean() instead.
            cbean.Host = config.getHost();
            cbean.User = config.getUser();
            cbean.Password = config.getPassword();
            // int.Parse throws if the stored version is not a plain integer, which would abort
            // construction of the form.
            cbean.Version = int.Parse(config.getVersion());
            cbean.Language = config.getLanguage();
            configurationForm = new ConfigurationForm(this, dictionary, Program.normetorWebservice, Program.getActualConfigBean(), Program.getLanguages(), requestApp);
            aboutForm = new AboutForm();
            treeForm = new TreeForm(this, dictionary, Program.normetorWebservice);
            explorerForm = new ExplorerForm(this, dictionary, Program.normetorWebservice, nodeType, multiSelect, extension);

            langRefresh();
        }

        /**
         * Reload configuration and language
         */
        public void reload() {
            // Takes the current dictionary from Program before pushing it to the child forms, so
            // every form and the final langRefresh use the same language.
            dictionary = Program.dictionary;
            configurationForm.reload(this, dictionary, Program.normetorWebservice, Program.getActualConfigBean(), Program.getLanguages());
            // The tree form is replaced by a new instance instead of being reloaded, as the
            // configuration and explorer forms are.
            treeForm = new TreeForm(this, dictionary, Program.normetorWebservice);
            explorerForm.reload(this, dictionary, Program.normetorWebservice, nodeType, multiSelect, extension);
            langRefresh();
        }

        /**
         * langRefresh
         */
        public void langRefresh() {
            fileColumn.HeaderText = dictionary.getTranslation("table.file");
            dateColumn.HeaderText = dictionary.getTranslation("table.date");


            Text = dictionary.getTranslation("form.main.title");
            // The translated text is a format string whose placeholder receives the queue size,
            // for example 3 files giving the text for 3.
            statusLabel.Text = String.Format(dictionary.getTranslation("form.main.queue.status"), filePaths.Count);
            mFileMenuItem.Text = dictionary.getTranslation("mainmenu.file");
            mConfigurationMenuItem.Text = dictionary.getTranslation("mainmenu.configuration");
            mExitMenuItem.Text = dictionary.getTranslation("mainmenu.exit");
            mHelpMenuItem.Text = dictionary.getTranslation("mainmenu.help");
            mAboutMenuItem.Text = dictionary.getTranslation("mainmenu.about");
            mSearchMenuItem.Text = dictionary.getTranslation("button.search");
            // Cascades the language change to each child form so open or later dialogs match the
            // main window.
            certificateSelectForm.langRefresh();
            configurationForm.langRefresh();
            aboutForm.langRefresh();
            treeForm.langRefresh();
            explorerForm.langRefresh();
        }

        /**
         * Form1_DragEnter
         */
        void Form1_DragEnter(object sender, DragEventArgs e) {
            // Only file-drop data gets the Copy effect; for anything else the effect is left
            // unchanged, which the drop handler below relies on to receive only file lists.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /**
         * Form1_DragDrop
         */
        void Form1_DragDrop(object sender, DragEventArgs e) {
            try {
                // Marks this run as a drop, and tells the certificate form that the navigator tree
                // path is in use for this run.
                PDF = false;
                certificateSelectForm.setUsingNavigatorTree(true);

                // Files are only queued while no signing run is active; otherwise the user is
                // warned and the drop is ignored.
                if (!Program.signManager.isBusy()) {
                    string[] files = (string[])(e.Data.GetData(DataFormats.FileDrop));

                    foreach (string file in files) {
                        // A dropped folder is searched recursively, so dropping a folder with two
                        // PDFs at the top and one in a subfolder queues three files.
                        if (FileUtil.IsDirectorySimple(file)) {
                            Logger.Instance.debug("Looking for files into directory: " + file);
                            string[] lstFiles = Directory.GetFiles(file, "*.pdf", SearchOption.AllDirectories);

                            foreach (string fileLst in lstFiles) {
                                Logger.Instance.debug("Added file to queue: " + fileLst);
                                filePaths.Add(fileLst);
                            }
                        } else if (file.ToLower().EndsWith(".pdf")) {
                            Logger.Instance.debug("Added file to queue: " + file);
                            filePaths.Add(file);
                        } else {
                            Logger.Instance.debug("Invalid file type: " + file);
                        }
                    }

                    // Refresh queue
                    statusLabel.Text = String.Format(dictionary.getTranslation("form.main.queue.status"), filePaths.Count);

                    // Open certificate form
                    if (filePaths.Count > 0) {
                        // The count includes files left from earlier drops, since the queue is not
                        // cleared here. With no certificate yet, the certificate form opens
                        // modally.
                        if (!Program.signManager.isCertificate()) {
                            certificateSelectForm.ShowDialog();
                        } else {
                            // With a certificate already chosen, the user is asked whether to
                            // change it; the current certificate name is shown on its own line.
                            if (MessageBox.Show(String.Format(dictionary.getTranslation("message.change.certificate.question"), Environment.NewLine + Program.signManager.getCertificateName()),
                                    dictionary.getTranslation("message.change.certificate"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                    == System.Windows.Forms.DialogResult.Yes) {
                                // Show, not ShowDialog, so this handler returns at once and the
                                // rest of the run continues from the certificate form.
                                certificateSelectForm.Show();
                            } else {
                                // Keeping the certificate moves on to the destination: with none
                                // set, the tree dialog opens; with one set, the user is asked
                                // whether to change it.
                                if (!Program.signManager.isDstPath()) {
                                    showNavigatorTree();
                                } else if (MessageBox.Show(String.Format(dictionary.getTranslation("message.change.path.question"), Environment.NewLine + Program.signManager.getDstPath()),
                                        dictionary.getTranslation("message.change.path"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                        == System.Windows.Forms.DialogResult.Yes) {
                                    showNavigatorTree();
                                } else {
                                    // Certificate and destination both kept, so signing starts at
                                    // once over the queued files.
                                    Program.signManager.sign();
                                }
                            }
                        }
                    }
                } else {
                    // Shown when a signing run is still active.
                    MessageBox.Show(dictionary.getTranslation("message.wait.until.finish"),
                                    dictionary.getTranslation("message.warning.title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } catch (Exception ex) {
                // Any failure while reading the drop or opening dialogs is logged only; files
                // already added stay in the queue.
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * getFilePaths
         */
        public List<String> getFilePaths() {
            // Returns the shared list itself, not a copy, so a caller that changes it changes the
            // queue.
            return filePaths;
        }

        /**
         * configuraciónToolStripMenuItem_Click
         */
        private void configuraciónToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                configurationForm.ShowDialog();
            } catch (Exception ex) {
                Logger.Instance.error("configuration", ex);
            }
        }

        /**
         * exitToolStripMenuItem_Click
         */
        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Logger.Instance.info("Aplication exit normally");
            // Closes all windows and ends the message loop.
            Application.Exit();
        }

        /**
         * addFileToTable
         */
        public void addFileToTable(String file, int status) {
            // Require a "cross-tread" access
            if (dataGridView.InvokeRequired) {
                // When called from another thread, each grid change is posted with BeginInvoke;
                // posted actions run in order on the window's thread, so remove, add and colour
                // happen in that sequence.
                switch (status) {
                    // ADDING appends a new row for the file; the other statuses assume that row is
                    // still the last one and replace it.
                    case STATUS_ADDING: {
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.Add(dictionary.getTranslation("table.file.adding") + " " + file, DateTime.Now);
                            }));
                            break;
                        }
                    // Replaces the last row with the finished text, for example "adding x.pdf"
                    // becomes "added x.pdf" with a fresh timestamp. If the grid is empty, RemoveAt
                    // throws on the window's thread.
                    case STATUS_ADDED: {
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.Add(dictionary.getTranslation("table.file.added") + " " + file, DateTime.Now);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                // Colours only the date cell of the new last row: green-yellow for
                                // added or updated, red for error, orange-red for skipped.
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.GreenYellow;
                            }));
                            break;
                        }
                    case STATUS_ERROR: {
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.Add(dictionary.getTranslation("table.file.error") + " " + file, DateTime.Now);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.Red;
                            }));
                            break;
                        }
                    case STATUS_SKIP: {
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.Add(dictionary.getTranslation("table.file.skip") + " " + file, DateTime.Now);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.OrangeRed;
                            }));
                            break;
                        }
                    case STATUS_UPDATED: {
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows.Add(dictionary.getTranslation("table.file.updated") + " " + file, DateTime.Now);
                            }));
                            dataGridView.BeginInvoke((Action)(() => {
                                dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.GreenYellow;
                            }));
                            break;
                        }
                }

                // Forces a repaint after the queued row changes.
                dataGridView.BeginInvoke((Action)(() => {
                    dataGridView.Update();
                }));
                dataGridView.BeginInvoke((Action)(() => {
                    dataGridView.Refresh();
                }));
            } else {
                // Same row changes done directly when already on the window's thread.
                switch (status) {
                    case STATUS_ADDING: {
                            dataGridView.Rows.Add(dictionary.getTranslation("table.file.adding") + " " + file, DateTime.Now);
                            break;
                        }
                    case STATUS_ADDED: {
                            // Same replace-the-last-row step as in the cross-thread branch.
                            dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            dataGridView.Rows.Add(dictionary.getTranslation("table.file.added") + " " + file, DateTime.Now);
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.GreenYellow;
                            break;
                        }
                    case STATUS_ERROR: {
                            dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            dataGridView.Rows.Add(dictionary.getTranslation("table.file.error") + " " + file, DateTime.Now);
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.Red;
                            break;
                        }
                    case STATUS_SKIP: {
                            dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            dataGridView.Rows.Add(dictionary.getTranslation("table.file.skip") + " " + file, DateTime.Now);
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.OrangeRed;
                            break;
                        }
                    case STATUS_UPDATED: {
                            dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                            dataGridView.Rows.Add(dictionary.getTranslation("table.file.updated") + " " + file, DateTime.Now);
                            dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[1].Style.BackColor = Color.GreenYellow;
                            break;
                        }
                }

                dataGridView.Update();
                dataGridView.Refresh();
            }
            // Updated for every status, so the label follows the current queue size; on the
            // window's thread, like the rows.
            dataGridView.BeginInvoke((Action)(() => {
                statusLabel.Text = String.Format(dictionary.getTranslation("form.main.queue.status"), filePaths.Count);
            }));
        }

        /**
         * mAboutMenuItem
         */
        private void mAboutMenuItem_Click(object sender, EventArgs e) {
            aboutForm.ShowDialog();
        }

        /**
         * clearQueue
         */
        public void clearQueue() {
            // Empties the shared queue and shows the new count of zero.
            filePaths.Clear();
            statusLabel.Text = String.Format(dictionary.getTranslation("form.main.queue.status"), filePaths.Count);
        }

        /**
         * Show navigator tree
         */
        public void showNavigatorTree() {
            try {
                // Reloads the tree and marks it as opened for the first time before showing it
                // modally.
                treeForm.reload();
                treeForm.setFirstTime(true);
                treeForm.ShowDialog();
            } catch (Exception ex) {
                Logger.Instance.error("treeForm", ex);
            }
        }

        /**
         * rejectTreeButton
         */
        public void treeButtonCancelled() {
            // Cancelling the destination choice drops every queued file, so the next drop starts
            // from an empty queue.
            clearQueue();
        }

        /**
         * acceptTreeButton
         */
        public void treeButtonAccepted(String fldPath, String fldUuid) {
            // The chosen folder becomes the destination for the whole queue, and signing starts
            // straight away; fldUuid is not used.
            Program.signManager.setDstPath(fldPath);
            Program.signManager.sign();
        }

        public void treeButtonAccepted(string fldPath, string fldUuid, bool grouped) {
            // Forwards path and uuid to the two-argument overload; grouped plays no part in the
            // result.
            this.treeButtonAccepted(fldPath, fldUuid);
        }

        /**
         * configurationButtonCancelled
         */
        public void configurationButtonCancelled() {
            // empty
        }

        /**
         * configurationButtonAccepted
         */
        public void configurationButtonAccepted(ConfigBean configBean) {
            // Writes the accepted settings to the configuration file and then asks Program to
            // reload, so the new host, user and language take effect.
            try {
                ConfigXML config = new ConfigXML();
                config.setHost(configBean.Host);
                config.setUser(configBean.User);
                config.setPassword(configBean.Password);
                config.setVersion(configBean.Version.ToString());
                config.setLanguage(configBean.Language);
                config.CreateConfigurationFile();
                // Runs only if the file was written; a failure at any earlier step is logged and
                // the old settings stay.
                Program.reload();
            } catch (Exception ex) {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        private void searchToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                // Opens the document explorer; its menu item starts hidden in the designer.
                explorerForm.ShowDialog();
            } catch (Exception ex) {
                Logger.Instance.error("explorer", ex);
            }
        }

        /**
         * explorerButtonCancelled
         * Empty use because is not possible cancelled this operation
         */
        public void explorerButtonCancelled() {
            // empty
        }

        /**
         * explorerButtonAccepted
         */
        public void explorerButtonAccepted(String docPath, String docUuid) {
            try {
                bool open = true;

                // Check extension or ask to user to continue ... or not
                if (!FileUtil.isDocumentValidToOpenWithMSExcel(docPath)) {
                    // A document that FileUtil does not accept for the spreadsheet program is only
                    // opened if the user confirms with OK.
                    open = (MessageBox.Show(String.Format(dictionary.getTranslation("addins.excel.document.extension.warning"),
                        PathUtils.getDocumentName(docPath)), "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK);
                }

                if (open) {
                    // The document is checked out on the server before its content is read.
                    Program.normetorWebservice.checkout(docPath);
                    byte[] content = FileUtil.streamToByteArray(Program.normetorWebservice.getContent(docPath));
                    // Picks a local filename that does not clash with an existing file, then
                    // writes the downloaded bytes there.
                    string currentFile = FileUtil.getFilenameWithoutCollision(docPath);
                    FileUtil.dumpFile(content, currentFile);

                    // Records the server path, uuid, name, type and local filename of the opened
                    // document in a new bean.
                    XMLDocumentBean xmlDocumentBean = new XMLDocumentBean();
                    xmlDocumentBean.setPath(docPath);
                    xmlDocumentBean.setUUID(docUuid);
                    xmlDocumentBean.setName(PathUtils.getDocumentName(docPath));
                    xmlDocumentBean.setType("excel");
                    xmlDocumentBean.setLocalFilename(currentFile);
                    xmlDocumentBean.getLocalFilename();
                }
            } catch (Exception ex) {
                Logger.Instance.error(ex.Message, ex);
            }
        }
        
        public void signButtonAccepted(String docPath, String docUuid) {
            try {
                // Set through Program.mainForm, not this, so the flag lands on whichever MainForm
                // Program holds.
                Program.mainForm.PDF=true;
                BeanHelper fileDownload = new BeanHelper();
                // The content is fetched by uuid here, while explorerButtonAccepted fetches by
                // path.
                var contentStream = Program.normetorWebservice.getContent(docUuid);
                byte[] byteStream = fileDownload.ReadToEnd(contentStream);

                string folder = "QuasaTo";
                // The base folder is "QuasaTo" under the user's Personal folder, read from the
                // Shell Folders registry key. This method does not create it; if it is missing,
                // the FileStream below throws and the catch logs the error.
                string systemFolder = (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders\\").GetValue("Personal") + "\\" + folder;

                // Path.GetFileName keeps only the last segment of the document name, so any folder
                // part is dropped before the local path is built.
                string nameFile = Path.GetFileName(PathUtils.getDocumentName(docPath));
                string path = systemFolder + "\\" + nameFile;
                string baseFullPath = Path.GetFullPath(systemFolder + "\\");
                // Rejects an empty name or one whose resolved path leaves the base folder; for
                // example a name of ".." resolves to the parent of QuasaTo, which does not start
                // with the base path plus a trailing separator, so an IOException is thrown.
                if (string.IsNullOrEmpty(nameFile) || !Path.GetFullPath(path).StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase)) {
                    throw new IOException("Invalid document name: " + nameFile);
                }
                // FileMode.Create overwrites an earlier download of the same name.
                FileStream file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                foreach (byte b in byteStream)
                {
                    file.WriteByte(b);
                }
                file.Close();

                // As with a drop, the download is only queued while no signing run is active.
                if (!Program.signManager.isBusy()) {
                    // A one-element array, so exactly one file joins the queue.
                    string[] automaticFiles = new string[] { path};

                    foreach (string automaticFile in automaticFiles) {
                        Logger.Instance.debug("Added file to queue: " + Path.GetFileName(automaticFile));
                        filePaths.Add(automaticFile);
                    }

                    string parentPath = PathUtils.getParentPath(docPath);
                    // The destination is the parent folder of the document on the server, so this
                    // path never asks for a destination.
                    Program.signManager.setDstPath(parentPath);

                    // Refresh queue
                    statusLabel.Text = String.Format(dictionary.getTranslation("form.main.queue.status"), filePaths.Count);

                    // Open certificate form
                    if (filePaths.Count > 0) {
                        // False here, so the certificate form knows the destination is already
                        // set.
                        certificateSelectForm.setUsingNavigatorTree(false);

                        if (!Program.signManager.isCertificate()) {
                            certificateSelectForm.ShowDialog();
                        } else {
                            if (MessageBox.Show(String.Format(dictionary.getTranslation("message.change.certificate.question"), Environment.NewLine + Program.signManager.getCertificateName()),
                                    dictionary.getTranslation("message.change.certificate"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                    == System.Windows.Forms.DialogResult.Yes) {
                                certificateSelectForm.Show();
                            } else {
                                // Keeping the current certificate signs at once with the
                                // destination set above.
                                Program.signManager.sign();
                            }
                        }
                    }
                } else {
                    // The file is already saved locally at this point, but it is not queued.
                    MessageBox.Show(dictionary.getTranslation("message.wait.until.finish"),
                                    dictionary.getTranslation("message.warning.title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } catch (Exception ex) {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /**
         * selectButtonAccepted
         */
        public void selectButtonAccepted(List<Document> documents) {
            // Empty
        }

        /**
         * selectButtonAccepted
         */
        public void selectButtonAccepted(List<Folder> folders) {
            // Empty
        }

        /**
         * selectButtonAccepted
         */
        public void selectButtonAccepted(List<Mail> mails) {
            // Empty
        }

        /**
         * selectButtonAccepted
         */
        public void selectButtonAccepted(List<Record> records) {
            // Empty
        }
    }
}
