using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using NORMETORServer;
using Xunit;

namespace NORMETOR.Tests
{
    /// <summary>
    /// The NORMETOR server stand-in, started in-process on a free port for the test classes of
    /// the "NORMETOR server" collection. Only USER and PASSWORD log in.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string USER = "admin";
        public const string PASSWORD = "admin";
        private readonly Server server;

        public ServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new Server(port, USER, PASSWORD);
            server.Start();
        }

        /// <summary>The server's address, e.g. http://127.0.0.1:40123/.</summary>
        public string Host
        {
            get { return server.Host; }
        }

        /// <summary>
        /// Adds a record under the folder or record parentId. The SDK has no call that creates
        /// one, so it goes straight into the stand-in's repository.
        /// </summary>
        public com.quasato.sdk4csharp.bean.Record CreateRecord(string parentId, string name)
        {
            Repository repository = (Repository)typeof(Server).GetField("repository", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server);
            lock (repository)
            {
                return (com.quasato.sdk4csharp.bean.Record)repository.Create(parentId, name, new com.quasato.sdk4csharp.bean.Record { title = name }).Node;
            }
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [CollectionDefinition("NORMETOR server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
