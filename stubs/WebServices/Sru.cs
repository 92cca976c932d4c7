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
			// The recordPacking parameter is never read, so records always come packed as xml,
			// even when SRU's string packing (the record escaped as text) is asked for.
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
	/// CQL as the search panel sends it: search clauses joined with and (modifiers after "/" are
	/// read and ignored), each a bare term (an ISBN) or dc.title, dc.author or dc.subject = a term
	/// (every word of it), terms bare or in double quotes.
	/// </summary>
	sealed class Cql(string text)
	{
		readonly List<string> tokens = Tokens(text);
		int i;

		const string Token = @"\s*(""(?:[^""\\]|\\.)*""|=|[^\s""=]+)";

		static List<string> Tokens(string s)
		{
			if (Regex.Replace(s, Token, "").Trim() != "") throw new Diagnostic(10, "Query syntax error", s);
			return Regex.Matches(s, Token).Select(m => m.Groups[1].Value).ToList();
		}

		string Peek => i < tokens.Count ? tokens[i] : null;

		public Func<Book, bool> Parse()
		{
			var f = Clause();
			while (Peek != null)
			{
				// Only and joins clauses here, so the CQL boolean operators or, not and prox end
				// in syntax diagnostic 10.
				if (Peek.Split('/')[0].ToLowerInvariant() != "and") throw new Diagnostic(10, "Query syntax error", $"unexpected {Peek}");
				i++;
				var a = f;
				var g = Clause();
				f = b => a(b) && g(b);
			}
			return f;
		}

		Func<Book, bool> Clause()
		{
			string t = Peek ?? throw new Diagnostic(10, "Query syntax error", "a search term is missing");
			i++;
			string index = null;
			// Only the = relation is recognised, though CQL also defines relations such as any,
			// all, exact and <.
			if (Peek == "=")
			{
				index = t.ToLowerInvariant();
				i++;
				t = Peek ?? throw new Diagnostic(10, "Query syntax error", "a search term is missing");
				i++;
			}
			string term = t.StartsWith('"') ? Regex.Replace(t[1..^1], @"\\(.)", "$1") : t;
			if (index == null)
			{
				string isbn = Catalogue.Isbn(term);
				return b => b.Asin == isbn;
			}
			Func<Book, IEnumerable<string>> field = index switch
			{
				"dc.title" => b => [b.Title],
				"dc.author" => b => b.Authors,
				"dc.subject" => b => b.Subjects,
				_ => throw new Diagnostic(16, "Unsupported index", index),
			};
			// The words are looked for in all the values of the field together (every author, every subject).
			return b => Catalogue.HasAllWords(string.Join(" ", field(b)), term, index == "dc.author");
		}
	}
}
