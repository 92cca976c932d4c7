/*
 * Defines the contract for citation parts: each method receives the formats root, the style, the
 * citation row, an error log and a parameter table, and returns text in plain, evaluated or RTF
 * form.
 */
using System.Collections;
using static AlroNor.AlroNorSetTM;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// A component that produces part of a formatted citation.
	/// </summary>
	public interface ICitationComponent
	{
		string ToString(ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters);
		string Evaluate(ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters);
		string ToRTFString(ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters);
		string ToInternalRTFString(ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters);
		/// <summary>
		/// Takes only text, with no citation context, so it can be applied to a string that has
		/// already been produced.
		/// </summary>
		string ApplyFormattingAttributes(string text);
	}
}
