using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TravelSchedule2;
using Xunit;

// The forms share Property and one message loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real forms as a person would: controls found by Name, buttons clicked, every
/// modal window the program opens answered from a timer inside its own loop.
/// </summary>
public abstract class Ui : IDisposable
{
    protected static readonly Encoding Sjis = Encoding.GetEncoding("shift_jis");
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "ts2-" + Guid.NewGuid().ToString("N"));

    protected Ui()
    {
        Directory.CreateDirectory(Dir);
        Property.FilePath = Property.FileDir = Program.file = "";
        Property.StayEdited = false;
    }

    public void Dispose()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            f.Dispose();
        }
        Application.DoEvents();
        Directory.Delete(Dir, true);
    }

    /// <summary>The newest visible form of the type.</summary>
    protected static T Shown<T>() where T : Form
    {
        return Application.OpenForms.OfType<T>().Last(f => f.Visible);
    }

    protected static bool IsShown<T>() where T : Form
    {
        return Application.OpenForms.OfType<T>().Any(f => f.Visible);
    }

    protected static T Get<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    protected static void Click(Form form, string name)
    {
        Get<Button>(form, name).PerformClick();
    }

    /// <summary>Calls a handler of the form's own, as its event would.</summary>
    protected static void Raise(Form form, string handler, object sender, EventArgs e)
    {
        form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new[] { sender, e });
    }

    /// <summary>
    /// Runs act, answers each message box it shows with answer and returns their texts; a stay
    /// dialog is handed to stay, which closes it.
    /// </summary>
    protected static List<string> Answer(DialogResult answer, Action act, Action<Form5> stay = null)
    {
        var texts = new List<string>();
        var timer = new Timer { Interval = 20 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    texts.Add((string)text.GetValue(f));
                    f.DialogResult = answer;
                }
                else if (f is Form5)
                {
                    stay((Form5)f);
                }
            }
        };
        timer.Start();
        try
        {
            act();
        }
        finally
        {
            timer.Dispose();
        }
        // Application.Exit leaves a quit message that would end the next modal loop at once.
        Application.DoEvents();
        return texts;
    }

    protected string Write(string name, string content)
    {
        string path = Path.Combine(Dir, name + ".tsf");
        File.WriteAllText(path, content, Sjis);
        return path;
    }

    protected static string Read(string path)
    {
        return File.ReadAllText(path, Sjis);
    }

    /// <summary>Opens a trip file the way Form1 does for a dropped file.</summary>
    protected static List<string> Drop(string path)
    {
        var form1 = new Form1();
        form1.Show();
        var data = new DataObject(DataFormats.FileDrop, new[] { path });
        return Answer(DialogResult.OK, () => Raise(form1, "FileDragDrop", form1, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All)));
    }

    /// <summary>A new trip through the start window and Form2 (平日), kept in Dir.</summary>
    protected Form NewTrip(string name, bool cost)
    {
        var form1 = new Form1();
        form1.Show();
        Click(form1, "New_button");
        Form2 form2 = Shown<Form2>();
        Get<TextBox>(form2, "Travelname_textbox").Text = name;
        Get<RadioButton>(form2, "weekday_radioButton").Checked = true;
        Get<RadioButton>(form2, cost ? "Yes_radioButton" : "No_radioButton").Checked = true;
        Get<TextBox>(form2, "textBox1").Text = Dir; // as 参照 sets it
        Click(form2, "Next_button");
        return cost ? (Form)Shown<Form3>() : Shown<Form4>();
    }

    /// <summary>Fills the leg boxes of Form4 and clicks the button (追加 or 選択位置に挿入).</summary>
    protected static List<string> Leg(Form4 form4, string button, string dep, string depTime, string arr, string arrTime)
    {
        Get<TextBox>(form4, "DepStaTextBox").Text = dep;
        Get<TextBox>(form4, "DepTimeTextBox").Text = depTime;
        Get<TextBox>(form4, "RouteTextBox").Text = "東海道線";
        Get<TextBox>(form4, "ForTextBox").Text = arr;
        Get<TextBox>(form4, "ArrStaTextBox").Text = arr;
        Get<TextBox>(form4, "ArrTimeTextBox").Text = arrTime;
        return Answer(DialogResult.OK, () => Click(form4, button));
    }

    protected static ListView Rows(Form4 form4)
    {
        return Get<ListView>(form4, "DatalistView");
    }

    protected static void Select(Form4 form4, int index)
    {
        ListViewItem item = Rows(form4).Items[index];
        item.Selected = item.Focused = true;
    }

    /// <summary>Column k of every row, '|'-joined; a missing column reads as empty.</summary>
    protected static string Column(Form4 form4, int k)
    {
        return string.Join("|", Rows(form4).Items.Cast<ListViewItem>().Select(i => i.SubItems.Count > k ? i.SubItems[k].Text : ""));
    }

    /// <summary>Exports and returns the text file's lines.</summary>
    protected string[] Export(Form4 form4, string title)
    {
        Assert.Equal(new[] { "テキストファイルに出力しました。" }, Answer(DialogResult.OK, () => Click(form4, "OutputButton")));
        return File.ReadAllLines(Path.Combine(Dir, title + ".txt"), Sjis);
    }
}
