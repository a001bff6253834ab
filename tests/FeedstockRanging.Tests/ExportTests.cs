/*
 * Exercises the three spreadsheet exports of FeedstockRangingAnalyzer. Each test runs them against
 * its own copy of the sample database from SampleDatabase.CreateCopy, sometimes altered first by
 * SQL, then reads the saved file back through ReadExport. Assertions pick rows by fixed index: 0
 * is the sheet name, 1 the model, 2 the run and 4 the column header, with data rows after it.
 * Because each copy lives in a fresh temp folder, the last test can expect that folder to hold
 * nothing but the database.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace FeedstockRanging.Tests
{
	/// <summary>
	/// The three spreadsheet exports as the host calls them. The spreadsheet stand-in saves each sheet
	/// as its name on a line, then one tab-separated line per row; the files land beside the database.
	/// </summary>
	public class ExportTests
	{
		private static string[] ReadExport(string dbPath, string fileName)
		{
			// Exports are written into the database's own folder, so the file name is resolved
			// against that directory rather than the working directory.
			return File.ReadAllLines(Path.Combine(Path.GetDirectoryName(dbPath), fileName));
		}

		[Fact]
		public void ParametricsExportWritesActivitiesAndMarginals()
		{
			string db = SampleDatabase.CreateCopy();
			new FeedstockRangingAnalyzer { DatabasePath = db }.OutputParametricsDataToExcelSheet(5, 2, "GULF", "xls");

			// The case ID is zero-padded to three digits in the file name: case 2 gives "002".
			string[] activities = ReadExport(db, "Parametrics002.xls");
			string[] marginals = ReadExport(db, "ParametricMarginals002.xls");
			Assert.Equal("ParametricAnalysis", activities[0]);
			// TrimEnd drops trailing tabs, since these short rows may be padded out to the sheet's
			// width.
			Assert.Equal("Model\tGULF", activities[1].TrimEnd('\t'));
			Assert.Equal("Run\tCase_2Price and capacity study Brent price by CDU maximum", activities[2].TrimEnd('\t'));
			Assert.Equal("Parameter\tParameter Type\tParameter Value\tXprod Value\tVariable Value\tMARGIN\tURGSAL", activities[4]);
			Assert.Equal("CCD1 - Group1\t3\t90\t75\t84.7\t409.3\t59.8", activities[6]);
			Assert.Equal("PBRT\t1\t60\t0\t72.4\t448.2\t70.5", activities[11]);
			Assert.Equal("ParametricAnalysisMarginals", marginals[0]);
			// The marginals sheet repeats the activities header and the leading columns; row 11
			// matches row 11 of activities except for its last two values (0.72 and 1.8 instead of
			// 448.2 and 70.5).
			Assert.Equal(activities[4], marginals[4]);
			Assert.Equal("PBRT\t1\t60\t0\t72.4\t0.72\t1.8", marginals[11]);
		}

		[Fact]
		public void ParametricsExportLeavesOutAStepWithoutActivity()
		{
			// Clears the activity of the step at value 65 for solution 5, variable 1.
			string db = SampleDatabase.CreateCopy("UPDATE PrParaResult SET Activity = NULL WHERE SolutionID = 5 AND VariableID = 1 AND Value = 65");
			new FeedstockRangingAnalyzer { DatabasePath = db }.OutputParametricsDataToExcelSheet(5, 2, "GULF", "xls");

			string[] activities = ReadExport(db, "Parametrics002.xls");
			// Rows 11 and 12 hold values 60 and 70 back to back, so the step with no activity is
			// skipped, not written as an empty row.
			Assert.StartsWith("PBRT\t1\t60\t0\t72.4\t", activities[11]);
			Assert.StartsWith("PBRT\t1\t70\t0\t58.3\t", activities[12]);
		}

		[Fact]
		public void ParametricsExportUnderEnglishCultureDropsTheDefaultSheet()
		{
			string db = SampleDatabase.CreateCopy();
			// The caller's culture is saved and then restored in finally, so later tests on this
			// thread are not affected by en-US.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try
			{
				new FeedstockRangingAnalyzer { DatabasePath = db }.OutputParametricsDataToExcelSheet(5, 2, "GULF", "xls");
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}

			foreach (string fileName in new[] { "Parametrics002.xls", "ParametricMarginals002.xls" })
			{
				string[] lines = ReadExport(db, fileName);
				Assert.StartsWith("PBRT\t1\t60\t0\t72.4\t", lines[11]);
				// DoesNotContain matches whole lines, so this checks that no sheet named "Sheet1"
				// is saved among the output.
				Assert.DoesNotContain("Sheet1", lines);
			}
		}

		[Fact]
		public void GoalProgrammingExportWritesVariablesAndDisplaysPerAnalysis()
		{
			string db = SampleDatabase.CreateCopy();
			new FeedstockRangingAnalyzer { DatabasePath = db }.OutputGoalProgrammingDataToExcelSheet(4, 1, "GULF", "xls");

			string[] lines = ReadExport(db, "GoalProgramming001.xls");
			Assert.Equal("GoalProgramming", lines[0]);
			Assert.Equal("Model\tGULF", lines[1].TrimEnd('\t'));
			Assert.Equal("Run\tCase_1 Goal programming Margin and throughput goals", lines[2].TrimEnd('\t'));
			Assert.Equal("Variable\t!Base\tGoal 1\tGoal 2", lines[4]);
			// The columns are !Base followed by one per goal, matching the header at row 4.
			Assert.Equal("ANS\t60\t62.5\t58.3", lines[5]);
			Assert.Equal("DSL\t39.2\t37.7\t42.4", lines[9]);
			Assert.Equal("Display\t!Base\tGoal 1\tGoal 2", lines[11]);
			Assert.Equal("ENERGY\t22\t21.3\t23.1", lines[14]);
			// 15 lines: five header lines, the variable block through row 9, a spacer, then the
			// display block at rows 11 to 14.
			Assert.Equal(15, lines.Length);
		}

		[Fact]
		public void RangingExportWritesTheCaseOfThatRangeType()
		{
			string db = SampleDatabase.CreateCopy();
			// The range type picks which ranging case is exported; its MIN and MAX columns come in
			// pairs per variable.
			new FeedstockRangingAnalyzer { DatabasePath = db }.OutputRangingDataToExcelSheet(5, 1, "GULF", "xls", (int)IterationType.FEEDSTOCK_RANGE);

			string[] lines = ReadExport(db, "Ranging001.xls");
			Assert.Equal("Run\tCase_1 Feedstock ranging Crude flexibility", lines[2].TrimEnd('\t'));
			Assert.Equal("Variable\t!Base\tMIN ANS\tMAX ANS\tMIN BRT\tMAX BRT", lines[4]);
			Assert.Equal("BRT\t60\t72.5\t48\t35\t85", lines[6]);
			Assert.Equal("Display\t!Base\tMIN ANS\tMAX ANS\tMIN BRT\tMAX BRT", lines[10]);
			Assert.Equal("UTIL\t90\t87.2\t93.6\t85.8\t94.1", lines[12]);
		}

		[Fact]
		public void CaseIDOf1000OrMoreIsRefused()
		{
			// The parametric writer checks the case ID only once it has found the case's rows.
			string db = SampleDatabase.CreateCopy("INSERT INTO PrSolutionAnalysis VALUES (5, 1000, 'Big case', '', 'GULF');"
				+ " INSERT INTO PrParametricAnalysis VALUES (5, 1000);");
			FeedstockRangingAnalyzer analyzer = new FeedstockRangingAnalyzer { DatabasePath = db };

			// Assert.Throws needs the exact type Exception, not a subclass, carrying the
			// CaseIDError text.
			Assert.Equal(Strings.CaseIDError, Assert.Throws<Exception>(() => analyzer.OutputParametricsDataToExcelSheet(5, 1000, "GULF", "xls")).Message);
			Assert.Equal(Strings.CaseIDError, Assert.Throws<Exception>(() => analyzer.OutputGoalProgrammingDataToExcelSheet(4, 1000, "GULF", "xls")).Message);
		}

		[Fact]
		public void ExportOfACaseWithoutThatAnalysisWritesNothing()
		{
			string db = SampleDatabase.CreateCopy();
			FeedstockRangingAnalyzer analyzer = new FeedstockRangingAnalyzer { DatabasePath = db };

			analyzer.OutputGoalProgrammingDataToExcelSheet(5, 1, "GULF", "xls");
			analyzer.OutputRangingDataToExcelSheet(5, 1, "GULF", "xls", (int)IterationType.PRODUCT_RANGE);

			// Only the database is in the folder, so neither call created a file.
			Assert.Equal(new[] { db }, Directory.GetFiles(Path.GetDirectoryName(db)));
		}
	}
}
