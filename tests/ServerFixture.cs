using System;
using System.Net;
using System.Net.Sockets;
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
