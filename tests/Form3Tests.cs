/*
 * Drives Form3 through the shared Ui helpers. One test creates a trip with costs and checks the
 * saved cost line and the exported text. The other opens a file that already has costs and checks
 * listing, input rules, deletion, saving and going back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TravelSchedule2;
using Xunit;

/// <summary>The costs.</summary>
public class Form3Tests : Ui
{
    /// <summary>
    /// Add_button is enabled by the TextChanged of both boxes, so the click only adds a row when
    /// both strings are non-empty.
    /// </summary>
    private static void AddCost(Form3 form3, string ticket, string price)
    {
        Get<TextBox>(form3, "Ticket_textBox").Text = ticket;
        Get<TextBox>(form3, "Price_textBox").Text = price;
        Click(form3, "Add_button");
    }

    [Fact]
    public void CostsAreWrittenAndExportedWithTheirTotal()
    {
        var form3 = (Form3)NewTrip("信州", true);
        AddCost(form3, "東京→松本", "6620");
        AddCost(form3, "特急券", "3380");
        Click(form3, "Next_button");

        Assert.EndsWith("\n<cost><p>東京→松本,6620</p><p>特急券,3380</p></cost>\n", Read(Path.Combine(Dir, "信州.tsf")));
        string[] text = Export(Shown<Form4>(), "信州");
        Assert.Equal("信州【平日】", text[0]);
        Assert.Equal("～費用～", text[1]);
        // "東京→松本" is 10 bytes in Shift_JIS plus 30 spaces, and "特急券" is 6 bytes plus 34, so both
        // prices start at byte 40.
        Assert.Equal("東京→松本" + new string(' ', 30) + "6620円", text[2]);
        Assert.Equal("特急券" + new string(' ', 34) + "3380円", text[3]);
        // The total line shows 6620 + 3380 = 10000.
        Assert.Contains("  10000円", text[4]);
    }

    [Fact]
    public void ReopenedListsStoredCostsAndAddNeedsAPrice()
    {
        Property.FilePath = Write("信州", "<tsf><title>信州</title><day>平日</day><newdate>a</newdate><update>b</update></tsf>\n<cost><p>東京→松本,6620</p><p>特急券,3380</p></cost>\n");
        var form3 = new Form3();
        form3.Show();
        var list = Get<ListView>(form3, "Cost_listView");
        Assert.Equal(new[] { "東京→松本 6620", "特急券 3380" }, list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));

        TextBox price = Get<TextBox>(form3, "Price_textBox");
        Get<TextBox>(form3, "Ticket_textBox").Text = "指定席";
        // Only the ticket is filled, so Add stays disabled.
        Assert.False(Get<Button>(form3, "Add_button").Enabled);
        var letter = new KeyPressEventArgs('a');
        Raise(form3, "Price_textBox_KeyPress", price, letter);
        Assert.True(letter.Handled);

        list.Items[0].Selected = true;
        Click(form3, "Del_button");
        Click(form3, "Next_button");
        Assert.EndsWith("\n<cost><p>特急券,3380</p></cost>\n", Read(Property.FilePath));
        Shown<Form4>().Hide();
        form3.Show();
        Click(form3, "Return_button");
        Assert.Equal("編集モード", Shown<Form2>().Text);
    }
}
