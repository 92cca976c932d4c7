/*
 * Loads and saves bibliography citations between the database biblio table and a typed data set,
 * using a SqlDataAdapter whose insert, update and delete commands are set up in
 * InitializeComponent. Every query method builds a clause and passes it to
 * GetCitationsAndAssociatedDates, which first loads all dates through DateDB. It then appends the
 * clause and a fixed sort to the saved base SELECT and fills the shared data set. SearchCitations
 * also adds its values as parameters on the adapter's select command. StoreCitations sends pending
 * row changes back, and the RowUpdated handler replaces the key of each inserted row with the one
 * the server assigned.
 */
using System;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;

namespace AlroNor
{
	/// <summary>
	/// Summary description for BiblioDB.
	/// </summary>
	public class BiblioDB : System.ComponentModel.Component
	{
		#region Member variables
        /// <summary>
        /// Adapter for the bib_type_def table, mapping its four columns and using the four commands
        /// declared just below.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter oleDbDataAdapter_LoadSaveBiblioTypeDef;
        private System.Data.SqlClient.SqlCommand oleDbSelectCommand1;
        private System.Data.SqlClient.SqlCommand oleDbInsertCommand1;
        private System.Data.SqlClient.SqlCommand oleDbUpdateCommand1;
        private System.Data.SqlClient.SqlCommand oleDbDeleteCommand1;
        /// <summary>
        /// Adapter for the biblio table: its select text is rewritten for every query, and its
        /// RowUpdated event is wired to the key handler at the end of the class.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter oleDbDataAdapter_LoadSaveBiblio;
        private System.Data.SqlClient.SqlCommand oleDbSelectCommand3;
        private System.Data.SqlClient.SqlCommand oleDbInsertCommand2;
        private System.Data.SqlClient.SqlCommand oleDbUpdateCommand2;
        private System.Data.SqlClient.SqlCommand oleDbDeleteCommand2;
		#endregion

		#region Constructors, etc
		/// <summary>
		/// Data set shared with the caller that passed it in and with DateDB, so the citations and
		/// dates loaded here land in the same set.
		/// </summary>
		private AlroNorSetTM dataSet_;
		/// <summary>
		/// Holds the designer's base SELECT, which ends at "FROM biblio", so each query appends its
		/// clause to the original text rather than to the previous query's.
		/// </summary>
		private string biblioSelectText_;

		/// <summary>
		/// Constructor.
		/// </summary>
		public BiblioDB()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Constructor with an existing data set
		/// Call this constructor when the required tables are already in dataSet_, such as
		/// references, which uses UnitEventsDB.
		/// </summary>
		/// <param name="dataSet"></param>
		public BiblioDB(AlroNorSetTM dataSet)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
			// Tables already loaded by the caller stay in this set, and loads from this class are
			// added to it.
			dataSet_ = dataSet;
		}

		#endregion

		/// <summary>
		/// Store the biblio table
		/// </summary>
		public void StoreCitations()
		{
			// Sends the inserted, edited and removed biblio rows using the adapter's commands.
			DataAccess.UpdateTMDataTable(oleDbDataAdapter_LoadSaveBiblio, dataSet_.biblio);
		}

		/// <summary>
		/// Load the entire biblio table
		/// </summary>
		/// <returns></returns>
		public AlroNorSetTM.biblioDataTable GetAllCitations()
		{
			// An empty clause selects every citation.
			return GetCitationsAndAssociatedDates("");
		}

		/// <summary>
		/// Get citations with specified WHERE clause.
		/// </summary>
		/// <param name="citationWhereClause">SQL WHERE clause (without "WHERE").
		/// You can't specify an "ORDER BY" clause - an exception is thrown: to do so, 
		/// change the implemenation of this method - or something.
		/// </param>
		/// <returns></returns>
		protected AlroNorSetTM.biblioDataTable GetCitationsAndAssociatedDates (string citationWhereClause)
		{
			// The method appends its own ORDER BY, so a caller's clause must not contain one.
			if (citationWhereClause.ToLower().IndexOf("order by") != -1)
				throw new Exception("You can't specify order by in the SQL. Must change implementation of this method - or something");

			// With the parameterless constructor there is no data set yet, so the first load
			// creates one.
			if (dataSet_ == null)
				dataSet_ = new AlroNorSetTM();
			// Constraints are off while dates and citations load, because related rows can arrive
			// in any order; turning them back on validates everything at once.
			dataSet_.EnforceConstraints = false;

			// Always get the dates for the citation.
			new DateDB(dataSet_).GetAllDates();
			// Always return citations in type, title order
			if (biblioSelectText_ == null)
				biblioSelectText_ = oleDbDataAdapter_LoadSaveBiblio.SelectCommand.CommandText;
			// Example: GetCitationsByType(3) produces "SELECT DISTINCT ... FROM biblio WHERE
			// ref_type_id=3 ORDER BY Ref_Type_ID, Title".
			oleDbDataAdapter_LoadSaveBiblio.SelectCommand.CommandText = biblioSelectText_ + " " + citationWhereClause.Trim() + " ORDER BY Ref_Type_ID, Title";
			DataAccess.GetTMDataSet(dataSet_, oleDbDataAdapter_LoadSaveBiblio);
			// Turning enforcement back on checks all loaded rows, and it throws if any key or
			// relation constraint fails.
			dataSet_.EnforceConstraints = true;

			// Returns the biblio table of the shared set itself, so every call hands back the same
			// table instance.
			return dataSet_.biblio;
		}

		/// <summary>
		/// Get the citations associated with an assignment
		/// </summary>
		/// <param name="assignmentID"></param>
		/// <returns></returns>
		public AlroNorSetTM.biblioDataTable GetCitationsForAssignment(int assignmentID)
		{
			// Join clauses go straight after "FROM biblio". DISTINCT in the select keeps one row
			// per citation even when the join matches it several times.
			return GetCitationsAndAssociatedDates("INNER JOIN citationXassignment ON (citationXassignment.citation_key = biblio.ref_key AND citationXassignment.assignment_key = " + assignmentID + ")");
		}

		/// <summary>
		/// Get the citations related to a class (session)
		/// </summary>
		/// <param name="classId"></param>
		/// <returns></returns>
		public AlroNorSetTM.biblioDataTable GetCitationsForClass(int classId)
		{
			// The subquery gathers the assignments that belong to the class. For classId 7 the
			// clause ends with "WHERE Class_Key = 7))".
			return GetCitationsAndAssociatedDates("INNER JOIN citationXassignment ON (citationXassignment.citation_key = biblio.ref_key "
				+ "AND citationXassignment.assignment_key IN(SELECT Assign_key FROM TMDB.dbo.assignments(NOLOCK) WHERE Class_Key = " + classId + "))");
		}

		/// <summary>
		/// Get the specified citation
		/// </summary>
		/// <param name="citationKey"></param>
		/// <returns></returns>
		public AlroNorSetTM.biblioRow GetCitationByKey (int citationKey)
		{
			// Unlike the join clauses, this one carries its own WHERE, because the base select
			// stops at "FROM biblio".
			AlroNorSetTM.biblioDataTable citations = GetCitationsAndAssociatedDates("WHERE ref_key=" + citationKey);
			// Returns null when no citation has this key.
			return citations.FindByRef_key(citationKey);
		}

		/// <summary>
		/// Get the citations associated with a fact
		/// </summary>
		/// <param name="factID"></param>
		/// <returns></returns>
		public AlroNorSetTM.biblioDataTable GetCitationsForFact(int factID)
		{
			// Links a citation to the fact through fact_refs, which matches on ref_key.
			return GetCitationsAndAssociatedDates("INNER JOIN fact_refs ON (fact_refs.ref_key = biblio.Ref_key AND fact_refs.fact_key=" + factID + ")");
		}

		/// <summary>
		/// Get citations for the specified citation type
		/// </summary>
		/// <param name="citationType"></param>
		/// <returns></returns>
		public AlroNorSetTM.biblioDataTable GetCitationsByType(int citationType)
		{
			// Example: citationType 3 gives "WHERE ref_type_id=3".
			return GetCitationsAndAssociatedDates("WHERE ref_type_id=" + citationType);
		}

		/// <summary>
		/// Do a search
		/// </summary>
		/// <param name="searchCriteria"></param>
		/// <returns></returns>
		public AlroNorSetTM.biblioDataTable SearchCitations(CitationSearchCriteria searchCriteria)
		{
			StringBuilder selectCommand = new StringBuilder();
			// Collects the title, author and type conditions, which are joined into one WHERE
			// clause at the end.
			StringBuilder whereClause = new StringBuilder();
			// Clears the @Title and @Author parameters left by any earlier search, so that only
			// this search's values are sent with the command.
			oleDbDataAdapter_LoadSaveBiblio.SelectCommand.Parameters.Clear();
			// The title pattern is "War%" when the title must start with the text, or "%War%"
			// otherwise.
			if (searchCriteria.Title.Trim().Length > 0)
			{
				// This is the first condition, so the builder is still empty here.
				if (whereClause.Length > 0)
					whereClause.Append(" OR ");
				whereClause.Append("(Title LIKE @Title)");
				oleDbDataAdapter_LoadSaveBiblio.SelectCommand.Parameters.Add(
					new SqlParameter("@Title", 
						(searchCriteria.TitleMustStartWithTitleText ? "" : "%")
						+ searchCriteria.Title + "%"));
			}
			// Authors is an array, and each entry becomes one LIKE condition.
			if (searchCriteria.Authors.Length > 0)
			{
				StringBuilder authorsWhereClause = new StringBuilder();
				int authorIndex = 0;
				foreach (string author in searchCriteria.Authors)
				{
					// Leading and trailing dots are dropped, so "Smith." also matches "Smith".
					string nextAuthor = author.Trim('.');
					// A separator is written only between conditions, never before the first one.
					if (authorsWhereClause.Length > 0)
					{
						// Example: the authors {"Smith.", "Jones"} with all required give
						// "(Authors LIKE @Author0) AND (Authors LIKE @Author1)", with the values
						// "%Smith%" and "%Jones%".
						if (searchCriteria.AllAuthorsMustBePresent)
							authorsWhereClause.Append(" AND ");
						else
							authorsWhereClause.Append(" OR ");
					}
					// Each author gets its own parameter, @Author0, @Author1 and so on, so names
					// never appear in the SQL text.
					string authorParameter = "@Author" + authorIndex++;
					authorsWhereClause.Append("(Authors LIKE " + authorParameter + ")");
					oleDbDataAdapter_LoadSaveBiblio.SelectCommand.Parameters.Add(
						new SqlParameter(authorParameter, "%" + nextAuthor + "%"));
				}
				// The author group is joined to the title condition with AND, and its brackets
				// keep the inner OR/AND from mixing with it.
				if (whereClause.Length > 0)
					whereClause.Append(" AND ");
				// With the title condition present as well, the result is "(Title LIKE @Title) AND
				// ((Authors LIKE @Author0) OR ...)".
				whereClause.Append("(" + authorsWhereClause + ")");
			}
			if (searchCriteria.PublicationType != null)
			{
				if (whereClause.Length > 0)
					whereClause.Append(" AND ");
				// The type value is written into the SQL text as its string form rather than
				// passed as a parameter.
				whereClause.Append("(Ref_Type_ID = " + searchCriteria.PublicationType + ")");
			}
			// With no criteria at all, every citation is returned.
			if (whereClause.Length > 0)
			{
				// Produces, for example, " WHERE (Title LIKE @Title) AND (Ref_Type_ID = 2)", which
				// GetCitationsAndAssociatedDates appends to the base select.
				string fullWhere = selectCommand + " WHERE " + whereClause;
				return GetCitationsAndAssociatedDates(fullWhere);
			}
			else
			{
				// An empty clause here makes the query return every citation, in type and title
				// order.
				return GetCitationsAndAssociatedDates(selectCommand.ToString());
			}
		}

		#region Autogenerated stuff
        /// <summary>
        /// Builds both adapters and their commands. The biblio insert leaves out Ref_key so that
        /// the server generates it, while update and delete match rows on the Original version of
        /// Ref_key.
        /// </summary>
        private void InitializeComponent()
        {
            this.oleDbDataAdapter_LoadSaveBiblioTypeDef = new System.Data.SqlClient.SqlDataAdapter();
            this.oleDbDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
            this.oleDbInsertCommand1 = new System.Data.SqlClient.SqlCommand();
            this.oleDbSelectCommand1 = new System.Data.SqlClient.SqlCommand();
            this.oleDbUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
            this.oleDbDataAdapter_LoadSaveBiblio = new System.Data.SqlClient.SqlDataAdapter();
            this.oleDbDeleteCommand2 = new System.Data.SqlClient.SqlCommand();
            this.oleDbInsertCommand2 = new System.Data.SqlClient.SqlCommand();
            this.oleDbSelectCommand3 = new System.Data.SqlClient.SqlCommand();
            this.oleDbUpdateCommand2 = new System.Data.SqlClient.SqlCommand();
            // 
            // oleDbDataAdapter_LoadSaveBiblioTypeDef
            // 
            this.oleDbDataAdapter_LoadSaveBiblioTypeDef.DeleteCommand = this.oleDbDeleteCommand1;
            this.oleDbDataAdapter_LoadSaveBiblioTypeDef.InsertCommand = this.oleDbInsertCommand1;
            this.oleDbDataAdapter_LoadSaveBiblioTypeDef.SelectCommand = this.oleDbSelectCommand1;
            this.oleDbDataAdapter_LoadSaveBiblioTypeDef.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                                                                                                                               new System.Data.Common.DataTableMapping("Table", "bib_type_def", new System.Data.Common.DataColumnMapping[] {
                                                                                                                                                                                                                                              new System.Data.Common.DataColumnMapping("Bib_column", "Bib_column"),
                                                                                                                                                                                                                                              new System.Data.Common.DataColumnMapping("Bib_type_def_key", "Bib_type_def_key"),
                                                                                                                                                                                                                                              new System.Data.Common.DataColumnMapping("Bib_type_key", "Bib_type_key"),
                                                                                                                                                                                                                                              new System.Data.Common.DataColumnMapping("Description", "Description")})});
            this.oleDbDataAdapter_LoadSaveBiblioTypeDef.UpdateCommand = this.oleDbUpdateCommand1;
            // 
            // oleDbDeleteCommand1
            // 
            this.oleDbDeleteCommand1.CommandText = "DELETE FROM bib_type_def WHERE (Bib_type_def_key = @Original_Bib_type_def_key)";
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_Bib_type_def_key", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Bib_type_def_key", System.Data.DataRowVersion.Original, null));
            // 
            // oleDbInsertCommand1
            // 
            this.oleDbInsertCommand1.CommandText = "INSERT INTO bib_type_def(Bib_column, Bib_type_key, Description) VALUES (@Bib_colum" +
                "n, @Bib_type_key, @Description)";
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Bib_column", System.Data.SqlDbType.VarChar, 25, "Bib_column"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Bib_type_key", System.Data.SqlDbType.Int, 0, "Bib_type_key"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.VarChar, 60, "Description"));
            // 
            // oleDbSelectCommand1
            // 
            this.oleDbSelectCommand1.CommandText = "SELECT  DISTINCT Bib_column, Bib_type_def_key, Bib_type_key, Description FROM bib" +
                "_type_def";
            // 
            // oleDbUpdateCommand1
            // 
            this.oleDbUpdateCommand1.CommandText = @"UPDATE bib_type_def SET Bib_column = @Bib_column, Bib_type_key = @Bib_type_key , Description = @Description WHERE (Bib_type_def_key = @Original_Bib_type_def_key)";
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Bib_column", System.Data.SqlDbType.VarChar, 25, "Bib_column"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Bib_type_key", System.Data.SqlDbType.Int, 0, "Bib_type_key"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.VarChar, 60, "Description"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_Bib_type_def_key", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Bib_type_def_key", System.Data.DataRowVersion.Original, null));
            // 
            // oleDbDataAdapter_LoadSaveBiblio
            // 
            this.oleDbDataAdapter_LoadSaveBiblio.DeleteCommand = this.oleDbDeleteCommand2;
            this.oleDbDataAdapter_LoadSaveBiblio.InsertCommand = this.oleDbInsertCommand2;
            this.oleDbDataAdapter_LoadSaveBiblio.SelectCommand = this.oleDbSelectCommand3;
            this.oleDbDataAdapter_LoadSaveBiblio.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
                                                                                                                      new System.Data.Common.DataTableMapping("Table", "biblio", new System.Data.Common.DataColumnMapping[] {
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Accession_number", "Accession_number"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Address", "Address"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Authors", "Authors"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Availability", "Availability"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Call_number", "Call_number"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Categories", "Categories"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Country", "Country"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Date_input", "Date_input"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Date_modified", "Date_modified"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Date_pub", "Date_pub"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Date_written", "Date_written"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Description", "Description"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Edition", "Edition"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Editor", "Editor"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Extent_work", "Extent_work"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("First_published", "First_published"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Isbn", "Isbn"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Issue", "Issue"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Label", "Label"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Languages", "Languages"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Location", "Location"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Modified_by", "Modified_by"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Notes", "Notes"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Other_UID", "Other_UID"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Owner", "Owner"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Page_end", "Page_end"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Page_start", "Page_start"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Periodical_title", "Periodical_title"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Place_pub", "Place_pub"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Publisher", "Publisher"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Ref_key", "Ref_key"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Ref_type", "Ref_type"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Ref_type_ID", "Ref_type_ID"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Reference", "Reference"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Reprint", "Reprint"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Sections", "Sections"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Subject", "Subject"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Title", "Title"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Title_short", "Title_short"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Translator", "Translator"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Type_work", "Type_work"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Url", "Url"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Volume", "Volume"),
                                                                                                                                                                                                                new System.Data.Common.DataColumnMapping("Work_reviewed", "Work_reviewed")})});
            this.oleDbDataAdapter_LoadSaveBiblio.UpdateCommand = this.oleDbUpdateCommand2;
            this.oleDbDataAdapter_LoadSaveBiblio.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(this.oleDbDataAdapter_LoadSaveBiblio_RowUpdated);
            // 
            // oleDbDeleteCommand2
            // 
            this.oleDbDeleteCommand2.CommandText = "DELETE FROM biblio WHERE (Ref_key = @Original_Ref_key)";
            this.oleDbDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_Ref_key", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Ref_key", System.Data.DataRowVersion.Original, null));
            // 
            // oleDbInsertCommand2
            // 
            this.oleDbInsertCommand2.CommandText = @"INSERT INTO biblio(Accession_number, Address, Authors, Availability, Call_number, Categories, Country, Date_input, Date_modified, Date_pub, Date_written, Description, Edition, Editor, Extent_work, First_published, Isbn, Issue, Label, Languages, Location, Modified_by, Notes, Other_UID, Owner, Page_end, Page_start, Periodical_title, Place_pub, Publisher, Ref_type, Ref_type_ID, Reference, Reprint, Sections, Subject, Title, Title_short, Translator, Type_work, Url, Volume, Work_reviewed) VALUES (@Accession_number, @Address, @Authors, @Availability, @Call_number, @Categories, @Country, @Date_input, @Date_modified, @Date_pub, @Date_written, @Description, @Edition, @Editor, @Extent_work, @First_published, @Isbn, @Issue, @Label, @Languages, @Location, @Modified_by, @Notes, @Other_UID, @Owner, @Page_end, @Page_start, @Periodical_title, @Place_pub, @Publisher, @Ref_type, @Ref_type_ID, @Reference, @Reprint, @Sections, @Subject, @Title, @Title_short, @Translator, @Type_work, @Url, @Volume, @Work_reviewed)";
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Accession_number", System.Data.SqlDbType.VarChar, 255, "Accession_number"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Address", System.Data.SqlDbType.VarChar, 255, "Address"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Authors", System.Data.SqlDbType.VarChar, 255, "Authors"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Availability", System.Data.SqlDbType.VarChar, 255, "Availability"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Call_number", System.Data.SqlDbType.VarChar, 255, "Call_number"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Categories", System.Data.SqlDbType.VarChar, 255, "Categories"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Country", System.Data.SqlDbType.VarChar, 255, "Country"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_input", System.Data.SqlDbType.DateTime, 0, "Date_input"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_modified", System.Data.SqlDbType.DateTime, 0, "Date_modified"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_pub", System.Data.SqlDbType.VarChar, 50, "Date_pub"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_written", System.Data.SqlDbType.VarChar, 50, "Date_written"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.VarChar, 255, "Description"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Edition", System.Data.SqlDbType.VarChar, 255, "Edition"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Editor", System.Data.SqlDbType.VarChar, 50, "Editor"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Extent_work", System.Data.SqlDbType.VarChar, 255, "Extent_work"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@First_published", System.Data.SqlDbType.VarChar, 50, "First_published"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Isbn", System.Data.SqlDbType.VarChar, 255, "Isbn"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Issue", System.Data.SqlDbType.VarChar, 25, "Issue"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Label", System.Data.SqlDbType.VarChar, 255, "Label"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Languages", System.Data.SqlDbType.VarChar, 255, "Languages"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Location", System.Data.SqlDbType.VarChar, 255, "Location"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Modified_by", System.Data.SqlDbType.VarChar, 255, "Modified_by"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Notes", System.Data.SqlDbType.VarChar, 255, "Notes"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Other_UID", System.Data.SqlDbType.VarChar, 50, "Other_UID"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Owner", System.Data.SqlDbType.VarChar, 50, "Owner"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Page_end", System.Data.SqlDbType.SmallInt, 0, "Page_end"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Page_start", System.Data.SqlDbType.SmallInt, 0, "Page_start"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Periodical_title", System.Data.SqlDbType.VarChar, 60, "Periodical_title"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Place_pub", System.Data.SqlDbType.VarChar, 255, "Place_pub"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Publisher", System.Data.SqlDbType.VarChar, 255, "Publisher"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ref_type", System.Data.SqlDbType.VarChar, 255, "Ref_type"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ref_type_ID", System.Data.SqlDbType.SmallInt, 0, "Ref_type_ID"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.VarChar, 255, "Reference"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Reprint", System.Data.SqlDbType.VarChar, 50, "Reprint"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Sections", System.Data.SqlDbType.VarChar, 255, "Sections"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Subject", System.Data.SqlDbType.VarChar, 255, "Subject"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.VarChar, 255, "Title"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title_short", System.Data.SqlDbType.VarChar, 255, "Title_short"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Translator", System.Data.SqlDbType.VarChar, 50, "Translator"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Type_work", System.Data.SqlDbType.VarChar, 255, "Type_work"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Url", System.Data.SqlDbType.VarChar, 255, "Url"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Volume", System.Data.SqlDbType.VarChar, 50, "Volume"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Work_reviewed", System.Data.SqlDbType.VarChar, 255, "Work_reviewed"));
            // 
            // oleDbSelectCommand3
            // 
            this.oleDbSelectCommand3.CommandText = @"SELECT DISTINCT Accession_number, Address, Authors, Availability, Call_number, Categories, Country, Date_input, Date_modified, Date_pub, Date_written, biblio.Description, Edition, Editor, Extent_work, First_published, Isbn, Issue, Label, Languages, Location, Modified_by, Notes, Other_UID, Owner, Page_end, Page_start, Periodical_title, Place_pub, Publisher, biblio.Ref_key, Ref_type, Ref_type_ID, Reference, Reprint, Sections, Subject, Title, Title_short, Translator, Type_work, Url, Volume, Work_reviewed FROM biblio";
            // 
            // oleDbUpdateCommand2
            // 
            this.oleDbUpdateCommand2.CommandText = @"UPDATE biblio SET Accession_number = @Accession_number, Address = @Address, Authors = @Authors, Availability = @Availability , Call_number = @Call_number , Categories = @Categories , Country = @Country, Date_input = @Date_input , Date_modified = @Date_modified , Date_pub = @Date_pub, Date_written = @Date_written , Description = @Description , Edition = @Edition , Editor = @Editor , Extent_work = @Extent_work , First_published = @First_published , Isbn = @Isbn , Issue = @Issue , Label = @Label , Languages = @Languages , Location = @Location , Modified_by = @Modified_by , Notes = @Notes , Other_UID = @Other_UID , Owner = @Owner , Page_end = @Page_end , Page_start = @Page_start , Periodical_title = @Periodical_title , Place_pub = @Place_pub , Publisher = @Publisher , Ref_type = @Ref_type , Ref_type_ID = @Ref_type_ID , Reference = @Reference , Reprint = @Reprint , Sections = @Sections , Subject = @Subject , Title = @Title , Title_short = @Title_short , Translator = @Translator , Type_work = @Type_work , Url = @Url , Volume = @Volume , Work_reviewed = @Work_reviewed  WHERE (Ref_key = @Original_Ref_key)";
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Accession_number", System.Data.SqlDbType.VarChar, 255, "Accession_number"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Address", System.Data.SqlDbType.VarChar, 255, "Address"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Authors", System.Data.SqlDbType.VarChar, 255, "Authors"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Availability", System.Data.SqlDbType.VarChar, 255, "Availability"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Call_number", System.Data.SqlDbType.VarChar, 255, "Call_number"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Categories", System.Data.SqlDbType.VarChar, 255, "Categories"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Country", System.Data.SqlDbType.VarChar, 255, "Country"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_input", System.Data.SqlDbType.DateTime, 0, "Date_input"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_modified", System.Data.SqlDbType.DateTime, 0, "Date_modified"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_pub", System.Data.SqlDbType.VarChar, 50, "Date_pub"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Date_written", System.Data.SqlDbType.VarChar, 50, "Date_written"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.VarChar, 255, "Description"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Edition", System.Data.SqlDbType.VarChar, 255, "Edition"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Editor", System.Data.SqlDbType.VarChar, 50, "Editor"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Extent_work", System.Data.SqlDbType.VarChar, 255, "Extent_work"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@First_published", System.Data.SqlDbType.VarChar, 50, "First_published"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Isbn", System.Data.SqlDbType.VarChar, 255, "Isbn"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Issue", System.Data.SqlDbType.VarChar, 25, "Issue"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Label", System.Data.SqlDbType.VarChar, 255, "Label"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Languages", System.Data.SqlDbType.VarChar, 255, "Languages"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Location", System.Data.SqlDbType.VarChar, 255, "Location"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Modified_by", System.Data.SqlDbType.VarChar, 255, "Modified_by"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Notes", System.Data.SqlDbType.VarChar, 255, "Notes"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Other_UID", System.Data.SqlDbType.VarChar, 50, "Other_UID"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Owner", System.Data.SqlDbType.VarChar, 50, "Owner"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Page_end", System.Data.SqlDbType.SmallInt, 0, "Page_end"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Page_start", System.Data.SqlDbType.SmallInt, 0, "Page_start"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Periodical_title", System.Data.SqlDbType.VarChar, 60, "Periodical_title"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Place_pub", System.Data.SqlDbType.VarChar, 255, "Place_pub"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Publisher", System.Data.SqlDbType.VarChar, 255, "Publisher"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ref_type", System.Data.SqlDbType.VarChar, 255, "Ref_type"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ref_type_ID", System.Data.SqlDbType.SmallInt, 0, "Ref_type_ID"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.VarChar, 255, "Reference"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Reprint", System.Data.SqlDbType.VarChar, 50, "Reprint"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Sections", System.Data.SqlDbType.VarChar, 255, "Sections"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Subject", System.Data.SqlDbType.VarChar, 255, "Subject"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.VarChar, 255, "Title"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title_short", System.Data.SqlDbType.VarChar, 255, "Title_short"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Translator", System.Data.SqlDbType.VarChar, 50, "Translator"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Type_work", System.Data.SqlDbType.VarChar, 255, "Type_work"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Url", System.Data.SqlDbType.VarChar, 255, "Url"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Volume", System.Data.SqlDbType.VarChar, 50, "Volume"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Work_reviewed", System.Data.SqlDbType.VarChar, 255, "Work_reviewed"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_Ref_key", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "Ref_key", System.Data.DataRowVersion.Original, null));
        }
		#endregion

		/// <summary>
		/// After each inserted citation is sent, swaps the -1 placeholder key for the identity
		/// value the server gave it.
		/// </summary>
		private void oleDbDataAdapter_LoadSaveBiblio_RowUpdated(object sender, System.Data.SqlClient.SqlRowUpdatedEventArgs e)
		{
			// Fake identity column on insert - replace -1 value with actual identity value
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				// The key column is read-only in the data set, so it is opened only long enough to
				// write the key the server assigned.
				e.Row.Table.Columns["ref_key"].ReadOnly = false;
				try
				{
					// If this call throws, the row keeps the placeholder key it was inserted with.
					e.Row["ref_key"] = DataAccess.GetIdentityColumnTM();
				}
				catch { }
				// Restores the read-only flag whether or not the key was replaced.
				e.Row.Table.Columns["ref_key"].ReadOnly = true;
				// Marks the row unchanged so the key written above is not left looking like a
				// pending edit when the table is stored again.
				e.Row.AcceptChanges();	// MUST DO
			}
		}

	}
}
