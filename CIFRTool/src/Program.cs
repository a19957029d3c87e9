/*
 * Application entry point: sets up logging, sizes the splash screen's per-assembly progress step
 * from the DLL count, and starts the splash screen on its own STA thread. A named mutex lets only
 * one instance continue. It picks a main window class from the OS version and runs it only if the
 * window reports itself initialized. Every exit path then cleans up the window, flushes trace
 * output and kills the process, while ShowAssemblies advances the splash screen once per assembly
 * load.
 */
#region
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telritix.Generic;
using Telritix.LogWindow;
using log4net.Config;
#endregion

namespace CIFR_Tool
{
    public static class Program
    {
        /// <summary>
        /// System-wide mutex name; a second process opening the same name gets mutexIsNew false and
        /// exits.
        /// </summary>
        private static string _mutexID = "{CIFR-Tool_AEAF1EC2-D33E-6181-EC61-B7F6CD91B116}";
        const int SYS_DLLS = 12;
        public static MainWindows mainWindow = null;//needed for process kill

        [STAThread]
        public static void Main(string[] args)
        {
            Log LogErrors = Log.Instance;
            log4net.GlobalContext.Properties["LogPath"] = DorreRex.Logging.LogPath;
            XmlConfigurator.Configure();
            int i = 0;
            // First of all detect the number of modules plus the initially items
            try
            {
                // Counts DLLs in the executable's folder only, excluding subfolders.
                string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var filepath = Directory.EnumerateFiles(directory, "*.dll", SearchOption.TopDirectoryOnly);

                foreach (string fil in filepath)
                {
                    i++;
                }

                // Each assembly load advances the splash by one share; for example, 8 DLLs give
                // 1.0 / (8 + 12) = 0.05 per load. If enumeration throws, i keeps whatever count it
                // had reached.
                SplashScreenClass.IncrementPerDll = 1.0 / (i + SYS_DLLS);
            }
            catch (Exception ex)
            {
                LogErrors.LogErrorMessage(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            SplashScreenClass.dllcount = i;

            // Wire in an event for assembly loading so that we can feed application
            // initialization progress to the splash screen.
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(ShowAssemblies);

            MainWindows window = null;

            Thread th = null;

            // The splash runs on a background STA thread, so it does not keep the process alive
            // and can host its own form.
            th = new Thread(new ThreadStart(SplashScreenClass.ShowForm));
            th.IsBackground = true;
            th.Priority = ThreadPriority.Normal;
            th.SetApartmentState(ApartmentState.STA);
            th.Start();

            // allow only one instance of the application
            bool mutexIsNew;

            // The mutex is requested as owned by this thread; mutexIsNew reports whether this call
            // created it.
            using (Mutex m = new Mutex(true, _mutexID, out mutexIsNew))    // define a systemwide nnique name
            {


                try
                {
                    ExceptionPrint.Initialize();

                    var winVersion = Environment.OSVersion;
                    int majVer = winVersion.Version.Major;
                    int minVer = winVersion.Version.Minor;

                    // A second instance aborts the splash thread and returns; the finally block
                    // still runs, flushing trace output and killing the process.
                    if (!mutexIsNew)
                    {
                        th.Abort();
                        MessageBox.Show("An instance of the CIFR-Tool is already running.");
                        return;
                    }

                    Process currentProcess = Process.GetCurrentProcess();
                    currentProcess.PriorityClass = ProcessPriorityClass.RealTime;
                    Console.WriteLine(" CIFR Tool process priority = \t" + currentProcess.PriorityClass);

                    Debug.Indent();
                    Debug.WriteLine("Entering MDTT Main Application");
                    Debug.WriteLine("[Main]");

                    Debug.WriteLine("[About to enable VisualStyles]");
                    System.Windows.Forms.Application.EnableVisualStyles();
                    Debug.WriteLine("[VisualStyles were leanently enabled]");
                    // Both parts must pass: 6.2 and 6.3 get MainWindows, while 6.1 and 10.0 fail
                    // the minor check and get MainWindows_AllOS.
                    if (majVer >= 6 && minVer >= 2)
                    {
                        Console.WriteLine("Windows 8 Detected");
                        window = new MainWindows();
                    }
                    else
                    {
                        Console.WriteLine("Windows 7 or XP Detected");
                        window = new MainWindows_AllOS();
                    }

                    mainWindow = window;

                    if (window != null)
                    {
                        // The message loop starts only when the window reports Initialized;
                        // otherwise execution falls through to the finally block and the process
                        // ends.
                        if (window.Initialized)
                        {
                            th = null;
                            System.Windows.Forms.Application.Run(window);
                        }
                    }
                }
                catch (Exception xcp)
                {
                    LogErrors.LogErrorMessage(xcp.Message, xcp.StackTrace, xcp.TargetSite.Name);
                }
                finally
                {
                    // Runs on every exit from the try block, including the single-instance return
                    // and caught exceptions.
                    if (window != null)
                    {
                        window.CleanUp();
                    }
                    // Flush all trace listeners before leaving.
                    Trace.Flush();

                    // Explicitly kill the process so that anything still left open cannot cause a hang.
                    Process.GetCurrentProcess().Kill();

                    // Leave this in the last line of code as it probably will not work if placed elsewhere.
                    Application.Exit();
                }
            }   // using Mutex
        }

        private static void ShowAssemblies(object sender, AssemblyLoadEventArgs e)
        {

            // Called for each assembly loaded after the handler is attached, adding one per-DLL
            // share to the splash completion.
            SplashScreenClass.CompletionFraction += SplashScreenClass.IncrementPerDll;
            string s = e.LoadedAssembly.FullName;
            // Keeps the text before the first comma of the full name, the simple assembly name, as
            // the splash status; for example, "System.Xml, Version=..." shows "System.Xml".
            string[] parts = s.Split(',');
            string ss = parts[0];
            SplashScreenClass.SetStatus(ss);
        }

    }
}
