/*
 * Renders a component that belongs to another named style, so one style can reuse a component
 * defined elsewhere. Both names are read at parse time but looked up in root.Styles only when
 * ToString runs, so the lookup follows whatever styles the root holds at format time.
 */
using System.Collections;
using AlroNor;
using AlroNor.XML;
using System.Xml;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Summary description for ComponentReferenceComponent.
	/// </summary>
	public class ComponentReference : CitationComponent 
	{
		public string ReferencedComponentName;
		public string ReferencedComponentStyle;

		public ComponentReference(XmlNode node) : base(node)
		{
			ReferencedComponentName = XMLUtils.GetStringAttribute(node, "ReferencedComponentName", true);
			ReferencedComponentStyle = XMLUtils.GetStringAttribute(node, "ReferencedComponentStyle", true);
		}

		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters) 
		{
			// Looks up by style name first, then by component name within that style; the result
			// is rendered with the current style and row, not the referenced style.
			ICitationComponent component = root.Styles[ReferencedComponentStyle][ReferencedComponentName];
			return component.ToInternalRTFString(root, style, citationRow, errorLog, parameters);
		}
	}
}
