using System;
using System.Windows.Forms;

namespace Nikkud
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Visual styles and text rendering must be set before the first window is created, so
            // these calls stay ahead of Run.
            Application.Run(new Form1());
        }
    }
}
