/*
 * Shows one graph control for each selected detail record in a grid of at most three columns and
 * two rows, and prints them. The constructor stores the list, and Load sizes the form from one
 * control's default size. Load then sets the cell percentages with SetPanelCellStyle and places
 * each graph at the cell that CreatePositions gives for its index. The print handler rebuilds the
 * same position list from the panel's control count and saves each graph's print image as a bitmap
 * in a temporary folder. It then hands path, column and row lines to MainForm.PrintListView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelriRel
{
	public partial class MultipleGraphOAForm : Form
	{
        /// <summary>ポイント選択データを設定、取得する</summary>
        private List<SelectMoveForm.DetailData> SelectDataList { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public MultipleGraphOAForm(List<SelectMoveForm.DetailData> selectDataList)
		{
			InitializeComponent();
            if (selectDataList == null || selectDataList.Count < 1) Close();
            this.Text = "";
            SelectDataList = selectDataList;
		}

        /// <summary>
        /// フォームロード時の処理
        /// </summary>
        private void MultipleGraphOAForm_Load(object sender, EventArgs e)
        {
            // This control is never added to the form; it is only used to read the default width
            // and height of one graph cell.
            GraphOAControl ct = new GraphOAControl();
            int px_height = Screen.PrimaryScreen.Bounds.Height;
            int px_width = Screen.PrimaryScreen.Bounds.Width;
            int ctWidth = ct.Width;
            int ctHeight = ct.Height;
            float resizeControl = 0;

            // 選択データの数で計算
            if (SelectDataList.Count >= 4)
            {
                // Four or more graphs need a second row, so the height needed doubles.
                ctHeight *= 2;
            }

            // Two and four graphs fit in two columns, and three, five or six graphs need three;
            // for example, five graphs with a 400x300 cell need 1200x600 pixels.
            if (SelectDataList.Count == 2 || SelectDataList.Count == 4)
            {
                ctWidth *= 2;
            }
            else if (SelectDataList.Count >= 3)
            {
                ctWidth *= 3;
            }

            // 高さ
            if (ctHeight < px_height)
            {
                this.Height = ctHeight;
                resizeControl = 1;
            }
            else
            {
                this.Height = px_height;
                // Only the height gives a scale factor: with a needed height of 1200 on a
                // 1080-pixel screen, each graph is shrunk to 0.9, while a width that is too large
                // is just clamped to the screen below.
                resizeControl = float.Parse(px_height.ToString()) / float.Parse(ctHeight.ToString());
            }

            // 幅
            if (ctWidth < px_width)
            {
                this.Width = ctWidth;
            }
            else
            {
                this.Width = px_width;
            }

            // 追加するセルサイズを決定する
            SetPanelCellStyle(SelectDataList.Count, 33, 50);

            // 追加するセルの位置
            List<TableLayoutPanelCellPosition> addPosit = CreatePositions(SelectDataList.Count);

            // 表示データ
            int vCnt = 0;
            foreach (SelectMoveForm.DetailData pd in SelectDataList)
            {
                GraphOAControl graph = new GraphOAControl();

                // グラフデータ
                graph.OAGraphData = pd;

                // The n-th record goes to the n-th cell returned by CreatePositions; for example,
                // the fourth of four graphs lands in column 0, row 1.
                tablePanel.Controls.Add(graph, addPosit[vCnt].Column, addPosit[vCnt].Row);

                // サイズ変更
                graph.ChangeControlSize(resizeControl);

                vCnt++;
            }

            // 画面位置
            this.Left = 0;
            // Together with Left, this places the form at the screen's top-left corner, so a form
            // sized up to the full screen stays fully visible.
            this.Top = 0;
        }

        /// <summary>
        /// 印刷処理
        /// </summary>
        private void menuPrint_Click(object sender, EventArgs e)
        {
            if (SelectDataList.Count == 0) return;
            List<string> pList = new List<string>();

            // 作成ディレクトリ
            // The bitmaps are written and read by GDI+, which takes a backslash literally under Mono.
            string tempDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PelriRel") + System.IO.Path.DirectorySeparatorChar;
            // Images left from an earlier print are removed along with the whole folder before it
            // is recreated, so the folder holds only this run's files.
            if (System.IO.Directory.Exists(tempDir)) System.IO.Directory.Delete(tempDir, true);
            System.IO.Directory.CreateDirectory(tempDir);

            // 各コントロールの位置
            List<TableLayoutPanelCellPosition> addPosit = CreatePositions(tablePanel.Controls.Count);

            // 順にキャプチャを生成する
            int vCnt = 0;
            // The n-th graph in the panel's control collection is paired with the n-th position,
            // the same order in which Load added them; controls of other types are skipped and use
            // no position.
            foreach (Control ct in tablePanel.Controls)
            {
                if (ct.GetType() != typeof(GraphOAControl)) continue;

                // GraphOA
                GraphOAControl graph = ct as GraphOAControl;

                // セル位置情報
                TableLayoutPanelCellPosition pst = addPosit[vCnt];
                vCnt++;

                using (Bitmap src_img = graph.GetPrintImage())
                {
                    try
                    {
                        // vCnt has already been incremented at this point, so the files are named
                        // from image1.bmp upward.
                        string imgPath = tempDir + "image" + vCnt + ".bmp";
                        src_img.Save(imgPath, System.Drawing.Imaging.ImageFormat.Bmp);

                        // 画像パス, 列位置, 行位置
                        string lText = string.Format("{0},{1},{2}", imgPath, pst.Column, pst.Row);
                        // Each entry has the form path,column,row, for example the first graph's
                        // image path followed by ,0,0.
                        pList.Add(lText);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Properties.Resources.msgErrorBitmapSave);
                        // A failed save stops the whole print, so PrintListView is not reached
                        // with a partial list.
                        return;
                    }
                }
            }

            MainForm.PrintListView(pList);
        }

        /// <summary>
        /// 選択した列の幅、行の高さを設定する
        /// </summary>
        private void SetPanelCellStyle(int maxCount, int width, int height)
        {
            // Every used column gets the same percentage and every used row gets the same
            // percentage, 33 and 50 as passed from Load; the panel's style collections must hold
            // at least as many entries as are indexed here.
            this.tablePanel.ColumnStyles[0].SizeType = SizeType.Percent;
            this.tablePanel.ColumnStyles[0].Width = width;
            this.tablePanel.RowStyles[0].SizeType = SizeType.Percent;
            this.tablePanel.RowStyles[0].Height = height;

            // 2
            if (maxCount >= 2)
            {
                this.tablePanel.ColumnStyles[1].SizeType = SizeType.Percent;
                this.tablePanel.ColumnStyles[1].Width = width;
            }

            // 3
            if (maxCount == 3 || maxCount >= 5)
            {
                this.tablePanel.ColumnStyles[2].SizeType = SizeType.Percent;
                this.tablePanel.ColumnStyles[2].Width = width;
            }

            // 4
            if (maxCount >= 4)
            {
                this.tablePanel.RowStyles[1].SizeType = SizeType.Percent;
                this.tablePanel.RowStyles[1].Height = height;
            }
        }

        /// <summary>
        /// 指定数ポジション情報を作成する
        /// </summary>
        private List<TableLayoutPanelCellPosition> CreatePositions(int maxCount)
        {
            List<TableLayoutPanelCellPosition> pList = new List<TableLayoutPanelCellPosition>();

            // 1
            pList.Add(new TableLayoutPanelCellPosition(0, 0));
            if (maxCount <= 1) return pList;
            pList.Add(new TableLayoutPanelCellPosition(1, 0));
            if (maxCount <= 2) return pList;
            // A third column in the first row is used for three graphs and for five or six, but
            // not for four, matching the width rule in Load.
            if (maxCount == 3 || maxCount >= 5)
            {
                pList.Add(new TableLayoutPanelCellPosition(2, 0));
            }

            if (maxCount <= 3) return pList;

            // 4
            pList.Add(new TableLayoutPanelCellPosition(0, 1));
            // With exactly four graphs the layout is a 2x2 grid, so (1,1) is added here and the
            // method returns.
            if (maxCount == 4) pList.Add(new TableLayoutPanelCellPosition(1, 1));
            if (maxCount <= 4) return pList;

            // 5
            pList.Add(new TableLayoutPanelCellPosition(1, 1));
            if (maxCount <= 5) return pList;

            // 6
            pList.Add(new TableLayoutPanelCellPosition(2, 1));

            return pList;
        }
    }
}
