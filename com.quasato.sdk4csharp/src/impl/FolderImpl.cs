/*
 * Makes the folder REST calls. Each method builds a request for one UriHelper path carrying the
 * token set last, adds the ids as parameters and lets execute send it to the host given at
 * construction, passing a label that names the class and method. Calls that answer a folder read
 * it as Folder, and deleteFolder and createMissingFolders use the untyped execute. The host is
 * fixed for the object's life, while the token can change between calls.
 */
using com.quasato.sdk4csharp.bean;
using System.Collections.Generic;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Folder calls of NORMETORWebservices.folder; ids are uuids or paths.
    /// </summary>
    public class FolderImpl : ClientImpl
    {
        private String host;
        /// <summary>
        /// Null until setAuthorizationToken is called; each call reads it afresh, so a new token
        /// applies from the next request on.
        /// </summary>
        private String authorizationToken = null;

        public FolderImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// Answers only folders. Documents and records under the same fldId come from the children
        /// calls of DocumentImpl and RecordImpl.
        /// </summary>
        public List<Folder> getFolderChildren(String fldId)
        {
            IRestRequest request = newRequest(UriHelper.FOLDER_GET_CHILDREN, Method.GET, authorizationToken);
            request.AddParameter("fldId", fldId);
            return execute<List<Folder>>(host, request, "FolderImpl (getFolderChildren)");
        }

        public Folder getFolderProperties(String fldId)
        {
            IRestRequest request = newRequest(UriHelper.FOLDER_GET_PROPERTIES, Method.GET, authorizationToken);
            request.AddParameter("fldId", fldId);
            return execute<Folder>(host, request, "FolderImpl (getFolderProperties)");
        }

        public Folder createFolder(String parentId, String name)
        {
            IRestRequest request = newRequest(UriHelper.FOLDER_POST_CREATE, Method.POST, authorizationToken);
            request.AddParameter("parentId", parentId);
            request.AddParameter("name", name);
            return execute<Folder>(host, request, "FolderImpl (createFolder)");
        }

        public Folder renameFolder(String fldId, String newName)
        {
            // Answers the folder read back after the rename.
            IRestRequest request = newRequest(UriHelper.FOLDER_PUT_RENAME, Method.PUT, authorizationToken);
            request.AddParameter("fldId", fldId);
            request.AddParameter("newName", newName);
            return execute<Folder>(host, request, "FolderImpl (renameFolder)");
        }

        /// <summary>
        /// Deletes the folder with everything under it.
        /// </summary>
        public void deleteFolder(String fldId)
        {
            IRestRequest request = newRequest(UriHelper.FOLDER_DELETE_DELETE, Method.DELETE, authorizationToken);
            request.AddParameter("fldId", fldId);
            execute(host, request, "FolderImpl (deleteFolder)");
        }

        /// <summary>
        /// Creates every folder of the path that does not exist yet.
        /// </summary>
        public void createMissingFolders(String fldPath)
        {
            // The whole path goes in one parameter, so a single call covers every level.
            IRestRequest request = newRequest(UriHelper.FOLDER_POST_CREATE_MISSING_FOLDERS, Method.POST, authorizationToken);
            request.AddParameter("fldPath", fldPath);
            execute(host, request, "FolderImpl (createMissingFolders)");
        }
    }
}
