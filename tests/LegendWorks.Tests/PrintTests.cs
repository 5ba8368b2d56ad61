/*
 * Tests printing and help from the main form. Most tests build a program with two red legends,
 * send a PrintDocument through a PreviewPrintController to capture each page as an image, and
 * count reddish pixels in parts of the page. One test prints for real and waits for a new PDF to
 * appear under HOME/PDF. Another puts a scripted xdg-open first on PATH to record which file the
 * help menu asks to open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using LegendWorks;

public class PrintTests {
    /// <summary>
    /// Both legends use the same bold font and red colour, so either one adds reddish pixels to a
    /// printed page.
    /// </summary>
    static Program WithTwoLegends () {
        Program p = App.Start();
        App.MakeLegend(p, 0, 0, new Font("Liberation Sans", 12, FontStyle.Bold), Color.Red, "Red");
        App.MakeLegend(p, 6, 1, new Font("Liberation Sans", 12, FontStyle.Bold), Color.Red, "Wide");
        return p;
    }

    /// <summary>
    /// With a PreviewPrintController attached, Print draws each page to an in-memory image instead
    /// of a printer; GetPreviewPageInfo returns one entry per page, so its length is the page
    /// count.
    /// </summary>
    static PreviewPageInfo[] Preview (PrintDocument document) {
        var controller = new PreviewPrintController();
        document.PrintController = controller;
        document.Print();
        return controller.GetPreviewPageInfo();
    }

    [Fact]
    public void LegendsSheet_EndsAfterItsPages_WithTheLegendsOnThem () {
        Program p = WithTwoLegends();

        PreviewPageInfo[] pages = Preview(App.Get<PrintDocument>(p.form1, "printDoc"));

        Assert.Single(pages);
        Image page = pages[0].Image;
        // More than 50 reddish pixels in the top third and none in the bottom half means the
        // legends were drawn, and only near the top of the sheet.
        Assert.True(App.Count(page, new Rectangle(0, 0, page.Width, page.Height / 3), App.Reddish) > 50);
        Assert.Equal(0, App.Count(page, new Rectangle(0, page.Height / 2, page.Width, page.Height / 2), App.Reddish));
    }

    [Fact]
    public void Layout_PrintsTheDevicePictureWithItsLegends () {
        Program p = WithTwoLegends();

        PreviewPageInfo[] pages = Preview(App.Get<PrintDocument>(p.form1, "printDocument1"));

        Assert.Single(pages);
        Image page = pages[0].Image;
        Assert.True(App.Count(page, new Rectangle(0, 0, page.Width, page.Height), App.Reddish) > 50);
    }

    [Fact]
    public void PrintPreviewLegends_ForALandscapeDevice_PreviewsTheSheetInLandscape () {
        Program p = WithTwoLegends();
        p.form1.MyCoordsTable[0].pid = "1049"; // one of the devices whose sheet is landscape

        App.Answer(() => App.Call(p.form1, "legendsToolStripMenuItem_Click", p.form1, EventArgs.Empty), (string)null);

        // Only the page orientation is checked; the handler must switch printDoc to landscape
        // before any printing.
        Assert.True(App.Get<PrintDocument>(p.form1, "printDoc").DefaultPageSettings.Landscape);
    }

    [Fact]
    public void LegendsSheet_PrintedToTheStandInPrinter_BecomesAPdf () {
        Program p = WithTwoLegends();
        var document = App.Get<PrintDocument>(p.form1, "printDoc");
        string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
        Directory.CreateDirectory(folder);
        // The earlier PDFs are recorded so the polling loop accepts only a file made by this
        // print, and the unique DocumentName keeps repeated runs apart.
        var before = Directory.GetFiles(folder, "*.pdf");
        document.DocumentName = "legends-" + Guid.NewGuid().ToString("N");

        document.Print();

        string pdf = null;
        // Polls up to 100 times at 200 ms, about 20 seconds, because the PDF is written after
        // Print returns.
        for (int i = 0; i < 100 && pdf == null; i++) {
            Thread.Sleep(200);
            pdf = Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault();
        }
        Assert.NotNull(pdf);
        // A short extra wait lets the writer finish the file before its header is read.
        Thread.Sleep(500);
        // Every PDF file begins with the bytes "%PDF".
        Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
    }

    [Fact]
    public void ViewHelp_HandsHelpHtmlBesideTheExeToXdgOpen () {
        Program p = App.Start();
        string bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(bin);
        string record = Path.Combine(bin, "opened");
        // The script writes its first argument to the record file, so the test can see exactly
        // what was handed to xdg-open.
        File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + record + "\n");
        Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        // Putting bin first on PATH makes this script win over any system xdg-open.
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try {
            App.Call(p.form1, "viewHelpToolStripMenuItem_Click", p.form1, EventArgs.Empty);
            // Waits up to about 5 seconds, since the script can finish after the handler returns.
            for (int i = 0; i < 50 && !File.Exists(record); i++)
                Thread.Sleep(100);
        }
        finally {
            // PATH is restored in finally so later tests find the real tools even if the handler
            // throws.
            Environment.SetEnvironmentVariable("PATH", path);
        }
        string opened = File.ReadAllText(record).Trim();
        // The expected file is help.html in the same folder as the test assembly.
        Assert.Equal(Path.Combine(Path.GetDirectoryName(typeof(PrintTests).Assembly.Location), "help.html"), opened);
        Assert.Contains("LegendWorks", File.ReadAllText(opened));
    }
}
