/*
 * Reads the measurement rows stored for one measurement point from a SQLite database and checks or
 * changes individual rows. Each of the three Read methods opens its own connection and counts the
 * point's rows. It then streams them in DateTime order into the caller's list, looks up each row's
 * pickup name in UTLPickupDB, and fills the shared static IsValidPickup grid. FileSearch walks
 * every FFT and WV row in the interface database and asks PDMan whether each referenced data file
 * exists on the device. The Update methods move one row to another point by rewriting its PointID.
 * Every method reports failure through a message box and returns false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.SQLite;
using PelriRel.Properties;

namespace PelriRel
{
    /// <summary>
    /// Stateless apart from IsValidPickup, so every method is static and opens and disposes its own
    /// connection per call.
    /// </summary>
    class DBMeasData
    {
        /// <summary>
        /// One row per database row read by the most recent Read call and one column per pickup
        /// mode. Each Read call replaces the whole array, so a caller must use it after the
        /// matching Read and before the next one. The second dimension is OAPickupMode.modeNum
        /// after ReadOAData but PickupMode.modeNum after ReadFFTData or ReadWVData.
        /// </summary>
        public static bool[,] IsValidPickup;

        /// <summary>
        /// Fills oaDatas with the MeasuredDataOA rows whose PointID equals id, oldest first, and
        /// rebuilds IsValidPickup alongside it. Returns false after showing a message if any query
        /// or conversion inside the try throws.
        /// </summary>
        public static bool ReadOAData(string dbPath, string id, List<Database.OAData> oaDatas)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    try
                    {
                        // Cleared before the connection opens, so a failed open leaves the caller
                        // with an empty list rather than stale data.
                        oaDatas.Clear();
                        conn.Open();
                        com.Connection = conn;

                        // The count is taken first because it sizes IsValidPickup before any row
                        // is read.
                        com.CommandText = "SELECT COUNT(*) FROM MeasuredDataOA WHERE PointID = @id";
                        // The @id parameter stays on com and is reused unchanged by the SELECT
                        // that follows, because only CommandText is replaced.
                        com.Parameters.AddWithValue("@id", id);
                        int count = Convert.ToInt32(com.ExecuteScalar());
                        // Every cell starts false; the loop below sets each cell of every row it
                        // reads explicitly.
                        IsValidPickup = new bool[count, (int)Database.OAPickupMode.modeNum];

                        // Ascending DateTime order makes list index i and IsValidPickup row i
                        // refer to the same measurement.
                        com.CommandText = "SELECT * FROM MeasuredDataOA WHERE PointID = @id ORDER BY DateTime ASC";
                        using (SQLiteDataReader dr = com.ExecuteReader())
                        {
                            // At most count rows are taken even if more match by now; the break
                            // below covers the case where fewer rows come back than were counted.
                            for (int i = 0; i < count; i++)
                            {
                                Database.OAData oaData = new Database.OAData();
                                if (!dr.Read())
                                {
                                    break;
                                }

                                // Kept as text for the pickup-name lookup further down; a NULL
                                // column becomes an empty string here.
                                string PickupTypeID = dr["PickupTypeID"].ToString();

                                // Parsed from text so any numeric column type works, but a NULL ID
                                // makes int.Parse throw and sends control to the catch.
                                oaData.OADataID = int.Parse(dr["OADataID"].ToString());
                                int IdxField = dr.GetOrdinal("DateTime");
                                string DateTime = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                // Passing false for useUserOverride parses with the current
                                // culture's standard formats and ignores the user's own regional
                                // customisations.
                                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name, false);
                                oaData.DateTime = System.DateTime.Parse(DateTime, ci);
                                IdxField = dr.GetOrdinal("PointID");
                                oaData.PointID = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("PickupTypeID");
                                oaData.PickupTypeID = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("PickupSensitivity");
                                oaData.PickupSensitivity = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                IdxField = dr.GetOrdinal("UnitSetting");
                                oaData.UnitSetting = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("Range");
                                oaData.Range = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                IdxField = dr.GetOrdinal("TimeConst");
                                oaData.TimeConst = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                IdxField = dr.GetOrdinal("Average");
                                oaData.Average = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                IdxField = dr.GetOrdinal("AverageTimes");
                                oaData.AverageTimes = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("Remark");
                                // Remark becomes an empty string on NULL, unlike the other text
                                // fields, which stay null.
                                oaData.Remark = dr.IsDBNull(IdxField) ? "" : dr.GetString(IdxField);
                                IdxField = dr.GetOrdinal("SingleMeas");
                                oaData.SingleMeas = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("SingleMode");
                                oaData.SingleMode = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);

                                // The measurement values are read by position: modeNum times
                                // typeNum consecutive columns starting at A_Rms, grouped by mode.
                                // The column read for mode j and type k is ordinal(A_Rms) + j *
                                // typeNum + k. For example, j = 1, k = 0 reads the column typeNum
                                // places after A_Rms.
                                IdxField = dr.GetOrdinal("A_Rms");
                                for (int j = 0; j < (int)Database.OAPickupMode.modeNum; j++)
                                {
                                    // A mode counts as valid only when its second data type (k ==
                                    // 1) holds a non-NULL, non-zero value. A NULL or 0 there
                                    // leaves the cell false whatever the other types contain.
                                    IsValidPickup[i, j] = false;
                                    for (int k = 0; k < (int)Database.DataType.typeNum; k++)
                                    {
                                        if (dr.IsDBNull(IdxField))
                                        {
                                            oaData.MeasData[j, k] = null;
                                        }
                                        else
                                        {
                                            oaData.MeasData[j, k] = dr.GetDouble(IdxField);
                                            if (k == 1 && oaData.MeasData[j, k] != 0) IsValidPickup[i, j] = true;
                                        }
                                        // Advanced after every cell, NULL or not, so the position
                                        // stays aligned with the column layout.
                                        IdxField++;
                                    }
                                }

                                // Runs on the same open connection while the outer reader is still
                                // positioned on the current row.
                                using (SQLiteCommand com2 = new SQLiteCommand())
                                {
                                    com2.Connection = conn;
                                    com2.CommandText = "SELECT * FROM UTLPickupDB WHERE PickupTypeID = @PickupTypeID";
                                    com2.Parameters.AddWithValue("@PickupTypeID", PickupTypeID);
                                    using (SQLiteDataReader dr2 = com2.ExecuteReader())
                                    {
                                        // If several pickup rows share the ID, the last one read
                                        // wins. If none match, this code leaves PickupTypeName
                                        // unassigned.
                                        while (dr2.Read())
                                        {
                                            oaData.PickupTypeName = dr2["PickupName"].ToString();
                                        }
                                    }
                                }
                                // In this method every row read is added, so list index and
                                // IsValidPickup row always match.
                                oaDatas.Add(oaData);
                            }
                        }
                    }
                    catch
                    {
                        // Rows already added stay in oaDatas and IsValidPickup may be partly
                        // filled when this path is taken. Exceptions from constructing the
                        // connection or command are outside the try and reach the caller.
                        MessageBox.Show(Resources.msgDBErrorMeasData, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same flow as ReadOAData for MeasuredDataFFT, except that validity comes from the row's
        /// Mode text rather than from measurement values. Rows whose mode does not map are skipped.
        /// </summary>
        public static bool ReadFFTData(string dbPath, string id, List<Database.FFTData> fftDatas)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    try
                    {
                        fftDatas.Clear();
                        conn.Open();
                        com.Connection = conn;

                        com.CommandText = "SELECT COUNT(*) FROM MeasuredDataFFT WHERE PointID = @id";
                        com.Parameters.AddWithValue("@id", id);
                        int count = Convert.ToInt32(com.ExecuteScalar());
                        // Sized by PickupMode.modeNum, not OAPickupMode, so the grid's width
                        // differs from the one ReadOAData builds.
                        IsValidPickup = new bool[count, (int)Database.PickupMode.modeNum];
                        
                        com.CommandText = "SELECT * FROM MeasuredDataFFT WHERE PointID = @id ORDER BY DateTime ASC";
                        using (SQLiteDataReader dr = com.ExecuteReader())
                        {
                            for (int i = 0; i < count; i++)
                            {
                                Database.FFTData fftData = new Database.FFTData();
                                if (!dr.Read())
                                {
                                    break;
                                }

                                // Captured as text before the field reads so the pickup-name
                                // lookup can bind it later.
                                string PickupTypeID = dr["PickupTypeID"].ToString();

                                fftData.FFTDataID = int.Parse(dr["FFTDataID"].ToString());
                                int IdxField = dr.GetOrdinal("DateTime");
                                string DateTime = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name, false);
                                fftData.DateTime = System.DateTime.Parse(DateTime, ci);
                                IdxField = dr.GetOrdinal("PointID");
                                fftData.PointID = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("PickupTypeID");
                                fftData.PickupTypeID = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("PickupSensitivity");
                                fftData.PickupSensitivity = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                IdxField = dr.GetOrdinal("UnitSetting");
                                fftData.UnitSetting = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("Mode");
                                fftData.Mode = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                // Maps the Mode text to a column of IsValidPickup; a negative
                                // result marks a mode that has no column.
                                int modeValue = Database.GetPickupModeValue(fftData.Mode);
                                // When the mode has no column, the rest of the row is neither read
                                // nor added to fftDatas. That IsValidPickup row keeps all its
                                // cells false, so list index and grid row no longer match past
                                // that point.
                                if (modeValue >= 0)
                                {
                                    // Exactly one mode per row is marked valid, the one named in
                                    // its Mode column.
                                    IsValidPickup[i, modeValue] = true;
                                    IdxField = dr.GetOrdinal("Sampling");
                                    fftData.Sampling = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("Range");
                                    fftData.Range = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("TimeConst");
                                    fftData.TimeConst = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                    IdxField = dr.GetOrdinal("Time");
                                    fftData.Time = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                    IdxField = dr.GetOrdinal("Frequency");
                                    fftData.Frequency = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("Line");
                                    fftData.Line = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("Average");
                                    fftData.Average = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("AverageTimes");
                                    fftData.AverageTimes = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("WindowType");
                                    fftData.WindowType = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("Trigger");
                                    fftData.Trigger = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("TriggerLevel");
                                    fftData.TriggerLevel = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("TriggerDelay");
                                    fftData.TriggerDelay = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("Remark");
                                    fftData.Remark = dr.IsDBNull(IdxField) ? "" : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("Folder_File");
                                    // The full stored path of the data file; FileSearch later
                                    // takes the name after its last backslash from this same
                                    // column.
                                    fftData.FolderFile = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);

                                    // Pickup name lookup done per kept row on the shared
                                    // connection, as in ReadOAData.
                                    using (SQLiteCommand com2 = new SQLiteCommand())
                                    {
                                        com2.Connection = conn;
                                        com2.CommandText = "SELECT * FROM UTLPickupDB WHERE PickupTypeID = @PickupTypeID";
                                        com2.Parameters.AddWithValue("@PickupTypeID", PickupTypeID);
                                        using (SQLiteDataReader dr2 = com2.ExecuteReader())
                                        {
                                            while (dr2.Read())
                                            {
                                                fftData.PickupTypeName = dr2["PickupName"].ToString();
                                            }
                                        }
                                    }
                                    fftDatas.Add(fftData);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Same partial-result behaviour as ReadOAData: entries added before the
                        // exception stay in the list.
                        MessageBox.Show(Resources.msgDBErrorMeasData, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same flow as ReadFFTData for MeasuredDataWV, reading the waveform-specific columns
        /// MemSamplingNum and dataVersion instead of the FFT-only ones.
        /// </summary>
        public static bool ReadWVData(string dbPath, string id, List<Database.WVData> wvDatas)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    try
                    {
                        wvDatas.Clear();
                        conn.Open();
                        com.Connection = conn;
                        com.CommandText = "SELECT COUNT(*) FROM MeasuredDataWV WHERE PointID = @id";
                        com.Parameters.AddWithValue("@id", id);
                        int count = Convert.ToInt32(com.ExecuteScalar());
                        // Uses PickupMode.modeNum like the FFT reader, so after either of these
                        // calls the grid has the same width.
                        IsValidPickup = new bool[count, (int)Database.PickupMode.modeNum];

                        com.CommandText = "SELECT * FROM MeasuredDataWV WHERE PointID = @id ORDER BY DateTime ASC";
                        using (SQLiteDataReader dr = com.ExecuteReader())
                        {
                            for (int i = 0; i < count; i++)
                            {
                                Database.WVData wvData = new Database.WVData();
                                if (!dr.Read())
                                {
                                    break;
                                }

                                string PickupTypeID = dr["PickupTypeID"].ToString();

                                wvData.WVDataID = int.Parse(dr["WVDataID"].ToString());
                                int IdxField = dr.GetOrdinal("DateTime");
                                string DateTime = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name, false);
                                wvData.DateTime = System.DateTime.Parse(DateTime, ci);
                                IdxField = dr.GetOrdinal("PointID");
                                wvData.PointID = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("PickupTypeID");
                                wvData.PickupTypeID = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("PickupSensitivity");
                                wvData.PickupSensitivity = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                IdxField = dr.GetOrdinal("UnitSetting");
                                wvData.UnitSetting = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                IdxField = dr.GetOrdinal("Mode");
                                wvData.Mode = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                // A negative mode value skips the row entirely, leaving its grid
                                // row all false and not adding it to wvDatas.
                                int modeValue = Database.GetPickupModeValue(wvData.Mode);
                                if (modeValue >= 0)
                                {
                                    IsValidPickup[i, modeValue] = true;
                                    IdxField = dr.GetOrdinal("Sampling");
                                    wvData.Sampling = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("MemSamplingNum");
                                    wvData.MemSamplingNum = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("Range");
                                    wvData.Range = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("TimeConst");
                                    wvData.TimeConst = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                    IdxField = dr.GetOrdinal("Time");
                                    wvData.Time = dr.IsDBNull(IdxField) ? (double?)null : dr.GetDouble(IdxField);
                                    IdxField = dr.GetOrdinal("Trigger");
                                    wvData.Trigger = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("TriggerLevel");
                                    wvData.TriggerLevel = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("TriggerDelay");
                                    wvData.TriggerDelay = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);
                                    IdxField = dr.GetOrdinal("Remark");
                                    wvData.Remark = dr.IsDBNull(IdxField) ? "" : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("Folder_File");
                                    wvData.FolderFile = dr.IsDBNull(IdxField) ? null : dr.GetString(IdxField);
                                    IdxField = dr.GetOrdinal("dataVersion");
                                    // NULL stays null here; the code does not substitute a default
                                    // version.
                                    wvData.dataVersion = dr.IsDBNull(IdxField) ? (int?)null : dr.GetInt32(IdxField);

                                    using (SQLiteCommand com2 = new SQLiteCommand())
                                    {
                                        com2.Connection = conn;
                                        com2.CommandText = "SELECT * FROM UTLPickupDB WHERE PickupTypeID = @PickupTypeID";
                                        com2.Parameters.AddWithValue("@PickupTypeID", PickupTypeID);
                                        using (SQLiteDataReader dr2 = com2.ExecuteReader())
                                        {
                                            while (dr2.Read())
                                            {
                                                wvData.PickupTypeName = dr2["PickupName"].ToString();
                                            }
                                        }
                                    }
                                    wvDatas.Add(wvData);
                                }
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show(Resources.msgDBErrorMeasData, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks that every FFT and WV row in the interface database, for all points, names a data
        /// file that PDMan reports as present on the device. Stops at the first missing or empty
        /// name and shows a message. Returns true only if every row passes.
        /// </summary>
        public static bool FileSearch(string deviceID, string deviceWaveFolder)
        {
            // Opens Database.InterfaceDBPath rather than taking a path argument like the other
            // methods.
            using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + Database.InterfaceDBPath))
            {
                using (SQLiteCommand com = new SQLiteCommand())
                {
                    try
                    {
                        conn.Open();
                        com.Connection = conn;

                        // No WHERE clause: every FFT row is checked, whatever point it belongs to.
                        com.CommandText = "SELECT * FROM MeasuredDataFFT";
                        using (SQLiteDataReader dr = com.ExecuteReader())
                        {
                            // FFT files are looked up in the FFT subfolder of the device wave
                            // folder, so a folder "W" gives "W\FFT".
                            string folder = deviceWaveFolder + "\\FFT";
                            while (dr.Read())
                            {
                                // A NULL Folder_File becomes an empty string here and then takes
                                // the no-data-file branch.
                                string FileName = dr["Folder_File"].ToString();
                                // Only the name after the last backslash is passed on: "A\B\C.dat"
                                // yields "C.dat", and a value with no backslash is used whole.
                                int index = FileName.LastIndexOf("\\");
                                string dataFileName = "";
                                if (index >= 0)
                                {
                                    dataFileName = FileName.Substring(index + 1);
                                }
                                else
                                {
                                    dataFileName = FileName;
                                }

                                // A path that is empty or ends in a backslash produces an empty
                                // name and stops the whole search.
                                if (dataFileName == "")
                                {
                                    MessageBox.Show(Resources.msgNoDataFile, Resources.msgFileSearchError);
                                    return false;
                                }
                                else
                                {
                                    // The first file reported missing ends the search; later rows
                                    // and the whole WV pass are not checked.
                                    if(!PDMan.IsFileExist(deviceID, dataFileName, folder))
                                    {
                                        MessageBox.Show(Resources.msgFileNotFound, Resources.msgFileSearchError);
                                        return false;
                                    }
                                }
                            }
                        }

                        // Reuses the same command and connection; the FFT reader has already been
                        // disposed, so the new reader can start.
                        com.CommandText = "SELECT * FROM MeasuredDataWV";
                        using (SQLiteDataReader dr = com.ExecuteReader())
                        {
                            // WV files are looked up in the WV subfolder of the same device wave
                            // folder.
                            string folder = deviceWaveFolder + "\\WV";
                            while (dr.Read())
                            {
                                string FileName = dr["Folder_File"].ToString();
                                int index = FileName.LastIndexOf("\\");
                                string dataFileName = "";
                                if (index >= 0)
                                {
                                    dataFileName = FileName.Substring(index + 1);
                                }
                                else
                                {
                                    dataFileName = FileName;
                                }

                                if (dataFileName == "")
                                {
                                    MessageBox.Show(Resources.msgNoDataFile, Resources.msgFileSearchError);
                                    return false;
                                }
                                else
                                {
                                    if (!PDMan.IsFileExist(deviceID, dataFileName, folder))
                                    {
                                        MessageBox.Show(Resources.msgFileNotFound, Resources.msgFileSearchError);
                                        return false;
                                    }
                                }
                            }
                        }
                        // Reached only when every row of both tables has a non-empty name that was
                        // reported present; two empty tables also give true.
                        return true;
                    }
                    catch
                    {
                        // Any exception while querying or checking, including one raised inside
                        // PDMan.IsFileExist, ends here with its own message.
                        MessageBox.Show(Resources.msgFileSearchException, Resources.msgFileSearchError);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Reassigns one OA row to another point by setting its PointID. The try encloses
        /// connection creation too, so every failure shows the move-error message and returns
        /// false.
        /// </summary>
        public static bool UpdateOAData(string dbPath, int OADataID, int PointID)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand com = new SQLiteCommand())
                    {
                        conn.Open();
                        com.Connection = conn;

                        // Both values are ints, so their ToString forms are plain digits spliced
                        // into the statement.
                        com.CommandText = "UPDATE MeasuredDataOA SET PointID = " + PointID.ToString() + " WHERE OADataID = " + OADataID.ToString();
                        // The affected-row count is ignored, so an OADataID that matches no row
                        // still returns true.
                        com.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch
            {
                MessageBox.Show(Resources.msgDBErrorMoveOneData, Resources.msgDatabaseError);
                return false;
            }
        }

        /// <summary>
        /// Same as UpdateOAData for one MeasuredDataFFT row keyed by FFTDataID; success means no
        /// exception, not that a row changed.
        /// </summary>
        public static bool UpdateFFTData(string dbPath, int FFTDataID, int PointID)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand com = new SQLiteCommand())
                    {
                        conn.Open();
                        com.Connection = conn;

                        // Built from two ints, so only digits are spliced into the statement.
                        com.CommandText = "UPDATE MeasuredDataFFT SET PointID = " + PointID.ToString() + " WHERE FFTDataID = " + FFTDataID.ToString();
                        com.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch
            {
                MessageBox.Show(Resources.msgDBErrorMoveOneData, Resources.msgDatabaseError);
                return false;
            }
        }

        /// <summary>
        /// Same as UpdateOAData for one MeasuredDataWV row keyed by WVDataID; returns true even
        /// when no row matches.
        /// </summary>
        public static bool UpdateWVData(string dbPath, int WVDataID, int PointID)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand com = new SQLiteCommand())
                    {
                        conn.Open();
                        com.Connection = conn;

                        // Built from two ints, so only digits are spliced into the statement.
                        com.CommandText = "UPDATE MeasuredDataWV SET PointID = " + PointID.ToString() + " WHERE WVDataID = " + WVDataID.ToString();
                        com.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch
            {
                MessageBox.Show(Resources.msgDBErrorMoveOneData, Resources.msgDatabaseError);
                return false;
            }
        }
    }
}
