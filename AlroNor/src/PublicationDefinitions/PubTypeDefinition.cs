/*
 * Builds an in-memory list of publication types from XML. PubTypeDefinitionCollection.Create
 * selects child elements by name and turns each one into a PubTypeDefinition. Each definition
 * reads its type name, UID and image index from attributes, and builds its own field list from its
 * nested "Field" elements. Later lookups are linear scans, either by UID or by type name ignoring
 * case, and both throw when nothing matches instead of returning null.
 */
using System;

using System.Collections;

using System.Xml;

using AlroNor.XML;


namespace AlroNor.PublicationDefinitions
{
	/// <summary>
	/// Summary description for PubTypeDefinition.
	/// </summary>
	public class PubTypeDefinition
	{
		
		protected string publicationType_;
		protected int    uid_;
		protected int    imgIndex_;
		public PubTypeFieldCollection Fields;

		public string PublicationType
		{
			get
			{
				return publicationType_;
			}
			set
			{
				publicationType_ = value;
			}
		}
		public int UID
		{
			get
			{
				return uid_;
			}
			set
			{
				uid_ = value;
			}
		}		
		public int ImgIndex
		{
			get
			{
				return imgIndex_;
			}
			set
			{
				imgIndex_ = value;
			}
		}

		public PubTypeDefinition( XmlNode node )
		{
			// All three attributes are read as required. The field list comes only from this
			// node's own "Field" children, so each publication type carries its own set of fields.
			PublicationType       = XMLUtils.GetStringAttribute( node, "PublicationType", true );
			UID                   = (int)XMLUtils.GetIntAttribute   ( node, "UID", true );
			ImgIndex              = (int)XMLUtils.GetIntAttribute   ( node, "ImgIndex", true );
			Fields           	  = PubTypeFieldCollection.Create( node, "Field" );

		}
	}
		
	public class PubTypeDefinitionCollection : CollectionBase
	{
		public PubTypeDefinitionCollection( )
		{
		}

		public static PubTypeDefinitionCollection Create( XmlNode node, string elementName )
		{
			PubTypeDefinitionCollection data      = new PubTypeDefinitionCollection( );
			// SelectNodes with a bare element name matches only direct children of node. If there
			// are none, the result is an empty collection rather than an error.
			XmlNodeList            pubTypes  = node.SelectNodes( elementName );

			foreach( XmlNode node2 in pubTypes )
			{
				data.Add( new PubTypeDefinition( node2 ) );
			}

			return data;
		}

		/// <summary>
		/// Adds a new publication type
		/// </summary>
		public void Add( PubTypeDefinition PubTypeDefinition )
		{
			List.Add( PubTypeDefinition );
		}

		/// <summary>
		/// Accessor for publication type
		/// </summary>
		public virtual PubTypeDefinition this[int index]
		{
			get
			{
				return( (PubTypeDefinition)List[ index ]  );
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Lookup a publication type by the unique identifier field
		/// </summary>
		/// <param name="uid">the number to lookup by</param>
		public PubTypeDefinition LookupByUID( int uid )
		{
			// The first match wins, so if two definitions share a UID the one earlier in the XML
			// is returned.
			foreach ( PubTypeDefinition def in this.List )
			{
				if ( def.UID == uid )		return def;
			}

			throw new System.Exception( "Couldn't find publication type with a UID of " + uid );

		}

		/// <summary>
		/// Read only accessor for publication type objects based on the publication type
		/// eg indexer["DOCUMENT"] - IGNORE CASE
		/// </summary>
		public virtual PubTypeDefinition this[string publicationType]
		{
			get
			{
				foreach( PubTypeDefinition def in this.List )
				{
					// Both sides are lowered before comparing, so this["document"] and
					// this["DOCUMENT"] find the same entry. A null argument throws a
					// NullReferenceException here.
					if ( def.PublicationType.ToLower( ) == publicationType.ToLower( ) )
					{
						return def;
					}
				}

				throw new System.Exception( "Couldn't find publication type of " + publicationType );
			}
		}



	}// end class
}
