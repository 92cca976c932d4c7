// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Tools),
// written from the suite's callers: labels (a plain one and one painted on a gradient with a 3D
// border), a font list, a combo box, a splash panel and an auto-complete history for text boxes.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>A label that keeps its offsets (DX, DY) from the control it names.</summary>
	public class AutoLabel : Label
	{
		/// <summary>
		/// DX and DY are only stored in this stub and never move the label, unlike Syncfusion's
		/// AutoLabel, which uses them as its offsets from the control it labels.
		/// </summary>
		public int DX { get; set; }
		public int DY { get; set; }
	}

	/// <summary>A label painted on a BrushInfo background with a 3D border on chosen sides.</summary>
	public class GradientLabel : Label
	{
		private BrushInfo backgroundColor_ = new BrushInfo();
		private Border3DSide borderSides_ = Border3DSide.All;
		private Border3DStyle borderStyle_ = Border3DStyle.Flat;

		public GradientLabel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public BrushInfo BackgroundColor
		{
			get { return backgroundColor_; }
			set { backgroundColor_ = value ?? new BrushInfo(); Invalidate(); }
		}

		public Border3DSide BorderSides
		{
			get { return borderSides_; }
			set { borderSides_ = value; Invalidate(); }
		}

		public new Border3DStyle BorderStyle
		{
			get { return borderStyle_; }
			set { borderStyle_ = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			if (!backgroundColor_.Fill(e.Graphics, r))
				using (SolidBrush b = new SolidBrush(BackColor))
					e.Graphics.FillRectangle(b, r);
			if (borderStyle_ != Border3DStyle.Flat && r.Width > 0 && r.Height > 0)
				ControlPaint.DrawBorder3D(e.Graphics, r, borderStyle_, borderSides_);
			else if (r.Width > 0 && r.Height > 0)
				ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.Flat, borderSides_);
			Rectangle textRect = Rectangle.Inflate(r, -2, -2);
			TextRenderer.DrawText(e.Graphics, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText, FlagsFor(TextAlign));
		}

		internal static TextFormatFlags FlagsFor(ContentAlignment align)
		{
			TextFormatFlags f = TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis;
			switch (align)
			{
				case ContentAlignment.TopLeft: return f | TextFormatFlags.Top | TextFormatFlags.Left;
				case ContentAlignment.TopCenter: return f | TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
				case ContentAlignment.TopRight: return f | TextFormatFlags.Top | TextFormatFlags.Right;
				case ContentAlignment.MiddleLeft: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
				case ContentAlignment.MiddleCenter: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
				case ContentAlignment.MiddleRight: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
				case ContentAlignment.BottomLeft: return f | TextFormatFlags.Bottom | TextFormatFlags.Left;
				case ContentAlignment.BottomCenter: return f | TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
				default: return f | TextFormatFlags.Bottom | TextFormatFlags.Right;
			}
		}
	}

	/// <summary>A list box of the installed font families, each drawn in its own face when owner-drawn.</summary>
	public class FontListBox : ListBox
	{
		public FontListBox()
		{
			foreach (FontFamily family in FontFamily.Families)
				Items.Add(family.Name);
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem(e);
			e.ItemHeight = Math.Max(e.ItemHeight, Font.Height + 2);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			if (e.Index < 0 || e.Index >= Items.Count)
				return;
			e.DrawBackground();
			string name = Convert.ToString(Items[e.Index]);
			Font font = null;
			try
			{
				font = new Font(name, Font.SizeInPoints);
			}
			catch (ArgumentException)
			{
			}
			TextRenderer.DrawText(e.Graphics, name, font ?? Font, e.Bounds,
				(e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			if (font != null)
				font.Dispose();
			e.DrawFocusRectangle();
		}
	}

	/// <summary>The border look of a ComboBoxAdv.</summary>
	public enum ComboFlatStyle
	{
		Standard,
		Flat,
		Popup,
		System
	}

	/// <summary>A combo box (list, data binding, text) with a flat look option.</summary>
	public class ComboBoxAdv : ComboBox, System.ComponentModel.ISupportInitialize
	{
		private object pendingDataSource_;
		private bool hasPendingDataSource_;

		public void BeginInit() { BeginUpdate(); }
		public void EndInit() { EndUpdate(); }

		/// <summary>
		/// The list's source. A list set while no binding context can be read yet (a user control
		/// that takes its parent's binding context fills its lists in its constructor, before it has
		/// a parent) is connected once the box can read one.
		/// </summary>
		public new object DataSource
		{
			get { return hasPendingDataSource_ ? pendingDataSource_ : base.DataSource; }
			set
			{
				if (CanReadBindingContext()) { hasPendingDataSource_ = false; pendingDataSource_ = null; base.DataSource = value; }
				else { hasPendingDataSource_ = true; pendingDataSource_ = value; }
			}
		}

		private bool CanReadBindingContext()
		{
			try { object context = BindingContext; return true; }
			catch (NullReferenceException) { return false; }
		}

		private void ConnectPendingDataSource()
		{
			if (hasPendingDataSource_ && CanReadBindingContext())
			{
				object source = pendingDataSource_;
				hasPendingDataSource_ = false;
				pendingDataSource_ = null;
				base.DataSource = source;
			}
		}

		protected override void OnParentChanged(EventArgs e) { ConnectPendingDataSource(); base.OnParentChanged(e); }
		protected override void OnBindingContextChanged(EventArgs e) { ConnectPendingDataSource(); base.OnBindingContextChanged(e); }
		protected override void OnHandleCreated(EventArgs e) { ConnectPendingDataSource(); base.OnHandleCreated(e); }

		private ComboFlatStyle flatStyle_ = ComboFlatStyle.Standard;

		public new ComboFlatStyle FlatStyle
		{
			get { return flatStyle_; }
			set
			{
				flatStyle_ = value;
				switch (value)
				{
					case ComboFlatStyle.Flat: base.FlatStyle = System.Windows.Forms.FlatStyle.Flat; break;
					case ComboFlatStyle.Popup: base.FlatStyle = System.Windows.Forms.FlatStyle.Popup; break;
					case ComboFlatStyle.System: base.FlatStyle = System.Windows.Forms.FlatStyle.System; break;
					default: base.FlatStyle = System.Windows.Forms.FlatStyle.Standard; break;
				}
			}
		}
	}

	/// <summary>Where a splash panel appears on the desktop.</summary>
	public enum SplashAlignment
	{
		Center
	}

	/// <summary>The panel of a splash window: a BrushInfo background inside a 3D border.</summary>
	public class SplashPanel : Panel
	{
		private BrushInfo backgroundColor_ = new BrushInfo();
		private Border3DStyle borderStyle_ = Border3DStyle.Raised;

		public SplashPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// AnimationSpeed is only stored here, as are DesktopAlignment, DiscreetLocation,
		/// ShowAnimation, SuspendAutoCloseWhenMouseOver and TimerInterval below. Nothing in this
		/// stub shows, animates, places or closes the panel, unlike Syncfusion's SplashPanel, which
		/// acts on these settings when it shows a splash.
		/// </summary>
		public int AnimationSpeed { get; set; }

		public BrushInfo BackgroundColor
		{
			get { return backgroundColor_; }
			set { backgroundColor_ = value ?? new BrushInfo(); Invalidate(); }
		}

		public new Border3DStyle BorderStyle
		{
			get { return borderStyle_; }
			set { borderStyle_ = value; Invalidate(); }
		}

		public SplashAlignment DesktopAlignment { get; set; }
		public Point DiscreetLocation { get; set; }
		public bool ShowAnimation { get; set; }
		public bool SuspendAutoCloseWhenMouseOver { get; set; }
		public int TimerInterval { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			if (!backgroundColor_.Fill(e.Graphics, r))
				using (SolidBrush b = new SolidBrush(BackColor))
					e.Graphics.FillRectangle(b, r);
			if (r.Width > 0 && r.Height > 0)
				ControlPaint.DrawBorder3D(e.Graphics, r, borderStyle_);
			base.OnPaint(e);
		}
	}

	[Flags]
	public enum AutoCompleteModes
	{
		Disabled = 0,
		AutoSuggest = 1,
		AutoAppend = 2
	}

	/// <summary>
	/// Keeps a history of entries (AddHistoryItem) and offers it to the text boxes it is set on;
	/// with AutoSerialize the history is saved to a file per CategoryName and read back.
	/// </summary>
	public class AutoComplete : Component, ISupportInitialize
	{
		private readonly ArrayList history_ = new ArrayList();
		private readonly Hashtable controls_ = new Hashtable();
		private bool autoSerialize_;
		private string categoryName_ = string.Empty;
		private bool loaded_;
		private int initCount_;

		public AutoComplete()
		{
		}

		/// <summary>
		/// These accessibility and sizing settings are only stored in this stub and change nothing.
		/// Suggestions come from the WinForms auto-complete of each text box or combo box, not from
		/// a list that Syncfusion's AutoComplete would size and describe.
		/// </summary>
		public string AccessibleDescription { get; set; }
		public string AccessibleName { get; set; }
		public AccessibleRole AccessibleRole { get; set; }
		public bool AdjustHeightToItemCount { get; set; }
		public int PreferredHeight { get; set; }

		/// <summary>Whether entries typed into the text boxes join the history when they lose focus.</summary>
		public bool AutoAddItem { get; set; }

		public bool AutoSerialize
		{
			get { return autoSerialize_; }
			set { autoSerialize_ = value; loaded_ = false; LoadHistory(); }
		}

		public string CategoryName
		{
			get { return categoryName_; }
			set { categoryName_ = value ?? string.Empty; loaded_ = false; LoadHistory(); }
		}

		/// <summary>The history, oldest first.</summary>
		internal string[] History
		{
			get { LoadHistory(); return (string[])history_.ToArray(typeof(string)); }
		}

		public void SetAutoComplete(Control control, AutoCompleteModes modes)
		{
			if (control == null)
				return;
			if (modes == AutoCompleteModes.Disabled)
				controls_.Remove(control);
			else
				controls_[control] = modes;
			TextBox tb = control as TextBox;
			ComboBox cb = control as ComboBox;
			AutoCompleteMode mode = ToMode(modes);
			if (tb != null)
			{
				tb.AutoCompleteMode = mode;
				tb.AutoCompleteSource = mode == AutoCompleteMode.None ? AutoCompleteSource.None : AutoCompleteSource.CustomSource;
				tb.Leave -= new EventHandler(control_Leave);
				tb.Leave += new EventHandler(control_Leave);
			}
			else if (cb != null)
			{
				cb.AutoCompleteMode = mode;
				cb.AutoCompleteSource = mode == AutoCompleteMode.None ? AutoCompleteSource.None : AutoCompleteSource.CustomSource;
				cb.Leave -= new EventHandler(control_Leave);
				cb.Leave += new EventHandler(control_Leave);
			}
			UpdateSources();
		}

		private static AutoCompleteMode ToMode(AutoCompleteModes modes)
		{
			bool suggest = (modes & AutoCompleteModes.AutoSuggest) != 0;
			bool append = (modes & AutoCompleteModes.AutoAppend) != 0;
			if (suggest && append) return AutoCompleteMode.SuggestAppend;
			if (suggest) return AutoCompleteMode.Suggest;
			if (append) return AutoCompleteMode.Append;
			return AutoCompleteMode.None;
		}

		/// <summary>Adds an entry (most recent last; a repeated entry moves to the end).</summary>
		public void AddHistoryItem(string item)
		{
			if (item == null || item.Trim().Length == 0)
				return;
			LoadHistory();
			history_.Remove(item);
			history_.Add(item);
			SaveHistory();
			UpdateSources();
		}

		private void control_Leave(object sender, EventArgs e)
		{
			if (AutoAddItem)
				AddHistoryItem(((Control)sender).Text);
		}

		private void UpdateSources()
		{
			foreach (DictionaryEntry entry in controls_)
			{
				AutoCompleteStringCollection source = new AutoCompleteStringCollection();
				source.AddRange(History);
				TextBox tb = entry.Key as TextBox;
				ComboBox cb = entry.Key as ComboBox;
				if (tb != null)
					tb.AutoCompleteCustomSource = source;
				else if (cb != null)
					cb.AutoCompleteCustomSource = source;
			}
		}

		private string HistoryFile
		{
			get
			{
				string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Syncfusion"), "AutoComplete");
				string name = categoryName_.Length == 0 ? "default" : categoryName_;
				foreach (char c in Path.GetInvalidFileNameChars())
					name = name.Replace(c, '_');
				return Path.Combine(folder, name + ".txt");
			}
		}

		private void LoadHistory()
		{
			if (loaded_ || !autoSerialize_ || initCount_ > 0 || DesignMode)
				return;
			loaded_ = true;
			try
			{
				string file = HistoryFile;
				if (!File.Exists(file))
					return;
				foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
					if (line.Length > 0 && !history_.Contains(line))
						history_.Add(line);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		private void SaveHistory()
		{
			if (!autoSerialize_ || DesignMode)
				return;
			try
			{
				string file = HistoryFile;
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllLines(file, (string[])history_.ToArray(typeof(string)), Encoding.UTF8);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		public void BeginInit()
		{
			initCount_++;
		}

		public void EndInit()
		{
			if (initCount_ > 0)
				initCount_--;
			LoadHistory();
			UpdateSources();
		}
	}
}
