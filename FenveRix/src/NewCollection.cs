/*
 * Edits the list of fields of a collection table in a bound grid and saves it to the database,
 * either by creating a new table or by altering an existing one. PopulateGrid loads the field rows
 * into dtCollection and binds them to gridCollection. The grid event handlers then check each cell
 * and row as the user edits, add a blank row when the user moves past the last one, and record
 * loaded fields that are deleted. Grid row numbers map to dtCollection rows through initRowsCount
 * and deletedRows, which the row lookups and the delete handlers must keep in step. On Save, a
 * collectionId of -1 leads to a CREATE TABLE built from the added rows, and any other id leads to
 * ChangeStructure, which applies added, modified and deleted fields through DataAccess.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Syncfusion.Windows.Forms.Grid;
using AlroNor;

namespace FenveRix
{
	public class NewCollection : Form
	{
		#region variables BEGIN
		// declaring the constants 
		private const string FIELD_NAME = "FieldName";
		/// <summary>
		/// Column names read from the field rows in dtCollection and from the data types table.
		/// </summary>
		private const string DATA_TYPE = "DataType";
		private const string DATA_TYPE_NAME = "DataTypeName";
		private const string SCALE = "Scale";
		private const string SIZE = "Size";
		private const string ALLOW_NULL = "AllowNull";
		private const string DEF_VALUE = "DefaultValue";

		private const string CAPTION =	"Caption";
		private const string DESC = "Desc";
		/// <summary>
		/// Id values of the int, varchar and date rows in the data types table; the DataType column
		/// stores these ids, so type checks compare its text with them.
		/// </summary>
		private const string INT_TYPE_ID = "1";
		private const string VAR_TYPE_ID = "2";
		private const string DAT_TYPE_ID = "3";
		private const string NAME = "Name";
		private const string ID = "Id";
		private const string ONE = "1";
		private const string ZERO = "0";

		/// <summary>
		/// Lengths shown in the Length column: fixed for int and date fields, and the default for a
		/// varchar field with no length entered.
		/// </summary>
		private const int INT_SIZE = 4;
		private const int VARCHAR_SIZE = 50;
		private const int DATETIME_SIZE = 8;
		
		/// <summary>
		/// Name of the database table; given by the caller for an existing collection and replaced
		/// by the name typed in the pop-up when a new one is saved.
		/// </summary>
		private string tableName = string.Empty;
		private Button btnClear;
		private Button btnCancel;
		private Panel pnlbuttons;
		private Panel pnlGrid;
		/// <summary>
		/// Set false while the row being left fails its checks, so RowEnter adds no further blank
		/// row until a valid row is left or a row is deleted.
		/// </summary>
		private bool canCreateNewRow = true;
		/// <summary>
		/// False while a cell's editing control has focus, which makes RowsDeleting cancel the
		/// delete.
		/// </summary>
		private bool canRowDelete = true;
		private GridDataBoundGrid gridCollection;
		private GridBoundColumn gbcFieldName;
		private GridBoundColumn gbcDataType;
		private GridBoundColumn gbcSize;
		private GridBoundColumn gbcCaption;
		private GridBoundColumn gbcDefalutValue;
		private DataTable dtCollection;
		/// <summary>
		/// Copy of the rows as loaded; RowsDeleting looks up names here to tell fields that exist
		/// in the database from rows added in this session.
		/// </summary>
		private DataTable tempDtCollection;
		private DataTable dynTblData;
		private Button btnSave;
		/// <summary>
		/// Grid index of the last row that came from the database; rows up to it are existing
		/// fields whose name and type are locked. Stays 0 for a new collection.
		/// </summary>
		private int initRowsCount;
		/// <summary>
		/// -1 for a new collection; otherwise the id passed to DataAccess, and after a new
		/// collection is saved, the id CreateCollection returned.
		/// </summary>
		private int collectionId;
		/// <summary>
		/// Length of the loaded row last entered, recorded by RowEnter so AcceptedChanges can
		/// refuse a smaller value.
		/// </summary>
		private int prevSize = 0;
		/// <summary>
		/// True while the pointer is over Cancel or Clear; CurrentCellValidating then blanks an
		/// invalid integer default instead of showing a message.
		/// </summary>
		private bool btnsGotFocus=false;
		/// <summary>
		/// Count of loaded rows deleted from the grid. Such rows stay in dtCollection.Rows with
		/// Deleted state, so grid row r is looked up at Rows[r + deletedRows - 1].
		/// </summary>
		private int deletedRows=0;
		/// <summary>
		/// Comma-terminated lists, such as "Age,Code,", of the names and ids of deleted loaded
		/// fields; ChangeStructure splits them on commas to drop the columns and their metadata.
		/// </summary>
		private string deletedFieldNames=string.Empty;
		private string deletedFieldIds=string.Empty;
		private DataTable dtDataTypes;
		/// <summary>
		/// Varchar length entered per grid row index, filled by SaveCellInfo and shown by
		/// QueryCellInfo for a new collection.
		/// </summary>
		private Hashtable htVarcharSize;
		private Hashtable htScale;
		/// <summary>
		/// Default value of each deleted loaded field, keyed by field name; ChangeStructure drops
		/// the default constraint before dropping a column listed here.
		/// </summary>
		private Hashtable htDefaultValue;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion variables END

		#region constructor NewCollection(int collectionId,string collectionName)
		/// <summary>
		/// A collectionId of -1 opens an empty editor for a new collection; any other id, with
		/// collectionName as the table name, edits that table's fields.
		/// </summary>
		public NewCollection(int collectionId, string collectionName)
		{
			this.collectionId = collectionId;
			this.tableName=collectionName;
			InitializeComponent();

		}
		#endregion constructor NewCollection
		#region Dispose(bool disposing)
		/// <summary>
		/// Detaches the handlers wired at construction and load and disposes the data tables before
		/// the base form is disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(dtCollection!=null)
					dtCollection.Dispose();
				if(dtDataTypes!=null)
					dtDataTypes.Dispose();
				if(dynTblData!=null)
					dynTblData.Dispose();
				if(tempDtCollection != null)
					tempDtCollection.Dispose();
				if(btnCancel!=null)
				{
					btnCancel.Click -= new EventHandler(this.OnBtnCancelClick);
					btnCancel.MouseEnter -= new EventHandler(this.OnBtnsMouseEnter);
				}
				if(btnClear!=null)
				{
					btnClear.Click -= new EventHandler(this.OnBtnClearClick);
					btnClear.MouseEnter -= new EventHandler(this.OnBtnsMouseEnter);
					btnClear.MouseLeave -= new EventHandler(this.OnBtnClearMouseLeave);
				}
				
				if(btnSave!=null)
				{
					btnSave.Click -= new EventHandler(this.OnBtnSaveClick);
				}
				if(gridCollection!=null)
				{
					gridCollection.Model.QueryColWidth -= new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.Model_QueryColWidth);
					gridCollection.Model.QueryCellInfo-= new Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventHandler( this.OnModelQueryCellInfo );
					gridCollection.Model.SaveCellInfo-=new Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventHandler(this.OnModel_SaveCellInfo);
					gridCollection.CurrentCellAcceptedChanges-=new CancelEventHandler(this.OnGridCollectionCurrentCellAcceptedChanges);
					gridCollection.CurrentCellValidating-=new CancelEventHandler(this.OnGridCollectionCurrentCellValidating);
					gridCollection.RowEnter-=new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowEnter);
					gridCollection.RowLeave-=new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowLeave);
					gridCollection.RowEditing-=new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowEditing);
					gridCollection.RowsDeleted-=new Syncfusion.Windows.Forms.Grid.GridRowRangeEventHandler(this.OnGridCollectionRowsDeleted);
					gridCollection.RowsDeleting-=new Syncfusion.Windows.Forms.Grid.GridRowRangeEventHandler(this.OnGridCollectionRowsDeleting);
					gridCollection.CurrentCellKeyPress-=new KeyPressEventHandler(this.OnGridCollectionKeyPress);
					gridCollection.CurrentCellEditingComplete-=new System.EventHandler(this.OnGridCollectionCurrentCellEditingComplete);
					gridCollection.CurrentCellControlGotFocus -= new ControlEventHandler(this.OnGridCollectionCurrentCellControlGotFocus);
				}
				if(htDefaultValue!=null)
				{
					htDefaultValue = null;
					
				}
				if(htScale!=null)
				{
					htScale = null;
					
				}
				if(htVarcharSize!=null)
				{
					htVarcharSize = null;
					
				}
				if(this!=null)
				{
					this.Load-=new System.EventHandler(this.OnNewCollectionLoad);
					
				}
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Dispose(bool disposing)

		#region InitializeComponent()
		/// <summary>
		/// Builds the layout: the grid fills the form above a bottom panel with Save, Clear and
		/// Cancel. Its bound columns, in the order field name, caption, data type, length and
		/// default value, become grid columns 1 to 5, which the handlers address by number.
		/// </summary>
		private void InitializeComponent()
		{
			Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
			System.Resources.ResourceManager rmNewCollection = new System.Resources.ResourceManager(typeof(FenveRix.NewCollection));

			this.pnlGrid = new System.Windows.Forms.Panel();
			this.pnlbuttons = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.gridCollection = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcFieldName = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDataType = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcSize = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcCaption = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDefalutValue = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.pnlGrid.SuspendLayout();
			this.pnlbuttons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCollection)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlGrid
			// 
			this.pnlGrid.Controls.Add(this.gridCollection);
			this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGrid.Location = new System.Drawing.Point(0, 0);
			this.pnlGrid.Name = "pnlGrid";
			this.pnlGrid.Size = new System.Drawing.Size(912, 494);
			this.pnlGrid.TabIndex = 0;
			// 
			// pnlbuttons
			// 
			this.pnlbuttons.Controls.Add(this.btnCancel);
			this.pnlbuttons.Controls.Add(this.btnClear);
			this.pnlbuttons.Controls.Add(this.btnSave);
			this.pnlbuttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlbuttons.Location = new System.Drawing.Point(0, 414);
			this.pnlbuttons.Name = "pnlbuttons";
			this.pnlbuttons.Size = new System.Drawing.Size(912, 80);
			this.pnlbuttons.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(785, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
			this.btnCancel.MouseEnter += new System.EventHandler(this.OnBtnsMouseEnter);
			this.btnCancel.MouseLeave += new System.EventHandler(this.OnBtnClearMouseLeave);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(700, 40);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(80, 24);
			this.btnClear.TabIndex = 1;
			this.btnClear.Text = "C&lear";
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClear.Click += new System.EventHandler(this.OnBtnClearClick);
			this.btnClear.MouseEnter += new System.EventHandler(this.OnBtnsMouseEnter);
			this.btnClear.MouseLeave += new System.EventHandler(this.OnBtnClearMouseLeave);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(615, 40);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(80, 24);
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "&Save";
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Click += new System.EventHandler(this.OnBtnSaveClick);
			// 
			// gridCollection
			// 
			this.gridCollection.AllowDragSelectedCols = false;
			this.gridCollection.MinResizeColSize = 5;
			this.gridCollection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridCollection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridCollection.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																												  this.gbcFieldName,
																												  this.gbcCaption,
																												  this.gbcDataType,
																												  this.gbcSize,
																												  this.gbcDefalutValue});
			this.gridCollection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.gridCollection.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridCollection.Location = new System.Drawing.Point(0, 0);
			this.gridCollection.Name = "gridCollection";
			this.gridCollection.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridCollection.Size = new System.Drawing.Size(912, 414);
			this.gridCollection.SmartSizeBox = false;
			this.gridCollection.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
			this.gridCollection.TabIndex = 2;
			this.gridCollection.WantEnterKey = true;
			gridStyleInfo1.Font.Bold = false;
			gridStyleInfo1.Font.Facename = "Microsoft Sans Serif";
			gridStyleInfo1.Font.Italic = false;
			gridStyleInfo1.Font.Size = 8F;
			gridStyleInfo1.Font.Strikeout = false;
			gridStyleInfo1.Font.Underline = false;
			this.gridCollection.TableStyle = gridStyleInfo1;
			this.gridCollection.Text = "gridCollection";
			this.gridCollection.ThemesEnabled = true;
			// 
			// gbcFieldName
			// 
			this.gbcFieldName.HeaderText = "Field Name";
			this.gbcFieldName.MappingName = "FieldName";
			this.gbcFieldName.StyleInfo.MaxLength = 50;
			// 
			// gbcDataType
			// 
			this.gbcDataType.HeaderText = "Data Type";
			this.gbcDataType.MappingName = "DataType";
			this.gbcDataType.StyleInfo.CellType = "ComboBox";
			this.gbcDataType.StyleInfo.DropDownStyle = Syncfusion.Windows.Forms.Grid.GridDropDownStyle.Exclusive;
			// 
			// gbcSize
			// 
			this.gbcSize.HeaderText = "Length";
			this.gbcSize.MappingName = "Size";
			this.gbcSize.StyleInfo.MaxLength = 4;
			// 
			// gbcCaption
			// 
			this.gbcCaption.HeaderText = "Caption";
			this.gbcCaption.MappingName = "Caption";
			// 
			// gbcDefalutValue
			// 
			this.gbcDefalutValue.HeaderText = "Default Value";
			this.gbcDefalutValue.MappingName = "DefaultValue";
			this.gbcDefalutValue.StyleInfo.MaxLength = 1000;
			// 
			// NewCollection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(912, 494);
			this.Controls.Add(this.gridCollection);
			this.Controls.Add(this.pnlbuttons);
			this.Controls.Add(this.pnlGrid);
			this.MaximizeBox = false;
			this.Icon = ((System.Drawing.Icon)(rmNewCollection.GetObject("$this.Icon")));
			this.Name = "NewCollection";
			this.Load += new System.EventHandler(this.OnNewCollectionLoad);
			this.pnlGrid.ResumeLayout(false);
			this.pnlbuttons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridCollection)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion InitializeComponent()

		#region OnBtnCancelClick(object sender, System.EventArgs e)
		/// <summary>
		/// Closes with DialogResult.Cancel; when dtCollection holds unsaved changes the user is
		/// asked first, and a No answer leaves the form open.
		/// </summary>
		private void OnBtnCancelClick(object sender, System.EventArgs e)
		{
			// GetChanges returns null when no row was added, changed or deleted since loading, so
			// the question is skipped.
			if(this.dtCollection.GetChanges()!=null)
			{
				DialogResult dlgResult=MessageBox.Show("Do You Want to Exit?","ElneDor",MessageBoxButtons.YesNo,MessageBoxIcon.Information);
				if(dlgResult==DialogResult.Yes)
				{
					this.DialogResult=DialogResult.Cancel;
					this.Close();
				}
			}
			else
			{
				this.DialogResult=DialogResult.Cancel;
				this.Close();
			}
		}
		#endregion OnBtnCancelClick(object sender, System.EventArgs e)

		#region OnNewCollectionLoad(object sender, System.EventArgs e)
		/// <summary>
		/// Wires the grid handlers and creates the per-row caches before PopulateGrid binds the
		/// data, so QueryCellInfo finds htVarcharSize created when bound cells are first drawn.
		/// </summary>
		private void OnNewCollectionLoad(object sender, System.EventArgs e)
		{
			this.gridCollection.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.Model_QueryColWidth);
			this.gridCollection.Model.QueryCellInfo+= new Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventHandler( this.OnModelQueryCellInfo );
			this.gridCollection.Model.SaveCellInfo+=new Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventHandler(this.OnModel_SaveCellInfo);
			this.gridCollection.CurrentCellAcceptedChanges+=new CancelEventHandler(this.OnGridCollectionCurrentCellAcceptedChanges);
			this.gridCollection.CurrentCellValidating+=new CancelEventHandler(this.OnGridCollectionCurrentCellValidating);
			this.gridCollection.RowEnter+=new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowEnter);
			this.gridCollection.RowLeave+=new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowLeave);
			this.gridCollection.RowEditing+=new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowEditing);
			this.gridCollection.RowsDeleted += new Syncfusion.Windows.Forms.Grid.GridRowRangeEventHandler(this.OnGridCollectionRowsDeleted);
			this.gridCollection.RowsDeleting += new Syncfusion.Windows.Forms.Grid.GridRowRangeEventHandler(this.OnGridCollectionRowsDeleting);
			this.gridCollection.CurrentCellKeyPress+=new KeyPressEventHandler(this.OnGridCollectionKeyPress);
			this.gridCollection.CurrentCellEditingComplete+=new System.EventHandler(this.OnGridCollectionCurrentCellEditingComplete);
			this.gridCollection.CurrentCellControlGotFocus += new ControlEventHandler(this.OnGridCollectionCurrentCellControlGotFocus);
			this.htVarcharSize = new Hashtable();
			this.htScale = new Hashtable();
			this.htDefaultValue = new Hashtable();
			this.PopulateGrid();
			
		}
		#endregion OnNewCollectionLoad(object sender, System.EventArgs e)

		/// <summary>
		/// Gives each bound column a share of the grid's client width: 25% for field name, 10% for
		/// length and 20% for each of the others. With a width of 900 that is 225, 90 and 180
		/// pixels. Index 0, the row header, keeps its own width.
		/// </summary>
		private void Model_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs  e)
		{
		  try
		  {
			if(e.Index > 0)
			{
				if(this.gridCollection.GridBoundColumns[e.Index - 1] == this.gbcFieldName)
				{
					e.Size = this.gridCollection.ClientSize.Width * 25/100;
					e.Handled = true;
				}
				else if(this.gridCollection.GridBoundColumns[e.Index - 1] == this.gbcDataType)
				{
					e.Size = this.gridCollection.ClientSize.Width * 20/100;
					e.Handled = true;
				}
				else if(this.gridCollection.GridBoundColumns[e.Index - 1] == this.gbcSize)
				{
					e.Size = this.gridCollection.ClientSize.Width * 10/100;
					e.Handled = true;
				}
				else if(this.gridCollection.GridBoundColumns[e.Index - 1] == this.gbcCaption)
				{
					e.Size = this.gridCollection.ClientSize.Width * 20/100;
					e.Handled = true;
				}
				else if(this.gridCollection.GridBoundColumns[e.Index - 1] == this.gbcDefalutValue)
				{
					e.Size = this.gridCollection.ClientSize.Width * 20/100;
					e.Handled = true;
				}
			}		
		  }
		  catch (Exception ex)
		  {
			  CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
		  }
		}
		
     

		#region OnBtnClearClick(object sender, System.EventArgs e)
		/// <summary>
		/// Reverts every unsaved edit, addition and deletion in the bound table, and empties the
		/// recorded deleted-field lists so ChangeStructure will not drop those columns.
		/// </summary>
		private void OnBtnClearClick(object sender, System.EventArgs e)
		{
			this.deletedFieldNames=string.Empty;
			this.deletedFieldIds=string.Empty;
			((DataTable)this.gridCollection.DataSource).RejectChanges();
			// RejectChanges removes all added rows, which leaves a new collection with none, so a
			// blank row is added for the user to type into.
			if(collectionId==-1)
			{
				DataRow dataRow=this.dtCollection.NewRow();
				this.dtCollection.Rows.Add(dataRow);
			}
			// deletedRows is reset and the loaded range restored because rejected deletions are
			// visible again. The per-row caches are also cleared so they do not apply to the
			// restored rows.
			this.initRowsCount=this.initRowsCount + this.deletedRows;
			this.deletedRows=0;
			this.htDefaultValue.Clear();
			this.htScale.Clear();
			this.htVarcharSize.Clear();
		}
		#endregion OnBtnClearClick(object sender, System.EventArgs e)


		#region OnBtnSaveClick(object sender, System.EventArgs e)
		/// <summary>
		/// Checks the rows, then either creates the collection table or alters the existing one,
		/// and closes with DialogResult.OK on success; an exception from any step is reported and
		/// the form stays open.
		/// </summary>
		private void OnBtnSaveClick(object sender, System.EventArgs e)
		{
		  try
		  {
			// The grid keeps the row being typed in under edit until the row is left, so its
			// values are sent to the table before the table is read.
			this.gridCollection.Binder.EndEdit();
			if(OnSaveValidate())
			{
				if(collectionId==-1)
				{
					string strCreate;
					string strFldArray=string.Empty;
					int count=1;
					DataTable dt=new DataTable();
					CalvaZo.NamePopUpForm form=new CalvaZo.NamePopUpForm(true);
					form.StartPosition=FormStartPosition.CenterParent;
					// The table name comes from the pop-up; cancelling it leaves the form open
					// with nothing saved.
					DialogResult dlgResult=form.ShowDialog();
					if (dlgResult ==DialogResult.OK)
					{
						this.tableName=form.NAME_STR;
						// For a new collection each user row is in Added state, so the change set
						// holds the fields to create.
						dt=this.dtCollection.GetChanges();
						foreach(DataRow dr in dt.Rows)
						{
							// Each field becomes "[name] type", with ] doubled so the bracketed
							// name stays one identifier; a varchar field named Code of length 20
							// with default A'B yields [Code] Varchar(20) DEFAULT('A''B').
							string strFld = "[" + Convert.ToString(dr[FIELD_NAME]).Replace("]","]]")+ "] " + this.GetDataTypeName(Convert.ToInt32(dr[DATA_TYPE]));
							
							if (Convert.ToString(dr[DATA_TYPE]) == VAR_TYPE_ID)
							{
								if (dr[SIZE] == DBNull.Value)
								{
									// The default length is written into the row itself, so the
									// metadata loop below stores the same 50.
									dr[SIZE] = VARCHAR_SIZE;
								}
								strFld = strFld + "("+Convert.ToInt32(dr[SIZE]) +")";
							}
							string strDefVal = dr[DEF_VALUE].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(dr[DEF_VALUE]);
							if(strDefVal!=string.Empty)
							{
								if(Convert.ToString(dr[DATA_TYPE])==INT_TYPE_ID)
								{
									// An integer default is reparsed, so text such as " 7" becomes
									// 7, and non-numeric text throws into the catch below.
									strDefVal = Convert.ToInt32(strDefVal).ToString();
								}else
								{
									strDefVal = strDefVal.Replace("'","''");
								}
							}
							if(dr[DEF_VALUE]!= DBNull.Value && dr[DEF_VALUE].ToString()!=string.Empty)
							{
								strFld = strFld + " DEFAULT('" + strDefVal + "')";
							}
							if(strFld!=string.Empty) 
							{
								strFldArray = strFldArray + strFld;
								// count is the 1-based position of the row, so a comma follows
								// every field but the last.
								if(count!=dt.Rows.Count)
								{
									strFldArray=strFldArray+",";
								}
							}
							count++;
						}
						if(!strFldArray.Equals(string.Empty))
						{
							// A FactId column referencing dbo.Fact(Id) is appended after the user
							// fields of a new collection table.
							strFldArray=strFldArray+",FactId INT References dbo.Fact(Id)";
						}
						strCreate= "CREATE TABLE dbo.[" + this.tableName.Replace("]","]]") + "](" +  strFldArray+
							")";
						// The collection is registered, and each field's metadata is stored under
						// the returned id, before the CREATE TABLE statement runs.
						this.collectionId=DataAccess.CreateCollection(this.tableName);
						foreach(DataRow dr in dt.Rows)
						{
							string fieldName=dr[FIELD_NAME].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(dr[FIELD_NAME]);
							int dataType=Convert.ToInt32(dr[DATA_TYPE]);
							int size= dr[SIZE].ToString().Equals(string.Empty)? 0:Convert.ToInt32(dr[SIZE]);
							string defValue=dr[DEF_VALUE].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(dr[DEF_VALUE]);						
							if(defValue!=string.Empty && Convert.ToString(dr[DATA_TYPE])==INT_TYPE_ID)
							{
								defValue = Convert.ToInt32(defValue).ToString();
							}							
							string strCaption=dr[CAPTION].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(dr[CAPTION]);
							DataAccess.CreateCollectionStructure(collectionId,fieldName,dataType,size,defValue,strCaption);		
						}
						DataAccess.CreateCollectionTbl(strCreate);
						form.Close();
						this.DialogResult=DialogResult.OK;
						this.Close();
					}
				}
				else if(ChangeStructure())
				{
					// For an existing collection, the form closes only when ChangeStructure
					// returns true.
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		  }
		  catch (Exception ex)
		  {
			  CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
		  }
		}
		#endregion OnBtnSaveClick(object sender, System.EventArgs e)

		#region OnGridCollectionRowEnter(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
		/// <summary>
		/// Runs when the current row changes: remembers the stored length of a loaded field, and
		/// appends a blank row to dtCollection when the user moves below the last visible row.
		/// </summary>
		private void OnGridCollectionRowEnter(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
		{
		  try
		  {
			if(e.RowIndex <= initRowsCount && this.collectionId!=-1)
			{
				// Example: after one loaded row has been deleted, grid row 3 is looked up at
				// Rows[3 + 1 - 1] = Rows[3], stepping over the slot the deleted row still
				// occupies.
				DataRow editRow = this.dtCollection.Rows[e.RowIndex + this.deletedRows - 1];
				if(editRow.RowState!=DataRowState.Added && editRow.RowState!=DataRowState.Deleted)
				{
					this.prevSize =  Convert.ToInt32(editRow[SIZE]);		
				}
			}	
			this.gridCollection.Model.SuspendChangeEvents();
			// The visible row count is Rows.Count - deletedRows; entering an index beyond it means
			// the user has moved past the end. Change events are suspended while the row is added.
			if(this.canCreateNewRow && e.RowIndex > this.dtCollection.Rows.Count - this.deletedRows )
			{
				DataRow dataRow = this.dtCollection.NewRow();
				this.dtCollection.Rows.Add(dataRow);
				this.canCreateNewRow = false;

			}
			this.gridCollection.Model.ResumeChangeEvents();
		  }
		  catch (Exception ex)
		  {
			  CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
		  }
		}
		#endregion OnGridCollectionRowEnter(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)

		/// <summary>
		/// Checks only the last row of dtCollection for a field name and data type; earlier rows
		/// pass through RowLeave's checks when they are left. An empty table, or one whose rows are
		/// all deleted, fails with the field-name message, and a deleted last row passes.
		/// </summary>
		private bool OnSaveValidate()
		{
			if(this.dtCollection.Rows.Count >0 && deletedRows < this.dtCollection.Rows.Count)
			{
				DataRow dr = this.dtCollection.Rows[this.dtCollection.Rows.Count - 1];
				if(dr.RowState!=DataRowState.Deleted)
				{
					// Both DBNull and empty text count as a missing value.
					if(dr[FIELD_NAME]==DBNull.Value || dr[DATA_TYPE] == DBNull.Value)
					{
						if(dr[FIELD_NAME]==DBNull.Value)
						{
							MessageBox.Show("Please Enter the Field Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						else
						{
							MessageBox.Show("Please Enter the Data Type","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						return false;

					}
					if(Convert.ToString(dr[FIELD_NAME])==string.Empty || dr[DATA_TYPE].ToString() == string.Empty)
					{
						if(dr[FIELD_NAME].ToString()==string.Empty)
						{
							MessageBox.Show("Please Enter the Field Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						else
						{
							MessageBox.Show("Please Enter the Data Type","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						return false;

					}
					return true;
				}
				return true;
			}
			else
			{
					MessageBox.Show("Please Enter the Field Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
			}
		}
		
		#region OnGridCollectionRowLeave(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
		/// <summary>
		/// Checks the row being left and cancels the move when the field name or data type is
		/// missing or blank, or the name contains a space. It also fills a missing caption from the
		/// first 25 characters of the name and rejects a caption longer than 25.
		/// </summary>
		private void OnGridCollectionRowLeave(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
		{
			try
			{
				
				// The row is checked only while the grid index lies within dtCollection and not
				// every row is deleted.
				if(e.RowIndex <= this.dtCollection.Rows.Count && deletedRows!=this.dtCollection.Rows.Count)
				{
					DataRow dr = this.dtCollection.Rows[this.gridCollection.CurrentCell.RowIndex + deletedRows -1];
					if(this.dtCollection.Rows[e.RowIndex + deletedRows -1].RowState!=DataRowState.Deleted)
					{
						if(dr[FIELD_NAME]==DBNull.Value || dr[DATA_TYPE] == DBNull.Value)
						{
							if(dr[FIELD_NAME]==DBNull.Value)
							{
								MessageBox.Show("Please Enter the Field Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							else
							{
								MessageBox.Show("Please Enter the Data Type","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							this.canCreateNewRow=false;
							e.Cancel=true;
						}
						else if(Convert.ToString(dr[FIELD_NAME]).Trim()==string.Empty || dr[DATA_TYPE].ToString().Trim() == string.Empty)
						{
							if(dr[FIELD_NAME].ToString().Trim()==string.Empty)
							{
								MessageBox.Show("Please Enter the Field Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							else
							{
								MessageBox.Show("Please Enter the Data Type","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							this.canCreateNewRow=false;
							e.Cancel=true;
						}
						else
						{
							int index=0;
							char[] charSpace ={' '};
							// Only trailing spaces are trimmed, so "Name " passes while "First
							// Name" and " Name" are rejected.
							index= dr[FIELD_NAME].ToString().TrimEnd().IndexOfAny(charSpace);
							if(index != -1)
							{
								MessageBox.Show("Please remove spaces from the Field Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
								e.Cancel=true;
								this.canCreateNewRow=false;
							}

							this.canCreateNewRow = true;
						}
						if(dr[FIELD_NAME] != DBNull.Value || dr[FIELD_NAME].ToString()!=string.Empty )
						{
							if(dr[CAPTION]==DBNull.Value || dr[CAPTION].ToString()==string.Empty )
							{
								string srtCaption=string.Empty;
								if(dr[FIELD_NAME].ToString().Length > 25)
								{
									srtCaption=dr[FIELD_NAME].ToString().Substring(0,25);
								}
								else
								{
									srtCaption = dr[FIELD_NAME].ToString();
								}
								this.dtCollection.Rows[this.gridCollection.CurrentCell.RowIndex + deletedRows -1][CAPTION] =srtCaption;  
							}
							

						if(this.dtCollection.Rows[this.gridCollection.CurrentCell.RowIndex + deletedRows -1][CAPTION].ToString().Length > 25)
						{
							MessageBox.Show("Please reduce the Caption size upto 25 Chars","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
							e.Cancel=true;
							this.canCreateNewRow=false;
						}
						}
					}
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion OnGridCollectionRowLeave(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)

		#region OnModelQueryCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)
		/// <summary>
		/// Supplies the Length cell (column 4) from the data type in column 3. Int shows 4 and date
		/// shows 8, both read-only, while varchar is editable and shows the cached or stored
		/// length, or else 50.
		/// </summary>
		private void OnModelQueryCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)
		{
			if(e.RowIndex > 0 && e.ColIndex == 4)
			{
				//To identify whether the particular column val is int or varchar
				if(this.gridCollection[e.RowIndex,e.ColIndex -1].CellValue.ToString()== INT_TYPE_ID)
				{
					e.Style.CellValue = INT_SIZE;
					e.Style.ReadOnly=true;
					return;

				}
				else if(this.gridCollection[e.RowIndex,e.ColIndex -1].CellValue.ToString()== VAR_TYPE_ID)
				{
					// For a new collection the length comes from htVarcharSize, keyed by grid row
					// index; for an existing one it comes from the row's Size column.
					if(this.collectionId==-1)
					{
						if(this.htVarcharSize[e.RowIndex]!=null)
						{
							e.Style.CellValue = Convert.ToInt32(this.htVarcharSize[e.RowIndex]);
						}
						else
						{
							e.Style.CellValue =  VARCHAR_SIZE;
						}
					}
					else
					{
						// dtCollection.Rows[e.RowIndex + deletedRows - 1] uses the same offset as
						// the other row lookups.
						if(this.dtCollection.Rows[e.RowIndex + this.deletedRows -1].RowState!=DataRowState.Deleted)
						{
							if(this.dtCollection.Rows[e.RowIndex + this.deletedRows - 1][SIZE]!=DBNull.Value)
							{
								e.Style.CellValue=Convert.ToInt32(this.dtCollection.Rows[e.RowIndex + this.deletedRows -1][SIZE]);
							}
							else
							{
									e.Style.CellValue=VARCHAR_SIZE;  
							}
						}
					}
					e.Style.ReadOnly=false;
					return;
				}
				else if(this.gridCollection[e.RowIndex,e.ColIndex - 1].CellValue.ToString() == DAT_TYPE_ID)
				{
					e.Style.CellValue = DATETIME_SIZE;
					e.Style.ReadOnly=true;
				}
			}
		}
		#endregion OnModelQueryCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)

		#region OnModel_SaveCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventArgs e)
		/// <summary>
		/// Keeps the length entered for a varchar field per grid row.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModel_SaveCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventArgs e)
		{
			// Only the Length cell of a varchar row is cached, under its grid row index, which is
			// the key QueryCellInfo looks up.
			if(e.RowIndex > 0 && e.ColIndex == 4)
			{
				if(this.gridCollection[e.RowIndex,e.ColIndex - 1].CellValue.ToString() == VAR_TYPE_ID)
				{
					// Hashtable.Add throws for a key already present, so an existing entry is
					// overwritten instead.
					if(this.htVarcharSize.Contains(e.RowIndex))
					{
						this.htVarcharSize[e.RowIndex]=e.Style.CellValue;
					}
					else
					{
						this.htVarcharSize.Add(e.RowIndex,e.Style.CellValue);
					}
				}
			}
		}
		#endregion OnModel_SaveCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventArgs e)

		#region OnGridCollectionCurrentCellAcceptedChanges(object sender, CancelEventArgs e)
		/// <summary>
		/// Checks the value just accepted in the current cell and cancels it when a loaded field's
		/// length shrinks, a field name is already used, or a date default cannot be parsed.
		/// </summary>
		private void  OnGridCollectionCurrentCellAcceptedChanges(object sender, CancelEventArgs e)
		{
			if(gridCollection.GridBoundColumns[this.gridCollection.CurrentCell.ColIndex-1] == gbcSize && 
				this.gridCollection.CurrentCell.RowIndex > 0 && this.gridCollection.CurrentCell.RowIndex <= this.initRowsCount)
			{
				// An empty length counts as 0, so clearing the length of a loaded varchar field is
				// refused like any decrease, such as 50 down to 30.
				int size= this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex].CellValue.Equals(string.Empty)? 0:Convert.ToInt32(this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex].CellValue);
				if(size < this.prevSize)
				{
					MessageBox.Show("Length can not be decreased","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					e.Cancel = true;
				}
			}	
			if(this.gridCollection.GridBoundColumns[this.gridCollection.CurrentCell.ColIndex-1] == this.gbcFieldName && this.gridCollection.CurrentCell.RowIndex > 0)
			{
				string fieldName=this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex].CellValue.Equals(string.Empty)?string.Empty:Convert.ToString(this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex].CellValue).Trim();
				// DataTable.Select returns only rows not in Deleted state, so the name of a
				// deleted field may be reused; quotes are doubled for the filter expression.
				DataRow[] drows=this.dtCollection.Select("FieldName = '"+ fieldName.Replace("'","''")+"'"); 
				if(drows.Length > 0)
				{
					MessageBox.Show("This Field Name already exists in this Collection.Please enter another Field Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
					e.Cancel=true;
					this.canCreateNewRow=false;
				}

			}
			//for validating default value(date value)
			if(this.gridCollection.GridBoundColumns[this.gridCollection.CurrentCell.ColIndex-1] == this.gbcDefalutValue && 
				this.gridCollection.CurrentCell.RowIndex > 0 && this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex - 2].CellValue.ToString() == DAT_TYPE_ID)
			{
				// Column ColIndex - 2 is the data type column; Convert.ToDateTime throws on text
				// it cannot read as a date, which lands in the catch and refuses the value.
				try
				{
					if(!this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex].CellValue.Equals(string.Empty))
					{
						Convert.ToDateTime(this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex].CellValue);
					}
					else
					{
						DateTime now=DateTime.Now;
					}
				}
				catch(Exception)
				{
					MessageBox.Show("Please Enter valid default value","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
					e.Cancel=true;
				}
			}
		}
		#endregion OnGridCollectionCurrentCellAcceptedChanges(object sender, CancelEventArgs e)

		#region OnGridCollectionRowsDeleted(object sender, Syncfusion.Windows.Forms.Grid.GridRowRangeEventArgs e)
		/// <summary>
		/// Updates the row bookkeeping after the grid deletes rows. Only indices up to
		/// initRowsCount are counted, as those are loaded rows that stay in the table as Deleted.
		/// Example: with 5 loaded rows, deleting grid rows 2 to 3 gives deletedRows 2 and
		/// initRowsCount 3.
		/// </summary>
		private void OnGridCollectionRowsDeleted(object sender, Syncfusion.Windows.Forms.Grid.GridRowRangeEventArgs e)
		{
			int deleteCount=0;
			for(int i=e.From; i <=e.To;i++)
			{
				if(i <= initRowsCount)
				{
					deleteCount++;
					this.deletedRows++;
				}
			}
			this.initRowsCount=this.initRowsCount - deleteCount;
			// A deletion clears a failed row-leave check, letting RowEnter add a blank row again.
			this.canCreateNewRow = true;
		}
		#endregion OnGridCollectionRowsDeleted(object sender, Syncfusion.Windows.Forms.Grid.GridRowRangeEventArgs e)
		#region OnGridCollectionRowsDeleting(object sender, Syncfusion.Windows.Forms.Grid.GridRowRangeEventArgs e) 
		/// <summary>
		/// Runs before the grid deletes rows. It cancels while a cell is being edited or the table
		/// is empty, and otherwise records each loaded field in the range for ChangeStructure to
		/// drop on save.
		/// </summary>
		private void OnGridCollectionRowsDeleting(object sender, Syncfusion.Windows.Forms.Grid.GridRowRangeEventArgs e) 
		{	
			try
			{	
				if(!this.canRowDelete || this.dtCollection.Rows.Count == 0)
				{
					e.Cancel=true;
				}
				else
				{
					for(int i=e.From; i <= e.To; i++)
					{
						// Same grid-to-table mapping as RowEnter, applied before RowsDeleted
						// raises deletedRows.
						DataRow delRow=this.dtCollection.Rows[i + this.deletedRows -1];
						if(delRow.RowState!=DataRowState.Deleted )
						{
							// Every row in the range is examined. tempDtCollection is the copy
							// taken at load, and exactly one match there means the field exists
							// in the database table.
							DataRow[] filterRows=this.tempDtCollection.Select("FieldName = '"+ delRow[FIELD_NAME].ToString().Replace("'","''") +"'");
							if(filterRows.Length==1)
							{
								// The id is read from the row's Id column and later passed to
								// DeleteCollectionStructureCol.
								this.deletedFieldNames=deletedFieldNames + delRow[FIELD_NAME].ToString() + ",";
								this.deletedFieldIds=deletedFieldIds + delRow[ID].ToString() + ",";
								// The default value is kept so ChangeStructure drops the field's
								// default constraint before its column.
								if(delRow[DEF_VALUE]!=null && delRow[DEF_VALUE] != DBNull.Value)
								{
									this.htDefaultValue.Add(delRow[FIELD_NAME].ToString(),delRow[DEF_VALUE].ToString());
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion OnGridCollectionRowsDeleting(object sender, Syncfusion.Windows.Forms.Grid.GridRowRangeEventArgs e)

		#region OnGridCollectionKeyPress(object sender, KeyPressEventArgs e)
		/// <summary>
		/// Filters keys typed into the current cell: nothing at all in the default value of a date
		/// field, no editing of the name or type of a loaded field, and digits only in the length
		/// of a varchar field.
		/// </summary>
		private void OnGridCollectionKeyPress(object sender, KeyPressEventArgs e)
		{
			
			// Marking the key handled discards it, so a date default cannot be typed.
			if(this.gridCollection.GridBoundColumns[this.gridCollection.CurrentCell.ColIndex-1] == this.gbcDefalutValue && 
				this.gridCollection.CurrentCell.RowIndex > 0 && this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex - 2].CellValue.ToString() == DAT_TYPE_ID)
			{
				e.Handled=true;
			}

			//Field name and data type of existing fields can't be edited.
			if(this.collectionId!=-1 && this.gridCollection.CurrentCell.RowIndex <= this.initRowsCount)
			{
				// Columns 1 and 3 are the field name and data type columns.
				if(this.gridCollection.CurrentCell.ColIndex == 1 ||	this.gridCollection.CurrentCell.ColIndex == 3)
				{
					this.gridCollection.CurrentCell.Deactivate(true);		
				}
			}
			//Clause for restricting the input value for the Size column
			if(this.gridCollection.GridBoundColumns[this.gridCollection.CurrentCell.ColIndex-1] == this.gbcSize && 
				this.gridCollection.CurrentCell.RowIndex > 0 && this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex - 1].CellValue.ToString() == VAR_TYPE_ID)
			{
				if (e.KeyChar >= '0' && e.KeyChar <= '9')
				{
					e.Handled = false; 
					return; 
				}
				e.Handled = true; 	
			}
		}
		#endregion OnGridCollectionKeyPress(object sender, KeyPressEventArgs e)
		

		#region OnGridCollectionRowEditing(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
		/// <summary>
		/// Deactivates the field name or data type cell of a loaded field as soon as row editing
		/// starts, the same rule KeyPress applies to typed keys.
		/// </summary>
		private void OnGridCollectionRowEditing(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
		{
			//Field name and data type of existing fields can't be edited.
			if(this.collectionId!=-1 && this.gridCollection.CurrentCell.RowIndex <= this.initRowsCount)
			{
				if(this.gridCollection.CurrentCell.ColIndex == 1 ||	this.gridCollection.CurrentCell.ColIndex == 3)
				{
					this.gridCollection.CurrentCell.Deactivate(true);		
				}
			}
		}
		#endregion OnGridCollectionRowEditing(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)

		#region OnGridCollectionCurrentCellEditingComplete(object sender, System.EventArgs e)
		/// <summary>
		/// Editing has finished, so RowsDeleting may delete rows again.
		/// </summary>
		private void OnGridCollectionCurrentCellEditingComplete(object sender, System.EventArgs e)
		{	
			this.canRowDelete=true;
		}
		#endregion OnGridCollectionCurrentCellEditingComplete(object sender, System.EventArgs e)

		/// <summary>
		/// An editing control got focus; RowsDeleting refuses deletes until editing completes.
		/// </summary>
		private void OnGridCollectionCurrentCellControlGotFocus(object sender, ControlEventArgs e)
		{	
			this.canRowDelete=false;
		}

		/// <summary>
		/// While the pointer is over Cancel or Clear, the row-leave and accepted-change handlers
		/// are detached, so their checks and messages are not raised while the user clicks that
		/// button. Save has no such handler, so its click still runs them.
		/// </summary>
		private void OnBtnsMouseEnter(object sender, EventArgs e)
		{
			btnsGotFocus = true;
			this.gridCollection.RowLeave -= new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowLeave);
			this.gridCollection.CurrentCellAcceptedChanges-=new CancelEventHandler(this.OnGridCollectionCurrentCellAcceptedChanges);
		}

		/// <summary>
		/// Reattaches the two handlers detached by OnBtnsMouseEnter and clears btnsGotFocus.
		/// </summary>
		private void OnBtnClearMouseLeave(object sender, EventArgs e)
		{
			btnsGotFocus = false;
			this.gridCollection.RowLeave += new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridCollectionRowLeave);
			this.gridCollection.CurrentCellAcceptedChanges +=new CancelEventHandler(this.OnGridCollectionCurrentCellAcceptedChanges);
		}

	

		#region OnGridCollectionCurrentCellValidating(object sender, CancelEventArgs e)
		/// <summary>
		/// Checks the text still in the cell editor before it is committed: the length must be 1 to
		/// 8000, and a default value needs a data type, must parse as an integer for int fields,
		/// and must fit the length for varchar fields.
		/// </summary>
		private void OnGridCollectionCurrentCellValidating(object sender, CancelEventArgs e)
		{
		  try
		  {
			//validation for size
			if(gridCollection.GridBoundColumns[this.gridCollection.CurrentCell.ColIndex - 1] == this.gbcSize &&
				this.gridCollection.CurrentCell.RowIndex > 0)
			{
				// An empty editor counts as 0 and fails the range check, after which the text is
				// reset to 1.
				int size=this.gridCollection.CurrentCell.Renderer.ControlText.Equals(string.Empty)? 0:Convert.ToInt32(this.gridCollection.CurrentCell.Renderer.ControlText);
				if(size < 1 || size > 8000)
				{
					MessageBox.Show("Setting up Lenght must be from 1 to 8000","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					this.gridCollection.CurrentCell.Renderer.ControlText = "1";
					e.Cancel=true;
				}
			}
			//validation for default value
			if(gridCollection.GridBoundColumns[this.gridCollection.CurrentCell.ColIndex - 1] == this.gbcDefalutValue &&
				this.gridCollection.CurrentCell.RowIndex > 0)
			{
				if(this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex - 2].CellValue == DBNull.Value && this.gridCollection.CurrentCell.Renderer.ControlText!=string.Empty)
				{
					MessageBox.Show("Please Select DataType before giving Default Value","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
					e.Cancel=true;
					// Moves the current cell to column 3, the data type, in the same row.
					this.gridCollection.CurrentCell.MoveTo(this.gridCollection.CurrentCell.RowIndex,3, Syncfusion.Windows.Forms.Grid.GridSetCurrentCellOptions.MakeTopLeft);
				}
				if(Convert.ToString(this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex-2].CellValue)== INT_TYPE_ID  && this.gridCollection.CurrentCell.Renderer.ControlText!=string.Empty)
				{
					try
					{
						Convert.ToInt32(this.gridCollection.CurrentCell.Renderer.ControlText);
					}
					catch(Exception)
					{
						// When the pointer is over Cancel or Clear, the invalid number is blanked
						// without a message and the edit is let through.
						if(!btnsGotFocus)
						{
							MessageBox.Show("Please enter valid number","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
							this.gridCollection.CurrentCell.Renderer.ControlText="1";
							e.Cancel=true;
						}
						else
						{
							this.gridCollection.CurrentCell.Renderer.ControlText="";
						}
					}
				}
				else if(Convert.ToString(this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex-2].CellValue)== VAR_TYPE_ID && this.gridCollection.CurrentCell.Renderer.ControlText!=string.Empty)
				{
					string strText=string.Empty;
					// Column ColIndex - 1 is Length, and an empty length means 50. Example: with a
					// length of 10, the default "hello world" (11 characters after trimming) is
					// refused.
					int size=this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex-1].CellValue.ToString().Equals(string.Empty)?VARCHAR_SIZE:Convert.ToInt32(this.gridCollection[this.gridCollection.CurrentCell.RowIndex,this.gridCollection.CurrentCell.ColIndex-1].CellValue);
					if(this.gridCollection.CurrentCell.Renderer.ControlText != string.Empty)
					{
						strText = this.gridCollection.CurrentCell.Renderer.ControlText.Trim();
					}
					if(strText.Length > size )
					{
						MessageBox.Show("Length of Default Value exceeds Field Length","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
						e.Cancel=true;
					}

				}
			}				
		  }
		  catch (Exception ex)
		  {
			  // Errors here are reported with an empty message and the exception.
			  CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
		  }
		}
		#endregion OnGridCollectionCurrentCellValidating(object sender, CancelEventArgs e)

		#region ChangeStructure()
		/// <summary>
		/// Applies the pending changes of an existing collection. Added rows add a column and its
		/// metadata, modified rows alter the column and update the metadata by Id, and recorded
		/// deletions drop columns and metadata. Returns true when nothing changed or all steps ran,
		/// and false after reporting an exception.
		/// </summary>
		private bool ChangeStructure()
		{
			DataTable dt;
			int val;
			int startIndex;
			try
			{
				startIndex=0;
				// GetChanges returns null when nothing was added, changed or deleted, and the
				// method then returns true without any database call.
				dt=this.dtCollection.GetChanges();
				if(dt != null) 
				{
					if(ValidateEditStructure(dt))
					{
						// for row in datatable 
						foreach (DataRow modRow in dt.Rows)
						{
							// if it is an added row.
							if(modRow.RowState == DataRowState.Added)
							{
								// Deleted rows also appear in dt but match neither branch; their
								// columns are handled through deletedFieldNames below.
								DataAccess.AlterColumn(modRow,this.tableName, GetDataTypeName(Convert.ToInt32(modRow[DATA_TYPE])),true);
								string fieldName=modRow[FIELD_NAME].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(modRow[FIELD_NAME]);
								int dataType=Convert.ToInt32(modRow[DATA_TYPE]);
								int size= modRow[SIZE].ToString().Equals(string.Empty)? 0:Convert.ToInt32(modRow[SIZE]);
								string defValue=modRow[DEF_VALUE].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(modRow[DEF_VALUE]);						
								if(defValue!=string.Empty && dataType==Convert.ToInt32(INT_TYPE_ID))
								{
									defValue = Convert.ToInt32(defValue).ToString();

								}							
								string strCaption=modRow[CAPTION].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(modRow[CAPTION]);
								DataAccess.CreateCollectionStructure(collectionId,fieldName,dataType,size,defValue,strCaption);		
							}
							else if(modRow.RowState == DataRowState.Modified)// if modified row.
							{	
								DataAccess.AlterColumn(modRow,this.tableName, GetDataTypeName(Convert.ToInt32(modRow[DATA_TYPE])),false);
								int id=Convert.ToInt32(modRow[ID]);	
								int dataType=Convert.ToInt32(modRow[DATA_TYPE]);
								int size= modRow[SIZE].ToString().Equals(string.Empty)? 0:Convert.ToInt32(modRow[SIZE]);
								string defValue=modRow[DEF_VALUE].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(modRow[DEF_VALUE]);						
								if(defValue!=string.Empty && dataType==Convert.ToInt32(INT_TYPE_ID))
								{
									defValue = Convert.ToInt32(defValue).ToString();
								}							
								string strCaption=modRow[CAPTION].ToString().Equals(string.Empty)? string.Empty:Convert.ToString(modRow[CAPTION]);
								DataAccess.UpdateCollectionStructureCol(id, size,defValue,strCaption);	
							}
						}
						// for deleted fields
						if(!this.deletedFieldNames.Equals(string.Empty))
						{
							do
							{
								// Walks the comma-terminated list: for "a,b," the first pass reads
								// a and moves startIndex to 2. The second reads b and, as that
								// comma is the last character, resets startIndex to 0, which ends
								// the loop.
								val=this.deletedFieldNames.IndexOf(",",startIndex);
                                string seltdFldName = this.deletedFieldNames.Substring(startIndex,val - startIndex);
								if(val+1 < this.deletedFieldNames.Length)
								{
									startIndex=startIndex + seltdFldName.Length + 1;
								}
								else
								{
									startIndex=0;
								}
								// The default constraint is dropped first for a field whose
								// default was recorded when it was deleted.
								if(this.htDefaultValue.Contains(seltdFldName))
								{
									DataAccess.DropDefaultValueConstraint(seltdFldName,this.tableName.Trim().ToString());
									
								}
                                DataAccess.DropCloumn(seltdFldName, this.tableName.Trim().ToString());
								
							}while(startIndex!=0);
							startIndex=0;
							// The id list is split the same way, and each field's metadata row is
							// deleted.
							do
							{
								val=this.deletedFieldIds.IndexOf(",",startIndex);
                                string seltdFldId = this.deletedFieldIds.Substring(startIndex, val - startIndex);
								if(val+1 < this.deletedFieldIds.Length)
								{
									startIndex=startIndex + seltdFldId.Length + 1;
								}
								else
								{
									startIndex=0;
								}
                                DataAccess.DeleteCollectionStructureCol(Convert.ToInt32(seltdFldId));	

							}while(startIndex!=0);
						}	
						return true;
					}
					else
					{
						return false;
					}
				}
				return true;
			}
			catch(Exception ex)
			{
				// Returning false keeps the form open, as OnBtnSaveClick closes only on true.
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				return false;
			}
		}

		#endregion ChangeStructure()


		#region ValidateEditStructure(DataTable dt)
		private bool  ValidateEditStructure(DataTable dt)
		{
			return true;
		}
		#endregion ValidateEditStructure(DataTable dt)

		/// <summary>
		/// Returns true for Ctrl+X, Ctrl+V and the Up and Down arrows on key-down messages (256 and
		/// 260 are the Windows key-down and system key-down codes), marking them processed so base
		/// handling is skipped for them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(msg.Msg==256 || msg.Msg==260)
			{
				if(keyData == (Keys.X | Keys.Control))
				{
					return true;
				}
				if(keyData == Keys.Down || keyData == Keys.Up)
				{
					return true;
				}
				if(keyData == (Keys.V | Keys.Control))
				{
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		/// <summary>
		/// Loads the field rows for collectionId, keeps an untouched copy for RowsDeleting, and
		/// binds the grid. It then binds the data type combo so it shows Name and stores Id.
		/// </summary>
		private void PopulateGrid()
		{
			this.dtCollection = DataAccess.GetCollectionDetails(this.collectionId);
			this.tempDtCollection= dtCollection.Copy();
			if(collectionId!=-1)
			{
				this.dynTblData= DataAccess.GetDataSetTM("Select * from dbo.["+ this.tableName.Replace("]","]]") +"]");
			}
			if(collectionId != -1)
			{
				// Only an existing collection has loaded rows; for a new one initRowsCount stays
				// 0, so no grid row counts as a loaded field.
				this.initRowsCount=this.dtCollection.Rows.Count;
			}
			this.gridCollection.DataSource = this.dtCollection;
			this.dtDataTypes=DataAccess.GetDataTypes();
			this.gbcDataType.StyleInfo.DataSource=this.dtDataTypes;
			this.gbcDataType.StyleInfo.DisplayMember=NAME;
			this.gbcDataType.StyleInfo.ValueMember=ID; 
			
		}

		/// <summary>
		/// Returns the SQL type name for a data type id: Int for 1, Varchar for 2, otherwise the
		/// Name column of that data type row, and an empty string for an id not in the table.
		/// </summary>
		private string GetDataTypeName(int Id)
		{
			DataRow [] dr=this.dtDataTypes.Select("Id =" + Id );
			if(dr.Length > 0)
			{
				if(dr[0][ID].ToString().Equals(INT_TYPE_ID))
				{
					return "Int";
				}
				else if(dr[0][ID].ToString().Equals(VAR_TYPE_ID))
				{
					return "Varchar";
				}
				return dr[0][NAME].ToString();
			}
			else
			{
				return string.Empty;
			}
		}
		#region Property DataTypeColReadOnly
		/// <summary>
		/// Write-only switch that makes the data type combo column read-only.
		/// </summary>
		public bool DataTypeColReadOnly
		{
			set
			{
				this.gbcDataType.StyleInfo.ReadOnly=value;
			}
		}
		#endregion Property DataTypeColReadOnly
	}
}
