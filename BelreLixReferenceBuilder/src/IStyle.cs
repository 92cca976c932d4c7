namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// A reference style: its name and its reusable component groups, looked up by name.
	/// </summary>
	public interface IStyle
	{
		string Name { get; set; }

		ComponentCollection this[string name] { get; }
	}
}
