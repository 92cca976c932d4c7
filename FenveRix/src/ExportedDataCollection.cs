namespace FenveRix
{
	/// <summary>
	/// Collection of of exported data objects
	/// </summary>
	public class ExportedDataCollection : System.Collections.CollectionBase
	{

		/// <summary>
		/// Adds a new ExportedData object to the end of the list.
		/// </summary>
		public void Add(FenveRix.ExportedData data)
		{
			// Items keep the order they were added in, which is the order the pieces are exported.
			this.List.Add(data);

		}

		#region INDEXER

		/// <summary>
		/// Get an ExportedData object at a particular index  
		/// within this collection.
		/// </summary>
		public FenveRix.ExportedData this[ int index ]  
		{
			get  
			{
				// Throws ArgumentOutOfRangeException when the index is negative or not below
				// Count.
				return ( FenveRix.ExportedData ) (this.List[ index ]);
			}
		}
		#endregion
	}
}
