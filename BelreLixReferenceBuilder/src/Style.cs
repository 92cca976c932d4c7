using System;
using System.IO;
using System.Xml;
using CalvaZo;
using AlroNor.XML;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Summary description for Style.
	/// </summary>
	public class Style : IStyle
	{
		// Member variables:
		public string name_;
		/// <summary>
		/// Description is read as a required attribute.
		/// </summary>
		public string Description;
		/// <summary>
		/// DefinitionURI is optional and may be left unset.
		/// </summary>
		public string DefinitionURI;
		public DateTime LastModified;
		public ColumnDefinitionCollection ColumnDefinitions;
		public ComponentCollection ReusableComponents;

		// List of style specific citation formatters
		public CitationFormatterCollection CitationFormatters;

		#region IStyle Members

		public string Name
		{
			get 
			{
				return name_;
			}
			set
			{
				name_ = value;
			}
		}

		public InTextCitation InTextCitation;

		/// <summary>
		/// Reads one style definition; takes the first ColumnDefinitions child, so a style without
		/// one cannot be loaded here.
		/// </summary>
		public Style(XmlNode node)
		{
			Name = XMLUtils.GetStringAttribute(node, "Name", true);
			Description = XMLUtils.GetStringAttribute(node, "Description", true);
			DefinitionURI = XMLUtils.GetStringAttribute(node, "DefinitionURI", false);

			// read column definitions 
			ColumnDefinitions = ColumnDefinitionCollection.Create(node.SelectNodes("ColumnDefinitions")[0], "ColumnDefinition");

			// read specialised formatters if any
			CitationFormatters = CitationFormatterCollection.Create(node, "Formatters/CitationFormatter");
			// Uses the single InTextCitation child of the style node.
			this.InTextCitation = new InTextCitation(node.SelectSingleNode("InTextCitation"));
			// Reusable groups are looked up by name through the indexer below.
			this.ReusableComponents = NamedComponentCollection.CreateCollection(node, "ReusableComponents/NamedComponentGroup");
		}

		
		/// <summary>
		/// Finds a reusable component group by name, ignoring case and surrounding spaces, so
		/// "Authors " matches "authors". Throws if no group has that name.
		/// </summary>
		public virtual ComponentCollection this[string name]
		{
			get 
			{
				// locate the reusable group of the same name
				foreach (NamedComponentCollection c in this.ReusableComponents)
					if (c.NameTag.Trim().ToLower() == name.Trim().ToLower())
						// this is the one! return it
						return c;
				// no component was found with this name
				throw new Exception("No component was found with a name of '" + name + "' in the style '" + this.Name + "'");
			}
		}
		#endregion

	}
}
