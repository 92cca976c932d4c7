/*
 * A user control that shows one academic term's classes in a DevExpress TreeList bound to an
 * OrgCenterTreeItems list, and turns user actions in that tree into typed selection events and
 * record actions. CreateTree, reached through SelectTerm, SelectClass, the term label and the
 * global ClassDeleted event, rebuilds the item list from AlroNor.DataAccess, binds it with
 * RootValue 0 and asks the next Paint to expand it fully. Every focus change goes through
 * treeList1_FocusedNodeChanged. It first removes the temporary nodes queued in
 * nodesToRemoveOnNextFocusChange_, then raises the event that matches the focused item's type
 * unless suppressFocusedNodeEvent_ is set. A right-click stores the clicked term or class key in
 * LastMenuPrimaryKey before opening a context menu. The menu handlers pass that key to
 * ActionHandler, which has to be assigned before any menu item is clicked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;


using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

using RenvaBex.Actions;

namespace RenvaBex
{
	public class OrgCenterTree : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The item list currently bound to treeList1. Each rebuild replaces the whole list, so
		/// item references found before a rebuild belong to the old list. Tree nodes and items are
		/// matched through the item ID via FindNodeByKeyID and FindItemById.
		/// </summary>
		private OrgCenterTreeItems treeData_;
		/// <summary>
		/// Key of the term or class that was last right-clicked. All menu handlers except
		/// mnuNewTerm_Click read it, so it has to be set before a menu is shown.
		/// </summary>
		private int lastMenuPrimaryKey_;
		private RenvaBex.Actions.IOrgCenterActionHandler actionHandler_;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// While this is true, FocusedNodeChanged still flushes the temporary nodes but raises no
		/// selection events, and BeforeFocusNode is not forwarded. The Select methods set it around
		/// their own focus moves so those moves do not look like user selections.
		/// </summary>
		private bool suppressFocusedNodeEvent_ = false;
		
		private bool includeIndividualAssignmentsInTree_ = false;

		/// <summary>
		/// Temporary items, such as the new-class placeholder and the unsaved assignment, waiting
		/// to be removed from treeData_ on the next focus change. CreateTree clears the queue
		/// because the rebuilt list no longer holds them.
		/// </summary>
		private ArrayList nodesToRemoveOnNextFocusChange_ = new ArrayList();
	
        private System.Windows.Forms.ContextMenu menuTermItem;
        private System.Windows.Forms.MenuItem mnuNewClassForTerm;
        private System.Windows.Forms.MenuItem mnuDeleteTerm;

        private System.Windows.Forms.ContextMenu menuClassItem;
        private System.Windows.Forms.MenuItem mnuNewAssignment;
        private System.Windows.Forms.MenuItem mnuDeleteClass;
        private System.Windows.Forms.MenuItem mnuEditSchedule;
        private System.Windows.Forms.MenuItem mnuViewNotes;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem mnuEditTerm;
        private System.Windows.Forms.MenuItem mnuNewTerm;
        /// <summary>
        /// Private delegates behind the public events further down. The add and remove accessors
        /// forward to these fields, and the focus logic invokes them directly after checking each
        /// one for null.
        /// </summary>
        private event RenvaBex.AssignmentsFolderSelectedHandler assignmentsFolderSelected_;
        private event RenvaBex.ClassItemSelectedHandler classItemSelected_;
        private event RenvaBex.ClassNotesItemSelectedHandler classNotesItemSelected_;
        private event RenvaBex.TermItemSelectedHandler termItemSelected_;
        private event RenvaBex.AssignmentItemSelectedHandler assignmentItemSelected_;
        private event System.EventHandler addClassSelected_;
        private event System.EventHandler addTermSelected_;
        private System.Windows.Forms.Label lblTermName;
        private System.Windows.Forms.Label lblDateOrMessage;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private System.Windows.Forms.ImageList imgMainImages;

		/// <summary>
		/// Placeholder assignment node inserted by SelectTemporaryAssignment. It is removed on the
		/// next call, and the field is set to null when an unsuppressed focus change is handled.
		/// </summary>
		private OrgCenterTreeAssignmentItem temporaryAssignment_;
		/// <summary>
		/// New-class placeholder created by SelectTemporaryNewClassItem. It is reused while the
		/// field is non-null and set to null by the next unsuppressed focus change.
		/// </summary>
		private OrgCenterTreeAddClassItem temporaryNewClassItem_;
		/// <summary>
		/// Class table loaded by CreateTreeWithTermNodes, kept until Dispose releases it.
		/// </summary>
		private DataTable allClassesTbl;
		/// <summary>
		/// A value of false means the next Paint must call FullExpand once. It starts as true so
		/// painting does nothing before CreateTree has built a tree.
		/// </summary>
		private bool madeSureTreeIsExpanded_ = true;

		public OrgCenterTree()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			
			// Removes the sample nodes appended in InitializeComponent, so the control stays empty
			// until a tree is built.
			treeList1.Nodes.Clear();

			// These are static events, so the subscriptions live as long as the process. Dispose
			// removes them so the control does not stay reachable through them.
			AlroNor.GlobalEvents.OrgCenterGlobalEvents.ClassChanged +=new AlroNor.GlobalEvents.ClassChangedHandler(OrgCenterGlobalEvents_ClassChanged);
			AlroNor.GlobalEvents.OrgCenterGlobalEvents.ClassDeleted +=new AlroNor.GlobalEvents.ClassChangedHandler(OrgCenterGlobalEvents_ClassDeleted);
            suppressFocusedNodeEvent_ = false;
		}

		private void terms_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
		}

		private void classes_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
			DataRowAction action = e.Action;
		}

		/// <summary>
		/// Returns currentTerm_: -1 until CreateTree has run, and also -1 when the tree shows the
		/// no-terms state.
		/// </summary>
		public int SelectedTermKey
		{
			get
			{
				return currentTerm_;
			}
		}

		/// <summary>
		/// Gets the currently selected term's name.
		/// </summary>
		public string SelectedTermName
		{
			get
			{
				// Returns the label text set by CreateTree, which is "Academic Terms Setup" for
				// the no-terms state and the GetTermName result otherwise. Before the first build
				// it returns the designer's placeholder text.
				return     lblTermName.Text;
			}
		}

		/// <summary>
		/// Set only by CreateTree; its value is the term key passed to the last rebuild.
		/// </summary>
		private int currentTerm_ = -1;

		/// <summary>
		/// This function fills the tree with all the terms
		/// items in the database, with their classes below them.
		/// </summary>
		public void CreateTreeWithTermNodes() {
			// Unlike CreateTree, this puts every term at the top level with its classes beneath
			// it. It leaves currentTerm_, both labels, the temporary-node queue and the expand
			// flag unchanged.
			try {
				//--------------------------------------------
				// Create the root node
				OrgCenterTreeItems newTreeData = new OrgCenterTreeItems();

				//--------------------------------------------
				// Grab all the term entries that
				// make up the top level items of the tree.			
				DataTable termTable = AlroNor.DataAccess.GetAllTerms();

				// Term items get parent 0, the same value as RootValue below, which makes them
				// top-level nodes.
				foreach (DataRow termRow in termTable.Rows)
				{
					OrgCenterTreeTermItem termItem = new OrgCenterTreeTermItem(newTreeData);
					termItem.Value = GetTermName(termRow);
					termItem.PrimaryKey = Convert.ToInt32(termRow["Term_Key"]);
					newTreeData.AddItem(termItem,0);
				}

				//--------------------------------------------
				// Create all the class entrys that go
				// along with the terms.
				allClassesTbl = AlroNor.DataAccess.GetAllClassesDtls();

				foreach (DataRow classRow in allClassesTbl.Rows)
				{
					OrgCenterTreeClassItem classItem = new OrgCenterTreeClassItem(newTreeData);
					// A null or DBNull Department or Class_id gives "Unnamed Class". Otherwise the
					// label joins the two with a space, so Department "MATH" and Class_id "101"
					// give "MATH 101".
					if (classRow["Department"] == null || classRow["Department"] == DBNull.Value || classRow["Class_id"] == null || classRow["Class_id"] == DBNull.Value)
					{
						classItem.Value = "Unnamed Class";
					}
					else
					{
						classItem.Value = Convert.ToString(classRow["Department"]) +" "+ Convert.ToString(classRow["Class_id"]);
					}

					classItem.PrimaryKey = Convert.ToInt32(classRow["Class_key"]);
					// The class item and both of its folders share Class_key as their PrimaryKey.
					// Later lookups such as FindItem(typeof(OrgCenterTreeAssignmentsFolder),
					// classKey) depend on this.
					classItem.AssignmentsFolder.PrimaryKey = Convert.ToInt32(classRow["Class_key"]);
					classItem.ClassNotesFolder.PrimaryKey = Convert.ToInt32(classRow["Class_key"]);

					// Get a reference to term identified by the Term column in the class table.
					// classRow["Term"] contains the Primary Key (Term_key) of the term the class belongs to.
					// Use it to find the reference.
					object termReference = newTreeData.FindItem(typeof(OrgCenterTreeTermItem),Convert.ToInt32(classRow["Term"]));

					// if we've got a reference to a valid TreeItem for the  term
					// the class belongs to then add the class to the tree under
					// that term.
					if (termReference != null)
					{
						// A class whose Term key matches no loaded term is skipped and does not
						// appear in the tree.
						newTreeData.AddItem(classItem,((OrgCenterTreeTermItem)termReference).ID);
					}
				}

				//--------------------------------------------
				// Finally, set the tree data item
				// to its new value and display the tree.
				treeData_ = newTreeData;

				// treeData_ is assigned only after the whole list has been built, so an exception
				// above leaves the previous binding on screen.
				treeList1.DataSource          = treeData_;
				treeList1.RootValue          = 0;
            }
			catch(Exception exc)
			{
				// Any failure while loading or building is shown in a dialog instead of being
				// thrown to the caller.
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}

		}

		private void CreateTree(int termKey)
		{
			try
			{
				// A termKey of -1 means there are no terms. It produces a tree with only an Add
				// Term node, and the labels switch to the setup message.
				bool noTermsSelected = (termKey == -1);


				// The queued temporary items belong to the list that is about to be discarded, so
				// removing them later would refer to stale items.
				nodesToRemoveOnNextFocusChange_.Clear();
				currentTerm_ = termKey;

				OrgCenterTreeItems newTreeData = new OrgCenterTreeItems();

				//--------------------------------------------
				// Determine which is the selected term, or display "no terms" if
				// there are no terms in the system.
				DataRow currentTerm = AlroNor.DataAccess.GetTermDetails(termKey);

                // The term name and date range are shown in labels above the tree, not as a tree
                // node.
                lblTermName.Text = noTermsSelected ? "Academic Terms Setup" : GetTermName(currentTerm);
                lblDateOrMessage.Text = noTermsSelected ? "No terms in system" : AlroNor.DataAccess.GetTermDates(termKey);

				//--------------------------------------------
				// If the current term is selected, display the 'at a glance' node.
				bool showAtAGlance = false; 

				if(showAtAGlance && !noTermsSelected)
				{
					OrgCenterTreeTermItem atAGlanceItem = new OrgCenterTreeTermItem(newTreeData);
					atAGlanceItem.Value = currentTerm["TermType"].ToString() + " at a glance";
					atAGlanceItem.PrimaryKey = Convert.ToInt32(currentTerm["Term_Key"]);
					newTreeData.AddItem(atAGlanceItem,0);
				}
		
				//--------------------------------------------
				// Add all the classes that comprise that term.

				int numberOfClassesWithinThisTerm = 0; 

                DataTable classTable = AlroNor.DataAccess.GetClassesDtlsForTerm(termKey);

				//--------------------------------------------
				// When we have a valid term selected, load all the appropriate classes
				// to be displayed under that term.
				if (!noTermsSelected)
				{
					foreach (DataRow classRow in classTable.Rows)
					{
						// Rows are filtered on Term again, so only rows matching termKey are
						// counted and added.
						if (Convert.ToInt32(classRow["Term"]) == termKey)
						{
							numberOfClassesWithinThisTerm++;

							OrgCenterTreeClassItem classItem = new OrgCenterTreeClassItem(newTreeData);

							if(classRow["Department"] == null || classRow["class_id"] == null)
							{
								classItem.Value = "Unnamed Class";
							}
							else
							{
								// In this view the label is the class description rather than
								// department plus class id. A DBNull description turns into an
								// empty string through ToString.
								classItem.Value = (classRow["Class_description"] == null) ? string.Empty : classRow["Class_description"].ToString();
							}
	
							classItem.PrimaryKey = Convert.ToInt32(classRow["Class_key"]);
							classItem.AssignmentsFolder.PrimaryKey = Convert.ToInt32(classRow["Class_key"]);
							classItem.ClassNotesFolder.PrimaryKey = Convert.ToInt32(classRow["Class_key"]);
							// Classes go in at the root (parent 0) because the term itself is
							// shown in the labels.
							newTreeData.AddItem(classItem,0);
						}
					}

					//--------------------------------------------
					// If there are no classes, display "Add new Class" node.
					if (numberOfClassesWithinThisTerm == 0)
					{
						OrgCenterTreeAddClassItem addClassItem = new OrgCenterTreeAddClassItem(newTreeData);
						newTreeData.AddItem(addClassItem,0);
					}
				}

				//--------------------------------------------
				// If there are no terms, display "Add New Term" node.
				else
				{
					// Focusing this node raises AddTermSelected, which is the only route into term
					// creation the tree offers in this state.
					OrgCenterTreeAddTermItem addTermItem = new OrgCenterTreeAddTermItem(newTreeData);
					newTreeData.AddItem(addTermItem,0);
				}
				
				//--------------------------------------------
				// Finally, set the tree data item
				// to its new value and display the tree.
				treeData_ = newTreeData;

				treeList1.DataSource          = treeData_;
				treeList1.RootValue          = 0;
				treeList1.FullExpand();

                // Paint runs FullExpand one more time after the control is shown (see
                // OrgCenterTree_Paint).
                madeSureTreeIsExpanded_ = false;
            }
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		/// <summary>
		/// Hidden from the designer and not serialized, so the handler has to be assigned in code
		/// before any context-menu command runs.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public RenvaBex.Actions.IOrgCenterActionHandler ActionHandler
		{
			get 
			{ 
				return actionHandler_;
			}
			set
			{
				actionHandler_ = value;
			}
		
		}

		/// <summary>
		/// The public setter lets other code change the key that the next menu command will act on.
		/// </summary>
		public int LastMenuPrimaryKey
		{
			get
			{
				return lastMenuPrimaryKey_;
			}
			set
			{
				lastMenuPrimaryKey_ = value;
			}
		}

		public bool IncludeIndividualAssignmentsInTree
		{
			get
			{
				return includeIndividualAssignmentsInTree_;
			}
			set
			{
				includeIndividualAssignmentsInTree_ = value;
			}
		}

		/// <summary>
		/// Each public event only forwards add and remove to its private delegate. The events are
		/// raised by the focus logic, and ClassNotesItemSelected is also raised directly by
		/// SelectClassNotes.
		/// </summary>
		public event TermItemSelectedHandler TermItemSelected
		{
			add { termItemSelected_ += value; }
			remove { termItemSelected_ -= value; }
		}

		public event System.EventHandler AddClassSelected
		{
			add { addClassSelected_ += value; }
			remove { addClassSelected_ -= value; }
		}

		public event System.EventHandler AddTermSelected
		{
			add { addTermSelected_ += value; }
			remove { addTermSelected_ -= value; }
		}

		public event ClassItemSelectedHandler ClassItemSelected
		{
			add { classItemSelected_ += value; }
			remove { classItemSelected_ -= value; }
		}

		public event ClassNotesItemSelectedHandler ClassNotesItemSelected
		{
			add { classNotesItemSelected_ += value; }
			remove { classNotesItemSelected_ -= value; }
		}

		public event AssignmentItemSelectedHandler AssignmentItemSelected
		{
			add { assignmentItemSelected_ += value; }
			remove { assignmentItemSelected_ -= value; }
		}

		public event AssignmentsFolderSelectedHandler AssignmentsFolderItemSelected
		{
			add { assignmentsFolderSelected_ += value; }
			remove { assignmentsFolderSelected_ -= value; }
		}

		/// <summary>
		/// Undoes each subscription made in InitializeComponent and the constructor. Removing a new
		/// delegate works because delegates compare equal when their target and method match.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(treeList1 != null)
				{
					treeList1.FocusedNodeChanged -=new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(treeList1_FocusedNodeChanged);
					treeList1.MouseDown -=new System.Windows.Forms.MouseEventHandler(treeList1_MouseDown);
					treeList1.BeforeExpand -=new DevExpress.XtraTreeList.BeforeExpandEventHandler(treeList1_BeforeExpand);
					treeList1.BeforeFocusNode -=new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(treeList1_BeforeFocusNode);
					treeList1.BeforeCollapse -=new DevExpress.XtraTreeList.BeforeCollapseEventHandler(treeList1_BeforeCollapse);
                    treeList1.AfterFocusNode -=new DevExpress.XtraTreeList.NodeEventHandler( treeList1_AfterFocusNode);
				}
				
				if(mnuDeleteTerm != null)
				{
					mnuDeleteTerm.Click -=new System.EventHandler(mnuDeleteTerm_Click);
				}
				
				if(mnuEditTerm != null)
				{
					mnuEditTerm.Click -=new System.EventHandler(mnuEditTerm_Click);
				}
				
				if(mnuNewTerm != null)
				{
					mnuNewTerm.Click -=new System.EventHandler(mnuNewTerm_Click);
				}
				
				if(mnuNewClassForTerm != null)
				{
					mnuNewClassForTerm.Click -=new System.EventHandler(mnuNewClassForTerm_Click);
				}
				
				if(mnuNewAssignment != null)
				{
					mnuNewAssignment.Click -=new System.EventHandler(mnuNewAssignment_Click);
				}
				
				if(mnuViewNotes != null)
				{
					mnuViewNotes.Click -=new System.EventHandler(mnuViewNotes_Click);
				}
				
				if(mnuEditSchedule != null)
				{
					mnuEditSchedule.Click -=new System.EventHandler(mnuEditSchedule_Click);
				}
				
				if(mnuDeleteClass != null)
				{
					mnuDeleteClass.Click -=new System.EventHandler(mnuDeleteClass_Click);
				}
				
				if(lblTermName != null)
				{
					lblTermName.Click -=new System.EventHandler(lblTermName_Click);
				}
				
				this.Load -=new System.EventHandler(OrgCenterTree_Load);
				this.Paint -=new System.Windows.Forms.PaintEventHandler(OrgCenterTree_Paint);
				// Dropping the static subscriptions is what releases the control from the global
				// event source.
				AlroNor.GlobalEvents.OrgCenterGlobalEvents.ClassChanged -=new AlroNor.GlobalEvents.ClassChangedHandler(OrgCenterGlobalEvents_ClassChanged);
				AlroNor.GlobalEvents.OrgCenterGlobalEvents.ClassDeleted -=new AlroNor.GlobalEvents.ClassChangedHandler(OrgCenterGlobalEvents_ClassDeleted);
				
                if (allClassesTbl != null)
				{
					allClassesTbl.Dispose();
				}
				
				// Only the reference is cleared; the items themselves are left as they are.
				if(treeData_ != null)
				{
					treeData_ = null;
				}
				
				if( components != null )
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
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenvaBex.OrgCenterTree));
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imgMainImages = new System.Windows.Forms.ImageList(this.components);
            this.menuTermItem = new System.Windows.Forms.ContextMenu();
            this.mnuDeleteTerm = new System.Windows.Forms.MenuItem();
            this.mnuEditTerm = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuNewTerm = new System.Windows.Forms.MenuItem();
            this.mnuNewClassForTerm = new System.Windows.Forms.MenuItem();
            this.menuClassItem = new System.Windows.Forms.ContextMenu();
            this.mnuNewAssignment = new System.Windows.Forms.MenuItem();
            this.mnuViewNotes = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuEditSchedule = new System.Windows.Forms.MenuItem();
            this.mnuDeleteClass = new System.Windows.Forms.MenuItem();
            this.lblTermName = new System.Windows.Forms.Label();
            this.lblDateOrMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeList1.BackColor = System.Drawing.Color.White;
            this.treeList1.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)((((DevExpress.XtraTreeList.BehaviorOptionsFlags.CheckBoxes | DevExpress.XtraTreeList.BehaviorOptionsFlags.AutoSelectAllInEditor) 
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.DragNodes) 
                        | DevExpress.XtraTreeList.BehaviorOptionsFlags.AcceptDroppedNodes)));
            this.treeList1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName});
            this.treeList1.ImageIndexFieldName = "ImageIndexIntValue";
            this.treeList1.Location = new System.Drawing.Point(8, 49);
            this.treeList1.Name = "treeList1";
            this.treeList1.BeginUnboundLoad();
            this.treeList1.AppendNode(new object[] {
            "a"}, -1, 7, 7, -1);
            this.treeList1.AppendNode(new object[] {
            "b"}, -1);
            this.treeList1.AppendNode(new object[] {
            "c"}, -1, 3, 6, -1);
            this.treeList1.AppendNode(new object[] {
            "d"}, -1, 0, 6, -1);
            this.treeList1.AppendNode(new object[] {
            "e"}, -1);
            this.treeList1.AppendNode(new object[] {
            "f"}, -1);
            this.treeList1.AppendNode(new object[] {
            "Fall 2003"}, -1);
            this.treeList1.AppendNode(new object[] {
            "Mathematics"}, 6, 1, 1, -1);
            this.treeList1.AppendNode(new object[] {
            "g"}, -1);
            this.treeList1.AppendNode(new object[] {
            "h"}, -1);
            this.treeList1.AppendNode(new object[] {
            "Spring 2003"}, -1);
            this.treeList1.AppendNode(new object[] {
            "Winter 2003"}, -1);
            this.treeList1.AppendNode(new object[] {
            "French"}, 11, 1, 1, -1);
            this.treeList1.EndUnboundLoad();
            this.treeList1.RowHeight = 19;
            this.treeList1.SelectImageList = this.imgMainImages;
            this.treeList1.Size = new System.Drawing.Size(248, 143);
            this.treeList1.Styles.AddReplace("HeaderPanel", new DevExpress.Utils.ViewStyle("HeaderPanel", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText));
            this.treeList1.Styles.AddReplace("VertLine", new DevExpress.Utils.ViewStyle("VertLine", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseBackColor, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.Control));
            this.treeList1.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseBackColor), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.LightBlue, System.Drawing.SystemColors.WindowText));
            this.treeList1.Styles.AddReplace("SelectedRow", new DevExpress.Utils.ViewStyle("SelectedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseBackColor), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.LightBlue, System.Drawing.SystemColors.HighlightText));
            this.treeList1.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyle("FocusedRow", "TreeList", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions)(DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseBackColor), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.Color.LightBlue, System.Drawing.SystemColors.HighlightText));
            this.treeList1.TabIndex = 6;
            this.treeList1.Text = "treeList1";
            this.treeList1.ViewOptions = DevExpress.XtraTreeList.ViewOptionsFlags.ShowImageForSelectedNodes;
			this.treeList1.FocusedNodeChanged +=new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            this.treeList1.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeList1_BeforeExpand);
            this.treeList1.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeList1_BeforeFocusNode);
            this.treeList1.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeList1_BeforeCollapse);
            this.treeList1.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeList1_AfterFocusNode);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Value";
            this.colName.Name = "colName";
            this.colName.VisibleIndex = 0;
            // 
            // imgMainImages
            // 
            this.imgMainImages.ImageSize = new System.Drawing.Size(16, 16);
            this.imgMainImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMainImages.ImageStream")));
            this.imgMainImages.TransparentColor = System.Drawing.Color.White;
            // 
            // menuTermItem
            // 
            this.menuTermItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDeleteTerm,
            this.mnuEditTerm,
            this.menuItem4,
            this.mnuNewTerm,
            this.mnuNewClassForTerm});
            // 
            // mnuDeleteTerm
            // 
            this.mnuDeleteTerm.Index = 0;
            this.mnuDeleteTerm.Text = "&Delete Quarter / Semester";
            this.mnuDeleteTerm.Click += new System.EventHandler(this.mnuDeleteTerm_Click);
            // 
            // mnuEditTerm
            // 
            this.mnuEditTerm.Index = 1;
            this.mnuEditTerm.Text = "&Edit Quarter / Semester";
            this.mnuEditTerm.Click += new System.EventHandler(this.mnuEditTerm_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // mnuNewTerm
            // 
            this.mnuNewTerm.Index = 3;
            this.mnuNewTerm.Text = "Ne&w Quarter / Semester";
            this.mnuNewTerm.Visible = false;
            this.mnuNewTerm.Click += new System.EventHandler(this.mnuNewTerm_Click);
            // 
            // mnuNewClassForTerm
            // 
            this.mnuNewClassForTerm.Index = 4;
            this.mnuNewClassForTerm.Text = "&New Class for XXXX";
            this.mnuNewClassForTerm.Click += new System.EventHandler(this.mnuNewClassForTerm_Click);
            // 
            // menuClassItem
            // 
            this.menuClassItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuNewAssignment,
            this.mnuViewNotes,
            this.menuItem2,
            this.mnuEditSchedule,
            this.mnuDeleteClass});
            // 
            // mnuNewAssignment
            // 
            this.mnuNewAssignment.Index = 0;
            this.mnuNewAssignment.Text = "&New Assignment for XXXX";
            this.mnuNewAssignment.Click += new System.EventHandler(this.mnuNewAssignment_Click);
            // 
            // mnuViewNotes
            // 
            this.mnuViewNotes.Index = 1;
            this.mnuViewNotes.Text = "&View Notes";
            this.mnuViewNotes.Click += new System.EventHandler(this.mnuViewNotes_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // mnuEditSchedule
            // 
            this.mnuEditSchedule.Index = 3;
            this.mnuEditSchedule.Text = "&Edit Class";
            this.mnuEditSchedule.Click += new System.EventHandler(this.mnuEditSchedule_Click);
            // 
            // mnuDeleteClass
            // 
            this.mnuDeleteClass.Index = 4;
            this.mnuDeleteClass.Text = "&Delete Class";
            this.mnuDeleteClass.Click += new System.EventHandler(this.mnuDeleteClass_Click);
            // 
            // lblTermName
            // 
            this.lblTermName.Font = new System.Drawing.Font("Arial Black", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTermName.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTermName.Location = new System.Drawing.Point(7, 5);
            this.lblTermName.Name = "lblTermName";
            this.lblTermName.Size = new System.Drawing.Size(253, 21);
            this.lblTermName.TabIndex = 7;
            this.lblTermName.Text = "Fake Quarter 2048";
            this.lblTermName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTermName.Click += new System.EventHandler(this.lblTermName_Click);
            // 
            // lblDateOrMessage
            // 
            this.lblDateOrMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDateOrMessage.ForeColor = System.Drawing.Color.DimGray;
            this.lblDateOrMessage.Location = new System.Drawing.Point(7, 25);
            this.lblDateOrMessage.Name = "lblDateOrMessage";
            this.lblDateOrMessage.Size = new System.Drawing.Size(253, 16);
            this.lblDateOrMessage.TabIndex = 7;
            this.lblDateOrMessage.Text = "Jan 01, 2003 - Aug 02, 2003";
            this.lblDateOrMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OrgCenterTree
            // 
            this.Controls.Add(this.lblDateOrMessage);
            this.Controls.Add(this.lblTermName);
            this.Controls.Add(this.treeList1);
            this.Name = "OrgCenterTree";
            this.Size = new System.Drawing.Size(256, 192);
            this.Load += new System.EventHandler(this.OrgCenterTree_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OrgCenterTree_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Always runs a full rebuild, even when termKey is already the current term, so selection
		/// and temporary nodes are reset.
		/// </summary>
		public void SelectTerm (int termKey)
		{
			CreateTree(termKey);
		}

		/// <summary>
		/// Joins TermName, TermType and TermYear with single spaces, for example "Fall Quarter X".
		/// A null row gives an empty string.
		/// </summary>
		private string GetTermName(DataRow term)
		{
			if (term == null)
				return string.Empty;
			

			string name;

			try
			{
				name = term["TermName"].ToString() + " " + term["TermType"].ToString() + " "  + term["TermYear"].ToString();
			}
			catch(Exception)
			{
				// If a column is missing, the fallback uses the key, for example "Term [7]" for
				// key 7. If Term_Key is missing too, this conversion throws to the caller's catch.
				name = "Term [" + Convert.ToInt32(term["Term_Key"]) + "]";
			}

			return name;
		}

		public void SelectClass (int classKey)
		{
            try {
                // Rebuilds the current term first, so a class in this term is found in a fresh
                // list.
                CreateTree (SelectedTermKey);

                if (!treeData_.ContainsItem (typeof (OrgCenterTreeClassItem), classKey))
                {
                    // get the class details to find the term the class belongs to
                    DataRow classrow = AlroNor.DataAccess.GetClassDetails (classKey).Rows[0];

                    // An unknown classKey returns an empty table, and Rows[0] then throws into the
                    // catch below before this check is reached. A class from another term causes a
                    // second rebuild through SelectTerm.
                    if (classrow != null)
                        this.SelectTerm (Convert.ToInt32 (classrow["Term"]));
                }

                object classItem = treeData_.FindItem (typeof (OrgCenterTreeClassItem), classKey);

                // Focus is set without suppression, so the normal FocusedNodeChanged path raises
                // ClassItemSelected for this class.
                if (classItem != null) {
                    treeList1.FocusedNode = this.treeList1.FindNodeByKeyID (((OrgCenterTreeClassItem) classItem).ID);
                    treeList1.FocusedNode.Expanded = true;
                }
            }
            catch (Exception exc) {
                CalvaZo.ErrorReportForm.ShowDialog (exc.Message, exc);
            }
		}


		/// <summary>
		/// Loads the current term's classes and selects the first row whose Term matches, in the
		/// order the data access returns them. It returns true after selecting and false when no
		/// row matches.
		/// </summary>
		public bool SelectFirstClass ()
		{
            DataTable classTable = AlroNor.DataAccess.GetClassesDtlsForTerm (currentTerm_);

            foreach (DataRow row in classTable.Rows)
            {
                if (Convert.ToInt32(row["Term"]) == SelectedTermKey)
                {
                    SelectClass(Convert.ToInt32(row["Class_key"]));
                    return true;
                }
            }

            return false;
		}

		/// <summary>
		/// The key comes from the term context menu, so the new class is created for the
		/// right-clicked term.
		/// </summary>
		private void mnuNewClassForTerm_Click(object sender, System.EventArgs e)
		{
			try
			{
				actionHandler_.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.New,OrgCenterRecordType.Class,LastMenuPrimaryKey));
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void mnuNewAssignment_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The key here is the class key stored when the class menu was opened.
				actionHandler_.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.New,OrgCenterRecordType.Assignment,LastMenuPrimaryKey));
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		/// <summary>
		/// Selects the class notes item of a specified class.
		/// </summary>
		/// <param name="classKey"></param>
		public void SelectClassNotes(int classKey)
		{
			// Focus moves with events suppressed, then the notes event is raised explicitly, so
			// listeners get exactly one notification. If the item is not found, the event still
			// fires with a null item in its args.
			try
			{
				object classNotesItem = treeData_.FindItem(typeof(OrgCenterTreeClassNotesItem),classKey);
				
				if (classNotesItem != null)
				{
					suppressFocusedNodeEvent_ = true;

					treeList1.FocusedNode = this.treeList1.FindNodeByKeyID(((OrgCenterTreeClassNotesItem)classNotesItem).ID);

					suppressFocusedNodeEvent_ = false;
				}
			
				if (classNotesItemSelected_!=null)
				{
                    classNotesItemSelected_(this, new ClassNotesItemSelectedArgs((OrgCenterTreeClassNotesItem)classNotesItem));
				}

			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}

		}

		private void mnuEditSchedule_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Edit acts on the class whose menu was opened.
				actionHandler_.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.Edit,OrgCenterRecordType.Class,LastMenuPrimaryKey));
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void mnuViewNotes_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Routes through SelectClassNotes with the right-clicked class key, which moves
				// focus and notifies listeners.
				SelectClassNotes(LastMenuPrimaryKey);
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}

		}

		/// <summary>
		/// Selects an assignments folder based on the assignments folder's class key.
		/// </summary>
		/// <param name="classKey"></param>
		public void SelectAssignmentsFolder(int classKey)
		{
			try
			{
				// Suppression covers the whole method, so none of the focus moves below raise
				// selection events. The catch resets it so a failure does not leave events muted.
				suppressFocusedNodeEvent_ = true;
				
				object assignmentsFolder = treeData_.FindItem(typeof(OrgCenterTreeAssignmentsFolder),classKey);

				if (assignmentsFolder !=null)
				{
					treeList1.FocusedNode = this.treeList1.FindNodeByKeyID(((OrgCenterTreeAssignmentsFolder)assignmentsFolder).ID);
                    
                }
                else if (!treeData_.ContainsItem(typeof(OrgCenterTreeClassItem),classKey))
                {
                    // the class belongs to another term, so switch to that term
                    DataRow classrow = AlroNor.DataAccess.GetClassDetails(classKey).Rows[0];
                    if (classrow != null)
                    {
                        // SelectTerm rebuilds treeData_, so the folder has to be looked up again
                        // in the new list.
                        this.SelectTerm(Convert.ToInt32(classrow["Term"]));
                        assignmentsFolder = treeData_.FindItem(typeof(OrgCenterTreeAssignmentsFolder),classKey);
                        if (assignmentsFolder != null)
                            treeList1.FocusedNode = this.treeList1.FindNodeByKeyID(((OrgCenterTreeAssignmentsFolder)assignmentsFolder).ID);
                    }
                }

				suppressFocusedNodeEvent_ = false;

			}
			catch(Exception exc)
			{
				suppressFocusedNodeEvent_ = false;
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}

		}


		/// <summary>
		/// Selects  a temporary add class node.
		/// </summary>
		public void SelectTemporaryNewClassItem()
		{
			try
			{
				// An existing placeholder is reused instead of creating a second one, and a new
				// one is added at the root with parent 0.
				if (temporaryNewClassItem_ == null)
				{
					suppressFocusedNodeEvent_ = true;

					temporaryNewClassItem_ = new OrgCenterTreeAddClassItem(treeData_);
					treeData_.AddItem(temporaryNewClassItem_,0);
					suppressFocusedNodeEvent_ = false;
				}
				suppressFocusedNodeEvent_ = true;
				treeList1.FocusedNode = this.treeList1.FindNodeByKeyID(temporaryNewClassItem_.ID);
				suppressFocusedNodeEvent_ = false;

				// Queued so that the next focus change removes the placeholder from the tree
				// again.
				nodesToRemoveOnNextFocusChange_.AddRange(new OrgCenterTreeItem[] {temporaryNewClassItem_});
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}


		}

		/// <summary>
		/// Selects the temporary assignment node in the class's assignment folder.
		/// </summary>
		/// <param name="classKey">The parent class key.</param>
		/// <param name="assignment">The assignment DataRow. AssignmentKey &lt; 0 means the assignment is a temporary assignment.</param>
		public void SelectTemporaryAssignment(int classKey, DataRow assignment)
		{
			try
			{
				// The previous placeholder is removed only if it is still in treeData_, since a
				// rebuild or focus change may already have dropped it.
				if (temporaryAssignment_ != null && treeData_.Contains(temporaryAssignment_))
				{
					treeData_.RemoveItem(temporaryAssignment_);
				}

				// The check comes after the old placeholder has been removed, so even a null call
				// removes it. The ArgumentException ends up in the catch below.
				if (assignment == null)
				{
					throw new ArgumentException("Parameter 'assignment' cannot be null");
				}

				temporaryAssignment_ = new OrgCenterTreeAssignmentItem(treeData_);
				// A negative Assign_key marks an unsaved assignment and shows "NEW", so key -1
				// gives "NEW". Otherwise the Assignment column is the label.
				temporaryAssignment_.Value = Convert.ToInt32(assignment["Assign_key"]) < 0 ? "NEW" : Convert.ToString(assignment["Assignment"]);
				temporaryAssignment_.ParentClassID = classKey;
				temporaryAssignment_.PrimaryKey = Convert.ToInt32(assignment["Assign_key"]);

				object assignmentsFolderReference = treeData_.FindItem(typeof(OrgCenterTreeAssignmentsFolder),classKey);

				// If the class is not in the current tree, nothing is inserted or focused, and
				// temporaryAssignment_ refers to an item outside the tree.
				if (assignmentsFolderReference != null)
				{
					OrgCenterTreeAssignmentsFolder assignmentsFolder = (OrgCenterTreeAssignmentsFolder) assignmentsFolderReference;

					CreateDummyAssignment();
					CreateDummyAssignment();
					suppressFocusedNodeEvent_ = true;
					// Inserted under the class's assignments folder, found by the shared class
					// key.
					treeData_.AddItem((OrgCenterTreeItem)temporaryAssignment_,assignmentsFolder.ID);
					suppressFocusedNodeEvent_ = false;
					suppressFocusedNodeEvent_ = true;
					treeList1.FocusedNode = this.treeList1.FindNodeByKeyID(temporaryAssignment_.ID);
					suppressFocusedNodeEvent_ = false;

					// Queued so that the next focus change removes the unsaved assignment from the
					// tree.
					nodesToRemoveOnNextFocusChange_.AddRange(new OrgCenterTreeItem[] {temporaryAssignment_});

				}
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}


		}

		private OrgCenterTreeItem CreateDummyAssignment()
		{
			OrgCenterTreeItem dummy = new OrgCenterTreeAssignmentItem(treeData_,"...");
			return dummy;
		}

		/// <summary>
		/// Selects an assignment based on the assignment key.
		/// </summary>
		/// <param name="assignmentKey"></param>
		public void SelectAssignment(int assignmentKey)
		{
			try
			{
				// Searches only the current treeData_. A missing key does nothing, and because
				// events are suppressed no selection event is raised either way.
				object classAssignment = treeData_.FindItem(typeof(OrgCenterTreeAssignmentItem),assignmentKey);
				if (classAssignment != null)
				{
					suppressFocusedNodeEvent_ = true;
					treeList1.FocusedNode = this.treeList1.FindNodeByKeyID(((OrgCenterTreeAssignmentItem)classAssignment).ID);
					suppressFocusedNodeEvent_ = false;
				}

			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}

		}

		private event System.EventHandler OrgCenterTreeActivated_;

		public event System.EventHandler OrgCenterTreeActivated
		{
			add
			{
				 OrgCenterTreeActivated_ +=value; 
			}
			remove
			{
				OrgCenterTreeActivated_ -=value; 
			}
		}

		protected void RaiseTreeActivated()
		{
			try
			{
				// Called on every mouse-down, after every focus change and on term-label clicks. A
				// listener's exception is shown in a dialog instead of stopping the caller.
				if (this.OrgCenterTreeActivated_ != null)
					OrgCenterTreeActivated_(this,EventArgs.Empty);
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}

		}

		/// <summary>
		/// Removes any pending temporary nodes and notifies listeners
		/// about the newly focused item, unless focus events are suppressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			// Two phases: the queued temporary nodes are removed first, and listeners are notified
			// afterwards. The removal therefore happens even when notification is suppressed.
			try
			{
                bool SuppressFocusedNodeEventOld;

                //--------------------------------------------
				// Special case.  
				// If the old selection was there to be deleted because
				// the user has hit the cancel button (and the data has not
				// even been saved to the database), restore the old selection
				// to the tree after we remove the node or nodes from the tree.
				while (this.nodesToRemoveOnNextFocusChange_.Count > 0)
				{
					// treeList1.FocusedNode is already the newly focused node. Its ID is recorded
					// so focus can be put back on it after the list changes.
					int oldSelectedNodeID = (int)this.treeList1.FocusedNode["ID"];
					OrgCenterTreeItem nodeToRemove = (OrgCenterTreeItem)nodesToRemoveOnNextFocusChange_[0];
					SuppressFocusedNodeEventOld = this.suppressFocusedNodeEvent_;
					this.suppressFocusedNodeEvent_ = true;
					nodesToRemoveOnNextFocusChange_.RemoveAt(0);
					this.suppressFocusedNodeEvent_ = SuppressFocusedNodeEventOld;


					// The new focus is on the node being removed, so focus moves to the parent of
					// the previously focused node instead, and that parent becomes the node to
					// restore.
					if(nodeToRemove.ID == (int)this.treeList1.FocusedNode["ID"])
					{
						try
						{
								// The handler is detached while focus is set here so that this
								// change does not re-enter the method. The finally block
								// re-attaches it even if setting focus throws.
								this.treeList1.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
							this.treeList1.FocusedNode = e.OldNode.ParentNode;
							oldSelectedNodeID = (int)this.treeList1.FocusedNode["ID"];
						}
						finally
						{
								this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
						}
					}
					
					try
					{
						// The handler stays detached through the removal and the refocus so that
						// neither starts a nested pass over the queue.
						this.treeList1.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
						SuppressFocusedNodeEventOld  = this.suppressFocusedNodeEvent_;
						treeData_.RemoveItem(nodeToRemove);
						this.suppressFocusedNodeEvent_ = SuppressFocusedNodeEventOld;


						// Restore the old selection if needed.
						
						OrgCenterTreeItem nodeToRestoreSelection = treeData_.FindItemById(oldSelectedNodeID);
						// If the remembered item is gone, focus stays wherever the tree left it.
						if (nodeToRestoreSelection != null)
						{
							this.treeList1.FocusedNode = this.treeList1.FindNodeByKeyID(nodeToRestoreSelection.ID);
						}
					}
					finally
					{
						this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
					}
				}
                

				//--------------------------------------------
				// If the focus shouldn't be able to change (i.e.
				// an event should be suppressed) do nothing,
				// otherwise demultiplex the events.
				if (suppressFocusedNodeEvent_)
					return;

				// Clearing these makes the next SelectTemporaryNewClassItem build a fresh
				// placeholder, and stops SelectTemporaryAssignment from removing an item the loop
				// has already handled.
				temporaryAssignment_ = null;
				temporaryNewClassItem_ = null;


				DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode = this.treeList1.FocusedNode;

				if (focusedNode != null)
				{
					// Get a reference to the corresponding TreeItem object.
					OrgCenterTreeItem focusedTreeItem  = treeData_.FindItemById((int)focusedNode["ID"]);

					// A node with no matching item in treeData_ raises nothing.
					if (focusedTreeItem != null)
					{
						//--------------------------------------------
						// When the add class node is selected, notify the form.
						if (focusedTreeItem is OrgCenterTreeAddClassItem && addClassSelected_ != null)
						{
							addClassSelected_(this,EventArgs.Empty);
						}

						//--------------------------------------------
						// when the add term node is selected, notify the form.
						if (focusedTreeItem is OrgCenterTreeAddTermItem && addTermSelected_ != null)
						{
							addTermSelected_(this,EventArgs.Empty);
						}


						//--------------------------------------------
						// When a class is selected, notify the form.
						if (focusedTreeItem is OrgCenterTreeClassItem && classItemSelected_ != null)
						{
							classItemSelected_(this,new ClassItemSelectedArgs((OrgCenterTreeClassItem)focusedTreeItem));
						}

						//--------------------------------------------
						// When a class notes (hmwrk) folder is selected, notify the form.
						if (focusedTreeItem is OrgCenterTreeClassNotesItem && classNotesItemSelected_ != null)
						{
							classNotesItemSelected_(this, new ClassNotesItemSelectedArgs((OrgCenterTreeClassNotesItem)focusedTreeItem));
						}
					

						//--------------------------------------------
						// When the assignments folder is selected, notify the form.
						if (focusedTreeItem is OrgCenterTreeAssignmentsFolder && assignmentsFolderSelected_ != null)
						{
							assignmentsFolderSelected_(this,new AssignmentsFolderSelectedArgs((OrgCenterTreeAssignmentsFolder)focusedTreeItem));
						}

                        // The type checks are independent if statements, so an item that matches
                        // more than one type raises each matching event, in this order.
                        if (focusedTreeItem is OrgCenterTreeAssignmentItem && assignmentItemSelected_ != null) 
						{
                            assignmentItemSelected_ (this, new AssignmentItemSelectedArgs ((OrgCenterTreeAssignmentItem)focusedTreeItem));
                        }

                        if (focusedTreeItem is OrgCenterTreeTermItem && termItemSelected_ != null)
						{
							termItemSelected_(this,new TermItemSelectedArgs((OrgCenterTreeTermItem)focusedTreeItem));
						}
					}
				}
            }
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}


		/// <summary>
		/// Called when user rt-clicks on a term or class
		/// Responsible for displaying the context menus.
		/// </summary>
		private void treeList1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Raised for every mouse button before any hit testing.
				RaiseTreeActivated();

				if (e.Button == MouseButtons.Right)
				{
					// Only a right-click on a node goes further; clicks on empty space open no
					// menu.
					TreeListHitInfo hitInfo = treeList1.GetHitInfo(new Point(e.X,e.Y));
					if (hitInfo.Node != null)
					{

						// Focusing the node first runs the full FocusedNodeChanged path, so a
						// right-click raises the selection event before the menu opens.
						treeList1.FocusedNode = hitInfo.Node;

						OrgCenterTreeItem treeItem = treeData_.FindItemById((int)hitInfo.Node["ID"]);

						if (treeItem != null)
						{
							if (treeItem is OrgCenterTreeTermItem)
							{
								// The ampersand makes C the menu access key; the text follows the
								// item's label.
								mnuNewClassForTerm.Text = "New &Class for " + treeItem.Value;
								
								OrgCenterTreeTermItem term = (OrgCenterTreeTermItem) treeItem; 
							
								// Set before Show, which is modal; the menu handlers read
								// LastMenuPrimaryKey.
								LastMenuPrimaryKey = term.PrimaryKey;
								menuTermItem.Show(treeList1,new Point(e.X,e.Y));
							}
						
							// Only term and class items get a context menu; other node types get
							// none.
							if (treeItem is OrgCenterTreeClassItem)
							{
								mnuNewAssignment.Text = "New &Assignment for " + treeItem.Value;

								OrgCenterTreeClassItem item = (OrgCenterTreeClassItem) treeItem; 
							
								LastMenuPrimaryKey = item.PrimaryKey;
								menuClassItem.Show(treeList1,new Point(e.X,e.Y));
							}
						}



					}
				}
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void lblTermName_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Rebuilds the current term, which resets focus and discards the temporary nodes.
                // With key -1 it redraws the Add Term state.
                this.SelectTerm(this.SelectedTermKey);
				RaiseTreeActivated();
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void OrgCenterTree_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// XtraTreelist wants to have it's fullExpand function called AFTER the control is shown
			// Otherwise, it doesn't expand completely.
			try
			{
				// The flag is set before FullExpand, so a failing or re-entrant paint does not
				// repeat the expand.
				if (!this.madeSureTreeIsExpanded_)
				{
					this.madeSureTreeIsExpanded_ = true;
					treeList1.FullExpand();
				}
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void treeList1_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			try
			{
				// Every completed focus move, whether from code or from the user, counts as
				// activating the tree.
				RaiseTreeActivated();

			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void treeList1_BeforeExpand(object sender, DevExpress.XtraTreeList.BeforeExpandEventArgs e)
		{

		}

		private void treeList1_BeforeCollapse(object sender, DevExpress.XtraTreeList.BeforeCollapseEventArgs e)
		{
			// Collapse is always refused, which keeps every node expanded after FullExpand.
			e.CanCollapse = false;
		}

		private void OrgCenterTree_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// This event is so that the user can listen to a 'BeforeFocusNode' event on the treeList.
		/// </summary>
		private BeforeFocusNodeEventHandler BeforeFocusNode_;
		
		public event DevExpress.XtraTreeList.BeforeFocusNodeEventHandler BeforeFocusNode
		{
			add
			{
				BeforeFocusNode_ +=value; 
			}
			remove
			{
				BeforeFocusNode_ -=value; 
			}
		}

		/// <summary>
		/// Dispatches the treeList1.BeforeFocusNode event.
		/// </summary>
		private void treeList1_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
		{
			try
			{
				// Forwarded with treeList1 as sender and the original args, so changes listeners
				// make to the args reach treeList1. Programmatic moves made under suppression are
				// not forwarded.
				if (!suppressFocusedNodeEvent_ && BeforeFocusNode_ != null)
					BeforeFocusNode_(sender,e);
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		/// <summary>
		/// Called when a class is edited on a different part of the tree.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="classID"></param>
		private void OrgCenterGlobalEvents_ClassChanged(object sender, int classID)
		{
		}

		/// <summary>
		/// Handles the event of a class being deleted, and rebuilds the 
		/// current tree.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="classID"></param>
		private void OrgCenterGlobalEvents_ClassDeleted(object sender, int classID)
		{
			try
			{
				//--------------------------------------------
				// Reset the tree to its current state, without changing the selection.
				CreateTree(SelectedTermKey);
			}
			catch (Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}

		}


		private void mnuDeleteTerm_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The key is the term key stored when the term menu was opened.
				actionHandler_.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.Delete,OrgCenterRecordType.Term,LastMenuPrimaryKey));
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void mnuDeleteClass_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The key is the class key stored when the class menu was opened.
				actionHandler_.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.Delete,OrgCenterRecordType.Class,LastMenuPrimaryKey));
			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}		
		}

		private void mnuEditTerm_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Edit acts on the right-clicked term.
				actionHandler_.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.Edit,OrgCenterRecordType.Term,LastMenuPrimaryKey));

			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}

		private void mnuNewTerm_Click(object sender, System.EventArgs e)
		{
			try
			{
				// No key is passed because the term does not exist yet. The designer hides this
				// menu item, so it runs only if the item is made visible.
				actionHandler_.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.New,OrgCenterRecordType.Term));

			}
			catch(Exception exc)
			{
				CalvaZo.ErrorReportForm.ShowDialog(exc.Message,exc);
			}
		}
	}
}
