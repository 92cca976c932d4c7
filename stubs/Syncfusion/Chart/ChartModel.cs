// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Chart),
// written from the suite's callers: the data of a chart. A chart has series; a series has a type
// (column, bar, line, pie ...), points (an X value and Y values) and a style, and raises
// PrepareStyle for each point as it is drawn so a handler may give that point a label and a
// symbol.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Chart
{
	/// <summary>How a series is drawn. Candle, HiLo, HiLoOpenClose, Gantt and Custom need more Y
	/// values than the suite gives its points and are drawn as columns.</summary>
	public enum ChartSeriesType
	{
		Column,
		Bar,
		Line,
		Spline,
		StepLine,
		Area,
		SplineArea,
		StepArea,
		StackingArea,
		StackingBar,
		StackingColumn,
		Scatter,
		Bubble,
		Pie,
		Pie3D,
		Radar,
		Candle,
		HiLo,
		HiLoOpenClose,
		Gantt,
		Custom
	}

	/// <summary>Where the legend goes.</summary>
	public enum ChartLegendPosition
	{
		Top,
		Bottom,
		Left,
		Right
	}

	/// <summary>The colours series are given, in order.</summary>
	public enum ChartColorPalette
	{
		Default,
		Custom
	}

	/// <summary>The shape drawn at a point.</summary>
	public enum ChartSymbolShape
	{
		None,
		Diamond,
		Star4
	}

	/// <summary>The direction of point labels; Auto writes them level.</summary>
	public enum ChartTextOrientation
	{
		Auto
	}

	public delegate void ChartPrepareStyleInfoHandler(object sender, ChartPrepareStyleInfoEventArgs args);

	/// <summary>A point is about to be drawn; changes to Style apply to that point.</summary>
	public class ChartPrepareStyleInfoEventArgs : EventArgs
	{
		private readonly int index_;
		private readonly ChartStyleInfo style_;

		public ChartPrepareStyleInfoEventArgs(ChartStyleInfo style, int index)
		{
			style_ = style;
			index_ = index;
		}

		/// <summary>The index of the point in its series.</summary>
		public int Index { get { return index_; } }

		public ChartStyleInfo Style { get { return style_; } }
	}

	/// <summary>A line's look: colour, dash style and width.</summary>
	public class ChartLineInfo
	{
		private Color color_ = Color.Empty;
		private DashStyle dashStyle_ = DashStyle.Solid;
		private float width_ = 1f;

		public Color Color { get { return color_; } set { color_ = value; } }

		public DashStyle DashStyle { get { return dashStyle_; } set { dashStyle_ = value; } }

		public float Width { get { return width_; } set { width_ = Math.Max(0f, value); } }

		internal ChartLineInfo Clone()
		{
			return (ChartLineInfo)MemberwiseClone();
		}
	}

	/// <summary>The symbol drawn at a point: shape, size and colour.</summary>
	public class ChartSymbolInfo
	{
		private ChartSymbolShape shape_ = ChartSymbolShape.None;
		private Size size_ = new Size(8, 8);
		private Color color_ = Color.Empty;

		public ChartSymbolShape Shape { get { return shape_; } set { shape_ = value; } }

		public Size Size { get { return size_; } set { size_ = value; } }

		public Color Color { get { return color_; } set { color_ = value; } }

		internal ChartSymbolInfo Clone()
		{
			return (ChartSymbolInfo)MemberwiseClone();
		}
	}

	/// <summary>The look of a series or of one of its points.</summary>
	public class ChartStyleInfo
	{
		private ChartLineInfo border_ = new ChartLineInfo();
		private ChartSymbolInfo symbol_ = new ChartSymbolInfo();
		private string text_ = string.Empty;
		private ChartTextOrientation textOrientation_ = ChartTextOrientation.Auto;
		private bool displayShadow_;

		/// <summary>The outline of bars and slices, and the line of line series.</summary>
		public ChartLineInfo Border { get { return border_; } }

		public ChartSymbolInfo Symbol { get { return symbol_; } }

		/// <summary>A label drawn beside the point.</summary>
		public string Text { get { return text_; } set { text_ = value ?? string.Empty; } }

		public ChartTextOrientation TextOrientation { get { return textOrientation_; } set { textOrientation_ = value; } }

		/// <summary>Draws a shadow under bars, slices and symbols.</summary>
		public bool DisplayShadow { get { return displayShadow_; } set { displayShadow_ = value; } }

		internal ChartStyleInfo Clone()
		{
			ChartStyleInfo s = (ChartStyleInfo)MemberwiseClone();
			s.border_ = border_.Clone();
			s.symbol_ = symbol_.Clone();
			return s;
		}
	}

	/// <summary>One point: an X value and its Y values.</summary>
	public class ChartPoint
	{
		private double x_;
		private double[] yValues_;

		public ChartPoint(double x, double y)
		{
			x_ = x;
			yValues_ = new double[] { y };
		}

		public double X { get { return x_; } set { x_ = value; } }

		public double[] YValues { get { return yValues_; } set { yValues_ = value ?? new double[] { 0 }; } }

		internal double Y { get { return yValues_.Length > 0 ? yValues_[0] : 0; } }
	}

	/// <summary>The points of a series.</summary>
	public class ChartPointIndexer : IEnumerable
	{
		private readonly ChartSeries series_;
		private readonly List<ChartPoint> points_ = new List<ChartPoint>();

		internal ChartPointIndexer(ChartSeries series)
		{
			series_ = series;
		}

		public ChartPoint this[int index] { get { return points_[index]; } }

		public int Count { get { return points_.Count; } }

		public int Add(double x, double y)
		{
			points_.Add(new ChartPoint(x, y));
			series_.OnChanged();
			return points_.Count - 1;
		}

		public IEnumerator GetEnumerator()
		{
			return points_.GetEnumerator();
		}
	}

	/// <summary>A series of points drawn as its Type says.</summary>
	public class ChartSeries
	{
		private string name_;
		private string text_;
		private ChartSeriesType type_ = ChartSeriesType.Column;
		private readonly ChartPointIndexer points_;
		private readonly ChartStyleInfo style_ = new ChartStyleInfo();
		internal ChartModel model_;

		public ChartSeries(string name)
		{
			name_ = name ?? string.Empty;
			text_ = name_;
			points_ = new ChartPointIndexer(this);
		}

		public string Name { get { return name_; } set { name_ = value ?? string.Empty; } }

		/// <summary>The text the legend shows for the series.</summary>
		public string Text { get { return text_; } set { text_ = value ?? string.Empty; OnChanged(); } }

		public ChartSeriesType Type { get { return type_; } set { type_ = value; OnChanged(); } }

		public ChartPointIndexer Points { get { return points_; } }

		public ChartStyleInfo Style { get { return style_; } }

		/// <summary>Raised for each point as it is drawn.</summary>
		public event ChartPrepareStyleInfoHandler PrepareStyle;

		/// <summary>The style of one point: the series' style, then what PrepareStyle handlers
		/// make of it.</summary>
		internal ChartStyleInfo GetPointStyle(int index)
		{
			ChartStyleInfo s = style_.Clone();
			if (PrepareStyle != null)
				PrepareStyle(this, new ChartPrepareStyleInfoEventArgs(s, index));
			return s;
		}

		internal void OnChanged()
		{
			if (model_ != null)
				model_.OnChanged();
		}
	}

	/// <summary>The series of a chart, in drawing order.</summary>
	public class ChartSeriesCollection : IEnumerable
	{
		private readonly ChartModel model_;
		private readonly List<ChartSeries> series_ = new List<ChartSeries>();

		internal ChartSeriesCollection(ChartModel model)
		{
			model_ = model;
		}

		public ChartSeries this[int index] { get { return series_[index]; } }

		public int Count { get { return series_.Count; } }

		public int Add(ChartSeries series)
		{
			series.model_ = model_;
			series_.Add(series);
			model_.OnChanged();
			return series_.Count - 1;
		}

		public IEnumerator GetEnumerator()
		{
			return series_.GetEnumerator();
		}
	}

	/// <summary>The colours the series of a chart get.</summary>
	public class ChartColorModel
	{
		private static readonly Color[] defaultColors_ =
		{
			Color.FromArgb(79, 129, 189), Color.FromArgb(192, 80, 77), Color.FromArgb(155, 187, 89),
			Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198), Color.FromArgb(247, 150, 70),
			Color.FromArgb(44, 77, 117), Color.FromArgb(119, 44, 42), Color.FromArgb(95, 117, 48),
			Color.FromArgb(98, 76, 124)
		};

		private readonly ChartModel model_;
		private ChartColorPalette palette_ = ChartColorPalette.Default;

		internal ChartColorModel(ChartModel model)
		{
			model_ = model;
		}

		public ChartColorPalette Palette
		{
			get { return palette_; }
			set { palette_ = value; model_.OnChanged(); }
		}

		internal Color GetColor(int index)
		{
			return defaultColors_[Math.Abs(index) % defaultColors_.Length];
		}
	}

	/// <summary>The data of a chart: its series and colours.</summary>
	public class ChartModel
	{
		private readonly ChartSeriesCollection series_;
		private readonly ChartColorModel colorModel_;
		internal event EventHandler Changed;

		internal ChartModel()
		{
			series_ = new ChartSeriesCollection(this);
			colorModel_ = new ChartColorModel(this);
		}

		public ChartSeriesCollection Series { get { return series_; } }

		public ChartColorModel ColorModel { get { return colorModel_; } }

		/// <summary>A new series for this chart (not yet added to Series).</summary>
		public ChartSeries NewSeries(string name)
		{
			ChartSeries s = new ChartSeries(name);
			s.model_ = this;
			return s;
		}

		internal void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
