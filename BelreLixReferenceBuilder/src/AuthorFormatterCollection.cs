using System;
using System.Collections;
using System.Xml;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Collection of AuthorFormatter objects.
	/// </summary>
	public class AuthorFormatterCollection : CollectionBase
	{
		/// <summary>
		/// AuthorFormatterCollection constructor.
		/// </summary>
		public AuthorFormatterCollection()
		{
		}

		/// <summary>
		/// Creator for AuthorFormatterCollection.
		/// </summary>
		/// <param name="node">XML Node read from ReferenceBuilder.xml.</param>
		/// <param name="elementName">Name of XML element to look for formating rules in.</param>
		/// <returns>AuthorFormatterCollection</returns>
		public static AuthorFormatterCollection Create(XmlNode node,string elementName)
		{
			AuthorFormatterCollection authorFormatters = null;

			try
			{
				// Created inside the try, so a formatter node that fails stops the loop, shows the
				// dialog, and still returns the formatters read before it. A null node yields an
				// empty collection rather than an exception.
				authorFormatters = new AuthorFormatterCollection();
				foreach(XmlNode formatterNode in node.SelectNodes(elementName))
				{
					authorFormatters.Add(new AuthorFormatter(formatterNode));
				}
			}
			catch(Exception exp)
			{
				ErrorReportForm.ShowDialog(string.Empty,exp);
			}
			return authorFormatters;			
		}

		/// <summary>
		/// Adds new AuthorFormatter to end of AuthorFormatterCollection.
		/// </summary>
		/// <param name="authorFormatter">AuthorFormatter to add.</param>
		public void Add(AuthorFormatter authorFormatter)
		{
			List.Add(authorFormatter);
		}

		/// <summary>
		/// Default indexer for AuthorFormatterCollection
		/// </summary>
		public virtual AuthorFormatter this[int index]
		{
			get
			{
				return (AuthorFormatter)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
