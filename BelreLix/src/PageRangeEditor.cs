using System;
using System.Drawing;
using System.Windows.Forms;
using AlroNor.NullableTypes;

namespace BelreLix
{
	/// <summary>
	/// Entry of a page or page range: a start page box, a dash and an end page box. The pages are
	/// bindable as text to the integer page columns; an end page of "+" is an open range (-1).
	/// </summary>
	public class PageRangeEditor : System.Windows.Forms.UserControl
	{
		private TextBox txtStart;
		private Label lblDash;
		private TextBox txtEnd;

		public PageRangeEditor()
		{
			this.txtStart = new TextBox();
			this.lblDash = new Label();
			this.txtEnd = new TextBox();
			this.txtStart.Name = "txtStart";
			this.txtEnd.Name = "txtEnd";
			this.lblDash.Text = "-";
			this.lblDash.TextAlign = ContentAlignment.MiddleCenter;
			this.lblDash.Width = 12;
			this.Controls.AddRange(new Control[] { this.txtStart, this.lblDash, this.txtEnd });
			this.Size = new Size(130, 24);
			this.TextControlWidth = 50;
		}

		/// <summary>
		/// The pages bind through the parent's context, on the editor's current reference; until
		/// the editor is placed there is none.
		/// </summary>
		public override BindingContext BindingContext
		{
			get { return this.Parent != null ? this.Parent.BindingContext : null; }
		}

		public string StartPage
		{
			get { return txtStart.Text; }
			set { txtStart.Text = value; }
		}

		public string EndPage
		{
			get { return txtEnd.Text.Trim() == "+" ? "-1" : txtEnd.Text; }
			set { txtEnd.Text = value == "-1" ? "+" : value; }
		}

		/// <summary>
		/// The width of each of the two page boxes.
		/// </summary>
		public int TextControlWidth
		{
			get { return txtStart.Width; }
			set
			{
				txtStart.SetBounds(0, 0, value, txtStart.Height);
				lblDash.SetBounds(value, 0, lblDash.Width, txtStart.Height);
				txtEnd.SetBounds(value + lblDash.Width, 0, value, txtStart.Height);
			}
		}

		/// <summary>
		/// A start page is given and both pages are whole numbers (or the end is open or empty).
		/// </summary>
		public bool IsValid
		{
			get
			{
				int page;
				return Int32.TryParse(StartPage.Trim(), out page)
					&& (EndPage.Trim().Length == 0 || Int32.TryParse(EndPage.Trim(), out page));
			}
		}

		public NullableInt32 StartPageAsNullableInt
		{
			get { return ToNullableInt(StartPage); }
		}

		public NullableInt32 EndPageAsNullableInt
		{
			get { return ToNullableInt(EndPage); }
		}

		private static NullableInt32 ToNullableInt(string text)
		{
			int page;
			if (Int32.TryParse(text.Trim(), out page))
				return page;
			return null;
		}

		public new void Focus()
		{
			txtStart.Focus();
		}
	}
}
