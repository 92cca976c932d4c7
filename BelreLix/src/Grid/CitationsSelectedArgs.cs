/*
 * Argument holders for the grid's events: an array of selected biblio rows, a single row, and a
 * chosen publication type definition. CitationSelectedArgs has two constructors, each filling one
 * property and leaving the other null. Of the three classes, only PubTypeSelectedArgs derives from
 * EventArgs.
 */
using System;
using System.Data;



namespace BelreLix.Grid
{
	
	public class CitationsSelectedArgs
	{
		protected AlroNor.AlroNorSetTM.biblioRow[] selectedRows_;

		public CitationsSelectedArgs( AlroNor.AlroNorSetTM.biblioRow[] selectedRows)
		{
			this.selectedRows_ = selectedRows;
		}

		public AlroNor.AlroNorSetTM.biblioRow[] SelectedCitations
		{
			get { return this.selectedRows_; }
		}
	}

	public class CitationSelectedArgs
	{
		protected AlroNor.AlroNorSetTM.biblioRow selectedRow_;
		protected DataRow locSearchRow;

		/// <summary>
		/// SelectedLOCRow stays null with this constructor.
		/// </summary>
		public CitationSelectedArgs(AlroNor.AlroNorSetTM.biblioRow selectedRow)
		{
			this.selectedRow_ = selectedRow;
		}
		public AlroNor.AlroNorSetTM.biblioRow SelectedCitation
		{
			get { return this.selectedRow_; }
		}
		/// <summary>
		/// Used for rows of a bound search table; SelectedCitation stays null.
		/// </summary>
		public CitationSelectedArgs(DataRow selectedRow)
		{
			locSearchRow = selectedRow;
		}
		public DataRow SelectedLOCRow
		{
			get { return locSearchRow; }
		}
	}
	
	public class PubTypeSelectedArgs : EventArgs 
	{
		protected AlroNor.PublicationDefinitions.PubTypeDefinition pubType_;

		public PubTypeSelectedArgs(AlroNor.PublicationDefinitions.PubTypeDefinition pubType)
		{
			this.pubType_ = pubType;
		}

		public AlroNor.PublicationDefinitions.PubTypeDefinition PubTypeDefinition
		{
			get { return this.pubType_; }
		}
	}
}
