using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SimpleCharting;
using AspenPimsDataSource;

namespace FeedstockRanging
{
	/// <summary>
	/// Chart viewer for goal programming variable results: one bar group per variable, in
	/// VariableID order and limited to the index range given by StartIndex and EndIndex, with one
	/// bar per analysis case showing the variable's Activity.
	/// </summary>
	public class GoalVariableChartDataViewer : AbstractChartDataViewer, IIndexRangeViewer
	{
		private int startIndex;
		private int endIndex;

		protected int solID;

		public GoalVariableChartDataViewer(int solID)
		{
			this.solID = solID;
			displayName = GetString("Variables");

			// The default end index is later clipped to the last variable, so an unpaged viewer
			// shows every variable.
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
			get { return CHART_OPTION.GoalProgramming; }
		}

		/// <summary>
		/// View data here...
		/// </summary>
		/// <param name="viewControl"> container control of the viewer </param>
		public override void ViewData(Control viewControl)
		{
			AddGoalProgrammingVariableChart(solID, startIndex, endIndex);
		}

		private void AddGoalProgrammingVariableChart(int solID, int startIndex, int endIndex)
		{
			if(endIndex < startIndex) return;

			AbstractPimsDataSrc varResultDataSrc = 
				SolutionAnalysisDataSrcs.GetDataSource("PrAnalysisVariableResult");
			DataTable varResultTable = varResultDataSrc.GetDataTable();
			if(varResultTable==null) 
			{
				MessageBox.Show(Strings.DbTablesMissingForGPPleaseUpdate);
				return;
			}
			DataRow[] relatedRows = varResultTable.Select(
				"SolutionID=" + solID,	"AnalysisID, VariableID");
			SortedList analysisNames = new SortedList();	// analysisID --> analysis name
			SortedList variableNames = new SortedList();	// variableID --> variable name
			Hashtable analysisVariableHt = new Hashtable();	// analysisID --> (variableID --> activity)
			foreach(DataRow dr in relatedRows)
			{
				if(dr.IsNull("AnalysisID") || dr.IsNull("VariableID") ||
					dr.IsNull("Name") || dr.IsNull("AnalysisName") || dr.IsNull("Activity"))		// protect agains null data
					continue;
				int analysisID = (int)dr["AnalysisID"];
				int variableID = (int)dr["VariableID"];
				if(!analysisNames.ContainsKey(analysisID))
				{
					analysisNames.Add(analysisID, (string)dr["AnalysisName"]);
					analysisVariableHt.Add(analysisID, new Hashtable());
				}
				if(!variableNames.ContainsKey(variableID)) variableNames.Add(variableID, (string)dr["Name"]);
				((Hashtable)analysisVariableHt[analysisID])[variableID] = (double)dr["Activity"];
			}
			// Clipping applies to the local copy only; the stored EndIndex is unchanged.
			if(endIndex >= variableNames.Count) endIndex = variableNames.Count - 1;
			if(endIndex < startIndex) return;
			int numberOfItems = endIndex - startIndex + 1;

			sChartDisplay.Clear();
			sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
			sChartDisplay.Title = Strings.GoalProgrammingResults;
			if(subTitle!="") sChartDisplay.SubTitle = subTitle;

			Axis xAxis = sChartDisplay.GetAxis(0, false);
			xAxis.Title = GetString("Variables");
			xAxis.HasGrid = false;
			xAxis.StartValue = 0;
			// One axis unit per variable plus one spare unit, whose label is blanked after
			// AutoSetup.
			xAxis.EndValue = numberOfItems;
			xAxis.LabelNumber = numberOfItems;
			xAxis.MarkNumber = xAxis.LabelNumber;
			((LineAxis)xAxis).LabelTextOrientation = LabelTextOrientationType.Vertical;
			((LineAxis)xAxis).LabelFont = new Font("Arial", 10, FontStyle.Bold);
			((LineAxis)xAxis).LabelOffset = 0.5f;
			ComboBlockChart comboBlockChart = (ComboBlockChart)sChartDisplay.CreateComboChart(ChartType.ComboBarchart, 
				numberOfItems, analysisNames.Count);
			comboBlockChart.ComboBlockType = ComboBlockChartType.SideBySide;
			comboBlockChart.HorizontalAlignment = BlockHorizontalAlignment.Left;
			if(BarchartBlockWidth>0) comboBlockChart.BlockWidth = BarchartBlockWidth;
			else comboBlockChart.BlockWidth = 8;
			for(int j=0; j<analysisNames.Count; ++j)
				comboBlockChart.SetLegendText(j, (string)analysisNames.GetByIndex(j));

			// A variable missing from an analysis gets a zero bar in that analysis.
			float widthGapBetweenVariables = 0.5f / (analysisNames.Count + 1);
			for(int i=startIndex; i<=endIndex; ++i)
			{
				int[] variableIndexList = new int[analysisNames.Count];
				double[] activityList = new double[analysisNames.Count];
				for(int j=0; j<analysisNames.Count; ++j)
				{
					Hashtable variableHt = (Hashtable)analysisVariableHt[analysisNames.GetKey(j)];
					variableIndexList[j] = i - startIndex;
					if(variableHt.ContainsKey(variableNames.GetKey(i)))
						activityList[j] = (double)variableHt[variableNames.GetKey(i)];
				}
				comboBlockChart.SetBlockHeightData(variableIndexList, activityList);
				comboBlockChart.SetBlockLocationData(i - startIndex, (double)(i - startIndex + widthGapBetweenVariables));
			}

			Axis yAxis = sChartDisplay.GetAxis(1, false);
			yAxis.Title = Strings.Activity;
			sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_ALGORITHM);
			yAxis.HasGrid = true;
			sChartDisplay.LegendOption = LegendOption;
			sChartDisplay.PrinterLegendOption = PrinterLegendOption;
			if(ShowBorder) sChartDisplay.BorderStyle = BorderStyleType.Single;
			else sChartDisplay.BorderStyle = BorderStyleType.None;

			sChartDisplay.LegendTextFont = new Font("Tahoma", 8, FontStyle.Bold);
			// Labels are set after AutoSetup, which would otherwise replace them.
			sChartDisplay.AutoSetup();
			xAxis = sChartDisplay.GetAxis(0, false);
			for(int i=startIndex; i<=endIndex; ++i)
				xAxis.SetLabelText(i - startIndex, (string)variableNames.GetByIndex(i));
			xAxis.SetLabelText(numberOfItems, "");

			for(int j=0; j<analysisNames.Count; ++j)
			{
				// Cycles through the six chart colours; a configured hatch pattern replaces the
				// colour of its analysis.
				HatchPattern2D hatchPattern2D = null;
				if(BarchartHatchPattern2D!=null && j<BarchartHatchPattern2D.Length) hatchPattern2D = BarchartHatchPattern2D[j];
				if(hatchPattern2D!=null)
					comboBlockChart.SetBlockBrush(j, 
						new System.Drawing.Drawing2D.HatchBrush(hatchPattern2D.BarHatchStyle,
						Color.FromArgb(hatchPattern2D.ForegroundColor), 
						Color.FromArgb(hatchPattern2D.BackgroundColor))
						);
				else comboBlockChart.SetBlockBrush(j, new SolidBrush(chartColors[j % 6]));
			}
			comboBlockChart.ReadyToPaint = true;
			sChartDisplay.Repaint();
		}
	}
}
