using System.Collections;
using System.Data;
using System.Drawing.Drawing2D;
using System.Linq;
using AspenPimsDataSource;
using SimpleCharting;
using Xunit;

namespace FeedstockRanging.Tests
{
	/// <summary>
	/// The chart viewers as the window drives them: sources read from the sample database and
	/// registered with SolutionAnalysisDataSrcs, then CreateViewControl and ViewData; each test
	/// checks the values the viewer handed the chart.
	/// </summary>
	public class ChartViewerTests
	{
		private readonly OleDbDataObjectFactory factory = new OleDbDataObjectFactory();
		private IDbConnection connection;

		public ChartViewerTests()
		{
			// Each test starts as a newly opened window does: default chart settings, and a registry
			// (process-wide, first source per table wins) holding only the sources the test reads.
			SettingHandle.CloneSetting(new ChartSetting());
			SampleDatabase.ClearDataSources();
			connection = factory.CreateDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SampleDatabase.Path);
		}

		/// <summary>Points the sources made after it at a private copy of the sample with a change.</summary>
		private void UseCopy(string change)
		{
			connection = factory.CreateDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SampleDatabase.CreateCopy(change));
		}

		private static void Register(params AbstractPimsDataSrc[] sources)
		{
			foreach (AbstractPimsDataSrc source in sources)
			{
				source.ReadData();
				SolutionAnalysisDataSrcs.AddDataSource(source);
			}
		}

		private static SChart Show(AbstractChartDataViewer viewer)
		{
			SChart chart = (SChart)viewer.CreateViewControl();
			viewer.ViewData(chart);
			return chart;
		}

		/// <summary>
		/// The viewers of the sample's one feedstock ranging case (solution 5): feedstocks ANS, ARL,
		/// BRT, WTI over the cases !Base, MAX ANS, MAX BRT, MIN ANS, MIN BRT.
		/// </summary>
		private IDataCategory[] FeedstockRangingViewers()
		{
			Register(new RangeAnalysisDataSrc(factory, connection, false), new SolutionRangingDataSrc(factory, connection, false),
				new SolRangingDisplayDataSrc(factory, connection, false));
			RangeAnalysisSubGroup group = new RangeAnalysisSubGroup("Feedstock");
			group.SpawnChildren("Feedstock");
			return ((SolutionCaseGroup)group.Children.Single()).Children;
		}

		[Fact]
		public void RangingChartShowsEachFeedstocksLowHighAndBaseShareOfItsCaseTotal()
		{
			// The percent chart is made before the total one.
			SChart sChart = Show(FeedstockRangingViewers().OfType<SolutionRangingDataViewer>().First());
			StockChart chart = (StockChart)sChart.GetCharts().Cast<AbstractChart>().Single();

			// ANS: 55 of 200 in MIN ANS, 110 of 201.5 in MAX ANS, 80 of 200 in the base case.
			Assert.Equal("ANS", sChart.GetAxis(0, false).GetLabelText(0));
			Assert.Equal(55 / 200.0, chart.GetData(1, 0), 9);
			Assert.Equal(110 / 201.5, chart.GetData(2, 0), 9);
			Assert.Equal(80 / 200.0, chart.GetData(3, 0), 9);
		}

		[Fact]
		public void RangingChartsTotalEveryCaseWhenTheFirstFeedstockLacksOne()
		{
			// ANS, the first feedstock by name, has no activity in MAX BRT, whose total is then
			// 85 + 33 + 15.
			UseCopy("UPDATE PrAnalysisVariableResult SET Activity = NULL WHERE SolutionID = 5 AND AnalysisID = 4 AND VariableID = 0");
			IDataCategory[] viewers = FeedstockRangingViewers();
			SingleChart[] indices = ((ComboBlockChart)Show(viewers.OfType<SolutionIndiceDataViewer>().Single()).GetCharts()[0]).GetSingleChartList();
			StockChart ranging = (StockChart)Show(viewers.OfType<SolutionRangingDataViewer>().First()).GetCharts().Cast<AbstractChart>().Single();

			// BRT, the third: base share 60 of 200; its highest, 85 in MAX BRT, is a share of 133 in
			// that case and of 200 against the base total.
			Assert.Equal(85 / 133.0, ranging.GetData(2, 2), 9);
			Assert.Equal((85 / 200.0 - 0.3) / (1 - 0.3), indices[1].GetData(0, 2), 9);
		}

		[Fact]
		public void AllocationChartStacksFeedstockSharesToAWholeForEachCase()
		{
			SChart sChart = Show(FeedstockRangingViewers().OfType<SolutionAllocationDataViewer>().First());
			SingleChart[] feedstocks = ((ComboBlockChart)sChart.GetCharts()[0]).GetSingleChartList();

			Assert.Equal(new[] { "ANS", "ARL", "BRT", "WTI" }, feedstocks.Select(f => f.LegendText));
			for (int block = 0; block < 5; block++)
			{
				Assert.Equal(1.0, feedstocks.Sum(f => f.GetData(0, block)), 9);
			}
			Assert.Equal("!Base", sChart.GetAxis(0, false).GetLabelText(0));
			Assert.Equal(80 / 200.0, feedstocks[0].GetData(0, 0), 9);
		}

		[Fact]
		public void IndicesChartShowsFlexibilityAndUtilityOfEachFeedstock()
		{
			SChart sChart = Show(FeedstockRangingViewers().OfType<SolutionIndiceDataViewer>().Single());
			SingleChart[] indices = ((ComboBlockChart)sChart.GetCharts()[0]).GetSingleChartList();

			// ANS against the base total 200: base share 0.4, lowest 0.275, highest 0.55.
			Assert.Equal("ANS", sChart.GetAxis(0, false).GetLabelText(0));
			Assert.Equal((0.4 - 0.275) / 0.4, indices[0].GetData(0, 0), 9);
			Assert.Equal((0.55 - 0.4) / (1 - 0.4), indices[1].GetData(0, 0), 9);
		}

		[Fact]
		public void DisplayValuesChartShowsTheDisplayOfEachCaseInCaseNameOrder()
		{
			SolutionDisplayDataViewer viewer = FeedstockRangingViewers().OfType<SolutionDisplayDataViewer>().Single(v => v.DisplayName == "MARGIN");
			SChart sChart = Show(viewer);
			BlockChart chart = (BlockChart)sChart.GetCharts()[0];

			string[] cases = { "!Base", "MAX ANS", "MAX BRT", "MIN ANS", "MIN BRT" };
			double[] margins = { 436.0, 441.7, 439.2, 428.4, 430.9 };
			for (int i = 0; i < cases.Length; i++)
			{
				Assert.Equal(cases[i], sChart.GetAxis(0, false).GetLabelText(i));
				Assert.Equal(margins[i], chart.GetData(1, i));
			}
		}

		[Fact]
		public void BasketReductionChartDrawsArrowsFromBaseToReducedActivityLargestReducedFirst()
		{
			Register(new GoalProgrammingVarResultDataSrc(factory, connection, false));
			SChart sChart = Show(new FeedBasketReductionVariableChartDataViewer(3));
			ArrowChart chart = (ArrowChart)sChart.GetCharts()[0];

			// ANS keeps the largest reduced activity; FOR, the largest base among those dropped to
			// zero, follows the eight kept feedstocks.
			Assert.Equal("ANS", sChart.GetAxis(0, false).GetLabelText(0));
			Assert.Equal(35.2, chart.GetData(0, 0));
			Assert.Equal(41.8, chart.GetData(1, 0));
			Assert.Equal("FOR", sChart.GetAxis(0, false).GetLabelText(8));
			Assert.Equal(12.8, chart.GetData(0, 8));
			Assert.Equal(0.0, chart.GetData(1, 8));
		}

		[Fact]
		public void GoalDisplayChartShowsEachDisplayAsPercentOfTheBaseCase()
		{
			Register(new GoalProgrammingDispResultDataSrc(factory, connection, false));
			ComboBlockChart chart = (ComboBlockChart)Show(new GoalDisplayChartDataViewer(4)).GetCharts()[0];
			SingleChart[] displays = chart.GetSingleChartList();

			// Blocks are the cases !Base, Goal 1, Goal 2; the base case has MARGIN 420 and ENERGY 22.
			Assert.Equal(new[] { "MARGIN", "THRUPUT", "ENERGY" }, displays.Select(d => d.LegendText));
			Assert.Equal(100.0, displays[0].GetData(0, 0), 9);
			Assert.Equal(100 * 431.5 / 420, displays[0].GetData(0, 1), 9);
			Assert.Equal(100 * 23.1 / 22, displays[2].GetData(0, 2), 9);
		}

		[Fact]
		public void DisplayChartsKeepEachDisplayInItsSlotWhenAnAnalysisLacksOne()
		{
			// MARGIN, the first display, is missing from analysis 1 of basket reduction (solution 3)
			// and of goal programming (solution 4).
			UseCopy("DELETE FROM PrAnalysisDisplayResult WHERE SolutionID IN (3, 4) AND AnalysisID = 1 AND DisplayID = 1");
			Register(new GoalProgrammingDispResultDataSrc(factory, connection, false));
			SingleChart[] basket = ((ComboBlockChart)Show(new FeedBasketReductionDisplayChartDataViewer(3)).GetCharts()[0]).GetSingleChartList();
			SingleChart[] goal = ((ComboBlockChart)Show(new GoalDisplayChartDataViewer(4)).GetCharts()[0]).GetSingleChartList();

			// Basket reduction UTIL and ENERGY: 95.1 and 19.6 against 92.5 and 20.8; goal THRUPUT and
			// ENERGY: 168.2 and 21.3 against 175 and 22. The base case keeps its bars at 100.
			Assert.Equal(new[] { 0, 95.1 * 100 / 92.5, 19.6 * 100 / 20.8 }, basket.Select(d => d.GetData(0, 1)));
			Assert.Equal(new[] { 0, 100.0 * 168.2 / 175, 100.0 * 21.3 / 22 }, goal.Select(d => d.GetData(0, 1)));
			Assert.All(basket.Concat(goal), d => Assert.Equal(100.0, d.GetData(0, 0), 9));
		}

		[Fact]
		public void ParametricChartPlotsPenaltyAsPositiveCostAgainstActivity()
		{
			Register(new ParametricsObjectDataSrc(factory, connection, false));
			LineChart chart = (LineChart)Show(new ParametricChartDataViewer(1, 1, -1, 0, "PANS")).GetCharts()[0];

			// PANS is a cost (ValueBegin -56): its prices -62..-56 are charted negated.
			double[] costs = { 62, 60, 58, 56 };
			double[] activities = { 33.9, 40.7, 45.1, 48.2 };
			for (int i = 0; i < costs.Length; i++)
			{
				Assert.Equal(costs[i], chart.GetData(0, i));
				Assert.Equal(activities[i], chart.GetData(1, i));
			}
		}

		[Fact]
		public void CutTbpChartShowsCalculatedCurveAndTestPointsWithRepeatability()
		{
			Register(new ScdCutQualDataSrc(factory, connection));
			ArrayList charts = Show(new CutTBPCurveDataViewer(5, 3, 1, 1)).GetCharts();
			LineChart calculated = (LineChart)charts[0];
			StockChart tests = (StockChart)charts[1];

			// Cut LSR at 10, 50, 90 % off: calculated 97, 138, 191; tested 95, 140, 185 +- 5, 4, 6.
			Assert.Equal(new double[] { 10, 50, 90 }, Enumerable.Range(0, 3).Select(i => calculated.GetData(0, i)));
			Assert.Equal(new double[] { 97, 138, 191 }, Enumerable.Range(0, 3).Select(i => calculated.GetData(1, i)));
			Assert.Equal(new double[] { 10, 90, 100, 95 }, Enumerable.Range(0, 4).Select(series => tests.GetData(series, 0)));
		}

		[Fact]
		public void CrudeTbpChartShowsTheReconstitutedCurveOnItsRowsWithAValue()
		{
			UseCopy("UPDATE PrScdUnitTbp SET Reconstituted = NULL WHERE SequenceID = 5");
			Register(new ScdUnitTbpDataSrc(factory, connection));
			ArrayList charts = Show(new CrudeTBPCurveDataViewer(5, 1)).GetCharts();

			// Sequence 6: 500 degrees, 0.55 estimated and 0.56 reconstituted.
			Assert.Equal(new[] { 500, 0.55 }, new[] { 0, 1 }.Select(series => ((LineChart)charts[0]).GetData(series, 5)));
			Assert.Equal(new[] { 500, 0.56 }, new[] { 0, 1 }.Select(series => ((LineChart)charts[1]).GetData(series, 5)));
		}

		[Fact]
		public void ChangeMarkerTextFormatGivesChartsAFormatWithTheDecimalPoints()
		{
			Register(new ParametricsObjectDataSrc(factory, connection, false));
			ParametricChartDataViewer viewer = new ParametricChartDataViewer(1, 1, -1, 0, "PANS");
			LineChart chart = (LineChart)Show(viewer).GetCharts()[0];

			viewer.ChangeMarkerTextFormat(false, 2);
			Assert.Equal("#.00", chart.MarkerTextFormat);
			viewer.ChangeMarkerTextFormat(false, 0);
			Assert.Equal("#", chart.MarkerTextFormat);
			viewer.ChangeMarkerTextFormat(true, 3);
			Assert.Null(chart.MarkerTextFormat);
			Assert.True(SettingHandle.FeedStockFormSetting.AutoDecimal);
			Assert.Equal(3, SettingHandle.FeedStockFormSetting.DecimalPoints);

			viewer.ShowStaticDataLable = true;
			Assert.True(chart.HasMarkerText);
			viewer.ShowStaticDataLable = false;
			Assert.False(chart.HasMarkerText);
		}

		[Fact]
		public void BarchartBlockWidthResizesTheBlocksOfAChartShowingOneBlockChart()
		{
			IDataCategory[] viewers = FeedstockRangingViewers();
			SolutionAllocationDataViewer allocation = viewers.OfType<SolutionAllocationDataViewer>().First();
			ComboBlockChart allocationChart = (ComboBlockChart)Show(allocation).GetCharts()[0];
			SolutionDisplayDataViewer display = viewers.OfType<SolutionDisplayDataViewer>().First();
			BlockChart displayChart = (BlockChart)Show(display).GetCharts()[0];
			SolutionRangingDataViewer ranging = viewers.OfType<SolutionRangingDataViewer>().First();
			Show(ranging);
			SolutionIndiceDataViewer indices = viewers.OfType<SolutionIndiceDataViewer>().Single();

			allocation.BarchartBlockWidth = 12;
			display.BarchartBlockWidth = 14;
			ranging.BarchartBlockWidth = 16;
			// A viewer not yet shown only stores the width.
			indices.BarchartBlockWidth = 10;

			Assert.Equal(12, allocationChart.BlockWidth);
			Assert.Equal(14, displayChart.BlockWidth);
			Assert.Equal(12, SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)CHART_OPTION.SolutionAllocation]);
			Assert.Equal(16, SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)CHART_OPTION.SolutionRanging]);
			Assert.Equal(10, SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)CHART_OPTION.SolutionIndice]);
		}

		[Fact]
		public void ChartSettingsAreStoredUnderTheViewersChartOption()
		{
			IDataCategory[] viewers = FeedstockRangingViewers();
			SolutionRangingDataViewer ranging = viewers.OfType<SolutionRangingDataViewer>().First();
			SChart sChart = Show(ranging);
			SolutionAllocationDataViewer allocation = viewers.OfType<SolutionAllocationDataViewer>().First();
			SChart allocationSChart = Show(allocation);
			int option = (int)CHART_OPTION.SolutionRanging;

			ranging.LegendOption = LegendOptionType.LOTLeft;
			ranging.ShowBorder = true;
			ranging.LinechartLineWidth = 3;
			allocation.Change2DBarChartHatch(0);
			allocation.ChangeLegendOption();

			Assert.Equal(LegendOptionType.LOTLeft, SettingHandle.FeedStockFormSetting.LegendOptionList[option]);
			Assert.Equal(LegendOptionType.LOTLeft, sChart.LegendOption);
			Assert.True(SettingHandle.FeedStockFormSetting.ShowBorders[option]);
			Assert.False(allocation.ShowBorder);
			Assert.Equal(3f, ((StockChart)sChart.GetCharts()[0]).LinePen.Width);
			Assert.Equal(3, SettingHandle.FeedStockFormSetting.LineChartLineWidths[option]);
			Assert.Equal(1, allocation.LinechartLineWidth);
			// Hatch and legend changes made by the control are saved for the allocation chart.
			HatchBrush hatch = (HatchBrush)((ComboBlockChart)allocationSChart.GetCharts()[0]).GetBlockBrush(0);
			Assert.Equal(hatch.HatchStyle, allocation.BarchartHatchPattern2D[0].BarHatchStyle);
			Assert.Null(allocation.BarchartHatchPattern2D[1]);
			Assert.Equal(allocationSChart.LegendOption, SettingHandle.FeedStockFormSetting.LegendOptionList[(int)CHART_OPTION.SolutionAllocation]);
			Assert.NotEqual(LegendOptionType.LOTBottom, allocationSChart.LegendOption);
		}
	}
}
