// The book catalogue behind the stand-ins for Amazon's book search and the Library of Congress SRU
// search (books.xml), and the word matching both searches use.
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WebServicesStub;

sealed record Book(string Asin, string Title, string Edition, string[] Authors, string Publisher, string Place,
	string Year, string[] Subjects, string[] Notes);

sealed class Catalogue
{
	public List<Book> Books = [];

	public static Catalogue Load(string path)
	{
		var cat = new Catalogue();
		foreach (var b in XDocument.Load(path).Root.Elements("book"))
		{
			var pub = b.Element("publisher");
			cat.Books.Add(new Book((string)b.Attribute("asin"), (string)b.Element("title"), (string)b.Attribute("edition"),
				b.Elements("author").Select(a => a.Value).ToArray(), pub?.Value ?? "", (string)pub?.Attribute("place") ?? "",
				(string)b.Attribute("year") ?? "", b.Elements("subject").Select(s => s.Value).ToArray(),
				b.Elements("note").Select(n => n.Value).ToArray()));
		}
		return cat;
	}

	static IEnumerable<string> Words(string text) => Regex.Matches(text.ToLowerInvariant(), @"[\p{L}\p{N}]+\*?").Select(m => m.Value);

	/// <summary>
	/// True when every word of the query is a word of the text, case aside. A word ending in *
	/// matches any word it begins; with initials, so does a one-letter word (for names: "Kernighan,
	/// B" finds "Kernighan, Brian W."). A query without words matches nothing.
	/// </summary>
	public static bool HasAllWords(string text, string query, bool initials = false)
	{
		var words = Words(text).ToHashSet();
		var wanted = Words(query).ToList();
		bool Found(string w) => w.EndsWith('*') ? words.Any(t => t.StartsWith(w[..^1])) : words.Contains(w) || initials && w.Length == 1 && words.Any(t => t.StartsWith(w));
		return wanted.Count > 0 && wanted.All(Found);
	}

	/// <summary>
	/// The ISBN-10 a text names: its digits and X, with an ISBN-13 of the 978 range turned back to
	/// ten characters. Null when the text is no ISBN.
	/// </summary>
	public static string Isbn(string text)
	{
		if (text == null || !Regex.IsMatch(text.Trim(), @"^[0-9Xx\- ]+$")) return null;
		string s = Regex.Replace(text.ToUpperInvariant(), "[^0-9X]", "");
		if (s.Length == 13 && s.StartsWith("978"))
		{
			s = s[3..12];
			int sum = 0;
			for (int i = 0; i < 9; i++) sum += (s[i] - '0') * (10 - i);
			int check = (11 - sum % 11) % 11;
			s += check == 10 ? "X" : check.ToString();
		}
		return s.Length == 10 ? s : null;
	}
}
