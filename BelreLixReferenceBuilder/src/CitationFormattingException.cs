using System;
using System.Runtime.Serialization;
using System.Resources;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Exception thrown during citation formatting.
	/// </summary>
	[Serializable()]
	public class CitationFormattingException : Exception
	{
		protected ErrorHandler  errorHandler_;
		protected string		additionalMessage_;

		/// <summary>
		/// CitationFormattingException constructor.
		/// </summary>
		/// <param name="friendlyMessage">Message to display to the user.</param>
		/// <param name="additionalMessage">Input processing text</param>
		public CitationFormattingException(string friendlyMessage,string additionalMessage):base(friendlyMessage)
		{
			additionalMessage_				= additionalMessage;
			// The plain message is wrapped as a Critical error, so both constructors leave
			// ErrorHandler set.
			errorHandler_					= new ErrorHandler(ErrorSeverity.Critical,friendlyMessage);
		}

		/// <summary>
		/// CitationFormattingException constructor
		/// </summary>
		/// <param name="errorHandler">Error info.</param>
		/// <param name="additionalMessage">Original text.</param>
		public CitationFormattingException(ErrorHandler errorHandler, string additionalMessage):base(errorHandler.ErrorString)
		{
			// errorHandler must not be null, since its ErrorString is read for the base message
			// before this body runs.
			additionalMessage_				= additionalMessage;
			errorHandler_					= errorHandler;
		}

		/// <summary>
		/// CitationFormattingException constructor that handles serialization requirements.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		public CitationFormattingException(SerializationInfo info, StreamingContext context):base(info,context)
		{
		}

		/// <summary>
		/// Additional exception information.
		/// </summary>
		public string AdditionalMessage
		{
			// Fields are not read back from SerializationInfo, so after deserialization this and
			// ErrorHandler return null.
			get{return additionalMessage_;}
		}

		/// <summary>
		/// Error information.
		/// </summary>
		public ErrorHandler ErrorHandler
		{
			get{return errorHandler_;}
		}
		
	}
}
