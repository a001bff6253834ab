using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using SimpleCharting;
using AspenPimsDataSource;

//****************************************
//
// CutTBPDistrCurveDataViewer.cs
//
//  Contains the CutTBPDistrCurveDataViewer class.
//  Views a chart of TBP distribution curves.
//
//****************************************

namespace FeedstockRanging
{
    /// <summary>
	/// CutTBPDistrCurveDataViewer views a chart of TBP distribution curves.
	/// </summary>
	public class CutTBPDistrCurveDataView : AbstractChartDataViewer
    {
        protected int solID = -1;
        protected int unitID = -1;

        /// <summary>
        /// Create a CutTBPDistrCurveDataViewer
        /// </summary>
        /// <param name="solID">solution id</param>
        /// <param name="unitID">unit id</param>
        public CutTBPDistrCurveDataView(int solID, int unitID)
        {
            this.solID = solID;
            this.unitID = unitID;
            displayName = GetString("Cut TBP Distribution Curves");
        }

        public override CHART_OPTION ChartOption
        {
            get
            {
                return CHART_OPTION.CrudeTBPCurve;
            }
        }

		/// <summary>
		/// Draws one TBP distribution curve per cut that has data, with axes scaled to the data.
		/// </summary>
		public override void ViewData( Control viewControl )
		{
			// set up display chart
			sChartDisplay.Clear();
			sChartDisplay.CreateCoordinateSystem( CoordinateSystemType.Cartesian, 2 );

            //*********************************************************
            // Get an array of cut tables and a data array from tbp's in solution.
            //*********************************************************
			AbstractPimsDataSrc tbpDataSrc = null;
			DataTable tbpTbl = null;
            AbstractPimsDataSrc dataSource = null;
            DataTable tbl = null;

            tbpDataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCutTbp");
            dataSource = SolutionAnalysisDataSrcs.GetDataSource("PrScdCut");

            tbl = dataSource.GetDataTable();
            DataColumn cutIdCol = tbl.Columns["CutID"];				//This is the cut ID.
            DataColumn tagCol = tbl.Columns["ReportTag"];			//This is the name (tag) of the distillation cut (e.g LSR, LND, etc..)
            DataRow[] rows = tbl.Select("SolutionID=" + solID + " AND UnitID=" + unitID);		//Get rows for solution and unit given in parameters.

            tbpTbl = tbpDataSrc.GetDataTable();
            DataColumn sequenceIdCol = tbpTbl.Columns["SequenceID"];	//This is the point on the chart curve.
			DataColumn cutCol = tbpTbl.Columns["CutID"];				//This is the cut ID.
			DataColumn tbpCol = tbpTbl.Columns["Tbp"];					//This is the temperature and horizontal axis position.
			DataColumn estimatedCol = tbpTbl.Columns["Estimated"];		//This is the quantity distilled and vertcal axis position.
			
			DataRow[] tbprows = tbpTbl.Select( "SolutionID=" + solID + " AND UnitID=" + unitID );	//Get all records for the given 'Solution' and 'Unit'.
            //
            //*********************************************************
            //
            // Loop thru data to get max and min values to determine axis display settings.
            //
            double maxHoriz = -5000;						//Set so the first row read out will set the values accordingly.
            double minHoriz = 5000;
            double maxVert = -1000;	

            double tbpValHoriz;
            double tbpValVert;
            foreach (DataRow row in tbprows)
            {
                tbpValHoriz = (double)row[tbpCol];
                if (tbpValHoriz > maxHoriz)
                {
                    maxHoriz = tbpValHoriz;
                }
                if (tbpValHoriz < minHoriz)
                {
                    minHoriz = tbpValHoriz;
                }
                tbpValVert = (double)row[estimatedCol];
                if (tbpValVert > maxVert)
                {
                    maxVert = tbpValVert;
                }
            }

            // Rounds down to a multiple of 200. Negatives step one more because the int cast
            // truncates toward zero. For example, -150 gives -200 and 130 gives 0.
            minHoriz = minHoriz / 200;						//Get close to axis start value; a multiple of 200 
            int multiplier = (int)minHoriz;
            if (minHoriz < 0)
            {
                multiplier--;
            }
            minHoriz = 200 * multiplier;

            maxHoriz = maxHoriz / 200;						//Get close to axis end value, a multiple of 200.
            // Always rounds up to the next multiple of 200, even from an exact one. For example,
            // 1000 gives 1200 and 950 gives 1000.
            multiplier = ((int)maxHoriz) + 1;
            maxHoriz = 200 * multiplier;

            double maxVert2;
            maxVert2 = maxVert;
            // Adding 5 before truncating and then subtracting it gives the floor for exponents
            // down to -5. For example, a maximum of 0.034 gives log -1.47, then 3.53, then int 3,
            // then -2.
            double maxVertLg10 = Math.Log10(maxVert2) + 5;	//Log of maxVert2 + 5
            int Lg10Max = (int)maxVertLg10 - 5;				//Int part of maxVertLg10 - 5
            double Lg10 = (double)Lg10Max;					//Convert Int to double

            // Example: 0.034 / 10^-2 gives 3.4. That value lands in the 4.0 step, so the axis ends
            // at 0.04.
            double maxRnd1 = maxVert2/Math.Pow(10,Lg10);	//Leading digits of the maximum

            double multiplier1 = 1.5;
            if (maxRnd1 > 1.5)
            {
                multiplier1 = 2.0;
            }
            if (maxRnd1 > 2.0)
            {
                multiplier1 = 2.5;
            }
            if (maxRnd1 > 2.5)
            {
                multiplier1 = 4.0;
            }
            if (maxRnd1 > 4.0)
            {
                multiplier1 = 5.0;
            }
            if (maxRnd1 > 5.0)
            {
                multiplier1 = 7.5;
            }
            if (maxRnd1 > 7.5)
            {
                multiplier1 = 8.0;
            }
            if (maxRnd1 > 8.0)
            {
                multiplier1 = 10.0;
            }
            maxVert = multiplier1*(Math.Pow(10,Lg10));		//Get close to axis end value.
            
            //*********************************************************
            //
            // Format axes.
            //
			Axis xAxis = sChartDisplay.GetAxis(0,false);            //This is the horizontal axis.
			xAxis.Title = Strings.TBPTemperature;
			xAxis.StartValue = minHoriz;							//Chart displayXaxis range from lowest temp to highest temp.
			xAxis.EndValue = maxHoriz;

            // Gives about one label per 100 degrees, halved above 10 labels. The +.1 guards
            // against the truncation dropping a label, for example 1400/100 = 14.1 becomes 14 and
            // then 7.
            double horizontalRange = (maxHoriz - minHoriz)/100+.1;
            int numberLabels = (int)horizontalRange;
            if (numberLabels > 10)
            {
                numberLabels = numberLabels/2;
            }
            xAxis.LabelNumber = numberLabels;
            xAxis.MarkNumber = numberLabels;

			xAxis.HasGrid = true;
			xAxis.LabelTextFormat = "  #0";					//Axis label given in integers.

			Axis yAxis = sChartDisplay.GetAxis(1,false);            //This is the vertical axis.
			yAxis.Title = Strings.RelativeQuantityDistilled;
			yAxis.StartValue = 0.0;
			yAxis.EndValue = maxVert;
			yAxis.MarkNumber = 10;
			yAxis.LabelNumber = 10;
			yAxis.LabelTextFormat = "#.000";
			yAxis.HasGrid = true;

			//*********************************************************
            //
            // Create charts for each cut.
            //
            int j;
            int jColor;
            int numberData;
            jColor = -1;
            double tbpVal;
            double estimatedVal;
            foreach (DataRow cutrow in rows)									//Loop through all cuts and plot the curve for each cut.
            {
                numberData = 0;												//This is the number of rows for each plot.
                foreach (DataRow tbprow in tbprows)
                {
                    // CutID values are compared as boxed ints, so both columns must hold ints.
                    if ((int)tbprow[cutCol] == (int)cutrow[cutIdCol])		//Read table line if the cut is equal to the given cut.
                    {
                        numberData++;
                    }
                }
            
                //
                // Create the chart and load the data values only for cuts that have data.
                // The chart colors cycle through the first 5 colors, counted by 'jColor'.
                if (numberData > 0)
                {
                    // Only cuts with data use a color. The color index cycles 0 to 4, so
                    // chartColors needs at least five entries.
                    jColor = jColor + 1;
                    if (jColor > 4)
                    {
                        jColor = 0;
                    }
                    LineChart chart = (LineChart)sChartDisplay.CreateChart( ChartType.LineChart, numberData );
                    chart.LegendText = cutrow[tagCol].ToString();				//This is the cutName.

                    j = 0;
                    foreach (DataRow tbprow in tbprows)
                    {
                        if ((int)tbprow[cutCol] == (int)cutrow[cutIdCol])
                        {
                            tbpVal = (double)tbprow[tbpCol];
                            estimatedVal = (double)tbprow[estimatedCol];

                            // Estimates below 1e-8, including negatives, are clamped to zero.
                            if (estimatedVal < .00000001)
                            {
                                estimatedVal = 0.0;
                            }
                            chart.SetData(0,j,tbpVal);							//This is the horizontal axis temperature.
                            chart.SetData(1,j,estimatedVal);					//This is the vertical axis, relative quantity distilled.
                            
                            j++;
                        }
                    }

                    if ( LinechartLineWidth > 0 )
                    {
                        chart.LinePen = new Pen( chartColors[jColor], LinechartLineWidth );
                    }
                    else
                    {
                        chart.LinePen = new Pen( chartColors[jColor], 1 );
                    }

                    //
                    // general chart settings
                    //

                    sChartDisplay.Title = displayName;
			
                    sChartDisplay.LegendOption = LegendOption;
			
                    // set number of legends per row
                    sChartDisplay.DisplayLegendsPerRow = 3;				//3 legends per row format.

                    // set legend text formats
                    sChartDisplay.LegendTextFont = new Font( "Tahoma", 8, FontStyle.Bold );				//This is a smaller font to fit three legends per line.

                    // set legend option over the printer
                    sChartDisplay.PrinterLegendOption = PrinterLegendOption;

                    if ( ShowBorder )
                    {
                        sChartDisplay.BorderStyle = BorderStyleType.Single;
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

                    chart.ReadyToPaint = true;
                }
            }
            sChartDisplay.Repaint();

        }
	} 
}
