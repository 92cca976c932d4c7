/*
 * Produces a DELETE FROM statement for one table and refuses to produce one without WHERE
 * conditions. The text is assembled through Append, which spaces the tokens and puts line breaks
 * before clause keywords. GetSQL returns the multi-line form.
 */
using System;
using System.Text;


namespace AlroNor.SQL
{
	public class DeleteQuery : SQLQuery
	{		
		private Table table_;
		private Where where_;
		
		protected DeleteQuery() : base()
		{
		}
		
		public DeleteQuery( string name, Table table, Where where ): base( name )
		{
			this.table_ = table;
			this.where_ = where;
		}
		
		public DeleteQuery( string name, Table table ): base( name )
		{
			this.table_ = table;
		}
		
		public Where Where
		{
			get
			{
				return this.where_;
			}
			set
			{
				this.where_ = value;
			}
		}

		private void Append( StringBuilder sb, string text )
		{
			// Each clause keyword starts a new block, one clause per block. "DELETE FROM" does not
			// start with FROM, so it stays on the first line.
			if ( text.StartsWith( "FROM" ) || 
				text.StartsWith( "WHERE" ) || 
				text.StartsWith( "GROUP BY" ) || text.StartsWith( "ORDER BY" ) )
				sb.Append("\n\n");

			if ( text.IndexOf( "JOIN" ) != -1 || text.IndexOf( "INNER" ) != -1 )
				sb.Append( "\n" );
			
			// A space is added only when the buffer does not already end in a space or newline, so
			// tokens never run together.
			if (sb.Length > 0 && sb[sb.Length-1] != ' ' && sb[sb.Length-1] != '\n')
				sb.Append(" ");
			
			sb.Append( text );
		}
		
		public string ToString( QueryFormat format )
		{
			StringBuilder sb = new StringBuilder();
			this.Append( sb, "DELETE FROM" );
			this.Append( sb, this.table_.GetName() );
			// A missing Where, or one whose Count is zero because every condition is blank,
			// throws. This method therefore never emits a delete with no WHERE clause.
			if ( this.where_ == null || this.where_.Count == 0 )
			{
				throw new Exception( "You MUST specify a WHERE clause for a DELETE, and it must have at least 1 clause!" );
			}
			this.Append( sb, this.where_.ToString() );
			return sb.ToString();
			
		}

		public string GetCountSQL()
		{
			throw new Exception( "Not valid for a delete! Well not yet anyway :(" );
		}

		public override string GetSQL()
		{
			return this.ToString( QueryFormat.MultiLine );
		}
	}
}
