using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Threading;
using System.Text;
using System.Data;


using CalvaZo;
using BelreLix.com.amazon.soap;//Details 
using Syncfusion.Windows.Forms.Grid;

namespace BelreLix
{
	/// <summary>
	/// Summary description for AmazonBookBrowser.
	/// </summary>
	public class AmazonBookBrowser : System.Windows.Forms.Form
	{
        #region Fields

        /// <summary>
        /// Decoded cover images keyed by medium image URL. It is filled by the loader thread and
        /// read by SetImage on the UI thread; Dispose sets it to null, which makes any loader that
        /// starts afterwards return at once.
        /// </summary>
        private System.Collections.Hashtable cachedImages_ = new Hashtable();
        private System.Data.DataTable bookDetailDtTbl;
        private Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyle;
        private bool initialized_ = false;
        /// <summary>
        /// Holds one DictionaryEntry per result (product name, result) in the same order as the
        /// table rows, so grid row N maps to index N - 1.
        /// </summary>
        private System.Collections.ArrayList details = new ArrayList();
        private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid booksFoundGrid;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn bookName;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnSelectBook;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox rtfBookDetails;
        private System.Windows.Forms.Label lblLoadingImage;
        private System.ComponentModel.Container components = null;
        private BelreLix.com.amazon.soap.Details selectedBook_;
        /// <summary>
        /// The one background loader that may be running; LoadImage stops the previous one before
        /// starting another.
        /// </summary>
        private System.Threading.Thread loadImageThread_;
        private System.Windows.Forms.Button btnByNow;

        #endregion Fields


        public AmazonBookBrowser(BelreLix.com.amazon.soap.ProductInfo pi)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			// The table has two columns; only "Key" is bound to the grid's Book Name column, while
			// "Value" holds the result's string form.
			bookDetailDtTbl  =  new DataTable();
			bookDetailDtTbl.Columns.Add("Key");
			bookDetailDtTbl.Columns.Add("Value");
			// Each result adds one list entry and one table row at the same position, keeping the
			// list and the table aligned by index.
			for(int i  =  0;i<pi.Details.Length;i++)
			{
                details.Add( new System.Collections.DictionaryEntry(pi.Details[i].ProductName, pi.Details[i]));
				DataRow dr1  = bookDetailDtTbl.NewRow();
				dr1["Key"]  =  Convert.ToString(pi.Details[i].ProductName);
				dr1["Value"]  =  Convert.ToString(pi.Details[i]);
				bookDetailDtTbl.Rows.Add(dr1);
			}				
			booksFoundGrid.DataSource  =  bookDetailDtTbl;
			// Set only after the grid is bound, so cell clicks raised while binding are ignored by
			// booksFoundGrid_CellClick.
			initialized_  =  true;
            IconCache.SetWindowIcon(this, ElneDorIconType.Search);
        }

		/// <summary>
		/// Set each time a row is displayed and read by the loader thread, SetImage and the Buy Now
		/// handler; after OK the caller reads the last displayed result from here.
		/// </summary>
		public BelreLix.com.amazon.soap.Details SelectedBook
		{
			get
			{
				return selectedBook_;
			}
			set
			{
				selectedBook_  =  value;
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                #region Cleanup pass
                // Nulling the cache lets a loader thread that is still running stop early, because
                // LoadImage_ returns when it finds no cache.
                if (cachedImages_ != null)
                    this.cachedImages_ = null; ;
                if (selectedBook_ != null)
                    selectedBook_ = null;
                if (bookDetailDtTbl != null)
                    this.bookDetailDtTbl.Dispose();
                if (this.details != null)
                    this.details = null;
                // The handlers wired in InitializeComponent are removed before the designer
                // components are disposed.
                if (this.booksFoundGrid != null)
                    this.booksFoundGrid.CellClick -= new GridCellClickEventHandler(this.booksFoundGrid_CellClick);
                if (btnSelectNone != null)
                    this.btnSelectNone.Click -= new System.EventHandler(this.btnSelectNone_Click);
                if (btnSelectBook != null)
                    this.btnSelectBook.Click -= new System.EventHandler(this.btnSelectBook_Click);
                if (this.btnByNow != null)
                    this.btnByNow.Click -= new System.EventHandler(this.OnBtnByNowClick);
                if (this != null)
                    this.Load -= new EventHandler(this.AmazonBookBrowser_Load);
                #endregion Cleanup pass

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.booksFoundGrid = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.bookName = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gridStyle = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
            this.btnSelectNone = new System.Windows.Forms.Button();
            this.btnSelectBook = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.rtfBookDetails = new System.Windows.Forms.RichTextBox();
            this.lblLoadingImage = new System.Windows.Forms.Label();
            this.btnByNow = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.booksFoundGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // booksFoundGrid
            // 
            this.booksFoundGrid.AllowDragSelectedCols = true;
            this.booksFoundGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.booksFoundGrid.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																												   this.bookName});
            this.booksFoundGrid.Location = new System.Drawing.Point(7, 8);
            this.booksFoundGrid.Name = "booksFoundGrid";
            this.booksFoundGrid.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.AlwaysVisible;
            this.booksFoundGrid.Size = new System.Drawing.Size(640, 120);
            this.booksFoundGrid.SmartSizeBox = false;
            this.booksFoundGrid.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
            this.booksFoundGrid.TabIndex = 4;
            this.booksFoundGrid.DefaultRowHeight = 20;
            this.booksFoundGrid.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.booksFoundGrid_CellClick);
            // 
            // bookName
            // 
            this.bookName.HeaderText = "Book Name";
            this.bookName.MappingName = "Key";
            this.bookName.StyleInfo.AutoSize = true;
            this.bookName.StyleInfo.BorderMargins.Bottom = 1;
            this.bookName.StyleInfo.BorderMargins.Left = 1;
            this.bookName.StyleInfo.BorderMargins.Right = 1;
            this.bookName.StyleInfo.BorderMargins.Top = 1;
            this.bookName.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None, Color.White);
            this.bookName.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            this.bookName.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None, Color.White);
            this.bookName.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            this.bookName.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
            this.bookName.StyleInfo.CellType = "Static";
            this.bookName.StyleInfo.Font.Size = 8F;
            this.bookName.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
            this.bookName.StyleInfo.TextColor = System.Drawing.Color.Black;
            this.bookName.StyleInfo.WrapText = false;
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectNone.Location = new System.Drawing.Point(208, 367);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(240, 22);
            this.btnSelectNone.TabIndex = 2;
            this.btnSelectNone.Text = "&None of these books is what I\'m looking for";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnSelectBook
            // 
            this.btnSelectBook.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectBook.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnSelectBook.Location = new System.Drawing.Point(460, 367);
            this.btnSelectBook.Name = "btnSelectBook";
            this.btnSelectBook.Size = new System.Drawing.Size(120, 22);
            this.btnSelectBook.TabIndex = 3;
            this.btnSelectBook.Text = "&Select this book";
            this.btnSelectBook.Click += new System.EventHandler(this.btnSelectBook_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(7, 140);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(190, 300);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabStop = false;
            // 
            // rtfBookDetails
            // 
            this.rtfBookDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtfBookDetails.BackColor = System.Drawing.SystemColors.Control;
            this.rtfBookDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtfBookDetails.DetectUrls = false;
            this.rtfBookDetails.Location = new System.Drawing.Point(209, 145);
            this.rtfBookDetails.Name = "rtfBookDetails";
            this.rtfBookDetails.Size = new System.Drawing.Size(367, 230);
            this.rtfBookDetails.Text = "";
            // 
            // lblLoadingImage
            // 
            this.lblLoadingImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLoadingImage.BackColor = System.Drawing.Color.White;
            this.lblLoadingImage.Location = new System.Drawing.Point(15, 310);
            this.lblLoadingImage.Name = "lblLoadingImage";
            this.lblLoadingImage.Size = new System.Drawing.Size(90, 23);
            this.lblLoadingImage.Text = "Loading Image...";
            // 
            // btnByNow
            // 
            this.btnByNow.Location = new System.Drawing.Point(208, 327);
            this.btnByNow.Name = "btnByNow";
            this.btnByNow.Size = new System.Drawing.Size(80, 22);
            this.btnByNow.TabIndex = 1;
            this.btnByNow.Text = "Buy Now";
            this.btnByNow.Click += new System.EventHandler(this.OnBtnByNowClick);
            // 
            // AmazonBookBrowser
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(650, 400);
            this.Controls.Add(this.lblLoadingImage);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnSelectNone);
            this.Controls.Add(this.btnSelectBook);
            this.Controls.Add(this.btnByNow);
            this.Controls.Add(this.rtfBookDetails);
            this.Controls.Add(this.booksFoundGrid);
            this.MinimumSize = new System.Drawing.Size(550, 280);
            this.Name = "AmazonBookBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Book Search Results";
            this.Load += new System.EventHandler(this.AmazonBookBrowser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.booksFoundGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Shows whichever grid row is current when the form first appears; if the header row is
		/// current, nothing is shown.
		/// </summary>
		private void AmazonBookBrowser_Load(object sender, System.EventArgs e)
		{
            try
            {
                DisplaySelectedBook(); 
            }
            catch (System.Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
		}

		private void DisplaySelectedBook()
		{
            try
            {
                // Row 0 is the grid header, so it is skipped; data row N reads details[N - 1]. For
                // example, with three results, clicking row 2 selects details[1].
                if (booksFoundGrid.CurrentCell.RowIndex != 0 && booksFoundGrid.CurrentCell.RowIndex - 1 != bookDetailDtTbl.Rows.Count)
                {
                    SelectedBook = (BelreLix.com.amazon.soap.Details)((DictionaryEntry)details[booksFoundGrid.CurrentCell.RowIndex - 1]).Value;

                    // The colour table's leading semicolon is entry 0, so \cf1 is black (0,0,0)
                    // and \cf2 is (0,0,128); the title is drawn bold and underlined in \cf2, and
                    // the text then returns to \cf1.
                    StringBuilder bookDetails = new StringBuilder("{\\rtf1 {\\colortbl ;\\red0\\green0\\blue0;\\red0\\green0\\blue128;\\red0\\green0\\blue255;}");
                    bookDetails.Append("\\b\\ul\\cf2 " + SelectedBook.ProductName + "\\cf1\\ulnone\\b0 ");
                    bookDetails.Append("\\par\\par ");
                    // The field values are inserted into the RTF as they stand.
                    bookDetails.Append("Author(s): " + StringUtils.CreateCommaSeparatedList(SelectedBook.Authors) + "\\par ");
                    bookDetails.Append("Publisher: " + SelectedBook.Manufacturer + "\\par ");
                    bookDetails.Append("Publication Date: " + SelectedBook.ReleaseDate + "\\par ");
                    bookDetails.Append("\\par ");
                    bookDetails.Append("ISBN: " + ISBNValidate.tidyWithDashes(SelectedBook.Asin) + "\\par ");
                    bookDetails.Append("\\par ");
                    bookDetails.Append("}");
                    rtfBookDetails.Rtf = bookDetails.ToString();
                    // The image is loaded only after SelectedBook is set, because the loader
                    // thread reads the URL from it.
                    LoadImage();
                }
            }
            catch (System.Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
		}

        private void LoadImage()
        {
            // Set the PictureBox image to null
            this.pictureBox1.Image = null;

            // Abort the background image-loading thread if needed
            if (this.loadImageThread_ != null && this.loadImageThread_.IsAlive)
            {
                // Interrupt only raises ThreadInterruptedException once the loader blocks in a
                // wait, sleep or join state. Join then holds the UI thread until that loader has
                // ended, so at most one loader runs.
                this.loadImageThread_.Interrupt();
                this.loadImageThread_.Join();
            }

            // Spin up a background thread to load this image
            this.loadImageThread_ = new Thread(new ThreadStart(LoadImage_));
            // A background thread does not keep the process alive if the form closes while a
            // download is under way.
            this.loadImageThread_.IsBackground = true;
            this.loadImageThread_.Start();
        }

        private void LoadImage_()
        {
            try
            {
                // A local copy of the reference keeps the loader working on one table even if
                // Dispose sets the field to null midway.
                Hashtable cache = this.cachedImages_;
                if (cache == null)
                {
                    return;
                }
                string url = SelectedBook.ImageUrlMedium;
                if (cache[url] == null)
                {
                    // Not already cached - set the loading label text & make sure it's shown

                    if (!this.IsDisposed && this.IsHandleCreated)
                    {
                        try
                        {
                            // BeginInvoke queues the label update on the UI thread without waiting
                            // for it, so the download starts at once.
                            this.BeginInvoke(new MethodInvoker(this.ShowLoadingLabel));
                        }
                        catch (InvalidOperationException)
                        {
                            // The form was closed before the image started loading.
                            return;
                        }
                    }
                    // Load the image
                    HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(url);

                    Stream stream = null;
                    try
                    {
                        stream = httpReq.GetResponse().GetResponseStream();
                        // GDI+ needs the source stream for as long as an image made by FromStream
                        // lives. Copying it into a new Bitmap lets both the first image and the
                        // stream be released here.
                        Image loaded = Image.FromStream(stream);
                        Image image = new Bitmap(loaded);
                        loaded.Dispose();
                        stream.Close();
                        // The write is made under a lock on the table itself.
                        lock (cache)
                        {
                            cache[url] = image;
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                        // We've been interrupted - abort quietly
                        if (stream != null)
                        {
                            // An interrupted download stores nothing, so selecting that book again
                            // starts a fresh request.
                            httpReq.Abort();
                        }

                        return;
                    }
                    catch (WebException exc)
                    {
                        // A failed request leaves no cache entry, so the next time this book is
                        // selected the download is tried again. The message only appears if the
                        // response stream had been opened.
                        if (stream != null)
                        {
                            stream.Close();
                            MessageBox.Show(exc.ToString());
                        }

                        return;
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.ToString(), "???");
                        return;
                    }
                }

                // BeginInvoke runs SetImage on the UI thread. It is also reached on a cache hit,
                // so a cached image is shown without a request. A browser closed while the image
                // loaded has nothing to show it in.
                if (!this.IsDisposed && this.IsHandleCreated)
                {
                    try
                    {
                        this.BeginInvoke(new MethodInvoker(this.SetImage));
                    }
                    catch (InvalidOperationException)
                    {
                        // The form was closed while the image was loading.
                        return;
                    }
                }
            }
            catch (System.Exception exc)
            {
                CalvaZo.ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke from the loader; it shows the label before a
        /// download that missed the cache.
        /// </summary>
        private void ShowLoadingLabel()
        {
            this.lblLoadingImage.Text = "Loading image...";
            this.lblLoadingImage.Visible = true;
        }

        public void SetImage()
        {
            try
            {
                Image image;
                // The lock is on the picture box, and the table is read under it.
                lock (this.pictureBox1)
                {
                    // This reads the book that is selected when SetImage runs, which can differ
                    // from the one whose image was just loaded; while that book's image is still
                    // loading, its own loader shows it when done.
                    image = (Image)this.cachedImages_[SelectedBook.ImageUrlMedium];
                    // A null entry means the selected book's image is not loaded yet, so the label
                    // is left as it stands.
                    if (image == null)
                        return;
                    // An image exactly one pixel wide is reported as "No image" in the label
                    // instead of being shown in the picture box.
                    if (image.Size.Width == 1)
                    {
                        this.lblLoadingImage.Text = "No image";
                        this.lblLoadingImage.Visible = true;
                    }
                    else
                    {
                        this.pictureBox1.Image = image;
                        this.lblLoadingImage.Visible = false;
                    }
                }
            }
            catch (System.Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }
		
        private void btnSelectBook_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Setting DialogResult on a form shown with ShowDialog ends the modal loop, so the
                // caller sees OK and can then read SelectedBook.
                DialogResult  =  System.Windows.Forms.DialogResult.OK;
            }
            catch (System.Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
			Close();
		}

		private void btnSelectNone_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Cancel tells the caller that none of the listed results was chosen.
                DialogResult  =  System.Windows.Forms.DialogResult.Cancel;
            }
            catch (System.Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
			Close();
		}

        private void btnViewOnAmazon_Click(object sender, System.EventArgs e)
        {

        }

        private void rtfBookDetails_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {

        }

		private void booksFoundGrid_CellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
            try
            {
                // Clicks that arrive before the constructor has bound the grid are ignored.
                if(!initialized_)
                {
                    return;
                }
                DisplaySelectedBook();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Could not launch default web browser." , "can't load page");
            }
		}
	

		void OnBtnByNowClick(object sender, EventArgs e) 
		{
            try
            {
                Uri bookUri;
                if (!Uri.TryCreate(SelectedBook.Url, UriKind.Absolute, out bookUri)
                    || (bookUri.Scheme != Uri.UriSchemeHttp && bookUri.Scheme != Uri.UriSchemeHttps))
                {
                    System.Windows.Forms.MessageBox.Show("Could not launch default web browser.", "Can't load page");
                    return;
                }
                // Passing a URL as FileName relies on shell execution to hand it to the default
                // browser. If SelectedBook is null, the exception is caught and the same message
                // is shown.
                Process process  =  new Process();
                process.StartInfo.FileName  =  bookUri.AbsoluteUri;
                process.Start();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Could not launch default web browser.", "Can't load page");
            }
		}
    }
}
