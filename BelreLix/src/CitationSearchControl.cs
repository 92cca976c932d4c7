/*
 * Declares a citation-search completion event handler type and a parameterless int-returning
 * delegate.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace BelreLix
{
	public delegate void CitationSearchCompleteHandler(object sender, CitationSearchCompleteArgs args);

	public delegate int IntMethodInvoker();
}
