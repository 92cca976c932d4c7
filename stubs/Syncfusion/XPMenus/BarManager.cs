// Stand-in for Syncfusion Essential Studio Windows Forms controls
// (Syncfusion.Windows.Forms.Tools.XPMenus), written from the suite's callers: bar managers that
// put a form's bars on it as a real menu bar (the bar marked IsMainMenu) and toolbars (the other
// visible bars), rebuilt whenever bars or their items change. A child form's ChildFrameBarManager
// shows nothing of its own while the form is the active MDI child of a form with a
// MainFrameBarManager: its items are merged into that window's menus and toolbars by
// MergeOrder/MergeType instead, and taken out again when another child becomes active or it closes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>How a bar behaves. Visible shows a toolbar; IsMainMenu makes the bar the form's
	/// menu bar. The other flags describe docking and customising, which this stand-in does not offer.</summary>
	[Flags]
	public enum BarStyle
	{
		AllowQuickCustomizing = 1,
		IsMainMenu = 2,
		DrawDragBorder = 4,
		Dockable = 8,
		RotateWhenVertical = 16,
		DockTop = 32,
		Visible = 64,
		DockBottom = 128,
		RequireCloseButton = 256,
		DropDownToolBar = 512,
		MultiLine = 1024,
		UseWholeRow = 2048
	}

	/// <summary>The bars of a manager (an ArrayList callers may cast to); a bar is in it once.</summary>
	public class BarCollection : NotifyingArrayList
	{
		internal BarCollection()
		{
		}

		public override int Add(object value)
		{
			int index = IndexOf(value);
			return index >= 0 ? index : base.Add(value);
		}

		internal override void Check(object value)
		{
			if (!(value is Bar))
				throw new ArgumentException("Only Bar objects can be added.", "value");
		}
	}

	/// <summary>A menu bar or toolbar: a named row of items.</summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class Bar : Component
	{
		private string barName_ = string.Empty;
		private BarStyle barStyle_ = BarStyle.AllowQuickCustomizing | BarStyle.DrawDragBorder | BarStyle.RotateWhenVertical | BarStyle.Visible;
		private readonly BarItemCollection items_ = new BarItemCollection();
		private readonly SeparatorIndexCollection separatorIndices_ = new SeparatorIndexCollection();
		private BarManager manager_;

		internal event EventHandler Changed;

		public Bar()
		{
			items_.Changed += new EventHandler(contents_Changed);
			separatorIndices_.Changed += new EventHandler(contents_Changed);
		}

		public Bar(BarManager manager, string barName) : this()
		{
			manager_ = manager;
			barName_ = barName ?? string.Empty;
		}

		public Bar(BarManager manager, string barName, BarStyle barStyle, BarItem[] items, int[] separatorIndices)
			: this(manager, barName)
		{
			barStyle_ = barStyle;
			if (items != null)
				items_.AddRange(items);
			if (separatorIndices != null)
				separatorIndices_.AddRange(separatorIndices);
		}

		public string BarName
		{
			get { return barName_; }
			set { barName_ = value ?? string.Empty; OnChanged(); }
		}

		public BarStyle BarStyle
		{
			get { return barStyle_; }
			set { barStyle_ = value; OnChanged(); }
		}

		public BarItemCollection Items
		{
			get { return items_; }
		}

		/// <summary>Indices of the items a separator comes before.</summary>
		public SeparatorIndexCollection SeparatorIndices
		{
			get { return separatorIndices_; }
		}

		public BarManager Manager
		{
			get { return manager_; }
			set { manager_ = value; OnChanged(); }
		}

		internal bool IsMainMenu
		{
			get { return (barStyle_ & BarStyle.IsMainMenu) != 0; }
		}

		internal bool IsShown
		{
			get { return (barStyle_ & BarStyle.Visible) != 0; }
			set
			{
				if (value)
					BarStyle = barStyle_ | BarStyle.Visible;
				else
					BarStyle = barStyle_ & ~BarStyle.Visible;
			}
		}

		/// <summary>A bar of sub-menus only: merged into the main window's menu bar.</summary>
		internal bool IsMenuBar
		{
			get
			{
				if (IsMainMenu)
					return true;
				if (items_.Count == 0)
					return false;
				foreach (BarItem item in items_)
					if (!(item is ParentBarItem))
						return false;
				return true;
			}
		}

		private void contents_Changed(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public override string ToString()
		{
			return barName_;
		}
	}

	/// <summary>
	/// Keeps a form's bars, items and categories and shows the bars on the form (see the
	/// subclasses for when).
	/// </summary>
	public abstract class BarManager : Component, ISupportInitialize
	{
		private static readonly Dictionary<Form, BarManager> managers_ = new Dictionary<Form, BarManager>();

		private Form form_;
		private readonly BarCollection bars_ = new BarCollection();
		private readonly BarItemCollection items_ = new BarItemCollection();
		private readonly StringCollection categories_ = new StringCollection();
		private ImageList imageList_;
		private ImageList largeImageList_;
		private int initCount_;
		private bool dirty_ = true;
		private bool contentChanged_ = true;
		private BarHost host_;
		private readonly List<Bar> hookedBars_ = new List<Bar>();

		protected BarManager()
		{
			bars_.Changed += new EventHandler(bars_Changed);
		}

		protected BarManager(IContainer container, Form form) : this()
		{
			if (container != null)
				container.Add(this);
			Form = form;
		}

		/// <summary>The manager registered for a form, if any.</summary>
		internal static BarManager For(Form form)
		{
			BarManager m;
			if (form != null && managers_.TryGetValue(form, out m))
				return m;
			return null;
		}

		public Form Form
		{
			get { return form_; }
			set
			{
				if (form_ == value)
					return;
				if (form_ != null)
				{
					if (managers_.ContainsKey(form_) && managers_[form_] == this)
						managers_.Remove(form_);
					Unhook(form_);
					RemoveHost();
				}
				form_ = value;
				if (form_ != null)
				{
					managers_[form_] = this;
					Hook(form_);
				}
				Invalidate();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BarCollection Bars
		{
			get { return bars_; }
		}

		/// <summary>Every item of the manager's bars and menus (a registry; order is of no account).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BarItemCollection Items
		{
			get { return items_; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StringCollection Categories
		{
			get { return categories_; }
		}

		/// <summary>Images for items that have no ImageList of their own.</summary>
		public ImageList ImageList
		{
			get { return imageList_; }
			set { imageList_ = value; Invalidate(); }
		}

		public ImageList LargeImageList
		{
			get { return largeImageList_; }
			set { largeImageList_ = value; Invalidate(); }
		}

		/// <summary>The saved positions of the bars. The stream is accepted; no layout is kept
		/// (bars are always shown in order, menu bar first).</summary>
		[Browsable(false)]
		public MemoryStream BarPositionInfo
		{
			get { return new MemoryStream(); }
			set { }
		}

		public string CurrentBaseFormType { get; set; }
		public bool ResetCustomization { get; set; }
		public bool EnableCustomizing { get; set; }
		public VisualStyle Style { get; set; }

		internal bool Initializing
		{
			get { return initCount_ > 0; }
		}

		private void bars_Changed(object sender, EventArgs e)
		{
			foreach (Bar b in hookedBars_)
				b.Changed -= new EventHandler(bar_Changed);
			hookedBars_.Clear();
			foreach (Bar b in bars_)
			{
				b.Changed += new EventHandler(bar_Changed);
				hookedBars_.Add(b);
			}
			Invalidate();
		}

		private void bar_Changed(object sender, EventArgs e)
		{
			Invalidate();
		}

		/// <summary>Shows a change of the bars or items: rebuilds them where they are shown.</summary>
		internal void Invalidate()
		{
			dirty_ = true;
			contentChanged_ = true;
			Sync();
		}

		/// <summary>
		/// Brings what is shown up to date. Nothing is built while the designer code runs or before
		/// the form's window exists (an MDI child knows its main window only by then).
		/// </summary>
		internal void Sync()
		{
			if (initCount_ > 0 || form_ == null || form_.IsDisposed || !form_.IsHandleCreated)
				return;
			Refresh();
		}

		/// <summary>Whether the bars or items changed since the last call.</summary>
		internal bool TakeContentChanged()
		{
			bool changed = contentChanged_;
			contentChanged_ = false;
			return changed;
		}

		/// <summary>Rebuilds the bars on screen now.</summary>
		internal abstract void Refresh();

		/// <summary>The bars as shown when nothing is merged in: the menu bar, then visible toolbars.</summary>
		internal List<BarLayout> OwnLayouts()
		{
			List<BarLayout> layouts = new List<BarLayout>();
			foreach (Bar bar in bars_)
			{
				if (bar.IsMainMenu)
				{
					BarLayout menu = FindMenu(layouts);
					if (menu == null)
					{
						menu = new BarLayout(true, bar);
						layouts.Insert(0, menu);
						menu.Entries.AddRange(MenuMerger.Entries(bar.Items, bar.SeparatorIndices));
					}
					else
						MenuMerger.MergeInto(menu.Entries, bar.Items, bar.SeparatorIndices);
				}
				else if (bar.IsShown)
				{
					BarLayout toolbar = new BarLayout(false, bar);
					toolbar.Entries.AddRange(MenuMerger.Entries(bar.Items, bar.SeparatorIndices));
					layouts.Add(toolbar);
				}
			}
			return layouts;
		}

		internal static BarLayout FindMenu(List<BarLayout> layouts)
		{
			foreach (BarLayout l in layouts)
				if (l.IsMenu)
					return l;
			return null;
		}

		/// <summary>Shows the layouts on the form (replacing what was shown).</summary>
		internal void ShowOnForm(List<BarLayout> layouts)
		{
			dirty_ = false;
			if (form_ == null || form_.IsDisposed)
				return;
			if (host_ == null || host_.IsDisposed)
			{
				host_ = new BarHost();
				form_.Controls.Add(host_);
			}
			host_.Build(this, layouts);
			// The last control in the collection docks first: the bars stay at the very top.
			if (form_.Controls.GetChildIndex(host_) != form_.Controls.Count - 1)
				host_.SendToBack();
		}

		internal void RemoveHost()
		{
			if (host_ == null)
				return;
			BarHost host = host_;
			host_ = null;
			if (form_ != null && form_.MainMenuStrip != null && host.Contains(form_.MainMenuStrip))
				BarHost.ClearMainMenuStrip(form_);
			if (host.Parent != null)
				host.Parent.Controls.Remove(host);
			host.Dispose();
		}

		internal virtual void Hook(Form form)
		{
			form.Load += new EventHandler(form_Load);
			form.HandleCreated += new EventHandler(form_Load);
			form.Disposed += new EventHandler(form_Disposed);
		}

		internal virtual void Unhook(Form form)
		{
			form.Load -= new EventHandler(form_Load);
			form.HandleCreated -= new EventHandler(form_Load);
			form.Disposed -= new EventHandler(form_Disposed);
		}

		private void form_Disposed(object sender, EventArgs e)
		{
			Form form = (Form)sender;
			BarManager m;
			if (managers_.TryGetValue(form, out m) && m == this)
				managers_.Remove(form);
		}

		private void form_Load(object sender, EventArgs e)
		{
			if (dirty_)
				Sync();
		}

		public void BeginInit()
		{
			initCount_++;
		}

		public void EndInit()
		{
			if (initCount_ > 0)
				initCount_--;
			if (initCount_ == 0)
				Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Form = null;
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// The manager of a main window. Its bars are shown on its form; while an MDI child with a
	/// ChildFrameBarManager is active, the child's menus are merged into the menu bar (by
	/// MergeOrder and MergeType), a child toolbar named like one of the window's is merged into
	/// it, and the child's other visible toolbars are shown after the window's own.
	/// </summary>
	public class MainFrameBarManager : BarManager
	{
		private ChildFrameBarManager closingChild_;
		private ChildFrameBarManager merged_;

		public MainFrameBarManager(IContainer container, Form form) : base(container, form)
		{
		}

		internal override void Hook(Form form)
		{
			base.Hook(form);
			form.MdiChildActivate += new EventHandler(form_MdiChildActivate);
		}

		internal override void Unhook(Form form)
		{
			base.Unhook(form);
			form.MdiChildActivate -= new EventHandler(form_MdiChildActivate);
		}

		private void form_MdiChildActivate(object sender, EventArgs e)
		{
			SyncChild();
		}

		/// <summary>Rebuilds when another child (or none) is to be merged in.</summary>
		internal void SyncChild()
		{
			if (ActiveChild != merged_)
				Sync();
		}

		/// <summary>The child manager merged in now: that of the active MDI child, unless it is closing.</summary>
		internal ChildFrameBarManager ActiveChild
		{
			get
			{
				Form form = Form;
				if (form == null || !form.IsMdiContainer)
					return null;
				Form child = form.ActiveMdiChild;
				if (child == null || child.IsDisposed)
					return null;
				ChildFrameBarManager manager = For(child) as ChildFrameBarManager;
				if (manager == null || manager == closingChild_ || manager.Initializing)
					return null;
				return manager;
			}
		}

		internal void ChildClosing(ChildFrameBarManager child)
		{
			closingChild_ = child;
			try
			{
				SyncChild();
			}
			finally
			{
				closingChild_ = null;
			}
		}

		internal override void Refresh()
		{
			TakeContentChanged();
			List<BarLayout> layouts = OwnLayouts();
			ChildFrameBarManager child = ActiveChild;
			if (child != null)
			{
				child.TakeContentChanged();
				MergeChild(layouts, child);
			}
			merged_ = child;
			ShowOnForm(layouts);
		}

		private static void MergeChild(List<BarLayout> layouts, ChildFrameBarManager child)
		{
			BarLayout menu = FindMenu(layouts);
			List<BarLayout> extra = new List<BarLayout>();
			foreach (Bar bar in child.Bars)
			{
				if (bar.IsMenuBar)
				{
					if (menu == null)
					{
						menu = new BarLayout(true, bar);
						layouts.Insert(0, menu);
						menu.Entries.AddRange(MenuMerger.Entries(bar.Items, bar.SeparatorIndices));
					}
					else
						MenuMerger.MergeInto(menu.Entries, bar.Items, bar.SeparatorIndices);
					continue;
				}
				BarLayout same = null;
				foreach (BarLayout l in layouts)
					if (!l.IsMenu && l.Bar.BarName == bar.BarName && bar.BarName.Length > 0)
						same = l;
				if (same != null)
					MenuMerger.MergeInto(same.Entries, bar.Items, bar.SeparatorIndices);
				else if (bar.IsShown)
				{
					BarLayout toolbar = new BarLayout(false, bar);
					toolbar.Entries.AddRange(MenuMerger.Entries(bar.Items, bar.SeparatorIndices));
					extra.Add(toolbar);
				}
			}
			layouts.AddRange(extra);
		}
	}

	/// <summary>
	/// The manager of a child form. Its bars show on its own form, except while the form is an MDI
	/// child of a window with a MainFrameBarManager: then that manager merges them in while the
	/// form is active.
	/// </summary>
	public class ChildFrameBarManager : BarManager
	{
		public ChildFrameBarManager(IContainer container, Form form) : base(container, form)
		{
		}

		/// <summary>The main window's manager this child merges into, if it is an MDI child of one.</summary>
		internal MainFrameBarManager Parent
		{
			get
			{
				Form form = Form;
				if (form == null || form.IsDisposed || !form.IsMdiChild)
					return null;
				return For(form.MdiParent) as MainFrameBarManager;
			}
		}

		internal override void Hook(Form form)
		{
			base.Hook(form);
			form.ParentChanged += new EventHandler(form_Changed);
			form.VisibleChanged += new EventHandler(form_Changed);
			form.Activated += new EventHandler(form_Changed);
			form.FormClosed += new FormClosedEventHandler(form_FormClosed);
		}

		internal override void Unhook(Form form)
		{
			base.Unhook(form);
			form.ParentChanged -= new EventHandler(form_Changed);
			form.VisibleChanged -= new EventHandler(form_Changed);
			form.Activated -= new EventHandler(form_Changed);
			form.FormClosed -= new FormClosedEventHandler(form_FormClosed);
		}

		private void form_Changed(object sender, EventArgs e)
		{
			Sync();
		}

		private void form_FormClosed(object sender, FormClosedEventArgs e)
		{
			MainFrameBarManager parent = Parent;
			if (parent != null)
				parent.ChildClosing(this);
		}

		internal override void Refresh()
		{
			MainFrameBarManager parent = Parent;
			if (parent != null)
			{
				// Shown through the main window instead: rebuilt there when this form becomes
				// (or stops being) the active child, or when its bars change while it is.
				RemoveHost();
				if (TakeContentChanged() && parent.ActiveChild == this)
					parent.Invalidate();
				else
					parent.SyncChild();
				return;
			}
			TakeContentChanged();
			ShowOnForm(OwnLayouts());
		}
	}

	/// <summary>A toolbar control showing one Bar (which has no manager).</summary>
	public class XPToolBar : Control
	{
		private Bar bar_;
		private readonly ToolStrip strip_;
		private ViewScope scope_;

		public XPToolBar()
		{
			strip_ = new ToolStrip();
			strip_.Dock = DockStyle.Fill;
			strip_.GripStyle = ToolStripGripStyle.Hidden;
			strip_.CanOverflow = true;
			Controls.Add(strip_);
			Bar = new Bar(null, string.Empty);
		}

		public Bar Bar
		{
			get { return bar_; }
			set
			{
				if (bar_ != null)
					bar_.Changed -= new EventHandler(bar_Changed);
				bar_ = value ?? new Bar(null, string.Empty);
				bar_.Changed += new EventHandler(bar_Changed);
				Rebuild();
				// A bar that uses its whole row spans its container's width.
				if ((bar_.BarStyle & BarStyle.UseWholeRow) != 0)
					Dock = DockStyle.Top;
			}
		}

		public BarItemCollection Items
		{
			get { return bar_.Items; }
		}

		public bool ThemesEnabled { get; set; }

		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; strip_.BackgroundImage = value; }
		}

		private void bar_Changed(object sender, EventArgs e)
		{
			Rebuild();
		}

		private void Rebuild()
		{
			if (scope_ != null)
				scope_.Dispose();
			strip_.SuspendLayout();
			strip_.Items.Clear();
			scope_ = new ViewScope(null);
			BarViews.FillToolBar(strip_.Items, MenuMerger.Entries(bar_.Items, bar_.SeparatorIndices), scope_);
			strip_.ResumeLayout(true);
		}

		protected override Size DefaultSize
		{
			get { return new Size(100, 25); }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && scope_ != null)
			{
				scope_.Dispose();
				scope_ = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>A context menu: the items of its ParentBarItem.</summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class PopupMenu : Component
	{
		private ParentBarItem parentBarItem_ = new ParentBarItem();

		public PopupMenu(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		// The context menus built from this one, rebuilt when its ParentBarItem is set.
		internal event EventHandler ParentBarItemChanged;

		public ParentBarItem ParentBarItem
		{
			get { return parentBarItem_; }
			set
			{
				parentBarItem_ = value ?? new ParentBarItem();
				if (ParentBarItemChanged != null)
					ParentBarItemChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>Gives controls context menus built from PopupMenus: right-clicking the control
	/// opens the menu (raising the ParentBarItem's BeforePopup and Popup first).</summary>
	public class PopupMenusManager : Component
	{
		private readonly Dictionary<Control, ContextMenuStrip> menus_ = new Dictionary<Control, ContextMenuStrip>();
		private readonly Dictionary<Control, PopupMenu> popupMenus_ = new Dictionary<Control, PopupMenu>();

		public PopupMenusManager(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public void SetXPContextMenu(Control control, PopupMenu popupMenu)
		{
			if (control == null)
				return;
			ContextMenuStrip old;
			if (menus_.TryGetValue(control, out old))
			{
				if (control.ContextMenuStrip == old)
					control.ContextMenuStrip = null;
				BarViews.Unbind(old);
				old.Dispose();
				menus_.Remove(control);
				popupMenus_.Remove(control);
			}
			if (popupMenu == null)
				return;
			ContextMenuStrip menu = new ContextMenuStrip();
			BarViews.Bind(menu, popupMenu.ParentBarItem);
			menus_[control] = menu;
			popupMenus_[control] = popupMenu;
			control.ContextMenuStrip = menu;
			EventHandler rebind = null;
			rebind = delegate
			{
				popupMenu.ParentBarItemChanged -= rebind;
				if (popupMenus_.ContainsKey(control) && popupMenus_[control] == popupMenu)
					SetXPContextMenu(control, popupMenu);
			};
			popupMenu.ParentBarItemChanged += rebind;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (KeyValuePair<Control, ContextMenuStrip> pair in menus_)
				{
					if (pair.Key.ContextMenuStrip == pair.Value)
						pair.Key.ContextMenuStrip = null;
					BarViews.Unbind(pair.Value);
					pair.Value.Dispose();
				}
				menus_.Clear();
				popupMenus_.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
