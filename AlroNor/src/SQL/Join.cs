/*
 * Describes one join between two tables and renders it as a FROM-clause fragment. A join is built
 * in one of two ways: from two columns and a comparison operator, with its tables taken from the
 * columns, or from two tables and an explicit Where. The static factories choose inner or left
 * outer, and their short column overloads default the operator to "=". GetSqlString needs the
 * caller to say which tables are already in the clause. It then writes both tables, or only the
 * missing one, followed by JoinCondition rendered without its WHERE keyword.
 */
using System;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for Join.
	/// </summary>
	public class Join
	{
		private JoinType joinType_;
		private Column column1_;
		private Column column2_;

		/// <summary>
		/// Taken from the columns in the column form; in the table form either may be null, and
		/// GetSqlString then treats that side as already joined.
		/// </summary>
		private Table table1_;
		private Table table2_;

		private string operatr_;

		private Where where_;

		private Join(JoinType joinType, Column col1, Column col2, string operatr)
		{
			joinType_ = joinType;

			column1_ = col1;
			column2_ = col2;

			table1_ = col1.GetTable();
			table2_ = col2.GetTable();

			operatr_ = operatr;
		}

		private Join(JoinType joinType, Table t, Table t2, Where where)
		{
			joinType_ = joinType;

			table1_ = t;
			table2_ = t2;

			where_ = where;
		}

		public static Join CreateInnerJoin(Column col1, Column col2)
		{
			return new Join(JoinType.Inner, col1, col2, "=");
		}

		public static Join CreateInnerJoin(Table t, Table t2, Where where)
		{
			return new Join(JoinType.Inner, t, t2, where);
		}

		public static Join CreateInnerJoin(Column col1, Column col2, string operatr)
		{
			return new Join(JoinType.Inner, col1, col2, operatr);
		}

		public static Join CreateLeftOuterJoin(Column col1, Column col2)
		{
			return new Join(JoinType.LeftOuter, col1, col2, "=");
		}

		public static Join CreateLeftOuterJoin(Table t, Table t2, Where where)
		{
			return new Join(JoinType.LeftOuter, t, t2, where);
		}

		public static Join CreateLeftOuterJoin(Column col1, Column col2, string operatr)
		{
			return new Join(JoinType.LeftOuter, col1, col2, operatr);
		}

		/// <summary>
		/// Example: with neither side joined this gives "Orders AS o INNER JOIN Customers AS c ON
		/// ..."; with only the first joined it gives " INNER JOIN Customers AS c ON ..."; with
		/// firstJoin also true the keyword is dropped and the text starts with a space.
		/// </summary>
		public string GetSqlString(bool table1AlreadyJoined, bool table2AlreadyJoined, bool firstJoin)
		{

			if(table1_ == null) table1AlreadyJoined = true;
			if(table2_ == null) table2AlreadyJoined = true;
			// Both tables already present means this join adds no table, so it cannot be written
			// as a join.
			if(table1AlreadyJoined && table2AlreadyJoined)
			{
				throw new Exception("Cannot return a string for this join because neither table will be included in the results. This is a WHERE clause!");

			}
			else if(!table1AlreadyJoined && !table2AlreadyJoined)
			{
				string result = table1_.GetAs() + " " +
					this.JoinText + " " + table2_.GetAs() + " ON " +
					this.JoinCondition.ToStringWithoutWHEREKeyword();

				return result;
			}
			else
			{
				// Exactly one side is missing here, and only that table is written out.
				Table t;
				if(table1AlreadyJoined)
					t = table2_;
				else
					t = table1_;

				return
					(firstJoin ? "" : this.JoinText) + " " + t.GetAs() +  " ON " +
					this.JoinCondition.ToStringWithoutWHEREKeyword();
			}
		}

		/// <summary>
		/// Returns the explicit Where when one was given; otherwise builds a new one-condition AND
		/// Where on every call, putting the operator between the two columns' text, e.g. Column1 =
		/// Column2 for the default operator.
		/// </summary>
		public Where JoinCondition
		{
			get
			{
				if(where_ != null)
					return where_;

				// With no explicit condition, the two columns are compared with the operator given.
				Where where = new Where(Where.AND);
				where.AddCondition(new WhereCondition(this.Column1 + " " + operatr_ + " " + this.Column2));
				return where;
			}
		}

		/// <summary>
		/// Maps the join type to its SQL keyword; any other value throws.
		/// </summary>
		private string JoinText
		{
			get
			{
				switch(joinType_)
				{
					case JoinType.Inner:
						return "INNER JOIN";
					case JoinType.LeftOuter:
						return "LEFT OUTER JOIN";
					case JoinType.RightOuter:
						return "RIGHT OUTER JOIN";
					default:
						throw new Exception("Unrecognized join type");
				}
			}
		}
		public Table Table1
		{
			get { return table1_; }
		}

		public Table Table2
		{
			get { return table2_; }
		}

		public Column Column1
		{
			get { return column1_; }
		}

		public Column Column2
		{
			get { return column2_; }
		}

		/// <summary>
		/// Only the explicit condition, so null for column-based joins, unlike JoinCondition.
		/// </summary>
		public Where Where
		{
			get { return where_; }
		}
	}
}
