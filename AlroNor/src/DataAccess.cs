/*
 * Gives the rest of the program static access to two SQL Server databases through the ConnectionTM
 * and ConnectionTMDB properties. Each property lazily builds one open SqlConnection, caches it and
 * shares it with every caller. Both read app settings to choose between a complete connection
 * string and one assembled for a local named instance. They then call GetConnection, which starts
 * a fixed-named Windows service if it is stopped and then opens the connection. Most other methods
 * follow one pattern: build a SqlCommand, usually for a stored procedure, bind typed parameters,
 * attach a cached connection and either fill a DataTable or execute it. A few methods compose
 * statement text for user-defined collection tables, and the batch methods hand whole DataTables
 * to a SqlDataAdapter so that each row's RowState picks its command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Globalization;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Specialized;

namespace AlroNor
{
	#region Class Definiton:
	/// <summary>
	/// The class is abstract and has only static members, so callers use it through its type name;
	/// the two cached connections are process-wide state shared by every caller.
	/// </summary>
	public abstract class DataAccess
	{
		/// <summary>
		/// Signature for SearchMSDE listeners; GetConnection raises it with a null sender and
		/// EventArgs.Empty.
		/// </summary>
		public delegate void SearchingMSDEHandler(object sender, System.EventArgs e);
		
		/// <summary>
		/// Backing delegate for DataAccessEventRaised; Log is the method that raises it, always
		/// with a null sender.
		/// </summary>
		protected static event DataAccessEventHandler dataAccessEvent_;
		/// <summary>
		/// Raised before each connection string is tried, ahead of the service check and the open
		/// attempt. Reading a property whose cached connection is already open raises nothing.
		/// </summary>
		public static event SearchingMSDEHandler SearchMSDE;
		/// <summary>
		/// Cached connection for ConnectionTMDB; it is replaced whenever it is null or not in the
		/// Open state.
		/// </summary>
		protected static SqlConnection connectionTMDB_;
		/// <summary>
		/// Cached connection for ConnectionTM, under the same replace-when-not-open rule.
		/// </summary>
		protected static SqlConnection connectionTM_; 
		
    	#region Connections:
	    	/// <summary>
	    	/// Getter wrapper for open connection to the given TM database. This method will open a
	    	/// connection if it has not been opened already
	    	/// </summary>
	    	public static SqlConnection ConnectionTM
	    	{
	    		// Each read checks the cached connection first, so once it is open the same
	    		// SqlConnection goes to every caller. A connection found closed or broken is not
	    		// reopened: a brand-new one is built and stored in its place.
	    		get
	    		{
	    			if( null == connectionTM_ || connectionTM_.State != ConnectionState.Open )
	    			{
		    			// get the connection string from app.config file
		    			string connString = string.Empty;
		    			
		    			// check whether the application using local server or remote server
		    			bool usingServer = false; 
		    			// UsingServer defaults to remote mode. A missing key, or exactly True or
		    			// true, selects the stored connection string. Any other text, including
		    			// TRUE or False, selects the local-instance branch.
		    			string[] val = System.Configuration.ConfigurationSettings.AppSettings.GetValues("UsingServer");
		    			if(val ==null || val.Length == 0 || val[0] == "True" || val[0] == "true")
			    			usingServer = true;

		    			if( usingServer )
	    			{
		    				// In remote mode the CONN_TM key must exist in appSettings, because
		    				// the first element of its values is read directly.
		    				connString = System.Configuration.ConfigurationSettings.AppSettings.GetValues(
		    					"CONN_TM")[0];
		    			}
		    			else
		    			{
			    			// Local mode assembles the string from the connectionTMSettings
			    			// section; a key missing from it becomes an empty string.
			    			string instanceName = GetConnectionKey("connectionTMSettings", 
			    				"InstanceName", string.Empty
			    				);
			    			
			    			// The data source joins this computer's name to the instance name; for
			    			// example, machine PC1 and instance SQLX give PC1\SQLX.
			    			string serverName = SystemInformation.ComputerName + "\\" + instanceName;
			    			string dbName = GetConnectionKey("connectionTMSettings", "DataBase", 
			    				string.Empty);
			    			string uName = GetConnectionKey("connectionTMSettings", "User ID", 
			    				string.Empty);
			    			string pwd = GetConnectionKey("connectionTMSettings", "Password", 
			    				string.Empty);		
			    			
			    			// Only four keywords are written and every other option keeps its
			    			// SqlClient default; a user id and password with no integrated
			    			// security means SQL Server authentication.
			    			connString = "Data Source = " + serverName + "; Initial Catalog = " + dbName + 
			    				";User Id = " + uName + "; Password = " + pwd + ";" ;
		    			}
		    				
		    			// A one-element array is passed, so GetConnection either opens exactly
		    			// this string or throws its collected error.
		    			connectionTM_ = GetConnection(new string[] { connString});
	    			}
	    			return connectionTM_;
	    		}
	    	}
		    
		    /// <summary>
	    	/// Getter wrapper for open connection to the given TM database. This method will open a
	    	/// connection if it has not been opened already
	    	/// </summary>
	    	public static SqlConnection ConnectionTMDB
	    	{
	    		// Same lazy open-and-cache rule as ConnectionTM. Remote mode reads CONN_TMDB and
	    		// local mode reads the connectionTMDBSettings section, so the two databases can
	    		// sit on different servers or instances.
	    		get
	    		{
	    			if( null == connectionTMDB_ || connectionTMDB_.State != ConnectionState.Open )
	    			{
		    			// get the connection string from app.config file
		    			string connString = string.Empty;
		    			
		    			// check whether the application using local server or remote server
		    			bool usingServer = false; 
		    			string[] val = System.Configuration.ConfigurationSettings.AppSettings.GetValues("UsingServer");
		    			if(val ==null || val.Length == 0 || val[0] == "True" || val[0] == "true")
			    			usingServer = true;

		    			if( usingServer )
	    			{
		    				connString = System.Configuration.ConfigurationSettings.AppSettings.GetValues(
		    					"CONN_TMDB")[0];
		    			}
		    			else
		    			{
			    			// Local mode for this database reads the connectionTMDBSettings
			    			// section; missing keys again become empty strings.
			    			string instanceName = GetConnectionKey("connectionTMDBSettings", 
			    				"InstanceName", string.Empty
			    				);
			    			
			    			string serverName = SystemInformation.ComputerName + "\\" + instanceName;
			    			string dbName = GetConnectionKey("connectionTMDBSettings", "DataBase", 
			    						string.Empty);
			    			string uName = GetConnectionKey("connectionTMDBSettings", "User ID", 
			    				string.Empty);
			    			string pwd = GetConnectionKey("connectionTMDBSettings", "Password", 
			    				string.Empty);		
			    			
			    			connString = "Data Source = " + serverName + "; Initial Catalog = " + 
			    				dbName + ";User Id = " + uName + "; Password = " + pwd + ";" ;
		    			}
	    				// The new connection is stored before it is returned, so later reads reuse
	    				// it for as long as it stays open.
	    				connectionTMDB_ = GetConnection(new string[] { connString});
	    			}
	    			return connectionTMDB_;
	    		}
	    	}
	   
		    /// <summary>
		    /// Open a connection with the first of the given connection strings that works.
		    /// </summary>
		    /// <returns>An opened connection</returns>
		    protected static SqlConnection GetConnection( string[] filenames )
		    {
		    	StringBuilder exceptions = new StringBuilder();
		    	
		    	foreach( string filename in filenames )
		    	{
					try
					{
						// Listeners are notified once per attempt, so two failing strings notify
						// them twice.
						if(SearchMSDE != null)
							SearchMSDE(null, EventArgs.Empty);
						
						//Start the service while creating the connection object
						ServiceController[] services;
						// Mono has no service manager: there this step is passed over.
						try { services = ServiceController.GetServices(); }
						catch(NotImplementedException) { services = new ServiceController[0]; }
						// Every installed service is compared with one fixed service name using
						// string.Equals, which is ordinal and case-sensitive.
						for(int i=0; i< services.Length;i++)
						{
							if(services[i].ServiceName.Equals("MSSQL$ELNEDOR"))
								if( services[i].Status != ServiceControllerStatus.Running )
								{
									// ServiceController.Start asks for the start without waiting
									// for the Running state. The Open below can therefore still
									// fail with a SqlException while the service comes up, and
									// that failure is recorded like any other.
									services[i].Start();
									// The scan stops only after a stopped match has been started;
									// a matching service that is already running lets the loop run
									// to the end.
									break;
								}
						}
						
			    		// attempt to open the primary connection:
						SqlConnection conn = new SqlConnection( filename );
			    		// The opened connection is handed to the caller; the static properties
			    		// keep it as their cache.
			    		conn.Open();
				    
				    	// attempt succeeded, done with method:
				    	return conn;
				    }
				    catch( SqlException e )
				    {
				    	// attempt failed, add exception to list and continue:
						exceptions.Append( e.ToString() );
						// The full text of each failed attempt is kept, so the final error reports
						// every attempt and not just the last.
						continue;
					}
		    	}

				// if we get here then all connections have failed, time to give up:
				throw new Exception("Could not connect to ElneDor internal database. Detailed error message below:\n\n"+exceptions.ToString());
		    }
			/// <summary>
			/// Returns the value of configKey when the named section exists as a
			/// NameValueCollection and holds that key. In every other case, including a missing
			/// section, defaultValue is returned. GetConfig is called a second time for the cast,
			/// so the section is resolved twice.
			/// </summary>
			private static string GetConnectionKey(string configSection, string configKey, string defaultValue)
			{
				if( ConfigurationSettings.GetConfig(configSection) is NameValueCollection )
				{
					NameValueCollection setting = (NameValueCollection)ConfigurationSettings.GetConfig(configSection); 
					if( setting[configKey] != null )
						return (string)setting[configKey];
				}
				return defaultValue;
			}
		#endregion

		#region Event Handling:
		/// <summary>
		/// Public add and remove accessors forward to the protected backing event. Outside code
		/// subscribes through this name, while Log remains the place that raises it.
		/// </summary>
		public static event DataAccessEventHandler DataAccessEventRaised
		{
			add
			{
				dataAccessEvent_ += value;
			}
			remove
			{
				dataAccessEvent_ -= value;
			}
		}
		
		/// <summary>
		/// Does nothing when there are no subscribers. Otherwise it copies the adapter's select
		/// text into a new DataAccessEventArgs and raises the event synchronously. A handler that
		/// throws therefore stops the caller before its Fill runs. da and its SelectCommand must be
		/// non-null whenever a handler is attached.
		/// </summary>
		public static void Log( SqlDataAdapter da )
		{
			if( dataAccessEvent_ != null )
			{
				DataAccessEventArgs e = new DataAccessEventArgs();
				e.Select = da.SelectCommand.CommandText;
				dataAccessEvent_(null, e);
			}
		}
		#endregion	

		#region DataAccess Logic: 
		
		/// <summary>
		/// Runs sSql over ConnectionTM and fills a new typed AlroNorSetTM; the adapter's default
		/// table mapping decides which table of the typed set receives the rows. Reading
		/// ConnectionTM may open the connection as a side effect.
		/// </summary>
		public static AlroNorSetTM GetTMDataSet( string sSql, string tableName )
		{
		    SqlDataAdapter da = new SqlDataAdapter( sSql, DataAccess.ConnectionTM);
		    AlroNorSetTM ds = new AlroNorSetTM();
		    
		    da.Fill( ds );
			return ds;
		}

		/// <summary>
		/// Fills a new DataSet from sSql over ConnectionTMDB under the name tableName and returns
		/// only that table. The connection is already open, so Fill leaves it open afterwards.
		/// Extra result sets would land in tables named tableName1, tableName2 and so on, which are
		/// not returned.
		/// </summary>
		public static DataTable GetDataSet( string sSql, string tableName )
		{
		    SqlDataAdapter da = new SqlDataAdapter( sSql, DataAccess.ConnectionTMDB);
		    DataSet ds = new DataSet();
		    
		    da.Fill( ds, tableName );
			return ds.Tables[tableName];
		}

		/// <summary>
		/// Fills a standalone DataTable from sSql over ConnectionTM; only the first result set is
		/// loaded.
		/// </summary>
		public static DataTable GetDataSetTM( string sSql )
		{
		    SqlDataAdapter da = new SqlDataAdapter( sSql, DataAccess.ConnectionTM);
		    DataTable dt = new DataTable();
		    
		    da.Fill(dt);
			return dt;
		}

		/// <summary>
		/// Adds each caller-supplied parameter to the select command before filling. parameters
		/// must not be null, while an empty array runs the query without parameters. A SqlParameter
		/// already held by another command cannot be added again, so callers need fresh parameter
		/// objects on every call.
		/// </summary>
		public static AlroNorSetTM GetTMDataSet( string sSql, SqlParameter[] parameters )
		{
		    SqlDataAdapter da = new SqlDataAdapter( sSql, DataAccess.ConnectionTM);
			    
		    foreach( SqlParameter parm in parameters )
		    	da.SelectCommand.Parameters.Add( parm );

		    AlroNorSetTM ds = new AlroNorSetTM();
		    da.Fill( ds );
			return ds;
		}

		/// <summary>
	    /// Fill a dataset:
		/// </summary>
		public static AlroNorSetTM GetTMDataSet( AlroNorSetTM ds, SqlDataAdapter da )
		{
			// Only the select command is pointed at ConnectionTM; the rest of the adapter stays
			// exactly as the caller built it.
			da.SelectCommand.Connection = DataAccess.ConnectionTM;
			// A null set is replaced by a new typed set, so callers may pass null and use the
			// returned instance. A non-null set is filled in place: rows are added, and rows whose
			// primary key matches are refreshed.
			if((null == ds))
				ds = new AlroNorSetTM();
			// Listeners see the select text before the query runs.
			Log(da);
			try
			{
				da.Fill(ds);
			}
			catch(SqlException se)
			{
				// A SqlException is rethrown as a plain Exception whose message holds the server
				// message, the failing command text and the original exception text. The original
				// is not set as InnerException, so a catch for SqlException further up does not
				// match it.
				throw new Exception(se.Message + "\n\n" + da.SelectCommand.CommandText +" \n\n"+ se.ToString());
			}
		    return ds;
		}
		
		/// <summary>
	    /// Fill a dataset:
		/// </summary>
		public static AlroNorSetTM GetTMDataSet( SqlDataAdapter da )
		{
			// Convenience form that passes null, so a new typed set is created, filled and
			// returned.
			return GetTMDataSet( null, da );
		}
		
		/// <summary>
	    /// Update table using the table's dataset; the dataset must have defined the table name and the adapter
	    /// must have at least one command:
		/// </summary>
		public static int UpdateTMDataTable( SqlDataAdapter da, DataTable ds )
		{
			try
			{
				// A null table fails at once with an explanatory message, before any command is
				// touched.
				if( null == ds )
					throw new Exception( "Data table not supplied. You probably did not use the right constructor for the mapper class");
				// Each command the caller set up is attached to ConnectionTM. A missing command
				// stays null, and the adapter throws only if a row actually needs it.
				if( null != da.UpdateCommand ) da.UpdateCommand.Connection = DataAccess.ConnectionTM;
				if( null != da.DeleteCommand ) da.DeleteCommand.Connection = DataAccess.ConnectionTM;
				if( null != da.InsertCommand ) da.InsertCommand.Connection = DataAccess.ConnectionTM;
			    
				// Update receives the DataSet that owns the table and finds its source table
				// through the adapter's table mappings, so ds must belong to a DataSet. The result
				// is the number of rows written.
				return da.Update( ds.DataSet );
			}
			catch( System.Exception e )
			{
				// Rethrows the caught exception unchanged, keeping its stack trace.
				throw;
			}
		}

		/// <summary>
		/// Same command wiring as UpdateTMDataTable, but on ConnectionTMDB and without the null
		/// check; a null table ends in a NullReferenceException when ds.DataSet is read.
		/// </summary>
		public static int UpdateTMDBDataTable( SqlDataAdapter da, DataTable ds )
		{
			if( null != da.UpdateCommand ) da.UpdateCommand.Connection = DataAccess.ConnectionTMDB;
			if( null != da.DeleteCommand ) da.DeleteCommand.Connection = DataAccess.ConnectionTMDB;
			if( null != da.InsertCommand ) da.InsertCommand.Connection = DataAccess.ConnectionTMDB;
		    
			return da.Update( ds.DataSet );
		}

		public static int GetIdentityColumnTM()
		{
			SqlCommand selectCommand = new SqlCommand();
			selectCommand.Connection = ConnectionTM;
			selectCommand.CommandText = "SELECT @@identity";
			return int.Parse(selectCommand.ExecuteScalar().ToString());
		}

		/// <summary>
		/// Same as GetIdentityColumnTM for the ConnectionTMDB session. Each connection is its own
		/// session, so an insert made on ConnectionTM is not seen here.
		/// </summary>
		public static int GetIdentityColumnTMDB()
		{
			SqlCommand selectCommand = new SqlCommand();
			selectCommand.Connection = ConnectionTMDB;
			selectCommand.CommandText = "SELECT @@identity";
			return int.Parse(selectCommand.ExecuteScalar().ToString());
		}
		#endregion

		#region Configuration

		/// <summary>
		/// Stored procedure names are kept as constants so each method sets only CommandText; every
		/// name must match a procedure defined in the target database.
		/// </summary>
		private const string GET_REMAINDER_CONFIG	= "dbo.GetRemaindersConfigInfo";
		private const string UPD_REMAINDER_CONFIG	= "dbo.UpdRemaindersConfigInfo";

		/// <summary>
		/// Runs the configuration read procedure without parameters and returns its first result
		/// set as a new table.
		/// </summary>
		public static DataTable GetRemaindersConfiguration()
		{
			DataTable dt = new DataTable();
			SqlCommand selectCommand = new SqlCommand();
			
			selectCommand.CommandType = CommandType.StoredProcedure;
			selectCommand.Connection = ConnectionTMDB;
			selectCommand.CommandText = GET_REMAINDER_CONFIG;
			
			SqlDataAdapter daConfig = new SqlDataAdapter( selectCommand );
			daConfig.Fill(dt);
			return dt;
		}

		/// <summary>
		/// val is bound to an Int parameter, so it must hold integer text such as 15; it is
		/// converted when the command executes, and non-numeric text fails before reaching the
		/// server. code is sent as varchar and is cut to 200 characters.
		/// </summary>
		public static void UpdateRemaindersConfig(string code, string val)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = UPD_REMAINDER_CONFIG;
			cmd.Parameters.Add("@code", SqlDbType.VarChar, 200).Value = code;
			cmd.Parameters.Add("@value", SqlDbType.Int).Value = val;
			
			cmd.ExecuteNonQuery();
		}

		#endregion

		#region Deck Methods

		private const string GETASSOCIATIONTODECK	= "dbo.GetAssociationToDeck";
		private const string INS_NEW_DECK			= "dbo.InsertNewDeck";
		private const string UPD_DECK_NAME			= "dbo.UpdateDeckName";
		private const string GETALLCARDSFORDECK		= "dbo.GetAllCardsForDeck";
		private const string DEL_CARDSET			= "dbo.DeleteCardSetFromDeck";
		private const string UPD_CARDSET			= "dbo.UpdateCardSetFromDeck";
		private const string INS_CARDSET			= "dbo.InsertCardSetForDeck";
		private const string DELETE_DECK			= "dbo.DeleteDeckAndCards";
		
		public static int UpdateDeckMaster(string name)
		{
			int deckId = 0;
			
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INS_NEW_DECK;
			cmd.Parameters.Add("@Name", SqlDbType.VarChar, 50).Value = name;
			
			SqlParameter deck_Id = cmd.Parameters.Add("@DeckId", SqlDbType.Int);
			
			deck_Id.Direction = ParameterDirection.Output;
			deck_Id.Value = deckId;
			
			cmd.ExecuteNonQuery();
			
			return Convert.ToInt32(deck_Id.Value);
		}

		/// <summary>
		/// Renames a deck by id. With CommandType.StoredProcedure, SqlClient sends parameters by
		/// name, so their order here does not matter.
		/// </summary>
		public static void UpdateDeckName(int deckId, string name)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = UPD_DECK_NAME;
			cmd.Parameters.Add("@DeckName", SqlDbType.VarChar, 50).Value = name;
			cmd.Parameters.Add("@DeckId", SqlDbType.Int).Value = deckId;
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Turns one fact into a flash card. It loads the fact's Label and Description, wraps each
		/// in a minimal RTF document and passes the deck id and both texts to the association
		/// procedure. An id with no fact row makes Rows[0] throw an IndexOutOfRangeException before
		/// anything is written.
		/// </summary>
		public static void GetAssociationToDeck( int deckId, int factId )
		{
			// The integer id is concatenated into the query text. The NOLOCK hint reads without
			// waiting on other transactions' locks, so uncommitted data can be returned.
			string sSql = " SELECT Label,Description FROM fact (NOLOCK) WHERE Id =" + factId;
			
			DataTable dt = GetDataSetTM(sSql);
			
			// The header declares an ANSI code page 1252 document with Arial as font 0 and \fs24,
			// which is 12 points because RTF sizes are given in half points. Each card text is
			// appended after it and closed with \par}.
			string sHeader = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
				"\\viewkind4\\uc1\\pard\\f0\\fs24 ";
				
			string frontText = sHeader + dt.Rows[0]["Label"].ToString() + "\\par}";
			string tempBackText = dt.Rows[0]["Description"].ToString();
			
			// Line feeds in the description become RTF paragraph breaks, so Line1 LF Line2 becomes
			// Line1 \par Line2. A carriage return before a line feed stays in the text.
			if( tempBackText.IndexOf("\n",0) != -1)
				tempBackText = tempBackText.Replace("\n"," \\par ");
            
			string backText = sHeader + tempBackText + "\\par}";

			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETASSOCIATIONTODECK;
			cmd.Parameters.Add("@DeckId", SqlDbType.Int).Value = deckId;
			// Both sides are sent as ntext, so their length is not capped by the parameter.
			cmd.Parameters.Add("@FrontText", SqlDbType.NText).Value = frontText;
			cmd.Parameters.Add("@BackText", SqlDbType.NText).Value = backText;
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns every row of the procedure's first result set as an array, using Select with no
		/// filter; an empty deck gives an empty array, not null.
		/// </summary>
		public static DataRow[] GetFlashCardsForDeck( int deckId )
		{ 
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLCARDSFORDECK;
			cmd.Parameters.Add("@DeckId", SqlDbType.Int).Value = deckId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt.Select();
		}
		
		/// <summary>
		/// Same procedure as GetFlashCardsForDeck, but it returns the table itself so callers keep
		/// its columns for binding.
		/// </summary>
		public static DataTable GetFlashCardsTbl( int deckId )
		{ 
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLCARDSFORDECK;
			cmd.Parameters.Add("@DeckId", SqlDbType.Int).Value = deckId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);

			return dt;
		}
		
		/// <summary>
		/// Removes one card by id. Nothing is returned, so a missing id shows up only if the
		/// procedure raises an error.
		/// </summary>
		public static void DeleteCardSet( int cardId )
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = DEL_CARDSET;
			cmd.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Overwrites both sides of one card with the given ntext values. The texts are sent as
		/// they are, so any RTF wrapping is up to the caller, as GetAssociationToDeck does for its
		/// own cards.
		/// </summary>
		public static void UpdateCardSet( int cardId, string frontText, string backText )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = UPD_CARDSET;
			cmd.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
			cmd.Parameters.Add("@FrontText", SqlDbType.NText).Value = frontText;
			cmd.Parameters.Add("@BackText", SqlDbType.NText).Value = backText;
			
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Adds a card with the given texts to the deck; no new id is returned.
		/// </summary>
		public static void InsertNewCardSet( int deckId, string frontText, string backText )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INS_CARDSET;
			cmd.Parameters.Add("@DeckId", SqlDbType.Int).Value = deckId;
			cmd.Parameters.Add("@FrontText", SqlDbType.NText).Value = frontText;
			cmd.Parameters.Add("@BackText", SqlDbType.NText).Value = backText;
			
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Deletes the deck by id in a single procedure call; whatever else the procedure removes
		/// is done on the server within that call.
		/// </summary>
		public static void DeleteDeck(int deckId)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = DELETE_DECK;
			cmd.Parameters.Add("@DeckId", SqlDbType.Int).Value = deckId;
			cmd.ExecuteNonQuery();
		}
		#endregion

		#region Dynamic Collection Methods

		private const string IS_TBL_EXIST			= "dbo.IsTableExist";
		private const string CRT_COLLECTION			= "dbo.InsertNewCollection";
		private const string INS_COLLECTION_STRUCT	= "dbo.InsertIntoCollectionStructer";
		private const string GETALLCOLLECTIONS		= "dbo.GetAllCollections";
		private const string GET_COLL_DETAILS		= "dbo.GetCollectionDetails";
		private const string GET_DATA_TYPES			= "dbo.GetDataTypes";
		private const string IS_FACT_ASSOCIATED		= "dbo.IsFactAssociated";
		private const string DEL_COLL_STRUCTURE		= "dbo.DeleteCollectionStructure";
		private const string INST_NEW_FACT			= "dbo.InsertNewFact";
		private const string UPD_FACT				= "dbo.UpdateFact";
		private const string DELETE_FACT			= "dbo.DeleteFact";
		private const string GETALLCOLLECTIONS_FOR_COMBO = "dbo.GetAllCollectionsForCombo";
		private const string GET_FACTS_FOR_TREE		= "dbo.GetAllFactsForTree";
		private const string INS_UPD_FACT_ASSIGN	= "dbo.InsUpdFactAssign";
		private const string DEL_FACTS_FOR_ASSIGN	= "dbo.DelFactsForAssign";
		private const string DEL_ASSIGN_FOR_FACTS	= "dbo.DelAssignForFacts";
		private const string GEET_FACT_SEARCH_RESULTS	= "dbo.GetFactSearchResults";
		private const string GEET_FACT_SUBJECTS			= "dbo.GetAllFactSubjects";
		private const string GET_FACTS_FOR_ASSIGNMENT	= "dbo.GetFactsForAssignment";
		private const string GET_ACTIVE_ASSIGNMETS		= "dbo.GetActiveAssignments";
		private const string GET_RECENT_ASSIGNMETS		= "dbo.GetRecentAssignments";
		private const string GET_ASSIGNMENTS_TASKS		= "dbo.GetAssignmentsAndTasks";
		private const string GET_ASSIGNMENTS			= "dbo.GetAssignments";
		private const string GET_ASSIGNMENT_OF_RES		= "dbo.GetAssignmentOfResource";
		private const string DEL_RESOURCE				= "dbo.DeleteResource";
		private const string INS_FACT_REFERENCE			= "dbo.InsFactReference";
		private const string GET_FACT_REFERENCES		= "dbo.GetReferencesForFact";
		private const string UPD_COLLECTION_COL			= "dbo.UpdCollectionStructureForCol";
		private const string DEL_COLLECTION_COL			= "dbo.delCollectionStructureForCol";
		private const string GET_ASSIGN_DETAILS			= "dbo.GetAssignmentDetails";
		private const string GET_ALL_ASSIGN_FOR_CLASS	= "dbo.GetAllAssignmentDtlsForClass";
		private const string GET_ACTIVE_ASSIGN_FOR_CLASS	= "dbo.GetActiveAssignmentDtlsForClass";
		private const string GET_ASSIGN_DS				= "dbo.GetAssignmentDataset";
		private const string INS_NEW_ASSIGNMENT			= "dbo.InsertAssignment";
		private const string UPD_ASSIGNMENT				= "dbo.UpdAssignment";
		private const string UPD_ASSIGNMENT_STATUS		= "dbo.UpdAssignmentStatus";
		private const string DEL_ASSIGNMENT				= "dbo.DelAssignment";
		private const string INS_NEW_ASSIGN_TASKS		= "dbo.InsertAssignmentTask";
		private const string UPD_ASSIGN_TASKS			= "dbo.UpdAssignmentTask";
		private const string DEL_ASSIGN_TASKS			= "dbo.DeleteAssignmentTask";
		private const string DEL_ASSIGN_TASKS1			= "dbo.DelAssignTasks";
		private const string INS_NEW_ASSIGN_RESOURCE	= "dbo.InsertAssignmentResources";
		private const string UPD_ASSIGN_RESOURCE		= "dbo.UpdAssignmentResources";
		private const string INS_NEW_ASSIGN_URLS		= "dbo.InsertAssignmentURLs";
		private const string UPD_ASSIGN_URLS			= "dbo.UpdAssignmentURLs";
		private const string DEL_ASSIGN_URLS			= "dbo.DeleteAssignmentURL";
		private const string GET_ASSIGN_OF_TASK			= "dbo.GetAssignmentIdOfTask";
		
		
		/// <summary>
		/// Doubles every closing bracket so the name can sit inside a bracket-quoted identifier;
		/// for example, a]b is written as [a]]b]. A null name comes back as null.
		/// </summary>
		private static string EscapeName(string name)
		{
			return (name == null) ? name : name.Replace("]", "]]");
		}

		/// <summary>
		/// Runs cmdStr exactly as given on ConnectionTM. The caller composes the whole statement,
		/// so quoting names is the caller's job.
		/// </summary>
		public static void CreateCollectionTbl(string cmdStr)
		{
			SqlCommand cmd = new SqlCommand(cmdStr, ConnectionTM);
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Like CreateCollectionTbl, the given text is run unchanged and nothing is returned.
		/// </summary>
		public static void DeleteCollectionTbl(string cmdStr)
		{
			SqlCommand cmd = new SqlCommand(cmdStr, ConnectionTM);
			cmd.ExecuteNonQuery();
		}

		public static Boolean IsTableExist(string name)
		{
			try
			{
				int pTable = 0;
				
				SqlCommand cmd = new SqlCommand();
				
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Connection = ConnectionTM;
				cmd.CommandText = IS_TBL_EXIST;
				cmd.Parameters.Add("@tableName", SqlDbType.VarChar, 50).Value = name;
			
				SqlParameter isExist = cmd.Parameters.Add("@isExist", SqlDbType.Bit);
				isExist.Direction = ParameterDirection.Output;
				isExist.Value = pTable;
				
				cmd.ExecuteNonQuery();
			
				return Convert.ToBoolean(isExist.Value);
			}
			catch(Exception)	
			{
				throw;	
			}
		}
		
		public static int CreateCollection(string name)
		{
			int collectionId = 0;
			
			SqlCommand cmd = new SqlCommand();
            
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = CRT_COLLECTION;
			cmd.Parameters.Add("@Name", SqlDbType.VarChar, 50).Value = name;
			
			SqlParameter colId = cmd.Parameters.Add("@colId", SqlDbType.Int);
			colId.Direction = ParameterDirection.Output;
			colId.Value = collectionId;
			
			cmd.ExecuteNonQuery();
			
			return Convert.ToInt32(colId.Value);
		}
		
		public static void CreateCollectionStructure(int id, string fldName, int dataType, int size, string defaultVal, string caption)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INS_COLLECTION_STRUCT;
			cmd.Parameters.Add("@CollectioId", SqlDbType.Int).Value = id;
			cmd.Parameters.Add("@FieldName", SqlDbType.VarChar, 50).Value = fldName;
			cmd.Parameters.Add("@DataType", SqlDbType.Int).Value = dataType;
			cmd.Parameters.Add("@Size", SqlDbType.Int).Value = size;
			cmd.Parameters.Add("@DefaultVal", SqlDbType.VarChar, 50).Value = defaultVal;
			cmd.Parameters.Add("@Caption", SqlDbType.VarChar, 50).Value = caption;
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// withGeneral is sent as a bit; the rows it adds or leaves out are decided inside the
		/// procedure.
		/// </summary>
		public static DataTable GetAllCollections(bool withGeneral) 
		{
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLCOLLECTIONS;
			cmd.Parameters.Add("@withGeneral", SqlDbType.Bit).Value = withGeneral;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Parameterless read through its own procedure; its first result set comes back as a new
		/// table.
		/// </summary>
		public static DataTable GetAllCollectionsForCombo() 
		{
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLCOLLECTIONS_FOR_COMBO;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Returns the structure rows the procedure yields for one collection id.
		/// </summary>
		public static DataTable GetCollectionDetails(int collectionId) 
		{
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_COLL_DETAILS;
			cmd.Parameters.Add("@collectionId", SqlDbType.Int).Value = collectionId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Changes the size, default and caption of one structure row by its id. Field name and
		/// data type are not sent, so they keep their stored values.
		/// </summary>
		public static void UpdateCollectionStructureCol(int Id, int size, string defaultVal, string caption)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = UPD_COLLECTION_COL;
			cmd.Parameters.Add("@Id",SqlDbType.Int).Value = Id;
			cmd.Parameters.Add("@Size",SqlDbType.Int).Value = size;
			cmd.Parameters.Add("@DefaultVal",SqlDbType.VarChar,50).Value = defaultVal;
			cmd.Parameters.Add("@Caption",SqlDbType.VarChar,50).Value = caption;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes one structure row by its id.
		/// </summary>
		public static void DeleteCollectionStructureCol(int Id) 
 		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = DEL_COLLECTION_COL;
			cmd.Parameters.Add("@Id",SqlDbType.Int).Value = Id;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Stores a new collection name, sent as varchar(50), for the given collection id.
		/// </summary>
		public static void UpdateCollectionName(int collectionId, string newName) 
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = ConnectionTM;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "dbo.UpdCollectionName";
			cmd.Parameters.Add("@collectionId",SqlDbType.Int).Value = collectionId;
			cmd.Parameters.Add("@name",SqlDbType.VarChar,50).Value = newName;
			cmd.ExecuteNonQuery();
		}

		public static void UpdateTableName(string oldName, string newName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = ConnectionTM;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "sp_rename";
			cmd.Parameters.Add("@objname", SqlDbType.NVarChar, 1035).Value = oldName;
			cmd.Parameters.Add("@newname", SqlDbType.NVarChar, 128).Value = newName;
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Returns the data type list the procedure yields, as a new table.
		/// </summary>
		public static DataTable GetDataTypes()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_DATA_TYPES;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		public static Boolean IsFactAssociated(int collectionId)
		{
			try
			{
				int pTable = 0;
				
				SqlCommand cmd = new SqlCommand();
				
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Connection = ConnectionTM;
				cmd.CommandText = IS_FACT_ASSOCIATED;
				cmd.Parameters.Add("@collectionId", SqlDbType.Int).Value = collectionId;
				
				SqlParameter isExist = cmd.Parameters.Add("@isExist", SqlDbType.Bit);
				isExist.Direction = ParameterDirection.Output;
				isExist.Value = pTable;
				
				cmd.ExecuteNonQuery();
			
				return Convert.ToBoolean(isExist.Value);
			}
			catch(Exception)	
			{
				throw;	
			}
		}
		
		/// <summary>
		/// Deletes the structure rows of one collection through a single procedure call.
		/// </summary>
		public static void DeleteCollectionStructure( int collectionId)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = DEL_COLL_STRUCTURE;
			cmd.Parameters.Add("@collectionId", SqlDbType.Int).Value = collectionId;
			
			cmd.ExecuteNonQuery();
		}
		
		
		public static int CreateNewFact( string label, string desc, string dateStr, int subjId, 
			int collectionId )
		{
			int factId = 0;
			
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INST_NEW_FACT;
			cmd.Parameters.Add("@label", SqlDbType.VarChar, 100).Value = label;
			cmd.Parameters.Add("@desc", SqlDbType.Text).Value = desc;
			cmd.Parameters.Add("@factDate", SqlDbType.VarChar, 50).Value = dateStr;
			cmd.Parameters.Add("@subjId", SqlDbType.Int).Value = subjId;
			cmd.Parameters.Add("@collectionId", SqlDbType.Int).Value = collectionId;
			
			SqlParameter factid = cmd.Parameters.Add("@Id", SqlDbType.Int);
			factid.Direction = ParameterDirection.Output;
			
			factid.Value = factId;
			
			cmd.ExecuteNonQuery();
			
			return  Convert.ToInt32(factid.Value);
		}
		
		public static int CreateNewFact( string label, string desc, string dateStr, int subjId)
		{
			int factId = 0;
			
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INST_NEW_FACT;
			cmd.Parameters.Add("@label", SqlDbType.VarChar, 100).Value = label;
			cmd.Parameters.Add("@desc", SqlDbType.Text).Value = desc;
			cmd.Parameters.Add("@factDate", SqlDbType.VarChar, 50).Value = dateStr;
			cmd.Parameters.Add("@subjId", SqlDbType.Int).Value = subjId;
			
			SqlParameter factid = cmd.Parameters.Add("@Id", SqlDbType.Int);
			factid.Direction = ParameterDirection.Output;
			
			factid.Value = factId;
			
			cmd.ExecuteNonQuery();
			
			return  Convert.ToInt32(factid.Value);
		}

		/// <summary>
		/// Updates a fact by id. FactId is bound as varchar(50), so the number travels as text and
		/// is converted on the server. The result is ExecuteNonQuery's affected-row count, which is
		/// -1 when the procedure sets NOCOUNT on.
		/// </summary>
		public static int UpdateFact(int FactId, string label, string desc, string dateStr, int subjId)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = UPD_FACT;
			cmd.Parameters.Add("@Id", SqlDbType.VarChar, 50).Value = FactId;
			cmd.Parameters.Add("@label", SqlDbType.VarChar,100).Value = label;
			cmd.Parameters.Add("@desc", SqlDbType.Text).Value = desc;
			cmd.Parameters.Add("@factDate", SqlDbType.VarChar, 50).Value = dateStr;
			cmd.Parameters.Add("@subjId", SqlDbType.Int).Value = subjId;
	
			return cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Deletes a fact by id with the same varchar binding as UpdateFact, and returns the
		/// affected-row count under the same rule.
		/// </summary>
		public static int DeleteFact( int FactId)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = DELETE_FACT;
			cmd.Parameters.Add("@Id", SqlDbType.VarChar, 50).Value = FactId;
			
			return cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Builds one INSERT into dbo.[collectionName] from the first row of dynamicTbl; any other
		/// rows are ignored, and the table must have at least one row. Columns whose value is null
		/// or DBNull are left out, so the table's defaults apply to them. If every value is
		/// missing, strCols stays empty and the Remove below throws an ArgumentOutOfRangeException.
		/// </summary>
		public static void InsertIntoDynamicTable (  DataTable dynamicTbl, string collectionName)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.Connection = ConnectionTM;
			
			string strCols = "";
			string strVals = "";
			
			foreach( DataColumn col in dynamicTbl.Columns )
				if( dynamicTbl.Rows[0][col] != null && dynamicTbl.Rows[0][col] != DBNull.Value )
				{
					// Each column name is bracketed, with its closing brackets doubled, and
					// followed by a comma; the last comma is cut off after the loop.
					strCols = strCols + "[" + EscapeName(col.ColumnName) + "]";
					strCols += ",";
					
					// Strings and DateTime values become quoted literals with single quotes
					// doubled, so O'Neil becomes 'O''Neil'. A DateTime is written by ToString in
					// the current culture, so the server must accept that culture's date format.
					if( col.DataType.FullName.Equals("System.String") ||
						col.DataType.FullName.Equals("System.DateTime") )
					{
						string temp = dynamicTbl.Rows[0][col].ToString();
						temp = temp.Replace("'", "''");
						strVals = strVals + "'" + temp + "'";
					}
					else if(col.DataType.FullName.Equals("System.Boolean")) 
						strVals = strVals + (Convert.ToBoolean(dynamicTbl.Rows[0][col]) ? 1 : 0);
					else
						strVals = strVals + Convert.ToString(dynamicTbl.Rows[0][col], CultureInfo.InvariantCulture);
					// Booleans were written as 1 or 0, and other types in the invariant culture,
					// so 2.5 stays 2.5 rather than 2,5. A comma follows each value and the final
					// one is removed after the loop.
					strVals += ",";
				}
			// Worked example: FactId 7 and Name O'Neil give INSERT INTO
			// dbo.[Books]([FactId],[Name]) VALUES (7,'O''Neil').
			strCols = strCols.Remove(strCols.Length - 1,1);
			strVals = strVals.Remove(strVals.Length - 1,1);

			cmd.CommandText = "INSERT INTO dbo.[" + EscapeName(collectionName) + "](" + strCols + 
					") VALUES (" + strVals +")";
				
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Builds one UPDATE from the first row of dynamicTbl and matches table rows by FactId.
		/// Unlike the insert, every column of dynamicTbl appears in the SET list. A column whose
		/// value is null or DBNull is written as NULL, so it is cleared rather than kept.
		/// </summary>
		public static void UpdateDynamicTable (DataTable dynamicTbl, string collectionName, int factId)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.Connection = ConnectionTM;
			
			string cols = "";
			
			foreach( DataColumn col in dynamicTbl.Columns )
				if( dynamicTbl.Rows[0][col] != null && dynamicTbl.Rows[0][col] != DBNull.Value )
				{
					cols = cols + "[" + EscapeName(col.ColumnName) + "]";
					cols += "=";
					
					// Values are written by the same rules as in InsertIntoDynamicTable: quoted
					// text with doubled quotes, 1 or 0 for booleans, and the invariant culture for
					// everything else.
					if( col.DataType.FullName.Equals("System.String") ||
						col.DataType.FullName.Equals("System.DateTime") )
					{
						string temp = dynamicTbl.Rows[0][col].ToString();
						temp = temp.Replace("'", "''");
						cols = cols + "'" + temp + "'";
					}
					else if(col.DataType.FullName.Equals("System.Boolean")) 
						cols = cols + (Convert.ToBoolean(dynamicTbl.Rows[0][col]) ? 1 : 0);
					else
						cols = cols + Convert.ToString(dynamicTbl.Rows[0][col], CultureInfo.InvariantCulture);
					cols += ",";
				}
				else
				{
					// A missing value produces [Name]= NULL, so no column is skipped.
					cols = cols + "[" + EscapeName(col.ColumnName) + "]";
					cols += "= NULL,";
				}
			// Removes the trailing comma; a table without columns would make this throw.
			cols = cols.Remove(cols.Length - 1,1);
			
			// Example: Name O'Neil and a null Pages for fact 7 give UPDATE dbo.[Books] SET
			// [Name]='O''Neil',[Pages]= NULL WHERE FactId = 7.
			cmd.CommandText = "UPDATE dbo.[" + EscapeName(collectionName) + "] SET " + cols + 
					" WHERE FactId = " + factId + "";
				
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Deletes every row of the collection table whose FactId equals factId; the integer is
		/// concatenated into the statement.
		/// </summary>
		public static void DeleteFromDynamicTable(string collectionName, int factId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = ConnectionTM;
			cmd.CommandText = "DELETE FROM dbo.[" + EscapeName(collectionName) + "] WHERE FactId = " + factId;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Links a fact to a reference by their ids, with the reference type given as text of up to
		/// 120 characters.
		/// </summary>
		public static void InsertFactReference(int factId, int refId, string refType)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INS_FACT_REFERENCE;
			cmd.Parameters.Add("@FactId", SqlDbType.Int).Value = factId;
			cmd.Parameters.Add("@ReferenceId", SqlDbType.Int).Value = refId;
			cmd.Parameters.Add("@ReferenceTypeName",  SqlDbType.NVarChar, 120).Value = refType;
			
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Returns the reference rows the procedure yields for one fact id.
		/// </summary>
		public static DataTable GetFactReferences(int factId)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACT_REFERENCES;
			cmd.Parameters.Add("@factId", SqlDbType.Int).Value = factId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Adds or changes one column of the collection table from a structure row holding
		/// FieldName, DataType, Size and DefaultValue; dataType is the SQL type text to write. A
		/// new column gets its default inline with ADD. An existing column is changed with ALTER
		/// COLUMN, and its default constraint is then replaced in separate statements, because
		/// ALTER COLUMN cannot set a default.
		/// </summary>
		public static void AlterColumn(DataRow dr, string collectionName, string dataType, bool isNew)
		{
			// define the main alter command:
			string cmdStr = string.Empty;
			
			// Starts the column definition as [FieldName] followed by the type text.
			cmdStr = "[" + EscapeName(Convert.ToString(dr["FieldName"])) + "] " + dataType;
			
			// When the row's DataType is the text 2, a length in parentheses is appended. A DBNull
			// Size is first set to 50 in the caller's row, which changes that row; for example,
			// Title with nvarchar gives [Title] nvarchar(50).
			if( Convert.ToString(dr["DataType"]) == "2" )
			{
				if( dr["size"] == DBNull.Value )
					dr["size"] = 50;
				cmdStr = cmdStr + "(" + Convert.ToInt32(dr["Size"]) + ")";
			}
			
			// if this is a new column add the default value to the end of this commad:
			if( isNew )
			{
				// For a new column, a non-empty default is appended with its quotes doubled, so
				// it's becomes DEFAULT('it''s'). The server then names the new constraint itself.
				if( dr["DefaultValue"] != DBNull.Value && dr["DefaultValue"].ToString() != string.Empty )
				cmdStr = cmdStr + " DEFAULT('" + dr["DefaultValue"].ToString().Replace("'","''") + "')";
				
				cmdStr = "ALTER TABLE dbo.[" + EscapeName(collectionName) + "] ADD " + cmdStr;
			}
			else
				cmdStr = "ALTER TABLE dbo.[" + EscapeName(collectionName) + "] ALTER COLUMN " + cmdStr;
			
			// execute the command:
			SqlCommand cmd = new SqlCommand(cmdStr, ConnectionTM);
			// The column change runs before any default handling, so if it fails no constraint is
			// dropped or added.
			cmd.ExecuteNonQuery();
			
			// Only an existing column with a non-empty default reaches this block; an empty
			// default leaves any current constraint in place.
			if( !isNew && dr["DefaultValue"] != DBNull.Value && dr["DefaultValue"].ToString() != string.Empty )
			{
				// Looks up the name of the column's current default constraint through
				// syscolumns.cdefault and sysobjects, with both names passed as parameters.
				// ExecuteScalar returns null when there is none, and the query runs a second time
				// to read the value.
				SqlCommand getCdefCmd = new SqlCommand("SELECT Name FROM sysObjects WHERE "+
				"Id = (SELECT cdefault FROM dbo.SysColumns WHERE Name = @fieldName AND id = object_id(@tableName))",
				ConnectionTM
				);
				getCdefCmd.Parameters.Add("@fieldName", SqlDbType.NVarChar, 128).Value = dr["FieldName"].ToString();
				getCdefCmd.Parameters.Add("@tableName", SqlDbType.NVarChar, 776).Value = collectionName;
				string colName = (getCdefCmd.ExecuteScalar() == null?string.Empty:
					getCdefCmd.ExecuteScalar().ToString());
				string cmdStr2 = string.Empty ;
				
				
				// drop the constraint to column if it existed:
				if(!colName.Equals(string.Empty) )
				{
					// An existing constraint is dropped by its own name before the new one is
					// added, because a column can carry only one default.
					cmdStr2 = "ALTER TABLE dbo.[" + EscapeName(collectionName) + "] DROP CONSTRAINT [" + EscapeName(colName) + "]";
					SqlCommand cmd3 = new SqlCommand(cmdStr2, ConnectionTM);
					cmd3.ExecuteNonQuery();
				}
			
					
				// The dropped constraint's name is reused. When none existed, a name of the form
				// DF_collection_field is built from the raw names, for example DF_Books_Pages.
				cmdStr2 = string.Empty;
				// add the new default constraint:
				if(colName.Equals(string.Empty))
					colName =  "DF_" + collectionName + "_" + dr["FieldName"].ToString();
						
				string defVal = dr["DefaultValue"].ToString();
				defVal = defVal.Replace("'","''");
				// Adds the named default, for example ALTER TABLE dbo.[Books] ADD CONSTRAINT
				// [DF_Books_Pages] DEFAULT ('0') FOR [Pages]. The value is always sent as a quoted
				// string literal and the server converts it to the column type.
				cmdStr2 = "ALTER TABLE dbo.[" + EscapeName(collectionName) + "] ADD CONSTRAINT ["
						+ EscapeName(colName) +
						"] DEFAULT ('" + defVal + "') FOR ["
						+ EscapeName(dr["FieldName"].ToString()) + "]";
				
				SqlCommand cmd2 = new SqlCommand(cmdStr2, ConnectionTM);
				cmd2.ExecuteNonQuery();
			}
		}
			
		/// <summary>
		/// Removes the default constraint of one column, if it has one, using the same catalog
		/// lookup as AlterColumn; a column without a default leaves nothing to do.
		/// </summary>
		public static void DropDefaultValueConstraint(string colName, string collectionName)
		{
			SqlCommand getCdefCmd = new SqlCommand("SELECT Name FROM sysObjects WHERE "+
				"Id = (SELECT cdefault FROM dbo.SysColumns WHERE Name = @fieldName AND id = object_id(@tableName))",
				ConnectionTM
				);
			getCdefCmd.Parameters.Add("@fieldName", SqlDbType.NVarChar, 128).Value = colName;
			getCdefCmd.Parameters.Add("@tableName", SqlDbType.NVarChar, 776).Value = collectionName;

			string constName = (getCdefCmd.ExecuteScalar() == null?string.Empty:
				getCdefCmd.ExecuteScalar().ToString());
			string cmdStr2 = string.Empty ;
				
				
			// drop the constraint to column if it existed:
			if(!constName.Equals(string.Empty) )
			{
				cmdStr2 = "ALTER TABLE dbo.[" + EscapeName(collectionName) + "] DROP CONSTRAINT [" + EscapeName(constName) + "]";
				SqlCommand cmd3 = new SqlCommand(cmdStr2, ConnectionTM);
				cmd3.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Drops one column from the collection table. SQL Server refuses while a default
		/// constraint still depends on the column, and DropDefaultValueConstraint removes that
		/// constraint, so call it first for a column that has a default.
		/// </summary>
		public static void DropCloumn(string colName, string collectionName)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.Connection = ConnectionTM;
			cmd.CommandText = "ALTER TABLE dbo.[" + EscapeName(collectionName) +"] DROP COLUMN [" + EscapeName(colName) + "]";
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Sends the fact id and the assignment id to the link procedure; nothing is returned.
		/// </summary>
		public static void InsUpdFactAssignment(int factId, int assignmentId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INS_UPD_FACT_ASSIGN;
			cmd.Parameters.Add("@factId", SqlDbType.Int).Value = factId;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Removes the fact links of one assignment through its procedure.
		/// </summary>
		public static void DeleteFactsForAssignment(int assignmentId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = DEL_FACTS_FOR_ASSIGN;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Counterpart of DeleteFactsForAssignment that removes the assignment links of one fact.
		/// </summary>
		public static void DeleteAssignmentForFacts(int factId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = DEL_ASSIGN_FOR_FACTS;
			cmd.Parameters.Add("@factId", SqlDbType.Int).Value = factId;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns the facts the procedure selects for the four ids, all sent as integers; how any
		/// particular value widens or narrows the filter is decided in the procedure.
		/// </summary>
		public static DataTable GetFactsForTree(int subjectId, int collectionId, int assignmentId, 
			int classId)
		{ 
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACTS_FOR_TREE;
			cmd.Parameters.Add( "@subjectId", SqlDbType.Int ).Value = subjectId;
			cmd.Parameters.Add( "@collectionId", SqlDbType.Int ).Value = collectionId;
			cmd.Parameters.Add( "@assignmentId", SqlDbType.Int ).Value = assignmentId;
			cmd.Parameters.Add( "@classId", SqlDbType.Int ).Value = classId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// The search text is cut to 200 characters; the two flags travel as bits beside it
		/// together with the subject and collection ids.
		/// </summary>
		public static DataTable GetFactsSearchResults( string containingText, bool isFactLabel, 
			bool isFactDesc, int subjectId, int collectionId )
		{ 
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GEET_FACT_SEARCH_RESULTS;
			cmd.Parameters.Add( "@containingText", SqlDbType.VarChar, 200 ).Value = containingText;
			cmd.Parameters.Add( "@isFactLabel", SqlDbType.Bit ).Value = isFactLabel;
			cmd.Parameters.Add( "@isFactDesc", SqlDbType.Bit ).Value = isFactDesc;
			cmd.Parameters.Add( "@subjectId", SqlDbType.Int ).Value = subjectId;
			cmd.Parameters.Add( "@collectionId", SqlDbType.Int ).Value = collectionId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// includeCountCol is sent as a bit, so the shape of the returned table depends on how the
		/// procedure treats it.
		/// </summary>
		public static DataTable GetFactSubjects( bool includeCountCol )
		{ 
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GEET_FACT_SUBJECTS;
			cmd.Parameters.Add( "@includeCountCol", SqlDbType.Bit ).Value = includeCountCol;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Assignment data is read over ConnectionTMDB, while fact data uses ConnectionTM, so the
		/// methods from here on switch connections according to the data they touch.
		/// </summary>
		public static DataTable GetAssignmentDetails( int assignmentId )
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGN_DETAILS;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Returns every assignment row the procedure yields for one class id.
		/// </summary>
		public static DataTable GetAllAssignmentsForClass( int classId )
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ALL_ASSIGN_FOR_CLASS;
			cmd.Parameters.Add("@classId", SqlDbType.Int).Value = classId;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Like GetAllAssignmentsForClass, but through the procedure for active assignments.
		/// </summary>
		public static DataTable GetActiveAssignmentsForClass(int classId)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ACTIVE_ASSIGN_FOR_CLASS;
			cmd.Parameters.Add("@classId", SqlDbType.Int).Value = classId;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Fills an untyped DataSet, so each result set of the procedure becomes its own table,
		/// named Table, Table1, Table2 in order.
		/// </summary>
		public static DataSet GetAssignmentDS( int assignmentId )
		{
			DataSet ds = new DataSet();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGN_DS;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(ds);
			
			return ds;
		}

		/// <summary>
		/// Insert new entry in assignments table and return the new assignment_key.
		/// </summary>
		public static int InsAssignment( DataTable dtAssignment )
		{
			int assignmentId = 0;
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_NEW_ASSIGNMENT;
			
			// These parameters take their values from the named columns of each row. The sizes cap
			// the string columns, and a size of 0 for Notes lets the length follow each value.
			cmd.Parameters.Add("@Completed", SqlDbType.Bit, 2, "Completed");
			cmd.Parameters.Add("@DocTypeId", SqlDbType.Int, 4, "DocTypeId");
			cmd.Parameters.Add("@Assignment", SqlDbType.VarChar, 50, "Assignment");
			cmd.Parameters.Add("@Class_key", SqlDbType.Int, 4, "Class_key");
			cmd.Parameters.Add("@Due_date", SqlDbType.DateTime, 8, "Due_date");
			cmd.Parameters.Add("@Notes", SqlDbType.VarChar, 0, "Notes");

			// The output @assignmentId has no source column, so the new id is not copied into the
			// row; it is read from the parameter after Update.
			SqlParameter assignment_Id = cmd.Parameters.Add("@assignmentId", SqlDbType.Int);
			assignment_Id.Direction = ParameterDirection.Output;
			assignment_Id.Value = assignmentId;

			SqlDataAdapter da = new SqlDataAdapter();
			// With only an InsertCommand, the adapter runs the procedure once for each Added row
			// and skips unchanged rows. A Modified or Deleted row makes Update throw because its
			// command is missing. Written rows are accepted, so a second call inserts nothing.
			da.InsertCommand = cmd;
			da.Update( dtAssignment );
			
			// After several added rows the parameter holds the id from the last insert executed;
			// with no added rows it keeps its seed of 0.
			return Convert.ToInt32(assignment_Id.Value);
		}

		/// <summary>
		/// Update entry in assignments table.
		/// </summary>
		public static void UpdAssignment( DataTable dtAssignment )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = UPD_ASSIGNMENT;

			// Assign_key identifies the row to change; every other column of each modified row is
			// sent with its current value.
			cmd.Parameters.Add("@Assign_key", SqlDbType.Int, 4, "Assign_key");
			cmd.Parameters.Add("@Completed", SqlDbType.Bit, 2, "Completed");
			cmd.Parameters.Add("@DocTypeId", SqlDbType.Int, 4, "DocTypeId");
			cmd.Parameters.Add("@Assignment", SqlDbType.VarChar, 50, "Assignment");
			cmd.Parameters.Add("@Class_key", SqlDbType.Int, 4, "Class_key");
			cmd.Parameters.Add("@Due_date", SqlDbType.DateTime, 8, "Due_date");
			cmd.Parameters.Add("@Notes", SqlDbType.VarChar, 0, "Notes");

			SqlDataAdapter da = new SqlDataAdapter();
			// Only Modified rows run the procedure; an Added or Deleted row makes Update throw,
			// because no insert or delete command is set.
			da.UpdateCommand = cmd;
			da.Update( dtAssignment );
		}
		
		public static void UpdAssignmentStatus( int assignmentId, bool completed )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = UPD_ASSIGNMENT_STATUS;

			cmd.Parameters.Add("@Assign_key", SqlDbType.Int).Value = assignmentId;
			cmd.Parameters.Add("@Completed", SqlDbType.Bit, 2).Value = completed;

			cmd.ExecuteNonQuery();
		}

		public static void DeleteAssignment(int assignmentId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_ASSIGNMENT;
			cmd.Parameters.Add("@Assign_key", SqlDbType.Int).Value = assignmentId;
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Inset/Update entries in assignment_tasks table.
		/// </summary>
		public static void InsUpdAssignmentTasks( DataTable dtTasks )
		{
			// One adapter carries all three commands, so Update picks one per row from its
			// RowState: Added rows run the insert procedure, Modified rows the update and Deleted
			// rows the delete, all on ConnectionTMDB.
			SqlDataAdapter da = new SqlDataAdapter();

			SqlCommand cmdIns = new SqlCommand();
			cmdIns.CommandType = CommandType.StoredProcedure;
			cmdIns.Connection = ConnectionTMDB;
			cmdIns.CommandText = INS_NEW_ASSIGN_TASKS;

			// The insert sends no Task_key, so the key comes from the database and is not copied
			// back into the row.
			cmdIns.Parameters.Add("@Assign_key", SqlDbType.Int, 4, "Assign_key");
			cmdIns.Parameters.Add("@Details", SqlDbType.NText, 0, "Details");
			cmdIns.Parameters.Add("@Due_date", SqlDbType.DateTime, 8, "Due_date");
			cmdIns.Parameters.Add("@Grade", SqlDbType.Int, 4, "Grade");
			cmdIns.Parameters.Add("@Completed", SqlDbType.Bit, 1, "Completed");
			cmdIns.Parameters.Add("@TaskName", SqlDbType.NVarChar, 100, "TaskName");
			cmdIns.Parameters.Add("@TaskType", SqlDbType.NVarChar, 100, "TaskType");
			cmdIns.Parameters.Add("@Weight", SqlDbType.Int, 4, "Weight");

			da.InsertCommand = cmdIns;

			
			SqlCommand cmdUpd = new SqlCommand();
			cmdUpd.CommandType = CommandType.StoredProcedure;
			cmdUpd.Connection = ConnectionTMDB;
			cmdUpd.CommandText = UPD_ASSIGN_TASKS;

			// @Task_Key reads the Task_key column; the update sends every task column, and the
			// delete below sends only the key.
			cmdUpd.Parameters.Add("@Task_Key", SqlDbType.Int, 4, "Task_key");
			cmdUpd.Parameters.Add("@Assign_key", SqlDbType.Int, 4, "Assign_key");
			cmdUpd.Parameters.Add("@Details", SqlDbType.NText, 0, "Details");
			cmdUpd.Parameters.Add("@Due_date", SqlDbType.DateTime, 8, "Due_date");
			cmdUpd.Parameters.Add("@Grade", SqlDbType.Int, 4, "Grade");
			cmdUpd.Parameters.Add("@Completed", SqlDbType.Bit, 8, "Completed");
			cmdUpd.Parameters.Add("@TaskName", SqlDbType.NVarChar, 100, "TaskName");
			cmdUpd.Parameters.Add("@TaskType", SqlDbType.NVarChar, 100, "TaskType");
			cmdUpd.Parameters.Add("@Weight", SqlDbType.Int, 4, "Weight");

			da.UpdateCommand = cmdUpd;

			SqlCommand cmdDel = new SqlCommand();
			cmdDel.CommandType = CommandType.StoredProcedure;
			cmdDel.Connection = ConnectionTMDB;
			cmdDel.CommandText = DEL_ASSIGN_TASKS;
			cmdDel.Parameters.Add("@Task_Key", SqlDbType.Int, 4, "Task_key");
			da.DeleteCommand = cmdDel;
			
			// Rows are processed in table order and each is accepted once its command succeeds. A
			// failure stops the batch, leaving earlier rows already written.
			da.Update( dtTasks );
		}

		/// <summary>
		/// Handles added and modified resource rows only. There is no delete command, so a Deleted
		/// row in dtResources makes Update throw; single resources are removed through
		/// DeleteResource.
		/// </summary>
		public static void InsUpdAssignmentResources( DataTable dtResources )
		{
			SqlDataAdapter da = new SqlDataAdapter();

			SqlCommand cmdIns = new SqlCommand();
			cmdIns.CommandType = CommandType.StoredProcedure;
			cmdIns.Connection = ConnectionTMDB;
			cmdIns.CommandText = INS_NEW_ASSIGN_RESOURCE;

			cmdIns.Parameters.Add("@Assign_key", SqlDbType.Int, 4, "Assign_key");
			cmdIns.Parameters.Add("@Description", SqlDbType.NText, 0, "Description");
			cmdIns.Parameters.Add("@Filename", SqlDbType.VarChar, 510, "Filename");

			da.InsertCommand = cmdIns;

			
			SqlCommand cmdUpd = new SqlCommand();
			cmdUpd.CommandType = CommandType.StoredProcedure;
			cmdUpd.Connection = ConnectionTMDB;
			cmdUpd.CommandText = UPD_ASSIGN_RESOURCE;

			cmdUpd.Parameters.Add("@Assign_resource_key", SqlDbType.Int, 4, "Assign_resource_key");
			cmdUpd.Parameters.Add("@Assign_key", SqlDbType.Int, 4, "Assign_key");
			cmdUpd.Parameters.Add("@Description", SqlDbType.NText, 0, "Description");
			cmdUpd.Parameters.Add("@Filename", SqlDbType.VarChar, 510, "Filename");

			da.UpdateCommand = cmdUpd;
			
			da.Update( dtResources );
		}

		/// <summary>
		/// Insert, update and delete are routed by RowState as in InsUpdAssignmentTasks, with
		/// AssignmentUrl_key as the key for updates and deletes.
		/// </summary>
		public static void InsUpdAssignmentURLs(DataTable dturls)
		{
			SqlDataAdapter da = new SqlDataAdapter();

			SqlCommand cmdIns = new SqlCommand();
			cmdIns.CommandType = CommandType.StoredProcedure;
			cmdIns.Connection = ConnectionTMDB;
			cmdIns.CommandText = INS_NEW_ASSIGN_URLS;

			cmdIns.Parameters.Add("@Assign_key", SqlDbType.Int, 4, "Assign_key");
			cmdIns.Parameters.Add("@Note", SqlDbType.NText, 0, "Note");
			cmdIns.Parameters.Add("@URL", SqlDbType.VarChar, 510, "URL");

			da.InsertCommand = cmdIns;
			
			SqlCommand cmdUpd = new SqlCommand();
			cmdUpd.CommandType = CommandType.StoredProcedure;
			cmdUpd.Connection = ConnectionTMDB;
			cmdUpd.CommandText = UPD_ASSIGN_URLS;

			cmdUpd.Parameters.Add("@AssignmentUrl_key", SqlDbType.Int, 4, "AssignmentUrl_key");
			cmdUpd.Parameters.Add("@Assign_key", SqlDbType.Int, 4, "Assign_key");
			cmdUpd.Parameters.Add("@Note", SqlDbType.NText, 0, "Note");
			cmdUpd.Parameters.Add("@URL", SqlDbType.VarChar, 510, "URL");

			da.UpdateCommand = cmdUpd;
			
			SqlCommand cmdDel = new SqlCommand();
			cmdDel.CommandType = CommandType.StoredProcedure;
			cmdDel.Connection = ConnectionTMDB;
			cmdDel.CommandText = DEL_ASSIGN_URLS;
			cmdDel.Parameters.Add("@AssignmentUrl_key", SqlDbType.Int, 4, "AssignmentUrl_key");
			da.DeleteCommand = cmdDel;
			
			da.Update( dturls );
		}

		/// <summary>
		/// Reads the status list through a procedure whose name constant is declared further down
		/// with the class-note constants; a C# constant is visible anywhere in its class.
		/// </summary>
		public static DataTable GetAssignmentStatuses()
		{
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGN_STATUSES;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Returns the resource rows the procedure yields for one assignment id.
		/// </summary>
		public static DataTable GetAssignmentResources(int assignId)
		{
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGN_RESOURCES;
			cmd.Parameters.Add("@assignId", SqlDbType.Int).Value = assignId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Returns the first column of the first row the procedure yields. No row gives null, which
		/// Convert.ToInt32 turns into 0, while a NULL value arrives as DBNull and throws an
		/// InvalidCastException.
		/// </summary>
		public static int GetAssignmentIdofTask(int TaskId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGN_OF_TASK;
			cmd.Parameters.Add("@TaskId", SqlDbType.Int).Value = TaskId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			return  Convert.ToInt32(cmd.ExecuteScalar());
		}
		
		/// <summary>
		/// Reads the facts linked to one assignment; unlike the assignment reads around it, it runs
		/// on ConnectionTM.
		/// </summary>
		public static DataTable GetFactsForAssignment( int assignmentId)
		{
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACTS_FOR_ASSIGNMENT;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// factId and the withSelect bit are passed to the active-assignments procedure, which
		/// decides how withSelect shapes the rows.
		/// </summary>
		public static DataTable GetActiveAssignmentsForFact(int factId, bool withSelect)
		{
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ACTIVE_ASSIGNMETS;
			cmd.Parameters.Add("@factId", SqlDbType.Int).Value = factId;
			cmd.Parameters.Add("@withSelect", SqlDbType.Bit).Value = withSelect;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Deletes one assignment resource by its id.
		/// </summary>
		public static void DeleteResource(int resourceId ) 
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_RESOURCE;
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = resourceId;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes the tasks of an assignment in one call, through a procedure separate from the
		/// per-row delete in InsUpdAssignmentTasks.
		/// </summary>
		public static void DeleteAssignmentTasks(int assignmentId) 
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_ASSIGN_TASKS1;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Parameterless read of the recent-assignments procedure, returned as a new table.
		/// </summary>
		public static DataTable GetRecentAssignments()
		{ 
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_RECENT_ASSIGNMETS;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			return dt;
		}

		/// <summary>
		/// onlyActive is passed as a bit; the procedure decides which assignments and tasks it
		/// leaves out.
		/// </summary>
		public static DataTable GetAssignmentsAndTasks( bool onlyActive )
		{ 
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGNMENTS_TASKS;
			cmd.Parameters.Add("@onlyActive", SqlDbType.Bit).Value = onlyActive;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			return dt;
		}

		/// <summary>
		/// Both flags are passed as bits to the assignments procedure, which decides their effect
		/// on the rows returned.
		/// </summary>
		public static DataTable GetAssignments( bool onlyActive, bool withSelect )
		{ 
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGNMENTS;
			cmd.Parameters.Add("@onlyActive", SqlDbType.Bit).Value = onlyActive;
			cmd.Parameters.Add("@withSelect", SqlDbType.Bit).Value = withSelect;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			return dt;
		}

		/// <summary>
		/// Looks up the assignment that holds a resource, passing the file name as nvarchar(510).
		/// </summary>
		public static DataTable GetAssignmentOfResource(string fileName )
		{ 
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGNMENT_OF_RES;
			
			cmd.Parameters.Add("@fileName", SqlDbType.NVarChar, 510).Value = fileName;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Single-row form of the resource insert, with values bound directly instead of read from
		/// a DataRow; the description travels as ntext.
		/// </summary>
		public static void InsAssignmentResource( int assign_key, string desc, string fileName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_NEW_ASSIGN_RESOURCE;

			cmd.Parameters.Add("@Assign_key", SqlDbType.Int).Value = assign_key;
			cmd.Parameters.Add("@Description", SqlDbType.NText).Value = desc;
			cmd.Parameters.Add("@Filename", SqlDbType.VarChar, 510).Value = fileName;

			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Single-row form of the resource update, keyed by assign_resource_key.
		/// </summary>
		public static void UpdAssignmentResource( int assign_resource_key, int assign_key, string desc, 
			string fileName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = UPD_ASSIGN_RESOURCE;

			cmd.Parameters.Add("@Assign_resource_key", SqlDbType.Int).Value = assign_resource_key;
			cmd.Parameters.Add("@Assign_key", SqlDbType.Int).Value = assign_key;
			cmd.Parameters.Add("@Description", SqlDbType.NText).Value = desc;
			cmd.Parameters.Add("@Filename", SqlDbType.VarChar, 510).Value = fileName;
			
			cmd.ExecuteNonQuery();
		}
		#endregion
		
		#region Class API 

		private const string INS_NEW_NOTES			= "dbo.InsertNewNotes";
		private const string UPD_CLASS_NOTES		= "dbo.UpdateClassNotes";
		private const string GET_ALL_NOTES			= "dbo.GetAllNotesForClass";
		private const string GET_ASSIGN_STATUSES	= "dbo.GetAssignmentStatuses";
		private const string GET_ASSIGN_RESOURCES	= "dbo.GetAssignmentResources";
		private const string DEL_CLASS_NOTES		= "dbo.DeleteClassNotes";
		private const string UPD_COLL_NAME			= "dbo.UpdCollectionName";
		private const string GET_REF_FOR_ASSIGNMENT		= "dbo.GetRefsForAssignment";

		public static int InsertClassNotes(int classId, string noteTitle, string notes)
		{
			int noteId = 0;
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_NEW_NOTES;
			
			cmd.Parameters.Add("@classId", SqlDbType.Int).Value = classId;
			cmd.Parameters.Add("@noteDate", SqlDbType.DateTime).Value = DateTime.Now;
			cmd.Parameters.Add("@note_title", SqlDbType.VarChar, 400).Value = noteTitle;
			cmd.Parameters.Add("@notes", SqlDbType.NText, 0).Value   = notes;

			SqlParameter note_Id = cmd.Parameters.Add("@noteId", SqlDbType.Int);
			note_Id.Direction = ParameterDirection.Output;
			note_Id.Value = noteId;

			cmd.ExecuteNonQuery();

			return Convert.ToInt32(note_Id.Value);

		}
		
		/// <summary>
		/// Updates the title and text of one note by its key; the title is cut to 400 characters.
		/// </summary>
		public static void UpdateClassNotes(int noteId, string noteTitle, string notes)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = UPD_CLASS_NOTES;

			cmd.Parameters.Add("@note_key", SqlDbType.Int).Value = noteId; ;
			cmd.Parameters.Add("@note_title", SqlDbType.VarChar, 400).Value = noteTitle;
			cmd.Parameters.Add("@notes", SqlDbType.NText, 0).Value   = notes;
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes one class note by its key.
		/// </summary>
		public static void DeleteClassNotes(int noteId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_CLASS_NOTES;

			cmd.Parameters.Add("@note_key", SqlDbType.Int).Value = noteId; 
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns the notes of a class matching searchStr, which is cut to 100 characters before
		/// it is sent.
		/// </summary>
		public static DataTable GetAllClassNotesForClass(int classId, string searchStr)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ALL_NOTES;
			cmd.Parameters.Add("@classId", SqlDbType.Int).Value = classId;
			cmd.Parameters.Add("@srchStr", SqlDbType.VarChar, 100).Value = searchStr;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);

			return dt;
		}
		#endregion
		
		#region References API

		private const string INS_UPD_REF_ASSIGN = "dbo.InsUpdRefAssign";
		private const string GET_REFERENCE_DETAIL		= "dbo.GetReferenceDetails";
		private const string GET_MOST_RECENT_DOCS		= "dbo.GetMostRecentDocs";
		private const string INS_UPD_RECENT_DOC			= "dbo.InsUpdRecentDocs";
		private const string GET_ALL_ONLINE_RESOURCES	= "dbo.GetAllOnlineResources";
		private const string GET_ONLINE_RESOURCE		= "dbo.GetOnlineResource";
		private const string GET_BIBLIO_NAMES			= "dbo.GetBiblioNames";
		private const string INS_UPD_BIBLIO_NAME		= "dbo.InsUpdBiblioName";


		/// <summary>
		/// Links a reference to an assignment on ConnectionTM, the connection the reference reads
		/// below also use.
		/// </summary>
		public static void InsUpdRefAssignment( int referenceId, int assignmentId )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INS_UPD_REF_ASSIGN;
			cmd.Parameters.Add("@referenceId", SqlDbType.Int).Value = referenceId;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns the detail rows the procedure yields for one reference id.
		/// </summary>
		public static DataTable GetReferenceDetails(int referenceId)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_REFERENCE_DETAIL;
			cmd.Parameters.Add("@referenceId", SqlDbType.Int).Value = referenceId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Returns the references the procedure links to one assignment id.
		/// </summary>
		public static DataTable GetRefsForAssignment( int assignmentId )
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_REF_FOR_ASSIGNMENT;
			cmd.Parameters.Add("@assignmentId", SqlDbType.Int).Value = assignmentId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		#endregion

		#region API - Class Menu

		private const string DEL_DIRTY_DATA			= "dbo.DelDirtyData";
		private const string GET_CLASS_DATES		= "dbo.GetClassDates";
		private const string INS_NEW_CLASS			= "dbo.InsertNewClass";
		private const string INS_NEW_SUBJECT		= "dbo.InsertNewSubject";
		private const string UPD_CLASS_DTLS			= "dbo.UpdateClassDtls";
		private const string INS_CLASS_SCH			= "dbo.InsertClassSchedule";
		private const string DEL_CLASS_SCH			= "dbo.DeleteClassSchedule";
		private const string DEL_CLASS_DEPENDENCIES	= "dbo.DelClassAndDependencies";
		private const string GET_CLASS_DETAILS		= "dbo.GetClassDetails";
		private const string GET_ALL_CLASSES		= "dbo.GetAllClassesDtls";
		private const string GET_CLASS_SCHLS		= "dbo.GetClassSchedules";
		private const string GET_CLASS_SCHLS_FOR_CLASS	= "dbo.GetClassSchedulesForClass";


		/// <summary>
		/// Returns the rows the procedure yields for one class id.
		/// </summary>
		public static DataTable GetClassDetails( int classId )
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
		
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_CLASS_DETAILS;
			cmd.Parameters.Add("@classId", SqlDbType.Int).Value = classId;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Parameterless read of all classes, returned as a new table.
		/// </summary>
		public static DataTable GetAllClassesDtls()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
		
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ALL_CLASSES;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Parameterless read of every class schedule row.
		/// </summary>
		public static DataTable GetClassSchedules()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
		
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_CLASS_SCHLS;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		public static DataTable GetClassSchedulesForClass(int classId)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
		
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_CLASS_SCHLS_FOR_CLASS;
			cmd.Parameters.Add("@classKey", SqlDbType.Int).Value = classId;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Runs the cleanup procedure with no parameters; what it removes is decided entirely on
		/// the server.
		/// </summary>
		public static void DeleteDirtyData()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_DIRTY_DATA;
			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Get class dates.
		/// </summary>
		public static string GetClassDates(int classKey)
		{
			// Returns the first value of the first row as text; no row and a NULL value both give
			// an empty string, because Convert.ToString maps null and DBNull to it.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_CLASS_DATES;
			cmd.Parameters.Add("@class_Key", SqlDbType.Int).Value = classKey;;

			return Convert.ToString(cmd.ExecuteScalar());
		}

		/// <summary>
		/// Create a cluss and return the new class_key.
		/// </summary>
		public static int CreateClass(DataRow classRow)
		{
			int classId = 0;
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_NEW_CLASS;
			// Term is required: Convert.ToInt32 on DBNull throws an InvalidCastException before
			// anything is sent.
			cmd.Parameters.Add("@term", SqlDbType.Int).Value = Convert.ToInt32(classRow["Term"]);
			// A DataRow indexer returns DBNull, not null, for an empty field, and Convert.ToString
			// turns DBNull into an empty string. An empty department, instructor, website, email
			// or phone is therefore sent as empty text.
			cmd.Parameters.Add("@department", SqlDbType.NVarChar, 100).Value = 
					(classRow["Department"] == null?string.Empty:Convert.ToString(classRow["Department"]));
			// A missing SubjectId falls back to subject id 1.
			cmd.Parameters.Add("@subjectId", SqlDbType.Int).Value = 
				(classRow["SubjectId"] == DBNull.Value? 1 : Convert.ToInt32(classRow["SubjectId"]));
			cmd.Parameters.Add("@classId", SqlDbType.VarChar, 10).Value = Convert.ToString(classRow["Class_id"]);
			cmd.Parameters.Add("@classDesc", SqlDbType.NVarChar, 100).Value = 
				Convert.ToString(classRow["Class_description"]);
			// Start and end dates are added only when present; when they are absent the procedure
			// must supply its own parameter defaults.
			if(classRow["Start_date"] != DBNull.Value)
				cmd.Parameters.Add("@startDt", SqlDbType.DateTime, 8).Value = 
					Convert.ToDateTime(classRow["Start_date"]);
			if(classRow["End_date"] != DBNull.Value)
				cmd.Parameters.Add("@endDt", SqlDbType.DateTime, 8).Value = 
					Convert.ToDateTime(classRow["End_date"]);
			cmd.Parameters.Add("@instructor", SqlDbType.NVarChar, 100).Value = 
				(classRow["Instructor"] == null?(null):Convert.ToString(classRow["Instructor"]));
			cmd.Parameters.Add("@webSite", SqlDbType.NVarChar, 510).Value = 
				(classRow["Website"] == null?(null):Convert.ToString(classRow["Website"]));
			cmd.Parameters.Add("@email", SqlDbType.NVarChar, 100).Value = 
				(classRow["InstructorEmail"] == null?(null):Convert.ToString(classRow["InstructorEmail"]));
			cmd.Parameters.Add("@phoneNo", SqlDbType.NVarChar, 100).Value = 
				(classRow["InstructorPhone"] == null?(null):Convert.ToString(classRow["InstructorPhone"]));
			// A missing Lab value becomes false, and every new class is created with @active set
			// to true.
			cmd.Parameters.Add("@lab", SqlDbType.Bit).Value = 
				(classRow["Lab"] == DBNull.Value?false:Convert.ToBoolean(classRow["Lab"]));
			cmd.Parameters.Add("@active", SqlDbType.Bit).Value = true;

			// The override flag is true only when the column is present and true; the && keeps
			// Convert.ToBoolean from ever seeing DBNull.
			cmd.Parameters.Add("@overrideTermDts", SqlDbType.Bit).Value = 
				(classRow["OverrideTermDates"]!= DBNull.Value && Convert.ToBoolean(classRow["OverrideTermDates"]));

			// The new class key comes back through this output parameter; the 0 only seeds it.
			SqlParameter class_key = cmd.Parameters.Add("@classKey", SqlDbType.Int);
			class_key.Direction = ParameterDirection.Output;
			class_key.Value = classId;

			cmd.ExecuteNonQuery();
 
			return Convert.ToInt32(class_key.Value);

		}
		
		public static int CreateSubject(string name)
		{
			int subjectId = 0;
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = INS_NEW_SUBJECT;
			cmd.Parameters.Add("@Name", SqlDbType.NVarChar, 100).Value = name;

			SqlParameter subject_Id = cmd.Parameters.Add("@subjectId", SqlDbType.Int);
			subject_Id.Direction = ParameterDirection.Output;
			subject_Id.Value = subjectId;

			cmd.ExecuteNonQuery();
 
			return Convert.ToInt32(subject_Id.Value);

		}
		/// <summary>
		/// Update class table.
		/// </summary>
		public static void UpdateClass(DataTable dtClass)
		{
			// Any failure, including a failed connection, is passed on to the caller.
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Connection = ConnectionTMDB;
				cmd.CommandText = UPD_CLASS_DTLS;

				// Each parameter reads its value from the named column of every modified row;
				// SubjectId is sent as nvarchar text.
				cmd.Parameters.Add("@classKey", SqlDbType.Int, 4, "Class_Key");
				cmd.Parameters.Add("@term", SqlDbType.Int, 4, "Term");
				cmd.Parameters.Add("@department", SqlDbType.NVarChar, 100, "Department");
				cmd.Parameters.Add("@subjectId", SqlDbType.NVarChar, 100, "SubjectId");
				cmd.Parameters.Add("@classId", SqlDbType.VarChar, 10, "Class_id");
				cmd.Parameters.Add("@classDesc", SqlDbType.NVarChar, 100, "Class_description");
				cmd.Parameters.Add("@startDt", SqlDbType.DateTime, 8, "Start_date");
				cmd.Parameters.Add("@endDt", SqlDbType.DateTime, 8, "End_date");
				cmd.Parameters.Add("@instructor", SqlDbType.NVarChar, 100, "Instructor");
				cmd.Parameters.Add("@webSite", SqlDbType.NVarChar, 510, "Website");
				cmd.Parameters.Add("@email", SqlDbType.NVarChar, 100, "InstructorEmail");
				cmd.Parameters.Add("@phoneNo", SqlDbType.NVarChar, 100, "InstructorPhone");
				cmd.Parameters.Add("@active", SqlDbType.Bit, 1, "Active");
				cmd.Parameters.Add("@lab", SqlDbType.Bit, 1, "Lab");
				cmd.Parameters.Add("@overrideTermDts", SqlDbType.Bit, 1, "OverrideTermDates");

				SqlDataAdapter da = new SqlDataAdapter();
				da.UpdateCommand = cmd;
				// Only Modified rows run the procedure; Added or Deleted rows make Update throw,
				// because only UpdateCommand is set.
				da.Update(dtClass);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Insert entries in class_schedule table.
		/// </summary>
		public static void InsertClassSchedule(DataTable dtClassSch, int classKey)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_CLASS_SCH;
			// The class key is one fixed value for every row, while the other four parameters are
			// read from each Added row, so every new schedule row is stored under the same class.
			cmd.Parameters.Add("@classKey", SqlDbType.Int).Value = classKey;
			cmd.Parameters.Add("@dayOfWeek", SqlDbType.Int, 4, "DayOfWeek");
			cmd.Parameters.Add("@lectureStart", SqlDbType.DateTime, 8, "Lecture_start");
			cmd.Parameters.Add("@lectMnts", SqlDbType.Int, 4, "Lecture_minutes");
			cmd.Parameters.Add("@weekSch", SqlDbType.NVarChar, 100, "WeeksScheduled");

			SqlDataAdapter da = new SqlDataAdapter();
			da.InsertCommand = cmd;

			da.Update(dtClassSch);
		}
		
		/// <summary>
		/// Single-row insert with values converted up front. Class_key, DayOfWeek, Lecture_start
		/// and Lecture_minutes must be non-null, because converting DBNull to a number or date
		/// throws. A DBNull WeeksScheduled is sent as empty text.
		/// </summary>
		public static void InsertClassSchedule(DataRow schRow)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_CLASS_SCH;
			cmd.Parameters.Add("@classKey", SqlDbType.Int).Value = 
					Convert.ToInt32(schRow["Class_key"]);
			cmd.Parameters.Add("@dayOfWeek", SqlDbType.Int).Value = Convert.ToInt32(schRow["DayOfWeek"]);
			cmd.Parameters.Add("@lectureStart", SqlDbType.DateTime, 8).Value = 
					Convert.ToDateTime(schRow["Lecture_start"]);
			cmd.Parameters.Add("@lectMnts", SqlDbType.Int, 4).Value = 
					Convert.ToInt32(schRow["Lecture_minutes"]);
			cmd.Parameters.Add("@weekSch", SqlDbType.NVarChar, 100).Value = 
					Convert.ToString(schRow["WeeksScheduled"]);

			cmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Removes the schedule rows of a class by its key.
		/// </summary>
		public static void DeleteClassSchedule(int classKey)
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_CLASS_SCH;
			
			cmd.Parameters.Add("@classKey", SqlDbType.Int).Value = classKey;
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes a class in one procedure call, which also covers whatever rows the procedure
		/// treats as dependent.
		/// </summary>
		public static void DeleteClassAndDependencies( int classKey )
		{
			SqlCommand cmd = new SqlCommand();
			
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_CLASS_DEPENDENCIES;
			
			cmd.Parameters.Add("@class_key", SqlDbType.Int).Value = classKey;
			
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Get unique departments currently being used in the system.
		/// </summary>
		public static DataTable GetDepartments()
		{
			// Inline query run through GetDataSet on ConnectionTMDB. NULL and empty departments
			// are excluded and DISTINCT leaves one row per value, returned as a table named
			// departments.
			return GetDataSet("SELECT DISTINCT Department " +
							"FROM Classes " +
							"WHERE Department IS NOT NULL AND Department != ''",
							"departments");
		}
		
		/// <summary>
		/// Get unique instructors currently being used in the system.
		/// </summary>
		public static DataTable GetInstructors()
		{
			// Same pattern for instructors, returned as a table named instructor.
			return GetDataSet("SELECT DISTINCT Instructor " +
							"FROM Classes " +
							"WHERE Instructor IS NOT NULL AND Instructor != ''",
							"instructor");
		}
		
		/// <summary>
		/// Get a list of unique subjects from the classes table.
		/// </summary>
		public static DataTable GetClassSubjects()
		{
			// Same pattern for the Subject column of Classes, returned as a table named Subject.
			return GetDataSet("SELECT DISTINCT Subject " +
							"FROM Classes " +
							"WHERE Subject IS NOT NULL AND Subject != ''",
							"Subject");
		}
		#endregion

		#region API - Terms Menu

		private const string INS_NEW_TERM		 	= "dbo.InsertNewTermDetails";
		private const string UPD_TERM_DETAILS		= "dbo.UpdTermDetails";
		private const string GET_TERM_DATES			= "dbo.GetTermDates";
		private const string GET_TERM_NAMES			= "dbo.GetTermNames";
		private const string INS_NEW_TERM_NAME		= "dbo.InsertNewTermName";
		private const string GET_TYPES_OF_GROUP		= "dbo.GetTypesOfGroup";
		private const string GET_TERM_DTLS			= "dbo.GetTermDetails";
		private const string GET_CLASSES_FOR_TERM	= "dbo.GetAllClassesDtlsForTerm";
		private const string GET_ALL_TERMS			= "dbo.GetAllTermDtls";
		private const string DEL_TERM				= "dbo.DeleteTerm";

		/// <summary>
		/// Create a new entry in the terms table and return the new term_key.
		/// </summary>
		public static int CreateNewTerm( int termNameId, int termTypeId, int termYear, DateTime startDt, DateTime endDt )
		{
			int termKey = 0;
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_NEW_TERM;
			cmd.Parameters.Add("@termNameId", SqlDbType.Int).Value = termNameId;
			cmd.Parameters.Add("@termTypeId", SqlDbType.Int).Value = termTypeId;
			cmd.Parameters.Add("@termYear", SqlDbType.Int).Value = termYear;
			cmd.Parameters.Add("@startDt", SqlDbType.DateTime).Value = startDt;
			cmd.Parameters.Add("@endDt", SqlDbType.DateTime).Value = endDt;

			// The new key comes back through the @term_Key output; the 0 assigned to it only seeds
			// the parameter.
			SqlParameter term_Key = cmd.Parameters.Add("@term_Key", SqlDbType.Int);
			term_Key.Direction = ParameterDirection.Output;
			term_Key.Value = termKey;

			cmd.ExecuteNonQuery();

			return Convert.ToInt32(term_Key.Value);
		}
	
		/// <summary>
		/// Update the terms table given a term_key.
		/// </summary>
		public static int UpdateTerm( int termKey, int termNameId, int termTypeId, int termYear, DateTime startDt, DateTime endDt)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = UPD_TERM_DETAILS;

			// The name and type ids are bound as varchar(50) and so travel as text. The method
			// returns the affected-row count, which is -1 when the procedure sets NOCOUNT on.
			cmd.Parameters.Add("@termNameId", SqlDbType.VarChar, 50).Value = termNameId;
			cmd.Parameters.Add("@termTypeId", SqlDbType.VarChar, 50).Value = termTypeId;
			cmd.Parameters.Add("@termYear", SqlDbType.Int).Value = termYear;
			cmd.Parameters.Add("@startDt", SqlDbType.DateTime).Value = startDt;
			cmd.Parameters.Add("@endDt", SqlDbType.DateTime).Value = endDt;
			cmd.Parameters.Add("@term_Key", SqlDbType.Int).Value = termKey;

			return cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Get Term dates.
		/// </summary>
		public static string GetTermDates(int termKey)
		{
			// Returns the first value of the first row as text, with no row or NULL giving an
			// empty string, as in GetClassDates.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_TERM_DATES;
			cmd.Parameters.Add("@term_Key", SqlDbType.Int).Value = termKey;

			return Convert.ToString(cmd.ExecuteScalar());
		}

		/// <summary>
		/// Get list of terms.
		/// </summary>
		public static DataTable GetTermNames()
		{ 
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_TERM_NAMES;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			return dt;
			
		}

		/// <summary>
		/// Create a new name of a term.
		/// </summary>
		public static int InsertTermName(string name)
		{
			// Inserts a term name of up to 100 characters and returns the id written to
			// @termNameId.
			int termNameId = 0;
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_NEW_TERM_NAME;
			cmd.Parameters.Add("@Name", SqlDbType.NVarChar, 100).Value = name;

			SqlParameter termname_Id = cmd.Parameters.Add("@termNameId", SqlDbType.Int);
			termname_Id.Direction = ParameterDirection.Output;
			termname_Id.Value = termNameId;

			cmd.ExecuteNonQuery();

			return Convert.ToInt32(termname_Id.Value);
		}

		/// <summary>
		/// Get a list of types of the give group.
		/// </summary>
		public static DataTable GetTypesofGroup(string grpName)
		{
			// grpName is bound as varchar(2), so only its first two characters are sent.
			DataTable dt = new DataTable();
		
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_TYPES_OF_GROUP;
			cmd.Parameters.Add("@grpName", SqlDbType.VarChar, 2).Value = grpName;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
				
			return dt;
		}

		/// <summary>
		/// Get terms details for a given term.
		/// </summary>
		public static DataRow GetTermDetails( int termId )
		{		
			// Returns the first row of the result, or null when the term yields no rows; the row
			// stays attached to its table, so its columns remain reachable.
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_TERM_DTLS;
			cmd.Parameters.Add("@termId", SqlDbType.Int).Value = termId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return (dt.Rows.Count == 0)? null: dt.Rows[0];
		}
		
		/// <summary>
		/// Get terms details for a given term.
		/// </summary>
		public static DataTable GetTermDtlsTbl(int termId)
		{		
			// Same procedure as GetTermDetails, returning the whole table instead of one row.
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_TERM_DTLS;
			cmd.Parameters.Add("@termId", SqlDbType.Int).Value = termId;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Get details of classes of a terms.
		/// </summary>
		public static DataTable GetClassesDtlsForTerm(int termId)
		{		
			// Returns the class rows the procedure yields for one term id.
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_CLASSES_FOR_TERM;
			cmd.Parameters.Add("@termId", SqlDbType.Int).Value = termId;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Get details of all terms.
		/// </summary>
		public static DataTable GetAllTerms()
		{
			// Parameterless read of all terms.
			DataTable dt = new DataTable();
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ALL_TERMS;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Delete a term.
		/// </summary>
		public static void DeleteTerm(int termId)
		{
			// Deletes one term by key through its procedure.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = DEL_TERM;
			cmd.Parameters.Add("@term_key", SqlDbType.Int).Value = termId;
			cmd.ExecuteNonQuery();
		}
		#endregion

		#region API - Reports Menu

		/// <summary>
		/// Report reads use ConnectionTM for fact and reference data, and ConnectionTMDB for
		/// classes, assignments and class notes.
		/// </summary>
		private const string GETALLPARENTSFORFACT	= "dbo.GetAllFactParentTypes";
		private const string GETALLCLASSES			= "dbo.GetAllClasses";
		private const string GETALLASSIGNMENTS		= "dbo.GetAllAssignments";
		private const string GETALLSUBJECTS			= "dbo.GetAllFactSubjectsForRpt";
		private const string GETALLCOLLECTIONS_FOR_RPT    = "dbo.GetAllCollectionsForRpt";
		private const string GET_FACTS_FOR_RPT       = "dbo.GetAllFactsForRpt";
		private const string GET_FACTS_BY_CLASS_FOR_RPT	= "dbo.GetFactsByClassForRpt";
		
		private const string GET_FACTS_BY_ASSIGNMENT_FOR_RPT	= "GetFactsByAssignForRpt";
		private const string GET_FACTS_BY_COLLECTION_FOR_RPT	= "dbo.GetAllFactsByCollectionForRpt";
		private const string GET_FACTS_BY_SUBJ_FOR_RPT			= "dbo.GetAllFactsBySubjectForRpt";
		private const string GET_ASSIGNMENTS_FOR_RPT			= "dbo.GetAssignmentDetailsForRpt";
		private const string GETALLPARENTSFORREF				= "dbo.GetAllRefParentTypes";
		private const string GETALLREFTYPES						= "dbo.GetAllRefTypes";
		private const string GET_ALL_AUTHORS					= "dbo.GetAllAuthors";
		private const string GET_REFS_BY_ASSIGN_FOR_RPT			= "dbo.GetReferenceDetailsByAssignForRpt";
		private const string GET_REFS_BY_CLASS_FOR_RPT			= "dbo.GetReferenceDetailsByClassForRpt";
		private const string GET_REFS_BY_TYPE_FOR_RPT			= "dbo.GetReferenceDetailsByTypeForRpt";
		private const string GET_REFS_BY_AUTHOR_FOR_RPT			= "dbo.GetReferenceDetailsByAuthorForRpt";
		private const string GET_ALL_PARENTS_FOR_CLASSNOTES		= "dbo.GetAllParentTypesForClassNotes";
		private const string GET_ALL_NOTE_TITLES				= "dbo.GetAllNoteTitles";
		private const string GET_NOTES_DTLS_BY_CLASS_FOR_RPT	= "dbo.GetClassNotesDetailsByClassForRpt";
		private const string GET_NOTES_DTLS_BY_TITLE_FOR_RPT	= "dbo.GetClassNotesDetailsByTitleForRpt";

		/// <summary>
		/// Parameterless read of the parent types used by fact reports.
		/// </summary>
		public static DataTable GetAllFactParentTypes()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLPARENTSFORFACT;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Both flags are passed as bits; the procedure decides how they change the class list.
		/// </summary>
		public static DataTable  GetAllClasses(bool forRpt, bool forClsRpt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GETALLCLASSES;
			cmd.Parameters.Add("@forRpt", SqlDbType.Bit).Value = forRpt;
			cmd.Parameters.Add("@forClassRpt", SqlDbType.Bit).Value = forClsRpt;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;				
		}
		
		/// <summary>
		/// Parameterless read of all assignments on ConnectionTMDB.
		/// </summary>
		public static DataTable GetAllAssignments()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GETALLASSIGNMENTS;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Parameterless read of the subject list used by reports, on ConnectionTM.
		/// </summary>
		public static DataTable GetAllSubjects()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLSUBJECTS;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Get collections mark as for reports only
		/// </summary>
		public static DataTable GetAllCollectionsForRpt()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLCOLLECTIONS_FOR_RPT;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Get facts for reports.
		/// </summary>
		public static DataTable GetFactsForRpt( int subjectId, int collectionId, 
			int assignmentId, int classId, DateTime fromDt, DateTime toDt)
		{ 
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACTS_FOR_RPT;
			cmd.Parameters.Add( "@subjectId", SqlDbType.Int ).Value = subjectId;
			cmd.Parameters.Add( "@collectionId", SqlDbType.Int ).Value = collectionId;
			cmd.Parameters.Add( "@assignmentId", SqlDbType.Int ).Value = assignmentId;
			cmd.Parameters.Add( "@classId", SqlDbType.Int ).Value = classId;
			cmd.Parameters.Add( "@fromDt", SqlDbType.DateTime ).Value = fromDt;
			cmd.Parameters.Add( "@toDt", SqlDbType.DateTime ).Value = toDt;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Class filter plus date range, both sent unchanged to the procedure.
		/// </summary>
		public static DataTable GetFactsByClassForRpt(int classId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACTS_BY_CLASS_FOR_RPT;
			cmd.Parameters.Add("@classId",SqlDbType.Int).Value =classId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;							
		}

		/// <summary>
		/// This procedure name has no dbo prefix, so the server resolves it through the connecting
		/// user's default schema before dbo.
		/// </summary>
		public static DataTable GetFactsByAssignForRpt(int assignId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACTS_BY_ASSIGNMENT_FOR_RPT;
			cmd.Parameters.Add("@assignmentId",SqlDbType.Int).Value =assignId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;							
		}

		/// <summary>
		/// Collection filter plus date range for the fact report.
		/// </summary>
		public static DataTable GetFactsByCollectionForRpt(int collectionId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACTS_BY_COLLECTION_FOR_RPT;
			cmd.Parameters.Add("@collectionId",SqlDbType.Int).Value = collectionId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		
		}
		/// <summary>
		/// Subject filter plus date range for the fact report.
		/// </summary>
		public static DataTable GetFactsBySubjectForRpt(int subjectId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_FACTS_BY_SUBJ_FOR_RPT;
			cmd.Parameters.Add("@subjectId",SqlDbType.Int).Value = subjectId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		
		}
		
		/// <summary>
		/// Assignment details for one class within a date range, read on ConnectionTMDB.
		/// </summary>
		public static DataTable GetAssignDetailsForRpt(int classId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ASSIGNMENTS_FOR_RPT;
			cmd.Parameters.Add("@classId",SqlDbType.Int).Value = classId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;				
		}

		/// <summary>
		/// Parameterless read of the parent types used by reference reports.
		/// </summary>
		public static DataTable GetAllRefParentTypes()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLPARENTSFORREF;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		/// <summary>
		/// Parameterless read of all reference types.
		/// </summary>
		public static DataTable GetAllRefTypes()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GETALLREFTYPES;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Parameterless read of the author list.
		/// </summary>
		public static DataTable GetAllAuthors()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_ALL_AUTHORS;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// References for one assignment within the date range.
		/// </summary>
		public static DataTable GetRefsByAssignForRpt(int assignmentId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_REFS_BY_ASSIGN_FOR_RPT;
			cmd.Parameters.Add("@assignmentId",SqlDbType.Int).Value = assignmentId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// References for one class within the date range.
		/// </summary>
		public static DataTable GetRefsByClassForRpt(int classId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_REFS_BY_CLASS_FOR_RPT;
			cmd.Parameters.Add("@classId",SqlDbType.Int).Value = classId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// References of one type within the date range.
		/// </summary>
		public static DataTable GetRefsByTypeForRpt(int typeId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_REFS_BY_TYPE_FOR_RPT;
			cmd.Parameters.Add("@typeId",SqlDbType.Int).Value = typeId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// References by author text, sent as nvarchar(510), within the date range.
		/// </summary>
		public static DataTable GetRefsByAuthorForRpt(string author, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTM;
			cmd.CommandText = GET_REFS_BY_AUTHOR_FOR_RPT;
			cmd.Parameters.Add("@author",SqlDbType.NVarChar, 510).Value = author;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Parameterless read of the parent types used by class-note reports, on ConnectionTMDB.
		/// </summary>
		public static DataTable GetAllParentTypesForClassNotes()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ALL_PARENTS_FOR_CLASSNOTES;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Parameterless read of all note titles.
		/// </summary>
		public static DataTable GetAllNoteTitles()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ALL_NOTE_TITLES;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		
		/// <summary>
		/// Class notes for one class within the date range.
		/// </summary>
		public static DataTable GetClassNotesByClassForRpt(int classId, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_NOTES_DTLS_BY_CLASS_FOR_RPT;
			cmd.Parameters.Add("@classId",SqlDbType.Int).Value = classId;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Class notes by title, sent as nvarchar(400), within the date range.
		/// </summary>
		public static DataTable GetClassNotesByTitleForRpt(string noteTitle, DateTime fromDt, DateTime toDt)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_NOTES_DTLS_BY_TITLE_FOR_RPT;
			cmd.Parameters.Add("@noteTitle",SqlDbType.NVarChar, 400).Value = noteTitle;
			cmd.Parameters.Add("@fromDt", SqlDbType.DateTime).Value = fromDt;
			cmd.Parameters.Add("@toDt", SqlDbType.DateTime).Value = toDt;
			
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}


		#endregion

		#region API - Quick Access

		/// <summary>
		/// Parameterless read of the recent-documents list, using the constant declared with the
		/// reference constants.
		/// </summary>
		public static DataTable GetMostRecentDocuments()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_MOST_RECENT_DOCS;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// The path is sent as nvarchar with no fixed size, so its length follows the value;
		/// docType is cast to its integer value and sent as smallint.
		/// </summary>
		public static void InsUpdRecentDocument( string filePath, MRUDocumentType docType  )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_UPD_RECENT_DOC;

			cmd.Parameters.Add("@Document_path", SqlDbType.NVarChar).Value = filePath;
			cmd.Parameters.Add("@Document_type", SqlDbType.SmallInt).Value = (int)docType;
			
			cmd.ExecuteNonQuery();
		}

		#endregion

		#region API - Online Resources
		
		/// <summary>
		/// Parameterless read of all online resources.
		/// </summary>
		public static DataTable GetAllOnlineResources()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ALL_ONLINE_RESOURCES;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}

		/// <summary>
		/// Returns the rows the procedure yields for one online resource key.
		/// </summary>
		public static DataTable GetOnlineResource(int OnlineResourceKey)
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;; ;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_ONLINE_RESOURCE;
			cmd.Parameters.Add("@OnlineResourceKey", SqlDbType.Int).Value = OnlineResourceKey;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}
		#endregion

		#region Bibliography formatting

		/// <summary>
		/// Parameterless read of the bibliography name list.
		/// </summary>
		public static DataTable GetBiblioNames()
		{
			DataTable dt = new DataTable();
			
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;;;
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = GET_BIBLIO_NAMES;

			SqlDataAdapter da = new SqlDataAdapter(cmd);
			da.Fill(dt);
			
			return dt;
		}	
		
		/// <summary>
		/// Sends a name of up to 100 characters and an id to the procedure; the size given for the
		/// int parameter has no effect on a fixed-size type.
		/// </summary>
		public static void InsUpdBiblioName( string name, int biblioNameId )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;	
			cmd.Connection = ConnectionTMDB;
			cmd.CommandText = INS_UPD_BIBLIO_NAME;

			cmd.Parameters.Add("@Name", SqlDbType.NVarChar, 100).Value = name;
			cmd.Parameters.Add("@biblioNameId", SqlDbType.Int, 20).Value = biblioNameId;
			
			cmd.ExecuteNonQuery();
		}	

		#endregion
 
	}
       #endregion
}
