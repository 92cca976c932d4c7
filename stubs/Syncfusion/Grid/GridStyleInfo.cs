// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the style of a cell (its value, cell type, format, font,
// colours, borders, alignment, editor settings) and the named base styles cells inherit from.
//
// A style holds only the properties that were set on it; reading an unset property gives its
// default. A cell's shown style is combined from the cell's own style, its column's, its base
// style (and that one's base style, and so on), the table style and the grid's defaults, the
// most specific first. A style read from a grid's indexer (grid[row, col]) is such a combined
// style, and setting one of its properties changes that cell in the model.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Styles;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>The cell a style read from a grid's indexer belongs to; writes go there.</summary>
	internal sealed class GridStyleIdentity
	{
		internal readonly GridModel Model;
		internal readonly int Row;
		internal readonly int Col;

		internal GridStyleIdentity(GridModel model, int row, int col)
		{
			Model = model;
			Row = row;
			Col = col;
		}
	}

	/// <summary>
	/// A group of properties kept inside a style (font, borders, margins, check-box options).
	/// Like the style, it holds only what was set, and a change reaches the owning style.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class GridStyleSubObject
	{
		internal Hashtable values_ = new Hashtable();
		[NonSerialized]
		internal GridStyleInfo owner_;
		[NonSerialized]
		internal string ownerKey_;

		internal GridStyleSubObject()
		{
		}

		internal object Get(string key)
		{
			return values_[key];
		}

		internal bool Has(string key)
		{
			return values_.ContainsKey(key);
		}

		internal void Set(string key, object value)
		{
			values_[key] = value;
			if (owner_ != null)
				owner_.OnSubObjectChanged(ownerKey_, key, value);
		}

		internal bool IsEmpty { get { return values_.Count == 0; } }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DictionaryEntry de in values_)
			{
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(de.Key).Append('=').Append(de.Value);
			}
			return sb.ToString();
		}
	}

	/// <summary>The font of a cell, by face name, size in points and style flags.</summary>
	[Serializable]
	public sealed class GridFontInfo : GridStyleSubObject
	{
		internal const string DefaultFacename = "Microsoft Sans Serif";
		internal const float DefaultSize = 8.25f;

		public GridFontInfo()
		{
		}

		public bool Bold
		{
			get { return Has("Bold") && (bool)Get("Bold"); }
			set { Set("Bold", value); }
		}

		public bool Italic
		{
			get { return Has("Italic") && (bool)Get("Italic"); }
			set { Set("Italic", value); }
		}

		public bool Underline
		{
			get { return Has("Underline") && (bool)Get("Underline"); }
			set { Set("Underline", value); }
		}

		public bool Strikeout
		{
			get { return Has("Strikeout") && (bool)Get("Strikeout"); }
			set { Set("Strikeout", value); }
		}

		public string Facename
		{
			get { return Has("Facename") ? (string)Get("Facename") : DefaultFacename; }
			set { Set("Facename", value); }
		}

		/// <summary>The size in points.</summary>
		public float Size
		{
			get { return Has("Size") ? (float)Get("Size") : DefaultSize; }
			set { Set("Size", value); }
		}

		/// <summary>The GDI+ font these settings describe.</summary>
		[Browsable(false)]
		public Font GdipFont
		{
			get { return GridFontCache.Get(Facename, Size, Style); }
		}

		internal FontStyle Style
		{
			get
			{
				FontStyle fs = FontStyle.Regular;
				if (Bold) fs |= FontStyle.Bold;
				if (Italic) fs |= FontStyle.Italic;
				if (Underline) fs |= FontStyle.Underline;
				if (Strikeout) fs |= FontStyle.Strikeout;
				return fs;
			}
		}
	}

	/// <summary>Fonts made for cells, kept so painting does not create one per cell.</summary>
	internal static class GridFontCache
	{
		private static readonly Hashtable fonts_ = new Hashtable();

		internal static Font Get(string facename, float size, FontStyle style)
		{
			if (size <= 0)
				size = GridFontInfo.DefaultSize;
			string key = facename + "|" + size + "|" + (int)style;
			lock (fonts_)
			{
				Font f = (Font)fonts_[key];
				if (f == null)
				{
					try
					{
						f = new Font(facename, size, style, GraphicsUnit.Point);
					}
					catch (ArgumentException)
					{
						f = new Font(FontFamily.GenericSansSerif, size, style, GraphicsUnit.Point);
					}
					fonts_[key] = f;
				}
				return f;
			}
		}
	}

	/// <summary>One side's border line: its style, colour and weight.</summary>
	[Serializable]
	public sealed class GridBorder
	{
		private readonly GridBorderStyle style_;
		private readonly Color color_;
		private readonly GridBorderWeight weight_;

		public GridBorder(GridBorderStyle style)
			: this(style, Color.Empty, GridBorderWeight.Thin)
		{
		}

		public GridBorder(GridBorderStyle style, Color color)
			: this(style, color, GridBorderWeight.Thin)
		{
		}

		public GridBorder(GridBorderStyle style, Color color, GridBorderWeight weight)
		{
			style_ = style;
			color_ = color;
			weight_ = weight;
		}

		public GridBorderStyle Style { get { return style_; } }

		public Color Color { get { return color_; } }

		internal int Width { get { return weight_ == GridBorderWeight.Thick ? 2 : 1; } }

		public override bool Equals(object obj)
		{
			GridBorder other = obj as GridBorder;
			return other != null && other.style_ == style_ && other.color_ == color_ && other.weight_ == weight_;
		}

		public override int GetHashCode()
		{
			return (int)style_ ^ color_.GetHashCode() ^ ((int)weight_ << 8);
		}

		public override string ToString()
		{
			return style_ + (color_.IsEmpty ? "" : " " + color_.Name) + (weight_ == GridBorderWeight.Thick ? " Thick" : "");
		}
	}

	/// <summary>The four borders of a cell. An unset side is drawn as the grid line.</summary>
	[Serializable]
	public sealed class GridBordersInfo : GridStyleSubObject
	{
		public GridBorder Top { get { return (GridBorder)Get("Top"); } set { Set("Top", value); } }

		public GridBorder Bottom { get { return (GridBorder)Get("Bottom"); } set { Set("Bottom", value); } }

		public GridBorder Left { get { return (GridBorder)Get("Left"); } set { Set("Left", value); } }

		public GridBorder Right { get { return (GridBorder)Get("Right"); } set { Set("Right", value); } }
	}

	/// <summary>Margins in pixels on the four sides of a cell.</summary>
	[Serializable]
	public sealed class GridMarginsInfo : GridStyleSubObject
	{
		private int GetInt(string key)
		{
			return Has(key) ? (int)Get(key) : 0;
		}

		public int Top { get { return GetInt("Top"); } set { Set("Top", value); } }

		public int Bottom { get { return GetInt("Bottom"); } set { Set("Bottom", value); } }

		public int Left { get { return GetInt("Left"); } set { Set("Left", value); } }

		public int Right { get { return GetInt("Right"); } set { Set("Right", value); } }
	}

	/// <summary>The values a check-box cell stores when checked and unchecked.</summary>
	[Serializable]
	public sealed class GridCheckBoxCellInfo : GridStyleSubObject
	{
		public GridCheckBoxCellInfo()
		{
		}

		public GridCheckBoxCellInfo(string checkedValue, string uncheckedValue, string indeterminateValue, bool flatLook)
		{
			values_["CheckedValue"] = checkedValue;
			values_["UncheckedValue"] = uncheckedValue;
		}

		public string CheckedValue
		{
			get { return Has("CheckedValue") ? (string)Get("CheckedValue") : "True"; }
			set { Set("CheckedValue", value); }
		}

		public string UncheckedValue
		{
			get { return Has("UncheckedValue") ? (string)Get("UncheckedValue") : "False"; }
			set { Set("UncheckedValue", value); }
		}
	}

	/// <summary>
	/// The style of a cell, a column, a base style or the table. See the file's opening comment for
	/// how styles combine.
	/// </summary>
	[Serializable]
	public class GridStyleInfo : ISerializable
	{
		internal const string FontKey = "Font";
		internal const string BordersKey = "Borders";
		internal const string BorderMarginsKey = "BorderMargins";
		internal const string TextMarginsKey = "TextMargins";
		internal const string CheckBoxOptionsKey = "CheckBoxOptions";

		private Hashtable values_ = new Hashtable();
		private GridFontInfo font_;
		private GridBordersInfo borders_;
		private GridMarginsInfo borderMargins_;
		private GridMarginsInfo textMargins_;
		private GridCheckBoxCellInfo checkBoxOptions_;
		[NonSerialized]
		internal GridStyleIdentity identity_;
		[NonSerialized]
		internal string formattedText_;
		[NonSerialized]
		internal GridModel originModel_;
		[NonSerialized]
		internal int originRow_;
		[NonSerialized]
		internal int originCol_;

		public GridStyleInfo()
		{
			InitSubObjects();
		}

		/// <summary>A copy of the other style's properties.</summary>
		public GridStyleInfo(GridStyleInfo style)
			: this()
		{
			if (style != null)
				CopyFrom(style, true);
		}

		protected GridStyleInfo(SerializationInfo info, StreamingContext context)
		{
			values_ = (Hashtable)info.GetValue("values", typeof(Hashtable));
			InitSubObjects();
			LoadSub(font_, info, "font");
			LoadSub(borders_, info, "borders");
			LoadSub(borderMargins_, info, "borderMargins");
			LoadSub(textMargins_, info, "textMargins");
			LoadSub(checkBoxOptions_, info, "checkBoxOptions");
		}

		private static void LoadSub(GridStyleSubObject sub, SerializationInfo info, string name)
		{
			Hashtable h = (Hashtable)info.GetValue(name, typeof(Hashtable));
			if (h != null)
				sub.values_ = h;
		}

		/// <summary>Writes only values that can be serialized (images lists, data sources and the
		/// like stay behind).</summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("values", Serializable(values_));
			info.AddValue("font", Serializable(font_.values_));
			info.AddValue("borders", Serializable(borders_.values_));
			info.AddValue("borderMargins", Serializable(borderMargins_.values_));
			info.AddValue("textMargins", Serializable(textMargins_.values_));
			info.AddValue("checkBoxOptions", Serializable(checkBoxOptions_.values_));
		}

		private static Hashtable Serializable(Hashtable h)
		{
			Hashtable result = new Hashtable();
			foreach (DictionaryEntry de in h)
			{
				object v = de.Value;
				if (v == null || v is Type || v.GetType().IsSerializable)
					result[de.Key] = v;
			}
			return result;
		}

		private void InitSubObjects()
		{
			font_ = Adopt(new GridFontInfo(), FontKey);
			borders_ = Adopt(new GridBordersInfo(), BordersKey);
			borderMargins_ = Adopt(new GridMarginsInfo(), BorderMarginsKey);
			textMargins_ = Adopt(new GridMarginsInfo(), TextMarginsKey);
			checkBoxOptions_ = Adopt(new GridCheckBoxCellInfo(), CheckBoxOptionsKey);
		}

		private T Adopt<T>(T sub, string key) where T : GridStyleSubObject
		{
			sub.owner_ = this;
			sub.ownerKey_ = key;
			return sub;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			foreach (GridStyleSubObject sub in SubObjects)
				sub.owner_ = this;
			font_.ownerKey_ = FontKey;
			borders_.ownerKey_ = BordersKey;
			borderMargins_.ownerKey_ = BorderMarginsKey;
			textMargins_.ownerKey_ = TextMarginsKey;
			checkBoxOptions_.ownerKey_ = CheckBoxOptionsKey;
		}

		internal GridStyleSubObject[] SubObjects
		{
			get { return new GridStyleSubObject[] { font_, borders_, borderMargins_, textMargins_, checkBoxOptions_ }; }
		}

		internal GridStyleSubObject GetSubObject(string key)
		{
			switch (key)
			{
				case FontKey: return font_;
				case BordersKey: return borders_;
				case BorderMarginsKey: return borderMargins_;
				case TextMarginsKey: return textMargins_;
				case CheckBoxOptionsKey: return checkBoxOptions_;
				default: return null;
			}
		}

		#region value storage

		internal bool HasValue(string key)
		{
			return values_.ContainsKey(key);
		}

		internal void SetValue(string key, object value)
		{
			values_[key] = value;
			formattedText_ = null;
			if (identity_ != null)
			{
				GridStyleInfo delta = new GridStyleInfo();
				delta.values_[key] = value;
				identity_.Model.ChangeCellFromIndexer(identity_.Row, identity_.Col, delta);
			}
		}

		/// <summary>Forgets a property, so it is inherited again.</summary>
		internal void ResetValue(string key)
		{
			values_.Remove(key);
		}

		internal void OnSubObjectChanged(string subKey, string key, object value)
		{
			formattedText_ = null;
			if (identity_ != null)
			{
				GridStyleInfo delta = new GridStyleInfo();
				delta.GetSubObject(subKey).values_[key] = value;
				identity_.Model.ChangeCellFromIndexer(identity_.Row, identity_.Col, delta);
			}
		}

		private T Get<T>(string key, T defaultValue)
		{
			object v = values_[key];
			return v is T ? (T)v : defaultValue;
		}

		/// <summary>True when the style holds no property at all.</summary>
		internal bool IsEmpty
		{
			get
			{
				if (values_.Count > 0)
					return false;
				foreach (GridStyleSubObject sub in SubObjects)
					if (!sub.IsEmpty)
						return false;
				return true;
			}
		}

		/// <summary>
		/// Copies the other style's properties into this one: all of them when overwrite is set,
		/// otherwise only those this style does not hold yet (inheriting).
		/// </summary>
		internal void CopyFrom(GridStyleInfo other, bool overwrite)
		{
			foreach (DictionaryEntry de in other.values_)
				if (overwrite || !values_.ContainsKey(de.Key))
					values_[de.Key] = de.Value;
			GridStyleSubObject[] mine = SubObjects;
			GridStyleSubObject[] theirs = other.SubObjects;
			for (int i = 0; i < mine.Length; i++)
				foreach (DictionaryEntry de in theirs[i].values_)
					if (overwrite || !mine[i].values_.ContainsKey(de.Key))
						mine[i].values_[de.Key] = de.Value;
			formattedText_ = null;
		}

		/// <summary>Keeps only the properties that hold the same value in the other style.</summary>
		internal void IntersectWith(GridStyleInfo other)
		{
			Intersect(values_, other.values_);
			GridStyleSubObject[] mine = SubObjects;
			GridStyleSubObject[] theirs = other.SubObjects;
			for (int i = 0; i < mine.Length; i++)
				Intersect(mine[i].values_, theirs[i].values_);
			formattedText_ = null;
		}

		private static void Intersect(Hashtable mine, Hashtable theirs)
		{
			ArrayList drop = new ArrayList();
			foreach (DictionaryEntry de in mine)
				if (!theirs.ContainsKey(de.Key) || !object.Equals(de.Value, theirs[de.Key]))
					drop.Add(de.Key);
			foreach (object k in drop)
				mine.Remove(k);
		}

		/// <summary>Applies another style to this one: Override sets the properties the other
		/// holds and keeps the rest; Replace takes the other's formatting in place of this one's,
		/// keeping this cell's value when the other holds none.</summary>
		internal void ModifyStyle(GridStyleInfo other, StyleModifyType type)
		{
			if (type == StyleModifyType.Replace)
			{
				bool keepValue = !other.values_.ContainsKey("CellValue") && values_.ContainsKey("CellValue");
				object value = values_["CellValue"];
				values_.Clear();
				foreach (GridStyleSubObject sub in SubObjects)
					sub.values_.Clear();
				if (keepValue)
					values_["CellValue"] = value;
			}
			CopyFrom(other, true);
		}

		internal GridStyleInfo Clone()
		{
			return new GridStyleInfo(this);
		}

		#endregion

		#region properties

		/// <summary>The base style this style inherits from, by name.</summary>
		public string BaseStyle
		{
			get { return Get<string>("BaseStyle", string.Empty); }
			set { SetValue("BaseStyle", value); }
		}

		/// <summary>The cell type by name: "TextBox" (the default), "OriginalTextBox", "Static",
		/// "Header", "ColumnHeaderCell", "RowHeaderCell", "ComboBox", "CheckBox", "MonthCalendar",
		/// "PushButton", "FormulaCell", or a name added to the model's CellModels.</summary>
		public string CellType
		{
			get { return Get<string>("CellType", "TextBox"); }
			set { SetValue("CellType", value); }
		}

		/// <summary>The cell's value (for a formula cell, the formula as entered).</summary>
		[TypeConverter(typeof(StringConverter))]
		public object CellValue
		{
			get { return values_["CellValue"] ?? string.Empty; }
			set { SetValue("CellValue", value); }
		}

		/// <summary>The value as text; setting it stores the text as the value.</summary>
		public string Text
		{
			get { return GridModel.ValueToText(CellValue); }
			set { SetValue("CellValue", value); }
		}

		/// <summary>The text the cell shows: a formula's result, a number in the style's Format,
		/// or what a QueryCellFormattedText handler made of the value.</summary>
		public string FormattedText
		{
			get
			{
				if (formattedText_ == null)
					formattedText_ = originModel_ != null
						? originModel_.GetFormattedText(this, originRow_, originCol_)
						: GridModel.FormatValue(this, CellValue);
				return formattedText_;
			}
		}

		/// <summary>The type typed text is converted to before it is stored.</summary>
		[Browsable(false)]
		public Type CellValueType
		{
			get { return Get<Type>("CellValueType", null); }
			set { SetValue("CellValueType", value); }
		}

		/// <summary>A .NET format string for numbers and dates, e.g. "F2".</summary>
		public string Format
		{
			get { return Get<string>("Format", string.Empty); }
			set { SetValue("Format", value); }
		}

		public string Description
		{
			get { return Get<string>("Description", string.Empty); }
			set { SetValue("Description", value); }
		}

		public string CellTipText
		{
			get { return Get<string>("CellTipText", string.Empty); }
			set { SetValue("CellTipText", value); }
		}

		public int MaxLength
		{
			get { return Get<int>("MaxLength", 0); }
			set { SetValue("MaxLength", value); }
		}

		public bool AutoSize
		{
			get { return Get<bool>("AutoSize", false); }
			set { SetValue("AutoSize", value); }
		}

		public bool WrapText
		{
			get { return Get<bool>("WrapText", false); }
			set { SetValue("WrapText", value); }
		}

		/// <summary>A disabled cell cannot become the current cell.</summary>
		public bool Enabled
		{
			get { return Get<bool>("Enabled", true); }
			set { SetValue("Enabled", value); }
		}

		public bool ReadOnly
		{
			get { return Get<bool>("ReadOnly", false); }
			set { SetValue("ReadOnly", value); }
		}

		/// <summary>Whether clicking the cell acts on it (a check box toggles, a button
		/// presses).</summary>
		public bool Clickable
		{
			get { return Get<bool>("Clickable", true); }
			set { SetValue("Clickable", value); }
		}

		public bool Themed
		{
			get { return Get<bool>("Themed", true); }
			set { SetValue("Themed", value); }
		}

		/// <summary>Whether Enter types a new line in the cell's editor.</summary>
		public bool AllowEnter
		{
			get { return Get<bool>("AllowEnter", false); }
			set { SetValue("AllowEnter", value); }
		}

		/// <summary>The background brush.</summary>
		[Browsable(false)]
		public BrushInfo Interior
		{
			get { return Get<BrushInfo>("Interior", null); }
			set { SetValue("Interior", value); }
		}

		/// <summary>The background colour, a solid Interior.</summary>
		public Color BackColor
		{
			get
			{
				BrushInfo b = Interior;
				return b == null || b.IsEmpty ? Color.Empty : b.BackColor;
			}
			set { SetValue("Interior", new BrushInfo(value)); }
		}

		public Color TextColor
		{
			get { return Get<Color>("TextColor", Color.Empty); }
			set { SetValue("TextColor", value); }
		}

		public GridHorizontalAlignment HorizontalAlignment
		{
			get { return Get<GridHorizontalAlignment>("HorizontalAlignment", GridHorizontalAlignment.Left); }
			set { SetValue("HorizontalAlignment", value); }
		}

		public GridVerticalAlignment VerticalAlignment
		{
			get { return Get<GridVerticalAlignment>("VerticalAlignment", GridVerticalAlignment.Top); }
			set { SetValue("VerticalAlignment", value); }
		}

		public StringTrimming Trimming
		{
			get { return Get<StringTrimming>("Trimming", StringTrimming.None); }
			set { SetValue("Trimming", value); }
		}

		public GridCellAppearance CellAppearance
		{
			get { return Get<GridCellAppearance>("CellAppearance", GridCellAppearance.Flat); }
			set { SetValue("CellAppearance", value); }
		}

		[Browsable(false)]
		public Image BackgroundImage
		{
			get { return Get<Image>("BackgroundImage", null); }
			set { SetValue("BackgroundImage", value); }
		}

		public GridBackgroundImageMode BackgroundImageMode
		{
			get { return Get<GridBackgroundImageMode>("BackgroundImageMode", GridBackgroundImageMode.Normal); }
			set { SetValue("BackgroundImageMode", value); }
		}

		[Browsable(false)]
		public ImageList ImageList
		{
			get { return Get<ImageList>("ImageList", null); }
			set { SetValue("ImageList", value); }
		}

		/// <summary>The image of ImageList drawn at the cell's left, or -1 for none.</summary>
		public int ImageIndex
		{
			get { return Get<int>("ImageIndex", -1); }
			set { SetValue("ImageIndex", value); }
		}

		/// <summary>The list a combo-box cell offers: a list, an array, a DataTable or DataView,
		/// or a combo box's items.</summary>
		[Browsable(false)]
		public object DataSource
		{
			get { return values_["DataSource"]; }
			set { SetValue("DataSource", value); }
		}

		public string DisplayMember
		{
			get { return Get<string>("DisplayMember", string.Empty); }
			set { SetValue("DisplayMember", value); }
		}

		public string ValueMember
		{
			get { return Get<string>("ValueMember", string.Empty); }
			set { SetValue("ValueMember", value); }
		}

		public GridDropDownStyle DropDownStyle
		{
			get { return Get<GridDropDownStyle>("DropDownStyle", GridDropDownStyle.Editable); }
			set { SetValue("DropDownStyle", value); }
		}

		public GridCheckBoxCellInfo CheckBoxOptions
		{
			get { return checkBoxOptions_; }
			set
			{
				if (value == null)
					return;
				foreach (DictionaryEntry de in value.values_)
					checkBoxOptions_.Set((string)de.Key, de.Value);
			}
		}

		public GridFontInfo Font
		{
			get { return font_; }
		}

		public GridBordersInfo Borders
		{
			get { return borders_; }
		}

		public GridMarginsInfo BorderMargins
		{
			get { return borderMargins_; }
		}

		public GridMarginsInfo TextMargins
		{
			get { return textMargins_; }
		}

		#endregion

		/// <summary>Lists the properties this style holds; "d" (or any format) gives the same
		/// listing.</summary>
		public string ToString(string format)
		{
			StringBuilder sb = new StringBuilder();
			ArrayList keys = new ArrayList(values_.Keys);
			keys.Sort();
			foreach (string k in keys)
				sb.Append(k).Append(" = ").Append(values_[k]).Append("; ");
			string[] names = { FontKey, BordersKey, BorderMarginsKey, TextMarginsKey, CheckBoxOptionsKey };
			foreach (string n in names)
			{
				GridStyleSubObject sub = GetSubObject(n);
				if (!sub.IsEmpty)
					sb.Append(n).Append(" = {").Append(sub).Append("}; ");
			}
			return sb.ToString().TrimEnd();
		}

		public override string ToString()
		{
			return ToString("d");
		}
	}

	/// <summary>A named style that cells, columns and other base styles inherit from.</summary>
	public class GridBaseStyle
	{
		private string name_ = string.Empty;
		private GridStyleInfo styleInfo_ = new GridStyleInfo();

		public GridBaseStyle()
		{
		}

		internal GridBaseStyle(string name, GridStyleInfo style)
		{
			name_ = name;
			styleInfo_ = style;
		}

		public string Name
		{
			get { return name_; }
			set { name_ = value ?? string.Empty; }
		}

		public GridStyleInfo StyleInfo
		{
			get { return styleInfo_; }
			set { styleInfo_ = value ?? new GridStyleInfo(); }
		}
	}

	/// <summary>
	/// The base styles of a grid by name. Every grid starts with "Standard" (the cells), "Header",
	/// "Column Header" and "Row Header" (both based on "Header"); asking for a name the map does not
	/// hold adds an empty base style of that name.
	/// </summary>
	public class GridBaseStylesMap
	{
		private readonly ArrayList styles_ = new ArrayList();

		internal GridBaseStylesMap()
		{
			GridStyleInfo header = new GridStyleInfo();
			header.CellType = "Header";
			header.Font.Bold = true;
			header.VerticalAlignment = GridVerticalAlignment.Middle;
			header.Interior = new BrushInfo(SystemColors.Control);
			GridStyleInfo colHeader = new GridStyleInfo();
			colHeader.BaseStyle = "Header";
			colHeader.CellType = "ColumnHeaderCell";
			colHeader.HorizontalAlignment = GridHorizontalAlignment.Center;
			GridStyleInfo rowHeader = new GridStyleInfo();
			rowHeader.BaseStyle = "Header";
			rowHeader.CellType = "RowHeaderCell";
			styles_.Add(new GridBaseStyle("Standard", new GridStyleInfo()));
			styles_.Add(new GridBaseStyle("Header", header));
			styles_.Add(new GridBaseStyle("Column Header", colHeader));
			styles_.Add(new GridBaseStyle("Row Header", rowHeader));
		}

		internal event EventHandler Changed;

		/// <summary>The base style of that name; a missing name is added empty.</summary>
		public GridBaseStyle this[string name]
		{
			get
			{
				GridBaseStyle s = Find(name);
				if (s == null)
				{
					s = new GridBaseStyle(name, new GridStyleInfo());
					styles_.Add(s);
				}
				return s;
			}
		}

		internal GridBaseStyle Find(string name)
		{
			foreach (GridBaseStyle s in styles_)
				if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
					return s;
			return null;
		}

		/// <summary>Adds the styles; one whose name the map already holds replaces it.</summary>
		public void AddRange(GridBaseStyle[] styles)
		{
			if (styles == null)
				return;
			foreach (GridBaseStyle s in styles)
			{
				GridBaseStyle old = Find(s.Name);
				if (old != null)
					styles_[styles_.IndexOf(old)] = s;
				else
					styles_.Add(s);
			}
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		internal GridBaseStyle[] ToArray()
		{
			return (GridBaseStyle[])styles_.ToArray(typeof(GridBaseStyle));
		}
	}
}
