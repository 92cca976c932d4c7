// A stand-in for Microsoft SQL Server: translates the T-SQL the suite sends into MariaDB SQL.
// Only the forms the suite uses are rewritten; everything else goes through unchanged.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub;

/// <summary>One translated statement, or a request the session carries out itself.</summary>
sealed class Stmt
{
	public string Original, Sql;
	public string UseDb;                        // USE x
	public string RestoreDb, RestorePath;       // RESTORE DATABASE x FROM DISK = '...'
	public string KeepSchema, KeepTable, KeepColumn; // ALTER COLUMN: keep the column's current default
}

static class Translator
{
	enum K { Ws, Word, Quoted, Str, Punct }
	record struct Tok(K Kind, string Text, string Src = null);

	const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant;
	const string Id = @"(?:`(?:[^`]|``)*`|[\w$#]+)";
	const string Str = @"N?'(?<{0}>(?:[^']|'')*)'";

	/// <summary>Splits a batch into statements (at top-level ';') and translates each.</summary>
	public static List<Stmt> Translate(string sql)
	{
		var res = new List<Stmt>(); var cur = new List<Tok>();
		foreach (var t in Lex(sql))
			if (t.Kind == K.Punct && t.Text == ";") { Add(cur, res); cur = new(); }
			else cur.Add(t);
		Add(cur, res);
		return res;
	}

	static void Add(List<Tok> toks, List<Stmt> res)
	{
		if (toks.All(t => t.Kind == K.Ws)) return;
		var st = new Stmt { Original = string.Concat(toks.Select(t => t.Src ?? t.Text)).Trim() };
		st.Sql = string.Concat(Rewrite(toks).Select(t => t.Text)).Trim();
		Statement(st);
		res.Add(st);
	}

	static List<Tok> Lex(string s)
	{
		var r = new List<Tok>(); int i = 0;
		while (i < s.Length)
		{
			char c = s[i]; int j = i + 1;
			if (char.IsWhiteSpace(c)) { while (j < s.Length && char.IsWhiteSpace(s[j])) j++; r.Add(new(K.Ws, s[i..j])); }
			else if (c == '-' && j < s.Length && s[j] == '-')
			{
				while (j < s.Length && s[j] != '\n') j++;
				r.Add(new(K.Ws, "-- " + s[(i + 2)..j], s[i..j]));
			}
			else if (c == '/' && j < s.Length && s[j] == '*')
			{
				int e = s.IndexOf("*/", j + 1, StringComparison.Ordinal); j = e < 0 ? s.Length : e + 2; r.Add(new(K.Ws, s[i..j]));
			}
			else if (c is '\'' or '[' or '`' or '"')
			{
				char close = c == '[' ? ']' : c;
				while (j < s.Length && !(s[j] == close && !(j + 1 < s.Length && s[j + 1] == close))) j += s[j] == close ? 2 : 1;
				j = Math.Min(j + 1, s.Length);
				var text = s[i..j];
				if (c == '[') text = "`" + text[1..^1].Replace("]]", "]").Replace("`", "``") + "`";
				if (c == '\'') text = text.Replace("\\", "\\\\"); // T-SQL has no backslash escapes; MariaDB's default mode does
				r.Add(new(c is '\'' or '"' ? K.Str : K.Quoted, text, s[i..j]));
			}
			else if (char.IsLetterOrDigit(c) || c is '_' or '@' or '#' or '$')
			{
				while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] is '_' or '@' or '#' or '$')) j++;
				r.Add(new(K.Word, s[i..j]));
			}
			else r.Add(new(K.Punct, s[i..j]));
			i = j;
		}
		return r;
	}

	static bool Is(Tok t, string word) => (t.Kind == K.Word && t.Text.Equals(word, StringComparison.OrdinalIgnoreCase))
		|| (t.Kind == K.Quoted && t.Text[1..^1].Equals(word, StringComparison.OrdinalIgnoreCase));
	static bool IsName(Tok t) => t.Kind is K.Word or K.Quoted;
	static bool IsP(List<Tok> l, int i, string p) => i >= 0 && i < l.Count && l[i].Kind == K.Punct && l[i].Text == p;
	static int SkipWs(List<Tok> l, int i) { while (i < l.Count && l[i].Kind == K.Ws) i++; return i; }

	/// <summary>Token rewrites: [x] (done by Lex), dbo., X.dbo.Y, (NOLOCK), @@identity, BIT in DDL.</summary>
	static List<Tok> Rewrite(List<Tok> toks)
	{
		int first = SkipWs(toks, 0), second = SkipWs(toks, first + 1);
		bool ddl = first < toks.Count && (Is(toks[first], "CREATE") || Is(toks[first], "ALTER")) && second < toks.Count && Is(toks[second], "TABLE");
		var o = new List<Tok>();
		for (int i = 0; i < toks.Count; i++)
		{
			var t = toks[i];
			if (IsP(toks, i, "("))
			{
				int j = SkipWs(toks, i + 1), k = SkipWs(toks, j + 1);
				if (j < toks.Count && Is(toks[j], "NOLOCK") && IsP(toks, k, ")"))
				{
					if (o.Count > 0 && o[^1].Kind != K.Ws) o.Add(new(K.Ws, " "));
					i = k; continue;
				}
			}
			if (Is(t, "dbo") && IsP(toks, i + 1, "."))
			{
				if (o.Count >= 2 && IsP(o, o.Count - 1, ".") && IsName(o[^2])) o[^2] = Lower(o[^2]);
				i++; continue;
			}
			if (IsP(toks, i, ".") && IsP(toks, i + 1, ".") && o.Count > 0 && IsName(o[^1])) { o[^1] = Lower(o[^1]); o.Add(t); i++; continue; }
			if (Is(t, "@@identity") && t.Kind == K.Word) { o.Add(new(K.Word, "LAST_INSERT_ID()")); continue; }
			if (ddl && Is(t, "BIT") && t.Kind == K.Word) { o.Add(new(K.Word, "BOOLEAN")); continue; }
			o.Add(t);
		}
		return o;
	}
	static Tok Lower(Tok t) => t with { Text = t.Text.ToLowerInvariant() };

	/// <summary>Whole-statement forms, matched on the token-translated text.</summary>
	static void Statement(Stmt st)
	{
		string s = st.Sql; Match m;
		if ((m = Regex.Match(s, $@"^USE\s+(?<db>{Id})$", Opt)).Success) { st.UseDb = Unquote(m.Groups["db"].Value); return; }
		if ((m = Regex.Match(s, $@"^RESTORE\s+DATABASE\s+(?<db>{Id})\s+FROM\s+DISK\s*=\s*{string.Format(Str, "p")}", Opt)).Success)
		{ st.RestoreDb = Unquote(m.Groups["db"].Value); st.RestorePath = Lit(m.Groups["p"].Value); return; }
		if ((m = Regex.Match(s, $@"^EXEC(?:UTE)?\s+sp_rename\s+{string.Format(Str, "a")}\s*,\s*{string.Format(Str, "b")}$", Opt)).Success)
		{ st.Sql = Rename(Lit(m.Groups["a"].Value), Lit(m.Groups["b"].Value)); return; }
		if ((m = Regex.Match(s, @"^SELECT\s+Name\s+FROM\s+sysObjects\s+WHERE\s+Id\s*=\s*\(\s*SELECT\s+cdefault\s+FROM\s+SysColumns\s+WHERE\s+Name\s*=\s*(?<f>\S+)\s+AND\s+id\s*=\s*object_id\s*\(\s*(?<t>[^)]+?)\s*\)\s*\)$", Opt)).Success)
		{
			string f = m.Groups["f"].Value, t = m.Groups["t"].Value;
			st.Sql = $"SELECT CONCAT('DF_', {t}, '_', {f}) AS Name FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() " +
				$"AND TABLE_NAME = LOWER({t}) AND COLUMN_NAME = {f} AND COLUMN_DEFAULT IS NOT NULL AND COLUMN_DEFAULT <> 'NULL'";
			return;
		}
		if ((m = Regex.Match(s, $@"^SELECT\s+(?<d>DISTINCT\s+)?TOP\s*\(?\s*(?<n>\d+)\s*\)?\s+(?<rest>.*)$", Opt)).Success)
		{ st.Sql = $"SELECT {m.Groups["d"].Value}{m.Groups["rest"].Value} LIMIT {m.Groups["n"].Value}"; return; }
		if (!(m = Regex.Match(s, $@"^ALTER\s+TABLE\s+(?<t>{Id}(?:\.{Id})?)\s+(?<rest>.*)$", Opt)).Success) return;
		string table = m.Groups["t"].Value, rest = m.Groups["rest"].Value;
		if ((m = Regex.Match(rest, $@"^ADD\s+CONSTRAINT\s+{Id}\s+DEFAULT\s*(?<v>.+?)\s+FOR\s+(?<c>{Id})$", Opt)).Success)
			st.Sql = $"ALTER TABLE {table} ALTER COLUMN {m.Groups["c"].Value} SET DEFAULT {m.Groups["v"].Value}";
		else if ((m = Regex.Match(rest, $@"^DROP\s+CONSTRAINT\s+(?<c>{Id})$", Opt)).Success)
		{
			string name = Unquote(m.Groups["c"].Value), prefix = "DF_" + Unquote(table.Split('.')[^1]) + "_";
			if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				st.Sql = $"ALTER TABLE {table} ALTER COLUMN {Quote(name[prefix.Length..])} DROP DEFAULT";
		}
		else if (Regex.IsMatch(rest, @"^ADD\s+(?!(?:COLUMN|CONSTRAINT|PRIMARY|FOREIGN|UNIQUE|INDEX|KEY|CHECK)\b)", Opt))
			st.Sql = $"ALTER TABLE {table} ADD COLUMN {rest[3..].TrimStart()}";
		else if ((m = Regex.Match(rest, $@"^ALTER\s+COLUMN\s+(?<c>{Id})\s+(?!(?:SET|DROP)\b)(?<def>.*)$", Opt)).Success)
		{
			st.Sql = $"ALTER TABLE {table} MODIFY COLUMN {m.Groups["c"].Value} {m.Groups["def"].Value}";
			var parts = Regex.Matches(table, Id).Select(x => Unquote(x.Value)).ToArray();
			st.KeepSchema = parts.Length > 1 ? parts[0] : null; st.KeepTable = parts[^1]; st.KeepColumn = Unquote(m.Groups["c"].Value);
		}
	}

	static string Lit(string v) => v.Replace("''", "'").Replace(@"\\", @"\");
	public static string Unquote(string id) => id.Length > 1 && id[0] == '`' ? id[1..^1].Replace("``", "`") : id;
	public static string Quote(string name) => "`" + name.Replace("`", "``") + "`";

	/// <summary>sp_rename 'old', 'new' for a table: the old name is an object name (brackets, dbo.), the new one literal.</summary>
	public static string Rename(string oldName, string newName)
	{
		string from = string.Concat(Rewrite(Lex(oldName)).Select(t => t.Text)).Trim();
		if (!from.Contains('`') && !from.Contains('.')) from = Quote(from);
		return $"RENAME TABLE {from} TO {Quote(newName)}";
	}
}
