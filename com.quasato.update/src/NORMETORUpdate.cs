/*
 * Sends a module's identity and version details to an update server as a POST and reports whether
 * the server answered with HTTP 200. Each instance builds its client once, from the host passed in
 * or a default, and takes the request path from UriHelper.
 */
using System;
using System.Net;
using System.Web;
using System.Text;

using RestSharp;

namespace com.quasato.update
{
    public class NORMETORUpdate
    {
        /// <summary>
        /// The client is bound to the host given at construction; assigning host afterwards does
        /// not redirect requests.
        /// </summary>
        private RestClient client;

        public string host { get; set; }

        public NORMETORUpdate()
        {
            host = "https://update.example";
            client = new RestClient(host);
        }

        public NORMETORUpdate(string host)
        {
            this.host = host;
            client = new RestClient(host);
        }

        public Boolean postInfo(string normetor_uuid, string mod_name, string mod_uuid, string server_name,
            string mod_version, string hbm_dialect)
        {
            try
            {
                IRestRequest request = new RestRequest(UriHelper.NORMETOR_POST_INFO, Method.POST);
                request.RequestFormat = DataFormat.Json;

                // Post values, which RestSharp form-encodes
                request.AddParameter("normetor_uuid", normetor_uuid);
                // Lowercasing makes a null mod_name throw, which the catch turns into false.
                request.AddParameter("mod_name", mod_name.ToLower());
                request.AddParameter("mod_uuid", mod_uuid);
                request.AddParameter("source_name", server_name);
                request.AddParameter("ins_version", mod_version);

                if (hbm_dialect != null && !hbm_dialect.Equals(string.Empty))
                {
                    request.AddParameter("hbm_dialect", hbm_dialect);
                }

                IRestResponse response = client.Execute(request);

                // Only 200 counts as success; a 201 or 204 also returns false.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
