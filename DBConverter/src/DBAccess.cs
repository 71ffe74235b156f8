using System.Data;
using System.Data.Odbc;

namespace DBConverter
{
    /// <summary>
    /// Reads the DB-2004 database through an ODBC data source.
    /// </summary>
    internal class DBAccess
    {
        OdbcConnection m_Connection;

        /// <summary>
        /// Opens the ODBC data source named dsn.
        /// </summary>
        public void Connect(string dsn)
        {
            Disconnect();
            m_Connection = new OdbcConnection("DSN=" + dsn);
            m_Connection.Open();
        }

        /// <summary>
        /// Runs a query and returns its rows, with the column types the driver reports.
        /// </summary>
        public DataTable ExecuteSql(string sql)
        {
            var dataTable = new DataTable();
            using (var adapter = new OdbcDataAdapter(sql, m_Connection))
            {
                adapter.Fill(dataTable);
            }
            return dataTable;
        }

        /// <summary>
        /// Closes the connection; does nothing when none is open.
        /// </summary>
        public void Disconnect()
        {
            if (m_Connection != null)
            {
                m_Connection.Dispose();
                m_Connection = null;
            }
        }
    }
}
