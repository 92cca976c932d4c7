// A stand-in for Microsoft SQL Server: one client connection. Speaks TDS to the client and runs every
// statement on its own MariaDB connection (so LAST_INSERT_ID and the current database are per session).
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStub;

sealed class Param { public string Name; public bool Output, Default; public TdsType Type; public object Value; }

sealed class SqlError : Exception
{
	public int Number;
	public SqlError(int number, string message) : base(message) { Number = number; }
}

sealed class Session
{
	static int nextSpid = 51;
	readonly TcpClient client; readonly TdsConn tds; readonly int spid;
	MySqlConnection db; string loginDb = "master", curDb = "master", procName = "";

	public Session(TcpClient c)
	{
		client = c; spid = Interlocked.Increment(ref nextSpid);
		tds = new TdsConn(c.GetStream()) { Spid = (ushort)spid };
	}

	void Log(string s) => Console.WriteLine($"[{spid}] {s.ReplaceLineEndings(" ")}");

	public void Run()
	{
		try
		{
			while (true)
			{
				var (type, data) = tds.Read();
				if (data == null) break;
				if (type == 0x12 && db == null) { Prelogin(); continue; }
				if (type == 0x10) { if (!Login(data)) break; continue; }
				// Messages are read only after the previous request has finished, so an attention
				// here cancels nothing and is just acknowledged, whereas SQL Server stops the
				// batch still running.
				if (type == 0x06) { var a = new TdsWriter(); a.Done(T.DONE, T.DONE_ATTN, 0, 0); tds.Send(4, a.Finish()); continue; }
				var w = new TdsWriter(); procName = "";
				try
				{
					if (db == null) throw new SqlError(18456, "Login failed: no LOGIN7 received.");
					// Only the current database goes back to the login's on a reset here; SQL
					// Server's reset also drops temporary tables and restores session settings.
					if (tds.ResetRequested && !curDb.Equals(loginDb, StringComparison.OrdinalIgnoreCase)) { db.ChangeDatabase(loginDb.ToLowerInvariant()); curDb = loginDb; }
					if (type == 0x01) Batch(data, w);
					else if (type == 0x03) Rpc(data, w);
					else throw new SqlError(50000, $"The SQL Server stand-in does not handle TDS message type 0x{type:X2}.");
				}
				catch (Exception e) when (e is not (IOException or SocketException))
				{
					// MariaDB's own error numbers reach the client unchanged, so they differ from
					// SQL Server's: a duplicate key, for example, does not come as SQL Server's
					// 2627 or 2601.
					int number = e is MySqlException me ? (me.Number > 0 ? me.Number : 50000) : e is SqlError se ? se.Number : 50000;
					Log($"error {number}: {e.Message}");
					w.Error(number, e.Message, procName);
					w.Done(type == 0x03 ? T.DONEPROC : T.DONE, T.DONE_ERROR, 0, 0);
				}
				tds.Send(4, w.Finish());
			}
		}
		catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
		catch (Exception e) { Log("session failed: " + e); }
		finally { db?.Dispose(); client.Dispose(); Log("disconnected"); }
	}

	void Prelogin()
	{
		// VERSION 11.0.2100, ENCRYPTION = NOT_SUP (no TLS at all), INSTOPT 0 (instance matches), THREADID, MARS off.
		var opts = new (byte token, byte[] data)[] {
			(0, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, BitConverter.GetBytes(spid)), (4, new byte[] { 0 }) };
		var w = new MemoryStream(); int off = opts.Length * 5 + 1;
		foreach (var (token, data) in opts) { w.Write(new byte[] { token, (byte)(off >> 8), (byte)off, 0, (byte)data.Length }); off += data.Length; }
		w.WriteByte(0xFF);
		foreach (var (_, data) in opts) w.Write(data);
		tds.Send(4, w.ToArray());
	}

	bool Login(byte[] data)
	{
		var r = new TdsReader(data);
		string Str(int at) { r.Pos = at; int off = r.U16(), len = r.U16(); r.Pos = off; return r.Chars(len); }
		int size = BitConverter.ToInt32(data, 8);
		// The login's password is never read, and the user and app name are only logged, so any
		// credentials succeed once the database opens, unlike SQL Server.
		string user = Str(40), app = Str(48), database = Str(68);
		if (database == "") database = "master";
		var w = new TdsWriter();
		try
		{
			db = new MySqlConnection(Program.MariaDb);
			db.Open();
			if (database.Equals("master", StringComparison.OrdinalIgnoreCase)) Exec("CREATE DATABASE IF NOT EXISTS master");
			try { db.ChangeDatabase(database.ToLowerInvariant()); }
			catch (MySqlException) { throw new SqlError(4060, $"Cannot open database \"{database}\" requested by the login. The login failed."); }
		}
		catch (Exception e) when (e is MySqlException or SqlError)
		{
			Log($"login of {user} ({app}) to {database} failed: {e.Message}");
			w.Error(e is SqlError se ? se.Number : 18456, e.Message, "", 14);
			w.Done(T.DONE, T.DONE_ERROR, 0, 0);
			tds.Send(4, w.Finish());
			db?.Dispose(); db = null;
			return false;
		}
		loginDb = curDb = database;
		Log($"login of {user} ({app}) to {database}, packet size {size}");
		int newSize = size <= 0 ? 4096 : Math.Clamp(size, 512, 32767);
		w.EnvChange(1, database, "master");
		w.EnvCollation();
		w.EnvChange(4, newSize.ToString(), tds.PacketSize.ToString());
		w.LoginAck();
		w.Done(T.DONE, 0, 0, 0);
		tds.Send(4, w.Finish());
		tds.PacketSize = newSize;
		return true;
	}

	void Exec(string sql) { using var c = new MySqlCommand(sql, db); c.ExecuteNonQuery(); }

	void Batch(byte[] data, TdsWriter w)
	{
		int hl = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
		if (hl < 4 || hl > data.Length) hl = 0; // ALL_HEADERS
		RunText(Encoding.Unicode.GetString(data, hl, data.Length - hl), null, w, T.DONE);
	}

	/// <summary>Translates a batch and runs its statements in order.</summary>
	void RunText(string sql, List<Param> ps, TdsWriter w, byte done)
	{
		foreach (var st in Translator.Translate(sql))
		{
			Log($"{st.Original}  =>  {(st.UseDb != null ? "USE " + st.UseDb : st.RestoreDb != null ? $"RESTORE {st.RestoreDb} FROM {st.RestorePath}" : st.Sql)}");
			if (st.UseDb != null)
			{
				db.ChangeDatabase(st.UseDb.ToLowerInvariant());
				w.EnvChange(1, st.UseDb, curDb); curDb = st.UseDb;
				w.Done(done, T.DONE_MORE, 0, 0);
				continue;
			}
			if (st.RestoreDb != null) { Restore(st.RestoreDb, st.RestorePath); w.Done(done, T.DONE_MORE, 0, 0); continue; }
			string q = st.Sql;
			if (st.KeepTable != null)
			{
				using var c = new MySqlCommand("SELECT COLUMN_DEFAULT FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = IFNULL(@s, DATABASE()) AND TABLE_NAME = LOWER(@t) AND COLUMN_NAME = @c", db);
				c.Parameters.AddWithValue("@s", (object)st.KeepSchema?.ToLowerInvariant() ?? DBNull.Value);
				c.Parameters.AddWithValue("@t", st.KeepTable); c.Parameters.AddWithValue("@c", st.KeepColumn);
				if (c.ExecuteScalar() is string def && def != "NULL") q += " DEFAULT " + def;
			}
			Run(q, ps, w, done);
		}
	}

	/// <summary>Runs one MariaDB statement; every result set goes to the client, then a DONE with the row count.</summary>
	void Run(string sql, List<Param> ps, TdsWriter w, byte done)
	{
		using var cmd = new MySqlCommand(sql, db) { CommandTimeout = 0 };
		if (ps != null)
			foreach (var p in ps)
			{
				string name = "@" + p.Name.TrimStart('@');
				if (name.Length > 1 && !cmd.Parameters.Contains(name)) cmd.Parameters.AddWithValue(name, DbValue(p.Value));
			}
		using var r = cmd.ExecuteReader();
		bool any = false;
		do
		{
			if (r.FieldCount == 0) continue;
			any = true;
			var mark = w.Mark();
			try { ResultSet(r, w, done); }
			catch { w.Truncate(mark); throw; }
		} while (r.NextResult());
		int affected = r.RecordsAffected;
		if (!any || affected > 0) w.Done(done, T.DONE_MORE | (affected >= 0 ? T.DONE_COUNT : 0), 0, affected);
	}

	static void ResultSet(MySqlDataReader r, TdsWriter w, byte done)
	{
		var schema = r.GetColumnSchema().Cast<MySqlDbColumn>().ToList();
		var rows = new List<object[]>();
		while (r.Read())
		{
			var values = new object[schema.Count];
			for (int i = 0; i < values.Length; i++)
			{
				try { values[i] = r.IsDBNull(i) ? null : r.GetValue(i); }
				catch (OverflowException) { values[i] = r.GetDouble(i); }
			}
			rows.Add(values);
		}
		// A computed bigint (COUNT(*), SUM(int), LAST_INSERT_ID()) is int in SQL Server: send it as int when every value fits.
		var cols = schema.Select((c, i) => (c.ColumnName, c.ProviderType is MySqlDbType.Int64 or MySqlDbType.UInt64 && string.IsNullOrEmpty(c.BaseTableName)
			&& rows.All(v => v[i] == null || (v[i] is long l ? l is >= int.MinValue and <= int.MaxValue : v[i] is ulong u && u <= int.MaxValue))
			? TdsType.Of(T.INTN, 4) : Map(c))).ToList();
		w.ColMetadata(cols);
		foreach (var values in rows)
		{
			w.U8(0xD1);
			for (int i = 0; i < values.Length; i++) w.Value(cols[i].Item2, values[i]);
		}
		w.Done(done, T.DONE_MORE | T.DONE_COUNT, 0xC1, rows.Count);
	}

	static object DbValue(object v) => v switch { null => DBNull.Value, Guid g => g.ToString(), DateTimeOffset o => o.DateTime, _ => v };

	/// <summary>The TDS type a MariaDB column is sent as.</summary>
	static TdsType Map(MySqlDbColumn c) => c.ProviderType switch
	{
		MySqlDbType.Bool => TdsType.Of(T.BITN, 1),
		MySqlDbType.Bit => (c.ColumnSize ?? 1) <= 1 ? TdsType.Of(T.BITN, 1) : TdsType.Of(T.INTN, 8),
		MySqlDbType.Byte or MySqlDbType.UByte => TdsType.Of(T.INTN, 1),
		MySqlDbType.Int16 => TdsType.Of(T.INTN, 2),
		MySqlDbType.UInt16 or MySqlDbType.Int24 or MySqlDbType.UInt24 or MySqlDbType.Int32 or MySqlDbType.Year => TdsType.Of(T.INTN, 4),
		MySqlDbType.UInt32 or MySqlDbType.Int64 or MySqlDbType.UInt64 => TdsType.Of(T.INTN, 8),
		MySqlDbType.Float or MySqlDbType.Double => TdsType.Of(T.FLTN, 8),
		MySqlDbType.Decimal or MySqlDbType.NewDecimal => TdsType.Of(T.DECIMALN, 17, (byte)Math.Clamp(c.NumericPrecision ?? 38, 1, 38),
			(byte)Math.Clamp(c.NumericScale ?? 0, 0, Math.Clamp(c.NumericPrecision ?? 38, 1, 38))),
		MySqlDbType.DateTime or MySqlDbType.Timestamp or MySqlDbType.Date or MySqlDbType.Newdate => TdsType.Of(T.DATETIMN, 8),
		MySqlDbType.Time => TdsType.Of(T.TIMEN, 0, 0, 7),
		MySqlDbType.Guid => TdsType.Of(T.GUID, 16),
		MySqlDbType.TinyBlob or MySqlDbType.Blob or MySqlDbType.MediumBlob or MySqlDbType.LongBlob or MySqlDbType.Binary
			or MySqlDbType.VarBinary or MySqlDbType.Geometry => TdsType.Of(T.BIGVARBIN, 0xFFFF),
		_ => TdsType.Of(T.NVARCHAR, (c.ColumnSize ?? int.MaxValue) <= 4000 ? 8000 : 0xFFFF),
	};

	void Rpc(byte[] data, TdsWriter w)
	{
		var r = new TdsReader(data);
		int hl = r.I32(); r.Pos = hl; // ALL_HEADERS
		while (r.More)
		{
			string proc; int procId = 0;
			int nameLen = r.U16();
			// Only procedure id 10 is named; other well-known ids, such as that of sp_prepare, are
			// handled as a procedure called '#' and the id, not as SQL Server's system procedures.
			if (nameLen == 0xFFFF) { procId = r.U16(); proc = procId == 10 ? "sp_executesql" : "#" + procId; }
			else proc = r.Chars(nameLen);
			r.U16(); // option flags
			procName = proc;
			var ps = new List<Param>();
			while (r.More && r.Peek() is not (0x80 or 0xFF or 0xFE))
			{
				var p = new Param { Name = r.BVarChar() };
				byte status = r.U8(); p.Output = (status & 1) != 0; p.Default = (status & 2) != 0;
				p.Type = r.TypeInfo(); p.Value = r.Value(p.Type);
				ps.Add(p);
			}
			if (r.More) r.U8(); // batch separator
			Call(proc, ps, w);
			// The return status is always 0 here, whatever the routine did, where SQL Server sends
			// the procedure's RETURN value.
			w.ReturnStatus(0);
			w.Done(T.DONEPROC, T.DONE_MORE, 0, 0);
		}
	}

	void Call(string proc, List<Param> ps, TdsWriter w)
	{
		var parts = Translator.Translate(proc).FirstOrDefault()?.Sql.Split('.').Select(Translator.Unquote).ToArray() ?? new[] { proc };
		string name = parts[^1], schema = parts.Length > 1 ? parts[0] : curDb.ToLowerInvariant();
		string Arg(string n, int i) => (ps.FirstOrDefault(p => p.Name.TrimStart('@').Equals(n, StringComparison.OrdinalIgnoreCase)) ?? ps.ElementAtOrDefault(i))?.Value as string;
		if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
		{
			Log($"RPC sp_executesql {Describe(ps.Skip(2))}");
			RunText(Arg("stmt", 0) ?? "", ps.Skip(2).ToList(), w, T.DONEINPROC);
			return;
		}
		if (name.Equals("sp_rename", StringComparison.OrdinalIgnoreCase))
		{
			string sql = Translator.Rename(Arg("objname", 0) ?? "", Arg("newname", 1) ?? "");
			Log($"RPC sp_rename {Describe(ps)}  =>  {sql}");
			Run(sql, null, w, T.DONEINPROC);
			return;
		}
		var rps = new List<(string name, string mode)>();
		using (var c = new MySqlCommand("SELECT (SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = @s AND ROUTINE_NAME = @n AND ROUTINE_TYPE = 'PROCEDURE'), " +
			"PARAMETER_NAME, PARAMETER_MODE FROM (SELECT 1) x LEFT JOIN information_schema.PARAMETERS ON SPECIFIC_SCHEMA = @s AND SPECIFIC_NAME = @n AND ROUTINE_TYPE = 'PROCEDURE' " +
			"AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", db))
		{
			c.Parameters.AddWithValue("@s", schema.ToLowerInvariant()); c.Parameters.AddWithValue("@n", name);
			using var rd = c.ExecuteReader();
			while (rd.Read())
			{
				if (rd.GetInt64(0) == 0) throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
				if (!rd.IsDBNull(1)) rps.Add((rd.GetString(1), rd.GetString(2)));
			}
		}
		// Match routine parameters to the client's by name (x or p_x for @x); unmatched ones get NULL.
		var args = new List<string>(); var sets = new List<string>(); var outs = new Dictionary<Param, string>(); var values = new List<Param>();
		for (int i = 0; i < rps.Count; i++)
		{
			var (rn, mode) = rps[i];
			// An argument sent without a name matches no routine parameter here, so that parameter
			// gets NULL, whereas SQL Server binds unnamed arguments by position.
			var p = ps.FirstOrDefault(x => !x.Default && (x.Name.TrimStart('@').Equals(rn, StringComparison.OrdinalIgnoreCase)
				|| ("p_" + x.Name.TrimStart('@')).Equals(rn, StringComparison.OrdinalIgnoreCase)));
			string val = "NULL";
			if (p != null) { val = "@__v" + i; values.Add(new Param { Name = val, Value = p.Value }); }
			if (mode == "IN") { args.Add(val); continue; }
			sets.Add($"@__o{i} = {val}"); args.Add("@__o" + i);
			if (p != null) outs[p] = "@__o" + i;
		}
		string call = $"CALL {Translator.Quote(schema.ToLowerInvariant())}.{Translator.Quote(name)}({string.Join(", ", args)})";
		Log($"RPC {proc} {Describe(ps)}  =>  {(sets.Count > 0 ? "SET " + string.Join(", ", sets) + "; " : "")}{call}");
		if (sets.Count > 0) Run("SET " + string.Join(", ", sets), values, new TdsWriter(), T.DONEINPROC);
		Run(call, values, w, T.DONEINPROC);
		var got = new Dictionary<string, object>();
		if (outs.Count > 0)
		{
			using var c = new MySqlCommand("SELECT " + string.Join(", ", outs.Values), db);
			using var rd = c.ExecuteReader();
			if (rd.Read()) for (int i = 0; i < rd.FieldCount; i++) got[outs.Values.ElementAt(i)] = rd.IsDBNull(i) ? null : rd.GetValue(i);
		}
		for (int i = 0; i < ps.Count; i++)
			if (ps[i].Output)
				w.ReturnValue(i, ps[i].Name, ps[i].Type.ForOutput(), outs.TryGetValue(ps[i], out var v) ? got.GetValueOrDefault(v) : ps[i].Value);
	}

	static string Describe(IEnumerable<Param> ps) => string.Join(", ", ps.Select(p =>
		$"{p.Name}={(p.Value == null ? "NULL" : p.Value is string s ? "'" + (s.Length > 60 ? s[..60] + "..." : s) + "'" : p.Value is byte[] b ? $"<{b.Length} bytes>" : TdsWriter.ToText(p.Value))}{(p.Output ? " OUT" : "")}"));

	/// <summary>RESTORE DATABASE: recreate the database and load the backup file (a MariaDB SQL script) with the mariadb client.</summary>
	void Restore(string name, string path)
	{
		string file = path;
		if (file.Length >= 3 && char.ToUpperInvariant(file[0]) == 'C' && file[1] == ':' && file[2] == '\\') file = Program.CDrive + "/" + file[3..];
		file = file.Replace('\\', '/');
		if (!File.Exists(file)) throw new SqlError(3201, $"Cannot open backup device '{path}'. Operating system error 2(The system cannot find the file specified.).");
		string mdb = name.ToLowerInvariant();
		// Only this session's current database is checked; other sessions using the database don't
		// block the restore here, as they would in SQL Server.
		if (curDb.Equals(name, StringComparison.OrdinalIgnoreCase))
			throw new SqlError(3101, $"Exclusive access could not be obtained because the database is in use.");
		Exec($"DROP DATABASE IF EXISTS {Translator.Quote(mdb)}");
		Exec($"CREATE DATABASE {Translator.Quote(mdb)}");
		var cs = new MySqlConnectionStringBuilder(Program.MariaDb);
		var psi = new ProcessStartInfo("mariadb") { RedirectStandardInput = true, RedirectStandardError = true, RedirectStandardOutput = true };
		foreach (var a in new[] { "-h" + cs.Server, "-P" + cs.Port, "-u" + cs.UserID, "--default-character-set=utf8mb4", mdb }) psi.ArgumentList.Add(a);
		psi.Environment["MYSQL_PWD"] = cs.Password;
		using var proc = Process.Start(psi);
		var err = proc.StandardError.ReadToEndAsync(); var outp = proc.StandardOutput.ReadToEndAsync();
		using (var input = File.OpenRead(file)) input.CopyTo(proc.StandardInput.BaseStream);
		proc.StandardInput.Close();
		proc.WaitForExit();
		if (proc.ExitCode != 0) throw new SqlError(3013, $"RESTORE DATABASE is terminating abnormally. {err.Result.Trim()}");
		Log($"restored {name} from {file}");
	}
}
