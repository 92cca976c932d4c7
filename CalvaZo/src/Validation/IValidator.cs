/*
 * A validator that reports whether it passed and lists its error messages.
 */
using System.Collections.Specialized;

namespace CalvaZo.Validation
{
	public interface IValidator
	{
		bool IsValid { get ; }
		StringCollection Errors { get; }
	}
}
