/*
 * Checks NORMETORUpdate.postInfo against an HTTP listener on a loopback port that answers one
 * request. The result must be true only for a 200 answer, and the posted form fields must arrive
 * as given.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using com.quasato.update;
using Xunit;

namespace NORMETOR.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void PostInfoIsTrueOnlyOnOk()
        {
            // Post listens on 18000 plus the status code, so OK uses 18200 and NotFound uses
            // 18404.
            Assert.True(Post(HttpStatusCode.OK));
            Assert.False(Post(HttpStatusCode.NotFound));
            // No listener is started on port 1, so the post cannot complete and must return false.
            Assert.False(new NORMETORUpdate("http://127.0.0.1:1/").postInfo("u", "TorlaRia", "m", "s", "1", null));
        }

        [Fact]
        public void PostedValuesArriveAsGiven()
        {
            string received = Serve(18300, HttpStatusCode.OK, () => new NORMETORUpdate("http://127.0.0.1:18300/").postInfo("u 1", "Hot Folder", "m", "My Server", "1.0", null));
            string fields = WebUtility.UrlDecode(received);
            // mod_name arrives lower-cased, "Hot Folder" as "hot folder", while source_name keeps
            // its case.
            Assert.Contains("mod_name=hot folder", fields);
            Assert.Contains("source_name=My Server", fields);
        }

        private static bool Post(HttpStatusCode status)
        {
            int port = 18000 + (int)status;
            bool result = false;
            // result is set inside call, before Serve returns.
            Serve(port, status, () => result = new NORMETORUpdate("http://127.0.0.1:" + port + "/").postInfo("u", "TorlaRia", "m", "s", "1", null));
            return result;
        }

        /// <summary>
        /// Runs call while one request to the port is answered with status and body. Returns that
        /// request's method, path and body, or null when none came within 10 s.
        /// </summary>
        internal static string Serve(int port, HttpStatusCode status, Action call, string body = "")
        {
            string received = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var server = new Thread(() =>
                {
                    // Handles exactly one request. received stays null if none arrives before the
                    // join gives up.
                    var context = listener.GetContext();
                    received = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = (int)status;
                    context.Response.Close(System.Text.Encoding.UTF8.GetBytes(body), false);
                }) { IsBackground = true };
                server.Start();
                call();
                server.Join(10000);
            }
            return received;
        }
    }
}
