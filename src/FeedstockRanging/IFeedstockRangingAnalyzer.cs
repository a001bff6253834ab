using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FeedstockRanging
{
    /// <summary>
    /// Summary description for IFeedstockRangingAnalyzer.
    /// </summary>
    [GuidAttribute("23521db5-e3a5-4aca-8da3-ebdc0cda07c3")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeedstockRangingAnalyzer
    {
        #region properties
        String DatabasePath
        {
            get;
            set;
        }
        /// <summary>
        /// string that will be used to connect to the database
        /// </summary>
        String DatabaseConnection
        {
            get;
            set;
        }
        #endregion

        #region functions
        /// <summary>
        /// Releases the database connection set through DatabaseConnection.
        /// </summary>
        void CloseConnection();
        /// <summary>
        /// This function will show the solution menu and all the solution option menu 
        /// </summary>
        void Show(String showOption, Boolean showAllAOResults);
        /// <summary>
        /// Like Show, but hosted in the given parent window; the return is a window handle.
        /// </summary>
        IntPtr ShowInFrame(String showOption, bool showAllAOResults, IntPtr parent);
        void Print();
        void PrintPreview();
        void PrintPageSetup();
        #endregion
        #region Output Data to Excel
        void OutputParametricsDataToExcelSheet(Int32 solID, Int32 caseID, String modelName, String outputExt);
        void OutputGoalProgrammingDataToExcelSheet(Int32 solID, Int32 caseID, String modelName, String outputExt);
        /// <summary>
        /// rangeType picks the ranging output type; solID and caseID pick the solution and case.
        /// </summary>
        void OutputRangingDataToExcelSheet(Int32 solID, Int32 caseID, String modelName, String outputExt, int rangeType);
        #endregion
    }
}
