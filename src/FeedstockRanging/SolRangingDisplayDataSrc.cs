/*
 * Supplies the ranging display results table, PrSolRangeDisplay. It joins analyses, displays and
 * display results on their shared IDs and keys the loaded rows by solution, case, analysis and
 * display. When getLatestResults is set, the query is limited to the highest solution ID.
 */
using System.Data;
using System.Text;


using AspenPimsDataSource;

//**********************************************************************************
//
//  SolRangingDisplayDataSrc Class
//  This class is a data source rangingDisplay node 
//  which is derived from AbstractPimsDataSrc class.
//
//**********************************************************************************
namespace FeedstockRanging
{
    /// <summary>
    /// The name returned by GetTableName is the key under which SolutionAnalysisDataSrcs stores and
    /// finds this source.
    /// </summary>
    public class SolRangingDisplayDataSrc : AbstractPimsDataSrc
    {
        public SolRangingDisplayDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
            : base(dataObjectFactory, dbConnection)
        {
        }
        //=====================================
        public SolRangingDisplayDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection,
                                        bool getLatestResults)
            : base(dataObjectFactory, dbConnection, getLatestResults)
        {
        }
        //=====================================
        public override string GetSelectSQL()
        {
            // Both branches build the same join over PrAnalysis, PrDisplay and
            // PrAnalysisDisplayResult, matching SolutionID, CaseID, AnalysisID and DisplayID. The
            // only difference is the extra filter for the latest solution.
            StringBuilder sqlSelection = new StringBuilder(512);
            if (getLatestResults)
            {
                sqlSelection.Append("SELECT PrAnalysis.SolutionID, PrAnalysis.CaseID, PrAnalysis.AnalysisID, PrAnalysis.AnalysisName,");
                sqlSelection.Append(" PrDisplay.DisplayID, PrDisplay.Name, PrAnalysisDisplayResult.Activity");
                sqlSelection.Append(" FROM PrAnalysis, PrDisplay, PrAnalysisDisplayResult");
                sqlSelection.Append(" WHERE PrAnalysis.SolutionID=PrDisplay.SolutionID AND PrAnalysis.CaseID=PrDisplay.CaseID");
                sqlSelection.Append(" AND PrAnalysis.SolutionID=PrAnalysisDisplayResult.SolutionID AND PrAnalysis.CaseID=PrAnalysisDisplayResult.CaseID");
                sqlSelection.Append(" AND PrAnalysis.AnalysisID=PrAnalysisDisplayResult.AnalysisID");
                sqlSelection.Append(" AND PrDisplay.DisplayID=PrAnalysisDisplayResult.DisplayID");
                // The subquery picks the largest SolutionID in PrSolution, so only rows of that
                // solution are returned.
                sqlSelection.Append(" AND PrAnalysis.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
            }
            else
            {
                sqlSelection.Append("SELECT PrAnalysis.SolutionID, PrAnalysis.CaseID, PrAnalysis.AnalysisID, PrAnalysis.AnalysisName,");
                sqlSelection.Append(" PrDisplay.DisplayID, PrDisplay.Name, PrAnalysisDisplayResult.Activity");
                sqlSelection.Append(" FROM PrAnalysis, PrDisplay, PrAnalysisDisplayResult");
                sqlSelection.Append(" WHERE PrAnalysis.SolutionID=PrDisplay.SolutionID AND PrAnalysis.CaseID=PrDisplay.CaseID");
                sqlSelection.Append(" AND PrAnalysis.SolutionID=PrAnalysisDisplayResult.SolutionID AND PrAnalysis.CaseID=PrAnalysisDisplayResult.CaseID");
                sqlSelection.Append(" AND PrAnalysis.AnalysisID=PrAnalysisDisplayResult.AnalysisID");
                sqlSelection.Append(" AND PrDisplay.DisplayID=PrAnalysisDisplayResult.DisplayID");
            }
            return sqlSelection.ToString();
        }
        //=====================================
        public override void ReadData()
        {
            // The base class fills the table and sets readDataFailed; without this guard a failed
            // read would leave no table to key.
            base.ReadData();
            if (readDataFailed) return;
            DataTable table = GetDataTable();
            // Makes string comparisons in later Select and Find calls on this table case
            // sensitive.
            table.CaseSensitive = true;
            DataColumn[] keys = new DataColumn[4];
            keys[0] = table.Columns["SolutionID"];
            keys[1] = table.Columns["CaseID"];
            keys[2] = table.Columns["AnalysisID"];
            keys[3] = table.Columns["DisplayID"];
            // Setting the primary key requires every row to have a unique, non-null combination of
            // these four IDs. Rows can then be looked up by all four values.
            table.PrimaryKey = keys;
        }
        //=====================================
        public override string GetTableName()
        {
            return "PrSolRangeDisplay";
        }
    }
}
