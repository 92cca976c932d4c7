/*
 * Builds an SQL UPDATE for one table. Each added UpdateParameter becomes a column=@parameter
 * assignment in the SET list, and the text of a required Where follows it. GetSQL calls ToString,
 * which joins the pieces with the same spacing rules as InsertQuery's Append.
 */
using System;
using System.Text;
using System.Collections;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for UpdateQuery.
	/// </summary>
	public class UpdateQuery : SQLQuery
	{	
		private Table table_;
		private ArrayList parameters_;
		private Where where_;

		protected UpdateQuery() {}

		public UpdateQuery(string name, Table table) : base(name)
		{
			this.table_ = table;
			parameters_ = new ArrayList();
		}

		public void Add(UpdateParameter parameter)
		{
			parameters_.Add(parameter);
		}

		public Where Where
		{
			get{ return where_; }
			set { where_ = value; }
		}

		private void Append(StringBuilder sb, string text)
		{
			if(text.StartsWith("FROM") || text.StartsWith("WHERE") || text.StartsWith("GROUP BY") || text.StartsWith("ORDER BY"))
				sb.Append("\n\n");

			if(text.IndexOf("JOIN") != -1 || text.IndexOf("INNER") != -1)
				sb.Append("\n");

			if(sb.Length > 0 && sb[sb.Length-1] != ' ' && sb[sb.Length-1] != '\n')
				sb.Append(" ");

			sb.Append(text);
		}
		public string ToString(QueryFormat format)
		{
			StringBuilder sb = new StringBuilder();

			Append(sb, "UPDATE");
			Append(sb, table_.GetName());

			Append(sb, "SET");
			ArrayList temp = new ArrayList();
			// Example: parameters for Name and Age give "UPDATE People SET Name=@name, Age=@age",
			// with the Where text appended after.
			foreach(UpdateParameter p in parameters_)
				temp.Add(p.Column.GetColName() + "=" + p.ParameterName);

			Append(sb, StringUtils.CreateCommaSeparatedList(temp));

			// The statement is never returned without at least one condition; a missing or empty
			// Where throws.
			if(where_ == null || where_.Count == 0)
				throw new Exception("You MUST specify a WHERE clause for an update, and it must have at least 1 clause!");

			Append(sb, where_.ToString());

			return sb.ToString();
		}

		public string GetCountSQL()
		{
			throw new Exception("Not valid for an update! Well not yet anyway :(");
		}

		public override string GetSQL()
		{
			return ToString(QueryFormat.MultiLine);
		}
	}
}
