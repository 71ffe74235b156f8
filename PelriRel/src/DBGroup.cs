/*
 * Reads, saves and looks up point groups in the MasterGroup table, where each group's point IDs
 * are stored as a blob of consecutive 4-byte ints in BitConverter's byte order. GetGroupData
 * decodes every blob into a list, and SetGroup encodes a list back and assigns the next free ID to
 * a new group. IsGroupNameExist maps a name to its ID. Each method opens its own connection, shows
 * a message box on any failure and reports failure through its return value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;

namespace PelriRel
{
    class DBGroup
    {
        /// <summary>
        /// Appends every group to the caller's list without clearing it first; on failure, the list
        /// may already hold the groups read so far. Every int in the blob is kept, including any
        /// trailing terminator such as the 0 that DBDelete.deleteOneData writes.
        /// </summary>
        public static bool GetGroupData(string dbPath, List<Database.Group> groups)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        connection.Open();
                        command.Connection = connection;
                        
                        command.CommandText = "SELECT * FROM MasterGroup";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Database.Group group = new Database.Group();
                                group.PointID = new List<int>();

                                int ordGroupID = reader.GetOrdinal("GroupID");
                                group.GroupID = reader.GetInt32(ordGroupID);

                                int ordGroupName = reader.GetOrdinal("GroupName");
                                group.GroupName = reader.IsDBNull(ordGroupName) ? null 
                                    : reader.GetString(ordGroupName);

                                int ordPointID = reader.GetOrdinal("PointID");
                                int offset = 0;
                                // A null buffer makes GetBytes return the blob's total length,
                                // which sizes the buffer for the real read on the next line.
                                int readSize = (int)reader.GetBytes(ordPointID, offset, null, 0, 0);
                                byte[] buf = new byte[readSize];
                                reader.GetBytes(ordPointID, offset, buf, 0, readSize);  
                                // Integer division drops any leftover bytes, so a 14-byte blob
                                // yields 3 IDs.
                                int len = readSize / sizeof(int);
                                
                                for (int i = 0; i < len; ++i)
                                {
                                    int pointID = BitConverter.ToInt32(buf, i * sizeof(int));
                                    group.PointID.Add(pointID);
                                }

                                groups.Add(group);
                            }  
                        }
                    }
                    catch
                    {
                        MessageBox.Show(Properties.Resources.msgDBErrorGroupRead,
                            Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Saves one group. A GroupID of 0 marks a new group, which gets MAX(GroupID)+1, or 1 when
        /// the table is empty and MAX returns NULL; for example, existing IDs 1, 2 and 5 give 6.
        /// The PointID list is stored exactly as given, with no terminator added.
        /// </summary>
        public static bool SetGroup(string dbPath, Database.Group group)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        connection.Open();
                        command.Connection = connection;

                        if(group.GroupID == 0)
                        {
                            command.CommandText = "SELECT MAX(GroupID) AS PlID FROM MasterGroup";
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    int ord = reader.GetOrdinal("PlID");
                                    if (reader.IsDBNull(ord))
                                    {
                                        group.GroupID = 1;
                                    }
                                    else
                                    {
                                        group.GroupID = reader.GetInt32(ord) + 1;
                                    }
                                }
                            }
                        }
                        
                        // An empty PointID list produces a zero-length blob.
                        byte[] buf = new byte[group.PointID.Count * sizeof(int)];
                        int offset = 0;
                        for (int i = 0; i < group.PointID.Count; ++i)
                        {
                            BitConverter.GetBytes(group.PointID[i]).CopyTo(buf, offset);
                            offset += sizeof(int);
                        }

                        // INSERT OR REPLACE replaces a row that conflicts on a unique column. So
                        // when GroupID is unique, saving an existing group overwrites its row
                        // instead of failing.
                        command.CommandText = "INSERT OR REPLACE INTO MasterGroup (GroupID,GroupName,PointID) VALUES (@1,@2,@3)";
                        command.Parameters.Add(new SQLiteParameter("@1", group.GroupID));
                        command.Parameters.Add(new SQLiteParameter("@2", group.GroupName));
                        command.Parameters.Add(new SQLiteParameter("@3", buf));
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                        MessageBox.Show(Properties.Resources.msgDBErrorGroupWrite,
                            Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the GroupID of the first group with exactly this name, 0 when none matches, and
        /// -1 after an error. A 0 never clashes with the IDs SetGroup assigns, which start at 1.
        /// </summary>
        public static int IsGroupNameExist(string dbPath, string groupName)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        connection.Open();
                        command.Connection = connection;

                        command.CommandText = "SELECT * FROM MasterGroup WHERE GroupName = @GroupName";
                        command.Parameters.Add(new SQLiteParameter("@GroupName", groupName));
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                return int.Parse(reader["GroupID"].ToString());
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show(Properties.Resources.msgDBErrorGroupRead,
                            Properties.Resources.msgDatabaseError);
                        return -1;

                    }
                }
            }
        }

       
    }
}
