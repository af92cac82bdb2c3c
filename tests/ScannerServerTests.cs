using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.exception;
using com.quasato.util;
using ObtaLor.Properties;
using Xunit;

namespace NORMETOR.Tests
{
    /// <summary>
    /// ObtaLor's server jobs through its main window against the server stand-in, with Documents
    /// (and so config.xml) in a temporary folder. Each test first configures the server and picks
    /// its own folder through the program's dialogs; message boxes are recorded and answered Yes
    /// (or No to the replace question when replace is false).
    /// </summary>
    [Collection("NORMETOR server")]
    public class ScannerServerTests : IClassFixture<DocumentsFolderFixture>
    {
        private static readonly Type Program = typeof(mainForm).Assembly.GetType("com.quasato.Program");
        private readonly ServerFixture server;
        private readonly NORMETORWebservice ws;
        private readonly Folder folder;
        private readonly List<string> messages = new List<string>();
        private bool addMetadata;
        private bool replace = true;
        private bool metadataAsked;

        public ScannerServerTests(DocumentsFolderFixture documents, ServerFixture server)
        {
            this.server = server;
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            folder = ws.folder.createFolder(ws.repository.getRootFolder().uuid, "scans-" + Guid.NewGuid().ToString("N"));
            // As in the program: the configuration of this Documents folder, the translations
            // beside the executable (here the tests' folder).
            Program.GetField("configXML").SetValue(null, new ConfigXML());
            Program.GetField("dictionaryPath").SetValue(null, AppDomain.CurrentDomain.BaseDirectory);
        }

        [Fact]
        public void UploadCreatesTheDocumentsThenReplacesOrSkipsOne()
        {
            List<string> pdfs = new List<string>();
            try
            {
                ScannerTests.OnMainForm(form =>
                {
                    SetUp(form, true);
                    pdfs = ScannerTests.NewFiles(ScannerTests.Pdfs, () => ScannerTests.Click(form, "toolStripMenuItemScanSeparateToPdf"));
                    messages.Clear();
                    Upload(form, pdfs[0], pdfs[1]);
                    Assert.True(metadataAsked);
                    Upload(form, pdfs[0]);
                    replace = false;
                    Upload(form, pdfs[0]);
                }, answer: Answer);
                string first = Path.GetFileName(pdfs[0]), second = Path.GetFileName(pdfs[1]);
                Assert.Equal(new[] { first, second }, ws.getDocumentChildren(folder.uuid).Select(d => PathUtils.getName(d.path)));
                Assert.Equal(2, ws.getVersionHistory(folder.path + "/" + first).Count);
                Assert.Single(ws.getVersionHistory(folder.path + "/" + second));
                string success = Translation("message.successful.upload");
                string question = string.Format(Translation("message.change.existing.document"), first);
                Assert.Equal(new[] { success, question, success, question }, messages);
            }
            finally
            {
                pdfs.ForEach(File.Delete);
            }
        }

        [Fact]
        public void UploadIntoAFolderNoLongerThereReportsItWithoutSuccess()
        {
            string pdf = ScannerTests.Pdf("gone-1.png");
            try
            {
                ScannerTests.OnMainForm(form =>
                {
                    SetUp(form, false);
                    Upload(form, pdf);
                    ws.folder.deleteFolder(folder.uuid);
                    Upload(form, pdf);
                }, answer: Answer);
                Assert.False(metadataAsked);
                Assert.Equal(new[] { Translation("message.successful.upload"), Translation("message.exists.folder") }, messages);
            }
            finally
            {
                File.Delete(pdf);
            }
        }

        [Fact]
        public void UploadTheServerRefusesShowsItsErrorAloneAndNoMetadata()
        {
            string pdf = ScannerTests.Pdf("refused-1.png");
            ws.folder.createFolder(folder.uuid, Path.GetFileName(pdf));
            // As Program.Main sets it: every logged error is shown.
            Logger.Instance.enableMessageBox(true);
            try
            {
                ScannerTests.OnMainForm(form =>
                {
                    SetUp(form, true);
                    Upload(form, pdf);
                }, answer: Answer);
                Assert.False(metadataAsked);
                string refused = Assert.Throws<PathNotFoundException>(() => ws.isLocked(folder.path + "/" + Path.GetFileName(pdf))).Message;
                Assert.Equal(new[] { string.Format(Translation("message.change.existing.document"), Path.GetFileName(pdf)), refused }, messages);
            }
            finally
            {
                Logger.Instance.enableMessageBox(false);
                File.Delete(pdf);
            }
        }

        [Fact]
        public void DownloadWritesTheSameBytesOverALargerLocalFile()
        {
            string made = ScannerTests.Pdf("download-1.png");
            byte[] content = File.ReadAllBytes(made);
            File.Delete(made);
            string local = Path.Combine(ScannerTests.Pdfs, "downloaded-" + Guid.NewGuid().ToString("N") + ".pdf");
            using (MemoryStream stream = new MemoryStream(content))
            {
                ws.createDocumentSimple(folder.path + "/" + Path.GetFileName(local), stream);
            }
            File.WriteAllBytes(local, new byte[content.Length + 1000]);
            try
            {
                ScannerTests.OnMainForm(form =>
                {
                    SetUp(form, false);
                    ScannerTests.Click(form, "buttonDownload");
                }, answer: Answer);
                Assert.Equal(content, File.ReadAllBytes(local));
                Assert.Equal(new[] { Translation("message.download.completed") + " :" + ScannerTests.Today }, messages);
            }
            finally
            {
                File.Delete(local);
            }
        }

        /// <summary>
        /// Configures the stand-in from the Configuration menu (the window being Program's main
        /// form, as Main makes it), which reloads the translation the window opened without, then
        /// picks the test's folder by a click on the NORMETOR path.
        /// </summary>
        private void SetUp(mainForm form, bool addMetadata)
        {
            this.addMetadata = addMetadata;
            Program.GetField("mainForm").SetValue(null, form);
            ScannerTests.Click(form, "configurationHostMenuItem");
            Assert.Equal("ObtaLor - NORMETOR scanning", form.Text);
            ScannerTests.Click(form, "labelNORMETORPath");
            Assert.Empty(messages);
            Assert.Equal(folder.path, Settings.Default.NORMETORPath);
            Assert.Equal(PathUtils.shortenPath(folder.path, 50), ScannerTests.Get<Label>(form, "labelPath").Text);
        }

        /// <summary>Selects the files (in today's Pdfs folder) in the tree and uploads them.</summary>
        private static void Upload(mainForm form, params string[] files)
        {
            ScannerTests.ClickNode(form, Path.GetFileName(files[0]));
            ScannerTests.Tree(form).SelectedNodes = files.Select(file => ScannerTests.Node(form, Path.GetFileName(file))).ToList();
            ScannerTests.Click(form, "buttonLoadServer");
            ScannerTests.WaitFor(ScannerTests.Get<BackgroundWorker>(form, "backgroundWorker1"));
        }

        /// <summary>
        /// Answers a dialog as a user would: the configuration with the stand-in, the folder tree
        /// with the test's folder, the explorer with that folder's only document, the metadata
        /// choice with Finish; a message box is recorded and answered Yes (No to a Yes/No question
        /// once replace is off); any other dialog (the splash) is closed.
        /// </summary>
        private void Answer(Form dialog)
        {
            if (dialog is ConfigurationForm)
            {
                ScannerTests.Get<TextBox>(dialog, "textBoxHost").Text = server.Host;
                ScannerTests.Get<TextBox>(dialog, "textBoxUserName").Text = ServerFixture.USER;
                ScannerTests.Get<TextBox>(dialog, "textBoxPassword").Text = ServerFixture.PASSWORD;
                ScannerTests.Get<CheckBox>(dialog, "checkBoxAddMetadata").Checked = addMetadata;
                ScannerTests.Get<Button>(dialog, "buttonAccept").PerformClick();
            }
            else if (dialog is TreeForm || dialog is ExplorerForm)
            {
                TreeView tree = ScannerTests.Get<TreeView>(dialog, "tree");
                ScannerTests.ClickNode(tree.Nodes[0].Nodes[PathUtils.getName(folder.path)]);
                if (dialog is TreeForm)
                {
                    ScannerTests.Get<Button>(dialog, "buttonSign").PerformClick();
                }
                else
                {
                    ScannerTests.Get<DataGridView>(dialog, "dataGridView").Rows[0].Selected = true;
                    ScannerTests.Get<Button>(dialog, "bSelect").PerformClick();
                }
            }
            else if (dialog is SelectMetadataForm)
            {
                metadataAsked = true;
                ScannerTests.Get<Button>(dialog, "buttonCancel").PerformClick();
            }
            else if (dialog.GetType().Name == "MessageBoxForm")
            {
                lock (messages)
                {
                    messages.Add(ScannerTests.Get<string>(dialog, "msgbox_text"));
                }
                bool question = ScannerTests.Get<MessageBoxButtons>(dialog, "msgbox_buttons") == MessageBoxButtons.YesNo;
                dialog.DialogResult = question && !replace ? DialogResult.No : DialogResult.Yes;
            }
            else
            {
                dialog.DialogResult = DialogResult.Yes;
            }
        }

        private static string Translation(string key)
        {
            return ((DictionaryHelper)Program.GetField("dictionary").GetValue(null)).getTranslation(key);
        }
    }
}
