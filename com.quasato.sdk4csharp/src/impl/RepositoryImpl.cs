/*
 * Makes the repository REST calls, all of them GETs. Each builds a request for one UriHelper path
 * carrying the token set last and lets execute send it to the host given at construction, passing
 * a label that names the class and method. Answers are read as Folder, AppVersion or bool through
 * the typed execute, or as a plain string through the untyped one. Only getNodeUuid and hasNode
 * add a parameter; the five folder getters differ only in the path they call.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Repository calls of NORMETORWebservices.repository.
    /// </summary>
    public class RepositoryImpl : ClientImpl
    {
        private String host;
        /// <summary>
        /// Null until setAuthorizationToken is called; every request is built with the value it
        /// holds at that moment.
        /// </summary>
        private String authorizationToken = null;

        public RepositoryImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        public Folder getRootFolder()
        {
            return execute<Folder>(host, newRequest(UriHelper.REPOSITORY_GET_ROOT_FOLDER, Method.GET, authorizationToken), "RepositoryImpl (getRootFolder)");
        }

        public Folder getTemplatesFolder()
        {
            return execute<Folder>(host, newRequest(UriHelper.REPOSITORY_GET_TEMPLATES_FOLDER, Method.GET, authorizationToken), "RepositoryImpl (getTemplatesFolder)");
        }

        public Folder getPersonalFolder()
        {
            return execute<Folder>(host, newRequest(UriHelper.REPOSITORY_GET_PERSONAL_FOLDER, Method.GET, authorizationToken), "RepositoryImpl (getPersonalFolder)");
        }

        public Folder getMailFolder()
        {
            return execute<Folder>(host, newRequest(UriHelper.REPOSITORY_GET_MAIL_FOLDER, Method.GET, authorizationToken), "RepositoryImpl (getMailFolder)");
        }

        public Folder getCategoriesFolder()
        {
            return execute<Folder>(host, newRequest(UriHelper.REPOSITORY_GET_CATEGORIES_FOLDER, Method.GET, authorizationToken), "RepositoryImpl (getCategoriesFolder)");
        }

        public AppVersion getAppVersion()
        {
            return execute<AppVersion>(host, newRequest(UriHelper.REPOSITORY_GET_APP_VERSION, Method.GET, authorizationToken), "RepositoryImpl (getAppVersion)");
        }

        /// <summary>
        /// Throws PathNotFoundException when no node has the path.
        /// </summary>
        public String getNodeUuid(String nodePath)
        {
            IRestRequest request = newRequest(UriHelper.REPOSITORY_GET_NODE_UUID, Method.GET, authorizationToken);
            request.AddParameter("nodePath", nodePath);
            // The untyped execute gives the answer as a string, here the node's uuid.
            return execute(host, request, "RepositoryImpl (getNodeUuid)");
        }

        public String getRepositoryUuid()
        {
            // No parameter is needed, so the request is built inline as in the folder getters.
            return execute(host, newRequest(UriHelper.REPOSITORY_GET_REPOSITORY_UUID, Method.GET, authorizationToken), "RepositoryImpl (getRepositoryUuid)");
        }

        /// <summary>
        /// Whether a node has the uuid or path.
        /// </summary>
        public bool hasNode(String nodeId)
        {
            IRestRequest request = newRequest(UriHelper.REPOSITORY_GET_HAS_NODE, Method.GET, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            // Answers true or false through execute of bool. To test a path before getNodeUuid,
            // which throws when no node has it, call this first.
            return execute<bool>(host, request, "RepositoryImpl (hasNode)");
        }
    }
}
