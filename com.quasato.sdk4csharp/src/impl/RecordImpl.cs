/*
 * Makes the record REST calls. Each method builds a GET request for a UriHelper path with the
 * token set last, adds the id and lets execute send it to the host, reading the answer as a Record
 * or a list of them.
 */
using com.quasato.sdk4csharp.bean;
using System.Collections.Generic;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Record calls of NORMETORWebservices.record; ids are uuids or paths.
    /// </summary>
    public class RecordImpl : ClientImpl
    {
        private String host;
        private String authorizationToken = null;

        public RecordImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// The records in a folder or record.
        /// </summary>
        public List<Record> getRecordChildren(String fldId)
        {
            IRestRequest request = newRequest(UriHelper.RECORD_GET_CHILDREN, Method.GET, authorizationToken);
            request.AddParameter("fldId", fldId);
            return execute<List<Record>>(host, request, "RecordImpl (getRecordChildren)");
        }

        public Record getRecordProperties(String recId)
        {
            // This call takes recId, where the children call takes fldId.
            IRestRequest request = newRequest(UriHelper.RECORD_GET_PROPERTIES, Method.GET, authorizationToken);
            request.AddParameter("recId", recId);
            return execute<Record>(host, request, "RecordImpl (getRecordProperties)");
        }
    }
}
