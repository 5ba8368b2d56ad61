/*
 * Dialog that writes X and Y offsets typed by the user into the shared Form1 when OK is clicked.
 */
using System;
using System.Windows.Forms;

namespace LegendWorks {
    public partial class Form3 : Form {
        public Program program;

        public Form3 (Program p) {
            this.program = p;
            InitializeComponent();
        }

        private void BtnOK_Click (object sender, EventArgs e) {
            float value;
            // Each box is parsed on its own; text that fails to parse leaves that offset
            // unchanged.
            if (float.TryParse(TxtXoffset.Text, out value))
                program.form1.xoffset = value;
            if (float.TryParse(TxtYoffset.Text, out value))
                program.form1.yoffset = value;
        }
    }
}
