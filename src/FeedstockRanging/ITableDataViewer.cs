/*
 * Extends the data view contract with calls that write a table to the file at HtmlFilePath. Start
 * and end calls come in pairs for the whole output, the table, each row and each cell; text,
 * decimal and integer writers fill the cells, and a second cell-start overload adds a colour
 * number.
 */
using System.Windows.Forms;

namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for ITableDataViewer.
	/// </summary>
	public interface ITableDataViewer: IDataViewCategory
	{
		#region properties
		string HtmlFilePath{get;set;}
		#endregion
		#region functions
		void StartWriting();
		void WriteHeader();
		void WriteFooter();

		void WriteTableTitle();
		void WriteTableStart();		
		void WriteTableRowStart(bool headerRow);
		void WriteTableCellStart(bool headerCell, bool boldCell, int rowSpan, int colSpan, TableCellAlignment cellAlignment);
		void WriteTableCellStart(bool headerCell, bool boldCell, int rowSpan, int colSpan, TableCellAlignment cellAlignment, int nColor);
		void WriteText(string strText);		
		void WriteDecimal(double dVal, int numDecimal);
		void WriteInteger(int iVal);
		void WriteTableCellEnd();
		void WriteTableRowEnd();
		void WriteTableEnd();
		void EndWriting();
        #endregion
	}
}
