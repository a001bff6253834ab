/*
 * Draws a side-by-side bar chart of goal programming display results for one solution. Each
 * analysis case is a group on the x axis, and each display variable is one bar in every group. A
 * bar's height is that display's activity as a percentage of the same display's activity in the
 * lowest-numbered analysis, which serves as the base case. Rows from the "PrAnalysisDisplayResult"
 * data source are filtered to the solution and grouped into an analysisID to displayID to row map.
 * Sizes, positions, heights and labels are then pushed into the shared sChartDisplay, and
 * ReadyToPaint and Repaint come last.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SimpleCharting;
using AspenPimsDataSource;

namespace FeedstockRanging
{
	/// <summary>
	/// Chart viewer for goal programming display variable results.
	/// </summary>
	public class GoalDisplayChartDataViewer : GoalVariableChartDataViewer
	{
		public GoalDisplayChartDataViewer(int solID) : base(solID)
		{
			displayName = GetString("Display Variables");
		}
		
		/// <summary>
		/// View data here...
		/// </summary>
		/// <param name="viewControl"> container control of the viewer </param>
		public override void ViewData(Control viewControl)
		{
			AddGoalProgrammingDisplayChart(solID);
		}

		private void AddGoalProgrammingDisplayChart(int solID)
		{
			AbstractPimsDataSrc displayResultDataSrc = 
				SolutionAnalysisDataSrcs.GetDataSource("PrAnalysisDisplayResult");
			DataTable displayResultTable = displayResultDataSrc.GetDataTable();
			// A missing table shows a message, but an empty table returns silently, leaving
			// whatever sChartDisplay held before.
			if(displayResultTable==null) 
			{
				MessageBox.Show(Strings.DbTablesMissingForGPPleaseUpdate);
				return;
			}
			else if(displayResultTable.Rows.Count==0) 
			{		// display result data are presumably not available...
				return;
			}
			// The sort fixes first-seen order: the first analysis's displays come in DisplayID
			// order, and displays appearing only in later analyses follow them.
			DataRow[] relatedRows = displayResultTable.Select(
				"SolutionID=" + solID,	"AnalysisID, DisplayID");	// sort by analysis then display
			sChartDisplay.Clear();
			sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
			sChartDisplay.Title = Strings.GoalProgrammingDisplayResults;

			// Read out the data from the datatable!
			if(subTitle!="") sChartDisplay.SubTitle = subTitle;
			// The hashtables only detect duplicates. The two lists keep the first row for each
			// distinct analysis and for each distinct display, and their list positions become
			// group and bar indexes.
			Hashtable analysisIDHt = new Hashtable();
			ArrayList analysisRowList = new ArrayList();
			Hashtable displayIDHt = new Hashtable();
			ArrayList displayRowList = new ArrayList();
			Hashtable analysisDisplayHt = new Hashtable();	// analysisID --> (displayID --> dataRow)
			DataColumn analysisIDCol = displayResultTable.Columns["AnalysisID"];
			DataColumn displayIDCol = displayResultTable.Columns["DisplayID"];
			DataColumn nameCol = displayResultTable.Columns["Name"];
			DataColumn activityCol = displayResultTable.Columns["Activity"];
			foreach(DataRow dr in relatedRows)
			{
				// A row with a null key, name or activity is dropped entirely, so it neither
				// creates a group nor a bar.
				if(dr.IsNull(analysisIDCol) || dr.IsNull(displayIDCol) ||
					dr.IsNull(nameCol) || dr.IsNull(activityCol))		// protect agains null data
					continue;
				int analysisID = (int)dr[analysisIDCol];
				int displayID = (int)dr[displayIDCol];
				if(!analysisIDHt.ContainsKey(analysisID))
				{
					analysisRowList.Add(dr);
					analysisIDHt.Add(analysisID, analysisID);
				}
				if(!displayIDHt.ContainsKey(displayID))
				{
					displayRowList.Add(dr);
					displayIDHt.Add(displayID, displayID);
				}
				// were making structure of analysisID --> (displayID --> dataRow)
				Hashtable displayRowHt;
				if(!analysisDisplayHt.ContainsKey(analysisID))
				{
					displayRowHt = new Hashtable();		// displayID --> dataRow
					analysisDisplayHt.Add(analysisID, displayRowHt);
				}
				else displayRowHt = (Hashtable)analysisDisplayHt[analysisID];
				// If an (analysis, display) pair repeats, the first row is kept.
				if(!displayRowHt.ContainsKey(displayID)) displayRowHt.Add(displayID, dr);
			}
			int[] analysisIDArray = new int[analysisRowList.Count];
			string[] analysisNameArray = new string[analysisRowList.Count];
			int idx = 0;
			foreach(DataRow dr in analysisRowList) 
			{
				analysisIDArray[idx] = (int)dr["AnalysisID"];
				analysisNameArray[idx] = (string)dr["AnalysisName"];
				++idx;
			}
			// Names travel with their IDs as the items array, so they stay paired after sorting.
			// Index 0 is then the base case.
			Array.Sort(analysisIDArray, analysisNameArray);		// sort in ascending order...

			Axis xAxis = sChartDisplay.GetAxis(0, false);
			xAxis.Title = "";
			xAxis.HasGrid = false;
			xAxis.StartValue = 0;
			// The axis spans 0..N for N cases. The slot at N is left blank by the label loop
			// further down.
			xAxis.EndValue = analysisNameArray.Length;
			xAxis.LabelNumber = analysisNameArray.Length;
			xAxis.MarkNumber = xAxis.LabelNumber;
			((LineAxis)xAxis).LabelTextOrientation = LabelTextOrientationType.Vertical;
			((LineAxis)xAxis).LabelFont = new Font("Arial", 10, FontStyle.Bold);
			((LineAxis)xAxis).LabelOffset = 0.5f;
			ComboBlockChart comboBlockChart = (ComboBlockChart)sChartDisplay.CreateComboChart(ChartType.ComboBarchart, 
				analysisNameArray.Length, displayRowList.Count);
			comboBlockChart.ComboBlockType = ComboBlockChartType.SideBySide;
			comboBlockChart.HorizontalAlignment = BlockHorizontalAlignment.Left;
			if(BarchartBlockWidth>0) comboBlockChart.BlockWidth = BarchartBlockWidth;
			else
			{
				// For example, 3 displays give 76/4 = 19, which rounds down to the even 18. 10
				// displays give 6, which is raised to the minimum of 8.
				int wd = (int)(76.0 / (displayRowList.Count + 1));	 // last block reserved for empty space
				wd = (wd/2)*2;	// make it even number...
				if(wd<8) wd=8;
				if(wd>20) wd=20;
				comboBlockChart.BlockWidth = wd;
			}
			// With 3 displays the offset is 0.125, so case i's block starts at i + 0.125 rather
			// than on the tick.
			float widthGapBetweenCases = 0.5f / (displayRowList.Count + 1);
			idx = 0;
			foreach(DataRow dr in displayRowList)
			{
				comboBlockChart.SetLegendText(idx, (string)dr["Name"]);
				++idx;
			}

			if(analysisDisplayHt.Count>0 && !analysisDisplayHt.ContainsKey(analysisIDArray[0]))
				return;				// can't find the data!!!
			Hashtable baseCaseDisplayRowHt = null;
			if(analysisDisplayHt.Count>0)
				baseCaseDisplayRowHt = (Hashtable)analysisDisplayHt[analysisIDArray[0]];
			// These are sentinels. If no percentage is computed for any case, max stays below min
			// and the method returns before setting up the y axis.
			double baseCaseDisplayMax = -1.0e06;
			double baseCaseDisplayMin = 1.0e06;
			SingleChart[] singleChartList = comboBlockChart.GetSingleChartList();
			Axis yAxis = sChartDisplay.GetAxis(1, false);
			for(int i=0; i<analysisIDArray.Length; ++i)
			{
				// Each display keeps its slot in display order; a display that is missing from this
				// case or the base case gets a zero bar there.
				int[] caseIndexList = new int[displayRowList.Count];
				double[] displayValueList = new double[displayRowList.Count];
				idx = 0;
				if(analysisDisplayHt.Count>0 && analysisDisplayHt.ContainsKey(analysisIDArray[i]))
				{
					Hashtable displayRowHt = (Hashtable)analysisDisplayHt[analysisIDArray[i]];
					foreach(DataRow dr in displayRowList)
					{
						int displayID = (int)dr["DisplayID"];
						caseIndexList[idx] = i;
						if(displayRowHt.ContainsKey(displayID) && 
							baseCaseDisplayRowHt.ContainsKey(displayID))
						{
							DataRow baseCaseRow = (DataRow)baseCaseDisplayRowHt[displayID];
							DataRow row = (DataRow)displayRowHt[displayID];
							double displayValue = 0;
							double activity = (double)row["Activity"];
							// For example, an activity of 50 against a base activity of 200 gives
							// a bar of 25. A zero base activity leaves the bar at 0 but still
							// labels it.
							if((double)baseCaseRow["Activity"]!=0)
								displayValue = 100.0 * (double)row["Activity"] / 
									(double)baseCaseRow["Activity"];
							displayValueList[idx] = displayValue;
							if(displayValue>baseCaseDisplayMax)
								baseCaseDisplayMax = displayValue;
							if(displayValue<baseCaseDisplayMin)
								baseCaseDisplayMin = displayValue;
							// The data label shows the raw activity, formatted with the y axis
							// label format, rather than the percentage.
							singleChartList[idx].SetDataLabelText(i, activity.ToString(yAxis.LabelTextFormat));
						}
						++idx;
					}
				}
				comboBlockChart.SetBlockHeightData(caseIndexList, displayValueList);
				comboBlockChart.SetBlockLocationData(i, (double)(i + widthGapBetweenCases));
			}

			if(baseCaseDisplayMax<baseCaseDisplayMin) 
				return;	// not correct data, e.g., BaseCaseDisplayMax==-1.0e6, BaseCaseDisplayMin==1.0e6

			yAxis = sChartDisplay.GetAxis(1, false);
			yAxis.Title = Strings.PercentageofBaseCase;
			sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_ALGORITHM);
			yAxis.HasGrid = true;
			sChartDisplay.LegendOption = LegendOption;
			sChartDisplay.PrinterLegendOption = PrinterLegendOption;
			if(ShowBorder) sChartDisplay.BorderStyle = BorderStyleType.Single;
			else sChartDisplay.BorderStyle = BorderStyleType.None;

			sChartDisplay.LegendTextFont = new Font("Tahoma", 8, FontStyle.Bold);
			sChartDisplay.AutoSetup();
			xAxis = sChartDisplay.GetAxis(0, false);
			// Labels are applied after AutoSetup, and index N gets an empty label so the reserved
			// slot shows nothing.
			for(int i=0; i<analysisNameArray.Length; ++i)
				xAxis.SetLabelText(i, analysisNameArray[i]);
			xAxis.SetLabelText(analysisNameArray.Length, "");

			if(BarchartHatchPattern2D==null)
			{
				for(int i=0; i<displayRowList.Count; ++i)
				{
					// This is i mod 6, so colours repeat every six displays; for example, display
					// 7 uses colour 1.
					int indexIntoChartColor = i - (i/6)*6;
					comboBlockChart.SetBlockBrush(i, new SolidBrush(chartColors[indexIntoChartColor]));
				}
			}
			else
			{
				// do hatch pattern here...
				for(int i=0; i<displayRowList.Count; ++i)
				{
					// Displays beyond the pattern array, or with a null entry, get no brush here.
					if(i>=BarchartHatchPattern2D.Length) break;
					HatchPattern2D hatchPattern2D = BarchartHatchPattern2D[i];
					if(hatchPattern2D!=null)		// do only for specified HatchPattern2D object..
						comboBlockChart.SetBlockBrush(i, 
							new System.Drawing.Drawing2D.HatchBrush(hatchPattern2D.BarHatchStyle,
							Color.FromArgb(hatchPattern2D.ForegroundColor), 
							Color.FromArgb(hatchPattern2D.BackgroundColor))
							);
				}
			}
			comboBlockChart.ReadyToPaint = true;
			sChartDisplay.Repaint();
		}
	}
}
