/*
 * Dialog for editing Form1's X and Y center values: it copies the current values into its text
 * boxes when shown and writes parsed values back on OK.
 */
using System;
using System.Windows.Forms;

namespace LegendWorks {
    public partial class Form4 : Form {
        public Program program;

        public Form4 (Program p) {
            this.program = p;
            InitializeComponent();
        }

        private void Form4_VisibleChanged (object sender, EventArgs e) {
            // The boxes refresh only when the form becomes visible, so the hide event does not
            // overwrite them.
            if (!Visible)
                return;
            TxtXcenter.Text = program.form1.centersX.ToString();
            TxtYcenter.Text = program.form1.centersY.ToString();
        }

        private void BtnOK_Click (object sender, EventArgs e) {
            float value;
            // Unparsable text in either box leaves that center value unchanged.
            if (float.TryParse(TxtXcenter.Text, out value))
                program.form1.centersX = value;
            if (float.TryParse(TxtYcenter.Text, out value))
                program.form1.centersY = value;
        }
    }
}
