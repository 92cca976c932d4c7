using static AlroNor.AlroNorSetTM;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// An expression that evaluates to true or false for a citation.
	/// </summary>
	public interface IBooleanExpression
	{
		/// <summary>
		/// Returns true when the condition holds for the given citation row.
		/// </summary>
		bool Evaluate(ReferenceFormats root, Style style, biblioRow citationRow);
	}
}
