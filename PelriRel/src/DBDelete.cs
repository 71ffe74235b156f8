/*
 * Removes plant, machine and point records from the SQLite database, along with their
 * measured-data, memo and InspectRouteMaster rows, their MasterGroup memberships and the files
 * named in the FFT and WV data tables. DeleteDatas picks a starting helper by level and runs the
 * whole cascade on one connection inside one transaction. deleteSubMachines calls deleteSubPoints
 * for each machine, and deleteSubPoints calls deleteSubDatas and then deleteOneData for each
 * point, so children always go before the row that owns them. Each helper catches its own
 * exceptions, shows a message box and returns false, and that false travels back up to trigger the
 * rollback. The remaining public methods each delete one row by ID on their own connection, with
 * no cascade and no transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;

namespace PelriRel
{
    class DBDelete
    {
        /// <summary>
        /// Returns true only when every step of the cascade succeeded and the transaction
        /// committed. Levels 1, 2 and 3 select the plant, machine and point branch. Any other level
        /// leaves result false, so the transaction rolls back and false is returned without a
        /// message box.
        /// </summary>
        public static bool DeleteDatas(string dbPath, int id, int level)
        {
            try
            {
                using (SQLiteConnection connection
                    = new SQLiteConnection("Data Source = " + dbPath))
                {
                    connection.Open();
                    bool result = false;
                    int machineID = 0;
                    // One transaction spans the whole cascade, so a failed step rolls back
                    // every row removed so far. Files already removed from disk by deleteSubDatas
                    // are not restored by the rollback.
                    using(SQLiteTransaction tr = connection.BeginTransaction())
                    {
                        try
                        {
                            if (level == 1) //プラントのとき
                            {
                                result = deleteSubMachines(id, connection);
                            }
                            else if (level == 2) //機械のとき
                            {
                                // For a machine, SetPointIDsConnected runs on the machine's own ID
                                // after its points are gone and before the machine row is deleted.
                                // A false from it keeps the machine row from being deleted.
                                if (deleteSubPoints(id, connection))
                                {
                                    result = Database.SetPointIDsConnected(id, connection);
                                }
                            }
                            else if (level == 3) //計測点のとき
                            {
                                // The point's MachineID must be read now, while its MasterPoint
                                // row still exists. deleteOneData removes that row, and the
                                // machine ID is still needed afterwards for SetPointIDsConnected.
                                using (SQLiteCommand command = new SQLiteCommand("SELECT MachineID FROM MasterPoint WHERE PointID = @1", connection))
                                {
                                    command.Parameters.Add(new SQLiteParameter("@1", id));
                                    // ExecuteScalar returns null when no point matches, and
                                    // Convert.ToInt32 turns that null into 0.
                                    machineID = Convert.ToInt32(command.ExecuteScalar());
                                }
                                result = deleteSubDatas(id, connection);
                            }
                            // The node's own row is deleted only after its children, so a failed
                            // child step leaves the node in place. A deleted point's machine then
                            // gets its PointIDs rebuilt without it.
                            if (result)
                            {
                                result = deleteOneData(id, level, connection);
                            }
                            if (result && level == 3)
                            {
                                result = Database.SetPointIDsConnected(machineID, connection);
                            }
                            // The helpers catch their own exceptions and return false, so a false
                            // result rolls back whatever they deleted before failing.
                            if (result) tr.Commit(); else tr.Rollback();
                        }
                        catch
                        {
                            // An exception that escapes the helpers' own catches, such as one from
                            // the MachineID lookup, lands here, and the rollback undoes the
                            // partial cascade.
                            tr.Rollback();
                            MessageBox.Show(Properties.Resources.msgDBErrorDeleteData,
                                Properties.Resources.msgDatabaseError);
                            return false;
                        }
                    }
                    
                    // No message is shown on this path; a failing helper in this file has already
                    // shown its own.
                    if (!result) return false;
                }
            }
            catch
            {
                // Reached when opening the connection or beginning the transaction fails, or when
                // the inner catch's own rollback throws.
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the single row for id from the table and key column that Database.TableName and
        /// Database.IdField give for this level. For a point (level 3) it also strips the point
        /// from the MasterGroup blobs. Every call, at any level, adds one ReportProgress(1) when a
        /// background worker is set, so progress counts the plant, machine and point rows deleted.
        /// </summary>
        private static bool deleteOneData(int id, int level,
            SQLiteConnection connection)
        {
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    command.CommandText = "DELETE FROM " + Database.TableName[level]
                        + " WHERE " + Database.IdField[level] + " = " + id.ToString();
                    command.ExecuteNonQuery();

                    if(Progress.BGWorker != null) Progress.BGWorker.ReportProgress(1);

                    //班の計測点グループの更新
                    if (level == 3)
                    {
                        // Groups are collected while reading and written only after the reader is
                        // disposed, because the same command object then runs the UPDATE and
                        // DELETE statements.
                        List<Database.Group> groupWillBeChanged = new List<Database.Group>();
                        List<int> groupWillBeDeleted = new List<int>();
                        command.CommandText = "SELECT * FROM MasterGroup";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while(reader.Read())
                            {
                                Database.Group group = new Database.Group();
                                group.PointID = new List<int>();
                               
                                int ordGroupID = reader.GetOrdinal("GroupID");
                                group.GroupID = reader.GetInt32(ordGroupID);

                                int ordGroupName = reader.GetOrdinal("GroupName");
                                group.GroupName = reader.IsDBNull(ordGroupName) ? null
                                    : reader.GetString(ordGroupName);

                                int ordPointID = reader.GetOrdinal("PointID");
                                // Calling GetBytes with a null buffer returns the blob's length in
                                // bytes instead of copying anything.
                                int size = (int)reader.GetBytes(ordPointID, 0, null, 0, 0);
                                byte[] buf = new byte[size];
                                // The blob is a run of 4-byte ints whose last entry is treated as
                                // a terminator and skipped, hence the decrement. For example, a
                                // 16-byte blob holding [5,7,9,0] gives pointLength 4 then 3, and
                                // deleting point 7 leaves [5,9]. An empty blob gives -1, and the
                                // loop runs zero times.
                                int pointLength = size / sizeof(int);
                                --pointLength;

                                reader.GetBytes(ordPointID, 0, buf, 0, size);
                                for (int i = 0; i < pointLength; ++i)
                                {
                                    int newPointID = BitConverter.ToInt32(buf, i * sizeof(int));
                                    //削除したポイントはグループから削除する
                                    if (id != newPointID)
                                    {
                                        group.PointID.Add(newPointID);
                                    }
                                }

                                // A group that keeps any point gets its terminator 0 back, so
                                // [5,9] becomes [5,9,0]. A group left empty, such as [7,0] after
                                // deleting 7, is deleted instead. Every non-empty group is written
                                // back, whether or not it held the deleted point.
                                if (group.PointID.Count > 0)
                                {
                                    group.PointID.Add(0);
                                    groupWillBeChanged.Add(group);
                                }
                                else
                                {
                                    groupWillBeDeleted.Add(group.GroupID);
                                }
                            }
                        }

                        foreach (Database.Group g in groupWillBeChanged)
                        {
                            // Rebuilds the blob in BitConverter's byte order, the same order used
                            // for reading; three IDs plus the terminator make a 16-byte buffer.
                            byte[] buf = new byte[g.PointID.Count * sizeof(int)];
                            for (int j = 0; j < g.PointID.Count; ++j)
                            {
                                BitConverter.GetBytes(g.PointID[j]).CopyTo(buf, j * sizeof(int));
                            }

                            command.CommandText = "UPDATE MasterGroup SET PointID=@1 WHERE GroupID=@2";
                            // Clearing the parameters keeps each UPDATE bound to only the current
                            // group's blob and ID.
                            command.Parameters.Clear();
                            command.Parameters.Add(new SQLiteParameter("@1", buf));
                            command.Parameters.Add(new SQLiteParameter("@2", g.GroupID));
                            command.ExecuteNonQuery();
                        }

                        foreach (int gid in groupWillBeDeleted)
                        {
                            command.CommandText = "DELETE FROM MasterGroup WHERE GroupID = " + gid.ToString();
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteOneData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// For each machine of the plant, deletes everything under the machine and then the machine
        /// row itself. The first failure stops the loop and returns false, leaving DeleteDatas to
        /// roll back. A plant with no machines returns true. Unlike the level-2 path in
        /// DeleteDatas, SetPointIDsConnected is not called for these machines.
        /// </summary>
        private static bool deleteSubMachines(int plantID, SQLiteConnection connection)
        {
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    command.CommandText = "SELECT * FROM MasterMachine WHERE PlantID = "
                        + plantID.ToString();
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // MachineID is read through ToString and int.Parse, so a NULL or
                            // non-integer value throws and ends in the catch below.
                            int machineID = int.Parse(reader["MachineID"].ToString());
                            if (!deleteSubPoints(machineID, connection))
                                return false;
                            if (!deleteOneData(machineID, 2, connection))
                                return false;
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteMachineData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes each point of the machine together with its data, then the machine's
        /// MeasuredMemoMachine rows. Returns true for a machine with no points, after clearing its
        /// memos.
        /// </summary>
        private static bool deleteSubPoints(int machineID, SQLiteConnection connection)
        {
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    command.CommandText = "SELECT * FROM MasterPoint WHERE MachineID = "
                        + machineID.ToString();
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int pointID = int.Parse(reader["PointID"].ToString());
                            if (!deleteSubDatas(pointID, connection))
                                return false;
                            // At level 3, deleteOneData also prunes this point from MasterGroup,
                            // so groups are rewritten once per point.
                            if (!deleteOneData(pointID, 3, connection))
                                return false;
                        }
                    }

                    // Reached only after every point succeeded; a failed point returns early and
                    // leaves these memo rows in place.
                    command.CommandText = "DELETE FROM MeasuredMemoMachine WHERE machineID = " 
                        + machineID.ToString();
                    command.ExecuteNonQuery();
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeletePointData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears every row keyed by pointID in MeasuredDataOA, MeasuredDataFFT, MeasuredDataWV,
        /// MeasuredMemoPoint and InspectRouteMaster. For FFT and WV, each row's Folder_File path is
        /// deleted from disk before that table's rows. A file deletion that throws therefore stops
        /// the method before those rows are removed. A NULL Folder_File is skipped. File.Delete
        /// does not throw when the path names no file, but it does throw for a missing directory or
        /// an invalid path.
        /// </summary>
        private static bool deleteSubDatas(int pointID, SQLiteConnection connection)
        {
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    command.CommandText = "DELETE FROM MeasuredDataOA WHERE pointID = "
                        + pointID.ToString();
                    command.ExecuteNonQuery();
                    // Both tables are handled the same way, files first and then rows; the loop
                    // bound of 2 must follow this array's length.
                    string[] tableName = { "MeasuredDataFFT", "MeasuredDataWV" };
                    for (int i = 0; i < 2; ++i)
                    {
                        command.CommandText = "SELECT * FROM " + tableName[i] + " WHERE pointID="
                            + pointID.ToString();
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int ordFolderFile = reader.GetOrdinal("Folder_File");
                                if (!reader.IsDBNull(ordFolderFile))
                                {
                                    File.Delete(reader.GetString(ordFolderFile));
                                }
                            }
                        }
                        command.CommandText = "DELETE FROM " + tableName[i] +
                            " WHERE pointID = " + pointID.ToString();
                        command.ExecuteNonQuery();
                    }
                    command.CommandText = "DELETE FROM MeasuredMemoPoint WHERE pointID = "
                        + pointID.ToString();
                    command.ExecuteNonQuery();
                    command.CommandText = "DELETE FROM InspectRouteMaster WHERE pointID = "
                        + pointID.ToString();
                    command.ExecuteNonQuery();
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteSubData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes one MeasuredDataOA row by its OADataID on a fresh connection, outside any
        /// transaction. It returns true even when no row matched, since the affected-row count is
        /// not checked.
        /// </summary>
        public static bool DeleteOAData(string dbPath, int oaDataID)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.CommandText = "DELETE FROM MeasuredDataOA WHERE OADataID = "
                            + oaDataID;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same pattern for one MeasuredDataFFT row; unlike deleteSubDatas, this leaves any file
        /// named in the row's Folder_File on disk.
        /// </summary>
        public static bool DeleteFFTData(string dbPath, int fftDataID)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.CommandText = "DELETE FROM MeasuredDataFFT WHERE FFTDataID = "
                            + fftDataID;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same pattern for one MeasuredDataWV row; any file named in its Folder_File is likewise
        /// left on disk.
        /// </summary>
        public static bool DeleteWVData(string dbPath, int wvDataID)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.CommandText = "DELETE FROM MeasuredDataWV WHERE WVDataID = "
                            + wvDataID;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes one machine memo by MachineMemoID; true is returned whether or not a row
        /// matched.
        /// </summary>
        public static bool DeleteMemoMachine(string dbPath, int machineMemoID)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.CommandText = "DELETE FROM MeasuredMemoMachine WHERE MachineMemoID = "
                            + machineMemoID;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes one point memo by PointMemoID; true is returned whether or not a row matched.
        /// </summary>
        public static bool DeleteMemoPoint(string dbPath, int pointMemoID)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.CommandText = "DELETE FROM MeasuredMemoPoint WHERE PointMemoID = "
                            + pointMemoID;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgDBErrorDeleteData,
                    Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }
    }
}
