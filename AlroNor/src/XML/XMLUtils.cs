using System;
using System.Text;
using System.Xml;
using AlroNor.NullableTypes;

namespace AlroNor.XML
{

	/// <summary>
	/// This is a set of shared functions used by just about anything that reads or
	/// writes XML.
	/// </summary>
	public abstract class XMLUtils
	{
		#region attribute helpers

		/// <summary>
		/// Returns an attribute that has been nullsafed. Note that if its required
		/// and no default value is set, it will throw an exception if the attribute
		/// is not found. If its required, and a default, it also does this.
		/// </summary>
		/// <param name="node">the node that contains the attribute we want</param>
		/// <param name="attributeName">the name of the desired attribute</param>
		/// <param name="required">is required</param>
		/// <param name="defaultValue">default if not required; cant be specified if req</param>
		/// <returns>the string version of the attribute</returns>
		public static string GetStringAttribute(XmlNode node, string attributeName, bool required, object defaultValue)
		{
			// An empty value counts as missing here, so the default's ToString() is used, or null
			// if not required.
			return _GetAttribute(node, attributeName, required, XMLNullability.MustBeNonEmpty, defaultValue);
		}
		/// <summary>
		/// Same as above, but this time we can specify that a "" is ok - by specifying the emptystringRule param.
		/// </summary>
		public static string GetStringAttribute(XmlNode node, string attributeName, bool required, XMLNullability canBeEmptyString)
		{
			// With CanBeEmpty, "" is returned as found; no default exists in this overload, so a
			// missing attribute gives null or throws.
			return _GetAttribute(node, attributeName, required, canBeEmptyString, null);
		}
		
		/// <summary>
		/// Returns an attribute that has been nullsafed. Same as above, but no default can be supplied.
		/// if its required, and there are problems, it throws an exception, else, it returns null.
		/// </summary>
		/// <param name="node">the node that contains the attribute we want</param>
		/// <param name="attributeName">the name of the desired attribute</param>
		/// <param name="required">is required</param>
		public static string GetStringAttribute(XmlNode node, string attributeName, bool required)
		{
			return _GetAttribute(node, attributeName, required, XMLNullability.MustBeNonEmpty, null);
		}

		/// <summary>
		/// Gets an attribute that we know is required, and is a DateTime
		/// </summary>
		/// <param name="node">the node that contains the attribute we want</param>
		/// <param name="attributeName">the name of the desired attribute</param>
		/// <returns>the DateTime extracted from the att</returns>
		public static DateTime GetDateAttribute(XmlNode node, string attributeName)
		{
			// Missing or empty throws XMLParseException before parsing; text that DateTime.Parse
			// cannot read throws FormatException.
			return DateTime.Parse(_GetAttribute(node, attributeName, true, XMLNullability.MustBeNonEmpty, null));
		}


		/// <summary>
		/// Returns a bool based on an attrubute.
		/// </summary>
		/// <param name="node">the node that contains the attribute we want</param>
		/// <param name="attributeName">the name of the desired attribute</param>
		/// <param name="required">is required</param>
		/// <param name="defaultValue">defaul value to use, legal true,false only</param>
		public static NullableBool GetBoolAttribute(XmlNode node, string attributeName, bool required,
			object defaultValue)
		{
			// The default goes through ToString(), so true becomes "True", which bool.Parse still
			// accepts.
			string s = _GetAttribute(node, attributeName, required, XMLNullability.MustBeNonEmpty, defaultValue);
			// Null means not required, absent and no default.
			if (s == null)
				return null;
			// Only "true" or "false" parse (any case, outer whitespace allowed); "1" or "yes"
			// throw FormatException.
			return bool.Parse(s);
		}

		/// <summary>
		/// Gets a boolean attribute value.
		/// </summary>
		/// <param name="node">the node that contains the attribute we want</param>
		/// <param name="attributeName">the name of the desired attribute</param>
		/// <param name="required">is required</param>
		public static NullableBool GetBoolAttribute(XmlNode node, string attributeName, bool required)
		{
			string s = _GetAttribute(node, attributeName, required, XMLNullability.MustBeNonEmpty, null);
			if (s == null)
				return null;
			return bool.Parse(s);
		}

		/// <summary>
		/// Gets an integer attribute value.
		/// </summary>
		/// <param name="node">the node that contains the attribute we want</param>
		/// <param name="attributeName">the name of the desired attribute</param>
		/// <param name="required">is required</param>
		/// <param name="defaultValue">a default value, used if !required</param>
		public static NullableInt32 GetIntAttribute(XmlNode node, string attributeName, bool required, object defaultValue)
		{
			// A default of 5 becomes "5" and parses back to 5; values outside the Int32 range
			// throw OverflowException.
			string s = _GetAttribute(node, attributeName, required, XMLNullability.MustBeNonEmpty, defaultValue);
			if (s == null)
				return null;
			return int.Parse(s);
		}
		/// <summary>
		/// Gets an integer attribute value
		/// </summary>
		public static NullableInt32 GetIntAttribute(XmlNode node, string attributeName, bool required)
		{	
			string s = _GetAttribute(node, attributeName, required, XMLNullability.MustBeNonEmpty, null);
			if (s == null)
				return null;
			return int.Parse(s);
		}

		/// <summary>
		/// Actually does the job of getting an attribute specified with the name and throwing
		/// exceptions and checking for defaults.
		/// </summary>
		protected static string _GetAttribute(XmlNode node, string attributeName, bool required, XMLNullability emptyStringRule, object defaultValue)
		{		
			// The node must have an attribute collection; the indexer gives null when the name is
			// absent.
			XmlAttribute att = node.Attributes[attributeName];
			// This runs before the required/default check, so with CanBeEmpty an empty value comes
			// back as "" even if both required and a default were passed.
			if (att != null && 
				att.Value == "" && 
				emptyStringRule == XMLNullability.CanBeEmpty)
			{
				return "";
			}
			
			// Checked whether or not the attribute is present, so passing both required and a
			// default always throws unless the CanBeEmpty case above already returned.
			if (required && defaultValue != null)
			{
				throw new XMLParseException(
					"You specified for node [" +
					node.Name +
					"]'s [" +
					attributeName +
					"] attribute to be required, but also" +
					" specified a default value! Not legal actually anymore!", node);
			}
			// Under MustBeNonEmpty, an attribute holding "" is treated the same as a missing one.
			if (att == null || att.Value == "")
			{
				if (defaultValue != null)
				{
					return defaultValue.ToString();
				}
				else if (required)
				{
					throw new XMLParseException("Attribute [" +
						attributeName +
						(att == null ? "] did not exist" : "] was an empty string") + " in node [" +
						node.Name +
						"] where it was required, and there was no default value.", node);
				}
				else
				{
					return null;
				}
			}
			return att.Value;	
		}

		#endregion attribute helpers
		
		#region node helpers

		/// <summary>
		/// Gets an int value, via the getNodeValue function defined below.
		/// </summary>
		public static NullableInt32 GetIntNodeValue(XmlNode node, string childNodeName, bool required,
			object defaultValue)
		{
			string s = _GetNodeValue(node, childNodeName, required, defaultValue);
			if (s == null)
				return null;
			return int.Parse(s);
		}

		/// <summary>
		/// Int, be required and no default - see the string version docs further down if you dont understand.
		/// </summary>
		public static NullableInt32 GetIntNodeValue(XmlNode node, string childNodeName, bool required)
		{
			string s = _GetNodeValue(node, childNodeName, required, null);
			if (s == null)
				return null;
			return int.Parse(s);
		}

		/// <summary>
		/// Version of GetIntNodeValue where the node name is irrelevant.
		/// </summary>
		public static NullableInt32 GetIntNodeValue(XmlNode node, bool required, object defaultValue)
		{
			string s = _GetNodeValue(node, null, required, defaultValue);
			if (s == null)
				return null;
			return int.Parse(s);
		}
		/// <summary>
		/// Another flavour - required and no default, but irrelevant node name.
		/// </summary>
		public static NullableInt32 GetIntNodeValue(XmlNode node, bool required)
		{
			string s = _GetNodeValue(node, null, required, null);
			if (s == null)
				return null;
			return int.Parse(s);
		}

		/// <summary>
		/// Given a node - its elements - and a childnodename, this function will find the child,
		/// and get its value securely. If for some reason it cant because the value was missing, it
		/// will either throw an exception (if required), or return a default. Being required
		/// and having a default at the same time throws an exception.
		/// Note that:
		///	- if you pass no childname, it then believes that node is the node you are expecting
		///		a value of.
		///	- if the value doesnt exist, but is required and you dont specify a default then you
		///	  get an exception.
		/// </summary>
		protected static string _GetNodeValue(XmlNode node, string childNodeName, bool required, object defaultValue)
		{
			// Checked first, so misuse throws even when the node and its value exist.
			if (required && defaultValue != null)
			{
				throw new XMLParseException("Cant be required and have a default! Silly!", node);
			}
			// A null parent counts as missing, so optional lookups under an absent parent yield
			// the default or null.
			if (node == null || 
				(childNodeName != null && node.SelectSingleNode(childNodeName) == null))
			{
				if (defaultValue != null)
				{
					return defaultValue.ToString();
				}
				else if (required)
				{
					throw new XMLParseException("Node value didnt exist and was required. No default was specified " +
						"[parent=" + (node == null?"null":node.Name) + 
						", childname=" + (childNodeName == null? "null" : childNodeName) + "]", node);
				}
				else
				{
					return null;
				}
			}
			// childNodeName is an XPath expression relative to node; more than one match is an
			// error rather than picking the first.
			if (childNodeName != null &&
				node.SelectNodes(childNodeName).Count > 1)
			{
				throw new XMLParseException("More than one node of name " +
					childNodeName + " was found",node);
			}
			// Only the first child is read: <n>12<b/>3</n> yields "12". A CDATA, comment or
			// element as first child fails the Text check below.
			XmlNode valueNode = (childNodeName != null) ? node.SelectSingleNode(childNodeName).FirstChild : node.FirstChild;
			if (valueNode == null)
			{
				if (defaultValue != null)
					return defaultValue.ToString();
				if (required)
					throw new XMLParseException("Node value was empty and was required. No default was specified " +
						"[parent=" + node.Name + ", childname=" + (childNodeName == null? "null" : childNodeName) + "]", node);
				return null;
			}
			if (valueNode.NodeType != System.Xml.XmlNodeType.Text)
			{
				throw new XMLParseException("Expected text node", valueNode);
			}
			return valueNode.Value;
		}
		#endregion node helpers
		
		#region ToString

		///<summary>
		/// Returns the decoration items of an XmlNode, such as attribute="name"
		/// </summary>
		public static string GetNodeAttributeList(XmlNode node)
		{
			// Attributes are joined with single spaces and values are not escaped, e.g. a="1"
			// b="2".
			StringBuilder b = new StringBuilder();
			if (node.Attributes != null)
			{			
				foreach (XmlAttribute a in node.Attributes)
				{
					if (b.Length > 0)
						b.Append(" ");
					b.Append(a.Name + "=\"" + a.Value + "\"");
				}
			}
			return b.ToString();
		}
		/// <summary>
		/// Returns a string representation of an XmlNode list.
		/// </summary>
		public static string ToString(XmlNodeList nodelist, bool recursive)
		{
			StringBuilder s = new StringBuilder();
			WriteNodeList(s, nodelist, recursive, 0);
			return s.ToString();
		}
		
		/// <summary>
		/// Return a string representation of an XmlNode
		/// </summary>
		public static string ToString(XmlNode node, bool recursive)
		{
			StringBuilder s = new StringBuilder();
			WriteNode(s, node, recursive, 0);
			return s.ToString();
		}

		/// <summary>
		/// Write an XmlNode out to a buffer, optionally recursive.
		/// </summary>
		protected static void WriteNode(StringBuilder buf, XmlNode node, bool recursive, int indent)
		{
			StringBuilder indentBuf = new StringBuilder();
			// One space per nesting level.
			indentBuf.Append( (char) ' ', indent);
			string ind = indentBuf.ToString();

			// XML declarations are skipped; every other node type prints as a tag using node.Name,
			// so a text node shows as <#text></#text> and its value is not printed.
			if (null != node && node.NodeType != System.Xml.XmlNodeType.XmlDeclaration)
			{
				string attributes = GetNodeAttributeList(node);
				// No line breaks are added; the whole tree comes out on one line with the indent
				// spaces embedded.
				buf.Append(ind + "<" + node.Name + (attributes == "" ? "" : " " + attributes) + ">");
				
				if (recursive)
				{
					// Children are written one level deeper.
					WriteNodeList(buf, node.ChildNodes, recursive, indent+1);
				}
				buf.Append(ind + "</" + node.Name + ">");
			}
		}
		
		/// <summary>
		/// Write nodelists to a buffer
		/// </summary>
		protected static void WriteNodeList(StringBuilder buf, XmlNodeList nodes, bool recursive, int indent)
		{
			StringBuilder indentBuf = new StringBuilder();
			indentBuf.Append( (char) ' ', indent);
			string ind = indentBuf.ToString();
			foreach(XmlNode n in nodes)
			{
				// Same rule as WriteNode: declarations skipped, everything else printed as a tag.
				if (n.NodeType != System.Xml.XmlNodeType.XmlDeclaration)
				{
					string attributes = GetNodeAttributeList(n);
					buf.Append(ind + "<" + n.Name + (attributes == "" ? "" : " " + attributes) + ">");
					if (recursive)
					{
						WriteNodeList(buf, n.ChildNodes, recursive, indent+1);
					}
					buf.Append(ind + "</" + n.Name + ">");
				}
			}
		}
			


		#endregion
	}


}
