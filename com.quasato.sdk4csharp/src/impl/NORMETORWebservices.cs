using com.quasato.sdk4csharp.util;
using RestSharp;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Client of one NORMETOR server: the session and the sub-objects of its services. login
    /// stores the Authorization value the server answers and hands it to every sub-object.
    /// </summary>
    public class NORMETORWebservices : ClientImpl
    {
        protected String host;
        protected String authorizationToken = null;

        public AuthImpl auth { get; private set; }
        public RepositoryImpl repository { get; private set; }
        public DocumentImpl document { get; private set; }
        public FolderImpl folder { get; private set; }
        public MailImpl mail { get; private set; }
        public RecordImpl record { get; private set; }
        public NodeImpl node { get; private set; }
        public SearchImpl search { get; private set; }
        public PropertyGroupImpl propertyGroup { get; private set; }

        public NORMETORWebservices(String host)
        {
            refreshConfiguration(host);
        }

        /// <summary>
        /// Opens a session; throws AuthenticationException for a wrong user or password.
        /// </summary>
        public void login(String user, String password)
        {
            RestRequest request = new RestRequest(UriHelper.AUTH_POST_LOGIN, Method.POST);
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("user", user);
            request.AddParameter("password", password);
            setAuthorizationToken(execute(host, request, "NORMETORWebservices (login)"));
        }

        /// <summary>
        /// Closes the session; the client holds none afterwards, also when the call fails.
        /// </summary>
        public void logout()
        {
            try
            {
                execute(host, newRequest(UriHelper.AUTH_POST_LOGOUT, Method.POST, authorizationToken), "NORMETORWebservices (logout)");
            }
            finally
            {
                setAuthorizationToken(null);
            }
        }

        /// <summary>
        /// Points every sub-object at the host (no server call); the session is kept.
        /// </summary>
        public void refreshConfiguration(String host)
        {
            this.host = host;
            auth = new AuthImpl(host);
            repository = new RepositoryImpl(host);
            document = new DocumentImpl(host);
            folder = new FolderImpl(host);
            mail = new MailImpl(host);
            record = new RecordImpl(host);
            node = new NodeImpl(host);
            search = new SearchImpl(host);
            propertyGroup = new PropertyGroupImpl(host);
            setAuthorizationToken(authorizationToken);
        }

        private void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
            auth.setAuthorizationToken(authorizationToken);
            repository.setAuthorizationToken(authorizationToken);
            document.setAuthorizationToken(authorizationToken);
            folder.setAuthorizationToken(authorizationToken);
            mail.setAuthorizationToken(authorizationToken);
            record.setAuthorizationToken(authorizationToken);
            node.setAuthorizationToken(authorizationToken);
            search.setAuthorizationToken(authorizationToken);
            propertyGroup.setAuthorizationToken(authorizationToken);
        }
    }
}
