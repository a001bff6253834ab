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
			// One row per blend and period, with the blend's total volume and weight.
			sbSQL.Append("SELECT PrBlendVolume.SolutionID, PrBlendVolume.CaseID, PrBlendVolume.PeriodID, PrBlendVolume.NodeID, PrBlendVolume.BlendID,");
			sbSQL.Append(" PrBlendVolume.VolActivity, PrBlendVolume.WgtActivity FROM PrBlendVolume");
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
			DataColumn[] keys=new DataColumn[5];
			keys[0]=tblBlendVolume.Columns["SolutionID"];
			keys[1]=tblBlendVolume.Columns["CaseID"];
			keys[2]=tblBlendVolume.Columns["NodeID"];
			keys[3]=tblBlendVolume.Columns["PeriodID"];
			keys[4]=tblBlendVolume.Columns["BlendID"];

			tblBlendVolume.PrimaryKey=keys;
		}
	}
}
