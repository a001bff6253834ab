namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for ShowLabelOption.
	/// </summary>
	public enum ShowLabelOption
	{
		/// <summary>
		/// Passed to ChangeShowLableOption to choose when data labels appear on a chart.
		/// </summary>
		NoLabel						= 0,
		ShowLabelAlways				= 1,
		ShowLabelDynamic			= 2
	}
}
