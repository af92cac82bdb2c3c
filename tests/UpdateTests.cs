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
            Assert.True(Post(HttpStatusCode.OK));
            Assert.False(Post(HttpStatusCode.NotFound));
            Assert.False(new NORMETORUpdate("http://127.0.0.1:1/").postInfo("u", "TorlaRia", "m", "s", "1", null));
        }

        private static bool Post(HttpStatusCode status)
        {
            int port = 18000 + (int)status;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var server = new Thread(() =>
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = (int)status;
                    context.Response.Close();
                });
                server.Start();
                bool result = new NORMETORUpdate("http://127.0.0.1:" + port + "/").postInfo("u", "TorlaRia", "m", "s", "1", null);
                server.Join();
                return result;
            }
        }
    }
}
