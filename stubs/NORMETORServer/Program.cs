// Stand-in for the NORMETOR server: the console program, started as
// mono NORMETORServer.exe <port> <user> <password>
using System;
using System.Threading;

namespace NORMETORServer
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: mono NORMETORServer.exe <port> <user> <password>");
                return 1;
            }
            Server server = new Server(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine("NORMETOR server stand-in listening on " + server.Host);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
