/*
 * Drives the PowerPoint add-in end to end. Each test gets its own uniquely named server folder and
 * a freshly written add-in configuration, then starts the add-in through Host and presses ribbon
 * buttons by their translated captions. The dialogs a press opens are answered through answering,
 * which returns one string per dialog it handled. Results are checked on the server through the
 * SDK client (checkout state, versions, content) and in PowerPoint and the documents folder.
 * Dispose closes leftover forms and resets the process-wide Logger settings the add-in changed, so
 * the next test does not inherit them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AddinExpress.MSO;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;
using Microsoft.Win32;
using OfficeHost;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using static NORMETOR.Tests.Dialogs;

namespace NORMETOR.Tests
{
    /// <summary>
    /// The PowerPoint add-in (013) as OfficeHost starts it, against the server stand-in. Its buttons
    /// are pressed by caption; the forms it opens are driven as a user would drive them, modal ones
    /// from a timer.
    /// </summary>
    [Collection("NORMETOR server")]
    public class PowerPointAddInTests : IClassFixture<DocumentsFolderFixture>, IDisposable
    {
        /// <summary>
        /// The add-in assembly is loaded from the test output directory; every test hands this path
        /// to Host.Start.
        /// </summary>
        private static readonly string ADDIN = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORMETORPowerPointAddIn.dll");
        /// <summary>The translations the add-in reads beside it, for its captions.</summary>
        private static readonly DictionaryHelper dictionary = new DictionaryHelper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORMETORAddin-enGB.properties"), Encoding.GetEncoding("iso-8859-1"));
        private readonly ServerFixture server;
        private readonly DocumentsFolderFixture documents;
        private readonly NORMETORWebservice ws;
        private readonly Folder folder;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and
        /// configuration. Writing the full credentials lets the add-in start logged in; the
        /// first-start test overwrites them.
        /// </summary>
        public PowerPointAddInTests(ServerFixture server, DocumentsFolderFixture documents)
        {
            this.server = server;
            this.documents = documents;
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            // The folder name is "ppt-" plus a Guid in "N" format (32 hex digits, no hyphens), so
            // tests never see each other's documents.
            folder = ws.folder.createFolder(ws.repository.getRootFolder().uuid, "ppt-" + Guid.NewGuid().ToString("N"));
            writeConfig(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
        }

        /// <summary>The add-in turns on error message boxes and its own log for the whole process.</summary>
        public void Dispose()
        {
            // Only forms owned by this thread (InvokeRequired false) are disposed here. The list
            // is copied first because disposing a form removes it from OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
            {
                form.Dispose();
            }
            // The Logger is a single instance shared by the whole process, so message boxes, log
            // path and log name are put back before the next test starts the add-in again.
            Logger.Instance.enableMessageBox(false);
            Logger.Instance.changeLogPath(null);
            Logger.Instance.changeLogName("QuasaTo");
        }

        [Fact]
        public void FirstStartOpensConfigurationAndConfigureSavesTheServer()
        {
            // Empty credentials make the start show the configuration form, which is cancelled, so
            // the saved user stays empty.
            writeConfig(server.Host, "", "");
            Host host = null;
            // host is assigned inside the action because answering runs it while the dialogs are
            // answered, and the later Configure click needs the started host. Split('|')[0] keeps
            // only the title part of each recorded dialog.
            Assert.Equal(new[] { t("form.configuration.name") }, answering(() => host = Host.Start(ADDIN, null), click("buttonCancel")).Select(d => d.Split('|')[0]));
            Assert.Equal("", config().getUser());

            // The Configure button opens the same form. Filling user and password and pressing
            // Accept must write all four settings.
            answering(() => host.Click(t("addins.ribbon.button.configure")), dialog =>
            {
                get<TextBox>(dialog, "textBoxUserName").Text = ServerFixture.USER;
                get<TextBox>(dialog, "textBoxPassword").Text = ServerFixture.PASSWORD;
                click("buttonAccept")(dialog);
            });
            ConfigXML saved = config();
            // The language is expected as "enGB", the suffix of the translation file the captions
            // come from.
            Assert.Equal(new[] { server.Host, ServerFixture.USER, ServerFixture.PASSWORD, "enGB" }, new[] { saved.getHost(), saved.getUser(), saved.getPassword(), saved.getLanguage() });
        }

        [Fact]
        public void AddUploadsTheOpenPresentationToTheChosenFolder()
        {
            // The "presentation" is plain text, so the uploaded content can be compared as a
            // string.
            string file = presentation("talk.pptx", "slides");
            Host host = Host.Start(ADDIN, file);
            // The tree form is answered by picking this test's folder under the first root node
            // and pressing buttonSign. Every other dialog gets its first button.
            Action<Form> toFolder = dialog =>
            {
                if (dialog is TreeForm)
                {
                    // Nodes[key] finds a child by its Name key, here PathUtils.getDocumentName of
                    // the folder path.
                    clickNode(dialog, get<TreeView>(dialog, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
                    click("buttonSign")(dialog);
                }
                else
                {
                    clickFirstButton(dialog);
                }
            };
            List<string> dialogs = answering(() => host.Click(t("addins.ribbon.button.add")), toFolder);
            // Two dialogs are expected: the tree form, and a message with an empty title whose
            // text is the send status.
            Assert.Equal(new[] { t("form.tree.title"), "|" + t("addins.status.document.send") }, dialogs);
            Document uploaded = ws.getDocumentChildren(folder.path).Single();
            Assert.Equal(folder.path + "/talk.pptx", uploaded.path);
            Assert.Equal("slides", new StreamReader(ws.getContent(uploaded.uuid)).ReadToEnd());
            // The add-in's copy, named by appending "_TEMP" to the file name, must be gone after
            // the upload.
            Assert.False(File.Exists(file + "_TEMP"));

            // A name too long to take the _TEMP suffix: the copy fails, the presentation stays.
            string longName = presentation(new string('t', 250) + ".pptx", "long");
            host.Open(longName);
            // Only the count is checked: the same two dialogs appear, but the second reports the
            // failure.
            Assert.Equal(2, answering(() => host.Click(t("addins.ribbon.button.add")), toFolder).Count);
            Assert.Equal("long", File.ReadAllText(longName));
        }

        [Fact]
        public void EditChecksOutAndOpensTheDocument()
        {
            Document deck = ws.createDocumentSimple(folder.path + "/deck.pptx", text("deck"));
            Host host = Host.Start(ADDIN, null);
            // Edit checks the document out and opens a local copy in PowerPoint.
            edit(host, "deck.pptx");

            Assert.True(ws.getDocumentProperties(deck.uuid).checkedOut);
            PowerPoint._Application app = (PowerPoint._Application)host.Application;
            Assert.Equal(1, app.Presentations.Count);
            // The checked-out copy is placed in a QuasaTo folder under the documents folder the
            // fixture provides.
            Assert.Equal(Path.Combine(documents.Documents, "QuasaTo", "deck.pptx"), app.ActivePresentation.FullName);
            Assert.Equal("deck", File.ReadAllText(app.ActivePresentation.FullName));
            // The buttons follow the active presentation: a checked-out one can be checked in.
            Assert.True(get<ADXRibbonButton>(host.Module, "rbCheckIn").Enabled);
            // A presentation that is already on the server cannot be added again.
            Assert.False(get<ADXRibbonButton>(host.Module, "rbAdd").Enabled);
        }

        [Fact]
        public void CheckInAndCancelCheckoutActOnTheActivePresentation()
        {
            Document first = ws.createDocumentSimple(folder.path + "/first.pptx", text("first"));
            Document second = ws.createDocumentSimple(folder.path + "/second.pptx", text("second"));
            Host host = Host.Start(ADDIN, null);
            PowerPoint._Application app = (PowerPoint._Application)host.Application;
            string firstFile = Path.Combine(documents.Documents, "QuasaTo", "first.pptx");
            edit(host, "first.pptx");
            // Edit is offered again once a presentation of the user's own is active.
            host.Open(presentation("notes.pptx", "notes"));
            // The second edit makes second.pptx the active presentation, so the Cancel press below
            // acts on it and not on first.pptx.
            edit(host, "second.pptx");

            // Cancel checkout releases the active (last opened) one and closes it.
            answering(() => host.Click(t("addins.ribbon.button.cancel")), clickFirstButton);
            Assert.False(ws.getDocumentProperties(second.uuid).checkedOut);
            // Cancelling a checkout adds no version: only the created one remains.
            Assert.Single(ws.getVersionHistory(second.uuid));
            Assert.False(File.Exists(Path.Combine(documents.Documents, "QuasaTo", "second.pptx")));

            // Once the user's own is closed the first one is active; Check in uploads it as a new
            // version and closes it.
            app.ActivePresentation.Close();
            // Closing the user's own presentation must leave first.pptx active; otherwise the
            // Check in press below would act on the wrong file.
            Assert.Equal(firstFile, app.ActivePresentation.FullName);
            answering(() => host.Click(t("addins.ribbon.button.cheking")), clickFirstButton);
            Assert.False(ws.getDocumentProperties(first.uuid).checkedOut);
            // The check-in adds one version to the created one, giving two.
            Assert.Equal(2, ws.getVersionHistory(first.uuid).Count);
            Assert.Equal(0, app.Presentations.Count);
            Assert.False(File.Exists(firstFile));
            // The local file is no longer marked as a QuasaTo document either.
            Assert.False(new DocumentXML().isQuasaToDocument(firstFile));
        }

        [Fact]
        public void CheckInThatCannotReachTheServerKeepsThePresentationToCheckInAgain()
        {
            Document deck = ws.createDocumentSimple(folder.path + "/plan.pptx", text("plan"));
            Host host = Host.Start(ADDIN, null);
            edit(host, "plan.pptx");
            string local = ((PowerPoint._Application)host.Application).ActivePresentation.FullName;
            // The add-in's static client is pointed at a loopback address the test expects to be
            // unreachable, so the check-in request fails.
            NORMETORPowerPointAddIn.AddinModule.normetorWebservice.refreshConfiguration("http://127.0.0.1:1/");
            // The check-in reports the failure through its dialogs, and the document stays checked
            // out on the server.
            Assert.Equal(2, answering(() => host.Click(t("addins.ribbon.button.cheking")), clickFirstButton).Count);
            Assert.True(ws.getDocumentProperties(deck.uuid).checkedOut);

            // Once the server is reached again, the reopened file is checked in.
            NORMETORPowerPointAddIn.AddinModule.normetorWebservice.refreshConfiguration(server.Host);
            // The local copy survived the failed check-in, so reopening it and pressing Check in
            // again completes the check-in.
            host.Open(local);
            Assert.Equal(2, answering(() => host.Click(t("addins.ribbon.button.cheking")), clickFirstButton).Count);
            Assert.False(ws.getDocumentProperties(deck.uuid).checkedOut);
            Assert.Equal(2, ws.getVersionHistory(deck.uuid).Count);
            Assert.False(File.Exists(local));
        }

        [Fact]
        public void ImportImageInsertsTheChosenServerImageIntoTheActiveSlide()
        {
            // The "image" holds only the text "png"; the test checks that it is downloaded and
            // that a shape is inserted.
            ws.createDocumentSimple(folder.path + "/logo.png", text("png"));
            Host host = Host.Start(ADDIN, presentation("talk.pptx", "slides"));
            host.Click(t("addins.ribbon.button.import.image"));
            // The explorer opens without blocking, so the test finds the visible one and drives it
            // directly instead of through answering.
            ExplorerForm explorer = Application.OpenForms.OfType<ExplorerForm>().Single(f => f.Visible);
            clickNode(explorer, get<TreeView>(explorer, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            selectRow(get<DataGridView>(explorer, "dataGridView"), 0);
            click("bSelect")(explorer);

            PowerPoint._Application app = (PowerPoint._Application)host.Application;
            Assert.Equal(1, ((PowerPoint.Slide)app.ActiveWindow.View.Slide).Shapes.Count);
            // The chosen image is first downloaded into QuasaTo\NORMETORFiles under the documents
            // folder.
            Assert.Equal("png", File.ReadAllText(Path.Combine(documents.Documents, "QuasaTo", "NORMETORFiles", "logo.png")));
        }

        /// <summary>Presses Edit and opens the document of that name from the test folder.</summary>
        private void edit(Host host, string name)
        {
            host.Click(t("addins.ribbon.button.edit"));
            ExplorerForm explorer = Application.OpenForms.OfType<ExplorerForm>().Single(f => f.Visible);
            clickNode(explorer, get<TreeView>(explorer, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            DataGridView grid = get<DataGridView>(explorer, "dataGridView");
            // Column 5 of the grid holds the document name. Single throws unless exactly one row
            // matches.
            selectRow(grid, grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[5].Value == name).Index);
            click("bEdit")(explorer);
        }

        /// <summary>
        /// Captions are looked up in the same translation file the add-in reads, so the tests
        /// follow its wording.
        /// </summary>
        private static string t(string key)
        {
            return dictionary.getTranslation(key);
        }

        /// <summary>Writes the add-in's settings as ConfigXML does.</summary>
        private static void writeConfig(string host, string user, string password)
        {
            // The current settings are loaded first, so only host, user and password change before
            // the file is written.
            ConfigXML config = PowerPointAddInTests.config();
            config.setHost(host);
            config.setUser(user);
            config.setPassword(password);
            config.CreateConfigurationFile();
        }

        private static ConfigXML config()
        {
            // Every call builds ConfigXML from the same key and arguments, so writeConfig and the
            // assertions read the same configuration.
            return new ConfigXML(Registry.CurrentUser.OpenSubKey(DocumentsFolderFixture.USER_SHELL_FOLDERS), "Personal", "6.4");
        }

        private string presentation(string name, string content)
        {
            // The file goes to the root of the documents folder, outside QuasaTo, so the add-in
            // sees it as the user's own presentation.
            string file = Path.Combine(documents.Documents, name);
            File.WriteAllText(file, content);
            return file;
        }

        private static Stream text(string content)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(content));
        }

        private static Action<Form> click(string button)
        {
            // The result is an Action so it can be passed directly as the answer to a dialog.
            return form => get<Button>(form, button).PerformClick();
        }

        private static void selectRow(DataGridView grid, int index)
        {
            // Clearing first leaves exactly one row selected.
            grid.ClearSelection();
            grid.Rows[index].Selected = true;
        }

    }
}
