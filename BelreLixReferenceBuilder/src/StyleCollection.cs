using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Collection of reference styles.
	/// </summary>
	public class StyleCollection : CollectionBase
	{
		#region Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public StyleCollection()
		{
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The default style is actually just the style where is appears first
		/// in the list of styles.
		/// </summary>
		public Style DefaultStyle
		{
			get
			{
				// An empty collection has no default, so this throws instead of returning null.
				if (List.Count == 0)
				{
					throw new Exception("No styles in system");
				}

				return this[0];
			}
		}
		#endregion

		/// <summary>
		/// Function to create a collection of styles from the matching child nodes
		/// </summary>
		public static StyleCollection Create(XmlNode node, string elementName)
		{
			StyleCollection styles = null;

			try
			{
				styles = new StyleCollection();
				foreach (XmlNode child in node.SelectNodes(elementName))
				{
					styles.Add(new Style(child));
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}

			// After a failure the user has already seen the error, and the styles added before it
			// are still returned, so the result is never null; a null node yields an empty
			// collection.
			return styles;
		}

		/// <summary>
		/// Add a style
		/// </summary>
		public void Add(Style style)
		{
			List.Add(style);
		}

		/// <summary>
		/// Style access by index
		/// </summary>
		public virtual Style this[int index]
		{
			get
			{
				return ((Style)base.List[index]);
			}
			set
			{
				base.List[index] = value;
			}
		}

		public virtual Style this[string styleName]
		{
			get
			{
				foreach (Style style in List)
				{
					// Matching ignores case and surrounding spaces on both names, and the first
					// match in list order wins.
					if (style.Name.ToLower().Trim() == styleName.ToLower().Trim())
					{
						return style;
					}
				}
				// Callers get an exception rather than null when no name matches.
				throw new StyleNotFoundException(styleName);
			}
		}

		/// <summary>
		/// Create a comma separated list (string) of the styles
		/// </summary>
		public string CommaSeparatedList
		{
			get
			{
				ArrayList localStyles = new ArrayList();
				try
				{
					foreach (Style style in List)
					{
						localStyles.Add(style.Name);
					}
				}
				catch (Exception ex)
				{
					ErrorReportForm.ShowDialog(string.Empty, ex);
				}

				// If reading a name fails, the names collected before the error are still joined.
				return StringUtils.CreateCommaSeparatedList(localStyles);
			}
		}

	}

	/// <summary>
	/// Exception for when a style cannot be found
	/// </summary>
	[Serializable ()]
	public class StyleNotFoundException : System.Exception
			{
		protected string styleName_;

				public StyleNotFoundException(string styleName) : base ("Can't find style " + styleName)
				{
				styleName_ = styleName;
				}

				public StyleNotFoundException(System.Runtime.Serialization.SerializationInfo info, 
					System.Runtime.Serialization.StreamingContext context) : base(info, context) 
				{
				}

		public string Style
		{
			get { return styleName_; }
		}
	}
}
