/*
 * Reads and writes rows of the MasterPoint table in an SQLite database file: a point's name,
 * direction, five nullable integer memo values, PointNo, Editable flag and image file path. Each
 * method either opens its own connection from a database path or works on a connection or command
 * that the caller supplies. Most methods catch failures, show a message box and return a failure
 * value (false, 0, -1 or an empty string). SetPointConnected2 instead rethrows step failures as
 * exceptions. Writes go through SetPointConnected or SetPointConnected2. Each inserts a new point
 * when the ID is 0 and updates the existing row otherwise, then refreshes the machine's point IDs
 * through Database. SetPoint wraps SetPointConnected with a connection of its own.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace PelriRel
{
    /// <summary>
    /// Static helpers only; the class keeps no state, so each call builds its own command and,
    /// unless one is given, its own connection.
    /// </summary>
    class DBPoint
    {
        /// <summary>
        /// Loads one MasterPoint row by ID into data. Returns true whenever the query ran, even if
        /// no row matched, in which case data stays null. On any error it shows a message box and
        /// returns false, leaving data null or partly filled.
        /// </summary>
        public static bool GetPoint(string dbPath,
            int pointID,
            out Database.PointData data,
            System.Data.SQLite.SQLiteConnection givenConnection)
        {
            // data is an out parameter, so it must be assigned before any return; null is what the
            // caller sees when no row matched.
            data = null;
            // When givenConnection is supplied it is used as is: it is not opened, closed or
            // disposed here, so the caller can go on using it afterwards.
            using (System.Data.SQLite.SQLiteConnection ownConnection
                = (givenConnection == null)
                ? new System.Data.SQLite.SQLiteConnection("Data Source = " + dbPath)
                : null)
            {
                // From here on connection is whichever connection is in use; only ownConnection is
                // disposed by the using block.
                System.Data.SQLite.SQLiteConnection connection = ownConnection ?? givenConnection;
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
                {
                    try
                    {
                        // A supplied connection is not opened here, so it must already be open;
                        // otherwise ExecuteReader throws and the catch below reports a read error.
                        if (givenConnection == null)
                        {
                            connection.Open();
                        }

                        command.Connection = connection;

                        command.CommandText = "SELECT * FROM MasterPoint WHERE PointID = " + pointID;
                        using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // Only the first row returned is read; any further rows with the same
                            // PointID are ignored.
                            if (reader.Read())
                            {
                                data = new Database.PointData();
                                data.Name = reader["PointName"].ToString();
                                // PointID goes through ToString and int.Parse, so a NULL or
                                // non-numeric value throws here and ends in the catch with data
                                // already created but only partly filled.
                                data.PointID = int.Parse(reader["PointID"].ToString());
                                data.Direction = reader["Direction"].ToString();
                                // Each memo column is read through its ordinal so IsDBNull can be
                                // checked first; NULL becomes null in the int? field, and any
                                // other value is read with GetInt32.
                                int nOrd = reader.GetOrdinal("PointMemo1 Label");
                                data.Memo1 = (!reader.IsDBNull(nOrd)) ? reader.GetInt32(nOrd) : (int?)null;
                                nOrd = reader.GetOrdinal("PointMemo2 Label");
                                data.Memo2 = (!reader.IsDBNull(nOrd)) ? reader.GetInt32(nOrd) : (int?)null;
                                nOrd = reader.GetOrdinal("PointMemo3 Label");
                                data.Memo3 = (!reader.IsDBNull(nOrd)) ? reader.GetInt32(nOrd) : (int?)null;
                                nOrd = reader.GetOrdinal("PointMemo4 Label");
                                data.Memo4 = (!reader.IsDBNull(nOrd)) ? reader.GetInt32(nOrd) : (int?)null;
                                nOrd = reader.GetOrdinal("PointMemo5 Label");
                                data.Memo5 = (!reader.IsDBNull(nOrd)) ? reader.GetInt32(nOrd) : (int?)null;
                            }
                        }

                        // Only a connection opened by this method is closed here; a supplied one
                        // stays open for the caller.
                        if (givenConnection == null)
                        {
                            connection.Close();
                        }
                    }
                    catch
                    {
                        // Any exception, whether from opening, the query or parsing, is shown to
                        // the user and turned into false.
                        MessageBox.Show(
                            Properties.Resources.msgDBErrorPointRead,
                            Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Opens its own connection and hands the work to SetPointConnected. It returns the point's
        /// ID, the newly assigned ID for an insert, or 0 when SetPointConnected fails or refuses
        /// the insert or the connection cannot be opened.
        /// </summary>
        public static int SetPoint(string dbPath, int machineID, int pointID, Database.PointData data)
        {
            using (System.Data.SQLite.SQLiteConnection connection
                = new System.Data.SQLite.SQLiteConnection("Data Source = " + dbPath))
            {
                try
                {
                    connection.Open();

                    // SetPointConnected catches its own exceptions and returns 0, so the catch
                    // below mainly handles failures of Open or Close.
                    pointID = SetPointConnected(machineID, pointID, data, connection);

                    connection.Close();
                }
                catch
                {
                    MessageBox.Show(
                        Properties.Resources.msgDBErrorPointWrite,
                        Properties.Resources.msgDatabaseError);
                    // 0 is the same failure value that SetPointConnected returns.
                    pointID = 0;
                }
            }

            return pointID;
        }

        /// <summary>
        /// Inserts a new point when pointID is 0 and otherwise updates that row, on a connection
        /// that must already be open. Afterwards it refreshes the machine's point IDs through
        /// Database.SetPointIDsConnected. It returns the point's ID, which is the new one after an
        /// insert. It returns 0 when the point limit is reached, a step fails or the refresh
        /// returns false.
        /// </summary>
        public static int SetPointConnected(int machineID, 
            int pointID, 
            Database.PointData data, 
            System.Data.SQLite.SQLiteConnection connection)
        {
            using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
            {
                try
                {
                    command.Connection = connection;
                    // Any non-zero pointID is treated as an existing row; an UPDATE that matches
                    // no row raises no error, so that ID is still returned.
                    if (pointID == 0)
                    {
                        // Check the number of points
                        try
                        {
                            // The limit is counted per machine. For example, with
                            // Database.MaxPointNum at 100 and 100 rows already stored for
                            // machineID, the insert is refused and 0 is returned.
                            command.CommandText = "SELECT COUNT(*) FROM MasterPoint WHERE MachineID = " + machineID;
                            if (Convert.ToInt32(command.ExecuteScalar()) >= Database.MaxPointNum)
                            {
                                MessageBox.Show(
                                    string.Format(
                                        Properties.Resources.msgExceedMaxPointNum,
                                        Database.MaxPointNum));
                                return 0;
                            }
                        }
                        catch
                        {
                            // Each step rethrows as an Exception whose message is a resource text,
                            // so the outer catch shows a step-specific message instead of the
                            // SQLite one.
                            throw new Exception(Properties.Resources.msgDBErrorPointRead);
                        }

                        // Get new ID
                        try
                        {
                            // The new ID is one more than the largest PointID in the whole table,
                            // across all machines. With IDs 3, 7 and 12 present, the new point
                            // gets 13. On an empty table MAX returns NULL and the point gets 1.
                            command.CommandText = "SELECT MAX(PointID) AS PlID FROM MasterPoint";
                            using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    int nOrd = reader.GetOrdinal("PlID");
                                    if (!reader.IsDBNull(nOrd))
                                    {
                                        pointID = reader.GetInt32(nOrd) + 1;
                                    }
                                    else
                                    {
                                        pointID = 1;
                                    }

                                    // The assigned ID and Editable = 0 are written back into the
                                    // caller's data object, so the caller sees them after the
                                    // call.
                                    data.PointID = pointID;
                                    data.Editable = 0;
                                }
                            }
                        }
                        catch
                        {
                            throw new Exception(Properties.Resources.msgDBErrorPointRead);
                        }

                        // Insert new point data with the new ID
                        try
                        {
                            // The memo column names contain spaces, so they are quoted in the
                            // column list.
                            command.CommandText = "INSERT INTO MasterPoint (PointID,PointName,PointNo,MachineID,Direction,";
                            command.CommandText += "'PointMemo1 Label','PointMemo2 Label','PointMemo3 Label',";
                            command.CommandText += "'PointMemo4 Label','PointMemo5 Label',Editable) ";
                            command.CommandText += " VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11)";

                            // @1 to @11 follow the column order above. PointNo comes from data as
                            // given, while PointID and Editable were set in the previous step.
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@1", data.PointID));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@2", data.Name));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@3", data.PointNo));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@4", machineID));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@5", data.Direction));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@6", data.Memo1));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@7", data.Memo2));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@8", data.Memo3));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@9", data.Memo4));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@10", data.Memo5));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@11", data.Editable));

                            command.ExecuteNonQuery();
                        }
                        catch
                        {
                            throw new Exception(Properties.Resources.msgDBErrorPointWrite);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Only the name, direction and the five memo values are changed;
                            // PointNo, MachineID, Editable and BmpFile keep their stored values.
                            command.CommandText = "UPDATE MasterPoint SET PointName=@1,Direction=@2,";
                            command.CommandText += "'PointMemo1 Label'=@3,'PointMemo2 Label'=@4,";
                            command.CommandText += "'PointMemo3 Label'=@5,'PointMemo4 Label'=@6,";
                            command.CommandText += "'PointMemo5 Label'=@7 WHERE PointID=@8";

                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@1", data.Name));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@2", data.Direction));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@3", data.Memo1));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@4", data.Memo2));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@5", data.Memo3));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@6", data.Memo4));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@7", data.Memo5));
                            command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@8", pointID));

                            command.ExecuteNonQuery();
                        }
                        catch
                        {
                            throw new Exception(Properties.Resources.msgDBErrorPointWrite);
                        }
                    }

                    // Runs after both the insert and the update path; when it returns false, 0 is
                    // returned even though the insert or update has already executed.
                    if (!Database.SetPointIDsConnected(machineID, connection))
                    {
                        return 0;
                    }
                }
                catch (Exception e)
                {
                    // Shows the message of whichever step failed, such as msgDBErrorPointRead or
                    // msgDBErrorPointWrite, and returns 0.
                    MessageBox.Show(e.Message, Properties.Resources.msgDatabaseError);
                    return 0;
                }
            }

            return pointID;
        }

        /// <summary>
        /// Same insert-or-update flow as SetPointConnected, but on a command supplied by the
        /// caller, whose connection must be open. It has no outer catch: step failures are rethrown
        /// as exceptions carrying resource messages, for the caller to handle. Only the point limit
        /// is reported here, by a message box followed by a return of 0. CommandText is
        /// overwritten, and the parameters added here stay on the command after it returns.
        /// </summary>
        public static int SetPointConnected2(int machineID,
            int pointID,
            Database.PointData data,
            System.Data.SQLite.SQLiteCommand command)
        {
            if (pointID == 0)
            {
                // Check the number of points
                try
                {
                    // Same per-machine limit as in SetPointConnected, counted on the caller's
                    // command.
                    command.CommandText = "SELECT COUNT(*) FROM MasterPoint WHERE MachineID = " + machineID;
                    if (Convert.ToInt32(command.ExecuteScalar()) >= Database.MaxPointNum)
                    {
                        MessageBox.Show(
                            string.Format(
                                Properties.Resources.msgExceedMaxPointNum,
                                Database.MaxPointNum));
                        return 0;
                    }
                }
                catch
                {
                    throw new Exception(Properties.Resources.msgDBErrorPointRead);
                }

                // Get new ID
                try
                {
                    // The new ID is computed as in SetPointConnected: the table-wide maximum plus
                    // one, or 1 when the table is empty.
                    command.CommandText = "SELECT MAX(PointID) AS PlID FROM MasterPoint";
                    using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            int nOrd = reader.GetOrdinal("PlID");
                            if (!reader.IsDBNull(nOrd))
                            {
                                pointID = reader.GetInt32(nOrd) + 1;
                            }
                            else
                            {
                                pointID = 1;
                            }

                            data.PointID = pointID;
                            data.Editable = 0;
                            // Unlike SetPointConnected, a new point here also gets PointNo set
                            // from the strDummy resource, and the insert below stores it.
                            data.PointNo = Properties.Resources.strDummy;
                        }
                    }
                }
                catch
                {
                    throw new Exception(Properties.Resources.msgDBErrorPointRead);
                }

                // Insert new point data with the new ID
                try
                {
                    // The inserted PointNo is the strDummy value just set above, not whatever the
                    // caller had put in data.
                    command.CommandText = "INSERT INTO MasterPoint (PointID,PointName,PointNo,MachineID,Direction,";
                    command.CommandText += "'PointMemo1 Label','PointMemo2 Label','PointMemo3 Label',";
                    command.CommandText += "'PointMemo4 Label','PointMemo5 Label',Editable) ";
                    command.CommandText += " VALUES (@1,@2,@3,@4,@5,@6,@7,@8,@9,@10,@11)";

                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@1", data.PointID));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@2", data.Name));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@3", data.PointNo));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@4", machineID));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@5", data.Direction));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@6", data.Memo1));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@7", data.Memo2));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@8", data.Memo3));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@9", data.Memo4));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@10", data.Memo5));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@11", data.Editable));

                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw new Exception(Properties.Resources.msgDBErrorPointWrite);
                }
            }
            else
            {
                try
                {
                    command.CommandText = "UPDATE MasterPoint SET PointName=@1,Direction=@2,";
                    command.CommandText += "'PointMemo1 Label'=@3,'PointMemo2 Label'=@4,";
                    command.CommandText += "'PointMemo3 Label'=@5,'PointMemo4 Label'=@6,";
                    command.CommandText += "'PointMemo5 Label'=@7 WHERE PointID=@8";

                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@1", data.Name));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@2", data.Direction));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@3", data.Memo1));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@4", data.Memo2));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@5", data.Memo3));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@6", data.Memo4));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@7", data.Memo5));
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@8", pointID));

                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw new Exception(Properties.Resources.msgDBErrorPointWrite);
                }
            }

            // Uses the command-based refresh and passes the same command on.
            if (!Database.SetPointIDsConnected2(machineID, command))
            {
                return 0;
            }

            return pointID;
        }

        /// <summary>
        /// Looks up a point by exact name and direction within one machine. On a match, data gets
        /// the PointID and Name of the first matching row. When nothing matches, data keeps the
        /// fresh object and true is still returned. false comes only with a message box when the
        /// query fails.
        /// </summary>
        public static bool SearchPoint(string dbPath,
            string name,
            string direction,
            int machineID,
            out Database.PointData data)
        {
            // data is never null on return, so a miss shows only through fields left unset.
            data = new Database.PointData();
            using (System.Data.SQLite.SQLiteConnection connection
                = new System.Data.SQLite.SQLiteConnection("Data Source = " + dbPath))
            {
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
                {
                    try
                    {
                        connection.Open();

                        command.Connection = connection;

                        // name and direction are bound as parameters, while machineID, an int, is
                        // formatted into the text.
                        command.CommandText = "SELECT * FROM MasterPoint WHERE PointName = @1"
                            + " AND Direction = @2 AND MachineID = " + machineID.ToString();
                        command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@1", name));
                        command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@2", direction));

                        using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                data.PointID = int.Parse(reader["PointID"].ToString());
                                data.Name = reader["PointName"].ToString();
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show(Properties.Resources.msgDBErrorPointSearch,
                        Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the BmpFile path stored for one point. It returns an empty string when no row
        /// matches, the column is NULL or reading fails; a failure also shows a message box.
        /// </summary>
        public static string GetPointImage(string dbPath, int pointID)
        {
            string file = "";
            try
            {
                using (System.Data.SQLite.SQLiteConnection connection
                    = new System.Data.SQLite.SQLiteConnection("Data Source = " + dbPath))
                {
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;

                        command.CommandText = "SELECT * FROM MasterPoint WHERE PointID = " + pointID;

                        using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                int nOrd = reader.GetOrdinal("BmpFile");
                                if (!reader.IsDBNull(nOrd))
                                {
                                    file = reader.GetString(nOrd);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(
                    Properties.Resources.msgDBErrorPointRead,
                    Properties.Resources.msgDatabaseError);
            }

            return file;
        }

        /// <summary>
        /// Appends to the two caller-owned lists, in the reader's row order, the ID and BmpFile of
        /// every point whose BmpFile is not NULL, so pointIDs[i] pairs with bmpFiles[i]. Returns
        /// pointIDs.Count, which includes any entries the list held before the call. On failure it
        /// shows a message box and returns -1, and entries added before the failure stay in the
        /// lists.
        /// </summary>
        public static int GetAllPointImage(string dbPath, 
            List<int> pointIDs,
            List<string> bmpFiles)
        {
            string file = "";
            try
            {
                using (System.Data.SQLite.SQLiteConnection connection
                    = new System.Data.SQLite.SQLiteConnection("Data Source = " + dbPath))
                {
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;

                        // Scans all points of all machines; there is no machine filter.
                        command.CommandText = "SELECT * FROM MasterPoint";
                        using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A NULL or non-numeric PointID makes int.Parse throw, which ends
                                // the whole scan with -1.
                                int pointID = int.Parse(reader["PointID"].ToString());
                                int nOrd = reader.GetOrdinal("BmpFile");
                                if (!reader.IsDBNull(nOrd))
                                {
                                    file = reader.GetString(nOrd);
                                    pointIDs.Add(pointID);
                                    bmpFiles.Add(file);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(
                    Properties.Resources.msgDBErrorPointImageList,
                    Properties.Resources.msgDatabaseError);
                return -1;
            }

            return pointIDs.Count;
        }


        /// <summary>
        /// Stores pointImagePath as the BmpFile of one point. Returns true when the UPDATE ran,
        /// including when no row had that ID, and false after a message box on any error.
        /// </summary>
        public static bool SetPointImage(string dbPath, int pointID, string pointImagePath)
        {
            try
            {
                using (System.Data.SQLite.SQLiteConnection connection
                    = new System.Data.SQLite.SQLiteConnection("Data Source = " + dbPath))
                {
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.CommandText = "UPDATE MasterPoint SET BmpFile=@1 WHERE PointID=@2";
                        command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@1", pointImagePath));
                        command.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@2", pointID));
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                MessageBox.Show(
                    Properties.Resources.msgDBErrorPointWrite,
                    Properties.Resources.msgDatabaseError);
                return false;
            }

            return true;
        }
    }
}
