/*
 * Reads the Citation_columns table, which holds column names and their data type keys, through one
 * SqlDataAdapter. InitializeComponent builds the adapter and its select, insert, update and delete
 * commands. The constructor must run that setup before LoadColumnDatatypes passes the adapter to
 * DataAccess.GetTMDataSet.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using DataAccess = AlroNor.DataAccess;

namespace AlroNor
{
    /// <summary>
    /// Component that loads and saves the Citation_columns table (column names and their data type
    /// keys) through one SqlDataAdapter.
    /// </summary>
    public class CitationColumnsDB : System.ComponentModel.Component

    {

        #region Constructor
		public CitationColumnsDB()
		{
            // Without this call the adapter field stays null and LoadColumnDatatypes would pass
            // null.
            InitializeComponent();

		}

		#endregion //Constructor
	
		#region Data Access Methods

        public AlroNorSetTM.citation_columnsDataTable LoadColumnDatatypes()
        {
            // Returns only the citation_columns table of the filled typed set.
            return DataAccess.GetTMDataSet(oleDbDataAdapter_LoadSaveCitationColumns).citation_columns;
        }

        #endregion //Data Access Methods

        #region Generated Code

        /// <summary>
        /// Each parameter names a source column, so the adapter fills its value from the matching
        /// DataRow column for every changed row.
        /// </summary>
        private void InitializeComponent()
        {
            this.oleDbDataAdapter_LoadSaveCitationColumns = new System.Data.SqlClient.SqlDataAdapter();
            this.oleDbSelectCommand1 = new System.Data.SqlClient.SqlCommand();
            this.oleDbInsertCommand1 = new System.Data.SqlClient.SqlCommand();
            this.oleDbUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
            this.oleDbDeleteCommand1 = new System.Data.SqlClient.SqlCommand();

            // 
            // oleDbDataAdapter_LoadSaveCitationColumns
            // 

            this.oleDbDataAdapter_LoadSaveCitationColumns.DeleteCommand = this.oleDbDeleteCommand1;
            this.oleDbDataAdapter_LoadSaveCitationColumns.InsertCommand = this.oleDbInsertCommand1;
            this.oleDbDataAdapter_LoadSaveCitationColumns.SelectCommand = this.oleDbSelectCommand1;
            this.oleDbDataAdapter_LoadSaveCitationColumns.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                                                                                                                               new System.Data.Common.DataTableMapping("Table", "Citation_columns", new System.Data.Common.DataColumnMapping[] {
                                                                                                                                                                                                                                                    new System.Data.Common.DataColumnMapping("Citation_Column_Name", "Citation_Column_Name"),
                                                                                                                                                                                                                                                    new System.Data.Common.DataColumnMapping("Citation_DataType_Key", "Citation_DataType_Key")})});
            this.oleDbDataAdapter_LoadSaveCitationColumns.UpdateCommand = this.oleDbUpdateCommand1;

            // 
            // oleDbSelectCommand1
            // 
            this.oleDbSelectCommand1.CommandText = 
                "SELECT Citation_Column_Name, Citation_DataType_Key FROM Citation_columns";

            // 
            // oleDbInsertCommand1
            // 
            this.oleDbInsertCommand1.CommandText = "INSERT INTO Citation_columns(Citation_Column_Name, Citation_DataType_Key) VALUES " +
                "(@Citation_Column_Name, @Citation_DataType_Key)";
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("Citation_Column_Name", System.Data.SqlDbType.NVarChar, 50, "Citation_Column_Name"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("Citation_DataType_Key", System.Data.SqlDbType.Int, 0, "Citation_DataType_Key"));
            
            // 
            // oleDbUpdateCommand1
            // 
            this.oleDbUpdateCommand1.CommandText = @"UPDATE Citation_columns SET Citation_Column_Name = @Citation_Column_Name, Citation_DataType_Key = @Citation_DataType_Key WHERE (Citation_Column_Name = @Original_Citation_Column_Name)";
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("Citation_Column_Name", System.Data.SqlDbType.NVarChar, 50, "Citation_Column_Name"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("Citation_DataType_Key", System.Data.SqlDbType.Int, 0, "Citation_DataType_Key"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("Original_Citation_Column_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Citation_Column_Name", System.Data.DataRowVersion.Original, null));
            
            // 
            // oleDbDeleteCommand1
            // 
            this.oleDbDeleteCommand1.CommandText = "DELETE FROM Citation_columns WHERE (Citation_Column_Name = @Original_Citation_Colum" +
                "n_Name)";
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_Citation_Column_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Citation_Column_Name", System.Data.DataRowVersion.Original, null));


        }

        /// <summary>
        /// Update and delete match rows by the original Citation_Column_Name, so renaming a column
        /// still finds its old row; the name acts as the key.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter oleDbDataAdapter_LoadSaveCitationColumns;
        private System.Data.SqlClient.SqlCommand oleDbSelectCommand1;
        private System.Data.SqlClient.SqlCommand oleDbInsertCommand1;
        private System.Data.SqlClient.SqlCommand oleDbUpdateCommand1;
        private System.Data.SqlClient.SqlCommand oleDbDeleteCommand1;
        #endregion //Generated Code

    }
}
