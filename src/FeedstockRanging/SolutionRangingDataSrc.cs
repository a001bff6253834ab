/*
 * Builds the query for ranging analysis results and keys the table it yields. GetSelectSQL joins
 * the analysis, variable and result tables so each row pairs a variable's name with its activity
 * in one analysis of one solution and case, optionally for the newest solution only. ReadData
 * leaves the loading to the base class, stops if readDataFailed is set, and then makes the loaded
 * table case-sensitive with a four-column primary key.
 */
using AspenPimsDataSource;
using System.Data;
using System.Data.Common;
using System.Text;

namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for SolutionRangingDataSrc.
	/// </summary>
	public class SolutionRangingDataSrc : AbstractPimsDataSrc
	{
		#region constructor
		public SolutionRangingDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{
            
		}

		public SolutionRangingDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection, bool getLatestResults):base(dataObjectFactory, dbConnection, getLatestResults)
		{
            
		}
		#endregion
		#region implement AbstractPimsDataSrc's interfaces
		public override string GetSelectSQL()
		{
            StringBuilder sb = new StringBuilder(512);

            // getLatestResults is passed through the three-argument constructor; with the
            // two-argument one, its value comes from the base class.
            if (getLatestResults)
            {
                sb.Append("SELECT PrAnalysis.SolutionID, PrAnalysis.CaseID, PrAnalysis.AnalysisID, PrAnalysis.AnalysisName,");
                sb.Append(" PrAnalysisVariable.VariableID, PrAnalysisVariable.Name, PrAnalysisVariableResult.Activity");
                sb.Append(" FROM PrAnalysis, PrAnalysisVariable, PrAnalysisVariableResult");
                // Result rows are matched to their analysis on SolutionID, CaseID and AnalysisID
                // and to their variable on SolutionID, CaseID and VariableID.
                sb.Append(" WHERE PrAnalysis.SolutionID=PrAnalysisVariable.SolutionID AND PrAnalysis.CaseID=PrAnalysisVariable.CaseID");
                sb.Append(" AND PrAnalysis.SolutionID=PrAnalysisVariableResult.SolutionID AND PrAnalysis.CaseID=PrAnalysisVariableResult.CaseID");
                sb.Append(" AND PrAnalysis.AnalysisID=PrAnalysisVariableResult.AnalysisID");
                sb.Append(" AND PrAnalysisVariable.VariableID=PrAnalysisVariableResult.VariableID");
                // Keeps only rows of the highest SolutionID in PrSolution; if PrSolution is empty,
                // MAX yields NULL and no row matches. Each fragment starts with a space because
                // the pieces are joined with nothing between them.
                sb.Append(" AND PrAnalysis.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
            }
            else
            {
                // Same query without the solution filter, so results of every stored solution are
                // returned.
                sb.Append("SELECT PrAnalysis.SolutionID, PrAnalysis.CaseID, PrAnalysis.AnalysisID, PrAnalysis.AnalysisName,");
                sb.Append(" PrAnalysisVariable.VariableID, PrAnalysisVariable.Name, PrAnalysisVariableResult.Activity");
                sb.Append(" FROM PrAnalysis, PrAnalysisVariable, PrAnalysisVariableResult");
                sb.Append(" WHERE PrAnalysis.SolutionID=PrAnalysisVariable.SolutionID AND PrAnalysis.CaseID=PrAnalysisVariable.CaseID");
                sb.Append(" AND PrAnalysis.SolutionID=PrAnalysisVariableResult.SolutionID AND PrAnalysis.CaseID=PrAnalysisVariableResult.CaseID");
                sb.Append(" AND PrAnalysis.AnalysisID=PrAnalysisVariableResult.AnalysisID");
                sb.Append(" AND PrAnalysisVariable.VariableID=PrAnalysisVariableResult.VariableID");
            }

			return sb.ToString();
		}
		
		public override void ReadData()
		{
			base.ReadData();
			if(readDataFailed)
				return;

			DataTable resultTable = GetDataTable();

			// We need to consider character cases here because mathem variables could differ from each other
			// just by their case. Therefore, we make the data table case sensitive.
			resultTable.CaseSensitive=true;
			// Setting PrimaryKey throws if two loaded rows share all four of SolutionID, CaseID,
			// AnalysisID and VariableID.
			DataColumn [] PrimaryKeyColumns ={resultTable.Columns["SolutionID"],resultTable.Columns["CaseID"],resultTable.Columns["AnalysisID"],resultTable.Columns["VariableID"]};
			resultTable.PrimaryKey = PrimaryKeyColumns;
		}

		public override string GetTableName()
		{
			return "PrSolutionRangeAnalysis";
		}
		#endregion
	}//end of class
}//end of namespace
