/*
 * Drives the Outlook add-in end to end through OfficeHost against a repository reached by
 * NORMETORWebservice. The constructor gives each test a unique folder and writes a configuration
 * with interception value 0. Send tests rewrite the configuration through intercept or
 * clashingMail before Host.Start. Tests build .eml files or new mail items in Documents, press
 * buttons by caption and answer dialogs through the shared Dialogs helpers. They then check server
 * documents, mail folders, the attachment log table and the mail item itself. Tests that force a
 * log failure rename the table and restore it in finally, so later tests see it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AddinExpress.OL;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.util;
using Microsoft.Win32;
using OfficeHost;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using static NORMETOR.Tests.Dialogs;

namespace NORMETOR.Tests
{
    /// <summary>
    /// The Outlook add-in (012) as OfficeHost starts it, against the server stand-in. Its buttons
    /// are pressed by caption; the forms it opens are driven as a user would drive them, modal ones
    /// from a timer.
    /// </summary>
    [Collection("NORMETOR server")]
    public class OutlookAddInTests : IClassFixture<DocumentsFolderFixture>, IDisposable
    {
        /// <summary>
        /// The path is resolved once against the test base directory and passed to every
        /// Host.Start.
        /// </summary>
        private static readonly string ADDIN = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORMETOROutlookAddIn.dll");
        private readonly ServerFixture server;
        private readonly DocumentsFolderFixture documents;
        private readonly NORMETORWebservice ws;
        private readonly Folder folder;
        /// <summary>
        /// Captured when the test instance is built; send tests append it to the folder path to
        /// reach the dated subfolder the add-in stores into.
        /// </summary>
        private readonly string today = DateTime.Now.ToString("yyyy/MM/dd");

        public OutlookAddInTests(ServerFixture server, DocumentsFolderFixture documents)
        {
            this.server = server;
            this.documents = documents;
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            folder = ws.folder.createFolder(ws.repository.getRootFolder().uuid, "outlook-" + Guid.NewGuid().ToString("N"));
            // config() rereads the same registry-located file each time, so the setters below
            // start from the current stored values.
            ConfigXML config = OutlookAddInTests.config();
            config.setHost(server.Host);
            config.setUser(ServerFixture.USER);
            config.setPassword(ServerFixture.PASSWORD);
            // Tests that need interception rewrite this value through intercept before starting
            // the host.
            config.setInterceptAttachment(0);
            config.CreateConfigurationFile();
        }

        /// <summary>The add-in turns on error message boxes and its own log for the whole process.
        /// (Its forms are left alone: on mono, disposing forms here hangs the next test's dialogs.)</summary>
        public void Dispose()
        {
            // No forms are disposed here, only the Logger settings the add-in changed are put
            // back.
            Logger.Instance.enableMessageBox(false);
            Logger.Instance.changeLogPath(null);
            Logger.Instance.changeLogName("QuasaTo");
        }

        [Fact]
        public void ImportsTheSelectedMailsIntoDatedFoldersOfTheChosenFolder()
        {
            // The target sits under the repository's mail root rather than the plain root.
            Folder mails = ws.folder.createFolder(ws.repository.getMailFolder().uuid, "outlook-" + Guid.NewGuid().ToString("N"));
            // The two mails get different dates, so grouping must put them into different dated
            // folders.
            Host host = Host.Start(ADDIN, mail("first.eml", "First mail", new DateTime(2024, 3, 5, 12, 0, 0)));
            host.Open(mail("second.eml", "Second mail", new DateTime(2024, 4, 10, 12, 0, 0)));

            answering(() => host.Click(caption("addins.ribbon.commandBar.import")), dialog =>
            {
                TreeView tree = get<TreeView>(dialog, "tree");
                tree.SelectedNode = tree.Nodes[0].Nodes[PathUtils.getDocumentName(mails.path)];
                // Grouped import stores each mail under year/month/day folders, as the paths in
                // the assertions show.
                get<CheckBox>(dialog, "groupedCheckBox").Checked = true;
                click(dialog, "buttonSign");
            });

            // Each is imported as a .msg, whose sender and date the explorer shows.
            Assert.Equal(new[] { "First mail|Alice <alice@example.com>|" + new DateTime(2024, 3, 5, 12, 0, 0) },
                ws.mail.getMailChildren(mails.path + "/2024/03/05").Select(m => m.subject + "|" + m.from + "|" + m.receivedDate));
            Assert.Equal(new[] { "Second mail" }, ws.mail.getMailChildren(mails.path + "/2024/04/10").Select(m => m.subject));
        }

        [Fact]
        public void ImportsTheChosenAttachmentIntoTheChosenFolderAndThePaneShowsTheTree()
        {
            // The mail carries two attachments so that the test can prove only the ticked one is
            // imported.
            Host host = Host.Start(ADDIN, mail("report.eml", "Report", DateTime.Now, "report.txt", "notes.pdf"));

            answering(() => host.Click(caption("addins.ribbon.commandBar.import.attachment")), dialog =>
            {
                if (dialog is AttachmentForm)
                {
                    DataGridView grid = get<DataGridView>(dialog, "dataGridViewAttachments");
                    // Exactly one row must show notes.pdf; ticking its checkbox cell selects it.
                    grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ColumnAttachment"].Value == "notes.pdf").Cells["ColumnCheckBox"].Value = true;
                    // The button name is used as the form spells it.
                    click(dialog, "buttonAcept");
                }
                else
                {
                    TreeView tree = get<TreeView>(dialog, "tree");
                    tree.SelectedNode = tree.Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)];
                    click(dialog, "buttonSign");
                }
            });

            // Only notes.pdf arrives, so the unticked report.txt was never uploaded.
            Assert.Equal(new[] { "notes.pdf" }, ws.getDocumentChildren(folder.uuid).Select(d => PathUtils.getDocumentName(d.path)));
            // The content comes from the mail helper, which fills each attachment with "content
            // of" and its name.
            Assert.Equal("content of notes.pdf", new StreamReader(ws.getContent(folder.path + "/notes.pdf")).ReadToEnd());

            // The pane beside the mail folders shows the repository with the test folder.
            TreeView pane = get<TreeView>(get<ADXOlFormsCollectionItem>(host.Module, "adxOlFormsCollectionItem1").FormInstances(0), "tree");
            Assert.Contains(PathUtils.getDocumentName(folder.path), pane.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void AttachesTheChosenServerDocumentToTheMailBeingWritten()
        {
            ws.createDocumentSimple(folder.path + "/offer.pdf", text("the offer"));
            Host host = Host.Start(ADDIN, null);
            // The mail is created through the host's Outlook application and shown, so the add-in
            // sees it as the mail being written.
            Outlook.MailItem mail = (Outlook.MailItem)((Outlook._Application)host.Application).CreateItem(Outlook.OlItemType.olMailItem);
            mail.Display();

            host.Click(caption("addins.ribbon.commandBar.add.attachment"));
            ExplorerForm explorer = Application.OpenForms.OfType<ExplorerForm>().Single(f => f.Visible);
            clickNode(explorer, get<TreeView>(explorer, "tree").Nodes[0].Nodes[PathUtils.getDocumentName(folder.path)]);
            DataGridView grid = get<DataGridView>(explorer, "dataGridView");
            grid.ClearSelection();
            // The fresh folder holds only offer.pdf, so the first row is that document.
            grid.Rows[0].Selected = true;
            click(explorer, "bSelect");

            // Outlook's Attachments collection is 1-based, so index 1 is the first attachment.
            Assert.Equal("offer.pdf", mail.Attachments[1].FileName);
            string saved = Path.Combine(documents.Documents, "saved.pdf");
            mail.Attachments[1].SaveAsFile(saved);
            Assert.Equal("the offer", File.ReadAllText(saved));
        }

        [Fact]
        public void ConfiguredToInterceptAlwaysASendStoresTheAttachmentLinksItAndLogsEachRecipient()
        {
            Host host = Host.Start(ADDIN, null);
            answering(() => host.Click(caption("addins.ribbon.commandBar.configure")), dialog =>
            {
                ((TreeHandler)dialog).treeButtonAccepted(folder.path, folder.uuid);
                // Index 2 in the combo is stored as interception value 2, as the check on
                // getInterceptAttachment confirms.
                get<ComboBox>(dialog, "comboBoxInterceptAttachments").SelectedIndex = 2;
                get<CheckBox>(dialog, "checkBoxAttachmentLog").Checked = true;
                click(dialog, "buttonAccept");
            });
            ConfigXML config = OutlookAddInTests.config();
            Assert.Equal(folder.path, config.getAttachment());
            Assert.Equal(2, config.getInterceptAttachment());
            Assert.True(config.getAttachmentLog());

            Outlook.MailItem mail = newMail(host, "contract.txt", "signed");
            // One address appears in both To and CC, and another only in BCC.
            mail.To = "bob@example.com; carol@example.com";
            mail.CC = "bob@example.com";
            mail.BCC = "dave@example.com";
            mail.Send();

            Assert.True(mail.Sent);
            // The attachment is removed from the sent mail and replaced by a link.
            Assert.Equal(0, mail.Attachments.Count);
            Document stored = ws.getDocumentProperties(folder.path + "/" + today + "/contract.txt");
            Assert.Equal("signed", new StreamReader(ws.getContent(stored.uuid)).ReadToEnd());
            // The link is the server host with "?uuid=" and the stored document's uuid, with the
            // file name as text.
            Assert.Contains("<a href=\"" + server.Host + "?uuid=" + stored.uuid + "\">contract.txt</a>", mail.HTMLBody);
            // The log table is shared by all tests, so rows are filtered to this document's uuid.
            List<List<string>> log = ws.executeSqlQuery(text("SELECT ATL_UUID, ATL_TO, ATL_SEND_DATE FROM NORMETOR_ATTACHMENT_LOG")).rows.Where(r => r[0] == stored.uuid).ToList();
            // Three distinct addresses are expected, so the repeated To/CC address is logged once
            // and the BCC address is included.
            Assert.Equal(new[] { "bob@example.com", "carol@example.com", "dave@example.com" }, log.Select(r => r[1]).OrderBy(t => t));
            // Each row's send date must start with today in yyyy-MM-dd form.
            Assert.All(log, r => Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), r[2]));
        }

        [Fact]
        public void CancellingASendWhoseLogFailsKeepsTheMailAndTheDocumentOfThatName()
        {
            Outlook.MailItem mail = clashingMail("contract.txt");
            // The body is kept so the test can show that a cancelled send leaves it untouched.
            string body = mail.HTMLBody;

            // Without the log table the insert fails: its error, then OK/Cancel, answered Cancel.
            ws.executeSqlQuery(text("ALTER TABLE NORMETOR_ATTACHMENT_LOG RENAME TO NORMETOR_ATTACHMENT_LOG_OFF"));
            try
            {
                // A dialog with a Cancel button gets Cancel. Any other dialog, such as the error
                // box, gets its first button.
                answering(mail.Send, dialog => (dialog.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Cancel) ?? dialog.Controls.OfType<Button>().First()).PerformClick());
            }
            finally
            {
                // The table is restored in finally, so a failing send cannot leave it renamed for
                // later tests.
                ws.executeSqlQuery(text("ALTER TABLE NORMETOR_ATTACHMENT_LOG_OFF RENAME TO NORMETOR_ATTACHMENT_LOG"));
            }

            Assert.False(mail.Sent);
            Assert.Equal("contract.txt", mail.Attachments[1].FileName);
            Assert.Equal(body, mail.HTMLBody);
            // Only the document "old" remains in today's folder, unchanged, so the cancelled send
            // neither overwrote it nor added a copy.
            Assert.Equal(new[] { "contract.txt" }, ws.getDocumentChildren(folder.path + "/" + today).Select(d => PathUtils.getDocumentName(d.path)));
            Assert.Equal("old", new StreamReader(ws.getContent(folder.path + "/" + today + "/contract.txt")).ReadToEnd());
        }

        [Fact]
        public void ASendWhoseAttachmentNameIsTakenUploadsANumberedCopyKeepingTheExtension()
        {
            // The name has two dots, so the number must go before the last extension only, giving
            // a.b(1).pdf.
            Outlook.MailItem mail = clashingMail("a.b.pdf");
            mail.Send();

            Assert.True(mail.Sent);
            Document stored = ws.getDocumentProperties(folder.path + "/" + today + "/a.b(1).pdf");
            Assert.Equal("new", new StreamReader(ws.getContent(stored.uuid)).ReadToEnd());
            // The link text names the numbered copy, not the original name.
            Assert.Contains("\">a.b(1).pdf</a>", mail.HTMLBody);
        }

        [Fact]
        public void ASendKeepsAnInlineImageAndStripsTheAttachmentsAfterIt()
        {
            // The log is off here, so only the attachment handling is exercised.
            intercept(false);
            Outlook.MailItem mail = newMail(Host.Start(ADDIN, null), "Logo.png", "image");
            // The image references the first attachment by name through cid, which makes it
            // inline.
            mail.HTMLBody = "<p>Hello</p><img src=\"cid:Logo.png\">";
            attach(mail, "contract.txt", "signed");
            mail.Send();

            Assert.True(mail.Sent);
            // Only the referenced image stays on the mail; contract.txt is stripped and uploaded
            // instead.
            Assert.Equal(new[] { "Logo.png" }, mail.Attachments.Cast<Outlook.Attachment>().Select(a => a.FileName));
            Assert.Equal(new[] { "contract.txt" }, ws.getDocumentChildren(folder.path + "/" + today).Select(d => PathUtils.getDocumentName(d.path)));
        }

        [Fact]
        public void ASendThatFailsRemovesTheDocumentsItUploadedAndKeepsTheMail()
        {
            // A forwarded mail is stored under its subject, which a mail of today already has.
            intercept(false);
            ws.folder.createMissingFolders(folder.path + "/" + today);
            // The imported mail has the subject Minutes, the same subject as the .eml attached
            // below.
            ws.importEml(folder.path + "/" + today, "", text("Subject: Minutes\r\n\r\nSee you.\r\n"));
            Outlook.MailItem mail = newMail(Host.Start(ADDIN, null), "contract.txt", "signed");
            attach(mail, "minutes.eml", "Subject: Minutes\r\n\r\nSee you.\r\n");
            string body = mail.HTMLBody;

            // clickFirstButton answers whatever dialog the failing send raises.
            answering(mail.Send, clickFirstButton);

            Assert.False(mail.Sent);
            // Both attachments remain, so nothing was stripped from the failed mail.
            Assert.Equal(2, mail.Attachments.Count);
            Assert.Equal(body, mail.HTMLBody);
            // contract.txt, uploaded before the clash, must be gone from today's folder.
            Assert.Empty(ws.getDocumentChildren(folder.path + "/" + today));
        }

        [Fact]
        public void CancellingASendAtItsSecondAttachmentRemovesTheFirstOnesDocument()
        {
            // The log is on, so each attachment attempts an insert that fails once the table is
            // renamed.
            intercept(true);
            Outlook.MailItem mail = newMail(Host.Start(ADDIN, null), "contract.txt", "signed");
            attach(mail, "annex.txt", "annex");
            mail.To = "bob@example.com";

            // Without the log table each insert fails: OK goes on after the first, Cancel stops at the second.
            ws.executeSqlQuery(text("ALTER TABLE NORMETOR_ATTACHMENT_LOG RENAME TO NORMETOR_ATTACHMENT_LOG_OFF"));
            // This counts only dialogs that offer Cancel, that is the OK/Cancel prompts.
            int asked = 0;
            try
            {
                answering(mail.Send, dialog =>
                {
                    Button cancel = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Cancel);
                    (cancel != null && ++asked == 2 ? cancel : dialog.Controls.OfType<Button>().First(b => b != cancel)).PerformClick();
                });
            }
            finally
            {
                ws.executeSqlQuery(text("ALTER TABLE NORMETOR_ATTACHMENT_LOG_OFF RENAME TO NORMETOR_ATTACHMENT_LOG"));
            }

            // Exactly two prompts show that the second attachment was reached before cancelling.
            Assert.Equal(2, asked);
            Assert.False(mail.Sent);
            Assert.Equal(2, mail.Attachments.Count);
            // The first attachment's document, already uploaded, is removed after the cancel.
            Assert.Empty(ws.getDocumentChildren(folder.path + "/" + today));
        }

        /// <summary>Configured to intercept every send into the test folder, with or without the attachment log.</summary>
        private void intercept(bool log)
        {
            // Every caller runs this before Host.Start, and the file is rewritten whole on each
            // call.
            ConfigXML config = OutlookAddInTests.config();
            config.setAttachment(folder.path);
            config.setInterceptAttachment(2);
            config.setAttachmentLog(log);
            config.CreateConfigurationFile();
        }

        /// <summary>
        /// Configured to intercept every send into the test folder with the attachment log, a
        /// document "old" named like the attachment in today's folder, and a new mail to bob with
        /// the attachment "new".
        /// </summary>
        private Outlook.MailItem clashingMail(string attachment)
        {
            // The document named like the attachment is created first, so the send always meets a
            // taken name.
            intercept(true);
            ws.folder.createMissingFolders(folder.path + "/" + today);
            ws.createDocumentSimple(folder.path + "/" + today + "/" + attachment, text("old"));
            // The attachment content "new" tells the uploaded copy apart from the existing "old".
            Outlook.MailItem mail = newMail(Host.Start(ADDIN, null), attachment, "new");
            mail.To = "bob@example.com";
            return mail;
        }

        /// <summary>A new mail with a file attached, open in an inspector.</summary>
        private Outlook.MailItem newMail(Host host, string attachment, string content)
        {
            // Subject and plain body are set before Display, so the inspector opens on a complete
            // mail.
            Outlook.MailItem mail = (Outlook.MailItem)((Outlook._Application)host.Application).CreateItem(Outlook.OlItemType.olMailItem);
            mail.Subject = "Contract";
            mail.Body = "Hello";
            attach(mail, attachment, content);
            mail.Display();
            return mail;
        }

        private void attach(Outlook.MailItem mail, string attachment, string content)
        {
            // The file lands in Documents under the attachment's name, overwriting any earlier
            // file of that name.
            string file = Path.Combine(documents.Documents, attachment);
            File.WriteAllText(file, content);
            mail.Attachments.Add(file);
        }

        /// <summary>A received mail as an .eml file, each attachment holding "content of" its name.</summary>
        private string mail(string name, string subject, DateTime received, params string[] attachments)
        {
            StringBuilder eml = new StringBuilder();
            // The date is written in RFC 1123 form, which DateTimeOffset renders in UTC, so the
            // header carries the UTC equivalent of the given local time.
            eml.Append("From: Alice <alice@example.com>\r\nTo: bob@example.com\r\nSubject: " + subject + "\r\nDate: " + new DateTimeOffset(received).ToString("r") + "\r\n");
            // The boundary "b" separates the parts; the first part is always the plain text body.
            eml.Append("MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b\"\r\n\r\n--b\r\nContent-Type: text/plain\r\n\r\nSee attached.\r\n");
            foreach (string attachment in attachments)
            {
                // Each attachment gets its own part, named in Content-Disposition and encoded as
                // base64.
                eml.Append("--b\r\nContent-Type: application/octet-stream\r\nContent-Disposition: attachment; filename=\"" + attachment + "\"\r\nContent-Transfer-Encoding: base64\r\n\r\n");
                eml.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes("content of " + attachment)) + "\r\n");
            }
            // The closing boundary ends the multipart message, even when there are no attachments.
            eml.Append("--b--\r\n");
            string file = Path.Combine(documents.Documents, name);
            File.WriteAllText(file, eml.ToString());
            return file;
        }

        /// <summary>A button's caption as the add-in reads it from the translation beside it.</summary>
        private static string caption(string key)
        {
            // A new helper reads the same translation file with ISO-8859-1 on every call, matching
            // what the add-in reads.
            return new DictionaryHelper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORMETORAddin-enGB.properties"), Encoding.GetEncoding("iso-8859-1")).getTranslation(key);
        }

        private static ConfigXML config()
        {
            // Each call builds a fresh instance that reads the configuration file from the same
            // location.
            return new ConfigXML(Registry.CurrentUser.OpenSubKey(DocumentsFolderFixture.USER_SHELL_FOLDERS), "Personal", "6.4");
        }

        private static Stream text(string content)
        {
            // The stream holds the UTF-8 bytes of the text and is used for document content and
            // SQL statements alike.
            return new MemoryStream(Encoding.UTF8.GetBytes(content));
        }

        private static void click(Form form, string button)
        {
            // PerformClick raises the button's Click as a user's press would.
            get<Button>(form, button).PerformClick();
        }

    }
}
