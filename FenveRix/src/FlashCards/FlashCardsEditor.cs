/*
 * Edits a deck of two-sided cards stored in the database. Front and back rich-text editors, each
 * with its own formatting context menu, share one toolbar, and buttons step through, add, delete
 * and save cards. Rows come from DataAccess.GetFlashCardsTbl into FlashCardFacts, and a
 * CurrencyManager over that table tracks the current row. cm_PositionChanged copies that row into
 * rowNo before ShowFlashCard loads its RTF into the editors. Edit handlers set isDirtyCurrentSet,
 * which decides whether moving on saves the card. Navigation, Add and Delete follow each database
 * write with PopulateData, BindingData and GoToCard, in that order, because rowNo and card numbers
 * index the reloaded table.
 */
#region Directives
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using AlroNor;
using CalvaZo;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Tools;
using RenleDor;
using TXTextControl;
#endregion
namespace FenveRix.FlashCards
{
	/// <summary>
	/// The dialog writes changes through DataAccess as the user moves between cards, not in one
	/// batch at the end, and the Closing handler adds a final save. Listeners can subscribe to
	/// FlashCardSessionComplete, which btnDone_Click raises.
	/// </summary>
	public class FlashCardsEditor : System.Windows.Forms.Form
	{
		#region Controls and Variables
		private System.Windows.Forms.Panel namePnl;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Label nameLbl;
		private System.Windows.Forms.Label lblFlashCardIndex;
		private System.Windows.Forms.Panel txtCtrlsPnl;
		/// <summary>
		/// Built in InitializeComponent from frontGrpBx and txtCtrlsPnl, and added to the form's
		/// Controls, while neither of those two is added to the form directly.
		/// </summary>
		private CalvaZo.VSplitter vSplitter;
		private System.Windows.Forms.GroupBox frontGrpBx;
		private System.Windows.Forms.GroupBox backGrpBx;
		private TXTextControl.TextControl frontCardTxtCtrl;
		/// <summary>
		/// The only ButtonBar on the form. Load and the editors' click handlers assign it to
		/// whichever editor gets attention, and any click on it marks the card dirty.
		/// </summary>
		private TXTextControl.ButtonBar frontButtonBar;
		private TXTextControl.TextControl backCardTxtCtrl;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel buttonsMainPnl;
		private System.Windows.Forms.Panel leftButtonsPnl;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button addBtn;
		private System.Windows.Forms.Button deleteBtn;
		private System.Windows.Forms.Panel rightButtonsPnl;
		private System.Windows.Forms.Button btnDone;
		/// <summary>
		/// Owns the front editor's context menu. It is created with the components container, so
		/// Dispose releases it through components.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager frontTxtPopupMenusManager;
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu frontTxtPopupMenu;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem frontTxtParentBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtCutBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtCopyBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtPasteBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtSelectBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtFontBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtParaBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem frontTxtBulletParentItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtAttributeItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtIncLvlItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtDecLvlItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxt123BarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtABCBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtabcBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtI_II_Itm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxti_ii_Itm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtBulletItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem frontTxtLinkBarItm;
		/// <summary>
		/// Same role for the back editor, with its own item set and handlers.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager backTxtPopupMenusManager;
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu backTxtPopupMenu;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem backTxtParentBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtCutBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtCopyBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtPasteBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtSelectBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtFontBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtParaBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem backTxtBulletParentItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtAttributeItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtIncLvlItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtDecLvlItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxt123BarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtABCBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtabcBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtI_II_Itm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxti_ii_Itm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtBulletItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem backTxtLinkBarItm;

		/// <summary>
		/// Name the deck was opened with. InitializeComponent copies it into txtTitle and the
		/// caption, btnDone_Click compares the trimmed title with it to decide whether to offer a
		/// rename, and OnAddBtnClick sets it when it creates a deck.
		/// </summary>
		private string DeckName = string.Empty;
		/// <summary>
		/// Zero-based index of the current row in FlashCardFacts, set only from the CurrencyManager
		/// position in cm_PositionChanged. A value of -1 means the table has no rows.
		/// </summary>
		private int rowNo=0;
		/// <summary>
		/// Card rows for deckId, replaced wholesale by each PopulateData call. Column 0 is the card
		/// id, columns 1 and 2 hold the front and back RTF, and a SortOrder column feeds the
		/// position label.
		/// </summary>
		private DataTable FlashCardFacts;
		/// <summary>
		/// Database id of the deck, or -1 while no deck row exists yet. OnAddBtnClick and
		/// btnDone_Click assign it from UpdateDeckMaster.
		/// </summary>
		private int deckId = -1;
		/// <summary>
		/// Number shown on the left of the position label, taken from the current row's SortOrder.
		/// </summary>
		private int currentCard = 1;
		/// <summary>
		/// Row count shown on the right of the label, never below 1. OnAddBtnClick also uses it as
		/// the card number to go to.
		/// </summary>
		private int totalCards = 1;
		/// <summary>
		/// True once the current card has been edited since it was loaded or saved. Navigation
		/// saves only when it is set, and the navigation, Add and Delete handlers clear it after
		/// they act.
		/// </summary>
		bool isDirtyCurrentSet;

		#endregion
		/// <summary>
		/// Opens the editor for a deck that does not exist yet.
		/// </summary>
		public FlashCardsEditor()
		{
			// DeckName is still empty here, so the title box starts blank and the caption ends
			// with the separator alone.
			InitializeComponent();
			// Without a deck, deckId stays -1 and the table is loaded for -1.
			PopulateData();
			// Shows whatever PopulateData returned for -1, and sets the navigation buttons and
			// label through cm_PositionChanged.
			BindingData();
			// A new deck starts with Add disabled until text is typed.
			addBtn.Enabled = false;
			
		}

		/// <summary>
		/// Opens an existing deck by its id. deckName seeds the title box and the caption.
		/// </summary>
		public FlashCardsEditor(int deckId,string deckName)
		{
			// DeckName is set before InitializeComponent, which copies it into the title box and
			// the caption.
			DeckName = deckName;
			// Must be set before PopulateData, which loads rows by this id.
			this.deckId = deckId;
			InitializeComponent();
			PopulateData();
			// Binding raises the first cm_PositionChanged, which shows the first card when the
			// deck has any.
			BindingData();
			
		}

		/// <summary>
		/// Loads the deck's rows into a new DataTable. Callers follow it with BindingData, because
		/// the form's BindingContext keys each CurrencyManager by table object, and the old manager
		/// keeps pointing at the old table.
		/// </summary>
		private void PopulateData()
		{
			 FlashCardFacts = DataAccess.GetFlashCardsTbl(deckId);
		}

		/// <summary>
		/// Fetches the CurrencyManager for the current FlashCardFacts, subscribes to its position
		/// changes and refreshes the display once. Errors are reported, not thrown, so callers go
		/// on to GoToCard either way.
		/// </summary>
		private void BindingData()
		{
			try
			{
				// Hookup the position changed event handler.
				CurrencyManager cm = (CurrencyManager)this.BindingContext[FlashCardFacts];

				// Called after every reload. A new CurrencyManager is bound to the new table, so
				// the old one's subscription does not fire again.
				cm.PositionChanged += new EventHandler(this.cm_PositionChanged);
  
				// Force the event to occur when the form opens.
				cm_PositionChanged(this, EventArgs.Empty);

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex); 
			}
		}

		/// <summary>
		/// To Add event of game completion and send message to the parent form.
		/// </summary>
		public event EventHandler FlashCardSessionComplete;

		/// <summary>
		/// Show the flash card at current row index.
		/// </summary>
		public void ShowFlashCard()
		{
			// A failed load is swallowed, and the editors keep whatever they showed before.
			try
			{
				// Column 1 is the front RTF and column 2 is the back RTF. Column 0 is the id used
				// by the delete and update calls.
				string frontCardNote = Convert.ToString(FlashCardFacts.Rows[rowNo][1]);
				// rowNo is -1 on an empty table, so the row lookup throws and the catch leaves
				// both editors as they were. Blank editors after a delete come from
				// OnDeleteBtnClick clearing them, not from here.
				string backCardNote = Convert.ToString(FlashCardFacts.Rows[rowNo][2]);
				
				this.frontCardTxtCtrl.Load(frontCardNote, StringStreamType.RichTextFormat);
				this.backCardTxtCtrl.Load(backCardNote, StringStreamType.RichTextFormat);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Move to next card.
		/// </summary>
		public void NextCard()
		{
			
			// btnNext_Click calls this when the card is unchanged and not blank.
			try
			{
				CurrencyManager cm = (CurrencyManager)this.BindingContext[FlashCardFacts];
				
				// After walking to the end of the list, start at the beginning.
				if(cm.Position == cm.Count - 1)
				{				
					// Example with 3 rows: Position 2 wraps to 0, and Position 1 moves to 2.
					cm.Position = 0;
				}
				else
				{
					cm.Position += 1;
				}

				// Setting Position raises PositionChanged only when the value actually changes.
				// This direct call is what refreshes a one-card deck, where 0 wraps to 0. On other
				// moves the handler runs both from the event and from this call.
				cm_PositionChanged(this, EventArgs.Empty);
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(string.Empty, e); 
			}
		}

		private void GoToCard(int cardNo)
		{
			try
			{
				// Card numbers here are list positions counted from 1, not SortOrder values.
				CurrencyManager cm = (CurrencyManager)this.BindingContext[FlashCardFacts];
				// cardNo counts from 1, while Position counts from 0.
				cm.Position = cardNo-1;
				// Example: GoToCard(3) asks for Position 2, the third row. The direct call
				// refreshes the label and editors even when the position was already there.
				cm_PositionChanged(this, EventArgs.Empty);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex); 
			}
		}

		/// <summary>
		/// Move to previous card.
		/// </summary>
		public void PreviousCard()
		{

			// Same wrap as NextCard in reverse: with 4 rows, Position 0 goes to 3 and Position 2
			// goes to 1. There is no try here, so errors reach the caller, and btnPrevious_Click
			// reports them.
			CurrencyManager cm = (CurrencyManager)this.BindingContext[FlashCardFacts];

			// Walk through the list backwards.
			if(cm.Position == 0)
			{				
				cm.Position = cm.Count - 1;
			}
			else
			{
				cm.Position -= 1;
			}

			// Direct refresh, for the same reason as in NextCard.
			cm_PositionChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Add is disabled when both editors hold just a single space, or when both are empty. Any
		/// other text enables it.
		/// </summary>
		private void AddButtonEnable()
		{
			// The single-space test comes first, because a lone space is not empty and would
			// otherwise fall into the enabling branch. Example: front " " with back "" fails the
			// first test but passes the second, so Add is enabled.
			if(frontCardTxtCtrl.Text == " " && 	backCardTxtCtrl.Text == " ")
			{
				addBtn.Enabled = false;
			}
			else if(frontCardTxtCtrl.Text != string.Empty || backCardTxtCtrl.Text != string.Empty)
			{
				addBtn.Enabled = true;
			}
			else
				addBtn.Enabled = false;

		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			// Detaches the handlers InitializeComponent attached, group by group, then disposes
			// the container and calls the base form.
			if(disposing)
			{
				if(vSplitter!=null)
					vSplitter.Dispose();
				// Releases the table from the latest PopulateData.
				if(FlashCardFacts!=null)
					FlashCardFacts.Dispose();

				if(frontButtonBar!=null)
					frontButtonBar.Click-=new System.EventHandler(this.OnButtonBar_Click);
				if(frontCardTxtCtrl!=null)
				{
					frontCardTxtCtrl.Click-=new EventHandler(frontCardTxtCtrl_Click);
					frontCardTxtCtrl.HypertextLinkClicked-=new HypertextLinkEventHandler(this.HypertextLinkClickedInFrontCard);
					frontCardTxtCtrl.KeyPress-=new System.Windows.Forms.KeyPressEventHandler(this.OnTxtCtrl_KeyPress);
					frontCardTxtCtrl.InputPositionChanged-=new System.EventHandler(this.OnTxtCtrl_LocationChanged);
				}
				if(frontTxtCutBarItm!=null)
					frontTxtCutBarItm.Click-=new System.EventHandler(this.CutClickInFrontCard);
				if(frontTxtCopyBarItm!=null)
					frontTxtCopyBarItm.Click-=new System.EventHandler(this.CopyClickInFrontCard);
				if(frontTxtPasteBarItm!=null)
					frontTxtPasteBarItm.Click-=new System.EventHandler(this.PasteClickInFrontCard);
				if(frontTxtSelectBarItm!=null)
					frontTxtSelectBarItm.Click-=new System.EventHandler(this.SelectAllClickInFrontCard);
				if(frontTxtFontBarItm!=null)
					frontTxtFontBarItm.Click-=new EventHandler(this.FontClickInFrontCard);
				if(frontTxtParaBarItm!=null)
					frontTxtParaBarItm.Click-=new EventHandler(this.ParaClickInFrontCard);
				if(frontTxtAttributeItm!=null)
					frontTxtAttributeItm.Click-=new EventHandler(this.AttributeClickInFrontCard);
				if(frontTxtIncLvlItm!=null)
					frontTxtIncLvlItm.Click-=new EventHandler(this.ItmFormatBultsNosIncLvl_Click);
				if(frontTxtDecLvlItm!=null)
					frontTxtDecLvlItm.Click-=new EventHandler(this.ItmFormatBultsNosDecLvl_Click);
				if(frontTxt123BarItm!=null)
					frontTxt123BarItm.Click-=new EventHandler(this.ItmFormatBultsNos123_Click);
				if(frontTxtABCBarItm!=null)
					frontTxtABCBarItm.Click-=new EventHandler(this.ItmFormatBultsNosABC_Click);
				if(frontTxtabcBarItm!=null)
					frontTxtabcBarItm.Click-=new EventHandler(this.ItmFormatBultsNos_abc_Click);
				if(frontTxtI_II_Itm!=null)
					frontTxtI_II_Itm.Click-=new EventHandler(this.ItmFormatBultsNosRomanNos_Click);
				if(frontTxti_ii_Itm!=null)
					frontTxti_ii_Itm.Click-=new EventHandler(this.ItmFormatBultsNosSmallRomanNos_Click);
				if(frontTxtBulletItm!=null)
					frontTxtBulletItm.Click-=new EventHandler(this.ItmFormatBultsNosBullets_Click);
				if(frontTxtLinkBarItm!=null)
					frontTxtLinkBarItm.Click-=new EventHandler(this.InsertHyperlinkClickInFrontCard);
				
				if(backCardTxtCtrl!=null)
				{
					backCardTxtCtrl.Click-=new EventHandler(backCardTxtCtrl_Click);
					backCardTxtCtrl.HypertextLinkClicked-=new HypertextLinkEventHandler(this.HypertextLinkClickedInBackCard);
					backCardTxtCtrl.KeyPress-=new System.Windows.Forms.KeyPressEventHandler(this.OnTxtCtrl_KeyPress);
					backCardTxtCtrl.InputPositionChanged-=new System.EventHandler(this.OnTxtCtrl_LocationChanged);
				}
				if(backTxtCutBarItm!=null)
					backTxtCutBarItm.Click-=new System.EventHandler(this.CutClickInBackCard);
				if(backTxtCopyBarItm!=null)
					backTxtCopyBarItm.Click-=new System.EventHandler(this.CopyClickInBackCard);
				if(backTxtPasteBarItm!=null)
					backTxtPasteBarItm.Click-=new System.EventHandler(this.PasteClickInBackCard);
				if(backTxtSelectBarItm!=null)
					backTxtSelectBarItm.Click-=new System.EventHandler(this.SelectAllClickInBackCard);
				if(backTxtFontBarItm!=null)
					backTxtFontBarItm.Click-=new EventHandler(this.FontClickInBackCard);
				if(backTxtParaBarItm!=null)
					backTxtParaBarItm.Click-=new EventHandler(this.ParaClickInBackCard);
				if(backTxtAttributeItm!=null)
					backTxtAttributeItm.Click-=new EventHandler(this.AttributeClickInBackCard);
				if(backTxtIncLvlItm!=null)
					backTxtIncLvlItm.Click-=new EventHandler(this.ItmFormatBultsNosIncLvl_ClickInBackCard);
				if(backTxtDecLvlItm!=null)
					backTxtDecLvlItm.Click-=new EventHandler(this.ItmFormatBultsNosDecLvl_ClickInBackCard);
				if(backTxt123BarItm!=null)
					backTxt123BarItm.Click-=new EventHandler(this.ItmFormatBultsNos123_ClickInBackCard);
				if(backTxtABCBarItm!=null)
					backTxtABCBarItm.Click-=new EventHandler(this.ItmFormatBultsNosABC_ClickInBackCard);
				if(backTxtabcBarItm!=null)
					backTxtabcBarItm.Click-=new EventHandler(this.ItmFormatBultsNos_abc_ClickInBackCard);
				if(backTxtI_II_Itm!=null)
					backTxtI_II_Itm.Click-=new EventHandler(this.ItmFormatBultsNosRomanNos_ClickInBackCard);
				if(backTxti_ii_Itm!=null)
					backTxti_ii_Itm.Click-=new EventHandler(this.ItmFormatBultsNosSmallRomanNos_ClickInBackCard);
				if(backTxtBulletItm!=null)
					backTxtBulletItm.Click-=new EventHandler(this.ItmFormatBultsNosBullets_ClickInBackCard);
				if(backTxtLinkBarItm!=null)
					backTxtLinkBarItm.Click-=new EventHandler(this.InsertHyperlinkClickInBackCard);

				if(btnNext!=null)
				{
					btnNext.Click-=new EventHandler(btnNext_Click);
				}
				if(btnPrevious!=null)
				{
					btnPrevious.Click-=new EventHandler(btnPrevious_Click);
				}
				if(addBtn!=null)
				{
					addBtn.Click-=new EventHandler(OnAddBtnClick);
				}
				if(deleteBtn!=null)
				{
					deleteBtn.Click-=new EventHandler(OnDeleteBtnClick);
				}
				if(btnDone!=null)
				{
					btnDone.Click-=new EventHandler(btnDone_Click);
				}
				if(this!=null)
				{
					this.Load-=new EventHandler(FlashCardsEditor_Load);
					this.Closing-=new CancelEventHandler(FlashCardsEditor_Closing);
				}
				// components holds both popup menu managers and both popup menus, which were
				// created with it.
				if( components != null )
					components.Dispose();
				

			}
			// The base form then disposes its child controls.
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FlashCardsEditor));

			this.namePnl = new System.Windows.Forms.Panel();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.nameLbl = new System.Windows.Forms.Label();
			this.lblFlashCardIndex = new Label();
			this.txtCtrlsPnl = new System.Windows.Forms.Panel();
			this.frontGrpBx = new System.Windows.Forms.GroupBox();
			this.backGrpBx = new System.Windows.Forms.GroupBox();
			this.frontCardTxtCtrl = new TXTextControl.TextControl();
			this.frontButtonBar = new TXTextControl.ButtonBar();
			this.backCardTxtCtrl = new TXTextControl.TextControl();
			this.buttonsMainPnl = new System.Windows.Forms.Panel();
			this.leftButtonsPnl = new System.Windows.Forms.Panel();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.addBtn= new System.Windows.Forms.Button();
			this.deleteBtn= new System.Windows.Forms.Button();
			this.rightButtonsPnl = new System.Windows.Forms.Panel();
			this.btnDone = new System.Windows.Forms.Button();
			
			// frontTxtPopupMenusManager
			this.frontTxtPopupMenusManager = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager(this.components);
			this.frontTxtPopupMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu(this.components);
			this.frontTxtParentBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.frontTxtCutBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtCopyBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtPasteBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtSelectBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtFontBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtParaBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtBulletParentItm = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.frontTxtAttributeItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtIncLvlItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtDecLvlItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxt123BarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtABCBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtabcBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtI_II_Itm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxti_ii_Itm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtBulletItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.frontTxtLinkBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();

			// backTxtPopupMenusManager
			this.backTxtPopupMenusManager = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager(this.components);
			this.backTxtPopupMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu(this.components);
			this.backTxtParentBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.backTxtCutBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtCopyBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtPasteBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtSelectBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtFontBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtParaBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtBulletParentItm = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.backTxtAttributeItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtIncLvlItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtDecLvlItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxt123BarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtABCBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtabcBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtI_II_Itm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxti_ii_Itm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtBulletItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.backTxtLinkBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.SuspendLayout();

			this.namePnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
			this.namePnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.namePnl.Controls.Add(this.frontButtonBar); 
			this.namePnl.Controls.Add(this.txtTitle); 
			this.namePnl.Controls.Add(this.nameLbl); 
			this.namePnl.Controls.Add(lblFlashCardIndex);
			this.namePnl.Name = "namePnl";
			this.namePnl.Size = new System.Drawing.Size(760, 75);
			this.namePnl.Dock=DockStyle.Top;
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(90, 20);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(312, 21);
			this.txtTitle.TabIndex = 1;
			this.txtTitle.Text = "";
			if(!DeckName.Equals(string.Empty))
			{
				txtTitle.Text=DeckName;
			}
			// 
			// frontButtonBar
			// 
			this.frontButtonBar.Anchor=((AnchorStyles)(AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right));
			this.frontButtonBar.BackColor=System.Drawing.SystemColors.Control;			
			this.frontButtonBar.BorderStyle=ButtonBarBorderStyle.Hairline3D;
			frontButtonBar.ButtonOffsets=new int[21];
			frontButtonBar.ButtonPositions=new TXTextControl.Button[]{
																	  	TXTextControl.Button.Cut,
																		TXTextControl.Button.Copy,
																		TXTextControl.Button.Find,
																		TXTextControl.Button.Bold,
																		TXTextControl.Button.Italic,
																		TXTextControl.Button.Left,
																		TXTextControl.Button.Center,
																		TXTextControl.Button.Underlined,
																		TXTextControl.Button.Right,
																		TXTextControl.Button.DecreaseIndent,
																		TXTextControl.Button.IncreaseIndent,
																		default(TXTextControl.Button),
																		default(TXTextControl.Button),
																		default(TXTextControl.Button),
																		default(TXTextControl.Button),
																		default(TXTextControl.Button),
																		default(TXTextControl.Button),
																		default(TXTextControl.Button),
																		default(TXTextControl.Button),
																		default(TXTextControl.Button)
																	  };
			frontButtonBar.ButtonSeparators=new bool[]{
														  false,
														  false,
														  true,
														  false,
														  false,
														  true,
														  false,
														  true,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false,
														  false
													  };
			this.frontButtonBar.Font=new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.frontButtonBar.Location=new System.Drawing.Point(10,4);
			this.frontButtonBar.Name="frontButtonBar";
			this.frontButtonBar.Size=new System.Drawing.Size(375,150);
			this.frontButtonBar.TabIndex=1;
			this.frontButtonBar.TabStop=false;
			this.frontButtonBar.Dock=DockStyle.Bottom;
			frontButtonBar.ButtonStyle=ButtonStyle.WhiteColors;			
			this.frontButtonBar.Click+=new EventHandler(OnButtonBar_Click);
			
			// nameLbl
			// 
			this.nameLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nameLbl.Location = new System.Drawing.Point(8, 22);
			this.nameLbl.Name = "label3";
			this.nameLbl.Size = new System.Drawing.Size(80, 16);
			this.nameLbl.TabIndex = 0;
			this.nameLbl.Text = "Deck Name :";
			// 
			// flashCardIndex
			// 
			this.lblFlashCardIndex.Anchor=((AnchorStyles)(AnchorStyles.Top|AnchorStyles.Right));
			this.lblFlashCardIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFlashCardIndex.Location = new System.Drawing.Point(560, 20);
			this.lblFlashCardIndex.Name = "lblFlashCardIndex";
			this.lblFlashCardIndex.Size = new System.Drawing.Size(144, 23);
			this.lblFlashCardIndex.TabIndex=2;
			lblFlashCardIndex.Text="0/0";
			lblFlashCardIndex.TextAlign=ContentAlignment.TopRight;
		
			
			this.txtCtrlsPnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
			this.txtCtrlsPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			
			// txtCtrlsPnl
			// 
			this.txtCtrlsPnl.Controls.Add(this.backGrpBx);
			this.txtCtrlsPnl.Name = "txtCtrlsPnl";
			this.txtCtrlsPnl.Dock=DockStyle.Fill;
			
			vSplitter = new VSplitter(frontGrpBx,50,txtCtrlsPnl);
			vSplitter.Size=new System.Drawing.Size(20,250);
			vSplitter.Dock=DockStyle.Fill;
			vSplitter.Visible=true;
			vSplitter.BackColor=System.Drawing.SystemColors.Control;
			
			// frontGrpBx
			// 
			this.frontGrpBx.Name = "Front";
			this.frontGrpBx.Text = "Front";
			this.frontGrpBx.Size =  new System.Drawing.Size(375, 150);
			this.frontGrpBx.Dock=DockStyle.Left;
			this.frontGrpBx.Controls.Add(frontCardTxtCtrl);
			// 
			// frontCardTxtCtrl
			// 
			this.frontCardTxtCtrl.BorderStyle = TXTextControl.BorderStyle.FixedSingle;
			this.frontCardTxtCtrl.Name = "frontCardTxtCtrl";
			this.frontCardTxtCtrl.TabIndex = 1;
			this.frontCardTxtCtrl.Text = string.Empty;
			this.frontCardTxtCtrl.Dock=DockStyle.Fill;
			this.frontCardTxtCtrl.ViewMode=ViewMode.Page;
			
			this.frontCardTxtCtrl.ScrollBars=System.Windows.Forms.ScrollBars.None;
			this.frontCardTxtCtrl.Click+=new EventHandler(frontCardTxtCtrl_Click);
			this.frontTxtPopupMenusManager.SetXPContextMenu(this.frontCardTxtCtrl,this.frontTxtPopupMenu);
			
			this.frontCardTxtCtrl.HypertextLinkClicked+=new HypertextLinkEventHandler(this.HypertextLinkClickedInFrontCard);
			this.frontCardTxtCtrl.KeyPress+=new KeyPressEventHandler(this.OnTxtCtrl_KeyPress);
			this.frontCardTxtCtrl.InputPositionChanged += new System.EventHandler(this.OnTxtCtrl_LocationChanged);

			//frontButtonBar-popup menu functions
			frontTxtPopupMenu.ParentBarItem = this.frontTxtParentBarItm;
			//frontTxtParentBarItm
			this.frontTxtParentBarItm.CategoryIndex = 0;
			this.frontTxtParentBarItm.ID = "frontTxtParentBarItm";
			this.frontTxtParentBarItm.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[]{
				this.frontTxtCutBarItm,
				this.frontTxtCopyBarItm,
				this.frontTxtPasteBarItm,
				this.frontTxtSelectBarItm,
				this.frontTxtFontBarItm,
				this.frontTxtParaBarItm,
				this.frontTxtBulletParentItm,
					this.frontTxtLinkBarItm});
			this.frontTxtParentBarItm.SeparatorIndices.AddRange(new int[] {4});
			
			this.frontTxtParentBarItm.Text = "frontTxtParentBarItm";
			//frontTxtCutBarItm
			this.frontTxtCutBarItm.CategoryIndex=2;
			this.frontTxtCutBarItm.ID = "Cu&t";
			this.frontTxtCutBarItm.Shortcut=Shortcut.CtrlX;
			this.frontTxtCutBarItm.Text = "Cu&t";
			this.frontTxtCutBarItm.Click+=new EventHandler(CutClickInFrontCard);
			
			//frontTxtCopyBarItm
			this.frontTxtCopyBarItm.ID="&Copy";
			this.frontTxtCopyBarItm.Shortcut=Shortcut.CtrlC;
			this.frontTxtCopyBarItm.Text="&Copy";
			this.frontTxtCopyBarItm.Click+=new EventHandler(CopyClickInFrontCard);
			
			//frontTxtPasteBarItm
			this.frontTxtPasteBarItm.CategoryIndex=2;
			frontTxtPasteBarItm.ID="&Paste";
			this.frontTxtPasteBarItm.Shortcut=Shortcut.CtrlV;
			this.frontTxtPasteBarItm.Text="&Paste";
			this.frontTxtPasteBarItm.Click+=new EventHandler(PasteClickInFrontCard);
			
			//frontTxtSelectBarItm
			this.frontTxtSelectBarItm.CategoryIndex=2;
			this.frontTxtSelectBarItm.ID="Select &All";
			this.frontTxtSelectBarItm.Shortcut=Shortcut.CtrlA;
			this.frontTxtSelectBarItm.Text="Select &All";
			this.frontTxtSelectBarItm.Click+=new EventHandler(SelectAllClickInFrontCard);
			
			//frontTxtFontBarItm
			this.frontTxtFontBarItm.CategoryIndex=2;
			this.frontTxtFontBarItm.ID="&Font";
			this.frontTxtFontBarItm.Shortcut=Shortcut.CtrlF;
			this.frontTxtFontBarItm.Text="&Font..";
			this.frontTxtFontBarItm.Click+=new EventHandler(this.FontClickInFrontCard);
			
			//frontTxtParaBarItm
			this.frontTxtParaBarItm.CategoryIndex=2;
			this.frontTxtParaBarItm.ID="Paragraph";
			this.frontTxtParaBarItm.Shortcut=Shortcut.CtrlP;
			this.frontTxtParaBarItm.Text="&Paragraph..";
			this.frontTxtParaBarItm.Click+=new EventHandler(this.ParaClickInFrontCard);

			//frontTxtBulletParentItm
			this.frontTxtBulletParentItm.CategoryIndex = 0;
			this.frontTxtBulletParentItm.ID = "backTxtBulletParentItm";
			this.frontTxtBulletParentItm.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[]{
																										this.frontTxtAttributeItm,
																										this.frontTxtIncLvlItm,
																										this.frontTxtDecLvlItm,
																										this.frontTxt123BarItm,
																										this.frontTxtABCBarItm,
																										this.frontTxtabcBarItm,
																										this.frontTxtI_II_Itm,
																										this.frontTxti_ii_Itm,
																										this.frontTxtBulletItm});
			this.frontTxtBulletParentItm.SeparatorIndices.AddRange(new int[] {3});
			this.frontTxtBulletParentItm.Text = "Bullets and Numbers";

			this.frontTxtAttributeItm.ID = "Attributes";
			this.frontTxtAttributeItm.Text = "Attributes";
			this.frontTxtAttributeItm.Click+=new EventHandler(AttributeClickInFrontCard);

			this.frontTxtIncLvlItm.ID = "Increase Level";
			this.frontTxtIncLvlItm.Text = "Increase Level";
			this.frontTxtIncLvlItm.Click+=new EventHandler(this.ItmFormatBultsNosIncLvl_Click);

			this.frontTxtDecLvlItm.ID = "Decrease Level";
			this.frontTxtDecLvlItm.Text = "Decrease Level";
			this.frontTxtDecLvlItm.Click+=new EventHandler(this.ItmFormatBultsNosDecLvl_Click);

			this.frontTxt123BarItm.ID = "frontTxt123BarItm";
			this.frontTxt123BarItm.Text = "1,2,3";
			this.frontTxt123BarItm.Click+=new EventHandler(this.ItmFormatBultsNos123_Click);

			this.frontTxtABCBarItm.ID = "frontTxtABCBarItm";
			this.frontTxtABCBarItm.Text = "A,B,C";
			this.frontTxtABCBarItm.Click+=new EventHandler(this.ItmFormatBultsNosABC_Click);

			this.frontTxtabcBarItm.ID = "frontTxtABCBarItm";
			this.frontTxtabcBarItm.Text = "a,b,c";
			this.frontTxtabcBarItm.Click+=new EventHandler(this.ItmFormatBultsNos_abc_Click);

			this.frontTxtI_II_Itm.ID = "frontTxtI_II_Itm";
			this.frontTxtI_II_Itm.Text = "I,II,III";
			this.frontTxtI_II_Itm.Click+=new EventHandler(this.ItmFormatBultsNosRomanNos_Click);

			this.frontTxti_ii_Itm.ID = "frontTxti_ii_Itm";
			this.frontTxti_ii_Itm.Text = "i,ii,iii";
			this.frontTxti_ii_Itm.Click+=new EventHandler(this.ItmFormatBultsNosSmallRomanNos_Click);

			this.frontTxtBulletItm.ID = "frontTxtBulletItm";
			this.frontTxtBulletItm.Text = "Bullets";
			this.frontTxtBulletItm.Click+=new EventHandler(this.ItmFormatBultsNosBullets_Click);

			//frontTxtLinkBarItm
			this.frontTxtLinkBarItm.CategoryIndex=2;
			this.frontTxtLinkBarItm.ID="&HyperLink";
			this.frontTxtLinkBarItm.Shortcut=Shortcut.CtrlH;
			this.frontTxtLinkBarItm.Text="&HyperLink";
			this.frontTxtLinkBarItm.Click+=new EventHandler(this.InsertHyperlinkClickInFrontCard);


			// backGrpBx
			// 
			this.backGrpBx.Name = "Back";
			this.backGrpBx.Text = "Back";
			this.backGrpBx.Dock=DockStyle.Fill;
			this.backGrpBx.Controls.Add(backCardTxtCtrl);
			// 
			// backCardTxtCtrl
			// 
			this.backCardTxtCtrl.BorderStyle = TXTextControl.BorderStyle.FixedSingle;
			this.backCardTxtCtrl.Name = "backCardTxtCtrl";
			this.backCardTxtCtrl.TabIndex = 2;
			this.backCardTxtCtrl.Text = string.Empty;
			this.backCardTxtCtrl.Dock=DockStyle.Fill;
			this.backCardTxtCtrl.ViewMode=ViewMode.Page;
			this.backCardTxtCtrl.ScrollBars=System.Windows.Forms.ScrollBars.None;
			this.backCardTxtCtrl.Click+=new EventHandler(backCardTxtCtrl_Click);
			this.backTxtPopupMenusManager.SetXPContextMenu(this.backCardTxtCtrl,this.backTxtPopupMenu);
			this.backCardTxtCtrl.HypertextLinkClicked+=new HypertextLinkEventHandler(this.HypertextLinkClickedInBackCard);
			this.backCardTxtCtrl.KeyPress+=new KeyPressEventHandler(this.OnTxtCtrl_KeyPress);
			this.backCardTxtCtrl.InputPositionChanged += new System.EventHandler(this.OnTxtCtrl_LocationChanged);

			//backButtonBar-popup menu functions
			backTxtPopupMenu.ParentBarItem = this.backTxtParentBarItm;
			//backTxtParentBarItm
			this.backTxtParentBarItm.CategoryIndex = 0;
			this.backTxtParentBarItm.ID="backTxtParentBarItm";
			this.backTxtParentBarItm.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[]{
																									this.backTxtCutBarItm,
																									this.backTxtCopyBarItm,
																									this.backTxtPasteBarItm,
																									this.backTxtSelectBarItm,
																									this.backTxtFontBarItm,
																									this.backTxtParaBarItm,
																								this.backTxtBulletParentItm,
																								this.backTxtLinkBarItm});
			this.backTxtParentBarItm.SeparatorIndices.AddRange(new int[] {4});

			this.backTxtParentBarItm.Text = "backTxtParentBarItm";
		
			//backTxtCutBarItm
			this.backTxtCutBarItm.CategoryIndex=2;
			this.backTxtCutBarItm.ID="Cut";
			this.backTxtCutBarItm.Shortcut=Shortcut.CtrlX;
			this.backTxtCutBarItm.Text="Cu&t";
			this.backTxtCutBarItm.Click+=new EventHandler(CutClickInBackCard);
			
			//backTxtCopyBarItm
			this.backTxtCopyBarItm.ID="&Copy";
			this.backTxtCopyBarItm.Shortcut=Shortcut.CtrlC;
			this.backTxtCopyBarItm.Text="&Copy";
			this.backTxtCopyBarItm.Click+=new EventHandler(CopyClickInBackCard);
			
			//backTxtPasteBarItm
			this.backTxtPasteBarItm.CategoryIndex=2;
			this.backTxtPasteBarItm.ID="&Paste";
			this.backTxtPasteBarItm.Shortcut=Shortcut.CtrlV;
			this.backTxtPasteBarItm.Text="&Paste";
			this.backTxtPasteBarItm.Click+=new EventHandler(PasteClickInBackCard);
			
			//backTxtSelectBarItm
			this.backTxtSelectBarItm.CategoryIndex=2;
			this.backTxtSelectBarItm.ID="Select All";
			this.backTxtSelectBarItm.Shortcut=Shortcut.CtrlA;
			this.backTxtSelectBarItm.Text="Select &All";
			this.backTxtSelectBarItm.Click+=new EventHandler(SelectAllClickInBackCard);
			
			//backTxtFontBarItm
			this.backTxtFontBarItm.CategoryIndex=2;
			this.backTxtFontBarItm.ID="Font";
			this.backTxtFontBarItm.Shortcut=Shortcut.CtrlF;
			this.backTxtFontBarItm.Text="&Font..";
			this.backTxtFontBarItm.Click+=new EventHandler(this.FontClickInBackCard);
			
			//backTxtParaBarItm
			this.backTxtParaBarItm.CategoryIndex=2;
			this.backTxtParaBarItm.ID="Paragraph";
			this.backTxtParaBarItm.Shortcut=Shortcut.CtrlP;
			this.backTxtParaBarItm.Text="&Paragraph..";
			this.backTxtParaBarItm.Click+=new EventHandler(this.ParaClickInBackCard);
		
			//backTxtBulletParentItm
			this.backTxtBulletParentItm.CategoryIndex = 0;
			this.backTxtBulletParentItm.ID = "backTxtBulletParentItm";
			this.backTxtBulletParentItm.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[]{
																										this.backTxtAttributeItm,
																										this.backTxtIncLvlItm,
																										this.backTxtDecLvlItm,
																										this.backTxt123BarItm,
																										this.backTxtABCBarItm,
																										this.backTxtabcBarItm,
																										this.backTxtI_II_Itm,
																										this.backTxti_ii_Itm,
																										this.backTxtBulletItm});
			this.backTxtBulletParentItm.SeparatorIndices.AddRange(new int[] {3});
			this.backTxtBulletParentItm.Text = "Bullets and Numbers";

			this.backTxtAttributeItm.ID = "Attributes";
			this.backTxtAttributeItm.Text = "Attributes";
			this.backTxtAttributeItm.Click+=new EventHandler(AttributeClickInBackCard);

			this.backTxtIncLvlItm.ID = "Increase Level";
			this.backTxtIncLvlItm.Text = "Increase Level";
			this.backTxtIncLvlItm.Click+=new EventHandler(this.ItmFormatBultsNosIncLvl_ClickInBackCard);

			this.backTxtDecLvlItm.ID = "Decrease Level";
			this.backTxtDecLvlItm.Text = "Decrease Level";
			this.backTxtDecLvlItm.Click+=new EventHandler(this.ItmFormatBultsNosDecLvl_ClickInBackCard);

			this.backTxt123BarItm.ID = "backTxt123BarItm";
			this.backTxt123BarItm.Text = "1,2,3";
			this.backTxt123BarItm.Click+=new EventHandler(this.ItmFormatBultsNos123_ClickInBackCard);

			this.backTxtABCBarItm.ID = "backTxtABCBarItm";
			this.backTxtABCBarItm.Text = "A,B,C";
			this.backTxtABCBarItm.Click+=new EventHandler(this.ItmFormatBultsNosABC_ClickInBackCard);

			this.backTxtabcBarItm.ID = "backTxtABCBarItm";
			this.backTxtabcBarItm.Text = "a,b,c";
			this.backTxtabcBarItm.Click+=new EventHandler(this.ItmFormatBultsNos_abc_ClickInBackCard);

			this.backTxtI_II_Itm.ID = "backTxtI_II_Itm";
			this.backTxtI_II_Itm.Text = "I,II,III";
			this.backTxtI_II_Itm.Click+=new EventHandler(this.ItmFormatBultsNosRomanNos_ClickInBackCard);

			this.backTxti_ii_Itm.ID = "backTxti_ii_Itm";
			this.backTxti_ii_Itm.Text = "i,ii,iii";
			this.backTxti_ii_Itm.Click+=new EventHandler(this.ItmFormatBultsNosSmallRomanNos_ClickInBackCard);

			this.backTxtBulletItm.ID = "backTxtBulletItm";
			this.backTxtBulletItm.Text = "Bullets";
			this.backTxtBulletItm.Click+=new EventHandler(this.ItmFormatBultsNosBullets_ClickInBackCard);
			
			//backTxtLinkBarItm
			this.backTxtLinkBarItm.CategoryIndex=2;
			this.backTxtLinkBarItm.ID="&HyperLink";
			this.backTxtLinkBarItm.Shortcut=Shortcut.CtrlH;
			this.backTxtLinkBarItm.Text="&HyperLink";
			this.backTxtLinkBarItm.Click+=new EventHandler(this.InsertHyperlinkClickInBackCard);


			// buttonsMainPnl
			// 
			this.buttonsMainPnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
			this.buttonsMainPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.buttonsMainPnl.Controls.Add(this.leftButtonsPnl);
			this.buttonsMainPnl.Controls.Add(this.rightButtonsPnl);

			this.buttonsMainPnl.Name = "buttonsMainPnl";
			this.buttonsMainPnl.Size = new System.Drawing.Size(760, 50);
			this.buttonsMainPnl.Dock=DockStyle.Bottom;
		
			// leftButtonsPnl
			this.leftButtonsPnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
			this.leftButtonsPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.leftButtonsPnl.Controls.AddRange(new System.Windows.Forms.Control[]{this.addBtn,this.deleteBtn,this.btnNext,this.btnPrevious});

			this.leftButtonsPnl.Name = "leftButtonsPnl";
			this.leftButtonsPnl.Size = new System.Drawing.Size(600, 50);
			this.leftButtonsPnl.Dock=DockStyle.Left;
			// 
			// btnNext
			//
			this.btnNext.Anchor=((AnchorStyles)(AnchorStyles.Bottom|AnchorStyles.Left));
			this.btnNext.Enabled = false;
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Location = new System.Drawing.Point(346, 10);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(72, 25);
			this.btnNext.TabIndex = 4;
			this.btnNext.Text = "&Next>>";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);

			// 
			// btnPrevious
			//
			this.btnPrevious.Anchor=((AnchorStyles)(AnchorStyles.Bottom|AnchorStyles.Left));
			this.btnPrevious.Enabled = false;
			this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrevious.Location = new System.Drawing.Point(254, 10);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(72, 25);
			this.btnPrevious.TabIndex = 3;
			this.btnPrevious.Text = "<<&Prev";
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);

			// 
			// AddButton
			//
			this.addBtn.Anchor=((AnchorStyles)(AnchorStyles.Bottom|AnchorStyles.Left));
			this.addBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.addBtn.Location = new System.Drawing.Point(12, 10);
			this.addBtn.Name = "addBtn";
			this.addBtn.Size = new System.Drawing.Size(130, 25);
			this.addBtn.Text = "&Add New Card";
			this.addBtn.Click += new System.EventHandler(this.OnAddBtnClick);

			// 
			// deleteBtn
			//
			this.deleteBtn.Anchor=((AnchorStyles)(AnchorStyles.Bottom|AnchorStyles.Left));
			this.deleteBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.deleteBtn.Location = new System.Drawing.Point(162, 10);
			this.deleteBtn.Name = "deleteBtn";
			this.deleteBtn.Size = new System.Drawing.Size(72, 25);
			this.deleteBtn.Text = "&Delete";
			this.deleteBtn.Click += new System.EventHandler(this.OnDeleteBtnClick);


			this.rightButtonsPnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
			this.rightButtonsPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			
			this.rightButtonsPnl.Controls.Add(this.btnDone);

			this.rightButtonsPnl.Name = "leftButtonsPnl";

			this.rightButtonsPnl.Size = new System.Drawing.Size(160, 50);
			this.rightButtonsPnl.Dock=DockStyle.Right;
			// 
			// btnDone
			//
			this.btnDone.Anchor=((AnchorStyles)(AnchorStyles.Bottom|AnchorStyles.Left));
			this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDone.Location = new System.Drawing.Point(25, 10);
			this.btnDone.Name = "btnDone";
			this.btnDone.Size = new System.Drawing.Size(130, 25);
			this.btnDone.TabIndex = 5;
			this.btnDone.Text = "Save Changes and E&xit";
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			
			
			// 
			// FlashCardsEditor
			this.Controls.Add(this.vSplitter);
			this.Controls.Add(this.namePnl);
			this.Controls.Add(this.buttonsMainPnl);
			this.Name = "FlashCardsEditor";
			this.Text = "Card Editor : " + DeckName;
			this.Size = new System.Drawing.Size(760, 374);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Icon= ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Load += new EventHandler(FlashCardsEditor_Load);
			this.Closing+=new CancelEventHandler(FlashCardsEditor_Closing);
			this.txtCtrlsPnl.ResumeLayout(false);
			this.ResumeLayout(false);

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex); 
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Central refresh. It runs from the CurrencyManager event and from direct calls after each
		/// move. It sets rowNo, which SaveCards, the delete paths and ShowFlashCard all index with,
		/// then redraws.
		/// </summary>
		private void cm_PositionChanged(object sender, EventArgs e)
		{
			try
			{
				// Update the form with the current row values.
				CurrencyManager cm = (CurrencyManager)this.BindingContext[FlashCardFacts];

				// Previous and Next are enabled only within the bounds of the list. The
				// wrap-around in NextCard and PreviousCard is reached only by calling them
				// directly.
				btnPrevious.Enabled = (cm.Position > 0);
				// Example with 3 rows: Position 0 turns Prev off and Next on, Position 2 turns
				// Prev on and Next off, and a single row turns both off.
				btnNext.Enabled = (cm.Position < cm.List.Count - 1);

				rowNo=cm.Position;
				// Position is -1 when the table is empty. currentCard then keeps its last value.
				if(rowNo!=-1)
				{
				// The label shows the stored SortOrder, not Position + 1, so gaps in SortOrder
				// appear in the label.
				currentCard=Convert.ToInt32(FlashCardFacts.Rows[rowNo]["SortOrder"]);
				}
				// An empty list still shows 1 as the total, so the label never reads "x / 0".
				totalCards =  cm.List.Count == 0 ? 1 : cm.List.Count;
				// Example: the second of three rows, with SortOrder 5, shows "5 / 3". An empty
				// table after a delete keeps the previous card's number over 1.
				lblFlashCardIndex.Text = currentCard + " / " + totalCards;
				// Runs last, so it reads the rowNo set above.
				ShowFlashCard();

				
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex); 
			}
		}


		/// <summary>
		/// Attaches the shared toolbar to the front editor once the form loads, before either
		/// editor has been clicked.
		/// </summary>
		private void FlashCardsEditor_Load(object sender, System.EventArgs e)
		{
			try
			{
				frontCardTxtCtrl.ButtonBar=this.frontButtonBar;
				this.frontButtonBar.Visible=true;
				
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);

			}
		}

		/// <summary>
		/// Both editors share this handler, so a key in either one changes the caret subscriptions
		/// of both.
		/// </summary>
		private void OnTxtCtrl_KeyPress(object sender, KeyPressEventArgs e)
		{
			// A tab detaches the caret-move handler, probably so that tabbing does not re-enable
			// Add. Every other key attaches it again.
			if(e.KeyChar=='\t')
			{
				frontCardTxtCtrl.InputPositionChanged -= new System.EventHandler(this.OnTxtCtrl_LocationChanged);
				backCardTxtCtrl.InputPositionChanged -= new System.EventHandler(this.OnTxtCtrl_LocationChanged);
			}
			else
			{
				// += runs on every keystroke, so the handler is subscribed repeatedly. A single
				// tab removes only one of those subscriptions.
				frontCardTxtCtrl.InputPositionChanged += new System.EventHandler(this.OnTxtCtrl_LocationChanged);
				backCardTxtCtrl.InputPositionChanged += new System.EventHandler(this.OnTxtCtrl_LocationChanged);
			}
			
			// Every key press counts as an edit, even one that does not change the text.
			isDirtyCurrentSet = true;
		}

		/// <summary>
		/// Any caret move in either editor decides again whether Add may be enabled.
		/// </summary>
		private void OnTxtCtrl_LocationChanged(object sender, EventArgs e)
		{
			AddButtonEnable();
		}

		/// <summary>
		/// Any click on the toolbar marks the card dirty, including buttons such as Copy or Find
		/// that leave the text as it is.
		/// </summary>
		private void OnButtonBar_Click(object sender, EventArgs e)
		{
			isDirtyCurrentSet = true;
		}

		/// <summary>
		/// The Closing event always saves the current card and never cancels the close.
		/// </summary>
		private void FlashCardsEditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This also runs when the window is closed by means other than Done. The current card
			// is written even when nothing was edited, because SaveCards does not look at
			// isDirtyCurrentSet.
			SaveCards();
		}


		/// <summary>
		/// Navigate to next card
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// Checks run in this order: a blank card is deleted, an edited card is saved, and an
			// unchanged card just advances. Example: on rowNo 1, an edit is saved and then
			// GoToCard(3) selects Position 2.
			try
			{
				// The card number to land on is taken from the list position (rowNo), counted from
				// 1 as GoToCard expects. After a deletion the same number now names the card that
				// followed.
				int cardNo = rowNo+2;
				string frontCardText;
				this.frontCardTxtCtrl.Save(out frontCardText,StringStreamType.RichTextFormat);
				string backCardText;
				this.backCardTxtCtrl.Save(out backCardText,StringStreamType.RichTextFormat);
			
				// A control whose text is a single space is treated as blank, the same as an empty
				// one, so either case deletes the current card instead of saving it.
				if( frontCardTxtCtrl.Text == " " && backCardTxtCtrl.Text == " ")
				{
					// Example: deleting rowNo 1 of 3 gives cardNo 3, so GoToCard(2) lands on
					// Position 1, which is now the old third card.
					DataAccess.DeleteCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]));
					isDirtyCurrentSet = false;
					// The data is reloaded from the database after the delete, because
					// FlashCardFacts still holds the removed row.
					PopulateData();
					// Each call to BindingData subscribes cm_PositionChanged again, so after
					// repeated reloads one position change can run the handler several times.
					BindingData();
					// After deleting, cardNo - 1 is the current card's number, which after the
					// reload is the card that moved into the deleted card's place.
					GoToCard(cardNo-1);
				}
				else if( frontCardTxtCtrl.Text == string.Empty && backCardTxtCtrl.Text == string.Empty)
				{
					// Same steps as the single-space branch, for two truly empty editors.
					DataAccess.DeleteCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]));
					isDirtyCurrentSet = false;
					PopulateData();
					BindingData();
					GoToCard(cardNo-1);
				}
				else if (isDirtyCurrentSet)
				{
					// SaveCards writes both sides under the id of row rowNo before the table is
					// replaced.
					SaveCards();
					PopulateData();
					BindingData();
					// The data is reloaded and rebound so the saved text shows up in
					// FlashCardFacts before moving on to the next card.
					GoToCard(cardNo);
					// Cleared after the move, so the card just shown starts clean.
					isDirtyCurrentSet = false;
				}
			
				else
				{
					// Nothing changed and neither side is blank, so the card only moves forward.
					// The move wraps from the last card back to the first.
					NextCard();
					// This branch is reached only when the flag is already false, so clearing it
					// changes nothing.
					isDirtyCurrentSet = false;
				}
				
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex); 
			}
		}

		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			// Mirrors btnNext_Click with cardNo equal to rowNo. Example: on rowNo 2, a save or a
			// delete goes to GoToCard(2), which is Position 1, the card before.
			try
			{
				// cardNo is the list number of the previous card, counted from 1. When it is 0 on
				// the first card, GoToCard sets Position to -1.
				int cardNo = rowNo;

				string frontCardText;
				this.frontCardTxtCtrl.Save(out frontCardText,StringStreamType.RichTextFormat);
				string backCardText;
				this.backCardTxtCtrl.Save(out backCardText,StringStreamType.RichTextFormat);
				if( frontCardTxtCtrl.Text == " " && backCardTxtCtrl.Text == " ")
				{
					DataAccess.DeleteCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]));
					isDirtyCurrentSet = false;
					PopulateData();
					BindingData();
					GoToCard(cardNo);
				}
				else if( frontCardTxtCtrl.Text == string.Empty && backCardTxtCtrl.Text == string.Empty)
				{
					DataAccess.DeleteCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]));
					isDirtyCurrentSet = false;
					PopulateData();
					BindingData();
					GoToCard(cardNo);
				}
				else if (isDirtyCurrentSet)
				{
					SaveCards();
					PopulateData();
					BindingData();
					// After a save, the reload and GoToCard(cardNo) land one row back from where
					// the user was.
					GoToCard(cardNo);
					isDirtyCurrentSet = false;
				}
				
				else
				{
					// Nothing changed, so the card only moves back. The move wraps from the first
					// card to the last.
					PreviousCard();
					// As in btnNext_Click, the flag is already false on this path.
					isDirtyCurrentSet = false;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex); 
			}
			
		}

		/// <summary>
		/// Saves, notifies listeners, offers to rename or create the deck, then closes unless an
		/// existing deck's title is blank.
		/// </summary>
		private void btnDone_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The cards are saved before the rename prompt, so card edits persist even if the
				// rename is declined or the close is blocked below.
				SaveCards();
				// Listeners are told the session is complete before the rename and before any
				// validation, so the event also fires when the close is then blocked.
				if(FlashCardSessionComplete!=null)
				{
					FlashCardSessionComplete(this,EventArgs.Empty);
				}
				// Example: DeckName "Verbs" and title " Verbs " trim to the same text, so no
				// prompt appears.
				if(DeckName!=txtTitle.Text.Trim() && txtTitle.Text.Trim()!=string.Empty)
				{
					// Yes writes the new name. No leaves the stored name alone, and the close
					// still goes ahead.
					DialogResult dResult = MessageBox.Show("Do you want to update deck name ?","Confirmation",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if (dResult==DialogResult.Yes)
					{
						// A new deck gets a row from the title only when the user answers Yes
						// here. Otherwise deckId stays -1, and the form still closes.
						if(deckId!=-1)
						{
							// Renames the deck row in place. DeckName itself is left unchanged.
							DataAccess.UpdateDeckName(deckId,txtTitle.Text.Trim());
						}
						else
						{
							// With no deck yet, the rename creates a new deck master and keeps the
							// id it returns.
							deckId = DataAccess.UpdateDeckMaster(txtTitle.Text.Trim());
						}
					}
					
				}

				// Closing is blocked only when the title is blank for a deck that already exists.
				// A new deck with a blank name is still allowed to close.
				if(txtTitle.Text.Trim()!=string.Empty || deckId==-1)
				{
					// Close raises Closing, which runs SaveCards a second time.
					this.Close();	
				}
				else
				{
					// The form stays open, and the cards were already saved above.
					MessageBox.Show("Please enter the deck name","Validation",MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtTitle.Focus();
				}
				
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex); 
			}
		}


		/// <summary>
		/// Deletes the shown card from the database and moves to the row before it. With no current
		/// row or no deck, only the editors are cleared.
		/// </summary>
		private void OnDeleteBtnClick(object sender,System.EventArgs e)
		{
			// Without a current row or a saved deck, Delete only clears the two editors and
			// touches no database rows.
			if(rowNo!=-1 && deckId!=-1)
			{
				// The card number is taken from the list position (rowNo), so gaps in SortOrder do
				// not move it.
				int cardNo = rowNo;
				DataAccess.DeleteCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]));
				// The editors are cleared before the reload. If the deck is now empty,
				// ShowFlashCard fails on row -1 and leaves whatever they hold, so they stay blank.
				this.frontCardTxtCtrl.Text = string.Empty;
				this.backCardTxtCtrl.Text = string.Empty;
				PopulateData();
				BindingData();
				// Example: deleting rowNo 2 calls GoToCard(2), which is Position 1, the card that
				// came before it.
				GoToCard(cardNo);
				isDirtyCurrentSet = false;
			}
			else
			{
				this.frontCardTxtCtrl.Text = string.Empty;
				this.backCardTxtCtrl.Text = string.Empty;
				isDirtyCurrentSet = false;
			}
			
			
		}

		/// <summary>
		/// Writes the current card by the row id in column 0, or deletes it when both editors are
		/// blank. Callers decide when to save. Errors are shown and swallowed, and callers carry on
		/// with their reload.
		/// </summary>
		private void SaveCards()
		{
			try
			{
				
				// rowNo is -1 when the list is empty, and then nothing is written.
				if(rowNo!=-1)
				{
					string frontCardText;
					// Save produces the RTF that UpdateCardSet stores. The blank checks below read
					// the plain Text, so formatting alone never makes a card count as non-blank.
					this.frontCardTxtCtrl.Save(out frontCardText,StringStreamType.RichTextFormat);
					string backCardText;
					this.backCardTxtCtrl.Save(out backCardText,StringStreamType.RichTextFormat);
					// This check and the next one are not exclusive. A card whose text is a single
					// space is deleted here, then reaches the else branch below and UpdateCardSet
					// runs on the same id.
					if( frontCardTxtCtrl.Text == " " && backCardTxtCtrl.Text == " ")
					{
						DataAccess.DeleteCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]));
					}
					if(this.frontCardTxtCtrl.Text == string.Empty && this.backCardTxtCtrl.Text == string.Empty)
					{
						DataAccess.DeleteCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]));
						
					}
					else
					{
					// Column 0 of the row is used as the card id. The RTF text saved above is what
					// gets stored.
					DataAccess.UpdateCardSet(Convert.ToInt32(FlashCardFacts.Rows[rowNo][0]),frontCardText,backCardText);
					}
					
				}
	
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message,e);

			}
		}

		/// <summary>
		/// Adds a card. For a new deck it first creates the deck from the title. For an existing
		/// deck it saves pending edits, then inserts one blank card. Both paths then reload and go
		/// to card number totalCards.
		/// </summary>
		private void OnAddBtnClick(object sender,System.EventArgs e)
		{
			string frontCardText=string.Empty;
			string backCardText=string.Empty;
			// The deck has not been saved yet. The deck master row is created here from the title
			// first, because cards need its id.
			if(deckId==-1)
			{
				if(txtTitle.Text.Trim()!=string.Empty)
				{
					DeckName = txtTitle.Text.Trim();
					// DeckName now equals the trimmed title, so btnDone_Click later offers no
					// rename for it.
					deckId = DataAccess.UpdateDeckMaster(DeckName);
					// When both editors are empty, only the deck is created and no card row is
					// inserted.
					if(!this.frontCardTxtCtrl.Text.Equals(string.Empty) || !this.backCardTxtCtrl.Text.Equals(string.Empty))
					{
						frontCardTxtCtrl.Save(out frontCardText,StringStreamType.RichTextFormat );
						backCardTxtCtrl.Save(out backCardText,StringStreamType.RichTextFormat );
				
						// Two rows are inserted here: the card being edited, then an empty card
						// that the user goes on to edit.
						DataAccess.InsertNewCardSet(deckId,frontCardText,backCardText);
						this.frontCardTxtCtrl.Text=string.Empty;
						this.backCardTxtCtrl.Text=string.Empty;
						// The empty editors are saved again so the blank card is stored as RTF,
						// not as an empty string.
						frontCardTxtCtrl.Save(out frontCardText,StringStreamType.RichTextFormat );
						backCardTxtCtrl.Save(out backCardText,StringStreamType.RichTextFormat );
						DataAccess.InsertNewCardSet(deckId,frontCardText,backCardText);
					}
					isDirtyCurrentSet = false;
					
				}
				else
				{
					MessageBox.Show("Please Enter Deck Name", "FlashCards",MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtTitle.Focus();
					// Returns before the reload, so the form keeps its state and deckId stays -1.
					return;
				}
			}
			else
			{
				if (isDirtyCurrentSet)
				{
					// Pending edits are saved before the editors are cleared, or they would be
					// lost.
					SaveCards();
					isDirtyCurrentSet = false;
				}
				// Clearing the editors and then saving them gives blank RTF for the new row, as in
				// the new-deck path.
				this.frontCardTxtCtrl.Text=string.Empty;
				this.backCardTxtCtrl.Text=string.Empty;
				frontCardTxtCtrl.Save(out frontCardText,StringStreamType.RichTextFormat);
				backCardTxtCtrl.Save(out backCardText,StringStreamType.RichTextFormat);
				// Inserted for deckId with the blank RTF from the two Save calls above.
				DataAccess.InsertNewCardSet(deckId,frontCardText,backCardText);
			}
			// Reloading picks up the inserted rows. Without it, FlashCardFacts and rowNo would
			// still describe the old list.
			PopulateData();
			BindingData();
			// totalCards still holds the count from before the reload, set by cm_PositionChanged,
			// so this may not land on the card just inserted.
			GoToCard(totalCards);
			// Add stays disabled until AddButtonEnable sees text in one of the editors.
			this.addBtn.Enabled=false;

		}

		#region popupmenu methods

		/******************** FRONT CARD ****************************/
		
		protected void CutClickInFrontCard(object sender, System.EventArgs args)
		{
			try
			{
				// Cut changes the text, so it marks the card dirty. Copy and Select All below
				// leave the flag alone.
				frontCardTxtCtrl.Cut();
				isDirtyCurrentSet = true;
			}
			catch (Exception e)
			{
				ErrorReportForm.ShowDialog("Error while cutting the text ", e);
			}
		}

		protected void CopyClickInFrontCard(object sender, System.EventArgs args)
		{
			try
			{
				frontCardTxtCtrl.Copy();
			}
			catch (Exception e)
			{
				ErrorReportForm.ShowDialog("Error while copying", e);
			}
		}
		protected void SelectAllClickInFrontCard(object sender, System.EventArgs args)
		{
			try
			{
				frontCardTxtCtrl.SelectAll();
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog("Error while adding new note", e);
			}
		}

		protected void PasteClickInFrontCard(object sender, System.EventArgs args)
		{
			try
			{
				// The flag is set before Paste, so it stays set even if the paste throws.
				isDirtyCurrentSet = true;
				frontCardTxtCtrl.Paste();
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog("Error while adding new note", e);
			}
		}
		
		private void FontClickInFrontCard(object sender, System.EventArgs e)
		{
			try
			{
				// Dirty only when the dialog closes with OK. A cancelled dialog leaves the flag as
				// it was.
				DialogResult result=this.frontCardTxtCtrl.FontDialog();
				if(result==DialogResult.OK)
					isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog("Error while giving new font to text",ex);

			}
		}

		private void ParaClickInFrontCard(object sender, System.EventArgs e)
		{
			try
			{
				// Same OK-only rule as the font dialog.
				DialogResult result=this.frontCardTxtCtrl.ParagraphFormatDialog();
				if(result==DialogResult.OK)
					isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog("Error while giving new para settings to text",ex);

			}
		}

		private void AttributeClickInFrontCard(object sender, System.EventArgs e)
		{
			try
			{
				// List format dialog, with the same OK-only rule.
				DialogResult result=this.frontCardTxtCtrl.ListFormatDialog();
				if(result==DialogResult.OK)
					isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNosIncLvl_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The left indent grows by one hanging indent per level so that nested items line
				// up.
				frontCardTxtCtrl.Selection.ListFormat.Level +=1;
				// Example: Level 1 with LeftIndent 360 and HangingIndent 360 becomes Level 2 with
				// LeftIndent 720.
				frontCardTxtCtrl.Selection.ListFormat.LeftIndent +=frontCardTxtCtrl.Selection.ListFormat.HangingIndent;
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNosDecLvl_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Level never goes below 1.
				if (frontCardTxtCtrl.Selection.ListFormat.Level>1)
				{
					// Reverses the increase: Level 2 with LeftIndent 720 and HangingIndent 360
					// returns to Level 1 and 360. At Level 1 nothing changes, and the card is not
					// marked dirty.
					frontCardTxtCtrl.Selection.ListFormat.Level -=1;
					frontCardTxtCtrl.Selection.ListFormat.LeftIndent -=frontCardTxtCtrl.Selection.ListFormat.HangingIndent;
					isDirtyCurrentSet = true;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNos123_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A second click on the same item turns the numbering off again.
				if(frontCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					// Arabic numbering is a Decimal list with the ArabicNumbers format. The other
					// numbering items differ only in this format.
					frontCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.ArabicNumbers;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNosABC_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Each numbering style clears the list when the selection is already Decimal,
				// whatever number format it uses. Otherwise the style is applied with its own
				// format.
				if(frontCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					frontCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.UpperAlpha;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNos_abc_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(frontCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					frontCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.LowerAlpha;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNosRomanNos_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(frontCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					frontCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.UpperRoman;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNosSmallRomanNos_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(frontCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					frontCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					frontCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.LowerRoman;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		
		private void ItmFormatBultsNosBullets_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Bullets toggle on their own type, so a numbered list becomes bulleted in one
				// click. A numbering item on a bulleted list switches it straight to numbers,
				// since its type is not Decimal.
				if (frontCardTxtCtrl.Selection.ListFormat.Type == ListType.Bullets)
				{
					frontCardTxtCtrl.Selection.ListFormat.Type = ListType.None;
				}
				else
				{
					frontCardTxtCtrl.Selection.ListFormat.Type = ListType.Bullets;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
				
			}
		}

		private void InsertHyperlinkClickInFrontCard(object sender, System.EventArgs e)
		{
			
			try
			{
				// The hyperlink dialog works on the editor handed to it through txMain.
				CalvaZo.frmHyperlink oLink = new CalvaZo.frmHyperlink();
				oLink.txMain = this.frontCardTxtCtrl;
				DialogResult res = oLink.ShowDialog();
				if(res == DialogResult.OK) 
				{
						// Dirty only when the dialog returns OK.
						isDirtyCurrentSet = true;					
				}

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);

			}
		}

		private void HypertextLinkClickedInFrontCard(object sender, HypertextLinkEventArgs e)
		{
			// Open the file located at the path of the hyperlink
			// if it exists, else show a dialog box.
			try
			{
				System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
				// The link target is used as a file path.
				myProcess.StartInfo.FileName = e.HypertextLink.Target;

				// Only targets that exist as local files are opened. Anything else, such as a web
				// address, gets the message box instead.
				if (System.IO.File.Exists(e.HypertextLink.Target))
				{
					myProcess.Start();
				}
				else
				{
					MessageBox.Show("Specified File Not Exits.It may be deleted / moved from its original location.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);

			}
		}

		
		private void frontCardTxtCtrl_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Clicking the front editor gives it the shared toolbar back after a click in the
				// back editor took it.
				frontCardTxtCtrl.ButtonBar=this.frontButtonBar;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);

			}
		}
		/******************** BACK CARD ****************************/

		protected void CutClickInBackCard(object sender, System.EventArgs args)
		{
			try
			{
				// The back editor's handlers mirror the front ones, with the same dirty rules
				// except for Paste.
				backCardTxtCtrl.Cut();
				isDirtyCurrentSet = true;
			}
			catch (Exception e)
			{
				ErrorReportForm.ShowDialog("Error while cutting the text ", e);
			}
		}
		
		protected void CopyClickInBackCard(object sender, System.EventArgs args)
		{
			try
			{
				backCardTxtCtrl.Copy();
			}
			catch (Exception e)
			{
				ErrorReportForm.ShowDialog("Error while copying", e);
			}
		}
		protected void SelectAllClickInBackCard(object sender, System.EventArgs args)
		{
			try
			{
				backCardTxtCtrl.SelectAll();
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog("Error while selecting all", e);
			}
		}
		protected void PasteClickInBackCard(object sender, System.EventArgs args)
		{
			try
			{
				// Unlike in the front editor, the flag is set only after Paste returns.
				backCardTxtCtrl.Paste();
				isDirtyCurrentSet = true;
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog("Error while pasting", e);
			}
		}

		private void FontClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				// OK-only, as for the front editor.
				DialogResult result = backCardTxtCtrl.FontDialog();
				if(result==DialogResult.OK)
					isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog("Error while giving new font to text",ex);

			}
		}

		private void ParaClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult result = backCardTxtCtrl.ParagraphFormatDialog();
				if(result==DialogResult.OK)
					isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog("Error while giving new para settings to text",ex);
				
			}
		}

		private void AttributeClickInBackCard(object sender, System.EventArgs e)
		{            
			try
			{
				DialogResult result = backCardTxtCtrl.ListFormatDialog();
				if(result==DialogResult.OK)
					isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		
		private void ItmFormatBultsNosIncLvl_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				// Same level step as ItmFormatBultsNosIncLvl_Click: one level deeper, with the
				// indent grown by one hanging indent.
				backCardTxtCtrl.Selection.ListFormat.Level +=1;
				backCardTxtCtrl.Selection.ListFormat.LeftIndent +=backCardTxtCtrl.Selection.ListFormat.HangingIndent;
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		private void ItmFormatBultsNosDecLvl_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				// Level 1 is the floor here too. At that level nothing changes and the flag is
				// left alone.
				if (backCardTxtCtrl.Selection.ListFormat.Level>1)
				{
					backCardTxtCtrl.Selection.ListFormat.Level -=1;
					backCardTxtCtrl.Selection.ListFormat.LeftIndent -=backCardTxtCtrl.Selection.ListFormat.HangingIndent;
					isDirtyCurrentSet = true;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNos123_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				// Same toggle as the front 1,2,3 item.
				if(backCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					backCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.ArabicNumbers;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNosABC_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				if(backCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					backCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.UpperAlpha;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNos_abc_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				if(backCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					backCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.LowerAlpha;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void ItmFormatBultsNosRomanNos_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				if(backCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					backCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.UpperRoman;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		private void ItmFormatBultsNosSmallRomanNos_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				if(backCardTxtCtrl.Selection.ListFormat.Type == ListType.Decimal)
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.None;
				}
				else
				{
					backCardTxtCtrl.Selection.ListFormat.Type =ListType.Decimal;
					backCardTxtCtrl.Selection.ListFormat.NumberFormat=NumberFormat.LowerRoman;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		private void ItmFormatBultsNosBullets_ClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				// Same bullet toggle as in the front editor.
				if (backCardTxtCtrl.Selection.ListFormat.Type == ListType.Bullets)
				{
					backCardTxtCtrl.Selection.ListFormat.Type = ListType.None;
				}
				else
				{
					backCardTxtCtrl.Selection.ListFormat.Type = ListType.Bullets;
				}
				isDirtyCurrentSet = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void InsertHyperlinkClickInBackCard(object sender, System.EventArgs e)
		{
			try
			{
				CalvaZo.frmHyperlink oLink = new CalvaZo.frmHyperlink();
				// The dialog edits the back editor.
				oLink.txMain = this.backCardTxtCtrl;
				DialogResult res = oLink.ShowDialog();
				if(res == DialogResult.OK) 
				{
					isDirtyCurrentSet = true;					
				}
			}

			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);

			}
		}
		
		private void HypertextLinkClickedInBackCard(object sender, HypertextLinkEventArgs e)
		{
			// Open the file located at the path of the hyperlink
			// if it exists, else show a dialog box.
			try
			{
				System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
				myProcess.StartInfo.FileName = e.HypertextLink.Target;

				// Only existing local files are opened. Any other target gets the message box.
				if (System.IO.File.Exists(e.HypertextLink.Target))
				{
					myProcess.Start();
				}
				else
				{
					MessageBox.Show("Specified File Not Exits.It may be deleted / moved from its original location.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		private void backCardTxtCtrl_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The back editor is bound to the same toolbar as the front, so one bar serves
				// whichever editor was clicked last.
				backCardTxtCtrl.ButtonBar=this.frontButtonBar;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);

			}
		}
		#endregion popupmenu methods

		#endregion 
	}
}
