/*
 * Binds a Syncfusion data grid to a facts DataTable and turns mouse and selection actions into
 * events for a hosting form. Selection changes in the grid model raise FactsSelected or
 * FactsRowDeselected, with rows read through SelectedFacts, which maps grid row numbers onto the
 * table's default view. A right mouse-up builds a context menu on every click, querying deck and
 * assignment lists. Some menu items raise events (add, edit, delete, create deck), while deck and
 * assignment items call DataAccess directly for each selected fact. Date cells get their text from
 * the dates table of FactsAndDatesDataSet, and column widths are computed on each query so the two
 * text columns share the remaining width.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CalvaZo;
using AlroNor;
using BelreLix;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;

namespace FenveRix.Grid
{
	public class FactsDataGrid : InfoManagerDataGrid
	{
		#region constants
			
		/// <summary>
		/// COL_DROPDOWN and COL_DATE give the fixed-width columns whose sizes Model_QueryColWidth
		/// subtracts before splitting the rest.
		/// </summary>
		private const int COL_DROPDOWN = 1;
		private const int COL_DESCRIPTION = 2;
		private const int COL_VALUE = 3;
		private const int COL_DATE = 4;
		private const int COL_EDITBUTTON = 5;
	
		#endregion constants  
		
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colFactDescription;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colFactValue;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colCollection;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn colDates;
		
		/// <summary>
		/// Backing delegates for the custom event accessors below; every place that raises one
		/// checks it for null first, so having no subscriber is allowed.
		/// </summary>
		private FactsRowsSelectedHandler				factsSelected_;
		private EventHandler							factsRowDeselected_;
		private EventHandler							factAddRequest_;
		private EventHandler							createDeck_;
		private EventHandler							deleteFact_;
		private FactsRowSelectedHandler					factRowEditRequest_;
		private FactsRowSelectedHandler					factsRowDoubleClicked_;
		private EventHandler							factAssociated;

		#region Events

		public event FactsRowsSelectedHandler FactsSelected
		{
			add{ factsSelected_ += value; }
			remove{ factsSelected_ -= value; }
		}

		public event FactsRowSelectedHandler EditFactRequest
		{
			add{ factRowEditRequest_ += value; }
			remove { factRowEditRequest_ -= value; }
		}

		public event FactsRowSelectedHandler FactsRowDoubleClicked
		{
			add{ factsRowDoubleClicked_ += value; }
			remove { factsRowDoubleClicked_ -= value; }
		}

		public event EventHandler FactsRowDeselected
		{
			add{ factsRowDeselected_ += value; }
			remove { factsRowDeselected_ -= value; }
		}

		public event EventHandler AddFactRequest
		{
			add{ factAddRequest_ += value; }
			remove { factAddRequest_ -= value; }
		}

		public event EventHandler AssociatedWithAssignment
		{
			add{ this.factAssociated += value; }
			remove { this.factAssociated -= value; }
		}

		public event EventHandler CreateNewDeck
		{
			add{ createDeck_ += value; }
			remove { createDeck_ -= value; }
		}

		public event EventHandler DeleteFact
		{
			add{ deleteFact_ += value; }
			remove { deleteFact_ -= value; }
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Supplies DatesTable for date formatting; it is not the grid's binding source, which is
		/// the Facts table.
		/// </summary>
		AlroNorSetTM	dataSet_;

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AlroNorSetTM FactsAndDatesDataSet
		{
			get { return dataSet_; }
			set 
			{
				// Selections are cleared before the swap, and the grid is then rebound to the
				// current Facts table rather than to a table taken from the new data set.
				this.ClearSelections();
				dataSet_ = value;
				DataSource = Facts; 
			}
		}

		DataTable		dtfacts;

		public DataTable Facts
		{
			get { return dtfacts; }
			set 
			{ 
				dtfacts = value;
				DataSource = value; 
			}
		}

		public AlroNorSetTM.datesDataTable DatesTable
		{
			// Dereferences dataSet_, so FactsAndDatesDataSet must be set before date cells are
			// drawn; otherwise the null access is caught in Model_QueryCellFormattedText and the
			// cell shows "- Error -".
			get { return dataSet_.dates; }
		}

		public int SumOfRowsHeight
		{
			get
			{
				// The range starts at header row 0 and ends at index Facts.Rows.Count, because
				// data rows are numbered from 1 (see SelectedFacts).
				return this.Model.RowHeights.GetTotal( 0,Facts.Rows.Count);
			}
		}

		#endregion properties

		public FactsDataGrid()
		{
			InitializeComponent();
			this.SelectionDeselected += new EventHandler(FactsDataGrid_SelectionDeselected);
			this.Model.SelectionChanged += new Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventHandler(this.Model_SelectionChanged);			
			// Right clicks also select cells, so a right click on an unselected row selects it
			// before OnMouseUp builds the menu from SelectedFacts.
			this.Model.Options.SelectCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.Left | System.Windows.Forms.MouseButtons.Right;
			
			this.Model.QueryColWidth +=new GridRowColSizeEventHandler(Model_QueryColWidth);			
			this.Model.QueryCellFormattedText +=new GridCellTextEventHandler(this.Model_QueryCellFormattedText);			
		}

		#region private methods

		/// <summary>
		/// Builds the bound columns (Collection, Label, Description, FactDate) and the header and
		/// standard styles, and wires double-click and cell activation. The FactDates style
		/// description on the date column is the marker that Model_QueryCellFormattedText matches.
		/// Any exception is shown through ErrorReportForm rather than thrown out of the
		/// constructor.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				this.colFactDescription = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
				this.colFactValue = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
				this.colCollection = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
				this.colDates = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
				((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
				// 
				// colFactDescription
				// 
				this.colFactDescription.HeaderText = "Fact Label";
				this.colFactDescription.MappingName = "Label";
				this.colFactDescription.ReadOnly = false;
				this.colFactDescription.StyleInfo.CellType = "Static";
				this.colFactDescription.StyleInfo.Clickable = false;
				// 
				// colFactValue
				// 
				this.colFactValue.HeaderText = "Fact Description";
				this.colFactValue.MappingName = "Description";
				this.colFactValue.ReadOnly = false;
				this.colFactValue.StyleInfo.CellType = "Static";
				this.colFactValue.StyleInfo.Clickable = false;
				// 
				// colCollection
				// 
				this.colCollection.HeaderText = "Collection";
				this.colCollection.MappingName = "CollectionName";
				this.colCollection.StyleInfo.CellType = "Static";
				this.colCollection.StyleInfo.CellValueType = null;
				// 
				// colDates
				// 
				this.colDates.HeaderText = "Date";
				this.colDates.MappingName = "FactDate";
				this.colDates.StyleInfo.Description = "FactDates";
				// 
				// gridBaseStyle1
				// 
				gridBaseStyle1.Name = "Header";
				gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid, System.Drawing.Color.Black, Syncfusion.Windows.Forms.Grid.GridBorderWeight.Thick);
				gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
				gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
				gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid, System.Drawing.Color.Black, Syncfusion.Windows.Forms.Grid.GridBorderWeight.Thick);
				gridBaseStyle1.StyleInfo.CellType = "Header";
				gridBaseStyle1.StyleInfo.Font.Bold = true;
				gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightSkyBlue);
				gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
				// 
				// gridBaseStyle2
				// 
				gridBaseStyle2.Name = "Column Header";
				gridBaseStyle2.StyleInfo.AutoSize = false;
				gridBaseStyle2.StyleInfo.BaseStyle = "Header";
				gridBaseStyle2.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
				gridBaseStyle2.StyleInfo.CellType = "ColumnHeaderCell";
				gridBaseStyle2.StyleInfo.Enabled = false;
				gridBaseStyle2.StyleInfo.Font.Bold = false;
				gridBaseStyle2.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
				gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
				// 
				// gridBaseStyle3
				// 
				gridBaseStyle3.Name = "Row Header";
				gridBaseStyle3.StyleInfo.BaseStyle = "Header";
				gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
				// 
				// gridBaseStyle4
				// 
				gridBaseStyle4.Name = "Standard";
				gridBaseStyle4.StyleInfo.CheckBoxOptions.CheckedValue = "True";
				gridBaseStyle4.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
				gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
				// 
				// this
				// 
				this.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
                                                                                                  gridBaseStyle1,
                                                                                                  gridBaseStyle2,
                                                                                                  gridBaseStyle3,
                                                                                                  gridBaseStyle4});
				this.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
                                                                                                        this.colCollection,
                                                                                                        this.colFactDescription,
                                                                                                        this.colFactValue,
                                                                                                        this.colDates});
				this.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
				this.Properties.RowHeaders = false;
				this.ResizeColsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeAll | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders;
				this.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.SingleClick;
				this.ThemesEnabled = true;
				this.VerticalThumbTrack = true;
				this.CellDoubleClick += new GridCellClickEventHandler(this.FactsDataGrid_CellDoubleClick);
				this.CurrentCellActivating += new GridCurrentCellActivatingEventHandler(FactsDataGrid_CurrentCellActivating);
				((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		#endregion private

		#region overrides

		/// <summary>
		/// Acts only on data rows (RowIndex above the header row 0) with the left button. It passes
		/// the first selected fact, which comes from SelectedFacts and not from the clicked cell's
		/// index.
		/// </summary>
		private void FactsDataGrid_CellDoubleClick(object sender, GridCellClickEventArgs e)
		{
			if (e.RowIndex > 0 
				&& e.MouseEventArgs.Button == System.Windows.Forms.MouseButtons.Left
				&& factsRowDoubleClicked_!=null)
			{
				System.Data.DataRow[] selFacts = this.SelectedFacts;
				if (selFacts.Length>0)
				{	
					factsRowDoubleClicked_(sender,new FactsRowSelectedArgs(selFacts[0]));				
				}
			}
		}

		/// <summary>
		/// Only column 1 may become the current cell. Activation anywhere else is moved to column
		/// 0, where row headers are turned off, so the bound text columns are not entered for
		/// editing.
		/// </summary>
		private void FactsDataGrid_CurrentCellActivating(object sender, GridCurrentCellActivatingEventArgs e)
		{
			if (e.ColIndex != 1)
			{
				e.ColIndex = 0;
			}
		}
				  
		/// <summary>
		/// Right button only: the menu and its submenus are rebuilt and two database queries are
		/// run on each release, and base handling is skipped. "Edit Fact" appears only for a single
		/// selection, and the delete text changes with the count. A deck or assignment submenu is
		/// filled only when its query returns rows; otherwise it is shown empty.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
			{
				ContextMenu mnu = new ContextMenu();
			
				bool bIsMultiple = SelectedFacts.Length>1;

				mnu.MenuItems.Add("Create Flash Card Deck",new EventHandler(this.CreateDeck));
				
				MenuItem aMenu = new MenuItem("Add item to Flash Card Deck");
				mnu.MenuItems.Add(aMenu);
				DataTable decksTable = new DataTable();
				string sql = " SELECT Id,Name FROM dbo.DeckMaster (NOLOCK)";
				decksTable = DataAccess.GetDataSetTM(sql);
 				
				ArrayList arrDeckmenuItems = new ArrayList();
				foreach(DataRow rw in decksTable.Rows)
				{
					// Each deck item carries its whole DataRow in Data, and OnDeckItemClick reads
					// the row's Id from it.
					StatefulMenuItem mi = new StatefulMenuItem(rw["Name"].ToString());
					mi.Data = rw;
					mi.Click += new EventHandler(this.OnDeckItemClick);
					arrDeckmenuItems.Add(mi);
				}

				if (decksTable.Rows.Count > 0)
				{
					aMenu.MenuItems.AddRange((MenuItem[])arrDeckmenuItems.ToArray(typeof(MenuItem) ));
				}

				mnu.MenuItems.Add( "-" );
				mnu.MenuItems.Add("Add Fact",new EventHandler(this.AddFact));
				
				if (!bIsMultiple)
				{
					mnu.MenuItems.Add("Edit Fact",new EventHandler(this.EditFact));
				}

				mnu.MenuItems.Add( bIsMultiple ? "Delete Selected Facts" : "Delete Fact",new System.EventHandler(this.DeleteSelectedFacts) );
				mnu.MenuItems.Add( "-" );
				
				MenuItem addDetailMenu = new MenuItem( bIsMultiple ? "Add Detail to ALL selected facts" : "Add Detail");
				
				
				DataTable dt = DataAccess.GetAssignments(true,false);

				MenuItem assignmentsMenu = new MenuItem("Associate with Assignment");
				mnu.MenuItems.Add(assignmentsMenu);
		
				ArrayList arrmenuItems = new ArrayList();
				
				MenuItem menu;

				foreach(DataRow row in dt.Rows)
				{
					// The assignment row rides on the item, and AssignmentSelctedFromMenu reads
					// its Assign_key.
					menu = new StatefulMenuItem(row["Assignment"].ToString()); 
					((StatefulMenuItem)menu).Data = row;
					menu.Click += new EventHandler(this.AssignmentSelctedFromMenu);
					arrmenuItems.Add(menu);
				}

				if (dt.Rows.Count > 0)
				{
					assignmentsMenu.MenuItems.AddRange((MenuItem[])arrmenuItems.ToArray(typeof(MenuItem) ));
				}

				mnu.Show(this, new Point(e.X, e.Y));
			}
			else
			{
				base.OnMouseUp(e);
			}
		
		}		

		protected override void OnCellMouseDown(GridCellMouseEventArgs e) 
		{
			base.OnCellMouseDown(e);
		}
		
		/// <summary>
		/// A right press on a row that is already selected returns without calling base. This keeps
		/// a multi-row selection intact for the context menu. A right press on an unselected row,
		/// or outside any cell, goes to base and changes the selection as usual.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
			{
				Point pp = new Point(e.X,e.Y);
				int col,row;
				if (this.PointToRowCol(pp,out row,out col))
				{
					GridRangeInfoList arrSelRanges = null;
					GridRangeInfo ri = Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(row);
					
					this.Selections.GetSelectedRanges(out arrSelRanges,false);
					
					if (this.Selections.GetSelectedRows(true,false).GetRangesContaining(ri).Count>0)
					{
						return;
					}
					else
					{
						base.OnMouseDown(e);
					}
				}
				else
				{
					base.OnMouseDown(e);
				}
			}
			else
			{
				base.OnMouseDown(e);
			}		
		}

		#endregion overrides

		private void FactsDataGrid_CellClick(object sender, GridCellClickEventArgs e)
		{		
		}

		/// <summary>
		/// The cast requires DataSource to be a factsDataTable. Any other table throws, and the
		/// error is reported and an empty array is returned.
		/// </summary>
		public AlroNorSetTM.factsRow[] AllFacts
		{
			get
			{
				ArrayList arrfacts = new ArrayList();
				try
				{
					// gets all the facts in the DataSource, not just those in SELECT statement
					arrfacts.AddRange( ((AlroNorSetTM.factsDataTable)DataSource).Rows);
				}
				catch(Exception ex)
				{
					ErrorReportForm.ShowDialog(string.Empty,ex);
				}
				return (AlroNorSetTM.factsRow[])arrfacts.ToArray(typeof(AlroNorSetTM.factsRow));
			}
		}
		
		/// <summary>
		/// Grid row i maps to DefaultView index i-1 because row 0 is the header, so the view's sort
		/// and filter decide which DataRow is returned. For example, a selection of grid rows 2 to
		/// 4 yields view rows 1, 2 and 3. If an exception occurs partway, the rows gathered so far
		/// are still returned.
		/// </summary>
		public System.Data.DataRow[] SelectedFacts
		{
			get
			{
				GridRangeInfoList rows = Selections.GetSelectedRows( true, false) ;
				ArrayList arrSelectedFacts =new ArrayList();
				try
				{
					foreach(Syncfusion.Windows.Forms.Grid.GridRangeInfo ri in rows)
					{
						for (int i=ri.Top; i<=ri.Bottom ;i++)
						{
							// gets only those rows visible in the SELECT statement. 
							DataView dv = ((DataTable)DataSource).DefaultView;
							DataRowView dvv = dv[ i-1 ];
							arrSelectedFacts.Add( dvv.Row );
						}
					}
				}
				catch(Exception ex)
				{
					ErrorReportForm.ShowDialog(string.Empty,ex);
				}
				return (System.Data.DataRow[])arrSelectedFacts.ToArray(typeof(System.Data.DataRow));
			}
		}

		/// <summary>
		/// The menu handler deletes nothing itself; it only raises DeleteFact so the host can
		/// decide.
		/// </summary>
		protected void DeleteSelectedFacts(object sender, EventArgs args)
		{
			try
			{
				if(deleteFact_!=null)
				{
					deleteFact_(this,System.EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}
				
		/// <summary>
		/// Selected rows are copied before the selection is cleared, and facts outside the General
		/// collection are first removed from the dynamic table named by their CollectionName. A
		/// DataAccess exception is not caught here: it leaves the loop partly done and propagates
		/// after the finally block resumes layout and change events.
		/// </summary>
		public void DeleteSelectedFacts()
		{
			if (SelectedFactsKeys.Length==0)
			{
				MessageBox.Show("There are no selected facts!","Can't delete");
				return;
			}
			if (MessageBox.Show("Are you sure you want to delete the selected facts?","Confirm Delete",MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					this.Model.SuspendChangeEvents();
					this.SuspendLayout();

					// will throw exceptions if this is not done this way
					DataRow[] arrFacts = SelectedFacts;
					ClearSelections();
					foreach(DataRow fact in arrFacts)
					{
						// need to delete from Dynamic tables if not in the General collection
						if (!fact["CollectionName"].ToString().Equals("General"))
						{
							DataAccess.DeleteFromDynamicTable(fact["CollectionName"].ToString(),Convert.ToInt32(fact["Id"]));
						}
						// then delete the fact
						DataAccess.DeleteFact(Convert.ToInt32(fact["Id"]));
					}
				}
				finally
				{					
					this.ResumeLayout(true);
					this.Model.ResumeChangeEvents();
				}
			}
		}

		/// <summary>
		/// Refuses with a message on an empty selection, and otherwise passes the first selected
		/// row to EditFactRequest subscribers.
		/// </summary>
		protected void EditFact(object sender, EventArgs args)
		{
			try
			{
				if (SelectedFactsKeys.Length==0)
				{
					MessageBox.Show("There are no selected facts!","Can't Edit");
					return;
				}
				else if (factRowEditRequest_ != null)
				{
					this.factRowEditRequest_(this,new FactsRowSelectedArgs(this.SelectedFacts[0]));
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		protected void AddFact(object sender, EventArgs args)
		{
			try
			{
				if(factAddRequest_!=null)
				{
					factAddRequest_(this,System.EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		protected void CreateDeck(object sender, EventArgs args)
		{
			try
			{
				if(createDeck_!=null)
				{
					createDeck_(this,System.EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// Associates the clicked deck's Id with each selected fact key in turn. An exception ends
		/// the loop and is reported, and associations already made stay in place.
		/// </summary>
		private void OnDeckItemClick(object sender, EventArgs e)
		{
			try
			{
				if (SelectedFactsKeys.Length==0)
				{
					MessageBox.Show("There are no selected facts!","Can't add fact to Deck");
					return;
				}

				foreach(int key in SelectedFactsKeys)
				{
					DataRow row = (DataRow)((StatefulMenuItem)sender).Data;
					DataAccess.GetAssociationToDeck(	Convert.ToInt32(row["Id"]),key);
				}				
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}
		
		/// <summary>
		/// Has no empty-selection check: with nothing selected the loop does no work, yet
		/// AssociatedWithAssignment is still raised.
		/// </summary>
		protected void AssignmentSelctedFromMenu(object sender, EventArgs args)
		{
			try
			{
				foreach(int key in SelectedFactsKeys)
				{
					DataRow row = (DataRow)((StatefulMenuItem)sender).Data;
					DataAccess.InsUpdFactAssignment(key,Convert.ToInt32(row["Assign_key"]));
				}

				if (factAssociated!=null)
				{
					factAssociated(this,System.EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		protected void AddDetailSelectedFromMenu(object sender, EventArgs args)
		{
			try
			{
				StatefulMenuItem m1 = (StatefulMenuItem)sender;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}		
		}

		/// <summary>
		/// Recomputes SelectedFacts on each access and converts each row's Id. If a conversion
		/// fails, the remaining entries keep the default 0.
		/// </summary>
		public int[] SelectedFactsKeys
		{
			get
			{
				DataRow[] arSelectedFacts = this.SelectedFacts;
				int[] arr = new int[arSelectedFacts.Length];
				try
				{
					for (int i=0;i<arSelectedFacts.Length;i++)
					{
						arr[i] = Convert.ToInt32(arSelectedFacts[i]["Id"]);
					}
				}
				catch(Exception ex)
				{
					ErrorReportForm.ShowDialog(string.Empty,ex);
				}
				return arr;
			}
		}

		#region Model delegates

		/// <summary>
		/// FactsRowDeselected is raised here only when no selected rows remain.
		/// </summary>
		private void FactsDataGrid_SelectionDeselected(object sender, EventArgs e)
		{
			try
			{
				if (this.SelectedFacts.Length <= 0 && factsRowDeselected_ != null)
				{
					factsRowDeselected_(this,System.EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// A non-empty changed range sends the whole current selection from SelectedFacts, not just
		/// e.Range; an empty range raises FactsRowDeselected.
		/// </summary>
		private void Model_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			try
			{
				if( !e.Range.IsEmpty)
				{
					if (factsSelected_ != null)
					{
						factsSelected_(this,new FactsRowsSelectedArgs(SelectedFacts));
					}
				}
				else if (factsRowDeselected_ !=null)
				{
					factsRowDeselected_(this,System.EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// Only cells marked FactDates whose value is an int are handled; other values keep the
		/// grid's default text. The key is looked up in DatesTable: a missing row shows " ? ", and
		/// an approximate date is prefixed with "~".
		/// </summary>
		private void Model_QueryCellFormattedText(object sender, GridCellTextEventArgs e)
		{
			try
			{
				if (e.Style.Description == "FactDates" && e.Value != System.DBNull.Value && e.Value is int)
				{
					try
					{
						AlroNorSetTM.datesRow dateRow = DatesTable.FindByDate_Key((int)e.Value);
						if (dateRow == null)
						{
							e.Text = " ? ";
						}
						else
						{
							e.Text = (dateRow.Is_Approx ? "~" : "") + FuzzyDateFormatter.FormatDate(dateRow);
						}
					}
					catch(Exception)
					{
						e.Text = "- Error -";
					}
					e.Handled = true;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}
		
		/// <summary>
		/// Columns 1 and 4 are fixed at 80 and 100, and columns 2 and 3 split what is left of the
		/// client width, with any odd pixel going to column 3. For example, a width of 581 leaves
		/// 401, giving 200 and 201. Other column indices are left to the grid's default.
		/// </summary>
		private void Model_QueryColWidth(object sender, GridRowColSizeEventArgs e)
		{
			try
			{
				switch(e.Index)
				{
					case 1:
						e.Size = 80;
						e.Handled = true;
						break;
					case 4:
						e.Size=100;
						e.Handled = true;
						break;
					default:
						int width = this.ClientRectangle.Width - Model.ColWidths.GetSize(COL_DROPDOWN) - Model.ColWidths.GetSize(COL_DATE);
						switch(e.Index)
						{
							case 2:
								e.Size = width/2;
								e.Handled = true;
								break;
							case 3:
								e.Size = width - (int)(width/2);
								e.Handled = true;
								break;
						}
						break;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}
		
		#endregion Model delegates
	}

	/// <summary>
	/// Event data that holds the selected-row array reference exactly as it is passed in.
	/// </summary>
	public class FactsRowsSelectedArgs
	{
		protected DataRow[] selectedRows_;

		public FactsRowsSelectedArgs(DataRow[] selectedRows)
		{
			selectedRows_ = selectedRows;
		}

		public DataRow[] SelectedFacts
		{
			get{ return selectedRows_; }
		}
	}

	/// <summary>
	/// Event data for a single fact row, used for edit requests and double-clicks.
	/// </summary>
	public class FactsRowSelectedArgs
	{
		protected DataRow selectedRow_;

		public FactsRowSelectedArgs(DataRow selectedRow)
		{
			selectedRow_ = selectedRow;
		}

		public DataRow SelectedFact
		{
			get{ return selectedRow_; }
		}
	}
}
