/*
 * Starts the application: turns on visual styles, builds the main form and hands it the
 * command-line arguments, showing any exception that escapes as an error box.
 */
using System;
using System.Windows.Forms;
using DUCX.Message;

namespace DUCX
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Both calls must come before any window is created, which is why they precede
                // building MainForm.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Forms.MainForm mainForm = new Forms.MainForm();

                mainForm.Run(args);
            }
            catch (Exception _ex)
            {
                MessageBox.Show(null, _ex.Message, "Fatal DUCX Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
