/*
 * Plots one cut's TBP data from the PrScdCutQuality table for a given solution, unit and cut. It
 * draws a line of calculated values against temperature, and draws test values either as range
 * bars spanning plus and minus the AstmTest repeatability or as bare markers. The constructor only
 * stores the ids, and ViewData makes three passes over the cut's temperature rows
 * (IsTemperature=1) sorted by temperature. The first pass sets a temperature window from rows that
 * carry a test value, the second counts the calculated and test points inside it so each chart is
 * created at its exact size, and the third fills the charts in that same order.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using AspenPimsDataSource;
using SimpleCharting;

//****************************************
//
// CutTBPCurveDataViewer.cs
//
//  Contains the CutTBPCurveDataViewer class.
//  Views a combo chart of TBP curves and data.
//
//****************************************

namespace FeedstockRanging
{
    /// <summary>
    /// CutTBPCurveDataViewer views a combo chart of TBP curves and data.
    /// </summary>
    public class CutTBPCurveDataViewer : AbstractChartDataViewer
    {
        /// <summary>
        /// The ids stay -1 until the constructor sets them; solID, unitID and cutID build the row
        /// filter in ViewData's Select calls.
        /// </summary>
        protected int solID = -1;
        protected int unitID = -1;
        protected int cutID = -1;
        protected int caseID = -1;

        /// <summary>
        /// Create a CutTBPCurveDataViewer
        /// </summary>
        /// <param name="solID">solution id</param>
        /// <param name="caseID">current case id</param>
        /// <param name="unitID">unit id</param>
        /// <param name="cutID">cut id</param>
        public CutTBPCurveDataViewer(int solID, int caseID, int unitID, int cutID)
        {
            this.solID = solID;
            this.unitID = unitID;
            this.cutID = cutID;
            this.caseID = caseID;
        }

        /// <summary>
        /// Reports CHART_OPTION.CutTBPCurve as the chart kind of this viewer.
        /// </summary>
        public override CHART_OPTION ChartOption
        {
            get
            {
                return CHART_OPTION.CutTBPCurve;
            }
        }

        public override void ViewData( Control viewControl )
        {
            AbstractPimsDataSrc qdataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCutQuality");		//Data source for the whole table.
            DataTable qTbl = qdataSrc.GetDataTable();												//This gets the specific PrScdCutQuality table.
            DataColumn temperatureCol = qTbl.Columns["Temperature"];
            DataColumn calcValueCol = qTbl.Columns["CalcValue"];
            DataColumn testValueCol = qTbl.Columns["TestValue"];
            DataColumn testCol = qTbl.Columns["AstmTest"];
            // hasError picks the test-data chart. It stays true, giving a stock chart with
            // repeatability bars, unless the counting pass meets a test row whose AstmTest value
            // is zero or negative; then a marker-only line chart is drawn instead.
            bool hasError = true;

            sChartDisplay.Clear();

            sChartDisplay.CreateCoordinateSystem( CoordinateSystemType.Cartesian, 2 );
            Axis vaxis = sChartDisplay.GetAxis(0,false); // (index=0, isY=false).
            vaxis.Title = GetString("% OFF");
            sChartDisplay.SetAxisScalingAlgorithm( 0, false, ScalingAlgorithmType.SMART_ALGORITHM );
            vaxis.HasGrid = true;

            Axis haxis = sChartDisplay.GetAxis(1,false);	// (index = 1, isY=false).
            haxis.Title = GetString("TEMP");
            sChartDisplay.SetAxisScalingAlgorithm( 1, false, ScalingAlgorithmType.SMART_ALGORITHM );
            haxis.HasGrid = true;

            //Calculate the chart range.
            DataRow [] rows_range = qTbl.Select("SolutionID=" + solID + " AND UnitID=" + unitID +
                                                " AND CutID=" + cutID + " AND IsTemperature=1",
                                                "Temperature");	
            int num_calc_pts = 0;
            int num_test_pts = 0;
            int temp;
            // The window starts as the empty range 100 to 0, and test temperatures only widen it,
            // so its lower edge is never above 100 and its upper edge never below 0. Example: test
            // rows at 150, 300 and 400 give a window of 100 to 400, which still admits calculated
            // points at 100 and 120. If no row has a test value, the window stays 100 to 0, no row
            // passes the later checks, and both charts get zero points.
            int start_temperature = 100;
            int end_temperature = 0;
            double repeatability;

            foreach (DataRow row in rows_range)
            {
                if (!row.IsNull(temperatureCol))
                {
                    // Unboxing as short means the Temperature column must hold Int16 values; any
                    // other stored type throws InvalidCastException.
                    temp = (short)row[temperatureCol];
                    if (!row.IsNull(testValueCol))
                    {
                        if (temp < start_temperature)
                        {
                            start_temperature = temp;
                        }
                        if (temp > end_temperature)
                        {
                            end_temperature = temp;
                        }
                    }
                }
            }

            //Calculate how many data points there are.
            foreach(DataRow row in rows_range)
            {
                if (!row.IsNull(temperatureCol))
                {    
                    temp = (short)row[temperatureCol];
                    // Uses the same window and null tests as the fill loop below, so num_calc_pts
                    // and num_test_pts equal the counts that i and j reach there. A mismatch would
                    // leave slots unset or write beyond the size given to CreateChart.
                    if ((temp>=start_temperature)&&(temp<=end_temperature))
                    {
                        if (!row.IsNull(calcValueCol))
                        {
                            num_calc_pts++;
                        }
                        if(!row.IsNull(testValueCol))
                        {
                            num_test_pts++;
                            repeatability = (double)row[testCol];
                            // A single test row with non-positive repeatability turns off the
                            // range bars for the whole chart, not just for that row.
                            if (repeatability <= 0)
                            {
                                hasError = false;
                            }
                        }
                    }
                }
            }

			LineChart calcLineChart = (LineChart)sChartDisplay.CreateChart( ChartType.LineChart, num_calc_pts );
			calcLineChart.LegendText = displayName + " " + GetString("TBP");
			StockChart testChart = null;
            LineChart modtestChart = null;
            if (hasError)
            {
                // The stock chart's three legends name the lower bound, the test value and the
                // upper bound of each bar.
                testChart = (StockChart)sChartDisplay.CreateChart(ChartType.StockChart, num_test_pts);
                testChart.DataMarkerSize = 4;
                testChart.SetLegendText(0, Strings.RepeatabilityMinimum);
                testChart.SetLegendText(1, Strings.TestRunData);
                testChart.SetLegendText(2, Strings.RepeatabilityMaximum);
            }
            else
            {
                // HideLine with markers shows the test points unjoined, since there are no bounds
                // to draw.
                modtestChart = (LineChart)sChartDisplay.CreateChart(ChartType.LineChart, num_test_pts);
                modtestChart.DataMarkerSize = 4;
                modtestChart.DataMarkerStyle = markerStyles[1];
                modtestChart.HideLine = true;
                modtestChart.LegendText = Strings.TestRunData;
            }

            int i = 0;
            int j = 0;
            // Repeats the filter and sort of rows_range, so the rows arrive in the same order the
            // counting pass saw.
            DataRow [] rows = qTbl.Select( "SolutionID=" + solID + " AND UnitID=" + unitID
                                            + " AND CutID=" + cutID + " AND IsTemperature=1",
                                                "Temperature");		//Select statement to get rows containing specified cut from PrScrCutQuality table.

            foreach ( DataRow row in rows )
            {
                if ( !row.IsNull(temperatureCol) )
                {
                    //...Cut temperature
                    temp = (short)row[temperatureCol];

                    if ((temp>=start_temperature) && (temp<=end_temperature))
                    {
                        //...Point on the Calculated TEMP Line
						if ( !row.IsNull(calcValueCol) )
						{
							double calcValue = (double)row[calcValueCol];
							calcLineChart.SetData( 0, i, (double)temp );
							calcLineChart.SetData( 1, i, calcValue );
							i++;
						}

                        //...Point on the Test TEMP Line
                        if (!row.IsNull(testValueCol))
                        {
                            double testValue = (double)row[testValueCol];
                            if(hasError)
                            {
                                // Example: a test value of 250 with AstmTest 5 passes the
                                // temperature, a low of 245, a high of 255, and then 250 itself.
                                testChart.SetData(j, (double)temp, testValue - (double)row[testCol], 
                                                      testValue + (double)row[testCol], testValue);
                            }
                            else
                            {
                                modtestChart.SetData(0, j, (double)temp);
                                modtestChart.SetData(1, j, testValue);
                            }
                            // j counts only test points, apart from i, so one row may add a point
                            // to one chart and not to the other.
                            j++;
                        }
                    }
                }
            }

			if ( LinechartLineWidth > 0 )
			{
				calcLineChart.LinePen = new Pen( chartColors[0], LinechartLineWidth );
				if (hasError)
				{
					testChart.LinePen = new Pen(chartColors[1], LinechartLineWidth);
				}
				else
				{
					// The marker chart gets pen width 0 in both branches, because its line is
					// hidden.
					modtestChart.LinePen = new Pen(chartColors[1], 0);
				}
			}
			else
			{
				calcLineChart.LinePen = new Pen( chartColors[0], 1 );
				if (hasError)
				{
					testChart.LinePen = new Pen(chartColors[1], 1);
				}
				else
				{
					modtestChart.LinePen = new Pen(chartColors[1], 0);
				}
			}

            //
            // general chart settings
            //

            sChartDisplay.Title = displayName + " " + GetString("TBP");
			
			sChartDisplay.LegendOption = LegendOption;
			
			// set number of legends per row
			sChartDisplay.DisplayLegendsPerRow = 2;

			sChartDisplay.LegendTextFont = new Font( "Tahoma", 10, FontStyle.Bold );
			
			// set legend option over the printer
			sChartDisplay.PrinterLegendOption = PrinterLegendOption;

			if ( ShowBorder )
			{
				sChartDisplay.BorderStyle = BorderStyleType.Single;			//Border around chart.
			}
			else
			{
				sChartDisplay.BorderStyle = BorderStyleType.None;
			}
			
			if ( subTitle != "" )
			{
				sChartDisplay.SubTitle = subTitle;
			}
			//
			// final set up, you must call it if you want create generic charts.
			//
			sChartDisplay.AutoSetup();

			// Only the charts that were created are flagged: exactly one of testChart and
			// modtestChart is non-null, chosen by hasError.
			calcLineChart.ReadyToPaint = true;

			if (hasError)
			{
				testChart.ReadyToPaint = true;
			}
			else
			{
				modtestChart.ReadyToPaint = true;
			}

            sChartDisplay.Repaint();
        }
	}
}
