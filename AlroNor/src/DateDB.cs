/*
 * Reads and writes rows of the dates table through one SqlDataAdapter whose select, insert, update
 * and delete commands are set up in InitializeComponent. GetAllDates and GetDate fill through
 * DataAccess.GetTMDataSet together with the data set given to the constructor, and StoreDates
 * sends that set's dates table back through DataAccess.UpdateTMDataTable. During a store, the
 * RowUpdated handler writes the database-assigned key into each newly inserted row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

namespace AlroNor
{
	public class DateDB : System.ComponentModel.Component
	{
		private SqlDataAdapter oleDbDataAdapter_LoadSaveDates;
		private SqlCommand oleDbSelectCommand1;
		private SqlCommand oleDbInsertCommand1;
		private SqlCommand oleDbUpdateCommand1;
		private SqlCommand oleDbDeleteCommand1;
		/// <summary>
		/// Stays null with the parameterless constructor, so StoreDates then fails on
		/// dataSet_.dates.
		/// </summary>
		private AlroNorSetTM dataSet_;

		public DateDB()
		{
			InitializeComponent();
		}

		public DateDB(AlroNorSetTM dataSet)
		{
			InitializeComponent();

			dataSet_ = dataSet;
		}

		public void StoreDates()
		{
			DataAccess.UpdateTMDataTable(oleDbDataAdapter_LoadSaveDates,
				dataSet_.dates);
		}

		public AlroNorSetTM.datesDataTable GetAllDates()
		{
			AlroNorSetTM dsTym = DataAccess.GetTMDataSet(dataSet_,
				oleDbDataAdapter_LoadSaveDates);

			return dsTym.dates;
		}

		public AlroNorSetTM.datesRow GetDate(int dateKey)
		{
			// Keep the base query so the appended key filter can be removed afterwards. Because
			// line 86 restores it in a finally, a failed load cannot leave later selects filtered
			// to this key.
			string selectText = oleDbDataAdapter_LoadSaveDates.SelectCommand.CommandText;
			// For dateKey 7 the query becomes the base SELECT followed by " WHERE date_key=7".
			oleDbDataAdapter_LoadSaveDates.SelectCommand.CommandText +=
				" WHERE date_key=" +  dateKey;

			AlroNorSetTM dsTym;
			try
			{
				dsTym = DataAccess.GetTMDataSet(dataSet_,
					oleDbDataAdapter_LoadSaveDates);
			}
			finally
			{
				oleDbDataAdapter_LoadSaveDates.SelectCommand.CommandText = selectText;
			}
			// An unknown key returns no rows and ends in an exception, not a null row.
			if (dsTym.dates.Rows.Count == 0)
				throw new Exception("Couldnt load record of key " + dateKey);
			AlroNorSetTM.datesRow row = dsTym.dates.FindByDate_Key(dateKey);
			return row;
		}

		/// <summary>
		/// The insert leaves out Date_Key so the database supplies it, while update and delete find
		/// the row by its original Date_Key value.
		/// </summary>
		private void InitializeComponent()
		{
			this.oleDbDataAdapter_LoadSaveDates = new System.Data.SqlClient.SqlDataAdapter();
			this.oleDbDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
			this.oleDbInsertCommand1 = new System.Data.SqlClient.SqlCommand();
			this.oleDbSelectCommand1 = new System.Data.SqlClient.SqlCommand();
			this.oleDbUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
			// 
			// oleDbDataAdapter_LoadSaveDates
			// 
			this.oleDbDataAdapter_LoadSaveDates.DeleteCommand = this.oleDbDeleteCommand1;
			this.oleDbDataAdapter_LoadSaveDates.InsertCommand = this.oleDbInsertCommand1;
			this.oleDbDataAdapter_LoadSaveDates.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapter_LoadSaveDates.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																										  new System.Data.Common.DataTableMapping("Table", "dates", new System.Data.Common.DataColumnMapping[] {
																																																									new System.Data.Common.DataColumnMapping("BC_String", "BC_String"),
																																																									new System.Data.Common.DataColumnMapping("Century", "Century"),
																																																									new System.Data.Common.DataColumnMapping("Date_Key", "Date_Key"),
																																																									new System.Data.Common.DataColumnMapping("Day_of_Month", "Day_of_Month"),
																																																									new System.Data.Common.DataColumnMapping("Day_of_Week", "Day_of_Week"),
																																																									new System.Data.Common.DataColumnMapping("Day_Of_Year", "Day_Of_Year"),
																																																									new System.Data.Common.DataColumnMapping("Hour", "Hour"),
																																																									new System.Data.Common.DataColumnMapping("Is_AD", "Is_AD"),
																																																									new System.Data.Common.DataColumnMapping("Is_Approx", "Is_Approx"),
																																																									new System.Data.Common.DataColumnMapping("Is_BC", "Is_BC"),
																																																									new System.Data.Common.DataColumnMapping("Is_Gregorian", "Is_Gregorian"),
																																																									new System.Data.Common.DataColumnMapping("Minute", "Minute"),
																																																									new System.Data.Common.DataColumnMapping("Month", "Month"),
																																																									new System.Data.Common.DataColumnMapping("Quarter", "Quarter"),
																																																									new System.Data.Common.DataColumnMapping("Second", "Second"),
																																																									new System.Data.Common.DataColumnMapping("Week_Of_Year", "Week_Of_Year"),
																																																									new System.Data.Common.DataColumnMapping("Year", "Year")})});
			this.oleDbDataAdapter_LoadSaveDates.UpdateCommand = this.oleDbUpdateCommand1;
			this.oleDbDataAdapter_LoadSaveDates.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(this.oleDbDataAdapter_LoadSaveDates_RowUpdated);
			// 
			// oleDbDeleteCommand1
			// 
			this.oleDbDeleteCommand1.CommandText = "DELETE FROM dates WHERE (Date_Key = @Original_Date_Key)";
			this.oleDbDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_Date_Key", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Date_Key", System.Data.DataRowVersion.Original, null));
			//
			// oleDbInsertCommand1
			// 
			this.oleDbInsertCommand1.CommandText = ("INSERT INTO dates" +
				"(BC_String, Century, Day_of_Month, Day_of_Week, Day_Of_Year, [Hour], Is_AD, Is_A"+
				"pprox, Is_BC, Is_Gregorian, [Minute], [Month], [Quarter], [Second], Week_Of_Year," +
				" [Year]) VALUES (@BC_String,@Century,@Day_of_Month,@Day_of_Week,@Day_Of_Year,@Hou" +
				"r,@Is_AD,@Is_Approx,@Is_BC,@Is_Gregorian,@Minute,@Month,@Quarter,@Second,@Week_Of_" +
				"Year,@Year)");
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BC_String", System.Data.SqlDbType.NVarChar, 50, "BC_String"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Century", System.Data.SqlDbType.Int, 0, "Century"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Day_of_Month", System.Data.SqlDbType.Int, 0, "Day_of_Month"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Day_of_Week", System.Data.SqlDbType.Int, 0, "Day_of_Week"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Day_Of_Year", System.Data.SqlDbType.Int, 0, "Day_Of_Year"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Hour", System.Data.SqlDbType.Int, 0, "Hour"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_AD", System.Data.SqlDbType.SmallInt, 2, "Is_AD"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_Approx", System.Data.SqlDbType.SmallInt, 2, "Is_Approx"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_BC", System.Data.SqlDbType.SmallInt, 2, "Is_BC"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_Gregorian", System.Data.SqlDbType.SmallInt, 2, "Is_Gregorian"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Minute", System.Data.SqlDbType.Int, 0, "Minute"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Month", System.Data.SqlDbType.Int, 0, "Month"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Quarter", System.Data.SqlDbType.Int, 0, "Quarter"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Second", System.Data.SqlDbType.Int, 0, "Second"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Week_Of_Year", System.Data.SqlDbType.Int, 0, "Week_Of_Year"));
			this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Year", System.Data.SqlDbType.Int, 0, "Year"));
			// 
			// oleDbSelectCommand1
			// 
            oleDbSelectCommand1.CommandText = ("SELECT BC_String, Century, Date_Key, Day_of_Month, Day_of_Week, Day_" +
                "Of_Year, Hour, Is_AD, Is_Approx, Is_BC, Is_Gregorian, Minute, Month, Quarter, Second" +
                ", Week_Of_Year, Year FROM dates");
			// 
			// oleDbUpdateCommand1
			// 
			this.oleDbUpdateCommand1.CommandText = ("UPDATE dates SET BC_String = @BC_String, Century = @Century, Day_of_Month " +
				"= @Day_of_Month, Day_of_Week = @Day_of_Week, Day_Of_Year = @Day_Of_Year, [Hour] =" +
				" @Hour, Is_AD = @Is_AD, Is_Approx = @Is_Approx, Is_BC = @Is_BC, Is_Gregorian = @I" +
				"s_Gregorian, [Minute] = @Minute, [Month] = @Month, [Quarter] = @Quarter, [Second] " +
				"= @Second, Week_Of_Year = @Week_Of_Year , [Year] = @Year WHERE (Date_Key = @Orig" +
				"inal_Date_Key )");
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BC_String", System.Data.SqlDbType.NVarChar, 50, "BC_String"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Century", System.Data.SqlDbType.Int, 0, "Century"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Day_of_Month", System.Data.SqlDbType.Int, 0, "Day_of_Month"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Day_of_Week", System.Data.SqlDbType.Int, 0, "Day_of_Week"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Day_Of_Year", System.Data.SqlDbType.Int, 0, "Day_Of_Year"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Hour", System.Data.SqlDbType.Int, 0, "Hour"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_AD", System.Data.SqlDbType.SmallInt, 2, "Is_AD"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_Approx", System.Data.SqlDbType.SmallInt, 2, "Is_Approx"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_BC", System.Data.SqlDbType.SmallInt, 2, "Is_BC"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Is_Gregorian", System.Data.SqlDbType.SmallInt, 2, "Is_Gregorian"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Minute", System.Data.SqlDbType.Int, 0, "Minute"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Month", System.Data.SqlDbType.Int, 0, "Month"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Quarter", System.Data.SqlDbType.Int, 0, "Quarter"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Second", System.Data.SqlDbType.Int, 0, "Second"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Week_Of_Year", System.Data.SqlDbType.Int, 0, "Week_Of_Year"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Year", System.Data.SqlDbType.Int, 0, "Year"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_Date_Key", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Date_Key", System.Data.DataRowVersion.Original, null));
		}

		/// <summary>
		/// After each insert, this copies the key the database assigned into the new row.
		/// </summary>
		private void oleDbDataAdapter_LoadSaveDates_RowUpdated(object sender,
			System.Data.SqlClient.SqlRowUpdatedEventArgs e)
		{
			// Only inserts get a new key, and only those not already marked as failed.
			if (e.StatementType == StatementType.Insert &&
				e.Status == UpdateStatus.Continue)
			{
				try
				{
					// The key column is read-only, so it is unlocked only for this write and
					// locked again in finally.
					e.Row.Table.Columns["date_key"].ReadOnly = false;

					try 
					{
						e.Row["date_key"] = DataAccess.GetIdentityColumnTM();

						// This marks the row unchanged, so the next store does not insert it again.
						e.Row.AcceptChanges();
					}
					catch (Exception ex)
					{
						// With ErrorsOccurred, the adapter's Update reports this exception for the
						// row instead of treating it as saved.
						e.Errors = ex;
						e.Status = UpdateStatus.ErrorsOccurred;
					}
				}
				finally
				{
					e.Row.Table.Columns["date_key"].ReadOnly = true;
				}
			}
		}
	}
}
