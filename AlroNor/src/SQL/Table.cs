/*
 * Represents a table in a query: either a named table with an optional alias, or a SelectQuery
 * used as a derived table under an alias. The constructor fixes the kind in type_, and GetName,
 * HasAS and GetAs all switch on it. GetName gives the table name, or the alias for a derived
 * table. GetAs gives the text to place in a FROM clause. Equality compares GetName without regard
 * to case.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for Table.
	/// </summary>
	public class Table 
	{
		private const int NORMAL_TABLE = 1;
		private const int INNER_SELECT = 2;

		private SelectQuery innerSelect_ = null;
		private string tableName_ = null;
		private string alias_ = null;
		/// <summary>
		/// Every constructor sets this to NORMAL_TABLE or INNER_SELECT; any other value reaches the
		/// throwing default branches.
		/// </summary>
		private int type_ = 0;

		public Table(SelectQuery query, string alias)
		{
			innerSelect_ = query;
			alias_ = alias;

			type_ = INNER_SELECT;
		}

		public Table(string tableName, string alias)
		{
			tableName_ = tableName;
			alias_ = alias;

			type_ = NORMAL_TABLE;
		}

		/// <summary>
		/// The alias defaults to the name itself, so GetAs writes the bare name.
		/// </summary>
		public Table(string tableName)
		{
			tableName_ = tableName;
			alias_ = tableName;

			type_ = NORMAL_TABLE;
		}

		public string GetName()
		{
			switch(type_)
			{
				case NORMAL_TABLE:				
					return tableName_;
				case INNER_SELECT:
					return alias_;
				default:
					throw new Exception("Bad type");
			}
		}

		public string GetAlias()
		{
			return alias_;
		}

		public bool HasAS
		{
			get
			{
				switch(type_)
				{
					case NORMAL_TABLE:				
						// The comparison is exact, so an alias differing from the name only in
						// case counts as different; a derived table throws.
						return (alias_ == null) || (tableName_ == alias_);

					case INNER_SELECT:
						throw new Exception("Unsupported");
					default:
						throw new Exception("Invalid type of " + type_);
				}
			}
		}

		public string GetAs()
		{
			int format = type_;
			switch(format)
			{
				case NORMAL_TABLE:
					if(tableName_ == alias_)
						return tableName_;

					return tableName_ + " AS " + alias_;
				
				// Example: with no comment, a query whose SQL is "SELECT a\nFROM t" under alias x
				// gives "(\n\tSELECT a\n\tFROM t\n\n) AS x".
				case INNER_SELECT:
					StringBuilder sb = new StringBuilder();
					sb.Append("(");
					if(innerSelect_.GetComment() != null)
						sb.Append(" /* " + innerSelect_.GetComment() + " */\n");

					sb.Append('\n');
					string[] lines = Regex.Split(innerSelect_.GetSQL(), "\n");
					foreach(string s in lines)
						sb.Append("\t" + s + "\n");
					
					sb.Append("\n) AS " + alias_);
					return sb.ToString();
					
				default:
					throw new Exception("Bad type");
			}		
		}

		public override string ToString()
		{
			return alias_;
		}

		public override bool Equals(object o)
		{
			// Compares GetName case-insensitively, so "Orders" equals "orders"; for derived tables
			// this compares aliases.
			return ((Table) o).GetName().ToLower() == this.GetName().ToLower();
		}

		public override int GetHashCode()
		{
			return tableName_.GetHashCode();
		}
	}
}
