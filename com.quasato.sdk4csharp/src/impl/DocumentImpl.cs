/*
 * Makes the document REST calls. Each method builds a request for one UriHelper path with the
 * token set last, adds its ids as parameters and lets execute send it to the host, passing a label
 * that names the class and method. The token is null until setAuthorizationToken is called, and
 * each request takes whatever value it holds when the request is built. Calls that upload add the
 * stream through addContent before executing.
 */
using com.quasato.sdk4csharp.bean;
using System.Collections.Generic;
using System.IO;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Document calls of NORMETORWebservices.document; ids are uuids or paths.
    /// </summary>
    public class DocumentImpl : ClientImpl
    {
        /// <summary>
        /// Set once by the constructor and passed to every execute, so one instance always talks to
        /// one server.
        /// </summary>
        private String host;
        private String authorizationToken = null;

        public DocumentImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// The documents in a folder or record.
        /// </summary>
        public List<Document> getDocumentChildren(String fldId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_GET_CHILDREN, Method.GET, authorizationToken);
            request.AddParameter("fldId", fldId);
            return execute<List<Document>>(host, request, "DocumentImpl (getDocumentChildren)");
        }

        public void checkout(String docId)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_PUT_CHECKOUT, Method.PUT, authorizationToken);
            request.AddParameter("docId", docId);
            execute(host, request, "DocumentImpl (checkout)");
        }

        /// <summary>
        /// Stores the content as a new version of a document checked out (or locked) by this user.
        /// </summary>
        public bean.Version checkin(String docId, Stream content, String comment)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_POST_CHECKIN, Method.POST, authorizationToken);
            request.AddParameter("docId", docId);
            request.AddParameter("comment", comment);
            // The stream goes to addContent under the fixed name "content", while createDocument
            // passes the new document's name in that place.
            addContent(request, content, "content", "DocumentImpl (checkin)");
            return execute<bean.Version>(host, request, "DocumentImpl (checkin)");
        }

        public Document createDocument(String fldId, String name, Stream content)
        {
            IRestRequest request = newRequest(UriHelper.DOCUMENT_POST_CREATE, Method.POST, authorizationToken);
            request.AddParameter("fldId", fldId);
            request.AddParameter("name", name);
            // The document's name is used both as a parameter and as the content's name.
            addContent(request, content, name, "DocumentImpl (createDocument)");
            return execute<Document>(host, request, "DocumentImpl (createDocument)");
        }
    }
}
