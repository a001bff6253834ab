/*
 * Draws a line chart of one display-result series for a single parametric case. It selects
 * PrDisplayResult rows by solution, variable, cross-product id, cross-product value and display
 * id, and plots each row's Value against its Activity. The value-axis range, step and title come
 * from the first PrParaObj row for the same keys that has a begin, end and delta. The constructor
 * only stores the keys, and ViewData passes them with the inherited addToChart flag to the drawing
 * method. Colour and marker are picked from how many charts the display already holds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using AspenPimsDataSource;
using SimpleCharting;

namespace FeedstockRanging
{
	public class ParaDisplayChartDataViewer : ParametricChartDataViewer
	{
		/// <summary>
		/// The DisplayID to filter on; it stays -1 until the constructor stores the caller's value.
		/// </summary>
		protected int dispID = -1;

		public ParaDisplayChartDataViewer(int solID, int varID, int xprodID, double xprodVal, int dispID, string displayName) : base(solID, varID, xprodID, xprodVal, displayName)
		{
			this.dispID = dispID;
		}


		public override void ViewData(Control viewControl)
		{		
			// The viewControl argument is not used; drawing goes into the inherited sChartDisplay.
			AddParaCustomDispChart(solID, varID, xprodID, xprodVal, dispID, addToChart);
		}


		private void AddParaCustomDispChart(int solID, int varID, int xprodID, double xprodVal, int dispID, bool addOnChart)
		{		
			AbstractPimsDataSrc resultDisplayTable = SolutionAnalysisDataSrcs.GetDataSource("PrDisplayResult");
			DataTable customResultTable = resultDisplayTable.GetDataTable();
			if (customResultTable == null)
			{
				return;
			}
			// Formatting xprodVal with the invariant culture keeps '.' as the decimal separator,
			// so the filter expression parses under any locale. Matching rows come back sorted by
			// Value.
			DataRow[] dispResults = customResultTable.Select("SolutionID=" + solID + " AND VariableID=" +  varID + " AND XprodID=" + xprodID + 
				" AND XprodValue=" + xprodVal.ToString("G",System.Globalization.CultureInfo.InvariantCulture) + " AND DisplayID=" + dispID,"Value");


			AbstractPimsDataSrc paraObjSrc = SolutionAnalysisDataSrcs.GetDataSource("PrParaObj");
			DataTable paraObjTable = paraObjSrc.GetDataTable();
			if (paraObjTable == null)
			{
				return;
			}
            // These parameter rows carry no DisplayID. Only the first one with begin, end and
            // delta filled in is used below, to size the value axis.
            DataRow[] objDataRows = paraObjTable.Select("SolutionID=" + solID + " AND VariableID=" + varID + 
                                                                  " AND XprodID=" + xprodID +
				" AND XprodValue=" + xprodVal.ToString("G",System.Globalization.CultureInfo.InvariantCulture), "Value");					

			int count = 0;
			double actBegin = 0.0;
			double actEnd = 1;
			double delta = 0.0;
			int type = 1;
			string varName = "";
			// The extremes start far out of range, so the first activity seen replaces both.
			double minTotalAct = 10E9;
			double maxTotalAct = -10E9;
			bool valuePenality = false;
			string objName = "";
			// A fresh coordinate system is built when not adding, or when there is nothing to add
			// onto.
			if (!addOnChart || sChartDisplay.GetCharts().Count == 0)
			{
				sChartDisplay.Clear();
				sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
				sChartDisplay.Title = Strings.ParametricAnalysis;
				sChartDisplay.LegendOption = LegendOption;
				sChartDisplay.PrinterLegendOption = PrinterLegendOption;
				if (ShowBorder)
				{
					sChartDisplay.BorderStyle = BorderStyleType.Single;
				}
				else
				{
					sChartDisplay.BorderStyle = BorderStyleType.None;
				}
				if (subTitle != "")
				{
					sChartDisplay.SubTitle = subTitle;
				}
			}
			else
			{
				// Axis 1 is the activity axis. Its current range seeds the extremes, so the
				// all-zero test below also takes in what is already shown.
				SimpleCharting.Axis actAxis = sChartDisplay.GetAxis(1, false);
				minTotalAct = actAxis.StartValue;
				maxTotalAct = actAxis.EndValue;
			}									

			DataColumn valCol = customResultTable.Columns["Value"];
			DataColumn actCol = customResultTable.Columns["Activity"];
			DataColumn valBenginCol = paraObjTable.Columns["ValueBegin"];
			DataColumn valEndCol = paraObjTable.Columns["ValueEnd"];
			DataColumn valDeltaCol = paraObjTable.Columns["ValueDelta"];			
			DataColumn varNameCol = customResultTable.Columns["Name"];
			DataColumn objNameCol = paraObjTable.Columns["Name"];
			DataColumn objTypeCol = paraObjTable.Columns["Type"];										

			
			// count is still zero in this loop, so the first row with all three range values sets
			// the range and the loop stops there, whether or not Type is present.
			foreach (DataRow row in objDataRows)
			{
				if (!row.IsNull(valBenginCol) &&
					!row.IsNull(valEndCol) &&
					!row.IsNull(valDeltaCol))
				{
					if (count == 0)
					{
						actBegin = (double)row[valBenginCol];

						// A negative begin marks a penalty. Begin, end, step and the plotted
						// values are all negated, and the title uses Cost instead of Price. For
						// example, -10, -20 and -2 become 10, 20 and 2.
						if (actBegin < 0.0) 
							valuePenality = true;
						
						if(valuePenality)
						{
							actBegin = -(double)row[valBenginCol];
							actEnd = -(double)row[valEndCol];
							delta = -(double)row[valDeltaCol];
						}
						else
						{
							actBegin = (double)row[valBenginCol];
							actEnd = (double)row[valEndCol];
							delta = (double)row[valDeltaCol];
						}

                       if( !row.IsNull(objNameCol))
                        objName = (string)row[objNameCol];


                        // If Type is null, the loop stops with type still 1.
                        if (row.IsNull(objTypeCol))
                            break;

						type = (int)row[objTypeCol];
						break;
					}
				}
			}
			
			int valueAxe = 0;
			// Axis 0 is the value axis. Types 1 to 5 set its title, and any other type leaves the
			// title as it was.
			Axis axis = sChartDisplay.GetAxis(valueAxe, false);
			if (objName.Length > 0)
			{
				if (type == 1)
				{
					if (valuePenality)
					{
						axis.Title = Strings.Cost + ": " + objName;
					}
					else
					{
						axis.Title = Strings.Price + ": " + objName;
					}
				}
				else if (type == 2)
				{
					axis.Title = "Min: " + objName;
				}
				else if (type == 3)
				{
					axis.Title = "Max: " + objName;
				}
				else if (type == 4)
				{
					axis.Title = "Fix: " + objName;
				}
				else if (type == 5)
				{
					axis.Title = "Spec: " + objName;
				}
			}
			else
			{
				if (type == 1)
				{
					if (valuePenality)
					{
						axis.Title = Strings.Cost;
					}
					else
					{
						axis.Title = Strings.Price;
					}
				}
				else if (type == 2)
				{
					axis.Title = "Min";
				}
				else if (type == 3)
				{
					axis.Title = "Max";
				}
				else if (type == 4)
				{
					axis.Title = "Fix";
				}
				else if (type == 5)
				{
					axis.Title = "Spec";
				}
			}
			
			// The label count is the number of steps from begin to end, rounded half up. With
			// begin 10, end 20 and delta 3, 3.33 becomes 3, so the axis ends at 19. A zero delta
			// gives a non-finite quotient, so it is forced to 0 and then raised to 1.
			double valueLabelNum = (actEnd - actBegin)/delta;
			if (delta == 0)
			{
				valueLabelNum = 0;
			}
			int intValueLabelNum = 0;
			if ((valueLabelNum%1) < 0.5)
			{
				intValueLabelNum = (int)(System.Math.Floor(valueLabelNum));
			}
			else if ((valueLabelNum%1) >= 0.5)
			{
				intValueLabelNum = (int)(System.Math.Ceiling(valueLabelNum));
			}
			if (intValueLabelNum == 0)
			{
				intValueLabelNum = 1;
			}

			axis.HasGrid = false;
			// The 1e-6 padding keeps the first and last step values inside the axis. With a
			// negative delta the axis runs downward from begin.
			if (delta > 0)
			{
				axis.StartValue = actBegin - 0.000001;
				axis.EndValue = actBegin + intValueLabelNum * delta + 0.000001;
			}
			else
			{
				axis.StartValue = actBegin + 0.000001;
				axis.EndValue = actBegin + intValueLabelNum * delta - 0.000001;
			}
			axis.LabelNumber = intValueLabelNum;
			axis.MarkNumber = axis.LabelNumber;
			// Smaller steps get more decimals; for example, a step of 0.005 gives "#.##0".
			if (System.Math.Abs(delta) < 0.001)
			{
				axis.LabelTextFormat = "#.###0";
			}
			else if (System.Math.Abs(delta) < 0.01)
			{
				axis.LabelTextFormat = "#.##0";
			}
			else if (System.Math.Abs(delta) < 0.1)
			{
				axis.LabelTextFormat = "#.#0";
			}
			else
			{
				axis.LabelTextFormat = "#.0";
			}	


			// The last non-null Name becomes the legend and axis label. count sizes the line chart
			// created below.
			foreach (DataRow row in dispResults)
			{				
				if (!row.IsNull(actCol) && !row.IsNull(valCol))
				{								
					if (!row.IsNull(varNameCol))
						varName = (string)row[varNameCol];					
					
					
					double act = (double)row[actCol];
					if (act < minTotalAct)
					{
						minTotalAct = act;
					}
					if (act > maxTotalAct)
					{
						maxTotalAct = act;
					}
					count ++;
				}
			}
			// Axis 1 now gets its activity title, and it is scaled by the charting library rather
			// than fixed.
			axis = sChartDisplay.GetAxis(1, false);
			if (varName.Length > 0)
			{
				axis.Title = Strings.Activity + ": " + varName;
			}
			else
			{
				axis.Title = Strings.Activity;
			}			
			sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_ALGORITHM);
			axis.HasGrid = true;
			



			int curChartNum = sChartDisplay.GetCharts().Count;
			// These are the chart count modulo 6 and modulo 4; with 7 charts already shown, this
			// gives colour 1 and marker 3.
			int colorIndex = curChartNum - (curChartNum/6) * 6;
			int markerIndex = curChartNum - (curChartNum/4) * 4;
			LineChart chart = null;
			// The exact-zero test for both extremes is true when every counted activity is zero,
			// and when adding, the existing axis also ran from 0 to 0.
			if (minTotalAct == 0.0 && maxTotalAct == 0.0)
			{
				// Assigning a NoChart to the LineChart variable lets the shared styling below
				// apply to either.
				NoChart noChart = (NoChart)sChartDisplay.CreateChart(ChartType.NoChart, 1);
				noChart.ChartMessage = Strings.NoChart + ". " + Strings.Allactivitiesarezero;
				chart = noChart;
			}
			else
			{
				chart = (LineChart)sChartDisplay.CreateChart(ChartType.LineChart, count);

				if(delta < 0)
				{
					Array.Reverse(objDataRows);
				}

				count = 0;
				// Series 0 holds the value (negated for a penalty) and series 1 the activity.
				// count restarts here, so skipped rows leave no gaps in the indices.
				foreach (DataRow row in dispResults)
				{
					if (!row.IsNull(actCol) && !row.IsNull(valCol))
					{
						// setData:
						// first index is the index of series in this chart
						// second index is the index of data in the series
						// value is the data.
											
						double chartVal;

						double act = (double)row[actCol];
						if (valuePenality)
							chartVal = -(double)row[valCol];
						else
							chartVal = (double)row[valCol];
						
						chart.SetData(0, count, chartVal);
						chart.SetData(1, count, act);						
						
						count ++;
					}
				}
			}
			chart.DataMarkerSize = 4;
			chart.DataMarkerStyle = markerStyles[markerIndex];
			chart.LegendText = varName;
			if (ShowStaticDataLable)
			{              
				chart.HasMarkerText = true;
			}
			// When AutoDecimal is false, DecimalPoints sets the format: 2 gives "#.00" and 0 gives
			// "#".
			string formatTxt = "#";
			if (!AutoDecimal)
			{
				if(DecimalPoints > 0)
				{
					formatTxt += ".";
				}
				for(int i = 0; i < DecimalPoints; i++)
				{
					formatTxt += "0";
				}
				chart.MarkerTextFormat = formatTxt;
			}

			//for auto decimal: follow from host application property setting
			sChartDisplay.LegendTextFont = new Font("Tahoma", 10.0F, FontStyle.Bold);
			sChartDisplay.LegendOption = LegendOption;
			sChartDisplay.PrinterLegendOption = PrinterLegendOption;
			if (ShowBorder)
			{
				sChartDisplay.BorderStyle = BorderStyleType.Single;
			}		
			else
			{
				sChartDisplay.BorderStyle = BorderStyleType.None;
			}
			
			// The pen is chosen from colorIndex and uses LinechartLineWidth only when that is
			// positive.
			sChartDisplay.AutoSetup();
			if (LinechartLineWidth > 0)
			{
				chart.LinePen = new Pen(chartColors[colorIndex], LinechartLineWidth);
			}
			else
			{
				chart.LinePen = new Pen(chartColors[colorIndex]);
			}
			// The chart is flagged ready before the repaint, so the finished series is drawn.
			chart.ReadyToPaint = true;
			sChartDisplay.Repaint();
		}
	}
}
