/*
 * Loads each capacity's activity with its MinValue and MaxValue, per solution, case, model and
 * period, into a DataSet table named PrCapacity. ReadData then keys the filled table by those ids
 * and CapacityID.
 */
using System.Text;
using System.Data;
using AspenPimsDataSource;

namespace PPimsCharting
{
	public class CapacityDataSrc:AbstractPimsDataSrc
	{
		public CapacityDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{
		}
		public override string GetSelectSQL()
		{
			StringBuilder sbSQL=new StringBuilder(512);
			// Capacities belong to a model, not a node, and carry their own Tag and Description, so
			// no stream join is needed.
			sbSQL.Append("SELECT PrCapacity.SolutionID, PrCapacity.CaseID, PrCapacity.ModelID, PrCapacity.PeriodID, PrCapacity.CapacityID,");
			sbSQL.Append(" PrCapacity.Tag, PrCapacity.Description, PrCapacity.Activity, PrCapacity.MinValue, PrCapacity.MaxValue FROM PrCapacity");
			return sbSQL.ToString();
		}
		public override string GetTableName()
		{
			return "PrCapacity";
		}
		public override void ReadData()
		{
			base.ReadData();
			DataTable tblCapacity=GetDataSet().Tables[GetTableName()];
			// This key has ModelID where the blend tables have NodeID, and Rows.Find takes
			// SolutionID, CaseID, ModelID, PeriodID, CapacityID in that order. Setting the key
			// fails on duplicate or null ids.
			DataColumn[] keys=new DataColumn[5];
			keys[0]=tblCapacity.Columns["SolutionID"];
			keys[1]=tblCapacity.Columns["CaseID"];
			keys[2]=tblCapacity.Columns["ModelID"];
			keys[3]=tblCapacity.Columns["PeriodID"];
			keys[4]=tblCapacity.Columns["CapacityID"];

			tblCapacity.PrimaryKey=keys;
		}
	}
}
