using System.Xml;
using AlroNor.XML;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Information about a publication type. Currently unused except for Name.
	/// </summary>
	public class PublicationType
	{
		public string Name;
		public string Description;

		public PublicationType(XmlNode node)
		{
			Name = XMLUtils.GetStringAttribute(node, "Name", true);
			Description = XMLUtils.GetStringAttribute(node, "Description", false);
		}
	}
}
