using System;

namespace AlroNor.com.elnedor.ws.xmldefinitions
{
	#region StyleDescription
	/// <summary>
	/// An easily serailizable data description form for stylings - basically the WS wants to talk to this a lot.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public class StyleDescription 
	{
		/// <summary>
		/// Public fields so XmlSerializer writes each one as an element of the web service message.
		/// </summary>
		public string Name;
		public string Description;
		public string Filename;
		public DateTime LastUpdated;	
	}
	#endregion
}
