/*
 * Chooses among alternative Item groups: each Item child becomes a ComponentCollection, and at
 * format time the first group whose Expression evaluates true is rendered.
 */
using System;
using System.Collections;
using AlroNor.XML;
using AlroNor;
using System.Xml;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	public class FindFirstMatchComponent : CitationComponent
	{
		public ComponentCollection Items;

		public FindFirstMatchComponent(XmlNode node) : base(node)
		{
			Items = new ComponentCollection();
			// Items keep their XML order, which sets their priority.
			foreach(XmlNode itemNode in node.SelectNodes("Item"))
			{
				Items.Add(new ComponentCollection(itemNode));
			}
		}

		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters) 
		{
			// If no item matches, or any evaluation throws, the result is null; exceptions are
			// shown in a dialog rather than passed on.
			try
			{
				foreach(ComponentCollection item in Items)
				{
					if(item.Expression.Evaluate(root, style, citationRow))
					{
						return item.ToInternalRTFString(root, style, citationRow, errorLog, parameters);
					}
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(string.Empty, e);
			}
			return null;
		}
	}
}
