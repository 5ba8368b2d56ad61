/*
 * Each test drives Form1 through its own click and menu handlers, using the App helpers, and
 * checks the legend arrays, the window title, the unsaved-changes flag and the pixels of the key
 * picture. Legends are first made through the editor, then saved, converted, reopened, copied,
 * pasted or cleared. Modal prompts are answered by App.Answer, so the save and exit paths run
 * without a user. Key rectangles are looked up by cid, while panellabels is indexed from zero, so
 * cid 5 pairs with legend index 4.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using LegendWorks;

public class FileTests {
    /// <summary>
    /// The picture's colour where no legend is drawn; App.Not(Background) counts every pixel that a
    /// legend changed.
    /// </summary>
    static readonly Color Background = Color.FromArgb(0xd8, 0xd8, 0xd8);

    /// <summary>
    /// Each call gives a fresh name in the temp folder, so tests that run at the same time never
    /// share a file.
    /// </summary>
    static string TempLgd () {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lgd");
    }

    [Fact]
    public void Save_WritesThePidAndEachLegendsFields_ToTheDesignsFile () {
        Program p = App.Start();
        Form1 f = p.form1;
        string file = TempLgd();
        App.MakeLegend(p, 2, 0, new Font("Liberation Sans", 9.5f, FontStyle.Bold), Color.FromArgb(10, 20, 30), "Ctrl", "Alt");
        App.Set(f, "legendfilename", file);

        App.Call(f, "savetoolStripButton_Click", f, EventArgs.Empty);

        string[] lines = File.ReadAllLines(file);
        // The PID line must come first, because reading a file without it is refused, as the end
        // of the next test shows.
        Assert.Equal("PID=1029", lines[0]);
        Assert.Contains("2_ButtonName=Button 3", lines);
        Assert.Contains("2_Text1Text=Ctrl", lines);
        Assert.Contains("2_Text2Text=Alt", lines);
        Assert.Contains("2_Text1Color=10,30,20", lines);
        // The font is written as family, size and style number, where Bold is 1 in the FontStyle
        // enum.
        Assert.Contains("2_Text1Font=Liberation Sans,9.5,1", lines);
        Assert.Contains("2_KeyName=Standard Single", lines);
        Assert.Contains("2_BkgColor=", lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("0_") || l.StartsWith("1_"));
        // A save resets the unsaved-changes flag, disables the save button and puts the file name
        // into the title.
        Assert.False(f.changes);
        Assert.False(f.savetoolStripButton.Enabled);
        Assert.Equal(Path.GetFileName(file) + " - LegendWorks", f.Text);

        // Converting writes a sibling file named after the design with "_StandardSingles.lgd",
        // with its own PID, and with the converted legend numbered from 0.
        App.Call(f, "ConverttoolStripMenuItem_Click", f, EventArgs.Empty);

        string singles = Path.ChangeExtension(file, null) + "_StandardSingles.lgd";
        Assert.Equal(new[] { "PID=9998", "0_ButtonName=Button 3", "0_Text1Text=Ctrl" }, File.ReadAllLines(singles).Take(3));
        File.Delete(singles);
        File.Delete(file);
    }

    [Fact]
    public void Open_BringsBackTheSameLegendsAndPicture_New_ClearsThem () {
        Program p = App.Start();
        Form1 f = p.form1;
        string file = TempLgd();
        var font = new Font("Liberation Serif", 12, FontStyle.Italic);
        App.MakeLegend(p, 0, 0, font, Color.Red, "Save", "me");
        App.MakeLegend(p, 6, 1, new Font("Liberation Sans", 10), Color.Blue, "Wide");
        App.MakeLegend(p, 2, 4, new Font("Liberation Sans", 10), Color.Blue, "Small");
        f.panellabels[0].bkgcolor[0] = Color.FromArgb(200, 220, 240);
        f.ShowLegends();
        byte[] picture = App.Pixels(f.pictureBox1.Image);
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // Saving under a culture that writes decimal commas, then reading under the test's own
        // culture, shows that sizes such as 33.0 and the font size come back unchanged.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE"); // a decimal comma
        try {
            f.SaveLegendFile(file);
        }
        finally {
            Thread.CurrentThread.CurrentCulture = culture;
        }

        // A new Program reads the file, so nothing can carry over from the form that saved it.
        p = App.Start();
        f = p.form1;
        App.Call(f, "ReadLegendFile", file);

        Assert.Equal(Path.GetFileName(file) + " - LegendWorks", f.Text);
        Assert.Equal("1029", f.MyCoordsTable[0].pid);
        Assert.Equal(new[] { "Save", "me" }, new[] { f.panellabels[0].lines[0, 0], f.panellabels[0].lines[1, 0] });
        Assert.Equal(font, f.panellabels[0].fonts[0, 0]);
        Assert.Equal(Color.Red.ToArgb(), f.panellabels[0].textcolors[0, 0].ToArgb());
        Assert.Equal(Color.FromArgb(200, 220, 240).ToArgb(), f.panellabels[0].bkgcolor[0].ToArgb());
        // A background never set stays Transparent after the round trip, unlike key 0's set
        // colour.
        Assert.Equal(Color.Transparent, f.panellabels[0].bkgcolor[6]);
        Assert.Equal("Wide", f.panellabels[0].lines[0, 6]);
        Assert.Equal(Color.Blue.ToArgb(), f.panellabels[0].textcolors[0, 6].ToArgb());
        Assert.Equal("Standard Wide", f.panellabels[0].keyname[6]);
        Assert.Equal(33.0, f.panellabels[0].keywidth[6]);
        // Size index 4 chosen for key 2 gives it a width of 11.5 once read back.
        Assert.Equal(11.5, f.panellabels[0].keywidth[2]);
        // Key 13, covered by the wide key 7, is given no legend of its own.
        Assert.False(f.panellabels[0].labelexisits[12]);
        // The redrawn picture must equal, pixel for pixel, the one drawn before saving.
        Assert.Equal(picture, App.Pixels(f.pictureBox1.Image));

        App.Call(f, "newtoolStripButton_Click", f, EventArgs.Empty);

        Assert.DoesNotContain(true, f.panellabels[0].labelexisits);
        Assert.Equal("Untitled.lgd - LegendWorks", f.Text);
        Assert.Equal(0, App.Count(f.pictureBox1.Image, App.KeyRect(f, 1), App.Not(Background)));

        // a file with no PID is refused, and left free to write again
        File.WriteAllText(file, "0_Text1Text=Home");
        App.Answer(() => App.Call(f, "ReadLegendFile", file), "OK");
        // Writing the file again succeeds only if the refused read let go of it.
        File.WriteAllText(file, "PID=1029");
        File.Delete(file);
    }

    [Fact]
    public void KeyMenu_CopyThenPasteCopiesEveryField_ClearEmptiesTheKey () {
        Program p = App.Start();
        Form1 f = p.form1;
        App.MakeLegend(p, 0, 0, new Font("Liberation Mono", 7), Color.Green, "One", "Two", "Three");
        Form1.PANEL_LABELS l = f.panellabels[0];
        l.bkgcolor[0] = Color.Pink;
        l.bordercolor[0] = Color.Navy;
        l.penwidth[0] = 3;
        l.alignments[2, 0] = ContentAlignment.BottomLeft;
        l.numlines[0] = 2;
        l.coverage[0] = 40;
        l.square[0] = true;
        l.stretch[0] = false;
        l.applyimage[0] = false;
        l.imagepath[0] = "picture.png";
        l.keycolor[0] = 3;
        // A right-click at a key's centre picks that key for the context menu; pasting before
        // anything is copied adds no legend.
        App.Mouse(f, "pictureBox1_MouseDown", App.KeyCentre(f, 5), MouseButtons.Right);
        App.Call(f, "pasteToolStripMenuItem_Click", f, EventArgs.Empty); // nothing copied yet
        Assert.False(l.labelexisits[4]);

        App.Mouse(f, "pictureBox1_MouseDown", App.KeyCentre(f, 1), MouseButtons.Right);
        App.Call(f, "copyLegendToolStripMenuItem_Click", f, EventArgs.Empty);
        App.Mouse(f, "pictureBox1_MouseDown", App.KeyCentre(f, 5), MouseButtons.Right);
        App.Call(f, "pasteToolStripMenuItem_Click", f, EventArgs.Empty);

        Assert.True(l.labelexisits[4]);
        // Every PANEL_LABELS field is an array indexed by key, so each value at index 0 is
        // compared with index 4, and two-dimensional fields are compared over their first three
        // rows.
        foreach (var field in typeof(Form1.PANEL_LABELS).GetFields()) {
            var values = (Array)field.GetValue(l);
            // These two fields belong to the key position rather than to the legend, so they are
            // not copied.
            if (field.Name == "buttonname" || field.Name == "defaultkeyname")
                continue;
            if (values.Rank == 1)
                Assert.True(Equals(values.GetValue(0), values.GetValue(4)), field.Name);
            else
                for (int j = 0; j < 3; j++)
                    Assert.True(Equals(values.GetValue(j, 0), values.GetValue(j, 4)), field.Name);
        }
        Assert.Equal("Button 5", l.buttonname[4]);
        // The pasted pink background must fill a large part of key 5's rectangle.
        Assert.True(App.Count(f.pictureBox1.Image, App.KeyRect(f, 5), c => c.ToArgb() == Color.Pink.ToArgb()) > 1000);
        Assert.True(f.changes);

        App.Call(f, "clearLegendToolStripMenuItem_Click", f, EventArgs.Empty);

        // Clearing removes only the chosen key's legend; key 0's stays.
        Assert.False(f.panellabels[0].labelexisits[4]);
        Assert.Equal("", f.panellabels[0].lines[0, 4]);
        Assert.Equal(0, App.Count(f.pictureBox1.Image, App.KeyRect(f, 5), App.Not(Background)));
        Assert.True(f.panellabels[0].labelexisits[0]);
    }

    [Fact]
    public void Exit_WithNoUnsavedChanges_ClosesTheWindow () {
        Program p = new Program();
        // Showing the form and pumping messages runs Form1_Shown, which loads the coordinates
        // table.
        p.form1.Show();
        Application.DoEvents();
        Assert.Equal("1029", p.form1.MyCoordsTable[0].pid);

        App.Call(p.form1, "exitToolStripMenuItem_Click", p.form1, EventArgs.Empty);
        Application.DoEvents();

        Assert.True(p.form1.IsDisposed);
    }

    [Fact]
    public void ExitAndNew_WithUnsavedChanges_SaveCancelledInSaveAs_KeepTheLegends () {
        Program p = new Program();
        Form1 f = p.form1;
        f.Show();
        Application.DoEvents();
        App.MakeLegend(p, 0, 0, new Font("Liberation Sans", 8), Color.Black, "Keep");

        // "Yes" agrees to save, and "Cancel" then closes the Save As dialog, so neither exit nor
        // new goes ahead.
        App.Answer(() => App.Call(f, "exitToolStripMenuItem_Click", f, EventArgs.Empty), "Yes", "Cancel");
        App.Answer(() => App.Call(f, "newtoolStripButton_Click", f, EventArgs.Empty), "Yes", "Cancel");

        Assert.False(f.IsDisposed);
        Assert.True(f.changes);
        Assert.Equal("Keep", f.panellabels[0].lines[0, 0]);
        // The flag is cleared so that Close does not ask about saving again.
        f.changes = false;
        f.Close();
    }
}
