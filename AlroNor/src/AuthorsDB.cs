/*
 * Loads and saves the authors table through one SQL data adapter whose select, insert, update and
 * delete commands are set up in InitializeComponent. LoadAllAuthors fills a dataset through
 * DataAccess and returns its authors table. StoreAuthors writes back changes from the dataset
 * given to the constructor. After each successful insert, the RowUpdated handler copies the new
 * identity into author_id.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace AlroNor
{
	/// <summary>
	/// Summary description for AuthorsDB.
	/// </summary>
	public class AuthorsDB : System.ComponentModel.Component
	{
		private System.Data.SqlClient.SqlDataAdapter oleDbDataAdapter_LoadSaveAuthors;
		private System.Data.SqlClient.SqlCommand oleDbSelectCommand1;
		private System.Data.SqlClient.SqlCommand oleDbInsertCommand1;
		private System.Data.SqlClient.SqlCommand oleDbUpdateCommand1;
		private System.Data.SqlClient.SqlCommand oleDbDeleteCommand1;


		private void InitializeComponent()
		{
			this.oleDbDataAdapter_LoadSaveAuthors = new System.Data.SqlClient.SqlDataAdapter();
			this.oleDbDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
			this.oleDbInsertCommand1 = new System.Data.SqlClient.SqlCommand();
			this.oleDbSelectCommand1 = new System.Data.SqlClient.SqlCommand();
			this.oleDbUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
			// 
			// oleDbDataAdapter_LoadSaveAuthors
			// 
			this.oleDbDataAdapter_LoadSaveAuthors.DeleteCommand = this.oleDbDeleteCommand1;
			this.oleDbDataAdapter_LoadSaveAuthors.InsertCommand = this.oleDbInsertCommand1;
			this.oleDbDataAdapter_LoadSaveAuthors.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapter_LoadSaveAuthors.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																													   new System.Data.Common.DataTableMapping("Table", "authors", new System.Data.Common.DataColumnMapping[] {
																																																								  new System.Data.Common.DataColumnMapping("author_id", "author_id"),
																																																								  new System.Data.Common.DataColumnMapping("author", "author")})});
			this.oleDbDataAdapter_LoadSaveAuthors.UpdateCommand = this.oleDbUpdateCommand1;
			this.oleDbDataAdapter_LoadSaveAuthors.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(this.oleDbDataAdapter_LoadSaveAuthors_RowUpdated);
			// 
			// oleDbDeleteCommand1
			// 
			this.oleDbDeleteCommand1.CommandText = "DELETE FROM authors WHERE (author_id = @Original_author_id)";
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_author_id", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "author_id", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbInsertCommand1
			// 
			this.oleDbInsertCommand1.CommandText = "INSERT INTO authors(author) VALUES (@author)";
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@author", System.Data.SqlDbType.VarChar, 60, "author"));
			// 
			// oleDbSelectCommand1
			// 
			this.oleDbSelectCommand1.CommandText = "SELECT author_id, author FROM authors";
			// 
			// oleDbUpdateCommand1
			// 
			this.oleDbUpdateCommand1.CommandText = "UPDATE authors SET author = @author WHERE (author_id = @Original_author_id)";
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@author", System.Data.SqlDbType.VarChar, 60, "author"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_author_id", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "author_id", System.Data.DataRowVersion.Original, null));

		}

		public AuthorsDB()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}
		AlroNorSetTM dataSet_;
		public AuthorsDB(AlroNorSetTM dataSet)
			: this()
		{
			dataSet_ = dataSet;
		}

		public AlroNorSetTM.authorsDataTable LoadAllAuthors()
		{
			return DataAccess.GetTMDataSet(oleDbDataAdapter_LoadSaveAuthors).authors;
		}

		/// <summary>
		/// Commits the automaticially updated table back to the database.
		/// </summary>
		public void StoreAuthors()
		{
			DataAccess.UpdateTMDataTable(oleDbDataAdapter_LoadSaveAuthors, dataSet_.authors);
		}

		private void oleDbDataAdapter_LoadSaveAuthors_RowUpdated(object sender, System.Data.SqlClient.SqlRowUpdatedEventArgs e)
		{
			if (e.Status == System.Data.UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				// author_id is unlocked only long enough to store the identity. If reading the
				// identity fails, the row keeps its old id. AcceptChanges then marks the row
				// unchanged.
				e.Row.Table.Columns["author_id"].ReadOnly = false;
				try
				{
					e.Row["author_id"] = DataAccess.GetIdentityColumnTM(); 
				}
				catch
				{
				}
				e.Row.Table.Columns["author_id"].ReadOnly = true;
				e.Row.AcceptChanges();
			}
		}
	}
}
