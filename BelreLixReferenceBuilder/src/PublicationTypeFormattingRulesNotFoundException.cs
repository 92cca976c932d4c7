/*
 * Signals that no formatting rules exist for a publication type, keeping the type name for callers
 * and in the message.
 */
using System;
using System.Runtime.Serialization;

namespace BelreLix.ReferenceBuilder
{
  [Serializable()]
  public class PublicationTypeFormattingRulesNotFoundException : Exception 
  {
    protected string pubType_;

    public PublicationTypeFormattingRulesNotFoundException(string pubType) : base("Can't find formatter for publication type " + pubType) 
    {
	pubType_ = pubType;
    }

    /// <summary>
    /// Deserialization constructor; only the base Exception state is restored.
    /// </summary>
    public PublicationTypeFormattingRulesNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}

    public string PublicationType 
    {
	get 
	{
	    return pubType_;
	}	
    }
  }
}
