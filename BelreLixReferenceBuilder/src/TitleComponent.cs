/*
 * Outputs a citation's title by reading a named field from the row through root.GetFieldValue, and
 * falls back to an optional second field.
 */
using System;
using System.Collections;
using System.Xml;
using AlroNor;
using AlroNor.XML;
using static AlroNor.AlroNorSetTM;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Summary description for TitleComponent.
	/// </summary>
	public class TitleComponent : CitationComponent
	{
		// ----------------------------------------------------------------------------------
		// Member variables
		// ----------------------------------------------------------------------------------
		public string FirstTitleField;
		public string SecondTitleField;

		// ----------------------------------------------------------------------------------
		// Constructor
		// ----------------------------------------------------------------------------------
		public TitleComponent(XmlNode node):base(node)
		{
			FirstTitleField = XMLUtils.GetStringAttribute(node, "FirstTitleField", true);
			SecondTitleField = XMLUtils.GetStringAttribute(node, "SecondTitleField", false);
		}

		// ----------------------------------------------------------------------------------
		// Class methods
		// ----------------------------------------------------------------------------------
		/// <summary>
		/// Puts out the title field
		/// </summary>
		public override string ToString(ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters)
		{
			string res = null;
			try {
				// read the first title field
				res = root.GetFieldValue(style, citationRow, FirstTitleField);
				// Only null triggers the fallback, and only when a second field name is set; if
				// the first field gives "", that empty string is returned.
				if (res == null && SecondTitleField != null)
					// read second field if any
					res = root.GetFieldValue(style, citationRow, SecondTitleField);
				// When neither field gives a value, EmptyError is read and discarded, and null is
				// returned.
				if (res == null)
					_ = this.EmptyError;
			}
			catch (Exception ex) {
				// Exceptions are shown in the error dialog instead of propagating; res keeps
				// whatever value it held before the failure.
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
			return res;
		}
	}
}
