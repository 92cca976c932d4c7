// Stand-in for Syncfusion Essential Studio Windows Forms controls
// (Syncfusion.Windows.Forms.Tools.XPMenus), written from the suite's callers: the items of menus
// and toolbars (commands, sub-menus, combo boxes, the toolbar list) and their collections. An item
// is a model; every menu or toolbar entry showing it follows its Text, image, shortcut, Enabled,
// Checked and Visible, and clicking any of them raises the item's Click with the item as sender.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.ComponentModel;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>How an item is drawn: Default shows a toolbar item's image alone (its text when it
	/// has none); ImageAndText and ImageAndTextOnLeft show both; TextOnlyInMenus leaves the image
	/// out of menus. The remaining styles are looks drawn like Default.</summary>
	public enum PaintStyle
	{
		Default,
		ImageAndText,
		ImageAndTextOnLeft,
		TextOnlyInMenus,
		WindowsXP,
		NetOffice2003
	}

	/// <summary>
	/// An ArrayList (callers may cast to it) that reports every change to its owner.
	/// </summary>
	public abstract class NotifyingArrayList : ArrayList
	{
		internal event EventHandler Changed;

		internal NotifyingArrayList()
		{
		}

		internal virtual void Check(object value)
		{
		}

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public override int Add(object value)
		{
			Check(value);
			int i = base.Add(value);
			OnChanged();
			return i;
		}

		public override void AddRange(ICollection c)
		{
			if (c == null)
				throw new ArgumentNullException("c");
			foreach (object o in c)
				Check(o);
			foreach (object o in c)
				base.Add(o);
			OnChanged();
		}

		public override void Insert(int index, object value)
		{
			Check(value);
			base.Insert(index, value);
			OnChanged();
		}

		public override void InsertRange(int index, ICollection c)
		{
			if (c == null)
				throw new ArgumentNullException("c");
			foreach (object o in c)
				Check(o);
			foreach (object o in c)
				base.Insert(index++, o);
			OnChanged();
		}

		public override void Remove(object obj)
		{
			int index = IndexOf(obj);
			if (index < 0)
				return;
			base.RemoveAt(index);
			OnChanged();
		}

		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
			OnChanged();
		}

		public override void RemoveRange(int index, int count)
		{
			base.RemoveRange(index, count);
			OnChanged();
		}

		public override void Clear()
		{
			if (Count == 0)
				return;
			base.Clear();
			OnChanged();
		}

		public override object this[int index]
		{
			get { return base[index]; }
			set
			{
				Check(value);
				base[index] = value;
				OnChanged();
			}
		}

		public override void Reverse(int index, int count)
		{
			base.Reverse(index, count);
			OnChanged();
		}

		public override void Sort(int index, int count, IComparer comparer)
		{
			base.Sort(index, count, comparer);
			OnChanged();
		}

		public override void SetRange(int index, ICollection c)
		{
			foreach (object o in c)
				Check(o);
			base.SetRange(index, c);
			OnChanged();
		}
	}

	/// <summary>A list of bar items.</summary>
	public class BarItemCollection : NotifyingArrayList
	{
		internal BarItemCollection()
		{
		}

		internal override void Check(object value)
		{
			if (!(value is BarItem))
				throw new ArgumentException("Only BarItem objects can be added.", "value");
		}

		public void AddRange(BarItem[] items)
		{
			base.AddRange(items);
		}
	}

	/// <summary>Indices of the items a separator line comes before.</summary>
	public class SeparatorIndexCollection : NotifyingArrayList
	{
		internal SeparatorIndexCollection()
		{
		}

		internal override void Check(object value)
		{
			if (!(value is int))
				throw new ArgumentException("Separator indices are integers.", "value");
		}

		public void AddRange(int[] indices)
		{
			base.AddRange(indices);
		}
	}

	/// <summary>The entries a combo box item offers.</summary>
	public class ChoiceListCollection : NotifyingArrayList
	{
		internal ChoiceListCollection()
		{
		}

		internal override void Check(object value)
		{
			if (!(value is string))
				throw new ArgumentException("Choices are strings.", "value");
		}

		public void AddRange(string[] choices)
		{
			base.AddRange(choices);
		}
	}

	/// <summary>
	/// A menu or toolbar command. Text, image (ImageIndex in ImageList, or in the manager's image
	/// list), Shortcut, Enabled, Checked and Visible show on every entry built for the item.
	/// </summary>
	[ToolboxItem(false)]
	public class BarItem : Component
	{
		private string id_ = string.Empty;
		private string text_ = string.Empty;
		private string tooltip_;
		private int categoryIndex_ = -1;
		private int imageIndex_ = -1;
		private ImageList imageList_;
		private Shortcut shortcut_ = Shortcut.None;
		private int mergeOrder_;
		private MenuMerge mergeType_ = MenuMerge.Add;
		private bool checked_;
		private bool enabled_ = true;
		private bool visible_ = true;
		private PaintStyle paintStyle_ = PaintStyle.Default;
		private object tag_;

		/// <summary>The menu and toolbar entries that show this item.</summary>
		internal readonly List<ToolStripItem> views_ = new List<ToolStripItem>();

		public event EventHandler Click;
		public event SyncfusionPropertyChangedEventHandler PropertyChanged;

		public BarItem()
		{
		}

		public BarItem(string text) : this()
		{
			text_ = text ?? string.Empty;
		}

		/// <summary>The item's name, unique within its manager by convention.</summary>
		public string ID
		{
			get { return id_; }
			set { Set("ID", ref id_, value ?? string.Empty); }
		}

		public string Text
		{
			get { return text_; }
			set { Set("Text", ref text_, value ?? string.Empty); }
		}

		public string Tooltip
		{
			get { return tooltip_; }
			set { Set("Tooltip", ref tooltip_, value); }
		}

		public int CategoryIndex
		{
			get { return categoryIndex_; }
			set { Set("CategoryIndex", ref categoryIndex_, value); }
		}

		public int ImageIndex
		{
			get { return imageIndex_; }
			set { Set("ImageIndex", ref imageIndex_, value); }
		}

		public ImageList ImageList
		{
			get { return imageList_; }
			set { Set("ImageList", ref imageList_, value); }
		}

		public Shortcut Shortcut
		{
			get { return shortcut_; }
			set { Set("Shortcut", ref shortcut_, value); }
		}

		/// <summary>Where the item goes when a child form's items are merged in (lower first).</summary>
		public int MergeOrder
		{
			get { return mergeOrder_; }
			set { Set("MergeOrder", ref mergeOrder_, value); }
		}

		/// <summary>What a merge does with the item: Add it, Replace a matching item, MergeItems
		/// of matching sub-menus, or Remove it from the merged menu.</summary>
		public MenuMerge MergeType
		{
			get { return mergeType_; }
			set { Set("MergeType", ref mergeType_, value); }
		}

		public bool Checked
		{
			get { return checked_; }
			set { Set("Checked", ref checked_, value); }
		}

		public bool Enabled
		{
			get { return enabled_; }
			set { Set("Enabled", ref enabled_, value); }
		}

		public bool Visible
		{
			get { return visible_; }
			set { Set("Visible", ref visible_, value); }
		}

		public PaintStyle PaintStyle
		{
			get { return paintStyle_; }
			set { Set("PaintStyle", ref paintStyle_, value); }
		}

		public object Tag
		{
			get { return tag_; }
			set { tag_ = value; }
		}

		private void Set<T>(string name, ref T field, T value)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return;
			field = value;
			OnItemPropertyChanged(new SyncfusionPropertyChangedEventArgs(name));
		}

		/// <summary>Shows the change on every entry, then raises PropertyChanged.</summary>
		internal void OnItemPropertyChanged(SyncfusionPropertyChangedEventArgs e)
		{
			foreach (ToolStripItem view in views_.ToArray())
				BarViews.Apply(this, view);
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

		/// <summary>Raises Click with this item as the sender.</summary>
		internal void RaiseClick()
		{
			if (enabled_)
				OnClick(EventArgs.Empty);
		}

		protected virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		public override string ToString()
		{
			return text_.Length > 0 ? text_ : id_;
		}
	}

	/// <summary>
	/// An item that opens a sub-menu of Items, with separator lines before the SeparatorIndices.
	/// BeforePopup (cancelable) and Popup are raised each time it opens, before its items are shown,
	/// so a handler may rebuild them.
	/// </summary>
	[ToolboxItem(false)]
	public class ParentBarItem : BarItem
	{
		private readonly BarItemCollection items_ = new BarItemCollection();
		private readonly SeparatorIndexCollection separatorIndices_ = new SeparatorIndexCollection();
		internal readonly List<DropDownBinding> bindings_ = new List<DropDownBinding>();

		public event CancelEventHandler BeforePopup;
		public event EventHandler Popup;

		public ParentBarItem()
		{
			items_.Changed += new EventHandler(contents_Changed);
			separatorIndices_.Changed += new EventHandler(contents_Changed);
		}

		public BarItemCollection Items
		{
			get { return items_; }
		}

		public SeparatorIndexCollection SeparatorIndices
		{
			get { return separatorIndices_; }
		}

		public VisualStyle Style { get; set; }

		private void contents_Changed(object sender, EventArgs e)
		{
			foreach (DropDownBinding b in bindings_.ToArray())
				b.OnSourceChanged();
		}

		internal void RaiseBeforePopup(CancelEventArgs e)
		{
			if (BeforePopup != null)
				BeforePopup(this, e);
		}

		internal void RaisePopup()
		{
			if (Popup != null)
				Popup(this, EventArgs.Empty);
		}
	}

	/// <summary>An item that opens a drop-down; shown like a sub-menu.</summary>
	[ToolboxItem(false)]
	public class DropDownBarItem : ParentBarItem
	{
	}

	/// <summary>
	/// A combo box on a toolbar. TextBoxValue is its text; a value the user picks or types (on Enter
	/// or leaving the box) is stored there and raises PropertyChanged. The list offers ChoiceList,
	/// or the ListBox's entries when ChoiceList is empty.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboBoxBarItem : BarItem
	{
		private readonly ChoiceListCollection choiceList_ = new ChoiceListCollection();
		private bool editable_ = true;
		private ListBox listBox_;
		private int minWidth_ = 100;
		private string textBoxValue_ = string.Empty;

		public ComboBoxBarItem()
		{
			choiceList_.Changed += new EventHandler(choiceList_Changed);
		}

		public ChoiceListCollection ChoiceList
		{
			get { return choiceList_; }
		}

		/// <summary>Whether the user may type a value not in the list.</summary>
		public bool Editable
		{
			get { return editable_; }
			set { editable_ = value; Refresh(); }
		}

		/// <summary>A list box whose entries the drop-down offers (e.g. a FontListBox).</summary>
		public ListBox ListBox
		{
			get { return listBox_; }
			set { listBox_ = value; Refresh(); }
		}

		public int MinWidth
		{
			get { return minWidth_; }
			set { minWidth_ = value; Refresh(); }
		}

		public bool PersistTextBoxValue { get; set; }

		public string TextBoxValue
		{
			get { return textBoxValue_; }
			set
			{
				value = value ?? string.Empty;
				if (textBoxValue_ == value)
					return;
				textBoxValue_ = value;
				OnItemPropertyChanged(new SyncfusionPropertyChangedEventArgs("TextBoxValue"));
			}
		}

		/// <summary>The entries the drop-down offers.</summary>
		internal string[] Choices
		{
			get
			{
				ArrayList list = new ArrayList();
				if (choiceList_.Count > 0)
					list.AddRange(choiceList_);
				else if (listBox_ != null)
					foreach (object o in listBox_.Items)
						list.Add(Convert.ToString(o));
				return (string[])list.ToArray(typeof(string));
			}
		}

		private void choiceList_Changed(object sender, EventArgs e)
		{
			Refresh();
		}

		private void Refresh()
		{
			foreach (ToolStripItem view in views_.ToArray())
				BarViews.Apply(this, view);
		}
	}

	/// <summary>An entry that lists the manager's toolbars, each checked when shown; clicking
	/// one shows or hides it.</summary>
	[ToolboxItem(false)]
	public class ToolbarListBarItem : BarItem
	{
	}
}
