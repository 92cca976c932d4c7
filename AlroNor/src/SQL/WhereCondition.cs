/*
 * Represents one condition of a WHERE clause and renders it as SQL text. A condition takes one of
 * several forms: precompiled text, an EXISTS over a query, a two-value form such as Between, or a
 * one-value comparison, LIKE or CONTAINS. Each constructor checks that its arguments fit the
 * chosen comparitor. ToString switches on the comparitor, quoting string values and doubling
 * embedded single quotes. It wraps the result in parentheses when it holds OR-joined parts.
 */
using System;
using System.Text;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for WhereCondition.
	/// </summary>
	public class WhereCondition
	{
		/// <summary>
		/// The left-hand expression text, or the whole condition for precompiled text; null for
		/// EXISTS.
		/// </summary>
		private object searchCondition_; 
		private object a_, b_;
		private WhereComparitor type_;
		private SQLQuery existsQuery_;

		public WhereCondition(string whereString)
		{	
			type_ = WhereComparitor.PrecompiledCondition;
			searchCondition_ = whereString;
		}

		/// <summary>
		/// Two-value form: IN, Like, EXISTS and the four ordering comparitors are rejected, and
		/// both values must be non-null.
		/// </summary>
		public WhereCondition(object searchCondition, WhereComparitor type, object a, object b)
		{
			type_ = type;
			searchCondition_ = searchCondition;

			a_ = a;
			b_ = b;

			if(type_ == WhereComparitor.IN || type_ == WhereComparitor.Like || type_ == WhereComparitor.GreaterThan || type_ == WhereComparitor.GreaterThanOrEqualTo || type_ == WhereComparitor.LessThan || type_ == WhereComparitor.LessThanOrEqualTo || type_ == WhereComparitor.Exists)
				throw new ArgumentException("Cannot specify two objects for this type");

			if(a == null || b == null)
				throw new ArgumentNullException("Parameter a or b is null");
		}

		public WhereCondition(SQLQuery query, WhereComparitor type)
		{
			if(type != WhereComparitor.Exists)
				throw new ArgumentException("Invalid type of " + type + " for SQL Query");

			existsQuery_ = query;
			type_ = type;
		}
		/// <summary>
		/// One-value form: pass DBNull.Value to get IS NULL or IS NOT NULL with Equals or
		/// NotEquals; arrays are refused for Equals but expand into OR-joined tests for Like.
		/// </summary>
		public WhereCondition(object searchCondition, WhereComparitor type, object a)
		{
			if(a == null)
				throw new ArgumentNullException("Parameter 'a' is null. Use DBNull.Value for ISNULL");

			type_ = type;
			searchCondition_ = searchCondition;
			a_ = a;

			if(type_ == WhereComparitor.Equals && a.GetType().IsArray)
				throw new ArgumentException("Cannot specify an array of objects with WhereComparitor.Equals - use WhereComparitor.IN");
		}

		public override string ToString()
		{
			bool parenRequired = false;
			StringBuilder sb = new StringBuilder();

			switch(type_)
			{
				case WhereComparitor.None:
					throw new Exception("Invalid wherecomparitor. Never set");
				case WhereComparitor.PrecompiledCondition:
					sb.Append(searchCondition_);
					break;
				case WhereComparitor.Exists:
					sb.Append("EXISTS (" + existsQuery_.GetSQL(QueryFormat.SingleLine) + ")");
					break;
				case WhereComparitor.Between:
					// Example: Age with 18 and 65 gives "Age Between 18 AND 65".
					sb.Append(searchCondition_ + " Between " + AddSingleQuotesToExpressionIfNecessary(a_) + " AND " + AddSingleQuotesToExpressionIfNecessary(b_) + "");
					break;
				case WhereComparitor.GreaterThanOrEqualTo:
					sb.Append(searchCondition_ + " >= " + AddSingleQuotesToExpressionIfNecessary(a_) + "");
					break;
				case WhereComparitor.GreaterThan:
					sb.Append(searchCondition_ + " > "  + AddSingleQuotesToExpressionIfNecessary(a_) + "");
					break;
				case WhereComparitor.LessThanOrEqualTo:
					sb.Append(searchCondition_ + " <= "  + AddSingleQuotesToExpressionIfNecessary(a_) + "");
					break;
				case WhereComparitor.LessThan:
					sb.Append(searchCondition_ + " < "  + AddSingleQuotesToExpressionIfNecessary(a_) + "");
					break;
				case WhereComparitor.Equals:
					// A Column is written unquoted, a SelectQuery as a parenthesized subquery, and
					// anything else through the quoting rule, so Name with "O'Brien" gives Name =
					// 'O''Brien'.
					if(a_ == DBNull.Value)
						sb.Append(searchCondition_ + " IS NULL");
				
					else if(a_ is Column)
						sb.Append(searchCondition_ + " = " + a_);

					else if(a_ is SelectQuery)
						sb.Append(searchCondition_ + " = (" + ((SelectQuery) a_).GetSQL() + ")");
					else
						sb.Append(searchCondition_ + " = "  + AddSingleQuotesToExpressionIfNecessary(a_) + "");
					break;
				case WhereComparitor.NotEquals:
					if(a_ == DBNull.Value)
						sb.Append(searchCondition_ + " IS NOT NULL");
				
					else if(a_ is Column)
						sb.Append(searchCondition_ + " != " + a_);
				
					else if(a_ is SelectQuery)
						sb.Append(searchCondition_ + " != (" + ((SelectQuery) a_).GetSQL() + ")");
					else
						sb.Append(searchCondition_ + " != "  + AddSingleQuotesToExpressionIfNecessary(a_) + "");
					break;
				case WhereComparitor.Like:
					if(a_ is BooleanList)
					{
						parenRequired = true;
						sb.Append(((BooleanList) a_).ToString(BooleanListDestination.SQLLike, searchCondition_));

					}
					else if(!a_.GetType().IsArray)
					{
						// Only the outer percent signs survive, collapsed to one on each side:
						// "%%ab'c%" gives LIKE '%ab''c%'.
						bool leftPercent = a_.ToString().StartsWith("%");
						bool rightPercent = a_.ToString().EndsWith("%");
						string a = a_.ToString().Trim('%').Replace("'", "''");

						sb.Append(searchCondition_  + " LIKE '" + (leftPercent ? "%" : "") + a + (rightPercent ? "%" : "") + "'");
					}
					else
					{
						// Each element becomes its own LIKE test with no percent handling, joined
						// by OR; "a" and "b" give (x LIKE 'a' OR x LIKE 'b'), while a single
						// element gets no parentheses.
						Array a = (Array) a_;
						if(a.Length == 0)
							throw new Exception("A WhereCondition for LIKEcannot be given an empty array");

						int i = 0;
						foreach(object o in a)
						{
							sb.Append(searchCondition_  + " LIKE '" + Convert.ToString(o).Replace("'", "''") + "'");
							if(++i < a.Length)
								sb.Append(" OR ");
						}

						if(a.Length > 1)
							parenRequired = true;
					}
				break;
					
				case WhereComparitor.Contains:
					if(a_ is BooleanList)
						sb.Append(((BooleanList) a_).ToString(BooleanListDestination.SQLContains, searchCondition_));
					else
						sb.Append("CONTAINS (" + searchCondition_ + ", '\"" + a_.ToString().Replace("'", "''") + "\"')");
					break;
				case WhereComparitor.IN:
					throw new Exception("Not yet tested in access");
					
				default:
					throw new Exception("Unknown value for type");
			}

			// Set for BooleanList LIKE output and for LIKE arrays of more than one element, so the
			// OR-joined tests stay grouped when combined with other conditions.
			if(parenRequired)
			{
				sb.Insert(0, "(");
				sb.Append(")");
			}

			return sb.ToString();	
		}

		/// <summary>
		/// Only values whose exact type is string are quoted, with single quotes doubled; all other
		/// types are written through ToString unquoted, so 5 gives 5.
		/// </summary>
		private string AddSingleQuotesToExpressionIfNecessary(object o)
		{
			bool needQuotes = false;

			if(o.GetType() == typeof(string))
				needQuotes = true;

			if(needQuotes)
				return "'" + o.ToString().Replace("'", "''") + "'";

			return o.ToString();
		}
	}
}
