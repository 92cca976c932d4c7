/*
 * Serializable choice between rendering SQL on one line or across several lines.
 */
using System;

namespace AlroNor.SQL
{	
	[Serializable()]
	public enum QueryFormat
	{
		SingleLine = 0,
		MultiLine = 1
	}
}
