/*
 * Runs PriteVio in this process and signs PDFs end to end. PriteVioFixture writes the
 * configuration, stores a certificate and its key, and starts Main on its own STA thread. Start
 * then waits for Program.mainForm and installs a timer whose ticks call Answer on the window's
 * thread. Tests steer Answer through Answers, OnConfiguration and OnTree, and read what it saw in
 * Asked, which both threads lock. Drop only posts the event, so each test calls Rows, which polls
 * until the rows settle, before checking the server's copies.
 */
extern alias PriteVio;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.util;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;
using CertificateSelectForm = PriteVio::com.quasato.gui.form.CertificateSelectForm;
using MainForm = PriteVio::com.quasato.gui.form.MainForm;
using Program = PriteVio::com.quasato.Program;

namespace NORMETOR.Tests
{
    /// <summary>
    /// PriteVio started through its own Main against the server stand-in, with Documents in a
    /// temporary folder, a configuration file for the stand-in in Portuguese and a self-signed
    /// certificate with its key in mono's CurrentUser\My store. A timer on the window's thread
    /// answers the dialogs: the certificate form picks that certificate, message boxes get the
    /// answer the test gives for their title.
    /// </summary>
    public class PriteVioFixture : IDisposable
    {
        /// <summary>
        /// Subject and issuer of the generated certificate. Answer picks this entry in the
        /// certificate form, and AssertSigned expects it as the signer's CN.
        /// </summary>
        public const string CN = "PriteVio Test Signer";

        public readonly ServerFixture Server = new ServerFixture();
        public readonly DocumentsFolderFixture Documents = new DocumentsFolderFixture();
        /// <summary>
        /// Maps a message box title to the answer it gets; unlisted titles get OK. Entries stay for
        /// later tests of the class, since the fixture is shared.
        /// </summary>
        public readonly Dictionary<string, DialogResult> Answers = new Dictionary<string, DialogResult>();
        /// <summary>
        /// Holds, in order, the titles of answered message boxes and the texts of exceptions from
        /// the timer, and Rows prints them when it gives up. It is locked because the timer adds to
        /// it on the window's thread while tests read it.
        /// </summary>
        public readonly List<string> Asked = new List<string>();
        public Action<ConfigurationForm> OnConfiguration;
        public Action<TreeForm> OnTree;
        public MainForm Form;

        private readonly X509Certificate2 certificate;
        private readonly CspParameters key;
        private readonly Thread thread;

        public PriteVioFixture()
        {
            // Written before Main is started, since PriteVio reads it on start-up. ptBR makes
            // every caption and row prefix Portuguese, which is why the asserts go through
            // Translation.
            ConfigXML config = new ConfigXML();
            config.setHost(Server.Host);
            config.setUser(ServerFixture.USER);
            config.setPassword(ServerFixture.PASSWORD);
            config.setVersion("1");
            config.setLanguage("ptBR");
            config.CreateConfigurationFile();

            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
            X509V3CertificateGenerator builder = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=" + CN);
            // The tick count makes the serial differ from run to run.
            builder.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            builder.SetIssuerDN(name);
            builder.SetSubjectDN(name);
            builder.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            builder.SetNotAfter(DateTime.UtcNow.AddDays(1));
            builder.SetPublicKey(pair.Public);
            Org.BouncyCastle.X509.X509Certificate made = builder.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private));
            // Mono finds a stored certificate's key in the key container named by the hex hash of
            // its to-be-signed part, taken with the hash of its signature algorithm.
            key = new CspParameters { KeyContainerName = BitConverter.ToString(SHA256.Create().ComputeHash(made.GetTbsCertificate())).Replace("-", "") };
            // The private key goes into the container named above. PersistKeyInCsp keeps it there
            // after this object is gone, so signing with the stored certificate finds it. Dispose
            // deletes the same container.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(key);
            rsa.ImportParameters(DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)pair.Private));
            rsa.PersistKeyInCsp = true;
            certificate = new X509Certificate2(made.GetEncoded());
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            store.Close();

            // Main is non-public, so it is found and called by reflection. Its message loop runs
            // on this STA thread, which Windows Forms needs for dialogs and drag and drop. The
            // thread is a background thread, so a loop that never ends cannot keep the test
            // process alive.
            thread = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Start();
        }

        /// <summary>
        /// Waits for the window and starts the answering timer. Kept out of the constructor: mono
        /// runs Program's static initializers, which read the configuration, when it compiles a
        /// method that uses Program.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Start()
        {
            // Polls every 50 ms for up to a minute. The assert fails at once if Main's thread has
            // ended.
            DateTime end = DateTime.Now.AddMinutes(1);
            while (Program.mainForm == null || !Program.mainForm.IsHandleCreated)
            {
                Assert.True(thread.IsAlive && DateTime.Now < end, "PriteVio did not start");
                Thread.Sleep(50);
            }
            Form = Program.mainForm;
            // The timer is created inside Invoke, so it ticks on the window's thread and Answer
            // can touch the forms directly.
            Form.Invoke((Action)(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // An exception in Answer is recorded in Asked instead of leaving the tick, so
                    // the timer keeps running and Rows reports the exception.
                    try
                    {
                        Answer();
                    }
                    catch (Exception ex)
                    {
                        lock (Asked)
                        {
                            Asked.Add(ex.ToString());
                        }
                    }
                };
                timer.Start();
            }));
        }

        /// <summary>
        /// Dialogs that have already been given an answer, so one that is still visible on the next
        /// ticks is not answered twice. Only the window's thread touches it.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        private void Answer()
        {
            // A dialog leaves the set once it is hidden, so a form shown again, like the tree form
            // for each later batch, is answered again.
            answered.RemoveWhere(dialog => !dialog.Visible);
            foreach (Form dialog in new ArrayList(Application.OpenForms))
            {
                if (!dialog.Visible || answered.Contains(dialog))
                {
                    continue;
                }
                ComboBox certificates = dialog is CertificateSelectForm ? (ComboBox)dialog.Controls.Find("certificateBox", true)[0] : null;
                // While the list lacks CN, the dialog falls through every branch and is tried
                // again on a later tick.
                if (certificates != null && certificates.Items.Contains(CN))
                {
                    answered.Add(dialog);
                    certificates.SelectedItem = CN;
                    // Posted, so that this tick ends before the dialogs the click opens.
                    dialog.BeginInvoke((Action)(() => ((Button)dialog.Controls.Find("buttonAccept", true)[0]).PerformClick()));
                }
                else if (dialog is ConfigurationForm && OnConfiguration != null)
                {
                    answered.Add(dialog);
                    // Posted like the click, so the test's handler runs after this tick and may
                    // open further dialogs.
                    dialog.BeginInvoke((Action)(() => OnConfiguration((ConfigurationForm)dialog)));
                }
                else if (dialog is TreeForm && OnTree != null)
                {
                    answered.Add(dialog);
                    dialog.BeginInvoke((Action)(() => OnTree((TreeForm)dialog)));
                }
                else if (dialog.GetType().Name == "MessageBoxForm")
                {
                    answered.Add(dialog);
                    lock (Asked)
                    {
                        Asked.Add(dialog.Text);
                    }
                    DialogResult answer;
                    // For example, with the translation of message.change.path mapped to No, that
                    // box gets No, and any other title gets OK.
                    if (!Answers.TryGetValue(dialog.Text, out answer))
                    {
                        answer = DialogResult.OK;
                    }
                    // Setting DialogResult on a modal form closes it, and ShowDialog returns that
                    // value. It is posted, so this happens after the tick.
                    dialog.BeginInvoke((Action)(() => dialog.DialogResult = answer));
                }
            }
        }

        /// <summary>Runs job on the window's thread.</summary>
        public T OnForm<T>(Func<T> job)
        {
            return (T)Form.Invoke(job);
        }

        public string Translation(string key)
        {
            // Reads PriteVio's own loaded dictionary, so keys resolve in the configured language.
            return Program.dictionary.getTranslation(key);
        }

        /// <summary>Raises the window's DragDrop event for the files, as the desktop does.</summary>
        public void Drop(params string[] files)
        {
            DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            // OnDragDrop is protected on Control; calling it raises the window's DragDrop
            // handlers.
            MethodInfo onDragDrop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
            // Posted, so Drop returns at once while the handler and its dialogs run on the
            // window's thread. Callers then wait in Rows.
            Form.BeginInvoke((Action)(() => onDragDrop.Invoke(Form, new object[] { drop })));
        }

        /// <summary>The window's grid of files.</summary>
        public DataGridView Grid => (DataGridView)Form.Controls.Find("dataGridView", true)[0];

        /// <summary>The file column of the grid once count rows are there and none says adding.</summary>
        public List<string> Rows(int count)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (true)
            {
                List<string> rows = OnForm(() => Grid.Rows.Cast<DataGridViewRow>()
                    .Select(row => (string)row.Cells[0].Value).ToList());
                // Rows are settled only when the count is exact, no row still starts with the
                // adding text, and signManager is idle. For example, the third drop of the first
                // test waits for 6 rows: the 2 earlier ones and 4 from the folder.
                if (rows.Count == count && !rows.Any(row => row.StartsWith(Translation("table.file.adding"))) && !Program.signManager.isBusy())
                {
                    return rows;
                }
                // After a minute, the failure shows the grid and everything Asked holds.
                if (DateTime.Now > end)
                {
                    lock (Asked)
                    {
                        Assert.Fail("Grid: " + string.Join(" | ", rows) + "; asked: " + string.Join(" | ", Asked));
                    }
                }
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            // Closing the window on its own thread lets Main return, and the join waits up to 10 s
            // for it.
            OnForm(() => { Form.Close(); return true; });
            thread.Join(10000);
            // Logger.Instance outlives this window, so its message boxes are switched off for any
            // later tests in the process.
            Logger.Instance.enableMessageBox(false);
            // Removes the certificate, then reopens its key container with persistence off and
            // clears it, which deletes the stored key.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(certificate);
            store.Close();
            new RSACryptoServiceProvider(key) { PersistKeyInCsp = false }.Clear();
            Documents.Dispose();
            Server.Dispose();
        }
    }

    /// <summary>
    /// Tests in this collection never run in parallel with others, since they share one window, the
    /// certificate store and the configuration file.
    /// </summary>
    [CollectionDefinition("PriteVio", DisableParallelization = true)]
    public class PriteVioCollection
    {
    }

    [Collection("PriteVio")]
    public class SignTests : IClassFixture<PriteVioFixture>
    {
        private const string FOLDER = "/normetor:root/Signed";
        private readonly PriteVioFixture fixture;

        /// <summary>
        /// Runs before each test; one PriteVio instance serves the whole class.
        /// </summary>
        public SignTests(PriteVioFixture fixture)
        {
            this.fixture = fixture;
            // Each test counts the rows of its own batches.
            fixture.OnForm(() => { fixture.Grid.Rows.Clear(); return true; });
        }

        [Fact]
        public void DroppedPdfsAreSignedAndUploaded()
        {
            NORMETORWebservice server = NORMETORWebservicesFactory.newInstance(fixture.Server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            server.createFolderSimple(FOLDER);
            string local = Path.Combine(fixture.Documents.Documents, "toSign");
            // a, b and c are real PDFs. b is also uploaded and checked out beforehand, so signing
            // it later must fail.
            string a = Pdf(local, "a.pdf"), b = Pdf(local, "b.pdf"), c = Pdf(local, "c.pdf");
            using (FileStream content = File.OpenRead(b))
            {
                server.createDocumentSimple(FOLDER + "/b.pdf", content);
            }
            server.checkout(FOLDER + "/b.pdf");
            // No to the certificate question keeps the chosen certificate, and No to the path
            // question keeps FOLDER. Yes to the warning accepts a new version of an existing file.
            fixture.Answers[fixture.Translation("message.change.certificate")] = DialogResult.No;
            fixture.Answers[fixture.Translation("message.change.path")] = DialogResult.No;
            fixture.Answers[fixture.Translation("message.warning.title")] = DialogResult.Yes;
            Program.signManager.setDstPath(FOLDER);

            // First drop: the certificate is chosen in the certificate form, the folder is kept.
            fixture.Drop(a);
            Assert.Equal(new[] { fixture.Translation("table.file.added") + " " + FOLDER + "/a.pdf" }, fixture.Rows(1));
            Assert.Equal(PriteVioFixture.CN, Program.signManager.getCertificateName());
            AssertSigned(server.getContent(FOLDER + "/a.pdf"));

            // Again, with the new version accepted.
            fixture.Drop(a);
            Assert.Equal(fixture.Translation("table.file.updated") + " " + FOLDER + "/a.pdf", fixture.Rows(2)[1]);
            Assert.Equal(2, server.getVersionHistory(FOLDER + "/a.pdf").Count);
            AssertSigned(server.getContent(FOLDER + "/a.pdf"));

            // b.pdf is checked out by someone else and d.pdf is damaged: their rows say error and
            // c.pdf is still added.
            File.WriteAllText(Path.Combine(local, "d.pdf"), "not a PDF");
            fixture.Drop(local);
            // Rows arrive in no fixed order, so the four new rows after the first two are sorted
            // by their last five characters, which are the file name: ".../c.pdf" gives "c.pdf".
            List<string> rows = fixture.Rows(6).Skip(2).OrderBy(row => row.Substring(row.Length - 5)).ToList();
            Assert.Equal(fixture.Translation("table.file.updated") + " " + FOLDER + "/a.pdf", rows[0]);
            Assert.Equal(fixture.Translation("table.file.error") + " " + FOLDER + "/b.pdf", rows[1]);
            Assert.Equal(fixture.Translation("table.file.added") + " " + FOLDER + "/c.pdf", rows[2]);
            Assert.Equal(fixture.Translation("table.file.error") + " " + FOLDER + "/d.pdf", rows[3]);
            Assert.Single(server.getVersionHistory(FOLDER + "/b.pdf"));
            AssertSigned(server.getContent(FOLDER + "/c.pdf"));
        }

        [Fact]
        public void LaterBatchesThroughTheFolderPickerAreSignedAndLeaveTheWindowEnabled()
        {
            NORMETORWebservice server = NORMETORWebservicesFactory.newInstance(fixture.Server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            string folder = FOLDER + "-picked";
            server.createFolderSimple(folder);
            string local = Path.Combine(fixture.Documents.Documents, "toSignLater");
            fixture.Answers[fixture.Translation("message.change.certificate")] = DialogResult.No;
            fixture.Answers[fixture.Translation("message.change.path")] = DialogResult.Yes;
            // Stays set in the shared fixture. It picks the folder's node, Signed-picked, under
            // the root node and confirms with buttonSign.
            fixture.OnTree = tree =>
            {
                Dialogs.clickNode(tree, Dialogs.get<TreeView>(tree, "tree").Nodes[0].Nodes["Signed-picked"]);
                Dialogs.get<Button>(tree, "buttonSign").PerformClick();
            };
            int rows = 0;

            // Each batch asks for the folder in the same tree window, shown again.
            foreach (string[] batch in new[] { new[] { "d.pdf", "e.pdf" }, new[] { "f.pdf", "g.pdf" } })
            {
                fixture.Drop(batch.Select(name => Pdf(local, name)).ToArray());
                rows += batch.Length;
                // The last batch.Length rows must belong to this batch; after the second batch
                // there are 4 rows and 2 are skipped.
                Assert.Equal(batch.Select(name => fixture.Translation("table.file.added") + " " + folder + "/" + name), fixture.Rows(rows).Skip(rows - batch.Length));
                foreach (string name in batch)
                {
                    AssertSigned(server.getContent(folder + "/" + name));
                }
            }
            Assert.True(fixture.OnForm(() => fixture.Form.Enabled));
        }

        [Fact]
        public void ConfigurationShowsTheConfiguredLanguageAndKeepsIt()
        {
            string shown = null;
            fixture.OnConfiguration = form =>
            {
                shown = (string)((ComboBox)form.Controls.Find("languageComboBox", true)[0]).SelectedValue;
                ((Button)form.Controls.Find("buttonAccept", true)[0]).PerformClick();
            };
            ToolStripMenuItem menu = (ToolStripMenuItem)typeof(MainForm).GetField("mConfigurationMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fixture.Form);
            // Clicked on the window's thread, and OnForm returns when the click handler does. The
            // timer handles the configuration form through OnConfiguration.
            fixture.OnForm(() => { menu.PerformClick(); return true; });
            Assert.Equal("ptBR", shown);
            Assert.Equal("ptBR", new ConfigXML().getLanguage());
            Assert.Equal("Arquivo", fixture.OnForm(() => ((MenuStrip)fixture.Form.Controls.Find("mainMenu", true)[0]).Items[0].Text));
        }

        /// <summary>
        /// Writes a PDF with iTextSharp whose only text is its name. It creates the folder,
        /// overwrites any existing file and returns the full path.
        /// </summary>
        private static string Pdf(string folder, string name)
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name);
            using (FileStream stream = new FileStream(file, FileMode.Create))
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document();
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new iTextSharp.text.Paragraph(name));
                document.Close();
            }
            return file;
        }

        /// <summary>
        /// Disposes content. Fails unless the PDF has exactly one signature that covers the whole
        /// file and verifies, with PriteVio's reason and CN as the signer.
        /// </summary>
        private static void AssertSigned(Stream content)
        {
            MemoryStream pdf = new MemoryStream();
            using (content)
            {
                content.CopyTo(pdf);
            }
            PdfReader reader = new PdfReader(pdf.ToArray());
            AcroFields fields = reader.AcroFields;
            string signature = fields.GetSignatureNames().Single();
            Assert.True(fields.SignatureCoversWholeDocument(signature));
            PdfPkcs7 pkcs7 = fields.VerifySignature(signature);
            Assert.True(pkcs7.Verify());
            Assert.Equal("QuasaTo Digital Signature Client", pkcs7.Reason);
            Assert.Equal(PriteVioFixture.CN, PdfPkcs7.GetSubjectFields(pkcs7.SigningCertificate).GetField("CN"));
            reader.Close();
        }
    }
}
