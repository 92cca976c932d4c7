/*
 * An exception that carries a message and can be rebuilt from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace AlroNor.Calendar
{
	public class ClassNotFoundException:Exception
	{
		public ClassNotFoundException(string msg):base(msg)
		{
		}

		/// <summary>
		/// Used during deserialization, where the base constructor restores the message from info.
		/// </summary>
		public ClassNotFoundException(SerializationInfo info,StreamingContext context) : base(info, context)
		{
		}
	}
}
