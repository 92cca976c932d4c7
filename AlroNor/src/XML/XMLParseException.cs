/*
 * Exception for XML processing that can carry the XmlNode involved and appends a text rendering of
 * that node to its message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows.Forms;
using System.Xml;
using System.Timers;

namespace AlroNor.XML
{
	[Serializable()]
	public class XMLParseException : System.Exception 
	{
		/// <summary>
		/// Set only by the two node-taking constructors, so Message reports "Node is null" for the
		/// others.
		/// </summary>
		protected System.Xml.XmlNode node_;
		public XMLParseException(System.String message, XmlNode node) : base(message)
		{
			node_ = node;
		}
		public XMLParseException(XmlNode node) : base("")
		{
			node_ = node;
		}
		public XMLParseException(System.String message, System.Exception innerException) : base(message, innerException)
		{
		}
		public XMLParseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		public override string Message
		{
			get
			{
				try 
				{
					return base.Message + "\n\n" + ((node_ == null)?"Node is null":XMLUtils.ToString(node_, true));
				}
				catch(System.Exception e)
				{
					// If rendering the node throws, Message still returns, embedding that
					// exception's text instead.
					return base.Message + "\n\nError displaying node \n\n***" + e.ToString() + "\n***\n\n";
				}
			}
		}
	}
}
