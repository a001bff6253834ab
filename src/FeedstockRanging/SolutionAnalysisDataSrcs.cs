/*
 * Keeps one shared, static table of data sources keyed by each source's GetTableName value. Adding
 * a source whose name is already present is ignored, so the first registration wins. A lookup by
 * an unknown name returns null.
 */
using System.Collections;
using System.Windows.Forms;

using AspenPimsDataSource;

//***************************************************************
//
//  SolutionAnalysisDataSrcs Class
//  This class serves to return indexed data source object.
//
//**********************************************************************************
namespace FeedstockRanging
{
    public class SolutionAnalysisDataSrcs
    {
        static private Hashtable dataSrcList = new Hashtable ();

        private SolutionAnalysisDataSrcs()
        {}
        //-----------------------
        static public void AddDataSource (AbstractPimsDataSrc dataSrc)
        {
            if (!dataSrcList.ContainsKey (dataSrc.GetTableName()))
                dataSrcList.Add (dataSrc.GetTableName(), dataSrc);
        }
        //-----------------------
        static public AbstractPimsDataSrc GetDataSource (string tableName)
        {
            if (dataSrcList.ContainsKey (tableName))
                return (AbstractPimsDataSrc)(dataSrcList[tableName]);
            else
                return null;
        }
    }  // end public class SolutionAnalysisDataSrcs
}
