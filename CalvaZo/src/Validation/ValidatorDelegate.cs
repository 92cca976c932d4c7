/*
 * Delegate that runs a check and returns its error messages.
 */
using System.Collections.Specialized;

namespace CalvaZo.Validation
{
	public delegate StringCollection ValidatorDelegate ();
}
