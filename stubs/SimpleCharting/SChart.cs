// Stand-in for the outside SimpleCharting chart library: the chart control. It keeps what it is
// given (coordinate system, axes, charts, titles, legend options, zoom) and paints it plainly with
// System.Drawing, on screen and through a PrintDocument.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SimpleCharting
{
    public class SChart : UserControl
    {
        private ArrayList charts = new ArrayList();
        private LineAxis[] axes = new LineAxis[0];
        private double zoomRate = 1;
        private Size unzoomedScrollSize;
        private PrintDocument printDocument = new PrintDocument();

        public SChart()
        {
            Title = "";
            SubTitle = "";
            DisplayLegendsPerRow = 1;
            DoubleBuffered = true;
            ResizeRedraw = true;
            printDocument.PrintPage += new PrintPageEventHandler(PrintDocumentPrintPage);
        }

        public new BorderStyleType BorderStyle { get; set; }
        public CoordinateSystemType CoordinateSystem { get; private set; }
        public int DisplayLegendsPerRow { get; set; }
        public LegendOptionType LegendOption { get; set; }
        public LegendOptionType PrinterLegendOption { get; set; }
        public Font LegendTextFont { get; set; }
        /// <summary>Whether data labels show on mouse-over; kept for the caller.</summary>
        public bool ShowDataLabel { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }

        /// <summary>Scale of the picture, 1 for 100%; the scroll area grows and shrinks with it.</summary>
        public double ZoomRate
        {
            get { return zoomRate; }
            set
            {
                if (zoomRate == 1)
                    unzoomedScrollSize = AutoScrollMinSize;
                zoomRate = value;
                AutoScrollMinSize = new Size((int)(unzoomedScrollSize.Width * value), (int)(unzoomedScrollSize.Height * value));
                Invalidate();
            }
        }

        public void Repaint()
        {
            Invalidate();
        }

        /// <summary>Drops the charts, the coordinate system and the titles.</summary>
        public void Clear()
        {
            charts.Clear();
            axes = new LineAxis[0];
            Title = "";
            SubTitle = "";
            Invalidate();
        }

        public ArrayList GetCharts()
        {
            return charts;
        }

        /// <summary>Makes axisCount axes; axis 0 runs across, axis 1 upwards.</summary>
        public void CreateCoordinateSystem(CoordinateSystemType type, int axisCount)
        {
            CoordinateSystem = type;
            axes = new LineAxis[axisCount];
            for (int i = 0; i < axisCount; i++)
                axes[i] = new LineAxis();
        }

        public Axis GetAxis(int index, bool secondary)
        {
            return axes[index];
        }

        public AbstractChart CreateChart(ChartType type, int dataCount)
        {
            AbstractChart chart;
            switch (type)
            {
                case ChartType.Barchart:
                    chart = new BlockChart(dataCount);
                    break;
                case ChartType.LineChart:
                    chart = new LineChart(dataCount);
                    break;
                case ChartType.NoChart:
                    chart = new NoChart(dataCount);
                    break;
                case ChartType.StockChart:
                    chart = new StockChart(dataCount);
                    break;
                case ChartType.ArrowChart:
                    chart = new ArrowChart(dataCount);
                    break;
                default:
                    throw new ArgumentException(type + " is a combo chart type; use CreateComboChart.");
            }
            charts.Add(chart);
            return chart;
        }

        /// <summary>A combo chart is a block chart of several block sets.</summary>
        public AbstractChart CreateComboChart(ChartType type, int blockCount, int seriesCount)
        {
            ComboBlockChart chart = new ComboBlockChart(blockCount, seriesCount);
            charts.Add(chart);
            return chart;
        }

        public void SetAxisScalingAlgorithm(int axisIndex, bool secondary, ScalingAlgorithmType algorithm)
        {
            axes[axisIndex].ScalingAlgorithm = algorithm;
        }

        /// <summary>
        /// Fits each axis with a scaling algorithm to the charts' data (rounded limits, one label and
        /// tick per step) and resets every axis's label texts to its values.
        /// </summary>
        public void AutoSetup()
        {
            for (int i = 0; i < axes.Length; i++)
            {
                Axis axis = axes[i];
                if (axis.ScalingAlgorithm == ScalingAlgorithmType.SMART_ALGORITHM)
                {
                    double min = double.MaxValue;
                    double max = double.MinValue;
                    foreach (AbstractChart chart in charts)
                        chart.Extend(i, ref min, ref max);
                    if (min <= max)
                    {
                        double start = min;
                        double end = max;
                        axis.LabelNumber = ScaleUtility.RoundRange(min, max, ref start, ref end);
                        axis.MarkNumber = axis.LabelNumber;
                        axis.StartValue = start;
                        axis.EndValue = end;
                    }
                }
                axis.ClearLabelTexts();
            }
            Invalidate();
        }

        /// <summary>Moves the legend to its next position: top, bottom, left, right, none, top...</summary>
        public void ChangeLegendOption()
        {
            LegendOptionType[] order = { LegendOptionType.LOTTop, LegendOptionType.LOTBottom, LegendOptionType.LOTLeft, LegendOptionType.LOTRight, LegendOptionType.None };
            LegendOption = order[(Array.IndexOf(order, LegendOption) + 1) % order.Length];
            Invalidate();
        }

        /// <summary>
        /// Gives block set chartIndex of the first combo block chart the next hatch style; false when
        /// there is no such block set.
        /// </summary>
        public bool Change2DBarChartHatch(int chartIndex)
        {
            foreach (AbstractChart chart in charts)
            {
                ComboBlockChart comboBlockChart = chart as ComboBlockChart;
                if (comboBlockChart != null && chartIndex < comboBlockChart.GetSingleChartList().Length)
                {
                    comboBlockChart.NextHatch(chartIndex);
                    Invalidate();
                    return true;
                }
            }
            return false;
        }

        // Mono's preview leaves its own controller in the document: print and preview each start
        // with a standard one.
        public void Print()
        {
            printDocument.PrintController = new StandardPrintController();
            printDocument.Print();
        }

        public void PrintPreview()
        {
            printDocument.PrintController = new StandardPrintController();
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = printDocument;
                dialog.ShowDialog();
            }
        }

        public void PrintPageSetup()
        {
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.Document = printDocument;
                dialog.ShowDialog();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, DisplayRectangle, (float)zoomRate, LegendOption);
        }

        /// <summary>
        /// The page is painted on a bitmap at twice the page's size, then laid on the page, so
        /// the text is placed as on screen whatever the printer's units are.
        /// </summary>
        private void PrintDocumentPrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle page = e.MarginBounds;
            using (Bitmap picture = new Bitmap(page.Width * 2, page.Height * 2))
            {
                using (Graphics g = Graphics.FromImage(picture))
                    Draw(g, new Rectangle(0, 0, picture.Width, picture.Height), 2, PrinterLegendOption);
                e.Graphics.DrawImage(picture, page);
            }
        }

        private static Font Scaled(Font font, float zoom)
        {
            return new Font(font.FontFamily, font.Size * zoom, font.Style);
        }

        /// <summary>The whole picture: border, title, subtitle, legend, then axes and charts.</summary>
        private void Draw(Graphics g, Rectangle bounds, float zoom, LegendOptionType legendOption)
        {
            using (SolidBrush back = new SolidBrush(BackColor))
                g.FillRectangle(back, bounds);
            if (BorderStyle != BorderStyleType.None)
            {
                g.DrawRectangle(Pens.Black, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                if (BorderStyle == BorderStyleType.Double)
                    g.DrawRectangle(Pens.Black, bounds.X + 3, bounds.Y + 3, bounds.Width - 7, bounds.Height - 7);
            }
            RectangleF area = bounds;
            area.Inflate(-10 * zoom, -10 * zoom);
            using (Font titleFont = new Font(Font.FontFamily, 12 * zoom, FontStyle.Bold))
            using (Font font = Scaled(Font, zoom))
            using (Font legendFont = Scaled(LegendTextFont ?? Font, zoom))
            {
                area = DrawHeading(g, Title, titleFont, area);
                area = DrawHeading(g, SubTitle, font, area);
                area = DrawLegend(g, legendFont, area, legendOption, zoom);
                if (axes.Length >= 2)
                    DrawPlot(g, font, area, zoom);
            }
        }

        private static RectangleF DrawHeading(Graphics g, string text, Font font, RectangleF area)
        {
            if (string.IsNullOrEmpty(text))
                return area;
            float height = g.MeasureString(text, font, (int)area.Width).Height;
            using (StringFormat centre = new StringFormat())
            {
                centre.Alignment = StringAlignment.Center;
                g.DrawString(text, font, Brushes.Black, new RectangleF(area.X, area.Y, area.Width, height), centre);
            }
            return new RectangleF(area.X, area.Y + height, area.Width, area.Height - height);
        }

        /// <summary>Draws the legend at its position and returns the area left for the plot.</summary>
        private RectangleF DrawLegend(Graphics g, Font font, RectangleF area, LegendOptionType position, float zoom)
        {
            ArrayList entries = new ArrayList();
            foreach (AbstractChart chart in charts)
            {
                if (chart.ReadyToPaint)
                    chart.AddLegend(entries);
            }
            if (entries.Count == 0 || position == LegendOptionType.None)
                return area;
            float swatch = 20 * zoom;
            float rowHeight = font.GetHeight(g) + 4 * zoom;
            bool across = position == LegendOptionType.LOTTop || position == LegendOptionType.LOTBottom;
            int perRow = across ? Math.Max(1, DisplayLegendsPerRow) : 1;
            float width = 0;
            foreach (LegendEntry entry in entries)
                width = Math.Max(width, g.MeasureString(entry.Text, font).Width + swatch + 10 * zoom);
            if (across)
                width = area.Width / perRow;
            float height = (entries.Count + perRow - 1) / perRow * rowHeight;
            PointF origin;
            if (position == LegendOptionType.LOTTop)
            {
                origin = area.Location;
                area = new RectangleF(area.X, area.Y + height, area.Width, area.Height - height);
            }
            else if (position == LegendOptionType.LOTBottom)
            {
                origin = new PointF(area.X, area.Bottom - height);
                area.Height -= height;
            }
            else if (position == LegendOptionType.LOTLeft)
            {
                origin = area.Location;
                area = new RectangleF(area.X + width, area.Y, area.Width - width, area.Height);
            }
            else
            {
                origin = new PointF(area.Right - width, area.Y);
                area.Width -= width;
            }
            for (int i = 0; i < entries.Count; i++)
            {
                LegendEntry entry = (LegendEntry)entries[i];
                float x = origin.X + i % perRow * width;
                float y = origin.Y + i / perRow * rowHeight;
                entry.DrawSwatch(g, new RectangleF(x, y + 2 * zoom, swatch, rowHeight - 4 * zoom), zoom);
                g.DrawString(entry.Text, font, Brushes.Black, x + swatch + 4 * zoom, y + 2 * zoom);
            }
            return area;
        }

        /// <summary>Axis 0 along the bottom, axis 1 up the left, with ticks, grid, labels and titles; then the charts.</summary>
        private void DrawPlot(Graphics g, Font font, RectangleF area, float zoom)
        {
            LineAxis xAxis = axes[0];
            LineAxis yAxis = axes[1];
            using (Font titleFont = new Font(font, FontStyle.Bold))
            using (Font xFont = xAxis.LabelFont != null ? Scaled(xAxis.LabelFont, zoom) : new Font(font, font.Style))
            using (Font yFont = yAxis.LabelFont != null ? Scaled(yAxis.LabelFont, zoom) : new Font(font, font.Style))
            using (Pen gridPen = new Pen(Color.LightGray))
            using (StringFormat centre = new StringFormat())
            using (StringFormat far = new StringFormat())
            {
                centre.Alignment = StringAlignment.Center;
                far.Alignment = StringAlignment.Far;
                float titleHeight = titleFont.GetHeight(g);
                float gap = 6 * zoom;

                float yLabelWidth = 0;
                for (int k = 0; k <= yAxis.LabelNumber && yAxis.LabelNumber > 0; k++)
                    yLabelWidth = Math.Max(yLabelWidth, g.MeasureString(yAxis.GetLabelText(k), yFont).Width);
                float angle = xAxis.LabelAngle;
                float xLabelHeight = xFont.GetHeight(g);
                if (angle != 0)
                {
                    float xLabelWidth = 0;
                    for (int k = 0; k <= xAxis.LabelNumber && xAxis.LabelNumber > 0; k++)
                        xLabelWidth = Math.Max(xLabelWidth, g.MeasureString(xAxis.GetLabelText(k), xFont).Width);
                    double radians = angle * Math.PI / 180;
                    xLabelHeight = (float)(xLabelWidth * Math.Sin(radians) + xLabelHeight * Math.Cos(radians));
                }
                float left = area.X + (string.IsNullOrEmpty(yAxis.Title) ? 0 : titleHeight) + yLabelWidth + gap;
                float bottom = area.Bottom - (string.IsNullOrEmpty(xAxis.Title) ? 0 : titleHeight) - xLabelHeight - gap;
                RectangleF plotArea = RectangleF.FromLTRB(left, area.Y + yFont.GetHeight(g) / 2, area.Right - gap, bottom);
                if (plotArea.Width <= 0 || plotArea.Height <= 0)
                    return;
                Plot plot = new Plot(g, plotArea, xAxis, yAxis, zoom, font);

                int marks = xAxis.MarkNumber > 0 ? xAxis.MarkNumber : xAxis.LabelNumber;
                for (int k = 0; k <= marks && marks > 0; k++)
                {
                    float x = plot.X(xAxis.ValueAt(k, marks));
                    if (xAxis.HasGrid)
                        g.DrawLine(gridPen, x, plotArea.Top, x, bottom);
                    g.DrawLine(Pens.Black, x, bottom, x, bottom + gap / 2);
                }
                for (int k = 0; k <= xAxis.LabelNumber && xAxis.LabelNumber > 0; k++)
                {
                    if (k + xAxis.LabelOffset > xAxis.LabelNumber + 1e-9)
                        continue;
                    float x = plot.X(xAxis.ValueAt(k + xAxis.LabelOffset, xAxis.LabelNumber));
                    if (angle == 0)
                        g.DrawString(xAxis.GetLabelText(k), xFont, Brushes.Black, x, bottom + gap, centre);
                    else
                    {
                        GraphicsState state = g.Save();
                        g.TranslateTransform(x, bottom + gap);
                        g.RotateTransform(-angle);
                        g.DrawString(xAxis.GetLabelText(k), xFont, Brushes.Black, 0, -xFont.GetHeight(g) / 2, far);
                        g.Restore(state);
                    }
                }
                marks = yAxis.MarkNumber > 0 ? yAxis.MarkNumber : yAxis.LabelNumber;
                for (int k = 0; k <= marks && marks > 0; k++)
                {
                    float y = plot.Y(yAxis.ValueAt(k, marks));
                    if (yAxis.HasGrid)
                        g.DrawLine(gridPen, left, y, plotArea.Right, y);
                    g.DrawLine(Pens.Black, left - gap / 2, y, left, y);
                }
                for (int k = 0; k <= yAxis.LabelNumber && yAxis.LabelNumber > 0; k++)
                {
                    if (k + yAxis.LabelOffset > yAxis.LabelNumber + 1e-9)
                        continue;
                    float y = plot.Y(yAxis.ValueAt(k + yAxis.LabelOffset, yAxis.LabelNumber));
                    g.DrawString(yAxis.GetLabelText(k), yFont, Brushes.Black, left - gap, y - yFont.GetHeight(g) / 2, far);
                }
                g.DrawLine(Pens.Black, left, plotArea.Top, left, bottom);
                g.DrawLine(Pens.Black, left, bottom, plotArea.Right, bottom);

                if (!string.IsNullOrEmpty(xAxis.Title))
                    g.DrawString(xAxis.Title, titleFont, Brushes.Black, new RectangleF(left, bottom + gap + xLabelHeight, plotArea.Width, titleHeight), centre);
                if (!string.IsNullOrEmpty(yAxis.Title))
                {
                    GraphicsState state = g.Save();
                    g.TranslateTransform(area.X, plotArea.Top + plotArea.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(yAxis.Title, titleFont, Brushes.Black, 0, 0, centre);
                    g.Restore(state);
                }

                GraphicsState clipState = g.Save();
                g.SetClip(RectangleF.Inflate(plotArea, 2 * zoom, 2 * zoom));
                foreach (AbstractChart chart in charts)
                {
                    if (chart.ReadyToPaint)
                        chart.Paint(plot);
                }
                g.Restore(clipState);
            }
        }
    }

    /// <summary>A plot rectangle with the axes that map values onto it, for the charts to draw on.</summary>
    internal class Plot
    {
        internal static readonly Color[] Colors = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Gray };

        public readonly Graphics Graphics;
        public readonly RectangleF Area;
        public readonly Axis XAxis;
        public readonly Axis YAxis;
        public readonly float Zoom;
        public readonly Font Font;

        public Plot(Graphics graphics, RectangleF area, Axis xAxis, Axis yAxis, float zoom, Font font)
        {
            Graphics = graphics;
            Area = area;
            XAxis = xAxis;
            YAxis = yAxis;
            Zoom = zoom;
            Font = font;
        }

        public float X(double value)
        {
            return Map(value, XAxis, Area.Left, Area.Width);
        }

        public float Y(double value)
        {
            return Map(value, YAxis, Area.Bottom, -Area.Height);
        }

        /// <summary>An axis without extent counts as one unit long; points far off the plot are pulled in.</summary>
        private static float Map(double value, Axis axis, float origin, float length)
        {
            double span = axis.EndValue - axis.StartValue;
            if (span == 0)
                span = 1;
            double position = origin + (value - axis.StartValue) / span * length;
            return (float)Math.Max(-1e5, Math.Min(1e5, position));
        }

        public Pen Scaled(Pen pen)
        {
            return new Pen(pen.Color, pen.Width * Zoom);
        }

        /// <summary>Left edge of a block of the given width placed at x by the alignment.</summary>
        public float BlockLeft(float x, float width, BlockHorizontalAlignment alignment)
        {
            return alignment == BlockHorizontalAlignment.Center ? x - width / 2 : x;
        }

        public void FillBlock(Brush brush, float left, float width, double from, double to)
        {
            float y1 = Y(from);
            float y2 = Y(to);
            Graphics.FillRectangle(brush, left, Math.Min(y1, y2), width, Math.Abs(y1 - y2));
        }

        /// <summary>Text centred just above (x, y).</summary>
        public void DrawText(string text, float x, float y)
        {
            using (StringFormat centre = new StringFormat())
            {
                centre.Alignment = StringAlignment.Center;
                Graphics.DrawString(text, Font, Brushes.Black, x, y - Font.GetHeight(Graphics), centre);
            }
        }

        public static void DrawMarker(Graphics g, MarkerStyleType style, Color color, float x, float y, float radius)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                switch (style)
                {
                    case MarkerStyleType.Ellipse:
                        g.FillEllipse(brush, x - radius, y - radius, 2 * radius, 2 * radius);
                        break;
                    case MarkerStyleType.Rectangle:
                        g.FillRectangle(brush, x - radius, y - radius, 2 * radius, 2 * radius);
                        break;
                    case MarkerStyleType.Triangle:
                        g.FillPolygon(brush, new PointF[] { new PointF(x, y - radius), new PointF(x + radius, y + radius), new PointF(x - radius, y + radius) });
                        break;
                    default:
                        PointF[] star = new PointF[10];
                        for (int i = 0; i < 10; i++)
                        {
                            double angle = (i * 36 - 90) * Math.PI / 180;
                            float r = i % 2 == 0 ? radius : radius / 2;
                            star[i] = new PointF(x + (float)(r * Math.Cos(angle)), y + (float)(r * Math.Sin(angle)));
                        }
                        g.FillPolygon(brush, star);
                        break;
                }
            }
        }
    }

    /// <summary>One legend line: a filled block, or a line colour with an optional marker, and a text.</summary>
    internal class LegendEntry
    {
        public readonly string Text;
        private readonly Brush fill;
        private readonly Color lineColor;
        private readonly MarkerStyleType? marker;

        public LegendEntry(string text, Brush fill, Color lineColor, MarkerStyleType? marker)
        {
            Text = text;
            this.fill = fill;
            this.lineColor = lineColor;
            this.marker = marker;
        }

        public void DrawSwatch(Graphics g, RectangleF box, float zoom)
        {
            if (fill != null)
            {
                g.FillRectangle(fill, box);
                return;
            }
            float middle = box.Y + box.Height / 2;
            using (Pen pen = new Pen(lineColor, zoom))
                g.DrawLine(pen, box.Left, middle, box.Right, middle);
            if (marker.HasValue)
                Plot.DrawMarker(g, marker.Value, lineColor, box.X + box.Width / 2, middle, 3 * zoom);
        }
    }
}
