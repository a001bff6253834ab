/*
 * Checks the data sources against the sample database. Each source is built the way the windows
 * build one: by reflection, on an OLE DB factory and a Jet connection, with an optional
 * latest-results flag, and then read. Its DataTable is checked for its primary key columns, for
 * filtering down to the newest solution, and for row counts on copies of the sample changed by
 * SQL. The last tests cover a dropped table and a database file that does not exist.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using AspenPimsDataSource;
using Aspentech.SupplyChain.PIMS.PimsDoctor.DataSource;
using PPimsCharting;
using Xunit;

namespace FeedstockRanging.Tests
{
	public class DataSourceTests
	{
		// The highest SolutionID in the sample's PrSolution.
		private const int NewestSolution = 5;

		/// <summary>
		/// Subclass used only to expose the base class's protected readDataFailed flag, which a
		/// failed read leaves set.
		/// </summary>
		private class GoalProgrammingProbe : GoalProgrammingDataSrc
		{
			/// <summary>
			/// Takes just the factory and connection, so Read must be given no extra arguments for
			/// this type.
			/// </summary>
			public GoalProgrammingProbe(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
				: base(dataObjectFactory, dbConnection)
			{
			}

			public bool ReadDataFailed
			{
				get { return readDataFailed; }
			}
		}

		/// <summary>
		/// Creates a data source the way the windows do, on a connection from the Jet connection
		/// string, and reads it.
		/// </summary>
		private static AbstractPimsDataSrc Read(Type type, string dbPath, params object[] getLatestResults)
		{
			OleDbDataObjectFactory factory = new OleDbDataObjectFactory();
			IDbConnection connection = factory.CreateDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath);
			// Any extra arguments follow the factory and connection. Activator.CreateInstance
			// picks the constructor that matches this list, so passing true or false selects the
			// overload that takes the latest-results flag, and passing nothing needs a
			// two-parameter constructor.
			object[] arguments = new object[] { factory, connection }.Concat(getLatestResults).ToArray();
			AbstractPimsDataSrc source = (AbstractPimsDataSrc)Activator.CreateInstance(type, arguments);
			// ReadData fills the table that GetDataTable returns afterwards.
			source.ReadData();
			return source;
		}

		[Theory]
		[InlineData(typeof(SolutionRangingDataSrc), "SolutionID,CaseID,AnalysisID,VariableID")]
		[InlineData(typeof(SolRangingDisplayDataSrc), "SolutionID,CaseID,AnalysisID,DisplayID")]
		[InlineData(typeof(RangeAnalysisDataSrc), "SolutionID,CaseID")]
		[InlineData(typeof(ParametricsDataSrc), "SolutionID,CaseID")]
		[InlineData(typeof(ParametricsObjectDataSrc), "SolutionID,VariableID,Value,XprodValue,CaseID")]
		[InlineData(typeof(ParametricsResultDataSrc), "SolutionID,VariableID,Value,DisplayID,XprodValue,CaseID")]
		[InlineData(typeof(GoalProgrammingDataSrc), "SolutionID,CaseID")]
		[InlineData(typeof(GoalProgrammingVarResultDataSrc), "SolutionID,CaseID,AnalysisID,VariableID")]
		[InlineData(typeof(GoalProgrammingDispResultDataSrc), "SolutionID,CaseID,AnalysisID,DisplayID")]
		[InlineData(typeof(ShortcutDistillDataSrc), "SolutionID,CaseID")]
		[InlineData(typeof(ScdUnitDataSrc), "SolutionID,CaseID,UnitID")]
		[InlineData(typeof(ScdCutDataSrc), "SolutionID,CaseID,UnitID,CutID")]
		[InlineData(typeof(ScdCutTbpDataSrc), "SolutionID,CaseID,UnitID,CutID,SequenceID")]
		[InlineData(typeof(ScdQualityDataSrc), "SolutionID,CaseID,QualityID")]
		[InlineData(typeof(ScdCutControlDataSrc), "SolutionID,CaseID,UnitID,CutID,QualityID")]
		[InlineData(typeof(ScdUnitTbpDataSrc), "SolutionID,CaseID,UnitID,SequenceID")]
		[InlineData(typeof(ScdCutQualDataSrc), "SolutionID,CaseID,UnitID,CutID,QualityID")]
		[InlineData(typeof(ScdChargeDataSrc), "SolutionID,CaseID,UnitID,SequenceID")]
		[InlineData(typeof(PurchaseDataSrc), "SolutionID,CaseID,NodeID,PeriodID,StreamID")]
		[InlineData(typeof(SaleDataSrc), "SolutionID,CaseID,NodeID,PeriodID,StreamID,MarketID")]
		[InlineData(typeof(InventoryDataSrc), "SolutionID,CaseID,NodeID,PeriodID,StreamID")]
		[InlineData(typeof(CapacityDataSrc), "SolutionID,CaseID,ModelID,PeriodID,CapacityID")]
		[InlineData(typeof(BlendRecipeDataSrc), "SolutionID,CaseID,NodeID,PeriodID,BlendID,StreamID")]
		[InlineData(typeof(BlendVolumeDataSrc), "SolutionID,CaseID,NodeID,PeriodID,StreamID")]
		[InlineData(typeof(StreamDataSrc), "SolutionID,CaseID,NodeID,StreamID")]
		[InlineData(typeof(PimsCaseDataSrc), "")]
		[InlineData(typeof(KPISolutionModelDataSrc), "")]
		[InlineData(typeof(KPIModelDataSrc), "")]
		[InlineData(typeof(KPIDepotDataSrc), "")]
		[InlineData(typeof(KPIPeriodDataSrc), "")]
		public void ReadsSampleDatabaseWithItsKey(Type type, string key)
		{
			// The two-argument constructor is used, so every type listed here needs one.
			DataTable table = Read(type, SampleDatabase.Path).GetDataTable();

			Assert.NotEmpty(table.Rows);
			// Key columns are compared in order. Sources without a primary key give an empty
			// array, which joins to "" and matches the empty InlineData strings.
			Assert.Equal(key, string.Join(",", table.PrimaryKey.Select(column => column.ColumnName)));
		}

		[Theory]
		[InlineData(typeof(SolutionRangingDataSrc))]
		[InlineData(typeof(SolRangingDisplayDataSrc))]
		[InlineData(typeof(RangeAnalysisDataSrc))]
		[InlineData(typeof(ParametricsDataSrc))]
		[InlineData(typeof(ParametricsObjectDataSrc))]
		[InlineData(typeof(ParametricsResultDataSrc))]
		[InlineData(typeof(GoalProgrammingDataSrc))]
		[InlineData(typeof(GoalProgrammingVarResultDataSrc))]
		[InlineData(typeof(GoalProgrammingDispResultDataSrc))]
		public void LatestResultsKeepOnlyTheNewestSolution(Type type)
		{
			// false reads every solution and true only the newest, by way of the latest-results
			// constructor argument.
			DataTable all = Read(type, SampleDatabase.Path, false).GetDataTable();
			DataTable latest = Read(type, SampleDatabase.Path, true).GetDataTable();

			// Makes sure the sample holds older solutions, so the check on the latest read that
			// follows cannot pass for lack of data.
			Assert.NotEmpty(all.Select("SolutionID<>" + NewestSolution));
			Assert.Empty(latest.Select("SolutionID<>" + NewestSolution));
			// Equal counts show the latest read drops no row of the newest solution, on top of
			// dropping all the others.
			Assert.Equal(all.Select("SolutionID=" + NewestSolution).Length, latest.Rows.Count);
		}

		// An analysis row without its solution-analysis row, an entry table with a row per analysis
		// of a case, and a second case of a solution ranging the same parameter over the same steps.
		[Theory]
		[InlineData(typeof(GoalProgrammingDataSrc), "DELETE FROM PrSolutionAnalysis WHERE SolutionID = 4", "SolutionID=4 AND CaseID=1", 1)]
		[InlineData(typeof(ParametricsDataSrc), "DELETE FROM PrSolutionAnalysis WHERE SolutionID = 1", "SolutionID=1 AND CaseID=2", 1)]
		[InlineData(typeof(ParametricsDataSrc), "INSERT INTO PrParametricAnalysis VALUES (5, 2)", "SolutionID=5 AND CaseID=2", 1)]
		[InlineData(typeof(ParametricsObjectDataSrc), "INSERT INTO PrParaObj SELECT SolutionID, 3, VariableID, GroupID, Name, Description,"
			+ " ValueBegin, ValueDelta, ValueEnd, Type, XprodID FROM PrParaObj WHERE SolutionID = 5;"
			+ " INSERT INTO PrParaResult SELECT SolutionID, 3, VariableID, Value, Activity, XprodValue FROM PrParaResult WHERE SolutionID = 5",
			"SolutionID=5 AND CaseID=3", 10)]
		[InlineData(typeof(ParametricsResultDataSrc), "INSERT INTO PrDisplay SELECT SolutionID, 3, DisplayID, Name, Description FROM PrDisplay"
			+ " WHERE SolutionID = 5 AND CaseID = 2; INSERT INTO PrDisplayResult SELECT SolutionID, 3, DisplayID, VariableID, Value, Activity,"
			+ " MarginalValue, XprodID, XprodValue FROM PrDisplayResult WHERE SolutionID = 5", "SolutionID=5 AND CaseID=3", 20)]
		public void ReadKeepsEachAnalysedCaseOnceUnderItsKey(Type type, string change, string filter, int rows)
		{
			// CreateCopy applies the change to a private copy, so the shared sample stays
			// unchanged for the other tests.
			DataTable table = Read(type, SampleDatabase.CreateCopy(change)).GetDataTable();

			// The filter picks out one case. Its count shows whether the read lost, doubled or
			// kept that case's rows after the change; 10 and 20 are the counts expected for the
			// copied case 3.
			Assert.Equal(rows, table.Select(filter).Length);
		}

		[Fact]
		public void MissingTableLeavesNoDataTable()
		{
			// The copy lacks the table this source reads. ReadData returns without throwing, so
			// the failure shows only in the flag and in the table.
			GoalProgrammingProbe source = (GoalProgrammingProbe)Read(typeof(GoalProgrammingProbe), SampleDatabase.CreateCopy("DROP TABLE PrGoalAnalysis"));

			Assert.True(source.ReadDataFailed);
			// A failed read gives a null table, not an empty one, so callers must check for null.
			Assert.Null(source.GetDataTable());
		}

		[Fact]
		public void MissingDatabaseFileFailsToOpen()
		{
			// A random name in the temp folder makes sure no file with this path exists before the
			// test.
			string dbPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".mdb");
			FeedstockRangingAnalyzer analyzer = new FeedstockRangingAnalyzer();
			analyzer.DatabasePath = dbPath;

			// Show only gets as far as opening the connection, and that open throws a DbException
			// for a missing file.
			Assert.ThrowsAny<DbException>(() => analyzer.Show("Feedstock", true));
			// Proves the failed open left no database file behind.
			Assert.False(File.Exists(dbPath));
		}
	}
}
