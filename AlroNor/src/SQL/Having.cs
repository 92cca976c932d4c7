/*
 * A Where that prints HAVING instead of WHERE as its keyword; all condition handling is inherited.
 */
namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for Having.
	/// </summary>
	public class Having : Where
	{
		public Having( int type ) : base( type )
		{
			KEYWORD_NAME = "HAVING";
		}
	}
}
