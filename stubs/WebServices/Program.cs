// A stand-in for the outside web services the suite calls: Amazon's book search (SOAP,
// soap.amazon.com, covers from images.amazon.com), the Library of Congress SRU search
// (z3950.loc.gov:7090) and ElneDor's style-update and feedback services (ws.service.example).
// The programs keep their URLs and reach this server as their HTTP proxy (http_proxy), so requests
// arrive in proxy form ("POST http://soap.amazon.com/onca/soap3 HTTP/1.1"). Answers come from local
// data: books.xml, the suite's style files and styles/ here.
//   WebServices [--port 18080] [--repo <checkout>] [--data /tmp/elnedor]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace WebServicesStub;

static class Program
{
	public static string Repo, Here, Data;
	public static Catalogue Books;

	static int Main(string[] args)
	{
		var opt = new Dictionary<string, string> { ["--port"] = "18080", ["--repo"] = FindRepo(), ["--data"] = "/tmp/elnedor" };
		for (int i = 0; i < args.Length; i++)
		{
			if (!opt.ContainsKey(args[i]) || i + 1 >= args.Length) { Console.Error.WriteLine("usage: WebServices [--port 18080] [--repo <checkout>] [--data /tmp/elnedor]"); return 2; }
			opt[args[i]] = args[++i];
		}
		Repo = Path.GetFullPath(opt["--repo"]);
		Here = Path.Combine(Repo, "stubs", "WebServices");
		Data = opt["--data"];
		Directory.CreateDirectory(Data);
		Books = Catalogue.Load(Path.Combine(Here, "books.xml"));
		var listener = new TcpListener(IPAddress.Loopback, int.Parse(opt["--port"]));
		listener.Start();
		Console.WriteLine($"Web services stand-in on 127.0.0.1:{opt["--port"]}: {Books.Books.Count} books, repository {Repo}");
		while (true)
		{
			var client = listener.AcceptTcpClient();
			new Thread(() => Serve(client)) { IsBackground = true }.Start();
		}
	}

	static string FindRepo()
	{
		for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "Enterprise.slnx"))) return d.FullName;
		return ".";
	}

	/// <summary>One connection: HTTP/1.1 requests one after another (keep-alive) until either side closes.</summary>
	static void Serve(TcpClient client)
	{
		using (client)
		try
		{
			client.ReceiveTimeout = 120000;
			var stream = new BufferedStream(client.GetStream());
			while (true)
			{
				string line = ReadLine(stream);
				while (line == "") line = ReadLine(stream);
				if (line == null) return;
				int sp1 = line.IndexOf(' '), sp2 = line.LastIndexOf(' ');
				if (sp1 < 0 || sp2 <= sp1) { Write(stream, new HttpResponse(400, "text/plain", "Bad request line"), true); return; }
				var req = new HttpRequest { Method = line[..sp1], Target = line[(sp1 + 1)..sp2], Version = line[(sp2 + 1)..] };
				for (string h; !string.IsNullOrEmpty(h = ReadLine(stream));)
				{
					int colon = h.IndexOf(':');
					// A repeated header keeps only its last value here, whereas HTTP lets repeated
					// list-valued fields be combined into one comma-separated value.
					if (colon > 0) req.Headers[h[..colon].Trim()] = h[(colon + 1)..].Trim();
				}
				if (req.Header("Expect").Equals("100-continue", StringComparison.OrdinalIgnoreCase))
				{
					// Straight to the socket: the buffer may already hold the body that follows.
					client.GetStream().Write("HTTP/1.1 100 Continue\r\n\r\n"u8);
				}
				req.Body = ReadBody(stream, req);
				string conn = req.Header("Connection") + "," + req.Header("Proxy-Connection");
				bool close = req.Version == "HTTP/1.0" ? !conn.Contains("keep-alive", StringComparison.OrdinalIgnoreCase)
					: conn.Contains("close", StringComparison.OrdinalIgnoreCase);
				HttpResponse res;
				try { res = Route(req); }
				catch (Exception e) { Console.Error.WriteLine(e); res = new HttpResponse(500, "text/plain", e.Message); }
				Console.WriteLine($"{DateTime.Now:HH:mm:ss} {req.Method} {req.Target} -> {res.Status}");
				Write(stream, res, close);
				if (close) return;
			}
		}
		catch (IOException) { }
		catch (Exception e) { Console.Error.WriteLine(e); }
	}

	static string ReadLine(Stream s)
	{
		var bytes = new List<byte>();
		for (int b; (b = s.ReadByte()) != '\n';)
		{
			if (b < 0) return bytes.Count == 0 ? null : throw new IOException("connection closed inside a line");
			if (bytes.Count > 65536) throw new IOException("line too long");
			bytes.Add((byte)b);
		}
		return Encoding.Latin1.GetString(bytes.ToArray()).TrimEnd('\r');
	}

	static byte[] ReadBody(Stream s, HttpRequest req)
	{
		var body = new MemoryStream();
		if (req.Header("Transfer-Encoding").Contains("chunked", StringComparison.OrdinalIgnoreCase))
		{
			for (int size; (size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0;)
			{
				Copy(s, body, size);
				ReadLine(s);
			}
			while (!string.IsNullOrEmpty(ReadLine(s))) { }
		}
		else if (long.TryParse(req.Header("Content-Length"), out long length))
		{
			if (length > 16 << 20) throw new IOException("request body too large");
			Copy(s, body, (int)length);
		}
		return body.ToArray();
	}

	static void Copy(Stream from, Stream to, int count)
	{
		var buf = new byte[count];
		from.ReadExactly(buf);
		to.Write(buf);
	}

	static void Write(Stream s, HttpResponse res, bool close)
	{
		// No Date header is sent, though HTTP has an origin server with a clock generate one on
		// 2xx, 3xx and 4xx responses.
		string head = $"HTTP/1.1 {res.Status} {Reason(res.Status)}\r\nContent-Type: {res.ContentType}\r\nContent-Length: {res.Body.Length}\r\n"
			+ $"Connection: {(close ? "close" : "keep-alive")}\r\n\r\n";
		s.Write(Encoding.ASCII.GetBytes(head));
		s.Write(res.Body);
		s.Flush();
	}

	static string Reason(int status) => status switch
	{
		200 => "OK", 400 => "Bad Request", 404 => "Not Found", 405 => "Method Not Allowed",
		500 => "Internal Server Error", 502 => "Bad Gateway", _ => "Status",
	};

	/// <summary>Sends each request to the service its host and path name.</summary>
	static HttpResponse Route(HttpRequest req)
	{
		string target = req.Target;
		if (req.Method == "CONNECT") return new HttpResponse(502, "text/plain", "The stand-in does not open tunnels (https)");
		if (target.StartsWith('/')) target = "http://" + req.Header("Host") + target;
		if (!Uri.TryCreate(target, UriKind.Absolute, out var url) || url.Scheme != "http")
			return new HttpResponse(400, "text/plain", "The stand-in only relays plain http requests");
		int q = target.IndexOf('?');
		string rawQuery = q < 0 ? "" : target[(q + 1)..];
		string path = url.AbsolutePath, post = req.Method == "POST" ? path : null;
		switch (url.Host.ToLowerInvariant())
		{
			case "soap.amazon.com":
				return post == "/onca/soap3" ? Soap.Call(req, Amazon.Ns, Amazon.PowerSearch) : NotFound(req);
			case "images.amazon.com":
				return req.Method == "GET" && Amazon.Cover(path) is byte[] png ? new HttpResponse(200, "image/png", png) : NotFound(req);
			case "z3950.loc.gov":
				return req.Method == "GET" && path == "/voyager" ? Sru.SearchRetrieve(rawQuery) : NotFound(req);
			case "ws.service.example":
				if (post == "/ws/xmldefinitions.asmx") return Soap.Call(req, StyleService.T, StyleService.Call);
				if (post == "/ws/feedback.asmx") return Soap.Call(req, StyleService.T, StyleService.Feedback);
				return NotFound(req);
			default:
				return new HttpResponse(502, "text/plain", $"The web services stand-in does not serve {url.Host}");
		}
	}

	static HttpResponse NotFound(HttpRequest req) => new(404, "text/plain", $"Nothing at {req.Method} {req.Target}");
}

sealed class HttpRequest
{
	public string Method, Target, Version;
	public Dictionary<string, string> Headers = new(StringComparer.OrdinalIgnoreCase);
	public byte[] Body = [];
	public string Header(string name) => Headers.TryGetValue(name, out var v) ? v : "";
}

sealed class HttpResponse(int status, string contentType, byte[] body)
{
	public int Status = status;
	public string ContentType = contentType;
	public byte[] Body = body;
	public HttpResponse(int status, string contentType, string text) : this(status, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(text)) { }

	public static HttpResponse Xml(int status, XElement root)
	{
		var ms = new MemoryStream();
		using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
			new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(w);
		return new HttpResponse(status, "text/xml; charset=utf-8", ms.ToArray());
	}
}

/// <summary>
/// A SOAP fault the service answers with (SOAP 1.1: HTTP 500, faultcode, faultstring, and a detail
/// with the message again, in the service's namespace: without a detail a client reads the fault
/// as one about a header, Mono throws SoapHeaderException).
/// </summary>
sealed class SoapFault(string code, string message) : Exception(message)
{
	public string Code = code;
}

/// <summary>SOAP 1.1 document/literal: the first element of the Body is the operation and its arguments.</summary>
static class Soap
{
	public static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";

	public static HttpResponse Call(HttpRequest req, XNamespace ns, Func<XElement, XElement> service)
	{
		try
		{
			XElement op;
			try
			{
				var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				using var reader = XmlReader.Create(new MemoryStream(req.Body), settings);
				// Only the Body's first child is read. Header entries are ignored even with
				// mustUnderstand set, where SOAP 1.1 asks for a MustUnderstand fault. An Envelope
				// in another namespace gets a Client fault here rather than the VersionMismatch
				// fault SOAP 1.1 specifies.
				op = XDocument.Load(reader).Root?.Element(Env + "Body")?.Elements().FirstOrDefault();
			}
			catch (XmlException e) { throw new SoapFault("soap:Client", "The request is not well-formed XML: " + e.Message); }
			if (op == null) throw new SoapFault("soap:Client", "The request has no SOAP 1.1 Envelope/Body with an operation element");
			return HttpResponse.Xml(200, Envelope(service(op)));
		}
		catch (SoapFault f)
		{
			return HttpResponse.Xml(500, Envelope(new XElement(Env + "Fault",
				new XElement("faultcode", f.Code), new XElement("faultstring", f.Message),
				new XElement("detail", new XElement(ns + "ErrorMsg", f.Message)))));
		}
	}

	static XElement Envelope(XElement body) => new(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Env), new XElement(Env + "Body", body));

	/// <summary>The text of a required argument of the operation.</summary>
	public static string Arg(XElement op, string name)
		=> (string)op.Element(op.Name.Namespace + name) ?? throw new SoapFault("soap:Client", $"{op.Name.LocalName}: the argument {name} is missing");

	public static double Version(XElement op)
	{
		try { return XmlConvert.ToDouble(Arg(op, "programVersion")); }
		catch (FormatException) { throw new SoapFault("soap:Client", $"{op.Name.LocalName}: programVersion is not a number"); }
	}
}
