namespace FenveRix
{
	/// <summary>
	///  Data for when informaiton is exported to word with TSExport.exe via 
	///  the InformationManager and Reference Manager.
	/// </summary>
	public class DataExportedArgs
	{

		#region FIELDS

		private AlroNor.AlroNorSetTM.biblioDataTable associatedCitations_;

		private FenveRix.ExportedDataCollection data_;
		#endregion


		/// <summary>
		/// Zero param constructor not provided, because we don't want people
		/// to be able to use this class without data associated with it.
		/// </summary>
		public DataExportedArgs(
			FenveRix.ExportedDataCollection data
			)
		{
			// The collection is stored as given, not copied, so later changes by the caller show
			// up here; a null collection is accepted as is.
			this.data_ = data;
		}

		/// <summary>
		/// Creates a set of exported data with just this one object as part of its set.
		/// </summary>
		public DataExportedArgs(
			FenveRix.ExportedData data
			)
		{
			// Wraps the single piece in a new one-item list so callers always see a collection.
			FenveRix.ExportedDataCollection dataList = new ExportedDataCollection();
			dataList.Add(data);
			this.data_ = dataList;
		}

		#region PROPERTIES

		/// <summary>
		/// Get the data collection associated with this object, which is comprised of
		/// a data element and how it is to be exported.
		/// </summary>
		public FenveRix.ExportedDataCollection Data
		{
			get
			{
				return this.data_;
			}
			set
			{
				this.data_ = value;
			}
		}

		/// <summary>
		/// Information associated with this exported data is citations.  This 
		/// property will provide those associated citations.  Only required when 
		/// an exported product is an information product.  This is when the citations 
		/// need to be associated with the exported text, if they are are not already 
		/// associated with the text in the database (and in many cases, they will 
		/// not be).
		/// </summary>
		public AlroNor.AlroNorSetTM.biblioDataTable AssociatedCitations
		{
			get
			{
				if (this.associatedCitations_ == null)
				{
					// A fresh, empty table from a new data set is returned on each call and is not
					// kept, so rows added to it are lost and two reads give different tables.
					return new AlroNor.AlroNorSetTM().biblio;
				}
				else
				{
					return this.associatedCitations_;
				}
			}
			// Setting null brings back the empty-table behaviour on the next read.
			set
			{
				this.associatedCitations_ = value;
			}
		}

		#endregion

	}
}
