// Stand-in for Microsoft SQL Server: entry point. Listens on 127.0.0.1:PORT and serves each TDS connection
// on its own thread, keeping one SQLite file per database name in the data folder.
// Usage: mono SqlServerStandIn.exe [--port N (default 1433)] [--data DIR (default ./data)]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1433;
            string dataDir = "data";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
                else { Console.Error.WriteLine("usage: SqlServerStandIn [--port N] [--data DIR]"); return 2; }
            }
            dataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(dataDir);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();

            int nextSpid = 51;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new TdsSession(client, dataDir, Interlocked.Increment(ref nextSpid));
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
