/*
 * Bit flags for full-text phrase searches that can be combined; NONE (0) sets none.
 */
using System;

namespace AlroNor.SQL
{
	[Flags]
	public enum FullTextPhraseOptions
	{
		NONE = 0,
		NEAR = 0x1,
		INFLECTIONAL = 0x2,
		SIMILARPHRASES = 0x8,
	}
}
