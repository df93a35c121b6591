// A stand-in for SQL Server for running the configurator on a machine without it: speaks TDS to
// SqlClient and hands the work to SQLite. This file turns T-SQL text into SQLite statements.
using System.Globalization;
using System.Text;

namespace SqlServerStub;

enum K { Word, Name, Str, Num, Param, Op, LP, RP, Comma, Semi }

record struct Tok(K K, string S)
{
    public bool Is(string w) => (K == K.Word || K == K.Op) && string.Equals(S, w, StringComparison.OrdinalIgnoreCase);
    public bool IsAny(params string[] ws) => ws.Any(Is);
    public bool IsIdent => K == K.Word || K == K.Name;
}

/// <summary>One translated statement. Sql is null for statements the server handles itself (SET, BEGIN TRAN...).</summary>
class Stmt
{
    public string Kind = "", Sql;
    public List<Tok> Toks;
    public List<(string Name, string Hint)> Cols;   // names and type hints of the first select list, null if it has *
}

static class Translator
{
    static readonly string[] Starters = { "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "CREATE", "DROP", "ALTER",
        "TRUNCATE", "BEGIN", "COMMIT", "ROLLBACK", "USE", "PRINT", "DECLARE", "EXEC", "EXECUTE" };
    static readonly string[] SelectEnd = { "FROM", "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "EXCEPT", "INTERSECT", "INTO", "LIMIT" };
    static readonly string[] Compound = { "UNION", "ALL", "EXCEPT", "INTERSECT" };

    public static List<Tok> Tokenize(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? n : e + 2;
                continue;
            }
            int st = i;
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder();
                for (i++; i < n; i++)
                {
                    if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i++; } else break; }
                    else sb.Append(s[i]);
                }
                if (i >= n) throw new Exception("Unclosed quotation mark after the character string '" + sb + "'.");
                i++;
                r.Add(new Tok(K.Str, sb.ToString()));
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                for (i++; i < n; i++)
                {
                    if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i++; } else break; }
                    else sb.Append(s[i]);
                }
                // An unclosed [ or " runs to the end of the text without an error, where SQL
                // Server reports one.
                i++;
                r.Add(new Tok(K.Name, sb.ToString()));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1]) && !(r.Count > 0 && (r[^1].IsIdent || r[^1].K == K.RP))))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                // An exponent only when digits follow, so "1ORDER" or "1ELSE" split as SQL Server reads them.
                if (i + 1 < n && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < n && char.IsDigit(s[i + 2]))))
                    for (i += 2; i < n && char.IsDigit(s[i]); i++) { }
                r.Add(new Tok(K.Num, s[st..i]));
            }
            else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
            {
                i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '@' || s[i] == '$')) i++;
                r.Add(c == '@' ? new Tok(K.Param, s[st..i].ToLowerInvariant()) : new Tok(K.Word, s[st..i]));
            }
            else
            {
                i++;
                if (i < n && "<>!=|".Contains(c) && "=>|<".Contains(s[i]) && !(c == '=' && s[i] != '=')) i++;
                string op = s[st..i];
                r.Add(op switch
                {
                    "(" => new Tok(K.LP, op), ")" => new Tok(K.RP, op), "," => new Tok(K.Comma, op), ";" => new Tok(K.Semi, op),
                    _ => new Tok(K.Op, op)
                });
            }
        }
        return r;
    }

    /// <summary>Splits a batch into statements at ';' and at the keywords that begin a statement.</summary>
    public static List<List<Tok>> Split(List<Tok> toks)
    {
        var all = new List<List<Tok>>();
        var cur = new List<Tok>();
        int depth = 0;
        foreach (var t in toks)
        {
            if (t.K == K.LP) depth++;
            if (t.K == K.RP) depth--;
            if (t.K == K.Semi && depth <= 0)
            {
                if (cur.Count > 0) all.Add(cur);
                cur = new List<Tok>();
                continue;
            }
            if (depth == 0 && cur.Count > 0 && t.K == K.Word && t.IsAny(Starters))
            {
                var prev = cur[^1];
                bool cont = (prev.Is("ON") && t.IsAny("DELETE", "UPDATE"))
                    || (t.Is("SELECT") && (prev.IsAny(Compound) || cur[0].IsAny("INSERT", "WITH")))
                    || (t.Is("SET") && cur[0].Is("UPDATE"));
                if (!cont)
                {
                    all.Add(cur);
                    cur = new List<Tok>();
                }
            }
            cur.Add(t);
        }
        if (cur.Count > 0) all.Add(cur);
        return all;
    }

    static int Match(List<Tok> t, int lp)
    {
        int d = 0;
        for (int i = lp; i < t.Count; i++)
        {
            if (t[i].K == K.LP) d++;
            else if (t[i].K == K.RP && --d == 0) return i;
        }
        throw new Exception("Incorrect syntax: missing ')'.");
    }

    /// <summary>Translates one statement. colType gives the declared type of a column name (or null),
    /// isText tells whether a parameter holds text.</summary>
    public static Stmt Translate(List<Tok> t, Func<string, string> colType, Func<string, bool> isText)
    {
        var st = new Stmt { Toks = t };
        if (t[0].K == K.LP) st.Kind = "SELECT";
        else st.Kind = t[0].S.ToUpperInvariant();
        if (st.Kind is "SET" or "BEGIN" or "COMMIT" or "ROLLBACK" or "USE" or "PRINT") return st;
        t = new List<Tok>(t);
        // A TRUNCATE becomes a plain DELETE, so a SQLite AUTOINCREMENT counter goes on from its
        // last value, where SQL Server's TRUNCATE resets the identity to its seed.
        if (st.Kind == "TRUNCATE") { st.Kind = "DELETE"; t[0] = new Tok(K.Word, "DELETE"); t[1] = new Tok(K.Word, "FROM"); }
        if (st.Kind == "DELETE" && t.Count > 1 && !t[1].Is("FROM")) t.Insert(1, new Tok(K.Word, "FROM"));
        if (st.Kind == "INSERT" && t.Count > 1 && !t[1].Is("INTO")) t.Insert(1, new Tok(K.Word, "INTO"));
        if (st.Kind == "CREATE" && t.Count > 2 && t[1].Is("TABLE")) t = CreateTable(t);
        StripCompoundParens(t);
        MoveTop(t);
        if (t.Count > 0 && t[0].Is("SELECT")) st.Cols = new();
        var ctx = new Ctx(t, colType, isText);
        var o = new List<Tok>();
        // Rewrite every select list: "Alias=expr" becomes "expr AS Alias"; record names and hints of the first one.
        for (int i = 0; i < t.Count; i++)
        {
            o.Add(t[i]);
            if (!t[i].Is("SELECT")) continue;
            int j = i + 1;
            while (j < t.Count && t[j].IsAny("DISTINCT", "ALL")) o.Add(t[j++]);
            int a = j, d = 0;
            for (; j <= t.Count; j++)
            {
                bool end = j == t.Count || (d == 0 && (t[j].K is K.Comma or K.Semi || (t[j].K == K.Word && t[j].IsAny(SelectEnd)))) || (t[j].K == K.RP && d == 0);
                if (!end) { if (t[j].K == K.LP) d++; else if (t[j].K == K.RP) d--; continue; }
                var col = Item(ctx, a, j, o);
                if (i == 0 && st.Cols != null) { if (col == null) st.Cols = null; else st.Cols.Add(col.Value); }
                if (j < t.Count && t[j].K == K.Comma) { o.Add(t[j]); a = j + 1; continue; }
                break;
            }
            i = j - 1;
        }
        st.Sql = Emit(new Ctx(o, colType, isText), 0, o.Count);
        return st;
    }

    record Ctx(List<Tok> T, Func<string, string> ColType, Func<string, bool> IsText);

    /// <summary>Copies one select item to o as "expr AS alias"; returns its result name and type hint, null for *.</summary>
    static (string, string)? Item(Ctx c, int a, int b, List<Tok> o)
    {
        var t = c.T;
        if (a >= b) return ("", null);
        string alias = null;
        int ea = a, eb = b;
        if (b - a >= 3 && t[a].IsIdent && t[a + 1].K == K.Op && t[a + 1].S == "=") { alias = t[a].S; ea = a + 2; }
        else if (b - a >= 3 && t[b - 2].Is("AS") && (t[b - 1].IsIdent || t[b - 1].K == K.Str)) { alias = t[b - 1].S; eb = b - 2; }
        else if (b - a >= 2 && t[b - 1].IsIdent && (t[b - 2].IsIdent || t[b - 2].K is K.RP or K.Str or K.Num) && !t[b - 1].Is("END"))
        { alias = t[b - 1].S; eb = b - 1; }
        for (int k = ea; k < eb; k++) o.Add(t[k]);
        if (alias != null) { o.Add(new Tok(K.Word, "AS")); o.Add(new Tok(K.Name, alias)); }
        if (t[eb - 1].K == K.Op && t[eb - 1].S == "*" && (eb - 1 == ea || t[eb - 2].S == ".")) return null;
        string name = alias ?? "";
        bool simple = t[ea].IsIdent;
        for (int k = ea + 1; k < eb; k++) simple &= (k - ea) % 2 == 1 ? t[k].S == "." : t[k].IsIdent;
        if (alias == null && simple) name = t[eb - 1].S;
        return (name, Hint(c, ea, eb));
    }

    /// <summary>The SQL Server type of an expression where SQLite cannot tell it: literals, CAST, COUNT, MIN/MAX of a column, concatenation.</summary>
    static string Hint(Ctx c, int a, int b)
    {
        var t = c.T;
        while (b - a > 2 && t[a].K == K.LP && Match(t, a) == b - 1) { a++; b--; }
        if (b - a == 1 && t[a].K == K.Str) return "nvarchar";
        if (t[a].K == K.Op && t[a].S == "-" && b - a == 2) a++;
        // A literal with a decimal point is hinted as float, where SQL Server types 1.5 as decimal
        // and only e-notation as float.
        if (b - a == 1 && t[a].K == K.Num)
            return t[a].S.Contains('.') || t[a].S.Contains('e') || t[a].S.Contains('E') ? "float" : long.TryParse(t[a].S, out var v) && v <= int.MaxValue ? "int" : "bigint";
        if (b - a >= 3 && t[a].K == K.Word && t[a + 1].K == K.LP && Match(t, a + 1) == b - 1)
        {
            string f = t[a].S.ToUpperInvariant();
            if (f == "CAST")
            {
                for (int k = b - 2; k > a; k--) if (t[k].Is("AS")) return t[k + 1].S.ToLowerInvariant();
            }
            if (f == "COUNT") return "int";
            if (f is "GETDATE" or "DATEADD" or "SYSDATETIME") return "datetime";
            if (f == "COUNT_BIG") return "bigint";
            if (f is "MIN" or "MAX" or "SUM" && t[b - 2].IsIdent) return c.ColType(t[b - 2].S);
        }
        for (int k = a; k < b; k++) if (t[k].S == "+" && t[k].K == K.Op && IsConcat(c, k)) return "nvarchar";
        return null;
    }

    static bool IsConcat(Ctx c, int k)
    {
        bool Text(int i) => i >= 0 && i < c.T.Count && (c.T[i].K == K.Str
            || (c.T[i].IsIdent && (!(i + 1 < c.T.Count && c.T[i + 1].K == K.LP)) && IsTextType(c.ColType(c.T[i].S)))
            || (c.T[i].K == K.Param && c.IsText(c.T[i].S)));
        // text + number is an addition in SQL Server (the text is converted to int)
        if (c.T[k - 1].K == K.Num || (k + 1 < c.T.Count && c.T[k + 1].K == K.Num)) return false;
        return Text(k - 1) || Text(k + 1 < c.T.Count - 2 && c.T[k + 2].S == "." ? k + 3 : k + 1);
    }

    public static bool IsTextType(string t) => t != null && (t.Contains("char", StringComparison.OrdinalIgnoreCase) || t.Contains("text", StringComparison.OrdinalIgnoreCase));

    /// <summary>"(SELECT …) UNION (SELECT …) ORDER BY x": SQLite refuses parenthesised compound members.</summary>
    static void StripCompoundParens(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].K != K.LP || i + 1 >= t.Count || !t[i + 1].Is("SELECT") || !(i == 0 || t[i - 1].IsAny(Compound))) continue;
            int j = Match(t, i);
            if (j + 1 < t.Count && !t[j + 1].IsAny("UNION", "EXCEPT", "INTERSECT", "ORDER")) continue;
            t.RemoveAt(j);
            t.RemoveAt(i);
            i--;
        }
    }

    /// <summary>SELECT TOP n … → SELECT … LIMIT n at the end of that select.</summary>
    static void MoveTop(List<Tok> t)
    {
        for (int i = 1; i < t.Count; i++)
        {
            if (!t[i].Is("TOP") || !(t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT"))) continue;
            int e = i + 2;
            Tok n = t[i + 1];
            if (n.K == K.LP) { n = t[i + 2]; e = i + 4; }
            t.RemoveRange(i, e - i);
            int d = 0, j = i;
            for (; j < t.Count; j++)
            {
                if (t[j].K == K.LP) d++;
                else if (t[j].K == K.RP && --d < 0) break;
                else if (t[j].K == K.Semi && d == 0) break;
            }
            t.InsertRange(j, new[] { new Tok(K.Word, "LIMIT"), n });
        }
    }

    /// <summary>CREATE TABLE: IDENTITY → INTEGER PRIMARY KEY AUTOINCREMENT, text columns COLLATE NOCASE, (max) and storage options dropped.</summary>
    static List<Tok> CreateTable(List<Tok> t)
    {
        int lp = t.FindIndex(x => x.K == K.LP);
        int rp = Match(t, lp);
        var o = t.GetRange(0, lp + 1);
        var defs = new List<List<Tok>>();
        var cur = new List<Tok>();
        int d = 0;
        for (int i = lp + 1; i < rp; i++)
        {
            if (t[i].K == K.LP) d++;
            if (t[i].K == K.RP) d--;
            if (t[i].K == K.Comma && d == 0) { defs.Add(cur); cur = new(); } else cur.Add(t[i]);
        }
        defs.Add(cur);
        bool ident = defs.Any(x => x.Any(y => y.Is("IDENTITY")));
        bool first = true;
        foreach (var def in defs)
        {
            if (def.Count == 0) continue;
            var x = new List<Tok>();
            if (def[0].IsAny("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX"))
            {
                if (ident && def.Any(y => y.Is("PRIMARY"))) continue;
                for (int i = 0; i < def.Count; i++)
                {
                    if (def[i].Is("WITH") && i + 1 < def.Count && def[i + 1].K == K.LP) { i = Match(def, i + 1); continue; }
                    if (def[i].Is("ON") && i + 1 < def.Count && !def[i + 1].IsAny("DELETE", "UPDATE")) { i++; continue; }
                    x.Add(def[i]);
                }
            }
            else if (def.Any(y => y.Is("IDENTITY")))
            {
                x.Add(def[0]);
                // Any seed and increment given to IDENTITY are dropped, so SQLite numbers the rows
                // from 1 in steps of 1.
                x.AddRange(Tokenize("integer PRIMARY KEY AUTOINCREMENT"));
            }
            else
            {
                x.Add(def[0]);
                int i = 1;
                if (i < def.Count && def[i].IsIdent)
                {
                    string type = def[i].S;
                    x.Add(new Tok(K.Word, type));
                    i++;
                    if (i < def.Count && def[i].K == K.LP)
                    {
                        int e = Match(def, i);
                        // A length such as the 50 in varchar(50) is kept, but SQLite does not
                        // enforce it, so a value SQL Server would reject as too long is stored
                        // whole.
                        if (!def.Skip(i).Take(e - i).Any(y => y.Is("MAX"))) x.AddRange(def.GetRange(i, e - i + 1));
                        i = e + 1;
                    }
                    // NOCASE folds only ASCII letters and counts trailing spaces, where a SQL
                    // Server CI_AS collation also ignores the case of accented letters and
                    // trailing spaces in equality.
                    if (IsTextType(type)) x.AddRange(Tokenize("COLLATE NOCASE"));
                }
                x.AddRange(def.Skip(i));
            }
            if (!first) o.Add(new Tok(K.Comma, ","));
            first = false;
            o.AddRange(x);
        }
        o.Add(new Tok(K.RP, ")"));
        return o;
    }

    static string Emit(Ctx c, int a, int b)
    {
        var t = c.T;
        var sb = new StringBuilder();
        void Add(string s)
        {
            if (sb.Length > 0 && s is not ("." or ")" or "," or "(") && sb[^1] is not ('.' or '(')) sb.Append(' ');
            sb.Append(s);
        }
        for (int i = a; i < b; i++)
        {
            var x = t[i];
            string u = x.S.ToUpperInvariant();
            bool call = i + 1 < b && t[i + 1].K == K.LP;
            if (x.IsIdent && u == "DBO" && i + 1 < b && t[i + 1].S == ".") { i++; continue; }
            switch (x.K)
            {
                case K.Str: Add("'" + x.S.Replace("'", "''") + "'"); break;
                case K.Name: Add("\"" + x.S.Replace("\"", "\"\"") + "\""); break;
                case K.Param: Add(u is "@@IDENTITY" ? "last_insert_rowid()" : x.S); break;
                case K.Op: Add(x.S == "+" && IsConcat(c, i) ? "||" : x.S == "!<" ? ">=" : x.S == "!>" ? "<=" : x.S); break;
                case K.Word when u is "CLUSTERED" or "NONCLUSTERED": break;
                // Every named collation, case-sensitive ones included, becomes NOCASE here.
                case K.Word when u == "COLLATE" && i + 1 < b && !t[i + 1].IsAny("NOCASE", "BINARY", "RTRIM"):
                    Add("COLLATE NOCASE"); i++; break;
                case K.Word when call && u is "GETDATE" or "SYSDATETIME":
                    Add("strftime('%Y-%m-%d %H:%M:%f','now','localtime')"); i = Match(t, i + 1); break;
                case K.Word when call && u == "SCOPE_IDENTITY":
                    Add("last_insert_rowid()"); i = Match(t, i + 1); break;
                case K.Word when call && u is "ISNULL" or "LEN":
                    // SQLite length counts trailing spaces, while SQL Server LEN leaves them out;
                    // ifnull also lacks ISNULL's rule of taking the type of its first argument.
                    Add(u == "ISNULL" ? "ifnull" : "length"); break;
                case K.Word when call && u == "CAST":
                {
                    int e = Match(t, i + 1), asI = e - 1;
                    while (asI > i && !t[asI].Is("AS")) asI--;
                    // A cast to date keeps the time of day here, since a literal is formatted with
                    // its time and any other expression passes through unchanged, whereas SQL
                    // Server cuts the time off.
                    if (asI > i && t[asI + 1].S.Contains("date", StringComparison.OrdinalIgnoreCase))
                    {
                        if (asI == i + 3 && t[i + 2].K == K.Str) Add("'" + FormatDate(ParseDate(t[i + 2].S)) + "'");
                        else Add("(" + Emit(c, i + 2, asI) + ")");
                        i = e;
                    }
                    else Add("CAST");
                    break;
                }
                case K.Word when call && u == "DATEADD":
                {
                    int e = Match(t, i + 1);
                    var args = Args(t, i + 1, e);
                    // Units SQL Server accepts, such as quarter or millisecond, throw here.
                    string unit = t[args[0].a].S.ToLowerInvariant(), n = Emit(c, args[1].a, args[1].b);
                    (string m, string mul) = unit switch
                    {
                        "dd" or "d" or "day" or "dy" or "y" or "dayofyear" => ("days", ""), "wk" or "ww" or "week" => ("days", "*7"),
                        "hh" or "hour" => ("hours", ""), "mi" or "n" or "minute" => ("minutes", ""), "ss" or "s" or "second" => ("seconds", ""),
                        "mm" or "m" or "month" => ("months", ""), "yy" or "yyyy" or "year" => ("years", ""),
                        _ => throw new Exception("DATEADD unit " + unit + " is not supported.")
                    };
                    // SQLite's month and year modifiers carry an overflowing day into the next
                    // month, so adding one month to 31 January gives early March where SQL Server
                    // gives the last day of February.
                    Add($"strftime('%Y-%m-%d %H:%M:%f',{Emit(c, args[2].a, args[2].b)},(({n}){mul})||' {m}')");
                    i = e;
                    break;
                }
                default: Add(x.S); break;
            }
        }
        return sb.ToString();
    }

    static List<(int a, int b)> Args(List<Tok> t, int lp, int rp)
    {
        var r = new List<(int, int)>();
        int d = 0, a = lp + 1;
        for (int i = lp + 1; i < rp; i++)
        {
            if (t[i].K == K.LP) d++;
            else if (t[i].K == K.RP) d--;
            else if (t[i].K == K.Comma && d == 0) { r.Add((a, i)); a = i + 1; }
        }
        r.Add((a, rp));
        return r;
    }

    static readonly string[] DateFormats = { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.fff", "yyyy-MM-dd", "yyyy-MM-dd HH:mm",
        "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss" };

    public static DateTime ParseDate(string s) =>
        DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d
        : DateTime.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Only milliseconds are kept, so a datetime2 value with finer fractions loses them.
    /// </summary>
    public static string FormatDate(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
}
