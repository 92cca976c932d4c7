using System;
using System.Collections;
using System.Xml;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Collection of CitationFormatter objects.
	/// </summary>
	public class CitationFormatterCollection : CollectionBase
	{
		/// <summary>
		/// CitationFormatterCollection constructor.
		/// </summary>
		public CitationFormatterCollection()
		{
		}

		/// <summary>
		/// Static Creator for CitationFormatterCollection from an input XML Node.  
		/// </summary>
		/// <param name="node">XML Node from ReferenceBuilder.xml</param>
		/// <param name="elementName">Name of XML Element to look for citation formatters</param>
		/// <returns>CitationFormatterCollection</returns>
		public static CitationFormatterCollection Create(XmlNode node, string elementName)
		{
			// Unlike the other collection creators there is no try here, so a bad formatter node
			// throws to the caller instead of showing the dialog.
			CitationFormatterCollection citationFormatters = new CitationFormatterCollection();
			foreach(XmlNode citationFormatterNode in node.SelectNodes(elementName))
			{
				citationFormatters.Add(new CitationFormatter(citationFormatterNode));
			}
			return citationFormatters;
		}

		/// <summary>
		/// Add new CitationFormatter to end of list.
		/// </summary>
		/// <param name="citationFormatter">CitationFormatter to add to end of list.</param>
		public void Add(CitationFormatter citationFormatter)
		{
			List.Add(citationFormatter);
		}

		/// <summary>
		/// Default Indexer
		/// </summary>
		public virtual CitationFormatter this[int index]
		{
			get
			{
				return (CitationFormatter)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Alternate indexer using publication type for index.
		/// </summary>
		public virtual CitationFormatter this[string publicationType]
		{
			get
			{
				CitationFormatter citationFormatter = null;                
				try
				{
					// The whole list is scanned even after a match so that a second formatter
					// serving the same type is detected. No match returns null, and an ambiguous
					// match shows the dialog and also returns null.
					foreach(CitationFormatter formatter in List)
					{
						if(formatter.CompatiblePublicationTypes[publicationType] != null)
						{
							if(citationFormatter != null)
							{
								throw new Exception("Ambigious formatter found for publication type of "+publicationType);
							}
							citationFormatter = formatter;
						}
					}
				}
				catch(Exception exp)
				{
					ErrorReportForm.ShowDialog(string.Empty,exp);
					return null;
				}
				return citationFormatter;
			}
		}
	}
}
