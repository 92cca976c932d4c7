/*
 * Joins a string array with a configurable Delimiter, read from a Delimiter child element or built
 * from a plain string; subclasses such as AuthorListFormatter transform the items before calling
 * FormatList.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using AlroNor.XML;

namespace BelreLix.ReferenceBuilder
{
	public class ListFormatter
	{
		public Delimiter ListDelimiter;

		public ListFormatter( XmlNode node )
		{
			if( node.SelectSingleNode( "Delimiter" ) != null )
			{
				this.ListDelimiter = new Delimiter( node.SelectSingleNode( "Delimiter" ) );
			}
			else
			{
				throw new XMLParseException( "Missing delimiter in xml", node );
			}
		}

		public ListFormatter( string delimiter )
		{
			this.ListDelimiter = new Delimiter( delimiter );
		}

		public virtual string FormatList( string[] list )
		{
			if( this.ListDelimiter == null )
			{
				throw new Exception( "No delimiter set" );
			}

			// Leave out the empty entries before joining
			ArrayList nonEmptyItems = new ArrayList( list.Length );
			foreach( string item in list )
			{
				if( item != null && item.Length != 0 )
				{
					nonEmptyItems.Add( item );
				}
			}
			list = (string[])nonEmptyItems.ToArray( typeof(string) );

			StringBuilder stringBuilder = new StringBuilder();
			for( int i = 0 ; i < list.Length ; i++ )
			{
				stringBuilder.Append( list[i] );
				if( i < list.Length - 1 )
				{
					// The delimiter receives the position and the count left after empty items are
					// removed, so ['A', '', 'B'] gives one delimiter call with index 0 and count
					// 2, which lets Delimiter vary by position.
					stringBuilder.Append( this.ListDelimiter.GetDelimiterForIndex( i, list.Length ) );
				}
			}

			return stringBuilder.ToString();
		}
	}
}
