/*
 * Builds the navigation tree for parametric analysis. Each solution in PrParametricAnalysis gets a
 * group. Under it, each parameter variable from PrParaObj gets a subgroup. Under that, each
 * distinct cross-product value gets one ParametricChartDataViewer, followed by one
 * ParaDisplayChartDataViewer for each distinct display id in PrDisplayResult with the same keys.
 * When the cross-product id is not -1, these viewers sit in an extra group labelled with the
 * cross-product variable and value. Hashtables keyed by id or value keep duplicates out. Missing
 * sources end quietly, while missing tables show a message only for the "Parametrics" option.
 */
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using AspenPimsDataSource;

namespace FeedstockRanging
{
	public class ParametricAnalysisGroup : DataViewCategoryGroup
	{
		public ParametricAnalysisGroup()
		{
			displayName = GetString("Parametric Analysis");
		}
		
	
		public override void SpawnChildren(string initShowOption)
		{			
			AbstractPimsDataSrc paraVarSrc = SolutionAnalysisDataSrcs.GetDataSource("PrParametricAnalysis");
			AbstractPimsDataSrc paraObjSrc = SolutionAnalysisDataSrcs.GetDataSource("PrParaObj");
			AbstractPimsDataSrc resultDisplaySrc = SolutionAnalysisDataSrcs.GetDataSource("PrDisplayResult");

			if (paraVarSrc == null || paraObjSrc == null || resultDisplaySrc == null)
			{
				return;
			}

			DataTable paraVarTable = paraVarSrc.GetDataTable();
			DataTable paraObjTable = paraObjSrc.GetDataTable();
			DataTable resultDisplayTable = resultDisplaySrc.GetDataTable();

			if (paraVarTable == null || paraObjTable == null || resultDisplayTable == null)
			{
				if (initShowOption == "Parametrics")
				{
					MessageBox.Show(Strings.DbTablesMissingForParametricPleaseUpdate);
				}
				return;
			}
			DataColumn solIDCol = paraVarTable.Columns["SolutionID"];
			DataColumn descCol = paraVarTable.Columns["Description"];
			DataColumn caseIDCol = paraVarTable.Columns["CaseID"];
			DataColumn caseDescCol = paraVarTable.Columns["CaseDescription"];
            DataColumn modelCol = paraVarTable.Columns["ModelName"];            
			// Holds the solution ids already given a group; 100 is only the starting capacity.
			Hashtable displayedTable = new Hashtable(100);

			string caseInfo = "";
			// These outlive the loop. The last solution group and last viewer created get focus at
			// the end.
			IDataViewCategory dataViewer = null;
			SolutionCaseGroup dirCaseGrp = null;
			SolutionCaseGroup dirCaseSubGrp = null;
			SolutionCaseGroup dirGroupGrp = null;
			DataColumn namecol = paraObjTable.Columns["Name"];
			DataColumn varIDCol = paraObjTable.Columns["VariableID"];
			DataColumn grpIDCol = paraObjTable.Columns["GroupID"];
			DataColumn xprodIDCol = paraObjTable.Columns["XprodID"];
			DataColumn xprodValueCol = paraObjTable.Columns["XprodValue"];
			DataColumn disNameCol = resultDisplayTable.Columns["Name"];
			DataColumn disIDCol = resultDisplayTable.Columns["DisplayID"];
			foreach (DataRow row in paraVarTable.Rows)
			{
				caseInfo = "";
				// Rows lacking a solution or case id are skipped entirely.
				if (!row.IsNull(solIDCol) && !row.IsNull(caseIDCol))
				{										
					int solID = (int)row[solIDCol];
					
					string description;
					if (!row.IsNull(descCol))
					{
						description = (string)row[descCol];
					}
					else
					{
						description = "";
					}
					int caseID = (int)row[caseIDCol];
					string caseDescription;
					if (!row.IsNull(caseDescCol))
					{
						caseDescription = (string)row[caseDescCol];
					}
					else
					{
						caseDescription = "";
					}
                    // caseInfo becomes the subtitle of every viewer for this row. For example,
                    // model M1, case description Base and description Run give "Model: M1; Base;
                    // Run".
                    if( !row.IsNull(modelCol))
                    {
                        caseInfo = "Model: " + (string)row[modelCol] + "; ";
                    }
					if (!row.IsNull(caseDescCol))
					{
						caseInfo += (string)row[caseDescCol] + "; ";
					}
					if (!row.IsNull(descCol))
					{
						caseInfo += (string)row[descCol];
					}
					// Only the first row for a solution builds its group, so later rows with the
					// same SolutionID but another CaseID add nothing. DBNull.ToString() yields an
					// empty string, so missing descriptions simply leave blanks in, for example,
					// "Case_3 Run Base".
					if (!displayedTable.ContainsKey(solID))
					{										
						string solDesc = "Case_" + row[caseIDCol].ToString() + " " + row[descCol].ToString() + " " + row[caseDescCol].ToString();
						displayedTable.Add(solID, solDesc);		
						
						dirCaseGrp = new SolutionCaseGroup(solID, solDesc);
						AddChild(dirCaseGrp);

						Hashtable displayedVar = new Hashtable();				

						
						// Sorting by VariableID then Name makes the first row per variable decide
						// that variable's subgroup label.
						DataRow[] rows = paraObjTable.Select("SolutionID="+ solID, "VariableID, Name");
						// Maps each variable id to the first name seen. Cross-product ids are
						// looked up here to label cross-product groups.
						Hashtable varNameTable = new Hashtable();
						foreach(DataRow objRow in rows)
						{
							if (!objRow.IsNull(namecol) && !objRow.IsNull(varIDCol))
							{
								int varID = (int)objRow[varIDCol];
								string varName = (string)objRow[namecol];
								if (!varNameTable.ContainsKey(varID))
								{
									varNameTable.Add(varID, varName);
								}
							}
						}
						foreach(DataRow objRow in rows)
						{	
							if (!objRow.IsNull(namecol) && !objRow.IsNull(varIDCol) 
								&& !objRow.IsNull(xprodIDCol) && !objRow.IsNull(xprodValueCol))
							{
								int varID = (int)objRow[varIDCol];
								string varName = (string)objRow[namecol];
								// cleanName stays free of the group suffix and becomes the
								// viewer's name, while the subgroup label gains " - Group n" when
								// the group is above zero.
								string cleanName = varName;
								int xprod = (int)objRow[xprodIDCol];

								if (!objRow.IsNull(grpIDCol))
								{
									int group = (int)objRow[grpIDCol];
									if (group > 0)
                                        varName += " - Group" + group.ToString();
								}
								if (!displayedVar.ContainsKey(varID))
								{							
									dirCaseSubGrp = new SolutionCaseGroup(solID, varName);
									dirCaseGrp.AddChild(dirCaseSubGrp);
									dirCaseSubGrp.IsOnFocus = true;
									displayedVar.Add(varID,varID);		
								
									// Only the XprodID of the first row for a variable is used
									// here, so all of that variable's viewers come from that one
									// cross-product id.
									DataRow[] xprodRows = paraObjTable.Select("SolutionID=" + solID + " AND VariableID="+ varID + 									
										" AND XprodID=" + xprod, "XprodValue");
								
									Hashtable displayedXprodVal = new Hashtable();
									foreach (DataRow xprodRow in xprodRows)
									{
										double xprodVal = (double)xprodRow[xprodValueCol];
										if (!displayedXprodVal.ContainsKey(xprodVal))
										{
											dataViewer = new ParametricChartDataViewer(solID, varID, xprod, xprodVal, cleanName);
											dataViewer.SubTitle = caseInfo;											
											
											if (xprod != -1)
											{
												// The label reads, for example, "CRUDE = 1.5". A
												// variable id missing from varNameTable concatenates
												// as empty, giving " = 1.5".
												string xprodName = (string)varNameTable[xprod] + " = " + xprodVal.ToString();
												dirGroupGrp = new SolutionCaseGroup(xprodName);
												dirCaseSubGrp.AddChild(dirGroupGrp);
												dirGroupGrp.AddChild(dataViewer);
											}
											else
											{
												dirCaseSubGrp.AddChild(dataViewer);
											}
											displayedXprodVal.Add(xprodVal, xprodVal);
											// The value is formatted the same way as in the
											// viewers' own filters, so the tree lists the same
											// display rows they will chart.
											DataRow[] disRows = resultDisplayTable.Select("SolutionID="+ solID + 											
                                                " AND VariableID=" + varID + " AND XprodID=" + xprod + 
												" AND XprodValue=" + xprodVal.ToString("G",System.Globalization.CultureInfo.InvariantCulture),"DisplayID");
											Hashtable displayedDis = new Hashtable();	
											foreach (DataRow disRow in disRows)
											{
												if (!disRow.IsNull(disNameCol) && !disRow.IsNull(disIDCol))
												{
													int disID = (int)disRow[disIDCol];
													string disName = (string)disRow[disNameCol];
													if (!displayedDis.ContainsKey(disID))
													{
														// Each display viewer goes into the same parent as
														// the base viewer for this cross-product value.
														dataViewer = new ParaDisplayChartDataViewer(solID, varID, xprod, xprodVal, disID, disName);
														dataViewer.SubTitle = caseInfo;																												
														if (xprod != -1)
														{
															dirGroupGrp.AddChild(dataViewer);	
														}
														else
														{
															dirCaseSubGrp.AddChild(dataViewer);					
														}
														displayedDis.Add(disID,disID);
													}
												}
											}
										} 
									} 
								} 
							} 
						} 
					} 
				} 
			} 
			// Focus moves to the last group and viewer only when this group itself has focus.
			if (dirCaseGrp != null && IsOnFocus)
			{
				dirCaseGrp.IsOnFocus = true;
				if (dataViewer != null)
				{
					dataViewer.IsOnFocus = true;					
				}
			}
		}
	}
}
