/*
 * Records one formatting problem, pairing an ErrorSeverity with its message; both are set at
 * construction and exposed read-only.
 */
using BelreLix.ReferenceBuilder;

namespace BelreLix.ReferenceBuilder
{
	public class FormattingError
	{
		protected string error_;

		protected ErrorSeverity severity_;

		public FormattingError(ErrorSeverity severity, string error)
		{
			severity_ = severity;
			error_ = error;
		}

		public ErrorSeverity Severity
		{
			get 
			{
				return severity_;
			}
		}

		public string Error
		{
			get 
			{
				return error_;
			}
		}
	}
}
