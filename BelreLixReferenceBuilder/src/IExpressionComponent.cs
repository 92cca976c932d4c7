using static AlroNor.AlroNorSetTM;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// An operand of an expression that yields a string value.
	/// </summary>
	public interface IExpressionComponent
	{
		/// <summary>
		/// Yields the operand's text for the citation row.
		/// </summary>
		string GetStringValue(ReferenceFormats root, Style style, biblioRow citationRow);
		/// <summary>
		/// True when the operand has no value for the row.
		/// </summary>
		bool IsEmpty(ReferenceFormats root, Style style, biblioRow citationRow);
	}
}
