using System.Data;

namespace CalvaZo.ALROLIOTree
{
	/// <summary>
	/// Exposes the chosen facts both as data rows and as their integer keys.
	/// </summary>
	public interface ISelectedFactsProvider
	{
		DataRow[] SelectedFacts { get; }
		int[] SelectedFactsKeys { get; }

	}//end of inteface ISelectedFactsProvider
}
