/*
 * Builds the shortcut distillation branch of the analysis tree from three data sources registered
 * in SolutionAnalysisDataSrcs under PrShortcutDistill, PrScdUnit and PrScdCut. SpawnChildren walks
 * the case rows and adds one SolutionCaseGroup per solution ID. Under each of these it adds one
 * group per unit row, and each unit group holds five chart viewers plus a "Cut TBP Curves" group
 * with one viewer per cut row. HtmlFilePath must be assigned before SpawnChildren, because its
 * value is copied into three of the viewers as they are built. If this group has focus when the
 * tree is built, focus passes on to the last case group and the last viewer created.
 */
using System;
using System.Data;
using System.Collections;


using AspenPimsDataSource;

using SimpleCharting;

//**********************************************************************************
//
//  ShortCutDistillGroup Class
//  This class is a data viewer node 
//  which is derived from DataViewCategoryGroup class and it serves small but important 
//  part in the Analysis Workspace list
//
//**********************************************************************************
namespace FeedstockRanging
{
    /// <summary>
    /// Tree node whose children are made only when SpawnChildren runs. It holds no rows itself;
    /// every child is built from the data source tables at that time.
    /// </summary>
    public class ShortCutDistillGroup : DataViewCategoryGroup
    {
        /// <summary>
        /// Passed on to the calibrated parameters, cut quality and crude mix viewers when children
        /// are built, so it must be set before SpawnChildren runs.
        /// </summary>
        string htmlPath;

        /// <summary>
        /// The display name goes through GetString, so the label shown may be a translated form of
        /// "Shortcut Distillation".
        /// </summary>
        public ShortCutDistillGroup()
            : base()
        {
            this.displayName = GetString("Shortcut Distillation");
        }
        //=================================================
        public string HtmlFilePath
        {
            get { return htmlPath; }
            set { htmlPath = value; }
        }
        //=================================================
        public override void SpawnChildren(string initShowOption)
        {
            // All three sources are fetched by table name from the shared registry, so they must
            // have been added with SolutionAnalysisDataSrcs.AddDataSource before this method is
            // called.
            AbstractPimsDataSrc scdDataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrShortcutDistill");
            AbstractPimsDataSrc scdUnitDataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdUnit");
            AbstractPimsDataSrc scdCutDataSrc = SolutionAnalysisDataSrcs.GetDataSource("PrScdCut");
            DataTable scdDataTable = scdDataSrc.GetDataTable();
            DataTable scdUnitDataTable = scdUnitDataSrc.GetDataTable();
            DataTable scdCutDataTable = scdCutDataSrc.GetDataTable();
            // The case, unit and cut tables are all used further down.
            if (scdDataTable == null || scdUnitDataTable == null || scdCutDataTable == null)
            {
                // The message box appears only when the tree is opened directly on this option.
                // For any other option the method returns silently and the group stays empty.
                if (initShowOption == "ShortcutDistillation")
                {
                    System.Windows.Forms.MessageBox.Show(Strings.DbTablesMissingForSCDPleaseUpdate);
                }
                return;
            }
            DataColumn solIDColumn, solDescripColumn, caseIDColumn, caseDescripColumn, modelNameColumn;
            solIDColumn = scdDataTable.Columns["SolutionID"];
            solDescripColumn = scdDataTable.Columns["Description"];
            caseIDColumn = scdDataTable.Columns["CaseID"];
            caseDescripColumn = scdDataTable.Columns["CaseDescription"];
            modelNameColumn = scdDataTable.Columns["ModelName"];

            DataColumn unitIDColumnUnit, unitTagColumnUnit, unitDescripColumnUnit;
            unitIDColumnUnit = scdUnitDataTable.Columns["UnitID"];
            unitTagColumnUnit = scdUnitDataTable.Columns["Tag"];
            unitDescripColumnUnit = scdUnitDataTable.Columns["Description"];

            DataColumn cutIDColumn, reportTagColumn;
            cutIDColumn = scdCutDataTable.Columns["CutID"];
            reportTagColumn = scdCutDataTable.Columns["ReportTag"];

            int iSolID, iCaseID, iUnitID, iCutID;
            string sSolDescrip, sCaseDescrip, sCaseTag, sUnitTag;

            // Maps solution ID to the case tag already built for it, so each solution ID produces
            // a single case subtree.
            Hashtable caseIDMap = new System.Collections.Hashtable(100);
            // Declared outside the loop and cleared for each row.
            string caseBasicInfo = "";
            IDataViewCategory dataViewer = null;
            SolutionCaseGroup solutionCase = null;
            SolutionCaseGroup caseForUnit = null;
            SolutionCaseGroup caseForCut = null;
            foreach (DataRow row in scdDataTable.Rows)
            {
                // Rows missing a solution or case ID are skipped entirely.
                if (!row.IsNull(solIDColumn) && !row.IsNull(caseIDColumn))
                {
                    caseBasicInfo = "";
                    iSolID = (int)row[solIDColumn];
                    if (!row.IsNull(solDescripColumn))
                        sSolDescrip = (string)row[solDescripColumn];
                    else
                        sSolDescrip = "";
                    iCaseID = (int)row[caseIDColumn];
                    if (!row.IsNull(caseDescripColumn))
                        sCaseDescrip = (string)row[caseDescripColumn];
                    else
                        sCaseDescrip = "";

                    // Builds the subtitle shared by every viewer from this row, skipping null
                    // parts. For example, model X, case description Y and solution description Z
                    // give "Model: X; Y; Z".
                    if (!row.IsNull(modelNameColumn))
                        caseBasicInfo = "Model: " + (string)row[modelNameColumn] + "; ";
                    if (!row.IsNull(caseDescripColumn))
                        caseBasicInfo = caseBasicInfo + (string)row[caseDescripColumn] + "; ";
                    if (!row.IsNull(solDescripColumn))
                        caseBasicInfo = caseBasicInfo + (string)row[solDescripColumn];

                    // Only the first row for a given solution ID builds a subtree. A later row
                    // with the same solution ID but another case ID adds nothing, so units for
                    // that case do not appear.
                    if (!caseIDMap.ContainsKey(iSolID))
                    {
                        // DBNull.ToString() yields an empty string, so null descriptions leave
                        // only spaces. For example, case 3 with descriptions S and C gives "Case_3
                        // S C".
                        sCaseTag = "Case_" + row[caseIDColumn].ToString() + " " +
                            row[solDescripColumn].ToString() + " " +
                            row[caseDescripColumn].ToString();
                        caseIDMap.Add(iSolID, sCaseTag);
                        solutionCase = new SolutionCaseGroup(iSolID, sCaseTag);
                        this.AddChild(solutionCase);

                        // The filter string is built from the two integers. It selects the unit
                        // rows for this exact solution and case.
                        DataRow[] rowsForUnit = scdUnitDataTable.Select("SolutionID=" + iSolID + " AND CaseID=" + iCaseID);
                        foreach (DataRow rowUnit in rowsForUnit)
                        {
                            // A unit row needs both an ID and a tag; otherwise it gets no group
                            // and no viewers.
                            if (!rowUnit.IsNull(unitIDColumnUnit) && !rowUnit.IsNull(unitTagColumnUnit))
                            {
                                iUnitID = (int)rowUnit[unitIDColumnUnit];
                                sUnitTag = (string)rowUnit[unitTagColumnUnit];
                                caseForUnit = new SolutionCaseGroup(iUnitID, sUnitTag);
                                solutionCase.AddChild(caseForUnit);

                                // The calibrated parameters, cut quality and crude mix viewers are
                                // keyed by solution, case and unit, and they receive the HTML
                                // path. The two TBP curve viewers below are keyed only by solution
                                // and unit.
                                dataViewer = new CalibratedParametersDataViewer(iSolID, iCaseID, iUnitID);
                                dataViewer.SubTitle = caseBasicInfo;
                                ((CalibratedParametersDataViewer)dataViewer).HtmlFilePath = htmlPath;
                                // The unit name falls back to the tag when the unit has no
                                // description.
                                if (rowUnit.IsNull(unitDescripColumnUnit))
                                    ((CalibratedParametersDataViewer)dataViewer).UnitName = (string)rowUnit[unitTagColumnUnit];
                                else
                                    ((CalibratedParametersDataViewer)dataViewer).UnitName = (string)rowUnit[unitDescripColumnUnit];
                                caseForUnit.AddChild(dataViewer);

                                dataViewer = new CutQualityDataViewer(iSolID, iCaseID, iUnitID);
                                dataViewer.SubTitle = caseBasicInfo;
                                ((CutQualityDataViewer)dataViewer).HtmlFilePath = htmlPath;
                                caseForUnit.AddChild(dataViewer);

                                dataViewer = new CrudeMixDataViewer(iSolID, iCaseID, iUnitID);
                                dataViewer.SubTitle = caseBasicInfo;
                                ((CrudeMixDataViewer)dataViewer).HtmlFilePath = htmlPath;
                                caseForUnit.AddChild(dataViewer);

                                dataViewer = new CrudeTBPCurveDataViewer(iSolID, iUnitID);
                                dataViewer.SubTitle = caseBasicInfo;
                                caseForUnit.AddChild(dataViewer);

                                dataViewer = new CutTBPDistrCurveDataView(iSolID, iUnitID);
                                dataViewer.SubTitle = caseBasicInfo;
                                caseForUnit.AddChild(dataViewer);

                                // A single cut group is made per unit, and it carries the solution
                                // ID rather than the unit ID.
                                caseForCut = new SolutionCaseGroup(iSolID, GetString("Cut TBP Curves"));
                                caseForUnit.AddChild(caseForCut);

                                // Cut rows are filtered by solution and unit only, not by case.
                                DataRow[] rowsForCut = scdCutDataTable.Select("SolutionID=" + iSolID + " AND UnitID=" + iUnitID);
                                foreach (DataRow rowCut in rowsForCut)
                                {
                                    if (!rowCut.IsNull(cutIDColumn) && !rowCut.IsNull(reportTagColumn))
                                    {
                                        iCutID = (int)rowCut[cutIDColumn];
                                        dataViewer = new CutTBPCurveDataViewer(iSolID, iCaseID, iUnitID, iCutID);
                                        // Each cut viewer is labelled with its report tag, not
                                        // with a generated name.
                                        dataViewer.DisplayName = (string)rowCut[reportTagColumn];
                                        dataViewer.SubTitle = caseBasicInfo;
                                        caseForCut.AddChild(dataViewer);
                                    }
                                }  // end foreach (DataRow rowCut in rowsForCut)
                            }
                        }  // end foreach (DataRow rowUnit in rowsForUnit)
                    }  // if (!caseIDMap.ContainsKey(iSolID))
                }  //end if (!row.IsNull(solIDColumn) && !row.IsNull(caseIDColumn)) 
            }  // end foreach (DataRow row in scdDataTable.Rows)
            // After the loop, solutionCase and dataViewer still refer to the last case group and
            // the last viewer created. Focus moves to them only when this group itself has focus.
            if (solutionCase != null)
            {
                if (this.IsOnFocus)
                {
                    solutionCase.IsOnFocus = true;
                    if (dataViewer != null)
                        dataViewer.IsOnFocus = true;
                }
            }
        }  // end public override void SpawnChildren(string initShowOption)
    }  // end public class ShortCutDistillGroup : DataViewCategoryGroup
}  // end namespace FeedstockRanging
