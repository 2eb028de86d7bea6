using System;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    static class Program
    {
        /// <summary>
        /// Starts the main window. It reads the command line itself (a contest file, /admin, /test).
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ESLScoreForm());
        }
    }
}
