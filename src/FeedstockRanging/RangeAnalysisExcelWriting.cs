using System.Data;
using AspenPimsDataSource;

namespace FeedstockRanging
{
    /// <summary>
    /// Writes the ranging results of one solution and case to a workbook beside the database:
    /// each analysis's variable activities and display values.
    /// </summary>
    public class RangeAnalysisExcelWriting
    {
        private AnalysisExcelWriting excelWriter;

        public RangeAnalysisExcelWriting(IDbConnection dbConnection, OleDbDataObjectFactory dataObjectFactory, string dbPath, string modelName)
        {
            excelWriter = new AnalysisExcelWriting(new RangeAnalysisDataSrc(dataObjectFactory, dbConnection),
                new SolutionRangingDataSrc(dataObjectFactory, dbConnection),
                new SolRangingDisplayDataSrc(dataObjectFactory, dbConnection), dbPath, modelName, "Ranging");
        }

        /// <summary>
        /// rangeType is a RangeTypeID (IterationType); a case ranged another way writes nothing.
        /// </summary>
        public void OutputToExcelSheet(int solID, int caseID, string outputExt, int rangeType)
        {
            excelWriter.OutputToExcelSheet(solID, caseID, outputExt, " AND RangeTypeID=" + rangeType);
        }
    }
}
