/*
 * XML-serializable feedback categories; implicit values run from Exception (0) to
 * MiscellaneousComments (4).
 */
using System;

namespace AlroNor.com.elnedor.ws{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public enum FeedbackType{
		
		Exception,
		
		Suggestion,
		
		Problem,
		
		Question,
		
		MiscellaneousComments,
	}
}
