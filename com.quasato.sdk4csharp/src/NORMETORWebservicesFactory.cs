using com.quasato.sdk4csharp.impl;
using System;

namespace com.quasato.sdk4csharp
{
    public static class NORMETORWebservicesFactory
    {
        /// <summary>
        /// A client of the host without a session; call login before other calls.
        /// </summary>
        public static NORMETORWebservices newInstance(String host)
        {
            return new NORMETORWebservice(host);
        }

        /// <summary>
        /// A client of the host already logged in as the user; throws AuthenticationException for
        /// a wrong user or password. Without a host (a first run) it is not logged in, and every
        /// call fails as getClient does until the configuration gives one.
        /// </summary>
        public static NORMETORWebservice newInstance(String host, String user, String password)
        {
            NORMETORWebservice webservice = new NORMETORWebservice(host);
            if (!String.IsNullOrEmpty(host))
            {
                webservice.login(user, password);
            }
            return webservice;
        }
    }
}
