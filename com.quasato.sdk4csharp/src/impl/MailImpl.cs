using com.quasato.sdk4csharp.bean;
using System.Collections.Generic;
using System.IO;
using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Mail calls of NORMETORWebservices.mail; ids are uuids or paths.
    /// </summary>
    public class MailImpl : ClientImpl
    {
        private String host;
        private String authorizationToken = null;

        public MailImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        public List<Mail> getMailChildren(String fldId)
        {
            IRestRequest request = newRequest(UriHelper.MAIL_GET_CHILDREN, Method.GET, authorizationToken);
            request.AddParameter("fldId", fldId);
            return execute<List<Mail>>(host, request, "MailImpl (getMailChildren)");
        }

        /// <summary>
        /// Imports an Outlook .msg file into the folder under the title.
        /// </summary>
        public Mail importMsg(String fldId, String title, Stream content)
        {
            return importMail(UriHelper.MAIL_POST_IMPORT_MSG, fldId, title, content, "mail.msg", "MailImpl (importMsg)");
        }

        /// <summary>
        /// Imports an .eml message into the folder; the server reads subject, sender and date.
        /// </summary>
        public Mail importEml(String fldId, String title, Stream content)
        {
            return importMail(UriHelper.MAIL_POST_IMPORT_EML, fldId, title, content, "mail.eml", "MailImpl (importEml)");
        }

        private Mail importMail(String resource, String fldId, String title, Stream content, String fileName, String where)
        {
            IRestRequest request = newRequest(resource, Method.POST, authorizationToken);
            request.AddParameter("fldId", fldId);
            request.AddParameter("title", title);
            addContent(request, content, fileName, where);
            return execute<Mail>(host, request, where);
        }
    }
}
