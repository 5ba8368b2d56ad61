namespace LegendWorks {
    partial class Form2 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent () {
            this.LblDeviceName = new System.Windows.Forms.Label();
            this.LblButton = new System.Windows.Forms.Label();
            this.labelLine1 = new System.Windows.Forms.Label();
            this.txtLine1 = new System.Windows.Forms.TextBox();
            this.btnFont1 = new System.Windows.Forms.Button();
            this.btnColor1 = new System.Windows.Forms.Button();
            this.cboAlign1 = new System.Windows.Forms.ComboBox();
            this.labelLine2 = new System.Windows.Forms.Label();
            this.txtLine2 = new System.Windows.Forms.TextBox();
            this.btnFont2 = new System.Windows.Forms.Button();
            this.btnColor2 = new System.Windows.Forms.Button();
            this.cboAlign2 = new System.Windows.Forms.ComboBox();
            this.labelLine3 = new System.Windows.Forms.Label();
            this.txtLine3 = new System.Windows.Forms.TextBox();
            this.btnFont3 = new System.Windows.Forms.Button();
            this.btnColor3 = new System.Windows.Forms.Button();
            this.cboAlign3 = new System.Windows.Forms.ComboBox();
            this.labelLines = new System.Windows.Forms.Label();
            this.numLines = new System.Windows.Forms.NumericUpDown();
            this.labelSize = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnBackground = new System.Windows.Forms.Button();
            this.btnNoBackground = new System.Windows.Forms.Button();
            this.btnBorderColor = new System.Windows.Forms.Button();
            this.labelPenWidth = new System.Windows.Forms.Label();
            this.numPenWidth = new System.Windows.Forms.NumericUpDown();
            this.btnImage = new System.Windows.Forms.Button();
            this.btnRemoveImage = new System.Windows.Forms.Button();
            this.chkApplyImage = new System.Windows.Forms.CheckBox();
            this.chkStretch = new System.Windows.Forms.CheckBox();
            this.chkSquare = new System.Windows.Forms.CheckBox();
            this.labelCoverage = new System.Windows.Forms.Label();
            this.numCoverage = new System.Windows.Forms.NumericUpDown();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPenWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoverage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // LblDeviceName
            // 
            this.LblDeviceName.AutoSize = true;
            this.LblDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.LblDeviceName.Location = new System.Drawing.Point(12, 9);
            this.LblDeviceName.Name = "LblDeviceName";
            // 
            // LblButton
            // 
            this.LblButton.AutoSize = true;
            this.LblButton.Location = new System.Drawing.Point(12, 27);
            this.LblButton.Name = "LblButton";
            // 
            // labelLine1
            // 
            this.labelLine1.AutoSize = true;
            this.labelLine1.Location = new System.Drawing.Point(12, 58);
            this.labelLine1.Name = "labelLine1";
            this.labelLine1.Text = "Line 1";
            // 
            // txtLine1
            // 
            this.txtLine1.Location = new System.Drawing.Point(60, 55);
            this.txtLine1.Name = "txtLine1";
            this.txtLine1.Size = new System.Drawing.Size(180, 20);
            this.txtLine1.TabIndex = 0;
            this.txtLine1.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // btnFont1
            // 
            this.btnFont1.Location = new System.Drawing.Point(246, 54);
            this.btnFont1.Name = "btnFont1";
            this.btnFont1.Size = new System.Drawing.Size(60, 23);
            this.btnFont1.TabIndex = 1;
            this.btnFont1.Text = "Font...";
            this.btnFont1.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnColor1
            // 
            this.btnColor1.Location = new System.Drawing.Point(312, 54);
            this.btnColor1.Name = "btnColor1";
            this.btnColor1.Size = new System.Drawing.Size(60, 23);
            this.btnColor1.TabIndex = 2;
            this.btnColor1.Text = "Color...";
            this.btnColor1.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // cboAlign1
            // 
            this.cboAlign1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlign1.Location = new System.Drawing.Point(378, 55);
            this.cboAlign1.Name = "cboAlign1";
            this.cboAlign1.Size = new System.Drawing.Size(110, 21);
            this.cboAlign1.TabIndex = 3;
            this.cboAlign1.SelectedIndexChanged += new System.EventHandler(this.Control_Changed);
            // 
            // labelLine2
            // 
            this.labelLine2.AutoSize = true;
            this.labelLine2.Location = new System.Drawing.Point(12, 88);
            this.labelLine2.Name = "labelLine2";
            this.labelLine2.Text = "Line 2";
            // 
            // txtLine2
            // 
            this.txtLine2.Location = new System.Drawing.Point(60, 85);
            this.txtLine2.Name = "txtLine2";
            this.txtLine2.Size = new System.Drawing.Size(180, 20);
            this.txtLine2.TabIndex = 4;
            this.txtLine2.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // btnFont2
            // 
            this.btnFont2.Location = new System.Drawing.Point(246, 84);
            this.btnFont2.Name = "btnFont2";
            this.btnFont2.Size = new System.Drawing.Size(60, 23);
            this.btnFont2.TabIndex = 5;
            this.btnFont2.Text = "Font...";
            this.btnFont2.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnColor2
            // 
            this.btnColor2.Location = new System.Drawing.Point(312, 84);
            this.btnColor2.Name = "btnColor2";
            this.btnColor2.Size = new System.Drawing.Size(60, 23);
            this.btnColor2.TabIndex = 6;
            this.btnColor2.Text = "Color...";
            this.btnColor2.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // cboAlign2
            // 
            this.cboAlign2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlign2.Location = new System.Drawing.Point(378, 85);
            this.cboAlign2.Name = "cboAlign2";
            this.cboAlign2.Size = new System.Drawing.Size(110, 21);
            this.cboAlign2.TabIndex = 7;
            this.cboAlign2.SelectedIndexChanged += new System.EventHandler(this.Control_Changed);
            // 
            // labelLine3
            // 
            this.labelLine3.AutoSize = true;
            this.labelLine3.Location = new System.Drawing.Point(12, 118);
            this.labelLine3.Name = "labelLine3";
            this.labelLine3.Text = "Line 3";
            // 
            // txtLine3
            // 
            this.txtLine3.Location = new System.Drawing.Point(60, 115);
            this.txtLine3.Name = "txtLine3";
            this.txtLine3.Size = new System.Drawing.Size(180, 20);
            this.txtLine3.TabIndex = 8;
            this.txtLine3.TextChanged += new System.EventHandler(this.Control_Changed);
            // 
            // btnFont3
            // 
            this.btnFont3.Location = new System.Drawing.Point(246, 114);
            this.btnFont3.Name = "btnFont3";
            this.btnFont3.Size = new System.Drawing.Size(60, 23);
            this.btnFont3.TabIndex = 9;
            this.btnFont3.Text = "Font...";
            this.btnFont3.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnColor3
            // 
            this.btnColor3.Location = new System.Drawing.Point(312, 114);
            this.btnColor3.Name = "btnColor3";
            this.btnColor3.Size = new System.Drawing.Size(60, 23);
            this.btnColor3.TabIndex = 10;
            this.btnColor3.Text = "Color...";
            this.btnColor3.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // cboAlign3
            // 
            this.cboAlign3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlign3.Location = new System.Drawing.Point(378, 115);
            this.cboAlign3.Name = "cboAlign3";
            this.cboAlign3.Size = new System.Drawing.Size(110, 21);
            this.cboAlign3.TabIndex = 11;
            this.cboAlign3.SelectedIndexChanged += new System.EventHandler(this.Control_Changed);
            // 
            // labelLines
            // 
            this.labelLines.AutoSize = true;
            this.labelLines.Location = new System.Drawing.Point(12, 153);
            this.labelLines.Name = "labelLines";
            this.labelLines.Text = "Lines";
            // 
            // numLines
            // 
            this.numLines.Location = new System.Drawing.Point(60, 150);
            this.numLines.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numLines.Name = "numLines";
            this.numLines.Size = new System.Drawing.Size(45, 20);
            this.numLines.TabIndex = 12;
            this.numLines.ValueChanged += new System.EventHandler(this.Control_Changed);
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new System.Drawing.Point(12, 183);
            this.labelSize.Name = "labelSize";
            this.labelSize.Text = "Size";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(60, 180);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(180, 21);
            this.comboBox1.TabIndex = 13;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // btnBackground
            // 
            this.btnBackground.Location = new System.Drawing.Point(12, 209);
            this.btnBackground.Name = "btnBackground";
            this.btnBackground.Size = new System.Drawing.Size(110, 23);
            this.btnBackground.TabIndex = 14;
            this.btnBackground.Text = "Background...";
            this.btnBackground.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnNoBackground
            // 
            this.btnNoBackground.Location = new System.Drawing.Point(128, 209);
            this.btnNoBackground.Name = "btnNoBackground";
            this.btnNoBackground.Size = new System.Drawing.Size(110, 23);
            this.btnNoBackground.TabIndex = 15;
            this.btnNoBackground.Text = "No Background";
            this.btnNoBackground.Click += new System.EventHandler(this.btnNoBackground_Click);
            // 
            // btnBorderColor
            // 
            this.btnBorderColor.Location = new System.Drawing.Point(12, 239);
            this.btnBorderColor.Name = "btnBorderColor";
            this.btnBorderColor.Size = new System.Drawing.Size(110, 23);
            this.btnBorderColor.TabIndex = 16;
            this.btnBorderColor.Text = "Border Color...";
            this.btnBorderColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // labelPenWidth
            // 
            this.labelPenWidth.AutoSize = true;
            this.labelPenWidth.Location = new System.Drawing.Point(128, 243);
            this.labelPenWidth.Name = "labelPenWidth";
            this.labelPenWidth.Text = "Border width";
            // 
            // numPenWidth
            // 
            this.numPenWidth.Location = new System.Drawing.Point(200, 240);
            this.numPenWidth.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numPenWidth.Name = "numPenWidth";
            this.numPenWidth.Size = new System.Drawing.Size(45, 20);
            this.numPenWidth.TabIndex = 17;
            this.numPenWidth.ValueChanged += new System.EventHandler(this.Control_Changed);
            // 
            // btnImage
            // 
            this.btnImage.Location = new System.Drawing.Point(12, 269);
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new System.Drawing.Size(110, 23);
            this.btnImage.TabIndex = 18;
            this.btnImage.Text = "Image...";
            this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
            // 
            // btnRemoveImage
            // 
            this.btnRemoveImage.Location = new System.Drawing.Point(128, 269);
            this.btnRemoveImage.Name = "btnRemoveImage";
            this.btnRemoveImage.Size = new System.Drawing.Size(110, 23);
            this.btnRemoveImage.TabIndex = 19;
            this.btnRemoveImage.Text = "Remove Image";
            this.btnRemoveImage.Click += new System.EventHandler(this.btnRemoveImage_Click);
            // 
            // chkApplyImage
            // 
            this.chkApplyImage.AutoSize = true;
            this.chkApplyImage.Location = new System.Drawing.Point(12, 300);
            this.chkApplyImage.Name = "chkApplyImage";
            this.chkApplyImage.TabIndex = 20;
            this.chkApplyImage.Text = "Apply image";
            this.chkApplyImage.CheckedChanged += new System.EventHandler(this.Control_Changed);
            // 
            // chkStretch
            // 
            this.chkStretch.AutoSize = true;
            this.chkStretch.Location = new System.Drawing.Point(100, 300);
            this.chkStretch.Name = "chkStretch";
            this.chkStretch.TabIndex = 21;
            this.chkStretch.Text = "Stretch";
            this.chkStretch.CheckedChanged += new System.EventHandler(this.Control_Changed);
            // 
            // chkSquare
            // 
            this.chkSquare.AutoSize = true;
            this.chkSquare.Location = new System.Drawing.Point(170, 300);
            this.chkSquare.Name = "chkSquare";
            this.chkSquare.TabIndex = 22;
            this.chkSquare.Text = "Square";
            this.chkSquare.CheckedChanged += new System.EventHandler(this.Control_Changed);
            // 
            // labelCoverage
            // 
            this.labelCoverage.AutoSize = true;
            this.labelCoverage.Location = new System.Drawing.Point(240, 302);
            this.labelCoverage.Name = "labelCoverage";
            this.labelCoverage.Text = "Coverage %";
            // 
            // numCoverage
            // 
            this.numCoverage.Location = new System.Drawing.Point(310, 300);
            this.numCoverage.Name = "numCoverage";
            this.numCoverage.Size = new System.Drawing.Size(50, 20);
            this.numCoverage.TabIndex = 23;
            this.numCoverage.ValueChanged += new System.EventHandler(this.Control_Changed);
            // 
            // pbPreview
            // 
            this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview.Location = new System.Drawing.Point(378, 150);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(170, 170);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPreview.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(392, 335);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 24;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(473, 335);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "Cancel";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Images (*.png;*.bmp;*.gif;*.jpg)|*.png;*.bmp;*.gif;*.jpg";
            // 
            // fontDialog1
            // 
            // 
            // colorDialog1
            // 
            // 
            // Form2
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(560, 370);
            this.Controls.Add(this.LblDeviceName);
            this.Controls.Add(this.LblButton);
            this.Controls.Add(this.labelLine1);
            this.Controls.Add(this.txtLine1);
            this.Controls.Add(this.btnFont1);
            this.Controls.Add(this.btnColor1);
            this.Controls.Add(this.cboAlign1);
            this.Controls.Add(this.labelLine2);
            this.Controls.Add(this.txtLine2);
            this.Controls.Add(this.btnFont2);
            this.Controls.Add(this.btnColor2);
            this.Controls.Add(this.cboAlign2);
            this.Controls.Add(this.labelLine3);
            this.Controls.Add(this.txtLine3);
            this.Controls.Add(this.btnFont3);
            this.Controls.Add(this.btnColor3);
            this.Controls.Add(this.cboAlign3);
            this.Controls.Add(this.labelLines);
            this.Controls.Add(this.numLines);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.btnBackground);
            this.Controls.Add(this.btnNoBackground);
            this.Controls.Add(this.btnBorderColor);
            this.Controls.Add(this.labelPenWidth);
            this.Controls.Add(this.numPenWidth);
            this.Controls.Add(this.btnImage);
            this.Controls.Add(this.btnRemoveImage);
            this.Controls.Add(this.chkApplyImage);
            this.Controls.Add(this.chkStretch);
            this.Controls.Add(this.chkSquare);
            this.Controls.Add(this.labelCoverage);
            this.Controls.Add(this.numCoverage);
            this.Controls.Add(this.pbPreview);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Legend";
            this.VisibleChanged += new System.EventHandler(this.Form2_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.numLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPenWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoverage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label LblDeviceName;
        public System.Windows.Forms.Label LblButton;
        private System.Windows.Forms.Label labelLine1;
        private System.Windows.Forms.TextBox txtLine1;
        private System.Windows.Forms.Button btnFont1;
        private System.Windows.Forms.Button btnColor1;
        private System.Windows.Forms.ComboBox cboAlign1;
        private System.Windows.Forms.Label labelLine2;
        private System.Windows.Forms.TextBox txtLine2;
        private System.Windows.Forms.Button btnFont2;
        private System.Windows.Forms.Button btnColor2;
        private System.Windows.Forms.ComboBox cboAlign2;
        private System.Windows.Forms.Label labelLine3;
        private System.Windows.Forms.TextBox txtLine3;
        private System.Windows.Forms.Button btnFont3;
        private System.Windows.Forms.Button btnColor3;
        private System.Windows.Forms.ComboBox cboAlign3;
        private System.Windows.Forms.Label labelLines;
        private System.Windows.Forms.NumericUpDown numLines;
        private System.Windows.Forms.Label labelSize;
        public System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button btnBackground;
        private System.Windows.Forms.Button btnNoBackground;
        private System.Windows.Forms.Button btnBorderColor;
        private System.Windows.Forms.Label labelPenWidth;
        private System.Windows.Forms.NumericUpDown numPenWidth;
        private System.Windows.Forms.Button btnImage;
        private System.Windows.Forms.Button btnRemoveImage;
        private System.Windows.Forms.CheckBox chkApplyImage;
        private System.Windows.Forms.CheckBox chkStretch;
        private System.Windows.Forms.CheckBox chkSquare;
        private System.Windows.Forms.Label labelCoverage;
        private System.Windows.Forms.NumericUpDown numCoverage;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}
