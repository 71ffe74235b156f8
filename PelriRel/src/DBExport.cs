/*
 * Writes the plant, machine and point hierarchy from the SQLite database to a caller-supplied
 * writer as four-column comma-separated lines: plant, machine, point name and direction.
 * ExportDatabase walks MasterPlant on one connection and passes each plant to ExportMachineData,
 * which passes each machine to ExportPointData, all on that same open connection. A plant or
 * machine with no children still produces a line padded with empty columns. Each written line
 * reports one progress step when a background worker is set. A failure at any level shows its
 * message there and returns false, which the levels above pass on without a message of their own.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;
using System.Data.Common;

namespace PelriRel
{
    class DBExport
    {

        /// <summary>
        /// Returns true when every plant was written, and also when MasterPlant is empty and
        /// nothing is written. The writer is neither flushed nor closed here.
        /// </summary>
        public static bool ExportDatabase(string dbPath, StreamWriter writer)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        connection.Open();
                        command.Connection = connection;

                        command.CommandText = "SELECT * FROM MasterPlant";
                        using (SQLiteDataReader plReader = command.ExecuteReader())
                        {
                            while (plReader.Read())
                            {
                                string plantID = plReader["PlantID"].ToString();
                                string plantName = plReader["PlantName"].ToString();
                                if (!ExportMachineData(connection, writer, plantID, plantName))
                                    return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Messages are chosen by exact runtime type, so a subclass such as
                        // FileNotFoundException falls to the generic branch rather than the
                        // IOException one.
                        Type type = ex.GetType();
                        if (type == typeof(IOException))
                        {
                            MessageBox.Show(Properties.Resources.msgFileErrorPlantWrite,
                                Properties.Resources.msgFileError);
                        }
                        else if (type == typeof(SQLiteException))
                        {
                            MessageBox.Show(Properties.Resources.msgDBErrorPlantRead,
                                Properties.Resources.msgDatabaseError);
                        }
                        else
                        {
                            MessageBox.Show(MainForm.ErrorMessageTitle(ex));
                        }

                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Writes the point lines for all machines of one plant. A plant without machines still
        /// gets one line, such as P1,,, for a plant named P1.
        /// </summary>
        private static bool ExportMachineData(SQLiteConnection connection,
            StreamWriter writer, string plantID, string plantName)
        {
            using (SQLiteCommand command = new SQLiteCommand())
            {
                try
                {
                    command.Connection = connection;
                    command.CommandText = "SELECT * FROM MasterMachine WHERE PlantID = @PlantID";
                    command.Parameters.Add(new SQLiteParameter("@PlantID", plantID));
                    using (SQLiteDataReader mcReader = command.ExecuteReader())
                    {
                        int count = 0;
                        while (mcReader.Read())
                        {
                            string machineID = mcReader["MachineID"].ToString();
                            string machineName = mcReader["MachineName"].ToString();
                            // A false here means ExportPointData has already shown its message, so
                            // this returns false without showing another.
                            if (!ExportPointData(connection, writer, plantName, machineID, machineName))
                                return false;
                            count++;
                        }
                        // count stays 0 only when the plant has no machines, which keeps the one
                        // progress step per written line.
                        if (count == 0)
                        {
                            if (Progress.BGWorker != null) Progress.BGWorker.ReportProgress(1);

                            writer.WriteLine(plantName + ",,,");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Type type = ex.GetType();
                    if (type == typeof(IOException))
                    {
                        MessageBox.Show(Properties.Resources.msgFileErrorMachineWrite,
                            Properties.Resources.msgFileError);
                    }
                    else if (type == typeof(SQLiteException))
                    {
                        MessageBox.Show(Properties.Resources.msgDBErrorMachineRead,
                            Properties.Resources.msgDatabaseError);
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
        /// Public and takes an already open connection, so a single machine can be exported on its
        /// own. Writes one line per point, such as P1,M1,Pt1 followed by the direction. A machine
        /// with no points gets P1,M1,, instead.
        /// </summary>
        public static bool ExportPointData(SQLiteConnection connection, StreamWriter writer,
            string plantName, string machineID, string machineName)
        {
            using (SQLiteCommand command = new SQLiteCommand())
            {
                try
                {
                    command.Connection = connection;
                    command.CommandText = "SELECT * FROM MasterPoint WHERE MachineID = @MachineID";
                    command.Parameters.Add(new SQLiteParameter("@MachineID", machineID));
                    using (SQLiteDataReader ptReader = command.ExecuteReader())
                    {
                        int count = 0;
                        while (ptReader.Read())
                        {
                            if (Progress.BGWorker != null) Progress.BGWorker.ReportProgress(1);

                            string pointName = ptReader["PointName"].ToString();
                            // ToString turns a NULL direction into an empty string, so the line
                            // still has four columns.
                            string pointDirection = ptReader["Direction"].ToString();

                            writer.WriteLine(plantName + "," + machineName + "," + pointName + "," +
                                pointDirection);
                            count++;
                        }

                        if (count == 0)
                        {
                            if (Progress.BGWorker != null) Progress.BGWorker.ReportProgress(1);

                            writer.WriteLine(plantName + "," + machineName + ",,");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Type type = ex.GetType();
                    if (type == typeof(IOException))
                    {
                        MessageBox.Show(Properties.Resources.msgFileErrorPointWrite,
                            Properties.Resources.msgFileError);
                    }
                    else if (type == typeof(SQLiteException))
                    {
                        MessageBox.Show(Properties.Resources.msgDBErrorPointRead,
                            Properties.Resources.msgDatabaseError);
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
