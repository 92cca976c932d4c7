/*
 * Builds the text of an SQL INSERT for one table in one of two forms. The first takes
 * column/parameter pairs and writes them as a column list plus a VALUES list of placeholders. The
 * second writes a column list followed by the SQL of a SelectQuery. The two forms exclude each
 * other: the select constructor leaves the parameter list null, and Add refuses parameters once a
 * select is set. GetSQL calls ToString, which joins every piece through Append, so spacing and
 * line breaks depend on the text of each piece.
 */
using System;
using System.Text;
using System.Collections;


namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for InsertQuery.
	/// </summary>
	public class InsertQuery : SQLQuery
	{	
		private Table table_;
		/// <summary>
		/// Null when built with the select constructor, which is what sends ToString into the
		/// select branch.
		/// </summary>
		private ArrayList parameters_;
		private Where where_;

		// For a special insert select
		private Column[] insertColumns_;
		private SelectQuery select_;

		protected InsertQuery() {}

		public InsertQuery(string name, Table table) : base (name)
		{
			this.table_ = table;
			parameters_ = new ArrayList();
		}

		public InsertQuery(string name, Table table, SelectQuery selectQuery, Column[] insertColumns) : base (name)
		{
			this.table_ = table;
			insertColumns_ = insertColumns;
			select_ = selectQuery;
		}

		public void Add(UpdateParameter parameter)
		{
			if(select_ != null)
				throw new Exception("Cannot add parameters if you have already added a select query");

			parameters_.Add(parameter);
		}

		public Where Where
		{
			get{ return where_; }
			set { where_ = value; }
		}
		/// <summary>
		/// Puts a blank line before FROM, WHERE, GROUP BY or ORDER BY, a newline before any text
		/// containing JOIN or INNER (a table name included), and one space unless the builder is
		/// empty or already ends in a space or newline; appending "Orders" after "INSERT" gives
		/// "INSERT Orders".
		/// </summary>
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

			Append(sb, "INSERT");

			Append(sb, table_.GetName());
			// Example: parameters for columns Id and Name named id and name give "INSERT Orders
			// (Id, Name) VALUES (@id, @name)", with placeholders in the same order as the columns.
			if(parameters_ != null && parameters_.Count > 0)
			{
				ArrayList cols = new ArrayList();
				foreach(UpdateParameter p in parameters_)
					cols.Add(p.Column.GetColName());

				Append(sb, "(" + StringUtils.CreateCommaSeparatedList(cols) + ")");
				Append(sb, "VALUES");

				ArrayList exps = new ArrayList();
				foreach(UpdateParameter p in parameters_)
					exps.Add(p.ParameterName);

				Append(sb, "(" + StringUtils.CreateCommaSeparatedList(exps) + ")");
			}
			else if(select_ != null)
			{
				ArrayList cols =   new ArrayList();
				foreach(Column col in insertColumns_)
					cols.Add(col.GetColName());

				// The trailing newline makes Append add no space before the select text.
				Append(sb, "(" + StringUtils.CreateCommaSeparatedList(cols) + ")\n");

				Append(sb, select_.GetSQL());
			}
			else
			{
				// Reached when there is no select and the parameter list is null or empty.
				throw new Exception("Must specify paramaters or a select query for an insert");
			}

			return sb.ToString();
		}

		public string GetCountSQL()
		{
			throw new Exception("Not valid for an insert! Well not yet anyway :(");
		}

		public override string GetSQL()
		{
			return ToString(QueryFormat.MultiLine);
		}
	}
}
