/*
 * Exports the parametric-analysis results of one solution and case into two Excel workbooks,
 * driven through late-bound COM automation, and defines data sources for the parameter,
 * display-result and range-analysis tables. OutputToExcelSheet loads three sources and groups
 * parameter steps and display results into nested hashtables keyed by VariableID, step value and
 * xprod value. It then creates and saves both workbooks and buffers every cell into pages of rows;
 * CloseExcelFiles flushes each page with one range write, saves and quits Excel. Both workbooks
 * share one layout: the first holds activities and the second marginal values. Excel calls run
 * under en-US culture, and the thread's own culture is put back afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using AspenPimsDataSource;
using System.IO;

namespace FeedstockRanging
{
    /// <summary>
    /// Summary description for ParametricsExcelWriting.
    /// </summary>
    public class ParametricsExcelWriting
    {
        /// <summary>
        /// Upper bound on the number of display variables. OutputToExcelSheet throws when more
        /// distinct display names than this are found, before any workbook is created.
        /// </summary>
        private const int EXCEL_MAX_COLS = 16000;
        /// <summary>
        /// Factory and connection are handed on to the three data sources built in the constructor.
        /// </summary>
        private OleDbDataObjectFactory dataObjectFactory;
        private IDbConnection dbConnection;
        private string modelName;
        private AbstractPimsDataSrc parametricsDataSrc;
        private AbstractPimsDataSrc parametricsObjDataSrc;
        private AbstractPimsDataSrc parametricsResultDataSrc;
        /// <summary>
        /// Late-bound COM objects, typed as object and reached only through the reflection helpers
        /// at the bottom of the class. The unsuffixed ones belong to file 0 (Parametrics…), the
        /// ones ending in 2 to file 1 (ParametricMarginals…). They are set in OpenExcelFiles and
        /// cleared in CloseExcelFiles.
        /// </summary>
        private object excelApp = null;
        private object excelBooks = null;
        private object excelBook = null;
        private object excelBook2 = null;
        private object excelSheets = null;
        private object excelSheets2 = null;
        private object excelSheet = null;
        private object excelSheet2 = null;
        /// <summary>
        /// Both cultures are set in OutputToExcelSheet before any Excel call. The Excel helpers
        /// switch to englishCulture and back to originalCulture, so these must be filled first.
        /// </summary>
        private System.Globalization.CultureInfo originalCulture;
        private System.Globalization.CultureInfo englishCulture;
        
        /// <summary>
        /// Per-file cell buffers. Entry n holds output rows n*maxRowPerWrite up to
        /// (n+1)*maxRowPerWrite-1 of that file, and is created on first use by
        /// LocalWriteSingleCell.
        /// </summary>
        protected System.Collections.ArrayList singlePageArr = new System.Collections.ArrayList(100);
        protected System.Collections.ArrayList singlePageArr2 = new System.Collections.ArrayList(100);
        /// <summary>
        /// Rows per buffered page, and so the most rows sent to Excel in one Range.Value assignment
        /// by WriteToSheet.
        /// </summary>
        protected static int maxRowPerWrite = 1024;
        /// <summary>
        /// Directory of the database file. Both workbook names are built from it in
        /// OutputToExcelSheet.
        /// </summary>
        private string excelFilePath;
        private string excelFileName;
        private string excelFileName2;

        /// <summary>
        /// Builds the parameter, parameter-object and display-result sources on the same
        /// connection. Nothing is read here; OutputToExcelSheet calls ReadData on each source.
        /// </summary>
        public ParametricsExcelWriting(IDbConnection dbConnection, OleDbDataObjectFactory dataObjectFactory, string dbPath, string modelName)
        {
            this.dbConnection = dbConnection;
            this.dataObjectFactory = dataObjectFactory;
            parametricsDataSrc = new ParametricsDataSrc(dataObjectFactory, dbConnection);
            parametricsObjDataSrc = new ParametricsObjectDataSrc(dataObjectFactory, dbConnection);
            parametricsResultDataSrc = new ParametricsResultDataSrc(dataObjectFactory, dbConnection);
            excelFilePath = Path.GetDirectoryName(dbPath);
            this.modelName = modelName;
        }

        /// <summary>
        /// Writes one pair of workbooks for the given solution and case, with file extension
        /// outputExt (given without the dot). It returns quietly if any source yields no table.
        /// Parameter rows come out in name order and display columns in display-name order.
        /// </summary>
        public void OutputToExcelSheet(int solID, int caseID, string outputExt)
        {
            // load parametric analysis datasets.
            parametricsDataSrc.ReadData();
            // All three sources are read before any table is taken, so a null check below stops
            // the export before Excel is started.
            parametricsObjDataSrc.ReadData();
            parametricsResultDataSrc.ReadData();

            DataTable parametricsTable = parametricsDataSrc.GetDataTable();
            if (parametricsTable == null)
                return;
            DataTable parametricsObjTable = parametricsObjDataSrc.GetDataTable();
            if (parametricsObjTable == null)
                return;
            DataTable parametricsResultTable = parametricsResultDataSrc.GetDataTable();
            if (parametricsResultTable == null)
                return;

            // get all the rows relevant to current solution ID and case ID
            DataRow[] parametricsRows = parametricsTable.Select("SolutionID=" + solID + " AND CaseID=" + caseID);
            // parameterNames and parameterIDs stay index-aligned, one entry per distinct
            // VariableID. parameterValues maps each VariableID to its list of distinct step
            // values.
            ArrayList parameterNames = new ArrayList();
            ArrayList displayNames = new ArrayList();
            ArrayList parameterIDs = new ArrayList();
            ArrayList displayIDs = new ArrayList();
            Hashtable parameterValues = new Hashtable();
            ArrayList values;
            int displayID, parameterID, groupID;
            string displayName, parameterName;
            float value, xprodID;
            // Starts at 1 and is overwritten by the Type column of the last qualifying row of each
            // parameter in the output pass.
            int parameterType = 1;

            string[] paraNameStrArr;
            int[] paraIDIntArr;
            bool xprod = false;

            // extract a list of variables needed to be displayed in the parametric analysis
            DataRow[] parameters = parametricsObjTable.Select("SolutionID=" + solID + " AND CaseID=" + caseID,
                "VariableID, GroupID, Value, XprodID");
            foreach (DataRow row in parameters)
            {
                // Column indices follow the SELECT order of ParametricsObjectDataSrc: 2
                // VariableID, 3 GroupID, 4 Name, 9 Type, 10 XprodID, 11 Value, 12 Activity. The
                // value is read as double and narrowed to float so that every hashtable key and
                // list entry built from it is a boxed float. A boxed double would not match those
                // keys. Rows are taken on the same columns as in the output pass below, so every
                // value collected here has its rows there.
                if (!row.IsNull(2) &&
                    !row.IsNull(4) &&
                    !row.IsNull(9) &&
                    !row.IsNull(11) &&
                    !row.IsNull(10) &&
                    !row.IsNull(12))
                {
                    parameterID = (int)row[2];
                    parameterName = (string)row[4];
                    value = (float)(double)row[11];
                    // An XprodID other than -1 on any qualifying row turns on the extra "Xprod
                    // Value" column in both workbooks for the whole export.
                    xprodID = (int)row[10];
                    if (xprodID != -1)
                    {
                        xprod = true;
                    }
                    if (!row.IsNull(3))
                    {
                        groupID = (int)row[3];
                        if (groupID>0)
                        {
                            // Example: Name "ABC" with GroupID 2 becomes "ABC - Group2". A null or
                            // non-positive GroupID leaves the name as it is.
                            parameterName += " - Group" + groupID;
                        }
                    }
                    // Only the first row of each VariableID in the Select sort order supplies the
                    // displayed name. Later rows with another group suffix do not rename it.
                    if (!parameterIDs.Contains(parameterID))
                    {
                        parameterNames.Add(parameterName);
                        parameterIDs.Add(parameterID);
                    }

                    if (!parameterValues.ContainsKey(parameterID))
                    {
                        values = new ArrayList();
                        parameterValues.Add(parameterID, values);
                    }
                    else
                    {
                        values = (ArrayList)(parameterValues[parameterID]);
                    }
                    // Contains uses the boxed float's Equals, so repeated steps of the same
                    // parameter (one per xprod value) add the value once.
                    if (!values.Contains(value))
                    {
                        values.Add(value);
                    }
                }
            }

            // extract a list of variables needed to be dislayed in the parametric analysis for both displaying parameter values and variable values
            DataRow[] variables = parametricsResultTable.Select("SolutionID=" + solID + " AND CaseID=" + caseID,
                "DisplayID");
            // Display variables are gathered across every parameter of the case. Each DisplayID
            // keeps the name from its first row in DisplayID order and becomes one output column.
            foreach (DataRow row in variables)
            {
                if (!row.IsNull(2) &&
                    !row.IsNull(3))
                {
                    displayID = (int)row[2];
                    displayName = (string)row[3];
                    if (!displayIDs.Contains(displayID))
                    {
                        displayNames.Add(displayName);
                        displayIDs.Add(displayID);
                    }
                }
            }

            if (displayNames.Count>EXCEL_MAX_COLS)
            {
                throw new Exception(Strings.TooManyDisplayVariables);
            }



            // Array.Sort with a second array reorders the IDs in step with the names, so
            // paraIDIntArr[i] stays the ID of paraNameStrArr[i]. The names are compared by the
            // default string comparer under the current thread culture.
            paraNameStrArr = new string[parameterNames.Count];
            paraIDIntArr = new int[parameterIDs.Count];
            parameterNames.CopyTo(paraNameStrArr);
            parameterIDs.CopyTo(paraIDIntArr);
            Array.Sort(paraNameStrArr, paraIDIntArr);

            string[] dispNameStrArr;
            int[] dispIDIntArr;

            // Same paired sort for display variables. dispIDIntArr[x] is the DisplayID written in
            // column displayCol + x.
            dispNameStrArr = new string[displayNames.Count];
            dispIDIntArr = new int[displayIDs.Count];
            displayNames.CopyTo(dispNameStrArr);
            displayIDs.CopyTo(dispIDIntArr);
            Array.Sort(dispNameStrArr, dispIDIntArr);


            // variableHashs maps step value to (xprod value → parameter row).
            // marginalVariableHashs maps step value to its list of xprod values.
            // displayResultHashs maps DisplayID to (step value → (xprod value → result row)). All
            // three are rebuilt for each parameter.
            Hashtable variableHashs = new Hashtable();
            Hashtable displayResultHashs = new Hashtable();
            Hashtable marginalVariableHashs = new Hashtable();
            Hashtable rowHashs;
            string paraComment = "";
            string paraCase = "";
            // The first row of the parameter source for this solution and case supplies the case
            // text and comment used in the "Run" heading.
            DataRow keyParaRow = parametricsRows[0];
            if (!keyParaRow.IsNull(2))
                paraCase = (string)keyParaRow[2];
            if (!keyParaRow.IsNull(3))
                paraComment = (string)keyParaRow[3];
            string sCaseID = "";

            // Pads the case number to three digits. Example: caseID 7 gives "007", 42 gives "042",
            // 123 gives "123". Below 1 gives no suffix, and 1000 or more throws before any file is
            // created.
            if (caseID < 1)
                sCaseID = "";
            else if (caseID < 10)
                sCaseID = "00" + caseID;
            else if (caseID >= 10 && caseID < 100)
                sCaseID = "0" + caseID;
            else if (caseID >= 100 && caseID < 1000)
                sCaseID = "" + caseID;
            else
                throw new Exception(Strings.CaseIDError);

            // Example: caseID 7 and outputExt "xls" give Parametrics007.xls and
            // ParametricMarginals007.xls in the database directory.
            excelFileName = excelFilePath + @"\Parametrics" + sCaseID + "." + outputExt;
            excelFileName2 = excelFilePath + @"\ParametricMarginals" + sCaseID + "." + outputExt;

            originalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            englishCulture = new System.Globalization.CultureInfo("en-US");

            // Both workbooks are created and saved under these names now, so CloseExcelFiles only
            // has to flush the buffers and Save.
            OpenExcelFiles(excelFileName, excelFileName2);

            //initialize the file
            //file 1  Parameter table sheet
            WriteSingleCell(0, 0, 0, "Model");
            WriteSingleCell(0, 1, 0, modelName);
            WriteSingleCell(1, 0, 0, "Run");
            // Example: caseID 7, case text "A" and comment "Base" give "Case_7A Base". The
            // unpadded caseID is used here.
            WriteSingleCell(1, 1, 0, "Case_" + caseID + paraCase + " " + paraComment);
            WriteSingleCell(2, 0, 0, "*");
            WriteSingleCell(3, 0, 0, "Parameter");
            WriteSingleCell(3, 1, 0, "Parameter Type");
            WriteSingleCell(3, 2, 0, "Parameter Value");
            // Column layout: 0 name, 1 type, 2 step value, 3 xprod value if present, then the
            // variable value, then one column per display variable. Example: with xprod on and two
            // display variables, "Variable Value" is column 4 and the displays are columns 5 and
            // 6.
            int displayCol = 3;
            if (xprod)
            {
                WriteSingleCell(3, displayCol, 0, "Xprod Value");
                displayCol++;
            }
            WriteSingleCell(3, displayCol, 0, "Variable Value");
            displayCol++;
            for (int i = 0; i < dispNameStrArr.Length; i++)
            {
                WriteSingleCell(3, i + displayCol, 0, dispNameStrArr[i]);
            }


            //file 2  Parameter table sheet
            WriteSingleCell(0, 0, 1, "Model");
            // The second workbook gets the same heading block as the first, so the cell positions
            // below hold for both files.
            WriteSingleCell(0, 1, 1, modelName);
            WriteSingleCell(1, 0, 1, "Run");
            WriteSingleCell(1, 1, 1, "Case_" + caseID + paraCase + " " + paraComment);
            WriteSingleCell(2, 0, 1, "*");
            WriteSingleCell(3, 0, 1, "Parameter");
            WriteSingleCell(3, 1, 1, "Parameter Type");
            WriteSingleCell(3, 2, 1, "Parameter Value");
            displayCol = 3;
            if (xprod)
            {
                WriteSingleCell(3, displayCol, 1, "Xprod Value");
                displayCol++;
            }
            WriteSingleCell(3, displayCol, 1, "Variable Value");
            displayCol++;
            for (int i = 0; i < dispNameStrArr.Length; i++)
            {
                WriteSingleCell(3, i + displayCol, 1, dispNameStrArr[i]);
            }

            // write out data for each parameter variable
            int row1 = 4;
            int tempCol;

            int tempIDNum = 0;
            // tempIDNum walks paraNameStrArr in step with the sorted IDs, so name is the sorted
            // name of paraID.
            foreach (int paraID in paraIDIntArr)
            {
                variableHashs.Clear();
                marginalVariableHashs.Clear();
                displayResultHashs.Clear();
                string name = paraNameStrArr[tempIDNum];
                tempIDNum++;
                // Only this parameter's rows are selected. Column 13 is XprodValue and column 12
                // is Activity in the ParametricsObjectDataSrc select list.
                parametricsRows = parametricsObjTable.Select("SolutionID=" + solID + " AND CaseID=" + caseID + " AND VariableID=" + paraID);
                foreach (DataRow row in parametricsRows)
                {
                    // extract useful data from retrieved rows
                    if (!row.IsNull(2) &&
                        !row.IsNull(4) &&
                        !row.IsNull(9) &&
                        !row.IsNull(10) &&
                        !row.IsNull(12) &&
                        !row.IsNull(13)
                        )
                    {
                        parameterID = (int)row[2];
                        parameterName = (string)row[4];
                        // parameterType keeps the Type of the last qualifying row. That value is
                        // then written on every output row of this parameter.
                        parameterType = (int)row[9];
                        value = (float)(double)row[11];
                        xprodID = (int)row[10];
                        float xprodVal = (float)(double)row[13];
                        if (!row.IsNull(3))
                        {
                            groupID = (int)row[3];
                            if (groupID > 0)
                            {
                                parameterName += " - Group" + groupID;
                            }
                        }

                        // Keys are boxed floats, the same type as the entries in parameterValues.
                        // The lookups with values[y] below rely on that match.
                        if (!variableHashs.ContainsKey(value))
                        {
                            rowHashs = new Hashtable();
                            variableHashs.Add(value, rowHashs);
                        }
                        else
                        {
                            rowHashs = (Hashtable)(variableHashs[value]);
                        }

                        // Hashtable.Add throws on a repeated key, so each (Value, XprodValue) pair
                        // must occur only once per parameter. The primary key set in
                        // ParametricsObjectDataSrc.ReadData enforces this for one case.
                        rowHashs.Add(xprodVal, row);

                        if (!marginalVariableHashs.ContainsKey(value))
                        {
                            values = new ArrayList();
                            marginalVariableHashs.Add(value, values);
                        }
                        else
                        {
                            values = (ArrayList)(marginalVariableHashs[value]);
                        }
                        // The list has no duplicate check. The primary key of
                        // ParametricsObjectDataSrc keeps each xprod value unique per step, so
                        // rowHashs.Add above would throw first.
                        values.Add(xprodVal);
                    }
                }

                // Read variable values

                parametricsRows = parametricsResultTable.Select("SolutionID=" + solID + " AND CaseID=" + caseID + " AND VariableID=" + paraID);
                Hashtable variableResultHashes;
                foreach (DataRow row in parametricsRows)
                {
                    // extract useful data from retrieved rows
                    if (!row.IsNull(2) &&
                        !row.IsNull(3) &&
                        !row.IsNull(5) &&
                        !row.IsNull(6) &&
                        !row.IsNull(9) &&
                        !row.IsNull(10)
                        )
                    {
                        displayID = (int)row[2];
                        displayName = (string)row[3];
                        parameterID = (int)row[5];
                        value = (float)(double)row[6];
                        xprodID = (int)row[9];
                        float xprodVal = (float)(double)row[10];
                        if (!displayResultHashs.ContainsKey(displayID))
                        {
                            variableResultHashes = new Hashtable();
                            displayResultHashs.Add(displayID, variableResultHashes);
                            
                        }
                        else
                        {
                            variableResultHashes = (Hashtable)(displayResultHashs[displayID]);
                        }
                        if (!variableResultHashes.ContainsKey(value))
                        {
                            Hashtable xprodResultHashes = new Hashtable();
                            variableResultHashes.Add(value, xprodResultHashes);
                        }
                        Hashtable resultRows = (Hashtable)variableResultHashes[value];
                        // Hashtable.Add throws if one display variable has two results for the
                        // same step and xprod value. The six-column key set in
                        // ParametricsResultDataSrc.ReadData rules this out within a case.
                        resultRows.Add(xprodVal, row);
                    }
                }
                // output variable values
                if (parameterValues.ContainsKey(paraID))
                {
                    values = (ArrayList)(parameterValues[paraID]);
                    // Ascending sort, so rows run from the lowest step to the highest. values[y]
                    // keeps the boxed float used as hashtable key, and pvalues[y] gives the number
                    // written to the cell.
                    values.Sort();
                    float[] pvalues = new float[values.Count];
                    values.CopyTo(pvalues);

                    for (int y = 0; y < pvalues.Length; y++)
                    {
                        double tempValue = pvalues[y];
                        rowHashs = (Hashtable)(variableHashs[values[y]]);
                        ArrayList xprodVArr = (ArrayList)marginalVariableHashs[values[y]];
                        
                        // Within a step the xprod values go in ascending order. Example: steps 10
                        // and 20 with xprod values 0.5 and 1 give four rows in the order (10,
                        // 0.5), (10, 1), (20, 0.5), (20, 1).
                        xprodVArr.Sort();
                        float[] xprodValuesArr = new float[xprodVArr.Count];
                        xprodVArr.CopyTo(xprodValuesArr);
                        for (int xv = 0; xv < xprodValuesArr.Length; xv++)
                        {
                            double xprodValue1 = xprodValuesArr[xv];
                            DataRow paraRow1 = (DataRow)rowHashs[xprodVArr[xv]];


                            WriteSingleCell(row1, 0, 0, name);
                            WriteSingleCell(row1, 1, 0, parameterType.ToString());
                            // The step value is written as a number, not text, in both files.
                            WriteSingleCell(row1, 2, 0, tempValue, 2);
                            WriteSingleCell(row1, 0, 1, name);
                            WriteSingleCell(row1, 1, 1, parameterType.ToString());
                            WriteSingleCell(row1, 2, 1, tempValue, 2);

                            tempCol = 3;
                            if (xprod)
                            {
                                WriteSingleCell(row1, tempCol, 0, xprodValue1, 2);
                                WriteSingleCell(row1, tempCol, 1, xprodValue1, 2);
                                tempCol++;
                            }
                                    
                            // The parameter's own Activity goes into the "Variable Value" column
                            // of both files. A null leaves the cell empty.
                            if (!paraRow1.IsNull(12))
                            {
                                WriteSingleCell(row1, tempCol, 0,
                                    (double)paraRow1[12], 4);
                                WriteSingleCell(row1, tempCol, 1,
                                    (double)paraRow1[12], 4);
                            }

                            // The column moves on even when nothing was written, so display
                            // columns keep their header positions.
                            tempCol++;
                            

                            // Display cells split by file: Activity (column 7) goes to the first
                            // workbook and MarginalValue (column 8) to the second. A missing
                            // display, step, xprod value or null field leaves a blank cell, and
                            // tempCol still advances for each display.
                            for (int x = 0; x < dispIDIntArr.Length; x++)
                            {
                                if (displayResultHashs.ContainsKey(dispIDIntArr[x]))
                                {
                                    variableResultHashes = (Hashtable)(displayResultHashs[dispIDIntArr[x]]);
                                    if (variableResultHashes.ContainsKey(values[y]))
                                    {
                                        Hashtable resultRows = (Hashtable)variableResultHashes[values[y]];
                                        if (resultRows.ContainsKey(xprodVArr[xv]))
                                        {
                                            DataRow resultRow = (DataRow)resultRows[xprodVArr[xv]];
                                            if (!resultRow.IsNull(7))
                                            {
                                                WriteSingleCell(row1, tempCol, 0,
                                                    (double)resultRow[7], 4);
                                            }
                                            if (!resultRow.IsNull(8))
                                            {
                                                WriteSingleCell(row1, tempCol, 1,
                                                    (double)resultRow[8], 4);
                                            }
                                        }
                                    }
                                }
                                tempCol++;
                            }
                            row1++;
                        }
                    }
                
                }
            }

            // finish output

            CloseExcelFiles();
        }

        /// <summary>
        /// Starts Excel if no instance is held, hides it, then creates two workbooks with a named
        /// sheet each and saves them at once with SaveAs. The format is chosen from the file
        /// extension, so later Save calls reuse those names and formats.
        /// </summary>
        private void OpenExcelFiles(string fileName, string fileName2)
        {
            if (excelApp == null)
            {
                excelApp = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
            }
            // The last four characters of the name. For ".xls" and ".xlw" this includes the dot;
            // for ".xlsx" it is "xlsx", which is why that branch compares without the dot.
            string extension = fileName.Substring(fileName.Length - 4);
            // Any other extension keeps Excel's own default save format.
            object saveFormat = GetProperty(excelApp, "DefaultSaveFormat");
            if (string.Compare(extension, ".xls", true) == 0)
            {
                saveFormat = -4143;
            }
            else if (string.Compare(extension,"xlsx",true) == 0)
            {
                saveFormat = 51;
            }
            else if (string.Compare(extension,".xlw",true) == 0)
            {
                saveFormat = 35;
            }

            // en-US culture is set before the Excel calls, and also before float.Parse of the
            // version string below, so "11.0" parses as 11.
            Thread.CurrentThread.CurrentCulture = englishCulture;

            SetProperty(excelApp, "Visible", false);
            SetProperty(excelApp, "DisplayAlerts", false);
            // New workbooks start with one default sheet. The added named sheet makes a second
            // one, and CloseExcelFiles may delete the default "Sheet1".
            SetProperty(excelApp, "SheetsInNewWorkbook", 1);
            
            excelBooks = GetProperty(excelApp, "Workbooks");

            object[] oExcepArr;
            excelBook = InvokeMethod(excelBooks, "Add", null);
            excelBook2 = InvokeMethod(excelBooks, "Add", null);
            excelSheets = GetProperty(excelBook, "Worksheets");
            excelSheets2 = GetProperty(excelBook2, "Worksheets");            
            excelSheet = InvokeMethod(excelSheets, "Add", null);
            SetProperty(excelSheet, "Name", "ParametricAnalysis");
            excelSheet2 = InvokeMethod(excelSheets2, "Add", null);
            SetProperty(excelSheet2, "Name", "ParametricAnalysisMarginals");

            // The integer part of Excel's version string picks how many SaveAs arguments are
            // passed. Example: "11.0" gives 11 and a 10-slot array; "12.0" or any other value
            // gives 12 slots.
            int versionNumber = (int)float.Parse((string)GetProperty(excelApp, "Version"));
            switch (versionNumber)
            {
                case 10:
                    oExcepArr = new object[10];
                    break;
                case 11:
                    oExcepArr = new object[10];
                    break;
                default:
                    oExcepArr = new object[12];
                    break;
            }

            // Every slot starts as Missing.Value so Excel uses its default for it. Only the file
            // name (slot 0) and save format (slot 1) are set.
            for(int i = 0; i < oExcepArr.Length; i++)
                oExcepArr[i] = Missing.Value;

            oExcepArr[0] = fileName;
            oExcepArr[1] = saveFormat;
            InvokeMethod(excelBook, "SaveAs", oExcepArr);

            // The same argument array is reused with only the name changed, so both workbooks get
            // the same format.
            oExcepArr[0] = fileName2;
            InvokeMethod(excelBook2, "SaveAs", oExcepArr);
            Thread.CurrentThread.CurrentCulture = originalCulture;               
        }
        /// <summary>
        /// Must run after all cells are buffered. Buffers are flushed to both sheets before Save,
        /// and Excel quits at the end, so the next OpenExcelFiles starts a fresh instance.
        /// </summary>
        private void CloseExcelFiles()
        {
            WriteToSheet();
            Thread.CurrentThread.CurrentCulture = englishCulture;

            // The default "Sheet1" of each workbook is looked up by that literal name and deleted
            // only when the thread's own culture has the en-US LCID. Otherwise both workbooks keep
            // it.
            if (originalCulture.LCID == englishCulture.LCID)
            {
                object[] oExcepArr = new object[] { "Sheet1" };
                excelSheet = GetProperty(excelSheets, "Item", oExcepArr);
                excelSheet2 = GetProperty(excelSheets2, "Item", oExcepArr);
                InvokeMethod(excelSheet, "Delete", null);
                InvokeMethod(excelSheet2, "Delete", null);
            }
            Thread.CurrentThread.CurrentCulture = englishCulture;
            InvokeMethod(excelBook, "Save", null);
            InvokeMethod(excelBook2, "Save", null);
            // Close is given false for SaveChanges because both workbooks were saved just before.
            object[] oExcepArr1 = new object[3] { false, Type.Missing, Type.Missing };
            InvokeMethod(excelBook, "Close", oExcepArr1);
            excelBook = null;
            InvokeMethod(excelBook2, "Close", oExcepArr1);
            excelBook2 = null;

            Thread.CurrentThread.CurrentCulture = originalCulture;               

            
            InvokeMethod(excelApp, "Quit", null);
            excelApp = null;
        }
        /// <summary>
        /// Null or empty text writes nothing, so the cell stays blank.
        /// </summary>
        private void WriteSingleCell(int row, int col, int nFile, string text)
        {
            if (text != null && text != "")
            {
                object val = "'" + text;               // We need to put a single quote at the beginning of each text, 
                //                                      // so to have Excel store the cell as text
                LocalWriteSingleCell(row, col, nFile, val);
            }
        }
        /// <summary>
        /// Stores the value as a boxed double, so Excel receives a number. decimals does not affect
        /// what is stored.
        /// </summary>
        private void WriteSingleCell(int row, int col, int nFile, double val, int decimals)
        {
            LocalWriteSingleCell(row, col, nFile, val);
        }
        /// <summary>
        /// Stored with a leading quote like other text, using DateTime.ToString under the current
        /// thread culture.
        /// </summary>
        private void WriteSingleCell(int row, int col, int nFile, System.DateTime val)
        {
            LocalWriteSingleCell(row, col, nFile, "'" + val.ToString());
        }
        /// <summary>
        /// Splits an absolute row into page index and row within the page. Example with 1024 rows
        /// per page: row 2050 gives page 2, row 2. Missing pages up to that index are appended to
        /// the list of the chosen file.
        /// </summary>
        private void LocalWriteSingleCell(int row, int col, int nFile, object data)
        {
            int numRowTo = row / maxRowPerWrite;
            row -= numRowTo * maxRowPerWrite;
            SinglePage singlePage = null;

            if (nFile == 0)
            {
                if (singlePageArr.Count < (numRowTo + 1))
                {
                    for(int i = singlePageArr.Count; i < (numRowTo + 1); i++)
                    {
                        singlePage = new SinglePage();
                        singlePageArr.Add(singlePage);
                    }
                }
                singlePage = (SinglePage)singlePageArr[numRowTo];
            }
            else if (nFile == 1)
            {
                if (singlePageArr2.Count < (numRowTo + 1))
                {
                    for (int i = singlePageArr2.Count; i < (numRowTo + 1); i++)
                    {
                        singlePage = new SinglePage();
                        singlePageArr2.Add(singlePage);
                    }
                }
                singlePage = (SinglePage)singlePageArr2[numRowTo];
            }

            singlePage.SetValue(row, col, data);
        }
        /// <summary>
        /// Starts both files at row 0, so the first page range begins at Excel row 1, since Excel's
        /// Cells indexes are 1-based.
        /// </summary>
        private int WriteToSheet()
        {
            return WriteToSheet(0);
        }

        /// <summary>
        /// Writes each page of both buffers with one Range.Value assignment built from the page's
        /// array. curRow is reset for each file so both sheets start at the same row. Each range
        /// ends at rowStart + RowEnd and the next page begins on the row after it. Both lists are
        /// cleared, so a second call writes nothing. The return value is the last row reached for
        /// the second file.
        /// </summary>
        private int WriteToSheet(int rowStart)
        {
            int originalRow = rowStart;
            int curRow = rowStart;
            Thread.CurrentThread.CurrentCulture = englishCulture;

            int lastCol, firstCol;
            object beginCell, endCell;
            object cellRange = null;

            for (int k = 0; k < 2; k++)
            {
                curRow = originalRow;
                rowStart = curRow;
                if (k == 0)
                {
                    foreach (SinglePage page in singlePageArr)
                    {
                        rowStart = curRow + 1;
                        firstCol = 1;
                        curRow = rowStart + page.RowEnd;
                        lastCol = firstCol + page.ColEnd;
                        beginCell = GetProperty(excelSheet, "Cells", rowStart, firstCol);
                        endCell = GetProperty(excelSheet, "Cells", curRow, lastCol);
                        cellRange = GetProperty(excelSheet, "Range", beginCell, endCell);
                        SetProperty(cellRange, "Value", page.GetValueSafeArray());
                    }
                    singlePageArr.Clear();
                }
                else if (k == 1)
                {
                    foreach (SinglePage page in singlePageArr2)
                    {
                        rowStart = curRow + 1;
                        firstCol = 1;
                        curRow = rowStart + page.RowEnd;
                        lastCol = firstCol + page.ColEnd;
                        beginCell = GetProperty(excelSheet2, "Cells", rowStart, firstCol);
                        endCell = GetProperty(excelSheet2, "Cells", curRow, lastCol);
                        cellRange = GetProperty(excelSheet2, "Range", beginCell, endCell);
                        SetProperty(cellRange, "Value", page.GetValueSafeArray());
                    }
                    singlePageArr2.Clear();
                }
            }

            Thread.CurrentThread.CurrentCulture = originalCulture;                
            return curRow;
        }
        /// <summary>
        /// Late-bound property set: InvokeMember on a COM object's runtime type dispatches by name
        /// through IDispatch.
        /// </summary>
        private void SetProperty(object obj, string sProperty, object oValue)
        {
            object[] oExcepArr = new object[1] { oValue };
            obj.GetType().InvokeMember(sProperty, BindingFlags.SetProperty, null, obj, oExcepArr);
        }
        /// <summary>
        /// Passes oValue as the only argument of a property get, as in an indexed property.
        /// </summary>
        private object GetProperty(object obj, string sProperty, object oValue)
        {
            object[] oExcepArr = new object[1] { oValue };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, oExcepArr);
        }

        /// <summary>
        /// Two-argument property get, used for Cells(row, col) and Range(begin, end).
        /// </summary>
        private object GetProperty(object obj, string sProperty, object oValue1, object oValue2)
        {
            object[] oExcepArr = new object[2] { oValue1, oValue2 };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, oExcepArr);
        }

        private object GetProperty(object obj, string sProperty)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, null);
        }

        /// <summary>
        /// A null oParam calls the member with no arguments. A call like InvokeMethod(x, "Add",
        /// null) binds to this overload because object[] is more specific than object.
        /// </summary>
        private object InvokeMethod(object obj, string sProperty, object[] oParam)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oParam);
        }
        /// <summary>
        /// Wraps one value as the only argument of the method call.
        /// </summary>
        private object InvokeMethod(object obj, string sProperty, object oValue)
        {
            object[] oExcepArr = new object[1] { oValue };
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oExcepArr);
        }



    }

/// <summary>
/// Description for the result of a solution performed on a case file. This class is intended to retrieve solution data
/// from Model.mdb
/// </summary>
public class ParametricsObjectDataSrc : AbstractPimsDataSrc
{
    #region Constructors

    /// <summary>
    /// Both constructors pass getLatestResults to the base class, and GetSelectSQL reads it back to
    /// choose the query.
    /// </summary>
    public ParametricsObjectDataSrc( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection )
        : base( dataObjectFactory, dbConnection ) {}

    public ParametricsObjectDataSrc( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection
        , bool getLatestResults )
        : base( dataObjectFactory, dbConnection, getLatestResults ) {}
    #endregion

    #region Methods
    /// <summary>
    /// Used by derived classes to get its own select SQL, if they want to use a phone and nail SQL
    /// </summary>
    /// <returns></returns>
    public override string GetSelectSQL()
    {
        // Joins each parameter to its per-step results on SolutionID, CaseID and VariableID. The
        // select order fixes the column indices read in OutputToExcelSheet: 2 VariableID, 3
        // GroupID, 4 Name, 9 Type, 10 XprodID, 11 Value, 12 Activity, 13 XprodValue. With
        // getLatestResults only the highest SolutionID in PrSolution is kept.
        StringBuilder builder = new StringBuilder(512);
        if (getLatestResults)
        {
            builder.Append("SELECT PrParaObj.SolutionID, PrParaObj.CaseID, PrParaObj.VariableID, PrParaObj.GroupID, PrParaObj.Name,");
            builder.Append(" PrParaObj.Description, PrParaObj.ValueBegin,");
            builder.Append(" PrParaObj.ValueDelta, PrParaObj.ValueEnd, PrParaObj.Type, PrParaObj.XprodID, PrParaResult.Value,");
            builder.Append(" PrParaResult.Activity, PrParaResult.XprodValue FROM PrParaObj, PrParaResult WHERE");
            builder.Append(" PrParaObj.SolutionID=PrParaResult.SolutionID AND PrParaObj.CaseID=PrParaResult.CaseID");
            builder.Append(" AND PrParaObj.VariableID=PrParaResult.VariableID");
            builder.Append(" AND PrParaObj.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
            builder.Append(" ORDER BY PrParaObj.CaseID, PrParaObj.GroupID, PrParaResult.Value, PrParaObj.Type, PrParaObj.XprodID, PrParaResult.XprodValue ");
        }
        else
        {
            builder.Append("SELECT PrParaObj.SolutionID, PrParaObj.CaseID, PrParaObj.VariableID, PrParaObj.GroupID, PrParaObj.Name,");
            builder.Append(" PrParaObj.Description, PrParaObj.ValueBegin,");
            builder.Append(" PrParaObj.ValueDelta, PrParaObj.ValueEnd, PrParaObj.Type, PrParaObj.XprodID, PrParaResult.Value,");
            builder.Append(" PrParaResult.Activity, PrParaResult.XprodValue FROM PrParaObj, PrParaResult WHERE");
            builder.Append(" PrParaObj.SolutionID=PrParaResult.SolutionID AND PrParaObj.CaseID=PrParaResult.CaseID");
            builder.Append(" AND PrParaObj.VariableID=PrParaResult.VariableID");
            builder.Append(" ORDER BY PrParaObj.SolutionID, PrParaObj.CaseID, PrParaObj.GroupID,");
            builder.Append(" PrParaResult.Value, PrParaObj.Type, PrParaObj.XprodID, PrParaResult.XprodValue");
        }
        return builder.ToString();
    }

    /// <summary>
    /// Used for debugging purpose so it knows what this instance is for
    /// </summary>
    /// <returns></returns>
    public override string GetTableName()
    {
        // Name reported for this source, matching the first table in its select.
        return "PrParaObj";
    }

    /// <summary>
    /// Sets the primary key only after a successful base read. If the read failed, the table keeps
    /// no key.
    /// </summary>
    public override void ReadData()
    {
        base.ReadData();
        // if the read process has failed then return immediately
        if (readDataFailed)
            return;

        // set up primary key
        DataTable table = GetDataTable();
        // The key (SolutionID, VariableID, Value, XprodValue, CaseID) makes duplicate steps of a
        // case fail when the data is loaded. The export loop relies on this uniqueness.
        DataColumn[] keys = new DataColumn[5];
        keys[0] = table.Columns["SolutionID"];
        keys[1] = table.Columns["VariableID"];
        keys[2] = table.Columns["Value"];
        keys[3] = table.Columns["XprodValue"];
        keys[4] = table.Columns["CaseID"];
        table.PrimaryKey = keys;
    }
    #endregion
}

/// <summary>
/// Description for the result of a solution performed on a case file. This class is intended to retrieve solution data
/// from the Model.mdb
/// </summary>
public class ParametricsResultDataSrc : AbstractPimsDataSrc
{
    #region Constructors

    public ParametricsResultDataSrc( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection )
        : base( dataObjectFactory, dbConnection ) {}

    public ParametricsResultDataSrc( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection
        , bool getLatestResults )
        : base( dataObjectFactory, dbConnection, getLatestResults ) {}
    #endregion

    #region Methods
    /// <summary>
    /// Used by derived classes to get its own select SQL, if they want to use a phone and nail SQL
    /// </summary>
    /// <returns></returns>
    public override string GetSelectSQL()
    {
        // Joins display variables to their results on SolutionID, CaseID and DisplayID. Column
        // positions match the indices OutputToExcelSheet reads, and with getLatestResults only the
        // highest SolutionID in PrSolution is kept.
        StringBuilder builder = new StringBuilder(600);
        if (getLatestResults)
        {
            builder.Append("SELECT PrDisplay.SolutionID, PrDisplay.CaseID, PrDisplay.DisplayID, PrDisplay.Name,");
            builder.Append(" PrDisplay.Description, PrDisplayResult.VariableID, PrDisplayResult.Value,");
            builder.Append(" PrDisplayResult.Activity, PrDisplayResult.MarginalValue, PrDisplayResult.XprodId, PrDisplayResult.XprodValue FROM PrDisplay, PrDisplayResult WHERE");
            builder.Append(" PrDisplay.SolutionID=PrDisplayResult.SolutionID AND PrDisplay.CaseID=PrDisplayResult.CaseID");
            builder.Append(" AND PrDisplay.DisplayID=PrDisplayResult.DisplayID");
            builder.Append(" AND PrDisplay.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
            builder.Append(" ORDER BY PrDisplay.CaseID, PrDisplay.DisplayID, PrDisplayResult.Value, PrDisplayResult.XprodID, PrDisplayResult.XprodValue  ");
        }
        else
        {
            builder.Append("SELECT PrDisplay.SolutionID, PrDisplay.CaseID, PrDisplay.DisplayID, PrDisplay.Name,");
            builder.Append(" PrDisplay.Description, PrDisplayResult.VariableID, PrDisplayResult.Value,");
            builder.Append(" PrDisplayResult.Activity, PrDisplayResult.MarginalValue, PrDisplayResult.XprodId, PrDisplayResult.XprodValue FROM PrDisplay, PrDisplayResult WHERE");
            builder.Append(" PrDisplay.SolutionID=PrDisplayResult.SolutionID AND PrDisplay.CaseID=PrDisplayResult.CaseID");
            builder.Append(" AND PrDisplay.DisplayID=PrDisplayResult.DisplayID");
            builder.Append(" ORDER BY PrDisplay.SolutionID, PrDisplay.CaseID, PrDisplay.DisplayID, PrDisplayResult.Value, PrDisplayResult.XprodID, PrDisplayResult.XprodValue  ");
        }
        return builder.ToString();
    }

    /// <summary>
    /// Used for debugging purpose so it knows what this instance is for
    /// </summary>
    /// <returns></returns>
    public override string GetTableName()
    {
        // Name reported for this source.
        return "PrDisplayResult";
    }

    /// <summary>
    /// Same order as the parameter source: base read, then stop on failure, then the key.
    /// </summary>
    public override void ReadData()
    {
        base.ReadData();
        // if the read process has failed then return immediately
        if (readDataFailed)
            return;

        // set up primary key
        DataTable table = GetDataTable();
        // The key adds DisplayID, so each display variable has at most one result per case,
        // parameter step and xprod value.
        DataColumn[] keys = new DataColumn[6];
        keys[0] = table.Columns["SolutionID"];
        keys[1] = table.Columns["VariableID"];
        keys[2] = table.Columns["Value"];
        keys[3] = table.Columns["DisplayID"];
        keys[4] = table.Columns["XprodValue"];
        keys[5] = table.Columns["CaseID"];
        table.PrimaryKey = keys;
    }
    #endregion
}


/// <summary>
/// Responsible for obtaining range analysis data from tables PrRangeAnalysis and PrSolutionAnalysis
/// </summary>
public class RangeAnalysisDataSrc : AbstractPimsDataSrc
{
    #region Constructors
    /// <summary>
    /// Both constructors forward to the base class. getLatestResults limits the query to the newest
    /// solution.
    /// </summary>
    public RangeAnalysisDataSrc( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection )
        : base( dataObjectFactory, dbConnection ) {}

    public RangeAnalysisDataSrc( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection
        , bool getLatestResults )
        : base( dataObjectFactory, dbConnection, getLatestResults ) {}
    #endregion

    #region Methods

    /// <summary>
    ///Used by derived classes to get its own select SQL, if they want to use a phone and nail SQL
    /// </summary>
    /// <returns></returns>
    public override string GetSelectSQL()
    {
        // Pairs each range-analysis entry with the solution-analysis row of the same solution and
        // case. Column positions are given by SQLColumnOrder, and no order is requested.
        StringBuilder builder = new StringBuilder(512);
        if (getLatestResults)
        {
            builder.Append("SELECT PrRangeAnalysis.SolutionID, PrRangeAnalysis.CaseID, PrRangeAnalysis.RangeTypeID,");
            builder.Append(" PrSolutionAnalysis.Description, PrSolutionAnalysis.CaseDescription,");
            builder.Append(" PrSolutionAnalysis.ModelName FROM PrRangeAnalysis, PrSolutionAnalysis");
            builder.Append(" WHERE PrRangeAnalysis.SolutionID=PrSolutionAnalysis.SolutionID AND PrRangeAnalysis.CaseID=PrSolutionAnalysis.CaseID");
            builder.Append(" AND PrRangeAnalysis.SolutionID = (SELECT MAX(PrSolution.SolutionID) FROM PrSolution) ");
        }
        else
        {
            builder.Append("SELECT PrRangeAnalysis.SolutionID, PrRangeAnalysis.CaseID, PrRangeAnalysis.RangeTypeID,");
            builder.Append(" PrSolutionAnalysis.Description, PrSolutionAnalysis.CaseDescription,");
            builder.Append(" PrSolutionAnalysis.ModelName FROM PrRangeAnalysis, PrSolutionAnalysis");
            builder.Append(" WHERE PrRangeAnalysis.SolutionID=PrSolutionAnalysis.SolutionID AND PrRangeAnalysis.CaseID=PrSolutionAnalysis.CaseID");
        }
        return builder.ToString();
    }

    /// <summary>
    /// Sets case-sensitive comparison on the table and a key of SolutionID and CaseID, so each case
    /// has at most one entry per solution. Skipped if the base read failed.
    /// </summary>
    public override void ReadData()
    {
        base.ReadData();
        // if the read process has failed then return immediately
        if (readDataFailed)
        {
            return;
        }

        // set up primary key
        DataTable table = GetDataTable();
        // With CaseSensitive set, string comparisons in this table's Select filters and key
        // lookups tell upper and lower case apart.
        table.CaseSensitive = true;
        DataColumn[] keys = new DataColumn[ 2 ];
        keys[ 0 ] = table.Columns[ "SolutionID" ];
        keys[ 1 ] = table.Columns[ "CaseID" ];
        table.PrimaryKey = keys;
    }

    public override string GetTableName()
    {
        // Name reported for this source, which is not a table in its select.
        return "RangeAnalysisEntry";
    }

    #endregion

    #region Nested enu
    /// <summary>
    /// Mapping the index of the table returned by SQL
    /// </summary>
    public enum SQLColumnOrder
    {
        /// <summary>
        /// Enum values run from 0 to 5 in the same order as the columns of GetSelectSQL, so
        /// (int)SQLColumnOrder.ModelName is 5.
        /// </summary>
        SolutionId,
        CaseId,
        RangeTypeId,
        Description,
        CaseDescription,
        ModelName
    };
    #endregion
} // class RangeAnalysisDataSrc

#region RangeAnalysisGroup
/// <summary>
/// DataViewCategory instance used to represent rangeAnalysis in the DataView tree view
/// </summary>
public class RangeAnalysisGroup : DataViewCategoryGroup
{
    #region Instance Fields
    // can be Feedstock, Product, or Capacity
    private string initialOption;
    #endregion

    /// <summary>
    /// Adds three subgroups in the fixed order Feedstock, Product, Capacity. Only the one whose
    /// untranslated name exactly equals initialOption gets focus. Labels pass through GetString,
    /// while the comparison uses the plain literals. An option matching none leaves all three
    /// without focus.
    /// </summary>
    public RangeAnalysisGroup(string initialOption)
    {
        this.initialOption = initialOption;
        displayName = GetString("Ranging Analysis");
        RangeAnalysisSubGroup subGroup = new RangeAnalysisSubGroup(GetString("Feedstock"));
            if (initialOption == "Feedstock")
                subGroup.IsOnFocus = true;
            AddChild(subGroup);
            subGroup = new RangeAnalysisSubGroup(GetString("Product"));
            if (initialOption == "Product")
                subGroup.IsOnFocus = true;
            AddChild(subGroup);
            subGroup = new RangeAnalysisSubGroup(GetString("Capacity"));
            if (initialOption == "Capacity")
                subGroup.IsOnFocus = true;
            AddChild(subGroup);
    }

    /// <summary>
    /// Hands the option on to each child in insertion order, so each subgroup builds its own
    /// children.
    /// </summary>
    public override void SpawnChildren(string initShowOption)
    {
            foreach (DataViewCategoryGroup child in children)
            {
                child.SpawnChildren(initShowOption);
            }
    }
}
#endregion
}
