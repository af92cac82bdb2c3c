/*
 * Drives the Word add-in loaded from CyvaLia.dll through OfficeHost's Host, against the server of
 * the collection's ServerFixture, with a fresh server folder for each test. The constructor writes
 * the add-in's configuration under Documents\QuasaTo and loads the enGB captions, so ribbon
 * buttons are pressed by their translated caption. Each action that shows dialogs runs inside
 * answering, with a handler that presses the dialogs' buttons. Each test counts what answering
 * returns, then checks the document on the server, on disk and in Word. Dispose closes every form
 * left open between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;
using OfficeHost;
using Xunit;
using Word = Microsoft.Office.Interop.Word;
using static NORMETOR.Tests.Dialogs;

namespace NORMETOR.Tests
{
    /// <summary>
    /// The Word add-in (011) as OfficeHost starts it, against the server stand-in: its buttons
    /// pressed by caption, the forms it opens answered through their own buttons, as a user would.
    /// </summary>
    [Collection("NORMETOR server")]
    public class WordAddInTests : IClassFixture<DocumentsFolderFixture>, IDisposable
    {
        private readonly string documents;
        private readonly string quasaTo;
        private readonly NORMETORWebservice ws;
        private readonly Folder folder;
        private readonly DictionaryHelper dictionary;

        /// <summary>
        /// server comes from the "NORMETOR server" collection, so its classes share one. The
        /// 32-hex-digit Guid suffix gives each test its own folder under the repository root.
        /// </summary>
        public WordAddInTests(DocumentsFolderFixture fixture, ServerFixture server)
        {
            documents = fixture.Documents;
            quasaTo = Path.Combine(documents, "QuasaTo");
            ConfigXML config = new ConfigXML(quasaTo, "6.4");
            config.setHost(server.Host);
            config.setUser(ServerFixture.USER);
            config.setPassword(ServerFixture.PASSWORD);
            config.setVersion("6");
            config.setLanguage("enGB");
            config.CreateConfigurationFile();
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            folder = ws.folder.createFolder(ws.repository.getRootFolder().uuid, "word-" + Guid.NewGuid().ToString("N"));
            // The captions file beside the test assembly is read as ISO-8859-1.
            dictionary = new DictionaryHelper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORMETORAddin-enGB.properties"), Encoding.GetEncoding("iso-8859-1"));
        }

        /// <summary>The add-in turns on error message boxes for the whole process; its forms stay open.</summary>
        public void Dispose()
        {
            // Iterates over a copy of the list, since disposing a form removes it from OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            Logger.Instance.enableMessageBox(false);
        }

        [Fact]
        public void AddUploadsTheActiveDocumentToTheChosenFolder()
        {
            string file = Path.Combine(documents, "minutes.docx");
            File.WriteAllText(file, "minutes");
            // Word opens on this file, which becomes the active document the add uploads.
            Host host = start(file);
            // In the tree form, the new folder's node is chosen and buttonSign is pressed; any
            // other dialog gets its first button.
            Action<Form> toFolder = dialog =>
            {
                if (dialog is TreeForm)
                {
                    TreeView tree = get<TreeView>(dialog, "tree");
                    clickNode(dialog, tree.Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
                    click(dialog, "buttonSign");
                    return;
                }
                clickFirstButton(dialog);
            };
            List<string> dialogs = answering(() => host.Click(caption("addins.ribbon.button.add")), toFolder);
            // Two dialogs appear, the second ending with the send status text, and the _TEMP copy
            // is gone afterwards.
            Assert.Equal(2, dialogs.Count);
            Assert.EndsWith("|" + dictionary.getTranslation("addins.status.document.send"), dialogs[1]);
            Assert.Equal("minutes", read(ws.getContent(folder.path + "/minutes.docx")));
            Assert.False(File.Exists(file + "_TEMP"));

            // A name too long to take the _TEMP suffix: the copy fails, the document stays.
            string longName = Path.Combine(documents, new string('m', 250) + ".docx");
            // 250 m's plus .docx make a 255-character name; with _TEMP it would reach 260.
            File.WriteAllText(longName, "long");
            host.Open(longName);
            // The same two dialogs appear, and the file on disk is unchanged.
            Assert.Equal(2, answering(() => host.Click(caption("addins.ribbon.button.add")), toFolder).Count);
            Assert.Equal("long", File.ReadAllText(longName));
        }

        [Fact]
        public void EditOpensTheDocumentThenCompareAndCheckIn()
        {
            // Version 1.0 holds "first"; the check-in after the checkout adds "second" as the next
            // version.
            Document document = ws.createDocumentSimple(folder.path + "/plan.docx", stream("first"));
            ws.checkout(document.path);
            ws.checkin(document.path, "", stream("second"));
            Host host = start(blank());
            Word._Application word = (Word._Application)host.Application;
            string local = edit(host, document);
            // Edit downloads the latest version into QuasaTo under its own name.
            Assert.Equal(Path.Combine(quasaTo, "plan.docx"), local);
            Assert.Equal("second", File.ReadAllText(local));
            Assert.True(ws.getDocumentProperties(document.path).checkedOut);

            // Compare with version 1.0: it is downloaded beside the document and handed to Word.
            Assert.Single(answering(() => host.Click(caption("addins.ribbon.commandBar.compare")), dialog =>
            {
                // In the single dialog, version 1.0 is selected by its text.
                get<ListView>(dialog, "listVersions").Items.Cast<ListViewItem>().Single(i => i.Text == "1.0").Selected = true;
                click(dialog, "buttonSelect");
            }));
            Assert.Equal("first", File.ReadAllText(Path.Combine(quasaTo, "plan_v1.0.docx")));
            // The comparison is a new document whose name starts with Compare Result; it is closed
            // unsaved before the check-in.
            Assert.StartsWith("Compare Result", word.ActiveDocument.FullName);
            object dontSave = Word.WdSaveOptions.wdDoNotSaveChanges, missing = Missing.Value;
            word.ActiveDocument.Close(ref dontSave, ref missing, ref missing);

            // Check in: confirmed, uploaded as a new version, the local copy removed.
            List<string> dialogs = answering(() => host.Click(caption("addins.ribbon.button.cheking")), clickFirstButton);
            Assert.Equal(2, dialogs.Count);
            // 1.0, the checked-in "second" and this check-in make 3 versions.
            Assert.Equal(3, ws.getVersionHistory(document.path).Count);
            Assert.False(ws.getDocumentProperties(document.path).checkedOut);
            Assert.False(File.Exists(local));
            // Only the blank document Word started with remains, and no ADXWordTaskPane1 form is
            // still open.
            Assert.Equal(1, word.Documents.Count);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().FullName == "CyvaLia.ADXWordTaskPane1");
        }

        [Fact]
        public void CheckInOfTheFirstOfTwoEditedDocumentsUploadsItsChangesAndReleasesIt()
        {
            Document first = ws.createDocumentSimple(folder.path + "/agenda.docx", stream("agenda"));
            Document second = ws.createDocumentSimple(folder.path + "/budget.docx", stream("budget"));
            // Word started with no document; the first one's window is closed before the second is
            // edited, and its local copy reopened and changed afterwards.
            Host host = start(null);
            string local = edit(host, first);
            object dontSave = Word.WdSaveOptions.wdDoNotSaveChanges, missing = Missing.Value;
            ((Word._Application)host.Application).ActiveDocument.Close(ref dontSave, ref missing, ref missing);
            edit(host, second);
            // Reopened last, so agenda is the active document at check-in. The file is rewritten
            // after opening, and the upload carries the bytes on disk.
            host.Open(local);
            File.WriteAllText(local, "agenda, changed");

            Assert.Equal(2, answering(() => host.Click(caption("addins.ribbon.button.cheking")), clickFirstButton).Count);
            Assert.Equal("agenda, changed", read(ws.getContent(first.path)));
            Assert.False(ws.getDocumentProperties(first.path).checkedOut);
            Assert.False(File.Exists(local));
            // The second document was not touched and stays checked out.
            Assert.True(ws.getDocumentProperties(second.path).checkedOut);
        }

        [Fact]
        public void CheckInThatCannotReachTheServerKeepsTheDocumentToCheckInAgain()
        {
            Document document = ws.createDocumentSimple(folder.path + "/memo.docx", stream("memo"));
            Host host = start(blank());
            string local = edit(host, document);
            // Points the add-in's own client at a port with no listener, while ws still reaches
            // the server.
            CyvaLia.AddinModule.normetorWebservice.refreshConfiguration("http://127.0.0.1:1/");
            Assert.Equal(2, answering(() => host.Click(caption("addins.ribbon.button.cheking")), clickFirstButton).Count);
            // The check-in failed, so the document stays checked out and the local copy is kept
            // for the retry below.
            Assert.True(ws.getDocumentProperties(document.path).checkedOut);

            // Once the server is reached again, the reopened file is checked in.
            CyvaLia.AddinModule.normetorWebservice.refreshConfiguration(new ConfigXML(quasaTo, "6.4").getHost());
            host.Open(local);
            Assert.Equal(2, answering(() => host.Click(caption("addins.ribbon.button.cheking")), clickFirstButton).Count);
            Assert.False(ws.getDocumentProperties(document.path).checkedOut);
            // One new version on top of the first.
            Assert.Equal(2, ws.getVersionHistory(document.path).Count);
            Assert.False(File.Exists(local));
        }

        [Fact]
        public void CancelCheckoutReleasesTheDocumentWithoutANewVersion()
        {
            Document document = ws.createDocumentSimple(folder.path + "/draft.docx", stream("draft"));
            Host host = start(blank());
            string local = edit(host, document);
            // Exactly one dialog is answered.
            List<string> dialogs = answering(() => host.Click(caption("addins.ribbon.button.cancel")), clickFirstButton);
            Assert.Single(dialogs);
            Assert.False(ws.getDocumentProperties(document.path).checkedOut);
            // Still only the version created above.
            Assert.Single(ws.getVersionHistory(document.path));
            Assert.False(File.Exists(local));
        }

        [Fact]
        public void ImportImageInsertsTheChosenPictureIntoTheActiveDocument()
        {
            ws.createDocumentSimple(folder.path + "/logo.png", stream("png"));
            string file = Path.Combine(documents, "letter.docx");
            File.WriteAllText(file, "letter");
            Host host = start(file);
            host.Click(caption("addins.ribbon.button.import.image"));
            // The explorer the click opened is the last visible one. The folder node is chosen,
            // then the first row, which is the only file there.
            ExplorerForm explorer = Application.OpenForms.OfType<ExplorerForm>().Last(f => f.Visible);
            clickNode(explorer, get<TreeView>(explorer, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            get<DataGridView>(explorer, "dataGridView").Rows[0].Selected = true;
            click(explorer, "bSelect");
            Assert.Equal(1, ((Word._Application)host.Application).ActiveDocument.InlineShapes.Count);
            // The picture's copy lands in NORMETORFiles under QuasaTo.
            Assert.Equal("png", File.ReadAllText(Path.Combine(quasaTo, "NORMETORFiles", "logo.png")));
        }

        [Fact]
        public void PaneEditsKeywordsNotesAndAMetadataGroup()
        {
            Document document = ws.createDocumentSimple(folder.path + "/invoice.docx", stream("invoice"));
            // currency is stored as a JSON array, and the pane shows its single entry as the
            // selected value.
            ws.setPropertyGroupPropertiesSimple(document.path, "normetor:invoice", new Dictionary<string, string>
            {
                { "normetor:invoice.number", "42" }, { "normetor:invoice.currency", "[\"EUR\"]" }
            });
            Host host = start(blank());
            edit(host, document);
            Form pane = Application.OpenForms.Cast<Form>().Last(f => f.GetType().FullName == "CyvaLia.ADXWordTaskPane1" && f.Visible);
            Assert.Equal("invoice.docx", get<Label>(pane, "labelName").Text);
            // "invoice" is 7 bytes in UTF-8, hence 7 B.
            Assert.Equal("7 B", get<Label>(pane, "labelHistorySize").Text);

            // A keyword is added with Enter and removed from its row.
            TextBox keyword = get<TextBox>(pane, "textBoxKeyword");
            keyword.Text = "budget";
            // A carriage return stands for the Enter key, which adds the keyword.
            raise(keyword, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(new[] { "budget" }, ws.getDocumentProperties(document.path).keywords);
            DataGridView keywords = get<DataGridView>(pane, "dataGridViewKeywords");
            Assert.Equal("budget", keywords.Rows[0].Cells["ColumnKeyword"].Value);
            // A click on row 0 of the delete column removes that keyword.
            raise(keywords, "OnCellClick", new DataGridViewCellEventArgs(keywords.Columns["ColumnDeleteKeyword"].Index, 0));
            Assert.Empty(ws.getDocumentProperties(document.path).keywords);
            Assert.Equal(0, keywords.Rows.Count);

            // A note, on the Notes tab.
            TabControl tabs = get<TabControl>(pane, "tabControl1");
            tabs.SelectedTab = get<TabPage>(pane, "tabPageNotes");
            get<TextBox>(pane, "textBoxNote").Text = "check the totals";
            click(pane, "buttonAdd");
            // The note reaches the server and the grid.
            Assert.Equal("check the totals", ws.getDocumentProperties(document.path).notes.Single().text);
            Assert.Equal("check the totals", get<DataGridView>(pane, "dataGridViewNotes").Rows[0].Cells["ColumnText"].Value);

            // The group's tab shows its values; Save stores the edited ones.
            TextBox number = (TextBox)pane.Controls.Find("normetor:invoice.number", true).Single();
            // The value's text box sits in a container on the group's tab page, so its grandparent
            // is the tab.
            tabs.SelectedTab = (TabPage)number.Parent.Parent;
            Assert.Equal("42", number.Text);
            Assert.Equal("EUR", ((ComboBox)pane.Controls.Find("normetor:invoice.currency", true).Single()).SelectedValue);
            Label longest = number.Parent.Controls.OfType<Label>().Single(l => l.Text == "Billing e-mail");
            // The longest label must be at least as wide as its measured text, so the label is not
            // cut off.
            Assert.True(longest.Width >= TextRenderer.MeasureText(longest.Text, longest.Font).Width);
            // The group's Save button carries the notes edit caption.
            Button save = number.Parent.Controls.OfType<Button>().Single(b => b.Text == dictionary.getTranslation("adxwordtaskpane.tabpage.notes.button.edit"));
            number.Text = "4x";
            // "4x" is not numeric, so one dialog is answered and the field's error provider shows
            // the numeric message.
            Assert.Single(answering(() => raise(save, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)), clickFirstButton));
            Assert.Equal(dictionary.getTranslation("form.metadata.validator.numeric"), get<MetadatasPaint>(pane, "paintControls").errorProvider.GetError(number));
            number.Text = "43";
            raise(save, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // Unset properties come back with null values and are left out.
            Dictionary<string, string> values = ws.getPropertyGroupProperties(document.path, "normetor:invoice").Where(e => e.value != null).ToDictionary(e => e.name, e => e.value);
            Assert.Equal("43", values["normetor:invoice.number"]);
            Assert.Equal("[\"EUR\"]", values["normetor:invoice.currency"]);
            // Looked up again by name after the save.
            Assert.Equal("43", ((TextBox)pane.Controls.Find("normetor:invoice.number", true).Single()).Text);
        }

        /// <summary>Starts the add-in in Word, opening the file if any; no dialog may show.</summary>
        private Host start(string file)
        {
            Host host = null;
            // Any dialog during start-up is closed and fails the test. file may be null to start
            // Word with no document.
            Assert.Empty(answering(() => host = Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CyvaLia.dll"), file), dialog => dialog.Close()));
            return host;
        }

        /// <summary>A document to start Word with, as Word starts with a blank one.</summary>
        private string blank()
        {
            // An empty file, overwritten on each call.
            string file = Path.Combine(documents, "blank.docx");
            File.WriteAllText(file, "");
            return file;
        }

        private string caption(string key)
        {
            return dictionary.getTranslation(key);
        }

        /// <summary>Edit: the document chosen in the explorer is checked out and opened in Word.
        /// Returns its local copy.</summary>
        private string edit(Host host, Document document)
        {
            host.Click(caption("addins.ribbon.button.edit"));
            ExplorerForm explorer = Application.OpenForms.OfType<ExplorerForm>().Last(f => f.Visible);
            clickNode(explorer, get<TreeView>(explorer, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            DataGridView grid = get<DataGridView>(explorer, "dataGridView");
            // Column 5 of the explorer grid holds the document name.
            grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[5].Value == PathUtils.getDocumentName(document.path)).Selected = true;
            click(explorer, "bEdit");
            // The full path of the local copy that Word opened.
            return ((Word._Application)host.Application).ActiveDocument.FullName;
        }

        private static void click(object form, string button)
        {
            get<Button>(form, button).PerformClick();
        }

        /// <summary>Raises a control's event as the user's key or mouse would (its On... method).</summary>
        private static void raise(Control control, string method, EventArgs e)
        {
            // Finds the non-public method by name and exact parameter type, so e must have the
            // type the method takes, for example KeyPressEventArgs for OnKeyPress. The method runs
            // on the caller's thread.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        private static MemoryStream stream(string content)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(content));
        }

        /// <summary>
        /// Reads content to the end as UTF-8, the StreamReader default, and disposes it.
        /// </summary>
        private static string read(Stream content)
        {
            using (StreamReader reader = new StreamReader(content))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
