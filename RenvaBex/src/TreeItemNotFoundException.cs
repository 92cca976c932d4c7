/*
 * Exception carrying only a message, with a serialization constructor so an instance can be
 * rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace RenvaBex
{
	public class TreeItemNotFoundException : Exception
	{
		public TreeItemNotFoundException(string msg) : base(msg)
		{}
		public TreeItemNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
	}
}
