// Stand-in for DevExpress.XtraEditors (an outside library no registry serves): the in-place
// editor base (BaseEdit), the repository item that creates editors, and a plain text editor the
// tree list uses when no repository item is given for a cell.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
	public class ConvertEditValueEventArgs : EventArgs
	{
		public ConvertEditValueEventArgs(object value) { Value = value; }
		public object Value { get; set; }
	}

	public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);
}

namespace DevExpress.XtraEditors.ViewInfo
{
	/// <summary>Layout of an editor (kept for the namespace the callers import).</summary>
	public class BaseEditViewInfo { }
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>Settings of an editor kind; CreateEditor makes the editor a cell is edited with.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		public string Name { get; set; }

		public virtual BaseEdit CreateEditor()
		{
			return new TextEdit();
		}

		public virtual void BeginInit() { }
		public virtual void EndInit() { }
	}

	public class RepositoryItemTextEdit : RepositoryItem { }
}

namespace DevExpress.XtraEditors
{
	/// <summary>
	/// Base of the in-place editors: EditValue is the value edited, Text its text. Keys an editor
	/// claims through IsNeededKey are taken as input by its inner controls (the tree list does not
	/// get them).
	/// </summary>
	public class BaseEdit : Control
	{
		object editValue;
		RepositoryItem properties;

		public event ConvertEditValueEventHandler FormatEditValue;

		public virtual object EditValue
		{
			get { return editValue; }
			set { editValue = value; }
		}

		public RepositoryItem Properties
		{
			get { if (properties == null) properties = new RepositoryItemTextEdit(); return properties; }
		}

		/// <summary>The edit value as text.</summary>
		public override string Text
		{
			get { object v = EditValue; return v == null || v is DBNull ? "" : v.ToString(); }
			set { EditValue = value; }
		}

		/// <summary>The edit value as shown: FormatEditValue may change it.</summary>
		public string DisplayText
		{
			get
			{
				ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(EditValue);
				if (FormatEditValue != null) FormatEditValue(this, e);
				return e.Value == null || e.Value is DBNull ? "" : e.Value.ToString();
			}
		}

		public virtual bool IsNeededKey(KeyEventArgs e)
		{
			return false;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			Watch(e.Control);
		}

		void Watch(Control c)
		{
			c.PreviewKeyDown += OnInnerPreviewKeyDown;
			c.ControlAdded += delegate(object s, ControlEventArgs a) { Watch(a.Control); };
			foreach (Control child in c.Controls) Watch(child);
		}

		void OnInnerPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (IsNeededKey(new KeyEventArgs(e.KeyData))) e.IsInputKey = true;
		}
	}

	/// <summary>A one-line text editor.</summary>
	public class TextEdit : BaseEdit
	{
		readonly TextBox box = new TextBox();

		public TextEdit()
		{
			box.BorderStyle = BorderStyle.None;
			box.Dock = DockStyle.Fill;
			box.TextChanged += delegate { base.EditValue = box.Text; };
			Controls.Add(box);
		}

		public override object EditValue
		{
			get { return base.EditValue; }
			set { base.EditValue = value; box.Text = value == null ? "" : value.ToString(); }
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			box.Focus();
		}
	}
}
