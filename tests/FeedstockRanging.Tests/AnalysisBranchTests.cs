/*
 * Builds the ranging, goal programming and shortcut distillation groups from a sample database and
 * checks the tree nodes they produce. Each test reads data sources from one database file into the
 * shared registry, then creates a group. Populate runs SpawnChildren and then PopulateNode on that
 * group. The tests then check node texts, the objects kept in the nodes' Tag, and their focus
 * flags. The constructor resets the chart setting and the registry, and xUnit runs it before each
 * test.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AspenPimsDataSource;
using SimpleCharting;
using Xunit;

namespace FeedstockRanging.Tests
{
	/// <summary>
	/// The ranging, goal programming and shortcut distillation branches as the window builds them:
	/// sources read and registered, the group made (on focus when its option was asked for),
	/// SpawnChildren, then PopulateNode into a tree node.
	/// </summary>
	public class AnalysisBranchTests
	{
		private readonly OleDbDataObjectFactory factory = new OleDbDataObjectFactory();

		public AnalysisBranchTests()
		{
			// A small page size, so the sample's charts are split into pages.
			SettingHandle.CloneSetting(new ChartSetting { NumberOfScroll = 3 });
			// xUnit creates a new instance for every test, so this runs before each test rather
			// than once for the whole class.
			SampleDatabase.ClearDataSources();
		}

		private void Register(string dbFile)
		{
			// All nine sources share this one Jet connection. Each source reads its data before it
			// is registered, and they are registered in the order listed.
			IDbConnection connection = factory.CreateDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbFile);
			foreach (AbstractPimsDataSrc source in new AbstractPimsDataSrc[] {
				new RangeAnalysisDataSrc(factory, connection, false), new SolutionRangingDataSrc(factory, connection, false),
				new SolRangingDisplayDataSrc(factory, connection, false), new GoalProgrammingDataSrc(factory, connection, false),
				new GoalProgrammingVarResultDataSrc(factory, connection, false), new GoalProgrammingDispResultDataSrc(factory, connection, false),
				new ShortcutDistillDataSrc(factory, connection), new ScdUnitDataSrc(factory, connection), new ScdCutDataSrc(factory, connection) })
			{
				source.ReadData();
				SolutionAnalysisDataSrcs.AddDataSource(source);
			}
		}

		private static TreeNode Populate(DataViewCategoryGroup group, string initShowOption)
		{
			// The order is the same as in the window: children are spawned for the option first,
			// and the node is filled afterwards.
			group.SpawnChildren(initShowOption);
			TreeNode node = new TreeNode(group.DisplayName);
			group.PopulateNode(node);
			return node;
		}

		private static string[] Texts(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		private static bool Focused(TreeNode node)
		{
			// Throws when the node's Tag is null or is not an IDataCategory, so call this only on
			// nodes that the group itself filled.
			return ((IDataCategory)node.Tag).IsOnFocus;
		}

		[Fact]
		public void RangingBranchPutsEachCaseUnderItsRangeTypeWithPagedCharts()
		{
			Register(SampleDatabase.Path);
			RangeAnalysisGroup group = new RangeAnalysisGroup("Feedstock");
			group.IsOnFocus = true;
			TreeNode root = Populate(group, "Feedstock");

			Assert.Equal(new[] { "Feedstock Ranging", "Product Ranging", "Capacity Ranging" }, Texts(root));
			Assert.Equal(new[] { "Case_1 Feedstock ranging Crude flexibility" }, Texts(root.Nodes[0]));
			Assert.Equal(new[] { "Case_1 Product ranging Summer products" }, Texts(root.Nodes[1]));
			Assert.Equal(new[] { "Case_1 Capacity ranging Unit capacities" }, Texts(root.Nodes[2]));
			Assert.Equal(2, ((SolutionCaseGroup)root.Nodes[2].Nodes[0].Tag).iSolutionID);

			// Solution 5: ranging pages over its 4 feedstocks, allocation over its 5 cases.
			TreeNode feedstockCase = root.Nodes[0].Nodes[0];
			Assert.Equal(new[] { "Feedstock Ranging -- %", "Feedstock Ranging -- Total", "Feedstock Allocation Distribution -- %",
				"Feedstock Allocation Distribution -- Total", "Feedstock Indices", "MARGIN", "UTIL" }, Texts(feedstockCase));
			// With a page size of 3, four feedstocks give a page of 3 and a remainder of 1. Five
			// allocation cases give a page of 3 and a remainder of 2.
			Assert.Equal(new[] { "1st 3", "Remain 1" }, Texts(feedstockCase.Nodes[1]));
			Assert.Equal(new[] { "1st 3", "Remain 2" }, Texts(feedstockCase.Nodes[3]));
			IIndexRangeViewer remain = (IIndexRangeViewer)feedstockCase.Nodes[3].Nodes[1].Tag;
			// The remainder page covers zero-based items 3 to 4, both ends included. These are the
			// last two of the five cases.
			Assert.Equal(3, remain.StartIndex);
			Assert.Equal(4, remain.EndIndex);

			// Focus: the asked-for branch, its last case and that case's last chart.
			Assert.Equal(new[] { true, false, false }, root.Nodes.Cast<TreeNode>().Select(Focused));
			Assert.True(Focused(feedstockCase));
			// Among the case's leaf nodes, only the last chart, UTIL, is focused. The paged charts
			// have child nodes, so this filter leaves them out.
			Assert.Equal(new[] { "UTIL" }, feedstockCase.Nodes.Cast<TreeNode>().Where(n => n.Nodes.Count == 0 && Focused(n)).Select(n => n.Text));
			Assert.False(Focused(root.Nodes[1].Nodes[0]));
		}

		[Fact]
		public void GoalProgrammingBranchHoldsPagedVariableChartsAndTheDisplayChart()
		{
			Register(SampleDatabase.Path);
			GoalProgrammingGroup group = new GoalProgrammingGroup();
			group.IsOnFocus = true;
			TreeNode root = Populate(group, "GoalProgramming");

			Assert.Equal("Goal Programming", root.Text);
			Assert.Equal(new[] { "Case_1 Goal programming Margin and throughput goals" }, Texts(root));
			TreeNode goalCase = root.Nodes[0];
			Assert.Equal(4, ((SolutionCaseGroup)goalCase.Tag).iSolutionID);
			Assert.Equal(new[] { "Variables", "Display Variables" }, Texts(goalCase));
			// Five variables split into a page of 3 and a remainder of 2, the same split as in the
			// ranging branch.
			Assert.Equal(new[] { "1st 3", "Remain 2" }, Texts(goalCase.Nodes[0]));
			Assert.True(Focused(goalCase));
			Assert.True(Focused(goalCase.Nodes[1]));
			Assert.Equal("Model: GULF; Margin and throughput goals; Goal programming", ((IDataViewCategory)goalCase.Nodes[1].Tag).SubTitle);
		}

		[Fact]
		public void GoalVariableChartShowsThePagesVariablesWithABarPerAnalysis()
		{
			Register(SampleDatabase.Path);
			GoalProgrammingGroup group = new GoalProgrammingGroup();
			// No focus is asked for here. The viewer is taken from the "Remain 2" page under the
			// Variables node.
			TreeNode root = Populate(group, "GoalProgramming");
			GoalVariableChartDataViewer viewer = (GoalVariableChartDataViewer)root.Nodes[0].Nodes[0].Nodes[1].Tag;
			SChart sChart = (SChart)viewer.CreateViewControl();
			// ViewData fills the control made by CreateViewControl. The assertions below read the
			// chart back from that control.
			viewer.ViewData(sChart);

			// The remaining page holds variables 3 and 4 (URG, DSL) of solution 4.
			SingleChart[] analyses = ((ComboBlockChart)sChart.GetCharts().Cast<AbstractChart>().Single()).GetSingleChartList();
			Assert.Equal("Goal Programming Results", sChart.Title);
			Assert.Equal(new[] { "!Base", "Goal 1", "Goal 2" }, analyses.Select(a => a.LegendText));
			Assert.Equal(new[] { "URG", "DSL" }, new[] { 0, 1 }.Select(i => sChart.GetAxis(0, false).GetLabelText(i)));
			// The second index follows the axis labels: 0 for URG and 1 for DSL. The three values
			// come in legend order.
			Assert.Equal(new[] { 48.5, 50.1, 46.9 }, analyses.Select(a => a.GetData(0, 0)));
			Assert.Equal(new[] { 39.2, 37.7, 42.4 }, analyses.Select(a => a.GetData(0, 1)));
		}

		[Fact]
		public void MissingTableLeavesEachBranchEmpty()
		{
			// Copies the sample with three tables dropped, one for each branch, so that every
			// branch finds its table missing.
			Register(SampleDatabase.CreateCopy("DROP TABLE PrRangeAnalysis; DROP TABLE PrGoalAnalysis; DROP TABLE PrScdCut"));

			// Opened for another option, so the branches stay empty without a message.
			TreeNode ranging = Populate(new RangeAnalysisGroup("Parametrics"), "Parametrics");
			// The ranging group still makes its three range-type nodes, but no case appears under
			// any of them.
			Assert.Equal(3, ranging.Nodes.Count);
			Assert.All(ranging.Nodes.Cast<TreeNode>(), n => Assert.Empty(n.Nodes));
			Assert.Empty(Populate(new GoalProgrammingGroup(), "Parametrics").Nodes);
			Assert.Empty(Populate(new ShortCutDistillGroup(), "Parametrics").Nodes);
		}
	}
}
