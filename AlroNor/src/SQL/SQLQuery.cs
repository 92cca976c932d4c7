/*
 * Base for the query builders. Subclasses supply GetSQL, and GetSQL(format) either returns that
 * text unchanged or flattens it to a single line. The name passed to the constructor is also what
 * ToString returns.
 */
using System;

using System.Text.RegularExpressions;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for SQLQuery.
	/// </summary>
	public abstract class SQLQuery : ISQLQuery 
	{
		private string name_;
		
		public abstract string GetSQL();

		protected SQLQuery()
		{
			
		}

		protected SQLQuery( string name )
		{
			this.name_ = name;
		}

		public string GetSQL( QueryFormat format )
		{
			if ( format == QueryFormat.MultiLine )
			{
				return GetSQL();
			}
			else if ( format == QueryFormat.SingleLine )
			{
				string sql = GetSQL();
				
				// Carriage returns, newlines and tabs each become a space. The loop below then
				// collapses runs of spaces, because one pass turns three spaces into two; for
				// example, "SELECT\n\n\tx" ends as "SELECT x".
				sql = Regex.Replace( sql, @"\r", " ", RegexOptions.Singleline );
				sql = Regex.Replace( sql, @"\n", " ", RegexOptions.Singleline );
				sql = Regex.Replace( sql, @"\t", " ", RegexOptions.Singleline );

				while( sql.IndexOf( "  " ) != -1 )
				{
					sql = Regex.Replace( sql, "  ", " ", RegexOptions.Singleline );
				}
				
				return sql;
			}
			else
			{
				throw new Exception( "Invalid format" );
			}
		}

		public string getName()
		{
			return this.name_;
		}

		public override string ToString()
		{
			return this.name_;
		}
	}
}
