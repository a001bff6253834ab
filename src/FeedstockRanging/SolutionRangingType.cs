namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for SolutionRangingType.
	/// </summary>
	public enum SolutionRangingType
	{
		/// <summary>
		/// Percent divides each value by its case's basket total; Total charts raw values.
		/// </summary>
		Percent						= 0,
		Total						= 1
	}
}
