/*
 * An add-or-edit form for a fact, with fixed fact fields above a panel of editors generated from
 * the chosen collection's field definitions. Every constructor runs InitializeComponent, then
 * FillCombos, which binds the subject and collection lists and calls BuildFields. Changing the
 * collection rebuilds the editors and raises CollectionChanged, and each generated editor is
 * announced through CtrlAdded. Generated editors carry their field name in Tag, which is how
 * SetEditorValue, FieldEditors and FieldValues find them. Save writes the fact through DataAccess,
 * then writes the collection fields as a one-row table, inserting for a new fact or updating for
 * an edited one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlroNor;
using AlroNor.NullableTypes;
using CalvaZo;
using CalvaZo.ALROLIOTree;

namespace FenveRix
{
	/// <summary>
	/// Adds or edits one fact: its label, date, subject, collection and description, and the
	/// fields of its collection, which are built from the collection's structure. The pen
	/// program embeds it without a border (the default constructor) and fills the fields from
	/// the note text.
	/// </summary>
	public class FactDialogForm : System.Windows.Forms.Form
	{
		public delegate void CollectionChangedHandler(object sender, EventArgs e);
		public event CollectionChangedHandler CollectionChanged;
		public event NewControlAddedHandler CtrlAdded;

		/// <summary>
		/// This collection is selected when no other is given. On Save, a new fact of this
		/// collection gets no row in a collection table.
		/// </summary>
		private const int GeneralCollection = 1;

		private Panel pnlMain;
		private Panel pnlButtons;
		private Panel pnlFact;
		private Panel pnlFields;
		private TextBox txtLabel;
		private FuzzyDateParser dateParser;
		private ComboBox cbSubject;
		private ComboBox cbCollection;
		private TextBox txtDescription;
		private Button btnSave;
		private Button btnCancel;

		/// <summary>
		/// Stays Adding unless the DataRow constructor switches it to Editing. Save branches on
		/// this value.
		/// </summary>
		private FactDialogEditMode mode_ = FactDialogEditMode.Adding;
		private DataRow fact_;
		private FactTreeNodeKeyCollection presetKeys_;
		/// <summary>
		/// BuildFields replaces this with the current collection's field definitions. Save and the
		/// editing constructor use its row count to decide whether field values exist.
		/// </summary>
		private DataTable collectionFields_;
		private bool forPenScanner_;

		public FactDialogForm()
		{
			InitializeComponent();
			FillCombos(null);
		}

		/// <summary>
		/// A new fact of the collection factType, in the list the preset keys describe (its
		/// subject, collection and assignment).
		/// </summary>
		public FactDialogForm(DataTable facts, FactTreeNodeKeyCollection presetKeys, NullableInt32 factType)
		{
			InitializeComponent();
			presetKeys_ = presetKeys;
			// A null factType is passed on as null, so FillCombos falls back to GeneralCollection.
			FillCombos(factType == null ? (object)null : (int)factType);
			if (presetKeys != null)
			{
				// Subject and collection keys preselect the combos. Assignment keys are only used
				// later, in Save.
				foreach (FactTreeNodeKey key in presetKeys)
				{
					if (key.NodeType == FactTreeNodeType.SubjectNode)
						cbSubject.SelectedValue = key.Key;
					else if (key.NodeType == FactTreeNodeType.FactTypeNode)
						cbCollection.SelectedValue = key.Key;
				}
			}
		}

		/// <summary>
		/// The fact of the row (Id, Label, Description, CollectionName, FactDate), to edit; its
		/// collection stays.
		/// </summary>
		public FactDialogForm(DataRow fact)
		{
			InitializeComponent();
			mode_ = FactDialogEditMode.Editing;
			fact_ = fact;
			this.Text = "Edit Fact";
			// Single quotes are doubled for the DataTable.Select expression, and the first match
			// is taken, so the named collection must exist.
			DataRow collection = DataAccess.GetAllCollectionsForCombo().Select("Name = '" + fact["CollectionName"].ToString().Replace("'", "''") + "'")[0];
			FillCombos(collection["Id"]);
			// The collection is locked because the fact's field row lives in that collection's own
			// table.
			cbCollection.Enabled = false;
			txtLabel.Text = fact["Label"].ToString();
			txtDescription.Text = fact["Description"].ToString();
			dateParser.Date = fact["FactDate"].ToString();
			// The fact rows carry no subject: it is looked up among all the facts' subjects.
			object subject = DataAccess.GetDataSetTM("SELECT Id, SubjectId FROM FactList").Select("Id = " + Convert.ToInt32(fact["Id"]))[0]["SubjectId"];
			if (subject != DBNull.Value)
				cbSubject.SelectedValue = Convert.ToInt32(subject);
			if (collectionFields_.Rows.Count > 0)
			{
				// The table name is bracketed and any ] is doubled. The first row whose FactId
				// matches fills each editor through its Tag.
				DataRow[] values = DataAccess.GetDataSetTM("Select * from dbo.[" + CollectionName.Replace("]", "]]") + "]").Select("FactId = " + Convert.ToInt32(fact["Id"]));
				if (values.Length > 0)
				{
					foreach (Control editor in FieldEditors)
						SetEditorValue(editor, values[0][(string)editor.Tag]);
				}
			}
		}

		public string FactLabel
		{
			// Input is cut to 50 characters, so a 60-character label keeps its first 50. MaxLength
			// 100 only limits typing.
			set { txtLabel.Text = value.Length > 50 ? value.Substring(0, 50) : value; }
		}

		public string FactDescription
		{
			// Input is cut to 200 characters.
			set { txtDescription.Text = value.Length > 200 ? value.Substring(0, 200) : value; }
		}

		public string FactDate
		{
			set { dateParser.Date = value; }
		}

		/// <summary>
		/// Embedded in the pen program: Save stays, there is nothing to cancel.
		/// </summary>
		public bool ForPenScanner
		{
			set
			{
				forPenScanner_ = value;
				btnCancel.Visible = !value;
			}
		}

		private string CollectionName
		{
			// The combo is bound to a DataTable, so the selected item is a DataRowView.
			get { return ((DataRowView)cbCollection.SelectedItem).Row["Name"].ToString(); }
		}

		private Control[] FieldEditors
		{
			get
			{
				System.Collections.ArrayList editors = new System.Collections.ArrayList();
				// Only controls with a string Tag count as editors. The labels from AddField have
				// no Tag and are skipped.
				foreach (Control c in pnlFields.Controls)
					if (c.Tag is string)
						editors.Add(c);
				return (Control[])editors.ToArray(typeof(Control));
			}
		}

		/// <summary>
		/// pnlFact is 5*26+40 = 170 pixels high: five 26-pixel rows plus room for the taller
		/// description box. pnlFields starts empty at pnlFact's bottom until BuildFields sizes it.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new Panel();
			this.pnlButtons = new Panel();
			this.pnlFact = new Panel();
			this.pnlFields = new Panel();
			this.txtLabel = new TextBox();
			this.dateParser = new FuzzyDateParser();
			this.cbSubject = new ComboBox();
			this.cbCollection = new ComboBox();
			this.txtDescription = new TextBox();
			this.btnSave = new Button();
			this.btnCancel = new Button();

			AddField(pnlFact, "Label", txtLabel, 0);
			AddField(pnlFact, "Date", dateParser, 1);
			AddField(pnlFact, "Subject", cbSubject, 2);
			AddField(pnlFact, "Collection", cbCollection, 3);
			AddField(pnlFact, "Description", txtDescription, 4);
			this.txtLabel.Name = "txtLabel";
			this.txtLabel.MaxLength = 100;
			this.dateParser.Name = "dateParser";
			this.cbSubject.Name = "cbSubject";
			this.cbCollection.Name = "cbCollection";
			this.cbCollection.DropDownStyle = ComboBoxStyle.DropDownList;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Multiline = true;
			this.txtDescription.Height = 60;
			this.pnlFact.Size = new Size(360, 5 * 26 + 40);
			this.pnlFields.Location = new Point(0, pnlFact.Bottom);
			this.pnlFields.Size = new Size(360, 0);
			this.pnlFields.Name = "pnlFields";

			this.btnSave.Location = new Point(194, 6);
			this.btnSave.Name = "btnSave";
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new EventHandler(btnSave_Click);
			this.btnCancel.Location = new Point(276, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.pnlButtons.Controls.Add(this.btnSave);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Size = new Size(360, 36);
			this.pnlButtons.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;

			// The fields of the collection are the third control of the main panel.
			this.pnlMain.Dock = DockStyle.Fill;
			this.pnlMain.AutoScroll = true;
			this.pnlMain.Controls.Add(this.pnlButtons);
			this.pnlMain.Controls.Add(this.pnlFact);
			this.pnlMain.Controls.Add(this.pnlFields);
			this.Controls.Add(this.pnlMain);
			this.cbCollection.SelectedIndexChanged += new EventHandler(cbCollection_SelectedIndexChanged);
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "FactDialogForm";
			this.Text = "Add Fact";
			this.ClientSize = new Size(364, pnlFact.Height + pnlButtons.Height);
		}

		private static void AddField(Panel panel, string caption, Control editor, int row)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(4, 4 + row * 26, 80, 20);
			// Each row is 26 pixels, so row 3 puts its label at y=82 and its editor at y=80. The
			// editor keeps its own height.
			editor.SetBounds(90, 2 + row * 26, 260, editor.Height);
			panel.Controls.Add(label);
			panel.Controls.Add(editor);
		}

		private void FillCombos(object collectionId)
		{
			cbSubject.DataSource = DataAccess.GetFactSubjects(false);
			cbSubject.DisplayMember = "subject";
			cbSubject.ValueMember = "fact_subj_key";
			// No subject is selected at first, so SubjectId treats any typed text as a new
			// subject.
			cbSubject.SelectedIndex = -1;
			cbCollection.DataSource = DataAccess.GetAllCollectionsForCombo();
			cbCollection.DisplayMember = "Name";
			cbCollection.ValueMember = "Id";
			// BuildFields clears the panel before filling it. This explicit call therefore does no
			// harm if the selection change already rebuilt the fields.
			cbCollection.SelectedValue = collectionId == null ? GeneralCollection : collectionId;
			BuildFields();
		}

		private void cbCollection_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changes where SelectedValue is not an int are ignored, for example while the data
			// source is being bound.
			if (cbCollection.SelectedValue is int)
			{
				BuildFields();
				if (CollectionChanged != null)
					CollectionChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// One editor for each field of the collection, by its data type (1 Int, 2 Varchar,
		/// 3 DateTime, 4 Text, 5 Bit), holding the field's default value.
		/// </summary>
		private void BuildFields()
		{
			if (!(cbCollection.SelectedValue is int))
				return;
			// The old collection's editors are removed first so that fields never pile up.
			pnlFields.Controls.Clear();
			collectionFields_ = DataAccess.GetCollectionDetails((int)cbCollection.SelectedValue);
			int row = 0;
			foreach (DataRow field in collectionFields_.Rows)
			{
				Control editor;
				// DataType 3 gets a date picker, 5 gets a check box, and every other value gets a
				// text box.
				switch (Convert.ToInt32(field["DataType"]))
				{
					case 3:
						editor = new DateTimePicker();
						break;
					case 5:
						editor = new CheckBox();
						break;
					default:
						TextBox box = new TextBox();
						// Only type 2 takes a length limit. A Size of 40 gives MaxLength 40, while
						// a null or 0 Size keeps the default.
						if (Convert.ToInt32(field["DataType"]) == 2 && field["Size"] != DBNull.Value && Convert.ToInt32(field["Size"]) > 0)
							box.MaxLength = Convert.ToInt32(field["Size"]);
						editor = box;
						break;
				}
				// The Tag marks the control as a field editor and names its column for loading and
				// saving.
				editor.Tag = field["FieldName"].ToString();
				editor.Name = field["FieldName"].ToString();
				if (field["DefaultValue"] != DBNull.Value && field["DefaultValue"].ToString().Length > 0)
					SetEditorValue(editor, field["DefaultValue"]);
				// The caption falls back to the field name when it is null or empty.
				string caption = field["Caption"] == DBNull.Value || field["Caption"].ToString().Length == 0 ? field["FieldName"].ToString() : field["Caption"].ToString();
				AddField(pnlFields, caption, editor, row++);
				// Handlers get each new editor and its caption as soon as it is placed.
				if (CtrlAdded != null)
					CtrlAdded(this, new NewControlEventArgs(editor, caption));
			}
			// Three fields give 3*26+4 = 82 pixels. The form then grows and the buttons move below
			// the fields.
			pnlFields.Height = row * 26 + 4;
			this.ClientSize = new Size(364, pnlFields.Bottom + pnlButtons.Height);
			pnlButtons.Location = new Point(0, pnlFields.Bottom);
		}

		private static void SetEditorValue(Control editor, object value)
		{
			// DBNull leaves the editor as it is, showing its default or staying blank.
			if (value == DBNull.Value)
				return;
			if (editor is DateTimePicker)
				((DateTimePicker)editor).Value = Convert.ToDateTime(value);
			else if (editor is CheckBox)
				((CheckBox)editor).Checked = value.ToString() == "1" || value.ToString().ToLower() == "true";
			else
				editor.Text = value.ToString();
		}

		/// <summary>
		/// The collection's fields as the one row of a table named after the collection.
		/// </summary>
		private DataTable FieldValues(int factId)
		{
			// The column type follows the editor type: DateTime, bool, or string.
			DataTable values = new DataTable(CollectionName);
			values.Columns.Add("FactId", typeof(int));
			foreach (Control editor in FieldEditors)
			{
				if (editor is DateTimePicker)
					values.Columns.Add((string)editor.Tag, typeof(DateTime));
				else if (editor is CheckBox)
					values.Columns.Add((string)editor.Tag, typeof(bool));
				else
					values.Columns.Add((string)editor.Tag, typeof(string));
			}
			DataRow row = values.NewRow();
			row["FactId"] = factId;
			foreach (Control editor in FieldEditors)
			{
				if (editor is DateTimePicker)
					row[(string)editor.Tag] = ((DateTimePicker)editor).Value;
				else if (editor is CheckBox)
					row[(string)editor.Tag] = ((CheckBox)editor).Checked;
				else if (editor.Text.Length > 0)
					row[(string)editor.Tag] = editor.Text;
			}
			values.Rows.Add(row);
			return values;
		}

		/// <summary>
		/// The chosen subject, or a new one of the typed name; 0 with none.
		/// </summary>
		private int SubjectId()
		{
			// An int SelectedValue means a list item was chosen. Typed text that matches no item
			// creates a subject and returns its new id, and blank text returns 0.
			if (cbSubject.SelectedValue is int)
				return (int)cbSubject.SelectedValue;
			if (cbSubject.Text.Trim().Length > 0)
				return DataAccess.CreateSubject(cbSubject.Text.Trim());
			return 0;
		}

		/// <summary>
		/// Stores the fact and its collection's fields; a new fact goes with the assignment of
		/// the list it was added in.
		/// </summary>
		public void Save()
		{
			if (mode_ == FactDialogEditMode.Editing)
			{
				// The editing branch updates the fact, then updates the collection row, but only
				// when the collection has fields.
				int factId = Convert.ToInt32(fact_["Id"]);
				DataAccess.UpdateFact(factId, txtLabel.Text, txtDescription.Text, dateParser.Date, SubjectId());
				if (collectionFields_.Rows.Count > 0)
					DataAccess.UpdateDynamicTable(FieldValues(factId), CollectionName, factId);
			}
			else
			{
				int collectionId = (int)cbCollection.SelectedValue;
				int factId = DataAccess.CreateNewFact(txtLabel.Text, txtDescription.Text, dateParser.Date, SubjectId(), collectionId);
				// For a new fact, only a non-general collection gets a field row. The fact then
				// joins every assignment among the preset keys.
				if (collectionId != GeneralCollection)
					DataAccess.InsertIntoDynamicTable(FieldValues(factId), CollectionName);
				if (presetKeys_ != null)
				{
					foreach (FactTreeNodeKey key in presetKeys_)
						if (key.NodeType == FactTreeNodeType.Assignment)
							DataAccess.InsUpdFactAssignment(factId, key.Key);
				}
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				// A label of only spaces is rejected, and the form stays open.
				if (txtLabel.Text.Trim().Length == 0)
				{
					MessageBox.Show("Please enter a label for the fact.", "ElneDor");
					return;
				}
				Save();
				// OK closes the modal form. Any exception from Save is reported instead, and the
				// form stays open.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
	}
}
