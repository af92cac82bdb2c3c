using com.quasato.sdk4csharp.exception;
using RestSharp;
using RestSharp.Serialization.Json;
using System;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// Base class that builds RestSharp clients for the implementation classes.
    /// </summary>
    public class ClientImpl
    {
        public RestClient getClient(String url)
        {
            // Rejects a null or empty host before any client is built.
            if (url == null || url == String.Empty)
            {
                throw new AuthenticationException("The 'host' field must not be empty for authentication");
            }

            return getClient(url, null, null);
        }

        /// <summary>
        /// The user and password arguments are not used when the client is built.
        /// </summary>
        public RestClient getClient(String url, String user, String password)
        {
            try
            {
                var client = new RestClient(url);
                // Clearing the default handlers leaves only the JSON deserializer, so other
                // content types get no deserializer.
                client.ClearHandlers();
                client.AddHandler("application/json", new JsonDeserializer());
                return client;
            }
            catch (AuthenticationException exc)
            {
                string msg = "ClientImpl (getClient)\n" + exc.Message + "\n\n" + exc.ToString();
                throw new AuthenticationException(msg);
            }
            catch (Exception exc)
            {
                string msg = "ClientImpl (getClient)\n" + exc.Message + "\n\n" + exc.ToString();
                throw new WebserviceException(msg);
            }
        }
    }
}
