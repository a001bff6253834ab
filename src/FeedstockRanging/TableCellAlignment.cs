namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for TableCellAlignment.
	/// </summary>
	public enum TableCellAlignment
	{
		/// <summary>
		/// Horizontal alignment of a table cell given to WriteTableCellStart.
		/// </summary>
		Left						= 0,
		Right						= 1,
		Center						= 2
	}
}
