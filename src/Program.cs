/*
 * Creates one instance of each of the four forms, passing itself to each constructor, then runs
 * the message loop with Form1 as the main form.
 */
using System;
using System.Windows.Forms;

namespace LegendWorks {
    public class Program {
        public Form1 form1;
        public Form2 form2;
        public Form3 form3;
        public Form4 form4;

        public Program () {
            form1 = new Form1(this);
            form2 = new Form2(this);
            form3 = new Form3(this);
            form4 = new Form4(this);
        }

        [STAThread]
        static void Main () {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Closing Form1 ends the application.
            Application.Run(new Program().form1);
        }
    }
}
