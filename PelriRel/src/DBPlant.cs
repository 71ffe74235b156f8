/*
 * Creates, renames and looks up rows of MasterPlant in a SQLite file. A plant ID of 0 asks for a
 * new plant, which gets the next ID after the current maximum and is inserted; any other ID
 * renames that plant. SetPlant opens its own connection and passes it to SetPlantConnected, which
 * turns every failure into a message box and a 0 result. SetPlantConnected2 runs the same steps on
 * the caller's command and leaves exceptions to the caller. SearchPlant fetches a plant by its
 * exact name.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;
using static PelriRel.Database;
using PelriRel.Properties;

// プラント情報に関する処理をまとめています。
namespace PelriRel
{
    /// <summary>
    /// Stateless static helpers; each call works only through the path, connection or command it is
    /// given.
    /// </summary>
    class DBPlant
    {
        // プラント情報のセット(SetDatabase用)
        public static int SetPlant(string dbPath, int plantID, PlantData data)
        {
            // Returns the new or given plant ID, or 0 when opening the file or the write fails;
            // when plantID is 0, data is also filled in with the new ID.
            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {

                try
                {
                    SQLCon.Open();
                    // The connection is opened here because SetPlantConnected only attaches its
                    // command to it and does not open it.
                    plantID = SetPlantConnected(plantID, data, SQLCon);
                }
                catch
                {
                    MessageBox.Show(Resources.msgDBErrorPlantWrite, Resources.msgDatabaseError);
                    plantID = 0;
                }
            }

            return plantID;
        }

        /// <summary>
        /// Expects an already open connection. The inner steps rethrow with a resource message,
        /// which the outer catch shows before returning 0, so callers see a failure only as 0.
        /// </summary>
        public static int SetPlantConnected(int plantID, PlantData data, SQLiteConnection connection)
        {

            using (SQLiteCommand SQLCom = new SQLiteCommand())
            {

                try
                {

                    SQLCom.Connection = connection;

                    // すでにPlantが入っているかの確認
                    if (plantID == 0)
                    {
                        // まずはプラントに入っているID情報を最大値を探って、1を足す(ソートしてなくてもたまたま出てくる順で入ってるので問題ないはず)
                        try
                        {
                            // Example: stored IDs 1, 2 and 4 give MAX 4 and the new ID 5; the ID
                            // comes from the maximum, not the row count, so gaps are never reused.
                            SQLCom.CommandText = "SELECT MAX(PlantID) AS PlID FROM MasterPlant";

                            using (SQLiteDataReader reader = SQLCom.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    int colIndex = reader.GetOrdinal("PlID");

                                    // 値は入っているのに、nullの時があるのでDBNullだったら0とする。
                                    if (reader.IsDBNull(colIndex))
                                    {
                                        // MAX over an empty table returns NULL, which is taken as
                                        // no plants, so the first plant gets ID 1.
                                        plantID = 1;
                                    }
                                    else
                                    {
                                        plantID = reader.GetInt32(colIndex) + 1;
                                    }

                                    // Only the new-plant path writes into data: the ID, plus
                                    // MachineNum and Editable reset to 0, and that Editable 0 is
                                    // what gets inserted.
                                    data.PlantID = plantID;
                                    data.MachineNum = 0;
                                    data.Editable = 0;
                                }
                            }
                        }
                        catch
                        {
                            // The caught exception is replaced by one that carries only the plant
                            // read message, which the outer catch then displays.
                            throw new Exception(Resources.msgDBErrorPlantRead);
                        }

                        // IDの登録
                        try
                        {
                            SQLCom.CommandText = "INSERT INTO MasterPlant (PlantID,PlantName,Editable) VALUES (@1,@2,@3)";
                            SQLCom.Parameters.Add(new SQLiteParameter("@1", data.PlantID));
                            SQLCom.Parameters.Add(new SQLiteParameter("@2", data.Name));
                            SQLCom.Parameters.Add(new SQLiteParameter("@3", data.Editable));
                            SQLCom.ExecuteNonQuery();
                        }
                        catch
                        {
                            throw new Exception(Resources.msgDBErrorPlantWrite);
                        }
                    }
                    else
                    {
                        // 名前の更新(名前のみ更新とかにしても、面倒みたいだし良いかなと・・・。)
                        try
                        {
                            // The rename path changes only PlantName and leaves data untouched; a
                            // plantID with no row updates nothing and still returns plantID.
                            SQLCom.CommandText = "UPDATE MasterPlant SET PlantName=@1 WHERE PlantID=@2";
                            SQLCom.Parameters.Add(new SQLiteParameter("@1", data.Name));
                            SQLCom.Parameters.Add(new SQLiteParameter("@2", plantID));
                            SQLCom.ExecuteNonQuery();
                        }
                        catch
                        {
                            throw new Exception(Resources.msgDBErrorPlantWrite);
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, Resources.msgDatabaseError);
                    // 0 signals failure to SetPlant and to other callers.
                    return 0;
                }
            }

            return plantID;
        }

        // プラント情報のセット(呼び出し側のコマンドを使用、エラーは例外で返す)
        public static int SetPlantConnected2(int plantID, PlantData data, SQLiteCommand command)
        {
            // Same steps as SetPlantConnected, but on the caller's command and its connection.
            // Nothing is shown here, and a failure leaves as an Exception carrying the plant read
            // or write message.
            if (plantID == 0)
            {
                // プラントに入っているIDの最大値に1を足す
                try
                {
                    command.CommandText = "SELECT MAX(PlantID) AS PlID FROM MasterPlant";

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            int colIndex = reader.GetOrdinal("PlID");

                            if (reader.IsDBNull(colIndex))
                            {
                                // NULL from MAX on an empty table gives ID 1; otherwise the new ID
                                // is the maximum plus one.
                                plantID = 1;
                            }
                            else
                            {
                                plantID = reader.GetInt32(colIndex) + 1;
                            }

                            // As in SetPlantConnected, only a new plant writes back into data,
                            // with MachineNum and Editable reset to 0.
                            data.PlantID = plantID;
                            data.MachineNum = 0;
                            data.Editable = 0;
                        }
                    }
                }
                catch
                {
                    throw new Exception(Resources.msgDBErrorPlantRead);
                }

                // IDの登録
                try
                {
                    command.CommandText = "INSERT INTO MasterPlant (PlantID,PlantName,Editable) VALUES (@1,@2,@3)";
                    command.Parameters.Add(new SQLiteParameter("@1", data.PlantID));
                    command.Parameters.Add(new SQLiteParameter("@2", data.Name));
                    command.Parameters.Add(new SQLiteParameter("@3", data.Editable));
                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw new Exception(Resources.msgDBErrorPlantWrite);
                }
            }
            else
            {
                // 名前の更新
                try
                {
                    command.CommandText = "UPDATE MasterPlant SET PlantName=@1 WHERE PlantID=@2";
                    command.Parameters.Add(new SQLiteParameter("@1", data.Name));
                    command.Parameters.Add(new SQLiteParameter("@2", plantID));
                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw new Exception(Resources.msgDBErrorPlantWrite);
                }
            }

            // Returns the new ID, or the given one after a rename.
            return plantID;
        }



        //名前からの検索
        public static bool SearchPlant(string dbPath, string name, out PlantData data)
        {
            // data is always a new PlantData, and only the first row with exactly this name fills
            // it. true means the query ran, not that a plant was found, so a name with no match
            // still returns true with nothing loaded from the database.
            data = new PlantData();
            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand SQLCom = new SQLiteCommand())
                {
                    try
                    {
                        SQLCon.Open();
                        SQLCom.Connection = SQLCon;

                        SQLCom.CommandText = "SELECT * FROM MasterPlant WHERE PlantName = @name";
                        SQLCom.Parameters.Add(new SQLiteParameter("@name", name));
                        using (SQLiteDataReader reader = SQLCom.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // PlantID is parsed from its text form; MachineNum is set to 0
                                // rather than read from the row.
                                data.PlantID = int.Parse(reader["PlantID"].ToString());
                                data.Name = reader["PlantName"].ToString();
                                data.MachineNum = 0;
                            }
                        }
                    }
                    catch
                    {
                        // Any failure, including a non-integer PlantID, shows the search message
                        // and returns false.
                        MessageBox.Show(Resources.msgDBErrorPlantSearch, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
