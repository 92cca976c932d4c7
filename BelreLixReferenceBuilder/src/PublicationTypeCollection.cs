/*
 * Builds PublicationType objects from matching XML child nodes and finds one by name. Failures are
 * reported in an error dialog rather than thrown.
 */
using System;
using System.Xml;
using System.Collections;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	public class PublicationTypeCollection: CollectionBase
	{
		public PublicationTypeCollection()
		{
		}

		public static PublicationTypeCollection Create(XmlNode node, string elementName)
		{
			PublicationTypeCollection collection = null;
			try
			{
				collection = new PublicationTypeCollection();

				foreach (XmlNode n in node.SelectNodes(elementName))
				{
					collection.Add(new PublicationType(n));
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(string.Empty, e);
			}

			return collection;
		}



		public void Add(PublicationType publicationType)
		{
			List.Add(publicationType);
		}

		public virtual PublicationType this[int index]
		{
			get
			{
				return (PublicationType) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// The lookup ignores case and surrounding spaces, so " Book" matches "book"; the first
		/// match wins, and null is returned when none matches or the lookup throws.
		/// </summary>
		public virtual PublicationType this[string publicationType]
		{
			get
			{
				try
				{
					foreach (PublicationType p in List)
					{
						if (p.Name.ToLower().Trim() == publicationType.ToLower().Trim())
							return p;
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
}
