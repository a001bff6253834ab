/*
 * Holds the chart zoom rate for XML serialization, defaulting to 1 until set.
 */
using System.Xml;
using System.Xml.Serialization;

namespace PPimsCharting
{
	[XmlRoot(Namespace="", IsNullable=false)]
	public class PPimsChartSetting
	{
		public PPimsChartSetting()
		{

		}
		[XmlElement(IsNullable=false)]
		private double chartZoomRate=1;
		public double ChartZoomRate
		{
			set{this.chartZoomRate=value;}
			get{return this.chartZoomRate;}
		}
	}
}
