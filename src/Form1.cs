/*
 * Main window of a key-legend editor for button pads. A device or template is picked from menus
 * built from XML files in a Devices folder beside the executable. The pick runs ReadXMLFile,
 * ShowImage, AdjustFormSize, LoadKeySizes and then ClearOutLegends, always in that order, and
 * fills MyCoordsTable[0], which maps each key id (CID) to a pixel region on the background picture
 * and to a dense legend index. Per-legend settings live in the parallel arrays of panellabels[0].
 * These are saved to and read from line-based .lgd text files and drawn onto the picture. Drawing
 * and printing both go through one staging slot, currentpanellabel[0], which is filled just before
 * each call to program.form2.PrintKey. Printing lays legends out in inches in printpanellayouts[0]
 * and pages through them with the fields printthiskey, tootall and nofillprintpanel, which carry
 * state from one PrintPage call to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace LegendWorks {
    public partial class Form1 : Form {
        /// <summary>
        /// Geometry for one device, mostly as arrays indexed by CID (the XML CID attribute minus
        /// 1000). The exception is sctocid, which is indexed by the scan code 8 * byte + bit. A
        /// value of -1 marks an unused slot after every reset, and the hit tests treat such slots
        /// as empty.
        /// </summary>
        public struct COORDS_TABLE {
            /// <summary>
            /// x1/y1/x2/y2 hold the key's pixel rectangle on the background image exactly as read
            /// from the XML Button element.
            /// </summary>
            public int[] x1;
            public int[] y1;
            public int[] x2;
            public int[] y2;
            /// <summary>
            /// x2p/y2p start equal to x2/y2 and give the extent that is actually drawn and
            /// hit-tested. ShowLegends and PasteLegend widen them when a legend covers two or four
            /// physical keys.
            /// </summary>
            public int[] x2p;
            public int[] y2p;
            /// <summary>
            /// sc holds the scan code of each CID. Example: Byte 5 with Bit 2, where the first
            /// accepted button had Byte 3, gives 8 * (5 - 3) + 2 = 18.
            /// </summary>
            public int[] sc;
            /// <summary>
            /// Inverse of sc, sized MAX_SC. The legend order is derived by walking this array in
            /// ascending scan-code order.
            /// </summary>
            public int[] sctocid;
            /// <summary>
            /// cidtolgd maps a CID to its legend index (0..buttoncount-1) and lgdtocid maps back.
            /// Both are -1 where no button exists.
            /// </summary>
            public int[] cidtolgd;
            public int[] lgdtocid;
            public String pid;
            public String[] buttonnames;
            /// <summary>
            /// Mouse coordinates are divided by this factor before hit-testing. Every shown reset
            /// sets it to 1.0, so screen pixels equal image pixels.
            /// </summary>
            public double graphiczoom;
            public String description;
            /// <summary>
            /// Placement offsets and centre spacings in inches. LoadKeySizes copies them over the
            /// form-level xoffset, yoffset, centersX and centersY used by the graphic export.
            /// </summary>
            public float xoffset;
            public float yoffset;
            public float xcenter;
            public float ycenter;
            /// <summary>
            /// Set to 2 only when the Device element's KeyCap attribute is exactly "2", otherwise
            /// 0. It chooses the drawing inset (11 px or 4 px) and the default key family (entries
            /// 4-7 or 0-3 of LoadKeySizes).
            /// </summary>
            public int KeyCap;
            /// <summary>
            /// Grid size used by FillPrintPanelLayoutTemplates. ReadXMLFile counts distinct key
            /// rows and columns, or uses a fixed value for certain PIDs.
            /// </summary>
            public int rows;
            public int cols;
            /// <summary>
            /// Number of accepted buttons, copied from buttoncount at the end of ReadXMLFile.
            /// </summary>
            public int maxbuttons;
        };
        /// <summary>
        /// Only element 0 is ever allocated. Code indexes it both as [0] and as [devtype], which is
        /// valid only once ReadXMLFile has set devtype to 0.
        /// </summary>
        public COORDS_TABLE[] MyCoordsTable;
        /// <summary>
        /// Size of every per-CID array. A CID read from XML must satisfy 0 &lt;= CID - 1000 &lt;
        /// 512, or ReadXMLFile throws IndexOutOfRangeException.
        /// </summary>
        public int MAX_CID = 512;
        /// <summary>
        /// Size of sctocid. Every computed scan code 8 * byte + bit must stay below 512.
        /// </summary>
        private const uint MAX_SC = 512;
        /// <summary>
        /// Set to false only for the duration of the PrintKey call in DrawLegendWithoutKeyColor,
        /// then set back to true.
        /// </summary>
        public bool printkeycolor = true;
        /// <summary>
        /// Filled once by PopulateDevices. A menu item's Tag is its index into whichever of these
        /// two lists built it.
        /// </summary>
        private List<string> templatefiles = new List<string>();
        private List<string> devicefiles = new List<string>();
        private string[] DevRCFiles;
    
        private int timertest;
        /// <summary>
        /// printDoc prints the legend sheets through Doc_PrintPage. printDocDCS draws through
        /// Doc_PrintPreviewDCS. printDocument1 prints the whole device picture through
        /// printDocument1_PrintPage.
        /// </summary>
        private PrintDocument printDoc = new PrintDocument();
        private PrintDocument printDocDCS = new PrintDocument();
        private PrintDocument printDocument1 = new PrintDocument();
        private Ini.IniFile ini;
        private String devicedirectory;
        /// <summary>
        /// The checked item in either the Devices or the Templates menu. Its Tag indexes
        /// devicefiles when thismenu is 0 and templatefiles when thismenu is 1.
        /// </summary>
        private ToolStripMenuItem menudeviceitem = null;
        /// <summary>
        /// CID last seen by MouseMove, so the tooltip text is set again only when the pointer
        /// enters a different key.
        /// </summary>
        private int lastcid;
        public int buttoncount = 0;
        /// <summary>
        /// Per-user data folder, passed on to form2 each time a key is opened for editing.
        /// </summary>
        private String myscriptsdir;
        /// <summary>
        /// 0 after a device pick, 1 after a template pick, -1 before either. ShowImage uses it to
        /// choose the file list.
        /// </summary>
        private int thismenu = -1;
        /// <summary>
        /// -1 until ReadXMLFile succeeds, then 0. Most handlers return early on -1 so nothing
        /// indexes an empty table.
        /// </summary>
        private int devtype = -1;
        /// <summary>
        /// CID under the last mouse press or left click, or -1. The context-menu handlers act on
        /// this key.
        /// </summary>
        private int currentcid = -1;
        /// <summary>
        /// Index of the next legend Doc_PrintPage will look at. It survives between page calls and
        /// is reset to 0 when a job finishes.
        /// </summary>
        private int printthiskey = 0;
        /// <summary>
        /// 0 selects plain paper with grey cut lines. Any other value removes the grid line and
        /// selects layout case 1 in FillPrintPanelLayout. All shown print entry points set it to 0.
        /// </summary>
        private int precutsheets = 0;
        private String legendfilename = "Untitled.lgd";
        /// <summary>
        /// True between pages of one job so Doc_PrintPage keeps the positions it has already
        /// shifted, instead of recomputing the layout.
        /// </summary>
        private bool nofillprintpanel = false;
        /// <summary>
        /// Legend indices that crossed the bottom of the page. Doc_PrintPage prints them on later
        /// pages after moving them up.
        /// </summary>
        private List<int> tootall = new List<int>();
        private bool tootallflag = false;
        private string progdir = "Lannono LegendWorks";

        /// <summary>
        /// Dirty flag. A successful save clears it. The save prompts call Save or Save As and then
        /// test this flag: if it is still true the user cancelled the file dialog, and the caller
        /// aborts.
        /// </summary>
        public bool changes = false;
        public struct PANEL_LABELS {
            /// <summary>
            /// Only legends with this flag set are drawn, saved, printed or exported. Reading any
            /// line for an index sets it.
            /// </summary>
            public bool[] labelexisits;
            public string[,] lines;
            public string[] defaultcaption;
            public Color[] bordercolor;
            public Color[] bkgcolor;
            public int[] penwidth;
            public Font[,] fonts;
            public Color[,] textcolors;
            public ContentAlignment[,] alignments;
            public int[] numlines;
            public Image[] rawimage;
            public String[] imagepath;
            public Boolean[] stretch;
            public Boolean[] square;
            /// <summary>
            /// Percentage from 0 to 100. ReadLegendFile rejects values outside that range and keeps
            /// the default of 100.
            /// </summary>
            public int[] coverage;
            public string[] buttonname;
            /// <summary>
            /// Key size as plain numbers taken from the strings in LoadKeySizes. The print layouts
            /// multiply them by 0.0393700787 (1/25.4) to get inches.
            /// </summary>
            public double[] keywidth;
            public double[] keyheight;
            public string[] keyname;
            public string[] defaultkeyname;
            public int[] keycolor;
            public Boolean[] applyimage;
        }
        /// <summary>
        /// Print rectangle of each legend in inches, because the print code uses GraphicsUnit.Inch.
        /// A -1 in left or top means the legend is not placed.
        /// </summary>
        public struct PANEL_LAYOUTS {
            public float[] width;
            public float[] height;
            public float[] left;
            public float[] top;
            /// <summary>
            /// Grid position of a legend, given by the index of its x1 (col) or y1 (row) among the
            /// sorted distinct values.
            /// </summary>
            public int[] row;
            public int[] col;
            public bool landscape;
        }
        public PANEL_LABELS[] panellabels;
        /// <summary>
        /// One-slot staging copy of the legend currently being drawn, printed or edited. It is
        /// overwritten before every PrintKey call.
        /// </summary>
        public PANEL_LABELS[] currentpanellabel;
        /// <summary>
        /// One-slot clipboard filled by Copy Legend and read by PasteLegend.
        /// </summary>
        public PANEL_LABELS[] copiedpanellabel;
        /// <summary>
        /// Legend index of the key last left-clicked for editing.
        /// </summary>
        public int keynum;
        /// <summary>
        /// Indices into keywidths, keyheights and keynames chosen by LoadKeySizes from the device
        /// PID or KeyCap. ClearOutLegends uses them as each legend's starting size.
        /// </summary>
        private int defaultkeywidth;
        private int defaultkeyheight;
        private int defaultkeyname;
        public PANEL_LAYOUTS[] printpanellayouts;
        /// <summary>
        /// copiedlgd starts as the copied legend's index, but PasteLegend reuses it as the
        /// clipboard slot index 0. ReadLegendFile resets both fields to -1.
        /// </summary>
        private int copiedlgd = -1;
        private int copiedcid = -1;
        /// <summary>
        /// Parallel string lists with one entry per key type. They are parsed with the invariant
        /// culture wherever they are turned into numbers.
        /// </summary>
        public List<String> keywidths = new List<String>();
        public List<String> keyheights = new List<String>();
        public List<String> keynames = new List<String>();
        public String lastkeyname = "";
        public Color lastselectedbackground;
        public bool lastselectedbackgroundset;
        public Color lastselectedborder;
        public Font lastselectedfont = new Font("Arial", 8f);
        public Color lastselectedfontcolor = Color.Black;
        public int lastselectedpenwidth;
        /// <summary>
        /// Grey cut-line width. Dividing by 96 gives the page-inch value 1.5 / 96 = 0.015625, which
        /// is also used as the gap between printed keys.
        /// </summary>
        private float mygridpenwidth = 1.5f;
        /// <summary>
        /// Distinct key row and column counts, or the fixed PID values, from ReadXMLFile. The
        /// graphic export sizes its bitmap from them.
        /// </summary>
        public int rowcount;
        public int colcount;
        /// <summary>
        /// Reset to -1 on each device pick.
        /// </summary>
        public int lastkeytypeselected = -1;

        /// <summary>
        /// Fallback values until LoadKeySizes overwrites them with the table's offsets and centres.
        /// </summary>
        public float xoffset = 0.391f;
        public float yoffset = 0.391f;
        public float centersX = 0.75f;
        public float centersY = 0.75f;
        /// <summary>
        /// CIDs found by FindLargeKeyMates for the key being pasted, in the order the searches find
        /// them.
        /// </summary>
        public List<int> largekeymates = new List<int>();

        /// <summary>
        /// Shared object through which this form reaches itself (form1) and the helper forms form2,
        /// form3 and form4.
        /// </summary>
        public Program program;
        /// <summary>
        /// Makes sure the per-user data folder exists, points the file dialogs at it, allocates
        /// every table at MAX_CID size with -1 sentinels, wires the three print documents, and
        /// builds the device and template menus. The per-legend arrays are reallocated at
        /// buttoncount size once a device is picked.
        /// </summary>
        public Form1 (Program p) {
            this.program = p;

            InitializeComponent();

            // Directory.CreateDirectory does nothing for a folder that already exists, so both
            // branches leave the parent folder and the program folder in place.
            if (System.IO.Directory.Exists(System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SolbeTor"))) {
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SolbeTor"), progdir)))
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SolbeTor"), progdir));
            }
            else {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SolbeTor"));
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SolbeTor"), progdir));
            }

            // Same path as above. It becomes the start folder of all three file dialogs and the
            // folder passed on to form2.
            string myDir = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SolbeTor"), progdir);
            openFileDialog1.DefaultExt = "lgd";
            openFileDialog1.Filter = "LegendWorks Files (*.lgd)|*.lgd";
            openFileDialog1.InitialDirectory = myDir;

            // saveFileDialog2 serves only the graphic export. Its filter order, PNG then BMP then
            // GIF, is matched by extension when the file is written.
            saveFileDialog2.DefaultExt = "png";
            saveFileDialog2.Filter = "PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif";
            saveFileDialog2.InitialDirectory = myDir;

            saveFileDialog1.DefaultExt = "lgd";
            saveFileDialog1.Filter = "LegendWorks Files (*.lgd)|*.lgd";
            saveFileDialog1.InitialDirectory = myDir;

            myscriptsdir = myDir;

            // One device slot. The loops below set every per-CID slot to -1 so hit tests and
            // lookups see no buttons until a device is loaded. x2p and y2p keep their zero default
            // here; the menu handlers set them to -1 on each pick.
            MyCoordsTable = new COORDS_TABLE[1];

            for (int MyDevice = 0; MyDevice < 1; MyDevice++) {

                MyCoordsTable[MyDevice].x1 = new int[MAX_CID];
                MyCoordsTable[MyDevice].y1 = new int[MAX_CID];
                MyCoordsTable[MyDevice].x2 = new int[MAX_CID];
                MyCoordsTable[MyDevice].y2 = new int[MAX_CID];
                MyCoordsTable[MyDevice].x2p = new int[MAX_CID];
                MyCoordsTable[MyDevice].y2p = new int[MAX_CID];
                MyCoordsTable[MyDevice].sc = new int[MAX_CID];
                MyCoordsTable[MyDevice].buttonnames = new String[MAX_CID];
                MyCoordsTable[MyDevice].sctocid = new int[MAX_SC];
                MyCoordsTable[MyDevice].cidtolgd = new int[MAX_CID];
                MyCoordsTable[MyDevice].lgdtocid = new int[MAX_CID];
                MyCoordsTable[MyDevice].graphiczoom = 1.0;
                MyCoordsTable[MyDevice].description = "";
                MyCoordsTable[MyDevice].pid = "";
                MyCoordsTable[MyDevice].KeyCap = 0;
                MyCoordsTable[MyDevice].rows = 0;
                MyCoordsTable[MyDevice].cols = 0;
                MyCoordsTable[MyDevice].maxbuttons = 0;

                for (int Index = 0; Index < MAX_CID; Index++) {

                    MyCoordsTable[MyDevice].x1[Index] = -1;
                    MyCoordsTable[MyDevice].y1[Index] = -1;
                    MyCoordsTable[MyDevice].x2[Index] = -1;
                    MyCoordsTable[MyDevice].y2[Index] = -1;
                    MyCoordsTable[MyDevice].sc[Index] = -1;
                    MyCoordsTable[MyDevice].buttonnames[Index] = "";
                    MyCoordsTable[MyDevice].cidtolgd[Index] = -1;
                    MyCoordsTable[MyDevice].lgdtocid[Index] = -1;
                }

                // Separate loop because sctocid has MAX_SC entries, not MAX_CID.
                for (uint Index = 0; Index < MAX_SC; Index++) {
                    MyCoordsTable[MyDevice].sctocid[Index] = -1;
                }
            }

            // Layouts and labels are sized for the largest possible device until ReadXMLFile and
            // ClearOutLegends replace them with arrays of exactly buttoncount entries.
            int MAXKEYS = MAX_CID;

            printpanellayouts = new PANEL_LAYOUTS[1];
            printpanellayouts[0].height = new float[MAXKEYS];
            printpanellayouts[0].width = new float[MAXKEYS];
            printpanellayouts[0].top = new float[MAXKEYS];
            printpanellayouts[0].left = new float[MAXKEYS];
            printpanellayouts[0].row = new int[MAXKEYS];
            printpanellayouts[0].col = new int[MAXKEYS];
            printpanellayouts[0].landscape = false;

            panellabels = new PANEL_LABELS[1];

            panellabels[0].labelexisits = new bool[MAXKEYS];
            panellabels[0].lines = new string[3, MAXKEYS];
            panellabels[0].defaultcaption = new string[MAXKEYS];
            panellabels[0].bordercolor = new Color[MAXKEYS];
            panellabels[0].bkgcolor = new Color[MAXKEYS];
            panellabels[0].penwidth = new int[MAXKEYS];
            panellabels[0].fonts = new Font[3, MAXKEYS];
            panellabels[0].textcolors = new Color[3, MAXKEYS];
            panellabels[0].alignments = new ContentAlignment[3, MAXKEYS];
            panellabels[0].numlines = new int[MAXKEYS];
            panellabels[0].rawimage = new Image[MAXKEYS];
            panellabels[0].imagepath = new String[MAXKEYS];
            panellabels[0].stretch = new Boolean[MAXKEYS];
            panellabels[0].square = new Boolean[MAXKEYS];
            panellabels[0].coverage = new int[MAXKEYS];
            panellabels[0].buttonname = new string[MAXKEYS];
            panellabels[0].keywidth = new double[MAXKEYS];
            panellabels[0].keyheight = new double[MAXKEYS];
            panellabels[0].keyname = new string[MAXKEYS];
            panellabels[0].keycolor = new int[MAXKEYS];
            panellabels[0].applyimage = new Boolean[MAXKEYS];

            // The staging slot needs only index 0, because every drawing path copies one legend
            // into it at a time.
            currentpanellabel = new PANEL_LABELS[1];

            currentpanellabel[0].labelexisits = new bool[1];
            currentpanellabel[0].lines = new string[3, 1];
            currentpanellabel[0].defaultcaption = new string[1];
            currentpanellabel[0].bordercolor = new Color[1];
            currentpanellabel[0].bkgcolor = new Color[1];
            currentpanellabel[0].penwidth = new int[1];
            currentpanellabel[0].fonts = new Font[3, 1];
            currentpanellabel[0].textcolors = new Color[3, 1];
            currentpanellabel[0].alignments = new ContentAlignment[3, 1];
            currentpanellabel[0].numlines = new int[1];
            currentpanellabel[0].rawimage = new Image[1];
            currentpanellabel[0].imagepath = new String[1];
            currentpanellabel[0].stretch = new Boolean[1];
            currentpanellabel[0].square = new Boolean[1];
            currentpanellabel[0].coverage = new int[1];
            currentpanellabel[0].buttonname = new string[1];
            currentpanellabel[0].keywidth = new double[1];
            currentpanellabel[0].keyheight = new double[1];
            currentpanellabel[0].keyname = new string[1];
            currentpanellabel[0].keycolor = new int[1];
            currentpanellabel[0].applyimage = new Boolean[1];

            legendfilename = "Untitled.lgd";

            // Clipboard slot. A null keyname[0] means nothing has been copied yet, and
            // pasteToolStripMenuItem_Click checks for that.
            copiedpanellabel = new PANEL_LABELS[1];
            copiedpanellabel[0].labelexisits = new bool[1];
            copiedpanellabel[0].lines = new string[3, 1];
            copiedpanellabel[0].defaultcaption = new string[1];
            copiedpanellabel[0].bordercolor = new Color[1];
            copiedpanellabel[0].bkgcolor = new Color[1];
            copiedpanellabel[0].penwidth = new int[1];
            copiedpanellabel[0].fonts = new Font[3, 1];
            copiedpanellabel[0].textcolors = new Color[3, 1];
            copiedpanellabel[0].alignments = new ContentAlignment[3, 1];
            copiedpanellabel[0].numlines = new int[1];
            copiedpanellabel[0].rawimage = new Image[1];
            copiedpanellabel[0].imagepath = new String[1];
            copiedpanellabel[0].stretch = new Boolean[1];
            copiedpanellabel[0].square = new Boolean[1];
            copiedpanellabel[0].coverage = new int[1];
            copiedpanellabel[0].buttonname = new string[1];
            copiedpanellabel[0].keywidth = new double[1];
            copiedpanellabel[0].keyheight = new double[1];
            copiedpanellabel[0].keyname = new string[1];
            copiedpanellabel[0].keycolor = new int[1];
            copiedpanellabel[0].applyimage = new Boolean[1];
            // PrintDocument raises PrintPage once per page. Zero top and left margins let
            // Doc_PrintPage place everything from its own hard-margin-corrected offsets.
            printDoc.PrintPage += new PrintPageEventHandler(this.Doc_PrintPage);
            printDoc.BeginPrint += new PrintEventHandler(this.pdBeginPrint);
            printDoc.EndPrint += new PrintEventHandler(this.pdEndPrint);
            printDoc.DefaultPageSettings.Margins.Top = 0;
            printDoc.DefaultPageSettings.Margins.Left = 0;

            printDocDCS.PrintPage += new PrintPageEventHandler(this.Doc_PrintPreviewDCS);
            printDocDCS.DefaultPageSettings.Margins.Top = 0;
            printDocDCS.DefaultPageSettings.Margins.Left = 0;

            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
            // Device and template XML files are searched for in a Devices folder next to the
            // executable, not in the per-user folder.
            String exeDir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            devicedirectory = Path.Combine(exeDir, "Devices");

            // Save stays disabled until an edit sets changes.
            savetoolStripButton.Enabled = false;
            lastselectedbackgroundset = false;

            // Directory.GetFiles inside PopulateDevices throws DirectoryNotFoundException when the
            // Devices folder is absent, so construction needs that folder to exist.
            PopulateDevices();
        }

        private void exitToolStripMenuItem_Click (object sender, EventArgs e) {
            // Going through Close raises FormClosing, so the unsaved-changes prompt still applies.
            program.form1.Close();
        }

        /// <summary>
        /// Lists every .xml file below the Devices folder, including subfolders. A file whose full
        /// path contains "TEMPLATE" in any letter case goes to templatefiles, all others to
        /// devicefiles, and each list becomes a menu. Items are named with their list index, and
        /// SelectDeviceFromPID later finds them by that name.
        /// </summary>
        private void PopulateDevices () {
            DevRCFiles = Directory.GetFiles(devicedirectory, "*.xml", SearchOption.AllDirectories);
            //now divide them into two lists- devices and templates

            for (int y = 0; y < DevRCFiles.Count(); y++) {
                // The test runs on the whole path, so a folder named like a template classifies
                // every file inside it.
                if (DevRCFiles[y].ToUpper().Contains("TEMPLATE")) {
                    templatefiles.Add(DevRCFiles[y]);
                }
                else {
                    devicefiles.Add(DevRCFiles[y]);
                }
            }


            ToolStripMenuItem[] thismenus = new ToolStripMenuItem[devicefiles.Count()];
            for (int b = 0; b < thismenus.Length; b++) {
                thismenus[b] = new ToolStripMenuItem();
                thismenus[b].Name = "deviceToolStripMenuItem" + b.ToString();
                // The Tag holds a boxed index back into devicefiles. The click handler unboxes it
                // to find the XML file again.
                thismenus[b].Tag = b;
                // Loads each XML once just to read the Device Name attribute for the menu text. A
                // file without that attribute throws here and stops the menu build.
                String v = GetDevNameFromDevFolder(devicefiles[b]);

                thismenus[b].Text = v;
                thismenus[b].Click += new System.EventHandler(this.deviceToolStripMenuItem_Click);
            }
            this.deviceToolStripMenuItem.DropDownItems.AddRange(thismenus);

            ToolStripMenuItem[] thismenutemplates = new ToolStripMenuItem[templatefiles.Count()];

            for (int b = 0; b < thismenutemplates.Length; b++) {

                thismenutemplates[b] = new ToolStripMenuItem();
                thismenutemplates[b].Name = "templateToolStripMenuItem" + b.ToString();
                thismenutemplates[b].Tag = b;
                String v = GetDevNameFromDevFolder(templatefiles[b]);

                thismenutemplates[b].Text = v;
                thismenutemplates[b].Click += new System.EventHandler(this.templateToolStripMenuItem_Click);
            }
            this.templatesToolStripMenuItem.DropDownItems.AddRange(thismenutemplates);
        }

        /// <summary>
        /// Switches to another device. It first offers to save unsaved edits: Yes runs Save As and
        /// aborts if the user cancelled it, No drops the edits, Cancel aborts. Then it moves the
        /// check mark, clears the table to -1 sentinels, and reloads everything for the chosen XML.
        /// </summary>
        private void deviceToolStripMenuItem_Click (object sender, EventArgs e) {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            if (changes) {
                DialogResult result = MessageBox.Show("Do you want to save changes to " + legendfilename + "?", "LegendWorks", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes) {
                    saveAsToolStripMenuItem_Click(this, null);
                    // Save As leaves changes true when its dialog is cancelled. That is how a
                    // cancelled save is told apart from a completed one.
                    if (changes)
                        return;
                }
                else if (result == DialogResult.No) {
                    changes = false;
                }
                else if (result == DialogResult.Cancel) {
                    return;
                }
            }

            // if menudevice set this to false
            if (menudeviceitem != null) {
                menudeviceitem.Checked = false;
            }
            // sender.Checked = is set to true
            item.Checked = true;
            // make current menu deviceitem this one
            menudeviceitem = item;

            // Tells ShowImage to look in devicefiles for the background image.
            thismenu = 0;

            // Only one item across both menus stays checked.
            foreach (ToolStripMenuItem t in templatesToolStripMenuItem.DropDownItems) {
                t.Checked = false;
            }

            // Same reset as the constructor, but x2p and y2p are also set to -1, so widths
            // extended by earlier pastes do not carry over to the next device.
            for (int MyDevice = 0; MyDevice < 1; MyDevice++) {
                MyCoordsTable[MyDevice].graphiczoom = 1.0;
                MyCoordsTable[MyDevice].description = "";
                MyCoordsTable[MyDevice].pid = "";
                for (int Index = 0; Index < MAX_CID; Index++) {
                    MyCoordsTable[MyDevice].x1[Index] = -1;
                    MyCoordsTable[MyDevice].y1[Index] = -1;
                    MyCoordsTable[MyDevice].x2[Index] = -1;
                    MyCoordsTable[MyDevice].y2[Index] = -1;
                    MyCoordsTable[MyDevice].x2p[Index] = -1;
                    MyCoordsTable[MyDevice].y2p[Index] = -1;
                    MyCoordsTable[MyDevice].sc[Index] = -1;
                    MyCoordsTable[MyDevice].buttonnames[Index] = "";
                    MyCoordsTable[MyDevice].cidtolgd[Index] = -1;
                    MyCoordsTable[MyDevice].lgdtocid[Index] = -1;
                }
                for (uint Index = 0; Index < MAX_SC; Index++) {
                    MyCoordsTable[MyDevice].sctocid[Index] = -1;
                }
            }
            // The order is required. ReadXMLFile sets buttoncount and printpanellayouts. ShowImage
            // needs menudeviceitem and thismenu. AdjustFormSize dereferences pictureBox1.Image.
            // LoadKeySizes must fill keywidths, keyheights and keynames before ClearOutLegends
            // indexes them.
            ReadXMLFile(devicefiles[(int)menudeviceitem.Tag]);
            ShowImage();
            AdjustFormSize();
            LoadKeySizes();
            ClearOutLegends(-1);
            lastkeytypeselected = -1;
        }

        /// <summary>
        /// Template counterpart of deviceToolStripMenuItem_Click. It performs the same save prompt
        /// and reset, then loads from templatefiles.
        /// </summary>
        private void templateToolStripMenuItem_Click (object sender, EventArgs e) {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            if (menudeviceitem != null)
                if (menudeviceitem.Tag == item.Tag)
                    return;

            if (changes) {
                DialogResult result = MessageBox.Show("Do you want to save changes to " + legendfilename + "?", "LegendWorks", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes) {
                    saveAsToolStripMenuItem_Click(this, null);
                    if (changes)
                        return;
                }
                else if (result == DialogResult.No) {
                    changes = false;
                }
                else if (result == DialogResult.Cancel) {
                    return;
                }
            }

            // if menudevice set this to false
            if (menudeviceitem != null) {
                menudeviceitem.Checked = false;
            }
            // sender.Checked = is set to true
            item.Checked = true;
            // make current menu deviceitem this one
            menudeviceitem = item;

            // Tells ShowImage to look in templatefiles. Device items are unchecked below so only
            // this item shows as checked.
            thismenu = 1;

            foreach (ToolStripMenuItem t in deviceToolStripMenuItem.DropDownItems) {
                t.Checked = false;
            }
            for (int MyDevice = 0; MyDevice < 1; MyDevice++) {
                MyCoordsTable[MyDevice].graphiczoom = 1.0;
                MyCoordsTable[MyDevice].description = "";
                MyCoordsTable[MyDevice].pid = "";
                for (int Index = 0; Index < MAX_CID; Index++) {
                    MyCoordsTable[MyDevice].x1[Index] = -1;
                    MyCoordsTable[MyDevice].y1[Index] = -1;
                    MyCoordsTable[MyDevice].x2[Index] = -1;
                    MyCoordsTable[MyDevice].y2[Index] = -1;
                    MyCoordsTable[MyDevice].x2p[Index] = -1;
                    MyCoordsTable[MyDevice].y2p[Index] = -1;
                    MyCoordsTable[MyDevice].sc[Index] = -1;
                    MyCoordsTable[MyDevice].buttonnames[Index] = "";
                    MyCoordsTable[MyDevice].cidtolgd[Index] = -1;
                    MyCoordsTable[MyDevice].lgdtocid[Index] = -1;
                }
                for (uint Index = 0; Index < MAX_SC; Index++) {
                    MyCoordsTable[MyDevice].sctocid[Index] = -1;
                }
            }

            // Same load order as for a device. lastkeytypeselected is not reset on this path.
            ReadXMLFile(templatefiles[(int)menudeviceitem.Tag]);

            ShowImage();
            AdjustFormSize();
            LoadKeySizes();
            ClearOutLegends(-1);
        }

        /// <summary>
        /// Resizes the window so the client area below the menu and tool strip exactly fits the
        /// background image. Example: Width 555 with ClientSize.Width 539 gives borderWidth 8, so a
        /// 460 px wide image gives a window 476 px wide. Throws if no image has been loaded.
        /// </summary>
        private void AdjustFormSize()
        {
            Rectangle rectangleClient = RectangleToScreen(ClientRectangle);

            // Height of the title bar: the screen top of the client rectangle minus the window's
            // top edge.
            int titleHeight = rectangleClient.Top - Top;
            int borderWidth = (Width - ClientSize.Width) / 2;

            program.form1.Height = pictureBox1.Image.Height + toolStrip1.Height + menuStrip1.Height + titleHeight + borderWidth;
            program.form1.Width = pictureBox1.Image.Width + 2 * borderWidth;
        }
        /// <summary>
        /// Returns the Name attribute of the root Device element. A missing element or attribute
        /// throws NullReferenceException.
        /// </summary>
        private string GetDevNameFromDevFolder (string rcfilename) {
            XmlDocument doc = new XmlDocument();
            doc.Load(rcfilename);

            return doc.DocumentElement.SelectSingleNode("/Device").Attributes["Name"].InnerText;
        }

        /// <summary>
        /// Parses one device or template XML. It fills the CID table and the scan-code maps,
        /// numbers the legends by ascending scan code, sizes printpanellayouts to the button count,
        /// and works out row and column positions. An empty path returns with devtype left at -1.
        /// </summary>
        public void ReadXMLFile (string rcfilename) {
            devtype = -1;

            if (rcfilename == "")
                return;

            int MyDevice = 0;
            devtype = 0;

            XmlDocument doc = new XmlDocument();
            doc.Load(rcfilename);
            XmlNode MyDeviceNode = doc.DocumentElement.SelectSingleNode("/Device");

            // The value is not used further, but the attribute must exist or the lookup throws
            // NullReferenceException.
            String memorycapacity = MyDeviceNode.Attributes["MemoryCapacity"].InnerText;

            String DevName = MyDeviceNode.Attributes["Name"].InnerText;
            MyCoordsTable[MyDevice].description = DevName;

            String myH;
            String eName;

            String mykeycap;

            // KeyCap is optional. A missing attribute makes the lookup throw
            // NullReferenceException, which is caught and treated as an empty string, giving
            // KeyCap 0.
            try {
                mykeycap = MyDeviceNode.Attributes["KeyCap"].InnerText;
            }
            catch {
                mykeycap = "";
            }
            int mykeycapacity = 0;
            if (mykeycap == "2") {
                mykeycapacity = 2;
            }
            MyCoordsTable[MyDevice].KeyCap = mykeycapacity;
            // Only direct children of the root are examined. Modes supplies the PID and
            // Input/GeneralData/Buttons supplies the keys. Other elements are ignored.
            foreach (XmlNode myNode in doc.DocumentElement.ChildNodes) {
                if (myNode.Name == "Modes") {
                    // The break takes the PID of the first Mode only. A file with several modes
                    // uses the first one.
                    foreach (XmlNode myNode2 in myNode) {
                        eName = myNode2.Attributes["Name"].InnerText;
                        myH = myNode2.Attributes["PID"].InnerText;

                        MyCoordsTable[MyDevice].pid = myH;

                        break;
                    }

                }

                else if (myNode.Name == "Input") {
                    foreach (XmlNode myNode2 in myNode) {
                        if (myNode2.Name == "GeneralData") {
                            foreach (XmlNode myNode3 in myNode2) {
                                if (myNode3.Name == "Buttons") {
                                    int h = 0;
                                    int base_button = 0;
                                    foreach (XmlNode myNode4 in myNode3) {
                                        // Comments and text nodes have null Attributes and are
                                        // skipped. Elements named ProgSwitch and elements whose
                                        // x1, y1, x2 or y2 is the literal string "0" are skipped
                                        // too. Each accepted element must carry all four
                                        // coordinate attributes.
                                        if (myNode4.Attributes != null)
                                            if ((myNode4.Attributes["Name"].InnerText != "ProgSwitch") && (myNode4.Attributes["x1"].InnerText != "0") && (myNode4.Attributes["y1"].InnerText != "0") && (myNode4.Attributes["x2"].InnerText != "0") && (myNode4.Attributes["y2"].InnerText != "0")) {

                                                eName = myNode4.Attributes["Name"].InnerText;
                                                // Only names that start with "Button " followed by
                                                // at least one more character count as keys.
                                                if (eName.Length > 7 && eName.Substring(0, 7) == "Button ") {

                                                    // The Byte of the first accepted button becomes the
                                                    // base, so scan codes are relative to it. Example:
                                                    // base Byte 3 and a button with Byte 3 and Bit 0
                                                    // gives scan code 0.
                                                    if (h == 0)
                                                        base_button = Convert.ToInt32(myNode4.Attributes["Byte"].InnerText);

                                                    int mybyte = Convert.ToInt32(myNode4.Attributes["Byte"].InnerText) - base_button;

                                                    int mybit = Convert.ToInt32(myNode4.Attributes["Bit"].InnerText);
                                                    int sc = 8 * mybyte + mybit;
                                                    // CIDs in the XML are offset by 1000. CID 1007 is
                                                    // stored at index 7.
                                                    int cid = Convert.ToInt32(myNode4.Attributes["CID"].InnerText) - 1000;

                                                    MyCoordsTable[MyDevice].sc[cid] = sc;
                                                    MyCoordsTable[MyDevice].sctocid[sc] = cid;
                                                    MyCoordsTable[MyDevice].x1[cid] = Convert.ToInt32(myNode4.Attributes["x1"].InnerText);
                                                    MyCoordsTable[MyDevice].y1[cid] = Convert.ToInt32(myNode4.Attributes["y1"].InnerText);
                                                    MyCoordsTable[MyDevice].x2[cid] = Convert.ToInt32(myNode4.Attributes["x2"].InnerText);
                                                    MyCoordsTable[MyDevice].y2[cid] = Convert.ToInt32(myNode4.Attributes["y2"].InnerText);

                                                    // The drawn and hit-tested extent starts equal to
                                                    // the XML rectangle.
                                                    MyCoordsTable[MyDevice].x2p[cid] = Convert.ToInt32(myNode4.Attributes["x2"].InnerText);
                                                    MyCoordsTable[MyDevice].y2p[cid] = Convert.ToInt32(myNode4.Attributes["y2"].InnerText);

                                                    MyCoordsTable[MyDevice].buttonnames[cid] = myNode4.Attributes["Name"].InnerText;

                                                    h++;
                                                }
                                            }
                                    }
                                    // If several Buttons elements appear, the count from the last
                                    // one is kept.
                                    buttoncount = h;
                                }
                            }
                        }
                    }
                }

            }
            MyCoordsTable[0].maxbuttons = buttoncount;

            // Dense legend numbering by scan code. Example: CIDs 4, 9 and 2 with scan codes 0, 3
            // and 1 get legend indices 0, 2 and 1.
            int lgdindex = 0;
            for (int SC = 0; SC < MAX_SC; SC++) {
                if (MyCoordsTable[MyDevice].sctocid[SC] != -1) {

                    MyCoordsTable[MyDevice].cidtolgd[MyCoordsTable[MyDevice].sctocid[SC]] = lgdindex;
                    MyCoordsTable[MyDevice].lgdtocid[lgdindex] = MyCoordsTable[MyDevice].sctocid[SC];

                    lgdindex++;
                }
            }

            // Replaces the MAX_CID-sized layout arrays with arrays of exactly buttoncount entries.
            // Every later layout pass depends on this size.
            int MAXKEYS = buttoncount;

            printpanellayouts = new PANEL_LAYOUTS[1];
            printpanellayouts[0].height = new float[MAXKEYS];
            printpanellayouts[0].width = new float[MAXKEYS];
            printpanellayouts[0].top = new float[MAXKEYS];
            printpanellayouts[0].left = new float[MAXKEYS];
            printpanellayouts[0].row = new int[MAXKEYS];
            printpanellayouts[0].col = new int[MAXKEYS];
            printpanellayouts[0].landscape = false;

            //now calculate the row col numbers
            List<int> x1s = new List<int>();
            List<int> y1s = new List<int>();

            for (int i = 0; i < MAX_CID; i++) {
                if (MyCoordsTable[0].x1[i] > -1 && MyCoordsTable[0].x1[i] != 0 && MyCoordsTable[0].x2[i] != 0)
                    if (!x1s.Contains(MyCoordsTable[0].x1[i]))
                        x1s.Add(MyCoordsTable[0].x1[i]);
                if (MyCoordsTable[0].y1[i] > -1 && MyCoordsTable[0].y1[i] != 0 && MyCoordsTable[0].y2[i] != 0)
                    if (!y1s.Contains(MyCoordsTable[0].y1[i]))
                        y1s.Add(MyCoordsTable[0].y1[i]);
            }

            x1s.Sort();
            y1s.Sort();


            // With three distinct x1 values and seven distinct y1 values, colcount is 3 and
            // rowcount is 7.
            rowcount = y1s.Count;
            colcount = x1s.Count;

            // Convert.ToInt16 throws on an empty or non-numeric PID, or on one above 32767, so the
            // XML must carry a Modes/Mode PID.
            int pid = Convert.ToInt16(MyCoordsTable[0].pid);
            // For these PIDs a fixed grid replaces the counted rows and columns. Other PIDs keep
            // the counts.
            switch (pid) {
                case 9999:
                    rowcount = 7;
                    colcount = 5;
                    break;
                case 9998:
                    rowcount = 18;
                    colcount = 13;
                    break;
                case 9997:
                    rowcount = 7;
                    colcount = 13;
                    break;
                case 9996:
                    rowcount = 18;
                    colcount = 5;
                    break;

                case 9995:
                    rowcount = 8;
                    colcount = 6;
                    break;
                case 9994:
                    rowcount = 5 * 4;
                    colcount = 4 * 4;
                    break;
                case 9993:
                    rowcount = 8;
                    colcount = 4 * 4;
                    break;
                case 9992:
                    rowcount = 5 * 4;
                    colcount = 6;
                    break;

            }
            MyCoordsTable[0].rows = rowcount;
            MyCoordsTable[0].cols = colcount;

            // A key's column is the position of its x1 in the sorted list. Example: x1s = [10,
            // 110, 210] and x1 = 110 gives col 1.
            for (int i = 0; i < MAX_CID; i++) {
                int mylgdindex = MyCoordsTable[0].cidtolgd[i];
                if (mylgdindex > -1) {
                    for (int j = 0; j < x1s.Count; j++) {
                        if (MyCoordsTable[0].x1[i]== x1s[j]) {
                            printpanellayouts[0].col[mylgdindex] = j;
                        }
                    }
                    for (int j = 0; j < y1s.Count; j++) {
                        if (MyCoordsTable[0].y1[i]== y1s[j]) {
                            printpanellayouts[0].row[mylgdindex] = j;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads Images/background.png from the folder of the selected XML into the picture box. If
        /// that file is missing the current picture stays. The previous image is disposed only when
        /// a new one actually replaced it, because that same object may still be displayed.
        /// </summary>
        private void ShowImage () {

            Image oldimage = pictureBox1.Image;
            int mydevice = (int)menudeviceitem.Tag;
            if (thismenu == 0) {
                String myimagepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(devicefiles[mydevice]), "Images", "background.png");
                if (System.IO.File.Exists(myimagepath))
                    pictureBox1.Image = Image.FromFile(myimagepath);
            }
            else if (thismenu == 1) {
                String myimagepath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(templatefiles[mydevice]), "Images", "background.png");
                if (System.IO.File.Exists(myimagepath))
                    pictureBox1.Image = Image.FromFile(myimagepath);
            }
            if (oldimage != null && oldimage != pictureBox1.Image)
                oldimage.Dispose();
        }

        /// <summary>
        /// Finds the neighbouring keys a large legend would cover, by searching for keys that sit
        /// exactly 100 px to the right and/or below. keysize 1 (wide) looks right, 2 (tall) looks
        /// down, and 3 (quad) looks down, then right, then below the right-hand neighbour. Example:
        /// a base at (20, 40) has its wide mate at x1 = 120, y1 = 40.
        /// </summary>
        public void FindLargeKeyMates (int thiscid, int keysize) {

            //look through all the x1, y1 and see if any of them won't overlap
            largekeymates.Clear();
            if (keysize == 1) {
                //wide
                int basex = MyCoordsTable[0].x1[thiscid];
                int basey = MyCoordsTable[0].y1[thiscid];
                // The search runs over all MAX_CID slots and keeps the first match. Unused slots
                // hold -1 and cannot match a real base plus 100.
                for (int i = 0; i < MyCoordsTable[0].y1.Count(); i++) {
                    if (MyCoordsTable[0].y1[i] == basey && MyCoordsTable[0].x1[i] == 100 + basex) {
                        largekeymates.Add(i);
                        return;
                    }
                }
            }
            else if (keysize == 2) {
                //tall
                int basex = MyCoordsTable[0].x1[thiscid];
                int basey = MyCoordsTable[0].y1[thiscid];
                for (int i = 0; i < MyCoordsTable[0].y1.Count(); i++) {
                    if (MyCoordsTable[0].x1[i] == basex && MyCoordsTable[0].y1[i] == 100 + basey) {
                        largekeymates.Add(i);
                        return;
                    }
                }
            }
            else if (keysize == 3) {
                //quad
                int basex = MyCoordsTable[0].x1[thiscid];
                int basey = MyCoordsTable[0].y1[thiscid];
                // For a quad the list order is [below, right, below-right]. If a neighbour is
                // missing the list holds fewer than three entries, and PasteLegend then skips the
                // quad layout.
                for (int i = 0; i < MyCoordsTable[0].y1.Count(); i++) {
                    if (MyCoordsTable[0].x1[i] == basex && MyCoordsTable[0].y1[i] == 100 + basey) {
                        largekeymates.Add(i);
                        break;
                    }
                }
                for (int i = 0; i < MyCoordsTable[0].y1.Count(); i++) {
                    if (MyCoordsTable[0].y1[i] == basey && MyCoordsTable[0].x1[i] == 100 + basex) {
                        largekeymates.Add(i);

                        int basex2 = MyCoordsTable[0].x1[i];
                        int basey2 = MyCoordsTable[0].y1[i];
                        for (int j = 0; j < MyCoordsTable[0].y1.Count(); j++) {
                            if (MyCoordsTable[0].x1[j] == basex2 && MyCoordsTable[0].y1[j] == 100 + basey2) {
                                largekeymates.Add(j);
                                return;
                            }
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole picture. It reloads the clean background, copies it into a new
        /// bitmap, and for every CID with an existing legend draws the key-frame image, widens
        /// x2p/y2p for wide, tall and quad types, insets the box, and has DrawLegend paint the
        /// legend. Finally it swaps the new bitmap in and disposes the old one.
        /// </summary>
        public void ShowLegends () {

            // Reloading first throws away previously drawn legends, so a cleared legend disappears
            // from the picture.
            ShowImage();
            if (pictureBox1.Image == null)
                return;

            this.Cursor = Cursors.WaitCursor;

            var newBitmap = new Bitmap(pictureBox1.Image);
            newBitmap.SetResolution(pictureBox1.Image.HorizontalResolution, pictureBox1.Image.VerticalResolution); // Mono's copy has none

            Graphics mygraph = Graphics.FromImage(newBitmap);
            // Walks CIDs in order. Keys without a legend index or without an existing legend are
            // left as bare background.
            for (int thiscid = 0; thiscid < MAX_CID; thiscid++) {

                int lgdindex = MyCoordsTable[devtype].cidtolgd[thiscid];

                if (lgdindex != -1) {
                    if (panellabels[0].labelexisits[lgdindex]) {
                        List<float> myXmax = new List<float>();
                        List<float> myYmax = new List<float>();

                        // The box is built from two corner points: (x1, y1) here, and (x2p, y2p)
                        // after any widening below.
                        myXmax.Add(MyCoordsTable[devtype].x1[thiscid]);
                        myYmax.Add(MyCoordsTable[devtype].y1[thiscid]);

                        string mykeyname = program.form1.panellabels[0].keyname[lgdindex];
                        // Default frame image. It is replaced below according to the legend's key
                        // name, and an unknown name draws no frame.
                        var bitmap_local = pbwide.Image;

                        if (mykeyname == "Standard Wide") {
                            bitmap_local = pbwide.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            // A wide key spans the frame image's width. Example: x1 = 20 with a
                            // 196 px wide frame gives x2p = 216.
                            MyCoordsTable[devtype].x2p[thiscid] = MyCoordsTable[devtype].x1[thiscid] + pbwide.Image.Width;
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }
                        else if (mykeyname == "Standard Tall") {
                            bitmap_local = pbTall.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            MyCoordsTable[devtype].y2p[thiscid] = MyCoordsTable[devtype].y1[thiscid] + pbTall.Image.Height;
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }
                        else if (mykeyname == "Standard Quad") {
                            bitmap_local = pbQuad.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            MyCoordsTable[devtype].x2p[thiscid] = MyCoordsTable[devtype].x1[thiscid] + pbQuad.Image.Width;
                            MyCoordsTable[devtype].y2p[thiscid] = MyCoordsTable[devtype].y1[thiscid] + pbQuad.Image.Height;
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }
                        else if (mykeyname == "Standard Single") {
                            bitmap_local = pbsingle.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }
                        else if (mykeyname == "NevWear Wide") {
                            bitmap_local = pbwidenev.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            // The KeyCap-2 frames subtract one pixel, so the extent ends on the
                            // image's last pixel column or row.
                            MyCoordsTable[devtype].x2p[thiscid] = MyCoordsTable[devtype].x1[thiscid] + pbwidenev.Image.Width - 1;
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }
                        else if (mykeyname == "NevWear Tall") {
                            bitmap_local = pbtallnev.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            MyCoordsTable[devtype].y2p[thiscid] = MyCoordsTable[devtype].y1[thiscid] + pbtallnev.Image.Height - 1;
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }
                        else if (mykeyname == "NevWear Quad") {
                            bitmap_local = pbquadnev.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            MyCoordsTable[devtype].x2p[thiscid] = MyCoordsTable[devtype].x1[thiscid] + pbquadnev.Image.Width - 1;
                            MyCoordsTable[devtype].y2p[thiscid] = MyCoordsTable[devtype].y1[thiscid] + pbquadnev.Image.Height - 1;
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }
                        else if (mykeyname == "NevWear Single") {
                            bitmap_local = pbsinglenev.Image;
                            mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                            myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                            myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);
                        }

                        //Draw the Picture here
                        float maxX = MaxValue(myXmax);
                        float minX = MinValue(myXmax);
                        float maxY = MaxValue(myYmax);
                        float minY = MinValue(myYmax);

                        // Insets the legend inside the frame. Example: x1 = 20 and x2p = 216 with
                        // KeyCap 0 gives 24..212, a 188 px wide legend. KeyCap 2 uses 11 px on
                        // each side instead.
                        if (MyCoordsTable[devtype].KeyCap == 2) {
                            minX += 11;
                            minY += 11;
                            maxX -= 11;
                            maxY -= 11;
                        }
                        else if (MyCoordsTable[devtype].KeyCap == 0) {
                            minX += 4;
                            minY += 4;
                            maxX -= 4;
                            maxY -= 4;
                        }

                        DrawLegend(mygraph, minX, maxX, minY, maxY, lgdindex);
                    }
                }

            }

            // The graphics object is released before the picture box gets the new bitmap, and the
            // old bitmap is disposed since nothing else refers to it.
            mygraph.Dispose();
            pictureBox1.Image.Dispose();
            pictureBox1.Image = newBitmap;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Draws only the key at currentcid on top of the existing picture, without reloading the
        /// background. PasteLegend calls it after setting x2p and y2p, which are used here
        /// unchanged. currentcid must be a valid CID.
        /// </summary>
        public void ShowLegendsSingle () {

            if (pictureBox1.Image == null)
                return;

            var newBitmap = new Bitmap(pictureBox1.Image);
            newBitmap.SetResolution(pictureBox1.Image.HorizontalResolution, pictureBox1.Image.VerticalResolution); // Mono's copy has none

            Graphics mygraph = Graphics.FromImage(newBitmap);
            int thiscid = currentcid;


            // A CID with no legend index, or with no existing legend, leaves the bitmap as it was;
            // it is still copied and swapped in.
            int lgdindex = MyCoordsTable[devtype].cidtolgd[thiscid];

            if (lgdindex != -1) {
                if (panellabels[0].labelexisits[lgdindex]) {
                    List<float> myXmax = new List<float>();
                    List<float> myYmax = new List<float>();

                    myXmax.Add(MyCoordsTable[devtype].x1[thiscid]);
                    myYmax.Add(MyCoordsTable[devtype].y1[thiscid]);
                    myXmax.Add(MyCoordsTable[devtype].x2p[thiscid]);
                    myYmax.Add(MyCoordsTable[devtype].y2p[thiscid]);

                    string mykeyname = program.form1.panellabels[0].keyname[lgdindex];
                    var bitmap_local = pbwide.Image;
                    if (mykeyname == "Standard Wide") {
                        bitmap_local = pbwide.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }
                    else if (mykeyname == "NevWear Wide") {
                        bitmap_local = pbwidenev.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }
                    else if (mykeyname == "Standard Tall") {
                        bitmap_local = pbTall.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }
                    else if (mykeyname == "NevWear Tall") {
                        bitmap_local = pbtallnev.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }
                    else if (mykeyname == "Standard Quad") {
                        bitmap_local = pbQuad.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }
                    else if (mykeyname == "NevWear Quad") {
                        bitmap_local = pbquadnev.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }
                    else if (mykeyname == "Standard Single") {
                        bitmap_local = pbsingle.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }
                    else if (mykeyname == "NevWear Single") {
                        bitmap_local = pbsinglenev.Image;
                        mygraph.DrawImage(bitmap_local, myXmax[0], myYmax[0]);
                    }

                    //Draw the Picture here
                    float maxX = MaxValue(myXmax);
                    float minX = MinValue(myXmax);
                    float maxY = MaxValue(myYmax);
                    float minY = MinValue(myYmax);

                    if (MyCoordsTable[devtype].KeyCap == 2) {
                        minX += 11;
                        minY += 11;
                        maxX -= 11;
                        maxY -= 11;
                    }
                    else if (MyCoordsTable[devtype].KeyCap == 0) {
                        minX += 4;
                        minY += 4;
                        maxX -= 4;
                        maxY -= 4;
                    }

                    DrawLegend(mygraph, minX, maxX, minY, maxY, lgdindex);
                }
            }

            mygraph.Dispose();
            pictureBox1.Image.Dispose();
            pictureBox1.Image = newBitmap;
        }

        /// <summary>
        /// Copies the image into a Bitmap and clones the requested region. The region must lie
        /// inside the image, or Clone throws.
        /// </summary>
        private static Image cropImage (Image img, Rectangle cropArea) {
            var bmpImage = new Bitmap(img);
            return bmpImage.Clone(cropArea, bmpImage.PixelFormat);
        }

        /// <summary>
        /// Linear reverse lookup from legend index to CID. When no CID maps to the index the loop
        /// runs to the end and returns MAX_CID (512), not -1.
        /// </summary>
        private int LgdToCID (int lgdindex) {
            int i = -1;
            for (i = 0; i < MAX_CID; i++) {
                if (MyCoordsTable[0].cidtolgd[i] == lgdindex) {
                    return i;
                }
            }
            return i;
        }

        /// <summary>
        /// Requires at least one element, since Array[0] is read first. Every shown caller passes
        /// two values.
        /// </summary>
        public static float MaxValue (List<float> Array) {
            float Maximum = Array[0];
            for (int i = 1; i < Array.Count; i++) {
                if (Array[i] > Maximum) {
                    Maximum = Array[i];
                }
            }
            return Maximum;
        }

        public static float MinValue (List<float> Array) {
            float Minimum = Array[0];
            for (int i = 1; i < Array.Count; i++) {
                if (Array[i] < Minimum) {
                    Minimum = Array[i];
                }
            }
            return Minimum;
        }

        /// <summary>
        /// Records the key under the pointer on any button press, so the context menu's Opening
        /// handler knows which key was hit. The point is divided by graphiczoom and matched against
        /// x1..x2p and y1..y2p; the first CID that contains it wins.
        /// </summary>
        private void pictureBox1_MouseDown (object sender, MouseEventArgs e) {
            if (devtype == -1)
                return;

            Point mouseLoc = new Point(e.X, e.Y);
            currentcid = -1;

            // Convert.ToInt32 of a double rounds half to even, so 12.5 becomes 12 and 13.5 becomes
            // 14.
            var x = Convert.ToInt32(mouseLoc.X / (MyCoordsTable[devtype].graphiczoom));
            var y = Convert.ToInt32(mouseLoc.Y / (MyCoordsTable[devtype].graphiczoom));

            int mycid = 0;

            for (int Index = 0; Index < MAX_CID; Index++) {
                if ((x >= MyCoordsTable[devtype].x1[Index]) && (x <= MyCoordsTable[devtype].x2p[Index]) &&
                    (y >= MyCoordsTable[devtype].y1[Index]) && (y <= MyCoordsTable[devtype].y2p[Index])) {
                    mycid = Index;
                    break;
                }
            }

            // CID 0 doubles as "nothing hit", so currentcid stays -1 when no key, or only CID 0,
            // contains the point.
            if (mycid != 0) {
                currentcid = mycid;
            }

            return;
        }

        /// <summary>
        /// Shows the key's name as the tooltip while the pointer is over a key. The text is set
        /// only when the pointer enters a different CID, and it is cleared when no key is under the
        /// pointer.
        /// </summary>
        private void pictureBox1_MouseMove (object sender, MouseEventArgs e) {
            if (devtype == -1)
                return;

            Point mouseLoc = new Point(e.X, e.Y);

            var x = Convert.ToInt32(mouseLoc.X / (MyCoordsTable[devtype].graphiczoom));
            var y = Convert.ToInt32(mouseLoc.Y / (MyCoordsTable[devtype].graphiczoom));

            int mycid = 0;
            for (int Index = 0; Index < MAX_CID; Index++) {
                if ((x >= MyCoordsTable[devtype].x1[Index]) && (x <= MyCoordsTable[devtype].x2p[Index]) &&
                    (y >= MyCoordsTable[devtype].y1[Index]) && (y <= MyCoordsTable[devtype].y2p[Index])) {
                    mycid = Index;
                    break;
                }
            }
            if (mycid != 0 && mycid != lastcid) {
                toolTip1.SetToolTip(this.pictureBox1, MyCoordsTable[devtype].buttonnames[mycid]);
            }
            if (mycid == 0) {
                toolTip1.SetToolTip(this.pictureBox1, null);
            }
            lastcid = mycid;

            return;
        }

        /// <summary>
        /// Resets legend settings to defaults. indx -1 reallocates every per-legend array at
        /// buttoncount size, renames the document to Untitled.lgd and resets all legends. Any other
        /// indx resets just that legend. The staging slot is reset in both cases. LoadKeySizes must
        /// already have run, and printpanellayouts must have at least buttoncount entries.
        /// </summary>
        private void ClearOutLegends (int indx) {
            int mycount = 1;
            int mystart = indx;
            int myend = indx + 1;
            if (indx == -1) {
                mystart = 0;
                mycount = buttoncount;
                myend = mycount;
                // Rebuilding the arrays here makes their lengths equal buttoncount. Doc_PrintPage
                // and the export later use buttonname.Count() as the legend count.
                panellabels = new PANEL_LABELS[1];

                panellabels[0].labelexisits = new bool[mycount];
                panellabels[0].lines = new string[3, mycount];
                panellabels[0].defaultcaption = new string[mycount];
                panellabels[0].bordercolor = new Color[mycount];
                panellabels[0].bkgcolor = new Color[mycount];
                panellabels[0].penwidth = new int[mycount];
                panellabels[0].fonts = new Font[3, mycount];
                panellabels[0].textcolors = new Color[3, mycount];
                panellabels[0].alignments = new ContentAlignment[3, mycount];
                panellabels[0].numlines = new int[mycount];
                panellabels[0].rawimage = new Image[mycount];
                panellabels[0].imagepath = new String[mycount];
                panellabels[0].stretch = new Boolean[mycount];
                panellabels[0].square = new Boolean[mycount];
                panellabels[0].coverage = new int[mycount];
                panellabels[0].buttonname = new string[mycount];
                panellabels[0].keywidth = new double[mycount];
                panellabels[0].keyheight = new double[mycount];
                panellabels[0].keyname = new string[mycount];
                panellabels[0].keycolor = new int[mycount];
                panellabels[0].defaultkeyname = new string[mycount];
                panellabels[0].applyimage = new Boolean[mycount];

                currentpanellabel = new PANEL_LABELS[1];

                // Some staging arrays get buttoncount entries and some get one. Only index 0 is
                // ever written or read.
                currentpanellabel[0].labelexisits = new bool[mycount];
                currentpanellabel[0].lines = new string[3, 1];
                currentpanellabel[0].defaultcaption = new string[mycount];
                currentpanellabel[0].bordercolor = new Color[1];
                currentpanellabel[0].bkgcolor = new Color[1];
                currentpanellabel[0].penwidth = new int[1];
                currentpanellabel[0].fonts = new Font[3, 1];
                currentpanellabel[0].textcolors = new Color[3, 1];
                currentpanellabel[0].alignments = new ContentAlignment[3, 1];
                currentpanellabel[0].numlines = new int[1];
                currentpanellabel[0].rawimage = new Image[1];
                currentpanellabel[0].imagepath = new String[1];
                currentpanellabel[0].stretch = new Boolean[mycount];
                currentpanellabel[0].square = new Boolean[mycount];
                currentpanellabel[0].coverage = new int[mycount];
                currentpanellabel[0].buttonname = new string[mycount];
                currentpanellabel[0].keyname = new string[mycount];
                currentpanellabel[0].keycolor = new int[mycount];
                currentpanellabel[0].keywidth = new double[mycount];
                currentpanellabel[0].keyheight = new double[mycount];
                currentpanellabel[0].defaultkeyname = new string[mycount];
                currentpanellabel[0].applyimage = new Boolean[mycount];

                legendfilename = "Untitled.lgd";

                program.form1.Text = Path.GetFileName(legendfilename) + " - LegendWorks";
            }
            for (int i = mystart; i < myend; i++) {
                // Marks the legend as unplaced for printing until a layout pass fills it.
                printpanellayouts[0].height[i] = -1;
                printpanellayouts[0].width[i] = -1;
                printpanellayouts[0].top[i] = -1;
                printpanellayouts[0].left[i] = -1;

                panellabels[0].labelexisits[i] = false;
                panellabels[0].lines[0, i] = "";
                panellabels[0].lines[1, i] = "";
                panellabels[0].defaultcaption[i] = "";
                panellabels[0].lines[2, i] = "";
                panellabels[0].bordercolor[i] = Color.Black;
                // Transparent here is saved as an empty BkgColor value, and an empty value reads
                // back as Transparent.
                panellabels[0].bkgcolor[i] = Color.Transparent;

                panellabels[0].penwidth[i] = 0;
                panellabels[0].fonts[0, i] = new Font("Arial", 8);
                panellabels[0].fonts[1, i] = new Font("Arial", 8);
                panellabels[0].fonts[2, i] = new Font("Arial", 8);
                panellabels[0].textcolors[0, i] = Color.Black;
                panellabels[0].textcolors[1, i] = Color.Black;
                panellabels[0].textcolors[2, i] = Color.Black;
                panellabels[0].alignments[0, i] = System.Drawing.ContentAlignment.TopCenter;
                panellabels[0].alignments[1, i] = System.Drawing.ContentAlignment.MiddleCenter;
                panellabels[0].alignments[2, i] = System.Drawing.ContentAlignment.BottomCenter;

                panellabels[0].imagepath[i] = "";
                panellabels[0].numlines[i] = 3;
                panellabels[0].rawimage[i] = null;
                panellabels[0].stretch[i] = true;
                panellabels[0].square[i] = false;
                panellabels[0].coverage[i] = 100;
                // The name is taken from CID i + 1 of the coordinate table, not from the CID
                // mapped to legend i.
                panellabels[0].buttonname[i] = MyCoordsTable[0].buttonnames[i + 1];

                // Parsed with the invariant culture because the strings use '.' as the decimal
                // point, whatever the user's locale.
                panellabels[0].keywidth[i] = Convert.ToDouble(keywidths[defaultkeywidth], CultureInfo.InvariantCulture);
                panellabels[0].keyheight[i] = Convert.ToDouble(keyheights[defaultkeyheight], CultureInfo.InvariantCulture);
                panellabels[0].keycolor[i] = 0;
                panellabels[0].applyimage[i] = true;
                // Marks which single key type belongs to this device's family: entry 0 names for
                // KeyCap 0, entry 4 names for KeyCap 2.
                panellabels[0].defaultkeyname[i] = "Standard Single";
                if (MyCoordsTable[0].KeyCap == 2)
                    panellabels[0].defaultkeyname[i] = "NevWear Single";

                panellabels[0].keyname[i] = keynames[defaultkeyname];
            }
            // Staging-slot defaults: a white background, and key size and name taken from entry 0
            // of the lists.
            for (int i = 0; i < 1; i++) {
                currentpanellabel[0].labelexisits[i] = false;
                currentpanellabel[0].lines[0, i] = "";
                currentpanellabel[0].lines[1, i] = "";
                currentpanellabel[0].lines[2, i] = "";
                currentpanellabel[0].defaultcaption[i] = "";
                currentpanellabel[0].bordercolor[i] = Color.Black;
                currentpanellabel[0].bkgcolor[i] = Color.White;

                currentpanellabel[0].penwidth[i] = 0;
                currentpanellabel[0].fonts[0, i] = new Font("Arial", 8);
                currentpanellabel[0].fonts[1, i] = new Font("Arial", 8);
                currentpanellabel[0].fonts[2, i] = new Font("Arial", 8);
                currentpanellabel[0].textcolors[0, i] = Color.Black;
                currentpanellabel[0].textcolors[1, i] = Color.Black;
                currentpanellabel[0].textcolors[2, i] = Color.Black;
                currentpanellabel[0].alignments[0, i] = System.Drawing.ContentAlignment.TopCenter;
                currentpanellabel[0].alignments[1, i] = System.Drawing.ContentAlignment.MiddleCenter;
                currentpanellabel[0].alignments[2, i] = System.Drawing.ContentAlignment.BottomCenter;
                currentpanellabel[0].imagepath[i] = "";
                currentpanellabel[0].numlines[i] = 3;
                currentpanellabel[0].rawimage[i] = null;
                currentpanellabel[0].stretch[i] = true;
                currentpanellabel[0].square[i] = false;
                currentpanellabel[0].coverage[i] = 100;
                currentpanellabel[0].buttonname[i] = MyCoordsTable[0].buttonnames[i + 1];
                currentpanellabel[0].keywidth[i] = Convert.ToDouble(keywidths[0], CultureInfo.InvariantCulture);
                currentpanellabel[0].keyheight[i] = Convert.ToDouble(keyheights[0], CultureInfo.InvariantCulture);
                currentpanellabel[0].keycolor[i] = 0;
                currentpanellabel[0].applyimage[i] = true;
                currentpanellabel[0].defaultkeyname[i] = "Standard Single";
                if (MyCoordsTable[0].KeyCap == 2)
                    currentpanellabel[0].defaultkeyname[i] = "NevWear Single";

                currentpanellabel[0].keyname[i] = keynames[0];
            }
        }

        /// <summary>
        /// Rebuilds the eight fixed key types (entries 0-3 for KeyCap 0, 4-7 for KeyCap 2) with
        /// their width and height strings. It copies the device's offsets and centres into the form
        /// fields and picks the default key type. Certain PIDs force a default; any other PID gets
        /// entry 4 when KeyCap is 2, otherwise entry 0.
        /// </summary>
        public void LoadKeySizes () {
            keynames.Clear();
            keywidths.Clear();
            keyheights.Clear();

            keynames.Add("Standard Single");  // 0
            keywidths.Add("14.0");
            keyheights.Add("13.0");

            keynames.Add("Standard Wide"); // 1
            keywidths.Add("33.0");
            keyheights.Add("13.0");

            keynames.Add("Standard Tall"); // 2
            keywidths.Add("14.0");
            keyheights.Add("32.0");

            keynames.Add("Standard Quad"); // 3
            keywidths.Add("33.0");
            keyheights.Add("32.0");

            keynames.Add("NevWear Single");  // 4
            keywidths.Add("11.5");
            keyheights.Add("11.5");

            keynames.Add("NevWear Wide"); // 5
            keywidths.Add("30.0");
            keyheights.Add("11.5");

            keynames.Add("NevWear Tall"); // 6
            keywidths.Add("11.5");
            keyheights.Add("30.0");

            keynames.Add("NevWear Quad"); // 7
            keywidths.Add("30.0");
            keyheights.Add("30.0");

            // Convert.ToInt32 throws if the table has no numeric PID, so this must run after a
            // successful ReadXMLFile.
            int pid = Convert.ToInt32(MyCoordsTable[0].pid);
            xoffset = MyCoordsTable[0].xoffset;
            yoffset = MyCoordsTable[0].yoffset;
            centersX = MyCoordsTable[0].xcenter;
            centersY = MyCoordsTable[0].ycenter;
            // Width, height and name always share one index, so they stay consistent. Example: PID
            // 9997 picks entry 2 for all three.
            switch (pid) {
                case 9999:
                    defaultkeyheight = 3;
                    defaultkeywidth = 3;
                    defaultkeyname = 3;
                    break;
                case 9998:
                    defaultkeyheight = 0;
                    defaultkeywidth = 0;
                    defaultkeyname = 0;
                    break;
                case 9997:
                    defaultkeyheight = 2;
                    defaultkeywidth = 2;
                    defaultkeyname = 2;
                    break;
                case 9996:
                    defaultkeyheight = 1;
                    defaultkeywidth = 1;
                    defaultkeyname = 1;
                    break;
                case 9995:
                    defaultkeyheight = 7;
                    defaultkeywidth = 7;
                    defaultkeyname = 7;                    
                    break;
                case 9994:
                    defaultkeyheight = 4;
                    defaultkeywidth = 4;
                    defaultkeyname = 4;
                    break;
                case 9993:
                    defaultkeyheight = 6;
                    defaultkeywidth = 6;
                    defaultkeyname = 6;
                    break;
                case 9992:
                    defaultkeyheight = 5;
                    defaultkeywidth = 5;
                    defaultkeyname = 5;                    
                    break;


                default:
                    if (MyCoordsTable[0].KeyCap == 2) {
                        defaultkeyname = 4;
                    }
                    else {
                        defaultkeyname = 0;
                    }
                    defaultkeyheight = defaultkeyname;
                    defaultkeywidth = defaultkeyname;
                    break;
            }
        }

        private void newtoolStripButton_Click (object sender, EventArgs e) {
            // Ignored until a device or template is loaded.
            if (devtype == -1)
                return;
            newToolStripMenuItem_Click(this, null);
        }

        /// <summary>
        /// Cancels the context menu when no device is loaded or the last press hit no key.
        /// Otherwise its bold first item shows the key's name.
        /// </summary>
        private void contextMenuStrip1_Opening (object sender, CancelEventArgs e) {
            if (devtype == -1) {
                e.Cancel = true;
                return;
            }
            if (currentcid == -1) {
                e.Cancel = true;
                return;
            }
            titletoolStripMenuItem.Text = MyCoordsTable[devtype].buttonnames[currentcid];
        }

        /// <summary>
        /// Resets the right-clicked key's legend. The full redraw reloads the background, so the
        /// cleared legend disappears, and the document becomes dirty.
        /// </summary>
        private void clearLegendToolStripMenuItem_Click (object sender, EventArgs e) {
            ClearOutLegends(MyCoordsTable[devtype].cidtolgd[currentcid]);
            ShowLegends();
            changes = true;
            savetoolStripButton.Enabled = true;
        }

        private void opentoolStripButton_Click (object sender, EventArgs e) {
            openToolStripMenuItem_Click(this, null);
        }

        /// <summary>
        /// Writes the .lgd text format. The first line is "PID=&lt;pid&gt;". Each existing legend n
        /// then gets lines of the form "n_Name=value", where n is the legend index, not the CID.
        /// ReadLegendFile parses exactly these lines back. Afterwards the title shows the file name
        /// and the dirty flag is cleared.
        /// </summary>
        public void SaveLegendFile (string lfilename) {

            if (devtype == -1)
                return;
            StreamWriter w3 = File.CreateText(lfilename);
            // ReadLegendFile uses this line to reselect the same device before applying any legend
            // lines.
            w3.WriteLine("PID=" + MyCoordsTable[devtype].pid);

            for (int n = 0; n < buttoncount; n++) {
                if (program.form1.panellabels[0].labelexisits[n]) {

                    string t = "";
                    string pth = "";
                    t = n.ToString() + "_ButtonName=" + program.form1.panellabels[0].buttonname[n];
                    w3.WriteLine(t);
                    t = n.ToString() + "_Text1Text=" + program.form1.panellabels[0].lines[0, n];
                    w3.WriteLine(t);
                    t = n.ToString() + "_Text2Text=" + program.form1.panellabels[0].lines[1, n];
                    w3.WriteLine(t);
                    t = n.ToString() + "_Text3Text=" + program.form1.panellabels[0].lines[2, n];
                    w3.WriteLine(t);
                    // Colour channels are written red, blue, green. ColorFromRGB reads them in
                    // that same order, so values survive a save and load.
                    t = n.ToString() + "_Text1Color=" + program.form1.panellabels[0].textcolors[0, n].R.ToString() + "," + program.form1.panellabels[0].textcolors[0, n].B.ToString() + "," + program.form1.panellabels[0].textcolors[0, n].G.ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_Text2Color=" + program.form1.panellabels[0].textcolors[1, n].R.ToString() + "," + program.form1.panellabels[0].textcolors[1, n].B.ToString() + "," + program.form1.panellabels[0].textcolors[1, n].G.ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_Text3Color=" + program.form1.panellabels[0].textcolors[2, n].R.ToString() + "," + program.form1.panellabels[0].textcolors[2, n].B.ToString() + "," + program.form1.panellabels[0].textcolors[2, n].G.ToString();
                    w3.WriteLine(t);
                    // Alignment is written as the integer value of the ContentAlignment enum and
                    // cast straight back on read.
                    t = n.ToString() + "_Text1Align=" + Convert.ToInt32(program.form1.panellabels[0].alignments[0, n]).ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_Text2Align=" + Convert.ToInt32(program.form1.panellabels[0].alignments[1, n]).ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_Text3Align=" + Convert.ToInt32(program.form1.panellabels[0].alignments[2, n]).ToString();
                    w3.WriteLine(t);

                    // In a locale whose decimal separator is ',' the size would appear as "8,25"
                    // and break the comma-separated field. It is rewritten as "8.25", giving a
                    // line like "Arial,8.25,1", which FontFromString parses.
                    string fsz = program.form1.panellabels[0].fonts[0, n].Size.ToString();
                    if (program.form1.panellabels[0].fonts[0, n].Size.ToString().IndexOf(",") != -1)
                        fsz = fsz.Replace(",", ".");

                    t = n.ToString() + "_Text1Font=" + program.form1.panellabels[0].fonts[0, n].Name + "," + fsz + "," + Convert.ToInt32(program.form1.panellabels[0].fonts[0, n].Style).ToString();

                    w3.WriteLine(t);
                    fsz = program.form1.panellabels[0].fonts[1, n].Size.ToString();
                    if (program.form1.panellabels[0].fonts[1, n].Size.ToString().IndexOf(",") != -1)
                        fsz = fsz.Replace(",", ".");

                    t = n.ToString() + "_Text2Font=" + program.form1.panellabels[0].fonts[1, n].Name + "," + fsz + "," + Convert.ToInt32(program.form1.panellabels[0].fonts[1, n].Style).ToString();

                    w3.WriteLine(t);
                    fsz = program.form1.panellabels[0].fonts[2, n].Size.ToString();
                    if (program.form1.panellabels[0].fonts[2, n].Size.ToString().IndexOf(",") != -1)
                        fsz = fsz.Replace(",", ".");

                    t = n.ToString() + "_Text3Font=" + program.form1.panellabels[0].fonts[2, n].Name + "," + fsz + "," + Convert.ToInt32(program.form1.panellabels[0].fonts[2, n].Style).ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_NumLines=" + program.form1.panellabels[0].numlines[n].ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_BorderColor=" + program.form1.panellabels[0].bordercolor[n].R.ToString() + "," + program.form1.panellabels[0].bordercolor[n].B.ToString() + "," + program.form1.panellabels[0].bordercolor[n].G.ToString();
                    w3.WriteLine(t);
                    // Only the named Color.Transparent reports the Name "Transparent". It is
                    // written as an empty value, and ColorFromRGB turns an empty value back into
                    // Transparent.
                    if (program.form1.panellabels[0].bkgcolor[n].Name == "Transparent")
                        t = n.ToString() + "_BkgColor=";
                    else
                        t = n.ToString() + "_BkgColor=" + program.form1.panellabels[0].bkgcolor[n].R.ToString() + "," + program.form1.panellabels[0].bkgcolor[n].B.ToString() + "," + program.form1.panellabels[0].bkgcolor[n].G.ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_BorderWidth=" + program.form1.panellabels[0].penwidth[n].ToString();
                    w3.WriteLine(t);

                    pth = program.form1.panellabels[0].imagepath[n];
                    // Images stored in the program's Legends folder are written as
                    // "*\Legends\<name>", so ReadLegendFile can rebuild the path from wherever the
                    // program is installed.
                    if (pth != "" && System.IO.Path.GetDirectoryName(program.form1.panellabels[0].imagepath[n]) == Path.Combine(Application.StartupPath, "Legends")) {
                        pth = "*\\Legends\\" + System.IO.Path.GetFileName(program.form1.panellabels[0].imagepath[n]);
                    }
                    t = n.ToString() + "_ImagePath=" + pth;
                    w3.WriteLine(t);
                    pth = "True";
                    if (program.form1.panellabels[0].square[n] == false)
                        pth = "False";
                    t = n.ToString() + "_Square=" + pth;
                    w3.WriteLine(t);
                    pth = "True";
                    if (program.form1.panellabels[0].stretch[n] == false)
                        pth = "False";
                    t = n.ToString() + "_Stretch=" + pth;
                    w3.WriteLine(t);

                    // Invariant culture keeps '.' as the decimal point, matching the invariant
                    // parse in ReadLegendFile.
                    t = n.ToString() + "_KeyWidth=" + program.form1.panellabels[0].keywidth[n].ToString(CultureInfo.InvariantCulture);
                    w3.WriteLine(t);
                    t = n.ToString() + "_KeyHeight=" + program.form1.panellabels[0].keyheight[n].ToString(CultureInfo.InvariantCulture);
                    w3.WriteLine(t);
                    t = n.ToString() + "_KeyName=" + program.form1.panellabels[0].keyname[n];
                    w3.WriteLine(t);
                    t = n.ToString() + "_KeyColor=" + program.form1.panellabels[0].keycolor[n].ToString();
                    w3.WriteLine(t);
                    t = n.ToString() + "_Coverage=" + program.form1.panellabels[0].coverage[n].ToString();
                    w3.WriteLine(t);
                    pth = "True";
                    if (program.form1.panellabels[0].applyimage[n] == false)
                        pth = "False";
                    t = n.ToString() + "_ApplyImage=" + pth;
                    w3.WriteLine(t);

                }

            }
            w3.Close();

            program.form1.Text = Path.GetFileName(legendfilename) + " - LegendWorks";
            changes = false;
            savetoolStripButton.Enabled = false;
        }

        private void savetoolStripButton_Click (object sender, EventArgs e) {
            saveToolStripMenuItem_Click(this, null);
        }

        /// <summary>
        /// Asks for a file name and saves. Cancelling returns with changes still true, which every
        /// unsaved-changes prompt checks afterwards to abort. Ignored until a device is loaded.
        /// </summary>
        private void saveAsToolStripMenuItem_Click (object sender, EventArgs e) {

            if (devtype == -1)
                return;

            if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;

            this.Cursor = Cursors.WaitCursor;
            legendfilename = saveFileDialog1.FileName;
            SaveLegendFile(legendfilename);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// An unnamed document ("" or Untitled.lgd) is routed through Save As so the user picks a
        /// file name.
        /// </summary>
        private void saveToolStripMenuItem_Click (object sender, EventArgs e) {
            if (legendfilename == "" || legendfilename == "Untitled.lgd") {
                saveAsToolStripMenuItem_Click(this, null);
                return;
            }
            SaveLegendFile(legendfilename);
        }

        /// <summary>
        /// Loads a .lgd file in two steps. First it finds the PID and selects the matching device
        /// or template, which reallocates the legend arrays at that device's size. Then it applies
        /// every "index_Name=value" line. Finally it redraws the picture and adopts the file name.
        /// A missing file only restores the cursor.
        /// </summary>
        private void ReadLegendFile (string filename) {
            this.Cursor = Cursors.WaitCursor;
            if (devtype != -1)
                ClearOutLegends(-1);

            int mypid = -1;

            if (File.Exists(filename)) {
                StreamReader reader = File.OpenText(filename);

                string contents = "";
                bool pidpresent = false;
                // The first line that contains "PID" anywhere is taken as the PID line. Everything
                // after its first '=' must parse as an integer, or Convert.ToInt32 throws.
                while ((contents = reader.ReadLine()) != null) {
                    if (contents.Contains("PID")) {
                        pidpresent = true;
                        int eqindex = contents.IndexOf("=");
                        mypid = Convert.ToInt32(contents.Substring(eqindex + 1, contents.Length - eqindex - 1));
                        // Selecting the device runs its menu handler, which may prompt about
                        // unsaved changes, and ClearOutLegends(-1) resizes panellabels for the new
                        // button count.
                        SelectDeviceFromPID(mypid);
                        break;
                    }
                }
                if (pidpresent == false) {
                    // Fallback for files without a PID line: the four characters after "_Script_"
                    // in the file name. Example: "Keys_Script_1029.lgd" gives PID 1029.
                    if (filename.Contains("_Script_")) {
                        int scindex = filename.IndexOf("_Script_");
                        try {
                            mypid = Convert.ToInt32(filename.Substring(scindex + 8, 4));
                            SelectDeviceFromPID(mypid);
                        }
                        catch {
                            reader.Close();
                            MessageBox.Show("Missing PID in file: " + filename, "LegendWorks", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    else {
                        reader.Close();
                        MessageBox.Show("Missing PID in file: " + filename, "LegendWorks", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // The first pass read through the whole file without finding a PID line, so
                    // the file is reopened to parse the legend lines from the start.
                    reader.Close();

                    reader = File.OpenText(filename);
                }
                // When a PID line was found, reading continues from the line after it. Example:
                // "5_Text1Font=Arial,8.25,1" gives legend 5, identifier "Text1Font" and value
                // "Arial,8.25,1".
                while ((contents = reader.ReadLine()) != null) {
                    if (contents.Contains("_")) {
                        //get the index of {0}_
                        string indexstr = contents.Substring(0, contents.IndexOf("_"));
                        int lgdindex = -1;
                        try {
                            // The text before the first '_' must be an integer. Otherwise a
                            // warning is shown and the line is skipped, because lgdindex stays -1.
                            lgdindex = Convert.ToInt32(indexstr);
                        }
                        catch {
                            MessageBox.Show("Not a valid integer in legend file: " + filename, "LegendWorks", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        if (lgdindex != -1) {
                            // Indices beyond the current device's button count are dropped without
                            // a message.
                            if (lgdindex < buttoncount) {
                                // Any line for an index, even one with an unknown identifier,
                                // marks that legend as existing.
                                panellabels[0].labelexisits[lgdindex] = true;
                                // The identifier lies between the first '_' and the first '='. The
                                // value is everything after the first '=', so '=' inside text is
                                // kept.
                                String identifier = contents.Substring(contents.IndexOf("_") + 1, (contents.IndexOf("=") - contents.IndexOf("_") - 1));
                                String value = contents.Substring(contents.IndexOf("=") + 1);
                                switch (identifier) {
                                    case "ButtonName":
                                        panellabels[0].buttonname[lgdindex] = value;
                                        break;
                                    case "Text1Text":
                                        panellabels[0].lines[0, lgdindex] = value;
                                        break;
                                    case "Text2Text":
                                        panellabels[0].lines[1, lgdindex] = value;
                                        break;
                                    case "Text3Text":
                                        panellabels[0].lines[2, lgdindex] = value;
                                        break;
                                    case "Text1Color":
                                        panellabels[0].textcolors[0, lgdindex] = ColorFromRGB(value);
                                        break;
                                    case "Text2Color":
                                        panellabels[0].textcolors[1, lgdindex] = ColorFromRGB(value);
                                        break;
                                    case "Text3Color":
                                        panellabels[0].textcolors[2, lgdindex] = ColorFromRGB(value);
                                        break;
                                    case "Text1Align":
                                        panellabels[0].alignments[0, lgdindex] = (ContentAlignment)Convert.ToInt32(value);
                                        break;
                                    case "Text2Align":
                                        panellabels[0].alignments[1, lgdindex] = (ContentAlignment)Convert.ToInt32(value);
                                        break;
                                    case "Text3Align":
                                        panellabels[0].alignments[2, lgdindex] = (ContentAlignment)Convert.ToInt32(value);
                                        break;
                                    case "Text1Font":
                                        panellabels[0].fonts[0, lgdindex] = FontFromString(value);
                                        break;
                                    case "Text2Font":
                                        panellabels[0].fonts[1, lgdindex] = FontFromString(value);
                                        break;
                                    case "Text3Font":
                                        panellabels[0].fonts[2, lgdindex] = FontFromString(value);
                                        break;
                                    case "BorderColor":
                                        panellabels[0].bordercolor[lgdindex] = ColorFromRGB(value);
                                        break;
                                    case "BkgColor":
                                        panellabels[0].bkgcolor[lgdindex] = ColorFromRGB(value);
                                        break;
                                    case "BorderWidth":
                                        int penwidth = -1;
                                        try {
                                            penwidth = Convert.ToInt32(value);
                                        }
                                        catch {
                                            MessageBox.Show("Bad BorderWidth in the legend file: " + filename, "Error in Legend File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            penwidth = 0;
                                        }
                                        panellabels[0].penwidth[lgdindex] = penwidth;
                                        break;
                                    // Three stored forms: a path without '*' is used as is;
                                    // "*\Legends\<name>" maps into the program's Legends folder;
                                    // any other '*' form looks for the file name next to the .lgd
                                    // file. A missing file leads to an offer to locate it by hand.
                                    case "ImagePath":
                                        if (value.IndexOf("*") == -1) {
                                            panellabels[0].imagepath[lgdindex] = value;
                                        }
                                        else if (value.IndexOf("*\\Legends") != -1) {
                                            panellabels[0].imagepath[lgdindex] = Path.Combine(Application.StartupPath, "Legends", System.IO.Path.GetFileName(value));
                                        }
                                        else {
                                            string dirname = System.IO.Path.GetDirectoryName(filename);
                                            string imgname = System.IO.Path.GetFileName(value);
                                            panellabels[0].imagepath[lgdindex] = Path.Combine(dirname, imgname);
                                        }
                                        if (File.Exists(panellabels[0].imagepath[lgdindex]))
                                            panellabels[0].rawimage[lgdindex] = Image.FromFile(panellabels[0].imagepath[lgdindex]);
                                        else {
                                            if (panellabels[0].imagepath[lgdindex] != "") {
                                                if (MessageBox.Show("Missing image file: " + panellabels[0].imagepath[lgdindex] + ".  Would you like to locate the file?", "Error in Legend File", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes) {
                                                    // The open dialog is borrowed for image files and
                                                    // switched back to the .lgd filter afterwards, so
                                                    // the next File > Open still lists legend files.
                                                    openFileDialog1.DefaultExt = "png";
                                                    openFileDialog1.Filter = "PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif";

                                                    if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                                                        panellabels[0].imagepath[lgdindex] = openFileDialog1.FileName;
                                                        panellabels[0].rawimage[lgdindex] = Image.FromFile(panellabels[0].imagepath[lgdindex]);
                                                    }
                                                    openFileDialog1.DefaultExt = "lgd";
                                                    openFileDialog1.Filter = "LegendWorks Files (*.lgd)|*.lgd";
                                                }
                                                else {
                                                    // If the user declines to locate the image, the path
                                                    // is blanked so the next save writes no image.
                                                    panellabels[0].imagepath[lgdindex] = "";
                                                }
                                            }
                                        }
                                        break;
                                    case "Square":
                                        if (value.ToUpper() == "TRUE") {
                                            panellabels[0].square[lgdindex] = true;
                                        }
                                        else if (value.ToUpper() == "FALSE") {
                                            panellabels[0].square[lgdindex] = false;
                                        }
                                        break;
                                    case "Stretch":
                                        if (value.ToUpper() == "TRUE") {
                                            panellabels[0].stretch[lgdindex] = true;
                                        }
                                        else if (value.ToUpper() == "FALSE") {
                                            panellabels[0].stretch[lgdindex] = false;
                                        }
                                        break;
                                    case "KeyWidth":
                                        panellabels[0].keywidth[lgdindex] = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                                        break;
                                    case "KeyHeight":
                                        panellabels[0].keyheight[lgdindex] = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                                        break;
                                    case "KeyName":
                                        panellabels[0].keyname[lgdindex] = value;
                                        break;
                                    case "KeyColor":
                                        // Convert.ToInt16 throws on a non-numeric value. The loop
                                        // has no catch around this.
                                        panellabels[0].keycolor[lgdindex] = Convert.ToInt16(value);
                                        break;
                                    case "Coverage":
                                        int coverage = -1;
                                        try {
                                            coverage = Convert.ToInt32(value);
                                        }
                                        catch { }
                                        // Convert failures are swallowed above, leaving -1, so
                                        // both a bad string and an out-of-range number reach the
                                        // warning and keep the default coverage of 100.
                                        if (coverage < 101 && coverage > -1)
                                            panellabels[0].coverage[lgdindex] = coverage;
                                        else
                                            MessageBox.Show("Bad Coverage in the legend file: " + filename, "Error in Legend File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    case "NumLines":
                                        panellabels[0].numlines[lgdindex] = Convert.ToInt16(value);
                                        break;
                                    case "ApplyImage":
                                        if (value.ToUpper() == "TRUE") {
                                            panellabels[0].applyimage[lgdindex] = true;
                                        }
                                        else if (value.ToUpper() == "FALSE") {
                                            panellabels[0].applyimage[lgdindex] = false;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                reader.Close();
                // Clipboard indices refer to the previous legend set, so they are cleared.
                copiedlgd = -1;
                copiedcid = -1;
                // Rebuilds the key lists and the defaults for the device the PID selected, before
                // redrawing.
                LoadKeySizes();

                ShowLegends();

                legendfilename = filename;
                program.form1.Text = Path.GetFileName(legendfilename) + " - LegendWorks";

            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets a legend's key name to the type whose width and height exactly equal the given
        /// values. Example: 33.0 by 13.0 gives "Standard Wide". If several types match, the last
        /// one wins; if none match, the name is left unchanged.
        /// </summary>
        private void FillKeyName (int index, double width, double height) {
            for (int i = 0; i < keyheights.Count; i++) {
                if (Convert.ToDouble(keywidths[i], CultureInfo.InvariantCulture) == width &&
                    Convert.ToDouble(keyheights[i], CultureInfo.InvariantCulture) == height) {
                    panellabels[0].keyname[index] = keynames[i];
                }
            }
        }

        private void Fillx2py2p()  {
        }

        /// <summary>
        /// Parses "r,b,g", the channel order SaveLegendFile writes. Example: "255,0,128" gives red
        /// 255, blue 0 and green 128. An empty string gives Color.Transparent. Fewer than two
        /// commas makes Substring throw.
        /// </summary>
        private Color ColorFromRGB (string rgb) {

            if (rgb == "")
                return Color.Transparent;
            int red;
            int green;
            int blue;

            int indx = rgb.IndexOf(",");
            red = Convert.ToInt32(rgb.Substring(0, indx));
            rgb = rgb.Remove(0, indx + 1);

            indx = rgb.IndexOf(",");
            blue = Convert.ToInt32(rgb.Substring(0, indx));
            rgb = rgb.Remove(0, indx + 1);

            green = Convert.ToInt32(rgb);

            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Parses a font string by counting commas. Two commas means name,size,style; three means
        /// name,whole,fraction,style, as in "Arial,8,25,1" for 8.25. Any other count returns an
        /// 8.25-point Lucida Sans Unicode regular font. The style integer is cast to FontStyle
        /// flags, for example 1 = Bold.
        /// </summary>
        private System.Drawing.Font FontFromString (string keyval) {
            Font myfont = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular);
            float sz = 8.0f;

            int count = 0;
            string keyvaltemp = keyval;
            while (keyvaltemp != "") {
                if (keyvaltemp.Substring(0, 1) == ",")
                    count++;
                keyvaltemp = keyvaltemp.Remove(0, 1);
            }


            if (count == 2) {
                // basic format name,size,style
                string name;
                int indx = keyval.IndexOf(",");

                name = keyval.Substring(0, indx);

                keyval = keyval.Remove(0, indx + 1);
                indx = keyval.IndexOf(",");

                string sizestr = keyval.Substring(0, indx);

                keyval = keyval.Remove(0, indx + 1);

                // A size with '.' is split by hand so the locale plays no part. Example: "8.05"
                // gives val1 8, val2 5 and places 2, so 8 + 5 / 100 = 8.05.
                indx = sizestr.IndexOf(".");

                if (indx != -1) {
                    int val1 = Convert.ToInt32(sizestr.Substring(0, indx));
                    sizestr = sizestr.Remove(0, indx + 1);
                    int val2 = Convert.ToInt32(sizestr);
                    int places = sizestr.Length;
                    double adjtotal = val2 / Math.Pow(10, places);
                    sz = (float)(val1 + adjtotal);
                }
                else {
                    sz = Convert.ToSingle(sizestr, CultureInfo.InvariantCulture);
                }

                int styleval = Convert.ToInt32(keyval);
                return new Font(name, sz, (FontStyle)styleval);
            }
            else if (count == 3) {
                // format name,size,size-decimal,style
                string name;
                int indx = keyval.IndexOf(",");

                name = keyval.Substring(0, indx);

                keyval = keyval.Remove(0, indx + 1);

                indx = keyval.IndexOf(",");

                int val1 = Convert.ToInt32(keyval.Substring(0, indx));

                keyval = keyval.Remove(0, indx + 1);

                indx = keyval.IndexOf(",");

                int val2 = Convert.ToInt32(keyval.Substring(0, indx));
                // The digit count, including leading zeros, sets the scale. Example: "8,05,0"
                // gives 8 + 5 / 10^2 = 8.05.
                int places = keyval.Substring(0, indx).Length;

                keyval = keyval.Remove(0, indx + 1);

                double val3 = val2 / Math.Pow(10, places);
                sz = (float)(val1 + val3);

                int styleval = Convert.ToInt32(keyval);
                return new Font(name, sz, (FontStyle)styleval);
            }
            else
                return myfont;
        }

        private void Form1_Resize (object sender, EventArgs e) {
        }

        /// <summary>
        /// Template layout: every legend gets the same size, read from legend number
        /// defaultkeywidth/defaultkeyheight and converted by 1/25.4 into inches. Positions are
        /// filled column by column from a 0.5 inch top margin. Rows * Cols must not exceed the
        /// legend count. Example: Rows 7, so legend 9 lands in column 1, row 2.
        /// </summary>
        private void FillPrintPanelLayoutTemplates (int MAXKEYS, int Rows, int Cols) {

            float pixels_per_inch = 1;
            float horizontal_spacing = mygridpenwidth / 96f;

            double numkeywidth = panellabels[0].keywidth[defaultkeywidth];
            double numkeyheight = panellabels[0].keyheight[defaultkeyheight];
            // 0.0393700787 is 1/25.4. Example: 33.0 becomes about 1.299 inches.
            double convertedkeywidth = numkeywidth * 0.0393700787 * pixels_per_inch;
            double convertedkeyheight = numkeyheight * 0.0393700787 * pixels_per_inch;

            for (int i = 0; i < MAXKEYS; i++) {
                printpanellayouts[0].width[i] = (float)convertedkeywidth;
                printpanellayouts[0].height[i] = (float)convertedkeyheight;
            }

            float marginleft = 0;
            float margintop = 0.5f;
            printpanellayouts[0].left[0] = marginleft;
            printpanellayouts[0].top[0] = margintop;

            int lastthiscid = 0;
            for (int j = 0; j < Cols; j++) {
                for (int i = 0; i < Rows; i++) {
                    // Column-major numbering: index = row + column * Rows, so each column fills
                    // top to bottom before the next begins.
                    lastthiscid = i + j * Rows;
                    printpanellayouts[0].top[lastthiscid] = margintop;
                    margintop = margintop + printpanellayouts[0].height[lastthiscid] + horizontal_spacing;
                    printpanellayouts[0].left[lastthiscid] = marginleft;
                }
                // The next column starts one key width plus 0.015625 inch further right, and the
                // top resets to the 0.5 inch margin.
                marginleft = marginleft + printpanellayouts[0].width[lastthiscid] + horizontal_spacing;
                margintop = 0.5f;
            }
        }

        /// <summary>
        /// Lays out existing legends for sheet printing, in inches. In case 0 (plain paper) legends
        /// are grouped by distinct size and each group starts a new band of rows, wrapping after
        /// maxcols keys. Case 1 places only 14.0 by 13.0 legends on a fixed precut grid. Legends
        /// that are not placed keep their previous left and top values.
        /// </summary>
        private void FillPrintPanelLayout (int MAXKEYS) {
            // Fill Panel Layout parameters
            // Goes through all the keys, puts them in rows
            float pixels_per_inch = 1;
            bool newstyle = true;
            float horizontal_spacing = mygridpenwidth / 96f;
            if (newstyle == true) {

                int printpapertype = precutsheets; // 0 is regular 1 is NevWear
                int[] keysizes = new int[MAXKEYS];
                switch (printpapertype) {
                    case 0:
                        List<float> uniquesizew = new List<float>();
                        List<float> uniquesizeh = new List<float>();
                        for (int i = 0; i < MAXKEYS; i++) {
                            keysizes[i] = -1;
                        }
                        // do something to get all the unique size
                        double numkeywidth = panellabels[0].keywidth[0];
                        double numkeyheight = panellabels[0].keyheight[0];
                        double convertedkeywidth = numkeywidth * 0.0393700787 * pixels_per_inch;
                        double convertedkeyheight = numkeyheight * 0.0393700787 * pixels_per_inch;

                        printpanellayouts[0].width[0] = (float)convertedkeywidth;
                        printpanellayouts[0].height[0] = (float)convertedkeyheight;

                        uniquesizew.Add(printpanellayouts[0].width[0]);
                        uniquesizeh.Add(printpanellayouts[0].height[0]);
                        for (int i = 0; i < MAXKEYS; i++) {
                            if (panellabels[0].labelexisits[i]) {
                                numkeywidth = panellabels[0].keywidth[i];
                                numkeyheight = panellabels[0].keyheight[i];
                                convertedkeywidth = numkeywidth * 0.0393700787 * pixels_per_inch;
                                convertedkeyheight = numkeyheight * 0.0393700787 * pixels_per_inch;

                                printpanellayouts[0].width[i] = (float)convertedkeywidth;
                                printpanellayouts[0].height[i] = (float)convertedkeyheight;
                                bool gotone = false;
                                // Exact float comparison is enough here, because equal sizes come
                                // from the same double through the same conversion.
                                for (int j = 0; j < uniquesizew.Count; j++) {
                                    if (printpanellayouts[0].width[i] == uniquesizew[j] && printpanellayouts[0].height[i] == uniquesizeh[j]) {
                                        keysizes[i] = j; //j is the key
                                        gotone = true;
                                        break;
                                    }
                                }
                                if (gotone == false) {
                                    uniquesizew.Add(printpanellayouts[0].width[i]);
                                    uniquesizeh.Add(printpanellayouts[0].height[i]);
                                    keysizes[i] = uniquesizew.Count - 1;
                                }
                            }
                        }

                        float marginleft = 0.0f;
                        float margintop = 0.0f;
                        printpanellayouts[0].left[0] = marginleft;
                        printpanellayouts[0].top[0] = margintop;

                        int lastthiscid = 0;
                        for (int i = 0; i < uniquesizew.Count; i++) {
                            int maxcols = FindMaxCols(uniquesizew[i]);
                            int colcount = 0;
                            marginleft = 0.0f;
                            // Each group band starts below the previous row, using the height of
                            // the legend placed last. The first band therefore starts one legend-0
                            // height plus spacing below the page top.
                            margintop = margintop + printpanellayouts[0].height[lastthiscid] + horizontal_spacing;
                            int pid = Convert.ToInt32(MyCoordsTable[devtype].pid);
                            // For these PIDs the wrap limit is 16 keys per row instead of
                            // FindMaxCols' value.
                            if (pid == 1049 || pid == 1050 || pid == 1051 || pid == 1127 || pid == 1128 || pid == 1129 || pid == 1130 || pid == 1131 || pid == 1132 || pid == 625 || pid == 693 || pid == 1213 || pid == 1214 || pid == 1215 || pid == 1216) {
                                maxcols = 16;
                            }
                            for (int j = 0; j < MAXKEYS; j++) {

                                if (keysizes[j] == i && panellabels[0].labelexisits[j]) {
                                    printpanellayouts[0].left[j] = marginleft;
                                    marginleft = marginleft + printpanellayouts[0].width[j] + horizontal_spacing;
                                    colcount++;
                                    // colcount is incremented before the test, so a row holds
                                    // maxcols keys. With maxcols 12, the 13th key gets colcount 13
                                    // and starts a new row with colcount reset to 1.
                                    if (colcount > maxcols) {
                                        marginleft = 0.0f;
                                        printpanellayouts[0].left[j] = marginleft;
                                        margintop = margintop + printpanellayouts[0].height[lastthiscid] + horizontal_spacing;
                                        marginleft = marginleft + printpanellayouts[0].width[j] + horizontal_spacing;
                                        colcount = 1;
                                        printpanellayouts[0].top[j] = margintop;
                                    }
                                    else
                                        printpanellayouts[0].top[j] = margintop;
                                    lastthiscid = j;
                                }
                            }
                        }
                        break;
                    case 1:
                        // Fixed cell size in inches for the precut grid. Only 14.0 by 13.0 legends
                        // get a size. All others stay at -1 and are never printed.
                        double nevwidth = 0.57086614115 * pixels_per_inch;
                        double nevheight = 0.53149606245 * pixels_per_inch;

                        for (int i = 0; i < MAXKEYS; i++) {
                            printpanellayouts[0].width[i] = -1;
                            printpanellayouts[0].height[i] = -1;
                            printpanellayouts[0].left[i] = -1;
                            printpanellayouts[0].top[i] = -1;
                            if ((panellabels[0].keywidth[i] == 14.0) && (panellabels[0].keyheight[i] == 13.0) && panellabels[0].labelexisits[i]) {
                                printpanellayouts[0].width[i] = (float)nevwidth;
                                printpanellayouts[0].height[i] = (float)nevheight;
                            }
                        }
                        float jmarginleft = 0.0f;
                        float jmargintop = 0.0f;
                        int jlastthiscid = 0;
                        int jmaxcols = 12;
                        int jcolcount = 0;
                        double columngap = 0.055511810966999996 * pixels_per_inch;
                        double narrowcolumngap = 0.033070866107999995 * pixels_per_inch;
                        double rowgap = 0.09842519675 * pixels_per_inch;

                        int totalbuttons = 0;
                        int mysheetcount = 0;
                        float sheetshift = 1028f;
                        for (int i = 0; i < MAXKEYS; i++) {
                            if ((panellabels[0].keywidth[i] == 14.0) && (panellabels[0].keyheight[i] == 13.0) && panellabels[0].labelexisits[i]) {
                                // Twelve keys per row. The gap after the tenth key (jcolcount 9)
                                // is narrower than the other gaps.
                                if (jcolcount == jmaxcols) {
                                    jmarginleft = 0.0f;
                                    printpanellayouts[0].left[i] = jmarginleft;
                                    jmargintop = jmargintop + printpanellayouts[0].height[jlastthiscid] + (float)rowgap;
                                    jmarginleft = jmarginleft + printpanellayouts[0].width[i] + (float)columngap;
                                    jcolcount = 0;
                                    printpanellayouts[0].top[i] = jmargintop;
                                }
                                else if (jcolcount == 9) {
                                    printpanellayouts[0].top[i] = jmargintop;
                                    printpanellayouts[0].left[i] = jmarginleft;
                                    jmarginleft = jmarginleft + printpanellayouts[0].width[i] + (float)narrowcolumngap;
                                }
                                else {
                                    printpanellayouts[0].top[i] = jmargintop;
                                    printpanellayouts[0].left[i] = jmarginleft;
                                    jmarginleft = jmarginleft + printpanellayouts[0].width[i] + (float)columngap;
                                }
                                jcolcount++;
                                jlastthiscid = i;
                                totalbuttons++;
                                // Integer division counts finished blocks of 84 keys. Each time a
                                // new block starts, the top jumps by sheetshift.
                                if (totalbuttons / 84 != mysheetcount) {
                                    mysheetcount = totalbuttons / 84;
                                    jmargintop = jmargintop + sheetshift;
                                }
                            }
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// PrintPage handler for the legend sheets, called once per page. On the first page it
        /// computes the layout. Then it prints placed legends in index order until one crosses the
        /// right edge, which ends the page, or the legends run out. Legends that cross the bottom
        /// edge are deferred to later pages. State kept in fields decides whether more pages
        /// follow.
        /// </summary>
        private void Doc_PrintPage (object sender, System.Drawing.Printing.PrintPageEventArgs e) {

            float x = e.MarginBounds.Left;
            float y = e.MarginBounds.Top;

            float leftMargin = 0.51425f;
            float topMargin = 0.5775f;

            // PageSettings hard margins are in hundredths of an inch, so fixed offsets become
            // printable-area offsets. Example: HardMarginX 25 gives 0.51425 - 0.25 = 0.26425 inch.
            float Xadjustment = leftMargin - (float)(e.PageSettings.HardMarginX * 0.01);
            float Yadjustment = topMargin - (float)(e.PageSettings.HardMarginY * 0.01);

            float xpos = 0.0f;
            float ypos = 0.0f;

            // From here on every coordinate is in inches, matching the inch values in
            // printpanellayouts.
            e.Graphics.PageUnit = GraphicsUnit.Inch;
            float pixels_per_inchX = 1.0f;
            float pixels_per_inchY = 1.0f;
            RectangleF printablearea = e.PageSettings.PrintableArea;
            if (printablearea.IsEmpty) // Mono leaves it empty: take the paper's size
                printablearea = new RectangleF(0, 0, e.PageSettings.PaperSize.Width, e.PageSettings.PaperSize.Height);
            // PrintableArea is in hundredths of an inch. It is divided into inches, and width and
            // height are swapped for landscape.
            float widthinches = printablearea.Width / 100;
            float heightinches = printablearea.Height / 100;

            if (printpanellayouts[0].landscape) {
                widthinches = printablearea.Height / 100;
                heightinches = printablearea.Width / 100;
            }


            // buttonname was sized to buttoncount by ClearOutLegends(-1), so this is the legend
            // count.
            int MAXKEYS = panellabels[0].buttonname.Count();

            // The layout is computed only on a job's first page. Later pages reuse positions that
            // earlier pages shifted.
            if (nofillprintpanel == false) {
                bool trysplit = false;
                // Devices whose description contains "Template" use the fixed grid from the
                // table's rows and columns.
                if (MyCoordsTable[0].description.Contains("Template")) {
                    trysplit = true;
                }
                if (trysplit == false) {
                    FillPrintPanelLayout(MAXKEYS);
                }
                else {
                    FillPrintPanelLayoutTemplates(MyCoordsTable[0].maxbuttons, MyCoordsTable[0].rows, MyCoordsTable[0].cols);
                }
                tootall.Clear();
                tootallflag = false;
            }

            Pen mygridline = new Pen(Color.LightGray);
            mygridline.Width = mygridpenwidth / 96f;
            // Precut sheets get a zero-width pen, and the rectangle is not drawn at all below.
            if (precutsheets != 0) {
                mygridline.Width = 0.0f;
            }
            // Logo and header are drawn on every page. The logo is placed 1.5 by 0.54 inch at the
            // top left.
            Bitmap logo = new Bitmap(pbLogo.Image);
            e.Graphics.DrawImage(logo, Xadjustment, 0.25f, 1.5f, 0.54f);
            RectangleF rectf = new RectangleF(5, 0.35f, 6, 0.5f);
            RectangleF rectf2 = new RectangleF(5, 0.55f, 6, 0.5f);

            string myfilename = "";
            if (legendfilename != "")
                myfilename = Path.GetFileName(legendfilename);

            e.Graphics.DrawString(myfilename, new Font("Arial", 12), Brushes.Black, rectf);
            e.Graphics.DrawString("Cut along grey gridline", new Font("Arial", 12), Brushes.Black, rectf2);

            // Stops when a legend has pushed xpos past the page width or every index has been
            // looked at. Unplaced legends (left or top at -1) are skipped.
            while (xpos < widthinches && printthiskey < MAXKEYS) {
                int thiskey = printthiskey;
                if ((printpanellayouts[0].top[thiskey] > -1) && (printpanellayouts[0].left[thiskey] > -1)) {
                    float left = printpanellayouts[0].left[thiskey];
                    float top = printpanellayouts[0].top[thiskey];

                    float h_wid = printpanellayouts[0].width[thiskey] * pixels_per_inchX;
                    float h_hei = printpanellayouts[0].height[thiskey] * pixels_per_inchY;

                    x = left * pixels_per_inchX + Xadjustment;
                    y = top * pixels_per_inchY + Yadjustment;

                    float myx = x;
                    float myy = y;
                    float mywidth = h_wid;
                    float myheight = h_hei;

                    // The grid rectangle sits half a pen width outside the legend, so the cut line
                    // falls between neighbouring legends.
                    xpos = myx - mygridline.Width / 2;
                    ypos = myy - mygridline.Width / 2;

                    float myxw = mywidth + mygridline.Width;
                    float myyh = myheight + mygridline.Width;

                    bool shiftleft = false;
                    bool shiftup = false;

                    // Example: page width 8.0, xpos 7.5 and cell width 0.6 gives 8.1 > 8.0, so
                    // this legend moves to the next page.
                    if ((xpos + (myxw) > widthinches)) {
                        //shift section to the left by mywidth + mygridline.Width
                        shiftleft = true;
                    }
                    if ((ypos + (myyh) > heightinches)) {
                        //shift section up
                        shiftup = true;
                    }

                    // Crossing only the right edge ends the page: xpos is set beyond the width.
                    // This legend and all later ones shift left by its left value, so it starts at
                    // the left margin on the next page. printthiskey is not advanced, so the same
                    // legend is printed first next time.
                    if (shiftleft == true && shiftup == false) {
                        xpos = widthinches + 1;
                        ShiftPrintPanelLeft(thiskey, MAXKEYS);
                    }
                    else if (shiftup == true && shiftleft == false) {
                        // Crossing the bottom edge defers the legend to tootall and moves on to
                        // the next index.
                        tootall.Add(printthiskey);
                        printthiskey++;
                    }
                    else if (shiftup == true && shiftleft == true) {
                        tootall.Add(printthiskey);
                        printthiskey++;
                    }
                    else {
                        //special case of a key that was too tall for the previous page
                        if (tootallflag) {
                            tootall.Remove(printthiskey);
                            if (tootall.Count > 0) {
                                printthiskey = tootall[0];
                            }
                            else {
                                printthiskey = MAXKEYS + 1;
                                tootallflag = false;
                            }
                        }
                        else
                            printthiskey++;

                        // The staging slot receives this legend's settings right before PrintKey
                        // is called for it.
                        currentpanellabel[0].labelexisits[0] = panellabels[0].labelexisits[thiskey];
                        currentpanellabel[0].lines[0, 0] = panellabels[0].lines[0, thiskey];
                        currentpanellabel[0].lines[1, 0] = panellabels[0].lines[1, thiskey];
                        currentpanellabel[0].lines[2, 0] = panellabels[0].lines[2, thiskey];
                        currentpanellabel[0].defaultcaption[0] = panellabels[0].defaultcaption[thiskey];
                        currentpanellabel[0].alignments[0, 0] = panellabels[0].alignments[0, thiskey];
                        currentpanellabel[0].alignments[1, 0] = panellabels[0].alignments[1, thiskey];
                        currentpanellabel[0].alignments[2, 0] = panellabels[0].alignments[2, thiskey];
                        currentpanellabel[0].numlines[0] = panellabels[0].numlines[thiskey];
                        currentpanellabel[0].fonts[0, 0] = panellabels[0].fonts[0, thiskey];
                        currentpanellabel[0].fonts[1, 0] = panellabels[0].fonts[1, thiskey];
                        currentpanellabel[0].fonts[2, 0] = panellabels[0].fonts[2, thiskey];
                        currentpanellabel[0].textcolors[0, 0] = panellabels[0].textcolors[0, thiskey];
                        currentpanellabel[0].textcolors[1, 0] = panellabels[0].textcolors[1, thiskey];
                        currentpanellabel[0].textcolors[2, 0] = panellabels[0].textcolors[2, thiskey];
                        currentpanellabel[0].bkgcolor[0] = panellabels[0].bkgcolor[thiskey];
                        currentpanellabel[0].bordercolor[0] = panellabels[0].bordercolor[thiskey];
                        currentpanellabel[0].penwidth[0] = panellabels[0].penwidth[thiskey];
                        currentpanellabel[0].rawimage[0] = panellabels[0].rawimage[thiskey];
                        currentpanellabel[0].imagepath[0] = panellabels[0].imagepath[thiskey];
                        currentpanellabel[0].stretch[0] = panellabels[0].stretch[thiskey];
                        currentpanellabel[0].square[0] = panellabels[0].square[thiskey];
                        currentpanellabel[0].coverage[0] = panellabels[0].coverage[thiskey];
                        currentpanellabel[0].buttonname[0] = panellabels[0].buttonname[thiskey];
                        currentpanellabel[0].keywidth[0] = panellabels[0].keywidth[thiskey];
                        currentpanellabel[0].keyheight[0] = panellabels[0].keyheight[thiskey];
                        currentpanellabel[0].keyname[0] = panellabels[0].keyname[thiskey];
                        currentpanellabel[0].applyimage[0] = panellabels[0].applyimage[thiskey];


                        Bitmap myimage = program.form2.PrintKey();
                        // PrintKey's bitmap is stretched onto the legend's rectangle in inches.
                        e.Graphics.DrawImage(myimage, myx, myy, mywidth, myheight);
                        myimage.Dispose();

                        if (precutsheets == 0)
                            e.Graphics.DrawRectangle(mygridline, xpos, ypos, myxw, myyh);

                    }
                }
                else {
                    printthiskey++;
                }
            }

            // More pages follow while any index is unvisited or deferred. When every index has
            // been visited, printing restarts at the first deferred legend after moving the
            // deferred group to the page top.
            if ((printthiskey < MAXKEYS) || (tootall.Count > 0)) {
                nofillprintpanel = true;
                e.HasMorePages = true;
                if (printthiskey == MAXKEYS) {
                    printthiskey = tootall[0];
                    ShiftPrintPanelUp(printthiskey, MAXKEYS);
                    tootallflag = true;
                }
            }
            else {
                // Job finished: the next job starts at legend 0 and recomputes the layout.
                nofillprintpanel = false;
                e.HasMorePages = false;
                printthiskey = 0;
            }
        }

        /// <summary>
        /// Recomputes the layout, which undoes earlier left shifts. It then lifts all deferred
        /// legends by the smallest top among them, so the highest one lands at top 0. Example: tops
        /// 9.2 and 9.8 become 0 and 0.6.
        /// </summary>
        private void ShiftPrintPanelUp (int keynum, int MAXKEYS) {
            FillPrintPanelLayout(MAXKEYS);
            float lowesttop = 10000f;
            for (int i = 0; i < tootall.Count; i++) {
                int ind = tootall[i];
                if (printpanellayouts[0].top[ind] < lowesttop)
                    lowesttop = printpanellayouts[0].top[ind];
            }

            for (int i = 0; i < tootall.Count; i++) {
                int ind = tootall[i];
                printpanellayouts[0].top[ind] = printpanellayouts[0].top[ind] - lowesttop;
            }
        }

        /// <summary>
        /// PrintPage handler that draws every existing placed legend on one page. It uses fixed
        /// margins of 0.5 and 0.769 inch and leaves out the key colour. Positions come from
        /// whichever layout pass ran last.
        /// </summary>
        private void Doc_PrintPreviewDCS (object sender, System.Drawing.Printing.PrintPageEventArgs e) {

            int MAXKEYS = panellabels[0].buttonname.Count();

            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Inch;

            float leftMargin = 0.5f;
            float topMargin = 0.769f;

            for (int i = 0; i < MAXKEYS; i++) {

                // Multiplying by 96 only scales the test. -1 gives -96 and is rejected, while any
                // position of 0 or more passes.
                if (((printpanellayouts[0].top[i] * 96.0f) > -1) && ((printpanellayouts[0].left[i] * 96.0f) > -1) && program.form1.panellabels[0].labelexisits[i]) {

                    float left = printpanellayouts[0].left[i];
                    float top = printpanellayouts[0].top[i];
                    float width = printpanellayouts[0].width[i];
                    float height = printpanellayouts[0].height[i];

                    DrawLegendWithoutKeyColor(g, left + leftMargin, left + leftMargin + width, top + topMargin, top + topMargin + height, i);

                }
            }
        }

        public void FillPrintPanelLayoutDCS (int MAXKEYS) {
        }

        /// <summary>
        /// Lays legends out like the physical device on plain paper. Each legend gets its key size
        /// in inches, rows and columns come from the distinct device coordinates, and then each row
        /// and each column is re-spaced at the default key pitch. Returns after clearing positions
        /// when precut sheets are selected.
        /// </summary>
        public void FillPrintPanelLayoutPaper (int MAXKEYS) {
            if (devtype == -1)
                return;

            int pid;
            try {
                pid = Convert.ToInt32(MyCoordsTable[devtype].pid);
            }
            catch {
                MessageBox.Show("Bad PID");
                return;
            }
            // PID 210 limits the pass to the first 28 legends.
            if (pid == 210)
                MAXKEYS = 28;
            for (int i = 0; i < MAXKEYS; i++) {
                printpanellayouts[0].height[i] = -1;
                printpanellayouts[0].width[i] = -1;
                printpanellayouts[0].top[i] = -1;
                printpanellayouts[0].left[i] = -1;
                printpanellayouts[0].col[i] = -1;
                printpanellayouts[0].row[i] = -1;

            }
            int printpapertype = precutsheets; // 0 is regular 1 is NevWear
            if (printpapertype != 0)
                return;

            int minx1 = 10000;
            int miny1 = 10000;

            for (int Index = 0; Index < MAX_CID; Index++) {
                if (MyCoordsTable[0].x1[Index] != -1 && MyCoordsTable[0].x1[Index] != 0)
                    if (minx1 > MyCoordsTable[0].x1[Index])
                        minx1 = MyCoordsTable[0].x1[Index];
                if (MyCoordsTable[0].y1[Index] != -1 && MyCoordsTable[0].y1[Index] != 0)
                    if (miny1 > MyCoordsTable[0].y1[Index])
                        miny1 = MyCoordsTable[0].y1[Index];
            }

            List<int> x1s = new List<int>();
            List<int> y1s = new List<int>();

            for (int i = 0; i < MAX_CID; i++) {
                if (MyCoordsTable[0].x1[i] > -1 && MyCoordsTable[0].x1[i] != 0 && MyCoordsTable[0].x2[i] != 0)
                    if (!x1s.Contains(MyCoordsTable[0].x1[i]))
                        x1s.Add(MyCoordsTable[0].x1[i]);
                if (MyCoordsTable[0].y1[i] > -1 && MyCoordsTable[0].y1[i] != 0 && MyCoordsTable[0].y2[i] != 0)
                    if (!y1s.Contains(MyCoordsTable[0].y1[i]))
                        y1s.Add(MyCoordsTable[0].y1[i]);
            }
            x1s.Sort();
            y1s.Sort();

            // Grid of legend indices by [row, col]. Cells without a key keep the int default 0.
            int[,] keymatrix = new int[y1s.Count, x1s.Count];

            double numkeywidth = panellabels[0].keywidth[0];
            double numkeyheight = panellabels[0].keyheight[0];
            double convertedkeywidth = numkeywidth * 0.0393700787;
            double convertedkeyheight = numkeyheight * 0.0393700787;

            printpanellayouts[0].width[0] = (float)convertedkeywidth;
            printpanellayouts[0].height[0] = (float)convertedkeyheight;

            double regularkeywidth = Convert.ToDouble(keywidths[defaultkeywidth], CultureInfo.InvariantCulture) * 0.0393700787;
            double regularkeyheight = Convert.ToDouble(keyheights[defaultkeyheight], CultureInfo.InvariantCulture) * 0.0393700787;
            for (int i = 0; i < MAXKEYS; i++) {
                numkeywidth = panellabels[0].keywidth[i];
                numkeyheight = panellabels[0].keyheight[i];
                convertedkeywidth = numkeywidth * 0.0393700787;
                convertedkeyheight = numkeyheight * 0.0393700787;
                printpanellayouts[0].width[i] = (float)convertedkeywidth;
                printpanellayouts[0].height[i] = (float)convertedkeyheight;
            }

            float marginleft = 0.0f;
            float margintop = 0.0f;
            printpanellayouts[0].left[0] = marginleft;
            printpanellayouts[0].top[0] = margintop;

            for (int i = 0; i < MAX_CID; i++) {
                int mylgdindex = MyCoordsTable[0].cidtolgd[i];
                if (mylgdindex > -1) {
                    for (int j = 0; j < x1s.Count; j++) {
                        if (MyCoordsTable[0].x1[i] == x1s[j]) {
                            printpanellayouts[0].col[mylgdindex] = j;
                        }
                    }
                    for (int j = 0; j < y1s.Count; j++) {
                        if (MyCoordsTable[0].y1[i] == y1s[j]) {
                            printpanellayouts[0].row[mylgdindex] = j;
                        }
                    }

                    // Pixel offsets from the top-left-most key. The pitch loops below replace
                    // these for every column after the first and every row after the first.
                    printpanellayouts[0].left[mylgdindex] = MyCoordsTable[0].x1[i] - minx1;
                    printpanellayouts[0].top[mylgdindex] = MyCoordsTable[0].y1[i] - miny1;
                }
            }
            for (int i = 0; i < MAXKEYS; i++) {
                if (printpanellayouts[0].row[i] > -1 && printpanellayouts[0].col[i] > -1) {
                    keymatrix[printpanellayouts[0].row[i], printpanellayouts[0].col[i]] = i;
                }
            }

            int prvkey = keymatrix[0, 0];


            // Within each row, every next column sits one default key width right of the previous
            // key. Example: a 14.0 key is 0.5512 inch, so column 2 starts at about 1.1024 inch
            // when column 0 starts at 0.
            for (int j = 0; j < y1s.Count; j++) {
                for (int processcol = 1; processcol < x1s.Count; processcol++) {
                    int thiskey = keymatrix[j, processcol];
                    printpanellayouts[0].left[thiskey] = printpanellayouts[0].left[prvkey] + (float)regularkeywidth;
                    prvkey = thiskey;
                }
                prvkey = keymatrix[j, 0];
            }
            prvkey = keymatrix[0, 0];
            // The same chain runs down each column, using the default key height.
            for (int k = 0; k < x1s.Count; k++) {
                for (int processrow = 1; processrow < y1s.Count; processrow++) {
                    int thiskey = keymatrix[processrow, k];
                    printpanellayouts[0].top[thiskey] = printpanellayouts[0].top[prvkey] + (float)regularkeyheight;
                    prvkey = thiskey;
                }
                prvkey = keymatrix[0, k];
            }
        }

        private void pdBeginPrint (object sender, System.Drawing.Printing.PrintEventArgs e) {

        }

        private void pdEndPrint (object sender, System.Drawing.Printing.PrintEventArgs e) {

        }

        /// <summary>
        /// Wrap limit for FillPrintPanelLayout: 6 for a width of exactly 125, 12 for any other
        /// width.
        /// </summary>
        private int FindMaxCols (float width) {
            int output = 12;
            if (width == 53.0f)
            {
                output = 12;
            }
            else if (width == 125.0f)
            {
                output = 6;
            }

            return output;
        }
        /// <summary>
        /// Moves the given legend and every later index left by that legend's left value, so it
        /// starts at 0 on the next page. Earlier indices are untouched.
        /// </summary>
        private void ShiftPrintPanelLeft (int keynum, int MAXKEYS) {
            //Shift last written thing to left by smallest thing
            float mylastleft = printpanellayouts[0].left[keynum];
            for (int i = keynum; i < MAXKEYS; i++) {
                printpanellayouts[0].left[i] = printpanellayouts[0].left[i] - mylastleft;
            }
        }

        private void printpreviewtoolStripMenuItem_Click (object sender, EventArgs e) {
        }

        /// <summary>
        /// Prints the legend sheets on plain paper after a print dialog. Listed PIDs force
        /// landscape and record it in the layout, so later jobs and previews also print landscape.
        /// </summary>
        private void printtoolStripMenuItem_Click (object sender, EventArgs e) {

            precutsheets = 0;
            printDoc.DocumentName = "Print Document";
            printDialog1.Document = printDoc;

            if (printDialog1.ShowDialog() != DialogResult.Cancel) {
                if (printpanellayouts[0].landscape) {
                    printDoc.DefaultPageSettings.Landscape = true;
                }
                int pid = Convert.ToInt32(MyCoordsTable[devtype].pid);
                if (pid == 1049 || pid == 1050 || pid == 1051 || pid == 625 || pid == 693 || pid == 1059 || pid == 1060 || pid == 1061 || pid == 210 || pid == 1213 || pid == 1214 || pid == 1215 || pid == 1216) {
                    printDoc.DefaultPageSettings.Landscape = true;
                    printpanellayouts[0].landscape = true;
                }
                printDoc.Print();
            }
        }

        /// <summary>
        /// Copies one legend into the staging slot and draws the bitmap returned by PrintKey
        /// stretched into the given box. Example: box 24..212 by 44..132 draws 188 by 88 pixels.
        /// Every on-screen legend drawing goes through here.
        /// </summary>
        private void DrawLegend (Graphics e, float MinX, float MaxX, float MinY, float MaxY, int lgdindex) {
            program.form1.currentpanellabel[0].labelexisits[0] = program.form1.panellabels[0].labelexisits[lgdindex];
            program.form1.currentpanellabel[0].lines[0, 0] = program.form1.panellabels[0].lines[0, lgdindex];
            program.form1.currentpanellabel[0].lines[1, 0] = program.form1.panellabels[0].lines[1, lgdindex];
            program.form1.currentpanellabel[0].lines[2, 0] = program.form1.panellabels[0].lines[2, lgdindex];
            program.form1.currentpanellabel[0].defaultcaption[0] = program.form1.panellabels[0].defaultcaption[lgdindex];
            program.form1.currentpanellabel[0].alignments[0, 0] = program.form1.panellabels[0].alignments[0, lgdindex];
            program.form1.currentpanellabel[0].alignments[1, 0] = program.form1.panellabels[0].alignments[1, lgdindex];
            program.form1.currentpanellabel[0].alignments[2, 0] = program.form1.panellabels[0].alignments[2, lgdindex];
            program.form1.currentpanellabel[0].fonts[0, 0] = program.form1.panellabels[0].fonts[0, lgdindex];
            program.form1.currentpanellabel[0].fonts[1, 0] = program.form1.panellabels[0].fonts[1, lgdindex];
            program.form1.currentpanellabel[0].fonts[2, 0] = program.form1.panellabels[0].fonts[2, lgdindex];
            program.form1.currentpanellabel[0].textcolors[0, 0] = program.form1.panellabels[0].textcolors[0, lgdindex];
            program.form1.currentpanellabel[0].textcolors[1, 0] = program.form1.panellabels[0].textcolors[1, lgdindex];
            program.form1.currentpanellabel[0].textcolors[2, 0] = program.form1.panellabels[0].textcolors[2, lgdindex];
            program.form1.currentpanellabel[0].bkgcolor[0] = program.form1.panellabels[0].bkgcolor[lgdindex];
            program.form1.currentpanellabel[0].bordercolor[0] = program.form1.panellabels[0].bordercolor[lgdindex];
            program.form1.currentpanellabel[0].penwidth[0] = program.form1.panellabels[0].penwidth[lgdindex];
            program.form1.currentpanellabel[0].numlines[0] = program.form1.panellabels[0].numlines[lgdindex];
            program.form1.currentpanellabel[0].rawimage[0] = program.form1.panellabels[0].rawimage[lgdindex];
            program.form1.currentpanellabel[0].imagepath[0] = program.form1.panellabels[0].imagepath[lgdindex];
            program.form1.currentpanellabel[0].stretch[0] = program.form1.panellabels[0].stretch[lgdindex];
            program.form1.currentpanellabel[0].square[0] = program.form1.panellabels[0].square[lgdindex];
            program.form1.currentpanellabel[0].coverage[0] = program.form1.panellabels[0].coverage[lgdindex];
            program.form1.currentpanellabel[0].buttonname[0] = program.form1.panellabels[0].buttonname[lgdindex];
            program.form1.currentpanellabel[0].keywidth[0] = program.form1.panellabels[0].keywidth[lgdindex];
            program.form1.currentpanellabel[0].keyheight[0] = program.form1.panellabels[0].keyheight[lgdindex];
            program.form1.currentpanellabel[0].keyname[0] = program.form1.panellabels[0].keyname[lgdindex];
            program.form1.currentpanellabel[0].keycolor[0] = program.form1.panellabels[0].keycolor[lgdindex];
            program.form1.currentpanellabel[0].numlines[0] = program.form1.panellabels[0].numlines[lgdindex];
            program.form1.currentpanellabel[0].applyimage[0] = program.form1.panellabels[0].applyimage[lgdindex];
            Bitmap myimage = program.form2.PrintKey();
            float h_wid = MaxX - MinX;
            float h_hei = MaxY - MinY;
            e.DrawImage(myimage, MinX, MinY, h_wid, h_hei);
            myimage.Dispose();

        }

        /// <summary>
        /// Same as DrawLegend, but printkeycolor is false during the PrintKey call and set back to
        /// true afterwards.
        /// </summary>
        private void DrawLegendWithoutKeyColor (Graphics e, float MinX, float MaxX, float MinY, float MaxY, int lgdindex) {
            program.form1.currentpanellabel[0].labelexisits[0] = program.form1.panellabels[0].labelexisits[lgdindex];
            program.form1.currentpanellabel[0].lines[0, 0] = program.form1.panellabels[0].lines[0, lgdindex];
            program.form1.currentpanellabel[0].lines[1, 0] = program.form1.panellabels[0].lines[1, lgdindex];
            program.form1.currentpanellabel[0].lines[2, 0] = program.form1.panellabels[0].lines[2, lgdindex];
            program.form1.currentpanellabel[0].defaultcaption[0] = program.form1.panellabels[0].defaultcaption[lgdindex];
            program.form1.currentpanellabel[0].alignments[0, 0] = program.form1.panellabels[0].alignments[0, lgdindex];
            program.form1.currentpanellabel[0].alignments[1, 0] = program.form1.panellabels[0].alignments[1, lgdindex];
            program.form1.currentpanellabel[0].alignments[2, 0] = program.form1.panellabels[0].alignments[2, lgdindex];
            program.form1.currentpanellabel[0].fonts[0, 0] = program.form1.panellabels[0].fonts[0, lgdindex];
            program.form1.currentpanellabel[0].fonts[1, 0] = program.form1.panellabels[0].fonts[1, lgdindex];
            program.form1.currentpanellabel[0].fonts[2, 0] = program.form1.panellabels[0].fonts[2, lgdindex];
            program.form1.currentpanellabel[0].textcolors[0, 0] = program.form1.panellabels[0].textcolors[0, lgdindex];
            program.form1.currentpanellabel[0].textcolors[1, 0] = program.form1.panellabels[0].textcolors[1, lgdindex];
            program.form1.currentpanellabel[0].textcolors[2, 0] = program.form1.panellabels[0].textcolors[2, lgdindex];
            program.form1.currentpanellabel[0].bkgcolor[0] = program.form1.panellabels[0].bkgcolor[lgdindex];
            program.form1.currentpanellabel[0].bordercolor[0] = program.form1.panellabels[0].bordercolor[lgdindex];
            program.form1.currentpanellabel[0].penwidth[0] = program.form1.panellabels[0].penwidth[lgdindex];
            program.form1.currentpanellabel[0].numlines[0] = program.form1.panellabels[0].numlines[lgdindex];
            program.form1.currentpanellabel[0].rawimage[0] = program.form1.panellabels[0].rawimage[lgdindex];
            program.form1.currentpanellabel[0].imagepath[0] = program.form1.panellabels[0].imagepath[lgdindex];
            program.form1.currentpanellabel[0].stretch[0] = program.form1.panellabels[0].stretch[lgdindex];
            program.form1.currentpanellabel[0].square[0] = program.form1.panellabels[0].square[lgdindex];
            program.form1.currentpanellabel[0].coverage[0] = program.form1.panellabels[0].coverage[lgdindex];
            program.form1.currentpanellabel[0].buttonname[0] = program.form1.panellabels[0].buttonname[lgdindex];
            program.form1.currentpanellabel[0].keywidth[0] = program.form1.panellabels[0].keywidth[lgdindex];
            program.form1.currentpanellabel[0].keyheight[0] = program.form1.panellabels[0].keyheight[lgdindex];
            program.form1.currentpanellabel[0].keyname[0] = program.form1.panellabels[0].keyname[lgdindex];
            program.form1.currentpanellabel[0].keycolor[0] = program.form1.panellabels[0].keycolor[lgdindex];
            program.form1.currentpanellabel[0].numlines[0] = program.form1.panellabels[0].numlines[lgdindex];
            program.form1.currentpanellabel[0].applyimage[0] = program.form1.panellabels[0].applyimage[lgdindex];
            printkeycolor = false;
            Bitmap myimage = program.form2.PrintKey();
            e.DrawImage(myimage, MinX, MinY, MaxX - MinX, MaxY - MinY);
            myimage.Dispose();
            printkeycolor = true;
        }

        /// <summary>
        /// Offers to save unsaved edits the same way the device switch does, then opens a chosen
        /// .lgd file. Loading from disk leaves the document clean.
        /// </summary>
        private void openToolStripMenuItem_Click (object sender, EventArgs e) {
            if (changes) {
                DialogResult result = MessageBox.Show("Do you want to save changes to " + legendfilename + "?", "LegendWorks", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes) {
                    saveAsToolStripMenuItem_Click(this, null);
                    if (changes)
                        return;
                }
                else if (result == DialogResult.No) {
                    changes = false;
                }
                else if (result == DialogResult.Cancel) {
                    return;
                }
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                ReadLegendFile(openFileDialog1.FileName);
                changes = false;
                savetoolStripButton.Enabled = false;
            }
        }

        /// <summary>
        /// Scans every XML below the Devices folder for a Modes/Mode element whose PID attribute
        /// equals the given PID. Only the first matching mode per file counts. With several matches
        /// the first file is used after a notice. With none the user may open a download page,
        /// which also closes this form. The result is "" when nothing is found.
        /// </summary>
        private String GetConfigPathFromDevFolder (int PID) {
            List<string> foundpaths = new List<string>();
            String found = "";
            if (Directory.Exists(devicedirectory)) {
                String[] devpaths = Directory.GetFiles(devicedirectory, "*.xml", SearchOption.AllDirectories);
                foreach (String devpath in devpaths) {
                    // open RC file... see if any of the Modes contain this PID (match the PID attribute)
                    XElement doc = XElement.Load(devpath);
                    foreach (var mode in doc.Elements("Modes").Elements("Mode")) {
                        // A Mode element without a PID attribute makes Attribute return null and
                        // Value throw.
                        if (mode.Attribute("PID").Value == PID.ToString()) {
                            foundpaths.Add(devpath);
                            break;
                        }
                    }
                }
            }
            if (foundpaths.Count() > 1) {
                MessageBox.Show("Multiple report configuration files found for this device.  Using first one found.", "MacroWorks Hardware");
                found = foundpaths[0];
            }
            else if (foundpaths.Count() == 1) {
                found = foundpaths[0];
            }
            else if (foundpaths.Count() == 0) {
                // report configuration missing or device PID is wrong or PID not in folder. 
                if (MessageBox.Show("Report configuration file for PID: " + PID.ToString() + " is missing.  The Device folder which includes all required files can be downloaded at http://downloads.example/Support/SupportDownloadPage.php.  Click Yes to go to this page.", "MacroWorks Hardware", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    System.Diagnostics.Process.Start("http://downloads.example/Support/SupportDownloadPage.php");
                    program.form1.Close();
                }
            }
            return found;
        }

        /// <summary>
        /// Selects the device or template whose XML path equals the one found for the PID, by
        /// running that menu item's click handler, so the full load sequence runs. Devices are
        /// searched before templates. An unknown PID changes nothing.
        /// </summary>
        private void SelectDeviceFromPID (int pid) {
            String found = GetConfigPathFromDevFolder(pid);
            Boolean found_dev = false;
            for (int i = 0; i < devicefiles.Count(); i++) {

                if (found == devicefiles[i]) {
                    foreach (ToolStripMenuItem item in deviceToolStripMenuItem.DropDownItems) {
                        // Item names were built as prefix plus list index in PopulateDevices. That
                        // is how a list index leads back to its menu item.
                        if (item.Name == "deviceToolStripMenuItem" + i.ToString()) {
                            deviceToolStripMenuItem_Click(item, null);
                        }
                    }
                    found_dev = true;
                }
            }
            if (!found_dev)
                for (int i = 0; i < templatefiles.Count(); i++) {

                    if (found == templatefiles[i]) {
                        foreach (ToolStripMenuItem item in templatesToolStripMenuItem.DropDownItems) {
                            if (item.Name == "templateToolStripMenuItem" + i.ToString()) {
                                templateToolStripMenuItem_Click(item, null);
                            }
                        }
                        found_dev = true;
                    }
                }
        }

        /// <summary>
        /// Copies the right-clicked key's legend into clipboard slot 0. Fonts and images are
        /// reference types, so the clipboard shares those objects with the source legend. The
        /// button name is not copied, so a paste keeps the target's own name.
        /// </summary>
        private void copyLegendToolStripMenuItem_Click (object sender, EventArgs e) {
            copiedlgd = MyCoordsTable[devtype].cidtolgd[currentcid];
            copiedcid = currentcid;
            int i = 0;
            copiedpanellabel[0].labelexisits[i] = panellabels[0].labelexisits[copiedlgd];
            copiedpanellabel[0].defaultcaption[i] = panellabels[0].defaultcaption[copiedlgd];
            copiedpanellabel[0].bordercolor[i] = panellabels[0].bordercolor[copiedlgd];
            copiedpanellabel[0].bkgcolor[i] = panellabels[0].bkgcolor[copiedlgd];
            copiedpanellabel[0].penwidth[i] = panellabels[0].penwidth[copiedlgd];
            copiedpanellabel[0].rawimage[i] = panellabels[0].rawimage[copiedlgd];
            copiedpanellabel[0].imagepath[i] = panellabels[0].imagepath[copiedlgd];
            copiedpanellabel[0].stretch[i] = panellabels[0].stretch[copiedlgd];
            copiedpanellabel[0].square[i] = panellabels[0].square[copiedlgd];
            copiedpanellabel[0].coverage[i] = panellabels[0].coverage[copiedlgd];
            copiedpanellabel[0].keywidth[i] = panellabels[0].keywidth[copiedlgd];
            copiedpanellabel[0].keyheight[i] = panellabels[0].keyheight[copiedlgd];
            copiedpanellabel[0].numlines[i] = panellabels[0].numlines[copiedlgd];
            copiedpanellabel[0].applyimage[i] = panellabels[0].applyimage[copiedlgd];
            copiedpanellabel[0].keyname[i] = panellabels[0].keyname[copiedlgd];
            copiedpanellabel[0].keycolor[i] = panellabels[0].keycolor[copiedlgd];
            for (int j = 0; j < 3; j++) {
                copiedpanellabel[0].lines[j, i] = panellabels[0].lines[j, copiedlgd];
                copiedpanellabel[0].fonts[j, i] = panellabels[0].fonts[j, copiedlgd];
                copiedpanellabel[0].textcolors[j, i] = panellabels[0].textcolors[j, copiedlgd];
                copiedpanellabel[0].alignments[j, i] = panellabels[0].alignments[j, copiedlgd];
            }
        }

        /// <summary>
        /// Offers to save unsaved edits; Yes goes through Save, which asks for a name only when
        /// untitled. It then resets every legend to defaults, redraws the bare background, and
        /// leaves the document clean and named Untitled.lgd.
        /// </summary>
        private void newToolStripMenuItem_Click (object sender, EventArgs e) {
            if (changes) {
                if (legendfilename != "" || legendfilename != "Untitled.lgd") {
                    DialogResult result = MessageBox.Show("Save changes to " + System.IO.Path.GetFileName(legendfilename) + " ?", "LegendWorks", MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes) {
                        saveToolStripMenuItem_Click(this, null);
                        if (changes)
                            return;
                    }

                    else if (result == DialogResult.No) {

                    }
                    else if (result == DialogResult.Cancel) {
                        return;
                    }
                }
            }
            ClearOutLegends(-1);
            ShowLegends();
            changes = false;
            savetoolStripButton.Enabled = false;
        }

        private void pasteToolStripMenuItem_Click (object sender, EventArgs e) {
            // keyname[0] stays null until the first copy, so pasting before any copy does nothing.
            if (copiedpanellabel[0].keyname[0] == null) // nothing copied yet
                return;
            PasteLegend(copiedlgd);
        }

        /// <summary>
        /// Writes clipboard slot 0 into the legend of the key at currentcid; the argument is not
        /// used. Wide, tall and quad types on non-template devices then take over neighbour keys:
        /// their legends are hidden and this key's drawn extent grows. If a needed neighbour is
        /// missing, the settings stay copied but nothing is redrawn and the document is not marked
        /// dirty.
        /// </summary>
        private void PasteLegend (int lgdindex) {
            int lgdindexcid = MyCoordsTable[devtype].cidtolgd[currentcid];
            copiedlgd = 0;
            panellabels[0].labelexisits[lgdindexcid] = copiedpanellabel[0].labelexisits[copiedlgd];
            panellabels[0].defaultcaption[lgdindexcid] = copiedpanellabel[0].defaultcaption[copiedlgd];
            panellabels[0].bordercolor[lgdindexcid] = copiedpanellabel[0].bordercolor[copiedlgd];
            panellabels[0].bkgcolor[lgdindexcid] = copiedpanellabel[0].bkgcolor[copiedlgd];
            panellabels[0].penwidth[lgdindexcid] = copiedpanellabel[0].penwidth[copiedlgd];
            panellabels[0].rawimage[lgdindexcid] = copiedpanellabel[0].rawimage[copiedlgd];
            panellabels[0].imagepath[lgdindexcid] = copiedpanellabel[0].imagepath[copiedlgd];
            panellabels[0].stretch[lgdindexcid] = copiedpanellabel[0].stretch[copiedlgd];
            panellabels[0].square[lgdindexcid] = copiedpanellabel[0].square[copiedlgd];
            panellabels[0].coverage[lgdindexcid] = copiedpanellabel[0].coverage[copiedlgd];
            panellabels[0].keywidth[lgdindexcid] = copiedpanellabel[0].keywidth[copiedlgd];
            panellabels[0].keyheight[lgdindexcid] = copiedpanellabel[0].keyheight[copiedlgd];
            panellabels[0].numlines[lgdindexcid] = copiedpanellabel[0].numlines[copiedlgd];
            panellabels[0].applyimage[lgdindexcid] = copiedpanellabel[0].applyimage[copiedlgd];
            for (int j = 0; j < 3; j++) {
                panellabels[0].lines[j, lgdindexcid] = copiedpanellabel[0].lines[j, copiedlgd];
                panellabels[0].fonts[j, lgdindexcid] = copiedpanellabel[0].fonts[j, copiedlgd];
                panellabels[0].textcolors[j, lgdindexcid] = copiedpanellabel[0].textcolors[j, copiedlgd];
                panellabels[0].alignments[j, lgdindexcid] = copiedpanellabel[0].alignments[j, copiedlgd];
            }
            program.form1.panellabels[0].keyname[lgdindexcid] = program.form1.copiedpanellabel[0].keyname[copiedlgd];
            program.form1.panellabels[0].keycolor[lgdindexcid] = program.form1.copiedpanellabel[0].keycolor[copiedlgd];

            String mydescription = MyCoordsTable[0].description;
            // Example: target CID 7 at (20, 40) with a tall type. CID 8 at (20, 140) is the mate,
            // so y2p[7] becomes y2[8] and legend 8 is hidden.
            if ((program.form1.panellabels[0].keyname[lgdindexcid].Contains("Tall")) && (!mydescription.Contains("Template"))) {
                int cid = LgdToCID(lgdindexcid);
                FindLargeKeyMates(cid, 2);
                if (largekeymates.Count > 0) {
                    int mycid = largekeymates[0];
                    int mylgdindex = program.form1.MyCoordsTable[0].cidtolgd[mycid];
                    program.form1.MyCoordsTable[0].y2p[cid] = program.form1.MyCoordsTable[0].y2[mycid];
                    program.form1.panellabels[0].labelexisits[mylgdindex] = false;
                }
                else return;
            }
            else if ((program.form1.panellabels[0].keyname[lgdindexcid].Contains("Wide")) && (!mydescription.Contains("Template"))) {
                int cid = LgdToCID(lgdindexcid);
                FindLargeKeyMates(cid, 1);
                if (largekeymates.Count > 0) {
                    int mycid = largekeymates[0];
                    int mylgdindex = program.form1.MyCoordsTable[0].cidtolgd[mycid];
                    program.form1.MyCoordsTable[0].x2p[cid] = program.form1.MyCoordsTable[0].x2[mycid];
                    program.form1.panellabels[0].labelexisits[mylgdindex] = false;
                }
                else return;
            }
            else if ((program.form1.panellabels[0].keyname[lgdindexcid].Contains("Quad")) && (!mydescription.Contains("Template"))) {
                int cid = LgdToCID(lgdindexcid);
                FindLargeKeyMates(cid, 3);
                // A quad needs all three mates. Below sets the bottom edge, right sets the right
                // edge, and all three legends are hidden.
                if (largekeymates.Count == 3) {
                    int mycid = largekeymates[0];
                    int mylgdindex = program.form1.MyCoordsTable[0].cidtolgd[mycid];

                    int mycid2 = largekeymates[1];
                    int mylgdindex2 = program.form1.MyCoordsTable[0].cidtolgd[mycid2];

                    int mycid3 = largekeymates[2];
                    int mylgdindex3 = program.form1.MyCoordsTable[0].cidtolgd[mycid3];

                    program.form1.MyCoordsTable[0].y2p[cid] = program.form1.MyCoordsTable[0].y2[mycid];
                    program.form1.panellabels[0].labelexisits[mylgdindex] = false;
                    program.form1.MyCoordsTable[0].x2p[cid] = program.form1.MyCoordsTable[0].x2[mycid2];
                    program.form1.panellabels[0].labelexisits[mylgdindex2] = false;
                    program.form1.panellabels[0].labelexisits[mylgdindex3] = false;
                }
                else return;
            }
            else {
                // Single-size types reset the extent to the XML rectangle, which undoes any
                // earlier widening of this key.
                int cid = LgdToCID(lgdindexcid);
                program.form1.MyCoordsTable[0].x2p[cid] = program.form1.MyCoordsTable[0].x2[cid];
                program.form1.MyCoordsTable[0].y2p[cid] = program.form1.MyCoordsTable[0].y2[cid];
            }
            // Only the pasted key is redrawn on the current picture. Hidden neighbours are cleared
            // from view only at the next full ShowLegends.
            ShowLegendsSingle();
            changes = true;
            savetoolStripButton.Enabled = true;
        }

        /// <summary>
        /// After the window first appears, a device is chosen automatically by PID 1029, with the
        /// same lookup an opened file uses.
        /// </summary>
        private void Form1_Shown (object sender, EventArgs e) {
            program.form1.Text = Path.GetFileName(legendfilename) + " - LegendWorks";
            SelectDeviceFromPID(1029);

        }

        /// <summary>
        /// Same as printtoolStripMenuItem_Click, but first checks that a device is loaded and that
        /// its PID is numeric.
        /// </summary>
        private void paperToolStripMenuItem_Click (object sender, EventArgs e) {

            if (devtype == -1)
                return;

            int pid;
            try {
                pid = Convert.ToInt32(MyCoordsTable[devtype].pid);
            }
            catch {
                MessageBox.Show("Bad PID");
                return;
            }


            precutsheets = 0;
            printDoc.DocumentName = "Print Document";
            printDialog1.Document = printDoc;

            if (printDialog1.ShowDialog() != DialogResult.Cancel) {
                if (printpanellayouts[0].landscape) {
                    printDoc.DefaultPageSettings.Landscape = true;
                }
                if (pid == 1049 || pid == 1050 || pid == 1051 || pid == 625 || pid == 693 || pid == 1059 || pid == 1060 || pid == 1061 || pid == 210 || pid == 1213 || pid == 1214 || pid == 1215 || pid == 1216) {
                    printDoc.DefaultPageSettings.Landscape = true;
                    printpanellayouts[0].landscape = true;
                }
                printDoc.Print();
            }
        }

        private void helpToolStripMenuItem1_Click (object sender, EventArgs e) {
        }

        /// <summary>
        /// Exports all legends as a 600 DPI image. It warns when any legend has a non-transparent
        /// background, shows form3 modally, sizes a bitmap from the grid counts, centres and
        /// offsets, draws each placed existing legend without key colour, and saves it in the
        /// format matching the chosen extension.
        /// </summary>
        private void directColorSystemsToolStripMenuItem_Click (object sender, EventArgs e) {

            if (devtype == -1)
                return;

            int MAXKEYS = panellabels[0].buttonname.Count();
            bool hasbackgrounds = false;
            for (int i = 0; i < MAXKEYS; i++) {
                if (panellabels[0].bkgcolor[i] != Color.Transparent) {
                    hasbackgrounds = true;
                    break;
                }
            }
            if (hasbackgrounds) {
                if (MessageBox.Show("Graphic contains background colors. Click OK to continue or Cancel to abort.", "LegendWorks", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;
            }

            program.form3.ShowDialog();

            this.Cursor = Cursors.WaitCursor;
            int maxcols = colcount;
            int maxrows = rowcount; // total physical keys, not MAX_CID
            // Size in inches is (count + 1) * centre spacing plus offset. Example: 5 columns,
            // centersX 0.75 and xoffset 0.391 give 4.891 inch, which is 2935 px at 600 DPI.
            float mydefaultmaxwidth = (maxcols + 1) * centersX;
            float mydefaultmaxheight = (maxrows + 1) * centersY;
            float mymaxwidth = mydefaultmaxwidth + xoffset;
            mydefaultmaxheight = mydefaultmaxheight + yoffset;
            float mydpi = 600.0f;

            var mynewimage = new Bitmap((int)Math.Round(mymaxwidth * mydpi), (int)Math.Round(mydefaultmaxheight * mydpi));

            mynewimage.SetResolution(mydpi, mydpi);
            Graphics mynewgraph = Graphics.FromImage(mynewimage);
            mynewgraph.PageUnit = GraphicsUnit.Pixel;

            for (int thislegend = 0; thislegend < MAXKEYS; thislegend++) {

                //Fill panel
                if (((printpanellayouts[0].top[thislegend] * mydpi) > -1) && ((printpanellayouts[0].left[thislegend] * mydpi) > -1) && program.form1.panellabels[0].labelexisits[thislegend]) {
                    float left = printpanellayouts[0].left[thislegend] * mydpi;
                    float top = printpanellayouts[0].top[thislegend] * mydpi;
                    float width = printpanellayouts[0].width[thislegend] * mydpi;
                    float height = printpanellayouts[0].height[thislegend] * mydpi;

                    DrawLegendWithoutKeyColor(mynewgraph, left, left + width, top, top + height, thislegend);
                }

            }
            mynewgraph.Dispose();
            this.Cursor = Cursors.Default;
            // Cancelling the save dialog disposes the finished bitmap without writing it.
            if (saveFileDialog2.ShowDialog() == DialogResult.Cancel) {
                mynewimage.Dispose();
                return;
            }

            String mypath = saveFileDialog2.FileName;
            string mypathext = Path.GetExtension(mypath);
            // Any extension other than .bmp or .gif is saved as PNG, whatever the file name says.
            if (mypathext == ".bmp") {
                mynewimage.Save(mypath, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            else if (mypathext == ".gif") {
                mynewimage.Save(mypath, System.Drawing.Imaging.ImageFormat.Gif);
            }
            else
                mynewimage.Save(mypath, System.Drawing.Imaging.ImageFormat.Png);
            mynewimage.Dispose();
        }

        /// <summary>
        /// Writes a 50 by 50 PNG with a red 30 by 30 square into the program folder.
        /// </summary>
        private void testToolStripMenuItem_Click (object sender, EventArgs e) {
            var imagewidth = 50;
            var imageheight = 50;
            var ret = new Bitmap(imagewidth, imageheight);
            var g = Graphics.FromImage(ret);
            Pen testpen = new Pen(Color.Red);
            testpen.Width = 2f;
            g.DrawRectangle(testpen, 10, 10,30,30);
            ret.Save(Path.Combine(System.Windows.Forms.Application.StartupPath, "myimage2.png"), System.Drawing.Imaging.ImageFormat.Png);
        }

        /// <summary>
        /// Keeps the window open when the user cancels the prompt, or answers Yes and then cancels
        /// the save dialog. Answering No, or having no unsaved changes, lets it close.
        /// </summary>
        private void Form1_FormClosing (object sender, FormClosingEventArgs e) {
            if (changes) {
                DialogResult result = MessageBox.Show("Save changes to " + System.IO.Path.GetFileName(legendfilename) + " ?", "LegendWorks", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes) {
                    saveToolStripMenuItem_Click(this, null);
                    e.Cancel = changes;
                    return;
                }
                else if (result == DialogResult.Cancel) {
                    e.Cancel = true;
                    return;
                }
            }
            else {
                e.Cancel = false;
            }
        }
        /// <summary>
        /// A left click on a key opens the legend editor (form2) for it. The key is found with the
        /// same hit test as MouseDown. Its settings are copied into the staging slot, form2's
        /// labels and key-type list are filled, and form2 is shown modally.
        /// </summary>
        private void pictureBox1_MouseClick (object sender, MouseEventArgs e) {
            if (devtype == -1 || e.Button == MouseButtons.Right) // Mono raises MouseClick for the right button too, before the key's menu
                return;
            Point mouseLoc = new Point(e.X, e.Y);

            var x = Convert.ToInt32(mouseLoc.X / (MyCoordsTable[devtype].graphiczoom));
            var y = Convert.ToInt32(mouseLoc.Y / (MyCoordsTable[devtype].graphiczoom));

            int mycid = 0;

            for (int Index = 0; Index < MAX_CID; Index++) {
                if ((x >= MyCoordsTable[devtype].x1[Index]) && (x <= MyCoordsTable[devtype].x2p[Index]) &&
                    (y >= MyCoordsTable[devtype].y1[Index]) && (y <= MyCoordsTable[devtype].y2p[Index])) {
                    mycid = Index;
                    break;
                }
            }

            if (mycid != 0) {
                currentcid = mycid;

                this.program.form2.LblButton.Text = MyCoordsTable[devtype].buttonnames[currentcid];
                keynum = MyCoordsTable[devtype].cidtolgd[currentcid];

                if (keynum != -1) {
                    // The staging slot gets the clicked key's legend, so form2 starts from the
                    // current settings.
                    program.form1.currentpanellabel[0].labelexisits[0] = program.form1.panellabels[0].labelexisits[program.form1.keynum];
                    program.form1.currentpanellabel[0].lines[0, 0] = program.form1.panellabels[0].lines[0, program.form1.keynum];
                    program.form1.currentpanellabel[0].lines[1, 0] = program.form1.panellabels[0].lines[1, program.form1.keynum];
                    program.form1.currentpanellabel[0].lines[2, 0] = program.form1.panellabels[0].lines[2, program.form1.keynum];
                    program.form1.currentpanellabel[0].defaultcaption[0] = program.form1.panellabels[0].defaultcaption[keynum];
                    program.form1.currentpanellabel[0].alignments[0, 0] = program.form1.panellabels[0].alignments[0, program.form1.keynum];
                    program.form1.currentpanellabel[0].alignments[1, 0] = program.form1.panellabels[0].alignments[1, program.form1.keynum];
                    program.form1.currentpanellabel[0].alignments[2, 0] = program.form1.panellabels[0].alignments[2, program.form1.keynum];
                    program.form1.currentpanellabel[0].fonts[0, 0] = program.form1.panellabels[0].fonts[0, program.form1.keynum];
                    program.form1.currentpanellabel[0].fonts[1, 0] = program.form1.panellabels[0].fonts[1, program.form1.keynum];
                    program.form1.currentpanellabel[0].fonts[2, 0] = program.form1.panellabels[0].fonts[2, program.form1.keynum];
                    program.form1.currentpanellabel[0].textcolors[0, 0] = program.form1.panellabels[0].textcolors[0, program.form1.keynum];
                    program.form1.currentpanellabel[0].textcolors[1, 0] = program.form1.panellabels[0].textcolors[1, program.form1.keynum];
                    program.form1.currentpanellabel[0].textcolors[2, 0] = program.form1.panellabels[0].textcolors[2, program.form1.keynum];
                    program.form1.currentpanellabel[0].bkgcolor[0] = program.form1.panellabels[0].bkgcolor[program.form1.keynum];
                    program.form1.currentpanellabel[0].bordercolor[0] = program.form1.panellabels[0].bordercolor[program.form1.keynum];
                    program.form1.currentpanellabel[0].penwidth[0] = program.form1.panellabels[0].penwidth[program.form1.keynum];
                    program.form1.currentpanellabel[0].numlines[0] = program.form1.panellabels[0].numlines[program.form1.keynum];
                    program.form1.currentpanellabel[0].rawimage[0] = program.form1.panellabels[0].rawimage[program.form1.keynum];
                    program.form1.currentpanellabel[0].imagepath[0] = program.form1.panellabels[0].imagepath[program.form1.keynum];
                    program.form1.currentpanellabel[0].stretch[0] = program.form1.panellabels[0].stretch[program.form1.keynum];
                    program.form1.currentpanellabel[0].square[0] = program.form1.panellabels[0].square[program.form1.keynum];
                    program.form1.currentpanellabel[0].coverage[0] = program.form1.panellabels[0].coverage[program.form1.keynum];
                    program.form1.currentpanellabel[0].buttonname[0] = program.form1.panellabels[0].buttonname[program.form1.keynum];
                    program.form1.currentpanellabel[0].keyname[0] = program.form1.panellabels[0].keyname[program.form1.keynum];
                    program.form1.currentpanellabel[0].keycolor[0] = program.form1.panellabels[0].keycolor[program.form1.keynum];
                    program.form1.currentpanellabel[0].keywidth[0] = program.form1.panellabels[0].keywidth[program.form1.keynum];
                    program.form1.currentpanellabel[0].keyheight[0] = program.form1.panellabels[0].keyheight[program.form1.keynum];
                    program.form1.currentpanellabel[0].applyimage[0] = program.form1.panellabels[0].applyimage[program.form1.keynum];

                    program.form2.myscriptsdir = myscriptsdir;
                    program.form2.LblDeviceName.Text = MyCoordsTable[devtype].description;
                    // form2 receives the device's legend count.
                    program.form2.maxkeys = buttoncount;

                    int i = 0;
                    // fill the size combobox with the key names
                    program.form2.comboBox1.Items.Clear();
                    for (i = 0; i < keynames.Count; i++) {
                        program.form2.comboBox1.Items.Add(keynames[i]);
                    }
                    // select the size combobox size that corresponds with currentcid keyname

                    int foundkeyname = -1;
                    int highestcustom = 0;
                    // Preselects the legend's current type. It also finds the highest number among
                    // names containing "Custom", where the number is the text after the last
                    // space.
                    for (i = 0; i < keynames.Count; i++) {
                        if (keynames[i] == program.form1.panellabels[0].keyname[program.form1.keynum]) {
                            foundkeyname = i;
                        }
                        if (keynames[i].IndexOf("Custom") != -1) {
                            // The substring keeps the leading space, which Convert.ToInt32
                            // accepts. Example: "Custom 3" gives " 3", which gives 3.
                            var mycustom = Convert.ToInt32(keynames[i].Substring(keynames[i].LastIndexOf(' ')));
                            if (mycustom > highestcustom)
                                highestcustom = mycustom;
                        }
                    }
                    highestcustom++;

                    program.form2.comboBox1.Enabled = true;
                    // On template devices the type is fixed by the description ("Quad", "Tall",
                    // "Wide", or single) and by the KeyCap family, and the list is disabled.
                    if (MyCoordsTable[0].description.Contains("Template")) {
                        if (MyCoordsTable[0].KeyCap == 0) {
                            if (MyCoordsTable[0].description.Contains("Quad"))
                                foundkeyname = GetCombobox1Index("Standard Quad");
                            else if (MyCoordsTable[0].description.Contains("Tall"))
                                foundkeyname = GetCombobox1Index("Standard Tall");
                            else if (MyCoordsTable[0].description.Contains("Wide"))
                                foundkeyname = GetCombobox1Index("Standard Wide");
                            else {
                                foundkeyname = GetCombobox1Index("Standard Single");
                            }
                        }
                        else if (MyCoordsTable[0].KeyCap == 2) {
                            if (MyCoordsTable[0].description.Contains("Quad"))
                                foundkeyname = GetCombobox1Index("NevWear Quad");
                            else if (MyCoordsTable[0].description.Contains("Tall"))
                                foundkeyname = GetCombobox1Index("NevWear Tall");
                            else if (MyCoordsTable[0].description.Contains("Wide"))
                                foundkeyname = GetCombobox1Index("NevWear Wide");
                            else {
                                foundkeyname = GetCombobox1Index("NevWear Single");
                            }
                        }
                        program.form2.comboBox1.Enabled = false;
                    }
                    if (foundkeyname != -1) {
                        program.form2.comboBox1.SelectedIndex = foundkeyname;
                    }
                    //Show form as a dialog box
                    program.form2.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Exact text match against form2's list entries. Returns -1 when the name is absent.
        /// </summary>
        private int GetCombobox1Index (string keyname) {
            int output = -1;
            for (int i = 0; i < program.form2.comboBox1.Items.Count; i++) {
                if (keyname == program.form2.comboBox1.Items[i].ToString()) {
                    output = i;
                    break;
                }
            }

            return output;
        }

        private void manualOffsetToolStripMenuItem_Click (object sender, EventArgs e) {
            // Prefills form3's fields with the current offsets, formatted in the user's locale.
            program.form3.TxtXoffset.Text = xoffset.ToString();
            program.form3.TxtYoffset.Text = yoffset.ToString();
            program.form3.ShowDialog();
        }

        private void manualCenterToolStripMenuItem_Click (object sender, EventArgs e) {
            program.form4.ShowDialog();
        }

        /// <summary>
        /// Splits existing legends by key type into separate .lgd files beside the current
        /// document, one per type that occurs, each starting with a fixed PID line. Legends are
        /// renumbered from 0 in each file. Example: "C:\x\Keys.lgd" with Standard Single legends
        /// writes "C:\x\Keys_StandardSingles.lgd".
        /// </summary>
        private void ConverttoolStripMenuItem_Click (object sender, EventArgs e) {

            if (devtype == -1)
                return;

            this.Cursor = Cursors.WaitCursor;
            List<int> mysingles = new List<int>();
            List<int> mywides = new List<int>();
            List<int> mytalls = new List<int>();
            List<int> myquads = new List<int>();

            List<int> mystandardsingles = new List<int>();
            List<int> mystandardwides = new List<int>();
            List<int> mystandardtalls = new List<int>();
            List<int> mystandardquads = new List<int>();
            for (int i = 0; i < buttoncount; i++) {
                if (program.form1.panellabels[0].labelexisits[i]) {
                    if (program.form1.panellabels[0].keyname[i] == "Signature Single") {
                        mysingles.Add(i);
                    }
                    else if (program.form1.panellabels[0].keyname[i] == "Signature Wide") {
                        mywides.Add(i);
                    }
                    else if (program.form1.panellabels[0].keyname[i] == "Signature Tall") {
                        mytalls.Add(i);
                    }
                    else if (program.form1.panellabels[0].keyname[i] == "Signature Quad") {
                        myquads.Add(i);
                    }
                    else if (program.form1.panellabels[0].keyname[i] == "Standard Single") {
                        mystandardsingles.Add(i);
                    }
                    else if (program.form1.panellabels[0].keyname[i] == "Standard Wide") {
                        mystandardwides.Add(i);
                    }
                    else if (program.form1.panellabels[0].keyname[i] == "Standard Tall") {
                        mystandardtalls.Add(i);
                    }
                    else if (program.form1.panellabels[0].keyname[i] == "Standard Quad") {
                        mystandardquads.Add(i);
                    }

                }
            }
            if (mysingles.Count > 0) {
                // Path.ChangeExtension with null strips ".lgd", so the suffix lands before the new
                // extension. File.CreateText replaces an existing file of that name.
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_SignatureSingles.lgd");
                w3.WriteLine("PID=9994");
                for (int i = 0; i < mysingles.Count; i++) {
                    WriteButtonToFile(w3, i, mysingles[i]);
                }
                w3.Close();
            }
            if (mywides.Count > 0) {
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_SignatureWides.lgd");
                w3.WriteLine("PID=9992");
                for (int i = 0; i < mywides.Count; i++) {
                    WriteButtonToFile(w3, i, mywides[i]);
                }
                w3.Close();
            }
            if (mytalls.Count > 0) {
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_SignatureTalls.lgd");
                w3.WriteLine("PID=9993");
                for (int i = 0; i < mytalls.Count; i++) {
                    WriteButtonToFile(w3, i, mytalls[i]);
                }
                w3.Close();
            }
            if (myquads.Count > 0) {
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_SignatureQuads.lgd");
                w3.WriteLine("PID=9995");
                for (int i = 0; i < myquads.Count; i++) {
                    WriteButtonToFile(w3, i, myquads[i]);
                }
                w3.Close();
            }
            if (mystandardsingles.Count > 0) {
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_StandardSingles.lgd");
                w3.WriteLine("PID=9998");
                for (int i = 0; i < mystandardsingles.Count; i++) {
                    WriteButtonToFile(w3, i, mystandardsingles[i]);
                }
                w3.Close();
            }
            if (mystandardwides.Count > 0) {
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_StandardWides.lgd");
                w3.WriteLine("PID=9996");
                for (int i = 0; i < mystandardwides.Count; i++) {
                    WriteButtonToFile(w3, i, mystandardwides[i]);
                }
                w3.Close();
            }
            if (mystandardtalls.Count > 0) {
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_StandardTalls.lgd");
                w3.WriteLine("PID=9997");
                for (int i = 0; i < mystandardtalls.Count; i++) {
                    WriteButtonToFile(w3, i, mystandardtalls[i]);
                }
                w3.Close();
            }
            if (mystandardquads.Count > 0) {
                StreamWriter w3 = File.CreateText(Path.ChangeExtension(legendfilename, null) + "_StandardQuads.lgd");
                w3.WriteLine("PID=9999");
                for (int i = 0; i < mystandardquads.Count; i++) {
                    WriteButtonToFile(w3, i, mystandardquads[i]);
                }
                w3.Close();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes one legend in the SaveLegendFile line format. The line index is the caller's
        /// index, not the legend's own index, so ReadLegendFile loads the legend at the new
        /// position.
        /// </summary>
        private void WriteButtonToFile (StreamWriter sw2, int index, int button) {

            int n = button;
            string contents = "";
            string pth = "";
            contents = index.ToString() + "_ButtonName=" + program.form1.panellabels[0].buttonname[n];
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text1Text=" + program.form1.panellabels[0].lines[0, n];
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text2Text=" + program.form1.panellabels[0].lines[1, n];
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text3Text=" + program.form1.panellabels[0].lines[2, n];
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text1Color=" + program.form1.panellabels[0].textcolors[0, n].R.ToString() + "," + program.form1.panellabels[0].textcolors[0, n].B.ToString() + "," + program.form1.panellabels[0].textcolors[0, n].G.ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text2Color=" + program.form1.panellabels[0].textcolors[1, n].R.ToString() + "," + program.form1.panellabels[0].textcolors[1, n].B.ToString() + "," + program.form1.panellabels[0].textcolors[1, n].G.ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text3Color=" + program.form1.panellabels[0].textcolors[2, n].R.ToString() + "," + program.form1.panellabels[0].textcolors[2, n].B.ToString() + "," + program.form1.panellabels[0].textcolors[2, n].G.ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text1Align=" + Convert.ToInt32(program.form1.panellabels[0].alignments[0, n]).ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text2Align=" + Convert.ToInt32(program.form1.panellabels[0].alignments[1, n]).ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Text3Align=" + Convert.ToInt32(program.form1.panellabels[0].alignments[2, n]).ToString();
            sw2.WriteLine(contents);

            string fsz = program.form1.panellabels[0].fonts[0, n].Size.ToString();
            if (program.form1.panellabels[0].fonts[0, n].Size.ToString().IndexOf(",") != -1)
                fsz = fsz.Replace(",", ".");

            contents = index.ToString() + "_Text1Font=" + program.form1.panellabels[0].fonts[0, n].Name + "," + fsz + "," + Convert.ToInt32(program.form1.panellabels[0].fonts[0, n].Style).ToString();
            sw2.WriteLine(contents);
            fsz = program.form1.panellabels[0].fonts[1, n].Size.ToString();
            if (program.form1.panellabels[0].fonts[1, n].Size.ToString().IndexOf(",") != -1)
                fsz = fsz.Replace(",", ".");

            contents = index.ToString() + "_Text2Font=" + program.form1.panellabels[0].fonts[1, n].Name + "," + fsz + "," + Convert.ToInt32(program.form1.panellabels[0].fonts[1, n].Style).ToString();
            sw2.WriteLine(contents);
            fsz = program.form1.panellabels[0].fonts[2, n].Size.ToString();
            if (program.form1.panellabels[0].fonts[2, n].Size.ToString().IndexOf(",") != -1)
                fsz = fsz.Replace(",", ".");

            contents = index.ToString() + "_Text3Font=" + program.form1.panellabels[0].fonts[2, n].Name + "," + fsz + "," + Convert.ToInt32(program.form1.panellabels[0].fonts[2, n].Style).ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_NumLines=" + program.form1.panellabels[0].numlines[n].ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_BorderColor=" + program.form1.panellabels[0].bordercolor[n].R.ToString() + "," + program.form1.panellabels[0].bordercolor[n].B.ToString() + "," + program.form1.panellabels[0].bordercolor[n].G.ToString();
            sw2.WriteLine(contents);
            if (program.form1.panellabels[0].bkgcolor[n].Name == "Transparent")
                contents = index.ToString() + "_BkgColor=";
            else
                contents = index.ToString() + "_BkgColor=" + program.form1.panellabels[0].bkgcolor[n].R.ToString() + "," + program.form1.panellabels[0].bkgcolor[n].B.ToString() + "," + program.form1.panellabels[0].bkgcolor[n].G.ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_BorderWidth=" + program.form1.panellabels[0].penwidth[n].ToString();
            sw2.WriteLine(contents);

            pth = program.form1.panellabels[0].imagepath[n];
            if (pth != "" && System.IO.Path.GetDirectoryName(program.form1.panellabels[0].imagepath[n]) == Path.Combine(Application.StartupPath, "Legends")) {
                pth = "*\\Legends\\" + System.IO.Path.GetFileName(program.form1.panellabels[0].imagepath[n]);
            }
            contents = index.ToString() + "_ImagePath=" + pth;
            sw2.WriteLine(contents);
            pth = "True";
            if (program.form1.panellabels[0].square[n] == false)
                pth = "False";
            contents = index.ToString() + "_Square=" + pth;
            sw2.WriteLine(contents);
            pth = "True";
            if (program.form1.panellabels[0].stretch[n] == false)
                pth = "False";
            contents = index.ToString() + "_Stretch=" + pth;
            sw2.WriteLine(contents);

            contents = index.ToString() + "_KeyWidth=" + program.form1.panellabels[0].keywidth[n].ToString(CultureInfo.InvariantCulture);
            sw2.WriteLine(contents);
            contents = index.ToString() + "_KeyHeight=" + program.form1.panellabels[0].keyheight[n].ToString(CultureInfo.InvariantCulture);
            sw2.WriteLine(contents);
            contents = index.ToString() + "_KeyName=" + program.form1.panellabels[0].keyname[n];
            sw2.WriteLine(contents);
            contents = index.ToString() + "_KeyColor=" + program.form1.panellabels[0].keycolor[n].ToString();
            sw2.WriteLine(contents);
            contents = index.ToString() + "_Coverage=" + program.form1.panellabels[0].coverage[n].ToString();
            sw2.WriteLine(contents);
            pth = "True";
            if (program.form1.panellabels[0].applyimage[n] == false)
                pth = "False";
            contents = index.ToString() + "_ApplyImage=" + pth;
            sw2.WriteLine(contents);
        }

        private void layoutToolStripMenuItem_Click (object sender, EventArgs e) {

        }

        /// <summary>
        /// Enables a timer instead of printing in the click handler, so the print dialog opens from
        /// a later timer tick. No Interval is set, so the Timer default of 100 ms applies.
        /// </summary>
        private void printPreviewLayout_PrintClick (object sender, EventArgs e) {
            timer1.Enabled = true;
        }

        private void printPreviewLegends_PrintClick (object sender, EventArgs e) {
            timer2.Enabled = true;
        }

        /// <summary>
        /// The handler stored in the clicked ToolBar button's Tag is invoked with the same
        /// arguments.
        /// </summary>
        private void printPreviewToolBar_ButtonClick (object sender, ToolBarButtonClickEventArgs e) {
            if (e.Button.Tag is EventHandler)
                ((EventHandler)e.Button.Tag)(sender, e);
        }

        /// <summary>
        /// One-shot: disabling the timer first means the print dialog appears once per click.
        /// </summary>
        private void timer1_Tick (object sender, EventArgs e) {
            timer1.Enabled = false;
            printPreviewCombo(1);
        }
        private void timer2_Tick (object sender, EventArgs e) {
            timer2.Enabled = false;
            printPreviewCombo(0);
        }

        /// <summary>
        /// Shows the print dialog, then prints either the device picture (type 1) or the legend
        /// sheets. The dialog's printer settings are copied onto the document first. Any exception
        /// is shown in a message box, so a failed print does not end the program.
        /// </summary>
        private void printPreviewCombo (int type) {
            try {
                if (type == 1) {
                    //Layout
                    printDialog1.Document = printDocument1;
                    if (printDialog1.ShowDialog() == DialogResult.OK) {
                        printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                        printDocument1.PrintController = new StandardPrintController(); // Mono's preview leaves its own controller on the document
                        printDocument1.Print();
                    }
                }
                else {
                    printDialog1.Document = printDoc;
                    if (printDialog1.ShowDialog() == DialogResult.OK) {
                        printDoc.PrinterSettings = printDialog1.PrinterSettings;
                        printDoc.PrintController = new StandardPrintController(); // Mono's preview leaves its own controller on the document
                        printDoc.Print();
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, this.ToString());
            }
        }

        /// <summary>
        /// Prints the device picture on one page. A picture wider than tall is rotated a quarter
        /// turn. When it exceeds 8 by 10.5 inches it is scaled down by the larger of the two
        /// ratios. Example: 1200 by 900 px at 96 DPI is rotated to 9.375 by 12.5 inches; 12.5 /
        /// 10.5 = 1.19 wins, so it is drawn about 756 by 1008 page units.
        /// </summary>
        private void printDocument1_PrintPage (object sender, System.Drawing.Printing.PrintPageEventArgs e) {

            float resolution = pictureBox1.Image.HorizontalResolution;
            float widthinches = pictureBox1.Image.PhysicalDimension.Width / resolution;
            float heightinches = pictureBox1.Image.PhysicalDimension.Height / resolution;
            Bitmap myimage = new Bitmap(pictureBox1.Image);
            // With the resolution set to 96, PhysicalDimension gives the pixel size used as the
            // drawing size below.
            myimage.SetResolution(96.0f, 96.0f);
            if (widthinches > heightinches) {
                myimage.RotateFlip(RotateFlipType.Rotate90FlipNone);
                widthinches = myimage.PhysicalDimension.Width / resolution;
                heightinches = myimage.PhysicalDimension.Height / resolution;
            }
            if ((widthinches > 8.0) || (heightinches > 10.5)) {

                float xscale = (float)(widthinches / 8.0);
                float yscale = (float)(heightinches / 10.5);
                if (xscale > yscale)
                    e.Graphics.DrawImage(myimage, 0, 0, myimage.PhysicalDimension.Width / xscale, myimage.PhysicalDimension.Height / xscale);
                else
                    e.Graphics.DrawImage(myimage, 0, 0, myimage.PhysicalDimension.Width / yscale, myimage.PhysicalDimension.Height / yscale);
            }
            else
                e.Graphics.DrawImage(pictureBox1.Image, 0, 0);
        }

        private void previewLayoutToolStripMenuItem_Click (object sender, EventArgs e) {
            printPreviewDialog1.Document = printDocument1;
            printPreviewDialog1.ShowDialog();
        }

        private void printtoolStripButton_Click (object sender, EventArgs e) {
            // Goes through timerPrint so the legend preview opens from a later timer tick.
            timerPrint.Enabled = true;
        }

        private void timerPrint_Tick (object sender, EventArgs e) {
            timerPrint.Enabled = false;
            legendsToolStripMenuItem2_Click(this, null);
        }

        private void viewHelpToolStripMenuItem_Click (object sender, EventArgs e) {
            // help.html must sit next to the executable. Without it nothing happens.
            String helppath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "help.html");
            if (System.IO.File.Exists(helppath)) {
                if (Environment.OSVersion.Platform == PlatformID.Unix) // Mono's Process.Start does not open documents
                    System.Diagnostics.Process.Start("xdg-open", "\"" + helppath + "\"");
                else
                    System.Diagnostics.Process.Start(helppath);
            }
        }

        private void aboutLegendWorksToolStripMenuItem_Click (object sender, EventArgs e) {
            AboutBox1 box = new AboutBox1();
            box.ShowDialog();
        }

        /// <summary>
        /// Print preview of the legend sheets on plain paper. Listed PIDs, or an earlier landscape
        /// job, switch the page to landscape.
        /// </summary>
        private void legendsToolStripMenuItem_Click (object sender, EventArgs e) {

            if (devtype == -1)
                return;

            int pid;
            try {
                pid = Convert.ToInt32(MyCoordsTable[devtype].pid);
            }
            catch {
                MessageBox.Show("Bad PID");
                return;
            }


            precutsheets = 0;
            printPreviewDialog1.Document = printDoc;
            if (pid == 1049 || pid == 1050 || pid == 1051 || pid == 625 || pid == 693 || pid == 1059 || pid == 1060 || pid == 1061 || pid == 210 || pid == 1213 || pid == 1214 || pid == 1215 || pid == 1216) {
                printDoc.DefaultPageSettings.Landscape = true;
                printpanellayouts[0].landscape = true;
            }
            if (printpanellayouts[0].landscape) {
                printDoc.DefaultPageSettings.Landscape = true;
            }
            printPreviewDialog1.ShowDialog();
        }

        private void layoutToolStripMenuItem1_Click (object sender, EventArgs e) {
            printPreviewDialog1.Document = printDocument1;
            printPreviewDialog1.ShowDialog();
        }

        /// <summary>
        /// Same flow as printtoolStripMenuItem_Click, but without checking that a device is loaded.
        /// </summary>
        private void legendsToolStripMenuItem1_Click (object sender, EventArgs e) {
            precutsheets = 0;
            printDoc.DocumentName = "Print Document";
            printDialog1.Document = printDoc;

            if (printDialog1.ShowDialog() != DialogResult.Cancel) {
                if (printpanellayouts[0].landscape) {
                    printDoc.DefaultPageSettings.Landscape = true;
                }
                int pid = Convert.ToInt32(MyCoordsTable[devtype].pid);
                if (pid == 1049 || pid == 1050 || pid == 1051 || pid == 625 || pid == 693 || pid == 1059 || pid == 1060 || pid == 1061 || pid == 210 || pid == 1213 || pid == 1214 || pid == 1215 || pid == 1216) {
                    printDoc.DefaultPageSettings.Landscape = true;
                    printpanellayouts[0].landscape = true;
                }
                printDoc.Print();
            }
        }

        /// <summary>
        /// Prints the device picture after the print dialog, through printDocument1_PrintPage.
        /// </summary>
        private void layoutToolStripMenuItem_Click_1 (object sender, EventArgs e) {
            printDocument1.DocumentName = "Print Document";
            printDialog1.Document = printDocument1;
            if (printDialog1.ShowDialog() != DialogResult.Cancel) {
                printDocument1.Print();
            }
        }

        /// <summary>
        /// Opens the picture preview with its Print button replaced, so printing runs through
        /// timer1 and the print dialog. Each call removes the strip's first item and inserts a new
        /// button, replacing the button inserted by the previous call.
        /// </summary>
        private void layoutToolStripMenuItem2_Click (object sender, EventArgs e) {
            printPreviewDialog1.Document = printDocument1;
            if (printPreviewDialog1.Controls[0] is ToolBar) { // Mono: a ToolBar whose first button is Print
                ((ToolBar)printPreviewDialog1.Controls[0]).Buttons[0].Tag = new System.EventHandler(this.printPreviewLayout_PrintClick);
                ((ToolBar)printPreviewDialog1.Controls[0]).ButtonClick -= printPreviewToolBar_ButtonClick;
                ((ToolBar)printPreviewDialog1.Controls[0]).ButtonClick += printPreviewToolBar_ButtonClick;
            }
            else {
            var tsButton = new ToolStripButton();
            // Reuses the first image of the preview strip's ImageList as the new button's icon.
            tsButton.Image = ((System.Windows.Forms.ToolStrip)printPreviewDialog1.Controls[1]).ImageList.Images[0];
            tsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsButton.Click += new System.EventHandler(this.printPreviewLayout_PrintClick);
            ((System.Windows.Forms.ToolStrip)printPreviewDialog1.Controls[1]).Items.RemoveAt(0); //remove print option
            ((System.Windows.Forms.ToolStrip)printPreviewDialog1.Controls[1]).Items.Insert(0, tsButton);
            }
            printPreviewDialog1.ShowDialog();
        }

        /// <summary>
        /// Same replacement for the legend-sheet preview: its Print button runs through timer2 and
        /// printPreviewCombo(0).
        /// </summary>
        private void legendsToolStripMenuItem2_Click (object sender, EventArgs e) {
            printPreviewDialog1.Document = printDoc;
            if (printPreviewDialog1.Controls[0] is ToolBar) { // Mono: a ToolBar whose first button is Print
                ((ToolBar)printPreviewDialog1.Controls[0]).Buttons[0].Tag = new System.EventHandler(this.printPreviewLegends_PrintClick);
                ((ToolBar)printPreviewDialog1.Controls[0]).ButtonClick -= printPreviewToolBar_ButtonClick;
                ((ToolBar)printPreviewDialog1.Controls[0]).ButtonClick += printPreviewToolBar_ButtonClick;
            }
            else {
            var tsButton = new ToolStripButton();
            tsButton.Image = ((System.Windows.Forms.ToolStrip)printPreviewDialog1.Controls[1]).ImageList.Images[0];
            tsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tsButton.Click += new System.EventHandler(this.printPreviewLegends_PrintClick);
            ((System.Windows.Forms.ToolStrip)printPreviewDialog1.Controls[1]).Items.RemoveAt(0); //remove print option
            ((System.Windows.Forms.ToolStrip)printPreviewDialog1.Controls[1]).Items.Insert(0, tsButton);
            }
            printPreviewDialog1.ShowDialog();
        }
    }
}
