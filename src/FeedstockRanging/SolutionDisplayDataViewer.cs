/*
 * Draws a plain bar chart of one value per ranging case. rangeCaseMap maps each case ID string to
 * a double. Bars appear in sorted case ID order, and StartIndex and EndIndex pick an inclusive
 * window of them. The viewer's display name becomes the y-axis title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using AspenPimsDataSource;

using SimpleCharting;


//**********************************************************************************
//
//  SolutionDisplayDataViewer Class
//  This class is a data viewer node 
//  which is derived from AbstractChartDataViewer class and it serves small but important 
//  part in the Analysis Workspace list
//
//**********************************************************************************
namespace FeedstockRanging
{
    //*********************************************
    // SolutionDisplayDataViewer
    //*********************************************
    public class SolutionDisplayDataViewer : AbstractChartDataViewer, IIndexRangeViewer
    {
        /// <summary>
        /// The window start and end are indices into the sorted case IDs. By default the window
        /// runs from 0 to 1000 inclusive and is clamped to the last case when drawing.
        /// </summary>
        int startIndex;
        Hashtable       rangeCaseMap;
        int             endIndex = 1000;

        //========================================
        public SolutionDisplayDataViewer(Hashtable rangeCaseMap)
            : base()
        {
            this.rangeCaseMap = rangeCaseMap;
        }
        //=======================================  
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }
        //=======================================  
        public int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value; }
        }
        //=======================================  
        public override CHART_OPTION ChartOption
        {
            get
            {
                return CHART_OPTION.SolutionDisplay;
            }
        }
        //=======================================
        public override void ViewData(Control viewControl)
        {
            // The viewer's own display name is passed on and used as the y-axis title.
            AddSolutionRangeDisplayChart(rangeCaseMap, displayName, startIndex, endIndex);
        }
        //=======================================
        private void AddSolutionRangeDisplayChart(Hashtable rangeCaseMap, string displayName, int startIndex, int endIndex)
        {
            // An empty map returns before the chart is cleared, so whatever was drawn before stays
            // on screen. Otherwise the local end index is clamped to the last case.
            if (rangeCaseMap.Count == 0)
                return;
            else if (endIndex >= rangeCaseMap.Count)
                endIndex = rangeCaseMap.Count - 1;

            // The values are copied into a double array, so every map value must be a boxed
            // double.
            string[] caseIDs = new string[rangeCaseMap.Count];
            double[] percents = new double[rangeCaseMap.Count];
            rangeCaseMap.Keys.CopyTo(caseIDs, 0);
            rangeCaseMap.Values.CopyTo(percents, 0);
            // Sorts the case IDs and reorders their values in step, so percents[i] belongs to
            // caseIDs[i].
            Array.Sort(caseIDs, percents);
            //--------------------------
            sChartDisplay.Clear();
            sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
            sChartDisplay.Title = Strings.RangingDisplayValues;
            if (subTitle != "")
                sChartDisplay.SubTitle = subTitle;
            if (ShowBorder)
                sChartDisplay.BorderStyle = BorderStyleType.Single;
            else
                sChartDisplay.BorderStyle = BorderStyleType.None;
            //--------------------------
            Axis xAxis = sChartDisplay.GetAxis(0, false);
            xAxis.HasGrid = false;
            xAxis.StartValue = 0;
            xAxis.EndValue = endIndex - startIndex + 1;
            xAxis.MarkNumber = endIndex - startIndex + 1;
            xAxis.LabelNumber = endIndex - startIndex + 1;
            ((LineAxis)xAxis).LabelTextOrientation = LabelTextOrientationType.Vertical;
            ((LineAxis)xAxis).LabelFont = new Font("Arial", 10, FontStyle.Bold);
            ((LineAxis)xAxis).LabelOffset = 0.5f;

            //---  Draw the Bars ----//
            BlockChart barchart = (BlockChart)sChartDisplay.CreateChart(ChartType.Barchart, endIndex - startIndex + 1);
            // A configured block width is used when positive; otherwise the width is 8.
            if (BarchartBlockWidth > 0)
                barchart.BlockWidth = BarchartBlockWidth;
            else
                barchart.BlockWidth = 8;
            // Only the first hatch pattern is used, since there is a single series. Without it the
            // bars are filled with the first chart color.
            if (BarchartHatchPattern2D != null)
            {
                if (BarchartHatchPattern2D[0] == null)
                    barchart.BlockBrush = new SolidBrush(chartColors[0]);
                else
                {
                    HatchPattern2D hatchPattern2D = BarchartHatchPattern2D[0];
                    if (hatchPattern2D != null)
                        barchart.BlockBrush = new HatchBrush(hatchPattern2D.BarHatchStyle,
                                                                  Color.FromArgb(hatchPattern2D.ForegroundColor),
                                                                  Color.FromArgb(hatchPattern2D.BackgroundColor));
                }
            }
            else
                barchart.BlockBrush = new SolidBrush(chartColors[0]);
            // Bars are left aligned at their x position instead of centred.
            barchart.HorizontalAlignment = BlockHorizontalAlignment.Left;

            // Bar k of the window starts at x = k, and SetData row 1 gives its height. For
            // example, with start 3, case 5 is drawn at x = 2.
            for (int i = startIndex; i <= endIndex; i++)
            {
                double yValue = percents[i];
                barchart.SetData(0, i - startIndex, i - startIndex + 0.2);      //      bar X position coordonates
                barchart.SetData(1, i - startIndex, yValue);                           //      bar Height
            }
            //  y axis
            xAxis.StartValue = 0;
            Axis yAxis = sChartDisplay.GetAxis(1, false);
            yAxis.Title = displayName;
            // The value axis range is chosen by the chart's smart scaling rather than by fixed
            // bounds.
            sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_ALGORITHM);
            yAxis.HasGrid = true;
            // A single series needs no legend.
            sChartDisplay.LegendOption = LegendOptionType.None;
            //--------------------------
            sChartDisplay.AutoSetup();
            // The x axis is fetched again after AutoSetup, and the case labels are written to it.
            xAxis = sChartDisplay.GetAxis(0, false);
            for (int i = startIndex; i <= endIndex; i++)
                xAxis.SetLabelText(i - startIndex, caseIDs[i]);
            // Blanks the label at the axis end position, one past the last bar.
            xAxis.SetLabelText(endIndex - startIndex + 1, "");
            barchart.ReadyToPaint = true;
            // Unlike the other viewers here, this one also forces a repaint once the bars are
            // ready.
            sChartDisplay.Repaint();
        }  // end private void AddSolutionRangeDisplayChart(...)
    }   // end public class SolutionDisplayDataViewer : AbstractChartDataViewer
}
