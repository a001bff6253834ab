namespace PPimsCharting
{
	/// <summary>
	/// When chart data labels show: the values stored in the int ChartSetting.ShowDataLabelOption.
	/// </summary>
	public static class ShowDataLabelOption
	{
		public const int ShowDataNever=0, ShowDataAlways=1, ShowDataDynamic=2;
	}
}
