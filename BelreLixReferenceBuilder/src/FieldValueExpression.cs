/*
 * Exposes a mapped field as an expression operand: its trimmed string value, or whether it is
 * empty, both resolved through ReferenceFormats by the FieldName alias.
 */
using AlroNor.XML;
using System.Xml;
using AlroNor;

namespace BelreLix.ReferenceBuilder
{
	public class FieldValueExpression : SimpleMappedCitationComponent, IExpressionComponent
	{
		public FieldValueExpression(XmlNode node) : base(node)
		{
		}

		public string GetStringValue(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow)
		{
			return root.GetFieldValue(style, citationRow, FieldName);
		}

		public bool IsEmpty(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow)
		{
			// Unlike GetStringValue, this check does not require the column to be of String type.
			return root.IsEmpty(style, citationRow, FieldName);
		}

	}
}
