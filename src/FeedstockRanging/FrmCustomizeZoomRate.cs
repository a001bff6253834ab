namespace FeedstockRanging
{
	/// <summary>
	/// Asks for a chart zoom rate in percent; ZoomRate gives it as a factor (1.0 is 100%). OK is
	/// refused while the rate is not a number above zero.
	/// </summary>
	public class FrmCustomizeZoomRate : NumberInputDialog
	{
		private double zoomRate;

		public FrmCustomizeZoomRate(double currentZoomRate)
			: base("Zoom rate (%):", "Customize Zoom Rate", (currentZoomRate * 100).ToString())
		{
			zoomRate = currentZoomRate;
		}

		public double ZoomRate
		{
			get { return zoomRate; }
		}

		protected override string Accept(string text)
		{
			double value;
			if (!double.TryParse(text, out value) || value <= 0)
				return Strings.Zoomratecannotbelessthanorequalzero;
			zoomRate = value / 100;
			return null;
		}
	}
}
