// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Tools),
// written from the suite's callers: a tab control whose pages are TabPageAdv panels and whose tab
// strip is laid out and painted by a replaceable renderer (a subclass may swap in its own through
// RendererChanged and paint the strip itself).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>A control whose tab strip a TabPanelRenderer draws (TabControlAdv).</summary>
	public interface ITabControl
	{
	}

	/// <summary>The data of a tab strip a renderer has laid out.</summary>
	public interface ITabPanelData
	{
	}

	/// <summary>Selects the workbook look of the tabs (TabControlAdv.TabStyle = typeof(...)).</summary>
	public class TabRendererWorkbookMode
	{
	}

	/// <summary>Colours of a flat tab strip.</summary>
	public class TabPanelProperty2D
	{
		/// <summary>The fill of a tab that is not selected; Color.Empty leaves it unfilled.</summary>
		public virtual Color DefaultInactiveTabColor(ITabPanelData panelData, ITabControl tabControl)
		{
			return SystemColors.Control;
		}
	}

	/// <summary>One laid-out tab: the page and where its tab is drawn.</summary>
	internal sealed class TabItemLayout
	{
		public readonly TabPageAdv Page;
		public readonly Rectangle Bounds;

		public TabItemLayout(TabPageAdv page, Rectangle bounds)
		{
			Page = page;
			Bounds = bounds;
		}
	}

	/// <summary>Lays out and paints the tab strip of a TabControlAdv.</summary>
	public abstract class TabPanelRenderer : ITabPanelData
	{
		private readonly TabControlAdv tabControl_;
		/// <summary>The laid-out tabs, one per visible page.</summary>
		protected ArrayList tabRenderers = new ArrayList();
		private bool needLayout_ = true;
		private Rectangle bounds_;
		private int padY_ = 3;
		private TabPanelProperty2D property_ = new TabPanelProperty2D();

		protected TabPanelRenderer(ITabControl tabControl)
		{
			tabControl_ = tabControl as TabControlAdv;
			if (tabControl_ == null)
				throw new ArgumentException("The renderer needs a TabControlAdv.", "tabControl");
		}

		/// <summary>The tab strip's rectangle in the control's client area.</summary>
		public Rectangle Bounds
		{
			get
			{
				if (needLayout_)
					Layout(null, false);
				return bounds_;
			}
		}

		public bool NeedLayout
		{
			get { return needLayout_; }
			set { needLayout_ = value; }
		}

		public int PadY
		{
			get { return padY_; }
			set { padY_ = Math.Max(0, value); needLayout_ = true; }
		}

		/// <summary>Height of the strip: one line of text (or an image) plus the padding.</summary>
		internal int StripHeight
		{
			get
			{
				int h = tabControl_.Font.Height;
				if (tabControl_.ImageList != null)
					h = Math.Max(h, tabControl_.ImageList.ImageSize.Height);
				return h + 2 * padY_ + 2;
			}
		}

		/// <summary>Places the tabs; the Graphics may be null (text is measured without one).</summary>
		public virtual void Layout(Graphics g, bool invalidate)
		{
			tabRenderers.Clear();
			Rectangle client = tabControl_.ClientRectangle;
			bounds_ = new Rectangle(client.X, client.Y, client.Width, StripHeight);
			int x = bounds_.X + 2;
			foreach (TabPageAdv page in tabControl_.TabPages)
			{
				if (!page.TabVisible)
					continue;
				int w = TextRenderer.MeasureText(page.Text ?? string.Empty, tabControl_.Font).Width + 2 * tabControl_.TabPadding.X;
				Image image = tabControl_.ImageOf(page);
				if (image != null)
					w += image.Width + 3;
				tabRenderers.Add(new TabItemLayout(page, new Rectangle(x, bounds_.Y + 2, w, bounds_.Height - 2)));
				x += w;
			}
			needLayout_ = false;
			if (invalidate)
				tabControl_.Invalidate(bounds_);
		}

		/// <summary>The page whose tab holds the point, or null.</summary>
		internal TabPageAdv HitTest(Point pt)
		{
			if (needLayout_)
				Layout(null, false);
			foreach (TabItemLayout t in tabRenderers)
				if (t.Bounds.Contains(pt))
					return t.Page;
			return null;
		}

		public virtual Color DefaultTabPanelBackgroundColor()
		{
			return SystemColors.Control;
		}

		public virtual bool IsBackgroundSolid()
		{
			return true;
		}

		/// <summary>Paints the strip: its background when solid, then every tab.</summary>
		public virtual void OnPaint(Graphics g, Rectangle clipRect)
		{
			if (needLayout_)
				Layout(g, false);
			if (IsBackgroundSolid())
			{
				Color back = DefaultTabPanelBackgroundColor();
				if (!back.IsEmpty)
					using (SolidBrush b = new SolidBrush(back))
						g.FillRectangle(b, bounds_);
			}
			TabPageAdv selected = tabControl_.SelectedTab;
			Rectangle selectedBounds = Rectangle.Empty;
			foreach (TabItemLayout t in tabRenderers)
			{
				if (t.Page == selected)
				{
					selectedBounds = t.Bounds;
					continue;
				}
				PaintTab(g, t, false);
			}
			using (Pen p = new Pen(SystemColors.ControlDark))
			{
				int y = bounds_.Bottom - 1;
				if (selectedBounds.IsEmpty)
					g.DrawLine(p, bounds_.Left, y, bounds_.Right, y);
				else
				{
					g.DrawLine(p, bounds_.Left, y, selectedBounds.Left, y);
					g.DrawLine(p, selectedBounds.Right, y, bounds_.Right, y);
				}
			}
			foreach (TabItemLayout t in tabRenderers)
				if (t.Page == selected)
					PaintTab(g, t, true);
		}

		private void PaintTab(Graphics g, TabItemLayout t, bool selected)
		{
			Rectangle r = t.Bounds;
			Color fill = selected ? tabControl_.ActiveTabColor : property_.DefaultInactiveTabColor(this, tabControl_);
			if (selected && fill.IsEmpty)
				fill = t.Page.BackColor;
			Point[] shape;
			if (tabControl_.TabStyle == typeof(TabRendererWorkbookMode))
			{
				// Workbook tabs: slanted sides.
				int slant = Math.Min(6, r.Height / 3);
				shape = new Point[] {
					new Point(r.Left, r.Bottom), new Point(r.Left + slant, r.Top),
					new Point(r.Right - slant, r.Top), new Point(r.Right, r.Bottom) };
			}
			else
			{
				shape = new Point[] {
					new Point(r.Left, r.Bottom), new Point(r.Left, r.Top),
					new Point(r.Right - 1, r.Top), new Point(r.Right - 1, r.Bottom) };
			}
			if (!fill.IsEmpty)
				using (SolidBrush b = new SolidBrush(fill))
					g.FillPolygon(b, shape);
			using (Pen p = new Pen(SystemColors.ControlDark))
				g.DrawLines(p, shape);

			int x = r.Left + tabControl_.TabPadding.X;
			Image image = tabControl_.ImageOf(t.Page);
			if (image != null)
			{
				g.DrawImage(image, x, r.Top + (r.Height - image.Height) / 2, image.Width, image.Height);
				x += image.Width + 3;
			}
			Rectangle textRect = new Rectangle(x, r.Top, r.Right - x, r.Height);
			Color textColor = t.Page.Enabled ? tabControl_.ForeColor : SystemColors.GrayText;
			Font font = selected ? new Font(tabControl_.Font, FontStyle.Bold) : tabControl_.Font;
			try
			{
				TextRenderer.DrawText(g, t.Page.Text ?? string.Empty, font, textRect, textColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			}
			finally
			{
				if (selected)
					font.Dispose();
			}
		}
	}

	/// <summary>The renderer for tabs in one line.</summary>
	public class SingleLineTabPanelRenderer : TabPanelRenderer
	{
		public SingleLineTabPanelRenderer(ITabControl tabControl) : base(tabControl)
		{
		}
	}

	/// <summary>The pages of a TabControlAdv, in tab order; kept in step with its Controls.</summary>
	public class TabPageAdvCollection : IEnumerable
	{
		private readonly TabControlAdv owner_;
		internal readonly ArrayList pages_ = new ArrayList();

		internal TabPageAdvCollection(TabControlAdv owner)
		{
			owner_ = owner;
		}

		public int Count { get { return pages_.Count; } }

		public TabPageAdv this[int index] { get { return (TabPageAdv)pages_[index]; } }

		public void Add(TabPageAdv page)
		{
			owner_.Controls.Add(page);
		}

		public void AddRange(TabPageAdv[] pages)
		{
			if (pages != null)
				foreach (TabPageAdv p in pages)
					Add(p);
		}

		public void Remove(TabPageAdv page)
		{
			if (page != null && page.Parent == owner_)
				owner_.Controls.Remove(page);
		}

		public void Clear()
		{
			foreach (TabPageAdv p in new ArrayList(pages_))
				Remove(p);
		}

		internal int IndexOf(TabPageAdv page) { return pages_.IndexOf(page); }

		public IEnumerator GetEnumerator() { return ((ArrayList)pages_.Clone()).GetEnumerator(); }
	}

	/// <summary>A page of a TabControlAdv.</summary>
	public class TabPageAdv : Panel
	{
		private bool tabVisible_ = true;
		private int imageIndex_ = -1;

		public TabPageAdv()
		{
			BackColor = SystemColors.Control;
		}

		/// <summary>Whether the page has a tab; a page without one cannot be selected by the user.</summary>
		public bool TabVisible
		{
			get { return tabVisible_; }
			set { tabVisible_ = value; OnTabChanged(); }
		}

		public int ImageIndex
		{
			get { return imageIndex_; }
			set { imageIndex_ = value; OnTabChanged(); }
		}

		public bool ThemesEnabled { get; set; }

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			OnTabChanged();
		}

		private void OnTabChanged()
		{
			TabControlAdv owner = Parent as TabControlAdv;
			if (owner != null)
				owner.OnPageTabChanged(this);
		}
	}

	/// <summary>
	/// Tabs over stacked pages: the selected page fills the area below the strip, the others are
	/// hidden. Clicking a tab selects its page and raises SelectedIndexChanged.
	/// </summary>
	public class TabControlAdv : Control, ITabControl, ISupportInitialize
	{
		private readonly TabPageAdvCollection pages_;
		private TabPanelRenderer renderer_;
		private TabPageAdv selected_;
		private bool multiline_;
		private Color activeTabColor_ = Color.Empty;
		private ImageList imageList_;
		private Type tabStyle_;
		private Point padding_ = new Point(6, 3);

		public event EventHandler SelectedIndexChanged;

		public TabControlAdv()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
			pages_ = new TabPageAdvCollection(this);
			RendererChanged(new SingleLineTabPanelRenderer(this));
		}

		/// <summary>Called with the renderer the control would use; stores it (null: the default).</summary>
		protected virtual void RendererChanged(TabPanelRenderer rendererNew)
		{
			renderer_ = rendererNew ?? new SingleLineTabPanelRenderer(this);
			renderer_.NeedLayout = true;
			PerformLayout();
			Invalidate();
		}

		protected TabPanelRenderer Renderer
		{
			get { return renderer_; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TabPageAdvCollection TabPages
		{
			get { return pages_; }
		}

		public bool Multiline
		{
			get { return multiline_; }
			set
			{
				if (multiline_ == value)
					return;
				multiline_ = value;
				RendererChanged(new SingleLineTabPanelRenderer(this));
			}
		}

		protected bool NeedLayout
		{
			get { return renderer_.NeedLayout; }
			set { renderer_.NeedLayout = value; }
		}

		/// <summary>Lays out the tab strip (and places the pages below it).</summary>
		protected new void Layout(Graphics g, bool invalidate)
		{
			renderer_.Layout(g, invalidate);
			PlacePages();
		}

		/// <summary>Fills the strip's background when the renderer's background is solid.</summary>
		protected void DrawPanelBackground(Graphics g)
		{
			if (!renderer_.IsBackgroundSolid())
				return;
			Color back = renderer_.DefaultTabPanelBackgroundColor();
			if (back.IsEmpty)
				return;
			using (SolidBrush b = new SolidBrush(back))
				g.FillRectangle(b, renderer_.Bounds);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (NeedLayout)
				Layout(e.Graphics, false);
			using (SolidBrush b = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(b, ClientRectangle);
			DrawPanelBackground(e.Graphics);
			renderer_.OnPaint(e.Graphics, e.ClipRectangle);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			TabPageAdv page = renderer_.HitTest(new Point(e.X, e.Y));
			if (page != null && page.Enabled)
			{
				SelectedTab = page;
				Focus();
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			if (key == Keys.Left || key == Keys.Right)
				return true;
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			if (e.KeyCode == Keys.Left)
				SelectNeighbour(-1);
			else if (e.KeyCode == Keys.Right)
				SelectNeighbour(1);
		}

		private void SelectNeighbour(int step)
		{
			int index = SelectedIndex;
			for (int i = index + step; i >= 0 && i < pages_.Count; i += step)
				if (pages_[i].TabVisible)
				{
					SelectedIndex = i;
					return;
				}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			NeedLayout = true;
			PerformLayout();
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			renderer_.Layout(null, false);
			PlacePages();
			base.OnLayout(levent);
		}

		/// <summary>The area below the strip that the selected page fills.</summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle client = ClientRectangle;
				int strip = renderer_.StripHeight;
				return new Rectangle(client.X + 1, client.Y + strip, Math.Max(0, client.Width - 2), Math.Max(0, client.Height - strip - 1));
			}
		}

		private void PlacePages()
		{
			Rectangle area = DisplayRectangle;
			foreach (TabPageAdv page in pages_.pages_)
			{
				if (page.Bounds != area)
					page.Bounds = area;
				bool show = page == selected_;
				if (page.Visible != show)
					page.Visible = show;
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			TabPageAdv page = e.Control as TabPageAdv;
			if (page == null || pages_.pages_.Contains(page))
				return;
			pages_.pages_.Add(page);
			page.Visible = false;
			if (selected_ == null && page.TabVisible)
				SelectedTab = page;
			OnPagesChanged();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			TabPageAdv page = e.Control as TabPageAdv;
			if (page == null)
				return;
			int index = pages_.pages_.IndexOf(page);
			if (index < 0)
				return;
			pages_.pages_.RemoveAt(index);
			page.Visible = true;
			if (page == selected_)
			{
				selected_ = null;
				TabPageAdv next = null;
				for (int i = Math.Min(index, pages_.Count - 1); i >= 0 && next == null; i--)
					if (pages_[i].TabVisible)
						next = pages_[i];
				for (int i = index; i < pages_.Count && next == null; i++)
					if (pages_[i].TabVisible)
						next = pages_[i];
				SelectedTab = next;
				if (next == null)
					OnSelectedIndexChanged(EventArgs.Empty);
			}
			OnPagesChanged();
		}

		private void OnPagesChanged()
		{
			NeedLayout = true;
			PerformLayout();
			Invalidate();
		}

		internal void OnPageTabChanged(TabPageAdv page)
		{
			if (page == selected_ && !page.TabVisible)
				SelectNeighbour(1);
			OnPagesChanged();
		}

		internal Image ImageOf(TabPageAdv page)
		{
			if (imageList_ == null || page.ImageIndex < 0 || page.ImageIndex >= imageList_.Images.Count)
				return null;
			return imageList_.Images[page.ImageIndex];
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TabPageAdv SelectedTab
		{
			get { return selected_; }
			set
			{
				if (value != null && !pages_.pages_.Contains(value))
					return;
				if (selected_ == value)
					return;
				selected_ = value;
				PlacePages();
				Invalidate();
				OnSelectedIndexChanged(EventArgs.Empty);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return selected_ == null ? -1 : pages_.IndexOf(selected_); }
			set
			{
				if (value < 0 || value >= pages_.Count)
					SelectedTab = null;
				else
					SelectedTab = pages_[value];
			}
		}

		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, e);
		}

		/// <summary>The fill of the selected tab (empty: the page's own colour).</summary>
		public Color ActiveTabColor
		{
			get { return activeTabColor_; }
			set { activeTabColor_ = value; Invalidate(); }
		}

		public ImageList ImageList
		{
			get { return imageList_; }
			set { imageList_ = value; OnPagesChanged(); }
		}

		/// <summary>The tab look, given as a renderer type (typeof(TabRendererWorkbookMode)).</summary>
		public Type TabStyle
		{
			get { return tabStyle_; }
			set { tabStyle_ = value; Invalidate(); }
		}

		/// <summary>Space left and right of a tab's text (X); the strip's height comes from the renderer's PadY.</summary>
		public new Point Padding
		{
			get { return padding_; }
			set { padding_ = new Point(Math.Max(0, value.X), Math.Max(0, value.Y)); OnPagesChanged(); }
		}

		internal Point TabPadding { get { return padding_; } }

		public bool ThemesEnabled { get; set; }

		protected override Size DefaultSize
		{
			get { return new Size(200, 100); }
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout(true);
			NeedLayout = true;
			Invalidate();
		}
	}
}
