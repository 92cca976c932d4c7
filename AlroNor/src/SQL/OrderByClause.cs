/*
 * Holds one ORDER BY item and renders it as the field text followed by ASC, DESC or nothing when
 * the direction is None.
 */
namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for OrderByClause.
	/// </summary>
	public class OrderByClause
	{
		public string OrderByField;
		public OrderBy Direction;
		
		public OrderByClause(string col, OrderBy ascOrDesc)
		{
			OrderByField = col;
			Direction = ascOrDesc;
		}

		public OrderByClause(string col)
		{
			OrderByField = col;
			Direction = OrderBy.None;
		}

		public override string ToString()
		{
			// Any direction other than None or Ascending renders as DESC.
			return OrderByField.ToString() + (Direction == OrderBy.None ? "" : (Direction == OrderBy.Ascending ? " ASC" : " DESC"));
		}
	}
}
