/*
 * Keeps a single copy of the application running. Main creates a named mutex. If another holder
 * already has it, Main looks for a process with a fixed name and brings that process's window to
 * the foreground, then exits. Otherwise it starts the Windows Forms message loop with
 * MyApplicationContext. Any exception from either path is logged through Common.WriteLog and Main
 * returns.
 */
using EMS.Repository;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace EMS
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the Mutex object stays referenced, and the name stays claimed,
        /// for as long as the process runs.
        /// </summary>
        static Mutex mutex;

        [DllImport("USER32.DLL", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                bool isNewInstance;
                // isNewInstance comes back false when a mutex with this name already exists, which
                // marks this run as a second copy.
                mutex = new Mutex(true, "EMS", out isNewInstance);
                if (!isNewInstance)
                {
                    Process[] processes = Process.GetProcesses();
                    foreach (Process process in processes)
                    {
                        // Only a process named "NorlaLix" is brought forward. Its window is then
                        // looked up by that same string as a title.
                        if (process.ProcessName == "NorlaLix")
                        {
                            bringToFront(process.ProcessName);
                            // Stops at the first matching process, so at most one window is
                            // brought forward.
                            break;
                        }
                    }
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // Blocks until the context ends the message loop, so the mutex is held for the
                    // whole session.
                    Application.Run(new MyApplicationContext());
                }
            }
            catch (Exception exp)
            {
                // The message and then the full exception text are logged as two separate entries.
                Common.WriteLog(exp.Message);
                Common.WriteLog(exp.ToString());
               
            }
        }

        /// <summary>
        /// FindWindow with a null class name matches a top-level window whose title equals the
        /// string exactly. A zero handle means no match, and the method returns without doing
        /// anything.
        /// </summary>
        public static void bringToFront(string title)
        {
            IntPtr handle = FindWindow(null, title);
            if (handle == IntPtr.Zero)
            {
                return;
            }
            SetForegroundWindow(handle);
        }
    }
}
