/*
 * Keeps a list of ticket names and yen prices in the trip file at Property.FilePath, which is read
 * and written as Shift_JIS. On Load, the two regexes parse the file's cost section into
 * Cost_listView. 追加 and 選択行を削除 change only the list. 次へ rereads the file, drops the old cost line,
 * appends one rebuilt from the list and opens Form4. A user close ends the application.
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
	/// 費用入力フォーム
	/// </summary>
	public class Form3 : Form
	{
		#region デザイナ作成コード

		private System.ComponentModel.IContainer components;
		private Label label1;
		private Label label2;
		private TextBox Ticket_textBox;
		private TextBox Price_textBox;
		private Button Add_button;
		private Button Del_button;
		private ListView Cost_listView;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private Button Return_button;
		private Button Next_button;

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

		/// <summary>
		/// Price_textBox takes at most nine characters and has shortcuts turned off, so typed keys
		/// go through Price_textBox_KeyPress. Add_button starts disabled and is the AcceptButton,
		/// so Enter adds a row once both boxes hold text.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.Ticket_textBox = new TextBox();
			this.Price_textBox = new TextBox();
			this.Add_button = new Button();
			this.Del_button = new Button();
			this.Cost_listView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.Return_button = new Button();
			this.Next_button = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(11, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(41, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "乗車券";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(177, 9);
			this.label2.Name = "label2";
			this.label2.Size = new Size(53, 12);
			this.label2.TabIndex = 1;
			this.label2.Text = "金額(円)";
			// 
			// Ticket_textBox
			// 
			this.Ticket_textBox.Location = new Point(13, 25);
			this.Ticket_textBox.Name = "Ticket_textBox";
			this.Ticket_textBox.Size = new Size(160, 19);
			this.Ticket_textBox.TabIndex = 2;
			this.Ticket_textBox.TextChanged += new EventHandler(this.Input_TextChanged);
			// 
			// Price_textBox
			// 
			this.Price_textBox.ImeMode = ImeMode.Disable;
			this.Price_textBox.Location = new Point(179, 25);
			this.Price_textBox.MaxLength = 9;
			this.Price_textBox.Name = "Price_textBox";
			this.Price_textBox.ShortcutsEnabled = false;
			this.Price_textBox.Size = new Size(60, 19);
			this.Price_textBox.TabIndex = 3;
			this.Price_textBox.TextChanged += new EventHandler(this.Input_TextChanged);
			this.Price_textBox.KeyPress += new KeyPressEventHandler(this.Price_textBox_KeyPress);
			// 
			// Add_button
			// 
			this.Add_button.Enabled = false;
			this.Add_button.Location = new Point(245, 23);
			this.Add_button.Name = "Add_button";
			this.Add_button.Size = new Size(60, 23);
			this.Add_button.TabIndex = 4;
			this.Add_button.Text = "追加";
			this.Add_button.UseVisualStyleBackColor = true;
			this.Add_button.Click += new EventHandler(this.Add_button_Click);
			// 
			// Del_button
			// 
			this.Del_button.Location = new Point(13, 50);
			this.Del_button.Name = "Del_button";
			this.Del_button.Size = new Size(100, 23);
			this.Del_button.TabIndex = 5;
			this.Del_button.Text = "選択行を削除";
			this.Del_button.UseVisualStyleBackColor = true;
			this.Del_button.Click += new EventHandler(this.Del_button_Click);
			// 
			// Cost_listView
			// 
			this.Cost_listView.Columns.AddRange(new ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2});
			this.Cost_listView.FullRowSelect = true;
			this.Cost_listView.HideSelection = false;
			this.Cost_listView.Location = new Point(13, 79);
			this.Cost_listView.MultiSelect = false;
			this.Cost_listView.Name = "Cost_listView";
			this.Cost_listView.Size = new Size(292, 150);
			this.Cost_listView.TabIndex = 6;
			this.Cost_listView.UseCompatibleStateImageBehavior = false;
			this.Cost_listView.View = View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "乗車券";
			this.columnHeader1.Width = 200;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "金額";
			this.columnHeader2.TextAlign = HorizontalAlignment.Right;
			this.columnHeader2.Width = 70;
			// 
			// Return_button
			// 
			this.Return_button.Location = new Point(31, 240);
			this.Return_button.Name = "Return_button";
			this.Return_button.Size = new Size(70, 24);
			this.Return_button.TabIndex = 7;
			this.Return_button.Text = "戻る";
			this.Return_button.UseVisualStyleBackColor = true;
			this.Return_button.Click += new EventHandler(this.Return_button_Click);
			// 
			// Next_button
			// 
			this.Next_button.Location = new Point(217, 240);
			this.Next_button.Name = "Next_button";
			this.Next_button.Size = new Size(70, 24);
			this.Next_button.TabIndex = 8;
			this.Next_button.Text = "次へ";
			this.Next_button.UseVisualStyleBackColor = true;
			this.Next_button.Click += new EventHandler(this.Next_button_Click);
			// 
			// Form3
			// 
			this.AcceptButton = this.Add_button;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(318, 275);
			this.Controls.Add(this.Next_button);
			this.Controls.Add(this.Return_button);
			this.Controls.Add(this.Cost_listView);
			this.Controls.Add(this.Del_button);
			this.Controls.Add(this.Add_button);
			this.Controls.Add(this.Price_textBox);
			this.Controls.Add(this.Ticket_textBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form3";
			this.Text = "費用入力画面";
			this.FormClosing += new FormClosingEventHandler(this.Form3_FormClosing);
			this.Load += new EventHandler(this.Form3_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private string filecontent;

		private Regex Serch_cost = new Regex("<cost>(?<text>.*?)</cost>"); // costタグ
		/// <summary>
		/// The groups are lazy, so the ticket runs to the first comma and the price to the next
		/// &lt;/p&gt;. For example, "&lt;p&gt;特急券,3380&lt;/p&gt;" gives 特急券 and 3380.
		/// </summary>
		private Regex Serch_p = new Regex("<p>(?<ticket>.*?),(?<price>.*?)</p>"); // pタグ（乗車券,金額）

		/// <summary>
		/// 費用入力フォーム
		/// </summary>
		public Form3()
		{
			InitializeComponent();
		}

		#region コントロールの動作
		/// <summary>
		/// 「Form3_Load」イベント
		/// </summary>
		private void Form3_Load(object sender, EventArgs e)
		{
			// 保存済みの費用を一覧に表示する
			using (StreamReader sr = new StreamReader(Property.FilePath, Encoding.GetEncoding("shift_jis")))
			{
				filecontent = sr.ReadToEnd();
			}
			// A file with no cost section leaves the list empty. Because '.' stops at line ends,
			// the whole section must sit on one line, as Next_button writes it.
			Match p = Serch_p.Match(Serch_cost.Match(filecontent).Groups["text"].Value);
			while (p.Success)
			{
				Cost_listView.Items.Add(new ListViewItem(new string[] { p.Groups["ticket"].Value, p.Groups["price"].Value }));
				p = p.NextMatch();
			}
		}
		/// <summary>
		/// 乗車券と金額が入力されているときだけ「追加」を有効にする
		/// </summary>
		private void Input_TextChanged(object sender, EventArgs e)
		{
			Add_button.Enabled = Ticket_textBox.Text != string.Empty && Price_textBox.Text != string.Empty;
		}
		/// <summary>
		/// 金額は数字とBackspaceのみ受け付ける
		/// </summary>
		private void Price_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar < '0' || '9' < e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// 「追加」ボタンクリック時の動作
		/// </summary>
		private void Add_button_Click(object sender, EventArgs e)
		{
			Cost_listView.Items.Add(new ListViewItem(new string[] { Ticket_textBox.Text, Price_textBox.Text }));
			// Emptying the boxes raises Input_TextChanged, which disables Add_button until both
			// boxes are filled again.
			Ticket_textBox.Text = Price_textBox.Text = "";
			Ticket_textBox.Focus();
		}
		/// <summary>
		/// 「選択行を削除」ボタンクリック時の動作
		/// </summary>
		private void Del_button_Click(object sender, EventArgs e)
		{
			if (Cost_listView.SelectedItems.Count == 0)
			{
				return;
			}
			Cost_listView.Items.Remove(Cost_listView.SelectedItems[0]);
		}
		/// <summary>
		/// 「戻る」ボタンクリック時の動作
		/// </summary>
		private void Return_button_Click(object sender, EventArgs e)
		{
			Form2 form2 = new Form2();
			form2.Show();
			Hide();
		}
		/// <summary>
		/// 「次へ」ボタンクリック時の動作
		/// </summary>
		private void Next_button_Click(object sender, EventArgs e)
		{
			// The file is read again here so that the rest of its current content is kept when it
			// is rewritten.
			using (StreamReader sr = new StreamReader(Property.FilePath, Encoding.GetEncoding("shift_jis")))
			{
				filecontent = sr.ReadToEnd();
			}
			// 既存の費用の欄を消去してから、一覧の内容を末尾に書き出す
			Match cost = Serch_cost.Match(filecontent);
			if (cost.Success)
			{
				// Only that exact text followed by a newline is removed; the rebuilt section is
				// then appended at the end of the file.
				filecontent = filecontent.Replace("<cost>" + cost.Groups["text"].Value + "</cost>" + Environment.NewLine, "");
			}
			StringBuilder sb = new StringBuilder("<cost>");
			foreach (ListViewItem item in Cost_listView.Items)
			{
				sb.Append("<p>" + item.SubItems[0].Text + "," + item.SubItems[1].Text + "</p>");
			}
			sb.Append("</cost>" + Environment.NewLine);
			using (StreamWriter sw = new StreamWriter(Property.FilePath, false, Encoding.GetEncoding("shift_jis")))
			{
				sw.Write(filecontent + sb);
			}
			Form4 form4 = new Form4();
			form4.Show();
			Hide();
		}
		#endregion

		/// <summary>
		/// 「Form3_FormClosing」イベント
		/// </summary>
		private void Form3_FormClosing(object sender, FormClosingEventArgs e)
		{
			// 前の画面は非表示なので、ユーザーが閉じたらアプリケーションを終了する
			if (e.CloseReason == CloseReason.UserClosing)
			{
				Application.Exit();
			}
		}
	}
}
