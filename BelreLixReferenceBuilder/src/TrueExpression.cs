/*
 * A boolean expression that evaluates to true for every citation, whatever the root, style or row.
 */
using AlroNor.XML;
using static AlroNor.AlroNorSetTM;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Summary description for TrueExpression.
	/// </summary>
	public class TrueExpression : IBooleanExpression
	{
		public TrueExpression()
		{
		}

		public bool Evaluate(ReferenceFormats root, Style style, biblioRow citationRow)
		{
			return true;
		}
	} 
}
