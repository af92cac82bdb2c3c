/*
 * Drives the Access, Project and Visio add-ins end to end through OfficeHost. Each test gets a
 * fresh repository folder and a configuration file from the constructor. It starts an add-in with
 * Host.Start and presses ribbon buttons by their translated captions. The windows those buttons
 * raise are answered through the shared Dialogs helpers. Results are checked on the server through
 * the NORMETORWebservice client and in the host through its active document and ribbon button
 * states. Dispose resets the process-wide Logger and closes leftover forms, so the next test
 * starts from defaults.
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
using MSProject = Microsoft.Office.Interop.MSProject;
using Visio = Microsoft.Office.Interop.Visio;
using static NORMETOR.Tests.Dialogs;

namespace NORMETOR.Tests
{
    /// <summary>
    /// The Access, Project and Visio add-ins (003, 006, 010) as OfficeHost starts them, against the
    /// server stand-in. Their buttons are pressed by caption; the forms and message boxes they open
    /// are answered as a user would, modal ones from a timer.
    /// </summary>
    [Collection("NORMETOR server")]
    public class OfficeAddInsTests : IClassFixture<DocumentsFolderFixture>, IDisposable
    {
        /// <summary>
        /// The DLL names are resolved against the test base directory, and they also pick the
        /// expected behaviour, since Access differs in tab visibility and dialogs.
        /// </summary>
        private const string ACCESS = "NORMETORAccessAddIn.dll";
        private const string PROJECT = "NORMETORProjectAddIn.dll";
        private const string VISIO = "NORMETORVisioAddIn.dll";
        /// <summary>The translations the add-ins read beside them, for their captions.</summary>
        private static readonly DictionaryHelper dictionary = new DictionaryHelper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORMETORAddin-enGB.properties"), Encoding.GetEncoding("iso-8859-1"));
        private readonly DocumentsFolderFixture documents;
        private readonly NORMETORWebservice ws;
        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own folder and never sees
        /// another test's documents.
        /// </summary>
        private readonly Folder folder;

        public OfficeAddInsTests(ServerFixture server, DocumentsFolderFixture documents)
        {
            this.documents = documents;
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            // The folder sits under the repository root, named "office-" plus a 32-digit hex GUID,
            // so names never collide between runs.
            folder = ws.folder.createFolder(ws.repository.getRootFolder().uuid, "office-" + Guid.NewGuid().ToString("N"));
            // The location comes from the current user's shell folders key, read as "Personal",
            // which is the same Documents folder the fixture provides.
            ConfigXML config = new ConfigXML(Registry.CurrentUser.OpenSubKey(DocumentsFolderFixture.USER_SHELL_FOLDERS), "Personal", "6.4");
            config.setHost(server.Host);
            config.setUser(ServerFixture.USER);
            config.setPassword(ServerFixture.PASSWORD);
            // Metadata starts off so that the Configure test can observe the dialog turning it on.
            config.setAddMetadata(false);
            // The file is written only here, after every setter, so all four values reach it
            // together.
            config.CreateConfigurationFile();
        }

        /// <summary>The add-ins turn on error message boxes and their own log for the whole process.</summary>
        public void Dispose()
        {
            // Only forms owned by the test thread are disposed, because a form with InvokeRequired
            // belongs to another thread. ToList takes a snapshot, since disposing a form removes
            // it from OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
            {
                form.Dispose();
            }
            // These calls undo what the add-ins switched on, so later tests in the process get no
            // message boxes and log under the default name.
            Logger.Instance.enableMessageBox(false);
            Logger.Instance.changeLogPath(null);
            Logger.Instance.changeLogName("QuasaTo");
        }

        /// <summary>
        /// Each add-in is paired with a file of an extension it handles; the file content is just
        /// its own name.
        /// </summary>
        [Theory]
        [InlineData(ACCESS, "stock.accdb")]
        [InlineData(PROJECT, "plan.mpp")]
        [InlineData(VISIO, "drawing.vsdx")]
        public void AddUploadsTheOpenFileToTheChosenFolder(string addin, string name)
        {
            string file = Path.Combine(documents.Documents, name);
            // Writing the name as content lets the final check compare the downloaded content
            // against the name.
            File.WriteAllText(file, name);
            // No document is given at start, so the Access tab can be checked both before and
            // after a database opens.
            Host host = Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, addin), null);
            // Access shows its tab once a connected database is open.
            ADXRibbonTab tab = get<ADXRibbonTab>(host.Module, "ribbonTabNORMETOR");
            // For example, with ACCESS the tab must be hidden at this point, while Project and
            // Visio show it at start.
            Assert.Equal(addin != ACCESS, tab.Visible);
            host.Open(file);
            Assert.True(tab.Visible);

            // answering returns one string per dialog, in the form title, a '|', then the text,
            // which titles and the check on the last entry depend on.
            List<string> dialogs = answering(() => host.Click(t("addins.ribbon.button.add")), dialog =>
            {
                if (dialog is TreeForm)
                {
                    // The target is the first root's child named after the last path segment of
                    // the test folder.
                    clickNode(dialog, get<TreeView>(dialog, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
                    click("buttonSign")(dialog);
                }
                else
                {
                    // Access's warning to save the database's objects first (Yes), then the sent message.
                    clickFirstButton(dialog);
                }
            });
            // For Access the expected titles are the warning, the tree form and then an untitled
            // message. For the others only the last two are expected.
            Assert.Equal((addin == ACCESS ? new[] { t("addins.message.warning.title") } : new string[0]).Concat(new[] { t("form.tree.title"), "" }), titles(dialogs));
            Assert.Equal("|" + t("addins.status.document.send"), dialogs.Last());
            // Single fails if the upload produced no document or more than one.
            Document uploaded = ws.getDocumentChildren(folder.path).Single();
            Assert.Equal(folder.path + "/" + name, uploaded.path);
            Assert.Equal(name, new StreamReader(ws.getContent(uploaded.uuid)).ReadToEnd());
            // No temporary "_TEMP" copy may be left beside the uploaded file.
            Assert.False(File.Exists(file + "_TEMP"));
        }

        [Fact]
        public void ConfigureWritesTheAcceptedSettingsToConfigXml()
        {
            string file = Path.Combine(documents.Documents, "settings.accdb");
            File.WriteAllText(file, "settings");
            // Access is started with the database already open, so the Configure button is
            // reachable.
            Host host = Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ACCESS), file);
            answering(() => host.Click(t("addins.ribbon.button.configure")), dialog =>
            {
                Assert.True(get<CheckBox>(dialog, "checkBoxAddMetadata").Visible);
                get<CheckBox>(dialog, "checkBoxAddMetadata").Checked = true;
                click("buttonAccept")(dialog);
            });
            // A fresh ConfigXML rereads the file that accepting the dialog wrote.
            ConfigXML config = new ConfigXML(Registry.CurrentUser.OpenSubKey(DocumentsFolderFixture.USER_SHELL_FOLDERS), "Personal", "6.4");
            Assert.True(config.getAddMetadata());
            // The host is compared with the server's own "application.url" setting rather than
            // server.Host, so accepting stores the address the server reports.
            Assert.Equal(ws.getConfiguration("application.url").value, config.getHost());
            Assert.Equal(ServerFixture.USER, config.getUser());
        }

        [Theory]
        [InlineData(PROJECT, "plan.mpp")]
        [InlineData(VISIO, "drawing.vsdx")]
        public void EditOpensTheDocumentAndCheckInOrCancelCheckoutReleasesIt(string addin, string name)
        {
            // The server copy holds "first", which makes the download distinguishable from the
            // local "own" file.
            Document document = ws.createDocumentSimple(folder.path + "/" + name, new MemoryStream(Encoding.UTF8.GetBytes("first")));
            // Edit is offered once a file of the user's own is active.
            string own = Path.Combine(documents.Documents, "own" + Path.GetExtension(name));
            File.WriteAllText(own, "own");
            Host host = Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, addin), own);
            // Edit downloads into a QuasaTo subfolder of Documents under the document's own name.
            string local = Path.Combine(documents.Documents, "QuasaTo", name);

            edit(host, name);
            Assert.True(ws.getDocumentProperties(document.uuid).checkedOut);
            Assert.Equal(local, active(host));
            Assert.Equal("first", File.ReadAllText(local));
            Assert.True(get<ADXRibbonButton>(host.Module, "rbCheckIn").Enabled);
            // Add is disabled while the checked-out copy is the active file.
            Assert.False(get<ADXRibbonButton>(host.Module, "rbAdd").Enabled);
            // This stands for the user's edit, which check-in must upload as the new version.
            File.WriteAllText(local, "second");

            // Check in saves and closes it, uploads it with the user's change as a new version and
            // removes the local copy; the buttons follow the file active again.
            Assert.Equal(new[] { t("addins.status.checkin"), "" }, titles(answering(() => host.Click(t("addins.ribbon.button.cheking")), clickFirstButton)));
            Assert.False(ws.getDocumentProperties(document.uuid).checkedOut);
            Assert.Equal(2, ws.getVersionHistory(document.uuid).Count);
            Assert.Equal("second", new StreamReader(ws.getContent(document.uuid)).ReadToEnd());
            Assert.Equal(own, active(host));
            Assert.False(File.Exists(local));
            Assert.False(get<ADXRibbonButton>(host.Module, "rbCheckIn").Enabled);

            // Cancel checkout releases it without a new version.
            edit(host, name);
            // Cancelling raises only the checkout status message, with no second dialog.
            Assert.Equal(new[] { t("addins.status.checkout") }, titles(answering(() => host.Click(t("addins.ribbon.button.cancel")), clickFirstButton)));
            Assert.False(ws.getDocumentProperties(document.uuid).checkedOut);
            Assert.Equal(2, ws.getVersionHistory(document.uuid).Count);
            Assert.Equal(own, active(host));
            Assert.False(File.Exists(local));
            // The local path must no longer be known as a tracked document once the copy is
            // removed.
            Assert.False(new DocumentXML().isQuasaToDocument(local));
        }

        [Theory]
        [InlineData(PROJECT, "schedule.mpp")]
        [InlineData(VISIO, "diagram.vsdx")]
        public void StartedWithNoDocumentEditOpensAServerDocument(string addin, string name)
        {
            Document document = ws.createDocumentSimple(folder.path + "/" + name, new MemoryStream(Encoding.UTF8.GetBytes("first")));
            Host host = Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, addin), null);
            // With no file open, Edit is already enabled and Check in is not.
            Assert.True(get<ADXRibbonButton>(host.Module, "rbEdit").Enabled);
            Assert.False(get<ADXRibbonButton>(host.Module, "rbCheckIn").Enabled);

            edit(host, name);
            Assert.Equal(Path.Combine(documents.Documents, "QuasaTo", name), active(host));
            Assert.True(ws.getDocumentProperties(document.uuid).checkedOut);
        }

        /// <summary>Presses Edit and opens the document of that name from the test folder.</summary>
        private void edit(Host host, string name)
        {
            host.Click(t("addins.ribbon.button.edit"));
            // Single requires exactly one visible explorer; hidden ones left over from an earlier
            // edit are ignored.
            ExplorerForm explorer = Application.OpenForms.OfType<ExplorerForm>().Single(f => f.Visible);
            clickNode(explorer, get<TreeView>(explorer, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            DataGridView grid = get<DataGridView>(explorer, "dataGridView");
            // The selection is cleared first, so the row picked next is the only one selected.
            grid.ClearSelection();
            // The sixth column holds the document name, and Single fails if no row or several rows
            // match.
            grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[5].Value == name).Selected = true;
            click("bEdit")(explorer);
        }

        /// <summary>The file of the project or drawing active in the host.</summary>
        private static string active(Host host)
        {
            // Any host that is not Project is cast as Visio, so this only works in the Project and
            // Visio tests.
            return host.Application is MSProject._MSProject project ? project.ActiveProject.FullName : ((Visio.IVApplication)host.Application).ActiveDocument.FullName;
        }

        private static string t(string key)
        {
            return dictionary.getTranslation(key);
        }

        private static IEnumerable<string> titles(List<string> dialogs)
        {
            // Only the part before the first '|' is kept; an entry without '|' is returned whole.
            return dialogs.Select(d => d.Split('|')[0]);
        }

        private static Action<Form> click(string button)
        {
            // Returning an Action lets it be passed straight to answering as a handler or applied
            // to a form at once.
            return form => get<Button>(form, button).PerformClick();
        }

    }
}
