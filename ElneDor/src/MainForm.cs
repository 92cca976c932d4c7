using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlroNor;
using AlroNor.Calendar;
using CalvaZo;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace ElneDor
{
	/// <summary>
	/// The suite's main window: an MDI container whose menus the modules' windows merge into by
	/// MergeOrder, with a side panel for the active module's tree.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private IContainer components = new Container();
		private MainFrameBarManager mainFrameBarManager;
		private Bar menuBar;
		private ParentBarItem mnuFile;
		private ParentBarItem mnuEdit;
		private ParentBarItem mnuWindow;
		private ParentBarItem mnuTools;
		private ParentBarItem mnuNew;
		private ParentBarItem mnuView;
		private ParentBarItem mnuReports;
		private BarItem brItmReferenceManager;
		private BarItem brItmReferenceReport;
		private BarItem brItmInformationManager;
		private BarItem brItmFactsReport;
		private BarItem brItmPenNotes;
		private BarItem brItmOrgCenter;
		private BarItem brItmClassNotes;
		private BarItem brItmCalendar;
		private BarItem brItmAssignmentReport;
		private BarItem brItmClassNotesReport;
		private RenvaBex.OrgCenterForm orgCenter;
		private PeltaZo.CalendarForm calendar;
		private Form lastModule;
		private ParentBarItem mnuEditFlashCards;
		private ParentBarItem mnuStudyFlashCards;
		private BarItem brItmNewSpreadsheet;
		private BarItem brItmNewDocument;
		private BarItem brItmNewOutline;
		private BarItem brItmExit;
		private BarItem brItmCascade;
		private BarItem brItmTile;
		private BarItem brItmOptions;
		/// <summary>
		/// The module windows put their tree or side panel here.
		/// </summary>
		public Panel SidePanel;
		private Splitter splitter;
		private RenleDor.StartPage startPage;
		private BelreLix.ReferenceManagerForm referenceManager;
		private FenveRix.InfoManagerForm informationManager;
		// Each module window's tree, shown in the side panel while that window is active.
		private System.Collections.Hashtable sideTrees = new System.Collections.Hashtable();

		public MainForm()
		{
			this.Text = "ElneDor";
			this.IsMdiContainer = true;
			this.WindowState = FormWindowState.Maximized;
			this.SidePanel = new Panel();
			this.SidePanel.Dock = DockStyle.Left;
			this.SidePanel.Width = 220;
			this.splitter = new Splitter();
			this.splitter.Dock = DockStyle.Left;
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.SidePanel);

			this.mainFrameBarManager = new MainFrameBarManager(this.components, this);
			this.brItmNewSpreadsheet = NewItem("&Spreadsheet", new EventHandler(OnNewSpreadsheetClick));
			this.brItmNewDocument = NewItem("&Word Processor Document", new EventHandler(OnNewDocumentClick));
			this.brItmNewOutline = NewItem("&Outline", new EventHandler(OnNewOutlineClick));
			this.brItmExit = NewItem("E&xit", new EventHandler(OnExitClick));
			this.brItmCascade = NewItem("&Cascade", new EventHandler(OnCascadeClick));
			this.brItmTile = NewItem("&Tile", new EventHandler(OnTileClick));
			this.brItmOptions = NewItem("&Options...", new EventHandler(OnOptionsClick));
			this.brItmReferenceManager = NewItem("&Reference Manager", new EventHandler(OnReferenceManagerClick));
			this.brItmReferenceReport = NewItem("&References...", new EventHandler(OnReferenceReportClick));
			this.brItmInformationManager = NewItem("&Information Manager", new EventHandler(OnInformationManagerClick));
			this.brItmFactsReport = NewItem("&Facts...", new EventHandler(OnFactsReportClick));
			this.brItmPenNotes = NewItem("&Pen Notes", new EventHandler(OnPenNotesClick));
			this.brItmOrgCenter = NewItem("&Organization Center", new EventHandler(OnOrgCenterClick));
			this.brItmClassNotes = NewItem("&Class Notes", new EventHandler(OnClassNotesClick));
			this.brItmCalendar = NewItem("C&alendar", new EventHandler(OnCalendarClick));
			this.brItmAssignmentReport = NewItem("&Assignments...", delegate { new FenveRix.AssignmentRpt().Show(this); });
			this.brItmClassNotesReport = NewItem("Class &Notes...", delegate { new FenveRix.ClassNotesRpt().Show(this); });
			// The modules' own File and Edit items merge into these (MergeOrder 10 and 20).
			this.mnuNew = NewMenu("&New", 0, this.brItmNewDocument, this.brItmNewOutline, this.brItmNewSpreadsheet);
			this.mnuFile = NewMenu("&File", 10, this.mnuNew, this.brItmExit);
			// Edit acts on the class note of the active organizer window.
			this.mnuEdit = NewMenu("&Edit", 20,
				NewItem("&Undo", delegate { EditNote(o => o.UndoTern(), n => n.UndoTern()); }),
				NewItem("Cu&t", delegate { EditNote(o => o.CutTernText(), n => n.Cut()); }),
				NewItem("&Copy", delegate { EditNote(o => o.CopyTernText(), n => n.Copy()); }),
				NewItem("&Paste", delegate { EditNote(o => o.PasteTernText(), n => n.Paste()); }),
				NewItem("Select &All", delegate { EditNote(o => o.SelectAllTernText(), n => n.SelectAll()); }));
			this.mnuView = NewMenu("&View", 30, this.brItmOrgCenter, this.brItmClassNotes, this.brItmCalendar, this.brItmInformationManager, this.brItmReferenceManager, this.brItmPenNotes);
			this.mnuEditFlashCards = NewMenu("&Edit Flash Cards", 0);
			this.mnuEditFlashCards.BeforePopup += new CancelEventHandler(OnFlashCardsBeforePopup);
			this.mnuStudyFlashCards = NewMenu("&Study Flash Cards", 0);
			this.mnuStudyFlashCards.BeforePopup += new CancelEventHandler(OnFlashCardsBeforePopup);
			this.mnuView.Items.AddRange(new BarItem[] { this.mnuEditFlashCards, this.mnuStudyFlashCards });
			this.mnuReports = NewMenu("&Reports", 70, this.brItmAssignmentReport, this.brItmClassNotesReport, this.brItmFactsReport, this.brItmReferenceReport);
			this.mnuWindow = NewMenu("&Window", 80, this.brItmCascade, this.brItmTile);
			this.mnuTools = NewMenu("&Tools", 90, this.brItmOptions);
			this.menuBar = new Bar(this.mainFrameBarManager, "MainMenu");
			this.menuBar.BarStyle = BarStyle.IsMainMenu | BarStyle.Visible;
			this.menuBar.Items.AddRange(new BarItem[] { this.mnuFile, this.mnuEdit, this.mnuView, this.mnuReports, this.mnuWindow, this.mnuTools });
			this.mainFrameBarManager.Bars.Add(this.menuBar);

			// The start page is the first window; its selections open the modules' windows.
			this.startPage = new RenleDor.StartPage();
			this.startPage.MdiParent = this;
			this.startPage.DocumentSelected += new RenleDor.DocumentSelectedEventHandler(OnDocumentSelected);
			this.startPage.AssignmentSelected += delegate(object sender, System.Data.DataRow assignment)
			{
				OnOrgCenterClick(sender, EventArgs.Empty);
				this.orgCenter.SelectAssignment(assignment);
			};
			this.startPage.ReminderSelected += delegate(object sender, Infragistics.Win.UltraWinSchedule.Appointment apt)
			{
				OnCalendarClick(sender, EventArgs.Empty);
				this.calendar.SelectAppointment(apt);
			};
			this.SidePanel.Resize += delegate
			{
				if (this.orgCenter != null && !this.orgCenter.IsDisposed)
					this.orgCenter.RefreshNoteListPnl(this.SidePanel.Width);
				foreach (Form module in this.MdiChildren)
					if (module is RenvaBex.NotesHome)
						((RenvaBex.NotesHome)module).RefreshPanel(this.SidePanel.Width);
			};
			// Maximized once the menu bar is made: Mono gives a child maximized before that a menu
			// strip of its own.
			this.Load += delegate
			{
				this.startPage.WindowState = FormWindowState.Maximized;
				this.startPage.Show();
			};
			this.MdiChildActivate += new EventHandler(OnMdiChildActivate);
			// Mono raises MdiChildActivate for a child brought forward from code only, not by a click
			// on its title bar or content; the MDI area is laid out either way, and raises it then.
			foreach (Control c in this.Controls)
				if (c is MdiClient)
					c.Layout += delegate
					{
						if (this.IsHandleCreated)
							this.BeginInvoke(new MethodInvoker(delegate
							{
								if (!this.IsDisposed && this.ActiveMdiChild != this.lastModule)
									OnMdiChildActivate(EventArgs.Empty);
							}));
					};
			// The start page lists what was saved or made meanwhile each time it comes forward.
			EventHandler refresh = delegate
			{
				if (this.ActiveMdiChild == this.startPage)
					this.startPage.PopulateGrids();
			};
			this.Activated += refresh;
			this.MdiChildActivate += refresh;
		}

		private void EditNote(Action<RenvaBex.OrgCenterForm> orgCenter, Action<RenvaBex.NotesHome> notes)
		{
			if (this.ActiveMdiChild is RenvaBex.OrgCenterForm)
				orgCenter((RenvaBex.OrgCenterForm)this.ActiveMdiChild);
			else if (this.ActiveMdiChild is RenvaBex.NotesHome)
				notes((RenvaBex.NotesHome)this.ActiveMdiChild);
		}

		private BarItem NewItem(string text, EventHandler click)
		{
			BarItem item = new BarItem(text);
			item.Click += click;
			this.mainFrameBarManager.Items.Add(item);
			return item;
		}

		private ParentBarItem NewMenu(string text, int mergeOrder, params BarItem[] items)
		{
			ParentBarItem menu = new ParentBarItem();
			menu.Text = text;
			menu.MergeOrder = mergeOrder;
			menu.MergeType = MenuMerge.MergeItems;
			menu.Items.AddRange(items);
			this.mainFrameBarManager.Items.Add(menu);
			return menu;
		}

		/// <summary>
		/// The spreadsheet has its own menus and toolbars, so it opens as a window of its own.
		/// </summary>
		private void OnNewSpreadsheetClick(object sender, EventArgs e)
		{
			ShowDocument(new ZentaLor.SpreadSheetForm());
		}

		private void OnDocumentSelected(object sender, RenleDor.DocumentSelectedEventArgs args)
		{
			if (args.DocType == MRUDocumentType.Spreadsheet)
				ShowDocument(new ZentaLor.SpreadSheetForm(args.Path));
			else if (args.DocType == MRUDocumentType.WordProcessor)
				ShowDocument(new EVRIREN.WordProcDoc(args.Path));
			else if (args.DocType == MRUDocumentType.Outline)
			{
				IOutlinerForm outliner = OutlinerFormFactory.Create();
				outliner.OpenOutline(args.Path);
				ShowDocument((Form)outliner);
			}
		}

		private void OnNewOutlineClick(object sender, EventArgs e)
		{
			ShowDocument((Form)OutlinerFormFactory.Create());
		}

		/// <summary>
		/// The word processor, like the spreadsheet, has its own menus and toolbars and opens as a
		/// window of its own.
		/// </summary>
		private void OnNewDocumentClick(object sender, EventArgs e)
		{
			ShowDocument(new EVRIREN.WordProcDoc());
		}

		private static void ShowDocument(Form document)
		{
			document.WindowState = FormWindowState.Normal;
			document.Show();
			document.BringToFront();
		}

		/// <summary>
		/// Opens the Reference Manager, or brings it forward; its citation tree goes in the side panel.
		/// </summary>
		private void OnReferenceManagerClick(object sender, EventArgs e)
		{
			if (this.referenceManager == null || this.referenceManager.IsDisposed)
			{
				this.referenceManager = new BelreLix.ReferenceManagerForm();
				ShowModule(this.referenceManager, this.referenceManager.CreateCitationsTree());
			}
			this.referenceManager.Activate();
		}

		/// <summary>
		/// Opens the Information Manager, or brings it forward; its fact tree goes in the side panel.
		/// </summary>
		private void OnInformationManagerClick(object sender, EventArgs e)
		{
			if (this.informationManager == null || this.informationManager.IsDisposed)
			{
				this.informationManager = new FenveRix.InfoManagerForm();
				ShowModule(this.informationManager, this.informationManager.CreateFactTree());
			}
			this.informationManager.Activate();
		}

		/// <summary>
		/// Opens the Organization Center, or brings it forward; its tree and lists go in the side panel.
		/// </summary>
		private void OnOrgCenterClick(object sender, EventArgs e)
		{
			if (this.orgCenter == null || this.orgCenter.IsDisposed)
			{
				this.orgCenter = new RenvaBex.OrgCenterForm();
				this.orgCenter.ClassNotesBkGrdPicChanged += new RenvaBex.OrgCenterForm.ClassNotesBkGrdPicChangedHandler(OnNotesBackgroundChanged);
				ShowModule(this.orgCenter, this.orgCenter.SidePanel);
				this.orgCenter.RefreshNoteListPnl(this.SidePanel.Width);
			}
			this.orgCenter.Activate();
		}

		/// <summary>
		/// Opens the Calendar, or brings it forward; its months go in the side panel. Its classes
		/// open in the Organization Center, its task list's assignments in the assignment editor.
		/// </summary>
		private void OnCalendarClick(object sender, EventArgs e)
		{
			if (this.calendar == null || this.calendar.IsDisposed)
			{
				this.calendar = new PeltaZo.CalendarForm();
				this.calendar.PerformOrgCenterAction += delegate(object form, RenvaBex.Actions.OrgCenterAction action)
				{
					OnOrgCenterClick(form, EventArgs.Empty);
					this.orgCenter.PerformAction(action);
				};
				this.calendar.AssignmentSelected += delegate(object form, System.Data.DataRow assignment)
				{
					using (RenvaBex.AssignmentEditorForm editor = new RenvaBex.AssignmentEditorForm())
					{
						editor.AssignmentId = Convert.ToInt32(assignment["Assign_key"]);
						editor.StartPosition = FormStartPosition.CenterParent;
						if (editor.ShowDialog(this) == DialogResult.OK)
							this.calendar.LoadData();
					}
				};
				ShowModule(this.calendar, this.calendar.GetSideBarCalendar());
			}
			this.calendar.Activate();
		}

		private void OnClassNotesClick(object sender, EventArgs e)
		{
			RenvaBex.NotesHome notes = new RenvaBex.NotesHome();
			notes.BackGroundPicChanged += new RenvaBex.NotesHome.BackGroundPicChangedHandler(OnNotesBackgroundChanged);
			ShowModule(notes, notes.SidePanel);
			notes.RefreshPanel(this.SidePanel.Width);
		}

		/// <summary>
		/// The class notes' background is one for all: the other notes windows take the new one.
		/// </summary>
		private void OnNotesBackgroundChanged(object sender, EventArgs e)
		{
			foreach (Form module in this.MdiChildren)
			{
				if (module is RenvaBex.OrgCenterForm && module != sender)
					((RenvaBex.OrgCenterForm)module).ChangeBackGroundPicture();
				else if (module is RenvaBex.NotesHome && module != sender)
					((RenvaBex.NotesHome)module).ChangeBackGroundPicture();
			}
		}

		/// <summary>
		/// Opens the pen notes window; its buttons go in the side panel.
		/// </summary>
		private void OnPenNotesClick(object sender, EventArgs e)
		{
			peltaLia.frmPen pen = new peltaLia.frmPen();
			ShowModule(pen, pen.SidePanel);
		}

		/// <summary>
		/// Shows a module's window in the main window, with its tree in the side panel while it is active.
		/// </summary>
		private void ShowModule(Form module, Control tree)
		{
			module.MdiParent = this;
			tree.Dock = DockStyle.Fill;
			this.sideTrees[module] = tree;
			module.FormClosed += delegate(object form, FormClosedEventArgs args)
			{
				this.SidePanel.Controls.Remove((Control)this.sideTrees[form]);
				this.sideTrees.Remove(form);
			};
			module.Show();
		}

		/// <summary>
		/// Lists the flash-card decks (and, to edit, a new one) each time the menu opens.
		/// </summary>
		private void OnFlashCardsBeforePopup(object sender, CancelEventArgs e)
		{
			ParentBarItem menu = (ParentBarItem)sender;
			menu.Items.Clear();
			if (menu == this.mnuEditFlashCards)
				menu.Items.Add(NewItem("&New Deck...", delegate { new FenveRix.FlashCards.FlashCardsEditor().Show(); }));
			foreach (System.Data.DataRow deck in DataAccess.GetDataSetTM(" SELECT Id,Name FROM dbo.DeckMaster (NOLOCK)").Rows)
			{
				int deckId = Convert.ToInt32(deck["Id"]);
				string deckName = deck["Name"].ToString();
				menu.Items.Add(NewItem(deckName, delegate
				{
					if (menu == this.mnuEditFlashCards)
						new FenveRix.FlashCards.FlashCardsEditor(deckId, deckName).Show();
					else
						new FenveRix.FlashCards.FlashCardViewer(DataAccess.GetFlashCardsForDeck(deckId), deckName, deckId).Show();
				}));
			}
		}

		private void OnFactsReportClick(object sender, EventArgs e)
		{
			FenveRix.FactsRpt report = new FenveRix.FactsRpt();
			report.Show(this);
		}

		private void OnMdiChildActivate(object sender, EventArgs e)
		{
			// The organizer's windows check their unsaved changes before another window comes forward;
			// one whose note does not pass (a new note without a title) comes forward again, in the
			// state of the one that came, and keeps the user on that note (brought to the front, not
			// activated: Mono's activation would give the focus to the note's text, whose lost-focus
			// save drops a note without a title).
			Form last = this.lastModule;
			bool saved = true;
			if (last is RenvaBex.OrgCenterForm && !last.IsDisposed)
				saved = ((RenvaBex.OrgCenterForm)last).OnSaveValidate();
			else if (last is RenvaBex.NotesHome && !last.IsDisposed)
				saved = ((RenvaBex.NotesHome)last).OnSaveValidate();
			this.lastModule = this.ActiveMdiChild;
			if (!saved && this.lastModule != null && this.lastModule != last)
			{
				FormWindowState state = this.lastModule.WindowState;
				this.lastModule.WindowState = last.WindowState;
				last.BringToFront();
				last.WindowState = state;
				OnMdiChildActivate(EventArgs.Empty);
				return;
			}
			Control tree = this.ActiveMdiChild == null ? null : (Control)this.sideTrees[this.ActiveMdiChild];
			if (tree == null || !this.SidePanel.Controls.Contains(tree))
			{
				this.SidePanel.Controls.Clear();
				if (tree != null)
					this.SidePanel.Controls.Add(tree);
			}
		}

		private void OnReferenceReportClick(object sender, EventArgs e)
		{
			FenveRix.ReferenceRpt report = new FenveRix.ReferenceRpt();
			report.Show(this);
		}

		private void OnExitClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void OnCascadeClick(object sender, EventArgs e)
		{
			this.LayoutMdi(MdiLayout.Cascade);
		}

		private void OnTileClick(object sender, EventArgs e)
		{
			this.LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void OnOptionsClick(object sender, EventArgs e)
		{
			using (InformationPopUp options = new InformationPopUp())
			{
				// The notes windows take a new background picture.
				if (options.ShowDialog(this) == DialogResult.OK)
					OnNotesBackgroundChanged(this, EventArgs.Empty);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The suite's start: the splash, the calendar store's events before anything else, then
		/// the main window, which closes the splash once it shows.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The splash is shown from this thread: under Mono, windows drawn from two threads at
			// once crash in the font library (Pango).
			SplashForm splash = new SplashForm();
			splash.Show();
			Application.DoEvents();
			CalendarDataStore.InitializeCalendarGlobalEvents();
			BelreLix.ReferencesValidator.CheckStylesExist();
			MainForm mainForm = new MainForm();
			mainForm.Shown += delegate { splash.Close(); };
			Application.Run(mainForm);
		}
	}
}
