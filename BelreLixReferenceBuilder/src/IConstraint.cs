using System.Collections;
using static AlroNor.AlroNorSetTM;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// A constraint that decides whether a citation part applies.
	/// </summary>
	public interface IConstraint
	{
		/// <summary>
		/// Decides for one citation row whether the guarded part is used; problems go to errorLog.
		/// </summary>
		bool Evaluate(ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters);
	}
}
