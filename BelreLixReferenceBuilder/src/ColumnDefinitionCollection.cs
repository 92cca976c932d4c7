/*
 * Holds ColumnDefinition objects built from matching XML child nodes and looks one up by alias,
 * ignoring case. Errors during building or lookup are shown in an error dialog rather than thrown.
 */
using System;
using System.Xml;
using System.Collections;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	public class ColumnDefinitionCollection: CollectionBase
	{
		public ColumnDefinitionCollection()
		{
		}

		public static ColumnDefinitionCollection Create(XmlNode node, string elementName)
		{
			ColumnDefinitionCollection columnDefinitionCollection = null;
			// If a failure happens partway, the dialog is shown and the entries added so far are
			// returned.
			try
			{
				columnDefinitionCollection = new ColumnDefinitionCollection();

				foreach (XmlNode n in node.SelectNodes(elementName))
				{
					columnDefinitionCollection.Add(new ColumnDefinition(n));
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(string.Empty, e);
			}

			return columnDefinitionCollection;
		}
		public void Add(ColumnDefinition columnDefinition)
		{
			List.Add(columnDefinition);
		}

		public virtual ColumnDefinition this[int index]
		{
			get
			{
				return (ColumnDefinition) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public ColumnDefinition FindByAlias(string alias)
		{
			try
			{
				foreach(ColumnDefinition c in List)
				{
					// Both sides are lowercased, so "Title" matches "title"; a null alias throws,
					// shows the dialog, and the method returns null.
					if (c.Alias.ToLower() == alias.ToLower()) return c;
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
