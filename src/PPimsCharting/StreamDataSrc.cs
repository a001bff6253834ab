/*
 * Loads every PrStream row with its report tag, description, order and liquid conversion. ReadData
 * fills the data set through the base class, then keys the table on solution, case, node and
 * stream.
 */
using System.Text;
using System.Data;
using AspenPimsDataSource;

namespace PPimsCharting
{
	public class StreamDataSrc:AbstractPimsDataSrc
	{
		public StreamDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{
		}

		public override string GetSelectSQL()
		{
			StringBuilder sbSQL=new StringBuilder(512);
			sbSQL.Append("SELECT PrStream.SolutionID, PrStream.CaseID, PrStream.NodeID, PrStream.StreamID,");
			// No join or filter, so all streams for all solutions and cases are read.
			sbSQL.Append(" PrStream.ReportTag, PrStream.Description, PrStream.ReportOrder, PrStream.LiquidConversion FROM PrStream");
			return sbSQL.ToString();
		}
		public override string GetTableName()
		{
			return "PrStream";
		}
		public override void ReadData()
		{
			// Fills the data set before the table is looked up by name.
			base.ReadData();
			DataTable tblStream=GetDataSet().Tables[GetTableName()];
			DataColumn[] keys=new DataColumn[4];
			keys[0]=tblStream.Columns["SolutionID"];
			keys[1]=tblStream.Columns["CaseID"];
			keys[2]=tblStream.Columns["NodeID"];
			keys[3]=tblStream.Columns["StreamID"];

			// No PeriodID in this key, so each stream appears once per solution, case and node; a
			// repeat throws.
			tblStream.PrimaryKey=keys;
		}
	}
}
