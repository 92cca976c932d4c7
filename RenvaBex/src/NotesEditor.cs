/*
 * Wraps a Tern rich-text control in a user control that serves as a note editor with a Syncfusion
 * popup menu. Menu items lead to handlers that do one of three things: send a command code to Tern
 * through TerCommand, open a dialog, or raise one of the three events for the host to act on. The
 * background picture's name is kept in Config.xml next to the executable. Loading and
 * ChangeBackGroundPicture read that name and paint the picture behind the text. The background
 * menu item copies a chosen image into the template folder, paints it, writes its name back to the
 * file and raises BkGrdPictureChanged. The LostFocus subscription is dropped when New Note is
 * clicked and restored on the next Enter, so TernLostFocus stays silent in between.
 */
#region Imports
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SubSystems.TE;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using System.Diagnostics;
using System.Xml;
using System.Text;
using System.IO;
#endregion

namespace RenvaBex
{
	/// <summary>
	/// Hosts the text control docked to fill the whole control; the public methods and properties
	/// below pass straight through to it.
	/// </summary>
	public class NotesEditor : System.Windows.Forms.UserControl
	{
		#region Constants

		/// <summary>
		/// These paths are appended to Application.StartupPath, so each begins with a backslash;
		/// the picture folder sits inside the templates folder.
		/// </summary>
		private const string CONFIG_FILE		=	"\\Config.xml";
		private const string BKGRD_TEMPLATE_PATH =	"\\Templates\\BackgroundTemplates";
		private const string TEMPLATE_PATH		=	"\\Templates";
		/// <summary>
		/// Compared with the first attribute of each child of the config root; the second attribute
		/// of the matching child holds the picture's bare file name.
		/// </summary>
		private const string BKGRD_CONFIG_KEY	=	"BkgrdFile";
		/// <summary>
		/// OpenFileDialog filter made of display text and pattern pairs separated by bars, offering
		/// .bmp and .jpg files.
		/// </summary>
		private const string BITMAP_FILE_FILTER	=	"Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg";

		/// <summary>
		/// Command codes handed to tern1.TerCommand; each menu handler or public method below sends
		/// exactly one of them.
		/// </summary>
		private const int CMD_SELECT_ALL			=	625;
		private const int CMD_CUT					=	628;
		private const int CMD_COPY					=	629;
		private const int CMD_PASTE					=	630;
		private const int CMD_UNDO					=	638;
		private const int CMD_FONT_OPTIONS			=	655;
		private const int CMD_APPLY_BULLETS			=	729;
		private const int CMD_APPLY_NUMBERING		=	748;
		private const int CMD_INCREASE_LIST_LEVEL	=	797;
		private const int CMD_DECREASE_LIST_LEVEL	=	798;

		#endregion

		#region Delegates

		public delegate void NewNoteClickedHandler ( object sender, EventArgs e );

		public delegate void TernLostFocusHandler ( object sender, EventArgs e );

		public delegate void BkGrdPictureChangedHandler ( object sender, EventArgs e );

		#endregion

		#region Events
		/// <summary>
		/// Raised by AddNewNote only after it has detached the LostFocus handler, always with
		/// EventArgs.Empty.
		/// </summary>
		public event NewNoteClickedHandler		NewNoteClicked;
		/// <summary>
		/// Raised from the text control's LostFocus, but only while OnTern1_LostFocus is
		/// subscribed; AddNewNote switches that off and OnTern1_Enter switches it back on.
		/// </summary>
		public event TernLostFocusHandler		TernLostFocus;
		/// <summary>
		/// Raised after a new background picture has been painted and its name saved to Config.xml,
		/// so a listener that rereads the file sees the new name.
		/// </summary>
		public event BkGrdPictureChangedHandler BkGrdPictureChanged;

		#endregion

		#region Controls

		#region Designer Variables

		private SubSystems.TE.Tern			tern1;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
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
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHypLnk;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmBackGrdImage;
		#endregion

		/// <summary>
		/// A new dialog is created on every background-picture click; the field keeps only the last
		/// one.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDlg;
		#endregion
		#region Variables

		/// <summary>
		/// Both ids start at -1 and are only stored and returned through ClassId and NoteId.
		/// </summary>
		private int		classId		=	-1;
		private int		noteId		=	-1;
		/// <summary>
		/// Full path of the current background picture. It is rewritten on load, by the background
		/// menu item and by ChangeBackGroundPicture, and read through BackGroundImageFile.
		/// </summary>
		private string	fileName	=	string.Empty;

		#endregion
		#region Constructors

		public NotesEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The organization center subscribes to the editor's text control while it builds itself,
			// before this control's Load.
			OrgCenterForm.txtNotes = tern1;
		}

		#endregion
		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Detaches every handler that InitializeComponent attached, each step guarded against
			// a null item.
			if(disposing)
			{
				if (tern1 != null)
				{
					tern1.LostFocus -= new System.EventHandler(OnTern1_LostFocus);
					tern1.Hypertext -= new SubSystems.TE.Tern.EventHypertext(tern1_Hypertext);
					tern1.Enter -= new System.EventHandler(OnTern1_Enter);
				}
				if (brItmNewNote != null)
				{
					brItmNewNote.Click -= new System.EventHandler(AddNewNote);
				}
				if (brItmAddFactLbl != null)
				{
					brItmAddFactLbl.Click -= new System.EventHandler(AddFactLbl);
				}
				if (brItmAddFactDesc != null)
				{
					brItmAddFactDesc.Click -= new System.EventHandler(AddFactDesc);
				}
				if (brItmCut != null)
				{
					brItmCut.Click -= new System.EventHandler(CutClick);
				}
				if (brItmCopy != null)
				{
					brItmCopy.Click -= new System.EventHandler(CopyClick);
				}
				if (brItmPaste != null)
				{
					brItmPaste.Click -= new System.EventHandler(PasteClick);
				}
				if (brItmSelectAll != null)
				{
					brItmSelectAll.Click -= new System.EventHandler(SelectAllClick);
				}
				if (brItmFont != null)
				{
					brItmFont.Click -= new System.EventHandler(FontClick);
				}
				if (brItmFormatBultsNosIncLvl != null)
				{
					brItmFormatBultsNosIncLvl.Click -= new System.EventHandler(OnBrItmFormatBultsNosIncLvlClick);
				}
				if (brItmFormatBultsNosDecLvl != null)
				{
					brItmFormatBultsNosDecLvl.Click -= new System.EventHandler(OnBrItmFormatBultsNosDecLvlClick);
				}
				if (brItmFormatBultsNos123Ctx != null)
				{
					brItmFormatBultsNos123Ctx.Click -= new System.EventHandler(brItmFormatBultsNos123_Click);
				}
				if (brItmFormatBultsNosBulletsCtx != null)
				{
					brItmFormatBultsNosBulletsCtx.Click -= new System.EventHandler(brItmFormatBultsNosBullets_Click);
				}
				if (brItmHypLnk != null)
				{
					brItmHypLnk.Click -= new System.EventHandler(InsertHyperlinkClick);
				}
				if (brItmBackGrdImage != null)
				{
					brItmBackGrdImage.Click -= new System.EventHandler(OnBrItmBackGrdImageClick);
				}

				// The container owns the popup menu, the menus manager and the image list, so
				// disposing it releases them.
				if(components != null)
				{
					components.Dispose();
				}
			}
			this.Events.Dispose();
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SubSystems.TE.Tern.TerSetLicenseKey("XXXXX-XXXXX-XXXXX");
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NotesEditor));
			this.tern1 = new SubSystems.TE.Tern();
			this.popupMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu(this.components);
			this.popupMenusManager = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager(this.components);
			this.prntBrItmEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmNewNote = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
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
			this.brItmBackGrdImage = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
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
			this.tern1.HorzScrollBar = false;
			this.tern1.HtmlAddOnKey = "";
			this.tern1.InServer = false;
			this.tern1.InWebPage = false;
			this.tern1.Location = new System.Drawing.Point(0, 0);
			this.tern1.Name = "tern1";
			this.tern1.PageMode = true;
			this.tern1.PrintViewMode = true;
			this.tern1.ReadOnlyMode = false;
			this.tern1.RTFOutput = true;
			this.tern1.ShowRuler = false;
			this.tern1.ShowStatusBar = false;
			this.tern1.ShowToolBar = false;
			this.tern1.Size = new System.Drawing.Size(292, 266);
			this.tern1.SpellTimeKey = "";
			this.tern1.TabIndex = 0;
			this.tern1.TernKey = @"""XXXXX-XXXXX-XXXXX""";
			this.tern1.Text = "tern1";
			this.tern1.UseWindow = true;
			this.tern1.VertScrollBar = true;
			this.tern1.WordWrap = true;
			this.tern1.LostFocus += new System.EventHandler(this.OnTern1_LostFocus);
			this.popupMenusManager.SetXPContextMenu(this.tern1, this.popupMenu);
			this.tern1.Hypertext += new SubSystems.TE.Tern.EventHypertext(this.tern1_Hypertext);
			this.tern1.Enter += new System.EventHandler(this.OnTern1_Enter);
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
																									   this.brItmBackGrdImage});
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
			this.brItmNewNote.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.N)));
			this.brItmNewNote.Text = "New &Note";
			this.brItmNewNote.Click += new System.EventHandler(this.AddNewNote);
			// 
			// brItmAddFactLbl
			// 
			this.brItmAddFactLbl.CategoryIndex = 2;
			this.brItmAddFactLbl.ID = "Add Fact Label";
			this.brItmAddFactLbl.ImageIndex = 1;
			this.brItmAddFactLbl.ImageList = this.imageList1;
			this.brItmAddFactLbl.MergeOrder = 11;
			this.brItmAddFactLbl.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.L)));
			this.brItmAddFactLbl.Text = "Add Fact &Label";
			this.brItmAddFactLbl.Click += new System.EventHandler(this.AddFactLbl);
			// 
			// brItmAddFactDesc
			// 
			this.brItmAddFactDesc.CategoryIndex = 2;
			this.brItmAddFactDesc.ID = "Add Fact Description";
			this.brItmAddFactDesc.ImageIndex = 1;
			this.brItmAddFactDesc.ImageList = this.imageList1;
			this.brItmAddFactDesc.MergeOrder = 11;
			this.brItmAddFactDesc.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.D)));
			this.brItmAddFactDesc.Text = "Add Fact &Description";
			this.brItmAddFactDesc.Click += new System.EventHandler(this.AddFactDesc);
			// 
			// brItmCut
			// 
			this.brItmCut.CategoryIndex = 2;
			this.brItmCut.ID = "Cut";
			this.brItmCut.ImageIndex = 2;
			this.brItmCut.ImageList = this.imageList1;
			this.brItmCut.MergeOrder = 11;
			this.brItmCut.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.X)));
			this.brItmCut.Text = "Cu&t";
			this.brItmCut.Click += new System.EventHandler(this.CutClick);
			// 
			// brItmCopy
			// 
			this.brItmCopy.CategoryIndex = 2;
			this.brItmCopy.ID = "Copy";
			this.brItmCopy.ImageIndex = 3;
			this.brItmCopy.ImageList = this.imageList1;
			this.brItmCopy.MergeOrder = 11;
			this.brItmCopy.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.C)));
			this.brItmCopy.Text = "&Copy";
			this.brItmCopy.Click += new System.EventHandler(this.CopyClick);
			// 
			// brItmPaste
			// 
			this.brItmPaste.CategoryIndex = 2;
			this.brItmPaste.ID = "Paste";
			this.brItmPaste.ImageIndex = 4;
			this.brItmPaste.ImageList = this.imageList1;
			this.brItmPaste.MergeOrder = 11;
			this.brItmPaste.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.V)));
			this.brItmPaste.Text = "&Paste";
			this.brItmPaste.Click += new System.EventHandler(this.PasteClick);
			// 
			// brItmSelectAll
			// 
			this.brItmSelectAll.CategoryIndex = 2;
			this.brItmSelectAll.ID = "SelectAll";
			this.brItmSelectAll.MergeOrder = 11;
			this.brItmSelectAll.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.A)));
			this.brItmSelectAll.Text = "Select &All";
			this.brItmSelectAll.Click += new System.EventHandler(this.SelectAllClick);
			// 
			// brItmFont
			// 
			this.brItmFont.CategoryIndex = 2;
			this.brItmFont.ID = "Font";
			this.brItmFont.ImageIndex = 5;
			this.brItmFont.ImageList = this.imageList1;
			this.brItmFont.MergeOrder = 11;
			this.brItmFont.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.F)));
			this.brItmFont.Text = "&Font..";
			this.brItmFont.Click += new System.EventHandler(this.FontClick);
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
			this.brItmFormatBultsNosIncLvl.Click += new System.EventHandler(this.OnBrItmFormatBultsNosIncLvlClick);
			// 
			// brItmFormatBultsNosDecLvl
			// 
			this.brItmFormatBultsNosDecLvl.CategoryIndex = 4;
			this.brItmFormatBultsNosDecLvl.ID = "Decrease Level";
			this.brItmFormatBultsNosDecLvl.Text = "Decrease Level";
			this.brItmFormatBultsNosDecLvl.Click += new System.EventHandler(this.OnBrItmFormatBultsNosDecLvlClick);
			// 
			// brItmFormatBultsNos123Ctx
			// 
			this.brItmFormatBultsNos123Ctx.CategoryIndex = 4;
			this.brItmFormatBultsNos123Ctx.ID = "1, 2, 3";
			this.brItmFormatBultsNos123Ctx.ImageIndex = 9;
			this.brItmFormatBultsNos123Ctx.ImageList = this.imageList1;
			this.brItmFormatBultsNos123Ctx.Text = "1, 2, 3";
			this.brItmFormatBultsNos123Ctx.Click += new System.EventHandler(this.brItmFormatBultsNos123_Click);
			// 
			// brItmFormatBultsNosBulletsCtx
			// 
			this.brItmFormatBultsNosBulletsCtx.CategoryIndex = 4;
			this.brItmFormatBultsNosBulletsCtx.ID = "Bullets";
			this.brItmFormatBultsNosBulletsCtx.ImageIndex = 7;
			this.brItmFormatBultsNosBulletsCtx.ImageList = this.imageList1;
			this.brItmFormatBultsNosBulletsCtx.Text = "Bullets";
			this.brItmFormatBultsNosBulletsCtx.Click += new System.EventHandler(this.brItmFormatBultsNosBullets_Click);
			// 
			// brItmHypLnk
			// 
			this.brItmHypLnk.CategoryIndex = 2;
			this.brItmHypLnk.ID = "Hyperlink";
			this.brItmHypLnk.ImageIndex = 8;
			this.brItmHypLnk.ImageList = this.imageList1;
			this.brItmHypLnk.MergeOrder = 11;
			this.brItmHypLnk.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.H)));
			this.brItmHypLnk.Text = "&Hyperlink..";
			this.brItmHypLnk.Click += new System.EventHandler(this.InsertHyperlinkClick);
			// 
			// brItmBackGrdImage
			// 
			this.brItmBackGrdImage.CategoryIndex = 2;
			this.brItmBackGrdImage.ID = "BackGroundImage";
			this.brItmBackGrdImage.MergeOrder = 11;
			this.brItmBackGrdImage.Shortcut = ((System.Windows.Forms.Shortcut)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
				| System.Windows.Forms.Keys.G)));
			this.brItmBackGrdImage.Text = "Set BackgroundIma&ge...";
			this.brItmBackGrdImage.Click += new System.EventHandler(this.OnBrItmBackGrdImageClick);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// NotesEditor
			// 
			this.Controls.Add(this.tern1);
			this.Name = "NotesEditor";
			this.Size = new System.Drawing.Size(292, 266);
			this.Load += new System.EventHandler(this.OnNotesEditorLoad);
			this.ResumeLayout(false);
		}
		#endregion
		#region Event handlers

		private void OnNotesEditorLoad(object sender, EventArgs e)
		{
			// OrgCenterForm.txtNotes is static and is set again here, so it points at whichever
			// editor loaded last.
			OrgCenterForm.txtNotes = tern1;

			string imgFile = string.Empty;
			//Get the Backgroung file name from the config file			
			XmlTextReader xmlReader	= new XmlTextReader ( Application.StartupPath + CONFIG_FILE );
			// With no resolver, external DTDs or entities named in the config are not fetched.
			xmlReader.XmlResolver	= null;
			XmlDocument	xmlDoc	= new XmlDocument(  );
			xmlDoc.Load(xmlReader);
			xmlReader.Close();
			XmlElement root = xmlDoc.DocumentElement;  
			
			foreach (XmlNode node in root.ChildNodes)
			{
				// Each child of the root is expected to carry at least two attributes. The first
				// child that matches wins and the loop stops.
				if(node.Attributes[0].InnerXml == BKGRD_CONFIG_KEY)
				{
					imgFile = node.Attributes[1].Value;
					break;
				}
			}	

			//Get the bitmap file name
			fileName = Application.StartupPath + BKGRD_TEMPLATE_PATH + "\\" +imgFile;

			// Example: imgFile sky.bmp gives StartupPath\Templates\BackgroundTemplates\sky.bmp.
			// With no matching child, imgFile stays empty and the path ends at the folder.
			// TerInsertPictureFile returns a picture id that TerSetBkPictId then uses for the
			// background.
			int id = tern1.TerInsertPictureFile(fileName, true, 0, false);
			tern1.TerSetBkPictId(id, 0, true);					
		}

		protected void AddNewNote ( object sender, EventArgs args )
		{
			try
			{
				// Detaching first keeps TernLostFocus from firing while the host reacts to the new
				// note; OnTern1_Enter attaches it again.
				tern1.LostFocus -= new System.EventHandler(OnTern1_LostFocus);
				if ( this.NewNoteClicked != null )
				{
					NewNoteClicked.Invoke ( this, EventArgs.Empty );
				}
			}
			catch ( Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while adding new note", exc );
			}
		}

		protected void AddFactLbl ( object sender, EventArgs args )
		{
			try
			{
				// A fresh InfoManagerForm is made per click. The current selection becomes the
				// fact's label, with an empty description.
				FenveRix.InfoManagerForm infoManager = new FenveRix.InfoManagerForm ();
				infoManager.AddNewFact ( 1, tern1.TerGetTextSel (), string.Empty );
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while adding new note", exc );
			}
		}

		protected void AddFactDesc ( object sender, EventArgs args )
		{
			try
			{
				FenveRix.InfoManagerForm infoManager = new FenveRix.InfoManagerForm ();
				// Same as AddFactLbl, except the selection goes into the description slot and the
				// label is left empty.
				infoManager.AddNewFact ( 1, string.Empty, tern1.TerGetTextSel () );
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while adding new note", exc );
			}
		}

		/// <summary>
		/// The click handlers only forward to the public methods of the same name, so menu clicks
		/// and direct calls share one path.
		/// </summary>
		protected void CutClick ( object sender, EventArgs args )
		{
			Cut ();
		}

		public void Cut ()
		{
			try
			{
				// Errors from the control are shown in the error report dialog rather than passed
				// up to the caller.
				tern1.TerCommand ( CMD_CUT );
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while cutting the text ", exc );
			}
		}

		protected void CopyClick ( object sender, EventArgs args )
		{
			Copy ();
		}

		public void Copy ()
		{
			try
			{
				tern1.TerCommand (CMD_COPY);
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while copying", exc );
			}
		}

		protected void PasteClick ( object sender, EventArgs args )
		{
			Paste ();
		}

		public void Paste ()
		{
			try
			{
				tern1.TerCommand (CMD_PASTE);
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while adding new note", exc );
			}
		}

		protected void SelectAllClick ( object sender, EventArgs args )
		{
			SelectAll ();
		}

		public void SelectAll ()
		{
			try
			{
				tern1.TerCommand (CMD_SELECT_ALL);
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while adding new note", exc );
			}
		}

		public void UndoTern ()
		{
			try
			{
				tern1.TerCommand ( CMD_UNDO );
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while adding new note", exc );
			}
		}

		private void FontClick ( object sender, EventArgs e )
		{
			try
			{
				tern1.TerCommand ( CMD_FONT_OPTIONS );
			}
			catch(Exception exc )
			{
				CalvaZo.ErrorReportForm.ShowDialog ( "Error while giving new font to text", exc );
			}
		}
	
		/// <summary>
		/// Unlike the other commands, the list-level handlers have no try block, so an exception
		/// from TerCommand goes up to the menu's caller.
		/// </summary>
		private void OnBrItmFormatBultsNosIncLvlClick(object sender, EventArgs e)
		{
			tern1.TerCommand ( CMD_INCREASE_LIST_LEVEL );
		}

		private void OnBrItmFormatBultsNosDecLvlClick(object sender, EventArgs e)
		{
			tern1.TerCommand ( CMD_DECREASE_LIST_LEVEL );
		}

		private void brItmFormatBultsNosBullets_Click(object sender, EventArgs e)
		{
			try
			{
				tern1.TerCommand ( CMD_APPLY_BULLETS  );
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog (exc.Message,exc);
			}
		}

		private void brItmFormatBultsNos123_Click(object sender, EventArgs e)
		{
			try
			{
				tern1.TerCommand ( CMD_APPLY_NUMBERING  );
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog (exc.Message,exc);
			}
		}		

		private void InsertHyperlinkClick(object sender, EventArgs e)
		{
			try
			{
				// The popup supplies LinkText and LinkTarget; nothing is inserted unless the popup
				// closes with OK.
				CalvaZo.HyperLinkPopUp frmHpyrlink = new CalvaZo.HyperLinkPopUp();
				frmHpyrlink.StartPosition = FormStartPosition.CenterParent;
				if ( frmHpyrlink.ShowDialog () == DialogResult.OK )
				{
					tern1.TerInsertHyperlink( frmHpyrlink.LinkText, frmHpyrlink.LinkTarget, 0, true );
				}
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog (exc.Message,exc);
			}
		}

		/// <summary>
		/// Runs when a hyperlink in the text is activated; link.code holds its target.
		/// </summary>
		private void tern1_Hypertext(object Sender, ref SubSystems.TE.tc.StrHyperlink link)
		{
			// The process is prepared before the target is checked, and it is started only for a
			// web address or an existing file.
			Process process			=	new Process();
			// Mono's shell execute stops short of xdg-open: there xdg-open is given the link.
			process.StartInfo = Type.GetType("Mono.Runtime") == null ? new ProcessStartInfo(link.code) : new ProcessStartInfo("xdg-open", "\"" + link.code + "\"");
			 
			// Only the trimmed copy is used for the prefix test; File.Exists and the process get
			// link.code unchanged. Backslash forms such as http:\\host pass the test as well.
			string linkText		=	link.code.Trim();

			//Check for the URL
			if( linkText.StartsWith("http://") || linkText.StartsWith("http:\\\\") || linkText.StartsWith("https://") || linkText.StartsWith("https:\\\\") )
			{
				process.Start();
			}
			else if(File.Exists(link.code))
			{
				process.Start();
			}
			else
			{
				// Any other target that is not an existing file only gets an error box, and
				// nothing is started.
				MessageBox.Show ( "Specified File Not Exits.It may be deleted / moved from its original location.","Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Lets the user pick a bitmap or JPEG, keeps a copy under the background template folder,
		/// and makes it the background both here and in Config.xml.
		/// </summary>
		private void OnBrItmBackGrdImageClick(object sender, EventArgs e)
		{
			openFileDlg		=	new OpenFileDialog ();
			openFileDlg.InitialDirectory	=	Application.StartupPath + BKGRD_TEMPLATE_PATH;

			//Create the backgroud picture template folder if it doesnt exists
			if (!Directory.Exists(Application.StartupPath + TEMPLATE_PATH))
			{
				// If Templates is missing, its subfolder must be missing too, so both are created;
				// otherwise only the subfolder is checked.
				Directory.CreateDirectory(Application.StartupPath + TEMPLATE_PATH);
				Directory.CreateDirectory(Application.StartupPath + BKGRD_TEMPLATE_PATH);			
			}
			else if(!Directory.Exists(Application.StartupPath + BKGRD_TEMPLATE_PATH))
			{
				Directory.CreateDirectory(Application.StartupPath + BKGRD_TEMPLATE_PATH);			
			}
			openFileDlg.Filter				=	BITMAP_FILE_FILTER;			
			DialogResult result = openFileDlg.ShowDialog();
			if(result == DialogResult.OK)
			{						
				//Copy the image file to the above folder
				string orgPath = openFileDlg.FileName;
				// Splitting on both separators leaves the bare file name last: C:\pics\sky.jpg
				// gives sky.jpg.
				string[] path= orgPath.Split('\\', '/');
				string fileNa= path[path.Length-1];
				// A file of that name already in the template folder is left as it is, and that
				// existing copy becomes the background.
				if(!File.Exists(openFileDlg.InitialDirectory+"\\"+fileNa))
				{
					File.Copy(openFileDlg.FileName,openFileDlg.InitialDirectory+"\\"+fileNa ,true);
				}
			
				fileName = openFileDlg.InitialDirectory+"\\"+fileNa;

				int id = tern1.TerInsertPictureFile(fileName, true, 0, false);
				tern1.TerSetBkPictId(id, 0, true);								
			

				//Get the Backgroung file name from the config file			
				XmlTextReader xmlReader	= new XmlTextReader ( Application.StartupPath + CONFIG_FILE );
				xmlReader.XmlResolver	= null;
				XmlDocument	xmlDoc	= new XmlDocument(  );
				xmlDoc.Load(xmlReader);
				XmlElement root = xmlDoc.DocumentElement;  
				
				foreach (XmlNode node in root.ChildNodes)
				{
					// Same lookup as on load, but here the matching child's second attribute is
					// overwritten with the bare name, not the full path.
					if(node.Attributes[0].InnerXml == BKGRD_CONFIG_KEY)
					{
						node.Attributes[1].Value = fileNa;
						break;
					}
				}	
				xmlReader.Close();

				//Save the document
				XmlTextWriter xmlWriter = new XmlTextWriter ( Application.StartupPath + CONFIG_FILE, Encoding.UTF8 );
				// The whole document is written back over Config.xml in UTF-8 before the event
				// fires, so listeners that reread the file see the change.
				xmlDoc.Save(xmlWriter);
				//Close the file		
				xmlWriter.Close();
				if ( this.BkGrdPictureChanged != null )
				{
					BkGrdPictureChanged.Invoke ( this, EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// Forwards the text control's LostFocus as TernLostFocus, with this control as the sender.
		/// </summary>
		private void OnTern1_LostFocus ( object sender, System.EventArgs e )
		{
			try
			{
				if ( this.TernLostFocus != null )
				{
					TernLostFocus.Invoke ( this, EventArgs.Empty );
				}
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog (exc.Message,exc);
			}
		}

		private void OnTern1_Enter ( object sender, System.EventArgs e)
		{
			try
			{
				// Removing before adding keeps exactly one subscription, however many times the
				// control is entered.
				tern1.LostFocus -= new System.EventHandler(OnTern1_LostFocus);
				tern1.LostFocus += new System.EventHandler(OnTern1_LostFocus);
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog (exc.Message, exc);
			}	
		}
		#endregion
		#region Properties
		/// <summary>
		/// Passes through to the text control's RTFOutput flag.
		/// </summary>
		public bool RTFOutput
		{
			get
			{
				return  tern1.RTFOutput;
			}
			set
			{
				tern1.RTFOutput = value;
			}
		}

		/// <summary>
		/// True when the text control or any control inside it has focus.
		/// </summary>
		public bool HasFocus
		{
			get
			{
				return tern1.ContainsFocus;
			}
		}

		#region ClassId

		public int ClassId
		{
			get
			{
				return classId;
			}
			set
			{
				classId = value;
			}
		}

		#endregion
		#region NoteId

		public int NoteId
		{
			get
			{
				return noteId;
			}
			set
			{
				noteId = value;
			}
		}

		#endregion
		#region RTF

		/// <summary>
		/// Gets and sets the text control's Data, which holds the document content.
		/// </summary>
		public string RTF
		{
			get
			{
				return tern1.Data;
			}
			set
			{
				tern1.Data = value;
			}
		}

		#endregion
		#region BackGroundImageFile

		/// <summary>
		/// Returns the full path held in fileName.
		/// </summary>
		public string BackGroundImageFile
		{
			get
			{
				return fileName;
			}
			set
			{
				
			}
		}
		#endregion
		#endregion
		#region Methods

		public void SetFocus()
		{
			tern1.Focus ();
		}

		/// <summary>
		/// Passes the search text, replacement, flags and position range unchanged to
		/// TerSearchReplace2.
		/// </summary>
		public void ReplaceString(string searchStr, string replaceStr, int flags, int startPos, int endPos )
		{
			tern1.TerSearchReplace2 ( searchStr, replaceStr, flags, startPos, endPos );
		}

		/// <summary>
		/// Rereads the background name from Config.xml and repaints it using the same steps as on
		/// load, so an editor can pick up a name that another editor saved.
		/// </summary>
		public void ChangeBackGroundPicture ()
		{
			//Get the Backgroung file name from the config file
			string imgFile = string.Empty;
			
			XmlTextReader xmlReader	= new XmlTextReader ( Application.StartupPath + CONFIG_FILE );
			xmlReader.XmlResolver	= null;
			XmlDocument	xmlDoc	= new XmlDocument(  );
			xmlDoc.Load(xmlReader);
			xmlReader.Close();
			XmlElement root = xmlDoc.DocumentElement;  
			
			foreach (XmlNode node in root.ChildNodes)
			{
				if(node.Attributes[0].InnerXml == BKGRD_CONFIG_KEY)
				{
					imgFile = node.Attributes[1].Value;
					break;
				}
			}	

			//Get the bitmap file name
			fileName = Application.StartupPath + BKGRD_TEMPLATE_PATH + "\\" +imgFile;

			int id = tern1.TerInsertPictureFile(fileName, true, 0, false);
			tern1.TerSetBkPictId(id, 0, true);					
		}

		#endregion
	}
}
