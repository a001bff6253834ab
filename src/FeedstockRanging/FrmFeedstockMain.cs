/*
 * Hosts the solution-analysis window: a tree and an icon list on the left pick what to show, and
 * the right panel shows the view control for the chosen item. The constructor loads saved chart
 * settings from an XML file beside the database and creates data sources only for the requested
 * analysis (or for all analyses when every result is requested). The Load handler then reads and
 * registers those sources, builds the analysis groups, fills the tree and shows each leaf marked
 * as in focus. Menu handlers change the current chart and write per-chart choices into the shared
 * SettingHandle state, which is saved back to the XML file when the window is destroyed. Deleting
 * a solution case runs SQL deletes in one transaction and then re-reads the affected sources.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using AspenPimsDataSource;
using MFCViewEmbedShare;

namespace FeedstockRanging
{
	/// <summary>
	/// Main solution analysis form hosting charts, trees and data viewers.
	/// </summary>
	public class FrmFeedstockMain : MFCViewEmbedShare.MFCCViewEmbed
	{
		#region Fields

		private MenuItem mnuChartChangeScale;
		private MenuItem mnuChartSep2;
		private MenuItem mnuChartSep1;
		private MenuItem mnuChartClearChart;
		private MenuItem mnuChartLegendOption;
		private MenuItem mnuChartColorHatchStyle;
		private MenuItem mnuFileSep2;
		private MenuItem mnuFilePageSetup;
		private MenuItem mnuFileNew;
		private MainMenu mainMenu;
		private MenuItem mnuFile;
		private MenuItem mnuFilePrintPreview;
		private MenuItem mnuFilePrint;
		private MenuItem mnuFileSep1;
		private MenuItem mnuFileExit;
		private MenuItem mnuChart;
		private MenuItem mnuView;
		private MenuItem mnuViewZoomIn;
		private MenuItem mnuZoomIn150;
		private MenuItem mnuZoomIn200;
		private MenuItem mnuZoomIn300;
		private MenuItem mnuZoomIn400;
		private MenuItem mnuViewZoomOut;
		private MenuItem mnuZoomOut80;
		private MenuItem mnuZoomOut75;
		private MenuItem mnuZoomOut50;
		private MenuItem mnuZoomOut30;
		private MenuItem mnuZoomOut25;
		private MenuItem mnuZoomOut10;
		private MenuItem mnuHelp;
		private MenuItem mnuHelpContents;
		private MenuItem mnuHelpIndex;
		private MenuItem mnuHelpSearch;

		private IContainer components;
		/// <summary>
		/// Factory handed in by the caller; it creates the SQL commands used for deleting solution
		/// cases.
		/// </summary>
		private OleDbDataObjectFactory dataObjectFactory;
		/// <summary>
		/// Connection shared with the data sources. ExecuteDBTransactionAndRefreshView replaces it
		/// with a new connection when it is not open, and it closes it after each delete.
		/// </summary>
		protected IDbConnection dbConnection;
		/// <summary>
		/// Each data source below is created only when the constructor's show-option checks select
		/// its analysis, so any of them may stay null; Load and the delete refresh use the same
		/// checks before touching them.
		/// </summary>
		private AbstractPimsDataSrc solutionRangeDataSrc;
		private AbstractPimsDataSrc solRangingDisplayDataSrc;
		private AbstractPimsDataSrc rangeEntryDataSrc;
		private AbstractPimsDataSrc parametricsDataSrc;
		private AbstractPimsDataSrc parametricsObjDataSrc;
		private AbstractPimsDataSrc parametricsResultDataSrc;
		private AbstractPimsDataSrc goalProgrammingDataSrc;
		private AbstractPimsDataSrc goalProgrammingVarResultDataSrc;
		private AbstractPimsDataSrc goalProgrammingDispResultDataSrc;
		private AbstractPimsDataSrc shortcutEntryDataSrc;
		private AbstractPimsDataSrc scdUnitDataSrc;
		private AbstractPimsDataSrc scdCutDataSrc;
		private AbstractPimsDataSrc scdCutTbpDataSrc;
		private AbstractPimsDataSrc scdQualityDataSrc;
		private AbstractPimsDataSrc scdCutControlDataSrc;
		private AbstractPimsDataSrc scdUnitTbpDataSrc;
		private AbstractPimsDataSrc scdCutQualDataSrc;
		private AbstractPimsDataSrc scdChargeDataSrc;

		/// <summary>
		/// Chart type of the last chart view shown. The menu Select handlers use it as the index
		/// into SettingHandle's per-chart arrays to set the check marks.
		/// </summary>
		private CHART_OPTION activeChart;
		/// <summary>
		/// Selects which analysis is loaded, expanded and focused. Known values are "Feedstock",
		/// "Product", "Capacity", "Feedstock Basket Reduction", "Parametrics", "GoalProgramming"
		/// and "ShortcutDistillation".
		/// </summary>
		private string initShowOption;
		/// <summary>
		/// When true, every analysis is loaded whatever initShowOption says, and the data sources
		/// get false as their third argument.
		/// </summary>
		private bool showAllResults;

		private MenuItem mnuZoomIn100;
		private MenuItem mnuZoomInSep1;
		private MenuItem mnuZoomOut100;
		private MenuItem mnuZoomOutSep1;
		private MenuItem mnuChartBarWidth;
		private MenuItem mnuChartBarWidth8;
		private MenuItem mnuChartBarWidth10;
		private MenuItem mnuChartBarWidth12;
		private MenuItem mnuChartBarWidth14;
		private MenuItem mnuChartBarWidth16;
		private MenuItem mnuChartBarWidth18;
		private MenuItem mnuChartBarWidth20;
		private MenuItem mnuChartNumOfItems;
		private Panel panlLeft;
		private Splitter splSolutionMain;
		private TreeView treeViewChartSelect;
		private Splitter splitPanel;
		/// <summary>
		/// The view control now hosted in panlRight. When a selection adds to a chart, the new item
		/// draws into this same control.
		/// </summary>
		private Control dataViewer;
		private ListView lstViewChartSelect;
		private ImageList imglstIcons;
		private ContextMenu contextMenu;
		private MenuItem pmnuDelete;
		private MenuItem mnuChartNumOfDecimals;
		private MenuItem mnuChartNumOfDecimals0;
		private MenuItem mnuChartNumOfDecimals1;
		private MenuItem mnuChartNumOfDecimals2;
		private MenuItem mnuChartNumOfDecimals3;
		private MenuItem mnuChartNumOfDecimals4;
		/// <summary>
		/// Settings read from FeedstockFormSetting.xml. The decimal, data-label and item-count
		/// choices are written here directly, while the per-chart arrays are copied in from
		/// SettingHandle just before the file is saved in WndProc.
		/// </summary>
		private ChartSetting mySetting;
		private string dbPath;
		private MenuItem mnuChartNumOfDecimalsAuto;
		private MenuItem mnuViewSep1;
		private MenuItem mnuViewShowDataLabel;
		private MenuItem mnuViewShowLabelNo;
		private MenuItem mnuViewShowLabelAlways;
		private MenuItem mnuViewShowLabelDyn;
		private MenuItem mnuZoomInSep2;
		private MenuItem mnuZoomInCustomize;
		private MenuItem mnuViewShowChartBorder;
		private MenuItem mnuChartLineWidth;
		private MenuItem mnuChartLineWidth1;
		private MenuItem mnuChartLineWidth2;
		private MenuItem mnuChartLineWidth3;
		private MenuItem mnuChartLineWidth4;
		/// <summary>
		/// Windows message sent when the window is destroyed; WndProc uses it to trigger the
		/// settings save.
		/// </summary>
		private const int WM_DESTROY = 2;
		/// <summary>
		/// Category whose view is on screen. The print, zoom and chart-format handlers act on it
		/// and do nothing while it is null.
		/// </summary>
		private IDataViewCategory currentDataViewer;
		private Panel panlRight;

		/// <summary>
		/// Group objects that supply the tree branches. Each is null unless its analysis was
		/// loaded, or until mnuChartNumOfItems_Click rebuilds it.
		/// </summary>
		private RangeAnalysisGroup rangeAnalysisGroup;
		private GoalProgrammingGroup goalProgrammingGroup;
		private ParametricAnalysisGroup parametricAnalysisGroup;
		private ShortCutDistillGroup shortCutDistillGroup;
		private FeedBasketReductionGroup feedBasketReductionGroup;

		/// <summary>
		/// Tree-type codes passed to ExecuteDBTransactionAndRefreshView to choose which data
		/// sources to re-read after a delete.
		/// </summary>
		private const int RANGINGANALYSIS = 1;
		private const int FEEDSTOCKBASKETREDUCTION = 2;
		private const int PARAMETRICANALYSIS = 3;
		private const int GOALPROGRAMMING = 4;
		private const int SHORTCUTDISTILLATION = 5;
		#endregion

		#region Constructor / Lifecycle

		/// <summary>
		/// Builds the form around a parent window handle. Settings must be loaded and handed to
		/// SettingHandle before InitializeComponent runs, and the data sources are only constructed
		/// here; reading them is left to the Load handler.
		/// </summary>
		public FrmFeedstockMain(IDbConnection dbConnection, OleDbDataObjectFactory dataObjectFactory, string dbPath, IntPtr parent, string initShowOption, bool showAllAOResults)
			: base(parent)
		{
			string dbDirectory = Path.GetDirectoryName(dbPath);
			// OpenOrCreate creates an empty file on first use. Deserializing that empty file
			// throws, which sends control to the catch block and to default settings.
			FileStream fileStream = new FileStream(dbDirectory + "\\FeedstockFormSetting.xml", FileMode.OpenOrCreate);
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(ChartSetting));
				// Any malformed or incompatible XML also lands in the catch block. The stream is
				// closed on both paths so that WndProc can later overwrite the file.
				mySetting = (ChartSetting)xmlSerializer.Deserialize(fileStream);
				fileStream.Close();
			}
			catch (Exception)
			{
				fileStream.Close();
				mySetting = new ChartSetting();
			}
			// Gives the loaded settings to SettingHandle, whose FeedStockFormSetting the chart
			// handlers read and write for the rest of the session.
			SettingHandle.CloneSetting(mySetting);
			showAllResults = showAllAOResults;
			InitializeComponent();
			this.dbConnection = dbConnection;
			this.dataObjectFactory = dataObjectFactory;

			// Ranging sources serve the three ranging views and basket reduction. For example,
			// initShowOption "Capacity" with showAllResults false creates only this block's
			// sources.
			if (initShowOption == "Feedstock" || initShowOption == "Product" || initShowOption == "Capacity" || initShowOption == "Feedstock Basket Reduction" || showAllResults)
			{
				// Each source receives the negation of showAllAOResults. The shortcut-distillation
				// sources further down take no such argument.
				solutionRangeDataSrc = new SolutionRangingDataSrc(dataObjectFactory, dbConnection, !showAllResults);
				solRangingDisplayDataSrc = new SolRangingDisplayDataSrc(dataObjectFactory, dbConnection, !showAllResults);
				rangeEntryDataSrc = new RangeAnalysisDataSrc(dataObjectFactory, dbConnection, !showAllResults);
			}

			if (initShowOption == "Parametrics" || showAllResults)
			{
				parametricsDataSrc = new ParametricsDataSrc(dataObjectFactory, dbConnection, !showAllResults);
				parametricsObjDataSrc = new ParametricsObjectDataSrc(dataObjectFactory, dbConnection, !showAllResults);
				parametricsResultDataSrc = new ParametricsResultDataSrc(dataObjectFactory, dbConnection, !showAllResults);
			}

			if (initShowOption == "GoalProgramming" || showAllResults)
			{
				goalProgrammingDataSrc = new GoalProgrammingDataSrc(dataObjectFactory, dbConnection, !showAllResults);
			}

			// The variable-result and display-result sources are shared by goal programming and
			// basket reduction, so either option creates them.
			if (initShowOption == "GoalProgramming" || initShowOption == "Feedstock Basket Reduction" || showAllResults)
			{
				goalProgrammingVarResultDataSrc = new GoalProgrammingVarResultDataSrc(dataObjectFactory, dbConnection, !showAllResults);
				goalProgrammingDispResultDataSrc = new GoalProgrammingDispResultDataSrc(dataObjectFactory, dbConnection, !showAllResults);
			}

			if (initShowOption == "ShortcutDistillation" || showAllResults)
			{
				shortcutEntryDataSrc = new ShortcutDistillDataSrc(dataObjectFactory, dbConnection);
				scdUnitDataSrc = new ScdUnitDataSrc(dataObjectFactory, dbConnection);
				scdCutDataSrc = new ScdCutDataSrc(dataObjectFactory, dbConnection);
				scdCutTbpDataSrc = new ScdCutTbpDataSrc(dataObjectFactory, dbConnection);
				scdQualityDataSrc = new ScdQualityDataSrc(dataObjectFactory, dbConnection);
				scdCutControlDataSrc = new ScdCutControlDataSrc(dataObjectFactory, dbConnection);
				scdUnitTbpDataSrc = new ScdUnitTbpDataSrc(dataObjectFactory, dbConnection);
				scdCutQualDataSrc = new ScdCutQualDataSrc(dataObjectFactory, dbConnection);
				scdChargeDataSrc = new ScdChargeDataSrc(dataObjectFactory, dbConnection);
			}

			// Removing each handler before adding it leaves exactly one subscription per Help
			// item, even if one was already attached.
			mnuHelpContents.Click -= new EventHandler(mnuHelpContents_Click);
			mnuHelpIndex.Click -= new EventHandler(mnuHelpIndex_Click);
			mnuHelpSearch.Click -= new EventHandler(mnuHelpSearch_Click);
			mnuHelpContents.Click += new EventHandler(mnuHelpContents_Click);
			mnuHelpIndex.Click += new EventHandler(mnuHelpIndex_Click);
			mnuHelpSearch.Click += new EventHandler(mnuHelpSearch_Click);

			// Stored last; nothing in the constructor reads these fields, because the constructor
			// uses its parameters directly.
			this.initShowOption = initShowOption;
			this.dbPath = dbPath;
		}

		/// <summary>
		/// Hides the Help menu after the base load logic has run; its items stay wired but cannot
		/// be reached from the menu bar.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			mnuHelp.Visible = false;
		}

		#endregion

		/// <summary>
		/// Lets a caller title a new window; mnuFileNew_Click uses it to copy this window's title.
		/// </summary>
		public string FormTitle
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		/// <summary>
		/// Print, PrintPreview and PrintPageSetup let outside callers reach the current view's
		/// printing. They do nothing when no view is shown, just like the File menu handlers.
		/// </summary>
		public void Print()
		{
			if (currentDataViewer != null)
				currentDataViewer.Print();
		}

		public void PrintPreview()
		{
			if (currentDataViewer != null)
				currentDataViewer.PrintPreview();
		}

		public void PrintPageSetup()
		{
			if (currentDataViewer != null)
				currentDataViewer.PrintPageSetup();
		}

		/// <summary>
		/// Disposes the designer container, which owns imglstIcons. Other controls are released
		/// through the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the menus and layout. The left panel stacks the tree (docked top), a horizontal
		/// splitter and the icon list (fill); splSolutionMain separates it from panlRight, which
		/// fills the rest and hosts view controls. Menu Index values fix the order inside each
		/// parent menu. "Auto" decimals and "No" data labels start checked, and several Chart items
		/// start hidden. Load is wired here, so every setting applied in FrmFeedstockMain_Load runs
		/// after this layout exists.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ResourceManager resources = new ResourceManager(typeof(FrmFeedstockMain));
			mnuChartChangeScale = new MenuItem();
			mnuChartSep2 = new MenuItem();
			mnuChartSep1 = new MenuItem();
			mnuChartClearChart = new MenuItem();
			mnuChartLegendOption = new MenuItem();
			mnuChartColorHatchStyle = new MenuItem();
			mnuFileSep2 = new MenuItem();
			mnuFilePageSetup = new MenuItem();
			mnuFileNew = new MenuItem();
			mainMenu = new MainMenu();
			mnuFile = new MenuItem();
			mnuFilePrintPreview = new MenuItem();
			mnuFilePrint = new MenuItem();
			mnuFileSep1 = new MenuItem();
			mnuFileExit = new MenuItem();
			mnuChart = new MenuItem();
			mnuChartNumOfDecimals = new MenuItem();
			mnuChartNumOfDecimalsAuto = new MenuItem();
			mnuChartNumOfDecimals0 = new MenuItem();
			mnuChartNumOfDecimals1 = new MenuItem();
			mnuChartNumOfDecimals2 = new MenuItem();
			mnuChartNumOfDecimals3 = new MenuItem();
			mnuChartNumOfDecimals4 = new MenuItem();
			mnuChartNumOfItems = new MenuItem();
			mnuChartBarWidth = new MenuItem();
			mnuChartBarWidth8 = new MenuItem();
			mnuChartBarWidth10 = new MenuItem();
			mnuChartBarWidth12 = new MenuItem();
			mnuChartBarWidth14 = new MenuItem();
			mnuChartBarWidth16 = new MenuItem();
			mnuChartBarWidth18 = new MenuItem();
			mnuChartBarWidth20 = new MenuItem();
			mnuChartLineWidth = new MenuItem();
			mnuChartLineWidth1 = new MenuItem();
			mnuChartLineWidth2 = new MenuItem();
			mnuChartLineWidth3 = new MenuItem();
			mnuChartLineWidth4 = new MenuItem();
			mnuView = new MenuItem();
			mnuViewZoomIn = new MenuItem();
			mnuZoomIn100 = new MenuItem();
			mnuZoomInSep1 = new MenuItem();
			mnuZoomIn150 = new MenuItem();
			mnuZoomIn200 = new MenuItem();
			mnuZoomIn300 = new MenuItem();
			mnuZoomIn400 = new MenuItem();
			mnuZoomInSep2 = new MenuItem();
			mnuZoomInCustomize = new MenuItem();
			mnuViewZoomOut = new MenuItem();
			mnuZoomOut100 = new MenuItem();
			mnuZoomOutSep1 = new MenuItem();
			mnuZoomOut80 = new MenuItem();
			mnuZoomOut75 = new MenuItem();
			mnuZoomOut50 = new MenuItem();
			mnuZoomOut30 = new MenuItem();
			mnuZoomOut25 = new MenuItem();
			mnuZoomOut10 = new MenuItem();
			mnuViewSep1 = new MenuItem();
			mnuViewShowDataLabel = new MenuItem();
			mnuViewShowLabelNo = new MenuItem();
			mnuViewShowLabelAlways = new MenuItem();
			mnuViewShowLabelDyn = new MenuItem();
			mnuViewShowChartBorder = new MenuItem();
			mnuHelp = new MenuItem();
			mnuHelpContents = new MenuItem();
			mnuHelpIndex = new MenuItem();
			mnuHelpSearch = new MenuItem();
			panlLeft = new Panel();
			lstViewChartSelect = new ListView();
			imglstIcons = new ImageList(components);
			splitPanel = new Splitter();
			treeViewChartSelect = new TreeView();
			splSolutionMain = new Splitter();
			contextMenu = new ContextMenu();
			pmnuDelete = new MenuItem();
			panlRight = new Panel();

			panlLeft.SuspendLayout();
			SuspendLayout();
			//
			// treeViewChartSelect
			//
			treeViewChartSelect.Dock = DockStyle.Top;
			treeViewChartSelect.HideSelection = false;
			treeViewChartSelect.ImageIndex = -1;
			treeViewChartSelect.Location = new Point(0, 0);
			treeViewChartSelect.Name = "treeViewChartSelect";
			treeViewChartSelect.SelectedImageIndex = -1;
			treeViewChartSelect.Size = new Size(216, 312);
			treeViewChartSelect.TabIndex = 8;
			treeViewChartSelect.MouseUp += new MouseEventHandler(treeViewChartSelect_MouseUp);
			treeViewChartSelect.AfterSelect += new TreeViewEventHandler(treeViewChartSelect_AfterSelect);
			//
			// lstViewChartSelect
			//
			lstViewChartSelect.Dock = DockStyle.Fill;
			lstViewChartSelect.LargeImageList = imglstIcons;
			lstViewChartSelect.Location = new Point(0, 320);
			lstViewChartSelect.Name = "lstViewChartSelect";
			lstViewChartSelect.Size = new Size(216, 201);
			lstViewChartSelect.TabIndex = 10;
			lstViewChartSelect.DoubleClick += new EventHandler(lstViewChartSelect_DoubleClick);
			lstViewChartSelect.MouseUp += new MouseEventHandler(lstViewChartSelect_MouseUp);
			//
			// imglstIcons
			//
			imglstIcons.ImageSize = new Size(32, 32);
			imglstIcons.ImageStream = (ImageListStreamer)resources.GetObject("imglstIcons.ImageStream");
			imglstIcons.TransparentColor = Color.Transparent;
			//
			// pmnuDelete
			//
			pmnuDelete.Index = 0;
			pmnuDelete.Text = "Delete";
			pmnuDelete.Click += new EventHandler(pmnuDelete_Click);
			//
			// contextMenu
			//
			contextMenu.MenuItems.AddRange(new MenuItem[] { pmnuDelete });
			//
			// Chart menu items
			//
			mnuChartChangeScale.Index = 2;
			mnuChartChangeScale.Text = "Change Scale...";
			mnuChartChangeScale.Visible = false;
			mnuChartSep2.Index = 3;
			mnuChartSep2.Text = "-";
			mnuChartSep2.Visible = false;
			mnuChartSep1.Index = 8;
			mnuChartSep1.Text = "-";
			mnuChartSep1.Visible = false;
			mnuChartClearChart.Index = 9;
			mnuChartClearChart.Text = "&Clear Chart";
			mnuChartClearChart.Visible = false;
			mnuChartLegendOption.Index = 4;
			mnuChartLegendOption.Text = "&Legend Option...";
			mnuChartLegendOption.Click += new EventHandler(mnuChartLegendOption_Click);
			mnuChartColorHatchStyle.Index = 6;
			mnuChartColorHatchStyle.Text = "Color And &Hatch Style...";
			mnuChartColorHatchStyle.Click += new EventHandler(mnuChartColorHatchStyle_Click);
			//
			// File menu items
			//
			mnuFileSep2.Index = 1;
			mnuFileSep2.Text = "-";
			mnuFilePageSetup.Index = 2;
			mnuFilePageSetup.Text = "Page Set&up...";
			mnuFilePageSetup.Click += new EventHandler(mnuFilePageSetup_Click);
			mnuFileNew.Index = 0;
			mnuFileNew.Text = "New";
			mnuFileNew.Click += new EventHandler(mnuFileNew_Click);
			//
			// mainMenu
			//
			mainMenu.MenuItems.AddRange(new MenuItem[] {
				mnuFile,
				mnuChart,
				mnuView,
				mnuHelp });
			//
			// File menu
			//
			mnuFile.Index = 0;
			mnuFile.MenuItems.AddRange(new MenuItem[] {
				mnuFileNew,
				mnuFileSep2,
				mnuFilePageSetup,
				mnuFilePrintPreview,
				mnuFilePrint,
				mnuFileSep1,
				mnuFileExit });
			mnuFile.Text = "&File";
			mnuFilePrintPreview.Index = 3;
			mnuFilePrintPreview.Text = "Print Pre&view";
			mnuFilePrintPreview.Click += new EventHandler(mnuFilePrintPreview_Click);
			mnuFilePrint.Index = 4;
			mnuFilePrint.Text = "&Print...";
			mnuFilePrint.Click += new EventHandler(mnuFilePrint_Click);
			mnuFileSep1.Index = 5;
			mnuFileSep1.Text = "-";
			mnuFileExit.Index = 6;
			mnuFileExit.Text = "&Exit";
			mnuFileExit.Click += new EventHandler(mnuFileExit_Click);
			//
			// Chart menu
			//
			mnuChart.Index = 1;
			mnuChart.MenuItems.AddRange(new MenuItem[] {
				mnuChartNumOfDecimals,
				mnuChartNumOfItems,
				mnuChartChangeScale,
				mnuChartSep2,
				mnuChartLegendOption,
				mnuChartBarWidth,
				mnuChartColorHatchStyle,
				mnuChartLineWidth,
				mnuChartSep1,
				mnuChartClearChart });
			mnuChart.Text = "&Chart";
			mnuChart.DrawItem += new DrawItemEventHandler(mnuChart_DrawItem);
			//
			mnuChartNumOfDecimals.Index = 0;
			mnuChartNumOfDecimals.MenuItems.AddRange(new MenuItem[] {
				mnuChartNumOfDecimalsAuto,
				mnuChartNumOfDecimals0,
				mnuChartNumOfDecimals1,
				mnuChartNumOfDecimals2,
				mnuChartNumOfDecimals3,
				mnuChartNumOfDecimals4 });
			mnuChartNumOfDecimals.Text = "N&umber of Decimals on Chart Data";
			mnuChartNumOfDecimalsAuto.Checked = true;
			mnuChartNumOfDecimalsAuto.Index = 0;
			mnuChartNumOfDecimalsAuto.Text = "Auto";
			mnuChartNumOfDecimalsAuto.Click += new EventHandler(mnuChartNumOfDecimalsAuto_Click);
			mnuChartNumOfDecimals0.Index = 1;
			mnuChartNumOfDecimals0.Text = "0";
			mnuChartNumOfDecimals0.Click += new EventHandler(mnuChartNumOfDecimals0_Click);
			mnuChartNumOfDecimals1.Index = 2;
			mnuChartNumOfDecimals1.Text = "1";
			mnuChartNumOfDecimals1.Click += new EventHandler(mnuChartNumOfDecimals1_Click);
			mnuChartNumOfDecimals2.Index = 3;
			mnuChartNumOfDecimals2.Text = "2";
			mnuChartNumOfDecimals2.Click += new EventHandler(mnuChartNumOfDecimals2_Click);
			mnuChartNumOfDecimals3.Index = 4;
			mnuChartNumOfDecimals3.Text = "3";
			mnuChartNumOfDecimals3.Click += new EventHandler(mnuChartNumOfDecimals3_Click);
			mnuChartNumOfDecimals4.Index = 5;
			mnuChartNumOfDecimals4.Text = "4";
			mnuChartNumOfDecimals4.Click += new EventHandler(mnuChartNumOfDecimals4_Click);
			//
			mnuChartNumOfItems.Index = 1;
			mnuChartNumOfItems.Text = "&Number Of Items in Chart";
			mnuChartNumOfItems.Click += new EventHandler(mnuChartNumOfItems_Click);
			//
			mnuChartBarWidth.Index = 5;
			mnuChartBarWidth.MenuItems.AddRange(new MenuItem[] {
				mnuChartBarWidth8,
				mnuChartBarWidth10,
				mnuChartBarWidth12,
				mnuChartBarWidth14,
				mnuChartBarWidth16,
				mnuChartBarWidth18,
				mnuChartBarWidth20 });
			mnuChartBarWidth.Text = "Bar Chart Width";
			mnuChartBarWidth.Select += new EventHandler(mnuChartBarWidth_Select);
			mnuChartBarWidth8.Index = 0;
			mnuChartBarWidth8.Text = "8";
			mnuChartBarWidth8.Click += new EventHandler(mnuChartBarWidth8_Click);
			mnuChartBarWidth10.Index = 1;
			mnuChartBarWidth10.Text = "10";
			mnuChartBarWidth10.Click += new EventHandler(mnuChartBarWidth10_Click);
			mnuChartBarWidth12.Index = 2;
			mnuChartBarWidth12.Text = "12";
			mnuChartBarWidth12.Click += new EventHandler(mnuChartBarWidth12_Click);
			mnuChartBarWidth14.Index = 3;
			mnuChartBarWidth14.Text = "14";
			mnuChartBarWidth14.Click += new EventHandler(mnuChartBarWidth14_Click);
			mnuChartBarWidth16.Index = 4;
			mnuChartBarWidth16.Text = "16";
			mnuChartBarWidth16.Click += new EventHandler(mnuChartBarWidth16_Click);
			mnuChartBarWidth18.Index = 5;
			mnuChartBarWidth18.Text = "18";
			mnuChartBarWidth18.Click += new EventHandler(mnuChartBarWidth18_Click);
			mnuChartBarWidth20.Index = 6;
			mnuChartBarWidth20.Text = "20";
			mnuChartBarWidth20.Click += new EventHandler(mnuChartBarWidth20_Click);
			//
			mnuChartLineWidth.Index = 7;
			mnuChartLineWidth.MenuItems.AddRange(new MenuItem[] {
				mnuChartLineWidth1,
				mnuChartLineWidth2,
				mnuChartLineWidth3,
				mnuChartLineWidth4 });
			mnuChartLineWidth.Text = "Line Chart Width";
			mnuChartLineWidth.Select += new EventHandler(mnuChartLineWidth_Select);
			mnuChartLineWidth1.Index = 0;
			mnuChartLineWidth1.Text = "1";
			mnuChartLineWidth1.Click += new EventHandler(mnuChartLineWidth1_Click);
			mnuChartLineWidth2.Index = 1;
			mnuChartLineWidth2.Text = "2";
			mnuChartLineWidth2.Click += new EventHandler(mnuChartLineWidth2_Click);
			mnuChartLineWidth3.Index = 2;
			mnuChartLineWidth3.Text = "3";
			mnuChartLineWidth3.Click += new EventHandler(mnuChartLineWidth3_Click);
			mnuChartLineWidth4.Index = 3;
			mnuChartLineWidth4.Text = "4";
			mnuChartLineWidth4.Click += new EventHandler(mnuChartLineWidth4_Click);
			//
			// View menu
			//
			mnuView.Index = 2;
			mnuView.MenuItems.AddRange(new MenuItem[] {
				mnuViewZoomIn,
				mnuViewZoomOut,
				mnuViewSep1,
				mnuViewShowDataLabel,
				mnuViewShowChartBorder });
			mnuView.Text = "&View";
			mnuView.Select += new EventHandler(mnuView_Select);
			//
			mnuViewZoomIn.Index = 0;
			mnuViewZoomIn.MenuItems.AddRange(new MenuItem[] {
				mnuZoomIn100,
				mnuZoomInSep1,
				mnuZoomIn150,
				mnuZoomIn200,
				mnuZoomIn300,
				mnuZoomIn400,
				mnuZoomInSep2,
				mnuZoomInCustomize });
			mnuViewZoomIn.Text = "Zoom &In";
			mnuZoomIn100.Index = 0;
			mnuZoomIn100.Text = "100%";
			mnuZoomIn100.Click += new EventHandler(mnuZoomIn100_Click);
			mnuZoomInSep1.Index = 1;
			mnuZoomInSep1.Text = "-";
			mnuZoomIn150.Index = 2;
			mnuZoomIn150.Text = "150%";
			mnuZoomIn150.Click += new EventHandler(mnuZoomIn150_Click);
			mnuZoomIn200.Index = 3;
			mnuZoomIn200.Text = "200%";
			mnuZoomIn200.Click += new EventHandler(mnuZoomIn200_Click);
			mnuZoomIn300.Index = 4;
			mnuZoomIn300.Text = "300%";
			mnuZoomIn300.Click += new EventHandler(mnuZoomIn300_Click);
			mnuZoomIn400.Index = 5;
			mnuZoomIn400.Text = "400%";
			mnuZoomIn400.Click += new EventHandler(mnuZoomIn400_Click);
			mnuZoomInSep2.Index = 6;
			mnuZoomInSep2.Text = "-";
			mnuZoomInCustomize.Index = 7;
			mnuZoomInCustomize.Text = "Customize...";
			mnuZoomInCustomize.Click += new EventHandler(mnuZoomInCustomize_Click);
			//
			mnuViewZoomOut.Index = 1;
			mnuViewZoomOut.MenuItems.AddRange(new MenuItem[] {
				mnuZoomOut100,
				mnuZoomOutSep1,
				mnuZoomOut80,
				mnuZoomOut75,
				mnuZoomOut50,
				mnuZoomOut30,
				mnuZoomOut25,
				mnuZoomOut10 });
			mnuViewZoomOut.Text = "Zoom &Out";
			mnuZoomOut100.Index = 0;
			mnuZoomOut100.Text = "100%";
			mnuZoomOut100.Click += new EventHandler(mnuZoomOut100_Click);
			mnuZoomOutSep1.Index = 1;
			mnuZoomOutSep1.Text = "-";
			mnuZoomOut80.Index = 2;
			mnuZoomOut80.Text = "80%";
			mnuZoomOut80.Click += new EventHandler(mnuZoomOut80_Click);
			mnuZoomOut75.Index = 3;
			mnuZoomOut75.Text = "75%";
			mnuZoomOut75.Click += new EventHandler(mnuZoomOut75_Click);
			mnuZoomOut50.Index = 4;
			mnuZoomOut50.Text = "50%";
			mnuZoomOut50.Click += new EventHandler(mnuZoomOut50_Click);
			mnuZoomOut30.Index = 5;
			mnuZoomOut30.Text = "30%";
			mnuZoomOut30.Click += new EventHandler(mnuZoomOut30_Click);
			mnuZoomOut25.Index = 6;
			mnuZoomOut25.Text = "25%";
			mnuZoomOut25.Click += new EventHandler(mnuZoomOut25_Click);
			mnuZoomOut10.Index = 7;
			mnuZoomOut10.Text = "10%";
			mnuZoomOut10.Click += new EventHandler(mnuZoomOut10_Click);
			mnuViewSep1.Index = 2;
			mnuViewSep1.Text = "-";
			mnuViewShowDataLabel.Index = 3;
			mnuViewShowDataLabel.MenuItems.AddRange(new MenuItem[] {
				mnuViewShowLabelNo,
				mnuViewShowLabelAlways,
				mnuViewShowLabelDyn });
			mnuViewShowDataLabel.Text = "Show Data Label";
			mnuViewShowLabelNo.Checked = true;
			mnuViewShowLabelNo.Index = 0;
			mnuViewShowLabelNo.Text = "No";
			mnuViewShowLabelNo.Click += new EventHandler(mnuViewShowLabelNo_Click);
			mnuViewShowLabelAlways.Index = 1;
			mnuViewShowLabelAlways.Text = "Always";
			mnuViewShowLabelAlways.Click += new EventHandler(mnuViewShowLabelAlways_Click);
			mnuViewShowLabelDyn.Index = 2;
			mnuViewShowLabelDyn.Text = "Show When Mouse Over it";
			mnuViewShowLabelDyn.Click += new EventHandler(mnuViewShowLabelDyn_Click);
			mnuViewShowChartBorder.Index = 4;
			mnuViewShowChartBorder.Text = "Show Chart Border";
			mnuViewShowChartBorder.Click += new EventHandler(mnuViewShowChartBorder_Click);
			//
			// Help menu
			//
			mnuHelp.Index = 3;
			mnuHelp.MenuItems.AddRange(new MenuItem[] {
				mnuHelpContents,
				mnuHelpIndex,
				mnuHelpSearch });
			mnuHelp.Text = "&Help";
			mnuHelpContents.Index = 0;
			mnuHelpContents.Text = "&Contents...";
			mnuHelpIndex.Index = 1;
			mnuHelpIndex.Text = "&Index...";
			mnuHelpSearch.Index = 2;
			mnuHelpSearch.Text = "&Search...";
			//
			// panlLeft
			//
			panlLeft.Controls.Add(lstViewChartSelect);
			panlLeft.Controls.Add(splitPanel);
			panlLeft.Controls.Add(treeViewChartSelect);
			panlLeft.Dock = DockStyle.Left;
			panlLeft.Location = new Point(0, 0);
			panlLeft.Name = "panlLeft";
			panlLeft.Size = new Size(216, 521);
			panlLeft.TabIndex = 8;
			//
			// splSolutionMain
			//
			splSolutionMain.Location = new Point(216, 0);
			splSolutionMain.Name = "splSolutionMain";
			splSolutionMain.Size = new Size(8, 521);
			splSolutionMain.TabIndex = 9;
			splSolutionMain.TabStop = false;
			//
			// splitPanel
			//
			splitPanel.Cursor = Cursors.HSplit;
			splitPanel.Dock = DockStyle.Top;
			splitPanel.Location = new Point(0, 312);
			splitPanel.Name = "splitPanel";
			splitPanel.RightToLeft = RightToLeft.No;
			splitPanel.Size = new Size(216, 8);
			splitPanel.TabIndex = 9;
			splitPanel.TabStop = false;
			//
			// panlRight
			//
			panlRight.Dock = DockStyle.Fill;
			panlRight.Location = new Point(224, 0);
			panlRight.Name = "panlRight";
			panlRight.Size = new Size(640, 521);
			panlRight.TabIndex = 10;
			//
			// FrmFeedstockMain
			//
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(864, 521);
			Controls.Add(panlRight);
			Controls.Add(splSolutionMain);
			Controls.Add(panlLeft);
			Menu = mainMenu;
			Name = "FrmFeedstockMain";
			Load += new EventHandler(FrmFeedstockMain_Load);
			panlLeft.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Runs in a fixed order: read and register data sources, create the analysis groups, add
		/// their tree branches, show focused leaves, then sync the decimal and data-label menu
		/// checks with the saved settings. The groups and branches rely on the same show-option
		/// checks as the constructor, so the sources they need are non-null.
		/// </summary>
		private void FrmFeedstockMain_Load(object sender, EventArgs e)
		{
			this.Text = "Solution Analysis";
			// Applies the saved zoom only if a chart view already exists; at this point no tree
			// node has been selected yet.
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				((IChartDataViewer)currentDataViewer).ZoomRate = mySetting.ChartZoomRate;
			}

			// Each source is read before it is added to SolutionAnalysisDataSrcs, and all sources
			// are registered before the first group is created further down.
			if (initShowOption == "Feedstock" || initShowOption == "Product" || initShowOption == "Capacity" || initShowOption == "Feedstock Basket Reduction" || showAllResults)
			{
				solutionRangeDataSrc.ReadData();
				solRangingDisplayDataSrc.ReadData();
				rangeEntryDataSrc.ReadData();
				SolutionAnalysisDataSrcs.AddDataSource(rangeEntryDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(solutionRangeDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(solRangingDisplayDataSrc);
			}

			if (initShowOption == "Parametrics" || showAllResults)
			{
				parametricsDataSrc.ReadData();
				parametricsObjDataSrc.ReadData();
				parametricsResultDataSrc.ReadData();
				SolutionAnalysisDataSrcs.AddDataSource(parametricsDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(parametricsObjDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(parametricsResultDataSrc);
			}

			if (initShowOption == "GoalProgramming" || showAllResults)
			{
				goalProgrammingDataSrc.ReadData();
				SolutionAnalysisDataSrcs.AddDataSource(goalProgrammingDataSrc);
			}

			if (initShowOption == "GoalProgramming" || initShowOption == "Feedstock Basket Reduction" || showAllResults)
			{
				goalProgrammingVarResultDataSrc.ReadData();
				goalProgrammingDispResultDataSrc.ReadData();
				SolutionAnalysisDataSrcs.AddDataSource(goalProgrammingVarResultDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(goalProgrammingDispResultDataSrc);
			}

			if (initShowOption == "ShortcutDistillation" || showAllResults)
			{
				shortcutEntryDataSrc.ReadData();
				scdUnitDataSrc.ReadData();
				scdCutDataSrc.ReadData();
				scdCutTbpDataSrc.ReadData();
				scdQualityDataSrc.ReadData();
				scdCutControlDataSrc.ReadData();
				scdUnitTbpDataSrc.ReadData();
				scdCutQualDataSrc.ReadData();
				scdChargeDataSrc.ReadData();
				SolutionAnalysisDataSrcs.AddDataSource(shortcutEntryDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdUnitDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdCutDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdCutTbpDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdQualityDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdCutControlDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdUnitTbpDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdCutQualDataSrc);
				SolutionAnalysisDataSrcs.AddDataSource(scdChargeDataSrc);
			}

			// Unlike the data-source check above, basket reduction is left out here, because it
			// has its own group below.
			if (initShowOption == "Feedstock" || initShowOption == "Product" || initShowOption == "Capacity" || showAllResults)
			{
				rangeAnalysisGroup = new RangeAnalysisGroup(initShowOption);
				// IsOnFocus is set only when this analysis was explicitly requested. With
				// showAllResults alone the group is built but none of its leaves is shown at
				// startup.
				if (initShowOption == "Feedstock" || initShowOption == "Product" || initShowOption == "Capacity")
				{
					rangeAnalysisGroup.IsOnFocus = true;
				}
				rangeAnalysisGroup.SpawnChildren(initShowOption);
			}

			if (initShowOption == "Feedstock Basket Reduction" || showAllResults)
			{
				feedBasketReductionGroup = new FeedBasketReductionGroup(initShowOption);
				if (initShowOption == "Feedstock Basket Reduction")
				{
					feedBasketReductionGroup.IsOnFocus = true;
				}
				feedBasketReductionGroup.SpawnChildren(initShowOption);
			}

			if (initShowOption == "GoalProgramming" || showAllResults)
			{
				goalProgrammingGroup = new GoalProgrammingGroup();
				if (initShowOption == "GoalProgramming")
				{
					goalProgrammingGroup.IsOnFocus = true;
				}
				goalProgrammingGroup.SpawnChildren(initShowOption);
			}

			if (initShowOption == "Parametrics" || showAllResults)
			{
				parametricAnalysisGroup = new ParametricAnalysisGroup();
				if (initShowOption == "Parametrics")
				{
					parametricAnalysisGroup.IsOnFocus = true;
				}
				parametricAnalysisGroup.SpawnChildren(initShowOption);
			}

			if (initShowOption == "ShortcutDistillation" || showAllResults)
			{
				shortCutDistillGroup = new ShortCutDistillGroup();
				// The shortcut group gets an HTML file path in the database folder before spawning
				// its children.
				shortCutDistillGroup.HtmlFilePath = Path.GetDirectoryName(dbPath) + "\\__tempShortcupCalibration.htm";
				if (initShowOption == "ShortcutDistillation")
				{
					shortCutDistillGroup.IsOnFocus = true;
				}
				shortCutDistillGroup.SpawnChildren(initShowOption);
			}

			// Branches are added in this order: ranging, basket reduction, parametric, goal
			// programming, shortcut. This sets their top-to-bottom order in the tree.
			if (initShowOption == "Feedstock" || initShowOption == "Product" || initShowOption == "Capacity" || showAllResults)
			{
				LoadRangeAnalysisTree();
			}
			if (initShowOption == "Feedstock Basket Reduction" || showAllResults)
			{
				LoadFeedBasketReductionTree();
			}
			if (initShowOption == "Parametrics" || showAllResults)
			{
				LoadParaAnalysisTree();
			}
			if (initShowOption == "GoalProgramming" || showAllResults)
			{
				LoadGoalProgrammingTree();
			}
			if (initShowOption == "ShortcutDistillation" || showAllResults)
			{
				LoadShortcutDistillTree();
			}

			// Each top-level branch is searched for leaves marked as in focus, and each one found
			// is displayed.
			foreach (TreeNode node in treeViewChartSelect.Nodes)
			{
				HighLightFocus(node);
			}

			// With Auto on, DecimalPoints is ignored for the menu. Otherwise exactly one of 0–4 is
			// checked, and a saved value outside that range leaves every item unchecked.
			if (mySetting.AutoDecimal)
			{
				mnuChartNumOfDecimalsAuto.Checked = true;
				mnuChartNumOfDecimals0.Checked = false;
				mnuChartNumOfDecimals1.Checked = false;
				mnuChartNumOfDecimals2.Checked = false;
				mnuChartNumOfDecimals3.Checked = false;
				mnuChartNumOfDecimals4.Checked = false;
			}
			else
			{
				mnuChartNumOfDecimalsAuto.Checked = false;
				mnuChartNumOfDecimals0.Checked = false;
				mnuChartNumOfDecimals1.Checked = false;
				mnuChartNumOfDecimals2.Checked = false;
				mnuChartNumOfDecimals3.Checked = false;
				mnuChartNumOfDecimals4.Checked = false;
				switch (mySetting.DecimalPoints)
				{
					case 0: mnuChartNumOfDecimals0.Checked = true; break;
					case 1: mnuChartNumOfDecimals1.Checked = true; break;
					case 2: mnuChartNumOfDecimals2.Checked = true; break;
					case 3: mnuChartNumOfDecimals3.Checked = true; break;
					case 4: mnuChartNumOfDecimals4.Checked = true; break;
				}
			}

			// "No" is the default. Any saved option other than dynamic or always, including never,
			// keeps it checked. The chart flags are set only if HighLightFocus already put a chart
			// view on screen.
			mnuViewShowLabelNo.Checked = true;
			if (mySetting.ShowDataLabelOption == PPimsCharting.ShowDataLabelOption.ShowDataDynamic)
			{
				if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
				{
					((IChartDataViewer)currentDataViewer).ShowDynamicDataLabel = true;
				}
				mnuViewShowLabelNo.Checked = false;
				mnuViewShowLabelAlways.Checked = false;
				mnuViewShowLabelDyn.Checked = true;
			}
			else if (mySetting.ShowDataLabelOption == PPimsCharting.ShowDataLabelOption.ShowDataAlways)
			{
				if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
				{
					((IChartDataViewer)currentDataViewer).ShowStaticDataLable = true;
				}
				mnuViewShowLabelNo.Checked = false;
				mnuViewShowLabelAlways.Checked = true;
				mnuViewShowLabelDyn.Checked = false;
			}
		}

		/// <summary>
		/// Shows the children of topNode as icons. Image 0 marks a child that has children of its
		/// own and image 1 marks a leaf. Each item's Tag holds its tree node, which the list
		/// handlers read back.
		/// </summary>
		private void BrowseTreeNodeWithList(TreeNode topNode)
		{
			lstViewChartSelect.Clear();
			foreach (TreeNode node in topNode.Nodes)
			{
				ListViewItem item;
				if (node.Nodes.Count > 0)
				{
					item = lstViewChartSelect.Items.Add(node.Text, 0);
					item.Tag = node;
				}
				else
				{
					item = lstViewChartSelect.Items.Add(node.Text, 1);
					item.Tag = node;
				}
			}
		}

		/// <summary>
		/// Each Load*Tree method adds one top-level node named by its group, lets the group fill
		/// it, and expands it only when its analysis was the one explicitly requested. Each needs
		/// its group built first.
		/// </summary>
		private void LoadParaAnalysisTree()
		{
			TreeNode treeNode = treeViewChartSelect.Nodes.Add(parametricAnalysisGroup.DisplayName);
			parametricAnalysisGroup.PopulateNode(treeNode);
			if (initShowOption == "Parametrics")
			{
				treeNode.Expand();
			}
		}

		private void LoadRangeAnalysisTree()
		{
			TreeNode treeNode = treeViewChartSelect.Nodes.Add(rangeAnalysisGroup.DisplayName);
			rangeAnalysisGroup.PopulateNode(treeNode);
			if (initShowOption == "Feedstock" || initShowOption == "Product" || initShowOption == "Capacity")
			{
				treeNode.Expand();
			}
		}

		private void LoadFeedBasketReductionTree()
		{
			TreeNode treeNode = treeViewChartSelect.Nodes.Add(feedBasketReductionGroup.DisplayName);
			feedBasketReductionGroup.PopulateNode(treeNode);
			if (initShowOption == "Feedstock Basket Reduction")
			{
				treeNode.Expand();
			}
		}

		private void LoadGoalProgrammingTree()
		{
			TreeNode treeNode = treeViewChartSelect.Nodes.Add(goalProgrammingGroup.DisplayName);
			goalProgrammingGroup.PopulateNode(treeNode);
			if (initShowOption == "GoalProgramming")
			{
				treeNode.Expand();
			}
		}

		private void LoadShortcutDistillTree()
		{
			TreeNode treeNode = treeViewChartSelect.Nodes.Add(shortCutDistillGroup.DisplayName);
			shortCutDistillGroup.PopulateNode(treeNode);
			if (initShowOption == "ShortcutDistillation")
			{
				treeNode.Expand();
			}
		}

		/// <summary>
		/// Walks depth-first through every descendant. A node with children is recursed into. Each
		/// leaf whose Tag is a view category with IsOnFocus set is shown without adding to a chart.
		/// When several leaves are in focus, each replaces the previous one, so the last one
		/// visited stays on screen.
		/// </summary>
		private void HighLightFocus(TreeNode topNode)
		{
			foreach (TreeNode node in topNode.Nodes)
			{
				if (node.Nodes.Count > 0)
				{
					HighLightFocus(node);
				}
				else if (node.Tag is IDataViewCategory)
				{
					IDataViewCategory item = (IDataViewCategory)node.Tag;
					if (item.IsOnFocus)
					{
						OnNodeSelected(node, false);
					}
				}
			}
		}

		#region Event Handlers - File

		/// <summary>
		/// Opens an independent second window with the same database, options and title and no
		/// parent handle; its constructor reads the settings file again.
		/// </summary>
		private void mnuFileNew_Click(object sender, EventArgs e)
		{
			FrmFeedstockMain frmFeedstockMain = new FrmFeedstockMain(dbConnection, dataObjectFactory, dbPath, IntPtr.Zero, initShowOption, showAllResults);
			frmFeedstockMain.FormTitle = this.Text;
			frmFeedstockMain.Show();
		}

		private void mnuFilePageSetup_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null)
			{
				currentDataViewer.PrintPageSetup();
			}
		}

		private void mnuFilePrintPreview_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null)
			{
				currentDataViewer.PrintPreview();
			}
		}

		private void mnuFilePrint_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null)
			{
				currentDataViewer.Print();
			}
		}

		private void mnuFileExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region Event Handlers - Tree / Chart

		/// <summary>
		/// A selection refreshes the icon list with the node's children and also shows the node
		/// itself when it carries a view category.
		/// </summary>
		private void treeViewChartSelect_AfterSelect(object sender, TreeViewEventArgs e)
		{
			BrowseTreeNodeWithList(e.Node);
			OnNodeSelected(e.Node, false);
		}

		/// <summary>
		/// Displays a node's view. With addOnChart false, the hosted control is replaced by a new
		/// one from CreateViewControl. With true, the category draws into the existing dataViewer.
		/// Either way the category becomes currentDataViewer, and a chart category also updates
		/// activeChart.
		/// </summary>
		private void OnNodeSelected(TreeNode nodeSelected, bool addOnChart)
		{
			if (nodeSelected.Tag != null)
			{
				// A non-null Tag must implement IDataCategory or this cast throws; tags that are
				// categories but not view categories are ignored.
				IDataCategory dataCategory = (IDataCategory)nodeSelected.Tag;
				if (dataCategory is IDataViewCategory)
				{
					IDataViewCategory dataViewCategory = (IDataViewCategory)dataCategory;
					// Only the control at index 0 is removed, which fits because panlRight is
					// meant to hold one view at a time.
					if (!addOnChart && panlRight.Controls.Count > 0)
					{
						panlRight.Controls.RemoveAt(0);
					}
					if (dataViewCategory is IChartDataViewer)
					{
						((IChartDataViewer)dataViewCategory).AddToChart = addOnChart;
					}
					if (!addOnChart)
					{
						// The new control becomes the shared dataViewer, so later add-to-chart
						// selections draw into it.
						dataViewer = dataViewCategory.CreateViewControl();
						panlRight.Controls.Add(dataViewer);
					}
					else
					{
						// Reuses the control from the earlier selection. This branch is reached
						// only from the list handler, after a first item has created a control.
						dataViewCategory.SetViewControl(dataViewer);
					}
					dataViewCategory.ViewData(dataViewer);
					currentDataViewer = dataViewCategory;
					if (dataViewCategory is IChartDataViewer)
					{
						// Recorded so that the Select handlers check the width and border items
						// that belong to this chart type.
						activeChart = ((IChartDataViewer)dataViewCategory).ChartOption;
					}
				}
			}
		}

		#endregion

		#region Event Handlers - Chart options

		/// <summary>
		/// Applies the hatch change with argument 0 and then stores the chart's resulting 2D
		/// pattern in the slot for its chart type, so it is saved with the settings.
		/// </summary>
		private void mnuChartColorHatchStyle_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.Change2DBarChartHatch(0);
				SettingHandle.FeedStockFormSetting.BarchartHatchPattern2D[(int)chart.ChartOption] = chart.BarchartHatchPattern2D;
			}
		}

		/// <summary>
		/// Each zoom handler sets a fixed rate on the current chart, where 1.0 is 100% and 1.5 is
		/// 150%; non-chart views ignore the command. These handlers store nothing in the settings
		/// themselves.
		/// </summary>
		private void mnuZoomIn150_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 1.5;
			}
		}

		private void mnuZoomIn200_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 2.0;
			}
		}

		private void mnuZoomIn300_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 3.0;
			}
		}

		private void mnuZoomIn400_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 4.0;
			}
		}

		private void mnuZoomOut80_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 0.8;
			}
		}

		private void mnuZoomOut75_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 0.75;
			}
		}

		private void mnuZoomOut50_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 0.5;
			}
		}

		private void mnuZoomOut30_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 0.3;
			}
		}

		private void mnuZoomOut25_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 0.25;
			}
		}

		private void mnuZoomOut10_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 0.1;
			}
		}

		/// <summary>
		/// The 100% entries in the Zoom In and Zoom Out submenus both reset the rate to 1.0.
		/// </summary>
		private void mnuZoomIn100_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 1.0;
			}
		}

		private void mnuZoomOut100_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ZoomRate = 1.0;
			}
		}

		/// <summary>
		/// Each bar-width handler sets the width on the current chart and stores it per chart type.
		/// mnuChartBarWidth_Select reads that stored value to place the check mark.
		/// </summary>
		private void mnuChartBarWidth8_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.BarchartBlockWidth = 8;
				SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)chart.ChartOption] = 8;
			}
		}

		private void mnuChartBarWidth10_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.BarchartBlockWidth = 10;
				SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)chart.ChartOption] = 10;
			}
		}

		private void mnuChartBarWidth12_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.BarchartBlockWidth = 12;
				SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)chart.ChartOption] = 12;
			}
		}

		private void mnuChartBarWidth14_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.BarchartBlockWidth = 14;
				SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)chart.ChartOption] = 14;
			}
		}

		private void mnuChartBarWidth16_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.BarchartBlockWidth = 16;
				SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)chart.ChartOption] = 16;
			}
		}

		private void mnuChartBarWidth18_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.BarchartBlockWidth = 18;
				SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)chart.ChartOption] = 18;
			}
		}

		private void mnuChartBarWidth20_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.BarchartBlockWidth = 20;
				SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)chart.ChartOption] = 20;
			}
		}

		/// <summary>
		/// Changing the item count rebuilds the groups and the tree so the new NumberOfScroll takes
		/// effect. Shortcut distillation is not rebuilt, but its branch is reloaded when it exists.
		/// </summary>
		private void mnuChartNumOfItems_Click(object sender, EventArgs e)
		{
			int numberOfScroll = SettingHandle.FeedStockFormSetting.NumberOfScroll;
			frmNumberOfItemsInChart frmNumberOfItemsInChart = new frmNumberOfItemsInChart(numberOfScroll);
			if (frmNumberOfItemsInChart.ShowDialog(this) == DialogResult.OK)
			{
				SettingHandle.FeedStockFormSetting.NumberOfScroll = frmNumberOfItemsInChart.NumOfItemsInCharts;
				// Copied into mySetting because that object, not SettingHandle's copy, holds the
				// item count written by WndProc.
				mySetting.NumberOfScroll = SettingHandle.FeedStockFormSetting.NumberOfScroll;
				rangeAnalysisGroup = new RangeAnalysisGroup(initShowOption);
				rangeAnalysisGroup.SpawnChildren(initShowOption);
				goalProgrammingGroup = new GoalProgrammingGroup();
				goalProgrammingGroup.SpawnChildren(initShowOption);
				parametricAnalysisGroup = new ParametricAnalysisGroup();
				parametricAnalysisGroup.SpawnChildren(initShowOption);
				feedBasketReductionGroup = new FeedBasketReductionGroup(initShowOption);
				feedBasketReductionGroup.SpawnChildren(initShowOption);
				// The old branches are cleared before the new groups add theirs, so the tree does
				// not end up with duplicate top-level nodes.
				treeViewChartSelect.Nodes.Clear();
				LoadRangeAnalysisTree();
				LoadFeedBasketReductionTree();
				LoadParaAnalysisTree();
				LoadGoalProgrammingTree();
				if (shortCutDistillGroup != null)
				{
					LoadShortcutDistillTree();
				}
				foreach (TreeNode node in treeViewChartSelect.Nodes)
				{
					HighLightFocus(node);
				}
			}
		}

		#endregion

		#region Event Handlers - List View

		/// <summary>
		/// A left-button release shows every selected leaf. The current view is cleared first; the
		/// first leaf replaces the view, and each later leaf is drawn onto the same chart. Items
		/// that stand for branches are skipped, and only their double-click navigates.
		/// </summary>
		private void lstViewChartSelect_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (currentDataViewer != null)
				{
					currentDataViewer.Clear();
				}
				// Tracks whether a fresh control has been created yet. For example, selecting
				// three leaves gives one replace followed by two add-to-chart calls.
				bool first = true;
				foreach (ListViewItem item in lstViewChartSelect.SelectedItems)
				{
					if (item.Tag != null)
					{
						TreeNode treeNode = (TreeNode)item.Tag;
						if (treeNode.Nodes.Count == 0)
						{
							if (first)
							{
								OnNodeSelected(treeNode, false);
								first = false;
							}
							else
							{
								OnNodeSelected(treeNode, true);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Double-clicking a branch item selects that node in the tree, which fires AfterSelect and
		/// refills the list with its children. Double-clicking a leaf does nothing here.
		/// </summary>
		private void lstViewChartSelect_DoubleClick(object sender, EventArgs e)
		{
			if (lstViewChartSelect.SelectedItems.Count > 0)
			{
				TreeNode treeNode = (TreeNode)lstViewChartSelect.SelectedItems[0].Tag;
				if (treeNode != null && treeNode.Nodes.Count > 0)
				{
					treeViewChartSelect.SelectedNode = treeNode;
				}
			}
		}

		#endregion

		#region Event Handlers - Context / Tree

		/// <summary>
		/// A right-click first selects the node under the cursor, so the delete handler can later
		/// read that node and its parent group.
		/// </summary>
		private void treeViewChartSelect_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				TreeNode nodeAt = treeViewChartSelect.GetNodeAt(e.X, e.Y);
				treeViewChartSelect.SelectedNode = nodeAt;
				if (nodeAt == null)
				{
					return;
				}
				string nodeText = treeViewChartSelect.SelectedNode.Text;
				try
				{
					// Only solution-case nodes, whose text starts with "Case_", offer Delete.
					// Their Tag must be a SolutionCaseGroup, and a failed cast or any other error
					// is reported in a message box.
					if (nodeText.StartsWith("Case_"))
					{
						int solutionID = 0;
						SolutionCaseGroup solutionCaseGroup = (SolutionCaseGroup)treeViewChartSelect.SelectedNode.Tag;
						solutionID = solutionCaseGroup.iSolutionID;
						// The solution ID is carried in the menu text itself, and pmnuDelete_Click
						// parses it back out.
						pmnuDelete.Text = "Delete Solution " + solutionID.ToString();
						contextMenu.Show(this, new Point(e.X, e.Y));
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(string.Format(FeedstockRanging.Properties.Resources.ErrorDisplayingMenu, ex.Message));
				}
			}
		}

		/// <summary>
		/// Deletes every row for one solution ID from the tables of the group that owns the
		/// selected case. The group is identified by the text of the parent node, and all deletes
		/// run in one transaction.
		/// </summary>
		private void pmnuDelete_Click(object sender, EventArgs e)
		{
			// Takes the last space-separated word of the menu text, e.g. "Delete Solution 12"
			// gives 12.
			string[] words = pmnuDelete.Text.Split(' ');
			int solutionID = int.Parse(words[words.Length - 1]);
			string groupText = treeViewChartSelect.SelectedNode.Parent.Text;
			if (MessageBox.Show("Delete " + groupText + " records with SolutionID = " + solutionID.ToString(), "Delete Records", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
			{
				return;
			}
			ArrayList arrayList = new ArrayList();
			// Ranging and basket reduction delete from the same seven tables. A parent text that
			// matches no group runs nothing and deletes no rows.
			if (groupText == "Feedstock Ranging" || groupText == "Product Ranging" || groupText == "Capacity Ranging")
			{
				arrayList.Add("DELETE FROM PrDisplay WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisDisplayResult WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrSolutionAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrRangeAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisVariable WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisVariableResult WHERE SolutionID = " + solutionID);
				ExecuteDBTransactionAndRefreshView(arrayList, RANGINGANALYSIS);
			}
			else if (groupText == "Parametric Analysis")
			{
				arrayList.Add("DELETE FROM PrDisplayResult WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrDisplay WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrParaResult WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrParaObj WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrParametricAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrSolutionAnalysis WHERE SolutionID = " + solutionID);
				ExecuteDBTransactionAndRefreshView(arrayList, PARAMETRICANALYSIS);
			}
			else if (groupText == "Goal Programming")
			{
				arrayList.Add("DELETE FROM PrAnalysisDisplayResult WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisVariableResult WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrDisplay WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisVariable WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrSolutionAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrGoalAnalysis WHERE SolutionID = " + solutionID);
				ExecuteDBTransactionAndRefreshView(arrayList, GOALPROGRAMMING);
			}
			else if (groupText == "Feedstock Basket Reduction")
			{
				arrayList.Add("DELETE FROM PrDisplay WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisDisplayResult WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrSolutionAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrRangeAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysis WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisVariable WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrAnalysisVariableResult WHERE SolutionID = " + solutionID);
				ExecuteDBTransactionAndRefreshView(arrayList, FEEDSTOCKBASKETREDUCTION);
			}
			else if (groupText == "Shortcut Distillation")
			{
				arrayList.Add("DELETE FROM PrScdCharge WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScdCutControl WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScdCutQuality WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScdQuality WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScdCutTbp WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScdCut WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScdUnitTbp WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScdUnit WHERE SolutionID = " + solutionID);
				arrayList.Add("DELETE FROM PrScd WHERE SolutionID = " + solutionID);
				ExecuteDBTransactionAndRefreshView(arrayList, SHORTCUTDISTILLATION);
			}
			// The list is emptied after the transaction ran, or immediately when no group matched.
			arrayList.Clear();
			arrayList = null;
		}

		#endregion

		#region Event Handlers - Decimals

		/// <summary>
		/// Each fixed-decimal handler stores the count, turns Auto off, reformats the current
		/// chart's marker text and moves the check mark. mySetting is updated even when no chart is
		/// shown.
		/// </summary>
		private void mnuChartNumOfDecimals0_Click(object sender, EventArgs e)
		{
			mySetting.DecimalPoints = 0;
			mySetting.AutoDecimal = false;
			UpdateMarkerTextFormat();
			mnuChartNumOfDecimals0.Checked = true;
			mnuChartNumOfDecimals1.Checked = false;
			mnuChartNumOfDecimals2.Checked = false;
			mnuChartNumOfDecimals3.Checked = false;
			mnuChartNumOfDecimals4.Checked = false;
			mnuChartNumOfDecimalsAuto.Checked = false;
		}

		private void mnuChartNumOfDecimals1_Click(object sender, EventArgs e)
		{
			mySetting.DecimalPoints = 1;
			mySetting.AutoDecimal = false;
			UpdateMarkerTextFormat();
			mnuChartNumOfDecimals0.Checked = false;
			mnuChartNumOfDecimals1.Checked = true;
			mnuChartNumOfDecimals2.Checked = false;
			mnuChartNumOfDecimals3.Checked = false;
			mnuChartNumOfDecimals4.Checked = false;
			mnuChartNumOfDecimalsAuto.Checked = false;
		}

		private void mnuChartNumOfDecimals2_Click(object sender, EventArgs e)
		{
			mySetting.DecimalPoints = 2;
			mySetting.AutoDecimal = false;
			UpdateMarkerTextFormat();
			mnuChartNumOfDecimals0.Checked = false;
			mnuChartNumOfDecimals1.Checked = false;
			mnuChartNumOfDecimals2.Checked = true;
			mnuChartNumOfDecimals3.Checked = false;
			mnuChartNumOfDecimals4.Checked = false;
			mnuChartNumOfDecimalsAuto.Checked = false;
		}

		private void mnuChartNumOfDecimals3_Click(object sender, EventArgs e)
		{
			mySetting.DecimalPoints = 3;
			mySetting.AutoDecimal = false;
			UpdateMarkerTextFormat();
			mnuChartNumOfDecimals0.Checked = false;
			mnuChartNumOfDecimals1.Checked = false;
			mnuChartNumOfDecimals2.Checked = false;
			mnuChartNumOfDecimals3.Checked = true;
			mnuChartNumOfDecimals4.Checked = false;
			mnuChartNumOfDecimalsAuto.Checked = false;
		}

		private void mnuChartNumOfDecimals4_Click(object sender, EventArgs e)
		{
			mySetting.DecimalPoints = 4;
			mySetting.AutoDecimal = false;
			UpdateMarkerTextFormat();
			mnuChartNumOfDecimals0.Checked = false;
			mnuChartNumOfDecimals1.Checked = false;
			mnuChartNumOfDecimals2.Checked = false;
			mnuChartNumOfDecimals3.Checked = false;
			mnuChartNumOfDecimals4.Checked = true;
			mnuChartNumOfDecimalsAuto.Checked = false;
		}

		/// <summary>
		/// On WM_DESTROY, the per-chart values from SettingHandle are copied into mySetting and the
		/// whole object is written to FeedstockFormSetting.xml before base processing. Every other
		/// message goes straight to the base class.
		/// </summary>
		protected override void WndProc(ref Message msg)
		{
			if (msg.Msg == WM_DESTROY)
			{
				mySetting.ChartZoomRate = SettingHandle.FeedStockFormSetting.ChartZoomRate;
				mySetting.LegendOptionList = SettingHandle.FeedStockFormSetting.LegendOptionList;
				mySetting.PrinterLegendOptionList = SettingHandle.FeedStockFormSetting.PrinterLegendOptionList;
				mySetting.BarChartBlockWidths = SettingHandle.FeedStockFormSetting.BarChartBlockWidths;
				mySetting.LineChartLineWidths = SettingHandle.FeedStockFormSetting.LineChartLineWidths;
				mySetting.BarchartHatchPattern2D = SettingHandle.FeedStockFormSetting.BarchartHatchPattern2D;
				mySetting.ShowBorders = SettingHandle.FeedStockFormSetting.ShowBorders;
				// StreamWriter replaces the file's contents. A serialization failure is swallowed
				// after the writer is closed, so the window still finishes closing.
				TextWriter textWriter = new StreamWriter(Path.GetDirectoryName(dbPath) + "\\FeedstockFormSetting.xml");
				try
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ChartSetting));
					xmlSerializer.Serialize(textWriter, mySetting);
					textWriter.Close();
				}
				catch (Exception)
				{
					textWriter.Close();
				}
				base.WndProc(ref msg);
			}
			else
			{
				base.WndProc(ref msg);
			}
		}

		/// <summary>
		/// Auto keeps the last DecimalPoints value, so choosing a fixed count later or reloading
		/// the settings starts from that value.
		/// </summary>
		private void mnuChartNumOfDecimalsAuto_Click(object sender, EventArgs e)
		{
			mySetting.AutoDecimal = true;
			UpdateMarkerTextFormat();
			mnuChartNumOfDecimalsAuto.Checked = true;
			mnuChartNumOfDecimals0.Checked = false;
			mnuChartNumOfDecimals1.Checked = false;
			mnuChartNumOfDecimals2.Checked = false;
			mnuChartNumOfDecimals3.Checked = false;
			mnuChartNumOfDecimals4.Checked = false;
		}

		/// <summary>
		/// Passes both the auto flag and the decimal count, so the chart decides which one applies.
		/// </summary>
		private void UpdateMarkerTextFormat()
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ChangeMarkerTextFormat(mySetting.AutoDecimal, mySetting.DecimalPoints);
			}
		}

		#endregion

		#region Event Handlers - Data Label

		/// <summary>
		/// The label handlers change the chart, the saved option and the check marks only while a
		/// chart is shown; otherwise the click changes nothing.
		/// </summary>
		private void mnuViewShowLabelNo_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ChangeShowLableOption(ShowLabelOption.NoLabel);
				mySetting.ShowDataLabelOption = PPimsCharting.ShowDataLabelOption.ShowDataNever;
				mnuViewShowLabelNo.Checked = true;
				mnuViewShowLabelAlways.Checked = false;
				mnuViewShowLabelDyn.Checked = false;
			}
		}

		private void mnuViewShowLabelAlways_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ChangeShowLableOption(ShowLabelOption.ShowLabelAlways);
				mySetting.ShowDataLabelOption = PPimsCharting.ShowDataLabelOption.ShowDataAlways;
				mnuViewShowLabelNo.Checked = false;
				mnuViewShowLabelAlways.Checked = true;
				mnuViewShowLabelDyn.Checked = false;
			}
		}

		private void mnuViewShowLabelDyn_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.ChangeShowLableOption(ShowLabelOption.ShowLabelDynamic);
				mySetting.ShowDataLabelOption = PPimsCharting.ShowDataLabelOption.ShowDataDynamic;
				mnuViewShowLabelNo.Checked = false;
				mnuViewShowLabelAlways.Checked = false;
				mnuViewShowLabelDyn.Checked = true;
			}
		}

		#endregion

		#region Event Handlers - Chart options 2

		/// <summary>
		/// Reads both the screen and printer legend options stored for this chart type and asks the
		/// chart to apply them.
		/// </summary>
		private void mnuChartLegendOption_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.LegendOption = SettingHandle.FeedStockFormSetting.LegendOptionList[(int)chart.ChartOption];
				chart.PrinterLegendOption = SettingHandle.FeedStockFormSetting.PrinterLegendOptionList[(int)chart.ChartOption];
				chart.ChangeLegendOption();
			}
		}

		/// <summary>
		/// Converts the stored width for the active chart type into a submenu index. It clamps to
		/// 8–20, rounds an odd value down to even and maps 8→0 up to 20→6. Example: 13 stays 13,
		/// becomes 12 and gives index 2, the "12" item.
		/// </summary>
		private void mnuChartBarWidth_Select(object sender, EventArgs e)
		{
			int blockWidth = SettingHandle.FeedStockFormSetting.BarChartBlockWidths[(int)activeChart];
			if (blockWidth < 8)
			{
				blockWidth = 8;
			}
			if (blockWidth > 20)
			{
				blockWidth = 20;
			}
			blockWidth = blockWidth / 2 * 2;
			int itemIndex = blockWidth / 2 - 4;
			for (int i = 0; i < mnuChartBarWidth.MenuItems.Count; i++)
			{
				mnuChartBarWidth.MenuItems[i].Checked = false;
			}
			// After clamping the index always falls in 0–6, which matches the seven submenu items.
			if (itemIndex >= 0 && itemIndex < mnuChartBarWidth.MenuItems.Count)
			{
				mnuChartBarWidth.MenuItems[itemIndex].Checked = true;
			}
		}

		/// <summary>
		/// Opens the zoom dialog with the current rate and applies its rate unless the dialog was
		/// cancelled.
		/// </summary>
		private void mnuZoomInCustomize_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				FrmCustomizeZoomRate frmCustomizeZoomRate = new FrmCustomizeZoomRate(chart.ZoomRate);
				frmCustomizeZoomRate.ShowDialog(this);
				if (frmCustomizeZoomRate.DialogResult == DialogResult.Cancel)
				{
					return;
				}
				chart.ZoomRate = frmCustomizeZoomRate.ZoomRate;
			}
		}

		/// <summary>
		/// Flips the check mark, applies the new state to the chart, stores it for this chart type
		/// and repaints so the border change shows at once.
		/// </summary>
		private void mnuViewShowChartBorder_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				mnuViewShowChartBorder.Checked = !mnuViewShowChartBorder.Checked;
				if (mnuViewShowChartBorder.Checked)
				{
					chart.ShowBorder = true;
				}
				else
				{
					chart.ShowBorder = false;
				}
				SettingHandle.FeedStockFormSetting.ShowBorders[(int)chart.ChartOption] = mnuViewShowChartBorder.Checked;
				chart.Repaint();
			}
		}

		/// <summary>
		/// Syncs the border check with the stored value for the last chart type shown, each time
		/// the View menu is selected.
		/// </summary>
		private void mnuView_Select(object sender, EventArgs e)
		{
			if (SettingHandle.FeedStockFormSetting.ShowBorders[(int)activeChart])
			{
				mnuViewShowChartBorder.Checked = true;
			}
			else
			{
				mnuViewShowChartBorder.Checked = false;
			}
		}

		/// <summary>
		/// Clamps the stored line width to 1–4 and checks item width − 1. For example, a stored 0
		/// becomes 1 and checks the first item.
		/// </summary>
		private void mnuChartLineWidth_Select(object sender, EventArgs e)
		{
			int lineWidth = SettingHandle.FeedStockFormSetting.LineChartLineWidths[(int)activeChart];
			if (lineWidth < 1)
			{
				lineWidth = 1;
			}
			if (lineWidth > 4)
			{
				lineWidth = 4;
			}
			int itemIndex = lineWidth - 1;
			for (int i = 0; i < mnuChartLineWidth.MenuItems.Count; i++)
			{
				mnuChartLineWidth.MenuItems[i].Checked = false;
			}
			if (itemIndex >= 0 && itemIndex < mnuChartLineWidth.MenuItems.Count)
			{
				mnuChartLineWidth.MenuItems[itemIndex].Checked = true;
			}
		}

		/// <summary>
		/// Each line-width handler sets the width on the current chart and stores it per chart type
		/// for mnuChartLineWidth_Select and the settings file.
		/// </summary>
		private void mnuChartLineWidth1_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.LinechartLineWidth = 1;
				SettingHandle.FeedStockFormSetting.LineChartLineWidths[(int)chart.ChartOption] = 1;
			}
		}

		private void mnuChartLineWidth2_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.LinechartLineWidth = 2;
				SettingHandle.FeedStockFormSetting.LineChartLineWidths[(int)chart.ChartOption] = 2;
			}
		}

		private void mnuChartLineWidth3_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.LinechartLineWidth = 3;
				SettingHandle.FeedStockFormSetting.LineChartLineWidths[(int)chart.ChartOption] = 3;
			}
		}

		private void mnuChartLineWidth4_Click(object sender, EventArgs e)
		{
			if (currentDataViewer != null && currentDataViewer is IChartDataViewer)
			{
				IChartDataViewer chart = (IChartDataViewer)currentDataViewer;
				chart.LinechartLineWidth = 4;
				SettingHandle.FeedStockFormSetting.LineChartLineWidths[(int)chart.ChartOption] = 4;
			}
		}

		/// <summary>
		/// Enables the Chart menu only when the current view is a chart; with no view or a
		/// non-chart view it is disabled.
		/// </summary>
		private void mnuChart_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (currentDataViewer != null)
			{
				if (currentDataViewer is IChartDataViewer)
				{
					mnuChart.Enabled = true;
				}
				else
				{
					mnuChart.Enabled = false;
				}
			}
			else
			{
				mnuChart.Enabled = false;
			}
		}

		/// <summary>
		/// Opens a new connection from dbPath if the shared one is closed, then runs every
		/// statement in one transaction. The first failure rolls back, closes the connection,
		/// reports the error and returns, leaving the tree unchanged. On success it commits,
		/// removes the selected case node and re-reads the sources of the affected analysis.
		/// </summary>
		private void ExecuteDBTransactionAndRefreshView(ArrayList arrSqlStatements, int iTreeType)
		{
			if (dbConnection.State != ConnectionState.Open)
			{
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
				OleDbDataObjectFactory oleDbDataObjectFactory = new OleDbDataObjectFactory();
				dbConnection = oleDbDataObjectFactory.CreateDbConnection(connectionString);
				dbConnection.Open();
			}
			// Statements run in list order inside one transaction, so either all the case's rows
			// are removed or none are.
			IDbTransaction dbTransaction = dbConnection.BeginTransaction();
			IDbCommand dbCommand = null;
			foreach (object sqlStatement in arrSqlStatements)
			{
				try
				{
					// Commands come from the constructor's factory even when the connection was
					// just recreated by the local factory above.
					dbCommand = dataObjectFactory.CreateDbCommand(sqlStatement.ToString(), dbConnection);
					dbCommand.Transaction = dbTransaction;
					dbCommand.ExecuteNonQuery();
					dbCommand.Dispose();
				}
				catch (Exception ex)
				{
					dbTransaction.Rollback();
					dbTransaction.Dispose();
					if (dbCommand != null)
					{
						dbCommand.Dispose();
					}
					dbConnection.Close();
					MessageBox.Show(string.Format(FeedstockRanging.Properties.Resources.CannotDeleteRecords, ex.Message));
					return;
				}
			}
			dbTransaction.Commit();
			dbTransaction.Dispose();
			// The selected node is still the right-clicked case, so removing it from its parent
			// takes that case out of the tree.
			TreeNode treeNode = treeViewChartSelect.SelectedNode.Parent;
			treeNode.Nodes.Remove(treeViewChartSelect.SelectedNode);
			treeViewChartSelect.Refresh();
			// Ranging and basket reduction store their rows in the same tables, so both reload the
			// same sources. Only sources built for the current initShowOption are
			// non-null, and a case can only be deleted from a group that was loaded.
			switch (iTreeType)
			{
				case RANGINGANALYSIS:
				case FEEDSTOCKBASKETREDUCTION:
					solutionRangeDataSrc.ReadData();
					rangeEntryDataSrc.ReadData();
					break;
				case PARAMETRICANALYSIS:
					parametricsDataSrc.ReadData();
					parametricsObjDataSrc.ReadData();
					parametricsResultDataSrc.ReadData();
					break;
				case GOALPROGRAMMING:
					goalProgrammingDataSrc.ReadData();
					goalProgrammingVarResultDataSrc.ReadData();
					goalProgrammingDispResultDataSrc.ReadData();
					break;
				case SHORTCUTDISTILLATION:
					shortcutEntryDataSrc.ReadData();
					scdUnitDataSrc.ReadData();
					scdCutDataSrc.ReadData();
					scdCutTbpDataSrc.ReadData();
					scdQualityDataSrc.ReadData();
					scdCutControlDataSrc.ReadData();
					scdUnitTbpDataSrc.ReadData();
					scdCutQualDataSrc.ReadData();
					scdChargeDataSrc.ReadData();
					break;
			}
			// The connection is closed after each successful delete; the next delete reopens it
			// through the state check at the top.
			dbConnection.Close();
		}

		/// <summary>
		/// All three Help handlers show the same informational message box.
		/// </summary>
		private void mnuHelpContents_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Not Yet Implemented", "Pims Win", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void mnuHelpIndex_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Not Yet Implemented", "Pims Win", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void mnuHelpSearch_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Not Yet Implemented", "Pims Win", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		#endregion
	}
}
