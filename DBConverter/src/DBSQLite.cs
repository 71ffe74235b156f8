using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace DBConverter
{
    /// <summary>
    /// Writes the DB-2012 database, a SQLite file.
    /// </summary>
    internal class DBSQLite
    {
        SQLiteConnection m_Connection;

        /// <summary>
        /// Opens the SQLite file; it must exist (made from schema.sql).
        /// </summary>
        public void Connect(string file)
        {
            Disconnect();
            var builder = new SQLiteConnectionStringBuilder { DataSource = file, FailIfMissing = true };
            m_Connection = new SQLiteConnection(builder.ToString());
            m_Connection.Open();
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

        public void DeleteAllData(string table)
        {
            execute("DELETE FROM " + quote(table));
        }

        /// <summary>
        /// The table's column names in table order.
        /// </summary>
        public List<string> SelectFieldNames(string table)
        {
            var fieldNames = new List<string>();
            using (var command = new SQLiteCommand("PRAGMA table_info(" + quote(table) + ")", m_Connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    fieldNames.Add(reader["name"].ToString());
                }
            }
            return fieldNames;
        }

        /// <summary>
        /// Inserts every row of data: for each of fieldNames the row's value of the column of that name.
        /// </summary>
        public void Insert(string table, List<string> fieldNames, DataTable data)
        {
            var columns = new List<string>();
            var parameters = new List<string>();
            for (int i = 0; i < fieldNames.Count; i++)
            {
                columns.Add(quote(fieldNames[i]));
                parameters.Add("@p" + i);
            }
            string sql = "INSERT INTO " + quote(table) + " (" + string.Join(",", columns) + ") VALUES ("
                + string.Join(",", parameters) + ")";

            using (var transaction = m_Connection.BeginTransaction())
            using (var command = new SQLiteCommand(sql, m_Connection, transaction))
            {
                foreach (DataRow row in data.Rows)
                {
                    command.Parameters.Clear();
                    for (int i = 0; i < fieldNames.Count; i++)
                    {
                        command.Parameters.AddWithValue(parameters[i], toSQLite(row[fieldNames[i]]));
                    }
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Adds an INTEGER column.
        /// </summary>
        public void AddField(string table, string field)
        {
            execute("ALTER TABLE " + quote(table) + " ADD COLUMN " + quote(field) + " INTEGER");
        }

        /// <summary>
        /// Sets field to value in every row.
        /// </summary>
        public void UpdateData(string table, string field, int value)
        {
            using (var command = new SQLiteCommand("UPDATE " + quote(table) + " SET " + quote(field) + " = @value", m_Connection))
            {
                command.Parameters.AddWithValue("@value", value);
                command.ExecuteNonQuery();
            }
        }

        void execute(string sql)
        {
            using (var command = new SQLiteCommand(sql, m_Connection))
            {
                command.ExecuteNonQuery();
            }
        }

        static string quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// DateTime becomes text that PelriRel parses and sorts; strings lose the '\0' padding of fixed-width fields.
        /// </summary>
        static object toSQLite(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (value is string)
            {
                return ((string)value).Replace("\0", "");
            }
            return value;
        }
    }
}
