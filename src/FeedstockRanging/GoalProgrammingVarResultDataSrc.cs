using System.Data;
using System.Text;				// for StringBuilder
using AspenPimsDataSource;

namespace FeedstockRanging
{
	/// <summary>
	/// Data source for 'PrAnalysisVariableResult' table.
	/// </summary>
	/// <remarks>
	/// Holds the activity of each analysis variable in each analysis, as read by the goal
	/// programming and feedstock basket reduction viewers. Do not use as abstract class.
	/// </remarks>
	public class GoalProgrammingVarResultDataSrc : AbstractPimsDataSrc
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		public GoalProgrammingVarResultDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
			: base(dataObjectFactory, dbConnection)
		{
		}
		public GoalProgrammingVarResultDataSrc(AbsractDataObjectFactory dataObjectFactory, 
			IDbConnection dbConnection, bool getLatestResults)
			: base(dataObjectFactory, dbConnection, getLatestResults)
		{
		}
		/// <summary>
		/// Joins the analysis, variable and result tables on solution, case, analysis and variable
		/// ids; the latest-results query only adds a filter on the highest SolutionID in PrSolution.
		/// </summary>
		public override string GetSelectSQL()
		{
			StringBuilder strBuilder = new StringBuilder(512);

			strBuilder.Append("SELECT PrAnalysis.SolutionID, PrAnalysis.CaseID, PrAnalysis.AnalysisID, PrAnalysis.AnalysisName,");
			strBuilder.Append(" PrAnalysisVariable.VariableID, PrAnalysisVariable.Name, PrAnalysisVariableResult.Activity");
			strBuilder.Append(" FROM PrAnalysis, PrAnalysisVariable, PrAnalysisVariableResult");
			strBuilder.Append(" WHERE PrAnalysis.SolutionID=PrAnalysisVariable.SolutionID AND PrAnalysis.CaseID=PrAnalysisVariable.CaseID");
			strBuilder.Append(" AND PrAnalysis.SolutionID=PrAnalysisVariableResult.SolutionID AND PrAnalysis.CaseID=PrAnalysisVariableResult.CaseID");
			strBuilder.Append(" AND PrAnalysis.AnalysisID=PrAnalysisVariableResult.AnalysisID");
			strBuilder.Append(" AND PrAnalysisVariable.VariableID=PrAnalysisVariableResult.VariableID");
			if(getLatestResults)
			{
				// Keeps only rows of the highest SolutionID in PrSolution.
				strBuilder.Append(" AND PrAnalysis.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
			}

			return strBuilder.ToString();
		}
		public override string GetTableName()
		{
			return "PrAnalysisVariableResult";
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
			primaryColumns[3] = dataTable.Columns["VariableID"];
			dataTable.PrimaryKey = primaryColumns;
		}
	}
}
