/*
 * These tests drive the legend editor, Form2, through App.OpenEditor and App.MakeLegend, and check
 * what pressing OK, or leaving without it, does to Form1's legend arrays and to its drawn picture.
 * They also check that a new legend starts from the last font, colours and pen width chosen.
 * PrintKey is checked on its own: currentpanellabel[0] is filled in by hand and single pixels of
 * the bitmap it returns are tested.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using LegendWorks;

public class LegendEditorTests {
    /// <summary>
    /// The picture's colour where no legend is drawn.
    /// </summary>
    static readonly Color Background = Color.FromArgb(0xd8, 0xd8, 0xd8);

    [Fact]
    public void Ok_PutsTheLegendOnTheKey_AWideKeyJoinsItsRightHandNeighbour () {
        Program p = App.Start();
        Form1 f = p.form1;
        var font = new Font("Liberation Sans", 20, FontStyle.Bold);
        Rectangle key1 = App.KeyRect(f, 1), key2 = App.KeyRect(f, 2), key7 = App.KeyRect(f, 7), key8 = App.KeyRect(f, 8);
        Assert.Equal(0, App.Count(f.pictureBox1.Image, key1, App.Not(Background)));
        Image shown = f.pictureBox1.Image;

        App.MakeLegend(p, 0, 0, font, Color.Red, "F1", "Copy");

        // Reading a property of a disposed Image throws ArgumentException, which shows that the
        // old picture was disposed when the new one replaced it.
        Assert.Throws<ArgumentException>(() => shown.Width); // the picture it replaced is let go

        Assert.True(f.panellabels[0].labelexisits[0]);
        Assert.Equal("F1", f.panellabels[0].lines[0, 0]);
        Assert.Equal("Copy", f.panellabels[0].lines[1, 0]);
        Assert.Equal(font, f.panellabels[0].fonts[0, 0]);
        Assert.Equal(Color.Red, f.panellabels[0].textcolors[0, 0]);
        Assert.Equal("Standard Single", f.panellabels[0].keyname[0]);
        Assert.True(f.changes);
        Assert.True(f.savetoolStripButton.Enabled);
        // Red text must appear inside key 1's rectangle, while key 2 next to it stays bare.
        Assert.True(App.Count(f.pictureBox1.Image, key1, App.Reddish) > 20);
        Assert.Equal(0, App.Count(f.pictureBox1.Image, key2, App.Not(Background)));

        // key 7 (top of the second column) made Wide joins key 13 on its right
        int gap = key7.Right + 2;
        // Before the change, the gap just right of key 7 shows the background colour.
        Assert.Equal(Background.ToArgb(), App.Picture(f).GetPixel(gap, key7.Top + 70).ToArgb());

        App.MakeLegend(p, 6, 1, font, Color.Red, "Wide");

        Assert.Equal("Standard Wide", f.panellabels[0].keyname[6]);
        Assert.Equal(33.0, f.panellabels[0].keywidth[6]);
        Assert.Equal(13.0, f.panellabels[0].keyheight[6]);
        // The drawn right edge of key 7, x2p, reaches at least the right edge of key 13, so the
        // wide key spans both positions.
        Assert.True(f.MyCoordsTable[0].x2p[7] >= f.MyCoordsTable[0].x2[13]);
        Assert.False(f.panellabels[0].labelexisits[12]);
        // The gap between the two keys is now painted white as part of the wide key.
        Assert.Equal(Color.White.ToArgb(), App.Picture(f).GetPixel(gap, key7.Top + 70).ToArgb());
        Assert.True(App.Count(f.pictureBox1.Image, Rectangle.Union(key7, App.KeyRect(f, 13)), App.Reddish) > 20);
        Assert.Equal(0, App.Count(f.pictureBox1.Image, key8, App.Not(Background)));

        // made Single again, the key is its own size
        App.MakeLegend(p, 6, 0, font, Color.Red, "One");
        // Made Single again, the drawn edge falls back to the key's own right edge.
        Assert.Equal(f.MyCoordsTable[0].x2[7], f.MyCoordsTable[0].x2p[7]);
    }

    [Fact]
    public void NewLegend_StartsFromTheLastChoices_Cancel_LeavesTheLegendAsItWas () {
        Program p = App.Start();
        Form1 f = p.form1;
        var font = new Font("Liberation Serif", 11, FontStyle.Italic);
        Form2 editor = App.OpenEditor(p, 0, 0);
        f.currentpanellabel[0].bkgcolor[0] = Color.Yellow;
        f.currentpanellabel[0].bordercolor[0] = Color.Blue;
        App.Get<NumericUpDown>(editor, "numPenWidth").Value = 2;
        f.currentpanellabel[0].fonts[0, 0] = font;
        f.currentpanellabel[0].textcolors[0, 0] = Color.Green;
        App.Type(editor, "txtLine1", "Esc");
        App.Ok(editor);

        App.OpenEditor(p, 1, 0);
        Assert.Equal(font, f.currentpanellabel[0].fonts[2, 0]);
        Assert.Equal(Color.Green, f.currentpanellabel[0].textcolors[1, 0]);
        Assert.Equal(Color.Yellow, f.currentpanellabel[0].bkgcolor[0]);
        Assert.Equal(Color.Blue, f.currentpanellabel[0].bordercolor[0]);
        Assert.Equal(2, f.currentpanellabel[0].penwidth[0]);

        // the first key again, changed, then Cancel (it has no handler: the dialog just closes)
        byte[] before = App.Pixels(f.pictureBox1.Image);
        editor = App.OpenEditor(p, 0, 1);
        Assert.Equal("Esc", App.Get<TextBox>(editor, "txtLine1").Text);
        Image preview = App.Get<PictureBox>(editor, "pbPreview").Image;
        App.Type(editor, "txtLine1", "Changed");
        Assert.Throws<ArgumentException>(() => preview.Width); // each keystroke's preview lets the last one go
        // Only the editing copy is changed here; without btnOK_Click, panellabels keeps the "Esc"
        // legend and its yellow background.
        App.Call(editor, "btnNoBackground_Click", editor, EventArgs.Empty);

        Assert.Equal("Esc", f.panellabels[0].lines[0, 0]);
        Assert.Equal(Color.Yellow, f.panellabels[0].bkgcolor[0]);
        Assert.Equal("Standard Single", f.panellabels[0].keyname[0]);
        Assert.Equal(before, App.Pixels(f.pictureBox1.Image));
    }

    [Fact]
    public void PrintKey_DrawsBackgroundImageTextAndBorderWhereTheLegendPutsThem () {
        Program p = App.Start();
        Form1.PANEL_LABELS cur = p.form1.currentpanellabel[0];
        // A 2:1 image, used to tell stretched drawing from drawing that keeps its proportions.
        var image = new Bitmap(20, 10);
        using (var g = Graphics.FromImage(image))
            g.Clear(Color.Lime);
        cur.keywidth[0] = 20;
        cur.keyheight[0] = 20;
        cur.bkgcolor[0] = Color.Yellow;
        cur.bordercolor[0] = Color.Blue;
        cur.penwidth[0] = 4;
        cur.rawimage[0] = image;
        cur.applyimage[0] = true;
        cur.stretch[0] = true;
        cur.square[0] = false;
        cur.coverage[0] = 50;
        cur.numlines[0] = 1;
        for (int i = 0; i < 2; i++) {
            cur.lines[i, 0] = "MM";
            cur.fonts[i, 0] = new Font("Liberation Sans", 14, FontStyle.Bold);
            cur.textcolors[i, 0] = Color.Red;
        }
        cur.alignments[0, 0] = ContentAlignment.TopLeft;
        cur.alignments[1, 0] = ContentAlignment.BottomRight;
        // Areas where the first line, aligned TopLeft, and the second line, aligned BottomRight,
        // are expected to be drawn.
        Rectangle topleft = new Rectangle(16, 16, 100, 40), bottomright = new Rectangle(120, 180, 100, 40);

        Bitmap key = p.form2.PrintKey();

        // 20 mm is 20 / 25.4 × 300 ≈ 236.2 pixels, so the bitmap is 236 pixels on each side.
        Assert.Equal(new Size(236, 236), key.Size); // 20 mm at 300 dpi
        Assert.Equal(300f, key.HorizontalResolution);
        // A 4-pixel pen puts the blue border at x = 2, and the yellow background shows farther in.
        Assert.Equal(Color.Blue.ToArgb(), key.GetPixel(2, 118).ToArgb());
        Assert.Equal(Color.Yellow.ToArgb(), key.GetPixel(40, 118).ToArgb());
        Assert.Equal(Color.Lime.ToArgb(), key.GetPixel(118, 118).ToArgb());
        // Coverage 50 with stretch fills the middle half of the key, about x 59 to 177, so (170,
        // 165) falls inside it.
        Assert.Equal(Color.Lime.ToArgb(), key.GetPixel(170, 165).ToArgb()); // stretched over the middle half
        Assert.True(App.Count(key, topleft, App.Reddish) > 100);
        Assert.Equal(0, App.Count(key, bottomright, App.Reddish)); // numlines 1: the second line is not drawn

        cur.square[0] = true;
        cur.numlines[0] = 2;
        cur.penwidth[0] = 0;
        key = p.form2.PrintKey();

        // Kept at 2:1, the image is about 118 × 59 pixels, running from about y 88 to 147, so y =
        // 75 shows yellow and y = 100 shows the image.
        Assert.Equal(Color.Yellow.ToArgb(), key.GetPixel(118, 75).ToArgb()); // square keeps the 2:1 image's proportions
        Assert.Equal(Color.Lime.ToArgb(), key.GetPixel(118, 100).ToArgb());
        Assert.Equal(Color.Yellow.ToArgb(), key.GetPixel(2, 118).ToArgb()); // no border
        Assert.True(App.Count(key, bottomright, App.Reddish) > 100);

        cur.applyimage[0] = false;
        cur.bkgcolor[0] = Color.Transparent;
        key = p.form2.PrintKey();

        // With no image and a transparent background, the key's centre stays fully transparent.
        Assert.Equal(0, key.GetPixel(118, 118).A);
    }
}
