/*
 * Renders a date field of the citation row as text, resolving the field alias through the style's
 * column definitions.
 */
using System.Collections;
using AlroNor;
using AlroNor.XML;
using System.Xml;

namespace BelreLix.ReferenceBuilder
{
	public class DateReferenceComponent : SimpleMappedCitationComponent
	{
		public DateFormatter DateFormatter = null;

		public DateReferenceComponent(XmlNode node) : base(node)
		{
			DateFormatter = new DateFormatter(node.SelectSingleNode("DateFormatter"));
		}

		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters) 
		{
			// The column value is turned into text with Convert.ToString; a database null gives
			// null, so the component produces no text.
			string value = root.GetFieldDateValue(style, citationRow, FieldName);
			if(value == null)
			{
				return null;
			}
			return value;
		}		
	}
}
