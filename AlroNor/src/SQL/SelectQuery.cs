/*
 * Builds SELECT text from result columns, joins, extra FROM tables, a Where tree and ORDER BY
 * clauses, in either a normal form or a count form. ToString(countSQL) assembles the statement
 * through Append: first the select list, then a FROM clause built from the joins in order, then
 * any tables that only supply result columns, then WHERE and ORDER BY. A join whose two tables
 * already both appear, or a join against a SQLParameterReference, becomes a WHERE condition
 * instead of JOIN text. Only the named constructor initialises the lists.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

namespace AlroNor.SQL
{
	/// <summary>
	/// Represents a SELECT statement
	/// </summary>
	public class SelectQuery : SQLQuery
	{
		private string comment_;

		private ArrayList expressions_; // Column's added here are what are used to generate the SELECT line

		private ArrayList joins_;

		private int      top_;
		private Where    where_;
		private bool     distinct_ = false;
		private ArrayList orderby_;

		/// <summary>
		/// additional from tables for subqueries in selets
		/// </summary>
		private ArrayList additionalFromTables_;

		protected SelectQuery() : base()
		{
			
		}

		public SelectQuery( string name ) : base( name )
		{
			this.expressions_ = new ArrayList();
			this.where_       = new Where( Where.AND );
			// -1 means no TOP clause is written.
			this.top_         = -1;
			this.joins_       = new ArrayList();
			additionalFromTables_ = new ArrayList();
			this.orderby_ = new ArrayList();
		}

		public Column[] ResultColumns
		{
			get
			{
				// ToArray with the Column type requires every stored expression to be a Column.
				return (Column[])(this.expressions_.ToArray( typeof( Column ) ));
			}
			set
			{
				// The setter appends rather than replaces, so assigning twice keeps both sets of
				// columns.
				foreach( Column c in value )
				{
					this.expressions_.Add( c );
				}
			}
		}

		public Table[] ResultTables
		{
			get
			{
				ArrayList al = new ArrayList();

				foreach( Column c in ResultColumns )
				{
					// Collects distinct tables in first-seen order; columns with no table, such as
					// COUNT(*), contribute nothing.
					if ( al.Contains( c.Table ) == false && c.Table != null )
					{
						al.Add( c.Table );
					}
				}

				return (Table[])(al.ToArray( typeof( Table ) ));
			}
		}

		public void AddResultColumn( Column c )
		{
			this.expressions_.Add( c );
		}

		public int Top
		{
			set
			{
				top_ = value;
			}
		}

		public bool Distinct
		{
			get
			{
				return distinct_;
			}
			set
			{
				distinct_ = value;
			}
		}

		public void AddJoin( Join join )
		{
			joins_.Add( join );
		}

		public void AddFromTable( Table t )
		{
			if ( t == null ) throw new NullReferenceException( "Cant add a from table that is null" );

			additionalFromTables_.Add( t );
		}

		public void AddComment( StringBuilder sb, string comment )
		{
			string[] comments = Regex.Split( comment, "\n" );

			Append( sb, "/* " );

			foreach( string s in comments )
			{
				Append( sb, s );
			}

			Append( sb, "*/" );
			Append( sb, "\n" );
		}

		public void SetComment( string comment )
		{
			this.comment_ = comment;
		}

		public string GetComment()
		{
			return this.comment_;
		}

		public void AddWhere( Where where )
		{
			this.where_.AddCondition( where );
		}

		public bool IsEmpty
		{
			get
			{
				// Only WHERE conditions and joins count here; result columns alone leave a query
				// empty.
				return this.where_.Count == 0 && this.joins_.Count == 0;
			}
		}


		public void AddWhereString( string whereString )
		{
			this.where_.AddCondition( new WhereCondition( whereString ) );
		}

		public void AddOrderByClause( OrderByClause clause )
		{
			orderby_.Add( clause );
		}

		private void Append( StringBuilder sb, string text )
		{
			if ( text.StartsWith( "FROM" ) || 
				text.StartsWith( "WHERE" ) || 
				text.StartsWith( "GROUP BY" ) || text.StartsWith( "ORDER BY" ) )
				sb.Append("\n\n");

			if ( text.IndexOf( "JOIN" ) != -1 || text.IndexOf( "INNER" ) != -1 )
				sb.Append( "\n" );
			
			// No space is added after a newline, space, bracket or comma, so text follows "("
			// directly and FROM entries separated by commas render as a ,b.
			if (sb.Length > 0 && "\n (),".IndexOf(sb[sb.Length-1]) == -1)
				sb.Append(" ");
			
			sb.Append( text );
		}

		public virtual string ToString( bool countSQL )
		{
			StringBuilder result = new StringBuilder();

			Append( result, "SELECT" );
			// A count over a DISTINCT query becomes SELECT COUNT(*) AS Count FROM ( SELECT
			// DISTINCT cols ... ) AS DistinctRows, and the bracket is closed near the end of this
			// method. A plain count uses COUNT(*) AS Count directly and skips the column list.
			if ( countSQL == true && this.Distinct ) Append( result, "COUNT(*) AS Count FROM ( SELECT" );
			if ( this.Distinct ) Append( result, "DISTINCT" );
			
			if ( countSQL == true && this.Distinct == false )
			{
				Append( result, "COUNT(*) AS Count" );
			}
			else
			{
					
				if ( this.top_ != -1 )
				{
					Append( result, "TOP " + this.top_ );
				}
						
				if ( this.expressions_.Count == 0 )  throw new Exception( "You cannot have a SQL query with no expressions in the results" );

				// When every join involves one and the same table, each column is rebuilt without
				// its table, so the list shows bare names and no AS alias. With no joins, or
				// several join tables, columns print qualified.
				int count = this.GetTablesUsedInJoins.Length;
				
				ArrayList expressionsWithAppropriateSelect;

				if ( count == 1 )
				{
					expressionsWithAppropriateSelect = new ArrayList();
					foreach( Column c in this.expressions_ )
					{
						expressionsWithAppropriateSelect.Add( new Column( c.GetColName() ) );
					}
				}
				else
				{
					expressionsWithAppropriateSelect = this.expressions_;
				}
				Append( result, StringUtils.CreateCommaSeparatedList( expressionsWithAppropriateSelect ) );
			}

			Append( result, "FROM" );

			// Tracks which tables the FROM text already names through joins, so later joins and
			// result tables do not repeat them.
			ArrayList tablesUsedInJoins = new ArrayList(); // these tables should not be in the "from" clause
						
			Where joinsToMoveToWhere = new Where( Where.AND );
			
			bool isFirst = true;

			ArrayList tables_in_from_clause = new ArrayList(); // eg tables in the FROM

			if ( additionalFromTables_.Count != 0 )
			{
				foreach( Table t in additionalFromTables_ )
				{
					tables_in_from_clause.Add( t.GetAs() );
				}
			}
						
			if ( joins_.Count == 0 )
			{
				Table[] a = this.ResultTables;
				
				// Without joins, the FROM clause comes from the result columns' tables, and there
				// must be exactly one such table unless extra FROM tables were added.
				if ( a.Length != 1 && additionalFromTables_.Count == 0 )
				{
					throw new Exception( "Cannot automatically determine FROM clause with no joins and columns from " + this.ResultTables.Length + " different result tables! [" + 
						StringUtils.CreateCommaSeparatedList( a ) + "]" );
				}
			}

			foreach( Join j in joins_ )
			{
				bool table1Used = tablesUsedInJoins.Contains( j.Table1 );
				bool table2Used = tablesUsedInJoins.Contains( j.Table2 );
				if ( j.Table1 == null )
				{
					throw new Exception( "First column specified for a join cannot be null" );
				}
				if ( ( j.Column2 is SQLParameterReference == false ) && j.Table2 == null ) 
				{
					throw new Exception( "Table cannot be null for a column involved in a join unless it is of type SQLParameterReference" );
				}

				// A parameter cannot be joined on, so the first table is listed on its own (after
				// a comma if it is not first) and the join condition moves to WHERE.
				if ( j.Column2 is SQLParameterReference )
				{
					if ( table1Used == false )
					{
						if ( isFirst == false ) Append( result, "," );
						Append( result, j.Column1.GetTable().GetAs() );
					}
					joinsToMoveToWhere.AddCondition( j.JoinCondition );
				}
				else
				{

					// Both tables already appear, so another JOIN would name one of them twice;
					// the condition is applied in WHERE instead.
					if ( table1Used == true && table2Used != false )
					{
						// ignore the join - put it in the where
						joinsToMoveToWhere.AddCondition( j.JoinCondition );
					}
					else
					{
						// When neither table has appeared yet, this join starts a new, separate
						// FROM item and needs a comma before it. The three flags tell
						// Join.GetSqlString which sides still need naming.
						if ( table1Used == false && table2Used == false && !isFirst )
						{
							Append( result, "," );
						}			
						Append( result, j.GetSqlString( table1Used, table2Used, isFirst ) );
					}
				}
				
				if ( j.Table1 != null && tablesUsedInJoins.Contains( j.Table1 ) == false ) tablesUsedInJoins.Add( j.Table1 );
				if ( j.Table2 != null && tablesUsedInJoins.Contains( j.Table2 ) == false ) tablesUsedInJoins.Add( j.Table2 );

				isFirst = false;
			}
						
			
			// add remaining tables (eg, ones that are not part of any join condition
			// but do have columns set for results
			foreach( Table table in this.ResultTables )
			{
				if ( table == null ) throw new Exception( "Hmm. Result table is null" );

				// Tables that only supply result columns, and were not named by any join, are
				// listed after the joins.
				if ( tablesUsedInJoins.Contains( table ) == false ) tables_in_from_clause.Add( table.GetAs() );
			}

			if (( isFirst == false ) && ( tables_in_from_clause.Count > 0) )
				Append( result, "," );

			if ( tables_in_from_clause.Count > 0 ) {
				isFirst = false;
				Append( result, StringUtils.CreateCommaSeparatedList( tables_in_from_clause ) ); 
			}

			// add where
			
			if ( joinsToMoveToWhere.Count > 0 ) 
			{
				// Moved join conditions are nested as one AND group inside the query's Where.
				this.where_.AddCondition( joinsToMoveToWhere );
			}

			if ( this.where_.Count > 0 )
			{
				Append( result, this.where_.ToString() );
			}

			// ORDER BY is left out of count SQL, since the order does not change a count.
			if ( this.orderby_.Count > 0 && countSQL == false )
			{
				Append( result, "ORDER BY " + StringUtils.CreateCommaSeparatedList( this.orderby_ ) );
			}

			if ( countSQL == true && this.Distinct ) Append( result, ") AS DistinctRows" );

			return result.ToString();
		}

		public Table[] GetTablesUsedInJoins
		{
			get
			{
				ArrayList tables = new ArrayList();

				foreach( Join join in this.joins_ )
				{
					Column left  = join.Column1;
					Column right = join.Column2;
			
					Table leftTable  = join.Table1;
					Table rightTable = join.Table2;

					// Takes tables from both sides of each join, skipping parameter references and
					// nulls, in first-seen order without duplicates.
					if ( ( left is SQLParameterReference == false ) && ( leftTable != null && tables.Contains( leftTable ) == false ) ) 
						tables.Add( leftTable );
					if ( !(right is SQLParameterReference ) && ( rightTable != null && tables.Contains( rightTable ) == false ) ) 
						tables.Add( rightTable );
				}

				return (Table[])tables.ToArray( typeof( Table ) );
			}
		}

		public string GetCountSQL()
		{
			return this.ToString( true );
		}

		public override string GetSQL()
		{
			return this.ToString( false );
		}
	}
}
