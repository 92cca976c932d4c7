/*
 * A user control that shows an assignment list on top and, below a splitter, a read-only grid of
 * the resources for the selected assignment. Setting Assignments hands the table to the list and
 * selects its first row, which loads that assignment's resources, filters the grid to it and
 * raises MenuContextChanged. The control answers the menu's enable queries and performs its
 * actions: edit is forwarded through AssignmentEditRequest, and delete goes through the ClassHome
 * two parents up. The isDeletedHere flag links that delete to the later global AssignmentDeleted
 * event, so only the instance that started the delete reloads its class.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using AlroNor;
using CalvaZo;
using AlroNor.GlobalEvents;



namespace RenvaBex
{
	/// <summary>
	/// Summary description for AssignmentsHome.
	/// </summary>
	public class AssignmentsHome : System.Windows.Forms.UserControl
		,RenvaBex.MenuContext.IAssignmentActionConsumer
	{
		#region Class variables

			public delegate void AssignmentStatusHandler(object sender, System.EventArgs e);
			/// <summary>
			/// Re-raised from the list's own status event, with this control as sender and
			/// EventArgs.Empty as arguments.
			/// </summary>
			public event AssignmentStatusHandler AssignmentStatusChanged;
			private System.Data.DataTable assignments_;
			private System.Windows.Forms.Splitter splitter1;
			private System.Data.DataTable resourceTbl;
			private AssignmentList assignmentList;
			private EVRIREN.ResourceManagerGrid resourceManagerGrid1;
			/// <summary>
			/// Set to true just before a delete starts here and cleared if the action returns false
			/// or throws; the global deleted handler reloads the class only while it is true and
			/// then clears it.
			/// </summary>
			private bool isDeletedHere = false;

			/// <summary>
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.Container components = null;
			#endregion
		
		public AssignmentsHome()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			resourceManagerGrid1.HideBackgroundImageOnToolbar();
		}


		public DataTable Assignments
		{
			get
			{
				return this.assignments_;
			}
			// The value must not be null because Rows.Count is read. The handler is called
			// directly with a null sender, so a non-empty table behaves as if its first row was
			// clicked, and an empty one clears the grid's rows.
			set
			{
				this.assignments_ = value;
				assignmentList.Assignments = value;
				if(value.Rows.Count > 0)
				{
					this.assignmentList_AssignmentSelected(null,value.Rows[0]);
				}
				else
				{
					this.assignmentList_AssignmentSelected(null,null);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(assignmentList != null)
				{
					assignmentList.AssignmentDeselected -= new System.EventHandler(this.assignmentList_AssignmentDeselected);
					assignmentList.AssignmentSelected -= new AssignmentSelectedHandler(this.assignmentList_AssignmentSelected);
					assignmentList.AssignmentDoubleClicked -= new AssignmentSelectedHandler(this.assignmentList_AssignmentDoubleClicked);
					assignmentList.AssignmentStatusChanged -= new RenvaBex.AssignmentList.AssignmentStatusHandler(this.OnAssignmentListAssignmentStatusChanged);

				}
				// AssignmentDeleted is reached through the type name, so it is a static event
				// subscribed in InitializeComponent, and it keeps this control referenced until
				// removed here.
				OrgCenterGlobalEvents.AssignmentDeleted -= new AssignmentChangedHandler(OrgCenterGlobalEvents_AssignmentDeleted);
				if(assignments_ != null)
				{
					assignments_.Dispose();
				}
				if(resourceTbl != null)
				{
					resourceTbl.Dispose();
				}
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
			this.assignmentList = new RenvaBex.AssignmentList();
			this.resourceManagerGrid1 = new EVRIREN.ResourceManagerGrid();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.SuspendLayout();
			// 
			// assignmentList
			// 
			this.assignmentList.Dock = System.Windows.Forms.DockStyle.Top;
			this.assignmentList.Location = new System.Drawing.Point(0, 0);
			this.assignmentList.Name = "assignmentList";
			this.assignmentList.Size = new System.Drawing.Size(696, 312);
			this.assignmentList.TabIndex = 0;
			this.assignmentList.AssignmentDeselected += new System.EventHandler(this.assignmentList_AssignmentDeselected);
			this.assignmentList.AssignmentSelected += new RenvaBex.AssignmentSelectedHandler(this.assignmentList_AssignmentSelected);
			this.assignmentList.AssignmentDoubleClicked += new RenvaBex.AssignmentSelectedHandler(this.assignmentList_AssignmentDoubleClicked);
			this.assignmentList.AssignmentStatusChanged += new RenvaBex.AssignmentList.AssignmentStatusHandler (this.OnAssignmentListAssignmentStatusChanged);
			// 
			// resourceManagerGrid1
			// 
			this.resourceManagerGrid1.BackColor = System.Drawing.SystemColors.Control;
			this.resourceManagerGrid1.DataSource = null;
			this.resourceManagerGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resourceManagerGrid1.Enabled = false;
			this.resourceManagerGrid1.Location = new System.Drawing.Point(0, 320);
			this.resourceManagerGrid1.Name = "resourceManagerGrid1";
			this.resourceManagerGrid1.ReadOnly = true;
			this.resourceManagerGrid1.Size = new System.Drawing.Size(696, 272);
			this.resourceManagerGrid1.TabIndex = 1;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 312);
			this.splitter1.MinSize = 150;
			this.splitter1.MinExtra = 150;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(696, 8);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			//
			// Global Events Event Handle
			//
			OrgCenterGlobalEvents.AssignmentDeleted +=new AssignmentChangedHandler(OrgCenterGlobalEvents_AssignmentDeleted);
			//
			// AssignmentsHome
			//
			this.AllowDrop = true;
			this.Controls.Add(this.resourceManagerGrid1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.assignmentList);
			this.Name = "AssignmentsHome";
			this.Size = new System.Drawing.Size(696, 592);
			this.ResumeLayout(false);
		}
		
		
		#endregion
		#region Assignment Home specific
		
		/// <summary>
		/// Add is always enabled, and Edit and Delete only while the list has a selected row; any
		/// other action value throws.
		/// </summary>
		public bool IsActionEnabled(RenvaBex.MenuContext.AssignmentActions action)
		{
			switch (action)
			{
				case (RenvaBex.MenuContext.AssignmentActions.AddAssignment):
					return true;
				case (RenvaBex.MenuContext.AssignmentActions.DeleteAssignment):
					if(assignmentList.SelectedAssignment != null)
						return true;
					else
						return false;
				case (RenvaBex.MenuContext.AssignmentActions.EditAssignment):
					if(assignmentList.SelectedAssignment != null)
						return true;
					else
						return false;
				default:
					throw new Exception("Unhandled assignment action of " + action.ToString() + " for summary");
			}
		}

		public bool NewAssignment()
		{
			assignmentList.ShowAllAssignments();
			MessageBox.Show("add in ass. editor home");
			return false;
		}

		/// <summary>
		/// Returns true once the request is raised, passing the selected row, which may be null.
		/// With no subscriber it throws instead of returning false.
		/// </summary>
		public bool EditAssignment()
		{
			if(AssignmentEditRequest != null)
			{
				AssignmentEditRequest(this,assignmentList.SelectedAssignment);
				return true;
			}
			else
			{
				throw new Exception("No event hooked up to edit assignment");
			}
		}

		public bool DeleteAssignment()
		{

			try
			{
                this.isDeletedHere = true;
				// The grandparent is cast to ClassHome, so a different parent chain throws here
				// and is reported by the catch. The record key is read from the selected row's
				// Assign_key column.
				bool result = ((RenvaBex.ClassHome)(this.Parent.Parent)).ActionHandler.PerformAction(new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.Delete,RenvaBex.Actions.OrgCenterRecordType.Assignment,Convert.ToInt32(assignmentList.SelectedAssignment["Assign_key"])));
				if(!result)
					this.isDeletedHere = false;
				return result;
			}
			catch(Exception ex)
			{
				this.isDeletedHere = false;
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				
				return false;
			}
		}

		/// <summary>
		/// classID is the class to reload; LoadClass is called with false as its second argument.
		/// </summary>
		private void OrgCenterGlobalEvents_AssignmentDeleted(object sender, int classID)
		{
			try
			{
				if(this.isDeletedHere == true)
				{
					((ClassHome)this.Parent.Parent).LoadClass(classID, false);
                    this.isDeletedHere = false;
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}
		#endregion
		
		#region MenuContext Events
		public void RaiseMenuContextChanged()
		{
			if(this.MenuContextChanged != null)
			{
				
				this.MenuContextChanged(this, new RenvaBex.MenuContext.MenuContextChangedArgs());
			}	
		}
		
		public event RenvaBex.MenuContext.MenuContextChangedHandler MenuContextChanged;
		public event AssignmentSelectedHandler AssignmentEditRequest;
		#endregion


		#region GUI event handlers

		/// <summary>
		/// For a row, this fetches its resources by Assign_key, raises the menu change, binds the
		/// grid and filters it to that key, then enables the grid. For null, it only empties the
		/// rows of the grid's current source and leaves Enabled unchanged.
		/// </summary>
		private void assignmentList_AssignmentSelected(object sender, System.Data.DataRow assignment)
		{
			if(assignment != null)
			{
				resourceTbl = DataAccess.GetAssignmentResources(Convert.ToInt32(assignment["Assign_key"]));
				RaiseMenuContextChanged();

				resourceManagerGrid1.DataSourceTbl = resourceTbl;
				resourceManagerGrid1.SetFilter("Assign_key",
					Convert.ToInt32(assignment["Assign_key"]));
				this.resourceManagerGrid1.Enabled = true;
			}
			else
			{
				// clear it
				if(resourceManagerGrid1.DataSource != null)
				{
					resourceManagerGrid1.DataSource.Rows.Clear();
				}
			}
		}

		/// <summary>
		/// Routed through EditAssignment, so a double-click throws when no edit handler is
		/// attached.
		/// </summary>
		private void assignmentList_AssignmentDoubleClicked(object sender, System.Data.DataRow assignment)
		{
			EditAssignment();
		}

		/// <summary>
		/// Keeps the last resource table but filters on Assign_key -1, which hides every row unless
		/// an assignment has that key, and disables the grid.
		/// </summary>
		private void assignmentList_AssignmentDeselected(object sender, EventArgs e)
		{
			RaiseMenuContextChanged();
			resourceManagerGrid1.DataSourceTbl = resourceTbl;
			resourceManagerGrid1.SetFilter("Assign_key",
				-1);
			this.resourceManagerGrid1.Enabled = false;
			
		}
		#endregion

  		private void panel3_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}
		
		private void OnAssignmentListAssignmentStatusChanged(object sender,EventArgs e)
		{
			if(AssignmentStatusChanged != null)
			{
				this.AssignmentStatusChanged(this,EventArgs.Empty);
			}
		}
	}
}
