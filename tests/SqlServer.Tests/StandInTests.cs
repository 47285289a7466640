// Tests of the stand-in for Microsoft SQL Server (stubs/SqlServer): start SqlServerStandIn.exe under mono on a free
// loopback port with a temporary data folder, then use it through System.Data.SqlClient as the programs do.
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace SqlServer.Tests
{
    public sealed class StandInFixture : IDisposable
    {
        Process process;

        public StandInFixture()
        {
            DataDir = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N"));
            Start();
        }

        public string DataDir { get; private set; }
        public int Port { get; private set; }

        public string ConnectionString(string database)
        {
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + database + ";User ID=sa;Password=x";
        }

        public void Restart()
        {
            Stop();
            SqlConnection.ClearAllPools();
            Start();
        }

        void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string dir = Path.GetDirectoryName(typeof(StandInFixture).Assembly.Location);
            process = Process.Start(new ProcessStartInfo("mono", "SqlServerStandIn.exe --port " + Port + " --data \"" + DataDir + "\"")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on ")) { }
            if (line == null) throw new InvalidOperationException("SqlServerStandIn.exe exited before it was ready.");
        }

        void Stop()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            process.Dispose();
        }

        public void Dispose()
        {
            Stop();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }

    public class StandInTests : IClassFixture<StandInFixture>
    {
        readonly StandInFixture server;

        public StandInTests(StandInFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void ParametersTransactionsAndTypedResults()
        {
            using (var c = Open("Report"))
            {
                Scalar(c, "CREATE TABLE [dbo].[T] (id INT, name NVARCHAR(50), at DATETIME, v FLOAT)");
                var at = new DateTime(2024, 3, 1, 12, 30, 15, 250);
                Insert(c, 1, "kept", at, 2.5, true);
                Insert(c, 2, "rolled back", at, 3.5, false);
                using (var cmd = new SqlCommand("SELECT id, name, at, v FROM [dbo].[T] ORDER BY id", c))
                using (var r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal(1, r.GetInt32(0));
                    Assert.Equal("kept", r.GetString(1));
                    Assert.Equal(at, r.GetDateTime(2));
                    Assert.Equal(2.5, r.GetDouble(3));
                    Assert.False(r.Read());
                }
            }
        }

        [Fact]
        public void FailingStatementThrowsSqliteMessageAndConnectionStaysUsable()
        {
            using (var c = Open("Report"))
            {
                var e = Assert.Throws<SqlException>(() => Scalar(c, "SELEC 1"));
                Assert.Contains("near \"SELEC\": syntax error", e.Message);
                e = Assert.Throws<SqlException>(() => Scalar(c, "SELECT x FROM Missing WHERE x = @p", 1)); // the sp_executesql path
                Assert.Contains("no such table: Missing", e.Message);
                Assert.Equal(2, Scalar(c, "SELECT 1 + @p", 1));
            }
        }

        [Fact]
        public void EachDatabaseIsAFileThatSurvivesARestart()
        {
            using (var c = Open("Second"))
                Scalar(c, "CREATE TABLE Kept (n INT); INSERT INTO Kept VALUES (@p)", 7);
            Assert.True(File.Exists(Path.Combine(server.DataDir, "Second.sqlite")));
            using (var c = Open("Report"))
                Assert.Throws<SqlException>(() => Scalar(c, "SELECT n FROM Kept"));
            server.Restart();
            using (var c = Open("Second"))
                Assert.Equal(7, Scalar(c, "SELECT n FROM Kept"));
        }

        [Fact]
        public void IntegratedSecurityIsRefused()
        {
            // Mono's SqlClient already fails in GSSAPI without a Kerberos ticket; a LOGIN7 that gets through is refused too.
            var cs = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=Report;Integrated Security=true";
            Assert.Throws<SqlException>(() => new SqlConnection(cs).Open());
            using (var client = new TcpClient("127.0.0.1", server.Port))
            {
                var login = new byte[94 + 12];
                BitConverter.GetBytes(login.Length).CopyTo(login, 0);
                new byte[] { 0x04, 0, 0, 0x74 }.CopyTo(login, 4);
                login[25] = 0x80; // OptionFlags2.fIntSecurity
                BitConverter.GetBytes((ushort)94).CopyTo(login, 68);
                BitConverter.GetBytes((ushort)6).CopyTo(login, 70);
                Encoding.Unicode.GetBytes("Report").CopyTo(login, 94);
                var packet = new byte[8 + login.Length];
                packet[0] = 0x10; packet[1] = 1; packet[2] = (byte)(packet.Length >> 8); packet[3] = (byte)packet.Length;
                login.CopyTo(packet, 8);
                NetworkStream stream = client.GetStream();
                stream.Write(packet, 0, packet.Length);
                var reply = new byte[9];
                for (int n = 0, k; n < reply.Length; n += k) Assert.NotEqual(0, k = stream.Read(reply, n, reply.Length - n));
                Assert.Equal(0xAA, reply[8]); // ERROR token
            }
        }

        SqlConnection Open(string database)
        {
            var c = new SqlConnection(server.ConnectionString(database));
            c.Open();
            return c;
        }

        static object Scalar(SqlConnection c, string sql, object p = null)
        {
            using (var cmd = new SqlCommand(sql, c))
            {
                if (p != null) cmd.Parameters.AddWithValue("@p", p);
                return cmd.ExecuteScalar();
            }
        }

        static void Insert(SqlConnection c, int id, string name, DateTime at, double v, bool commit)
        {
            using (var tx = c.BeginTransaction())
            using (var cmd = new SqlCommand("INSERT INTO dbo.T (id, name, at, v) VALUES (@id, @name, @at, @v)", c, tx))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@at", at);
                cmd.Parameters.AddWithValue("@v", v);
                Assert.Equal(1, cmd.ExecuteNonQuery());
                if (commit) tx.Commit();
                else tx.Rollback();
            }
        }
    }
}
