/*
 * A tree of SQL conditions in which each level is joined entirely by AND or entirely by OR.
 * Children are WhereCondition leaves or nested Where groups, and a nested group prints in brackets
 * with its own operator. Empty nested groups are skipped both in Count and in printing, so a whole
 * tree can be built in advance and only the filled parts appear. Having reuses all of this with a
 * different keyword.
 */
using System;
using System.Collections;
using System.Text;

namespace AlroNor.SQL
{
	public class Where
	{
		protected string   KEYWORD_NAME;
		private ArrayList  conditions_;
		private int        type_;
		
		/// <summary>
		/// type_ is compared against these values, so any other int prints "BAD WHERE " as its
		/// operator.
		/// </summary>
		public static int  OR = 1;
		public static int  AND = 2;
		
		public Where( int type )
		{
			conditions_ = new ArrayList();
			type_       = type;
			KEYWORD_NAME = "WHERE";
		}

		/// <summary>
		/// Adds either a Where or a WhereCondition
		/// </summary>
		/// <param name="condition"></param>
		public void AddCondition( object condition )
		{
			// Anything other than Where or WhereCondition is rejected here, so printing only ever
			// sees those two kinds.
			if ( !( condition is Where ) && !( condition is WhereCondition ) )
			{
				throw new Exception( "Must be of type Where or WhereCondition" );
			}
			
			conditions_.Add( condition );	
		}

		/// <summary>
		/// Add a cleverer between - dont add anything if both are null, adds a gte clause if max is null, and lte clause if min is null
		/// </summary>
		public void AddCleverBetween( object pseudocolumn, object min, object max )
		{
			// Exactly one condition is added per combination of null and non-null. For example,
			// min 1 and max null add a GreaterThanOrEqualTo condition on 1, while both null add
			// nothing.
			if ( min != null && max != null ) 
			{
				AddCondition( new WhereCondition( pseudocolumn, WhereComparitor.Between, min, max ) );
			}
			if ( min != null && max == null )
			{
				AddCondition( new WhereCondition( pseudocolumn, WhereComparitor.GreaterThanOrEqualTo, min ) );
			}
			if ( min == null && max != null )
			{
				AddCondition( new WhereCondition( pseudocolumn, WhereComparitor.LessThanOrEqualTo, max ) );
			}
			
		}
		
		public int Count
		{
			get
			{
				int i = 0;
				
				foreach( object o in conditions_ )
				{
					// A nested group counts once if it has any content, checked recursively, and a
					// leaf counts only if its text is not blank. Count can therefore be lower than
					// the number of items added.
					if ( o is Where )
					{
						if ( ((Where)o).Count > 0 ) i++;
					}
					else if ( o.ToString().Trim().Length > 0 )
					{
						i++;
					}
				}
				
				return i;
			}
		}
		
		public override string ToString()
		{
			
			if ( Count == 0 ) 
				return "";
			else
				return this.ToString( true );
		}
		
		public string ToStringWithoutWHEREKeyword()
		{
			
			if ( conditions_.Count == 0 ) 
				return "";
			else
				return this.ToString( false );
		}
		
		protected string ToString( bool includeWhereKeyword )
		{
			// The keyword is followed by a newline and a tab, and each later condition starts a
			// new indented line led by its operator. For example, an AND group of a and b gives
			// WHERE\n\ta\n\tAND b.
			StringBuilder   result    = new StringBuilder( includeWhereKeyword ? KEYWORD_NAME + "\n\t" : "" );
			int             i = 0;
			ArrayList ok_to_print = new ArrayList();

			foreach( object obj in conditions_ )
			{
				if ( obj is Where ) 
				{
					// Empty nested groups are dropped before numbering, so no operator is left
					// hanging in the text.
					if ( ((Where)obj).Count > 0 ) ok_to_print.Add( obj );
				}
				else
				{
					ok_to_print.Add( obj );
				}
			}
			foreach( object obj in ok_to_print )
			{
				if ( i > 0 ) 
				{
					result.Append("\n\t");
					result.Append(type_ == OR ? "OR " : type_ == AND ? "AND " : "BAD WHERE ");
				}
					
				if ( obj is Where ) 
				{
					// A nested group prints without the keyword and inside brackets, for example
					// (x\n\tOR y).
					result.Append( "(" + ((Where)obj).ToString(false) + ")" );
				}
				else if ( obj is WhereCondition )
				{
					result.Append( obj.ToString() );
				} 
				else 
				{
					throw new Exception( "Added an object of type " + obj.GetType() + " to a WHERE" );
				}
				
				i++;

			}	
			
			return result.ToString();
		}
	}
}
