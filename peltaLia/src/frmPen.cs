/*
 * Imports note files from a pen scanner over a COM port, lists them, shows the chosen note's text,
 * and lets the user copy selected text into fact or reference entry forms or pass it on as notes.
 * Import reads the port number from Config.xml in the program folder, has ScannerInterface list
 * the pen's files, then fills the list view from ListFiles.txt. Clicking a row fetches that note
 * into a .txt file through ScannerInterface.GetNote, shows it and caches it in the row's Tag. The
 * Facts and References buttons swap an embedded form into the lower panel and switch the text
 * box's context menu, whose per-control items copy the selection into that form's fields.
 * comPortNo and selFileName are shared state, so a row can only be fetched with the port set by
 * the last import.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;


using AlroNor;
using FenveRix;
using BelreLix;
using CalvaZo;
using System.Xml;
using System.Text;
using System.IO;


namespace peltaLia
{
	public class frmPen : System.Windows.Forms.Form
	{
		#region Initialize
		/// <summary>
		/// Appended to Application.StartupPath, so the leading backslash supplies the path
		/// separator.
		/// </summary>
		private const string CONFIG_FILE = "\\Config.xml";
		#region UI Fields

		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private FactDialogForm factsPopUp;
		private AddReferenceForm referencePopUp;
		private ctlhelp hlpControl1;
		private System.Windows.Forms.ContextMenu notesCtxMenu;
		private System.Windows.Forms.MenuItem saveNotesMnuItm;
		private System.Windows.Forms.MenuItem saveDocMnuItm;
		private System.Windows.Forms.ContextMenu factCtxMnu;
		private System.Windows.Forms.MenuItem factLblMnuItm;
		private System.Windows.Forms.MenuItem factDescMnuItm;
		private System.Windows.Forms.MenuItem factDateMnuItm;
		private System.Windows.Forms.ContextMenu referenceCtxMnu;
		private System.Windows.Forms.ListView filesListView;
		private System.Windows.Forms.Panel dynamicCtrlsPnl;
		private HSplitter hSplitter;
		private HSplitter mailSplitter;
		private System.Windows.Forms.Panel controlsPnl;
		private System.Windows.Forms.Button importBtn;
		private System.Windows.Forms.Button helpBtn;
		private System.Windows.Forms.Button deleteBtn;
		private System.Windows.Forms.Button referenceBtn;
		private System.Windows.Forms.Button factBtn;
		private System.Windows.Forms.RichTextBox dataRTFBox;
		private CalvaZo.SectionHeader sectionHeading;
		private System.ComponentModel.Container components = null;
		
		#endregion
		#region member fields
		/// <summary>
		/// Name (second column) of the last clicked row; the delete handler requires it to be
		/// non-empty and clears it after a delete.
		/// </summary>
		private string selFileName=string.Empty;
		/// <summary>
		/// Set on each import from the config file; -1 means no port was found, and row clicks
		/// reuse whatever the last import left.
		/// </summary>
		private short comPortNo=-1;
        /// <summary>
        /// The bool in NotesEventArgs is true when raised from "Save to Notes" and false from "Save
        /// to Document".
        /// </summary>
        public delegate void SaveNotesSelectedHandler(object sender, CalvaZo.NotesEventArgs e);
        public event SaveNotesSelectedHandler SaveNotesSelected;
		#endregion
		public frmPen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The notes menu is the default; showing the fact or reference form swaps it, and
			// disposing either form restores it.
			this.dataRTFBox.ContextMenu =notesCtxMenu;
		}
		#endregion
		#region Dispose
		/// <summary>
		/// Handlers are detached before each popup is disposed, so OnFactControlsDisposed and
		/// OnReferenceControlsDisposed do not run during teardown.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				#region Unregister Events
				if(this.filesListView!=null)
				{
					this.filesListView.Click-=new System.EventHandler(this.listViewClick);
				}
				if(this.factsPopUp!=null)
				{
					this.factsPopUp.Disposed-=new EventHandler(this.OnFactControlsDisposed);
					this.factsPopUp.CtrlAdded-=new NewControlAddedHandler(this.OnFactsPopUpCtrlAdded);
					this.factsPopUp.CollectionChanged-=new FactDialogForm.CollectionChangedHandler(this.OnFactsPopUpCollectionChanged);

					this.factsPopUp.Dispose();
				}
				if(this.referencePopUp!=null)
				{
					this.referencePopUp.Disposed-=new EventHandler(this.OnReferenceControlsDisposed);
					this.referencePopUp.CtrlAdded-=new NewControlAddedHandler(this.OnReferencePopUpCtrlAdded);
					this.referencePopUp.ReferenceTypeChanged-=new AddReferenceForm.ReferenceTypeChangedHandler(this.OnReferencePopUpReferenceTypeChanged);
					this.referencePopUp.Dispose();
				}
				if(this.saveNotesMnuItm!=null)
				{
					this.saveNotesMnuItm.Click-=new System.EventHandler(this.OnSaveNotesMnuItmClick);
				}
				if(this.saveDocMnuItm!=null)
				{
					this.saveDocMnuItm.Click-=new System.EventHandler(this.OnSaveDocMnuItmClick);
				}
				if(this.factLblMnuItm!=null)
				{
					this.factLblMnuItm.Click-=new System.EventHandler(this.OnFactLblMnuItmClick);
				}
				if(this.factDateMnuItm!=null)
				{
					this.factDateMnuItm.Click-=new System.EventHandler(this.OnFactDateMnuItmClick);
				}
				if(this.factDescMnuItm!=null)
				{
					this.factDescMnuItm.Click-=new System.EventHandler(this.OnFactDescMnuItmClick);
				}
				if(this.importBtn!=null)
				{
					this.importBtn.Click-=new System.EventHandler(this.OnimportBtnClick);
				}
				if(this.helpBtn!=null)
				{
					this.helpBtn.Click-=new System.EventHandler(this.OnhelpBtnClick);
				}
				if(this.referenceBtn!=null)
				{
					this.referenceBtn.Click-=new System.EventHandler(this.OnreferenceBtnClick);
				}
				if(this.factBtn!=null)
				{
					this.factBtn.Click-=new System.EventHandler(this.OnfactBtnClick);
				}
				if(this.deleteBtn!=null)
				{
					this.deleteBtn.Click-=new System.EventHandler(this.OndeleteBtn_Click);
				}
				#endregion
				#region Disposing
				if(this.hlpControl1!=null)
				{
					this.hlpControl1.Dispose();
				}
				if(this.hSplitter!=null)
				{
					this.hSplitter.Dispose();
				}
				if(this.mailSplitter!=null)
				{
					this.mailSplitter.Dispose();
				}
				if(this.sectionHeading!=null)
				{
					this.sectionHeading.Dispose();
				}
				#endregion
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		/// <summary>
		/// hSplitter divides the file list from mailSplitter, which divides the text box from the
		/// dynamic panel; buttons dock left and the heading top. Both popups are built here but
		/// enter the panel only when their button is clicked.
		/// </summary>
		void InitializeComponent()
		{
			ResourceManager objProjResMgr = new ResourceManager(typeof(frmPen));
			this.filesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.dynamicCtrlsPnl = new System.Windows.Forms.Panel();
			this.factsPopUp= new FactDialogForm();
			this.referencePopUp = new AddReferenceForm(new AlroNorSetTM(),3);
			this.hlpControl1= new ctlhelp();
			this.notesCtxMenu = new System.Windows.Forms.ContextMenu();
			this.saveNotesMnuItm = new System.Windows.Forms.MenuItem();
			this.saveDocMnuItm = new System.Windows.Forms.MenuItem();
			this.factCtxMnu = new System.Windows.Forms.ContextMenu();
			this.factLblMnuItm = new System.Windows.Forms.MenuItem();
			this.factDateMnuItm = new System.Windows.Forms.MenuItem();
			this.factDescMnuItm = new System.Windows.Forms.MenuItem();
			this.referenceCtxMnu = new System.Windows.Forms.ContextMenu();
			this.controlsPnl = new System.Windows.Forms.Panel();
			this.importBtn = new System.Windows.Forms.Button();
			this.helpBtn = new System.Windows.Forms.Button();
			this.deleteBtn = new System.Windows.Forms.Button();
			this.referenceBtn = new System.Windows.Forms.Button();
			this.factBtn = new System.Windows.Forms.Button();
			this.dataRTFBox = new System.Windows.Forms.RichTextBox();
			this.sectionHeading = new CalvaZo.SectionHeader();
			this.filesListView.SuspendLayout();
			this.dynamicCtrlsPnl.SuspendLayout();
			this.controlsPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// filesListView
			// 
			this.filesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader1,
																							 this.columnHeader2,
																							 this.columnHeader3});
			this.filesListView.Dock = System.Windows.Forms.DockStyle.Top;
			this.filesListView.FullRowSelect = true;
			this.filesListView.GridLines = true;
			this.filesListView.HideSelection = false;
			this.filesListView.Location = new System.Drawing.Point(0, 0);
			this.filesListView.MultiSelect = false;
			this.filesListView.Name = "filesListView";
			this.filesListView.Size = new System.Drawing.Size(750, 112);
			this.filesListView.TabIndex = 0;
			this.filesListView.View = System.Windows.Forms.View.Details;
			this.filesListView.Click += new System.EventHandler(this.listViewClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Date";
			this.columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "File Name";
			this.columnHeader2.Width = 550;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "File Size";
			this.columnHeader3.Width = 100;
			// 
			// dynamicCtrlsPnl
			// 
			this.dynamicCtrlsPnl.BackgroundImage = ((System.Drawing.Image)(objProjResMgr.GetObject("dynamicCtrlsPnl.BackgroundImage")));
			this.dynamicCtrlsPnl.Location = new System.Drawing.Point(0, 112);
			this.dynamicCtrlsPnl.Name = "dynamicCtrlsPnl";
			this.dynamicCtrlsPnl.Size = new System.Drawing.Size(800, 300);
			this.dynamicCtrlsPnl.TabIndex = 11;
			this.dynamicCtrlsPnl.AutoScroll = true;
			this.dynamicCtrlsPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// factsPopUp
			// 
			this.factsPopUp.BackgroundImage = ((System.Drawing.Image)(objProjResMgr.GetObject("factsPopUp.BackgroundImage")));
			this.factsPopUp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.factsPopUp.Location = new System.Drawing.Point(0, 0);
			this.factsPopUp.Name = "factsPopUp";
			this.factsPopUp.Size = new System.Drawing.Size(312, 488);
			this.factsPopUp.TabIndex = 0;
			this.factsPopUp.TopLevel = false;
			this.factsPopUp.ForPenScanner = true;
			this.factsPopUp.FormBorderStyle = FormBorderStyle.None;
			this.factsPopUp.Disposed+=new EventHandler(this.OnFactControlsDisposed);
			this.factsPopUp.CtrlAdded+=new CalvaZo.NewControlAddedHandler(this.OnFactsPopUpCtrlAdded);
			this.factsPopUp.CollectionChanged+=new FactDialogForm.CollectionChangedHandler(this.OnFactsPopUpCollectionChanged);
			// 
			// referencePopUp
			// 
			this.referencePopUp.BackgroundImage = ((System.Drawing.Image)(objProjResMgr.GetObject("referencePopUp.BackgroundImage")));
			this.referencePopUp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.referencePopUp.Location = new System.Drawing.Point(0, 0);
			this.referencePopUp.Name = "referencePopUp";
			this.referencePopUp.Size = new System.Drawing.Size(312, 488);
			this.referencePopUp.TabIndex = 0;
			this.referencePopUp.TopLevel = false;
			this.referencePopUp.FormBorderStyle =FormBorderStyle.None;
			this.referencePopUp.Disposed+=new EventHandler(this.OnReferenceControlsDisposed);
			this.referencePopUp.CtrlAdded+=new CalvaZo.NewControlAddedHandler(this.OnReferencePopUpCtrlAdded);
			this.referencePopUp.ReferenceTypeChanged+=new AddReferenceForm.ReferenceTypeChangedHandler(this.OnReferencePopUpReferenceTypeChanged);
			this.referencePopUp.NewReference(3);
			// 
			// hlpControl1
			// 
			this.hlpControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hlpControl1.Location = new System.Drawing.Point(0, 0);
			this.hlpControl1.Name = "hlpControl1";
			this.hlpControl1.Size = new System.Drawing.Size(280, 352);
			this.hlpControl1.TabIndex = 0;
			// 
			// notesCtxMenu
			// 
			this.notesCtxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.saveNotesMnuItm,
																						  this.saveDocMnuItm});
			// 
			// saveNotesMnuItm
			// 
			this.saveNotesMnuItm.Index = 0;
			this.saveNotesMnuItm.Text = "Save to Notes";
			this.saveNotesMnuItm.Click += new System.EventHandler(this.OnSaveNotesMnuItmClick);
			// 
			// saveDocMnuItm
			// 
			this.saveDocMnuItm.Index = 1;
			this.saveDocMnuItm.Text = "Save to Document";
			this.saveDocMnuItm.Click += new System.EventHandler(this.OnSaveDocMnuItmClick);
			// 
			// factCtxMnu
			// 
			this.factCtxMnu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.factLblMnuItm,
																					   this.factDateMnuItm,
																					   this.factDescMnuItm});
			// 
			// factLblMnuItm
			// 
			this.factLblMnuItm.Index = 0;
			this.factLblMnuItm.Text = "Label";
			this.factLblMnuItm.Click += new System.EventHandler(this.OnFactLblMnuItmClick);
			// 
			// factDateMnuItm
			// 
			this.factDateMnuItm.Index = 1;
			this.factDateMnuItm.Text = "Date";
			this.factDateMnuItm.Click += new System.EventHandler(this.OnFactDateMnuItmClick);
			// 
			// factDescMnuItm
			// 
			this.factDescMnuItm.Index = 2;
			this.factDescMnuItm.Text = "Description";
			this.factDescMnuItm.Click += new System.EventHandler(this.OnFactDescMnuItmClick);

			// controlsPnl
			// 
			this.controlsPnl.Controls.Add(this.importBtn);
			this.controlsPnl.Controls.Add(this.helpBtn);
			this.controlsPnl.Controls.Add(this.deleteBtn);
			this.controlsPnl.Controls.Add(this.referenceBtn);
			this.controlsPnl.Controls.Add(this.factBtn);
			this.controlsPnl.Location = new System.Drawing.Point(0, 30);
			this.controlsPnl.Name = "controlsPnl";
			this.controlsPnl.Size = new System.Drawing.Size(180, 224);
			this.controlsPnl.Dock = System.Windows.Forms.DockStyle.Left;
			this.controlsPnl.TabIndex = 10;

			// 
			// importBtn
			// 
			this.importBtn.FlatStyle = FlatStyle.System;
			this.importBtn.Location = new System.Drawing.Point(10, 16);
			this.importBtn.Name = "importBtn";
			this.importBtn.Size = new System.Drawing.Size(75, 24);
			this.importBtn.TabIndex = 13;
			this.importBtn.TabStop = false;
			this.importBtn.Text = "Import";
			this.importBtn.Click += new System.EventHandler(this.OnimportBtnClick);
			// 
			// deleteBtn
			// 
			this.deleteBtn.FlatStyle =FlatStyle.System;
			this.deleteBtn.Location = new System.Drawing.Point(96, 16);
			this.deleteBtn.Name = "deleteBtn";
			this.deleteBtn.Size = new System.Drawing.Size(75, 24);
			this.deleteBtn.TabIndex = 14;
			this.deleteBtn.TabStop = false;
			this.deleteBtn.Text = "Delete";
			this.deleteBtn.Click += new System.EventHandler(this.OndeleteBtn_Click);
			// 
			// factBtn
			// 
			this.factBtn.FlatStyle =FlatStyle.System;
			this.factBtn.Location = new System.Drawing.Point(10, 45);
			this.factBtn.Name = "factBtn";
			this.factBtn.Size = new System.Drawing.Size(75, 24);
			this.factBtn.TabIndex = 10;
			this.factBtn.TabStop = false;
			this.factBtn.Text = "Facts";
			this.factBtn.Click += new System.EventHandler(this.OnfactBtnClick);
			// 
			// referenceBtn
			// 
			this.referenceBtn.FlatStyle =FlatStyle.System;
			this.referenceBtn.Location = new System.Drawing.Point(96, 45);
			this.referenceBtn.Name = "referenceBtn";
			this.referenceBtn.Size = new System.Drawing.Size(75, 24);
			this.referenceBtn.TabIndex = 11;
			this.referenceBtn.TabStop = false;
			this.referenceBtn.Text = "References";
			this.referenceBtn.Click += new System.EventHandler(this.OnreferenceBtnClick);
			// 
			// helpBtn
			// 
			this.helpBtn.FlatStyle =FlatStyle.System;
			this.helpBtn.Location = new System.Drawing.Point(10, 74);
			this.helpBtn.Name = "helpBtn";
			this.helpBtn.Size = new System.Drawing.Size(163, 24);
			this.helpBtn.TabIndex = 12;
			this.helpBtn.TabStop = false;
			this.helpBtn.Text = "Help";
			this.helpBtn.Click += new System.EventHandler(this.OnhelpBtnClick);
			// 
			// dataRTFBox
			// 
			this.dataRTFBox.Location = new System.Drawing.Point(100, 0);
			this.dataRTFBox.Name = "dataRTFBox";
			this.dataRTFBox.Size = new System.Drawing.Size(650, 300);
			this.dataRTFBox.TabIndex = 9;
			this.dataRTFBox.Text = "";
			this.dataRTFBox.Dock = DockStyle.Top;
			// 
			// mailSplitter
			// 
			this.mailSplitter = new HSplitter(dataRTFBox,30,dynamicCtrlsPnl);
			this.mailSplitter.SuspendLayout();
			this.mailSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// hSplitter
			// 
			this.hSplitter = new HSplitter(filesListView,20,mailSplitter);
			this.hSplitter.SuspendLayout();
			this.hSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// sectionHeading
			// 
			this.sectionHeading.Dock = DockStyle.Top;
			this.sectionHeading.Location = new System.Drawing.Point(0, 0);
			this.sectionHeading.Name = "sectionHeading";
			this.sectionHeading.Size = new System.Drawing.Size(587, 30);
			this.sectionHeading.TabIndex = 18;
			this.sectionHeading.Title = "Pen Scanner";

			// 
			// frmPen
			// 

			this.BackgroundImage = ((System.Drawing.Image)(objProjResMgr.GetObject("$this.BackgroundImage")));

		
			this.Controls.Add(this.hSplitter);
			this.Controls.Add(this.controlsPnl);
			this.Controls.Add(this.sectionHeading);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(777, 474);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MinimumSize = new System.Drawing.Size(340, 276);
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Name = "frmPen";
			this.filesListView.ResumeLayout(false);
			this.dynamicCtrlsPnl.ResumeLayout(false);
			this.controlsPnl.ResumeLayout(false);
			this.hSplitter.ResumeLayout(false);
			this.mailSplitter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		

		/// <summary>
		/// Runs the screen as a stand-alone application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new frmPen());
		}

		#region Event Handlers

		private void OnimportBtnClick(object sender, System.EventArgs e)
		{
			//Retrieves COM port Number from the config File
			string comPort=string.Empty;
			// Reset first so a config without the key leaves -1 and the warning below is shown.
			comPortNo=-1;
			XmlTextReader _reader = new XmlTextReader(Application.StartupPath+CONFIG_FILE);
			// With no resolver the reader does not fetch external DTDs or entities while loading
			// the config.
			_reader.XmlResolver=null;
			XmlDocument dom = new XmlDocument();

			dom.Load(_reader);
			_reader.Close();

			XmlElement Root= dom.DocumentElement;
			XmlNodeList Childnodes=Root.ChildNodes;
			
			foreach(XmlNode node in Childnodes)
			{
				// Attributes are read by position: a child whose first attribute holds COMPORT_NO
				// and whose second holds 3 gives port 3. Each child checked must carry at least
				// one attribute.
				if(node.Attributes[0].InnerXml=="COMPORT_NO")
				{
					comPort=node.Attributes[1].Value;
					break;
				}
			}
			if(comPort!=string.Empty)
			{
				// Non-numeric text makes Convert.ToInt16 throw, and this point lies outside the
				// try block below.
				comPortNo=Convert.ToInt16(comPort);
			}
			
			if(comPortNo!=-1)
			{
				//Sets the cursor to waiting.
				this.Cursor=Cursors.WaitCursor;

				//Clears All the items in the list View when the 'Import' button is clicked.
				filesListView.Items.Clear();
				//Clears the text in DataRTFBox.
				dataRTFBox.Text=string.Empty;
				try
				{
					//Establishes Communication with the pen scanner
					ScannerInterface.ComMngr_CommSettings(comPortNo,(UInt32)115200,-1);

					string type="notes";
					// The branches below treat 1 as a listing written to ListFiles.txt, 1204 as no
					// files on the pen, and any other value as a communication failure.
					int result=ScannerInterface.ListFiles(type);//Gets the name of the files those are present in the Pen.

					if(result==1)
					{
						//Gets the program's folder, with its closing separator
						String directoryPath=Application.StartupPath + "\\";
						String fileName=directoryPath+"ListFiles.txt";
						
						StringBuilder sBuilder= new StringBuilder();

						//Checks whether "ListFiles.txt" file exists in the Current directory path
						if(System.IO.File.Exists(fileName))
						{
							System.IO.StreamReader readfile= System.IO.File.OpenText(fileName);
								
							// Each line gets a trailing '¡', so line breaks become the same
							// separator the split below uses.
							while(true)
							{
								//Reads the file names and path from "ListFiles.txt", that has the follwing format
								//		xyz.txt;/Pen/abc/xyz.txt¡¡abc.txt;/Pen/abc/abc.txt¡
								string lineValue = readfile.ReadLine();

								if(lineValue ==null)
								{
									break;
								}
								else
								{
									sBuilder.Append(lineValue);
									sBuilder.Append('¡');

								}
							}
							// Closed before deleting, since an open reader would block
							// File.Delete; deleting keeps the next import from reading an old
							// list.
							readfile.Close();

							//After reading the file, that file is deleted
							System.IO.File.Delete(fileName);
										
						}

						string fileValue=sBuilder.ToString();
						char[] splitChar={'¡'};

						//After readin the file names from "ListFiles.txt", each file name is saved into a string array
						string[] files=fileValue.Split(splitChar);
				
				
							
						// The built text ends with '¡', so the split's last element is empty and
						// is skipped: "a¡b¡" splits into a, b, "" and adds two rows. The date
						// column shows today's date, and the size column stays blank until the row
						// is clicked.
						for(int f=0;f<files.Length-1;f++)
						{
							filesListView.Items.Add(System.DateTime.Now.Date.ToShortDateString(),0);
							filesListView.Items[f].SubItems.Add(Convert.ToString(files[f]));
							filesListView.Items[f].SubItems.Add("");
						}

						//Resetting the context ,menu.
						if(dynamicCtrlsPnl.Controls.Count==0)
						{
							this.dataRTFBox.ContextMenu=notesCtxMenu;
						}
						else if(dynamicCtrlsPnl.Controls[0] is FenveRix.FactDialogForm)
						{
							this.dataRTFBox.ContextMenu=factCtxMnu;
						}
						else if(dynamicCtrlsPnl.Controls[0] is BelreLix.AddReferenceForm)
						{
							this.dataRTFBox.ContextMenu=referenceCtxMnu;
						}
					}
						//If No Files are Present in the Pen
					else if(result==1204)
					{
						// The cursor is restored before the message box so the user is not left
						// with a wait cursor while it is open.
						this.Cursor=Cursors.Default;
						MessageBox.Show("No File Exists in PenScanner.","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						this.Cursor=Cursors.Default;
						MessageBox.Show("Unable Communicate with PenScanner.To see Instructions Click on Help","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}

				}
				catch(Exception exc)
				{
					// Any scanner or file error ends the import here; the list view and text box
					// stay cleared.
					CalvaZo.ErrorReportForm.ShowDialog(String.Empty,exc);
				}

				this.Cursor=Cursors.Default;
			}
			else
			{
				MessageBox.Show("COM Port number not set.To set COM Port number goto Tools->Options.","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Clears the panel and shows the fact form, rebuilding it with the same settings as
		/// InitializeComponent when OnFactControlsDisposed has nulled the field.
		/// </summary>
		private void OnfactBtnClick(object sender, System.EventArgs e)
		{
			this.dynamicCtrlsPnl.Controls.Clear();
			if(this.factsPopUp==null)
			{
				this.factsPopUp = new FactDialogForm();
				this.factsPopUp.Dock = System.Windows.Forms.DockStyle.Fill;
				this.factsPopUp.Location = new System.Drawing.Point(0, 0);
				this.factsPopUp.Name = "factsPopUp";
				this.factsPopUp.Size = new System.Drawing.Size(312, 488);
				this.factsPopUp.TabIndex = 0;
				this.factsPopUp.TopLevel = false;
				this.factsPopUp.ForPenScanner=true;
				this.factsPopUp.FormBorderStyle = FormBorderStyle.None;
				this.factsPopUp.Disposed+=new EventHandler(this.OnFactControlsDisposed);
				this.factsPopUp.CtrlAdded+=new CalvaZo.NewControlAddedHandler(this.OnFactsPopUpCtrlAdded);
				this.factsPopUp.CollectionChanged+=new FactDialogForm.CollectionChangedHandler(this.OnFactsPopUpCollectionChanged);
			}

			
			
			this.factsPopUp.Show();
			this.dynamicCtrlsPnl.Controls.Add(this.factsPopUp);
			this.dataRTFBox.ContextMenu=factCtxMnu;
		}

		/// <summary>
		/// The row's Tag caches the note text after its first fetch, so later clicks on that row
		/// skip the scanner and the files.
		/// </summary>
		private void listViewClick(object sender, System.EventArgs e)
		{
			this.Cursor=Cursors.WaitCursor;
			this.selFileName=this.filesListView.SelectedItems[0].SubItems[1].Text;
			
			
						
			if(filesListView.SelectedItems[0].Tag !=null)
			{
				this.dataRTFBox.Text=filesListView.SelectedItems[0].Tag.ToString();
			}
			else
			{
				//Gets the program's folder, with its closing separator
				String directoryPath=Application.StartupPath + "\\";
				
				// The code then expects the note as <name>.txt, alongside a <name>.qnt file, in
				// the program folder.
				ScannerInterface.GetNote(selFileName,(short)comPortNo,(UInt32)115200);
				
				String fileName=directoryPath + selFileName + ".txt";
				String fileName2=directoryPath + selFileName + ".qnt";
			
				StringBuilder sBuilder= new StringBuilder();

				//Checks whether the note file exists in the current path
				if(System.IO.File.Exists(fileName))
				{	
					System.IO.FileInfo file= new System.IO.FileInfo(fileName);
					long size= file.Length;
					// Shown without a space, e.g. a 1234-byte file gives "1234bytes".
					filesListView.SelectedItems[0].SubItems[2].Text = size.ToString() + "bytes";

					System.IO.StreamReader readfile= System.IO.File.OpenText(fileName);
				
					this.dataRTFBox.Text = readfile.ReadToEnd();
					filesListView.SelectedItems[0].Tag= dataRTFBox.Text;
									
					readfile.Close();


					//After reding the data, the file is deleted.
					System.IO.File.Delete(fileName);
					// Both files are removed after reading. If the .txt file was absent, the text
					// box and Tag are left unchanged, so the next click asks the scanner again.
					System.IO.File.Delete(fileName2);				
				}
			}
			this.Cursor=Cursors.Default;
			
			
		}
		/// <summary>
		/// Mirrors the fact button: rebuilds the reference form if it was disposed, then shows it
		/// and switches to the reference menu.
		/// </summary>
		private void OnreferenceBtnClick(object sender, System.EventArgs e)
		{
			this.dynamicCtrlsPnl.Controls.Clear();
			if(this.referencePopUp==null)
			{
				this.referencePopUp = new AddReferenceForm(new AlroNorSetTM(),3);
				this.referencePopUp.Dock = System.Windows.Forms.DockStyle.Fill;
				this.referencePopUp.Location = new System.Drawing.Point(0, 0);
				this.referencePopUp.Name = "referencePopUp";
				this.referencePopUp.Size = new System.Drawing.Size(312, 488);
				this.referencePopUp.TabIndex = 0;
				this.referencePopUp.TopLevel = false;
				this.referencePopUp.FormBorderStyle = FormBorderStyle.None;
				this.referencePopUp.Disposed+=new EventHandler(this.OnReferenceControlsDisposed);
				this.referencePopUp.CtrlAdded+=new CalvaZo.NewControlAddedHandler(this.OnReferencePopUpCtrlAdded);
				this.referencePopUp.ReferenceTypeChanged+=new AddReferenceForm.ReferenceTypeChangedHandler(this.OnReferencePopUpReferenceTypeChanged);
				this.referencePopUp.NewReference(3);

			}
			
			
			this.referencePopUp.Show();
			this.dynamicCtrlsPnl.Controls.Add(this.referencePopUp);
			this.dataRTFBox.ContextMenu=referenceCtxMnu;
		}

		/// <summary>
		/// Deletes the selected note from the pen's "notes" folder after a Yes/No confirmation,
		/// then re-imports to refresh the list.
		/// </summary>
		private void OndeleteBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				string selFolder="notes";	
				if((this.filesListView.SelectedItems.Count>0)&&(!this.selFileName.Equals(String.Empty)))
				{
					int index=filesListView.SelectedItems[0].Index;
					DialogResult deleteStatus=MessageBox.Show("Do you want to delete the "+ selFileName +	" from Pen?","ElneDor", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(deleteStatus==DialogResult.Yes)
					{
						ScannerInterface.DeleteFileFomPen(selFolder,selFileName);
						
						// Re-import clears and refills the list, so the old index and file name no
						// longer apply.
						OnimportBtnClick(this,EventArgs.Empty);
						this.selFileName=String.Empty;
					}
					else
					{
						this.filesListView.Focus();
						// On No, the row is selected again and the list view is focused again
						// after the message box.
						this.filesListView.Items[index].Selected=true;
					}
				}
				else
				{
					MessageBox.Show("There is no selected file to delete.","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}

				
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		/// <summary>
		/// Selections longer than 50 characters are cut: an 80-character selection keeps its first
		/// 50.
		/// </summary>
		private void OnFactLblMnuItmClick(object sender, System.EventArgs e)
		{
			string factLabel;
			int maxLength = 50;
			factLabel=dataRTFBox.SelectedText;
			if (factLabel.Length>maxLength)
			{
				factLabel=factLabel.Substring(0,maxLength);
			}
			this.factsPopUp.FactLabel=factLabel;
		}

		private void OnFactDescMnuItmClick(object sender, System.EventArgs e)
		{
			string factDesc;
			// Same cut as the label, at 200 characters.
			int maxLength = 200;
			factDesc=this.dataRTFBox.SelectedText;
			if (factDesc.Length>maxLength)
			{
				factDesc=factDesc.Substring(0,maxLength);
			}
			this.factsPopUp.FactDescription=factDesc;
		}

		private void OnFactDateMnuItmClick(object sender, System.EventArgs e)
		{
			// The date is passed through without truncation or format check.
			string factDate=dataRTFBox.SelectedText;
			this.factsPopUp.FactDate=factDate;
		}

		private void OnhelpBtnClick(object sender, System.EventArgs e)
		{
			this.dynamicCtrlsPnl.Controls.Clear();
			this.dynamicCtrlsPnl.Controls.Add(this.hlpControl1);
		}

		/// <summary>
		/// Nulling the field makes the Facts button build a fresh form on its next click.
		/// </summary>
		private void OnFactControlsDisposed(object sender,EventArgs e)
		{
			this.factsPopUp=null;
			this.dataRTFBox.ContextMenu=this.notesCtxMenu;
		}
		private void OnReferenceControlsDisposed(object sender,EventArgs e)
		{
			this.referencePopUp=null;
			this.dataRTFBox.ContextMenu=this.notesCtxMenu;
		}

		/// <summary>
		/// Each control the fact form reports becomes a menu item bound to it; items accumulate
		/// until CollectionChanged resets the menu.
		/// </summary>
		private void OnFactsPopUpCtrlAdded(object sender, CalvaZo.NewControlEventArgs args)
		{
			CalvaZo.ControlMenuItem contextMenuItem = new CalvaZo.ControlMenuItem();
			contextMenuItem.Text = args.Label;
			contextMenuItem.Control = args.Control;
			contextMenuItem.Click += new System.EventHandler(this.OnFactContextMnuItmClick);
			this.factCtxMnu.MenuItems.Add(contextMenuItem);
		}

		/// <summary>
		/// Finds the bound control among the fact form's controls at Controls[0].Controls[2]; that
		/// nesting in FactDialogForm must stay as it is. A DateTimePicker target needs text
		/// Convert.ToDateTime accepts, else a warning is shown and nothing is set. A TextBox target
		/// gets the text cut to its MaxLength: 35 characters into MaxLength 20 keeps the first 20.
		/// </summary>
		private void OnFactContextMnuItmClick(object sender, System.EventArgs e)
		{
			string ctxMnuItmString = this.dataRTFBox.SelectedText;
			
			System.Windows.Forms.Control ctxMnuCtrl =((ControlMenuItem)sender).Control;
			int controlTestIndex=0;

			foreach(Control ctrl in factsPopUp.Controls[0].Controls[2].Controls)
			{
				if(ctrl.Equals(ctxMnuCtrl))
				{
					if (ctrl is System.Windows.Forms.DateTimePicker )
					{
						try
						{
							Convert.ToDateTime(ctxMnuItmString);	
						}
						catch(Exception)
						{
							System.Windows.Forms.MessageBox.Show("The Selected text is not in Valid date format","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return;
						}
					}
					if (ctrl is System.Windows.Forms.TextBox)
					{
						controlTestIndex= ((System.Windows.Forms.TextBox)ctrl).MaxLength;
						if(ctxMnuItmString.Length>controlTestIndex)
						{
							ctxMnuItmString=ctxMnuItmString.Substring(0,controlTestIndex);
						}
					}
					ctrl.Text = ctxMnuItmString;	
					ctrl.Focus();
					break;
				}
			}
			
		}

		/// <summary>
		/// Drops all per-control items and restores the three fixed ones, which CtrlAdded then
		/// extends again.
		/// </summary>
		private void OnFactsPopUpCollectionChanged(object sender, System.EventArgs e)
		{
			this.factCtxMnu.MenuItems.Clear();
			this.factCtxMnu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.factLblMnuItm,
																					   this.factDateMnuItm,
																					   this.factDescMnuItm});
		}

		private void OnReferencePopUpCtrlAdded(object sender, CalvaZo.NewControlEventArgs args)
		{
			CalvaZo.ControlMenuItem contextMenuItem = new CalvaZo.ControlMenuItem();
			contextMenuItem.Text = args.Label;
			contextMenuItem.Control = args.Control;
			contextMenuItem.Click += new System.EventHandler(this.OnReferenceContextMnuItmClick);
			this.referenceCtxMnu.MenuItems.Add(contextMenuItem);
		}

		/// <summary>
		/// Each child at Controls[0].Controls[0].Controls[0] of the reference form is a pair whose
		/// second control is the editor; the selection is written into the editor bound to the
		/// clicked item, through the property its type accepts.
		/// </summary>
		private void OnReferenceContextMnuItmClick(object sender, System.EventArgs e)
		{
			string ctxMnuItmString = this.dataRTFBox.SelectedText;
			System.Windows.Forms.Control ctxMnuCtrl =((ControlMenuItem)sender).Control;
			foreach(Control ctrlPair in referencePopUp.Controls[0].Controls[0].Controls[0].Controls)	
			{
				if(ctrlPair.Controls[1].Equals(ctxMnuCtrl))
				{
					if (ctrlPair.Controls[1] is System.Windows.Forms.TextBox)
					{
						ctrlPair.Controls[1].Text = ctxMnuItmString;
						((System.Windows.Forms.TextBox)ctrlPair.Controls[1]).Focus();
						break;
					}
					if (ctrlPair.Controls[1] is CalvaZo.FuzzyDateParser)
					{
						((CalvaZo.FuzzyDateParser)ctrlPair.Controls[1]).Date = ctxMnuItmString;
						((CalvaZo.FuzzyDateParser)ctrlPair.Controls[1]).Focus();
					}
					else if (ctrlPair.Controls[1] is BelreLix.AuthorsEditor)
					{
						((BelreLix.AuthorsEditor)ctrlPair.Controls[1]).AuthorList = ctxMnuItmString;
						((BelreLix.AuthorsEditor)ctrlPair.Controls[1]).Focus();
					}
					else if (ctrlPair.Controls[1] is BelreLix.PageRangeEditor)
					{
						((BelreLix.PageRangeEditor)ctrlPair.Controls[1]).StartPage = ctxMnuItmString;
						((BelreLix.PageRangeEditor)ctrlPair.Controls[1]).Focus();
					}
				}
			}

		}

		/// <summary>
		/// Removes every item, fixed ones included; items for the new type's fields arrive through
		/// CtrlAdded.
		/// </summary>
		private void OnReferencePopUpReferenceTypeChanged(object sender, System.EventArgs e)
		{
			this.referenceCtxMnu.MenuItems.Clear();
		}

		/// <summary>
		/// Only raised when a handler is attached; with none, the click does nothing.
		/// </summary>
		private void OnSaveNotesMnuItmClick(object sender, System.EventArgs e)
		{
			if(this.SaveNotesSelected!=null)
			{
				this.SaveNotesSelected(this, new NotesEventArgs(this.dataRTFBox.SelectedText,true));
			}
		}

		private void OnSaveDocMnuItmClick(object sender, System.EventArgs e)
		{
			if(this.SaveNotesSelected!=null)
			{
				this.SaveNotesSelected(this, new NotesEventArgs(this.dataRTFBox.SelectedText,false));
			}
		}
		#endregion

		#region Property Interface
		/// <summary>
		/// Exposes the button panel so the hosting window can place it. The form shows it at its left
		/// until a hosting window places it elsewhere.
		/// </summary>
		public Panel SidePanel
		{
			get{return this.controlsPnl;}
		}
		#endregion

 
	}
}
