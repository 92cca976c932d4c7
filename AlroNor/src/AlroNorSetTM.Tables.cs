/*
 * Builds an in-memory typed DataSet of five tables: dates, authors, citation_columns and facts,
 * plus biblio, whose columns are set up by InitClass. The DataSet constructor creates each table
 * once and adds it to Tables, and the typed properties return those same objects. Each table
 * subclass overrides NewRowFromBuilder and GetRowType, so NewRow and loading produce typed rows,
 * which the casts in the indexers, New...Row and Find... methods rely on. A typed row getter turns
 * the InvalidCastException from reading DBNull into a StrongTypingException, so callers test
 * Is...Null, or IsNull, before reading a nullable column.
 */
namespace AlroNor {
    // The rest of the typed DataSet: the DataSet itself, its tables' columns and lookups, and the
    // tables dates, authors, citation_columns and facts, named as the adapters' mappings name them.
    public partial class AlroNorSetTM : global::System.Data.DataSet {
        
        /// <summary>
        /// The constructor assigns each of these fields and adds the same object to base.Tables, so
        /// set.dates and set.Tables["dates"] return one instance.
        /// </summary>
        private biblioDataTable tablebiblio;
        private datesDataTable tabledates;
        private authorsDataTable tableauthors;
        private citation_columnsDataTable tablecitation_columns;
        private factsDataTable tablefacts;
        
        /// <summary>
        /// The tables are added in a fixed order, so Tables[0] is biblio, Tables[1] dates,
        /// Tables[2] authors, Tables[3] citation_columns and Tables[4] facts. Each table sets its
        /// own TableName in its constructor, and a DataSet rejects two tables with the same name,
        /// so every table name must stay distinct.
        /// </summary>
        public AlroNorSetTM() {
            // DataSetName is the root element name that WriteXml and GetXml use.
            this.DataSetName = "AlroNorSetTM";
            this.tablebiblio = new biblioDataTable();
            base.Tables.Add(this.tablebiblio);
            this.tabledates = new datesDataTable();
            base.Tables.Add(this.tabledates);
            this.tableauthors = new authorsDataTable();
            base.Tables.Add(this.tableauthors);
            this.tablecitation_columns = new citation_columnsDataTable();
            base.Tables.Add(this.tablecitation_columns);
            this.tablefacts = new factsDataTable();
            base.Tables.Add(this.tablefacts);
        }
        
        /// <summary>
        /// These properties give each table already typed, so callers need no cast from DataTable.
        /// </summary>
        public biblioDataTable biblio { get { return this.tablebiblio; } }
        public datesDataTable dates { get { return this.tabledates; } }
        public authorsDataTable authors { get { return this.tableauthors; } }
        public citation_columnsDataTable citation_columns { get { return this.tablecitation_columns; } }
        public factsDataTable facts { get { return this.tablefacts; } }
        
        /// <summary>
        /// Handler signature for biblio's typed row events: subscribers get a biblioRowChangeEvent
        /// instead of the base DataRowChangeEventArgs.
        /// </summary>
        public delegate void biblioRowChangeEventHandler(object sender, biblioRowChangeEvent e);
        
        public partial class biblioDataTable {
            /// <summary>
            /// Column handles returned by the ...Column properties below. This table's constructor
            /// leaves column setup to InitClass rather than creating the columns inline, as the
            /// other tables do.
            /// </summary>
            private global::System.Data.DataColumn columnRef_key;
            private global::System.Data.DataColumn columnRef_type;
            private global::System.Data.DataColumn columnRef_type_ID;
            private global::System.Data.DataColumn columnDate_input;
            private global::System.Data.DataColumn columnDate_modified;
            private global::System.Data.DataColumn columnAuthors;
            private global::System.Data.DataColumn columnTitle;
            private global::System.Data.DataColumn columnSubject;
            private global::System.Data.DataColumn columnPeriodical_title;
            private global::System.Data.DataColumn columnPlace_pub;
            private global::System.Data.DataColumn columnPublisher;
            private global::System.Data.DataColumn columnVolume;
            private global::System.Data.DataColumn columnIssue;
            private global::System.Data.DataColumn columnPage_start;
            private global::System.Data.DataColumn columnPage_end;
            private global::System.Data.DataColumn columnEdition;
            private global::System.Data.DataColumn columnType_work;
            private global::System.Data.DataColumn columnIsbn;
            private global::System.Data.DataColumn columnLabel;
            private global::System.Data.DataColumn columnAvailability;
            private global::System.Data.DataColumn columnLocation;
            private global::System.Data.DataColumn columnAddress;
            private global::System.Data.DataColumn columnLanguages;
            private global::System.Data.DataColumn columnCountry;
            private global::System.Data.DataColumn columnUrl;
            private global::System.Data.DataColumn columnModified_by;
            private global::System.Data.DataColumn columnCall_number;
            private global::System.Data.DataColumn columnDescription;
            private global::System.Data.DataColumn columnCategories;
            private global::System.Data.DataColumn columnTitle_short;
            private global::System.Data.DataColumn columnWork_reviewed;
            private global::System.Data.DataColumn columnExtent_work;
            private global::System.Data.DataColumn columnSections;
            private global::System.Data.DataColumn columnAccession_number;
            private global::System.Data.DataColumn columnReference;
            private global::System.Data.DataColumn columnNotes;
            private global::System.Data.DataColumn columnFirst_published;
            private global::System.Data.DataColumn columnDate_pub;
            private global::System.Data.DataColumn columnReprint;
            private global::System.Data.DataColumn columnDate_written;
            private global::System.Data.DataColumn columnOther_UID;
            private global::System.Data.DataColumn columnOwner;
            private global::System.Data.DataColumn columnTranslator;
            private global::System.Data.DataColumn columnEditor;
            
            /// <summary>
            /// The name is set before InitClass runs, so the table already carries the name biblio
            /// when it is built and later added to the DataSet.
            /// </summary>
            public biblioDataTable() {
                this.TableName = "biblio";
                this.InitClass();
            }
            
            /// <summary>
            /// Same as Rows.Count. Rows marked deleted but not yet accepted stay in Rows until
            /// AcceptChanges, so they are still counted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
            
            /// <summary>
            /// The index is a position in Rows, not a key: this[0] is the first row in the
            /// collection. An index outside 0..Count-1 makes Rows throw IndexOutOfRangeException.
            /// </summary>
            public biblioRow this[int index] { get { return ((biblioRow)(this.Rows[index])); } }
            
            /// <summary>
            /// Typed row events declared with biblioRowChangeEventHandler, so subscribers receive
            /// the row and action as a biblioRowChangeEvent.
            /// </summary>
            public event biblioRowChangeEventHandler biblioRowChanging;
            public event biblioRowChangeEventHandler biblioRowChanged;
            public event biblioRowChangeEventHandler biblioRowDeleting;
            public event biblioRowChangeEventHandler biblioRowDeleted;
            
            /// <summary>
            /// Read-only handles to the columns, for use with the row indexers and for building
            /// Select expressions from each column's ColumnName.
            /// </summary>
            public global::System.Data.DataColumn Ref_keyColumn { get { return this.columnRef_key; } }
            public global::System.Data.DataColumn Ref_typeColumn { get { return this.columnRef_type; } }
            public global::System.Data.DataColumn Ref_type_IDColumn { get { return this.columnRef_type_ID; } }
            public global::System.Data.DataColumn Date_inputColumn { get { return this.columnDate_input; } }
            public global::System.Data.DataColumn Date_modifiedColumn { get { return this.columnDate_modified; } }
            public global::System.Data.DataColumn AuthorsColumn { get { return this.columnAuthors; } }
            public global::System.Data.DataColumn TitleColumn { get { return this.columnTitle; } }
            public global::System.Data.DataColumn SubjectColumn { get { return this.columnSubject; } }
            public global::System.Data.DataColumn Periodical_titleColumn { get { return this.columnPeriodical_title; } }
            public global::System.Data.DataColumn Place_pubColumn { get { return this.columnPlace_pub; } }
            public global::System.Data.DataColumn PublisherColumn { get { return this.columnPublisher; } }
            public global::System.Data.DataColumn VolumeColumn { get { return this.columnVolume; } }
            public global::System.Data.DataColumn IssueColumn { get { return this.columnIssue; } }
            public global::System.Data.DataColumn Page_startColumn { get { return this.columnPage_start; } }
            public global::System.Data.DataColumn Page_endColumn { get { return this.columnPage_end; } }
            public global::System.Data.DataColumn EditionColumn { get { return this.columnEdition; } }
            public global::System.Data.DataColumn Type_workColumn { get { return this.columnType_work; } }
            public global::System.Data.DataColumn IsbnColumn { get { return this.columnIsbn; } }
            public global::System.Data.DataColumn LabelColumn { get { return this.columnLabel; } }
            public global::System.Data.DataColumn AvailabilityColumn { get { return this.columnAvailability; } }
            public global::System.Data.DataColumn LocationColumn { get { return this.columnLocation; } }
            public global::System.Data.DataColumn AddressColumn { get { return this.columnAddress; } }
            public global::System.Data.DataColumn LanguagesColumn { get { return this.columnLanguages; } }
            public global::System.Data.DataColumn CountryColumn { get { return this.columnCountry; } }
            public global::System.Data.DataColumn UrlColumn { get { return this.columnUrl; } }
            public global::System.Data.DataColumn Modified_byColumn { get { return this.columnModified_by; } }
            public global::System.Data.DataColumn Call_numberColumn { get { return this.columnCall_number; } }
            public global::System.Data.DataColumn DescriptionColumn { get { return this.columnDescription; } }
            public global::System.Data.DataColumn CategoriesColumn { get { return this.columnCategories; } }
            public global::System.Data.DataColumn Title_shortColumn { get { return this.columnTitle_short; } }
            public global::System.Data.DataColumn Work_reviewedColumn { get { return this.columnWork_reviewed; } }
            public global::System.Data.DataColumn Extent_workColumn { get { return this.columnExtent_work; } }
            public global::System.Data.DataColumn SectionsColumn { get { return this.columnSections; } }
            public global::System.Data.DataColumn Accession_numberColumn { get { return this.columnAccession_number; } }
            public global::System.Data.DataColumn ReferenceColumn { get { return this.columnReference; } }
            public global::System.Data.DataColumn NotesColumn { get { return this.columnNotes; } }
            public global::System.Data.DataColumn First_publishedColumn { get { return this.columnFirst_published; } }
            public global::System.Data.DataColumn Date_pubColumn { get { return this.columnDate_pub; } }
            public global::System.Data.DataColumn ReprintColumn { get { return this.columnReprint; } }
            public global::System.Data.DataColumn Date_writtenColumn { get { return this.columnDate_written; } }
            public global::System.Data.DataColumn Other_UIDColumn { get { return this.columnOther_UID; } }
            public global::System.Data.DataColumn OwnerColumn { get { return this.columnOwner; } }
            public global::System.Data.DataColumn TranslatorColumn { get { return this.columnTranslator; } }
            public global::System.Data.DataColumn EditorColumn { get { return this.columnEditor; } }
            
            /// <summary>
            /// Rows.Find searches the primary-key index and returns null when no row has that key.
            /// It throws MissingPrimaryKeyException if the table has no primary key.
            /// </summary>
            public biblioRow FindByRef_key(int Ref_key) {
                return ((biblioRow)(this.Rows.Find(new object[] {Ref_key})));
            }
            
            /// <summary>
            /// Lets foreach run straight over Rows. Items come back typed as object, so each one
            /// must be cast to biblioRow.
            /// </summary>
            global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
        }
        
        /// <summary>
        /// Event arguments type for the biblio row events. Its constructor takes the affected row
        /// and the DataRowAction that was taken on it.
        /// </summary>
        public class biblioRowChangeEvent : global::System.EventArgs {
            public biblioRowChangeEvent(biblioRow row, global::System.Data.DataRowAction action) {
            }
        }
        
        public partial class datesDataTable : global::System.Data.DataTable {
            /// <summary>
            /// Each part of a date is stored in its own column. Date_Key is the only column set to
            /// refuse DBNull, so every other part may be empty.
            /// </summary>
            private global::System.Data.DataColumn columnDate_Key;
            private global::System.Data.DataColumn columnBC_String;
            private global::System.Data.DataColumn columnCentury;
            private global::System.Data.DataColumn columnDay_of_Month;
            private global::System.Data.DataColumn columnDay_of_Week;
            private global::System.Data.DataColumn columnDay_Of_Year;
            private global::System.Data.DataColumn columnHour;
            private global::System.Data.DataColumn columnIs_AD;
            private global::System.Data.DataColumn columnIs_Approx;
            private global::System.Data.DataColumn columnIs_BC;
            private global::System.Data.DataColumn columnIs_Gregorian;
            private global::System.Data.DataColumn columnMinute;
            private global::System.Data.DataColumn columnMonth;
            private global::System.Data.DataColumn columnQuarter;
            private global::System.Data.DataColumn columnSecond;
            private global::System.Data.DataColumn columnWeek_Of_Year;
            private global::System.Data.DataColumn columnYear;
            
            /// <summary>
            /// Columns are added in a fixed order, so their ordinals are Date_Key 0, BC_String 1,
            /// Century 2, Day_of_Month 3, Day_of_Week 4, Day_Of_Year 5, Hour 6, Is_AD 7, Is_Approx
            /// 8, Is_BC 9, Is_Gregorian 10, Minute 11, Month 12, Quarter 13, Second 14,
            /// Week_Of_Year 15 and Year 16. Code that reads rows by ordinal depends on this order.
            /// </summary>
            public datesDataTable() {
                this.TableName = "dates";
                // A null expression means the column stores values rather than computing them.
                // MappingType.Element makes WriteXml write the column as a child element of each
                // row.
                this.columnDate_Key = new global::System.Data.DataColumn("Date_Key", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDate_Key);
                this.columnBC_String = new global::System.Data.DataColumn("BC_String", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBC_String);
                this.columnCentury = new global::System.Data.DataColumn("Century", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCentury);
                this.columnDay_of_Month = new global::System.Data.DataColumn("Day_of_Month", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay_of_Month);
                this.columnDay_of_Week = new global::System.Data.DataColumn("Day_of_Week", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay_of_Week);
                this.columnDay_Of_Year = new global::System.Data.DataColumn("Day_Of_Year", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDay_Of_Year);
                this.columnHour = new global::System.Data.DataColumn("Hour", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHour);
                this.columnIs_AD = new global::System.Data.DataColumn("Is_AD", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIs_AD);
                this.columnIs_Approx = new global::System.Data.DataColumn("Is_Approx", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIs_Approx);
                this.columnIs_BC = new global::System.Data.DataColumn("Is_BC", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIs_BC);
                this.columnIs_Gregorian = new global::System.Data.DataColumn("Is_Gregorian", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIs_Gregorian);
                this.columnMinute = new global::System.Data.DataColumn("Minute", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMinute);
                this.columnMonth = new global::System.Data.DataColumn("Month", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMonth);
                this.columnQuarter = new global::System.Data.DataColumn("Quarter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnQuarter);
                this.columnSecond = new global::System.Data.DataColumn("Second", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSecond);
                this.columnWeek_Of_Year = new global::System.Data.DataColumn("Week_Of_Year", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWeek_Of_Year);
                this.columnYear = new global::System.Data.DataColumn("Year", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnYear);
                // The final true argument makes this constraint the table's primary key. That is
                // what Rows.Find in FindByDate_Key needs, and it makes adding a second row with an
                // existing Date_Key throw ConstraintException.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("datesPK", new global::System.Data.DataColumn[] {this.columnDate_Key}, true));
                // Keys handed out in memory count down from -1, as biblio's do; the database assigns the real one.
                this.columnDate_Key.AutoIncrement = true;
                // With seed -1 and step -1, three rows created on an empty table get -1, -2 and -3
                // in that order. All such keys are negative, so they cannot match a loaded key
                // that is zero or positive.
                this.columnDate_Key.AutoIncrementSeed = -1;
                this.columnDate_Key.AutoIncrementStep = -1;
                // A key column that refuses DBNull ensures every row has a value that Rows.Find
                // can match.
                this.columnDate_Key.AllowDBNull = false;
                // Once the row belongs to the table, assigning Date_Key through the row throws
                // ReadOnlyException. Filling the table by Load or Merge, and the auto-increment
                // itself, still write the column.
                this.columnDate_Key.ReadOnly = true;
            }
            
            /// <summary>
            /// Handles for the columns that datesRow's typed properties and null helpers use. Other
            /// columns are reached through Columns by name.
            /// </summary>
            public global::System.Data.DataColumn Date_KeyColumn { get { return this.columnDate_Key; } }
            public global::System.Data.DataColumn BC_StringColumn { get { return this.columnBC_String; } }
            public global::System.Data.DataColumn CenturyColumn { get { return this.columnCentury; } }
            public global::System.Data.DataColumn Day_of_MonthColumn { get { return this.columnDay_of_Month; } }
            public global::System.Data.DataColumn Day_of_WeekColumn { get { return this.columnDay_of_Week; } }
            public global::System.Data.DataColumn Is_ADColumn { get { return this.columnIs_AD; } }
            public global::System.Data.DataColumn Is_ApproxColumn { get { return this.columnIs_Approx; } }
            public global::System.Data.DataColumn Is_BCColumn { get { return this.columnIs_BC; } }
            public global::System.Data.DataColumn Is_GregorianColumn { get { return this.columnIs_Gregorian; } }
            public global::System.Data.DataColumn MonthColumn { get { return this.columnMonth; } }
            public global::System.Data.DataColumn YearColumn { get { return this.columnYear; } }
            
            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder, which makes the cast safe. The row
            /// already holds the next countdown Date_Key but stays detached: it is not in Rows, and
            /// Find cannot see it, until Rows.Add is called.
            /// </summary>
            public datesRow NewdatesRow() {
                return ((datesRow)(this.NewRow()));
            }
            
            /// <summary>
            /// Example: on an empty table, after NewdatesRow followed by Rows.Add,
            /// FindByDate_Key(-1) returns that row. A key with no row returns null.
            /// </summary>
            public datesRow FindByDate_Key(int Date_Key) {
                return ((datesRow)(this.Rows.Find(new object[] {Date_Key})));
            }
            
            /// <summary>
            /// DataTable calls this for every row it makes, both for NewRow and while loading. That
            /// is why every row here is a datesRow and the casts in the table and row members hold.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new datesRow(builder);
            }
            
            /// <summary>
            /// Tells DataTable which row class this table uses. It must name the same class that
            /// NewRowFromBuilder creates.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(datesRow);
            }
        }
        
        public partial class datesRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owner table, kept already cast so that each property reaches its column handle
            /// without casting Table again.
            /// </summary>
            private datesDataTable tabledates;
            
            /// <summary>
            /// Only the table's NewRowFromBuilder creates these rows, because the DataRowBuilder
            /// comes from DataTable itself.
            /// </summary>
            internal datesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledates = ((datesDataTable)(this.Table));
            }
            
            /// <summary>
            /// The getter has no try/catch because the column refuses DBNull. The setter throws
            /// ReadOnlyException once the row is in the table.
            /// </summary>
            public int Date_Key {
                get {
                    return ((int)(this[this.tabledates.Date_KeyColumn]));
                }
                set {
                    this[this.tabledates.Date_KeyColumn] = value;
                }
            }
            
            /// <summary>
            /// When the column holds DBNull, the string cast throws InvalidCastException, and the
            /// getter rethrows it as StrongTypingException with the original as the inner
            /// exception. Test row.IsNull(BC_StringColumn) before reading.
            /// </summary>
            public string BC_String {
                get {
                    try {
                        return ((string)(this[this.tabledates.BC_StringColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.BC_StringColumn] = value;
                }
            }
            
            /// <summary>
            /// Same pattern as BC_String: call IsCenturyNull first, because casting DBNull to int
            /// throws and ends up as StrongTypingException.
            /// </summary>
            public int Century {
                get {
                    try {
                        return ((int)(this[this.tabledates.CenturyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.CenturyColumn] = value;
                }
            }
            
            /// <summary>
            /// Call IsDay_of_MonthNull before reading, or a DBNull value surfaces as
            /// StrongTypingException.
            /// </summary>
            public int Day_of_Month {
                get {
                    try {
                        return ((int)(this[this.tabledates.Day_of_MonthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.Day_of_MonthColumn] = value;
                }
            }
            
            /// <summary>
            /// Call IsDay_of_WeekNull before reading, or a DBNull value surfaces as
            /// StrongTypingException.
            /// </summary>
            public int Day_of_Week {
                get {
                    try {
                        return ((int)(this[this.tabledates.Day_of_WeekColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.Day_of_WeekColumn] = value;
                }
            }
            
            /// <summary>
            /// Each flag is its own column: setting one leaves the others unchanged, and each may
            /// independently be true, false or DBNull.
            /// </summary>
            public bool Is_AD {
                get {
                    try {
                        return ((bool)(this[this.tabledates.Is_ADColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.Is_ADColumn] = value;
                }
            }
            
            /// <summary>
            /// Reading a DBNull flag throws StrongTypingException; test row.IsNull(Is_ApproxColumn)
            /// first.
            /// </summary>
            public bool Is_Approx {
                get {
                    try {
                        return ((bool)(this[this.tabledates.Is_ApproxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.Is_ApproxColumn] = value;
                }
            }
            
            /// <summary>
            /// Setting Is_BC does not change Is_AD or BC_String; callers that want them to agree
            /// must set each one.
            /// </summary>
            public bool Is_BC {
                get {
                    try {
                        return ((bool)(this[this.tabledates.Is_BCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.Is_BCColumn] = value;
                }
            }
            
            /// <summary>
            /// Reading a DBNull flag throws StrongTypingException; test
            /// row.IsNull(Is_GregorianColumn) first.
            /// </summary>
            public bool Is_Gregorian {
                get {
                    try {
                        return ((bool)(this[this.tabledates.Is_GregorianColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.Is_GregorianColumn] = value;
                }
            }
            
            /// <summary>
            /// Call IsMonthNull before reading, or a DBNull value surfaces as
            /// StrongTypingException.
            /// </summary>
            public int Month {
                get {
                    try {
                        return ((int)(this[this.tabledates.MonthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.MonthColumn] = value;
                }
            }
            
            /// <summary>
            /// Call IsYearNull before reading, or a DBNull value surfaces as StrongTypingException.
            /// </summary>
            public int Year {
                get {
                    try {
                        return ((int)(this[this.tabledates.YearColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledates.YearColumn] = value;
                }
            }
            
            /// <summary>
            /// Writes Convert.DBNull, which is DBNull.Value, so IsNull reports the column as empty
            /// and the BC_String getter throws afterwards.
            /// </summary>
            public void SetBC_StringNull() {
                this[this.tabledates.BC_StringColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Checks for DBNull without going through the Century getter, which would throw.
            /// </summary>
            public bool IsCenturyNull() {
                return this.IsNull(this.tabledates.CenturyColumn);
            }
            
            /// <summary>
            /// After this, IsCenturyNull returns true until a value is assigned again.
            /// </summary>
            public void SetCenturyNull() {
                this[this.tabledates.CenturyColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Checks for DBNull without the exception that the Day_of_Month getter would throw.
            /// </summary>
            public bool IsDay_of_MonthNull() {
                return this.IsNull(this.tabledates.Day_of_MonthColumn);
            }
            
            /// <summary>
            /// After this, IsDay_of_MonthNull returns true until a value is assigned again.
            /// </summary>
            public void SetDay_of_MonthNull() {
                this[this.tabledates.Day_of_MonthColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Checks for DBNull without the exception that the Day_of_Week getter would throw.
            /// </summary>
            public bool IsDay_of_WeekNull() {
                return this.IsNull(this.tabledates.Day_of_WeekColumn);
            }
            
            /// <summary>
            /// After this, IsDay_of_WeekNull returns true until a value is assigned again.
            /// </summary>
            public void SetDay_of_WeekNull() {
                this[this.tabledates.Day_of_WeekColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Checks for DBNull without the exception that the Month getter would throw.
            /// </summary>
            public bool IsMonthNull() {
                return this.IsNull(this.tabledates.MonthColumn);
            }
            
            /// <summary>
            /// After this, IsMonthNull returns true until a value is assigned again.
            /// </summary>
            public void SetMonthNull() {
                this[this.tabledates.MonthColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Checks for DBNull without the exception that the Year getter would throw.
            /// </summary>
            public bool IsYearNull() {
                return this.IsNull(this.tabledates.YearColumn);
            }
            
            /// <summary>
            /// After this, IsYearNull returns true until a value is assigned again.
            /// </summary>
            public void SetYearNull() {
                this[this.tabledates.YearColumn] = global::System.Convert.DBNull;
            }
        }
        
        public partial class authorsDataTable : global::System.Data.DataTable {
            /// <summary>
            /// author_id is the key, counted down in memory. author holds the name and must be
            /// unique.
            /// </summary>
            private global::System.Data.DataColumn columnauthor_id;
            private global::System.Data.DataColumn columnauthor;
            
            /// <summary>
            /// The table has the same key setup as dates: a primary key that is read-only, non-null
            /// and counts down from -1.
            /// </summary>
            public authorsDataTable() {
                this.TableName = "authors";
                this.columnauthor_id = new global::System.Data.DataColumn("author_id", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnauthor_id);
                // The uniqueness set on this column compares names using the table's CaseSensitive
                // setting, which is false by default. Under that default, names that differ only
                // in letter case count as duplicates.
                this.columnauthor = new global::System.Data.DataColumn("author", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnauthor);
                // The true argument makes author_id the primary key that FindByauthor_id searches.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("authorsPK", new global::System.Data.DataColumn[] {this.columnauthor_id}, true));
                // With seed -1 and step -1, the first three new authors get -1, -2 and -3.
                this.columnauthor_id.AutoIncrement = true;
                this.columnauthor_id.AutoIncrementSeed = -1;
                this.columnauthor_id.AutoIncrementStep = -1;
                this.columnauthor_id.AllowDBNull = false;
                // Once the row is in the table, the id cannot be assigned through the row; only
                // the countdown, Load or Merge fill it.
                this.columnauthor_id.ReadOnly = true;
                // A second author of the same name is refused with a ConstraintException.
                this.columnauthor.Unique = true;
            }
            
            public global::System.Data.DataColumn author_idColumn { get { return this.columnauthor_id; } }
            public global::System.Data.DataColumn authorColumn { get { return this.columnauthor; } }
            
            /// <summary>
            /// Returns a detached row that already holds the next negative author_id. The cast
            /// holds because NewRowFromBuilder makes authorsRow.
            /// </summary>
            public authorsRow NewauthorsRow() {
                return ((authorsRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The id comes from NewauthorsRow, so it can be read from the returned row straight
            /// away. Example: on an empty table, AddauthorsRow("x") returns a row with author_id
            /// -1, and a second, different name gets -2. A name already present makes Rows.Add
            /// throw, and the row is not added.
            /// </summary>
            public authorsRow AddauthorsRow(string author) {
                authorsRow row = this.NewauthorsRow();
                row.author = author;
                this.Rows.Add(row);
                return row;
            }
            
            /// <summary>
            /// Searches the primary-key index and returns null when no author has that id. Example:
            /// FindByauthor_id(-1) finds the first author added in memory.
            /// </summary>
            public authorsRow FindByauthor_id(int author_id) {
                return ((authorsRow)(this.Rows.Find(new object[] {author_id})));
            }
            
            /// <summary>
            /// Makes every row in this table an authorsRow, which the casts in NewauthorsRow and
            /// FindByauthor_id depend on.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new authorsRow(builder);
            }
            
            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(authorsRow);
            }
        }
        
        public partial class authorsRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owner table, kept already cast for reaching column handles.
            /// </summary>
            private authorsDataTable tableauthors;
            
            /// <summary>
            /// Created only through the table's NewRowFromBuilder.
            /// </summary>
            internal authorsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableauthors = ((authorsDataTable)(this.Table));
            }
            
            /// <summary>
            /// No DBNull handling is needed because the key column refuses DBNull. The setter
            /// throws ReadOnlyException once the row is in the table.
            /// </summary>
            public int author_id {
                get {
                    return ((int)(this[this.tableauthors.author_idColumn]));
                }
                set {
                    this[this.tableauthors.author_idColumn] = value;
                }
            }
            
            /// <summary>
            /// A DBNull name fails the string cast and is rethrown as StrongTypingException.
            /// Setting a name that another row already has throws ConstraintException.
            /// </summary>
            public string author {
                get {
                    try {
                        return ((string)(this[this.tableauthors.authorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableauthors.authorColumn] = value;
                }
            }
        }
        
        public partial class citation_columnsDataTable : global::System.Data.DataTable {
            /// <summary>
            /// The string Citation_Column_Name is itself the key; Citation_DataType_Key is an
            /// ordinary int column.
            /// </summary>
            private global::System.Data.DataColumn columnCitation_Column_Name;
            private global::System.Data.DataColumn columnCitation_DataType_Key;
            
            /// <summary>
            /// There is no auto-increment here: the caller must supply each Citation_Column_Name,
            /// and it must be unique and non-null.
            /// </summary>
            public citation_columnsDataTable() {
                this.TableName = "citation_columns";
                this.columnCitation_Column_Name = new global::System.Data.DataColumn("Citation_Column_Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCitation_Column_Name);
                this.columnCitation_DataType_Key = new global::System.Data.DataColumn("Citation_DataType_Key", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCitation_DataType_Key);
                // Marking the constraint as the primary key also stops the column from accepting
                // DBNull, and it gives Rows.Find its index.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("citation_columnsPK", new global::System.Data.DataColumn[] {this.columnCitation_Column_Name}, true));
            }
            
            /// <summary>
            /// The only column handle exposed here; the name column is reached through
            /// Columns["Citation_Column_Name"].
            /// </summary>
            public global::System.Data.DataColumn Citation_DataType_KeyColumn { get { return this.columnCitation_DataType_Key; } }
            
            /// <summary>
            /// String keys are compared using the table's CaseSensitive setting, which is false by
            /// default. Under that default, FindByCitation_Column_Name("title") finds a row stored
            /// as "Title", and the two names could not both be stored. Returns null when nothing
            /// matches.
            /// </summary>
            public citation_columnsRow FindByCitation_Column_Name(string Citation_Column_Name) {
                return ((citation_columnsRow)(this.Rows.Find(new object[] {Citation_Column_Name})));
            }
            
            /// <summary>
            /// Makes every row a citation_columnsRow, which the cast in FindByCitation_Column_Name
            /// depends on.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new citation_columnsRow(builder);
            }
            
            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(citation_columnsRow);
            }
        }
        
        public partial class citation_columnsRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owner table, kept already cast for reaching column handles.
            /// </summary>
            private citation_columnsDataTable tablecitation_columns;
            
            /// <summary>
            /// Created only through the table's NewRowFromBuilder.
            /// </summary>
            internal citation_columnsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablecitation_columns = ((citation_columnsDataTable)(this.Table));
            }
            
            /// <summary>
            /// A row without a data type key holds DBNull, and reading it then throws
            /// StrongTypingException. Test row.IsNull(Citation_DataType_KeyColumn) first.
            /// </summary>
            public int Citation_DataType_Key {
                get {
                    try {
                        return ((int)(this[this.tablecitation_columns.Citation_DataType_KeyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablecitation_columns.Citation_DataType_KeyColumn] = value;
                }
            }
        }
        
        public partial class factsDataTable : global::System.Data.DataTable {
            /// <summary>
            /// Five plain columns with no primary key or constraints, so rows may repeat and
            /// Rows.Find cannot be used on this table.
            /// </summary>
            private global::System.Data.DataColumn columnId;
            private global::System.Data.DataColumn columnLabel;
            private global::System.Data.DataColumn columnDescription;
            private global::System.Data.DataColumn columnCollectionName;
            private global::System.Data.DataColumn columnFactDate;
            
            /// <summary>
            /// Id has no auto-increment and no default, so a new row holds DBNull in Id until the
            /// caller sets it. FactDate is stored as an int, not a DateTime.
            /// </summary>
            public factsDataTable() {
                this.TableName = "facts";
                this.columnId = new global::System.Data.DataColumn("Id", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnLabel = new global::System.Data.DataColumn("Label", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabel);
                this.columnDescription = new global::System.Data.DataColumn("Description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnCollectionName = new global::System.Data.DataColumn("CollectionName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCollectionName);
                this.columnFactDate = new global::System.Data.DataColumn("FactDate", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFactDate);
            }
            
            
            /// <summary>
            /// Makes every row in this table a factsRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new factsRow(builder);
            }
            
            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(factsRow);
            }
        }
        
        public partial class factsRow : global::System.Data.DataRow {
            
            /// <summary>
            /// factsRow has no typed properties, so values are read and written through the DataRow
            /// indexers, for example row["Label"] or row[table.Columns["FactDate"]].
            /// </summary>
            internal factsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
            }
        }
    }
}
