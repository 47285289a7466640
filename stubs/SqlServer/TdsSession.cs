// Stand-in for Microsoft SQL Server: one TDS 7.4 session as System.Data.SqlClient speaks it (written from the MS-TDS
// spec and the client's observed traffic): PRELOGIN without encryption, LOGIN7 with a SQL login, SQL batches,
// RPC sp_executesql, transaction-manager requests and attention. The SQL itself runs in SqliteBridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    sealed class TdsSession
    {
        const byte PacketBatch = 0x01, PacketRpc = 0x03, PacketReply = 0x04, PacketAttention = 0x06,
            PacketTransaction = 0x0E, PacketLogin = 0x10, PacketPrelogin = 0x12;
        const byte TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);

        readonly TcpClient client;
        readonly Stream stream;
        readonly string dataDir;
        readonly int spid;
        readonly MemoryStream buffer = new MemoryStream();
        readonly BinaryWriter w;
        int packetSize = 4096;
        byte packetId;
        long transactionId;
        SqliteBridge db;
        IList<ResultColumn> columnsSent;

        public TdsSession(TcpClient client, string dataDir, int spid)
        {
            this.client = client;
            this.dataDir = dataDir;
            this.spid = spid;
            stream = client.GetStream();
            w = new BinaryWriter(buffer, Encoding.Unicode);
        }

        public void Run()
        {
            try
            {
                byte type, status;
                byte[] message;
                bool open = true;
                while (open && (message = ReadMessage(out type, out status)) != null)
                {
                    // Reset only undoes an open transaction here. SQL Server's connection reset
                    // also drops temporary objects and restores session settings and the login's
                    // database.
                    if ((status & 0x08) != 0 && db != null && db.InTransaction) db.Rollback(); // RESETCONNECTION from a pooled client
                    try { open = Handle(type, new TdsReader(message)); }
                    catch (Exception e) when (!IsDisconnect(e))
                    {
                        Error(50000, 16, "The SQL Server stand-in could not handle the request: " + e.Message);
                        Done(TokenDone, DoneError, 0, 0);
                    }
                    Send(true);
                }
            }
            catch (Exception e)
            {
                if (!IsDisconnect(e)) Console.Error.WriteLine("[{0}] session ended: {1}", spid, e);
            }
            finally
            {
                if (db != null) db.Dispose();
                client.Close();
            }
        }

        static bool IsDisconnect(Exception e)
        {
            return e is IOException || e is SocketException || e is ObjectDisposedException;
        }

        /// <summary>Answers one request message into the buffer; false when the connection is to be closed.</summary>
        bool Handle(byte type, TdsReader r)
        {
            if (db == null && (type == PacketBatch || type == PacketRpc || type == PacketTransaction))
                throw new InvalidOperationException("Login required.");
            switch (type)
            {
                case PacketPrelogin: Prelogin(); break;
                case PacketLogin: return Login(r);
                case PacketBatch: Batch(r); break;
                case PacketRpc: Rpc(r); break;
                case PacketTransaction: TransactionRequest(r); break;
                // Messages are read one after another, so an attention arrives only after the
                // request it targets has been answered. Nothing is cancelled, unlike SQL Server,
                // which stops the running request.
                case PacketAttention: Done(TokenDone, DoneAttention, 0, 0); break;
                default: throw new NotSupportedException("TDS packet type 0x" + type.ToString("X2") + " is not supported.");
            }
            return true;
        }

        // ---- requests ----

        void Prelogin()
        {
            // Options VERSION, ENCRYPTION (ENCRYPT_NOT_SUP), INSTOPT, MARS, then the terminator; offsets from the payload start.
            byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
            // With ENCRYPT_NOT_SUP, a client that requires encryption cannot connect here, whereas
            // SQL Server can offer TLS.
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                w.Write(tokens[i]);
                WriteBigEndian((ushort)offset);
                WriteBigEndian((ushort)values[i].Length);
                offset += values[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] v in values) w.Write(v);
        }

        bool Login(TdsReader r)
        {
            byte[] m = r.Data;
            bool integrated = (m[25] & 0x80) != 0; // OptionFlags2.fIntSecurity
            int requestedPacketSize = BitConverter.ToInt32(m, 8);
            // The user name and password in the login are never read, so any SQL login is
            // accepted, whereas SQL Server checks them.
            string database = LoginString(m, 68);
            if (integrated)
            {
                Error(18456, 14, "Login failed. Windows authentication (Integrated Security) is not supported by the SQL Server stand-in; use a SQL login.");
                Done(TokenDone, DoneError, 0, 0);
                return false;
            }
            if (database.Length == 0) database = "master";
            // SQLite creates the file when it is missing, so a login that names an unknown
            // database gets a new empty one instead of SQL Server's error 4060.
            try { db = new SqliteBridge(dataDir, database); }
            catch (Exception e)
            {
                Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. " + SqliteBridge.ErrorMessage(e));
                Done(TokenDone, DoneError, 0, 0);
                return false;
            }
            EnvChange(1, () => { BVarChar(database); BVarChar("master"); });
            EnvChange(7, () => { w.Write((byte)Collation.Length); w.Write(Collation); w.Write((byte)0); });
            Token(0xAD, () =>
            {
                w.Write((byte)1);                              // interface: SQL
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
                BVarChar("Microsoft SQL Server");
                w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            if (requestedPacketSize >= 512 && requestedPacketSize <= 32767)
            {
                EnvChange(4, () => { BVarChar(requestedPacketSize.ToString(CultureInfo.InvariantCulture)); BVarChar(packetSize.ToString(CultureInfo.InvariantCulture)); });
                Send(false);
                packetSize = requestedPacketSize;
            }
            Done(TokenDone, 0, 0, 0);
            return true;
        }

        static string LoginString(byte[] m, int at)
        {
            int offset = BitConverter.ToUInt16(m, at), length = BitConverter.ToUInt16(m, at + 2);
            return Encoding.Unicode.GetString(m, offset, length * 2);
        }

        void Batch(TdsReader r)
        {
            r.SkipAllHeaders();
            RunStatements(r.String(r.Remaining / 2), null, TokenDone);
        }

        void Rpc(TdsReader r)
        {
            r.SkipAllHeaders();
            while (r.Remaining > 0)
            {
                int nameLength = r.UShort();
                string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "(procedure id)") : r.String(nameLength);
                r.UShort(); // option flags
                var values = new List<object>();
                var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                while (r.Remaining > 0 && r.Peek() != 0xFF && r.Peek() != 0x80)
                {
                    string name = r.String(r.Byte());
                    r.Byte(); // status flags (by-ref output parameters are not supported)
                    object value = ReadValue(r);
                    // The second value, sp_executesql's parameter declaration list, is never
                    // parsed. Declared types are neither applied nor checked as in SQL Server, and
                    // each value goes to SQLite as ReadValue decoded it.
                    if (values.Count >= 2 && name.Length > 0) named[name] = value;
                    values.Add(value);
                }
                if (r.Remaining > 0) r.Byte(); // batch separator between RPCs
                bool ok;
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0 || !(values[0] is string))
                {
                    Error(2812, 16, "Could not find stored procedure '" + proc + "'. The SQL Server stand-in only runs sp_executesql.");
                    ok = false;
                }
                else ok = RunStatements((string)values[0], named, TokenDoneInProc);
                if (ok) { w.Write((byte)0x79); w.Write(0); } // RETURNSTATUS 0
                Done(TokenDoneProc, (ushort)((ok ? 0 : DoneError) | (r.Remaining > 0 ? DoneMore : 0)), 0, 0);
            }
        }

        void TransactionRequest(TdsReader r)
        {
            r.SkipAllHeaders();
            int request = r.UShort();
            try
            {
                // The isolation level and transaction name that follow the request type are not
                // read, so every transaction here behaves the same whatever level the client asked
                // for.
                if (request == 5) { db.Begin(); TransactionEnvChange(8); }            // TM_BEGIN_XACT
                else if (request == 7) { db.Commit(); TransactionEnvChange(9); }      // TM_COMMIT_XACT
                else if (request == 8) { db.Rollback(); TransactionEnvChange(10); }   // TM_ROLLBACK_XACT
                else throw new NotSupportedException("Transaction manager request " + request + " is not supported by the SQL Server stand-in.");
                Done(TokenDone, 0, 0, 0);
            }
            catch (Exception e)
            {
                Error(3902, 16, SqliteBridge.ErrorMessage(e));
                Done(TokenDone, DoneError, 0, 0);
            }
        }

        /// <summary>Runs a batch statement by statement; stops at the first error. Returns false on error.</summary>
        bool RunStatements(string sql, IDictionary<string, object> parameters, byte doneToken)
        {
            List<string> statements = SqliteBridge.Split(SqlRewriter.Rewrite(sql));
            ushort more = doneToken == TokenDone ? (ushort)0 : DoneMore; // DONEINPROC is always followed by DONEPROC
            if (statements.Count == 0) Done(doneToken, more, 0, 0);
            for (int i = 0; i < statements.Count; i++)
            {
                ushort status = i < statements.Count - 1 ? DoneMore : more;
                try
                {
                    bool hasColumns = false;
                    long count = db.Execute(statements[i], parameters, columns => { hasColumns = true; ColumnMetadata(columns); }, Row);
                    if (count >= 0) Done(doneToken, (ushort)(status | DoneCount), (ushort)(hasColumns ? 0xC1 : 0xC3), count);
                    else Done(doneToken, status, 0, 0);
                }
                catch (Exception e)
                {
                    // Every failure is reported as error 50000 and ends the batch. SQL Server uses
                    // specific error numbers and continues a batch after many statement-level
                    // errors, such as a constraint violation.
                    Error(50000, 16, SqliteBridge.ErrorMessage(e));
                    Done(doneToken, (ushort)(more | DoneError), 0, 0);
                    return false;
                }
            }
            return true;
        }

        // ---- parameter values (TYPE_INFO followed by the value) ----

        static object ReadValue(TdsReader r)
        {
            byte type = r.Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F:              // INTN BITN FLTN DATETIMN
                    r.Byte(); // max length
                    int length = r.Byte();
                    return length == 0 ? null : ReadFixed(r, type, length);
                case 0xE7:                                                // NVARCHAR
                {
                    int max = r.UShort();
                    r.Bytes(5); // collation
                    byte[] data = max == 0xFFFF ? ReadPlp(r) : ReadUShortLength(r);
                    return data == null ? null : Encoding.Unicode.GetString(data);
                }
                case 0x63:                                                // NTEXT (the statement of a long batch)
                {
                    r.Int();
                    r.Bytes(5);
                    int n = r.Int();
                    return n < 0 ? null : Encoding.Unicode.GetString(r.Bytes(n));
                }
                default: throw new NotSupportedException("Parameter TDS type 0x" + type.ToString("X2") + " is not supported by the SQL Server stand-in.");
            }
        }

        static object ReadFixed(TdsReader r, byte type, int length)
        {
            switch (type)
            {
                case 0x26: return length == 4 ? r.Int() : r.Long();
                case 0x68: return r.Byte() != 0;
                case 0x6D: return r.Double();
                default: // 0x6F DATETIMN: days since 1900 and 1/300 s
                    int days = r.Int();
                    long ticks = (uint)r.Int();
                    return Epoch.AddDays(days).AddMilliseconds(Math.Round(ticks * 10.0 / 3.0));
            }
        }

        static byte[] ReadUShortLength(TdsReader r)
        {
            int n = r.UShort();
            return n == 0xFFFF ? null : r.Bytes(n);
        }

        static byte[] ReadPlp(TdsReader r)
        {
            if ((ulong)r.Long() == ulong.MaxValue) return null;
            var data = new MemoryStream();
            for (int chunk = r.Int(); chunk > 0; chunk = r.Int()) data.Write(r.Bytes(chunk), 0, chunk);
            return data.ToArray();
        }

        // ---- response tokens ----

        void ColumnMetadata(IList<ResultColumn> columns)
        {
            columnsSent = columns;
            w.Write((byte)0x81);
            w.Write((ushort)columns.Count);
            foreach (ResultColumn c in columns)
            {
                w.Write(0);            // user type
                // Every column is declared nullable and every text column as NVARCHAR(MAX) with
                // the fixed collation, whereas SQL Server reports each column's real nullability,
                // type and length.
                w.Write((ushort)0x01); // flags: nullable
                switch (c.Kind)
                {
                    case ColumnKind.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                    case ColumnKind.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                    case ColumnKind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                    case ColumnKind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                    case ColumnKind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                    default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break; // NVARCHAR(MAX)
                }
                BVarChar(c.Name);
            }
        }

        void Row(object[] values)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                object v = values[i];
                if (v == null && columnsSent[i].Kind == ColumnKind.NVarChar) w.Write(ulong.MaxValue); // PLP null
                else if (v is string)
                {
                    byte[] text = Encoding.Unicode.GetBytes((string)v);
                    w.Write((long)text.Length);
                    if (text.Length > 0) { w.Write(text.Length); w.Write(text); }
                    w.Write(0);
                }
                else if (v == null) w.Write((byte)0);
                else if (v is int) { w.Write((byte)4); w.Write((int)v); }
                else if (v is long) { w.Write((byte)8); w.Write((long)v); }
                else if (v is double) { w.Write((byte)8); w.Write((double)v); }
                else if (v is bool) { w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); }
                else
                {
                    DateTime d = (DateTime)v;
                    int ticks = (int)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                    w.Write((byte)8); w.Write((d.Date - Epoch).Days); w.Write(Math.Min(ticks, 300 * 86400 - 1));
                }
            }
            if (buffer.Length >= packetSize) Send(false);
        }

        void Done(byte token, ushort status, ushort command, long count)
        {
            w.Write(token); w.Write(status); w.Write(command); w.Write(count);
        }

        void Error(int number, byte severity, string message)
        {
            Token(0xAA, () =>
            {
                w.Write(number); w.Write((byte)1); w.Write(severity);
                w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
                BVarChar("SqlServerStandIn"); BVarChar(""); w.Write(1);
            });
        }

        void EnvChange(byte type, Action values)
        {
            Token(0xE3, () => { w.Write(type); values(); });
        }

        void TransactionEnvChange(int kind)
        {
            // 8 begin: new descriptor, no old one; 9 commit / 10 rollback: no new descriptor, the old one.
            if (kind == 8) transactionId++;
            EnvChange((byte)kind, () =>
            {
                if (kind == 8) { w.Write((byte)8); w.Write(transactionId); w.Write((byte)0); }
                else { w.Write((byte)0); w.Write((byte)8); w.Write(transactionId); }
            });
        }

        void Token(byte token, Action body)
        {
            w.Write(token);
            long at = buffer.Position;
            w.Write((ushort)0);
            body();
            long end = buffer.Position;
            buffer.Position = at;
            w.Write((ushort)(end - at - 2));
            buffer.Position = end;
        }

        void BVarChar(string s)
        {
            w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s));
        }

        void WriteBigEndian(ushort v)
        {
            w.Write((byte)(v >> 8)); w.Write((byte)v);
        }

        // ---- packets ----

        /// <summary>Sends the buffered reply: full packets only, or everything with END OF MESSAGE when final.</summary>
        void Send(bool final)
        {
            w.Flush();
            byte[] data = buffer.ToArray();
            int chunk = packetSize - 8, at = 0;
            while (data.Length - at > chunk || (final && (at < data.Length || data.Length == 0)))
            {
                int n = Math.Min(chunk, data.Length - at);
                bool last = final && at + n == data.Length;
                var header = new byte[] { PacketReply, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, ++packetId, 0 };
                stream.Write(header, 0, 8);
                stream.Write(data, at, n);
                at += n;
                if (last) break;
            }
            buffer.SetLength(0);
            buffer.Write(data, at, data.Length - at);
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            do
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                status = header[1];
                int length = header[2] << 8 | header[3];
                var payload = new byte[length - 8];
                if (!ReadFully(payload, payload.Length)) return null;
                message.Write(payload, 0, payload.Length);
            } while ((status & 0x01) == 0);
            return message.ToArray();
        }

        bool ReadFully(byte[] data, int count)
        {
            for (int at = 0, n; at < count; at += n)
                if ((n = stream.Read(data, at, count - at)) <= 0) return false;
            return true;
        }
    }

    /// <summary>Little-endian reader over one request message.</summary>
    sealed class TdsReader
    {
        public readonly byte[] Data;
        int at;

        public TdsReader(byte[] data) { Data = data; }

        public int Remaining { get { return Data.Length - at; } }
        public byte Peek() { return Data[at]; }
        public byte Byte() { return Data[at++]; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(Data, at, b, 0, n); at += n; return b; }
        public int UShort() { at += 2; return BitConverter.ToUInt16(Data, at - 2); }
        public int Int() { at += 4; return BitConverter.ToInt32(Data, at - 4); }
        public long Long() { at += 8; return BitConverter.ToInt64(Data, at - 8); }
        public double Double() { at += 8; return BitConverter.ToDouble(Data, at - 8); }
        public string String(int chars) { at += chars * 2; return Encoding.Unicode.GetString(Data, at - chars * 2, chars * 2); }

        /// <summary>Skips ALL_HEADERS (total length includes itself); the transaction descriptor in it is not needed.</summary>
        public void SkipAllHeaders() { at += BitConverter.ToInt32(Data, at); }
    }
}
