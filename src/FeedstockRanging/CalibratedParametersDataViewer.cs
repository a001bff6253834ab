/*
 * Builds an HTML table of calibrated cut parameters for one solution, case and unit, and shows it
 * in the inherited browser. ViewData reads the cut, cut-control and quality tables from
 * SolutionAnalysisDataSrcs and resolves the quality IDs of four report tags. It then writes one
 * row per cut: new and prior values for SITOP, SIBTM and ECPINT, and a new value for ECP, each
 * followed by a Bound cell that flags values sitting on a limit. Writing follows the base-class
 * order from StartWriting to EndWriting, then the browser navigates to the file, and UnitName
 * should be set beforehand so the unit appears in the title.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AspenPimsDataSource;

namespace FeedstockRanging
{
  /// <summary>
  /// Summary description for CalibratedParametersDataViewer.
  /// </summary>
  public class CalibratedParametersDataViewer : AbstractTableDataViewer
  {
    /// <summary>
    /// Shown after displayName in the title row. Only the UnitName setter assigns it, and an unset
    /// name leaves the title ending in the separator.
    /// </summary>
    protected string unitName;

    /// <summary>
    /// Keys from the constructor; they filter the selects and form the first three parts of each
    /// control-row key.
    /// </summary>
    protected int solID = -1;
    protected int unitID = -1;
    protected int caseID = -1;

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    /// <param name="solID">Solution ID</param>
    /// <param name="caseID">Case ID</param>
    /// <param name="unitID">Unit ID</param>
    public CalibratedParametersDataViewer(int solID, int caseID, int unitID)
    {
      this.solID = solID;
      this.unitID = unitID;
      this.caseID = caseID;
      displayName = GetString("Calibrated Parameters");
    }

    /// <summary>
    /// Updates the viewer to reflect new calculation results.
    /// </summary>
    /// <param name="viewControl">The control</param>
    public override void ViewData(Control viewControl)
    {
      // Three tables feed the report: cut rows give tags and prior values, control rows give new
      // values and limits, and quality rows map report tags to IDs.
      AbstractPimsDataSrc cutSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCut");
      AbstractPimsDataSrc controlSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCutControl");
      AbstractPimsDataSrc qualitySrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdQuality");

      DataTable cutTbl = cutSrc.GetDataTable();
      DataTable controlTbl = controlSrc.GetDataTable();
      DataTable qualityTbl = qualitySrc.GetDataTable();

      // Columns are looked up once and then reused as indexers for every row below.
      DataColumn cutTblCutID = cutTbl.Columns["CutID"];
      DataColumn cutTblRptTag = cutTbl.Columns["ReportTag"];
      DataColumn cutTblSITOP = cutTbl.Columns["SITOP"];
      DataColumn cutTblSIBTM = cutTbl.Columns["SIBTM"];
      DataColumn cutTblECPINT = cutTbl.Columns["ECPINT"];
      DataColumn cutTblDescription = cutTbl.Columns["Description"];

      DataColumn controlTbl_Activity = controlTbl.Columns["Activity"];
      DataColumn controlTbl_MinValue = controlTbl.Columns["MinValue"];
      DataColumn controlTbl_MaxValue = controlTbl.Columns["MaxValue"];

      DataColumn qualityTbl_QualityID = qualityTbl.Columns["QualityID"];

      // Each select keeps rows of this solution whose ReportTag equals the GetString text for the
      // tag; only the first match's QualityID is used.
      DataRow[] sitopQualityRows = qualityTbl.Select("SolutionID=" + solID + " AND ReportTag='" + GetString("SITOP") + "'");
      DataRow[] sibtmQualityRows = qualityTbl.Select("SolutionID=" + solID + " AND ReportTag='" + GetString("SIBTM") + "'");
      DataRow[] ecpintQualityRows = qualityTbl.Select("SolutionID=" + solID + " AND ReportTag='" + GetString("ECPINT") + "'");
      DataRow[] ecpQualityRows = qualityTbl.Select("SolutionID=" + solID + " AND ReportTag='" + GetString("ECP") + "'");

      // -1 marks a tag that was not found or whose QualityID is null.
      int sitopQualityID = -1;
      int sibtmQualityID = -1;
      int ecpintQualityID = -1;
      int ecpQualityID = -1;

      if (sitopQualityRows.Length != 0 && !sitopQualityRows[0].IsNull(qualityTbl_QualityID))
      {
        // Unboxing with this cast requires QualityID to hold an int.
        sitopQualityID = (int)sitopQualityRows[0][qualityTbl_QualityID];
      }
      if (sibtmQualityRows.Length != 0 && !sibtmQualityRows[0].IsNull(qualityTbl_QualityID))
      {
        sibtmQualityID = (int)sibtmQualityRows[0][qualityTbl_QualityID];
      }
      if (ecpintQualityRows.Length != 0 && !ecpintQualityRows[0].IsNull(qualityTbl_QualityID))
      {
        ecpintQualityID = (int)ecpintQualityRows[0][qualityTbl_QualityID];
      }
      if (ecpQualityRows.Length != 0 && !ecpQualityRows[0].IsNull(qualityTbl_QualityID))
      {
        ecpQualityID = (int)ecpQualityRows[0][qualityTbl_QualityID];
      }

      // All four IDs are needed for the control-row keys, so a missing one aborts here. This
      // happens before StartWriting, which leaves any earlier HTML file untouched.
      if (sitopQualityID < 0 || sibtmQualityID < 0 || ecpintQualityID < 0 || ecpQualityID < 0)
      {
        throw new Exception("PrScdQuality table does not contain SITOP, SIBTM, ECPINT or ECP info");
      }

      // From here the order follows the base class: open the file, write the head and title, then
      // open the table.
      StartWriting();
      WriteHeader();
      WriteTableTitle();
      WriteTableStart();

      //Title
      WriteTableRowStart(true);
      // The title row spans the report's twelve columns: one blank cell, the title over nine and a
      // blank over two.
      WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Left);
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 9, TableCellAlignment.Center);
      // If UnitName was never set, unitName is null, and concatenating null adds nothing.
      WriteText(displayName + " -- " + unitName);
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 2, TableCellAlignment.Left);
      WriteTableCellEnd();
      WriteTableRowEnd();

      //Header row
      WriteTableRowStart(true);
      // First header row: Cut, then group headings spanning 3, 3, 3 and 2 columns, again twelve
      // columns in all.
      WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Left);
      WriteText(GetString("Cut"));
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 3, TableCellAlignment.Center);
      WriteText(GetString("SITOP"));
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 3, TableCellAlignment.Center);
      WriteText(GetString("SIBTM"));
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 3, TableCellAlignment.Center);
      WriteText(GetString("ECPINT"));
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 2, TableCellAlignment.Center);
      WriteText(GetString("Effective Cut Point"));
      WriteTableCellEnd();
      WriteTableRowEnd();
      // Second header row labels each column inside its group. ECP has no Prior column because no
      // prior ECP value is read from the cut table.
      WriteTableRowStart(true);
      WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Left);
      WriteTableCellEnd();
      {
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("New"));
        WriteTableCellEnd();
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("Prior"));
        WriteTableCellEnd();
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("Bound"));
        WriteTableCellEnd();
      }
      {
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("New"));
        WriteTableCellEnd();
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("Prior"));
        WriteTableCellEnd();
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("Bound"));
        WriteTableCellEnd();
      }
      {
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("New"));
        WriteTableCellEnd();
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("Prior"));
        WriteTableCellEnd();
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("Bound"));
        WriteTableCellEnd();
      }
      {
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("ECP"));
        WriteTableCellEnd();
        WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
        WriteText(GetString("Bound"));
        WriteTableCellEnd();
      }
      WriteTableRowEnd();

      // These values are reused across cuts. The HasValue flags are reset for every row, so a
      // value from an earlier cut is never compared against this cut's limits.
      int cutID;
      DataRow sitopControl, sibtmControl, ecpintControl, ecpControl;
      double sitopValue = 0.0;
      double sibtmValue = 0.0;
      double ecpintValue = 0.0;
      double ecpValue = 0.0;

      double minValue, maxValue;
      bool sitopHasValue, sibtmHasValue, ecpintHasValue, ecpHasValue;

      // Cuts of this solution and unit, in the order Select returns them; caseID plays no part in
      // this filter.
      DataRow[] rows = cutTbl.Select("SolutionID=" + solID + " AND UnitID=" + unitID);
      foreach (DataRow row in rows)
      {
        // Cuts missing an ID, a tag or any prior value are skipped entirely, so every written row
        // has all twelve cells.
        if (!row.IsNull(cutTblCutID) && !row.IsNull(cutTblRptTag) && !row.IsNull(cutTblSITOP) && !row.IsNull(cutTblSIBTM) && !row.IsNull(cutTblECPINT))
        {
          cutID = (int)row[cutTblCutID];
          // Rows.Find needs a primary key on the control table in this column order: solution,
          // case, unit, cut, quality. A missing row returns null and gives blank New and Bound
          // cells.
          sitopControl = controlTbl.Rows.Find(new object[] { solID, caseID, unitID, cutID, sitopQualityID });
          sibtmControl = controlTbl.Rows.Find(new object[] { solID, caseID, unitID, cutID, sibtmQualityID });
          ecpintControl = controlTbl.Rows.Find(new object[] { solID, caseID, unitID, cutID, ecpintQualityID });
          ecpControl = controlTbl.Rows.Find(new object[] { solID, caseID, unitID, cutID, ecpQualityID });

          WriteTableRowStart(false);
          WriteTableCellStart(false, true, 1, 1, TableCellAlignment.Left);
          WriteText((string)row[cutTblRptTag]);
          WriteTableCellEnd();

          // Each parameter fills New, Prior and Bound cells. A blank New cell comes from a null
          // Activity or a missing control row.
          sitopHasValue = false;
          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          if (sitopControl != null && !sitopControl.IsNull(controlTbl_Activity))
          {
            sitopHasValue = true;
            sitopValue = (double)sitopControl[controlTbl_Activity];
            WriteDecimal(sitopValue, 4);
          }
          WriteTableCellEnd();
          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          // The Prior value comes straight from the cut row, which the check above guarantees is
          // not null, and is always written to four decimals.
          WriteDecimal((double)row[cutTblSITOP], 4);
          WriteTableCellEnd();

          // Records whether the Bound cell has already been opened with a label, so exactly one
          // cell start is written for it.
          bool nColorWritten = false;
          // The Bound cell names a limit only when there is a new value and at least one limit.
          if (sitopHasValue)
          {
            if (!sitopControl.IsNull(controlTbl_MinValue) || !sitopControl.IsNull(controlTbl_MaxValue))
            {
              // Equal limits mean a fixed value. This test runs first, so a fixed parameter is
              // labelled at fixed limit in purple even though its value also equals each limit;
              // min 0.5 and max 0.5 always give that label.
              if (!sitopControl.IsNull(controlTbl_MinValue) && !sitopControl.IsNull(controlTbl_MaxValue))
              {
                minValue = (double)sitopControl[controlTbl_MinValue];
                maxValue = (double)sitopControl[controlTbl_MaxValue];

                if (minValue == maxValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 2);
                  WriteText(GetString("at fixed limit"));
                  nColorWritten = true;
                }
              }

              // Comparisons use exact double equality. With limits 0.2 and 0.9, a value of 0.2
              // reads at lower limit in blue, 0.9 reads at upper limit in red, and 0.5 leaves the
              // cell blank.
              if (!nColorWritten && !sitopControl.IsNull(controlTbl_MinValue))
              {
                minValue = (double)sitopControl[controlTbl_MinValue];
                if (minValue == sitopValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 0);
                  WriteText(GetString("at lower limit"));
                  nColorWritten = true;
                }
              }

              // The upper check runs only when neither earlier test wrote a label, so a value
              // equal to both limits never opens a second cell.
              if (!nColorWritten && !sitopControl.IsNull(controlTbl_MaxValue))
              {
                maxValue = (double)sitopControl[controlTbl_MaxValue];
                if (maxValue == sitopValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 1);
                  WriteText(GetString("at upper limit"));
                  nColorWritten = true;
                }
              }
            }
          }
          // A value between its limits, or one without a value or limits, gets an empty cell,
          // written as a non-breaking space.
          if (!nColorWritten)
          {
            WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
            WriteText("");
          }
          WriteTableCellEnd();

          // SIBTM repeats the SITOP sequence: New from its control row, Prior from the cut row,
          // then the same fixed, lower and upper tests for its Bound cell.
          sibtmHasValue = false;
          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          if (sibtmControl != null && !sibtmControl.IsNull(controlTbl_Activity))
          {
            sibtmHasValue = true;
            sibtmValue = (double)sibtmControl[controlTbl_Activity];
            WriteDecimal(sibtmValue, 4);
          }
          WriteTableCellEnd();
          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          WriteDecimal((double)row[cutTblSIBTM], 4);
          WriteTableCellEnd();

          // Reset here so the SITOP result cannot suppress or double this Bound cell.
          nColorWritten = false;
          if (sibtmHasValue)
          {
            if (!sibtmControl.IsNull(controlTbl_MinValue) || !sibtmControl.IsNull(controlTbl_MaxValue))
            {
              if (!sibtmControl.IsNull(controlTbl_MinValue) && !sibtmControl.IsNull(controlTbl_MaxValue))
              {
                minValue = (double)sibtmControl[controlTbl_MinValue];
                maxValue = (double)sibtmControl[controlTbl_MaxValue];

                if (minValue == maxValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 2);
                  WriteText(GetString("at fixed limit"));
                  nColorWritten = true;
                }
              }

              if (!nColorWritten && !sibtmControl.IsNull(controlTbl_MinValue))
              {
                minValue = (double)sibtmControl[controlTbl_MinValue];
                if (minValue == sibtmValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 0);
                  WriteText(GetString("at lower limit"));
                  nColorWritten = true;
                }
              }

              if (!nColorWritten && !sibtmControl.IsNull(controlTbl_MaxValue))
              {
                maxValue = (double)sibtmControl[controlTbl_MaxValue];
                if (maxValue == sibtmValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 1);
                  WriteText(GetString("at upper limit"));
                  nColorWritten = true;
                }
              }
            }
          }
          if (!nColorWritten)
          {
            WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
            WriteText("");
          }
          WriteTableCellEnd();

          // ECPINT follows the same New, Prior and Bound pattern, using its own control row and
          // prior column.
          ecpintHasValue = false;
          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          if (ecpintControl != null && !ecpintControl.IsNull(controlTbl_Activity))
          {
            ecpintHasValue = true;
            ecpintValue = (double)ecpintControl[controlTbl_Activity];
            WriteDecimal(ecpintValue, 4);
          }
          WriteTableCellEnd();
          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          WriteDecimal((double)row[cutTblECPINT], 4);
          WriteTableCellEnd();

          nColorWritten = false;
          if (ecpintHasValue)
          {
            if (!ecpintControl.IsNull(controlTbl_MinValue) || !ecpintControl.IsNull(controlTbl_MaxValue))
            {
              if (!ecpintControl.IsNull(controlTbl_MinValue) && !ecpintControl.IsNull(controlTbl_MaxValue))
              {
                minValue = (double)ecpintControl[controlTbl_MinValue];
                maxValue = (double)ecpintControl[controlTbl_MaxValue];

                if (minValue == maxValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 2);
                  WriteText(GetString("at fixed limit"));
                  nColorWritten = true;
                }
              }

              if (!nColorWritten && !ecpintControl.IsNull(controlTbl_MinValue))
              {
                minValue = (double)ecpintControl[controlTbl_MinValue];
                if (minValue == ecpintValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 0);
                  WriteText(GetString("at lower limit"));
                  nColorWritten = true;
                }
              }

              if (!nColorWritten && !ecpintControl.IsNull(controlTbl_MaxValue))
              {
                maxValue = (double)ecpintControl[controlTbl_MaxValue];
                if (maxValue == ecpintValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 1);
                  WriteText(GetString("at upper limit"));
                  nColorWritten = true;
                }
              }
            }
          }
          if (!nColorWritten)
          {
            WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
            WriteText("");
          }
          WriteTableCellEnd();

          // ECP writes only New and Bound, two cells that match the two-column group in the
          // header.
          ecpHasValue = false;
          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          if (ecpControl != null && !ecpControl.IsNull(controlTbl_Activity))
          {
            ecpHasValue = true;
            ecpValue = (double)ecpControl[controlTbl_Activity];
            WriteDecimal(ecpValue, 4);
          }
          WriteTableCellEnd();

          nColorWritten = false;
          if (ecpHasValue)
          {
            if (!ecpControl.IsNull(controlTbl_MinValue) || !ecpControl.IsNull(controlTbl_MaxValue))
            {
              if (!ecpControl.IsNull(controlTbl_MinValue) && !ecpControl.IsNull(controlTbl_MaxValue))
              {
                minValue = (double)ecpControl[controlTbl_MinValue];
                maxValue = (double)ecpControl[controlTbl_MaxValue];

                if (minValue == maxValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 2);
                  WriteText(GetString("at fixed limit"));
                  nColorWritten = true;
                }
              }

              if (!nColorWritten && !ecpControl.IsNull(controlTbl_MinValue))
              {
                minValue = (double)ecpControl[controlTbl_MinValue];
                if (minValue == ecpValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 0);
                  WriteText(GetString("at lower limit"));
                  nColorWritten = true;
                }
              }

              if (!nColorWritten && !ecpControl.IsNull(controlTbl_MaxValue))
              {
                maxValue = (double)ecpControl[controlTbl_MaxValue];
                if (maxValue == ecpValue)
                {
                  WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, 1);
                  WriteText(GetString("at upper limit"));
                  nColorWritten = true;
                }
              }
            }
          }
          if (!nColorWritten)
          {
            WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
            WriteText("");
          }
          WriteTableCellEnd();

          WriteTableRowEnd();
        }
      }
      // Close the table and the document, then flush and close the file before the browser loads
      // it.
      WriteTableEnd();
      WriteFooter();
      EndWriting();

      // Navigate loads the written file into the browser that CreateViewControl or SetViewControl
      // set.
      axWebBrowser.Navigate(htmlPath, false);
    }

    /// <summary>
    /// Set the unit name
    /// </summary>
    public string UnitName
    {
      // Write-only. Set it before ViewData so the title row includes the unit.
      set
      {
        unitName = value;
      }
    }
  }
}
