/*
 * Describes one column of a publication type, read from a "Field" XML element, and holds each
 * type's list of such fields. A field's data type is not stored; it is looked up in
 * CitationColumnsCache by column name on every access. The collection mirrors
 * PubTypeDefinitionCollection: it is built from child elements, indexed by position or by column
 * name ignoring case, and throws when a name is missing.
 */
using System;

using System.Collections;

using System.Xml;

using AlroNor.XML;
using AlroNor.Caches;

namespace AlroNor.PublicationDefinitions
{
	/// <summary>
	/// Summary description for PubTypeField.
	/// </summary>
	public class PubTypeField
	{
		public string ColumnName;
		public string FieldHeading;
		public string HelpText;
		public bool   ShowColumn;		
		public PubTypeField( XmlNode node )
		{

			// ColumnName and FieldHeading are required. When their attributes are absent, HelpText
			// defaults to null and ShowColumn to false.
			ColumnName			  = XMLUtils.GetStringAttribute( node, "ColumnName",   true );
			FieldHeading		  = XMLUtils.GetStringAttribute( node, "FieldHeading", true );
			HelpText			  = XMLUtils.GetStringAttribute( node, "HelpText",     false, null );
			ShowColumn			  =   (bool)XMLUtils.GetBoolAttribute  ( node, "ShowColumn",   false, false );

		}

		public CitationFieldDataType CitationFieldDataType
		{
			get
			{
				// This is evaluated on every get, so it reflects whatever the cache maps
				// ColumnName to at that moment.
				return CitationColumnsCache.LookupColumnType( ColumnName );
			}
		}
	}


	public class PubTypeFieldCollection : CollectionBase
	{
		public PubTypeFieldCollection( )
		{
		}

		public static PubTypeFieldCollection Create( XmlNode node, string elementName )
		{
			PubTypeFieldCollection data      = new PubTypeFieldCollection( );
			XmlNodeList            pubTypes  = node.SelectNodes( elementName );

			foreach( XmlNode node2 in pubTypes )
			{
				data.Add( new PubTypeField( node2 ) );
			}

			return data;
		}

		/// <summary>
		/// Adds a new field
		/// </summary>
		public void Add( PubTypeField PubTypeField )
		{
			List.Add( PubTypeField );
		}

		/// <summary>
		/// Accessor for field
		/// </summary>
		public virtual PubTypeField this[int index]
		{
			get
			{
				return( (PubTypeField)List[ index ]  );
			}
			set
			{
				List[index] = value;
			}
		}


		/// <summary>
		/// Read only accessor for field objects based on the column name - IGNORE CASE
		/// </summary>
		public virtual PubTypeField this[string colName]
		{
			get
			{
				foreach( PubTypeField def in this.List )
				{
					// The comparison ignores case, and the first field with a matching column name
					// wins.
					if ( def.ColumnName.ToLower( ) == colName.ToLower( ) )
					{
						return def;
					}
				}

				throw new System.Exception( "Couldn't find column name of " + colName );
			}
		}



	}// end class



}
