namespace ZalriVio
{
	/// <summary>How one outline level writes its number.</summary>
	public enum LevelNumberingStyle
	{
		Numbers,
		UppercaseLetters,
		LowercaseLetters,
		UppercaseRomanNumerals,
		LowercaseRomanNumerals
	}

	/// <summary>What is written around a level's number: nothing, or "(" and ")".</summary>
	public enum WrapCharacters
	{
		None = 0,
		Parentheses
	}
}
