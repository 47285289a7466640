// The SQL Server stand-in (SqlServerStandIn.exe, built beside the tests) on a free loopback port with a
// data folder of its own; linked into each test project that needs a database.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace ReportSuite.Tests
{
    public sealed class StandInProcess : IDisposable
    {
        readonly Process process;
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));

        public StandInProcess()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            process = Process.Start(new ProcessStartInfo("mono", "SqlServerStandIn.exe --port " + Port + " --data \"" + dataDir + "\"")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on ")) { }
        }

        public int Port { get; private set; }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            try { Directory.Delete(dataDir, true); } catch (IOException) { }
        }
    }
}
