using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using AspenPimsDataSource;

namespace FeedstockRanging
{
    /// <summary>
    /// Writes the goal programming results of one solution and case to a workbook beside the
    /// database: each analysis's variable activities and display results.
    /// </summary>
    public class GoalProgrammingExcelWriting
    {
        private AnalysisExcelWriting excelWriter;

        public GoalProgrammingExcelWriting(IDbConnection dbConnection, OleDbDataObjectFactory dataObjectFactory, string dbPath, string modelName)
        {
            excelWriter = new AnalysisExcelWriting(new GoalProgrammingDataSrc(dataObjectFactory, dbConnection),
                new GoalProgrammingVarResultDataSrc(dataObjectFactory, dbConnection, false),
                new GoalProgrammingDispResultDataSrc(dataObjectFactory, dbConnection), dbPath, modelName, "GoalProgramming");
        }

        public void OutputGoalToExcelSheet(int solID, int caseID, string outputExt)
        {
            excelWriter.OutputToExcelSheet(solID, caseID, outputExt, "");
        }
    }

    /// <summary>
    /// Writes one sheet for an analysis of a solution and case: Model and Run rows, then the
    /// variables' and the displays' activities with one column per analysis. Shared by the goal
    /// programming and the ranging export.
    /// </summary>
    internal class AnalysisExcelWriting
    {
        private AbstractPimsDataSrc entryDataSrc;
        private AbstractPimsDataSrc variableDataSrc;
        private AbstractPimsDataSrc displayDataSrc;
        private string excelFilePath;
        private string modelName;
        private string name;

        public AnalysisExcelWriting(AbstractPimsDataSrc entryDataSrc, AbstractPimsDataSrc variableDataSrc,
            AbstractPimsDataSrc displayDataSrc, string dbPath, string modelName, string name)
        {
            this.entryDataSrc = entryDataSrc;
            this.variableDataSrc = variableDataSrc;
            this.displayDataSrc = displayDataSrc;
            // Output workbooks are created in the directory that holds the database file.
            excelFilePath = Path.GetDirectoryName(dbPath);
            this.modelName = modelName;
            this.name = name;
        }

        /// <summary>
        /// entryFilter narrows the entry rows of the case further. Nothing is written when the
        /// case has no entry row or a table is missing.
        /// </summary>
        public void OutputToExcelSheet(int solID, int caseID, string outputExt, string entryFilter)
        {
            // The case ID gives the three-digit file suffix, as in ParametricsExcelWriting.
            if (caseID >= 1000)
                throw new Exception(Strings.CaseIDError);
            string excelFileName = excelFilePath + @"\" + name + (caseID < 1 ? "" : caseID.ToString("000")) + "." + outputExt;

            entryDataSrc.ReadData();
            variableDataSrc.ReadData();
            displayDataSrc.ReadData();
            DataTable entryTable = entryDataSrc.GetDataTable();
            DataTable variableTable = variableDataSrc.GetDataTable();
            DataTable displayTable = displayDataSrc.GetDataTable();
            if (entryTable == null || variableTable == null || displayTable == null)
                return;
            string filter = "SolutionID=" + solID + " AND CaseID=" + caseID;
            DataRow[] entryRows = entryTable.Select(filter + entryFilter);
            if (entryRows.Length == 0)
                return;

            SinglePage page = new SinglePage();
            page.SetValue(0, 0, "'Model");
            page.SetValue(0, 1, "'" + modelName);
            page.SetValue(1, 0, "'Run");
            page.SetValue(1, 1, "'Case_" + caseID + " " + entryRows[0]["Description"] + " " + entryRows[0]["CaseDescription"]);
            page.SetValue(2, 0, "'*");
            int row = WriteActivities(page, 3, "Variable", variableTable.Select(filter, "VariableID, AnalysisID"), "VariableID");
            page.SetValue(row, 0, "'*");
            WriteActivities(page, row + 1, "Display", displayTable.Select(filter, "DisplayID, AnalysisID"), "DisplayID");

            // The Excel calls run under en-US culture, as in ParametricsExcelWriting.
            CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            object excelApp = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
            SetProperty(excelApp, "Visible", false);
            SetProperty(excelApp, "DisplayAlerts", false);
            SetProperty(excelApp, "SheetsInNewWorkbook", 1);
            object excelBook = InvokeMethod(GetProperty(excelApp, "Workbooks"), "Add");
            object excelSheet = GetProperty(GetProperty(excelBook, "Worksheets"), "Item", 1);
            SetProperty(excelSheet, "Name", name);
            // Excel cells are 1-based; the page starts at row 0, column 0.
            object cellRange = GetProperty(excelSheet, "Range", GetProperty(excelSheet, "Cells", 1, 1),
                GetProperty(excelSheet, "Cells", page.RowEnd + 1, page.ColEnd + 1));
            SetProperty(cellRange, "Value", page.GetValueSafeArray());
            object saveFormat;
            switch (outputExt.ToLowerInvariant())
            {
                case "xls": saveFormat = -4143; break;
                case "xlsx": saveFormat = 51; break;
                case "xlw": saveFormat = 35; break;
                default: saveFormat = GetProperty(excelApp, "DefaultSaveFormat"); break;
            }
            InvokeMethod(excelBook, "SaveAs", excelFileName, saveFormat);
            InvokeMethod(excelBook, "Close", false);
            InvokeMethod(excelApp, "Quit");
            Thread.CurrentThread.CurrentCulture = originalCulture;
        }

        /// <summary>
        /// A title row naming the analyses in AnalysisID order, then a row per variable (or
        /// display) of the rows sorted by idColumn, with its activity under each analysis.
        /// Returns the row after the block.
        /// </summary>
        private static int WriteActivities(SinglePage page, int row, string title, DataRow[] rows, string idColumn)
        {
            SortedList analysisNames = new SortedList();
            foreach (DataRow dr in rows)
                analysisNames[dr["AnalysisID"]] = dr["AnalysisName"];
            page.SetValue(row, 0, "'" + title);
            for (int i = 0; i < analysisNames.Count; i++)
                page.SetValue(row, i + 1, "'" + analysisNames.GetByIndex(i));
            object id = null;
            foreach (DataRow dr in rows)
            {
                if (!dr[idColumn].Equals(id))
                {
                    id = dr[idColumn];
                    page.SetValue(++row, 0, "'" + dr["Name"]);
                }
                if (!dr.IsNull("Activity"))
                    page.SetValue(row, analysisNames.IndexOfKey(dr["AnalysisID"]) + 1, dr["Activity"]);
            }
            return row + 1;
        }

        private static void SetProperty(object obj, string sProperty, object oValue)
        {
            obj.GetType().InvokeMember(sProperty, BindingFlags.SetProperty, null, obj, new object[] { oValue });
        }
        private static object GetProperty(object obj, string sProperty, params object[] args)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, args);
        }
        // Arguments left out at the end take their defaults.
        private static object InvokeMethod(object obj, string sMethod, params object[] args)
        {
            return obj.GetType().InvokeMember(sMethod, BindingFlags.InvokeMethod | BindingFlags.OptionalParamBinding, null, obj, args);
        }
    }
}
