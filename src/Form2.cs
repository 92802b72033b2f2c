/*
 * Collects a travel schedule's settings (name, day type, whether it has a cost column, and for new
 * files a save folder), writes them to a .tsf file in Shift_JIS, and hands on to Form3 or Form4.
 * Property.FilePath picks the mode: when it is empty a new file is made, and otherwise Form2_Load
 * fills the controls from the file's tags. Each control handler sets a flag, marks the form
 * changed and calls Flag, which enables Next only when a day, a cost choice and a name are all
 * given. Next_button_Click removes the file's first <tsf>…</tsf> line and appends a fresh one,
 * while change decides whether going back or closing asks for confirmation.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions; // 正規表現操作を行う名前空間
using System.Windows.Forms;
using System.Drawing;

namespace TravelSchedule2
{
	/// <summary>
	/// 行程選択フォーム
	/// </summary>
	public class Form2 : Form
	{
		#region デザイナ作成コード

		private System.ComponentModel.IContainer components;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Panel panel1;
		private RadioButton Sun_radioButton;
		private RadioButton Sat_radioButton;
		private RadioButton weekday_radioButton;
		private Label label5;
		private Label label6;
		private Panel panel2;
		private RadioButton No_radioButton;
		private Button Return_button;
		private Button Next_button;
		public TextBox Travelname_textbox;
		private RadioButton Yes_radioButton;
		private Label label7;
		private Label label8;
		private Button button1;
		private TextBox textBox1;
		private FolderBrowserDialog folderBrowserDialog1;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.Travelname_textbox = new TextBox();
			this.label3 = new Label();
			this.label4 = new Label();
			this.panel1 = new Panel();
			this.Sun_radioButton = new RadioButton();
			this.Sat_radioButton = new RadioButton();
			this.weekday_radioButton = new RadioButton();
			this.label5 = new Label();
			this.label6 = new Label();
			this.panel2 = new Panel();
			this.Yes_radioButton = new RadioButton();
			this.No_radioButton = new RadioButton();
			this.Return_button = new Button();
			this.Next_button = new Button();
			this.label7 = new Label();
			this.label8 = new Label();
			this.button1 = new Button();
			this.textBox1 = new TextBox();
			this.folderBrowserDialog1 = new FolderBrowserDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new Point(11, 9);
			this.label1.Margin = new Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(89, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "～STEP１～";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("MS UI Gothic", 10F);
			this.label2.Location = new Point(11, 25);
			this.label2.Margin = new Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(142, 14);
			this.label2.TabIndex = 1;
			this.label2.Text = "旅の名前を決めましょう。";
			// 
			// Travelname_textbox
			// 
			this.Travelname_textbox.Location = new Point(11, 41);
			this.Travelname_textbox.Margin = new Padding(2);
			this.Travelname_textbox.Name = "Travelname_textbox";
			this.Travelname_textbox.Size = new Size(208, 19);
			this.Travelname_textbox.TabIndex = 2;
			this.Travelname_textbox.TextChanged += new EventHandler(this.Travelname_textbox_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label3.Location = new Point(11, 70);
			this.label3.Margin = new Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(89, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "～STEP２～";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new Font("MS UI Gothic", 10F);
			this.label4.Location = new Point(11, 86);
			this.label4.Margin = new Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new Size(157, 14);
			this.label4.TabIndex = 4;
			this.label4.Text = "行程の曜日を選びましょう。";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.Sun_radioButton);
			this.panel1.Controls.Add(this.Sat_radioButton);
			this.panel1.Controls.Add(this.weekday_radioButton);
			this.panel1.Location = new Point(14, 110);
			this.panel1.Margin = new Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(95, 61);
			this.panel1.TabIndex = 5;
			// 
			// Sun_radioButton
			// 
			this.Sun_radioButton.AutoSize = true;
			this.Sun_radioButton.Location = new Point(5, 42);
			this.Sun_radioButton.Margin = new Padding(2);
			this.Sun_radioButton.Name = "Sun_radioButton";
			this.Sun_radioButton.Size = new Size(77, 16);
			this.Sun_radioButton.TabIndex = 2;
			this.Sun_radioButton.TabStop = true;
			this.Sun_radioButton.Text = "日曜・祝日";
			this.Sun_radioButton.UseVisualStyleBackColor = true;
			this.Sun_radioButton.CheckedChanged += new EventHandler(this.Sun_radioButton_CheckedChanged);
			// 
			// Sat_radioButton
			// 
			this.Sat_radioButton.AutoSize = true;
			this.Sat_radioButton.Location = new Point(5, 22);
			this.Sat_radioButton.Margin = new Padding(2);
			this.Sat_radioButton.Name = "Sat_radioButton";
			this.Sat_radioButton.Size = new Size(59, 16);
			this.Sat_radioButton.TabIndex = 1;
			this.Sat_radioButton.TabStop = true;
			this.Sat_radioButton.Text = "土曜日";
			this.Sat_radioButton.UseVisualStyleBackColor = true;
			this.Sat_radioButton.CheckedChanged += new EventHandler(this.Sat_radioButton_CheckedChanged);
			// 
			// weekday_radioButton
			// 
			this.weekday_radioButton.AutoSize = true;
			this.weekday_radioButton.Location = new Point(5, 2);
			this.weekday_radioButton.Margin = new Padding(2);
			this.weekday_radioButton.Name = "weekday_radioButton";
			this.weekday_radioButton.Size = new Size(47, 16);
			this.weekday_radioButton.TabIndex = 0;
			this.weekday_radioButton.TabStop = true;
			this.weekday_radioButton.Text = "平日";
			this.weekday_radioButton.UseVisualStyleBackColor = true;
			this.weekday_radioButton.CheckedChanged += new EventHandler(this.Hei_radioButton_CheckedChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new Font("MS UI Gothic", 10F);
			this.label5.Location = new Point(11, 201);
			this.label5.Margin = new Padding(2, 0, 2, 0);
			this.label5.Name = "label5";
			this.label5.Size = new Size(197, 14);
			this.label5.TabIndex = 7;
			this.label5.Text = "行程表に費用の欄を付けますか？";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label6.Location = new Point(11, 185);
			this.label6.Margin = new Padding(2, 0, 2, 0);
			this.label6.Name = "label6";
			this.label6.Size = new Size(89, 16);
			this.label6.TabIndex = 6;
			this.label6.Text = "～STEP３～";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.Yes_radioButton);
			this.panel2.Controls.Add(this.No_radioButton);
			this.panel2.Location = new Point(14, 225);
			this.panel2.Margin = new Padding(2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(109, 30);
			this.panel2.TabIndex = 8;
			// 
			// Yes_radioButton
			// 
			this.Yes_radioButton.AutoSize = true;
			this.Yes_radioButton.Location = new Point(5, 7);
			this.Yes_radioButton.Margin = new Padding(2);
			this.Yes_radioButton.Name = "Yes_radioButton";
			this.Yes_radioButton.Size = new Size(43, 16);
			this.Yes_radioButton.TabIndex = 2;
			this.Yes_radioButton.TabStop = true;
			this.Yes_radioButton.Text = "はい";
			this.Yes_radioButton.UseVisualStyleBackColor = true;
			this.Yes_radioButton.CheckedChanged += new EventHandler(this.Yes_radioButton_CheckedChanged_1);
			// 
			// No_radioButton
			// 
			this.No_radioButton.AutoSize = true;
			this.No_radioButton.Location = new Point(52, 7);
			this.No_radioButton.Margin = new Padding(2);
			this.No_radioButton.Name = "No_radioButton";
			this.No_radioButton.Size = new Size(52, 16);
			this.No_radioButton.TabIndex = 1;
			this.No_radioButton.TabStop = true;
			this.No_radioButton.Text = "いいえ";
			this.No_radioButton.UseVisualStyleBackColor = true;
			this.No_radioButton.CheckedChanged += new EventHandler(this.No_radioButton_CheckedChanged);
			// 
			// Return_button
			// 
			this.Return_button.DialogResult = DialogResult.Cancel;
			this.Return_button.Location = new Point(31, 337);
			this.Return_button.Margin = new Padding(2);
			this.Return_button.Name = "Return_button";
			this.Return_button.Size = new Size(70, 24);
			this.Return_button.TabIndex = 9;
			this.Return_button.Text = "戻る";
			this.Return_button.UseVisualStyleBackColor = true;
			this.Return_button.Click += new EventHandler(this.Return_button_Click);
			// 
			// Next_button
			// 
			this.Next_button.Enabled = false;
			this.Next_button.Location = new Point(175, 337);
			this.Next_button.Margin = new Padding(2);
			this.Next_button.Name = "Next_button";
			this.Next_button.Size = new Size(70, 24);
			this.Next_button.TabIndex = 10;
			this.Next_button.Text = "次へ";
			this.Next_button.UseVisualStyleBackColor = true;
			this.Next_button.Click += new EventHandler(this.Next_button_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label7.Location = new Point(11, 266);
			this.label7.Margin = new Padding(2, 0, 2, 0);
			this.label7.Name = "label7";
			this.label7.Size = new Size(86, 16);
			this.label7.TabIndex = 6;
			this.label7.Text = "～STEP4～";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new Font("MS UI Gothic", 10F);
			this.label8.Location = new Point(11, 282);
			this.label8.Margin = new Padding(2, 0, 2, 0);
			this.label8.Name = "label8";
			this.label8.Size = new Size(158, 14);
			this.label8.TabIndex = 7;
			this.label8.Text = "保存場所を指定しましょう。";
			// 
			// button1
			// 
			this.button1.Location = new Point(207, 297);
			this.button1.Name = "button1";
			this.button1.Size = new Size(70, 23);
			this.button1.TabIndex = 12;
			this.button1.Text = "参照";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// textBox1
			// 
			this.textBox1.BackColor = SystemColors.Window;
			this.textBox1.Location = new Point(19, 299);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new Size(182, 19);
			this.textBox1.TabIndex = 13;
			// 
			// Form2
			// 
			this.AcceptButton = this.Next_button;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.Return_button;
			this.ClientSize = new Size(284, 372);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.Next_button);
			this.Controls.Add(this.Return_button);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.Travelname_textbox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Margin = new Padding(2);
			this.MaximizeBox = false;
			this.Name = "Form2";
			this.Text = "新規作成モード";
			this.FormClosing += new FormClosingEventHandler(this.Form2_FormClosing);
			this.Load += new EventHandler(this.Form2_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Day type written into &lt;day&gt;: 平日, 土曜 or 日祝, as set by whichever day handler ran
		/// last.
		/// </summary>
		private string youbi;
		private string filecontent;
		/// <summary>
		/// Creation date taken from the file's &lt;newdate&gt; in edit mode, or set to the current
		/// time on the first save, so later saves keep it.
		/// </summary>
		private string newdate;
		/// <summary>
		/// Set once any day handler has run and never reset; Flag requires it.
		/// </summary>
		private bool youbi_flag;
		/// <summary>
		/// True sends Next_button_Click on to Form3; false sends it to Form4 after any existing
		/// cost block is removed.
		/// </summary>
		private bool yesno;
		/// <summary>
		/// Set once either cost handler has run and never reset; Flag requires it.
		/// </summary>
		private bool yesno_flag;
		/// <summary>
		/// Tracks edits since loading; Return_button_Click and Form2_FormClosing ask for
		/// confirmation only when it is true.
		/// </summary>
		private bool change;
		
		/// <summary>
		/// Each lazy .*? stops at the first closing tag, and because "." does not match "\n", a
		/// match never spans lines.
		/// </summary>
		private Regex Serch_title = new Regex("<title>(?<text>.*?)</title>"); // titleタグ
		private Regex Serch_NDate = new Regex("<newdate>(?<text>.*?)</newdate>"); // newdateタグ
		private Regex Serch_UDate = new Regex("<update>(?<text>.*?)</update>"); // updateタグ
		private Regex Serch_day = new Regex("<day>(?<text>.*?)</day>"); // dayタグ
		/// <summary>
		/// Matches the opening tag alone, because Form2_Load only needs to know whether a cost
		/// block exists.
		/// </summary>
		private Regex Serch_cost = new Regex("<cost>"); // costタグ
		private Regex Serch_tsf = new Regex("<tsf>(?<text>.*?)</tsf>"); // tsfタグ
		
		/// <summary>
		/// 行程選択フォーム
		/// </summary>
		public Form2()
		{
			InitializeComponent();
		}
		
		#region コントロールの動作
		/// <summary>
		/// 「Form2_Load」イベント
		/// </summary>
		private void Form2_Load(object sender, EventArgs e)
		{
			if (Property.FilePath != "")
			{
				textBox1.Enabled = button1.Enabled = false; // 編集モードでは保存場所の選択を行わない
				textBox1.Text = Property.FileDir;
				using (StreamReader sr = new StreamReader(Property.FilePath, Encoding.GetEncoding("shift_jis")))
				{
					filecontent = sr.ReadToEnd();
				}
				this.Text = "編集モード";
				label2.Text = "旅の名前を変更する場合は書き換えて下さい。";
				Match title = Serch_title.Match(filecontent);
				Match NewDate = Serch_NDate.Match(filecontent);
				newdate = NewDate.Groups["text"].Value;
				Match day = Serch_day.Match(filecontent);
				Match cost = Serch_cost.Match(filecontent);
				Travelname_textbox.Text = title.Groups["text"].Value;
				// A day value other than these three checks no button, so youbi_flag stays false
				// and Next stays disabled until the user picks a day.
				if (day.Groups["text"].Value == "平日")
				{
					weekday_radioButton.Checked = true;
				}
				if (day.Groups["text"].Value == "土曜")
				{
					Sat_radioButton.Checked = true;
				}
				if (day.Groups["text"].Value == "日祝")
				{
					Sun_radioButton.Checked = true;
				}
				if (cost.Success)
				{
					Yes_radioButton.Checked = true;
				}
				else
				{
					No_radioButton.Checked = true;
				}
				// Filling the name and radio buttons above fires their handlers, which set change
				// to true; resetting it here means only the user's own edits count.
				change = false;
			}
			else
			{
				// 初期設定
				textBox1.Text = Property.FileDir;
			}
		}
		//
		/// <summary>
		/// 「平日」クリック時の動作
		/// </summary>
		private void Hei_radioButton_CheckedChanged(object sender, EventArgs e)
		{
			youbi = "平日";
			youbi_flag = change = true;
			Flag();
		}
		/// <summary>
		/// 「土曜」クリック時の動作
		/// </summary>
		private void Sat_radioButton_CheckedChanged(object sender, EventArgs e)
		{
			youbi = "土曜";
			youbi_flag = change = true;
			Flag();
		}
		/// <summary>
		/// 「日祝」クリック時の動作
		/// </summary>
		private void Sun_radioButton_CheckedChanged(object sender, EventArgs e)
		{
			youbi = "日祝";
			youbi_flag = change = true;
			Flag();
		}
		/// <summary>
		/// 「いいえ」クリック時の動作
		/// </summary>
		private void No_radioButton_CheckedChanged(object sender, EventArgs e)
		{
			yesno = false;
			yesno_flag = change = true;
			Flag();
		}
		//
		/// <summary>
		/// 「次へ」ボタンが有効化されているかチェック
		/// </summary>
		private void Flag()
		{
			// Example: a name of 京都 with 土曜 chosen but neither はい nor いいえ picked leaves yesno_flag
			// false, so Next stays disabled.
			if (yesno_flag && youbi_flag && Travelname_textbox.Text != string.Empty)
			{
				Next_button.Enabled = true;
			}
			else
			{
				Next_button.Enabled = false;
			}
		}
		//
		/// <summary>
		/// 「戻る」ボタンクリック時の動作
		/// </summary>
		private void Return_button_Click(object sender, EventArgs e)
		{
			if (!change)
			{
				Form1 form1 = new Form1();
				form1.Show();
				Hide();
			}
			else 
			{
				DialogResult result = MessageBox.Show("前の画面に戻ります。この画面での操作は反映されません", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result == DialogResult.Yes)
				{
					Form1 form1 = new Form1();
					form1.Show();
					Hide();
				}
			}
		}
		//
		/// <summary>
		/// 「次へ」ボタンクリック時の動作
		/// </summary>
		private void Next_button_Click(object sender, EventArgs e)
		{
			if(textBox1.Text==string.Empty)// 保存場所が指定されていなかったら
			{
				// When no folder has been chosen, the file goes to the process's current
				// directory.
				textBox1.Text = Directory.GetCurrentDirectory();
			}
			//ファイル名に使えない文字が含まれていないか
			string filename = Travelname_textbox.Text;
			//ファイル名に使えない文字列をすべて取得
			char[] invalidPathChars = Path.GetInvalidFileNameChars();
			//このファイル名にファイル名に使えない文字が含まれているか調べる
			if (filename.IndexOfAny(invalidPathChars) < 0)
			{
				// Example: folder C:\trip and name 京都 give C:\trip\京都.tsf; if that file already
				// exists it is refused, not reused.
				if (Property.FilePath == string.Empty) // 新規作成モードだったら
				{
					string newfile = textBox1.Text + "\\" + Travelname_textbox.Text + ".tsf";
					if (File.Exists(newfile)) // 別の旅行行程ファイルに書き足さない
					{
						MessageBox.Show("保存場所に同じ名前のファイルが既に存在します。旅の名前を変更して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					Property.FilePath = newfile;
				}
				else  if(Path.GetFileNameWithoutExtension(Property.FilePath)!=Travelname_textbox.Text) // 旅の名前が変更されていたら
				{
					// ファイルを新しい名前に変更する
					string newpath = Path.GetDirectoryName(Property.FilePath)+"\\"+ Travelname_textbox.Text+".tsf";
					// In edit mode a changed name renames the file before anything is written; on
					// IOException the old path is kept and the method stops.
					try
					{
						File.Move(Property.FilePath, newpath);
					}
					catch (IOException) // 同じ名前のファイルが既にあるときなど
					{
						MessageBox.Show("旅の名前を変更できませんでした。保存場所に同じ名前のファイルが既に存在しないか確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					Property.FilePath = newpath;
				}
				// A new file does not exist yet, so the read throws, the empty catch skips the
				// removal, and the append below creates the file.
				try
				{
					// 入力情報を書き出す前に既存の入力情報を消去する
					using (StreamReader sr = new StreamReader(Property.FilePath, Encoding.GetEncoding("shift_jis")))
					{
						filecontent = sr.ReadToEnd();
					}
					Match tsf = Serch_tsf.Match(filecontent);
					if (tsf.Success)
					{
						// Removes the settings block together with its trailing newline;
						// String.Replace also removes identical copies, and a block with no
						// newline after it is left as it is.
						filecontent = filecontent.Replace("<tsf>" + tsf.Groups["text"].Value + "</tsf>"+Environment.NewLine, "");
						using (StreamWriter sw = new StreamWriter(Property.FilePath, false, Encoding.GetEncoding("shift_jis")))
						{
							sw.Write(filecontent);
						}
					}
				}
				catch{}
				if (string.IsNullOrEmpty(newdate))//作成日が記録されていなかったら
				{
					newdate = DateTime.Now.ToString();//現在日時を記録
				}
				// The new settings line is appended at the end, so each save moves it to the
				// file's last line.
				using (StreamWriter sw = new StreamWriter(Property.FilePath, true, Encoding.GetEncoding("shift_jis")))
				{
					sw.Write("<tsf><title>" + Travelname_textbox.Text + "</title>");
					sw.Write("<day>" + youbi + "</day>");
					sw.Write("<newdate>" + newdate + "</newdate>");
					sw.Write("<update>" + DateTime.Now + "</update></tsf>"+Environment.NewLine);
				}
				Property.FileDir = textBox1.Text;
				if (yesno)
				{
					Form3 form3 = new Form3();
					form3.Show();
				}
				else
				{
					// 費用の欄が既に作成されているか確認する
					using (StreamReader sr = new StreamReader(Property.FilePath, Encoding.GetEncoding("shift_jis")))
					{
						filecontent = sr.ReadToEnd();
					}
					// This local pattern has a capture group and hides the field of the same name,
					// so the whole block can be removed below.
					Regex Serch_cost = new Regex("<cost>(?<text>.*?)</cost>");
					Match match = Serch_cost.Match(filecontent);
					if (match.Success)
					{
						DialogResult result = MessageBox.Show("作業中のファイルには既に費用の欄が作成されてますが、費用の欄を作成しない選択がされています。"+Environment.NewLine+"費用の欄を削除してもよろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if(result == DialogResult.No)
						{
							// Saying No leaves this form open, with the new settings line already
							// saved and the cost block kept.
							return;
						}
						filecontent = filecontent.Replace("<cost>"+match.Groups["text"].Value+"</cost>"+Environment.NewLine, "");
						using (StreamWriter sw = new StreamWriter(Property.FilePath, false, Encoding.GetEncoding("shift_jis")))
						{
							sw.Write(filecontent);
						}
					}
					Form4 form4 = new Form4();
					form4.Show();
				}
				Hide();
			}
			else
			{
				/// ファイル名の文字列がファイル名に使えない
				MessageBox.Show("旅の名前にファイル名に使用できない文字列が含まれています。内容を確認して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion

		/// <summary>
		/// 「Form2_FormClosing」イベント
		/// </summary>
		private void Form2_FormClosing(object sender, FormClosingEventArgs e)
		{
			//ProcessCmdKeyやメインメニューを使用せずに、Alt-F4を有効にするための措置
			//ユーザーが閉じるとき
			if(e.CloseReason == CloseReason.UserClosing)
			{
				// With no edits the application exits at once; otherwise Yes exits and No cancels
				// the close so the form stays open.
				if (!change)//行程表の変更がなかったら
				{
					Application.Exit();
				}
				else
				{
					DialogResult result = MessageBox.Show("TravelSchedule2を終了します。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (result == DialogResult.Yes)
					{
						Application.Exit();
					}
					else
					{
						e.Cancel = true;
					}
				}
			}
		}
		/// <summary>
		/// 「Travelname_textbox」に変更があったら
		/// </summary>
		private void Travelname_textbox_TextChanged(object sender, EventArgs e)
		{
			change=true;
			Flag();
		}
		/// <summary>
		/// 「はい」クリック時の動作
		/// </summary>
		private void Yes_radioButton_CheckedChanged_1(object sender, EventArgs e)
		{
			
			yesno=yesno_flag=change = true;
			Flag();
		}
		
		/// <summary>
		/// 「参照」クリック時の動作
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			folderBrowserDialog1.Description = "保存場所を指定";//　説明文
			folderBrowserDialog1.RootFolder = Environment.SpecialFolder.DesktopDirectory;//フォルダダイアログの開始位置
			if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
			{
				// The folder is stored both in Property.FileDir and in the read-only text box that
				// Next_button_Click builds the path from.
				Property.FileDir = textBox1.Text = folderBrowserDialog1.SelectedPath; // パスをテキストボックスに格納
				Flag();
			}
		}
		
	}
}
