/*
 * Checks the SDK client against the NORMETOR server: login, repository lookups, folders, versions
 * and locks, notes, keywords and categories with search, mail import, property groups, error
 * mapping and SQL. Each test gets a fresh NORMETORWebservice logged in with the fixture's
 * credentials, and a uniquely named folder under the root. Content is sent as UTF-8 streams built
 * by Stream and read back with Text. The error test uses UpdateTests.Serve on local ports to
 * return a fixed error body in place of the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.factory;
using Xunit;

namespace NORMETOR.Tests
{
    /// <summary>
    /// The SDK client against the NORMETOR server stand-in. Each test works in a folder of its own.
    /// </summary>
    [Collection("NORMETOR server")]
    public class SdkTests
    {
        private readonly ServerFixture server;
        private readonly NORMETORWebservice ws;
        private readonly Folder folder;

        public SdkTests(ServerFixture server)
        {
            this.server = server;
            ws = NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD);
            // xUnit builds a new instance per test, so each test works in a fresh "test-" folder
            // and never sees other tests' documents.
            folder = ws.folder.createFolder(ws.repository.getRootFolder().uuid, "test-" + Guid.NewGuid());
        }

        private static MemoryStream Stream(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        private static string Text(Stream stream)
        {
            // Text disposes the stream it reads, so each content stream is read only once.
            using (stream)
            {
                return Encoding.UTF8.GetString(new com.quasato.sdk4csharp.util.BeanHelper().ReadToEnd(stream));
            }
        }

        [Fact]
        public void FactoryLogsInOrRefusesAWrongPassword()
        {
            // A wrong password fails when the client is created. A client made with the host alone
            // is created, but fails on its first call.
            Assert.Throws<AuthenticationException>(() => NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, "wrong"));
            Assert.Equal("1", NORMETORWebservicesFactory.newInstance(server.Host, ServerFixture.USER, ServerFixture.PASSWORD).repository.getAppVersion().major);
            Assert.Throws<AuthenticationException>(() => NORMETORWebservicesFactory.newInstance(server.Host).repository.getAppVersion());
        }

        [Fact]
        public void RepositoryFindsRootsPathsAndConfiguration()
        {
            Assert.Equal("/normetor:root", ws.repository.getRootFolder().path);
            Assert.Equal("/normetor:categories", ws.repository.getCategoriesFolder().path);
            Assert.True(ws.repository.hasNode("/normetor:root"));
            Assert.True(ws.hasNode(folder.uuid));
            Assert.False(ws.repository.hasNode("/normetor:root/missing"));
            // hasNode answers false for a missing path, but getNodeUuid throws
            // PathNotFoundException.
            Assert.Throws<PathNotFoundException>(() => ws.repository.getNodeUuid("/normetor:root/missing"));
            Assert.Equal(server.Host, ws.getConfiguration("application.url").value);
        }

        [Fact]
        public void FoldersAreCreatedRenamedAndDeletedWithTheirChildren()
        {
            Folder parent = ws.folder.createFolder(folder.uuid, "parent");
            // createFolder accepts the parent as a uuid or as a path. createMissingFolders makes
            // both a and a/b.
            Folder child = ws.folder.createFolder(parent.path, "child");
            ws.folder.createMissingFolders(folder.path + "/a/b");
            // The prefix is cut to leave child names: for example, folder.path + "/parent" becomes
            // "parent". The expected order lists "a" before "parent".
            Assert.Equal(new[] { "a", "parent" }, ws.folder.getFolderChildren(folder.uuid).Select(f => f.path.Substring(folder.path.Length + 1)));
            Assert.Equal(folder.path + "/renamed", ws.folder.renameFolder(parent.uuid, "renamed").path);
            // After the rename, the child keeps its uuid, and its path follows the new parent
            // name.
            Assert.Equal(folder.path + "/renamed/child", ws.folder.getFolderProperties(child.uuid).path);
            ws.folder.deleteFolder(parent.uuid);
            Assert.False(ws.hasNode(child.uuid));
            // Deleting parent removes its child but leaves the sibling tree a/b.
            Assert.True(ws.hasNode(folder.path + "/a/b"));
        }

        [Fact]
        public void CheckinAfterCheckoutMakesANewVersion()
        {
            Document created = ws.document.createDocument(folder.uuid, "report.pdf", Stream("first"));
            Document listed = ws.document.getDocumentChildren(folder.uuid).Single();
            Assert.Equal(created.uuid, listed.uuid);
            Assert.Equal("application/pdf", listed.mimeType);
            // A check-in without a prior checkout is refused with LockException.
            Assert.Throws<LockException>(() => ws.document.checkin(created.uuid, Stream("second"), "no checkout"));
            ws.checkout(created.path);
            Assert.True(ws.getDocumentProperties(created.uuid).checkedOut);
            // The check-in after checkout makes version 1.1. Version 1.0 still returns the first
            // content, while the current content is the second.
            Assert.Equal("1.1", ws.checkin(created.path, "signed", Stream("second")).name);
            Assert.Equal("first", Text(ws.getContentByVersion(created.path, "1.0")));
            Assert.Equal("second", Text(ws.getContent(created.path)));
            Assert.Equal(2, ws.getVersionHistory(created.path).Count);
            Assert.False(ws.getDocumentProperties(created.uuid).checkedOut);
        }

        [Fact]
        public void LockDocumentLocksUntilCheckin()
        {
            string path = folder.path + "/page.tif";
            ws.createDocumentSimple(path, Stream("page"));
            Assert.False(ws.isLocked(path));
            ws.lockDocument(path);
            Assert.True(ws.isLocked(path));
            // A locked document cannot be checked out, but the check-in below releases the lock.
            Assert.Throws<LockException>(() => ws.checkout(path));
            ws.checkin(path, string.Empty, Stream("page 2"));
            Assert.False(ws.isLocked(path));
        }

        [Fact]
        public void NotesAreAddedSetAndDeleted()
        {
            string uuid = ws.createDocumentSimple(folder.path + "/notes.txt", Stream("n")).uuid;
            ws.addNote(uuid, "first");
            Note note = ws.getDocumentProperties(uuid).notes.Single();
            // The note's author is the logged-in user.
            Assert.Equal(ServerFixture.USER, note.author);
            ws.setNote(note.path, "changed");
            Assert.Equal("changed", ws.getDocumentProperties(uuid).notes.Single().text);
            ws.deleteNote(note.path);
            Assert.Empty(ws.getDocumentProperties(uuid).notes);
        }

        [Fact]
        public void KeywordsAndCategoriesShowInPropertiesAndSearch()
        {
            string uuid = ws.createDocumentSimple(folder.path + "/tagged.docx", Stream("t")).uuid;
            Folder category = ws.createFolderSimple("/normetor:categories/" + Guid.NewGuid());
            ws.addKeyword(uuid, "invoice");
            ws.addCategory(uuid, category.path);
            // Keywords and categories both show up in the document's properties.
            Document document = ws.getDocumentProperties(uuid);
            Assert.Equal(new[] { "invoice" }, document.keywords);
            Assert.Equal(category.uuid, document.categories.Single().uuid);
            // Searching by the category's uuid must find exactly this document, and must find
            // nothing once the category is removed.
            QueryResult found = ws.search.find(new QueryParams { domain = 1L, categories = new List<string> { category.uuid } }, null).Single();
            Assert.Equal(uuid, Assert.IsType<Document>(found.node).uuid);
            ws.removeKeyword(uuid, "invoice");
            ws.removeCategory(uuid, category.uuid);
            document = ws.getDocumentProperties(uuid);
            Assert.Empty(document.keywords);
            Assert.Empty(document.categories);
            Assert.Empty(ws.search.find(new QueryParams { domain = 1L, categories = new List<string> { category.uuid } }, null));
        }

        [Fact]
        public void ImportedMailsKeepTheirHeaders()
        {
            string eml = "From: Ana <ana@example.com>\r\nSubject: =?utf-8?Q?Or=C3=A7amento?= 2026\r\nDate: Tue, 3 Mar 2026 10:20:30 +0000\r\n\r\nBody\r\n";
            Mail mail = ws.mail.importEml(folder.uuid, string.Empty, Stream(eml));
            Assert.Equal("Orçamento 2026", mail.subject);
            Assert.Equal("Ana <ana@example.com>", mail.from);
            // The Date header is compared in UTC, so the test does not depend on the machine's
            // time zone.
            Assert.Equal(new DateTime(2026, 3, 3, 10, 20, 30, DateTimeKind.Utc), mail.receivedDate.Value.ToUniversalTime());
            MemoryStream msg = new MemoryStream();
            // MsgKit converts the same mail to MSG, so both import paths are checked against the
            // same decoded subject.
            MsgKit.Converter.ConvertEmlToMsg(Stream(eml), msg);
            Assert.Equal("Orçamento 2026", ws.importMsg(folder.path, "Minutes", new MemoryStream(msg.ToArray())).subject);
            Assert.Equal(2, ws.mail.getMailChildren(folder.uuid).Count);
        }

        [Fact]
        public void PropertyGroupsStoreValidatedValues()
        {
            string path = ws.createDocumentSimple(folder.path + "/contract.pdf", Stream("c")).path;
            // The currency is passed as a JSON array string and comes back as the selected option
            // of the field.
            var values = new Dictionary<string, string> { { "normetor:invoice.number", "42" }, { "normetor:invoice.currency", "[\"USD\"]" } };
            ws.propertyGroup.addPropertyGroup(path, "normetor:invoice", values);
            Assert.Equal("Invoice", ws.getGroups(path).Single().label);
            ws.propertyGroup.removePropertyGroup(path, "normetor:invoice");
            Assert.Empty(ws.getGroups(path));

            // setPropertyGroupPropertiesSimple is applied to a document whose group was just
            // removed, and the values are read back from it.
            ws.setPropertyGroupPropertiesSimple(path, "normetor:invoice", values);
            var fields = ws.getPropertyGroupProperties(path, "normetor:invoice");
            Assert.Equal("42", fields.Single(f => f.name == "normetor:invoice.number").value);
            Assert.Equal("USD", fields.Single(f => f.name == "normetor:invoice.currency").options.Single(o => o.selected).value);

            values["normetor:invoice.number"] = "4x";
            // A non-digit number is refused.
            // CaptureMessageException.getValidationFormExceptionMessage extracts the field's
            // validation text from the error message.
            var refused = Assert.Throws<UnknownException>(() => ws.propertyGroup.addPropertyGroup(path, "normetor:invoice", values));
            Assert.Equal("Number: digits only", CaptureMessageException.getValidationFormExceptionMessage(refused.Message));
        }

        [Fact]
        public void ServerErrorsKeepTheirTypeAndMessage()
        {
            // The client maps the error body's simpleName to an exception type and keeps its
            // message.
            const string error = "{\"simpleName\":\"AccessDeniedException\",\"message\":\"not yours\"}";
            Exception thrown = null;
            // A 500 response carrying AccessDeniedException must surface as that type.
            UpdateTests.Serve(18401, System.Net.HttpStatusCode.InternalServerError, () => thrown = Xunit.Record.Exception(() => new com.quasato.sdk4csharp.impl.ActivityImpl("http://127.0.0.1:18401/").getActivityActions()), error);
            Assert.IsType<AccessDeniedException>(thrown);
            string file = Path.GetTempFileName();
            using (var content = new FileStream(file, FileMode.Open))
            {
                // A 400 response from the conversion call, with simpleName changed to
                // ConversionException, must surface as ConversionException with the original
                // message.
                UpdateTests.Serve(18402, System.Net.HttpStatusCode.BadRequest, () => thrown = Xunit.Record.Exception(() => new com.quasato.sdk4csharp.impl.ConversionImpl("http://127.0.0.1:18402/").doc2pdf(content, "a.doc")), error.Replace("AccessDenied", "Conversion"));
            }
            File.Delete(file);
            Assert.IsType<ConversionException>(thrown);
            Assert.Contains("not yours", thrown.Message);
        }

        [Fact]
        public void SqlQueriesRunOnTheServerDatabase()
        {
            string uuid = Guid.NewGuid().ToString();
            // A fresh uuid per run ensures the SELECT finds only the row inserted here.
            ws.executeSqlQuery(Stream("INSERT INTO NORMETOR_ATTACHMENT_LOG(ATL_UUID, ATL_TO, ATL_SENDER, ATL_SEND_DATE, ATL_DOWNLOAD_DATE, ATL_IP) VALUES('" + uuid + "', 'to@example.com', 'me@example.com', '2026-03-03', NULL, '127.0.0.1');"));
            var rows = ws.executeSqlQuery(Stream("SELECT ATL_TO FROM NORMETOR_ATTACHMENT_LOG WHERE ATL_UUID = '" + uuid + "'")).rows;
            Assert.Equal("to@example.com", rows.Single().Single());
            // A query against a table that does not exist raises DatabaseException.
            Assert.Throws<DatabaseException>(() => ws.executeSqlQuery(Stream("SELECT * FROM MISSING_TABLE")));
        }
    }
}
