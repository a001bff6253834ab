/*
 * Opens a results database over OLE DB and passes the connection to WinForms views or Excel
 * writers, and the class is exposed to COM. Each entry point builds a connection string from
 * DatabasePath, or uses DatabaseConnection when that is non-empty. It then creates a fresh factory
 * and connection in the shared fields, opens the connection, hands it on and closes it in a
 * finally block. Show and ShowInFrame remember the option and the form they created, so the print
 * methods act on the form from the most recent show call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;
using PPimsCharting;
using AspenPimsDataSource;
namespace FeedstockRanging
{	
	/// <summary>
	/// The fixed Guid gives COM clients a stable class identity, and ClassInterfaceType.None means
	/// COM callers reach the members only through IFeedstockRangingAnalyzer.
	/// </summary>
	[Guid("f313c2b7-0e96-4ccc-bdb4-507f83999b45")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]

	public class FeedstockRangingAnalyzer : IFeedstockRangingAnalyzer, IDisposable
	{
		#region Class member variables
		/// <summary>
		/// Only the feedstock branches of Show and ShowInFrame assign this, and the print methods
		/// skip their call while it is null.
		/// </summary>
		protected FrmFeedstockMain feedstockMainForm;
		protected FrmPPimsCharting frmPPimsCharting;
		protected string databasePath;
		/// <summary>
		/// While this is empty, the Jet string built from databasePath is used; any non-empty value
		/// replaces that string whole, though databasePath is still passed to the forms and
		/// writers.
		/// </summary>
		protected string databaseConnection = String.Empty;
		/// <summary>
		/// Holds the option from the last Show or ShowInFrame call, and the print methods test it
		/// before touching the form.
		/// </summary>
		protected string showOption;
		protected bool databasePathReset = true;
		protected PurchaseDataSrc purchaseDataSrc;
		/// <summary>
		/// Each show or export call replaces this, so CloseConnection only reaches the most recent
		/// connection.
		/// </summary>
		protected IDbConnection dbConnection;
		protected OleDbDataObjectFactory oleDbDataObjectFactory;
		#endregion
		public FeedstockRangingAnalyzer()
		 {
		   	}
		#region Properties
		public string DatabasePath
		{
			get { return databasePath;}
			set 
            {
                databasePath = value;
                databasePathReset = true;
            }
		}
        public string DatabaseConnection
        {
            get { return databaseConnection; }
            set
            {
                databaseConnection = value;
            }
        }
		#endregion
		/// <summary>
		/// Six option names open the feedstock form and "PPIMSCharting" opens the chart form. Any
		/// other string only stores showOption and returns without opening anything.
		/// </summary>
		public void Show(string showOption, bool showAllAOResults)
		{
            // For example, a databasePath of results.mdb gives
            // "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=results.mdb".
            string localDbConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databasePath;
            if (!String.IsNullOrEmpty(databaseConnection))
            {
                localDbConnection = databaseConnection;
            }
			this.showOption = showOption;
			if (showOption == "Feedstock" || showOption == "Product" || showOption == "Capacity" 
				|| showOption == "Parametrics" || showOption == "GoalProgramming" || showOption == "ShortcutDistillation")
			{
				oleDbDataObjectFactory = new OleDbDataObjectFactory();
				dbConnection = oleDbDataObjectFactory.CreateDbConnection(localDbConnection);
				// Open comes before the try, so an open failure reaches the caller with no form
				// created and nothing to close.
				dbConnection.Open();
				try
				{
					// IntPtr.Zero goes where ShowInFrame passes the caller's parent window.
					feedstockMainForm = new FrmFeedstockMain(dbConnection, oleDbDataObjectFactory, databasePath, IntPtr.Zero, showOption, showAllAOResults);
					feedstockMainForm.FormTitle = databasePath;
					feedstockMainForm.Show();
				}
				finally
				{
					// The connection is closed as soon as the form is shown, or has failed, but the
					// connection object is kept in dbConnection, and CloseConnection checks whether
					// it is still open.
					dbConnection.Close();
				}
			}
			else if (showOption == "PPIMSCharting")
			{
				oleDbDataObjectFactory = new OleDbDataObjectFactory();
				dbConnection = oleDbDataObjectFactory.CreateDbConnection(localDbConnection);
				dbConnection.Open();
				try
				{
					frmPPimsCharting = new FrmPPimsCharting(dbConnection, oleDbDataObjectFactory, databasePath, IntPtr.Zero);
					frmPPimsCharting.Show();
				}
				finally
				{
					dbConnection.Close();
				}
			}
		}
        /// <summary>
        /// Works like Show but passes the parent window to the form and returns the form's Handle.
        /// It also accepts "Feedstock Basket Reduction", which Show does not, and returns
        /// IntPtr.Zero for any unrecognised option.
        /// </summary>
        public IntPtr ShowInFrame(string showOption, bool showAllAOResults, IntPtr parent)
        {
            string localDbConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databasePath;
            if (!String.IsNullOrEmpty(databaseConnection))
            {
                localDbConnection = databaseConnection;
            }
            this.showOption = showOption;
            if (showOption == "Feedstock" || showOption == "Product" || showOption == "Capacity" || showOption == "Feedstock Basket Reduction"
                || showOption == "Parametrics" || showOption == "GoalProgramming" || showOption == "ShortcutDistillation")
            {
                oleDbDataObjectFactory = new OleDbDataObjectFactory();
                dbConnection = oleDbDataObjectFactory.CreateDbConnection(localDbConnection);
                // Unlike the charting branch below, a failure to open here is not caught and goes
                // to the caller.
                dbConnection.Open();
                try
                {
                    feedstockMainForm = new FrmFeedstockMain(dbConnection, oleDbDataObjectFactory, databasePath, parent, showOption, showAllAOResults);
                    feedstockMainForm.FormTitle = databasePath;
                    feedstockMainForm.Show();
                }
                finally
                {
                    dbConnection.Close();
                }
                // The handle is read after the finally block; if building or showing the form
                // threw, that exception has already left the method.
                return feedstockMainForm.Handle;
            }
            else if (showOption == "PPIMSCharting")
            {
                // Opening sits inside its own try here, so a failed open shows a message built
                // from the FailedToOpenDatabase resource and the exception text, then returns
                // IntPtr.Zero.
                try
                {
                    oleDbDataObjectFactory = new OleDbDataObjectFactory();
                    dbConnection = oleDbDataObjectFactory.CreateDbConnection(localDbConnection);
                    dbConnection.Open();
                }
                catch (Exception exception)
                {
                    string error = String.Format(global::FeedstockRanging.Properties.Resources.FailedToOpenDatabase, exception.Message);
                    MessageBox.Show(error);
                    return IntPtr.Zero;
                }
                try
                {
                    frmPPimsCharting = new FrmPPimsCharting(dbConnection, oleDbDataObjectFactory, databasePath, parent);
                    frmPPimsCharting.Show();
                }
                catch
                {
                    // Any failure while building or showing the chart closes whatever form the
                    // field holds and returns IntPtr.Zero. The finally below still runs on that
                    // return.
                    if (frmPPimsCharting != null)
                    {
                        frmPPimsCharting.Close();
                    }
                    return IntPtr.Zero;
                }
                finally
                {
                    dbConnection.Close();
                }
                return frmPPimsCharting.Handle;
            }

            return IntPtr.Zero;
        }
        /// <summary>
        /// solID, caseID and outputExt go unchanged to the writer, and modelName goes to its
        /// constructor.
        /// </summary>
        public void OutputParametricsDataToExcelSheet(int solID, int caseID, string modelName, string outputExt)
        {
            string localDbConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databasePath;
            if (!String.IsNullOrEmpty(databaseConnection))
            {
                localDbConnection = databaseConnection;
            }
            oleDbDataObjectFactory = new OleDbDataObjectFactory();
            dbConnection = oleDbDataObjectFactory.CreateDbConnection(localDbConnection);
            dbConnection.Open();

            // The writer is built before the try, so if its constructor throws, the connection
            // stays open until CloseConnection or Dispose.
            ParametricsExcelWriting excelWriter = new ParametricsExcelWriting(dbConnection, oleDbDataObjectFactory, databasePath, modelName);

            // The connection is closed whether or not the export throws.
            try
            {
                excelWriter.OutputToExcelSheet(solID, caseID, outputExt);
            }
            finally
            {
                dbConnection.Close();
            }
        }
        /// <summary>
        /// The state check makes this a no-op when a method's finally block has already closed the
        /// connection. It also sets databasePathReset back to true, as the DatabasePath setter
        /// does.
        /// </summary>
        public void CloseConnection()
        {
            if (dbConnection != null && dbConnection.State == ConnectionState.Open)
            {
                dbConnection.Close();
            }
            databasePathReset = true;
        }

        /// <summary>
        /// Acts only for the same six options that open the feedstock form; "Feedstock Basket
        /// Reduction", "PPIMSCharting" and unknown options do nothing here.
        /// </summary>
        public void Print()
        {
            if (showOption == "Feedstock" || showOption == "Product" || showOption == "Capacity" || showOption == "Parametrics"
                || showOption == "GoalProgramming" || showOption == "ShortcutDistillation")
            {
                if (feedstockMainForm != null)
                {
                    feedstockMainForm.Print();
                }
            }
        }
        /// <summary>
        /// Uses the same six-option test and null check as Print.
        /// </summary>
        public void PrintPreview()
        {
            if (showOption == "Feedstock" || showOption == "Product" || showOption == "Capacity" || showOption == "Parametrics"
                || showOption == "GoalProgramming" || showOption == "ShortcutDistillation")
            {
                if (feedstockMainForm != null)
                {
                    feedstockMainForm.PrintPreview();
                }
            }

        }
        /// <summary>
        /// Uses the same six-option test and null check as Print.
        /// </summary>
        public void PrintPageSetup()
        {
            if (showOption == "Feedstock" || showOption == "Product" || showOption == "Capacity" || showOption == "Parametrics"
                ||showOption == "GoalProgramming" || showOption=="ShortcutDistillation")
            {
                if (feedstockMainForm != null)
                {
                    feedstockMainForm.PrintPageSetup();
                }
            }
        }
        /// <summary>
        /// Only the stored connection is closed; forms created by Show or ShowInFrame are not
        /// closed or disposed here.
        /// </summary>
        public void Dispose()
        {
            this.CloseConnection();
        }
        /// <summary>
        /// Follows the same pattern as the parametrics export, with the writer built before the
        /// try.
        /// </summary>
        public void OutputGoalProgrammingDataToExcelSheet(int solID, int caseID, string modelName, string outputExt)
        {
            string localDbConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databasePath;
            if (!String.IsNullOrEmpty(databaseConnection))
            {
                localDbConnection = databaseConnection;
            }
            oleDbDataObjectFactory = new OleDbDataObjectFactory();
            dbConnection = oleDbDataObjectFactory.CreateDbConnection(localDbConnection);
            dbConnection.Open();

            GoalProgrammingExcelWriting excelWriter = new GoalProgrammingExcelWriting(dbConnection, oleDbDataObjectFactory, databasePath, modelName);

            try
            {
                excelWriter.OutputGoalToExcelSheet(solID, caseID, outputExt);
            }
            finally
            {
                dbConnection.Close();
            }
        }
        /// <summary>
        /// rangeType is passed through unchanged to the writer with the solution, case and
        /// extension values.
        /// </summary>
        public void OutputRangingDataToExcelSheet(int solID, int caseID, string modelName, string outputExt, int rangeType)
        {
            string localDbConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + databasePath;
            if (!String.IsNullOrEmpty(databaseConnection))
            {
                localDbConnection = databaseConnection;
            }
            oleDbDataObjectFactory = new OleDbDataObjectFactory();
            dbConnection = oleDbDataObjectFactory.CreateDbConnection(localDbConnection);
            dbConnection.Open();

            RangeAnalysisExcelWriting excelWriter = new RangeAnalysisExcelWriting(dbConnection, oleDbDataObjectFactory, databasePath, modelName);

            try
            {
                excelWriter.OutputToExcelSheet(solID, caseID, outputExt, rangeType);
            }
            finally
            {
                dbConnection.Close();
            }
        }
	}
}
