namespace FenveRix
{
	/// <summary>
	/// Contains the infomation to be exported to Word with formatting information telling whether
	/// the data should be in bold or not.
	/// </summary>
	public class ExportedData
	{
		#region FIELDS

		private bool bold_;

		private string data_;
		#endregion



		#region CONSTRUCTOR

		/// <summary>
		/// Returns an ExtorptedData object with data set.
		/// </summary>
		public ExportedData(
			string data,
			bool bold
			)
		{
			// Both values are fixed here; the properties have no setters, so a piece cannot change
			// once made.
			this.data_ = data;
			this.bold_ = bold;

		}
		#endregion


		#region PROPERTIES


		public string Data
		{
			get
			{
				return this.data_;
			}
		}


		public bool Bold
		{
			get
			{
				return this.bold_;
			}
		}

		#endregion

	}
}
