using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LegendWorks;

// Drives the program as its user does, through its own handlers; no modal dialog is opened.
static class App {
    /// <summary>
    /// Handlers and fields are private instance members, so every lookup has to include NonPublic.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    // The program as Main makes it, shown as Form1_Shown does.
    public static Program Start () {
        var p = new Program();
        Call(p.form1, "Form1_Shown", p.form1, EventArgs.Empty);
        return p;
    }

    public static object Call (object target, string method, params object[] args) {
        try {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }
        catch (TargetInvocationException e) {
            // Rethrows the handler's own exception so tests see its real type rather than
            // TargetInvocationException.
            throw e.InnerException;
        }
    }

    // Runs a handler that opens modal dialogs and answers them in turn, as a user clicks: each text is the
    // button to press on the newest modal form, null closes it.
    public static void Answer (Action handler, params string[] buttons) {
        int next = 0;
        // A Forms timer ticks on the UI thread, so it still fires while handler() is blocked
        // inside ShowDialog's modal loop.
        using (var timer = new Timer { Interval = 100 }) {
            timer.Tick += (s, e) => {
                // Searches from the newest open form back, and answers at most one dialog per
                // tick.
                for (int i = Application.OpenForms.Count - 1; i >= 0 && next < buttons.Length; i--) {
                    Form form = Application.OpenForms[i];
                    // Skips Form1 and any hidden dialog, so only the dialog that is waiting gets
                    // the answer.
                    if (!form.Modal || !form.Visible)
                        continue;
                    if (buttons[next] == null)
                        form.Close();
                    else
                        Find(form, buttons[next]).PerformClick();
                    next++;
                    break;
                }
            };
            timer.Start();
            handler();
        }
        // Answers left over mean the handler returned before opening as many dialogs as expected.
        if (next < buttons.Length)
            throw new InvalidOperationException("Dialog not opened: " + buttons[next]);
    }

    static Button Find (Control parent, string text) {
        foreach (Control c in parent.Controls) {
            // Depth first, so buttons nested inside panels are found too. Returns null when no
            // button carries the text.
            Button found = c as Button != null && c.Text == text ? (Button)c : Find(c, text);
            if (found != null)
                return found;
        }
        return null;
    }

    public static T Get<T> (object target, string field) {
        return (T)target.GetType().GetField(field, Any).GetValue(target);
    }

    public static void Set (object target, string field, object value) {
        target.GetType().GetField(field, Any).SetValue(target, value);
    }

    public static Point KeyCentre (Form1 f, int cid) {
        var c = f.MyCoordsTable[0];
        // Integer midpoint. x1 = 10 and x2 = 21 give 15.
        return new Point((c.x1[cid] + c.x2[cid]) / 2, (c.y1[cid] + c.y2[cid]) / 2);
    }

    public static void Mouse (Form1 f, string handler, Point at, MouseButtons button = MouseButtons.Left) {
        Call(f, handler, f.pictureBox1, new MouseEventArgs(button, 1, at.X, at.Y, 0));
    }

    // What a click on a key sets up before the editor opens: the key's legend in currentpanellabel[0]
    // (Form1.DrawLegend copies it there), keynum and the size list; then the editor shows it.
    public static Form2 OpenEditor (Program p, int key, int size) {
        Form1 f = p.form1;
        // DrawLegend needs a Graphics. Only its copy into currentpanellabel[0] is wanted here, so
        // it draws on a throwaway bitmap.
        using (var scratch = new Bitmap(4, 4))
        using (var g = Graphics.FromImage(scratch))
            Call(f, "DrawLegend", g, 0f, 1f, 0f, 1f, key);
        f.keynum = key;
        p.form2.comboBox1.Items.Clear();
        foreach (string name in f.keynames)
            p.form2.comboBox1.Items.Add(name);
        p.form2.comboBox1.SelectedIndex = size;
        Call(p.form2, "ShowLegend");
        return p.form2;
    }

    public static void Type (Form2 editor, string box, string text) {
        Get<TextBox>(editor, box).Text = text;
    }

    public static void Ok (Form2 editor) {
        Call(editor, "btnOK_Click", editor, EventArgs.Empty);
    }

    // A legend made through the editor: lines typed, a font and colour chosen for line 1, OK.
    public static void MakeLegend (Program p, int key, int size, Font font, Color color, params string[] lines) {
        Form2 editor = OpenEditor(p, key, size);
        for (int i = 0; i < lines.Length; i++)
            Type(editor, "txtLine" + (i + 1), lines[i]);
        p.form1.currentpanellabel[0].fonts[0, 0] = font;
        p.form1.currentpanellabel[0].textcolors[0, 0] = color;
        Ok(editor);
    }

    public static Bitmap Picture (Form1 f) {
        return (Bitmap)f.pictureBox1.Image;
    }

    public static byte[] Pixels (Image image) {
        using (var bmp = new Bitmap(image)) {
            // Fixed to 32bpp ARGB, so two images of the same size compare byte for byte. Row
            // padding is copied too.
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var bytes = new byte[data.Stride * bmp.Height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            bmp.UnlockBits(data);
            return bytes;
        }
    }

    // How many pixels inside the rectangle match.
    public static int Count (Image image, Rectangle r, Func<Color, bool> match) {
        int n = 0;
        // Image has no GetPixel, so it works on a Bitmap copy. The rectangle must lie inside the
        // image.
        using (var bmp = new Bitmap(image))
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (match(bmp.GetPixel(x, y)))
                        n++;
        return n;
    }

    public static Func<Color, bool> Not (Color colour) {
        // Compares ARGB values, because Color equality also compares names, and Color.Red differs
        // from FromArgb(255, 0, 0).
        return c => c.ToArgb() != colour.ToArgb();
    }

    public static bool Reddish (Color c) {
        // Loose bounds, so antialiased edges of red text still count.
        return c.R > 180 && c.G < 90 && c.B < 90;
    }

    public static Rectangle KeyRect (Form1 f, int cid) {
        var c = f.MyCoordsTable[0];
        // x2 and y2 are inclusive, and FromLTRB's right edge is not. x1 = 10 and x2 = 20 give a
        // width of 11.
        return Rectangle.FromLTRB(c.x1[cid], c.y1[cid], c.x2[cid] + 1, c.y2[cid] + 1);
    }
}
