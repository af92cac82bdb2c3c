/*
 * A dialog for picking a folder or record from a remote repository tree and reporting the pick to
 * a TreeHandler. The context combo chooses which root folder refresh loads: root, templates,
 * personal or, in mail mode, mail. The tree is filled lazily: refresh loads the root and one
 * level, and each node click loads that node's children through getChilds, which always fills
 * actualNode. A SearchForm reports back through the SearchHandler methods, which either walk the
 * tree to the found path or, with the tree hidden, only store it. selectedPath and selectedUuid go
 * to the handler on Accept, and both Accept and Cancel hide the form instead of closing it.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.util;
using System;
using System.Windows.Forms;
using com.quasato.sdk4csharp.impl;

namespace com.quasato.gui.form {

	public class TreeForm : Form, SearchHandler {
		/// <summary>
		/// Exposes the repository, folder, record and node services used for every load and change;
		/// reload(...) swaps it.
		/// </summary>
		private NORMETORWebservices webservice;

		/// <summary>
		/// Supplies the TreeView image list and the image index for each Folder or Record.
		/// </summary>
		private ImageUtil imageList = null;
		private TreeNode rootNode = null;
		/// <summary>
		/// The node that getChilds fills. getRootFolder, recursive, selectTreeNode and node clicks
		/// set it before calling getChilds.
		/// </summary>
		private TreeNode actualNode = null;
		/// <summary>
		/// While true, the next BeforeExpand or BeforeCollapse only clears this field and leaves
		/// expandOrCollapseFlag alone.
		/// </summary>
		private bool firstTime = true;
		/// <summary>
		/// Set by expand or collapse events, so the next NodeMouseClick skips reloading children.
		/// Every click clears it again, and so does each method that ends with nodes expanded.
		/// </summary>
		private bool expandOrCollapseFlag = false;

		private TreeHandler treeHandler = null;
		private DictionaryHelper dictionary = null;
		/// <summary>
		/// Adds the fourth "mail" context, shows the grouped checkbox and makes Accept pass the
		/// grouped state.
		/// </summary>
		private bool mailVisible = false;

		/// <summary>
		/// Set only by the four-argument constructor. It makes langRefresh label the Accept button
		/// "select" instead of "accept".
		/// </summary>
		private bool bottonSingChangeText = false;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox context;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TreeView tree;
		private System.Windows.Forms.Button bcancel;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.Button buttonRefresh;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem newFolderToolStripMenuItem;
		private ToolStripMenuItem renamefolderToolStripMenuItem;
		private ToolStripMenuItem deleteFolderToolStripMenuItem;
		private Button buttonSign;
		private CheckBox groupedCheckBox;
		/// <summary>
		/// The path and uuid that Accept reports. tree_AfterSelect sets them, or
		/// searchSelectedFolder sets them while the tree is hidden, and cleanSearchNode empties
		/// them.
		/// </summary>
		private string selectedPath = string.Empty;
		private string selectedUuid = string.Empty;
		/// <summary>
		/// The node that selectTreeNode highlighted; the next node click removes its highlight.
		/// </summary>
		private TreeNode tmpNode = null;
		private CheckBox checkBoxDisableTreeView;
		private FlowLayoutPanel flowLayoutPanel1;
		private FlowLayoutPanel flowLayoutPanelDisableTree;
		private Label labelNode;
		private Label labelPath;
		/// <summary>
		/// True while the "disable tree view" checkbox is checked, that is, while the tree is
		/// hidden and the path label is shown.
		/// </summary>
		private bool treeViewEnable = false;
		private ToolTip toolTip;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// langRefresh must run after InitializeComponent, because it writes control texts. The
		/// menu items start disabled, and contextMenuStrip1_Opening enables them by permission.
		/// </summary>
		public TreeForm(TreeHandler treeHandler, DictionaryHelper dictionary, NORMETORWebservices webservice) {
			this.treeHandler = treeHandler;
			this.dictionary = dictionary;
			this.webservice = webservice;
			imageList = new ImageUtil();
			InitializeComponent();
			tree.BeforeCollapse += new TreeViewCancelEventHandler(tree_expandOrCollapse);
			tree.BeforeExpand += new TreeViewCancelEventHandler(tree_expandOrCollapse);
			VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);

			langRefresh();
			groupedCheckBox.Visible = mailVisible;
			newFolderToolStripMenuItem.Enabled = false;
			renamefolderToolStripMenuItem.Enabled = false;
			deleteFolderToolStripMenuItem.Enabled = false;
			tree.ImageList = imageList.get();
		}

		public TreeForm(TreeHandler treeHandler, DictionaryHelper dictionary, NORMETORWebservices webservice, bool showSelectButton) {
			this.treeHandler = treeHandler;
			this.dictionary = dictionary;
			this.webservice = webservice;
			imageList = new ImageUtil();
			InitializeComponent();
			tree.BeforeCollapse += new TreeViewCancelEventHandler(tree_expandOrCollapse);
			tree.BeforeExpand += new TreeViewCancelEventHandler(tree_expandOrCollapse);
			VisibleChanged += new EventHandler(Util.enableFormsDisabledByDialog);

			// Must be set before langRefresh reads it to choose the Accept button text.
			bottonSingChangeText = showSelectButton;

			langRefresh();
			groupedCheckBox.Visible = mailVisible;
			newFolderToolStripMenuItem.Enabled = false;
			renamefolderToolStripMenuItem.Enabled = false;
			deleteFolderToolStripMenuItem.Enabled = false;
			tree.ImageList = imageList.get();
		}

		/// <summary>
		/// Replaces the dependencies only; the tree is not rebuilt until reload() or a context
		/// change.
		/// </summary>
		public void reload(TreeHandler treeHandler, DictionaryHelper dictionary, NORMETORWebservices webservice) {
			this.treeHandler = treeHandler;
			this.dictionary = dictionary;
			this.webservice = webservice;
		}

		/// <summary>
		/// The ExpandAll in refresh raises BeforeExpand, which sets the flag; clearing it
		/// afterwards lets the first node click load children.
		/// </summary>
		public void reload() {
			refresh(context.SelectedIndex);
			expandOrCollapseFlag = false;
		}

		/// <summary>
		/// Re-reads every visible text from the dictionary and rebuilds the context items. The item
		/// order matters, because getRootFolder switches on the index: 0 is root, 1 templates, 2
		/// personal, 3 mail.
		/// </summary>
		public void langRefresh() {
			if (bottonSingChangeText) {
				buttonSign.Text = dictionary.getTranslation("form.tree.button.select");
			} else {
				buttonSign.Text = dictionary.getTranslation("form.tree.button.accept");
			}
			bcancel.Text = dictionary.getTranslation("form.tree.button.cancel");
			buttonSearch.Text = dictionary.getTranslation("form.tree.button.search");
			buttonRefresh.Text = dictionary.getTranslation("form.tree.button.refresh");
			Text = dictionary.getTranslation("form.tree.title");
			context.Items.Clear();

			if (mailVisible) {
				context.Items.AddRange(new object[]{dictionary.getTranslation("form.tree.context.root"),
					dictionary.getTranslation("form.tree.context.templates"),
					dictionary.getTranslation("form.tree.context.personal"),
					dictionary.getTranslation("form.tree.context.mail")});
			} else {
				context.Items.AddRange(new object[]{dictionary.getTranslation("form.tree.context.root"),
					dictionary.getTranslation("form.tree.context.templates"),
					dictionary.getTranslation("form.tree.context.personal")});
			}
			newFolderToolStripMenuItem.Text = dictionary.getTranslation("form.tree.contextmenu.newfolder");
			renamefolderToolStripMenuItem.Text = dictionary.getTranslation("form.tree.contextmenu.renamefolder");
			deleteFolderToolStripMenuItem.Text = dictionary.getTranslation("form.tree.contextmenu.deletefolder");
			groupedCheckBox.Text = dictionary.getTranslation("form.tree.grouped");
			checkBoxDisableTreeView.Text = dictionary.getTranslation("form.tree.disable.tree.view");
			labelNode.Text = dictionary.getTranslation("form.tree.label.selected.node");
		}

		/// <summary>
		/// Shows the root label in the combo and re-arms the first-expand skip in
		/// tree_expandOrCollapse.
		/// </summary>
		public void setFirstTime(bool firstTime) {
			context.Text = dictionary.getTranslation("form.tree.context.root");
			this.firstTime = firstTime;
		}

		/// <summary>
		/// langRefresh must run first so the mail item exists at index 3. Selecting it raises
		/// SelectedIndexChanged, which loads the mail folder.
		/// </summary>
		public void showMail(bool mailVisible) {
			this.mailVisible = mailVisible;
			groupedCheckBox.Visible = mailVisible;
			langRefresh();

			if (mailVisible) {
				context.SelectedIndex = 3;
			}
		}

		//******************************************************************		
		//************************* ACTIONS *******************************
		//******************************************************************		

		private void refresh(int folderIndex) {
			try {
				// BeginUpdate holds redraw while nodes are replaced; the catch also calls
				// EndUpdate so the tree is not left suspended. The tree is rebuilt as root, then
				// one level of children, then expanded. The Accept button follows the root
				// folder's write permission, and the cast holds because getRootFolder always tags
				// the root with a Folder.
				tree.BeginUpdate();
				tree.Nodes.Clear();
				getRootFolder(folderIndex);
				getChilds();
				tree.ExpandAll();
				tree.EndUpdate();
				evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
			} catch (Exception e) {
				tree.EndUpdate();
				throw new bean.NORMETORFormException("refresh", e);
			}
		}

		private void getRootFolder(int folderIndex) {
			try {
				Folder folder = null;
				// Index -1, meaning no item selected, and any unknown index fall to the repository
				// root. For example, SelectedIndex 3 loads getMailFolder.
				switch (folderIndex) {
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
						folder = webservice.repository.getMailFolder();
						break;
					default:
						folder = webservice.repository.getRootFolder();
						break;
				}
				int imgIndex = imageList.selectImageIndex(folder);
				rootNode = new TreeNode(Util.getFolderName(folder), imgIndex, imgIndex);
				rootNode.Tag = folder;
				// Name equals the display text because recursive finds nodes by key with
				// Nodes.Find, matching path segments against node names.
				rootNode.Name = rootNode.Text;
				tree.Nodes.Add(rootNode);
				actualNode = rootNode;
			} catch (Exception e) {
				throw new bean.NORMETORFormException("getRootFolder", e);
			}
		}

		/// <summary>
		/// Replaces actualNode's children with one level, folders first and then records, both
		/// fetched by the node's uuid. A null or empty list adds nothing. Errors are wrapped with
		/// the tag "getChilds".
		/// </summary>
		private void getChilds() {
			try {
				actualNode.Nodes.Clear();
				if (actualNode.Tag is Folder) {
					var children = webservice.folder.getFolderChildren(((Folder)actualNode.Tag).uuid);
					
					if (children != null && children.Count > 0) {
						foreach (Folder fld in children) {
							int imgIndex = imageList.selectImageIndex(fld);
							TreeNode node = new TreeNode(Util.getFolderName(fld), imgIndex, imgIndex);
							node.Tag = fld;
							node.Name = node.Text;
							actualNode.Nodes.Add(node);
						}
					}

					var records = webservice.record.getRecordChildren(((Folder)actualNode.Tag).uuid);
					if (records != null && records.Count > 0) {
						foreach (Record rec in records) {
							int imgIndex = imageList.selectImageIndex(rec);
							TreeNode node = new TreeNode(Util.getRecordName(rec), imgIndex, imgIndex);
							node.Tag = rec;
							node.Name = node.Text;
							actualNode.Nodes.Add(node);
						}
					}

				} else {
					// A record node is queried the same way, so records can show both folder and
					// record children.
					var children = webservice.folder.getFolderChildren(((Record)actualNode.Tag).uuid);
					
					if (children != null && children.Count > 0) {
						foreach (Folder fld in children) {
							int imgIndex = imageList.selectImageIndex(fld);
							TreeNode node = new TreeNode(Util.getFolderName(fld), imgIndex, imgIndex);
							node.Tag = fld;
							node.Name = node.Text;
							actualNode.Nodes.Add(node);
						}
					}

					var records = webservice.record.getRecordChildren(((Record)actualNode.Tag).uuid);
					if (records != null && records.Count > 0) {
						foreach (Record rec in records) {
							int imgIndex = imageList.selectImageIndex(rec);
							TreeNode node = new TreeNode(Util.getRecordName(rec), imgIndex, imgIndex);
							node.Tag = rec;
							node.Name = node.Text;
							actualNode.Nodes.Add(node);
						}
					}
				}
			} catch (Exception e) {
				throw new bean.NORMETORFormException("getChilds", e);
			}
		}

		/// <summary>
		/// Accept is enabled exactly when Util.hasWritePermission allows writing to the node; the
		/// overload below does the same for records.
		/// </summary>
		private void evaluateEnabledButtonByPermissions(Folder fld) {
			if (Util.hasWritePermission(fld)) {
				buttonSign.Enabled = true;
			} else {
				buttonSign.Enabled = false;
			}
		}

		private void evaluateEnabledButtonByPermissions(Record rec) {
			if (Util.hasWritePermission(rec)) {
				buttonSign.Enabled = true;
			} else {
				buttonSign.Enabled = false;
			}
		}

		/// <summary>
		/// Tells the handler the pick was cancelled, then hides the form so it can be shown again.
		/// </summary>
		private void bexit_Click(object sender, EventArgs e) {
			treeHandler.treeButtonCancelled();
			Hide();
		}

		private void TreeForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			// Mono also raises FormClosed when a dialog hidden by Accept ends; only a close of the
			// shown form is a cancel.
			if (Visible) treeHandler.treeButtonCancelled();
			Hide();
		}

		/// <summary>
		/// A context change rebuilds the tree from the newly chosen root.
		/// </summary>
		private void context_SelectedIndexChanged(object sender, EventArgs e) {
			refresh(context.SelectedIndex);
			expandOrCollapseFlag = false;
		}

		private void bsearch_Click(object sender, EventArgs e) {
			// This form is passed as the SearchHandler, so a pick made in the search dialog
			// arrives through searchSelectedFolder while ShowDialog is still running.
			SearchForm sform = new SearchForm(context.SelectedIndex, 10, this, dictionary, webservice);
			try {
				sform.ShowDialog();
				sform.Dispose();
				buttonSign.Focus();
			} catch (Exception ex) {
				throw new bean.NORMETORFormException("search", ex);
			}
		}

		/// <summary>
		/// Select tree node.
		/// </summary>
		private void selectTreeNode(string path) {
			// Drops the leading slash and splits into segments, so "/A/B/C" becomes ["A", "B",
			// "C"]. The segments of the root node's own path are covered by the root node, so the
			// walk starts after them: at 1 for "/A", at 2 for a root such as "/A/user".
			string[] hierarchy = path.Substring(1).Split('/');
			
			// Worked example: root path "/A" splits into ["", "A"], length 2, so the walk starts
			// at 1. For the path "/A/B/C", recursive then looks for "B" under the root and "C"
			// under B. The cast assumes the root's Tag is a Node.
			tree.SelectedNode = recursive(hierarchy, ((Node)tree.Nodes[0].Tag).path.Split('/').Length - 1, tree.Nodes[0]);

			if (tree.SelectedNode.Tag is Folder) {
				evaluateEnabledButtonByPermissions((Folder)tree.SelectedNode.Tag);
			} else {
				evaluateEnabledButtonByPermissions((Record)tree.SelectedNode.Tag);
			}

			// Assigning SelectedNode above raises AfterSelect, which already stored the node's
			// path and uuid for Accept.
			tree.SelectedNode.Checked = true;
			tree.Focus();
			actualNode = tree.SelectedNode;
			// Remembered so the next node click can remove the highlight added below.
			tmpNode = actualNode;

			setSelectColor(tree.SelectedNode);
		}

		/// <summary>
		/// Tree recursive search.
		/// </summary>
		private TreeNode recursive(string[] hierarchy, int pos, TreeNode node) {
			if (hierarchy.Length == 1) {
				return node;
			} else if (pos < hierarchy.Length) {
				actualNode = node;
				getChilds();
				actualNode.ExpandAll();
				TreeNode[] tn = actualNode.Nodes.Find(hierarchy[pos], true);
				pos++;
				return recursive(hierarchy, pos, tn[0]);
			}
			return node;
		}

		#region Context menu


		private void newFolderToolStripMenuItem_Click(object sender, EventArgs e) {
			try {
				// Show folder input label
				string fldName = InputDialog.show(dictionary.getTranslation("form.tree.input.title"),
						dictionary.getTranslation("form.tree.contextmenu.newfolder"),
						dictionary.getTranslation("form.configuration.button.accept"),
						dictionary.getTranslation("form.tree.button.cancel"), null);

				// InputDialog returns null when cancelled; an empty name only shows a message and
				// creates nothing.
				if (fldName != null) {	// OK
					if (fldName.Equals(string.Empty)) {
						MessageBox.Show(dictionary.getTranslation("form.tree.msg.foldername.empty"));
					} else {
						createNewFolder(fldName);
					}
				}
			} catch (Exception ex) {
				throw new bean.NORMETORFormException("newFolder", ex);
			}
		}

		/// <summary>
		/// The new folder is created under the selected node's uuid. The local Folder or Record
		/// exists only to build the new folder's expected path, for example "/A/B" plus "X" gives
		/// "/A/B/X". After the tree is rebuilt, selectTreeNode walks to that path, and the flag is
		/// cleared because that walk expands nodes.
		/// </summary>
		private void createNewFolder(string folderName) {
			if (tree.SelectedNode.Tag is Folder) {
				Folder fld = new Folder {
					path = ((Folder)tree.SelectedNode.Tag).path + "/" + folderName,
					uuid = ((Folder)tree.SelectedNode.Tag).uuid
				};
				
				webservice.folder.createFolder(fld.uuid, folderName);
				refresh(context.SelectedIndex);
				tree.Refresh();
				selectTreeNode(fld.path);
				actualNode = tree.SelectedNode;
				expandOrCollapseFlag = false;
			} else {
				Record rec = new Record {
					path = ((Record)tree.SelectedNode.Tag).path + "/" + folderName,
					uuid = ((Record)tree.SelectedNode.Tag).uuid
				};
				webservice.folder.createFolder(rec.uuid, folderName);
				refresh(context.SelectedIndex);
				tree.Refresh();
				selectTreeNode(rec.path);
				actualNode = tree.SelectedNode;
				expandOrCollapseFlag = false;
			}
		}

		private void renamefolderToolStripMenuItem_Click(object sender, EventArgs e) {
			try {
				// Passed to the dialog so the input starts with the current name.
				string oldLabel = tree.SelectedNode.Text;
				// Show folder input label
				string label = InputDialog.show(dictionary.getTranslation("form.tree.input.title"),
						dictionary.getTranslation("form.tree.contextmenu.renamefolder"),
						dictionary.getTranslation("form.configuration.button.accept"),
						dictionary.getTranslation("form.tree.button.cancel"), oldLabel);

				if (label != null) {	// OK
					if (label.Equals(string.Empty)) {
						MessageBox.Show(dictionary.getTranslation("form.tree.msg.foldername.empty"));
					} else {
						renameFolder(label);
					}
				}
			} catch (Exception ex) {
				throw new bean.NORMETORFormException("renameFolder", ex);
			}
		}

		/// <summary>
		/// The new path keeps the parent part of the old one. For example, "/A/B/Old" renamed to
		/// "New" becomes "/A/B" + "/" + "New", which selectTreeNode then walks to. The Folder cast
		/// relies on the rename item being enabled only for folder nodes.
		/// </summary>
		private void renameFolder(string newName) {
			string oldPath = ((Folder)tree.SelectedNode.Tag).path;
			webservice.folder.renameFolder(((Folder)tree.SelectedNode.Tag).uuid, newName);
			refresh(context.SelectedIndex);
			tree.Refresh();
			selectTreeNode(oldPath.Substring(0, oldPath.LastIndexOf('/')) + "/" + newName);
			actualNode = tree.SelectedNode;
			expandOrCollapseFlag = false;
		}

		private void deleteFolderToolStripMenuItem_Click(object sender, EventArgs e) {
			if (tree.SelectedNode != null) {
				DialogResult res = MessageBox.Show(
					dictionary.getTranslation("form.tree.contextmenu.confirm.deletefolder"),
					dictionary.getTranslation("form.tree.contextmenu.deletefolder"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				// After a confirmed delete, the tree is rebuilt from the current context's root.
				if (res == DialogResult.Yes) {
					deleteFolder();
					refresh(context.SelectedIndex);
				}
			}
		}

		private void deleteFolder() {
			// The rename and delete items are enabled only for folder nodes, so the selected Tag
			// is a Folder here.
			string fldUuid = ((Folder)tree.SelectedNode.Tag).uuid;
			webservice.folder.deleteFolder(fldUuid);
		}
		#endregion

		/// <summary>
		/// Expand-Collapse node
		/// </summary>
		private void tree_expandOrCollapse(object sender, TreeViewCancelEventArgs e) {
			// The same handler runs for both BeforeExpand and BeforeCollapse; the event is never
			// cancelled.
			if (!firstTime) {
				expandOrCollapseFlag = true;
			} else {
				firstTime = false;
			}
		}

		/// <summary>
		/// Click on NODE
		/// </summary>
		private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
			// When the click wasn't an expand or collapse, the clicked node is collapsed, its
			// children are reloaded, it is expanded again and Accept is re-evaluated. Collapse and
			// ExpandAll here raise the events that set the flag, and the line after this block
			// clears it again, so the next click still loads.
			if (!expandOrCollapseFlag) {
				e.Node.Collapse();
				try {
					rootNode = null;
					actualNode = null;

					if (e.Node.Tag.GetType().IsInstanceOfType(new Folder())) {
						Folder folder = (Folder)e.Node.Tag;
					} else {
						Record rec = (Record)e.Node.Tag;
					}

					actualNode = e.Node;
					getChilds();
					actualNode.ExpandAll();

					if (actualNode.Tag is Folder) {
						evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
					} else {
						evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
					}
				} catch (Exception ex) {
					throw new bean.NORMETORFormException("nodeMouseClick", ex);
				}
			}
			expandOrCollapseFlag = false;
			// Removes the search highlight as soon as any node is clicked.
			setUnSelectColor(tmpNode);
		}

		/// <summary>
		/// Context menu
		/// CHECK WRITE PERMISSIONS FOR EACH OPERATION
		/// The items act on the selected node, so with none selected the menu does not open.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			if (tree.SelectedNode == null) {
				e.Cancel = true;
				return;
			}
			// A folder node gets all three items only when it is writable.
			if (tree.SelectedNode.Tag is Folder) {
				if (Util.hasWritePermission((Folder)tree.SelectedNode.Tag)) {
					newFolderToolStripMenuItem.Enabled = true;
					renamefolderToolStripMenuItem.Enabled = true;
					deleteFolderToolStripMenuItem.Enabled = true;
				} else {
					newFolderToolStripMenuItem.Enabled = false;
					renamefolderToolStripMenuItem.Enabled = false;
					deleteFolderToolStripMenuItem.Enabled = false;
				}
			} else {
				// A record takes new folders, but rename and delete act on folders only.
				if (Util.hasWritePermission((Record)tree.SelectedNode.Tag)) {
					newFolderToolStripMenuItem.Enabled = true;
					renamefolderToolStripMenuItem.Enabled = false;
					deleteFolderToolStripMenuItem.Enabled = false;
				} else {
					newFolderToolStripMenuItem.Enabled = false;
					renamefolderToolStripMenuItem.Enabled = false;
					deleteFolderToolStripMenuItem.Enabled = false;
				}
			}
		}

		private void bupload_Click(object sender, EventArgs e) {
			try {
				// In mail mode the handler also receives the grouped checkbox state.
				if (mailVisible) {
					treeHandler.treeButtonAccepted(selectedPath, selectedUuid, groupedCheckBox.Checked);
				} else {
					treeHandler.treeButtonAccepted(selectedPath, selectedUuid);
				}
			} catch (Exception ex) {
				throw new bean.NORMETORFormException("buttonAccept", ex);
			} finally {
				// The form is hidden even when the handler throws.
				Hide();
			}
		}

		public void searchButtonCancelled() {
			// Nothing to do
		}

		/// <summary>
		/// Event form search
		/// </summary>
		public void searchSelectedFolder(string nodePath, string nodeUuid) {
			if (nodePath != null) {
				if (treeViewEnable) {
					selectedPath = nodePath;
					selectedUuid = nodeUuid;
					labelPath.Text = nodePath;
					toolTip.SetToolTip(labelPath, nodePath);

					Node node = webservice.node.getNodeByUuid(nodeUuid);
					// Only the type "folder" uses the folder properties; any other type is checked
					// as a record.
					if (node.type == "folder") {
						var fldProperties = webservice.folder.getFolderProperties(nodeUuid);
						evaluateEnabledButtonByPermissions(fldProperties);
					} else {
						var recProperties = webservice.record.getRecordProperties(nodeUuid);
						evaluateEnabledButtonByPermissions(recProperties);
					}
				} else {
					selectTreeNode(nodePath);
					// ExpandAll in recursive raised BeforeExpand; cleared so the next node click loads.
					expandOrCollapseFlag = false;
					labelPath.Text = string.Empty;
					toolTip.SetToolTip(labelPath, string.Empty);
				}
			}
		}

		/// <summary>
		/// Document, mail and record picks from the search are ignored by this form.
		/// </summary>
		public void searchSelectedDocument(string nodePath, string nodeUuid) {
			// Nothing to do
		}

		public void searchSelectedMail(string nodePath, string nodeUuid) {
			// Nothing to do
		}

		public void searchSelectedRecord(string nodePath, string nodeUuid) {
			// Nothing to do
		}

		private void TreeForm_FormClosing(object sender, FormClosingEventArgs e) {
		}

		private void buttonRefresh_Click(object sender, EventArgs e) {
			refresh(context.SelectedIndex);
			expandOrCollapseFlag = false;
		}

		/// <summary>
		/// Get the selected node path.
		/// </summary>
		private void tree_AfterSelect(object sender, TreeViewEventArgs e) {
			if (e.Node.Tag is Folder) {
				Folder folder = (Folder)e.Node.Tag;
				selectedPath = folder.path;
				selectedUuid = folder.uuid;
			} else {
				Record rec = (Record)e.Node.Tag;
				selectedPath = rec.path;
				selectedUuid = rec.uuid;
			}
		}

		/// <summary>
		/// Marks a node blue on white text; setUnSelectColor restores black on white.
		/// </summary>
		private void setSelectColor(TreeNode tn) {
			if (tn != null) {
				tn.BackColor = System.Drawing.Color.FromArgb(0, 120, 250);
				tn.ForeColor = System.Drawing.Color.White;
			}
		}

		private void setUnSelectColor(TreeNode tn) {
			if (tn != null) {
				tn.BackColor = System.Drawing.Color.White;
				tn.ForeColor = System.Drawing.Color.Black;
			}
		}

		/// <summary>
		/// Switches between the tree and the stored-path label. Either way cleanSearchNode empties
		/// the stored pick and disables Accept, so a node must be picked again.
		/// </summary>
		private void checkBoxDisableTreeView_CheckedChanged(object sender, EventArgs e) {
			if (checkBoxDisableTreeView.Checked) {
				// Fill docking makes the label panel take the tree's place while the tree is
				// hidden.
				flowLayoutPanelDisableTree.Dock = DockStyle.Fill;
				flowLayoutPanelDisableTree.Location = new System.Drawing.Point(0, 0);
				flowLayoutPanelDisableTree.Visible = true;
				tree.Visible = false;
				treeViewEnable = true;
			} else {
				flowLayoutPanelDisableTree.Visible = false;
				tree.Visible = true;
				treeViewEnable = false;
			}
			cleanSearchNode();
		}

		/// <summary>
		/// Re-checks Accept when the form first loads. In tree mode actualNode must already be set,
		/// so the tree must be loaded, for example by reload() or a context selection, before the
		/// form is first shown.
		/// </summary>
		private void TreeForm_Load(object sender, EventArgs e) {
			if (treeViewEnable) {
				if (selectedUuid != null && !selectedUuid.Equals(string.Empty)) {
					Node node = webservice.node.getNodeByUuid(selectedUuid);
					if (node.type == "folder") {
						var fldProperties = webservice.folder.getFolderProperties(selectedUuid);
						evaluateEnabledButtonByPermissions(fldProperties);
					} else {
						var recProperties = webservice.record.getRecordProperties(selectedUuid);
						evaluateEnabledButtonByPermissions(recProperties);
					}
				}
			} else {
				if (actualNode.Tag is Folder) {
					evaluateEnabledButtonByPermissions((Folder)actualNode.Tag);
				} else {
					evaluateEnabledButtonByPermissions((Record)actualNode.Tag);
				}
			}
		}

		/// <summary>
		/// The tooltip on labelPath is left as it is.
		/// </summary>
		private void cleanSearchNode() {
			selectedPath = string.Empty;
			selectedUuid = string.Empty;
			labelPath.Text = string.Empty;
			buttonSign.Enabled = false;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// components holds contextMenuStrip1 and toolTip, which InitializeComponent
				// created with it as their container.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Generated by visual studio

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupedCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBoxDisableTreeView = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bcancel = new System.Windows.Forms.Button();
            this.context = new System.Windows.Forms.ComboBox();
            this.buttonSign = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.flowLayoutPanelDisableTree = new System.Windows.Forms.FlowLayoutPanel();
            this.labelNode = new System.Windows.Forms.Label();
            this.labelPath = new System.Windows.Forms.Label();
            this.tree = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renamefolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.flowLayoutPanelDisableTree.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.bcancel);
            this.panel1.Controls.Add(this.context);
            this.panel1.Controls.Add(this.buttonSign);
            this.panel1.Controls.Add(this.buttonRefresh);
            this.panel1.Controls.Add(this.buttonSearch);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(593, 69);
            this.panel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupedCheckBox);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxDisableTreeView);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 47);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(232, 21);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // groupedCheckBox
            // 
            this.groupedCheckBox.AutoSize = true;
            this.groupedCheckBox.Location = new System.Drawing.Point(3, 3);
            this.groupedCheckBox.Name = "groupedCheckBox";
            this.groupedCheckBox.Size = new System.Drawing.Size(70, 17);
            this.groupedCheckBox.TabIndex = 5;
            this.groupedCheckBox.Text = "Grouped ";
            this.groupedCheckBox.UseVisualStyleBackColor = true;
            this.groupedCheckBox.Visible = false;
            // 
            // checkBoxDisableTreeView
            // 
            this.checkBoxDisableTreeView.AutoSize = true;
            this.checkBoxDisableTreeView.Location = new System.Drawing.Point(79, 3);
            this.checkBoxDisableTreeView.Name = "checkBoxDisableTreeView";
            this.checkBoxDisableTreeView.Size = new System.Drawing.Size(107, 17);
            this.checkBoxDisableTreeView.TabIndex = 5;
            this.checkBoxDisableTreeView.Text = "Disable tree view";
            this.checkBoxDisableTreeView.UseVisualStyleBackColor = true;
            this.checkBoxDisableTreeView.CheckedChanged += new System.EventHandler(this.checkBoxDisableTreeView_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Context";
            // 
            // bcancel
            // 
            this.bcancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bcancel.Location = new System.Drawing.Point(508, 24);
            this.bcancel.Name = "bcancel";
            this.bcancel.Size = new System.Drawing.Size(80, 21);
            this.bcancel.TabIndex = 4;
            this.bcancel.Text = "cancel";
            this.bcancel.UseVisualStyleBackColor = true;
            this.bcancel.Click += new System.EventHandler(this.bexit_Click);
            // 
            // context
            // 
            this.context.FormattingEnabled = true;
            this.context.Location = new System.Drawing.Point(12, 25);
            this.context.Name = "context";
            this.context.Size = new System.Drawing.Size(232, 21);
            this.context.TabIndex = 0;
            this.context.SelectedIndexChanged += new System.EventHandler(this.context_SelectedIndexChanged);
            // 
            // buttonSign
            // 
            this.buttonSign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSign.Location = new System.Drawing.Point(422, 24);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(80, 21);
            this.buttonSign.TabIndex = 3;
            this.buttonSign.Text = "sign";
            this.buttonSign.UseVisualStyleBackColor = true;
            this.buttonSign.Click += new System.EventHandler(this.bupload_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(250, 24);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(80, 21);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSearch.Location = new System.Drawing.Point(336, 24);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(80, 21);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.bsearch_Click);
            // 
            // panel2
            // 
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 69);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(593, 455);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.flowLayoutPanelDisableTree);
            this.panel3.Controls.Add(this.tree);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(593, 455);
            this.panel3.TabIndex = 0;
            // 
            // flowLayoutPanelDisableTree
            // 
            this.flowLayoutPanelDisableTree.Controls.Add(this.labelNode);
            this.flowLayoutPanelDisableTree.Controls.Add(this.labelPath);
            this.flowLayoutPanelDisableTree.Location = new System.Drawing.Point(10, 4);
            this.flowLayoutPanelDisableTree.Name = "flowLayoutPanelDisableTree";
            this.flowLayoutPanelDisableTree.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.flowLayoutPanelDisableTree.Size = new System.Drawing.Size(569, 35);
            this.flowLayoutPanelDisableTree.TabIndex = 2;
            this.flowLayoutPanelDisableTree.Visible = false;
            // 
            // labelNode
            // 
            this.labelNode.AutoSize = true;
            this.labelNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNode.Location = new System.Drawing.Point(3, 10);
            this.labelNode.Name = "labelNode";
            this.labelNode.Size = new System.Drawing.Size(93, 13);
            this.labelNode.TabIndex = 1;
            this.labelNode.Text = "Selected node:";
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(102, 10);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(22, 13);
            this.labelPath.TabIndex = 2;
            this.labelPath.Text = "[...]";
            // 
            // tree
            // 
            this.tree.ContextMenuStrip = this.contextMenuStrip1;
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(589, 451);
            this.tree.TabIndex = 0;
            this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterSelect);
            this.tree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tree_NodeMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFolderToolStripMenuItem,
            this.renamefolderToolStripMenuItem,
            this.deleteFolderToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // newFolderToolStripMenuItem
            // 
            this.newFolderToolStripMenuItem.Name = "newFolderToolStripMenuItem";
            this.newFolderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newFolderToolStripMenuItem.Text = "toolStripMenuItem1";
            this.newFolderToolStripMenuItem.Click += new System.EventHandler(this.newFolderToolStripMenuItem_Click);
            // 
            // renamefolderToolStripMenuItem
            // 
            this.renamefolderToolStripMenuItem.Name = "renamefolderToolStripMenuItem";
            this.renamefolderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.renamefolderToolStripMenuItem.Text = "toolStripMenuItem2";
            this.renamefolderToolStripMenuItem.Click += new System.EventHandler(this.renamefolderToolStripMenuItem_Click);
            // 
            // deleteFolderToolStripMenuItem
            // 
            this.deleteFolderToolStripMenuItem.Name = "deleteFolderToolStripMenuItem";
            this.deleteFolderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteFolderToolStripMenuItem.Text = "toolStripMenuItem3";
            this.deleteFolderToolStripMenuItem.Click += new System.EventHandler(this.deleteFolderToolStripMenuItem_Click);
            // 
            // TreeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 524);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(609, 200);
            this.Name = "TreeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TreeFormNORMETOR";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TreeForm_FormClosed);
            this.Load += new System.EventHandler(this.TreeForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.flowLayoutPanelDisableTree.ResumeLayout(false);
            this.flowLayoutPanelDisableTree.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
