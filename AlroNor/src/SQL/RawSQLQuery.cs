namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for RawSQLQuery.
	/// </summary>
	public class RawSQLQuery : SQLQuery
	{
		private string query_;

		/// <summary>
		/// The text is passed through unchanged, with no name given.
		/// </summary>
		public RawSQLQuery(string query)
		{
			query_ = query;
		}

		public override string GetSQL()
		{
			return query_;
		}
	}
}
