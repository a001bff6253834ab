#region Using directives

using System.Collections;
using System.Data;
using System.Windows.Forms;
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
		public override void SpawnChildren(string initShowOption)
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
					MessageBox.Show(Strings.DbTablesMissingForGPPleaseUpdate);
				}
				return; 
			}

			DataColumn solutionIDColumn = goalAnalysisTable.Columns["SolutionID"];
			DataColumn caseIDColumn = goalAnalysisTable.Columns["CaseID"];

			Hashtable gridFlagTable = new Hashtable( 100 );
			string subTitle = "";
			IDataViewCategory child = null;
			SolutionCaseGroup solCaseChild = null;

			foreach(DataRow row in goalAnalysisTable.Rows)
			{
				if ( (!row.IsNull(solutionIDColumn)) && (!row.IsNull(caseIDColumn)))
				{
					int solID=(int)row[solutionIDColumn];

					subTitle = EntrySubTitle(row);

					// A solution listed in several rows gets a single node; later rows are
					// ignored.
					if(!gridFlagTable.ContainsKey(solID))
					{
						gridFlagTable.Add(solID, null);
						solCaseChild = AddCaseGroup(solID, row);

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
						if( !AddPagedViewers(solCaseChild, variableIDs.Count, child.DisplayName, subTitle,
							delegate { return new GoalVariableChartDataViewer(solID); } ) )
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
	}
}
