using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TravelSchedule2;
using Xunit;

/// <summary>The trip settings.</summary>
public class Form2Tests : Ui
{
    [Fact]
    public void NewTripWritesHeaderAndOpensSchedule()
    {
        Assert.IsType<Form4>(NewTrip("箱根", false));

        string path = Path.Combine(Dir, "箱根.tsf");
        // FilePath may use backslashes, so it is normalised before comparing.
        Assert.Equal(path, Property.FilePath.Replace('\\', '/'));
        // A new file holds only the header, as one line ending in "\n".
        Assert.Matches(new Regex("^<tsf><title>箱根</title><day>平日</day><newdate>.+</newdate><update>.+</update></tsf>\n$"), Read(path));
    }

    [Fact]
    public void NextNeedsNameDayAndCostAndRefusesBadName()
    {
        var form1 = new Form1();
        form1.Show();
        Click(form1, "New_button");
        Form2 form2 = Shown<Form2>();
        Button next = Get<Button>(form2, "Next_button");
        // "/" is not allowed in a file name, yet Next still enables; the name is refused only on
        // click.
        Get<TextBox>(form2, "Travelname_textbox").Text = "a/b";
        Get<RadioButton>(form2, "Yes_radioButton").Checked = true;
        Assert.False(next.Enabled);
        Get<RadioButton>(form2, "Sun_radioButton").Checked = true;
        Assert.True(next.Enabled);

        Get<TextBox>(form2, "textBox1").Text = Dir;
        Assert.Equal(new[] { "旅の名前にファイル名に使用できない文字列が含まれています。内容を確認して下さい。" }, Answer(DialogResult.OK, () => next.PerformClick()));
        // A refused name creates no file.
        Assert.Empty(Directory.GetFiles(Dir));
        Assert.True(form2.Visible);

        string other = Write("箱根", "<tsf><title>箱根</title><day>平日</day><newdate>a</newdate><update>b</update></tsf>\n<schedule></schedule>\n");
        Get<TextBox>(form2, "Travelname_textbox").Text = "箱根";
        Assert.Equal(new[] { "保存場所に同じ名前のファイルが既に存在します。旅の名前を変更して下さい。" }, Answer(DialogResult.OK, () => next.PerformClick()));
        Assert.Equal("<tsf><title>箱根</title><day>平日</day><newdate>a</newdate><update>b</update></tsf>\n<schedule></schedule>\n", Read(other));
        // Refusing an existing name leaves FilePath empty and the other file untouched.
        Assert.Equal("", Property.FilePath);
        Assert.True(form2.Visible);
    }

    [Fact]
    public void EditRenamesFileAndKeepsCreationDate()
    {
        // The header is not the first line here; the rename keeps line order and the creation
        // date.
        string old = Write("旧", "<schedule></schedule>\n<tsf><title>旧</title><day>日祝</day><newdate>2020/01/01</newdate><update>x</update></tsf>\n");
        Drop(old);
        Form2 form2 = Shown<Form2>();
        string other = Write("他", "<tsf><title>他</title></tsf>\n");
        Get<TextBox>(form2, "Travelname_textbox").Text = "他";
        // Renaming onto an existing file fails, and both files stay as they were.
        Assert.Equal(new[] { "旅の名前を変更できませんでした。保存場所に同じ名前のファイルが既に存在しないか確認して下さい。" }, Answer(DialogResult.OK, () => Click(form2, "Next_button")));
        Assert.Equal("<tsf><title>他</title></tsf>\n", Read(other));
        Assert.True(File.Exists(old));
        Get<TextBox>(form2, "Travelname_textbox").Text = "新";
        Click(form2, "Next_button");

        Assert.False(File.Exists(old));
        string content = Read(Path.Combine(Dir, "新.tsf"));
        Assert.Matches(new Regex("^<schedule></schedule>\n<tsf><title>新</title><day>日祝</day><newdate>2020/01/01</newdate><update>.+</update></tsf>\n$"), content);
    }

    [Fact]
    public void NoOnTripWithCostsAsksThenRemovesThem()
    {
        string path = Write("費用", "<tsf><title>費用</title><day>平日</day><newdate>a</newdate><update>b</update></tsf>\n<cost><p>乗車券,100</p></cost>\n");
        Drop(path);
        Form2 form2 = Shown<Form2>();
        // A file with a cost block opens with Yes checked.
        Assert.True(Get<RadioButton>(form2, "Yes_radioButton").Checked);
        Get<RadioButton>(form2, "No_radioButton").Checked = true;

        var asked = Answer(DialogResult.Yes, () => Click(form2, "Next_button"));

        Assert.StartsWith("作業中のファイルには既に費用の欄が作成されてますが", Assert.Single(asked));
        Assert.DoesNotContain("<cost>", Read(path));
        Assert.True(IsShown<Form4>());
    }

    [Fact]
    public void LeavingAsksOnlyWhenChanged()
    {
        Drop(Write("旅", "<tsf><title>旅</title><day>平日</day><newdate>a</newdate><update>b</update></tsf>\n"));
        Form2 form2 = Shown<Form2>();
        // Nothing changed, so it returns without asking.
        Assert.Empty(Answer(DialogResult.No, () => Click(form2, "Return_button")));
        Assert.True(IsShown<Form1>());

        Drop(Property.FilePath);
        form2 = Shown<Form2>();
        Get<TextBox>(form2, "Travelname_textbox").Text = "旅2";
        Assert.Equal(new[] { "前の画面に戻ります。この画面での操作は反映されません" }, Answer(DialogResult.No, () => Click(form2, "Return_button")));
        Assert.True(form2.Visible);
        // Answering No to the exit question keeps the form open.
        Assert.Equal(new[] { "TravelSchedule2を終了します。" }, Answer(DialogResult.No, form2.Close));
        Assert.True(form2.Visible);
        Assert.Equal(new[] { "TravelSchedule2を終了します。" }, Answer(DialogResult.Yes, form2.Close));
        Assert.Empty(Application.OpenForms);
    }
}
