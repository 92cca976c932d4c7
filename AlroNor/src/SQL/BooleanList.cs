/*
 * Builds search-condition text from a tree of terms joined by AND, OR or NOR, either for a
 * full-text CONTAINS clause or as a chain of LIKE comparisons. An item may be a plain object
 * rendered through its ToString, a BooleanListComponent that renders itself, or a nested
 * BooleanList that recurses through GetSpecificDestinationString. ToString wraps the recursive
 * result for the chosen destination. The searchCondition object is written into the text as it is,
 * in the place of the column.
 */
using System;
using System.Text;
using System.Collections;

namespace AlroNor.SQL
{
	[Serializable]
	public class BooleanList
	{
		private BooleanListType type;
		private ArrayList items;

		public BooleanList( BooleanListType type )
		{
			this.type = type;
			this.items = new ArrayList();
		}

		public BooleanList( BooleanListType type, object[] objects )
		{
			if ( objects == null ) throw new ArgumentException( "Objects can be an empty array, but cant be null" );

			this.type = type;
			// objects is copied into a new ArrayList, so later changes to the caller's array do
			// not reach this list.
			this.items = new ArrayList( objects );
		}
			
		public BooleanListType Type
		{
			get{ return type; }
		}

		public void AddList( BooleanList list )
		{
			this.items.Add( list );
		}
		
		public void Add( object item )
		{
			this.items.Add( item );
		}

		public void AddRange( object[] items )
		{
			foreach( object item in items )
			{
				this.Add( item );
			}
		}

		public object[] GetItems()
		{
			return this.items.ToArray();
		}

		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}

		public override string ToString()
		{
			return this.ToString(BooleanListDestination.SQLContains, "'" );
		}

		public string ToString( BooleanListDestination destination, object searchCondition )
		{
			if ( searchCondition == null ) throw new Exception( "Search condition cannot be null" );

			switch( destination )
			{
				case BooleanListDestination.SQLContains:
					// Quotes inside the combined term string are doubled here, once, for the outer
					// SQL string literal. Example: items a and b's under OR with column col give
					// CONTAINS (col, '"a" OR "b''s"').
					return "CONTAINS (" + searchCondition + ", '" + GetSpecificDestinationString( destination, searchCondition ).Replace( "'", "''" ) + "')";		
				case BooleanListDestination.SQLLike:
					// For LIKE the result is bare boolean SQL; quotes in plain items were already
					// doubled term by term.
					return GetSpecificDestinationString( destination, searchCondition );
				default: throw new Exception( "invalid destination" );
			}
		}

		private string GetSpecificDestinationString( BooleanListDestination destination, object searchCondition )
		{
			// CONTAINS needs each plain term in double quotes, while LIKE terms get their quoting
			// from the prepend and append strings instead.
			string quote = ( destination == BooleanListDestination.SQLContains ? "\"" : "" );
					
			StringBuilder sb = new StringBuilder();
		
			// NOR is rendered as NOT ( a OR b ), meaning none of the items may match.
			if ( this.type == BooleanListType.NOR )
			{
				sb.Append( "NOT (" );
			}

			int i = 0;
			foreach( object o in this.items )
			{
				if ( o is BooleanList )
				{
					BooleanList boolList = (BooleanList)o;

					// A nested list with more than one item is bracketed so its own operator binds
					// inside the parent's. Single-item lists, and NOR lists that already carry NOT
					// (...), are appended without extra brackets.
					if ( boolList.Count > 1 && boolList.Type != BooleanListType.NOR ) // dont need brackets for one item
					{
						sb.Append( "(" );
						sb.Append( ((BooleanList)o).GetSpecificDestinationString( destination, searchCondition ) );
						sb.Append( ")" );
					}
					else
					{
						sb.Append( ((BooleanList)o).GetSpecificDestinationString( destination, searchCondition ) );
					}
				}
				else if ( o is BooleanListComponent )
				{
					sb.Append( ((BooleanListComponent)o).ToBooleanListString( destination, searchCondition ) );
				}
				else
				{
					sb.Append( quote );
					sb.Append( this.GetPrependString( destination, searchCondition ) );
					string text = o.ToString();
					if ( destination == BooleanListDestination.SQLLike )
					{
						// Only LIKE doubles quotes per term, because CONTAINS output is doubled as
						// a whole in ToString.
						text = text.Replace( "'", "''" );
					}
					sb.Append( text );
					sb.Append( this.GetAppendString( destination, searchCondition ) );
					sb.Append( quote );
				}
							
				i++;

				// The operator goes between items only, never after the last one, so a single item
				// gets no operator at all.
				if ( i < this.items.Count )
				{
					switch( this.type )
					{
						case BooleanListType.AND:
							sb.Append( " AND " );
							break;
						case BooleanListType.OR:
							sb.Append( " OR " );
							break;
						case BooleanListType.NOR:
							sb.Append( " OR " );
							break;
						default:
							throw new Exception( "Unrecognized list type of " + this.type );
					}
				}
			}

			if ( this.type == BooleanListType.NOR )
			{
				sb.Append( ")" );
			}

			return sb.ToString();

		}

		public string GetPrependString( BooleanListDestination destination, object searchCondition )
		{

			switch( destination )
			{
				case BooleanListDestination.SQLContains:
					return "";
				case BooleanListDestination.SQLLike:
					// Example for LIKE: searchCondition Title and item cat give Title LIKE
					// '%cat%'.
					return searchCondition + " LIKE '%";
				default:
					throw new Exception( "Invalid destination" );
			}
		}

		public string GetAppendString( BooleanListDestination destination, object searchCondition )
		{
			switch( destination )
			{
				case BooleanListDestination.SQLContains:
					return "";
				case BooleanListDestination.SQLLike:
					return "%'";
				default:
					throw new Exception( "Invalid destination" );
			}
		}

	}
}
