/*
 * Holds the plant, machine and point tree read from the master SQLite database, plus static
 * helpers that query, copy and delete rows in SQLite databases. ReadDatabase walks MasterPlant,
 * then MasterMachine for each plant, then MasterPoint for each machine, all on one open
 * connection, and links every node to its parent. CopyRecvData attaches a device database and
 * imports its OA, FFT and WV rows and its memos. Before each insert, isUnregistered or
 * isUnregisteredMemo matches or creates master rows by name and leaves maxDataID,
 * findMasterPointID and findMasterMachineID in shared static fields, which the next UPDATE reads.
 * Most errors are shown in a message box and returned as false.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace PelriRel
{
    //------------------------
    // データベースクラス
    //------------------------
    public class Database
    {
        /// <summary>
        /// ReadDatabase reads this path as its SQLite data source. The static helpers below take
        /// their database path as an argument instead of reading this field.
        /// </summary>
        public static string MasterDBPath;      // 工場データベースファイル名

        /// <summary>
        /// GetInterfaceDBPath builds a path of this kind from a master path. Nothing in this class
        /// reads the field itself.
        /// </summary>
        public static string InterfaceDBPath;   // 処理用データベースファイル名

        /// <summary>
        /// FFT and WV files are copied into this folder during import. makeFolderFile and
        /// CopyRecvData join it to the bare file name with a single backslash, e.g. WavePath + "\"
        /// + "f1.dat".
        /// </summary>
        public static string WavePath;          // 基準波形ファイルパス

        public static string Language;          // 使用言語

        /// <summary>
        /// Caps how many point IDs a machine keeps. MachineData.PointIDs always has 36 slots, and
        /// every PointIDs BLOB written by SetPointIDsConnected is 36 × 4 = 144 bytes long.
        /// </summary>
        public const int MaxPointNum = 36;	    // ポイント最大数

        // プラント・マシン・ポイントテーブル名
        public static string[] TableName =
            { "", "MasterPlant", "MasterMachine", "MasterPoint" };

        // プラント・マシン・ポイントIDフィールド名
        public static string[] IdField =
            { "", "PlantID", "MachineID", "PointID" };

        // プラント・マシン・ポイント名前フィールド名
        public static string[] NameField =
            { "", "PlantName", "MachineName", "PointName" };

        // 取り込みデータに割り当てるデータIDの最大値
        public static int maxDataID;

        // 取り込みデータで参照しているマスタデータの１レベル上のデータ
        public static int findMasterMachineID = 0;  // 取り込みデータのマシンに対するマシンID
        /// <summary>
        /// isUnregistered and isUnregisteredMemo set this to the master PointID that matches the
        /// imported row's plant, machine, point name and direction. CopyRecvData writes it into the
        /// row it has just inserted, so the lookup must run right before each insert.
        /// findMasterMachineID plays the same role for machine memos. maxDataID holds the highest
        /// ID found in the target table, and CopyRecvData increments it before each insert.
        /// </summary>
        public static int findMasterPointID = 0;    // 取り込みデータのポイントに対するポイントID

        // 計測データで講師のソートが有効になるように日付時間は文字列として格納する
        public static string MeasureDateTime;       // 取り込みデータで参照する計測日時

        #region プラントデータクラス

        //--------------------------
        // ポイント情報クラス
        //--------------------------
        public class PointData
        {
            /// <summary>
            /// ReadPointData parses this from the PointID column with int.Parse.
            /// </summary>
            public int PointID;		            // ポイントID(オートインクリメント)
            public string Name;			        // ポイント名
            public string PointNo;	            // ポイントNo

            /// <summary>
            /// Part of the key used to match an imported point. Two points match only when name,
            /// direction and owning machine are all equal.
            /// </summary>
            public string Direction;	        // 方向("H","V","A")
            /// <summary>
            /// Nullable because the columns may be NULL. When isUnregistered or isUnregisteredMemo
            /// creates a point, Memo1 to Memo5 get the values 1 to 5. ReadPointData does not read
            /// these fields.
            /// </summary>
            public int? Memo1;  	            // ポイント拡張メモ１
            public int? Memo2;  	            // ポイント拡張メモ２
            public int? Memo3;   	            // ポイント拡張メモ３
            public int? Memo4;  	            // ポイント拡張メモ４
            public int? Memo5;  	            // ポイント拡張メモ５
            /// <summary>
            /// Points, machines and plants created during import are all given 0.
            /// </summary>
            public int Editable;	            // 編集できるかどうかのフラグ(0:編集不可, 1:編集可能)
            public string BmpFile;	            // 機器配置画面用のBitmapファイルへのパス

            /// <summary>
            /// ReadPointData sets this to the owning machine, so code holding a point can climb to
            /// the plant through Parent.Parent.
            /// </summary>
            public MachineData Parent;          // 親である機械データへの参照

            //-------------------
            // コンストラクタ
            //-------------------
            public PointData()
            {
            }
        }

        //--------------------------
        // 機械情報クラス
        //--------------------------
        public class MachineData
        {
            public int MachineID;		            // マシンID(オートインクリメント)
            public string Name;			            // マシン名
            public string MachineNo;	            // マシンNo

            /// <summary>
            /// Read from the "MachineMemo1 Label" to "MachineMemo5 Label" columns, with NULL kept
            /// as null. Machines created during import get the values 1 to 5.
            /// </summary>
            public int? Memo1;		                // マシン拡張メモ１
            public int? Memo2;		                // マシン拡張メモ２
            public int? Memo3;		                // マシン拡張メモ３
            public int? Memo4;		                // マシン拡張メモ４
            public int? Memo5;		                // マシン拡張メモ５
            /// <summary>
            /// ReadMachineData decodes these from the PointIDs BLOB, four bytes per ID in
            /// BitConverter order. Slots beyond the stored IDs stay 0, because the constructor
            /// always allocates MaxPointNum slots.
            /// </summary>
            public int[] PointIDs;		            // ポイントID一覧
            public int Editable;		            // 編集できるかどうかのフラグ(0:編集不可, 1:編集可能)
            /// <summary>
            /// ReadPointData resets this and counts it up as each child is added, so after that
            /// call it equals Child.Count.
            /// </summary>
            public int PointNum;                    // ポイントクターを格納している数

            public List<PointData> Child;           // 子ポイントデータへの参照
            public PlantData Parent;                // 親であるプラントのデータへの参照

            //-------------------
            // コンストラクタ
            //-------------------
            public MachineData()
            {
                // Creating the list here lets ReadPointData add points without a null check.
                Child = new	List<PointData>();
                // Sized once here. ReadMachineData writes into it by index and never resizes it.
                PointIDs = new int[Database.MaxPointNum];	// ポイントIDの配列を作成する
            }
        }

        //--------------------------
        // プラント情報クラス
        //--------------------------
        public class PlantData
        {
            public int PlantID;			            // プラントID(オートインクリメント)
            public string Name;			            // プラント名

            public int Editable;		            // 編集できるかどうかのフラグ(0:編集不可, 1:編集可能)
            /// <summary>
            /// ReadMachineData resets this to 0 and increments it only after a machine's points
            /// have loaded. A machine whose points fail to read is still in Child but is not
            /// counted.
            /// </summary>
            public int MachineNum;                  // Childに格納されているマシンデータの数

            public List<MachineData> Child;	        // 子マシンデータへの参照

            //-------------------
            // コンストラクタ
            //-------------------
            public PlantData()
            {
                Child = new	List<MachineData>();
            }	
        }

        /// <summary>
        /// Root of the tree that ReadDatabase builds. Each PlantData links down through Child and
        /// back up through each child's Parent.
        /// </summary>
        public List<PlantData> PlantDatas;          // 親プラントデータへの参照

        #endregion

        #region 拡張メモ情報クラス

        //--------------------------
        // 拡張メモラベルクラス（機械）
        //--------------------------
        public class MemoMachine
        {
            public int MachineMemoLabelID;		    // 機械メモラベルID
            public string MemoLabel;			    // メモラベル
            public MemoMachine()
            {
            }
        }

        //--------------------------
        // 拡張メモラベルクラス（ポイント）
        //--------------------------
        public class MemoPoint
        {
            public int PointMemoLabelID;		    // ポイントメモラベルID
            public string MemoLabel;			    // メモラベル
            public MemoPoint()
            {
            }
        }

        //--------------------------
        // 拡張メモ内容クラス（機械）
        //--------------------------
        public class MachineMemo
        {
            public int MachineMemoID;		        // 機械メモID
            /// <summary>
            /// Kept as text. isUnregisteredMemo compares memo rows by exact string equality on
            /// their DateTime column.
            /// </summary>
            public string DateTime;				    // 取得日時
            /// <summary>
            /// Six slots, matching the Memo1 to Memo6 columns that CopyRecvData copies between
            /// MeasuredMemoMachine tables.
            /// </summary>
            public string[] Memo = new string[6];	// 拡張メモ６つ

            public MachineMemo()
            {
            }
        }

        //--------------------------
        // 拡張メモ内容クラス（ポイント）
        //--------------------------
        public class PointMemo
        {
            public int PointMemoID;					// ポイントメモID
            public string DateTime;					// 取得日時
            /// <summary>
            /// Six slots, matching the Memo1 to Memo6 columns that CopyRecvData copies between
            /// MeasuredMemoPoint tables.
            /// </summary>
            public string[] Memo = new string[6];	// 拡張メモ６つ

            public PointMemo()
            {
            }
        }

        #endregion

        #region 計測データクラス

        //--------------------------
        // OA測定データクラス
        //--------------------------
        public class OAData
        {
            public int OADataID;		    	// OA測定ID
            public DateTime DateTime;		    // 測定日
            public int? PointID;			    // PointID
            public int? PickupTypeID;		    // ピックアップ種類ID
            public string PickupTypeName;		// ピックアップ種類
            public double? PickupSensitivity;	// ピックアップ感度
            public int? UnitSetting;		    // 単位設定
            public string Range;			    // レンジ
            public double? TimeConst;		    // 時定数
            public string Average;			    // PEAKホールドON/OFF
            public int? AverageTimes;		    // 平均回数
            public string Remark;			    // 測定時備考

            public int? SingleMeas;             // 単発測定状態 0/1(表示中/非表示中)
            public int? SingleMode;             // タップのホールド状態 0/1/2(ホールドなし/ホールド中/保持状態)
            /// <summary>
            /// Indexed as [(int)OAPickupMode, (int)DataType]. For example, the PEAK value of the V
            /// pickup is MeasData[1, 1] and the CF value of E4 is MeasData[6, 2]. Each dimension is
            /// sized by the count member at the end of its enum, giving 7 × 3.
            /// </summary>
            public double?[,] MeasData = new double?[(int)OAPickupMode.modeNum, (int)DataType.typeNum];		// 次元(OADataの内容数=7, DataTypeの数=3)

            public OAData()
            {
            }
        }

        //--------------------------
        // FFT測定データクラス
        //--------------------------
        public class FFTData
        {
            public int FFTDataID;		        // FFT測定ID
            public DateTime DateTime;		    // 測定日
            public int? PointID;			    // ポイントID
            public int? PickupTypeID;		    // ピックアップ種類ID
            public string PickupTypeName;		// ピックアップ種類名
            public double? PickupSensitivity;	// ピックアップ感度
            public int? UnitSetting;		    // 単位設定
            public string Mode;				    // 窓関数ON/OFF
            public int? Sampling;			    // サンプリング
            public string Range;			    // レンジ
            public double? TimeConst;		    // 時定数
            public double? Time;			    // SPのtime
            public int? Frequency;			    // SPのFrequency
            public int? Line;				    // SPのLine
            public string Average;			    // PEAKホールドON/OFF
            public int? AverageTimes;		    // 平均回数
            public int? WindowType;			    // 窓関数
            public string Trigger;			    // トリガーON/OFF
            public int? TriggerLevel;		    // トリガーレベル
            public int? TriggerDelay;		    // トリガー遅延
            public string Remark;			    // 測定時備考
            /// <summary>
            /// Mirrors the Folder_File column. During import, makeFolderFile rewrites that column
            /// to WavePath plus the bare file name.
            /// </summary>
            public string FolderFile;		    // ファイルパス+ファイル名

            public FFTData()
            {
            }
        }

        //--------------------------
        // WV測定データクラス
        //--------------------------
        public class WVData
        {
            public int WVDataID;			        // WV測定ID
            public DateTime DateTime;		        // 測定日
            public int? PointID;			        // ポイントID
            public int? PickupTypeID;		        // ピックアップ種類ID
            public string PickupTypeName;		    // ピックアップ種類名
            public double? PickupSensitivity;	    // ピックアップ感度
            public int? UnitSetting;		        // 単位設定
            public string Mode;				        // 波形収集モード
            public int? Sampling;			        // サンプリング(TSamp)
            public int? MemSamplingNum;		        // 収集データ数
            public string Range;			        // レンジ
            public double? TimeConst;		        // 時定数
            public double? Time;			        // 収集時間
            public string Trigger;			        // トリガーセットON/OFF
            public int? TriggerLevel;		        // トリガーレベル
            public int? TriggerDelay;		        // トリガー遅延
            public string Remark;			        // 測定時備考
            /// <summary>
            /// Mirrors Folder_File. After import it points into WavePath, with a numbered name if
            /// the file name was already taken there.
            /// </summary>
            public string FolderFile;		        // ファイルパス+ファイル名

            public int? dataVersion;		        // データバージョン(2.1.1追加)

            public WVData()
            {
            }
        }

        //--------------------------
        // 測定データ種別
        //--------------------------
        public enum MeasKind
        {
            /// <summary>
            /// The member names double as the codes in MeasuredDataCtrl.MeasureKind. CopyRecvData
            /// compares that column with MeasKind.O.ToString(), which is "O", and likewise with "F"
            /// and "W". Entries of kind R are not imported there.
            /// </summary>
            O, F, W, R,
            /// <summary>
            /// Count member, equal to 4, usable to size arrays indexed by kind.
            /// </summary>
            kindNum
        }

        //--------------------------
        // 測定データ種別IDの文字列
        //--------------------------
        public static string[] MeasKindString = { "O", "F", "W", "R" };	// *Kindで参照する。

        //--------------------------
        // 測定データ種別名
        //--------------------------
        public static string[] DataTypeName = { "RMS", "PEAK", "CF" };

        //--------------------------
        // 測定データ種別
        //--------------------------
        public enum DataType
        {
            /// <summary>
            /// The order matches DataTypeName, so DataTypeName[(int)DataType.CF] is "CF". typeNum,
            /// equal to 3, sizes the second dimension of OAData.MeasData.
            /// </summary>
            RMS, PEAK, CF,
            typeNum
        }

        //--------------------------
        // OAピックアップ種別
        //--------------------------
        public enum OAPickupMode
        {
            /// <summary>
            /// There are no S entries here, so one name can map to different values in the two
            /// enums: E2 is 4 here but 5 in PickupMode. GetOAPickupModeValue returns these values.
            /// modeNum is 7.
            /// </summary>
            A, V, D, E1, E2, E3, E4,
            modeNum
        }

        //--------------------------
        // ピックアップ種別
        //--------------------------
        public enum PickupMode
        {
            /// <summary>
            /// Each S entry follows its E entry, giving A=0, V=1, D=2, E1=3, S1=4 and so on up to
            /// S4=10. modeNum is 11, and GetPickupModeValue rejects it.
            /// </summary>
            A, V, D, E1, S1, E2, S2, E3, S3, E4, S4,
            modeNum
        }

        // 拡張メモの添字
        public enum Memo
        {
            /// <summary>
            /// Index names for the five memo slots. numOfMeasurementSignalMemo equals 5.
            /// </summary>
            memo1, memo2, memo3, memo4, memo5,
            numOfMeasurementSignalMemo
        }

        // ツリーの階層（GetChildren/GetParent の level）
        public enum NodeType
        {
            /// <summary>
            /// The values equal the indexes of TableName, IdField and NameField. For example,
            /// (int)NodeType.Machine is 2, which selects MasterMachine, MachineID and MachineName.
            /// </summary>
            Plant = 1, Machine = 2, Point = 3
        }

        #endregion

        #region グループ情報クラス

        //--------------------------
        // グループ情報クラス
        //--------------------------
        public class Group
        {
            public int GroupID;			        // グループID
            public string GroupName;		    // グループ名
            /// <summary>
            /// The constructor does not create this list, so a new Group has it null until it is
            /// assigned.
            /// </summary>
            public List<int> PointID;	        // ポイントIDリスト

            public Group()
            {
            }
        }

        #endregion

        #region 転送管理クラス

        //--------------------------
        // 転送管理データクラス
        //--------------------------
        public class CtrlData
        {
            /// <summary>
            /// The key that DeleteCtrlData deletes by.
            /// </summary>
            public int DataNo;                  // 管理No
            /// <summary>
            /// GetCtrlData fills this with DateTime.TryParse, so text that does not parse leaves
            /// DateTime.MinValue here.
            /// </summary>
            public DateTime DateTime;           // 転送日時
            /// <summary>
            /// Holds a kind code such as "O", "F" or "W", the same letters as the MeasKind names.
            /// </summary>
            public string MeasureKind;          // 測定データ種別
            public int DataID;                  // データID
            public string Mode;                 // モード
            public string PlantName;            // プラント名
            public string MachineName;          // マシン名
            public string MachineNo;            // マシンNo
            public string PointName;            // ポイント名
            public string PointNo;              // ポイントNo
            public string Direction;            // 方向

            public CtrlData()
            {
            }
        }

        #endregion

        /// <summary>
        /// Starts with an empty tree. ReadDatabase fills it.
        /// </summary>
        public Database()
        {
            PlantDatas = new List<PlantData>();	// 工場データベースを保持するリスト
        }

        #region 電源キャンセルの影響を受ける処理
        //--------------------------
        // データベースのデータ読み込み
        //--------------------------
        /// <summary>
        /// データベースのデータ読み込み
        /// </summary>
        /// <returns></returns>
        public bool ReadDatabase()
        {
            // Keeps this one connection open while plants, machines and points are read.
            // ReadMachineData and ReadPointData run their queries on it while the outer readers
            // are still open.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + MasterDBPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // データベースを開く
                        connection.Open();

                        // コネクションをコマンドに関連付ける
                        command.Connection = connection;

                        // コマンドを設定
                        command.CommandText = "SELECT * FROM MasterPlant";

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // マスタプラントテーブルから取得した件数分ループして読み込む
                            while (reader.Read())
                            {
                                // The ID is kept as a string because the same text is passed to
                                // ReadMachineData to build its WHERE clause. If int.Parse below
                                // meets non-numeric text, it throws and control goes to the catch.
                                string tmpid = reader["PlantID"].ToString();		// プラントIDを一時的に保持
                                string name = reader["PlantName"].ToString();		// プラント名を保持

                                PlantData data = new PlantData();	// ２階層目のデータを１つ分生成
                                data.PlantID = int.Parse(tmpid);	// プラントIDを設定
                                data.Name = name;					// プラント名を設定
                                data.MachineNum = 0;				// 子ポイントクラスの関数を０クリアしておく

                                // The plant is added before its machines are read, so a failure
                                // below leaves a partly filled plant in PlantDatas.
                                PlantDatas.Add(data);				// 工場データベースを取得したプラントの数分生成

                                // マスタマシンテーブルから取得し、マスタプラント情報に格納する
                                if (!ReadMachineData(connection, PlantDatas[PlantDatas.Count - 1], tmpid))
                                {
                                    // The failing child read has already shown its own message
                                    // box. This return only stops reading further plants and
                                    // reports failure.
                                    return false;
                                }
                            }
                        }
                        // Also returns true when MasterPlant is empty; PlantDatas then gains
                        // nothing.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Any exception ends here, including a failure to open the file or an
                        // unparsable ID. The message is the resource text followed by
                        // MainForm.ErrorMessageTitle(ex).
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorPlantRead
                            + MainForm.ErrorMessageTitle(ex), PelriRel.Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
        }

        //--------------------------
        // データベースのマシンデータ読み込み
        //--------------------------
        /// <summary>
        /// データベースのマシンデータ読み込み
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="plantData"></param>
        /// <param name="plantID"></param>
        /// <returns></returns>
        private bool ReadMachineData(SQLiteConnection connection, PlantData plantData, string plantID)
        {
            // Runs on the caller's open connection and never opens or closes it, so it must be
            // called while ReadDatabase's connection is open.
            using (SQLiteCommand command = new SQLiteCommand())
            {
                // コネクションをコマンドに関連付ける
                command.Connection = connection;

                // コマンドを設定する
                command.CommandText = "SELECT * FROM MasterMachine WHERE PlantID = " + plantID;

                try
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // Reset for each plant, so MachineNum counts only the machines loaded by
                        // this call.
                        plantData.MachineNum = 0;

                        // マスタマシンテーブルから取得した件数分ループして読み込む
                        while (reader.Read())
                        {
                            string machineID = reader["MachineID"].ToString();
                            string machineName = reader["MachineName"].ToString();

                            MachineData tmpMachinedata = new MachineData();

                            tmpMachinedata.MachineID = int.Parse(machineID);         // マシンID
                            tmpMachinedata.Name = machineName;                       // マシン名
                            tmpMachinedata.MachineNo = reader["MachineNo"].ToString();    // マシンNo

                            // マシン拡張メモ
                            int ix = reader.GetOrdinal("MachineMemo1 Label");
                            // The IsDBNull check turns a NULL column into null. Any other value is
                            // read with GetInt32.
                            tmpMachinedata.Memo1 = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);

                            ix = reader.GetOrdinal("MachineMemo2 Label");
                            tmpMachinedata.Memo2 = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);

                            ix = reader.GetOrdinal("MachineMemo3 Label");
                            tmpMachinedata.Memo3 = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);

                            ix = reader.GetOrdinal("MachineMemo4 Label");
                            tmpMachinedata.Memo4 = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);

                            ix = reader.GetOrdinal("MachineMemo5 Label");
                            tmpMachinedata.Memo5 = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);

                            // PointIDs is a BLOB of 4-byte IDs, as written by
                            // SetPointIDsConnected. A NULL column leaves every slot at 0.
                            ix = reader.GetOrdinal("PointIDs");
                            if (!reader.IsDBNull(ix))
                            {
                                int startIndex = 0;

                                // GetBytes with a null buffer returns the BLOB length. That length
                                // sizes the buffer before the real copy.
                                int size = (int)reader.GetBytes(ix, startIndex, null, 0, 0);
                                byte[] tmpBuffer = new byte[size];
                                reader.GetBytes(ix, startIndex, tmpBuffer, 0, size);
                                // Each whole 4-byte group becomes one ID. A 144-byte BLOB fills
                                // all 36 slots, a 12-byte BLOB fills PointIDs[0] to [2], and a
                                // 10-byte BLOB yields 2 IDs because the division drops the
                                // remainder.
                                for (int i = 0; i < size / 4; i++)
                                {
                                    tmpMachinedata.PointIDs[i] = BitConverter.ToInt32(tmpBuffer, i * 4);
                                }
                            }

                            tmpMachinedata.PointNum = 0;                             // ポイントクラスを格納している数のリストを0クリアしておく
                            tmpMachinedata.Parent = plantData;                       // マシンデータの親（プラントデータ）への参照アドレスを格納する
                            // The machine is added before its points load, so ReadPointData
                            // receives a machine that is already linked into the plant.
                            plantData.Child.Add(tmpMachinedata);                     // プラントデータの機器データにマシンデータを加える。

                            // マスタポイントテーブルから取得し、マスタマシン情報に格納する
                            if (!ReadPointData(connection, plantData.Child[plantData.Child.Count - 1], machineID))
                            {
                                // ReadPointData has already shown its message, so this only stops
                                // the loop.
                                return false;
                            }
                            // Counted only after its points have loaded successfully.
                            plantData.MachineNum++;
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // Covers every error raised by the machine query or its readers.
                    MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorMachineRead
                        + MainForm.ErrorMessageTitle(ex), PelriRel.Properties.Resources.msgDatabaseError);
                    return false;
                }
            }
        }

        //--------------------------
        // データベースのポイントデータ読み込み
        //--------------------------
        /// <summary>
        /// データベースのポイントデータ読み込み
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="machineData"></param>
        /// <param name="machineID"></param>
        /// <returns></returns>
        private bool ReadPointData(SQLiteConnection connection, MachineData machineData, string machineID)
        {
            // Like ReadMachineData, this uses the caller's open connection.
            using (SQLiteCommand command = new SQLiteCommand())
            {
                // コネクションをコマンドに関連付ける
                command.Connection = connection;

                // コマンドを設定
                command.CommandText = "SELECT * FROM MasterPoint WHERE MachineID = " + machineID;

                try
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // Reset so PointNum counts only the points added by this call.
                        machineData.PointNum = 0;

                        // マスタポイントテーブルから取得した件数分ループして読み込む
                        while (reader.Read())
                        {
                            string pointID = reader["PointID"].ToString();
                            string pointName = reader["PointName"].ToString();
                            // Only ID, name and direction are copied into the tree. PointNo, the
                            // memos, Editable and BmpFile keep their defaults here.
                            string direction = reader["Direction"].ToString();

                            PointData tmpPointdata = new PointData();

                            tmpPointdata.PointID = int.Parse(pointID);           // ポイントID
                            tmpPointdata.Name = pointName;                       // ポイント名
                            tmpPointdata.Direction = direction;       // ポイントDirection

                            tmpPointdata.Parent = machineData;                   // ポイントデータの親（マシンデータ）への参照アドレスを格納する
                            machineData.Child.Add(tmpPointdata);                 // マシンデータの機器データにポイントデータを加える。

                            machineData.PointNum++;
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorPointRead
                        + MainForm.ErrorMessageTitle(ex), PelriRel.Properties.Resources.msgDatabaseError);
                    return false;
                }
            }
        }

        //--------------------------
        // 全てのマシンテーブルにポイントID配列要素をセットする
        //--------------------------
        /// <summary>
        /// 全てのマシンテーブルにポイントID配列要素をセットする
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public static bool SetAllPointIDs(string dbPath)
        {
            // Rebuilds the PointIDs BLOB of every machine with MachineID above 0 from the current
            // MasterPoint rows, using one connection.
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;
                        // MachineID>0 leaves out rows with an ID of 0 or below.
                        command.CommandText = "SELECT * FROM MasterMachine WHERE MachineID>0";

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Each UPDATE runs on the same connection while this reader over
                                // MasterMachine is still open. A failure stops at that machine,
                                // and the machines before it stay updated.
                                if (!Database.SetPointIDsConnected(int.Parse(reader["MachineID"].ToString()), connection))
                                {
                                    return false;
                                }
                            }
                        }

                        // マシン数分ループするため時間がかかるので進捗を報告する
                        if (Progress.BGWorker != null)
                        {
                            // Reports one step after the whole loop, not one step per machine.
                            Progress.BGWorker.ReportProgress(1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers open and read errors. Per-machine write errors are shown by
                // SetPointIDsConnected itself.
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorPointList + MainForm.ErrorMessageTitle(ex),
                    PelriRel.Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        //--------------------------
        // マシンテーブルにポイントID配列要素をセットする
        //--------------------------
        /// <summary>
        /// マシンテーブルにポイントID配列要素をセットする
        /// </summary>
        /// <param name="machineID"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool SetPointIDsConnected(int machineID, SQLiteConnection connection)
        {
            // Reads this machine's points and stores their IDs, in the order SQLite returns them,
            // into the machine's PointIDs BLOB.
            try
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    // The buffer is always 144 bytes and starts zeroed, so unused slots read back
                    // as ID 0. For example, points 12 and 15 fill bytes 0–3 and 4–7 and leave 136
                    // zero bytes.
                    byte[] tmpBuffer = new byte[Database.MaxPointNum * 4]; // int型×ポイント最大数格納できる領域
                    command.Connection = connection;

                    // 該当マシンのIDを持つポイントIDを取得し配列に追加する
                    command.CommandText = "SELECT * FROM MasterPoint WHERE MachineID = "
                        + machineID.ToString();

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        int startIndex = 0;

                        // ポイント数分ループしてBLOBに格納する
                        while (reader.Read())
                        {
                            // GetBytes uses the machine's byte order, which is the same order
                            // BitConverter.ToInt32 reverses in ReadMachineData.
                            BitConverter.GetBytes(int.Parse(reader["PointID"].ToString())).CopyTo(tmpBuffer, startIndex);
                            startIndex += 4;
                        }

                    }

                    // 該当マシンのポイントIDフィールドに用意したバイナリ配列で更新する		
                    command.CommandText = "UPDATE MasterMachine SET PointIDs=@1 WHERE machineID=@2";
                    // The BLOB goes in as a parameter, so its bytes are stored as they are.
                    command.Parameters.Add(new SQLiteParameter("@1", tmpBuffer));
                    command.Parameters.Add(new SQLiteParameter("@2", machineID));
                    command.ExecuteNonQuery();  // プリペアドステートメントでデータ追加を実行する
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorMachineWrite + MainForm.ErrorMessageTitle(ex),
                    PelriRel.Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        //--------------------------
        // マシンテーブルにポイントID配列要素をセットする
        //--------------------------
        /// <summary>
        /// マシンテーブルにポイントID配列要素をセットする（データベースは開いている状態で呼ぶこと）
        /// </summary>
        /// <param name="machineID"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static bool SetPointIDsConnected2(int machineID, SQLiteCommand command)
        {
            // Same work as SetPointIDsConnected, but it runs on the caller's command, whose
            // connection must already be open. The command's text is replaced, and two parameters
            // are added to its collection, where the caller still sees them afterwards.
            try
            {
                // Zeroed 144-byte buffer, filled with 4 bytes per point in read order.
                byte[] tmpBuffer = new byte[Database.MaxPointNum * 4]; // int型×ポイント最大数格納できる領域

                // 該当マシンのIDを持つポイントIDを取得し配列に追加する
                command.CommandText = "SELECT * FROM MasterPoint WHERE MachineID = "
                    + machineID.ToString();

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    int startIndex = 0;

                    // ポイント数分ループしてBLOBに格納する
                    while (reader.Read())
                    {
                        BitConverter.GetBytes(int.Parse(reader["PointID"].ToString())).CopyTo(tmpBuffer, startIndex);
                        startIndex += 4;
                    }
                }

                // 該当マシンのポイントIDフィールドに用意したバイナリ配列で更新する		
                command.CommandText = "UPDATE MasterMachine SET PointIDs=@1 WHERE machineID=@2";
                command.Parameters.Add(new SQLiteParameter("@1", tmpBuffer));
                command.Parameters.Add(new SQLiteParameter("@2", machineID));
                command.ExecuteNonQuery();  // プリペアドステートメントでデータ追加を実行する
            }
            catch (Exception ex)
            {
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorMachineWrite + MainForm.ErrorMessageTitle(ex),
                    PelriRel.Properties.Resources.msgDatabaseError);
                return false;
            }
            return true;
        }

        //--------------------------
        // 親要素のIDと名前を取得
        //--------------------------
        /// <summary>
        /// 指定された子要素の親要素のIDと名前を取得
        /// level=2:プラントクラス
        /// level=3:マシンクラス
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="parentID"></param>
        /// <param name="parentName"></param>
        /// <returns></returns>
        public static bool GetParent(string dbPath, int id, int level,
            out int parentID, out string parentName)
        {
            // The outputs start at 0 and empty, so every return path leaves them set.
            parentID = 0;
            parentName = "";

            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                try
                {
                    // データベースを開く
                    connection.Open();

                    // GetParentConnected catches its own query errors. This catch mainly handles a
                    // failure to open the file, and it shows only the generic database error
                    // title.
                    return Database.GetParentConnected(connection, id, level, out parentID, out parentName);
                }
                catch
                {
                    MessageBox.Show(PelriRel.Properties.Resources.msgDatabaseError, PelriRel.Properties.Resources.msgDatabaseError);
                    return false;
                }
            }
        }

        //--------------------------
        // 親要素のIDと名前を取得
        //--------------------------
        /// <summary>
        /// 指定された子要素の親要素のIDと名前を取得
        /// level=2:プラントクラス
        /// level=3:マシンクラス
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="parentID"></param>
        /// <param name="parentName"></param>
        /// <returns></returns>
        public static bool GetParentConnected(SQLiteConnection connection, int id, int level,
            out int parentID, out string parentName)
        {
            parentID = 0;
            parentName = "";

            // Only child levels have parents: level 2 is machine to plant and level 3 is point to
            // machine. Level 1 and any other value return false without touching the database.
            if (level != 2 && level != 3)
                return false;

            using (SQLiteCommand command = new SQLiteCommand())
            {
                try
                {
                    // プラントクラスの場合
                    string sql = "SELECT * FROM " + TableName[level] + " WHERE " + IdField[level] + " = " + id;
                    // Step one reads the child's own row. For example, level 3 with id 40 reads
                    // MasterPoint WHERE PointID = 40 and takes its MachineID column, which is
                    // IdField[2].
                    command.Connection = connection;
                    command.CommandText = sql;

                    // 親のプラントID取得
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // If the child row is missing, parentID stays 0 and the next query
                            // looks up ID 0.
                            parentID = int.Parse(reader[IdField[level - 1]].ToString());	// プラントIDを格納

                        }
                    }
                    // Step two reads the parent row by that ID and takes its name from
                    // NameField[level - 1], such as MachineName for level 3.
                    sql = "SELECT * FROM " + TableName[level - 1] + " WHERE " + IdField[level - 1] + " = " + parentID;
                    command.CommandText = sql;
                    // プラント名取得
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            parentName = reader[NameField[level - 1]].ToString();	// プラント名を格納
                        }
                        // Returns true even when no parent row was found. A caller can tell such a
                        // miss only by the empty name or the zero ID.
                        return true;
                    }
                }
                catch
                {
                    // The message is chosen by level: the plant-read text for level 2, the
                    // machine-read text for level 3.
                    if (level == 2)
                    {
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorPlantRead, PelriRel.Properties.Resources.msgDatabaseError);
                    }
                    else if (level == 3)
                    {
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorMachineRead,
                            PelriRel.Properties.Resources.msgDatabaseError);
                    }
                    return false;
                }
            }
        }

        //--------------------------
        // 子要素のIDと名前を取得
        //--------------------------
        /// <summary>
        /// 指定された親要素の子要素のIDなどを取得
        /// level=1:プラントクラス
        /// level=2:マシンクラス
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="childIDs"></param>
        /// <param name="childNames"></param>
        /// <returns></returns>
        public static bool GetChildren(string dbPath, int id, int level,
            out List<int> childIDs, out List<string> childNames)
        {
            // The lists start empty, so callers get empty lists rather than null on every path.
            childIDs = new List<int>();
            childNames = new List<string>();

            // Only levels that have children are accepted: level 1 is plant to machines and level
            // 2 is machine to points.
            if (level != 1 && level != 2)
                return false;

            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // データベースを開く
                        connection.Open();

                        // プラント or マシンクラスの場合
                        command.Connection = connection;
                        // The child table is one level down, but the filter uses the parent's ID
                        // field. For example, level 1 with id 3 gives SELECT * FROM MasterMachine
                        // WHERE PlantID = 3.
                        command.CommandText = "SELECT * FROM " + TableName[level + 1] + " WHERE "
                                                + IdField[level] + " = " + id;

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // プラント or マシンクラスの件数分ループして格納
                            while (reader.Read())
                            {
                                // IDs and names are added in pairs, so both lists keep the same
                                // length and order.
                                childIDs.Add(int.Parse(reader[IdField[level + 1]].ToString()));
                                childNames.Add(reader[NameField[level + 1]].ToString());
                            }
                        }
                    }
                    catch
                    {
                        if (level == 1)
                        {
                            MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorMachineRead,
                                PelriRel.Properties.Resources.msgDatabaseError);
                        }
                        else if (level == 2)
                        {
                            MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorPointRead,
                                PelriRel.Properties.Resources.msgDatabaseError);
                        }
                        // Unlike the other helpers, this one shows a message and then rethrows, so
                        // callers must catch. The out lists hold whatever was read before the
                        // error.
                        throw;  // 例外を再発生させる
                    }
                }
            }
            return true;
        }

        //--------------------------
        // 測定データが存在するかのチェック
        //--------------------------
        /// <summary>
        /// 測定データが存在するかのチェック
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public static bool HasMesuredData(string dbPath)
        {
            // Total row count over the three measurement tables. Any non-zero sum means data
            // exists.
            long cnt = 0;

            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        string[] tableName = { "MeasuredDataOA", "MeasuredDataFFT", "MeasuredDataWV" };

                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;

                        // OA、FFT、WVテーブル全ての件数が0件化を調べる
                        for (int i = 0; i < 3; i++)
                        {
                            command.CommandText = "SELECT COUNT(*) FROM " + tableName[i];
                            // For example, counts of 0, 2 and 1 sum to 3, and the method returns
                            // true.
                            cnt += Convert.ToInt32(command.ExecuteScalar());
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorMeasData, PelriRel.Properties.Resources.msgDatabaseError);
                // An error also yields false, the same value as "no data", after showing a
                // message.
                return false;
            }

            return (cnt != 0);
        }

        //--------------------------
        // 測定データを削除する
        //--------------------------
        /// <summary>
        /// 測定データを削除する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public static bool RemoveMeasuredData(string dbPath)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        // 削除対象のデータベースのテーブル名
                        string[] tableName = { "MeasuredMemoMachine", "MeasuredMemoPoint",
                                             "MeasuredDataCtrl", 
                                             "MeasuredDataOA", "MeasuredDataFFT", "MeasuredDataWV" };

                        // データベースを開く
                        connection.Open();

                        // The DELETEs run one by one without a transaction, so a failure leaves
                        // the tables before it already emptied. Master tables are not touched.
                        command.Connection = connection;

                        // テーブルのデータを全て削除する
                        foreach (string name in tableName)
                        {
                            command.CommandText = "DELETE FROM " + name;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorDeleteMeasData,
                    PelriRel.Properties.Resources.msgDatabaseError);
                return false;
            }

            return true;
        }

        //--------------------------
        // マシンやポイント情報を削除する
        //--------------------------
        /// <summary>
        /// マシンやポイント情報を削除する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public static bool removeInfoData(string dbPath)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
                {
                    using (SQLiteCommand command = new SQLiteCommand())
                    {
                        // 削除対象のデータベースのテーブル名
                        string[] tableName = { "MasterPlant", "MasterMachine", "MasterPoint",
                                             "MeasuredMemoMachine", "MeasuredMemoPoint",
                                             "MasterMemoMachine", "MasterMemoPoint", "InspectRouteMaster"};

                        // データベースを開く
                        connection.Open();

                        // Empties the master plant, machine and point tables, both memo label
                        // tables, the measured memo tables and the route table. MeasuredDataOA,
                        // FFT, WV and MeasuredDataCtrl rows are left alone; RemoveMeasuredData
                        // clears those. As above, there is no transaction.
                        command.Connection = connection;

                        // テーブルのデータを全て削除する
                        foreach (string name in tableName)
                        {
                            command.CommandText = "DELETE FROM " + name;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorDeleteData,
                    PelriRel.Properties.Resources.msgDatabaseError);
                return false;
            }

            return true;
        }
        #endregion

        //--------------------------
        // グループデータのコピー
        //--------------------------
        /// <summary>
        /// グループデータのコピー
        /// </summary>
        /// <param name="srcDBpath"></param>
        /// <param name="dstDBpath"></param>
        /// <param name="pointIDs"></param>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public static bool CopyGroupData(string srcDBpath, string dstDBpath, int[] pointIDs, int groupID)
        {
            // Opens the source database and attaches the destination as dst, so a single INSERT
            // ... SELECT can copy rows between the two files inside one transaction.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + srcDBpath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;

                        // dst:出力先データベース
                        command.CommandText = "ATTACH DATABASE @dstDBpath AS dst";
                        // SQLite opens the attached file itself, past MONO_IOMAP: the path takes this platform's separator.
                        command.Parameters.Add(new SQLiteParameter("@dstDBpath", dstDBpath.Replace('\\', Path.DirectorySeparatorChar)));
                        // ATTACH runs before BeginTransaction because SQLite refuses to attach a
                        // database inside an open transaction. DETACH likewise waits until after
                        // the commit.
                        command.ExecuteNonQuery();

                        using (SQLiteTransaction t = connection.BeginTransaction())
                        {
                            try
                            {
                                // マスタポイントテーブルから指定ポイントを転送する
                                foreach (int id in pointIDs)
                                {
                                    // ポイント数分ループして時間がかかるので進捗を報告する
                                    if (Progress.BGWorker != null)
                                    {
                                        // One progress step per point, reported before that
                                        // point's rows are copied.
                                        Progress.BGWorker.ReportProgress(1);
                                    }

                                    // A plain INSERT. Unlike the OR IGNORE inserts below, an error
                                    // here fails the statement, and the catch rolls the whole
                                    // transaction back.
                                    command.CommandText = "INSERT INTO dst.MasterPoint SELECT * FROM MasterPoint WHERE PointID = " + id.ToString();
                                    command.ExecuteNonQuery();

                                    int machineID;
                                    string dummyMachineName;
                                    // Finds the point's machine in the source tables, because
                                    // unqualified table names resolve to the main database. The
                                    // return value and the name are not used, and a miss gives
                                    // machineID 0.
                                    Database.GetParentConnected(connection,
                                        id, 3, out machineID, out dummyMachineName);

                                    // 転送先に存在しない場合はマスタマシンテーブルのマシンを転送する
                                    command.CommandText = "INSERT OR IGNORE INTO dst.MasterMachine SELECT * FROM MasterMachine WHERE MachineID = " + machineID.ToString();
                                    command.ExecuteNonQuery();

                                    int plantID;
                                    string dummyPlantName;
                                    Database.GetParentConnected(connection,
                                        machineID, 2, out plantID, out dummyPlantName);

                                    // 転送先に存在しない場合はマスタプラントテーブルのプラントを転送する
                                    command.CommandText = "INSERT OR IGNORE INTO dst.MasterPlant SELECT * FROM MasterPlant WHERE PlantID = " + plantID.ToString();
                                    command.ExecuteNonQuery();

                                    // 転送先に存在しない場合は巡回ルートマスタテーブルのルートを転送する
                                    command.CommandText = "INSERT OR IGNORE INTO dst.InspectRouteMaster SELECT * FROM InspectRouteMaster WHERE PointID = " + id.ToString()
                                                          + " AND GroupID = " + groupID.ToString();
                                    // Copies only this group's route entry for the point. Entries
                                    // of other groups stay behind.
                                    command.ExecuteNonQuery();
                                }

                                // 転送先に存在しない場合はマスタメモ親コードテーブル（マシン）を転送する
                                command.CommandText = "INSERT OR IGNORE INTO dst.MasterMemoMachine SELECT * FROM MasterMemoMachine";
                                // The memo label tables are copied whole, once, after the point
                                // loop.
                                command.ExecuteNonQuery();

                                // 転送先に存在しない場合はマスタメモ親コードテーブル（ポイント）を転送する
                                command.CommandText = "INSERT OR IGNORE INTO dst.MasterMemoPoint SELECT * FROM MasterMemoPoint";
                                command.ExecuteNonQuery();

                                t.Commit();
                            }
                            catch
                            {
                                t.Rollback();
                                // Returns false without a message box and before DETACH. The
                                // attachment belongs to this connection and ends when the
                                // connection is disposed.
                                return false;
                            }
                        }

                        // Must come after the transaction has ended.
                        command.CommandText = "DETACH DATABASE dst";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                        // Covers errors outside the transaction, such as opening the source or
                        // attaching dst.
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorCopyData,
                            PelriRel.Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }
            return true;
        }

        //--------------------------
        // 選択データの取込み
        //--------------------------
        /// <summary>
        /// 選択データの取込み
        /// </summary>
        /// <param name="srcDBpath"></param>
        /// <param name="dstDBpath"></param>
        /// <param name="deviceID"></param>
        /// <param name="deviceWaveFolder"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        public static bool CopyRecvData(string srcDBpath, string dstDBpath, 
                                         string deviceID, string deviceWaveFolder,
                                         Progress progress)
        {
            // Opens the PC-side database at dstDBpath and attaches the device database as src.
            // Inside one transaction it reads the transfer list in src.MeasuredDataCtrl and
            // imports each OA, FFT and WV row that is not already present. It also copies FFT and
            // WV files into WavePath, then imports or updates machine and point memos. Files that
            // fail to copy are listed after the commit and make the method return false.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dstDBpath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // Data IDs grouped by kind from MeasuredDataCtrl, in table order.
                        List<int> oaDataIDs = new List<int>();
                        List<int> fftDataIDs = new List<int>();
                        List<int> wvDataIDs = new List<int>();

                        List<int> machineMemoIDs = new List<int>();
                        List<int> pointMemoIDs = new List<int>();
                        // Names of files for which PDMan.CopyToPC returned false. The rows that
                        // refer to them stay imported.
                        List<string> nonTransferFiles = new List<string>();

                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;

                        // src:入力元データベース
                        command.CommandText = "ATTACH DATABASE @srcDBpath AS src";
                        // SQLite opens the attached file itself, past MONO_IOMAP: the path takes this platform's separator.
                        command.Parameters.Add(new SQLiteParameter("@srcDBpath", srcDBpath.Replace('\\', Path.DirectorySeparatorChar)));
                        // Attached before BeginTransaction for the same reason as in
                        // CopyGroupData.
                        command.ExecuteNonQuery();

                        using (SQLiteTransaction t = connection.BeginTransaction())
                        {
                            try
                            {
                                // MeasuredDataCtrl取得
                                command.CommandText = "SELECT * FROM src.MeasuredDataCtrl";
                                using (SQLiteDataReader tmpReader = command.ExecuteReader())
                                {
                                    while (tmpReader.Read())
                                    {
                                        string measureKind = tmpReader["MeasureKind"].ToString();
                                        // MeasKind.O.ToString() is "O". Entries of kind R, or of
                                        // any other code, are skipped here.
                                        if (measureKind == Database.MeasKind.O.ToString())
                                        {
                                            oaDataIDs.Add(int.Parse(tmpReader["DataID"].ToString()));
                                        }
                                        else if (measureKind == Database.MeasKind.F.ToString())
                                        {
                                            fftDataIDs.Add(int.Parse(tmpReader["DataID"].ToString()));
                                        }
                                        else if (measureKind == Database.MeasKind.W.ToString())
                                        {
                                            wvDataIDs.Add(int.Parse(tmpReader["DataID"].ToString()));
                                        }
                                    }
                                }

                                // 進捗更新処理のために転送されるデータ数を事前に調べておく
                                if (progress.IsHandleCreated)
                                {
                                    // The maximum is the number of transfer entries, not the
                                    // number of rows actually imported. Every OA, FFT and WV entry
                                    // reports one step, whether or not it turns out to be a
                                    // duplicate.
                                    int dataNum = oaDataIDs.Count + fftDataIDs.Count + wvDataIDs.Count;

                                    // 取得した件数分読み込む処理に入る前に進捗状況フォームの作成や件数の情報を更新する
                                    if (progress.InvokeRequired)
                                    {
                                        // SetMode and SetMaximum touch the form, so they go
                                        // through Invoke when this code runs off the form's
                                        // thread.
                                        progress.Invoke(new MethodInvoker(() =>
                                        {
                                            progress.SetMode(ProgressBarStyle.Blocks);      // 凡例表示モードに変更する
                                            progress.SetMaximum(dataNum);                   // 最大値を更新するために件数を取得しておく
                                        }));
                                    }
                                    else
                                    {
                                        progress.SetMode(ProgressBarStyle.Blocks);          // 凡例表示モードに変更する
                                        progress.SetMaximum(dataNum);                       // 最大値を更新するために件数を取得しておく
                                    }
                                }

                                // OAの測定データを取り込む
                                foreach (int id in oaDataIDs)
                                {
                                    // 同じデータを登録していないか確認する
                                    if (isUnregistered(command, id, "MeasuredDataOA", "OADataID"))
                                    {
                                        // isUnregistered has just set maxDataID to the table's
                                        // highest OADataID and findMasterPointID to the matched
                                        // point, so this increment gives the new row the next free
                                        // ID. With IDs 3, 7 and 5 present, the row gets 8.
                                        maxDataID++;
                                        command.CommandText = "INSERT INTO MeasuredDataOA SELECT * FROM src.MeasuredDataOA WHERE OADataID = "
                                                            + id.ToString();
                                        // The row is copied column for column with SELECT *, so
                                        // the device table and this table must have the same
                                        // columns in the same order.
                                        command.ExecuteNonQuery();
                                        // The inserted row still has the device's OADataID and
                                        // PointID. It is found again by its rowid, then
                                        // renumbered and pointed at the matching master point in
                                        // this database; rows of other points with the same
                                        // DateTime stay as they are.
                                        command.CommandText = "UPDATE MeasuredDataOA SET OADataID = " + Database.maxDataID.ToString()
                                            + "," + "PointID = " + findMasterPointID.ToString()
                                            + " WHERE rowid = last_insert_rowid()";
                                        command.ExecuteNonQuery();
                                    }

                                    // 進捗状況を報告する
                                    if (Progress.BGWorker != null)
                                    {
                                        // One step per transfer entry, whether it was imported or
                                        // skipped.
                                        Progress.BGWorker.ReportProgress(1);
                                    }
                                }

                                // FFTの測定データを取り込む
                                foreach (int id in fftDataIDs)
                                {
                                    // 同じデータを登録していないか確認する
                                    if (Database.isUnregistered(command, id, "MeasuredDataFFT", "FFTDataID"))
                                    {
                                        // Same ID scheme as for OA: the highest FFTDataID plus
                                        // one.
                                        maxDataID++;
                                        command.CommandText = "INSERT INTO MeasuredDataFFT SELECT * FROM src.MeasuredDataFFT WHERE FFTDataID = "
                                                            + id.ToString();
                                        command.ExecuteNonQuery();
                                        // The row is matched by its rowid, because its copied
                                        // FFTDataID may clash with an ID already in use here.
                                        command.CommandText = "UPDATE MeasuredDataFFT SET FFTDataID = " + Database.maxDataID.ToString()
                                            + "," + "PointID = " + findMasterPointID.ToString()
                                            + " WHERE rowid = last_insert_rowid()";
                                        command.ExecuteNonQuery();

                                        string srcDataFile = "";
                                        // Rewrites Folder_File to WavePath plus the bare file name
                                        // and returns that name. If it returns false after its own
                                        // message, break ends the FFT loop; the WV rows and memos
                                        // are still processed and the transaction still commits.
                                        if (!Database.makeFolderFile(command, id,
                                                                     Database.maxDataID, "MeasuredDataFFT", "FFTDataID",
                                                                     ref srcDataFile))
                                        {
                                            break;
                                        }

                                        // An empty name means the source row had no Folder_File,
                                        // so there is no file to copy.
                                        if (srcDataFile != "")
                                        {
                                            // 同一ファイル名のファイルが存在する場合数値を追加し一意になるファイル名を作る
                                            int suffixNum = 0;
                                            string dstDataFileName;
                                            // A name that is already taken in WavePath gets a
                                            // number: "abc.dat" becomes "abc_1.dat", then
                                            // "abc_2.dat", until a free name is found. The last
                                            // four characters are treated as the extension.
                                            if (File.Exists(Database.WavePath + "\\" + srcDataFile))
                                            {
                                                do
                                                {
                                                    suffixNum++;
                                                    dstDataFileName = WavePath + "\\"
                                                                    + srcDataFile.Substring(0, srcDataFile.Length - 4)
                                                                    + "_" + suffixNum + srcDataFile.Substring(srcDataFile.Length - 4);
                                                }
                                                while (File.Exists(dstDataFileName));
                                            }
                                            else
                                            {
                                                dstDataFileName = WavePath + "\\" + srcDataFile;
                                            }

                                            // Only a renamed file needs Folder_File updated again,
                                            // because makeFolderFile already wrote the unnumbered
                                            // path.
                                            if (suffixNum != 0)
                                            {
                                                command.CommandText = "UPDATE MeasuredDataFFT SET Folder_File = @folderFile"
                                                                    + " WHERE FFTDataID = " + Database.maxDataID.ToString();
                                                command.Parameters.Add(new SQLiteParameter("@folderFile", dstDataFileName));
                                                command.ExecuteNonQuery();
                                            }

                                            // ファイルが取り込めなかったらエラーリストに追加する
							                if (!PDMan.CopyToPC(
									                    deviceID,
									                    deviceWaveFolder + "\\FFT\\" + srcDataFile,
									                    dstDataFileName))
							                {
                                                // A failed copy is only recorded. The imported row
                                                // stays and keeps its Folder_File path.
                                                nonTransferFiles.Add(srcDataFile);
							                }
                                        }
                                    }

                                    // 進捗状況を報告する
                                    if (Progress.BGWorker != null)
                                    {
                                        Progress.BGWorker.ReportProgress(1);
                                    }
                                }

                                // WVの測定データを取り込む
                                foreach (int id in wvDataIDs)
                                {
                                    // 同じデータを登録していないか確認する
                                    if (Database.isUnregistered(command, id, "MeasuredDataWV", "WVDataID"))
                                    {
                                        // WV rows follow the FFT scheme: the new ID is the highest
                                        // WVDataID plus one, and the file comes from the device's
                                        // WV folder.
                                        maxDataID++;
                                        command.CommandText = "INSERT INTO MeasuredDataWV SELECT * FROM src.MeasuredDataWV WHERE WVDataID = "
                                                            + id.ToString();
                                        command.ExecuteNonQuery();
                                        // The row is matched by its rowid, because its device
                                        // WVDataID is not unique in this database.
                                        command.CommandText = "UPDATE MeasuredDataWV SET WVDataID = " + Database.maxDataID.ToString()
                                            + "," + "PointID = " + findMasterPointID.ToString()
                                            + " WHERE rowid = last_insert_rowid()";
                                        command.ExecuteNonQuery();

                                        string srcDataFile = "";
                                        // As with FFT, a false result ends the WV loop with break,
                                        // and the memos are still imported afterwards.
                                        if (!Database.makeFolderFile(command, id,
                                                                     Database.maxDataID, "MeasuredDataWV", "WVDataID",
                                                                     ref srcDataFile))
                                        {
                                            break;
                                        }

                                        if (srcDataFile != "")
                                        {
                                            // 同一ファイル名のファイルが存在する場合数値を追加し一意になるファイル名を作る
                                            int suffixNum = 0;
                                            string dstDataFileName;
                                            // Same numbering rule as for FFT: if "w.dat" already
                                            // exists, the file becomes "w_1.dat".
                                            if (File.Exists(Database.WavePath + "\\" + srcDataFile))
                                            {
                                                do
                                                {
                                                    suffixNum++;
                                                    dstDataFileName = WavePath + "\\"
                                                                    + srcDataFile.Substring(0, srcDataFile.Length - 4)
                                                                    + "_" + suffixNum + srcDataFile.Substring(srcDataFile.Length - 4);
                                                }
                                                while (File.Exists(dstDataFileName));
                                            }
                                            else
                                            {
                                                dstDataFileName = WavePath + "\\" + srcDataFile;
                                            }

                                            if (suffixNum != 0)
                                            {
                                                command.CommandText = "UPDATE MeasuredDataWV SET Folder_File = @folderFile"
                                                                    + " WHERE WVDataID = " + Database.maxDataID.ToString();
                                                command.Parameters.Add(new SQLiteParameter("@folderFile", dstDataFileName));
                                                command.ExecuteNonQuery();
                                            }

                                            // ファイルが取り込めなかったらエラーリストに追加する
							                if (!PDMan.CopyToPC(
									                    deviceID,
									                    deviceWaveFolder + "\\WV\\"  + srcDataFile,
									                    dstDataFileName))
							                {
                                                // Copy failures from both FFT and WV go into the
                                                // same list.
                                                nonTransferFiles.Add(srcDataFile);
							                }
                                        }
                                    }

                                    // 進捗状況を報告する
                                    if (Progress.BGWorker != null)
                                    {
                                        Progress.BGWorker.ReportProgress(1);
                                    }
                                }

                                #region マシンの拡張メモ取り込み
                                // マシンの拡張メモテーブルから全データ取得
                                command.CommandText = "SELECT * FROM src.MeasuredMemoMachine";
                                // All memo IDs are collected first, so this reader is closed
                                // before the loop runs further queries on the same command.
                                using (SQLiteDataReader reader = command.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        int id = int.Parse(reader["MachineMemoID"].ToString());		// メモIDを一時的に保持
                                        machineMemoIDs.Add(id);
                                    }
                                }

                                // マシンの拡張メモを取得順に取り込む
                                foreach (int id in machineMemoIDs)
                                {
                                    // Returns -1 when no memo with the same DateTime exists for
                                    // the matched machine, the ID of that memo when one does, and
                                    // -2 on any failure. A -2 result skips this memo.
                                    int existingMemoID = isUnregisteredMemo(command, id, "MeasuredMemoMachine", "MachineMemoID", "MachineID");
                                    if (existingMemoID == -1)	// マシンの拡張メモにdataid, dateが見つからない場合
                                    {
                                        // isUnregisteredMemo has set maxDataID to the highest
                                        // MachineMemoID, so the new memo gets the next ID.
                                        maxDataID++;
                                        command.CommandText = "INSERT INTO MeasuredMemoMachine "
                                            + "SELECT * FROM src.MeasuredMemoMachine WHERE MachineMemoID = " + id.ToString();
                                        command.ExecuteNonQuery();
                                        // MachineID is remapped to the master machine found or
                                        // created by name in isUnregisteredMemo, on the inserted
                                        // row alone.
                                        command.CommandText = "UPDATE MeasuredMemoMachine SET MachineMemoID = " + maxDataID.ToString()
                                            + "," + "MachineID = " + findMasterMachineID.ToString()
                                            + " WHERE rowid = last_insert_rowid()";
                                        command.ExecuteNonQuery();
                                    }
                                    else if (existingMemoID != -2)	// 取得異常(-2)以外
                                    {
                                        // Existing memo: its six texts are overwritten with the
                                        // device's texts, so the device copy replaces what is
                                        // stored on the PC.
                                        string setMemo1 = null;			// 更新するメモ1を取得するためのオブジェクト
                                        string setMemo2 = null;			// 更新するメモ2を取得するためのオブジェクト
                                        string setMemo3 = null;			// 更新するメモ3を取得するためのオブジェクト
                                        string setMemo4 = null;			// 更新するメモ4を取得するためのオブジェクト
                                        string setMemo5 = null;			// 更新するメモ5を取得するためのオブジェクト
                                        string setMemo6 = null;			// 更新するメモ6を取得するためのオブジェクト

                                        command.CommandText = "SELECT * FROM src.MeasuredMemoMachine WHERE MachineMemoID = "
                                            + id.ToString();
                                        using (SQLiteDataReader memoReader = command.ExecuteReader())
                                        {
                                            // The row is expected to exist, because
                                            // isUnregisteredMemo has just read it by the same ID.
                                            memoReader.Read();
                                            setMemo1 = memoReader["Memo1"].ToString();
                                            setMemo2 = memoReader["Memo2"].ToString();
                                            setMemo3 = memoReader["Memo3"].ToString();
                                            setMemo4 = memoReader["Memo4"].ToString();
                                            setMemo5 = memoReader["Memo5"].ToString();
                                            setMemo6 = memoReader["Memo6"].ToString();  
                                        }

                                        // The texts go in as parameters, so quotes inside memo
                                        // text need no escaping.
                                        command.CommandText = "UPDATE MeasuredMemoMachine SET Memo1 = @memo1"
                                            + ",Memo2 = @memo2"
                                            + ",Memo3 = @memo3"
                                            + ",Memo4 = @memo4"
                                            + ",Memo5 = @memo5"
                                            + ",Memo6 = @memo6"
                                            + " WHERE MachineMemoID = " + existingMemoID.ToString();
                                        command.Parameters.Add(new SQLiteParameter("@memo1", setMemo1));
                                        command.Parameters.Add(new SQLiteParameter("@memo2", setMemo2));
                                        command.Parameters.Add(new SQLiteParameter("@memo3", setMemo3));
                                        command.Parameters.Add(new SQLiteParameter("@memo4", setMemo4));
                                        command.Parameters.Add(new SQLiteParameter("@memo5", setMemo5));
                                        command.Parameters.Add(new SQLiteParameter("@memo6", setMemo6));
                                        command.ExecuteNonQuery();
                                    }
                                }
                                #endregion マシンの拡張メモ取り込み

                                #region ポイントの拡張メモ取り込み
                                // ポイントの拡張メモテーブルから全データ取得
                                command.CommandText = "SELECT * FROM src.MeasuredMemoPoint";
                                using (SQLiteDataReader reader = command.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        int id = int.Parse(reader["PointMemoID"].ToString());		// メモIDを一時的に保持
                                        pointMemoIDs.Add(id);
                                    }
                                }

                                // ポイントの拡張メモを取得順に取り込む
                                foreach (int id in pointMemoIDs)
                                {
                                    // Same three-way result as for machines, matched here on point
                                    // name, direction, machine and plant.
                                    int existingMemoID = Database.isUnregisteredMemo(command, id, "MeasuredMemoPoint", "PointMemoID", "PointID");
                                    if (existingMemoID == -1)	// ポイントの拡張メモにdataid, dateが見つからない場合
                                    {
                                        // The new ID is the highest PointMemoID plus one.
                                        maxDataID++;
                                        command.CommandText = "INSERT INTO MeasuredMemoPoint "
                                            + "SELECT * FROM src.MeasuredMemoPoint WHERE PointMemoID = " + id.ToString();
                                        command.ExecuteNonQuery();
                                        // PointID is remapped to the master point matched by
                                        // plant, machine, point name and direction, on the
                                        // inserted row alone.
                                        command.CommandText = "UPDATE MeasuredMemoPoint SET PointMemoID = " + Database.maxDataID.ToString()
                                            + "," + "PointID = " + Database.findMasterPointID.ToString()
                                            + " WHERE rowid = last_insert_rowid()";
                                        command.ExecuteNonQuery();
                                    }
                                    else if (existingMemoID != -2)	// 取得異常(-2)以外
                                    {
                                        // Existing point memo: the device texts replace the six
                                        // stored ones.
                                        string setMemo1 = null;			// 更新するメモ1を取得するためのオブジェクト
                                        string setMemo2 = null;			// 更新するメモ2を取得するためのオブジェクト
                                        string setMemo3 = null;			// 更新するメモ3を取得するためのオブジェクト
                                        string setMemo4 = null;			// 更新するメモ4を取得するためのオブジェクト
                                        string setMemo5 = null;			// 更新するメモ5を取得するためのオブジェクト
                                        string setMemo6 = null;			// 更新するメモ6を取得するためのオブジェクト

                                        command.CommandText = "SELECT * FROM src.MeasuredMemoPoint WHERE PointMemoID = "
                                            + id.ToString();
                                        using (SQLiteDataReader memoReader = command.ExecuteReader())
                                        {
                                            memoReader.Read();
                                            setMemo1 = memoReader["Memo1"].ToString();
                                            setMemo2 = memoReader["Memo2"].ToString();
                                            setMemo3 = memoReader["Memo3"].ToString();
                                            setMemo4 = memoReader["Memo4"].ToString();
                                            setMemo5 = memoReader["Memo5"].ToString();
                                            setMemo6 = memoReader["Memo6"].ToString();
                                        }

                                        command.CommandText = "UPDATE MeasuredMemoPoint SET Memo1 = @memo1"
                                            + ",Memo2 = @memo2"
                                            + ",Memo3 = @memo3"
                                            + ",Memo4 = @memo4"
                                            + ",Memo5 = @memo5"
                                            + ",Memo6 = @memo6"
                                            + " WHERE PointMemoID = " + existingMemoID.ToString();
                                        command.Parameters.Add(new SQLiteParameter("@memo1", setMemo1));
                                        command.Parameters.Add(new SQLiteParameter("@memo2", setMemo2));
                                        command.Parameters.Add(new SQLiteParameter("@memo3", setMemo3));
                                        command.Parameters.Add(new SQLiteParameter("@memo4", setMemo4));
                                        command.Parameters.Add(new SQLiteParameter("@memo5", setMemo5));
                                        command.Parameters.Add(new SQLiteParameter("@memo6", setMemo6));
                                        command.ExecuteNonQuery();
                                    }
                                }
                                #endregion ポイントの拡張メモ取り込み

                                // The commit covers all imported rows and any master entries
                                // created during lookups. An exception anywhere above rolls all of
                                // them back.
                                t.Commit();
                            }
                            catch
                            {
                                // Shows the copy error and returns false. The src attachment ends
                                // with the connection.
                                t.Rollback();
                                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorCopyData,
                                    PelriRel.Properties.Resources.msgDatabaseError);
                                return false;
                            }
                        }

                        command.CommandText = "DETACH DATABASE src";
                        command.ExecuteNonQuery();

                        // データ取込みでエラーがあるファイルを表示する
                        if (nonTransferFiles.Count > 0)
                        {
                            // The list is shown after the commit, so the imported rows stay even
                            // though the method returns false.
                            using (ErrorList dlg = new ErrorList())
                            {
                                for (int i = 0; i < nonTransferFiles.Count; i++)
                                {
                                    dlg.Add(nonTransferFiles[i]);
                                }

                                dlg.ShowDialog();
                            }
                            return false;
                        }
                    }
                    catch
                    {
                        // Covers errors outside the transaction, such as opening the database,
                        // attaching src or detaching it.
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorCopyData, PelriRel.Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }

        //--------------------------
        // ※未登録のデータかチェックする
        //--------------------------
        /// <summary>
        /// ※未登録のデータかチェックする
        /// </summary>
        /// <param name="command"></param>
        /// <param name="dataID"></param>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private static bool isUnregistered(SQLiteCommand command, int dataID, string tableName, string fieldName)
        {
            // Decides whether a device row is new. It reads the row's DateTime and PointID from
            // src and walks src point, machine and plant to get their names. It then finds or
            // creates the matching plant, machine and point in the PC database. It returns true
            // only when no row for that point has the same DateTime text. As side effects it sets
            // findMasterPointID, maxDataID and MeasureDateTime for CopyRecvData.
            string dateTime = null;
            string queryDate = null;
            int? pointID = null;

            string pointName = null;
            string direction = null;
            int? machineID = null;
            string machineName = null;
            int? plantID = null;
            string plantName = null;
            int? queryPlantID = null;
            int? queryMachineID = null;
            int? queryPointID = null;

            bool addFlag = false;
            try
            {
                // Reads the device's row from the attached src database. Its DateTime becomes the
                // key used to detect duplicates.
                command.CommandText = "SELECT * FROM src." + tableName + " WHERE " + fieldName + " = " + dataID.ToString();

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    // 指定測定データ種別、種別IDの取り込みデータが取れた場合
                    if (reader.Read())
                    {
                        int ix = reader.GetOrdinal("DateTime");
                        dateTime = reader.IsDBNull(ix) ? null : reader.GetString(ix);
                        ix = reader.GetOrdinal("PointID");
                        pointID = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);
                        // Stored statically as the date of the record being imported.
                        Database.MeasureDateTime = dateTime;
                    }
                }

                // A missing source row or a NULL PointID returns false, so the entry is skipped
                // just as a duplicate would be.
                if (pointID == null)
                    return false;

                // ポイントテーブルから
                command.CommandText = "SELECT * FROM src.MasterPoint WHERE PointID = " + pointID.ToString();
                // Names are read from the device's own master tables, because device IDs do not
                // match this database's IDs.
                using (SQLiteDataReader reader2 = command.ExecuteReader())
                {
                    if (reader2.Read())
                    {
                        pointName = reader2["PointName"].ToString();
                        direction = reader2["Direction"].ToString();
                        machineID = int.Parse(reader2["MachineID"].ToString());
                    }
                }

                // マシンテーブルから
                command.CommandText = "SELECT * FROM src.MasterMachine WHERE MachineID = " + machineID.ToString();
                using (SQLiteDataReader reader3 = command.ExecuteReader())
                {
                    if (reader3.Read())
                    {
                        machineName = reader3["MachineName"].ToString();
                        plantID = int.Parse(reader3["PlantID"].ToString());
                    }
                }

                command.CommandText = "SELECT * FROM src.MasterPlant WHERE PlantID = " + plantID.ToString();
                using (SQLiteDataReader reader4 = command.ExecuteReader())
                {
                    if (reader4.Read())
                    {
                        plantName = reader4["PlantName"].ToString();
                    }
                }

                if (pointID != null)		// 測定データで参照しているポイントが存在している
                {
                    // plantnameから同名のデータを検索し、無い場合は作成する
                    command.CommandText = "SELECT * FROM MasterPlant WHERE PlantName = @plantName";
                    command.Parameters.Add(new SQLiteParameter("@plantName", plantName));
                    // Plants are matched by name only. The first row with that name is used.
                    using (SQLiteDataReader reader6 = command.ExecuteReader())
                    {
                        if (reader6.Read())
                        {
                            int ix = reader6.GetOrdinal("PlantID");
                            queryPlantID = reader6.IsDBNull(ix) ? null : (int?)int.Parse(reader6["PlantID"].ToString());
                            addFlag = false;
                        }
                        else
                        {
                            addFlag = true;
                        }
                    }
                    // A created plant is not editable. SetPlantConnected2 returns its ID, and 0 is
                    // treated as failure, which ends the check with false.
                    if (addFlag)
                    {
                        // マスタプラントテーブルにプラント名を作成
                        Database.PlantData tempPlant = new Database.PlantData();
                        tempPlant.Name = plantName;
                        tempPlant.Editable = 0;
                        int plantNo = DBPlant.SetPlantConnected2(0, tempPlant, command);
                        if (plantNo == 0)
                            return false;
                        queryPlantID = plantNo;
                    }


                    // マシン名とプラントIDからマシンIDを検索し、無い場合は作成する
                    command.CommandText = "SELECT * FROM MasterMachine WHERE MachineName = @machineName AND PlantID = "
                        + queryPlantID.ToString();
                    // Machines are matched by name within the matched plant, so machines with the
                    // same name under different plants stay apart.
                    command.Parameters.Add(new SQLiteParameter("@machineName", machineName));
                    using (SQLiteDataReader reader7 = command.ExecuteReader())
                    {
                        if (reader7.Read())
                        {
                            int ix = reader7.GetOrdinal("MachineID");
                            queryMachineID = reader7.IsDBNull(ix) ? null : (int?)int.Parse(reader7["MachineID"].ToString());
                            addFlag = false;
                        }
                        else
                        {
                            addFlag = true;
                        }
                    }
                    // A new machine gets Editable 0 and the memo values 1 to 5.
                    if (addFlag)
                    {
                        // マスタマシンテーブルにマシン名を作成
                        Database.MachineData tempMachine = new Database.MachineData();
                        tempMachine.Editable = 0;
                        tempMachine.Memo1 = 1;
                        tempMachine.Memo2 = 2;
                        tempMachine.Memo3 = 3;
                        tempMachine.Memo4 = 4;
                        tempMachine.Memo5 = 5;
                        tempMachine.Name = machineName;

                        // queryPlantID is an int?, so it is converted through its string form.
                        int machineNo = DBMachine.SetMachineConnected2(int.Parse(queryPlantID.ToString()), 0, tempMachine, command);
                        if (machineNo == 0)
                            return false;
                        queryMachineID = machineNo;
                    }


                    // ポイント名とマシンIDからポイントIDを検索し、無い場合は作成する
                    command.CommandText = "SELECT * FROM MasterPoint WHERE PointName = @pointName AND Direction = @direction"
                        + " AND MachineID = " + queryMachineID.ToString();
                    // Points are matched by name and direction within the machine. For example,
                    // "P1" with H and "P1" with V are different points.
                    command.Parameters.Add(new SQLiteParameter("@pointName", pointName));
                    command.Parameters.Add(new SQLiteParameter("@direction", direction));
                    using (SQLiteDataReader reader7 = command.ExecuteReader())
                    {
                        if (reader7.Read())
                        {
                            int ix = reader7.GetOrdinal("PointID");
                            queryPointID = reader7.IsDBNull(ix) ? null : (int?)int.Parse(reader7["PointID"].ToString());
                            addFlag = false;
                        }
                        else
                        {
                            addFlag = true;
                        }
                    }
                    // A new point gets the source direction, Editable 0 and the memo values 1 to
                    // 5.
                    if (addFlag)
                    {
                        // マスタポイントテーブルにポイント名を作成
                        Database.PointData tempPonint = new Database.PointData();
                        tempPonint.Direction = direction;
                        tempPonint.Editable = 0;
                        tempPonint.Memo1 = 1;
                        tempPonint.Memo2 = 2;
                        tempPonint.Memo3 = 3;
                        tempPonint.Memo4 = 4;
                        tempPonint.Memo5 = 5;
                        tempPonint.Name = pointName;

                        int pointNo = DBPoint.SetPointConnected2(int.Parse(queryMachineID.ToString()), 0, tempPonint, command);
                        if (pointNo == 0)
                            return false;
                        queryPointID = pointNo;
                    }

                    // Stored for the UPDATE that CopyRecvData runs on the row it inserts next.
                    Database.findMasterPointID = int.Parse(queryPointID.ToString());

                    // OADataID, FFTDataID and WVDataID all contain "DataID", so the maximum is
                    // recomputed on every call. The full table scan starts from 0 and keeps the
                    // largest value, so an empty table gives 0 and the first imported row gets ID
                    // 1.
                    if (fieldName.IndexOf("DataID") >= 0)
                    {
                        int? maxId = null;
                        Database.maxDataID = 0;

                        command.CommandText = "SELECT * FROM " + tableName;
                        using (SQLiteDataReader reader6 = command.ExecuteReader())
                        {
                            while (reader6.Read())
                            {
                                int ix = reader6.GetOrdinal(fieldName);
                                maxId = reader6.IsDBNull(ix) ? null : (int?)reader6.GetInt32(ix);
                                if (Database.maxDataID < maxId.Value)
                                    Database.maxDataID = maxId.Value;
                            }
                        }
                    }


                    // The duplicate test compares DateTime text exactly against every PC row of
                    // the matched point. Rows of other points never count, even when their time is
                    // the same.
                    command.CommandText = "SELECT * FROM " + tableName + " WHERE PointID = " + queryPointID.ToString();
                    using (SQLiteDataReader reader5 = command.ExecuteReader())
                    {
                        // 指定測定データ種別、種別IDの取り込みデータが取れた場合
                        while (reader5.Read())
                        {
                            int ix = reader5.GetOrdinal("DateTime");
                            queryDate = reader5.IsDBNull(ix) ? null : reader5.GetString(ix);

                            // Equal strings mean this measurement is already stored. Two nulls
                            // also count as equal.
                            if (dateTime == queryDate)
                                return false;
                        }
                    }
                }

                return true;	// キーの存在無しチェックは「全」パス
            }
            catch
            {
                // Any exception shows the date error and reports the row as not new, so it is
                // skipped.
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorDateData);
                return false;
            }
        }

        //--------------------------
        // ※未登録のメモ挿入データかチェックする
        //--------------------------
        /// <summary>
        /// ※未登録のメモ挿入データかチェックする
        /// </summary>
        /// <param name="command"></param>
        /// <param name="dataID"></param>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldName2"></param>
        /// <returns></returns>
        private static int isUnregisteredMemo(SQLiteCommand command, int dataID, string tableName,
            string fieldName, string fieldName2)
        {
            // Memo counterpart of isUnregistered, returning an int. The result is the memo ID
            // whose DateTime matches the device memo for the same machine or point, -1 when there
            // is none, or -2 on failure. The table name selects the mode: a name containing
            // "Machine" works on MachineID and one containing "Point" works on PointID. It also
            // sets findMasterMachineID or findMasterPointID, plus maxDataID and MeasureDateTime.
            string dateTime = null;
            string queryDate = null;
            int? pointID = null;

            string pointName = null;
            string direction = null;
            int? machineID = null;
            string machineName = null;
            int? plantID = null;
            string plantName = null;

            int? queryPlantID = null;
            int? queryMachineID = null;
            int? queryPointID = null;

            bool addFlag = false;
            try
            {
                command.CommandText = "SELECT * FROM src." + tableName + " WHERE " + fieldName + " = " + dataID.ToString();

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    // 指定測定データ種別、種別IDの取り込みデータが取れた場合
                    if (reader.Read())
                    {
                        int ix = reader.GetOrdinal("DateTime");
                        dateTime = reader.IsDBNull(ix) ? null : reader.GetString(ix);
                        // fieldName2 names the owner column, MachineID or PointID. Its value goes
                        // into the variable that matches the table name.
                        ix = reader.GetOrdinal(fieldName2);

                        // IndexOf > 0 is enough because the table names start with "Measured". For
                        // example, "MeasuredMemoMachine" has "Machine" at index 12.
                        if (tableName.IndexOf("Machine") > 0)
                            machineID = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);
                        else
                            pointID = reader.IsDBNull(ix) ? null : (int?)reader.GetInt32(ix);
                        Database.MeasureDateTime = dateTime;
                    }
                }

                if (tableName.IndexOf("Point") > 0 || tableName.IndexOf("Machine") > 0)
                {
                    // Only point memos start from a point. Machine memos already hold machineID
                    // and go straight to the machine lookup.
                    if (tableName.IndexOf("Point") > 0)
                    {
                        // ポイントテーブルから
                        command.CommandText = "SELECT * FROM src.MasterPoint WHERE PointID = " + pointID.ToString();
                        using (SQLiteDataReader reader2 = command.ExecuteReader())
                        {
                            if (reader2.Read())
                            {
                                pointName = reader2["PointName"].ToString();
                                direction = reader2["Direction"].ToString();
                                machineID = int.Parse(reader2["MachineID"].ToString());
                            }
                        }
                    }

                    // マシンテーブルから
                    command.CommandText = "SELECT * FROM src.MasterMachine WHERE MachineID = " + machineID.ToString();
                    using (SQLiteDataReader reader3 = command.ExecuteReader())
                    {
                        if (reader3.Read())
                        {
                            machineName = reader3["MachineName"].ToString();
                            plantID = int.Parse(reader3["PlantID"].ToString());
                        }
                    }

                    command.CommandText = "SELECT * FROM src.MasterPlant WHERE PlantID = " + plantID.ToString();
                    using (SQLiteDataReader reader4 = command.ExecuteReader())
                    {
                        if (reader4.Read())
                        {
                            plantName = reader4["PlantName"].ToString();
                        }
                    }
                }
                else
                {
                    // A table that names neither machine nor point has no owner to match, so the
                    // result is -2.
                    return -2;
                }


                if (tableName.IndexOf("Point") > 0 || tableName.IndexOf("Machine") > 0)
                {
                    // plantnameから同名のデータを検索し、無い場合は作成する
                    command.CommandText = "SELECT * FROM MasterPlant WHERE PlantName = @plantName";
                    command.Parameters.Add(new SQLiteParameter("@plantName", plantName));
                    using (SQLiteDataReader reader6 = command.ExecuteReader())
                    {
                        if (reader6.Read())
                        {
                            int ix = reader6.GetOrdinal("PlantID");
                            queryPlantID = reader6.IsDBNull(ix) ? null : (int?)int.Parse(reader6["PlantID"].ToString());
                            addFlag = false;
                        }
                        else
                        {
                            addFlag = true;
                        }
                    }
                    if (addFlag)
                    {
                        // マスタプラントテーブルにプラント名を作成
                        Database.PlantData tempPlant = new Database.PlantData();
                        tempPlant.Name = plantName;
                        tempPlant.Editable = 0;
                        // 0 from SetPlantConnected2 is treated as failure and gives -2.
                        int plantNo = DBPlant.SetPlantConnected2(0, tempPlant, command);
                        if (plantNo == 0)
                            return -2;
                        queryPlantID = plantNo;
                    }


                    // マシン名とプラントIDからマシンIDを検索し、無い場合は作成する
                    command.CommandText = "SELECT * FROM MasterMachine WHERE MachineName = @machineName AND PlantID = "
                        + queryPlantID.ToString();
                    command.Parameters.Add(new SQLiteParameter("@machineName", machineName));
                    using (SQLiteDataReader reader7 = command.ExecuteReader())
                    {
                        if (reader7.Read())
                        {
                            int ix = reader7.GetOrdinal("MachineID");
                            queryMachineID = reader7.IsDBNull(ix) ? null : (int?)int.Parse(reader7["MachineID"].ToString());
                            addFlag = false;
                        }
                        else
                        {
                            addFlag = true;
                        }
                    }
                    if (addFlag)
                    {
                        // マスタマシンテーブルにマシン名を作成
                        Database.MachineData tempMachine = new Database.MachineData();
                        tempMachine.Editable = 0;
                        tempMachine.Memo1 = 1;
                        tempMachine.Memo2 = 2;
                        tempMachine.Memo3 = 3;
                        tempMachine.Memo4 = 4;
                        tempMachine.Memo5 = 5;
                        tempMachine.Name = machineName;

                        int machineNo = DBMachine.SetMachineConnected2(int.Parse(queryPlantID.ToString()), 0, tempMachine, command);
                        if (machineNo == 0)
                            return -2;
                        queryMachineID = machineNo;

                        // A machine created for a machine memo also gets a non-editable
                        // placeholder point named "--------" with direction "V".
                        if (tableName.IndexOf("Machine") > 0)
                        {
                            Database.PointData tempPoint = new Database.PointData();
                            tempPoint.Direction = "V";
                            tempPoint.Editable = 0;
                            tempPoint.Memo1 = 1;
                            tempPoint.Memo2 = 2;
                            tempPoint.Memo3 = 3;
                            tempPoint.Memo4 = 4;
                            tempPoint.Memo5 = 5;
                            tempPoint.Name = "--------";

                            if (DBPoint.SetPointConnected2(int.Parse(queryMachineID.ToString()), 0, tempPoint, command) == 0)
                                return -2;
                        }
                    }

                    // The point lookup by name, direction and machine runs only for point memos.
                    if (tableName.IndexOf("Point") > 0)
                    {
                        // ポイント名とマシンIDからポイントIDを検索し、無い場合は作成する
                        command.CommandText = "SELECT * FROM MasterPoint WHERE PointName = @pointName AND Direction = @direction"
                                                + " AND MachineID = " + queryMachineID.ToString();
                        command.Parameters.Add(new SQLiteParameter("@pointName", pointName));
                        command.Parameters.Add(new SQLiteParameter("@direction", direction));
                        using (SQLiteDataReader reader7 = command.ExecuteReader())
                        {
                            if (reader7.Read())
                            {
                                int ix = reader7.GetOrdinal("PointID");
                                queryPointID = reader7.IsDBNull(ix) ? null : (int?)int.Parse(reader7["PointID"].ToString());
                                addFlag = false;
                            }
                            else
                            {
                                addFlag = true;
                            }
                        }
                        if (addFlag)
                        {
                            // マスタポイントテーブルにポイント名を作成
                            Database.PointData tempPonint = new Database.PointData();
                            tempPonint.Direction = direction;
                            tempPonint.Editable = 0;
                            tempPonint.Memo1 = 1;
                            tempPonint.Memo2 = 2;
                            tempPonint.Memo3 = 3;
                            tempPonint.Memo4 = 4;
                            tempPonint.Memo5 = 5;
                            tempPonint.Name = pointName;

                            int pointNo = DBPoint.SetPointConnected2(int.Parse(queryMachineID.ToString()), 0, tempPonint, command);
                            if (pointNo == 0)
                                return -2;
                            queryPointID = pointNo;
                        }
                    }

                    // Only the static ID that belongs to this table is updated. The other one
                    // keeps its previous value.
                    if (tableName.IndexOf("Machine") > 0)
                    {
                        Database.findMasterMachineID = int.Parse(queryMachineID.ToString());
                    }
                    else if (tableName.IndexOf("Point") > 0)
                    {
                        Database.findMasterPointID = int.Parse(queryPointID.ToString());
                    }

                    // MachineMemoID and PointMemoID both contain "MemoID", so maxDataID becomes
                    // the table's highest memo ID, or 0 when the table is empty.
                    if (fieldName.IndexOf("MemoID") >= 0)
                    {
                        int? maxId = null;
                        Database.maxDataID = 0;

                        command.CommandText = "SELECT * FROM " + tableName;
                        using (SQLiteDataReader reader6 = command.ExecuteReader())
                        {
                            while (reader6.Read())
                            {
                                int ix = reader6.GetOrdinal(fieldName);
                                maxId = reader6.IsDBNull(ix) ? null : (int?)reader6.GetInt32(ix);
                                if (Database.maxDataID < maxId.Value)
                                    Database.maxDataID = maxId.Value;
                            }
                        }
                    }


                    // The owner column plus the matched ID, for example MachineID = 9 when the
                    // memo's machine resolved to master machine 9.
                    command.CommandText = "SELECT * FROM " + tableName + " WHERE " + fieldName2 + " = ";
                    if (tableName.IndexOf("Machine") > 0)
                        command.CommandText += queryMachineID.ToString();
                    else if (tableName.IndexOf("Point") > 0)
                        command.CommandText += queryPointID.ToString();

                    using (SQLiteDataReader reader5 = command.ExecuteReader())
                    {
                        // 指定測定データ種別、種別IDの取り込みデータが取れた場合
                        while (reader5.Read())
                        {
                            int ix = reader5.GetOrdinal("DateTime");
                            queryDate = reader5.IsDBNull(ix) ? null : reader5.GetString(ix);
                            // The first row with identical DateTime text is taken, and its memo ID
                            // is returned to the caller for updating.
                            if (dateTime == queryDate)
                            {
                                ix = reader5.GetOrdinal(fieldName);
                                int? memoID = reader5.IsDBNull(ix) ? null : (int?)reader5.GetInt32(ix);
                                return memoID.Value;
                            }
                        }
                    }
                }

                // There is no memo at the same time for this owner, so the caller inserts a new
                // one.
                return -1;
            }
            catch
            {
                // Any exception shows the date error and returns -2, so the caller skips this
                // memo.
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorDateData);
                return -2;
            }
        }

        //--------------------------
        // 取り込みデータのファイルパスを処理用の波形フォルダのパスに置換する
        //--------------------------
        /// <summary>
        /// 取り込みデータのファイルパスを処理用の波形フォルダのパスに置換する
        /// </summary>
        /// <param name="command"></param>
        /// <param name="dataID"></param>
        /// <param name="maxDataID"></param>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <param name="dataFileName"></param>
        /// <returns></returns>
        private static bool makeFolderFile(SQLiteCommand command, int dataID, int maxDataID, string tableName, string fieldName, ref string dataFileName)
        {
            // Finds the device row by its src ID and keeps only the file name after the last
            // backslash of its Folder_File. It then writes WavePath, a backslash and that name
            // into the PC row whose ID is maxDataID. The name is returned through dataFileName,
            // which stays empty when the column is NULL or the row is missing. For example,
            // "X\FFT\f1.dat" gives "f1.dat".
            try
            {
                // Cleared first, so every early exit leaves the caller without a stale name.
                dataFileName = "";
                command.CommandText = "SELECT * FROM src." + tableName + " WHERE " + fieldName + " = " + dataID.ToString();

                string folderFile = "";

                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    // 指定測定データ種別、種別IDの取り込みデータが取れた場合
                    if (reader.Read())
                    {
                        int ix = reader.GetOrdinal("Folder_File");
                        if (!reader.IsDBNull(ix))
                        {
                            string srcFolderFile = reader.GetString(ix);

                            // With no backslash the whole value is the name. Otherwise the name
                            // starts right after the last backslash.
                            int nameStart = srcFolderFile.LastIndexOf('\\');		// 最後の'\'の次からがファイル名
                            if (nameStart < 0)
                                nameStart = 0;
                            else
                                nameStart++;
                            try
                            {
                                dataFileName = srcFolderFile.Substring(nameStart);
                                folderFile = Database.WavePath + "\\" + srcFolderFile.Substring(nameStart);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(MainForm.ErrorMessageTitle(ex));
                                return false;
                            }
                        }
                    }
                }

                // Nothing is updated when there is no file, so Folder_File keeps the value copied
                // from the device.
                if (folderFile != "")
                {
                    command.CommandText = "UPDATE " + tableName + " SET Folder_File=@1 WHERE "
                        + fieldName + "=@2";
                    command.Parameters.Add(new SQLiteParameter("@1", folderFile));
                    // maxDataID is the ID just given to the inserted row, not the device's own ID.
                    command.Parameters.Add(new SQLiteParameter("@2", maxDataID.ToString()));
                    command.ExecuteNonQuery();
                }

                return true;
            }
            catch
            {
                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorCopyPathData, PelriRel.Properties.Resources.msgDatabaseError);
                return false;
            }
        }

        //--------------------------
        // 巡回ルートグループを削除する
        //--------------------------
        /// <summary>
        /// 巡回ルートグループを削除する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public static bool DeleteGroup(string dbPath, int groupID)
        {
            // Removes the group row and then all of its route entries, as two separate statements
            // without a transaction. A group ID that matches nothing deletes nothing, and the
            // method still returns true.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;

                        // マスタグループテーブルから選択グループを削除する
                        command.CommandText = "DELETE FROM MasterGroup WHERE GroupID = " + groupID.ToString();
                        command.ExecuteNonQuery();

                        // マスター巡回ルートテーブルから選択グループを削除する
                        command.CommandText = "DELETE FROM InspectRouteMaster WHERE GroupID = " + groupID.ToString();
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorDeleteData,
                            PelriRel.Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }

        //--------------------------
        // 転送管理データを取得する
        //--------------------------
        /// <summary>
        /// 転送管理データを取得する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="ctrlDatas"></param>
        /// <returns></returns>
        public static bool GetCtrlData(string dbPath, out List<CtrlData> ctrlDatas)
        {
            // Reads every MeasuredDataCtrl row into a CtrlData, in the order SQLite returns them.
            // On error the list keeps the rows read so far, and false is returned.
            ctrlDatas = new List<CtrlData>();
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;

                        // MeasuredDataCtrlテーブルにすべてのデータを取得する
                        command.CommandText = "SELECT * FROM MeasuredDataCtrl";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                CtrlData ctrlData = new CtrlData();
                                // int.Parse on DataNo and DataID throws on empty or non-numeric
                                // text, which sends control to the catch.
                                ctrlData.DataNo = int.Parse(reader["DataNo"].ToString());
                                // TryParse leaves DateTime at its default when the text does not
                                // parse, instead of failing the read.
                                DateTime.TryParse(reader["DateTime"].ToString(), out ctrlData.DateTime);
                                ctrlData.MeasureKind = reader["MeasureKind"].ToString();
                                ctrlData.DataID = int.Parse(reader["DataID"].ToString());
                                ctrlData.Mode = reader["Mode"].ToString();
                                ctrlData.PlantName = reader["PlantName"].ToString();
                                ctrlData.MachineName = reader["MachineName"].ToString();
                                ctrlData.MachineNo = reader["MachineNo"].ToString();
                                ctrlData.PointName = reader["PointName"].ToString();
                                ctrlData.PointNo = reader["PointNo"].ToString();
                                ctrlData.Direction = reader["Direction"].ToString();

                                ctrlDatas.Add(ctrlData);
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorMeasData,
                            PelriRel.Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }

        //--------------------------
        // 転送管理データを削除する
        //--------------------------
        /// <summary>
        /// 転送管理データを削除する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="dataNos"></param>
        /// <returns></returns>
        public static bool DeleteCtrlData(string dbPath, List<int> dataNos)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;

                        // MeasuredDataCtrlテーブルから指定したデータを削除する
                        foreach (int id in dataNos)
                        {
                            // One DELETE per DataNo, each committed on its own by SQLite. An empty
                            // list runs nothing and returns true.
                            command.CommandText = "DELETE FROM MeasuredDataCtrl WHERE DataNo = " + id.ToString();
                            command.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorDeleteData,
                            PelriRel.Properties.Resources.msgDatabaseError);
                        return false;
                    }
                }
            }

            return true;
        }

        //--------------------------
        // 巡回ルートを取得する
        //--------------------------
        /// <summary>
        /// 巡回ルートを取得し、(X=PointID, Y=RouteNo)のリストを取得する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="groupID"></param>
        /// <param name="pointList"></param>
        public static void GetInspectRoute(string dbPath, int groupID,
                                            out List<Point> pointList)
        {
            // Point is used as a pair: X holds PointID and Y holds RouteNo. For example, point 40
            // at route position 2 becomes (40, 2). Rows come back in table order, not sorted by
            // RouteNo.
            pointList = new List<Point>();
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        // データベースを開く
                        connection.Open();

                        command.Connection = connection;

                        // 指定グループIDのポイントIDリストを取得する
                        command.CommandText = "SELECT * FROM InspectRouteMaster WHERE GroupID = " + groupID.ToString();

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                Point p = new Point();
                                p.X = int.Parse(reader["PointID"].ToString());
                                p.Y = int.Parse(reader["RouteNo"].ToString());

                                pointList.Add(p);
                            }
                        }
                    }
                    catch
                    {
                        // Errors only show a message. The method returns nothing, so callers get
                        // whatever was read before the error.
                        MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorInspectRouteRead,
                            PelriRel.Properties.Resources.msgDatabaseError);
                    }
                }
            }
        }

        //--------------------------
        // 巡回ルートを更新する
        //--------------------------
        /// <summary>
        /// 巡回ルートを更新する
        /// </summary>
        /// <param name="dbPath"></param>
        /// <param name="groupID"></param>
        /// <param name="pointList"></param>
        public static void SetInspectRoute(string dbPath, int groupID, List<Point> pointList)
        {			
            // Replaces a group's whole route inside one transaction: it deletes the group's
            // entries, then inserts one row per Point, with X as PointID and Y as RouteNo. A
            // failure rolls back to the old route, and an empty list leaves the group with no
            // entries.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + dbPath))
			{
				using (SQLiteCommand command = new SQLiteCommand())
				{
					try
					{
						// データベースを開く
						connection.Open();

                        command.Connection = connection;

                        using (SQLiteTransaction t = connection.BeginTransaction())
                        {
                            try
                            {
                                // 指定グループIDのポイントIDリストを削除する
                                command.CommandText = "DELETE FROM InspectRouteMaster WHERE GroupID = " + groupID.ToString();
                                command.ExecuteNonQuery();

                                // 更新された巡回ルートを1件ずつ格納する
                                foreach (Point p in pointList)
                                {
                                    // ポイント数分ループして時間がかかるので進捗を報告する
                                    if (Progress.BGWorker != null)
                                    {
                                        // One progress step per inserted entry.
                                        Progress.BGWorker.ReportProgress(1);
                                    }

                                    // 更新されたrouteIDの配列リストを格納する
                                    command.CommandText = "INSERT INTO InspectRouteMaster (GroupID,PointID,RouteNo) VALUES (@1,@2,@3)";
                                    command.Parameters.Add(new SQLiteParameter("@1", groupID));
                                    command.Parameters.Add(new SQLiteParameter("@2", p.X));
                                    command.Parameters.Add(new SQLiteParameter("@3", p.Y));
                                    command.ExecuteNonQuery();
                                }

                                t.Commit();
                            }
                            catch
                            {
                                t.Rollback();
                                MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorInspectRouteWrite,
                                    PelriRel.Properties.Resources.msgDatabaseError);
                            }
                        }
					}
					catch
					{
						// Catches errors outside the transaction, such as a failure to open the
						// file. Both catches show the same message and return nothing.
						MessageBox.Show(PelriRel.Properties.Resources.msgDBErrorInspectRouteWrite,
                            PelriRel.Properties.Resources.msgDatabaseError);
					}
				}
			}
        }

        //--------------------------
        // ※マスタデータベースのパスから処理用データベースのパスを取得する
        //--------------------------
        /// <summary>
        /// ※マスタデータベースのパスから処理用データベースのパスを取得する
        /// </summary>
        /// <param name="masterDBPath"></param>
        /// <returns></returns>
        public static string GetInterfaceDBPath(string masterDBPath)
        {

            // Keeps the folder of the master path and replaces the file name with the resource
            // name strInterfaceDbFile. For example, "data\plant\m.db" becomes "data\plant\"
            // followed by that name.
            int lastSeparatorIndex = masterDBPath.LastIndexOf('\\');
            // No backslash (-1), or a backslash only at index 0, leaves no folder to keep, so an
            // exception with the ini-file message is thrown. Only the backslash is treated as a
            // separator.
            if (lastSeparatorIndex <= 0)
            {
                throw new Exception(PelriRel.Properties.Resources.msgErrorIniFileLastDB);
            }

            return masterDBPath.Substring(0, lastSeparatorIndex) + "\\" + PelriRel.Properties.Resources.strInterfaceDbFile;
        }

        //--------------------------
        // ※SQLiteファイルであるかチェックする
        //--------------------------
        /// <summary>
        /// ※SQLiteファイルであるかチェックする
        /// </summary>
        /// <param name="path"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static bool IsSQLiteFile(string path, ref MainForm.ErrorCode errorCode)
        {
            try
            {
                // Success only means the connection opened, and errorCode is left untouched in
                // that case. A missing native SQLite library gives SQLiteDllNotFound, an
                // SQLiteException gives IllegalDatabase, and any other exception propagates to the
                // caller.
                using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + path))
                {
                    connection.Open();

                    return true;
                }
            }
            catch (DllNotFoundException)
            {
                errorCode = MainForm.ErrorCode.SQLiteDllNotFound;
                return false;
            }
            catch (SQLiteException)
            {
                errorCode = MainForm.ErrorCode.IllegalDatabase;
                return false;
            }
        }

        //--------------------------
        // ※ピックアップ種別値の取得
        //--------------------------
        /// <summary>
        /// ※ピックアップ種別値の取得
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static int GetPickupModeValue(string mode)
        {
            try
            {
                // Enum.Parse is case-sensitive and also accepts digit strings. For example, "E2"
                // gives 5, "4" gives 4, and "s1" throws and comes back as -1.
                int value = (int)Enum.Parse(typeof(Database.PickupMode), mode);
                // Rejects the count member: "modeNum" parses to 11, which is not below 11, so the
                // result is -1. A digit string such as "20" is rejected the same way.
                return (value < (int)Database.PickupMode.modeNum) ? value : -1;
            }
            catch
            {
                // Null, empty or unknown names throw inside Enum.Parse and come back as -1.
                return -1;
            }
        }


        //--------------------------
        // ※OAピックアップ種別値の取得
        //--------------------------
        /// <summary>
        /// ※OAピックアップ種別値の取得
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static int GetOAPickupModeValue(string mode)
        {
            try
            {
                // Same rules over OAPickupMode: "E2" gives 4 here, while "modeNum" (7) and "7"
                // both give -1.
                int value = (int)Enum.Parse(typeof(Database.OAPickupMode), mode);
                return (value < (int)Database.OAPickupMode.modeNum) ? value : -1;
            }
            catch
            {
                return -1;
            }
        }
    }
}
