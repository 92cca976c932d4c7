/*
 * Shows saved authors in a popup list tied to a text box where authors are typed as a
 * semicolon-separated list. The constructor binds the list box to a sorted DataView over the
 * shared authors cache and hooks the text box's TextChanged, KeyDown and KeyUp events, which
 * Dispose unhooks. Each text change filters the view by the last, partly typed name, and Up and
 * Down move the list selection. On Enter, KeyDown records the highlighted name and the following
 * KeyUp passes it to AddHighlightedAuthor, so the two events must come in that order. Deleting
 * removes an author from the cache itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace BelreLix
{
	public class AuthorsPopupList : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListBox lbAuthors;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// View over the shared authors cache table, sorted by author; its RowFilter narrows the
		/// list to names containing the one being typed. It stays null in design mode.
		/// </summary>
		private System.Data.DataView authorsView_;
		/// <summary>
		/// Set only by the public constructor, so the members that use it need that constructor.
		/// </summary>
		private System.Windows.Forms.TextBoxBase parentTextBox_;
		private int initialSelectionStart_;
		private int initialSelectionLength_;
		/// <summary>
		/// List text captured when Enter goes down (null for any other key) and consumed by
		/// AddHighlightedAuthor on the following KeyUp.
		/// </summary>
		private string nameSelectedInListWhenReturnPressed_;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem mnuDeleteAuthor;
		private Syncfusion.Windows.Forms.PopupControlContainer popupControlContainer;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblDescription;
		/// <summary>
		/// Both mode labels are hidden (Visible is false) and serve only as text sources that
		/// SearchMode copies into lblDescription.
		/// </summary>
		private System.Windows.Forms.Label lblDescription_SearchMode;
		private System.Windows.Forms.Label lblDescription_EditMode;
		/// <summary>
		/// In search mode a single match is not preselected and the popup closes after a name is
		/// added.
		/// </summary>
		private bool searchMode_;

		protected AuthorsPopupList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(!CalvaZo.DesignModeHelper.DesignMode)
			{
				authorsView_ = new System.Data.DataView(AlroNor.Caches.AuthorsCache.GetAuthorsCache());
	
				authorsView_.Sort = "Author";
				lbAuthors.DataSource = authorsView_;
				lbAuthors.DisplayMember = "author";
				lbAuthors.ValueMember = "author_id";
			}
			// Assigning the property to itself runs its setter, which fills lblDescription with
			// the edit-mode text since searchMode_ starts false.
			this.SearchMode = this.SearchMode;
		}

		public Syncfusion.Windows.Forms.PopupControlContainer PopupControl { get { return popupControlContainer; } }

		public bool SearchMode
		{
			get
			{
				return searchMode_;	
			}
			set
			{
				searchMode_ = value;
				lblDescription.Text = SearchMode ? lblDescription_SearchMode.Text : lblDescription_EditMode.Text;
			}
		}

		public AuthorsPopupList(TextBoxBase parentTextBox) : this()
		{
			parentTextBox_ = parentTextBox;

			initialSelectionStart_ = parentTextBox.SelectionStart;
			initialSelectionLength_ = parentTextBox.SelectionLength;

			// These handlers are removed in Dispose; removing a new delegate works because
			// delegates with the same target and method compare equal.
			parentTextBox.TextChanged += new EventHandler(parentTextBox_TextChanged);
			parentTextBox.KeyUp += new KeyEventHandler(parentTextBox_KeyUp);
			parentTextBox.KeyDown += new KeyEventHandler(parentTextBox_KeyDown);
		}


		[Bindable(true)]
		public string AuthorList
		{
			get
			{
				return parentTextBox_.Text;
			}
			set
			{
				// Incoming text goes through TidyList with ';' or ':' as delimiters and "; " as
				// separator, then every run of whitespace becomes one space.
				parentTextBox_.Text = System.Text.RegularExpressions.Regex.Replace(CalvaZo.StringUtils.TidyList(value,";|:", "; "), "\\s+", " ");
			}
		}
        
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unhooking stops the text box, which may outlive this control, from calling into
				// it after disposal.
				if(parentTextBox_ != null)
				{
					parentTextBox_.TextChanged -= new EventHandler(parentTextBox_TextChanged);
					parentTextBox_.KeyUp -= new KeyEventHandler(parentTextBox_KeyUp);
					parentTextBox_.KeyDown -= new KeyEventHandler(parentTextBox_KeyDown);
				}


				if(lbAuthors != null)
				{
					lbAuthors.KeyDown -= new KeyEventHandler(lbAuthors_KeyDown);
					lbAuthors.DoubleClick -= new EventHandler(lbAuthors_DoubleClick);
				}

				if(mnuDeleteAuthor != null)
				{
					mnuDeleteAuthor.Click -= new System.EventHandler(mnuDeleteAuthor_Click);
				}


                if(authorsView_ != null) authorsView_.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbAuthors = new System.Windows.Forms.ListBox();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnuDeleteAuthor = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblDescription = new System.Windows.Forms.Label();
			this.popupControlContainer = new Syncfusion.Windows.Forms.PopupControlContainer(this.components);
			this.lblDescription_SearchMode = new System.Windows.Forms.Label();
			this.lblDescription_EditMode = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.popupControlContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbAuthors
			// 
			this.lbAuthors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lbAuthors.ContextMenu = this.contextMenu;
			this.lbAuthors.Location = new System.Drawing.Point(4, 5);
			this.lbAuthors.Name = "lbAuthors";
			this.lbAuthors.Size = new System.Drawing.Size(287, 95);
			this.lbAuthors.TabIndex = 0;
			this.lbAuthors.TabStop = false;
			this.lbAuthors.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbAuthors_KeyDown);
			this.lbAuthors.DoubleClick += new System.EventHandler(this.lbAuthors_DoubleClick);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuDeleteAuthor});
			// 
			// mnuDeleteAuthor
			// 
			this.mnuDeleteAuthor.Index = 0;
			this.mnuDeleteAuthor.Text = "Delete Author from Saved Authors";
			this.mnuDeleteAuthor.Click += new System.EventHandler(this.mnuDeleteAuthor_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblDescription);
			this.panel1.Controls.Add(this.lbAuthors);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 4;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(297, 169);
			this.panel1.TabIndex = 3;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDescription.Location = new System.Drawing.Point(5, 108);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(283, 53);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "Enter strings below for add/edit mode and Search Mode.";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// popupControlContainer
			// 
			this.popupControlContainer.Controls.Add(this.panel1);
			this.popupControlContainer.Location = new System.Drawing.Point(33, 9);
			this.popupControlContainer.Name = "popupControlContainer";
			this.popupControlContainer.Size = new System.Drawing.Size(297, 169);
			this.popupControlContainer.TabIndex = 4;
			// 
			// lblDescription_SearchMode
			// 
			this.lblDescription_SearchMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription_SearchMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDescription_SearchMode.Location = new System.Drawing.Point(38, 282);
			this.lblDescription_SearchMode.Name = "lblDescription_SearchMode";
			this.lblDescription_SearchMode.Size = new System.Drawing.Size(283, 53);
			this.lblDescription_SearchMode.TabIndex = 1;
			this.lblDescription_SearchMode.Text = "To search by author you can enter a full or partial name. Separate multiple names" +
				" with a semicolon (;). Names are found only if there is an exact match to what y" +
				"ou originally entered. Therefore it is best to start by just entering last names" +
				".";
			this.lblDescription_SearchMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblDescription_SearchMode.Visible = false;
			// 
			// lblDescription_EditMode
			// 
			this.lblDescription_EditMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription_EditMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDescription_EditMode.Location = new System.Drawing.Point(36, 199);
			this.lblDescription_EditMode.Name = "lblDescription_EditMode";
			this.lblDescription_EditMode.Size = new System.Drawing.Size(283, 53);
			this.lblDescription_EditMode.TabIndex = 1;
			this.lblDescription_EditMode.Text = @"Enter names as 'Last name, First Name' separated by semicolons(;). Double-click a name or use the arrow keys and push <Enter> to add an existing author to the author list. Press tab when finished.";
			this.lblDescription_EditMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblDescription_EditMode.Visible = false;
			// 
			// AuthorsPopupList
			// 
			this.Controls.Add(this.popupControlContainer);
			this.Controls.Add(this.lblDescription_SearchMode);
			this.Controls.Add(this.lblDescription_EditMode);
			this.Name = "AuthorsPopupList";
			this.Size = new System.Drawing.Size(354, 393);
			this.panel1.ResumeLayout(false);
			this.popupControlContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void lbAuthors_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if(lbAuthors.SelectedItem != null)
				{
					// The name is wrapped in semicolons so the setter makes it its own entry; "; "
					// is appended after the setter so it reaches the text box as written and the
					// caret sits ready for the next name.
					this.AuthorList = this.AuthorList + ';' + lbAuthors.Text + ';';
					parentTextBox_.Text = parentTextBox_.Text + "; ";
					parentTextBox_.Focus();
					parentTextBox_.SelectionStart = parentTextBox_.Text.Length;
				}

				// In search mode the popup closes even when nothing was selected.
				if(SearchMode)
				{
					this.PopupControl.HidePopup();
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void AuthorsPopupList_Load(object sender, System.EventArgs e)
		{
		}

		private void parentTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.Enter)
					this.nameSelectedInListWhenReturnPressed_ = lbAuthors.Text;
				else
					this.nameSelectedInListWhenReturnPressed_ = null;

				if(e.KeyCode == Keys.Down)
				{
					// Example: with three rows and no selection (-1), Down selects 0, then 1, then
					// 2 and stops there; Handled keeps the caret from moving. Up from -1 or 0
					// changes nothing.
					if(this.lbAuthors.SelectedIndex < authorsView_.Count - 1)
					{
						this.lbAuthors.SelectedIndex++;
					}
					e.Handled = true;
				}
				if(e.KeyCode == Keys.Up)
				{
					if(this.lbAuthors.SelectedIndex > 0)
					{
						this.lbAuthors.SelectedIndex--;
					}
					e.Handled = true;
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void parentTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if(e.KeyValue == 27) // Escape key
				{
					popupControlContainer.HidePopup(Syncfusion.Windows.Forms.PopupCloseType.Canceled);
					e.Handled = true;
				}
				else if(e.KeyValue == 13) // Return key
				{
					e.Handled = true;
					AddHighlightedAuthor();
				}
				else if(e.KeyValue == 46 && e.Modifiers == System.Windows.Forms.Keys.Control)
				{
					// Ctrl+Delete (key value 46 with only Control held) asks for confirmation
					// before deleting; the key is left unhandled.
					e.Handled = false;
					DeleteSelectedAuthor(true);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		public void AddHighlightedAuthor()
		{
			string[] authors;
			string[] authorsMinusOne;
			try
			{
				authors = CalvaZo.StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace(parentTextBox_.Text.Trim(), ";|:");
				if (authors.Length == 0) return;

				// All tokens but the last, which is taken to be the partly typed name that the
				// chosen author replaces.
				authorsMinusOne = new string[authors.Length - 1];
				for (int i = 0; i < authorsMinusOne.Length; i++) authorsMinusOne[i] = authors[i];

				// With no filter the last token is a finished name, so the chosen author is added
				// after all tokens instead of replacing one.
				if(authorsView_.RowFilter == "" && this.nameSelectedInListWhenReturnPressed_ != null)
				{
					this.AuthorList = CalvaZo.StringUtils.CreateDelimitedList(authors, "; ") + ';' + nameSelectedInListWhenReturnPressed_ + ';';
					parentTextBox_.Text = parentTextBox_.Text + "; ";
					parentTextBox_.Focus();
					parentTextBox_.SelectionStart = parentTextBox_.Text.Length;

					parentTextBox_.ScrollToCaret();

				}
				else
				{
					
					if(nameSelectedInListWhenReturnPressed_ != null && nameSelectedInListWhenReturnPressed_ != "")
					{
						// Example: tokens "Smith, J" and "Jon" with "Jones, A" captured give the
						// setter "Smith, J" followed by ";Jones, A;", dropping the partial "Jon".
						this.AuthorList = CalvaZo.StringUtils.CreateDelimitedList(authorsMinusOne, "; ") + ';' + nameSelectedInListWhenReturnPressed_ + ';';
						parentTextBox_.Text = parentTextBox_.Text + "; ";
						parentTextBox_.Focus();
						parentTextBox_.SelectionStart = parentTextBox_.Text.Length;
						parentTextBox_.ScrollToCaret();
					}
					else
					{
						// With no name captured, the current text is re-tidied through the setter
						// and closed with "; ", so Enter still finishes the name being typed.
						this.AuthorList = this.AuthorList;
						parentTextBox_.Text = parentTextBox_.Text + "; ";
						parentTextBox_.Focus();
						parentTextBox_.SelectionStart = parentTextBox_.Text.Length;
						parentTextBox_.ScrollToCaret();
					}
				}
				
				if(SearchMode)
				{
					this.PopupControl.HidePopup();
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void parentTextBox_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				string text;
				string[] authors;
				string location;
				string formattedName;
				string extraChar;
				string rowFilterString;

				// Edits made while the popup is hidden neither filter nor reformat.
				if(!popupControlContainer.IsShowing()) return;

				text = parentTextBox_.Text.Trim();
				authors = CalvaZo.StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace(text, ";|:");
				// A trailing ';' means the last name is finished, so the filter is cleared.
				if (authors.Length == 0 || text.EndsWith(";"))
				{
					location = "";
				}
				else
				{ 

					// Auto-formatting runs only while the caret is at the end, so edits in the
					// middle of the text are not rewritten.
					if (parentTextBox_.SelectionStart == parentTextBox_.Text.Length
						&& AuthorsEditor.AutoFormatNames)
					{
						extraChar = "";
						// Remembers a trailing ".", ". " or " " just typed, so it can be put back
						// after the last token is reformatted and the list rebuilt; a trailing
						// ".." does not count as ".".
						if (parentTextBox_.Text.EndsWith(".")
							&& !parentTextBox_.Text.EndsWith(".."))
							extraChar = ".";
						else if (parentTextBox_.Text.EndsWith(". ")) extraChar = ". ";
						else if (parentTextBox_.Text.EndsWith(" ")) extraChar = " ";

						formattedName = CalvaZo.StringUtils.FormatName(authors[authors.Length - 1]);

						// With no trailing character, a period added by FormatName is trimmed so
						// that one is not inserted before the user types it.
						if (extraChar == "" && formattedName.EndsWith(".")) 
							formattedName = formattedName.Trim(new char[]{'.'});

						authors[authors.Length - 1] = formattedName;
						this.AuthorList = CalvaZo.StringUtils.CreateDelimitedList(authors, "; ");

						if (!parentTextBox_.Text.EndsWith(extraChar))
							parentTextBox_.Text = parentTextBox_.Text + extraChar;

						parentTextBox_.Text = parentTextBox_.Text.Replace("..", ".");


						parentTextBox_.Focus();
						parentTextBox_.SelectionStart = parentTextBox_.Text.Length;
					}
					// When formatting ran, the filter uses the formatted last name.
					location = authors[authors.Length - 1];
				}
				if(location == "")
				{
					authorsView_.RowFilter = null;
					lbAuthors.SelectedIndex = -1;
				}
				else
				{
					// In DataView LIKE patterns *, %, [ and ] are special, so each is wrapped in
					// brackets to match literally, and quotes are doubled for the string literal.
					// Example: "O'Brien [Jr]" becomes "O''Brien [[]Jr[]]".
					rowFilterString = System.Text.RegularExpressions.Regex.Replace(location, @"(?<n>[\*\%\[\]])", "[${n}]");
					rowFilterString = System.Text.RegularExpressions.Regex.Replace(rowFilterString, "'", "''");
					
					// Leading and trailing * make this a contains match.
					authorsView_.RowFilter = "Author LIKE '*" + rowFilterString + "*'";
					if(authorsView_.Count != 0)
					{
						// Only a single match in edit mode is preselected, so Enter picks it;
						// several matches clear the selection, and with no matches it is left as
						// it was.
						if(authorsView_.Count == 1)
						{
							if(!SearchMode)
							{
								lbAuthors.SelectedIndex = 0;
							}
							else
							{
								lbAuthors.SelectedIndex = -1;
							}
						}
						else
						{
							lbAuthors.SelectedIndex = -1;
						}
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				CalvaZo.STDOUTConsole s = new CalvaZo.STDOUTConsole();
				s.Show();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void lbAuthors_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if(e.KeyValue == 13)		// carriage return
				{
					// The name is captured here because key presses go to the list, not to the
					// text box, while the list has focus.
					this.nameSelectedInListWhenReturnPressed_ = lbAuthors.Text;
					AddHighlightedAuthor();
			}
				if(e.KeyValue == 27) // Escape key
				{
					popupControlContainer.HidePopup(Syncfusion.Windows.Forms.PopupCloseType.Canceled);
					e.Handled = true;
				}
				// Delete removes the author without asking; Backspace asks for confirmation first.
				if(e.KeyValue == 46 || e.KeyValue == 8)		// delete and backspace values
				{
					DeleteSelectedAuthor(e.KeyValue == 8);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void mnuDeleteAuthor_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The context menu deletes without confirmation.
				DeleteSelectedAuthor(false);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		protected void DeleteSelectedAuthor(bool confirm)
		{
			try
			{
				// The focus target is chosen before the message box takes focus, so focus returns
				// to whichever of the list or the text box had it.
				Control controlToFocusAfterDelete = lbAuthors.Focused ? lbAuthors : parentTextBox_ as Control;

				if(!confirm || 
					(MessageBox.Show(this, "Are you sure you want to delete '" + 
					lbAuthors.Text + "'\nfrom the list of saved authors?", "Confirm", MessageBoxButtons.YesNo) ==
					DialogResult.Yes))
				{
					if(lbAuthors.SelectedIndex != -1)
					{
						// Deletes the selected author's row from the shared cache table, found by
						// the author_id bound as ValueMember, then calls UpdateCache.
						AlroNor.Caches.AuthorsCache.GetAuthorsCache().FindByauthor_id((int)lbAuthors.SelectedValue).Delete();
						AlroNor.Caches.AuthorsCache.UpdateCache();
					} 
					// Focus is restored even when nothing was selected or deleted.
					controlToFocusAfterDelete.Focus();
				} 
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
	}
}
