/*
 * Renders a call to a table-valued function as SELECT * FROM name(args), taking one to four
 * arguments. It inherits from SelectQuery but overrides GetSQL, so that text comes only from the
 * function name and the arguments.
 */
namespace AlroNor.SQL
{
	public class FunctionCall : SelectQuery
	{
		private string functionName;
		private object[] parameters;

		public FunctionCall( string functionName, object p1 ) : base()
		{
			this.functionName = functionName;
			parameters = new object[]{ p1 };
			CheckParams();
		}

		public FunctionCall( string functionName, object p1, object p2 )
		{
			this.functionName = functionName;
			parameters = new object[]{ p1, p2 };
			CheckParams();
		}

		public FunctionCall( string functionName, object p1, object p2, object p3 )
		{
			this.functionName = functionName;
			parameters = new object[]{ p1, p2, p3 };
			CheckParams();
		}

		public FunctionCall( string functionName, object p1, object p2, object p3, object p4 )
		{
			this.functionName = functionName;
			parameters = new object[]{ p1, p2, p3, p4 };
			CheckParams();
			
		}

		private void CheckParams()
		{
			for (int i=0;i<parameters.Length; i++)
			{ 
				object o = parameters[ i ];

				// Strings and ints become quoted SQL literals with embedded quotes doubled: O'Neil
				// becomes 'O''Neil' and 5 becomes '5'. Other objects, such as columns, are left to
				// render through their own ToString.
				if ( o is string || o is int )
				{
					parameters[i] = "'" + o.ToString().Replace( "'", "''" ) + "'";
				}
			}
		}

		public override string GetSQL()
		{
			return "SELECT * FROM " + this.functionName + "(" + StringUtils.CreateCommaSeparatedList( this.parameters ) + ")";
		}
	}
}
