/*
 * A column whose value is a subquery: it renders as the query's single-line SQL in parentheses,
 * then "as" and the alias, which must not be null.
 */
using System;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for SQLQueryColumn.
	/// </summary>
	public class SQLQueryColumn : Column
	{
		protected SQLQuery query_;
		public SQLQueryColumn(SQLQuery query, string alias) : base(null) 
		{
			alias_ = alias;
			query_ = query;

			if(alias == null)
				throw new Exception("Alias cannot be null for a sql query");
		}

		public override string ToString()
		{
			return "(" + query_.GetSQL(QueryFormat.SingleLine) + ") as " + alias_;
		}
	}
}
