/*
 * Runs the organization center window, where a tree of terms and classes in a side panel drives a
 * card layout that shows either the class home page or one of two empty pages, and the tool bars
 * and menus are enabled according to whichever card is visible. Tree events and menu clicks are
 * routed through PerformAction, GotoRecord, NewRecord, EditRecord and DeleteRecord, and every
 * assignment to SelectedTab re-runs UpdateMenuItemVisibility so that the bars follow the card. For
 * class notes, PopulateData loads dtNotes for classId into the note grid, and entering a grid row
 * loads that note's RTF into the class home's notes editor. Leaving a row, autosaving and several
 * menu actions first check that the title is non-empty and unique, and only then does UpdateNotes
 * write the row with a SQL update. The formatting bar and the spell checker work on the static
 * txtNotes editor and on the notes editor, and isSpellCheck holds back database writes while a
 * spell check is running.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Drawing;
using AlroNor;
using AlroNor.Calendar;
using CalvaZo;

using StringCollection=System.Collections.Specialized.StringCollection;
using FenveRix;
using Syncfusion.ComponentModel;
using Syncfusion.Windows.Forms.Grid;
using RenvaBex.MenuContext;
namespace RenvaBex
{
	/// <summary>
	/// Organization Center GUI
	/// </summary>
	public class OrgCenterForm : Form, Actions.IOrgCenterActionHandler, RenvaBex.MenuContext.ITermActionConsumer, ISaveChangesActionConsumer

	{
		private System.Windows.Forms.Panel panel3;
		private Syncfusion.Windows.Forms.Tools.CardLayout cardLayout1;
		private System.Windows.Forms.Panel pnlCardLayout;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout2;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout3;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout4;
		private System.Windows.Forms.LinkLabel linkLabel3;
		/// <summary>
		/// Owns the three bars built in InitializeComponent; barFormatting is removed from and
		/// added back to its Bars collection at run time, depending on whether class notes are
		/// showing.
		/// </summary>
		public Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager childFrameBarManager1;
		/// <summary>
		/// Its selection events (class, assignments folder, class notes, add class, add term) are
		/// the main way the visible card and classId change, and BeforeFocusNode lets this form
		/// veto a node change.
		/// </summary>
		private OrgCenterTree orgCenterTree1;
		/// <summary>
		/// Hidden container whose inner pnlSidePanel holds the splitter with the tree and note
		/// list; other controls reach that inner panel through SidePanel.
		/// </summary>
		private System.Windows.Forms.Panel pnlSidebar;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnlSidePanel;
		/// <summary>
		/// The ClassHome card, which also hosts notesEditor1; Dispose sets it to null, so later
		/// calls that go through it cannot be made after disposal.
		/// </summary>
		private ClassHome classHome1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnNewClass;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnEditClass;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnNewAssignment;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteAssignment;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnEditAssignment;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteNote;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteClass;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnNewNote;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSaveChanges;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDiscardChanges;
		private System.ComponentModel.IContainer components;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnNewTerm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnEditTerm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteTerm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuTerms;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuAssignments;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuClassNotes;
		private System.Windows.Forms.ImageList imgMainImages;
		/// <summary>
		/// Raised only by RaiseMenuContextChanged, with this form as sender.
		/// </summary>
		public event RenvaBex.MenuContext.MenuContextChangedHandler MenuContextChanged;
		private CalvaZo.SectionHeader sectionHeader1;
		private EmptyOrgCenter emptyOrgCenter1;
		private EmptySemester emptySemester1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem3;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem4;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem5;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem6;
		/// <summary>
		/// Public so other forms can see it; RemoveFormattingBar and AddFormattingBar change only
		/// its membership in childFrameBarManager1.Bars.
		/// </summary>
		public Syncfusion.Windows.Forms.Tools.XPMenus.Bar barFormatting;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFont;
		private Syncfusion.Windows.Forms.Tools.FontListBox fontListBox1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFontSize;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBold;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatItalic;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatUnderline;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosBullets;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNos123;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignLeft;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignRight;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignCenter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignJustify;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHightLight;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFontClr;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmToolsSpellCheck;
		private System.Windows.Forms.Label lblFind;
		private System.Windows.Forms.TextBox txtFind;
		private System.Windows.Forms.Button newNoteBtn;
		private System.Windows.Forms.Button deleteNoteBtn;
		private System.Windows.Forms.Panel pnlFilters;
		/// <summary>
		/// Bound to dtNotes through gbcDate and gbcDescription; column 1 is the read-only date and
		/// column 2 the editable title, and the handlers below depend on that numbering.
		/// </summary>
		private GridDataBoundGrid gridNoteList;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDescription;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDate;
		/// <summary>
		/// Splits the side panel between the tree and noteListPnl; handlers set SplitPortion to .5
		/// when the note list is shown and to just over 1 whenever it is hidden.
		/// </summary>
		private CalvaZo.HSplitter hSplitter;
		private System.Windows.Forms.Panel noteListPnl;
		private System.Windows.Forms.Panel testPnl;
		/// <summary>
		/// Static, so every OrgCenterForm instance shares one editor; the formatting handlers call
		/// it directly and InitializeComponent subscribes OnTxtNotesAction to its Action event.
		/// </summary>
		public static SubSystems.TE.Tern txtNotes;
		/// <summary>
		/// Width computed for column 1 in gridNoteList_QueryColWidth and handed to every other
		/// column when that column is queried.
		/// </summary>
		private int notesClmnSize;
		/// <summary>
		/// True only while DeleteRecord reselects a term after deleting one, so that
		/// orgCenterTree1_BeforeFocusNode does not ask about unsaved changes during that
		/// reselection.
		/// </summary>
		private bool blnLoadAfterDelete = false;
		/// <summary>
		/// Set by term deletion to record whether any term remains; btnDeleteTerm_Click disables
		/// New Term when it is true.
		/// </summary>
		private bool blnEmptyOrg = false;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Label lblSrchResults;
		/// <summary>
		/// Result of the last title check in OnSaveValidate(DataRow); AutoSave and note deletion
		/// set it back to true.
		/// </summary>
		public bool savedSuccessfully = true;
		/// <summary>
		/// Set to true only when a title check finds another note with the same title; cleared by
		/// AutoSave and note deletion.
		/// </summary>
		public bool isDuplicate = false;
		/// <summary>
		/// Not placed on the form; UpdateNotes uses it only to hold a note's RTF while plain text
		/// is extracted from it.
		/// </summary>
		private System.Windows.Forms.RichTextBox text;
		/// <summary>
		/// Filled by LoadTermsAndClasses and reloaded by every call to FindCurrentTerm; the
		/// constructor reads its row count to decide whether any term exists.
		/// </summary>
		private System.Data.DataTable termsTbl;
		/// <summary>
		/// Replaced by a new table on every PopulateData call and null until the first call; grid
		/// row N shows DefaultView row N-1 of this table.
		/// </summary>
		private System.Data.DataTable dtNotes;
		// The note whose text the editor was loaded with.
		private DataRow noteInEditor;
		/// <summary>
		/// While true, UpdateNotes returns without touching the database.
		/// </summary>
		private bool isSpellCheck = false;
		/// <summary>
		/// Set to true when the spell checker reaches the end of the text; nothing in this class
		/// sets it back to false.
		/// </summary>
		public bool spellCheckComplete = false;

		/// <summary>
		/// Created with no dictionary; OrgCenterForm_Load attaches wordDictionary.
		/// </summary>
		private NetSpell.SpellChecker.Spelling SpellChecker;
		private NetSpell.SpellChecker.Dictionary.WordDictionary wordDictionary;
		/// <summary>
		/// Stays -1 until a class, assignments folder or notes folder is chosen; PopulateData loads
		/// notes for this key and NewNote stamps it on new notes.
		/// </summary>
		private int classId = -1;

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public OrgCenterForm()
		{
			// Any failure during setup is reported in a dialog instead of being thrown, so the
			// form can still be constructed with part of its state missing.
			try
			{
				SplashForm.SetStatus("Initializing organization center");

				//
				// Required designer variables
				//
				InitializeComponent();

				//
				// Set up contexts within the org center
				//
				classHome1.ActionHandler = this;
				// From here on the tree and class home call back into this form's
				// IOrgCenterActionHandler members, so the assignments must follow
				// InitializeComponent, which creates both controls.
				orgCenterTree1.ActionHandler = this;


				// termsTbl must be loaded before the row count check below; if loading fails
				// termsTbl stays null, the check throws, and the catch at the end reports it.
				SplashForm.SetStatus("Loading terms and classes...");
				LoadTermsAndClasses();
				

				//*****************************************************************
				// Select stuff on startup

				//*****************************************************************
				// Select a term
				//
				if (termsTbl.Rows.Count > 0)
				{
					// FindCurrentTerm picks the term whose dates cover today, falling back to the
					// last term row.
					orgCenterTree1.SelectTerm(FindCurrentTerm());
				}
				else
				{
					// No term to select
					orgCenterTree1.SelectTerm(-1);
				}

				// Runs after the term selection so the header title reflects whichever card that
				// selection showed.
				SetTitleBar();
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Cleanup resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only for an explicit Dispose; base.Dispose at the end runs in
			// both cases.
			if( disposing )
			{
				// The note open in the editor is written first, while dtNotes, the grid and the
				// editor still exist; AutoSave reports its own errors, so cleanup goes on if it
				// fails.
				if(classHome1!=null)
				{
					AutoSave();
				}
				if( components != null )
				{
					// Each block below detaches this form's handlers from a child control or
					// component before anything is disposed, so those objects no longer hold
					// delegates back into this form.
					if(gridNoteList!=null)
					{
						gridNoteList.RowLeave-=new GridRowEventHandler(this.OnGridNoteList_RowLeave);
						gridNoteList.RowLeave -= new GridRowEventHandler(OnGridNoteList_RowLeave);
						gridNoteList.CurrentCellControlLostFocus-=new System.Windows.Forms.ControlEventHandler(OnGridNoteListCurrentCellControlLostFocus);
						gridNoteList.Model.QueryColWidth-= new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(gridNoteList_QueryColWidth);
						gridNoteList.RowLeave-=new GridRowEventHandler(OnGridNoteList_RowLeave);
						gridNoteList.CurrentCellKeyDown-=new System.Windows.Forms.KeyEventHandler(this.OnGridNoteListCurrentCellKeyDown);
						gridNoteList.RowEnter-= new GridRowEventHandler(this.OnGridNoteList_RowEnter);

					}
					if(orgCenterTree1!=null)
					{
						orgCenterTree1.ClassItemSelected-=new ClassItemSelectedHandler(orgCenterTree1_ClassItemSelected);
						orgCenterTree1.OrgCenterTreeActivated-=new EventHandler(orgCenterTree1_OrgCenterTreeActivated);

						orgCenterTree1.AssignmentsFolderItemSelected-=new AssignmentsFolderSelectedHandler(this.orgCenterTree1_AssignmentsFolderItemSelected);
						orgCenterTree1.TermItemSelected-=new TermItemSelectedHandler(orgCenterTree1_TermItemSelected);
						orgCenterTree1.AssignmentItemSelected-=new AssignmentItemSelectedHandler(orgCenterTree1_AssignmentItemSelected);
						orgCenterTree1.AddClassSelected-=new EventHandler(orgCenterTree1_AddClassSelected);
						orgCenterTree1.AddTermSelected-=new EventHandler(orgCenterTree1_AddTermSelected);
						orgCenterTree1.BeforeFocusNode-= new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.orgCenterTree1_BeforeFocusNode);
						orgCenterTree1.ClassNotesItemSelected-=new ClassNotesItemSelectedHandler(this.orgCenterTree1_ClassNotesItemSelected);
					}
					if(deleteNoteBtn!=null)
					{
						deleteNoteBtn.Click-=new EventHandler(OnBtnDeleteNote_Click);
						deleteNoteBtn.MouseEnter-=new EventHandler(this.OnBtnDeleteNote_MouseEnter);			
						deleteNoteBtn.MouseLeave-=new EventHandler(this.OnBtnDeleteNote_MouseLeave);
					}
					if(newNoteBtn!=null)
					{
						newNoteBtn.Click-=new EventHandler(OnBtnNewNote_Click);
					}
					if(btnSearch!=null)
					{
						btnSearch.Click-=new EventHandler(OnBtnSearch_Click);
					}


					// txtNotes is static and outlives this instance, so detaching its Action
					// handler here keeps a disposed form from being called by the shared editor.
					if(txtNotes!=null)
					{
						txtNotes.Action-=new SubSystems.TE.Tern.EventAction(this.OnTxtNotesAction);
	
					}
					if(emptyOrgCenter1!=null)
					{
						emptyOrgCenter1.Load-=new EventHandler(emptyOrgCenter1_Load);
						emptyOrgCenter1.TermAdded -= new TermAddedHandler(emptyOrgCenter1_TermAdded);

					}
					// Dispose of child forms first
					if(classHome1!=null)
					{
						classHome1.SelectedAssignmentChanged-=new SelectedAssignmentChangedHandler(classHome1_SelectedAssignmentChanged);
						classHome1.ClassEditComplete-=new ClassEditCompleteHandler(classHome1_ClassEditComplete);
						classHome1.Load-=new EventHandler(classHome1_Load);
						classHome1.MenuContextChanged-=new MenuContextChangedHandler(this.childControl_MenuContextChanged);
						classHome1.OrgCenterTitleChanged-=new EventHandler(childControl_OrgCenterTitleChanged);
						classHome1.TabChanged-= new ClassHomeSelectedTabChanged(classHome1_TabChanged);
						classHome1.AddNewCancelled-= new EventHandler(classHome1_AddNewCancelled);
						classHome1.notesEditor1.NewNoteClicked-=new NotesEditor.NewNoteClickedHandler(OnNotesEditorNewNoteClicked);
						classHome1.notesEditor1.TernLostFocus-=new NotesEditor.TernLostFocusHandler(OnNotesEditor1_TernLostFocus);
						classHome1.notesEditor1.BkGrdPictureChanged-=new NotesEditor.BkGrdPictureChangedHandler(this.OnNotesEditorBkGrdPictureChanged);
						// Setting classHome1 to null makes a second Dispose skip both AutoSave and
						// this block.
						classHome1.Dispose();
						classHome1 = null;
					}

					if(btnNewClass!=null)
					{
						btnNewClass.Click-=new System.EventHandler(this.btnNewClass_Click);
					}
					if(btnEditClass!=null)
					{
						btnEditClass.Click-=new System.EventHandler(this.btnEditClass_Click);
					}
					if(btnDeleteClass!=null)
					{
						btnDeleteClass.Click-=new System.EventHandler(btnDeleteClass_Click);
					}
					if(btnNewAssignment!=null)
					{
						btnNewAssignment.Click-=new EventHandler(btnNewAssignment_Click);
					}
					if(btnEditAssignment!=null)
					{
						btnEditAssignment.Click-=new EventHandler(btnEditAssignment_Click);
					}
					if(btnDeleteAssignment!=null)
					{
						btnDeleteAssignment.Click-=new EventHandler(btnDeleteAssignment_Click);
					}
					if(btnNewNote!=null)
					{
						btnNewNote.Click-=new EventHandler(this.OnBtnNewNoteClick);
					}
					if(btnDeleteNote!=null)
					{
						btnDeleteNote.Click-=new EventHandler(this.btnDeleteNote_Click);
					}

					if(btnNewTerm!=null)
					{
						btnNewTerm.Click-=new System.EventHandler(this.btnNewTerm_Click);
					}
					if(btnEditTerm!=null)
					{
						btnEditTerm.Click-=new System.EventHandler(this.btnEditTerm_Click);
					}
					if(btnDeleteTerm!=null)
					{
						btnDeleteTerm.Click-=new System.EventHandler(btnDeleteTerm_Click);
					}
					if(mnuTerms!=null)
					{
						mnuTerms.Popup-=new EventHandler(mnuTerms_Popup);
					}
					if(cmbBrItmFont!=null)
					{
						cmbBrItmFont.PropertyChanged-=new SyncfusionPropertyChangedEventHandler(cmbBrItmFont_Changed);
					}
					if(cmbBrItmFontSize!=null)
					{
						cmbBrItmFontSize.PropertyChanged-=new SyncfusionPropertyChangedEventHandler(cmbBrItmFontSize_Changed);
					}
					if(brItmFormatBold!=null)
					{
						brItmFormatBold.Click-= new EventHandler(brItmFormatBold_Click);
					}
					if(brItmFormatItalic!=null)
					{
						brItmFormatItalic.Click -= new EventHandler(brItmFormatItalic_Click);
					}
					if(brItmFormatUnderline!=null)
					{
						brItmFormatUnderline.Click -= new EventHandler(brItmFormatUnderline_Click);
					}
					if(brItmFormatBultsNosBullets!=null)
					{
						brItmFormatBultsNosBullets.Click -= new EventHandler(brItmFormatBultsNosBullets_Click);
					}
					if(brItmFormatBultsNos123!=null)
					{
						brItmFormatBultsNos123.Click -= new EventHandler(brItmFormatBultsNos123_Click);
					}
					if(brItmAllignLeft!=null)
					{
						brItmAllignLeft.Click -= new EventHandler(brItmAllignLeft_Click);
					}	
					if(brItmAllignCenter!=null)
					{
						brItmAllignCenter.Click -= new EventHandler(brItmAllignCenter_Click);
					}	
					if(brItmAllignRight!=null)
					{
						brItmAllignRight.Click -= new EventHandler(brItmAllignRight_Click);
					}
					if(brItmAllignJustify!=null)
					{
						brItmAllignJustify.Click -= new EventHandler(brItmAllignJustify_Click);
					}	
					if(btnSaveChanges!=null)
					{
						btnSaveChanges.Click -=new EventHandler(this.btnSaveChanges_Click);
					}		
					if(btnDiscardChanges!=null)
					{
						btnDiscardChanges.Click-=new EventHandler(this.btnDiscardChanges_Click);
					}		
					if(btnNewClass!=null)
					{
						btnClear.Click-=new EventHandler(OnBtnClear_Click);
					}

					// Components of this form - should be last
					this.Load-=new EventHandler(this.OrgCenterForm_Load);
					// The notes and terms tables are disposed only after the grid's handlers have
					// been detached.
					if(termsTbl!=null)
					{
						termsTbl.Dispose();
					}
					if(dtNotes!=null)
					{
						dtNotes.Dispose();
					}
					if(this.brItmHightLight!=null)
					{
						this.brItmHightLight.Click-=new EventHandler(this.OnBrItmHightLightClick);
					}
					if(this.brItmFontClr!=null)
					{
						this.brItmFontClr.Click-=new EventHandler(this.OnBrItmFontClrClick);
					}
					// Disposes everything registered with the components container in
					// InitializeComponent, including the card and flow layouts, the bar manager,
					// the image list and the spell checker parts.
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}

		#endregion

		#region Misc methods

		/// <summary>
		/// Both steps share one catch, so a failure in either is reported and leaves termsTbl as it
		/// was before the call.
		/// </summary>
		private void LoadTermsAndClasses()
		{
			try
			{
			
				// Runs before the terms are read.
				DataAccess.DeleteDirtyData();
				//
				// Load terms
				//
				termsTbl = AlroNor.DataAccess.GetAllTerms();
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Finds and returns the key of the most recent term
		/// </summary>
		/// <returns>key of the term</returns>
		public int FindCurrentTerm()
		{
			try
			{
				//
				// Default to last term
				//
				int selectedTermKey = 0;

				//
				// Load terms
				//
				termsTbl = AlroNor.DataAccess.GetAllTerms();

				if (termsTbl.Rows.Count == 0)
				{
					throw new Exception("No terms. Must check TermsAndClassesDataSet.terms.Count property before calling this method");
				}

				foreach (System.Data.DataRow curTerm in termsTbl.Rows)
				{
					if (curTerm["StartsOn"] == null || curTerm["EndsOn"]== null)
					{
						throw new Exception("Assertion check failed. Problem finding current term. Term key " +  Convert.ToInt32(curTerm["Term_Key"]) + " has IsStartsOnNull");
					}

					// Term we're considering
					if (Convert.ToDateTime(curTerm["StartsOn"]) < DateTime.Now && Convert.ToDateTime(curTerm["EndsOn"])  > DateTime.Now)
					{
						selectedTermKey = Convert.ToInt32(curTerm["Term_Key"]);
					}
					
				}	// end of foreach term

				if (selectedTermKey == 0)
				{
				
					// Still haven't found a good term?
					System.Data.DataRow lastRow = termsTbl.Rows[termsTbl.Rows.Count-1];
					selectedTermKey = Convert.ToInt32(lastRow["Term_Key"]);
				}

				
				return selectedTermKey;
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
			return -1;

		}

		#endregion

		#region IOrgCenterActionHandler
		/// <summary>
		/// Accessor to set whether assignment ask to validate the 
		/// Task for this assignment
		/// </summary>
		public bool NotValidateAssignmentTask		// OrgCenterForm
		{
			// Write-only; the value reaches classHome1 only when it exists and is otherwise
			// dropped.
			set
			{
				if (classHome1!=null)
				{
					classHome1.NotValidateAssignmentTask = value;
				}
			}
		}
		/// <summary>
		/// Provides controls with access to the side panel in the GUI
		/// </summary>
		public Panel SidePanel
		{
			// Returns the inner panel of the hidden sidebar, which holds the splitter with the
			// tree and the note list.
			get
			{
				return pnlSidePanel;
			}
		}

		/// <summary>
		/// Provides access to the organization center tree
		/// </summary>
		public OrgCenterTree Tree
		{
			get
			{
				return orgCenterTree1;
			}
		}

		/// <summary>
		///  performs the specified action
		/// </summary>
		/// <param name="action"></param>
		/// <returns></returns>
		public bool PerformAction(Actions.OrgCenterAction action)			// OrgCenterForm
		{
			// Returns false when the user cancels the save prompt or an error is caught; for
			// Delete it returns DeleteRecord's result, and for View, New and Edit it stays true
			// because those methods report their own errors.
			bool ret = true;

			try
			{
				// Actions are treated here as SimpleRecordAction; an action of another type raises
				// a cast exception that the catch reports, and the method returns false.
				if (MainVisibleControl is RenvaBex.MenuContext.ISaveChangesActionConsumer)
				{
					// This may be OK


					// However, if we are just VIEWING a record or
					// creating a new one, then we need to ask 
					// about unsaved changes
					//
					// We skip this step if we are about to
					// delete the records we are dealing with.
					ISaveChangesActionConsumer consumer = MainVisibleControl as ISaveChangesActionConsumer;

					// The save-or-discard prompt is skipped for deletes and for any assignment
					// record; viewing, adding or editing terms and classes with unsaved changes
					// asks first.
					if (((Actions.SimpleRecordAction)action).ActionType != Actions.OrgCenterRecordActionType.Delete &&
						(((Actions.SimpleRecordAction)action).RecordType  != Actions.OrgCenterRecordType.Assignment))
					{
							if (consumer.HasUnsavedChanges)
							{
								//
								// Ask about saving or discarding
								//
								if (consumer.ConfirmSaveOrDiscardChanges() == DialogResult.Cancel)
								{
									return false; // User cancelled
								}
							}
						}
				}

				// Dispatches on the action type; RecordKey means a parent key for New and the
				// record's own key for View, Edit and Delete.
				if (action is Actions.SimpleRecordAction)
				{
					Actions.SimpleRecordAction recAct = (Actions.SimpleRecordAction)action;

					switch(recAct.ActionType)
					{
						case Actions.OrgCenterRecordActionType.View:
							GotoRecord(recAct.RecordType, recAct.RecordKey, true);
							break;
						case Actions.OrgCenterRecordActionType.New:

							NewRecord(recAct.RecordType, recAct.RecordKey);
							break;
						case Actions.OrgCenterRecordActionType.Edit:
							EditRecord(recAct.RecordType, recAct.RecordKey, true);
							break;
						case Actions.OrgCenterRecordActionType.Delete:
							ret = DeleteRecord(recAct.RecordType, recAct.RecordKey, true);
							break;
						default:
							// Unknown action types end in the catch below and make the method
							// return false.
							throw new Exception("Invalid action type");

					}

				}
			}
			catch (Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
				return false;
			}

			return ret;
		}

		/// <summary>
		/// Starts the "add" process for the specified organization center record
		/// Type and hook it up to the specified parent recorder
		/// </summary>
		/// <param name="type"></param>
		/// <param name="parentKey"></param>
		public void NewRecord(Actions.OrgCenterRecordType type, int parentKey)				// OrgCenterForm
		{
			// parentKey is the class key for a new assignment and the term key for a new class; it
			// is not used for a new term. Each case shows the right page before starting the add,
			// and errors are reported rather than thrown.
			try
			{ 
				switch(type)
				{
					// GotoRecord loads the class and shows its summary before NewAssignment starts
					// on classHome1.
					case Actions.OrgCenterRecordType.Assignment:
						// Make sure class form is active
						GotoRecord(Actions.OrgCenterRecordType.Class, parentKey, true);

						// Start edit process
						classHome1.NewAssignment();
						break;
					case Actions.OrgCenterRecordType.Term:

						// Launch edit form
						QuarterSemesterSetupForm termForm = new QuarterSemesterSetupForm();
						// The setup form is shown modeless, so this method returns at once; when a
						// term is saved, termForm_TermAdded selects it in the tree and rebuilds
						// the calendar entries of its classes.
						termForm.TermAdded += new TermAddedHandler(this.termForm_TermAdded);
					
						// Owned by the form that contains this one, so it stays above that window.
						termForm.Owner = this.FindForm();
						termForm.NewTerm();
						termForm.StartPosition = FormStartPosition.CenterParent;
						termForm.Show();
						break;
					// Showing the term selects its first class; the class home card then starts a
					// new class under the term's display name, which is an empty string when the
					// term details come back null.
					case Actions.OrgCenterRecordType.Class:
						//
						// Get parent term
						//
						GotoRecord(Actions.OrgCenterRecordType.Term, parentKey, true);
						SelectedTab = OrgCenterTabs.ClassHome;
						// Launch new class process on class edit page
						classHome1.NewClass(GetTermName(DataAccess.GetTermDetails(parentKey)), parentKey);

						break;
					default:
						throw new Exception("Unhandled record type of " + type + " for NEW action");
				}
			
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}

		}

		/// <summary>
		/// Displays a view of the specified entity
		/// </summary>
		/// <param name="type"></param>
		/// <param name="recordKey"></param>
		/// <param name="setTreeNode"></param>
		public void GotoRecord(Actions.OrgCenterRecordType type, int recordKey, bool setTreeNode)		// OrgCenterForm
		{
			// Same as the four-argument overload with dontChangeCard false, so the ClassHome card
			// with its summary tab is shown.
			try
			{
				GotoRecord(type, recordKey, setTreeNode, false);
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Displays a view of the specified entity
		/// </summary>
		/// <param name="type"></param>
		/// <param name="recordKey"></param>
		/// <param name="setTreeNode"></param>
		/// <param name="dontChangeCard">raised when we already know about the class we want to view 
		/// but this is first time it being viewed</param>
		public void GotoRecord(Actions.OrgCenterRecordType type, int recordKey, bool setTreeNode, bool dontChangeCard)		// OrgCenterForm
		{
			// Errors, including the exceptions thrown by the cases below, are reported in a dialog
			// and not passed to the caller.
			try
			{
				switch(type)
				{
					case Actions.OrgCenterRecordType.Class:

						// The class is reloaded only when nothing is loaded or a different class
						// is, so navigating to the class already shown keeps its loaded state.
						if (classHome1.Class == null || Convert.ToInt32(classHome1.Class["Class_key"])!=recordKey)
						{
							classHome1.LoadClass(recordKey, false);
						}
						DataRow classRow = classHome1.Class;
						// If the load did not produce the requested key, for example because the
						// key does not exist, the exception below is reported by the catch.
						if (Convert.ToInt32(classRow["Class_key"])!=recordKey)
						{
							throw new Exception("Couldn't find a class with an ID of " + recordKey);
						}
						
						// Callers reacting to a tree selection pass false so the tree is not told
						// to select the node it just raised an event for.
						if (setTreeNode)
						{
							orgCenterTree1.SelectClass(Convert.ToInt32(classRow["Class_key"]));
						}

						// dontChangeCard lets the notes and list cases below load the class and
						// then pick their own tab.
						if (!dontChangeCard)
						{
							classHome1.SelectedTab =  ClassHomeTabs.Summary;
							SelectedTab = OrgCenterTabs.ClassHome;
						}

						break;
					// Selecting the term comes first so SelectFirstClass works within it; either
					// outcome shows the ClassHome card.
					case Actions.OrgCenterRecordType.Term:
						orgCenterTree1.SelectTerm(recordKey);
						// Select first class as a default
						if (orgCenterTree1.SelectFirstClass())
						{
							SelectedTab = OrgCenterTabs.ClassHome;
						}
						else
						{
							// A tree node will default to the term - we have special empty semester page to display
							SelectedTab = OrgCenterTabs.ClassHome;
						}
						break;
					// recordKey is a class key in this and the next two cases; each loads the
					// class without touching the tree or card, then opens one tab of the class
					// home.
					case Actions.OrgCenterRecordType.ClassNote:
						GotoRecord(Actions.OrgCenterRecordType.Class, recordKey, false, true);
						classHome1.SelectedTab = ClassHomeTabs.NotesEditor;
						SelectedTab = OrgCenterTabs.ClassHome;
						break;
					case Actions.OrgCenterRecordType.ClassNotesList:
						GotoRecord(Actions.OrgCenterRecordType.Class, recordKey, false, true);
						classHome1.SelectedTab = ClassHomeTabs.ClassNotes;
						SelectedTab = OrgCenterTabs.ClassHome;
						break;
					case Actions.OrgCenterRecordType.AssignmentsList:
						GotoRecord(Actions.OrgCenterRecordType.Class, recordKey, false, true);
						classHome1.SelectedTab = ClassHomeTabs.AssignmentHome;
						SelectedTab = OrgCenterTabs.ClassHome;
						break;
					case Actions.OrgCenterRecordType.Assignment:
						// Assignments are reached through SelectAssignment instead; this exception
						// is reported by the catch.
						throw new Exception("Not valid. You cannot change assignment at this level");
					default:
						throw new Exception("Unhandled record type of " + type + " for GOTO action");
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}

		}

		/// <summary>
		/// Edits the specified entity
		/// </summary>
		/// <param name="type"></param>
		/// <param name="recordKey"></param>
		/// <param name="setTreeNode"></param>
		public void EditRecord(Actions.OrgCenterRecordType type, int recordKey, bool setTreeNode)			// OrgCenterForm
		{
			// Unlike NewRecord there is no navigation for a term edit: the setup form is bound to
			// the table of the term's details row and shown modeless, with the same TermAdded
			// handling as a new term.
			try
			{
				switch(type)
				{
					case Actions.OrgCenterRecordType.Term:
						// Launch edit form
						QuarterSemesterSetupForm termForm = new QuarterSemesterSetupForm();
						termForm.TermAdded += new TermAddedHandler(this.termForm_TermAdded);
						
						termForm.Owner = this.FindForm();
						termForm.BindControls(DataAccess.GetTermDetails(recordKey).Table);
						termForm.StartPosition = FormStartPosition.CenterParent;
						termForm.Show();
						break;
					// The class is shown and selected in the tree before EditClass starts, so the
					// edit works on the class the user sees.
					case Actions.OrgCenterRecordType.Class:
						// Make sure class form is active
						GotoRecord(Actions.OrgCenterRecordType.Class, recordKey, true);

						// Start edit process
						classHome1.EditClass();
						break;
					default:
						throw new Exception("Unhandled record type of " + type + " for EDIT action");
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}


		/// <summary>
		/// Deletes the specified entity
		/// </summary>
		/// <param name="type"></param>
		/// <param name="recordKey"></param>
		/// <param name="setTreeNode"></param>
		public bool DeleteRecord(Actions.OrgCenterRecordType type, int recordKey, bool setTreeNode)			// OrgCenterForm
		{
			// Returns true only when a record was actually deleted; a refusal, a No answer or a
			// caught error returns false.
			bool ret = false;				// returns true if delete successful

			try
			{
				switch(type)
				{
					case Actions.OrgCenterRecordType.Term:
						// The class list is filtered by the term column, for example "Term = 7"
						// for key 7; any row left means the term still has classes and the delete
						// is refused with a message.
						DataRow termRow = DataAccess.GetTermDetails(recordKey);
						DataView classView = new DataView(DataAccess.GetClassesDtlsForTerm(recordKey));
						classView.RowFilter = "Term = " + recordKey;

						if (classView.Count > 0)
						{
							MessageBox.Show("You must first delete all classes in " + GetTermName(termRow) + ".", Convert.ToString(termRow["TermType"]) + " not empty");
							return false;
						}

						//
						// Last chance for user to save from accidental deletion
						//
						DialogResult result;
						result = MessageBox.Show("Do You want to delete this term ?" ,
							"ElneDor", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						if (result == DialogResult.No)
							// cancel operation
						{
							return false;
						}

						//
						// Validations cleared - go ahead with deletion
						//
						AlroNor.DataAccess.DeleteTerm(recordKey);

						// Next find a new term to select
						DataTable allTerms = AlroNor.DataAccess.GetAllTerms();
						// Keeps orgCenterTree1_BeforeFocusNode from asking about unsaved changes
						// while the tree moves to another term below; it is set back to false once
						// the reselection is done.
						blnLoadAfterDelete = true;
						if (allTerms.Rows.Count>0)
						{
							// Tell term selector to set the current term
							orgCenterTree1.SelectTerm(FindCurrentTerm());
							// blnEmptyOrg records whether any term remains, so btnDeleteTerm_Click
							// can disable New Term afterwards.
							blnEmptyOrg = false;
						}
						else
						{
							// Setup an "empty org center" panel. Things are automatically setup for this first time through because of 
							// SelectedTab's initial value
							orgCenterTree1.SelectTerm(-1);
							blnEmptyOrg = true;
						}
						blnLoadAfterDelete = false;
						ret = true;

						// done!
						break;
					// Asks through DeleteConfirmation, shown modal with the class row; on Yes,
					// calendar appointments go first, then the database rows, then the global
					// class-deleted event.
					case Actions.OrgCenterRecordType.Class:
			
						#region delete - confirm class deletion
						// A class key with no details row throws here, is reported, and the method
						// returns false.
						DataRow row = DataAccess.GetClassDetails(recordKey).Rows[0];
						DeleteConfirmation confirmForm = new DeleteConfirmation();
						confirmForm.ClassToDelete=row;
						confirmForm.ShowDialog();
						if (confirmForm.DialogResult==DialogResult.Yes)
						{
							//
							// Remove appointments
							//
							CalendarDataStore.DisableEvents();

							// Appointments are removed before DeleteClassAndDependencies because
							// their keys are read from the assignment and task rows that the
							// delete removes; each task's appointments go before its assignment's,
							// and the class lecture and lab entries go last.
							DataTable assignmentsTbl = AlroNor.DataAccess.GetAllAssignmentsForClass(recordKey);
							if (assignmentsTbl.Rows.Count>0)
							{
								foreach(DataRow aRow in assignmentsTbl.Rows)
								{
									DataTable taskTable=AlroNor.DataAccess.GetAssignmentDS(Convert.ToInt32(aRow["Assign_key"])).Tables[0];
									if (taskTable.Rows.Count>0)
									{
										foreach(DataRow tRow in taskTable.Rows)
										{
											CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.Task, Convert.ToInt32(tRow["Task_key"])));
										}
									}
									CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.Assignment, Convert.ToInt32(aRow["Assign_key"])));
								}
							}
							CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.ClassLecture, recordKey));
							CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.ClassLab, recordKey));
							CalendarDataStore.EnableEvents();

							// Only after the calendar has been cleaned are the class and its
							// dependent rows removed.
							AlroNor.DataAccess.DeleteClassAndDependencies(recordKey);
						
							//
							// Tell org center the class has been deleted
							//
							AlroNor.GlobalEvents.OrgCenterGlobalEvents.RaiseClassDeletedEvent(recordKey);
						
							return true;
						}
							// Do not delete if no
						else
						{	
							return false;
						}

						#endregion

					// The class key is read while the assignment row still exists, because the
					// deleted-assignment event below carries the class key, not the assignment
					// key.
					case Actions.OrgCenterRecordType.Assignment:
			
						// First get the class key before we delete the row
						DataRow assignmentRow = DataAccess.GetAssignmentDetails(recordKey).Rows[0];
						int classKey = Convert.ToInt32 (assignmentRow["Class_key"]);

						// Last chance for user to save from accidental deletion
						DialogResult result_msg2 = MessageBox.Show("Do you want to delete this Assignment ?" ,
							"Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						
						if (result_msg2 == DialogResult.Yes)
						{
							//
							// Remove appointments
							//
							CalendarDataStore.DisableEvents();
							
							// Task appointments are found through the assignment's task table and
							// removed before the assignment's own appointment, inside the same
							// DisableEvents/EnableEvents bracket used for classes.
							DataTable assignmentTaskTable=AlroNor.DataAccess.GetAssignmentDS(recordKey).Tables[0];
							if (assignmentTaskTable.Rows.Count>0)
							{
								foreach(DataRow tRow in assignmentTaskTable.Rows)
								{
									CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.Task, Convert.ToInt32(tRow["Task_key"])));
								}
							}
							CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.Assignment, recordKey));

							CalendarDataStore.EnableEvents();


							//
							// Validations cleared - go ahead with deletion
							//
							DataAccess.DeleteAssignment(recordKey);

							AlroNor.GlobalEvents.OrgCenterGlobalEvents.RaiseAssignmentDeletedEvent(classKey);

							return true;
						}
							// Cancel operation
						else
						{
							return false;
						}
					default:
						// Unhandled record types end in the catch and return false.
						throw new Exception("Unhandled record type of " + type + " for DELETE action");
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}

			// If we make it down here, there was some kind of error
			return ret;
			
		}

		/// <summary>
		/// Removes a class's calendar entries in the same order as a class delete (each task, then
		/// its assignment, then lecture and lab) without touching the database; termForm_TermAdded
		/// uses it before adding the class back to the calendar.
		/// </summary>
		private void DeleteClassAppointments(int classId)
		{
			//
			// Remove appointments
			//
			CalendarDataStore.DisableEvents();

			DataTable assignmentsTbl = AlroNor.DataAccess.GetAllAssignmentsForClass(classId);
			if (assignmentsTbl.Rows.Count>0)
			{
				foreach(DataRow aRow in assignmentsTbl.Rows)
				{
					DataTable taskTable=AlroNor.DataAccess.GetAssignmentDS(Convert.ToInt32(aRow["Assign_key"])).Tables[0];
					if (taskTable.Rows.Count>0)
					{
						foreach(DataRow tRow in taskTable.Rows)
						{
							CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.Task, Convert.ToInt32(tRow["Task_key"])));
						}
					}
					CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.Assignment, Convert.ToInt32(aRow["Assign_key"])));
				}
			}
			CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.ClassLecture, classId));
			CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.ClassLab, classId));
			CalendarDataStore.EnableEvents();
		}

		/// <summary>
		/// Hides formatting bar.
		/// </summary>
		public void RemoveFormattingBar()
		{
			// Used by other forms; this class's own handlers call Bars.Remove directly.
			this.childFrameBarManager1.Bars.Remove(barFormatting); 
		}

		/// <summary>
		/// Shows formatting bar.
		/// </summary>
		public void AddFormattingBar()
		{
			// Counterpart of RemoveFormattingBar for other forms.
			this.childFrameBarManager1.Bars.Add(barFormatting); 
	  }
		#endregion
		/// <summary>
		/// Gate used before class, assignment and term menu actions: it returns true when no notes
		/// are loaded; otherwise it pulls the title being typed into the current row, checks that
		/// row, and on success runs AutoSave. A false result makes the caller do nothing, so a note
		/// with an empty or duplicate title blocks those actions.
		/// </summary>
		public bool OnSaveValidate()
		{
			if(dtNotes!=null && dtNotes.Rows.Count>0)
			{
				// Grid row indexes start at 1, below the header row, so grid row N maps to
				// dtNotes.DefaultView[N-1], the view the grid shows in its sort order. For example,
				// grid row 3 is view row 2. Every note lookup in this form relies on this offset.
				DataRow currentRow=dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row;
				// Only when the title column is active does the grid's editing control hold text
				// not yet in the row; a blank typed title is ignored here and the stored title is
				// checked instead.
				if(this.gridNoteList.CurrentCell.ColIndex == 2 && this.gridNoteList.CurrentCell.Renderer!=null)
					if(!this.gridNoteList.CurrentCell.Renderer.ControlText.Trim().Equals(string.Empty))
						currentRow["Note_title"]=this.gridNoteList.CurrentCell.Renderer.ControlText;
				if(OnSaveValidate(currentRow))
				{
					AutoSave();
					return true;
				}
				else
					return false;
			}
			return true;
		}
		/// <summary>
		/// A null row passes. Otherwise the trimmed title is counted against every row of dtNotes,
		/// the row itself included, so a count above 1 means a duplicate: with titles "Lab", "Lab "
		/// and "Quiz", checking the first gives a count of 2 and returns false with isDuplicate
		/// set. An empty title fails without setting isDuplicate, and a caught error also fails.
		/// </summary>
		private bool OnSaveValidate(DataRow currentRow)
		{
			try
			{
				if(currentRow==null)
				{	
					savedSuccessfully=true;
					return true;
				}
				string currentValue=currentRow["Note_title"].ToString().Trim();
					
				// The title being typed in the grid replaces the stored one, both in the row and
				// as the value that is compared.
				if(this.gridNoteList.CurrentCell.ColIndex == 2 && this.gridNoteList.CurrentCell.Renderer!=null)
					if(!this.gridNoteList.CurrentCell.Renderer.ControlText.Trim().Equals(string.Empty))
					{
						currentRow["Note_title"]=this.gridNoteList.CurrentCell.Renderer.ControlText;
						currentValue= this.gridNoteList.CurrentCell.Renderer.ControlText;
					}

				if(currentValue != String.Empty)
				{
					int  count=0;
					
					foreach(DataRow rows in dtNotes.Rows)
					{
						if(rows["Note_title"].ToString().Trim()==currentValue)
							count=count+1;
					}
					
					if(count>1)
					{
						savedSuccessfully=false;
						isDuplicate=true;
						return false;
					}
					else
					{
						savedSuccessfully=true;	
						return true;
					}
					
				}
				else
				{
					savedSuccessfully=false;
					return false;
				}
				
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message,e);
				savedSuccessfully=false;
				return false;
			}
		}
		#region PopulateData, UpdateData
		/// <summary>
		/// Loads the notes of classId that match the trimmed find text into a new table, binds the
		/// grid to it and clears the editor when nothing came back.
		/// </summary>
		private void PopulateData()
		{
			try
			{	
				dtNotes =AlroNor.DataAccess.GetAllClassNotesForClass(classId,txtFind.Text.Trim());
				this.gridNoteList.DataSource=dtNotes;
				// The new table's view gets the sort handler; since dtNotes is replaced on every
				// call, OnNotesViewListChanged checks which table the editor's row belongs to.
				dtNotes.DefaultView.ListChanged += new ListChangedEventHandler(this.OnNotesViewListChanged);
				if(dtNotes.Rows.Count==0)
				{
					this.classHome1.notesEditor1.RTF=String.Empty;
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message,e);
			}
		}
		/// <summary>
		/// Writes title, RTF, plain text and background image file of one note with a parameterized
		/// UPDATE keyed on Class_note_key; it does nothing while a spell check runs or for a null
		/// row, and errors are reported without being thrown.
		/// </summary>
		private void UpdateNotes(DataRow currentRow)
		{
			try
			{
				if(!isSpellCheck)
				{
					if(currentRow==null)
						return;
					SqlCommand cmd=new SqlCommand();
					cmd.CommandText="UPDATE 	dbo.Class_notes " +
						" SET Note_title = @note_title,	Notes = @notes , BkgrdFileName = @fileName,NoteText = @noteText WHERE  Class_note_key = @note_key";
					cmd.Connection=AlroNor.DataAccess.ConnectionTMDB;
					cmd.Parameters.Add("@note_key", SqlDbType.Int,4).Value=Convert.ToInt32(currentRow["Class_note_key"]);
					// The 400-character title parameter matches the grid's MaxLength of 400 for
					// the title column.
					cmd.Parameters.Add("@note_title", SqlDbType.VarChar,400).Value=Convert.ToString(currentRow["Note_title"]);
					cmd.Parameters.Add("@notes", SqlDbType.NText).Value=Convert.ToString(currentRow["Notes"]);
					// Loading the RTF into the hidden RichTextBox lets RTFToHtml produce the plain
					// text that is stored both in the row and in the NoteText column; RTF the box
					// cannot parse throws, and the catch then reports it before any write.
					text.Clear();
					text.Rtf=currentRow["Notes"].ToString();
					RTFToHTML.RTFToHtml rtfConvertor=new RTFToHTML.RTFToHtml();
					rtfConvertor.RTF=this.text.Rtf ;
					string noteText=rtfConvertor.GetPlainText();
					currentRow["NoteText"]=noteText;
					cmd.Parameters.Add("@noteText", SqlDbType.NText).Value=noteText;
					
					// The background file name comes from the editor, not from the row, and is
					// copied into the row only after the database write.
					cmd.Parameters.Add("@fileName", SqlDbType.NVarChar,510).Value =this.classHome1.notesEditor1.BackGroundImageFile;
					cmd.ExecuteScalar();
                    currentRow["BkgrdFileName"]=this.classHome1.notesEditor1.BackGroundImageFile;

				}
			
				
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message,e);
			}
		}
		#endregion

		public void ChangeBackGroundPicture()
		{
			classHome1.notesEditor1.ChangeBackGroundPicture();
		}
		/// <summary>
		/// Sets the find box to nine tenths of the given width with integer arithmetic, for example
		/// 195 gives 1755 / 10 = 175.
		/// </summary>
		public void RefreshNoteListPnl(int width)
		{
			try
			{
				this.noteListPnl.Refresh();
				this.txtFind.Width=width*9/10;
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message,e);
			}
		}
		/// <summary>
		/// Saves the current note, then inserts an empty-titled note for classId, reloads the list
		/// and opens the new row's title for editing; if the current note's title is empty or
		/// duplicate, only the grid gets focus.
		/// </summary>
		private void NewNote()
		{
			try
			{	
				// After this line focus leaving the editor no longer calls AutoSave; nothing in
				// this method attaches that handler again.
				this.classHome1.notesEditor1.TernLostFocus-=new NotesEditor.TernLostFocusHandler(this.OnNotesEditor1_TernLostFocus);
				this.txtFind.Clear();
				this.lblSrchResults.Text ="Notes :";
				DataRow currentRow=null;
					
				// The editor's text is copied into the current row first so the UpdateNotes below
				// writes what the user sees.
				if(dtNotes.Rows.Count>0)
				{
					// Update classhome tern's data if its not updated
					if(this.classHome1.notesEditor1.RTF != dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"].ToString())
					{
						dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"] = this.classHome1.notesEditor1.RTF;

					}
					
					currentRow=dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row;
				}
				if(OnSaveValidate(currentRow))
				{
					UpdateNotes(currentRow);
					DataRow noteRow=dtNotes.NewRow();
					noteRow["Class_note_key"]=-1;
					noteRow["Note_title"]=System.String.Empty;
					noteRow["Note_date"]=DateTime.Now;
					noteRow["Class_key"]=this.classId;
					// The insert returns the new note's key, which replaces the -1 placeholder;
					// the note is stored with an empty title and the string form of the row's
					// empty notes value.
					noteRow["Class_note_key"]= AlroNor.DataAccess.InsertClassNotes(Convert.ToInt32(noteRow["Class_key"]),Convert.ToString(noteRow["note_title"]),Convert.ToString(noteRow["notes"]));
					dtNotes.Rows.Add(noteRow);
					// Reloading replaces dtNotes with a table read back from the database, which
					// includes the inserted note.
					PopulateData();
					classHome1.notesEditor1.RTF=String.Empty;
					// RowLeave is detached only around the programmatic move, so its validation
					// and save do not run for that move.
					this.gridNoteList.RowLeave-=new GridRowEventHandler(this.OnGridNoteList_RowLeave);
					// With the header as row 0, the row count is the index of the last data row,
					// and the column count (2) is the title column; with 4 notes the cell moves to
					// row 4, column 2.
					this.gridNoteList.CurrentCell.MoveTo(dtNotes.Rows.Count,this.gridNoteList.GridBoundColumns.Count);
					this.gridNoteList.RowLeave+=new GridRowEventHandler(this.OnGridNoteList_RowLeave);
					this.gridNoteList.CurrentCell.BeginEdit(true);
					this.gridNoteList.Focus();
				}
				else
				{
					this.gridNoteList.Focus();
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		
		/// <summary>
		/// Returns true after moving focus to the notes editor, which happens only when the grid
		/// has focus in the title column.
		/// </summary>
		public bool SetFocusToTextPad()
		{
			if(this.gridNoteList.ContainsFocus && this.gridNoteList.CurrentCell.ColIndex==2)
			{
				classHome1.notesEditor1.SetFocus();
				return true;
			}
			else
				return false;
		}
		public void UndoTern()
		{
			// The cast runs only after the first test shows the ClassHome card, so
			// MainVisibleControl is classHome1 at that point; the same guard protects the four
			// clipboard methods below.
			if(this.SelectedTab==OrgCenterTabs.ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab== ClassHomeTabs.NotesEditor)
			{
				classHome1.notesEditor1.UndoTern();
			}
		}
		public void CutTernText()
		{
			if(this.SelectedTab==OrgCenterTabs.ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab==ClassHomeTabs.NotesEditor)
			{
				this.classHome1.notesEditor1.Cut();
			}
		}
		public void CopyTernText()
		{
			if(this.SelectedTab==OrgCenterTabs.ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab==ClassHomeTabs.NotesEditor)
			{
				this.classHome1.notesEditor1.Copy();
			}
		}
		public void PasteTernText()
		{
			if(this.SelectedTab==OrgCenterTabs.ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab==ClassHomeTabs.NotesEditor)
			{
				classHome1.notesEditor1.Paste();
			}
		}
		public void SelectAllTernText()
		{
			if(this.SelectedTab==OrgCenterTabs.ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab==ClassHomeTabs.NotesEditor)
			{
				classHome1.notesEditor1.SelectAll();
			}
		}
		private void OnNotesEditorNewNoteClicked(object sender, System.EventArgs e)
		{
			NewNote();
		}
		private void OnBtnNewNote_Click(object sender, System.EventArgs e)
		{
			try
			{	
				NewNote();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Clears the search first so the reload after deletion shows every note, then deletes the
		/// note at the current grid row on a Yes answer and clears the flags left by earlier title
		/// checks.
		/// </summary>
		private void OnBtnDeleteNote_Click(object sender, System.EventArgs e)
		{
			try
			{	
				if(dtNotes.Rows.Count>0)
				{
					this.txtFind.Clear();
					this.lblSrchResults.Text ="Notes :";
					DialogResult result_msg = MessageBox.Show("Do you want to delete this Note ?" ,
						"Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						
					if (result_msg == DialogResult.Yes)
					{
						// The key is read from the view row under the current cell, using the same
						// one-row header offset as the other lookups.
						AlroNor.DataAccess.DeleteClassNotes(Convert.ToInt32(dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Class_note_key"]));
						PopulateData();
						savedSuccessfully=true;
						isDuplicate=false;
					}
				}
				else
				{
					MessageBox.Show("There is no selected Class Note to delete.","ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// Copies the editor's text into the row being left and saves it; when its title is empty
		/// or duplicate, cancelling the event keeps the current cell on that row.
		/// </summary>
		private void OnGridNoteList_RowLeave(object sender, GridRowEventArgs e)
		{
			try
			{	
				// From here on focus leaving the editor does not trigger AutoSave; this handler
				// does not attach it again.
				this.classHome1.notesEditor1.TernLostFocus-=new NotesEditor.TernLostFocusHandler(this.OnNotesEditor1_TernLostFocus);
				// Update classhome tern's data if its not updated
				if(this.classHome1.notesEditor1.RTF != dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"].ToString())
				{
					dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"] = this.classHome1.notesEditor1.RTF;
				}
				
				DataRow currentRow=dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row;
				if(OnSaveValidate(currentRow))
				{
					UpdateNotes(currentRow);
				}
				else
					e.Cancel=true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// A sort of the list brings another note to the current row. The editor's text is saved
		/// to the note it was loaded from first; then the editor shows the note now at the current
		/// row, as on entering its row, so that what is saved from the editor stays with its note.
		/// </summary>
		private void OnNotesViewListChanged(object sender, ListChangedEventArgs e)
		{
			// A DataView raises Reset when its sort changes; rows that belong to a table
			// PopulateData has since replaced are ignored.
			if(e.ListChangedType == ListChangedType.Reset && noteInEditor != null && noteInEditor.Table == dtNotes)
			{
				if(this.classHome1.notesEditor1.RTF != noteInEditor["Notes"].ToString())
				{
					noteInEditor["Notes"] = this.classHome1.notesEditor1.RTF;
					UpdateNotes(noteInEditor);
				}
				// Reuses the row-enter logic with the current row index, so the editor and
				// noteInEditor follow the row now under the current cell.
				OnGridNoteList_RowEnter(this.gridNoteList, new GridRowEventArgs(this.gridNoteList.CurrentCell.RowIndex));
			}
		}
		/// <summary>
		/// Loads the RTF of view row e.RowIndex - 1 into the editor and records that row as
		/// noteInEditor; null or empty note tables are skipped, and an index error is reported.
		/// </summary>
		private void OnGridNoteList_RowEnter(object sender, GridRowEventArgs e)
		{
			try
			{	
				if(dtNotes!=null && dtNotes.Rows.Count>0 &&  dtNotes.Rows.Count >= e.RowIndex-1)
				{
					classHome1.notesEditor1.RTF= dtNotes.DefaultView[e.RowIndex-1]["Notes"].ToString();
					noteInEditor = dtNotes.DefaultView[e.RowIndex-1].Row;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// Puts focus on the title column of the current row.
		/// </summary>
		public void SetFocusToCurrentCell()
		{
			this.gridNoteList.Focus();
			this.gridNoteList.CurrentCell.MoveTo(this.gridNoteList.CurrentCell.RowIndex,2,GridSetCurrentCellOptions.SetFocus);
		}
		/// <summary>
		/// Leaving the title column with an empty or duplicate title shows a warning and puts focus
		/// back on that cell; leaving the read-only date column moves focus on to the title column
		/// of the same row.
		/// </summary>
		private void OnGridNoteListCurrentCellControlLostFocus(object sender, ControlEventArgs e)
		{
			if(gridNoteList.CurrentCell.ColIndex==2 && !OnSaveValidate(dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row))
			{
				MessageBox.Show("Please Enter Valid Note Title","Validation",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.gridNoteList.CurrentCell.MoveTo(this.gridNoteList.CurrentCell.RowIndex,2,GridSetCurrentCellOptions.SetFocus);
				return;
			}
			else if(this.gridNoteList.CurrentCell.ColIndex==1)
				this.gridNoteList.CurrentCell.MoveTo(this.gridNoteList.CurrentCell.RowIndex,2,GridSetCurrentCellOptions.SetFocus);
		}
		/// <summary>
		/// While the pointer is over the Delete Note button, the grid's row-leave and lost-focus
		/// validation are detached, so focus moving from the grid to the button neither validates
		/// nor saves the note about to be deleted; MouseLeave attaches both again.
		/// </summary>
		private void OnBtnDeleteNote_MouseEnter(object sender, EventArgs e)
		{
			this.gridNoteList.RowLeave-=new GridRowEventHandler(this.OnGridNoteList_RowLeave);
			this.gridNoteList.CurrentCellControlLostFocus-=new System.Windows.Forms.ControlEventHandler(this.OnGridNoteListCurrentCellControlLostFocus);
		}
		
		private void OnBtnDeleteNote_MouseLeave(object sender, System.EventArgs e)
		{
			this.gridNoteList.RowLeave+=new GridRowEventHandler(this.OnGridNoteList_RowLeave);
			this.gridNoteList.CurrentCellControlLostFocus+=new System.Windows.Forms.ControlEventHandler(this.OnGridNoteListCurrentCellControlLostFocus);
		}
		/// <summary>
		/// Pressing the Ctrl key on its own deactivates the current cell; other keys pass through
		/// untouched.
		/// </summary>
		private void OnGridNoteListCurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{	
				if(e.KeyCode ==Keys.ControlKey)
				{
					this.gridNoteList.CurrentCell.Deactivate(true);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Saves the current note, then reloads the list filtered by the find text and labels it as
		/// search results; an empty or duplicate title stops the search and returns focus to the
		/// grid. With no notes loaded it just reloads.
		/// </summary>
		private void OnBtnSearch_Click(object sender, System.EventArgs e)
		{                      
			try
			{	
				if(dtNotes.Rows.Count>0)
				{
                
					// Update classhome tern's data if its not updated
					if(this.classHome1.notesEditor1.RTF != dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"].ToString())
					{
						dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"] = this.classHome1.notesEditor1.RTF;
					}
				
					DataRow currentRow=dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row;

					if(OnSaveValidate(currentRow))
					{
						UpdateNotes(currentRow);
						this.lblSrchResults.Text ="Search Results :";
						PopulateData();
					}
					else
					{
						this.gridNoteList.Focus();
						return;
					}
				}
				else
				{
					PopulateData();
				}

				// If the search matched nothing, the editor is cleared so it does not keep showing
				// a note that is no longer listed.
				if(this.dtNotes.DefaultView.Count==0)
				{
					classHome1.notesEditor1.RTF =String.Empty;
				}

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}
			
		public bool TextPadContainsFocus
		{
			get
			{
				return classHome1.notesEditor1.HasFocus;
			}
		}

	
        
		#region IOrgCenterTitleProvider Members

		/// <summary>
		/// Called when an action is raised by a child object
		/// </summary>
		/// <param name="args"></param>
		public void RaiseMenuContextChanged(MenuContextChangedArgs args)
		{
			// Errors raised by subscribers are reported here and not passed back to the child
			// control.
			try
			{

				if (MenuContextChanged != null)
				{
					// Tell menu bar it should check
					MenuContextChanged(this, args);
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Updates the caption bar with information on this form
		/// </summary>
		public void SetTitleBar()
		{
			
			// Decide which edit page is actively in the card layout
			try
			{
				// The visible card supplies the title when it implements IOrgCenterTitleProvider;
				// any error, such as none of the cards matching, sets the title to "-".
				if (this.MainVisibleControl is IOrgCenterTitleProvider)
				{
					IOrgCenterTitleProvider active = (IOrgCenterTitleProvider)MainVisibleControl;
					sectionHeader1.Title = active.GetOrgCenterTitle();
				}
				else
				{
					sectionHeader1.Title = "Organization Center : Unknown Section";
				}
		
			}
			catch(System.Exception)
			{
				// Might not have a selected term
				this.sectionHeader1.Title = "-";
			}



		}


		/// <summary>
		/// Determines if the specified term action is enabled
		/// </summary>
		/// <param name="action"></param>
		/// <returns></returns>
		public bool IsActionEnabled(TermActions action)
		{
			// Add Term is always allowed; Edit Term and Delete Term need a selected term, that is
			// a key other than -1. An unrecognized action is reported and returns false.
			bool enabled = false;
			try
			{
				switch(action)
				{
					case TermActions.AddTerm:
						enabled = true;
						break;
					case TermActions.DeleteTerm:
						enabled = (orgCenterTree1.SelectedTermKey != -1);
						break;
					case TermActions.EditTerm:
						enabled = (orgCenterTree1.SelectedTermKey != -1);
						break;
					default:
						throw new Exception("Unrecognized option of " + action);
				}
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e );
			}
			return enabled;
		}


		/// <summary>
		/// Shows the edit term page 
		/// </summary>
		/// <returns></returns>
		public bool EditTerm()
		{

			try
			{
				// Goes through PerformAction so the save-or-discard prompt runs before the term
				// form opens.
				return PerformAction(new Actions.SimpleRecordAction(Actions.OrgCenterRecordActionType.Edit, Actions.OrgCenterRecordType.Term, orgCenterTree1.SelectedTermKey));
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e );
				return false;
			}


		}

		/// <summary>
		/// Shows the new-term page 
		/// </summary>
		/// <returns></returns>
		public bool NewTerm()
		{
			try
			{
				// No record key is given, since a new term has no parent.
				return PerformAction(new Actions.SimpleRecordAction(Actions.OrgCenterRecordActionType.New, Actions.OrgCenterRecordType.Term));
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e );
				return false;
			}

		}


		/// <summary>
		/// Deletes the term
		/// </summary>
		/// <returns></returns>
		public bool DeleteTerm()
		{
			try
			{

				// PerformAction skips the save prompt for deletes, so DeleteRecord's own checks
				// and confirmation are the only questions asked.
				return PerformAction(new Actions.SimpleRecordAction(Actions.OrgCenterRecordActionType.Delete, Actions.OrgCenterRecordType.Term, orgCenterTree1.SelectedTermKey));
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e );
				return false;
			}


		}


		#endregion

		#region Helper methods
		/// <summary>
		/// Helper method to format a consistent term description
		/// </summary>
		/// <param name="term"></param>
		/// <returns></returns>
		private string GetTermName(DataRow term)
		{
			// A null row gives an empty string. Otherwise name, type and year are joined with
			// spaces; if a column is missing, the fallback uses the key, for example "Term [12]"
			// for key 12.
			if (term == null)
			{
				return string.Empty;
			}
			else
			{
				string ret;

				try
				{
					ret = term["TermName"] + " " + term["TermType"] + " " + term["TermYear"];
				}
				catch(System.Exception)
				{
					ret = "Term [" + Convert.ToInt32(term["Term_Key"]) + "]";
				}

				return ret;
			}
		}

		/// <summary>
		/// A child control changed its menu context - refresh the menus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void childControl_MenuContextChanged(object sender, MenuContextChangedArgs args)
		{
			try
			{
				UpdateMenuItemVisibility();
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Enables the menu items according to the control currently shown
		/// </summary>
		private void UpdateMenuItemVisibility()
		{
			// Each group of buttons is enabled only when the visible card implements that group's
			// consumer interface and reports the action as enabled; a card without the interface
			// disables the whole group. Errors are reported, which leaves later groups in their
			// previous state.
			try
			{
				Control visibleControl = MainVisibleControl;
				bool consumerFound;

				// Classes
				IClassActionConsumer classConsumer = visibleControl as IClassActionConsumer;
				consumerFound = (classConsumer != null);
				btnNewClass.Enabled = consumerFound && classConsumer.IsActionEnabled(ClassActions.NewClass);
				btnEditClass.Enabled = consumerFound && classConsumer.IsActionEnabled(ClassActions.EditClass);
				// Delete Class follows the Edit Class state, not a delete-specific check.
				btnDeleteClass.Enabled = consumerFound && classConsumer.IsActionEnabled(ClassActions.EditClass);

				// Save / discard
				ISaveChangesActionConsumer saveConsumer = visibleControl as ISaveChangesActionConsumer;
				consumerFound = (saveConsumer != null);
				btnSaveChanges.Enabled = consumerFound && saveConsumer.IsActionEnabled(SaveChangesActions.SaveChanges);
				btnDiscardChanges.Enabled = consumerFound && saveConsumer.IsActionEnabled(SaveChangesActions.DiscardChanges);

				// Class notes
				IClassNoteActionConsumer noteConsumer = visibleControl as IClassNoteActionConsumer;
				consumerFound = (noteConsumer != null);
				btnNewNote.Enabled = consumerFound && noteConsumer.IsActionEnabled(ClassNoteActions.NewClassNote);
				// Delete Note does not ask a consumer: it is enabled exactly while the notes
				// editor tab of the class home is showing.
				btnDeleteNote.Enabled = (this.SelectedTab == OrgCenterTabs.ClassHome && ((ClassHome)MainVisibleControl).SelectedTab == ClassHomeTabs.NotesEditor);

				// Terms
				ITermActionConsumer termConsumer = this;
				// Term actions are always asked of this form, so consumerFound is true here and
				// enablement comes from IsActionEnabled(TermActions).
				consumerFound = (termConsumer != null);
				btnNewTerm.Enabled = consumerFound && termConsumer.IsActionEnabled(TermActions.AddTerm);
				btnEditTerm.Enabled = consumerFound && termConsumer.IsActionEnabled(TermActions.EditTerm);
				btnDeleteTerm.Enabled = consumerFound && termConsumer.IsActionEnabled(TermActions.DeleteTerm);

				// Assignments
				IAssignmentActionConsumer assignmentConsumer = visibleControl as IAssignmentActionConsumer;
				consumerFound = (assignmentConsumer != null);
				btnNewAssignment.Enabled = consumerFound && assignmentConsumer.IsActionEnabled(AssignmentActions.AddAssignment);
				btnEditAssignment.Enabled = consumerFound && assignmentConsumer.IsActionEnabled(AssignmentActions.EditAssignment);
				btnDeleteAssignment.Enabled = consumerFound && assignmentConsumer.IsActionEnabled(AssignmentActions.DeleteAssignment);

				// Runs after the assignment buttons are set, so the Assignments menu disappears
				// when all three of its items are disabled.
				HideIfAllItemsAreGray(mnuAssignments);
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Hides the menu when none of its items is enabled
		/// </summary>
		/// <param name="menu"></param>
		private void HideIfAllItemsAreGray(ParentBarItem menu)
		{
			// Stops at the first enabled item; a menu with no items counts as all grey and is
			// hidden.
			bool allGray = true;
			foreach(BarItem item in menu.Items)
			{
				if (item.Enabled)
				{
					allGray = false;
					break;
				}
			}
			menu.Visible = !allGray;
		}

		/// <summary>
		/// Splits the note list width between the date and note columns
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridNoteList_QueryColWidth(object sender, GridRowColSizeEventArgs e)
		{
			// Column 1 gets half the grid's client width and stores it; every other index queried
			// reuses the last stored value, which is 0 until column 1 has been measured. For a
			// client width of 300 that gives 150.
			try
			{
				if (e.Index == 1)
				{
					notesClmnSize = e.Size = this.gridNoteList.ClientRectangle.Width/2;
				}
				else
				{
					e.Size = notesClmnSize;
				}
				// Handled tells the grid to use these sizes instead of its own.
				e.Handled = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		/// <summary>
		/// Creates and wires every control, bar and menu item: the tree and note list go into a
		/// splitter in the hidden sidebar, the three cards are named for the card layout that
		/// SelectedTab maps to (starting on "EmptySemester"), and all three bars, the formatting
		/// bar included, begin in the bar manager. It also subscribes to the static txtNotes's
		/// Action event and connects the spell checker's replace, delete and end-of-text events.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OrgCenterForm));
			this.orgCenterTree1 = new OrgCenterTree();
			this.pnlSidebar = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlSidePanel = new System.Windows.Forms.Panel();
			this.noteListPnl = new System.Windows.Forms.Panel();
			this.gridNoteList = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcDate = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDescription = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.pnlFilters = new System.Windows.Forms.Panel();
			this.btnNewNote = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnDeleteNote = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnSearch = new System.Windows.Forms.Button();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.lblFind = new System.Windows.Forms.Label();
			this.linkLabel3 = new System.Windows.Forms.LinkLabel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.pnlCardLayout = new System.Windows.Forms.Panel();
			this.emptySemester1 = new EmptySemester();
			this.emptyOrgCenter1 = new EmptyOrgCenter();
			this.classHome1 = new ClassHome();
			this.cardLayout1 = new Syncfusion.Windows.Forms.Tools.CardLayout(this.components);
			this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.flowLayout2 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.flowLayout3 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.flowLayout4 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.childFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager(this.components, this);
			this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Organization Center");
			this.btnNewClass = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.imgMainImages = new System.Windows.Forms.ImageList(this.components);
			this.btnEditClass = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnDeleteClass = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnNewAssignment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnEditAssignment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnDeleteAssignment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.bar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Organization Center Menu");
			this.parentBarItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.parentBarItem5 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.parentBarItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.parentBarItem6 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.btnNewTerm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnEditTerm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnDeleteTerm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.mnuTerms = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.barFormatting = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Formatting");
			this.cmbBrItmFont = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.fontListBox1 = new Syncfusion.Windows.Forms.Tools.FontListBox();
			this.cmbBrItmFontSize = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.brItmFormatBold = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatItalic = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatUnderline = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNosBullets = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNos123 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignLeft = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignCenter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignRight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignJustify = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmHightLight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFontClr = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmToolsSpellCheck = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBarItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.mnuAssignments = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.mnuClassNotes = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.sectionHeader1 = new CalvaZo.SectionHeader();
			this.testPnl = new System.Windows.Forms.Panel();
			this.btnSaveChanges = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnDiscardChanges = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnClear = new System.Windows.Forms.Button();
			this.deleteNoteBtn = new System.Windows.Forms.Button();
			this.newNoteBtn = new System.Windows.Forms.Button();
			this.lblSrchResults = new System.Windows.Forms.Label();
			this.wordDictionary = new NetSpell.SpellChecker.Dictionary.WordDictionary(this.components);
			this.SpellChecker = new NetSpell.SpellChecker.Spelling(this.components);
			this.pnlSidebar.SuspendLayout();
			this.noteListPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridNoteList)).BeginInit();
			this.pnlFilters.SuspendLayout();
			this.panel3.SuspendLayout();
			this.pnlCardLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cardLayout1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// orgCenterTree1
			// 
			this.orgCenterTree1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.orgCenterTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.orgCenterTree1.IncludeIndividualAssignmentsInTree = false;
			this.orgCenterTree1.LastMenuPrimaryKey = 0;
			this.orgCenterTree1.Location = new System.Drawing.Point(0, 0);
			this.orgCenterTree1.Name = "orgCenterTree1";
			this.orgCenterTree1.Size = new System.Drawing.Size(128, 224);
			this.orgCenterTree1.TabIndex = 5;
			this.orgCenterTree1.ClassItemSelected += new RenvaBex.ClassItemSelectedHandler(this.orgCenterTree1_ClassItemSelected);
			this.orgCenterTree1.OrgCenterTreeActivated += new System.EventHandler(this.orgCenterTree1_OrgCenterTreeActivated);
			this.orgCenterTree1.AssignmentsFolderItemSelected += new RenvaBex.AssignmentsFolderSelectedHandler(this.orgCenterTree1_AssignmentsFolderItemSelected);
			this.orgCenterTree1.TermItemSelected += new RenvaBex.TermItemSelectedHandler(this.orgCenterTree1_TermItemSelected);
			this.orgCenterTree1.AssignmentItemSelected += new RenvaBex.AssignmentItemSelectedHandler(this.orgCenterTree1_AssignmentItemSelected);
			this.orgCenterTree1.AddClassSelected += new System.EventHandler(this.orgCenterTree1_AddClassSelected);
			this.orgCenterTree1.AddTermSelected += new System.EventHandler(this.orgCenterTree1_AddTermSelected);
			this.orgCenterTree1.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.orgCenterTree1_BeforeFocusNode);
			this.orgCenterTree1.ClassNotesItemSelected += new RenvaBex.ClassNotesItemSelectedHandler(this.orgCenterTree1_ClassNotesItemSelected);
			this.text = new System.Windows.Forms.RichTextBox();
			// 
			// pnlSidebar
			// 
			this.pnlSidebar.Controls.Add(this.label1);
			this.pnlSidebar.Controls.Add(this.pnlSidePanel);
			this.pnlSidebar.Location = new System.Drawing.Point(70, 280);
			this.pnlSidebar.Name = "pnlSidebar";
			this.pnlSidebar.Size = new System.Drawing.Size(160, 344);
			this.pnlSidebar.TabIndex = 6;
			this.pnlSidebar.Visible = false;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(24, 256);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 72);
			this.label1.TabIndex = 8;
			this.label1.Text = "THIS PANEL SHOULD BE LEFT HOVERING. DONT DRAG IT! USE CURSOR KEYS TO MOVE IT";
			// 
			// pnlSidePanel
			// 
			this.pnlSidePanel.Location = new System.Drawing.Point(16, 16);
			this.pnlSidePanel.Name = "pnlSidePanel";
			this.pnlSidePanel.Size = new System.Drawing.Size(128, 224);
			this.pnlSidePanel.TabIndex = 7;
			// 
			// noteListPnl
			// 
			this.noteListPnl.Controls.Add(this.gridNoteList);
			this.noteListPnl.Controls.Add(this.pnlFilters);
			this.noteListPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.noteListPnl.Location = new System.Drawing.Point(0, 340);
			this.noteListPnl.Name = "noteListPnl";
			this.noteListPnl.Size = new System.Drawing.Size(538, 220);
			this.noteListPnl.TabIndex = 1;
			this.noteListPnl.Visible = false;
			// 
			// gridNoteList
			// 
			this.gridNoteList.AllowDragSelectedCols = true;
			this.gridNoteList.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.None;
			this.gridNoteList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridNoteList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridNoteList.EnableAddNew = false;
			this.gridNoteList.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																											this.gbcDate,
																											this.gbcDescription});

			this.gridNoteList.Location = new System.Drawing.Point(0, 152);
			this.gridNoteList.MinResizeColSize = 5;
			this.gridNoteList.Name = "gridNoteList";
			this.gridNoteList.Properties.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridNoteList.Properties.RowHeaders = false;
			this.gridNoteList.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridNoteList.Size = new System.Drawing.Size(180, 56);
			this.gridNoteList.SmartSizeBox = false;
			this.gridNoteList.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
			this.gridNoteList.TabIndex = 7;
			this.gridNoteList.Text = "gridNoteList";
			this.gridNoteList.ThemesEnabled = true;
			this.gridNoteList.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.gridNoteList_QueryColWidth);
			this.gridNoteList.RowLeave += new GridRowEventHandler(this.OnGridNoteList_RowLeave);
			this.gridNoteList.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGridNoteListCurrentCellKeyDown);
			this.gridNoteList.RowEnter += new GridRowEventHandler(OnGridNoteList_RowEnter);
			this.gridNoteList.CurrentCellControlLostFocus += new System.Windows.Forms.ControlEventHandler(this.OnGridNoteListCurrentCellControlLostFocus);
			// 
			// gbcDate
			// 
			this.gbcDate.HeaderText = "Date";
			this.gbcDate.MappingName = "Note_date";
			this.gbcDate.ReadOnly = true;
			this.gbcDate.StyleInfo.CellType = "Static";
			this.gbcDate.StyleInfo.Format = "MM/dd/yy";
			// 
			// gbcDescription
			// 
			this.gbcDescription.HeaderText = "Notes";
			this.gbcDescription.MappingName = "Note_title";
			this.gbcDescription.StyleInfo.MaxLength = 400;

			// 
			// pnlFilters
			// 
			this.pnlFilters.Controls.Add(this.lblSrchResults);
			this.pnlFilters.Controls.Add(this.btnClear);
			this.pnlFilters.Controls.Add(this.deleteNoteBtn);
			this.pnlFilters.Controls.Add(this.newNoteBtn);
			this.pnlFilters.Controls.Add(this.btnSearch);
			this.pnlFilters.Controls.Add(this.txtFind);
			this.pnlFilters.Controls.Add(this.lblFind);
			this.pnlFilters.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlFilters.Location = new System.Drawing.Point(0, 0);
			this.pnlFilters.Name = "pnlFilters";
			this.pnlFilters.Size = new System.Drawing.Size(264, 152);
			this.pnlFilters.TabIndex = 1;
			// 
			// deleteNoteBtn
			// 
			this.deleteNoteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteNoteBtn.Location = new System.Drawing.Point(100, 88);
			this.deleteNoteBtn.Name = "btnDeleteNote";
			this.deleteNoteBtn.TabIndex = 0;
			this.deleteNoteBtn.Text = "Delete Note";
			this.deleteNoteBtn.Click += new System.EventHandler(this.OnBtnDeleteNote_Click);
			this.deleteNoteBtn.MouseEnter += new System.EventHandler(this.OnBtnDeleteNote_MouseEnter);
			this.deleteNoteBtn.MouseLeave += new System.EventHandler(this.OnBtnDeleteNote_MouseLeave);
			// 
			// newNoteBtn
			// 
			this.newNoteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.newNoteBtn.Location = new System.Drawing.Point(10, 88);
			this.newNoteBtn.Name = "btnNewNote";
			this.newNoteBtn.TabIndex = 1;
			this.newNoteBtn.Text = "New Note";
			this.newNoteBtn.Click += new System.EventHandler(this.OnBtnNewNote_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSearch.Location = new System.Drawing.Point(10, 56);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "Search";
			this.btnSearch.Click += new System.EventHandler(this.OnBtnSearch_Click);
			// 
			// txtFind
			// 
			this.txtFind.Location = new System.Drawing.Point(10, 26);
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size(166, 20);
			this.txtFind.TabIndex = 3;
			this.txtFind.Text = "";
			// 
			// lblFind
			// 
			this.lblFind.Location = new System.Drawing.Point(10, 2);
			this.lblFind.Name = "lblFind";
			this.lblFind.Size = new System.Drawing.Size(64, 24);
			this.lblFind.TabIndex = 2;
			this.lblFind.Text = "Find Notes";
			this.lblFind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlSidebar
			// 
			this.pnlSidebar.Controls.Add(this.label1);
			this.pnlSidebar.Controls.Add(this.pnlSidePanel);
			this.pnlSidebar.Location = new System.Drawing.Point(70, 280);
			this.pnlSidebar.Name = "pnlSidebar";
			this.pnlSidebar.Size = new System.Drawing.Size(160, 344);
			this.pnlSidebar.TabIndex = 6;
			this.pnlSidebar.Visible = false;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(24, 256);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 72);
			this.label1.TabIndex = 8;
			this.label1.Text = "THIS PANEL SHOULD BE LEFT HOVERING. DONT DRAG IT! USE CURSOR KEYS TO MOVE IT";
			// 
			// hSplitter
			// 
			this.hSplitter = new CalvaZo.HSplitter(this.orgCenterTree1, 60, this.noteListPnl);
			this.hSplitter.Splitter.BackColor = Color.CornflowerBlue;
			this.hSplitter.Dock = DockStyle.Fill;
			this.pnlSidePanel.Controls.Add(this.hSplitter);
		
			this.pnlSidePanel.Location = new System.Drawing.Point(16, 16);
			this.pnlSidePanel.Name = "pnlSidePanel";
			this.pnlSidePanel.Size = new System.Drawing.Size(128, 224);
			this.pnlSidePanel.TabIndex = 7;
			// 
			// txtNotes
			// 
			txtNotes.Action+=new SubSystems.TE.Tern.EventAction(this.OnTxtNotesAction);
			// 
			// linkLabel3
			// 
			this.linkLabel3.Location = new System.Drawing.Point(0, 0);
			this.linkLabel3.Name = "linkLabel3";
			this.linkLabel3.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.pnlCardLayout);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.DockPadding.All = 3;
			this.panel3.Location = new System.Drawing.Point(0, 58);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(538, 502);
			this.panel3.TabIndex = 6;
			// 
			// pnlCardLayout
			// 
			this.pnlCardLayout.Controls.Add(this.emptySemester1);
			this.pnlCardLayout.Controls.Add(this.emptyOrgCenter1);
			this.pnlCardLayout.Controls.Add(this.classHome1);
			this.pnlCardLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCardLayout.Location = new System.Drawing.Point(3, 3);
			this.pnlCardLayout.Name = "pnlCardLayout";
			this.pnlCardLayout.Size = new System.Drawing.Size(532, 496);
			this.pnlCardLayout.TabIndex = 5;
			// 
			// emptySemester1
			// 
			this.cardLayout1.SetCardName(this.emptySemester1, "EmptySemester");
			this.emptySemester1.Location = new System.Drawing.Point(6, 6);
			this.cardLayout1.SetMinimumSize(this.emptySemester1, new System.Drawing.Size(648, 510));
			this.emptySemester1.Name = "emptySemester1";
			this.cardLayout1.SetPreferredSize(this.emptySemester1, new System.Drawing.Size(648, 510));
			this.emptySemester1.Size = new System.Drawing.Size(520, 484);
			this.emptySemester1.TabIndex = 11;
			// 
			// emptyOrgCenter1
			// 
			this.emptyOrgCenter1.AutoScrollMargin = new System.Drawing.Size(568, 300);
			this.cardLayout1.SetCardName(this.emptyOrgCenter1, "InitialSetup");
			this.emptyOrgCenter1.Location = new System.Drawing.Point(6, 6);
			this.cardLayout1.SetMinimumSize(this.emptyOrgCenter1, new System.Drawing.Size(858, 650));
			this.emptyOrgCenter1.Name = "emptyOrgCenter1";
			this.cardLayout1.SetPreferredSize(this.emptyOrgCenter1, new System.Drawing.Size(858, 650));
			this.emptyOrgCenter1.Size = new System.Drawing.Size(520, 484);
			this.emptyOrgCenter1.TabIndex = 10;
			this.emptyOrgCenter1.Load += new System.EventHandler(this.emptyOrgCenter1_Load);
			this.emptyOrgCenter1.TermAdded += new TermAddedHandler(this.emptyOrgCenter1_TermAdded);
			// 
			// classHome1
			// 
			this.classHome1.AllowDrop = true;
			this.cardLayout1.SetCardName(this.classHome1, "ClassHome");
			this.classHome1.Location = new System.Drawing.Point(6, 6);
			this.cardLayout1.SetMinimumSize(this.classHome1, new System.Drawing.Size(816, 350));
			this.classHome1.Name = "classHome1";
			this.classHome1.PageHeading = null;
			this.classHome1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cardLayout1.SetPreferredSize(this.classHome1, new System.Drawing.Size(816, 350));
			this.classHome1.SelectedTab = RenvaBex.ClassHomeTabs.Summary;
			this.classHome1.Size = new System.Drawing.Size(520, 484);
			this.classHome1.TabIndex = 8;
			this.classHome1.SelectedAssignmentChanged += new SelectedAssignmentChangedHandler(this.classHome1_SelectedAssignmentChanged);
			this.classHome1.ClassEditComplete += new ClassEditCompleteHandler(this.classHome1_ClassEditComplete);
			this.classHome1.Load += new System.EventHandler(this.classHome1_Load);
			this.classHome1.MenuContextChanged += new RenvaBex.MenuContext.MenuContextChangedHandler(this.childControl_MenuContextChanged);
			this.classHome1.OrgCenterTitleChanged += new System.EventHandler(this.childControl_OrgCenterTitleChanged);
			this.classHome1.TabChanged+=new ClassHomeSelectedTabChanged(this.classHome1_TabChanged);
			this.classHome1.AddNewCancelled+=new EventHandler(this.classHome1_AddNewCancelled);
			this.classHome1.notesEditor1.NewNoteClicked+=new NotesEditor.NewNoteClickedHandler(this.OnNotesEditorNewNoteClicked);
			this.classHome1.notesEditor1.TernLostFocus+=new NotesEditor.TernLostFocusHandler(this.OnNotesEditor1_TernLostFocus);
			this.classHome1.notesEditor1.BkGrdPictureChanged+=new NotesEditor.BkGrdPictureChangedHandler(this.OnNotesEditorBkGrdPictureChanged);
			// 
			// cardLayout1
			// 
			this.cardLayout1.BottomMargin = 6;
			this.cardLayout1.ContainerControl = this.pnlCardLayout;
			this.cardLayout1.HorzFarMargin = 6;
			this.cardLayout1.HorzNearMargin = 6;
			this.cardLayout1.LayoutMode = Syncfusion.Windows.Forms.Tools.CardLayoutMode.HorizontalMargins;
			this.cardLayout1.SelectedCard = "EmptySemester";
			this.cardLayout1.TopMargin = 6;
			// 
			// flowLayout1
			// 
			this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Center;
			this.flowLayout1.AutoHeight = true;
			this.flowLayout1.VGap = 3;
			// 
			// flowLayout3
			// 
			this.flowLayout3.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Center;
			this.flowLayout3.AutoHeight = true;
			// 
			// flowLayout4
			// 
			this.flowLayout4.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Center;
			// 
			// childFrameBarManager1
			// 
			this.childFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("childFrameBarManager1.BarPositionInfo")));
			this.childFrameBarManager1.Bars.Add(this.bar1);
			this.childFrameBarManager1.Bars.Add(this.bar2);
			this.childFrameBarManager1.Bars.Add(this.barFormatting);
			this.childFrameBarManager1.Categories.Add("Classes");
			this.childFrameBarManager1.Categories.Add("Assignments");
			this.childFrameBarManager1.Categories.Add("Class Notes");
			this.childFrameBarManager1.Categories.Add("Terms");
			this.childFrameBarManager1.Categories.Add("Edit");
            this.childFrameBarManager1.Categories.Add("File");
			this.childFrameBarManager1.Categories.Add("Org Center");
			this.childFrameBarManager1.CurrentBaseFormType = "System.Windows.Forms.Form";
			this.childFrameBarManager1.EnableCustomizing = false;
			this.childFrameBarManager1.Form = this;
			this.childFrameBarManager1.ImageList = null;
			this.childFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																											   this.btnNewClass,
																											   this.btnEditClass,
																											   this.btnDeleteClass,
																											   this.btnNewAssignment,
																											   this.btnDeleteAssignment,
																											   this.btnEditAssignment,
																											   this.btnDeleteNote,
																											   this.btnNewNote,
																											   this.parentBarItem2,
																											   this.btnNewTerm,
																											   this.btnEditTerm,
																											   this.btnDeleteTerm,
																											   this.parentBarItem1,
																											   this.mnuAssignments,
																											   this.mnuClassNotes,
																											   this.mnuTerms,
																											   this.parentBarItem3,
																											   this.parentBarItem4,
																											   this.parentBarItem5,
																											   this.btnSaveChanges,
																											   this.btnDiscardChanges,
																											   this.parentBarItem6,
																											   this.cmbBrItmFont,
																											   this.cmbBrItmFontSize,
																											   this.brItmFormatBold,
																											   this.brItmFormatItalic,
																											   this.brItmFormatUnderline,
																											   this.brItmFormatBultsNosBullets,
																											   this.brItmFormatBultsNos123,
																											   this.brItmAllignLeft,
																											   this.brItmAllignRight,
																											   this.brItmAllignCenter,
																											   this.brItmAllignJustify,
																											   this.brItmHightLight,
																											   this.brItmFontClr,
																											   this.brItmToolsSpellCheck});
			this.childFrameBarManager1.LargeImageList = null;
			// 
			// bar1
			// 
			this.bar1.BarName = "Organization Center";
			this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																							 this.btnNewClass,
																							 this.btnEditClass,
																							 this.btnDeleteClass,
																							 this.btnNewAssignment,
																							 this.btnEditAssignment,
																							 this.btnDeleteAssignment,
                                                                                             this.btnNewNote,
                                                                                             this.btnDeleteNote
																							 
																						 });

			this.bar1.Manager = this.childFrameBarManager1;
			this.bar1.SeparatorIndices.AddRange(new int[] {3,
															  6});
			// 
			// btnNewClass
			// 
			this.btnNewClass.CategoryIndex = 0;
			this.btnNewClass.ID = "New Class";
			this.btnNewClass.ImageIndex = 5;
			this.btnNewClass.ImageList = this.imgMainImages;
			this.btnNewClass.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnNewClass.Text = "New Class";
			this.btnNewClass.Click += new System.EventHandler(this.btnNewClass_Click);
			// 
			// imgMainImages
			// 
			this.imgMainImages.ImageSize = new System.Drawing.Size(16, 16);
			this.imgMainImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMainImages.ImageStream")));
			this.imgMainImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnEditClass
			// 
			this.btnEditClass.CategoryIndex = 0;
			this.btnEditClass.ID = "Edit Class";
			this.btnEditClass.ImageIndex = 6;
			this.btnEditClass.ImageList = this.imgMainImages;
			this.btnEditClass.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnEditClass.Text = "Edit Class";
			this.btnEditClass.Click += new System.EventHandler(this.btnEditClass_Click);
			// 
			// btnDeleteClass
			// 
			this.btnDeleteClass.CategoryIndex = 0;
			this.btnDeleteClass.ID = "Delete Class";
			this.btnDeleteClass.ImageIndex = 7;
			this.btnDeleteClass.ImageList = this.imgMainImages;
			this.btnDeleteClass.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnDeleteClass.Text = "Delete Class";
			this.btnDeleteClass.Click += new System.EventHandler(this.btnDeleteClass_Click);
			// 
			// btnNewAssignment
			// 
			this.btnNewAssignment.CategoryIndex = 1;
			this.btnNewAssignment.ID = "New Assignment";
			this.btnNewAssignment.ImageIndex = 3;
			this.btnNewAssignment.ImageList = this.imgMainImages;
			this.btnNewAssignment.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnNewAssignment.Text = "New Assignment";
			this.btnNewAssignment.Click += new System.EventHandler(this.btnNewAssignment_Click);
			// 
			// btnEditAssignment
			// 
			this.btnEditAssignment.CategoryIndex = 1;
			this.btnEditAssignment.ID = "Edit Assignment";
			this.btnEditAssignment.ImageIndex = 8;
			this.btnEditAssignment.ImageList = this.imgMainImages;
			this.btnEditAssignment.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnEditAssignment.Text = "Edit Assignment";
			this.btnEditAssignment.Click += new System.EventHandler(this.btnEditAssignment_Click);
			// 
			// btnDeleteAssignment
			// 
			this.btnDeleteAssignment.CategoryIndex = 1;
			this.btnDeleteAssignment.ID = "Delete Assignment";
			this.btnDeleteAssignment.ImageIndex = 9;
			this.btnDeleteAssignment.ImageList = this.imgMainImages;
			this.btnDeleteAssignment.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnDeleteAssignment.Text = "Delete Assignment";
			this.btnDeleteAssignment.Click += new System.EventHandler(this.btnDeleteAssignment_Click);
			// 
			// btnNewNote
			// 
			this.btnNewNote.CategoryIndex = 2;
			this.btnNewNote.ID = "New Note_1";
			this.btnNewNote.ImageIndex = 4;
			this.btnNewNote.ImageList = this.imgMainImages;
			this.btnNewNote.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnNewNote.Text = "New Class Note";
			this.btnNewNote.Click += new System.EventHandler(this.OnBtnNewNoteClick);
			// 
			// btnDeleteNote
			// 
			this.btnDeleteNote.CategoryIndex = 2;
			this.btnDeleteNote.ID = "Delete Note";
			this.btnDeleteNote.Text = "Delete Note";
			this.btnDeleteNote.ImageList = this.imgMainImages;
			this.btnDeleteNote.ImageIndex = 13;
			this.btnDeleteNote.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnDeleteNote.Click += new System.EventHandler(btnDeleteNote_Click);
			//
			// bar2
			// 
			this.bar2.BarName = "Org Center Menu";
			this.bar2.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)(((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RequireCloseButton | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Dockable) 
				| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DockTop) 
				| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DockBottom) 
				| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DropDownToolBar)));
            this.bar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                              this.parentBarItem4,
                                                                                              this.parentBarItem3,
                                                                                              this.parentBarItem6,
                                                                                              this.mnuTerms
                                                                                          });
			this.bar2.Manager = this.childFrameBarManager1;
			// 
			// parentBarItem4
			// 
			this.parentBarItem4.CategoryIndex = 5;
			this.parentBarItem4.ID = "&File";
			this.parentBarItem4.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																									   this.parentBarItem5,
																									   this.btnSaveChanges,
																									   this.btnDiscardChanges});
			this.parentBarItem4.MergeOrder = 10;
			this.parentBarItem4.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.parentBarItem4.Text = "&File";
			// 
			// parentBarItem5
			// 
			this.parentBarItem5.CategoryIndex = 5;
			this.parentBarItem5.ID = "&New";
			this.parentBarItem5.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.parentBarItem5.Text = "&New";
			// 
			// parentBarItem3
			// 
			this.parentBarItem3.CategoryIndex = 4;
			this.parentBarItem3.ID = "&Edit";
			this.parentBarItem3.MergeOrder = 20;
			this.parentBarItem3.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.parentBarItem3.Text = "&Edit";
			// 
			// parentBarItem6
			// 
			this.parentBarItem6.CategoryIndex = 6;
			this.parentBarItem6.ID = "Organization Center";
			this.parentBarItem6.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																										this.btnNewAssignment,
																										this.btnEditAssignment,
																										this.btnDeleteAssignment,
																										this.btnNewClass,
																										this.btnNewNote,
																										this.btnEditClass,
																										this.btnDeleteClass,
																										this.btnNewTerm,
																										this.btnEditTerm,
																										this.btnDeleteTerm});
			this.parentBarItem6.MergeOrder = 35;
			this.parentBarItem6.SeparatorIndices.AddRange(new int[] {3,
																		7});
			this.parentBarItem6.Text = "&Organization Center";
			// 
			// btnNewTerm
			// 
			this.btnNewTerm.CategoryIndex = 3;
			this.btnNewTerm.ID = "New Term";
			this.btnNewTerm.ImageIndex = 10;
			this.btnNewTerm.ImageList = this.imgMainImages;
			this.btnNewTerm.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnNewTerm.Text = "New Term";
			this.btnNewTerm.Click += new System.EventHandler(this.btnNewTerm_Click);
			// 
			// btnEditTerm
			// 
			this.btnEditTerm.CategoryIndex = 3;
			this.btnEditTerm.ID = "Edit Term";
			this.btnEditTerm.ImageIndex = 11;
			this.btnEditTerm.ImageList = this.imgMainImages;
			this.btnEditTerm.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnEditTerm.Text = "Edit Term";
			this.btnEditTerm.Click += new System.EventHandler(this.btnEditTerm_Click);
			// 
			// btnDeleteTerm
			// 
			this.btnDeleteTerm.CategoryIndex = 3;
			this.btnDeleteTerm.ID = "Delete Term";
			this.btnDeleteTerm.ImageIndex = 12;
			this.btnDeleteTerm.ImageList = this.imgMainImages;
			this.btnDeleteTerm.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.btnDeleteTerm.Text = "Delete Term";
			this.btnDeleteTerm.Click += new System.EventHandler(this.btnDeleteTerm_Click);
			// 
			// mnuTerms
			// 
			this.mnuTerms.CategoryIndex = 3;
			this.mnuTerms.ID = "Terms_1";
			this.mnuTerms.ImageIndex = 0;
			this.mnuTerms.ImageList = this.imgMainImages;
			this.mnuTerms.MergeOrder = 36;
			this.mnuTerms.Text = "Se&mesters / Term";
			this.mnuTerms.Popup += new System.EventHandler(this.mnuTerms_Popup);
			// 
			// barFormatting
			// 
			this.barFormatting.BarName = "Formatting";
			this.barFormatting.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																									   this.cmbBrItmFont,
																									   this.cmbBrItmFontSize,
																									   this.brItmFormatBold,
																									   this.brItmFormatItalic,
																									   this.brItmFormatUnderline,
																									   this.brItmFormatBultsNosBullets,
																									   this.brItmFormatBultsNos123,
																									   this.brItmAllignLeft,
																									   this.brItmAllignCenter,
																									   this.brItmAllignRight,
																									   this.brItmAllignJustify,
																									   this.brItmHightLight,
																									   this.brItmFontClr,
																									   this.brItmToolsSpellCheck});
			this.barFormatting.Manager = this.childFrameBarManager1;
			this.barFormatting.SeparatorIndices.AddRange(new int[] {2,
																	  5,
																	  7,
																	  11,
																	  13});
			// 
			// cmbBrItmFont
			// 
			this.cmbBrItmFont.CategoryIndex = 4;
			this.cmbBrItmFont.Editable = false;
			this.cmbBrItmFont.ID = "Font";
			this.cmbBrItmFont.ListBox = this.fontListBox1;
			this.cmbBrItmFont.MergeOrder = 2;
			this.cmbBrItmFont.MinWidth = 140;
			this.cmbBrItmFont.PersistTextBoxValue = true;
			this.cmbBrItmFont.Text = "Font";
			this.cmbBrItmFont.TextBoxValue = "Arial";
			this.cmbBrItmFont.Tooltip = "Font";
			this.cmbBrItmFont.PropertyChanged += new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFont_Changed);
			// 
			// fontListBox1
			// 
			this.fontListBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.fontListBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fontListBox1.Location = new System.Drawing.Point(24, 56);
			this.fontListBox1.Name = "fontListBox1";
			this.fontListBox1.TabIndex = 4;
			this.fontListBox1.Visible = false;
			// 
			// cmbBrItmFontSize
			// 
			this.cmbBrItmFontSize.CategoryIndex = 4;
			this.cmbBrItmFontSize.ChoiceList.AddRange(new string[] {
																		   "6",
																		   "7",
																		   "8",
																		   "9",
																		   "10",
																		   "11",
																		   "12",
																		   "14",
																		   "16",
																		   "18",
																		   "20",
																		   "34",
																		   "48",
																		   "72",
																		   "96"});
			this.cmbBrItmFontSize.Editable = false;
			this.cmbBrItmFontSize.ID = "Font Size";
			this.cmbBrItmFontSize.MergeOrder = 3;
			this.cmbBrItmFontSize.MinWidth = 40;
			this.cmbBrItmFontSize.Text = "Font Size";
			this.cmbBrItmFontSize.TextBoxValue = "10";
			this.cmbBrItmFontSize.Tooltip = "Font Size";
			this.cmbBrItmFontSize.PropertyChanged += new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFontSize_Changed);
			// 
			// brItmFormatBold
			// 
			this.brItmFormatBold.CategoryIndex = 4;
			this.brItmFormatBold.ID = "Bold";
			this.brItmFormatBold.ImageIndex = 14;
			this.brItmFormatBold.ImageList = this.imgMainImages;
			this.brItmFormatBold.MergeOrder = 7;
			this.brItmFormatBold.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.brItmFormatBold.Text = "Bold";
			this.brItmFormatBold.Click += new System.EventHandler(this.brItmFormatBold_Click);
			// 
			// brItmFormatItalic
			// 
			this.brItmFormatItalic.CategoryIndex = 4;
			this.brItmFormatItalic.ID = "Italic";
			this.brItmFormatItalic.ImageIndex = 15;
			this.brItmFormatItalic.ImageList = this.imgMainImages;
			this.brItmFormatItalic.MergeOrder = 8;
			this.brItmFormatItalic.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.brItmFormatItalic.Text = "Italic";
			this.brItmFormatItalic.Click += new System.EventHandler(this.brItmFormatItalic_Click);
			// 
			// brItmFormatUnderline
			// 
			this.brItmFormatUnderline.CategoryIndex = 4;
			this.brItmFormatUnderline.ID = "Underline";
			this.brItmFormatUnderline.ImageIndex = 16;
			this.brItmFormatUnderline.ImageList = this.imgMainImages;
			this.brItmFormatUnderline.MergeOrder = 9;
			this.brItmFormatUnderline.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.brItmFormatUnderline.Text = "Underline";
			this.brItmFormatUnderline.Click += new System.EventHandler(this.brItmFormatUnderline_Click);
			// 
			// brItmFormatBultsNosBullets
			// 
			this.brItmFormatBultsNosBullets.CategoryIndex = 4;
			this.brItmFormatBultsNosBullets.ID = "Bullets";
			this.brItmFormatBultsNosBullets.ImageIndex = 21;
			this.brItmFormatBultsNosBullets.ImageList = this.imgMainImages;
			this.brItmFormatBultsNosBullets.Text = "Bullets";
			this.brItmFormatBultsNosBullets.Click += new System.EventHandler(this.brItmFormatBultsNosBullets_Click);
			// 
			// brItmFormatBultsNos123
			// 
			this.brItmFormatBultsNos123.CategoryIndex = 4;
			this.brItmFormatBultsNos123.ID = "1, 2, 3";
			this.brItmFormatBultsNos123.ImageIndex = 22;
			this.brItmFormatBultsNos123.ImageList = this.imgMainImages;
			this.brItmFormatBultsNos123.Text = "1, 2, 3";
			this.brItmFormatBultsNos123.Click += new System.EventHandler(this.brItmFormatBultsNos123_Click);
			// 
			// brItmAllignLeft
			// 
			this.brItmAllignLeft.CategoryIndex = 4;
			this.brItmAllignLeft.ID = "Allign Left";
			this.brItmAllignLeft.ImageIndex = 17;
			this.brItmAllignLeft.ImageList = this.imgMainImages;
			this.brItmAllignLeft.MergeOrder = 15;
			this.brItmAllignLeft.Text = "Allign Left";
			this.brItmAllignLeft.Click += new System.EventHandler(this.brItmAllignLeft_Click);
			// 
			// brItmAllignCenter
			// 
			this.brItmAllignCenter.CategoryIndex = 4;
			this.brItmAllignCenter.ID = "Center";
			this.brItmAllignCenter.ImageIndex = 19;
			this.brItmAllignCenter.ImageList = this.imgMainImages;
			this.brItmAllignCenter.MergeOrder = 16;
			this.brItmAllignCenter.Text = "Center";
			this.brItmAllignCenter.Click += new System.EventHandler(this.brItmAllignCenter_Click);
			// 
			// brItmAllignRight
			// 
			this.brItmAllignRight.CategoryIndex = 4;
			this.brItmAllignRight.ID = "Allign Right";
			this.brItmAllignRight.ImageIndex = 18;
			this.brItmAllignRight.ImageList = this.imgMainImages;
			this.brItmAllignRight.MergeOrder = 17;
			this.brItmAllignRight.Text = "Allign Right";
			this.brItmAllignRight.Click += new System.EventHandler(this.brItmAllignRight_Click);
			// 
			// brItmAllignJustify
			// 
			this.brItmAllignJustify.CategoryIndex = 4;
			this.brItmAllignJustify.ID = "Justify";
			this.brItmAllignJustify.ImageIndex = 20;
			this.brItmAllignJustify.ImageList = this.imgMainImages;
			this.brItmAllignJustify.MergeOrder = 18;
			this.brItmAllignJustify.Text = "Justify";
			this.brItmAllignJustify.Click += new System.EventHandler(this.brItmAllignJustify_Click);
			// 
			// brItmHightLight
			// 
			this.brItmHightLight.CategoryIndex = 4;
			this.brItmHightLight.ID = "HighLight";
			this.brItmHightLight.ImageIndex = 30;
			this.brItmHightLight.ImageList = this.imgMainImages;
			this.brItmHightLight.MergeOrder = 18;
			this.brItmHightLight.Text = "HighLight";
			this.brItmHightLight.Click += new System.EventHandler(this.OnBrItmHightLightClick);
			//
			// brItmFontClr
			//
			this.brItmFontClr.CategoryIndex = 4;
			this.brItmFontClr.ID = "Font Color";
			this.brItmFontClr.ImageIndex = 31;
			this.brItmFontClr.ImageList = this.imgMainImages;
			this.brItmFontClr.MergeOrder = 18;
			this.brItmFontClr.Text = "Font Color";
			this.brItmFontClr.Click += new System.EventHandler(this.OnBrItmFontClrClick);
			//
			// wordDictionary
			//
			this.wordDictionary.DictionaryFolder = System.Windows.Forms.Application.StartupPath+"\\dic";

			// 
			// SpellChecker
			// 
			this.SpellChecker.Dictionary = null;
			this.SpellChecker.ReplacedWord+=new NetSpell.SpellChecker.Spelling.ReplacedWordEventHandler(this.SpellCheckerReplacedWord);
			this.SpellChecker.DeletedWord+=new NetSpell.SpellChecker.Spelling.DeletedWordEventHandler(this.SpellCheckerDeletedWord);
			this.SpellChecker.EndOfText+=new NetSpell.SpellChecker.Spelling.EndOfTextEventHandler(this.OnSpellCheckerEndOfText);

			// 
			// brItmToolsSpellCheck
			// 
			this.brItmToolsSpellCheck.CategoryIndex = 4;
			this.brItmToolsSpellCheck.ID = "Spell Check...";
			this.brItmToolsSpellCheck.ImageIndex = 32;
			this.brItmToolsSpellCheck.ImageList = this.imgMainImages;
			this.brItmToolsSpellCheck.MergeOrder = 18;
			this.brItmToolsSpellCheck.Shortcut = System.Windows.Forms.Shortcut.F7;
			this.brItmToolsSpellCheck.Text = "&Spell Check...";
			this.brItmToolsSpellCheck.Click += new System.EventHandler(this.OnBrItmToolsSpellCheckClick);
			
			// 
			// parentBarItem2
			// 
			this.parentBarItem2.CategoryIndex = 2;
			this.parentBarItem2.ID = "View Term";
			this.parentBarItem2.Text = "View Term";
			// 
			// parentBarItem1
			// 
			this.parentBarItem1.CategoryIndex = 3;
			this.parentBarItem1.ID = "Terms";
			this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																										this.btnNewTerm,
																										this.btnEditTerm,
																										this.btnDeleteTerm});
			this.parentBarItem1.Text = "Terms";
			// 
			// mnuAssignments
			// 
			this.mnuAssignments.CategoryIndex = 1;
			this.mnuAssignments.ID = "Assignments";
			this.mnuAssignments.ImageIndex = 1;
			this.mnuAssignments.ImageList = this.imgMainImages;
			this.mnuAssignments.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																										this.btnNewAssignment,
																										this.btnEditAssignment,
																										this.btnDeleteAssignment});
			this.mnuAssignments.MergeOrder = 11;
			this.mnuAssignments.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WindowsXP;
			this.mnuAssignments.Text = "Assignments";
			// 
			// mnuClassNotes
			// 
			this.mnuClassNotes.CategoryIndex = 2;
			this.mnuClassNotes.ID = "Class Notes";
			this.mnuClassNotes.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																							  this.btnDeleteNote});

			this.mnuClassNotes.Text = "Class Notes";
			// 
			// sectionHeader1
			// 
			this.sectionHeader1.Dock = System.Windows.Forms.DockStyle.Top;
			this.sectionHeader1.Location = new System.Drawing.Point(0, 28);
			this.sectionHeader1.Name = "sectionHeader1";
			this.sectionHeader1.Size = new System.Drawing.Size(538, 30);
			this.sectionHeader1.TabIndex = 7;
			this.sectionHeader1.Title = "Organization Center";
			// 
			// testPnl
			// 
			this.testPnl.Location = new System.Drawing.Point(0, 0);
			this.testPnl.Name = "testPnl";
			this.testPnl.TabIndex = 0;

			// 
			// btnSaveChanges
			// 
			this.btnSaveChanges.CategoryIndex = 1;
			this.btnSaveChanges.ID = "&Save";
			this.btnSaveChanges.Text = "&Save";
			this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
			// 
			// btnDiscardChanges
			// 
			this.btnDiscardChanges.CategoryIndex = 1;
			this.btnDiscardChanges.ID = "&Discard Changes";
			this.btnDiscardChanges.Text = "&Discard Changes";
			this.btnDiscardChanges.Click += new System.EventHandler(this.btnDiscardChanges_Click);
			// 
			// btnClear
			// 
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClear.Location = new System.Drawing.Point(100, 57);
			this.btnClear.Name = "btnClear";
			this.btnClear.TabIndex = 4;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.OnBtnClear_Click);

			// 
			// lblSrchResults
			// 
			this.lblSrchResults.Location = new System.Drawing.Point(10, 120);
			this.lblSrchResults.Name = "lblSrchResults";
			this.lblSrchResults.Size = new System.Drawing.Size(160, 24);
			this.lblSrchResults.TabIndex = 5;
			this.lblSrchResults.Text = "Notes :";
			this.lblSrchResults.Font=new Font("Arial", 10F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblSrchResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// OrgCenterForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(538, 560);
			this.Controls.Add(this.pnlSidebar);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.sectionHeader1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "OrgCenterForm";
			this.Text = "Organization Center";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.OrgCenterForm_Load);
			this.pnlSidebar.ResumeLayout(false);
			this.noteListPnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridNoteList)).EndInit();
			this.pnlFilters.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.pnlCardLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cardLayout1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#region cmbBrItmFont_PropertyChanged
		/// <summary>
		/// Raised for any property change on the combo; each time, the combo's current text is
		/// applied as the font in txtNotes.
		/// </summary>
		private void cmbBrItmFont_Changed(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
		{
			try
			{	
				txtNotes.SetTerFont(this.cmbBrItmFont.TextBoxValue,true);
			}
		
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region cmbBrItmFontSize_PropertyChanged
		private void cmbBrItmFontSize_Changed(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
		{
			try
			{
				// The value comes from the fixed choice list, for example "12" becomes 12; text
				// that does not parse throws a FormatException, which is reported.
				int poinSize=Convert.ToInt32(this.cmbBrItmFontSize.TextBoxValue);
				txtNotes.SetTerPointSize(poinSize ,true);
			}
		
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}
		#endregion

		#region brItmFormatBold_Click
		private void brItmFormatBold_Click(object sender, System.EventArgs e)
		{
			try
			{	
				// Toggles the command in txtNotes and swaps the button between image 14 and image
				// 23, the same pair OnTernPositionChanged uses for bold, so the button follows the
				// toggle.
				txtNotes.TerCommand(648);
				if (this.brItmFormatBold.ImageIndex!=23)
					this.brItmFormatBold.ImageIndex=23;
				else
					this.brItmFormatBold.ImageIndex=14;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmFormatItalic_Click
		private void brItmFormatItalic_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same toggle pattern as bold, with images 15 and 24.
				txtNotes.TerCommand(650);
				if (this.brItmFormatItalic.ImageIndex!=24)
					this.brItmFormatItalic.ImageIndex=24;
				else
					this.brItmFormatItalic.ImageIndex=15;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmFormatUnderline_Click
		private void brItmFormatUnderline_Click(object sender, System.EventArgs e)
		{       

			try
			{
				// Same toggle pattern as bold, with images 16 and 25.
				txtNotes.TerCommand(649);
				if (this.brItmFormatUnderline.ImageIndex!=25)
					this.brItmFormatUnderline.ImageIndex=25;
				else
					this.brItmFormatUnderline.ImageIndex=16;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion

		#region brItmFormatBultsNosBullets_Click
		private void brItmFormatBultsNosBullets_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Sends the command only; the bullet buttons have no pressed image to update.
				txtNotes.TerCommand(729);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmFormatBultsNos123_Click
		private void brItmFormatBultsNos123_Click(object sender, System.EventArgs e)
		{
			try
			{
				txtNotes.TerCommand(748);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmAllignLeft_Click
		private void brItmAllignLeft_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Alignment images form one group: the chosen button gets its alternate image (26
				// here) and the other three get their base images 19, 18 and 20, so only one shows
				// as selected.
				txtNotes.TerCommand(772);
				this.brItmAllignLeft.ImageIndex=26;
				this.brItmAllignCenter.ImageIndex=19;
				this.brItmAllignRight.ImageIndex=18;
				this.brItmAllignJustify.ImageIndex=20;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmAllignCenter_Click
		private void brItmAllignCenter_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Center gets image 28 and left, right and justify go back to 17, 18 and 20.
				txtNotes.TerCommand(657);
				this.brItmAllignLeft.ImageIndex=17;
				this.brItmAllignCenter.ImageIndex=28;
				this.brItmAllignRight.ImageIndex=18;
				this.brItmAllignJustify.ImageIndex=20;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmAllignRight
		private void brItmAllignRight_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Right gets image 27 and the others go back to their base images.
				txtNotes.TerCommand(658);
				this.brItmAllignLeft.ImageIndex=17;
				this.brItmAllignCenter.ImageIndex=19;
				this.brItmAllignRight.ImageIndex=27;
				this.brItmAllignJustify.ImageIndex=20;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmAllignJustify_Click
		private void brItmAllignJustify_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Justify gets image 29 and the others go back to their base images.
				txtNotes.TerCommand(663);
				this.brItmAllignLeft.ImageIndex=17;
				this.brItmAllignCenter.ImageIndex=19;
				this.brItmAllignRight.ImageIndex=18;
				this.brItmAllignJustify.ImageIndex=29;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion

		#region brItmHightLight	
		private void OnBrItmHightLightClick(object sender, System.EventArgs e)
		{
			try
			{
				// Sends the command only; no button image changes.
				txtNotes.TerCommand(711);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmFontClr	
		private void OnBrItmFontClrClick(object sender, System.EventArgs e)
		{
			try
			{
				// Sends the command only; no button image changes.
				txtNotes.TerCommand(654);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region brItmToolsSpellCheck_Click	
		private void OnBrItmToolsSpellCheckClick(object sender, System.EventArgs e)
		{
			// RTF output is switched off while NetSpell is given the text, then switched back on
			// so that the callbacks copy the note's RTF into the row. isSpellCheck blocks database
			// writes from the replace and delete callbacks for the whole run.
			isSpellCheck=true;
			classHome1.notesEditor1.RTFOutput=false;
			SpellChecker.Text= classHome1.notesEditor1.RTF;
			classHome1.notesEditor1.RTFOutput=true;	
			SpellChecker.SpellCheck();
			isSpellCheck=false;

		}
		#endregion
		/// <summary>
		/// Removes the trimmed word over the range starting at TextIndex, for example "teh" at
		/// index 10 covers 10 to 13. The editor's RTF is then copied into the current note row; the
		/// AutoSave that follows runs during the spell check, so UpdateNotes writes nothing.
		/// </summary>
		private void SpellCheckerDeletedWord(object sender, NetSpell.SpellChecker.SpellingEventArgs e)
		{
			string word=e.Word.Trim();
			classHome1.notesEditor1.ReplaceString(word,"",(int)RichTextBoxFinds.MatchCase,e.TextIndex,e.TextIndex+word.Length);
			if(this.dtNotes!=null && dtNotes.Rows.Count>0)
			{
				dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"]=classHome1.notesEditor1.RTF;
				AutoSave();
			}	
		}
		/// <summary>
		/// Replaces the trimmed word over the range starting at TextIndex with the trimmed
		/// replacement, for example "teh" at 10 becomes "the" over 10 to 13, then copies the
		/// editor's RTF into the current note row the same way as a deleted word.
		/// </summary>
		private void SpellCheckerReplacedWord(object sender, NetSpell.SpellChecker.ReplaceWordEventArgs e)
		{
			string word=e.Word.Trim();
			string replacement=e.ReplacementWord.Trim();
			// The range being replaced runs from TextIndex over the length of the trimmed original
			// word.
			classHome1.notesEditor1.ReplaceString(word,replacement,(int)RichTextBoxFinds.MatchCase,e.TextIndex,e.TextIndex+word.Length);
			
			if(this.dtNotes!=null && dtNotes.Rows.Count>0)
			{
				dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"]=classHome1.notesEditor1.RTF;
				AutoSave();
			}			
		}
		#region button1_Click
		private void button1_Click(object sender, System.EventArgs e)
		{
		}
		#endregion

		private void button3_Click(object sender, System.EventArgs e)
		{
			try
			{
				AssignmentEditorForm formTemp=new AssignmentEditorForm();
				formTemp.Show();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#region Event Handlers

		/// <summary>
		/// Called first time we're shown - hooks the spell checker
		/// up to its dictionary.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OrgCenterForm_Load(object sender, System.EventArgs e)
		{
			// The dictionary is attached at load time because InitializeComponent creates the
			// spell checker with none; the suggestion form is owned by this form so it stays above
			// it.
			SpellChecker.Dictionary = wordDictionary;
			this.SpellChecker.SuggestionForm.Owner=this;
		}

		// Occurs when the user changes the class in the org center tree
		private void orgCenterTree1_ClassItemSelected(object sender, ClassItemSelectedArgs item)
		{
			// Loads the chosen class, makes it the note list's class, hides the note list and
			// shows the ClassHome card; the formatting bar is removed because notes are no longer
			// showing.
			try
			{
				classHome1.LoadClass(item.ClassItem.PrimaryKey, true);
				this.classId=item.ClassItem.PrimaryKey;
				this.noteListPnl.Visible=false;
				this.hSplitter.SplitPortion=(float)1.001;
				SelectedTab=OrgCenterTabs.ClassHome;
				this.BringToFront();
				this.childFrameBarManager1.Bars.Remove(barFormatting);
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		///  Assignment item selected in the org center tree
		///  Hide the note list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="item"></param>
		private void orgCenterTree1_AssignmentItemSelected(object sender, AssignmentItemSelectedArgs item)
		{
			// so it doesn't resize on single click
			this.noteListPnl.Visible=false;
			this.hSplitter.SplitPortion=(float)1.001;
			this.BringToFront();

		}

		private void orgCenterTree1_TermItemSelected(object sender, TermItemSelectedArgs item)
		{
			throw new Exception("Deprecated");
		}



		/// <summary>
		/// Assignments folder selected in tree - select it in the other views
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="assignmentsFolder"></param>
		private void orgCenterTree1_AssignmentsFolderItemSelected(object sender, AssignmentsFolderSelectedArgs assignmentsFolder)
		{
			// The folder's key is a class key; the tree is not reselected because the event came
			// from it, and classId follows the folder so later note actions use that class.
			try
			{
				GotoRecord(Actions.OrgCenterRecordType.AssignmentsList, assignmentsFolder.AssignmentsFolderItem.PrimaryKey, false);
				this.childFrameBarManager1.Bars.Remove(barFormatting); 
				// so it doesn't resize on single click
				this.noteListPnl.Visible=false;
				this.hSplitter.SplitPortion=(float)1.001;
				classId=assignmentsFolder.AssignmentsFolderItem.PrimaryKey ;
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}		

		private void orgCenterTree1_ClassNotesItemSelected(object sender, ClassNotesItemSelectedArgs notesItem)
		{
			try
			{
				// Layout is suspended while the note list is shown, the split is halved and the
				// notes tab is opened, so the side panel rearranges once at ResumeLayout.
				this.SuspendLayout();
				this.noteListPnl.Visible=true;
				this.hSplitter.SplitPortion=(float).5;
				
				classId = notesItem.ClassNotesItem.PrimaryKey;
				// Loads the class and opens the notes editor tab without touching the tree, then
				// adds the formatting bar and loads the class's notes.
				GotoRecord(Actions.OrgCenterRecordType.ClassNote, classId, false);
				this.childFrameBarManager1.Bars.Add(barFormatting); 
        
				PopulateData();
				/* Set everything null on clicking notes folder */
				this.txtFind.Clear();
				this.lblSrchResults.Text ="Notes :";
				this.ResumeLayout(false);
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		private void classEditor1_Load(object sender, System.EventArgs e)
		{
			
		}


		#region Methods

		/// <summary>
		/// Shows the assignment's class without changing the card, opens the assignment home and
		/// ClassHome card, then hands the row to EditAssignment. Errors are shown in a message
		/// built from a template and the exception's full text, not through ErrorReportForm.
		/// </summary>
		public void SelectAssignment(DataRow assignment)
		{
			try
			{
				// Make sure all of the page is being shown
				GotoRecord(Actions.OrgCenterRecordType.Class, Convert.ToInt32(assignment["Class_key"]), false, true);
				classHome1.SelectedTab = ClassHomeTabs.AssignmentHome;
				SelectedTab = OrgCenterTabs.ClassHome;
				classHome1.EditAssignment(assignment);
			}
			catch(Exception e)
			{
				
				string messageStr = "Internal program error : ^ : Please contact your System Administrator";
				string[] args = new string[1];

				args[0] = e.ToString();
                				
				MessageBox.Show(StringUtils.GenerateMessageString(messageStr, args));
			}
		}

		/// <summary>
		/// Sets the tab selected on this OrgCenterForm
		/// </summary>
		public OrgCenterTabs SelectedTab
		{
			// Reads the current card name; the three names must match those given with SetCardName
			// in InitializeComponent, and any other name throws.
			get
			{
				OrgCenterTabs activeTab;

				//
				// Decide which edit page is actively in the card layout
				//
				switch(cardLayout1.SelectedCard)
				{
					case "ClassHome":
						activeTab = OrgCenterTabs.ClassHome;
						break;
					case "InitialSetup":
						activeTab = OrgCenterTabs.InitialSetup;
						break;
					case "EmptySemester":
						activeTab = OrgCenterTabs.EmptySemester;
						break;
					default:
						throw new Exception("Unrecognized card name of " + cardLayout1.SelectedCard);
				}

				return activeTab;
			}
			// Any other enum value throws before the menus are touched.
			set
			{
				switch(value)
				{
					case OrgCenterTabs.ClassHome:
						cardLayout1.SelectedCard = "ClassHome";
						break;
					case OrgCenterTabs.InitialSetup:
						cardLayout1.SelectedCard = "InitialSetup";
						break;
					case OrgCenterTabs.EmptySemester:
						cardLayout1.SelectedCard = "EmptySemester";
						break;
					default:
						throw new System.Exception("Unrecognized tab of " + value);
				}

				// Always update menu after doing something here
				UpdateMenuItemVisibility();
			}
		}


		/// <summary>
		/// Returns the control which is currently visible in this organization center
		/// 
		/// This will return Class home, or one of the empty pages depending on what's 
		/// going on
		/// </summary>
		public Control MainVisibleControl
		{
			// Maps the selected card to its control: classHome1, emptyOrgCenter1 or
			// emptySemester1. Several callers cast the result to ClassHome only after checking
			// that SelectedTab is ClassHome.
			get
			{
				Control theControl; 

				switch(SelectedTab)
				{
					case OrgCenterTabs.ClassHome:
						theControl = classHome1;
						break;
					case OrgCenterTabs.InitialSetup:
						theControl = emptyOrgCenter1;
						break;
					case OrgCenterTabs.EmptySemester:
						theControl = emptySemester1;
						break;
					default:
						throw new Exception("Unrecognized context tab of " + SelectedTab);
				}

				return theControl;
			}
		}

		#endregion

		#region Child control event handlers

		/// <summary>
		/// Called when assignment changes in class editor
		///
		/// Keep tree in sync
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="assignmentKey"></param>
		private void classHome1_SelectedAssignmentChanged(object sender, int assignmentKey)
		{
			// Keeps the tree's highlighted assignment in step with the class editor; errors are
			// reported.
			try
			{
				// Hilight assignment in tree
				orgCenterTree1.SelectAssignment(assignmentKey);
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		///  Keeps tree in sync with tab clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="tab"></param>
		private void classHome1_TabChanged(object sender, ClassHomeTabs tab)
		{
			try
			{
				// Only the assignments, selected assignment and notes tabs move the tree; other
				// tabs leave it where it is.
				switch(tab)
				{
					case ClassHomeTabs.AssignmentHome:
						orgCenterTree1.SelectAssignmentsFolder(Convert.ToInt32(classHome1.Class["Class_key"]));
						break;
					case ClassHomeTabs.SelectedAssignment:
						orgCenterTree1.SelectTemporaryAssignment(Convert.ToInt32(classHome1.Class["Class_key"]), classHome1.CurrentAssignment);
						break;
					case ClassHomeTabs.ClassNotes:
						orgCenterTree1.SelectClassNotes(Convert.ToInt32(classHome1.Class["Class_key"]));
						break;
				}
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// User indicated they want to close the "add class" GUI
		///
		/// Bring back the first class
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void classHome1_AddNewCancelled(object sender, System.EventArgs e)
		{
			try
			{
				// Always move to first child class we have
				if (orgCenterTree1.SelectFirstClass())
				{
					SelectedTab = OrgCenterTabs.ClassHome;
				}
				else
				{
					// With no class under the term, the add page stays as it is and the user is
					// told to add a class.
					MessageBox.Show("You must add a class to be able to continue.", "No classes entered");
				}
			}
			catch(System.Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void classHome1_Load(object sender, System.EventArgs e)
		{

		}

		#endregion

		#region OrgCenter event handlers

		/// <summary>
		/// New class menu item selected
		///
		/// Show class edit page in fresh state
		/// </summary>
		private void NewClass()
		{
			// Does nothing unless the visible card implements IClassActionConsumer.
			try
			{
				IClassActionConsumer classActionConsumer = MainVisibleControl as IClassActionConsumer;

				if (classActionConsumer!=null)
				{
					// Start new class operation
					classActionConsumer.NewClass();
				
					// So can't hit delete during new class operation
					UpdateMenuItemVisibility();
					// Set after UpdateMenuItemVisibility, which would otherwise enable Delete
					// Class again from the edit-class state.
					this.btnDeleteClass.Enabled=false;
					orgCenterTree1.SelectTemporaryNewClassItem();
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// "Add Class" item selected in from org center tree 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void orgCenterTree1_AddClassSelected(object sender, System.EventArgs e)
		{
			// The card is switched and the note list hidden before the add starts; the new class
			// uses the tree's currently selected term name and key.
			try
			{
				// Show GUI
				SelectedTab = OrgCenterTabs.ClassHome;
				this.noteListPnl.Visible=false;
				this.hSplitter.SplitPortion=(float)1.001;
				this.BringToFront();
				// Change GUI
				classHome1.NewClass(orgCenterTree1.SelectedTermName, orgCenterTree1.SelectedTermKey);

			}
			catch(System.Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			
		}

		/// <summary>
		/// "Add Term" item was selected
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void orgCenterTree1_AddTermSelected(object sender, System.EventArgs e)
		{
			// The header title is set directly, and New Term is disabled after the SelectedTab
			// assignment, whose menu refresh would otherwise enable it again, since adding a term
			// is always reported as enabled.
			try
			{
				// Show GUI
				emptyOrgCenter1.NewTerm();
				sectionHeader1.Title = "Add Term/Semester/Quarter";
				SelectedTab = OrgCenterTabs.InitialSetup;
				btnNewTerm.Enabled = false;
				this.childFrameBarManager1.Bars.Remove(barFormatting);

			}
			catch(System.Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		#endregion

		#region Menu Item Handlers
		/// <summary>
		/// Does nothing when the current note's title check fails or the class setup tab is already
		/// showing; with the assignment editor open it asks the user to close it instead.
		/// </summary>
		public void btnNewClass_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}
				// Nothing to do while the class setup page is showing
				if ( (SelectedTab!= OrgCenterTabs.ClassHome) || (((ClassHome)MainVisibleControl).SelectedTab != ClassHomeTabs.ClassSetup) )
				{
					if (this.SelectedTab ==OrgCenterTabs.ClassHome && 
						((ClassHome)MainVisibleControl).SelectedTab == ClassHomeTabs.SelectedAssignment)
					{
						#region Message
						MessageBox.Show("Please Close the Assignment Editor."
							,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);
						#endregion
					}
					else
					{
						NewClass();
						this.childFrameBarManager1.Bars.Remove(barFormatting);
					}
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// Stops if the current note fails its title check or the assignment editor is open;
		/// otherwise the visible card deletes its class, the menus are refreshed and a visible note
		/// list is hidden.
		/// </summary>
		private void btnDeleteClass_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}
				if (this.SelectedTab ==OrgCenterTabs.ClassHome && 
					((ClassHome)MainVisibleControl).SelectedTab == ClassHomeTabs.SelectedAssignment)
				{
					#region Message
					MessageBox.Show("Please Close the Assignment Editor."
						,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);

					#endregion
				}
				else
				{
					IClassActionConsumer classActionConsumer = MainVisibleControl as IClassActionConsumer;
					classActionConsumer.DeleteClass();

					// update menus since we may have changed tabs			
					UpdateMenuItemVisibility();
					this.childFrameBarManager1.Bars.Remove(barFormatting);
					/* Hide the textpad if its showing */
					if(this.noteListPnl.Visible)
					{
						this.noteListPnl.Visible=false;
						this.hSplitter.SplitPortion=(float)1.001;
					}
				}
				
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// Selects the shown class in the tree before the edit starts, then refreshes the menus and
		/// disables Delete Class while editing.
		/// </summary>
		private void btnEditClass_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}

				if (this.SelectedTab ==OrgCenterTabs.ClassHome && 
					((ClassHome)MainVisibleControl).SelectedTab == ClassHomeTabs.SelectedAssignment)
				{
					#region Message
					MessageBox.Show("Please Close the Assignment Editor."
						,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);
					#endregion
				}
				else
				{
					orgCenterTree1.SelectClass(Convert.ToInt32(classHome1.Class["Class_key"]));
					IClassActionConsumer classActionConsumer = MainVisibleControl as IClassActionConsumer;
					classActionConsumer.EditClass();

					UpdateMenuItemVisibility();
					this.btnDeleteClass.Enabled=false;

					this.childFrameBarManager1.Bars.Remove(barFormatting);
				}			
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// The menu item works only on the notes editor tab and then runs the same code as the side
		/// panel's Delete Note button.
		/// </summary>
		private void btnDeleteNote_Click(object sender, System.EventArgs e)
		{
			try
			{	
					if(this.SelectedTab==OrgCenterTabs.ClassHome && 
						((ClassHome)MainVisibleControl).SelectedTab== ClassHomeTabs.NotesEditor)
					{
						this.OnBtnDeleteNote_Click(this, EventArgs.Empty);
					}
				
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Checks the button's enabled state, so it does nothing when the menus have disabled
		/// adding; during the add, New and Delete Assignment stay disabled after the menu refresh.
		/// </summary>
		public void btnNewAssignment_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}
				
				// Right now its only possible to get an assignment in the child form
				if (this.btnNewAssignment.Enabled)
				{
					IAssignmentActionConsumer aac = this.MainVisibleControl as IAssignmentActionConsumer;
					if (aac != null)
					{
						aac.NewAssignment();

						UpdateMenuItemVisibility();
						btnNewAssignment.Enabled = false;
						btnDeleteAssignment.Enabled = false;
						this.childFrameBarManager1.Bars.Remove(barFormatting);
					}
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}


		/// <summary>
		/// The visible card deletes its current assignment after the note title check passes; menus
		/// are then refreshed.
		/// </summary>
		private void btnDeleteAssignment_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}
				
				IAssignmentActionConsumer aac = MainVisibleControl as IAssignmentActionConsumer;
				aac.DeleteAssignment();
				
				UpdateMenuItemVisibility();
				this.childFrameBarManager1.Bars.Remove(barFormatting);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// After the menu refresh, New Assignment stays disabled while the edit is open.
		/// </summary>
		private void btnEditAssignment_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}
			
				IAssignmentActionConsumer aac = MainVisibleControl as IAssignmentActionConsumer;
				aac.EditAssignment();
				
				UpdateMenuItemVisibility();
				btnNewAssignment.Enabled = false;
				this.childFrameBarManager1.Bars.Remove(barFormatting);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Saves through the visible card's ISaveChangesActionConsumer, then refreshes the Save and
		/// Discard buttons.
		/// </summary>
		private void btnSaveChanges_Click(object sender, System.EventArgs e)
		{
			try
			{
				ISaveChangesActionConsumer scChange = MainVisibleControl as ISaveChangesActionConsumer;

				scChange.SaveChanges();
				
				UpdateMenuItemVisibility();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Discards through the visible card, then refreshes the menus.
		/// </summary>
		private void btnDiscardChanges_Click(object sender, System.EventArgs e)
		{
			try
			{
				ISaveChangesActionConsumer scChange = MainVisibleControl as ISaveChangesActionConsumer;
				
				scChange.DiscardChanges();
				
				UpdateMenuItemVisibility();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Does nothing on the initial setup or empty semester cards or when the note title check
		/// fails; otherwise the new term goes through this form's own ITermActionConsumer.
		/// </summary>
		public void btnNewTerm_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}
				// Nothing to do while the initial setup or empty semester page is showing
				if(this.SelectedTab !=OrgCenterTabs.InitialSetup  && this.SelectedTab!=OrgCenterTabs.EmptySemester)
				{
					if(this.MainVisibleControl is ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab==ClassHomeTabs.SelectedAssignment )
					{
						#region Message
						MessageBox.Show("Please Close the Assignment Editor."
							,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);
						#endregion
					}
					else
					{
					
						ITermActionConsumer termActionConsumer = this;
						termActionConsumer.NewTerm();
						UpdateMenuItemVisibility();
					}
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void btnEditTerm_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}

				// Edits unless the class home is showing the selected assignment tab, in which
				// case the user is asked to close the assignment editor.
				if(this.SelectedTab !=OrgCenterTabs.ClassHome || ((ClassHome)this.MainVisibleControl).SelectedTab!=ClassHomeTabs.SelectedAssignment )
				{				
					ITermActionConsumer termActionConsumer = this;
					termActionConsumer.EditTerm();
					UpdateMenuItemVisibility();
				}
				else
				{
					#region Message
					MessageBox.Show("Please Close the Assignment Editor.","ElneDor"
						, MessageBoxButtons.OK,MessageBoxIcon.Information);
					#endregion
				}

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}


		private void btnDeleteTerm_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!OnSaveValidate())
				{
					return;
				}

				if(this.SelectedTab !=OrgCenterTabs.ClassHome || ((ClassHome)this.MainVisibleControl).SelectedTab!=ClassHomeTabs.SelectedAssignment )
				{
					
					ITermActionConsumer termActionConsumer = this;
					termActionConsumer.DeleteTerm();
					UpdateMenuItemVisibility();
					// When the last term has just been deleted, New Term is disabled again after
					// the menu refresh.
					if(blnEmptyOrg)
						btnNewTerm.Enabled=false;
				}
				else
				{
					#region Message
					MessageBox.Show("Please Close the Assignment Editor."
						,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);
					#endregion
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Moving the tree selection lets the tree's own selection event load the class, as the
		/// existing comment below explains; -1 is rejected and the exception is reported.
		/// </summary>
		private void classHome1_ClassEditComplete(object sender, int classID)
		{
			try
			{
				//
				// Select node in tree
				//
				if (classID == -1)
				{
					throw new Exception("Error! Shouldnt have ever raised an event to here for classID = -1");
				}
				else
				{
					// Select the class in the tree rather than notify the class page directly -
					// class items from the tree behave better if they are the generator of the event.
					orgCenterTree1.SelectClass(classID);
				}
			}

			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}

		}

		/// <summary>
		/// Terms menu item is about to pop
		/// 
		/// Rebuild list members
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuTerms_Popup(object sender, System.EventArgs e)
		{
			// Rebuilds the Terms menu on every popup: previous term items, recognized by IDs
			// starting with "Term:", are removed from the bar manager, then the three fixed term
			// commands come first, followed by one item per term, newest StartsOn first, with a
			// separator after the fixed items.
			try
			{
				// Go through and remove dynamically added terms
				foreach(BarItem item in mnuTerms.Items)
				{
					if (item.ID.StartsWith("Term:"))
					{
						childFrameBarManager1.Items.Remove(item);
					}
				}
				mnuTerms.Items.Clear();
	
				// Find syncfusion bar items for each term
				DataView dv = new DataView(DataAccess.GetAllTerms());
				dv.Sort = "StartsOn DESC";
				dv.ApplyDefaultSort = true;

				mnuTerms.Items.Add(btnNewTerm);
				mnuTerms.Items.Add(btnEditTerm);
				mnuTerms.Items.Add(btnDeleteTerm);
				foreach (DataRowView drv in dv)
				{
					DataRow term = drv.Row;
					// Add in tracked items			
					BarItem newBarItem = new BarItem();
					// The ID carries the term key, for example "Term:8", which termMenuItem_Click
					// parses back.
					newBarItem.ID = "Term:" + Convert.ToInt32(term["Term_Key"]);
					newBarItem.Text = GetTermName(term);
					newBarItem.Click += new EventHandler(termMenuItem_Click);

					// Check the term selected in the tree
					newBarItem.Checked = (orgCenterTree1.SelectedTermKey == Convert.ToInt32(term["Term_Key"]));
					
					childFrameBarManager1.Items.Add(newBarItem);
					mnuTerms.Items.Add(newBarItem);
				}
				// set up some seperators
				mnuTerms.SeparatorIndices.Clear();
				mnuTerms.SeparatorIndices.AddRange(new int[] {3});
			}
			catch(System.Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// One of the terms was selected - in this case its always a "view"
		/// and the form will decide what to do - you do not
		/// need an Edit Term call to see class details or similar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void termMenuItem_Click(object sender, System.EventArgs e)
		{
			// Reads the key after the colon, so "Term:8" gives 8, and views that term through
			// PerformAction, which asks about unsaved changes first; with the assignment editor
			// open the user is asked to close it instead.
			try
			{
				if (this.SelectedTab != OrgCenterTabs.ClassHome || ((ClassHome)MainVisibleControl).SelectedTab != ClassHomeTabs.SelectedAssignment )
				{
					BarItem item = (BarItem)sender;
                    string idStr = item.ID;
					int key = Int32.Parse(idStr.Split(':')[1]);
					PerformAction(new Actions.SimpleRecordAction(Actions.OrgCenterRecordActionType.View, Actions.OrgCenterRecordType.Term, key));
				}
				else
				{
					#region Message
					MessageBox.Show("Please Close the Assignment Editor."
						,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);
					#endregion
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		#endregion
		#endregion

		#region Child term edit form

		private void termForm_TermAdded(object sender, int termID)
		{
			try
			{
				//
				// Select new term in tree
				//
				// Put us back to org center tree
				orgCenterTree1.SelectTerm(termID);
				
				//
				// Rebuild the calendar entries of the classes in the term - 
				// Fixes bug where users would rename a term in an empty
				// semester - then add a class and they wouldnt see the
				// term on the calendar.
				//
				DataTable classesTbl = DataAccess.GetClassesDtlsForTerm(termID);

				// Each class in the term has its calendar entries removed and then added again
				// from its current row.
				if (classesTbl.Rows.Count > 0)
				{
					foreach(DataRow classRow in classesTbl.Rows)
					{
						DeleteClassAppointments(Convert.ToInt32(classRow["Class_key"]));
						CalendarDataStore.AddClass(classRow);
					}
				}

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		#endregion

		#region Empty organization center - startup dialog

		/// <summary>
		/// User selected a new term in the empty startup screen
		///
		/// Move user to selected term in tree
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="termID"></param>
		private void emptyOrgCenter1_TermAdded(object sender, int termID)
		{
			// Selecting the new term in the tree moves the window out of the empty setup page;
			// errors are reported.
			try
			{
				// Put us back to org center tree
				orgCenterTree1.SelectTerm(termID);
			}
			catch(System.Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		#endregion

		/// <summary>
		/// User clicked on tree panel
		///
		/// Set the focus here.  Happens when user returns to class pages from calendar or similar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void orgCenterTree1_OrgCenterTreeActivated(object sender, System.EventArgs e)
		{
			try
			{
				// Brings forward the form that contains this one, not only this form.
				this.FindForm().BringToFront();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Checks to see if the current page should allow movement out of the tree node
		/// when the tree is blindly changing the selected node - 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void orgCenterTree1_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
		{
			// Runs three checks in order before the tree moves: on the notes editor the current
			// note is saved and the list reloaded; with the assignment editor open the move is
			// blocked; and with unsaved changes the user is asked, unless a term delete is
			// reselecting, where Cancel blocks the move. Once CanFocus is false, no later check
			// sets it back.
			try
			{

				if(this.SelectedTab==OrgCenterTabs.ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab == ClassHomeTabs.NotesEditor)
				{
					AutoSave();
					PopulateData();
				}
				if(this.SelectedTab == OrgCenterTabs.ClassHome && ((ClassHome)this.MainVisibleControl).SelectedTab == ClassHomeTabs.SelectedAssignment)
				{
					#region Message
					MessageBox.Show("Please Close the Assignment Editor."
						,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);
					e.CanFocus = false;
					#endregion
				}
				if (this.HasUnsavedChanges)
				{
					// Only care about cancellation when we are not deleting
					// anything
					if (!blnLoadAfterDelete)
					{
						System.Windows.Forms.DialogResult result = ConfirmSaveOrDiscardChanges();

						if (result == DialogResult.Cancel)
						{
							// 
							// in-op
							//
							e.CanFocus = false;
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		
			
		}

		#region ISaveChangesActionConsumer
		/// <summary>
		/// Delegates to the visible card; false when that card is not a save consumer or the call
		/// fails.
		/// </summary>
		bool RenvaBex.MenuContext.ISaveChangesActionConsumer.IsActionEnabled(RenvaBex.MenuContext.SaveChangesActions action)
		{
			ISaveChangesActionConsumer scac = MainVisibleControl as ISaveChangesActionConsumer;

			try
			{
				if (scac!=null)
				{
					return scac.IsActionEnabled(action);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			return false;

		}

		/// <summary>
		/// True only when the visible card is a save consumer and reports unsaved changes;
		/// assigning the property always throws.
		/// </summary>
		public bool HasUnsavedChanges
		{
			get
			{
				ISaveChangesActionConsumer scac = MainVisibleControl as ISaveChangesActionConsumer;

				return (scac!=null && scac.HasUnsavedChanges);
			}
			set
			{
				throw new Exception("Invalid call");
			}
		}

		/// <summary>
		/// Returns the visible card's result, or false when it is not a save consumer or the save
		/// throws.
		/// </summary>
		public bool SaveChanges()
		{
			ISaveChangesActionConsumer scac = MainVisibleControl as ISaveChangesActionConsumer;

			try
			{
				if (scac!=null)
				{
					return scac.SaveChanges();
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			return false;

		}

		/// <summary>
		/// Returns the visible card's result, or false when there is nothing to discard into or the
		/// call throws.
		/// </summary>
		public bool DiscardChanges()
		{
			ISaveChangesActionConsumer scac = MainVisibleControl as ISaveChangesActionConsumer;

			try
			{
				if (scac!=null)
				{
					return scac.DiscardChanges();
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			return false;

		}

		/// <summary>
		/// Returns No when the visible card is not a save consumer or the prompt throws, so callers
		/// that only stop on Cancel carry on.
		/// </summary>
		public DialogResult ConfirmSaveOrDiscardChanges()
		{
			ISaveChangesActionConsumer scac = MainVisibleControl as ISaveChangesActionConsumer;

			try
			{
				if (scac!=null)
				{
					return scac.ConfirmSaveOrDiscardChanges();
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			return DialogResult.No;

		}

		#endregion

		#region EmptyOrg GUI
		/// <summary>
		/// The empty setup page always starts with the note list hidden.
		/// </summary>
		private void emptyOrgCenter1_Load(object sender, System.EventArgs e)
		{
			this.noteListPnl.Visible=false;
			this.hSplitter.SplitPortion=(float)1.001;
		}

		#endregion

		/// <summary>
		/// Forwards a child's title change to the header; errors are reported.
		/// </summary>
		private void childControl_OrgCenterTitleChanged(object sender, EventArgs e)
		{
			try
			{
				SetTitleBar();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// delegate for new class notes picture changed.
		/// </summary>
		public delegate void ClassNotesBkGrdPicChangedHandler(object sender, System.EventArgs e);
		/// <summary>
		/// Event which occurs when new notes picture  is changed
		/// </summary>
		public event ClassNotesBkGrdPicChangedHandler ClassNotesBkGrdPicChanged;

		#region OnBtnNewNoteClick
		/// <summary>
		/// Ignored on the initial setup card and the class setup tab; with the assignment editor
		/// open the user is asked to close it. On the notes editor a valid current note leads to a
		/// new note, and from any other class home tab the method switches to the notes editor for
		/// the shown class, loads its notes, selects its notes node and adds a note. NotesEventArgs
		/// text is then inserted into txtNotes.
		/// </summary>
		public void OnBtnNewNoteClick(object sender, System.EventArgs e)
		{
			if(this.SelectedTab == OrgCenterTabs.InitialSetup || 
				((this.SelectedTab == OrgCenterTabs.ClassHome) && (((ClassHome)this.MainVisibleControl).SelectedTab== ClassHomeTabs.ClassSetup)))
			{
				return;
			}
			
			else if ((this.SelectedTab == OrgCenterTabs.ClassHome) && 
				(((ClassHome)this.MainVisibleControl).SelectedTab== ClassHomeTabs.SelectedAssignment))
			{
				#region Message
				MessageBox.Show("Please Close the Assignment Editor."
					,"ElneDor", MessageBoxButtons.OK,MessageBoxIcon.Information);

				#endregion
			}

			else
			{
				if(this.SelectedTab==OrgCenterTabs.ClassHome && ((ClassHome)MainVisibleControl).SelectedTab== ClassHomeTabs.NotesEditor)
				{
					if(OnSaveValidate())
					{
						NewNote();
					}
					else
					{
						this.gridNoteList.Focus();
					}
				}
				else
				{
					SelectedTab =OrgCenterTabs.ClassHome;
					((ClassHome)this.MainVisibleControl).SelectedTab=ClassHomeTabs.NotesEditor;
					this.noteListPnl.Visible=true;
					this.hSplitter.SplitPortion=(float).5;
					// The class comes from the one loaded in the class home, so a class must be
					// loaded before this branch runs.
					classId = Convert.ToInt32(classHome1.Class["Class_key"]);
					PopulateData();
					this.orgCenterTree1.SelectClassNotes(classId);
					NewNote();
				}
				// Plain EventArgs, or null when called directly, insert nothing.
				if(e!=null)
					if(e is CalvaZo.NotesEventArgs)
					{
						txtNotes.InsertTerText(((CalvaZo.NotesEventArgs)e).Notes,true);
					}
			}

		}
		#endregion

	
		
		private void OnNotesEditor1_TernLostFocus(object sender, System.EventArgs e)
		{	
			AutoSave();
		}
		/// <summary>
		/// Copies the editor's text into the current note and writes it when its title is valid; a
		/// note whose title is empty or duplicate is deleted from the database instead. Its row
		/// stays in dtNotes until the next PopulateData. Either way the validation flags are reset
		/// afterwards.
		/// </summary>
		private void AutoSave()
		{
			try
			{
				if(dtNotes!=null && dtNotes.Rows.Count>0)
				{
				// Update classhome tern's data if its not updated
					if(this.classHome1.notesEditor1.RTF != dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"].ToString())
					{
						dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Notes"] = this.classHome1.notesEditor1.RTF;
					}
				
					DataRow currentRow=dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row;
					if(OnSaveValidate(currentRow))
					{
						UpdateNotes(currentRow);
					}
					else
					{
						AlroNor.DataAccess.DeleteClassNotes(Convert.ToInt32(dtNotes.DefaultView[this.gridNoteList.CurrentCell.RowIndex-1].Row["Class_note_key"]));
					}
					savedSuccessfully=true;
					isDuplicate=false;
				}	
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		
		public bool IsDltEnable
		{
			get
			{
				if(dtNotes.Rows.Count>0 )
					return true;
				else
					return false;
			}
			
		}
		#region OnTernPositionChanged
		/// <summary>
		/// Updates the formatting bar from the text at the caret: the font and size combos, the
		/// bold, italic and underline images from the style value, and the alignment images from
		/// the paragraph alignment. A style or alignment value outside those listed below leaves
		/// the images as they were.
		/// </summary>
		private void OnTernPositionChanged()
		{
			int caretX=0;
			int caretY=0;
			int fontStyle=0;
			int fontSize = 0;
			int yPos2=0;
			int spaceBefore=0;
			int spaceAfter=0;
			int leftInd=0;
			int rightInd=0;
			int firstInd=0;
			int baseLine =0;
			int attDesc=0;
			int extLead=0;
			int leader=0;
			int customNum=0;
			int allignment=0;
			
			// The caret position is read first because the font and paragraph lookups below are
			// made at that position.
			txtNotes.GetTerCursorPos(out caretX,ref caretY);
			int fontId=txtNotes.TerGetCurFont(caretX,caretY);
			string faceName;
			
			txtNotes.GetFontInfo(fontId,out faceName,out fontSize,out fontStyle);
			this.cmbBrItmFont.TextBoxValue=faceName;
			this.cmbBrItmFontSize.TextBoxValue=fontSize.ToString();

			/* FontStyle Normal = 0 */
			if(fontStyle==0)
			{
				brItmFormatBold.ImageIndex=14;
				brItmFormatItalic.ImageIndex=15;
				brItmFormatUnderline.ImageIndex=16;
			}
			/* FontStyle Underline= 1 */
			else if(fontStyle==1)
			{
				brItmFormatBold.ImageIndex=14;
				brItmFormatItalic.ImageIndex=15;
				brItmFormatUnderline.ImageIndex=25;
			}
			/* FontStyle Bold = 2*/
			else if(fontStyle==2)
			{
				brItmFormatBold.ImageIndex=23;
				brItmFormatItalic.ImageIndex=15;
				brItmFormatUnderline.ImageIndex=16;
			}
			/* FontStyle Bold+Underline= 3 */
			else if(fontStyle==3)
			{
				brItmFormatBold.ImageIndex=23;
				brItmFormatItalic.ImageIndex=15;
				brItmFormatUnderline.ImageIndex=25;
			}
			/* FontStyle Italic = 4 */
			else if(fontStyle==4)
			{
				brItmFormatBold.ImageIndex=14;
				brItmFormatItalic.ImageIndex=24;
				brItmFormatUnderline.ImageIndex=16;
			}
			/* FontStyle Underline+Italic= 5 */
			else if(fontStyle==5)
			{
				brItmFormatBold.ImageIndex=14;
				brItmFormatItalic.ImageIndex=24;
				brItmFormatUnderline.ImageIndex=25;
			}
			/* FontStyle Bold+Itallic = 6 */
			else if(fontStyle==6)
			{
				brItmFormatBold.ImageIndex=23;
				brItmFormatItalic.ImageIndex=24;
				brItmFormatUnderline.ImageIndex=16;
			}
			/* FontStyle Bold+Itallic+Underline =7 */
			else if(fontStyle==7)
			{
				brItmFormatBold.ImageIndex=23;
				brItmFormatItalic.ImageIndex=24;
				brItmFormatUnderline.ImageIndex=25;
			}


			// Of all the paragraph values read here, only the alignment is used.
			txtNotes.TerGetParaInfo(caretX,out firstInd,out leftInd,out rightInd,out spaceBefore,out spaceAfter, out yPos2, out baseLine,out attDesc,out extLead,out leader,out customNum,out allignment);
			
			/* Left = 1024 */
			if(allignment==1024)
			{
				this.brItmAllignLeft.ImageIndex=26;
				brItmAllignCenter.ImageIndex=19;
				brItmAllignRight.ImageIndex=18;
				brItmAllignJustify.ImageIndex=20;
			}
			/* Center = 1 */
			else if(allignment==1)
			{
				brItmAllignLeft.ImageIndex=17;
				brItmAllignCenter.ImageIndex=28;
				brItmAllignRight.ImageIndex=18;
				brItmAllignJustify.ImageIndex=20;
			}
			/* Right = 2 */
			else if(allignment==2)
			{
				brItmAllignLeft.ImageIndex=17;
				brItmAllignCenter.ImageIndex=19;
				brItmAllignRight.ImageIndex=27;
				brItmAllignJustify.ImageIndex=20;
			}
			/* Justify = 2048 */
			else if(allignment==2048)
			{
				brItmAllignLeft.ImageIndex=17;
				brItmAllignCenter.ImageIndex=19;
				brItmAllignRight.ImageIndex=18;
				brItmAllignJustify.ImageIndex=29;
			}
		}
		#endregion
		#region OnTxtNotesAction
		/// <summary>
		/// For action type 1 with one of the listed ids, or for any type 5 action, the bar is
		/// refreshed only when no text is selected, that is when the selection is null or empty.
		/// </summary>
		private void OnTxtNotesAction(object Sender, int ActionType, int ActionId)
		{
			
			if((ActionType==1 && (ActionId == 602 || ActionId == 603 || ActionId == 604 || ActionId == 605))  || ActionType == 5)
			{
				if(txtNotes.TerGetTextSel()==null || txtNotes.TerGetTextSel().Equals(String.Empty))
				{
					OnTernPositionChanged();
				}
			}
		}
		#endregion

		#region OnNotesEditorBkGrdPictureChanged
		/// <summary>
		/// Passes the editor's background picture change on to this form's subscribers, with this
		/// form as sender and empty event arguments.
		/// </summary>
		private void OnNotesEditorBkGrdPictureChanged(object sender, System.EventArgs e)
		{
			if(this.ClassNotesBkGrdPicChanged!=null)
				this.ClassNotesBkGrdPicChanged(this, System.EventArgs.Empty);
		}
		#endregion

        /// <summary>
        /// Clears the search, saves the current note, then reloads every note of the class;
        /// AutoSave runs before the reload while the grid still points at the note being edited.
        /// </summary>
        private void OnBtnClear_Click(object sender, EventArgs e)
        {
            try
            {
                this.txtFind.Text = string.Empty;
                this.lblSrchResults.Text="Notes :";
                AutoSave();
                PopulateData();
            }
            catch(Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Only records that the checker reached the end of the text; the spell-check click handler
        /// resets isSpellCheck itself.
        /// </summary>
        private void OnSpellCheckerEndOfText(object sender, System.EventArgs e)
        {
            spellCheckComplete = true;
        }


	}
}
