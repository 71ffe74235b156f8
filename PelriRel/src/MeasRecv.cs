/*
 * Lists the received-measurement records held in the interface database and lets the user receive,
 * delete or print them. SetDataList rebuilds the list view from the control table and is called
 * again after a receive or a delete. Receiving starts in mnExec_Click, which resolves the portable
 * device and passes it and this form to a Progress dialog that runs a background worker. ExecRead
 * then checks the USB key and the folders, asks for confirmation, copies the data into the master
 * database, clears the interface records and refreshes the list.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Dongle;
using System.Reflection;
using System.Drawing.Printing;
using System.IO;

namespace PelriRel
{
    public partial class MeasRecv : System.Windows.Forms.Form
    {
        /// <summary>
        /// The column order set here must match the order of the sub-items added in SetDataList:
        /// record number, kind, date and time, machine, point and direction.
        /// </summary>
        public MeasRecv()
        {
            InitializeComponent();

            string Rno = Properties.Resources.labelRecNo;
            string Kind = Properties.Resources.labelMeasKind;
            string DT = Properties.Resources.labelDateTime;
            string Machine = Properties.Resources.labelMachineName;
            string Point = Properties.Resources.labelPointName;
            string Direction = Properties.Resources.labelDirection;

            string execText = Properties.Resources.mnExec;
            string deleteText = Properties.Resources.mnDelete;
            string printText = Properties.Resources.mnPrint;

            dataList.Columns.Add(Rno, 80);
            dataList.Columns.Add(Kind, 80);
            dataList.Columns.Add(DT, 120);
            dataList.Columns.Add(Machine, 120);
            dataList.Columns.Add(Point, 80);
            dataList.Columns.Add(Direction, 40);

            // The menu items are looked up by their Name keys, and their text is replaced with the
            // resource strings after ApplyResources has run.
            menuStrip1.Items["mnExec"].Text = execText;
            menuStrip1.Items["mnDelete"].Text = deleteText;
            menuStrip1.Items["mnPrint"].Text = printText;
        }

        /// <summary>
        /// リストビューデータ設定
        /// </summary>
        /// <returns></returns>
        public bool SetDataList()
        {
            try
            {
                //リストビュー要素の初期化
                dataList.Items.Clear();

                //データ種別文字列配列
                string[] kind = new string[] {
                "OA", "FFT", "WV"};

                //受信データ制御テーブルの内容を取得する
                List<Database.CtrlData> dbList;
                // The list was already cleared, so if the read fails the view stays empty and the
                // caller gets false.
                if (!Database.GetCtrlData(Database.InterfaceDBPath, out dbList))
                {
                    return false;
                }

                //データが無い場合はメニューを無効にする
                if (dbList.Count == 0)
                {
                    // An empty table still returns true, but every menu command is disabled.
                    menuStrip1.Enabled = false;
                }

                foreach (Database.CtrlData dbItem in dbList)
                {
                    //データ種別文字列IDXを作成する
                    int kindIdx = -1;
                    try
                    {
                        // Enum.Parse turns the stored kind name into MeasKind, and its integer
                        // value indexes the kind array. The enum values must therefore follow the
                        // order OA, FFT, WV; for example, a value of 1 shows "FFT". Kind "R", which
                        // the receive does not import, is skipped like an unknown name.
                        kindIdx = (int)Enum.Parse(typeof(Database.MeasKind), dbItem.MeasureKind);
                    }
                    catch
                    {
                        // A kind name that Enum.Parse cannot map makes it throw, and that record
                        // gets no row.
                        continue;
                    }
                    // Only values 0 to 2 have a label. A record whose kind value is 3 or more is
                    // left out, not shown with a wrong label.
                    if (kindIdx >= kind.Length)
                    {
                        continue;
                    }

                    // DataNo becomes the item's main text, and the other fields follow as
                    // sub-items in column order.
                    ListViewItem lvItem = dataList.Items.Add(dbItem.DataNo.ToString());
                    lvItem.SubItems.Add(kind[kindIdx]);
                    lvItem.SubItems.Add(dbItem.DateTime.ToString());
                    lvItem.SubItems.Add(dbItem.MachineName);
                    lvItem.SubItems.Add(dbItem.PointName);
                    lvItem.SubItems.Add(dbItem.Direction);
                    lvItem.Tag = null;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any other failure while building the list is shown to the user and reported as
                // false.
                MessageBox.Show(Properties.Resources.msgErrorMakeList + MainForm.ErrorMessageTitle(ex));
                return false;
            }
        }

        /// <summary>
        /// 受信実行
        /// </summary>
        private void mnExec_Click(object sender, EventArgs e)
        {
            //リストが空の場合は処理しない
            if (dataList.Items.Count == 0)
            {
                // With no rows there is nothing to receive, so no device check and no dialog take
                // place.
                return;
            }

            try
            {
                // These start as the device and folder that MainForm has stored. SelectDevice can
                // replace them through ref when that device is not available.
                string deviceID = MainForm.DeviceID;
                string deviceWaveFolder = MainForm.DeviceWaveFolder;
                string folder = "";

                //デバイスが接続されているかどうかを確認する
                if (!PDMan.IsDeviceAvail(deviceID))
                {
                    //ポータブルデバイスが存在するかを確認する
                    if (!MainForm.IsPortableDevicesExist())
                    {
                        // No portable device is attached, so the receive stops before any device
                        // is selected.
                        MessageBox.Show(Properties.Resources.msgPDErrorNotConnected);
                        return;
                    }

                    //ポータブルデバイス一覧でユーザが選択したデバイスに変更する
                    if (!MainForm.SelectDevice(ref deviceID, ref folder, ref deviceWaveFolder))
                    {
                        // The user cancelled the device selection, so nothing is transferred.
                        return;
                    }
                }

                //進捗表示の制御用
                Progress.WorkerArgs workerArgs = new Progress.WorkerArgs();
                //パラメータの設定
                workerArgs.procType = Progress.ProcType.Receive;
                // This upper limit matches the 100 passed to the Progress constructor. The bar is
                // switched to marquee style, so the count does not show real progress.
                workerArgs.DataNum = 100; //上限値
                workerArgs.Name = deviceID;
                workerArgs.Name2 = deviceWaveFolder;
                // The Progress dialog receives this form through Object, along with the device ID
                // in Name and the wave folder in Name2.
                workerArgs.Object = this;

                // The worker starts before ShowDialog, which blocks until the dialog closes. The
                // using block then disposes the dialog.
                using (Progress progress = new Progress(100))
                {
                    //転送処理を非同期に実行
                    progress.backgroundWorker1.RunWorkerAsync(workerArgs);

                    //バーの表示スタイルを変更する
                    progress.SetMode(ProgressBarStyle.Marquee);
                    progress.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.msgErrorTransfer + MainForm.ErrorMessageTitle(ex));
            }
        }

        /// <summary>
        /// 受信データ読み出し処理
        /// </summary>
        public bool ExecRead(string deviceID, string deviceWaveFolder, Progress progress)
        {
            //DLLのRSA存ファイル.xmlの:Modulusを入力して鍵情報作成する
            string modulus = "<RSAKeyValue><Modulus>qTTtAqYkfAlqqrX8uTX1NFsw2SOVZtySC6v8mntWXTDELN6ijtjpLEyA4t/E++sYHQ2MWAnJcTllq3PBBB4ssq8IrPly5d1U1qraX9SMLM7MgMKrefb/b+g3YirQsGN9+5eqNuWNJQjNlV4IkztAvDRz3yxNdg1MrnuesoukD7E=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            //Device情報を.athファイルに保存する,ファイル名  
            string activeUser = "be59fdafae78400ca3d82921894813b9.ath";
            //ソフトウェア認証
            VerifyResult result = DongleUtility.VerifyDongle(modulus, activeUser);
            // Only the Verified state allows the receive. Any other state shows a message and
            // returns false before the device is accessed.
            if (result.VerifyState != Dongle.VerifyState.Verified)
            {
                MessageBox.Show("Please insert USB key to PC for DB-2012 program.");
                return false;
            }
            try
            {
                //ポータブルデバイス内の受信ファイル格納場所の存在チェック
                string[] folderArr = new string[] { deviceWaveFolder, deviceWaveFolder + "\\FFT", deviceWaveFolder + "\\WV" };
                foreach (string folder in folderArr)
                {
                    if (!PDMan.IsFolderExist(deviceID, folder))
                    {
                        MessageBox.Show(folder + Properties.Resources.msgFolderNotFound);
                        return false;
                    }
                }

                //指定受信フォルダ:WAVeフォルダの存在チェック
                if (!Directory.Exists(Database.WavePath))
                {
                    // The local wave folder must also exist before the copy.
                    MessageBox.Show(Database.WavePath + Properties.Resources.msgFolderNotFound);
                    return false;
                }

                //アプリ側の表示フォーマットに合わせる
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Database.Language);

                //メッセージボックス表示
                if (MessageBox.Show(Properties.Resources.msgReceiveDataConfirm, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //受信データ取得処理の実行
                    if (Database.CopyRecvData(Database.InterfaceDBPath, Database.MasterDBPath, deviceID, deviceWaveFolder, progress))
                    {
                        //受信情報の削除
                        if (Database.RemoveMeasuredData(Database.InterfaceDBPath))
                        {
                            // ExecRead can run off the UI thread, so the list refresh is
                            // marshalled with Invoke when it is called from another thread.
                            if (InvokeRequired)
                            {
                                Invoke(new MethodInvoker(delegate
                                {
                                    SetDataList();
                                }));
                            }
                            else
                            {
                                SetDataList();
                            }
                            // The completion message is shown only when both the copy and the
                            // removal of the interface records succeed.
                            MessageBox.Show(Properties.Resources.msgRecvCompleted);
                        }
                    }
                    // The flag is reset whenever the user confirms, whether or not the copy
                    // succeeded.
                    MainForm.IsSyncToPcDone = false;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.msgErrorTransfer + MainForm.ErrorMessageTitle(ex));
            }
            // Reaching this point returns true even if the user declined or an error message was
            // shown.
            return true;
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void mnDelete_Click(object sender, System.EventArgs e)
        {
            // Deleting clears the interface records only. The list is then rebuilt from the table,
            // and if the table is now empty the menu is disabled.
            try
            {
                //リストのレコード数が0でない場合のみ処理を行う
                if (dataList.Items.Count > 0)
                {
                    //メッセージボックス表示
                    if (MessageBox.Show(Properties.Resources.msgDeleteRecvDataConfirm, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        //受信情報の削除
                        Database.RemoveMeasuredData(Database.InterfaceDBPath);
                        SetDataList();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.msgErrorDataDelete + MainForm.ErrorMessageTitle(ex));
            }
        }

        /// <summary>
        /// 印刷
        /// </summary>
        private void mnPrint_Click(object sender, EventArgs e)
        {
            //リストが空の場合は処理しない
            if (dataList.Items.Count > 0)
            {
                //対象リスト(範囲)選択処理の呼び出し
                List<ListView> list = new List<ListView>();
                // PrintListView takes a list of views, so the single view is wrapped in one.
                list.Add(dataList);

                try
                {
                    //印刷処理 クリップボードにもデータを書くので、クリアする
                    Clipboard.Clear();
                    MainForm.PrintListView(list, "");
                }
                catch
                {
                    // Any exception from either clearing the clipboard or printing is reported
                    // with the clipboard error message.
                    MessageBox.Show(Properties.Resources.msgErrorClipboard);
                }
            }
        }
    }
}
