using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Node calls of NORMETORWebservices.node.
    /// </summary>
    public class NodeImpl : ClientImpl
    {
        private String host;
        private String authorizationToken = null;

        public NodeImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// The node as its own kind: a Document, Folder, Mail or Record.
        /// </summary>
        public Node getNodeByUuid(String uuid)
        {
            IRestRequest request = newRequest(UriHelper.NODE_GET_BY_UUID, Method.GET, authorizationToken);
            request.AddParameter("uuid", uuid);
            return execute<Node>(host, request, "NodeImpl (getNodeByUuid)");
        }
    }
}
