/*
 * Exercises the add-in's shared helpers (ConfigXML, DictionaryHelper, DocumentXML, FileUtil,
 * Logger) and the seven shared forms against a throwaway Documents folder. DocumentsFolderFixture
 * redirects the Documents folder in the registry once for the whole class. The CommonTests
 * constructor then wipes its QuasaTo subfolder before each test, so every test starts from an
 * empty store. The checks go through files on disk: one instance writes, and a new instance or a
 * refresh must read the same values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using com.quasato.bean;
using com.quasato.gui.form;
using com.quasato.sdk4csharp;
using com.quasato.util;
using Microsoft.Win32;
using Xunit;

namespace NORMETOR.Tests
{
    /// <summary>
    /// Points the Windows profile's Documents folder (Shell Folders and User Shell Folders,
    /// value Personal, in mono's registry) at a fresh temporary folder, and puts the old values
    /// back afterwards.
    /// </summary>
    public class DocumentsFolderFixture : IDisposable
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER. They are public so a test can open the same key the
        /// fixture redirected and hand it to code that resolves the Documents folder from it.
        /// </summary>
        public const string SHELL_FOLDERS = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
        public const string USER_SHELL_FOLDERS = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";

        /// <summary>
        /// Holds &lt;temp&gt;/normetor-common-&lt;32 hex digits&gt;/Documents. The GUID keeps
        /// concurrent fixture instances apart, and Dispose deletes the parent of this folder.
        /// </summary>
        public string Documents { get; private set; }
        /// <summary>
        /// Maps each of the four key paths to its Personal value from before the fixture ran, or to
        /// null where there was none. Dispose reads null as "delete" and anything else as
        /// "restore".
        /// </summary>
        private readonly Dictionary<string, object> previous = new Dictionary<string, object>();

        public DocumentsFolderFixture()
        {
            Documents = Path.Combine(Path.GetTempPath(), "normetor-common-" + Guid.NewGuid().ToString("N"), "Documents");
            Directory.CreateDirectory(Documents);
            // The code opens the keys with a trailing backslash too, which mono keeps as keys of
            // their own that do not see values set without it.
            foreach (string name in new[] { SHELL_FOLDERS, USER_SHELL_FOLDERS, SHELL_FOLDERS + "\\", USER_SHELL_FOLDERS + "\\" })
            {
                // CreateSubKey opens the key for writing, or creates it when absent, so the
                // fixture also works on a fresh mono registry.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(name))
                {
                    // GetValue yields null for a missing value; it is recorded before SetValue
                    // overwrites it.
                    previous[name] = key.GetValue("Personal");
                    key.SetValue("Personal", Documents);
                }
            }
        }

        /// <summary>
        /// Undoes the constructor, key by key. Only the Personal value is put back; keys the
        /// constructor had to create stay in place.
        /// </summary>
        public void Dispose()
        {
            foreach (KeyValuePair<string, object> pair in previous)
            {
                // CreateSubKey rather than OpenSubKey, so restoring never depends on the key still
                // existing.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(pair.Key))
                {
                    if (pair.Value == null)
                    {
                        // With false, DeleteValue does not throw when the value is already gone.
                        key.DeleteValue("Personal", false);
                    }
                    else
                    {
                        key.SetValue("Personal", pair.Value);
                    }
                }
            }
            // Removes the GUID folder recursively, taking the QuasaTo store and anything the tests
            // wrote with it.
            Directory.Delete(Path.GetDirectoryName(Documents), true);
        }
    }

    /// <summary>
    /// Membership in this collection keeps these tests from running in parallel with the other
    /// classes in it and gives them that collection's shared ServerFixture.
    /// </summary>
    [Collection("NORMETOR server")]
    public class CommonTests : IClassFixture<DocumentsFolderFixture>
    {
        private readonly string quasaTo;
        private readonly ServerFixture server;

        /// <summary>
        /// xUnit builds a new instance for every test, so the deletion below runs before each one.
        /// Each test therefore begins without a QuasaTo folder, and the helpers under test have to
        /// recreate it themselves.
        /// </summary>
        public CommonTests(DocumentsFolderFixture fixture, ServerFixture server)
        {
            this.server = server;
            quasaTo = Path.Combine(fixture.Documents, "QuasaTo");
            if (Directory.Exists(quasaTo))
            {
                Directory.Delete(quasaTo, true);
            }
        }

        [Fact]
        public void ConfigXMLWrittenIsReadBackByANewInstance()
        {
            ConfigXML first = new ConfigXML();
            // With no config.xml present, the defaults must be usable: the version parses to 0 and
            // the strings are empty rather than null.
            Assert.Equal(0, int.Parse(first.getVersion()));
            Assert.Equal(string.Empty, first.getHost());
            Assert.Equal(string.Empty, first.getUser());
            Assert.Equal(string.Empty, first.getPassword());
            Assert.False(first.getAddMetadata());

            // An add-in's first run: the product version "6.4" is never handed back as the version.
            RegistryKey userShellFolders = Registry.CurrentUser.OpenSubKey(DocumentsFolderFixture.USER_SHELL_FOLDERS);
            // Given the redirected User Shell Folders key, the value name to read from it, and a
            // product version.
            ConfigXML addin = new ConfigXML(userShellFolders, "Personal", "6.4");
            // int.Parse throws on "6.4", so this line alone fails the test if the product version
            // is returned as the config version.
            int.Parse(addin.getVersion());
            addin.setHost("http://127.0.0.1:8080/normetor");
            addin.setUser("alice");
            addin.setPassword("secret");
            addin.setVersion("7");
            addin.setLanguage("esES");
            addin.setAddMetadata(true);
            // Writes config.xml under QuasaTo in the redirected Documents folder, as the next
            // assertion checks.
            addin.CreateConfigurationFile();
            Assert.True(File.Exists(Path.Combine(quasaTo, "config.xml")));

            // Both the parameterless constructor and the folder-and-version constructor must find
            // the same file and read back every field, including the version stored as "7".
            foreach (ConfigXML read in new[] { new ConfigXML(), new ConfigXML(quasaTo, "7") })
            {
                Assert.Equal("http://127.0.0.1:8080/normetor", read.getHost());
                Assert.Equal("alice", read.getUser());
                Assert.Equal("secret", read.getPassword());
                // The version is stored as text "7" and compared numerically after parsing.
                Assert.Equal(7, int.Parse(read.getVersion()));
                Assert.Equal("esES", read.getLanguage());
                Assert.True(read.getAddMetadata());
            }

            // ReadConfig picks up what another instance stored meanwhile.
            ConfigXML other = new ConfigXML();
            other.setObtalorLanguage("enGB");
            other.CreateConfigurationFile();
            // first was built before any file existed. ReadConfig must reload from disk, and the
            // user check shows that other kept the earlier values when it wrote its own change.
            first.ReadConfig();
            Assert.Equal("enGB", first.getObtalorLanguage());
            Assert.Equal("alice", first.getUser());
        }

        [Fact]
        public void DictionaryHelperReadsPropertiesFiles()
        {
            // A GUID in the name keeps parallel runs from sharing the file; the finally block
            // deletes it.
            string file = Path.Combine(Path.GetTempPath(), "normetor-dict-" + Guid.NewGuid().ToString("N") + ".properties");
            File.WriteAllText(file,
                "# comment line\n" +
                "! another comment\n" +
                "form.tree.title = Elegir carpeta\n" +
                "form.tree.button.accept=Aceptar\n" +
                "message.error:Error de conexi\\u00f3n\n" +
                "form.long=first \\\n    second\n" +
                "form.accent=Configuraci\u00f3n\n", Encoding.GetEncoding("iso-8859-1"));
            try
            {
                DictionaryHelper dictionary = new DictionaryHelper(file, Encoding.GetEncoding("iso-8859-1"));
                Assert.False(dictionary.isEmpty());
                Assert.Equal("Elegir carpeta", dictionary.getTranslation("form.tree.title"));
                Assert.Equal("Aceptar", dictionary.getTranslation("form.tree.button.accept"));
                Assert.Equal("Error de conexi\u00f3n", dictionary.getTranslation("message.error"));
                // "first \" followed by "    second" joins as "first " + "second": the
                // continuation's leading spaces are dropped and the space before the backslash is
                // kept.
                Assert.Equal("first second", dictionary.getTranslation("form.long"));
                // Correct only when the file is decoded with the same ISO-8859-1 encoding it was
                // written in.
                Assert.Equal("Configuraci\u00f3n", dictionary.getTranslation("form.accent"));
                // An unknown key is returned as is. Forms built on an empty dictionary therefore
                // show their keys, which FormsTests relies on.
                Assert.Equal("form.missing.key", dictionary.getTranslation("form.missing.key"));

                DictionaryHelper empty = new DictionaryHelper();
                Assert.True(empty.isEmpty());
                Assert.Equal("form.tree.title", empty.getTranslation("form.tree.title"));
                // loadDictionary fills an existing instance from a stream in the given encoding,
                // here UTF-8 é.
                empty.loadDictionary(new MemoryStream(Encoding.UTF8.GetBytes("a=\u00e9")), Encoding.UTF8);
                Assert.Equal("\u00e9", empty.getTranslation("a"));

                // Callers fall back to another source when these throw.
                Assert.ThrowsAny<Exception>(() => new DictionaryHelper((Stream)null, Encoding.UTF8));
                Assert.ThrowsAny<Exception>(() => new DictionaryHelper(file + ".missing", Encoding.UTF8));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DocumentXMLRegisterSurvivesAReload()
        {
            DocumentXML register = new DocumentXML();
            // Empty because the constructor deleted QuasaTo before this test.
            Assert.Empty(register.getDocumentList());
            // Each add is persisted at once: reloaded, built afterwards, sees both entries without
            // any explicit save.
            register.add(bean("/normetor:root/a/report.docx", "uuid-1", Path.Combine(quasaTo, "report.docx")));
            register.add(bean("/normetor:root/a/sheet.xlsx", "uuid-2", Path.Combine(quasaTo, "sheet.xlsx")));

            DocumentXML reloaded = new DocumentXML();
            string report = Path.Combine(quasaTo, "report.docx");
            // Lookups go by the local file name, not by the repository path or the uuid.
            Assert.True(reloaded.isQuasaToDocument(report));
            Assert.False(reloaded.isQuasaToDocument(Path.Combine(quasaTo, "other.docx")));
            XMLDocumentBean found = reloaded.getQuasaToDocument(report);
            Assert.Equal("/normetor:root/a/report.docx", found.getPath());
            Assert.Equal(report, found.getLocalFilename());
            Assert.Equal("uuid-1", found.getUUID());
            // An unknown local file gives null, not an exception.
            Assert.Null(reloaded.getQuasaToDocument(Path.Combine(quasaTo, "other.docx")));
            // The most recently added entry is last in the list.
            Assert.Equal("uuid-2", reloaded.getDocumentList()[reloaded.getDocumentList().Count - 1].getUUID());

            // The removal goes through the second instance. register keeps its earlier view until
            // refresh re-reads the file, and a third instance must still see the other entry.
            reloaded.remove(found);
            register.refresh();
            Assert.False(register.isQuasaToDocument(report));
            Assert.True(new DocumentXML().isQuasaToDocument(Path.Combine(quasaTo, "sheet.xlsx")));
        }

        [Fact]
        public void FileUtilListsLanguagesAndAvoidsNameCollisions()
        {
            string dir = Path.Combine(Path.GetTempPath(), "normetor-lang-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The third file has another prefix, so the pattern ObtaLor*.properties must skip
                // it.
                File.WriteAllText(Path.Combine(dir, "ObtaLor-enGB.properties"), "");
                File.WriteAllText(Path.Combine(dir, "ObtaLor-esES.properties"), "");
                File.WriteAllText(Path.Combine(dir, "TorlaRia-frFR.properties"), "");
                Dictionary<string, string> languages = FileUtil.getLanguagesList(dir, "ObtaLor*.properties", "ObtaLor-");
                // The keys are the file names with the prefix and ".properties" removed, in the
                // order enGB, esES.
                Assert.Equal(new[] { "enGB", "esES" }, new List<string>(languages.Keys).ToArray());
                Assert.NotEqual(string.Empty, languages["esES"]);
                // A folder that does not exist yields an empty list instead of throwing.
                Assert.Empty(FileUtil.getLanguagesList(Path.Combine(dir, "none"), "ObtaLor*.properties", "ObtaLor-"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }

            // Only the last segment of the repository path is kept, placed under QuasaTo.
            string first = FileUtil.getFilenameWithoutCollision("/normetor:root/folder/report.docx");
            Assert.Equal(Path.Combine(quasaTo, "report.docx"), first);
            // Writing a file under that name makes the next request collide.
            FileUtil.dumpFile(new byte[] { 1 }, first);
            string second = FileUtil.getFilenameWithoutCollision("report.docx");
            // On collision " (1)" goes before the extension: report.docx becomes report (1).docx.
            // A bare name is accepted as well as a path.
            Assert.Equal(Path.Combine(quasaTo, "report (1).docx"), second);
        }

        [Fact]
        public void LoggerWritesTheErrorLineToItsFile()
        {
            // Logger.Instance is one shared object, so every setting changed here stays in effect
            // for later users. That is why the level is set back to 3 at the end.
            Logger.Instance.changeLogPath(quasaTo);
            Logger.Instance.changeLogName("CommonTests");
            // At level 3 the error below is written. At level 1 the info call must be dropped, as
            // the DoesNotContain check shows.
            Logger.Instance.changeLogLevel(3);
            Logger.Instance.enableMessageBox(false);
            Logger.Instance.error("connection refused", new InvalidOperationException("inner cause"));
            Logger.Instance.changeLogLevel(1);
            Logger.Instance.info("not written at level 1");
            Logger.Instance.changeLogLevel(3);

            string log = File.ReadAllText(Path.Combine(quasaTo, "CommonTests.log"));
            Assert.Contains("[ERROR] connection refused", log);
            Assert.Contains("inner cause", log);
            Assert.DoesNotContain("not written", log);
        }

        [Fact]
        public void TheSevenFormsOpenWithTheirPlaceholderArt()
        {
            // Only the form constructors and load run here, but some of them use the web service,
            // so it points at the shared server.
            NORMETORWebservice webservice = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            DictionaryHelper dictionary = new DictionaryHelper();
            AddMetadataForm addMetadataForm = new AddMetadataForm(dictionary, webservice);
            // Set before the form is shown, which is when it builds its fields for that group.
            addMetadataForm.groupName = "normetor:invoice";
            // Callers fill the tree before they show it.
            TreeForm treeForm = new TreeForm(null, dictionary, webservice);
            treeForm.reload();
            // Every form except the metadata ones gets a null handler, which holds up only because
            // nothing is clicked. The numeric and boolean arguments are the same ones the other
            // tests pass.
            Form[] forms =
            {
                addMetadataForm,
                new AttachmentForm(null, dictionary, new Dictionary<int, string>()),
                new ConfigurationForm(null, dictionary, webservice, new ConfigBean(), new Dictionary<string, string>(), 3),
                new ExplorerForm(null, dictionary, webservice, 1, false, ""),
                new FilterForm(null, dictionary, webservice),
                new SelectMetadataForm(dictionary, webservice),
                treeForm,
            };
            foreach (Form form in forms)
            {
                Assert.NotNull(form.Icon);
                form.Show();
                // Processes pending window messages so Load handlers run and any exception they
                // throw surfaces in this test.
                Application.DoEvents();
                // The type name is the failure message, so a failing form is named.
                Assert.True(form.Visible, form.GetType().Name);
                form.Dispose();
            }
        }

        /// <summary>
        /// Builds a register entry. The name is derived from the last path segment by
        /// PathUtils.getDocumentName, for example report.docx.
        /// </summary>
        private static XMLDocumentBean bean(string path, string uuid, string localFilename)
        {
            XMLDocumentBean document = new XMLDocumentBean();
            document.setPath(path);
            document.setUUID(uuid);
            document.setName(PathUtils.getDocumentName(path));
            document.setType("word");
            document.setLocalFilename(localFilename);
            return document;
        }
    }
}
