/*
 * Draws two side-by-side index bars for each feedstock: a flexibility index and a utility index.
 * They are computed from how the feedstock's share moves across ranging cases compared with the
 * "!Base" case. feedstockMap maps each feedstock name to a Hashtable of case name to double.
 * Shares are taken against the total of all feedstocks in the base case. StartIndex and EndIndex
 * pick an inclusive window of feedstocks in sorted order, not of cases. Without a base case, or
 * when its total is zero, the chart is left empty.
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
//  SolutionIndiceDataViewer Class
//  This class is a data viewer node 
//  which is derived from AbstractChartDataViewer class and it serves small but important 
//  part in the Analysis Workspace list
//
//**********************************************************************************
namespace FeedstockRanging
{
    //*********************************************
    // SolutionIndiceDataViewer
    //*********************************************
    public class SolutionIndiceDataViewer : AbstractChartDataViewer, IIndexRangeViewer
    {
        /// <summary>
        /// Name of the reference case. The indices can only be computed when this case is present.
        /// </summary>
        const string baseCaseName = "!Base";

        Hashtable                   feedstockMap;
        int                         startIndex;
        /// <summary>
        /// The window is over sorted feedstocks. It is clamped to the last feedstock when drawing.
        /// </summary>
        int                         endIndex = 1000;        // default, show the first 1000
        string                      optionName;

        //=============================================
        public SolutionIndiceDataViewer(Hashtable feedstockMap, string optionName)
            : base()
        {
            this.feedstockMap = feedstockMap;
            this.displayName = optionName + " " + GetString("Indices");
            this.optionName = optionName;
        }
        //===========================================  
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }
        //===========================================  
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
                return CHART_OPTION.SolutionIndice;
            }
        }
        //=======================================
        public override void ViewData(Control viewControl)
        {
            AddFeedstockIndiceChart(feedstockMap, startIndex, endIndex, optionName);
        }
        //=======================================
        private void AddFeedstockIndiceChart(Hashtable feedstockMap, int startIndex, int endIndex, string optionName)
        {
            // An inverted window draws nothing and leaves the current chart as it is.
            if (endIndex < startIndex)
                return;
            string[] refinerys = new string[feedstockMap.Count];
            Hashtable[] tables = new Hashtable[feedstockMap.Count];
            feedstockMap.Keys.CopyTo(refinerys, 0);
            feedstockMap.Values.CopyTo(tables, 0);
            // Sorts the feedstock names and reorders their case maps in step, so tables[j] belongs
            // to refinerys[j].
            Array.Sort(refinerys, tables);        // sorted ascending

            if (refinerys.Length == 0)
                return;

            bool baseCaseExists = false;            // Checks for the existance of base case

            Hashtable totalMap = new Hashtable(100);     // keys = ranging cases, value = cumulative value for all feedstock

            // Case names are taken from every feedstock; feedstocks lacking a case simply add
            // nothing to its total.
            foreach (Hashtable table in tables)
            foreach (string caseName in table.Keys)
            {
                // A case already totalled from an earlier feedstock's map is skipped, so each case
                // is summed once.
                if (totalMap.ContainsKey(caseName)) continue;
                if (caseName == baseCaseName) baseCaseExists = true;

                double totalValue = 0;
                foreach (string refinery in refinerys)
                {
                    Hashtable caseRangingMap = (Hashtable)feedstockMap[refinery];
                    if (caseRangingMap.ContainsKey(caseName))
                        totalValue += (double)caseRangingMap[caseName];
                }
                totalMap.Add(caseName, totalValue);
            }
            //--------------------------------        
            sChartDisplay.Clear();
            // The chart is cleared before these checks, so a missing base case or a zero base
            // total leaves an empty chart. The zero check also keeps the ratios below from
            // dividing by zero.
            if (!baseCaseExists)                // Error condition!
                return;
            else
                if ((double)totalMap[baseCaseName] == 0)
                return;
            sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
            sChartDisplay.Title = optionName + Strings.Indices;
            if (subTitle != "")
                sChartDisplay.SubTitle = subTitle;
            //------------------------------------
            Axis xAxis = sChartDisplay.GetAxis(0, false);
            xAxis.Title = optionName;
            xAxis.HasGrid = false;
            //------------------------------------- 
            ComboBlockChart comboBarchart = null;
            // The clamp uses the feedstock count and changes only the local end index. For
            // example, with 4 feedstocks, start 1 and end 1000, end becomes 3 and the chart gets 3
            // slots.
            if (endIndex >= refinerys.Length)
            {
                endIndex = refinerys.Length - 1;
                if (endIndex < startIndex)
                    return;
                comboBarchart = (ComboBlockChart)sChartDisplay.CreateComboChart(ChartType.ComboBarchart, refinerys.Length - startIndex, 2);
            }
            else
                comboBarchart = (ComboBlockChart)sChartDisplay.CreateComboChart(ChartType.ComboBarchart, endIndex - startIndex + 1, 2);
            if (BarchartBlockWidth > 0)
                comboBarchart.BlockWidth = BarchartBlockWidth;
            else
                comboBarchart.BlockWidth = 8;
            comboBarchart.ComboBlockType = ComboBlockChartType.SideBySide;
            comboBarchart.HorizontalAlignment = BlockHorizontalAlignment.Center;
            //--------------------------------    
            double maxIndiceNumber = 0;
            // Every feedstock is evaluated so that maxIndiceNumber covers all of them. Only those
            // inside the window get blocks.
            for (int j = 0; j < tables.Length; j++)
            {
                Hashtable ht = tables[j];
                double baseRatio = 0;
                bool baseFound = false;
                double minRatio = 1e+20;
                double maxRatio = -1e+20;
                double ratio;
                foreach (string key in ht.Keys)
                {
                    if (!totalMap.ContainsKey(key))
                        throw new Exception("Database violates data Integrity");
                    // Each ratio is the feedstock's value divided by the base case total of all
                    // feedstocks, not by the total of its own case.
                    ratio = (double)ht[key] / (double)totalMap[baseCaseName];
                    if (key == baseCaseName)
                    {
                        baseFound = true;
                        baseRatio = ratio;
                    }
                    if (minRatio > ratio)
                        minRatio = ratio;
                    if (maxRatio < ratio)
                        maxRatio = ratio;
                }
                // A feedstock with no base case value gets no index blocks, and its slot stays
                // empty.
                if (baseFound)
                {
                    double[] indiceNumbers = new double[2];
                    // Flexibility is the fall from the base share to the lowest share, relative to
                    // the base share. Utility is the rise to the highest share, relative to the
                    // room left up to 1, capped at 1. For example, base 0.2, min 0.1 and max 0.5
                    // give (0.2 - 0.1) / 0.2 = 0.5 and (0.5 - 0.2) / 0.8 = 0.375.
                    if (baseRatio != 0)
                        indiceNumbers[0] = (baseRatio - minRatio) / baseRatio;
                    else
                        indiceNumbers[0] = 1;
                    if (baseRatio != 1)
                        indiceNumbers[1] = (maxRatio - baseRatio) / (1 - baseRatio);
                    else
                        indiceNumbers[1] = 1;
                    if (indiceNumbers[1] > 1)
                        indiceNumbers[1] = 1;
                    if (indiceNumbers[0] > maxIndiceNumber)
                        maxIndiceNumber = indiceNumbers[0];
                    if (indiceNumbers[1] > maxIndiceNumber)
                        maxIndiceNumber = indiceNumbers[1];
                    // When the share never changes, both bars are set to zero. This happens after
                    // maxIndiceNumber was updated, so the earlier values still count toward the
                    // axis range.
                    if (minRatio == maxRatio)
                    {
                        indiceNumbers[0] = 0;
                        indiceNumbers[1] = 0;
                    }
                    // display the rows within the index range
                    if (j >= startIndex && j <= endIndex)
                    {
                        // Both indices share one slot and sit side by side: flexibility at block
                        // 0, utility at block 1.
                        comboBarchart.SetBlockHeightData(new int[2] { j - startIndex, j - startIndex }, indiceNumbers);
                        comboBarchart.SetBlockLocationData(j - startIndex, j - startIndex + 0.5);
                    }
                }
            }
            //---------------------------------
            maxIndiceNumber = (1+(int)(maxIndiceNumber * 10)) / 10.0;
            // After rounding up to the next tenth (0.375 becomes 0.4, and 0.5 becomes 0.6), the
            // axis end is capped at 1.
            if (maxIndiceNumber > 1)
                maxIndiceNumber = 1;
            // The variable xAxis holds axis 1, the value axis, at this point. It gets one label
            // per 0.1, for example 4 labels for an end of 0.4.
            xAxis = sChartDisplay.GetAxis(1, false);
            xAxis.LabelNumber = (int)(maxIndiceNumber * 10);
            xAxis.Title = Strings.Index;
            xAxis.StartValue = 0;
            xAxis.EndValue = maxIndiceNumber;
            xAxis.LabelTextFormat = "0.00";
            // The legend indices match the block order set in SetBlockHeightData.
            comboBarchart.SetLegendText(0, Strings.FlexibilityIndex);
            comboBarchart.SetLegendText(1, Strings.UtilityIndex);

            sChartDisplay.AutoSetup();
            sChartDisplay.LegendTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular);
            sChartDisplay.LegendOption = LegendOption;
            sChartDisplay.PrinterLegendOption = PrinterLegendOption;
            if (ShowBorder)
                sChartDisplay.BorderStyle = BorderStyleType.Single;
            else
                sChartDisplay.BorderStyle = BorderStyleType.None;
            //---------------------------------
            xAxis = sChartDisplay.GetAxis(0, false);
            xAxis.MarkNumber = endIndex - startIndex + 1;
            xAxis.LabelNumber = endIndex - startIndex + 1;
            xAxis.StartValue = 0;
            xAxis.EndValue = endIndex - startIndex + 1;
            xAxis.HasGrid = false;
            ((LineAxis)xAxis).LabelOffset = 0.5f;
            ((LineAxis)xAxis).LabelFont = new Font(FontFamily.GenericSansSerif, 8f);
            // The labels are the sorted feedstock names in the window.
            for (int j = startIndex; j <= endIndex; j++)
                xAxis.SetLabelText(j - startIndex, refinerys[j]);
            // Blanks the label at the axis end position, one past the last feedstock slot.
            xAxis.SetLabelText(endIndex - startIndex + 1, "");
            // Only the first two hatch patterns are used, one for each index series.
            if (BarchartHatchPattern2D != null)
            {
                for (int i = 0; i < 2; i++)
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
        }       // end private void AddFeedstockIndiceChart(....)    
        //=======================================
    }  // end public class SolutionIndiceDataViewer : AbstractChartDataViewer,IIndexRangeViewer
}
