/*
 * Draws a stock chart with one slot per feedstock: the lowest and highest value over its cases,
 * and its "!Base" case value. Values are either raw totals or shares of each case's total summed
 * over all feedstocks. ViewData picks the mode and passes the StartIndex..EndIndex window to
 * AddFeedstockRangingChart, which sorts feedstocks by name, sums the cases, fills the slots in the
 * window into the inherited sChartDisplay and sets up both axes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using SimpleCharting;

namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for SolutionRangingDataViewer.
	/// </summary>
	public class SolutionRangingDataViewer : AbstractChartDataViewer, IIndexRangeViewer
	{
        private const string baseCaseName = "!Base";

		/// <summary>
		/// feedstockMap maps each feedstock name to a Hashtable of case name to Double value.
		/// </summary>
		public SolutionRangingDataViewer(Hashtable feedstockMap, String optionName, SolutionRangingType solutionType)
			:base()
		{
			this.feedstockMap = feedstockMap;
			this.solutionType = solutionType;
			this.optionName = optionName;
			string titlePercent;

			if(solutionType == SolutionRangingType.Percent)
			{
				titlePercent = GetString("%");
			}
			else
			{
				titlePercent = GetString("Total");
			}

            displayName = optionName + " " + GetString("Ranging") + " " + GetString("--") + " " + titlePercent;
		}
		
		private SolutionRangingType solutionType = SolutionRangingType.Percent;
		private string optionName;
		private Hashtable feedstockMap;

		private int startIndex = 0;
		/// <summary>
		/// A larger end than the feedstock count is clamped when the chart is built, so this
		/// default shows the first 1001 feedstocks at most.
		/// </summary>
		private int endIndex = 1000;
		#region properites
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }

        public int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value ; }
        }
		#endregion
		#region implement AbstractChartDataViewer's interface
        public override CHART_OPTION ChartOption
		{
			get{return CHART_OPTION.SolutionRanging;}
		}

        public override void ViewData(Control viewControl)
		{
			if(solutionType == SolutionRangingType.Total)
			{
				AddFeedstockRangingChart(feedstockMap, true, startIndex, endIndex, optionName); // add total range chart.
			}
			else
			{
				AddFeedstockRangingChart(feedstockMap, false, startIndex, endIndex, optionName); // add percentage range chart.
			}
		}
		#endregion


		private void AddFeedstockRangingChart(Hashtable feedstockMap, Boolean forTotal, int startIndex, int endIndex, String optionName)
		{
			// This exit comes before sChartDisplay.Clear, so an inverted window leaves the
			// previous chart on screen.
			if(endIndex < startIndex)
				return;

			// get the sorted array list.
			String [] feedKeyIndices = new String [feedstockMap.Count];
			Hashtable [] feedValues = new Hashtable [feedstockMap.Count]; 
			feedstockMap.Keys.CopyTo(feedKeyIndices,0);
			feedstockMap.Values.CopyTo(feedValues,0);

			// Values are reordered with their keys, so feedValues[i] stays the case table of
			// feedKeyIndices[i], and the window indices count feedstocks in this sorted order.
			Array.Sort(feedKeyIndices,feedValues);

			// if there are nothing then return.
			if(feedKeyIndices.Length == 0)
			{
				return;
			}

			bool foundBase = false;
			// each of slot contains
			// 100% value for each feedstock
			Hashtable observedBase = new Hashtable(100);
			
			// for each item we have to find out the
			// flow definition for each feedstock
			if(!forTotal)
			{
				// Every case of any feedstock gets one basket total.
				foreach(Hashtable feedValue in feedValues)
				foreach(String caseName in feedValue.Keys)
				{
					// Each case is totalled once over every feedstock that has it; for example A
					// {!Base:2, C1:3} and B {!Base:6} give !Base 8 and C1 3.
					if(observedBase.ContainsKey(caseName))
					{
						continue;
					}
					if(caseName.Equals(baseCaseName))
					{
						foundBase = true;
					}
					
					Double observedBaseValue = 0;

					foreach(string feedKeyIndex in feedKeyIndices)
					{
						Hashtable cases = (Hashtable)feedstockMap[feedKeyIndex];
						if(cases.ContainsKey(caseName))
						{
							observedBaseValue += (Double)cases[caseName];
						}
					}
					observedBase.Add(caseName, observedBaseValue);
				}
			}

			// The chart is cleared before the base-case checks below, so a missing or zero base
			// total leaves it empty.
			sChartDisplay.Clear();
			// -- no feed basket reduction with the base case info, cannot go on
			if( !foundBase && !forTotal)
			{
				return;
			}

			// -- divided by observed base , if equal to observed base can not create
			if(!forTotal)
			{		
				// can't divided by zero
				if((Double)observedBase[baseCaseName] == 0)
					return;
			}

			sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
			sChartDisplay.Title = optionName + " Range";
			if(subTitle != "")
				sChartDisplay.SubTitle = subTitle;
			Axis legendAxis;
			legendAxis = sChartDisplay.GetAxis(0, false);
			legendAxis.Title = optionName;
				
			StockChart stockChart = null;
			
			// Clamping changes only this local copy, not the EndIndex property; with 5 feedstocks
			// and window 2..1000, endIndex becomes 4 and the chart gets 3 slots.
			if(endIndex >= feedKeyIndices.Length)
			{
				endIndex = feedKeyIndices.Length - 1;
				if(endIndex < startIndex)
				{
					return;
				}
				stockChart = (StockChart)sChartDisplay.CreateChart(ChartType.StockChart, (feedKeyIndices.Length - startIndex));
			}
			else
			{
				stockChart = (StockChart)sChartDisplay.CreateChart(ChartType.StockChart, (endIndex - startIndex + 1));
			}

			stockChart.DataMarkerSize = 4;	// Make marker size smaller
			if(LinechartLineWidth > 0)
			{
				stockChart.LinePen = new Pen(Color.Magenta, (float)LinechartLineWidth);
			}
			else
			{
				stockChart.LinePen = new Pen(Color.Magenta, 1);
			}

			double maxValue = 0;

			for(int i = 0; i < feedKeyIndices.Length; i++)
			{
				Hashtable feedstock = feedValues[i];
				double baseValue = 0;
				bool foundBaseValue = false;
				double minValue = 1e+20;
				double maxValueTemp = -1e+20;

				foreach(String caseName in feedstock.Keys)
				{
					if(!forTotal &&!observedBase.ContainsKey(caseName))
					{
						throw new Exception("Database violates data Integrity");
					}

					double value;
					if(!forTotal)
					{
						// Shares of the case total: in the example above, A's !Base is 2/8 = 0.25,
						// shown as 25%.
						value = (Double)feedstock[caseName] / (Double)observedBase[caseName];
					}
					else
					{
						value = (Double)feedstock[caseName];
					}
					if(caseName.Equals(baseCaseName))
					{
						foundBaseValue = true;
						baseValue = value;
					}
					if(minValue > value)
					{
						minValue = value;
					}
					if(maxValueTemp < value)
					{
						maxValueTemp = value;
					}
				}
				// Feedstocks without a base case get no slot data but keep their index. maxValue
				// counts every feedstock with a base case, in or out of the window.
				if(foundBaseValue)
				{
					if(i >= startIndex && i <= endIndex)
						stockChart.SetData(i - startIndex, minValue, maxValueTemp, baseValue);
					if(maxValueTemp > maxValue)
					{
						maxValue = maxValueTemp;
					}
				}
			}//end of for each items
			// Rounds up to the next tenth, adding a tenth even on an exact one: 0.83 gives 0.9 and
			// 1.0 gives 1.1.
			maxValue = ( 1.0 + (int)(maxValue * 10 ) ) / 10.0;
			// we need to add axis.
			legendAxis = sChartDisplay.GetAxis(1, false);
			if(!forTotal)
			{
				// One label per tenth of the axis, that is, one per 10% in percent mode.
				legendAxis.LabelNumber = (int)(10 * maxValue);
			}
			else
			{
				legendAxis.LabelNumber = 5;
			}
			if(!forTotal)
			{
				legendAxis.Title = Strings.Total + optionName + " %";
			}
			else
			{
				legendAxis.Title = Strings.Total + optionName;
			}
			legendAxis.StartValue = 0;
			legendAxis.EndValue = maxValue;
			if(!forTotal)
			{
				legendAxis.LabelTextFormat = "0%";
			}
			else
			{
				legendAxis.LabelTextFormat = "#0.0";
			}
			
			// finally we are done.
			sChartDisplay.AutoSetup();
			sChartDisplay.LegendTextFont = new Font("Tahoma", 8.25f, FontStyle.Regular);
			sChartDisplay.LegendOption = this.LegendOption;
			sChartDisplay.PrinterLegendOption = this.PrinterLegendOption;
			if(ShowBorder)
				sChartDisplay.BorderStyle = BorderStyleType.Single;
			else
					sChartDisplay.BorderStyle = BorderStyleType.None;
			// The category axis gets one mark and one label for each slot, spanning 0 to the slot
			// count.
			legendAxis = sChartDisplay.GetAxis(0, false);
			legendAxis.MarkNumber = endIndex - startIndex + 1;
			legendAxis.LabelNumber = endIndex - startIndex + 1;
			legendAxis.StartValue = 0;
			legendAxis.EndValue = endIndex - startIndex + 1;
			legendAxis.HasGrid = false;

			((LineAxis)legendAxis).LabelOffset = 0.5f;
			((LineAxis)legendAxis).LabelFont = new Font(FontFamily.GenericSansSerif, 8f);
			
			for(int i = startIndex; i <= endIndex; i ++)
			{
				legendAxis.SetLabelText(i - startIndex, feedKeyIndices[i]);
			}
			// The position just past the last slot gets an empty label.
			legendAxis.SetLabelText(endIndex - startIndex + 1, "");
			
			stockChart.ReadyToPaint = true;
		}
	}
}
