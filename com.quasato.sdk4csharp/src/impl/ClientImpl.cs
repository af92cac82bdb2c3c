using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.util;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization.Json;
using System;
using System.IO;
using System.Net;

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

        /// <summary>
        /// A request of the service path that sends authorizationToken as its Authorization header.
        /// </summary>
        protected RestRequest newRequest(String resource, Method method, String authorizationToken)
        {
            RestRequest request = new RestRequest(resource, method);
            request.RequestFormat = DataFormat.Json;
            request.AddHeader("Authorization", authorizationToken);
            return request;
        }

        /// <summary>
        /// Adds the stream, read from its current position, as the file "content".
        /// </summary>
        protected void addContent(IRestRequest request, Stream content, String fileName, String where)
        {
            try
            {
                request.AddFile("content", new BeanHelper().ReadToEnd(content), fileName);
            }
            catch (Exception e)
            {
                throw new WebserviceException(where + "\n" + e.Message + "\n\n" + e);
            }
        }

        /// <summary>
        /// Sends the object as JSON body (dates as epoch microseconds); parameters of such a
        /// request must go as ParameterType.QueryString.
        /// </summary>
        protected void addJsonBody(IRestRequest request, Object body)
        {
            request.AddParameter("application/json", JsonConvert.SerializeObject(body, new MicrosecondEpochConverter()), ParameterType.RequestBody);
        }

        /// <summary>
        /// Sends the request to host and answers the body of an OK answer. A typed SDK exception
        /// (see throwRestException) leaves as it is; any other failure as WebserviceException.
        /// </summary>
        protected String execute(String host, IRestRequest request, String where)
        {
            try
            {
                IRestResponse response = getClient(String.IsNullOrEmpty(host) ? host : BeanHelper.validateUrlBase(host)).Execute(request);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throwRestException(response, where);
                }
                return response.Content;
            }
            catch (WebserviceException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new WebserviceException(where + "\n" + e.Message + "\n\n" + e);
            }
        }

        /// <summary>
        /// Sends the request and reads the JSON answer as T (dates as epoch microseconds, nodes as
        /// their own kind).
        /// </summary>
        protected T execute<T>(String host, IRestRequest request, String where)
        {
            String content = execute(host, request, where);
            try
            {
                return JsonConvert.DeserializeObject<T>(content, new MicrosecondEpochConverter(), new NodeConverter());
            }
            catch (Exception e)
            {
                throw new WebserviceException(where + "\n" + e.Message + "\n\n" + e);
            }
        }

        /// <summary>
        /// Sends the request and answers the body through a temp file that is deleted when the
        /// caller closes the stream.
        /// </summary>
        protected Stream download(String host, IRestRequest request, String where)
        {
            String tempFileName = null;
            try
            {
                tempFileName = Path.GetTempFileName();
                IRestResponse response;
                using (var writer = File.OpenWrite(tempFileName))
                {
                    request.ResponseWriter = (responseStream) => responseStream.CopyTo(writer);
                    response = getClient(String.IsNullOrEmpty(host) ? host : BeanHelper.validateUrlBase(host)).Execute(request);
                }
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    // The writer took the error body too.
                    response.Content = File.ReadAllText(tempFileName);
                    File.Delete(tempFileName);
                    throwRestException(response, where);
                }
                return new FileStream(tempFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose | FileOptions.RandomAccess);
            }
            catch (WebserviceException)
            {
                throw;
            }
            catch (Exception e)
            {
                if (tempFileName != null && File.Exists(tempFileName))
                {
                    File.Delete(tempFileName);
                }
                throw new WebserviceException(where + "\n" + e.Message + "\n\n" + e);
            }
        }

        /// <summary>
        /// Throws the SDK exception of the server exception the failed answer names, with its
        /// message and stack trace; UnknownException for a name not known here or for an answer
        /// that names none (AuthenticationException when that answer is 401).
        /// </summary>
        private void throwRestException(IRestResponse response, String where)
        {
            RestException restException = BeanHelper.getRestException(response);
            if (restException.simpleName == String.Empty)
            {
                String error = "HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthenticationException(error);
                }
                throw new UnknownException(error);
            }
            String message = where + ":" + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
            switch (restException.simpleName)
            {
                case "AccessDeniedException":
                    throw new AccessDeniedException(message);
                case "AuthenticationException":
                    throw new AuthenticationException(message);
                case "AutomationException":
                    throw new AutomationException(message);
                case "ConversionException":
                    throw new ConversionException(message);
                case "DatabaseException":
                    throw new DatabaseException(message);
                case "ExtensionException":
                    throw new ExtensionException(message);
                case "IOException":
                    throw new exception.IOException(message);
                case "ItemExistsException":
                    throw new ItemExistsException(message);
                case "LockException":
                    throw new LockException(message);
                case "NotImplementedException":
                    throw new System.NotImplementedException(message);
                case "PathNotFoundException":
                    throw new PathNotFoundException(message);
                case "PrincipalAdapterException":
                    throw new PrincipalAdapterException(message);
                case "PromotedAsRecordLockException":
                    throw new PromotedAsRecordLockException(message);
                case "RepositoryException":
                    throw new RepositoryException(message);
                default:
                    throw new UnknownException(message);
            }
        }
    }
}
