/*
 * Provides a notes editor for classes. A class combo box, a search box and a data-bound grid list
 * the notes of one class, and a rich-text editor shows and edits the note in the selected grid
 * row. Note rows come from AlroNor.DataAccess into dtNotes, and grid row n maps to table row n-1.
 * Each save path first copies the editor's RTF into that row, then runs OnSaveValidate, then
 * UpdateNotes; when AutoSave meets a blank or duplicate title it deletes the note from the
 * database instead. A toolbar and a context menu send numbered commands to the editor and keep the
 * toolbar icons matched to the caret's font and alignment, and the background picture name is read
 * from and written to Config.xml under the startup folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using System.IO;
using System.Xml;
using System.Resources;
using Syncfusion.Windows.Forms.Tools;
using NetSpell.SpellChecker.Dictionary;
using System.Diagnostics;
using NetSpell.SpellChecker;

namespace RenvaBex
{
	/// <summary>
	/// Summary description for NotesHome.
	/// </summary>
	public class NotesHome : System.Windows.Forms.Form
	{	
		#region Constants
			/// <summary>
			/// Each of these is appended straight to Application.StartupPath, so each path starts
			/// with a backslash. The background folder path is also written out as a literal in
			/// ChangeBackGroundPicture and OnNotesHomeLoad.
			/// </summary>
			private const string CONFIG_FILE		= @"\Config.xml";
			/// <summary>
			/// Folder that receives copied background images. OnBrItmBackGrdImageClick creates it,
			/// and the Templates folder above it, when they are missing.
			/// </summary>
			private const string BKGRD_TEMPLATE_PATH = @"\Templates\BackgroundTemplates";
			private const string TEMPLATE_PATH		= @"\Templates";
			/// <summary>
			/// Matched against the first attribute of each child of the config root. The matching
			/// node's second attribute holds the bare background file name, with no folder.
			/// </summary>
			private const string BKGRD_CONFIG_KEY	= @"BkgrdFile";
		#endregion //Constants
		/// <summary>
		/// Event that notifies the parent form of a background picture change
		/// </summary>
		public delegate void BackGroundPicChangedHandler(object sender , EventArgs e);
		/// <summary>
		/// Raised by OnBrItmBackGrdImageClick only after a new image has been applied to the editor
		/// and the config file has been rewritten; it passes EventArgs.Empty.
		/// </summary>
		public event BackGroundPicChangedHandler BackGroundPicChanged;
		#region Variables
			/// <summary>
			/// Rich-text editor on the right side. Its Data property is the RTF that gets copied
			/// into the Notes column of the current row before each save.
			/// </summary>
			private SubSystems.TE.Tern tern1;
			private System.Windows.Forms.Panel pnlFilters;
			/// <summary>
			/// Holds the filters and the note grid. InitializeComponent never adds it to the form,
			/// so it is shown only when AddSidePanel is set to true or when a parent takes it
			/// through SidePanel.
			/// </summary>
			private System.Windows.Forms.Panel pnlTree;
			private System.Windows.Forms.Label lblClass;
			private System.Windows.Forms.ComboBox cmbClass;
			private System.Windows.Forms.Label lblFind;
			private System.Windows.Forms.TextBox txtFind;
			private System.Windows.Forms.Button btnSearch;
			private System.Windows.Forms.Button btnNewNote;
			private System.Windows.Forms.Button btnDeleteNote;	
			public Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager childFrameBarManager1;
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
			private System.Windows.Forms.ImageList imgMainImages;
			private System.ComponentModel.IContainer components;
			/// <summary>
			/// Bound to dtNotes with row headers off. Row 0 is the header, so grid row n shows
			/// table row n-1; column 1 is the read-only date and column 2 the title.
			/// </summary>
			private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridNoteList;
			private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDescription;
			private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDate;
			private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu popupMenu;
			private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager popupMenusManager;
			private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem prntBrItmEdit;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmNewNote;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAddFactLbl;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAddFactDesc;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCut;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCopy;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPaste;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmSelectAll;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFont;		
			private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBulletsItem;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosIncLvl;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosDecLvl;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNos123Ctx;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosBulletsCtx;
			private System.Windows.Forms.ImageList imageList1;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHypLnk;
			private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmImg;
			private CalvaZo.SectionHeader sectionHeading;
			/// <summary>
			/// Full path of the background picture. It is set on load, by ChangeBackGroundPicture
			/// and by the image menu, and cleared for a new note; UpdateNotes writes it to
			/// BkgrdFileName.
			/// </summary>
			private string fileName = string.Empty;
			/// <summary>
			/// Never added to the form. UpdateNotes uses it only to load a note's RTF before
			/// handing that RTF to the plain-text converter.
			/// </summary>
			private System.Windows.Forms.RichTextBox text;
			private System.Windows.Forms.OpenFileDialog openFileDlg;
			/// <summary>
			/// Last width computed for grid column 1. QueryColWidth gives this value to every other
			/// column, and it is 0 until column 1 is first measured.
			/// </summary>
			private int	notesClmnSize;			
			/// <summary>
			/// Notes of the selected class, filtered by the search text. Each reload replaces the
			/// whole table, so a row reference taken before PopulateData or a class change points
			/// into a discarded table.
			/// </summary>
			private System.Data.DataTable dtNotes;
			// Flag To Check Save Successfull Or Not
			public bool savedSuccessfully = true;
			/// <summary>
			/// Set when OnSaveValidate finds a second row with the same title. It is reset only by
			/// AutoSave's delete branch and by the delete button, which also set savedSuccessfully
			/// back to true.
			/// </summary>
			public bool isDuplicate = false;

			//Spell Check...
			private NetSpell.SpellChecker.Spelling SpellChecker;
			/// <summary>
			/// Reads its word files from the dic folder under the startup path. It is attached to
			/// SpellChecker only in OnNotesHomeLoad; before that the checker has no dictionary.
			/// </summary>
			private NetSpell.SpellChecker.Dictionary.WordDictionary wordDictionary;
			/// <summary>
			/// Set only while OnBrItmToolsSpellCheckClick runs. UpdateNotes skips its database
			/// write while this is set.
			/// </summary>
			private bool isSpellCheck = false;

			//Spell check finished loading...
			public bool spellCheckComplete = false;

			private System.Windows.Forms.Button btnClear;
			private System.Windows.Forms.Label lblSrhResults;
		#endregion Variables
		/// <summary>
		/// InitializeComponent must run first, because LoadData binds the combo box and grid that
		/// it creates.
		/// </summary>
		public NotesHome()
		{
			InitializeComponent();
			LoadData();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Saving comes first because AutoSave reads the grid's current cell and the
				// editor's data, and the steps below detach and dispose those.
				if(dtNotes != null)
				{
					this.AutoSave();
				}
				// All of the detaching and disposing below runs only when components is non-null.
				if(components != null)
				{
					if(this.tern1!= null)
					{
						this.tern1.DragOver -= new System.Windows.Forms.DragEventHandler(this.OnTern1_DragOver);					
						this.tern1.Hypertext -=new SubSystems.TE.Tern.EventHypertext(tern1_Hypertext);
						this.tern1.Action -= new SubSystems.TE.Tern.EventAction(this.OnTernAction);	
						this.tern1.Enter -= new System.EventHandler(this.OnTern1Enter);	
						// Only the reference is dropped here. The editor is in the form's
						// Controls, so base.Dispose releases it.
						this.tern1=null;
					}
					if(this.gridNoteList != null)
					{
						this.gridNoteList.Model.QueryColWidth -= new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.gridNoteList_QueryColWidth);
						this.gridNoteList.RowLeave -= new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridNoteList_RowLeave);
						this.gridNoteList.CurrentCellKeyDown -= new KeyEventHandler(this.OnGridNoteListCurrentCellKeyDown);
						this.gridNoteList.RowEnter  -= new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridNoteList_RowEnter);
						this.gridNoteList.CurrentCellControlLostFocus -= new ControlEventHandler(this.OnGridNoteList_CurrentCellControlLostFocus);
					}					
					if(this.btnClear != null)
					{
						this.btnClear.Click -=new EventHandler(this.OnBtnClear_Click);
					}
					if(this.btnDeleteNote != null)
					{
						this.btnDeleteNote.Click -= new EventHandler(this.OnBtnDeleteNote_Click);
						this.btnDeleteNote.MouseEnter -= new EventHandler(this.OnBtnDeleteNote_MouseEnter);
						this.btnDeleteNote.MouseLeave -= new EventHandler(this.OnBtnDeleteNote_MouseLeave);
					}
					if(this.btnNewNote != null)
					{						
						this.btnNewNote.Click -=new EventHandler(this.OnBtnNewNote_Click);
					}
					if(this.btnSearch != null)
					{
						this.btnSearch.Click -=new EventHandler(this.OnBtnSearch_Click);
					}
					if(this.cmbClass != null)
					{
						this.cmbClass.Click -= new EventHandler(this.OnCmbClass_Click);
						this.cmbClass.SelectionChangeCommitted -= new EventHandler(this.OnCmbClass_SelectionChangeCommitted);
					}					
					if(fontListBox1 != null)
					{
						fontListBox1.Dispose();
					}
					if(this.cmbBrItmFont != null)
					{
						this.cmbBrItmFont.PropertyChanged -= new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFont_Changed);
					}
					if(this.cmbBrItmFontSize != null)
					{
						this.cmbBrItmFontSize.PropertyChanged -= new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFontSize_Changed);
					}
					if(this.brItmFormatBold != null)
					{
						this.brItmFormatBold.Click -= new EventHandler(this.brItmFormatBold_Click);
					}
					if(this.brItmFormatItalic != null)
					{
						this.brItmFormatItalic.Click -= new EventHandler(this.brItmFormatItalic_Click);
					}
					if(this.brItmFormatUnderline != null)
					{
						this.brItmFormatUnderline.Click -= new EventHandler(this.brItmFormatUnderline_Click);
					}
					if(this.brItmFormatBultsNosBullets != null)
					{
						this.brItmFormatBultsNosBullets.Click -= new EventHandler(this.brItmFormatBultsNosBullets_Click);
					}
					if(this.brItmFormatBultsNos123 != null)
					{
						this.brItmFormatBultsNos123.Click -= new EventHandler(this.brItmFormatBultsNos123_Click);
					}
					if(this.brItmAllignLeft != null)
					{
						this.brItmAllignLeft.Click -= new EventHandler(this.brItmAllignLeft_Click);
					}
					if(this.brItmAllignCenter != null)
					{
						this.brItmAllignCenter.Click -= new EventHandler(this.brItmAllignCenter_Click);
					}
					if(this.brItmAllignRight != null)
					{
						this.brItmAllignRight.Click -= new EventHandler(this.brItmAllignRight_Click);
					}
					if(this.brItmAllignJustify != null)
					{
						this.brItmAllignJustify.Click -= new EventHandler(this.brItmAllignJustify_Click);
					}
					if(this.brItmNewNote != null)
					{
						this.brItmNewNote.Click -=new EventHandler(this.AddNewNote);
					}
					if(this.brItmAddFactLbl != null)
					{
						this.brItmAddFactLbl.Click -=new EventHandler(this.AddFactLbl);
					}
					if(this.brItmAddFactDesc != null)
					{
						this.brItmAddFactDesc.Click -=new EventHandler(this.AddFactDesc);
					}
					if(this.brItmCut != null)
					{
						this.brItmCut.Click -=new EventHandler(this.CutClick);
					}
					if(this.brItmCopy !=null)
					{
						this.brItmCopy.Click -=new EventHandler(this.CopyClick);
					}
					if(this.brItmPaste !=null)
					{
						this.brItmPaste.Click -=new EventHandler(this.PasteClick);
					}
					if(this.brItmSelectAll !=null)
					{
						this.brItmSelectAll.Click -=new EventHandler(this.SelectAllClick);
					}
					if(this.brItmFont !=null)
					{
						this.brItmFont.Click -=new EventHandler(this.FontClick);
					}
					if(this.brItmFormatBultsNosIncLvl !=null)
					{
						this.brItmFormatBultsNosIncLvl.Click -= new EventHandler(this.OnBrItmFormatBultsNosIncLvlClick);
					}
					if(this.brItmFormatBultsNosDecLvl !=null)
					{
						this.brItmFormatBultsNosDecLvl.Click -=new EventHandler(this.OnBrItmFormatBultsNosDecLvlClick);
					}
					if(this.brItmFormatBultsNos123Ctx !=null)
					{
						this.brItmFormatBultsNos123Ctx.Click -=new EventHandler(this.brItmFormatBultsNos123_Click);
					}
					if(this.brItmHypLnk != null)
					{
						this.brItmHypLnk.Click -=new EventHandler(this.InsertHyperlinkClick);
					}
					if(this.brItmImg !=null)
					{
						this.brItmImg.Click -=new EventHandler(this.OnBrItmBackGrdImageClick);
					}
					if(this.dtNotes != null)
					{
						// With dtNotes null, any later AutoSave call returns without doing
						// anything.
						this.dtNotes=null;
					}
					if(this.gridNoteList != null)
					{
						this.gridNoteList.Dispose();
					}
					if(this.brItmHightLight !=null)
					{
						this.brItmHightLight.Click -=new EventHandler(this.OnBrItmHightLightClick);
					}
					if(this.brItmFontClr !=null)
					{
						this.brItmFontClr.Click -= new EventHandler(this.OnBrItmFontClrClick);
					}
					// Disposes the bar manager, the image lists, the popup menu and its manager,
					// and the spell-check components, all of which were created with this
					// container.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			SubSystems.TE.Tern.TerSetLicenseKey("YOUR-TERN-LICENSE-KEY");
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenvaBex.NotesHome));
			this.tern1 = new SubSystems.TE.Tern();
			this.pnlTree = new System.Windows.Forms.Panel();
			this.gridNoteList = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcDate = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDescription = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.pnlFilters = new System.Windows.Forms.Panel();
			this.lblSrhResults = new System.Windows.Forms.Label();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnDeleteNote = new System.Windows.Forms.Button();
			this.btnNewNote = new System.Windows.Forms.Button();
			this.btnSearch = new System.Windows.Forms.Button();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.lblFind = new System.Windows.Forms.Label();
			this.cmbClass = new System.Windows.Forms.ComboBox();
			this.lblClass = new System.Windows.Forms.Label();
			this.childFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager(this.components, this);
			this.barFormatting = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Formatting");
			this.cmbBrItmFont = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.fontListBox1 = new Syncfusion.Windows.Forms.Tools.FontListBox();
			this.cmbBrItmFontSize = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.brItmFormatBold = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.imgMainImages = new System.Windows.Forms.ImageList(this.components);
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
			this.popupMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu(this.components);
			this.prntBrItmEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmNewNote = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.brItmAddFactLbl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAddFactDesc = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmCut = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmSelectAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFont = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBulletsItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmFormatBultsNosIncLvl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNosDecLvl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNos123Ctx = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNosBulletsCtx = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmHypLnk = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmImg = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.popupMenusManager = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager(this.components);
			this.sectionHeading = new CalvaZo.SectionHeader();
			this.wordDictionary = new NetSpell.SpellChecker.Dictionary.WordDictionary(this.components);
			this.SpellChecker = new NetSpell.SpellChecker.Spelling(this.components);
			this.pnlTree.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridNoteList)).BeginInit();
			this.pnlFilters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// tern1
			// 
			this.tern1.BorderMargin = true;
			this.tern1.Command = 0;
			this.tern1.Data = "";
			this.tern1.DictPath = "";
			this.tern1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tern1.DoClassCleanup = false;
			this.tern1.FittedView = true;
			this.tern1.HorzScrollBar = true;
			this.tern1.HtmlAddOnKey = "";
			this.tern1.InServer = false;
			this.tern1.InWebPage = false;
			this.tern1.Location = new System.Drawing.Point(264, 30);
			this.tern1.Name = "tern1";
			this.tern1.PageMode = false;
			this.tern1.PrintViewMode = true;
			this.tern1.ReadOnlyMode = false;
			this.tern1.RTFOutput = true;
			this.tern1.ShowRuler = false;
			this.tern1.ShowStatusBar = false;
			this.tern1.ShowToolBar = false;
			this.tern1.Size = new System.Drawing.Size(600, 570);
			this.tern1.SpellTimeKey = "";
			this.tern1.TabIndex = 8;
			this.tern1.TernKey = "";
			this.tern1.Text = "tern1";
			this.tern1.UseWindow = true;
			this.tern1.VertScrollBar = true;
			this.tern1.WordWrap = true;
			this.popupMenusManager.SetXPContextMenu(this.tern1, this.popupMenu);
			this.tern1.DragOver += new System.Windows.Forms.DragEventHandler(this.OnTern1_DragOver);
			this.tern1.Hypertext+=new SubSystems.TE.Tern.EventHypertext(tern1_Hypertext);
			this.tern1.Action+=new SubSystems.TE.Tern.EventAction(OnTernAction);
			this.tern1.Enter+=new EventHandler(OnTern1Enter);
			this.text = new System.Windows.Forms.RichTextBox();
			// 
			// pnlTree
			// 
			this.pnlTree.Controls.Add(this.gridNoteList);
			this.pnlTree.Controls.Add(this.pnlFilters);
			this.pnlTree.Location = new System.Drawing.Point(0, 30);
			this.pnlTree.Name = "pnlTree";
			this.pnlTree.Size = new System.Drawing.Size(264, 570);
			this.pnlTree.TabIndex = 1;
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
			this.gridNoteList.Location = new System.Drawing.Point(0, 224);
			this.gridNoteList.MinResizeColSize = 5;
			this.gridNoteList.Name = "gridNoteList";
			this.gridNoteList.Properties.BackgroundColor = System.Drawing.SystemColors.Window;
			this.gridNoteList.Properties.RowHeaders = false;
			this.gridNoteList.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridNoteList.Size = new System.Drawing.Size(264, 346);
			this.gridNoteList.SmartSizeBox = false;
			this.gridNoteList.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
			this.gridNoteList.TabIndex = 7;
			this.gridNoteList.Text = "gridNoteList";
			this.gridNoteList.ThemesEnabled = true;
			this.gridNoteList.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.gridNoteList_QueryColWidth);
			this.gridNoteList.RowLeave += new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridNoteList_RowLeave);
			this.gridNoteList.CurrentCellKeyDown += new KeyEventHandler(this.OnGridNoteListCurrentCellKeyDown);
			this.gridNoteList.RowEnter  += new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.OnGridNoteList_RowEnter);
			this.gridNoteList.CurrentCellControlLostFocus += new ControlEventHandler(this.OnGridNoteList_CurrentCellControlLostFocus);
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
			this.pnlFilters.Controls.Add(this.lblSrhResults);
			this.pnlFilters.Controls.Add(this.btnClear);
			this.pnlFilters.Controls.Add(this.btnDeleteNote);
			this.pnlFilters.Controls.Add(this.btnNewNote);
			this.pnlFilters.Controls.Add(this.btnSearch);
			this.pnlFilters.Controls.Add(this.txtFind);
			this.pnlFilters.Controls.Add(this.lblFind);
			this.pnlFilters.Controls.Add(this.cmbClass);
			this.pnlFilters.Controls.Add(this.lblClass);
			this.pnlFilters.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlFilters.Location = new System.Drawing.Point(0, 0);
			this.pnlFilters.Name = "pnlFilters";
			this.pnlFilters.Size = new System.Drawing.Size(264, 224);
			this.pnlFilters.TabIndex = 1;
			// 
			// lblSrhResults
			// 
			this.lblSrhResults.Location = new System.Drawing.Point(10, 192);
			this.lblSrhResults.Name = "lblSrhResults";
			this.lblSrhResults.Size = new System.Drawing.Size(160, 24);
			this.lblSrhResults.TabIndex = 8;
			this.lblSrhResults.Text = "Notes :";
			this.lblSrhResults.Font = new Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSrhResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnClear
			// 
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClear.Location = new System.Drawing.Point(96, 128);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 24);
			this.btnClear.TabIndex = 7;
			this.btnClear.Text = "Clear";
			this.btnClear.Click +=new EventHandler(this.OnBtnClear_Click);
			// 
			// btnDeleteNote
			// 
			this.btnDeleteNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDeleteNote.Location = new System.Drawing.Point(96, 160);
			this.btnDeleteNote.Name = "btnDeleteNote";
			this.btnDeleteNote.Size = new System.Drawing.Size(75, 24);
			this.btnDeleteNote.TabIndex = 6;
			this.btnDeleteNote.Text = "Delete Note";
			this.btnDeleteNote.Click += new EventHandler(this.OnBtnDeleteNote_Click);
			this.btnDeleteNote.MouseEnter += new EventHandler(this.OnBtnDeleteNote_MouseEnter);
			this.btnDeleteNote.MouseLeave += new EventHandler(this.OnBtnDeleteNote_MouseLeave);
			// 
			// btnNewNote
			// 
			this.btnNewNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNewNote.Location = new System.Drawing.Point(10, 160);
			this.btnNewNote.Name = "btnNewNote";
			this.btnNewNote.Size = new System.Drawing.Size(75, 24);
			this.btnNewNote.TabIndex = 5;
			this.btnNewNote.Text = "New Note";
			this.btnNewNote.Click +=new EventHandler(this.OnBtnNewNote_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSearch.Location = new System.Drawing.Point(10, 128);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(75, 24);
			this.btnSearch.TabIndex = 4;
			this.btnSearch.Text = "Search";
			this.btnSearch.Click +=new EventHandler(this.OnBtnSearch_Click);
			// 
			// txtFind
			// 
			this.txtFind.Location = new System.Drawing.Point(10, 96);
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size(160, 20);
			this.txtFind.TabIndex = 3;
			this.txtFind.Text = "";
			// 
			// lblFind
			// 
			this.lblFind.Location = new System.Drawing.Point(10, 72);
			this.lblFind.Name = "lblFind";
			this.lblFind.Size = new System.Drawing.Size(64, 24);
			this.lblFind.TabIndex = 2;
			this.lblFind.Text = "Find Notes";
			this.lblFind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbClass
			// 
			this.cmbClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbClass.Location = new System.Drawing.Point(10, 40);
			this.cmbClass.Name = "cmbClass";
			this.cmbClass.Size = new System.Drawing.Size(160, 21);
			this.cmbClass.TabIndex = 1;
			this.cmbClass.Click += new EventHandler(this.OnCmbClass_Click);
			this.cmbClass.SelectionChangeCommitted +=new EventHandler(this.OnCmbClass_SelectionChangeCommitted);
			// 
			// lblClass
			// 
			this.lblClass.Location = new System.Drawing.Point(10, 16);
			this.lblClass.Name = "lblClass";
			this.lblClass.Size = new System.Drawing.Size(80, 24);
			this.lblClass.TabIndex = 0;
			this.lblClass.Text = "Select Class :";
			this.lblClass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// childFrameBarManager1
			// 
			this.childFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("childFrameBarManager1.BarPositionInfo")));
			this.childFrameBarManager1.Bars.Add(this.barFormatting);
			this.childFrameBarManager1.CurrentBaseFormType = "System.Windows.Forms.Form";
			this.childFrameBarManager1.EnableCustomizing = false;
			this.childFrameBarManager1.Form = this;
			this.childFrameBarManager1.ImageList = null;
			this.childFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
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
			this.childFrameBarManager1.LargeImageList = null;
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
			this.barFormatting.SeparatorIndices.AddRange(new int[] {
																	   2,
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
			this.brItmFormatBold.Click += new EventHandler(this.brItmFormatBold_Click);
			// 
			// imgMainImages
			// 
			this.imgMainImages.ImageSize = new System.Drawing.Size(16, 16);
			this.imgMainImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMainImages.ImageStream")));
			this.imgMainImages.TransparentColor = System.Drawing.Color.Transparent;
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
			this.brItmFormatItalic.Click += new EventHandler(this.brItmFormatItalic_Click);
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
			this.brItmFormatUnderline.Click += new EventHandler(this.brItmFormatUnderline_Click);
			// 
			// brItmFormatBultsNosBullets
			// 
			this.brItmFormatBultsNosBullets.CategoryIndex = 4;
			this.brItmFormatBultsNosBullets.ID = "Bullets";
			this.brItmFormatBultsNosBullets.ImageIndex = 21;
			this.brItmFormatBultsNosBullets.ImageList = this.imgMainImages;
			this.brItmFormatBultsNosBullets.Text = "Bullets";
			this.brItmFormatBultsNosBullets.Click += new EventHandler(this.brItmFormatBultsNosBullets_Click);
			// 
			// brItmFormatBultsNos123
			// 
			this.brItmFormatBultsNos123.CategoryIndex = 4;
			this.brItmFormatBultsNos123.ID = "1, 2, 3";
			this.brItmFormatBultsNos123.ImageIndex = 22;
			this.brItmFormatBultsNos123.ImageList = this.imgMainImages;
			this.brItmFormatBultsNos123.Text = "1, 2, 3";
			this.brItmFormatBultsNos123.Click += new EventHandler(this.brItmFormatBultsNos123_Click);
			// 
			// brItmAllignLeft
			// 
			this.brItmAllignLeft.CategoryIndex = 4;
			this.brItmAllignLeft.ID = "Allign Left";
			this.brItmAllignLeft.ImageIndex = 17;
			this.brItmAllignLeft.ImageList = this.imgMainImages;
			this.brItmAllignLeft.MergeOrder = 15;
			this.brItmAllignLeft.Text = "Allign Left";
			this.brItmAllignLeft.Click += new EventHandler(this.brItmAllignLeft_Click);
			// 
			// brItmAllignCenter
			// 
			this.brItmAllignCenter.CategoryIndex = 4;
			this.brItmAllignCenter.ID = "Center";
			this.brItmAllignCenter.ImageIndex = 19;
			this.brItmAllignCenter.ImageList = this.imgMainImages;
			this.brItmAllignCenter.MergeOrder = 16;
			this.brItmAllignCenter.Text = "Center";
			this.brItmAllignCenter.Click += new EventHandler(this.brItmAllignCenter_Click);
			// 
			// brItmAllignRight
			// 
			this.brItmAllignRight.CategoryIndex = 4;
			this.brItmAllignRight.ID = "Allign Right";
			this.brItmAllignRight.ImageIndex = 18;
			this.brItmAllignRight.ImageList = this.imgMainImages;
			this.brItmAllignRight.MergeOrder = 17;
			this.brItmAllignRight.Text = "Allign Right";
			this.brItmAllignRight.Click += new EventHandler(this.brItmAllignRight_Click);
			// 
			// brItmAllignJustify
			// 
			this.brItmAllignJustify.CategoryIndex = 4;
			this.brItmAllignJustify.ID = "Justify";
			this.brItmAllignJustify.ImageIndex = 20;
			this.brItmAllignJustify.ImageList = this.imgMainImages;
			this.brItmAllignJustify.MergeOrder = 18;
			this.brItmAllignJustify.Text = "Justify";
			this.brItmAllignJustify.Click += new EventHandler(this.brItmAllignJustify_Click);
			// 
			// brItmHightLight
			// 
			this.brItmHightLight.CategoryIndex = 4;
			this.brItmHightLight.ID = "HighLight";
			this.brItmHightLight.ImageIndex = 30;
			this.brItmHightLight.ImageList = this.imgMainImages;
			this.brItmHightLight.MergeOrder = 18;
			this.brItmHightLight.Text = "HighLight";
			this.brItmHightLight.Click +=new EventHandler(this.OnBrItmHightLightClick);
			// 
			// brItmFontClr
			// 
			this.brItmFontClr.CategoryIndex = 4;
			this.brItmFontClr.ID = "Font Color";
			this.brItmFontClr.ImageIndex = 31;
			this.brItmFontClr.ImageList = this.imgMainImages;
			this.brItmFontClr.MergeOrder = 18;
			this.brItmFontClr.Text = "Font Color";
			this.brItmFontClr.Click += new EventHandler(this.OnBrItmFontClrClick);
			// 
			// wordDictionary
			// 
			this.wordDictionary.DictionaryFolder = System.Windows.Forms.Application.StartupPath + @"\dic";
			//
			// SpellChecker
			//
			this.SpellChecker.Dictionary = null;
			this.SpellChecker.ReplacedWord += new NetSpell.SpellChecker.Spelling.ReplacedWordEventHandler(SpellCheckerReplacedWord);
			this.SpellChecker.DeletedWord += new NetSpell.SpellChecker.Spelling.DeletedWordEventHandler(SpellCheckerDeletedWord);	
			this.SpellChecker.EndOfText += new NetSpell.SpellChecker.Spelling.EndOfTextEventHandler(OnSpellCheckerEndOfText);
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
			this.brItmToolsSpellCheck.Click +=new EventHandler(this.OnBrItmToolsSpellCheckClick);
			// 
			// popupMenu
			// 
			this.popupMenu.ParentBarItem = this.prntBrItmEdit;
			// 
			// prntBrItmEdit
			// 
			this.prntBrItmEdit.CategoryIndex = 2;
			this.prntBrItmEdit.ID = "Edit";
			this.prntBrItmEdit.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																									   this.brItmNewNote,
																									   this.brItmAddFactLbl,
																									   this.brItmAddFactDesc,
																									   this.brItmCut,
																									   this.brItmCopy,
																									   this.brItmPaste,
																									   this.brItmSelectAll,
																									   this.brItmFont,
																									   this.parentBulletsItem,
																									   this.brItmHypLnk,
																									   this.brItmImg});
			this.prntBrItmEdit.MergeOrder = 2;
			this.prntBrItmEdit.SeparatorIndices.AddRange(new int[] {
																	   3,
																	   7});
			this.prntBrItmEdit.Text = "&Edit";
			// 
			// brItmNewNote
			// 
			this.brItmNewNote.CategoryIndex = 2;
			this.brItmNewNote.ID = "New Note";
			this.brItmNewNote.ImageIndex = 0;
			this.brItmNewNote.ImageList = this.imageList1;
			this.brItmNewNote.MergeOrder = 11;
			this.brItmNewNote.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.brItmNewNote.Text = "New &Note";
			this.brItmNewNote.Click +=new EventHandler(this.AddNewNote);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// brItmAddFactLbl
			// 
			this.brItmAddFactLbl.CategoryIndex = 2;
			this.brItmAddFactLbl.ID = "Add Fact Label";
			this.brItmAddFactLbl.ImageIndex = 1;
			this.brItmAddFactLbl.ImageList = this.imageList1;
			this.brItmAddFactLbl.MergeOrder = 11;
			this.brItmAddFactLbl.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.brItmAddFactLbl.Text = "Add Fact &Label";
			this.brItmAddFactLbl.Click +=new EventHandler(this.AddFactLbl);
			// 
			// brItmAddFactDesc
			// 
			this.brItmAddFactDesc.CategoryIndex = 2;
			this.brItmAddFactDesc.ID = "Add Fact Description";
			this.brItmAddFactDesc.ImageIndex = 1;
			this.brItmAddFactDesc.ImageList = this.imageList1;
			this.brItmAddFactDesc.MergeOrder = 11;
			this.brItmAddFactDesc.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.brItmAddFactDesc.Text = "Add Fact &Description";
			this.brItmAddFactDesc.Click +=new EventHandler(this.AddFactDesc);
			// 
			// brItmCut
			// 
			this.brItmCut.CategoryIndex = 2;
			this.brItmCut.ID = "Cut";
			this.brItmCut.ImageIndex = 2;
			this.brItmCut.ImageList = this.imageList1;
			this.brItmCut.MergeOrder = 11;
			this.brItmCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.brItmCut.Text = "Cu&t";
			this.brItmCut.Click += new EventHandler(this.CutClick);
			// 
			// brItmCopy
			// 
			this.brItmCopy.CategoryIndex = 2;
			this.brItmCopy.ID = "Copy";
			this.brItmCopy.ImageIndex = 3;
			this.brItmCopy.ImageList = this.imageList1;
			this.brItmCopy.MergeOrder = 11;
			this.brItmCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.brItmCopy.Text = "&Copy";
			this.brItmCopy.Click += new EventHandler(this.CopyClick);
			// 
			// brItmPaste
			// 
			this.brItmPaste.CategoryIndex = 2;
			this.brItmPaste.ID = "Paste";
			this.brItmPaste.ImageIndex = 4;
			this.brItmPaste.ImageList = this.imageList1;
			this.brItmPaste.MergeOrder = 11;
			this.brItmPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.brItmPaste.Text = "&Paste";
			this.brItmPaste.Click += new EventHandler(this.PasteClick);
			// 
			// brItmSelectAll
			// 
			this.brItmSelectAll.CategoryIndex = 2;
			this.brItmSelectAll.ID = "SelectAll";
			this.brItmSelectAll.MergeOrder = 11;
			this.brItmSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.brItmSelectAll.Text = "Select &All";
			this.brItmSelectAll.Click += new EventHandler(this.SelectAllClick);
			// 
			// brItmFont
			// 
			this.brItmFont.CategoryIndex = 2;
			this.brItmFont.ID = "Font";
			this.brItmFont.ImageIndex = 5;
			this.brItmFont.ImageList = this.imageList1;
			this.brItmFont.MergeOrder = 11;
			this.brItmFont.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.brItmFont.Text = "&Font..";
			this.brItmFont.Click += new EventHandler(this.FontClick);
			// 
			// parentBulletsItem
			// 
			this.parentBulletsItem.CategoryIndex = 4;
			this.parentBulletsItem.ID = "Bullets and Numbering";
			this.parentBulletsItem.ImageIndex = 7;
			this.parentBulletsItem.ImageList = this.imageList1;
			this.parentBulletsItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																										   this.brItmFormatBultsNosIncLvl,
																										   this.brItmFormatBultsNosDecLvl,
																										   this.brItmFormatBultsNos123Ctx,
																										   this.brItmFormatBultsNosBulletsCtx});
			this.parentBulletsItem.SeparatorIndices.AddRange(new int[] {
																		   2});
			this.parentBulletsItem.Text = "Bullets and Numbering";
			// 
			// brItmFormatBultsNosIncLvl
			// 
			this.brItmFormatBultsNosIncLvl.CategoryIndex = 4;
			this.brItmFormatBultsNosIncLvl.ID = "Increase Level";
			this.brItmFormatBultsNosIncLvl.Text = "Increase Level";
			this.brItmFormatBultsNosIncLvl.Click += new EventHandler(this.OnBrItmFormatBultsNosIncLvlClick);
			// 
			// brItmFormatBultsNosDecLvl
			// 
			this.brItmFormatBultsNosDecLvl.CategoryIndex = 4;
			this.brItmFormatBultsNosDecLvl.ID = "Decrease Level";
			this.brItmFormatBultsNosDecLvl.Text = "Decrease Level";
			this.brItmFormatBultsNosDecLvl.Click +=new EventHandler(this.OnBrItmFormatBultsNosDecLvlClick);
			// 
			// brItmFormatBultsNos123Ctx
			// 
			this.brItmFormatBultsNos123Ctx.CategoryIndex = 4;
			this.brItmFormatBultsNos123Ctx.ID = "1, 2, 3";
			this.brItmFormatBultsNos123Ctx.ImageIndex = 9;
			this.brItmFormatBultsNos123Ctx.ImageList = this.imageList1;
			this.brItmFormatBultsNos123Ctx.Text = "1, 2, 3";
			this.brItmFormatBultsNos123Ctx.Click += new EventHandler(this.brItmFormatBultsNos123_Click);
			// 
			// brItmFormatBultsNosBulletsCtx
			// 
			this.brItmFormatBultsNosBulletsCtx.CategoryIndex = 4;
			this.brItmFormatBultsNosBulletsCtx.ID = "Bullets";
			this.brItmFormatBultsNosBulletsCtx.ImageIndex = 7;
			this.brItmFormatBultsNosBulletsCtx.ImageList = this.imageList1;
			this.brItmFormatBultsNosBulletsCtx.Text = "Bullets";
			this.brItmFormatBultsNosBulletsCtx.Click += new EventHandler(this.brItmFormatBultsNosBullets_Click);
			// 
			// brItmHypLnk
			// 
			this.brItmHypLnk.CategoryIndex = 2;
			this.brItmHypLnk.ID = "Hyperlink";
			this.brItmHypLnk.ImageIndex = 8;
			this.brItmHypLnk.ImageList = this.imageList1;
			this.brItmHypLnk.MergeOrder = 11;
			this.brItmHypLnk.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.brItmHypLnk.Text = "&Hyperlink..";
			this.brItmHypLnk.Click +=new EventHandler(this.InsertHyperlinkClick);
			// 
			// brItmImg
			// 
			this.brItmImg.CategoryIndex = 2;
			this.brItmImg.ID = "Hyperlink";
			this.brItmImg.MergeOrder = 11;
			this.brItmImg.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.brItmImg.Text = "Set Background Ima&ge...";
			this.brItmImg.Click += new EventHandler(this.OnBrItmBackGrdImageClick);
			// 
			// sectionHeading
			// 
			this.sectionHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.sectionHeading.Location = new System.Drawing.Point(0, 0);
			this.sectionHeading.Name = "sectionHeading";
			this.sectionHeading.Size = new System.Drawing.Size(864, 30);
			this.sectionHeading.TabIndex = 18;
			this.sectionHeading.Title = "Class Notes for General";
			// 
			// NotesHome
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(864, 600);
			this.Controls.Add(this.tern1);
			this.Controls.Add(this.sectionHeading);
			this.Name = "NotesHome";
			this.Text = "NotesHome";
			this.Load +=new EventHandler(this.OnNotesHomeLoad);
			this.pnlTree.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridNoteList)).EndInit();
			this.pnlFilters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Public Methods
			/// <summary>
			/// Sizes the search box to nine tenths of the given width using integer maths; for
			/// example, 250 gives (250*9)/10 = 225.
			/// </summary>
			public void RefreshPanel(int width)			
			{
				this.pnlTree.Refresh();
				this.txtFind.Width = ((width * 9)/10);
			}
			/// <summary>
			/// Function to set focus when calling form sets focus to 
			/// this form on interaction with side panel reference item
			/// gets highlighted & this method is called
			/// </summary>
			public bool SetFocusToTextPad()
			{
				// Focus moves to the editor only when the grid has focus on a title cell (column
				// 2). The return value tells the caller whether the move happened.
				if((this.gridNoteList.ContainsFocus == true) && (gridNoteList.CurrentCell.ColIndex == 2))
				{
					this.tern1.Focus();
					return true;
				}
				return false;
			}

			public void SetFocusToCurrentCell()
			{
				this.gridNoteList.Focus();
				// Column 2 is the title column, so focus always lands on the current row's title.
				this.gridNoteList.CurrentCell.MoveTo(this.gridNoteList.CurrentCell.RowIndex,2,GridSetCurrentCellOptions.SetFocus);
			}
			public bool TextPadContainsFocus
			{
				get
				{
					return this.tern1.ContainsFocus ;
				}
			}
			/// <summary>
			/// Function to check weatherto add side panel
			/// </summary>
			public bool AddSidePanel
			{
				set
				{
					// Setting false does nothing, so this property cannot remove the panel once it
					// has been added.
					if(value)
					{
						this.pnlTree.Dock = DockStyle.Left;
						this.Controls.Add(this.pnlTree);
					}
				}
			}
		#endregion Interface
		#region Private Methods
			/// <summary>
			/// Function to populate fields on startup 
			/// </summary>
			public void LoadData()
			{
				// Runs once, from the constructor. It binds the class list, then loads notes for
				// class -1 with the search text it has just cleared, so no search filter applies
				// here.
				try
				{
					// Initialization
					DataTable dtClasses = AlroNor.DataAccess.GetAllClasses(false,false);
					this.cmbClass.DataSource = dtClasses;
					this.cmbClass.DisplayMember = "Name";
					this.cmbClass.ValueMember = "Id";					
					this.txtFind.Clear();
					this.dtNotes = AlroNor.DataAccess.GetAllClassNotesForClass(-1,this.txtFind.Text.Trim());
					this.gridNoteList.DataSource = this.dtNotes ;
					// With no notes the editor is emptied, because no RowEnter will load text into
					// it.
					if(this.dtNotes.Rows.Count == 0)
					{
						this.tern1.Data = string.Empty;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// Returns true when there are no notes. Otherwise it copies a non-blank title being
			/// typed in column 2 into the current row and validates that row; when the row is valid
			/// it runs AutoSave, which validates again before writing. After a false result,
			/// savedSuccessfully and isDuplicate say why.
			/// </summary>
			public bool OnSaveValidate()
			{
				if(this.dtNotes.Rows.Count > 0)
				{
					// Grid row n is table row n-1.
					DataRow currentRow = this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1];
					if(this.gridNoteList.CurrentCell.ColIndex == 2 && this.gridNoteList.CurrentCell.Renderer != null)
					{
						if(!this.gridNoteList.CurrentCell.Renderer.ControlText.Trim().Equals(string.Empty))
							currentRow["Note_title"] = this.gridNoteList.CurrentCell.Renderer.ControlText; 
					}
					if(OnSaveValidate(currentRow))
					{
						AutoSave();
						return true;
					}
					else
					{
						return false;
					}
				}
				return true;
			}
			/// <summary>
			/// Sets savedSuccessfully to the outcome and returns it. A null row passes, a blank
			/// title fails, and a title shared with any other row fails and sets isDuplicate.
			/// Exceptions are reported and count as a failure.
			/// </summary>
			private bool OnSaveValidate(DataRow currentRow)
			{
				try
				{
					if(currentRow == null)
					{
						savedSuccessfully = true;
						return true;
					}
					string  note_title = currentRow["Note_title"].ToString().Trim();
					// A title still being edited in column 2 has not reached the row yet, so the
					// cell editor's text replaces the stored title when it is not blank.
					if(this.gridNoteList.CurrentCell.ColIndex == 2 && this.gridNoteList.CurrentCell.Renderer != null)
					{
						if(!this.gridNoteList.CurrentCell.Renderer.ControlText.Trim().Equals(string.Empty))
						{
							// The lost-focus handler, which itself calls this method, is detached
							// while the row is written and reattached straight afterwards.
							this.gridNoteList.CurrentCellControlLostFocus -= this.OnGridNoteList_CurrentCellControlLostFocus;
							currentRow["Note_title"] = this.gridNoteList.CurrentCell.Renderer.ControlText; 
							this.gridNoteList.CurrentCellControlLostFocus +=this.OnGridNoteList_CurrentCellControlLostFocus;
							note_title = this.gridNoteList.CurrentCell.Renderer.ControlText; 
					}
					}
					if(note_title != string.Empty)
					{
						// The current row always matches its own title, so a count above 1 means
						// another row shares it. For titles Lab, Lab and Quiz, validating either
						// Lab row counts 2 and fails, while Quiz counts 1 and passes.
						int duplicateCount = 0;
						foreach(DataRow row in this.dtNotes.Rows)
						{
							if(row["Note_title"].ToString().Trim() == note_title )
							{
								duplicateCount ++;
							}
						}
						if( duplicateCount > 1)
						{
							savedSuccessfully = false;
							isDuplicate = true;
							return false;
						}
						else
						{
							savedSuccessfully = true;
							return true;
						}
					}
					else
					{
						// A blank title fails without changing isDuplicate.
						savedSuccessfully = false;
						return false;
					}					
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
					savedSuccessfully = false;
					return false;
				}
			}
			/// <summary>
			/// Reloads the selected class filtered by the trimmed search text and rebinds the grid,
			/// replacing dtNotes.
			/// </summary>
			private void PopulateData()
			{
				try
				{
					this.dtNotes = AlroNor.DataAccess.GetAllClassNotesForClass(this.SelectedClass,this.txtFind.Text.Trim());
					this.gridNoteList.DataSource = this.dtNotes ;
					if(this.dtNotes.Rows.Count == 0)
					{
						this.tern1.Data = string.Empty;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// Writes the title, RTF, plain text and current background path of one note, keyed by
			/// Class_note_key. Nothing is written while a spell check is running or when the row is
			/// null. Failures are reported, not thrown.
			/// </summary>
			private void UpdateNotes(DataRow currentRow)
			{
				try
				{
					if(!isSpellCheck)
					{
						if(currentRow == null)
						{
							return;
						}
						System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
						cmd.CommandText = @"UPDATE 	
													dbo.Class_notes 
											SET 	Note_title = @note_title,
													Notes = @notes , BkgrdFileName = @fileName,
													NoteText = @noteText
											WHERE 	Class_note_key = @note_key" ;
						cmd.Connection = AlroNor.DataAccess.ConnectionTMDB;
						cmd.Parameters.Add("@note_key",System.Data.SqlDbType.Int,4).Value = Convert.ToInt32(currentRow["Class_note_key"]);
						// The 400-character limit matches the grid title column's MaxLength of
						// 400.
						cmd.Parameters.Add("@note_title",System.Data.SqlDbType.VarChar,400).Value = Convert.ToString(currentRow["Note_title"]) ;
						cmd.Parameters.Add("@notes",System.Data.SqlDbType.NText).Value = Convert.ToString(currentRow["Notes"]) ;

						//Converting RTF To Text
						this.text.Clear();
						// The RTF goes through the hidden RichTextBox before the converter
						// extracts plain text. That text is also stored in the row's NoteText, so
						// the table matches what is written.
						this.text.Rtf = currentRow["Notes"].ToString();
						RTFToHTML.RTFToHtml converter = new RTFToHTML.RTFToHtml();
						converter.RTF = this.text.Rtf;
						string currentText = converter.GetPlainText();
						currentRow["NoteText"] = currentText;
						cmd.Parameters.Add("@noteText",System.Data.SqlDbType.NText).Value = currentText;
						// fileName is the form-wide background path, not a value read from the
						// row, so whichever picture is current gets saved with this note.
						cmd.Parameters.Add("@fileName", System.Data.SqlDbType.NVarChar, 510).Value = this.fileName ;
						cmd.ExecuteScalar();
						// Updates BkgrdFileName on the row under the grid's current cell, which is
						// the row that every caller in this class passes in.
						this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["BkgrdFileName"] = this.fileName ;
					}					
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// Saves the open note, then inserts a blank note for the selected class and starts
			/// title editing on it. If the open note fails validation, nothing is inserted and
			/// focus returns to the grid.
			/// </summary>
			private void NewNote()
			{
				try
				{
					// Clearing the search text makes the reload in PopulateData list every note of
					// the class, including the new one.
					this.txtFind.Clear();
					DataRow currentRow = null;
					if(this.dtNotes.Rows.Count > 0)
					{
						// To Avoid Indexing Ties Issue In Grid's Row Leave  Event
						if(this.tern1.Data != this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"].ToString())
						{
							// The editor's RTF is copied into the row only when it differs, so
							// UpdateNotes saves what the user sees.
							this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"] = this.tern1.Data;
						}
						currentRow =this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1];
					}
					// Updating Onlu Title & Notes
					// Call to "Save Validation" for checking duplicacy
					if(OnSaveValidate(currentRow))
					{
						UpdateNotes(currentRow);
					
						//Logic To Add New Note
						this.fileName = string.Empty;
						// The -1 key is replaced by the key that InsertClassNotes returns.
						// fileName was cleared just above, so the new note starts with no
						// background path.
						DataRow newRow = this.dtNotes.NewRow();
						newRow["Class_note_key"] = -1;
						newRow["Note_title"] = string.Empty;
						newRow["Note_date"] = DateTime.Now ;
						newRow["Class_key"] = this.SelectedClass;
						newRow["Class_note_key"] = AlroNor.DataAccess.InsertClassNotes( Convert.ToInt32(newRow["Class_key"]), Convert.ToString(newRow["note_title"]),Convert.ToString(newRow["notes"]));
						// The row added here is dropped when PopulateData replaces dtNotes with a
						// fresh query; the grid then shows the fresh table.
						this.dtNotes.Rows.Add(newRow);
						// Detached so that the editor losing focus does not run AutoSave on the
						// new note, whose empty title would fail validation and make AutoSave
						// delete it.
						this.tern1.LostFocus -=new EventHandler(this.OnTern1LostFocus);
						this.PopulateData() ;
						this.tern1.Data = string.Empty;
						// RowLeave is detached during the move so that leaving the previous row
						// does not run save validation again. The target is row Rows.Count, the
						// last row, and column GridBoundColumns.Count, which is 2, the title
						// column.
						this.gridNoteList.RowLeave -= this.OnGridNoteList_RowLeave;
						this.gridNoteList.CurrentCell.MoveTo(this.dtNotes.Rows.Count,this.gridNoteList.GridBoundColumns.Count);
						
						this.gridNoteList.RowLeave += this.OnGridNoteList_RowLeave;
						// Opens the title cell for typing straight away.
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
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// Saves the note under the grid's current cell. It does nothing when dtNotes is null
			/// or empty, or when the current row index is 0, the header. A note with a blank or
			/// duplicated title is deleted from the database instead of saved and both flags are
			/// reset; its row stays in dtNotes until the next reload.
			/// </summary>
			private void AutoSave()
			{
				try
				{
					if(this.dtNotes != null)
					{
						if(this.dtNotes.Rows.Count > 0 && this.gridNoteList.CurrentCell.RowIndex > 0)
						{
							if(this.tern1.Data != this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"].ToString())
							{
								this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"] = this.tern1.Data;
							}

							DataRow currentRow = this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1];
			
							// Updating Onlu Title & Notes
							// Call to "Save Validation" for checking duplicacy
							if(this.OnSaveValidate(currentRow))
							{
								this.UpdateNotes(currentRow);
							}
							else
							{
								AlroNor.DataAccess.DeleteClassNotes( 
									Convert.ToInt32(
									this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Class_note_key"])
									);
								this.savedSuccessfully = true ;
								this.isDuplicate = false;
							}
						}
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// Refreshes the toolbar from the text at the caret: the font name and size go into the
			/// two combo boxes, then the style and alignment icons are set.
			/// </summary>
			private void OnTernPositionChanged()
			{
				int charpos = 0;
				int lineno = 0; 				
				int ptsize = 0;
				int fontstyle = 0; 
				// For Paragraph
				int leftmargin = 0;
				int leftindent = 0;
				int rightmargin = 0;
				int rightindent = 0;
				int firstindent = 0;
				int tabs1 = 0;
				int tabs2 = 0;
				int tabs3 = 0;
				int tabs4 = 0;
				int color = 0;
				int sprecord = 0;
				int alignment = 0;
				tern1.GetTerCursorPos(out lineno ,ref charpos);
				int fontPos = tern1.TerGetCurFont(lineno ,charpos );
				string strFontName = null;
				tern1.GetFontInfo(fontPos,out strFontName,out ptsize,out fontstyle);
				cmbBrItmFont.TextBoxValue = strFontName;
				cmbBrItmFontSize.TextBoxValue = ptsize.ToString();
				//For Formatting
				if(fontstyle == 0)
				{
					// The branches treat fontstyle as bit flags: 1 selects underline image 25, 2
					// bold image 23 and 4 italic image 24, and the plain images are 16, 14 and 15.
					// For 6 the result is bold 23, italic 24 and underline 16. A value above 7
					// leaves all three icons as they were.
					brItmFormatBold.ImageIndex = 14; 
					brItmFormatItalic.ImageIndex = 15;
					brItmFormatUnderline.ImageIndex = 16;
				}
				else if(fontstyle == 1)
				{
					brItmFormatBold.ImageIndex = 14; 
					brItmFormatItalic.ImageIndex = 15;
					brItmFormatUnderline.ImageIndex = 25;
				}
				else if(fontstyle == 2)
				{
					brItmFormatBold.ImageIndex = 23; 
					brItmFormatItalic.ImageIndex = 15;
					brItmFormatUnderline.ImageIndex = 16;
				}
				else if(fontstyle == 3)
				{
					brItmFormatBold.ImageIndex = 23;
					brItmFormatItalic.ImageIndex = 15;
					brItmFormatUnderline.ImageIndex = 25;
				}
				else if(fontstyle == 4)
				{				
					brItmFormatBold.ImageIndex = 14;
					brItmFormatItalic.ImageIndex = 24;
					brItmFormatUnderline.ImageIndex = 16;
				}
				else if(fontstyle == 5)
				{
					brItmFormatBold.ImageIndex = 14;
					brItmFormatItalic.ImageIndex = 24;
					brItmFormatUnderline.ImageIndex = 25;
				}
				else if(fontstyle == 6)
				{
					brItmFormatBold.ImageIndex = 23;
					brItmFormatItalic.ImageIndex = 24;
					brItmFormatUnderline.ImageIndex = 16;
				}
				else if(fontstyle == 7)
				{
					brItmFormatBold.ImageIndex = 23;
					brItmFormatItalic.ImageIndex = 24;
					brItmFormatUnderline.ImageIndex = 25;
				}
				//For Alignment
				tern1.TerGetParaInfo(lineno,
					out leftmargin,out leftindent,out rightmargin,out rightindent,out firstindent,out tabs1, out tabs2, out tabs3, out tabs4, out color, out sprecord, out alignment);
				// Exactly one alignment button gets its highlighted image: 1024 gives left 26, 1
				// gives center 28, 2 gives right 27 and 2048 gives justify 29, while the others
				// keep 17, 19, 18 and 20. Any other value leaves all four unchanged.
				if(alignment == 1024)
				{
					brItmAllignLeft.ImageIndex = 26;
					brItmAllignCenter.ImageIndex = 19;
					brItmAllignRight.ImageIndex = 18;
					brItmAllignJustify.ImageIndex = 20;
				}
				else if(alignment == 1)
				{
					brItmAllignLeft.ImageIndex = 17;
					brItmAllignCenter.ImageIndex = 28;
					brItmAllignRight.ImageIndex = 18;
					brItmAllignJustify.ImageIndex = 20;
				}
				else if(alignment == 2)
				{
					brItmAllignLeft.ImageIndex = 17;
					brItmAllignCenter.ImageIndex = 19;
					brItmAllignRight.ImageIndex = 27;
					brItmAllignJustify.ImageIndex = 20;
				}
				else if(alignment == 2048)
				{
					brItmAllignLeft.ImageIndex = 17;
					brItmAllignCenter.ImageIndex = 19;
					brItmAllignRight.ImageIndex = 18;
					brItmAllignJustify.ImageIndex = 29;
				}
			}
			/// <summary>
			/// Reloads the background from Config.xml. The first root child whose first attribute
			/// reads BkgrdFile supplies the file name from its second attribute. That name is
			/// joined to the background template folder, and the file is inserted as a picture and
			/// set as the editor's background. With no match the name stays empty and the path ends
			/// at the folder.
			/// </summary>
			public void ChangeBackGroundPicture()
			{
				string fileName = string.Empty;
				// Open the stream and read it back.
				XmlTextReader reader = new XmlTextReader(Application.StartupPath+CONFIG_FILE);
				// A null resolver stops the reader from fetching external resources that the
				// config file refers to.
				reader.XmlResolver = null;
				XmlDocument documentFischer = new XmlDocument();
				documentFischer.Load(reader);
				// The reader is closed once the document is in memory.
				reader.Close();
				XmlElement root = documentFischer.DocumentElement;
				foreach (XmlNode node in root.ChildNodes ) 
				{
					if (node.Attributes[0].InnerXml == BKGRD_CONFIG_KEY) 
					{
						fileName = node.Attributes[1].Value;
						break;
					}
				}
				// This also sets the form-wide fileName, so the next UpdateNotes stores this path
				// with the current note.
				this.fileName = Application.StartupPath + @"\Templates\BackgroundTemplates\" + fileName;
				int pictID = this.tern1.TerInsertPictureFile(this.fileName,true,0,false);
				this.tern1.TerSetBkPictId(pictID,0,true);
			}
		#endregion Private Methods
		#region Properties
			public Panel SidePanel
			{
				get{return this.pnlTree;}
			}
			/// <summary>
			///  To Set & Get Selected Class
			/// </summary>
			public int SelectedClass
			{
				// Reads the combo box's value as an int. The setter also reloads the notes for
				// that class with no search filter, but it leaves the search box text as it is.
				get{return Convert.ToInt32(this.cmbClass.SelectedValue);}
				set
				{
					this.cmbClass.SelectedValue = value;
					this.dtNotes = AlroNor.DataAccess.GetAllClassNotesForClass(value,string.Empty);
					this.gridNoteList.DataSource = this.dtNotes ;
					if(this.dtNotes.Rows.Count == 0)
					{
						this.tern1.Data = string.Empty;
					}
				}
			}
			/// <summary>
			/// To Check have any notes available or not , so that Delte Button set for enable or not
			/// </summary>
			public bool IsDltEnable
			{
				get
				{
					if(this.dtNotes.Rows.Count > 0)
					{
						return true;
					}
					return false;
				}
			}
			/// <summary>
			/// Function To Set & Get Test To TErn1 COntrol
			/// </summary>
			[Bindable(true),DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Browsable(false)]
			public string DataRTF
			{
				get{ return this.tern1.Data;}
				set
				{
					// Invalidate, Refresh and Update make the editor repaint the new content at
					// once.
					this.tern1.Data = value;
					this.tern1.Invalidate();
					this.tern1.Refresh();
					this.tern1.Update();
				}
			}
		#endregion Properties
		#region Event handlers
			/// <summary>
			/// Column 1 takes half the grid's client width and stores that value; every other index
			/// reuses the stored value. With a client width of 264, column 1 gets 132, and so does
			/// each other column queried afterwards. Setting Handled makes the grid use these
			/// sizes.
			/// </summary>
			private void gridNoteList_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
			{
				try
				{
					if (e.Index == 1)
					{
						e.Size = this.notesClmnSize = ((this.gridNoteList.ClientRectangle.Width)/2);
					}
					else
					{
						e.Size = this.notesClmnSize;
					}
					e.Handled = true;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void cmbBrItmFont_Changed(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
			{
				try
				{
					// Runs on every property change of the combo item, not only on text changes,
					// and applies whatever name is in its text box.
					this.tern1.SetTerFont(cmbBrItmFont.TextBoxValue,true);				
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void cmbBrItmFontSize_Changed(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
			{
				try
				{
					// The size list holds only whole numbers and is not editable. A value that
					// Convert.ToInt32 cannot parse is reported through the error dialog.
					int fontSize = Convert.ToInt32(this.cmbBrItmFontSize.TextBoxValue);
					this.tern1.SetTerPointSize(fontSize, true);
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void brItmFormatBold_Click(object sender, System.EventArgs e)
			{
				try
				{
					// After sending the command, the icon flips between bold image 23 and plain
					// image 14 without asking the editor. OnTernPositionChanged later sets the
					// icon from the actual style at the caret.
					this.tern1.TerCommand(648);
					if(this.brItmFormatBold.ImageIndex != 23)
					{
						this.brItmFormatBold.ImageIndex = 23;
					}
					else
					{
						this.brItmFormatBold.ImageIndex = 14;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void brItmFormatItalic_Click(object sender, System.EventArgs e)
			{

				try
				{
					// Flips between italic image 24 and plain image 15, as the bold handler does.
					this.tern1.TerCommand(650);
					if(this.brItmFormatItalic.ImageIndex != 24)
					{
						this.brItmFormatItalic.ImageIndex = 24;
					}
					else
					{
						this.brItmFormatItalic.ImageIndex = 15;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void brItmFormatUnderline_Click(object sender, System.EventArgs e)
			{
				try
				{
					// Flips between underline image 25 and plain image 16, as the bold handler
					// does.
					this.tern1.TerCommand(649);
					if(this.brItmFormatUnderline.ImageIndex != 25)
					{
						this.brItmFormatUnderline.ImageIndex = 25;
					}
					else
					{
						this.brItmFormatUnderline.ImageIndex = 16;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void brItmFormatBultsNosBullets_Click(object sender, System.EventArgs e)
			{
				try
				{
					// The toolbar Bullets item and the context-menu Bullets item share this
					// handler.
					this.tern1.TerCommand(729);
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);					
				}
			}

			private void brItmFormatBultsNos123_Click(object sender, System.EventArgs e)
			{
				try
				{
					// Shared with the context-menu 1, 2, 3 item.
					this.tern1.TerCommand(748); 
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			private void brItmAllignLeft_Click(object sender, System.EventArgs e)
			{
				try
				{
					// Sets the same icon combination that OnTernPositionChanged uses for alignment
					// 1024, so both paths agree.
					this.tern1.TerCommand(772);
					this.brItmAllignLeft.ImageIndex = 26;
					this.brItmAllignCenter.ImageIndex = 19;
					this.brItmAllignRight.ImageIndex = 18;
					this.brItmAllignJustify.ImageIndex = 20;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			private void brItmAllignCenter_Click(object sender, System.EventArgs e)
			{
				try
				{
					// Same icon set as alignment 1 in OnTernPositionChanged.
					this.tern1.TerCommand(657);
					this.brItmAllignLeft.ImageIndex = 17;
					this.brItmAllignCenter.ImageIndex = 28;
					this.brItmAllignRight.ImageIndex = 18;
					this.brItmAllignJustify.ImageIndex = 20;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			private void brItmAllignRight_Click(object sender, System.EventArgs e)
			{
				try
				{
					// Same icon set as alignment 2 in OnTernPositionChanged.
					this.tern1.TerCommand(658);
					this.brItmAllignLeft.ImageIndex = 17;
					this.brItmAllignCenter.ImageIndex = 19;
					this.brItmAllignRight.ImageIndex = 27;
					this.brItmAllignJustify.ImageIndex = 20;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			private void brItmAllignJustify_Click(object sender, System.EventArgs e)
			{
				try
				{
					// Same icon set as alignment 2048 in OnTernPositionChanged.
					this.tern1.TerCommand(663);
					this.brItmAllignLeft.ImageIndex = 17;
					this.brItmAllignCenter.ImageIndex = 19;
					this.brItmAllignRight.ImageIndex = 18;
					this.brItmAllignJustify.ImageIndex = 29;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void OnBrItmHightLightClick(object sender, EventArgs e)
			{
				try
				{
					this.tern1.TerCommand(711);
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void OnBrItmFontClrClick(object sender, EventArgs e)
			{
				try
				{
					this.tern1.TerCommand(654);
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			/// <summary>
			/// Turns RTF output off while the spell checker is given plain text, and the text indexes
			/// it reports then refer to that text; the handlers copy the note's RTF into the row.
			/// isSpellCheck stops UpdateNotes from writing during the check.
			/// </summary>
			private void OnBrItmToolsSpellCheckClick(object sender, System.EventArgs e)
			{
				this.isSpellCheck = true;
				this.tern1.RTFOutput = false;
				this.SpellChecker.Text = this.tern1.Data; 
				this.tern1.RTFOutput = true;
				// isSpellCheck is cleared right after SpellCheck returns. Any AutoSave that runs
				// while the flag is set updates dtNotes, but UpdateNotes skips the database write.
				this.SpellChecker.SpellCheck();
				this.isSpellCheck = false;
			}
			/// <summary>
			/// Removes the word from the editor by replacing it with an empty string, searching
			/// only from TextIndex to TextIndex plus the trimmed word's length; teh at index 10
			/// limits the search to 10 through 13. The note's new RTF then goes into the current
			/// row and AutoSave runs.
			/// </summary>
			private void SpellCheckerDeletedWord(object sender, NetSpell.SpellChecker.SpellingEventArgs e)
			{
				string currentWord = e.Word.Trim() ;
				
				//Word Positions
				this.tern1.TerSearchReplace2(currentWord,"", 4,
					e.TextIndex, e.TextIndex + currentWord.Length);
				if(this.dtNotes.Rows.Count > 0)
				{
					this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"] = this.tern1.Data ;
					this.AutoSave();
				}
			}
			/// <summary>
			/// Works like the delete handler, except that the found word is replaced by the trimmed
			/// replacement word.
			/// </summary>
			private void SpellCheckerReplacedWord(object sender, NetSpell.SpellChecker.ReplaceWordEventArgs e)
			{
				string currentWord = e.Word.Trim() ;
				
				//Replace With
				string replaceText = e.ReplacementWord.Trim();
				//Word Positions
				this.tern1.TerSearchReplace2(currentWord,replaceText, 4,
					e.TextIndex, e.TextIndex + currentWord.Length);
				if(this.dtNotes.Rows.Count > 0 )
				{
					this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"] = this.tern1.Data ;
					this.AutoSave();
				}
			}
			/// <summary>
			/// The context-menu route into NewNote. The editor's lost-focus autosave is detached
			/// first, as NewNote itself also does.
			/// </summary>
			protected  void AddNewNote (Object sender, EventArgs args)
			{									
				try
				{
					this.tern1.LostFocus -=new EventHandler(this.OnTern1LostFocus);
					NewNote();
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while adding new note", ex) ;
				}
			}
			
			protected void AddFactLbl(Object sender, EventArgs args)
			{
				try
				{
					FenveRix.InfoManagerForm infoManagerForm = new FenveRix.InfoManagerForm() ;
					// The editor's selected text is passed as the fact's label, with an empty
					// description.
					infoManagerForm.AddNewFact((int)FenveRix.AppearsInType.Label,this.tern1.TerGetTextSel(),string.Empty);
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while adding new note", ex) ;
				}
			}			
			
			protected void AddFactDesc(Object sender, EventArgs args)
			{
				try
				{
					FenveRix.InfoManagerForm infoManagerForm = new FenveRix.InfoManagerForm() ;
					// Here the selection becomes the description and the label is empty; both menu
					// items pass AppearsInType.Label.
					infoManagerForm.AddNewFact((int)FenveRix.AppearsInType.Label,string.Empty, this.tern1.TerGetTextSel());
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while adding new note", ex) ;
				}
			}
			
			protected void CutClick(Object sender, EventArgs args)
			{
				this.Cut();
			}
			
			/// <summary>
			/// Cut, Copy, Paste, SelectAll and UndoTern are public, so a host form can drive the
			/// editor. Each sends one numbered editor command and reports failures.
			/// </summary>
			public void Cut()
			{
				try
				{
					tern1.TerCommand(628);					
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while cutting the text ", ex) ;
				}
			}
			
			protected void CopyClick (Object sender, EventArgs args)
			{
				this.Copy();
			}
			
			public void Copy()
			{
				try
				{
					tern1.TerCommand(629);					
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while copying", ex) ;
				}
			}
			
			protected void PasteClick (Object sender, EventArgs args)
			{
				this.Paste();
			}
			
			public void Paste()
			{
				try
				{
					tern1.TerCommand(630);					
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while adding new note", ex) ;
				}
			}
			
			protected void SelectAllClick (Object sender, EventArgs args)
			{
				this.SelectAll();
			}
			
			public void SelectAll()
			{
				try
				{
					tern1.TerCommand(625);					
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while adding new note", ex) ;
				}
			}
			
			public void UndoTern()
			{
				try
				{
					tern1.TerCommand(638);					
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while adding new note", ex) ;
				}
			}
			
			private void FontClick(Object sender, EventArgs e)
			{	
				try
				{
					this.tern1.TerCommand(655);
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog("Error while giving new font to text", ex) ;
				}
			}
			// Insert Hyperlink In TERN
			private void InsertHyperlinkClick(object sender, System.EventArgs e)
			{				
				try
				{
					// The dialog is modal and centred on screen. Only OK inserts a link, built
					// from the text and target the dialog returns.
					CalvaZo.HyperLinkPopUp hyperLinkForm=new CalvaZo.HyperLinkPopUp();
					hyperLinkForm.StartPosition = FormStartPosition.CenterScreen;
					if(hyperLinkForm.ShowDialog()==DialogResult.OK)
					{
						tern1.TerInsertHyperlink(hyperLinkForm.LinkText, hyperLinkForm.LinkTarget, 0 , true);
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// Copies a chosen .bmp or .jpg file into the background template folder, shows it as
			/// the editor's background, records its bare name in Config.xml and raises
			/// BackGroundPicChanged. The note's database row gets the new path only at the next
			/// UpdateNotes.
			/// </summary>
			private void OnBrItmBackGrdImageClick(object sender, System.EventArgs e)
			{
				try
				{
					this.openFileDlg = new OpenFileDialog();
					this.openFileDlg.InitialDirectory = Application.StartupPath + BKGRD_TEMPLATE_PATH ;
					// Both template folders are created when missing, so the dialog's starting
					// folder and the copy destination both exist.
					if(!Directory.Exists(Application.StartupPath + TEMPLATE_PATH))
					{
						Directory.CreateDirectory(Application.StartupPath + TEMPLATE_PATH);
						Directory.CreateDirectory(Application.StartupPath + BKGRD_TEMPLATE_PATH);
					}
					else if(!Directory.Exists(Application.StartupPath + BKGRD_TEMPLATE_PATH))
					{
						Directory.CreateDirectory(Application.StartupPath + BKGRD_TEMPLATE_PATH);
					}
					this.openFileDlg.Filter = "Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg";
					DialogResult result = this.openFileDlg.ShowDialog();
					if (result == DialogResult.OK)
					{
						string fileName = this.openFileDlg.FileName;
						// The part after the last slash or backslash becomes the copy's name;
						// Pics\sky.jpg gives sky.jpg.
						string[] arr = fileName.Split(@"\/".ToCharArray());
						string destinationFilePath = arr[arr.Length -1];
						// File Copying
						if(!File.Exists(this.openFileDlg.InitialDirectory + @"\" + destinationFilePath))
						{
							// Runs only when no file of that name is already in the folder. If one
							// exists, the existing template is kept and used in place of the
							// picked file.
							File.Copy(fileName,this.openFileDlg.InitialDirectory + @"\" + destinationFilePath,true);	
						}
						//Saving Property To Config File and Updating Tern1
						this.fileName = this.openFileDlg.InitialDirectory + @"\" + destinationFilePath;
						int pictID = this.tern1.TerInsertPictureFile(this.fileName,true,0,false);
						this.tern1.TerSetBkPictId(pictID,0,true);
						XmlTextReader reader = new XmlTextReader(Application.StartupPath+CONFIG_FILE);
						reader.XmlResolver = null;
						XmlDocument documentFischer = new XmlDocument();
						documentFischer.Load(reader);
						XmlElement root = documentFischer.DocumentElement;
						foreach (XmlNode node in root.ChildNodes ) 
						{
							if (node.Attributes[0].InnerXml == BKGRD_CONFIG_KEY) 
							{
								// Only the bare name is stored; loading joins it to the template
								// folder again.
								node.Attributes[1].Value = destinationFilePath;
								break;
							}
						}
						// The reader is closed before the writer opens the same file.
						reader.Close();
						// Clears attributes such as read-only so that the config file can be
						// overwritten.
						File.SetAttributes(Application.StartupPath+CONFIG_FILE,FileAttributes.Normal);
						XmlTextWriter writer = new XmlTextWriter(Application.StartupPath+CONFIG_FILE, System.Text.Encoding.UTF8);
						documentFischer.Save(writer);
						writer.Close();
						//Notify to parent form of Background picture Change
						if(this.BackGroundPicChanged != null)
						{
							this.BackGroundPicChanged(this,EventArgs.Empty);
						}
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
				}
			}
			/// <summary>
			/// Opens a clicked link. Targets starting with http:// or http:\\ are started directly. Anything
			/// else must be an existing file, otherwise the user is told it is missing.
			/// </summary>
			private void tern1_Hypertext(object Sender, ref SubSystems.TE.tc.StrHyperlink link )
			{									
				try
				{					
					Process p = new Process();
					// Mono's shell execute stops short of xdg-open: there xdg-open is given the link.
					p.StartInfo = Type.GetType("Mono.Runtime") == null ? new ProcessStartInfo(link.code) : new ProcessStartInfo("xdg-open", "\"" + link.code + "\"");
					if(link.code.Trim().StartsWith("http://") || link.code.Trim().StartsWith(@"http:\\") || link.code.Trim().StartsWith("https://") || link.code.Trim().StartsWith(@"https:\\"))
					{
						p.Start();
					}
					else if(File.Exists(link.code))
					{
						p.Start();
					}
					else
					{
						MessageBox.Show("Specified File Not Exits." + "It may be deleted / moved from its original location." ,"Error" , MessageBoxButtons.OK,MessageBoxIcon.Error) ;
					}				
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
				}
			}
			private void OnBrItmFormatBultsNosIncLvlClick(object sender, System.EventArgs e)
			{
				this.tern1.TerCommand(797);
			}

			private void OnBrItmFormatBultsNosDecLvlClick(object sender, System.EventArgs e)
			{
				this.tern1.TerCommand(798);
			}

			/// <summary>
			/// Runs after a new class is committed. It clears the search, reloads that class's
			/// notes, empties the editor when there are none, and renames the heading after the
			/// class's display text. The previous note was saved by OnCmbClass_Click when the combo
			/// box was clicked.
			/// </summary>
			private void OnCmbClass_SelectionChangeCommitted(object sender, System.EventArgs e)
			{
				try
				{
					this.txtFind.Clear();
					this.lblSrhResults.Text = "Notes :";
					this.dtNotes = AlroNor.DataAccess.GetAllClassNotesForClass(this.SelectedClass,string.Empty);
					this.gridNoteList.DataSource = this.dtNotes ;
					if(this.dtNotes.Rows.Count == 0)
					{
						this.tern1.Data = string.Empty;
					}
					this.sectionHeading.Title = "Class Notes for " + this.cmbClass.Text;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			/// <summary>
			/// Saves the open note when the combo box is clicked, while dtNotes still holds the old
			/// class. A note that fails validation is left unsaved and focus goes back to the grid.
			/// </summary>
			private void OnCmbClass_Click(object sender, System.EventArgs e)
			{
				try
				{
					if(this.dtNotes.Rows.Count > 0)
					{
						// To Avoid Indexing Ties Issue In Grid's Row Leave  Event
						if(this.tern1.Data != this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"].ToString())
						{
							this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"] = this.tern1.Data;
						}
						DataRow currentRow = this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1];
						// Updating Onlu Title & Notes
						// Call to "Save Validation" for checking duplicacy
						if(OnSaveValidate(currentRow))
						{
							UpdateNotes(currentRow);
						}
						else
						{
							this.gridNoteList.Focus();
						}
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			/// <summary>
			/// Saves the note being left. A failed validation cancels the move, which keeps the
			/// user on the row with the blank or duplicate title.
			/// </summary>
			private void OnGridNoteList_RowLeave(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
			{
				try
				{				
					// The editor's lost-focus autosave is detached here; OnTern1Enter attaches it
					// again the next time the editor is entered.
					this.tern1.LostFocus -=new EventHandler(this.OnTern1LostFocus);
					// To Avoid Indexing Ties Issue In Grid's Row Leave  Event
					if(this.tern1.Data != this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"].ToString())
					{
						this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"] = this.tern1.Data;
					}
					DataRow currentRow = this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1];
					// Updating Onlu Title & Notes
					if(this.OnSaveValidate(currentRow))
					{
						this.UpdateNotes(currentRow);
					}
					else
					{
						e.Cancel = true;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			private void OnBtnNewNote_Click(object sender, System.EventArgs e)
			{
				try
				{
					this.lblSrhResults.Text = "Notes :";
					this.NewNote();
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			/// <summary>
			/// Asks for confirmation, deletes the note under the current cell by its key, reloads,
			/// and resets both flags. With no notes, a warning is shown instead.
			/// </summary>
			private void OnBtnDeleteNote_Click(object sender, System.EventArgs e)
			{
				try
				{
					this.lblSrhResults.Text = "Notes :";
					if(this.dtNotes.Rows.Count > 0 )
					{
						this.txtFind.Clear();
						// Confirmation To Delete
						DialogResult result =
							MessageBox.Show("Do you want to delete this Note ?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (result == DialogResult.Yes)
						{
							AlroNor.DataAccess.DeleteClassNotes( 
								Convert.ToInt32(
								this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Class_note_key"])
								);
							this.PopulateData() ;
							this.savedSuccessfully = true ;
							this.isDuplicate = false;
						}
						else if (result == DialogResult.No)
						{
							this.gridNoteList.Focus();
						}
					}
					else
					{
						MessageBox.Show("There is no selected Class Note to delete."  , "ElneDor" , 
							MessageBoxButtons.OK , MessageBoxIcon.Warning) ;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// Loads the entered row's stored RTF into the editor through DataRTF, which repaints
			/// it; the table row is the grid row minus one.
			/// </summary>
			private void OnGridNoteList_RowEnter(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
			{
				try
				{					
					//Load RTF Text To TErn
					if(this.dtNotes != null)
					{
						if(this.dtNotes.Rows.Count > 0 && this.dtNotes.Rows.Count >= e.RowIndex -1)
						{
							this.DataRTF = this.dtNotes.Rows[e.RowIndex -1]["Notes"].ToString() ;
						}
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			/// <summary>
			/// While the pointer is over Delete Note, RowLeave and the title lost-focus check are
			/// detached. The focus change from clicking the button then does not block on or warn
			/// about a blank or duplicate title, so that note can still be deleted. MouseLeave
			/// reattaches both handlers.
			/// </summary>
			private void OnBtnDeleteNote_MouseEnter(object sender, EventArgs e)
			{
				this.gridNoteList.RowLeave -= this.OnGridNoteList_RowLeave;
				this.gridNoteList.CurrentCellControlLostFocus -=this.OnGridNoteList_CurrentCellControlLostFocus;
			}

			private void OnBtnDeleteNote_MouseLeave(object sender, EventArgs e)
			{
				this.gridNoteList.RowLeave += this.OnGridNoteList_RowLeave;
				this.gridNoteList.CurrentCellControlLostFocus +=this.OnGridNoteList_CurrentCellControlLostFocus;
			}
			private void OnGridNoteListCurrentCellKeyDown(object sender, KeyEventArgs e)
			{
				try
				{
					// Pressing the Control key deactivates the current grid cell.
					if(e.KeyCode == Keys.ControlKey )
					{
						this.gridNoteList.CurrentCell.Deactivate(true) ;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			/// <summary>
			/// Saves the open note first, and a failed validation stops the search and focuses the
			/// grid. With no notes, it just reloads using the search text.
			/// </summary>
			private void OnBtnSearch_Click(object sender, System.EventArgs e)
			{
				try
				{
					if(this.dtNotes.Rows.Count > 0)
					{
						// To Avoid Indexing Ties Issue In Grid's Row Leave  Event
						if(this.tern1.Data != this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"].ToString())
						{
							this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]["Notes"] = this.tern1.Data;
						}
						DataRow currentRow = this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1];
						// Updating Onlu Title & Notes
						// Call to "Save Validation" for checking duplicacy
						if(OnSaveValidate(currentRow))
						{
							UpdateNotes(currentRow);
							// The label is switched before PopulateData, so it reads Search
							// Results whatever the reload returns.
							this.lblSrhResults.Text = "Search Results :";
							this.PopulateData();
						}
						else
						{
							this.gridNoteList.Focus();
						}
					}
					else
					{
						this.PopulateData() ;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void OnBtnClear_Click(object sender, EventArgs e)
			{
				try
				{
					// The search text is cleared before AutoSave and the reload, so the reload
					// lists every note of the class.
					this.txtFind.Text = string.Empty;
					this.lblSrhResults.Text = "Notes :";
					this.AutoSave();
					this.PopulateData();
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			private void OnTern1LostFocus(object sender, System.EventArgs e)
			{
				// Attached only by OnTern1Enter; saves the open note when the editor loses focus.
				AutoSave();
			}

			/// <summary>
			/// The lost-focus autosave is attached, once, each time the editor is entered. Every path
			/// that leaves the editor by another route detaches it first.
			/// </summary>
			private void OnTern1Enter(object sender, System.EventArgs e)
			{
				try
				{
					this.tern1.LostFocus -=new EventHandler(this.OnTern1LostFocus);
					this.tern1.LostFocus +=new EventHandler(this.OnTern1LostFocus);
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}
			private void OnTernAction(object Sender, int ActionType, int ActionId)
			{
				// Refreshes the toolbar after editor actions of type C_CONTROL with ids 602 to 605
				// and after caret moves, but only when nothing is selected.
				if((ActionType == (int)ET_TER_ACTION.C_CONTROL && (ActionId == 602 || ActionId == 603 || ActionId == 604 || ActionId == 605)) || ActionType == (int )ET_TER_ACTION.C_CARET_MOVEMENT)
				{
					if(this.tern1.TerGetTextSel() == null || this.tern1.TerGetTextSel().Equals(string.Empty))
					{
						this.OnTernPositionChanged();
					}
				}
			}

			/// <summary>
			/// Keeps the user in the title column. Leaving a title that fails validation shows a
			/// warning and puts focus back on it, and losing focus in the read-only date column
			/// moves to the title cell of the same row.
			/// </summary>
			private void OnGridNoteList_CurrentCellControlLostFocus(object sender, ControlEventArgs e)
			{
				if(this.gridNoteList.CurrentCell.ColIndex == 2 && !OnSaveValidate(this.dtNotes.Rows[this.gridNoteList.CurrentCell.RowIndex -1]))
				{
					MessageBox.Show("Please Enter Valid Note Title","Validation",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					this.gridNoteList.CurrentCell.MoveTo(this.gridNoteList.CurrentCell.RowIndex,2,GridSetCurrentCellOptions.SetFocus);
				}
				else if(this.gridNoteList.CurrentCell.ColIndex == 1)
				{
					this.gridNoteList.CurrentCell.MoveTo(this.gridNoteList.CurrentCell.RowIndex,2,GridSetCurrentCellOptions.SetFocus);
				}
			}

			/// <summary>
			/// Runs when the form loads. It applies the background picture named in Config.xml the
			/// same way ChangeBackGroundPicture does, then gives the spell checker its dictionary
			/// and makes this form own the suggestion window. Any failure before that point,
			/// including a missing config file, is reported and leaves the spell checker without a
			/// dictionary.
			/// </summary>
			private void OnNotesHomeLoad(object sender, System.EventArgs e)
			{
				try
				{
					string fileName = string.Empty;
					// Open the stream and read it back.
					XmlTextReader reader = new XmlTextReader(Application.StartupPath+CONFIG_FILE);
					reader.XmlResolver = null;
					XmlDocument documentFischer = new XmlDocument();
					documentFischer.Load(reader);
					reader.Close();
					XmlElement root = documentFischer.DocumentElement;
					foreach (XmlNode node in root.ChildNodes ) 
					{
						if (node.Attributes[0].InnerXml == BKGRD_CONFIG_KEY) 
						{
							fileName = node.Attributes[1].Value;
							break;
						}
					}
					this.fileName = Application.StartupPath + @"\Templates\BackgroundTemplates\" + fileName;
					int pictID = this.tern1.TerInsertPictureFile(this.fileName,true,0,false);
					this.tern1.TerSetBkPictId(pictID,0,true);
					this.SpellChecker.Dictionary = wordDictionary;
					this.SpellChecker.SuggestionForm.Owner = this;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
				}
			}

			private void OnTern1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
			{
				try
				{
					// Every drag over the editor is refused, so nothing can be dropped into a
					// note.
					e.Effect = DragDropEffects.None;
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				}
			}

			private void OnSpellCheckerEndOfText(object sender, EventArgs e)
			{
				// Set once the checker reaches the end of the text; nothing in this form clears it
				// again.
				this.spellCheckComplete = true;
			}
		#endregion Event Handlers		
	}
}
