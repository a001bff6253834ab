namespace FeedstockRanging
{
	/// <summary>
	/// The PrRangeAnalysis.RangeTypeID codes: which kind of ranging run produced an entry.
	/// </summary>
	public enum IterationType
	{
		FEEDSTOCK_RANGE		= 1,
		PRODUCT_RANGE		= 2,
		CAPACITY_RANGE		= 3,
		FBR_RANGE			= 4
	}
}
