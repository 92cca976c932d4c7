// The stand-in for the Library of Congress catalogue's SRU 1.1 service
// (http://z3950.loc.gov:7090/voyager?operation=searchRetrieve&query=<CQL>&...): the CQL query is
// parsed and run against books.xml, and the hits come back as Dublin Core records.
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WebServicesStub;

static class Sru
{
	static readonly XNamespace Zs = "http://www.loc.gov/zing/srw/", Diag = "http://www.loc.gov/zing/srw/diagnostic/",
		SrwDc = "info:srw/schema/1/dc-schema", Dc = "http://purl.org/dc/elements/1.1/";

	sealed class Diagnostic(int number, string message, string details = null) : Exception(message)
	{
		public int Number = number;
		public string Details = details;
	}

	public static HttpResponse SearchRetrieve(string rawQuery)
	{
		var args = new Dictionary<string, string>(StringComparer.Ordinal);
		foreach (var pair in rawQuery.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = Unescape(eq < 0 ? pair : pair[..eq]), value = eq < 0 ? "" : Unescape(pair[(eq + 1)..]);
			args[key] = value;
		}
		XElement body;
		try
		{
			string Arg(string name) => args.TryGetValue(name, out var v) ? v : null;
			int Number(string name, int fallback)
			{
				string v = Arg(name);
				if (v == null) return fallback;
				return int.TryParse(v, out int n) && n >= 0 ? n : throw new Diagnostic(6, "Unsupported parameter value", name);
			}
			if (Arg("operation") != "searchRetrieve") throw new Diagnostic(4, "Unsupported operation", Arg("operation"));
			if (Arg("version") != "1.1") throw new Diagnostic(5, "Unsupported version", "1.1");
			string schema = Arg("recordSchema") ?? "dc";
			if (schema != "dc" && schema != "info:srw/schema/1/dc-v1.1") throw new Diagnostic(66, "Unknown schema for retrieval", schema);
			if (string.IsNullOrWhiteSpace(Arg("query"))) throw new Diagnostic(7, "Mandatory parameter not supplied", "query");
			int start = Number("startRecord", 1), max = Number("maximumRecords", 10);
			var query = new Cql(Arg("query")).Parse();
			var hits = Program.Books.Books.Where(query).ToList();
			if (start < 1 || hits.Count > 0 && start > hits.Count) throw new Diagnostic(61, "First record position out of range", start.ToString());
			body = new XElement(Zs + "searchRetrieveResponse", new XAttribute(XNamespace.Xmlns + "zs", Zs),
				new XElement(Zs + "version", "1.1"),
				new XElement(Zs + "numberOfRecords", hits.Count),
				hits.Count == 0 ? null : new XElement(Zs + "records", hits.Skip(start - 1).Take(max).Select((b, n) => Record(b, start + n))),
				start - 1 + max < hits.Count ? new XElement(Zs + "nextRecordPosition", start + max) : null);
		}
		catch (Diagnostic d)
		{
			body = new XElement(Zs + "searchRetrieveResponse", new XAttribute(XNamespace.Xmlns + "zs", Zs),
				new XElement(Zs + "version", "1.1"),
				new XElement(Zs + "numberOfRecords", 0),
				new XElement(Zs + "diagnostics", new XElement(Diag + "diagnostic", new XAttribute(XNamespace.Xmlns + "diag", Diag),
					new XElement(Diag + "uri", "info:srw/diagnostic/1/" + d.Number),
					d.Details == null ? null : new XElement(Diag + "details", d.Details),
					new XElement(Diag + "message", d.Message))));
		}
		return HttpResponse.Xml(200, body);
	}

	/// <summary>URL decoding of one query-string part; "+" is a space.</summary>
	static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

	static XElement Record(Book b, int position) => new(Zs + "record",
		new XElement(Zs + "recordSchema", "info:srw/schema/1/dc-v1.1"),
		new XElement(Zs + "recordPacking", "xml"),
		new XElement(Zs + "recordData", new XElement(SrwDc + "dc",
			new XAttribute(XNamespace.Xmlns + "srw_dc", SrwDc), new XAttribute("xmlns", Dc),
			new XElement(Dc + "title", b.Title),
			b.Authors.Select(a => new XElement(Dc + "creator", a)),
			new XElement(Dc + "type", "text"),
			new XElement(Dc + "publisher", $"{b.Place} : {b.Publisher}, {b.Year}."),
			new XElement(Dc + "date", b.Year),
			new XElement(Dc + "language", "eng"),
			b.Edition == null ? null : new XElement(Dc + "description", b.Edition),
			b.Notes.Select(n => new XElement(Dc + "description", n)),
			b.Subjects.Select(s => new XElement(Dc + "subject", s)),
			new XElement(Dc + "identifier", "URN:ISBN:" + b.Asin),
			new XElement(Dc + "identifier", "ISBN: " + b.Asin))),
		new XElement(Zs + "recordPosition", position));

	/// <summary>
	/// CQL: search clauses ([index relation] term, terms bare or in double quotes) joined with
	/// and, or, not, prox (modifiers after "/" are read and ignored), grouped with parentheses.
	/// Relations: = and all (every word of the term), any, adj (the words in a row), == and exact
	/// (the whole field), &lt;&gt;, and &lt; &gt; &lt;= &gt;= on dc.date.
	/// </summary>
	sealed class Cql(string text)
	{
		readonly List<string> tokens = Tokens(text);
		int i;

		const string Token = @"\s*(""(?:[^""\\]|\\.)*""|[()]|(?:==|<>|<=|>=|[=<>])(?:/[^\s()""]+)*|[^\s()""=<>]+)";

		static List<string> Tokens(string s)
		{
			if (Regex.Replace(s, Token, "").Trim() != "") throw new Diagnostic(10, "Query syntax error", s);
			return Regex.Matches(s, Token).Select(m => m.Groups[1].Value).ToList();
		}

		string Peek => i < tokens.Count ? tokens[i] : null;

		public Func<Book, bool> Parse()
		{
			var f = Clauses();
			if (Peek != null) throw new Diagnostic(10, "Query syntax error", $"unexpected {Peek}");
			return f;
		}

		Func<Book, bool> Clauses()
		{
			var f = Clause();
			for (string op; (op = Boolean()) != null;)
			{
				var a = f;
				var g = Clause();
				f = op switch { "or" => b => a(b) || g(b), "not" => b => a(b) && !g(b), _ => b => a(b) && g(b) };
			}
			return f;
		}

		string Boolean()
		{
			string op = Peek?.Split('/')[0].ToLowerInvariant();
			if (op is not ("and" or "or" or "not" or "prox")) return null;
			i++;
			return op;
		}

		Func<Book, bool> Clause()
		{
			string t = Peek ?? throw new Diagnostic(10, "Query syntax error", "a search term is missing");
			i++;
			if (t == "(")
			{
				var f = Clauses();
				if (Peek != ")") throw new Diagnostic(10, "Query syntax error", "missing )");
				i++;
				return f;
			}
			if (t == ")") throw new Diagnostic(10, "Query syntax error", "unexpected )");
			string index = "cql.serverchoice", relation = "=";
			if (Peek != null && IsRelation(Peek))
			{
				index = t.ToLowerInvariant();
				relation = Peek.Split('/')[0].ToLowerInvariant();
				i++;
				t = Peek ?? throw new Diagnostic(10, "Query syntax error", "a search term is missing");
				i++;
			}
			string term = t.StartsWith('"') ? Regex.Replace(t[1..^1], @"\\(.)", "$1") : t;
			return Search(index, relation, term);
		}

		static bool IsRelation(string t) => Regex.IsMatch(t.Split('/')[0], @"^(==|<>|<=|>=|[=<>]|exact|all|any|adj|within|encloses)$", RegexOptions.IgnoreCase);

		static Func<Book, bool> Search(string index, string relation, string term)
		{
			Func<Book, IEnumerable<string>> field = index switch
			{
				"cql.serverchoice" or "cql.anywhere" or "cql.keywords" => b => [b.AllText],
				"dc.title" or "title" or "bath.title" => b => [b.Title],
				"dc.author" or "dc.creator" or "author" or "bath.author" or "bath.name" => b => b.Authors,
				"dc.subject" or "subject" or "bath.subject" => b => b.Subjects,
				"dc.publisher" or "publisher" or "bath.publisher" => b => [b.Publisher, b.Place],
				"dc.date" or "date" => b => [b.Year],
				"dc.identifier" or "bath.isbn" or "isbn" => b => [b.Asin],
				_ => throw new Diagnostic(16, "Unsupported index", index),
			};
			string isbn = Catalogue.Isbn(term);
			if (index is "dc.identifier" or "bath.isbn" or "isbn" || index == "cql.serverchoice" && isbn != null)
				return relation is "=" or "==" or "exact" or "any" or "all" ? b => b.Asin == isbn
					: throw new Diagnostic(19, "Unsupported relation", relation);
			if (index is "dc.date" or "date" && relation is "<" or ">" or "<=" or ">=")
			{
				if (!int.TryParse(term, out int year)) throw new Diagnostic(36, "Term in invalid format for index or relation", term);
				return b => int.TryParse(b.Year, out int y) && relation switch { "<" => y < year, ">" => y > year, "<=" => y <= year, _ => y >= year };
			}
			// Word relations look at all the values of the field together (every author, every
			// subject); == and exact need one value to equal the term.
			string normal = Catalogue.Normal(term);
			bool names = index is "dc.author" or "dc.creator" or "author" or "bath.author" or "bath.name";
			return relation switch
			{
				"=" or "all" => b => Catalogue.HasAllWords(string.Join(" ", field(b)), term, names),
				"any" => b => Catalogue.HasAnyWord(string.Join(" ", field(b)), term, names),
				"adj" => b => normal != "" && field(b).Any(v => (" " + Catalogue.Normal(v) + " ").Contains(" " + normal + " ")),
				"==" or "exact" => b => field(b).Any(v => Catalogue.Normal(v) == normal),
				"<>" => b => field(b).All(v => Catalogue.Normal(v) != normal),
				_ => throw new Diagnostic(19, "Unsupported relation", relation),
			};
		}
	}
}
