using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Mono.Data.Sqlite;
using SimpleCharting;
using Xunit;

namespace FeedstockRanging.Tests
{
	/// <summary>
	/// The windows as the host opens them: FeedstockRangingAnalyzer on the sample database,
	/// ShowInFrame with no host window. Every window a test opens is closed after it.
	/// </summary>
	public class AnalyzerTests : IDisposable
	{
		private readonly FeedstockRangingAnalyzer analyzer = new FeedstockRangingAnalyzer();

		public AnalyzerTests()
		{
			// A new host process starts with an empty data-source registry (process-wide, first
			// source per table wins).
			SampleDatabase.ClearDataSources();
			analyzer.DatabasePath = SampleDatabase.Path;
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			{
				form.Close();
			}
			analyzer.Dispose();
		}

		/// <summary>Opens the window for an option through the handle ShowInFrame gives.</summary>
		private Form Open(string option, bool showAll)
		{
			return (Form)Control.FromHandle(analyzer.ShowInFrame(option, showAll, IntPtr.Zero));
		}

		private static SChart FocusedChart(Form form)
		{
			return (SChart)form.Controls["panlRight"].Controls[0];
		}

		private static TreeView Tree(Form form)
		{
			return (TreeView)form.Controls["panlLeft"].Controls["treeViewChartSelect"];
		}

		private static MenuItem MenuItem(Menu menu, params string[] path)
		{
			foreach (string text in path)
			{
				menu = menu.MenuItems.Cast<MenuItem>().Single(item => item.Text.Replace("&", "") == text);
			}
			return (MenuItem)menu;
		}

		// Product, Capacity, basket reduction and goal programming are in older solutions, which
		// only the show-all flag keeps; the subtitle names the focused case.
		[Theory]
		[InlineData("Feedstock", false, "Crude flexibility")]
		[InlineData("Product", true, "Summer products")]
		[InlineData("Capacity", true, "Unit capacities")]
		[InlineData("Feedstock Basket Reduction", true, "Reduced crude slate")]
		[InlineData("Parametrics", false, "Brent price by CDU maximum")]
		[InlineData("GoalProgramming", true, "Margin and throughput goals")]
		[InlineData("ShortcutDistillation", false, "Crude unit calibration")]
		public void EachOptionOpensItsWindowFocusedOnACaseOfTheSample(string option, bool showAll, string caseDescription)
		{
			SChart chart = FocusedChart(Open(option, showAll));

			Assert.Contains(caseDescription, chart.SubTitle);
			Assert.NotEmpty(chart.GetCharts());
			Assert.DoesNotContain(chart.GetCharts().Cast<AbstractChart>(), c => c is NoChart);
		}

		[Fact]
		public void ChartWindowDrawsPurchasesOfTheNewestSolution()
		{
			Form form = Open("PPIMSCharting", false);
			SChart chart = (SChart)form.Controls["sChartDisplay"];

			Assert.Equal("2024-05-30 08:10:00", form.Controls["panelLeft"].Controls["combSolution"].Text);
			Assert.Equal("Purchases", chart.Title);
			// Solution 5, case 1, REFINERY_A: ANS bought 120.5 in January.
			Assert.Equal("ANS", chart.GetAxis(0, false).GetLabelText(0));
			Assert.Equal(120.5, ((ComboBlockChart)chart.GetCharts()[0]).GetSingleChartList()[0].GetData(0, 0));
		}

		[Fact]
		public void ChartWindowCaseListHoldsOnlyTheChosenSolutionsCases()
		{
			Form form = Open("PPIMSCharting", false);
			Control panel = form.Controls["panelLeft"];
			ComboBox cases = (ComboBox)panel.Controls["combCase"];
			((ComboBox)panel.Controls["combSolution"]).SelectedIndex = 4;
			cases.SelectedIndex = 1;

			// Solution 1, case 2, REFINERY_A: ANS bought 120.5 * 0.78 in January.
			Assert.Equal(new[] { "Case 1 Summer products", "Case 2 ANS cost sweep" }, cases.Items.Cast<string>());
			Assert.Equal(93.99, ((ComboBlockChart)((SChart)form.Controls["sChartDisplay"]).GetCharts()[0]).GetSingleChartList()[0].GetData(0, 0));
		}

		[Fact]
		public void BlendVolumesChartShowsEachBlendedProductsVolume()
		{
			Form form = Open("PPIMSCharting", false);
			SChart chart = (SChart)form.Controls["sChartDisplay"];
			((ComboBox)form.Controls["panelLeft"].Controls["combChart"]).SelectedItem = "Blend Volumes";

			// Solution 5, case 1, REFINERY_A: URG and DSL blended 70.2 and 55.1 in January.
			SingleChart january = ((ComboBlockChart)chart.GetCharts()[0]).GetSingleChartList()[0];
			Assert.Equal(new[] { "URG", "DSL" }, new[] { 0, 1 }.Select(i => chart.GetAxis(0, false).GetLabelText(i)));
			Assert.Equal(new[] { 70.2, 55.1 }, new[] { 0, 1 }.Select(i => Math.Round(january.GetData(0, i), 2)));
		}

		[Fact]
		public void ChartSettingIsSavedWhenTheWindowClosesAndTheNextWindowStartsWithIt()
		{
			analyzer.DatabasePath = SampleDatabase.CreateCopy();
			Form form = Open("Feedstock", false);
			BlockChart chart = (BlockChart)FocusedChart(form).GetCharts()[0];
			MenuItem(form.Menu, "Chart", "Bar Chart Width", "20").PerformClick();
			Assert.Equal(20, chart.BlockWidth);
			form.Close();

			using (FileStream file = File.OpenRead(Path.Combine(Path.GetDirectoryName(analyzer.DatabasePath), "FeedstockFormSetting.xml")))
			{
				Assert.Contains(20, ((ChartSetting)new XmlSerializer(typeof(ChartSetting)).Deserialize(file)).BarChartBlockWidths);
			}
			Assert.Equal(20, ((BlockChart)FocusedChart(Open("Feedstock", false)).GetCharts()[0]).BlockWidth);
		}

		[Fact]
		public void DeletingASolutionFromItsCaseNodeRemovesItsRowsAndItsNode()
		{
			analyzer.DatabasePath = SampleDatabase.CreateCopy();
			Form form = Open("GoalProgramming", true);
			TreeView tree = Tree(form);
			TreeNode goals = tree.Nodes.Cast<TreeNode>().Single(node => node.Text == "Goal Programming");
			TreeNode caseNode = goals.Nodes[0];
			ContextMenu menu = (ContextMenu)typeof(FrmFeedstockMain).GetField("contextMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			MenuItem delete = menu.MenuItems[0];

			// Right-click the case node, pick Delete Solution 4 in its menu, then OK in the message
			// box. The test picks the item itself, so the menu pops up empty and waits for no click.
			menu.Popup += delegate { menu.MenuItems.Clear(); };
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree,
				new object[] { new MouseEventArgs(MouseButtons.Right, 1, caseNode.Bounds.X + 5, caseNode.Bounds.Y + 5, 0) });
			Assert.Equal("Delete Solution 4", delete.Text);
			Timer confirm = new Timer { Interval = 100 };
			confirm.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
				if (box != null)
				{
					confirm.Stop();
					box.DialogResult = DialogResult.OK;
				}
			};
			confirm.Start();
			delete.PerformClick();

			Assert.DoesNotContain(caseNode, goals.Nodes.Cast<TreeNode>());
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + analyzer.DatabasePath))
			{
				connection.Open();
				foreach (string table in new[] { "PrGoalAnalysis", "PrAnalysis", "PrAnalysisVariableResult", "PrAnalysisDisplayResult", "PrSolutionAnalysis" })
				{
					Assert.Equal(0L, new SqliteCommand("SELECT COUNT(*) FROM " + table + " WHERE SolutionID = 4", connection).ExecuteScalar());
				}
				// Other solutions' rows in the shared tables stay.
				Assert.NotEqual(0L, new SqliteCommand("SELECT COUNT(*) FROM PrAnalysisVariableResult", connection).ExecuteScalar());
			}
		}

		[Fact]
		public void NewItemCountRebuildsTheTreeOfAWindowOpenedForOneOption()
		{
			analyzer.DatabasePath = SampleDatabase.CreateCopy();
			Form form = Open("ShortcutDistillation", false);
			TreeView tree = Tree(form);
			Timer answer = new Timer { Interval = 100 };
			answer.Tick += delegate
			{
				frmNumberOfItemsInChart dialog = Application.OpenForms.OfType<frmNumberOfItemsInChart>().FirstOrDefault();
				if (dialog != null)
				{
					answer.Stop();
					dialog.Controls.OfType<TextBox>().Single().Text = "3";
					dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				}
			};
			answer.Start();
			MenuItem(form.Menu, "Chart", "Number Of Items in Chart").PerformClick();

			Assert.False(form.IsDisposed);
			Assert.Equal(3, SettingHandle.FeedStockFormSetting.NumberOfScroll);
			Assert.NotEmpty(tree.Nodes.Cast<TreeNode>().Single(node => node.Text == "Shortcut Distillation").Nodes);
		}

		/// <summary>
		/// Opens the shortcut distillation window on a copy of the sample with a change, shows a
		/// table of the unit and gives its rows as written.
		/// </summary>
		private string[] TableRows(string change, string table)
		{
			analyzer.DatabasePath = SampleDatabase.CreateCopy(change);
			TreeView tree = Tree(Open("ShortcutDistillation", false));
			TreeNode unit = tree.Nodes.Cast<TreeNode>().Single(node => node.Text == "Shortcut Distillation").Nodes[0].Nodes[0];
			tree.SelectedNode = unit.Nodes.Cast<TreeNode>().Single(node => node.Text == table);

			string html = File.ReadAllText(Path.Combine(Path.GetDirectoryName(analyzer.DatabasePath), "__tempShortcupCalibration.htm"));
			return Regex.Split(html, "<tr").Skip(1).ToArray();
		}

		[Fact]
		public void CalibratedParametersTableHasACellForEveryColumnInEachRow()
		{
			// Cut NAP has no SIBTM control row.
			string[] rows = TableRows("DELETE FROM PrScdCutControl WHERE CutID = 2 AND QualityID = 2", "Calibrated Parameters");

			// From the second header row on, every row has one cell per column: the cut and
			// 3 + 3 + 3 + 2 values.
			Assert.Equal(7, rows.Length);
			Assert.All(rows.Skip(2), row => Assert.Equal(12, Regex.Matches(row, "<td").Count));
		}

		[Fact]
		public void CutQualitiesTableHasATestAndCalcCellForEachQualityOfEachCut()
		{
			// Cut NAP has no SPG row, and cut KER no calculated sulfur.
			string[] rows = TableRows("DELETE FROM PrScdCutQuality WHERE CutID = 2 AND QualityID = 5;"
				+ " UPDATE PrScdCutQuality SET CalcValue = NULL WHERE CutID = 3 AND QualityID = 6", "Cut Qualities");

			// The cut, then SPG and SUL, each as test and calc.
			Assert.All(rows.Skip(2).Take(4), row => Assert.Equal(5, Regex.Matches(row, "<td").Count));
			Assert.Contains("0.12", rows[4]);
		}

		[Fact]
		public void CheckAllWithProductsAlreadyCheckedChartsEveryProduct()
		{
			Form form = Open("PPIMSCharting", false);
			Control panel = form.Controls["panelLeft"];
			CheckedListBox products = (CheckedListBox)panel.Controls["chkLstProduct"];
			Control radios = panel.Controls["groupBox1"];
			// Uncheck All, then a click on the first and on the last product checks them.
			((RadioButton)radios.Controls["radioButton3"]).Checked = true;
			products.SelectedIndex = 0;
			products.SelectedIndex = products.Items.Count - 1;
			((RadioButton)radios.Controls["radioButton1"]).Checked = true;

			SingleChart january = ((ComboBlockChart)((SChart)form.Controls["sChartDisplay"]).GetCharts()[0]).GetSingleChartList()[0];
			Assert.Equal(products.Items.Count, products.CheckedItems.Count);
			Assert.Equal(products.Items.Count, january.DataCount);
		}

		[Fact]
		public void ChartWindowThatCannotOpenItsSettingsGivesZero()
		{
			analyzer.DatabasePath = SampleDatabase.CreateCopy();
			// A folder stands where the settings file would be.
			Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(analyzer.DatabasePath), "PPimsFormSetting.xml"));

			Assert.Equal(IntPtr.Zero, analyzer.ShowInFrame("PPIMSCharting", false, IntPtr.Zero));
		}

		[Fact]
		public void ShowInFrameGivesZeroAndOpensNothingForAnUnknownOption()
		{
			Assert.Equal(IntPtr.Zero, analyzer.ShowInFrame("Crude", true, IntPtr.Zero));
			Assert.Empty(Application.OpenForms);
		}
	}
}
