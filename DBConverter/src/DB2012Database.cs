/*
 * Copies the DataTables read from the 2004 database into a SQLite file and adjusts them on the way
 * to the 2012 layout. WriteDB walks m_TableNames by index, pairing each name with listDataTable at
 * the same position, empties the target table and inserts the rows. Before inserting, it fills
 * null Editable and SingleMeas values with 0 and drops BmpFile from the insert fields. It also
 * rewrites wave files as converted .cwd copies and turns each FFT Values blob into a .cfd file
 * referenced by a new Folder_File column. MeasuredDataWV has to be handled before MeasuredDataFFT
 * because the FFT files go into the folder of the last copied wave file. UpdateDB and
 * CheckUpdateDB deal with the dataVersion column of MeasuredDataWV, and ErrorText collects the
 * wave files that could not be found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.IO;

namespace DBConverter
{
    /// <summary>
    /// 2012データベースの編集クラス
    /// </summary>
    internal class DB2012Database
    {
        /// <summary>
        /// Member order mirrors m_TableNames, so (int)Tables.X is the index used to look up that
        /// table's name and its DataTable.
        /// </summary>
        enum Tables
        {
            DatabaseVersion,
            MasterGroup,
            MasterPlant,
            MasterMachine,
            MasterPoint,
            MasterMemoMachine,
            MasterMemoPoint,
            MeasuredMemoMachine,
            MeasuredMemoPoint,
            MeasuredDataCtrl,
            MeasuredDataOA,
            MeasuredDataWV,
            MeasuredDataFFT,
            UTLPickupDB,
            UnitSetting
        }

        string[] m_TableNames = {
            "DatabaseVersion",
            "MasterGroup",
            "MasterPlant",
            "MasterMachine",
            "MasterPoint",
            "MasterMemoMachine",
            "MasterMemoPoint",
            "MeasuredMemoMachine",
            "MeasuredMemoPoint",
            "MeasuredDataCtrl",
            "MeasuredDataOA",
            "MeasuredDataWV",
            "MeasuredDataFFT",
            "UTLPickupDB",
            "UnitSetting"
        };

        string m_File = "";

        DBSQLite m_DBSQLite = new DBSQLite();

        /// <summary>
        /// Only the constructor clears this, so messages pile up across repeated WriteDB calls on
        /// one instance.
        /// </summary>
        string m_ErrorText = "";


        public DB2012Database(string file)
        {
            m_File = file;
            m_ErrorText = "";
        }

        /// <summary>
        /// エラー文章
        /// </summary>
        public string ErrorText { get { return m_ErrorText; } }


        /// <summary>
        /// データベースへの書き込み
        /// </summary>
        /// <param name="listDataTable"></param>
        public void WriteDB(List<DataTable> listDataTable)
        {
            try
            {
                m_DBSQLite.Connect(m_File);

                // Holds the folder of the most recently copied wave file; the FFT branch reads it
                // later in the same loop.
                string parentFolderPath = "";

                // idx advances once per table name, so listDataTable must have at least as many
                // entries as m_TableNames, in the same order.
                int idx = 0;
                foreach (var tableName in m_TableNames)
                {
                    // 全てのデータを削除
                    m_DBSQLite.DeleteAllData(tableName);

                    // フィールド名のリスト 追加フィールドがあれば削除
                    List<string> fieldNames = m_DBSQLite.SelectFieldNames(tableName);

                    // テーブル名のロジック
                    #region Editableフィールドをnull->0
                    if (tableName.Equals(m_TableNames[(int)Tables.MasterMachine]))
                    {
                        // The null-to-0 changes edit the DataTable supplied by the caller in
                        // place.
                        var dataTable = listDataTable[idx];

                        foreach (DataRow dr in dataTable.Rows)
                        {
                            if (dr.IsNull("Editable"))
                            {
                                // Editableは設定されていないことがあるので0を設定
                                dr.SetField<int>("Editable", 0);
                            }
                        }
                    }
                    #endregion
                    #region BmpFileフィールドを削除
                    if (tableName.Equals(m_TableNames[(int)Tables.MasterPoint]))
                    {
                        // BmpFileフィールド削除
                        fieldNames.Remove("BmpFile");
                    }
                    #endregion
                    #region SingleMeasフィールドをnull->0
                    if (tableName.Equals(m_TableNames[(int)Tables.MeasuredDataOA]))
                    {
                        var dataTable = listDataTable[idx];

                        foreach (DataRow dr in dataTable.Rows)
                        {
                            if (dr.IsNull("SingleMeas"))
                            {
                                // 設定されていないことがあるので0を設定
                                dr.SetField<int>("SingleMeas", 0);
                            }
                        }
                    }
                    #endregion
                    #region ファイルをコピーしパスを変更し挿入
                    // Each row's Folder_File is swapped for the path of the converted copy; if the
                    // source file is missing, the row keeps its old path and an error line is
                    // added instead.
                    if(tableName.Equals(m_TableNames[(int)Tables.MeasuredDataWV]))
                    // 波形ファイルをコピー
                    {
                        var dataTable = listDataTable[idx];

                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            string orgFolder_File = dataRow.Field<string>("Folder_File");
                            string setFolder_File = copyWaveFile(orgFolder_File);

                            if (setFolder_File.Length > 0)
                            {
                                dataRow.SetField("Folder_File", setFolder_File);
                                // Because this is overwritten for every copied row, the FFT files
                                // end up in the folder of the last wave file that was copied.
                                parentFolderPath = Path.GetDirectoryName(setFolder_File); // 親フォルダを得る
                            }
                            else
                            {
                                m_ErrorText += "[" + tableName + "] " + orgFolder_File + Properties.Resources.msgFileNotFound + "\r\n";
                            }
                        }
                        // dataVersionフィールド削除しておく
                        if (checkFieldName(fieldNames, "dataVersion"))
                        {
                            // dataVersion is not supplied on insert, so rows written here get
                            // whatever the column's default is; UpdateDB only sets values when it
                            // adds the column itself.
                            fieldNames.Remove("dataVersion");
                        }
                    }
                    #endregion
                    #region データ値を取得し，ファイルを保存し，パスを変更して挿入
                    if (tableName.Equals(m_TableNames[(int)Tables.MeasuredDataFFT]))
                    {
                        var dataTable = listDataTable[idx];

                        List<string> paths = new List<string>();

                        // まず2004データベースの値を抜き取り ファイルをFFT用フォルダに保存し パスを保存しておく
                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            var id = dataRow.Field<Int16>("FFTDataID");
                            var dt = dataRow.Field<DateTime>("DateTime");
                            var mode = dataRow.Field<string>("Mode");
                            // "\0"を除去しておく
                            mode = mode.Replace("\0", "");
                            // For example, FFTDataID 3 with Mode "X" gives "3X", then the
                            // timestamp as yyMMddHHmmss, then ".cfd".
                            var chnageName = id.ToString() + mode + dt.ToString("yyMMddHHmmss") + ".cfd";

                            var values = dataRow.Field<byte[]>("Values");
                            // Called with an empty folder when no wave file was copied, in which
                            // case saveFFTFile falls back to its default folder.
                            var filePath = saveFFTFile(parentFolderPath, chnageName, values);

                            paths.Add(filePath); // フルパスで保存
                        }

                        // カラム変更
                        dataTable.Columns.Remove("Values");
                        // The blob column is replaced by a path column, so the FFT table is
                        // inserted with file paths instead of raw data.
                        dataTable.Columns.Add("Folder_File", typeof(string)); // 項目追加

                        // Folder_Fileに先ほどパスのリストから値を入れていく
                        int i = 0;
                        // Rows are enumerated in the same order as in the first pass, so paths[i]
                        // belongs to the i-th row.
                        foreach (DataRow dataRow in dataTable.Rows)
                        {
                            dataRow.SetField("Folder_File", paths[i]);
                            i++;
                        }
                    }


                    #endregion

                    m_DBSQLite.Insert(tableName, fieldNames, listDataTable[idx]);

                    idx++;
                }
            }
            catch (Exception error)
            {
                throw error;
            }
            finally
            {
                // 切断
                m_DBSQLite.Disconnect();
            }
        }

        /// <summary>
        /// 追加フィールドがあれば2004の変換への対応
        /// </summary>
        public void UpdateDB(bool isOrgDB2012)
        {
            try
            {
                m_DBSQLite.Connect(m_File);

                // dataVersionフィールドがなければ追加
                // フィールド名のリスト取得
                string tableName = m_TableNames[(int)Tables.MeasuredDataWV];
                List<string> fieldNames = m_DBSQLite.SelectFieldNames(tableName);

                string fieldName = "dataVersion";
                // 1 marks a database that was already 2012, and 2 marks one converted from 2004.
                int setData = isOrgDB2012 ? 1 : 2;
                // When the column already exists, nothing is changed; only a newly added column
                // has every row set to setData.
                if (!checkFieldName(fieldNames, fieldName))
                {
                    // フィールド追加
                    m_DBSQLite.AddField(tableName, fieldName);
                    // データを全て確定してあるデータに変更
                    m_DBSQLite.UpdateData(tableName, fieldName, setData);
                }
            }
            catch (Exception error)
            {
                throw error;
            }
            finally
            {
                // 切断
                m_DBSQLite.Disconnect();
            }
        }

        /// <summary>
        /// Returns true when MeasuredDataWV lacks dataVersion (compared case-insensitively), that
        /// is, when UpdateDB would add it.
        /// </summary>
        public bool CheckUpdateDB()
        {
            try
            {
                m_DBSQLite.Connect(m_File);

                // dataVersionフィールドがなければ追加
                // フィールド名のリスト取得
                string tableName = m_TableNames[(int)Tables.MeasuredDataWV];
                List<string> fieldNames = m_DBSQLite.SelectFieldNames(tableName);

                string fieldName = "dataVersion";

                if (checkFieldName(fieldNames, fieldName))
                {
                    return false;
                }
                return true;
            }
            catch (Exception error)
            {
                throw error;
            }
            finally
            {
                // 切断
                m_DBSQLite.Disconnect();
            }
        }

        /// <summary>
        /// 波形ファイルのコピー
        /// </summary>
        /// <param name="srcFilePath"></param>
        /// <returns>保存ファイルパス</returns>
        private string copyWaveFile(string srcFilePath)
        {
            // 保存先フォルダパスを作成
            string srcFolder = Path.GetDirectoryName(srcFilePath);
            string fileName = Path.GetFileName(srcFilePath);
            // The destination mirrors the source folder under another root by replacing a fixed
            // prefix; a path without that prefix keeps its own folder.
            string saveFolder = srcFolder.Replace("C:\\MITEVIO\\DB-2004\\", "C:\\MITEVIO\\DB-2012\\DB-2004Wave\\");

            // チェックして無ければ
            if (!Directory.Exists(saveFolder))
            {
                // フォルダを作成
                Directory.CreateDirectory(saveFolder);
            }

            // 存在チェック 無ければ抜ける
            if (!File.Exists(srcFilePath))
            {
                // The destination folder has already been created by this point, even though no
                // file is written.
                return ""; // 存在しない
            }

            // 元ファイルを読み込み
            byte[] values = File.ReadAllBytes(srcFilePath);

            // Each 4-byte float becomes 8 bytes, so the output is twice the input size: 100 input
            // bytes give 25 values and 200 output bytes.
            List<byte> convedValues = new List<byte>();
            // 1データ4byteとして変換
            for (int idx = 0; idx < values.Length; idx += 4)
            {
                // 単精度浮動小数点に変換
                float convValue = BitConverter.ToSingle(values, idx);
                // 倍精度浮動小数点に変換(互換保持のため)
                double conv2Value = Convert.ToDouble(convValue);
                // BitConverter uses the machine's byte order, and the reversal that follows writes
                // each double with its bytes the other way round.
                var convBytes = BitConverter.GetBytes(conv2Value);

                // byte列に保存
                Array.Reverse(convBytes);
                convedValues.AddRange(convBytes);
            }

            // 保存フォルダパスを作成
            string saveFilePath = Path.Combine(saveFolder, fileName);
            // 拡張子(cwd)の修正
            saveFilePath = Path.ChangeExtension(saveFilePath, ".cwd");

            // ファイル保存
            File.WriteAllBytes(saveFilePath, convedValues.ToArray());

            // The returned path, with the extension changed to .cwd, is what WriteDB stores in
            // Folder_File.
            return saveFilePath;
        }

        /// <summary>
        /// FFTファイルの保存
        /// </summary>
        /// <param name="saveFolderPath"></param>
        /// <param name="saveFileName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private string saveFFTFile(string saveFolderPath, string saveFileName, byte[] values)
        {
            // An empty folder means no wave file was copied before the FFT table was reached.
            if (saveFolderPath.Length <= 0)
            {
                // 親ファイルパスがない場合
                saveFolderPath = "C:\\MITEVIO\\DB-2012\\DB-2004Wave\\";
            }

            // フォルダが無ければ生成
            if (!Directory.Exists(saveFolderPath))
            {
                Directory.CreateDirectory(saveFolderPath);
            }

            // 値をひっくり返す
            for (int idx = 0; idx < values.Length; idx += 8)
            {
                // Reverses the byte order of each 8-byte value in place, so the caller's array is
                // changed and the stored bytes are the reversed ones.
                Array.Reverse(values, idx, 8);
            }
            string fullFilePath = Path.Combine(saveFolderPath, saveFileName);
            File.WriteAllBytes(fullFilePath, values);

            // The full path is returned so WriteDB can store it in the new Folder_File column.
            return fullFilePath;
        }

        private bool checkFieldName(List<string> fieldNames, string name)
        {
            foreach (string fieldName in fieldNames)
            {
                // The comparison ignores case, so a stored field "DataVersion" matches the name
                // "dataVersion".
                if (String.Compare(fieldName, name, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
