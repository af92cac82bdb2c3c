/*
 * Drives the hot-folder client end to end: each test gets a unique local folder and a unique
 * server folder, saves them as a pair through the folder settings window, then drops files, clicks
 * handlers or restarts MainForm and checks the server's content, the saved JSON settings or the
 * log. The constructor and Dispose change static program state (the webservice, the main window,
 * the settings), so the tests depend on xunit running them one at a time within the shared
 * collection. Private handlers and controls are reached by reflection through Field and Click, so
 * a renamed member fails only at run time. Waits are bounded polls in 50 ms steps rather than
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.quasato.bean;
using com.quasato.gui.form;
using com.quasato.helpers;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;
using Newtonsoft.Json;
using TorlaRia;
using TorlaRia.Properties;
using Xunit;

namespace NORMETOR.Tests
{
    /// <summary>
    /// TorlaRia's hot-folder jobs through its own code against the server stand-in. Each test pairs
    /// a fresh local folder with a fresh server folder through SyncFoldersForm (Replace checked, so
    /// no upload asks the user) and saves it, which restarts the main window's monitors. The
    /// Documents folder (where TorlaRia keeps its configuration) is a temporary one.
    /// </summary>
    [Collection("NORMETOR server")]
    public class HotFolderTests : IDisposable, IClassFixture<DocumentsFolderFixture>
    {
        private readonly ServerFixture server;
        private readonly NORMETORWebservice ws;
        /// <summary>
        /// xunit builds a new instance per test, so every test gets its own GUID-named folder;
        /// saving the pair in SavePairs creates it, and Dispose's recursive delete relies on that.
        /// </summary>
        private readonly string local = Path.Combine(Path.GetTempPath(), "torlaria-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Unique per test as well; the constructor creates it on the server.
        /// </summary>
        private readonly string fldPath = "/normetor:root/hot-" + Guid.NewGuid().ToString("N");
        private readonly string fldUuid;
        /// <summary>
        /// Inside the temporary Documents folder, so only this run's log lines are searched.
        /// </summary>
        private readonly string log;

        public HotFolderTests(ServerFixture server, DocumentsFolderFixture documents)
        {
            this.server = server;
            log = Path.Combine(documents.Documents, "QuasaTo", "QuasaTo.log");
            // Keeps Logger from opening message boxes that would wait for a click no test gives.
            Logger.Instance.enableMessageBox(false);
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            // The program's forms read this static webservice, so it is set before any form is
            // built.
            Program.normetorWebservice = ws;
            // What Main reads when no app.properties sets a folder; the test host's BaseDirectory
            // lacks the trailing separator the program's dictionaryPath relies on.
            Program.property_normetor_folder_path = string.Empty;
            Program.dictionaryPath = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            ws.folder.createMissingFolders(fldPath);
            fldUuid = ws.repository.getNodeUuid(fldPath);
            // Starts from no pairs, so the pair saved at the end of the constructor is the only
            // one, as the Single calls expect.
            Settings.Default.FolderSettings = "[]";
            Settings.Default.Save();
            // Built once for the whole run; tests that dispose or replace it assign a new one
            // before they return.
            if (Program.mainForm == null)
            {
                Program.mainForm = new MainForm(true, true, string.Empty, string.Empty, Program.dictionary);
            }

            // Saving restarts the main window's monitors, so the folder is watched from here on.
            SavePairs(local);
        }

        public void Dispose()
        {
            Settings.Default.FolderSettings = "[]";
            Settings.Default.Save();
            // Rebuilds the monitors with no pairs before the folder goes, so nothing still watches
            // it when it is deleted.
            Program.refreshMonitor();
            Directory.Delete(local, true);
        }

        [Fact]
        public void SavedPairIsWatchedAndADroppedFileIsUploadedThenRemoved()
        {
            FolderSync pair = JsonConvert.DeserializeObject<List<FolderSync>>(Settings.Default.FolderSettings).Single();
            Assert.Equal(new[] { local, fldPath, fldUuid }, new[] { pair.localPath, pair.fldPath, pair.fldUuid });
            Assert.True(Settings.Default.Replace);

            Drop("report.txt", "first report");
            // Drop returns only once the file has left the folder, so the upload has already
            // happened.
            Assert.Equal("first report", Content(fldPath + "/report.txt"));
        }

        [Fact]
        public void ServerConfigurationIsSavedAndTheClientReloaded()
        {
            ConfigBean bean = new ConfigBean { Host = server.Host, User = ServerFixture.USER, Password = ServerFixture.PASSWORD, Version = 7, TorlaRiaLanguage = "enGB" };
            // Accepting a configuration builds a new webservice and logs it in, as the next two
            // assertions check, and applies the chosen language.
            Program.mainForm.configurationButtonAccepted(bean);
            Assert.Equal(server.Host, Program.getActualConfigBean().Host);
            Assert.NotSame(ws, Program.normetorWebservice);
            Assert.NotNull(Program.normetorWebservice.auth.getSessionId());
            Assert.Equal("Server configuration", Program.dictionary.getTranslation("mainmenu.configuration"));
        }

        [Fact]
        public void FolderSettingsWindowEditsAndDeletesASavedPair()
        {
            string moved = local + "-moved";
            SyncFoldersForm form = new SyncFoldersForm(ws, Program.dictionary);
            form.Show();
            Assert.True(Field<CheckBox>(form, "checkBoxReplace").Checked);
            // Column 3 of row 0 loads the pair into the edit fields; column 4 further down deletes
            // it.
            Click(form, "dataGridViewFolders_CellClick", new DataGridViewCellEventArgs(3, 0));
            Field<TextBox>(form, "textBoxLocalFolder").Text = moved;
            Click(form, "buttonUpdate_Click");
            Click(form, "buttonSave_Click");
            Assert.Equal(moved, JsonConvert.DeserializeObject<List<FolderSync>>(Settings.Default.FolderSettings).Single().localPath);
            // The save creates the new local folder; it is empty, so the plain delete at the end
            // succeeds.
            Assert.True(Directory.Exists(moved));

            Click(form, "dataGridViewFolders_CellClick", new DataGridViewCellEventArgs(4, 0));
            Click(form, "buttonSave_Click");
            Assert.Equal("[]", Settings.Default.FolderSettings);
            form.Dispose();
            Directory.Delete(moved);
        }

        [Fact]
        public void FolderSettingsWindowEditsAndDeletesOnlyTheClickedOfTwoPairsWithOneServerFolder()
        {
            string second = local + "-2", moved = local + "-moved";
            // After the edit below, the saved list reads moved, local, so second was saved ahead
            // of local, the reverse of the sorted grid; the right pair changes only if the clicked
            // row is matched to its own pair rather than to the list position.
            SavePairs(second, local);
            SyncFoldersForm form = new SyncFoldersForm(ws, Program.dictionary);
            form.Show();
            // Sorted by local folder, as a header click does, the rows show local, second: not the
            // order of the saved list.
            DataGridView grid = Field<DataGridView>(form, "dataGridViewFolders");
            grid.Sort(grid.Columns["ColumnLocalFolder"], ListSortDirection.Ascending);
            // Ascending, ".../torlaria-x" sorts before ".../torlaria-x-2", so row 1 is second.
            Click(form, "dataGridViewFolders_CellClick", new DataGridViewCellEventArgs(3, 1));
            Field<TextBox>(form, "textBoxLocalFolder").Text = moved;
            Click(form, "buttonUpdate_Click");
            Click(form, "buttonSave_Click");
            Assert.Equal(new[] { moved, local }, JsonConvert.DeserializeObject<List<FolderSync>>(Settings.Default.FolderSettings).Select(pair => pair.localPath));

            // Sorted again before the delete; "moved" still sorts after local because it extends
            // the same prefix.
            grid.Sort(grid.Columns["ColumnLocalFolder"], ListSortDirection.Ascending);
            Click(form, "dataGridViewFolders_CellClick", new DataGridViewCellEventArgs(4, 1));
            Click(form, "buttonSave_Click");
            Assert.Equal(local, JsonConvert.DeserializeObject<List<FolderSync>>(Settings.Default.FolderSettings).Single().localPath);
            form.Dispose();
            // Recursive, since these folders may hold whatever the monitors left.
            Directory.Delete(second, true);
            Directory.Delete(moved, true);
        }

        [Fact]
        public void FilesAlreadyThereAreUploadedAtStart()
        {
            // Written while the program is not running, then the program starts again.
            Program.mainForm.stopMonitor();
            // Monitors stopped and the window gone, so nothing sees the file arrive.
            Program.mainForm.Dispose();
            File.WriteAllText(Path.Combine(local, "waiting.txt"), "waiting");
            // The assertions follow the constructor with no wait, so a file already in a watched
            // folder is uploaded and removed before it returns.
            Program.mainForm = new MainForm(true, false, string.Empty, string.Empty, Program.dictionary);
            Assert.False(File.Exists(Path.Combine(local, "waiting.txt")));
            Assert.Equal("waiting", Content(fldPath + "/waiting.txt"));
        }

        [Fact]
        public void EmlArrivesAsMailWithItsSubject()
        {
            Drop("note.eml", "From: ann@example.org\r\nSubject: Quarterly figures\r\n\r\nSee attached.\r\n");
            // An .eml becomes a mail child of the folder; the next assertion shows no document is
            // made as well.
            Mail mail = ws.mail.getMailChildren(fldUuid).Single();
            Assert.Equal("Quarterly figures", mail.subject);
            Assert.Empty(ws.document.getDocumentChildren(fldUuid));
        }

        [Fact]
        public void WithReplaceOnASecondFileOfTheSameNameBecomesVersion2()
        {
            Drop("plan.txt", "draft");
            // The first Drop waited for its upload, so the two arrive one after the other and the
            // second becomes a new version.
            Drop("plan.txt", "final");
            string docId = ws.repository.getNodeUuid(fldPath + "/plan.txt");
            Assert.Equal(2, ws.getVersionHistory(docId).Count);
            // Content accepts a UUID as well as a path.
            Assert.Equal("final", Content(docId));
        }

        [Fact]
        public void AFileTheServerRefusesStaysInTheFolder()
        {
            Drop("plan.txt", "draft");
            // Someone has the document checked out, so its new version is refused.
            ws.document.checkout(ws.repository.getNodeUuid(fldPath + "/plan.txt"));
            string file = Path.Combine(local, "plan.txt");
            // Written beside the folder and moved in, like Drop, but not waited on, since the file
            // is expected to stay.
            File.WriteAllText(local + "-plan.txt", "final");
            File.Move(local + "-plan.txt", file);
            // A fixed wait; polling for removal would end only by timing out.
            Thread.Sleep(1500);
            Assert.Equal("final", File.ReadAllText(file));
            Assert.Equal("draft", Content(fldPath + "/plan.txt"));
        }

        [Fact]
        public void AFileRemovedWhileItsWriterHoldsItIsNoLongerWaitedFor()
        {
            string file = Path.Combine(local, "scratch.txt");
            // Searches start after the log's current end, so earlier tests' "Locked" lines are not
            // counted.
            int start = Log().Length;
            // FileShare.Delete lets the file be deleted while this stream still holds it open.
            using (new FileStream(file, FileMode.CreateNew, FileAccess.Write, FileShare.Delete))
            {
                // Until the watcher logs that it waits for this writer.
                for (int i = 0; i < 100 && Log().IndexOf("Locked", start) < 0; i++)
                {
                    Thread.Sleep(50);
                }
                File.Delete(file);
            }
            // Lets the deletion settle, then only lines written in the next 500 ms are checked: no
            // further "Locked" means the watcher stopped waiting for the file.
            Thread.Sleep(500);
            start = Log().Length;
            Thread.Sleep(500);
            Assert.Equal(-1, Log().IndexOf("Locked", start));
        }

        [Fact]
        public void DeletedServerFolderIsRecreatedAndTheFileLandsInIt()
        {
            // With its server folder gone, the upload must recreate it for the content lookup to
            // succeed.
            ws.folder.deleteFolder(fldUuid);
            Drop("late.txt", "late");
            Assert.Equal("late", Content(fldPath + "/late.txt"));
        }

        [Fact]
        public void ShutdownAfterFolderSettingsEndsTheProgramStopsEveryMonitorAndLogsOut()
        {
            string second = local + "-2";
            // Two pairs now saved, so the new window watches both.
            SavePairs(local, second);
            // Stops the shared window's monitors so only the window built below watches the
            // folders.
            Program.mainForm.stopMonitor();
            MainForm closed = null;
            // The program's loop, as Main runs it, watching both saved pairs.
            Thread program = new Thread(() =>
            {
                closed = new MainForm(true, false, string.Empty, string.Empty, Program.dictionary);
                Application.Run(closed);
            });
            // WinForms needs an STA thread; a background thread cannot keep the test process alive
            // if the loop hangs.
            program.SetApartmentState(ApartmentState.STA);
            program.IsBackground = true;
            program.Start();
            // BeginInvoke needs the window handle, so wait until it exists.
            while (closed == null || !closed.IsHandleCreated)
            {
                Thread.Sleep(50);
            }

            // Folder settings from the tray menu, closed with Cancel, then Shutdown once the dialog has returned.
            SyncFoldersForm settings = Field<SyncFoldersForm>(closed, "syncFoldersForm");
            // Both clicks are queued in one call: the settings window opens as a dialog, so the
            // shutdown click runs only after the dialog returns.
            closed.BeginInvoke((Action)(() =>
            {
                Click(closed, "folderSettingsMenuItem_Click");
                Click(closed, "shutdownMenuItem_Click_1");
            }));
            // Visible is read on the UI thread, which keeps pumping messages inside the dialog's
            // own loop.
            while (!(bool)closed.Invoke((Func<bool>)(() => settings.Visible)))
            {
                Thread.Sleep(50);
            }
            // Cancel closes the dialog, letting the queued shutdown run.
            closed.Invoke((Action)(() => Click(settings, "buttonCancel_Click")));
            // Bounded at 10 s so a program that keeps running fails the test instead of hanging
            // it.
            Assert.True(program.Join(10000), "the program kept running");
            // Restores a main window for later tests and for Dispose.
            Program.mainForm = new MainForm(true, true, string.Empty, string.Empty, Program.dictionary);

            // Read from the closed window after its loop ended: both monitors still listed, none
            // raising events.
            List<IOMonitorHelper> monitors = Field<List<IOMonitorHelper>>(closed, "iomhList");
            Assert.Equal(2, monitors.Count);
            Assert.All(monitors, monitor => Assert.False(Field<FileSystemWatcher>(monitor, "fsw").EnableRaisingEvents));
            Assert.Null(ws.auth.getSessionId());
            Directory.Delete(second, true);
        }

        [Fact]
        public void UsageReportGoesToTheUpdateHostThatAppPropertiesNames()
        {
            string appPath = local + "-app";
            Directory.CreateDirectory(appPath);
            // The port matches the one served below.
            File.WriteAllText(Path.Combine(appPath, "app.properties"), "normetor.update.host=http://127.0.0.1:18420/\n");
            Program.appPath = appPath;
            // The returned text is the request as received, begun by its request line, as the
            // assertions read it.
            string posted = UpdateTests.Serve(18420, HttpStatusCode.OK, () => Program.NORMETORUpdate());
            // Cleared at once so other tests don't read this app.properties.
            Program.appPath = null;
            Assert.StartsWith("POST /module ", posted);
            Assert.Contains("mod_name=hot-folder", posted);
            Directory.Delete(appPath, true);
        }

        /// <summary>
        /// Pairs each local folder with the server folder in the folder settings window and saves.
        /// </summary>
        private void SavePairs(params string[] localFolders)
        {
            SyncFoldersForm form = new SyncFoldersForm(ws, Program.dictionary);
            foreach (string localFolder in localFolders)
            {
                // Selects the server folder as the folder tree dialog would.
                form.treeButtonAccepted(fldPath, fldUuid);
                Field<TextBox>(form, "textBoxLocalFolder").Text = localFolder;
                Click(form, "buttonAdd_Click");
            }
            // With Replace checked, uploads never ask the user.
            Field<CheckBox>(form, "checkBoxReplace").Checked = true;
            Click(form, "buttonSave_Click");
        }

        /// <summary>
        /// Moves a file into the watched folder, as a drop does, and waits until TorlaRia has uploaded
        /// and removed it. (Written in place, the watcher's in-process lock test could take it while
        /// this process still opens it.)
        /// </summary>
        private void Drop(string name, string text)
        {
            string file = Path.Combine(local, name);
            File.WriteAllText(local + "-" + name, text);
            File.Move(local + "-" + name, file);
            // Up to 200 × 50 ms = 10 s.
            for (int i = 0; i < 200 && File.Exists(file); i++)
            {
                Thread.Sleep(50);
            }
            Assert.False(File.Exists(file), name + " was not taken");
        }

        /// <summary>TorlaRia's log, read beside its writer.</summary>
        private string Log()
        {
            // FileShare.ReadWrite lets the file open while the logger still holds it for writing.
            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        private string Content(string pathOrUuid)
        {
            using (StreamReader reader = new StreamReader(ws.getContent(pathOrUuid)))
            {
                return reader.ReadToEnd();
            }
        }

        private static T Field<T>(object form, string name)
        {
            // GetField returns null for an unknown name, so a renamed field shows up as a
            // NullReferenceException here.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(object form, string handler, EventArgs e = null)
        {
            // Calls the handler with the form as sender and EventArgs.Empty unless cell arguments
            // are given.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, e ?? EventArgs.Empty });
        }
    }
}
