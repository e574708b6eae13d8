// Running T-SQL on PostgreSQL: batches, control flow and variables here, each SQL statement translated (Tr)
// and run on the session's PostgreSQL connection; stored procedures are kept in the table _tsql_procs of
// their database and interpreted here. Each database gets a few compatibility functions on first use.
using System.Collections.Concurrent;
using System.Globalization;
using Npgsql;
using NpgsqlTypes;

class Var
{
	public string T;
	public object V;
}

class Ctx
{
	public Dictionary<string, Var> V = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
	public int Depth, Ret;
}

partial class Session
{
	public static string PgHost = Environment.GetEnvironmentVariable("PGHOST") ?? "127.0.0.1";
	public static string PgPort = Environment.GetEnvironmentVariable("PGPORT") ?? "5432";
	static readonly HashSet<string> ready = new HashSet<string>();
	static readonly ConcurrentDictionary<string, Proc> procs = new ConcurrentDictionary<string, Proc>();
	static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> names = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();

	public int RowCount, TranCount;
	bool nocount;
	long tranId;
	string curProc;
	NpgsqlConnection pg;
	string db, pgdb, dbKey, loginDb, user, pwd;

	// SQL Server's system databases map to "postgres"; others to the same name in lower case.
	static string PgName(string d)
	{
		d = (d ?? "").Trim().ToLowerInvariant();
		return d is "" or "master" or "tempdb" or "model" or "msdb" ? "postgres" : d;
	}

	// Opens the PostgreSQL database of SQL database d; dbKey names it (with its oid) for the caches.
	NpgsqlConnection Open(string d)
	{
		var cs = new NpgsqlConnectionStringBuilder {
			Host = PgHost, Port = int.Parse(PgPort), Username = user, Password = pwd, Database = PgName(d), Pooling = false,
			CommandTimeout = 300, ApplicationName = "sqlserver-standin", Timezone = TimeZoneInfo.Local.Id };
		const string id = "select current_database() || ':' || oid from pg_database where datname = current_database()";
		var c = new NpgsqlConnection(cs.ConnectionString);
		string key;
		try {
			c.Open();
			using (var cmd = new NpgsqlCommand(id, c)) key = (string)cmd.ExecuteScalar();
		} catch (NpgsqlException e) when (!(e is PostgresException pe) || pe.SqlState.StartsWith("57P")) {
			// a pooled connection that the server closed (restart, database dropped): once more, afresh
			c.Dispose();
			NpgsqlConnection.ClearAllPools();
			c = new NpgsqlConnection(cs.ConnectionString);
			c.Open();
			using (var cmd = new NpgsqlCommand(id, c)) key = (string)cmd.ExecuteScalar();
		}
		lock (ready) {
			if (!ready.Contains(key)) {
				using (var cmd = new NpgsqlCommand(Compat, c)) cmd.ExecuteNonQuery();
				c.ReloadTypes();
				ready.Add(key);
			}
		}
		dbKey = key;
		return c;
	}

	/// <summary>
	/// In this stub scope_identity() returns lastval(), the session's last value from any sequence.
	/// SQL Server's SCOPE_IDENTITY gives only the last identity value inserted in the current
	/// scope.
	/// </summary>
	const string Compat = @"
create extension if not exists citext;
create table if not exists _tsql_procs (id serial, lname text primary key, name text not null, src text not null);
create table if not exists _tsql_names (lname text primary key, name text not null);
create or replace function getdate() returns timestamp language sql volatile as 'select localtimestamp(3)';
create or replace function getutcdate() returns timestamp language sql volatile as $$select (now() at time zone 'utc')::timestamp(3)$$;
create or replace function newid() returns uuid language sql volatile as 'select gen_random_uuid()';
create or replace function len(text) returns int language sql immutable as 'select length(rtrim($1))';
create or replace function charindex(text, text, int default 1) returns int language sql immutable as
  'select case when strpos(substr($2, $3), $1) = 0 then 0 else strpos(substr($2, $3), $1) + $3 - 1 end';
create or replace function year(timestamp) returns int language sql immutable as $$select date_part('year', $1)::int$$;
create or replace function month(timestamp) returns int language sql immutable as $$select date_part('month', $1)::int$$;
create or replace function day(timestamp) returns int language sql immutable as $$select date_part('day', $1)::int$$;
create or replace function _dp(text) returns text language sql immutable as $$select case lower($1)
  when 'yy' then 'year' when 'yyyy' then 'year' when 'qq' then 'quarter' when 'q' then 'quarter' when 'mm' then 'month'
  when 'm' then 'month' when 'dy' then 'doy' when 'y' then 'doy' when 'dayofyear' then 'doy' when 'dd' then 'day'
  when 'd' then 'day' when 'wk' then 'week' when 'ww' then 'week' when 'dw' then 'dow' when 'weekday' then 'dow'
  when 'hh' then 'hour' when 'mi' then 'minute' when 'n' then 'minute' when 'ss' then 'second' when 's' then 'second'
  when 'ms' then 'milliseconds' when 'millisecond' then 'milliseconds' else lower($1) end$$;
create or replace function datepart(text, timestamp) returns int language sql immutable as
  $$select case _dp($1) when 'dow' then date_part('dow', $2)::int + 1 else floor(date_part(_dp($1), $2))::int end$$;
create or replace function datename(text, timestamp) returns text language sql immutable as
  $$select case _dp($1) when 'month' then to_char($2, 'FMMonth') when 'dow' then to_char($2, 'FMDay') else datepart($1, $2)::text end$$;
create or replace function datediff(text, timestamp, timestamp) returns int language sql immutable as $$select (case _dp($1)
  when 'year' then date_part('year', $3) - date_part('year', $2)
  when 'quarter' then date_part('year', $3) * 4 + date_part('quarter', $3) - date_part('year', $2) * 4 - date_part('quarter', $2)
  when 'month' then date_part('year', $3) * 12 + date_part('month', $3) - date_part('year', $2) * 12 - date_part('month', $2)
  when 'week' then (date_trunc('week', $3 + interval '1 day')::date - date_trunc('week', $2 + interval '1 day')::date) / 7
  when 'hour' then (extract(epoch from date_trunc('hour', $3)) - extract(epoch from date_trunc('hour', $2))) / 3600
  when 'minute' then (extract(epoch from date_trunc('minute', $3)) - extract(epoch from date_trunc('minute', $2))) / 60
  when 'second' then extract(epoch from date_trunc('second', $3)) - extract(epoch from date_trunc('second', $2))
  when 'milliseconds' then floor(extract(epoch from $3 - $2) * 1000)
  else $3::date - $2::date end)::int$$;
create or replace function dateadd(text, int, timestamp) returns timestamp language sql immutable as $$select $3 + case _dp($1)
  when 'quarter' then $2 * interval '3 month' when 'doy' then $2 * interval '1 day' when 'dow' then $2 * interval '1 day'
  else ($2 || ' ' || _dp($1))::interval end$$;
create or replace function scope_identity() returns bigint language plpgsql volatile as
  'begin return lastval(); exception when others then return null; end';
create or replace function object_id(text, text default null) returns int language sql stable as $$
  select coalesce((select c.oid::int from pg_class c join pg_namespace n on n.oid = c.relnamespace
    where n.nspname = 'public' and c.relkind in ('r', 'v') and c.relname = lower(regexp_replace(regexp_replace($1, '[\[\]]', '', 'g'), '^.*\.', ''))),
    (select -id from _tsql_procs where lname = lower(regexp_replace(regexp_replace($1, '[\[\]]', '', 'g'), '^.*\.', ''))))$$;
create or replace function db_name() returns text language sql stable as 'select current_database()::text';
create or replace view sysobjects as
  select c.relname::text as name, c.oid::int as id, (case c.relkind when 'v' then 'V' else 'U' end)::text as xtype
  from pg_class c join pg_namespace n on n.oid = c.relnamespace where n.nspname = 'public' and c.relkind in ('r', 'v') and c.relname !~ '^_tsql_' and c.relname <> 'sysobjects'
  union all select lname, -id, 'P' from _tsql_procs;
create or replace function _tochar(anyelement, int default 0) returns text language sql stable as 'select $1::text';
create or replace function _tochar(text, int default 0) returns text language sql stable as 'select $1';
create or replace function _tochar(date, int default 0) returns text language sql stable as 'select $1::text';
create or replace function _tochar(boolean, int default 0) returns text language sql stable as $$select case when $1 then '1' else '0' end$$;
create or replace function _tochar(timestamp, int default 0) returns text language sql stable as $$select case
  when $2 = 101 then to_char($1, 'MM/DD/YYYY') when $2 = 102 then to_char($1, 'YYYY.MM.DD') when $2 = 103 then to_char($1, 'DD/MM/YYYY')
  when $2 in (8, 108) then to_char($1, 'HH24:MI:SS') when $2 = 111 then to_char($1, 'YYYY/MM/DD') when $2 = 112 then to_char($1, 'YYYYMMDD')
  when $2 in (20, 120) then to_char($1, 'YYYY-MM-DD HH24:MI:SS') when $2 in (21, 121) then to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS')
  when $2 = 23 then to_char($1, 'YYYY-MM-DD')
  else to_char($1, 'Mon') || ' ' || lpad(to_char($1, 'FMDD'), 2) || ' ' || to_char($1, 'YYYY') || ' ' || lpad(to_char($1, 'FMHH12'), 2) || ':' || to_char($1, 'MIAM') end$$;
create or replace function _bi(boolean, int) returns boolean language sql immutable as 'select $1 = ($2 <> 0)';
create or replace function _ib(int, boolean) returns boolean language sql immutable as 'select ($1 <> 0) = $2';
create or replace function _bin(boolean, int) returns boolean language sql immutable as 'select $1 <> ($2 <> 0)';
create or replace function _ibn(int, boolean) returns boolean language sql immutable as 'select ($1 <> 0) <> $2';
do $$ begin
  create operator + (leftarg = text, rightarg = text, function = textcat);
  create operator = (leftarg = boolean, rightarg = int, function = _bi);
  create operator = (leftarg = int, rightarg = boolean, function = _ib);
  create operator <> (leftarg = boolean, rightarg = int, function = _bin);
  create operator <> (leftarg = int, rightarg = boolean, function = _ibn);
exception when duplicate_function then null; end $$;
do $$ begin
  update pg_cast set castcontext = 'a' where castsource = 'int'::regtype and casttarget = 'bool'::regtype;
exception when others then null; end $$;
";

	NpgsqlCommand Cmd(string sql, IEnumerable<NpgsqlParameter> ps)
	{
		var c = new NpgsqlCommand(sql, pg);
		if (ps != null) foreach (var p in ps) c.Parameters.Add(p);
		return c;
	}

	void PgExec(string sql, params string[] args)
	{
		using (var c = Cmd(sql, args.Select(a => new NpgsqlParameter { Value = a, NpgsqlDbType = NpgsqlDbType.Text }))) c.ExecuteNonQuery();
	}

	object Scalar(string sql, params string[] args)
	{
		using (var c = Cmd(sql, args.Select(a => new NpgsqlParameter { Value = a, NpgsqlDbType = NpgsqlDbType.Text }))) return c.ExecuteScalar();
	}

	// Inside a transaction each statement runs under a savepoint, so that an error leaves the transaction usable.
	T Guard<T>(Func<T> f)
	{
		if (TranCount == 0) return f();
		PgExec("savepoint _s");
		try {
			var r = f();
			PgExec("release savepoint _s");
			return r;
		} catch (PostgresException) {
			PgExec("rollback to savepoint _s");
			throw;
		}
	}

	void Batch(string text, Ctx c)
	{
		foreach (var s in TSql.Parse(text)) if (Run(s, c) == 3) break;
	}

	void Done(int cmd, long n, bool counted, Ctx c)
	{
		w.Done(c.Depth > 0 ? 0xFF : 0xFD, 1 | (counted && !nocount ? 0x10 : 0), cmd, counted ? n : 0);
	}

	// Runs a statement: 0 goes on, 1 break, 2 continue, 3 return.
	int Run(Stmt st, Ctx c)
	{
		switch (st.K) {
		case "block":
			foreach (var x in st.L) { int r = Run(x, c); if (r != 0) return r; }
			return 0;
		case "if":
			if (Truth(st.T, c)) return Run(st.A, c);
			return st.B == null ? 0 : Run(st.B, c);
		case "while":
			while (Truth(st.T, c)) {
				int r = Run(st.A, c);
				if (r == 1) break;
				if (r == 3) return 3;
			}
			return 0;
		case "break": return 1;
		case "continue": return 2;
		case "return":
			var rv = st.T.Count > 0 ? Types.Coerce(Eval(st.T, c), "int") : 0;
			c.Ret = rv is int ri ? ri : 0;
			return 3;
		case "declare":
			foreach (var it in st.Items) c.V[it.Var] = new Var { T = it.Type, V = it.E == null ? DBNull.Value : Types.Coerce(Eval(it.E, c), it.Type) };
			return 0;
		case "set":
			Set(c, st.Name, Eval(st.T, c));
			return 0;
		case "setopt":
			if (st.T.Count >= 3 && st.T[1].W("NOCOUNT")) nocount = st.T[2].W("ON");
			return 0;
		case "selassign": SelAssign(st.T, c); return 0;
		case "sql": Sql(st.T, c); return 0;
		case "exec": {
			var args = new List<Arg>();
			foreach (var it in st.Items) {
				var a = new Arg { Name = it.Var, Out = it.Out, Def = it.E.Count == 1 && it.E[0].W("DEFAULT") };
				if (it.E.Count == 1 && it.E[0].K == TK.Var && c.V.TryGetValue(it.E[0].S, out var v)) { a.T = v.T; a.V = v.V; a.OutVar = it.Out ? it.E[0].S : null; }
				else if (!a.Def) { a.V = Eval(it.E, c); a.T = a.V is int ? "int" : a.V is long ? "bigint" : a.V is decimal ? "decimal" : "nvarchar"; }
				args.Add(a);
			}
			int ret = Call(st.Name, args, c.Depth + 1);
			foreach (var a in args) if (a.OutVar != null) Set(c, a.OutVar, a.V);
			if (st.V != null) Set(c, st.V, ret);
			return 0;
		}
		case "execsql": Batch(Convert.ToString(Eval(st.T, c)), new Ctx { Depth = c.Depth }); return 0;
		case "createproc": case "alterproc": {
			var p = TSql.ParseProc(st.Name);
			string l = p.Name.ToLowerInvariant();
			if (st.K == "createproc" && Scalar("select 1 from _tsql_procs where lname = $1", l) != null)
				throw new SqlErr(2714, "There is already an object named '" + p.Name + "' in the database.");
			Guard(() => {
				PgExec("insert into _tsql_procs (lname, name, src) values ($1, $2, $3) on conflict (lname) do update set name = excluded.name, src = excluded.src", l, p.Name, st.Name);
				return 0;
			});
			procs[dbKey + "\0" + l] = p;
			Done(0, 0, false, c);
			return 0;
		}
		case "dropproc":
			foreach (var it in st.Items) {
				string l = it.Var.ToLowerInvariant();
				procs.TryRemove(dbKey + "\0" + l, out _);
				if (Scalar("delete from _tsql_procs where lname = $1 returning 1", l) == null && st.V == null)
					throw new SqlErr(3701, "Cannot drop the procedure '" + it.Var + "', because it does not exist or you do not have permission.", 11);
			}
			Done(0, 0, false, c);
			return 0;
		case "createdb":
			PgExec("create database " + Tr.Id(PgName(st.Name)));
			Done(0, 0, false, c);
			return 0;
		case "dropdb":
			foreach (var it in st.Items) {
				string n = PgName(it.Var);
				if (n == "postgres" || n == pgdb) throw new SqlErr(3702, "Cannot drop database \"" + it.Var + "\" because it is currently in use.");
				PgExec("drop database " + (st.V != null ? "if exists " : "") + Tr.Id(n) + " with (force)");
				NpgsqlConnection.ClearAllPools();
			}
			Done(0, 0, false, c);
			return 0;
		case "use": Use(st.Name); return 0;
		case "begintran": Begin(); return 0;
		case "commit": Commit(); return 0;
		case "rollback": Rollback(); return 0;
		// SAVE TRANSACTION does nothing in this stub; SQL Server records a savepoint there.
		case "save": return 0;
		case "print":
			w.Msg(0xAB, 0, 1, 0, Convert.ToString(Types.Coerce(Eval(st.T, c), "nvarchar")), curProc ?? "");
			return 0;
		case "raise": {
			// RAISERROR (msg, severity, state [, args for %d / %s])
			var t = st.T.Count > 1 && st.T[0].O("(") ? st.T.GetRange(1, st.T.Count - 2) : st.T;
			var a = TSql.Split(t, 0, t.Count).Select(r => Convert.ToString(Types.Coerce(Eval(t.GetRange(r.Item1, r.Item2 - r.Item1), c), "nvarchar"))).ToList();
			int q = 3;
			// Flags and width in a specifier are matched but dropped, and each argument is
			// inserted as its nvarchar text. SQL Server's RAISERROR applies the flags and width.
			string msg = System.Text.RegularExpressions.Regex.Replace(a[0], "%[-+ 0#]*[0-9]*[disuxX]", m => q < a.Count ? a[q++] : m.Value);
			int cls = a.Count > 1 ? int.Parse(a[1]) : 16;
			if (cls <= 10) { w.Msg(0xAB, 50000, 1, 0, msg, curProc ?? ""); return 0; }
			throw new SqlErr(50000, msg, cls);
		}
		}
		throw new SqlErr(102, "The stand-in cannot run a statement of kind " + st.K + ".", 15);
	}

	void Set(Ctx c, string n, object v)
	{
		if (!c.V.TryGetValue(n, out var x)) throw new SqlErr(137, "Must declare the scalar variable \"" + n + "\".", 15);
		x.V = Types.Coerce(v, x.T);
	}

	static object Num(string s)
	{
		var inv = CultureInfo.InvariantCulture;
		if (int.TryParse(s, NumberStyles.None, inv, out int i)) return i;
		if (long.TryParse(s, NumberStyles.None, inv, out long l)) return l;
		if (decimal.TryParse(s, NumberStyles.AllowDecimalPoint, inv, out decimal d)) return d;
		return double.Parse(s, NumberStyles.Float, inv);
	}

	object Eval(List<Tok> e, Ctx c)
	{
		if (e.Count == 1) {
			var t = e[0];
			if (t.K == TK.Str) return t.S;
			if (t.K == TK.Num) return Num(t.S);
			if (t.W("NULL")) return DBNull.Value;
			if (t.K == TK.Var && c.V.TryGetValue(t.S, out var v)) return v.V;
		}
		if (e.Count == 2 && e[0].O("-") && e[1].K == TK.Num) {
			var n = Num(e[1].S);
			return n is int i ? -i : n is long l ? -l : n is decimal d ? -d : (object)(-(double)n);
		}
		var tr = new Tr(e, this, c);
		string sql = "select " + tr.Go();
		return Guard(() => {
			using (var cmd = Cmd(sql, tr.Ps))
			using (var rd = cmd.ExecuteReader())
				return rd.Read() && !rd.IsDBNull(0) ? rd.GetValue(0) : DBNull.Value;
		});
	}

	bool Truth(List<Tok> e, Ctx c)
	{
		var tr = new Tr(e, this, c);
		string sql = "select case when " + tr.Go() + " then 1 else 0 end";
		return Guard(() => {
			using (var cmd = Cmd(sql, tr.Ps)) return Convert.ToInt32(cmd.ExecuteScalar()) == 1;
		});
	}

	void Sql(List<Tok> t, Ctx c)
	{
		var tr = new Tr(t, this, c);
		string sql = tr.Go(), k = t[0].U;
		var dn = DbNames();
		Guard(() => {
			using (var cmd = Cmd(sql, tr.Ps))
			using (var rd = cmd.ExecuteReader()) {
				if (rd.FieldCount > 0) {
					RowCount = Rows(rd, tr, dn);
					Done(0xC1, RowCount, true, c);
				} else {
					RowCount = Math.Max(0, rd.RecordsAffected);
					bool dml = k is "INSERT" or "UPDATE" or "DELETE";
					Done(k == "INSERT" ? 0xC3 : k == "DELETE" ? 0xC4 : k == "UPDATE" ? 0xC5 : 0, RowCount, dml, c);
				}
			}
			return 0;
		});
		if (tr.Rel != null && k is "CREATE" or "ALTER")
			foreach (var kv in tr.Names) {
				PgExec("insert into _tsql_names values ($1, $2) on conflict (lname) do update set name = excluded.name", tr.Rel + "." + kv.Key, kv.Value);
				dn[tr.Rel + "." + kv.Key] = kv.Value;
			}
	}

	// SELECT @a = x, @b = y FROM ...: the values of the last row.
	void SelAssign(List<Tok> t, Ctx c)
	{
		var o = new List<Tok> { t[0] };
		int i = 1;
		if (t[i].W("DISTINCT") || t[i].W("ALL")) o.Add(t[i++]);
		if (t[i].W("TOP")) { int n = t[i + 1].O("(") ? 4 : 2; o.AddRange(t.GetRange(i, n)); i += n; }
		int e = TSql.ListEnd(t, i, t.Count);
		var vars = new List<string>();
		foreach (var r in TSql.Split(t, i, e)) {
			if (r.Item2 - r.Item1 < 3 || t[r.Item1].K != TK.Var || !t[r.Item1 + 1].O("="))
				throw new SqlErr(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.", 15);
			if (vars.Count > 0) o.Add(new Tok { K = TK.Op, S = "," });
			vars.Add(t[r.Item1].S);
			o.AddRange(t.GetRange(r.Item1 + 2, r.Item2 - r.Item1 - 2));
		}
		o.AddRange(t.GetRange(e, t.Count - e));
		var tr = new Tr(o, this, c);
		string sql = tr.Go();
		RowCount = Guard(() => {
			int n = 0;
			using (var cmd = Cmd(sql, tr.Ps))
			using (var rd = cmd.ExecuteReader())
				for (; rd.Read(); n++)
					for (int k = 0; k < vars.Count; k++) Set(c, vars[k], rd.IsDBNull(k) ? DBNull.Value : rd.GetValue(k));
			return n;
		});
	}

	ConcurrentDictionary<string, string> DbNames()
	{
		return names.GetOrAdd(dbKey, _ => {
			var m = new ConcurrentDictionary<string, string>();
			using (var cmd = Cmd("select lname, name from _tsql_names", null))
			using (var rd = cmd.ExecuteReader())
				while (rd.Read()) m[rd.GetString(0)] = rd.GetString(1);
			return m;
		});
	}

	// A result set: COLMETADATA and ROWs. Column names get back their spelling: the statement's, else their table's.
	int Rows(NpgsqlDataReader rd, Tr tr, ConcurrentDictionary<string, string> dn)
	{
		int n = rd.FieldCount, rows = 0;
		var ks = new char[n];
		w.B(0x81);
		w.U16(n);
		for (int i = 0; i < n; i++) {
			ks[i] = W.KindOf(rd.GetFieldType(i));
			string name = rd.GetName(i);
			if (name == "?column?") name = "";
			else if (tr.Names.TryGetValue(name, out var x) || tr.From.Any(f => dn.TryGetValue(f + "." + name, out x)) || dn.TryGetValue(name, out x)) name = x;
			w.I32(0);
			w.U16(9);
			w.TypeInfo(ks[i]);
			w.BVar(name);
		}
		while (rd.Read()) {
			w.B(0xD1);
			for (int i = 0; i < n; i++) w.Val(ks[i], rd.IsDBNull(i) ? null : rd.GetValue(i));
			rows++;
		}
		return rows;
	}

	Proc GetProc(string name)
	{
		string l = name.Trim().Replace("[", "").Replace("]", "");
		l = l.Substring(l.LastIndexOf('.') + 1).Trim().ToLowerInvariant();
		if (procs.TryGetValue(dbKey + "\0" + l, out var p)) return p;
		var src = Scalar("select src from _tsql_procs where lname = $1", l) as string;
		if (src == null) return null;
		return procs[dbKey + "\0" + l] = TSql.ParseProc(src);
	}

	// Calls a stored procedure (or sp_executesql); the output arguments get their new values.
	int Call(string name, List<Arg> args, int depth)
	{
		name = name.Trim();
		if (name.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase)) return ExecSql(args, depth);
		var p = GetProc(name) ?? throw new SqlErr(2812, "Could not find stored procedure '" + name + "'.");
		if (depth > 32) throw new SqlErr(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
		var c = new Ctx { Depth = depth };
		var bound = new Arg[p.Ps.Count];
		int pos = 0;
		foreach (var a in args) {
			int k;
			if (string.IsNullOrEmpty(a.Name)) {
				if (pos >= p.Ps.Count) throw new SqlErr(8144, "Procedure or function " + p.Name + " has too many arguments specified.");
				k = pos++;
			} else {
				k = p.Ps.FindIndex(x => x.Var.Equals(a.Name, StringComparison.OrdinalIgnoreCase));
				if (k < 0) throw new SqlErr(8145, a.Name + " is not a parameter for procedure " + p.Name + ".");
			}
			bound[k] = a;
		}
		for (int k = 0; k < p.Ps.Count; k++) {
			var pp = p.Ps[k];
			var a = bound[k];
			object v;
			if (a != null && !a.Def) v = a.V;
			else if (pp.E != null) v = Eval(pp.E, c);
			else if (pp.Out && a != null) v = DBNull.Value;
			else throw new SqlErr(201, "Procedure or function '" + p.Name + "' expects parameter '" + pp.Var + "', which was not supplied.");
			c.V[pp.Var] = new Var { T = pp.Type, V = Types.Coerce(v, pp.Type) };
		}
		bool nc = nocount;
		string cp = curProc;
		curProc = p.Name;
		try {
			foreach (var s in p.Body) if (Run(s, c) == 3) break;
		} finally {
			nocount = nc;
			curProc = cp;
		}
		for (int k = 0; k < p.Ps.Count; k++)
			if (bound[k] != null && bound[k].Out && p.Ps[k].Out) { bound[k].V = c.V[p.Ps[k].Var].V; bound[k].T = p.Ps[k].Type; }
		return c.Ret;
	}

	// sp_executesql @stmt, @params, @p1 = ..., ...
	int ExecSql(List<Arg> args, int depth)
	{
		if (args.Count == 0) throw new SqlErr(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
		string sql = Convert.ToString(args[0].V);
		var decl = new List<Item>();
		int k = 1;
		if (args.Count > 1 && (string.IsNullOrEmpty(args[1].Name) || args[1].Name.Equals("@params", StringComparison.OrdinalIgnoreCase))) {
			decl = TSql.ParseDecl(args[1].V as string);
			k = 2;
		}
		var c = new Ctx { Depth = depth };
		for (int q = k; q < args.Count; q++) {
			var a = args[q];
			if (string.IsNullOrEmpty(a.Name) && q - k < decl.Count) a.Name = decl[q - k].Var;
			var d = decl.Find(x => x.Var.Equals(a.Name, StringComparison.OrdinalIgnoreCase));
			if (a.Def) throw new SqlErr(8178, "The parameterized query expects the parameter '" + a.Name + "', which was not supplied.");
			if (d != null) a.T = d.Type;
			c.V[a.Name] = new Var { T = a.T, V = Types.Coerce(a.V, a.T) };
		}
		Batch(sql, c);
		for (int q = k; q < args.Count; q++) if (args[q].Out) args[q].V = c.V[args[q].Name].V;
		return 0;
	}

	void Use(string d)
	{
		if (TranCount > 0) throw new SqlErr(226, "USE statement not allowed within multi-statement transaction.");
		NpgsqlConnection n;
		try { n = Open(d); } catch (PostgresException e) when (e.SqlState == "3D000") {
			throw new SqlErr(911, "Database '" + d + "' does not exist. Make sure that the name is entered correctly.");
		}
		pg.Dispose();
		pg = n;
		pgdb = PgName(d);
		w.Env(1, d, db);
		w.Msg(0xAB, 5701, 2, 0, "Changed database context to '" + d + "'.", "");
		db = d;
	}

	static byte[] TranBytes(long id) { return BitConverter.GetBytes(id); }

	void Begin()
	{
		if (TranCount++ > 0) return;
		PgExec("begin");
		tranId++;
		w.EnvBytes(8, TranBytes(tranId), new byte[0]);
	}

	void Commit()
	{
		if (TranCount == 0) throw new SqlErr(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
		if (--TranCount > 0) return;
		PgExec("commit");
		w.EnvBytes(9, new byte[0], TranBytes(tranId));
	}

	void Rollback()
	{
		if (TranCount == 0) throw new SqlErr(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
		TranCount = 0;
		PgExec("rollback");
		w.EnvBytes(10, new byte[0], TranBytes(tranId));
	}
}
