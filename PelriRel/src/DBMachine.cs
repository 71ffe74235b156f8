/*
 * Reads, creates, updates and searches rows of the MasterMachine table in a SQLite database.
 * GetMachine, SetMachine and SearchMachine open their own connection from a file path.
 * SetMachineConnected works on a connection the caller has opened, and SetMachineConnected2 on a
 * command the caller has prepared; SetMachine simply opens a connection and delegates to
 * SetMachineConnected. In both Set methods a machine ID of 0 means insert, with the new ID one
 * more than the current highest MachineID, while any other ID updates that row. The path-based
 * methods and SetMachineConnected turn failures into a message box plus false or 0, whereas
 * SetMachineConnected2 lets its exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using PelriRel.Properties;

namespace PelriRel
{
    internal class DBMachine
    {
        /// <summary>
        /// 機械マスタを取得
        /// </summary>
        /// <param name="dbPath">データベースパス</param>
        /// <param name="machineID">機械ID</param>
        public static bool GetMachine(String dbPath, int machineID, out Database.MachineData data)
        {
            // data stays null on any failure and also when no row has this ID. In the no-row case
            // the method still returns true, so callers must check data as well as the result.
            data = null;
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                // The using blocks close the command and connection on every exit, including the
                // return from the catch.
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        connection.Open();
                        command.Connection = connection;
                        // The ID is an int, so appending it to the SQL text yields a plain number
                        // literal.
                        command.CommandText = "SELECT * FROM MasterMachine WHERE MachineID = " + machineID;

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                data = new Database.MachineData();
                                data.Name = reader["MachineName"].ToString();
                                // MachineID is read through its text form and parsed, so a stored
                                // value that does not parse as an integer ends in the catch.
                                data.MachineID = int.Parse(reader["MachineID"].ToString());

                                // The memo columns have a space in their names and are looked up
                                // by ordinal. A NULL column becomes a null Memo value rather than
                                // 0, and a value GetInt32 cannot read as an integer throws into
                                // the catch.
                                int pos = reader.GetOrdinal("MachineMemo1 Label");
                                data.Memo1 = reader.IsDBNull(pos) ? (int?)null : reader.GetInt32(pos);

                                pos = reader.GetOrdinal("MachineMemo2 Label");
                                data.Memo2 = reader.IsDBNull(pos) ? (int?)null : reader.GetInt32(pos);

                                pos = reader.GetOrdinal("MachineMemo3 Label");
                                data.Memo3 = reader.IsDBNull(pos) ? (int?)null : reader.GetInt32(pos);

                                pos = reader.GetOrdinal("MachineMemo4 Label");
                                data.Memo4 = reader.IsDBNull(pos) ? (int?)null : reader.GetInt32(pos);

                                pos = reader.GetOrdinal("MachineMemo5 Label");
                                data.Memo5 = reader.IsDBNull(pos) ? (int?)null : reader.GetInt32(pos);

                            }
                        }
                    }
                    catch
                    {
                        // Any exception, from opening the file to reading a column, produces this
                        // single read-error message.
                        MessageBox.Show(Properties.Resources.msgDBErrorMachineRead, Properties.Resources.msgDatabaseError);
                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// 機械マスタを登録する
        /// </summary>
        /// <param name="plantID">プラントID</param>
        /// <param name="machineID">機械ID</param>
        /// <param name="data">データ</param>
        public static int SetMachine(String dbPath, int plantID, int machineID, Database.MachineData data)
        {
            // This catch covers failures to open the connection. SetMachineConnected catches its
            // own errors, shows them and returns 0, which is passed on unchanged.
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    connection.Open();
                    // machineID is reused to hold the result: the new ID after an insert, the same
                    // ID after an update, or 0 on failure.
                    machineID = SetMachineConnected(plantID, machineID, data, connection);
                }
            }
            catch
            {
                // On an exception the message is shown and 0 is returned, for an update as for an
                // insert.
                MessageBox.Show(Properties.Resources.msgDBErrorMachineWrite, Properties.Resources.msgDatabaseError);
                machineID = 0;
            }
            return machineID;
        }

        /// <summary>
        /// 機械マスタを登録する
        /// </summary>
        /// <param name="plantID">プラントID</param>
        /// <param name="machineID">機械ID</param>
        /// <param name="data">データ</param>
        public static int SetMachineConnected(int plantID, int machineID, Database.MachineData data, SQLiteConnection connection)
        {
            // The inner try blocks turn any error into an exception carrying a read or write
            // message from the resources. This outer catch shows that message and returns 0, so 0
            // is the only failure signal callers see.
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    // 0 selects an insert with a newly numbered ID; any other value updates the
                    // row with that ID.
                    if (machineID == 0)
                    {
                        //新規登録の場合、機械ID採番
                        try
                        {
                            // MAX over an empty table still yields one row holding NULL, so the
                            // read below finds a row in both cases.
                            command.CommandText = "SELECT MAX(MachineID) AS PlID FROM MasterMachine";

                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    int pos = reader.GetOrdinal("PlID");
                                    // Example: with an empty table the result is NULL and the new
                                    // ID is 1; with IDs up to 7 the new ID is 8.
                                    if (reader.IsDBNull(pos))
                                        machineID = 1;
                                    else
                                        machineID = reader.GetInt32(pos) + 1;

                                    // The chosen ID, a point count of 0 and Editable 0 are written
                                    // into the caller's data object. The caller therefore sees the
                                    // new ID there as well as in the return value, and any
                                    // Editable value set before is replaced.
                                    data.MachineID = machineID;
                                    data.PointNum = 0;
                                    data.Editable = 0;
                                }
                            }
                        }
                        catch
                        {
                            throw new Exception(Resources.msgDBErrorMachineRead);
                        }


                        //新規登録の場合
                        try
                        {
                            //新規登録の場合
                            byte[] pointIDs = new byte[Database.MaxPointNum * 4];
                            int i = 0;
                            // Each point ID takes 4 bytes from BitConverter, in the machine's byte
                            // order, packed end to end in a blob sized for Database.MaxPointNum
                            // entries. Because PointNum was just set to 0, the loop does not run
                            // and the blob stays zero-filled.
                            for (int n = 0; n < data.PointNum; n++)
                            {
                                Array.Copy(BitConverter.GetBytes(data.PointIDs[n]), 0, pointIDs, i, 4);
                                i = i + 4;
                            }

                            //SQLインサートの作成
                            command.CommandText = "INSERT INTO MasterMachine (MachineID,MachineName,MachineNo,PlantID,";
                            // The memo column names contain a space, so they are quoted in the
                            // column list.
                            command.CommandText += "'MachineMemo1 Label','MachineMemo2 Label','MachineMemo3 Label',";
                            command.CommandText += "'MachineMemo4 Label','MachineMemo5 Label',PointIDs,Editable) ";
                            command.CommandText += " VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11)";

                            //インサートパラメーター
                            command.Parameters.Add(new SQLiteParameter("@1", data.MachineID));
                            command.Parameters.Add(new SQLiteParameter("@2", data.Name));
                            // MachineNo is written as the caller set it; unlike
                            // SetMachineConnected2, this method does not fill it in.
                            command.Parameters.Add(new SQLiteParameter("@3", data.MachineNo));
                            command.Parameters.Add(new SQLiteParameter("@4", plantID));
                            command.Parameters.Add(new SQLiteParameter("@5", data.Memo1));
                            command.Parameters.Add(new SQLiteParameter("@6", data.Memo2));
                            command.Parameters.Add(new SQLiteParameter("@7", data.Memo3));
                            command.Parameters.Add(new SQLiteParameter("@8", data.Memo4));
                            command.Parameters.Add(new SQLiteParameter("@9", data.Memo5));
                            command.Parameters.Add(new SQLiteParameter("@10", pointIDs));
                            command.Parameters.Add(new SQLiteParameter("@11", data.Editable));

                            //SQLインサート実行
                            command.ExecuteNonQuery();
                        }
                        catch
                        {
                            throw new Exception(Resources.msgDBErrorMachineWrite);
                        }
                    }
                    else
                    {
                        //機械マスタ更新

                        //編集の場合
                        try
                        {
                            //編集の場合
                            //測定点数の更新はない為無

                            //SQLアップデートの作成
                            command.CommandText = "UPDATE MasterMachine SET MachineName=@1,";
                            // The update sets only the name and the five memo columns. MachineNo,
                            // PlantID, PointIDs and Editable keep their stored values, so a
                            // machine cannot be moved to another plant here.
                            command.CommandText += "'MachineMemo1 Label'=@2,'MachineMemo2 Label'=@3,";
                            command.CommandText += "'MachineMemo3 Label'=@4,'MachineMemo4 Label'=@5,";
                            command.CommandText += "'MachineMemo5 Label'=@6 WHERE MachineID=@7";

                            //アップデートパラメーター
                            command.Parameters.Add(new SQLiteParameter("@1", data.Name));
                            command.Parameters.Add(new SQLiteParameter("@2", data.Memo1));
                            command.Parameters.Add(new SQLiteParameter("@3", data.Memo2));
                            command.Parameters.Add(new SQLiteParameter("@4", data.Memo3));
                            command.Parameters.Add(new SQLiteParameter("@5", data.Memo4));
                            command.Parameters.Add(new SQLiteParameter("@6", data.Memo5));
                            command.Parameters.Add(new SQLiteParameter("@7", machineID));

                            //SQLアップデート実行
                            command.ExecuteNonQuery();
                        }
                        catch
                        {
                            throw new Exception(Resources.msgDBErrorMachineWrite);
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                // ex.Message here is the resource text set by an inner catch, not the text of the
                // original error.
                MessageBox.Show(ex.Message, Resources.msgDatabaseError);
                return 0;
            }
            return machineID;
        }

        /// <summary>
        /// 機械マスタを登録する
        /// </summary>
        /// <param name="plantID">プラントID</param>
        /// <param name="machineID">機械ID</param>
        /// <param name="data">データ</param>
        public static int SetMachineConnected2(int plantID, int machineID, Database.MachineData data, SQLiteCommand command)
        {
            // Runs the same insert-or-update logic through a command the caller supplies with its
            // Connection already set. With no outer catch, the read or write exceptions raised
            // below reach the caller instead of a message box.
            if (machineID == 0)
            {
                //新規登録の場合、機械ID採番
                try
                {
                    // The SELECT and the following INSERT or UPDATE reuse the caller's command,
                    // replacing its CommandText and adding to its Parameters.
                    command.CommandText = "SELECT MAX(MachineID) AS PlID FROM MasterMachine";

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            int pos = reader.GetOrdinal("PlID");
                            if (reader.IsDBNull(pos))
                                machineID = 1;
                            else
                                machineID = reader.GetInt32(pos) + 1;

                            data.MachineID = machineID;
                            data.PointNum = 0;
                            data.Editable = 0;
                            // Unlike SetMachineConnected, a new machine gets its MachineNo from
                            // Resources.strDummy, replacing whatever the caller set.
                            data.MachineNo = Resources.strDummy;
                        }
                    }
                }
                catch
                {
                    throw new Exception(Resources.msgDBErrorMachineRead);
                }

                //新規登録の場合
                try
                {
                    //新規登録の場合
                    byte[] pointIDs = new byte[Database.MaxPointNum * 4];
                    int i = 0;
                    for (int n = 0; n < data.PointNum; n++)
                    {
                        Array.Copy(BitConverter.GetBytes(data.PointIDs[n]), 0, pointIDs, i, 4);
                        i = i + 4;
                    }

                    //SQLインサートの作成
                    command.CommandText = "INSERT INTO MasterMachine (MachineID,MachineName,MachineNo,PlantID,";
                    command.CommandText += "'MachineMemo1 Label','MachineMemo2 Label','MachineMemo3 Label',";
                    command.CommandText += "'MachineMemo4 Label','MachineMemo5 Label',PointIDs,Editable) ";
                    command.CommandText += " VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11)";

                    //インサートパラメーター
                    command.Parameters.Add(new SQLiteParameter("@1", data.MachineID));
                    command.Parameters.Add(new SQLiteParameter("@2", data.Name));
                    command.Parameters.Add(new SQLiteParameter("@3", data.MachineNo));
                    command.Parameters.Add(new SQLiteParameter("@4", plantID));
                    command.Parameters.Add(new SQLiteParameter("@5", data.Memo1));
                    command.Parameters.Add(new SQLiteParameter("@6", data.Memo2));
                    command.Parameters.Add(new SQLiteParameter("@7", data.Memo3));
                    command.Parameters.Add(new SQLiteParameter("@8", data.Memo4));
                    command.Parameters.Add(new SQLiteParameter("@9", data.Memo5));
                    command.Parameters.Add(new SQLiteParameter("@10", pointIDs));
                    command.Parameters.Add(new SQLiteParameter("@11", data.Editable));

                    //SQLインサート実行
                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw new Exception(Resources.msgDBErrorMachineWrite);
                }
            }
            else
            {
                //機械マスタ更新

                //編集の場合
                try
                {
                    //編集の場合
                    //測定点数の更新はない為無

                    //SQLアップデートの作成
                    command.CommandText = "UPDATE MasterMachine SET MachineName=@1,";
                    command.CommandText += "'MachineMemo1 Label'=@2,'MachineMemo2 Label'=@3,";
                    command.CommandText += "'MachineMemo3 Label'=@4,'MachineMemo4 Label'=@5,";
                    command.CommandText += "'MachineMemo5 Label'=@6 WHERE MachineID=@7";

                    //アップデートパラメーター
                    command.Parameters.Add(new SQLiteParameter("@1", data.Name));
                    command.Parameters.Add(new SQLiteParameter("@2", data.Memo1));
                    command.Parameters.Add(new SQLiteParameter("@3", data.Memo2));
                    command.Parameters.Add(new SQLiteParameter("@4", data.Memo3));
                    command.Parameters.Add(new SQLiteParameter("@5", data.Memo4));
                    command.Parameters.Add(new SQLiteParameter("@6", data.Memo5));
                    command.Parameters.Add(new SQLiteParameter("@7", machineID));

                    //SQLアップデート実行
                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw new Exception(Resources.msgDBErrorMachineWrite);
                }

            }
            // Gives the same result as SetMachineConnected: the new ID after an insert or the
            // given ID after an update, while failures leave by exception rather than as 0.
            return machineID;
        }

        /// <summary>
        /// 機械マスタ名称で検索
        /// </summary>
        /// <param name="dbPath">データベースパス</param>
        public static bool SearchMachine(string dbPath, string name, int plantID, out Database.MachineData data)
        {
            // data is created before the query, so it is never null on return. When no machine
            // matches, it keeps its freshly constructed values and the method still returns true,
            // so callers tell a miss from a hit by the fields, not by the result.
            data = new Database.MachineData();

            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        connection.Open();
                        command.Connection = connection;
                        // The search is limited to one plant, matching the lookup importMachine
                        // makes in DBImport.
                        command.CommandText = "SELECT * FROM MasterMachine WHERE MachineName = @1 AND PlantID = @2";
                        command.Parameters.Add(new SQLiteParameter("@1", name));
                        command.Parameters.Add(new SQLiteParameter("@2", plantID));

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // Only the ID, the name and a point count of 0 are filled; the
                                // memo values are not read, so GetMachine is the way to load them.
                                data.MachineID = int.Parse(reader["MachineID"].ToString());
                                data.Name = reader["MachineName"].ToString();
                                data.PointNum = 0;
                            }
                        }
                    }
                    catch
                    {
                        // Any exception gives the search-error message and false, and data then
                        // holds whatever was set before the failure.
                        MessageBox.Show(Properties.Resources.msgDBErrorMachineSearch, Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
