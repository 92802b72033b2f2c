/*
 * A modal dialog for one stay (station, lodging and phone number), exchanged with the caller only
 * through Property. On Load, StayEdited decides whether all three boxes are filled from StayData
 * or only the station is prefilled from StayStation. OK writes StayData and StayStation and sets
 * StayEdited true, and Cancel sets it false. Closing the window any other way leaves StayEdited as
 * it was.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TravelSchedule2
{
	/// <summary>
	/// 宿泊入力フォーム
	/// </summary>
	public class Form5 : Form
	{
		#region デザイナ作成コード

		private System.ComponentModel.IContainer components;
		private Label label1;
		private Label label2;
		private Label label3;
		private TextBox Station_textBox;
		private TextBox Stay_textBox;
		private TextBox Tel_textBox;
		private Button OK_button;
		private Button Cancel_button;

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
			this.label3 = new Label();
			this.Station_textBox = new TextBox();
			this.Stay_textBox = new TextBox();
			this.Tel_textBox = new TextBox();
			this.OK_button = new Button();
			this.Cancel_button = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new Size(17, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "駅";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 40);
			this.label2.Name = "label2";
			this.label2.Size = new Size(41, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "宿泊先";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 65);
			this.label3.Name = "label3";
			this.label3.Size = new Size(24, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "TEL";
			// 
			// Station_textBox
			// 
			this.Station_textBox.Location = new Point(65, 12);
			this.Station_textBox.Name = "Station_textBox";
			this.Station_textBox.Size = new Size(150, 19);
			this.Station_textBox.TabIndex = 1;
			// 
			// Stay_textBox
			// 
			this.Stay_textBox.Location = new Point(65, 37);
			this.Stay_textBox.Name = "Stay_textBox";
			this.Stay_textBox.Size = new Size(150, 19);
			this.Stay_textBox.TabIndex = 3;
			// 
			// Tel_textBox
			// 
			this.Tel_textBox.Location = new Point(65, 62);
			this.Tel_textBox.Name = "Tel_textBox";
			this.Tel_textBox.Size = new Size(150, 19);
			this.Tel_textBox.TabIndex = 5;
			// 
			// OK_button
			// 
			this.OK_button.Location = new Point(65, 95);
			this.OK_button.Name = "OK_button";
			this.OK_button.Size = new Size(70, 24);
			this.OK_button.TabIndex = 6;
			this.OK_button.Text = "OK";
			this.OK_button.UseVisualStyleBackColor = true;
			this.OK_button.Click += new EventHandler(this.OK_button_Click);
			// 
			// Cancel_button
			// 
			this.Cancel_button.Location = new Point(145, 95);
			this.Cancel_button.Name = "Cancel_button";
			this.Cancel_button.Size = new Size(70, 24);
			this.Cancel_button.TabIndex = 7;
			this.Cancel_button.Text = "キャンセル";
			this.Cancel_button.UseVisualStyleBackColor = true;
			this.Cancel_button.Click += new EventHandler(this.Cancel_button_Click);
			// 
			// Form5
			// 
			this.AcceptButton = this.OK_button;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.Cancel_button;
			this.ClientSize = new Size(230, 130);
			this.Controls.Add(this.Cancel_button);
			this.Controls.Add(this.OK_button);
			this.Controls.Add(this.Tel_textBox);
			this.Controls.Add(this.Stay_textBox);
			this.Controls.Add(this.Station_textBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form5";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "宿泊入力";
			this.Load += new EventHandler(this.Form5_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// 宿泊入力フォーム
		/// </summary>
		public Form5()
		{
			InitializeComponent();
		}

		#region コントロールの動作
		/// <summary>
		/// 「Form5_Load」イベント
		/// </summary>
		private void Form5_Load(object sender, EventArgs e)
		{
			// StayEditedがtrueなら既存の宿泊情報の編集
			if (Property.StayEdited)
			{
				// StayData must hold at least three entries here: index 0 is the station, 1 the
				// lodging and 2 the phone.
				Station_textBox.Text = Property.StayData[0];
				Stay_textBox.Text = Property.StayData[1];
				Tel_textBox.Text = Property.StayData[2];
			}
			else
			{
				Station_textBox.Text = Property.StayStation;
			}
		}
		/// <summary>
		/// 「OK」ボタンクリック時の動作
		/// </summary>
		private void OK_button_Click(object sender, EventArgs e)
		{
			Property.StayData = new string[3] { Station_textBox.Text, Stay_textBox.Text, Tel_textBox.Text };
			Property.StayStation = Station_textBox.Text;
			Property.StayEdited = true;
			Close();
		}
		/// <summary>
		/// 「キャンセル」ボタンクリック時の動作
		/// </summary>
		private void Cancel_button_Click(object sender, EventArgs e)
		{
			Property.StayEdited = false;
			Close();
		}
		#endregion
	}
}
