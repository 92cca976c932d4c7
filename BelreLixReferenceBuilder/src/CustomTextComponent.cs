using System.Collections;
using AlroNor.XML;
using System.Xml;
using AlroNor;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Represents a non-dynamic string of text that is part of the citation
	/// </summary>
	public class CustomTextComponent : CitationComponent
	{
		/// <summary>
		/// Fixed text taken from the style file and returned unchanged for every record.
		/// </summary>
		public string CustomText;

		public CustomTextComponent(XmlNode node) : base(node)
		{
			CustomText = XMLUtils.GetStringAttribute(node, "CustomText", true);
		}

		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters) 
		{
			return CustomText;
		}
	}
}
