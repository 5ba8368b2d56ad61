/*
 * Edits one key's legend in a dialog. Slot 0 of form1's currentpanellabel is the working copy:
 * every control change writes into it and redraws a 300 dpi preview through PrintKey. OK copies it
 * into panellabels at form1.keynum. Showing the form loads the working copy into the controls, and
 * the loading flag keeps the change handler from writing half-loaded values back. Cancel leaves
 * panellabels untouched, though the working copy keeps any edits made.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace LegendWorks {
    public partial class Form2 : Form {
        public Program program;
        public int maxkeys;
        /// <summary>
        /// Folder the image dialog opens in.
        /// </summary>
        public String myscriptsdir;
        /// <summary>
        /// Pixels per inch of every bitmap PrintKey makes; key sizes arrive in millimetres and
        /// border widths in 96 dpi pixels, and both are scaled to this.
        /// </summary>
        private const float PRINT_DPI = 300f;
        /// <summary>
        /// True while ShowLegend fills the controls, so the change events it raises do not copy a
        /// half-loaded form back into the working copy.
        /// </summary>
        private bool loading = false;

        public Form2 (Program p) {
            this.program = p;
            InitializeComponent();
            // Enum.GetValues yields the nine ContentAlignment values boxed; all three lists hold
            // them, so setting SelectedItem to a stored alignment finds the matching entry by
            // value.
            object[] alignments = Enum.GetValues(typeof(ContentAlignment)).Cast<object>().ToArray();
            cboAlign1.Items.AddRange(alignments);
            cboAlign2.Items.AddRange(alignments);
            cboAlign3.Items.AddRange(alignments);
        }

        // The legend of currentpanellabel[0] as a bitmap of the key's size, with font points at their real size.
        public Bitmap PrintKey () {
            Form1.PANEL_LABELS cur = program.form1.currentpanellabel[0];
            // Millimetres to pixels at 300 dpi: a 19.05 mm key is 0.75 in, so 225 px; Math.Max
            // keeps a zero size from reaching the Bitmap constructor, which rejects it.
            int width = Math.Max(1, (int)Math.Round(cur.keywidth[0] / 25.4 * PRINT_DPI));
            int height = Math.Max(1, (int)Math.Round(cur.keyheight[0] / 25.4 * PRINT_DPI));
            Bitmap key = new Bitmap(width, height);
            key.SetResolution(PRINT_DPI, PRINT_DPI);
            using (Graphics g = Graphics.FromImage(key)) {
                g.PageUnit = GraphicsUnit.Pixel;
                // A fully transparent colour, as No Background sets, skips the fill and leaves the
                // new bitmap's pixels transparent.
                if (cur.bkgcolor[0].A != 0)
                    using (SolidBrush brush = new SolidBrush(cur.bkgcolor[0]))
                        g.FillRectangle(brush, 0, 0, width, height);

                if (cur.applyimage[0] && cur.rawimage[0] != null) {
                    Image img = cur.rawimage[0];
                    // Coverage is a percentage of the key; unscaled, the image keeps its own
                    // physical size at 300 dpi times coverage, so a 100 px wide image at 96 dpi
                    // with 50 % coverage is drawn 156.25 px wide.
                    float areaw = width * cur.coverage[0] / 100f;
                    float areah = height * cur.coverage[0] / 100f;
                    float imgw = img.Width * PRINT_DPI / img.HorizontalResolution * cur.coverage[0] / 100f;
                    float imgh = img.Height * PRINT_DPI / img.VerticalResolution * cur.coverage[0] / 100f;
                    // Square is tested first and so wins over Stretch: it fits the image inside
                    // the coverage area keeping its aspect ratio, e.g. a 112.5 by 112.5 area and a
                    // 100 by 50 image give scale 1.125, so 112.5 by 56.25.
                    if (cur.square[0]) {
                        float scale = Math.Min(areaw / img.Width, areah / img.Height);
                        imgw = img.Width * scale;
                        imgh = img.Height * scale;
                    }
                    else if (cur.stretch[0]) {
                        // Stretch fills the coverage area exactly, ignoring the aspect ratio.
                        imgw = areaw;
                        imgh = areah;
                    }
                    g.DrawImage(img, (width - imgw) / 2, (height - imgh) / 2, imgw, imgh);
                }

                // Border width is stored in 96 dpi pixels, so width 2 becomes 6.25 px here; the
                // text area sits inside it.
                float border = cur.penwidth[0] * PRINT_DPI / 96f;
                RectangleF textarea = new RectangleF(border, border, width - 2 * border, height - 2 * border);
                // At most three lines are drawn whatever numlines holds, and an empty line is
                // skipped without moving the others.
                for (int i = 0; i < cur.numlines[0] && i < 3; i++) {
                    if (String.IsNullOrEmpty(cur.lines[i, 0]))
                        continue;
                    int a = (int)cur.alignments[i, 0];
                    Font font = cur.fonts[i, 0];
                    // Points to pixels at 300 dpi, 12 pt giving 50 px, so text prints at its true
                    // size.
                    using (Font pixelfont = new Font(font.FontFamily, font.SizeInPoints * PRINT_DPI / 72f, font.Style, GraphicsUnit.Pixel))
                    using (StringFormat format = new StringFormat())
                    using (SolidBrush brush = new SolidBrush(cur.textcolors[i, 0])) {
                        // ContentAlignment puts the column in the bit pattern and the row in the
                        // magnitude: MiddleRight, 0x40, misses both column masks so is Far, and
                        // being under 0x100 is centred vertically.
                        format.Alignment = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
                        format.LineAlignment = a < 0x10 ? StringAlignment.Near : a < 0x100 ? StringAlignment.Center : StringAlignment.Far;
                        g.DrawString(cur.lines[i, 0], pixelfont, brush, textarea, format);
                    }
                }

                // Drawn last so it lies over image and text; a pen is centred on its path, so the
                // rectangle is inset by half the width to keep the whole stroke inside the bitmap.
                if (cur.penwidth[0] > 0)
                    using (Pen pen = new Pen(cur.bordercolor[0], border))
                        g.DrawRectangle(pen, border / 2, border / 2, width - border, height - border);
            }
            // A new bitmap on each call; ShowPreview disposes the previous one it showed.
            return key;
        }

        private void Form2_VisibleChanged (object sender, EventArgs e) {
            // VisibleChanged fires on hiding as well; only showing reloads the working copy.
            if (Visible)
                ShowLegend();
        }

        // Shows currentpanellabel[0]; a key with no legend yet starts from the last choices made.
        private void ShowLegend () {
            Form1 f = program.form1;
            Form1.PANEL_LABELS cur = f.currentpanellabel[0];
            // Only a key without a legend takes the last choices; the background is copied only if
            // the last OK had one, otherwise the working copy keeps its own.
            if (!cur.labelexisits[0]) {
                for (int i = 0; i < 3; i++) {
                    cur.fonts[i, 0] = f.lastselectedfont;
                    cur.textcolors[i, 0] = f.lastselectedfontcolor;
                }
                if (f.lastselectedbackgroundset)
                    cur.bkgcolor[0] = f.lastselectedbackground;
                cur.bordercolor[0] = f.lastselectedborder;
                cur.penwidth[0] = f.lastselectedpenwidth;
            }
            loading = true;
            txtLine1.Text = cur.lines[0, 0];
            txtLine2.Text = cur.lines[1, 0];
            txtLine3.Text = cur.lines[2, 0];
            cboAlign1.SelectedItem = cur.alignments[0, 0];
            cboAlign2.SelectedItem = cur.alignments[1, 0];
            cboAlign3.SelectedItem = cur.alignments[2, 0];
            // NumericUpDown.Value throws outside Minimum..Maximum, so stored values are clamped to
            // the designer's ranges: 0 to 3 lines, 0 to 20 border, 0 to 100 coverage.
            numLines.Value = Math.Max(0, Math.Min(3, cur.numlines[0]));
            numPenWidth.Value = Math.Max(0, Math.Min(20, cur.penwidth[0]));
            numCoverage.Value = Math.Max(0, Math.Min(100, cur.coverage[0]));
            chkApplyImage.Checked = cur.applyimage[0];
            chkStretch.Checked = cur.stretch[0];
            chkSquare.Checked = cur.square[0];
            loading = false;
            // Loading raised no change events that reached the preview, so it is drawn once here.
            ShowPreview();
        }

        // The legend as it now stands in the preview; the last preview's bitmap is let go.
        private void ShowPreview () {
            // PictureBox does not dispose an image it is given, so the old preview is disposed
            // before it is replaced.
            pbPreview.Image?.Dispose();
            pbPreview.Image = PrintKey();
        }

        private void Control_Changed (object sender, EventArgs e) {
            if (loading)
                return;
            // Shared by every text box, alignment list, number box and check box: whichever fired,
            // all of them are copied into the working copy.
            Form1.PANEL_LABELS cur = program.form1.currentpanellabel[0];
            cur.lines[0, 0] = txtLine1.Text;
            cur.lines[1, 0] = txtLine2.Text;
            cur.lines[2, 0] = txtLine3.Text;
            cur.alignments[0, 0] = (ContentAlignment)cboAlign1.SelectedItem;
            cur.alignments[1, 0] = (ContentAlignment)cboAlign2.SelectedItem;
            cur.alignments[2, 0] = (ContentAlignment)cboAlign3.SelectedItem;
            cur.numlines[0] = (int)numLines.Value;
            cur.penwidth[0] = (int)numPenWidth.Value;
            cur.coverage[0] = (int)numCoverage.Value;
            cur.applyimage[0] = chkApplyImage.Checked;
            cur.stretch[0] = chkStretch.Checked;
            cur.square[0] = chkSquare.Checked;
            ShowPreview();
        }

        private void comboBox1_SelectedIndexChanged (object sender, EventArgs e) {
            // SelectedIndex is -1 while nothing is chosen; otherwise it indexes the parallel
            // keynames, keywidths and keyheights lists.
            int i = comboBox1.SelectedIndex;
            if (i < 0)
                return;
            Form1 f = program.form1;
            f.currentpanellabel[0].keyname[0] = f.keynames[i];
            // Sizes are stored as text and parsed with the invariant culture, so "19.05" reads the
            // same under any regional setting.
            f.currentpanellabel[0].keywidth[0] = Convert.ToDouble(f.keywidths[i], CultureInfo.InvariantCulture);
            f.currentpanellabel[0].keyheight[0] = Convert.ToDouble(f.keyheights[i], CultureInfo.InvariantCulture);
            ShowPreview();
        }

        private void btnFont_Click (object sender, EventArgs e) {
            int i = sender == btnFont1 ? 0 : sender == btnFont2 ? 1 : 2;
            Form1.PANEL_LABELS cur = program.form1.currentpanellabel[0];
            fontDialog1.Font = cur.fonts[i, 0];
            if (fontDialog1.ShowDialog() == DialogResult.OK) {
                cur.fonts[i, 0] = fontDialog1.Font;
                ShowPreview();
            }
        }

        private void btnColor_Click (object sender, EventArgs e) {
            Form1.PANEL_LABELS cur = program.form1.currentpanellabel[0];
            // One handler serves the three text colour buttons plus Background and Border Color;
            // for those two, i falls to 2 but goes unused.
            int i = sender == btnColor1 ? 0 : sender == btnColor2 ? 1 : 2;
            colorDialog1.Color = sender == btnBackground ? cur.bkgcolor[0] : sender == btnBorderColor ? cur.bordercolor[0] : cur.textcolors[i, 0];
            if (colorDialog1.ShowDialog() != DialogResult.OK)
                return;
            if (sender == btnBackground)
                cur.bkgcolor[0] = colorDialog1.Color;
            else if (sender == btnBorderColor)
                cur.bordercolor[0] = colorDialog1.Color;
            else
                cur.textcolors[i, 0] = colorDialog1.Color;
            ShowPreview();
        }

        private void btnNoBackground_Click (object sender, EventArgs e) {
            // Transparent has alpha 0, so PrintKey draws no fill and OK records that no background
            // was set.
            program.form1.currentpanellabel[0].bkgcolor[0] = Color.Transparent;
            ShowPreview();
        }

        private void btnImage_Click (object sender, EventArgs e) {
            openFileDialog1.InitialDirectory = myscriptsdir;
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                program.form1.currentpanellabel[0].imagepath[0] = openFileDialog1.FileName;
                program.form1.currentpanellabel[0].rawimage[0] = Image.FromFile(openFileDialog1.FileName);
                ShowPreview();
            }
        }

        private void btnRemoveImage_Click (object sender, EventArgs e) {
            // With the image null, PrintKey draws none even when Apply image is ticked.
            program.form1.currentpanellabel[0].imagepath[0] = "";
            program.form1.currentpanellabel[0].rawimage[0] = null;
            ShowPreview();
        }

        // OK: the legend goes onto the key at keynum; a Wide, Tall or Quad key on a device joins its neighbours.
        private void btnOK_Click (object sender, EventArgs e) {
            Form1 f = program.form1;
            Form1.PANEL_LABELS cur = f.currentpanellabel[0];
            Form1.PANEL_LABELS lbl = f.panellabels[0];
            int k = f.keynum;
            // With no size chosen, index 0 of the key lists is used.
            int size = Math.Max(0, comboBox1.SelectedIndex);
            lbl.labelexisits[k] = true;
            for (int i = 0; i < 3; i++) {
                // Fonts and images are assigned by reference, so the key and the working copy
                // share the same objects.
                lbl.lines[i, k] = cur.lines[i, 0];
                lbl.fonts[i, k] = cur.fonts[i, 0];
                lbl.textcolors[i, k] = cur.textcolors[i, 0];
                lbl.alignments[i, k] = cur.alignments[i, 0];
            }
            lbl.numlines[k] = cur.numlines[0];
            lbl.bordercolor[k] = cur.bordercolor[0];
            lbl.bkgcolor[k] = cur.bkgcolor[0];
            lbl.penwidth[k] = cur.penwidth[0];
            lbl.rawimage[k] = cur.rawimage[0];
            lbl.imagepath[k] = cur.imagepath[0];
            lbl.stretch[k] = cur.stretch[0];
            lbl.square[k] = cur.square[0];
            lbl.coverage[k] = cur.coverage[0];
            lbl.applyimage[k] = cur.applyimage[0];
            lbl.keyname[k] = f.keynames[size];
            lbl.keywidth[k] = Convert.ToDouble(f.keywidths[size], CultureInfo.InvariantCulture);
            lbl.keyheight[k] = Convert.ToDouble(f.keyheights[size], CultureInfo.InvariantCulture);

            f.lastselectedfont = cur.fonts[0, 0];
            f.lastselectedfontcolor = cur.textcolors[0, 0];
            f.lastselectedbackgroundset = cur.bkgcolor[0].A != 0;
            f.lastselectedbackground = cur.bkgcolor[0];
            f.lastselectedborder = cur.bordercolor[0];
            f.lastselectedpenwidth = cur.penwidth[0];
            f.lastkeyname = lbl.keyname[k];
            f.lastkeytypeselected = size;

            Form1.COORDS_TABLE coords = f.MyCoordsTable[0];
            // lgdtocid maps a legend index to its coordinate entry; cidtolgd maps back.
            int cid = coords.lgdtocid[k];
            string keyname = lbl.keyname[k];
            // Tested in this order, so a name holding both Wide and Tall counts as Wide; any other
            // name is a normal key.
            int keysize = keyname.Contains("Wide") ? 1 : keyname.Contains("Tall") ? 2 : keyname.Contains("Quad") ? 3 : 0;
            // x2p and y2p start from the key's own x2 and y2, so a key once made large and now
            // normal drops its mates' extents.
            coords.x2p[cid] = coords.x2[cid];
            coords.y2p[cid] = coords.y2[cid];
            if (keysize > 0 && !coords.description.Contains("Template")) {
                f.FindLargeKeyMates(cid, keysize);
                // Joins only when FindLargeKeyMates found exactly one mate for Wide or Tall, or
                // three for Quad; otherwise the key keeps its own x2 and y2.
                if (f.largekeymates.Count == (keysize == 3 ? 3 : 1)) {
                    // Wide takes x2 from its one mate, Tall y2 from its one mate, Quad x2 from
                    // mate 1 and y2 from mate 0; each mate's legend is then marked absent.
                    if (keysize != 2)
                        coords.x2p[cid] = coords.x2[f.largekeymates[keysize == 3 ? 1 : 0]];
                    if (keysize != 1)
                        coords.y2p[cid] = coords.y2[f.largekeymates[0]];
                    foreach (int mate in f.largekeymates)
                        lbl.labelexisits[coords.cidtolgd[mate]] = false;
                }
            }
            // Redraws every legend, then marks the layout as changed and enables saving.
            f.ShowLegends();
            f.changes = true;
            f.savetoolStripButton.Enabled = true;
        }
    }
}
