namespace LegendWorks {
    partial class Form1 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent () {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.printpreviewtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legendsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.printtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legendsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.directColorSystemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.paperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legendsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ConverttoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualOffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutLegendWorksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.titletoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyLegendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLegendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.opentoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.savetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.pbsinglenev = new System.Windows.Forms.PictureBox();
            this.pbsingle = new System.Windows.Forms.PictureBox();
            this.pbtallnev = new System.Windows.Forms.PictureBox();
            this.pbquadnev = new System.Windows.Forms.PictureBox();
            this.pbwidenev = new System.Windows.Forms.PictureBox();
            this.pbQuad = new System.Windows.Forms.PictureBox();
            this.pbTall = new System.Windows.Forms.PictureBox();
            this.pbwide = new System.Windows.Forms.PictureBox();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.timerPrint = new System.Windows.Forms.Timer(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbsinglenev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbsingle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbtallnev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbquadnev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbwidenev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQuad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbwide)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.templatesToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(539, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.printpreviewtoolStripMenuItem,
            this.printtoolStripMenuItem,
            this.printLayoutToolStripMenuItem,
            this.ConverttoolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newtoolStripButton_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.opentoolStripButton_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(183, 6);
            // 
            // printpreviewtoolStripMenuItem
            // 
            this.printpreviewtoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.legendsToolStripMenuItem,
            this.layoutToolStripMenuItem1});
            this.printpreviewtoolStripMenuItem.Name = "printpreviewtoolStripMenuItem";
            this.printpreviewtoolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.printpreviewtoolStripMenuItem.Text = "P&rint Preview";
            this.printpreviewtoolStripMenuItem.Visible = false;
            this.printpreviewtoolStripMenuItem.Click += new System.EventHandler(this.printpreviewtoolStripMenuItem_Click);
            // 
            // legendsToolStripMenuItem
            // 
            this.legendsToolStripMenuItem.Name = "legendsToolStripMenuItem";
            this.legendsToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.legendsToolStripMenuItem.Text = "&Legends";
            this.legendsToolStripMenuItem.Click += new System.EventHandler(this.legendsToolStripMenuItem_Click);
            // 
            // layoutToolStripMenuItem1
            // 
            this.layoutToolStripMenuItem1.Name = "layoutToolStripMenuItem1";
            this.layoutToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.layoutToolStripMenuItem1.Text = "L&ayout";
            this.layoutToolStripMenuItem1.Click += new System.EventHandler(this.layoutToolStripMenuItem1_Click);
            // 
            // printtoolStripMenuItem
            // 
            this.printtoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.legendsToolStripMenuItem1,
            this.layoutToolStripMenuItem,
            this.directColorSystemsToolStripMenuItem,
            this.paperToolStripMenuItem,
            this.testToolStripMenuItem,
            this.previewLayoutToolStripMenuItem});
            this.printtoolStripMenuItem.Name = "printtoolStripMenuItem";
            this.printtoolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.printtoolStripMenuItem.Text = "&Print (orig)";
            this.printtoolStripMenuItem.Visible = false;
            // 
            // legendsToolStripMenuItem1
            // 
            this.legendsToolStripMenuItem1.Name = "legendsToolStripMenuItem1";
            this.legendsToolStripMenuItem1.Size = new System.Drawing.Size(189, 22);
            this.legendsToolStripMenuItem1.Text = "&Legends";
            this.legendsToolStripMenuItem1.Click += new System.EventHandler(this.legendsToolStripMenuItem1_Click);
            // 
            // layoutToolStripMenuItem
            // 
            this.layoutToolStripMenuItem.Name = "layoutToolStripMenuItem";
            this.layoutToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.layoutToolStripMenuItem.Text = "L&ayout";
            this.layoutToolStripMenuItem.Click += new System.EventHandler(this.layoutToolStripMenuItem_Click_1);
            // 
            // directColorSystemsToolStripMenuItem
            // 
            this.directColorSystemsToolStripMenuItem.Name = "directColorSystemsToolStripMenuItem";
            this.directColorSystemsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.directColorSystemsToolStripMenuItem.Text = "To Graphics File (DCS)";
            this.directColorSystemsToolStripMenuItem.Visible = false;
            this.directColorSystemsToolStripMenuItem.Click += new System.EventHandler(this.directColorSystemsToolStripMenuItem_Click);
            // 
            // paperToolStripMenuItem
            // 
            this.paperToolStripMenuItem.Name = "paperToolStripMenuItem";
            this.paperToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.paperToolStripMenuItem.Text = "To Printer";
            this.paperToolStripMenuItem.Visible = false;
            this.paperToolStripMenuItem.Click += new System.EventHandler(this.paperToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.testToolStripMenuItem.Text = "Test";
            this.testToolStripMenuItem.Visible = false;
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // previewLayoutToolStripMenuItem
            // 
            this.previewLayoutToolStripMenuItem.Name = "previewLayoutToolStripMenuItem";
            this.previewLayoutToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.previewLayoutToolStripMenuItem.Text = "Preview Layout";
            this.previewLayoutToolStripMenuItem.Visible = false;
            this.previewLayoutToolStripMenuItem.Click += new System.EventHandler(this.previewLayoutToolStripMenuItem_Click);
            // 
            // printLayoutToolStripMenuItem
            // 
            this.printLayoutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.legendsToolStripMenuItem2,
            this.layoutToolStripMenuItem2});
            this.printLayoutToolStripMenuItem.Name = "printLayoutToolStripMenuItem";
            this.printLayoutToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.printLayoutToolStripMenuItem.Text = "Print";
            this.printLayoutToolStripMenuItem.Click += new System.EventHandler(this.layoutToolStripMenuItem_Click);
            // 
            // legendsToolStripMenuItem2
            // 
            this.legendsToolStripMenuItem2.Name = "legendsToolStripMenuItem2";
            this.legendsToolStripMenuItem2.Size = new System.Drawing.Size(118, 22);
            this.legendsToolStripMenuItem2.Text = "&Legends";
            this.legendsToolStripMenuItem2.Click += new System.EventHandler(this.legendsToolStripMenuItem2_Click);
            // 
            // layoutToolStripMenuItem2
            // 
            this.layoutToolStripMenuItem2.Name = "layoutToolStripMenuItem2";
            this.layoutToolStripMenuItem2.Size = new System.Drawing.Size(118, 22);
            this.layoutToolStripMenuItem2.Text = "L&ayout";
            this.layoutToolStripMenuItem2.Click += new System.EventHandler(this.layoutToolStripMenuItem2_Click);
            // 
            // ConverttoolStripMenuItem
            // 
            this.ConverttoolStripMenuItem.Name = "ConverttoolStripMenuItem";
            this.ConverttoolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.ConverttoolStripMenuItem.Text = "Convert to Templates";
            this.ConverttoolStripMenuItem.Visible = false;
            this.ConverttoolStripMenuItem.Click += new System.EventHandler(this.ConverttoolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.deviceToolStripMenuItem.Text = "&Devices";
            // 
            // templatesToolStripMenuItem
            // 
            this.templatesToolStripMenuItem.Name = "templatesToolStripMenuItem";
            this.templatesToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.templatesToolStripMenuItem.Text = "&Templates";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualOffsetToolStripMenuItem,
            this.manualCenterToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Visible = false;
            // 
            // manualOffsetToolStripMenuItem
            // 
            this.manualOffsetToolStripMenuItem.Name = "manualOffsetToolStripMenuItem";
            this.manualOffsetToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.manualOffsetToolStripMenuItem.Text = "Manual &Offsets and Centers";
            this.manualOffsetToolStripMenuItem.Click += new System.EventHandler(this.manualOffsetToolStripMenuItem_Click);
            // 
            // manualCenterToolStripMenuItem
            // 
            this.manualCenterToolStripMenuItem.Name = "manualCenterToolStripMenuItem";
            this.manualCenterToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.manualCenterToolStripMenuItem.Text = "Manual &Center";
            this.manualCenterToolStripMenuItem.Visible = false;
            this.manualCenterToolStripMenuItem.Click += new System.EventHandler(this.manualCenterToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewHelpToolStripMenuItem,
            this.aboutLegendWorksToolStripMenuItem});
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem1.Text = "&Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // viewHelpToolStripMenuItem
            // 
            this.viewHelpToolStripMenuItem.Name = "viewHelpToolStripMenuItem";
            this.viewHelpToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.viewHelpToolStripMenuItem.Text = "&View Help";
            this.viewHelpToolStripMenuItem.Click += new System.EventHandler(this.viewHelpToolStripMenuItem_Click);
            // 
            // aboutLegendWorksToolStripMenuItem
            // 
            this.aboutLegendWorksToolStripMenuItem.Name = "aboutLegendWorksToolStripMenuItem";
            this.aboutLegendWorksToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.aboutLegendWorksToolStripMenuItem.Text = "&About LegendWorks";
            this.aboutLegendWorksToolStripMenuItem.Click += new System.EventHandler(this.aboutLegendWorksToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "LegendWorks|*.lgd";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "LegendWorks|*.lgd";
            // 
            // pictureBox1
            // 
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(460, 492);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.titletoolStripMenuItem,
            this.copyLegendToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.clearLegendToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(145, 92);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // titletoolStripMenuItem
            // 
            this.titletoolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titletoolStripMenuItem.Name = "titletoolStripMenuItem";
            this.titletoolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            // 
            // copyLegendToolStripMenuItem
            // 
            this.copyLegendToolStripMenuItem.Name = "copyLegendToolStripMenuItem";
            this.copyLegendToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.copyLegendToolStripMenuItem.Text = "Copy Legend";
            this.copyLegendToolStripMenuItem.Click += new System.EventHandler(this.copyLegendToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.pasteToolStripMenuItem.Text = "Paste Legend";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // clearLegendToolStripMenuItem
            // 
            this.clearLegendToolStripMenuItem.Name = "clearLegendToolStripMenuItem";
            this.clearLegendToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.clearLegendToolStripMenuItem.Text = "Clear Legend";
            this.clearLegendToolStripMenuItem.Click += new System.EventHandler(this.clearLegendToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newtoolStripButton,
            this.opentoolStripButton,
            this.savetoolStripButton,
            this.printtoolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(539, 25);
            this.toolStrip1.TabIndex = 23;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newtoolStripButton
            // 
            this.newtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newtoolStripButton.Image")));
            this.newtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newtoolStripButton.Name = "newtoolStripButton";
            this.newtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newtoolStripButton.Text = "New";
            this.newtoolStripButton.Click += new System.EventHandler(this.newtoolStripButton_Click);
            // 
            // opentoolStripButton
            // 
            this.opentoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.opentoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("opentoolStripButton.Image")));
            this.opentoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.opentoolStripButton.Name = "opentoolStripButton";
            this.opentoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.opentoolStripButton.Text = "Open...";
            this.opentoolStripButton.Click += new System.EventHandler(this.opentoolStripButton_Click);
            // 
            // savetoolStripButton
            // 
            this.savetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.savetoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("savetoolStripButton.Image")));
            this.savetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.savetoolStripButton.Name = "savetoolStripButton";
            this.savetoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.savetoolStripButton.Text = "Save";
            this.savetoolStripButton.Click += new System.EventHandler(this.savetoolStripButton_Click);
            // 
            // printtoolStripButton
            // 
            this.printtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printtoolStripButton.Image")));
            this.printtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printtoolStripButton.Name = "printtoolStripButton";
            this.printtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.printtoolStripButton.Text = "Print";
            this.printtoolStripButton.Click += new System.EventHandler(this.printtoolStripButton_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.pbLogo);
            this.panel1.Controls.Add(this.pbsinglenev);
            this.panel1.Controls.Add(this.pbsingle);
            this.panel1.Controls.Add(this.pbtallnev);
            this.panel1.Controls.Add(this.pbquadnev);
            this.panel1.Controls.Add(this.pbwidenev);
            this.panel1.Controls.Add(this.pbQuad);
            this.panel1.Controls.Add(this.pbTall);
            this.panel1.Controls.Add(this.pbwide);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(539, 585);
            this.panel1.TabIndex = 25;
            // 
            // pbLogo
            // 
            this.pbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbLogo.Image")));
            this.pbLogo.Location = new System.Drawing.Point(396, 438);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(100, 36);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 28;
            this.pbLogo.TabStop = false;
            this.pbLogo.Visible = false;
            // 
            // pbsinglenev
            // 
            this.pbsinglenev.Image = ((System.Drawing.Image)(resources.GetObject("pbsinglenev.Image")));
            this.pbsinglenev.Location = new System.Drawing.Point(294, 587);
            this.pbsinglenev.Name = "pbsinglenev";
            this.pbsinglenev.Size = new System.Drawing.Size(100, 100);
            this.pbsinglenev.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbsinglenev.TabIndex = 27;
            this.pbsinglenev.TabStop = false;
            this.pbsinglenev.Visible = false;
            // 
            // pbsingle
            // 
            this.pbsingle.Image = ((System.Drawing.Image)(resources.GetObject("pbsingle.Image")));
            this.pbsingle.Location = new System.Drawing.Point(268, 485);
            this.pbsingle.Name = "pbsingle";
            this.pbsingle.Size = new System.Drawing.Size(96, 96);
            this.pbsingle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbsingle.TabIndex = 26;
            this.pbsingle.TabStop = false;
            this.pbsingle.Visible = false;
            // 
            // pbtallnev
            // 
            this.pbtallnev.Image = ((System.Drawing.Image)(resources.GetObject("pbtallnev.Image")));
            this.pbtallnev.Location = new System.Drawing.Point(35, 438);
            this.pbtallnev.Name = "pbtallnev";
            this.pbtallnev.Size = new System.Drawing.Size(99, 199);
            this.pbtallnev.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbtallnev.TabIndex = 25;
            this.pbtallnev.TabStop = false;
            this.pbtallnev.Visible = false;
            // 
            // pbquadnev
            // 
            this.pbquadnev.Image = ((System.Drawing.Image)(resources.GetObject("pbquadnev.Image")));
            this.pbquadnev.Location = new System.Drawing.Point(53, 503);
            this.pbquadnev.Name = "pbquadnev";
            this.pbquadnev.Size = new System.Drawing.Size(199, 199);
            this.pbquadnev.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbquadnev.TabIndex = 24;
            this.pbquadnev.TabStop = false;
            this.pbquadnev.Visible = false;
            // 
            // pbwidenev
            // 
            this.pbwidenev.Image = ((System.Drawing.Image)(resources.GetObject("pbwidenev.Image")));
            this.pbwidenev.Location = new System.Drawing.Point(110, 571);
            this.pbwidenev.Name = "pbwidenev";
            this.pbwidenev.Size = new System.Drawing.Size(199, 99);
            this.pbwidenev.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbwidenev.TabIndex = 23;
            this.pbwidenev.TabStop = false;
            this.pbwidenev.Visible = false;
            // 
            // pbQuad
            // 
            this.pbQuad.Image = ((System.Drawing.Image)(resources.GetObject("pbQuad.Image")));
            this.pbQuad.Location = new System.Drawing.Point(210, 506);
            this.pbQuad.Name = "pbQuad";
            this.pbQuad.Size = new System.Drawing.Size(100, 50);
            this.pbQuad.TabIndex = 21;
            this.pbQuad.TabStop = false;
            this.pbQuad.Visible = false;
            // 
            // pbTall
            // 
            this.pbTall.Image = ((System.Drawing.Image)(resources.GetObject("pbTall.Image")));
            this.pbTall.Location = new System.Drawing.Point(396, 495);
            this.pbTall.Name = "pbTall";
            this.pbTall.Size = new System.Drawing.Size(96, 196);
            this.pbTall.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbTall.TabIndex = 20;
            this.pbTall.TabStop = false;
            this.pbTall.Visible = false;
            // 
            // pbwide
            // 
            this.pbwide.ErrorImage = null;
            this.pbwide.Image = ((System.Drawing.Image)(resources.GetObject("pbwide.Image")));
            this.pbwide.InitialImage = null;
            this.pbwide.Location = new System.Drawing.Point(248, 460);
            this.pbwide.Name = "pbwide";
            this.pbwide.Size = new System.Drawing.Size(196, 96);
            this.pbwide.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbwide.TabIndex = 19;
            this.pbwide.TabStop = false;
            this.pbwide.Visible = false;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // timerPrint
            // 
            this.timerPrint.Tick += new System.EventHandler(this.timerPrint_Tick);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(539, 634);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Lannono LegendWorks";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbsinglenev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbsingle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbtallnev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbquadnev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbwidenev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQuad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbwide)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        public System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton newtoolStripButton;
        private System.Windows.Forms.ToolStripButton opentoolStripButton;
        public System.Windows.Forms.ToolStripButton savetoolStripButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyLegendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearLegendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem titletoolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.ToolStripMenuItem printpreviewtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printtoolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.ToolStripMenuItem directColorSystemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem paperToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualOffsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualCenterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ConverttoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previewLayoutToolStripMenuItem;
        private System.Windows.Forms.PictureBox pbwide;
        private System.Windows.Forms.PictureBox pbTall;
        private System.Windows.Forms.PictureBox pbQuad;
        private System.Windows.Forms.ToolStripButton printtoolStripButton;
        private System.Windows.Forms.PictureBox pbquadnev;
        private System.Windows.Forms.PictureBox pbwidenev;
        private System.Windows.Forms.PictureBox pbtallnev;
        private System.Windows.Forms.ToolStripMenuItem viewHelpToolStripMenuItem;
        private System.Windows.Forms.Timer timerPrint;
        private System.Windows.Forms.ToolStripMenuItem templatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutLegendWorksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printLayoutToolStripMenuItem;
        private System.Windows.Forms.PictureBox pbsinglenev;
        private System.Windows.Forms.PictureBox pbsingle;
        private System.Windows.Forms.ToolStripMenuItem legendsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layoutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem legendsToolStripMenuItem1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem legendsToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem layoutToolStripMenuItem2;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.PictureBox pbLogo;
    }
}
