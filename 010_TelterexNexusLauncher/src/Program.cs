/*
 * Sets up error reporting, then limits the launcher to one instance with a named mutex. A second
 * instance finds the running window titled "Nexus", restores or focuses it, and forwards its own
 * command line before exiting. The first instance runs the launcher, and the mutex is held until
 * the message loop ends.
 */
using System;
using System.Windows.Forms;
using Telterex.Framework;
using System.Threading;

namespace Telterex.Nexus.Launcher
{
    static class Program
    {
        /// <summary>
        /// ShowWindow command that restores a minimized window.
        /// </summary>
        private const int SW_RESTORE = 9;

        [STAThread]
        static void Main()
        {
            ErrorHandling.AppName = Application.ProductName;
            ErrorHandling.AppVersion = ApplicationHelper.ProductVersion;
            ErrorHandling.ErrorReportRecipients.Add("developer1@studio.example");
            ErrorHandling.ErrorReportRecipients.Add("developer2@studio.example");
            ErrorHandling.ErrorReportRecipients.Add("developer3@studio.example");

            // Report settings are filled in before unhandled-exception catching is enabled.
            ErrorHandling.CatchUnhandledExceptions();
            Thread.CurrentThread.Name = "Main Thread";

            bool createdNew = false;
            System.Threading.Mutex mutex = null;
            try
            {
                // createdNew is false when another process already created the mutex with this
                // name.
                mutex = new System.Threading.Mutex(true, "Nexus", out createdNew);

                if (!createdNew)
                {
                    IntPtr hWnd = NativeMethods.FindWindow(IntPtr.Zero, "Nexus");
                    if (hWnd != IntPtr.Zero)
                    {
                        if (NativeMethods.IsIconic(hWnd))
                        {
                            NativeMethods.ShowWindowAsync(hWnd, SW_RESTORE);
                        }
                        else
                        {
                            NativeMethods.SetForegroundWindow(hWnd);
                        }

                        // The command line is passed to the running window so it can act on the
                        // new request.
                        WindowMessager.Send(hWnd, Environment.CommandLine);
                    }
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new NexusLauncher());
                }
            }
            finally
            {
                // Closing in finally releases the handle even if Run throws.
                if (mutex != null)
                    mutex.Close();
            }
        }
    }
}
