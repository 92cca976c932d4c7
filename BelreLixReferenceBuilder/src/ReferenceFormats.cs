/*
 * Holds the loaded set of citation styles and drives formatting. A process-wide instance is built
 * lazily by Formats, which calls Reload to parse every XML file in an XMLdefs folder beside the
 * calling assembly and merge their styles. FormatCitation resolves the row's publication type,
 * picks that type's CitationFormatter from the style and fills a FormattedCitation.
 * FormatInTextCitation does the same through the style's InTextCitation. The field accessors map a
 * style's field alias to a row column, check the column's declared type, and return trimmed or
 * converted values, with null for empty data.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using CalvaZo;
using AlroNor;
using AlroNor.XML;
using AlroNor.NullableTypes;
using AlroNor.PublicationDefinitions;

namespace BelreLix.ReferenceBuilder
{
	public class ReferenceFormats
	{
		/// <summary>
		/// Collection of style templates
		/// </summary>
		public StyleCollection Styles;

		/// <summary>
		/// Reload fills a new instance completely before assigning it here, so a failure during
		/// parsing leaves the previous set in place.
		/// </summary>
		private static ReferenceFormats formats_;

		public ReferenceFormats(XmlNode rootNode)
		{
			// One LastModified value from the root element is stamped onto every style parsed from
			// this node.
			DateTime modified = XMLUtils.GetDateAttribute(rootNode, "LastModified");
			Styles = StyleCollection.Create(rootNode, "Style");
			foreach(Style style in Styles)
			{
				style.LastModified = modified;
			}
		}

		public ReferenceFormats()
		{
			Styles = new StyleCollection();
		}

		public Style DefaultStyle
		{
			get { return Styles.DefaultStyle; }
		}

		/// <summary>
		/// Reloads the default set of styles. You might want to do this
		/// once when retrieving a set of formatted styles, to avoid
		/// inconsistent output (e.g user edits styles in between formatting operations)
		/// </summary>
		public static void Reload()
		{
			ReferenceFormats loaded = new ReferenceFormats();

			// Style files are read from an XMLdefs folder next to the calling assembly; the folder
			// is created if it does not exist, so an empty install loads no styles.
			string path = new FileInfo(Assembly.GetCallingAssembly().Location).Directory.FullName;
			Directory.CreateDirectory(path + @"\XMLdefs");
			DirectoryInfo definitionsDir = new DirectoryInfo(path + @"\XMLdefs");
			FileInfo[] files = definitionsDir.GetFiles("*.xml");
			foreach(FileInfo info in files)
			{
				// Any XML file whose name contains this text (case-sensitive) stops the whole
				// reload with an exception.
				if(info.Name.IndexOf("PublicationDefinitions") != -1)
				{
					throw new Exception("You must remove the file " + info.FullName + " from the ElneDor directory. It must be in the PublicationDefinitions directory");
				}
				// Styles from all files are appended to one collection in the order GetFiles
				// returns the files, which is not guaranteed to be sorted.
				ReferenceFormats format = ReferenceFormatsParser.ParseStyles(info.FullName);
				foreach(Style style in format.Styles)
				{
					loaded.Styles.Add(style);
				}
			}
			formats_ = loaded;
		}

		/// <summary>
		/// Provides static access to the system wide styles. If demanded,
		/// an update from disk occurs
		/// </summary>
		public static ReferenceFormats Formats
		{ 
			get
			{ 
				// The first access loads from disk; later accesses reuse the cached set until
				// Reload is called again.
				if(formats_ == null)
				{
					Reload();
				}
				return formats_;
			}
		}

		/// <summary>
		/// The string overloads look the style up by name, and the overloads without parameters
		/// pass an empty table; the other three overloads all end in the Style-and-Hashtable
		/// version.
		/// </summary>
		public static FormattedCitation FormatCitation(string styleName, AlroNorSetTM.biblioRow citation)
		{
			Style style = Formats.Styles[styleName];
			return FormatCitation(style, citation, new Hashtable());
		}

		public static FormattedCitation FormatCitation(Style style, AlroNorSetTM.biblioRow citation)
		{
			return FormatCitation(style, citation, new Hashtable());
		}

		public static FormattedCitation FormatCitation(string styleName, AlroNorSetTM.biblioRow citation, Hashtable parameters)
		{
			Style style = Formats.Styles[styleName];
			return FormatCitation(style, citation, parameters);
		}

		public static FormattedCitation FormatCitation(Style style, AlroNorSetTM.biblioRow citation, Hashtable parameters)
		{
			if(style == null)
			{
				throw new Exception("Must provide a style object to format a citation");
			}
			// The row's Ref_type_ID selects a publication type definition; a missing definition or
			// an unnamed type throws before any output is built.
			PubTypeDefinition pubTypeDef = PublicationDefinitions.Definitions.LookupByUID(citation.Ref_type_ID);
			if(pubTypeDef == null)
			{
				throw new Exception("Couldn't find a publication type with an ID of "
					+ citation.Ref_type_ID + " for citation " + citation.Ref_key);
			}
			if(pubTypeDef.PublicationType == null)
			{
				throw new Exception("Publication type with ID of " + 
					citation.Ref_type_ID + " has no name !");
			}

			string pubType = pubTypeDef.PublicationType;
			CitationFormatter formatter = style.CitationFormatters[pubType];
			FormattedCitation formattedCitation = new FormattedCitation(style, pubType);
			formattedCitation.ErrorLog = new FormatterErrorLog();
			formattedCitation.CitationKey = citation.Ref_key;
			// Null title and authors become empty strings, so these copies are never null.
			formattedCitation.CitationTitle = citation.IsTitleNull() ? string.Empty : citation.Title;
			formattedCitation.Authors = citation.IsAuthorsNull() ? string.Empty : citation.Authors;
			// When the style has no formatter for this type, CitationRTF is empty rather than an
			// error. Formatting always uses the shared Formats set as root, so component
			// references resolve against it.
			formattedCitation.CitationRTF = formatter != null ? formatter.Format(Formats, style, citation, formattedCitation.ErrorLog, parameters) : string.Empty;
			
			return formattedCitation;
		}

		public static FormattedCitation FormatInTextCitation(Style style, AlroNorSetTM.biblioRow citation, Hashtable namedParameters)
		{
			// No publication type lookup is done here, so PublicationType stays null and the
			// style's InTextCitation serves every type.
			FormattedCitation formattedCitation = new FormattedCitation(style);
			formattedCitation.ErrorLog = new FormatterErrorLog();
			formattedCitation.CitationKey = citation.Ref_key;
			formattedCitation.CitationTitle = citation.IsTitleNull() ? string.Empty : citation.Title;
			formattedCitation.Authors = citation.IsAuthorsNull() ? string.Empty : citation.Authors;
			formattedCitation.CitationRTF = style.InTextCitation.Format(Formats, style, citation, formattedCitation.ErrorLog, namedParameters);
			return formattedCitation;
		}

		/// <summary>
		/// Resolves the alias through the style's column definitions and accepts only String
		/// columns. Values are trimmed, and a null or whitespace-only value gives null, e.g. "
		/// Smith " gives "Smith" and "   " gives null.
		/// </summary>
		public string GetFieldValue(Style style, AlroNorSetTM.biblioRow citation, string fieldAlias)
		{
			ColumnDefinition colDef = style.ColumnDefinitions.FindByAlias(fieldAlias);
			if(colDef == null)
			{
				throw new Exception("Alias field " + fieldAlias + " not found for style " + style);
			}
			if(colDef.DataType != CitationFieldDataType.String)
			{
				throw new Exception(colDef + " is of type " + colDef.DataType + ". Wrong method called on ReferenceFormats");
			}
			if(!citation.IsNull(colDef.ColumnName))
			{
				if(citation[colDef.ColumnName].ToString().Trim() == string.Empty)
				{
					return null;
				}
				return citation[colDef.ColumnName].ToString().Trim();
			}
			return null;
		}

		/// <summary>
		/// Accepts any column type and treats null or whitespace-only text as empty, the same test
		/// GetFieldValue uses when it returns null.
		/// </summary>
		public bool IsEmpty(Style style, AlroNorSetTM.biblioRow citation, string fieldAlias)
		{
			ColumnDefinition colDef = style.ColumnDefinitions.FindByAlias(fieldAlias);
			if(colDef == null)
			{
				throw new Exception("Alias field " + fieldAlias + " not found for style " + style);
			}
			if(citation.IsNull(colDef.ColumnName) || (citation[colDef.ColumnName].ToString().Trim() == string.Empty))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Accepts only Int columns; the value is cast to int and returned as a NullableInt32, and
		/// a database null gives null.
		/// </summary>
		public NullableInt32 GetFieldIntValue(Style style, AlroNorSetTM.biblioRow citation, string fieldAlias)
		{
			ColumnDefinition colDef = style.ColumnDefinitions.FindByAlias(fieldAlias);
			if(colDef == null)
			{
				throw new Exception("Alias field " + fieldAlias + " not found for style " + style);
			}
			if(colDef.DataType != CitationFieldDataType.Int)
			{
				throw new Exception(colDef + " is of type " + colDef.DataType + ". Wrong method called on ReferenceFormatsx");
			}
			if(!citation.IsNull(colDef.ColumnName))
			{
				return (int)citation[colDef.ColumnName];
			}
			return null;
		}

		/// <summary>
		/// Accepts only DateTime columns; Convert.ToString turns the value into text with the
		/// current culture's formatting.
		/// </summary>
		public string GetFieldDateValue(Style style, AlroNorSetTM.biblioRow citation, string fieldAlias)
		{
			ColumnDefinition colDef = style.ColumnDefinitions.FindByAlias(fieldAlias);
			if(colDef == null)
			{
				throw new Exception("Alias field " + fieldAlias + " not found");
			}
			if(colDef.DataType != CitationFieldDataType.DateTime)
			{
				throw new Exception(colDef + " is of type " + colDef.DataType + ". Wrong method called on ReferenceFormatsx");
			}
			if(citation.IsNull(colDef.ColumnName))
			{
				return null;
			}
			return Convert.ToString(citation[colDef.ColumnName]);
		}
	}

}
