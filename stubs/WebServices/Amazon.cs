// The stand-in for Amazon's book search: the SOAP operation PowerSearchRequest at
// http://soap.amazon.com/onca/soap3 (document/literal, namespace http://soap.amazon.com, as the
// client proxy BelreLix/src/AmazonSOAP/AmazonSearchService.cs declares it) searching books.xml,
// and the cover images at http://images.amazon.com/images/P/<asin>.png, drawn here.
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WebServicesStub;

static class Amazon
{
	public static readonly XNamespace Ns = "http://soap.amazon.com";
	const string NoMatches = "There were no exact matches for the search.";

	public static XElement PowerSearch(XElement op)
	{
		if (op.Name != Ns + "PowerSearchRequest") throw new SoapFault("soap:Client", $"Unknown operation {op.Name}");
		var req = op.Element(Ns + "PowerSearchRequest") ?? throw new SoapFault("soap:Client", "PowerSearchRequest: the request is missing");
		string power = (string)req.Element(Ns + "power") ?? "", mode = (string)req.Element(Ns + "mode"), type = (string)req.Element(Ns + "type");
		if (mode != "books") throw Fault($"Unsupported mode '{mode}': this service only searches books.");
		if (type != "lite" && type != "heavy") throw Fault($"Unsupported type '{type}': use lite or heavy.");
		if (power.Trim() == "") throw Fault("The power search query is empty.");
		Func<Book, bool> query;
		try { query = PowerQuery.Parse(power); }
		catch (FormatException e) { throw Fault("Invalid power search query: " + e.Message); }
		var hits = Program.Books.Books.Where(query).ToList();
		if (hits.Count == 0) throw Fault(NoMatches);
		return new XElement(Ns + "PowerSearchRequestResponse", new XElement(Ns + "PowerSearchRequestResult",
			new XElement(Ns + "Details", hits.Select(b => new XElement(Ns + "Details",
				new XElement(Ns + "Url", "http://www.amazon.com/dp/" + b.Asin),
				new XElement(Ns + "Asin", b.Asin),
				new XElement(Ns + "ProductName", b.Title),
				new XElement(Ns + "Authors", b.Authors.Select(a => new XElement(Ns + "Author", a))),
				new XElement(Ns + "ReleaseDate", b.Year),
				new XElement(Ns + "Manufacturer", b.Publisher),
				new XElement(Ns + "ImageUrlMedium", $"http://images.amazon.com/images/P/{b.Asin}.png"))))));
	}

	static SoapFault Fault(string message) => new("soap:Client", message);

	/// <summary>
	/// The power query as the lookup form sends it: "(field:value)" terms joined with and. A value
	/// runs to the parenthesis closing its term. Fields: asin, title, author, publisher.
	/// </summary>
	static class PowerQuery
	{
		/// <summary>
		/// Terms join only with and here, although Amazon's power search syntax also took or and
		/// not.
		/// </summary>
		public static Func<Book, bool> Parse(string s)
		{
			Func<Book, bool> f = b => true;
			for (int i = 0; ;)
			{
				var m = Regex.Match(s[i..], @"^\s*\(\s*([A-Za-z]+)\s*:");
				if (!m.Success) throw new FormatException($"expected (field:value) at '{s[i..]}'");
				string key = m.Groups[1].Value.ToLowerInvariant();
				i += m.Length;
				int start = i, depth = 0;
				for (; i < s.Length; i++)
				{
					if (s[i] == '(') depth++;
					else if (s[i] == ')' && depth-- == 0) break;
				}
				if (i == s.Length) throw new FormatException("missing ')'");
				var a = f;
				var g = Term(key, s[start..i++].Trim());
				f = b => a(b) && g(b);
				if (s[i..].Trim() == "") return f;
				var and = Regex.Match(s[i..], @"^\s+and\s+", RegexOptions.IgnoreCase);
				if (!and.Success) throw new FormatException($"unexpected '{s[i..]}'");
				i += and.Length;
			}
		}

		static Func<Book, bool> Term(string key, string v)
		{
			if (v == "") throw new FormatException($"{key}: has no value");
			switch (key)
			{
				case "asin": string isbn = Catalogue.Isbn(v); return b => b.Asin == isbn;
				case "title": return b => Catalogue.HasAllWords(b.Title, v);
				case "author": return b => Catalogue.HasAllWords(string.Join(" ", b.Authors), v, initials: true);
				case "publisher": return b => Catalogue.HasAllWords(b.Publisher, v);
				default: throw new FormatException($"unknown field '{key}'");
			}
		}
	}

	/// <summary>A 120x160 PNG cover for a book of the catalogue: a colour of its own with a pale title band; null for others.</summary>
	public static byte[] Cover(string path)
	{
		var m = Regex.Match(path, @"^/images/P/([0-9X]{10})\.png$");
		var book = m.Success ? Program.Books.Books.FirstOrDefault(b => b.Asin == m.Groups[1].Value) : null;
		if (book == null) return null;
		const int w = 120, h = 160;
		int hash = book.Asin.Aggregate(17, (a, c) => a * 31 + c) & 0xffffff;
		byte[] ink = [(byte)(40 + (hash & 0x7f)), (byte)(40 + (hash >> 8 & 0x7f)), (byte)(40 + (hash >> 16 & 0x7f))];
		var raw = new MemoryStream();
		for (int y = 0; y < h; y++)
		{
			raw.WriteByte(0);
			for (int x = 0; x < w; x++)
			{
				bool band = y >= 30 && y < 70 && x >= 10 && x < w - 10, spine = x < 6;
				foreach (byte c in ink) raw.WriteByte(band ? (byte)235 : spine ? (byte)(c / 2) : c);
			}
		}
		var png = new MemoryStream();
		png.Write([0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10]);
		Chunk(png, "IHDR", [0, 0, 0, w, 0, 0, 0, h, 8, 2, 0, 0, 0]);
		var z = new MemoryStream();
		using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
		Chunk(png, "IDAT", z.ToArray());
		Chunk(png, "IEND", []);
		return png.ToArray();
	}

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] body = [.. type.Select(c => (byte)c), .. data];
		png.Write(BigEndian((uint)data.Length));
		png.Write(body);
		uint crc = 0xffffffff;
		foreach (byte b in body)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ crc >> 1 : crc >> 1;
		}
		png.Write(BigEndian(~crc));
	}

	static byte[] BigEndian(uint v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];
}
