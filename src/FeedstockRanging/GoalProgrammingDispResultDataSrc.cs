using System.Data;
using System.Text;				// for StringBuilder
using AspenPimsDataSource;

namespace FeedstockRanging
{
	/// <summary>
	/// Data source for 'PrAnalysisDisplayResult' table.
	/// </summary>
	/// <remarks>
	/// This datasource is the best classified at category of 'utility' in that it is
	/// not related with any dataviewer explicitely. Do not use as abstract class. It does perform
	/// all the work required for table data handling and use as usual AstractPimsDataSrc.
	/// </remarks>
	public class GoalProgrammingDispResultDataSrc : AbstractPimsDataSrc
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		public GoalProgrammingDispResultDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
			: base(dataObjectFactory, dbConnection)
		{
		}
		public GoalProgrammingDispResultDataSrc(AbsractDataObjectFactory dataObjectFactory, 
			IDbConnection dbConnection, bool getLatestResults)
			: base(dataObjectFactory, dbConnection, getLatestResults)
		{
		}
		/// <summary>
		/// Uses an inner join by WHERE clause, so a result row appears only when its analysis and
		/// its display both exist for the same solution and case. No ORDER BY is applied, and
		/// callers sort for themselves.
		/// </summary>
		public override string GetSelectSQL()
		{
			StringBuilder strBuilder = new StringBuilder(512);

			if(getLatestResults)
			{
				strBuilder.Append("SELECT PrAnalysis.SolutionID, PrAnalysis.CaseID, PrAnalysisDisplayResult.AnalysisID, PrAnalysis.AnalysisName,");
				strBuilder.Append(" PrDisplay.DisplayID, PrDisplay.Name, PrDisplay.Description,");
				strBuilder.Append(" PrAnalysisDisplayResult.Activity FROM PrAnalysis, PrDisplay, PrAnalysisDisplayResult WHERE");
				strBuilder.Append(" PrAnalysis.SolutionID=PrAnalysisDisplayResult.SolutionID AND PrAnalysis.CaseID=PrAnalysisDisplayResult.CaseID");
				strBuilder.Append(" AND PrAnalysis.AnalysisID=PrAnalysisDisplayResult.AnalysisID AND PrDisplay.SolutionID=PrAnalysisDisplayResult.SolutionID");
				strBuilder.Append(" AND PrDisplay.CaseID=PrAnalysisDisplayResult.CaseID AND");
				strBuilder.Append(" PrDisplay.DisplayID=PrAnalysisDisplayResult.DisplayID");
				// Keeps only rows of the highest SolutionID in PrSolution.
				strBuilder.Append(" AND PrAnalysis.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
			}
			else
			{
				strBuilder.Append("SELECT PrAnalysis.SolutionID, PrAnalysis.CaseID, PrAnalysisDisplayResult.AnalysisID, PrAnalysis.AnalysisName,");
				strBuilder.Append(" PrDisplay.DisplayID, PrDisplay.Name, PrDisplay.Description,");
				strBuilder.Append(" PrAnalysisDisplayResult.Activity FROM PrAnalysis, PrDisplay, PrAnalysisDisplayResult WHERE");
				strBuilder.Append(" PrAnalysis.SolutionID=PrAnalysisDisplayResult.SolutionID AND PrAnalysis.CaseID=PrAnalysisDisplayResult.CaseID");
				strBuilder.Append(" AND PrAnalysis.AnalysisID=PrAnalysisDisplayResult.AnalysisID AND PrDisplay.SolutionID=PrAnalysisDisplayResult.SolutionID");
				strBuilder.Append(" AND PrDisplay.CaseID=PrAnalysisDisplayResult.CaseID AND");
				strBuilder.Append(" PrDisplay.DisplayID=PrAnalysisDisplayResult.DisplayID");
			}

			return strBuilder.ToString();
		}
		public override string GetTableName()
		{
			return "PrAnalysisDisplayResult";
		}
		/// <summary>
		/// Override this to set the primary key right away.
		/// </summary>
		public override void ReadData() 
		{
			base.ReadData();
			// The key cannot be set on the null table left by a failed read.
			if(readDataFailed) return;		// GetDataTable() will return null!!!
			DataTable dataTable = GetDataTable();
			DataColumn[] primaryColumns = new DataColumn[4];
			primaryColumns[0] = dataTable.Columns["SolutionID"];
			primaryColumns[1] = dataTable.Columns["CaseID"];
			primaryColumns[2] = dataTable.Columns["AnalysisID"];
			primaryColumns[3] = dataTable.Columns["DisplayID"];
			// A four-part key, since AnalysisID and DisplayID are only unique within one solution
			// and case. A duplicate would make setting the key throw.
			dataTable.PrimaryKey = primaryColumns;
		}
	}
}
