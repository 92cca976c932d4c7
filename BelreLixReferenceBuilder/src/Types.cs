namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Summary description for ConstraintBooleanType.
	/// </summary>
	public enum ConstraintBooleanType
	{
		/// <summary>
		/// Joins the rules of a constraint: all must hold for AND, any for OR.
		/// </summary>
		AND,
		OR
	};

	/// <summary>
	/// Used to combined multiple rules, each on its own line in a contraint. 
	/// Quite unlike the boolean operator used in a boolean expression which
	/// is in a (possibly nested) sentence.
	/// </summary>
	public enum BooleanOperator
	{
		AND,
		OR
	};

	/// <summary>
	/// Summary description for ExpressionOperator.
	/// </summary>
	public enum ExpressionOperator
	{
		Equals,
		NotEquals,
		Empty,
		NotEmpty,
		IsANumber,
		IsNotANumber,
		Contains,
		DoesntContain,
		DoesntEndWithNumericalDigit,
		EndsWithNumericalDigit,
	};

	/// <summary>
	/// Date layouts a style can request.
	/// </summary>
	public enum DateFormat
	{
		MonthYear,
		UniversalFormat,
		Year,
		YearMonthDate
	};

	/// <summary>
	/// Characters placed around a component's text; Custom lets the style give its own.
	/// </summary>
	public enum WrapCharacters
	{
		None,
		SingleQuotes,
		DoubleQuotes,
		Parentheses,
		AngledBrackets,
		SquareBrackets,
		CurlyBrackets,
		StraightDoubleQuotes,
		Custom
	};

	public enum PunctuationRule
	{
		/// <summary>
		/// Whether trailing punctuation goes outside or inside the wrapping characters.
		/// </summary>
		OutsideWrapCharacters,
		InsideWrapCharacters
	};

	public enum ErrorSeverity
	{
		/// <summary>
		/// How serious a formatting problem logged for a citation is.
		/// </summary>
		Critical,
		Warning,
		// The name the documents read a critical problem by.
		Error = Critical
	};
}
