/*
 * Builds an HTML table of crude charges for one solution, unit and case, with test and calculated
 * values side by side, and shows it in the inherited browser. ViewData reads PrScdCharge rows and
 * sums the complete ones for a Total row. It colours each calculated value by how far it lies from
 * the test value, measured in multiples of the AstmTest tolerance, and adds a legend row for each
 * colour used.
 */
using System.Data;
using System.Windows.Forms;
using AspenPimsDataSource;

namespace FeedstockRanging
{
  /// <summary>
  /// Summary description for CrudeMixDataViewer.
  /// </summary>
  public class CrudeMixDataViewer : AbstractTableDataViewer
  {
    protected int solID = -1;
    protected int unitID = -1;
    protected int caseID = -1;

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    /// <param name="solID">Solution ID</param>
    /// <param name="caseID">Case ID</param>
    /// <param name="unitID">Unit ID</param>
    public CrudeMixDataViewer(int solID, int caseID, int unitID)
    {
      this.solID = solID;
      this.unitID = unitID;
      this.caseID = caseID;
      displayName = GetString("Crude Mix");
    }

    /// <summary>
    /// Updates the viewer to reflect new calculation results.
    /// </summary>
    /// <param name="viewControl">The control</param>
    public override void ViewData(Control viewControl)
    {
      AspenPimsDataSource.AbstractPimsDataSrc crudeChgSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCharge");

      DataTable chargeTbl = crudeChgSrc.GetDataTable();

      DataColumn chargeTblTag = chargeTbl.Columns["Tag"];
      DataColumn chargeTblTestValue = chargeTbl.Columns["TestValue"];
      DataColumn chargeTblCalcValue = chargeTbl.Columns["CalcValue"];
      DataColumn chargeTblTest = chargeTbl.Columns["AstmTest"];

      // Unlike the cut table in the calibrated view, charge rows are filtered by case as well.
      DataRow[] rows = chargeTbl.Select("SolutionID=" + solID + " AND UnitID=" + unitID + " AND CaseID=" + caseID);

      StartWriting();
      WriteHeader();
      WriteTableTitle();
      WriteTableStart();

      WriteTableRowStart(true);
      // Crude spans both header rows and Charge spans Test and Calc, so the table has three
      // columns.
      WriteTableCellStart(true, true, 2, 1, TableCellAlignment.Left);
      WriteText(GetString("Crude"));
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 2, TableCellAlignment.Center);
      WriteText(GetString("Charge"));
      WriteTableCellEnd();
      WriteTableRowEnd();

      bool bRangeErrors = false;
      bool bRangeWarnings = false;
      WriteTableRowStart(true);
      WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
      WriteText(GetString("Test"));
      WriteTableCellEnd();
      WriteTableCellStart(true, true, 1, 1, TableCellAlignment.Right);
      WriteText(GetString("Calc"));
      WriteTableCellEnd();
      WriteTableRowEnd();

      double testAvg, tol, calcAdj;
      double totalTestValue = 0.0;
      double total = 0.0;
      double totalCalcValue = 0.0;

      foreach (DataRow row in rows)
      {
        // Totals include only rows with tag, test and calc values, so a row shown with a missing
        // value is left out of both sums.
        if (!row.IsNull(chargeTblTag) && !row.IsNull(chargeTblCalcValue) && !row.IsNull(chargeTblTestValue))
        {
          total += (double)row[chargeTblCalcValue];
          totalCalcValue += (double)row[chargeTblCalcValue];
          totalTestValue += (double)row[chargeTblTestValue];
        }
      }

      if (total <= 0.0)
      {
        total = 1.0;
      }
      // total ends at 1.0 whatever the sum was, so the divisions below leave each CalcValue
      // unchanged.
      total = 1.0; //do not adjust bblD5s

      foreach (DataRow row in rows)
      {
        if (!row.IsNull(chargeTblTag))
        {
          // -1 means no colour; 0 and 1 select the bold blue and bold red cell classes.
          int red = -1;
          if (!row.IsNull(chargeTblTestValue) && !row.IsNull(chargeTblCalcValue) && !row.IsNull(chargeTblTest))
          {
            testAvg = (double)row[chargeTblTestValue];
            tol = (double)row[chargeTblTest];
            calcAdj = (double)row[chargeTblCalcValue] / total;

            // Beyond three tolerances is red; beyond one but within three is blue. For example,
            // with test 10 and tolerance 0.5, calc 11 lies 1.0 off, past 0.5 but within 1.5, so it
            // is blue; calc 12 lies 2.0 off, so it is red.
            if ((calcAdj < (testAvg - 3 * tol)) || (calcAdj > (testAvg + 3 * tol)))
            {
              red = 1;
              bRangeWarnings = true;
            }
            else if ((calcAdj < (testAvg - tol)) || (calcAdj > (testAvg + tol)))
            {
              red = 0;
              bRangeErrors = true;
            }
          }

          WriteTableRowStart(false);
          WriteTableCellStart(false, true, 1, 1, TableCellAlignment.Left);
          WriteText((string)row[chargeTblTag]);
          WriteTableCellEnd();

          WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          // A null value leaves the cell empty, with no non-breaking space, because WriteText is
          // not called.
          if (!row.IsNull(chargeTblTestValue))
          {
            WriteDecimal((double)row[chargeTblTestValue], 4);
          }
          WriteTableCellEnd();

          if (red < 0)
          {
            WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
          }
          else
          {
            WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right, red);
          }
          if (!row.IsNull(chargeTblCalcValue))
          {
            WriteDecimal((double)row[chargeTblCalcValue] / total, 4);
          }

          WriteTableCellEnd();
          WriteTableRowEnd();
        }
      }

      //Total
      WriteTableRowStart(false);
      WriteTableCellStart(false, true, 1, 1, TableCellAlignment.Left);
      WriteText(GetString("Total"));
      WriteTableCellEnd();

      WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
      WriteDecimal(totalTestValue, 4);
      WriteTableCellEnd();

      WriteTableCellStart(false, false, 1, 1, TableCellAlignment.Right);
      WriteDecimal(totalCalcValue, 4);
      WriteTableCellEnd();

      WriteTableRowEnd();


      // Each legend row appears only when its colour was used, in the matching colour: blue for
      // Outside Test Limits and red for Far Outside Test Limits.
      if (bRangeErrors)
      {
        WriteTableRowStart(false);
        WriteTableCellStart(false, false, 1, rows.Length * 2 + 1, TableCellAlignment.Left, 0);
        WriteText(GetString("Outside Test Limits"));
        WriteTableCellEnd();
        WriteTableRowEnd();
      }

      if (bRangeWarnings)
      {
        WriteTableRowStart(false);
        WriteTableCellStart(false, false, 1, rows.Length * 2 + 1, TableCellAlignment.Left, 1);
        WriteText(GetString("Far Outside Test Limits"));
        WriteTableCellEnd();
        WriteTableRowEnd();
      }
      WriteTableEnd();
      WriteFooter();
      EndWriting();

      axWebBrowser.Navigate(htmlPath, false);
    }
  }
}
