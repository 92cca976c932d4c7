/*
 * Collects queries and joins their SQL into one script, putting a semicolon and a blank line after
 * each. The single-line form turns carriage returns, newlines and tabs into spaces, then keeps
 * replacing until no double space is left.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for SQLQueryBatch.
	/// </summary>
	public class SQLQueryBatch : CollectionBase, ISQLQuery
	{
		protected string name_;

		public SQLQueryBatch() 
		{
		}

		public SQLQueryBatch(string name)
		{
			name_ = name;
		}

		public string GetSQL(QueryFormat format)
		{
			if(format == QueryFormat.MultiLine)
				return GetSQL();

			else if(format == QueryFormat.SingleLine)
			{
				string sql = GetSQL();
				sql = Regex.Replace(sql, "\\r", " ", RegexOptions.Singleline);
				sql = Regex.Replace(sql, "\\n", " ", RegexOptions.Singleline);
				sql = Regex.Replace(sql, "\\t", " ", RegexOptions.Singleline);
				// Example: "a;\n\nb" becomes "a;  b" and then "a; b"; one pass only halves a run
				// of spaces, hence the loop.
				while(sql.IndexOf("  ") != -1)
					sql = Regex.Replace(sql, "  ", " ", RegexOptions.Singleline);

				return sql;
			}
			else
				throw new Exception("Invalid format");
		}

		public string GetSQL()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(ISQLQuery query in List)
			{
				sb.Append(query.GetSQL());
				sb.Append(";\n\n");
			}

			return sb.ToString();
		}

		public void Add(ISQLQuery sq)
		{
			List.Add(sq);
		}

		public string getName()
		{
			return name_;
		}		
	}
}
