namespace AlroNor.SQL
{
	/// <summary>
	/// This interface gives us the accessor method to get the SQL string from SQL objects.
	/// </summary>
	public interface ISQLQuery
	{
		/// <summary>
		/// The parameterless overload sits beside the formatted one; implementers choose its
		/// default format.
		/// </summary>
		string GetSQL(QueryFormat format);
		string GetSQL();
		string getName();
	}
}
