/*
 * Holds bibliographic records in memory as one table of a typed ADO.NET DataSet. InitClass builds
 * 44 columns, keyed by an auto-incrementing negative Ref_key. The table creates every row as a
 * biblioRow through its NewRowFromBuilder override, and biblioRow exposes each column as a typed
 * property over the base DataRow indexer. Reading a cell that holds DBNull throws
 * StrongTypingException, so callers test with an IsXNull method or DataRow.IsNull first, and clear
 * cells with SetXNull. Row edits and deletions raise the base DataTable events and then typed
 * events carrying the biblioRow, and each row reaches datesRow parents through four named
 * relations.
 */
namespace AlroNor {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class AlroNorSetTM : global::System.Data.DataSet {
        public partial class biblioDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Builds the schema, and the order of the Add calls fixes each column's ordinal:
            /// Ref_key is 0, Title 6, Page_start 13 and Editor 43. Reordering these lines changes
            /// ItemArray positions and any index-based access. Each column has no expression and
            /// uses MappingType.Element, so it holds a stored value and is written as an XML
            /// element when the set is serialized.
            /// </summary>
            private void InitClass() {
                // Ref_key is created like the other columns, and its key rules are applied at the
                // end, once every column exists.
                this.columnRef_key = new global::System.Data.DataColumn("Ref_key", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRef_key);
                // Ref_type, a string, and Ref_type_ID, an int, are separate columns with no
                // expression linking them, so the table keeps them in step only if callers do.
                this.columnRef_type = new global::System.Data.DataColumn("Ref_type", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRef_type);
                this.columnRef_type_ID = new global::System.Data.DataColumn("Ref_type_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRef_type_ID);
                // Date_input and Date_modified are the only DateTime columns. First_published,
                // Date_pub and Date_written further down are strings, so they keep free text and
                // sort as text, not as dates.
                this.columnDate_input = new global::System.Data.DataColumn("Date_input", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDate_input);
                this.columnDate_modified = new global::System.Data.DataColumn("Date_modified", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDate_modified);
                this.columnAuthors = new global::System.Data.DataColumn("Authors", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuthors);
                this.columnTitle = new global::System.Data.DataColumn("Title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle);
                this.columnSubject = new global::System.Data.DataColumn("Subject", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubject);
                this.columnPeriodical_title = new global::System.Data.DataColumn("Periodical_title", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriodical_title);
                this.columnPlace_pub = new global::System.Data.DataColumn("Place_pub", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPlace_pub);
                this.columnPublisher = new global::System.Data.DataColumn("Publisher", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPublisher);
                // Volume and Issue are strings, so values that are not pure numbers are kept
                // exactly as entered; the page columns below are int.
                this.columnVolume = new global::System.Data.DataColumn("Volume", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolume);
                this.columnIssue = new global::System.Data.DataColumn("Issue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIssue);
                // Page_start and Page_end are int, so an unknown page has to be stored as DBNull
                // through SetPage_startNull or SetPage_endNull; the int properties cannot take
                // null.
                this.columnPage_start = new global::System.Data.DataColumn("Page_start", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPage_start);
                this.columnPage_end = new global::System.Data.DataColumn("Page_end", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPage_end);
                this.columnEdition = new global::System.Data.DataColumn("Edition", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEdition);
                this.columnType_work = new global::System.Data.DataColumn("Type_work", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnType_work);
                this.columnIsbn = new global::System.Data.DataColumn("Isbn", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsbn);
                this.columnLabel = new global::System.Data.DataColumn("Label", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabel);
                this.columnAvailability = new global::System.Data.DataColumn("Availability", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAvailability);
                this.columnLocation = new global::System.Data.DataColumn("Location", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocation);
                this.columnAddress = new global::System.Data.DataColumn("Address", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAddress);
                this.columnLanguages = new global::System.Data.DataColumn("Languages", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLanguages);
                this.columnCountry = new global::System.Data.DataColumn("Country", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCountry);
                this.columnUrl = new global::System.Data.DataColumn("Url", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUrl);
                this.columnModified_by = new global::System.Data.DataColumn("Modified_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModified_by);
                this.columnCall_number = new global::System.Data.DataColumn("Call_number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCall_number);
                this.columnDescription = new global::System.Data.DataColumn("Description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnCategories = new global::System.Data.DataColumn("Categories", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategories);
                this.columnTitle_short = new global::System.Data.DataColumn("Title_short", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTitle_short);
                this.columnWork_reviewed = new global::System.Data.DataColumn("Work_reviewed", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWork_reviewed);
                this.columnExtent_work = new global::System.Data.DataColumn("Extent_work", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExtent_work);
                this.columnSections = new global::System.Data.DataColumn("Sections", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSections);
                this.columnAccession_number = new global::System.Data.DataColumn("Accession_number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccession_number);
                this.columnReference = new global::System.Data.DataColumn("Reference", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReference);
                this.columnNotes = new global::System.Data.DataColumn("Notes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNotes);
                this.columnFirst_published = new global::System.Data.DataColumn("First_published", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFirst_published);
                this.columnDate_pub = new global::System.Data.DataColumn("Date_pub", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDate_pub);
                this.columnReprint = new global::System.Data.DataColumn("Reprint", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReprint);
                this.columnDate_written = new global::System.Data.DataColumn("Date_written", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDate_written);
                this.columnOther_UID = new global::System.Data.DataColumn("Other_UID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOther_UID);
                this.columnOwner = new global::System.Data.DataColumn("Owner", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOwner);
                this.columnTranslator = new global::System.Data.DataColumn("Translator", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTranslator);
                this.columnEditor = new global::System.Data.DataColumn("Editor", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEditor);
                // Passing true as isPrimaryKey makes Ref_key the table's primary key. Rows.Find
                // with an int looks rows up by it, and adding a row whose key already exists
                // throws ConstraintException.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("CitationPK", new global::System.Data.DataColumn[] {
                                this.columnRef_key}, true));
                // With seed -1 and step -1, successive rows created here get -1, -2, -3 and so on.
                // These negative keys never collide with positive keys loaded into the table.
                this.columnRef_key.AutoIncrement = true;
                this.columnRef_key.AutoIncrementSeed = -1;
                this.columnRef_key.AutoIncrementStep = -1;
                // AllowDBNull false is met because auto-increment fills the key. ReadOnly makes an
                // assignment to Ref_key on a row already in the table throw ReadOnlyException.
                this.columnRef_key.AllowDBNull = false;
                this.columnRef_key.ReadOnly = true;
                // Unique restates the rule the CitationPK constraint already enforces on this
                // column.
                this.columnRef_key.Unique = true;
            }
            
            /// <summary>
            /// Returns a detached row with the table's schema; it joins the table only when passed
            /// to Rows.Add. The cast holds because NewRow gets its rows from the NewRowFromBuilder
            /// override below.
            /// </summary>
            public biblioRow NewbiblioRow() {
                return ((biblioRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base table calls this factory each time it creates a row, which makes every row
            /// of this table a biblioRow. The casts in the event overrides and in NewbiblioRow rely
            /// on that.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new biblioRow(builder);
            }
            
            /// <summary>
            /// Tells the base DataTable which row class the table holds, and it has to name the
            /// same class that NewRowFromBuilder creates.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(biblioRow);
            }
            
            /// <summary>
            /// The base call comes first, so handlers of the generic RowChanged event run before
            /// the typed ones. The typed event passes on e.Action unchanged, for example Add,
            /// Change or Commit.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                // Raising the typed event only when a handler is attached avoids calling a null
                // delegate, which would throw NullReferenceException, and skips building event
                // args nobody reads.
                if ((this.biblioRowChanged != null)) {
                    this.biblioRowChanged(this, new biblioRowChangeEvent(((biblioRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires before a change is applied. An exception thrown by a handler, typed or
            /// generic, propagates out of the edit that triggered it.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.biblioRowChanging != null)) {
                    this.biblioRowChanging(this, new biblioRowChangeEvent(((biblioRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires after a row has been marked deleted. The row still reaches handlers as a
            /// biblioRow, but its current values can no longer be read.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.biblioRowDeleted != null)) {
                    this.biblioRowDeleted(this, new biblioRowChangeEvent(((biblioRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires before the deletion takes effect, with the base handlers first and then the
            /// typed ones, the same order as the change events.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.biblioRowDeleting != null)) {
                    this.biblioRowDeleting(this, new biblioRowChangeEvent(((biblioRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Rows.Remove deletes the row and accepts that change at once, so the row leaves the
            /// table entirely. Unlike Delete, it leaves no Deleted row behind for a later update to
            /// send to a data source.
            /// </summary>
            public void RemovebiblioRow(biblioRow row) {
                this.Rows.Remove(row);
            }
        }
        
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public partial class biblioRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Typed reference to the owning table, set once in the constructor. Every accessor
            /// below uses it to reach its DataColumn object without casting Table again.
            /// </summary>
            private biblioDataTable tablebiblio;
            
            /// <summary>
            /// Internal, so rows are built only by the table's NewRowFromBuilder; outside code gets
            /// new rows from NewbiblioRow.
            /// </summary>
            internal biblioRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The cast holds because only biblioDataTable passes a builder here.
                this.tablebiblio = ((biblioDataTable)(this.Table));
            }
            
            /// <summary>
            /// Ref_key, ordinal 0, has no try/catch. The column disallows DBNull and is always
            /// auto-filled, so the int cast always finds a value.
            /// </summary>
            public int Ref_key {
                get {
                    return ((int)(this[this.tablebiblio.Ref_keyColumn]));
                }
                // Because the column is read-only, this setter fails once the row belongs to the
                // table; new keys come from auto-increment instead.
                set {
                    this[this.tablebiblio.Ref_keyColumn] = value;
                }
            }
            
            /// <summary>
            /// Ref_type, ordinal 1, string. Casting DBNull to string throws InvalidCastException,
            /// which is caught and rethrown as StrongTypingException with the original as its inner
            /// exception.
            /// </summary>
            public string Ref_type {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Ref_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // Every nullable getter uses this message. Since each column's type is
                        // fixed, a DBNull cell is the case this catch handles.
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                // Writes go through the base indexer, which checks the value against the column
                // type and constraints. On a row in the table, it raises the RowChanging and
                // RowChanged overrides with action Change.
                set {
                    this[this.tablebiblio.Ref_typeColumn] = value;
                }
            }
            
            /// <summary>
            /// Ref_type_ID, ordinal 2, int. The property cannot take null, so SetRef_type_IDNull is
            /// the way to clear it, and IsRef_type_IDNull guards reads.
            /// </summary>
            public int Ref_type_ID {
                get {
                    try {
                        return ((int)(this[this.tablebiblio.Ref_type_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Ref_type_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Date_input, ordinal 3, DateTime. A DBNull cell makes the unboxing cast fail and is
            /// reported as StrongTypingException; test IsDate_inputNull first.
            /// </summary>
            public System.DateTime Date_input {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablebiblio.Date_inputColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Date_inputColumn] = value;
                }
            }
            
            /// <summary>
            /// Date_modified, ordinal 4, DateTime. Nothing in the table updates it on edits; it
            /// changes only when a caller assigns it.
            /// </summary>
            public System.DateTime Date_modified {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablebiblio.Date_modifiedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Date_modifiedColumn] = value;
                }
            }
            
            /// <summary>
            /// Authors, ordinal 5, string. Guard reads with IsAuthorsNull, since a DBNull cell
            /// throws StrongTypingException.
            /// </summary>
            public string Authors {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.AuthorsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.AuthorsColumn] = value;
                }
            }
            
            /// <summary>
            /// Title, ordinal 6, string. Title_short at ordinal 29 is a separate column and is not
            /// derived from this one.
            /// </summary>
            public string Title {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.TitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.TitleColumn] = value;
                }
            }
            
            /// <summary>
            /// Subject, ordinal 7, string, with the same DBNull rule as the other nullable getters;
            /// IsSubjectNull tests it.
            /// </summary>
            public string Subject {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.SubjectColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.SubjectColumn] = value;
                }
            }
            
            /// <summary>
            /// Periodical_title, ordinal 8, string. Test with IsPeriodical_titleNull before
            /// reading.
            /// </summary>
            public string Periodical_title {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Periodical_titleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Periodical_titleColumn] = value;
                }
            }
            
            /// <summary>
            /// Place_pub, ordinal 9, string. Test with IsPlace_pubNull before reading.
            /// </summary>
            public string Place_pub {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Place_pubColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Place_pubColumn] = value;
                }
            }
            
            /// <summary>
            /// Publisher, ordinal 10, string. Test with IsPublisherNull before reading.
            /// </summary>
            public string Publisher {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.PublisherColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.PublisherColumn] = value;
                }
            }
            
            /// <summary>
            /// Volume, ordinal 11, string, so a value like a numbered part with letters is kept as
            /// entered. Test with IsVolumeNull first.
            /// </summary>
            public string Volume {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.VolumeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.VolumeColumn] = value;
                }
            }
            
            /// <summary>
            /// Issue, ordinal 12, string. Test with IsIssueNull first.
            /// </summary>
            public string Issue {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.IssueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.IssueColumn] = value;
                }
            }
            
            /// <summary>
            /// Page_start, ordinal 13, int. Reading a blank page throws StrongTypingException, so
            /// use IsPage_startNull rather than expecting 0.
            /// </summary>
            public int Page_start {
                get {
                    try {
                        return ((int)(this[this.tablebiblio.Page_startColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Page_startColumn] = value;
                }
            }
            
            /// <summary>
            /// Page_end, ordinal 14, int. The table does not compare it with Page_start, so a range
            /// such as 120 to 135 holds only if callers set both.
            /// </summary>
            public int Page_end {
                get {
                    try {
                        return ((int)(this[this.tablebiblio.Page_endColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Page_endColumn] = value;
                }
            }
            
            /// <summary>
            /// Edition, ordinal 15, string. Test with IsEditionNull first.
            /// </summary>
            public string Edition {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.EditionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.EditionColumn] = value;
                }
            }
            
            /// <summary>
            /// Type_work, ordinal 16, string. Test with IsType_workNull first.
            /// </summary>
            public string Type_work {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Type_workColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Type_workColumn] = value;
                }
            }
            
            /// <summary>
            /// Isbn, ordinal 17, string. The table applies no format or uniqueness rule, since only
            /// Ref_key is unique.
            /// </summary>
            public string Isbn {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.IsbnColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.IsbnColumn] = value;
                }
            }
            
            /// <summary>
            /// Label, ordinal 18, string. Test with IsLabelNull first.
            /// </summary>
            public string Label {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.LabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.LabelColumn] = value;
                }
            }
            
            /// <summary>
            /// Availability, ordinal 19, string. Test with IsAvailabilityNull first.
            /// </summary>
            public string Availability {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.AvailabilityColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.AvailabilityColumn] = value;
                }
            }
            
            /// <summary>
            /// Location, ordinal 20, string. Test with IsLocationNull first.
            /// </summary>
            public string Location {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.LocationColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.LocationColumn] = value;
                }
            }
            
            /// <summary>
            /// Address, ordinal 21, string. Guard reads with the base IsNull on AddressColumn.
            /// </summary>
            public string Address {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.AddressColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.AddressColumn] = value;
                }
            }
            
            /// <summary>
            /// Languages, ordinal 22, a single string. Any list inside it is plain text to the
            /// table.
            /// </summary>
            public string Languages {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.LanguagesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.LanguagesColumn] = value;
                }
            }
            
            /// <summary>
            /// Country, ordinal 23, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Country {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.CountryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.CountryColumn] = value;
                }
            }
            
            /// <summary>
            /// Url, ordinal 24, string, stored as text with no format check.
            /// </summary>
            public string Url {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.UrlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.UrlColumn] = value;
                }
            }
            
            /// <summary>
            /// Modified_by, ordinal 25, string. Like Date_modified, it is set only by callers.
            /// </summary>
            public string Modified_by {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Modified_byColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Modified_byColumn] = value;
                }
            }
            
            /// <summary>
            /// Call_number, ordinal 26, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Call_number {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Call_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Call_numberColumn] = value;
                }
            }
            
            /// <summary>
            /// Description, ordinal 27, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Description {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.DescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.DescriptionColumn] = value;
                }
            }
            
            /// <summary>
            /// Categories, ordinal 28, a single string column.
            /// </summary>
            public string Categories {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.CategoriesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.CategoriesColumn] = value;
                }
            }
            
            /// <summary>
            /// Title_short, ordinal 29, string, stored independently of Title.
            /// </summary>
            public string Title_short {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Title_shortColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Title_shortColumn] = value;
                }
            }
            
            /// <summary>
            /// Work_reviewed, ordinal 30, string. Reading a DBNull cell throws
            /// StrongTypingException.
            /// </summary>
            public string Work_reviewed {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Work_reviewedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Work_reviewedColumn] = value;
                }
            }
            
            /// <summary>
            /// Extent_work, ordinal 31, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Extent_work {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Extent_workColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Extent_workColumn] = value;
                }
            }
            
            /// <summary>
            /// Sections, ordinal 32, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Sections {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.SectionsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.SectionsColumn] = value;
                }
            }
            
            /// <summary>
            /// Accession_number, ordinal 33, string. It is not a key; duplicates are allowed.
            /// </summary>
            public string Accession_number {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Accession_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Accession_numberColumn] = value;
                }
            }
            
            /// <summary>
            /// Reference, ordinal 34, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Reference {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.ReferenceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.ReferenceColumn] = value;
                }
            }
            
            /// <summary>
            /// Notes, ordinal 35, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Notes {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.NotesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.NotesColumn] = value;
                }
            }
            
            /// <summary>
            /// First_published, ordinal 36, string, even though it holds date-like data; compare
            /// values as text.
            /// </summary>
            public string First_published {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.First_publishedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.First_publishedColumn] = value;
                }
            }
            
            /// <summary>
            /// Date_pub, ordinal 37, string, not DateTime, so no date parsing happens on
            /// assignment.
            /// </summary>
            public string Date_pub {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Date_pubColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Date_pubColumn] = value;
                }
            }
            
            /// <summary>
            /// Reprint, ordinal 38, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Reprint {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.ReprintColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.ReprintColumn] = value;
                }
            }
            
            /// <summary>
            /// Date_written, ordinal 39, string, like the other publication dates.
            /// </summary>
            public string Date_written {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Date_writtenColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Date_writtenColumn] = value;
                }
            }
            
            /// <summary>
            /// Other_UID, ordinal 40, string. It is not constrained to be unique.
            /// </summary>
            public string Other_UID {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.Other_UIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.Other_UIDColumn] = value;
                }
            }
            
            /// <summary>
            /// Owner, ordinal 41, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Owner {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.OwnerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.OwnerColumn] = value;
                }
            }
            
            /// <summary>
            /// Translator, ordinal 42, string. Reading a DBNull cell throws StrongTypingException.
            /// </summary>
            public string Translator {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.TranslatorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.TranslatorColumn] = value;
                }
            }
            
            /// <summary>
            /// Editor, ordinal 43, the last column built in InitClass. Reading a DBNull cell throws
            /// StrongTypingException.
            /// </summary>
            public string Editor {
                get {
                    try {
                        return ((string)(this[this.tablebiblio.EditorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablebiblio.EditorColumn] = value;
                }
            }
            
            /// <summary>
            /// Each access looks the relation up by name in the table's ParentRelations.
            /// GetParentRow returns null when this row's key values match no parent. The setter
            /// writes the given parent's key into this row's child columns of that relation.
            /// </summary>
            public datesRow datesRowByConstraint_FirstPublished {
                get {
                    return ((datesRow)(this.GetParentRow(this.Table.ParentRelations["Constraint_FirstPublished"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Constraint_FirstPublished"]);
                }
            }
            
            /// <summary>
            /// Follows the relation named datesbiblio. Because each of these properties uses its
            /// own relation, they can return different datesRow objects for the same biblioRow.
            /// </summary>
            public datesRow datesRowBydatesbiblio {
                get {
                    return ((datesRow)(this.GetParentRow(this.Table.ParentRelations["datesbiblio"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["datesbiblio"]);
                }
            }
            
            /// <summary>
            /// Same lookup as above, through the relation named datesbiblio1.
            /// </summary>
            public datesRow datesRowBydatesbiblio1 {
                get {
                    return ((datesRow)(this.GetParentRow(this.Table.ParentRelations["datesbiblio1"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["datesbiblio1"]);
                }
            }
            
            /// <summary>
            /// Same lookup as above, through the relation named datesbiblio2.
            /// </summary>
            public datesRow datesRowBydatesbiblio2 {
                get {
                    return ((datesRow)(this.GetParentRow(this.Table.ParentRelations["datesbiblio2"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["datesbiblio2"]);
                }
            }
            
            /// <summary>
            /// Tests the row's current Ref_type value for DBNull; call it before the Ref_type
            /// getter to avoid StrongTypingException.
            /// </summary>
            public bool IsRef_typeNull() {
                return this.IsNull(this.tablebiblio.Ref_typeColumn);
            }
            
            /// <summary>
            /// Convert.DBNull is DBNull.Value. Assigning it goes through the same indexer as the
            /// setters, so change events fire as for any edit.
            /// </summary>
            public void SetRef_typeNull() {
                this[this.tablebiblio.Ref_typeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Ref_type_ID for DBNull before the int getter would throw.
            /// </summary>
            public bool IsRef_type_IDNull() {
                return this.IsNull(this.tablebiblio.Ref_type_IDColumn);
            }
            
            /// <summary>
            /// The only way to blank this int column, because the property's setter takes a
            /// non-nullable int.
            /// </summary>
            public void SetRef_type_IDNull() {
                this[this.tablebiblio.Ref_type_IDColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Date_input for DBNull before the DateTime getter would throw.
            /// </summary>
            public bool IsDate_inputNull() {
                return this.IsNull(this.tablebiblio.Date_inputColumn);
            }
            
            /// <summary>
            /// Clears Date_input, since the DateTime property cannot be set to null.
            /// </summary>
            public void SetDate_inputNull() {
                this[this.tablebiblio.Date_inputColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Date_modified for DBNull before the DateTime getter would throw.
            /// </summary>
            public bool IsDate_modifiedNull() {
                return this.IsNull(this.tablebiblio.Date_modifiedColumn);
            }
            
            /// <summary>
            /// Clears Date_modified; nothing resets it automatically afterwards.
            /// </summary>
            public void SetDate_modifiedNull() {
                this[this.tablebiblio.Date_modifiedColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Authors for DBNull before reading it.
            /// </summary>
            public bool IsAuthorsNull() {
                return this.IsNull(this.tablebiblio.AuthorsColumn);
            }
            
            /// <summary>
            /// Stores DBNull, which IsAuthorsNull then reports as true.
            /// </summary>
            public void SetAuthorsNull() {
                this[this.tablebiblio.AuthorsColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Title for DBNull before reading it.
            /// </summary>
            public bool IsTitleNull() {
                return this.IsNull(this.tablebiblio.TitleColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Title; Title_short is left unchanged.
            /// </summary>
            public void SetTitleNull() {
                this[this.tablebiblio.TitleColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Subject for DBNull before reading it.
            /// </summary>
            public bool IsSubjectNull() {
                return this.IsNull(this.tablebiblio.SubjectColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Subject.
            /// </summary>
            public void SetSubjectNull() {
                this[this.tablebiblio.SubjectColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Periodical_title for DBNull before reading it.
            /// </summary>
            public bool IsPeriodical_titleNull() {
                return this.IsNull(this.tablebiblio.Periodical_titleColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Periodical_title.
            /// </summary>
            public void SetPeriodical_titleNull() {
                this[this.tablebiblio.Periodical_titleColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Place_pub for DBNull before reading it.
            /// </summary>
            public bool IsPlace_pubNull() {
                return this.IsNull(this.tablebiblio.Place_pubColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Place_pub.
            /// </summary>
            public void SetPlace_pubNull() {
                this[this.tablebiblio.Place_pubColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Publisher for DBNull before reading it.
            /// </summary>
            public bool IsPublisherNull() {
                return this.IsNull(this.tablebiblio.PublisherColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Publisher.
            /// </summary>
            public void SetPublisherNull() {
                this[this.tablebiblio.PublisherColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Volume for DBNull before reading it.
            /// </summary>
            public bool IsVolumeNull() {
                return this.IsNull(this.tablebiblio.VolumeColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Volume.
            /// </summary>
            public void SetVolumeNull() {
                this[this.tablebiblio.VolumeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Issue for DBNull before reading it.
            /// </summary>
            public bool IsIssueNull() {
                return this.IsNull(this.tablebiblio.IssueColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Issue.
            /// </summary>
            public void SetIssueNull() {
                this[this.tablebiblio.IssueColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Page_start for DBNull; the int getter throws instead of returning 0.
            /// </summary>
            public bool IsPage_startNull() {
                return this.IsNull(this.tablebiblio.Page_startColumn);
            }
            
            /// <summary>
            /// Blanks Page_start, which the int property cannot do.
            /// </summary>
            public void SetPage_startNull() {
                this[this.tablebiblio.Page_startColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Page_end for DBNull; the int getter throws instead of returning 0.
            /// </summary>
            public bool IsPage_endNull() {
                return this.IsNull(this.tablebiblio.Page_endColumn);
            }
            
            /// <summary>
            /// Blanks Page_end, which the int property cannot do.
            /// </summary>
            public void SetPage_endNull() {
                this[this.tablebiblio.Page_endColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Edition for DBNull before reading it.
            /// </summary>
            public bool IsEditionNull() {
                return this.IsNull(this.tablebiblio.EditionColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Edition.
            /// </summary>
            public void SetEditionNull() {
                this[this.tablebiblio.EditionColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Type_work for DBNull before reading it.
            /// </summary>
            public bool IsType_workNull() {
                return this.IsNull(this.tablebiblio.Type_workColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Type_work.
            /// </summary>
            public void SetType_workNull() {
                this[this.tablebiblio.Type_workColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Isbn for DBNull before reading it.
            /// </summary>
            public bool IsIsbnNull() {
                return this.IsNull(this.tablebiblio.IsbnColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Isbn.
            /// </summary>
            public void SetIsbnNull() {
                this[this.tablebiblio.IsbnColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Label for DBNull before reading it.
            /// </summary>
            public bool IsLabelNull() {
                return this.IsNull(this.tablebiblio.LabelColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Label.
            /// </summary>
            public void SetLabelNull() {
                this[this.tablebiblio.LabelColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Availability for DBNull before reading it.
            /// </summary>
            public bool IsAvailabilityNull() {
                return this.IsNull(this.tablebiblio.AvailabilityColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Availability.
            /// </summary>
            public void SetAvailabilityNull() {
                this[this.tablebiblio.AvailabilityColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Tests Location for DBNull before the Location getter would throw
            /// StrongTypingException.
            /// </summary>
            public bool IsLocationNull() {
                return this.IsNull(this.tablebiblio.LocationColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Location through the indexer, raising the usual change events on a
            /// row in the table.
            /// </summary>
            public void SetLocationNull() {
                this[this.tablebiblio.LocationColumn] = global::System.Convert.DBNull;
            }
        }
    }
}

#pragma warning restore 1591
