/*
 * Data source for the PrParametricAnalysis table. It supplies SQL that lists each solution and
 * case pair with description, case description and model name from PrSolutionAnalysis. After the
 * base class reads the data, it sets SolutionID and CaseID as the table's primary key. Both
 * constructors only forward to the base class.
 */
using System.Data;
using System.Text;
using AspenPimsDataSource;

namespace FeedstockRanging
{
	public class ParametricsDataSrc : AbstractPimsDataSrc
	{
		public ParametricsDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) 
			: base(dataObjectFactory, dbConnection)
		{
		}

		public ParametricsDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection, bool getLatestResults) 
			: base(dataObjectFactory, dbConnection, getLatestResults)
		{
		}

		/// <summary>
		/// The right join keeps every PrParametricAnalysis pair once, keyed by its own ids; with
		/// getLatestResults only the highest solution id is read.
		/// </summary>
		public override string GetSelectSQL()
		{
			StringBuilder sb = new StringBuilder(512);

			sb.Append("SELECT DISTINCT PrParametricAnalysis.SolutionID, PrParametricAnalysis.CaseID, PrSolutionAnalysis.Description,");
			sb.Append(" PrSolutionAnalysis.CaseDescription, PrSolutionAnalysis.ModelName FROM PrSolutionAnalysis RIGHT JOIN PrParametricAnalysis");
			sb.Append(" ON (PrSolutionAnalysis.SolutionID=PrParametricAnalysis.SolutionID)");
			sb.Append(" AND (PrSolutionAnalysis.CaseID=PrParametricAnalysis.CaseID)");
            if (this.getLatestResults)
            {
                sb.Append(" WHERE PrParametricAnalysis.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
            }
			// Rows come out ordered by solution and then case, and ParametricAnalysisGroup builds
			// its tree in this row order.
			sb.Append(" ORDER BY PrParametricAnalysis.SolutionID, PrParametricAnalysis.CaseID");
			return sb.ToString();
		}

		public override string GetTableName()
		{
			return "PrParametricAnalysis";
		}

		public override void ReadData()
		{
			base.ReadData();

			// A failed base read returns before any key is set.
			if (readDataFailed)
			{
				return;
			}

			DataTable table = GetDataTable();
			DataColumn[] primaryKeys = new DataColumn[2];
			primaryKeys[0] = table.Columns["SolutionID"];
			primaryKeys[1] = table.Columns["CaseID"];
			// SolutionID and CaseID form the key; DISTINCT keeps each pair once.
			table.PrimaryKey = primaryKeys;
		}
	}
}
