/*
 * Loads sale activity and limits joined with PrStream for report tag and order. ReadData fills the
 * data set through the base class, then keys PrSale on solution, case, node, period, stream and
 * market.
 */
using System.Text;
using System.Data;
using AspenPimsDataSource;


namespace PPimsCharting
{
	public class SaleDataSrc:AbstractPimsDataSrc
	{
		public SaleDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{
		}
		public override string GetSelectSQL()
		{
			StringBuilder sbSQL=new StringBuilder(512);
			sbSQL.Append("SELECT PrSale.SolutionID, PrSale.CaseID, PrSale.PeriodID, PrSale.NodeID, PrSale.StreamID, PrSale.MarketID,");
			sbSQL.Append(" PrSale.Activity, PrSale.MinValue, PrSale.MaxValue, PrStream.ReportTag, PrStream.ReportOrder");
			sbSQL.Append(" FROM PrSale, PrStream WHERE PrSale.SolutionID=PrStream.SolutionID AND PrSale.CaseID=PrStream.CaseID");
			// Implicit inner join: sales without a PrStream row matching all four key columns are
			// dropped.
			sbSQL.Append(" AND PrSale.NodeID=PrStream.NodeID AND PrSale.StreamID=PrStream.StreamID");
			return sbSQL.ToString();
		}
		public override string GetTableName()
		{
			return "PrSale";
		}
		public override void ReadData()
		{
			// Fills the data set before the table lookup below.
			base.ReadData();
			DataTable tblSale=GetDataSet().Tables[GetTableName()];
			DataColumn[] keys=new DataColumn[6];
			keys[0]=tblSale.Columns["SolutionID"];
			keys[1]=tblSale.Columns["CaseID"];
			keys[2]=tblSale.Columns["NodeID"];
			keys[3]=tblSale.Columns["PeriodID"];
			keys[4]=tblSale.Columns["StreamID"];

			// MarketID makes the key unique when one stream sells into several markets in the same
			// period; duplicates on all six columns throw.
			keys[5]=tblSale.Columns["MarketID"];

			tblSale.PrimaryKey=keys;
		}
	}
}
