/*
 * Pairs a column with a parameter name. The name is stored without '@' at either end, and
 * ParameterName adds exactly one back, so "@id", "id" and "@@id" all give "@id".
 */
using System;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for UpdateParameter.
	/// </summary>
	public class UpdateParameter
	{
		protected Column column_;
		protected string parameterName_;

		public UpdateParameter(Column column, string parameterName)
		{
			column_ = column;
			parameterName_ = parameterName.Trim('@');
		}

		public Column Column
		{
			get { return column_; }
		}

		public string ParameterName
		{
			get { return "@" + parameterName_; }
		}
	}
}
