/*
 * Extends the data view contract with chart settings: the chart kind, zoom, data label and legend
 * options (screen and printer), bar hatches, border, marker and colour sets, number formatting and
 * line and bar widths. It also declares calls that apply hatch, marker text, label and legend
 * changes to a chart.
 */
using SimpleCharting;
using System.Windows.Forms;
using System.Drawing;

namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for IChartDataViewer.
	/// </summary>
	public interface IChartDataViewer: IDataViewCategory
	{
		#region properties
		CHART_OPTION ChartOption{get;}
		double ZoomRate{get;set;}
		bool ShowDynamicDataLabel{get;set;}
		bool ShowStaticDataLable{get;set;}
		SimpleCharting.LegendOptionType LegendOption{get;set;}
		SimpleCharting.LegendOptionType PrinterLegendOption{get;set;}
		HatchPattern2D[] BarchartHatchPattern2D{get;set;}
		bool ShowBorder{get;set;}
		/// <summary>
		/// MarkerStyles and ChartColors can only be set, never read back through this interface.
		/// </summary>
		SimpleCharting.MarkerStyleType[] MarkerStyles{set;}
		System.Drawing.Color[] ChartColors{set;}
		bool AutoDecimal{get; set;}
		int DecimalPoints{get; set;}
		int LinechartLineWidth{get; set;}
		int BarchartBlockWidth{get; set;}
		bool AddToChart{get; set;}
		#endregion
		#region functions
		void Change2DBarChartHatch(int chartIndex);
		void ChangeMarkerTextFormat(bool autoDecimal, int decimalPoints);
		void ChangeShowLableOption(ShowLabelOption showLabelOption);
		void ChangeLegendOption();
		#endregion
	}
}
