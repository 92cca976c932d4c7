/*
 * Provides an in-place editor for outline tree nodes. It shows a bold, auto-sized level number on
 * the left and a borderless multiline text box for the entry's text. Text edits are copied into
 * the base edit value and mark the editor dirty. Key handlers change the tree: Enter splits an
 * entry into two nodes, Backspace or Delete at the start of the text merges the entry into the
 * previous one, Tab and Shift+Tab raise demote and promote events, and Up or Down move to the
 * neighbouring entry once the caret cannot move. RepositoryItemNodeEditor keeps one NodeEditor and
 * passes the formatter and node on to it, so the formatter must be set before the node.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

namespace ZalriVio {
	/// <summary>
	/// A tree-list editor whose Node setter needs an OutlinerTreeNode and a NodeLevelFormatter that
	/// is already set, because it formats the label and reads the node's font straight away.
	/// </summary>
	public class NodeEditor : DevExpress.XtraEditors.BaseEdit {
		private System.Windows.Forms.Panel panel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBox;
		/// <summary>
		/// The tree node being edited, read by every key handler for its TreeList and neighbours.
		/// </summary>
		private DevExpress.XtraTreeList.Nodes.TreeListNode node_;
		protected DevExpress.XtraEditors.Repository.RepositoryItem repositoryItem_;
		private DevExpress.XtraEditors.Repository.RepositoryItem _properties;
		private DevExpress.XtraEditors.Repository.RepositoryItem fProperties;

		#region Component Designer generated code
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			this.fProperties = new DevExpress.XtraEditors.Repository.RepositoryItem();
			this._properties = new DevExpress.XtraEditors.Repository.RepositoryItem();
			this.panel = new System.Windows.Forms.Panel();
			this.label = new System.Windows.Forms.Label();
			this.textBox = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._properties)).BeginInit();
			//
			// fProperties
			//
			this.fProperties.Name = "fProperties";
			// 
			// _properties
			// 
			this._properties.Name = "_properties";
			// 
			// panel
			// 
			this.panel.BackColor = Color.White;
			this.panel.BorderStyle = BorderStyle.FixedSingle;
			this.panel.Dock = DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(92, 17);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(200, 40);
			this.panel.TabIndex = 0;
			// 
			// label
			// 
			this.label.BackColor = Color.White;
			this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.label.ForeColor = Color.MediumBlue;
			this.label.Location = new System.Drawing.Point(17, 17);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(40, 23);
			this.label.TabIndex = 0;
			this.label.Text = "1.2.1";
			this.label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NodeEditor_MouseDown);
			// 
			// textBox
			// 
			this.textBox.AcceptsTab = true;
			this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox.Location = new System.Drawing.Point(170, 17);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(100, 20);
			this.textBox.TabIndex = 0;
			this.textBox.Text = "textBox";
			this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.textBox.TextChanged +=new EventHandler(textBox_TextChanged);
			this.textBox.KeyUp +=new KeyEventHandler(textBox_KeyUp);
			// 
			// NodeEditor
			// 
			this.Properties.Name = "fProperties";
			this.Size = new System.Drawing.Size(75, 15);
			this.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.NodeEditor_FormatEditValue);
		
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._properties)).EndInit();
		}
		#endregion




		/// <summary>
		/// The label is added after the text box so that, in WinForms dock order, the left-docked
		/// label takes its strip first and the fill-docked text box gets the remaining width.
		/// </summary>
		public NodeEditor() {

			InitializeComponent();
			this.label.Dock = DockStyle.Left;
			this.textBox.Dock = DockStyle.Fill;
			this.panel.Controls.Add(this.textBox);
			this.panel.Controls.Add(this.label);
			this.Controls.Add(this.panel);
		}

		/// <summary>
		/// The setter writes only to the text box. Its TextChanged handler then copies the text
		/// into base.EditValue and sets the dirty flag, so the getter returns what the text box
		/// holds.
		/// </summary>
		public override object EditValue {
			get {
				return base.EditValue;
			}
			set {
				if (value == null) {
					throw new NullReferenceException("Tried to set EditValue to null");
				}

				if (this.textBox == null) {
					throw new NullReferenceException("Textbox not initialized");
				}
				textBox.Text = value.ToString();
			}
		}

		#region Public Property - IsDirty
		/// <summary>
		/// Caret position recorded when Up or Down goes down. KeyUp compares it with the new
		/// position to tell whether the arrow moved within the text. It starts at -1.
		/// </summary>
		int selectionStartOnLastKeyPress = -1;


		/// <summary>
		/// Set by typing and text changes. Only the IsDirty setter clears it.
		/// </summary>
		private bool isDirty = false;
		public bool IsDirty {
			get { return this.isDirty; }
			set { this.isDirty = value; }
		}
		#endregion

		/// <summary>
		/// Puts the caret at the join point, not at the end. For "abc" plus "def" the caret lands
		/// at 3, just before the appended text.
		/// </summary>
		public void AppendText(string text) {
			try {
				int saveSelectionStart = textBox.Text.Length;
				textBox.Text = textBox.Text + text;
				textBox.SelectionStart = saveSelectionStart;
				textBox.SelectionLength = 0;
				this.textBox.ScrollToCaret();
			} catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}

		public void SetCaretAtBeginningOfString() {
			try {
				this.textBox.SelectionStart = 0;
				this.textBox.SelectionLength = 0;
				this.textBox.ScrollToCaret();
			} catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}
		/// <summary>
		/// Entering the editor passes focus to the text box and puts the caret at position 0.
		/// </summary>
		protected override void OnEnter(EventArgs e) {
			try {
				base.OnEnter(e);
				this.textBox.Focus();
				this.textBox.SelectionStart = 0;
				this.textBox.ScrollToCaret();
			} catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}

		}

		#region Public Property - RepositoryItemNodeEditor
		/// <summary>
		/// Backed by repositoryItem_, which RepositoryItemNodeEditor.CreateEditor sets each time it
		/// hands out this editor.
		/// </summary>
		public RepositoryItemNodeEditor RepositoryItemNodeEditor {
			get {
				return (RepositoryItemNodeEditor)this.repositoryItem_;
			}
			set { this.repositoryItem_ = value; }
		}

		#endregion

		#region Public Property - Node
		public DevExpress.XtraTreeList.Nodes.TreeListNode Node {
			get {
				return this.node_;
			}
			// Casts the node to OutlinerTreeNode for its font, and formats the label through
			// NodeLevelFormatter. If either is missing, the setter throws, because it has no
			// catch.
			set {
				this.node_ = value;
				this.label.Text = NodeLevelFormatter.FormatNode(this.Node);
				this.label.Font = new Font(((OutlinerTreeNode)(this.Node)).NodeFont,FontStyle.Bold);
				this.label.AutoSize = true;
				this.textBox.Font = ((OutlinerTreeNode)(this.Node)).NodeFont;
				((OutlinerTreeNode)(this.Node)).NodeFontChanged +=new EventHandler(this.NodeFontChanged);
			}
		}
		
		/// <summary>
		/// After the font changes, the editor is closed so the tree list can reopen it with the new
		/// size.
		/// </summary>
		protected void NodeFontChanged(object sender,EventArgs args) {
			try {
				this.textBox.Font = ((OutlinerTreeNode)(this.Node)).NodeFont;
				this.Node.TreeList.CloseEditor();
			}
			catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
			
		}

		#endregion

		#region Public Fields - NodeLevelFormatter
		private SectionEnumerator.NodeLevelFormatter nodeLevelFormatter_;
		public SectionEnumerator.NodeLevelFormatter NodeLevelFormatter {
			get { return this.nodeLevelFormatter_; }
			set { this.nodeLevelFormatter_ = value; }
		}
		#endregion

		private void NodeEditor_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{

			try {
			} catch (Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}

		}


		/// <summary>
		/// Set when KeyDown has acted on a key. The following KeyPress copies it into Handled,
		/// which suppresses the character, for example the newline Enter would otherwise insert.
		/// KeyPress then resets it.
		/// </summary>
		bool keyDownHandled = false;

		/// <summary>
		/// Pressing on the label starts a drag that carries the node's Id, allowing Move or Link.
		/// </summary>
		private void NodeEditor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				if (this.Node != null) {
					this.label.DoDragDrop(this.Node.Id,DragDropEffects.Move|DragDropEffects.Link);
				}
			}
			catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}

		}

		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			try {
				base.EditValue = this.textBox.Text;
				this.isDirty = true;
			} catch (Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}

		private void textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try {
				this.isDirty = true;
				e.Handled = keyDownHandled;
				this.keyDownHandled = false;
			} catch (Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}

		/// <summary>
		/// A single editor handles every node, so each branch below captures this.Node before
		/// moving focus changes which node the editor serves.
		/// </summary>
		private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try {
				keyDownHandled = false;
				DevExpress.XtraTreeList.TreeList tl = this.Node.TreeList;
				if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back)) {
					// The text box's own Delete is held back: KeyUp does the Delete.
					e.Handled = (e.KeyCode == Keys.Delete);
					if (textBox.SelectionStart == 0){
						// The merge is skipped when the tree holds a single root with no children,
						// so the last entry cannot be deleted. For example, with previous entry
						// "abc" and current "def", Backspace at caret 0 leaves "abcdef" with the
						// caret at 3.
						if ((tl.Nodes.Count > 1) || (tl.Nodes[0].Nodes.Count > 0)) {
							keyDownHandled = true;
							TreeListNode node = this.Node;
							string remainingText = this.textBox.Text;
							// Focus moves off the node before it is deleted. The editor is then
							// reopened on the previous entry, which receives the leftover text.
							tl.MovePrev();
							NodeUtils.DeleteNodeAndReplaceWithChildren(node);
							tl.ShowEditor();
							this.AppendText(remainingText);

						}
					}
				}
				if (e.KeyCode == Keys.Up) {
					this.selectionStartOnLastKeyPress = this.textBox.SelectionStart;
				}
				if (e.KeyCode == Keys.Down) {
					this.selectionStartOnLastKeyPress = this.textBox.SelectionStart;
				}

				// Splits at the caret. For "hello world" with the caret at 6, this node keeps
				// "hello " and the new node gets "world", trimmed.
				if (e.KeyCode == Keys.Enter) {
					string firstPart = this.textBox.Text.Substring(0, this.textBox.SelectionStart);
					string secondPart = this.textBox.Text.Substring(this.textBox.SelectionStart);
					this.textBox.Text = firstPart;
					TreeListNode thisNode = this.Node;
					tl.MoveNext();
					int thisNodeIndex = tl.GetNodeIndex(thisNode);
					int nodeCount = (thisNode.ParentNode == null ? tl.Nodes.Count : thisNode.ParentNode.Nodes.Count);

					// GetNodeIndex gives the position among siblings, so index + 1 equal to the
					// sibling count means this is the last child.
					bool noNextSibling = ((thisNodeIndex + 1) == nodeCount);
					// If MoveNext left focus unchanged, or there is no next sibling, the new node
					// goes directly below this one. Otherwise it goes above the node that MoveNext
					// focused.
					if ((thisNode == tl.FocusedNode) || noNextSibling ) { // operating at the end of the tree 
						tl.SetFocusedNode(thisNode); 
						NodeUtils.InsertNodeBelow(thisNode, secondPart.Trim(), ((OutlinerTreeNode)thisNode).NodeFont);
					} else {
						// Insert above next sibling
						NodeUtils.InsertNodeAbove(tl.FocusedNode, secondPart.Trim(), ((OutlinerTreeNode)thisNode).NodeFont);
					}
					this.SetCaretAtBeginningOfString();
					keyDownHandled = true;
				}


				if (e.KeyCode == Keys.Tab) {
					// The text is written to the node's Name before the promote or demote event,
					// which may move the node.
					this.Node["Name"] = this.textBox.Text;

					keyDownHandled = true;
					e.Handled = true; // Mono's text box puts the tab in on KeyDown, not KeyPress
					int caret = this.textBox.SelectionStart;
					if ((e.Modifiers & Keys.Shift) == Keys.Shift) {
						this.RepositoryItemNodeEditor.RaisePromoteRequest();
					} else {
						this.RepositoryItemNodeEditor.RaiseDemoteRequest();
					}
					// The editor shown again on the moved entry puts the caret at its start (OnEnter).
					this.textBox.SelectionStart = caret;
				}
			} catch (Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}

		/// <summary>
		/// Delete is carried out here because KeyDown marked it handled. It removes the selection,
		/// or the one character after the caret. For example, "abc" with the caret at 1 becomes
		/// "ac" with the caret at 1. At the end of the text with no selection, the length is 0 and
		/// nothing changes.
		/// </summary>
		private void textBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try {
				DevExpress.XtraTreeList.TreeList tl = this.Node.TreeList;
				if (e.KeyCode == Keys.Delete) {
					int selectionStart = this.textBox.SelectionStart;

					// Windows delete processing
					int selectionLength = this.textBox.SelectedText.Length;
					if ((this.textBox.SelectedText.Length == 0) && (selectionStart < this.textBox.Text.Length)) {
						selectionLength = 1;
					}
					this.textBox.Text = this.textBox.Text.Remove(this.textBox.SelectionStart,selectionLength);
					this.textBox.Select(selectionStart,0);
				}
				// if pressing up arrow, but cursor hasn't moved, move to previous line
				if (e.KeyCode == Keys.Up) {
					// An unchanged caret means the arrow could not move within the text, so the
					// previous entry is focused and edited instead.
					if (this.selectionStartOnLastKeyPress == this.textBox.SelectionStart) {
						tl.MovePrev();
						tl.ShowEditor();
						e.Handled = true;
					}
				}
				if (e.KeyCode == Keys.Down) {
					if (this.selectionStartOnLastKeyPress == this.textBox.SelectionStart) {
						tl.MoveNext();
						tl.ShowEditor();
						e.Handled = true;
					}
				}
			} catch (Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}

		#region Override isNeededKey
		/// <summary>
		/// Keys listed here are kept by the editor rather than used by the tree list. The
		/// comparison uses KeyData, which includes modifiers, so combinations such as Shift+Tab do
		/// not match and go to the base check.
		/// </summary>
		public override bool IsNeededKey(System.Windows.Forms.KeyEventArgs e) {
							
			try {
				Keys[] passThruKeys = new System.Windows.Forms.Keys[]{
																	   System.Windows.Forms.Keys.Tab,
																	   System.Windows.Forms.Keys.Up,
																	   System.Windows.Forms.Keys.Down,
																	   System.Windows.Forms.Keys.Left,
																	   System.Windows.Forms.Keys.Right,
																	   System.Windows.Forms.Keys.Home,
																	   System.Windows.Forms.Keys.End,
																	   System.Windows.Forms.Keys.Enter,
																	   System.Windows.Forms.Keys.Return };
				if (Array.IndexOf(passThruKeys,e.KeyData) != -1) {
					return true;
				}
			} catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
			return base.IsNeededKey (e);
		}
		#endregion
	}

	/// <summary>
	/// Repository item that creates the node editor, caches it and raises outline events for it.
	/// Node and NodeLevelFormatter values are pushed into the cached editor as they are set.
	/// </summary>
	public class RepositoryItemNodeEditor : DevExpress.XtraEditors.Repository.RepositoryItem {



		DevExpress.XtraTreeList.Nodes.TreeListNode node_;

		#region Public Fields - NodeLevelFormatter
		private SectionEnumerator.NodeLevelFormatter nodeLevelFormatter_;
		public SectionEnumerator.NodeLevelFormatter NodeLevelFormatter {
			get { return this.nodeLevelFormatter_; }
			set { 
				this.nodeLevelFormatter_ = value;
				NodeEditor ne = (NodeEditor)this.CreateEditor();
				ne.NodeLevelFormatter = this.NodeLevelFormatter;
			}
		}
		#endregion

		NodeEditor ne_;
		public RepositoryItemNodeEditor() {

		}

		/// <summary>
		/// Creates one NodeEditor on the first call and returns that same instance afterwards,
		/// re-linking it to this item each time.
		/// </summary>
		public override DevExpress.XtraEditors.BaseEdit CreateEditor() {

			if (this.ne_ == null) {
				this.ne_ = new NodeEditor();
			}
			this.ne_.RepositoryItemNodeEditor = this;
			return this.ne_;
		}

		/// <summary>
		/// The getter reports false before any editor exists. The setter needs CreateEditor to have
		/// run first.
		/// </summary>
		public bool IsDirty {
			get { return ne_ != null && this.ne_.IsDirty; }
			set { this.ne_.IsDirty = value; }
		}
		public DevExpress.XtraTreeList.Nodes.TreeListNode Node {
			get {
				return this.node_;
			}
			set {
				this.node_ = value;

				NodeEditor ne = (NodeEditor)this.CreateEditor();
				ne.Node = this.Node;
			}
		}


		public event System.EventHandler EnterPressed;

		public event System.EventHandler DemoteRequest;
		/// <summary>
		/// The Raise methods catch exceptions thrown by subscribers and show them in the error
		/// dialog, so they do not reach the key handlers that call them.
		/// </summary>
		public void RaiseEnterPressed() {
			try {
				if (this.EnterPressed != null) {
					this.EnterPressed(this,EventArgs.Empty);
				}
			}
			catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}
		public void RaiseDemoteRequest() {
			try {
				if (this.DemoteRequest != null) {
					this.DemoteRequest(this,EventArgs.Empty);
				}
			}
			catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}
		public event System.EventHandler PromoteRequest;

		public void RaisePromoteRequest() {
			try {
				if (this.PromoteRequest != null) {
					this.PromoteRequest(this,EventArgs.Empty);
				}
			}
			catch(Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
		}
	}
}
