/*
 * Holds unit labels and reads or writes the unit setting stored in the UnitSetting table of an
 * SQLite database file, each call opening and disposing its own connection. Errors are shown in a
 * message box; the read then returns 0 and the write returns false.
 */
namespace PelriRel
{
    class DBUnit
    {
        /// <summary>
        /// UnitTypeNum follows the three other values, so its value 3 is their count and matches
        /// the number of columns in UnitNames.
        /// </summary>
        public enum UnitType
        {
            Metric = 0,
            English,
            MetricMss,
            UnitTypeNum,
        }

        /// <summary>
        /// Indexed as [row, column] with 11 rows and 3 columns; a column index of 3 or more, or a
        /// row index of 11 or more, throws IndexOutOfRangeException.
        /// </summary>
        public static string[,] UnitNames =  { 
        { "G", "G", "m/s²" }, 
        { "mm/s", "inch/s", "mm/s" }, 
        { "μmp-p", "mi p-p", "μmp-p" }, 
        { "G", "G", "m/s²" }, 
        { "G", "G", "m/s²" }, 
        { "G", "G", "m/s²" }, 
        { "G", "G", "m/s²" }, 
        { "G", "G", "m/s²" }, 
        { "G", "G", "m/s²" }, 
        { "G", "G", "m/s²" }, 
        { "G", "G", "m/s²" } };

        /// <summary>
        /// Returns the integer in the first column of the first UnitSetting row; it returns 0 when
        /// the table is empty, the value is NULL or reading fails.
        /// </summary>
        public static int GetUnitSetting(string dbPath)
        {
            int unitSetting = 0;
            try
            {
                using (System.Data.SQLite.SQLiteConnection connection
                    = new System.Data.SQLite.SQLiteConnection("Data Source = " + dbPath))
                {
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
                    {
                        connection.Open();

                        command.Connection = connection;

                        command.CommandText = "SELECT * FROM UnitSetting";
                        using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                if (!reader.IsDBNull(0))
                                {
                                    // GetInt32 reads column 0 by position, so this relies on the
                                    // setting being the first column of the table.
                                    unitSetting = reader.GetInt32(0);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.msgDBErrorUnitSetRead,
                    Properties.Resources.msgDatabaseError);
            }
            return unitSetting;
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so it sets UnitSetting on every row; an empty table
        /// stays empty and true is still returned.
        /// </summary>
        public static bool SetUnitSetting(string dbPath, int unitSetting)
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
                        command.CommandText = "UPDATE UnitSetting SET UnitSetting=" + unitSetting;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.msgDBErrorUnitSetWrite,
                    Properties.Resources.msgDatabaseError);
                return false;
            }

            return true;
        }
    }
}
