/*
 * Draws a stacked bar chart of how an option's amount is split across feedstocks for each ranging
 * case. feedstockMap maps each feedstock name to a Hashtable of case name to double. Cases become
 * bars in sorted name order, and each bar is stacked by feedstock in sorted name order. The bars
 * show either raw totals or fractions of each case's total, depending on solutionType. StartIndex
 * and EndIndex pick an inclusive window of the sorted cases. CreateViewControl sets the legend
 * layout, and ViewData then clears and rebuilds the chart from feedstockMap.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using AspenPimsDataSource;

using SimpleCharting;


//**********************************************************************************
//
//  SolutionAllocationDataViewer Class
//  This class is a data viewer node 
//  which is derived from AbstractChartDataViewer class and it serves small but important 
//  part in the Analysis Workspace list
//
//**********************************************************************************
namespace FeedstockRanging
{
    public class SolutionAllocationDataViewer : AbstractChartDataViewer, IIndexRangeViewer
    {
        const string baseCaseName = "!Base";

        SolutionRangingType solutionType;
        string                              optionName;
        Hashtable                           feedstockMap;
        int                                 startIndex;
        /// <summary>
        /// The window end is inclusive. With startIndex 0, the default of 1000 covers cases 0
        /// through 1000; the chart clamps this to the last case when drawing.
        /// </summary>
        int                                 endIndex = 1000;

        //=====================================
        public SolutionAllocationDataViewer(Hashtable feedstockMap,
                                            string optionName,
                                            SolutionRangingType solutionType)
            : base()
        {
            this.feedstockMap = feedstockMap;
            this.solutionType = solutionType;
            this.optionName = optionName;
            string kind;
            if (solutionType == SolutionRangingType.Percent)
                kind = (GetString("%"));
            else
                kind = (GetString("Total"));
            // The label is built from localized parts, for example the option name, "Allocation
            // Distribution", "--", and then "%" or "Total".
            this.displayName = optionName + " " + GetString("Allocation Distribution") + " " + GetString("--") + " " + kind;
        }
        //=====================================
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }
        //=====================================
        public int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value; }
        }
        //=====================================  
        public override CHART_OPTION ChartOption
        {
            get
            {
                return CHART_OPTION.SolutionAllocation;
            }
        }
        //=====================================
        public override Control CreateViewControl()
        {
            // The base call sets up sChartDisplay; only after that can the legend be set to three
            // entries per row.
            Control result = base.CreateViewControl();
            sChartDisplay.DisplayLegendsPerRow = 3;
            return result;
        }
        //=====================================
        public override void ViewData(Control viewControl)
        {
            if (solutionType == SolutionRangingType.Total)
                AddAllocationDistributionChart(feedstockMap, true, startIndex, endIndex, optionName);
            else
                AddAllocationDistributionChart(feedstockMap, false, startIndex, endIndex, optionName);
        }
        //=====================================
        private void AddAllocationDistributionChart(Hashtable feedstockMap, bool forTotal,
                                            int startIndex, int endIndex, string optionName)
        {
            // An inverted window draws nothing and leaves the current chart as it is.
            if (endIndex < startIndex)
                return;
            string[] refinerys = new string[feedstockMap.Count];
            Hashtable[] tables = new Hashtable[feedstockMap.Count];
            feedstockMap.Keys.CopyTo(refinerys, 0);
            feedstockMap.Values.CopyTo(tables, 0);
            // Sorts the feedstock names and reorders their case maps in step, so tables[i] stays
            // matched to refinerys[i].
            Array.Sort(refinerys, tables);        // sorted ascending

            if (refinerys.Length == 0)
                return;

            // Case names come only from the first feedstock's map. Every other feedstock's map is
            // read for those same names, so all maps must hold the same cases.
            Hashtable totalMap = new Hashtable(100);     // keys = ranging cases, value = cumulative value for all feedstock

            double maxValueAmongCases = 0;
            foreach (string caseName in tables[0].Keys)
            {
                double totalValue = 0;

                foreach (string refinery in refinerys)
                {
                    Hashtable caseRangingMap = (Hashtable)feedstockMap[refinery];
                    totalValue += (double)caseRangingMap[caseName];
                }
                totalMap.Add(caseName, totalValue);

                // Tracks the largest case total; in total mode it sets the y-axis height.
                if (maxValueAmongCases < totalValue)
                    maxValueAmongCases = totalValue;
            }
            //--------------------------------        
            sChartDisplay.Clear();
            sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
            sChartDisplay.Title = string.Format(Strings.AllocationDistribution, optionName);
            if (subTitle != "")
                sChartDisplay.SubTitle = subTitle;
            //--------------------------------  
            Axis xAxis = sChartDisplay.GetAxis(0, false);
            xAxis.Title = Strings.Cases;
            xAxis.HasGrid = false;
            ((LineAxis)xAxis).LabelTextOrientation = LabelTextOrientationType.Vertical;
            ((LineAxis)xAxis).LabelFont = new Font("Tahoma", 8.25f, FontStyle.Bold);
            //--------------------------------               
            ComboBlockChart comboBarchart = null;
            // The clamp changes only the local copy, not the EndIndex property. For example, with
            // 5 cases, start 2 and end 1000, end becomes 4 and the chart gets 5 - 2 = 3 blocks,
            // the same as end - start + 1.
            if (endIndex >= tables[0].Keys.Count)
            {
                endIndex = tables[0].Keys.Count - 1;
                if (endIndex < startIndex)
                    return;
                comboBarchart = (ComboBlockChart)sChartDisplay.CreateComboChart(ChartType.ComboBarchart, tables[0].Keys.Count - startIndex, refinerys.Length);
            }
            else
                comboBarchart = (ComboBlockChart)sChartDisplay.CreateComboChart(ChartType.ComboBarchart, endIndex - startIndex + 1, refinerys.Length);
            // A configured block width is used when positive; otherwise the width is 8.
            if (BarchartBlockWidth > 0)
                comboBarchart.BlockWidth = BarchartBlockWidth;
            else
                comboBarchart.BlockWidth = 8;
            comboBarchart.ComboBlockType = ComboBlockChartType.Stacked;
            comboBarchart.HorizontalAlignment = BlockHorizontalAlignment.Center;
            comboBarchart.ValidRoundoff = 1;
            //--------------------------------
            string[] caseNames = new string[tables[0].Count];
            // Case names are sorted separately, so block j is always the j-th case in sorted order
            // and matches the label written later.
            tables[0].Keys.CopyTo(caseNames, 0); // filled with the alphabetical sorted Scenarios
            Array.Sort(caseNames);
            for (int j = startIndex; j <= endIndex; j++)
            {
                int[] blockIndices = new int[refinerys.Length];
                double[] blockValues = new double[refinerys.Length];

                // A case whose total is zero gets no block data and leaves an empty slot. This
                // also keeps the percent division below from dividing by zero.
                if ((double)totalMap[caseNames[j]] != 0)
                {
                    for (int i = 0; i < refinerys.Length; i++)
                    {
                        Hashtable ht = tables[i];
                        // Each feedstock must have a value for every case drawn; a missing one
                        // aborts the chart with an exception.
                        if (!ht.ContainsKey(caseNames[j]))
                        {
                            throw new Exception("Database violates data Integrity");
                        }
                        // Every feedstock's block uses the same index, so its values stack into
                        // one bar. Stack order follows the sorted feedstock order.
                        blockIndices[i] = j - startIndex;   // block index
                        blockValues[i] = (double)ht[caseNames[j]];
                        if (!forTotal)          // The values need to be displayed as percentage
                            blockValues[i] = blockValues[i] / (double)totalMap[caseNames[j]];
                    }
                    comboBarchart.SetBlockHeightData(blockIndices, blockValues);
                    // Each bar spans from its slot index to half a unit past it.
                    comboBarchart.SetBlockLocationData(j - startIndex, j - startIndex + 0.5);
                }
            }
            //--------------------------------
            Axis yAxis = sChartDisplay.GetAxis(1, false);
            yAxis.StartValue = 0;
            // Fractions run from 0 to 1 and are shown with the "0%" format in ten labels. Totals
            // instead get 10 % headroom above the largest case, so a maximum of 200 gives an axis
            // end of 220.
            if (!forTotal)
            {
                yAxis.LabelNumber = 10;
                yAxis.Title = Strings.Total + optionName + " %";
                yAxis.EndValue = 1;
                yAxis.LabelTextFormat = "0%";
            }
            else
            {
                yAxis.LabelNumber = 7;
                yAxis.Title = Strings.Total + optionName;
                yAxis.EndValue = maxValueAmongCases * 1.1;
                yAxis.LabelTextFormat = "#0.0";
            }
            // The legend entry for index j is the j-th sorted feedstock, which is the same index
            // used for its stack block.
            for (int j = 0; j < refinerys.Length; j++)
                comboBarchart.SetLegendText(j, refinerys[j]);
            //--------------------------------
            xAxis = sChartDisplay.GetAxis(0, false);
            xAxis.StartValue = 0;
            // The x axis runs from 0 to the number of visible cases, with one label per case.
            xAxis.EndValue = endIndex - startIndex + 1;
            xAxis.LabelNumber = endIndex - startIndex + 1;
            ((LineAxis)xAxis).LabelOffset = 0.5f;
            sChartDisplay.LegendTextFont = new Font("Tahoma", 10, FontStyle.Bold);
            sChartDisplay.LegendOption = LegendOption;
            sChartDisplay.PrinterLegendOption = PrinterLegendOption;
            if (ShowBorder)
                sChartDisplay.BorderStyle = BorderStyleType.Single;
            else
                sChartDisplay.BorderStyle = BorderStyleType.None;

            // Case labels are written after AutoSetup.
            sChartDisplay.AutoSetup();
            for (int j = startIndex; j <= endIndex; j++)
                xAxis.SetLabelText(j - startIndex, caseNames[j]);
            // Blanks the label at the axis end position, one past the last case slot.
            xAxis.SetLabelText(endIndex - startIndex + 1, "");
            // Hatch patterns are applied per feedstock only as far as the pattern array reaches;
            // feedstocks beyond it, or with a null pattern, keep their default brush.
            if (BarchartHatchPattern2D != null)
            {
                for (int i = 0; i < refinerys.Length; i++)
                {
                    if (i >= BarchartHatchPattern2D.Length)
                        break;

                    HatchPattern2D hatchPattern2D = BarchartHatchPattern2D[i];
                    if (hatchPattern2D != null)
                        comboBarchart.SetBlockBrush(i, new HatchBrush(hatchPattern2D.BarHatchStyle,
                                                                  Color.FromArgb(hatchPattern2D.ForegroundColor),
                                                                  Color.FromArgb(hatchPattern2D.BackgroundColor)));
                }
            }
            // Painting is enabled only once all data, axes and brushes are in place.
            comboBarchart.ReadyToPaint = true;
        }       // end private void AddAllocationDistributionChart(....)    
        //=====================================
    }  // end public class SolutionAllocationDataViewer : AbstractChartDataViewer
}
