/*
 * Loads a reference formats XML file into a ReferenceFormats object. ParseStyles builds a parser
 * for the file name and calls Parse, which wraps a text reader in a validating reader and hands
 * off to ProcessTopLevelNode. That method skips to the first element, requires it to be named
 * ReferenceFormats, reads it as one XmlNode and passes that node to the ReferenceFormats
 * constructor. Both readers are closed in a finally block.
 */
using System;
using System.Xml;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Reads a reference formats definition file.
	/// </summary>
	public class ReferenceFormatsParser
	{

		// ----------------------------------------------------------------------------
		// Member variables
		// ----------------------------------------------------------------------------
		protected string filename_;
		protected XmlValidatingReader xml_;

		// ----------------------------------------------------------------------------
		// Constructor
		// ----------------------------------------------------------------------------
		protected ReferenceFormatsParser(string filename)
		{
			filename_ = filename;
		}


		public static ReferenceFormats ParseStyles(string filename)
		{
			ReferenceFormatsParser p = null;
			try	{
				p = new ReferenceFormatsParser(filename);
			}
			catch (Exception ex) {
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
			return p.Parse();
		}

		private ReferenceFormats Parse()
		{
			XmlTextReader _reader = null;
			try
			{
				// read all the elements of the style definition file
				_reader = new XmlTextReader(filename_);
				// Clearing the resolver on both readers stops them from fetching external entities
				// or DTDs that the file refers to.
				_reader.XmlResolver = null;
				xml_ = new XmlValidatingReader(_reader);
				xml_.XmlResolver = null;
				return ProcessTopLevelNode();
			}
			finally
			{
				xml_.Close();
				_reader.Close();
			}

		}

		private ReferenceFormats ProcessTopLevelNode()
		{
			MoveNextElement();
			if (this.xml_.Name != "ReferenceFormats")
				throw new Exception("Expected ReferenceFormats attribute at root");
			XmlDocument document = new XmlDocument(); 
			XmlNode node = document.ReadNode(xml_);
			// construct reference formats object from the XML node
			ReferenceFormats rf = new ReferenceFormats(node);
			return rf;
		}


		private string MoveNextElement()
		{
			try {
				// Read followed by MoveToContent skips whitespace, comments and processing
				// instructions; the loop stops at the next element or at end of input (None).
				do
				{
					this.xml_.Read();
					this.xml_.MoveToContent();
				} while (xml_.NodeType != XmlNodeType.Element && xml_.NodeType != XmlNodeType.None);
				System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
			}
			catch (Exception ex) {
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
			return this.xml_.Name;

		}

		private XmlNode ReadNode()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode node = doc.ReadNode(xml_);
			return node;
		}
	}
}
