/*
 * Draws a side-by-side bar chart for one solution. Each analysis becomes a group along the
 * horizontal axis and each display variable a bar within that group. A bar's height is the
 * variable's activity as a percentage of the same variable in the lowest-numbered analysis, which
 * serves as the base case. Rows come from the PrAnalysisDisplayResult source, filtered by solution
 * ID. A first pass collects the distinct analyses, the distinct displays and an
 * analysis-to-display-to-row lookup. A second pass sorts the analyses, sets up axes, block widths,
 * legends, bar heights and raw-value labels, then applies the inherited legend, border and brush
 * settings before repainting.
 */
#region Using directives

using System;
using System.Collections;
using AspenPimsDataSource;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using SimpleCharting;
using System.Windows.Forms;

#endregion

namespace FeedstockRanging
{
	/// <summary>
	/// Keeps the variable viewer's solution ID and chart settings but overrides ViewData so that it
	/// draws a different chart.
	/// </summary>
	public class FeedBasketReductionDisplayChartDataViewer : FeedBasketReductionVariableChartDataViewer
	{
		public FeedBasketReductionDisplayChartDataViewer(int solID) : base(solID)
		{
			this.displayName = GetString("Display Variables");
		}


		/// <summary>
		/// Builds the chart into the inherited sChartDisplay for the stored solution ID.
		/// </summary>
		public override void ViewData(Control viewControl)
		{ 
			AddFeedBasketReductionDisplayChart(solID);
		}


		private void AddFeedBasketReductionDisplayChart(int solID)
		{
			AbstractPimsDataSrc dataSource = SolutionAnalysisDataSrcs.GetDataSource("PrAnalysisDisplayResult");
			// The group does not require this source, so it may not be registered.
			if (dataSource == null)
			{
				return;
			}

			DataTable myTable = dataSource.GetDataTable();

			// A missing or empty table returns before Clear, so whatever the chart showed before
			// stays on screen.
			if (myTable == null || myTable.Rows.Count == 0)
			{
				return;
			}

			if (myTable == null)
			{
				return; 
			}
			else
			{
				// Because of this ordering, displayList (which sets legend and bar order) holds
				// the displays of the lowest analysis in ascending DisplayID, followed by displays
				// first seen in later analyses.
				DataRow[] rows = myTable.Select("SolutionID="+solID, "AnalysisID, DisplayID");

				sChartDisplay.Clear();
				sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);

				sChartDisplay.Title = "Feedstock Basket Reduction Display Results";
				if(subTitle != "" ) sChartDisplay.SubTitle = subTitle;

				

				Hashtable analysisTable = new Hashtable();
				ArrayList analysisList = new ArrayList();
				Hashtable displayTable = new Hashtable();
				ArrayList displayList = new ArrayList();

				Hashtable solutionDataTable = new Hashtable();



				int analysisID;
				int displayID;


				//First Pass
				DataColumn analysisIDColumn = myTable.Columns["AnalysisID"];
				DataColumn displayIDColumn = myTable.Columns["DisplayID"];
				DataColumn nameColumn = myTable.Columns["Name"];
				DataColumn activityColumn = myTable.Columns["Activity"];

				foreach(DataRow row in rows)
				{
					// A row that lacks any of the four key columns is skipped in every structure
					// below.
					if ((!row.IsNull(analysisIDColumn)) && (!row.IsNull(displayIDColumn))
						&&(!row.IsNull(nameColumn)) && (!row.IsNull(activityColumn)))
					{
						analysisID = (int)row[analysisIDColumn];
						displayID = (int)row[displayIDColumn];

						if(!analysisTable.ContainsKey(analysisID))
						{
							// Stores the first row seen for each analysis so that its AnalysisName
							// can be read later; the Hashtable serves only as a seen-set.
							analysisList.Add(row);
							analysisTable.Add(analysisID, analysisID);
						}

						if(!displayTable.ContainsKey(displayID))
						{
							displayList.Add(row);
							displayTable.Add(displayID, displayID);
						}

						Hashtable displayHashTable;
						if(!solutionDataTable.ContainsKey(analysisID))
						{
							displayHashTable = new Hashtable();
							solutionDataTable.Add(analysisID, displayHashTable);
						}
						else
						{
							displayHashTable = (Hashtable)solutionDataTable[analysisID];
						}
						// If the same analysis/display pair appears twice, the first row is the
						// one used.
						if(!displayHashTable.ContainsKey(displayID))
						{
							displayHashTable.Add(displayID, row);
						}
					}


				}

				//Second Pass

				int [] sortedAnalysisID = new int[analysisList.Count];
				string [] sortedAnalysisName = new string[analysisList.Count];


				int index=0;
				foreach (DataRow myRow in analysisList)
				{
					sortedAnalysisID[index]=(int)myRow["AnalysisID"];
					sortedAnalysisName[index]=(string)myRow["AnalysisName"];

					index++;
				}

				// Sorts the IDs and reorders the names in step. For example, IDs {5,2} with names
				// {B,A} become {2,5} and {A,B}. Afterwards index i is the i-th group on the x
				// axis, and index 0 is the base case.
				Array.Sort (sortedAnalysisID, sortedAnalysisName);


				Axis myAxis = sChartDisplay.GetAxis(0, false);
				myAxis.Title = "";
				myAxis.HasGrid = false;
				myAxis.StartValue = 0;
				// One axis unit per analysis, so group i occupies the span from i to i+1.
				myAxis.EndValue = sortedAnalysisName.Length;
				myAxis.LabelNumber = sortedAnalysisName.Length;
				myAxis.MarkNumber = myAxis.LabelNumber;
				((LineAxis)myAxis).LabelTextOrientation = LabelTextOrientationType.Horizontal;
				((LineAxis)myAxis).LabelFont = new Font ("Arial", 10, System.Drawing.FontStyle.Bold);
				((LineAxis)myAxis).LabelOffset = 0.25f;
					

				ComboBlockChart  myChart = (ComboBlockChart)sChartDisplay.CreateComboChart(
					ChartType.ComboBarchart,
					sortedAnalysisName.Length,
					displayList.Count);

				myChart.ComboBlockType = ComboBlockChartType.SideBySide;
				myChart.HorizontalAlignment = BlockHorizontalAlignment.Left ;

					 // make blockWidth adaptive
				if( this.BarchartBlockWidth > 0 )
				{
					myChart.BlockWidth = this.BarchartBlockWidth;
				}
				else
				{
					// Shares 76 among the displays plus one, rounds down to an even number and
					// clamps the result to 8..20. For example, 5 displays give 76/6=12; 1 display
					// gives 38, which is clamped to 20; 10 displays give 6, which is raised to 8.
					int blockWidth = 76 / (displayList.Count + 1);			
					blockWidth = (blockWidth / 2) * 2;
					if( blockWidth < 8 ) blockWidth = 8;
					if( blockWidth > 20 ) blockWidth = 20;

					myChart.BlockWidth = blockWidth;
				}


				// Offset added to each group's location so its bars start just right of the tick.
				// For example, 3 displays give 0.5/4=0.125, which places group i at i+0.125.
				float widthGapBetweenCases = 0.5f / (displayList.Count + 1);

				index = 0;
				foreach (DataRow myRow in displayList)
				{
					string myText = (string)myRow["Name"];

					myChart.SetLegendText(index, myText);

					index++;
				}


				// The Count check matters because sortedAnalysisID is empty when no row passed the
				// filter. Returning here leaves the chart cleared but never marked ready to paint.
				if( solutionDataTable.Count > 0 )
				{
					if( !solutionDataTable.ContainsKey( sortedAnalysisID[0] ) )
					{
						return;
					}
				}

				// Stays null when there are no usable rows; the loop below dereferences it only
				// inside the same Count > 0 check.
				Hashtable baseCaseDisplayTable = null;
				if( solutionDataTable.Count > 0 )
				{
					baseCaseDisplayTable = (Hashtable)solutionDataTable[sortedAnalysisID[0]];
				}
				
				// Sentinel values. They change only when at least one percentage is computed, so
				// maxValue < minValue later means nothing was plotted.
				double maxValue = -1000000;
				double minValue = 1000000;

				// get single chart list to set dataLabels
				SingleChart [] chartList = myChart.GetSingleChartList();
				Axis valueAxis = sChartDisplay.GetAxis(1, false);

				for(int i=0; i<sortedAnalysisID.Length; i++)
				{
					int [] setIndexArray = new int[displayList.Count];
					double [] setValueArray = new double[displayList.Count];

					index = 0;
					if( solutionDataTable.Count > 0 )
					{
						if( solutionDataTable.ContainsKey(sortedAnalysisID[i]) )
						{
							Hashtable myDisplayTable = (Hashtable)solutionDataTable[sortedAnalysisID[i]];

							foreach (DataRow myRow in displayList)
							{
								displayID = (int)myRow["DisplayID"];
			
								// A display missing from this analysis or from the base case gets
								// a zero bar in its own legend slot.
								setIndexArray[index] = i;
								if (myDisplayTable.ContainsKey(displayID) && baseCaseDisplayTable.ContainsKey(displayID))
								{
									DataRow baseCaseRow = (DataRow)baseCaseDisplayTable[displayID];
									DataRow scenarioRow = (DataRow)myDisplayTable[displayID];

									double percentage = 0;
									double rawValue = (double)scenarioRow["Activity"];
									// A zero base activity leaves the percentage at 0 instead of
									// dividing by zero. For example, base 40 and scenario 30 give
									// 30*100/40 = 75.
									if( (double)baseCaseRow["Activity"] != 0) 
									{
										percentage = ((double)scenarioRow["Activity"]) * 100/ ((double)baseCaseRow["Activity"]);
									}

									setValueArray[index] = percentage;
						

									if( percentage > maxValue ) maxValue = percentage; 
									if( percentage < minValue ) minValue = percentage; 

									// The label shows the raw activity, not the percentage,
									// formatted with the value axis's current label format.
									// chartList is indexed by display, and i selects the group.
									chartList[index].SetDataLabelText(i, rawValue.ToString( valueAxis.LabelTextFormat ) );


								}
								index++;

							}
						}
					}
					myChart.SetBlockHeightData(setIndexArray, setValueArray);
					myChart.SetBlockLocationData(i, (double)(i+widthGapBetweenCases));
				}

				// This holds only while both sentinels are untouched, meaning no analysis shared a
				// display with the base case; the chart is then left unpainted.
				if( maxValue < minValue )
				{
					return;
				}

				valueAxis.Title = Strings.PercentageofBaseCase;
				sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_ALGORITHM );
				valueAxis.HasGrid = true;


				sChartDisplay.LegendOption = this.LegendOption;
				sChartDisplay.PrinterLegendOption = this.PrinterLegendOption;

				if( this.ShowBorder )
				{
					sChartDisplay.BorderStyle = BorderStyleType.Double;
				}
				else
				{
					sChartDisplay.BorderStyle = BorderStyleType.None;
				}

				sChartDisplay.LegendTextFont = new Font("Tahoma", 8, System.Drawing.FontStyle.Bold);

				sChartDisplay.AutoSetup();

				myAxis = sChartDisplay.GetAxis(0, false);
				for(int i=0; i<sortedAnalysisName.Length; i++)
				{
					myAxis.SetLabelText(i, sortedAnalysisName[i]);
				}
				// Blanks the label at the axis end value so that only analysis names appear.
				myAxis.SetLabelText(sortedAnalysisName.Length, "");

				// set barchart block modes
				if( this.BarchartHatchPattern2D == null )
				{
					for(int i=0; i<displayList.Count; i++)
					{
						int pIndex = i%6;
						myChart.SetBlockBrush(i, new SolidBrush(chartColors[pIndex]));
					}
				}
				else
				{
					for(int i=0; i<displayList.Count; i++)
					{
						// Displays beyond the end of the pattern array, or whose entry is null,
						// get no brush set here.
						if( i >= this.BarchartHatchPattern2D.Length ) break;

						HatchPattern2D hatchStyle = this.BarchartHatchPattern2D[i];
						if( hatchStyle != null )
						{
							myChart.SetBlockBrush( i, new HatchBrush( hatchStyle.BarHatchStyle, 
								System.Drawing.Color.FromArgb(hatchStyle.ForegroundColor), 
								System.Drawing.Color.FromArgb(hatchStyle.BackgroundColor)) );
						}
					}
				}


				// Reached only on the full path; every earlier return leaves ReadyToPaint unset.
				myChart.ReadyToPaint = true;

				sChartDisplay.Repaint();
			}
		}


	}
}
