/*
 * Backs the assignment side of an outline window: websites, resources, citations and facts grids,
 * each loaded from the AlroNor data access layer by the current assignment key. The Init methods
 * attach grid event handlers and then call the matching Refresh method, which queries again and
 * rebinds the grid to a fresh DataView. Dragging a file or a browser link onto the tabs highlights
 * the selected tab; on drop, files go to the resource grid and links become new website rows
 * through AddUrl. AssociateAssignment moves the outline to another assignment key, records that
 * link in the database, saves, reopens and closes this form. Most handlers catch exceptions and
 * show them through ErrorReportForm instead of letting them reach the caller.
 */
namespace ZalriVio
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.IO;
	using System.Xml;
	using NetSpell.SpellChecker;
	using NetSpell.SpellChecker.Dictionary;
	using Syncfusion.Windows.Forms.Tools.XPMenus;
	using System.Collections.Generic;
	using Syncfusion.Windows.Forms.Tools;
	using Syncfusion.Windows.Forms.Grid;
	using BelreLix;
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraTreeList.Nodes;
	using AlroNor;
	using ZalriVio.SectionEnumerator;
	using DevExpress.XtraEditors.Repository;
	using CalvaZo;
	using SubSystems.TE;
	using DevExpress.XtraTreeList.Menu;
	using DevExpress.XtraTreeList;
using System.Xml.Schema;
using System.Drawing.Imaging;

	using System.Linq;
using SubSystems;
	using System.Text;
	using System.Diagnostics;
	
	#region Outliner
	/// <summary>
	/// The class for the outliner.
	/// </summary>
	public partial class OutlinerForm : System.Windows.Forms.Form , IOutlinerForm, IElneDorDocument 
	{
		#region fields

		/// <summary>
		/// Fixed grid column positions, numbered from 1 because column 0 of these grids is the row
		/// header.
		/// </summary>
		private const int COL_DROPDOWN = 1;
		private const int COL_DESCRIPTION = 2;
		private const int COL_VALUE = 3;
		private const int COL_DATE = 4;

		/// <summary>
		/// URL rows for the current assignment, filled by RefreshWebsites from table index 2 of the
		/// assignment data set; AddUrl binds to its DefaultView, so RefreshWebsites must have run
		/// before AddUrl.
		/// </summary>
		private DataTable assignment_urls;

		// Private variables
		private System.Windows.Forms.ColorDialog colorDlg;
		/// <summary>
		/// Dialog for opening folders.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		private TreeList2 treeOutline;
		private System.Windows.Forms.TextBox txtNodeTitle;
		private Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager mainFrameBarManager1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem3;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem4;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSaveOutline;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnOpenOutline;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPageSetup;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPrint;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmExit;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnNewOutline;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnPromoteNode;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDemoteNode;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem3;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnNewSubSection;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Panel btnUp;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDown;
		private System.Data.DataSet outlineDS;
		private System.Data.DataTable outlineDataTable;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem4;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnStandardFormat;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnScientificFormat;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnInsertNodeAbove;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnInsertNodeBelow;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentEditItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem undoItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem redoItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem cutItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem copyItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem pasteItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem selectAllItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem findItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem replaceItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar stndBar;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar buttonBar;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFont;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFontSize;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBold;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatItalic;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatUnderline;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignLeft;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignCenter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignRight;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignJustify;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosBullets;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNos123;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatTxtBgClr;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatTxtClr;
		private Syncfusion.Windows.Forms.Tools.FontListBox fontListBox1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentToolsBrItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmToolsSpellCheck;
		private NetSpell.SpellChecker.Spelling SpellChecker;
		private NetSpell.SpellChecker.Dictionary.WordDictionary wordDictionary;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentInsertItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertFile;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertRef;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertFact;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertImage;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertHypLink;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertPgBrk;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentFormatItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatChar;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentParagraphItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmLeftJst;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmRightJst;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCenter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmLeftIndent;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmRightIndent;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHngIndent;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmKeepTogether;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmKeepNext;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmWindowCntrl;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPageBrkBefore;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmBorder;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmParaSpace;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmBgColor;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatTab;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatRefStyles;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBulletNumItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosIncLvl;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosDecLvl;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentHelpItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHelp;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAbout;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteNode;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar2;
		private System.Windows.Forms.ImageList outlinerImages;
		private System.Windows.Forms.ImageList imgListNewIcons;
		private System.Windows.Forms.ImageList barItmsImageList;
		private System.Windows.Forms.ImageList bulletImages;
		private OutlineElementEditor outlineElementEditor;
		private SubSystems.TE.Tern tern1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Data.DataColumn colID;
		private System.Data.DataColumn colParentID;
		private System.Data.DataColumn colName;
		private System.Data.DataColumn colRTF;
		private System.Data.DataColumn colFontName;
		private System.Data.DataColumn colFontSize;
		private System.Data.DataColumn colFontHTMLColor;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnPreviewDocument;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnExpandAll;
		private ZalriVio.SectionEnumerator.NodeLevelFormatter nodeLevelFormatter_;
		private RepositoryItemNodeEditor ri_NodeEditor;
		private OutlinerPreview outlinePreview_;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSaveOutlineAs;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem6;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem cmdShowOutlinerOnSide;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmViewNormal;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmViewPageLayout;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarZoomItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom25;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom50;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom75;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom100;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom150;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom200;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom300;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwRefresh;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwBuildBiBlio;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwShowAssociation;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertPageNo;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertPageCount;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertDateTime;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertTxtBx;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertBkgrdImage;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlButton;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Path of the saved outline; AssociateAssignment treats null or empty as not yet saved and
		/// saves before linking.
		/// </summary>
		private string currentFilename_;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnAddUpdAssignmt;
		private Syncfusion.Windows.Forms.Tools.TabControlAdv tabs;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabWebsites;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridWebsites;
		/// <summary>
		/// Set by RefreshResources to the default view of dtResources and replaced on every
		/// refresh.
		/// </summary>
		private System.Data.DataView resourcesDataView_;
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager popupMenusManager1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem barItemContext;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem prntBrItmEdit;
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu popupMenu2;
		private System.Windows.Forms.ImageList imageList1;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcURL;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcNote;
		private EVRIREN.ResourceManagerGrid resManagerGrid;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabResources;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcCollection;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcLbl;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcFactDesc;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDate;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridFacts;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabFacts;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabCitations;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcRefType;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcRefTitle;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcRefAuthors;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridRefs;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcGotoSite;
		#endregion fields

		#region methods

		/// <summary>
		/// Forces an associated outline to be tied to a different assignment keys.
		/// This gets called from the assignment form when the user has changed the key
		/// to some other assignment.
		/// </summary>
		/// <param name="assignmentKey"></param>
		public void AssociateAssignment(int assignmentKey)
		{
			// Close is inside the try, so if any step fails the error is reported and the form
			// stays open.
			try
			{
				// If there isn't anything associated with us, then we must create something so
				// that we can change it or delete it later.
				if (currentFilename_ == null || currentFilename_ == "")
				{
					// The resource lookup and insert below both use CurrentFilename, so an unsaved
					// outline is saved first.
					SaveOutline(null); // save without prompting
				}

				// Finds the resource row that links this file to an assignment; null means no link
				// exists yet.
				DataRow rsrcRow = GetCurrentAssignmentResourceRow(CurrentFilename);
				if (rsrcRow == null)
				{
					// No row exists at all - we are but one document. Create it.
					currentAssignmentKey_ = assignmentKey;
					// Creates the first link for this file, with an empty string as the middle
					// argument.
					DataAccess.InsAssignmentResource(currentAssignmentKey_, String.Empty, CurrentFilename);
				}
				else
				{
					// Only a different key changes anything; the same key skips the update, so the
					// row, the property and the database are left alone.
					if (assignmentKey != Convert.ToInt32(rsrcRow["Assign_key"]))
					{
						rsrcRow["Assign_key"] = assignmentKey;
						CurrentAssignmentKey = assignmentKey;
						// The update is keyed on the row's Assign_resource_key, so it changes the
						// existing link instead of adding a second one.
						DataAccess.UpdAssignmentResource(Convert.ToInt32(rsrcRow["Assign_resource_key"]), currentAssignmentKey_, String.Empty, CurrentFilename);

					}
				}

				// Associate the new assignment...
				currentAssignmentKey_ = assignmentKey;
				// ...and save  ourselves. This ensures the resources table has the right key.
				SaveOutline(CurrentFilename);
				// After the save, the outline is opened again through OpenOutLineInst and only
				// then is this form closed.
				OpenOutLineInst();
				Close();
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Each call adds another subscription for all three handlers with +=, so calling it twice
		/// makes each handler run twice per event.
		/// </summary>
		private void InitWebsites()
		{
			try
			{
				// Set the gridWebsites width as appropriate to the tab
				gridWebsites.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.GridWebsites_QueryColWidth);
				// Lets GridWebsites_QueryText replace the shown text of the link column without
				// changing the data.
				gridWebsites.Model.QueryCellFormattedText +=new GridCellTextEventHandler(GridWebsites_QueryText);
				gridWebsites.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(gridWebsites_CellClick);

				RefreshWebsites();
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// So that we are attached to one assignment at a time, we must
		/// show only those resource rows that are associated with that assignment.
		/// In additions, the rows to appear may vary depending on the context
		/// of the tie. For example, the outliner will attach the current filename
		/// to the dataview filter.
		/// </summary>
		private void InitResources(string filename)
		{
			// Only wraps RefreshResources in the error report; the grid filter set there is by
			// assignment key.
			try
			{
				RefreshResources(filename);
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		private void InitCitations(XmlNode ndCitations)
		{
			try
			{
				// The width handler splits the space left after the fixed type column, and
				// double-click opens the citation editor.
				gridRefs.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.OnRefsModelQueryColWidth);
				gridRefs.CellDoubleClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.OnGridRefsCellDoubleClick);				
				RefreshRefs();
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}
    
		private void InitFacts()
		{
			try
			{
				// Width handler first, then data, so the first layout of the bound grid already
				// uses the custom widths.
				gridFacts.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.OnModelQueryColWidth);
				RefreshFacts();
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}

		}
    
		/// <summary>
		/// Resource table shared with resManagerGrid as its DataSourceTbl; replaced on every
		/// RefreshResources.
		/// </summary>
		DataTable dtResources;

        #region RefreshResources
        /// <summary>
        /// Pull the resources for the assignment from the database and show them in the grid.
        /// </summary>
        /// <remarks>We also create the DataView from which the grid draws its resources.</remarks>
        private void RefreshResources(string filename)
        {
            try
            {
                // Get the resources for the tied test assignment.
                dtResources = AlroNor.DataAccess.GetAssignmentDS(currentAssignmentKey_).Tables[1];
                resourcesDataView_ = dtResources.DefaultView;
                resManagerGrid.DataSourceTbl = dtResources;
                // Limits the grid to rows whose Assign_Key equals the current key.
                resManagerGrid.SetFilter("Assign_Key", currentAssignmentKey_);          


            }
            catch(Exception exc)
            {
                CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }
		#endregion

		private void RefreshWebsites()
		{
			try
			{
				// Now, get the Urls for this assignment....
				assignment_urls = AlroNor.DataAccess.GetAssignmentDS(CurrentAssignmentKey).Tables[2];
				// AddUrl asks the BindingContext for the CurrencyManager of this same DefaultView,
				// so rows it adds show up in this grid.
				gridWebsites.DataSource = assignment_urls.DefaultView;
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		private void RefreshRefs()
		{
			try
			{
				// Get citations from database
				DataTable dtRefs = AlroNor.DataAccess.GetRefsForAssignment(CurrentAssignmentKey);
				gridRefs.DataSource = dtRefs.DefaultView;
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}
		private void RefreshFacts()
		{
			try
			{
				// Get facts from database
				DataTable dtFacts = AlroNor.DataAccess.GetFactsForAssignment(CurrentAssignmentKey);
				gridFacts.DataSource = dtFacts.DefaultView;
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		//Handle some of the grid events to mad a nicer grid
		private void GridWebsites_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			// Two text columns share the width minus 40 equally, and the blank-header column gets
			// 40. With a client width of 640, each gets (640-40)/2 = 300, total 640; with 641
			// integer division still gives 300 each, so one pixel is left over.
			try
			{
                // Leave the first column as it is
                if (e.Index == 0)
                {
                    // Index 0 is the row header and has no bound column, which is why the switch
                    // below reads index e.Index - 1.
                    return;
                }

                // Size the columns in the record area
                switch (gridWebsites.GridBoundColumns[e.Index - 1].HeaderText)
                {
                    case "Website URL":
                        e.Size = (gridWebsites.ClientRectangle.Width - 40) / 2;
                        break;

                    case "Note":
                        e.Size = (gridWebsites.ClientRectangle.Width - 40) / 2;
                        break;

                    case "":
                        e.Size = 40;
                        break;

                    default:
                        // An unknown header throws before e.Handled is set, so after the report
                        // the grid uses its default width for that column.
                        throw new Exception("Column for 1 based index " + e.Index +
                            " not found. Did you change the column header for websites?");
                }

                e.Handled = true;
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

        /// <summary>
        /// Makes sure we show "View" instead of "www.whatever...".
        /// </summary>
		private void GridWebsites_QueryText(object sender, GridCellTextEventArgs e) 
		{
			try
			{
				// Cells whose style Description is "View Site" show the word View while the stored
				// value stays unchanged.
				if (e.Style.Description == "View Site")
				{
					e.Text = "View";
					e.Handled = true;
				}

            }
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Write-only: true paints whichever tab is selected red and turns on the resource grid's
		/// highlight, false restores the Control colour; DragEnter selects the websites tab first,
		/// so the highlight lands there.
		/// </summary>
		public bool DropTargetHighlighted
		{
			set 
			{
				if(value == true)
				{
					this.tabs.SelectedTab.BackColor = Color.Red;
                    this.resManagerGrid.DropTargetHighlighted = true;
				}
				else
				{
					this.tabs.SelectedTab.BackColor = System.Drawing.SystemColors.Control;
                    this.resManagerGrid.DropTargetHighlighted = false;
				}
			}
		}
		private void tabs_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
            // Cleared before any drop handling, so the highlight goes away even if the code below
            // throws.
            DropTargetHighlighted = false;

            // The two format checks are independent, so data offering both a file and a link is
            // handled by both branches.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
            {
                resManagerGrid.DragComplete(e);
            }

			if (e.Data.GetDataPresent("UniformResourceLocator") == true)
			{
                try
                {
                    System.Text.StringBuilder sb = new StringBuilder();
                    // The link arrives as a stream of single-byte characters ended by a zero byte.
                    Stream dataStream = (Stream)e.Data.GetData("UniformResourceLocator");

                    int b;
                    // The loop stops when a zero byte is read or when ReadByte returns -1 at end
                    // of stream, so a stream with no terminator ends the loop too.
                    do
                    {
                        b = dataStream.ReadByte();
                        // Each byte becomes one char directly, so byte values 1 to 255 map to code
                        // points U+0001 to U+00FF with no text decoding.
                        if (b > 0)
                            sb.Append((char)b);
                    } while (b > 0);
                    dataStream.Close();
                    

                    // Switching tabs first makes the websites grid visible before AddUrl moves
                    // focus into it.
                    tabs.SelectedTab = tabWebsites;

                    // A non-zero focus index makes AddUrl put the caret into column 2 of the new
                    // row and start editing.
                    AddUrl(sb.ToString(), 2/*URL*/);
                }
                catch (Exception exc)
                {
                    throw exc;
                }
			}
		}

		/// <summary>
		/// Commits any half-finished edit, appends a row through the CurrencyManager so the grid's
		/// position moves to it, fills URL and Assign_key, and commits. A focusIndex of 0 adds the
		/// row without moving focus into it.
		/// </summary>
		public void AddUrl(string url, int focusIndex)
		{
			try
			{
                // Ends the grid's pending cell edit first so the new row is not added while
                // another row is still being edited.
                AcceptChanges(gridWebsites);
                CurrencyManager cm = (CurrencyManager)this.BindingContext[assignment_urls.DefaultView];
                cm.AddNew();

                // Right after AddNew, Current is the newly added row view, so these assignments
                // fill the new row.
                DataRow row = ((DataRowView)cm.Current).Row;
                row["URL"] = url;
                row["Assign_key"] = CurrentAssignmentKey;

                // Commits the new row into assignment_urls; without it the row stays pending and a
                // later refresh would drop it.
                cm.EndCurrentEdit();
                // Show new rows immediately
                ((CurrencyManager)cm).Refresh();

                if (focusIndex != 0)
                {
                    // The current row is now the new one, so this moves to column focusIndex of it
                    // and opens the editor there.
                    gridWebsites.CurrentCell.MoveTo(
                        gridWebsites.CurrentCell.RowIndex, focusIndex);
                        gridWebsites.CurrentCell.BeginEdit(true);
                        gridWebsites.Focus();

                    // Casts the renderer to a text box renderer so the caret can be set; the caret
                    // is placed after the last character with nothing selected.
                    GridTextBoxCellRenderer renderer = 
                        (GridTextBoxCellRenderer)gridWebsites.CurrentCell.Renderer;

                    renderer.TextBox.SelectionStart = renderer.TextBox.Text.Length;
                    renderer.TextBox.SelectionLength = 0;
                }

                // If the form is hosted in an MDI parent, that parent window is activated after
                // the drop.
                if (this.FindForm().MdiParent != null)
                    this.FindForm().MdiParent.Activate();

			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Cell edit first, binder second: the cell's value must reach the binder before the binder
		/// commits it to the data source.
		/// </summary>
		private void AcceptChanges(GridDataBoundGrid grid)
		{
			grid.CurrentCell.EndEdit();
			grid.Binder.EndEdit();

		}

		private void tabs_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
                // Both accepted formats get a Link effect, switch to the websites tab and turn on
                // the highlight; other data leaves the effect as it was.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
					// Notify the user that a drop is available by turning our borders on
                    e.Effect = DragDropEffects.Link;
                    tabs.SelectedTab = tabWebsites; 
                    DropTargetHighlighted = true;

                }

                if (e.Data.GetDataPresent("UniformResourceLocator"))
				{
					// Notify the user that a drop is available by turning our borders on
					e.Effect = DragDropEffects.Link;															 
					tabs.SelectedTab = tabWebsites; 
					DropTargetHighlighted = true;
				}
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
			}
        }
		private void tabs_DragLeave(object sender, System.EventArgs e)
		{
			try
			{
				// Leaving the tabs without dropping only clears the highlight.
				DropTargetHighlighted = false;
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}
 
		private void gridWebsites_CellClick(object sender, GridCellClickEventArgs e)
		{
			try
			{
				// Check which column is clicked and if it a valid row
				if (gridWebsites.GridBoundColumns[e.ColIndex - 1] == gbcGotoSite && e.RowIndex > 0)
				{
					DataView dv = (DataView)gridWebsites.DataSource;
					// Grid row n shows view row n-1; clicking grid row 3 reads DataView index 2.
					DataRowView drv = dv[e.RowIndex - 1];
					DataRow dr = drv.Row;

					// If the grid url cell is blank then return
					if(dr["URL"].ToString().Trim() == "")
					{
						MessageBox.Show("No URL entered!", "Missing URL");
						return;
					}

					// Check the url is in correct format
					if(!dr["URL"].ToString().ToLower().StartsWith("http://") && !dr["URL"].ToString().ToLower().StartsWith("ftp://"))
					{
						MessageBox.Show("Your URL is invalid. It must\nbegin with http:// or ftp://","Invalid URL");
						return;
					}

					// Try and open the url in the default web browser.
					try
					{
						Process p = new Process();
						// The URL is started as the process file name, so the system's handler for
						// its scheme opens it.
						p.StartInfo.FileName = dr["URL"].ToString().Trim();
						p.Start();
					}
					catch(Exception)
					{
						// A launch failure gets this message instead of the error report form.
						MessageBox.Show("Could not go to the URL at this time. Please check\nthat your web browser is functioning correctly.","Could not perform action");
					}
				}
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);					
			}
		}

		private void Model_QueryCellFormattedText(object sender, GridCellTextEventArgs e)
		{
			// Filename cells show only the file's name; for example, a stored C:\docs\notes.txt
			// shows as notes.txt. DBNull and empty strings keep the default text.
			if (e.Style.Description == "Filename" && e.Value != DBNull.Value)
			{
				string theFile = (string)e.Value;
				try
				{
					if (theFile != "")
					{
						string filename = new FileInfo(theFile).Name;
						e.Text = filename; // note: theFile data still exists in underlying records
						e.Handled = true;
					}				
				}
				catch(Exception)
				{
					// FileInfo throws on paths it cannot parse, and the cell then shows the raw
					// stored value.
					e.Handled = false; // draw column data as is
				}
			}
		}
		
		/// <summary>
		/// Column 1 is fixed at 100, title gets half the rest and author the remainder. With width
		/// 701: 601 is left, title 300, author 601 - 300 = 301, so the odd pixel goes to the
		/// author. Other columns keep default widths.
		/// </summary>
		private void OnRefsModelQueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				switch (e.Index) 
				{
					case 1:				// Reference type
						// Set width for type column of grid
						e.Size = 100; 
						e.Handled = true;
						break;
					case 2:				// Title
					{
						// Title takes half of the remaining space
						GridControlBase grid = gridRefs;

						// Reads column 1's current width from the model, which is the 100 this
						// handler supplies for that column.
						int width = grid.ClientRectangle.Width - grid.Model.ColWidths.GetSize(1);
						e.Size = width / 2;
						e.Handled = true;
					}
						break;
					case 3:				// Author
					{
						// Author takes the rest of the space
						GridControlBase grid = gridRefs;
						int width = grid.ClientRectangle.Width - grid.Model.ColWidths.GetSize(1);	
						e.Size = width - (width / 2);
						e.Handled = true;
					}
						break;
				}
			}
			catch(Exception exc)
			{
				// Reports with an empty message, so only the exception's own details are shown.
				CalvaZo.ErrorReportForm.ShowDialog("", exc);
			}
		}

		/// <summary>
		/// Not wrapped in a try, so a failed lookup or dialog error reaches the caller instead of
		/// the error report; header row 0 is ignored.
		/// </summary>
		private void OnGridRefsCellDoubleClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			if (e.RowIndex > 0)
			{
				DataView dv = (DataView)gridRefs.DataSource;
				DataRow dr = dv[e.RowIndex - 1].Row;

				//Open the ref in the edit ref form.
				BiblioDB biblioDB = new BiblioDB();
				// Loads the full citation by the row's ReferenceId before passing it to the edit
				// form.
				AlroNor.AlroNorSetTM.biblioRow row = biblioDB.GetCitationByKey(Convert.ToInt32(dr["ReferenceId"]));
				EditCitationForm ecf = new EditCitationForm(row);
				// Shown modally, so the grid is reloaded only after the dialog closes and the
				// changes show up.
				ecf.ShowDialog(this.FindForm());

				//Refresh the grid
				RefreshRefs();
			}
		}

		#endregion methods

	}

	#endregion Outliner

}
