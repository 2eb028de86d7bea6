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
            // As .NET Framework does, an exception on the window thread is shown, and Quit ends the program (Mono only prints
            // it). The program ends at once: in a dialog's loop, Application.Exit would end only that loop.
            Application.ThreadException += (sender, e) => { using var dialog = new ThreadExceptionDialog(e.Exception); if (dialog.ShowDialog() == DialogResult.Abort) Environment.Exit(0); };
            Application.Run(new ESLScoreForm());
        }
    }
}
