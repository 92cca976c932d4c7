/*
 * Hosts a multiline AuthorsTextBox for editing a "; "-separated list of author names, with an
 * author popup list supplied through its AuthorListController. AuthorList is the bindable value,
 * and its setter normalises separators and whitespace. Entering the box, or clicking at its end,
 * appends "; " so the next name can be typed. Validating reformats the names and, unless
 * SaveNewAuthorsToDatabase is false, adds them to the shared authors cache. Every change to the
 * text raises AuthorListChanged, including the editor's own rewrites.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using CalvaZo;

namespace BelreLix
{
	/// <summary>
	/// Summary description for AuthorsEditor.
	/// </summary>
	public class AuthorsEditor : System.Windows.Forms.UserControl
	{
        private AuthorsTextBox txtAuthors;
        private AuthorListController AuthorListController;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenu menuAuthors;
        private System.Windows.Forms.MenuItem mnuAutoFormat;

        private event System.EventHandler authorListChanged_;

        public AuthorsEditor()
        {
            InitializeComponent();
            // The popup control is hosted inside this editor. It exists only because
            // InitializeComponent has already enabled the controller on txtAuthors, which creates
            // the popup list; calling this before InitializeComponent would fail.
            this.Controls.Add(AuthorListController.PopupList.PopupControl);
            
        }
        protected void SaveAuthorList()
        {
            try
            {
                string[] authors=StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace(txtAuthors.Text, ";");
                AlroNor.AlroNorSetTM.authorsDataTable authorsCache=AlroNor.Caches.AuthorsCache.GetAuthorsCache();

                foreach(string author in authors)
                {
                    // Names are added one by one, and a constraint failure on a name is swallowed
                    // so it does not stop the rest. UpdateCache runs once after the loop.
                    try
                    {
                        authorsCache.AddauthorsRow(author);
                    }
                    catch(System.Data.ConstraintException){}
                }

                AlroNor.Caches.AuthorsCache.UpdateCache();
            }
            catch(Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(txtAuthors!=null)
                {
                    txtAuthors.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.txtAuthors_MouseDown);
                    txtAuthors.Validating -= new System.ComponentModel.CancelEventHandler(this.AuthorsEditor_Validating);
                    txtAuthors.TextChanged -= new System.EventHandler(this.txtAuthors_TextChanged);
                    txtAuthors.Enter -= new System.EventHandler(this.txtAuthors_Enter);

                    txtAuthors.Dispose();
                }

                if(this.AuthorListController!=null)
                {
                    this.AuthorListController.Dispose();
                }

                if(this.mnuAutoFormat!=null)mnuAutoFormat.Click -= new System.EventHandler(this.mnuAutoFormat_Click);

                // Remove handler
                if(this!=null)this.Validating -= new System.ComponentModel.CancelEventHandler(this.AuthorsEditor_Validating);

				if(components != null)
					components.Dispose();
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
            this.txtAuthors = new BelreLix.AuthorsTextBox();
            this.menuAuthors = new System.Windows.Forms.ContextMenu();
            this.mnuAutoFormat = new System.Windows.Forms.MenuItem();
            this.AuthorListController = new BelreLix.AuthorListController(this.components);
            this.SuspendLayout();
            // 
            // txtAuthors
            // 
            this.txtAuthors.ContextMenu = this.menuAuthors;
            this.txtAuthors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AuthorListController.SetEnabled(this.txtAuthors, true);
            this.txtAuthors.Location = new System.Drawing.Point(0, 0);
            this.txtAuthors.Multiline = true;
            this.txtAuthors.Name = "txtAuthors";
            this.AuthorListController.SetSearchMode(this.txtAuthors, false);
            this.txtAuthors.Size = new System.Drawing.Size(451, 43);
            this.txtAuthors.TabIndex = 2;
            this.txtAuthors.Text = "";
            this.txtAuthors.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtAuthors_MouseDown);
            this.txtAuthors.Validating += new System.ComponentModel.CancelEventHandler(this.AuthorsEditor_Validating);
            this.txtAuthors.TextChanged += new System.EventHandler(this.txtAuthors_TextChanged);
            this.txtAuthors.Enter += new System.EventHandler(this.txtAuthors_Enter);
            // 
            // menuAuthors
            // 
            this.menuAuthors.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAutoFormat});
            // 
            // mnuAutoFormat
            // 
            this.mnuAutoFormat.Checked = true;
            this.mnuAutoFormat.Index = 0;
            this.mnuAutoFormat.Text = "Autoformat Names";
            this.mnuAutoFormat.Click += new System.EventHandler(this.mnuAutoFormat_Click);
            // 
            // AuthorsEditor
            // 
            this.Controls.Add(this.txtAuthors);
            this.Name = "AuthorsEditor";
            this.Size = new System.Drawing.Size(451, 43);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.AuthorsEditor_Validating);
            this.ResumeLayout(false);

        }
		#endregion

        public override BindingContext BindingContext 
        {
            // Binding goes through the parent's context, so this control shares the parent form's
            // currency managers. Before it is parented (Mono asks when the binding is added) it
            // has none, and binds once parented.
            get 
            { 
                // Return the parent's BindingManager.
                return this.Parent != null ? this.Parent.BindingContext : null; 
            } 
        }
        
        [System.ComponentModel.Bindable(true)]
        public string AuthorList
        {
            get
            {
                return txtAuthors.Text;
            }
            set
            {
                
                string text=StringUtils.TidyList(value, ";|:", "; ");
                // Any run of whitespace, including line breaks in the multiline box, becomes one
                // space, so a name split over two lines as "Smith," and "  J" is stored as "Smith,
                // J".
                text=Regex.Replace(text,@"\s+"," ");

                txtAuthors.Text=text;
            }
        }

        /// <summary>
        /// Raised from TextChanged, so it fires for typing and also for the rewrites made by the
        /// AuthorList setter, Format, and the Enter and MouseDown handlers.
        /// </summary>
        public event System.EventHandler AuthorListChanged
        {
            add {authorListChanged_ += value;}
            remove {authorListChanged_ -= value;}
        }

        private void txtAuthors_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                if(authorListChanged_!=null)
                {
                    authorListChanged_(this, EventArgs.Empty);
                }
            }
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
        }
        /// <summary>
        /// Static, so one setting covers every AuthorsEditor in the process. Each editor's menu
        /// item starts checked, and only the clicked editor's check mark follows the change.
        /// </summary>
        private static bool autoFormatNames_=true;
        public static bool AutoFormatNames
        {
            get {return autoFormatNames_;}
            set {autoFormatNames_=value;}
        }



        /// <summary>
        /// When true, which is the default, validation adds the formatted names to the authors
        /// cache.
        /// </summary>
        public bool SaveNewAuthorsToDatabase
        {
            get{return saveNewAuthorsToDatabase_;}
            set{saveNewAuthorsToDatabase_=value;}
        }
        private bool saveNewAuthorsToDatabase_=true;

        private void mnuAutoFormat_Click(object sender, System.EventArgs e)
        {
            try
            {
                mnuAutoFormat.Checked=!mnuAutoFormat.Checked;
                AutoFormatNames=mnuAutoFormat.Checked;
            }            
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
        }

        /// <summary>
        /// Stored in the controller, which copies it into the popup list. In search mode the Enter
        /// and MouseDown handlers stop appending the "; " separator.
        /// </summary>
        public bool SearchMode
        {
            get {return this.AuthorListController.GetSearchMode(txtAuthors);}
            set {this.AuthorListController.SetSearchMode(txtAuthors, value);}
        }

        private void txtAuthors_Enter(object sender, System.EventArgs e)
        {
            try
            {

                // Outside search mode, text longer than one character gets "; " appended and the
                // caret moved to the end, so "Smith, J" becomes "Smith, J; " ready for the next
                // name.
                if (!SearchMode && txtAuthors.Text.Length > 1 && !txtAuthors.Text.EndsWith("; ")) 
                        {
                            txtAuthors.Text += "; ";
                            txtAuthors.SelectionStart =txtAuthors.Text.Length;
                            txtAuthors.ScrollToCaret();
                        }
            }
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
        }

        private void txtAuthors_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Same as on Enter, but only when the click leaves the caret already at the end of
                // the text.
                if (!SearchMode && txtAuthors.SelectionStart == txtAuthors.Text.Length && 
                    txtAuthors.Text.Length > 1 && !txtAuthors.Text.EndsWith("; "))
                {
                    txtAuthors.Text += "; ";
                    txtAuthors.SelectionStart =txtAuthors.Text.Length;
                    txtAuthors.ScrollToCaret();
                }
            }
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
        }
        /// <summary>
        /// Handles both the text box's and this control's Validating event, so it can run twice in
        /// one focus change. Format runs before the names are saved so the cache gets the
        /// reformatted spelling.
        /// </summary>
        private void AuthorsEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                this.Format();

                if(SaveNewAuthorsToDatabase)
                {
                    SaveAuthorList();
                }
            }
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
        }
        public void Format()
        {
            try
            {
                // Splits on semicolons and, if AutoFormatNames is set, rewrites each name with
                // StringUtils.FormatName. It then joins the names again with "; ", which replaces
                // the text and so raises AuthorListChanged.
                string[] authors=StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace(txtAuthors.Text, ";");

                if(AutoFormatNames)
                {
                    for(int author=0;author<authors.Length;author++) 
                    {
                        authors[author]=StringUtils.FormatName(authors[author]);
                    }
                }

                string newAuthorString=StringUtils.CreateDelimitedList(authors, "; ");
                this.txtAuthors.Text=newAuthorString;
            }
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
        }
  
	}
}
