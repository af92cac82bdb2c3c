/*
 * Sends a search as one POST. The criteria go as a JSON body, and the answer is read as a list of
 * QueryResult.
 */
using com.quasato.sdk4csharp.bean;
using System.Collections.Generic;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Search calls of NORMETORWebservices.search.
    /// </summary>
    public class SearchImpl : ClientImpl
    {
        private String host;
        private String authorizationToken = null;

        public SearchImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// The nodes that match the criteria, each as its own kind.
        /// </summary>
        public List<QueryResult> find(QueryParams queryParams, String propertiesPlugin)
        {
            IRestRequest request = newRequest(UriHelper.SEARCH_POST_FIND, Method.POST, authorizationToken);
            // propertiesPlugin is added only when given, and always to the query string, because
            // the body holds the criteria.
            if (propertiesPlugin != null)
            {
                request.AddParameter("propertiesPlugin", propertiesPlugin, ParameterType.QueryString);
            }
            // The criteria are added only after the query parameter, and addJsonBody serialises
            // them as they are.
            addJsonBody(request, queryParams);
            return execute<List<QueryResult>>(host, request, "SearchImpl (find)");
        }
    }
}
