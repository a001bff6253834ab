// Stand-in for the host's AspenPimsDataSource library. The host's results database is a Jet/Access
// file, which has no engine here; these classes hand on to SQLite through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace AspenPimsDataSource
{
    /// <summary>Creates the connections and commands the data sources run on.</summary>
    public abstract class AbsractDataObjectFactory
    {
    }

    /// <summary>
    /// Takes the Jet OLE DB connection string the program builds and opens the file named by its
    /// Data Source with SQLite. A file that does not exist fails to open, as it would with Jet.
    /// </summary>
    public class OleDbDataObjectFactory : AbsractDataObjectFactory
    {
        public IDbConnection CreateDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            return new SqliteConnection("Data Source=" + builder["Data Source"] + ";FailIfMissing=True");
        }

        public IDbCommand CreateDbCommand(string commandText, IDbConnection connection)
        {
            return new SqliteCommand(commandText, (SqliteConnection)connection);
        }
    }

    /// <summary>
    /// One table of the results database: ReadData runs GetSelectSQL() into a DataSet table named
    /// GetTableName(). A failed read sets readDataFailed and leaves GetDataTable() null.
    /// </summary>
    public abstract class AbstractPimsDataSrc
    {
        protected AbsractDataObjectFactory dataObjectFactory;
        protected IDbConnection dbConnection;
        protected bool getLatestResults;
        protected bool readDataFailed;
        private DataSet dataSet = new DataSet();

        protected AbstractPimsDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection)
        {
            this.dataObjectFactory = dataObjectFactory;
            this.dbConnection = dbConnection;
        }

        protected AbstractPimsDataSrc(AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection, bool getLatestResults)
            : this(dataObjectFactory, dbConnection)
        {
            this.getLatestResults = getLatestResults;
        }

        public abstract string GetSelectSQL();

        public abstract string GetTableName();

        public virtual void ReadData()
        {
            dataSet = new DataSet();
            readDataFailed = false;
            try
            {
                // Fill opens a closed connection and closes it again.
                SqliteDataAdapter adapter = new SqliteDataAdapter(GetSelectSQL(), (SqliteConnection)dbConnection);
                adapter.Fill(dataSet, GetTableName());
            }
            catch (DbException)
            {
                readDataFailed = true;
                dataSet = new DataSet();
            }
        }

        public DataTable GetDataTable()
        {
            return dataSet.Tables[GetTableName()];
        }

        public DataSet GetDataSet()
        {
            return dataSet;
        }
    }
}
