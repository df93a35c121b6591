// A stand-in for SQL Server for running the configurator on a machine without it: speaks TDS to
// SqlClient and hands the work to SQLite. This file holds the command line, the listener and the
// TDS messages (PRELOGIN, LOGIN7, SQL batch, RPC of sp_executesql, ATTENTION).
//   dotnet SqlServerStub.dll --db <file.sqlite> [--port N] [--script file.sql ...] [--trace]
// --trace prints every statement received and its SQLite translation to stderr.
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub;

static class Program
{
    static int Main(string[] args)
    {
        string dbFile = null;
        int port = 1433;
        var scripts = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--db") dbFile = args[++i];
            else if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--trace") Engine.Trace = true;
            else if (args[i] == "--script") while (i + 1 < args.Length && !args[i + 1].StartsWith("--")) scripts.Add(args[++i]);
            else { Console.Error.WriteLine("unknown argument " + args[i]); return 2; }
        }
        if (dbFile == null)
        {
            Console.Error.WriteLine("usage: SqlServerStub --db <file.sqlite> [--port N] [--script file.sql ...] [--trace]");
            return 2;
        }
        var engine = new Engine(dbFile);
        foreach (var file in scripts)
            foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0) continue;
                var err = engine.Run(batch, null, new Session(), new Tds(), false);
                if (err != null)
                {
                    Console.Error.WriteLine($"{file}: {err}");
                    return 1;
                }
            }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        Console.Out.Flush();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client, engine)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client, Engine engine)
    {
        try
        {
            client.NoDelay = true;
            using var ns = client.GetStream();
            var s = new Session();
            int packetSize = 4096;
            while (ReadMessage(ns) is { } m)
            {
                var (type, status, d) = m;
                if ((status & 0x18) != 0) s = new Session();   // RESETCONNECTION(SKIPTRAN): pooled connection reused
                var w = new Tds();
                switch (type)
                {
                    case 0x12: PreLogin(w); break;
                    // Login accepts any user name and password without checking them, where SQL
                    // Server refuses a login it cannot authenticate.
                    case 0x10: packetSize = Login(d, w); break;
                    case 0x01: engine.Run(Encoding.Unicode.GetString(d, SkipHeaders(d), d.Length - SkipHeaders(d)), null, s, w, false); break;
                    case 0x03: Rpc(d, engine, s, w); break;
                    // Nothing is cancelled here: messages on a connection are handled one after
                    // another, so the batch before this message has already run to its end.
                    case 0x06:   // ATTENTION: acknowledge
                        if (Engine.Trace) Console.Error.WriteLine("> ATTENTION");
                        w.Done(0xFD, 0x20, 0, 0);
                        break;
                    // Other message types, such as bulk load or transaction manager requests that
                    // SQL Server accepts, get only this error.
                    default: w.Error($"TDS message type {type} is not supported."); w.Done(0xFD, 2, 0, 0); break;
                }
                w.Send(ns, packetSize);
            }
        }
        catch (Exception e) { if (Engine.Trace || e is not IOException) Console.Error.WriteLine(e.Message); }
        finally { client.Close(); }
    }

    /// <summary>Reads one client message, reassembling its packets.</summary>
    static (int, int, byte[])? ReadMessage(Stream ns)
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        int type, status;
        do
        {
            if (!ReadFull(ns, h, 8)) return null;
            type = h[0];
            status = h[1];
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!ReadFull(ns, body, body.Length)) return null;
            ms.Write(body);
        } while ((status & 1) == 0);
        return (type, status, ms.ToArray());
    }

    static bool ReadFull(Stream s, byte[] b, int n)
    {
        for (int o = 0; o < n;)
        {
            int r = s.Read(b, o, n - o);
            if (r <= 0) return false;
            o += r;
        }
        return true;
    }

    static int SkipHeaders(byte[] d)
    {
        int n = d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;
        return n >= 4 && n <= d.Length && n < 1000 ? n : 0;
    }

    static void PreLogin(Tds w)
    {
        // VERSION 15.0.2000, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT ok, THREADID empty, MARS off.
        (int tok, byte[] data)[] opts = { (0, new byte[] { 15, 0, 7, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, Array.Empty<byte>()), (4, new byte[] { 0 }) };
        int off = opts.Length * 5 + 1;
        foreach (var (tok, data) in opts)
        {
            w.U8(tok); w.U8(off >> 8); w.U8(off); w.U8(0); w.U8(data.Length);
            off += data.Length;
        }
        w.U8(0xFF);
        foreach (var (_, data) in opts) w.Bytes(data);
    }

    static int Login(byte[] d, Tds w)
    {
        int size = BitConverter.ToInt32(d, 8);
        if (size < 512 || size > 32767) size = 4096;
        int dbOff = BitConverter.ToUInt16(d, 68), dbLen = BitConverter.ToUInt16(d, 70);
        // The database named in the login is taken as given, and every name shares the one SQLite
        // file, while SQL Server fails the login when that database does not exist.
        string db = dbLen > 0 ? Encoding.Unicode.GetString(d, dbOff, dbLen * 2) : "master";
        void Env(int type, string nv, string ov)
        {
            int p = w.Begin(0xE3);
            w.U8(type); w.BVar(nv); w.BVar(ov);
            w.End(p);
        }
        Env(1, db, "master");
        int c = w.Begin(0xE3);
        w.U8(7); w.U8(5); w.Bytes(Tds.Collation); w.U8(0);
        w.End(c);
        Env(2, "us_english", "");
        int a = w.Begin(0xAD);   // LOGINACK: SQL interface, TDS 7.4
        w.U8(1); w.Bytes(new byte[] { 0x74, 0, 0, 4 }); w.BVar("Microsoft SQL Server"); w.Bytes(new byte[] { 15, 0, 7, 0xD0 });
        w.End(a);
        Env(4, size.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
        return size;
    }

    static void Rpc(byte[] d, Engine engine, Session s, Tds w)
    {
        int p = SkipHeaders(d);
        int nl = BitConverter.ToUInt16(d, p);
        p += 2;
        string proc;
        if (nl == 0xFFFF) { proc = BitConverter.ToUInt16(d, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(d, p); p += 2; }
        else { proc = Encoding.Unicode.GetString(d, p, nl * 2); p += nl * 2; }
        p += 2;   // option flags
        var vals = new List<(string, object)>();
        try
        {
            while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF)
            {
                string name = Encoding.Unicode.GetString(d, p + 1, d[p] * 2).ToLowerInvariant();
                p += 1 + d[p] * 2 + 1;
                vals.Add((name, ReadValue(d, ref p)));
            }
            // Only sp_executesql is run; a call to any other procedure gets this error, even a
            // procedure that SQL Server has.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && !proc.Equals("sys.sp_executesql", StringComparison.OrdinalIgnoreCase))
                throw new Exception($"Could not find stored procedure '{proc}'.");
        }
        catch (Exception e)
        {
            w.Error(e.Message);
            w.Done(0xFE, 2, 0, 0);
            return;
        }
        // The second value, the parameter declarations, is skipped, so values keep the type they
        // were sent with rather than being converted to the declared types as in SQL Server.
        var pars = vals.Skip(2).ToDictionary(x => x.Item1, x => x.Item2);
        engine.Run(vals[0].Item2 as string ?? "", pars, s, w, true);
    }

    /// <summary>Reads TYPE_INFO and value of an RPC parameter as a value SQLite can bind.</summary>
    static object ReadValue(byte[] d, ref int p)
    {
        int t = d[p++];
        int len;
        switch (t)
        {
            case 0x30 or 0x32: len = 1; break;
            case 0x34: len = 2; break;
            case 0x38 or 0x3B or 0x3A or 0x7A: len = 4; break;
            case 0x7F or 0x3E or 0x3D or 0x3C: len = 8; break;
            case 0x26 or 0x68 or 0x6D or 0x6F or 0x6E or 0x24: p++; len = d[p++]; break;
            case 0x6A or 0x6C:
            {
                int scale = d[p + 2];
                p += 3;
                len = d[p++];
                if (len == 0) return DBNull.Value;
                var mag = new BigInteger(d.AsSpan(p + 1, len - 1), isUnsigned: true);
                // Decimal and numeric values become double here, so digits past about fifteen are
                // lost, where SQL Server keeps them exactly.
                double v = (double)mag / Math.Pow(10, scale) * (d[p] == 0 ? -1 : 1);
                p += len;
                return v;
            }
            case 0x28 or 0x2A:
            {
                int scale = t == 0x2A ? d[p++] : 0;
                len = d[p++];
                if (len == 0) return DBNull.Value;
                long time = 0;
                for (int i = len - 4; i >= 0 && t == 0x2A; i--) time = time * 256 + d[p + i];
                int days = d[p + len - 3] | d[p + len - 2] << 8 | d[p + len - 1] << 16;
                p += len;
                return Translator.FormatDate(new DateTime(days * TimeSpan.TicksPerDay + time * (long)Math.Pow(10, 7 - scale)));
            }
            case 0xE7 or 0xA7 or 0xEF or 0xAF or 0xA5 or 0xAD:
            {
                int max = BitConverter.ToUInt16(d, p);
                p += t is 0xA5 or 0xAD ? 2 : 7;
                byte[] b;
                if (max == 0xFFFF)
                {
                    if (BitConverter.ToInt64(d, p) == -1) { p += 8; return DBNull.Value; }
                    var ms = new MemoryStream();
                    for (p += 8; BitConverter.ToInt32(d, p) is var n && n != 0; p += 4 + n) ms.Write(d, p + 4, n);
                    p += 4;
                    b = ms.ToArray();
                }
                else
                {
                    int n = BitConverter.ToUInt16(d, p);
                    p += 2;
                    if (n == 0xFFFF) return DBNull.Value;
                    b = d[p..(p + n)];
                    p += n;
                }
                return t is 0xA5 or 0xAD ? b : t is 0xE7 or 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
            }
            case 0x63 or 0x23 or 0x22:
            {
                p += t == 0x22 ? 4 : 9;
                int n = BitConverter.ToInt32(d, p);
                p += 4;
                if (n == -1) return DBNull.Value;
                var b = d[p..(p + n)];
                p += n;
                return t == 0x22 ? b : t == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
            }
            // Parameters of types such as time, datetimeoffset, xml or table-valued types land
            // here and fail, although SQL Server accepts them.
            default: throw new Exception($"Parameter type 0x{t:X2} is not supported.");
        }
        if (len == 0) return DBNull.Value;
        var s = d.AsSpan(p, len);
        p += len;
        switch (t)
        {
            case 0x68 or 0x32: return s[0] != 0 ? 1L : 0L;
            case 0x6D or 0x3B or 0x3E: return len == 4 ? BitConverter.ToSingle(s) : BitConverter.ToDouble(s);
            case 0x24: return new Guid(s).ToString();
            case 0x6E or 0x3C or 0x7A:
                return (len == 4 ? BitConverter.ToInt32(s) : (long)BitConverter.ToInt32(s) << 32 | BitConverter.ToUInt32(s[4..])) / 10000.0;
            case 0x6F or 0x3D or 0x3A:
                var dt = len == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(s)).AddMinutes(BitConverter.ToUInt16(s[2..]))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(s)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(s[4..]) / 0.3));
                return Translator.FormatDate(dt);
            default: return len switch { 1 => (long)s[0], 2 => BitConverter.ToInt16(s), 4 => BitConverter.ToInt32(s), _ => BitConverter.ToInt64(s) };
        }
    }
}

/// <summary>A TDS token stream being built, sent as packets of type 4 (tabular result).</summary>
class Tds
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    readonly MemoryStream b = new();
    public int LastDone = -1;
    public int Length { get => (int)b.Length; set => b.SetLength(value); }

    public void U8(int v) => b.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void U32(uint v) { U16((int)v); U16((int)(v >> 16)); }
    public void U64(ulong v) { U32((uint)v); U32((uint)(v >> 32)); }
    public void Bytes(byte[] v) => b.Write(v);
    public void Str(string s) => Bytes(Encoding.Unicode.GetBytes(s));
    public void BVar(string s) { U8(s.Length); Str(s); }
    public int Begin(int token) { U8(token); U16(0); return (int)b.Length - 2; }
    public void End(int p) => Patch16(p, (int)b.Length - p - 2);
    public int Get16(int p) => b.GetBuffer()[p] | b.GetBuffer()[p + 1] << 8;
    public void Patch16(int p, int v) { b.GetBuffer()[p] = (byte)v; b.GetBuffer()[p + 1] = (byte)(v >> 8); }

    public void Done(int token, int status, int cmd, long count)
    {
        U8(token);
        LastDone = (int)b.Length;
        U16(status); U16(cmd); U64((ulong)count);
    }

    public void Error(string msg)
    {
        int p = Begin(0xAA);
        U32(50000); U8(1); U8(16);
        U16(msg.Length); Str(msg);
        BVar("SqlServerStub"); BVar("");
        U32(1);
        End(p);
    }

    public void Send(Stream ns, int packetSize)
    {
        var data = b.ToArray();
        var o = new MemoryStream();
        int max = packetSize - 8, id = 1;
        for (int p = 0; p == 0 || p < data.Length; p += max)
        {
            int n = Math.Min(max, data.Length - p);
            o.Write(new byte[] { 4, (byte)(p + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x35, (byte)id++, 0 });
            o.Write(data, p, n);
        }
        ns.Write(o.GetBuffer(), 0, (int)o.Length);
    }
}
