/*
 * Reads and writes the memo data kept per machine and per point in a SQLite file given by its
 * path, each method opening its own connection and reporting errors with a message box and a false
 * result instead of throwing. GetMachineMemo and GetPointMemo turn the five label IDs stored on a
 * master row into label texts through the memo label tables, then append every measured memo row
 * for that ID to the caller's list. The Get…LabelTable methods load a whole label table and top it
 * up to twelve rows by inserting generated labels, so reading can also write. The Set…LabelTable
 * methods write edited label texts back by ID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using static PelriRel.Database;
using PelriRel.Properties;

// メモに関する処理をまとめています。
namespace PelriRel
{
    /// <summary>
    /// Static helpers with no state kept between calls; the label setters only update rows that
    /// already exist, such as those the getters create.
    /// </summary>
    class DBMemo
    {
        // Machine Memo部分は全て取る
        public static bool GetMachineMemo(string dbPath, string id, ref string[] memoLabel, List<MachineMemo> machineMemos)
        {
            // memoLabel must be allocated by the caller with at least five slots, and slot i gets
            // the label text for column "MachineMemo{i+1} Label". machineMemos is appended to, not
            // cleared, and after a false return it may already hold some rows while memoLabel is
            // partly filled.
            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {

                using (SQLiteCommand SQLCom = new SQLiteCommand())
                {
                    try
                    {
                        SQLCon.Open();

                        SQLCom.Connection = SQLCon;

                        // machine 間の連結(MasterMachine=メモ記録のみ)
                        SQLCom.CommandText = "SELECT * FROM MasterMachine WHERE MachineID = @id";
                        // long.Parse runs inside the try, so a non-numeric id ends in the error
                        // message and false; the @id parameter stays on SQLCom and is reused by
                        // the MeasuredMemoMachine query below.
                        SQLCom.Parameters.Add(new SQLiteParameter("@id", long.Parse(id)));
                        using (SQLiteDataReader reader = SQLCom.ExecuteReader())
                        {
                            // Only the first matching MasterMachine row is used.
                            reader.Read();
                            // メモのラベル名を得る
                            for (int i = 0; i < 5; i++)
                            {
                                // Builds the names "MachineMemo1 Label" through "MachineMemo5
                                // Label"; the space is part of each column name.
                                string labelColumn = "MachineMemo" + (i + 1).ToString() + " Label";

                                using (SQLiteCommand SQLComMemo = new SQLiteCommand())
                                {
                                    // メモフィールドへの参照
                                    SQLComMemo.Connection = SQLCon;
                                    SQLComMemo.CommandText = "SELECT * FROM MasterMemoMachine WHERE MachineMemoLabelID = @labelID";
                                    // Each label lookup runs on its own command over the same
                                    // connection while the MasterMachine reader is still open,
                                    // passing the stored label ID value as it is.
                                    SQLComMemo.Parameters.Add(new SQLiteParameter("@labelID", reader[labelColumn]));
                                    using (SQLiteDataReader readerMemoLabel = SQLComMemo.ExecuteReader())
                                    {
                                        // A label ID with no row in MasterMemoMachine gives an
                                        // empty label rather than an error.
                                        memoLabel[i] = readerMemoLabel.Read() ? readerMemoLabel["MemoLabel"].ToString() : "";
                                    }
                                }
                            }
                        }

                        // 測定したメモ
                        SQLCom.CommandText = "SELECT * FROM MeasuredMemoMachine WHERE MachineID = @id";
                        using (SQLiteDataReader reader = SQLCom.ExecuteReader())
                        {
                            // Every measured memo row for the machine becomes one MachineMemo, in
                            // the order the query returns them.
                            while (reader.Read())
                            {
                                MachineMemo w = new MachineMemo();
                                // The ID is parsed from its text form, so a null or non-integer
                                // MachineMemoID throws into the error path, and rows already added
                                // stay in the list.
                                w.MachineMemoID = int.Parse(reader["MachineMemoID"].ToString());
                                // The timestamp is kept as the stored text, not converted.
                                w.DateTime = reader["DateTime"].ToString();
                                w.Memo[(int)Memo.memo1] = reader["Memo1"].ToString();
                                w.Memo[(int)Memo.memo2] = reader["Memo2"].ToString();
                                w.Memo[(int)Memo.memo3] = reader["Memo3"].ToString();
                                w.Memo[(int)Memo.memo4] = reader["Memo4"].ToString();
                                w.Memo[(int)Memo.memo5] = reader["Memo5"].ToString();
                                // Column Memo6 is stored at the Memo.numOfMeasurementSignalMemo
                                // slot.
                                w.Memo[(int)Memo.numOfMeasurementSignalMemo] = reader["Memo6"].ToString();
                                machineMemos.Add(w);
                            }
                        }
                    }
                    catch
                    {
                        // Every failure inside the try, from opening the file to parsing a row,
                        // ends here with the memo read message and is not rethrown.
                        MessageBox.Show(Resources.msgDBErrorMemoRead, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            // Reached only after both the label lookups and the measured memo query have finished.
            return true;
        }

        // Point Memo部分は全て取る
        public static bool GetPointMemo(string dbPath, string id, ref string[] memoLabel, List<PointMemo> pointMemos)
        {
            // Same flow as GetMachineMemo over MasterPoint, MasterMemoPoint and MeasuredMemoPoint,
            // keyed by PointID. memoLabel needs at least five slots, a missing label gives an
            // empty string, pointMemos is appended to, and a false return can leave partial
            // results in both.
            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {

                using (SQLiteCommand SQLCom = new SQLiteCommand())
                {
                    try
                    {
                        SQLCon.Open();

                        SQLCom.Connection = SQLCon;

                        // point 間の連結(MasterPoint=メモ記録のみ)
                        SQLCom.CommandText = "SELECT * FROM MasterPoint WHERE PointID = @id";
                        // The parsed id stays bound as @id and is reused by the MeasuredMemoPoint
                        // query.
                        SQLCom.Parameters.Add(new SQLiteParameter("@id", long.Parse(id)));
                        using (SQLiteDataReader reader = SQLCom.ExecuteReader())
                        {
                            reader.Read();
                            // メモのラベル名を得る
                            for (int i = 0; i < 5; i++)
                            {
                                // The columns "PointMemo1 Label" to "PointMemo5 Label" hold label
                                // IDs that are looked up in MasterMemoPoint.
                                string labelColumn = "PointMemo" + (i + 1).ToString() + " Label";

                                using (SQLiteCommand SQLComMemo = new SQLiteCommand())
                                {
                                    // メモフィールドへの参照
                                    SQLComMemo.Connection = SQLCon;
                                    SQLComMemo.CommandText = "SELECT * FROM MasterMemoPoint WHERE PointMemoLabelID = @labelID";
                                    SQLComMemo.Parameters.Add(new SQLiteParameter("@labelID", reader[labelColumn]));
                                    using (SQLiteDataReader readerMemoLabel = SQLComMemo.ExecuteReader())
                                    {
                                        // An unknown label ID gives an empty label.
                                        memoLabel[i] = readerMemoLabel.Read() ? readerMemoLabel["MemoLabel"].ToString() : "";
                                    }
                                }
                            }
                        }

                        // 測定したメモ
                        SQLCom.CommandText = "SELECT * FROM MeasuredMemoPoint WHERE PointID = @id";
                        using (SQLiteDataReader reader = SQLCom.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                PointMemo w = new PointMemo();
                                // PointMemoID is parsed from text, so a non-integer value ends in
                                // the error path with earlier rows kept.
                                w.PointMemoID = int.Parse(reader["PointMemoID"].ToString());
                                w.DateTime = reader["DateTime"].ToString();
                                w.Memo[(int)Memo.memo1] = reader["Memo1"].ToString();
                                w.Memo[(int)Memo.memo2] = reader["Memo2"].ToString();
                                w.Memo[(int)Memo.memo3] = reader["Memo3"].ToString();
                                w.Memo[(int)Memo.memo4] = reader["Memo4"].ToString();
                                w.Memo[(int)Memo.memo5] = reader["Memo5"].ToString();
                                // Memo6 goes to the Memo.numOfMeasurementSignalMemo slot, as in
                                // GetMachineMemo.
                                w.Memo[(int)Memo.numOfMeasurementSignalMemo] = reader["Memo6"].ToString();
                                pointMemos.Add(w);
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show(Resources.msgDBErrorMemoRead, Resources.msgDatabaseError);
                        return false;
                    }


                }
            }

            return true;
        }

        // Machine Memo用ラベルテーブルをすべて取ってくる
        public static bool GetMachineLabelTable(string dbPath, out List<MemoMachine> memoMachines)
        {
            // memoMachines is assigned before anything can fail, so callers always get a list,
            // which may be partial on a false return. When fewer than twelve labels exist, this
            // read also inserts generated ones into MasterMemoMachine.
            memoMachines = new List<MemoMachine>();

            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand SQLCom = new SQLiteCommand())
                {
                    try
                    {
                        SQLCon.Open();

                        SQLCom.Connection = SQLCon;

                        // テーブル参照
                        SQLCom.CommandText = "SELECT * FROM MasterMemoMachine";
                        using (SQLiteDataReader r = SQLCom.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                MemoMachine w = new MemoMachine();
                                // Label IDs are parsed from text, so a non-integer ID ends in the
                                // error path.
                                w.MachineMemoLabelID = int.Parse(r["MachineMemoLabelID"].ToString());
                                w.MemoLabel = r["MemoLabel"].ToString();
                                memoMachines.Add(w);
                            }
                        }

                        // 12個未満のとき、ダミーの追加。
                        if (memoMachines.Count < 12)
                        {
                            // Worked example: three rows with IDs 2, 5 and 7 give id 7 and nowpos
                            // 4, so the loop below inserts IDs 8 to 16 labelled memo4 to memo12.
                            // An empty table gives IDs 1 to 12 labelled memo1 to memo12.
                            int nowpos = memoMachines.Count;

                            // New IDs continue from the largest existing ID rather than from the
                            // count, so gaps among existing IDs cannot lead to a duplicate.
                            int id = 0;
                            for (int i = 0; i < nowpos; ++i)
                            {
                                id = Math.Max(id, memoMachines[i].MachineMemoLabelID);
                            }
                            // The labels are numbered from the position after the existing rows,
                            // and the loop inserts 12 minus the old count rows, so the list ends
                            // with exactly twelve entries.
                            nowpos += 1;
                            for (int i = nowpos; i <= 12; ++i)
                            {
                                MemoMachine w = new MemoMachine();
                                w.MachineMemoLabelID = ++id;
                                w.MemoLabel = "memo" + i.ToString();
                                SQLCom.CommandText = "INSERT INTO MasterMemoMachine (MemoLabel,MachineMemoLabelID) VALUES(@1,@2)";
                                SQLCom.Parameters.Add(new SQLiteParameter("@1", w.MemoLabel));
                                SQLCom.Parameters.Add(new SQLiteParameter("@2", w.MachineMemoLabelID));
                                // Each generated row is inserted as its own statement before it is
                                // added to the returned list.
                                SQLCom.ExecuteNonQuery();
                                memoMachines.Add(w);
                            }
                        }
                    }
                    catch
                    {
                        // Failures of the dummy inserts also end here, with the read message.
                        MessageBox.Show(Resources.msgDBErrorMemoRead, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }


        //  Machine Memo用ラベルテーブル
        public static bool SetMachineLabelTable(string dbPath, List<MemoMachine> memoMachines)
        {
            // Writes each MemoLabel to the row with the same MachineMemoLabelID. An entry whose ID
            // has no row changes nothing, and no rows are inserted or deleted. The updates run one
            // by one, so a failure part way through leaves the earlier labels written before false
            // is returned.
            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand SQLCom = new SQLiteCommand())
                {
                    try
                    {
                        SQLCon.Open();

                        SQLCom.Connection = SQLCon;

                        foreach (MemoMachine memomachine in memoMachines)
                        {
                            SQLCom.CommandText = "UPDATE MasterMemoMachine SET MemoLabel=@1 WHERE MachineMemoLabelID=@2";
                            SQLCom.Parameters.Add(new SQLiteParameter("@1", memomachine.MemoLabel));
                            SQLCom.Parameters.Add(new SQLiteParameter("@2", memomachine.MachineMemoLabelID));
                            SQLCom.ExecuteNonQuery();
                        }

                    }
                    catch
                    {
                        // Write failures show the memo write message, unlike the getters.
                        MessageBox.Show(Resources.msgDBErrorMemoWrite, Resources.msgDatabaseError);
                        return false;
                    }


                }
            }

            // An empty list returns true without writing anything.
            return true;
        }


        // Point Memo用ラベルテーブルをすべて取ってくる
        public static bool GetPointLabelTable(string dbPath, out List<MemoPoint> memoPoints)
        {
            // Same as GetMachineLabelTable, for MasterMemoPoint: the list is always assigned, and
            // a table with fewer than twelve rows is filled up to twelve with inserted labels.
            memoPoints = new List<MemoPoint>();

            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand SQLCom = new SQLiteCommand())
                {
                    try
                    {
                        SQLCon.Open();

                        SQLCom.Connection = SQLCon;

                        // テーブル参照
                        SQLCom.CommandText = "SELECT * FROM MasterMemoPoint";
                        using (SQLiteDataReader r = SQLCom.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                MemoPoint w = new MemoPoint();
                                w.PointMemoLabelID = int.Parse(r["PointMemoLabelID"].ToString());
                                w.MemoLabel = r["MemoLabel"].ToString();
                                memoPoints.Add(w);
                            }
                        }

                        // 12個未満のとき、ダミーの追加。
                        if (memoPoints.Count < 12)
                        {
                            // Example: existing rows with IDs 3 and 9 give id 9 and nowpos 3, so
                            // IDs 10 to 19 are inserted, labelled memo3 to memo12.
                            int nowpos = memoPoints.Count;

                            int id = 0;
                            for (int i = 0; i < nowpos; ++i)
                            {
                                id = Math.Max(id, memoPoints[i].PointMemoLabelID);
                            }
                            nowpos += 1;
                            for (int i = nowpos; i <= 12; ++i)
                            {
                                MemoPoint w = new MemoPoint();
                                // ++id starts one above the largest existing ID.
                                w.PointMemoLabelID = ++id;
                                w.MemoLabel = "memo" + i.ToString();
                                SQLCom.CommandText = "INSERT INTO MasterMemoPoint (MemoLabel,PointMemoLabelID) VALUES(@1,@2)";
                                SQLCom.Parameters.Add(new SQLiteParameter("@1", w.MemoLabel));
                                SQLCom.Parameters.Add(new SQLiteParameter("@2", w.PointMemoLabelID));
                                SQLCom.ExecuteNonQuery();
                                memoPoints.Add(w);
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show(Resources.msgDBErrorMemoRead, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }


        //  Point Memo用ラベルテーブル
        public static bool SetPointLabelTable(string dbPath, List<MemoPoint> memoPoints)
        {

            // Same as SetMachineLabelTable, for MasterMemoPoint: rows are updated by
            // PointMemoLabelID only, nothing is inserted, and earlier updates stay written if a
            // later one fails.
            using (SQLiteConnection SQLCon = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand SQLCom = new SQLiteCommand())
                {
                    try
                    {
                        SQLCon.Open();

                        SQLCom.Connection = SQLCon;

                        foreach (MemoPoint memopoint in memoPoints)
                        {
                            SQLCom.CommandText = "UPDATE MasterMemoPoint SET MemoLabel=@1 WHERE PointMemoLabelID=@2";
                            SQLCom.Parameters.Add(new SQLiteParameter("@1", memopoint.MemoLabel));
                            SQLCom.Parameters.Add(new SQLiteParameter("@2", memopoint.PointMemoLabelID));
                            SQLCom.ExecuteNonQuery();
                        }

                    }
                    catch
                    {
                        MessageBox.Show(Resources.msgDBErrorMemoWrite, Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            // An empty list returns true without touching the table.
            return true;
        }
    }
}
