/*
 * Holds chart display preferences in a form XmlSerializer can write and read back. Colors are kept
 * as ARGB integers rather than Color values, and both classes have the public parameterless
 * constructor the serializer needs to create instances. HatchPattern2D describes one hatched fill:
 * a style plus a foreground and a background color. ChartSetting groups per-chart arrays (bar
 * widths, line widths, border flags, legend options, hatch patterns) with scalar values for
 * scrolling, decimals, zoom and automatic decimals. The types only store values; callers turn a
 * pattern into a brush with Color.FromArgb, as the display chart viewer does.
 */
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using SimpleCharting;


namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for HatchPattern2D.
	/// This should has default contructor for XML serialization
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	public class HatchPattern2D
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private HatchStyle barHatchStyle;
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private int foregroundColor;
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private int backgroundColor;

		/// <summary>
		/// Parameterless constructor that XmlSerializer requires. It starts with a cross hatch
		/// whose foreground and background are both blue, so until one color is changed the hatch
		/// lines look the same as the fill.
		/// </summary>
		public HatchPattern2D()
		{
			barHatchStyle = HatchStyle.Cross;
			foregroundColor = Color.Blue.ToArgb();
			backgroundColor = Color.Blue.ToArgb();
		}

		/// <summary>
		/// Converts both colors to ARGB integers at once, so the object holds only serializable
		/// value types. Color.FromArgb rebuilds a color with the same ARGB value from them.
		/// </summary>
		public HatchPattern2D(HatchStyle barHatchStyle, Color foregroundColor, Color backgroundColor)
		{
			this.barHatchStyle = barHatchStyle;
			this.foregroundColor = foregroundColor.ToArgb();
			this.backgroundColor = backgroundColor.ToArgb();
		}


		public HatchStyle BarHatchStyle
		{
			get { return barHatchStyle; }
			set { barHatchStyle = value; }
		}

		/// <summary>
		/// Packed ARGB value as produced by Color.ToArgb, not a Color; pass it through
		/// Color.FromArgb before drawing with it.
		/// </summary>
		public int ForegroundColor
		{
			get { return foregroundColor; }
			set { foregroundColor = value; }
		}

		public int BackgroundColor
		{
			get { return backgroundColor; }
			set { backgroundColor = value; }
		}

	}

	
	/// <summary>
	/// Root object for saved chart preferences. Each array member is a separate per-chart list and
	/// stays null until a caller or the serializer assigns it.
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	public class ChartSetting
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private int showDataLabelOption;
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private LegendOptionType[] legendOptionList;
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private LegendOptionType[] printerLegendOptionList;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private int[] barchartBlockWidths;
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private int[] linechartLineWidths;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private HatchPattern2D[][] barchartHatchPattern2D;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private bool[] showBorders;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private int numberOfScroll = 10;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private int decimalPoints = 1;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private double chartZoomRate = 1.0;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=false)]
		private bool autoDecimal = true;


		/// <summary>
		/// Sets nothing itself. The scalars keep their field initializers (10 scroll items, 1
		/// decimal point, zoom 1.0, automatic decimals on) and every array stays null.
		/// </summary>
		public ChartSetting()
		{
		}


		public int NumberOfScroll
		{
			get { return numberOfScroll; }
			set { numberOfScroll = value; }
		}

		public int DecimalPoints
		{
			get { return decimalPoints; }
			set {decimalPoints = value;}
		}

		public double ChartZoomRate
		{
			get { return chartZoomRate; }
			set { chartZoomRate = value; }
		}

		public bool AutoDecimal
		{
			get { return autoDecimal; }
			set {autoDecimal = value;}
		}

		public int ShowDataLabelOption
		{
			get {return showDataLabelOption;}
			set {showDataLabelOption = value;}
		}


		public LegendOptionType[] LegendOptionList
		{
			get { return legendOptionList; }
			set { legendOptionList = value; }
		}

		public LegendOptionType[] PrinterLegendOptionList
		{
			get {return printerLegendOptionList;}
			set {printerLegendOptionList = value;}
		}

		public int[] BarChartBlockWidths
		{
			get { return barchartBlockWidths; }
			set { barchartBlockWidths = value; }
		}

		public bool[] ShowBorders
		{
			get { return showBorders; }
			set { showBorders = value; }
		}


		public int[] LineChartLineWidths
		{
			get { return linechartLineWidths; }
			set { linechartLineWidths = value; }
		}

		/// <summary>
		/// Jagged array in which the outer array and each inner array can be null, and inner
		/// elements can be null too; check every level before indexing.
		/// </summary>
		public HatchPattern2D[][] BarchartHatchPattern2D
		{
			get { return barchartHatchPattern2D; }
			set { barchartHatchPattern2D = value; }
		}


	}

}
