/*
 * Runs the main window of the evaluation tool. It builds one tab per view loaded through
 * ViewsMEFHandler, connects to and disconnects from the evaluation platform over TCP, and enables
 * or disables menus to match the link state. The constructor creates the CONFIG and
 * IRON_PYTHON_SCRIPT tabs. A successful BridgeConnectHandler adds the remaining views and calls
 * EnableGUI, which swaps the Connect item's Click handler for disconnectToolStripMenuItem_Click,
 * and disconnecting swaps it back. Each view lives in a Panel inside a TabPage recorded in
 * m_viewsTabs under its view name, and that same name fetches the view object from
 * ViewsMEFHandler.Instance. Switching tabs pauses and resumes the plotting views, and most menu
 * commands forward to methods on the Config view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Net.NetworkInformation;

using DorreRex;
using Telritix.LogWindow;
using Telritix.Generic;
using Telritix.Views;

using System.Net;
using System.Management;


namespace CIFR_Tool
{
    public partial class MainWindows : Form
    {
        /// <summary>
        /// Each view name serves three roles: it is the key in m_viewsTabs, the TabPage text
        /// compared in the tab handlers, and the lookup key passed to
        /// ViewsMEFHandler.Instance.GetViewFromLoadedViews. All three must match exactly.
        /// </summary>
        private const string RECIEVE_DATA  = "Receive Data";
        private const string TRANSMIT_DATA = "Transmit Data";
        private const string CONFIG = "Config";
        private const string IRON_PYTHON_SCRIPT = "Iron Python Script";
        private const string OBSRX_SNIFFER_DATA = "ObsRx Sniffer Data";
        private const string TDD_FDD_SWITCHING  = "TDD/FDD Switching";
        
        // For views/tabs in the main form
        private struct Views
        {
            /// <summary>
            /// The tab shown in tabMain for one view; its Text is the view name.
            /// </summary>
            public TabPage m_pages;
            /// <summary>
            /// Container the view's control is opened into; it is resized together with the view.
            /// </summary>
            public Panel m_panels;
        };

        /// <summary>
        /// Same shape as Disconnect(): no arguments and a bool result.
        /// </summary>
        private delegate bool DisconnectCallback();

        private string boardname = string.Empty;
        /// <summary>
        /// Shared log instance used for error logging and for the View Log Files menu. It is a
        /// different object from m_LogWindow.
        /// </summary>
        private Telritix.LogWindow.Log LogErrors = Telritix.LogWindow.Log.Instance;
        private List<String> fileName = new List<String>();
        private List<String> safeFileNames = new List<String>();

        /// <summary>
        /// Maps a view name to its tab and panel. Entries are added by AddToViewsList and never
        /// removed, even when the IronPython tab is taken out of tabMain.
        /// </summary>
        Dictionary<string, Views> m_viewsTabs;
        /// <summary>
        /// Null until the constructor assigns it. AddToViewsList only opens views when this is set.
        /// </summary>
        ViewsMEFHandler m_views;
        private Variables MykonosVariables             = Variables.Instance;
        private readonly AutoUpdate au;
        private ToolTip m_configPathToolTip             = new ToolTip();
        private OptionsWindowClass m_optionForm         = OptionsWindowClass.Instance;

        /// <summary>
        /// Name of the view most recently opened by AddToViewsList. It is closed before the next
        /// view is opened.
        /// </summary>
        private string m_currentView;
        /// <summary>
        /// Set to true near the end of the constructor and exposed through Initialized.
        /// </summary>
        private bool m_initalized;
        /// <summary>
        /// Log window toggled by logWindowToolStripMenuItem_Click, with m_showLogWindow tracking
        /// whether it is shown.
        /// </summary>
        private Telritix.LogWindow.Log m_LogWindow        = new Telritix.LogWindow.Log();
        private readonly ToolModeTest m_tm;
        /// <summary>
        /// True only after EnableGUI(ZynqStatus.Connected). Disconnecting clears it, and
        /// IsConnected and the tab-enabling logic read it.
        /// </summary>
        private bool Connected                      = false;
        /// <summary>
        /// Connected unlocks programming and memory dump. Available enables the Device menu without
        /// programming. Demo disables both.
        /// </summary>
        public enum ZynqStatus
        {
            Connected = 0,
            Demo,
            Available
        }
        private SolroVel.Shutdown closeWindow;

        private BackgroundWorker bgw;
        private ProgressBar pBar;
        private Form updateBox;
        private Label statusLabel;
        private string elfFile, lfile;
        public LanlaNex ZynqPlatform;
        /// <summary>
        /// Kept in fields so the WMI watcher and its scope stay referenced for the life of the
        /// form.
        /// </summary>
        private ManagementEventWatcher watcherRemove;
        private ManagementScope scope;

        /// <summary>
        /// Second connection flag. It is passed to the options form and cleared by Disconnect(),
        /// which leaves Connected unchanged.
        /// </summary>
        private bool m_connected;
        private string version;
        private bool m_showLogWindow;

        /// <summary>
        /// Builds the form, forces the en-US culture, starts device-removal monitoring on newer
        /// Windows, replaces the designer's Welcome tab with the CONFIG and IRON_PYTHON_SCRIPT
        /// tabs, and wires the status monitor to the API instance.
        /// </summary>
        public MainWindows()
        {
            // Read before the form is built; it is used only by the domain suffix test further
            // down.
            String domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;

            InitializeComponent();
            // Runs before any view is created, so number parsing and formatting in the views use
            // en-US rules from the start.
            SetCultureToUS();

            MykonosVariables.debug = false;
            m_viewsTabs = new Dictionary<string, Views>();

            // Allow acces to tools
            toolsToolStripMenuItem.Visible = true;
            optionsToolStripMenuItem.Visible = true;
            au = AutoUpdate.Instance;
            if (domain.EndsWith("vendor.example")) toolsToolStripMenuItem.Visible = true;
            // Both version strings hold this placeholder until a connect replaces them.
            // Disconnecting writes the same text back.
            GUIVersions.Instance.AppCmdSrvVersion = "No Connection\n";
            GUIVersions.Instance.AppFpgaVersion = "No Connection\n";
            // Applied once now, then registered on the options form so that later applies from
            // that dialog call the same method.
            ApplyToolConfig();
            m_optionForm.ApplyConfigDelegate = this.ApplyToolConfig;

            m_initalized = true;

            m_tm = ToolModeTest.Instance;

            //Start WMI 
            int OSMajorVerNumber = System.Environment.OSVersion.Version.Major;
            int OSMinVerNumber = System.Environment.OSVersion.Version.Minor;
            // Major and minor parts are tested separately, so the watcher starts only when both
            // limits hold. For example, 6.2 passes and 6.1 does not.
            if (OSMajorVerNumber >= 6 && OSMinVerNumber >= 2)
            {
                // EventType 3 selects the removal events of Win32_DeviceChangeEvent, which are
                // delivered to watcher_EventRemoved.
                WqlEventQuery queryRemove = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3");

                scope = new ManagementScope("root\\CIMV2");
                scope.Options.EnablePrivileges = true;
                watcherRemove = new ManagementEventWatcher(scope, queryRemove);
                watcherRemove.EventArrived += new EventArrivedEventHandler(this.watcher_EventRemoved);
                // From here on, events arrive on a watcher thread rather than the UI thread.
                watcherRemove.Start();
            }

            m_configPathToolTip.ToolTipTitle = "Full Path";

            // The splash form is closed once the heavy setup is done, just before the tabs are
            // built.
            SplashScreenClass.CloseForm();

            // Must be assigned before the loop below, because AddToViewsList skips opening any
            // view while m_views is null.
            m_views = ViewsMEFHandler.Instance;

            // Remove default tab
            tabMain.TabPages.RemoveAt(0);

            // CONFIG is added first so it sits at tab index 0, which tabMain_SelectedIndexChanged
            // and programToolStripMenuItem_Click rely on.
            string[] views = {CONFIG, IRON_PYTHON_SCRIPT};

            int tabIndex = 0;
            foreach (string s in views)
            {
                this.AddToViewsList(s, tabIndex, true);
                tabIndex += 1;
            }

            ucStatusMonitor.API = Trx_API.Instance;

            // Replaces the device name baked into the designer title with
            // GUIVersions.Instance.Device.
            this.Text = this.Text.Replace("AD9371", GUIVersions.Instance.Device);
        }

        /// <summary>
        /// Reports whether the constructor has reached the point where m_initalized is set.
        /// </summary>
        public bool Initialized
        {
            get { return this.m_initalized; }
        }

        /// <summary>
        /// Releases the views, stops the Rx and Tx plotting, then blocks until the view threads
        /// report in. Any exception ends the method silently.
        /// </summary>
        public void CleanUp()
        {
            //Clean up Gui stuff
            try
            {
                if (this.m_views != null)
                    this.m_views.CleanUp();

                ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).StopPlotting(null);
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).StopPlotting(null);
                // Spins on the calling thread without sleeping until the RECIEVE_DATA,
                // TRANSMIT_DATA and CONFIG views all return true from ThreadRunningStatus.
                while (!ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).ThreadRunningStatus() ||
                    !ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).ThreadRunningStatus()||
                    !ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).ThreadRunningStatus());
            }
            catch { }
        }

        /// <summary>
        /// Sets both the defaults for threads created later and the culture of the current thread,
        /// so "1.5" parses as one and a half on every thread.
        /// </summary>
        private static void SetCultureToUS()
        {
            CultureInfo ci = CultureInfo.CreateSpecificCulture("en-US");
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Creates a tab and panel for one view name, opens the view into the panel if
        /// ViewsMEFHandler has it, then resizes every known view to fit tabMain. The tabIndex
        /// argument is not read.
        /// </summary>
        private void AddToViewsList(string viewName, int tabIndex, bool enabled)
        {
            // A null name, a name already present, or one of the three excluded names returns
            // before anything is created. Repeated connects therefore never duplicate tabs.
            if (viewName == null)
                return;
            if (this.m_viewsTabs.ContainsKey(viewName))
                return;

            if (viewName == "DPD") return;
            if (viewName == "DPD2") return;
            if (viewName == "RegDumpPage") return;

            // Add a blank page for the selected view
            Views views = new Views();
            views.m_pages = new TabPage();
            views.m_panels = new Panel();
            views.m_pages.Text = viewName;
            // New tabs and panels take the Welcome page size, which the resize block below then
            // overrides for the views it knows about.
            views.m_pages.Size = this.tabPageWelcome.Size;
            views.m_panels.Size = this.tabPageWelcome.Size;
            // Registered in the dictionary before the page joins tabMain. Later handlers that look
            // views up by position depend on this insertion order.
            this.m_viewsTabs.Add(viewName, views);
            this.tabMain.TabPages.Add(views.m_pages);
            views.m_pages.SuspendLayout();
            views.m_pages.Controls.Add(views.m_panels);
            views.m_pages.ResumeLayout();
            // Tabs can be created disabled. Both callers shown pass true, and disconnect and
            // tab-switch logic turn them off later.
            views.m_pages.Enabled = enabled;

            // Try to load a GUI view
            if (this.m_views != null)
            {
                if (this.m_views.IsViewAvailable(viewName))
                {
                    // Closes the view opened last before opening this one. m_currentView changes
                    // only when OpenView succeeds.
                    if (this.m_currentView != null)
                        this.m_views.CloseView(this.m_currentView, false);
                    if (this.m_views.OpenView(viewName, this, this.CloseViewHandler, m_viewsTabs[viewName].m_panels))
                        this.m_currentView = viewName;

                    // When IronPython is off, the page is removed from tabMain but its dictionary
                    // entry stays. The name therefore still counts as present for later calls.
                    if (m_currentView == IRON_PYTHON_SCRIPT && !MykonosVariables.ironPython)
                    {
                        tabMain.TabPages.Remove(views.m_pages);                        
                        return;
                    }

                    // Resizes each known view and its panel to the full tabMain width and 25 px
                    // less than its height. With the designer size of 1021×493, this gives
                    // 1021×468.
                    try
                    {
                        // CONFIG is always added first, so its entry exists whenever a view is
                        // opened here.
                        m_viewsTabs[CONFIG].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        ConfigPages configPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
                        if (configPages != null)
                            configPages.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        if (MykonosVariables.ironPython)
                        {
                            m_viewsTabs[IRON_PYTHON_SCRIPT].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            UserControl ucIronPythonScript = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(IRON_PYTHON_SCRIPT);
                            if (ucIronPythonScript != null)
                                ucIronPythonScript.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        }
                        if (m_viewsTabs.ContainsKey(RECIEVE_DATA))
                        {
                            m_viewsTabs[RECIEVE_DATA].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            UserControl ucDisPlayData = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA);
                            if (ucDisPlayData != null)
                            {
                                ucDisPlayData.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            }
                        }
                        if (m_viewsTabs.ContainsKey(TRANSMIT_DATA))
                        {
                            m_viewsTabs[TRANSMIT_DATA].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            UserControl ucTxPage = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA);
                            if (ucTxPage != null)
                            {
                                ucTxPage.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            }
                        }
                        if (m_viewsTabs.ContainsKey(TDD_FDD_SWITCHING))
                        {
                            m_viewsTabs[TDD_FDD_SWITCHING].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            UserControl unTddSwiching = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(TDD_FDD_SWITCHING);
                            if (unTddSwiching != null)
                            {
                                unTddSwiching.Size = new Size(tabMain.Width, tabMain.Height - 25);
                                TDDSwitching myTddWindow = (TDDSwitching)unTddSwiching;
                                TDDSwitching test = (TDDSwitching)ViewsMEFHandler.Instance.GetViewFromLoadedViews(TDD_FDD_SWITCHING);
                                // Routes the TDD view's TramsmitStopped event to
                                // tddSwitching_TramsmitStopped, which presses Stop on the Tx view.
                                test.TramsmitStopped += new EventHandler(tddSwitching_TramsmitStopped);
                            }
                        }
                        if (m_viewsTabs.ContainsKey(OBSRX_SNIFFER_DATA))
                        {
                            m_viewsTabs[OBSRX_SNIFFER_DATA].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            UserControl ucDisPlayObsRxData = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA);
                            if (ucDisPlayObsRxData != null)
                            {
                                ucDisPlayObsRxData.Size = new Size(tabMain.Width, tabMain.Height - 25);
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        // Errors from the resize block are logged and printed without stopping the
                        // tab from being added.
                        LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
                        ExceptionPrint.PrintException(this.GetType().Name, MethodInfo.GetCurrentMethod().Name,
                            error.Message, false);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a tab for every name in m_views.ViewModeNames, in the order the handler lists them.
        /// Names already present are skipped by the overload.
        /// </summary>
        private void AddToViewsList()
        {
            // Only reports a null name list through ExceptionPrint; the loop below still runs.
            if ((this.m_views != null) && (this.m_views.ViewModeNames == null))
                ExceptionPrint.PrintError(this.GetType().Name, MethodInfo.GetCurrentMethod().Name,
                    "m_views.ViewModeNames == null", false);

            // Add the view names to the main form's tabs
            int tabIndex = 0;
            foreach (string s in this.m_views.ViewModeNames)
            {
                this.AddToViewsList(s, tabIndex, true);
                ++tabIndex;
            }
        }

        private void DisableViewTabs()
        {
        }

        /// <summary>
        /// Disconnects or reboots or shuts down the platform depending on which menu item was
        /// clicked, then resets every menu, tab and flag to the disconnected state and rewires the
        /// Connect item to BridgeConnectHandler.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LanlaNex client = LanlaNex.Instance;

            try
            {
                // Returning here still runs the finally block below, but the three state
                // assignments at the end of the method are skipped.
                if (sender == null)
                    return;

                // When a BackgroundWorker raises this event, there is no menu item to inspect, so
                // the remote command is skipped and only local state is reset.
                if (sender.ToString() != "System.ComponentModel.BackgroundWorker")
                {

                    ToolStripMenuItem tempMenuItem = (ToolStripMenuItem)sender;
                    string senderString = tempMenuItem.Name;

                    // Plotting threads are stopped before the remote command, so no view keeps
                    // reading from a link that is about to close.
                    this.CleanUp();

                    this.Cursor = Cursors.WaitCursor;

                    // Tested in this order, so "connectToolStripMenuItem" disconnects.
                    // "rebootZynqPlatformToolStripMenuItem" and
                    // "shutdownZynqPlatformToolStripMenuItem" contain no "connect" and reach the
                    // later branches.
                    if (senderString.Contains("connect"))
                    {
                        client.Disconnect();
                    }
                    else if (senderString.Contains("reboot"))
                    {

                        client.FpgaMykonos.rebootFpga();
                    }
                    else if (senderString.Contains("shutdown"))
                    {
                        client.FpgaMykonos.shutdownFpga();
                    }

                }
                // The log window is hidden and its flag cleared together, so the toggle handler
                // stays in step.
                m_LogWindow.Hide();
                m_showLogWindow = false;
                this.DisableViewTabs();
                ucStatusMonitor.IsPartConnected = false;
                programToolStripMenuItem.Enabled = false;
                deviceToolStripMenuItem.Enabled = false;
                toolsToolStripMenuItem.Enabled = false;
                saveGuiSetupToolStripMenuItem.Enabled = false;
                loadGuiSetupToolStripMenuItem.Enabled = false;
                updatePlatformFilesToolStripMenuItem.Enabled = false;
                createScriptToolStripMenuItem.Enabled = false;
                miLoadCustomProfile.Enabled = false;
                miClearCustomProfile.Enabled = false;
                Connected = false;
                // CONFIG is refreshed with null and its progress bar hidden. IronPython is
                // refreshed only when enabled. Every other tab is disabled.
                for (int i = 0; i < this.m_viewsTabs.Count; i++)
                {
                    Views views = this.m_viewsTabs.ElementAt(i).Value;
                    if (views.m_pages.Text == CONFIG)
                    {
                        ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).Update(null);
                        ConfigPages cp = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
                        cp.pbProgressbar.Visible = false;
                    }
                    else if (views.m_pages.Text == IRON_PYTHON_SCRIPT)
                    {
                        if (MykonosVariables.ironPython)
                            ViewsMEFHandler.Instance.GetViewFromLoadedViews(IRON_PYTHON_SCRIPT).Update(null);
                    }
                    else
                    {
                        views.m_pages.Enabled = false;
                        // Pauses the UI thread for half a second per disabled tab, so four such
                        // tabs add two seconds.
                        Thread.Sleep(500);
                    }
                }
                m_connected = false;
                GUIVersions.Instance.AppCmdSrvVersion = "No Connection\n";
                GUIVersions.Instance.AppFpgaVersion = "No Connection\n";
                updatePlatformFilesToolStripMenuItem.Enabled = false;
                connectToolStripMenuItem.Text = "Connect";
                // Removing a new delegate works because delegates compare equal by target and
                // method. Adding the connect handler back makes the next click reconnect.
                connectToolStripMenuItem.Click -= new EventHandler(disconnectToolStripMenuItem_Click);
                connectToolStripMenuItem.Click += new EventHandler(BridgeConnectHandler);
                this.Cursor = Cursors.Default;
            }
            catch
            {
                MessageBox.Show("Connection was Terminated by remote host", "Info");
                Connected = false;
                this.Cursor = Cursors.Default;
                connectToolStripMenuItem.Text = "Connect";
                connectToolStripMenuItem.Click -= new EventHandler(disconnectToolStripMenuItem_Click);
                connectToolStripMenuItem.Click += new EventHandler(BridgeConnectHandler);
            }
            finally
            {

                // Runs on every path, including the early null-sender return, so a link still open
                // is closed.
                if (client.hw.Connected)
                {
                    client.hw.Disconnect();
                }
                ucStatusMonitor.IsPartConnected = false;
            }
            // Publishes the final state to the API, the version store and the status monitor.
            // Connected is false on every path that gets here.
            MykonosAPI.Instance.IsBoardConnected = Connected;
            GUIVersions.Instance.IsConnected = Connected;
            ucStatusMonitor.IsPartConnected = Connected;
        }

        /// <summary>
        /// Passed to OpenView as the close callback. data must be the view name as a string; null
        /// is ignored.
        /// </summary>
        private void CloseViewHandler(object data)
        {
            if (data == null)
                return;

            string viewName = (string)data;
            if (this.m_views != null)
                this.m_views.CloseView(viewName, false);

            ucStatusMonitor.StatusMessage = "";
        }

        /// <summary>
        /// Connect to the Command Server
        /// </summary>
        public void BridgeConnectHandler(object sender, EventArgs e)
        {
            // A null sender returns before any connection attempt, leaving the UI unchanged.
            if (sender == null)
                return;
            bool statusCondition = true;
            // Each failure has its own Exception instance. The catch block tells them apart with
            // Equals, which for Exception compares references, so only these exact objects match.
            Exception portError = new Exception("Port Error");
            Exception ipError = new Exception("IP error");
            Exception zynqNotConnected = new Exception("Zynq Not connected");
            Exception cmdServerError = new Exception("CMD_SERVER not runnig");
            Exception siliconError = new Exception("Incorrect silicon");
            Exception wrongDaugter = new Exception("Wrong Daughter card");
            Exception daugterNotAttached = new Exception("Daughter card not attached");
            Exception badDllVersion = new Exception("Incorrect DLL Version");

            // Read again after the EEPROM read below. This first value is used only if an
            // exception arrives before that point.
            string productName = GUIVersions.Instance.PcbProductName;

            try
            {
                string ipAddress = ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).TCP_Address;
                int port = ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).PortNum;
                IPAddress IP;
                // An unparsable address fails before the port check, and an empty or null address
                // also fails here.
                if (!IPAddress.TryParse(ipAddress, out IP))
                    throw ipError;
                // Any port other than 55555 is rejected, even if the address is valid.
                if (port != 55555)
                    throw portError;
                // A single ping must succeed before any TCP connect is tried.
                if (!this.IsZinqConnected(IP))
                    throw zynqNotConnected;

                MykonosAPI client = MykonosAPI.Instance;
                Variables myVariables = Variables.Instance;

                // An open link is closed first, so each attempt starts from a fresh connection.
                if (client.hw.Connected)
                {
                    client.hw.Disconnect();
                }
                if (client.hw.Connect(ipAddress, port))
                {
                    client.IsBoardConnected = true;
                }
                else
                    throw zynqNotConnected;

				//Read eeprom on Eval board
                if(!GUIVersions.Instance.TryReadEvalBrdEprom())
                    throw cmdServerError;

                // An empty product name means no daughter card answered the EEPROM read.
                productName = GUIVersions.Instance.PcbProductName;
                ucStatusMonitor.UpdateProgress(150, "");
                if (productName == "")
                    throw daugterNotAttached;
                // The manufacturer read from the EEPROM must contain the expected vendor string,
                // otherwise the card is rejected.
                if (!GUIVersions.Instance.PcbManufacturer.Contains("Telritix Devices"))
                    throw wrongDaugter;

                // Check DLL version
                if (!GUIVersions.Instance.CheckDllVersion())
                {
                    // Board name and type are stored before throwing, so the GUI can still use
                    // them when it is enabled after a version mismatch.
                    myVariables.pcbName = productName;
                    myVariables.boardType = GUIVersions.Instance.PcbInternalName;

                    throw badDllVersion;
                }

                // Only a supported silicon revision reaches full Connected mode on the success
                // path.
                if (GUIVersions.Instance.IsSiliconSupported())
                    this.EnableGUI(ZynqStatus.Connected);
                else
                    throw siliconError;
            }
            catch (Exception error)
            {
                string message = error.Message;
                // Reference comparison selects the branch, and any exception that is not one of
                // the sentinels is rethrown unchanged.
                if (error.Equals(portError))
                {
                    MessageBox.Show("The Port number is incorrect.\n Please set it to 55555", message,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (error.Equals(ipError))
                {
                    MessageBox.Show("The IPAddress is incorrect.\n Please enter a valid IPAddress", message,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (error.Equals(zynqNotConnected))
                {
                    MessageBox.Show("The Zynq board is disconnected.\n Please check your network settings and reboot the platform", message,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // An unreachable platform still unlocks the GUI in Demo mode, so configuration
                    // can be done offline.
                    this.EnableGUI(ZynqStatus.Demo);
                }
                else if (error.Equals(cmdServerError))
                {
                    // This is the only branch that clears statusCondition, so no views are added
                    // after a command-server failure.
                    statusCondition = false;
                    PlatformFiles platform = new PlatformFiles(this);
                    ucStatusMonitor.UpdateProgress(0, "");
                    ucStatusMonitor.Invalidate();
                    ucStatusMonitor.UpdateProgress(10, "Verifying SD Card");
                    ucStatusMonitor.Invalidate();
                    // The returned code selects the status text. Codes 0 and any unknown value ask
                    // for an SD card update, 1 reports a busy server, and 2 asks for a reboot.
                    byte inData = platform.CheckCommandServer(ucStatusMonitor);
                    switch (inData)
                    {
                        case 0:
                            ucStatusMonitor.UpdateProgress(100, "Please update SD card");
                            break;
                        case 1:
                            ucStatusMonitor.UpdateProgress(100, "Command Server busy");
                            break;
                        case 2:
                            ucStatusMonitor.UpdateProgress(100, "Please reboot Zynq");
                            break;
                        default:
                            ucStatusMonitor.UpdateProgress(100, "Please update SD card");
                            break;
                    }
                }
                else if (error.Equals(siliconError))
                {
                    MessageBox.Show("Incorrect Silicon Rev On DaughterBoard.\nPlease upgrade your daughterCard.", message,
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.EnableGUI(ZynqStatus.Demo);
                }
                else if (error.Equals(wrongDaugter))
                {
                    MessageBox.Show("Non Northwind Daughter Card Detected.\n Please replace your Daughter card with a Northwind Daughter Card",message,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (error.Equals(daugterNotAttached))
                {
                    MessageBox.Show("Daughter board is not attached.\n Please attach the daughter Card and reboot the platform", message,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (error.Equals(badDllVersion))
                {
                    string strMsg = "This version of the GUI (" + GUIVersions.Instance.AppVerMajor + ") does not work with the installed FPGA image/cmd_server.\n";
                    strMsg += "To update the FPGA image, click Device->Update->Platform Files";

                    MessageBox.Show(strMsg, message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // In debug mode a version mismatch still allows full Connected mode; otherwise
                    // the Device menu stays available for updating the platform files.
                    if (GUIVersions.IsDebugMode())
                        this.EnableGUI(ZynqStatus.Connected);
					else
						this.EnableGUI(ZynqStatus.Available);
                }
                else
                    throw;
            }

            // Runs after every handled outcome. It adds views and refreshes CONFIG unless the
            // command-server branch ran, then hooks progress reporting.
            try
            {
                ConfigPages configBoard = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);

                if (statusCondition)
                {
                    m_views = ViewsMEFHandler.Instance;

                    // Adds the remaining views now that the handler is loaded. Names created by
                    // the constructor are skipped.
                    AddToViewsList();
                    for (int i = 0; i < this.m_viewsTabs.Count; i++)
                    {
                        Views views = this.m_viewsTabs.ElementAt(i).Value;
                        if (views.m_pages.Text == CONFIG)
                        {
                            ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).Update(sender);
                            ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).MoveView(0, 0);
                        }
                    }
                    // Keeps everything after the first six characters of the current title and
                    // prefixes the device name. A title starting with a six-character device name
                    // thus has that name replaced.
                    this.Text = GUIVersions.Instance.Device + this.Text.Substring(6);
                }
                // Progress events from the Config view drive the status monitor through
                // configPage_ProgressUpDate.
                configBoard.ProgressUpDate += configPage_ProgressUpDate;

                // ACG controls are refreshed only when EnableGUI reached Connected mode.
                if(this.IsConnected)
                    configBoard.UpdateACGControls();
            }
            catch (Exception error)
            {
                string message = error.Message;

                // Failures while adding or refreshing views are only shown to the user and are not
                // rethrown.
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets the title from the product name read from the board EEPROM.
        /// </summary>
        public void SetWinName()
        {
            string device = GUIVersions.Instance.PcbProductName;

            // The two six-character names ending in a two-character suffix become "AD" plus their
            // first four characters. The four listed full names are kept as read, and any other
            // value falls back to the default device name.
            switch (Telritix.Generic.GUIVersions.Instance.PcbProductName)
            {
                case "9371R3":
                    device = "AD" + Telritix.Generic.GUIVersions.Instance.PcbProductName.Substring(0, 4);
                    break;
                case "9373R3":
                    device = "AD" + Telritix.Generic.GUIVersions.Instance.PcbProductName.Substring(0, 4);
                    break;
                case "AD9371":
                    break;
                case "AD9373":
                    break;
                case "AD9370":
                    break;
                case "AD9375":
                    break;
                default:
                    device = "AD9371";
                    break;
            }
            this.Text = device + " Transceiver Evaluation Software";
        }
        /// <summary>
        /// Sends one ICMP echo and reports whether it succeeded, with a wait cursor shown while it
        /// runs.
        /// </summary>
        private bool IsZinqConnected(IPAddress IPAddress)
        {
            this.Cursor = Cursors.WaitCursor;
            Ping pingSender = new Ping();

            PingReply reply = pingSender.Send(IPAddress);
            bool test = (reply.Status == IPStatus.Success);

            this.Cursor = Cursors.Default;

            return test;
        }

        /// <summary>
        /// Unlocks the menus shared by every mode, then sets the mode-specific items. For Connected
        /// it rewires the Connect item to disconnect. Finally it reloads the profile list and
        /// attaches tracking-calibration data to the status monitor.
        /// </summary>
        public void EnableGUI(ZynqStatus status)
        {
            // Resets the calibration status display on the Config view before the new mode takes
            // effect.
            ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).ClementeCalibrationStatusUpdateView(0);
            MykonosVariables.pcbName = GUIVersions.Instance.PcbProductName;
            MykonosVariables.boardType = GUIVersions.Instance.PcbInternalName;

            // These items are enabled for every status, including Demo.
            toolsToolStripMenuItem.Enabled = true;
            saveGuiSetupToolStripMenuItem.Enabled = true;
            loadGuiSetupToolStripMenuItem.Enabled = true;
            updatePlatformFilesToolStripMenuItem.Enabled = true;
            createScriptToolStripMenuItem.Enabled = true;
            miLoadCustomProfile.Enabled = true;
            miClearCustomProfile.Enabled = true;
            deviceToolStripMenuItem.Enabled = true;
            switch (status)
            {
                // Only this case sets Connected and m_connected and swaps the Connect item's
                // handler, so only a full connection turns Connect into Disconnect.
                case ZynqStatus.Connected:
                    memoryDumpToolStripMenuItem.Enabled = true;
                    m_connected = true;
                    deviceToolStripMenuItem.Enabled = true;
                    memoryDumpToolStripMenuItem.Enabled = true;
                    programToolStripMenuItem.Enabled = true;

                    connectToolStripMenuItem.Text = "Disconnect";
                    connectToolStripMenuItem.Click -= new EventHandler(BridgeConnectHandler);
                    connectToolStripMenuItem.Click += new EventHandler(disconnectToolStripMenuItem_Click);
                    ucStatusMonitor.IsPartConnected = true;
                    Connected = true;
                    break;

                // The Device menu stays usable so platform files can be updated, while programming
                // and memory dump stay off.
                case ZynqStatus.Available:
                    deviceToolStripMenuItem.Enabled = true;
                    memoryDumpToolStripMenuItem.Enabled = false;
                    programToolStripMenuItem.Enabled = false;
                    ucStatusMonitor.IsPartConnected = false;
                    break;
                // Demo keeps file and tool menus but disables the Device menu, programming and
                // memory dump.
                case ZynqStatus.Demo:
                    deviceToolStripMenuItem.Enabled = false;
                    memoryDumpToolStripMenuItem.Enabled = false;
                    programToolStripMenuItem.Enabled = false;
                    ucStatusMonitor.IsPartConnected = false;
                    break;
            }

            this.Cursor = Cursors.Default;

            // The profiles are loaded, initialised, then loaded again, with TrackingCals handed to
            // the status monitor in between.
            ConfigPages configPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
            configPages.ucProfile.LoadProfiles();
            ucStatusMonitor.TrackingCals = configPages.ucTrackingCals;
            configPages.ucProfile.InitProfiles();
            configPages.ucProfile.LoadProfiles();
        }

        /// <summary>
        /// Exposes the Connected flag, not m_connected.
        /// </summary>
        public bool IsConnected
        {
            get { return Connected; }
        }

        /// <summary>
        /// Calls the closing logic directly with null arguments. The cancel branch checks for a
        /// null e before setting Cancel, so Exit cannot be cancelled through e.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.MainWindows_FormClosing(null, null);
        }

        /// <summary>
        /// Saves settings, asks the user how to close when the platform answers a version query,
        /// and optionally shuts the platform down before the GUI exits. CleanUp runs at the end
        /// unless the user cancelled.
        /// </summary>
        private void MainWindows_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Moves the plotting views to the origin; errors are ignored, since some views may
                // not exist.
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).MoveView(0, 0);
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).MoveView(0, 0);
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).MoveView(0, 0);
            }
            catch { }
            // User options are saved before any remote call, so they survive a failure in the
            // shutdown dialog.
            SolroVel.Properties.Options.Default.Save();

            LanlaNex client = LanlaNex.Instance;
            bool shutDown = false;
            try
            {
                // A non-empty version shows the Shutdown dialog. An empty one exits immediately,
                // and an exception skips both and closes without shutting down.
                version = client.version();
                if (version != "")
                {
                    closeWindow = new SolroVel.Shutdown();
                    closeWindow.ShowDialog();

                    // Cancel keeps the form open only when a real closing event is supplied; from
                    // the Exit menu, e is null.
                    if (closeWindow.cancel)
                    {
                        if (e != null)
                            e.Cancel = true; //retain GUI
                        closeWindow.Close();
                        return;
                    }
                    else if (closeWindow.switchOff)
                    {
                        // Only this choice leads to the platform shutdown below.
                        shutDown = closeWindow.switchOff;
                        closeWindow.Close();
                    }
                    else if (closeWindow.switchOffGui)
                    {
                        // Closes only the GUI and leaves the platform running.
                        this.CleanUp();
                        Application.ExitThread();
                    }
                }
                else
                {
                    shutDown = false;
                    Application.ExitThread();
                }
            }
            catch
            {
                // A failed version query never triggers a remote shutdown.
                shutDown = false;
            }
            if (shutDown)
            {
                try
                {
                    // After sending shutdown, the code keeps reconnecting until a connect attempt
                    // leaves the link closed. This is taken as the sign that the platform has gone
                    // down.
                    client.FpgaMykonos.shutdownFpga();
                    string ipaddress = ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).TCP_Address;
                    int port = ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).PortNum;
                    do
                    {
                        client.hw.Connect(ipaddress, port);
                    } while (client.hw.Connected);
                    this.CleanUp();
                    Application.ExitThread();
                }
                catch
                {

                }
            }
            // Runs on every path except cancel, even after CleanUp was already called above;
            // CleanUp ignores its own errors.
            this.CleanUp();
        }

        /// <summary>
        /// Shown modeless, so several About boxes can be open at once.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.Show();
        }

        /// <summary>
        /// Resets the UI to the disconnected state without closing the TCP link. It clears
        /// m_connected but leaves Connected and the Connect item's handler as they are, and it
        /// always returns true.
        /// </summary>
        public bool Disconnect()
        {
            Cursor.Current = Cursors.WaitCursor;
            ucStatusMonitor.IsPartConnected = false;
            rebootZynqPlatformToolStripMenuItem.Enabled = false;
            shutdownZynqPlatformToolStripMenuItem.Enabled = false;
            updatePlatformFilesToolStripMenuItem.Enabled = false;
            this.CleanUp();
            // Sends Escape to the active window and waits until it has been processed.
            System.Windows.Forms.SendKeys.SendWait("{ESC}");
            for (int i = 0; i < this.m_viewsTabs.Count; i++)
            {
                Views views = this.m_viewsTabs.ElementAt(i).Value;
                if (views.m_pages.Text == CONFIG)
                {
                    ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).Update(null);
                }
                else
                {
                    views.m_pages.Enabled = false;
                }
            }
            m_configPathToolTip.ToolTipTitle = "Full Path";
            m_connected = false;
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Called by the WMI watcher on its own thread, so any UI work added here must be
        /// marshalled to the UI thread with Invoke.
        /// </summary>
        private void watcher_EventRemoved(object sender, EventArrivedEventArgs e)
        {
        }

        /// <summary>
        /// The options form receives m_connected, so after Disconnect() it sees the board as
        /// disconnected even if Connected is still set.
        /// </summary>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_optionForm.isBoardConnected = m_connected;
            m_optionForm.Open(this);
        }

        /// <summary>
        /// Brings the main window to the front once it loads after the splash form.
        /// </summary>
        private void MainWindows_Load(object sender, System.EventArgs e)
        {
            this.Activate();
        }

        /// <summary>
        /// Registered with the options form in the constructor and called once there.
        /// </summary>
        private void ApplyToolConfig()
        {
        }

        /// <summary>
        /// Shows or hides m_LogWindow on each call, with m_showLogWindow as the current state.
        /// </summary>
        private void logWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!m_showLogWindow)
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
        /// Blocks switching to a data tab whose channels are not enabled on the Config view, and
        /// shows the reason.
        /// </summary>
        private void tabMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            string error = string.Empty;
            // A null TabPage is allowed through with no message.
            if (e.TabPage != null)
            {
                ConfigPages configPage = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);

                // Starts from allowing the switch; each data tab whose channel check fails cancels
                // it and sets the message.
                e.Cancel = false;
                if (e.TabPage.Text == RECIEVE_DATA && !configPage.IsRXChannelSelected())
                {
                    e.Cancel = true;
                    error = "Rx Channels not enabled";
                }

                if (e.TabPage.Text == TRANSMIT_DATA && !configPage.IsTXChannelSelected())
                {
                    e.Cancel = true;
                    error = "Tx Channels not enabled";
                }

                if (e.TabPage.Text == OBSRX_SNIFFER_DATA && !configPage.IsObsChannelSelected())
                {
                    e.Cancel = true;
                    error = "Obs Channel not enabled";
                }
            }
            if (error != string.Empty)
            {
                MessageBox.Show(error, "Error", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Pauses every plotting view except the one selected, refreshes frequency information, and
        /// enables the selected data tab only if the device is programmed and connected.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when tabMain has no pages.
            if (tabMain.SelectedIndex < 0)
                return;
            ViewsMEFHandler.Instance.m_CurrentViewInfo = tabMain.TabPages[tabMain.SelectedIndex].Text;
            // Index 0 is the Config tab, because the constructor adds CONFIG first after removing
            // the Welcome page.
            if (tabMain.SelectedIndex == 0)
            {
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG).UpdateFrequencyInfo_AllViews();
            }
            if (tabMain.SelectedTab.Text == RECIEVE_DATA)
            {
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).ResumePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).UpdateFrequencyInfo_AllViews();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).PausePlotting();
                // The tab is taken by its position in m_viewsTabs rather than by name. This
                // matches only when the Rx view was the third entry added.
                Views tempView = m_viewsTabs.Values.ElementAt<Views>(2);
                // Unprogrammed disables the tab. Programmed and connected enables it. Programmed
                // but disconnected leaves it as it was.
                if (!MykonosVariables.deviceProgrammed)
                {
                    tempView.m_pages.Enabled = false;
                }
                if (MykonosVariables.deviceProgrammed && Connected)
                {
                    tempView.m_pages.Enabled = true;
                }
            }
            else if (tabMain.SelectedTab.Text == TRANSMIT_DATA)
            {
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).ResumePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).UpdateFrequencyInfo_AllViews();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).PausePlotting();
                Views tempView = m_viewsTabs.Values.ElementAt<Views>(3);
                if (!MykonosVariables.deviceProgrammed)
                {
                    tempView.m_pages.Enabled = false;
                }
                if (MykonosVariables.deviceProgrammed && Connected)
                {
                    tempView.m_pages.Enabled = true;
                }
            }
            else if (tabMain.SelectedTab.Text == OBSRX_SNIFFER_DATA)
            {
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).UpdateFrequencyInfo_AllViews();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).ResumePlotting();
                Views tempView = m_viewsTabs.Values.ElementAt<Views>(4);
                if (!MykonosVariables.deviceProgrammed)
                {
                    tempView.m_pages.Enabled = false;
                }
                if (MykonosVariables.deviceProgrammed && Connected)
                {
                    tempView.m_pages.Enabled = true;
                }
            }
            else if (tabMain.SelectedTab.Text == TDD_FDD_SWITCHING)
            {
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).PausePlotting();
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).PausePlotting();
                Views tempView = m_viewsTabs.Values.ElementAt<Views>(0);
                tempView = m_viewsTabs.Values.ElementAt<Views>(5);
                if (!MykonosVariables.deviceProgrammed)
                {
                    tempView.m_pages.Enabled = false;
                }
                if (MykonosVariables.deviceProgrammed && Connected)
                {
                    tempView.m_pages.Enabled = true;
                }
            }
            else
            {
                // For any other tab, the Rx settings are saved under "OtherView" and all plotting
                // is paused. Errors, such as a missing view, are ignored.
                try
                {
                    ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).Save("OtherView");
                    ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).PausePlotting();
                    ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).PausePlotting();
                    ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).PausePlotting();
                }
                catch { }
            }
            // Checked after the chain above, so the IronPython view is refreshed in addition to
            // the pausing done in the else branch.
            if (tabMain.SelectedTab.Text == IRON_PYTHON_SCRIPT)
            {
                ViewsMEFHandler.Instance.GetViewFromLoadedViews(IRON_PYTHON_SCRIPT).Update(null);
            }
        }

        /// <summary>
        /// Keeps every known panel and view at the tabMain width and 25 px less than its height
        /// when the tab control changes size.
        /// </summary>
        private void tabMain_Resize(object sender, EventArgs e)
        {
            try
            {
                // The designer attaches this handler before the constructor creates m_viewsTabs,
                // so an early resize finds it null.
                if (m_viewsTabs != null)
                {
                    // Without a CONFIG entry, the indexer throws and the error is only logged,
                    // skipping the other views.
                    this.m_viewsTabs[CONFIG].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                    UserControl ucConfigPages = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
                    if (ucConfigPages != null)
                        ucConfigPages.Size = new Size(tabMain.Width, tabMain.Height - 25);
                    if (this.m_viewsTabs.ContainsKey(RECIEVE_DATA))
                    {
                        this.m_viewsTabs[RECIEVE_DATA].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        UserControl ucDisPlayData = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA);
                        if (ucDisPlayData != null)
                        {
                            ucDisPlayData.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        }
                    }
                    if (this.m_viewsTabs.ContainsKey(TRANSMIT_DATA))
                    {
                        this.m_viewsTabs[TRANSMIT_DATA].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        UserControl ucTxPage = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA);
                        if (ucTxPage != null)
                        {
                            ucTxPage.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        }
                    }
                    if (this.m_viewsTabs.ContainsKey(TDD_FDD_SWITCHING))
                    {
                        this.m_viewsTabs[TDD_FDD_SWITCHING].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        UserControl unTddSwiching = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(TDD_FDD_SWITCHING);
                        if (unTddSwiching != null)
                        {
                            unTddSwiching.Size = new Size(tabMain.Width, tabMain.Height - 25);

                        }
                    }
                    if (MykonosVariables.ironPython)
                    {
                        m_viewsTabs[IRON_PYTHON_SCRIPT].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        UserControl ucIronPythonScript = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(IRON_PYTHON_SCRIPT);
                        if (ucIronPythonScript != null)
                            ucIronPythonScript.Size = new Size(tabMain.Width, tabMain.Height - 25);
                    }
                    if (this.m_viewsTabs.ContainsKey(OBSRX_SNIFFER_DATA))
                    {
                        this.m_viewsTabs[OBSRX_SNIFFER_DATA].m_panels.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        UserControl ucDisPlayObsRxData = (UserControl)ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA);
                        if (ucDisPlayObsRxData != null)
                        {
                            ucDisPlayObsRxData.Size = new Size(tabMain.Width, tabMain.Height - 25);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                LogErrors.LogErrorMessage(error.Message, error.StackTrace, error.TargetSite.Name);
            }
        }

        /// <summary>
        /// Stops the Tx view, through its Stop button handler, when the TDD view reports that
        /// transmission stopped.
        /// </summary>
        void tddSwitching_TramsmitStopped(object sender, EventArgs e)
        {
            string tabName = TRANSMIT_DATA;

            DataTxPages tempTxView = (DataTxPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(tabName);
            tempTxView.toolStripStop_Click(null, null);
        }

        private void commandServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void fPGAImageToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reboots through the disconnect handler, which recognises "reboot" in the sender's name,
        /// then marks the device as unprogrammed.
        /// </summary>
        protected void rebootZynqPlatformToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            disconnectToolStripMenuItem_Click(sender, e);
            MykonosVariables.deviceProgrammed = false;

            // Shown after the reboot command and the local reset have finished.
            MessageBox.Show("Rebooting Platform", "Info", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
        }


        /// <summary>
        /// Shuts down through the disconnect handler, which recognises "shutdown" in the sender's
        /// name, then marks the device as unprogrammed.
        /// </summary>
        public void shutdownZynqPlatformToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            disconnectToolStripMenuItem_Click(sender, e);

            // A ToolStripMenuItem's ToString returns its Text, so the power-off hint appears only
            // when the sender's text is exactly "Shutdown Zynq Platform".
            if (sender.ToString() == "Shutdown Zynq Platform")
                MessageBox.Show("When Platform GPIO Leds are flashing\n it is save to turn off Platform power", "Info", MessageBoxButtons.OK,
                                     MessageBoxIcon.Information);

            MykonosVariables.deviceProgrammed = false;
        }

        private void gUIToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void fPGAIMageToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void commandServerToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void gUIToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void CmdServerFTP_Click(object sender, EventArgs e)
        {
        }

        private void FPGAImageFTP_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Bound to Device, Update, Platform Files. It stops all plotting and pauses the status
        /// monitor while PlatformFiles updates the board.
        /// </summary>
        private void desktopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).StopPlotting(null);
            // Paused so the monitor does not poll the board during the update; it resumes only
            // after UpdatePlatformFiles returns.
            ucStatusMonitor.PauseMonitor = true;
            PlatformFiles platform = new PlatformFiles(this); 
            platform.UpdatePlatformFiles();
            ucStatusMonitor.PauseMonitor = false;
        }

        /// <summary>
        /// Stops all plotting, then asks AutoUpdate to check for a newer version, passing false.
        /// </summary>
        private void fTPSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA).StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA).StopPlotting(null);
            ViewsMEFHandler.Instance.GetViewFromLoadedViews(OBSRX_SNIFFER_DATA).StopPlotting(null);
            au.checkForUpdate(false);
        }

        /// <summary>
        /// Opens the quick-start PDF in Acrobat Reader. The menu item is hidden in the designer.
        /// </summary>
        private void quickStartGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {           
            // Resolved against the current working directory, unlike the help files, which use
            // Application.StartupPath. Launching from another folder changes which file is found.
            string helpFile    = Directory.GetCurrentDirectory() + "\\Resources\\AD9370 Quick Start Guide.pdf";
            Process pdfHelp = new Process();
            pdfHelp.StartInfo.FileName  = "AcroRd32.exe";
            pdfHelp.StartInfo.Arguments = "\"" + helpFile + "\"";
            pdfHelp.Start();        
        }

        /// <summary>
        /// Opens the API help file in the HTML Help viewer. The path is quoted so spaces in the
        /// install folder survive.
        /// </summary>
        private void helpFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string mykonosAPIHelp = Application.StartupPath + "\\Resources\\mykonos.chm";
            Process mykonosAPIHelpProcess = new Process();
            mykonosAPIHelpProcess.StartInfo.FileName = "hh.exe";
            mykonosAPIHelpProcess.StartInfo.Arguments = "\"" + mykonosAPIHelp + "\"";
            mykonosAPIHelpProcess.Start();          
        }

        /// <summary>
        /// Copies the current version statement into the shared log before showing it.
        /// </summary>
        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogErrors.VersionStmt = GUIVersions.Instance.VersionStmt;
            LogErrors.Show();
        }

        private void dLLHelpFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string mykonosAPIHelp = Application.StartupPath + "\\Resources\\Mykonos_TCPIP_Client_Library.chm";
            Process mykonosAPIHelpProcess = new Process();
            mykonosAPIHelpProcess.StartInfo.FileName = "hh.exe";
            mykonosAPIHelpProcess.StartInfo.Arguments = "\"" + mykonosAPIHelp + "\"";
            mykonosAPIHelpProcess.Start();         
            
        }

        /// <summary>
        /// Disables Program while the Python script is generated, then restores its previous
        /// Enabled state rather than forcing it on.
        /// </summary>
        private void pythonScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool temp = programToolStripMenuItem.Enabled;
            programToolStripMenuItem.Enabled = false;
            ConfigPages configPage = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
            configPage.btnCreateScript_Click(sender, e);
            programToolStripMenuItem.Enabled = temp;

        }

        /// <summary>
        /// Same guard as the Python item, around C data-structure generation.
        /// </summary>
        private void cScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool temp = programToolStripMenuItem.Enabled;
            programToolStripMenuItem.Enabled = false;
            ConfigPages configPage = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
            configPage.btDataStructure_Click(sender, e);
            programToolStripMenuItem.Enabled = temp;
        }

        /// <summary>
        /// Locks the main menus, checks the Rx, Tx and Obs JESD settings in that order, programs
        /// the device if all pass, and otherwise jumps to the JESD page of the Config view.
        /// </summary>
        private void programToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ucStatusMonitor.PauseMonitor = true;
            programToolStripMenuItem.Enabled = false;
            connectToolStripMenuItem.Enabled = false;
            deviceToolStripMenuItem.Enabled = false;
            fileToolStripMenuItem.Enabled = false;
            toolsToolStripMenuItem.Enabled = false;            
            bool check = true;
            //program Board
            ConfigPages configPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
            // The first failing check stops the rest, so only one JESD block reports per click.
            if (check)
                check = configPages.ucJesdConfigRx.Jesd204bCheckParameters();
            if (check)
                check = configPages.ucJesdConfigTx.Jesd204bCheckParameters();
            if (check)
                check = configPages.ucJesdConfigObs.Jesd204bCheckParameters();
            if (check)
                configPages.btnProgram_Click(sender, e);
            else
            {
                tabMain.SelectedIndex = 0;
                configPages.tcConfig.SelectTab("JESD");
            }
            // Menus are re-enabled whatever the outcome, including items that were disabled before
            // the click.
            programToolStripMenuItem.Enabled = true;
            connectToolStripMenuItem.Enabled = true;
            deviceToolStripMenuItem.Enabled  = true;
            fileToolStripMenuItem.Enabled    = true;
            toolsToolStripMenuItem.Enabled   = true;
            ucStatusMonitor.PauseMonitor = false;
            // Selecting tab 0 and then the original tab re-runs SelectedIndexChanged, so data tabs
            // pick up the new programmed state. If the original tab is already 0, no event fires.
            int temp = tabMain.SelectedIndex;
            tabMain.SelectedIndex = 0;
            tabMain.SelectedIndex = temp;
        }

        /// <summary>
        /// Relays progress from the Config view to the status monitor.
        /// </summary>
        private void configPage_ProgressUpDate(int value, string text)
        {
            ucStatusMonitor.UpdateProgress(value, text);
        }

        /// <summary>
        /// Saves the Config setup through its own dialog, then the Rx view setup.
        /// </summary>
        private void saveGuiSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigPages tempConfigView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
            tempConfigView.btnSaveSetup_Click(sender, e);

            DataTxPages tempTxView = (DataTxPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA);

            UserCntlDataRxPage tempRxView = (UserCntlDataRxPage)ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA);
            tempRxView.btnSaveSetup_Click(null, null);          
        }

        /// <summary>
        /// Loads the Config setup, then the Rx view setup, in the same order as saving.
        /// </summary>
        private void loadGuiSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigPages tempConfigView = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
            tempConfigView.btnLoadSetup_Click(sender, e);

            DataTxPages tempTxView = (DataTxPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(TRANSMIT_DATA);

            UserCntlDataRxPage tempRxView = (UserCntlDataRxPage)ViewsMEFHandler.Instance.GetViewFromLoadedViews(RECIEVE_DATA);
            tempRxView.btnLoadSetup_Click(null, null);
        }

        /// <summary>
        /// Pauses the status monitor while the Config view performs the memory dump.
        /// </summary>
        private void memoryDumpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ucStatusMonitor.PauseMonitor = true;
            ConfigPages configPages = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);
            configPages.btMemDump_Click(sender, e);
            ucStatusMonitor.PauseMonitor = false;

        }

        /// <summary>
        /// Lets the user choose a custom profile file, loads it into the profile control, then
        /// reloads the Obs sniffer channel list and the clock settings.
        /// </summary>
        private void miLoadCustomProfile_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            // The pattern after the bar is *.*, so every file is listed whatever the label says.
            file.Filter = "All files (*.txt)|*.*";
            file.Multiselect = false;
            file.Title = "Load Custom Profile";
            DialogResult result = file.ShowDialog();

            // Read before the result check. It is empty when the dialog is cancelled and is used
            // only when OK is returned.
            string fileName = file.FileName;

            if (result == DialogResult.OK)
            {
                try
                {
                    ConfigPages configPage = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);

                    configPage.ucProfile.LoadCustomProfiles(fileName);
                    configPage.ReLoadObsSnfChanls();
                    configPage.ReLoadAd9528();
                }
                catch (Exception error)
                {
                    // Shows the inner exception's message as well when there is one, since the
                    // outer message alone may not name the cause.
                    MessageBox.Show(error.Message + "\n" + (error.InnerException != null ? error.InnerException.Message : ""), "Error Reading the Custom File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Clears the custom profiles and reloads the Obs sniffer channel list, without the clock
        /// reload done after loading.
        /// </summary>
        private void miClearCustomProfile_Click(object sender, EventArgs e)
        {
            ConfigPages configPage = (ConfigPages)ViewsMEFHandler.Instance.GetViewFromLoadedViews(CONFIG);

            configPage.ucProfile.ClearCustomProfiles();
            configPage.ReLoadObsSnfChanls();
        }

        /// <summary>
        /// Opens the logo's web link with the shell's default handler.
        /// </summary>
        private void pbxRadioVerse_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/radioverse");
        }

        /// <summary>
        /// Hand cursor over the logo, reset to the default on leave, to show that it can be
        /// clicked.
        /// </summary>
        private void pictureBox2_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox2.Cursor = Cursors.Hand;
        }

        private void pictureBox2_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox2.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Restarts the command server through PlatformFiles, showing progress at 50 and then 100
        /// with the outcome text.
        /// </summary>
        private void restartZynqServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlatformFiles platform = new PlatformFiles(this);
            ucStatusMonitor.UpdateProgress(0, "");
            ucStatusMonitor.Invalidate();
            ucStatusMonitor.UpdateProgress(0, "");
            ucStatusMonitor.Invalidate();
            ucStatusMonitor.UpdateProgress(50, "Restarting Command Server");
            if (platform.RestartCommandServer())
            {
                ucStatusMonitor.UpdateProgress(100, "Please Connect");
            }
            else
            {
                ucStatusMonitor.UpdateProgress(100, "Connection Problem");
            }
        }
    }
}
