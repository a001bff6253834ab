/*
 * Loads the total volume and weight activity of each blended stream, per solution, case, period
 * and node, into a DataSet table named PrBlendVolume, with the stream's ReportTag. Once
 * base.ReadData has filled the table, ReadData keys it by its five ids.
 */
using System.Text;
using System.Data;
using AspenPimsDataSource;

namespace PPimsCharting
{
	public class BlendVolumeDataSrc:AbstractPimsDataSrc
	{
		public BlendVolumeDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{
		}
		public override string GetSelectSQL()
		{
			StringBuilder sbSQL=new StringBuilder(512);
			// One row per blended product stream and period, with its total volume and weight; the
			// join brings the stream's ReportTag.
			sbSQL.Append("SELECT PrBlendVolume.SolutionID, PrBlendVolume.CaseID, PrBlendVolume.PeriodID, PrBlendVolume.NodeID, PrBlendVolume.StreamID,");
			sbSQL.Append(" PrBlendVolume.VolActivity, PrBlendVolume.WgtActivity, PrStream.ReportTag");
			// The join does not match on PeriodID, so one PrStream row gives the same ReportTag in
			// every period of a stream.
			sbSQL.Append(" FROM PrBlendVolume, PrStream WHERE PrBlendVolume.SolutionID=PrStream.SolutionID AND PrBlendVolume.CaseID=PrStream.CaseID");
			sbSQL.Append(" AND PrBlendVolume.NodeID=PrStream.NodeID AND PrBlendVolume.StreamID=PrStream.StreamID");
			return sbSQL.ToString();
		}
		public override string GetTableName()
		{
			return "PrBlendVolume";
		}
		public override void ReadData()
		{
			base.ReadData();
			DataTable tblBlendVolume=GetDataSet().Tables[GetTableName()];
			// Rows.Find takes the values in this order: SolutionID, CaseID, NodeID, PeriodID,
			// StreamID. Setting the key fails on duplicate or null ids.
			DataColumn[] keys=new DataColumn[5];
			keys[0]=tblBlendVolume.Columns["SolutionID"];
			keys[1]=tblBlendVolume.Columns["CaseID"];
			keys[2]=tblBlendVolume.Columns["NodeID"];
			keys[3]=tblBlendVolume.Columns["PeriodID"];
			keys[4]=tblBlendVolume.Columns["StreamID"];

			tblBlendVolume.PrimaryKey=keys;
		}
	}
}
