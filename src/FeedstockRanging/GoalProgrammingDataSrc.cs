using System.Data;
using System.Text;				// for StringBuilder
using AspenPimsDataSource;

namespace FeedstockRanging
{
	/// <summary>
	/// Data source for 'PrGoalAnalysis' table.
	/// </summary>
	/// <remarks>
	/// This datasource is the best classified at category of 'utility' in that it is
	/// not related with any dataviewer explicitely. Do not use as abstract class. It does perform
	/// all the work required for table data handling and use as usual AstractPimsDataSrc.
	/// </remarks>
	public class GoalProgrammingDataSrc : AbstractPimsDataSrc
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		public GoalProgrammingDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
			: base(dataObjectFactory, dbConnection)
		{
		}
		public GoalProgrammingDataSrc(AbsractDataObjectFactory dataObjectFactory, 
			IDbConnection dbConnection, bool getLatestResults)
			: base(dataObjectFactory, dbConnection, getLatestResults)
		{
		}
		/// <summary>
		/// The RIGHT JOIN keeps every PrGoalAnalysis row even without a matching PrSolutionAnalysis
		/// row, whose description columns then come back null; the key columns come from
		/// PrGoalAnalysis. In the latest-only query the WHERE on PrSolutionAnalysis.SolutionID drops
		/// those unmatched rows again.
		/// </summary>
		public override string GetSelectSQL()
		{
			StringBuilder strBuilder = new StringBuilder(512);

			if(getLatestResults)
			{
				strBuilder.Append("SELECT PrSolutionAnalysis.SolutionID, PrSolutionAnalysis.CaseID, PrSolutionAnalysis.Description,");
				strBuilder.Append(" PrSolutionAnalysis.CaseDescription, PrSolutionAnalysis.ModelName FROM PrSolutionAnalysis");
				strBuilder.Append(" RIGHT JOIN PrGoalAnalysis ON (PrSolutionAnalysis.SolutionID=PrGoalAnalysis.SolutionID)");
				strBuilder.Append(" AND (PrSolutionAnalysis.CaseID=PrGoalAnalysis.CaseID) ");
				// Limits results to the highest SolutionID in PrSolution, taken to be the latest
				// solution.
				strBuilder.Append(" WHERE PrSolutionAnalysis.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
				strBuilder.Append(" ORDER BY PrSolutionAnalysis.SolutionID, PrSolutionAnalysis.CaseID");
			}
			else
			{
				strBuilder.Append("SELECT PrGoalAnalysis.SolutionID, PrGoalAnalysis.CaseID, PrSolutionAnalysis.Description,");
				strBuilder.Append(" PrSolutionAnalysis.CaseDescription, PrSolutionAnalysis.ModelName FROM PrSolutionAnalysis");
				strBuilder.Append(" RIGHT JOIN PrGoalAnalysis ON (PrSolutionAnalysis.SolutionID=PrGoalAnalysis.SolutionID)");
				strBuilder.Append(" AND (PrSolutionAnalysis.CaseID=PrGoalAnalysis.CaseID) ORDER BY ");
				strBuilder.Append(" PrSolutionAnalysis.SolutionID, PrSolutionAnalysis.CaseID");
			}

			return strBuilder.ToString();
		}
		public override string GetTableName()
		{
			return "PrGoalAnalysis";
		}
		/// <summary>
		/// Override this to set the primary key right away.
		/// </summary>
		public override void ReadData() 
		{
			base.ReadData();
			// On failure the table is null, so setting a key would throw.
			if(readDataFailed) return;		// GetDataTable() will return null!!!
			DataTable dataTable = GetDataTable();
			DataColumn[] primaryColumns = new DataColumn[2];
			primaryColumns[0] = dataTable.Columns["SolutionID"];
			primaryColumns[1] = dataTable.Columns["CaseID"];
			// Assumes (SolutionID, CaseID) is unique in the result. A duplicate pair would make
			// setting the key throw.
			dataTable.PrimaryKey = primaryColumns;
		}
	}
}
