// Stand-in for the outside PimsDoctor library's data sources that the charting window reads: the
// cases, solutions, models, depots and periods of the results database.
using System.Data;
using AspenPimsDataSource;

namespace Aspentech.SupplyChain.PIMS.PimsDoctor.DataSource
{
    /// <summary>The cases of each solution.</summary>
    public class PimsCaseDataSrc : AbstractPimsDataSrc
    {
        public PimsCaseDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
            : base(dataObjectFactory, dbConnection)
        {
        }

        public override string GetSelectSQL()
        {
            return "SELECT PrCase.SolutionID, PrCase.CaseID, PrCase.Description FROM PrCase";
        }

        public override string GetTableName()
        {
            return "PrCase";
        }
    }

    /// <summary>The solutions with the time each was written.</summary>
    public class KPISolutionModelDataSrc : AbstractPimsDataSrc
    {
        public KPISolutionModelDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
            : base(dataObjectFactory, dbConnection)
        {
        }

        public override string GetSelectSQL()
        {
            return "SELECT PrSolution.SolutionID, PrSolution.DateTime FROM PrSolution";
        }

        public override string GetTableName()
        {
            return "PrSolution";
        }
    }

    /// <summary>The production models of each solution.</summary>
    public class KPIModelDataSrc : AbstractPimsDataSrc
    {
        public KPIModelDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
            : base(dataObjectFactory, dbConnection)
        {
        }

        public override string GetSelectSQL()
        {
            return "SELECT PrModel.SolutionID, PrModel.ModelID, PrModel.ModelName FROM PrModel";
        }

        public override string GetTableName()
        {
            return "PrModel";
        }
    }

    /// <summary>The depots of each solution.</summary>
    public class KPIDepotDataSrc : AbstractPimsDataSrc
    {
        public KPIDepotDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
            : base(dataObjectFactory, dbConnection)
        {
        }

        public override string GetSelectSQL()
        {
            return "SELECT PrDepot.SolutionID, PrDepot.DepotID, PrDepot.Description FROM PrDepot";
        }

        public override string GetTableName()
        {
            return "PrDepot";
        }
    }

    /// <summary>The periods of each case.</summary>
    public class KPIPeriodDataSrc : AbstractPimsDataSrc
    {
        public KPIPeriodDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
            : base(dataObjectFactory, dbConnection)
        {
        }

        public override string GetSelectSQL()
        {
            return "SELECT PrPeriod.SolutionID, PrPeriod.CaseID, PrPeriod.PeriodID, PrPeriod.Description FROM PrPeriod";
        }

        public override string GetTableName()
        {
            return "PrPeriod";
        }
    }
}
