using System.Collections;

/// <summary>
/// Summary description for ReferenceFormatsHashTables.
/// </summary>
internal class ReferenceFormatsHashTables
{
	// ----------------------------------------------------------------------------
	// Member variables
	// ----------------------------------------------------------------------------
	internal static Hashtable Table;
}
