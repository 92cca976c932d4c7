/*
 * A column that stands for a SQL parameter. The name is stored with its @ signs trimmed and
 * ToString adds one back, so @id and id both render as @id. Table and GetColName throw, which is
 * why SelectQuery tests for this type before using a join's second table.
 */
using System;

namespace AlroNor.SQL
{
	public class SQLParameterReference : Column
	{
		public SQLParameterReference( string parameterName ) : base( parameterName.Trim( new char[]{ '@' } ) )
		{
		}
		public override string ToString()
		{
			return "@" + base.GetColName();
		}
		public override Table Table
		{
			get
			{
				throw new Exception( "A SQLParameterReference has no Table" );
			}
		}
		public override string GetColName()
		{
			throw new Exception( "A SQLParameterReference has no ColName. Use ToString()" );
		}
	}
}
