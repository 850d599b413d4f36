// A stand-in for Microsoft SQL Server, for this project's programs and tests:
// one client connection: PRELOGIN (no encryption), LOGIN7, then requests either in plain TDS packets or,
// with MultipleActiveResultSets, inside the SMP session layer (MC-SMP) with a queue and a window per session.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using SqlServerStandIn.Sql;

namespace SqlServerStandIn.Tds
{
    public sealed class TdsConnection
    {
        const byte SmpSyn = 0x01, SmpAck = 0x02, SmpFin = 0x04, SmpData = 0x08;
        const byte Batch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;

        readonly Stream _net;
        readonly Server _server;
        readonly string _defaultCatalog;
        Session _session;
        int _packetSize = 4096;
        byte _packetId;
        readonly object _sendLock = new object();

        /// <summary>An SMP session: its sequence numbers, the client's window, the packets waiting for it, and a part-read message.</summary>
        sealed class Smp
        {
            public ushort Id; public uint SendSeq, PeerWindow, RecvSeq;
            public readonly Queue<byte[]> Out = new Queue<byte[]>();
            public readonly MemoryStream In = new MemoryStream();
            public readonly MemoryStream Message = new MemoryStream();
            public byte MessageType, MessageStatus; public bool Started;
        }
        readonly Dictionary<ushort, Smp> _smp = new Dictionary<ushort, Smp>();

        public TdsConnection(Stream net, Server server, string defaultCatalog) { _net = net; _server = server; _defaultCatalog = defaultCatalog; }

        public void Run()
        {
            try
            {
                var (type, _, payload) = ReadPlainMessage();
                if (type != PreLogin) return;
                bool mars = ClientAsksMars(payload);
                SendPlain(PreLoginReply(mars));
                (type, _, payload) = ReadPlainMessage();
                if (type != Login7 || !Login(payload)) return;
                if (mars) SmpLoop();
                else
                    while (true)
                    {
                        var (t, status, p) = ReadPlainMessage();
                        var reply = Handle(t, status, p);
                        if (reply != null) SendPlain(reply);
                    }
            }
            catch (EndOfStreamException) { }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally { _session?.Dispose(); _net.Dispose(); }
        }

        // ---------- plain TDS packets ----------

        void ReadExactly(byte[] b, int n) { int got = 0; while (got < n) { int r = _net.Read(b, got, n - got); if (r == 0) throw new EndOfStreamException(); got += r; } }

        (byte type, byte status, byte[] payload) ReadPlainMessage()
        {
            var ms = new MemoryStream();
            var h = new byte[8];
            byte type = 0, first = 0;
            bool start = true;
            while (true)
            {
                ReadExactly(h, 8);
                int len = h[2] << 8 | h[3];
                var body = new byte[len - 8];
                ReadExactly(body, body.Length);
                if (start) { type = h[0]; first = h[1]; start = false; }
                ms.Write(body);
                if ((h[1] & 0x01) != 0) return (type, first, ms.ToArray());
            }
        }

        /// <summary>A response message cut into TDS packets (type 4) of at most the negotiated size.</summary>
        List<byte[]> Packets(byte[] data)
        {
            var list = new List<byte[]>();
            int max = _packetSize - 8, off = 0;
            do
            {
                int n = Math.Min(max, data.Length - off);
                var p = new byte[n + 8];
                p[0] = 0x04; p[1] = (byte)(off + n >= data.Length ? 0x01 : 0x00);
                // Bytes 4 and 5 of the header carry the session id (SPID), which is always 51
                // here, where SQL Server sends the session's own id.
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[4] = 0; p[5] = 51; p[6] = ++_packetId; p[7] = 0;
                Array.Copy(data, off, p, 8, n);
                list.Add(p);
                off += n;
            } while (off < data.Length);
            return list;
        }

        void SendPlain(byte[] data)
        {
            lock (_sendLock) { foreach (var p in Packets(data)) _net.Write(p); _net.Flush(); }
        }

        // ---------- PRELOGIN and LOGIN7 ----------

        static bool ClientAsksMars(byte[] p)
        {
            for (int i = 0; i + 4 < p.Length && p[i] != 0xFF; i += 5)
                if (p[i] == 0x04) return p[(p[i + 1] << 8) | p[i + 2]] == 1;
            return false;
        }

        static byte[] PreLoginReply(bool mars)
        {
            // Encryption is answered as not supported (0x02), so the client never switches to TLS,
            // while SQL Server can encrypt the login or the whole connection; the version and
            // instance are fixed values too.
            var opts = new (byte id, byte[] data)[]
            {
                (0x00, new byte[] { 16, 0, 0x0F, 0xA0, 0, 0 }), // version 16.0.4000
                (0x01, new byte[] { 0x02 }),                       // encryption not supported
                (0x02, new byte[] { 0x00 }),                       // instance
                (0x03, new byte[0]),                               // thread id
                (0x04, new byte[] { (byte)(mars ? 1 : 0) }),       // MARS
            };
            var ms = new MemoryStream();
            int off = opts.Length * 5 + 1;
            foreach (var (id, data) in opts) { ms.WriteByte(id); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off); ms.WriteByte(0); ms.WriteByte((byte)data.Length); off += data.Length; }
            ms.WriteByte(0xFF);
            foreach (var (_, data) in opts) ms.Write(data);
            return ms.ToArray();
        }

        bool Login(byte[] p)
        {
            var r = new TdsReader(p);
            string user = r.LoginString(40), password = TdsReader.DecodePassword(p, 44), database = r.LoginString(68);
            int requested = BitConverter.ToInt32(p, 8);
            var w = new TdsWriter();
            if (!user.Equals(_server.User, StringComparison.OrdinalIgnoreCase) || password != _server.Password)
            {
                w.Error(new TsqlException(18456, 14, $"Login failed for user '{user}'."));
                w.Done(TdsWriter.DoneError);
                SendPlain(w.ToArray());
                return false;
            }
            if (database == "") database = _defaultCatalog;
            var cat = _server.Find(database);
            if (cat == null)
            {
                w.Error(new TsqlException(4060, 11, $"Cannot open database \"{database}\" requested by the login. The login failed."));
                w.Error(new TsqlException(18456, 14, $"Login failed for user '{user}'."));
                w.Done(TdsWriter.DoneError);
                SendPlain(w.ToArray());
                return false;
            }
            _session = new Session(_server, cat);
            if (requested >= 512 && requested <= 32767) _packetSize = requested;
            w.EnvChange(1, cat.Name, "master");
            w.Info(5701, $"Changed database context to '{cat.Name}'.");
            w.EnvChangeBytes(7, TdsWriter.Collation, null);
            // The language is always reported as this fixed name, where SQL Server reports the
            // login's language setting.
            w.EnvChange(2, "Español", "");
            w.LoginAck();
            w.EnvChange(4, _packetSize.ToString(), "4096");
            w.Done(0);
            var data = w.ToArray();
            int keep = _packetSize; _packetSize = 4096; // the login reply still goes in packets of the default size
            SendPlain(data);
            _packetSize = keep;
            return true;
        }

        // ---------- requests ----------

        /// <summary>Runs one request message and returns the response's token stream.</summary>
        byte[] Handle(byte type, byte status, byte[] payload)
        {
            var w = new TdsWriter();
            // Attention gets a DONE with the attention bit at once, but requests here run to their
            // end before the next message is read, so nothing is cancelled, whereas SQL Server
            // stops the request that is running.
            if (type == Attention) { w.Done(TdsWriter.DoneAttn); return w.ToArray(); }
            if ((status & 0x08) != 0) { _session.Reset(); w.EnvChangeBytes(18, null, null); }
            long tranBefore = _session.TransactionId;
            string dbBefore = _session.Current.Name;
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            try
            {
                switch (type)
                {
                    case Batch:
                        {
                            var sql = Encoding.Unicode.GetString(payload, r.Pos, payload.Length - r.Pos);
                            Log("batch", sql);
                            Guard(w, () => new Interpreter(_session, w).ExecuteBatch(sql), out bool failed);
                            EnvChanges(w, tranBefore, dbBefore);
                            w.Done(failed ? TdsWriter.DoneError : (ushort)0);
                            break;
                        }
                    case Rpc: RunRpc(r, w, tranBefore, dbBefore); break;
                    case TransactionManager:
                        {
                            Guard(w, () => TransactionRequest(r), out bool failed);
                            EnvChanges(w, tranBefore, dbBefore);
                            w.Done(failed ? TdsWriter.DoneError : (ushort)0);
                            break;
                        }
                    default:
                        w.Error(new TsqlException(4002, 16, $"The incoming tabular data stream (TDS) protocol stream is incorrect (type 0x{type:X2})."));
                        w.Done(TdsWriter.DoneError);
                        break;
                }
            }
            catch (TsqlException e) { w.Error(e); w.Done(TdsWriter.DoneError); }
            return w.ToArray();
        }

        static readonly bool Verbose = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_LOG") == "1";
        static void Log(string what, string text) { if (Verbose) Console.Error.WriteLine($"[{what}] {text}"); }

        /// <summary>Runs an action; an error becomes an ERROR token (bugs of the stand-in too, with number 50000).</summary>
        void Guard(TdsWriter w, Action run, out bool failed)
        {
            failed = false;
            try { run(); }
            catch (TsqlException e) { failed = true; Log("error", e.Number + " " + e.Message); w.Error(e); }
            catch (Exception e) when (e is not IOException)
            {
                failed = true;
                Console.Error.WriteLine("stand-in failure: " + e);
                w.Error(new TsqlException(50000, 16, "SQL Server stand-in: " + e.Message));
            }
        }

        void RunRpc(TdsReader r, TdsWriter w, long tranBefore, string dbBefore)
        {
            while (r.More)
            {
                ushort nameLen = r.U16();
                string proc = nameLen == 0xFFFF ? null : r.Unicode(nameLen);
                int procId = nameLen == 0xFFFF ? r.U16() : 0;
                r.U16(); // option flags
                var ps = new List<(string name, Var value, TdsReader.TypeInfo ti)>();
                while (r.More && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
                {
                    string name = r.BVarChar().Trim();
                    byte flags = r.U8();
                    var ti = r.ReadTypeInfo();
                    var value = r.ReadValue(ti);
                    ps.Add((name, new Var { Type = ti.Type, Value = SqlType.ToSqlite(value), Output = (flags & 0x01) != 0 }, ti));
                }
                bool last = !r.More;
                if (!last) r.U8(); // batch separator
                int rc = 0;
                w.InProc = true;
                Guard(w, () =>
                {
                    var interp = new Interpreter(_session, w);
                    if (procId == 10 || (proc != null && proc.Trim('[', ']').Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)))
                    {
                        var sql = ps.Count > 0 ? Functions.ToText(ps[0].value.Value) : "";
                        Log("rpc", sql);
                        var vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
                        // Index 1, the parameter declaration string, is skipped, so parameter
                        // types come only from each value's TYPE_INFO, whereas SQL Server checks
                        // and converts the values against that declaration.
                        for (int i = 2; i < ps.Count; i++) vars["@" + ps[i].name.TrimStart('@')] = ps[i].value;
                        interp.ExecuteBatch(sql, vars);
                    }
                    else if (proc == null) throw new TsqlException(2812, 16, $"The SQL Server stand-in does not run system procedure number {procId}.");
                    else
                    {
                        Log("proc", proc);
                        rc = interp.CallProcedure(proc, ps.ConvertAll(p => (p.name == "" ? null : p.name, p.value)));
                    }
                }, out bool failed);
                w.InProc = false;
                for (int i = 0; i < ps.Count; i++)
                    if (ps[i].value.Output)
                        w.ReturnValue(i, ps[i].name.StartsWith("@") ? ps[i].name : "@" + ps[i].name, ps[i].ti.Type, ps[i].ti.Type.FromSqlite(ps[i].value.Value));
                w.ReturnStatus(rc);
                if (last) EnvChanges(w, tranBefore, dbBefore);
                w.DoneToken(0xFE, (ushort)((failed ? TdsWriter.DoneError : 0) | (last ? 0 : TdsWriter.DoneMore)), 0, 0);
            }
        }

        void TransactionRequest(TdsReader r)
        {
            ushort kind = r.U16();
            switch (kind)
            {
                case 5: r.U8(); r.BVarChar(); _session.Begin(); break;
                case 7: case 8:
                    {
                        r.BVarChar();
                        byte flags = r.More ? r.U8() : (byte)0;
                        if (kind == 7) { if (_session.TranCount > 1) _session.TranCount = 1; _session.Commit(); }
                        else _session.Rollback();
                        if ((flags & 0x01) != 0) { r.U8(); r.BVarChar(); _session.Begin(); }
                        break;
                    }
                // A save point request is accepted and does nothing, so a later rollback cannot
                // return to it, unlike SQL Server, which records the save point.
                case 9: break; // save point: not kept
                // Kinds other than 5, 7, 8 and 9, such as the distributed-transaction requests,
                // fail with error 8509 here, while SQL Server handles them.
                default: throw new TsqlException(8509, 16, $"The SQL Server stand-in does not handle transaction request {kind}.");
            }
        }

        /// <summary>Tells the client of a changed database or transaction (ENVCHANGE 1, 8, 9, 10).</summary>
        void EnvChanges(TdsWriter w, long tranBefore, string dbBefore)
        {
            if (_session.Current.Name != dbBefore) w.EnvChange(1, _session.Current.Name, dbBefore);
            long now = _session.TransactionId;
            if (now == tranBefore) return;
            if (tranBefore != 0) w.EnvChangeBytes(_session.LastEndWasRollback ? (byte)10 : (byte)9, null, BitConverter.GetBytes(tranBefore));
            if (now != 0) w.EnvChangeBytes(8, BitConverter.GetBytes(now), null);
        }

        // ---------- MARS: the SMP session layer ----------

        void SmpLoop()
        {
            var h = new byte[16];
            while (true)
            {
                ReadExactly(h, 16);
                if (h[0] != 0x53) throw new IOException("not an SMP packet");
                byte flags = h[1];
                ushort sid = BitConverter.ToUInt16(h, 2);
                uint len = BitConverter.ToUInt32(h, 4), seq = BitConverter.ToUInt32(h, 8), wnd = BitConverter.ToUInt32(h, 12);
                var data = new byte[len - 16];
                ReadExactly(data, data.Length);
                if ((flags & SmpSyn) != 0) { _smp[sid] = new Smp { Id = sid, PeerWindow = wnd }; continue; }
                if (!_smp.TryGetValue(sid, out var s)) continue;
                if ((flags & SmpFin) != 0) { _smp.Remove(sid); continue; }
                lock (_sendLock) s.PeerWindow = wnd;
                if ((flags & SmpData) != 0)
                {
                    s.RecvSeq = seq;
                    SendSmp(s, SmpAck, null); // grant the client a window for its next packets
                    s.In.Write(data);
                    foreach (var (type, status, payload) in Messages(s))
                    {
                        var reply = Handle(type, status, payload);
                        lock (_sendLock) foreach (var p in Packets(reply)) s.Out.Enqueue(p);
                    }
                }
                Flush(s);
            }
        }

        /// <summary>The complete TDS messages received so far on a session.</summary>
        static List<(byte, byte, byte[])> Messages(Smp s)
        {
            var done = new List<(byte, byte, byte[])>();
            var buf = s.In.ToArray();
            int off = 0;
            while (buf.Length - off >= 8)
            {
                int len = buf[off + 2] << 8 | buf[off + 3];
                if (buf.Length - off < len) break;
                if (!s.Started) { s.MessageType = buf[off]; s.MessageStatus = buf[off + 1]; s.Started = true; }
                s.Message.Write(buf, off + 8, len - 8);
                if ((buf[off + 1] & 0x01) != 0)
                {
                    done.Add((s.MessageType, s.MessageStatus, s.Message.ToArray()));
                    s.Message.SetLength(0); s.Started = false;
                }
                off += len;
            }
            s.In.SetLength(0);
            s.In.Write(buf, off, buf.Length - off);
            return done;
        }

        /// <summary>Sends a session's queued packets while the client's window allows.</summary>
        void Flush(Smp s)
        {
            lock (_sendLock)
            {
                while (s.Out.Count > 0 && s.SendSeq + 1 <= s.PeerWindow)
                {
                    s.SendSeq++;
                    SendSmp(s, SmpData, s.Out.Dequeue());
                }
                _net.Flush();
            }
        }

        void SendSmp(Smp s, byte flags, byte[] data)
        {
            var h = new byte[16];
            h[0] = 0x53; h[1] = flags;
            BitConverter.GetBytes(s.Id).CopyTo(h, 2);
            BitConverter.GetBytes((uint)(16 + (data?.Length ?? 0))).CopyTo(h, 4);
            BitConverter.GetBytes(s.SendSeq).CopyTo(h, 8);
            BitConverter.GetBytes(s.RecvSeq + 4).CopyTo(h, 12);
            lock (_sendLock)
            {
                _net.Write(h);
                if (data != null) _net.Write(data);
                if (flags != SmpData) _net.Flush();
            }
        }
    }
}
