/*
 * Wraps a fixed string, read from a node's StringValue attribute, as an expression operand that
 * gives the same value for every citation, whatever the root, style or row.
 */
using System.Xml;
using AlroNor.XML;
using static AlroNor.AlroNorSetTM;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Summary description for StringLiteralExpression.
	/// </summary>
	public class StringLiteralExpression : IExpressionComponent
	{
		// Attributes
		public string StringValue;

		public StringLiteralExpression(XmlNode node)
		{
			StringValue = XMLUtils.GetStringAttribute(node, "StringValue", true);
		}

		#region IExpressionComponent Members
		public string GetStringValue(ReferenceFormats root, Style style, biblioRow citationRow)
		{
			return StringValue;
		}
		public bool IsEmpty(ReferenceFormats root, Style style, biblioRow citationRow)
		{
			// Null and the empty string both count as empty.
			return (StringValue == null || StringValue == "");
		}
		#endregion
	}
}
