/*
 * Loads inventory rows per solution, case, period, node and stream, joined with PrStream for each
 * stream's report tag and order. ReadData lets the base class fill the data set, then finds the
 * table by GetTableName and gives it a five-column primary key.
 */
using System.Text;
using System.Data;
using AspenPimsDataSource;

namespace PPimsCharting
{
	public class InventoryDataSrc:AbstractPimsDataSrc
	{
		public InventoryDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{

		}
		public override string GetSelectSQL()
		{
			StringBuilder sbSQL=new StringBuilder(512);
			sbSQL.Append("SELECT PrInventory.SolutionID, PrInventory.CaseID, PrInventory.PeriodID, PrInventory.NodeID, PrInventory.StreamID,");
			sbSQL.Append(" PrInventory.Opening, PrInventory.Closing, PrInventory.Target, PrInventory.MinValue, PrInventory.MaxValue, PrStream.ReportTag, PrStream.ReportOrder");
			// Implicit inner join: inventory rows with no PrStream row matching all four key
			// columns are left out.
			sbSQL.Append(" FROM PrInventory, PrStream WHERE PrInventory.SolutionID=PrStream.SolutionID AND PrInventory.CaseID=PrStream.CaseID");
			sbSQL.Append(" AND PrInventory.NodeID=PrStream.NodeID AND PrInventory.StreamID=PrStream.StreamID");
			return sbSQL.ToString();
		}
		public override string GetTableName()
		{
			return "PrInventory";
		}
		public override void ReadData()
		{
			// Must run first, since the table is looked up in the data set afterwards.
			base.ReadData();
			DataTable tblInventory=GetDataSet().Tables[GetTableName()];
			DataColumn[] keys=new DataColumn[5];
			keys[0]=tblInventory.Columns["SolutionID"];
			keys[1]=tblInventory.Columns["CaseID"];
			keys[2]=tblInventory.Columns["NodeID"];
			keys[3]=tblInventory.Columns["PeriodID"];
			keys[4]=tblInventory.Columns["StreamID"];

			// Setting the key throws if the loaded rows repeat a key combination.
			tblInventory.PrimaryKey=keys;
		}

	}
}
