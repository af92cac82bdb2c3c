/*
 * Sends import requests to a web service: it uploads a local file as a document, or creates a
 * folder by name, under an item identified by a uuid. The document upload builds a multipart form
 * by hand and posts it with HttpClient, while the folder call goes through a RestSharp client
 * obtained from the base class. Both use the host given to the constructor and the token set
 * through setAuthorizationToken, which stays null until that call. Both return the raw response
 * body as a string and turn every failure into a WebserviceException that carries the inner
 * message.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.ws;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.util;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Serialization.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace com.quasato.sdk4csharp.impl
{
    /// <summary>
    /// An importing
    /// </summary>
    public class ImportImpl : ClientImpl
    {
        /// <summary>
        /// Base URL for both calls: importDocument passes it through BeanHelper.validateUrlBase,
        /// while importFolder hands it to getClient.
        /// </summary>
        private String host;
        private MediaType mediaType;
        private JsonDeserializer jsonDeserializer;

        /// <summary>
        /// Sent as the Authorization header on both requests.
        /// </summary>
        private String authorizationToken = null;

        /// <summary>
        /// An importing
        /// </summary>
        public ImportImpl(String host)
        {
            this.host = host;
            this.mediaType = new MediaType();
            this.jsonDeserializer = new JsonDeserializer();
        }


        public void setAuthorizationToken(string authorizationToken)
        {
            this.authorizationToken = authorizationToken;
        }

        public String importDocument(String uuid, System.IO.FileInfo file)
        {
            try
            {
                String ret = string.Empty;

                // The uuid, after FormatUtils.formatUuid, fills the placeholder of the document
                // route, and the result is appended to the validated host.
                String service = String.Format(UriHelper.IMPORT_CREATE_DOCUMENT, FormatUtils.formatUuid(uuid));
                UriBuilder uri = new UriBuilder(new Uri(BeanHelper.validateUrlBase(host) + service));

                // The file stream stays open until formData is disposed, since disposing the form
                // also disposes the contents added to it.
                HttpContent fileContent = new StreamContent(file.OpenRead());
                // Sent as a separate form field called name, holding the file name as plain text.
                HttpContent nameContent = new StringContent(file.Name);
                fileContent.Headers.Add("Content-Type", "application/octet-stream");
                String headerValue = "form-data; name=\"content\"; filename=\"" + file.Name + "\"";
                // Turns each UTF-8 byte of the header into one char, so the header holds only
                // values 0 to 255; a file named é.txt gives bytes 0xC3 0xA9, which become the
                // chars Ã and © in the filename.
                Byte[] bytes = Encoding.UTF8.GetBytes(headerValue);
                headerValue = "";
                foreach (byte by in bytes)
                    headerValue += Char.ConvertFromUtf32(by);
                fileContent.Headers.Add("Content-Disposition", headerValue);
                // Taken from the file on disk, so it matches the opened stream only while the file
                // is unchanged.
                fileContent.Headers.ContentLength = file.Length;


                using (var client = new HttpClient())
                {
                    using (var formData = new MultipartFormDataContent())
                    {
                        // Added without a field name, so this section keeps the hand-built
                        // Content-Disposition, which names the field content.
                        formData.Add(fileContent);
                        formData.Add(nameContent, "name");

                        try
                        {
                            client.DefaultRequestHeaders.Add("Authorization", authorizationToken);
                            client.DefaultRequestHeaders.Add("Accept", mediaType.APPLICATION_JSON);
                            // Replaces HttpClient's default 100-second limit with ten hours.
                            client.Timeout = new TimeSpan(10, 0, 0);
                            // Result blocks the calling thread until the response arrives or the
                            // timeout ends the wait.
                            HttpResponseMessage response = client.PostAsync(uri.Uri, formData).Result;
                            if (response.IsSuccessStatusCode)
                            {
                                using (HttpContent responseContent = response.Content)
                                {
                                    Task<string> result = responseContent.ReadAsStringAsync();
                                    ret = result.Result;
                                }
                            }
                            else
                            {
                                RestException restException = BeanHelper.getRestException(response);
                                // Only 400 and 500 get the server's message; when simpleName is
                                // empty, the whole RestException and its stacktrace go into the
                                // text instead.
                                if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest)
                                {
                                    if (restException.simpleName != String.Empty)
                                    {
                                        String errorMessage = "ImportImpl (importDocument):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
                                        throw new UnknownException(errorMessage);
                                    }
                                    else
                                        throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                                }
                                // For any other non-2xx status, such as 404, this throws
                                // HttpRequestException, which the catch below turns into
                                // UnknownException.
                                response.EnsureSuccessStatusCode();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Every error here, including the UnknownException thrown above, is
                            // rewrapped keeping only its message, then wrapped again by the outer
                            // catch.
                            throw new UnknownException(ex.Message);
                        }
                        finally
                        {
                            // Runs whether the post succeeded or threw; the enclosing using blocks
                            // then dispose the form and the client.
                            client.CancelPendingRequests();
                        }
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                // Joins the method name, the message and the full ToString, so the inner stack
                // trace survives the rewrap.
                String error = "ImportImpl (importDocument)" + "\n" + ex.Message + "\n\n" + ex.ToString();
                throw new WebserviceException(error);
            }
        }

        public String importFolder(String uuid, String name)
        {
            try
            {
                IRestRequest request = new RestRequest(UriHelper.IMPORT_CREATE_FOLDER, Method.POST);
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Authorization", authorizationToken);
                // Replaces the segment named 0 in the folder route with the formatted uuid.
                request.AddUrlSegment("0", FormatUtils.formatUuid(uuid));
                // The name string alone is serialized as the JSON body, so the server gets a
                // quoted string such as "Reports" rather than an object.
                request.AddJsonBody(name);
                RestClient client = getClient(host);
                IRestResponse response = client.Execute(request);
                String ret = string.Empty;

                // Only 200 counts as success here, so a 201 goes to the error branch, whereas
                // importDocument accepts any 2xx status.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    ret = response.Content;
                }
                else
                {
                    RestException restException = BeanHelper.getRestException(response);
                    if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        if (restException.simpleName != String.Empty)
                        {
                            String errorMessage = "ImportImpl (importFolder):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
                            throw new UnknownException(errorMessage);
                        }
                        else
                            throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                    }
                    else
                        throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Every failure, including the UnknownException thrown above, leaves this method
                // as a WebserviceException.
                String error = "ImportImpl (importFolder)" + "\n" + ex.Message + "\n\n" + ex.ToString();
                throw new WebserviceException(error);
            }
        }
    }
}
