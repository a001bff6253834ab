/*
 * Writes a report as an HTML file and shows it in a WinForms WebBrowser, giving subclasses writer
 * calls for the page, the title, one table, its rows and its cells. A subclass sets HtmlFilePath
 * and then calls StartWriting, WriteHeader, WriteTableTitle and WriteTableStart. Each row is
 * WriteTableRowStart, then cell start and end pairs around WriteText, WriteDecimal or
 * WriteInteger, then WriteTableRowEnd. WriteTableEnd, WriteFooter and EndWriting follow before the
 * subclass navigates the browser to the file. These calls share the open StreamWriter, the path,
 * the browser and a culture number format, and cell styling rests on CSS class names that
 * WriteHeader defines and WriteTableCellStart composes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AspenPimsDataSource;
using System.Globalization;
using System.Text;
using System.Threading;

namespace FeedstockRanging
{
  /// <summary>
  /// Summary description for AbstractTableDataViewer.
  /// </summary>
  public abstract class AbstractTableDataViewer : DataViewCategory, ITableDataViewer
  {
    /// <summary>
    /// Browser that displays the written file; CreateViewControl or SetViewControl sets it, and it
    /// must be set before a subclass navigates or Repaint runs.
    /// </summary>
    protected System.Windows.Forms.WebBrowser axWebBrowser = null;
    /// <summary>
    /// Writer that exists between StartWriting and EndWriting; every Write method needs it, and
    /// WriteHeader and WriteFooter throw while it is still null.
    /// </summary>
    protected StreamWriter streamWriter = null;
    protected string htmlPath = null;
    /// <summary>
    /// Per-instance copy of the culture's number format, so WriteDecimal and WriteInteger use that
    /// culture's separators while changing only their own clones.
    /// </summary>
    protected NumberFormatInfo numberFormat = null;
    /// <summary>
    /// Default constructor
    /// </summary>
    public AbstractTableDataViewer()
    {
      // The culture is read on the thread that constructs the viewer, and the clone is kept, so
      // later changes to the thread culture do not reach this viewer's number output.
      CultureInfo ci = Thread.CurrentThread.CurrentCulture;
      numberFormat = (NumberFormatInfo)ci.NumberFormat.Clone();
    }

    #region ITableDataViewer members
    /// <summary>
    /// Path of the HTML file; StartWriting refuses to run while it is null, and subclasses navigate
    /// the browser to this same path after writing.
    /// </summary>
    public string HtmlFilePath
    {
      get
      {
        return htmlPath;
      }
      set
      {
        htmlPath = value;
      }
    }

    /// <summary>
    /// Builds a browser that fills its parent; with Dock set to Fill, the parent's layout decides
    /// its final bounds rather than the location and size given here.
    /// </summary>
    public override Control CreateViewControl()
    {
      axWebBrowser = new System.Windows.Forms.WebBrowser();
      axWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
      axWebBrowser.Location = new System.Drawing.Point(224, 0);
      axWebBrowser.Size = new System.Drawing.Size(480, 424);
      axWebBrowser.TabIndex = 10;

      return axWebBrowser;
    }

    /// <summary>
    /// Opens the output file for a fresh report: FileMode.Create creates it or truncates an
    /// existing one, FileShare.Read lets others open it for reading while this writer holds it, and
    /// text is written as UTF-8.
    /// </summary>
    public void StartWriting()
    {
      if (htmlPath != null)
      {
        FileStream oFileOutputStream;
        oFileOutputStream = new FileStream(htmlPath, FileMode.Create, FileAccess.Write, FileShare.Read);
        streamWriter = new StreamWriter(oFileOutputStream, Encoding.UTF8);
      }
      else
      {
        // Without a path there is nothing to write to, so the sequence stops here before any Write
        // call can reach a null writer.
        throw new Exception("Please call set HtmlFilePath first");
      }
    }

    /// <summary>
    /// Flushes buffered text and closes the writer, which also closes its file stream, so the file
    /// is complete on disk before the browser loads it.
    /// </summary>
    public void EndWriting()
    {
      streamWriter.Flush();
      streamWriter.Close();
    }

    /// <summary>
    /// Starts the document and emits the stylesheet. Cell class names have two characters: an
    /// alignment letter (l, c or r), followed by h for header cells with the blue background, g for
    /// bold, n for normal, or 0, 1 or 2 for bold blue, red or purple text.
    /// </summary>
    public void WriteHeader()
    {
      // The writer only exists after StartWriting, so this check catches calls made out of order.
      if (streamWriter == null)
      {
        throw new Exception("Please call CreateViewControl first");
      }
      streamWriter.WriteLine("<html>");
      streamWriter.WriteLine("<head>");
      streamWriter.WriteLine("<style>");
      streamWriter.WriteLine("body { font-family:verdana; font-size:8pt; }");
      streamWriter.WriteLine("table.data{ background-color:#F0F8FF; }");
      streamWriter.WriteLine("tr.total{ background-color:#E0E8FF; }");
      streamWriter.WriteLine("td { text-align:right;  text-valign:top; white-space:nowrap; font-size:8pt; }");
      streamWriter.WriteLine(".bc { text-align:center; text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".br { text-align:right;  text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".bl { text-align:left;   text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".mc { text-align:center; text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".mr { text-align:right;  text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".ml { text-align:left;   text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".mt { text-align:center; text-valign:top; white-space:nowrap; font-weight:bold; font-size:10pt; text-decoration:underline; }");

      streamWriter.WriteLine(".lh { text-align:left;   text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; background-color:#93BEE2; }");
      streamWriter.WriteLine(".ch { text-align:center; text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; background-color:#93BEE2; }");
      streamWriter.WriteLine(".rh { text-align:right;  text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; background-color:#93BEE2; }");

      streamWriter.WriteLine(".lt { text-align:left;   text-valign:top; white-space:nowrap; font-size:8pt; }");
      streamWriter.WriteLine(".ct { text-align:center; text-valign:top; white-space:nowrap; font-size:8pt; }");
      streamWriter.WriteLine(".rt { text-align:right;  text-valign:top; white-space:nowrap; font-size:8pt; }");

      streamWriter.WriteLine(".ls { text-align:left;   text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".cs { text-align:center; text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".rs { text-align:right;  text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");

      streamWriter.WriteLine(".lg { text-align:left;   text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".cg { text-align:center; text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");
      streamWriter.WriteLine(".rg { text-align:right;  text-valign:top; white-space:nowrap; font-weight:bold; font-size:8pt; }");

      streamWriter.WriteLine(".ln { text-align:left;   text-valign:top; white-space:nowrap; font-size:8pt; }");
      streamWriter.WriteLine(".cn { text-align:center; text-valign:top; white-space:nowrap; font-size:8pt; }");
      streamWriter.WriteLine(".rn { text-align:right;  text-valign:top; white-space:nowrap; font-size:8pt; }");

      streamWriter.WriteLine(".l0 { text-align:left;   text-valign:top; white-space:nowrap; font-size:8pt; color:blue; font-weight:bold; }");
      streamWriter.WriteLine(".c0 { text-align:center; text-valign:top; white-space:nowrap; font-size:8pt; color:blue; font-weight:bold; }");
      streamWriter.WriteLine(".r0 { text-align:right;  text-valign:top; white-space:nowrap; font-size:8pt; color:blue; font-weight:bold; }");

      streamWriter.WriteLine(".l1 { text-align:left;   text-valign:top; white-space:nowrap; font-size:8pt; color:red; font-weight:bold; }");
      streamWriter.WriteLine(".c1 { text-align:center; text-valign:top; white-space:nowrap; font-size:8pt; color:red; font-weight:bold; }");
      streamWriter.WriteLine(".r1 { text-align:right;  text-valign:top; white-space:nowrap; font-size:8pt; color:red; font-weight:bold; }");

      streamWriter.WriteLine(".l2 { text-align:left;   text-valign:top; white-space:nowrap; font-size:8pt; color:purple; font-weight:bold; }");
      streamWriter.WriteLine(".c2 { text-align:center; text-valign:top; white-space:nowrap; font-size:8pt; color:purple; font-weight:bold; }");
      streamWriter.WriteLine(".r2 { text-align:right;  text-valign:top; white-space:nowrap; font-size:8pt; color:purple; font-weight:bold; }");
      streamWriter.WriteLine("</style>");
      streamWriter.WriteLine("<title>" + displayName + "</title>");
      streamWriter.WriteLine("</head>");
      streamWriter.WriteLine("<body>");
    }

    /// <summary>
    /// Closes the body and html elements that WriteHeader opened; call it after WriteTableEnd and
    /// before EndWriting.
    /// </summary>
    public void WriteFooter()
    {
      if (streamWriter == null)
      {
        throw new Exception("Please call CreateViewControl first");
      }
      streamWriter.WriteLine("</body>");
      streamWriter.WriteLine("</html>");
    }

    /// <summary>
    /// Writes displayName as a centred heading, and writes subTitle beneath it only when subTitle
    /// is neither null nor empty.
    /// </summary>
    public void WriteTableTitle()
    {
      streamWriter.WriteLine("<h4><p align=center>" + displayName + "</p></h4>");
      if ((subTitle != null) && (subTitle != ""))
      {
        streamWriter.WriteLine("<strong><p align=center>" + subTitle + "</p></strong>");
      }
    }

    /// <summary>
    /// Writes the opening tag of the data table.
    /// </summary>
    public void WriteTableStart()
    {
      streamWriter.WriteLine("<table class=data align=center border=1 bordercolor=white cellpadding=1 cellspacing=1 width=\"100%\">");
    }

    public void WriteTableRowStart(bool headerRow)
    {
      //Labeled row
      streamWriter.Write("<tr>");
    }

    /// <summary>
    /// Overload without a colour; passing -1 tells the full overload to keep the h, g or n style
    /// letter.
    /// </summary>
    public void WriteTableCellStart(bool headerCell, bool boldCell, int rowSpan, int colSpan, TableCellAlignment cellAlignment)
    {
      WriteTableCellStart(headerCell, boldCell, rowSpan, colSpan, cellAlignment, -1);
    }

    /// <summary>
    /// Composes the cell's CSS class from its alignment and style. A header flag wins over bold,
    /// and any nColor other than -1 replaces the style letter. For example, Right with headerCell
    /// true gives class rh, and Left with nColor 1 gives l1, which is bold red.
    /// </summary>
    public void WriteTableCellStart(bool headerCell, bool boldCell, int rowSpan, int colSpan, TableCellAlignment cellAlignment, int nColor)
    {
      string alignment, bolding;
      if ((cellAlignment == TableCellAlignment.Left))
      {
        alignment = "l";
      }
      else if ((cellAlignment == TableCellAlignment.Right))
      {
        alignment = "r";
      }
      else
      {
        // Any alignment other than Left or Right, Center included, falls back to c.
        alignment = "c";
      }
      if (headerCell)
      {
        bolding = "h";
      }
      else if (boldCell)
      {
        bolding = "g";
      }
      else
      {
        bolding = "n";
      }

      // A colour replaces the style letter even for header cells, so a coloured header cell loses
      // the header background.
      if (nColor != -1) bolding = nColor.ToString();

      // A span of 1 or less adds no attribute; rowSpan 2 with colSpan 3 yields a cell tag ending
      // in rowspan=2 colspan=3.
      string strSpan = "";
      if (rowSpan > 1)
      {
        strSpan = " rowspan=" + rowSpan;
      }
      if (colSpan > 1)
      {
        strSpan = strSpan + " colspan=" + colSpan;
      }

      streamWriter.Write("<td class=" + alignment + bolding + strSpan + ">");
    }

    /// <summary>
    /// An empty string becomes a non-breaking space so the cell still renders with its borders and
    /// height; any other text is written unchanged.
    /// </summary>
    public void WriteText(string strText)
    {
      if (strText != "")
      {
        streamWriter.Write(strText);
      }
      else
      {
        streamWriter.Write("&nbsp;");
      }
    }

    /// <summary>
    /// Fixed-point output with numDecimal places in the culture's format, so 3.14159 with 4 gives
    /// 3.1416 with no group separators. The format is cloned on each call so the shared
    /// numberFormat keeps its own digit count.
    /// </summary>
    public void WriteDecimal(double dVal, int numDecimal)
    {
      NumberFormatInfo clonedInfo = (NumberFormatInfo)numberFormat.Clone();
      clonedInfo.NumberDecimalDigits = numDecimal;
      streamWriter.Write(dVal.ToString("F", clonedInfo));
    }

    /// <summary>
    /// N format with zero decimals adds group separators, so 1234567 becomes 1,234,567 under a
    /// culture that groups with commas.
    /// </summary>
    public void WriteInteger(int iVal)
    {
      NumberFormatInfo clonedInfo = (NumberFormatInfo)numberFormat.Clone();
      clonedInfo.NumberDecimalDigits = 0;
      streamWriter.Write(iVal.ToString("N", clonedInfo));
    }

    public void WriteTableCellEnd()
    {
      streamWriter.Write("</td>");
    }

    /// <summary>
    /// Ends the row and then the line, so each table row sits on its own line in the file.
    /// </summary>
    public void WriteTableRowEnd()
    {
      streamWriter.Write("</tr>");
      streamWriter.WriteLine("");
    }

    public void WriteTableEnd()
    {
      streamWriter.WriteLine("</table>");
    }
    #endregion

    #region IDataViewer members
    /// <summary>
    /// Takes over an existing control as the browser; the control must be a WebBrowser, or the cast
    /// throws.
    /// </summary>
    public override void SetViewControl(Control viewControl)
    {
      axWebBrowser = (System.Windows.Forms.WebBrowser)viewControl;
    }

    public override void Repaint()
    {
      // Refresh reloads the page currently shown, which picks up a file rewritten since the last
      // navigation.
      axWebBrowser.Refresh();
    }

    public override void Clear()
    {
      //nothing to do
    }

    public override void Print()
    {
      //nothing to do
    }

    public override void PrintPreview()
    {
      //nothing to do
    }

    public override void PrintPageSetup()
    {
      //nothing to do
    }
    #endregion


  }
}
