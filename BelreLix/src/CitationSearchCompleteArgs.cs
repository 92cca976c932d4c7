using System;
using System.Data;
using AlroNor;

namespace BelreLix
{
	/// <summary>
	/// The outcome of a citation search: the matching references from the local library, or the
	/// records a Library of Congress search returned.
	/// </summary>
	public class CitationSearchCompleteArgs : EventArgs
	{
		public AlroNorSetTM.biblioDataTable Results;
		public DataTable LOCResults;

		public CitationSearchCompleteArgs(AlroNorSetTM.biblioDataTable results)
		{
			Results = results;
		}

		public CitationSearchCompleteArgs(DataTable locResults)
		{
			LOCResults = locResults;
		}
	}
}
