/*
 * Loads the volume and weight activity of each component stream in each blend, per solution, case,
 * period and node, into a DataSet table named PrBlendRecipe, with the stream's ReportTag. ReadData
 * lets base.ReadData fill the table first and only then keys it, so rows can be found by their six
 * ids.
 */
using System.Text;
using System.Data;
using AspenPimsDataSource;

namespace PPimsCharting
{
	public class BlendRecipeDataSrc:AbstractPimsDataSrc
	{
		public BlendRecipeDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection):base(dataObjectFactory, dbConnection)
		{
		}
		public override string GetSelectSQL()
		{
			StringBuilder sbSQL=new StringBuilder(512);
			// One row per blend, component stream and period; the join brings the component
			// stream's ReportTag.
			sbSQL.Append("SELECT PrBlendRecipe.SolutionID, PrBlendRecipe.CaseID, PrBlendRecipe.PeriodID, PrBlendRecipe.NodeID, PrBlendRecipe.BlendID,");
			sbSQL.Append(" PrBlendRecipe.StreamID, PrBlendRecipe.VolActivity, PrBlendRecipe.WgtActivity, PrStream.ReportTag");
			// This is an inner join, so a recipe row is left out when its stream has no PrStream
			// row in the same solution, case and node.
			sbSQL.Append(" FROM PrBlendRecipe, PrStream WHERE PrBlendRecipe.SolutionID=PrStream.SolutionID AND PrBlendRecipe.CaseID=PrStream.CaseID");
			sbSQL.Append(" AND PrBlendRecipe.NodeID=PrStream.NodeID AND PrBlendRecipe.StreamID=PrStream.StreamID");
			return sbSQL.ToString();
		}
		public override string GetTableName()
		{
			return "PrBlendRecipe";
		}
		public override void ReadData()
		{
			base.ReadData();
			DataTable tblBlendRecipe=GetDataSet().Tables[GetTableName()];
			// The key order differs from the SELECT order, so Rows.Find must get its values as
			// SolutionID, CaseID, NodeID, PeriodID, BlendID, StreamID.
			DataColumn[] keys=new DataColumn[6];
			keys[0]=tblBlendRecipe.Columns["SolutionID"];
			keys[1]=tblBlendRecipe.Columns["CaseID"];
			keys[2]=tblBlendRecipe.Columns["NodeID"];
			keys[3]=tblBlendRecipe.Columns["PeriodID"];
			keys[4]=tblBlendRecipe.Columns["BlendID"];
			keys[5]=tblBlendRecipe.Columns["StreamID"];

			// Setting the key fails if two rows share all six values or if any of these columns
			// holds a null.
			tblBlendRecipe.PrimaryKey=keys;
		}
	}
}
