/*
 * Collects citation search criteria and searches in one of two modes, fixed when the control is
 * built. In the normal mode, DoSearch turns the title text, author list, match-type combo boxes
 * and optional publication type into a CitationSearchCriteria, runs it through BiblioDB and hands
 * the resulting biblio table to SearchComplete subscribers. In LOC mode, the Search button builds
 * an HTTP query from the title, ISBN, author and subject boxes, reads the XML reply into a DataSet
 * and flattens the record tables into locResultsDt. When AutoSearchEnabled is true, edits to the
 * title or authors start autoSearchTimer, whose tick calls DoSearch. The New and close buttons
 * only raise events for the host to handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using Syncfusion.Windows.Forms.Tools;


using AlroNor;
using AlroNor.NullableTypes;
using AlroNor.PublicationDefinitions;

using CalvaZo;

namespace BelreLix
{
    public partial class SearchPanel : UserControl
    {
      #region Events
      /// <summary>
      /// Backing delegate for SearchComplete; DoSearch reads it directly and throws when a
      /// non-empty search finds it null, so a host must subscribe before searching.
      /// </summary>
      private event CitationSearchCompleteHandler searchComplete_;
        public event CitationSearchCompleteHandler SearchComplete { 
  
             add { searchComplete_ += value;  }
             remove { searchComplete_ -= value;  }
        }
    #endregion

        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ComboBox cbBibTypes;
        private System.Windows.Forms.RadioButton rbSpecifiedPublicationType;
        private System.Windows.Forms.RadioButton rbAllPublicationTypes;
        private System.Windows.Forms.Label subjLbl;
        private System.Windows.Forms.TextBox subjTxtBox;
        private System.Windows.Forms.Label ISBNLbl;
        private System.Windows.Forms.TextBox ISBNTxtBox;
        private System.Windows.Forms.Label maxRecLbl;
        private System.Windows.Forms.TextBox maxRecTxtBox;
        private System.Windows.Forms.ComboBox cbAuthorsSearchType;
        private System.Windows.Forms.ComboBox cbTitleSearchType;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label label2;
        private BelreLix.AuthorsEditor authorsEditor;
        private Syncfusion.Windows.Forms.PopupControlContainer popupControlContainer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer autoSearchTimer;
        private System.Windows.Forms.Button btnNew;
        #region fields
        private event System.EventHandler addNewCitationRequest_;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnlBottomPanel;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
        private Syncfusion.Windows.Forms.Tools.AutoComplete autoComplete1;
        private System.Windows.Forms.Panel pnlTopPanel;
        private System.Windows.Forms.Panel panel1;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout2;
        private event System.EventHandler closeSearchPanelRequest_;
        /// <summary>
        /// InitializeComponent reads this flag to decide which controls the bottom panel holds and
        /// whether the match-type combo boxes are enabled, so it must be set before that call.
        /// </summary>
        private bool forLOC = false;
        #endregion




        #region properties

        /// <summary>
        /// Holds the table from the latest DoSearch, but only when a SearchComplete subscriber
        /// existed at that time; exposed through ResultsOfLastSearch.
        /// </summary>
        AlroNor.AlroNorSetTM.biblioDataTable results_;

        /// <summary>
        /// DoSearch returns 0 without searching while this is false; only the parameterless
        /// constructor sets it true, after the drop-downs are filled.
        /// </summary>
        private bool initialized_ = false;
        #endregion


        #region Ctor
        public SearchPanel( bool forLOCSearch )
        {
            // Assigned before InitializeComponent so the LOC layout (subject, ISBN and max-records
            // boxes) is built instead of the publication-type controls. This constructor never
            // calls InitializeDropDowns or sets initialized_, so DoSearch stays a no-op returning
            // 0 for such a panel.
            forLOC = forLOCSearch;
            InitializeComponent();
        }

        public SearchPanel()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Skips binding in the designer, where PublicationDefinitions.Definitions would
            // otherwise be read; initialized_ is still set, so DoSearch would run there.
            if (!DesignModeHelper.DesignMode)
            {
                InitializeDropDowns();
            }
            initialized_ = true;

        }
        #endregion

        /// <summary>
        /// Fills the publication-type list and gives both match-type combo boxes a starting
        /// selection, so DoSearch's switches see "Contains" and "At least one" instead of empty
        /// text and do not throw.
        /// </summary>
        protected void InitializeDropDowns()
        {
            this.cbBibTypes.DisplayMember = "PublicationType";
            this.cbBibTypes.ValueMember = "UID";
            // Display and value members are set before DataSource, so each item shows its
            // PublicationType and SelectedValue returns its UID.
            this.cbBibTypes.DataSource = PublicationDefinitions.Definitions;

            ComboBoxUtils.ShrinkToFitContents(this.cbBibTypes);
            this.cbTitleSearchType.SelectedIndex = 0;
            this.cbAuthorsSearchType.SelectedIndex = 0;
        }

        #region Public properties (Button Visibility)

        /// <summary>
        /// Despite the name, this toggles visibility; a hidden button cannot be clicked, so
        /// AddNewCitationRequest is never raised.
        /// </summary>
        public bool NewButtonEnabled
        {
            get{ return btnNew.Visible; }
            set{ btnNew.Visible = value; }
        }
        public bool CloseButtonEnabled
        {
            get { return btnClose.Visible; }
            set { btnClose.Visible = value; }
        }

     
    #endregion

        #region Autosearch architecture
        private bool autoSearchEnabled_;

        /// <summary>
        /// Only gates StartTimer; turning this off does not stop a timer that is already running.
        /// </summary>
        public bool AutoSearchEnabled
        {
            get { return autoSearchEnabled_; }
            set { autoSearchEnabled_ = value; }
        }

        /// <summary>
        /// Sends keyboard focus to the title box rather than to the control itself, so a host
        /// calling Focus() lands the cursor where typing starts a search.
        /// </summary>
        public void Focus()
        {
            txtTitle.Focus();
        }
        /// <summary>
        /// Stopping first makes the interval count again from the latest change, so a search fires
        /// only after input pauses for a full interval.
        /// </summary>
        private void RestartTimer()
        {
            try
            {
                autoSearchTimer.Stop();
                StartTimer();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        private void StartTimer()
        {
            try
            {
                if ( this.AutoSearchEnabled )
                {
                    this.autoSearchTimer.Start();
                }
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        private void StopTimer()
        {
            try
            {
                autoSearchTimer.Stop();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }
        #endregion

        [System.ComponentModel.DesignerSerializationVisibility(
        System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public AlroNor.AlroNorSetTM.biblioDataTable ResultsOfLastSearch
        {
            get
            {
                return this.results_;
            }

        }

        public int CitationTypeSelectedInDropdown
        {
            get
            {
                // Cast from the UID value member; requires an item to be selected, since an
                // unselected combo box gives a null SelectedValue and the cast throws.
                return (int)this.cbBibTypes.SelectedValue;
            }
        }

        /// <summary>
        /// Reads the colour from the top panel and sets both panels, leaving the UserControl's own
        /// BackColor unchanged.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return this.pnlTopPanel.BackColor;
            }
            set
            {
                this.pnlTopPanel.BackColor = value;
                this.pnlBottomPanel.BackColor = value;
            }
        }

        /// <summary>
        /// Runs a database search from the current criteria, raises SearchComplete with the results
        /// and returns the row count. Exceptions other than EmptySearchRequestException reach the
        /// caller, after the finally block has restored the cursor.
        /// </summary>
        public int DoSearch()
        {
            if ( !this.initialized_ ) return 0;
            // Stops a pending auto-search so a manual search and a timer tick do not both run for
            // the same input.
            StopTimer();
            AlroNor.AlroNorSetTM.biblioDataTable results = null;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                CitationSearchCriteria criteria = new CitationSearchCriteria();

                criteria.Title = this.txtTitle.Text;

                // hack until resx can be localized
                switch ( this.cbTitleSearchType.Text.Trim().ToLower() )
                {
                    // Matches the visible combo text after trimming and lower-casing: "Starts
                    // with" becomes "starts with" and sets the flag to true. Renaming an item in
                    // the designer makes the default branch throw.
                    case "starts with":
                        criteria.TitleMustStartWithTitleText = true;
                        break;
                    case "contains":
                        criteria.TitleMustStartWithTitleText = false;
                        break;
                    default:
                        throw new Exception( "Invalid text in title combobox: " + this.cbTitleSearchType.Text );

                }

                // The author list from AuthorsEditor is split using ';' as the delimiter, so each
                // author in that list becomes one criterion.
                criteria.Authors = StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace( this.authorsEditor.AuthorList, ";" );

                // hack until resx can be localized
                switch ( this.cbAuthorsSearchType.Text.Trim().ToLower() )
                {
                    case "at least one":
                        criteria.AllAuthorsMustBePresent = false;
                        break;
                    case "all of":
                        criteria.AllAuthorsMustBePresent = true;
                        break;
                    default:
                        throw new Exception( "Invalid text in authors combobox: " + this.cbAuthorsSearchType.Text );
                }

                // The publication type is set only when the specific-type radio button is checked;
                // otherwise the criteria keep whatever default they were created with.
                if ( this.rbSpecifiedPublicationType.Checked )
                {
                    criteria.PublicationType = (int)this.cbBibTypes.SelectedValue;
                }

                results = new AlroNor.BiblioDB().SearchCitations( criteria );

                // results_ is updated only here, inside the subscriber check, so without a
                // subscriber the previous results remain and an exception is thrown instead.
                if ( this.searchComplete_ != null )
                {
                    this.results_ = results;

                    this.searchComplete_( this, new CitationSearchCompleteArgs( results ) );
                }
                else
                {
                    throw new Exception( "You must use the CitationsSelected event" );
                }
            }
            catch ( EmptySearchRequestException )
            {
                // An empty search yields a new, empty biblio table, so subscribers still get a
                // result, results_ is cleared and the method returns 0 rather than failing.
                results = new AlroNor.AlroNorSetTM().biblio;
                this.results_ = results;

                if ( this.searchComplete_ != null )
                {
                    this.searchComplete_( this, new CitationSearchCompleteArgs( results ) );
                }
            }
            catch ( Exception )
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Default;

            }

            // When the search throws, the throw inside the try leaves before this line, so
            // execution only arrives here with results set.
            return results.Rows.Count;

        }


        #region handlers
      /// <summary>
      /// Initiates a citation search and raises
      /// the SearchComplete event when complete
      /// </summary>
        private void btnSearch_Click( object sender, System.EventArgs e )
        {
          try
          {
              // The normal mode goes through DoSearch; the LOC mode below never calls it and
              // fetches results over HTTP instead.
              if ( !forLOC )
              {
                  if ( DoSearch() == 0 )
                  {
                      MessageBox.Show( "No Reference(s) found.Please try a different search!",
                          "Search failed" );
                  }

                  // The trimmed title joins the autocomplete history whenever it is non-empty,
                  // whether or not the search found rows.
                  if ( this.txtTitle.Text.Trim() != "" )
                  {
                      this.autoComplete1.AddHistoryItem( this.txtTitle.Text.Trim() );
                  }
              }
              else
              {
                  if ( ValidationForSearch() )
                  {
                      this.Cursor = Cursors.WaitCursor;
                      DataSet dsLOC = new DataSet();
                      try
                      {
                          XmlReaderSettings settings = new XmlReaderSettings();
                          // DTDs in the reply are skipped and no external entities are resolved
                          // while reading the XML.
                          settings.DtdProcessing = DtdProcessing.Ignore;
                          settings.XmlResolver = null;
                          // GetQueryString returns String.Empty when building the URL fails;
                          // XmlReader.Create then throws, the empty catch swallows it, dsLOC stays
                          // empty and the user sees the "No Book(s) found" message.
                          using ( XmlReader reader = XmlReader.Create( GetQueryString(), settings ) )
                          {
                              dsLOC.ReadXml( reader );
                          }
                      }
                      catch
                      {
                      }

                      DataTable dcTable = new DataTable();
                      DataTable creatorTable = new DataTable();
                      DataTable identifierTable = new DataTable();
                      DataTable descriptionTable = new DataTable();

                      // ReadXml infers tables named after the XML elements; any of these lookups
                      // gives null when the reply had no such element, which the null checks below
                      // handle.
                      dcTable = dsLOC.Tables[ "dc" ];
                      creatorTable = dsLOC.Tables[ "creator" ];
                      identifierTable = dsLOC.Tables[ "identifier" ];
                      descriptionTable = dsLOC.Tables[ "description" ];

                      // A new table replaces the previous LOC results on each search; its columns
                      // follow the names used by the rows built below.
                      locResultsDt = new DataTable();
                      locResultsDt.Columns.Add( "Ref_type_ID", typeof( System.Int32 ) );
                      locResultsDt.Columns.Add( "Title", typeof( System.String ) );
                      locResultsDt.Columns.Add( "Authors", typeof( System.String ) );
                      locResultsDt.Columns.Add( "publisher", typeof( System.String ) );
                      locResultsDt.Columns.Add( "Place_pub", typeof( System.String ) );
                      locResultsDt.Columns.Add( "Date_pub", typeof( System.String ) );
                      locResultsDt.Columns.Add( "Isbn", typeof( System.String ) );
                      locResultsDt.Columns.Add( "Notes", typeof( System.String ) );

                      if ( dcTable != null && dcTable.Rows.Count > 0 )
                      {
                          foreach ( DataRow origRow in dcTable.Rows )
                          {
                              DataRow[] creatorRow = null, identifierRow = null, descriptionRow = null;

                              if ( creatorTable != null && creatorTable.Rows.Count > 0 )
                              {
                                  // The inferred relation links each dc row's recordData_Id to
                                  // dc_Id in the child tables, so this picks the child rows of the
                                  // current record.
                                  creatorRow = creatorTable.Select( "dc_Id = " + Convert.ToInt32( origRow[ "recordData_Id" ] ) );
                              }

                              if ( identifierTable != null && identifierTable.Rows.Count > 0 )
                              {
                                  identifierRow = identifierTable.Select( "dc_Id = " + Convert.ToInt32( origRow[ "recordData_Id" ] ) );
                              }

                              if ( descriptionTable != null && descriptionTable.Rows.Count > 0 )
                              {
                                  descriptionRow = descriptionTable.Select( "dc_Id = " + Convert.ToInt32( origRow[ "recordData_Id" ] ) );
                              }

                              DataRow newRow = locResultsDt.NewRow();

                              // Every LOC row gets the same fixed reference type.
                              newRow[ "Ref_type_ID" ] = 3;

                              if ( origRow[ "title" ] != null )
                              {
                                  newRow[ "Title" ] = origRow[ "title" ];
                              }

                              // The DataRow indexer throws when the dc table has no creator
                              // column; the catch then falls back to the first matching row of the
                              // creator table.
                              try
                              {
                                  if ( origRow[ "creator" ] != null )
                                  {
                                      newRow[ "Authors" ] = origRow[ "creator" ];
                                  }
                              }
                              catch
                              {
                                  if ( creatorRow != null && creatorRow.Length > 0 )
                                  {
                                      newRow[ "Authors" ] = creatorRow[ 0 ][ "creator_text" ];
                                  }
                              }

                              // A missing date or publisher column throws and skips the remaining
                              // fields of this block, leaving Date_pub, publisher and Place_pub
                              // empty for the row.
                              try
                              {
                                  if ( origRow[ "date" ] != null )
                                  {
                                      newRow[ "Date_pub" ] = origRow[ "date" ];
                                  }
                                  if ( origRow[ "publisher" ] != null )
                                  {
                                      // GetFirstPublisher's substring ends with the delimiter it
                                      // stopped at, so commas, semicolons and spaces are trimmed
                                      // off here.
                                      newRow[ "publisher" ] = GetFirstPublisher( Convert.ToString( origRow[ "publisher" ] ) ).Trim( ' ', ',', ';' );
                                      newRow[ "Place_pub" ] = GetPalceOfPub( Convert.ToString( origRow[ "publisher" ] ) ).Trim();
                                  }
                              }
                              catch { }

                              if ( identifierRow != null && identifierRow.Length > 0 )
                              {
                                  // The last matching identifier row is used, while notes take the
                                  // first description row.
                                  newRow[ "Isbn" ] = GetIsbnString( Convert.ToString( identifierRow[ identifierRow.Length - 1 ][ "identifier_text" ] ) ).Trim();
                              }

                              if ( descriptionRow != null && descriptionRow.Length > 0 )
                              {
                                  newRow[ "Notes" ] = descriptionRow[ 0 ][ "description_text" ];
                              }

                              locResultsDt.Rows.Add( newRow );
                          }
                      }
                      else
                      {
                          MessageBox.Show( "No Book(s) found.Please try a different search!", "Search failed" );
                      }

                      // Subscribers are notified even when nothing was found; they get an empty
                      // locResultsDt.
                      if ( this.searchComplete_ != null )
                      {
                          this.searchComplete_( this, new CitationSearchCompleteArgs( locResultsDt ) );
                      }
                      // The cursor is reset here on normal completion and in the outer catch on
                      // failure.
                      this.Cursor = Cursors.Default;
                  }
                  else
                  {
                      MessageBox.Show( "Please enter search criteria", "ElneDor",
                          MessageBoxButtons.OK, MessageBoxIcon.Information );
                      this.txtTitle.Focus();
                  }
              }
          }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the table from the latest LOC search, or null before any LOC search.
        /// </summary>
        public DataTable ResultsOfLOC
        {
            get
            {
                return this.locResultsDt;
            }
        }

        private DataTable locResultsDt;
        

        /// <summary>
        /// Builds the search URL from the non-empty fields, each followed by " and ". For ISBN
        /// "123" and title "war peace" the query becomes 123 and dc.title="war" and/rel.sum
        /// dc.title=peace, with the final " and " removed. With no clause at all LastIndexOf gives
        /// -1, Remove throws, and the catch shows the error and returns String.Empty.
        /// </summary>
        private string GetQueryString()
        {
            try
            {
                string queryString = "http://z3950.loc.gov:7090/voyager?query=";

                if ( ISBNTxtBox.Text.Trim() != String.Empty )
                {
                    queryString = queryString + Uri.EscapeDataString( ISBNTxtBox.Text.Trim() ) + " and ";
                }

                if ( this.txtTitle.Text.Trim() != String.Empty )
                {
                    queryString += PrepareTitleString();
                }

                if ( this.authorsEditor.AuthorList.Trim() != String.Empty )
                {
                    queryString += "dc.author=" + '"' + Uri.EscapeDataString( this.authorsEditor.AuthorList.Trim() ) + '"' + " and ";
                }

                if ( this.subjTxtBox.Text.Trim() != String.Empty )
                {
                    queryString += "dc.subject=" + '"' + Uri.EscapeDataString( this.subjTxtBox.Text.Trim() ) + '"' + " and ";
                }

                // " and/rel.sum " does not match " and ", because a slash follows "and", so only
                // the trailing joiner of the last clause is removed.
                queryString = queryString.Remove( queryString.LastIndexOf( " and " ), 5 );

                queryString += "&startRecord=1&";

                if ( this.maxRecTxtBox.Text.Trim() != String.Empty )
                {
                    // The typed count is used as given; the designer limits the box to four
                    // characters and the key filter allows only digits.
                    queryString = queryString + "maximumRecords=" + Uri.EscapeDataString( this.maxRecTxtBox.Text.Trim() ) + "&";
                }
                else
                {
                    // Eighteen records are requested when the max-records box is left empty.
                    queryString += "maximumRecords=18&";
                }

                queryString += "recordSchema=dc&version=1.1&operation=searchRetrieve";

                return queryString;
            }
            catch(Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the text before the first colon, such as "New York " from "New York : Knopf,
        /// 1999" (the caller trims it), or an empty string when there is no colon.
        /// </summary>
        private string GetPalceOfPub( string pubStr )
        {            
            int firstIndexOfColon = pubStr.IndexOf( ":" );
           
            if(firstIndexOfColon != -1)
            {
                pubStr = pubStr.Substring( 0,firstIndexOfColon);
            }
            else
            {
                pubStr = String.Empty;
            }

            return pubStr;

        }

        /// <summary>
        /// Takes the text after the first colon up to and including the first comma or semicolon
        /// after it. For "New York : Knopf, 1999" the colon is at 9 and the comma at 16, giving
        /// Substring(10, 7) = " Knopf,", which the caller trims to "Knopf".
        /// </summary>
        private string GetFirstPublisher( string pubStr )
        {
            int colonPos, firstCommaPos, firstSemiColon;

            colonPos = pubStr.IndexOf( ":", 0, pubStr.Length );

            // A colon at index 0 takes the same path as no colon, so the whole string comes back
            // unchanged.
            if ( colonPos > 0 )
            {
                firstCommaPos = pubStr.IndexOf( ",", colonPos, ( pubStr.Length - colonPos ) );
                firstSemiColon = pubStr.IndexOf( ";", colonPos, ( pubStr.Length - colonPos ) );
                if ( firstCommaPos == -1 && firstSemiColon == -1 )
                {
                    pubStr = pubStr.Substring( colonPos + 1 );
                    return pubStr;
                }
                if ( firstCommaPos == -1 && firstSemiColon > 0 )
                {
                    pubStr = pubStr.Substring( colonPos + 1, firstSemiColon - colonPos ); 
                    return pubStr;

                }
                else if ( firstCommaPos > 0 && firstSemiColon == -1 )
                {
                    pubStr = pubStr.Substring( colonPos + 1, firstCommaPos - colonPos );                 
                    return pubStr;
                }
                else if ( firstCommaPos > firstSemiColon )
                {
                    pubStr = pubStr.Substring( colonPos + 1, firstSemiColon - colonPos );
                }
                else
                {
                    pubStr = pubStr.Substring( colonPos + 1, firstCommaPos - colonPos );
                } 
        
            }
            else
            {
                return pubStr;
            }

            return pubStr;
        }

        /// <summary>
        /// Pulls the ISBN from the text after the last "ISBN:" and before the next "(". For "ISBN:
        /// 12345 (pbk.)" the pointer moves to the colon at 4, "(" is at 12, and Substring(5, 7)
        /// gives " 12345 ", which the caller trims. Identifiers containing ".html" or lacking
        /// "ISBN:" give an empty string.
        /// </summary>
        private string GetIsbnString( string isbnStr )
        {
            int lastPosOfISBN, firstPosOfOpenParentesys;
            int posOfhtml = isbnStr.IndexOf( ".html" );

            if(posOfhtml != -1 )
            {
                return String.Empty;
            }

            lastPosOfISBN = isbnStr.LastIndexOf( "ISBN:" );

            if ( lastPosOfISBN != -1 )
            {
                // Moves from the start of "ISBN:" to its colon; the substrings below begin one
                // character later.
                lastPosOfISBN = lastPosOfISBN + 4;
            }
            else
            {
                return String.Empty;
            }
            

            firstPosOfOpenParentesys = isbnStr.IndexOf( "(", lastPosOfISBN, ( isbnStr.Length - lastPosOfISBN ) );

            if ( firstPosOfOpenParentesys != -1 )
            {
                isbnStr = isbnStr.Substring( lastPosOfISBN + 1, firstPosOfOpenParentesys - lastPosOfISBN - 1 );
            }
            else if ( lastPosOfISBN == isbnStr.Length - 1 )
            {
                isbnStr = String.Empty;
            }
            else
            {
                isbnStr = isbnStr.Substring( lastPosOfISBN + 1, ( isbnStr.Length - lastPosOfISBN - 1 ) );
            }

            
            return isbnStr;
        }

        /// <summary>
        /// Turns each title word into a dc.title clause. Every word but the last is quoted and
        /// followed by " and/rel.sum "; the last is left unquoted and followed by " and ", which
        /// GetQueryString removes when no author or subject clause follows.
        /// </summary>
        private string PrepareTitleString()
        {
            string qString = String.Empty;
            string wordForTitle = String.Empty;
           
            string titleString = this.txtTitle.Text.Trim();

            int spacePos = -1;

            while ( titleString != String.Empty )
            {
                spacePos = titleString.IndexOf( " ", 0 );

                
                // The title was trimmed, so a space can never be at index 0; repeated spaces
                // between words are removed by the Trim after each cut.
                if ( spacePos > 0 )
                {
                    wordForTitle = titleString.Substring( 0, spacePos );
                    qString += "dc.title=" + '"' + Uri.EscapeDataString( wordForTitle.Trim() ) + '"' + " and/rel.sum ";
                    titleString = titleString.Substring( spacePos + 1, ( titleString.Length - spacePos - 1 ) );
                    titleString = titleString.Trim();
                }
                else
                {
                    qString = qString + "dc.title=" + Uri.EscapeDataString( titleString ) + " and ";
                    titleString = String.Empty;
                }
            }

            return qString;
        }

        /// <summary>
        /// A search needs an ISBN, a title or authors; a subject alone is rejected, and the caller
        /// then asks for criteria.
        /// </summary>
        private bool ValidationForSearch()
        {
            try
            {
                if ( this.ISBNTxtBox.Text.Trim().Equals( String.Empty ) &&
                    this.txtTitle.Text.Trim().Equals( String.Empty ) &&
                    this.authorsEditor.AuthorList.Equals( String.Empty ) )
                {
                    return false;
                }

                return true;
            }
            catch(Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
                return false;
            }
        }


        /// <summary>
        /// Stops the timer first so each pause in typing produces a single search, then runs
        /// DoSearch through Invoke; a disposed control is skipped so no search runs on a torn-down
        /// panel.
        /// </summary>
        private void autoSearchTimer_Tick( object sender, System.EventArgs e )
        {
         try
        {
            if ( !base.IsDisposed )
            {
                autoSearchTimer.Stop();
                base.Invoke( new IntMethodInvoker( this.DoSearch ) );

                Application.DoEvents();
            }
        }
         catch ( Exception ex )
         {
             ErrorReportForm.ShowDialog( ex.Message, ex );
         }
        }

        /// <summary>
        /// Uses StartTimer rather than RestartTimer, so the timer is only started, and only when
        /// auto-search is enabled.
        /// </summary>
        private void txtTitle_TextChanged( object sender, System.EventArgs e )
        {
            try
            {
                this.StartTimer();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        private void txtAuthors_TextChanged( object sender, System.EventArgs e )
        {
            try
            {
                this.RestartTimer();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        /// <summary>
        /// Searches at once on the selection change instead of waiting for the timer.
        /// </summary>
        private void comboBox2_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            try
            {
                this.DoSearch();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        private void comboBox1_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            try
            {
                this.DoSearch();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        /// <summary>
        /// When either radio button is selected the other is cleared, so this handler's
        /// CheckedChanged fires for both and keeps the type list enabled only while a specific type
        /// is chosen.
        /// </summary>
        private void rbAllPublicationTypes_CheckedChanged( object sender, System.EventArgs e )
        {
            try
            {
                this.cbBibTypes.Enabled = this.rbSpecifiedPublicationType.Checked;
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        private void rbSpecifiedPublicationType_CheckedChanged( object sender, System.EventArgs e )
        {
        }

        private void cbBibTypes_SelectedIndexChanged( object sender, System.EventArgs e )
        {
        }

        private void authorsEditor_AuthorListChanged( object sender, System.EventArgs e )
        {
            try
            {
                this.StartTimer();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }
       

        /// <summary>
        /// Closes the parent form with a Cancel result; FindForm returns null when the panel is not
        /// on a form, and the resulting exception goes to the error dialog.
        /// </summary>
        private void btnClose_Click( object sender, System.EventArgs e )
        {
            try
            {
                this.FindForm().DialogResult = DialogResult.Cancel;
                this.FindForm().Close();
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        #endregion
        
        private void cbTitleSearchType_SelectedIndexChanged( object sender, EventArgs e )
        {

        }

        private void cbAuthorsSearchType_SelectedIndexChanged( object sender, EventArgs e )
        {

        }

        private void btnNew_Click( object sender, System.EventArgs e )
        {
            try
            {
                if ( this.addNewCitationRequest_ != null )
                {
                 this.addNewCitationRequest_( sender, e );
                }
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        /// <summary>
        /// The designer wires the close button to this handler, which leaves closing to
        /// CloseSearchPanelRequest subscribers and does nothing when there are none.
        /// </summary>
        private void btnClose_Click_1( object sender, System.EventArgs e )
        {
            try
            {
                if ( this.closeSearchPanelRequest_ != null )
                {
                    this.closeSearchPanelRequest_( sender, e );
                }
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }

        #region Public Event Hookups

        public event System.EventHandler AddNewCitationRequest
        {
            add { this.addNewCitationRequest_ += value; }
            remove { this.addNewCitationRequest_ -= value; }
        }
        public event System.EventHandler CloseSearchPanelRequest
        {
            add { this.closeSearchPanelRequest_ += value; }
            remove { this.closeSearchPanelRequest_ -= value; }
        }
     
        #endregion

        /// <summary>
        /// The bottom panel's flow layout has AutoHeight, so when its controls wrap the panel grows
        /// and the whole control resizes to end at its bottom edge.
        /// </summary>
        private void pnlBottomPanel_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                this.Height = this.pnlBottomPanel.Bottom;
            }
            catch ( Exception ex )
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }
        /// <summary>
        /// Attached to the ISBN and max-records boxes; only backspace (8) and the digits 0 to 9 (48
        /// to 57) are accepted, and marking any other key as handled stops it from being typed.
        /// </summary>
        private void OnTextBoxKeyPress( object sender, KeyPressEventArgs e )
        {
            try
            {
                int ch;
                ch = (int)e.KeyChar;
                if ( ( ch == 8 ) || ( ch >= 48 && ch <= 57 ) )
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }

            }
            catch(Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex );
            }
        }
    }

}
