/*
 * Drives Form4, the schedule editor, and the Form5 stay dialog through the Ui helpers. Each test
 * builds a trip with NewTrip or writes a file with Open, then adds, inserts, edits or deletes
 * rows. Message boxes and stay dialogs are answered through Answer, and the tests check the list
 * columns, the saved file or the exported text. Column 8 holds a leg's minutes and column 9 the
 * minutes waited before the next leg.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TravelSchedule2;
using Xunit;

/// <summary>The schedule, its stays, saving, export and leaving.</summary>
public class Form4Tests : Ui
{
    private const string Header = "<tsf><title>旅</title><day>土曜</day><newdate>2024/05/01 9:00:00</newdate><update>2024/05/02 10:00:00</update></tsf>\n";
    /// <summary>
    /// There are four rows, the second of which is a stay row. The third row starts at "800", which
    /// still counts as 8:00, giving 120 minutes to 1000.
    /// </summary>
    private const string Schedule = "<schedule><p>東京,0900,東海道線,名古屋,普通,－－,名古屋,1030</p><p>【宿泊】,,名古屋,,,ホテル,052,</p><p>名古屋,800,中央線,松本,特急,しなの,松本,1000</p><p>松本,1030,篠ノ井線,長野,普通,－－,長野,1120</p></schedule>\n";

    private Form4 Open(string content)
    {
        // Both paths are set before the form is created and shown, so it works on this file in
        // Dir.
        Property.FilePath = Write("旅", content);
        Property.FileDir = Dir;
        var form4 = new Form4();
        form4.Show();
        return form4;
    }

    private static void Stay(Form5 form5, string name, string button)
    {
        Get<TextBox>(form5, "Stay_textBox").Text = name;
        Click(form5, button);
    }

    [Fact]
    public void AddCarriesArrivalOnAndEditRecomputesMinutes()
    {
        var form4 = (Form4)NewTrip("旅", false);
        Leg(form4, "AddButton", "東京", "0900", "名古屋", "1030");
        Assert.Equal("名古屋", Get<TextBox>(form4, "DepStaTextBox").Text);
        Leg(form4, "AddButton", "名古屋", "1045", "大阪", "1200");
        // 0900→1030 is 90 minutes and 1045→1200 is 75. The 15 in column 9 is the wait from 1030 to
        // 1045, and the last row has no wait.
        Assert.Equal("90|75", Column(form4, 8));
        Assert.Equal("15|", Column(form4, 9));

        Select(form4, 1);
        Click(form4, "EditButton");
        Assert.Equal("完了", Get<Button>(form4, "AddButton").Text);
        Assert.Equal("1045", Get<TextBox>(form4, "DepTimeTextBox").Text);
        Get<TextBox>(form4, "DepTimeTextBox").Text = "2500";
        // 2500 is refused with one message box. The rows stay as they were, and the button stays
        // usable for another try.
        Assert.Equal(new[] { "出発時間の値が不正です。" }, Answer(DialogResult.OK, () => Click(form4, "AddButton")));
        Assert.Equal("名古屋|大阪", Column(form4, 6));
        Assert.True(Get<Button>(form4, "AddButton").Enabled);
        Get<TextBox>(form4, "DepTimeTextBox").Text = "1100";
        Click(form4, "AddButton");
        Assert.Equal("名古屋|大阪", Column(form4, 6));
        // With departure 1100, the leg is 60 minutes and the wait from 1030 grows to 30.
        Assert.Equal("90|60", Column(form4, 8));
        Assert.Equal("30|", Column(form4, 9));
    }

    [Fact]
    public void MinutesCountAcrossMidnight()
    {
        var form4 = (Form4)NewTrip("夜行", false);
        Leg(form4, "AddButton", "東京", "2350", "横浜", "0010");
        Leg(form4, "AddButton", "横浜", "0030", "大船", "0045");
        // 2350→0010 counts as 20 minutes across midnight, and the wait from 0010 to 0030 is also
        // 20.
        Assert.Equal("20|15", Column(form4, 8));
        Assert.Equal("20|", Column(form4, 9));
    }

    [Fact]
    public void InsertRefusesImpossibleTimesAndGoesBeforeSelection()
    {
        var form4 = (Form4)NewTrip("旅", false);
        Leg(form4, "AddButton", "東京", "0900", "名古屋", "1030");
        Leg(form4, "AddButton", "名古屋", "1045", "大阪", "1200");
        Select(form4, 1);
        // Hour 25, minute 60 and hour 24 are all refused, whether inserting or adding, and no row
        // is added.
        Assert.Equal(new[] { "出発時間の値が不正です。" }, Leg(form4, "InsertButton", "名古屋", "2500", "岐阜", "1100"));
        Assert.Equal(new[] { "到着時刻の値が不正です。" }, Leg(form4, "InsertButton", "名古屋", "1035", "岐阜", "0960"));
        Assert.Equal(new[] { "出発時間の値が不正です。" }, Leg(form4, "AddButton", "大阪", "2400", "神戸", "1230"));
        Assert.Equal(new[] { "到着時刻の値が不正です。" }, Leg(form4, "AddButton", "大阪", "1210", "神戸", "1260"));
        Assert.Equal(2, Rows(form4).Items.Count);

        // The new leg goes before the selected row, so the waits become 1030→1035 = 5 and
        // 1040→1045 = 5.
        Assert.Empty(Leg(form4, "InsertButton", "名古屋", "1035", "岐阜", "1040"));
        Assert.Equal("名古屋|岐阜|大阪", Column(form4, 6));
        Assert.Equal("5|5|", Column(form4, 9));
    }

    [Fact]
    public void LongNamesTurnRedAndTimesTakeDigitsOnly()
    {
        var form4 = (Form4)NewTrip("旅", false);
        foreach (string box in new[] { "DepStaTextBox", "RouteTextBox", "TrainNaneTextBox" })
        {
            TextBox name = Get<TextBox>(form4, box);
            // For each of the three name boxes, an eight-character name turns the box red on
            // validation and a three-character one restores the window colour.
            name.Text = "新大阪駅前停留所";
            Raise(form4, "InputValidating", name, new CancelEventArgs());
            Assert.Equal(Color.Red, name.BackColor);
            name.Text = "新大阪";
            Raise(form4, "InputValidating", name, new CancelEventArgs());
            Assert.Equal(SystemColors.Window, name.BackColor);
        }
        var letter = new KeyPressEventArgs('a');
        var digit = new KeyPressEventArgs('7');
        Raise(form4, "InputTimeCheck", Get<TextBox>(form4, "DepTimeTextBox"), letter);
        Raise(form4, "InputTimeCheck", Get<TextBox>(form4, "DepTimeTextBox"), digit);
        Assert.True(letter.Handled);
        Assert.False(digit.Handled);
    }

    [Fact]
    public void ScheduleLoadsWithMinutesAndDates()
    {
        var form4 = Open(Header + Schedule);
        Assert.Equal("東京|【宿泊】|名古屋|松本", Column(form4, 0));
        Assert.Equal("90||120|50", Column(form4, 8));
        Assert.Equal("||30|", Column(form4, 9));
        Assert.Equal("このファイルの作成日時：2024/05/01 9:00:00 更新日時：2024/05/02 10:00:00", Get<Label>(form4, "StatusLabel").Text);
    }

    [Fact]
    public void StayGoesAfterSelectedLegAndIsSaved()
    {
        var form4 = (Form4)NewTrip("旅", false);
        Leg(form4, "AddButton", "東京", "0900", "名古屋", "1030");
        Leg(form4, "AddButton", "名古屋", "1045", "大阪", "1200");
        Select(form4, 0);
        Answer(DialogResult.OK, () => Click(form4, "StayButton"), f => Stay(f, "ホテル", "Cancel_button"));
        Assert.Equal(2, Rows(form4).Items.Count);

        string station = null;
        Answer(DialogResult.OK, () => Click(form4, "StayButton"), f =>
        {
            station = Get<TextBox>(f, "Station_textBox").Text;
            Get<TextBox>(f, "Tel_textBox").Text = "052-1234";
            Stay(f, "ホテル", "OK_button");
        });
        // Form5 opens with the arrival station of the selected row. Cancel inserts nothing, and OK
        // places the stay row right after the selected row.
        Assert.Equal("名古屋", station);
        Assert.Equal("東京|【宿泊】|名古屋", Column(form4, 0));
        Click(form4, "SaveButton");
        // A stay row is saved as 【宿泊】, empty, station, two empties, lodging, phone and an empty
        // last field.
        Assert.Contains("<p>東京,0900,東海道線,名古屋,普通,－－,名古屋,1030</p><p>【宿泊】,,名古屋,,,ホテル,052-1234,</p><p>名古屋,", Read(Property.FilePath));
    }

    [Fact]
    public void StayIsEditedInForm5AndCancelChangesNothing()
    {
        var form4 = Open(Header + Schedule);
        Select(form4, 1);
        string shown = null;
        Answer(DialogResult.OK, () => Click(form4, "EditButton"), f =>
        {
            shown = Get<TextBox>(f, "Station_textBox").Text + " " + Get<TextBox>(f, "Stay_textBox").Text + " " + Get<TextBox>(f, "Tel_textBox").Text;
            Stay(f, "旅館", "OK_button");
        });
        // Editing a stay row opens Form5 filled from that row's station, lodging and phone. OK
        // replaces the lodging in column 5, and Cancel leaves it.
        Assert.Equal("名古屋 ホテル 052", shown);
        Assert.Equal("東京|【宿泊】|名古屋|松本", Column(form4, 0));
        Assert.Equal("旅館", Rows(form4).Items[1].SubItems[5].Text);

        Select(form4, 1);
        Answer(DialogResult.OK, () => Click(form4, "EditButton"), f => Stay(f, "民宿", "Cancel_button"));
        Assert.Equal("旅館", Rows(form4).Items[1].SubItems[5].Text);
    }

    [Fact]
    public void StayOrLastRowLeavesTransferEmpty()
    {
        var form4 = (Form4)NewTrip("一泊", false);
        Leg(form4, "AddButton", "東京", "0900", "名古屋", "1030");
        Assert.Equal("東京        0900  東海道線    名古屋      普通  －－            名古屋      1030   90     ", Export(form4, "一泊")[2]);

        Leg(form4, "AddButton", "名古屋", "1045", "松本", "1300");
        Select(form4, 1);
        Assert.Equal(new[] { "選択中の行を削除します。よろしいですか？" }, Answer(DialogResult.No, () => Click(form4, "DelButton")));
        Assert.Equal("15|", Column(form4, 9));
        Answer(DialogResult.Yes, () => Click(form4, "DelButton"));
        // The first Delete, answered No, kept the wait at 15. Once the second row is deleted, the
        // remaining row is last, so its wait is empty.
        Assert.Equal("", Column(form4, 9));

        Leg(form4, "AddButton", "名古屋", "1045", "松本", "1300");
        Select(form4, 0);
        Answer(DialogResult.OK, () => Click(form4, "StayButton"), f => Stay(f, "ホテル", "OK_button"));
        // A stay after row 0 empties the wait of the row before it, of the stay row itself and of
        // the last row.
        Assert.Equal("||", Column(form4, 9));
        string[] text = Export(form4, "一泊");
        Assert.EndsWith("1030   90     ", text[2]);
        string stay = "～～名古屋駅周辺にて宿泊(宿泊先：ホテル  TEL：)～～";
        // The stay line is centred in 88 Shift_JIS bytes, with (88 − bytes) / 2 spaces, rounded
        // down, on each side.
        string pad = new string(' ', (88 - Sjis.GetByteCount(stay)) / 2);
        Assert.Equal(pad + stay + pad, text[4]);
    }

    [Fact]
    public void SaveReplacesTheScheduleLine()
    {
        var form4 = Open(Header + Schedule + "<cost></cost>\n");
        Select(form4, 3);
        Answer(DialogResult.Yes, () => Click(form4, "DelButton"));
        Click(form4, "SaveButton");
        // Saving removes the old schedule line and appends the new one at the end, so the cost
        // line now comes before it.
        Assert.Equal(Header + "<cost></cost>\n" + Schedule.Replace("<p>松本,1030,篠ノ井線,長野,普通,－－,長野,1120</p>", ""), Read(Property.FilePath));
    }

    [Fact]
    public void ReturnGoesToCostsOrSettingsAskingWhenChanged()
    {
        Open(Header + "<cost></cost>\n");
        // An unchanged file with a cost section goes back to Form3 without asking.
        Assert.Empty(Answer(DialogResult.No, () => Click(Shown<Form4>(), "ReturnButton")));
        Assert.True(IsShown<Form3>());
        Shown<Form3>().Hide();

        var form4 = Open(Header);
        Leg(form4, "AddButton", "東京", "0900", "名古屋", "1030");
        // After a change, returning asks whether to save. Cancel stays on Form4, and No opens
        // Form2 in edit mode and leaves the file as written.
        Assert.Equal(new[] { "内容が変更されています。変更を保存しますか？" }, Answer(DialogResult.Cancel, () => Click(form4, "ReturnButton")));
        Assert.True(form4.Visible);
        Answer(DialogResult.No, () => Click(form4, "ReturnButton"));
        Assert.Equal("編集モード", Shown<Form2>().Text);
        Assert.Equal(Header, Read(Property.FilePath));
    }

    [Fact]
    public void ClosingAsksToSaveThenEnds()
    {
        var form4 = Open(Header);
        Leg(form4, "AddButton", "東京", "0900", "名古屋", "1030");
        // One message box appears each time. Cancel keeps the form open, and Yes saves, closes
        // every form and leaves the schedule line at the end of the file.
        Assert.Single(Answer(DialogResult.Cancel, form4.Close));
        Assert.True(form4.Visible);
        Assert.Single(Answer(DialogResult.Yes, form4.Close));
        Assert.Empty(Application.OpenForms);
        Assert.Matches(new Regex("<schedule><p>東京,0900,.*</p></schedule>\n$"), Read(Property.FilePath));
    }
}
