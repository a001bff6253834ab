using System.Data;
using System.Windows.Forms;
using System.Drawing;
using SimpleCharting;
using AspenPimsDataSource;

//****************************************
//
// CrudeTBPCurveDataViewer.cs
//
//  Contains the CrudeTBPCurveDataViewer class.
//  Used to view a chart of TBP curves and reconstituted TBP curve
//  for the estimated crude mixture.
//
//****************************************

namespace FeedstockRanging
{
	/// <summary>
	/// The CrudeTBPCurveDataViewer views a chart of TBP curves and reconstituted TBP curve
	/// for the estimated crude mixture.
	/// </summary>
	public class CrudeTBPCurveDataViewer : AbstractChartDataViewer
	{
		/// <summary>
		/// The IDs start at -1 and are replaced by the constructor values, which are used as plain
		/// integers in the row filter.
		/// </summary>
		protected int solID = -1;
		protected int unitID = -1;

		public CrudeTBPCurveDataViewer( int solID, int unitID )
		{
			this.solID = solID;
			this.unitID = unitID;
			displayName = GetString("Crude TBP Curves");
		}

		public override CHART_OPTION ChartOption
		{
			get
			{
				return CHART_OPTION.CrudeTBPCurve;
			}
		}

		/// <summary>
		/// Draws the estimated crude-mix TBP curve for one solution and unit. It adds a
		/// reconstituted curve only when the data has one.
		/// </summary>
		public override void ViewData( Control viewControl )
		{
			// set up display chart
			sChartDisplay.Clear();
			sChartDisplay.CreateCoordinateSystem( CoordinateSystemType.Cartesian, 2 );
			Axis xAxis = sChartDisplay.GetAxis(0,false);            //This is the horizontal axis.
			xAxis.Title = GetString("TBP Temperature");
            // The horizontal axis is fixed at -200 to 1500 whatever the data holds, so points
            // outside this range fall off the chart.
            xAxis.StartValue = -200;
            xAxis.EndValue = 1500;
			xAxis.LabelNumber = 10;
			xAxis.MarkNumber = 10;
			xAxis.HasGrid = true;
			xAxis.LabelTextFormat = "#";
			Axis yAxis = sChartDisplay.GetAxis(1,false);            //This is the vertical axis.
			yAxis.Title = GetString("Fraction Distilled");
			yAxis.StartValue = 0.0;
			yAxis.EndValue = 1.0;
			yAxis.MarkNumber = 10;
			yAxis.LabelNumber = 10;
			yAxis.LabelTextFormat = "#.0";
			yAxis.HasGrid = true;

			AbstractPimsDataSrc dataSource = null;
			DataTable tbl = null;
			
			dataSource = SolutionAnalysisDataSrcs.GetDataSource("PrScdUnitTbp");

			tbl = dataSource.GetDataTable();
			DataColumn sequenceIdCol = tbl.Columns["SequenceID"];	//This is the point on the chart curve.
			DataColumn tbpCol = tbl.Columns["Tbp"];					//This is the temperature and horizontal axis position.
			DataColumn estimatedCol = tbl.Columns["Estimated"];		//This is the quantity distilled and vertcal axis position


			DataColumn reconstitutedCol = tbl.Columns["Reconstituted"];
			bool showReconstituted = false;
			
			// The IDs are joined straight into the DataTable filter expression, so they must stay
			// integers.
			DataRow[] rows = tbl.Select( "SolutionID=" + solID + " AND UnitID=" + unitID );	//Get all records for the given 'Solution' and 'Unit'.
			// Only the first row that is null or non-zero decides. A null reconstituted value on
			// an early row hides the curve even if later rows have values. If every value is zero,
			// the curve stays hidden.
			foreach ( DataRow row in rows )
			{
				if ( row.IsNull(reconstitutedCol) )
				{
					showReconstituted = false;
					break;
				}
				
				double val = (double)row[reconstitutedCol];
				if ( val != 0 )
				{
					showReconstituted = true;
					break;
				}
			}

			// Each chart is sized to the full row count. Rows skipped for null columns leave unset
			// slots at their index, because j still advances for them.
			LineChart lineChart1 = (LineChart)sChartDisplay.CreateChart( ChartType.LineChart, rows.Length );
			lineChart1.LegendText = GetString("Estimated Crude Mix");
			LineChart lineChart2 = null;
			
			if ( showReconstituted )
			{
				lineChart2 = (LineChart)sChartDisplay.CreateChart( ChartType.LineChart, rows.Length );
				lineChart2.LegendText = GetString("Reconstituted Crude");
			}

			int j = 0;
			foreach ( DataRow row in rows )
			{
				if ( !row.IsNull(sequenceIdCol) && !row.IsNull(tbpCol) && !row.IsNull(estimatedCol) )
				{
					double tbp = (double)row[tbpCol];
					double estimated = (double)row[estimatedCol];

					lineChart1.SetData( 0, j, tbp );
					lineChart1.SetData( 1, j, estimated );

					// A row without a reconstituted value leaves its slot of that curve unset.
					if ( showReconstituted && !row.IsNull(reconstitutedCol) )
					{
						double reconstituted = (double)row[reconstitutedCol];
						lineChart2.SetData( 0, j, tbp );
						lineChart2.SetData( 1, j, reconstituted );
					}
				}

				j ++;
			}

			// A line width of zero or less falls back to a one-pixel pen.
			if ( LinechartLineWidth > 0 )
			{
				lineChart1.LinePen = new Pen( chartColors[0], LinechartLineWidth );
				if ( showReconstituted )
				{
					lineChart2.LinePen = new Pen( chartColors[1], LinechartLineWidth );					
				}
			}
			else
			{
				lineChart1.LinePen = new Pen( chartColors[0], 1 );
				if ( showReconstituted )
				{
					lineChart2.LinePen = new Pen( chartColors[1], 1 );					
				}
			}

			//
			// general chart settings
			//

			sChartDisplay.Title = displayName;
			
			sChartDisplay.LegendOption = LegendOption;
			
			// set number of legends per row
			sChartDisplay.DisplayLegendsPerRow = 1;				//must have at least 1 legend per row

            // set legend text formats, we do not have any long labels here, so use the 
            // old Tahoma, 10pt fonts
            sChartDisplay.LegendTextFont = new Font("Tahoma", 10, FontStyle.Bold);

			// set legend option over the printer
			sChartDisplay.PrinterLegendOption = PrinterLegendOption;

			if ( ShowBorder )
			{
				sChartDisplay.BorderStyle = BorderStyleType.Single;
			}
			else
			{
				sChartDisplay.BorderStyle = BorderStyleType.None;
			}
			
			if ( subTitle != "" )
			{
				sChartDisplay.SubTitle = subTitle;
			}

			//
			// final set up, you must call it if you want create generic charts.
			//
			sChartDisplay.AutoSetup();

			lineChart1.ReadyToPaint = true;
			if ( showReconstituted )
			{
				lineChart2.ReadyToPaint = true;
			}

			sChartDisplay.Repaint();
		}
	}
}
