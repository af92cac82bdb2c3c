using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Session of NORMETORWebservices.auth.
    /// </summary>
    public class AuthImpl : ClientImpl
    {
        private String host;
        private String authorizationToken = null;

        public AuthImpl(String host)
        {
            this.host = host;
        }

        public void setAuthorizationToken(String authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        /// <summary>
        /// The Authorization value of the session (no server call); null without a session.
        /// </summary>
        public String getSessionId()
        {
            return authorizationToken;
        }
    }
}
