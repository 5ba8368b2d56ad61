/*
 * Shows an about dialog whose version label is filled at construction from the running assembly's
 * version.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace LegendWorks {
    public partial class AboutBox1 : Form {
        public AboutBox1 () {
            InitializeComponent();
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
