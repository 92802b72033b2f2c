/*
 * Edits the legs of one itinerary file stored in Shift_JIS, saves them back, or exports them as a
 * column-aligned text report. On load, the one-line <schedule> block is parsed into DatalistView.
 * From then on that list holds the working data: the eight stored fields per leg, plus computed
 * ride and transfer minutes, with stay rows marked by 【宿泊】 in the first column. The add, insert,
 * edit, delete and stay handlers change the list and then call TransitTimeProcess to recompute
 * transfers, and every minute value comes from time_process. FileSave replaces the schedule block
 * in the file, and the Save field records whether the list matches what was last loaded or saved.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace TravelSchedule2
{
    /// <summary>
    /// Window for entering itinerary legs. The fields below are shared by all handlers, and each
    /// handler that changes rows recomputes transfers and clears Save.
    /// </summary>
    public class Form4 : System.Windows.Forms.Form
    {
        #region  "ユーザー設定定義"
        /// <summary>
        /// Index of the row being edited. EditButton_Click sets it, and AddButton_Click removes and
        /// reinserts the row there. It cannot drift meanwhile, because the list view is disabled
        /// during an edit.
        /// </summary>
        int selectIndex;
        /// <summary>
        /// Scratch copy of the whole file text. It is read from disk again before each parse or
        /// rewrite instead of being kept in step with the file.
        /// </summary>
        private string filecontent;
        /// <summary>
        /// Path of the itinerary file from Property; an empty string skips loading in Form4_Load.
        /// </summary>
        private string file;
        /// <summary>
        /// Folder that OutputButton_Click writes the text report into.
        /// </summary>
        private string filedir;
        /// <summary>
        /// True while a row is being edited through the text boxes. It makes AddButton finish the
        /// edit and makes InputChanged leave the buttons alone.
        /// </summary>
        private bool EditFlag = false;
        /// <summary>
        /// True when the list matches the file, after loading or saving; each change sets it false,
        /// and closing or returning then offers to save.
        /// </summary>
        private bool Save = false;
        /// <summary>
        /// Set by InputCheck when the departure time is not a valid HHMM value; both callers clear
        /// this flag and the arrival flag before calling it.
        /// </summary>
        private bool DepTimeFlag = false;
        private bool ArrTimeFlag = false;
        #endregion
        #region "コンポーネント"
        /// <summary>
        /// Owns toolTip1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox DepStaTextBox;
        private System.Windows.Forms.TextBox DepTimeTextBox;
        private System.Windows.Forms.TextBox RouteTextBox;
        private System.Windows.Forms.TextBox ForTextBox;
        private System.Windows.Forms.ComboBox KindComboBox;
        private System.Windows.Forms.TextBox TrainNaneTextBox;
        private System.Windows.Forms.TextBox ArrStaTextBox;
        private System.Windows.Forms.TextBox ArrTimeTextBox;
        private System.Windows.Forms.Button DelButton;
        private System.Windows.Forms.Button EditButton;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button ReturnButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button OutputButton;
        private System.Windows.Forms.Button InsertButton;
        private System.Windows.Forms.Button StayButton;
        private System.Windows.Forms.Label StatusLabel;
        /// <summary>
        /// Working rows. Columns 0 to 7 are departure station, departure time, route, destination,
        /// kind, train name, arrival station and arrival time; column 8 is minutes on board and
        /// column 9 is minutes until the next row departs. Stay rows use only column 2 for the
        /// station, 5 for the lodging name and 6 for the phone.
        /// </summary>
        private System.Windows.Forms.ListView DatalistView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion
        #region "コンストラクタ/デストラクタ"
        public Form4()
        {
            //
            // この呼び出しはデザイナ用に必要です。
            //
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region "コントロールイベント"
        /// <summary>
        /// Loads the file once when the form opens. The regexes run without Singleline, so each
        /// tagged block must sit on one line, which is how FileSave writes the schedule.
        /// </summary>
        private void Form4_Load(object sender, System.EventArgs e)
        {
            // データ読み込み処理
            file = Property.FilePath;
            filedir = Property.FileDir;
            // Add stays off until InputChanged sees every required field filled.
            AddButton.Enabled = false;
            // 新規作成じゃなかったら行程データを読み込む
            if (file != "")
            {
                string data;
                // A freshly loaded file counts as saved, so closing without changes asks nothing.
                Save = true;
                //ファイルの読み込み
                using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("shift_jis")))
                {
                    filecontent = reader.ReadToEnd();
                }
                //ファイルから行程データ取得
                Regex regex1 = new Regex("<schedule>(?<text>.*?)</schedule>");
                Regex regex2 = new Regex("<p>(?<d_sta>.*?),(?<d_time>.*?),(?<route>.*?),(?<for>.*?),(?<kind>.*?),(?<t_name>.*?),(?<a_sta>.*?),(?<a_time>.*?)</p>");
                Regex regex3 = new Regex("<newdate>(?<text>.*?)</newdate>");
                Regex regex4 = new Regex("<update>(?<text>.*?)</update>");

                Match mh1 = regex3.Match(filecontent);
                Match mh2 = regex4.Match(filecontent);
                // A missing tag shows as an empty string here, because a group of a failed match
                // has an empty Value.
                StatusLabel.Text = "このファイルの作成日時：" + mh1.Groups["text"].Value + " 更新日時：" + mh2.Groups["text"].Value;

                Match m1 = regex1.Match(filecontent);
                data = m1.Groups["text"].Value;
                // Each <p> holds eight comma-separated fields matched lazily. With no <schedule>
                // block, data is empty and no row matches.
                Match m2 = regex2.Match(data);
                if (m1.Success)
                {
                    while (m2.Success)
                    {
                        if(m2.Groups["d_sta"].Value == "【宿泊】")
                        {
                            // Stay rows loaded here get only eight sub-items, so SetTransit later
                            // leaves them without a transfer column.
                            DatalistView.Items.Add(new ListViewItem(new string[] { m2.Groups["d_sta"].Value, "", m2.Groups["route"].Value, "", "", m2.Groups["t_name"].Value, m2.Groups["a_sta"].Value, ""}));
                        }
                        else
                        {
                            // The ninth value is the ride time, time_process(arrival, departure).
                            // For example, departure 0930 and arrival 1115 give 675 - 570 = 105
                            // minutes, and a ride past midnight wraps, so 2350 to 0010 gives 20.
                            DatalistView.Items.Add(new ListViewItem(new string[] { m2.Groups["d_sta"].Value,
                                    m2.Groups["d_time"].Value,
                                    m2.Groups["route"].Value,
                                    m2.Groups["for"].Value,
                                    m2.Groups["kind"].Value,
                                    m2.Groups["t_name"].Value,
                                    m2.Groups["a_sta"].Value,
                                    m2.Groups["a_time"].Value,
                                    time_process(int.Parse(m2.Groups["a_time"].Value),int.Parse(m2.Groups["d_time"].Value)).ToString()}));
                        }

                        m2 = m2.NextMatch();
                    }
                    // Transfers are computed only after all rows exist, since each depends on the
                    // following row.
                    TransitTimeProcess();
                }
            }
        }
        //乗換時間計算処理
        private void TransitTimeProcess()
        {
            // Walks adjacent pairs and stores in the earlier row the minutes from its arrival to
            // the next row's departure. For example, arrival 1030 followed by departure 1045 gives
            // time_process(1045, 1030) = 15. ArrRow trails DepRow by one throughout.
            int ArrRow = 0;
            int DepRow = 1;
            int ArrTime = 0;
            int DepTime = 0;
            // Set when either time fails to parse, as with the empty times of a stay row, so a row
            // next to a stay gets an empty transfer.
            bool Errorflag = false;

            // DepRow always stays one ahead of ArrRow.
            for(; DatalistView.Items.Count > DepRow; DepRow++)
            {
                try
                {
                    ArrTime = int.Parse(DatalistView.Items[ArrRow].SubItems[7].Text);
                }
                catch
                {
                    Errorflag = true;
                }
                try
                {
                    DepTime = int.Parse(DatalistView.Items[DepRow].SubItems[1].Text);
                }
                catch
                {
                    Errorflag = true;
                }
                if(Errorflag)
                {
                    // Reset here because the flag carries across iterations; otherwise one stay
                    // row would blank every later transfer.
                    Errorflag = false;
                    SetTransit(DatalistView.Items[ArrRow], "");
                }
                else
                {
                    SetTransit(DatalistView.Items[ArrRow], time_process(DepTime, ArrTime).ToString());
                }
                ArrRow++;
            }
            // After the loop ArrRow points at the last row, which has no following departure. It
            // is given an empty column 9 so the export can always read SubItems[9].
            if (DatalistView.Items.Count > 0)
            {
                SetTransit(DatalistView.Items[ArrRow], "");
            }
        }
        /// <summary>
        /// A row built from text fields has 9 sub-items, so column 9 is created on the first pass
        /// and only overwritten on later passes. A stay row loaded from the file has 8 and is left
        /// as it is.
        /// </summary>
        private void SetTransit(ListViewItem item, string text)
        {
            if (item.SubItems.Count == 9)
            {
                item.SubItems.Add(text);
            }
            else if (item.SubItems.Count > 9)
            {
                item.SubItems[9].Text = text;
            }
        }
        private void DatalistView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Insert is offered only while a row is selected. Stay is turned off when the selected
            // row is itself a stay.
            InsertButton.Enabled = true;
            if (DatalistView.SelectedItems.Count == 0)
            {
                InsertButton.Enabled = false;
                return;
            }
            else
            {
                StayButton.Enabled = true;
                if(DatalistView.SelectedItems[0].SubItems[0].Text == "【宿泊】") StayButton.Enabled = false;
            }
        }
        /// <summary>
        /// Commits a new leg or, when EditFlag is set, finishes an edit. Both paths validate the
        /// times first and recompute transfers afterwards.
        /// </summary>
        private void AddButton_Click(object sender, System.EventArgs e)
        {
            // The time flags must be cleared first, because InputCheck tests them only when both
            // are false.
            Save = AddButton.Enabled = DepTimeFlag = ArrTimeFlag = false;
            // Pads both times to four digits, so the int.Parse calls below see at least "0000"
            // and, given the key filter, only digits.
            InputCheck();
            // An impossible time is refused as in InsertButton_Click. While editing, "完了" stays
            // enabled, because InputChanged does not enable it again.
            if (DepTimeFlag || ArrTimeFlag)
            {
                TextBox box = DepTimeFlag ? DepTimeTextBox : ArrTimeTextBox;
                MessageBox.Show(DepTimeFlag ? "出発時間の値が不正です。" : "到着時刻の値が不正です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                box.Text = string.Empty;
                box.Focus();
                AddButton.Enabled = EditFlag;
                return;
            }
            // 後の整形作業を減らす為の空白値代入処理
            if (KindComboBox.Text == "") KindComboBox.Text = "普通";
            if (TrainNaneTextBox.Text == "") TrainNaneTextBox.Text = "－－";


            if (EditFlag == true)
            {
                // The old row is removed and the rebuilt one is inserted at selectIndex, so the
                // edited leg keeps its position.
                DatalistView.Items.RemoveAt(selectIndex);
                TransitTimeProcess();
                string[] lv = { DepStaTextBox.Text,
                                 DepTimeTextBox.Text,
                                 RouteTextBox.Text,
                                 ForTextBox.Text,
                                 KindComboBox.Text,
                                 TrainNaneTextBox.Text,
                                 ArrStaTextBox.Text,
                                 ArrTimeTextBox.Text,
                                 time_process(int.Parse(ArrTimeTextBox.Text), int.Parse(DepTimeTextBox.Text)).ToString()};
                DatalistView.Items.Insert(selectIndex, new ListViewItem(lv));
                // The boxes are cleared while EditFlag is still true, so InputChanged ignores
                // these changes and the buttons are set explicitly just below.
                DepStaTextBox.Text = DepTimeTextBox.Text = RouteTextBox.Text = ForTextBox.Text = KindComboBox.Text = TrainNaneTextBox.Text = ArrStaTextBox.Text = ArrTimeTextBox.Text = "";
                DepStaTextBox.Focus();
                TransitTimeProcess();
                AddButton.Text = "追加";
                EditFlag = AddButton.Enabled = InsertButton.Enabled = false;
                // Restores the buttons that EditButton_Click turned off for the edit.
                EditButton.Enabled = DelButton.Enabled = StayButton.Enabled = ReturnButton.Enabled = SaveButton.Enabled = OutputButton.Enabled = true;
            }
            else
            {
                string[] lv = { DepStaTextBox.Text,
                                 DepTimeTextBox.Text,
                                 RouteTextBox.Text,
                                 ForTextBox.Text,
                                 KindComboBox.Text,
                                 TrainNaneTextBox.Text,
                                 ArrStaTextBox.Text,
                                 ArrTimeTextBox.Text,
                                 time_process(int.Parse(ArrTimeTextBox.Text), int.Parse(DepTimeTextBox.Text)).ToString()};
                DatalistView.Items.Add(new ListViewItem(lv));
                TransitTimeProcess();
                // Carries the arrival station into the departure box, so the next leg starts where
                // this one ended.
                DepStaTextBox.Text = ArrStaTextBox.Text;
                DepTimeTextBox.Text = RouteTextBox.Text = ForTextBox.Text = KindComboBox.Text = TrainNaneTextBox.Text = ArrStaTextBox.Text = ArrTimeTextBox.Text = "";
                DepStaTextBox.Focus();
                AddButton.Enabled = false;
            }
            // The list view is disabled during an edit; this turns it back on.
            if (DatalistView.Enabled == false)
            {
                DatalistView.Enabled = true;
            }
        }
        /// <summary>
        /// Inserts the leg from the text boxes at the focused row's index, pushing that row and
        /// those after it down one place.
        /// </summary>
        private void InsertButton_Click(object sender, System.EventArgs e)
        {
            if (DatalistView.SelectedItems.Count == 0)
            {
                return;
            }
            // Same validation sequence as AddButton_Click: clear the flags, then let InputCheck
            // pad and test the times.
            Save = DepTimeFlag = ArrTimeFlag = false;

            InputCheck();

            if (DepTimeFlag == true)
            {
                MessageBox.Show("出発時間の値が不正です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DepTimeTextBox.Text = string.Empty;
                DepTimeTextBox.Focus();
                AddButton.Enabled = false;
                return;
            }
            if (ArrTimeFlag == true)
            {
                MessageBox.Show("到着時刻の値が不正です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ArrTimeTextBox.Text = string.Empty;
                ArrTimeTextBox.Focus();
                AddButton.Enabled = false;
                return;
            }
            // 後の整形作業を減らす為の空白値代入処理
            if (KindComboBox.Text == "") KindComboBox.Text = "普通";
            if (TrainNaneTextBox.Text == "") TrainNaneTextBox.Text = "－－";

            // The new row takes the focused row's index; TransitTimeProcess then fixes the
            // transfers on both sides of it.
            int index = DatalistView.FocusedItem.Index;
            string[] lv = { DepStaTextBox.Text,
                             DepTimeTextBox.Text,
                             RouteTextBox.Text,
                             ForTextBox.Text,
                             KindComboBox.Text,
                             TrainNaneTextBox.Text,
                             ArrStaTextBox.Text,
                             ArrTimeTextBox.Text,
                             time_process(int.Parse(ArrTimeTextBox.Text), int.Parse(DepTimeTextBox.Text)).ToString()};
            DatalistView.Items.Insert(index, new ListViewItem(lv));
            DepStaTextBox.Text = DepTimeTextBox.Text = RouteTextBox.Text = ForTextBox.Text = KindComboBox.Text = TrainNaneTextBox.Text = ArrStaTextBox.Text = ArrTimeTextBox.Text = "";
            DepStaTextBox.Focus();
            TransitTimeProcess();
            // Insert is turned off until another selection or a completed set of inputs enables it
            // again.
            InsertButton.Enabled = false;
        }

        /// <summary>
        /// Pads both times to four digits and validates them with time_process. Departure is passed
        /// as the first argument, so -1 marks the departure as invalid and -2 the arrival. For
        /// example, departure 1275 has minute 75 and returns -1. An empty box becomes "0000", read
        /// as midnight.
        /// </summary>
        private void InputCheck()
        {
            // 4文字未満なら0埋めで4文字にする
            DepTimeTextBox.Text = DepTimeTextBox.Text.PadLeft(4, '0');
            ArrTimeTextBox.Text = ArrTimeTextBox.Text.PadLeft(4, '0');
            //入力値チェック
            if (!DepTimeFlag && !ArrTimeFlag)
            {
                if (time_process(int.Parse(DepTimeTextBox.Text), int.Parse(ArrTimeTextBox.Text)) == -1) DepTimeFlag = true;
                else if (time_process(int.Parse(DepTimeTextBox.Text), int.Parse(ArrTimeTextBox.Text)) == -2) ArrTimeFlag = true;
            }
        }

        /// <summary>
        /// Outside edit mode, enables Add and Insert only when the six required fields are
        /// non-empty; kind and train name are optional and get defaults on commit. In edit mode it
        /// does nothing, so filling the boxes from a row leaves the buttons as EditButton_Click set
        /// them.
        /// </summary>
        private void InputChanged(object sender, System.EventArgs e)
        {
            if(EditFlag == false)
            {
                if (DepStaTextBox.Text == string.Empty ||
                DepTimeTextBox.Text == string.Empty ||
                RouteTextBox.Text == string.Empty ||
                ForTextBox.Text == string.Empty ||
                ArrStaTextBox.Text == string.Empty ||
                ArrTimeTextBox.Text == string.Empty)
                {
                    AddButton.Enabled = InsertButton.Enabled = false;
                    return;
                }else
                {
                    AddButton.Enabled = InsertButton.Enabled = true;
                }
            }
        }

        private void InputValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Measures length in Shift_JIS bytes, where a full-width character counts 2 and a
            // half-width one 1. For example, seven full-width characters are 14 bytes and turn the
            // box red. The event is not cancelled, so focus still moves and the text is kept.
            if (Encoding.GetEncoding("Shift_JIS").GetByteCount(((TextBox)sender).Text) > 12)
            {
                toolTip1.Show("文字数が長すぎます。全角で6文字(半角で12文字)以内にして下さい。", (TextBox)sender, 3000);
                ((TextBox)sender).BackColor = Color.Red;
            }else {
                ((TextBox)sender).BackColor = SystemColors.Window;
            }
        }

        private void InputTimeCheck(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Swallows every typed key except digits and backspace. With ShortcutsEnabled off and
            // MaxLength 4 in the designer, typing in the time boxes is limited to four digits.
            if(e.KeyChar < '0' || '9' < e.KeyChar)
            {
                if(e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
        }

        private void Form4_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a close started by the user is handled. Application.Exit raises FormClosing
            // again with another CloseReason, which this test lets through without a second
            // prompt.
            if(e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                if(Save == false)
                {
                    DialogResult dr = MessageBox.Show("内容が変更されています。変更を保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        //保存処理
                        FileSave();
                        // Application.Exit ends the whole application, not only this form.
                        Application.Exit();
                    }
                    else if (dr == System.Windows.Forms.DialogResult.No)
                    {
                        //そのまま保存しないで終了
                        Application.Exit();
                    }
                    else if (dr == System.Windows.Forms.DialogResult.Cancel)
                    {
                        //閉じるモードを取り消し＝閉じない
                        e.Cancel = true;
                        // Cancel keeps the window open with its rows unchanged.
                        return;
                    }
                }
                else
                {
                    Application.Exit();
                }
            }
        }
        private void DelButton_Click(object sender, System.EventArgs e)
        {
            if(DatalistView.SelectedItems.Count == 0)
            {
                return;
            }
            // Asks before removing the focused row, then recomputes transfers, since the row above
            // now meets a different next departure.
            DialogResult dr = MessageBox.Show("選択中の行を削除します。よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if(dr == System.Windows.Forms.DialogResult.Yes)
            {
                int index = DatalistView.FocusedItem.Index;
                DatalistView.Items.RemoveAt(index);
                TransitTimeProcess();
            }
            Save = false;
        }
        // 時間計算処理
        private int time_process(int EndTime, int StartTime)
        {
            // Takes two times as HHMM integers and returns the minutes from StartTime forward to
            // EndTime, from 0 to 1439. It returns -1 for an EndTime hour of 24 or more, or minute
            // of 60 or more, and -2 for the same in StartTime. Hours are checked before minutes,
            // so EndTime 1275 with StartTime 2500 gives -2.
            int EndTimeH = EndTime / 100;
            if (EndTimeH >= 24)
            {
                return -1;
            }
            int StartTimeH = StartTime / 100;
            if (StartTimeH >= 24)
            {
                return -2;
            }
            // The minutes are the last two digits: 1045 gives hour 10 and minute 45.
            int EndTimeM = EndTime - EndTimeH * 100;
            if (EndTimeM >= 60)
            {
                return -1;
            }
            int StartTimeM = StartTime - StartTimeH * 100;
            if (StartTimeM >= 60)
            {
                return -2;
            }
            // Converts both values to minutes since midnight.
            EndTime = EndTimeM + EndTimeH * 60;
            StartTime = StartTimeM + StartTimeH * 60;
            int trantime = EndTime - StartTime;
            if (trantime < 0)
            {
                // A negative difference means EndTime falls on the next day. For example, 0010
                // after 2350 is 10 - 1430 = -1420, plus 1440 gives 20. Equal times give 0.
                trantime += 1440;
            }
            return trantime;
        }

        private void EditButton_Click(object sender, System.EventArgs e)
        {
            if (DatalistView.SelectedItems.Count == 0)
            {
                return;
            }
            // Stay rows are edited in the Form5 dialog and replaced at once. Other rows are copied
            // into the text boxes, and AddButton_Click completes the edit.
            selectIndex = DatalistView.FocusedItem.Index;
            ListViewItem item = DatalistView.Items[selectIndex];
            if(item.SubItems[0].Text == "【宿泊】")
            {
                using (Form5 fm = new Form5())
                {
                    // Passes station, lodging name and phone to the dialog through Property.
                    // StayEdited is set before the dialog and read again after it.
                    Property.StayData = new string[3] { item.SubItems[2].Text, item.SubItems[5].Text, item.SubItems[6].Text };
                    Property.StayEdited = true;
                    fm.ShowDialog();
                    // The row is replaced only if StayEdited is still true after the dialog
                    // closes.
                    if (Property.StayEdited == true)
                    {
                        // The rebuilt stay row has nine sub-items, so SetTransit gives it an empty
                        // transfer column.
                        string[] lv = { "【宿泊】", "", Property.StayData[0], "" , "",Property.StayData[1], Property.StayData[2], "","" };
                        DatalistView.Items.RemoveAt(selectIndex);
                        DatalistView.Items.Insert(selectIndex, new ListViewItem(lv));
                        TransitTimeProcess();
                        Property.StayEdited = false;
                    }
                }
            }else{
                // Disabling the list fixes the selection, and with it selectIndex, until the edit
                // is finished.
                DatalistView.Enabled = false;
                // EditFlag is set before the boxes are filled, so InputChanged ignores those
                // changes.
                EditFlag = true;
                AddButton.Text = "完了";
                AddButton.Enabled = true;
                DepStaTextBox.Text = item.SubItems[0].Text;
                DepTimeTextBox.Text = item.SubItems[1].Text;
                RouteTextBox.Text = item.SubItems[2].Text;
                ForTextBox.Text = item.SubItems[3].Text;
                KindComboBox.Text = item.SubItems[4].Text;
                TrainNaneTextBox.Text = item.SubItems[5].Text;
                ArrStaTextBox.Text = item.SubItems[6].Text;
                ArrTimeTextBox.Text = item.SubItems[7].Text;
                DepStaTextBox.Focus();
                // Actions that would change rows, save or leave are disabled until AddButton_Click
                // ends the edit.
                DelButton.Enabled = InsertButton.Enabled = StayButton.Enabled = ReturnButton.Enabled = SaveButton.Enabled = OutputButton.Enabled = false;
            }
            Save = false;
        }
        private void ReturnButton_Click(object sender, System.EventArgs e)
        {
            // Returns to Form3 if the file contains a <cost> tag, otherwise to Form2, after an
            // optional save. Choosing Cancel does nothing. The file is read again because FileSave
            // may have just rewritten it.
            if(Save == false)
            {
                DialogResult dr = MessageBox.Show("内容が変更されています。変更を保存しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    //保存処理
                    FileSave();
                    //乗車券情報ファイルか新規ファイル作成かをチェック
                    using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("shift_jis")))
                    {
                        filecontent = reader.ReadToEnd();
                    }
                    //乗車券情報ファイル
                    Regex regex = new Regex("<cost>");
                    Match m = regex.Match(filecontent);
                    if (m.Success)
                    {
                        Form3 fm = new Form3();
                        fm.Show();
                        Hide();
                    }else
                    {
                        Form2 fm = new Form2();
                        fm.Show();
                        Hide();
                    }
                }
                else if (dr == System.Windows.Forms.DialogResult.No)
                {
                    //乗車券情報ファイルか新規ファイル作成かをチェック
                    using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("shift_jis")))
                    {
                        filecontent = reader.ReadToEnd();
                    }
                    //乗車券情報ファイル
                    Regex regex = new Regex("<cost>");
                    Match m = regex.Match(filecontent);
                    if (m.Success)
                    {
                        Form3 fm = new Form3();
                        fm.Show();
                        Hide();
                    }
                    else
                    {
                        Form2 fm = new Form2();
                        fm.Show();
                        Hide();
                    }
                }
            }else
            {
                //乗車券情報ファイルか新規ファイル作成かをチェック
                using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("shift_jis")))
                {
                    filecontent = reader.ReadToEnd();
                }
                //乗車券情報ファイル
                Regex regex = new Regex("<cost>");
                Match m = regex.Match(filecontent);
                if (m.Success)
                {
                    Form3 fm = new Form3();
                    fm.Show();
                    Hide();
                }
                else
                {
                    Form2 fm = new Form2();
                    fm.Show();
                    Hide();
                }
            }
        }
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            // Save is marked true after FileSave returns, so a later close does not prompt.
            FileSave();
            Save = true;
        }
        #endregion
        #region "自作メソッド"
        private void FileSave()
        {
            //ファイルの読み込み
            string data;
            // Works in two passes. If a <schedule> block exists, the file is rewritten without
            // that line; then a new block is appended, so the schedule always ends up as the last
            // line. Only the eight stored columns are written, and ride and transfer minutes are
            // recomputed on load.
            using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("shift_jis")))
            {
                filecontent = reader.ReadToEnd();
            }
            Regex regex1 = new Regex("<schedule>");
            Match m1 = regex1.Match(filecontent);
            if (m1.Success)
            {
                Regex regex2 = new Regex("<schedule>(?<text>.*?)</schedule>");
                Match m2 = regex2.Match(filecontent);
                data = m2.Groups["text"].Value;
                //行程データが既に存在する場合はその行程データの文章を削除する
                filecontent = filecontent.Replace("<schedule>" + data + "</schedule>" + Environment.NewLine, "");
                using (StreamWriter writer = new StreamWriter(file, false, System.Text.Encoding.GetEncoding("shift_jis")))
                {
                    writer.Write(filecontent);
                }
            }
            //行程情報を書き込む
            using (StreamWriter writer = new StreamWriter(file, true, System.Text.Encoding.GetEncoding("shift_jis")))
            {
                #region ファイル書き込み
                // The try covers only the writes; the StreamWriter is opened in append mode just
                // above it.
                try
                {
                    writer.Write("<schedule>");
                    foreach (ListViewItem item in DatalistView.Items)
                    {
                        // A stay row writes empty strings for its unused fields, as in
                        // <p>【宿泊】,,station,,,name,phone,</p>, which Form4_Load reads back as a
                        // stay.
                        writer.Write("<p>" + item.SubItems[0].Text + "," + item.SubItems[1].Text + "," + item.SubItems[2].Text + "," + item.SubItems[3].Text + "," + item.SubItems[4].Text + "," + item.SubItems[5].Text + "," + item.SubItems[6].Text + "," + item.SubItems[7].Text + "</p>");
                    }
                    writer.Write("</schedule>" + Environment.NewLine);
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show("ファイルを保存出来ませんでした。\n指定の場所の権限がない可能性があります。", "ファイル保存エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                #endregion
            }
        }
        private void StayButton_Click(object sender, System.EventArgs e)
        {
            if (DatalistView.SelectedItems.Count == 0)
            {
                MessageBox.Show("このボタンは項目を選択してから操作して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Inserts a stay row just after the focused leg, handing that leg's arrival station to
            // the dialog through Property.StayStation.
            int index = DatalistView.FocusedItem.Index;

            using (Form5 fm = new Form5())
            {
                Property.StayStation = DatalistView.Items[index].SubItems[6].Text;
                fm.ShowDialog(this);
                if (Property.StayEdited == true)
                {
                    Save = false;
                    // index++ puts the stay after the selected row rather than before it.
                    index++;
                    string[] lv = { "【宿泊】",
                                 "",
                                 Property.StayStation,
                                 "",
                                 "",
                                 Property.StayData[1],
                                 Property.StayData[2],
                                 "",
                                 "" };
                    DatalistView.Items.Insert(index, new ListViewItem(lv));
                    TransitTimeProcess();
                    Property.StayEdited = false;
                }
            }
        }

        /// <summary>
        /// Saves first so the file matches the list. It then reads the title, day count and cost
        /// entries, and writes title.txt into filedir, overwriting any earlier report. Widths are
        /// counted in Shift_JIS bytes, so a full-width character takes two columns, as in a
        /// fixed-width font.
        /// </summary>
        private void OutputButton_Click(object sender, EventArgs e)
        {
            //テキストファイル取得生成処理
            #region テキストファイル生成
            //行程データ取得
            FileSave();
            //ファイルから行程データ取得
            Regex _title = new Regex("<title>(?<text>.*?)</title>");
            Regex _day = new Regex("<day>(?<text>.*?)</day>");
            Regex _cost = new Regex("<cost>(?<text>.*?)</cost>");
            Regex _pric = new Regex("<p>(?<tichet>.*?),(?<plice>.*?)</p>");
            string title;
            string fcontentdata;
            string price;
            int i;
            int j;
            int total = 0;
            int StayCount = 0;
            using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("shift_jis")))
            {
                fcontentdata = reader.ReadToEnd();
            }
            Match m1 = _title.Match(fcontentdata);
            Match m2 = _day.Match(fcontentdata);
            Match m3 = _cost.Match(fcontentdata);
            price = m3.Groups["text"].Value;
            // Cost entries are <p>ticket,price</p> pairs inside <cost>. With no cost block, m5
            // fails and the cost section is skipped.
            Match m5 = _pric.Match(price);
            //ファイル取得しているだけではタイトルの文字列のみしか入手出来ないので、出力する場合はいちいち取得し直す。
            title = m1.Groups["text"].Value;
            Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
            //ファイル名がタイトル名と同じファイルにタイトル名・行路情報を出力する
            using (StreamWriter writer = new StreamWriter(filedir + "\\" + title + ".txt", false, System.Text.Encoding.GetEncoding("shift_jis")))
            {
                //タイトルと日数を出力
                writer.Write(title + "【" + m2.Groups["text"].Value + "】" + System.Environment.NewLine);
                //費用がある場合
                if (m5.Success)
                {
                    writer.WriteLine("～費用～");
                    while (m5.Success)
                    {
                        writer.Write(m5.Groups["tichet"].Value);
                        // Pads the ticket name to 40 bytes. For example, ten full-width characters
                        // are 20 bytes and get 20 spaces; a name over 40 bytes gets none.
                        i = enc.GetByteCount(m5.Groups["tichet"].Value);
                        i = 40 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(m5.Groups["plice"].Value + "円" + System.Environment.NewLine);
                        // Each price is parsed and added to the total printed after the list.
                        total += int.Parse(m5.Groups["plice"].Value);
                        m5 = m5.NextMatch();
                    }
                    writer.WriteLine("合計\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000  " + total + "円" + System.Environment.NewLine);
                }
                writer.WriteLine("出発駅\u3000\u3000\u3000時刻\u3000経由線区\u3000\u3000行先\u3000\u3000\u3000  種別\u3000列車名\u3000\u3000\u3000\u3000\u3000到着駅\u3000\u3000\u3000時刻 乗車 乗換");
                //行路情報の出力
                foreach (ListViewItem lv in DatalistView.Items)
                {
                    //宿泊情報
                    if(lv.SubItems[0].Text == "【宿泊】")
                    {
                        StayCount++;
                        StringBuilder sb = new StringBuilder();
                        sb.Append("～～" + lv.SubItems[2].Text + "駅周辺にて宿泊(宿泊先：" + lv.SubItems[5].Text + "  TEL：" + lv.SubItems[6].Text +")～～");
                        // Centres the stay line in 88 bytes. For example, a 48-byte line gets (88
                        // - 48) / 2 = 20 spaces on each side; integer division drops an odd byte,
                        // and a line over 88 bytes gets no padding.
                        i = enc.GetByteCount(sb.ToString());
                        i = 88 - i;
                        i = i / 2;
                        writer.Write(System.Environment.NewLine);
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(sb);
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        // After a stay the column header is repeated, starting a new block of
                        // legs.
                        writer.WriteLine(System.Environment.NewLine + System.Environment.NewLine + "出発駅\u3000\u3000\u3000時刻\u3000経由線区\u3000\u3000行先\u3000\u3000\u3000  種別\u3000列車名\u3000\u3000\u3000\u3000\u3000到着駅\u3000\u3000\u3000時刻 乗車 乗換");
                    }
                    else
                    {
                        //乗車区間の描画処理
                        writer.Write(lv.SubItems[0].Text);
                        // Each field is written and then padded to a fixed byte width: 12 for
                        // stations, route and destination, 6 for kind and 16 for train name.
                        i = enc.GetByteCount(lv.SubItems[0].Text);
                        i = 12 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        // A three-digit time gets one leading space, so it lines up right with
                        // four-digit times.
                        if (enc.GetByteCount(lv.SubItems[1].Text) == 3)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(lv.SubItems[1].Text + "  ");
                        writer.Write(lv.SubItems[2].Text);
                        i = enc.GetByteCount(lv.SubItems[2].Text);
                        i = 12 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(lv.SubItems[3].Text);
                        i = enc.GetByteCount(lv.SubItems[3].Text);
                        i = 12 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(lv.SubItems[4].Text);
                        i = enc.GetByteCount(lv.SubItems[4].Text);
                        i = 6 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(lv.SubItems[5].Text);
                        i = enc.GetByteCount(lv.SubItems[5].Text);
                        i = 16 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(lv.SubItems[6].Text);
                        i = enc.GetByteCount(lv.SubItems[6].Text);
                        i = 12 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        if (enc.GetByteCount(lv.SubItems[7].Text) == 3)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(lv.SubItems[7].Text + " ");
                        // Ride and transfer minutes are right-aligned in four bytes. SubItems[9]
                        // exists here because SetTransit adds it to every nine-item leg row.
                        i = enc.GetByteCount(lv.SubItems[8].Text);
                        i = 4 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.Write(lv.SubItems[8].Text + " ");
                        i = enc.GetByteCount(lv.SubItems[9].Text);
                        i = 4 - i;
                        for (j = 0; j < i; j++)
                        {
                            writer.Write(" ");
                        }
                        writer.WriteLine(lv.SubItems[9].Text);
                    }
                }
            }
            MessageBox.Show("テキストファイルに出力しました。", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            #endregion
        }
        #endregion

        private void Form4_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these shortcuts reach the form before the focused control.
            // PerformClick does nothing on a disabled button, so the shortcuts follow the button
            // states set during an edit. Ctrl+Shift+S also meets the Ctrl+S test, so it saves and
            // then exports.
            if(e.Control && e.KeyCode == Keys.S)
            {
                SaveButton.PerformClick();
            }

            if(e.Control && e.Shift && e.KeyCode == Keys.S)
            {
                OutputButton.PerformClick();
            }

            if(e.KeyCode == Keys.Delete)
            {
                DelButton.PerformClick();
            }

            if(e.Control && e.KeyCode == Keys.I)
            {
                InsertButton.PerformClick();
            }

            if (e.Control && e.KeyCode == Keys.E)
            {
                EditButton.PerformClick();
            }
            if (e.Control && e.KeyCode == Keys.H)
            {
                StayButton.PerformClick();
            }
        }

        #region "Windows フォーム デザイナで生成されたコード"
        /// <summary>
        /// Designer layout. The time boxes accept four characters with IME and shortcuts off and
        /// filter keys through InputTimeCheck, and the other text boxes check byte length in
        /// InputValidating. The kind box reports only SelectedIndexChanged to InputChanged.
        /// AddButton is the AcceptButton, so Enter adds a row or completes an edit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.DepStaTextBox = new System.Windows.Forms.TextBox();
            this.DepTimeTextBox = new System.Windows.Forms.TextBox();
            this.RouteTextBox = new System.Windows.Forms.TextBox();
            this.ForTextBox = new System.Windows.Forms.TextBox();
            this.KindComboBox = new System.Windows.Forms.ComboBox();
            this.TrainNaneTextBox = new System.Windows.Forms.TextBox();
            this.ArrStaTextBox = new System.Windows.Forms.TextBox();
            this.ArrTimeTextBox = new System.Windows.Forms.TextBox();
            this.DelButton = new System.Windows.Forms.Button();
            this.EditButton = new System.Windows.Forms.Button();
            this.AddButton = new System.Windows.Forms.Button();
            this.ReturnButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.OutputButton = new System.Windows.Forms.Button();
            this.InsertButton = new System.Windows.Forms.Button();
            this.StayButton = new System.Windows.Forms.Button();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.DatalistView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(9, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "出発駅";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(88, 7);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "時刻";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(284, 7);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 14);
            this.label3.TabIndex = 2;
            this.label3.Text = "種別";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(208, 7);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 14);
            this.label4.TabIndex = 3;
            this.label4.Text = "行先";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(129, 7);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 14);
            this.label5.TabIndex = 4;
            this.label5.Text = "経由線区";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(338, 7);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 14);
            this.label6.TabIndex = 5;
            this.label6.Text = "列車名";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.Location = new System.Drawing.Point(417, 7);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 14);
            this.label7.TabIndex = 6;
            this.label7.Text = "到着駅";
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label8.Location = new System.Drawing.Point(496, 7);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 14);
            this.label8.TabIndex = 7;
            this.label8.Text = "時刻";
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label9.Location = new System.Drawing.Point(534, 53);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 14);
            this.label9.TabIndex = 8;
            this.label9.Text = "乗車";
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("MS UI Gothic", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label10.Location = new System.Drawing.Point(567, 53);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(35, 14);
            this.label10.TabIndex = 9;
            this.label10.Text = "乗換";
            //
            // DepStaTextBox
            //
            this.DepStaTextBox.Location = new System.Drawing.Point(11, 23);
            this.DepStaTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.DepStaTextBox.MaxLength = 12;
            this.DepStaTextBox.Name = "DepStaTextBox";
            this.DepStaTextBox.Size = new System.Drawing.Size(76, 19);
            this.DepStaTextBox.TabIndex = 11;
            this.DepStaTextBox.TextChanged += new System.EventHandler(this.InputChanged);
            this.DepStaTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.InputValidating);
            //
            // DepTimeTextBox
            //
            this.DepTimeTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.DepTimeTextBox.Location = new System.Drawing.Point(91, 23);
            this.DepTimeTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.DepTimeTextBox.MaxLength = 4;
            this.DepTimeTextBox.Name = "DepTimeTextBox";
            this.DepTimeTextBox.ShortcutsEnabled = false;
            this.DepTimeTextBox.Size = new System.Drawing.Size(37, 19);
            this.DepTimeTextBox.TabIndex = 12;
            this.DepTimeTextBox.TextChanged += new System.EventHandler(this.InputChanged);
            this.DepTimeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputTimeCheck);
            //
            // RouteTextBox
            //
            this.RouteTextBox.Location = new System.Drawing.Point(131, 23);
            this.RouteTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.RouteTextBox.MaxLength = 12;
            this.RouteTextBox.Name = "RouteTextBox";
            this.RouteTextBox.Size = new System.Drawing.Size(76, 19);
            this.RouteTextBox.TabIndex = 13;
            this.RouteTextBox.TextChanged += new System.EventHandler(this.InputChanged);
            this.RouteTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.InputValidating);
            //
            // ForTextBox
            //
            this.ForTextBox.Location = new System.Drawing.Point(211, 23);
            this.ForTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.ForTextBox.MaxLength = 12;
            this.ForTextBox.Name = "ForTextBox";
            this.ForTextBox.Size = new System.Drawing.Size(72, 19);
            this.ForTextBox.TabIndex = 14;
            this.ForTextBox.TextChanged += new System.EventHandler(this.InputChanged);
            this.ForTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.InputValidating);
            //
            // KindComboBox
            //
            this.KindComboBox.FormattingEnabled = true;
            this.KindComboBox.Items.AddRange(new object[] {
            "快速",
            "特急",
            "急行",
            "新幹線",
            "特快",
            "新快速",
            "バス"});
            this.KindComboBox.Location = new System.Drawing.Point(286, 23);
            this.KindComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.KindComboBox.MaxLength = 6;
            this.KindComboBox.Name = "KindComboBox";
            this.KindComboBox.Size = new System.Drawing.Size(50, 20);
            this.KindComboBox.TabIndex = 15;
            this.KindComboBox.SelectedIndexChanged += new System.EventHandler(this.InputChanged);
            //
            // TrainNaneTextBox
            //
            this.TrainNaneTextBox.Location = new System.Drawing.Point(341, 23);
            this.TrainNaneTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.TrainNaneTextBox.MaxLength = 16;
            this.TrainNaneTextBox.Name = "TrainNaneTextBox";
            this.TrainNaneTextBox.Size = new System.Drawing.Size(76, 19);
            this.TrainNaneTextBox.TabIndex = 16;
            this.TrainNaneTextBox.TextChanged += new System.EventHandler(this.InputChanged);
            this.TrainNaneTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.InputValidating);
            //
            // ArrStaTextBox
            //
            this.ArrStaTextBox.Location = new System.Drawing.Point(419, 23);
            this.ArrStaTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.ArrStaTextBox.MaxLength = 12;
            this.ArrStaTextBox.Name = "ArrStaTextBox";
            this.ArrStaTextBox.Size = new System.Drawing.Size(76, 19);
            this.ArrStaTextBox.TabIndex = 17;
            this.ArrStaTextBox.TextChanged += new System.EventHandler(this.InputChanged);
            this.ArrStaTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.InputValidating);
            //
            // ArrTimeTextBox
            //
            this.ArrTimeTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ArrTimeTextBox.Location = new System.Drawing.Point(499, 23);
            this.ArrTimeTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.ArrTimeTextBox.MaxLength = 4;
            this.ArrTimeTextBox.Name = "ArrTimeTextBox";
            this.ArrTimeTextBox.ShortcutsEnabled = false;
            this.ArrTimeTextBox.Size = new System.Drawing.Size(37, 19);
            this.ArrTimeTextBox.TabIndex = 18;
            this.ArrTimeTextBox.TextChanged += new System.EventHandler(this.InputChanged);
            this.ArrTimeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InputTimeCheck);
            //
            // DelButton
            //
            this.DelButton.Location = new System.Drawing.Point(12, 46);
            this.DelButton.Margin = new System.Windows.Forms.Padding(2);
            this.DelButton.Name = "DelButton";
            this.DelButton.Size = new System.Drawing.Size(116, 25);
            this.DelButton.TabIndex = 21;
            this.DelButton.Text = "選択行を削除(Del)";
            this.DelButton.UseVisualStyleBackColor = true;
            this.DelButton.Click += new System.EventHandler(this.DelButton_Click);
            //
            // EditButton
            //
            this.EditButton.Location = new System.Drawing.Point(132, 46);
            this.EditButton.Margin = new System.Windows.Forms.Padding(2);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(111, 25);
            this.EditButton.TabIndex = 22;
            this.EditButton.Text = "選択行を編集(E)";
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            //
            // AddButton
            //
            this.AddButton.Location = new System.Drawing.Point(540, 21);
            this.AddButton.Margin = new System.Windows.Forms.Padding(2);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(71, 23);
            this.AddButton.TabIndex = 23;
            this.AddButton.Text = "追加";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            //
            // ReturnButton
            //
            this.ReturnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ReturnButton.Location = new System.Drawing.Point(12, 199);
            this.ReturnButton.Margin = new System.Windows.Forms.Padding(2);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new System.Drawing.Size(85, 26);
            this.ReturnButton.TabIndex = 34;
            this.ReturnButton.Text = "戻る";
            this.ReturnButton.UseVisualStyleBackColor = true;
            this.ReturnButton.Click += new System.EventHandler(this.ReturnButton_Click);
            //
            // SaveButton
            //
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.Location = new System.Drawing.Point(382, 198);
            this.SaveButton.Margin = new System.Windows.Forms.Padding(2);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(101, 28);
            this.SaveButton.TabIndex = 35;
            this.SaveButton.Text = "保存(S)";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            //
            // OutputButton
            //
            this.OutputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OutputButton.Location = new System.Drawing.Point(487, 198);
            this.OutputButton.Margin = new System.Windows.Forms.Padding(2);
            this.OutputButton.Name = "OutputButton";
            this.OutputButton.Size = new System.Drawing.Size(130, 28);
            this.OutputButton.TabIndex = 36;
            this.OutputButton.Text = "テキストファイルに出力";
            this.OutputButton.UseVisualStyleBackColor = true;
            this.OutputButton.Click += new System.EventHandler(this.OutputButton_Click);
            //
            // InsertButton
            //
            this.InsertButton.Enabled = false;
            this.InsertButton.Location = new System.Drawing.Point(247, 46);
            this.InsertButton.Margin = new System.Windows.Forms.Padding(2);
            this.InsertButton.Name = "InsertButton";
            this.InsertButton.Size = new System.Drawing.Size(124, 25);
            this.InsertButton.TabIndex = 47;
            this.InsertButton.Text = "選択位置に挿入(I)";
            this.InsertButton.UseVisualStyleBackColor = true;
            this.InsertButton.Click += new System.EventHandler(this.InsertButton_Click);
            //
            // StayButton
            //
            this.StayButton.Location = new System.Drawing.Point(375, 46);
            this.StayButton.Margin = new System.Windows.Forms.Padding(2);
            this.StayButton.Name = "StayButton";
            this.StayButton.Size = new System.Drawing.Size(92, 25);
            this.StayButton.TabIndex = 48;
            this.StayButton.Text = "宿泊入力(H)";
            this.StayButton.UseVisualStyleBackColor = true;
            this.StayButton.Click += new System.EventHandler(this.StayButton_Click);
            //
            // StatusLabel
            //
            this.StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Location = new System.Drawing.Point(9, 227);
            this.StatusLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(109, 12);
            this.StatusLabel.TabIndex = 49;
            this.StatusLabel.Text = "新規作成モードです。";
            //
            // DatalistView
            //
            this.DatalistView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DatalistView.BackColor = System.Drawing.SystemColors.Window;
            this.DatalistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.DatalistView.FullRowSelect = true;
            this.DatalistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.DatalistView.HideSelection = false;
            this.DatalistView.Location = new System.Drawing.Point(11, 76);
            this.DatalistView.MultiSelect = false;
            this.DatalistView.Name = "DatalistView";
            this.DatalistView.Size = new System.Drawing.Size(611, 118);
            this.DatalistView.TabIndex = 50;
            this.DatalistView.UseCompatibleStateImageBehavior = false;
            this.DatalistView.View = System.Windows.Forms.View.Details;
            this.DatalistView.SelectedIndexChanged += new System.EventHandler(this.DatalistView_SelectedIndexChanged);
            //
            // columnHeader1
            //
            this.columnHeader1.Width = 76;
            //
            // columnHeader2
            //
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 41;
            //
            // columnHeader3
            //
            this.columnHeader3.Width = 79;
            //
            // columnHeader4
            //
            this.columnHeader4.Width = 75;
            //
            // columnHeader5
            //
            this.columnHeader5.Width = 55;
            //
            // columnHeader6
            //
            this.columnHeader6.Width = 79;
            //
            // columnHeader7
            //
            this.columnHeader7.Width = 79;
            //
            // columnHeader8
            //
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 39;
            //
            // columnHeader9
            //
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 32;
            //
            // columnHeader10
            //
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader10.Width = 35;
            //
            // Form4
            //
            this.AcceptButton = this.AddButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(630, 242);
            this.Controls.Add(this.DatalistView);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.StayButton);
            this.Controls.Add(this.InsertButton);
            this.Controls.Add(this.OutputButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.ReturnButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.DelButton);
            this.Controls.Add(this.ArrTimeTextBox);
            this.Controls.Add(this.ArrStaTextBox);
            this.Controls.Add(this.TrainNaneTextBox);
            this.Controls.Add(this.KindComboBox);
            this.Controls.Add(this.ForTextBox);
            this.Controls.Add(this.RouteTextBox);
            this.Controls.Add(this.DepTimeTextBox);
            this.Controls.Add(this.DepStaTextBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(646, 281);
            this.Name = "Form4";
            this.Text = "行程入力画面";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form4_FormClosing);
            this.Load += new System.EventHandler(this.Form4_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form4_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
