/*
 * Renders one String field of the citation row, named by the FieldName alias, as trimmed text;
 * DateReferenceComponent and FieldValueExpression build on it and reuse its FieldName.
 */
using System.Collections;
using AlroNor;
using AlroNor.XML;
using System.Xml;

namespace BelreLix.ReferenceBuilder
{
	public class SimpleMappedCitationComponent : CitationComponent
	{
		public string FieldName;

		public SimpleMappedCitationComponent(XmlNode node) : base(node)
		{
			FieldName = XMLUtils.GetStringAttribute(node, "FieldName", true);
		}

		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters) 
		{
			// Null or whitespace-only values give null, and a column that is not of String type
			// throws.
			return root.GetFieldValue(style, citationRow, FieldName);
		}
	}
}
