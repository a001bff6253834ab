// Stand-in for the outside SimpleCharting chart library: the charts an SChart holds. Each keeps the
// data it is given (readable through GetData) and draws itself plainly on a Plot.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SimpleCharting
{
    public abstract class AbstractChart
    {
        /// <summary>A chart is drawn, and has legend entries, once it is ready to paint.</summary>
        public bool ReadyToPaint { get; set; }

        internal abstract void Paint(Plot plot);

        /// <summary>Widens [min, max] by the values this chart places along axis 0 (across) or 1 (up).</summary>
        internal abstract void Extend(int axis, ref double min, ref double max);

        internal virtual void AddLegend(ArrayList entries)
        {
        }

        /// <summary>Data slots start unset (NaN) and unset slots are neither drawn nor scaled.</summary>
        internal static double[][] NewData(int seriesCount, int dataCount)
        {
            double[][] data = new double[seriesCount][];
            for (int i = 0; i < seriesCount; i++)
            {
                data[i] = new double[dataCount];
                for (int j = 0; j < dataCount; j++)
                    data[i][j] = double.NaN;
            }
            return data;
        }

        internal static void Include(double value, ref double min, ref double max)
        {
            if (double.IsNaN(value))
                return;
            min = Math.Min(min, value);
            max = Math.Max(max, value);
        }
    }

    /// <summary>A chart of one data set: series of values by index, with marker and data label texts.</summary>
    public class SingleChart : AbstractChart
    {
        protected double[][] data;
        private string[] dataLabelTexts;

        internal SingleChart(int seriesCount, int dataCount)
        {
            data = NewData(seriesCount, dataCount);
            dataLabelTexts = new string[dataCount];
        }

        public bool HasMarkerText { get; set; }
        /// <summary>Number format of the marker texts; null leaves it to the chart.</summary>
        public string MarkerTextFormat { get; set; }
        public string LegendText { get; set; }

        public void SetData(int series, int index, double value)
        {
            data[series][index] = value;
        }

        public double GetData(int series, int index)
        {
            return data[series][index];
        }

        public int DataCount
        {
            get { return dataLabelTexts.Length; }
        }

        public void SetDataLabelText(int index, string text)
        {
            dataLabelTexts[index] = text;
        }

        /// <summary>The marker text of a point: its data label text, or the value formatted.</summary>
        internal string MarkerText(int index, double value)
        {
            return dataLabelTexts[index] ?? value.ToString(MarkerTextFormat ?? "0.##");
        }

        internal override void Paint(Plot plot)
        {
        }

        internal override void Extend(int axis, ref double min, ref double max)
        {
        }
    }

    /// <summary>Bars: series 0 holds each bar's position, series 1 its height.</summary>
    public class BlockChart : SingleChart
    {
        internal BlockChart(int dataCount) : base(2, dataCount)
        {
            BlockWidth = 8;
            BlockBrush = new SolidBrush(Plot.Colors[0]);
        }

        /// <summary>Bar width in pixels at zoom 1.</summary>
        public int BlockWidth { get; set; }
        public Brush BlockBrush { get; set; }
        public BlockHorizontalAlignment HorizontalAlignment { get; set; }

        internal override void Paint(Plot plot)
        {
            float width = BlockWidth * plot.Zoom;
            for (int i = 0; i < DataCount; i++)
            {
                if (double.IsNaN(data[0][i]) || double.IsNaN(data[1][i]))
                    continue;
                float left = plot.BlockLeft(plot.X(data[0][i]), width, HorizontalAlignment);
                plot.FillBlock(BlockBrush, left, width, 0, data[1][i]);
                if (HasMarkerText)
                    plot.DrawText(MarkerText(i, data[1][i]), left + width / 2, plot.Y(data[1][i]));
            }
        }

        internal override void Extend(int axis, ref double min, ref double max)
        {
            if (axis == 1)
                Include(0, ref min, ref max);
            for (int i = 0; i < DataCount; i++)
                Include(data[axis][i], ref min, ref max);
        }
    }

    /// <summary>A line through points: series 0 holds the x values, series 1 the y values.</summary>
    public class LineChart : SingleChart
    {
        internal LineChart(int dataCount) : base(2, dataCount)
        {
            LinePen = new Pen(Color.Black, 1);
        }

        public Pen LinePen { get; set; }
        public int DataMarkerSize { get; set; }
        public MarkerStyleType DataMarkerStyle { get; set; }
        public bool HideLine { get; set; }

        internal override void Paint(Plot plot)
        {
            ArrayList points = new ArrayList();
            for (int i = 0; i < DataCount; i++)
            {
                if (!double.IsNaN(data[0][i]) && !double.IsNaN(data[1][i]))
                    points.Add(new PointF(plot.X(data[0][i]), plot.Y(data[1][i])));
            }
            if (!HideLine && points.Count > 1)
            {
                using (Pen pen = plot.Scaled(LinePen))
                    plot.Graphics.DrawLines(pen, (PointF[])points.ToArray(typeof(PointF)));
            }
            int n = 0;
            for (int i = 0; i < DataCount; i++)
            {
                if (double.IsNaN(data[0][i]) || double.IsNaN(data[1][i]))
                    continue;
                PointF point = (PointF)points[n++];
                if (DataMarkerSize > 0)
                    Plot.DrawMarker(plot.Graphics, DataMarkerStyle, LinePen.Color, point.X, point.Y, DataMarkerSize * plot.Zoom);
                if (HasMarkerText)
                    plot.DrawText(MarkerText(i, data[1][i]), point.X, point.Y - DataMarkerSize * plot.Zoom);
            }
        }

        internal override void Extend(int axis, ref double min, ref double max)
        {
            for (int i = 0; i < DataCount; i++)
                Include(data[axis][i], ref min, ref max);
        }

        internal override void AddLegend(ArrayList entries)
        {
            if (!string.IsNullOrEmpty(LegendText))
                entries.Add(new LegendEntry(LegendText, null, LinePen.Color, DataMarkerSize > 0 ? (MarkerStyleType?)DataMarkerStyle : null));
        }
    }

    /// <summary>A line chart with nothing to plot: it shows ChartMessage instead.</summary>
    public class NoChart : LineChart
    {
        internal NoChart(int dataCount) : base(dataCount)
        {
        }

        public string ChartMessage { get; set; }

        internal override void Paint(Plot plot)
        {
            using (StringFormat centre = new StringFormat())
            {
                centre.Alignment = StringAlignment.Center;
                centre.LineAlignment = StringAlignment.Center;
                plot.Graphics.DrawString(ChartMessage, plot.Font, Brushes.Black, plot.Area, centre);
            }
        }

        internal override void Extend(int axis, ref double min, ref double max)
        {
        }
    }

    /// <summary>
    /// Low-high bars with a mark: series 0 holds each bar's position, 1 its low, 2 its high and 3
    /// its mark. Bars set by index alone stand at index + 0.5.
    /// </summary>
    public class StockChart : AbstractChart
    {
        private double[][] data;
        private string[] legendTexts = new string[3];

        internal StockChart(int dataCount)
        {
            data = NewData(4, dataCount);
            LinePen = new Pen(Color.Black, 1);
        }

        public Pen LinePen { get; set; }
        public int DataMarkerSize { get; set; }

        /// <summary>Legend text of the low line (0), the mark (1) or the high line (2).</summary>
        public void SetLegendText(int index, string text)
        {
            legendTexts[index] = text;
        }

        public void SetData(int index, double low, double high, double mark)
        {
            SetData(index, index + 0.5, low, high, mark);
        }

        public void SetData(int index, double x, double low, double high, double mark)
        {
            data[0][index] = x;
            data[1][index] = low;
            data[2][index] = high;
            data[3][index] = mark;
        }

        public double GetData(int series, int index)
        {
            return data[series][index];
        }

        internal override void Paint(Plot plot)
        {
            float size = Math.Max(DataMarkerSize, 2) * plot.Zoom;
            using (Pen pen = plot.Scaled(LinePen))
            {
                for (int i = 0; i < data[0].Length; i++)
                {
                    if (double.IsNaN(data[0][i]))
                        continue;
                    float x = plot.X(data[0][i]);
                    float low = plot.Y(data[1][i]);
                    float high = plot.Y(data[2][i]);
                    plot.Graphics.DrawLine(pen, x, low, x, high);
                    plot.Graphics.DrawLine(pen, x - size, low, x + size, low);
                    plot.Graphics.DrawLine(pen, x - size, high, x + size, high);
                    Plot.DrawMarker(plot.Graphics, MarkerStyleType.Rectangle, LinePen.Color, x, plot.Y(data[3][i]), size);
                }
            }
        }

        internal override void Extend(int axis, ref double min, ref double max)
        {
            for (int i = 0; i < data[0].Length; i++)
            {
                if (axis == 0)
                    Include(data[0][i], ref min, ref max);
                else
                {
                    for (int series = 1; series < 4; series++)
                        Include(data[series][i], ref min, ref max);
                }
            }
        }

        internal override void AddLegend(ArrayList entries)
        {
            for (int i = 0; i < legendTexts.Length; i++)
            {
                if (!string.IsNullOrEmpty(legendTexts[i]))
                    entries.Add(new LegendEntry(legendTexts[i], null, LinePen.Color, i == 1 ? (MarkerStyleType?)MarkerStyleType.Rectangle : null));
            }
        }
    }

    /// <summary>Arrows at index + 0.5 from a value to a value: series 0 holds the starts, 1 the ends.</summary>
    public class ArrowChart : AbstractChart
    {
        private double[][] data;

        internal ArrowChart(int dataCount)
        {
            data = NewData(2, dataCount);
            LinePen = new Pen(Color.Black, 1);
            ChartLineWidth = 1;
        }

        public Pen LinePen { get; set; }
        public int DataMarkerSize { get; set; }
        public int ChartLineWidth { get; set; }

        public void SetData(int index, double from, double to)
        {
            data[0][index] = from;
            data[1][index] = to;
        }

        public double GetData(int series, int index)
        {
            return data[series][index];
        }

        internal override void Paint(Plot plot)
        {
            float size = Math.Max(DataMarkerSize, 2) * plot.Zoom;
            using (Pen pen = new Pen(LinePen.Color, ChartLineWidth * plot.Zoom))
            using (SolidBrush brush = new SolidBrush(LinePen.Color))
            {
                for (int i = 0; i < data[0].Length; i++)
                {
                    if (double.IsNaN(data[0][i]))
                        continue;
                    float x = plot.X(i + 0.5);
                    float from = plot.Y(data[0][i]);
                    float to = plot.Y(data[1][i]);
                    plot.Graphics.DrawLine(pen, x, from, x, to);
                    Plot.DrawMarker(plot.Graphics, MarkerStyleType.Ellipse, LinePen.Color, x, from, size / 2);
                    if (to != from)
                    {
                        float back = to > from ? -2 * size : 2 * size;
                        plot.Graphics.FillPolygon(brush, new PointF[] { new PointF(x, to), new PointF(x - size, to + back), new PointF(x + size, to + back) });
                    }
                }
            }
        }

        internal override void Extend(int axis, ref double min, ref double max)
        {
            for (int i = 0; i < data[0].Length; i++)
            {
                if (double.IsNaN(data[0][i]))
                    continue;
                if (axis == 0)
                    Include(i + 0.5, ref min, ref max);
                else
                {
                    Include(data[0][i], ref min, ref max);
                    Include(data[1][i], ref min, ref max);
                }
            }
        }
    }

    /// <summary>A chart of several data sets, each a SingleChart with its legend text.</summary>
    public abstract class ComboChart : AbstractChart
    {
        protected SingleChart[] singleCharts;

        internal ComboChart(int seriesCount, int dataCount)
        {
            singleCharts = new SingleChart[seriesCount];
            for (int i = 0; i < seriesCount; i++)
                singleCharts[i] = new SingleChart(1, dataCount);
        }

        public SingleChart[] GetSingleChartList()
        {
            return singleCharts;
        }

        public void SetLegendText(int seriesIndex, string text)
        {
            singleCharts[seriesIndex].LegendText = text;
        }
    }

    /// <summary>
    /// Block sets over block positions: block set s has a height at each block (series 0 of its
    /// SingleChart), drawn side by side or stacked at the block's location.
    /// </summary>
    public class ComboBlockChart : ComboChart
    {
        private double[] locations;
        private Brush[] brushes;

        internal ComboBlockChart(int blockCount, int seriesCount) : base(seriesCount, blockCount)
        {
            locations = NewData(1, blockCount)[0];
            brushes = new Brush[seriesCount];
            for (int i = 0; i < seriesCount; i++)
                brushes[i] = new SolidBrush(Plot.Colors[i % Plot.Colors.Length]);
            BlockWidth = 8;
        }

        /// <summary>Width of one block in pixels at zoom 1.</summary>
        public int BlockWidth { get; set; }
        public ComboBlockChartType ComboBlockType { get; set; }
        public BlockHorizontalAlignment HorizontalAlignment { get; set; }
        public int ValidRoundoff { get; set; }

        public Brush GetBlockBrush(int seriesIndex)
        {
            return brushes[seriesIndex];
        }

        public void SetBlockBrush(int seriesIndex, Brush brush)
        {
            brushes[seriesIndex] = brush;
        }

        /// <summary>Gives block set s the height heights[s] at block blockIndices[s].</summary>
        public void SetBlockHeightData(int[] blockIndices, double[] heights)
        {
            for (int s = 0; s < singleCharts.Length; s++)
                singleCharts[s].SetData(0, blockIndices[s], heights[s]);
        }

        public void SetBlockLocationData(int blockIndex, double x)
        {
            locations[blockIndex] = x;
        }

        public double GetBlockLocation(int blockIndex)
        {
            return locations[blockIndex];
        }

        private bool Stacked
        {
            get { return ComboBlockType == ComboBlockChartType.Stacked; }
        }

        /// <summary>Gives block set s a hatch brush of the hatch style after its current one.</summary>
        internal void NextHatch(int s)
        {
            HatchBrush hatch = brushes[s] as HatchBrush;
            SolidBrush solid = brushes[s] as SolidBrush;
            HatchStyle style = HatchStyle.Min;
            Color color = solid != null ? solid.Color : Color.Black;
            if (hatch != null)
            {
                style = hatch.HatchStyle == HatchStyle.Max ? HatchStyle.Min : hatch.HatchStyle + 1;
                color = hatch.ForegroundColor;
            }
            brushes[s] = new HatchBrush(style, color, Color.White);
        }

        internal override void Paint(Plot plot)
        {
            float width = BlockWidth * plot.Zoom;
            for (int b = 0; b < locations.Length; b++)
            {
                if (double.IsNaN(locations[b]))
                    continue;
                float x = plot.X(locations[b]);
                float left = plot.BlockLeft(x, Stacked ? width : width * singleCharts.Length, HorizontalAlignment);
                double bottom = 0;
                for (int s = 0; s < singleCharts.Length; s++)
                {
                    double height = singleCharts[s].GetData(0, b);
                    if (double.IsNaN(height))
                        continue;
                    float blockLeft = Stacked ? left : left + s * width;
                    plot.FillBlock(brushes[s], blockLeft, width, bottom, bottom + height);
                    if (singleCharts[s].HasMarkerText)
                        plot.DrawText(singleCharts[s].MarkerText(b, height), blockLeft + width / 2, plot.Y(bottom + height));
                    if (Stacked)
                        bottom += height;
                }
            }
        }

        internal override void Extend(int axis, ref double min, ref double max)
        {
            for (int b = 0; b < locations.Length; b++)
            {
                if (axis == 0)
                {
                    Include(locations[b], ref min, ref max);
                    continue;
                }
                Include(0, ref min, ref max);
                double top = 0;
                for (int s = 0; s < singleCharts.Length; s++)
                {
                    double height = singleCharts[s].GetData(0, b);
                    if (double.IsNaN(height))
                        continue;
                    top = Stacked ? top + height : height;
                    Include(top, ref min, ref max);
                }
            }
        }

        internal override void AddLegend(ArrayList entries)
        {
            for (int s = 0; s < singleCharts.Length; s++)
            {
                if (!string.IsNullOrEmpty(singleCharts[s].LegendText))
                    entries.Add(new LegendEntry(singleCharts[s].LegendText, brushes[s], Color.Empty, null));
            }
        }
    }
}
