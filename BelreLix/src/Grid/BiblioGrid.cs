/*
 * A Syncfusion data-bound grid that lists rows of the biblio table of an AlroNorSetTM data set, or
 * of a separately supplied search-result table, and raises its own events for selection,
 * double-click and context-menu actions. Columns are either the fixed type/title/authors set or
 * are built per publication type from the publication definitions, and both paths end by assigning
 * CitationsAndDatesDataSet, which clears the selection and rebinds. Selected grid rows become data
 * rows by indexing Citations.DefaultView at grid row minus one, because grid row 0 is the column
 * header. Integer type and date-key cells are turned into text while the grid draws, keyed on each
 * column's style Description.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using AlroNor;
using AlroNor.PublicationDefinitions;
using System.Data;
using CalvaZo;

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;

namespace BelreLix.Grid
{
	/// <summary>
	/// Summary description for BiblioGrid.
	/// </summary>
	public class BiblioGrid : Syncfusion.Windows.Forms.Grid.GridDataBoundGrid
	{
		/// <summary>
		/// Backing delegates for the public events below; each is raised only after a null check,
		/// so an event with no subscribers is simply skipped.
		/// </summary>
		private event CitationsSelectedHandler citationsSelected_;
		private event CitationSelectedHandler citationDoubleClicked_;
		private event PubTypeSelectedHandler addCitationRequest_;
		private event EventHandler copyCitationsToClipboardRequest_;
		private event EventHandler citationsDeselected_;
		private event CitationSelectedHandler editCitationRequest_;

		
		/// <summary>
		/// Only the SetLOCResults setter changes this, to true. It decides whether a double-click
		/// reads the bound search table instead of Citations.
		/// </summary>
		private bool isLocSearch = false;
		
		
		
		/// <summary>
		/// Off by default, so OnMouseUp shows no context menu until a caller enables it.
		/// </summary>
		private bool enableContextMenu_;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcPublicationType;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcTitle;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcAuthors;

		/// <summary>
		/// Maps each "Add Reference" sub-menu item to its PubTypeDefinition. It is rebuilt on every
		/// right mouse-up and read by AddCitation to learn which type was clicked.
		/// </summary>
		private Hashtable publicationTypeLookup_;

		private AlroNorSetTM dataSet_;


		public BiblioGrid()
		{
			InitializeComponent();

			// Binds the empty biblio table of a new data set with the default columns, so dataSet_
			// is non-null before any grid event handler can read Citations or DatesTable.
			this.SetCitations(new AlroNorSetTM().biblio, false);
			Model.SelectionChanged += new GridSelectionChangedEventHandler(this.Model_SelectionChanged);
			
			// handle layout events
			Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.Model_QueryColWidth);
			Model.QueryCellFormattedText += new GridCellTextEventHandler(Model_QueryCellFormattedText);
		
		}

		public AlroNorSetTM CitationsAndDatesDataSet 
		{
			get { return dataSet_; }
			set 
			{
				// Clearing first raises CitationsDeselected, so listeners drop rows from the old
				// set before the data source changes.
				this.ClearSelections();
				this.dataSet_ = value; 
				this.dataSet_.biblio.RowChanged += new DataRowChangeEventHandler(biblio_RowChanged);
				// Must follow the assignment, since Citations reads dataSet_.
				this.DataSource = Citations;
			}
		}

		public DataTable SetLOCResults 
		{
			get { return (DataTable)this.DataSource; }
			set 
			{
				this.ClearSelections();
				// dataSet_ is left as it was, so Citations and SelectedCitations still refer to
				// the previous data set while this table is shown.
				isLocSearch = true;
				this.DataSource = value;
			}
		}

		public AlroNorSetTM.datesDataTable DatesTable 
		{
			get { return dataSet_.dates; }
		}
		public AlroNorSetTM.biblioDataTable Citations 
		{ 
			get { return dataSet_.biblio; }
		} 
		public int CitationCount 
		{
			get 
			{
				if (dataSet_ != null)
				{
					// Rows.Count also counts rows marked deleted until their changes are accepted.
					return Citations.Rows.Count; 
				}
				else
				{
					return 0;
				}
			}
		}

		public bool EnableContextMenu { get { return enableContextMenu_; } set { enableContextMenu_ = value; } }

		/// <summary>
		/// Model_QueryCellFormattedText relies on the type column's Description "PublicationType".
		/// Whole-row, multi-extended selection with editing and add-new turned off makes the grid a
		/// read-only list.
		/// </summary>
		private void InitializeComponent()
		{
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
            this.gbcPublicationType = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcTitle = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcAuthors = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // gbcPublicationType
            // 
            this.gbcPublicationType.HeaderText = "Type";
            this.gbcPublicationType.MappingName = "Ref_type_ID";
            this.gbcPublicationType.StyleInfo.Description = "PublicationType";
            // 
            // gbcTitle
            // 
            this.gbcTitle.MappingName = "Title";
            // 
            // gbcAuthors
            // 
            this.gbcAuthors.MappingName = "Authors";
            // 
            // BiblioGrid
            // 
            this.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.DblClickOnCell;
            this.AllowResizeToFit = false;
            this.AllowSelection = (Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend);
            this.AlphaBlendSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            gridBaseStyle1.Name = "Header";
            gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.CellType = "Header";
            gridBaseStyle1.StyleInfo.Font.Bold = true;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            gridBaseStyle2.Name = "Column Header";
            gridBaseStyle2.StyleInfo.BaseStyle = "Header";
            gridBaseStyle2.StyleInfo.CellType = "ColumnHeaderCell";
            gridBaseStyle2.StyleInfo.Enabled = true;
            gridBaseStyle2.StyleInfo.Font.Bold = false;
            gridBaseStyle2.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridBaseStyle3.Name = "Row Header";
            gridBaseStyle3.StyleInfo.BaseStyle = "Header";
            gridBaseStyle3.StyleInfo.CellType = "RowHeaderCell";
            gridBaseStyle3.StyleInfo.Enabled = false;
            gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle4.Name = "Standard";
            gridBaseStyle4.StyleInfo.CellType = "Static";
            gridBaseStyle4.StyleInfo.CheckBoxOptions.CheckedValue = "True";
            gridBaseStyle4.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            this.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
                        gridBaseStyle1,
                        gridBaseStyle2,
                        gridBaseStyle3,
                        gridBaseStyle4});
            this.EnableAddNew = false;
            this.EnableEdit = false;
            this.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
                        this.gbcPublicationType,
                        this.gbcTitle,
                        this.gbcAuthors});
            this.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.Properties.BackgroundColor = System.Drawing.Color.White;
            this.Properties.MarkColHeader = false;
            this.Properties.RowHeaders = false;
            this.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayOnLostFocus;
            this.SmoothControlResize = false;
            this.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.SingleClick;
            this.ResizeColsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineBounds | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.IgnoreHeaders;
            this.ResizeRowsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineBounds | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.IgnoreHeaders;
            gridStyleInfo1.AutoSize = true;
            gridStyleInfo1.WrapText = true;
            this.TableStyle = gridStyleInfo1;
            this.VerticalThumbTrack = true;
            this.CurrentCellKeyUp += new System.Windows.Forms.KeyEventHandler(this.BiblioGrid_CurrentCellKeyUp);
            this.Enter += new System.EventHandler(this.BiblioGrid_Enter);
            this.CurrentCellActivating += new Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventHandler(this.BiblioGrid_CurrentCellActivating);
            this.Resize += new System.EventHandler(this.BiblioGrid_Resize);
            this.CellDoubleClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.BiblioGrid_CellDoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

        public void SetCitations(AlroNorSetTM.biblioDataTable citations, bool usePolymorphicColumns)
		{
			try
			{
				// An empty table takes the else branch even when polymorphic columns are
				// requested.
				if (usePolymorphicColumns && citations.Rows.Count > 0 )
				{
					bool allTypesTheSame = true;
					// -1 marks "no type seen yet". For types 3, 3, 5 the scan stops at 5 and
					// throws, but for 3, 3 it builds the columns of type 3.
					int typeid = -1;
                    foreach (AlroNorSetTM.biblioRow row in citations.Rows)
					{
						if (typeid == -1)
						{
							typeid = row.Ref_type_ID;
						}
						else
						{
							if (typeid != row.Ref_type_ID)
							{
								allTypesTheSame = false;
								break;
							}
						}
					}
					if (allTypesTheSame == false)
						throw new Exception("Error!");
					SetColumnsForCitationType(typeid, citations);
				}
				else
				{
					GridBoundColumns.Clear();
					GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] { this.gbcPublicationType, this.gbcTitle, this.gbcAuthors});
					// The rows are bound through their owning data set, not the table itself, so
					// the dates table comes along for the formatter.
					CitationsAndDatesDataSet = (AlroNorSetTM)citations.DataSet;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

        /// <summary>
        /// Displays the columns that are appropriate to the citations set (gets from DB)
        /// </summary>
		public void SetBiblioType(int citationType)
		{
			try
			{
                // Loads every citation of that type from the database and binds them with that
                // type's columns, replacing the current data set.
                BiblioDB db = new AlroNor.BiblioDB();
                AlroNorSetTM.biblioDataTable citations = db.GetCitationsByType(citationType);
				SetColumnsForCitationType(citationType, citations);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

        private void SetColumnsForCitationType(int publicationType, AlroNorSetTM.biblioDataTable citations)
		{
			try
			{
                // Suspending binding, layout and change events lets the grid rebuild all columns
                // at once instead of reacting to each one.
                BeginUpdate();
                Binder.SuspendBinding();
                SuspendLayout();
				Model.SuspendChangeEvents();

				// Removes the default trio too, so Model_QueryColWidth switches to equal widths.
				GridBoundColumns.Clear();


				foreach(PubTypeField field in AlroNor.PublicationDefinitions.PublicationDefinitions.Definitions.LookupByUID(publicationType).Fields)
				{
					
						if (field.ShowColumn == true)
						{
							// A second field with an already-used column name is reported and
							// skipped, so the first such field keeps the column.
							if (GridBoundColumns.Contains(field.ColumnName))
							{
								System.Windows.Forms.MessageBox.Show("duplicate citation type for type " + field.CitationFieldDataType + " [" + field.ColumnName + "]");
								continue; // don't show it in our grid
							}
            
							if (field.CitationFieldDataType == CitationFieldDataType.DateReference)
							{
								Syncfusion.Windows.Forms.Grid.GridBoundColumn column = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
								column.MappingName = field.ColumnName;
								column.HeaderText = field.FieldHeading;
								column.StyleInfo.CellType = "Static";
								// "DateReference" is the marker Model_QueryCellFormattedText uses
								// to turn the stored integer key into a formatted date.
								column.StyleInfo.Description = "DateReference";
								column.StyleInfo.DataSource = ((AlroNorSetTM)citations.DataSet).dates;
								column.StyleInfo.ValueMember = "Date_Key";
								column.ReadOnly = true;
								GridBoundColumns.Add(column);
								continue;
							}

							Syncfusion.Windows.Forms.Grid.GridBoundColumn c = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
							c.MappingName = field.ColumnName;
							c.HeaderText = field.FieldHeading;
							c.ReadOnly = true;
							GridBoundColumns.Add(c);
						}
				}
			}
			finally
			{
			
				// Resumes in the reverse order of suspension. Being in finally, this also runs if
				// the definition lookup throws, and the exception then reaches the caller's catch.
				Model.ResumeChangeEvents();
				Binder.ResumeBinding();
				ResumeLayout();
				EndUpdate();
                Refresh();

				// Binding happens after columns exist; it also runs on failure, so the data set is
				// bound even with a partial column list.
				CitationsAndDatesDataSet = (AlroNorSetTM)citations.DataSet;
			}
		}

		public AlroNorSetTM.biblioRow[] SelectedCitations 
		{ 
			get
			{
				// Each range spans whole rows. For selected grid rows 2 to 4, the loop adds view
				// rows 1, 2 and 3.
				GridRangeInfoList selectedrows = Selections.GetSelectedRows(true, false);

				ArrayList retval = new ArrayList();
				foreach(GridRangeInfo rng in selectedrows)
				{
					// Skips a range whose bottom is the header row, and returns an empty array
					// when the view has no rows.
					if (rng.Bottom !=0 && Citations.DefaultView.Count > 0)
					{		
						for(int gridrow = rng.Top; gridrow <= rng.Bottom; gridrow++)
						{
							
							DataView dv = Citations.DefaultView;
							// Grid row minus one because grid row 0 is the column header; grid
							// order is assumed to match the default view's sort.
							DataRowView rowView = dv[gridrow-1];
							retval.Add(rowView.Row);
						}
					}
				}
				return (AlroNorSetTM.biblioRow[])retval.ToArray(typeof(AlroNorSetTM.biblioRow));

			}
		}

		public int[] SelectedCitationsKeys {
			get
			{
				AlroNorSetTM.biblioRow[] selected = SelectedCitations;
				int[] selectedKeys = new int[selected.Length];
				for(int i = 0; i < selected.Length; i++)
				{
					// Keys follow the order of SelectedCitations.
					selectedKeys[i] = ((AlroNorSetTM.biblioRow)selected[i]).Ref_key;
				}
				return selectedKeys;
			}
		}
		
		/// <summary>
		/// Raised by AddCitation with the publication type picked in the context menu.
		/// </summary>
		public event PubTypeSelectedHandler AddCitationRequest
		{
			add
			{
				addCitationRequest_ += value;
			}
			remove
			{
				addCitationRequest_ -= value;
			}
		}

		/// <summary>
		/// Raised from Model_SelectionChanged with the whole current selection, not just the
		/// changed range.
		/// </summary>
		public event CitationsSelectedHandler CitationsSelected
		{
			add
			{
				this.citationsSelected_ += value;
			}
			remove
			{
				this.citationsSelected_ -= value;
			}
		}

		/// <summary>
		/// Raised when the selection becomes empty, by ClearSelections, and on Escape.
		/// </summary>
		public event EventHandler CitationsDeselected
		{
			add
			{
				citationsDeselected_ += value;
			}
			remove
			{
				citationsDeselected_ -= value;
			}
		}

		/// <summary>
		/// In search-result mode the args come from the DataRow constructor, so only SelectedLOCRow
		/// is set.
		/// </summary>
		public event CitationSelectedHandler CitationDoubleClicked
		{
			add
			{
				this.citationDoubleClicked_ += value;
			}
			remove
			{
				this.citationDoubleClicked_ -= value;
			}
		}

		public event CitationSelectedHandler EditCitationRequest
		{
			add
			{
				editCitationRequest_ += value;
			}
			remove
			{
				editCitationRequest_ -= value;
			}
		}

		/// <summary>
		/// Carries EventArgs.Empty, so a handler must read SelectedCitations from the grid itself.
		/// </summary>
		public event EventHandler CopyCitationsToClipboardRequest
		{
			add
			{
				copyCitationsToClipboardRequest_ += value;
			}
			remove
			{
				copyCitationsToClipboardRequest_ -= value;
			}
		}

		private void Model_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			try
			{
				if (e.Range.IsEmpty == false)
				{
					if (citationsSelected_ != null)
					{
						// Recomputes the full selection rather than using e.Range.
						citationsSelected_(this, new CitationsSelectedArgs(this.SelectedCitations));
					}
				}
				else
				{
					if (this.citationsDeselected_ != null)
					{
						citationsDeselected_(this, EventArgs.Empty);
					}
					return;
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}

		protected void ClearSelections()
		{
			try
			{
				this.Model.Selections.Clear();
				if (this.citationsDeselected_ != null)
				{
					// Raised even when nothing was selected.
					citationsDeselected_(this, EventArgs.Empty);
				}
				return;
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}

		private void BiblioGrid_CurrentCellActivating(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventArgs e)
		{
			// Moves activation to column 0 of the clicked row instead of the clicked data cell.
			e.ColIndex = 0;
		}

		private void BiblioGrid_CellDoubleClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			try	
			{
				// Row 0 is the header; only left double-clicks with a subscriber go on.
				if (e.RowIndex > 0 && e.MouseEventArgs.Button == MouseButtons.Left && this.citationDoubleClicked_ != null)
				{
					if (isLocSearch)
					{
						// Reads the view of the bound search table, whose rows are plain DataRows,
						// not biblio rows.
						citationDoubleClicked_(sender,new CitationSelectedArgs(this.SetLOCResults.DefaultView[e.RowIndex-1].Row));
					}
					else
					{
						DataView dataView = Citations.DefaultView;
						citationDoubleClicked_(sender,new CitationSelectedArgs((AlroNorSetTM.biblioRow)dataView[e.RowIndex-1].Row));
					}
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}


		protected override void OnMouseDown(MouseEventArgs e)	
		{
			try
			{
				if ((e.Button & MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
				{
					System.Drawing.Point clickedPoint = new System.Drawing.Point(e.X, e.Y);
					int r, c;
					if (this.PointToRowCol(clickedPoint, out r, out c))
					{
						GridRangeInfoList gril;
						GridRangeInfo gri = Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(r);
						Selections.GetSelectedRanges(out gril, false);
						// A right-click on a row already in the selection skips base handling, so
						// a multi-row selection survives for the context menu. A right-click
						// elsewhere lets the base select the clicked row.
						if (Selections.GetSelectedRows(true, false).GetRangesContaining(gri).Count <= 0)
						{
							base.OnMouseDown (e);
						}
					}
					else
					{
						base.OnMouseDown (e);
					}
				}
				else
				{
					base.OnMouseDown (e);
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

	


		public void DeleteSelectedCitations()
		{
			try
			{
				if (this.SelectedCitations.Length == 0)
				{
					MessageBox.Show("There are no selected references!", "Can't delete");
					return;
				}
				// SelectedCitations is re-read after confirmation, and foreach evaluates it once,
				// so the array is complete before any row is marked deleted.
				if (MessageBox.Show("Are you sure you want to delete the selected references?", "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					try
					{
						BeginUpdate();
						foreach (AlroNorSetTM.biblioRow row in this.SelectedCitations)
						{
							// Rows are only marked deleted in the data set; StoreCitations below
							// is what writes the deletions to the database.
							row.Delete();
						}
					}
					finally
					{
						EndUpdate(); // update the display again
						// The old selection indexes rows that are now gone from the default view.
						this.ClearSelections();
					}
					// Stores through a BiblioDB built on this grid's data set.
					BiblioDB db = new AlroNor.BiblioDB((AlroNorSetTM)Citations.DataSet);
					db.StoreCitations();
					
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			try
			{
				if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
				{
					if (this.EnableContextMenu)
					{

						// The menu is rebuilt on each right mouse-up, so labels follow the current
						// selection count. Right clicks never reach base.OnMouseUp.
						ContextMenu menu = new ContextMenu();

						bool isMultipleSelection = this.SelectedCitations.Length > 1;

						MenuItem addItem = new MenuItem("Add Reference", new EventHandler(this.AddCitation));
						menu.MenuItems.Add(addItem);

						publicationTypeLookup_ = new Hashtable();
						foreach (PubTypeDefinition pubType in AlroNor.PublicationDefinitions.PublicationDefinitions.Definitions)
						{
							MenuItem subAddItem = new MenuItem(pubType.PublicationType, new EventHandler(this.AddCitation));
							publicationTypeLookup_[subAddItem] = pubType;
							addItem.MenuItems.Add(subAddItem);
						}

						// With zero or one row selected, Edit is offered; EditCitation then
						// reports an empty selection.
						if (!isMultipleSelection)
						{
							menu.MenuItems.Add("Edit Reference", new EventHandler(this.EditCitation));
						}
						menu.MenuItems.Add(isMultipleSelection ? "Copy selected References to clipboard" : "Copy selected Reference to clipboard", new EventHandler(this.CopyCitationsToClipboard));
						menu.MenuItems.Add(isMultipleSelection ? "Delete Selected References" : "Delete Reference", new EventHandler(this.DeleteCitations));
						menu.MenuItems.Add("-");
						
				
						// Assignment rows are read fresh from the database every time the menu
						// opens.
						DataTable t = DataAccess.GetAssignments(true, false);
						
						// bind assignments to our menu
						{
							MenuItem menuDownload = new MenuItem("Associate with Assignment");
							menu.MenuItems.Add(menuDownload);
					
							ArrayList menuItems = new ArrayList();
							foreach (DataRow row in t.Rows)
							{
								StatefulMenuItem assignmentMI = new StatefulMenuItem(row["Assignment"].ToString());
								// The row is stored on the item so AssignmentSelctedFromMenu can
								// read its Assign_key.
								assignmentMI.Data = row;
								assignmentMI.Click += new EventHandler(this.AssignmentSelctedFromMenu);
								menuItems.Add(assignmentMI);
							}
							// add the menu items
							if (menuItems.Count > 0)
							{
								menuDownload.MenuItems.AddRange((MenuItem[])menuItems.ToArray(typeof(MenuItem)));
							}
						}
						menu.Show(this, new Point(e.X, e.Y));
					}
				}
				else
				{
					base.OnMouseUp (e);
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		protected void AssignmentSelctedFromMenu(Object sender, EventArgs args)
		{
			try
			{
				// Links each selected reference key to the assignment carried by the clicked item.
				// With no selection, nothing is written.
				foreach(int key in this.SelectedCitationsKeys)
				{
					DataRow assignment = (DataRow)((StatefulMenuItem)sender).Data;
					DataAccess.InsUpdRefAssignment(key, Convert.ToInt32(assignment["Assign_key"]));
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void BiblioGrid_CurrentCellKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			try
			{
				// Escape only notifies listeners; the grid's own selection is not cleared here.
				if (e.KeyCode == Keys.Escape)
				{
					if (citationsDeselected_ != null)
					{
						citationsDeselected_(this, EventArgs.Empty);
					}
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}
		protected void AddCitation(Object sender, EventArgs args)
		{
			try
			{
				if (addCitationRequest_ != null)
				{
					// A sender missing from the lookup, such as the top-level "Add Reference"
					// item, gives null, since a Hashtable returns null for a missing key.
					PubTypeDefinition pubType = (PubTypeDefinition)publicationTypeLookup_[sender];
					addCitationRequest_(this, new PubTypeSelectedArgs(pubType));
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		protected void EditCitation(Object sender, EventArgs args)
		{
			try
			{
				if (this.SelectedCitations.Length > 0)
				{
					if (editCitationRequest_ != null)
					{
						// Only the first selected row is passed on.
						editCitationRequest_(this, new CitationSelectedArgs( this.SelectedCitations[0]));
					}
				}
				else
				{
					MessageBox.Show("There are no selected references!", "Can't edit");
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		protected void CopyCitationsToClipboard(Object sender, EventArgs args)
		{
			try
			{
				if (copyCitationsToClipboardRequest_ != null)
				{
					copyCitationsToClipboardRequest_(this, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		protected void DeleteCitations(Object sender, EventArgs args)
		{
			try
			{
				DeleteSelectedCitations();
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}


		private void Model_QueryCellFormattedText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			try
			{
				// if this is a date reference - we need to translate it using fuzzy logic
				// it's an int, we need to display it differently
				if (e.Style.Description == "DateReference" && e.Value != System.DBNull.Value)
				{
					// Non-integer values fall through to default formatting. Inside, a key found
					// by FindByDate_Key is formatted by FuzzyDateFormatter.
					if (e.Value is int)
					{
						try
						{
							e.Text = CalvaZo.FuzzyDateFormatter.FormatDate(this.DatesTable.FindByDate_Key((int)e.Value));
						}
						catch(Exception ex)
						{
							MessageBox.Show(ex.ToString());
						}
						// Set even after a caught failure, so the text the grid shows is whatever
						// e.Text held then.
						e.Handled = true;
					}
				}
				if (e.Style.Description == "PublicationType" && e.Value != System.DBNull.Value)
				{
					if (e.Value is int)
					{
						try
						{
							// Turns the stored type id into its publication type name.
							e.Text = AlroNor.PublicationDefinitions.PublicationDefinitions.Definitions.LookupByUID((int)e.Value).PublicationType;
						}
						catch(Exception ex)
						{
							MessageBox.Show(ex.ToString());
						}
						e.Handled = true;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void BiblioGrid_Resize(object sender, EventArgs e)
		{

		}

		private void Model_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				// With no columns, default widths are kept.
				if (GridBoundColumns.Count > 0)
				{
					// With the type column present, index 1 gets 120 pixels and every other index
					// shares the rest. For a client width of 620 and 3 columns: 120, then (620 -
					// 120) / 2 = 250 each.
					if (GridBoundColumns.Contains(gbcPublicationType) == true)
					{
						if (e.Index == 1)
						{
							e.Size = 120;
						}
						else
						{
							e.Size = (ClientRectangle.Width - 120) / (GridBoundColumns.Count - 1);
						}
					}
					else
					{
						// Equal shares with integer division; 605 pixels over 4 columns gives 151
						// each.
						e.Size = ClientRectangle.Width / GridBoundColumns.Count;
					}
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void biblio_RowChanged(object sender, DataRowChangeEventArgs e)
		{

		}

		private void BiblioGrid_Enter(object sender, EventArgs e)
		{

		}

		
	}

}
