/*
 * Holds a column name with an optional owning table and an optional alias, and renders it for a
 * SELECT list. With a table, the text is qualified by the table's alias and may carry AS 'alias'.
 * Without a table, the bare name is returned, which is how expressions such as COUNT(*) pass
 * through unchanged.
 */
using System;

namespace AlroNor.SQL
{
	/// <summary>
	/// Represents a database column a query can return
	/// </summary>
	public class Column
	{
		private Table table_;
		private string columnName_;
		protected string alias_;

		/// <summary>
		/// Instantiate a Column that belongs to a specific table
		/// </summary>
		public Column( Table table, string columnName, string alias ) 
		{
			this.table_ = table;
			this.columnName_ = columnName;
			this.alias_ = alias;

			// The fields are set first, but the constructor still throws for a null table, so no
			// such object is returned.
			if ( table == null ) throw new Exception( "Table cant be null for a column with this constructor" );
		}

		public Column( Table table, string columnName ) 
		{
			this.table_ = table;
			this.columnName_ = columnName;

			if ( table == null ) throw new Exception( "Table cant be null for a column with this constructor" );
		}
		/// <summary>
		/// Instantiate a Column that doesnt belong to a specific table
		/// </summary>
		public Column( string columnName, string alias ) 
		{
			this.columnName_ = columnName;
			this.alias_ = alias;
		}
		
		public Column( string columnName ) 
		{
			this.columnName_ = columnName;
		}

		public Column WithAlias( string alias )
		{
			// Returns a new Column rather than changing this one, and keeps the original's choice
			// of having a table or not.
			if ( this.table_ == null ) return new Column( this.columnName_, alias );
			return new Column( this.table_, this.columnName_, alias );
		}

		public override string ToString()
		{
			if ( table_ == null ) return columnName_;
					
			if ( alias_ == null )
			{
				return this.table_.GetAlias() + "." + this.columnName_;
			}
			else
			{
				// Example: a table aliased t, column Name and alias N give t.Name AS 'N'.
				return this.table_.GetAlias() + "." + this.columnName_ + " AS '" + alias_ + "'";
			}
		}

		public Table GetTable()
		{
			return table_;
		}

		public virtual Table Table
		{
			get
			{
				return table_;
			}
		}
		
		public virtual string GetColName()
		{
			return columnName_;
		}

		public string GetAlias()
		{
			return alias_;
		}
	}
}
