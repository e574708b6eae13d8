// The T-SQL side of the stand-in: the lexer, the statement parser (batches and procedure bodies),
// and Tr, which turns one T-SQL statement or expression into PostgreSQL SQL with positional parameters.
using System.Globalization;
using System.Text;
using Npgsql;
using NpgsqlTypes;

enum TK { Word, QId, Var, Str, Num, Op }

class Tok
{
	public TK K;
	public string S;
	public int P;
	public bool W(string w) { return K == TK.Word && string.Equals(S, w, StringComparison.OrdinalIgnoreCase); }
	public bool O(string o) { return K == TK.Op && S == o; }
	public string U { get { return K == TK.Word ? S.ToUpperInvariant() : ""; } }
}

// A parsed statement. K: block, if, while, declare, set, setopt, selassign, sql, exec, execsql, return, ...
class Stmt
{
	public string K, Name, V;
	public List<Tok> T;
	public Stmt A, B;
	public List<Stmt> L;
	public List<Item> Items;
}

// A declared variable or parameter (Var, Type, default E, Out), or an EXEC argument (Var = name, E = value).
class Item
{
	public string Var, Type;
	public List<Tok> E;
	public bool Out;
}

class Proc
{
	public string Name;
	public List<Item> Ps = new List<Item>();
	public List<Stmt> Body = new List<Stmt>();
}

class SqlErr : Exception
{
	public int Num, Class;
	public SqlErr(int num, string msg, int cls = 16) : base(msg) { Num = num; Class = cls; }
}

static class TSql
{
	public static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
		"SELECT", "INSERT", "UPDATE", "DELETE", "IF", "ELSE", "WHILE", "BEGIN", "END", "DECLARE", "SET", "RETURN",
		"EXEC", "EXECUTE", "CREATE", "DROP", "ALTER", "USE", "PRINT", "COMMIT", "ROLLBACK", "SAVE", "BREAK",
		"CONTINUE", "TRUNCATE", "RAISERROR", "GOTO", "GRANT", "REVOKE" };
	public static readonly HashSet<string> Clauses = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
		"FROM", "INTO", "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "EXCEPT", "INTERSECT", "FOR", "OPTION" };
	static readonly Tok End = new Tok { K = TK.Op, S = "" };

	static bool WordCh(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$'; }

	public static List<Tok> Lex(string s)
	{
		var r = new List<Tok>();
		int i = 0, n = s.Length;
		while (i < n) {
			char c = s[i];
			if (char.IsWhiteSpace(c)) { i++; continue; }
			if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
			if (c == '/' && i + 1 < n && s[i + 1] == '*') {
				int d = 0;
				do {
					if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { d++; i += 2; }
					else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { d--; i += 2; }
					else i++;
				} while (d > 0 && i < n);
				continue;
			}
			var t = new Tok { P = i };
			if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
			// A double-quoted name is always read as an identifier here, as SQL Server does only
			// with QUOTED_IDENTIFIER ON; with it OFF, SQL Server reads double-quoted text as a
			// string.
			if (c == '\'' || c == '[' || c == '"') {
				char e = c == '[' ? ']' : c;
				var sb = new StringBuilder();
				i++;
				while (true) {
					if (i >= n) throw new SqlErr(105, "Unclosed quotation mark after the character string '" + sb + "'.", 15);
					if (s[i] == e) {
						if (i + 1 < n && s[i + 1] == e) { sb.Append(e); i += 2; continue; }
						i++;
						break;
					}
					sb.Append(s[i++]);
				}
				t.K = c == '\'' ? TK.Str : TK.QId;
				t.S = sb.ToString();
			} else if (c == '@') {
				int st = i++;
				while (i < n && (WordCh(s[i]) || s[i] == '@')) i++;
				t.K = TK.Var;
				t.S = s.Substring(st, i - st);
			} else if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(s[i + 1])) {
				int st = i;
				while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) {
					if ((s[i] == 'e' || s[i] == 'E') && i + 1 < n && (s[i + 1] == '-' || s[i + 1] == '+')) i++;
					i++;
				}
				t.K = TK.Num;
				t.S = s.Substring(st, i - st);
			} else if (char.IsLetter(c) || c == '_' || c == '#') {
				int st = i;
				while (i < n && WordCh(s[i])) i++;
				t.K = TK.Word;
				t.S = s.Substring(st, i - st);
			} else {
				string two = i + 1 < n ? s.Substring(i, 2) : "";
				t.K = TK.Op;
				t.S = two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>" ? two : c.ToString();
				i += t.S.Length;
			}
			r.Add(t);
		}
		return r;
	}

	class P
	{
		public List<Tok> t;
		public int i;
		public string src;
		public Tok C { get { return i < t.Count ? t[i] : End; } }
		public Tok N(int k) { return i + k < t.Count ? t[i + k] : End; }
	}

	static SqlErr Syntax(P p)
	{
		return new SqlErr(102, "Incorrect syntax near '" + (p.i < p.t.Count ? p.t[p.i].S : "end of batch") + "'.", 15);
	}

	// A batch: its statements. A batch that starts with a bare name runs that procedure (as SQL Server does).
	public static List<Stmt> Parse(string src)
	{
		var p = new P { t = Lex(src), src = src };
		var r = new List<Stmt>();
		if (p.t.Count > 0 && (p.t[0].K == TK.QId || p.t[0].K == TK.Word && !Starts.Contains(p.t[0].S) && !p.t[0].W("WITH")))
			r.Add(Exec(p));
		while (true) {
			while (p.C.O(";")) p.i++;
			if (p.i >= p.t.Count) break;
			r.Add(One(p));
		}
		return r;
	}

	public static Proc ParseProc(string src)
	{
		var p = new P { t = Lex(src), src = src, i = 2 };
		var pr = new Proc { Name = Name(p) };
		if (pr.Name == null) throw Syntax(p);
		if (p.C.O(";")) p.i += 2;
		bool par = p.C.O("(");
		if (par) p.i++;
		while (p.C.K == TK.Var) {
			var it = new Item { Var = p.C.S };
			p.i++;
			if (p.C.W("AS")) p.i++;
			it.Type = Type(p);
			if (p.C.O("=")) {
				p.i++;
				it.E = new List<Tok>();
				if (p.C.O("-")) { it.E.Add(p.C); p.i++; }
				it.E.Add(p.C);
				p.i++;
			}
			while (p.C.W("OUTPUT") || p.C.W("OUT") || p.C.W("READONLY")) { it.Out |= !p.C.W("READONLY"); p.i++; }
			pr.Ps.Add(it);
			if (!p.C.O(",")) break;
			p.i++;
		}
		if (par) {
			if (!p.C.O(")")) throw Syntax(p);
			p.i++;
		}
		while (p.i < p.t.Count && !p.C.W("AS")) p.i++;
		p.i++;
		while (true) {
			while (p.C.O(";")) p.i++;
			if (p.i >= p.t.Count) break;
			pr.Body.Add(One(p));
		}
		return pr;
	}

	// "@a int, @b nvarchar(50) output" (sp_executesql's @params)
	public static List<Item> ParseDecl(string src)
	{
		var p = new P { t = Lex(src ?? ""), src = src };
		var r = new List<Item>();
		while (p.C.K == TK.Var) {
			var it = new Item { Var = p.C.S };
			p.i++;
			if (p.C.W("AS")) p.i++;
			it.Type = Type(p);
			if (p.C.W("OUTPUT") || p.C.W("OUT")) { it.Out = true; p.i++; }
			r.Add(it);
			if (!p.C.O(",")) break;
			p.i++;
		}
		return r;
	}

	static Stmt One(P p)
	{
		var t = p.C;
		var s = new Stmt();
		string u = t.U;
		switch (u) {
		case "BEGIN":
			if (p.N(1).W("TRAN") || p.N(1).W("TRANSACTION")) {
				p.i += 2;
				Name(p);
				s.K = "begintran";
				return s;
			}
			p.i++;
			s.K = "block";
			s.L = new List<Stmt>();
			while (true) {
				while (p.C.O(";")) p.i++;
				if (p.i >= p.t.Count) throw Syntax(p);
				if (p.C.W("END")) break;
				s.L.Add(One(p));
			}
			p.i++;
			return s;
		case "IF":
			p.i++;
			s.K = "if";
			s.T = Ext(p, true);
			if (s.T.Count == 0) throw Syntax(p);
			s.A = One(p);
			int save = p.i;
			while (p.C.O(";")) p.i++;
			if (p.C.W("ELSE")) { p.i++; s.B = One(p); } else p.i = save;
			return s;
		case "WHILE":
			p.i++;
			s.K = "while";
			s.T = Ext(p, true);
			s.A = One(p);
			return s;
		case "COMMIT": case "ROLLBACK": case "SAVE":
			p.i++;
			if (p.C.W("TRAN") || p.C.W("TRANSACTION") || p.C.W("WORK")) p.i++;
			Name(p);
			s.K = u.ToLowerInvariant();
			return s;
		case "BREAK": case "CONTINUE":
			p.i++;
			s.K = u.ToLowerInvariant();
			return s;
		case "RETURN":
			p.i++;
			s.K = "return";
			s.T = p.C.K == TK.Word && Starts.Contains(p.C.S) ? new List<Tok>() : Ext(p, true);
			return s;
		case "DECLARE":
			p.i++;
			s.K = "declare";
			s.Items = new List<Item>();
			while (true) {
				if (p.C.K != TK.Var) throw Syntax(p);
				var it = new Item { Var = p.C.S };
				p.i++;
				if (p.C.W("AS")) p.i++;
				if (p.C.W("TABLE") || p.C.W("CURSOR")) throw new SqlErr(102, "DECLARE " + p.C.S + " is not supported by this stand-in.", 15);
				it.Type = Type(p);
				if (p.C.O("=")) { p.i++; it.E = Ext(p, true, true); }
				s.Items.Add(it);
				if (!p.C.O(",")) break;
				p.i++;
			}
			return s;
		case "SET":
			if (p.N(1).K == TK.Var) {
				s.K = "set";
				s.Name = p.N(1).S;
				p.i += 2;
				Tok op = null;
				if (p.C.S is "+" or "-" or "*" or "/" && p.N(1).O("=")) { op = p.C; p.i++; }
				if (!p.C.O("=")) throw Syntax(p);
				p.i++;
				s.T = Ext(p, true);
				if (op != null) {
					var e = new List<Tok> { new Tok { K = TK.Var, S = s.Name }, op, new Tok { K = TK.Op, S = "(" } };
					e.AddRange(s.T);
					e.Add(new Tok { K = TK.Op, S = ")" });
					s.T = e;
				}
				return s;
			}
			s.K = "setopt";
			s.T = Ext(p, false);
			return s;
		case "SELECT": {
			int k = p.i + 1;
			if (k < p.t.Count && (p.t[k].W("DISTINCT") || p.t[k].W("ALL"))) k++;
			if (k < p.t.Count && p.t[k].W("TOP")) k = k + 1 < p.t.Count && p.t[k + 1].O("(") ? k + 4 : k + 2;
			s.K = k + 1 < p.t.Count && p.t[k].K == TK.Var && p.t[k + 1].O("=") ? "selassign" : "sql";
			s.T = Ext(p, false);
			return s;
		}
		case "EXEC": case "EXECUTE":
			p.i++;
			return Exec(p);
		case "CREATE": case "ALTER":
			if (p.N(1).W("PROC") || p.N(1).W("PROCEDURE")) {
				s.K = u == "CREATE" ? "createproc" : "alterproc";
				s.Name = p.src.Substring(t.P);
				p.i = p.t.Count;
				return s;
			}
			if (u == "CREATE" && p.N(1).W("DATABASE")) {
				p.i += 2;
				s.K = "createdb";
				s.Name = Name(p);
				Ext(p, true);
				return s;
			}
			break;
		case "DROP":
			if (p.N(1).W("PROC") || p.N(1).W("PROCEDURE") || p.N(1).W("DATABASE")) {
				s.K = p.N(1).W("DATABASE") ? "dropdb" : "dropproc";
				p.i += 2;
				if (p.C.W("IF") && p.N(1).W("EXISTS")) { s.V = "if exists"; p.i += 2; }
				s.Items = new List<Item>();
				while (true) {
					var n = Name(p);
					if (n == null) throw Syntax(p);
					s.Items.Add(new Item { Var = n });
					if (!p.C.O(",")) break;
					p.i++;
				}
				return s;
			}
			break;
		case "USE":
			p.i++;
			s.K = "use";
			s.Name = Name(p);
			return s;
		case "PRINT":
			p.i++;
			s.K = "print";
			s.T = Ext(p, true);
			return s;
		case "RAISERROR":
			p.i++;
			s.K = "raise";
			s.T = Ext(p, true);
			return s;
		}
		if (u is "INSERT" or "UPDATE" or "DELETE" or "TRUNCATE" or "WITH" or "GRANT" or "REVOKE" or "CREATE" or "ALTER" or "DROP") {
			s.K = "sql";
			s.T = Ext(p, false);
			return s;
		}
		throw Syntax(p);
	}

	static Stmt Exec(P p)
	{
		var s = new Stmt { K = "exec", Items = new List<Item>() };
		if (p.C.O("(")) {
			s.K = "execsql";
			p.i++;
			s.T = Ext(p, true);
			if (!p.C.O(")")) throw Syntax(p);
			p.i++;
			return s;
		}
		if (p.C.K == TK.Var && p.N(1).O("=")) { s.V = p.C.S; p.i += 2; }
		s.Name = Name(p);
		if (s.Name == null) throw Syntax(p);
		var a = Ext(p, true);
		foreach (var r in Split(a, 0, a.Count)) {
			var it = new Item();
			int x = r.Item1, y = r.Item2;
			if (y - x >= 2 && a[x].K == TK.Var && a[x + 1].O("=")) { it.Var = a[x].S; x += 2; }
			if (y > x && (a[y - 1].W("OUTPUT") || a[y - 1].W("OUT"))) { it.Out = true; y--; }
			if (y <= x) throw Syntax(p);
			it.E = a.GetRange(x, y - x);
			s.Items.Add(it);
		}
		return s;
	}

	// A possibly dotted name (db.dbo.x, [dbo].[x]): its last part.
	static string Name(P p)
	{
		// Only the last part is kept, so db.dbo.x and otherdb.sales.x name the same object here,
		// while SQL Server resolves the database and schema parts.
		string r = null;
		while (p.C.K == TK.QId || p.C.K == TK.Var || p.C.K == TK.Word && !Starts.Contains(p.C.S)) {
			r = p.C.S;
			p.i++;
			if (!p.C.O(".")) break;
			p.i++;
		}
		return r;
	}

	static string Type(P p)
	{
		if (p.C.K != TK.Word && p.C.K != TK.QId) throw Syntax(p);
		string r = p.C.S.ToLowerInvariant();
		p.i++;
		if (p.C.O("(")) {
			var sb = new StringBuilder("(");
			for (p.i++; !p.C.O(")"); p.i++) {
				if (p.i >= p.t.Count) throw Syntax(p);
				sb.Append(p.C.S.ToLowerInvariant());
			}
			p.i++;
			r += sb + ")";
		}
		if (p.C.W("VARYING") || p.C.W("PRECISION")) p.i++;
		return r;
	}

	// The tokens of one statement (cond: of an expression) from p.i to where the next statement starts.
	static List<Tok> Ext(P p, bool cond, bool comma = false)
	{
		var r = new List<Tok>();
		int d = 0, cs = 0;
		string k = cond ? "" : p.C.U;
		bool main = false, set = false;
		for (; p.i < p.t.Count; p.i++) {
			var t = p.t[p.i];
			if (t.O("(")) d++;
			else if (t.O(")")) { if (d == 0) break; d--; }
			else if (d == 0 && (t.O(";") || comma && t.O(","))) break;
			else if (d == 0 && t.K == TK.Word) {
				string u = t.U;
				if (u == "CASE") cs++;
				else if (u == "END" && cs > 0) cs--;
				else if (u == "VALUES") main = true;
				else if (cs == 0 && r.Count > 0 && Starts.Contains(u)) {
					string pv = r[r.Count - 1].U;
					bool ok = u == "SELECT" && (pv is "UNION" or "ALL" or "EXCEPT" or "INTERSECT" or "AS" || k == "INSERT" && !main)
						|| u == "SET" && k == "UPDATE" && !set
						|| (u is "DELETE" or "UPDATE") && pv == "ON"
						|| u == "IF" && pv is "TABLE" or "VIEW" or "PROCEDURE" or "PROC" or "DATABASE" or "INDEX"
						|| (u is "SELECT" or "INSERT" or "UPDATE" or "DELETE") && k == "WITH" && !main;
					if (!ok) break;
					if (u == "SET") set = true; else main = true;
				}
			}
			r.Add(t);
		}
		return r;
	}

	// The ranges between top-level commas of t[a..b).
	public static List<(int, int)> Split(List<Tok> t, int a, int b)
	{
		var r = new List<(int, int)>();
		if (a >= b) return r;
		int d = 0, x = a;
		for (int i = a; i < b; i++) {
			if (t[i].O("(")) d++;
			else if (t[i].O(")")) d--;
			else if (d == 0 && t[i].O(",")) { r.Add((x, i)); x = i + 1; }
		}
		r.Add((x, b));
		return r;
	}

	// Where the select list that starts at i ends.
	public static int ListEnd(List<Tok> t, int i, int b)
	{
		for (int d = 0; i < b; i++) {
			if (t[i].O("(")) d++;
			else if (t[i].O(")")) d--;
			else if (d == 0 && t[i].K == TK.Word && Clauses.Contains(t[i].S)) break;
		}
		return i;
	}
}

// T-SQL types: their PostgreSQL types, value conversion and parameters.
// Kinds: i int, s smallint, l bigint, b bit, f float, m decimal, d datetime, x binary, n text.
static class Types
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static string Base(string t) { int k = t.IndexOf('('); return k < 0 ? t : t.Substring(0, k); }

	public static char Kind(string t)
	{
		switch (Base(t)) {
		case "int": case "integer": return 'i';
		case "smallint": case "tinyint": return 's';
		case "bigint": return 'l';
		case "bit": return 'b';
		case "float": case "real": return 'f';
		case "decimal": case "numeric": case "money": case "smallmoney": return 'm';
		case "datetime": case "smalldatetime": case "datetime2": case "date": return 'd';
		case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": return 'x';
		default: return 'n';
		}
	}

	public static string Pg(string bt, string args, bool ddl)
	{
		switch (bt) {
		case "int": case "integer": return "int";
		case "bigint": return "bigint";
		// tinyint becomes smallint here, so values below 0 or above 255 are accepted where SQL
		// Server raises an arithmetic overflow.
		case "smallint": case "tinyint": return "smallint";
		case "bit": return "boolean";
		case "decimal": case "numeric": return "numeric" + (args == null ? "(18,0)" : "(" + args + ")");
		case "money": case "smallmoney": return "numeric(19,4)";
		case "float": return "float8";
		case "real": return "float4";
		// All three become millisecond timestamps here: datetime2 loses SQL Server's
		// 100-nanosecond precision, and smalldatetime is not rounded to the minute as SQL Server
		// does.
		case "datetime": case "smalldatetime": case "datetime2": return "timestamp(3)";
		case "date": return "date";
		case "time": return "time";
		case "uniqueidentifier": return "uuid";
		case "binary": case "varbinary": case "image": return "bytea";
		case "char": case "nchar": case "varchar": case "nvarchar": case "text": case "ntext": case "sysname": case "xml":
			// Character columns get citext without a length, so over-long values are stored in
			// full, where SQL Server, with its default ANSI_WARNINGS ON, rejects them with error
			// 8152.
			if (ddl) return "citext";
			if (bt is "text" or "ntext" or "xml" || args == "max") return "text";
			return "varchar(" + (args ?? "30") + ")";
		}
		throw new SqlErr(2715, "Column, parameter, or variable: cannot find data type " + bt + ".");
	}

	public static object Coerce(object v, string t)
	{
		if (v == null || v is DBNull) return DBNull.Value;
		char k = Kind(t);
		try {
			if (v is string s && k != 'n' && k != 'x') {
				v = s = s.Trim();
				// Only '1' and 'true' (any case) give 1; any other string gives 0. So '2' becomes
				// 0 and 'abc' raises no error, unlike SQL Server, which gives 1 for any nonzero
				// number and fails on text that is not a number.
				if (k == 'b') return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			}
			if (v is bool bv && k is 'i' or 's' or 'l' or 'f' or 'm') v = bv ? 1 : 0;
			switch (k) {
			case 'i': return Convert.ToInt32(v, Inv);
			case 's': return Convert.ToInt16(v, Inv);
			case 'l': return Convert.ToInt64(v, Inv);
			case 'b': return v is bool ? v : Convert.ToDecimal(v, Inv) != 0;
			case 'f': return Convert.ToDouble(v, Inv);
			case 'm': return Convert.ToDecimal(v, Inv);
			case 'd': return v is DateTime ? v : DateTime.Parse(v.ToString(), Inv);
			case 'x': return v is byte[] ? v : Encoding.Unicode.GetBytes(v.ToString());
			default:
				if (v is bool b) return b ? "1" : "0";
				if (v is DateTime dt) return dt.ToString("MMM d yyyy h:mmtt", Inv);
				return Convert.ToString(v, Inv);
			}
		} catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException) {
			throw new SqlErr(245, "Conversion failed when converting the value '" + v + "' to data type " + Base(t) + ".");
		}
	}

	// Strings go as "unknown", so that PostgreSQL takes their type from where they are used (SQL Server converts too).
	public static NpgsqlParameter Param(object v, string t)
	{
		var p = new NpgsqlParameter { Value = v ?? DBNull.Value };
		switch (Kind(t)) {
		case 'i': p.NpgsqlDbType = NpgsqlDbType.Integer; break;
		case 's': p.NpgsqlDbType = NpgsqlDbType.Smallint; break;
		case 'l': p.NpgsqlDbType = NpgsqlDbType.Bigint; break;
		case 'b': p.NpgsqlDbType = NpgsqlDbType.Boolean; break;
		case 'f': p.NpgsqlDbType = NpgsqlDbType.Double; break;
		case 'm': p.NpgsqlDbType = NpgsqlDbType.Numeric; break;
		case 'd': p.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
		case 'x': p.NpgsqlDbType = NpgsqlDbType.Bytea; break;
		default:
			p.NpgsqlDbType = NpgsqlDbType.Unknown;
			if (!(p.Value is DBNull)) p.Value = Convert.ToString(p.Value, Inv);
			break;
		}
		return p;
	}
}

// Translates T-SQL tokens to PostgreSQL SQL: names to lower case, @variables to $n parameters,
// TOP n to LIMIT n, alias = expr, ISNULL, CONVERT/CAST types, DATEDIFF's datepart, COUNT as int, CREATE TABLE types.
// Aliases and CREATE TABLE column names keep their case in Names (result column names are given back in it).
class Tr
{
	readonly List<Tok> t;
	readonly Session s;
	readonly Ctx c;
	StringBuilder o = new StringBuilder();
	public List<NpgsqlParameter> Ps = new List<NpgsqlParameter>();
	// Names: column names as the statement spells them; From: its outer FROM/JOIN relations; Rel: the table or view it creates
	public Dictionary<string, string> Names = new Dictionary<string, string>();
	public List<string> From = new List<string>();
	public string Rel;
	int depth;

	static readonly HashSet<string> Reserved = new HashSet<string> {
		"all", "analyse", "analyze", "and", "any", "array", "as", "asc", "both", "case", "cast", "check", "collate", "column",
		"constraint", "create", "current_date", "current_time", "current_user", "default", "desc", "distinct", "do", "else",
		"end", "except", "false", "fetch", "for", "foreign", "from", "grant", "group", "having", "in", "initially",
		"intersect", "into", "lateral", "leading", "limit", "localtime", "not", "null", "offset", "on", "only", "or",
		"order", "placing", "primary", "references", "returning", "select", "session_user", "some", "symmetric", "table",
		"then", "to", "trailing", "true", "union", "unique", "user", "using", "variadic", "when", "where", "window", "with" };

	public Tr(List<Tok> toks, Session se, Ctx cx) { t = toks; s = se; c = cx; }

	public string Go() { Scope(0, t.Count); return o.ToString(); }

	public static string Id(string n)
	{
		n = n.ToLowerInvariant();
		bool plain = n.Length > 0 && !char.IsDigit(n[0]) && !Reserved.Contains(n);
		foreach (char ch in n) plain &= ch >= 'a' && ch <= 'z' || ch >= '0' && ch <= '9' || ch == '_' || ch > 127;
		return plain ? n : "\"" + n.Replace("\"", "\"\"") + "\"";
	}

	void E(string x)
	{
		if (o.Length > 0) {
			char l = o[o.Length - 1];
			if (l != '(' && l != '.' && l != ' ' && x != ")" && x != "," && x != ".") o.Append(' ');
		}
		o.Append(x);
	}

	int M(int i)
	{
		for (int d = 0; i < t.Count; i++) {
			if (t[i].O("(")) d++;
			else if (t[i].O(")") && --d == 0) return i;
		}
		throw new SqlErr(102, "Incorrect syntax: a ')' is missing.", 15);
	}

	string Part(int a, int b)
	{
		var save = o;
		o = new StringBuilder();
		Scope(a, b);
		var r = o.ToString();
		o = save;
		return r;
	}

	string Alias(string n) { Names[n.ToLowerInvariant()] = n; return Id(n); }

	string Type(int a, int b)
	{
		string args = null;
		if (a + 1 < b && t[a + 1].O("(")) {
			args = "";
			for (int q = a + 2; q < b && !t[q].O(")"); q++) args += t[q].S.ToLowerInvariant();
		}
		return Types.Pg(t[a].S.ToLowerInvariant(), args, false);
	}

	string Par(string n)
	{
		string l = n.ToLowerInvariant();
		if (l == "@@identity") return "scope_identity()";
		object v;
		string ty = "int";
		switch (l) {
		case "@@rowcount": v = s.RowCount; break;
		// @@ERROR is always 0 here, whereas SQL Server gives the error number of the previous
		// statement.
		case "@@error": v = 0; break;
		case "@@trancount": v = s.TranCount; break;
		case "@@spid": v = s.Spid; break;
		case "@@version": v = "Microsoft SQL Server (stand-in on PostgreSQL)"; ty = "nvarchar"; break;
		case "@@servername": v = "SQLSTANDIN"; ty = "nvarchar"; break;
		default:
			if (!c.V.TryGetValue(n, out var x)) throw new SqlErr(137, "Must declare the scalar variable \"" + n + "\".", 15);
			v = x.V;
			ty = x.T;
			break;
		}
		Ps.Add(Types.Param(v, ty));
		return "$" + Ps.Count;
	}

	void Scope(int a, int b)
	{
		string lim = null;
		for (int i = a; i < b;) {
			var k = t[i];
			if (k.O("(")) { int j = M(i); E("("); depth++; Scope(i + 1, j); depth--; E(")"); i = j + 1; continue; }
			if (k.K == TK.Var) { E(Par(k.S)); i++; continue; }
			if (k.K == TK.Str) { E("'" + k.S.Replace("'", "''") + "'"); i++; continue; }
			if (k.K == TK.Num || k.K == TK.Op) { E(k.S == "!<" ? ">=" : k.S == "!>" ? "<=" : k.S); i++; continue; }
			bool fn = i + 1 < b && t[i + 1].O("(");
			if (k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < b && t[i + 1].O(".")) { i += 2; continue; }
			if (k.K == TK.QId) { E(Id(k.S)); i++; continue; }
			switch (k.U) {
			case "SELECT":
				E("select");
				i++;
				if (i < b && (t[i].W("DISTINCT") || t[i].W("ALL"))) E(t[i++].S.ToLowerInvariant());
				if (i < b && t[i].W("TOP")) {
					i++;
					if (t[i].O("(")) { int j = M(i); lim = Part(i + 1, j); i = j + 1; } else lim = Part(i, ++i);
					// TOP n PERCENT drops the limit, so all rows come back, where SQL Server
					// returns only that percentage of them.
					if (i < b && t[i].W("PERCENT")) { lim = null; i++; }
					// WITH TIES is skipped, so only n rows come back, while SQL Server also
					// returns the rows that tie with the last one on the ORDER BY.
					if (i + 1 < b && t[i].W("WITH") && t[i + 1].W("TIES")) i += 2;
				}
				i = List(i, b);
				continue;
			case "AS":
				if (i + 1 < b && (t[i + 1].K is TK.QId or TK.Str || t[i + 1].K == TK.Word && !TSql.Starts.Contains(t[i + 1].S))) {
					E("as");
					E(Alias(t[i + 1].S));
					i += 2;
					continue;
				}
				break;
			case "CLUSTERED": case "NONCLUSTERED": i++; continue;
			case "FROM": case "JOIN": case "VIEW": case "TABLE":
				if (k.U is "FROM" or "JOIN" ? depth == 0 : i > a && (t[i - 1].W("CREATE") || t[i - 1].W("ALTER"))) {
					int n = i + 1 < b && t[i + 1].S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 2 < b && t[i + 2].O(".") ? i + 3 : i + 1;
					if (n < b && (t[n].K == TK.QId || t[n].K == TK.Word && !TSql.Starts.Contains(t[n].S))) {
						if (k.U is "FROM" or "JOIN") From.Add(t[n].S.ToLowerInvariant()); else Rel = t[n].S.ToLowerInvariant();
					}
					if (k.U == "TABLE" && t[i - 1].W("CREATE")) { Table(i + 1, b); return; }
				}
				break;
			case "ISNULL": if (fn) { E("coalesce"); i++; continue; } break;
			case "COUNT":
				if (fn) { int j = M(i + 1); E("cast(count("); Scope(i + 2, j); E(") as int)"); i = j + 1; continue; }
				break;
			case "DATEDIFF": case "DATEADD": case "DATEPART": case "DATENAME":
				if (fn && i + 2 < b && t[i + 2].K == TK.Word) {
					int j = M(i + 1);
					E(k.S.ToLowerInvariant() + "('" + t[i + 2].S.ToLowerInvariant() + "'");
					Scope(i + 3, j);
					E(")");
					i = j + 1;
					continue;
				}
				break;
			case "CAST":
				if (fn) {
					int j = M(i + 1), x = i + 2;
					for (int d = 0; x < j && !(d == 0 && t[x].W("AS")); x++) d += t[x].O("(") ? 1 : t[x].O(")") ? -1 : 0;
					Cast(i + 2, x, x + 1, j, null);
					i = j + 1;
					continue;
				}
				break;
			case "CONVERT":
				if (fn) {
					int j = M(i + 1);
					var r = TSql.Split(t, i + 2, j);
					if (r.Count < 2) break;
					Cast(r[1].Item1, r[1].Item2, r[0].Item1, r[0].Item2, r.Count > 2 ? Part(r[2].Item1, r[2].Item2) : null);
					i = j + 1;
					continue;
				}
				break;
			case "INSERT": if (i + 1 < b && !t[i + 1].W("INTO")) { E("insert into"); i++; continue; } break;
			case "DELETE": if (i + 1 < b && !t[i + 1].W("FROM")) { E("delete from"); i++; continue; } break;
			case "WITH":
				// Table hints such as NOLOCK, UPDLOCK or HOLDLOCK are removed, so their locking
				// and isolation effects in SQL Server do not apply here.
				if (fn && i + 2 < b && t[i + 2].K == TK.Word && t[i + 2].U is "NOLOCK" or "ROWLOCK" or "UPDLOCK" or "HOLDLOCK" or "READPAST" or "TABLOCK") {
					i = M(i + 1) + 1;
					continue;
				}
				break;
			case "ON":
				if (i + 1 < b && t[i + 1].K == TK.QId && t[i + 1].S.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { i += 2; continue; }
				break;
			}
			E(k.S.ToLowerInvariant());
			i++;
		}
		if (lim != null) { E("limit"); E(lim); }
	}

	// CAST / CONVERT of t[a..b) to the type in t[ta..tb); to a character type through _tochar (SQL Server's date formats).
	void Cast(int a, int b, int ta, int tb, string style)
	{
		string ty = Type(ta, tb);
		E("cast(");
		if (ty.StartsWith("varchar") || ty == "text") {
			bool lit = b - a == 1 && t[a].K == TK.Str;
			if (!lit) E("_tochar(");
			Scope(a, b);
			if (!lit) E((style != null ? ", " + style : "") + ")");
		} else Scope(a, b);
		E("as " + ty + ")");
	}

	// A select list: "alias = expr" becomes "expr as alias".
	int List(int i, int b)
	{
		int e = TSql.ListEnd(t, i, b);
		bool first = true;
		foreach (var r in TSql.Split(t, i, e)) {
			int x = r.Item1, y = r.Item2;
			if (!first) E(",");
			first = false;
			if (y - x >= 3 && (t[x].K == TK.Word || t[x].K == TK.QId) && t[x + 1].O("=")) {
				Scope(x + 2, y);
				E("as");
				E(Alias(t[x].S));
			} else {
				int z = y - x == 3 && t[x + 1].O(".") ? x + 2 : x;
				if (depth == 0 && y - z == 1 && (t[z].K == TK.QId || t[z].K == TK.Word)) Names[t[z].S.ToLowerInvariant()] = t[z].S;
				Scope(x, y);
			}
		}
		return e;
	}

	// CREATE TABLE name (columns): T-SQL types, IDENTITY(s,i), no COLLATE; the rest ([ON [PRIMARY]]) is dropped.
	void Table(int i, int b)
	{
		E("table");
		int lp = i;
		while (lp < b && !t[lp].O("(")) lp++;
		if (lp >= b) throw new SqlErr(102, "Incorrect syntax near the table name.", 15);
		Scope(i, lp);
		int rp = M(lp);
		E("(");
		bool first = true;
		foreach (var r in TSql.Split(t, lp + 1, rp)) {
			int x = r.Item1, y = r.Item2;
			if (!first) E(",");
			first = false;
			if (t[x].K == TK.Word && t[x].U is "CONSTRAINT" or "PRIMARY" or "UNIQUE" or "FOREIGN" or "CHECK") { Scope(x, y); continue; }
			Names[t[x].S.ToLowerInvariant()] = t[x].S;
			E(Id(t[x].S));
			int te = x + 2;
			string args = null;
			if (te < y && t[te].O("(")) {
				int j = M(te);
				args = "";
				for (int q = te + 1; q < j; q++) args += t[q].S.ToLowerInvariant();
				te = j + 1;
			}
			E(Types.Pg(t[x + 1].S.ToLowerInvariant(), args, true));
			for (int z = te; z < y;) {
				int w = z;
				while (w < y && !(t[w].W("IDENTITY") || t[w].W("COLLATE") || t[w].W("ROWGUIDCOL"))) w = t[w].O("(") ? M(w) + 1 : w + 1;
				Scope(z, w);
				if (w >= y) break;
				z = w + (t[w].W("COLLATE") ? 2 : 1);
				if (t[w].W("IDENTITY")) {
					E("generated by default as identity");
					if (z < y && t[z].O("(")) {
						int j = M(z);
						var cm = TSql.Split(t, z + 1, j);
						if (cm.Count == 2) E("(start with " + Part(cm[0].Item1, cm[0].Item2) + " increment by " + Part(cm[1].Item1, cm[1].Item2) + ")");
						z = j + 1;
					}
				}
			}
		}
		E(")");
	}
}
