/*
 * Wraps hand-written select text as a SelectQuery, prefixing SELECT when the trimmed text does not
 * start with it in any case, so "id FROM t" becomes "SELECT id FROM t"; text that already starts
 * with SELECT is kept untrimmed.
 */
using System;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for RawSelectQuery.
	/// </summary>
	public class RawSelectQuery : SelectQuery
	{
		private string sql_;
		
		protected RawSelectQuery() {}
		public RawSelectQuery(string sql) : base("INNERSELECT")
		{
			sql_ = sql;
			if(!sql_.Trim().ToUpper().StartsWith("SELECT"))
				sql_ = "SELECT " + sql_.Trim();
		}

		public override string GetSQL()
		{
			return sql_;
		}
	}
}
