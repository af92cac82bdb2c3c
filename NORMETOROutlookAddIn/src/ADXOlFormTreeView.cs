using System;
using System.Windows.Forms;
using com.quasato.bean;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;

namespace NORMETOROutlookAddIn
{
    /// <summary>
    /// The pane beside Outlook's mail folders with the server's folder tree. Add-in Express builds
    /// it from its class name; the tree is loaded when it is shown and a folder's children when the
    /// folder is selected.
    /// </summary>
    public class ADXOlFormTreeView : AddinExpress.OL.ADXOlForm
    {
        private TreeView tree;
        private ImageUtil imageList = new ImageUtil();
        /// <summary>
        /// The root shown: 0 root, 1 templates, 2 personal, 3 mail, as in TreeForm.
        /// </summary>
        private int context = 0;

        public ADXOlFormTreeView()
        {
            tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            tree.ImageList = imageList.get();
            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
            Controls.Add(tree);
            Text = "QuasaTo";
            Load += new EventHandler(ADXOlFormTreeView_Load);
        }

        /// <summary>
        /// Rebuilds the tree: the root of the context and its folders.
        /// </summary>
        public void reload()
        {
            try
            {
                tree.Nodes.Clear();
                Folder folder;
                switch (context)
                {
                    case Context.TEMPLATES_FOLDER:
                        folder = AddinModule.normetorWebservice.repository.getTemplatesFolder();
                        break;
                    case Context.PERSONAL_FOLDER:
                        folder = AddinModule.normetorWebservice.repository.getPersonalFolder();
                        break;
                    case Context.PERSONAL_MAIL:
                        folder = AddinModule.normetorWebservice.repository.getMailFolder();
                        break;
                    default:
                        folder = AddinModule.normetorWebservice.repository.getRootFolder();
                        break;
                }
                TreeNode root = newNode(folder);
                tree.Nodes.Add(root);
                loadChildren(root);
            }
            catch (Exception ex)
            {
                Logger.Instance.error("ADXOlFormTreeView(reload): " + ex.Message, ex);
            }
        }

        public void selectContext(int index)
        {
            context = index;
            reload();
        }

        public void treeViewNodesClear()
        {
            tree.Nodes.Clear();
        }

        private TreeNode newNode(Folder folder)
        {
            int imgIndex = imageList.selectImageIndex(folder);
            TreeNode node = new TreeNode(Util.getFolderName(folder), imgIndex, imgIndex);
            node.Tag = folder;
            node.Name = node.Text;
            return node;
        }

        private void loadChildren(TreeNode node)
        {
            node.Nodes.Clear();
            foreach (Folder folder in AddinModule.normetorWebservice.folder.getFolderChildren(((Folder)node.Tag).uuid))
            {
                node.Nodes.Add(newNode(folder));
            }
            node.Expand();
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                loadChildren(e.Node);
            }
            catch (Exception ex)
            {
                Logger.Instance.error("ADXOlFormTreeView(tree_AfterSelect): " + ex.Message, ex);
            }
        }

        private void ADXOlFormTreeView_Load(object sender, EventArgs e)
        {
            reload();
        }
    }
}
