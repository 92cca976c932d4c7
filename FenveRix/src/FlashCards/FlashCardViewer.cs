/*
 * Shows a deck of flash cards one at a time, loading each row's front and back RTF into two
 * read-only text controls that share one panel, and flips by bringing either control forward. A
 * CurrencyManager taken from the form's BindingContext over the row array holds the current
 * position. Each move ends in cm_PositionChanged, which reads the row, updates the counter label
 * and the Prev/Next buttons, and loads both sides. Randomize shuffles the array in place, and the
 * next move after it reloads the deck and steps from the shown card's stored number. A timer,
 * switched on by the Auto Play box, alternates flipping and advancing, and Done raises
 * FlashCardSessionComplete before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace FenveRix.FlashCards
{
	public class FlashCardViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel textCtrlContainerPnl;
		private TXTextControl.TextControl frontTxtCtrl;
		private System.Windows.Forms.Panel cardIndexPnl;
		private System.Windows.Forms.Panel buttonsMainPnl;
		private System.Windows.Forms.Panel buttonsPnl;
		private TXTextControl.TextControl backTxtCtrl;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Button btnDone;
		private System.Windows.Forms.Label lblFlashCardIndex;
		/// <summary>
		/// Rows are read by column: 1 is the front RTF, 2 the back RTF, 3 the card's number shown
		/// in the counter. The array object is the BindingContext key, so replacing the array
		/// yields a different CurrencyManager.
		/// </summary>
		private DataRow[] FlashCardFacts;
		private string DeckName;
		private System.Windows.Forms.Button btnRandomize;
		private System.Windows.Forms.Button btnFlipCard;
		/// <summary>
		/// Records which side the flip button treats as showing. It starts true, so the first flip
		/// click brings the front control forward.
		/// </summary>
		private bool blnIsInBackCard = true;
		private int deckId;
		/// <summary>
		/// Holds the column-3 number of the shown card, not its array position; after a shuffle the
		/// two differ.
		/// </summary>
		private int currentCard;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.CheckBox cbSlideShowEnabled;
		private bool blnIsInRandom = false;
		/// <summary>
		/// Backing delegate for FlashCardSessionComplete; only btnDone_Click invokes it.
		/// </summary>
		private event EventHandler f;
		private int rowNo = 0;
		/// <summary>
		/// Timer phase: 1 means the next tick flips the card, 0 means it advances.
		/// </summary>
		private int countForFlip = 1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nudSeconds;
		private System.Windows.Forms.Panel pnlSlideShowOptions;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// This event will be raised on click of Done button.
		/// </summary>
		public event EventHandler FlashCardSessionComplete
		{
			add 
			{ 
				lock(this) 
				{
					f += value;
				}
			}
			remove 
			{ 
				lock(this) 
				{
					f -= value;
				}
			}
		}

		public FlashCardViewer()
		{
			this.InitializeComponent();
			// Replaces the designer's 2000 ms with the spinner's value, so the default of 5 gives
			// 5000 ms.
			this.timer1.Interval = (int)(this.nudSeconds.Value) * 1000;
		}


		/// <summary>
		/// Overloaded constructor
		/// </summary>
		public FlashCardViewer(DataRow[] flashCards, string deckName, int deckId)
		{
			// Fields are set before InitializeComponent because it builds the title from DeckName;
			// the parameterless constructor leaves DeckName null, giving the title "Card Study :
			// ".
			FlashCardFacts = flashCards;
			DeckName = deckName;
			this.deckId = deckId;
			InitializeComponent();
			this.timer1.Interval = (int)(this.nudSeconds.Value) * 1000;
			BindingData();
		}

		/// <summary>
		/// Hooks PositionChanged on the manager for the constructor's array, then calls the handler
		/// directly to show the first row, since no position change occurs. This handler sits on
		/// that manager only; managers for arrays loaded later never get it.
		/// </summary>
		private void BindingData()
		{
			try
			{
				this.cbSlideShowEnabled.Checked = false;

				CurrencyManager cm = (CurrencyManager)this.BindingContext[this.FlashCardFacts];
				cm.PositionChanged += new EventHandler(cm_PositionChanged);
				this.cm_PositionChanged(this, EventArgs.Empty);
			}
			catch(Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
				return;
			}
		}


		/// <summary>
		/// Example: a 10-card deck whose current row holds number 3 shows "3 / 10" with both
		/// buttons enabled; number 1 disables Prev and number 10 disables Next. The buttons follow
		/// the stored number, not the position.
		/// </summary>
		private void cm_PositionChanged(object sender, EventArgs e)
		{
			try
			{
				CurrencyManager cm = (CurrencyManager)this.BindingContext[this.FlashCardFacts];
				this.rowNo = cm.Position;
				this.currentCard = Convert.ToInt32(this.FlashCardFacts[this.rowNo][3]);
				this.lblFlashCardIndex.Text = Convert.ToInt32(this.FlashCardFacts[this.rowNo][3]) + " / " + cm.List.Count;
				this.btnPrevious.Enabled = !(this.currentCard == 1);
				this.btnNext.Enabled = !(this.currentCard == cm.List.Count);
				this.ShowFlashCard();
			}
			catch(Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
				return;
			}
		}

		public void ShowFlashCard()
		{
			try
			{
				// The columns hold each side's RTF document, as the editor saves it. A failed load
				// leaves the previous card's text in place.
				string frontRTF = System.Convert.ToString(FlashCardFacts[this.rowNo][1]);
				string backRTF = System.Convert.ToString(FlashCardFacts[this.rowNo][2]);
							
				//Load the RTF string in TXTxtControl.
				frontTxtCtrl.Load(frontRTF, TXTextControl.StringStreamType.RichTextFormat);
				backTxtCtrl.Load(backRTF, TXTextControl.StringStreamType.RichTextFormat);
			}
			catch
			{
			}			
		}

		/// <summary>
		/// Unhooks the handlers wired in InitializeComponent and drops the row array. Disposing
		/// components also disposes the timer, which was created in that container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (this.FlashCardFacts != null)
				{
					FlashCardFacts = null;
				}
				if (this.nudSeconds != null)
				{
					this.nudSeconds.ValueChanged -= new EventHandler(this.nudSeconds_ValueChanged);
				}

				if (this.cbSlideShowEnabled != null)
				{
					this.cbSlideShowEnabled.CheckedChanged -= new EventHandler(this.cbSlideShowEnabled_CheckedChanged);
				}

				if (this.btnNext != null)
				{
					this.btnNext.Click -= new EventHandler(this.btnNext_Click);
				}

				if (this.btnPrevious != null)
				{
					this.btnPrevious.Click -= new EventHandler(this.btnPrevious_Click);
				}

				if (this.btnDone != null)
				{
					this.btnDone.Click -= new EventHandler(this.btnDone_Click);
				}

				if (this.btnRandomize != null)
				{
					this.btnRandomize.Click -= new EventHandler(this.btnRandomize_Click);
				}
				
				if (this.btnFlipCard != null)
				{
					this.btnFlipCard.Click -= new EventHandler(this.OnFlipCardClick);
				}
				
				if (this.timer1 != null)
				{
					this.timer1.Tick -= new EventHandler(this.timer1_Tick);
				}

				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// nudSeconds.Value is set before ValueChanged is hooked, so the initial 5 never reaches
		/// nudSeconds_ValueChanged. An exception here is reported through the error dialog instead
		/// of propagating.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				this.components = new System.ComponentModel.Container();
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FlashCardViewer));
				this.textCtrlContainerPnl = new System.Windows.Forms.Panel();
				this.frontTxtCtrl = new TXTextControl.TextControl();
				this.backTxtCtrl = new TXTextControl.TextControl();
				this.cardIndexPnl = new System.Windows.Forms.Panel();
				this.lblFlashCardIndex = new System.Windows.Forms.Label();
				this.buttonsPnl = new System.Windows.Forms.Panel();
				this.pnlSlideShowOptions = new System.Windows.Forms.Panel();
				this.label1 = new System.Windows.Forms.Label();
				this.nudSeconds = new System.Windows.Forms.NumericUpDown();
				this.cbSlideShowEnabled = new System.Windows.Forms.CheckBox();
				this.btnNext = new System.Windows.Forms.Button();
				this.btnPrevious = new System.Windows.Forms.Button();
				this.btnDone = new System.Windows.Forms.Button();
				this.btnRandomize = new System.Windows.Forms.Button();
				this.btnFlipCard = new System.Windows.Forms.Button();
				this.buttonsMainPnl = new System.Windows.Forms.Panel();
				this.timer1 = new System.Windows.Forms.Timer(this.components);
				this.textCtrlContainerPnl.SuspendLayout();
				this.cardIndexPnl.SuspendLayout();
				this.buttonsPnl.SuspendLayout();
				this.pnlSlideShowOptions.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).BeginInit();
				this.buttonsMainPnl.SuspendLayout();
				this.SuspendLayout();
				// 
				// textCtrlContainerPnl
				// 
				this.textCtrlContainerPnl.BackColor = System.Drawing.Color.White;
				this.textCtrlContainerPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.textCtrlContainerPnl.Controls.Add(this.frontTxtCtrl);
				this.textCtrlContainerPnl.Controls.Add(this.backTxtCtrl);
				this.textCtrlContainerPnl.Dock = System.Windows.Forms.DockStyle.Fill;
				this.textCtrlContainerPnl.Location = new System.Drawing.Point(0, 0);
				this.textCtrlContainerPnl.Name = "textCtrlContainerPnl";
				this.textCtrlContainerPnl.Size = new System.Drawing.Size(542, 396);
				this.textCtrlContainerPnl.TabIndex = 0;
				// 
				// frontTxtCtrl
				// 
				this.frontTxtCtrl.BorderStyle = TXTextControl.BorderStyle.FixedSingle;
				this.frontTxtCtrl.EditMode = TXTextControl.EditMode.ReadOnly;
				this.frontTxtCtrl.Font = new System.Drawing.Font("Arial", 10F);
				this.frontTxtCtrl.Location = new System.Drawing.Point(7, 33);
				this.frontTxtCtrl.Name = "frontTxtCtrl";
				this.frontTxtCtrl.Size = new System.Drawing.Size(517, 274);
				this.frontTxtCtrl.TabIndex = 0;
				this.frontTxtCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
				this.frontTxtCtrl.ViewMode = TXTextControl.ViewMode.PageView;
				this.frontTxtCtrl.ScrollBars = System.Windows.Forms.ScrollBars.Both;
				// 
				// backTxtCtrl
				// 
				this.backTxtCtrl.BorderStyle = TXTextControl.BorderStyle.FixedSingle;
				this.backTxtCtrl.EditMode = TXTextControl.EditMode.ReadOnly;
				this.backTxtCtrl.Font = new System.Drawing.Font("Arial", 10F);
				this.backTxtCtrl.Location = new System.Drawing.Point(7, 33);
				this.backTxtCtrl.Name = "backTxtCtrl";
				this.backTxtCtrl.Size = new System.Drawing.Size(517, 274);
				this.backTxtCtrl.TabIndex = 0;
				this.backTxtCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
				this.backTxtCtrl.ViewMode = TXTextControl.ViewMode.PageView;
				this.backTxtCtrl.ScrollBars = System.Windows.Forms.ScrollBars.Both;
				// 
				// cardIndexPnl
				// 
				this.cardIndexPnl.BackColor = System.Drawing.Color.White;
				this.cardIndexPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.cardIndexPnl.Controls.Add(this.lblFlashCardIndex);
				this.cardIndexPnl.Dock = System.Windows.Forms.DockStyle.Top;
				this.cardIndexPnl.Location = new System.Drawing.Point(0, 0);
				this.cardIndexPnl.Name = "cardIndexPnl";
				this.cardIndexPnl.Size = new System.Drawing.Size(542, 32);
				this.cardIndexPnl.TabIndex = 0;
				// 
				// lblFlashCardIndex
				// 
				this.lblFlashCardIndex.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
				this.lblFlashCardIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblFlashCardIndex.Location = new System.Drawing.Point(381, 6);
				this.lblFlashCardIndex.Name = "lblFlashCardIndex";
				this.lblFlashCardIndex.Size = new System.Drawing.Size(144, 23);
				this.lblFlashCardIndex.TabIndex = 2;
				this.lblFlashCardIndex.Text = "0/0";
				this.lblFlashCardIndex.TextAlign = System.Drawing.ContentAlignment.TopRight;
				// 
				// buttonsPnl
				// 
				this.buttonsPnl.BackColor = System.Drawing.SystemColors.Control;
				this.buttonsPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.buttonsPnl.Controls.Add(this.pnlSlideShowOptions);
				this.buttonsPnl.Controls.Add(this.cbSlideShowEnabled);
				this.buttonsPnl.Controls.Add(this.btnNext);
				this.buttonsPnl.Controls.Add(this.btnPrevious);
				this.buttonsPnl.Controls.Add(this.btnDone);
				this.buttonsPnl.Controls.Add(this.btnRandomize);
				this.buttonsPnl.Controls.Add(this.btnFlipCard);
				this.buttonsPnl.Dock = System.Windows.Forms.DockStyle.Right;
				this.buttonsPnl.Location = new System.Drawing.Point(0, 0);
				this.buttonsPnl.Name = "buttonsPnl";
				this.buttonsPnl.Size = new System.Drawing.Size(534, 70);
				this.buttonsPnl.TabIndex = 0;
				// 
				// pnlSlideShowOptions
				// 
				this.pnlSlideShowOptions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
				this.pnlSlideShowOptions.Controls.Add(this.label1);
				this.pnlSlideShowOptions.Controls.Add(this.nudSeconds);
				this.pnlSlideShowOptions.Location = new System.Drawing.Point(244, 6);
				this.pnlSlideShowOptions.Name = "pnlSlideShowOptions";
				this.pnlSlideShowOptions.Size = new System.Drawing.Size(95, 22);
				this.pnlSlideShowOptions.TabIndex = 3;
				this.pnlSlideShowOptions.Visible = false;
				// 
				// label1
				// 
				this.label1.Location = new System.Drawing.Point(41, 3);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(48, 16);
				this.label1.TabIndex = 5;
				this.label1.Text = "seconds";
				// 
				// nudSeconds
				// 
				this.nudSeconds.BackColor = System.Drawing.Color.White;
				this.nudSeconds.Location = new System.Drawing.Point(1, 1);
				this.nudSeconds.Maximum = new System.Decimal(new int[] {
																		   20,
																		   0,
																		   0,
																		   0});
				this.nudSeconds.Minimum = new System.Decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   0});
				this.nudSeconds.Name = "nudSeconds";
				this.nudSeconds.ReadOnly = true;
				this.nudSeconds.Size = new System.Drawing.Size(37, 20);
				this.nudSeconds.TabIndex = 4;
				this.nudSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				this.nudSeconds.Value = new System.Decimal(new int[] {
																		  5,
																		  0,
																		  0,
																		  0});
				this.nudSeconds.ValueChanged += new System.EventHandler(this.nudSeconds_ValueChanged);
				// 
				// cbSlideShowEnabled
				// 
				this.cbSlideShowEnabled.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
				this.cbSlideShowEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.cbSlideShowEnabled.Location = new System.Drawing.Point(172, 6);
				this.cbSlideShowEnabled.Name = "cbSlideShowEnabled";
				this.cbSlideShowEnabled.Size = new System.Drawing.Size(67, 24);
				this.cbSlideShowEnabled.TabIndex = 4;
				this.cbSlideShowEnabled.Text = "&Auto Play";
				this.cbSlideShowEnabled.CheckedChanged += new System.EventHandler(this.cbSlideShowEnabled_CheckedChanged);
				// 
				// btnNext
				// 
				this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
				this.btnNext.Enabled = false;
				this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.btnNext.Location = new System.Drawing.Point(90, 6);
				this.btnNext.Name = "btnNext";
				this.btnNext.Size = new System.Drawing.Size(72, 25);
				this.btnNext.TabIndex = 1;
				this.btnNext.Text = "Ne&xt>>";
				this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
				// 
				// btnPrevious
				// 
				this.btnPrevious.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
				this.btnPrevious.Enabled = false;
				this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.btnPrevious.Location = new System.Drawing.Point(8, 6);
				this.btnPrevious.Name = "btnPrevious";
				this.btnPrevious.Size = new System.Drawing.Size(72, 25);
				this.btnPrevious.TabIndex = 2;
				this.btnPrevious.Text = "<<&Prev";
				this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
				// 
				// btnDone
				// 
				this.btnDone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
				this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.btnDone.Location = new System.Drawing.Point(454, 41);
				this.btnDone.Name = "btnDone";
				this.btnDone.Size = new System.Drawing.Size(72, 25);
				this.btnDone.TabIndex = 3;
				this.btnDone.Text = "&Done";
				this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
				// 
				// btnRandomize
				// 
				this.btnRandomize.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
				this.btnRandomize.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.btnRandomize.Location = new System.Drawing.Point(454, 6);
				this.btnRandomize.Name = "btnRandomize";
				this.btnRandomize.Size = new System.Drawing.Size(72, 25);
				this.btnRandomize.TabIndex = 5;
				this.btnRandomize.Text = "&Randomize";
				this.btnRandomize.Click += new System.EventHandler(this.btnRandomize_Click);
				// 
				// btnFlipCard
				// 
				this.btnFlipCard.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
				this.btnFlipCard.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.btnFlipCard.Location = new System.Drawing.Point(372, 6);
				this.btnFlipCard.Name = "btnFlipCard";
				this.btnFlipCard.Size = new System.Drawing.Size(72, 25);
				this.btnFlipCard.TabIndex = 4;
				this.btnFlipCard.Text = "&Flip Card";
				this.btnFlipCard.Click += new System.EventHandler(this.OnFlipCardClick);
				// 
				// buttonsMainPnl
				// 
				this.buttonsMainPnl.BackColor = System.Drawing.SystemColors.Control;
				this.buttonsMainPnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.buttonsMainPnl.Controls.Add(this.buttonsPnl);
				this.buttonsMainPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.buttonsMainPnl.Location = new System.Drawing.Point(0, 326);
				this.buttonsMainPnl.Name = "buttonsMainPnl";
				this.buttonsMainPnl.Size = new System.Drawing.Size(542, 70);
				this.buttonsMainPnl.TabIndex = 1;
				// 
				// timer1
				// 
				this.timer1.Interval = 2000;
				this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
				// 
				// FlashCardViewer
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(542, 396);
				this.Controls.Add(this.textCtrlContainerPnl);
				this.Controls.Add(this.cardIndexPnl);
				this.Controls.Add(this.buttonsMainPnl);
				this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
				this.Name = "FlashCardViewer";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "Card Study : " + this.DeckName;
				this.textCtrlContainerPnl.ResumeLayout(false);
				this.cardIndexPnl.ResumeLayout(false);
				this.buttonsPnl.ResumeLayout(false);
				this.pnlSlideShowOptions.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).EndInit();
				this.buttonsMainPnl.ResumeLayout(false);
				this.ResumeLayout(false);

			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(Ex.Message, Ex);
			}
		}		
		#endregion

		#region NextCard

		/// <summary>
		/// Outside random mode this steps forward and wraps from the last row to row 0; the timer
		/// can reach that wrap even though Next is disabled on the last card. In random mode the
		/// deck is reloaded into a new array. Its manager has no PositionChanged handler, so
		/// cm_PositionChanged is called directly. Position becomes the shown card's number: card 4
		/// gives position 4, which is the card after it when row n-1 holds card n. Clearing random
		/// mode afterwards means later moves follow the reloaded order.
		/// </summary>
		public void NextCard()
		{
			try
			{
				if (this.blnIsInRandom)
				{
					this.FlashCardFacts = AlroNor.DataAccess.GetFlashCardsForDeck(this.deckId);
				}				

				CurrencyManager cm = (CurrencyManager)this.BindingContext[this.FlashCardFacts];
				if (this.blnIsInRandom)
				{//we have already randomized data, so it should get 1 item ahead of current card
					cm.Position = this.currentCard; //for next card we don't have to subtract 1
				}
				else if (cm.Position == (cm.Count - 1))
				{
					cm.Position = 0;					
				}
				else
				{
					cm.Position = cm.Position + 1;
				}
				this.cm_PositionChanged(this, EventArgs.Empty);
				this.frontTxtCtrl.BringToFront();
				blnIsInBackCard = false;
				this.blnIsInRandom = false;//if user clicks on Next button after clicking on Randomize then Position should be 
				//according to next row
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}

		#endregion //NextCard

		#region PreviousCard

		/// <summary>
		/// Mirrors NextCard. It wraps from row 0 to the last row, and in random mode it sets
		/// Position to the card number minus 2: card 4 gives position 2, which is the card before
		/// it when row n-1 holds card n. Exceptions here reach btnPrevious_Click's handler.
		/// </summary>
		public void PreviousCard() 
		{
			if (this.blnIsInRandom)
			{
				this.FlashCardFacts = AlroNor.DataAccess.GetFlashCardsForDeck(this.deckId);
			}				

			CurrencyManager cm = (CurrencyManager)this.BindingContext[this.FlashCardFacts];
			
			if (this.blnIsInRandom)
			{//we have already randomized data, so it should get the record of previous card
				cm.Position = this.currentCard - 2; //for previous card we have to subtract 2
			}
			else if (cm.Position == 0)
			{
				cm.Position = cm.Count - 1;
			}
			else
			{
				cm.Position = cm.Position - 1;
			}
			cm_PositionChanged(this, EventArgs.Empty);
			this.frontTxtCtrl.BringToFront();
			blnIsInBackCard = false;
			this.blnIsInRandom = false;//if user clicks on Next button after clicking on Randomize then Position should be 
			//according to next row
		}
		#endregion //PreviousCard

		#region btnNext_Click

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Unchecking Auto Play stops the timer through cbSlideShowEnabled_CheckedChanged,
				// so a manual move ends the slideshow.
				this.cbSlideShowEnabled.Checked = false;
				this.NextCard();
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}
		#endregion

		#region btnPrevious_Click

		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.cbSlideShowEnabled.Checked = false;
				this.PreviousCard();
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}
		#endregion

		#region btnDone_Click

		private void btnDone_Click(object sender, System.EventArgs e)
		{
			try
			{				
				// The delegate is null when no one has subscribed.
				if (this.f != null)
				{
					this.f(this, EventArgs.Empty);
				}

				Close();
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}
		#endregion

		#region OnFlipCardClick
		
		/// <summary>
		/// Both controls fill the same panel, so bringing one forward hides the other.
		/// </summary>
		private void OnFlipCardClick(object sender, EventArgs e)
		{
			try
			{
				if(blnIsInBackCard)
				{
					this.frontTxtCtrl.BringToFront();
					blnIsInBackCard = false;
				}
				else
				{
					this.backTxtCtrl.BringToFront();
					blnIsInBackCard = true;
				}
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}

		#endregion //OnFlipCardClick

		#region btnRandomize_Click

		/// <summary>
		/// Random mode is set before the try, so it stays set even if the shuffle throws.
		/// </summary>
		private void btnRandomize_Click(object sender, System.EventArgs e)
		{
			this.blnIsInRandom = true;

			try
			{
				// Randomize Routine

				System.Random r = new Random();
				int swapIndex;
				DataRow tempRow;
				// In-place shuffle: slot y swaps with a random slot from y to the end, so every
				// slot takes part once.
				for(int y = 0; y < this.FlashCardFacts.Length; y++)
				{
					swapIndex = r.Next(y, FlashCardFacts.Length);
					tempRow = FlashCardFacts[y];
					FlashCardFacts[y] = FlashCardFacts[swapIndex];
					FlashCardFacts[swapIndex] = tempRow;
				}

				// The array object is unchanged, so this finds the same manager. The direct
				// handler call refreshes the view even when Position was already 0 and no change
				// event fires.
				CurrencyManager cm = (CurrencyManager)this.BindingContext[this.FlashCardFacts];
				cm.Position = 0;
				
				this.cm_PositionChanged(this, EventArgs.Empty);
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}
		#endregion //btnRandomize_Click

		#region cbSlideShowEnabled_CheckedChanged

		private void cbSlideShowEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The seconds spinner is visible only while Auto Play is checked.
				this.timer1.Enabled = this.cbSlideShowEnabled.Checked;
				
				this.pnlSlideShowOptions.Visible = this.cbSlideShowEnabled.Checked;

				this.timer1.Enabled = this.cbSlideShowEnabled.Checked;
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}

		#endregion

		#region nudSeconds_ValueChanged

		private void nudSeconds_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The spinner's 1 to 20 range gives 1000 to 20000 ms. Any value change also
				// enables the timer, whatever the Auto Play box holds.
				this.timer1.Interval = (int)(this.nudSeconds.Value) * 1000;
				this.timer1.Enabled = true;
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}

		#endregion
		
		#region timer1_Tick

		/// <summary>
		/// Starting from countForFlip 1, the ticks run: flip (phase becomes 0), next card (phase
		/// back to 1), flip, next, and so on. Each card shows its front for one interval and its
		/// back for the next.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(countForFlip == 1)
				{
					this.FlipCard();					
				}
				else
				{
					NextCard();				
				}
			
				if(countForFlip == 1)
				{
					countForFlip = 0;
				}
				else
				{
					countForFlip = countForFlip + 1;
				}
			}
			catch (Exception Ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, Ex);
			}
		}
		#endregion //timer1_Tick

		#region FlipCard

		/// <summary>
		/// Unlike OnFlipCardClick, this leaves blnIsInBackCard unchanged.
		/// </summary>
		private void FlipCard()
		{
			this.backTxtCtrl.BringToFront();			
		}
		#endregion //FlipCard
	}
}
