/*
 * Collects FFT spectra for a plant, machine or measurement point from the master database and
 * writes them side by side as CSV. Read walks the node tree down to points and calls addData for
 * each point. addData turns each stored measurement whose pickup mode value is not negative into a
 * record: labels from the database, a line count, and a spectrum read from the measurement's
 * binary file and scaled by a unit coefficient. Records accumulate in fftDumpDatas, which Read
 * replaces, so Read must run before Write or DataNum. Write lays the records out as columns and
 * spreads them over numbered files when there are more than maxColumns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace PelriRel
{
    class FFTDump
    {
        /// <summary>
        /// One CSV column: the labels printed in the header rows plus the scaled spectrum values of
        /// one measurement.
        /// </summary>
        private class FFTDumpData
        {
            public string PlantName;                               //プラント名
            public string MachineName;                             //機械名
            public string PointName;                               //測定点名
            public string Direction;                               //測定方向
            public string Mode;                                    //解析モード           
            public string DateTime;                              //測定日時
            public string Remark;                                //備考
            public string Unit;                                    //FFTデータの単位
            public int Frequency;                                        //周波数
            public int LineNum;                                   //ライン数
            /// <summary>
            /// Sized for the most lines any record can hold. addData fills only the first LineNum
            /// entries and Write leaves the cells below them blank; a LineNum above maxLines makes
            /// the read loop throw.
            /// </summary>
            public double[] Data = new double[maxLines];       //FFTデータ配列
        }
        /// <summary>
        /// Null until Read runs. Each Read starts a new list, so records from an earlier call are
        /// dropped.
        /// </summary>
        private List<FFTDumpData> fftDumpDatas;

        /// <summary>
        /// Records per output file. Each record takes one column after the label column, so Write
        /// splits the output into files of up to 253 records.
        /// </summary>
        private const int maxColumns = 253;
        /// <summary>
        /// Number of value rows written to every file, whatever each record's LineNum.
        /// </summary>
        private const int maxLines = 12800;

        public FFTDump()
        {
        }

        //FFT測定データを読み込む
        public bool Read(int id, string name, int level)
        {
            try
            {
                fftDumpDatas = new List<FFTDumpData>();
                int plantid, machid;
                string plantname, machname;
                List<int> IDList;
                List<string> NameList;
                List<int> childIDList;
                List<string> childNameList;

                // At plant level the first lookup returns machines and the second, one level down,
                // returns their points; name is used as the plant name.
                if (level == (int)Database.NodeType.Plant)
                {
                    Database.GetChildren(Database.MasterDBPath, id, level, out IDList, out NameList);
                    for (int p = 0; p < IDList.Count; ++p)
                    {
                        Database.GetChildren(Database.MasterDBPath, IDList[p], level + 1, out childIDList, out childNameList);
                        for (int m = 0; m < childIDList.Count; ++m)
                        {
                            // Stops at the first failing point. Records added before it stay in
                            // the list, and addData has already shown its own message.
                            if (addData(name, NameList[p], childNameList[m], childIDList[m]) == false)
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (level == (int)Database.NodeType.Machine)
                {
                    // For a machine, the parent lookup supplies the plant name.
                    Database.GetParent(Database.MasterDBPath, id, level, out plantid, out plantname);
                    // The children of a machine are its points.
                    Database.GetChildren(Database.MasterDBPath, id, level, out IDList, out NameList);
                    for (int m = 0; m < IDList.Count; ++m)
                    {
                        if (addData(plantname, name, NameList[m], IDList[m]) == false)
                        {
                            return false;
                        }
                    }
                }
                else if (level == (int)Database.NodeType.Point)
                {
                    Database.GetParent(Database.MasterDBPath, id, level, out machid, out machname);
                    // Two parent lookups climb from the point to its machine, then from the
                    // machine one level up to its plant.
                    Database.GetParent(Database.MasterDBPath, machid, level - 1, out plantid, out plantname);
                    if (addData(plantname, machname, name, id) == false)
                    {
                        return false;
                    }
                }
                // A level that matches none of the three branches leaves the list empty and still
                // returns true.
                return true;
            }
            catch
            {
                // An exception from the database lookups ends the whole read with one message and
                // false.
                MessageBox.Show(Properties.Resources.msgDBErrorFFTRead);
                return false;
            }
        }

        /// <summary>
        /// Adds one record per stored FFT measurement of the point, all sharing the given names and
        /// the point's direction. On the first failure it shows a message and returns false, and
        /// records added before it remain.
        /// </summary>
        private bool addData(string plantName, string machineName, string pointName, int pointID)
        {
            try
            {
                double value;
                int lineIndex;
                List<Database.FFTData> DBDatas = new List<Database.FFTData>();
                Database.PointData pntData;

                //測定点データ読み込み
                DBPoint.GetPoint(Database.MasterDBPath, pointID, out pntData, null);
                //機械名・測定点名でDBを検索
                DBMeasData.ReadFFTData(Database.MasterDBPath, pointID.ToString(), DBDatas);	//　日付異常（明らかに不正な日付）があった場合は例外が捕捉される
                for (int i = 0; i < DBDatas.Count; ++i)
                {
                    FFTDumpData dumpData = new FFTDumpData();
                    dumpData.PlantName = plantName;
                    dumpData.MachineName = machineName;
                    dumpData.PointName = pointName;
                    dumpData.Direction = pntData.Direction;
                    dumpData.Mode = DBDatas[i].Mode;
                    dumpData.DateTime = DBDatas[i].DateTime.ToString();
                    dumpData.Remark = DBDatas[i].Remark;
                    dumpData.LineNum = DBDatas[i].Line ?? default(int);
                    // Divides the stored line value by 1.28, so 1280 becomes 1000. The quotient is
                    // parsed back from its text, so a value that does not divide to a whole number
                    // makes int.Parse throw, and the outer catch reports it. A null Line gives 0
                    // and a record with no data.
                    dumpData.LineNum = int.Parse((dumpData.LineNum / 1.28).ToString());
                    dumpData.Frequency = DBDatas[i].Frequency ?? default(int);

                    //ファイルパス設定
                    string FileName = DBDatas[i].FolderFile;

                    //単位系設定
                    int UnitSetting = DBUnit.GetUnitSetting(Database.MasterDBPath);
                    //測定状態
                    int PickupModeValue = Database.GetPickupModeValue(dumpData.Mode);
                    // A measurement whose mode gives a negative pickup value is skipped without a
                    // message and adds no record.
                    if (PickupModeValue >= 0)
                    {
                        //振幅レンジ設定
                        int Amplitude = DBDatas[i].UnitSetting ?? default(int);
                        //振幅値補正用の係数を計算
                        double coef = GraphUtil.CalcCoef((DBUnit.UnitType)UnitSetting, Amplitude, (Database.PickupMode)PickupModeValue);
                        //単位設定
                        dumpData.Unit = DBUnit.UnitNames[PickupModeValue, UnitSetting];

                        //FFTファイルから各列のデータを読み込み
                        try
                        {
                            using (BinaryReader fftReader = new BinaryReader(File.OpenRead(FileName)))
                            {
                                fftReader.BaseStream.Position = 0;

                                // Modes starting with S or E get the coefficient scaled by 2.56.
                                // Substring throws on an empty mode, and the inner catch reports
                                // that as a file read error.
                                if (dumpData.Mode.Substring(0, 1) == "S" || dumpData.Mode.Substring(0, 1) == "E")
                                {
                                    coef *= 2.56;
                                }

                                //FFTデータ読み込み
                                for (lineIndex = 0; lineIndex < dumpData.LineNum; ++lineIndex)
                                {
                                    // A missing file, a file holding fewer than LineNum doubles,
                                    // or a LineNum above maxLines throws here or at the array
                                    // store, and ends in the inner catch.
                                    value = fftReader.ReadDouble();

                                    //エンディアン補正用データ配列を生成
                                    byte[] changeEndian = BitConverter.GetBytes(value);
                                    //データの入れ替え
                                    Array.Reverse(changeEndian);
                                    //値・カウントデータに変換
                                    value = BitConverter.ToDouble(changeEndian, 0);

                                    // On a little-endian machine the byte reversal reads the
                                    // file's doubles in the opposite byte order to BinaryReader;
                                    // each value is then scaled by the unit coefficient.
                                    dumpData.Data[lineIndex] = value * coef;
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show(Properties.Resources.msgErrorFFTFileRead);
                            return false;
                        }
                        // Reached only after every line of the file has been read.
                        fftDumpDatas.Add(dumpData);
                    }
                }
                return true;
            }
            catch
            {
                MessageBox.Show(Properties.Resources.msgErrorAddFFTData);
                return false;
            }
        }

        // CSVで出力する。
        // 列数が上限を超える場合は、例えば[フォンダン 実測値.csv]を
        // [フォンダン 実測値_1.csv]、[フォンダン 実測値_2.csv]、・・・のように分割出力することにした。
        public void Write(string fileName)
        {
            int DataNum = fftDumpDatas.Count;
            // Ceiling division: 600 records give 3 files of 253, 253 and 94 columns, and zero
            // records give zero files, so nothing is written.
            int iFileNum = (DataNum + maxColumns - 1) / maxColumns;

            // A name with no dot, or with only a leading dot, is rejected. Otherwise everything
            // from the last dot is replaced by the CSV extension.
            int lastPos = fileName.LastIndexOf('.');
            if(lastPos<=0)
            {
                MessageBox.Show(Properties.Resources.msgErrorBadFilename + "\n" + fileName);
                return;
            }
            string REFileName = fileName.Substring(0, lastPos);

            try
            {
                for (int i = 0; i < iFileNum; i++)
                {
                    int column = maxColumns;

                    // Only the last file can hold fewer than maxColumns columns.
                    if (i == iFileNum - 1)
                    {
                        column = DataNum - i * maxColumns;
                    }

                    string fileName2;
                    // A single file keeps the base name; several files get _1, _2 and so on.
                    if (iFileNum == 1)
                    {
                        fileName2 = REFileName + "." + MainForm.csvExt;
                    }
                    else
                    {
                        fileName2 = REFileName + "_" + (i + 1).ToString() + "." + MainForm.csvExt;
                    }

                    // Overwrites any existing file of that name.
                    using (StreamWriter sw = new StreamWriter(fileName2, false, System.Text.Encoding.UTF8))
                    {
                        string line = "";
                        int start = i * maxColumns;
                        int end = start + column;

                        //プラント
                        line = Properties.Resources.labelPlantName;
                        for (int c = start; c < end; ++c)
                        {
                            // Free-text fields are quoted with inner quotes doubled, so commas in
                            // names stay in one cell. Direction, Mode, DateTime, Frequency and
                            // LineNum are written bare.
                            line += ",\"" + fftDumpDatas[c].PlantName.Replace("\"", "\"\"") + "\"";
                        }
                        sw.WriteLine(line);

                        //機械名
                        line = Properties.Resources.labelMachineName;
                        for (int c = start; c < end; ++c)
                        {
                            line += ",\"" + fftDumpDatas[c].MachineName.Replace("\"", "\"\"") + "\"";
                        }
                        sw.WriteLine(line);

                        //点名
                        line = Properties.Resources.labelPointName;
                        for (int c = start; c < end; ++c)
                        {
                            line += ",\"" + fftDumpDatas[c].PointName.Replace("\"", "\"\"") + "\"";
                        }
                        sw.WriteLine(line);

                        //測定方向
                        line = Properties.Resources.labelDirection;
                        for (int c = start; c < end; ++c)
                        {
                            line += "," + fftDumpDatas[c].Direction;
                        }
                        sw.WriteLine(line);

                        //解析モード
                        line = Properties.Resources.labelMode;
                        for (int c = start; c < end; ++c)
                        {
                            line += "," + fftDumpDatas[c].Mode;
                        }
                        sw.WriteLine(line);

                        //測定日時
                        line = Properties.Resources.labelDateTime;
                        for (int c = start; c < end; ++c)
                        {
                            line += "," + fftDumpDatas[c].DateTime;
                        }
                        sw.WriteLine(line);

                        //備考
                        line = Properties.Resources.labelRemarks;
                        for (int c = start; c < end; ++c)
                        {

                            line += ",\"" + fftDumpDatas[c].Remark.Replace("\"", "\"\"") + "\"";
                        }
                        sw.WriteLine(line);

                        //周波数
                        line = Properties.Resources.labelFrequency;
                        for (int c = start; c < end; ++c)
                        {
                            line += "," + fftDumpDatas[c].Frequency;
                        }
                        sw.WriteLine(line);

                        //ライン数
                        line = Properties.Resources.labelLineNum;
                        for (int c = start; c < end; ++c)
                        {
                            line += "," + fftDumpDatas[c].LineNum;
                        }
                        sw.WriteLine(line);

                        //データ
                        line = "";
                        // The row starts with an empty cell so the unit headings sit above the
                        // record columns, not the label column.
                        for (int c = start; c < end; ++c)
                        {
                            line += "," + Properties.Resources.labelFFTData + " (" + fftDumpDatas[c].Unit + ")";
                        }
                        sw.WriteLine(line);

                        int UnitSetting = DBUnit.GetUnitSetting(Database.MasterDBPath);

                        //ライン数
                        for (int linei = 0; linei < maxLines; ++linei)
                        {
                            line = "";                            

                            for (int columni = start; columni < end; ++columni)
                            {
                                line += ",";
                                if (linei < fftDumpDatas[columni].LineNum)
                                {
                                    line += fftDumpDatas[columni].Data[linei].ToString("#0.000000");
                                }
                            }
                            sw.WriteLine(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The type is compared exactly, so only IOException itself gets the file-write
                // message; derived types such as DirectoryNotFoundException get the general
                // message.
                if (ex.GetType() == typeof(IOException))
                {
                    MessageBox.Show(Properties.Resources.msgFileWriteError, Properties.Resources.msgFileError);
                }
                else
                {
                    MessageBox.Show(MainForm.ErrorMessageTitle(ex));
                }
            }
        }

        /// <summary>
        /// Records gathered by the last Read. Throws if Read has not run, because the list starts
        /// null.
        /// </summary>
        public int DataNum
        {
            get { return fftDumpDatas.Count; }
        }
    }
}
