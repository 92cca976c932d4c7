/*
 * Defines how a citation is rendered in running text from its ComponentGroup child. Format renders
 * that group and converts the internal string to RTF. ToString returns the internal string, so the
 * citation can also be used as a nested component.
 */
using System.Collections;
using AlroNor;
using System.Xml;

namespace BelreLix.ReferenceBuilder
{
	public class InTextCitation : CitationComponent
	{
		public ComponentCollection Components;

		public InTextCitation(XmlNode node) : base(node)
		{
			// SelectSingleNode takes only the first ComponentGroup child.
			Components = new ComponentCollection(node.SelectSingleNode("ComponentGroup"));
		}

		public string Format(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citation, FormatterErrorLog errorLog, Hashtable parameters)
		{
			// The internal string may be null; Format turns that into string.Empty so callers
			// always receive text.
			string rtn = ToInternalRTFString(root, style, citation, errorLog, parameters);
			// Escape backslashes in RTF and turn the internal markers back into RTF, as ToRTFString does
			return rtn == null ? string.Empty : rtn.Replace(@"\", @"\\").Replace(CitationComponent.ELNEDOR_BACKSLASH_ESCAPE, @"\");
		}

		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters)
		{
			return Components.ToInternalRTFString(root, style, citationRow, errorLog, parameters);
		}
	}
}
