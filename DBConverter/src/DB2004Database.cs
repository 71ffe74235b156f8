/*
 * Reads every table named in m_TableNames from the database reached through DBAccess with the DSN
 * given to the constructor and returns one DataTable per name, in array order. ReadDB opens the
 * connection, calls readTable once per name, and closes the connection in finally even when a read
 * throws. The list's order is the contract with DB2012Database.WriteDB, which pairs tables by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;

namespace DBConverter
{
    /// <summary>
    /// 2004データベースの編集クラス
    /// </summary>
    internal class DB2004Database
    {
        /// <summary>
        /// Member order matches m_TableNames, so casting a member to int gives that table's index
        /// in the array.
        /// </summary>
        enum Tables
        {
            DatabaseVersion,
            MasterGroup,
            MasterPlant,
            MasterEquipment,
            MasterPoint,
            MasterMemoEquipment,
            MasterMemoPoint,
            MeasuredMemoEquipment,
            MeasuredMemoPoint,
            MeasuredDataCtrl,
            MeasuredDataOA,
            MeasuredDataWV,
            MeasuredDataFFT,
            UTLPickupDB,
            UnitSetting
        }

        /// <summary>
        /// The order here fixes the order of the list ReadDB returns; the 2012 writer uses the same
        /// positions, with Machine in place of Equipment.
        /// </summary>
        string[] m_TableNames = {
            "DatabaseVersion",
            "MasterGroup",
            "MasterPlant",
            "MasterEquipment",
            "MasterPoint",
            "MasterMemoEquipment",
            "MasterMemoPoint",
            "MeasuredMemoEquipment",
            "MeasuredMemoPoint",
            "MeasuredDataCtrl",
            "MeasuredDataOA",
            "MeasuredDataWV",
            "MeasuredDataFFT",
            "UTLPickupDB",
            "UnitSetting"
        };

        string m_Dsn = "";

        DBAccess m_DBAccess = new DBAccess();

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="dsn"></param>
        public DB2004Database(string dsn)
        {
            m_Dsn = dsn;
        }

        /// <summary>
        /// データベースの読み込み
        /// </summary>
        /// <returns></returns>
        public List<DataTable> ReadDB()
        {
            List<DataTable> dataTableList = new List<DataTable>();

            try
            {
                // データベース接続
                m_DBAccess.Connect(m_Dsn);

                // Tables are read one at a time over the single open connection, so the list index
                // equals the name's index in m_TableNames.
                foreach (var tableName in m_TableNames)
                {
                    var dataTable = readTable(tableName);

                    dataTableList.Add(dataTable);
                }
            }
            catch (Exception error)
            {
                throw error;
            }
            finally
            {
                // 切断
                m_DBAccess.Disconnect();
            }
            return dataTableList;
        }

        /// <summary>
        /// １テーブルのデーター読み込み
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private DataTable readTable(string tableName)
        {
            // The table name is taken from the fixed array, and every column is read so the writer
            // can pick its own fields.
            string sqlCommand = "select * from " + tableName;
            var dataTable = m_DBAccess.ExecuteSql(sqlCommand);

            return dataTable;
        }
    }
}
