using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using AspenPimsDataSource;

//****************************************
//
// CutQualityDataViewer.cs
//
//  Contains the CutQualityDataViewer class.
//  Views a table of cut qualities.
//
//****************************************

namespace FeedstockRanging
{
	/// <summary>
	/// CutQualityDataViewer views a table of cut qualities.
	/// </summary>
	public class CutQualityDataViewer: AbstractTableDataViewer
	{
		protected int solID = -1;
		protected int unitID = -1;
		protected int caseID = -1;

		/// <summary>
		/// Creates a CutQualityDataViewer
		/// </summary>
		/// <param name="solID">solution id</param>
		/// <param name="caseID">current case id</param>
		/// <param name="unitID">unit id</param>
		public CutQualityDataViewer( int solID, int caseID, int unitID )
		{
			this.solID = solID;
			this.unitID = unitID;
			this.caseID = caseID;
			displayName = GetString("Cut Qualities");
		}

		/// <summary>
		/// Views a table of cut qualities.
		/// </summary>
		/// <param name="viewControl">the control that used to view data</param>
		public override void ViewData( Control viewControl )
		{
			try
			{
				AbstractPimsDataSrc cdataSrc, qdataSrc, rdataSrc;

				cdataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCut");
				qdataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdQuality");
				rdataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCutQuality");

				DataTable cTbl = cdataSrc.GetDataTable();
				DataTable qTbl = qdataSrc.GetDataTable();
				DataTable rTbl = rdataSrc.GetDataTable();

				// Prepare needed columns
				DataColumn cNameCol = cTbl.Columns["ReportTag"];
				DataColumn cOrderCol = cTbl.Columns["ReportOrder"];
				DataColumn qNameCol = qTbl.Columns["ReportTag"];
				DataColumn qOrderCol = qTbl.Columns["ReportOrder"];
				DataColumn qTestCol = qTbl.Columns["AstmTest"];
				DataColumn rCutCol = rTbl.Columns["CutID"];
				DataColumn rQualityCol = rTbl.Columns["QualityID"];
				DataColumn rCalcCol = rTbl.Columns["CalcValue"];
				DataColumn rTestCol = rTbl.Columns["TestValue"];
						
				// Get cut quality non-temperature rows 
				DataRow[] rdata = rTbl.Select( "SolutionID=" + solID
					+ " AND UnitID=" + unitID + " AND IsTemperature=0" );

				// Go through the data and find unique cuts and qualities to
				// create headers. Use hashtables to store cuts/qualities and
				// orders found. The keys are cut/quality ID's and values are
				// order numbers.
				Hashtable qualityList = new Hashtable();
				Hashtable cutList = new Hashtable();
				foreach ( DataRow row in rdata )
				{
					if ( !row.IsNull(rCutCol) && !row.IsNull(rQualityCol) &&
						!row.IsNull(rCalcCol) && !row.IsNull(rTestCol) )
					{
						int qualityID = (int)row[rQualityCol];
						int cutID = (int)row[rCutCol];
						
						if ( !qualityList.ContainsKey(qualityID))
						{
							// The Find key order (solution, case, quality) must match the primary
							// key of the quality table.
							DataRow qRow = qTbl.Rows.Find(
								new object[] { solID, caseID, qualityID} );
							// A quality or cut without a report order is left out of the grid
							// entirely.
							if ( qRow != null && !qRow.IsNull(qOrderCol) )
							{
								// ReportOrder is stored as a short, so the cast must go through
								// short before widening to int.
								int qOrder = (short)qRow[qOrderCol];
								qualityList.Add( qualityID, qOrder );							
							}
						}
	
						if ( !cutList.ContainsKey(cutID))
						{
							DataRow cRow = cTbl.Rows.Find(
								new object[] { solID, caseID, unitID, cutID} );
							if ( cRow != null && !cRow.IsNull(cOrderCol) )
							{
								int cOrder = (short)cRow[cOrderCol];
								cutList.Add( cutID, cOrder );
							}
						}
					}
				}

				// Convert the hashtables to arrays and sort them
				// according to order
				int[] qualityIDList = new int[qualityList.Count];
				qualityList.Keys.CopyTo( qualityIDList, 0 );
				int[] qualityOrderList = new int[qualityList.Count];
				qualityList.Values.CopyTo( qualityOrderList, 0 );
				// Sorting the order array also reorders the ID array, so headers follow
				// ReportOrder rather than hashtable order.
				Array.Sort( qualityOrderList, qualityIDList );
				
				int[] cutIDList = new int[cutList.Count];
				cutList.Keys.CopyTo( cutIDList, 0 );
				int[] cutOrderList = new int[cutList.Count];
				cutList.Values.CopyTo( cutOrderList, 0 );
				Array.Sort( cutOrderList, cutIDList );

				// start writing
				StartWriting();

				// Write html header
				WriteHeader();

				// Write first title
				WriteTableTitle();

				// Write table start tag
				WriteTableStart();

				// Write headers line1
				WriteTableRowStart( true );

				// Write corner cell
				WriteTableCellStart( true, true, 1, 1, TableCellAlignment.Left );
				WriteText( GetString( "Cut") );
				WriteTableCellEnd();

				// Write quality header cells
				foreach ( int qualityID in qualityIDList )
				{
					DataRow qRow = qTbl.Rows.Find(
						new object[] { solID, caseID, qualityID} );
					
					string name = "";

					// This assumes Find succeeds. Every ID in the list was found with the same key
					// when the lists were built.
					if ( !qRow.IsNull(qNameCol) )
						name = (string)qRow["ReportTag"];

					// Each quality header spans two columns, one for Test and one for Calc.
					WriteTableCellStart( true, true, 1, 2, TableCellAlignment.Center );
					WriteText( name );
					WriteTableCellEnd();
				}
				
				// Write end of line1
				WriteTableRowEnd();

				// Write line2

				bool hasErr1 = false;
                 bool hasErr2 = false;
                    
				// Write column names for second row
				WriteTableRowStart( true );

				WriteTableCellStart( true, true, 1, 1, TableCellAlignment.Left );	//(These two lines are just a blank space.)
				WriteTableCellEnd();

				for ( int i=0; i<qualityIDList.Length; i++ )						
				{
					WriteTableCellStart( true, true, 1, 1, TableCellAlignment.Right );
					WriteText( GetString("Test") );
					WriteTableCellEnd();

					WriteTableCellStart( true, true, 1, 1, TableCellAlignment.Right );
					WriteText( GetString("Calc") );
					WriteTableCellEnd();
				}

				// Write end of line2
				WriteTableRowEnd();

				// Write cut quality rows

				foreach ( int cutID in cutIDList )
				{
					DataRow cRow = cTbl.Rows.Find(
						new object[] { solID, caseID, unitID, cutID} );

					string name = "";

					if ( !cRow.IsNull(cNameCol) )
						name = (string)cRow[cNameCol];

					// Write begin of the row
					WriteTableRowStart( false );

					// Write cut name
					WriteTableCellStart( false, true, 1, 1, TableCellAlignment.Left );
					WriteText(name);	//This goes into the first column, with header "CUT"
					WriteTableCellEnd();
					
					foreach ( int qualityID in qualityIDList )
					{
						DataRow row = rTbl.Rows.Find(
							new object[] { solID, caseID, unitID, cutID, qualityID} );

						// A missing cut/quality pair, or a missing value, writes empty cells, so
						// the rest of that row stays under its headers.
						if ( row != null )
						{
							DataRow qRow = qTbl.Rows.Find(
								new object[] { solID, caseID, qualityID} );

							int errNo = -1;

							// Check if the value is outside of test limits
							if ( qRow != null && !qRow.IsNull(qTestCol) && !row.IsNull(rTestCol) && !row.IsNull(rCalcCol) )
							{
								double test = (double)row[rTestCol];
								double repeat = (double)qRow[qTestCol];
								double calc = (double)row[rCalcCol];

								// Example: with test 10 and repeatability 0.5, calc 11.6 is beyond
								// 3x (8.5 to 11.5) and gets errNo 1. Calc 10.7 is only beyond 1x
								// (9.5 to 10.5) and gets errNo 0.
								if ( calc < (test - 3*repeat) || calc > (test + 3*repeat) )
								{
									errNo = 1;
                                    hasErr2 = true;
								}
								else if ( calc < (test - repeat) || calc > (test + repeat) )
								{
									errNo = 0;
                                    hasErr1 = true;
								}
							}

							// test data
							WriteTableCellStart( false, false, 1, 1, TableCellAlignment.Right );
							if ( !row.IsNull(rTestCol) )
								WriteDecimal( (double)row[rTestCol], 4);
							WriteTableCellEnd();

							// calculated data with warning
							WriteTableCellStart( false, false, 1, 1, TableCellAlignment.Right, errNo );
							if ( !row.IsNull(rCalcCol) )
								WriteDecimal( (double)row[rCalcCol], 4 );
							WriteTableCellEnd();
						}
						else
						{
							WriteTableCellStart( false, false, 1, 1, TableCellAlignment.Right );
							WriteTableCellEnd();
							WriteTableCellStart( false, false, 1, 1, TableCellAlignment.Right );
							WriteTableCellEnd();
						}
					}

					// Write the end of the row
					WriteTableRowEnd();
				}
				
				// Write warnings if exceeds tolerance
                if (hasErr1)
                {
                    WriteTableRowStart(false);

                    // The warning cell spans all quality columns plus the cut-name column.
                    WriteTableCellStart(false, false, 1, qualityIDList.Length*2+1,
                        TableCellAlignment.Left, 0);
                    WriteText( GetString("Outside Test Limits") );
                    WriteTableCellEnd();

                    WriteTableRowEnd();
                 }

                if (hasErr2)
                {
                    WriteTableRowStart(false);

                    WriteTableCellStart(false, false, 1, qualityIDList.Length*2+1,
                        TableCellAlignment.Left, 1);
                    WriteText( GetString("Far Outside Test Limits") );
                    WriteTableCellEnd();

                    WriteTableRowEnd();
              }

				// Write table end tag
				WriteTableEnd();
			
				// Write html foot
				WriteFooter();

				// Finalize
				EndWriting();

				// Navigate web browser to see table
				axWebBrowser.Navigate( htmlPath, false );

			}
			catch ( Exception e )
			{
				// Closes the output before rethrowing, so a partial file is not left open. The
				// original exception is kept only as text in the new message.
				EndWriting();
				string msg = "Exception caught: " + e.ToString();
				throw new Exception( msg );
			}
		}
    }
}
