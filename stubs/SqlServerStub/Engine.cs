// A stand-in for SQL Server for running the configurator on a machine without it: speaks TDS to
// SqlClient and hands the work to SQLite. This file runs translated statements on SQLite and
// writes their results as TDS tokens.
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStub;

/// <summary>Per-connection SET options.</summary>
class Session { public bool FmtOnly, NoBrowse, NoCount; }

enum T { Int, BigInt, Bit, Float, DateTime, NVarChar, NVarMax, VarBinary }

class Engine
{
    const int More = 1, Error = 2, Count = 0x10;
    public static bool Trace;
    readonly SqliteConnection db;
    Dictionary<string, string> colTypes;

    public Engine(string file)
    {
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
        db.Open();
        // SQL Server's default collation is case-insensitive beyond ASCII too (Cyrillic names).
        db.CreateCollation("NOCASE", (a, b) => string.Compare(a, b, StringComparison.OrdinalIgnoreCase));
        LoadSchema();
    }

    void LoadSchema()
    {
        colTypes = new(StringComparer.OrdinalIgnoreCase);
        using var cmd = new SqliteCommand("SELECT p.name, p.type FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type='table'", db);
        using var r = cmd.ExecuteReader();
        while (r.Read()) colTypes.TryAdd(r.GetString(0), r.GetString(1));
    }

    /// <summary>Runs a batch (or the statement of sp_executesql when rpc) and writes its tokens to w.
    /// Returns the error message if a statement failed.</summary>
    public string Run(string sql, Dictionary<string, object> pars, Session s, Tds w, bool rpc)
    {
        lock (db)
        {
            int doneTok = rpc ? 0xFF : 0xFD;
            if (Trace) Console.Error.WriteLine("> " + sql);
            int mark = w.Length;
            var saved = (s.FmtOnly, s.NoBrowse, s.NoCount);
            try
            {
                foreach (var toks in Translator.Split(Translator.Tokenize(sql)))
                {
                    mark = w.Length;
                    var st = Translator.Translate(toks, n => colTypes.GetValueOrDefault(n),
                        p => pars != null && pars.TryGetValue(p, out var v) && v is string);
                    if (Trace) Console.Error.WriteLine("  = " + st.Sql);
                    RunOne(st, pars, s, w, doneTok);
                }
            }
            catch (Exception e)
            {
                // SQLite's own text, without Microsoft.Data.Sqlite's "SQLite Error 1: '…'." wrapping
                var msg = e is SqliteException ? Regex.Replace(e.Message, @"^SQLite Error \d+: '(.*)'\.$", "$1", RegexOptions.Singleline) : e.Message;
                if (Trace) Console.Error.WriteLine("  ! " + msg);
                w.Length = mark;   // drop a half-written result
                w.Error(msg);
                w.Done(rpc ? 0xFE : 0xFD, Error, 0, 0);
                return msg;
            }
            finally
            {
                // SET inside sp_executesql lasts only for that call, as in SQL Server
                if (rpc) (s.FmtOnly, s.NoBrowse, s.NoCount) = saved;
            }
            if (rpc)
            {
                w.U8(0x79); w.U32(0);   // RETURNSTATUS
                w.Done(0xFE, 0, 0, 0);
            }
            else if (w.LastDone >= 0) w.Patch16(w.LastDone, w.Get16(w.LastDone) & ~More);
            else w.Done(0xFD, 0, 0, 0);
            return null;
        }
    }

    void RunOne(Stmt st, Dictionary<string, object> pars, Session s, Tds w, int doneTok)
    {
        if (st.Kind == "SET" && st.Toks.Count > 2)
        {
            bool on = st.Toks[^1].Is("ON");
            switch (st.Toks[1].S.ToUpperInvariant())
            {
                case "FMTONLY": s.FmtOnly = on; break;
                case "NO_BROWSETABLE": s.NoBrowse = on; break;
                case "NOCOUNT": s.NoCount = on; break;
            }
        }
        if (st.Sql == null || (s.FmtOnly && st.Kind != "SELECT")) return;
        using var cmd = new SqliteCommand(st.Sql, db);
        if (pars != null)
            foreach (var kv in pars) cmd.Parameters.AddWithValue(kv.Key, kv.Value);
        using var r = cmd.ExecuteReader();
        int cur = st.Kind switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
        if (r.FieldCount == 0)
        {
            if (cur == 0) LoadSchema();
            w.Done(doneTok, More | (cur != 0 && !s.NoCount ? Count : 0), cur, cur != 0 ? r.RecordsAffected : 0);
            return;
        }
        int n = r.FieldCount;
        bool useCols = st.Cols != null && st.Cols.Count == n;
        var names = new string[n];
        var decl = new string[n];
        for (int i = 0; i < n; i++)
        {
            names[i] = useCols ? st.Cols[i].Name : r.GetName(i);
            decl[i] = useCols ? st.Cols[i].Hint : null;
            string d = r.GetDataTypeName(i);
            // Without a declared type Microsoft.Data.Sqlite names the storage class of the current value.
            if (decl[i] == null && d is not ("INTEGER" or "REAL" or "TEXT" or "BLOB")) decl[i] = d;
        }
        DataTable schema = s.NoBrowse ? r.GetSchemaTable() : null;
        var rows = new List<object[]>();
        while (r.Read())
        {
            var v = new object[n];
            r.GetValues(v);
            rows.Add(v);
        }
        var types = new T[n];
        for (int i = 0; i < n; i++)
        {
            types[i] = TypeOf(decl[i]) ?? Infer(rows, i);
            if (types[i] == T.NVarChar && rows.Any(x => x[i] is string str && str.Length > 4000)) types[i] = T.NVarMax;
        }
        WriteMeta(w, names, types, schema);
        if (!s.FmtOnly)
            foreach (var row in rows)
            {
                w.U8(0xD1);
                for (int i = 0; i < n; i++) WriteValue(w, types[i], row[i]);
            }
        w.Done(doneTok, More | (s.NoCount ? 0 : Count), cur, s.FmtOnly ? 0 : rows.Count);
    }

    static T? TypeOf(string t)
    {
        if (t == null) return null;
        t = t.ToLowerInvariant();
        // Uniqueidentifier and xml columns are sent as nvarchar here, whereas SQL Server sends
        // them with their own types, so SqlClient returns strings instead of Guid or SqlXml
        // values.
        if (Translator.IsTextType(t) || t is "xml" or "uniqueidentifier" or "sysname") return T.NVarChar;
        if (t.Contains("bigint")) return T.BigInt;
        if (t.Contains("int")) return T.Int;
        if (t is "bit" or "bool" or "boolean") return T.Bit;
        // Every date or time column goes out as 8-byte datetime here, while SQL Server gives date,
        // time and datetime2 their own types for newer clients.
        if (t.Contains("date") || t.Contains("time")) return T.DateTime;
        // Decimal, numeric and money become 8-byte floats in this stub, so SqlClient returns
        // double. SQL Server sends exact decimal or money types, which come back as decimal.
        if (t is "float" or "real" or "double" or "decimal" or "numeric" or "money" or "smallmoney") return T.Float;
        if (t.Contains("binary") || t is "image" or "blob") return T.VarBinary;
        return null;
    }

    static T Infer(List<object[]> rows, int i)
    {
        var vals = rows.Select(x => x[i]).Where(v => v is not DBNull).ToList();
        if (vals.Any(v => v is string)) return T.NVarChar;
        if (vals.Any(v => v is byte[])) return T.VarBinary;
        if (vals.Any(v => v is double)) return T.Float;
        if (vals.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue))) return T.BigInt;
        return T.Int;
    }

    static void WriteMeta(Tds w, string[] names, T[] types, DataTable schema)
    {
        var tables = new List<string>();
        var info = new List<(int table, int status, string baseName)>();
        w.U8(0x81);
        w.U16(names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            int flags = 0x09;   // nullable, updatable
            if (schema != null)
            {
                var sr = schema.Rows[i];
                string tab = sr["BaseTableName"] as string, col = sr["BaseColumnName"] as string;
                bool key = sr["IsKey"] is true, ident = sr["IsAutoIncrement"] is true;
                if (string.IsNullOrEmpty(tab)) { info.Add((0, 0x04, null)); flags = 0x01; }
                else
                {
                    if (!tables.Contains(tab, StringComparer.OrdinalIgnoreCase)) tables.Add(tab);
                    int ti = tables.FindIndex(x => x.Equals(tab, StringComparison.OrdinalIgnoreCase)) + 1;
                    bool diff = col != null && col != names[i];
                    info.Add((ti, (key ? 0x08 : 0) | (diff ? 0x20 : 0), diff ? col : null));
                    if (key || sr["AllowDBNull"] is false) flags &= ~1;
                    if (ident) flags = (flags & ~0x08) | 0x10;
                }
            }
            w.U32(0);
            w.U16(flags);
            switch (types[i])
            {
                case T.Int: w.U8(0x26); w.U8(4); break;
                case T.BigInt: w.U8(0x26); w.U8(8); break;
                case T.Bit: w.U8(0x68); w.U8(1); break;
                case T.Float: w.U8(0x6D); w.U8(8); break;
                case T.DateTime: w.U8(0x6F); w.U8(8); break;
                case T.VarBinary: w.U8(0xA5); w.U16(0xFFFF); break;
                // Every non-max text column is announced as 8000 bytes long whatever its declared
                // size, while SQL Server reports the column's declared length.
                default: w.U8(0xE7); w.U16(types[i] == T.NVarMax ? 0xFFFF : 8000); w.Bytes(Tds.Collation); break;
            }
            w.BVar(names[i]);
        }
        if (schema == null) return;
        int p = w.Begin(0xA4);   // TABNAME: one-part names
        foreach (var t in tables) { w.U8(1); w.U16(t.Length); w.Str(t); }
        w.End(p);
        p = w.Begin(0xA5);   // COLINFO
        for (int i = 0; i < info.Count; i++)
        {
            w.U8(i + 1); w.U8(info[i].table); w.U8(info[i].status);
            if (info[i].baseName != null) w.BVar(info[i].baseName);
        }
        w.End(p);
    }

    static void WriteValue(Tds w, T t, object v)
    {
        var inv = CultureInfo.InvariantCulture;
        if (v is DBNull)
        {
            if (t == T.NVarChar) w.U16(0xFFFF);
            else if (t is T.NVarMax or T.VarBinary) w.U64(ulong.MaxValue);
            else w.U8(0);
            return;
        }
        switch (t)
        {
            case T.Int: w.U8(4); w.U32((uint)Convert.ToInt32(v, inv)); break;
            case T.BigInt: w.U8(8); w.U64((ulong)Convert.ToInt64(v, inv)); break;
            case T.Bit:
                w.U8(1);
                w.U8(v is string bs ? (bs == "1" || bs.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : Convert.ToDouble(v, inv) != 0 ? 1 : 0);
                break;
            case T.Float: w.U8(8); w.U64((ulong)BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, inv))); break;
            case T.DateTime:
            {
                var d = v is string ds ? Translator.ParseDate(ds) : Convert.ToDateTime(v, inv);
                long ms = (long)Math.Round((d - d.Date).TotalMilliseconds);
                int days = (d.Date - new DateTime(1900, 1, 1)).Days, ticks = (int)Math.Round(ms * 0.3);
                if (ticks >= 300 * 86400) { days++; ticks = 0; }
                w.U8(8); w.U32((uint)days); w.U32((uint)ticks);
                break;
            }
            case T.NVarChar:
            {
                var s = Convert.ToString(v, inv);
                w.U16(s.Length * 2); w.Str(s);
                break;
            }
            default:
            {
                var b = v as byte[] ?? (t == T.VarBinary ? Encoding.UTF8 : Encoding.Unicode).GetBytes(Convert.ToString(v, inv));
                w.U64((ulong)b.Length);
                if (b.Length > 0) { w.U32((uint)b.Length); w.Bytes(b); }
                w.U32(0);
                break;
            }
        }
    }
}
