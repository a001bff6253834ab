/*
 * Adapts a SimpleCharting SChart control to a data-view category so one chart view can be created,
 * printed, zoomed and restyled. Most display options live in two places: the shared
 * FeedStockFormSetting, and the live control when one exists. Per-chart-kind values in the
 * settings are indexed by the integer value of ChartOption. Setters write the setting first and
 * touch the control only if CreateViewControl or SetViewControl has supplied one, so options can
 * be set before any view exists. The label and decimal methods walk the control's chart list and
 * repaint afterwards.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using SimpleCharting;
using PPimsCharting;

namespace FeedstockRanging
{
	public abstract class AbstractChartDataViewer:DataViewCategory, IChartDataViewer
	{
		/// <summary>
		/// Null until CreateViewControl or SetViewControl runs; members that use it check for null
		/// first and then either do nothing or fall back to the saved settings.
		/// </summary>
		protected SimpleCharting.SChart sChartDisplay;
		/// <summary>
		/// Default palettes filled by the constructor; the set-only MarkerStyles and ChartColors
		/// properties replace these arrays whole rather than editing entries.
		/// </summary>
		protected SimpleCharting.MarkerStyleType[] markerStyles=new SimpleCharting.MarkerStyleType[4];
		protected Color[] chartColors=new Color[6];
		protected bool addToChart;			//indicate whether we can add seleted data to overall chart, valid for inventory, purchase, stream, sale		

		/// <summary>
		/// Its integer value indexes the per-chart-kind lists in FeedStockFormSetting (legend,
		/// printer legend, borders, line widths, block widths, hatch patterns), so each subclass
		/// must return a value inside those lists' bounds.
		/// </summary>
		public abstract CHART_OPTION ChartOption
		{
			get;
		}

		public AbstractChartDataViewer()
		{
			this.chartColors[0]=Color.DarkMagenta;
			this.chartColors[1]=Color.Blue;
			this.chartColors[2]=Color.Red;
			this.chartColors[3]=Color.Green;
			this.chartColors[4]=Color.Cyan;
			this.chartColors[5]=Color.Gray;

			markerStyles[0]=MarkerStyleType.Ellipse;
			markerStyles[1]=MarkerStyleType.Rectangle;
			markerStyles[2]=MarkerStyleType.Star;
			markerStyles[3]=MarkerStyleType.Triangle;
		}

		/// <summary>
		/// Builds a new SChart with a fixed layout: legend on top on screen and on the right when
		/// printed, and no border. Only the data-label mode and the zoom rate come from saved
		/// settings. The control is kept in sChartDisplay and also returned for the caller to place
		/// on a form.
		/// </summary>
		public override System.Windows.Forms.Control CreateViewControl()
		{
			this.sChartDisplay=new SimpleCharting.SChart();
			this.sChartDisplay.AllowDrop=true;
			this.sChartDisplay.AutoScroll=true;
			this.sChartDisplay.AutoScrollMinSize=new System.Drawing.Size(600,500);
			this.sChartDisplay.BackColor=System.Drawing.Color.White;
			this.sChartDisplay.BorderStyle=SimpleCharting.BorderStyleType.None;
			this.sChartDisplay.DisplayLegendsPerRow=2;
			this.sChartDisplay.Dock=System.Windows.Forms.DockStyle.Fill;
			this.sChartDisplay.LegendOption=SimpleCharting.LegendOptionType.LOTTop;
			this.sChartDisplay.LegendTextFont=new System.Drawing.Font("Tahoma", 8.25F);
			this.sChartDisplay.Location=new System.Drawing.Point(224, 0);
			this.sChartDisplay.Name="sChartDisplay";
			this.sChartDisplay.PrinterLegendOption=SimpleCharting.LegendOptionType.LOTRight;
			// Only the dynamic option turns on the control's hover labels; the always option is
			// shown through per-chart marker text instead (see ChangeShowLableOption).
			if(FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption==PPimsCharting.ShowDataLabelOption.ShowDataDynamic)
			{
				this.sChartDisplay.ShowDataLabel=true;
			}
			else
			{
				this.sChartDisplay.ShowDataLabel=false;
			}
			this.sChartDisplay.Size=new System.Drawing.Size(640, 521);
			this.sChartDisplay.SubTitle="";
			this.sChartDisplay.TabIndex=10;
			this.sChartDisplay.Title="";
			this.sChartDisplay.ZoomRate=FeedstockRanging.SettingHandle.FeedStockFormSetting.ChartZoomRate;

			return this.sChartDisplay;
		}

		/// <summary>
		/// A control that is not an SChart throws InvalidCastException; passing null leaves the
		/// viewer without a control, so the later calls that check for it do nothing.
		/// </summary>
		public override void SetViewControl(System.Windows.Forms.Control viewControl)
		{
			this.sChartDisplay=(SimpleCharting.SChart)viewControl;
		}
		public override void Repaint()
		{
			if(this.sChartDisplay!=null)
			{
				this.sChartDisplay.Repaint();
			}
		}
		public override void Clear()
		{
			if(this.sChartDisplay!=null)
			{
				this.sChartDisplay.Clear();
			}
		}
		public override void Print()
		{
			if(this.sChartDisplay==null)
			{
				return;
			}
			this.sChartDisplay.Print();
		}
		public override void PrintPreview()
		{
			if(this.sChartDisplay==null)
			{
				return;
			}
			this.sChartDisplay.PrintPreview();
		}
		public override void PrintPageSetup()
		{
			if(this.sChartDisplay==null)
			{
				return;
			}
			this.sChartDisplay.PrintPageSetup();
		}

		/// <summary>
		/// After the control changes its own legend option, both its screen and printer legend
		/// values are copied back into the settings for this chart kind.
		/// </summary>
		public void ChangeLegendOption()
		{
			if(this.sChartDisplay!=null)
			{
				this.sChartDisplay.ChangeLegendOption();
				FeedstockRanging.SettingHandle.FeedStockFormSetting.LegendOptionList[(int)this.ChartOption]=this.sChartDisplay.LegendOption;
				FeedstockRanging.SettingHandle.FeedStockFormSetting.PrinterLegendOptionList[(int)this.ChartOption]=this.sChartDisplay.PrinterLegendOption;
			}
		}
		/// <summary>
		/// Saves a hatch pattern per block only when the control reports a change and the first
		/// chart is exactly a ComboBlockChart with at least one single chart. Blocks painted with a
		/// non-hatch brush get null entries, so the saved array keeps one slot per single chart.
		/// For example, brushes hatch, solid, hatch give pattern, null, pattern.
		/// </summary>
		public void Change2DBarChartHatch(int chartIndex)
		{
			if(this.sChartDisplay!=null)
			{
				HatchPattern2D[] hatchPatterns=FeedstockRanging.SettingHandle.FeedStockFormSetting.BarchartHatchPattern2D[(int)this.ChartOption];
				if(this.sChartDisplay.Change2DBarChartHatch(chartIndex)==true)
				{
					ArrayList charts=this.sChartDisplay.GetCharts();
					if(charts.Count>=1)
					{
						if(charts[0].GetType()==typeof(SimpleCharting.ComboBlockChart))
						{
							SimpleCharting.ComboBlockChart comboBlockChart=(SimpleCharting.ComboBlockChart)charts[0];
							if(comboBlockChart.GetSingleChartList().Length==0)
							{
								hatchPatterns=null;
							}
							else
							{
								hatchPatterns=new HatchPattern2D[comboBlockChart.GetSingleChartList().Length];
								for(int i=0;i<comboBlockChart.GetSingleChartList().Length;i++)
								{									
									Brush blockBrush=comboBlockChart.GetBlockBrush(i);
									if(typeof(HatchBrush).IsInstanceOfType(blockBrush))
									{
										HatchBrush hatchBrush=(HatchBrush)blockBrush;
										hatchPatterns[i]=new HatchPattern2D(hatchBrush.HatchStyle, hatchBrush.ForegroundColor, hatchBrush.BackgroundColor);
									}
									else
									{
									hatchPatterns[i]=null;
									}
								}
								FeedstockRanging.SettingHandle.FeedStockFormSetting.BarchartHatchPattern2D[(int)ChartOption]=hatchPatterns;
							}
						}					
					}					
				}				
			}			
		}
		/// <summary>
		/// Without a control the getter returns 1, not the saved rate. The setter saves the rate
		/// even then, and CreateViewControl applies it later.
		/// </summary>
		public double ZoomRate
		{
			get
			{
				if(this.sChartDisplay==null)
				{
					return 1;
				}
				else
				{
					return this.sChartDisplay.ZoomRate;
				}
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.ChartZoomRate=value;
				if(this.sChartDisplay==null)
				{
					return;
				}
				this.sChartDisplay.ZoomRate=value;
			}
		}
		/// <summary>
		/// The getter reports the saved option, not the control's state. Setting false only turns
		/// off the control's labels and leaves the saved option as it was.
		/// </summary>
		public bool ShowDynamicDataLabel
		{
			get
			{
				if(FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption==PPimsCharting.ShowDataLabelOption.ShowDataDynamic)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				if(this.sChartDisplay!=null)
				{
					this.sChartDisplay.ShowDataLabel=value;
				}
				if(value==true)
				{
					FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption=PPimsCharting.ShowDataLabelOption.ShowDataDynamic;
				}
			}
		}
		public bool ShowStaticDataLable
		{
			get
			{
				if(FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption==PPimsCharting.ShowDataLabelOption.ShowDataAlways)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				if(this.sChartDisplay!=null)
				{
					ArrayList charts=this.sChartDisplay.GetCharts();
					// Charts that are not SingleChart instances are skipped; unlike
					// ChangeMarkerTextFormat, the single charts inside a combo chart are not
					// visited.
					foreach(SimpleCharting.AbstractChart chart in charts)
					{
						if(typeof(SimpleCharting.SingleChart).IsInstanceOfType(chart)==true)
						{
							SimpleCharting.SingleChart singleChart=(SimpleCharting.SingleChart)chart;
							// Marker text follows the value passed; only true updates the saved
							// option.
							singleChart.HasMarkerText=value;
						}
					}
				}
				if(value==true)
				{
					FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption=PPimsCharting.ShowDataLabelOption.ShowDataAlways;
				}
			}
		}
		/// <summary>
		/// Getter and setter go through the saved per-kind value, so a legend position set before
		/// the control exists is still remembered.
		/// </summary>
		public LegendOptionType LegendOption
		{
			get
			{
				return FeedstockRanging.SettingHandle.FeedStockFormSetting.LegendOptionList[(int)this.ChartOption];
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.LegendOptionList[(int)this.ChartOption]=value;
				if(this.sChartDisplay!=null)
				{
					this.sChartDisplay.LegendOption=value;
				}
			}
		}
		public LegendOptionType PrinterLegendOption
		{
			get
			{
				return FeedstockRanging.SettingHandle.FeedStockFormSetting.PrinterLegendOptionList[(int)this.ChartOption];
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.PrinterLegendOptionList[(int)this.ChartOption]=value;
				if(this.sChartDisplay!=null)
				{
					this.sChartDisplay.PrinterLegendOption=value;
				}
			}
		}
		/// <summary>
		/// True maps to a single-line border and false to none; the saved flag is updated even
		/// without a control.
		/// </summary>
		public bool ShowBorder
		{
			get
			{
				return FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowBorders[(int)ChartOption];
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowBorders[(int)this.ChartOption]=value;
				if(this.sChartDisplay!=null)
				{
					if(value==true)
					{
						this.sChartDisplay.BorderStyle=SimpleCharting.BorderStyleType.Single;
					}
					else
					{
						this.sChartDisplay.BorderStyle=SimpleCharting.BorderStyleType.None;
					}
				}
			}
		}
		/// <summary>
		/// Only stored; the chart is reformatted by ChangeMarkerTextFormat, not by this setter.
		/// </summary>
		public bool AutoDecimal
		{
			get
			{
				return FeedstockRanging.SettingHandle.FeedStockFormSetting.AutoDecimal;
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.AutoDecimal=value;
			}
		}
		public int DecimalPoints
		{
			get
			{
				return FeedstockRanging.SettingHandle.FeedStockFormSetting.DecimalPoints;
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.DecimalPoints=value;
			}
		}
		public SimpleCharting.MarkerStyleType[] MarkerStyles
		{
			set{this.markerStyles=value;}
		}
		public Color[] ChartColors
		{
			set{this.chartColors=value;}
		}
		/// <summary>
		/// Every chart whose exact type is LineChart or StockChart gets the new pen width, and
		/// subclasses are not matched. The control is repainted once per matching chart.
		/// </summary>
		public int LinechartLineWidth
		{
			get
			{
				return FeedstockRanging.SettingHandle.FeedStockFormSetting.LineChartLineWidths[(int)this.ChartOption];
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.LineChartLineWidths[(int)ChartOption]=value;
				if(this.sChartDisplay!=null)
				{
					System.Collections.ArrayList charts=this.sChartDisplay.GetCharts();
					foreach(SimpleCharting.AbstractChart chart in charts)
					{
						if(chart.GetType()==typeof(SimpleCharting.LineChart))
						{
							SimpleCharting.LineChart lineChart=(SimpleCharting.LineChart)chart;
							lineChart.LinePen.Width=(float)value;
							this.sChartDisplay.Repaint();
						}
						else if(chart.GetType()==typeof(SimpleCharting.StockChart))
						{
							SimpleCharting.StockChart stockChart=(SimpleCharting.StockChart)chart;
							stockChart.LinePen.Width=(float)value;
							this.sChartDisplay.Repaint();
						}
					}
				}
			}
		}
		/// <summary>
		/// Applied live only when the control holds exactly one chart whose exact type is
		/// ComboBlockChart or BlockChart; with several charts the width is only saved.
		/// </summary>
		public int BarchartBlockWidth
		{
			get
			{
				return FeedstockRanging.SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)this.ChartOption];
			}
			set
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)ChartOption]=value;
				// As in the other setters, without a control the width is only stored.
				if(this.sChartDisplay==null)
				{
					return;
				}
				ArrayList charts=this.sChartDisplay.GetCharts();
				if(charts.Count==1)
				{
					if(charts[0].GetType()==typeof(SimpleCharting.ComboBlockChart))
					{
						SimpleCharting.ComboBlockChart comboBlockChart=(SimpleCharting.ComboBlockChart)charts[0];
						// Reads the value back through the getter, which returns the width stored
						// a few lines above.
						comboBlockChart.BlockWidth=this.BarchartBlockWidth;
						this.sChartDisplay.Repaint();
					}
					else if(charts[0].GetType()==typeof(SimpleCharting.BlockChart))
					{
						SimpleCharting.BlockChart blockChart=(SimpleCharting.BlockChart)charts[0];
						blockChart.BlockWidth=this.BarchartBlockWidth;
						this.sChartDisplay.Repaint();
					}
				}
			}
		}

		public bool AddToChart
		{
			get{return this.addToChart;}
			set{this.addToChart=value;}
		}
		/// <summary>
		/// Only reads or replaces the saved patterns; the control's brushes are not changed here.
		/// </summary>
		public HatchPattern2D[] BarchartHatchPattern2D
		{
			get{return FeedstockRanging.SettingHandle.FeedStockFormSetting.BarchartHatchPattern2D[(int)this.ChartOption];}
			set{FeedstockRanging.SettingHandle.FeedStockFormSetting.BarchartHatchPattern2D[(int)this.ChartOption]=value;}
		}

		/// <summary>
		/// Builds a .NET custom numeric format from the decimal count: 2 gives "#.00", while 0 and
		/// any negative count give "#". With autoDecimal, every format is set to null instead. This
		/// applies to top-level single charts and to each single chart inside a combo chart. The
		/// settings are saved only after the repaint, and not at all when there is no control,
		/// unlike the property setters.
		/// </summary>
		public void ChangeMarkerTextFormat(bool autoDecimal, int decimalPoints)
		{
			if(this.sChartDisplay==null)
			{
				return;
			}
			ArrayList charts=this.sChartDisplay.GetCharts();
			string markerTextFormat="#";
			if(autoDecimal==true)
			{
				foreach(SimpleCharting.AbstractChart chart in charts)
				{
					if(typeof(SimpleCharting.SingleChart).IsInstanceOfType(chart)==true)
					{
						((SimpleCharting.SingleChart)chart).MarkerTextFormat=null;
					}
					else if(typeof(SimpleCharting.ComboChart).IsInstanceOfType(chart)==true)
					{
						SimpleCharting.SingleChart[] singleCharts=((SimpleCharting.ComboChart)chart).GetSingleChartList();
						foreach(SimpleCharting.SingleChart singleChart in singleCharts)
						{
							singleChart.MarkerTextFormat=null;
						}
					}
				}
			}
			else
			{
				if(decimalPoints>0)
				{
					markerTextFormat+=".";
				}
				for(int i=0;i<decimalPoints;i++)
				{
					markerTextFormat+="0";
				}
				foreach(SimpleCharting.AbstractChart chart in charts)
				{
					if(typeof(SimpleCharting.SingleChart).IsInstanceOfType(chart)==true)
					{
						((SimpleCharting.SingleChart)chart).MarkerTextFormat=markerTextFormat;
					}
					else if(typeof(SimpleCharting.ComboChart).IsInstanceOfType(chart)==true)
					{
						SimpleCharting.SingleChart[] singleCharts=((SimpleCharting.ComboChart)chart).GetSingleChartList();
						foreach(SimpleCharting.SingleChart singleChart in singleCharts)
						{
							singleChart.MarkerTextFormat=markerTextFormat;
						}
					}
				}
			}
			this.sChartDisplay.Repaint();
			FeedstockRanging.SettingHandle.FeedStockFormSetting.AutoDecimal=autoDecimal;
			FeedstockRanging.SettingHandle.FeedStockFormSetting.DecimalPoints=decimalPoints;
		}
		/// <summary>
		/// ShowLabelDynamic turns hover labels on and marker text off. ShowLabelAlways turns hover
		/// labels off and marker text on. NoLabel turns both off. The saved option is written after
		/// the repaint, and nothing is saved when no control exists.
		/// </summary>
		public void ChangeShowLableOption(ShowLabelOption showLabelOption)
		{
			if(this.sChartDisplay==null)
			{
				return;
			}
			if(showLabelOption==ShowLabelOption.ShowLabelDynamic)
			{
				this.sChartDisplay.ShowDataLabel=true;
			}
			else
			{
				this.sChartDisplay.ShowDataLabel=false;
			}
			bool showMarkerText=false;
			if(showLabelOption==ShowLabelOption.ShowLabelAlways)
			{
				showMarkerText=true;
			}
			ArrayList charts=this.sChartDisplay.GetCharts();
			foreach(SimpleCharting.AbstractChart chart in charts)
			{
				if(typeof(SimpleCharting.SingleChart).IsInstanceOfType(chart)==true)
				{
					SimpleCharting.SingleChart singleChart=(SimpleCharting.SingleChart)chart;
					singleChart.HasMarkerText=showMarkerText;
				}
			}

			this.sChartDisplay.Repaint();
			if(showLabelOption==ShowLabelOption.NoLabel)
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption=PPimsCharting.ShowDataLabelOption.ShowDataNever;
			}
			else if(showLabelOption==ShowLabelOption.ShowLabelAlways)
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption=PPimsCharting.ShowDataLabelOption.ShowDataAlways;
			}
			else
			{
				FeedstockRanging.SettingHandle.FeedStockFormSetting.ShowDataLabelOption=PPimsCharting.ShowDataLabelOption.ShowDataDynamic;
			}
		}
	}
}
