/*
 * Opens a definitions file with external resolution turned off and checks that the first element
 * is PublicationDefinitions. It then passes that whole element, as one XmlNode, to the
 * PublicationDefinitions constructor. Callers use only the static ParseDefinitions, which creates
 * a one-shot parser per file. The reader field xml_ is shared between Parse and the helpers, so
 * the helpers only work while Parse holds it open.
 */
using System;

using System.Xml;

namespace AlroNor.PublicationDefinitions
{
	/// <summary>
	/// Summary description for PublicationDefinitionsParser.
	/// </summary>
	public class PublicationDefinitionsParser
	{
		protected string filename_;
		protected XmlValidatingReader xml_;
		
		protected PublicationDefinitionsParser (	string filename )
		{
			filename_ = filename;

		}

		/// <summary>
		/// Go and parse up the publication definitions
		/// </summary>
		public static PublicationDefinitions ParseDefinitions( string filename )
		{
			PublicationDefinitionsParser parser = new PublicationDefinitionsParser( filename );

			return parser.Parse();
			
		}

		private PublicationDefinitions Parse()
		{
			XmlTextReader reader = null;
			try
			{	
				reader = new XmlTextReader( filename_ );
				// Setting XmlResolver to null on both readers stops external DTDs and entities
				// from being fetched while reading.
				reader.XmlResolver = null;
				xml_   = new XmlValidatingReader( reader );
				xml_.XmlResolver = null;

				return ProcessTopLevelNode();
			}
			finally
			{
				xml_.Close();
				reader.Close();
			}
		}

		/// <summary>
		/// Eventually returns a PublicationDefinitions object
		/// </summary>
		private PublicationDefinitions ProcessTopLevelNode()
		{
			// Skips the XML declaration, comments and whitespace, so the check below sees the root
			// element.
			MoveNextElement();
			if ( xml_.Name != "PublicationDefinitions" )
			{
				throw new Exception( "Expected PublicationDefinitions attribute at root" );
			}

			XmlDocument doc  = new XmlDocument();
			// ReadNode consumes the root element and its whole subtree from the reader, so the
			// entire file becomes one node.
			XmlNode     node = doc.ReadNode( xml_ );
			return new PublicationDefinitions( node );
		}

		/// <summary>
		/// This will move the cursort to the next element. It will ignore everything that is not
		/// an XML element (eg, ignore whitespace and comments)
		/// </summary>
		private string MoveNextElement()
		{
			do
			{
				xml_.Read();
				xml_.MoveToContent();
			}while( xml_.NodeType != XmlNodeType.Element && xml_.NodeType != XmlNodeType.None);
			
			new System.Diagnostics.StackTrace();
			return  xml_.Name;
			
		}


		
		private XmlNode ReadNode()
		{
			XmlDocument doc  = new XmlDocument();
			XmlNode     node = doc.ReadNode( xml_ );
			
			return node;
		}
		
	}
}
