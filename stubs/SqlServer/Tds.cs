// The TDS side of the stand-in: packets, the tokens it writes (W), the requests it reads (Rd),
// and the session's handling of pre-login, LOGIN7, SQL batches, RPC calls and transaction requests.
using System.Data;
using System.Net.Sockets;
using System.Text;
using Npgsql;

// Packets: an 8-byte header (type, status, length, spid, packet id, window); status bit 1 ends a message.
static class Pk
{
	public static byte[] Read(Stream s, out int type, out int status)
	{
		var ms = new MemoryStream();
		type = 0;
		status = -1;
		var h = new byte[8];
		while (true) {
			if (!Fill(s, h)) return null;
			int len = h[2] << 8 | h[3];
			type = h[0];
			if (status < 0) status = h[1];
			var b = new byte[Math.Max(0, len - 8)];
			if (!Fill(s, b)) return null;
			ms.Write(b, 0, b.Length);
			if ((h[1] & 1) != 0) return ms.ToArray();
		}
	}

	static bool Fill(Stream s, byte[] b)
	{
		for (int o = 0; o < b.Length;) {
			int n = s.Read(b, o, b.Length - o);
			if (n <= 0) return false;
			o += n;
		}
		return true;
	}

	public static void Write(Stream s, int type, byte[] d, int size)
	{
		var ms = new MemoryStream();
		int pos = 0, id = 1;
		do {
			int n = Math.Min(size - 8, d.Length - pos);
			bool last = pos + n >= d.Length;
			// Bytes 4 and 5, the SPID field, hold a fixed value here rather than the session's
			// Spid, which SQL Server puts in every packet header it sends.
			ms.Write(new byte[] { (byte)type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x33, (byte)id++, 0 });
			ms.Write(d, pos, n);
			pos += n;
		} while (pos < d.Length);
		s.Write(ms.GetBuffer(), 0, (int)ms.Length);
	}
}

// Token writer. Column kinds: i int, s smallint, l bigint, b bit, f float, r real, d datetime,
// n nvarchar(max), v nvarchar(4000), x varbinary(max).
class W
{
	public MemoryStream M = new MemoryStream();
	// Chinese_PRC_CI_AS: LCID 0x0804, ignore case, kana and width; sort id 0
	public static readonly byte[] Coll = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

	public void B(int b) { M.WriteByte((byte)b); }
	public void U16(int v) { B(v); B(v >> 8); }
	public void I32(int v) { U16(v); U16(v >> 16); }
	public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
	public void Raw(byte[] b) { M.Write(b, 0, b.Length); }
	public void BVar(string s) { s = s ?? ""; if (s.Length > 255) s = s.Substring(0, 255); B(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
	public void UsVar(string s) { if (s.Length > 4000) s = s.Substring(0, 4000); U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

	public void Tok(int tok, Action<W> f)
	{
		var x = new W();
		f(x);
		B(tok);
		U16((int)x.M.Length);
		Raw(x.M.ToArray());
	}

	public void Done(int tok, int status, int cmd, long count) { B(tok); U16(status); U16(cmd); I64(count); }

	public void Msg(int tok, int num, int state, int cls, string msg, string proc)
	{
		// The line number is always 1 here, while SQL Server reports the line within the batch or
		// procedure where the message arose.
		Tok(tok, x => { x.I32(num); x.B(state); x.B(cls); x.UsVar(msg); x.BVar("SQLSTANDIN"); x.BVar(proc); x.I32(1); });
	}

	public void Env(int type, string nv, string ov) { Tok(0xE3, x => { x.B(type); x.BVar(nv); x.BVar(ov); }); }

	public void EnvBytes(int type, byte[] nv, byte[] ov)
	{
		Tok(0xE3, x => { x.B(type); x.B(nv.Length); x.Raw(nv); x.B(ov.Length); x.Raw(ov); });
	}

	public static char KindOf(Type t)
	{
		if (t == typeof(int)) return 'i';
		if (t == typeof(short) || t == typeof(byte)) return 's';
		if (t == typeof(long)) return 'l';
		if (t == typeof(bool)) return 'b';
		// Decimal results are sent as float, so they reach the client as double and lose digits
		// beyond its precision, while SQL Server sends them as decimal.
		if (t == typeof(double) || t == typeof(decimal)) return 'f';
		if (t == typeof(float)) return 'r';
		if (t == typeof(DateTime)) return 'd';
		if (t == typeof(byte[])) return 'x';
		return 'n';
	}

	// A T-SQL type's kind for an output parameter
	public static char KindOf(string sqlType)
	{
		char k = Types.Kind(sqlType);
		return k == 'm' ? 'f' : k == 'n' ? 'v' : k;
	}

	public void TypeInfo(char k)
	{
		switch (k) {
		case 'i': B(0x26); B(4); break;
		case 's': B(0x26); B(2); break;
		case 'l': B(0x26); B(8); break;
		case 'b': B(0x68); B(1); break;
		case 'f': B(0x6D); B(8); break;
		case 'r': B(0x6D); B(4); break;
		case 'd': B(0x6F); B(8); break;
		case 'x': B(0xA5); U16(0xFFFF); break;
		case 'v': B(0xE7); U16(8000); Raw(Coll); break;
		default: B(0xE7); U16(0xFFFF); Raw(Coll); break;
		}
	}

	public void Val(char k, object v)
	{
		bool nul = v == null || v is DBNull;
		switch (k) {
		case 'i': if (nul) B(0); else { B(4); I32(Convert.ToInt32(v)); } break;
		case 's': if (nul) B(0); else { B(2); U16(Convert.ToInt16(v)); } break;
		case 'l': if (nul) B(0); else { B(8); I64(Convert.ToInt64(v)); } break;
		case 'b': if (nul) B(0); else { B(1); B(Convert.ToBoolean(v) ? 1 : 0); } break;
		case 'f': if (nul) B(0); else { B(8); I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); } break;
		case 'r': if (nul) B(0); else { B(4); I32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v))); } break;
		case 'd':
			if (nul) { B(0); break; }
			var dt = (DateTime)v;
			long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
			int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
			if (ticks >= 300L * 86400) { ticks = 0; days++; }
			B(8);
			I32(days);
			I32((int)ticks);
			break;
		case 'v':
			if (nul) { U16(0xFFFF); break; }
			var sv = Str(v);
			if (sv.Length > 4000) sv = sv.Substring(0, 4000);
			U16(sv.Length * 2);
			Raw(Encoding.Unicode.GetBytes(sv));
			break;
		default:
			if (nul) { I64(-1); break; }
			var b = k == 'x' ? (byte[])v : Encoding.Unicode.GetBytes(Str(v));
			I64(b.Length);
			if (b.Length > 0) { I32(b.Length); Raw(b); }
			I32(0);
			break;
		}
	}

	static string Str(object v)
	{
		if (v is bool b) return b ? "1" : "0";
		if (v is DateTime d) return d.ToString("yyyy-MM-dd HH:mm:ss.fff");
		return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
	}
}

// Request reader
class Rd
{
	public byte[] D;
	public int P;
	public Rd(byte[] d, int p) { D = d; P = p; }
	public bool More { get { return P < D.Length; } }
	public int B() { return D[P++]; }
	public int U16() { P += 2; return BitConverter.ToUInt16(D, P - 2); }
	public int I32() { P += 4; return BitConverter.ToInt32(D, P - 4); }
	public long I64() { P += 8; return BitConverter.ToInt64(D, P - 8); }
	public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(D, P, b, 0, n); P += n; return b; }
	public string Str(int chars) { P += chars * 2; return Encoding.Unicode.GetString(D, P - chars * 2, chars * 2); }

	public byte[] Plp()
	{
		long len = I64();
		if (len == -1) return null;
		var ms = new MemoryStream();
		for (int n = I32(); n != 0; n = I32()) ms.Write(Bytes(n), 0, n);
		return ms.ToArray();
	}

	// A parameter value after its TYPE_INFO: gives its T-SQL type name and value.
	public object Typed(out string ty)
	{
		int code = B();
		switch (code) {
		case 0x26: case 0x30: case 0x34: case 0x38: case 0x7F: {
			int len = code == 0x26 ? B() : code == 0x30 ? 1 : code == 0x34 ? 2 : code == 0x38 ? 4 : 8;
			ty = len == 8 ? "bigint" : len == 4 ? "int" : len == 2 ? "smallint" : "tinyint";
			int l = code == 0x26 ? B() : len;
			return l == 0 ? null : l == 1 ? (short)B() : l == 2 ? (short)U16() : l == 4 ? I32() : (object)I64();
		}
		case 0x68: case 0x32: {
			ty = "bit";
			if (code == 0x68) B();
			int l = code == 0x68 ? B() : 1;
			return l == 0 ? null : B() != 0;
		}
		case 0x6D: case 0x3E: case 0x3B: {
			ty = "float";
			int len = code == 0x6D ? B() : code == 0x3B ? 4 : 8;
			int l = code == 0x6D ? B() : len;
			return l == 0 ? null : l == 4 ? BitConverter.Int32BitsToSingle(I32()) : (object)BitConverter.Int64BitsToDouble(I64());
		}
		case 0x6F: case 0x3D: case 0x3A: {
			ty = "datetime";
			int len = code == 0x6F ? B() : code == 0x3A ? 4 : 8;
			int l = code == 0x6F ? B() : len;
			if (l == 0) return null;
			var b = new DateTime(1900, 1, 1);
			if (l == 4) { int dd = U16(), mm = U16(); return b.AddDays(dd).AddMinutes(mm); }
			int days = I32();
			long t = (uint)I32();
			return b.AddDays(days).AddTicks((long)Math.Round(t * (double)TimeSpan.TicksPerSecond / 300));
		}
		case 0x6A: case 0x6C: {
			ty = "decimal";
			B();
			B();
			int scale = B(), l = B();
			if (l == 0) return null;
			int sign = B();
			var mag = new System.Numerics.BigInteger(Bytes(l - 1), true);
			decimal v = (decimal)mag;
			for (int k = 0; k < scale; k++) v /= 10;
			return sign == 1 ? v : -v;
		}
		case 0x6E: case 0x3C: case 0x7A: {
			ty = "money";
			int len = code == 0x6E ? B() : code == 0x7A ? 4 : 8;
			int l = code == 0x6E ? B() : len;
			if (l == 0) return null;
			if (l == 4) return I32() / 10000m;
			long hi = I32(), lo = (uint)I32();
			return (hi << 32 | lo) / 10000m;
		}
		case 0x24: {
			ty = "uniqueidentifier";
			B();
			int l = B();
			return l == 0 ? null : new Guid(Bytes(16)).ToString();
		}
		case 0x28: {
			ty = "date";
			int l = B();
			if (l == 0) return null;
			var b = Bytes(3);
			return new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16);
		}
		case 0x2A: {
			ty = "datetime2";
			int scale = B(), l = B();
			if (l == 0) return null;
			var b = Bytes(l);
			long t = 0;
			for (int k = l - 4; k >= 0; k--) t = t << 8 | b[k];
			for (int k = scale; k < 7; k++) t *= 10;
			return new DateTime(1, 1, 1).AddDays(b[l - 3] | b[l - 2] << 8 | b[l - 1] << 16).AddTicks(t);
		}
		case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: {
			bool uni = code is 0xE7 or 0xEF, bin = code is 0xA5 or 0xAD;
			ty = uni ? "nvarchar" : bin ? "varbinary" : "varchar";
			int max = U16();
			var coll = bin ? null : Bytes(5);
			byte[] v;
			if (max == 0xFFFF) v = Plp();
			else { int l = U16(); v = l == 0xFFFF ? null : Bytes(l); }
			if (v == null || bin) return v;
			return uni ? Encoding.Unicode.GetString(v) : Enc(coll).GetString(v);
		}
		case 0x63: case 0x23: case 0x22: {
			ty = code == 0x63 ? "ntext" : code == 0x23 ? "text" : "image";
			I32();
			var coll = code == 0x22 ? null : Bytes(5);
			int l = I32();
			if (l == -1) return null;
			var v = Bytes(l);
			return code == 0x22 ? v : code == 0x63 ? Encoding.Unicode.GetString(v) : Enc(coll).GetString(v);
		}
		}
		throw new SqlErr(8016, "The stand-in cannot read a parameter of TDS type 0x" + code.ToString("X2") + ".");
	}

	// The code page of a collation's LCID (non-Unicode text)
	static Encoding Enc(byte[] coll)
	{
		int lcid = coll[0] | coll[1] << 8 | (coll[2] & 0x0F) << 16;
		// Any other LCID falls back to code page 1252, so varchar text in, for example, Greek or
		// Arabic collations decodes differently from SQL Server, which uses each collation's own
		// code page.
		int cp = lcid switch { 0x0804 or 0x1004 => 936, 0x0404 or 0x0C04 or 0x1404 => 950, 0x0411 => 932, 0x0412 => 949, 0x0419 => 1251, _ => 1252 };
		return Encoding.GetEncoding(cp);
	}
}

// An argument of a procedure call
class Arg
{
	public string Name, T;
	public object V;
	public bool Out, Def;
	public string OutVar;
}

partial class Session
{
	static int spids = 50;
	public int Spid = Interlocked.Increment(ref spids);
	readonly TcpClient tcp;
	readonly NetworkStream ns;
	W w = new W();
	int packetSize = 4096;

	public Session(TcpClient c) { tcp = c; ns = c.GetStream(); }

	void Log(string m) { Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " [" + Spid + "] " + m); }

	void Send()
	{
		var d = w.M.ToArray();
		w = new W();
		if (d.Length > 0) Pk.Write(ns, 4, d, packetSize);
	}

	public void Serve()
	{
		try {
			while (true) {
				var d = Pk.Read(ns, out int type, out int status);
				if (d == null) break;
				switch (type) {
				case 0x12: Prelogin(); break;
				case 0x10: if (!Login(d)) return; break;
				case 0x01: case 0x03: case 0x0E:
					if (pg == null) return;
					try {
						if ((status & 0x18) != 0) Reset((status & 0x10) != 0);
						if (pg.State != ConnectionState.Open) { pg.Dispose(); pg = Open(db); }
						if (type == 1) OnBatch(d); else if (type == 3) OnRpc(d); else OnTm(d);
					} catch (Exception e) {
						w = new W();
						Err(e, null);
						w.Done(0xFD, 2, 0, 0);
					}
					break;
				// The attention is read only after the previous request has finished, so it is
				// acknowledged without cancelling anything, whereas SQL Server stops the running
				// batch.
				case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
				default: Log("unsupported packet type " + type); return;
				}
				Send();
			}
		} catch (IOException) {
		} catch (Exception e) {
			Log(e.ToString());
		} finally {
			try {
				if (TranCount > 0) PgExec("rollback");
				pg?.Dispose();
			} catch { }
			tcp.Close();
		}
	}

	void Prelogin()
	{
		// VERSION 15.0.2000, ENCRYPTION 2 (not supported), INSTOPT 0, THREADID (none), MARS 0
		int[] lens = { 6, 1, 1, 0, 1 };
		int off = lens.Length * 5 + 1;
		for (int k = 0; k < lens.Length; k++) {
			w.B(k);
			w.B(off >> 8); w.B(off);
			w.B(0); w.B(lens[k]);
			off += lens[k];
		}
		w.B(0xFF);
		w.Raw(new byte[] { 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
	}

	bool Login(byte[] d)
	{
		string S(int off) { return Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, off), BitConverter.ToUInt16(d, off + 2) * 2); }
		int size = BitConverter.ToInt32(d, 8);
		user = S(40);
		var pb = new byte[BitConverter.ToUInt16(d, 46) * 2];
		for (int k = 0; k < pb.Length; k++) {
			int b = d[BitConverter.ToUInt16(d, 44) + k] ^ 0xA5;
			pb[k] = (byte)(b << 4 | b >> 4);
		}
		pwd = Encoding.Unicode.GetString(pb);
		db = loginDb = S(68) == "" ? "master" : S(68);
		try {
			pg = Open(db);
			pgdb = PgName(db);
		} catch (Exception e) {
			Log("login failed for " + user + " on " + db + ": " + e.Message);
			if (e is PostgresException pe && pe.SqlState == "3D000")
				w.Msg(0xAA, 4060, 1, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.", "");
			w.Msg(0xAA, 18456, 1, 14, "Login failed for user '" + user + "'.", "");
			w.Done(0xFD, 2, 0, 0);
			Send();
			return false;
		}
		if (size < 512 || size > 32767) size = 4096;
		w.Env(1, db, "master");
		w.EnvBytes(7, W.Coll, new byte[0]);
		w.Msg(0xAB, 5701, 2, 0, "Changed database context to '" + db + "'.", "");
		w.Env(2, "us_english", "");
		w.Tok(0xAD, x => { x.B(1); x.Raw(new byte[] { 0x74, 0, 0, 4 }); x.BVar("Microsoft SQL Server"); x.Raw(new byte[] { 15, 0, 7, 0xD0 }); });
		w.Env(4, size.ToString(), "4096");
		w.Done(0xFD, 0, 0, 0);
		Send();
		packetSize = size;
		return true;
	}

	// The reset-connection flag of a pooled connection: end its transaction (unless keepTran), go back to the login database.
	void Reset(bool keepTran)
	{
		if (TranCount > 0 && !keepTran) {
			TranCount = 0;
			try { PgExec("rollback"); } catch { }
		}
		nocount = false;
		if (!string.Equals(db, loginDb, StringComparison.OrdinalIgnoreCase)) {
			var n = Open(loginDb);
			pg.Dispose();
			pg = n;
			pgdb = PgName(loginDb);
			w.Env(1, loginDb, db);
			db = loginDb;
		}
	}

	static int Headers(byte[] d)
	{
		int n = d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;
		return n >= 4 && n <= d.Length ? n : 0;
	}

	void OnBatch(byte[] d)
	{
		int p = Headers(d);
		string text = Encoding.Unicode.GetString(d, p, d.Length - p);
		try {
			Batch(text, new Ctx());
			w.Done(0xFD, 0, 0, 0);
		} catch (Exception e) {
			Err(e, text);
			w.Done(0xFD, 2, 0, 0);
		}
	}

	void OnRpc(byte[] d)
	{
		var r = new Rd(d, Headers(d));
		string name = null;
		try {
			int len = r.U16();
			if (len == 0xFFFF) {
				int id = r.U16();
				// Of the system procedures called by number, only sp_executesql runs here; calls
				// such as sp_prepexec by number fail, though SQL Server runs them.
				name = id == 10 ? "sp_executesql" : throw new SqlErr(2812, "The stand-in runs no system procedure number " + id + ".");
			} else name = r.Str(len);
			r.U16();
			var args = new List<Arg>();
			// Reading stops at the first batch separator, so a request holding several RPCs runs
			// only its first here, while SQL Server runs each in turn.
			while (r.More && r.D[r.P] != 0x80 && r.D[r.P] != 0xFF) {
				var a = new Arg { Name = r.Str(r.B()) };
				int st = r.B();
				a.Out = (st & 1) != 0;
				a.Def = (st & 2) != 0;
				a.V = r.Typed(out a.T) ?? DBNull.Value;
				args.Add(a);
			}
			int ret = Call(name, args, 1);
			w.B(0x79);
			w.I32(ret);
			for (int k = 0; k < args.Count; k++) {
				var a = args[k];
				if (!a.Out) continue;
				char kind = W.KindOf(a.T);
				w.B(0xAC);
				w.U16(k);
				w.BVar(a.Name);
				w.B(1);
				w.I32(0);
				w.U16(9);
				w.TypeInfo(kind);
				w.Val(kind, a.V);
			}
			w.Done(0xFE, 0, 0, 0);
		} catch (Exception e) {
			Err(e, name);
			w.Done(0xFE, 2, 0, 0);
		}
	}

	// Transaction manager requests (SqlTransaction): 5 begin, 7 commit, 8 rollback, 9 save.
	void OnTm(byte[] d)
	{
		var r = new Rd(d, Headers(d));
		try {
			int t = r.U16();
			if (t == 5) Begin();
			else if (t == 7 || t == 8) {
				// The transaction name is read and dropped, so a rollback to a savepoint name ends
				// the whole transaction, unlike in SQL Server.
				r.Str(r.B());
				int f = r.More ? r.B() : 0;
				if (t == 7) Commit(); else Rollback();
				if ((f & 1) != 0) Begin();
			} else if (t != 9) throw new SqlErr(8525, "Distributed transactions are not supported by this stand-in.");
			w.Done(0xFD, 0, 0, 0);
		} catch (Exception e) {
			Err(e, "transaction");
			w.Done(0xFD, 2, 0, 0);
		}
	}

	void Err(Exception e, string what)
	{
		int num = 50000, cls = 16;
		string msg = e.Message;
		if (e is SqlErr se) { num = se.Num; cls = se.Class; }
		else if (e is PostgresException pe) {
			if (pe.SqlState.StartsWith("57P")) NpgsqlConnection.ClearAllPools();
			num = pe.SqlState switch {
				"42P01" => 208, "42703" => 207, "23505" => 2627, "23502" => 515, "23503" => 547, "22P02" => 245,
				"42883" => 195, "42601" => 102, "42P07" => 2714, "42P04" => 1801, "3D000" => 911, "22001" => 8152,
				"22012" => 8134, "22007" => 241, "22008" => 242, _ => 50000 };
			msg = pe.MessageText;
		} else if (e is NpgsqlException) NpgsqlConnection.ClearAllPools();
		else Log(e.ToString());
		if (what != null && what.Length > 300) what = what.Substring(0, 300) + "...";
		Log("error " + num + ": " + msg + (what != null ? "  <- " + what.Replace('\n', ' ') : ""));
		w.Msg(0xAA, num, 1, cls, msg, curProc ?? "");
	}
}
