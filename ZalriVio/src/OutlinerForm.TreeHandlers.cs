/*
 * Event handlers and helpers for an outline editor form: a tree of numbered nodes that users edit,
 * move, insert, promote, demote and delete, plus a rich-text editor for the focused node, a
 * preview window, saving and spell checking. Node text is drawn by hand, with a number prefix from
 * the active formatter and a bullet image chosen by depth. While outlinePreview_ is set, the
 * structural buttons do nothing and the tree is disabled; disposing the preview clears the field
 * again. SaveOutline reports through canClose, which the closing handler reads to decide whether
 * to cancel. ri_NodeEditor is created the first time a Name cell asks for an editor, and later
 * handlers rely on it.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;

using Syncfusion.Windows.Forms.Grid;

using ZalriVio;

#endregion	

namespace ZalriVio
{
	public partial class OutlinerForm : System.Windows.Forms.Form, CalvaZo.IOutlinerForm, CalvaZo.IElneDorDocument
	{
		#region Documentation common
		/// <summary>
		/// With a null filename the user picks a file and the name is kept in currentFilename_;
		/// otherwise the given name is used as is. After writing, the dirty flags are cleared, the
		/// file is recorded as a recent outline, and in assignment mode (currentAssignmentKey_ not
		/// -1) pending resource and URL rows go to the database. Callers read canClose: it is true
		/// after a save that gets this far and false if the dialog is cancelled or any step throws.
		/// </summary>
		private void SaveOutline(string filename)
		{
			try
			{
				if (filename == null)
				{
					// Cancelling the dialog sets canClose to false and ends the method, even
					// if FileName already holds a name from an earlier save.
					DialogResult result = saveFileDialog.ShowDialog(this.FindForm());
					if (result == DialogResult.OK)
					{
						canClose = true;
					}
					else
					{
						canClose = false;
						return;
					}

					if (saveFileDialog.FileName != "" && saveFileDialog.FileName != null)
					{
						filename = saveFileDialog.FileName;
						currentFilename_ = filename;					
					}
					else
					{
						return; 
					}
				}
			
				// The open cell editor is closed before writing, so the text being typed in the
				// focused node is in the tree when it is saved.
				treeOutline.CloseEditor();
				treeOutline.HideEditor();
				treeOutline.EndUpdate();
			
				SaveOutlineToFile(filename);
				// On the dialog path the name is never empty here; a direct call with "" skips
				// clearing the dirty flags.
				if (filename != "" && filename != null)
				{
					canClose = true;
					outlineElementEditor.IsDirty = false;					
					if (ri_NodeEditor.IsDirty)
					{
						ri_NodeEditor.IsDirty = false;
					}
				}
			
				CurrentFilename = filename;
				AlroNor.DataAccess.InsUpdRecentDocument(filename, AlroNor.MRUDocumentType.Outline);

				// want to save resources if assignment mode
				if (currentAssignmentKey_ != -1)
				{
					// EndCurrentEdit on each binding's currency manager commits a row still being
					// edited in the resources grid into dtResources, so GetChanges below can see
					// it.
					for (int i = 0; i < resManagerGrid.DataBindings.Count; i++)
					{
						CurrencyManager cm = (CurrencyManager)resManagerGrid.DataBindings[i].BindingManagerBase;
						cm.EndCurrentEdit(); 
					}
			
					if (dtResources != null)
					{
						// GetChanges returns null when no row changed, so the database is called
						// only with real changes. AcceptChanges then marks them saved, so
						// IsModified and the close prompt stop counting them.
						if (dtResources.GetChanges() != null)
						{
							AlroNor.DataAccess.InsUpdAssignmentResources(dtResources.GetChanges());
							dtResources.AcceptChanges();
						}	
					}
					if (assignment_urls != null)
					{
						if (assignment_urls.GetChanges() != null)
						{
							// The websites grid's current cell and binder are ended before the
							// changed rows are taken and sent.
							gridWebsites.CurrentCell.EndEdit();
							gridWebsites.Binder.EndEdit();
							AlroNor.DataAccess.InsUpdAssignmentURLs(assignment_urls.GetChanges());
							assignment_urls.AcceptChanges();
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any failure keeps the form open on close and is shown to the user.
				canClose = false;
				CalvaZo.ErrorReportForm.ShowDialog(e.Message, e);
			}
		}
		// Hide and show association related elements
		public void ShowAssociation(bool show)
		{		
			// Showing docks the element editor at the top and lets panel1 fill the rest; hiding
			// gives the editor the whole area. Refresh is enabled only while the panel shows.
			if (show == true)
			{				
				panel1.Visible = true;				
				outlineElementEditor.Dock = System.Windows.Forms.DockStyle.Top;
				panel1.Dock = System.Windows.Forms.DockStyle.Fill;								
				brItmViewNormal.Checked = true;
				brItmVwRefresh.Enabled = true; 
			}
			else
			{				
				panel1.Visible = false;				
				outlineElementEditor.Dock = System.Windows.Forms.DockStyle.Fill;
				brItmVwRefresh.Enabled = false; 

			}
		}
		#endregion
		#region TreeUtil handlers

		/// <summary>
		/// The drag data holds the dragged node's ID as an int. Dropping on a node passes that node
		/// to MoveNode, which makes the dragged node one of its children. Dropping on empty space
		/// passes a null target, which moves it to the top level. Any other hit area leaves the
		/// tree as it was.
		/// </summary>
		private void treeOutline_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			
			try
			{
				TreeListHitInfo info = treeOutline.GetHitInfo(treeOutline.PointToClient(new Point(e.X, e.Y)));
				int id = (int) e.Data.GetData(typeof(int));
				TreeListNode node = treeOutline.FindNodeByID(id);				
				if (node != null)
				{
					TreeListNode hitNode = info.Node;
					if (info.HitInfoType == HitInfoType.Empty || hitNode != null)
					{
						treeOutline.MoveNode(node,hitNode, true);
						treeOutline.MakeNodeVisible(node);
					}
				}	
		
				// The cursor is reset and the dragged node gets focus and an open editor after the
				// drop.
				this.Cursor = Cursors.Default;
				treeOutline.FocusedNode = node;
				treeOutline.ShowEditor();
						
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Each text change is written into the focused node's Name.
		/// treeOutline_FocusedNodeChanged_1 copies the name back here, so the box and the node stay
		/// in step.
		/// </summary>
		private void txtNodeTitle_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				treeOutline.FocusedNode.SetValue("Name", txtNodeTitle.Text);
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Shows the runtime type name of the tree's data source in a message box.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				MessageBox.Show(treeOutline.DataSource.GetType().ToString());
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Works only while no preview window exists and a node is focused; NodeUtils does the
		/// move.
		/// </summary>
		private void btnPromoteNode_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (outlinePreview_ == null)
				{
					if (treeOutline.FocusedNode != null)
					{
						NodeUtils.PromoteNode(treeOutline.FocusedNode);
					}					
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Same guards as promotion; NodeUtils.DemoteNode performs the change.
		/// </summary>
		private void btnDemoteNode_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (outlinePreview_ == null)
				{
					if (treeOutline.FocusedNode != null)
					{					
						NodeUtils.DemoteNode(treeOutline.FocusedNode);
					}			
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Moves the focused node one place down among its siblings; the last sibling stays where
		/// it is. With three siblings, index 0 becomes 1, and index 2 (Count - 1) stays 2.
		/// parentNodes is the sibling list, taken from the root collection for a top-level node,
		/// and is needed only for its count.
		/// </summary>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (outlinePreview_ == null)
				{					
					if (treeOutline.FocusedNode != null)
					{
						treeOutline.CloseEditor();
						TreeListNode focusedNode = treeOutline.FocusedNode;					
						TreeListNodes parentNodes;					

						if (treeOutline.FocusedNode.ParentNode == null)
						{
							parentNodes = treeOutline.Nodes;						
						}
						else
						{
							parentNodes = treeOutline.FocusedNode.ParentNode.Nodes;						
						}

						int index = treeOutline.GetNodeIndex(treeOutline.FocusedNode);
						treeOutline.SetNodeIndex(treeOutline.FocusedNode, index == parentNodes.Count - 1 ? index : index + 1);
						// Focus is set back on the moved node before the editor is reopened, so
						// editing continues on the same node.
						treeOutline.SetFocusedNode(focusedNode);
						treeOutline.ShowEditor();					
					}
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Moves the focused node one place up, clamped at 0: index 3 becomes 2, and index 0 stays
		/// 0.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (outlinePreview_ == null)
				{	
					if (treeOutline.FocusedNode != null)
					{
						treeOutline.CloseEditor();						
						int index = treeOutline.GetNodeIndex(treeOutline.FocusedNode);
						treeOutline.SetNodeIndex(treeOutline.FocusedNode, index-1 < 0 ? 0 : index-1 );
						treeOutline.ShowEditor();					
					}
				}  
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Insertion is blocked while the preview window is open.
		/// </summary>
		private void btnInsertNodeAbove_Click(object sender, System.EventArgs e)
		{
			if (outlinePreview_ == null)
			{
				InsertNodeAbove();			
			}						
		}

		private void btnInsertNodeBelow_Click(object sender, System.EventArgs e)
		{
			if (outlinePreview_ == null)
			{
				InsertNodeBelow();			
			}
		}

		/// <summary>
		/// Adds an empty sibling below the focused node with the same font. The cast assumes every
		/// tree node is an OutlinerTreeNode. ri_EnterPressed also calls this method, so pressing
		/// Enter in the node editor adds a node.
		/// </summary>
		private void InsertNodeBelow()
		{			
			try
			{
				if (treeOutline.FocusedNode != null)
				{
					OutlinerTreeNode otn = (OutlinerTreeNode)treeOutline.FocusedNode;
					NodeUtils.InsertNodeBelow(treeOutline.FocusedNode, "", otn.NodeFont);
				}							 
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void InsertNodeAbove()
		{
			try
			{
				if (treeOutline.FocusedNode != null)
				{
					OutlinerTreeNode otn = (OutlinerTreeNode)treeOutline.FocusedNode;
					NodeUtils.InsertNodeAbove(treeOutline.FocusedNode, "", otn.NodeFont);
				}				 
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// The only top-level node is never deleted, so the outline keeps at least one node. One
		/// root with children meets all three tests (index 0, no parent, Count 1) and is refused.
		/// </summary>
		private void btnDeleteNode_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (outlinePreview_ == null)
				{
					int index = treeOutline.GetNodeIndex(treeOutline.FocusedNode);
					if (treeOutline.GetNodeIndex(treeOutline.FocusedNode) == 0 && treeOutline.FocusedNode.ParentNode == null && treeOutline.Nodes.Count == 1)
					{
						MessageBox.Show("You can not delete this node", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Information);			
					}
					else
					{
						// Detaching the handler keeps treeOutline_BeforeFocusNode from running for
						// any focus change during the deletion. It is attached again straight
						// after.
						treeOutline.BeforeFocusNode -= new BeforeFocusNodeEventHandler(this.treeOutline_BeforeFocusNode);
						treeOutline.DeleteNode(treeOutline.FocusedNode);
						treeOutline.BeforeFocusNode += new BeforeFocusNodeEventHandler(this.treeOutline_BeforeFocusNode);
						treeOutline.ShowEditor();
					}				
				}				
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Runs only with exactly one node selected. It appends an empty child under the focused
		/// node, copies the parent's font, expands the parent and moves focus and the editor to the
		/// new child.
		/// </summary>
		private void btnNewSubSection_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (outlinePreview_ == null)
				{
					treeOutline.CloseEditor();
					if (treeOutline.Selection.Count == 1)
					{
						TreeListNode newNode = treeOutline.AppendNode(new object[]{},treeOutline.FocusedNode);
						newNode["Name"] = "";
						OutlinerTreeNode otn = (OutlinerTreeNode)newNode;
						OutlinerTreeNode  focusedNode = (OutlinerTreeNode)treeOutline.FocusedNode;
						otn.NodeFont = focusedNode.NodeFont;
						treeOutline.FocusedNode.Expanded = true;										
						treeOutline.SetFocusedNode(newNode);
						treeOutline.ShowEditor();
					}				
				}			
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void treeOutline_GetNodeDisplayValue(object sender, DevExpress.XtraTreeList.GetNodeDisplayValueEventArgs e)
		{
		}

		/// <summary>
		/// Loads the newly focused node into the element editor, shows its name (null becomes "")
		/// in txtNodeTitle and refreshes an open preview.
		/// </summary>
		private void treeOutline_FocusedNodeChanged_1(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			try
			{
				if (treeOutline.Selection.Count == 1)
				{									
					outlineElementEditor.EditNode(treeOutline.FocusedNode); 
					String nName = (String)treeOutline.FocusedNode["Name"];
					txtNodeTitle.Text = nName == null ? "" : nName;	
					UpdatePreview();					
				}				
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Before focus leaves a node, the tree's enabled state is set from whether a preview
		/// exists. The element editor's edit is ended so its changes belong to the node being left.
		/// </summary>
		private void treeOutline_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
		{
			try
			{		
				if (outlinePreview_ == null)
				{		
					treeOutline.Enabled = true;			
				}
				else
				{
					treeOutline.Enabled = false;
				}
   
				outlineElementEditor.EndEdit();
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		#endregion

		/// <summary>
		/// The two format buttons act as a pair: each click checks one, unchecks the other and sets
		/// the numbering formatter used for drawing, editing and previews.
		/// </summary>
		private void btnScientificFormat_Click(object sender, System.EventArgs e)
		{						
			btnStandardFormat.Checked = false;
			btnScientificFormat.Checked = true;
			NodeLevelFormatter = StandardScienceOutline;
			IsStandardStyle = false;
		}

		private void btnStandardFormat_Click(object sender, System.EventArgs e)
		{			
			btnStandardFormat.Checked = true;
			btnScientificFormat.Checked = false;
			NodeLevelFormatter = StandardOutline;
			IsStandardStyle = true;
		}

		/// <summary>
		/// One RepositoryItemNodeEditor serves every Name cell. It is created on first request, so
		/// its three event handlers are attached only once. Enter, promote and demote from the
		/// editor reach ri_EnterPressed, ri_PromoteRequest and ri_DemoteRequest.
		/// </summary>
		private void treeOutline_GetCustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
		{
			try
			{
				if (e.Column.Caption == "Name")
				{
					if (ri_NodeEditor == null)
					{
						ri_NodeEditor = new RepositoryItemNodeEditor();
						ri_NodeEditor.EnterPressed += new EventHandler(this.ri_EnterPressed);
						ri_NodeEditor.PromoteRequest += new EventHandler(this.ri_PromoteRequest);
						ri_NodeEditor.DemoteRequest += new EventHandler(this.ri_DemoteRequest);
					}
					
					e.RepositoryItem = ri_NodeEditor;
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Each time the editor opens, it gets the current formatter and the focused node, so a
		/// format switch takes effect the next time it opens. If the editor has not been created
		/// yet, the error is reported and e.Cancel is left unchanged.
		/// </summary>
		private void treeOutline_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (ri_NodeEditor == null)
				{
					throw new Exception("Node editor is null");
				}

				ri_NodeEditor.NodeLevelFormatter = NodeLevelFormatter;	
				ri_NodeEditor.Node = treeOutline.FocusedNode;
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Raised by ri_NodeEditor. These three handlers act on the focused node with no check of
		/// outlinePreview_.
		/// </summary>
		private void ri_DemoteRequest(object sender, EventArgs e)
		{
			NodeUtils.DemoteNode(treeOutline.FocusedNode);
		}

		private void ri_PromoteRequest(object sender, EventArgs e)
		{
			NodeUtils.PromoteNode(treeOutline.FocusedNode);
		}

		private void ri_EnterPressed(object sender, EventArgs e)
		{			
			InsertNodeBelow();
		}

		/// <summary>
		/// For the Name column, the background is filled, then the formatter's number is drawn in a
		/// bold copy of the node font in blue, then the node text in its own font to the right. The
		/// text box starts after the number width plus a 5-pixel pad and is narrowed by the number
		/// and two pads. With X=40, Width=300 and a number 22 wide, the text starts at X=67 and is
		/// 268 wide. e.Handled stops the default drawing.
		/// </summary>
		private void treeOutline_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{			
			try
			{
				if (e.Column.Caption == "Name")
				{
					OutlinerTreeNode otn = (OutlinerTreeNode)e.Node;			
					Font nodeFont = otn.NodeFont;				  
					
					e.Style.FillRectangle(e.Graphics, e.Bounds);					
					String numberPart = nodeLevelFormatter_.FormatNode(e.Node);
					Font numberFont = new Font(nodeFont, FontStyle.Bold);
				
					int numberPartSize = (int)CalvaZo.FontUtils.MeasureString(e.Graphics, numberPart, numberFont).Width;
					int pad = 5;
				
					StringFormat sf = System.Drawing.StringFormat.GenericTypographic;
					sf.Alignment = StringAlignment.Near;
					sf.FormatFlags = StringFormatFlags.NoWrap; 
				
					e.Graphics.DrawString(numberPart, numberFont, Brushes.MediumBlue,
						e.Bounds, sf);										

					Rectangle textBounds = new Rectangle(e.Bounds.X + numberPartSize + pad, e.Bounds.Y, 
						e.Bounds.Width - numberPartSize - pad * 2, e.Bounds.Height);
					CalvaZo.FontUtils.GetStringBounds(e.Graphics, (String)e.Node["Name"], nodeFont, (RectangleF)textBounds); 

					e.Graphics.DrawString(e.Node["Name"].ToString(), otn.NodeFont, Brushes.Black, (RectangleF)textBounds, sf);										
					e.Handled = true;
				}				
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Every drag over the tree is shown as a move, matching the MoveNode done on drop.
		/// </summary>
		private void treeOutline_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				e.Effect = DragDropEffects.Move;
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void label2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// The bullet image cycles with depth: with four images, level 5 uses image 1. It is drawn
		/// unscaled at 15x15 over the filled background. An empty image list makes the modulo
		/// throw, and the error is reported.
		/// </summary>
		private void treeOutline_CustomDrawNodeImages(object sender, DevExpress.XtraTreeList.CustomDrawNodeImagesEventArgs e)
		{
			try
			{
				e.Graphics.FillRectangle(e.Style.BackBrush, e.Bounds);                
				e.Graphics.DrawImageUnscaled(bulletImages.Images[e.Node.Level % bulletImages.Images.Count],
					e.Bounds.X, e.Bounds.Y, 15, 15);
				e.Handled = true;
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Measures the number prefix the way treeOutline_CustomDrawNodeCell does and derives a
		/// text width from the tree width minus the prefix, two pads, 18 per level and 55. With a
		/// tree 400 wide, a prefix 20 wide and level 2, that gives 400-20-10-36-55 = 279.
		/// </summary>
		private void treeOutline_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e)
		{										
			try
			{
				OutlinerTreeNode otn = (OutlinerTreeNode)e.Node;			
				Font nodeFont = otn.NodeFont;				  
				String numberPart = nodeLevelFormatter_.FormatNode(e.Node);				
				Font numberFont = new Font(nodeFont, FontStyle.Bold);				
				int numberPartSize = (int)CalvaZo.FontUtils.MeasureString(treeOutline.CreateGraphics(), numberPart, numberFont).Width;
				int pad = 5;
				Rectangle numberRect = new Rectangle(0, 0, 
					treeOutline.Width - numberPartSize - pad * 2 - e.Node.Level * 18 - 55, 
					1000);
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}	
		}

		private void OnBtnExpandAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				treeOutline.FullExpand();
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// The preview window is created once and reused; its Disposed handler clears
		/// outlinePreview_, so the next click makes a new one. Edits in both editors are ended, the
		/// formatter and tree are handed over before UpdatePreview, and the tree stays disabled
		/// while the preview exists.
		/// </summary>
		private void btnPreviewDocument_Click(object sender, System.EventArgs e)
		{			
			try
			{								
				if (outlinePreview_ == null)
				{
					outlinePreview_ = new OutlinerPreview();								
					outlinePreview_.Disposed +=new System.EventHandler(outlinePreview__Disposed);
				}

				outlinePreview_.Show();
				outlinePreview_.BringToFront();
				outlineElementEditor.EndEdit();
				outlinePreview_.NodeLevelFormatter = NodeLevelFormatter;
				outlinePreview_.ParentTree = treeOutline;
				treeOutline.CloseEditor();
				UpdatePreview();
				treeOutline.Enabled = false;
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// A temporary OutlinerPreview only builds the tree's text structure, which is loaded into
		/// tern1 before the control command is issued.
		/// </summary>
		private void PrintTree()
		{
		  try
			{
				 OutlinerPreview printPreview = new OutlinerPreview();

				 printPreview.NodeLevelFormatter = NodeLevelFormatter;
				 printPreview.ParentTree = treeOutline;

				 string md = printPreview.GetTreeViewStruct();

				 tern1.Data = md;
				 
				 tern1.Refresh();
				 tern1.TerCommand(643);
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}			
		}

		/// <summary>
		/// Does nothing without an open preview; otherwise the preview is refreshed and then given
		/// the current assignment key.
		/// </summary>
		private void UpdatePreview()
		{
			try
			{
				if (outlinePreview_ != null)
				{
					outlinePreview_.UpdatePreview();
					outlinePreview_.CurrentAssignmentKey = currentAssignmentKey_;
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}			
		}

		/// <summary>
		/// Clearing the reference turns the structural buttons back on and lets the tree be enabled
		/// again on the next focus event.
		/// </summary>
		private void outlinePreview__Disposed(object sender, System.EventArgs e)
		{
			outlinePreview_ = null;
		}

		/// <summary>
		/// Connects the spell checker to its word dictionary and makes its suggestion window owned
		/// by this form.
		/// </summary>
		private void OutlinerForm_Load(object sender, System.EventArgs e)
		{			
			
			SpellChecker.Dictionary = wordDictionary;			
			SpellChecker.SuggestionForm.Owner = this;
		}
		
		#region IElneDorDocument Members

		/// <summary>
		/// True when the element editor, the node editor or unsaved resource rows have changes. It
		/// reads ri_NodeEditor, so the editor must already exist from
		/// treeOutline_GetCustomNodeCellEdit.
		/// </summary>
		public bool IsModified
		{
			get
			{
				if (outlineElementEditor.IsDirty || ri_NodeEditor.IsDirty || (dtResources != null && dtResources.GetChanges() != null))
				{	
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		#endregion
				
		/// <summary>
		/// Prompts only when the same conditions as IsModified hold. Yes saves and cancels the
		/// close if canClose ends false; Cancel keeps the form open; No closes without saving.
		/// </summary>
		private void OnOutlinerFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (outlineElementEditor.IsDirty || ri_NodeEditor.IsDirty || (dtResources != null && dtResources.GetChanges() != null))
				{	
					DialogResult result = MessageBox.Show("Save changes to " + this.Text + "?", "Question", MessageBoxButtons.YesNoCancel);					
			
					if (result == DialogResult.Yes)
					{
						this.outlineElementEditor.EndEdit();						
						// With a known file the form can close unless saving fails; with no file,
						// canClose comes from the save dialog's result.
						if (CurrentFilename != null)
						{														
							canClose = true;
							SaveOutline(CurrentFilename);
						}
						else
						{														
							SaveOutline(null);
						}
					
						if (!canClose)
						{					
							e.Cancel = true;					
						}
					}
					else if (result == DialogResult.Cancel)
					{						
						canClose = false;
						e.Cancel = true;													
					}
					else if (result == DialogResult.No)
					{						
						canClose = true;
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}						
		}

		/// <summary>
		/// isInitialPaint_ is cleared on the first paint and left alone after that.
		/// </summary>
		private void OutlinerForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (isInitialPaint_)
			{
				isInitialPaint_ = false;				
			}		
		}

		/// <summary>
		/// Keeps the tree disabled while a preview exists whenever the text editor takes focus.
		/// </summary>
		private void TextControl_GotFocus(object sender, System.EventArgs e)
		{					
			if (outlinePreview_ != null)
			{
				treeOutline.Enabled = false;
			}
			else
			{
				treeOutline.Enabled = true;
			}		   
		}

		/// <summary>
		/// For the listed actions, the toolbar is updated from the cursor only when no text is
		/// selected. Action 606 of type 1 renumbers the footnotes.
		/// </summary>
		private void OnTextControl_Action(object Sender, int ActionType, int ActionId)
		{
			try
			{
				// Mouse Right click and if text not selected must set curPos
				if ((ActionType == 1) && (ActionId == 602 || ActionId == 603 || ActionId == 604 || ActionId == 605 ))
				{
					if (outlineElementEditor.TextControl.TerGetTextSel() == null || outlineElementEditor.TextControl.TerGetTextSel().Equals(string.Empty))
					{
						OnTernPositionChanged();
					}
				}
			
				// catch Arrow buttons, left,right,up,dowm,pageUp pageDown,Home End
				if (ActionType == 5)
				{
					if (outlineElementEditor.TextControl.TerGetTextSel() == null || outlineElementEditor.TextControl.TerGetTextSel().Equals(string.Empty))
					{
						OnTernPositionChanged();
					}
				}			

				if (ActionType == 1)
				{
					if (ActionId == 606)
					{
						outlineElementEditor.AutoNumberFootNotes();
					}
				}
			}
			catch (Exception e)
			{
				CalvaZo.ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Reads the cursor position, the font at the cursor and the paragraph there, then sets the
		/// font name and size boxes and the image of each format and alignment button to match.
		/// </summary>
		private void OnTernPositionChanged()
		{			
			#region Variables declaration
			int cellPar = 0;
			int celPos = 0;
			
			int pFontId = 0;
			string pFname;
			int pFsize;
			int pFattr;
			int pParaId = 0;
			int pIndFirst = 0;
			int pIndLeft = 0;
			int pIndRight = 0;
			int pLineSpace;
			int pLineSpaceFont;

			int pLineSpaceLeading;
			int pTabs;
			int pTaType;
			int pAlignment = 0;

			#endregion

			#region CursorPos
			outlineElementEditor.TextControl.GetTerCursorPos(out celPos, ref cellPar);
			#endregion 

			#region Font
			pFontId = outlineElementEditor.TextControl.TerGetCurFont(celPos, cellPar);

			outlineElementEditor.TextControl.GetFontInfo(pFontId, out pFname, out pFsize, out pFattr);
			cmbBrItmFont.TextBoxValue = pFname; 
			cmbBrItmFontSize.TextBoxValue = pFsize.ToString();			

			// The branches treat pFattr as three bits: 1 picks underline image 25 over 21, 2 picks
			// bold image 23 over 20, 4 picks italic image 24 over 22. For 5, bold shows 20, italic
			// 24 and underline 25. Values above 7 leave all three images as they were.
			if( pFattr == 0)			
			{				
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 21;
							
			}
			else if( pFattr == 1)			
			{					
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 25;			
			}
			else if( pFattr == 2)			
			{				
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 21;			
			}
			else if( pFattr == 3)			
			{			
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 25;
			}	
			else if( pFattr == 4)			
			{				
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 21;
							
			}
			else if( pFattr == 5)			
			{					
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 25;			
			}
			else if( pFattr == 6)			
			{				
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 21;			
			}
			else if( pFattr == 7)			
			{			
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 25;
			}						            			
			#endregion
			
			#region Paragraph
			// This call overwrites cellPar and celPos. Below, each of four alignment values gives
			// one alignment button its second image; any other value leaves all four images
			// unchanged.
			outlineElementEditor.TextControl.TerGetParaInfo(celPos, 
				out pParaId, out pIndFirst, out pIndLeft, out pIndRight, 
				out pLineSpace, out pLineSpaceFont, out pLineSpaceLeading,
				out pTabs, out pTaType, out cellPar, out celPos, out pAlignment);			
			
			// Alignment
			if (pAlignment == 1024)
			{
				brItmAllignLeft.ImageIndex = 28;
				brItmAllignCenter.ImageIndex = 16;
				brItmAllignRight.ImageIndex = 15; 				
				brItmAllignJustify.ImageIndex = 17;				
			}
			else if (pAlignment == 1)
			{
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 30;
				brItmAllignRight.ImageIndex = 15; 				
				brItmAllignJustify.ImageIndex = 17;				
			}
			else if (pAlignment == 2)
			{
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 16;
				brItmAllignRight.ImageIndex = 29; 				
				brItmAllignJustify.ImageIndex = 17;				
			}
			else if (pAlignment == 2048)
			{
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 16;
				brItmAllignRight.ImageIndex = 15; 				
				brItmAllignJustify.ImageIndex = 31;				
			}		
			#endregion
		}

		/// <summary>
		/// Plain-text output is switched on while the text is handed to the checker, so it works on
		/// text rather than RTF markup. RTF output is restored after the check.
		/// </summary>
		private void OnBrItmToolsSpellCheckClick(object sender, System.EventArgs e)
		{
			outlineElementEditor.TextControl.RTFOutput = false;
			SpellChecker.Text = outlineElementEditor.TextControl.Data;
			SpellChecker.SpellCheck();
			outlineElementEditor.TextControl.RTFOutput = true;
		}

		/// <summary>
		/// Removes the trimmed word from TextIndex to TextIndex plus its length. "teh " at index 10
		/// becomes "teh" and covers 10 to 13.
		/// </summary>
		private void SpellCheckerDeletedWord(object sender, NetSpell.SpellChecker.SpellingEventArgs e)
		{
			string word = e.Word.Trim();
			outlineElementEditor.TextControl.TerSearchReplace2(word, "", 4, e.TextIndex, e.TextIndex + word.Length);
		}

		/// <summary>
		/// Replaces the trimmed word over the same range with the trimmed replacement.
		/// </summary>
		private void SpellCheckerReplacedWord(object sender, NetSpell.SpellChecker.ReplaceWordEventArgs e)
		{
			string word = e.Word.Trim();
			string replaceWord = e.ReplacementWord.Trim();			
			outlineElementEditor.TextControl.TerSearchReplace2(word, replaceWord, 4, e.TextIndex, e.TextIndex + word.Length);			
		}

		/// <summary>
		/// Collects the DataRows behind every selected grid row; grid row j maps to DataView row
		/// j-1, so a selection of grid rows 2–4 gives view rows 1, 2 and 3. On an error it reports
		/// it and returns the rows gathered so far.
		/// </summary>
		public DataRow[] SelectedFacts
		{
			get
			{				
				GridRangeInfoList rows  = gridFacts.Selections.GetSelectedRows(true, false);
				ArrayList dataRows = new ArrayList(); 
				try
				{
					foreach (GridRangeInfo gri in rows)
					{
						for (int j = gri.Top; j <= gri.Bottom; j++)
						{
							DataView dv = (DataView)gridFacts.DataSource; 
							DataRowView drv = dv[j-1];
							dataRows.Add(drv.Row);						
						}
					}
				}
				catch (Exception exception) 
				{
					CalvaZo.ErrorReportForm.ShowDialog(string.Empty, exception);					
				}				
				
				return (DataRow[])dataRows.ToArray(typeof(System.Data.DataRow)); 
			}
		}

		/// <summary>
		/// A right click opens a one-item menu at the click point; its item runs
		/// OnInsertFactClicked.
		/// </summary>
		private void OnGridFactsMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// if right button clicked
			if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
			{	
				ContextMenu menuContext = new ContextMenu();			
				menuContext.MenuItems.Add("Insert into document", new EventHandler(OnInsertFactClicked));				
				menuContext.Show(gridFacts, new Point(e.X, e.Y));
			}
		}

	}

}
