/*
 * Shows the start window, where a schedule is either begun empty or an existing file is opened,
 * and passes that choice to Form2 through Property.FilePath and Property.FileDir. The New button
 * clears both paths. The Edit dialog, a drop onto either button or the form, and a path left in
 * Program.file when the form is activated all go through Check. Check accepts a file only if its
 * Shift_JIS text contains "<tsf>", then shows Form2 and hides this form.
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
	/// スタートフォーム
	/// </summary>
	public class Form1 : Form
	{
		#region デザイナ作成コード

		private System.ComponentModel.IContainer components;
		private Button New_button;
		private Button Edit_button;
		private OpenFileDialog openFileDialog1;
		private Label label1;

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
			this.New_button = new Button();
			this.Edit_button = new Button();
			this.openFileDialog1 = new OpenFileDialog();
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// New_button
			// 
			this.New_button.AllowDrop = true;
			this.New_button.Location = new Point(35, 25);
			this.New_button.Margin = new Padding(2);
			this.New_button.Name = "New_button";
			this.New_button.Size = new Size(93, 34);
			this.New_button.TabIndex = 0;
			this.New_button.Text = "新規作成";
			this.New_button.UseVisualStyleBackColor = true;
			this.New_button.Click += new EventHandler(this.New_button_Click);
			this.New_button.DragDrop += new DragEventHandler(this.FileDragDrop);
			this.New_button.DragEnter += new DragEventHandler(this.FileDragEnter);
			// 
			// Edit_button
			// 
			this.Edit_button.AllowDrop = true;
			this.Edit_button.Location = new Point(146, 25);
			this.Edit_button.Margin = new Padding(2);
			this.Edit_button.Name = "Edit_button";
			this.Edit_button.Size = new Size(98, 34);
			this.Edit_button.TabIndex = 1;
			this.Edit_button.Text = "編集";
			this.Edit_button.UseVisualStyleBackColor = true;
			this.Edit_button.Click += new EventHandler(this.Edit_button_Click);
			this.Edit_button.DragDrop += new DragEventHandler(this.FileDragDrop);
			this.Edit_button.DragEnter += new DragEventHandler(this.FileDragEnter);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(240, 5);
			this.label1.Margin = new Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(45, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "Ver.2.10";
			// 
			// Form1
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(289, 82);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Edit_button);
			this.Controls.Add(this.New_button);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Margin = new Padding(2);
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "TravelScheduleへようこそ！";
			this.Activated += new EventHandler(this.Form1_Activated);
			this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
			this.DragDrop += new DragEventHandler(this.FileDragDrop);
			this.DragEnter += new DragEventHandler(this.FileDragEnter);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		//
		/// <summary>
		/// スタートフォーム
		/// </summary>
		public Form1()
		{
			InitializeComponent();
		}
		
		#region コントロールのクリック動作
		//
		/// <summary>
		/// 「新規作成」ボタンクリック時の動作
		/// </summary>
		private void New_button_Click(object sender, EventArgs e)
		{
			// An empty FilePath is what Form2_Load reads as new-file mode; clearing it also drops
			// any path left behind by a file that Check refused.
			Property.FileDir = Property.FilePath = "";
			Form2 form2 = new Form2();
			form2.Show();
			// The form is only hidden; Form2 goes back by creating a new Form1 instead of showing
			// this one again.
			this.Hide();
		}
		/// <summary>
		/// 「編集」ボタンクリック時の動作
		/// </summary>
		private void Edit_button_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog odf = new OpenFileDialog())
			{
				odf.Filter = "旅行行程ファイル(*.tsf)|*.tsf|すべてのファイル(*.*)|*.*";
				if (odf.ShowDialog() == DialogResult.OK)
				{
					Check(odf.FileName);
				}
			}
		}
		#endregion

		/// <summary>
		/// ファイルが正常か確認する
		/// </summary>
		private void Check(string file)
		{
			// Both paths are stored before the file is read, so they stay set even when the file
			// is refused, and Form2_Load relies on them when it is accepted.
			Property.FilePath = file;
			Property.FileDir = Path.GetDirectoryName(file);
			// A folder or a file that can't be read is left empty and refused like any other file.
			string filecontent = "";
			try
			{
				using (StreamReader sr = new StreamReader(file, Encoding.GetEncoding("shift_jis")))
				{
					filecontent = sr.ReadToEnd();
				}
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			// Only the literal "<tsf>" is looked for; no closing tag or structure is checked, so
			// any file containing it passes.
			Regex Serch_tsf = new Regex("<tsf>"); // tsfタグ
			Match match = Serch_tsf.Match(filecontent);
			if (match.Success)
			{
				Form2 form2 = new Form2();
				form2.Show();
				this.Hide();
			}
			else
			{
				MessageBox.Show("選択されたファイルは不正です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		#region ドラッグアンドドロップ関係の動作
		/// <summary>
		/// 「Form1_FormClosing」イベント
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			//ProcessCmdKeyやメインメニューを使用せずに、Alt-F4を有効にするための措置
			//ユーザーが閉じるとき（Application.Exitが閉じるときに再び呼ぶと終わらない）
			if (e.CloseReason == CloseReason.UserClosing)
			{
				Application.Exit();
			}
		}
		//
		/// <summary>
		/// 「FileDragDrop」イベント
		/// </summary>
		private void FileDragDrop(object sender, DragEventArgs e)
		{
			string[] file;
			// GetData gives null when the drop holds no file list, so nothing happens then; of
			// several dropped files only the first is checked.
			file = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			if (file != null && file.Length > 0)
			{
				Check(file[0]);
			}
		}
		//
		/// <summary>
		/// 「FileDragEnter」イベント
		/// </summary>
		private void FileDragEnter(object sender, DragEventArgs e)
		{
			// Every drag is accepted whatever its data; non-file drops are sorted out in
			// FileDragDrop.
			e.Effect = DragDropEffects.All;
		}
		
		#endregion
		//
		/// <summary>
		/// 「Form1_Activated」イベント
		/// </summary>
		private void Form1_Activated(object sender, EventArgs e)
		{
			// Activated fires each time the form gains focus, also when Check's error box closes, so
			// the path is cleared before Check to keep a later activation from opening it again.
			if (Program.file != "")
			{
				string file = Program.file;
				Program.file = "";
				Check(file);
			}

		}
		
	}
}
