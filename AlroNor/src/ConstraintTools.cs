/*
 * Strips foreign key constraints from a DataTable while leaving other constraint kinds in place.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;

namespace AlroNor
{
	/// <summary>
	/// Summary description for ConstraintTools.
	/// </summary>
	public abstract class ConstraintTools
	{
	
		#region Methods


		private static void RemoveFKConstraints(DataTable tbl)
		{
			// Matches are gathered first because removing from Constraints while enumerating it
			// would invalidate the enumeration.
			ArrayList constraints = new ArrayList();

			foreach(Constraint cnst in tbl.Constraints)
				if(cnst is ForeignKeyConstraint)
					constraints.Add(cnst);

			foreach(Constraint cnst in constraints)
				tbl.Constraints.Remove(cnst);
		}

	
		#endregion //Methods
	}
}
