/*
 * Holds a name, a type name and an optional assembly name. They are filled either from the name
 * and type attributes of a configuration XML node or from a single type string. Both paths go
 * through SplitType, which accepts a bare type name or one followed by exactly four assembly
 * parts.
 */
using System;
using System.Xml;

namespace CalvaZo
{

	/// <summary>
	/// Summary description for ObjectTypeSettings.
	/// </summary>
	public class ObjectTypeSettings
	{
		private const string AttributeName = "name";
		private const string AttributeType = "type";
		private const string Comma = ",";

		private string _name;
		private string _type;
		private string _assembly;

		public ObjectTypeSettings()
		{
		}

		public ObjectTypeSettings(XmlNode configNode)
		{
			this.LoadAttributes(configNode);
		}

		public ObjectTypeSettings(string typeInfo)
		{
			this.SplitType(typeInfo);
		}

		private void LoadAttributes(XmlNode configNode)
		{
			string typeFull;
			XmlNode n;

			// RemoveNamedItem takes the attribute off the node, so loading the same node twice
			// fails on the second load. Type is read before name, so a missing name throws after
			// _type and _assembly are already set.
			n = configNode.Attributes.RemoveNamedItem(AttributeType);
			if (n != null && n.Value.Trim().Length > 0)
			{
				typeFull = n.Value;
			}
			else
			{
				throw new ApplicationException(String.Format("Could not load the xml configuration because the attribute \"{0}\" has a invalid value. Xml node \"{1}\"", AttributeType, configNode.Name));
			}
			this.SplitType(typeFull);

			n = configNode.Attributes.RemoveNamedItem(AttributeName);
			if (n != null && n.Value.Trim().Length > 0)
			{
				_name = n.Value;
			}
			else
			{
				throw new ApplicationException(String.Format("Could not load the xml configuration because the attribute \"{0}\" has a invalid value. Xml node \"{1}\"", AttributeName, configNode.Name));
			}
		}

		/// <summary>
		/// Types are recongnized in these forms:
		/// "className"
		/// "className, assemblyName, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"
		/// </summary>
		private void SplitType(string fullType)
		{
			string[] typeInfoParts = fullType.Split(Comma.ToCharArray());
			if (typeInfoParts.Length == 1)
			{
				// The bare name is kept untrimmed, and _assembly is left as it was, null for a new
				// instance.
				_type = fullType;
			}
			else if (typeInfoParts.Length == 5)
			{
				_type = typeInfoParts[0].Trim();
				_assembly = typeInfoParts[1].Trim() + Comma
					+ typeInfoParts[2].Trim() + Comma
					+ typeInfoParts[3].Trim() + Comma
					+ typeInfoParts[4].Trim();
			}
			else
			{
				// Two, three or four parts, or more than five, are rejected.
				throw new ArgumentException("The type names must be specified using the full type name and the 5 parts of the assembly name: typeName, assemblyName, version, publicToken, culture.", "fullType");
			}
		}

		#region Properties


		/// <summary>
		/// Setting name.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}


		/// <summary>
		/// Type name.
		/// </summary>
		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}


		/// <summary>
		/// Assembly name.
		/// </summary>
		public string Assembly
		{
			get
			{
				return _assembly;
			}
			set
			{
				_assembly = value;
			}
		}

		#endregion

	}
}
