#region Using directives

using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using AspenPimsDataSource;

#endregion

namespace FeedstockRanging
{
	/// <summary>
	/// Tree group that adds one case node per goal programming solution, each holding a variable
	/// chart, possibly split into pages, and a display chart.
	/// </summary>
	public class GoalProgrammingGroup : DataViewCategoryGroup
	{
		public GoalProgrammingGroup()
		{
			this.displayName = GetString("Goal Programming");
		}

		/// <summary>
		/// The message box about missing tables appears only when this group was the requested
		/// initial view; otherwise the group stays empty silently.
		/// </summary>
		public override void SpamChildren(string initShowOption)
		{
			AbstractPimsDataSrc goalAnalysisDataSource = SolutionAnalysisDataSrcs.GetDataSource("PrGoalAnalysis");
			AbstractPimsDataSrc analysisResultDataSource = SolutionAnalysisDataSrcs.GetDataSource("PrAnalysisVariableResult");
			AbstractPimsDataSrc displayResultDataSource = SolutionAnalysisDataSrcs.GetDataSource("PrAnalysisDisplayResult");

			if( goalAnalysisDataSource == null || analysisResultDataSource == null || displayResultDataSource == null )
			{ 
				return; 
			}

			DataTable goalAnalysisTable = goalAnalysisDataSource.GetDataTable();
			DataTable analysisResultTable = analysisResultDataSource.GetDataTable();

			// The display chart reports a missing display table itself when it is viewed.
			if( goalAnalysisTable == null || analysisResultTable == null || displayResultDataSource.GetDataTable() == null )
			{ 
				if (initShowOption == "GoalProgramming")
				{
					string text = Strings.DbTablesMissingForGPPleaseUpdate;
					MessageBox.Show(text);
				}
				return; 
			}

			DataColumn solutionIDColumn = goalAnalysisTable.Columns["SolutionID"];
			DataColumn descriptionColumn = goalAnalysisTable.Columns["Description"];
			DataColumn caseIDColumn = goalAnalysisTable.Columns["CaseID"];
			DataColumn caseDescriptionColumn = goalAnalysisTable.Columns["CaseDescription"];
			DataColumn modelNameColumn = goalAnalysisTable.Columns["ModelName"];

			Hashtable gridFlagTable = new Hashtable( 100 );
			string subTitle = "";
			IDataViewCategory child = null;
			SolutionCaseGroup solCaseChild = null;

			foreach(DataRow row in goalAnalysisTable.Rows)
			{
				subTitle = "";
				if ( (!row.IsNull(solutionIDColumn)) && (!row.IsNull(caseIDColumn)))
				{
					int solID=(int)row[solutionIDColumn];

					if (!row.IsNull(modelNameColumn))
					{
						subTitle = Strings.Model+(string)row[modelNameColumn]+"; ";
					}

					if (!row.IsNull(caseDescriptionColumn))
					{
						subTitle = subTitle+(string)row[caseDescriptionColumn]+"; ";
					}

					if (!row.IsNull(descriptionColumn))
					{
						subTitle += (string)row[descriptionColumn];
					}

					// A solution listed in several rows gets a single node; later rows are
					// ignored.
					if(!gridFlagTable.ContainsKey(solID))
					{
						string childGrpName;
						childGrpName = "Case_" + row[caseIDColumn].ToString() + " " + row[descriptionColumn].ToString() + " "+ row[caseDescriptionColumn].ToString();
						gridFlagTable.Add(solID, childGrpName );

						solCaseChild = new SolutionCaseGroup(solID, childGrpName );
						AddChild(solCaseChild);

						// The variable chart has one item per variable of the solution.
						Hashtable variableIDs = new Hashtable();
						foreach(DataRow analysisRow in analysisResultTable.Select("SolutionID="+solID))
						{
							variableIDs[analysisRow["VariableID"]] = null;
						}

						child = new GoalVariableChartDataViewer(solID);
						child.SubTitle = subTitle;
						// When the variables fit in less than one full page no paging group is
						// made, and a single unpaged variable chart is added instead.
						if( !AddSubNodes(solCaseChild, variableIDs.Count, solID,
							child.DisplayName, subTitle ) )
						{
							solCaseChild.AddChild( child );
						}

						child = new GoalDisplayChartDataViewer(solID);
						child.SubTitle = subTitle;
						solCaseChild.AddChild( child );
					}
				}
			}

			// Focus goes to the last case created and to its display chart, the last child made.
			if( solCaseChild != null && this.IsOnFocus )
			{
				solCaseChild.IsOnFocus = true;
				if( child != null )
				{
					child.IsOnFocus = true;
				}
			}
		}

		/// <summary>
		/// add sub nodes according setting related with chart viewer
		/// </summary>
		private bool AddSubNodes(SolutionCaseGroup caseGrp, int numberOfItems, int solID,
			string childGrpName, string subTitleString)
		{
			// Splits the items into full pages of the configured size plus one remainder page,
			// returning false when not even one full page exists.
			int numOfScroll = SettingHandle.FeedStockFormSetting.NumberOfScroll;

			float tempF = (float)numberOfItems / (float)numOfScroll;
			int NumberOfGroup = (int)(tempF);
			if(NumberOfGroup == 0) return false;

			int remainCols = 0;
			if(NumberOfGroup < tempF)
			{
				remainCols = numberOfItems - (NumberOfGroup*numOfScroll);
			}

			// set US ennumeration format
			CultureInfo currentCulture = new CultureInfo("en-US");

			IDataViewCategoryGroup childGroup = new SolutionCaseGroup(caseGrp.iSolutionID, childGrpName);
			caseGrp.AddChild(childGroup);
			childGroup.IsOnFocus = true;

			IDataViewCategory child=null;

			for(int index=0; index<NumberOfGroup; index++)
			{
				child = new GoalVariableChartDataViewer(solID);

				if(index == 0)
				{
					child.DisplayName = GetString("1st")+" "+numOfScroll.ToString( currentCulture.NumberFormat );
				}
				else if(index == 1)
				{
					child.DisplayName = GetString("2nd")+" "+numOfScroll.ToString( currentCulture.NumberFormat );
				}
				else if(index == 2)
				{
					child.DisplayName = GetString("3rd")+" "+numOfScroll.ToString( currentCulture.NumberFormat );
				}
				else
				{
					child.DisplayName = (index+1).ToString( currentCulture.NumberFormat )+ GetString("th")+" "+numOfScroll.ToString( currentCulture.NumberFormat );
				}

				child.SubTitle = subTitleString;
				childGroup.AddChild(child);

				((IIndexRangeViewer)child).StartIndex = index*numOfScroll;
				((IIndexRangeViewer)child).EndIndex = (index+1)*numOfScroll-1;
			}

			if(remainCols > 0)
			{
				child = new GoalVariableChartDataViewer(solID);
				child.DisplayName = GetString("Remain")+" "+remainCols.ToString( currentCulture.NumberFormat );
				child.SubTitle = subTitleString;
				childGroup.AddChild(child);

				((IIndexRangeViewer)child).StartIndex = NumberOfGroup*numOfScroll;
				((IIndexRangeViewer)child).EndIndex = numberOfItems-1;
			}

			return true;
		}

	}
}
