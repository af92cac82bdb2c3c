/*
 * Lets the user build a list of local folder to remote folder pairs in a grid and store it as JSON
 * in the application settings. The remote folder is picked in a TreeForm that calls back through
 * TreeHandler.treeButtonAccepted, which sets folderUUid and folderPath. Add appends a pair from
 * those fields and the local text box. Edit loads a row into the fields and swaps Add for Update.
 * Delete removes the row's pair. All changes stay in folderSincList until Save writes them,
 * together with the Replace flag, and calls Program.refreshMonitor. The Load handler reads the
 * stored list back.
 */
using com.quasato.bean;
using com.quasato.gui;
using com.quasato.sdk4csharp.impl;
using com.quasato.util;
using Newtonsoft.Json;
using TorlaRia;
using TorlaRia.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    public partial class SyncFoldersForm : Form, TreeHandler
    {
        /// <summary>
        /// Service handle given to the picker and checked by Util.testConfiguration before the
        /// picker opens; reload replaces it.
        /// </summary>
        private NORMETORWebservices webservice;
        private DictionaryHelper dictionary;
        /// <summary>
        /// Picker created once in the constructor, with this form as its handler, and reused for
        /// every remote pick.
        /// </summary>
        TreeForm treeForm;
        /// <summary>
        /// Uuid and path of the remote folder last accepted in the picker or taken from an edited
        /// row; Add and Update copy these into a pair, while the text box only shows the path.
        /// </summary>
        string folderUUid;
        string folderPath;
        /// <summary>
        /// Pairs being edited; the grid is always rebuilt from this list, and it reaches the
        /// settings only on Save.
        /// </summary>
        List<FolderSync> folderSincList = null;
        /// <summary>
        /// Pair of the row opened for editing, kept so Update changes that pair even after another
        /// remote folder is picked or when other pairs share its remote folder.
        /// </summary>
        FolderSync tmpFolder;

        /// <summary>
        /// Builds the picker and an empty list; the stored pairs are loaded later by the Load
        /// handler, not here.
        /// </summary>
        public SyncFoldersForm(NORMETORWebservices webservice, DictionaryHelper dictionary)
        {
            InitializeComponent();
            // Util.enableFormsDisabledByDialog runs each time the form is shown or hidden.
            VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);
            this.dictionary = dictionary;
            this.webservice = webservice;
            treeForm = new TreeForm(this, dictionary, webservice, true);
            folderSincList = new List<FolderSync>();
        }

        /// <summary>
        /// Swaps in a new service and dictionary and passes them to the picker; the current list
        /// and fields are kept.
        /// </summary>
        public void reload(NORMETORWebservices webservice, DictionaryHelper dictionary)
        {
            this.dictionary = dictionary;
            this.webservice = webservice;
            treeForm.reload(this, dictionary, webservice);
        }

        /// <summary>
        /// Grid headers are set by index 1 and 2, so this depends on the designer column order Id,
        /// local, remote, edit, delete.
        /// </summary>
        public void langRefresh()
        {
            Text = dictionary.getTranslation("form.folder.settings.title");
            groupBoxLocalFolder.Text = dictionary.getTranslation("form.folder.settings.local");
            groupBoxRemoteFolder.Text = dictionary.getTranslation("form.folder.settings.remote");
            buttonAdd.Text = dictionary.getTranslation("button.add");
            buttonSave.Text = dictionary.getTranslation("button.save");
            buttonReset.Text = dictionary.getTranslation("button.reset");
            buttonUpdate.Text = dictionary.getTranslation("button.update");
            buttonLocalFolder.Text = dictionary.getTranslation("button.select") + "...";
            buttonRemoteFolder.Text = dictionary.getTranslation("button.select") + "...";
            buttonCancel.Text = dictionary.getTranslation("button.cancel");
            dataGridViewFolders.Columns[1].HeaderText = dictionary.getTranslation("form.folder.settings.local");
            dataGridViewFolders.Columns[2].HeaderText = dictionary.getTranslation("form.folder.settings.remote");
            checkBoxReplace.Text = dictionary.getTranslation("form.folder.settings.replace");
            treeForm.langRefresh();
        }

        /// <summary>
        /// SelectedPath is copied whatever button closed the dialog, so a cancelled dialog still
        /// fills the box with the previous selection.
        /// </summary>
        private void buttonLocalFolder_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.ShowDialog();
            textBoxLocalFolder.Text = folderBrowserDialog.SelectedPath;
            validateAddButton();
        }

        /// <summary>
        /// The picker sets the fields through treeButtonAccepted before ShowDialog returns, so
        /// validateAddButton already sees the new remote path.
        /// </summary>
        private void buttonRemoteFolder_Click(object sender, EventArgs e)
        {
            if (Util.testConfiguration(this.webservice))
            {
                treeForm.setFirstTime(true);
                treeForm.ShowDialog();
                validateAddButton();
            }
        }

        /// <summary>
        /// A cancelled pick keeps the previous remote choice and text.
        /// </summary>
        public void treeButtonCancelled()
        {
            //nothing
        }

        /// <summary>
        /// Stores the accepted folder for Add and Update and shows its path.
        /// </summary>
        public void treeButtonAccepted(string fldPath, string fldUuid)
        {
            this.folderPath = fldPath;
            this.folderUUid = fldUuid;
            textBoxRemoteFolder.Text = fldPath;
        }

        /// <summary>
        /// Grouped picks are ignored by this form.
        /// </summary>
        public void treeButtonAccepted(string fldPath, string fldUuid, Boolean grouped)
        {
            //Dummy
        }

        /// <summary>
        /// Needs a remote uuid and a local path; a local path already in the list is refused with a
        /// message. For example, "C:\Docs" is refused if "C:\Docs" is listed, but "c:\docs" is
        /// accepted, because the check is an exact string compare.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (folderUUid != null && folderUUid != "" && textBoxLocalFolder.Text != "")
            {
                if (!existsLocalFolder(textBoxLocalFolder.Text)) 
                {
                    FolderSync folder = new FolderSync();
                    folder.fldUuid = folderUUid;
                    folder.fldPath = folderPath;
                    folder.localPath = textBoxLocalFolder.Text;
                    folderSincList.Add(folder);
                    refreshDataGrid();
                    // Only the text boxes are cleared; folderUUid and folderPath keep the last
                    // values.
                    cleanFields();
                }
                else
                {
                    MessageBox.Show(dictionary.getTranslation("form.message.local.path.exists"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Hides instead of closing, so the same instance and its list can be shown again.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            save();
            Hide();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Applies the fields to the pair opened by Edit, then restores the Add button in place of
        /// Update; the local path is not checked against the other pairs here.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            editFolderList();
            refreshDataGrid();
            cleanFields();
            validateAddButton();
            buttonAdd.Visible = true;
            buttonUpdate.Visible = false;
        }

        /// <summary>
        /// Save writes the settings and Reload reads them back before Program.refreshMonitor is
        /// called; Add and Update are reset in case an edit was left open.
        /// </summary>
        private void save()
        {
            Settings.Default.FolderSettings = JsonConvert.SerializeObject(folderSincList);
            Settings.Default.Replace = checkBoxReplace.Checked;
            Settings.Default.Save();
            Settings.Default.Reload();
            buttonAdd.Visible = true;
            buttonUpdate.Visible = false;
            Program.refreshMonitor();
        }

        private void refreshDataGrid()
        {
            dataGridViewFolders.Rows.Clear();
            if (folderSincList != null && folderSincList.Count > 0) 
            {
                // Rows are added in one call and filled by index; each row keeps the pair it
                // shows in its Tag, as a header click may sort the rows. Cell order follows the
                // designer columns Id, local, remote, edit, delete.
                dataGridViewFolders.Rows.Add(folderSincList.Count);
                for (int i = 0; i < folderSincList.Count; i++)
                {
                    dataGridViewFolders.Rows[i].Tag = folderSincList[i];
                    dataGridViewFolders.Rows[i].Cells[0].Value = folderSincList[i].fldUuid;
                    dataGridViewFolders.Rows[i].Cells[1].Value = folderSincList[i].localPath;
                    dataGridViewFolders.Rows[i].Cells[2].Value = folderSincList[i].fldPath;
                    // Icons are read from embedded resources for every row; a resource name that
                    // does not match gives a null stream, and Image.FromStream then throws.
                    Stream myStream = GetType().Assembly.GetManifestResourceStream("TorlaRia.resources.images.icons.edit.gif");
                    dataGridViewFolders.Rows[i].Cells[3].Value = Image.FromStream(myStream);
                    myStream = GetType().Assembly.GetManifestResourceStream("TorlaRia.resources.images.icons.delete.png");
                    dataGridViewFolders.Rows[i].Cells[4].Value = Image.FromStream(myStream);
                    myStream.Close();
                    dataGridViewFolders.Rows[i].Cells[3].ToolTipText = dictionary.getTranslation("button.edit");
                    dataGridViewFolders.Rows[i].Cells[4].ToolTipText = dictionary.getTranslation("button.delete");
                }
            }
        }

        /// <summary>
        /// Add is enabled only when both boxes hold text; the remote box is filled only by the
        /// picker or by Edit, since it is read-only.
        /// </summary>
        private void validateAddButton()
        {
            if (textBoxLocalFolder.Text != null && !"".Equals(textBoxLocalFolder.Text) && textBoxRemoteFolder.Text != null && !"".Equals(textBoxRemoteFolder.Text)) 
            {
                buttonAdd.Enabled = true;
            } 
            else 
            {
                buttonAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Clearing both boxes always leaves Add disabled; folderUUid, folderPath and tmpFolder are
        /// not reset.
        /// </summary>
        private void cleanFields()
        {
            textBoxLocalFolder.Clear();
            textBoxRemoteFolder.Clear();
            validateAddButton();
        }

        /// <summary>
        /// Column 0 is the hidden Id, so only indices above 0 are checked; -1 (row header) leaves
        /// the cursor unchanged.
        /// </summary>
        private void dataGridViewFolders_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 0) 
            {
                DataGridView senderDataGrid = (DataGridView)sender;
                if (senderDataGrid.Columns[e.ColumnIndex].Name == "ColumnDelete" || senderDataGrid.Columns[e.ColumnIndex].Name == "ColumnEdit")
                {
                    senderDataGrid.Cursor = Cursors.Hand;
                } 
                else senderDataGrid.Cursor = Cursors.Default;
            }
        }

        private void dataGridViewFolders_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on headers give index -1 and are ignored.
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                if (dataGridViewFolders.Columns[e.ColumnIndex].Name == "ColumnDelete")
                {
                    // The row's Tag holds its pair, so only the clicked pair is removed, in any row
                    // order and also when other pairs share its remote folder.
                    folderSincList.Remove((FolderSync)dataGridViewFolders.Rows[e.RowIndex].Tag);
                    refreshDataGrid();
                }

                if (dataGridViewFolders.Columns[e.ColumnIndex].Name == "ColumnEdit")
                {
                    // Fields are cleared first and then refilled from the row, and the uuid and
                    // path are taken from its cells, so Update keeps the old remote folder unless
                    // a new one is picked. Update replaces Add at the same position.
                    cleanFields();
                    textBoxLocalFolder.Text = dataGridViewFolders.Rows[e.RowIndex].Cells["ColumnLocalFolder"].Value.ToString();
                    textBoxRemoteFolder.Text = dataGridViewFolders.Rows[e.RowIndex].Cells["ColumnRemoteFolder"].Value.ToString();
                    this.tmpFolder = (FolderSync)dataGridViewFolders.Rows[e.RowIndex].Tag;
                    this.folderPath = dataGridViewFolders.Rows[e.RowIndex].Cells["ColumnRemoteFolder"].Value.ToString();
                    this.folderUUid = dataGridViewFolders.Rows[e.RowIndex].Cells["ColumnId"].Value.ToString();
                    buttonAdd.Visible = false;
                    buttonUpdate.Visible = true;  
                }
            }
        }

        /// <summary>
        /// Runs when the form is first shown: it resets the fields, loads the stored pairs and
        /// restores the Replace flag from the settings.
        /// </summary>
        private void SyncFoldersForm_Load(object sender, EventArgs e)
        {
            cleanFields();
            readFolderConfiguration();
            checkBoxReplace.Checked = Settings.Default.Replace;
            buttonAdd.Visible = true;
            buttonUpdate.Visible = false;
            buttonSave.Visible = true;
        }

        /// <summary>
        /// Linear scan with ordinal, case-sensitive Equals that stops at the first match; an empty
        /// list gives false.
        /// </summary>
        private Boolean existsLocalFolder(string path)
        {
            Boolean exists = false;
            foreach (FolderSync item in folderSincList)
            {
                if (item.localPath.Equals(path))
                {
                    exists = true;
                    break;
                }
            }
            return exists;
        }

        /// <summary>
        /// The stored list replaces the one in memory only when it is non-empty; a stored "null" or
        /// "[]" leaves the current list and grid as they are.
        /// </summary>
        private void readFolderConfiguration()
        {
            List<FolderSync> list = JsonConvert.DeserializeObject<List<FolderSync>>(Settings.Default.FolderSettings);
            if (list != null && list.Count > 0)
            {
                folderSincList.Clear();
                folderSincList = list;
                refreshDataGrid();
            }
        }

        /// <summary>
        /// After a Yes answer, Settings.Default.Reset restores every setting to its default, and
        /// the list and grid are emptied; the Replace check box keeps its current state.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(dictionary.getTranslation("form.message.restar"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                Settings.Default.Reset();
                folderSincList.Clear();
                refreshDataGrid();
                Program.refreshMonitor();
            }
        }

        /// <summary>
        /// Matches by reference against tmpFolder; if that pair was deleted after Edit, nothing is
        /// changed.
        /// </summary>
        private void editFolderList()
        {
            foreach (FolderSync item in folderSincList)
            {
                // Only the pair of the edited row is changed; the result is kept in memory until
                // Save.
                if (item == this.tmpFolder)
                {
                    item.fldUuid = folderUUid;
                    item.localPath = textBoxLocalFolder.Text;
                    item.fldPath = folderPath;
                    break;
                }
            }
        }
    }
}
