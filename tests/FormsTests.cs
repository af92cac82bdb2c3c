/*
 * Drives the shared Windows Forms dialogs through their own buttons, menus and tree clicks against
 * a live ServerFixture, and records what they report through the private Handler. Each test gets a
 * fresh web service client and its own GUID-named folder under the repository root, so documents
 * and folders created by different tests never collide. Modal dialogs opened along the way are
 * answered by callbacks passed to answering, which returns one entry per dialog answered. The
 * DictionaryHelper is empty, so the forms show translation keys, and dialog texts and tool tips
 * are compared as keys. Private controls and handlers are reached by name through get, find and
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using com.quasato.bean;
using com.quasato.gui.control;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.form;
using com.quasato.util;
using Xunit;
using static NORMETOR.Tests.Dialogs;

namespace NORMETOR.Tests
{
    /// <summary>
    /// The shared forms of 004 driven through their own buttons against the server stand-in; the
    /// test is the handler they report to. Modal dialogs they open are answered by a timer, as a
    /// user would answer them. They run alone (no other test's forms or dialogs open meanwhile).
    /// </summary>
    [Collection("Shared forms")]
    public class FormsTests
    {
        /// <summary>
        /// Used for Host and for CreateRecord, which makes records the client API is not used for
        /// here.
        /// </summary>
        private readonly ServerFixture server;
        private readonly NORMETORWebservice ws;
        private readonly DictionaryHelper dictionary = new DictionaryHelper();
        /// <summary>
        /// Created by the constructor, which xUnit runs before every test, so each test works in an
        /// empty folder of its own.
        /// </summary>
        private readonly Folder folder;
        /// <summary>
        /// A new instance per test, so received starts empty and assertions on its whole contents
        /// hold.
        /// </summary>
        private readonly Handler handler = new Handler();

        public FormsTests(ServerFixture server)
        {
            this.server = server;
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            folder = ws.folder.createFolder(ws.repository.getRootFolder().uuid, "forms-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void ConfigurationFormAcceptsTheFieldsAndTestsTheConnection()
        {
            ConfigBean bean = new ConfigBean { Host = server.Host, User = ServerFixture.USER, Password = ServerFixture.PASSWORD, ObtaLorLanguage = "esES" };
            Dictionary<string, string> languages = new Dictionary<string, string> { { "enGB", "English" }, { "esES", "Español" } };
            ConfigurationForm form = new ConfigurationForm(handler, dictionary, ws, bean, languages, 3);
            form.Show();
            Assert.Equal(server.Host, get<TextBox>(form, "textBoxHost").Text);
            // The form selects the bean's language by its key, not by its display name.
            Assert.Equal("esES", get<ComboBox>(form, "languageComboBox").SelectedValue);

            // Test: a good login says so, a wrong password shows the error.
            List<string> dialogs = answering(() => click(form, "buttonTest"), clickFirstButton);
            get<TextBox>(form, "textBoxPassword").Text = "wrong";
            dialogs.AddRange(answering(() => click(form, "buttonTest"), clickFirstButton));
            // The first click logs in with the right password, the second with "wrong". Each
            // answer is recorded as title key, then "|", then message key.
            Assert.Equal(new[] { "message.successful|form.configuration.test.ok", "message.error|form.configuration.test.error" }, dialogs);

            // Accept refuses an empty user, then hands over what the fields hold.
            get<TextBox>(form, "textBoxUserName").Text = "";
            // Exactly one dialog, the refusal. The handler must not be called, so acceptedBean
            // stays null.
            Assert.Single(answering(() => click(form, "buttonAccept"), clickFirstButton));
            Assert.Null(handler.acceptedBean);
            get<TextBox>(form, "textBoxUserName").Text = "alice";
            get<ComboBox>(form, "languageComboBox").SelectedIndex = 0;
            click(form, "buttonAccept");
            Assert.Equal(server.Host, handler.acceptedBean.Host);
            Assert.Equal("alice", handler.acceptedBean.User);
            // The accepted bean carries what the fields hold now, so the edited password is
            // returned rather than the one the form was opened with.
            Assert.Equal("wrong", handler.acceptedBean.Password);
            Assert.Equal("enGB", handler.acceptedBean.ObtaLorLanguage);
            // Accept hides the form; the test disposes it itself.
            Assert.False(form.Visible);
            form.Dispose();
        }

        [Fact]
        public void TreeFormPicksCreatesRenamesAndDeletesFolders()
        {
            // Created before the form loads, so the folder has a child to show once it is
            // expanded.
            ws.folder.createFolder(folder.uuid, "2024");
            TreeForm form = new TreeForm(handler, dictionary, ws);
            form.reload();
            form.Show();
            TreeView tree = get<TreeView>(form, "tree");

            // The tree loads a folder's children when it is clicked; Accept hands the chosen one on.
            TreeNode node = tree.Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)];
            Assert.Empty(node.Nodes);
            clickNode(form, node);
            Assert.Equal("2024", node.Nodes[0].Text);
            click(form, "buttonSign");
            // The two-argument treeButtonAccepted overload is the one called, since no grouped
            // flag appears in the line.
            Assert.Equal("accepted " + folder.path + " " + folder.uuid, handler.received.Last());

            // New, rename and delete folder from the context menu, through InputDialog.
            form.Show();
            clickNode(form, node);
            // The handler is private, so it is invoked by reflection to set which menu items apply
            // to the selected node.
            invoke(form, "contextMenuStrip1_Opening", null, new System.ComponentModel.CancelEventArgs());
            answering(() => get<ToolStripMenuItem>(form, "newFolderToolStripMenuItem").PerformClick(), type("drafts"));
            // After creation the new folder is the selected node, and its Tag holds the server's
            // Folder.
            Assert.Equal(folder.path + "/drafts", ((Folder)tree.SelectedNode.Tag).path);
            answering(() => get<ToolStripMenuItem>(form, "renamefolderToolStripMenuItem").PerformClick(), type("final"));
            Assert.Equal(folder.path + "/final", ((Folder)tree.SelectedNode.Tag).path);
            // The server must agree with the tree: after the rename, the children are the pre-made
            // folder and the renamed one.
            Assert.Equal(new[] { "2024", "final" }, ws.folder.getFolderChildren(folder.uuid).Select(f => PathUtils.getDocumentName(f.path)));
            // The confirmation is answered with its first button, and the deletion then reaches
            // the server.
            answering(() => get<ToolStripMenuItem>(form, "deleteFolderToolStripMenuItem").PerformClick(), clickFirstButton);
            Assert.Equal(new[] { "2024" }, ws.folder.getFolderChildren(folder.uuid).Select(f => PathUtils.getDocumentName(f.path)));

            // Search in the personal context selects the folder found, which Accept hands on.
            Folder personal = ws.folder.createFolder(ws.repository.getPersonalFolder().uuid, "mine-" + Guid.NewGuid().ToString("N"));
            Folder inner = ws.folder.createFolder(personal.uuid, "inner");
            // Index 2 is the personal context, per the comment above; the search then runs within
            // it.
            get<ComboBox>(form, "context").SelectedIndex = 2;
            answering(() => click(form, "buttonSearch"), search("inner", inner.path));
            click(form, "buttonSign");
            Assert.Equal("accepted " + inner.path + " " + inner.uuid, handler.received.Last());
            form.Dispose();
        }

        [Fact]
        public void TreeFormLoadsTheNodeClickedAfterAContextChangeAndKeepsFolderItemsOffRecords()
        {
            Folder personal = ws.folder.createFolder(ws.repository.getPersonalFolder().uuid, "mine-" + Guid.NewGuid().ToString("N"));
            ws.folder.createFolder(personal.uuid, "inner");
            server.CreateRecord(folder.uuid, "case");
            TreeForm form = new TreeForm(handler, dictionary, ws);
            form.reload();
            form.Show();
            TreeView tree = get<TreeView>(form, "tree");
            ToolStripMenuItem[] items = { get<ToolStripMenuItem>(form, "newFolderToolStripMenuItem"), get<ToolStripMenuItem>(form, "renamefolderToolStripMenuItem"), get<ToolStripMenuItem>(form, "deleteFolderToolStripMenuItem") };

            // The menu opens on the tree before any node is selected, and offers nothing.
            Assert.Null(tree.SelectedNode);
            // Opening with nothing selected must set Cancel, so no menu appears.
            System.ComponentModel.CancelEventArgs opening = new System.ComponentModel.CancelEventArgs();
            invoke(form, "contextMenuStrip1_Opening", null, opening);
            Assert.True(opening.Cancel);

            // A writable record takes new folders, but is no folder to rename or delete.
            TreeNode node = tree.Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)];
            clickNode(form, node);
            // A record is loaded like a folder's child once its parent is clicked, and is keyed by
            // its name.
            clickNode(form, node.Nodes["case"]);
            invoke(form, "contextMenuStrip1_Opening", null, new System.ComponentModel.CancelEventArgs());
            // The order is new, rename, delete: only creating folders is allowed on a record.
            Assert.Equal(new[] { true, false, false }, items.Select(i => i.Enabled));

            // The first click after another context is chosen loads the node clicked.
            get<ComboBox>(form, "context").SelectedIndex = 2;
            node = tree.Nodes[0].Nodes[PathUtils.getDocumentName(personal.path)];
            clickNode(form, node);
            // The personal folder's children must load on the very first click after the switch.
            Assert.Equal(new[] { "inner" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));
            form.Dispose();
        }

        [Fact]
        public void RecordModeListsTheRecordsOfAClickedRecord()
        {
            com.quasato.sdk4csharp.bean.Record outer = server.CreateRecord(folder.uuid, "outer");
            com.quasato.sdk4csharp.bean.Record inner = server.CreateRecord(outer.uuid, "inner");
            // The explorer and the filter form are checked the same way in the loop below. Each is
            // set to list records, by showTaxonomy on the explorer and by the filter's showRecord
            // on the filter form.
            ExplorerForm explorer = new ExplorerForm(handler, dictionary, ws, 3, false, "", 1);
            explorer.Show();
            explorer.showTaxonomy(true);
            FilterForm filter = new FilterForm(handler, dictionary, ws);
            filter.filter = new Filter { showRecord = true };
            // The filter is set after construction, so reload applies it before the form is shown.
            filter.reload(handler, dictionary, ws);
            filter.Show();
            foreach (Form form in new Form[] { explorer, filter })
            {
                TreeNode node = get<TreeView>(form, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)];
                clickNode(form, node);
                clickNode(form, node.Nodes["outer"]);
                // Column 5 holds the name. Clicking the outer record lists its inner record in the
                // grid rather than only in the tree.
                Assert.Equal(new object[] { "inner" }, get<DataGridView>(form, "dataGridView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
                // Cleared before each form, so the check after bSelect cannot pass on the previous
                // form's result.
                handler.selected = null;
                click(form, "bSelect");
                Assert.Equal(new[] { inner.uuid }, handler.selected.Select(n => n.uuid));
                form.Dispose();
            }
        }

        [Fact]
        public void ExplorerListsDocumentsAndSelectsOnlyAllowedExtensions()
        {
            Document photo = ws.createDocumentSimple(folder.path + "/photo.png", text("png"));
            Document report = ws.createDocumentSimple(folder.path + "/report.pdf", text("pdf"));
            // Locked so that its row shows the lock tool tip asserted below.
            ws.lockDocument(report.uuid);
            Folder category = ws.folder.createFolder(ws.repository.getCategoriesFolder().uuid, "cat-" + Guid.NewGuid().ToString("N"));
            ws.addCategory(photo.uuid, category.uuid);
            ExplorerForm form = new ExplorerForm(handler, dictionary, ws, 1, true, "", 1);
            // Allowed extensions joined by "-": .png passes, .pdf does not.
            form.validExtensions = ".png-.jpg";
            form.Show();
            form.showTaxonomy(true);
            TreeView tree = get<TreeView>(form, "tree");
            DataGridView grid = get<DataGridView>(form, "dataGridView");

            // The folder's documents with their status icons.
            clickNode(form, tree.Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            // Rows follow name order here, photo.png then report.pdf, so row indices 0 and 1 below
            // mean these two documents.
            Assert.Equal(new object[] { "photo.png", "report.pdf" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
            // Column 1 carries the status; with the empty dictionary its tool tip is the
            // untranslated key.
            Assert.Equal("form.explorer.tooltip.lock", grid.Rows[1].Cells[1].ToolTipText);
            Assert.Equal("", grid.Rows[0].Cells[1].ToolTipText);

            // Select hands on a .png, refuses a .pdf; Edit hands on path and uuid.
            selectRow(grid, 0);
            click(form, "bSelect");
            Assert.Equal(new[] { photo.uuid }, handler.selected.Select(n => n.uuid));
            // A successful select hides the form; a refused one keeps it visible and leaves the
            // handler untouched.
            Assert.False(form.Visible);
            form.Show();
            handler.selected = null;
            selectRow(grid, 1);
            Assert.Single(answering(() => click(form, "bSelect"), clickFirstButton));
            Assert.Null(handler.selected);
            Assert.True(form.Visible);
            // Edit uses the row still selected, report.pdf, and reports through
            // explorerButtonAccepted.
            click(form, "bEdit");
            Assert.Equal("edit " + report.path + " " + report.uuid, handler.received.Last());

            // Search documents: the one found is selected in its folder's listing.
            form.Show();
            selectRow(grid, 0);
            // The search dialog is answered by picking the result whose path matches. The explorer
            // must then move its grid selection to that row.
            answering(() => click(form, "bSearchDoc"), search("report", report.path));
            Assert.Equal("report.pdf", grid.SelectedRows[0].Cells[5].Value);

            // The categories context lists a category's documents.
            get<ComboBox>(form, "context").SelectedIndex = 3;
            clickNode(form, tree.Nodes[0].Nodes[PathUtils.getDocumentName(category.path)]);
            // Only photo.png was assigned to the category, so report.pdf must not be listed.
            Assert.Equal(new object[] { "photo.png" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
            form.Dispose();
        }

        [Fact]
        public void FilterFormPicksAFolder()
        {
            Folder target = ws.folder.createFolder(folder.uuid, "target");
            FilterForm form = new FilterForm(handler, dictionary, ws);
            // With showFolder set, the grid lists subfolders, so "target" appears as a row that
            // can be selected.
            form.filter = new Filter { showFolder = true };
            form.reload(handler, dictionary, ws);
            form.Show();
            DataGridView grid = get<DataGridView>(form, "dataGridView");
            clickNode(form, get<TreeView>(form, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            Assert.Equal(new object[] { "target" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
            click(form, "bSelect");
            Assert.Equal(new[] { target.uuid }, handler.selected.Select(n => n.uuid));
            form.Dispose();
        }

        [Fact]
        public void SearchFormFindsADocumentByNameUnderItsContext()
        {
            // A GUID makes the name unique: minutes- plus 32 hex digits plus .odt, 44 characters
            // in all.
            Document document = ws.createDocumentSimple(folder.path + "/minutes-" + Guid.NewGuid().ToString("N") + ".odt", text("m"));
            string name = PathUtils.getDocumentName(document.path);
            SearchForm form = new SearchForm(1, 1, handler, dictionary, ws);
            form.Show();
            get<TextBox>(form, "textBoxName").Text = name;
            // With 1 as the first argument, even the document's full name finds nothing.
            click(form, "buttonSearch");
            Assert.Empty(get<ListView>(form, "listResults").Items);
            form.Close();

            form = new SearchForm(0, 1, handler, dictionary, ws);
            form.Show();
            // With 0 as the first argument, the first 20 characters, minutes- plus 12 hex digits,
            // are enough to find the document.
            get<TextBox>(form, "textBoxName").Text = name.Substring(0, 20);
            click(form, "buttonSearch");
            get<ListView>(form, "listResults").Items[0].Selected = true;
            click(form, "buttonSelect");
            Assert.Equal(new[] { "cancelled", "document " + document.path + " " + document.uuid }, handler.received);
        }

        [Fact]
        public void AddMetadataRefusesAnEmptyRequiredFieldThenStoresTheValuesOnEveryDocument()
        {
            Document first = ws.createDocumentSimple(folder.path + "/first.pdf", text("1"));
            Document second = ws.createDocumentSimple(folder.path + "/second.pdf", text("2"));
            SelectMetadataForm form = new SelectMetadataForm(dictionary, ws);
            // The form offers every group the server knows, and applies the chosen one to both
            // paths.
            form.propertyGroup = ws.getAllGroups();
            form.setDocumentList(new List<string> { first.path, second.path });

            // As the callers do: show the dialog while follow holds. The group is added with a
            // required field left empty first, which is refused.
            Form owner = new Form();
            // A visible owner lets the last assertion check that the modal loop gives it back its
            // enabled state.
            owner.Show();
            int groupsAfterRefusal = -1;
            // The callback sees three dialogs: the group picker, the metadata form, and the
            // refusal message opened by the first Add. The message is answered with its first
            // button.
            List<string> dialogs = answering(() => form.ShowDialog(), dialog =>
            {
                if (dialog is SelectMetadataForm)
                {
                    get<ComboBox>(dialog, "comboBoxGroup").SelectedValue = "normetor:invoice";
                    click(dialog, "buttonAdd");
                    return;
                }
                if (!(dialog is AddMetadataForm))
                {
                    clickFirstButton(dialog);
                    return;
                }
                click(dialog, "buttonAdd");
                // Read while the metadata form is still open, after the refused Add, to prove
                // nothing was written to the first document.
                groupsAfterRefusal = ws.getGroups(first.uuid).Count;
                find<TextBox>(dialog, "normetor:invoice.number").Text = "42";
                find<ComboBox>(dialog, "normetor:invoice.currency").SelectedValue = "EUR";
                // Zero must be stored as "0", not taken for an empty field.
                find<TextBox>(dialog, "normetor:invoice.amount").Text = "0";
                find<CheckBox>(dialog, "normetor:invoice.paid").Checked = true;
                click(dialog, "buttonAdd");
            });
            Assert.Equal(3, dialogs.Count);
            Assert.Equal(0, groupsAfterRefusal);
            Assert.NotEqual(string.Empty, form.message);
            // follow stays true after a successful add, so callers show the dialog again.
            Assert.True(form.follow);
            foreach (Document document in new[] { first, second })
            {
                Dictionary<string, string> values = ws.getPropertyGroupProperties(document.uuid, "normetor:invoice").Where(e => e.value != null).ToDictionary(e => e.name, e => e.value);
                Assert.Equal("42", values["normetor:invoice.number"]);
                // Select values are stored as a JSON-style array of the chosen values, and check
                // boxes as "True".
                Assert.Equal("[\"EUR\"]", values["normetor:invoice.currency"]);
                Assert.Equal("0", values["normetor:invoice.amount"]);
                Assert.Equal("True", values["normetor:invoice.paid"]);
            }

            // Shown again, Finish ends the loop and leaves the owner usable.
            answering(() => form.ShowDialog(), dialog => click(dialog, "buttonCancel"));
            Assert.False(form.follow);
            Assert.True(owner.Enabled);
            form.Dispose();
            owner.Dispose();
        }

        [Fact]
        public void AddMetadataAddedAgainAfterADocumentFailedWritesTheValuesToTheRest()
        {
            Document first = ws.createDocumentSimple(folder.path + "/first.pdf", text("1"));
            Document second = ws.createDocumentSimple(folder.path + "/second.pdf", text("2"));
            AddMetadataForm form = new AddMetadataForm(dictionary, ws);
            form.groupName = "normetor:invoice";
            form.documents = new List<string> { first.path, second.path };
            form.Show();
            find<TextBox>(form, "normetor:invoice.number").Text = "42";
            find<ComboBox>(form, "normetor:invoice.currency").SelectedValue = "EUR";
            find<TextBox>(form, "normetor:invoice.amount").Text = "7";

            // The second document is gone when Add writes; it is back when Add is clicked again.
            ws.deleteDocument(second.uuid);
            click(form, "buttonAdd");
            // One failed document makes the whole add report false.
            Assert.False(form.getAddMetadata());
            // Recreated at the same path but with a new uuid, so the values are read back by path
            // below.
            ws.createDocumentSimple(second.path, text("2"));
            click(form, "buttonAdd");
            Assert.True(form.getAddMetadata());
            Dictionary<string, string> values = ws.getPropertyGroupProperties(second.path, "normetor:invoice").Where(e => e.value != null).ToDictionary(e => e.name, e => e.value);
            Assert.Equal("42", values["normetor:invoice.number"]);
            Assert.Equal("7", values["normetor:invoice.amount"]);
            form.Dispose();
        }

        [Fact]
        public void DependentSelectsAreAllRefilledWhenTheirParentChanges()
        {
            // Builds a select element with the fields MetadatasPaint reads. A non-empty
            // parentElement makes it depend on that select, and each Option's parentValue ties it
            // to a parent value.
            Func<string, string, Option[], FormElementComplex> select = (name, parent, options) => new FormElementComplex
                { objClass = "com.quasato.bean.form.Select", type = "simple", name = name, label = name, width = "150px", height = "25px", parentElement = parent, options = options.ToList() };
            // region and office both depend on country, so changing country has to refill two
            // children, not just the first.
            FormElementComplex[] elements =
            {
                select("country", "", new[] { new Option { label = "Portugal", value = "PT" }, new Option { label = "Spain", value = "ES" } }),
                select("region", "country", new[] { new Option { label = "Lisboa", value = "LIS", parentValue = "PT" }, new Option { label = "Madrid", value = "MAD", parentValue = "ES" } }),
                select("office", "country", new[] { new Option { label = "Porto", value = "OPO", parentValue = "PT" }, new Option { label = "Sevilla", value = "SVQ", parentValue = "ES" } }),
            };
            // Painted on a form, as the add-metadata dialog does, and on a panel, as Word's pane does.
            Form form = new Form();
            Panel panel = new Panel();
            form.Controls.Add(panel);
            form.Show();
            MetadatasPaint onForm = new MetadatasPaint { language = dictionary };
            MetadatasPaint onPanel = new MetadatasPaint { language = dictionary };
            foreach (FormElementComplex element in elements)
            {
                onForm.paint(element, form, 0, 0);
                // The five-argument overload, with a group name, paints onto a panel instead of a
                // form.
                onPanel.paint(element, panel, 0, 0, "group");
            }
            foreach (Control parent in new Control[] { form, panel })
            {
                ((ComboBox)parent.Controls["country"]).SelectedValue = "PT";
                // Each child keeps a leading empty entry followed only by the options whose
                // parentValue matches PT.
                Assert.Equal(new[] { "", "Lisboa" }, ((ComboBox)parent.Controls["region"]).Items.Cast<ComboboxItem>().Select(i => i.Text));
                Assert.Equal(new[] { "", "Porto" }, ((ComboBox)parent.Controls["office"]).Items.Cast<ComboboxItem>().Select(i => i.Text));
            }
            form.Dispose();
        }

        [Fact]
        public void AddMetadataFormOffersServerSuggestionsAndChecksServerRules()
        {
            Document contract = ws.createDocumentSimple(folder.path + "/contract.pdf", text("c"));
            AddMetadataForm form = new AddMetadataForm(dictionary, ws);
            form.groupName = "normetor:contract";
            form.documents = new List<string> { contract.path };
            form.Show();
            SuggestBoxControl client = find<SuggestBoxControl>(form, "normetor:contract.client");
            // The suggestion list is filled from the server when the form is built; the inner
            // TextBox carries it as auto-complete entries.
            Assert.Contains("Acme Lda", ((TextBox)client.Controls[0]).AutoCompleteCustomSource.Cast<string>());
            client.setValue("Acme Lda");
            find<ComboBox>(form, "normetor:contract.country").SelectedValue = "PT";
            ComboBox region = find<ComboBox>(form, "normetor:contract.region");
            // Every option whose parentValue is PT, after the empty entry.
            Assert.Equal(new[] { "", "Lisboa", "Porto" }, region.Items.Cast<ComboboxItem>().Select(i => i.Text));
            region.SelectedValue = "LIS";
            CheckComboBox areas = find<CheckComboBox>(form, "normetor:contract.areas");
            areas.SetItemChecked(0, true);
            areas.SetItemChecked(1, true);
            // The box shows the checked labels joined by ", ".
            Assert.Equal("Software, Support", areas.Text);
            find<TextBox>(form, "normetor:contract.code").Text = "AB-1234";

            // The server's NIF validator refuses a wrong check digit.
            find<TextBox>(form, "normetor:contract.nif").Text = "123456780";
            // The server-side validator refuses this value: one message, and no group reaches the
            // document.
            Assert.Single(answering(() => click(form, "buttonAdd"), clickFirstButton));
            Assert.Empty(ws.getGroups(contract.uuid));
            find<TextBox>(form, "normetor:contract.nif").Text = "123456789";
            click(form, "buttonAdd");
            Assert.True(form.getAddMetadata());
            Dictionary<string, string> values = ws.getPropertyGroupProperties(contract.uuid, "normetor:contract").Where(e => e.value != null).ToDictionary(e => e.name, e => e.value);
            Assert.Equal("Acme Lda", values["normetor:contract.client"]);
            Assert.Equal("[\"LIS\"]", values["normetor:contract.region"]);
            // Check combo values are stored as their lowercase values in brackets, unquoted,
            // unlike the select's quoted array.
            Assert.Equal("[software,support]", values["normetor:contract.areas"]);
            Assert.Equal("AB-1234", values["normetor:contract.code"]);
            form.Dispose();
        }

        [Fact]
        public void MetadataRulesAcceptTheirBoundsAndLeaveEmptyOptionalFields()
        {
            MetadatasPaint paint = new MetadatasPaint { language = dictionary };
            // Runs a single rule on a value. getMessage returns null when the value passes and a
            // message otherwise.
            Func<string, string, string, string> check = (type, parameter, value) =>
                paint.getMessage(new List<Validator> { new Validator { type = type, parameter = parameter } }, value);
            // The minimum and maximum bounds are inclusive and accept decimals such as 12.50.
            Assert.Null(check(Validator.TYPE_MINIMUN, "0", "0"));
            Assert.Null(check(Validator.TYPE_MINIMUN, "0", "12.50"));
            Assert.NotNull(check(Validator.TYPE_MINIMUN, "0", "-1"));
            Assert.Null(check(Validator.TYPE_MAXIMUN, "10", "10"));
            Assert.NotNull(check(Validator.TYPE_MAXIMUN, "10", "11"));
            Assert.Null(check(Validator.TYPE_REGEXP, "^[A-Z]{2}-[0-9]{4}$", "AB-1234"));
            Assert.NotNull(check(Validator.TYPE_REGEXP, "^[A-Z]{2}-[0-9]{4}$", "ab-12"));
            // An empty value skips the comparison rules, so optional fields can stay empty. "5" is
            // not less than 5.
            Assert.Null(check(Validator.TYPE_LESSTHAN, "5", ""));
            Assert.NotNull(check(Validator.TYPE_LESSTHAN, "5", "5"));
            Assert.Null(check(Validator.TYPE_GREATERTHAN, "5", ""));
            // Whitespace alone does not satisfy required.
            Assert.NotNull(check(Validator.TYPE_REQUIRED, "", " "));
            Assert.Null(check(Validator.TYPE_EMAIL, "", "ana.lopes@example.com"));
            // The whole value must be an address; one embedded in text is refused.
            Assert.NotNull(check(Validator.TYPE_EMAIL, "", "write to ana.lopes@example.com today"));

            // A value the server's rule refuses stays refused when a later rule passes it.
            paint.normetorWebservice = ws;
            // The plugin rule comes first and refuses the value. The max-length rule passes it,
            // but must not clear the refusal.
            Assert.NotNull(paint.getMessage(new List<Validator> { new Validator { type = "plugin", parameter = "com.quasato.validator.NifValidator" }, new Validator { type = Validator.TYPE_MAXLENGTH, parameter = "9" } }, "123456780"));

            // A required check box: its mark goes once it is ticked.
            Form form = new Form();
            paint.paint(new FormElementComplex { objClass = "com.quasato.bean.form.CheckBox", name = "agreed", label = "Agreed", validators = { new Validator { type = Validator.TYPE_REQUIRED } } }, form, 0, 0);
            // Validation state is computed by validateControls and then read with
            // isValidateControl, so each change needs both calls.
            paint.validateControls();
            Assert.False(paint.isValidateControl());
            ((CheckBox)paint.getControlList()[0]).Checked = true;
            paint.validateControls();
            Assert.True(paint.isValidateControl());
            form.Dispose();
        }

        /// <summary>
        /// The handler the forms report to: what they handed over, one line per call, the
        /// accepted configuration and the selected nodes.
        /// </summary>
        private class Handler : ConfigurationHandler, TreeHandler, ExplorerHandler, FilterHandler, SearchHandler
        {
            /// <summary>
            /// One line per call, in call order, for the callbacks that pass text. Tests compare
            /// the last line or the whole list.
            /// </summary>
            public readonly List<string> received = new List<string>();
            /// <summary>
            /// Set only by Accept, so it stays null after a refused accept.
            /// </summary>
            public ConfigBean acceptedBean;
            /// <summary>
            /// Overwritten by every selectButtonAccepted overload; tests reset it to null before a
            /// select they expect to be refused.
            /// </summary>
            public List<Node> selected;

            public void configurationButtonCancelled()
            {
                received.Add("configuration cancelled");
            }

            public void configurationButtonAccepted(ConfigBean configBean)
            {
                acceptedBean = configBean;
            }

            public void treeButtonCancelled()
            {
                received.Add("tree cancelled");
            }

            public void treeButtonAccepted(string fldPath, string fldUuid)
            {
                received.Add("accepted " + fldPath + " " + fldUuid);
            }

            /// <summary>
            /// Kept apart from the two-argument overload, so the trailing grouped flag shows which
            /// of the two a form called.
            /// </summary>
            public void treeButtonAccepted(string fldPath, string fldUuid, bool grouped)
            {
                received.Add("accepted " + fldPath + " " + fldUuid + " " + grouped);
            }

            public void explorerButtonCancelled()
            {
                received.Add("explorer cancelled");
            }

            public void explorerButtonAccepted(string docPath, string docUuid)
            {
                received.Add("edit " + docPath + " " + docUuid);
            }

            // The forms clear their list after the call, so it is copied.
            public void selectButtonAccepted(List<Document> documents)
            {
                selected = new List<Node>(documents);
            }

            public void selectButtonAccepted(List<Folder> folders)
            {
                selected = new List<Node>(folders);
            }

            public void selectButtonAccepted(List<Mail> mails)
            {
                selected = new List<Node>(mails);
            }

            public void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Record> records)
            {
                selected = new List<Node>(records);
            }

            public void filterButtonCancelled()
            {
                received.Add("filter cancelled");
            }

            public void searchButtonCancelled()
            {
                received.Add("cancelled");
            }

            public void searchSelectedFolder(string nodePath, string nodeUuid)
            {
                received.Add("folder " + nodePath + " " + nodeUuid);
            }

            public void searchSelectedDocument(string nodePath, string nodeUuid)
            {
                received.Add("document " + nodePath + " " + nodeUuid);
            }

            public void searchSelectedMail(string nodePath, string nodeUuid)
            {
                received.Add("mail " + nodePath + " " + nodeUuid);
            }

            public void searchSelectedRecord(string nodePath, string nodeUuid)
            {
                received.Add("record " + nodePath + " " + nodeUuid);
            }
        }

        /// <summary>Types the text into InputDialog's box and accepts.</summary>
        private static Action<Form> type(string text)
        {
            // The answer depends on the dialog having its text box as a direct child and accept as
            // its first button.
            return dialog =>
            {
                dialog.Controls.OfType<TextBox>().First().Text = text;
                clickFirstButton(dialog);
            };
        }

        /// <summary>In SearchForm: searches the name and selects the result with that path.</summary>
        private static Action<Form> search(string name, string path)
        {
            return dialog =>
            {
                get<TextBox>(dialog, "textBoxName").Text = name;
                click(dialog, "buttonSearch");
                // Results are matched by the Node in each item's Tag rather than by the text
                // shown. First throws when no result has that path.
                get<ListView>(dialog, "listResults").Items.Cast<ListViewItem>().First(i => ((Node)i.Tag).path == path).Selected = true;
                click(dialog, "buttonSelect");
            };
        }

        private static void selectRow(DataGridView grid, int index)
        {
            // Clears first so that a multi-select grid hands over only this row.
            grid.ClearSelection();
            grid.Rows[index].Selected = true;
        }

        private static void click(object form, string button)
        {
            // PerformClick raises Click as a user's click would, so the form's handler runs at
            // once in this call.
            get<Button>(form, button).PerformClick();
        }

        /// <summary>A control the form painted at run time, by name.</summary>
        private static T find<T>(Form form, string name) where T : Control
        {
            // Searches the whole control tree, since painted fields sit in nested containers.
            // Single throws if the name is missing or painted twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void invoke(object owner, string method, params object[] args)
        {
            try
            {
                // Event handlers are private instance methods, found by name.
                owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the form's own exception instead of the reflection wrapper, so
                // assertions and failure messages show the real error.
                throw e.InnerException;
            }
        }

        private static MemoryStream text(string content)
        {
            // Document content for createDocumentSimple as a UTF-8 stream.
            return new MemoryStream(Encoding.UTF8.GetBytes(content));
        }
    }

    /// <summary>
    /// With parallelization off, this collection runs while no other test collection runs, so no
    /// other forms or dialogs can catch the timer's answers. It also gets its own ServerFixture
    /// instance.
    /// </summary>
    [CollectionDefinition("Shared forms", DisableParallelization = true)]
    public class SharedFormsCollection : ICollectionFixture<ServerFixture>
    {
    }
}
