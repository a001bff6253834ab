#region Using directives

using System.Collections;
using System.Data;
using System.Windows.Forms;
using AspenPimsDataSource;

#endregion

namespace FeedstockRanging
{
	/// <summary>
	/// One ranging branch (feedstock, product or capacity) under "Ranging Analysis": a case node
	/// per solution with a ranging entry of its type, each holding the ranging and allocation
	/// charts, possibly split into pages, the indices chart and one chart per display variable.
	/// </summary>
	public class RangeAnalysisSubGroup : DataViewCategoryGroup
	{
		private string optionName;
		private IterationType rangeType;

		/// <summary>
		/// The name is the translated "Feedstock", "Product" or "Capacity", which also picks the
		/// RangeTypeID of the entries shown.
		/// </summary>
		public RangeAnalysisSubGroup(string name)
		{
			this.optionName = name;
			this.displayName = name + " " + GetString("Ranging");
			if (name == GetString("Product"))
			{
				rangeType = IterationType.PRODUCT_RANGE;
			}
			else if (name == GetString("Capacity"))
			{
				rangeType = IterationType.CAPACITY_RANGE;
			}
			else
			{
				rangeType = IterationType.FEEDSTOCK_RANGE;
			}
		}

		/// <summary>
		/// The message box about missing tables appears only in the branch that is on focus, which
		/// RangeAnalysisGroup sets when its option was the requested initial view.
		/// </summary>
		public override void SpawnChildren(string initShowOption)
		{
			AbstractPimsDataSrc rangeAnalysisEntryDataSource = SolutionAnalysisDataSrcs.GetDataSource("RangeAnalysisEntry");
			AbstractPimsDataSrc solutionRangeDataSource = SolutionAnalysisDataSrcs.GetDataSource("PrSolutionRangeAnalysis");
			AbstractPimsDataSrc rangeDisplayDataSource = SolutionAnalysisDataSrcs.GetDataSource("PrSolRangeDisplay");

			if( rangeAnalysisEntryDataSource == null || solutionRangeDataSource == null || rangeDisplayDataSource == null )
			{ 
				return; 
			}

			DataTable rangeAnalysisEntryTable = rangeAnalysisEntryDataSource.GetDataTable();
			DataTable solutionRangeTable = solutionRangeDataSource.GetDataTable();
			DataTable rangeDisplayTable = rangeDisplayDataSource.GetDataTable();

			if( rangeAnalysisEntryTable == null || solutionRangeTable == null || rangeDisplayTable == null )
			{ 
				if (this.IsOnFocus)
				{
					MessageBox.Show(Strings.DbTablesMissingForRangingPleaseUpdate);
				}
				return; 
			}

			DataColumn solutionIDColumn = rangeAnalysisEntryTable.Columns["SolutionID"];
			DataColumn caseIDColumn = rangeAnalysisEntryTable.Columns["CaseID"];

			DataRow[] rows = rangeAnalysisEntryTable.Select("RangeTypeID="+(int)rangeType);

			Hashtable gridFlagTable = new Hashtable( 100 );
			string subTitle = "";
			IDataViewCategory child = null;
			SolutionCaseGroup solCaseChild = null;

			foreach(DataRow row in rows)
			{
				if ( (!row.IsNull(solutionIDColumn)) && (!row.IsNull(caseIDColumn)))
				{
					int solID=(int)row[solutionIDColumn];
					int caseID = (int)row[caseIDColumn];

					subTitle = EntrySubTitle(row);

					// A solution listed in several entry rows gets a single node; later rows are
					// ignored.
					if(!gridFlagTable.ContainsKey(solID))
					{
						gridFlagTable.Add(solID, null);
						solCaseChild = AddCaseGroup(solID, row);

						// feedstockMap: variable name -> (analysis name -> activity); the base
						// case is the analysis named "!Base".
						Hashtable feedstockMap = new Hashtable();
						Hashtable caseNames = new Hashtable();
						foreach(DataRow rangeRow in solutionRangeTable.Select("SolutionID="+solID+" AND CaseID="+caseID, "AnalysisID, VariableID"))
						{
							if (rangeRow.IsNull("Name") || rangeRow.IsNull("AnalysisName") || rangeRow.IsNull("Activity"))
							{
								continue;
							}
							string name = (string)rangeRow["Name"];
							string analysisName = (string)rangeRow["AnalysisName"];
							if (!feedstockMap.ContainsKey(name))
							{
								feedstockMap.Add(name, new Hashtable());
							}
							((Hashtable)feedstockMap[name])[analysisName] = (double)rangeRow["Activity"];
							caseNames[analysisName] = analysisName;
						}

						// The ranging charts list the variables along the axis, the allocation
						// charts the cases, so each pages over its own item count.
						for(int nType=0; nType<2; nType++)
						{
							int numberOfItems = (nType == 0) ? feedstockMap.Count : caseNames.Count;
							foreach(SolutionRangingType solutionType in new SolutionRangingType[]{SolutionRangingType.Percent, SolutionRangingType.Total})
							{
								child = CreateRangeViewer(nType, feedstockMap, solutionType);
								child.SubTitle = subTitle;
								if( !AddPagedViewers(solCaseChild, numberOfItems, child.DisplayName, subTitle,
									delegate { return CreateRangeViewer(nType, feedstockMap, solutionType); } ) )
								{
									solCaseChild.AddChild( child );
								}
							}
						}

						child = new SolutionIndiceDataViewer(feedstockMap, optionName);
						child.SubTitle = subTitle;
						solCaseChild.AddChild( child );

						// rangeCaseMap: analysis name -> activity of one display variable, the
						// viewer being named after the display.
						Hashtable displayMaps = new Hashtable();
						foreach(DataRow displayRow in rangeDisplayTable.Select("SolutionID="+solID+" AND CaseID="+caseID, "DisplayID, AnalysisID"))
						{
							if (displayRow.IsNull("Name") || displayRow.IsNull("AnalysisName") || displayRow.IsNull("Activity"))
							{
								continue;
							}
							int displayID = (int)displayRow["DisplayID"];
							if (!displayMaps.ContainsKey(displayID))
							{
								Hashtable rangeCaseMap = new Hashtable();
								displayMaps.Add(displayID, rangeCaseMap);
								child = new SolutionDisplayDataViewer(rangeCaseMap);
								child.DisplayName = (string)displayRow["Name"];
								child.SubTitle = subTitle;
								solCaseChild.AddChild( child );
							}
							((Hashtable)displayMaps[displayID])[(string)displayRow["AnalysisName"]] = (double)displayRow["Activity"];
						}
					}
				}
			}

			// Focus goes to the last case created and to the last viewer made in it.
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
		/// Type 0 makes a ranging chart, type 1 an allocation chart.
		/// </summary>
		private IDataViewCategory CreateRangeViewer(int nType, Hashtable feedstockMap, SolutionRangingType solutionType)
		{
			if( nType == 0 )
			{
				return new SolutionRangingDataViewer(feedstockMap, optionName, solutionType);
			}
			return new SolutionAllocationDataViewer(feedstockMap, optionName, solutionType);
		}
	}
}
