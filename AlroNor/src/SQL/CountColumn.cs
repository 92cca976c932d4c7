/*
 * A Column with no table whose name is the literal COUNT(*), with alias count unless another alias
 * is given.
 */
namespace AlroNor.SQL
{
	/// <summary>
	/// A convience class for a COUNT(*)
	/// </summary>
	public class CountColumn : Column
	{
		public CountColumn() : base( "COUNT(*)", "count" )
		{
		}

		public CountColumn( string alias ) : base( "COUNT(*)", alias )
		{

		}
	}
}
