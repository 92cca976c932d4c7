/*
 * Looks up a book through the Amazon SOAP search service from whatever title, author, publisher
 * and ISBN the user typed, then passes the chosen result to an AddReferenceForm so it can be saved
 * as a citation. The search button builds a power query from the non-blank fields and sends it.
 * The user picks a match in an AmazonBookBrowser, and the AddReferenceForm opens on the caller's
 * data set with the book's fields and release date filled in. ParentDataSet has to be set before a
 * search. The AddReferenceForm's relabelled buttons call back into this form, either to clear the
 * fields for a new search or to close it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace BelreLix
{
	/// <summary>
	/// Summary description for AmazonLookupForm.
	/// </summary>
	public class AmazonLookupForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAuthors;
        private System.Windows.Forms.TextBox txtISBN;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtPublisher;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// Data set that new references are added to; it stays null until the caller sets
        /// ParentDataSet, and a search is refused while it is null.
        /// </summary>
        private AlroNor.AlroNorSetTM parentDataSet_;

		private System.ComponentModel.Container components = null;
		
		public AmazonLookupForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CalvaZo.IconCache.SetWindowIcon(this,CalvaZo.ElneDorIconType.Citation);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if(btnSearch!=null)btnSearch.Click -= new System.EventHandler(this.btnSearch_Click);
                if(btnClose!=null)btnClose.Click -= new System.EventHandler(this.btnClose_Click);

                // The data set given through ParentDataSet belongs to the caller, so this form
                // only drops its reference to it and the caller may keep using it.
                parentDataSet_=null;

				if(components != null)
					components.Dispose();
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtAuthors = new System.Windows.Forms.TextBox();
            this.txtISBN = new System.Windows.Forms.TextBox();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtPublisher = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(448, 90);
            this.label1.BackColor = System.Drawing.SystemColors.Desktop;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.TabIndex = 0;
            this.label1.Text = "To save time formatting references for books, just enter any of the information " +
                "below, connect to the Internet and select the search button.  ElneDor searches" +
                " Amazon.com’s extensive database and automatically formats and saves the referen" +
                "ce for future use. \r\n\r\nOnly one field is required, but the ISBN is the fastest and" +
                " most accurate and is usually found on the back cover and/or inside cover of a b" +
                "ook; dashes may be omitted.";
            // 
            // txtAuthors
            // 
            this.txtAuthors.Location = new System.Drawing.Point(128, 32);
            this.txtAuthors.Name = "txtAuthors";
            this.txtAuthors.Size = new System.Drawing.Size(312, 20);
            this.txtAuthors.TabIndex = 2;
            this.txtAuthors.Text = "";
            // 
            // txtISBN
            // 
            this.txtISBN.Location = new System.Drawing.Point(128, 80);
            this.txtISBN.Name = "txtISBN";
            this.txtISBN.Size = new System.Drawing.Size(147, 20);
            this.txtISBN.TabIndex = 5;
            this.txtISBN.Text = "";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(128, 8);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(312, 20);
            this.txtTitle.TabIndex = 1;
            this.txtTitle.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(24, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 23);
            this.label4.TabIndex = 0;
            this.label4.Text = "Full or partial title:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(24, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 23);
            this.label5.TabIndex = 0;
            this.label5.Text = "Authors:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(24, 82);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 23);
            this.label6.TabIndex = 0;
            this.label6.Text = "ISBN:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.txtPublisher);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.txtAuthors);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtTitle);
            this.panel1.Controls.Add(this.txtISBN);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Location = new System.Drawing.Point(0, 106);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(520, 112);
            this.panel1.TabIndex = 2;
            // 
            // txtPublisher
            // 
            this.txtPublisher.Location = new System.Drawing.Point(128, 56);
            this.txtPublisher.Name = "txtPublisher";
            this.txtPublisher.Size = new System.Drawing.Size(312, 20);
            this.txtPublisher.TabIndex = 4;
            this.txtPublisher.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Publisher:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnSearch
            // 
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearch.Location = new System.Drawing.Point(283, 80);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "&Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.Location = new System.Drawing.Point(365, 80);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // AmazonLookupForm
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(464, 224);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AmazonLookupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Amazon Book Search";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// Must be set before the Search button is used; the value is handed to every
        /// AddReferenceForm this form opens.
        /// </summary>
        public AlroNor.AlroNorSetTM ParentDataSet
        {
            get {return parentDataSet_;}
            set {parentDataSet_=value;}
        }


        private void btnSearch_Click(object sender, System.EventArgs e)
        {        
            try
            {
                // This throw lands in the outer catch rather than the inner ones, so a missing
                // data set is reported through ErrorReportForm instead of as a failed search.
                if(parentDataSet_==null)
                {
                    throw new Exception("You must first set ParentDataSet");
                }
                try
                {
                    // Build up power search query

                    ArrayList queryParts=new ArrayList();

                    // Each non-blank field adds one field:value part, and the ISBN is passed
                    // through ISBNValidate.strip first. Colons in the title and publisher become
                    // spaces, so a title such as "Java: An Intro" is sent as "title:Java  An
                    // Intro".
                    if(txtISBN.Text.Trim()!="")
                    {
                        queryParts.Add("asin:"+ISBNValidate.strip(txtISBN.Text.Trim()));
                    }

                    if(txtTitle.Text.Trim()!="")
                    {
                        queryParts.Add("title:"+txtTitle.Text.Trim().Replace(":"," "));
                    }

                    if(txtPublisher.Text.Trim()!="")
                    {
                        queryParts.Add("Publisher:"+txtPublisher.Text.Trim().Replace(":"," "));
                    }

                    if(txtAuthors.Text.Trim()!="")
                    {
                        // Authors are typed as a "; "-separated list, so "Smith, J; Doe, A"
                        // becomes "Author:Smith, J Doe, A".
                        queryParts.Add("Author:"+txtAuthors.Text.Trim().Replace("; ", " "));
                    }

                    StringBuilder query=new StringBuilder();

                    // Parts are wrapped in parentheses and joined with AND, giving for example
                    // "(asin:X) AND (title:Y)". With every field blank the query is an empty
                    // string and is still sent.
                    foreach(string queryPart in queryParts)
                    {
                        if(query.Length>0)
                        {
                            query.Append(" AND ");
                        }
                    
                        query.Append("("+queryPart+")");
                    }


                    // Search
                
        
                    com.amazon.soap.PowerRequest search_query = new com.amazon.soap.PowerRequest();
                    search_query.devtag      = AmazonSOAP.AmazonToken.DeveloperToken;
                    search_query.type        = "lite";
                    search_query.tag         = "YOUR_ASSOCIATE_TAG";
                    search_query.power       = query.ToString();
                    search_query.mode        = "books";
        
                    com.amazon.soap.AmazonSearchService searchService=new com.amazon.soap.AmazonSearchService();

                    
                    com.amazon.soap.ProductInfo productInfo=null;
                    
                    try
                    {
                        this.Cursor=Cursors.WaitCursor;
                        // The finally block puts the arrow cursor back even when the request
                        // throws, before the catches below show their messages.
                        productInfo = searchService.PowerSearchRequest(search_query);                        
                    }
                    finally
                    {
                        this.Cursor=Cursors.Arrow;
                    }

                    // An empty result set ends the search with a message, and nothing else is
                    // opened.
                    if (productInfo.Details.Length == 0) 
                    {
                        MessageBox.Show("No books match your search criteria","No results found!");
                        return;
                    }

                    com.amazon.soap.Details bookInfo=null;

                    if(productInfo.Details.Length>0)
                    {
                        // Matched multiple items search - So display the book browser.
                        AmazonBookBrowser frm=new AmazonBookBrowser(productInfo);
                        // The browser is owned by the containing form. Cancelling it ends the
                        // search without adding anything; otherwise its SelectedBook supplies the
                        // fields below.
                        if(frm.ShowDialog(this.FindForm())==DialogResult.Cancel)
                        {
                            return;
                        }
                        bookInfo=frm.SelectedBook;
                    }

                    // The AddReferenceForm is opened with citation kind 3, and its fields are
                    // filled before EndEdit so the values are committed to the row before the
                    // dialog shows. Its editor bound its controls while the row was empty, so
                    // NewReference builds them again to show the filled row.
                    AddReferenceForm frmAdd=new AddReferenceForm(parentDataSet_, 3);
                    frmAdd.EditingCitation.Title=bookInfo.ProductName;
                    frmAdd.EditingCitation.Publisher=bookInfo.Manufacturer;
                    frmAdd.EditingCitation.Authors=CalvaZo.StringUtils.CreateDelimitedList(bookInfo.Authors,";");
                    frmAdd.EditingCitation.Isbn=ISBNValidate.tidyWithDashes(bookInfo.Asin);
                    frmAdd.EditingCitation.EndEdit();
                    frmAdd.NewReference(3);

                    // The dialog's buttons are relabelled and moved: Cancel becomes "Cancel and
                    // New Search" and Clear becomes "Close". The handlers wired next give them
                    // those meanings by clearing this form's fields or closing it.
                    frmAdd.btnCancel.Text="Cancel and &New Search";
                    frmAdd.btnSave.Location=new Point(150,6);
                    frmAdd.btnClear.Location=new Point(230,6);
                    frmAdd.btnCancel.Location=new Point(290,6);
                    frmAdd.btnCancel.Size=new Size(150,24);
                    frmAdd.btnClear.Text="&Close";

                    frmAdd.CancelClicked += new AddReferenceForm.CancelClickedHandler(OnNewReferenceCancelClicked);
                    frmAdd.ClearClicked += new AddReferenceForm.ClearClickedHandler(OnNewReferenceClearClicked);

                    // The publication date is set through the Date_Pub date control rather than
                    // through the citation row. If the form has no such control, the throw is
                    // caught below and shown as a failed search.
                    CalvaZo.FuzzyDateParser parser=frmAdd.LookupDateControl("Date_Pub");
                    if(parser==null)
                    {
                        throw new Exception("No Date_Pub column");
                    }

                    parser.TrySetDate(bookInfo.ReleaseDate);
                    frmAdd.ShowDialog(this);
                }
                catch(System.Web.Services.Protocols.SoapException soapException)
                {
                    // A SOAP fault whose detail says there were no exact matches gets a friendly
                    // message; any other fault shows the service's own detail text.
                    if(soapException.Detail.InnerText.IndexOf("There were no exact matches for the search")!=-1)
                    {
                        MessageBox.Show("No books exactly match your search criteria.\n\nPlease try your search again.","No results found!");
                    }
                    else
                    {
                        MessageBox.Show(soapException.Detail.InnerText +"\nPlease try your search again.","Search Failed!");
                    }
                }
                catch(Exception ex)
                {
                    // Any other failure in building the query, sending the request or setting up
                    // the add dialog is shown with its full exception text.
                    MessageBox.Show("There was a problem searching on Amazon.\n\n"+ex.ToString(),"Search Failed");
                }
            }
            catch(Exception main_exp)
            {
                CalvaZo.ErrorReportForm.ShowDialog(main_exp.Message, main_exp);
            }  
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the add dialog's CancelClicked event: the four search fields are emptied so the
        /// user can start a new search in this form.
        /// </summary>
        private void OnNewReferenceCancelClicked(object sender, System.EventArgs e)
        {
            txtTitle.Clear();
            txtAuthors.Clear();
            txtISBN.Clear();
            txtPublisher.Clear();
        }
        /// <summary>
        /// The add dialog's relabelled Clear button closes this lookup form as well.
        /// </summary>
        private void OnNewReferenceClearClicked(object sender, System.EventArgs e)
        {
            Close();
        }

        
	}
}
