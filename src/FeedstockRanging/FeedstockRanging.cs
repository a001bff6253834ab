/*
 * Holds three kinds of code: a resource class that fetches localized text by key, a set of data
 * sources for the shortcut distillation tables, and a static holder for the shared chart setting.
 * The resource class creates its ResourceManager on first use and looks up every string property
 * with the culture that was last set. Each data source extends AbstractPimsDataSrc and supplies a
 * SELECT statement and a table name. Its ReadData first runs the base read, then reads the filled
 * DataTable and gives it a composite primary key, unless the read failed. SettingHandle keeps one
 * ChartSetting for the whole application; CloneSetting resets its chart arrays to defaults and
 * then copies in the values of a given setting.
 */
using System;
using System.Data;
using System.Text;
using AspenPimsDataSource;
using SimpleCharting;
using System.Reflection;

namespace FeedstockRanging {
    #region Strings
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal partial class Strings {
        /// <summary>
        /// Cached manager; it stays null until the ResourceManager getter first runs, and that
        /// instance is reused for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture used for every lookup. While it is null, ResourceManager.GetString falls back to
        /// the current thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created lazily on first access, so nothing is loaded until a string is actually
                // asked for.
                if ((resourceMan == null)) {
                    // The base name must match the embedded resource name in the assembly that
                    // holds Strings; if nothing matches, GetString throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeedstockRanging.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so setting it changes every later lookup made through this
            // class, from any caller; setting null again restores the thread's UI culture.
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        /// Each property passes a key equal to its own name; GetString returns null when the
        /// resource set has no entry for that key.
        /// </summary>
        internal static string Activity {
            get {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }
        internal static string Allactivitiesarezero {
            get {
                return ResourceManager.GetString("Allactivitiesarezero", resourceCulture);
            }
        }
        internal static string AllocationDistribution {
            get {
                return ResourceManager.GetString("AllocationDistribution", resourceCulture);
            }
        }
        internal static string Cannotdeleterecords {
            get {
                return ResourceManager.GetString("Cannotdeleterecords", resourceCulture);
            }
        }
        internal static string CaseIDError {
            get {
                return ResourceManager.GetString("CaseIDError", resourceCulture);
            }
        }
        internal static string CaseIDshouldnotbeover999 {
            get {
                return ResourceManager.GetString("CaseIDshouldnotbeover999", resourceCulture);
            }
        }
        internal static string Cases {
            get {
                return ResourceManager.GetString("Cases", resourceCulture);
            }
        }
        internal static string Cost {
            get {
                return ResourceManager.GetString("Cost", resourceCulture);
            }
        }
        internal static string DatabaseTablesMissingForFBR {
            get {
                return ResourceManager.GetString("DatabaseTablesMissingForFBR", resourceCulture);
            }
        }
        internal static string DatabaseviolatesdataIntegrity {
            get {
                return ResourceManager.GetString("DatabaseviolatesdataIntegrity", resourceCulture);
            }
        }
        internal static string DbTablesMissingForGPPleaseUpdate {
            get {
                return ResourceManager.GetString("DbTablesMissingForGPPleaseUpdate", resourceCulture);
            }
        }
        internal static string DbTablesMissingForParametricPleaseUpdate {
            get {
                return ResourceManager.GetString("DbTablesMissingForParametricPleaseUpdate", resourceCulture);
            }
        }
        internal static string DbTablesMissingForRangingPleaseUpdate {
            get {
                return ResourceManager.GetString("DbTablesMissingForRangingPleaseUpdate", resourceCulture);
            }
        }
        internal static string DbTablesMissingForSCDPleaseUpdate {
            get {
                return ResourceManager.GetString("DbTablesMissingForSCDPleaseUpdate", resourceCulture);
            }
        }
        internal static string ErrorDisplayingMenu {
            get {
                return ResourceManager.GetString("ErrorDisplayingMenu", resourceCulture);
            }
        }
        internal static string Exceptioncaught {
            get {
                return ResourceManager.GetString("Exceptioncaught", resourceCulture);
            }
        }
        internal static string FailedToOpenDBPleaseVerify {
            get {
                return ResourceManager.GetString("FailedToOpenDBPleaseVerify", resourceCulture);
            }
        }
        internal static string FeedstockBasketReduction {
            get {
                return ResourceManager.GetString("FeedstockBasketReduction", resourceCulture);
            }
        }
        internal static string FeedstockUsage {
            get {
                return ResourceManager.GetString("FeedstockUsage", resourceCulture);
            }
        }
        internal static string FlexibilityIndex {
            get {
                return ResourceManager.GetString("FlexibilityIndex", resourceCulture);
            }
        }
        internal static string GoalProgrammingDisplayResults {
            get {
                return ResourceManager.GetString("GoalProgrammingDisplayResults", resourceCulture);
            }
        }
        internal static string GoalProgrammingResults {
            get {
                return ResourceManager.GetString("GoalProgrammingResults", resourceCulture);
            }
        }
        internal static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        internal static string Indices {
            get {
                return ResourceManager.GetString("Indices", resourceCulture);
            }
        }
        internal static string InvalidInputExc {
            get {
                return ResourceManager.GetString("InvalidInputExc", resourceCulture);
            }
        }
        internal static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        internal static string NoChart {
            get {
                return ResourceManager.GetString("NoChart", resourceCulture);
            }
        }
        internal static string NotYetImplemented {
            get {
                return ResourceManager.GetString("NotYetImplemented", resourceCulture);
            }
        }
        internal static string ParametricAnalysis {
            get {
                return ResourceManager.GetString("ParametricAnalysis", resourceCulture);
            }
        }
        internal static string PercentageofBaseCase {
            get {
                return ResourceManager.GetString("PercentageofBaseCase", resourceCulture);
            }
        }
        internal static string PleasecallCreateViewControlfirst {
            get {
                return ResourceManager.GetString("PleasecallCreateViewControlfirst", resourceCulture);
            }
        }
        internal static string PleasecallsetHtmlFilePathfirst {
            get {
                return ResourceManager.GetString("PleasecallsetHtmlFilePathfirst", resourceCulture);
            }
        }
        internal static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        internal static string RangingDisplayValues {
            get {
                return ResourceManager.GetString("RangingDisplayValues", resourceCulture);
            }
        }
        internal static string RelativeQuantityDistilled {
            get {
                return ResourceManager.GetString("RelativeQuantityDistilled", resourceCulture);
            }
        }
        internal static string RepeatabilityMaximum {
            get {
                return ResourceManager.GetString("RepeatabilityMaximum", resourceCulture);
            }
        }
        internal static string RepeatabilityMinimum {
            get {
                return ResourceManager.GetString("RepeatabilityMinimum", resourceCulture);
            }
        }
        internal static string TBPTemperature {
            get {
                return ResourceManager.GetString("TBPTemperature", resourceCulture);
            }
        }
        internal static string TestRunData {
            get {
                return ResourceManager.GetString("TestRunData", resourceCulture);
            }
        }
        internal static string TooManyDisplayVariables {
            get {
                return ResourceManager.GetString("TooManyDisplayVariables", resourceCulture);
            }
        }
        internal static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        internal static string UtilityIndex {
            get {
                return ResourceManager.GetString("UtilityIndex", resourceCulture);
            }
        }
        internal static string Zoomratecannotbelessthanorequalzero {
            get {
                return ResourceManager.GetString("Zoomratecannotbelessthanorequalzero", resourceCulture);
            }
        }
    }
    #endregion

    /// <summary>
    /// Loads PrScdCharge rows sorted by SequenceID, keyed by SolutionID, CaseID, UnitID and
    /// SequenceID, so one solution, case and unit can hold many sequence rows.
    /// </summary>
    public class ScdChargeDataSrc : AbstractPimsDataSrc {
        public ScdChargeDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            // 512 is only the starting capacity; the builder grows if the statement is longer.
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdCharge.SolutionID, PrScdCharge.CaseID, PrScdCharge.UnitID,");
            // Each appended fragment starts with a space so that column names stay separated once
            // the pieces are joined.
            sql.Append(" PrScdCharge.SequenceID, PrScdCharge.Tag, PrScdCharge.TestValue, PrScdCharge.CalcValue,");
            // The ORDER BY sorts the rows as they are loaded; it does not make SequenceID unique.
            // Uniqueness comes from the key that ReadData sets later.
            sql.Append(" PrScdCharge.AstmTest FROM PrScdCharge ORDER BY PrScdCharge.SequenceID");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrScdCharge";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            // The base read must come first, because the table read below only exists and holds
            // rows after it has run.
            base.ReadData();

            // When the base read has failed, the method returns early and the table gets no
            // primary key, so callers must not rely on key lookups in that case.
            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            // The array length must equal the number of key columns assigned below; a slot left
            // unassigned would stay null.
            DataColumn[] dataColumns = new DataColumn[4];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["UnitID"];
            dataColumns[3] = dataTable.Columns["SequenceID"];
            // Setting PrimaryKey also adds a unique constraint, so loaded rows that repeat a key
            // combination make this assignment throw. It also enables Rows.Find, with the values
            // given in the same order, e.g. Find(new object[] { solutionId, caseId, unitId,
            // sequenceId }).
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// Loads cut control rows (activity with minimum and maximum values) keyed down to CutID and
    /// QualityID. There is no ORDER BY, so the row order is whatever the database returns.
    /// </summary>
    public class ScdCutControlDataSrc : AbstractPimsDataSrc {
        public ScdCutControlDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdCutControl.SolutionID, PrScdCutControl.CaseID, PrScdCutControl.UnitID,");
            sql.Append(" PrScdCutControl.CutID, PrScdCutControl.QualityID, PrScdCutControl.Activity,");
            // MinValue and MaxValue are read as stored; nothing here checks that the minimum is
            // below the maximum.
            sql.Append(" PrScdCutControl.MinValue, PrScdCutControl.MaxValue FROM PrScdCutControl");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrScdCutControl";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            // Five key columns: one row per quality within each cut of a unit, solution and case.
            DataColumn[] dataColumns = new DataColumn[5];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["UnitID"];
            dataColumns[3] = dataTable.Columns["CutID"];
            dataColumns[4] = dataTable.Columns["QualityID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// Loads cut rows sorted by ReportOrder and keyed by SolutionID, CaseID, UnitID and CutID.
    /// </summary>
    public class ScdCutDataSrc : AbstractPimsDataSrc {
        public ScdCutDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdCut.SolutionID, PrScdCut.CaseID, PrScdCut.UnitID, PrScdCut.CutID,");
            sql.Append(" PrScdCut.ReportTag, PrScdCut.Description, PrScdCut.SITOP, PrScdCut.SIBTM, PrScdCut.ECPINT,");
            // Sorting by ReportOrder rather than by CutID gives the table its display order; the
            // key still identifies rows by CutID.
            sql.Append(" PrScdCut.ReportOrder FROM PrScdCut ORDER BY PrScdCut.ReportOrder");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrScdCut";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            DataColumn[] dataColumns = new DataColumn[4];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["UnitID"];
            dataColumns[3] = dataTable.Columns["CutID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// Loads the cut quality values together with the descriptive quality columns from
    /// PrScdQuality, sorted by the quality temperature.
    /// </summary>
    public class ScdCutQualDataSrc : AbstractPimsDataSrc {
        public ScdCutQualDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdCutQuality.SolutionID, PrScdCutQuality.CaseID, PrScdCutQuality.UnitID,");
            sql.Append(" PrScdCutQuality.CutID, PrScdCutQuality.QualityID, PrScdCutQuality.TestValue,");
            // IsTemperature, Temperature and AstmTest come from PrScdQuality; the remaining
            // columns come from PrScdCutQuality.
            sql.Append(" PrScdCutQuality.CalcValue, PrScdQuality.IsTemperature, PrScdQuality.Temperature, PrScdQuality.AstmTest");
            // The RIGHT JOIN keeps every PrScdCutQuality row. A row with no matching PrScdQuality
            // entry still appears, and its IsTemperature, Temperature and AstmTest values are
            // null.
            sql.Append(" FROM PrScdQuality RIGHT JOIN PrScdCutQuality ON (PrScdCutQuality.SolutionID=PrScdQuality.SolutionID)");
            // The match uses SolutionID, CaseID and QualityID but not UnitID, because PrScdQuality
            // rows are keyed per solution and case only (see ScdQualityDataSrc).
            sql.Append(" AND (PrScdCutQuality.CaseID=PrScdQuality.CaseID) AND (PrScdCutQuality.QualityID=PrScdQuality.QualityID)");
            sql.Append(" ORDER BY PrScdQuality.Temperature");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            // The returned name is the right-hand table of the join, whose own columns make up the
            // primary key set in ReadData.
            return "PrScdCutQuality";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            // The key uses only PrScdCutQuality columns, so the joined quality columns can repeat
            // freely across rows.
            DataColumn[] dataColumns = new DataColumn[5];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["UnitID"];
            dataColumns[3] = dataTable.Columns["CutID"];
            dataColumns[4] = dataTable.Columns["QualityID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// Loads the TBP points of each cut in SequenceID order, keyed by unit, cut and sequence within
    /// solution and case.
    /// </summary>
    public class ScdCutTbpDataSrc : AbstractPimsDataSrc {
        public ScdCutTbpDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdCutTbp.SolutionID, PrScdCutTbp.CaseID, PrScdCutTbp.UnitID, PrScdCutTbp.CutID,");
            // Estimated is loaded beside each Tbp value; nothing here filters or changes rows by
            // it.
            sql.Append(" PrScdCutTbp.SequenceID, PrScdCutTbp.Tbp, PrScdCutTbp.Estimated FROM PrScdCutTbp ORDER BY PrScdCutTbp.SequenceID");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrScdCutTbp";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            // Five key columns: SequenceID numbers the points inside one cut of one unit.
            DataColumn[] dataColumns = new DataColumn[5];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["UnitID"];
            dataColumns[3] = dataTable.Columns["CutID"];
            dataColumns[4] = dataTable.Columns["SequenceID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// Loads quality definitions in ReportOrder, keyed per solution and case without a unit, so
    /// every unit and cut shares the same quality rows.
    /// </summary>
    public class ScdQualityDataSrc : AbstractPimsDataSrc {
        public ScdQualityDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdQuality.SolutionID, PrScdQuality.CaseID, PrScdQuality.QualityID, PrScdQuality.ReportTag,");
            sql.Append(" PrScdQuality.Description, PrScdQuality.IsTemperature, PrScdQuality.Temperature, PrScdQuality.IsEfficiency,");
            sql.Append(" PrScdQuality.ReportOrder, PrScdQuality.AstmTest FROM PrScdQuality ORDER BY PrScdQuality.ReportOrder");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrScdQuality";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            // Three key columns: a QualityID may appear only once per SolutionID and CaseID.
            DataColumn[] dataColumns = new DataColumn[3];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["QualityID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// Loads unit rows in ReportOrder, one row per UnitID within each solution and case.
    /// </summary>
    public class ScdUnitDataSrc : AbstractPimsDataSrc {
        public ScdUnitDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdUnit.SolutionID, PrScdUnit.CaseID, PrScdUnit.UnitID, PrScdUnit.Tag,");
            sql.Append(" PrScdUnit.Description, PrScdUnit.ReportOrder FROM PrScdUnit ORDER BY PrScdUnit.ReportOrder");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrScdUnit";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            DataColumn[] dataColumns = new DataColumn[3];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["UnitID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// Loads the TBP points of each whole unit in SequenceID order, with the Estimated and
    /// Reconstituted columns, keyed down to SequenceID.
    /// </summary>
    public class ScdUnitTbpDataSrc : AbstractPimsDataSrc {
        public ScdUnitTbpDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScdUnitTbp.SolutionID, PrScdUnitTbp.CaseID, PrScdUnitTbp.UnitID,");
            sql.Append(" PrScdUnitTbp.SequenceID, PrScdUnitTbp.Tbp, PrScdUnitTbp.Estimated,");
            sql.Append(" PrScdUnitTbp.Reconstituted FROM PrScdUnitTbp ORDER BY PrScdUnitTbp.SequenceID");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrScdUnitTbp";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            // Four key columns: unlike the cut TBP table, there is no CutID level here.
            DataColumn[] dataColumns = new DataColumn[4];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataColumns[2] = dataTable.Columns["UnitID"];
            dataColumns[3] = dataTable.Columns["SequenceID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }

    /// <summary>
    /// This class sets the default ChartSetting 
    /// </summary>
    public class SettingHandle {
        /// <summary>
        /// The private constructor leaves only the static members as the way to use this class.
        /// </summary>
        private SettingHandle() {
        }
        /// <summary>
        /// One instance is shared by every user of this class; it is created when the class is
        /// first used.
        /// </summary>
        private static ChartSetting feedStockFormSetting = new ChartSetting();

        /// <summary>
        /// Assigning replaces the shared instance. CloneSetting then writes into whichever instance
        /// is current at the time of the call.
        /// </summary>
        public static ChartSetting FeedStockFormSetting {
            set { feedStockFormSetting = value; }
            get { return feedStockFormSetting; }
        }

        /// <summary>
        /// Copies the five scalar options, then allocates new arrays of length CHART_OPTION.COUNT
        /// and fills them with defaults. Whatever entries mySetting supplies overwrite those
        /// defaults, and entries it leaves out keep their default values.
        /// </summary>
        public static void CloneSetting(ChartSetting mySetting) {
            feedStockFormSetting.ChartZoomRate = mySetting.ChartZoomRate;
            feedStockFormSetting.AutoDecimal = mySetting.AutoDecimal;
            feedStockFormSetting.ShowDataLabelOption = mySetting.ShowDataLabelOption;
            feedStockFormSetting.DecimalPoints = mySetting.DecimalPoints;
            feedStockFormSetting.NumberOfScroll = mySetting.NumberOfScroll;
            // New arrays are allocated on every call, so earlier contents are dropped, and the
            // shared setting never holds the same outer array objects as mySetting.
            feedStockFormSetting.LegendOptionList = new LegendOptionType[(int)CHART_OPTION.COUNT];
            feedStockFormSetting.PrinterLegendOptionList = new LegendOptionType[(int)CHART_OPTION.COUNT];
            feedStockFormSetting.BarChartBlockWidths = new int[(int)CHART_OPTION.COUNT];
            feedStockFormSetting.LineChartLineWidths = new int[(int)CHART_OPTION.COUNT];
            feedStockFormSetting.BarchartHatchPattern2D = new HatchPattern2D[(int)CHART_OPTION.COUNT][];
            feedStockFormSetting.ShowBorders = new bool[(int)CHART_OPTION.COUNT];
            // The defaults are written to indices 0 to 9 one by one, so CHART_OPTION.COUNT must be
            // at least 10 or these writes throw IndexOutOfRangeException.
            feedStockFormSetting.LegendOptionList[0] = LegendOptionType.LOTTop;
            feedStockFormSetting.LegendOptionList[1] = LegendOptionType.LOTBottom;
            feedStockFormSetting.LegendOptionList[2] = LegendOptionType.LOTLeft;
            feedStockFormSetting.LegendOptionList[3] = LegendOptionType.LOTBottom;
            feedStockFormSetting.LegendOptionList[4] = LegendOptionType.LOTBottom;
            feedStockFormSetting.LegendOptionList[5] = LegendOptionType.LOTBottom;
            feedStockFormSetting.LegendOptionList[6] = LegendOptionType.LOTLeft;
            feedStockFormSetting.LegendOptionList[7] = LegendOptionType.LOTTop;
            feedStockFormSetting.LegendOptionList[8] = LegendOptionType.LOTBottom;
            feedStockFormSetting.LegendOptionList[9] = LegendOptionType.LOTBottom;

            // A newly allocated bool array already holds false in every slot, so every border
            // entry ends false here unless mySetting overrides it.
            feedStockFormSetting.ShowBorders[0] = false;
            feedStockFormSetting.ShowBorders[1] = false;
            feedStockFormSetting.ShowBorders[2] = false;
            feedStockFormSetting.ShowBorders[3] = false;
            feedStockFormSetting.ShowBorders[5] = false;
            feedStockFormSetting.ShowBorders[6] = false;
            feedStockFormSetting.ShowBorders[7] = false;
            feedStockFormSetting.ShowBorders[8] = false;
            feedStockFormSetting.ShowBorders[9] = false;
            // Every chart option prints its legend on the right by default, whatever its on-screen
            // legend position is.
            for (int i = 0; i < (int)CHART_OPTION.COUNT; i++) {
                feedStockFormSetting.PrinterLegendOptionList[i] = LegendOptionType.LOTRight;
            }
            // The default bar block width is 4 for each of the ten chart options.
            feedStockFormSetting.BarChartBlockWidths[0] = 4;
            feedStockFormSetting.BarChartBlockWidths[1] = 4;
            feedStockFormSetting.BarChartBlockWidths[2] = 4;
            feedStockFormSetting.BarChartBlockWidths[3] = 4;
            feedStockFormSetting.BarChartBlockWidths[5] = 4;
            feedStockFormSetting.BarChartBlockWidths[4] = 4;
            feedStockFormSetting.BarChartBlockWidths[6] = 4;
            feedStockFormSetting.BarChartBlockWidths[7] = 4;
            feedStockFormSetting.BarChartBlockWidths[8] = 4;
            feedStockFormSetting.BarChartBlockWidths[9] = 4;

            // The default line width is 1 for each of the ten chart options.
            feedStockFormSetting.LineChartLineWidths[0] = 1;
            feedStockFormSetting.LineChartLineWidths[1] = 1;
            feedStockFormSetting.LineChartLineWidths[2] = 1;
            feedStockFormSetting.LineChartLineWidths[3] = 1;
            feedStockFormSetting.LineChartLineWidths[4] = 1;
            feedStockFormSetting.LineChartLineWidths[5] = 1;
            feedStockFormSetting.LineChartLineWidths[6] = 1;
            feedStockFormSetting.LineChartLineWidths[7] = 1;
            feedStockFormSetting.LineChartLineWidths[8] = 1;
            feedStockFormSetting.LineChartLineWidths[9] = 1;

            // A null source list keeps all the defaults. A shorter list replaces only its leading
            // entries: a source with 3 legend options overrides indices 0 to 2 and leaves 3 to 9
            // at their defaults. A list longer than COUNT throws IndexOutOfRangeException.
            if (mySetting.LegendOptionList != null) {
                for (int i = 0; i < mySetting.LegendOptionList.Length; i++) {
                    feedStockFormSetting.LegendOptionList[i] = mySetting.LegendOptionList[i];
                }
            }

            if (mySetting.PrinterLegendOptionList != null) {
                for (int i = 0; i < mySetting.PrinterLegendOptionList.Length; i++) {
                    feedStockFormSetting.PrinterLegendOptionList[i] = mySetting.PrinterLegendOptionList[i];
                }
            }

            // Same element-by-element rule as the legend lists: only indices the source provides
            // are replaced.
            if (mySetting.BarChartBlockWidths != null) {
                for (int i = 0; i < mySetting.BarChartBlockWidths.Length; i++) {
                    feedStockFormSetting.BarChartBlockWidths[i] = mySetting.BarChartBlockWidths[i];
                }
            }

            if (mySetting.LineChartLineWidths != null) {
                for (int i = 0; i < mySetting.LineChartLineWidths.Length; i++) {
                    feedStockFormSetting.LineChartLineWidths[i] = mySetting.LineChartLineWidths[i];
                }
            }

            // Hatch patterns get no defaults, so their entries stay null unless the source
            // supplies them. The inner arrays are copied by reference, so they are shared with
            // mySetting.
            if (mySetting.BarchartHatchPattern2D != null) {
                for (int i = 0; i < mySetting.BarchartHatchPattern2D.Length; i++) {
                    feedStockFormSetting.BarchartHatchPattern2D[i] = mySetting.BarchartHatchPattern2D[i];
                }
            }

            // Border flags follow the same partial-copy rule, so a short source leaves the
            // trailing entries false.
            if (mySetting.ShowBorders != null) {
                for (int i = 0; i < mySetting.ShowBorders.Length; i++) {
                    feedStockFormSetting.ShowBorders[i] = mySetting.ShowBorders[i];
                }
            }
        }
    }

    /// <summary>
    /// Loads each solution and case from PrScd together with the Tag of its temperature type,
    /// sorted by SolutionID and then CaseID.
    /// </summary>
    public class ShortcutDistillDataSrc : AbstractPimsDataSrc {
        public ShortcutDistillDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection) : base(dataObjectFactory, dbConnection) {
        }

        /// <summary>
        /// Define sql select statement for this database table
        /// The key fields should be defined as first fields(s) for this table
        /// </summary>
        public override string GetSelectSQL() {
            StringBuilder sql = new StringBuilder(512);

            sql.Append("SELECT PrScd.SolutionID, PrScd.CaseID, PrScd.Description, PrScd.CaseDescription,");
            // Listing both tables with a WHERE condition acts as an inner join: a PrScd row whose
            // TempTypeID has no match in PrScdTempType is left out of the result.
            sql.Append(" PrScd.ModelName, PrScd.TempTypeID, PrScdTempType.Tag FROM PrScd, PrScdTempType");
            sql.Append(" WHERE PrScd.TempTypeID=PrScdTempType.TempTypeID ORDER BY ");
            sql.Append(" PrScd.SolutionID, PrScd.CaseID");

            return sql.ToString();
        }

        /// <summary>
        /// get the database table name
        /// </summary>
        /// <returns>return the table name for update the database</returns>
        public override string GetTableName() {
            return "PrShortcutDistill";
        }

        /// <summary>
        /// Read the data into the DataTable protect variable
        /// </summary>
        public override void ReadData() {
            base.ReadData();

            if (readDataFailed == true) {
                return;
            }
            //
            // Set the Primary key
            //
            DataTable dataTable;

            dataTable = base.GetDataTable();
            // Two key columns: each SolutionID and CaseID pair must occur only once among the
            // joined rows.
            DataColumn[] dataColumns = new DataColumn[2];
            dataColumns[0] = dataTable.Columns["SolutionID"];
            dataColumns[1] = dataTable.Columns["CaseID"];
            dataTable.PrimaryKey = dataColumns;
        }
    }
}
