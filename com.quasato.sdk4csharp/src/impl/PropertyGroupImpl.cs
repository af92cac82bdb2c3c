using com.quasato.sdk4csharp.bean.form;
using System.Collections.Generic;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Property group calls of NORMETORWebservices.propertyGroup; node ids are uuids or paths.
    /// </summary>
    public class PropertyGroupImpl : ClientImpl
    {
        private String host;
        private String authorizationToken = null;

        public PropertyGroupImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// The fields of the group, without values.
        /// </summary>
        public List<FormElement> getPropertyGroupFormDefinition(String grpName)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_GROUP_GET_FORM, Method.GET, authorizationToken);
            request.AddParameter("grpName", grpName);
            return execute<List<FormElement>>(host, request, "PropertyGroupImpl (getPropertyGroupFormDefinition)");
        }

        /// <summary>
        /// Adds the group to the node with the values (property name to value).
        /// </summary>
        public void addPropertyGroup(String nodeId, String grpName, Dictionary<String, String> properties)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_GROUP_POST_ADD, Method.POST, authorizationToken);
            request.AddParameter("nodeId", nodeId, ParameterType.QueryString);
            request.AddParameter("grpName", grpName, ParameterType.QueryString);
            addJsonBody(request, properties);
            execute(host, request, "PropertyGroupImpl (addPropertyGroup)");
        }

        public void removePropertyGroup(String nodeId, String grpName)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_GROUP_DELETE_REMOVE, Method.DELETE, authorizationToken);
            request.AddParameter("nodeId", nodeId);
            request.AddParameter("grpName", grpName);
            execute(host, request, "PropertyGroupImpl (removePropertyGroup)");
        }

        /// <summary>
        /// Lets the server class className check the value; answers the error text, or null when
        /// the value is valid.
        /// </summary>
        public String validateField(String value, String className, List<String> uuids)
        {
            IRestRequest request = newRequest(UriHelper.PROPERTY_GROUP_POST_VALIDATE_FIELD, Method.POST, authorizationToken);
            request.AddParameter("value", value);
            request.AddParameter("className", className);
            foreach (String uuid in uuids)
            {
                request.AddParameter("uuids", uuid);
            }
            String error = execute(host, request, "PropertyGroupImpl (validateField)");
            return error == String.Empty ? null : error;
        }
    }
}
