/*
 * Parses a group element of the style XML into an ordered list of child citation components, and
 * renders the group by evaluating each child in turn and joining the resulting strings with a
 * ListFormatter. The XML constructor looks at each child element's name to build the matching
 * component type. It recurses for nested ComponentGroup elements, so a style is a tree of these
 * collections. Child order in the XML is the order of output. The parameterless constructor builds
 * an empty list that callers such as FindFirstMatchComponent fill through Add.
 */
using System;
using System.Collections;
using AlroNor.XML;
using System.Xml;
using AlroNor;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// A collection of citation components which define a component of a
	/// citation (e.g. the publication component or the page components )
	/// </summary>
	public class ComponentCollection : CitationComponent, IEnumerable
	{
		/// <summary>
		/// Joins the evaluated child strings; it stays null unless a Delimiter child was parsed.
		/// </summary>
		public ListFormatter ListFormatter;

		/// <summary>
		/// Holds ICitationComponent items in document order; the list is untyped, so the indexer
		/// and ToString cast each element.
		/// </summary>
		protected ArrayList components_;

		public ComponentCollection() : base(null)
		{
			this.components_ = new ArrayList();
		}

		/// <summary>
		/// Parses a group node read from our xml file 
		/// </summary>
		public ComponentCollection(XmlNode node) : base(node)
		{
			components_ = new ArrayList();

			foreach(XmlNode subComponentNode in node.ChildNodes)
			{
				// Whitespace text between elements would otherwise reach the default case and
				// throw.
				if(subComponentNode.NodeType == XmlNodeType.Whitespace)
				{
					continue;
				}
				switch(subComponentNode.Name)
				{
					case "Delimiter":
						// A second Delimiter element is rejected rather than replacing the first
						// one's join rule.
						if(ListFormatter != null)
						{
							throw new XMLParseException("You can't specify more than one delimiter", node);
						}
						ListFormatter = new ListFormatter(node);
						break;
					case "Title":
						components_.Add(new TitleComponent(subComponentNode));
						break;
					case "Date":
						components_.Add(new DateReferenceComponent(subComponentNode));
						break;
					case "Text":
						components_.Add(new SimpleMappedCitationComponent(subComponentNode));
						break;
					case "CustomText":
						components_.Add(new CustomTextComponent(subComponentNode));
						break;
					case "Authors":
						components_.Add(new AuthorsComponent(subComponentNode));
						break;
					case "PageRange":
						components_.Add(new PageRangeComponent(subComponentNode));
						break;
					case "ComponentReference":
						components_.Add(new ComponentReference(subComponentNode));
						break;
					case "ComponentGroup":
						components_.Add(new ComponentCollection(subComponentNode));
						break;
					case "FindFirstMatch":
						components_.Add(new FindFirstMatchComponent(subComponentNode));
						break;
					case "CustomParameter":
						components_.Add(new CustomParameterComponent(subComponentNode));
						break;
					// These element names are accepted and skipped here without adding a
					// component; any other name throws below.
					case "EmptyError":
					case "ExpressionGroup":
					case "Expression":
					case "Else":
						break;
					default:
						throw new Exception("Unrecognized node " + subComponentNode.Name + " of type " + subComponentNode.NodeType);
				}
			}
		}

		public void Add(ICitationComponent component)
		{
			components_.Add(component);
		}

		public virtual ICitationComponent this[int index]
		{
			get
			{
				return (ICitationComponent)components_[index];
			}
			set
			{
				components_[index]=value;
			}
		}

		/// <summary>
		/// The primary construction function that creates the
		/// reference TEXT from a citation components structure.
		/// </summary>
		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters) 
		{
			// Each child's Evaluate result is collected in order, nulls included, then copied to a
			// string array for the formatter.
			ArrayList componentStrings = new ArrayList();
			foreach(ICitationComponent component in components_)
			{
				componentStrings.Add(component.Evaluate(root, style, citationRow, errorLog, parameters));
			}
			// With no Delimiter element, a fresh single-space formatter is built on each call.
			if(ListFormatter == null)
			{
				return new ListFormatter(" ").FormatList((string[])componentStrings.ToArray(typeof(string)));
			}
			return ListFormatter.FormatList((string[])componentStrings.ToArray(typeof(string)));
		}

		/* Enumerable method */
		public IEnumerator GetEnumerator()
		{
			return components_.GetEnumerator();
		}
	}

}
