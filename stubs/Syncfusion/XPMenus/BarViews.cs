// Stand-in for Syncfusion Essential Studio Windows Forms controls
// (Syncfusion.Windows.Forms.Tools.XPMenus), written from the suite's callers: how bars and items
// become Windows Forms menus and toolbars (MenuStrip, ToolStrip and their items), how a child's
// items are merged into a main window's by MergeOrder and MergeType, and how sub-menus are rebuilt
// when they open or their items change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>One entry of a (possibly merged) menu or toolbar.</summary>
	internal sealed class MenuEntry
	{
		/// <summary>The item shown (for merged sub-menus, the first one's text and image).</summary>
		public BarItem Item;
		/// <summary>For a sub-menu: every ParentBarItem whose items it shows, in merge order.</summary>
		public readonly List<ParentBarItem> Sources = new List<ParentBarItem>();
		/// <summary>Whether a separator comes before the entry.</summary>
		public bool BeginGroup;

		public MenuEntry(BarItem item, bool beginGroup)
		{
			Item = item;
			BeginGroup = beginGroup;
			ParentBarItem parent = item as ParentBarItem;
			if (parent != null)
				Sources.Add(parent);
		}
	}

	/// <summary>A bar as it is to be shown: a menu bar or a toolbar, with its entries.</summary>
	internal sealed class BarLayout
	{
		public readonly bool IsMenu;
		public readonly Bar Bar;
		public readonly List<MenuEntry> Entries = new List<MenuEntry>();

		public BarLayout(bool isMenu, Bar bar)
		{
			IsMenu = isMenu;
			Bar = bar;
		}
	}

	/// <summary>
	/// Menu merging. Items come in order of MergeOrder: an added item goes before the first entry
	/// with a higher MergeOrder. Replace and MergeItems act on an entry with the same MergeOrder and
	/// the same ID or text (ignoring '&amp;'): Replace puts the new item in its place, MergeItems
	/// shows both sub-menus' items in one. Remove leaves the item out of a merged menu.
	/// </summary>
	internal static class MenuMerger
	{
		public static List<MenuEntry> Entries(IList items, IList separatorIndices)
		{
			List<MenuEntry> list = new List<MenuEntry>();
			for (int i = 0; i < items.Count; i++)
				list.Add(new MenuEntry((BarItem)items[i], i > 0 && separatorIndices.Contains(i)));
			return list;
		}

		public static void MergeInto(List<MenuEntry> target, IList items, IList separatorIndices)
		{
			target.RemoveAll(delegate(MenuEntry e) { return e.Item.MergeType == MenuMerge.Remove; });
			for (int i = 0; i < items.Count; i++)
			{
				BarItem item = (BarItem)items[i];
				if (item.MergeType == MenuMerge.Remove)
					continue;
				bool beginGroup = i > 0 && separatorIndices.Contains(i);
				MenuEntry match = null;
				if (item.MergeType == MenuMerge.Replace || item.MergeType == MenuMerge.MergeItems)
					foreach (MenuEntry e in target)
						if (e.Item.MergeOrder == item.MergeOrder && SameName(e.Item, item))
						{
							match = e;
							break;
						}
				if (match != null)
				{
					ParentBarItem parent = item as ParentBarItem;
					if (item.MergeType == MenuMerge.MergeItems && parent != null && match.Sources.Count > 0)
						match.Sources.Add(parent);
					else
					{
						match.Item = item;
						match.Sources.Clear();
						if (parent != null)
							match.Sources.Add(parent);
					}
					continue;
				}
				int at = target.Count;
				for (int j = 0; j < target.Count; j++)
					if (target[j].Item.MergeOrder > item.MergeOrder)
					{
						at = j;
						break;
					}
				target.Insert(at, new MenuEntry(item, beginGroup));
			}
		}

		/// <summary>The entries of a sub-menu: its sources' items merged in order.</summary>
		public static List<MenuEntry> ForSources(List<ParentBarItem> sources)
		{
			if (sources.Count == 0)
				return new List<MenuEntry>();
			List<MenuEntry> list = Entries(sources[0].Items, sources[0].SeparatorIndices);
			for (int i = 1; i < sources.Count; i++)
				MergeInto(list, sources[i].Items, sources[i].SeparatorIndices);
			return list;
		}

		private static bool SameName(BarItem a, BarItem b)
		{
			if (a.ID.Length > 0 && a.ID == b.ID)
				return true;
			string ta = Plain(a.Text);
			return ta.Length > 0 && ta == Plain(b.Text);
		}

		private static string Plain(string text)
		{
			return (text ?? string.Empty).Replace("&", string.Empty).Replace("...", string.Empty).Trim().ToLowerInvariant();
		}
	}

	/// <summary>What a Windows Forms item shows and for which manager (for its image list).</summary>
	internal sealed class ViewInfo
	{
		public readonly BarItem Item;
		public readonly BarManager Manager;
		public readonly bool InMenu;
		public bool Updating;

		public ViewInfo(BarItem item, BarManager manager, bool inMenu)
		{
			Item = item;
			Manager = manager;
			InMenu = inMenu;
		}
	}

	/// <summary>The Windows Forms items built for one menu, toolbar or sub-menu, released together.</summary>
	internal sealed class ViewScope : IDisposable
	{
		private readonly BarManager manager_;
		private readonly List<ToolStripItem> views_ = new List<ToolStripItem>();
		private readonly List<DropDownBinding> bindings_ = new List<DropDownBinding>();

		public ViewScope(BarManager manager)
		{
			manager_ = manager;
		}

		public BarManager Manager { get { return manager_; } }

		public void Register(BarItem item, ToolStripItem view, bool inMenu)
		{
			view.Tag = new ViewInfo(item, manager_, inMenu);
			if (item != null)
				item.views_.Add(view);
			views_.Add(view);
		}

		public void Add(DropDownBinding binding)
		{
			bindings_.Add(binding);
		}

		public void Dispose()
		{
			foreach (DropDownBinding b in bindings_)
				b.Dispose();
			bindings_.Clear();
			foreach (ToolStripItem view in views_)
			{
				ViewInfo info = view.Tag as ViewInfo;
				if (info != null && info.Item != null)
					info.Item.views_.Remove(view);
				view.Dispose();
			}
			views_.Clear();
		}
	}

	/// <summary>
	/// Keeps a drop-down (sub-menu or context menu) showing the merged items of its sources: rebuilt
	/// when a source's items change, and each time it opens after the sources' BeforePopup and
	/// Popup have run.
	/// </summary>
	internal sealed class DropDownBinding : IDisposable
	{
		private readonly ToolStripDropDown dropDown_;
		private readonly List<ParentBarItem> sources_;
		private readonly BarManager manager_;
		private ViewScope scope_;
		private bool opening_;
		private bool dirty_;
		private bool disposed_;

		public DropDownBinding(ToolStripDropDown dropDown, List<ParentBarItem> sources, BarManager manager)
		{
			dropDown_ = dropDown;
			sources_ = new List<ParentBarItem>(sources);
			manager_ = manager;
			foreach (ParentBarItem s in sources_)
				s.bindings_.Add(this);
			dropDown_.Opening += new CancelEventHandler(dropDown_Opening);
			Rebuild();
		}

		public void OnSourceChanged()
		{
			if (opening_)
				dirty_ = true;
			else
				Rebuild();
		}

		private void Rebuild()
		{
			if (disposed_)
				return;
			dirty_ = false;
			if (scope_ != null)
				scope_.Dispose();
			scope_ = new ViewScope(manager_);
			dropDown_.SuspendLayout();
			try
			{
				dropDown_.Items.Clear();
				BarViews.FillDropDown(dropDown_.Items, MenuMerger.ForSources(sources_), scope_);
				if (dropDown_.Items.Count == 0)
				{
					// An empty sub-menu would not open, and its Popup handlers could never fill it.
					ToolStripMenuItem empty = new ToolStripMenuItem("(empty)");
					empty.Enabled = false;
					scope_.Register(null, empty, true);
					dropDown_.Items.Add(empty);
				}
			}
			finally
			{
				dropDown_.ResumeLayout(true);
			}
		}

		private void dropDown_Opening(object sender, CancelEventArgs e)
		{
			opening_ = true;
			try
			{
				foreach (ParentBarItem s in sources_.ToArray())
				{
					CancelEventArgs c = new CancelEventArgs();
					s.RaiseBeforePopup(c);
					if (c.Cancel)
						e.Cancel = true;
				}
				if (!e.Cancel)
					foreach (ParentBarItem s in sources_.ToArray())
						s.RaisePopup();
			}
			finally
			{
				opening_ = false;
			}
			if (dirty_)
				Rebuild();
		}

		public void Dispose()
		{
			if (disposed_)
				return;
			disposed_ = true;
			dropDown_.Opening -= new CancelEventHandler(dropDown_Opening);
			foreach (ParentBarItem s in sources_)
				s.bindings_.Remove(this);
			if (scope_ != null)
				scope_.Dispose();
			scope_ = null;
		}
	}

	/// <summary>The panel at the top of a form that holds its menu bar and toolbars, one per row.</summary>
	internal sealed class BarHost : Panel
	{
		private ViewScope scope_;
		private readonly List<ToolStrip> strips_ = new List<ToolStrip>();
		private static readonly System.Reflection.MethodInfo dismiss_ = typeof(ToolStrip).GetMethod("Dismiss",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);

		public BarHost()
		{
			Dock = DockStyle.Top;
			Height = 0;
			TabStop = false;
		}

		public void Build(BarManager manager, List<BarLayout> layouts)
		{
			Form form = manager.Form;
			SuspendLayout();
			try
			{
				bool hadMenu = form != null && form.MainMenuStrip != null && strips_.Contains(form.MainMenuStrip);
				foreach (ToolStrip s in strips_)
				{
					// Mono sends the keys to a bar left in keyboard mode (a menu closed with Escape)
					// until the bar is dismissed, even once it is disposed.
					if (dismiss_ != null)
						dismiss_.Invoke(s, null);
					Controls.Remove(s);
					s.Dispose();
				}
				strips_.Clear();
				if (scope_ != null)
					scope_.Dispose();
				scope_ = new ViewScope(manager);

				MenuStrip newMenu = null;
				foreach (BarLayout layout in layouts)
				{
					ToolStrip strip;
					if (layout.IsMenu)
					{
						MenuStrip menu = new MenuStrip();
						// Merging is done here, by MergeOrder; the platform's own MDI menu merge would
						// move the items away.
						menu.AllowMerge = false;
						BarViews.FillMenuBar(menu.Items, layout.Entries, scope_);
						newMenu = menu;
						strip = menu;
					}
					else
					{
						strip = new ToolStrip();
						strip.AllowMerge = false;
						strip.GripStyle = ToolStripGripStyle.Hidden;
						strip.Text = layout.Bar.BarName;
						BarViews.FillToolBar(strip.Items, layout.Entries, scope_);
					}
					strip.Dock = DockStyle.None;
					strip.AutoSize = false;
					strips_.Add(strip);
					Controls.Add(strip);
				}
				if (form != null && newMenu != null)
					form.MainMenuStrip = newMenu;
				else if (hadMenu)
					ClearMainMenuStrip(form);
			}
			finally
			{
				ResumeLayout(false);
			}
			PerformLayout();
		}

		/// <summary>Forgets the form's menu bar (Mono's Form refuses a null MainMenuStrip).</summary>
		internal static void ClearMainMenuStrip(Form form)
		{
			try
			{
				form.MainMenuStrip = null;
			}
			catch (NullReferenceException)
			{
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int y = 0;
			int width = ClientSize.Width;
			foreach (ToolStrip s in strips_)
			{
				int h = Math.Max(s.PreferredSize.Height, s.Font.Height + 9);
				s.SetBounds(0, y, width, h);
				y += h;
			}
			if (Height != y)
				Height = y;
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

	/// <summary>Builds Windows Forms items for entries and keeps them showing their items' state.</summary>
	internal static class BarViews
	{
		public static void FillMenuBar(ToolStripItemCollection target, List<MenuEntry> entries, ViewScope scope)
		{
			foreach (MenuEntry e in entries)
				target.Add(MenuItemFor(e, scope, true));
		}

		public static void FillDropDown(ToolStripItemCollection target, List<MenuEntry> entries, ViewScope scope)
		{
			foreach (MenuEntry e in entries)
			{
				if (e.Item is ToolbarListBarItem)
				{
					AddToolbarList(target, (ToolbarListBarItem)e.Item, e.BeginGroup && target.Count > 0, scope);
					continue;
				}
				if (e.BeginGroup && target.Count > 0)
					target.Add(Separator(scope));
				target.Add(MenuItemFor(e, scope, true));
			}
		}

		public static void FillToolBar(ToolStripItemCollection target, List<MenuEntry> entries, ViewScope scope)
		{
			foreach (MenuEntry e in entries)
			{
				if (e.BeginGroup && target.Count > 0)
					target.Add(Separator(scope));
				ToolStripItem view;
				if (e.Sources.Count > 0)
				{
					ToolStripDropDownButton button = new ToolStripDropDownButton();
					scope.Register(e.Item, button, false);
					scope.Add(new DropDownBinding(button.DropDown, e.Sources, scope.Manager));
					view = button;
				}
				else if (e.Item is ComboBoxBarItem)
					view = ComboFor((ComboBoxBarItem)e.Item, scope, false);
				else if (e.Item is ToolbarListBarItem)
				{
					ToolStripDropDownButton button = new ToolStripDropDownButton();
					scope.Register(e.Item, button, false);
					AddToolbarList(button.DropDownItems, (ToolbarListBarItem)e.Item, false, scope);
					view = button;
				}
				else
				{
					ToolStripButton button = new ToolStripButton();
					scope.Register(e.Item, button, false);
					button.Click += new EventHandler(view_Click);
					view = button;
					target.Add(ShortcutFor(e.Item, scope));
				}
				Apply(e.Item, view);
				target.Add(view);
			}
		}

		/// <summary>
		/// A hidden menu item beside a toolbar button that carries the item's shortcut: the
		/// platform runs shortcuts of menu items only, for keys pressed in the window that shows
		/// them (the main window for an MDI child whose bars are merged into it).
		/// </summary>
		private static ToolStripItem ShortcutFor(BarItem item, ViewScope scope)
		{
			ToolStripMenuItem mi = new ToolStripMenuItem();
			scope.Register(item, mi, false);
			mi.Click += new EventHandler(view_Click);
			Apply(item, mi);
			return mi;
		}

		private static ToolStripItem Separator(ViewScope scope)
		{
			ToolStripSeparator s = new ToolStripSeparator();
			scope.Register(null, s, true);
			return s;
		}

		private static ToolStripItem MenuItemFor(MenuEntry e, ViewScope scope, bool inMenu)
		{
			if (e.Item is ComboBoxBarItem)
				return ComboFor((ComboBoxBarItem)e.Item, scope, true);
			ToolStripMenuItem mi = new ToolStripMenuItem();
			scope.Register(e.Item, mi, inMenu);
			if (e.Sources.Count > 0)
				scope.Add(new DropDownBinding(mi.DropDown, e.Sources, scope.Manager));
			else if (e.Item is ToolbarListBarItem)
				AddToolbarList(mi.DropDownItems, (ToolbarListBarItem)e.Item, false, scope);
			else
				mi.Click += new EventHandler(view_Click);
			Apply(e.Item, mi);
			return mi;
		}

		/// <summary>One checked entry per toolbar of the manager; clicking shows or hides it.</summary>
		private static void AddToolbarList(ToolStripItemCollection target, ToolbarListBarItem item, bool separatorFirst, ViewScope scope)
		{
			BarManager manager = scope.Manager;
			if (manager == null)
				return;
			bool first = true;
			foreach (Bar bar in manager.Bars)
			{
				if (bar.IsMainMenu)
					continue;
				if (first && separatorFirst)
					target.Add(Separator(scope));
				first = false;
				ToolStripMenuItem mi = new ToolStripMenuItem(bar.BarName.Length > 0 ? bar.BarName : "Toolbar");
				scope.Register(null, mi, true);
				mi.Checked = bar.IsShown;
				mi.Enabled = item.Enabled;
				Bar target_ = bar;
				mi.Click += delegate(object sender, EventArgs args) { target_.IsShown = !target_.IsShown; };
				target.Add(mi);
			}
		}

		private static ToolStripItem ComboFor(ComboBoxBarItem item, ViewScope scope, bool inMenu)
		{
			ToolStripComboBox combo = new ToolStripComboBox();
			scope.Register(item, combo, inMenu);
			combo.DropDownStyle = ComboBoxStyle.DropDown;
			combo.AutoSize = false;
			combo.SelectedIndexChanged += new EventHandler(combo_Commit);
			combo.KeyDown += new KeyEventHandler(combo_KeyDown);
			combo.KeyPress += new KeyPressEventHandler(combo_KeyPress);
			combo.Leave += new EventHandler(combo_Commit);
			Apply(item, combo);
			return combo;
		}

		private static void combo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				combo_Commit(sender, EventArgs.Empty);
				e.Handled = true;
			}
		}

		private static void combo_KeyPress(object sender, KeyPressEventArgs e)
		{
			ViewInfo info = ((ToolStripItem)sender).Tag as ViewInfo;
			ComboBoxBarItem item = info == null ? null : info.Item as ComboBoxBarItem;
			// A combo that is not editable takes values from its list only.
			if (item != null && !item.Editable && !char.IsControl(e.KeyChar))
				e.Handled = true;
		}

		/// <summary>Stores what the user picked or typed in the item (raising PropertyChanged).</summary>
		private static void combo_Commit(object sender, EventArgs e)
		{
			ToolStripComboBox combo = (ToolStripComboBox)sender;
			ViewInfo info = combo.Tag as ViewInfo;
			if (info == null || info.Updating)
				return;
			ComboBoxBarItem item = info.Item as ComboBoxBarItem;
			if (item == null || !item.Enabled)
				return;
			string text = combo.SelectedIndex >= 0 && combo.SelectedItem != null ? Convert.ToString(combo.SelectedItem) : combo.Text;
			if (!item.Editable && combo.FindStringExact(text) < 0)
			{
				Apply(item, combo);
				return;
			}
			item.TextBoxValue = text;
		}

		private static void view_Click(object sender, EventArgs e)
		{
			ViewInfo info = ((ToolStripItem)sender).Tag as ViewInfo;
			if (info != null && info.Item != null)
				info.Item.RaiseClick();
		}

		private static Image ImageOf(BarItem item, BarManager manager)
		{
			ImageList list = item.ImageList;
			if (list == null && manager != null)
				list = manager.ImageList ?? manager.LargeImageList;
			if (list == null || item.ImageIndex < 0 || item.ImageIndex >= list.Images.Count)
				return null;
			return list.Images[item.ImageIndex];
		}

		private static string Plain(string text)
		{
			return (text ?? string.Empty).Replace("&&", "\u0001").Replace("&", string.Empty).Replace("\u0001", "&");
		}

		/// <summary>Shows the item's state on one of its Windows Forms items.</summary>
		public static void Apply(BarItem item, ToolStripItem view)
		{
			ViewInfo info = view.Tag as ViewInfo;
			if (info == null || view.IsDisposed)
				return;
			info.Updating = true;
			try
			{
				view.Enabled = item.Enabled;
				if (!info.InMenu && view is ToolStripMenuItem)
				{
					// A toolbar button's shortcut (ShortcutFor): never shown.
					view.Available = false;
					((ToolStripMenuItem)view).ShortcutKeys = ValidShortcut(item.Shortcut);
					return;
				}
				view.Available = item.Visible;
				string tip = !string.IsNullOrEmpty(item.Tooltip) ? item.Tooltip : Plain(item.Text);
				view.ToolTipText = tip;

				ToolStripComboBox combo = view as ToolStripComboBox;
				if (combo != null)
				{
					ComboBoxBarItem cbItem = (ComboBoxBarItem)item;
					combo.Width = Math.Max(cbItem.MinWidth, 40);
					string[] choices = cbItem.Choices;
					bool same = combo.Items.Count == choices.Length;
					for (int i = 0; same && i < choices.Length; i++)
						same = Convert.ToString(combo.Items[i]) == choices[i];
					if (!same)
					{
						combo.Items.Clear();
						combo.Items.AddRange(choices);
					}
					int index = combo.FindStringExact(cbItem.TextBoxValue);
					if (index >= 0)
					{
						if (combo.SelectedIndex != index)
							combo.SelectedIndex = index;
					}
					else
					{
						if (combo.SelectedIndex >= 0)
							combo.SelectedIndex = -1;
						combo.Text = cbItem.TextBoxValue;
					}
					return;
				}

				Image image = ImageOf(item, info.Manager);
				view.Text = item.Text;
				ToolStripMenuItem mi = view as ToolStripMenuItem;
				if (mi != null)
				{
					mi.Checked = item.Checked;
					mi.Image = item.PaintStyle == PaintStyle.TextOnlyInMenus ? null : image;
					mi.ShortcutKeys = ValidShortcut(item.Shortcut);
					mi.ShowShortcutKeys = mi.ShortcutKeys != Keys.None;
					return;
				}
				ToolStripButton button = view as ToolStripButton;
				if (button != null)
					button.Checked = item.Checked;
				view.Image = image;
				bool both = item.PaintStyle == PaintStyle.ImageAndText || item.PaintStyle == PaintStyle.ImageAndTextOnLeft;
				if (image == null)
					view.DisplayStyle = ToolStripItemDisplayStyle.Text;
				else if (both)
				{
					view.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					view.TextImageRelation = TextImageRelation.ImageBeforeText;
				}
				else
					view.DisplayStyle = ToolStripItemDisplayStyle.Image;
			}
			finally
			{
				info.Updating = false;
			}
		}

		private static Keys ValidShortcut(Shortcut shortcut)
		{
			Keys keys = (Keys)(int)shortcut;
			if (keys == Keys.None)
				return Keys.None;
			Keys code = keys & Keys.KeyCode;
			if (code == Keys.None || code == Keys.ControlKey || code == Keys.ShiftKey || code == Keys.Menu)
				return Keys.None;
			bool modified = (keys & (Keys.Control | Keys.Alt)) != 0;
			bool functionKey = code >= Keys.F1 && code <= Keys.F24;
			bool special = code == Keys.Delete || code == Keys.Insert;
			return modified || functionKey || special ? keys : Keys.None;
		}

		/// <summary>Makes a context menu show a ParentBarItem's items.</summary>
		public static void Bind(ContextMenuStrip menu, ParentBarItem item)
		{
			List<ParentBarItem> sources = new List<ParentBarItem>();
			sources.Add(item);
			menu.Tag = new DropDownBinding(menu, sources, null);
		}

		public static void Unbind(ContextMenuStrip menu)
		{
			DropDownBinding binding = menu.Tag as DropDownBinding;
			if (binding != null)
				binding.Dispose();
			menu.Tag = null;
		}
	}
}
