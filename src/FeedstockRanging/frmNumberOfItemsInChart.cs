namespace FeedstockRanging
{
	/// <summary>
	/// Asks for the number of items shown in one chart page. OK is refused while the value is not a
	/// whole number of at least 1.
	/// </summary>
	public class frmNumberOfItemsInChart : NumberInputDialog
	{
		private int numOfItemsInCharts;

		public frmNumberOfItemsInChart(int numberOfItems)
			: base("Number of items in chart:", "Number Of Items in Chart", numberOfItems.ToString())
		{
			numOfItemsInCharts = numberOfItems;
		}

		public int NumOfItemsInCharts
		{
			get { return numOfItemsInCharts; }
		}

		protected override string Accept(string text)
		{
			int value;
			if (!int.TryParse(text, out value) || value < 1)
				return Strings.InvalidInputExc;
			numOfItemsInCharts = value;
			return null;
		}
	}
}
