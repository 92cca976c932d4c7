// The stand-in for ElneDor's own web services at ws.service.example: XMLDefinitions
// (/ws/xmldefinitions.asmx), which offers the reference style files for download, and Feedback
// (/ws/feedback.asmx), which takes feedback submissions. SOAP document/literal in the namespace
// http://tempuri.org/, as the proxies in AlroNor/src/com/elnedor/ws declare them.
using System.Globalization;
using System.Xml.Linq;

namespace WebServicesStub;

static class StyleService
{
	public static readonly XNamespace T = "http://tempuri.org/";
	static readonly string[] FeedbackTypes = ["Exception", "Suggestion", "Problem", "Question", "MiscellaneousComments"];
	static readonly object logLock = new();

	/// <summary>
	/// The style files on offer: the ones the suite ships (BelreLixReferenceBuilder/XMLdefs) and
	/// the ones only this service has (styles/ here), read afresh on every call.
	/// </summary>
	static IEnumerable<string> StyleFiles() =>
		new[] { Path.Combine(Program.Repo, "BelreLixReferenceBuilder", "XMLdefs"), Path.Combine(Program.Here, "styles") }
			.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.xml").Order(StringComparer.Ordinal));

	public static XElement Call(XElement op)
	{
		if (op.Name.Namespace != T) throw new SoapFault("soap:Client", $"Unknown operation {op.Name}");
		Soap.Version(op);
		string result = op.Name.LocalName switch
		{
			"GetLatestStyleList" => null,
			"DownloadStyleDefinition" => StyleFile(Soap.Arg(op, "filename")),
			"DownloadPublicationTypesXML" => File.ReadAllText(Path.Combine(Program.Repo, "AlroNor", "XMLdefs", "PublicationTypes", "PublicationDefinitions.xml")),
			"DownloadPublicationTypesXSD" => File.ReadAllText(Path.Combine(Program.Here, "styles", "PublicationDefinitions.xsd")),
			"DownloadStylesXSD" => File.ReadAllText(Path.Combine(Program.Here, "styles", "ReferenceFormats.xsd")),
			_ => throw new SoapFault("soap:Client", $"Unknown operation {op.Name.LocalName}"),
		};
		string name = op.Name.LocalName;
		return new XElement(T + (name + "Response"), new XElement(T + (name + "Result"), result ?? (object)StyleList()));
	}

	/// <summary>One StyleDescription for each Style of each file; LastUpdated is the file's LastModified.</summary>
	static IEnumerable<XElement> StyleList()
	{
		foreach (string file in StyleFiles())
		{
			XElement root;
			try { root = XDocument.Load(file).Root; }
			catch (Exception e) { Console.Error.WriteLine($"{file}: {e.Message}"); continue; }
			if (root.Name != "ReferenceFormats") continue;
			var updated = DateTime.Parse((string)root.Attribute("LastModified"), CultureInfo.InvariantCulture);
			foreach (var style in root.Elements("Style"))
				yield return new XElement(T + "StyleDescription",
					new XElement(T + "Name", (string)style.Attribute("Name")),
					new XElement(T + "Description", (string)style.Attribute("Description")),
					new XElement(T + "Filename", Path.GetFileName(file)),
					new XElement(T + "LastUpdated", updated.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)));
		}
	}

	static string StyleFile(string filename)
	{
		string file = StyleFiles().FirstOrDefault(f => string.Equals(Path.GetFileName(f), filename, StringComparison.OrdinalIgnoreCase));
		return file == null ? throw new SoapFault("soap:Client", $"There is no style file named '{filename}'") : File.ReadAllText(file);
	}

	/// <summary>SubmitFeedback: the submission is appended to feedback.log in the data folder.</summary>
	public static XElement Feedback(XElement op)
	{
		if (op.Name != T + "SubmitFeedback") throw new SoapFault("soap:Client", $"Unknown operation {op.Name}");
		string[] fields = ["regCode", "name", "email", "feedbackType", "feedback", "responseRequested", "stackTrace", "buildNumber", "systemInformation"];
		string type = Soap.Arg(op, "feedbackType"), wanted = Soap.Arg(op, "responseRequested");
		if (!FeedbackTypes.Contains(type)) throw new SoapFault("soap:Client", $"SubmitFeedback: unknown feedbackType '{type}'");
		if (wanted is not ("true" or "false" or "1" or "0")) throw new SoapFault("soap:Client", "SubmitFeedback: responseRequested is not a boolean");
		var entry = new System.Text.StringBuilder($"--- {DateTime.Now:yyyy-MM-dd HH:mm:ss}\n");
		foreach (string f in fields)
			entry.Append(f).Append(": ").Append(((string)op.Element(T + f) ?? "").Replace("\n", "\n    ")).Append('\n');
		lock (logLock) File.AppendAllText(Path.Combine(Program.Data, "feedback.log"), entry.ToString());
		return new XElement(T + "SubmitFeedbackResponse", new XElement(T + "SubmitFeedbackResult", "true"));
	}
}
