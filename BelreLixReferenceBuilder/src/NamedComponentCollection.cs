/*
 * Defines a component group tagged with a NameTag attribute; CreateCollection gathers every node
 * matching an XPath into one parent collection of these named groups.
 */
using System;
using System.Xml;
using AlroNor.XML;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	public class NamedComponentCollection : ComponentCollection
	{
		public string NameTag;

		public NamedComponentCollection(XmlNode node) : base(node)
		{
			NameTag = XMLUtils.GetStringAttribute(node, "NameTag", true);
		}

		public static ComponentCollection CreateCollection(XmlNode node, string xpath)
		{
			ComponentCollection components = null;
			// A failure is shown in a dialog and the groups added so far are returned, so a bad
			// node cuts the collection short rather than stopping the load.
			try
			{
				components = new ComponentCollection();
				XmlNodeList componentGroupNodes = node.SelectNodes(xpath);
				foreach(XmlNode componentGroupNode in componentGroupNodes)
				{
					components.Add(new NamedComponentCollection(componentGroupNode));
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(string.Empty, e);
			}
			return components;
		}
	}
}
