/*
 * Builds the update wizard. If the wizard reports that it needs elevation, the program relaunches
 * this executable with the runas verb and waits for it to exit. Otherwise it shows the wizard when
 * the wizard has any tasks, and exits if it has none.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Telterex.ModBuddy.Updater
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

            UpdateWizard wizard = UpdateWizard.Create();
            
            // Are we running as a elevated process?
            if (wizard.NeedsElevation)
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                // The trimmed command line serves as the executable path, the same way the MSBuild
                // task finds its folder.
                psi.FileName = Environment.CommandLine.Trim('"', ' ');
                psi.UseShellExecute = true;
                psi.Verb = "runas";
                try
                {
                    Process updaterProcess = Process.Start(psi);
                    updaterProcess.WaitForExit();
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // The elevation prompt was declined; exit quietly.
                }
            }
            else if (wizard.Tasks.Count > 0)
            {
                wizard.ShowDialog();
            }
        }
    }
}
