/*
 * Gives one flat set of REST calls for documents, folders, mails, notes, categories, keywords,
 * property groups and repository tools. Most methods build a request with newRequest from a
 * UriHelper route, an HTTP verb and the base's authorizationToken. They then add the ids as
 * parameters and hand the request, with host, to execute, execute<T> or download. The rest pass
 * straight to the document, folder, mail, propertyGroup or repository sub-objects of the base.
 * Uploads go through addContent, which takes the stream and a file name for it, and
 * refreshConfiguration replaces host and login together.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.conf;
using com.quasato.sdk4csharp.bean.form;
using com.quasato.sdk4csharp.bean.ws;
using com.quasato.sdk4csharp.definition;
using com.quasato.sdk4csharp.impl;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;

namespace com.quasato.sdk4csharp
{
    /// <summary>
    /// The client with the flat calls the programs and add-ins use, besides the sub-objects of
    /// NORMETORWebservices. Ids are uuids or paths.
    /// </summary>
    public class NORMETORWebservice : NORMETORWebservices, BaseDocument, BasePropertyGroup
    {
        /// <summary>
        /// Only hands the host to the base and does not log in; the factory's three-argument
        /// newInstance calls login afterwards, and only when the host is not null or empty.
        /// </summary>
        public NORMETORWebservice(String host) : base(host)
        {
        }

        /// <summary>
        /// Points the client at the host and logs in again as the user.
        /// </summary>
        public void refreshConfiguration(String host, String user, String password)
        {
            // The host changes before login runs, so the credentials are sent only after the
            // client points at the new host.
            refreshConfiguration(host);
            login(user, password);
        }

        /// <summary>
        /// The display name of the user.
        /// </summary>
        public String getName(String user)
        {
            // The pattern recurs below: the route constant and verb pick the endpoint,
            // authorizationToken goes with every request built here, and the label string names
            // the calling method for the base. The non-generic execute hands back a String,
            // returned here as the display name.
            IRestRequest request = newRequest(UriHelper.AUTH_GET_NAME, Method.GET, authorizationToken);
            request.AddParameter("user", user);
            return execute(host, request, "NORMETORWebservice (getName)");
        }

        // Document

        /// <summary>
        /// Creates the document of the path (its folder must exist) with the content.
        /// </summary>
        public Document createDocumentSimple(String docPath, Stream content)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_POST_CREATE_SIMPLE, Method.POST, authorizationToken);
            request.AddParameter("docPath", docPath);
            // The upload's file name is the last path segment. In "/normetor:root/docs/report.pdf"
            // the last '/' is at 19, so Substring(20) gives "report.pdf". A path without '/' gives
            // -1 + 1 = 0 and keeps the whole string, and a null docPath throws here.
            addContent(request, content, docPath.Substring(docPath.LastIndexOf('/') + 1), "NORMETORWebservice (createDocumentSimple)");
            return execute<Document>(host, request, "NORMETORWebservice (createDocumentSimple)");
        }

        public void deleteDocument(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_DELETE_DELETE, Method.DELETE, authorizationToken);
            request.AddParameter("docId", docId);
            // The String that the non-generic execute returns is dropped; the call is made only
            // for its effect on the server.
            execute(host, request, "NORMETORWebservice (deleteDocument)");
        }

        public Document getDocumentProperties(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_PROPERTIES, Method.GET, authorizationToken);
            request.AddParameter("docId", docId);
            return execute<Document>(host, request, "NORMETORWebservice (getDocumentProperties)");
        }

        /// <summary>
        /// The content of the current version; closing the stream deletes its temp file.
        /// </summary>
        public Stream getContent(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_CONTENT, Method.GET, authorizationToken);
            request.AddParameter("docId", docId);
            // download is used instead of execute, so the answer comes back as a Stream of bytes
            // rather than a parsed object.
            return download(host, request, "NORMETORWebservice (getContent)");
        }

        /// <summary>
        /// The content of the version named versionId ("1.0", ...); closing the stream deletes its
        /// temp file.
        /// </summary>
        public Stream getContentByVersion(String docId, String versionId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_CONTENT_BY_VERSION, Method.GET, authorizationToken);
            request.AddParameter("docId", docId);
            // The version goes as its own parameter beside docId, by its name rather than by a
            // position in the history.
            request.AddParameter("versionId", versionId);
            return download(host, request, "NORMETORWebservice (getContentByVersion)");
        }

        public List<Document> getDocumentChildren(String fldId)
        {
            // Forwards to the document sub-object of the base; no request is built in this class.
            return document.getDocumentChildren(fldId);
        }

        public void checkout(String docId)
        {
            document.checkout(docId);
        }

        public void cancelCheckout(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_PUT_CANCEL_CHECKOUT, Method.PUT, authorizationToken);
            request.AddParameter("docId", docId);
            execute(host, request, "NORMETORWebservice (cancelCheckout)");
        }

        public bean.Version checkin(String docId, String comment, Stream content)
        {
            // The sub-object takes content before comment, the reverse of this method's signature,
            // so the two swap places here. The return type is written bean.Version because the
            // using of System also brings in System.Version, and the bare name would be ambiguous.
            return document.checkin(docId, content, comment);
        }

        public bool isLocked(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_IS_LOCKED, Method.GET, authorizationToken);
            // The server's parameter is named nodeId although the argument is a document id;
            // isValidDocument and isValidFolder send their ids under the same name.
            request.AddParameter("nodeId", docId);
            return execute<bool>(host, request, "NORMETORWebservice (isLocked)");
        }

        /// <summary>
        /// Locks the document for this user, who may then check it in without a checkout.
        /// </summary>
        public void lockDocument(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_PUT_LOCK, Method.PUT, authorizationToken);
            request.AddParameter("docId", docId);
            execute(host, request, "NORMETORWebservice (lockDocument)");
        }

        /// <summary>
        /// The size in bytes of all the versions of the document together.
        /// </summary>
        public long getVersionHistorySize(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_VERSION_HISTORY_SIZE, Method.GET, authorizationToken);
            request.AddParameter("docId", docId);
            // execute<long> reads the whole answer as a single number.
            return execute<long>(host, request, "NORMETORWebservice (getVersionHistorySize)");
        }

        /// <summary>
        /// The versions of the document, oldest first.
        /// </summary>
        public List<bean.Version> getVersionHistory(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_VERSION_HISTORY, Method.GET, authorizationToken);
            request.AddParameter("docId", docId);
            return execute<List<bean.Version>>(host, request, "NORMETORWebservice (getVersionHistory)");
        }

        /// <summary>
        /// Whether the id is a document's.
        /// </summary>
        public bool isValidDocument(String id)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_IS_VALID, Method.GET, authorizationToken);
            request.AddParameter("nodeId", id);
            return execute<bool>(host, request, "NORMETORWebservice (isValidDocument)");
        }

        public void setProperties(Document doc)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_PUT_SET_PROPERTIES, Method.PUT, authorizationToken);
            // The whole Document goes as the JSON body and no id parameter is added, so doc itself
            // is everything the request sends.
            addJsonBody(request, doc);
            execute(host, request, "NORMETORWebservice (setProperties)");
        }

        // Folder

        /// <summary>
        /// Creates the folder of the path (its parent must exist).
        /// </summary>
        public Folder createFolderSimple(String fldPath)
        {
            IRestRequest request = newRequest(UriHelper.FOLDER_POST_CREATE_SIMPLE, Method.POST, authorizationToken);
            // Like createDocumentSimple but without content, so there is no addContent step and no
            // file name to derive.
            request.AddParameter("fldPath", fldPath);
            return execute<Folder>(host, request, "NORMETORWebservice (createFolderSimple)");
        }

        public List<Folder> getFolderChildren(String fldId)
        {
            // Forwards to the folder sub-object of the base.
            return folder.getFolderChildren(fldId);
        }

        /// <summary>
        /// Whether the id is a folder's.
        /// </summary>
        public bool isValidFolder(String id)
        {
            IRestRequest request = newRequest(UriHelper.FOLDER_GET_IS_VALID, Method.GET, authorizationToken);
            request.AddParameter("nodeId", id);
            return execute<bool>(host, request, "NORMETORWebservice (isValidFolder)");
        }

        // Mail

        public Mail importMsg(String dstPath, String title, Stream content)
        {
            // Both mail imports forward the same three arguments; which sub-object method runs
            // decides whether the stream is read as .msg or .eml.
            return mail.importMsg(dstPath, title, content);
        }

        public Mail importEml(String dstPath, String title, Stream content)
        {
            return mail.importEml(dstPath, title, content);
        }

        // Note

        public Note addNote(String nodeId, String text)
        {
            IRestRequest request = newRequest(UriHelper.NOTE_POST_ADD, Method.POST, authorizationToken);
            // nodeId names the node that receives the note; afterwards the note is addressed by
            // its own path, not by this id.
            request.AddParameter("nodeId", nodeId);
            request.AddParameter("text", text);
            return execute<Note>(host, request, "NORMETORWebservice (addNote)");
        }

        /// <summary>
        /// Replaces the text of the note; noteId is the note's path.
        /// </summary>
        public void setNote(String noteId, String text)
        {
            IRestRequest request = newRequest(UriHelper.NOTE_PUT_SET, Method.PUT, authorizationToken);
            request.AddParameter("noteId", noteId);
            request.AddParameter("text", text);
            execute(host, request, "NORMETORWebservice (setNote)");
        }

        public void deleteNote(String noteId)
        {
            IRestRequest request = newRequest(UriHelper.NOTE_DELETE_DELETE, Method.DELETE, authorizationToken);
            request.AddParameter("noteId", noteId);
            execute(host, request, "NORMETORWebservice (deleteNote)");
        }

        // Keywords and categories

        /// <summary>
        /// Adds the category (a folder under /normetor:categories, by path or uuid) to the node.
        /// </summary>
        public void addCategory(String nodeId, String catId)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_POST_ADD_CATEGORY, Method.POST, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            request.AddParameter("catId", catId);
            execute(host, request, "NORMETORWebservice (addCategory)");
        }

        public void removeCategory(String nodeId, String catId)
        {
            // DELETE carries the same nodeId and catId pair that addCategory sends with POST. The
            // keyword methods below follow the same pairing.
            IRestRequest request = newRequest(UriHelper.PROPERTY_DELETE_REMOVE_CATEGORY, Method.DELETE, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            request.AddParameter("catId", catId);
            execute(host, request, "NORMETORWebservice (removeCategory)");
        }

        public void addKeyword(String nodeId, String keyword)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_POST_ADD_KEYWORD, Method.POST, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            request.AddParameter("keyword", keyword);
            execute(host, request, "NORMETORWebservice (addKeyword)");
        }

        public void removeKeyword(String nodeId, String keyword)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_DELETE_REMOVE_KEYWORD, Method.DELETE, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            request.AddParameter("keyword", keyword);
            execute(host, request, "NORMETORWebservice (removeKeyword)");
        }

        // Property groups

        /// <summary>
        /// Every property group the server defines.
        /// </summary>
        public List<PropertyGroup> getAllGroups()
        {
            // The route alone selects the list, so the request is built inline with no parameters.
            return execute<List<PropertyGroup>>(host, newRequest(UriHelper.PROPERTY_GROUP_GET_ALL, Method.GET, authorizationToken), "NORMETORWebservice (getAllGroups)");
        }

        public List<PropertyGroup> getGroups(String nodeId)
        {
            // Unlike getAllGroups, this asks only for the groups the given node has.
            IRestRequest request = newRequest(UriHelper.PROPERTY_GROUP_GET_GROUPS, Method.GET, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            return execute<List<PropertyGroup>>(host, request, "NORMETORWebservice (getGroups)");
        }

        public void removeGroup(String nodeId, String grpName)
        {
            // Forwards to removePropertyGroup on the sub-object; the group is named by grpName.
            propertyGroup.removePropertyGroup(nodeId, grpName);
        }

        /// <summary>
        /// The fields of the group with the node's values.
        /// </summary>
        public List<FormElement> getPropertyGroupProperties(String nodeId, String grpName)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_GROUP_GET_PROPERTIES, Method.GET, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            request.AddParameter("grpName", grpName);
            return execute<List<FormElement>>(host, request, "NORMETORWebservice (getPropertyGroupProperties)");
        }

        public List<FormElement> getPropertyGroupForm(String grpName)
        {
            // Forwards to getPropertyGroupFormDefinition. No node is passed, so the fields cannot
            // carry a node's values the way getPropertyGroupProperties does.
            return propertyGroup.getPropertyGroupFormDefinition(grpName);
        }

        /// <summary>
        /// Sets the node's values of the group (property name to value).
        /// </summary>
        public void setPropertyGroupPropertiesSimple(String nodeId, String grpName, Dictionary<String, String> properties)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_GROUP_PUT_SET_PROPERTIES_SIMPLE, Method.PUT, authorizationToken);
            // Both ids are placed in the query string explicitly because the JSON dictionary added
            // below takes the body; setProperties, by contrast, sends its data only in the body.
            request.AddParameter("nodeId", nodeId, ParameterType.QueryString);
            request.AddParameter("grpName", grpName, ParameterType.QueryString);
            addJsonBody(request, properties);
            execute(host, request, "NORMETORWebservice (setPropertyGroupPropertiesSimple)");
        }

        // Repository

        public bool hasNode(String nodeId)
        {
            // Forwards to the repository sub-object; no request is built in this class.
            return repository.hasNode(nodeId);
        }

        public AppVersion getAppVersion()
        {
            return repository.getAppVersion();
        }

        /// <summary>
        /// Runs the script the stream holds on the server.
        /// </summary>
        public ScriptExecutionResult executeScript(Stream script)
        {
            IRestRequest request = newRequest(UriHelper.REPOSITORY_POST_EXECUTE_SCRIPT, Method.POST, authorizationToken);
            // The script has no path to take a name from, so its upload gets a fixed file name;
            // executeSqlQuery does the same with "query.sql".
            addContent(request, script, "script.bsh", "NORMETORWebservice (executeScript)");
            return execute<ScriptExecutionResult>(host, request, "NORMETORWebservice (executeScript)");
        }

        /// <summary>
        /// Runs the SQL statement the stream holds against the server's database.
        /// </summary>
        public SqlQueryResults executeSqlQuery(Stream sql)
        {
            IRestRequest request = newRequest(UriHelper.REPOSITORY_POST_EXECUTE_SQL_QUERY, Method.POST, authorizationToken);
            addContent(request, sql, "query.sql", "NORMETORWebservice (executeSqlQuery)");
            return execute<SqlQueryResults>(host, request, "NORMETORWebservice (executeSqlQuery)");
        }

        /// <summary>
        /// The server's configuration value of the key (e.g. "application.url").
        /// </summary>
        public Configuration getConfiguration(String key)
        {
            IRestRequest request = newRequest(UriHelper.REPOSITORY_GET_CONFIGURATION, Method.GET, authorizationToken);
            request.AddParameter("key", key);
            // The key goes unchanged as the only parameter, and execute<T> reads the answer into a
            // Configuration.
            return execute<Configuration>(host, request, "NORMETORWebservice (getConfiguration)");
        }
    }
}
