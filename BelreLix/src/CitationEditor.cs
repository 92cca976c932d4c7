/*
 * Edits one bibliographic row in a Windows Forms user control, building one labelled input for
 * each field of the chosen publication type. The row is chosen through a DataView sorted by
 * Ref_key and the CurrencyManager that the control's BindingContext keeps for that view, and
 * CurrentCitationRow reads that manager's current item. The Citation setter or NewCitation(table,
 * key) must run first, since only they assign dataView_. NewCitation(int) applies a type and
 * rebuilds the inputs through CreateControls, which binds each input to the view or, when a LOC
 * results row is set, fills it from that row and writes edits back in Validating handlers. Save
 * copies LOC values into the row, clears columns the type doesn't show, stamps dates, stores
 * through BiblioDB and moves back to the saved row.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Collections;
using CalvaZo.LabelledControlManager;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using AlroNor;
using AlroNor.PublicationDefinitions;
using CalvaZo;

#endregion
namespace BelreLix 
{

	public class CitationEditor : System.Windows.Forms.UserControl
	{
		private LabelledControlPanel labelledControls;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Table being edited; Clear and Save loop over its columns, and the view is built over it.
		/// </summary>
		private AlroNorSetTM.biblioDataTable citationsTable_;
		private System.Data.DataRow locResultsRow;
		/// <summary>
		/// Lower-case column name to the dates row made for that Date field; NewCitation replaces
		/// it and Clear empties it.
		/// </summary>
		private Hashtable datesLookupTable_;
		/// <summary>
		/// Lower-case column name to the FuzzyDateParser shown for it; the Citation setter,
		/// LookupDateControl and Save read it.
		/// </summary>
		private Hashtable dateControlLookupTable_;
		/// <summary>
		/// Fields of the type in the drop-down, set by CreateControls; Save keeps only the columns
		/// they name.
		/// </summary>
		private PubTypeFieldCollection currentlyDisplayedFields_;
		private EventHandler preferredHeightChanged_;
		/// <summary>
		/// Last type applied by NewCitation; the drop-down handler skips a rebuild when the choice
		/// equals it, and Clear restores it.
		/// </summary>
		private int citationTypeKey_;
		private System.Windows.Forms.ComboBox cbBibTypes;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Panel pnlHeader;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// False while the constructor runs, so SelectedIndexChanged raised by filling the
		/// drop-down is ignored.
		/// </summary>
		private bool initialized_= false;
		private System.Windows.Forms.Panel labelledControlsPlaceholder;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox focusTrap;
		private bool readOnly_ = false;
		/// <summary>
		/// Sorting by Ref_key lets Find locate a row by its key.
		/// </summary>
		private DataView dataView_;
		private bool initialPaint_ = true;
		public delegate void ReferenceTypeChangedHandler(object sender, System.EventArgs e);
		public event CalvaZo.NewControlAddedHandler CtrlAdded;
		public event ReferenceTypeChangedHandler ReferenceTypeChanged;

		public CitationEditor()
		{
			InitializeComponent();

			// The drop-down is bound to the publication definitions only outside the designer.
			if(!DesignModeHelper.DesignMode)
			{
				InitializeDropDowns();
			}
			initialized_ = true;
		}

		
		public AlroNorSetTM.biblioRow Citation 
		{
			get
			{ 
				return CurrentCitationRow; 
			}
			set
			{
				// The view is rebuilt over the table of the given row and the position moves to
				// the row whose Ref_key matches.
				citationsTable_ = (AlroNorSetTM.biblioDataTable)value.Table;
				dataView_ = new DataView(citationsTable_);
				dataView_.Sort = "Ref_key";
				CurrencyManager cm = (CurrencyManager)BindingContext[dataView_];

				cm.Position = dataView_.Find(value.Ref_key);
				
				// BeginEdit opens the edit that Save ends and CancelEdit reverts; NewCitation then
				// rebuilds the inputs for the row's own type. Date inputs start empty, so the loop
				// below copies each stored date string into its control.
				CurrentCitationRow.BeginEdit();
				NewCitation(CurrentCitationRow.Ref_type_ID);

				foreach (PubTypeField field in currentlyDisplayedFields_)
				{
					CitationFieldDataType ct = field.CitationFieldDataType;
					if(ct == CitationFieldDataType.Date && !CurrentCitationRow.IsNull(field.ColumnName))
					{
						((FuzzyDateParser)dateControlLookupTable_[field.ColumnName.ToLower()]).Date = (string)CurrentCitationRow[field.ColumnName];
					}
				}
				
			}
		}
	public DataRow CitationFromLOC
		{
			get { return locResultsRow;}
			set { locResultsRow = value;}
		}

		/// <summary>
		/// Read from the currency manager on every call, so it follows the moves made by the
		/// Citation setter, CreateNewRow and Save.
		/// </summary>
		public AlroNorSetTM.biblioRow CurrentCitationRow 
		{
			get { 
			CurrencyManager cm = (CurrencyManager)BindingContext[dataView_];
			DataRowView drv = (DataRowView)cm.Current;
			return (AlroNorSetTM.biblioRow)drv.Row;}
		}


		public bool ReadOnly
		{
			get {return readOnly_;}
			set {readOnly_ = value;}
		}

		#region "formatting interface"

		public override Color BackColor
		{ 
			get { return base.BackColor; }
			set
			{
				// The field panel sits inside its own placeholder, so the colour is also set on it
				// directly.
				labelledControls.BackColor = value;
				base.BackColor = value; 
			}
		}



		public bool EnableCitationTypeDropdown 
		{
			// The header panel holds the reference type drop-down and its label.
			get { return pnlHeader.Visible; }
			set	{ pnlHeader.Visible = value;}
		}

		#endregion

		public FuzzyDateParser LookupDateControl(string colName)
		{
			// Keys are stored lower-case, so the name is lower-cased before lookup.
			return (FuzzyDateParser) dateControlLookupTable_[colName.ToLower()];
		}

		/// <summary>
		/// Starts a blank citation: builds the view, appends a row through the currency manager,
		/// then applies the type. Errors are shown in a dialog, not thrown.
		/// </summary>
		public void NewCitation(AlroNorSetTM.biblioDataTable parentTable, int citationTypeKey)
		{
			try
			{
				citationsTable_ = parentTable;
				dataView_ = new DataView(citationsTable_);
				dataView_.Sort = "Ref_key";
				
				CreateNewRow();
				
				NewCitation(citationTypeKey);
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}
		public void NewCitation(int citationTypeKey)
		{

			try
			{
				if(CurrentCitationRow == null)
				{
					throw new Exception("No row set");	
				}

				// Stored before the drop-down is set: setting SelectedValue raises
				// SelectedIndexChanged, which then sees the same key and does not call NewCitation
				// again.
				citationTypeKey_ = citationTypeKey;
				this.CurrentCitationRow.Ref_type_ID= citationTypeKey;
				
				cbBibTypes.SelectedValue = citationTypeKey;

				// Fresh tables drop the date rows and controls of the previous type.
				datesLookupTable_ = new Hashtable();
				dateControlLookupTable_ = new Hashtable();

				// CreateControls picks the fields by the drop-down's text, so the drop-down has to
				// be set first.
				CreateControls();
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}

		protected AlroNorSetTM.datesRow CreateNewDateRow()
		{
			if(CurrentCitationRow == null)
			{
				throw new Exception("Must have a reference row to get the dates table from its parent dataset");
			}
			// The dates row comes from the dates table of the row's DataSet and is not added to it
			// here.
			return DatesTable.NewdatesRow();
		}
		
		protected AlroNorSetTM.datesDataTable DatesTable
		{
			get
			{
				return ((AlroNorSetTM)CurrentCitationRow.Table.DataSet).dates;
			}
		}

		protected void CreateNewRow() 
		{
			if(citationsTable_ == null)
			{
				throw new Exception("Must set parent dataset");
			} 
			
			CurrencyManager cm = (CurrencyManager)BindingContext[dataView_];
			// AddNew appends a row and makes it the current item.
			cm.AddNew();
		}

		public bool HasCurrentRowBeenSaved
		{
			// A Ref_key of zero or less counts as not yet saved.
			get {return CurrentCitationRow != null && CurrentCitationRow.Ref_key > 0;}
		}

		//*********** CONTROL FUNCTIONS ***********//
        protected void InitializeDropDowns()
		{
			try
			{
				// With these members the drop-down shows PublicationType and SelectedValue returns
				// UID, which the change handler casts to int.
				cbBibTypes.DisplayMember = "PublicationType";
				cbBibTypes.ValueMember = "UID";
				cbBibTypes.DataSource = PublicationDefinitions.Definitions;
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		protected void CreateControls() 
		{
			dateControlLookupTable_.Clear();

			// Definitions are looked up by the shown type name, not by its key.
			currentlyDisplayedFields_ = PublicationDefinitions.Definitions[cbBibTypes.Text].Fields;

			// When LOC results are loaded, the type can no longer be changed.
			if(this.CitationFromLOC != null)
			{
				this.cbBibTypes.Enabled = false;
			}
			LabelledControl secondaryCtrl = null;
			try
			{
				// The panel is taken out while it is rebuilt and added back in the finally block;
				// ReferenceTypeChanged fires before the old inputs are cleared.
				labelledControlsPlaceholder.Controls.Remove(labelledControls);
				if(ReferenceTypeChanged!=null) { ReferenceTypeChanged(this, EventArgs.Empty);}
			
				labelledControls.AutoScrollMinSize = new Size(0,0);
				labelledControls.SuspendLayout();

				labelledControls.Clear();
				foreach(PubTypeField field in currentlyDisplayedFields_)
				{
					CitationFieldDataType ct = field.CitationFieldDataType;
					if(ct != CitationFieldDataType.None) 
					{	
						Control newControl = CreateControl(ct, this.dataView_, field.ColumnName);
						// Prefills from the LOC row; its column names differ in case from the
						// table's (publisher, Isbn, Notes), and Authors gets a trailing semicolon.
						if(this.locResultsRow!=null)
						{
							switch(field.ColumnName) 
							{
								case "Title"  : 
									newControl.Text = this.locResultsRow["Title"].ToString();
									break;
								case "Authors":
									newControl.Text = this.locResultsRow["Authors"].ToString() + ";";
									break;
								case "Publisher"  : 
									newControl.Text = this.locResultsRow["publisher"].ToString();
									break;
								case "Place_pub"  : 
									newControl.Text = this.locResultsRow["Place_pub"].ToString();
									break;
								case "Date_pub"  : 
									newControl.Text = this.locResultsRow["Date_pub"].ToString();
									break;
								case "ISBN"  : 
									newControl.Text = this.locResultsRow["Isbn"].ToString();
									break;
								case "notes"  : 
									newControl.Text = this.locResultsRow["Notes"].ToString();
									break;


								default : break;
							}
							}
						LabelledControl newCntl;
						// An input anchored to the bottom (the notes box) becomes the panel's
						// resizable control; if several are, the last one wins.
						if( (newControl.Anchor  & AnchorStyles.Bottom)==AnchorStyles.Bottom)
						{
							newCntl = new LabelledControl(field.FieldHeading, newControl);
							secondaryCtrl = newCntl;
						}
						else
						{
							newCntl = new LabelledControl(field.FieldHeading, newControl);
						}
						// Lets the host see each new input and its heading before it is added.
						if(CtrlAdded!=null)
						{
							CtrlAdded(this, new NewControlEventArgs(newControl, field.FieldHeading));
						}
						labelledControls.Add(newCntl);
					}
				}
				labelledControls.AlignControlLeftSides();
			}
			finally
			{
				// Runs even if building fails, so the panel is always sized to its content,
				// re-added and reported through PreferredHeightChanged.
				labelledControls.Height = labelledControls.TotalHeightOfComponents;
				labelledControls.AutoScrollMinSize = new Size(200, labelledControls.TotalHeightOfComponents);
				labelledControls.ResumeLayout();
				if(preferredHeightChanged_!=null) 
				{
					preferredHeightChanged_(this, EventArgs.Empty);
				}
				labelledControls.Dock = DockStyle.Fill;
				labelledControlsPlaceholder.Controls.Add(labelledControls);
				// secondaryCtrl stays null when no field is anchored to the bottom.
				labelledControls.SetResizableControl(secondaryCtrl);
			}
		}
		public int PreferredHeight
		{
			get
			{
				// With the designer's 29-pixel header and 300 pixels of fields this gives 329.
				return this.labelledControls.TotalHeightOfComponents + pnlHeader.Height;
			}
		}		

		public event EventHandler PreferredHeightChanged
		{
			add{preferredHeightChanged_+=value;}
			remove{preferredHeightChanged_-=value;}
		}

		/// <summary>
		/// Maps a field type to its input; CreateControls skips None, so that case throws.
		/// </summary>
		protected Control CreateControl(CitationFieldDataType fieldType, object bindingObject, string bindingColName)
		{

			switch (fieldType) 
			{
				case CitationFieldDataType.None:
					throw new Exception("Somebody broke something if you ever get here!");
				case CitationFieldDataType.String:
					return CreateBoundTextBox(bindingObject, bindingColName);
				case CitationFieldDataType.Author:
					AuthorsEditor ctrl = new AuthorsEditor();
					// Bound to the column only without a LOC row; with one, the value comes from
					// the LOC row and Onae_Validating writes edits back, keyed by the control's
					// Name.
					if (this.locResultsRow == null)
					{
						ctrl.DataBindings.Add("AuthorList", bindingObject, bindingColName);
					}				
					if (this.locResultsRow != null)
					{
						ctrl.Validating += new System.ComponentModel.CancelEventHandler(this.Onae_Validating);
						if (bindingColName.Equals("Authors"))
						{
							ctrl.AuthorList = this.locResultsRow["Authors"].ToString();
						}
						ctrl.Name = bindingColName;
					}
					return ctrl;
				case CitationFieldDataType.ISBN:
					TextBox isbn = CreateBoundTextBox(bindingObject, bindingColName);
					// The Validating handler checks and reformats the ISBN.
					isbn.Validating += new System.ComponentModel.CancelEventHandler(this.isbn_validate);
					return isbn;
				case CitationFieldDataType.PageRange:
					PageRangeEditor pre = CreatePageRangeEditor(bindingObject, bindingColName);
					return pre;
				case CitationFieldDataType.Date:
					
					// Date inputs are not data-bound: one dates row per column per NewCitation,
					// and any earlier control for the column is disposed before it is replaced.
					if(datesLookupTable_[bindingColName.ToLower()] == null)
					{
						datesLookupTable_[bindingColName.ToLower()] = this.CreateNewDateRow();
					}
					
					if(dateControlLookupTable_[bindingColName.ToLower()] != null)
					{
						((FuzzyDateParser)dateControlLookupTable_[bindingColName.ToLower()]).Dispose();
					}

					FuzzyDateParser date = new FuzzyDateParser();
					date.AutomaticallyConvertTwoToFourDigitYears = true;

					dateControlLookupTable_[bindingColName.ToLower()] = date;

					date.DateRow = (AlroNorSetTM.datesRow) datesLookupTable_[bindingColName.ToLower()];
					date.EnableApproximateFlag = false;
					if(this.locResultsRow != null)
					{
						if(bindingColName.ToLower() == "date_pub")
						{
							date.TrySetDate(this.locResultsRow["Date_pub"].ToString());
						}
						}


					return date;

				default:
					// Other field types bind to the lower-cased column name.
					TextBox retVal = CreateBoundTextBox(bindingObject, bindingColName.ToLower());
					return retVal;
			}
		}

		/// <summary>
		/// Only page_start is supported: StartPage binds to the given column and EndPage to
		/// Page_end. For other names StartPage is already bound when the error is shown, and the
		/// editor is still returned.
		/// </summary>
		protected PageRangeEditor CreatePageRangeEditor(object bindingObject, string bindingColName)
		{
			PageRangeEditor pre = new PageRangeEditor();
			try
			{

				pre.DataBindings.Add("StartPage", bindingObject, bindingColName);
				
				if(bindingColName.ToLower()== "page_start")
				{
					pre.DataBindings.Add("EndPage", bindingObject, "Page_end");

				}
				else
				{
					throw new Exception("Don't know how to make a page range component with a column name of " + bindingColName);
				}
				
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);
			}
			return pre;
		}

		protected TextBox CreateBoundTextBox(object bindingObject, string bindingColName) 
		{
			TextBox result = new TextBox();
			try 
			{
				// Title gets twice the height; notes gets three times and a top-and-bottom anchor,
				// which makes CreateControls treat it as the resizable control.
				if(bindingColName.ToLower()== "title")
				{
					result.Multiline= true;
					result.Height = result.Height*2;
				}
				if(bindingColName.ToLower() == "notes")
				{
					result.Multiline= true;
					result.Anchor = AnchorStyles.Top|AnchorStyles.Bottom;
					result.Height = result.Height*3;
				}
				// Without a LOC row Text binds to the column; with one the box stays unbound and
				// Ontb_Validating uses its Name to pick the LOC column.
				if (this.locResultsRow == null)
				{
					result.DataBindings.Add("Text", bindingObject, bindingColName);

				}
				if (this.locResultsRow != null)
				{
					result.Validating += new System.ComponentModel.CancelEventHandler(this.Ontb_Validating);
					result.Name = bindingColName;
				}
				
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(e.Message, e);

			}
			return result;
		}

		/// <summary>
		/// Besides the designer parts, disposes the citations table it was given and the view, and
		/// detaches the handlers wired in InitializeComponent.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(citationsTable_ != null) 
				{
					citationsTable_.Dispose();
				}
				if(locResultsRow!=null)
				{
					locResultsRow = null;
				}
				if(datesLookupTable_!=null)
				{
					datesLookupTable_ = null;
				}
				if(dateControlLookupTable_!=null)
				{
					dateControlLookupTable_ = null;
				}
				if(currentlyDisplayedFields_!=null)
				{
					currentlyDisplayedFields_ = null;
				}
				if(dataView_!=null)
				{
					dataView_.Dispose();
				}
				if(cbBibTypes!=null)
				{
					cbBibTypes.SelectedIndexChanged-=new System.EventHandler(this.cbBibTypes_SelectedIndexChanged);
				}
				if(labelledControls!=null)
				{
					labelledControls.Enter -= new System.EventHandler(this.labelledControls_Enter);
					labelledControls.Paint-=new System.Windows.Forms.PaintEventHandler(this.labelledControls_Paint);
					labelledControls.Dispose();
				}
				
				if(focusTrap!=null)
				{
					focusTrap.Leave-= new System.EventHandler(this.focusTrap_Leave);
				}
				if(this!=null)
				{
					this.Load -= new System.EventHandler (this.CitationEditor_Load);
				}	
				if(components!=null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.cbBibTypes = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.labelledControls = new CalvaZo.LabelledControlManager.LabelledControlPanel();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.labelledControlsPlaceholder = new System.Windows.Forms.Panel();
			this.focusTrap = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.pnlHeader.SuspendLayout();
			this.labelledControlsPlaceholder.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "This control is dynamically created";
			this.label1.Visible = false;
			// 
			// cbBibTypes
			// 
			this.cbBibTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBibTypes.Location = new System.Drawing.Point(110, 2);
			this.cbBibTypes.Name = "cbBibTypes";
			this.cbBibTypes.Size = new System.Drawing.Size(200, 21);
			this.cbBibTypes.TabIndex = 1;
			this.cbBibTypes.SelectedIndexChanged += new System.EventHandler(this.cbBibTypes_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(10, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Reference Type:";
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 5000;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 100;
			// 
			// labelledControls
			// 
			this.labelledControls.AutoScroll = true;
			this.labelledControls.AutoScrollMargin = new System.Drawing.Size(5, 0);
			this.labelledControls.BackColor = System.Drawing.SystemColors.Control;
			this.labelledControls.DockPadding.All = 3;
			this.labelledControls.Location = new System.Drawing.Point(43, 16);
			this.labelledControls.Name = "labelledControls";
			this.labelledControls.Size = new System.Drawing.Size(582, 306);
			this.labelledControls.TabIndex = 2;
			this.labelledControls.TabStop = true;
			this.labelledControls.Enter += new System.EventHandler(this.labelledControls_Enter);
			this.labelledControls.Paint += new System.Windows.Forms.PaintEventHandler(this.labelledControls_Paint);
			// 
			// pnlHeader
			// 
			this.pnlHeader.BackColor = System.Drawing.SystemColors.Control;
			this.pnlHeader.Controls.Add(this.label2);
			this.pnlHeader.Controls.Add(this.cbBibTypes);
			this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlHeader.Location = new System.Drawing.Point(0, 0);
			this.pnlHeader.Name = "pnlHeader";
			this.pnlHeader.Size = new System.Drawing.Size(720, 29);
			this.pnlHeader.TabIndex = 1;
			this.pnlHeader.TabStop = true;
			// 
			// labelledControlsPlaceholder
			// 
			this.labelledControlsPlaceholder.Controls.Add(this.labelledControls);
			this.labelledControlsPlaceholder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelledControlsPlaceholder.Location = new System.Drawing.Point(0, 29);
			this.labelledControlsPlaceholder.Name = "labelledControlsPlaceholder";
			this.labelledControlsPlaceholder.Size = new System.Drawing.Size(720, 355);
			this.labelledControlsPlaceholder.TabIndex = 3;
			// 
			// focusTrap
			// 
			this.focusTrap.Location = new System.Drawing.Point(0, 0);
			this.focusTrap.Name = "focusTrap";
			this.focusTrap.Size = new System.Drawing.Size(75, 20);
			this.focusTrap.TabIndex = 3;
			this.focusTrap.Text = "REFERENCE EDITOR : This textbox control grabs focus";
			this.focusTrap.Leave += new System.EventHandler(this.focusTrap_Leave);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(27, 21);
			this.button1.Name = "button1";
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(144, 64);
			this.button2.Name = "button2";
			this.button2.TabIndex = 0;
			this.button2.Text = "button1";
			// 
			// CitationEditor
			// 
			this.Controls.Add(this.labelledControlsPlaceholder);
			this.Controls.Add(this.pnlHeader);
			this.Controls.Add(this.focusTrap);
			this.Name = "CitationEditor";
			this.Size = new System.Drawing.Size(720, 384);
			this.Load += new System.EventHandler(this.CitationEditor_Load);
			this.pnlHeader.ResumeLayout(false);
			this.labelledControlsPlaceholder.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// For a saved row, a type change needs confirmation; any answer but Yes puts the row's
		/// type back. Example: saved type 3, pick 5, answer No: the drop-down returns to 3, the
		/// nested call sees 3 equal to both the row's type and citationTypeKey_, and nothing is
		/// rebuilt.
		/// </summary>
		private void cbBibTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!initialized_) {return;}
				int selectedBibType = (int)cbBibTypes.SelectedValue;
				if(HasCurrentRowBeenSaved && selectedBibType !=CurrentCitationRow.Ref_type_ID)
				{
					if(MessageBox.Show(FindForm(), "Are you sure you want to change the type of this reference?\nIt has already been saved.", "Change Referencre Type?", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
					{
						cbBibTypes.SelectedValue = CurrentCitationRow.Ref_type_ID;
						return;
					}
				}
				if(selectedBibType != citationTypeKey_)
				{
					this.NewCitation(selectedBibType);
				}
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}		
		}

		/// <summary>
		/// Writes the edited author list back into the LOC row; only a control named Authors is
		/// handled.
		/// </summary>
		private void Onae_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				AuthorsEditor authorsEdit = (AuthorsEditor)sender;
				string auth = authorsEdit.AuthorList;
				switch (authorsEdit.Name)
				{
					case "Authors"  : 
						this.locResultsRow["Authors"] = auth;
						break;
				}
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}
		#region"dissect results from extractor"
		/// <summary>
		/// Maps the box's Name to the LOC column with that row's own spelling; other names are
		/// ignored.
		/// </summary>
		private void Ontb_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				TextBox sb = (TextBox)sender;
				string nt = sb.Text;
				switch (sb.Name)
				{
					case "Title"  : 
						this.locResultsRow["Title"] = nt;
						break;
					case "Authors"  : 
						this.locResultsRow["Authors"] = nt;
						break;
					case "Publisher"  : 
						this.locResultsRow["publisher"] = nt;
						break;
					case "Place_pub"  : 
						this.locResultsRow["Place_pub"] = nt;
						break;
					case "Date_pub"  : 
						this.locResultsRow["Date_pub"] = nt;
						break;
					case "ISBN"  : 
						this.locResultsRow["Isbn"] = nt;
						break;
					case "notes"  : 
						this.locResultsRow["Notes"] = nt;
						break;
				}
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}
		#endregion

		/// <summary>
		/// Keeps only digits and X after upper-casing: "0-306-40615-2" gives "0306406152", ten
		/// characters, which is checked and then redashed. A count other than ten warns unless it
		/// is zero, so an empty box passes. No warning sets e.Cancel, so focus can still leave.
		/// </summary>
		private void isbn_validate(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int tt = 0;
				string tst = ((TextBox)sender).Text.ToUpper();
				string tst2 = "";
                for(int j = 0; j < tst.Length; j++)
				{
					if ("1234567890X". IndexOf(tst[j]) != -1 )
					{
						tt++;
						tst2 = tst2 + tst[j];
					}
				}
				
				if (tt !=10) 
				{
					if (tt > 0 ) 
					{
						MessageBox.Show("ISBN must contain exactly 10 digits", "Invalid ISBN");
					}
				} 
				else if (ISBNValidate.isValid(tst2) == false) 
				{
					MessageBox.Show("This ISBN may be invalid. Please check it carefully.", "Invalid ISBN");
				} 
				else 
				{
					((TextBox)sender).Text = ISBNValidate.insertDashes(tst2);
				}
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}

		/// <summary>
		/// Nulls every column except read-only ones and the first primary key column, restores the
		/// type, drops the date rows and blanks the inputs, all inside one BeginEdit/EndEdit.
		/// PrimaryKey[0] needs the table to have a primary key.
		/// </summary>
		public void Clear()
		{
			try
			{
				CurrentCitationRow.BeginEdit();

				foreach(DataColumn column in citationsTable_.Columns)
				{
					bool isPrimaryKey = column.ReadOnly || citationsTable_.PrimaryKey[0] == column;
					if(!isPrimaryKey)
					{
						CurrentCitationRow[column.ColumnName] = System.DBNull.Value;
					}
				}

				CurrentCitationRow["Ref_type_ID"] = citationTypeKey_;
				datesLookupTable_.Clear();
				this.ClearControls(this);

				CurrentCitationRow.EndEdit();
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}

		/// <summary>
		/// Walks the control tree depth-first; every text box is emptied and every combo box, the
		/// type drop-down included, is set back to the current type.
		/// </summary>
		private void ClearControls(Control ctrl) 
		{
			foreach(Control c in ctrl.Controls) 
			{
				if (c.Controls.Count  > 0)
				{
					this.ClearControls(c);
				}
				if (c is System.Windows.Forms.TextBox)
				{
					c.Text = string.Empty;
				}
				else if (c is System.Windows.Forms.ComboBox)
				{
					((System.Windows.Forms.ComboBox)c).SelectedValue = citationTypeKey_;
				}
			}
		}

		public void CancelEdit()
		{	
			try
			{
				CurrencyManager cm = (CurrencyManager)BindingContext[dataView_];
				// Reverts pending edits on the current row; a row just added through AddNew is
				// removed by the currency manager.
				cm.CancelCurrentEdit();
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}

		}

		public void Save()
		{
			try
			{
                // LOC values were kept in the LOC row while editing, so they are copied into the
                // citation before the edit ends.
                if(this.locResultsRow!= null)
				{
					this.CurrentCitationRow["Title"] = this.locResultsRow["Title"];
					this.CurrentCitationRow["Authors"] = this.locResultsRow["Authors"];
					this.CurrentCitationRow["Publisher"] = this.locResultsRow["publisher"];
					this.CurrentCitationRow["Place_pub"] = this.locResultsRow["Place_pub"];
					this.CurrentCitationRow["Date_pub"] = this.locResultsRow["date_pub"];
					this.CurrentCitationRow["Isbn"] = this.locResultsRow["Isbn"];
					this.CurrentCitationRow["Notes"] = this.locResultsRow["Notes"];
				}
				AlroNorSetTM.biblioRow cit = CurrentCitationRow;
				CurrencyManager cm = (CurrencyManager)BindingContext[dataView_];
				// Pushes bound control values into the row.
				cm.EndCurrentEdit();
				
				////anything not part of the current refType gets zapped
				string[] systemCols = {"ref_type_id","date_modified","date_input"};
				foreach(DataColumn column in citationsTable_.Columns)
				{
					// Read-only, primary key and system columns are kept; a system column missing
					// from the table throws.
					bool columnShouldBeCleared = column.ReadOnly || citationsTable_.PrimaryKey[0] == column;
					if(!columnShouldBeCleared)
					{
						foreach(string sysCol in systemCols)
						{
							if(citationsTable_.Columns[sysCol] == null)
							{
								throw new Exception("No column " + sysCol + " in table");
							}
							if(column.ColumnName.ToLower() == sysCol.ToLower())
							{
								columnShouldBeCleared = true;
								break;
							}
						}
					}

					if(!columnShouldBeCleared)
					{
						// A column is nulled unless a shown field names it; reaching a field of
						// type None before a match also keeps it.
						bool noDisplayedMatchingColumn = true;
						foreach(PubTypeField field in currentlyDisplayedFields_)
						{
							if(column.ColumnName.ToLower() == field.ColumnName.ToLower())
							{
								noDisplayedMatchingColumn = false;
								break;
							}
							CitationFieldDataType ct = field.CitationFieldDataType;
							if(ct == CitationFieldDataType.None)
							{
								noDisplayedMatchingColumn = false;
								break;
							}
						}
						if(noDisplayedMatchingColumn)
						{
							cit[column.ColumnName] = System.DBNull.Value;
						}
					}
				}

				// Date_modified is set on every save, Date_input only when it is still null.
				cit.Date_modified = DateTime.Now;
				if(cit.IsDate_inputNull())
				{
					cit.Date_input = DateTime.Now;
				}

				// Date controls are unbound, so their text is copied in here; an empty control
				// stores DBNull.
				foreach(PubTypeField field in currentlyDisplayedFields_)
				{
					CitationFieldDataType ct = field.CitationFieldDataType;
					if(ct == CitationFieldDataType.Date)
					{
						FuzzyDateParser cntrl = (FuzzyDateParser)dateControlLookupTable_[field.ColumnName.ToLower()];
						if(cntrl.IsEmpty)
						{
							cit[field.ColumnName] = System.DBNull.Value;
						}
						else
						{
							cit[field.ColumnName] = cntrl.Date;
						}
					}
				}

				// The row edit is closed before BiblioDB stores the whole DataSet.
				cit.EndEdit();
				DataSet ds = ((DataTable)citationsTable_).DataSet;
				BiblioDB edit = new BiblioDB((AlroNorSetTM)ds);
				edit.StoreCitations();
				// Committing the new row and storing its key re-sort the view; the editor stays
				// on the saved row and shows it.
				cm.Position = dataView_.Find(cit.Ref_key);
				cm.Refresh();
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}

		private void CitationEditor_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Focuses the first field on the first paint only.
		/// </summary>
		private void labelledControls_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				if(initialPaint_)
				{
					initialPaint_ = false;
					labelledControls.FocusFirstControl();
				}
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
		}

		private void focusTrap_Leave(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Depth-first: true if the control or any descendant has focus.
		/// </summary>
		public bool HasFocus(System.Windows.Forms.Control c)
		{
			try
			{
				if(c.Focused)
				{
					return true;
				}
				foreach(System.Windows.Forms.Control child in c.Controls)
				{
					if(HasFocus(child))
					{
						return true;
					}
				}
			}
			catch(Exception ee)
			{
				ErrorReportForm.ShowDialog(ee.Message, ee);
			}
			return false;
		}

		/// <summary>
		/// In read-only mode focus moves to focusTrap as soon as the field panel is entered.
		/// </summary>
		private void labelledControls_Enter(object sender, System.EventArgs e)
		{
			try
			{
				if(ReadOnly)
				{
					focusTrap.Focus();
				}
		}
		catch(Exception ee){
		ErrorReportForm.ShowDialog(ee.Message, ee);
		}	
		}
	}
}
