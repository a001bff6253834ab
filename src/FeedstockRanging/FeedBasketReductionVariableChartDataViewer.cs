/*
 * Draws an arrow chart of feedstock usage for one solution. Each variable gets one arrow built
 * from its activities in analysis 0 and analysis 1. StartIndex and EndIndex limit the chart to a
 * window of items, so the group can page through long lists. ViewData passes the stored solution
 * ID and window to the builder. The builder reads the PrAnalysisVariableResult rows for the
 * solution, fills a variable-by-analysis table indexed directly by VariableID and AnalysisID,
 * sorts the variables in descending order of a weighted key, and plots the window's slice of that
 * order. Category labels come from the names recorded for analysis 0.
 */
#region Using directives

using AspenPimsDataSource;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using SimpleCharting;
using System.Windows.Forms;

#endregion

namespace FeedstockRanging
{
	public class FeedBasketReductionVariableChartDataViewer : AbstractChartDataViewer, IIndexRangeViewer
	{
		private int startIndex;
		private int endIndex;

		protected int solID;

		public FeedBasketReductionVariableChartDataViewer(int solID)
		{
			this.solID = solID;
			this.displayName = GetString("Feedstock Variables");

			// An unpaged viewer keeps this end of 1000, which the builder trims to the last real
			// item.
			this.endIndex = 1000;
		}

		public int StartIndex
		{
			set{ startIndex = value; }
			get{ return startIndex;}
		}

		public int EndIndex
		{
			set{ endIndex = value; }
			get{ return endIndex;}
		}

		public override CHART_OPTION ChartOption
		{
			get 
			{ return CHART_OPTION.FeedBasketReduction; }
		}


		public override void ViewData(Control viewControl)
		{ 
			AddFeedstockBasketVariableChart(this.solID, startIndex, endIndex);
		}

		private void AddFeedstockBasketVariableChart(int solID, int startIndex, int endIndex)
		{
			// An inverted window draws nothing and leaves the previous chart in place.
			if( endIndex < startIndex ) return;

			AbstractPimsDataSrc dataSource = SolutionAnalysisDataSrcs.GetDataSource("PrAnalysisVariableResult");

			DataTable myTable = dataSource.GetDataTable();

			if (myTable == null)
			{
				return; 
			}
			else
			{
				DataRow[] rows = myTable.Select("SolutionID="+solID, "AnalysisID, VariableID");

				
				int numberOfRows = rows.Length;
				// Assumes two rows per variable, with VariableID running 0..numberOfItems-1 and
				// AnalysisID 0..1, because values are written into these arrays by those IDs.
				int numberOfItems = numberOfRows/2;
				int [] sortedArray = new int[numberOfItems];

				double [,] valueTable = new double[numberOfItems, 2];
				string [] nameTable = new string[numberOfItems];

				// The extremes are taken across both analyses and drive both the sort key and the
				// value axis range.
				double minValue = 1E+20;
				double maxValue = -1E+20;

				if( endIndex >= numberOfItems ) endIndex = numberOfItems-1;
				// After trimming, a start beyond the last item, or having no items at all
				// (endIndex becomes -1), stops before the chart is cleared.
				if( endIndex < startIndex ) return;

				sChartDisplay.Clear();
				sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
				sChartDisplay.Title = Strings.FeedstockBasketReduction;
				if(subTitle != "" )  sChartDisplay.SubTitle = subTitle;

				
				//First Pass
				DataColumn analysisIDColumn = myTable.Columns["AnalysisID"];
				DataColumn variableIDColumn = myTable.Columns["VariableID"];
				DataColumn nameColumn = myTable.Columns["Name"];
				DataColumn analysisNameColumn = myTable.Columns["AnalysisName"];
				DataColumn activityColumn = myTable.Columns["Activity"];
				foreach(DataRow row in rows)
				{
					if ((!row.IsNull(analysisIDColumn)) && (!row.IsNull(variableIDColumn))
						&&(!row.IsNull(nameColumn)) && (!row.IsNull(analysisNameColumn))
						&&(!row.IsNull(activityColumn)))
					{

						int analysisID = (int)row[analysisIDColumn];
						int variableID = (int)row[variableIDColumn];
						double tempValue = (double)row[activityColumn];
						string tempName = (string)row[nameColumn];

						valueTable[variableID, analysisID]=tempValue;
						if(analysisID == 0)
						{
							// Names come only from analysis 0 rows; a variable without a usable
							// analysis 0 row keeps a null label.
							nameTable[variableID]=tempName;
						}
						if(tempValue < minValue) minValue = tempValue;
						if(tempValue > maxValue) maxValue = tempValue;
					}
				}

				//Second Pass
				for(int index=0; index<numberOfItems; index++)
				{
					sortedArray[index] = index;
				}

				// sort variable IDs according to decreasing relative activity value
				bool sortInprogress;
				do
				{
					sortInprogress = false;
					for(int index=0; index<numberOfItems-1; index++)
					{
						// Bubble sort on the key maxValue*activity1 + activity0, which lets
						// analysis 1 dominate and analysis 0 break near-ties. For example, with
						// maxValue 100, (a0=50, a1=2) scores 250 and sorts before (a0=90, a1=1) at
						// 190. Equal keys keep their order, and the loop ends after a pass with no
						// swap.
						if(maxValue*valueTable[sortedArray[index], 1]+valueTable[sortedArray[index], 0] < maxValue*valueTable[sortedArray[index+1], 1]+valueTable[sortedArray[index+1], 0])
						{
							int tempID = sortedArray[index];
							sortedArray[index] = sortedArray[index+1];
							sortedArray[index+1] = tempID;
							sortInprogress = true;
						}
					}
				}while(sortInprogress);


				//chart drawing
				sChartDisplay.Clear();
				sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
				sChartDisplay.Title = GetString("Feedstock Basket Reduction");
				if(subTitle != "" ) sChartDisplay.SubTitle = subTitle;

				
				LineAxis myLineAxis;
				myLineAxis = (LineAxis)sChartDisplay.GetAxis(0, false);
				myLineAxis.Title = GetString("Feedstock");
				myLineAxis.HasGrid = true;
				myLineAxis.StartValue = 0;
				// One axis unit per item in the window, so StartIndex 10 and EndIndex 19 give ten
				// positions.
				myLineAxis.EndValue = endIndex-startIndex+1;
				myLineAxis.MarkNumber = endIndex-startIndex+1;
				myLineAxis.LabelNumber = endIndex-startIndex+1;

				myLineAxis.LabelTextOrientation = LabelTextOrientationType.Horizontal;
				myLineAxis.LabelFont = new Font ("Arial", 10, System.Drawing.FontStyle.Bold);
				myLineAxis.LabelOffset = 0.5f;

				Axis myAxis;
				myAxis = sChartDisplay.GetAxis(1, false);
				myAxis.Title = Strings.FeedstockUsage;
				myAxis.HasGrid = true;
				myAxis.LabelNumber = 10;
				myAxis.MarkNumber = 10;
				myAxis.LabelTextFormat = "#.0";


				double startValue = minValue;
				double endValue = maxValue;

				// Data with a single value gets a 20% spread on each side (all 50 becomes 40..60;
				// all 0 stays 0). startValue and endValue still hold the raw extremes when they
				// are passed by ref.
				if(minValue == maxValue)
				{
					minValue = 0.8*minValue;
					maxValue = 1.2*maxValue;
				}

				ScaleUtility.SetAxisRange(minValue, maxValue , ref startValue, ref endValue);
				myAxis.StartValue = startValue;
				myAxis.EndValue = endValue;

				ArrowChart myChart;
				myChart = (ArrowChart)sChartDisplay.CreateChart(ChartType.ArrowChart, endIndex-startIndex+1);
				myChart.DataMarkerSize = 4;
				// A saved line width of 0 or less falls back to a 1-pixel magenta pen.
				if( this.LinechartLineWidth > 0)
				{
					myChart.LinePen = new System.Drawing.Pen(Color.Magenta, this.LinechartLineWidth );
					myChart.ChartLineWidth = this.LinechartLineWidth;
				}
				else
				{
					myChart.LinePen = new System.Drawing.Pen(Color.Magenta, 1f);
					myChart.ChartLineWidth = 1;
				}

				sChartDisplay.LegendOption = this.LegendOption;
				sChartDisplay.DisplayLegendsPerRow = 3;

				sChartDisplay.PrinterLegendOption = this.PrinterLegendOption;

				// set border option
				if( this.ShowBorder )
				{
					sChartDisplay.BorderStyle = BorderStyleType.Double;
				}
				else
				{
					sChartDisplay.BorderStyle = BorderStyleType.None;
				}

				sChartDisplay.LegendTextFont = 
					new Font("Tahoma", 8, System.Drawing.FontStyle.Bold);

				// Chart slot i-startIndex receives the i-th variable in sorted order, so the
				// window selects ranks, not variable IDs.
				for(int i=startIndex; i<=endIndex; i++)
				{
					myChart.SetData(i-startIndex, valueTable[sortedArray[i], 0], 
						valueTable[sortedArray[i], 1]);
				}

				sChartDisplay.AutoSetup();
				for(int i=startIndex; i<=endIndex; i++)
				{
					myLineAxis.SetLabelText(i-startIndex, nameTable[sortedArray[i]]);
				}
				// Blanks the label at the axis end position so that only feedstock names appear.
				myLineAxis.SetLabelText(endIndex-startIndex+1, "");

				//After SetData
				myChart.ReadyToPaint = true;
			}
		}

	}
}
