// A stand-in for Microsoft SQL Server: TDS 7.4 packet framing, token writing, and the reading and
// writing of typed values (RPC parameters, result rows, output parameters).
using System.Numerics;
using System.Text;

namespace SqlServerStub;

/// <summary>TDS data type codes (the nullable forms; fixed forms are mapped to these on reading).</summary>
static class T
{
	public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, MONEYN = 0x6E, DATETIMN = 0x6F, DECIMALN = 0x6A, NUMERICN = 0x6C,
		GUID = 0x24, DATEN = 0x28, TIMEN = 0x29, DATETIME2N = 0x2A, DATETIMEOFFSETN = 0x2B,
		BIGVARBIN = 0xA5, BIGVARCHR = 0xA7, BIGBINARY = 0xAD, BIGCHAR = 0xAF, NVARCHAR = 0xE7, NCHAR = 0xEF,
		IMAGE = 0x22, TEXT = 0x23, NTEXT = 0x63;
	public const int DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
	public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
	/// <summary>
	/// Ansi text is always read and written as code page 1252 here, whatever collation the client's
	/// TYPE_INFO carries, where SQL Server uses the code page of that collation.
	/// </summary>
	public static readonly Encoding Ansi;
	static T() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); Ansi = Encoding.GetEncoding(1252); }
}

/// <summary>A TYPE_INFO: type code, length, precision/scale, collation.</summary>
sealed class TdsType
{
	public byte Type; public int Len; public byte Prec, Scale; public byte[] Collation = DefaultCollation;
	public int FixedLen = -1; // >= 0 when the value was sent in a fixed-length form (no length byte)
	public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS, code page 1252
	public bool IsAnsi => Type is T.BIGVARCHR or T.BIGCHAR or T.TEXT;
	public bool IsUnicode => Type is T.NVARCHAR or T.NCHAR or T.NTEXT;
	public bool IsUShort => Type is T.BIGVARBIN or T.BIGVARCHR or T.BIGBINARY or T.BIGCHAR or T.NVARCHAR or T.NCHAR;
	public bool IsLong => Type is T.TEXT or T.NTEXT or T.IMAGE;
	public bool IsPlp => IsUShort && Len == 0xFFFF;
	public static TdsType Of(byte type, int len = 0, byte prec = 0, byte scale = 0) => new() { Type = type, Len = len, Prec = prec, Scale = scale };

	/// <summary>The type used to send this value back: text, ntext and image become their MAX forms.</summary>
	public TdsType ForOutput() => Type switch
	{
		T.TEXT => Of(T.BIGVARCHR, 0xFFFF), T.NTEXT => Of(T.NVARCHAR, 0xFFFF), T.IMAGE => Of(T.BIGVARBIN, 0xFFFF), _ => this
	};
	public override string ToString() => $"0x{Type:X2}({Len})";
}

/// <summary>Reads and writes whole TDS messages (one or more packets) on the client's stream.</summary>
sealed class TdsConn
{
	readonly Stream s;
	byte packetId;
	public int PacketSize = 4096;
	public ushort Spid;
	public bool ResetRequested; // status 0x08/0x10 on the last message read: a pooled connection being reused
	public TdsConn(Stream stream) { s = stream; }

	public (byte type, byte[] data) Read()
	{
		var ms = new MemoryStream(); var h = new byte[8]; byte type = 0; bool first = true;
		while (true)
		{
			if (!ReadFull(h)) return (0, null);
			if (first) { type = h[0]; ResetRequested = (h[1] & 0x18) != 0; first = false; }
			var body = new byte[((h[2] << 8) | h[3]) - 8];
			if (!ReadFull(body)) return (0, null);
			ms.Write(body);
			if ((h[1] & 0x02) != 0) { ms.SetLength(0); first = true; continue; } // the client abandoned this message
			if ((h[1] & 0x01) != 0) return (type, ms.ToArray());
		}
	}

	bool ReadFull(byte[] b)
	{
		for (int off = 0; off < b.Length;) { int n = s.Read(b, off, b.Length - off); if (n <= 0) return false; off += n; }
		return true;
	}

	public void Send(byte type, byte[] data)
	{
		int max = PacketSize - 8, off = 0;
		var buf = new MemoryStream();
		do
		{
			int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
			buf.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(Spid >> 8), (byte)Spid, packetId++, 0 });
			buf.Write(data, off, n); off += n;
		} while (off < data.Length);
		s.Write(buf.GetBuffer(), 0, (int)buf.Length); s.Flush();
	}
}

/// <summary>Builds a token stream.</summary>
sealed class TdsWriter
{
	readonly MemoryStream ms = new();
	int lastDone = -1;
	public static string ServerName = "ELNEDOR";
	public int Length => (int)ms.Length;
	public (int len, int done) Mark() => ((int)ms.Length, lastDone);
	public void Truncate((int len, int done) m) { ms.SetLength(m.len); ms.Position = m.len; lastDone = m.done; }
	public void U8(int v) => ms.WriteByte((byte)v);
	public void U16(int v) { U8(v); U8(v >> 8); }
	public void U32(long v) { U16((int)(v & 0xFFFF)); U16((int)((v >> 16) & 0xFFFF)); }
	public void U64(ulong v) { U32((long)(v & 0xFFFFFFFF)); U32((long)(v >> 32)); }
	public void Bytes(byte[] b) => ms.Write(b);
	public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s[..255]; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
	public void UsVarChar(string s) { s ??= ""; if (s.Length > 65535) s = s[..65535]; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
	void Token(byte token, TdsWriter body) { U8(token); U16(body.Length); Bytes(body.ms.ToArray()); }

	public void Done(byte token, int status, int curCmd, long count)
	{
		U8(token); lastDone = (int)ms.Position; U16(status); U16(curCmd); U64((ulong)Math.Max(count, 0));
	}
	/// <summary>The stream, with DONE_MORE cleared on the last DONE (or a bare DONE if there is none).</summary>
	public byte[] Finish()
	{
		if (lastDone < 0) Done(T.DONE, 0, 0, 0);
		var b = ms.ToArray(); b[lastDone] &= unchecked((byte)~T.DONE_MORE); return b;
	}

	public void Error(int number, string message, string proc, byte cls = 16)
	{
		// State and line number are always 1 here, where SQL Server sends the error's real state
		// and its line in the batch.
		var b = new TdsWriter(); b.U32(number); b.U8(1); b.U8(cls); b.UsVarChar(message); b.BVarChar(ServerName); b.BVarChar(proc); b.U32(1);
		Token(0xAA, b);
	}
	public void EnvChange(byte type, string newValue, string oldValue)
	{
		var b = new TdsWriter(); b.U8(type); b.BVarChar(newValue); b.BVarChar(oldValue); Token(0xE3, b);
	}
	public void EnvCollation()
	{
		var b = new TdsWriter(); b.U8(7); b.U8(5); b.Bytes(TdsType.DefaultCollation); b.U8(0); Token(0xE3, b);
	}
	public void LoginAck()
	{
		// The acknowledgement always reports the same TDS and server version, where SQL Server
		// answers with the TDS version agreed with the client.
		var b = new TdsWriter(); b.U8(1); b.Bytes(new byte[] { 0x74, 0, 0, 4 }); b.BVarChar("Microsoft SQL Server");
		b.Bytes(new byte[] { 11, 0, 0x08, 0x34 }); Token(0xAD, b);
	}
	public void ReturnStatus(int v) { U8(0x79); U32(v); }
	public void ReturnValue(int ordinal, string name, TdsType t, object v)
	{
		U8(0xAC); U16(ordinal); BVarChar(name); U8(1); U32(0); U16(0); TypeInfo(t); Value(t, v);
	}
	public void ColMetadata(IList<(string name, TdsType type)> cols)
	{
		U8(0x81); U16(cols.Count);
		foreach (var (name, type) in cols) { U32(0); U16(0x0009); TypeInfo(type); BVarChar(name); } // nullable, updatability unknown
	}

	public void TypeInfo(TdsType t)
	{
		U8(t.Type);
		switch (t.Type)
		{
			case T.DECIMALN: case T.NUMERICN: U8(17); U8(t.Prec); U8(t.Scale); break;
			case T.DATEN: break;
			case T.TIMEN: case T.DATETIME2N: case T.DATETIMEOFFSETN: U8(t.Scale); break;
			default:
				if (t.IsUShort) { U16(t.Len); if (t.IsAnsi || t.IsUnicode) Bytes(t.Collation); }
				else U8(t.Len);
				break;
		}
	}

	public void Value(TdsType t, object v)
	{
		// Because SQL Server's datetime starts in 1753, an earlier date is sent as NULL here
		// instead.
		bool isNull = v == null || v is DBNull || (t.Type == T.DATETIMN && ToDate(v).Year < 1753);
		if (t.IsPlp)
		{
			if (isNull) { U64(ulong.MaxValue); return; }
			var b = Encode(t, v); U64((ulong)b.Length);
			if (b.Length > 0) { U32(b.Length); Bytes(b); }
			U32(0); return;
		}
		if (t.IsUShort)
		{
			if (isNull) { U16(0xFFFF); return; }
			var b = Encode(t, v); if (b.Length > t.Len) b = b[..(t.IsUnicode ? t.Len & ~1 : t.Len)];
			U16(b.Length); Bytes(b); return;
		}
		if (isNull) { U8(0); return; }
		switch (t.Type)
		{
			case T.INTN: { U8(t.Len); long x = v is ulong u ? unchecked((long)u) : Convert.ToInt64(v is string s ? s.Trim() : v);
				if (t.Len == 4 && (x < int.MinValue || x > int.MaxValue)) throw new SqlError(8115, "Arithmetic overflow error converting expression to data type int.");
				for (int i = 0; i < t.Len; i++) U8((int)(x >> (8 * i))); break; }
			case T.BITN: U8(1); U8(ToBool(v) ? 1 : 0); break;
			case T.FLTN:
				if (t.Len == 4) { U8(4); U32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v))); }
				else { U8(8); U64((ulong)BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); }
				break;
			case T.MONEYN: { long m = (long)Math.Round(Convert.ToDecimal(v) * 10000m); if (t.Len == 4) { U8(4); U32(m); } else { U8(8); U32(m >> 32); U32(m); } break; }
			case T.DATETIMN:
			{
				var d = ToDate(v); int days = (d.Date - new DateTime(1900, 1, 1)).Days;
				if (t.Len == 4) { U8(4); U16(days); U16((int)(d - d.Date).TotalMinutes); break; }
				long ticks = (long)Math.Round((d - d.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond);
				if (ticks >= 300L * 86400) { days++; ticks = 0; }
				U8(8); U32(days); U32(ticks); break;
			}
			case T.DECIMALN: case T.NUMERICN:
			{
				decimal d = Math.Round(v is string s ? decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : Convert.ToDecimal(v), t.Scale);
				int[] bits = decimal.GetBits(d); int sc = (bits[3] >> 16) & 0xFF;
				var m = ((new BigInteger((uint)bits[2]) << 64) | (new BigInteger((uint)bits[1]) << 32) | (uint)bits[0]) * BigInteger.Pow(10, t.Scale - sc);
				var mb = new byte[16]; m.TryWriteBytes(mb, out _, isUnsigned: true);
				U8(17); U8(d < 0 ? 0 : 1); Bytes(mb); break;
			}
			case T.GUID: U8(16); Bytes((v is Guid g ? g : Guid.Parse(v.ToString())).ToByteArray()); break;
			case T.DATEN: U8(3); Date3(ToDate(v)); break;
			case T.TIMEN: U8(TimeLen(t.Scale)); Time(v is TimeSpan ts ? ts : ToDate(v).TimeOfDay, t.Scale); break;
			case T.DATETIME2N: { var d = ToDate(v); U8(TimeLen(t.Scale) + 3); Time(d.TimeOfDay, t.Scale); Date3(d); break; }
			case T.DATETIMEOFFSETN:
			{
				var o = v is DateTimeOffset dto ? dto : new DateTimeOffset(ToDate(v), TimeSpan.Zero); var u = o.UtcDateTime;
				U8(TimeLen(t.Scale) + 5); Time(u.TimeOfDay, t.Scale); Date3(u); U16((int)o.Offset.TotalMinutes); break;
			}
			default: throw new NotSupportedException($"TDS type 0x{t.Type:X2}");
		}
	}

	static int TimeLen(int scale) => scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
	void Time(TimeSpan ts, int scale) { long u = ts.Ticks / (long)Math.Pow(10, 7 - scale); for (int i = 0; i < TimeLen(scale); i++) U8((int)(u >> (8 * i))); }
	void Date3(DateTime d) { int days = (d.Date - DateTime.MinValue).Days; U8(days); U8(days >> 8); U8(days >> 16); }

	static DateTime ToDate(object v) => v switch
	{
		DateTime d => d, DateTimeOffset o => o.DateTime, string s => DateTime.Parse(s, System.Globalization.CultureInfo.InvariantCulture),
		byte[] b => DateTime.Parse(Encoding.UTF8.GetString(b), System.Globalization.CultureInfo.InvariantCulture), _ => Convert.ToDateTime(v)
	};
	static bool ToBool(object v) => v switch
	{
		bool b => b, string s => s.Trim() is "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase), ulong u => u != 0, _ => Convert.ToInt64(v) != 0
	};
	public static string ToText(object v) => v switch
	{
		string s => s, byte[] b => Encoding.UTF8.GetString(b), bool b => b ? "1" : "0",
		DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF").TrimEnd('.'), _ => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)
	};
	static byte[] Encode(TdsType t, object v) =>
		t.IsUnicode ? Encoding.Unicode.GetBytes(ToText(v)) : t.IsAnsi ? T.Ansi.GetBytes(ToText(v))
		: v is byte[] b ? b : v is Guid g ? g.ToByteArray() : Encoding.UTF8.GetBytes(ToText(v));
}

/// <summary>Reads the request payloads: LOGIN7 strings, RPC names, TYPE_INFO and values.</summary>
sealed class TdsReader
{
	readonly byte[] b; public int Pos;
	public TdsReader(byte[] data, int pos = 0) { b = data; Pos = pos; }
	public bool More => Pos < b.Length;
	public byte Peek() => b[Pos];
	public byte U8() => b[Pos++];
	public int U16() { int v = b[Pos] | (b[Pos + 1] << 8); Pos += 2; return v; }
	public int I32() { int v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
	public ulong U64() { ulong v = BitConverter.ToUInt64(b, Pos); Pos += 8; return v; }
	public byte[] Bytes(int n) { var r = b[Pos..(Pos + n)]; Pos += n; return r; }
	public string Chars(int n) { var s = Encoding.Unicode.GetString(b, Pos, n * 2); Pos += n * 2; return s; }
	public string BVarChar() => Chars(U8());
	public string UsVarChar() => Chars(U16());

	public TdsType TypeInfo()
	{
		byte type = U8();
		switch (type)
		{
			case 0x1F: return new TdsType { Type = T.INTN, Len = 4, FixedLen = 0 }; // NULLTYPE
			case 0x30: return Fixed(T.INTN, 1); case 0x34: return Fixed(T.INTN, 2); case 0x38: return Fixed(T.INTN, 4); case 0x7F: return Fixed(T.INTN, 8);
			case 0x32: return Fixed(T.BITN, 1); case 0x3B: return Fixed(T.FLTN, 4); case 0x3E: return Fixed(T.FLTN, 8);
			case 0x3A: return Fixed(T.DATETIMN, 4); case 0x3D: return Fixed(T.DATETIMN, 8);
			case 0x3C: return Fixed(T.MONEYN, 8); case 0x7A: return Fixed(T.MONEYN, 4);
			case T.DECIMALN: case T.NUMERICN: { int len = U8(); byte p = U8(), s = U8(); return TdsType.Of(T.DECIMALN, len, p, s); }
			case T.DATEN: return TdsType.Of(T.DATEN);
			case T.TIMEN: case T.DATETIME2N: case T.DATETIMEOFFSETN: return TdsType.Of(type, 0, 0, U8());
			case T.IMAGE: case T.TEXT: case T.NTEXT:
			{
				var t = TdsType.Of(type, I32()); if (type != T.IMAGE) t.Collation = Bytes(5); return t;
			}
			// xml parameters are refused here, though SQL Server accepts them.
			case 0xF1: throw new NotSupportedException("xml parameters");
			// Other codes, such as sql_variant, a user-defined type or a table-valued parameter,
			// are read here as if a one- or two-byte length followed, not in the forms SQL Server
			// uses for them.
			default:
			{
				var t = TdsType.Of(type);
				if (t.IsUShort) { t.Len = U16(); if (t.IsAnsi || t.IsUnicode) t.Collation = Bytes(5); }
				else t.Len = U8(); // INTN, BITN, FLTN, MONEYN, DATETIMN, GUID
				return t;
			}
		}
	}
	static TdsType Fixed(byte type, int len) => new() { Type = type, Len = len, FixedLen = len };

	public object Value(TdsType t)
	{
		if (t.IsPlp)
		{
			if (U64() == ulong.MaxValue) return null;
			var ms = new MemoryStream();
			for (int n; (n = I32()) != 0;) ms.Write(Bytes(n));
			return Decode(t, ms.ToArray());
		}
		if (t.IsUShort) { int n = U16(); return n == 0xFFFF ? null : Decode(t, Bytes(n)); }
		if (t.IsLong) { int n = I32(); return n == -1 ? null : Decode(t, Bytes(n)); }
		int len = t.FixedLen >= 0 ? t.FixedLen : U8();
		if (len == 0) return null;
		var d = Bytes(len);
		switch (t.Type)
		{
			case T.INTN: return len switch { 1 => d[0], 2 => BitConverter.ToInt16(d), 4 => BitConverter.ToInt32(d), _ => (object)BitConverter.ToInt64(d) };
			case T.BITN: return d[0] != 0;
			case T.FLTN: return len == 4 ? BitConverter.ToSingle(d) : BitConverter.ToDouble(d);
			case T.MONEYN: return len == 4 ? BitConverter.ToInt32(d) / 10000m : (((long)BitConverter.ToInt32(d) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
			case T.DATETIMN:
				return len == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d)).AddMinutes(BitConverter.ToUInt16(d, 2))
					: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d)).AddTicks(BitConverter.ToUInt32(d, 4) * TimeSpan.TicksPerSecond / 300);
			case T.DECIMALN:
			{
				var m = new BigInteger(d.AsSpan(1), isUnsigned: true);
				decimal r = m < (BigInteger.One << 96)
					? new decimal((int)(uint)(m & uint.MaxValue), (int)(uint)((m >> 32) & uint.MaxValue), (int)(uint)(m >> 64), false, t.Scale)
					: (decimal)((double)m / Math.Pow(10, t.Scale));
				return d[0] == 0 ? -r : r;
			}
			case T.GUID: return new Guid(d);
			case T.DATEN: return Date3(d, 0);
			case T.TIMEN: return Time(d, len, t.Scale);
			case T.DATETIME2N: return Date3(d, len - 3) + Time(d, len - 3, t.Scale);
			case T.DATETIMEOFFSETN:
			{
				var off = TimeSpan.FromMinutes(BitConverter.ToInt16(d, len - 2));
				return new DateTimeOffset(DateTime.SpecifyKind(Date3(d, len - 5) + Time(d, len - 5, t.Scale), DateTimeKind.Unspecified) + off, off);
			}
			default: throw new NotSupportedException($"TDS type 0x{t.Type:X2}");
		}
	}
	static DateTime Date3(byte[] d, int at) => DateTime.MinValue.AddDays(d[at] | (d[at + 1] << 8) | (d[at + 2] << 16));
	static TimeSpan Time(byte[] d, int len, int scale)
	{
		long u = 0; for (int i = len - 1; i >= 0; i--) u = (u << 8) | d[i];
		return TimeSpan.FromTicks(u * (long)Math.Pow(10, 7 - scale));
	}
	static object Decode(TdsType t, byte[] d) => t.IsUnicode ? Encoding.Unicode.GetString(d) : t.IsAnsi ? T.Ansi.GetString(d) : d;
}
