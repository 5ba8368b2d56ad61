/*
 * Checks the main form's start state and what happens when its menus and mouse handlers are used.
 * At start, device 1029 must be selected with 24 keys, a 436×636 picture and one entry each in the
 * device and template menus. One test switches to the template and back, checking that key counts,
 * picture size, key names and menu check marks follow. The others check the hover tooltip and the
 * About box.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using LegendWorks;

public class StartTests {
    [Fact]
    public void Start_SelectsDevice1029WithItsKeysAndPicture () {
        Program p = App.Start();
        Form1 f = p.form1;

        Assert.Same(f, p.form1);
        Assert.NotNull(p.form2);
        Assert.NotNull(p.form3);
        Assert.NotNull(p.form4);
        Assert.Equal("Untitled.lgd - LegendWorks", f.Text);
        Assert.Equal("1029", f.MyCoordsTable[0].pid);
        Assert.Equal(24, f.buttoncount);
        Assert.Equal(new Size(436, 636), f.pictureBox1.Image.Size);
        var devices = App.Get<ToolStripMenuItem>(f, "deviceToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>();
        var templates = App.Get<ToolStripMenuItem>(f, "templatesToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>();
        Assert.Equal(new[] { "Keypad 24" }, devices.Select(i => i.Text));
        Assert.True(devices.Single().Checked);
        Assert.Equal(new[] { "Quad Template" }, templates.Select(i => i.Text));
    }

    [Fact]
    public void TemplatesMenu_LoadsTheTemplateAndClearsLegends_DevicesMenuLoadsTheDeviceBack () {
        Program p = App.Start();
        Form1 f = p.form1;
        App.MakeLegend(p, 0, 0, new Font("Liberation Sans", 8), Color.Black, "A");
        var template = (ToolStripMenuItem)App.Get<ToolStripMenuItem>(f, "templatesToolStripMenuItem").DropDownItems[0];
        var device = (ToolStripMenuItem)App.Get<ToolStripMenuItem>(f, "deviceToolStripMenuItem").DropDownItems[0];
        // Answering Yes and then cancelling must stop the switch, so the legend on key 0 survives.
        App.Answer(() => App.Call(f, "templateToolStripMenuItem_Click", template, EventArgs.Empty), "Yes", "Cancel");
        Assert.Equal("A", f.panellabels[0].lines[0, 0]); // Save As cancelled: the design stays
        // With no unsaved changes, the next click loads the template without prompting.
        f.changes = false; // as answering No to "save changes?"

        App.Call(f, "templateToolStripMenuItem_Click", template, EventArgs.Empty);

        // The template has 8 rows × 6 columns = 48 keys and a 1239×1639 picture; a 48-entry
        // labelexisits that is all false shows the old legends were cleared.
        Assert.Equal("9995", f.MyCoordsTable[0].pid);
        Assert.Equal(48, f.buttoncount);
        Assert.Equal(8, f.MyCoordsTable[0].rows);
        Assert.Equal(6, f.MyCoordsTable[0].cols);
        Assert.Equal(new Size(1239, 1639), f.pictureBox1.Image.Size);
        Assert.Equal(48, f.panellabels[0].labelexisits.Length);
        Assert.DoesNotContain(true, f.panellabels[0].labelexisits);
        Assert.Equal("NevWear Quad", f.panellabels[0].keyname[0]);
        Assert.True(template.Checked);
        Assert.False(device.Checked);

        // Switching back must restore the device's key names and widths and move the check mark
        // back to the device item.
        App.Call(f, "deviceToolStripMenuItem_Click", device, EventArgs.Empty);

        Assert.Equal("1029", f.MyCoordsTable[0].pid);
        Assert.Equal(24, f.buttoncount);
        Assert.Equal(new Size(436, 636), f.pictureBox1.Image.Size);
        Assert.Equal("Standard Single", f.panellabels[0].keyname[0]);
        Assert.Equal(14.0, f.panellabels[0].keywidth[0]);
        Assert.True(device.Checked);
        Assert.False(template.Checked);
        App.Mouse(f, "pictureBox1_MouseDown", new Point(5, 5)); // off the keys, where a template key was
        // A currentcid of -1 means no key was hit, so the template's key areas no longer respond.
        Assert.Equal(-1, App.Get<int>(f, "currentcid"));
    }

    [Fact]
    public void HoveringAKey_ShowsItsButtonName_LeavingTheKeysClearsIt () {
        Program p = App.Start();
        Form1 f = p.form1;
        var tip = App.Get<ToolTip>(f, "toolTip1");

        // The pointer at key 7's centre must give that key's button name as the tooltip.
        App.Mouse(f, "pictureBox1_MouseMove", App.KeyCentre(f, 7));
        Assert.Equal("Button 7", tip.GetToolTip(f.pictureBox1));

        // (5,5) lies off every key, and leaving the keys must set the tooltip to an empty string.
        App.Mouse(f, "pictureBox1_MouseMove", new Point(5, 5));
        Assert.Equal("", tip.GetToolTip(f.pictureBox1));
    }

    [Fact]
    public void HelpAbout_ShowsTheProgramAndItsVersion () {
        // The using block disposes the form. Only its direct child controls are searched, for one
        // text equal to the program name and another equal to "Version " plus the assembly
        // version.
        using (var box = new AboutBox1()) {
            var texts = box.Controls.Cast<Control>().Select(c => c.Text).ToList();
            Assert.Contains("LegendWorks", texts);
            Assert.Contains("Version " + typeof(Program).Assembly.GetName().Version, texts);
        }
    }
}
