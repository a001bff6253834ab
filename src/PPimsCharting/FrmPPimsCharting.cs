/*
 * Shows results from a PIMS solution database as a stacked bar chart in an embedded window, with
 * one bar per stream, capacity or blend and one stacked level per period. On load it reads twelve
 * data sources into tables. A chain of combo boxes then narrows the data: solution, then case,
 * then model or depot, then chart type and value column. Each combo handler rebuilds the lists
 * below it, refills the product checklist through LoadProductData and redraws through
 * AddSolutionChart; both skip work when their cached keys match the current selection. The checked
 * products, held in selectIDMap, decide which bars are drawn, and the zoom rate is kept in an XML
 * file beside the database.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using AspenPimsDataSource;
using System.Data.OleDb;
using MFCViewEmbedShare;
using SimpleCharting;
using Aspentech.SupplyChain.PIMS.PimsDoctor;
using Aspentech.SupplyChain.PIMS.PimsDoctor.DataSource;

using FeedstockRanging.Properties;
namespace PPimsCharting
{
	/// <summary>
	/// The base class receives the parent window handle. This form holds the loaded tables, the
	/// selection state, the product checklist and the SChart control that draws the result.
	/// </summary>
	public class FrmPPimsCharting : MFCCViewEmbed
	{
		#region Private variables
		private	System.Windows.Forms.Panel	panelLeft;
		private SChart							sChartDisplay;
		private	System.Windows.Forms.Splitter	splitPanel;
		private System.Windows.Forms.ComboBox combSolution;
		private System.Windows.Forms.ComboBox combCase;
		private System.Windows.Forms.Label lbSolution;
		private System.Windows.Forms.Label lbCase;
		private System.Windows.Forms.Label lbModel;
		private System.Windows.Forms.Label lbChart;
		private System.Windows.Forms.ComboBox combChart;
		private System.Windows.Forms.ComboBox combModel;
		private System.Windows.Forms.ComboBox combValue;
		private System.Windows.Forms.Label lbValue;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileNew;
		private System.Windows.Forms.MenuItem mnuFileSep2;
		private System.Windows.Forms.MenuItem mnuFilePageSetup;
		private System.Windows.Forms.MenuItem mnuFilePrintPreview;
		private System.Windows.Forms.MenuItem mnuFilePrint;
		private System.Windows.Forms.MenuItem mnuFileSep1;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuChart;
		private System.Windows.Forms.MenuItem mnuChartNumOfItems;
		private System.Windows.Forms.MenuItem mnuChartChangeScale;
		private System.Windows.Forms.MenuItem mnuChartSep2;
		private System.Windows.Forms.MenuItem mnuChartLegendOption;
		private System.Windows.Forms.MenuItem mnuChartBarWidth;
		private System.Windows.Forms.MenuItem mnuChartColorHatchStyle;
		private System.Windows.Forms.MenuItem mnuChartSep1;
		private System.Windows.Forms.MenuItem mnuChartClearChart;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuViewZoomIn;
		private System.Windows.Forms.MenuItem mnuZoomIn100;
		private System.Windows.Forms.MenuItem mnuZoomInSep1;
		private System.Windows.Forms.MenuItem mnuZoomIn150;
		private System.Windows.Forms.MenuItem mnuZoomIn200;
		private System.Windows.Forms.MenuItem mnuZoomIn300;
		private System.Windows.Forms.MenuItem mnuZoomIn400;
		private System.Windows.Forms.MenuItem mnuViewZoomOut;
		private System.Windows.Forms.MenuItem mnuZoomOut100;
		private System.Windows.Forms.MenuItem mnuZoomOutSep1;
		private System.Windows.Forms.MenuItem mnuZoomOut80;
		private System.Windows.Forms.MenuItem mnuZoomOut75;
		private System.Windows.Forms.MenuItem mnuZoomOut50;
		private System.Windows.Forms.MenuItem mnuZoomOut30;
		private System.Windows.Forms.MenuItem mnuZoomOut25;
		private System.Windows.Forms.MenuItem mnuZoomOut10;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuHelpContents;
		private System.Windows.Forms.MenuItem mnuHelpIndex;
		private System.Windows.Forms.MenuItem mnuHelpSearch;
		private System.Windows.Forms.MenuItem mnuChartBarWidth2;
		private System.Windows.Forms.MenuItem mnuChartBarWidth4;
		private System.Windows.Forms.MenuItem mnuChartBarWidth8;
		private System.Windows.Forms.MenuItem mnuChartBarWidth6;
		private System.Windows.Forms.MenuItem mnuChartBarWidth10;
		
		/// <summary>
		/// Settings read in the constructor; ChartZoomRate is the only property this form applies
		/// on load and updates before writing the file back on WM_DESTROY.
		/// </summary>
		private PPimsChartSetting mySetting;
		/// <summary>
		/// Path of the database file. Its directory holds PPimsFormSetting.xml, and the path is
		/// handed on to forms opened from File &gt; New.
		/// </summary>
		private string dbPath;

		/// <summary>
		/// Win32 WM_DESTROY message number, caught in WndProc so settings are saved while the chart
		/// control still exists.
		/// </summary>
		private const int WM_DESTROY = 0x0002;
		
		/// <summary>
		/// IDs behind the product checklist, sorted in step with the item names, so checklist index
		/// i always maps to streamIDArr[i]. For Capacities these are CapacityIDs and for Blend
		/// Recipes BlendIDs. It stays null until LoadProductData first runs.
		/// </summary>
		private int[]						streamIDArr = null;
		private System.Data.IDbConnection		dbConnection;
		private OleDbDataObjectFactory		dataObjectFactory;
		
		/// <summary>
		/// solIDs, caseIDs and modelIDs hold IDs parallel to the items of combSolution, combCase
		/// and combModel, and each handler uses the combo's SelectedIndex as an index into the
		/// matching list. Each list must be filled in exactly the same row order as its combo's
		/// items.
		/// </summary>
		private ArrayList			solIDs          = new ArrayList();
		private ArrayList			caseIDs			= new ArrayList();
		private ArrayList			modelIDs		= new ArrayList();
		/// <summary>
		/// Set of checked product IDs, with the same ID stored as key and value. AddSolutionChart
		/// draws only rows whose StreamID, or BlendID for Blend Recipes, is a key here; an empty
		/// map clears the chart.
		/// </summary>
		private Hashtable			selectIDMap     = new Hashtable();

		/// <summary>
		/// One source per database table. Load calls ReadData on each, and only afterwards does any
		/// method here call GetDataTable.
		/// </summary>
		private AbstractPimsDataSrc purchaseDataSrc = null;
		private AbstractPimsDataSrc saleDataSrc = null;
		private AbstractPimsDataSrc capacityDataSrc = null;
		private AbstractPimsDataSrc inventoryDataSrc = null;
		private AbstractPimsDataSrc blendRecipeDataSrc = null;
		private AbstractPimsDataSrc blendVolumeDataSrc = null;
		private AbstractPimsDataSrc pimsCaseDataSrc = null;
		private AbstractPimsDataSrc solutionDataSrc = null;
		private AbstractPimsDataSrc modelDataSrc = null;
		private AbstractPimsDataSrc depotDataSrc = null;
		private AbstractPimsDataSrc periodDataSrc = null;
		private AbstractPimsDataSrc streamDataSrc = null;
		/// <summary>
		/// Bar width picked from the Chart menu. Zero means none has been picked yet, and
		/// AddSolutionChart then uses 6.
		/// </summary>
		private int currentBarChartWidth = 0;
		/// <summary>
		/// Keys of the chart now drawn. AddSolutionChart returns at once when a call repeats all
		/// five of them, unless forUpdate is true; -1 and null mean nothing has been drawn yet.
		/// </summary>
		private int curChartSolID = -1;
		private int curChartCaseID = -1;
		private int curChartNodeID = -1;
		private string curChartType = null;
		private string curChartValue = null;
		/// <summary>
		/// Keys of the product list now shown. LoadProductData returns early on a repeat, so the
		/// user's check marks survive a change of value column.
		/// </summary>
		private int curProductSolID = -1;
		private int curProductCaseID = -1;
		private int curProductNodeID = -1;
		private string curProductChartType = null;
		/// <summary>
		/// Checklist index that was selected when chkLstProduct_SelectedIndexChanged last finished,
		/// used to tell a click on a new item from a repeat event.
		/// </summary>
		private int prevSelectedIndex = 0;

		private System.Windows.Forms.CheckedListBox chkLstProduct;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton1;
		/// <summary>
		/// Last seen selection text of each combo. The SelectedValueChanged handlers reset the
		/// Check All / Uncheck All buttons only when this text changes.
		/// </summary>
		private string chartValue = string.Empty;
		private string solValue = string.Empty;
		private string caseValue = string.Empty;
		private string modelValue = string.Empty;
		private string valueValue = string.Empty;
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Loads the saved settings and creates the twelve data sources on the shared connection.
		/// No table is read here.
		/// </summary>
		public	FrmPPimsCharting(System.Data.IDbConnection dbConnection, OleDbDataObjectFactory dataObjectFactory, string dbPath, System.IntPtr parent) : base (parent)
		{
			// The settings file sits beside the database; for example, a dbPath of dir\model.db
			// gives dir\PPimsFormSetting.xml.
			string strSettingPath = Path.GetDirectoryName(dbPath);
			
			// OpenOrCreate creates an empty file when none exists. Deserializing an empty or
			// unreadable stream throws, so the catch closes the file and falls back to default
			// settings.
			FileStream settingFile = new FileStream(strSettingPath+"\\PPimsFormSetting.xml", FileMode.OpenOrCreate);
			try
			{
				XmlSerializer		settingSerializer;
				settingSerializer	= new XmlSerializer(typeof(PPimsChartSetting));
				this.mySetting				= (PPimsChartSetting)settingSerializer.Deserialize(settingFile);
				settingFile.Close();
			}
			catch(Exception)
			{
				settingFile.Close();
				this.mySetting				= new PPimsChartSetting();
			}
			// Connection and factory are kept so that File > New can open another form on the same
			// database.
			this.dbConnection = dbConnection;
			this.dataObjectFactory = dataObjectFactory;
			//
			// Required for Windows Form Designer support
			// 
			InitializeComponent();
            // The tables behind these sources are filled later, in FrmPPimsCharting_Load, through
            // ReadData.
            this.purchaseDataSrc = new PurchaseDataSrc(dataObjectFactory, dbConnection);
            this.inventoryDataSrc = new InventoryDataSrc(dataObjectFactory, dbConnection);
            this.capacityDataSrc = new CapacityDataSrc(dataObjectFactory, dbConnection);
            this.blendRecipeDataSrc = new BlendRecipeDataSrc(dataObjectFactory, dbConnection);
            this.blendVolumeDataSrc = new BlendVolumeDataSrc(dataObjectFactory, dbConnection);
            this.saleDataSrc = new SaleDataSrc(dataObjectFactory, dbConnection);
            this.pimsCaseDataSrc = new PimsCaseDataSrc(dataObjectFactory, dbConnection);
            this.solutionDataSrc = new KPISolutionModelDataSrc(dataObjectFactory, dbConnection);
            this.modelDataSrc = new KPIModelDataSrc(dataObjectFactory, dbConnection);
            this.depotDataSrc = new KPIDepotDataSrc(dataObjectFactory, dbConnection);
            this.periodDataSrc = new KPIPeriodDataSrc(dataObjectFactory, dbConnection);
            this.streamDataSrc = new StreamDataSrc(dataObjectFactory, dbConnection);
			// dbPath is stored last and is needed later by WndProc and by File > New.
			this.dbPath = dbPath;
		}
		
		#endregion
		
		#region Message processing
		
		/// <summary>
		/// Standard designer dispose: container components are released only on an explicit
		/// dispose, then the base class cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Intercepts window destruction to persist settings. Every other message goes straight to
		/// the base handler.
		/// </summary>
		protected override void WndProc(ref Message msg)
		{
			switch(msg.Msg)
			{
				case WM_DESTROY:
				{
					// The zoom chosen from the View menu is copied into the settings, so the next
					// form opens at the same rate.
					mySetting.ChartZoomRate = this.sChartDisplay.ZoomRate;
					string strSettingPath = Path.GetDirectoryName(dbPath);
					// StreamWriter overwrites the file from the start. If serialization fails, the
					// exception is caught after the file is closed.
					TextWriter settingFile = new StreamWriter(strSettingPath+"\\PPimsFormSetting.xml");
					try
					{
						XmlSerializer		settingSerializer;
						settingSerializer	= new XmlSerializer(typeof(PPimsChartSetting));
						settingSerializer.Serialize(settingFile, mySetting);
						settingFile.Close();
					}
					catch(Exception)
					{
						settingFile.Close();
					}
					// The base handler still receives WM_DESTROY after the save, so normal
					// teardown runs.
					base.WndProc(ref msg);
				}
					break;
				default:
					base.WndProc(ref msg);
					break;
			}
		}
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.chkLstProduct = new System.Windows.Forms.CheckedListBox();
			this.lbValue = new System.Windows.Forms.Label();
			this.combValue = new System.Windows.Forms.ComboBox();
			this.lbChart = new System.Windows.Forms.Label();
			this.combChart = new System.Windows.Forms.ComboBox();
			this.lbModel = new System.Windows.Forms.Label();
			this.lbCase = new System.Windows.Forms.Label();
			this.lbSolution = new System.Windows.Forms.Label();
			this.combModel = new System.Windows.Forms.ComboBox();
			this.combCase = new System.Windows.Forms.ComboBox();
			this.combSolution = new System.Windows.Forms.ComboBox();
			this.sChartDisplay = new SimpleCharting.SChart();
			this.splitPanel = new System.Windows.Forms.Splitter();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileNew = new System.Windows.Forms.MenuItem();
			this.mnuFileSep2 = new System.Windows.Forms.MenuItem();
			this.mnuFilePageSetup = new System.Windows.Forms.MenuItem();
			this.mnuFilePrintPreview = new System.Windows.Forms.MenuItem();
			this.mnuFilePrint = new System.Windows.Forms.MenuItem();
			this.mnuFileSep1 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuChart = new System.Windows.Forms.MenuItem();
			this.mnuChartNumOfItems = new System.Windows.Forms.MenuItem();
			this.mnuChartChangeScale = new System.Windows.Forms.MenuItem();
			this.mnuChartSep2 = new System.Windows.Forms.MenuItem();
			this.mnuChartLegendOption = new System.Windows.Forms.MenuItem();
			this.mnuChartBarWidth = new System.Windows.Forms.MenuItem();
			this.mnuChartBarWidth2 = new System.Windows.Forms.MenuItem();
			this.mnuChartBarWidth4 = new System.Windows.Forms.MenuItem();
			this.mnuChartBarWidth6 = new System.Windows.Forms.MenuItem();
			this.mnuChartBarWidth8 = new System.Windows.Forms.MenuItem();
			this.mnuChartBarWidth10 = new System.Windows.Forms.MenuItem();
			this.mnuChartColorHatchStyle = new System.Windows.Forms.MenuItem();
			this.mnuChartSep1 = new System.Windows.Forms.MenuItem();
			this.mnuChartClearChart = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuViewZoomIn = new System.Windows.Forms.MenuItem();
			this.mnuZoomIn100 = new System.Windows.Forms.MenuItem();
			this.mnuZoomInSep1 = new System.Windows.Forms.MenuItem();
			this.mnuZoomIn150 = new System.Windows.Forms.MenuItem();
			this.mnuZoomIn200 = new System.Windows.Forms.MenuItem();
			this.mnuZoomIn300 = new System.Windows.Forms.MenuItem();
			this.mnuZoomIn400 = new System.Windows.Forms.MenuItem();
			this.mnuViewZoomOut = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut100 = new System.Windows.Forms.MenuItem();
			this.mnuZoomOutSep1 = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut80 = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut75 = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut50 = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut30 = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut25 = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut10 = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpContents = new System.Windows.Forms.MenuItem();
			this.mnuHelpIndex = new System.Windows.Forms.MenuItem();
			this.mnuHelpSearch = new System.Windows.Forms.MenuItem();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.panelLeft.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.groupBox1);
			this.panelLeft.Controls.Add(this.chkLstProduct);
			this.panelLeft.Controls.Add(this.lbValue);
			this.panelLeft.Controls.Add(this.combValue);
			this.panelLeft.Controls.Add(this.lbChart);
			this.panelLeft.Controls.Add(this.combChart);
			this.panelLeft.Controls.Add(this.lbModel);
			this.panelLeft.Controls.Add(this.lbCase);
			this.panelLeft.Controls.Add(this.lbSolution);
			this.panelLeft.Controls.Add(this.combModel);
			this.panelLeft.Controls.Add(this.combCase);
			this.panelLeft.Controls.Add(this.combSolution);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(184, 538);
			this.panelLeft.TabIndex = 12;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton3);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Location = new System.Drawing.Point(10, 336);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(165, 42);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Product:";
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(74, 19);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(83, 17);
			this.radioButton3.TabIndex = 1;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "Uncheck All";
			this.radioButton3.UseVisualStyleBackColor = true;
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(6, 19);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(70, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Check All";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// chkLstProduct
			// 
			this.chkLstProduct.Location = new System.Drawing.Point(8, 378);
			this.chkLstProduct.Name = "chkLstProduct";
			this.chkLstProduct.Size = new System.Drawing.Size(168, 169);
			this.chkLstProduct.TabIndex = 10;
			this.chkLstProduct.SelectedIndexChanged += new System.EventHandler(this.chkLstProduct_SelectedIndexChanged);
			// 
			// lbValue
			// 
			this.lbValue.Location = new System.Drawing.Point(8, 272);
			this.lbValue.Name = "lbValue";
			this.lbValue.Size = new System.Drawing.Size(72, 16);
			this.lbValue.TabIndex = 9;
			this.lbValue.Text = "Value:";
			// 
			// combValue
			// 
			this.combValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combValue.Location = new System.Drawing.Point(8, 296);
			this.combValue.Name = "combValue";
			this.combValue.Size = new System.Drawing.Size(168, 21);
			this.combValue.TabIndex = 8;
			this.combValue.SelectedIndexChanged += new System.EventHandler(this.combValue_SelectedIndexChanged);
			this.combValue.SelectedValueChanged += new System.EventHandler(this.combValue_SelectedValueChanged);
			// 
			// lbChart
			// 
			this.lbChart.Location = new System.Drawing.Point(8, 208);
			this.lbChart.Name = "lbChart";
			this.lbChart.Size = new System.Drawing.Size(72, 16);
			this.lbChart.TabIndex = 7;
			this.lbChart.Text = "Chart:";
			// 
			// combChart
			// 
			this.combChart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combChart.Location = new System.Drawing.Point(8, 232);
			this.combChart.Name = "combChart";
			this.combChart.Size = new System.Drawing.Size(168, 21);
			this.combChart.TabIndex = 6;
			this.combChart.SelectedIndexChanged += new System.EventHandler(this.combChart_SelectedIndexChanged);
			this.combChart.SelectedValueChanged += new System.EventHandler(this.combChart_SelectedValueChanged);
			// 
			// lbModel
			// 
			this.lbModel.Location = new System.Drawing.Point(8, 144);
			this.lbModel.Name = "lbModel";
			this.lbModel.Size = new System.Drawing.Size(72, 16);
			this.lbModel.TabIndex = 5;
			this.lbModel.Text = "Model:";
			// 
			// lbCase
			// 
			this.lbCase.Location = new System.Drawing.Point(8, 80);
			this.lbCase.Name = "lbCase";
			this.lbCase.Size = new System.Drawing.Size(72, 16);
			this.lbCase.TabIndex = 4;
			this.lbCase.Text = "Case:";
			// 
			// lbSolution
			// 
			this.lbSolution.Location = new System.Drawing.Point(8, 16);
			this.lbSolution.Name = "lbSolution";
			this.lbSolution.Size = new System.Drawing.Size(72, 16);
			this.lbSolution.TabIndex = 3;
			this.lbSolution.Text = "Solution:";
			// 
			// combModel
			// 
			this.combModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combModel.Location = new System.Drawing.Point(8, 168);
			this.combModel.Name = "combModel";
			this.combModel.Size = new System.Drawing.Size(168, 21);
			this.combModel.TabIndex = 2;
			this.combModel.SelectedIndexChanged += new System.EventHandler(this.combModel_SelectedIndexChanged);
			this.combModel.SelectedValueChanged += new System.EventHandler(this.combModel_SelectedValueChanged);
			// 
			// combCase
			// 
			this.combCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combCase.Location = new System.Drawing.Point(8, 104);
			this.combCase.Name = "combCase";
			this.combCase.Size = new System.Drawing.Size(168, 21);
			this.combCase.TabIndex = 1;
			this.combCase.SelectedIndexChanged += new System.EventHandler(this.combCase_SelectedIndexChanged);
			this.combCase.SelectedValueChanged += new System.EventHandler(this.combCase_SelectedValueChanged);
			// 
			// combSolution
			// 
			this.combSolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combSolution.Location = new System.Drawing.Point(8, 40);
			this.combSolution.Name = "combSolution";
			this.combSolution.Size = new System.Drawing.Size(168, 21);
			this.combSolution.TabIndex = 0;
			this.combSolution.SelectedIndexChanged += new System.EventHandler(this.combSolution_SelectedIndexChanged);
			this.combSolution.SelectedValueChanged += new System.EventHandler(this.combSolution_SelectedValueChanged);
			// 
			// sChartDisplay
			// 
			this.sChartDisplay.AllowDrop = true;
			this.sChartDisplay.AutoScroll = true;
			this.sChartDisplay.AutoScrollMinSize = new System.Drawing.Size(600, 500);
			this.sChartDisplay.BackColor = System.Drawing.Color.White;
			this.sChartDisplay.BorderStyle = SimpleCharting.BorderStyleType.None;
			this.sChartDisplay.DisplayLegendsPerRow = 2;
			this.sChartDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sChartDisplay.LegendOption = SimpleCharting.LegendOptionType.None;
			this.sChartDisplay.LegendTextFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.sChartDisplay.Location = new System.Drawing.Point(184, 0);
			this.sChartDisplay.Name = "sChartDisplay";
			this.sChartDisplay.PrinterLegendOption = SimpleCharting.LegendOptionType.LOTRight;
			this.sChartDisplay.ShowDataLabel = false;
			this.sChartDisplay.Size = new System.Drawing.Size(608, 538);
			this.sChartDisplay.SubTitle = "";
			this.sChartDisplay.TabIndex = 13;
			this.sChartDisplay.Title = "";
			this.sChartDisplay.ZoomRate = 1D;
			this.sChartDisplay.Load += new System.EventHandler(this.sChartDisplay_Load);
			// 
			// splitPanel
			// 
			this.splitPanel.Location = new System.Drawing.Point(184, 0);
			this.splitPanel.Name = "splitPanel";
			this.splitPanel.Size = new System.Drawing.Size(3, 538);
			this.splitPanel.TabIndex = 0;
			this.splitPanel.TabStop = false;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.mnuChart,
            this.mnuView,
            this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFileNew,
            this.mnuFileSep2,
            this.mnuFilePageSetup,
            this.mnuFilePrintPreview,
            this.mnuFilePrint,
            this.mnuFileSep1,
            this.mnuFileExit});
			this.mnuFile.Text = "&File";
			// 
			// mnuFileNew
			// 
			this.mnuFileNew.Index = 0;
			this.mnuFileNew.Text = "New";
			this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
			// 
			// mnuFileSep2
			// 
			this.mnuFileSep2.Index = 1;
			this.mnuFileSep2.Text = "-";
			// 
			// mnuFilePageSetup
			// 
			this.mnuFilePageSetup.Index = 2;
			this.mnuFilePageSetup.Text = "Page Set&up...";
			this.mnuFilePageSetup.Click += new System.EventHandler(this.mnuFilePageSetup_Click);
			// 
			// mnuFilePrintPreview
			// 
			this.mnuFilePrintPreview.Index = 3;
			this.mnuFilePrintPreview.Text = "Print Pre&view";
			this.mnuFilePrintPreview.Click += new System.EventHandler(this.mnuFilePrintPreview_Click);
			// 
			// mnuFilePrint
			// 
			this.mnuFilePrint.Index = 4;
			this.mnuFilePrint.Text = "&Print...";
			this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
			// 
			// mnuFileSep1
			// 
			this.mnuFileSep1.Index = 5;
			this.mnuFileSep1.Text = "-";
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 6;
			this.mnuFileExit.Text = "&Exit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuChart
			// 
			this.mnuChart.Index = 1;
			this.mnuChart.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuChartNumOfItems,
            this.mnuChartChangeScale,
            this.mnuChartSep2,
            this.mnuChartLegendOption,
            this.mnuChartBarWidth,
            this.mnuChartColorHatchStyle,
            this.mnuChartSep1,
            this.mnuChartClearChart});
			this.mnuChart.Text = "&Chart";
			// 
			// mnuChartNumOfItems
			// 
			this.mnuChartNumOfItems.Index = 0;
			this.mnuChartNumOfItems.Text = "&Number Of Items in Chart";
			this.mnuChartNumOfItems.Visible = false;
			this.mnuChartNumOfItems.Click += new System.EventHandler(this.mnuChartNumOfItems_Click);
			// 
			// mnuChartChangeScale
			// 
			this.mnuChartChangeScale.Index = 1;
			this.mnuChartChangeScale.Text = "Change Scale...";
			this.mnuChartChangeScale.Visible = false;
			// 
			// mnuChartSep2
			// 
			this.mnuChartSep2.Index = 2;
			this.mnuChartSep2.Text = "-";
			this.mnuChartSep2.Visible = false;
			// 
			// mnuChartLegendOption
			// 
			this.mnuChartLegendOption.Index = 3;
			this.mnuChartLegendOption.Text = "&Legend Option...";
			this.mnuChartLegendOption.Visible = false;
			// 
			// mnuChartBarWidth
			// 
			this.mnuChartBarWidth.Index = 4;
			this.mnuChartBarWidth.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuChartBarWidth2,
            this.mnuChartBarWidth4,
            this.mnuChartBarWidth6,
            this.mnuChartBarWidth8,
            this.mnuChartBarWidth10});
			this.mnuChartBarWidth.Text = "Bar Chart Width";
			// 
			// mnuChartBarWidth2
			// 
			this.mnuChartBarWidth2.Index = 0;
			this.mnuChartBarWidth2.Text = "2";
			this.mnuChartBarWidth2.Click += new System.EventHandler(this.mnuChartBarWidth2_Click);
			// 
			// mnuChartBarWidth4
			// 
			this.mnuChartBarWidth4.Index = 1;
			this.mnuChartBarWidth4.Text = "4";
			this.mnuChartBarWidth4.Click += new System.EventHandler(this.mnuChartBarWidth4_Click);
			// 
			// mnuChartBarWidth6
			// 
			this.mnuChartBarWidth6.Index = 2;
			this.mnuChartBarWidth6.Text = "6";
			this.mnuChartBarWidth6.Click += new System.EventHandler(this.mnuChartBarWidth6_Click);
			// 
			// mnuChartBarWidth8
			// 
			this.mnuChartBarWidth8.Index = 3;
			this.mnuChartBarWidth8.Text = "8";
			this.mnuChartBarWidth8.Click += new System.EventHandler(this.mnuChartBarWidth8_Click);
			// 
			// mnuChartBarWidth10
			// 
			this.mnuChartBarWidth10.Index = 4;
			this.mnuChartBarWidth10.Text = "10";
			this.mnuChartBarWidth10.Click += new System.EventHandler(this.mnuChartBarWidth10_Click);
			// 
			// mnuChartColorHatchStyle
			// 
			this.mnuChartColorHatchStyle.Index = 5;
			this.mnuChartColorHatchStyle.Text = "Color And &Hatch Style...";
			this.mnuChartColorHatchStyle.Click += new System.EventHandler(this.mnuChartColorHatchStyle_Click);
			// 
			// mnuChartSep1
			// 
			this.mnuChartSep1.Index = 6;
			this.mnuChartSep1.Text = "-";
			this.mnuChartSep1.Visible = false;
			// 
			// mnuChartClearChart
			// 
			this.mnuChartClearChart.Index = 7;
			this.mnuChartClearChart.Text = "&Clear Chart";
			this.mnuChartClearChart.Visible = false;
			// 
			// mnuView
			// 
			this.mnuView.Index = 2;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuViewZoomIn,
            this.mnuViewZoomOut});
			this.mnuView.Text = "&View";
			// 
			// mnuViewZoomIn
			// 
			this.mnuViewZoomIn.Index = 0;
			this.mnuViewZoomIn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZoomIn100,
            this.mnuZoomInSep1,
            this.mnuZoomIn150,
            this.mnuZoomIn200,
            this.mnuZoomIn300,
            this.mnuZoomIn400});
			this.mnuViewZoomIn.Text = "Zoom &In";
			// 
			// mnuZoomIn100
			// 
			this.mnuZoomIn100.Index = 0;
			this.mnuZoomIn100.Text = "100%";
			this.mnuZoomIn100.Click += new System.EventHandler(this.mnuZoomIn100_Click);
			// 
			// mnuZoomInSep1
			// 
			this.mnuZoomInSep1.Index = 1;
			this.mnuZoomInSep1.Text = "-";
			// 
			// mnuZoomIn150
			// 
			this.mnuZoomIn150.Index = 2;
			this.mnuZoomIn150.Text = "150%";
			this.mnuZoomIn150.Click += new System.EventHandler(this.mnuZoomIn150_Click);
			// 
			// mnuZoomIn200
			// 
			this.mnuZoomIn200.Index = 3;
			this.mnuZoomIn200.Text = "200%";
			this.mnuZoomIn200.Click += new System.EventHandler(this.mnuZoomIn200_Click);
			// 
			// mnuZoomIn300
			// 
			this.mnuZoomIn300.Index = 4;
			this.mnuZoomIn300.Text = "300%";
			this.mnuZoomIn300.Click += new System.EventHandler(this.mnuZoomIn300_Click);
			// 
			// mnuZoomIn400
			// 
			this.mnuZoomIn400.Index = 5;
			this.mnuZoomIn400.Text = "400%";
			this.mnuZoomIn400.Click += new System.EventHandler(this.mnuZoomIn400_Click);
			// 
			// mnuViewZoomOut
			// 
			this.mnuViewZoomOut.Index = 1;
			this.mnuViewZoomOut.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZoomOut100,
            this.mnuZoomOutSep1,
            this.mnuZoomOut80,
            this.mnuZoomOut75,
            this.mnuZoomOut50,
            this.mnuZoomOut30,
            this.mnuZoomOut25,
            this.mnuZoomOut10});
			this.mnuViewZoomOut.Text = "Zoom &Out";
			// 
			// mnuZoomOut100
			// 
			this.mnuZoomOut100.Index = 0;
			this.mnuZoomOut100.Text = "100%";
			this.mnuZoomOut100.Click += new System.EventHandler(this.mnuZoomOut100_Click);
			// 
			// mnuZoomOutSep1
			// 
			this.mnuZoomOutSep1.Index = 1;
			this.mnuZoomOutSep1.Text = "-";
			// 
			// mnuZoomOut80
			// 
			this.mnuZoomOut80.Index = 2;
			this.mnuZoomOut80.Text = "80%";
			this.mnuZoomOut80.Click += new System.EventHandler(this.mnuZoomOut80_Click);
			// 
			// mnuZoomOut75
			// 
			this.mnuZoomOut75.Index = 3;
			this.mnuZoomOut75.Text = "75%";
			this.mnuZoomOut75.Click += new System.EventHandler(this.mnuZoomOut75_Click);
			// 
			// mnuZoomOut50
			// 
			this.mnuZoomOut50.Index = 4;
			this.mnuZoomOut50.Text = "50%";
			this.mnuZoomOut50.Click += new System.EventHandler(this.mnuZoomOut50_Click);
			// 
			// mnuZoomOut30
			// 
			this.mnuZoomOut30.Index = 5;
			this.mnuZoomOut30.Text = "30%";
			this.mnuZoomOut30.Click += new System.EventHandler(this.mnuZoomOut30_Click);
			// 
			// mnuZoomOut25
			// 
			this.mnuZoomOut25.Index = 6;
			this.mnuZoomOut25.Text = "25%";
			this.mnuZoomOut25.Click += new System.EventHandler(this.mnuZoomOut25_Click);
			// 
			// mnuZoomOut10
			// 
			this.mnuZoomOut10.Index = 7;
			this.mnuZoomOut10.Text = "10%";
			this.mnuZoomOut10.Click += new System.EventHandler(this.mnuZoomOut10_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 3;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHelpContents,
            this.mnuHelpIndex,
            this.mnuHelpSearch});
			this.mnuHelp.Text = "&Help";
			// 
			// mnuHelpContents
			// 
			this.mnuHelpContents.Index = 0;
			this.mnuHelpContents.Text = "&Contents...";
			// 
			// mnuHelpIndex
			// 
			this.mnuHelpIndex.Index = 1;
			this.mnuHelpIndex.Text = "&Index...";
			// 
			// mnuHelpSearch
			// 
			this.mnuHelpSearch.Index = 2;
			this.mnuHelpSearch.Text = "&Search...";
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(76, 15);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(83, 17);
			this.radioButton2.TabIndex = 13;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "Uncheck All";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// FrmPPimsCharting
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 538);
			this.Controls.Add(this.splitPanel);
			this.Controls.Add(this.sChartDisplay);
			this.Controls.Add(this.panelLeft);
			this.Menu = this.mainMenu;
			this.Name = "FrmPPimsCharting";
			this.Text = "FrmPPimsCharting";
			this.Load += new System.EventHandler(this.FrmPPimsCharting_Load);
			this.panelLeft.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Load Window
		/// <summary>
		/// Runs once when the form loads. It reads every table, fills the solution list and then
		/// the chart list; selecting a chart sets off the combo cascade that draws the first chart.
		/// </summary>
		private void FrmPPimsCharting_Load(object sender, System.EventArgs e)
		{
			this.Text = "PPIMS Charting";
			// Applies the zoom rate restored from the settings file.
			this.sChartDisplay.ZoomRate = mySetting.ChartZoomRate;

			// A failure in any ReadData call or in LoadSolutionData skips the remaining reads and
			// shows a single message. The chart list is filled regardless, so the form still
			// opens.
			try
			{
				// read data table
				//
				this.purchaseDataSrc.ReadData();
				this.saleDataSrc.ReadData();
				this.capacityDataSrc.ReadData();
				this.inventoryDataSrc.ReadData();
				this.blendRecipeDataSrc.ReadData();
				this.blendVolumeDataSrc.ReadData();
				this.pimsCaseDataSrc.ReadData();
				this.solutionDataSrc.ReadData();
				this.modelDataSrc.ReadData();
				this.depotDataSrc.ReadData();
				this.periodDataSrc.ReadData();
				this.streamDataSrc.ReadData();
				// 
				// Load Solution Data
				//
				this.LoadSolutionData();
			}
			catch(System.Exception ex)
			{
				// The resource string is a format with a {0} slot that receives the exception
				// message.
				string strMsg = string.Format(Resources.FailedToReadDatabase, ex.Message);
				System.Windows.Forms.MessageBox.Show(strMsg);
			}

			// These six strings are compared literally in LoadModelData, LoadChartValueData,
			// LoadProductData, AddSolutionChart and the checklist and combo handlers, so any
			// change to one must be made in all of them.
			this.combChart.Items.Add("Purchases");
			this.combChart.Items.Add("Sales");
			this.combChart.Items.Add("Capacities");
			this.combChart.Items.Add("Blend Recipes");
			this.combChart.Items.Add("Blend Volumes");
			this.combChart.Items.Add("Inventories");
			// Raises combChart_SelectedIndexChanged, which fills the value list and the models,
			// then the products, and then draws. Solution selection ran earlier inside
			// LoadSolutionData while combChart had no selection, so that handler stopped after
			// loading cases.
			this.combChart.SelectedIndex = 0;
			// Check All is requested last. Its handler runs only if the button actually changes
			// state.
			this.radioButton1.Checked = true;
		}
		#endregion
		#region Load Solution Data
		/// <summary>
		/// Fills combSolution with one entry per solution, labelled by its DateTime text, and
		/// records the matching IDs in solIDs.
		/// </summary>
		private void LoadSolutionData()
		{
			// Load Solution Data
			//
			DataTable		solTable		= this.solutionDataSrc.GetDataTable();

			// Sorting by SolutionID descending puts the highest ID at index 0, and that entry is
			// the one selected by default.
			DataRow[]	solRowsOrdered = solTable.Select(null, "SolutionID DESC");
			DataColumn		solIDCol		= solTable.Columns["SolutionID"];
			DataColumn		solTimeCol		= solTable.Columns["DateTime"];

			this.solIDs.Clear();
			string		strDateTime;
			foreach(DataRow solRow in solRowsOrdered)
			{
				// Rows lacking an ID or a DateTime are skipped for both lists, so solIDs and the
				// combo items stay aligned.
				if(!solRow.IsNull(solIDCol) && !solRow.IsNull(solTimeCol))
				{
					strDateTime		= solRow[solTimeCol].ToString();
					this.solIDs.Add((int)solRow[solIDCol]);
					this.combSolution.Items.Add(strDateTime);
				}
			}
			if(this.combSolution.Items.Count > 0)
			{
				// Raises combSolution_SelectedIndexChanged, which loads the cases of this
				// solution.
				this.combSolution.SelectedIndex = 0;

			}			
		}
		#endregion
		#region LoadCaseData
		/// <summary>
		/// Replaces the case list with the cases of solution solID and selects the first case.
		/// </summary>
		private void LoadCaseData(int solID)
		{
			// Load Case Data
			//
			DataTable		caseTable		= this.pimsCaseDataSrc.GetDataTable();

			// Filter expression built from the integer ID, for example "SolutionID=12".
			DataRow[]	caseRows		= caseTable.Select("SolutionID="+solID.ToString());
			DataColumn		caseIDCol		= caseTable.Columns["CaseID"];
			DataColumn		descCol			= caseTable.Columns["Description"];


			this.caseIDs.Clear();
			this.combCase.Items.Clear();
			string		strCaseInfo;
			foreach(DataRow caseRow in caseRows)
			{
				if(!caseRow.IsNull(caseIDCol) )
				{
					// Builds the label from the ID and an optional description; for example,
					// CaseID 3 with Description "Base" gives "Case 3 Base", and a null description
					// gives "Case 3".
					strCaseInfo = "Case ";
					strCaseInfo += caseRow[caseIDCol].ToString();
					if(!caseRow.IsNull(descCol))
					{
						strCaseInfo = strCaseInfo +" "+(string)caseRow[descCol];
					}
					this.caseIDs.Add((int)caseRow[caseIDCol]);
					this.combCase.Items.Add(strCaseInfo);
				}
			}
			if(this.combCase.Items.Count > 0)
			{
				// Raises combCase_SelectedIndexChanged. With no case rows the combo stays empty,
				// and the handlers stop at their caseIDs index checks.
				this.combCase.SelectedIndex = 0;

			}			
		}
		#endregion
		#region LoadModelData
		/// <summary>
		/// Lists the models of the solution first, then its depots unless the chart is Capacities.
		/// Model and depot IDs share modelIDs and combModel, and the chosen entry becomes the
		/// nodeID passed to the loaders.
		/// </summary>
		private void LoadModelData(int solID, string strChart)
		{
			// Load Model Data
			//
			DataTable		productionTable		= this.modelDataSrc.GetDataTable();
			DataTable		depotTable			= this.depotDataSrc.GetDataTable();

			DataRow[]	productionRows		= productionTable.Select("SolutionID="+solID.ToString());
			DataColumn		modelIDCol			= productionTable.Columns["ModelID"];
			DataColumn		modelNameCol		= productionTable.Columns["ModelName"];
			DataRow[]	depotRows = null;
			DataColumn		depotIDCol			= null;
			DataColumn		depotNameCol		= null;

			this.modelIDs.Clear();
			this.combModel.Items.Clear();
			string		strModelName;
			foreach(DataRow productionRow in productionRows)
			{
				if(!productionRow.IsNull(modelIDCol) && !productionRow.IsNull(modelNameCol) )
				{
					strModelName		= (string)productionRow[modelNameCol];
					this.modelIDs.Add((int)productionRow[modelIDCol]);
					this.combModel.Items.Add(strModelName);
				}
			}
			// Capacity rows are filtered by ModelID, so depots are offered only for the
			// stream-based charts. For example, 2 models and 3 depots give 5 entries, and index 3
			// yields the second DepotID.
			if(strChart != "Capacities")
			{
				depotRows = depotTable.Select("SolutionID="+solID.ToString());
				depotIDCol = depotTable.Columns["DepotID"];
				depotNameCol = depotTable.Columns["Description"];

				foreach(DataRow depotRow in depotRows)
				{
					if(!depotRow.IsNull(depotIDCol) && !depotRow.IsNull(depotNameCol) )
					{
						strModelName		= (string)depotRow[depotNameCol];
						this.modelIDs.Add((int)depotRow[depotIDCol]);
						this.combModel.Items.Add(strModelName);
					}
				}
			}
			if(this.combModel.Items.Count > 0)
			{
				// Raises combModel_SelectedIndexChanged for the first model or depot.
				this.combModel.SelectedIndex = 0;
			}			
		}
		#endregion
		#region	LoadChartValueData
		/// <summary>
		/// Sets the value choices for a chart type. Each string is mapped to a data column by the
		/// strValue switch in AddSolutionChart.
		/// </summary>
		private void	LoadChartValueData(string strChart)
		{
			this.combValue.Items.Clear();
			// For these three charts the single choice "Activity" keeps the Activity column chosen
			// in AddSolutionChart. An unknown chart type leaves the list empty and nothing is
			// selected.
			if(strChart == "Purchases" || strChart == "Sales" || strChart == "Capacities")
				this.combValue.Items.Add("Activity");
			else if(strChart == "Blend Recipes" || strChart == "Blend Volumes")
			{
				this.combValue.Items.Add("Volume Activity");
				this.combValue.Items.Add("Weight Activity");
			}
			else if(strChart == "Inventories")
			{
				this.combValue.Items.Add("Opening Inventory");
				this.combValue.Items.Add("Closing Inventory");
				this.combValue.Items.Add("Target Inventory");
				this.combValue.Items.Add("Minimum");
				this.combValue.Items.Add("Maximum");
			}
			if(this.combValue.Items.Count > 0)
				this.combValue.SelectedIndex = 0;
		}
		#endregion
		#region LoadProductData
		/// <summary>
		/// Rebuilds the product checklist from the records matching solution, case, node and chart
		/// type. Names are looked up in the stream table, or in the capacity rows themselves, and
		/// are then sorted, with streamIDArr and selectIDMap kept in step.
		/// </summary>
		private void LoadProductData(int solID, int caseID, int nodeID, string strChart)
		{
			// Returning here on an unchanged selection keeps the user's check marks and
			// streamIDArr intact when only the value column changes.
			if(this.curProductSolID == solID && this.curProductCaseID == caseID 
				&& this.curProductNodeID == nodeID && this.curProductChartType == strChart)
				return;

			DataTable		streamTable		= this.streamDataSrc.GetDataTable();
			DataColumn		nameCol			= streamTable.Columns["ReportTag"];
			DataColumn		descCol			= streamTable.Columns["Description"];

			// One key buffer is reused for every Find. Its four values must follow the order of
			// the stream table's primary key columns.
			object[]	rowKeyValues	= new object[4];
			DataTable		recordTable		= null;
			DataRow[]	recordRows		= null;
			DataColumn		streamCol		= null;
			string		strSql;
			switch(strChart)
			{
				case "Purchases":
					recordTable		= this.purchaseDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					recordRows = recordTable.Select(strSql);
					streamCol = recordTable.Columns["StreamID"];
					break;
				case "Sales":
					recordTable		= this.saleDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					recordRows = recordTable.Select(strSql);
					streamCol = recordTable.Columns["StreamID"];
					break;
				// Capacity rows are filtered by ModelID and carry their own Tag and Description,
				// so the name columns are switched from the stream table to this table.
				case "Capacities":
					recordTable		= this.capacityDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND ModelID=" + nodeID.ToString();
					recordRows = recordTable.Select(strSql);
					streamCol = recordTable.Columns["CapacityID"];
					nameCol		= recordTable.Columns["Tag"];
					descCol		= recordTable.Columns["Description"];
					break;
				case "Inventories":
					recordTable		= this.inventoryDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					recordRows = recordTable.Select(strSql);
					streamCol = recordTable.Columns["StreamID"];
					break;
				// Blend Recipes lists blends: BlendID is used as the ID and as the fourth key for
				// the stream table lookup.
				case "Blend Recipes":
					recordTable		= this.blendRecipeDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					recordRows = recordTable.Select(strSql);
					streamCol = recordTable.Columns["BlendID"];
					break;
				case "Blend Volumes":
					recordTable		= this.blendVolumeDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					recordRows = recordTable.Select(strSql);
					streamCol = recordTable.Columns["StreamID"];
					break;
			}

			int				streamID;
			string			productName;
			string			productDesc;
			Hashtable		streamNameIDMap = new Hashtable();
			ArrayList			streamNames   = new ArrayList();
			ArrayList			streamIDs     = new ArrayList();
			foreach(DataRow rcrRow in recordRows)
			{
				if(!rcrRow.IsNull(streamCol))
				{
					streamID		= (int)rcrRow[streamCol];
					DataRow streamRow;
					// For Capacities the record row itself supplies the name; every other chart
					// looks up the stream row by its full key.
					if(strChart == "Capacities")
						streamRow = rcrRow;
					else 
					{
						rowKeyValues[0] = solID;
						rowKeyValues[1] = caseID;
						rowKeyValues[2] = nodeID;
						rowKeyValues[3] = streamID;
						streamRow = streamTable.Rows.Find(rowKeyValues);
					}
					// Find returns null when no stream row matches, and such records add no item.
					if(streamRow != null)
					{
						productName		= (string)streamRow[nameCol];
						if(!streamRow.IsNull(descCol))
							productDesc = (string)streamRow[descCol];
						else
							productDesc = "";

						// Records repeat a stream once per period, so only the first occurrence of
						// each ID adds an item. For example, three purchase rows for stream 7 give
						// one entry.
						if(!streamNameIDMap.ContainsKey(streamID))
						{
							streamNameIDMap.Add(streamID, streamID);
							streamNames.Add(productName+" - "+productDesc);
							streamIDs.Add(streamID);
						}
					}
				}
			}
			string[] streamNameArr = new string[streamNames.Count];
			streamNames.CopyTo(streamNameArr);
			this.streamIDArr = new int[streamIDs.Count];
			streamIDs.CopyTo(this.streamIDArr);
			// Array.Sort(keys, items) sorts the display names and moves each ID with its name. For
			// example, names {"B - x", "A - y"} with IDs {5, 9} become {"A - y", "B - x"} with {9,
			// 5}.
			System.Array.Sort(streamNameArr, this.streamIDArr);


			//checked list box
			this.chkLstProduct.Items.Clear();
			int i = 0;
			selectIDMap.Clear();
			foreach(string aName in streamNameArr)
			{
				// Blend Recipes starts with only the first blend checked and selected, matching
				// the single-check rule in chkLstProduct_SelectedIndexChanged.
				if(strChart == "Blend Recipes")
				{
					if(i == 0)
					{
						selectIDMap.Add(streamIDArr[i], streamIDArr[i]);
						this.chkLstProduct.Items.Add(aName, CheckState.Checked);
					}
					else
					{
						this.chkLstProduct.Items.Add(aName, CheckState.Unchecked);
					}
				}
				else
				{
					// Other charts start with every product checked, and selectIDMap holds every
					// ID.
					selectIDMap.Add(streamIDArr[i], streamIDArr[i]);
					this.chkLstProduct.Items.Add(aName, CheckState.Checked);
				}
				i++;
			}
			// The cache keys are recorded only after the list is complete.
			this.curProductSolID = solID;
			this.curProductCaseID = caseID;
			this.curProductNodeID = nodeID;
			this.curProductChartType = strChart;
		}
		#endregion
		#region AddSolutionChart
		/// <summary>
		/// Draws the stacked bar chart for one selection: each selected product becomes a bar and
		/// each period a stacked level. Heights come from the column chosen by strValue. Passing
		/// forUpdate as true forces a redraw after the checklist changes.
		/// </summary>
		private void AddSolutionChart(int solID, int caseID, int nodeID, string strChart, string strValue, bool forUpdate)
		{
			// Skips the redraw when all five keys match the chart now shown. Checklist changes
			// pass forUpdate so that they still take effect.
			if(this.curChartSolID == solID && this.curChartCaseID == caseID 
				&& this.curChartNodeID == nodeID && this.curChartType == strChart && this.curChartValue == strValue && !forUpdate)
				return;

			// With nothing checked, the chart is emptied and both the form and the chart are
			// repainted.
			if(selectIDMap.Count <= 0) //no product was selected
			{
				this.sChartDisplay.Clear();
				this.Invalidate(true);
				this.sChartDisplay.Invalidate(true);
				return;
			}
			
			Hashtable		periodIDValueMap	= new Hashtable();
			ArrayList		periodIDOrder		= new ArrayList();
			int				periodID;
			string			periodName;
			string			productName;

			DataTable		periodTable			= this.periodDataSrc.GetDataTable();

			// Periods with negative IDs are left out, and the rest come in ascending PeriodID
			// order. That order fixes the stacking order and the legend.
			string		strSql			= "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString()
				+ " AND PeriodID>=0";
			string		strOrder		= "PeriodID";
			DataRow[]	periodRows		= periodTable.Select(strSql, strOrder);
			DataColumn		periodIDCol		= periodTable.Columns["PeriodID"];
			DataColumn		periodNameCol	= periodTable.Columns["Description"];

			foreach(DataRow periodRow in periodRows)
			{
				if(!periodRow.IsNull(periodIDCol))
				{
					periodID		= (int)periodRow[periodIDCol];
					// The first row seen for a period supplies its name, and a null description
					// gives an empty name.
					if(!periodIDValueMap.ContainsKey(periodID))
					{
						periodIDOrder.Add(periodID);
						if(!periodRow.IsNull(periodNameCol))
							periodName		= (string)periodRow[periodNameCol];
						else
							periodName = "";
										   
						periodIDValueMap.Add(periodID, periodName);
					}
				}
			}

			// clear the sChartDisplay
			//
			this.sChartDisplay.Clear();
			// create the coordinate system
			sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
			sChartDisplay.Title = strChart;

			// set the x-Axis
			SimpleCharting.Axis xAxis = this.sChartDisplay.GetAxis((int)CoordinateSystemAxis.INDEX_FIRST_X_AXIS, false);
			// The x axis carries one label per bar, bold and rotated 45 degrees.
			xAxis.Title = "Stream"; 
			xAxis.HasGrid = false; 
			((LineAxis)xAxis).LabelTextOrientation = LabelTextOrientationType.Rotated45;
			((LineAxis)xAxis).LabelFont = new Font("Tahoma", 8.25F, FontStyle.Bold);

			DataTable		data			= null;
			DataRow[]	dataRows		= null;
			DataColumn		streamCol		= null;
			DataColumn		blendCol		= null;
			DataColumn		productCol		= null;
			DataColumn		periodCol		= null;
			DataColumn		activityCol		= null;
			DataColumn		volActCol		= null;
			DataColumn		wgtActCol		= null;
			DataColumn		openingCol		= null;
			DataColumn		closingCol		= null;
			DataColumn		targetCol		= null;
			DataColumn		minCol			= null;
			DataColumn		maxCol			= null;

			// Selects the table and columns for the chart type. Blend charts set no Activity,
			// MinValue or MaxValue columns, so for them only the Volume and Weight values give a
			// column.
			switch(strChart)
			{
				// Purchases, Sales, Inventories and both blend charts are filtered by NodeID, and
				// Capacities by ModelID, as in LoadProductData.
				case "Purchases":
					data			= this.purchaseDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					dataRows = data.Select(strSql);
					streamCol = data.Columns["StreamID"];
					productCol		= data.Columns["ReportTag"];
					periodCol		= data.Columns["PeriodID"];
					activityCol		= data.Columns["Activity"];
					minCol			= data.Columns["MinValue"];
					maxCol			= data.Columns["MaxValue"];
					break;
				case "Sales":
					data			= this.saleDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					dataRows = data.Select(strSql);
					streamCol = data.Columns["StreamID"];
					productCol		= data.Columns["ReportTag"];
					periodCol		= data.Columns["PeriodID"];
					activityCol		= data.Columns["Activity"];
					minCol			= data.Columns["MinValue"];
					maxCol			= data.Columns["MaxValue"];
					break;
				case "Capacities":
					data			= this.capacityDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND ModelID=" + nodeID.ToString();
					dataRows = data.Select(strSql);
					streamCol = data.Columns["CapacityID"];
					productCol		= data.Columns["Tag"];
					periodCol		= data.Columns["PeriodID"];
					activityCol		= data.Columns["Activity"];
					minCol			= data.Columns["MinValue"];
					maxCol			= data.Columns["MaxValue"];
					break;
				case "Inventories":
					data			= this.inventoryDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					dataRows = data.Select(strSql);
					streamCol = data.Columns["StreamID"];
					productCol		= data.Columns["ReportTag"];
					periodCol		= data.Columns["PeriodID"];
					openingCol		= data.Columns["Opening"];
					closingCol		= data.Columns["Closing"];
					targetCol		= data.Columns["Target"];
					minCol			= data.Columns["MinValue"];
					maxCol			= data.Columns["MaxValue"];
					break;
				case "Blend Recipes":
					data			= this.blendRecipeDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					dataRows = data.Select(strSql);
					streamCol = data.Columns["StreamID"];
					// Blend recipe rows are matched against the checklist through BlendID rather
					// than StreamID.
					blendCol = data.Columns["BlendID"];
					productCol		= data.Columns["ReportTag"];
					periodCol		= data.Columns["PeriodID"];
					volActCol = data.Columns["VolActivity"];
					wgtActCol = data.Columns["WgtActivity"];
					break;
				case "Blend Volumes":
					data			= this.blendVolumeDataSrc.GetDataTable();
					strSql = "SolutionID=" + solID.ToString() + " AND CaseID=" + caseID.ToString() 
						+ " AND NodeID=" + nodeID.ToString();
					dataRows = data.Select(strSql);
					streamCol = data.Columns["StreamID"];
					productCol		= data.Columns["ReportTag"];
					periodCol		= data.Columns["PeriodID"];
					volActCol = data.Columns["VolActivity"];
					wgtActCol = data.Columns["WgtActivity"];
					break;
			}

			// Maps the value text to a data column. "Activity" keeps the column set above, and
			// every other choice replaces it.
			switch(strValue)
			{
				case "Activity":
					break;
				case "Minimum":
					activityCol = minCol;
					break;
				case "Maximum":
					activityCol = maxCol;
					break;
				case "Opening Inventory":
					activityCol = openingCol;
					break;
				case "Closing Inventory":
					activityCol = closingCol;
					break;
				case "Target Inventory":
					activityCol = targetCol;
					break;
				case "Volume Activity":
					activityCol = volActCol;
					break;
				case "Weight Activity":
					activityCol = wgtActCol;
					break;
			}

			Hashtable	streamIDMap			= new Hashtable();
			ArrayList		streamIDOrder		= new ArrayList();
			Hashtable	streamActivityMap	= new Hashtable();

			foreach(DataRow dataRow in dataRows)
			{
				// Only rows with a stream, period, value and name present are charted.
				if(!dataRow.IsNull(streamCol) 
					&& !dataRow.IsNull(periodCol) && !dataRow.IsNull(activityCol) && !dataRow.IsNull(productCol))
				{
					int	 streamID = (int)dataRow[streamCol];		
					int blendID = 0;
					// For Blend Recipes the BlendID decides whether a row is selected; other
					// charts set blendID to -1 and test the StreamID.
					if(strChart == "Blend Recipes")
						blendID = (int)dataRow[blendCol];
					else
						blendID = -1;
					bool flagInOption = false;
					if(blendID >= 0)
					{
						if( this.selectIDMap.ContainsKey(blendID))
							flagInOption = true;
						else
							flagInOption = false;
					}
					else
					{
						if(this.selectIDMap.ContainsKey(streamID))
							flagInOption = true;
						else
							flagInOption = false;
					}
					periodID	= (int)dataRow[periodCol];
					productName = (string)dataRow[productCol];
					if(flagInOption == true)
					{
						// streamIDOrder records product names in first-seen order, one per
						// distinct stream ID, and fixes the order of the bars.
						if(!streamIDMap.ContainsKey(streamID))
						{
							streamIDMap.Add(streamID, streamID);
							streamIDOrder.Add(productName);
						}
						Hashtable actHashTable;
						// Each product name gets a map from period ID to its data row, and the
						// bars are read from these maps by name.
						if(!streamActivityMap.ContainsKey(productName))
						{
							actHashTable = new Hashtable();
							streamActivityMap.Add(productName, actHashTable);
						}
						else
							actHashTable = (Hashtable)streamActivityMap[productName];

						// When several rows share a product and a period, only the first is kept.
						if(!actHashTable.ContainsKey(periodID))
						{
							actHashTable.Add(periodID, dataRow);
						}
					}
				}
			}
			// create chart
			//
			ComboBlockChart chart = null;
			// Creates one block per product and one level per period; for example, 3 products and
			// 4 periods give 3 bars of 4 stacked parts.
			chart = (ComboBlockChart)this.sChartDisplay.CreateComboChart(
				ChartType.ComboBarchart, streamIDOrder.Count, periodIDOrder.Count);

			int[]	levelIndexs		= new int[periodIDOrder.Count];
			double[]	levelHeights	= new double[periodIDOrder.Count];
			chart.ComboBlockType = ComboBlockChartType.Stacked;
			chart.HorizontalAlignment = BlockHorizontalAlignment.Center;
			// Uses the width picked from the Chart menu, otherwise 6.
			if(currentBarChartWidth > 0)
				chart.BlockWidth = currentBarChartWidth; 
			else
				chart.BlockWidth = 6;
			double		yAxisEndValue =	-1E-20D;
			// For each bar m, levelIndexs holds m for every period and levelHeights the period
			// values. A period with no row for that product gives 0; for example, periods {1, 2,
			// 3} with rows for 1 and 3 give heights {v1, 0, v3}.
			for(int m=0; m<streamIDOrder.Count; m++)
			{
				productName = (string)streamIDOrder[m];
				Hashtable	actHashTable;
				if(streamActivityMap.ContainsKey(productName))
				{
					actHashTable = (Hashtable)streamActivityMap[productName];
					
				}
				else
				{
					actHashTable = null;									
				}

				for(int n=0; n<periodIDOrder.Count; n++)
				{
					periodID		= (int)periodIDOrder[n];
					periodName		= (string)periodIDValueMap[periodID];

					double	value;
					if(actHashTable != null)
					{
						value = 0.0D;
						if(	actHashTable.ContainsKey(periodID))
						{
							DataRow dataRow = (DataRow)actHashTable[periodID];
							// The value column is read as a double.
							value		=  (double)dataRow[activityCol];
						}
					}
					else
						value= 0.0D;

					if(value > yAxisEndValue)
						yAxisEndValue = value;

					levelIndexs[n]	= m;
					levelHeights[n]	= value;
				}
				chart.SetBlockHeightData(levelIndexs, levelHeights);
				// Bar m is placed at m with a second value of m+0.5, in line with the x axis
				// running from 0 to the bar count and its 0.5 label offset.
				chart.SetBlockLocationData(m,m+0.5F);
			}

			// The same variable is reused for the y axis, whose title is the value name and whose
			// range comes from the smart scaling algorithm.
			xAxis = this.sChartDisplay.GetAxis((int)CoordinateSystemAxis.INDEX_FIRST_Y_AXIS, false);
			xAxis.Title = strValue;
			this.sChartDisplay.SetAxisScalingAlgorithm((int)CoordinateSystemAxis.INDEX_FIRST_Y_AXIS, false, ScalingAlgorithmType.SMART_ALGORITHM);

			xAxis = this.sChartDisplay.GetAxis((int)CoordinateSystemAxis.INDEX_FIRST_X_AXIS, false);
			// The x axis spans one unit per bar; for example, 3 bars give 0 to 3 with 3 labels.
			xAxis.StartValue = 0.0;
			xAxis.EndValue = streamIDOrder.Count;

			xAxis.LabelNumber = streamIDOrder.Count;
			//x Axis Label Offset
			((LineAxis)xAxis).LabelOffset = 0.5F;
			this.sChartDisplay.LegendTextFont = new Font("Tahoma", 10F, FontStyle.Bold);
			// show the chart
			//
			this.sChartDisplay.AutoSetup();
			// Label texts are written after AutoSetup, one product name per bar, and the label at
			// index Count is blanked.
			for(int n=0; n<streamIDOrder.Count; n++)
			{
				xAxis.SetLabelText(n, (string)streamIDOrder[n]);
			}
			xAxis.SetLabelText(streamIDOrder.Count, "");
			// One legend entry per stacked level, using the period names in PeriodID order.
			for(int n=0; n<periodIDOrder.Count; n++)
			{
				periodID		= (int)periodIDOrder[n];
				periodName		= (string)periodIDValueMap[periodID];
				chart.SetLegendText(n, periodName);
			}

			// The legend is shown below the chart, and ReadyToPaint then lets the chart be drawn.
			this.sChartDisplay.LegendOption = LegendOptionType.LOTBottom;
			chart.ReadyToPaint = true;

			// Cache keys are stored only after a full draw, so an early return for an empty
			// selection leaves them unchanged.
			this.curChartSolID = solID;
			this.curChartCaseID = caseID;
			this.curChartNodeID = nodeID;
			this.curChartType = strChart;
			this.curChartValue = strValue;
		}
		#endregion	
		#region Zoom Control
		/// <summary>
		/// Zoom values are plain multipliers on the chart control, with 1.0 as normal size. The
		/// last one set is saved on WM_DESTROY.
		/// </summary>
		private void mnuZoomIn100_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 1.0;	// normal
		}

		private void mnuZoomIn150_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 1.5;	 // zoom in 150%
		}

		private void mnuZoomIn200_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 2.0;	 // zoom in 200%
		}

		private void mnuZoomIn300_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 3.0;	 // zoom in 300%
		}

		private void mnuZoomIn400_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 4.0;	 // zoom in 400%
		}

		private void mnuZoomOut100_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 1.0;	 // normal
		}

		private void mnuZoomOut80_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 0.8;	 // zoom out 80%
		}

		private void mnuZoomOut75_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 0.75;	 // zoom out 75%
		}

		private void mnuZoomOut50_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 0.5;	 // zoom out 50%
		}
		private void mnuZoomOut30_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 0.3;	 // zoom out 30%
		}

		private void mnuZoomOut25_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 0.25;	 // zoom out 25%
		}

		private void mnuZoomOut10_Click(object sender, System.EventArgs e)
		{
			this.sChartDisplay.ZoomRate = 0.1;	 // zoom out 10%
		}
		#endregion

		#region combobox
		
		/// <summary>
		/// A new solution reloads the cases, the models for the chosen chart, then the products,
		/// and redraws. Each step runs only when the combos below hold a valid selection.
		/// </summary>
		private void combSolution_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.combSolution.SelectedIndex >= 0 && this.solIDs.Count>this.combSolution.SelectedIndex)
			{
				int solID = (int)this.solIDs[this.combSolution.SelectedIndex];
				// Setting the first case inside LoadCaseData raises combCase_SelectedIndexChanged
				// before LoadModelData runs on the next lines.
				LoadCaseData((int)this.solIDs[this.combSolution.SelectedIndex]);
				if(this.combChart.SelectedIndex >= 0)
				{
					string strChart = (string)this.combChart.SelectedItem;
					// Models depend on both the solution and the chart type, because depots are
					// left out for Capacities.
					LoadModelData((int)this.solIDs[this.combSolution.SelectedIndex], strChart);
					int caseID, modelID;
					if(this.combCase.SelectedIndex>=0 && this.caseIDs.Count>this.combCase.SelectedIndex )
					{
						caseID = (int)this.caseIDs[this.combCase.SelectedIndex];
						if(this.combModel.SelectedIndex >= 0 && modelIDs.Count>this.combModel.SelectedIndex )
						{
							modelID = (int)this.modelIDs[this.combModel.SelectedIndex];
							LoadProductData(solID, caseID, modelID, strChart);
							if(this.combValue.SelectedIndex >= 0)
							{
								string strValue = (string)this.combValue.SelectedItem;
								AddSolutionChart(solID, caseID, modelID, strChart, strValue, false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A new case keeps the same models and reloads only the products and the chart. The chart
		/// type must already be selected.
		/// </summary>
		private void combCase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.combSolution.SelectedIndex >= 0 && this.solIDs.Count>this.combSolution.SelectedIndex && this.combChart.SelectedIndex >= 0)
			{
				int solID = (int)this.solIDs[this.combSolution.SelectedIndex];
				int caseID, modelID;
				string strChart = (string)this.combChart.SelectedItem;
				if(this.combCase.SelectedIndex>=0 && this.caseIDs.Count>this.combCase.SelectedIndex )
				{
					caseID = (int)this.caseIDs[this.combCase.SelectedIndex];
					if(this.combModel.SelectedIndex >= 0 && modelIDs.Count>this.combModel.SelectedIndex )
					{
						modelID = (int)this.modelIDs[this.combModel.SelectedIndex];
						LoadProductData(solID, caseID, modelID, strChart);
						if(this.combValue.SelectedIndex >= 0)
						{
							string strValue = (string)this.combValue.SelectedItem;
							AddSolutionChart(solID, caseID, modelID, strChart, strValue, false);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// A new model or depot reloads the products for that node and redraws.
		/// </summary>
		private void combModel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.combSolution.SelectedIndex >= 0 && this.solIDs.Count>this.combSolution.SelectedIndex && this.combChart.SelectedIndex >= 0)
			{
				int solID = (int)this.solIDs[this.combSolution.SelectedIndex];
				int caseID, modelID;
				string strChart = (string)this.combChart.SelectedItem;
				if(this.combCase.SelectedIndex>=0 && this.caseIDs.Count>this.combCase.SelectedIndex )
				{
					caseID = (int)this.caseIDs[this.combCase.SelectedIndex];
					if(this.combModel.SelectedIndex >= 0 && modelIDs.Count>this.combModel.SelectedIndex )
					{
						modelID = (int)this.modelIDs[this.combModel.SelectedIndex];
						LoadProductData(solID, caseID, modelID, strChart);
						if(this.combValue.SelectedIndex >= 0)
						{
							string strValue = (string)this.combValue.SelectedItem;
							AddSolutionChart(solID, caseID, modelID, strChart, strValue, false);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// A new chart type rebuilds the value list and the model list first, because both depend
		/// on the type, then the products and the chart.
		/// </summary>
		private void combChart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.combSolution.SelectedIndex >= 0 && this.solIDs.Count>this.combSolution.SelectedIndex && this.combChart.SelectedIndex >= 0)
			{
				int solID = (int)this.solIDs[this.combSolution.SelectedIndex];
				int caseID, modelID;
				string strChart = (string)this.combChart.SelectedItem;
				this.LoadChartValueData(strChart);
				LoadModelData((int)this.solIDs[this.combSolution.SelectedIndex], strChart);
				if(this.combCase.SelectedIndex>=0 && this.caseIDs.Count>this.combCase.SelectedIndex )
				{
					caseID = (int)this.caseIDs[this.combCase.SelectedIndex];
					if(this.combModel.SelectedIndex >= 0 && modelIDs.Count>this.combModel.SelectedIndex )
					{
						modelID = (int)this.modelIDs[this.combModel.SelectedIndex];
						LoadProductData(solID, caseID, modelID, strChart);
						if(this.combValue.SelectedIndex >= 0)
						{
							string strValue = (string)this.combValue.SelectedItem;
							AddSolutionChart(solID, caseID, modelID, strChart, strValue, false);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// A new value column usually finds the products cached, so only the chart is redrawn with
		/// the new column.
		/// </summary>
		private void combValue_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.combSolution.SelectedIndex >= 0 && this.solIDs.Count>this.combSolution.SelectedIndex && this.combChart.SelectedIndex >= 0)
			{
				int solID = (int)this.solIDs[this.combSolution.SelectedIndex];
				int caseID, modelID;
				string strChart = (string)this.combChart.SelectedItem;
				if(this.combCase.SelectedIndex>=0 && this.caseIDs.Count>this.combCase.SelectedIndex )
				{
					caseID = (int)this.caseIDs[this.combCase.SelectedIndex];
					if(this.combModel.SelectedIndex >= 0 && modelIDs.Count>this.combModel.SelectedIndex )
					{
						modelID = (int)this.modelIDs[this.combModel.SelectedIndex];
						LoadProductData(solID, caseID, modelID, strChart);
						if(this.combValue.SelectedIndex >= 0)
						{
							string strValue = (string)this.combValue.SelectedItem;
							AddSolutionChart(solID, caseID, modelID, strChart, strValue, false);
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Applies a checklist change. It enforces a single check for Blend Recipes and otherwise
		/// toggles a newly selected item, then rebuilds selectIDMap from the check marks and forces
		/// a redraw.
		/// </summary>
		private void chkLstProduct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int solID, caseID, modelID;
			string strChart = (string)this.combChart.SelectedItem;
			// Blend Recipes acts like a radio list, with only the selected item left checked.
			if(strChart == "Blend Recipes")
			{
				for (int i = 0; i < chkLstProduct.Items.Count; i++)
				{
					if(i != chkLstProduct.SelectedIndex)
						this.chkLstProduct.SetItemChecked(i, false);
					else
						this.chkLstProduct.SetItemChecked(i, true);
				}
			}
			else
			{
				// The check flips only when the selection moves to another item, so a repeat event
				// on the same index does not flip it back.
				if(this.prevSelectedIndex != chkLstProduct.SelectedIndex && chkLstProduct.SelectedIndex >= 0)
				{
					if(this.chkLstProduct.GetItemChecked(this.chkLstProduct.SelectedIndex))
						this.chkLstProduct.SetItemChecked(this.chkLstProduct.SelectedIndex, false);
					else
						this.chkLstProduct.SetItemChecked(this.chkLstProduct.SelectedIndex, true);

				}
			}
			// selectIDMap is rebuilt from scratch from the current check marks, using the sorted
			// streamIDArr.
			selectIDMap.Clear();
			for (int i = 0; i < chkLstProduct.Items.Count; i++)
			{
				// The length test stops an index past streamIDArr from being read.
				if(this.chkLstProduct.GetItemChecked(i) && this.streamIDArr.Length>i)
				{
					int streamID;
					streamID = this.streamIDArr[i];
					selectIDMap.Add(streamID, streamID);
				}
			}

			if(this.combSolution.SelectedIndex >= 0 && this.solIDs.Count>this.combSolution.SelectedIndex && this.combChart.SelectedIndex >= 0)
			{
				solID = (int)this.solIDs[this.combSolution.SelectedIndex];
				if(this.combCase.SelectedIndex>=0 && this.caseIDs.Count>this.combCase.SelectedIndex )
				{
					caseID = (int)this.caseIDs[this.combCase.SelectedIndex];
					if(this.combModel.SelectedIndex >= 0 && modelIDs.Count>this.combModel.SelectedIndex )
					{
						modelID = (int)this.modelIDs[this.combModel.SelectedIndex];
						if(this.combValue.SelectedIndex >= 0)
						{
							string strValue = (string)this.combValue.SelectedItem;
							// forUpdate is true because only the selection of products changed,
							// which the cache keys in AddSolutionChart do not cover.
							AddSolutionChart(solID, caseID, modelID, strChart, strValue, true);
						}
					}
				}
			}
			// Stored for the next event, so that it can tell whether the selection moved.
			this.prevSelectedIndex = this.chkLstProduct.SelectedIndex;
		}

		/// <summary>
		/// Opens another independent form on the same connection, factory and database path, with a
		/// zero parent handle. It reads its own tables when it loads.
		/// </summary>
		private void mnuFileNew_Click(object sender, System.EventArgs e)
		{
			FrmPPimsCharting frmDoc = new FrmPPimsCharting(this.dbConnection, this.dataObjectFactory, this.dbPath, IntPtr.Zero);
			frmDoc.Show();
		}

		/// <summary>
		/// Page setup, preview and printing are all handled by the chart control.
		/// </summary>
		private void mnuFilePageSetup_Click(object sender, System.EventArgs e)
		{
			sChartDisplay.PrintPageSetup();
		}

		private void mnuFilePrintPreview_Click(object sender, System.EventArgs e)
		{
			sChartDisplay.PrintPreview();
		}

		private void mnuFilePrint_Click(object sender, System.EventArgs e)
		{
			sChartDisplay.Print();
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void mnuChartNumOfItems_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The handlers for widths 4, 6, 8 and 10 repeat these steps with their own width.
		/// </summary>
		private void mnuChartBarWidth2_Click(object sender, System.EventArgs e)
		{
			ArrayList charts = sChartDisplay.GetCharts();
			// Acts only when exactly one chart is shown and its type is exactly ComboBlockChart,
			// so subclasses do not match. The width goes to the current chart and to
			// currentBarChartWidth, which a redraw takes its width from (6 when not above zero).
			if(charts.Count==1  && charts[0].GetType()==typeof(ComboBlockChart) )
			{
				ComboBlockChart chart = (ComboBlockChart)charts[0];
				chart.BlockWidth = 2;
				currentBarChartWidth = 2;
				this.sChartDisplay.Repaint();
			}
		}

		private void mnuChartBarWidth4_Click(object sender, System.EventArgs e)
		{
			ArrayList charts = sChartDisplay.GetCharts();
			if(charts.Count==1  && charts[0].GetType()==typeof(ComboBlockChart) )
			{
				ComboBlockChart chart = (ComboBlockChart)charts[0];
				chart.BlockWidth = 4; 
				currentBarChartWidth = 4;
				this.sChartDisplay.Repaint();
			}
		}

		private void mnuChartBarWidth8_Click(object sender, System.EventArgs e)
		{
			ArrayList charts = sChartDisplay.GetCharts();
			if(charts.Count==1  && charts[0].GetType()==typeof(ComboBlockChart) )
			{
				ComboBlockChart chart = (ComboBlockChart)charts[0];
				chart.BlockWidth = 8; 
				currentBarChartWidth = 8;
				this.sChartDisplay.Repaint();
			}
		}

		private void mnuChartBarWidth10_Click(object sender, System.EventArgs e)
		{
			ArrayList charts = sChartDisplay.GetCharts();
			if(charts.Count==1  && charts[0].GetType()==typeof(ComboBlockChart) )
			{
				ComboBlockChart chart = (ComboBlockChart)charts[0];
				chart.BlockWidth = 10; 
				currentBarChartWidth = 10;
				this.sChartDisplay.Repaint();
			}
		}

		private void mnuChartColorHatchStyle_Click(object sender, System.EventArgs e)
		{
			// Passes 0 to the chart control's hatch style change.
			this.sChartDisplay.Change2DBarChartHatch(0);
		}

		private void sChartDisplay_Load(object sender, System.EventArgs e)
		{
		
		}

		private void mnuChartBarWidth6_Click(object sender, System.EventArgs e)
		{
			ArrayList charts = sChartDisplay.GetCharts();
			if(charts.Count==1  && charts[0].GetType()==typeof(ComboBlockChart) )
			{
				ComboBlockChart chart = (ComboBlockChart)charts[0];
				chart.BlockWidth = 6;  
				currentBarChartWidth = 6;
				this.sChartDisplay.Repaint();
			}
		}

		/// <summary>
		/// Check All. Setting SelectedIndex may fire the handler and toggle the item. The forced
		/// check is then made with the handler detached, and the direct call finds
		/// prevSelectedIndex equal to i, so it does not toggle again; it rebuilds selectIDMap and
		/// redraws.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButton1.Checked == true)
			{
				for(int i = 0; i < chkLstProduct.Items.Count; i++)
				{
					this.chkLstProduct.SelectedIndex = i;
					this.chkLstProduct.SelectedIndexChanged -= new System.EventHandler(this.chkLstProduct_SelectedIndexChanged);
					this.chkLstProduct.SetItemChecked(i, true);
					this.chkLstProduct.SelectedIndexChanged += new System.EventHandler(this.chkLstProduct_SelectedIndexChanged);
					chkLstProduct_SelectedIndexChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Uncheck All visits only checked items, with the same steps as Check All: select, force
		/// the state, then call.
		/// </summary>
		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButton3.Checked == true)
			{
				for(int i = 0; i < chkLstProduct.Items.Count; i++)
				{
					if(this.chkLstProduct.GetItemChecked(i))
					{
						this.chkLstProduct.SelectedIndex = i;
						this.chkLstProduct.SelectedIndexChanged -= new System.EventHandler(this.chkLstProduct_SelectedIndexChanged);
						this.chkLstProduct.SetItemChecked(i, false);
						this.chkLstProduct.SelectedIndexChanged += new System.EventHandler(this.chkLstProduct_SelectedIndexChanged);
						chkLstProduct_SelectedIndexChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// Puts the buttons on Check All. When bSilent is true, both CheckedChanged handlers are
		/// detached around the change, so no check or uncheck loop runs. When it is false,
		/// radioButton1_CheckedChanged runs if the button actually changes, and checks every item
		/// and redraws.
		/// </summary>
		private void SetCheckAllRadioButton(bool bSilent)
		{
			if (bSilent)
			{
				this.radioButton1.CheckedChanged -= new System.EventHandler(this.radioButton1_CheckedChanged);
				this.radioButton1.Checked = true;
				this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
				this.radioButton3.CheckedChanged -= new System.EventHandler(this.radioButton3_CheckedChanged);
				this.radioButton3.Checked = false;
				this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			}
			else
			{
				this.radioButton1.Checked = true;
				this.radioButton3.Checked = false;
			}
		}

        /// <summary>
        /// On a new chart type the buttons are reset silently, in line with LoadProductData, which
        /// starts a new list with items checked. Both buttons are disabled for Blend Recipes, where
        /// only one item may be checked.
        /// </summary>
        private void combChart_SelectedValueChanged(object sender, EventArgs e)
        {

            if (this.chartValue != this.combChart.SelectedItem.ToString())
            {
                SetCheckAllRadioButton(true);
                this.chartValue = this.combChart.SelectedItem.ToString();
            }
            if (this.chartValue == "Blend Recipes")
            {
                this.radioButton1.Enabled = false;
                this.radioButton3.Enabled = false;
            }
            else
            {
                if (this.radioButton1.Enabled == false)
                {
                    this.radioButton1.Enabled = true;
                }
                if (this.radioButton3.Enabled == false)
                {
                    this.radioButton3.Enabled = true;
                }
            }
        }

        /// <summary>
        /// A new solution resets the buttons silently; the reloaded product list already starts
        /// checked.
        /// </summary>
        private void combSolution_SelectedValueChanged(object sender, EventArgs e)
        {
            if(this.solValue != this.combSolution.SelectedItem.ToString())
            {
                SetCheckAllRadioButton(true);
                this.solValue = this.combSolution.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// A new case resets the buttons silently, as for a new solution.
        /// </summary>
        private void combCase_SelectedValueChanged(object sender, EventArgs e)
        {
            if(this.caseValue != this.combCase.SelectedItem.ToString())
            {
                SetCheckAllRadioButton(true);
                this.caseValue = this.combCase.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// A new model or depot resets the buttons silently, as for a new solution.
        /// </summary>
        private void combModel_SelectedValueChanged(object sender, EventArgs e)
        {
            if(this.modelValue != this.combModel.SelectedItem.ToString())
            {
                SetCheckAllRadioButton(true);
                this.modelValue = this.combModel.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// A new value column resets without silencing, because the product list is kept from the
        /// cache. If Uncheck All was chosen, Check All then runs, checks every product and redraws.
        /// </summary>
        private void combValue_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.valueValue != this.combValue.SelectedItem.ToString())
            {
                SetCheckAllRadioButton(false);
                this.valueValue = this.combValue.SelectedItem.ToString();
            }
        }
	}
}
