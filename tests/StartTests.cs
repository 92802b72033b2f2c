using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TravelSchedule2;
using Xunit;

/// <summary>The start window and opening a trip file.</summary>
public class StartTests : Ui
{
    /// <summary>Program.Main with the file as its argument, then the start window activated.</summary>
    private static Form1 Start(string file)
    {
        Program.file = file;
        var form1 = new Form1();
        form1.Show();
        Activate(form1);
        return form1;
    }

    /// <summary>A window manager raises Activated; bare Xvfb has none.</summary>
    private static void Activate(Form1 form1)
    {
        typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form1, new object[] { EventArgs.Empty });
    }

    [Fact]
    public void StartedWithTripFileOpensItInEditMode()
    {
        Form1 form1 = Start(Write("京都旅行", "<tsf><title>京都旅行</title><day>土曜</day><newdate>a</newdate><update>b</update></tsf>\n"));

        Form2 form2 = Shown<Form2>();
        Assert.Equal("編集モード", form2.Text);
        Assert.Equal("京都旅行", Get<TextBox>(form2, "Travelname_textbox").Text);
        Assert.True(Get<RadioButton>(form2, "Sat_radioButton").Checked);
        Assert.True(Get<RadioButton>(form2, "No_radioButton").Checked);
        Assert.Equal("", Program.file);
        Assert.False(form1.Visible);
    }

    [Fact]
    public void FileWithoutTsfIsRefused()
    {
        Assert.Equal(new[] { "選択されたファイルは不正です。" }, Drop(Write("memo", "<cost></cost>\n")));
        Assert.Equal(new[] { "選択されたファイルは不正です。" }, Drop(Dir));
        Assert.False(IsShown<Form2>());

        Form1 form1 = null;
        // The start window is activated again while its error box closes.
        var again = new Timer { Interval = 1 };
        again.Tick += (s, e) =>
        {
            again.Dispose();
            Activate(Application.OpenForms.OfType<Form1>().Last());
        };
        Assert.Equal(new[] { "選択されたファイルは不正です。" }, Answer(DialogResult.OK, () =>
        {
            again.Start();
            form1 = Start(Write("memo", "hello\n"));
        }));
        Assert.False(IsShown<Form2>());
        Assert.True(form1.Visible);
    }
}
