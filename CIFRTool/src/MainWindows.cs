/*
 * Main window of the tool. It connects to an evaluation platform over TCP through the LanlaNex
 * singleton, shows the views that ViewsMEFHandler supplies as tabs, and runs device actions and a
 * platform file update from its menu. Each view is a TabPage holding a Panel, kept by name in
 * m_viewsTabs; the constructor creates Config and Iron Python Script, and the connect handler adds
 * the names from ViewModeNames. Connecting swaps the Connect item's Click handler for the
 * disconnect handler and back again, so one item toggles the link, and the Connected flag then
 * decides which data tabs may be enabled. The platform update unzips bundled files into the temp
 * folder, records them in fileName and safeFileNames, and hands them to a BackgroundWorker that
 * copies them over SCP, runs commands over SSH and reports fixed progress steps. Closing the form
 * asks through a Shutdown dialog whether to cancel, just close, or shut the platform down first.
 */
namespace CIFR_Tool
{
    using SolroVel;
    using Telritix.Generic;
    using Telritix.LogWindow;
    using Telritix.Views;
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Linq;
    using DorreRex;
    using DataClass;
    using System.Management;
    using System.Net.NetworkInformation;
    using Tamir.SharpSsh;
    using System.IO;
    using System.ComponentModel;
    using System.IO.Compression;
    using System.Reflection;
    using System.Globalization;
    using System.Threading;
    using TaliseApiCommands;

    public partial class MainWindows : Form
    {
        #region Data Members

       
        /// <summary>
        /// Matches the signature of Disconnect: no parameters and a bool result.
        /// </summary>
        private delegate bool DisconnectCallback();

        /// <summary>
        /// Pairs a tab page with the panel inside it; the panel is the host that OpenView draws a
        /// view into. Both fields are references, so a copy read from m_viewsTabs still changes the
        /// real controls when its page or panel is modified, but assigning a new page or panel to
        /// that copy changes nothing in the dictionary.
        /// </summary>
        private struct Views
        {
            public TabPage m_pages;
            public Panel m_panels;
        }

        /// <summary>
        /// Keyed by view name.
        /// </summary>
        private Dictionary<string, Views> m_viewsTabs;
        /// <summary>
        /// Stays null until the constructor assigns the ViewsMEFHandler singleton. AddToViewsList
        /// only opens views while this is non-null.
        /// </summary>
        private ViewsMEFHandler m_views = null;
        /// <summary>
        /// Name of the last view that OpenView reported as opened. AddToViewsList passes it to
        /// CloseView before it opens the next view.
        /// </summary>
        private string m_currentView = null;
        public static object captureLock = new object();

        /// <summary>
        /// Watches WMI for Win32_DeviceChangeEvent with EventType 3, which is device removal. It is
        /// created only when the OS version test in the constructor passes, so it may stay null.
        /// </summary>
        private ManagementEventWatcher watcherRemove;
        private ManagementScope scope;
        private string boardname = string.Empty;
        private bool m_initalized = false;
        /// <summary>
        /// Read-only singleton whose ToolMode flag decides whether connection errors also appear as
        /// message boxes. ExceptionPrint records them either way.
        /// </summary>
        private readonly ToolModeTest m_tm = null;
        /// <summary>
        /// The shared Log instance, shown by the error-log menu item. It is a separate object from
        /// m_LogWindow.
        /// </summary>
        private Log LogErrors = Log.Instance;
        private Shutdown closeWindow = null;
        public LanlaNex ZynqPlatform = null;
        /// <summary>
        /// Singleton that holds the IronPython and DeviceProgrammed flags read throughout this
        /// class.
        /// </summary>
        private Variables TaliseVariables = Variables.Instance;
        private ToolTip m_configPathToolTip = new ToolTip();
        /// <summary>
        /// Connection flag handed to the options window. It is set together with Connected in most
        /// paths; the disconnect catch blocks reset only Connected.
        /// </summary>
        private bool m_connected = false;
        /// <summary>
        /// Singleton options window. The constructor gives it ApplyToolConfig as the callback to
        /// run when settings are applied.
        /// </summary>
        private OptionsWindowClass m_optionForm = OptionsWindowClass.Instance;
        /// <summary>
        /// A separate Log window from LogErrors. Its visibility is tracked by m_showLogWindow,
        /// which the disconnect paths reset to false when they hide it.
        /// </summary>
        private Log m_LogWindow = new Log();
        private bool m_showLogWindow = false;
        #endregion

        #region Constructors

        /// <summary>
        /// The whole body sits in one try block. On any exception the error is logged through
        /// apiCalls, which a field initializer sets before the body runs, and construction ends
        /// with whatever state was reached.
        /// </summary>
        public MainWindows()
        {

            try
                {
                InitializeComponent();
                
                m_viewsTabs = new Dictionary<string, Views>();
	            // Runs before ApplyToolConfig and before any view is created, so every later parse
	            // and format on this thread, and on threads started afterwards, uses en-US rules.
	            SetCultureToUS();
                
                // Placeholder versions shown until a connect reads the real ones. The disconnect
                // paths put these same strings back.
                AutoUpdate.Instance.AppCmdSrvVersion = "No Connection\n";
                AutoUpdate.Instance.AppFpgaVersion = "No Connection";
                
                ApplyToolConfig();

                // The options window calls this delegate when its settings are applied, so
                // ApplyToolConfig runs both here and on later changes.
                m_optionForm.ApplyConfigDelegate = new OptionsWindowClass.ApplyConfig(ApplyToolConfig);
                // Set before the OS check, the WMI watcher and the view setup, so Initialized can
                // report true even if one of those later steps throws.
                m_initalized = true;
                
                    m_tm = ToolModeTest.Instance;
               
                int version_Major = Environment.OSVersion.Version.Major;
                int version_Minor = Environment.OSVersion.Version.Minor;
                // Major and minor are tested separately, so 6.2 and 6.3 pass and 6.1 does not.
                // Only then, and only on Windows (WMI), is the device-removal watcher started.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && (version_Major >= 6) && (version_Minor >= 2))
                {
                    // The event query selects device-removal events only, which are the type 3
                    // events.
                    WqlEventQuery removeQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3");
                    scope = new ManagementScope("root\\CIMV2");
                    // Enables privileges on the connection scope before the watcher is created.
                    scope.Options.EnablePrivileges = true;
                    watcherRemove = new ManagementEventWatcher(scope, removeQuery);
                    watcherRemove.EventArrived += new EventArrivedEventHandler(watcher_EventRemoved);
                    // WMI delivers EventArrived on its own thread, not on the UI thread.
                    watcherRemove.Start();
                }

                m_configPathToolTip.ToolTipTitle = "Full Path";

                // Closes the splash screen before the main view tabs are built.
                SplashScreenClass.CloseForm();

                m_views = ViewsMEFHandler.Instance;
                
                
                // Removes the designer's welcome tab so Config lands at index 0. The page object
                // stays referenced in the field, and AddToViewsList still copies its Size as the
                // starting size of each new page.
                tabMain.TabPages.RemoveAt(0);

                // Config is inserted at tab index 0 and Iron Python Script at index 1.
                // tabMain_SelectedIndexChanged relies on Config being at index 0.
                string[] viewNames = new string[] { "Config", "Iron Python Script"};
                int viewTabIndex = 0;
                foreach (string viewName in viewNames)
                {
                    // We need a configuration page.
                    AddToViewsList(viewName, viewTabIndex, true);
                    viewTabIndex++;
                }
                // When IronPython is enabled, the script view is refreshed with no sender once its
                // tab exists.
                if (TaliseVariables.IronPython)
                    ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromOtherViews("Iron Python Script")).Update(null);
            }
            catch(Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        #endregion


        private static void SetCultureToUS()
        {
            CultureInfo userCulture = CultureInfo.CreateSpecificCulture("en-US");
            CultureInfo.DefaultThreadCurrentCulture = userCulture;
            CultureInfo.DefaultThreadCurrentUICulture = userCulture;
            Thread.CurrentThread.CurrentCulture = userCulture;
            Thread.CurrentThread.CurrentUICulture = userCulture;
        }
        #region Properties
        
        /// <summary>
        /// Reports whether the constructor got past registering the options callback. See where
        /// m_initalized is set.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return m_initalized;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shuts down views and plotting before a disconnect, a platform command or the form
        /// closing. It first calls the handler's own CleanUp, then stops plotting on Receive Data
        /// and Transmit Data, and then waits on the thread status of three views. Any exception,
        /// including one thrown while waiting, is logged and ends the method.
        /// </summary>
        public void CleanUp()
        {
            try
            {
                if (m_views != null) m_views.CleanUp();

                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").StopPlotting(null);
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").StopPlotting(null);

                // Polls with no delay. It leaves only when Receive Data, Transmit Data and Config
                // all return true from ThreadRunningStatus during the same check.
                while (true)
                {
                    if (ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").ThreadRunningStatus() 
                        && ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").ThreadRunningStatus() 
                        && ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Config").ThreadRunningStatus())
                    {
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates one named tab with its host panel, records the pair in m_viewsTabs, and, if the
        /// handler knows the view, opens it into the panel. A null name or a name already present
        /// returns at once, so calling it twice with one name adds nothing.
        /// </summary>
        private void AddToViewsList(string viewName, int tabIndex, bool enabled)
        {
            if (viewName == null) return;
            if (m_viewsTabs.ContainsKey(viewName)) return;

            Views newView = new Views();
            
            newView.m_pages = new TabPage();
            newView.m_panels = new Panel();
            newView.m_pages.Text = viewName;
            // New pages and panels start at the welcome page's size until the resize code below or
            // tabMain_Resize fits them to tabMain.
            newView.m_pages.Size = tabPageWelcome.Size;
            newView.m_panels.Size = tabPageWelcome.Size;

            // The entry is recorded before the page is inserted, so the name counts as present
            // even if the Insert below throws.
            m_viewsTabs.Add(viewName, newView);

            // Insert shifts any later tabs right. The index must lie between 0 and the current tab
            // count.
            tabMain.TabPages.Insert(tabIndex, newView.m_pages);

            // The panel is added while layout is suspended, so the page lays out once, after the
            // add.
            newView.m_pages.SuspendLayout();
            newView.m_pages.Controls.Add(newView.m_panels);
            newView.m_pages.ResumeLayout();
            newView.m_pages.Enabled = enabled;

            // Opening happens only when a handler exists and reports the view as available.
            // Otherwise the tab stays as an empty panel.
            if (m_views != null && m_views.IsViewAvailable(viewName))
            {
                // Closes the previously opened view before the new one is opened.
                if (m_currentView != null)
                    m_views.CloseView(m_currentView, false);

                // Opens the view inside this tab's panel and passes CloseViewHandler as the
                // callback for closing it. m_currentView moves to this name only when OpenView
                // returns true.
                if (m_views.OpenView(viewName, this, CloseViewHandler, m_viewsTabs[viewName].m_panels))
                {
                    m_currentView = viewName;
                }

                // With IronPython off, the script tab is taken out of tabMain but stays in
                // m_viewsTabs. Loops over m_viewsTabs still meet that entry, which is why they
                // test the IronPython flag before touching it.
                if (m_currentView == "Iron Python Script" && !TaliseVariables.IronPython)
                {
                    tabMain.TabPages.Remove(newView.m_pages);
                }
                else
                {
                    try
                    {
                        // Each known panel and its view are sized to tabMain's width and to its
                        // height less 25. For example, a tabMain of 1000 by 700 gives panels of
                        // 1000 by 675. The same sizing appears in tabMain_Resize.
                        m_viewsTabs["Config"].m_panels.Size =
                            new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                        UserControl config =
                            (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                        if (config != null)
                            config.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);

                        if (TaliseVariables.IronPython)
                        {
                            m_viewsTabs["Iron Python Script"].m_panels.Size =
                                new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                            UserControl devSetup =
                                (UserControl)
                                    Telritix.Views.ViewsMEFHandler.Instance.GetViewFromOtherViews("Iron Python Script");
                            if (devSetup != null)
                                devSetup.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                        }


                        m_viewsTabs["Receive Data"].m_panels.Size = new System.Drawing.Size(tabMain.Width,
                            tabMain.Height - 25);
                        UserControl dataRx =
                            (UserControl)
                                Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
                        if (dataRx != null)
                            dataRx.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);

                        m_viewsTabs["Transmit Data"].m_panels.Size = new System.Drawing.Size(tabMain.Width,
                            tabMain.Height - 25);
                        UserControl dataTx =
                            (UserControl)
                                Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
                        if (dataTx != null)
                            dataTx.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);

                        m_viewsTabs["ObsRx Data"].m_panels.Size = new System.Drawing.Size(tabMain.Width,
                            tabMain.Height - 25);
                        UserControl dataobs =
                            (UserControl)
                                Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data");
                        if (dataobs != null)
                            dataobs.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);

                        m_viewsTabs["TDD/FDD Switching"].m_panels.Size = new System.Drawing.Size(tabMain.Width,
                            tabMain.Height - 25);
                        UserControl tddfdd =
                            (UserControl)
                                Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("TDD/FDD Switching");
                        if (tddfdd != null)
                        {
                            tddfdd.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                        }

                        m_viewsTabs["DPD"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                        UserControl dpd = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromOtherViews("DPD");
                        if (dpd != null)
                            dpd.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                    }
                    catch (Exception ex)
                    {
                        // A failure in any of the resize steps is logged. Steps after the failing
                        // one are skipped, and the tab stays added.
                        apiCalls.API_LogGUIException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one tab per name in ViewModeNames, with the index counting up from 0. Names already
        /// present are skipped by the overload, but the index still advances. With names Config,
        /// Receive Data, Transmit Data after the constructor has run, Config is skipped and the
        /// other two are inserted at positions 1 and 2.
        /// </summary>
        private void AddToViewsList()
        {
            if (m_views != null)
            {

                // A null name list is reported through ExceptionPrint. The loop below still runs
                // afterwards.
                if (null == m_views.ViewModeNames)
                {
                    Telritix.Generic.ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "m_views.ViewModeNames == null", false);
                }
            }

            int tabIndex = 0;
            foreach (string viewName in m_views.ViewModeNames)
            {
                AddToViewsList(viewName, tabIndex, true);
                tabIndex++;
            }
        }

        /// <summary>
        /// Ends the connection and returns the UI to its disconnected state. This is the handler
        /// that the connect handler swaps onto the Connect item, and the reboot and shutdown items
        /// call it as well. The menu item's Name decides which server command to send.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                    return;

                // Tracking calibrations and transmit or receive are stopped before anything is
                // sent to the server or any view is cleaned up.
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").stopTrackingCals(false);
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").stopTrackingCals(false);
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").stopTxRx();
                
                // A BackgroundWorker sender arrives by way of bgw_RunWorkerCompleted and the
                // shutdown handler. In that case the block that casts the sender to a menu item
                // and sends a server command is skipped, and only the UI reset below runs.
                if (sender.ToString() != "System.ComponentModel.BackgroundWorker")
                {
                    LanlaNex myCmdSrvInstance = LanlaNex.Instance;
                    // Every other non-null sender must be a ToolStripMenuItem. Anything else
                    // throws InvalidCastException and ends in the catch below.
                    ToolStripMenuItem item = (ToolStripMenuItem) sender;
                    
                    // Identify is called before CleanUp and before the chosen server command.
                    myCmdSrvInstance.Identify();
                    
                    string itemName = item.Name;

                    
                    // Views and plotting threads are cleaned up before the server is disconnected,
                    // rebooted or shut down.
                    CleanUp();

                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // The test uses the control's Name, not its Text, and the order matters. For
                    // example, connectToolStripMenuItem contains "connect" and disconnects,
                    // rebootZynqPlatformToolStripMenuItem1 reaches the reboot test, and
                    // shutdownZynqPlatformToolStripMenuItem1 reaches the shutdown test. A name
                    // that matches none of the three sends nothing.
                    if (itemName.Contains("connect")) myCmdSrvInstance.Disconnect();
                    else if (itemName.Contains("reboot")) myCmdSrvInstance.FpgaTalise.RebootFpga();
                    else if (itemName.Contains("shutdown")) myCmdSrvInstance.FpgaTalise.ShutdownFpga();
                }

                // The log window is hidden and its toggle flag cleared, so the next toggle shows
                // it again.
                m_LogWindow.Hide();
                m_showLogWindow = false;

                ucStatusMonitor.IsPartConnected = false;

                Connected = false;

                // The Config view is refreshed with no sender, and the script view too if
                // IronPython is on. Every other tab is disabled until the next connect enables it.
                for (int index = 0; index < m_viewsTabs.Count; index++)
                {
                    Views views = m_viewsTabs.Values.ElementAt(index);
                    if (views.m_pages.Text == "Config")
                    {
                        ((IViewsInterface) ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).Update(null);
                    }
                    else if (views.m_pages.Text == "Iron Python Script")
                    {
                        if (TaliseVariables.IronPython)
                            ((IViewsInterface) ViewsMEFHandler.Instance.GetViewFromOtherViews("Iron Python Script")).
                                Update(null);
                    }
                    else views.m_pages.Enabled = false;
                }

                m_connected = false;

                AutoUpdate.Instance.AppCmdSrvVersion = "No Connection\n";
                AutoUpdate.Instance.AppFpgaVersion = "No Connection";

                // Swaps the Click handlers back, so the next click on this item connects again.
                // Removing before adding keeps exactly one of the two handlers attached.
                connectToolStripMenuItem.Text = "Connect";
                connectToolStripMenuItem.Click -= disconnectToolStripMenuItem_Click;
                connectToolStripMenuItem.Click += connectToolStripMenuItem_Click_1;

                // These items need a live connection and are disabled together.
                // connectToolStripMenuItem_Click_1 enables them again.
                programToolStripMenuItem1.Enabled = false;
                platformFilesToolStripMenuItem.Enabled = false;
                rebootZynqPlatformToolStripMenuItem1.Enabled = false;
                shutdownZynqPlatformToolStripMenuItem1.Enabled = false;
                pythonToolStripMenuItem.Enabled = false;
                matlabToolStripMenuItem.Enabled = false;
                initcFilesToolStripMenuItem.Enabled = false;
                memoryDumpToolStripMenuItem.Enabled = false;
                talLoadCustomProfile.Enabled = false;
                talClearCustomProfile.Enabled = false;
                // Passes 101 with empty text to the status monitor's progress display.
                ucStatusMonitor.UpdateProgress(101, string.Empty);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception)
            {
                // Any exception in the block above lands here. Only Connected and the cursor are
                // reset; the menu state stays as it was when the exception was thrown.
                MessageBox.Show("Connection was Terminated by remote host", "Info");
                Connected = false;

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Callback handed to OpenView. A non-null data value must be the view's name as a string,
        /// and it is passed to CloseView when a handler exists.
        /// </summary>
        private void CloseViewHandler(object data)
        {
            if (data == null) return;

            string viewName = (string)data;

            if (m_views != null)
                m_views.CloseView(viewName, false);
        }

        public void BridgeConnectHandler(object sender, EventArgs e)
        {
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stops data activity, saves options and then asks whether to close. switchOff works as
        /// follows: 2 cancels the close, 0 shuts the platform down before closing, and any other
        /// value closes directly. Each path except the cancel reaches the CleanUp call at the end.
        /// </summary>
        private void MainWindows_FormClosing(object sender, FormClosingEventArgs  e)
        {
            try
            {

                // Stops transmit and receive on all three data views before anything else. A
                // failure here is logged, and closing goes on.
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").stopTxRx();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").stopTxRx();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").stopTxRx();
                
            }
            catch(Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }



            // The options settings are saved whether or not the close is cancelled afterwards.
            SolroVel.Properties.Options.Default.Save();

            LanlaNex myCmdSrvInstance = LanlaNex.Instance;
            // Starts at 2, the cancel value. Each branch below sets it before it is tested.
            byte switchOff = 2;
          try
            {
                // An empty reply, or an exception, means there is no server to talk to. Closing
                // then goes ahead as value 1, without showing the dialog.
                version = myCmdSrvInstance.Version();

                if (version != "")
                {
                    closeWindow = new Shutdown();
                    closeWindow.ShowDialog();
                    // The dialog leaves its choice in its public switchOff field. That value is
                    // read before the dialog is closed.
                    switchOff = closeWindow.switchOff;
                    closeWindow.Close();
                }
                else
                {
                    switchOff = 1;
                }
            }
            catch(Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                switchOff = 1;
            }
            

            // Value 2 sets e.Cancel and returns, which keeps the form open and skips CleanUp.
            if (switchOff == 2)
            {
                try
                {
                    e.Cancel = true;
                }
                catch(Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
                return;
            }
            else if (switchOff == 0)
            {
                // Value 0 runs the shutdown path using the address and port from the Config view.
                // Errors are logged, and CleanUp still runs afterwards.
                try
                {
                    myCmdSrvInstance.FpgaTalise.ShutdownFpga ();
                    string host = ((IViewsInterface)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).TCP_Address;
                    int port = ((IViewsInterface)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).PortNum;
                    // Reconnects over and over after the shutdown command. The loop ends the first
                    // time a Connect call leaves hw.Connected false, which means the platform no
                    // longer accepts the link.
                    do
                    {
                        myCmdSrvInstance.hw.Connect(host, port);
                    }
                    while (myCmdSrvInstance.hw.Connected);
                }
                catch(Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);
                }
            }
            // CleanUp runs on every path but a cancelled close.
            CleanUp();
        }

        /// <summary>
        /// Shows the about box as a modal dialog.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox myAbout = new AboutBox();
            myAbout.ShowDialog();
        }

        /// <summary>
        /// Public disconnect that resets only the views. It runs CleanUp, sends Escape to the
        /// active window, refreshes Config, disables every other tab, including Iron Python Script,
        /// and clears m_connected. It does not send a server command or swap menu handlers, and it
        /// always returns true.
        /// </summary>
        public bool Disconnect()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            CleanUp();

            // SendWait blocks until the Escape keystroke has been processed by the active
            // application.
            SendKeys.SendWait("{ESC}");

            for (int index = 0; index < m_viewsTabs.Count; index++)
            {
                Views views = m_viewsTabs.Values.ElementAt(index);
                if (views.m_pages.Text == "Config")
                {
                    ((IViewsInterface)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).Update(null);
                }
                else views.m_pages.Enabled = false;
            }

            m_configPathToolTip.ToolTipTitle = "Full Path";
            m_connected = false;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return true;
        }

        private void watcher_EventRemoved(object sender, EventArrivedEventArgs e)
        {

        }
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Brings the form to the foreground once it has loaded.
        /// </summary>
        private void MainWindows_Load(object sender, EventArgs e)
        {
            Activate();
        }

        private void ApplyToolConfig()
        {
        }




        /// <summary>
        /// Toggles m_LogWindow and keeps m_showLogWindow equal to the window's visibility, so each
        /// call flips between shown and hidden.
        /// </summary>
        private void logWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_showLogWindow == false)
            {
                m_LogWindow.Show();
                m_showLogWindow = true;
            }
            else
            {
                m_LogWindow.Hide();
                m_showLogWindow = false;
            }
        }

        private void browseToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs on each tab change. It records the selected tab's text in the handler, refreshes
        /// frequency information when Config is selected, and keeps only the plot of the selected
        /// data tab running. Every data tab found in tabMain was added by AddToViewsList, so the
        /// m_viewsTabs lookups by name find an entry.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no tab is selected.
            if (tabMain.SelectedIndex < 0) return;

            ViewsMEFHandler.Instance.m_CurrentViewInfo = tabMain.TabPages[tabMain.SelectedIndex].Text;

            // Index 0 holds Config because the constructor inserts it first.
            if (tabMain.SelectedIndex == 0)
            {
                ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).UpdateFrequencyInfo_AllViews();
            }

            // A data tab is disabled, and its display unlocked with false, while the device is not
            // programmed. It is enabled once the device is programmed and Connected is true. When
            // the device is programmed but not connected, the tab keeps its current Enabled state.
            if (tabMain.SelectedTab.Text == "Receive Data")
            {
                // The data tab's entry, by its name.
                Views views = m_viewsTabs["Receive Data"];
                if (!TaliseVariables.DeviceProgrammed)
                {
                    views.m_pages.Enabled = false;
                    ((IViewsInterface)(ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data"))).LockDisplay(false);
                }
                if (TaliseVariables.DeviceProgrammed && Connected)
                    views.m_pages.Enabled = true;

                // Pauses the other two plots before the selected one resumes, so only the visible
                // data plot runs.
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").PausePlotting();

                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").ResumePlotting();
                
            }
            else if (tabMain.SelectedTab.Text == "Transmit Data")
            {
                Views views = m_viewsTabs["Transmit Data"];
                if (!TaliseVariables.DeviceProgrammed)
                {
                    views.m_pages.Enabled = false;
                    ((IViewsInterface)(ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data"))).LockDisplay(false);
                }
                if (TaliseVariables.DeviceProgrammed && Connected)
                    views.m_pages.Enabled = true;

                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").PausePlotting();

                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").ResumePlotting();
            }
            else if (tabMain.SelectedTab.Text == "ObsRx Data")
            {
                // Same rules as the Receive Data branch, applied to the observation-receive tab.
                Views views = m_viewsTabs["ObsRx Data"];
                if (!TaliseVariables.DeviceProgrammed)
                {
                    views.m_pages.Enabled = false;
                    ((IViewsInterface)(ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data"))).LockDisplay(false);
                }
                if (TaliseVariables.DeviceProgrammed && Connected)
                    views.m_pages.Enabled = true;

                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").PausePlotting();

                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").ResumePlotting();
            }
            else if (tabMain.SelectedTab.Text == "TDD/FDD Switching")
            {

                // The switching tab pauses all three plots and applies the same enable rules to
                // its own page.
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").PausePlotting();

                Views views = m_viewsTabs.Values.ElementAt(0);
                views = m_viewsTabs["TDD/FDD Switching"];
                if (!TaliseVariables.DeviceProgrammed)
                    views.m_pages.Enabled = false;
                if (TaliseVariables.DeviceProgrammed && Connected)
                    views.m_pages.Enabled = true;


            }
            else
            {
                // Any other tab, such as Config, pauses all three data plots.
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").PausePlotting();
            }
        }
        /// <summary>
        /// Sizes every known panel and view to tabMain's width and its height less 25. Config is
        /// resized without a ContainsKey check, Iron Python Script only while IronPython is on, and
        /// the rest only when their names are present. Any exception is logged.
        /// </summary>
        private void tabMain_Resize(object sender, EventArgs e)
        {
            try
            {
                m_viewsTabs["Config"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height-25);
                UserControl config = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
                if (config != null)
                    config.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height-25);

                if (m_viewsTabs.ContainsKey("Receive Data"))
                {
                    m_viewsTabs["Receive Data"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                    UserControl dataRx = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
                    if (dataRx != null)
                        dataRx.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                }

                if (m_viewsTabs.ContainsKey("Transmit Data"))
                {
                    m_viewsTabs["Transmit Data"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                    UserControl dataTx = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
                    if (dataTx != null)
                        dataTx.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                }

                if (m_viewsTabs.ContainsKey("TDD/FDD Switching"))
                {
                    m_viewsTabs["TDD/FDD Switching"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                    UserControl tTDDFDD = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("TDD/FDD Switching");
                    if (tTDDFDD != null)
                        tTDDFDD.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                }

                if (TaliseVariables.IronPython)
                {
                    m_viewsTabs["Iron Python Script"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                    UserControl devSetup = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromOtherViews("Iron Python Script");
                    if (devSetup != null)
                        devSetup.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                }

                if (m_viewsTabs.ContainsKey("ObsRx Data"))
                {
                    m_viewsTabs["ObsRx Data"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                    UserControl dataobs = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data");
                    if (dataobs != null)
                        dataobs.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                }

                if (m_viewsTabs.ContainsKey("DPD"))
                {
                    m_viewsTabs["DPD"].m_panels.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                    UserControl dpd = (UserControl)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromOtherViews("DPD");
                    if (dpd != null)
                        dpd.Size = new System.Drawing.Size(tabMain.Width, tabMain.Height - 25);
                }
            }
            catch(Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
        }

       

        /// <summary>
        /// Parts of the PCB description split on ':', filled by connectToolStripMenuItem_Click_1.
        /// </summary>
        string[] ParseData;
        /// <summary>
        /// Reply to the server's Version query, set while the form closes.
        /// </summary>
        string version;

        /// <summary>
        /// Parallel lists filled by platformFilesToolStripMenuItem_Click. fileName holds local full
        /// paths and safeFileNames holds the bare file names at the same indexes, which
        /// bgw_DoWorkBinFile reads in pairs.
        /// </summary>
        private List<string> fileName = new List<string>();
        private List<string> safeFileNames = new List<string>();
        /// <summary>
        /// Singleton through which every caught GUI exception in this class is logged.
        /// </summary>
        private TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;

        /// <summary>
        /// The worker, progress bar, dialog and label are created again for each platform update.
        /// The worker's DoWork code reports progress through bgw, and the UI handlers read pBar and
        /// updateBox.
        /// </summary>
        BackgroundWorker bgw;
        ProgressBar pBar;
        Form updateBox;

        Label statusLabel;



        /// <summary>
        /// Local path of the cmd_server file. bgw_DoWorkBinFile sets it while copying files, and
        /// bgw_DoWorkElfFile uploads from it.
        /// </summary>
        private string elfFile = null;

        /// <summary>
        /// Uploads only the cmd_server file to the address shown in the Config view. It opens SCP
        /// and SSH sessions, stops the running server, copies the file, makes it executable, and
        /// reports progress 16, 33, 66 and 100 along the way.
        /// </summary>
        private void bgw_DoWorkElfFile(object sender, DoWorkEventArgs e)
        {
            try
            {
                string hostname = ((IViewsInterface)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).TCP_Address;
                string username = "devuser", password = "<password>";
                SshTransferProtocolBase sshCp;
                sshCp = new Scp(hostname, username);
                sshCp.Password = password;

                SshExec sshExec = new SshExec(hostname, username);
                sshExec.Password = password;

                sshCp.Connect();
                // 16 and 33 mark the two connections. bgw_ProgressChanged maps each value to a
                // status text.
                this.bgw.ReportProgress(16);

                sshExec.Connect();
                this.bgw.ReportProgress(33);

                // Sends Halt, then kills every cmd_server process, so the file is not in use when
                // it is overwritten.
                sshExec.RunSingleCommand("Halt");
                System.Threading.Thread.Sleep(500);

                sshExec.RunSingleCommand("sudo pkill -9 cmd_server");
                System.Threading.Thread.Sleep(1000);
                string destinationFile = "/home/devuser/cmd_server/cmd_server";

                // The upload goes to an absolute path, while the chmod below uses a path relative
                // to the session's working directory.
                sshCp.Put(elfFile, destinationFile);
                System.Threading.Thread.Sleep(1000);
                this.bgw.ReportProgress(66);
                sshExec.RunSingleCommand("sudo chmod 777 cmd_server/cmd_server");
                System.Threading.Thread.Sleep(5000);
                sshCp.Close();

                // Reporting 100 is what bgw_RunWorkerCompleted treats as success.
                this.bgw.ReportProgress(100);

                System.Threading.Thread.Sleep(2000);
            }
            catch(Exception ex)
            {
                // Any failure is logged and shown. No 100 is reported after it, so completion
                // counts the run as failed.
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker. It moves the bar to the reported value and
        /// sets the status text for the four known steps; any other value leaves the text as it
        /// was.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pBar.Value = e.ProgressPercentage;
            switch (pBar.Value)
            {
                case 16:
                    statusLabel.Text = "Opening Connection...\n";
                    break;
                case 33:
                    statusLabel.Text = "Downloading Files to Zynq\n";
                    break;
                case 66:
                    statusLabel.Text = "Disconnecting...\n";
                    break;
                case 100:
                    statusLabel.Text = "Disconnecting...OK\n";
                    break;
            }
        }

        /// <summary>
        /// Closes the update dialog, lets the status monitor run again, and reports the result.
        /// ReportProgress calls are handled before this one, so pBar holds the last value that was
        /// reported.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            updateBox.Close();
            ucStatusMonitor.PauseMonitor = false;

            // 100 is reported only after every step has passed, so any lower value means the
            // update failed.
            if (pBar.Value == 100)
            {
                MessageBox.Show("File(s) Uploaded. The Zynq-Platform will now reboot.\nPlease wait until the LEDs on the platform have stopped blinking before trying to reconnect.", "User Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Error Uploading Files","User Information",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }

            // Passes the worker as sender. The disconnect path then resets the UI without sending
            // a server command, and the shutdown handler shows no message.
            shutdownZynqPlatformToolStripMenuItem1_Click(sender, e);
        }

        private void fPGAImageToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wraps a value in single quotes for a POSIX shell. Each embedded quote closes the
        /// quoting, adds an escaped quote and reopens it, so a'b becomes 'a'\''b'.
        /// </summary>
        private static string ShellQuote(string value)
        {
            return "'" + value.Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// Worker that pushes the unpacked platform files over SCP. cmd_server is swapped in place;
        /// every other file replaces its copy under bootupd. The files are then copied to
        /// /media/update, the update script runs, and its reply decides whether progress 100,
        /// meaning success, is reported.
        /// </summary>
        private void bgw_DoWorkBinFile(object sender, DoWorkEventArgs e)
        {
           
            int i = 0;
            string reply = string.Empty;
            string err =string.Empty;

            try
            {

                // Pauses the status monitor for the whole upload. bgw_RunWorkerCompleted resumes
                // it.
                ucStatusMonitor.PauseMonitor = true;
                string hostname = ((IViewsInterface)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).TCP_Address;
                string username = "devuser", password = "<password>";
                SshTransferProtocolBase sshCp;
                sshCp = new Scp(hostname, username);
                sshCp.Password = password;

                SshExec sshExec = new SshExec(hostname, username);
                sshExec.Password = password;

                sshCp.Connect();
                this.bgw.ReportProgress(16);

                sshExec.Connect();
                this.bgw.ReportProgress(33);

                // mkdir -p succeeds even if bootupd already exists.
                sshExec.RunSingleCommand("mkdir -p bootupd");

                // i indexes both lists, so fileName[i] is the local source for safeFileNames[i].
                for (i = 0; i < safeFileNames.Count; i++)
                {
                    // This is a substring test, so any name containing cmd_server, such as
                    // cmd_server.bak, takes this branch and is uploaded as the server binary.
                    if (safeFileNames[i].Contains("cmd_server"))
                    {
                        elfFile = fileName[i];

                        sshExec.RunSingleCommand("Halt");
                        System.Threading.Thread.Sleep(500);
                        sshExec.RunSingleCommand("sudo pkill -9 cmd_server");
                        System.Threading.Thread.Sleep(500);

                        string destinationFile = "/home/devuser/cmd_server/cmd_server";

                        sshCp.Put(elfFile, destinationFile);
                        System.Threading.Thread.Sleep(500);
                        sshExec.RunSingleCommand("sudo chmod 777 cmd_server/cmd_server");
                        System.Threading.Thread.Sleep(500);
                    }
                    else
                    {
                        // The old copy is removed first, with the path quoted for the shell so
                        // spaces or quotes in the name stay one argument. rm fails harmlessly when
                        // the file does not yet exist.
                        string command = "rm " + ShellQuote("bootupd/" + safeFileNames[i]);
                        sshExec.RunSingleCommand(command);

                        string sourceFile = fileName[i];
                        string destinationFile = "bootupd/" + safeFileNames[i];
                        sshCp.Put(sourceFile, destinationFile);
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                // 66 marks the end of the per-file uploads, before the files are copied into
                // /media/update.
                this.bgw.ReportProgress(66);

                // All four files must be in place before raldaren_update_reboot.sh runs. The copies use
                // the home-relative paths written above.
                sshExec.RunSingleCommand("cp cmd_server/cmd_server /media/update");
                sshExec.RunSingleCommand("cp bootupd/BOOT.bin /media/update");
                sshExec.RunSingleCommand("cp bootupd/devicetree.dtb /media/update");
                sshExec.RunSingleCommand("cp bootupd/uImage /media/update");
                // RunCommand fills reply and err with the script's output.
                sshExec.RunCommand("sudo bash /media/update/raldaren_update_reboot.sh", ref reply, ref err);
                
                // Success needs a non-empty reply that contains neither "not found" nor "failed".
                // On failure nothing is reported, so the bar stays at 66.
                if (reply.Contains("not found") | reply.Contains("failed") | reply == string.Empty)
                {
                }
                else
                {
                    this.bgw.ReportProgress(100);
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and shown, and no 100 is reported, so completion reports
                // failure.
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
            }
        }
        
        private void rebootZynqPlatformToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void shutdownZynqPlatformToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void desktopToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Extracts zipFile into folderPath after making sure folderPath + "SystemFiles" exists and
        /// is empty. The target path is a plain concatenation, so folderPath must end in a
        /// separator; Path.GetTempPath, used by the caller, does. The zip is expected to carry a
        /// SystemFiles folder of its own.
        /// </summary>
        public static void UnZip(string zipFile, string folderPath)
        {
            // A missing archive throws FileNotFoundException, which the caller catches and shows.
            if (!System.IO.File.Exists(zipFile))
                throw new FileNotFoundException();

            if (!System.IO.Directory.Exists(folderPath + "SystemFiles"))
            {
                System.IO.Directory.CreateDirectory(folderPath + "SystemFiles");
            }
            else
            {
                // Every file and subfolder left over from the previous run is deleted, so the
                // extraction does not meet existing files with the same names.
                DirectoryInfo storeRecentZipFile= new DirectoryInfo(folderPath + "SystemFiles");
                foreach (FileInfo file in storeRecentZipFile.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo subDirectory in storeRecentZipFile.GetDirectories())
                {
                    subDirectory.Delete(true);
                }
            }
            // Extracts into folderPath itself, not into SystemFiles, so the archive's own folder
            // structure decides where the files end up.
            System.IO.Compression.ZipFile.ExtractToDirectory(zipFile,folderPath);
        }

        /// <summary>
        /// Stops all three plots before the auto-update check runs.
        /// </summary>
        private void fTPSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").StopPlotting(null);

            AutoUpdate.Instance.checkForUpdate();
        }

        private void quickStartGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the help file in hh.exe. The path is resolved against the process's working
        /// directory at the time of the click.
        /// </summary>
        private void helpFileToolStripMenuItem_Click(object sender, EventArgs e)
        {


            String path  = System.IO.Directory.GetCurrentDirectory() + "\\Resources\\talise.chm";
            Process myProcess = new Process();
            myProcess.StartInfo.FileName = "hh.exe";
            myProcess.StartInfo.Arguments = path;
            myProcess.Start();
            



        }

        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {

            
        }

        /// <summary>
        /// Same as the help file item, for the client library help file.
        /// </summary>
        private void dLLHelpFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String path = System.IO.Directory.GetCurrentDirectory() + "\\Resources\\Talise_TCPIP_Client_Library.chm";
            Process myProcess = new Process();
            myProcess.StartInfo.FileName = "hh.exe";
            myProcess.StartInfo.Arguments = path;
            myProcess.Start();

        }

        /// <summary>
        /// Connect variant that fills the views but does not swap the menu handler or enable menu
        /// items. It returns early on an empty PCB reply or a missing card.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            
            
            bool boardFound = false;
            string boardInfo = null;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            LanlaNex myCmdSrvInstance = LanlaNex.Instance;
            Variables var = Variables.Instance;

            string ip_address_str = ((IViewsInterface)Telritix.Views.ViewsMEFHandler .Instance.GetViewFromConfigViews("Config")).TCP_Address;
            int port_num = ((IViewsInterface)Telritix.Views.ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).PortNum;

            try
            {
                if (myCmdSrvInstance.hw.Connected) myCmdSrvInstance.Disconnect();

                boardFound = myCmdSrvInstance.hw.Connect(ip_address_str, port_num);
                if (boardFound)
                {
                    // Board found, check to see if our device is here.
                    myCmdSrvInstance.Identify();
                
                    GuiVersions.Instance.ReadEvalBrdEprom(myCmdSrvInstance);
                    boardInfo = myCmdSrvInstance.GetPcbInfo();
                    
                    // The PCB reply must contain the expected maker string. Otherwise an empty
                    // reply is reported as a wrong address or port, and any other reply as a
                    // missing daughter card.
                    if (boardInfo.Contains("Telritix Devices"))
                    {
                        boardInfo = myCmdSrvInstance.Version();
                        AutoUpdate.Instance.AppCmdSrvVersion = boardInfo;
                        AutoUpdate.Instance.AppFpgaVersion =myCmdSrvInstance.FpgaTalise.ReadFpgaVersion().ToString("X");
                        m_connected = true;
                        Connected = true;
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    else
                    {
                        if (boardInfo == "")
                        {
                            ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Wrong IP Address And/Or Port Number");
                            if (m_tm.ToolMode)
                            {
                                MessageBox.Show("Wrong IP Address And/Or Port Number", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            m_connected = false;
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            return;
                        }
                        ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Daughter Card Not Connected");
                        if (m_tm.ToolMode)
                        {
                            MessageBox.Show("Daughter Card Not Connected\nPlease connect and then try gain.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        m_connected = false;
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return;

                    }
                }
                else
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Cannot Connect to Device");
                    if (m_tm.ToolMode)
                    {
                        MessageBox.Show("Cannot Connect to Device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    m_connected = false;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }

            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Reached only after a board was found and accepted, or when no board was found at
            // all.
            m_views = ViewsMEFHandler.Instance;

            AddToViewsList();
            for (int index = 0; index < m_viewsTabs.Count; index++)
            {
                Views views = m_viewsTabs.Values.ElementAt(index);
                {
                    views.m_pages.Enabled = true;

                    if (views.m_pages.Text == "Config")
                    {
                        ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).Update(sender);
                    }
                    
                }
            }
        }


        /// <summary>
        /// Disconnect variant that sends the same server command chosen by item name. It disables
        /// only the platform and profile items and leaves the Connect item's handler unchanged.
        /// </summary>
        private void disconnectToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                    return;

                if (sender.ToString() != "System.ComponentModel.BackgroundWorker")
                {
                    LanlaNex myCmdSrvInstance = LanlaNex.Instance;
                    ToolStripMenuItem item = (ToolStripMenuItem)sender;

                    myCmdSrvInstance.Identify();

                    string itemName = item.Name;


                    CleanUp();

                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    if (itemName.Contains("connect")) myCmdSrvInstance.Disconnect();
                    else if (itemName.Contains("reboot")) myCmdSrvInstance.FpgaTalise.RebootFpga();
                    else if (itemName.Contains("shutdown")) myCmdSrvInstance.FpgaTalise.ShutdownFpga();
                }

                m_LogWindow.Hide();
                m_showLogWindow = false;

                rebootZynqPlatformToolStripMenuItem1.Enabled = false;
                shutdownZynqPlatformToolStripMenuItem1.Enabled = false;
                talLoadCustomProfile.Enabled = false;
                talClearCustomProfile.Enabled = false;
                Connected = false;



                for (int index = 0; index < m_viewsTabs.Count; index++)
                {
                    Views views = m_viewsTabs.Values.ElementAt(index);
                    if (views.m_pages.Text == "Config")
                    {
                        ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).Update(null);
                    }
                    else if (views.m_pages.Text == "Iron Python Script")
                    {
                        if (TaliseVariables.IronPython)
                            ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromOtherViews("Iron Python Script")).Update(null);
                    }
                    else views.m_pages.Enabled = false;
                }
                m_connected = false;

                AutoUpdate.Instance.AppCmdSrvVersion = "No Connection\n";
                AutoUpdate.Instance.AppFpgaVersion = "No Connection";
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                MessageBox.Show("Connection was Terminated by remote host", "Info");
                Connected = false;
                
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void programToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void saveInitScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void saveSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void loadSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void savecInitScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void saveMatlabScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// The options window is told whether a board is connected before it opens.
        /// </summary>
        private void optionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            m_optionForm.isBoardConnected = m_connected;


            m_optionForm.Open(this);

        }

        /// <summary>
        /// Saves the GUI setup through the Config view.
        /// </summary>
        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").SaveSetupFile();

        }

        /// <summary>
        /// Loads a GUI setup through the Config view.
        /// </summary>
        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").LoadSetupFile();
        }

        /// <summary>
        /// Shows the shared error log, not the window toggled by logWindowToolStripMenuItem_Click.
        /// </summary>
        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {
            LogErrors.Show();
        }

        private void toolStripMenuItem12_Click(object sender, EventArgs e)
        {
            // Closes the window as its close box does, so the closing sequence can cancel.
            Close();
        }

        /// <summary>
        /// The item's Name contains "reboot", so the disconnect handler runs CleanUp and then
        /// RebootFpga. The message box appears after that.
        /// </summary>
        private void rebootZynqPlatformToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            disconnectToolStripMenuItem_Click(sender, e);

            MessageBox.Show("Rebooting FPGA", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
           
        }

        /// <summary>
        /// The item's Name contains "shutdown", so the disconnect handler sends ShutdownFpga.
        /// bgw_RunWorkerCompleted also calls this handler, with the worker as sender.
        /// </summary>
        private void shutdownZynqPlatformToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            
            if (sender == null)
                return;
            disconnectToolStripMenuItem_Click(sender, e);

            // ToolStripItem.ToString returns the item's Text, so the message shows only for the
            // menu click. The worker's ToString never matches.
            if (sender.ToString() == "Shutdown Zynq Platform")
                MessageBox.Show("Shutdown FPGA", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
          
        }

        /// <summary>
        /// Starts a platform update. It stops the plots, unpacks the bundled archive into the temp
        /// folder, checks that the four required files are present, then shows a small progress
        /// window and runs bgw_DoWorkBinFile on a BackgroundWorker.
        /// </summary>
        private void platformFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").StopPlotting(null);

            // The archive's name, without its extension, also names the folder listed after
            // extraction.
            string fileToUnZipFullPath = AppDomain.CurrentDomain.BaseDirectory + "Resources\\SystemFiles.zip";
            string folderPath = System.IO.Path.GetTempPath();


            try
            {
                // A missing archive or an extraction error is shown and logged, and the update
                // stops before any connection is made.
                UnZip(fileToUnZipFullPath, folderPath);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                apiCalls.API_LogGUIException(ex);
                return;
            }
            // For example, with a temp path ending in Temp\, this lists the files in
            // Temp\SystemFiles.
            string[] directoryFileNames = System.IO.Directory.GetFiles(folderPath + System.IO.Path.GetFileNameWithoutExtension(fileToUnZipFullPath));

            // Both lists are cleared together so that their indexes stay paired.
            fileName.Clear();
            safeFileNames.Clear();

            foreach (string file in directoryFileNames)
            {
                fileName.Add(file);
                safeFileNames.Add(System.IO.Path.GetFileName(file));
            }

            // The names must match exactly, case included. If any of the four is missing, the
            // update stops with an error.
            if (safeFileNames.Contains("cmd_server") == false |
                safeFileNames.Contains("BOOT.bin") == false |
                safeFileNames.Contains("uImage") == false |
                safeFileNames.Contains("devicetree.dtb") == false)
            {
                MessageBox.Show("Please check the files in the zip file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            updateBox = new Form();
            updateBox.Text = "Updating Files on Zynq";
            updateBox.Size = new Size(300, 150);
            updateBox.StartPosition = FormStartPosition.CenterScreen;
            // Show is not modal, so the main window keeps handling events during the upload. The
            // window is closed by bgw_RunWorkerCompleted.
            updateBox.Show();

            updateBox.FormBorderStyle = FormBorderStyle.FixedSingle;
            updateBox.MaximizeBox = false;
            updateBox.MinimizeBox = false;
            updateBox.ControlBox = false;
            updateBox.AutoScaleDimensions = new SizeF(100F, 100F);
            updateBox.AutoScaleMode = AutoScaleMode.Inherit;

            statusLabel = new Label();
            statusLabel.Parent = updateBox;
            statusLabel.AutoSize = true;
            statusLabel.Location = new Point(15, 20);
            statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            statusLabel.Font = new Font(statusLabel.Font.FontFamily, 15, GraphicsUnit.Pixel);
            statusLabel.Text = "Establishing Connection...\n";
            statusLabel.Show();

            pBar = new ProgressBar();
            pBar.Parent = updateBox;
            pBar.Visible = true;
            pBar.Minimum = 0;
            pBar.Maximum = 100;
            pBar.Value = 0;
            pBar.Size = new Size(250, 30);
            pBar.Location = new Point(15, 60);
            pBar.Step = 33;
            pBar.Style = ProgressBarStyle.Continuous;
            pBar.Show();

            // Progress reporting is enabled, as the worker calls ReportProgress. Handlers are
            // attached before RunWorkerAsync so that no event is missed.
            bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress = true;
            bgw.ProgressChanged += new ProgressChangedEventHandler(bgw_ProgressChanged);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
            bgw.DoWork += new DoWorkEventHandler(bgw_DoWorkBinFile);

            bgw.RunWorkerAsync();
    
        }

        /// <summary>
        /// Writes a script from the Config view's settings.
        /// </summary>
        private void pythonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").SavePythonScript();

        }

        private void matlabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").SaveMatlabScript();

        }

        private void initcFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").SaveCScript();

        }

        /// <summary>
        /// Stops tracking calibrations on the receive and observation views before the Config view
        /// programs the device.
        /// </summary>
        private void programToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").stopTrackingCals(false);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").stopTrackingCals(false);
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").Program();
        }

        /// <summary>
        /// Set by connect and cleared by the disconnect paths. tabMain_SelectedIndexChanged reads
        /// it to decide whether a data tab may be enabled.
        /// </summary>
        private bool Connected = false;

        /// <summary>
        /// The handler the designer attaches to the Connect item. It connects to the Config view's
        /// address and port, checks the board, and on success switches the item to Disconnect and
        /// enables the device menus. Unless it returns early, it then builds the view tabs,
        /// refreshes them and wires view events to this form.
        /// </summary>
        private void connectToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            bool boardFound=false;
            string boardInfo=null;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            LanlaNex myCmdSrvInstance = LanlaNex.Instance;
            Variables var = Variables.Instance;

            string ip_address_str = ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).TCP_Address;
            int port_num = ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).PortNum;

            try
            {
                // Any existing link is closed before the new attempt.
                if (myCmdSrvInstance.hw.Connected) myCmdSrvInstance.Disconnect();

                // Connect returns whether the board answered. False takes the no-board branch
                // below, which still lets the view setup run.
                boardFound = myCmdSrvInstance.hw.Connect(ip_address_str, port_num);
                if (boardFound)
                {
                    // Board found, check to see if our device is here.
                    myCmdSrvInstance.Identify();
                    // Set after Identify; a failed connect sets LogOnly (script mode) instead.
                    myCmdSrvInstance.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
                    // The board EEPROM is read before the PCB info is requested.
                    GuiVersions.Instance.ReadEvalBrdEprom(myCmdSrvInstance);
                    boardInfo = myCmdSrvInstance.GetPcbInfo();
                    if (boardInfo.Contains("Telritix Devices"))
                    {

                        boardInfo = myCmdSrvInstance.Version();

                        AutoUpdate.Instance.AppCmdSrvVersion = boardInfo;
                        // The FPGA version is shown in uppercase hexadecimal, so 6699 appears as
                        // 1A2B.
                        AutoUpdate.Instance.AppFpgaVersion = myCmdSrvInstance.FpgaTalise.ReadFpgaVersion().ToString("X");
                        boardInfo = myCmdSrvInstance.GetPcbDescript();
                        
                        // The description is split on ':' into ParseData; for example, "a:b:c"
                        // gives three parts.
                        ParseData = boardInfo.Split(':');

                        Connected = true;
                        m_connected = true;
                        ucStatusMonitor.IsPartConnected = Connected;
                        this.Cursor = System.Windows.Forms.Cursors.Default;

                        // Swaps the Click handlers, so the next click on this item runs
                        // disconnectToolStripMenuItem_Click.
                        connectToolStripMenuItem.Text = "Disconnect";
                        connectToolStripMenuItem.Click -= connectToolStripMenuItem_Click_1;
                        connectToolStripMenuItem.Click += disconnectToolStripMenuItem_Click;

                        programToolStripMenuItem1.Enabled = true;
                        platformFilesToolStripMenuItem.Enabled = true;
                        rebootZynqPlatformToolStripMenuItem1.Enabled = true;
                        shutdownZynqPlatformToolStripMenuItem1.Enabled = true;
                        pythonToolStripMenuItem.Enabled = true;
                        matlabToolStripMenuItem.Enabled = true;
                        initcFilesToolStripMenuItem.Enabled = true;
                        memoryDumpToolStripMenuItem.Enabled = true;
                        talLoadCustomProfile.Enabled = true;
                        // Clear profile stays disabled until a custom profile has been loaded.
                        talClearCustomProfile.Enabled = false;
                        this.Text = GuiVersions.Instance.DeviceName + " Transciever Evaluation Software";
                        

                    }
                    else if (boardInfo == "")
                    {
                        // An empty PCB reply is reported as a wrong address or port. This branch
                        // has no return, so the view setup below still runs.
                        ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Wrong IP Address And/Or Port Number");
                        if (m_tm.ToolMode)
                        {
                            MessageBox.Show("Cannot Connect to the Device. Please Check IP Address And/Or Port Number", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        m_connected = false;
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    else
                    {
                        ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Daughter Card Not Connected");
                        if (m_tm.ToolMode)
                        {
                            MessageBox.Show("Daughter Card Not Connected\nPlease connect and then try gain.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        m_connected = false;
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        return;

                    }
                }
                else
                {
                    // No board answered. The script, setup and profile items are enabled and the
                    // action is set to LogOnly, and since this branch does not return, the views
                    // below are still built.
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Cannot Connect to Device");
                    if (m_tm.ToolMode)
                    {
                        MessageBox.Show("Cannot Connect to the Device. Please Check IP Address And/Or Port Number", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    m_connected = false;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    
                    initcFilesToolStripMenuItem.Enabled = true;
                    matlabToolStripMenuItem.Enabled = true;
                    pythonToolStripMenuItem.Enabled = true;
                    saveGUISetup.Enabled = true;
                    loadGUISetup.Enabled = true;
                    talLoadCustomProfile.Enabled = true;
                    
                    myCmdSrvInstance.DllScriptAction = LanlaNex.DllScriptActions.LogOnly;

                }

            }
            catch (Exception ex)
            {
                // An exception skips all view setup. The cursor is reset and the message is shown.
                apiCalls.API_LogGUIException(ex);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

          

            m_views = ViewsMEFHandler.Instance;

            // Adds tabs for ViewModeNames, then enables every tab and refreshes Config with this
            // sender.
            AddToViewsList();
            for (int index = 0; index < m_viewsTabs.Count; index++)
            {
                Views views = m_viewsTabs.Values.ElementAt(index);
                {
                    views.m_pages.Enabled = true;

                    if (views.m_pages.Text == "Config")
                    {
                        ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config")).Update(sender);
                    }
                    else if (views.m_pages.Text == "Iron Python Script" && TaliseVariables.IronPython)
                        ((IViewsInterface)ViewsMEFHandler.Instance.GetViewFromOtherViews("Iron Python Script")).Update(null);

                }
            }

            // Casts to concrete page types. The handler must return ConfigPages, DataRxPages and
            // DataTxPages for these names, or an InvalidCastException is thrown here.
            ConfigPages configPage;
            configPage = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            configPage.PauseStatusMonitor += configPage_PauseStatusUpdate;
            configPage.ProgressUpDate += configPage_ProgressUpDate;
            configPage.ArmTestBuild += configPage_DisplayArmBuild;
            // The status monitor shares the Config page's tracking calibration control.
            ucStatusMonitor.TrackingCals = configPage.trackingCals1;

            DataRxPages dataRxPage;
            dataRxPage = (DataRxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
            DataRxResults result;
            result = dataRxPage.dataRxResults1;
            // An RF LO change on one data page is passed on to Config and the other pages through
            // the two UpdateRFLO handlers.
            result.UpdateRFLO += rxData_UpdateRFLO;

            DataTxPages dataTxPage;
            dataTxPage = (DataTxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
            DataTxResults result2;
            result2 = dataTxPage.dataTxResults1;
            result2.UpdateRFLO += txData_UpdateRFLO;

            // Calls the shared log's clear-button handler directly, so the log starts empty after
            // setup.
            Log.Instance.btClear_Click(null, null);
        }

        /// <summary>
        /// Runs a memory dump through the Config view.
        /// </summary>
        private void memoryDumpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").MemoryDump();
        }

       
        /// <summary>
        /// Forwards the Config page's build event to the status monitor.
        /// </summary>
        private void configPage_DisplayArmBuild(bool visible, string armBuild)
        {
            ucStatusMonitor.DisplayArmTestBuild(visible, armBuild);
        }

        /// <summary>
        /// Forwards Config page progress to the status monitor's progress display.
        /// </summary>
        private void configPage_ProgressUpDate(int value, string text)
        {
            ucStatusMonitor.UpdateProgress(value, text);
        }

        /// <summary>
        /// Lets the Config page pause or resume the status monitor.
        /// </summary>
        private void configPage_PauseStatusUpdate(bool status)
        {
            ucStatusMonitor.PauseMonitor = status;
        }

        /// <summary>
        /// Copies a receive-side RF LO value into the Config grid and into the transmit and
        /// observation results, but not back into the receive results that raised it.
        /// </summary>
        private void rxData_UpdateRFLO(string value)
        {
            ConfigPages configPages;
            configPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            // A DataGridView indexer takes the column first, so this is column 1, row 0.
            configPages.dgvFreqLO[1, 0].Value = value;
            DataTxPages dataTxPages;
            dataTxPages = (DataTxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data");
            DataTxResults dataTxResults;
            dataTxResults = dataTxPages.dataTxResults1;
            // The string is parsed with the en-US culture set at startup and scaled by 1e6, so
            // "2400.5" becomes 2400500000 in the Hz field. Non-numeric text throws
            // FormatException.
            dataTxResults.RFLOHz_value = (Convert.ToDouble(value) * 1e6);

            DataObsPages dataObsPages;
            dataObsPages = (DataObsPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data");
            DataObsResults dataObsResults;
            dataObsResults = dataObsPages.dataObsResults1;
            dataObsResults.RFLOHz_value = Convert.ToDouble(value) * 1e6;

        }

        /// <summary>
        /// Mirror of rxData_UpdateRFLO for the transmit side: it updates Config and the receive and
        /// observation results.
        /// </summary>
        private void txData_UpdateRFLO(string value)
        {
            ConfigPages configPages;
            configPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            configPages.dgvFreqLO[1, 0].Value = value;
            DataRxPages dataRxPages;
            dataRxPages = (DataRxPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data");
            DataRxResults dataRxResults;
            dataRxResults = dataRxPages.dataRxResults1;
            dataRxResults.RFLOHz_value = Convert.ToDouble(value) * 1e6;

            DataObsPages dataObsPages;
            dataObsPages = (DataObsPages)ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data");
            DataObsResults dataObsResults;
            dataObsResults = dataObsPages.dataObsResults1;
            dataObsResults.RFLOHz_value = Convert.ToDouble(value) * 1e6;
        }

        /// <summary>
        /// Loads a custom profile file through the Config view. On success it enables Clear; on
        /// failure it shows the error and disables Clear.
        /// </summary>
        private void talLoadCustomProfile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            // The filter pattern is *.*, so the dialog lists every file.
            ofd.Filter = "All files (*.txt)|*.*";
            ofd.Multiselect = false;
            ofd.Title = "Load Custom Profile";

            // All three plots stop before the dialog opens, even if the user then cancels.
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").StopPlotting(null);

            DialogResult res = ofd.ShowDialog();
            string fileToReadFrom = ofd.FileName;

            // The file name is used only when the dialog returns OK.
            if (res == DialogResult.OK)
            {
                try
                {
                    ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").CustomProfileSelect(fileToReadFrom);
                    talClearCustomProfile.Enabled = true;

                }
                catch (Exception ex)
                {
                    apiCalls.API_LogGUIException(ex);

                    MessageBox.Show(ex.Message, "Error Reading the Custom File", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    talClearCustomProfile.Enabled = false;

                    return;
                }
            }
        }

        /// <summary>
        /// Stops the plots, sets the menu back to allowing a load, and clears the custom profile
        /// through the Config view.
        /// </summary>
        private void talClearCustomProfile_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Receive Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("Transmit Data").StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data").StopPlotting(null);

            talLoadCustomProfile.Enabled = true;
            talClearCustomProfile.Enabled = false;
            ViewsMEFHandler.Instance.GetViewFromConfigViews("Config").CustomProfileClear();
        }

        #endregion
    }
}
