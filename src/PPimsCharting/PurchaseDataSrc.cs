/*
 * Loads purchase activity and limits per solution, case, period, node and stream, joined with
 * PrStream for report tag and order. ReadData fills the data set through the base class, then keys
 * the PrPurchase table on those five columns.
 */
using System.Text;
using System.Data;
using AspenPimsDataSource;

namespace PPimsCharting
{
	public class PurchaseDataSrc:AbstractPimsDataSrc
	{
		public PurchaseDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{
		}
		public override string GetSelectSQL()
		{
			StringBuilder sbSQL=new StringBuilder(512);
			sbSQL.Append("SELECT PrPurchase.SolutionID, PrPurchase.CaseID, PrPurchase.PeriodID, PrPurchase.NodeID, PrPurchase.StreamID,");
			sbSQL.Append(" PrPurchase.Activity, PrPurchase.MinValue, PrPurchase.MaxValue, PrStream.ReportTag, PrStream.ReportOrder");
			// Implicit inner join: purchases whose stream has no PrStream row on all four keys are
			// dropped.
			sbSQL.Append(" FROM PrPurchase, PrStream WHERE PrPurchase.SolutionID=PrStream.SolutionID AND PrPurchase.CaseID=PrStream.CaseID");
			sbSQL.Append(" AND PrPurchase.NodeID=PrStream.NodeID AND PrPurchase.StreamID=PrStream.StreamID");
			return sbSQL.ToString();
		}
		public override string GetTableName()
		{
			return "PrPurchase";
		}
		public override void ReadData()
		{
			// Fills the data set before the table is looked up by name below.
			base.ReadData();
			DataTable tblPurchase=GetDataSet().Tables[GetTableName()];
			DataColumn[] keys=new DataColumn[5];
			keys[0]=tblPurchase.Columns["SolutionID"];
			keys[1]=tblPurchase.Columns["CaseID"];
			keys[2]=tblPurchase.Columns["NodeID"];
			keys[3]=tblPurchase.Columns["PeriodID"];
			keys[4]=tblPurchase.Columns["StreamID"];

			// Throws if two loaded rows share the same five key values.
			tblPurchase.PrimaryKey=keys;
		}
	}
}
