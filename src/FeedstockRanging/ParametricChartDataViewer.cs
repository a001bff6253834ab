/*
 * Plots a parameter object's own results for one parametric case. It selects PrParaObj rows
 * matching solution, variable, cross-product id and value, sorted by XprodID and Value, and turns
 * them into a line of Value against Activity. The constructor stores the four keys and the label,
 * and ViewData passes them with the inherited addToChart flag to the drawing method. That method
 * either starts a fresh chart or adds onto the one shown. Here the axis range and the plotted
 * points come from the same rows, and drawing stops when no row is complete. ChartOption reports
 * ParametricAnalysis.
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
	public class ParametricChartDataViewer : AbstractChartDataViewer
	{		
		/// <summary>
		/// These keys are protected so the display-result subclass filters on the same case.
		/// </summary>
		protected int solID = -1;
        protected int varID = -1;
        protected int xprodID = -1;        
        protected double xprodVal = 0;

		public ParametricChartDataViewer(int solID, int varID, int xprodID, double xprodVal, string displayName)
		{
			this.solID = solID;
			this.varID = varID;
			this.xprodID = xprodID;
			this.xprodVal = xprodVal;
			this.displayName = displayName;
        }


        public override CHART_OPTION ChartOption
		{
			get 
			{ 
				return CHART_OPTION.ParametricAnalysis; 
			}
		}
		
		
		public override void ViewData(Control viewControl)
		{		
			AddParaBaseDisplayChart(solID, varID, xprodID, xprodVal, addToChart);
		}


        private void AddParaBaseDisplayChart(int solID, int varID, int xprodID, double xprodVal, bool addOnChart)
		{
			AbstractPimsDataSrc paraObjSrc = SolutionAnalysisDataSrcs.GetDataSource("PrParaObj");
			DataTable paraObjTable = paraObjSrc.GetDataTable();
			if (paraObjTable == null)
			{
				return;
			}
			// The invariant "G" format keeps '.' as the decimal separator, so the expression
			// parses under any locale.
			DataRow[] objDataRows = paraObjTable.Select("SolutionID=" + solID + " AND VariableID=" + varID +                                                    
				" AND XprodID=" + xprodID +                                                    
				" AND XprodValue=" + xprodVal.ToString("G",System.Globalization.CultureInfo.InvariantCulture), "XprodID, Value");					

			int count = 0;
			double actBegin = 0.0;
			double actEnd = 1;
			double delta = 0.5;
			int type = 1;
			string varName = "";
			double minTotalAct = 10E9;
			double maxTotalAct = -10E9;
			bool valuePenality = false;
			// A fresh coordinate system is built when not adding, or when the display has no chart
			// yet.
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
				// Axis 1 is the activity axis. Its shown range seeds the extremes, so the all-zero
				// test covers the earlier series.
				SimpleCharting.Axis actAxis = sChartDisplay.GetAxis(1, false);
				minTotalAct = actAxis.StartValue;
				maxTotalAct = actAxis.EndValue;
			}

			DataColumn valCol = paraObjTable.Columns["Value"];
			DataColumn actCol = paraObjTable.Columns["Activity"];
			DataColumn valBenginCol = paraObjTable.Columns["ValueBegin"];
			DataColumn valEndCol = paraObjTable.Columns["ValueEnd"];
			DataColumn valDeltaCol = paraObjTable.Columns["ValueDelta"];			
			DataColumn varNameCol = paraObjTable.Columns["Name"];
			DataColumn objTypeCol = paraObjTable.Columns["Type"];            
            DataColumn xprodIDCol = paraObjTable.Columns["XprodID"];            

			// Only rows with activity, value and all three range fields count. The first such row
			// fixes the range and the name, and every such row widens the activity extremes. Type
			// is overwritten by each row that has one, so the last one wins.
			foreach (DataRow row in objDataRows)
			{				
				if (!row.IsNull(actCol) && !row.IsNull(valCol) && 
					!row.IsNull(valBenginCol) &&
					!row.IsNull(valEndCol) &&
					!row.IsNull(valDeltaCol))
				{
					if (count == 0)
					{
						actBegin = (double)row[valBenginCol];

						// A negative begin marks a penalty. For example, begin -10, end -20 and
						// delta -2 become 10, 20 and 2, the plotted values flip sign, and the
						// title says Cost.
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
						if (!row.IsNull(varNameCol))
							varName = (string)row[varNameCol];
					}
					double act = (double)row[actCol];
					if (act < minTotalAct)
					{
						minTotalAct = act;
					}
					if (act > maxTotalAct)
					{
						maxTotalAct = act;
					}					

                    if (!row.IsNull(objTypeCol))
                        type = (int)row[objTypeCol];
					count ++;
				}
			}
			// With no complete row, nothing is plotted, and a display cleared above stays empty.
			if (count == 0) return;

			int valueAxe = 0;
			// Axis 0 is the value axis. Types 1 to 5 name it, and other types leave its title
			// unchanged.
			Axis axis = sChartDisplay.GetAxis(valueAxe, false);
			if (varName.Length > 0)
			{
				if (type == 1)
				{
					if (valuePenality)
					{
						axis.Title = Strings.Cost + ": " + varName;
					}
					else
					{
						axis.Title = Strings.Price + ": " +  varName;
					}
				}
				else if (type == 2)
				{
					axis.Title = "Min: " + varName;
				}
				else if (type == 3)
				{
					axis.Title = "Max: " + varName;
				}
				else if (type == 4)
				{
					axis.Title = "Fix: " + varName;
				}
				else if (type == 5)
				{
					axis.Title = "Spec: " + varName;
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
			
			// The number of steps is rounded half up. For example, begin 0, end 1 and delta 0.3
			// give 3.33, which becomes 3, so the axis ends at 0.9. A zero delta is forced to one
			// label.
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
			// The 1e-6 padding keeps the end values inside the axis. A negative delta makes the
			// axis run downward from begin.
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
			
			// The label format gains decimals as the step shrinks; for example, a step of 0.05
			// gives "#.#0".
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

			axis = sChartDisplay.GetAxis(1, false);
			if (varName.Length > 0)
			{
				axis.Title = Strings.Activity + ": " + varName;
			}
			else
			{
				axis.Title = Strings.Activity;
			}			
			// The activity axis is scaled by the charting library rather than set from the data.
			sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_ALGORITHM);
			axis.HasGrid = true;
			
			int curChartNum = sChartDisplay.GetCharts().Count;
			// These are the chart count modulo 6 for colour and modulo 4 for marker; for example,
			// 5 charts give colour 5 and marker 1.
			int colorIndex = curChartNum - (curChartNum/6) * 6;
			int markerIndex = curChartNum - (curChartNum/4) * 4;
			LineChart chart = null;
			// Both extremes must be exactly zero; the NoChart then carries the message in place of
			// a line.
			if (minTotalAct == 0.0 && maxTotalAct == 0.0)
			{
				NoChart noChart = (NoChart)sChartDisplay.CreateChart(ChartType.NoChart, 1);
				noChart.ChartMessage = Strings.NoChart + ". " + Strings.Allactivitiesarezero;
				chart = noChart;
			}
			else
			{
				chart = (LineChart)sChartDisplay.CreateChart(ChartType.LineChart, count);

				// Rows were sorted by ascending Value. With a negative step, they are plotted in
				// reverse so the points follow the step direction.
				if(delta < 0)
				{
					Array.Reverse(objDataRows);
				}
								
				count = 0;
				// This applies the same completeness test as the first pass, so the point count
				// matches the size the chart was created with.
				foreach (DataRow row in objDataRows)
				{
					if (!row.IsNull(actCol) && !row.IsNull(valCol) && 
						!row.IsNull(valBenginCol) &&
						!row.IsNull(valEndCol) &&
						!row.IsNull(valDeltaCol))
					{
						// setData:
						// first index is the index of series in this chart
						// second index is the index of data in the series
						// value is the data.
						double act = (double)row[actCol];					
						double chartVal;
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
			// When AutoDecimal is false, DecimalPoints builds the format: 3 gives "#.000" and 0
			// gives "#".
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
			
			sChartDisplay.AutoSetup();
			// The pen uses LinechartLineWidth only when that is positive; otherwise it takes the
			// default width.
			if (LinechartLineWidth > 0)
			{
				chart.LinePen = new Pen(chartColors[colorIndex], LinechartLineWidth);
			}
			else
			{
				chart.LinePen = new Pen(chartColors[colorIndex]);
			}
			chart.ReadyToPaint = true;
			sChartDisplay.Repaint();
		}
	}
}
