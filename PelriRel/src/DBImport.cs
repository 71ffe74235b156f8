/*
 * Adds a plant, machine and measurement point, given by name, to the master tables over a
 * connection the caller has already opened, creating only the levels not yet present.
 * ImportDatabase looks the plant up by name and hands a found plant to importMachine.
 * importMachine looks the machine up within that plant and hands an existing machine to
 * importPoint. At the first level found missing, that level and every named level below it are
 * inserted directly through DBPlant, DBMachine and DBPoint with an ID of 0, so those helpers
 * assign new IDs. Exceptions are caught in each method, which shows a message box and returns
 * false; a false or 0 from a nested step is passed straight up as false without a further message
 * here.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using PelriRel.Properties;

namespace PelriRel
{
    /// <summary>
    /// Holds only static methods and keeps no state between calls, so the caller's connection is
    /// the only thing shared across them.
    /// </summary>
    internal class DBImport
    {
        /// <summary>
        /// Imports the database.
        /// </summary>
        /// <param name="connection">The open connection.</param>
        /// <param name="plantName">Name of the plant.</param>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="pointName">Name of the point.</param>
        /// <param name="direction">The direction.</param>
        /// <returns>bool.</returns>
        public static bool ImportDatabase(SQLiteConnection connection, string plantName, string machineName, string pointName, string direction)
        {
            // An empty or null plant name stops the import before any query or progress report.
            // This is the only name check that treats null as missing, since the later checks
            // compare only with "".
            if (String.IsNullOrEmpty(plantName))
            {
                MessageBox.Show(Resources.msgErrorNoPlantName);
                return false;
            }

            // The progress report is sent only when a background worker has been set up, so the
            // method also runs outside a worker; 1 is passed as the percentage.
            if (Progress.BGWorker != null)
                Progress.BGWorker.ReportProgress(1);

            using (SQLiteCommand command = new SQLiteCommand())
            {
                try
                {
                    //プラントマスターへ登録

                    int plantID;
                    command.Connection = connection;
                    // Plant names are matched exactly, and if several rows share a name only the
                    // first one read is used.
                    command.CommandText = "SELECT * FROM MasterPlant WHERE PlantName = @1";
                    command.Parameters.Add(new SQLiteParameter("@1", plantName));
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // Whether a row comes back chooses the branch. A found plant goes on to
                        // the machine lookup. A missing plant is created together with its machine
                        // and point, with no lookups, because a new plant cannot already own them.
                        if (reader.Read())
                        {
                            //プラントマスターが登録済みならプラントIDが取得できる
                            plantID = Int32.Parse(reader["PlantID"].ToString());

                            //機械マスターの登録処理
                            if (machineName != "")
                            {
                                // importMachine reports its own errors, so a false here is
                                // returned without another message. With an empty machine name
                                // nothing more is done for an existing plant, and the result is
                                // true.
                                if (!importMachine(connection, plantID, machineName, pointName, direction))
                                    return false;
                            }
                        }
                        else
                        {
                            //プラントマスターが未登録ならプラントID=0で登録
                            /*********************
                             * プラントマスター登録
                             *********************/
                            Database.PlantData data = new Database.PlantData();
                            data.Name = plantName;
                            // The new plant starts with a machine count of 1, even when
                            // machineName is empty and no machine is added.
                            data.MachineNum = 1;
                            data.Editable = 0;  //エクスポートデータから追加するデータなので編集不可能

                            // An ID of 0 asks DBPlant to register a new plant. The returned ID
                            // becomes the parent of the machine, and a returned 0 is taken as
                            // failure.
                            int ID = DBPlant.SetPlantConnected(0, data, connection);
                            if (ID == 0)
                                return false;

                            /************************
                             * 機械マスター登録
                             *************************/
                            if (machineName != "")
                            {
                                // A machine under a brand-new plant is created without a lookup,
                                // with the same fixed memo values 1 to 5 and Editable 0 used on
                                // every import path.
                                Database.MachineData dataM = new Database.MachineData();
                                dataM.Editable = 0;
                                dataM.Memo1 = 1;
                                dataM.Memo2 = 2;
                                dataM.Memo3 = 3;
                                dataM.Memo4 = 4;
                                dataM.Memo5 = 5;
                                dataM.Name = machineName;

                                // Passing 0 as the machine ID makes SetMachineConnected take the
                                // next number after the highest existing MachineID. On failure it
                                // shows its own message and returns 0.
                                int idM = DBMachine.SetMachineConnected(ID, 0, dataM, connection);
                                if (idM == 0)
                                    return false;

                                /************************
                                 * 測定点マスター登録
                                 *************************/
                                if (pointName != "")
                                {
                                    Database.PointData dataP = new Database.PointData();
                                    // An empty direction is stored as it is, as in importPoint.
                                    dataP.Direction = direction;
                                    dataP.Editable = 0;
                                    dataP.Memo1 = 1;
                                    dataP.Memo2 = 2;
                                    dataP.Memo3 = 3;
                                    dataP.Memo4 = 4;
                                    dataP.Memo5 = 5;
                                    dataP.Name = pointName;

                                    // The new point goes under the machine ID just returned. No
                                    // duplicate check is made, because that machine was created a
                                    // moment ago and owns no points.
                                    if (DBPoint.SetPointConnected(idM, 0, dataP, connection) == 0)
                                        return false;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only an exception whose exact type is SQLiteException gets the plant-write
                    // database message. Any other type, including a derived type or a failure to
                    // parse the PlantID text, gets the generic text built by
                    // MainForm.ErrorMessageTitle.
                    if (ex.GetType() == typeof(SQLiteException))
                    {
                        MessageBox.Show(Resources.msgDBErrorPlantWrite, Resources.msgDatabaseError);
                    }
                    else
                    {
                        MessageBox.Show(MainForm.ErrorMessageTitle(ex));
                    }
                    return false;
                }
            }

            // Reached when the plant existed and there was nothing further to add, or when every
            // required insert succeeded.
            return true;
        }

        /// <summary>
        /// Imports the machine.
        /// </summary>
        /// <param name="connection">The open connection.</param>
        /// <param name="plantID">The plant ID.</param>
        /// <param name="machineName">Name of the machine.</param>
        /// <param name="pointName">Name of the point.</param>
        /// <param name="direction">The direction.</param>
        /// <returns>bool.</returns>
        private static bool importMachine(SQLiteConnection connection, int plantID, string machineName, string pointName, string direction)
        {
            // Called only from ImportDatabase after the plant row was found, so plantID is that
            // row's ID.
            using (SQLiteCommand command = new SQLiteCommand())
            {
                try
                {
                    int machineID;
                    command.Connection = connection;
                    // Machine names are matched within the given plant, so the same name under
                    // another plant counts as a different machine.
                    command.CommandText = "SELECT * FROM MasterMachine WHERE MachineName=@1 AND PlantID=@2";
                    command.Parameters.Add(new SQLiteParameter("@1", machineName));
                    command.Parameters.Add(new SQLiteParameter("@2", plantID));
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            //機械マスターが登録済みなら機械IDが取得できる
                            machineID = Int32.Parse(reader["MachineID"].ToString());

                            //測定点マスターの登録処理
                            if (pointName != "")
                            {
                                // An existing machine leads on to importPoint, which adds the
                                // point only if it is not already there.
                                if (!importPoint(connection, plantID, machineID, pointName, direction))
                                    return false;
                            }
                        }
                        else
                        {
                            //機械マスターが未登録ならマシーンID=0で登録
                            Database.MachineData data = new Database.MachineData();
                            data.Editable = 0;
                            data.Memo1 = 1;
                            data.Memo2 = 2;
                            data.Memo3 = 3;
                            data.Memo4 = 4;
                            data.Memo5 = 5;
                            data.Name = machineName;

                            // The new machine is attached to the existing plant. A result of 0
                            // means SetMachineConnected failed and has already shown its message.
                            int ID = DBMachine.SetMachineConnected(plantID, 0, data, connection);
                            if (ID == 0)
                                return false;

                            /************************
                            * 測定点マスター登録
                            *************************/
                            if (pointName != "")
                            {
                                Database.PointData dataP = new Database.PointData();
                                dataP.Direction = direction;
                                dataP.Editable = 0;
                                dataP.Memo1 = 1;
                                dataP.Memo2 = 2;
                                dataP.Memo3 = 3;
                                dataP.Memo4 = 4;
                                dataP.Memo5 = 5;
                                dataP.Name = pointName;

                                // A point under a machine created just now cannot exist yet, so it
                                // is inserted without the lookup that importPoint makes.
                                if (DBPoint.SetPointConnected(ID, 0, dataP, connection) == 0)
                                    return false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Same error split as in ImportDatabase, but an exception of exact type
                    // SQLiteException shows the machine-write message.
                    if (ex.GetType() == typeof(SQLiteException))
                    {
                        MessageBox.Show(Resources.msgDBErrorMachineWrite, Resources.msgDatabaseError);
                    }
                    else
                    {
                        MessageBox.Show(MainForm.ErrorMessageTitle(ex));
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Imports the point.
        /// </summary>
        /// <param name="connection">The open connection.</param>
        /// <param name="plantID">The plant ID.</param>
        /// <param name="machineID">The machine ID.</param>
        /// <param name="pointName">Name of the point.</param>
        /// <param name="direction">The direction.</param>
        /// <returns>bool.</returns>
        private static bool importPoint(SQLiteConnection connection, int plantID, int machineID, string pointName, string direction)
        {
            using (SQLiteCommand command = new SQLiteCommand())
            {
                try
                {
                    command.Connection = connection;
                    // A point counts as present only if name, machine and direction all match, so
                    // the same point name with another direction becomes a separate row. Example:
                    // with point P1 stored under direction X, importing P1 with direction Y
                    // inserts a new row.
                    command.CommandText = "SELECT * FROM MasterPoint WHERE PointName=@1 AND MachineID=@2 AND Direction=@3";
                    command.Parameters.Add(new SQLiteParameter("@1", pointName));
                    command.Parameters.Add(new SQLiteParameter("@2", machineID));
                    command.Parameters.Add(new SQLiteParameter("@3", direction));
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // When the point is found nothing is written and true is returned, so
                        // importing the same point twice leaves the point table unchanged.
                        if (!reader.Read())
                        {
                            // As on the new-machine path, the point is created even when its
                            // direction is empty.
                            if (pointName != "")
                            {
                                //測定点マスターが未登録なら測定点IDは無視して登録
                                Database.PointData data = new Database.PointData();
                                data.Direction = direction;
                                data.Editable = 0;
                                data.Memo1 = 1;
                                data.Memo2 = 2;
                                data.Memo3 = 3;
                                data.Memo4 = 4;
                                data.Memo5 = 5;
                                data.Name = pointName;

                                // The 0 argument asks DBPoint for a new point ID, and a 0 result
                                // is reported as failure.
                                if (DBPoint.SetPointConnected(machineID, 0, data, connection) == 0)
                                    return false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception of exact type SQLiteException here shows the point-write
                    // message; other types get the generic text.
                    if (ex.GetType() == typeof(SQLiteException))
                    {
                        MessageBox.Show(Resources.msgDBErrorPointWrite, Resources.msgDatabaseError);
                    }
                    else
                    {
                        MessageBox.Show(MainForm.ErrorMessageTitle(ex));
                    }
                    return false;
                }
            }

            return true;
        }
    }
}
