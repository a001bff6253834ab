/*
 * Builds the Feedstock Basket Reduction branch of the category tree. For each range-analysis entry
 * of the FBR range type, it creates one case group per solution, holding a variable chart viewer
 * (or a paged set of them) and a display chart viewer. SpawnChildren first requires three data
 * sources and their tables. It then reads each entry's case, description and model name to build
 * the subtitle and group name, and uses a Hashtable so that each solution is added once.
 * AddSubNodes splits the variable chart into pages of NumberOfScroll items by setting StartIndex
 * and EndIndex on each page viewer. When a solution has fewer items than one page, AddSubNodes
 * adds nothing and the caller adds a single unpaged viewer instead.
 */
#region Using directives

using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using AspenPimsDataSource;

#endregion

namespace FeedstockRanging
{
	public class FeedBasketReductionGroup : DataViewCategoryGroup
	{
		private string initialOption;

		public FeedBasketReductionGroup(string initialOption  )
		{
			this.initialOption = initialOption;
			this.displayName = GetString("Feedstock Basket Reduction");
		}

		public override void SpawnChildren(string initShowOption)
		{
			AbstractPimsDataSrc baseSolutionDataSource = SolutionAnalysisDataSrcs.GetDataSource("PrSolutionRangeAnalysis");
			AbstractPimsDataSrc rangeAnalysisEntryDataSource = SolutionAnalysisDataSrcs.GetDataSource("RangeAnalysisEntry");
			AbstractPimsDataSrc rangeAnalysisDataSource = SolutionAnalysisDataSrcs.GetDataSource( "PrSolRangeDisplay" );
			AbstractPimsDataSrc analysisResultDataSource = SolutionAnalysisDataSrcs.GetDataSource("PrAnalysisVariableResult");

			if( rangeAnalysisEntryDataSource == null || baseSolutionDataSource == null || analysisResultDataSource == null )
			{ 
				return; 
			}

			DataTable myTable = baseSolutionDataSource.GetDataTable();
			DataTable rangeAnalysisEntryTable = rangeAnalysisEntryDataSource.GetDataTable();
			DataTable analysisResultTable = analysisResultDataSource.GetDataTable();

			if( myTable == null || rangeAnalysisEntryTable == null || analysisResultTable == null )
			{ 
				// The message box appears only when initShowOption names this group; otherwise
				// missing tables silently leave the group empty.
				if (initShowOption == "Feedstock Basket Reduction")
				{
					MessageBox.Show(Strings.DatabaseTablesMissingForFBR);
				}
				return; 
			}

			DataColumn solutionIDColumn = rangeAnalysisEntryTable.Columns["SolutionID"];
			DataColumn descriptionColumn = rangeAnalysisEntryTable.Columns["Description"];
			DataColumn caseIDColumn = rangeAnalysisEntryTable.Columns["CaseID"];
			DataColumn caseDescriptionColumn = rangeAnalysisEntryTable.Columns["CaseDescription"];
			DataColumn modelNameColumn = rangeAnalysisEntryTable.Columns["ModelName"];

			DataRow[] rows = null;
			// Only entries of the FBR range type become children; the cast turns the enum into the
			// integer stored in RangeTypeID.
			rows = rangeAnalysisEntryTable.Select("RangeTypeID="+(int)IterationType.FBR_RANGE);

			Hashtable gridFlagTable = new Hashtable( 100 );
			string subTitle = "";
			IDataViewCategory child = null;
			SolutionCaseGroup solCaseChild = null;

			foreach(DataRow row in rows)
			{
				subTitle = "";
				if ( (!row.IsNull(solutionIDColumn)) && (!row.IsNull(caseIDColumn)))
				{
					int solID=(int)row[solutionIDColumn];
					DataRow[] analysisRows = null;
					analysisRows = analysisResultTable.Select("SolutionID="+solID, "AnalysisID, VariableID");
					// Halved because each variable has two rows, one per analysis ID (0 and 1),
					// which matches how the variable viewer counts items. An odd row count is
					// truncated.
					int numberOfItems = analysisRows.Length/2;

					string description;
					int caseID;
					string caseDescription;

					if (!row.IsNull(descriptionColumn))
					{
						description=(string)row[descriptionColumn];
					}
					else
					{
						description = "";
					}

					caseID = (int)row[caseIDColumn];


					if (!row.IsNull(caseDescriptionColumn))
					{
						caseDescription=(string)row[caseDescriptionColumn];
					}
					else
					{
						caseDescription = "";
					}

					if (!row.IsNull(modelNameColumn))
					{
						// The subtitle takes the form model; case description; description, with
						// each part included only when its column is non-null.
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


					// A solution listed by several entries gets its nodes only from the first of
					// them.
					if(!gridFlagTable.ContainsKey(solID))
					{
						string childGrpName;
						// Calling ToString on a DBNull cell returns an empty string, so a null
						// description column only leaves extra spaces in the name.
						childGrpName = "Case_" + row[caseIDColumn].ToString() + " " + row[descriptionColumn].ToString() + " "+ row[caseDescriptionColumn].ToString();
						gridFlagTable.Add(solID, childGrpName );

						solCaseChild = new SolutionCaseGroup(solID, childGrpName );
						AddChild(solCaseChild);

						child = new FeedBasketReductionVariableChartDataViewer(solID);
						child.SubTitle = subTitle;
						// The variable viewer's DisplayName becomes the name of the paged folder.
						// The unpaged viewer itself is added only when AddSubNodes returns false.
						if( !AddSubNodes(solCaseChild, numberOfItems, solID,
							child.DisplayName, 0, subTitle ) )
						{
							solCaseChild.AddChild( child );
						}

						child = new FeedBasketReductionDisplayChartDataViewer(solID);
						child.SubTitle = subTitle;
						solCaseChild.AddChild( child );
					}
				}
			}
			

			// Focus goes to the last case group created and to the last viewer built for it, which
			// is that group's display chart viewer.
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
		/// <param name="caseGrp"></param>
		/// <param name="numberOfItems"></param>
		/// <param name="solID"></param>
		/// <param name="childGrpName"></param>
		/// <param name="nType"></param>
		/// <param name="subTitleString"></param>
		private bool AddSubNodes(SolutionCaseGroup caseGrp, int numberOfItems, int solID,
			string childGrpName, int nType, string subTitleString)
		{
			// Example: 25 items with 10 per page give tempF 2.5, so two full pages are made and
			// remainCols becomes 5.
			int numOfScroll = SettingHandle.FeedStockFormSetting.NumberOfScroll;

			float tempF = (float)numberOfItems / (float)numOfScroll;
			int NumberOfGroup = (int)(tempF);
			if(NumberOfGroup == 0) return false;

			int remainCols = 0;
			// The float comparison detects a fractional part. With an exact multiple, such as 20
			// items and a page size of 10, remainCols stays 0 and no leftover page is added.
			if(NumberOfGroup < tempF)
			{
				remainCols = numberOfItems - (NumberOfGroup*numOfScroll);
			}

			// set US ennumeration format
			CultureInfo usCulture = new CultureInfo("en-US");

			// The page viewers sit under an extra group between the case group and the pages, and
			// that group receives focus.
			IDataViewCategoryGroup childGroup = new SolutionCaseGroup(caseGrp.iSolutionID, childGrpName);
			caseGrp.AddChild(childGroup);
			childGroup.IsOnFocus = true;

			IDataViewCategory child=null;

			for(int index=0; index<NumberOfGroup; index++)
			{
				// The only caller passes 0, so each page is a new variable chart viewer.
				if( nType == 0 ) 
				{
					child = new FeedBasketReductionVariableChartDataViewer(solID);
				}

				if(index == 0)
				{
					child.DisplayName = GetString("1st")+" "+numOfScroll.ToString( usCulture.NumberFormat );
				}
				else if(index == 1)
				{
					child.DisplayName = GetString("2nd")+" "+numOfScroll.ToString( usCulture.NumberFormat );
				}
				else if(index == 2)
				{
					child.DisplayName = GetString("3rd")+" "+numOfScroll.ToString( usCulture.NumberFormat );
				}
				else
				{
					// From the fourth page on, the label is the page number, the th string and the
					// page size, such as 4th 10. Numbers use en-US formatting regardless of the
					// current culture.
					child.DisplayName = (index+1).ToString( usCulture.NumberFormat )+ GetString("th")+" "+numOfScroll.ToString( usCulture.NumberFormat );
				}

				
				child.SubTitle = subTitleString;
				// Pages cover consecutive zero-based item ranges: page k starts at k*size and ends
				// at (k+1)*size-1, so page 1 of size 10 spans items 10..19.
				childGroup.AddChild(child);

				((IIndexRangeViewer)child).StartIndex = index*numOfScroll;
				((IIndexRangeViewer)child).EndIndex = (index+1)*numOfScroll-1;
			}

			// The leftover page starts after the last full page and ends at the last item. For
			// example, 25 items with size 10 give StartIndex 20 and EndIndex 24.
			if(remainCols > 0)
			{
				if( nType == 0 ) 
				{
					child = new FeedBasketReductionVariableChartDataViewer(solID);
				}
					

				if(NumberOfGroup > 0)
				{
					child.DisplayName = GetString("Remain")+" "+remainCols.ToString( usCulture.NumberFormat );
				}
				else
				{
					child.DisplayName = GetString("All")+" "+remainCols.ToString( usCulture.NumberFormat );
				}

				child.SubTitle = subTitleString;
				childGroup.AddChild(child);

				((IIndexRangeViewer)child).StartIndex = NumberOfGroup*numOfScroll;
				((IIndexRangeViewer)child).EndIndex = numberOfItems-1;
			}

			return true;
		}

	}
}
