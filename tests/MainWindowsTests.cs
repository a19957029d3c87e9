/*
 * Builds the application's main window as Program.Main does and drives it through menu items and
 * private handlers, in the declaration order InOrder enforces. The first constructor call hooks
 * assembly loads to Program.ShowAssemblies, starts the splash thread and runs MainWindows on an
 * STA thread of its own; later instances only keep the fixture, so every test shares win and
 * whatever earlier tests left: connection, programmed device, LO values and files. Work on
 * controls goes through OnUi, and modal dialogs are answered through Ui.Answer before the click
 * that opens them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CIFR_Tool;
using DorreRex;
using IronPythonWindow;
using Telritix.Generic;
using Telritix.Views;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using static Tests.Ui;

namespace Tests
{
    /// <summary>
    /// The main window as Program.Main builds it (splash thread fed by its assembly loads, then MainWindows on an STA thread), driven
    /// through its menu handlers in the order a user works: start, connect, program, the data tabs, … exit.
    /// tests/run runs this class in its own process: the views are the program's, not other tests'.
    /// </summary>
    [Collection("board")]
    [TestCaseOrderer("Tests.InOrder", "Tests")]
    public class MainWindowsTests
    {
        /// <summary>
        /// Static because xUnit makes a new class instance per test, while the window and its
        /// thread must outlive each one.
        /// </summary>
        static MainWindows win;
        static Thread splash;
        readonly BoardFixture board;

        public MainWindowsTests(BoardFixture board)
        {
            this.board = board;
            // Only the first test builds the window.
            if (win != null) return;
            // From here on, each assembly load calls Program.ShowAssemblies, bound by name as a
            // static method.
            AppDomain.CurrentDomain.AssemblyLoad += (AssemblyLoadEventHandler)Delegate.CreateDelegate(typeof(AssemblyLoadEventHandler), typeof(Program), "ShowAssemblies");
            (splash = new Thread(SplashScreenClass.ShowForm) { IsBackground = true }).Start();
            var ready = new ManualResetEvent(false);
            // Application.Run keeps this thread pumping win's messages for the rest of the run;
            // ready is set after Show, so the constructor returns only once the window exists.
            var ui = new Thread(() => { win = new MainWindows(); win.Show(); ready.Set(); Application.Run(); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
        }

        /// <summary>
        /// Invoke blocks until the action finishes on the UI thread; an exception there is caught
        /// and rethrown here, so it fails the test instead of reaching the message loop.
        /// </summary>
        static void OnUi(Action a) { Exception e = null; win.Invoke((MethodInvoker)(() => { try { a(); } catch (Exception x) { e = x; } })); if (e != null) throw e; }
        static ToolStripMenuItem Item(string name) => Field<ToolStripMenuItem>(win, name);
        /// <summary>
        /// Calls a private handler by name with the given sender and arguments, as the event would.
        /// </summary>
        static void Click(object o, string handler, object sender = null, EventArgs e = null) =>
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new[] { sender, e ?? EventArgs.Empty });
        static ITransceiverInterface View(string name) => ViewsMEFHandler.Instance.GetViewFromTransceiverViews(name);
        static ConfigPages Config => (ConfigPages)ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
        static string[] Tabs => Field<TabControl>(win, "tabMain").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
        /// <summary>
        /// The single IronPythonControlWindow inside the Iron Python Script view.
        /// </summary>
        static IronPythonControlWindow Editor => All((Control)ViewsMEFHandler.Instance.GetViewFromOtherViews("Iron Python Script")).OfType<IronPythonControlWindow>().Single();
        /// <summary>
        /// The editor of the tab selected in that window's tab control.
        /// </summary>
        static NewInputWindow.InputWindow Script => ((ExtendedTabPage)All(Editor).OfType<TabControl>().Single().SelectedTab).UserControl;

        static void ConnectTo(int port)
        {
            // Address and port are set on the Config view before the connect click, which reads
            // them there.
            Field<NumericUpDown>(Config, "nudPortNum").Value = port;
            Field<TextBox>(Config, "tbIpAddress").Text = "127.0.0.1";
            Item("connectToolStripMenuItem").PerformClick();
        }

        [Fact]
        public void StartClosesTheSplashAndShowsConfigAndScriptTabs()
        {
            // Waits up to 30 s for the splash thread to end.
            Assert.True(splash.Join(TimeSpan.FromSeconds(30)), "the splash's Application.Run still runs");
            Assert.True(win.Initialized);
            Assert.Equal(new[] { "Config", "Iron Python Script" }, Tabs);
            // Program stays disabled until a connect succeeds.
            Assert.False(Item("programToolStripMenuItem1").Enabled);
            // back to Config before connecting: the data views have no controls yet
            OnUi(() => { Select("Iron Python Script"); Select("Config"); });
        }

        /// <summary>Iron Python Script › File › New: no error box (the DLL is found), the template filled from the Config view.</summary>
        static void NewScriptIsFilled()
        {
            Assert.True(File.Exists(Editor.DllLocation));
            Click(Editor, "newToolStripMenuItem_Click");
            // The template holds Config's address and port, so after connecting it names the
            // board's endpoint.
            Assert.Contains("ip = \"" + Config.TCP_Address + "\"", Script.pythonInput.Text);
            Assert.Contains("port = " + Config.PortNum, Script.pythonInput.Text);
        }

        [Fact]
        public void NewScriptIsFilledAtStart() => OnUi(NewScriptIsFilled);

        [Fact]
        public void ConnectWhereNothingListensEntersScriptMode()
        {
            // A port from FreePort has no listener, so the connect fails and the link falls back
            // to LogOnly.
            OnUi(() => ConnectTo(BoardFixture.FreePort()));
            Assert.Equal(LanlaNex.DllScriptActions.LogOnly, LanlaNex.Instance.DllScriptAction);
            Assert.Equal("Connect", Item("connectToolStripMenuItem").Text);
            Assert.True(Item("pythonToolStripMenuItem").Enabled);
            Assert.False(Item("programToolStripMenuItem1").Enabled);
        }

        [Fact]
        public void ConnectIdentifiesTheBoardAndLoadsTheTabs()
        {
            OnUi(() => ConnectTo(board.Port));
            Assert.Equal("Disconnect", Item("connectToolStripMenuItem").Text);
            Assert.Equal(LanlaNex.DllScriptActions.LogExecute, LanlaNex.Instance.DllScriptAction);
            // Connecting adds the data views' tabs in this order around the two start tabs.
            Assert.Equal(new[] { "Config", "DPD", "Iron Python Script", "Transmit Data", "TDD/FDD Switching", "Receive Data", "ObsRx Data" }, Tabs);
            Assert.True(Item("programToolStripMenuItem1").Enabled && Item("memoryDumpToolStripMenuItem").Enabled);
        }

        [Fact]
        public void NewScriptIsFilledAfterConnect() => OnUi(NewScriptIsFilled);

        [Fact]
        public void ProgramProgramsTheDevice()
        {
            // The checks follow straight after the click, so programming must have finished when
            // the handler returns.
            OnUi(() => Item("programToolStripMenuItem1").PerformClick());
            Assert.True(Variables.Instance.DeviceProgrammed);
            Assert.Equal("Device programmed", Field<SolroVel.StatusMonitor>(win, "ucStatusMonitor").StatusMessage);
        }

        // The Fs box of Transmit Data's Tone Parameters dialog.
        static string ToneFs() => Field<TextBox>(Field<ToneParameters>(View("Transmit Data"), "toneParameters1"), "txtFsamp").Text;

        /// <summary>
        /// Single throws unless exactly one tab has that text.
        /// </summary>
        static TabPage Select(string tab)
        {
            TabControl tabs = Field<TabControl>(win, "tabMain");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == tab);
            return tabs.SelectedTab;
        }

        /// <summary>
        /// Returns once the first spectrum curve has points; RxStop presses Stop through its
        /// MouseUp handler and waits until the capture thread's flag reports it ended.
        /// </summary>
        static void RxPlay(DataRxPages rx) { Click(rx, "toolStripPlay_Click"); WaitFor(() => rx.zedGraphfreq.GraphPane.CurveList[0].Points.Count > 0); }
        static void RxStop(DataRxPages rx)
        {
            Click(rx, "toolStripStop_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            WaitFor(() => Field<bool>(rx, "bRxThreadNotRunning"));
        }

        [Fact]
        public void ReceiveDataCapturesWhatWasProgrammed()
        {
            OnUi(() =>
            {
                Assert.True(Select("Receive Data").Enabled);
                var rx = (DataRxPages)View("Receive Data");
                // The Rx rate is compared to two decimals; the LO must match Config's grid, row 0,
                // column 1.
                Assert.Equal(122.88, rx.dataRxResults1.Fs_Mhz_value, 2);
                Assert.Equal((double)Convert.ToDecimal(Config.dgvFreqLO[1, 0].Value), rx.dataRxResults1.RFLOMhz_value);
                // Emptied so RxPlay only returns once this capture has drawn.
                rx.zedGraphfreq.GraphPane.CurveList[0].Clear();
                // NewErrors returns what the error log gained, so an empty string means play and
                // stop logged nothing.
                Assert.Equal("", NewErrors(() => { RxPlay(rx); RxStop(rx); }));
            });
        }

        [Fact]
        public void TransmitDataTransmitsWhatWasProgrammed()
        {
            OnUi(() =>
            {
                Assert.True(Select("Transmit Data").Enabled);
                var tx = (DataTxPages)View("Transmit Data");
                ToolStripButton play = Field<ToolStripButton>(tx, "toolStripPlay"), stop = Field<ToolStripButton>(tx, "toolStripStop");
                play.PerformClick();
                // Stop is enabled once transmission has started; the board must then report both
                // Tx channels on.
                WaitFor(() => stop.Enabled);
                var rx = Talise.RxOrxChannel.RxOff;
                var on = Talise.TxChannel.TxOff;
                LanlaNex.Instance.Talise.GetRxTxEnable(ref rx, ref on);
                Assert.Equal(Talise.TxChannel.Tx1Tx2, on);
                stop.PerformClick();
                // Waiting for Play leaves Transmit Data stopped for later tests.
                WaitFor(() => play.Enabled);
            });
        }

        [Fact]
        public void ObsRxDataCapturesWhatWasProgrammed()
        {
            OnUi(() =>
            {
                Assert.True(Select("ObsRx Data").Enabled);
                var obs = (DataObsPages)View("ObsRx Data");
                ToolStripButton play = Field<ToolStripButton>(obs, "toolStripPlay"), stop = Field<ToolStripButton>(obs, "toolStripStop");
                Assert.Equal("", NewErrors(() =>
                {
                    play.PerformClick();
                    WaitFor(() => obs.zedGraphfreq.GraphPane.CurveList[0].Points.Count > 0 && obs.zedGraphfreq.GraphPane.CurveList[1].Points.Count > 0);
                    // OnMouseUp is invoked directly because the view's Stop acts on MouseUp, which
                    // PerformClick does not raise.
                    typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(stop, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    WaitFor(() => play.Enabled && obs.ThreadRunningStatus());
                }));
            });
        }

        [Fact]
        public void TabSwitchingPausesAndResumesThePlots()
        {
            OnUi(() =>
            {
                var rx = (DataRxPages)View("Receive Data");
                // The view's pause event; WaitOne(0) reads whether it is set without blocking.
                var running = Field<ManualResetEvent>(rx, "plotPauseEvent");
                Select("Receive Data");
                RxPlay(rx);
                try
                {
                    Select("Transmit Data");
                    // Leaving the tab must reset the event and returning must set it again, while
                    // the capture keeps running.
                    Assert.False(running.WaitOne(0));
                    Select("Receive Data");
                    Assert.True(running.WaitOne(0));
                }
                finally { RxStop(rx); }
            });
        }

        [Fact]
        public void DpdFollowsTheWindowSizeSoItsStartButtonComesIntoReach()
        {
            OnUi(() =>
            {
                TabControl tabs = Field<TabControl>(win, "tabMain");
                var dpd = (Control)ViewsMEFHandler.Instance.GetViewFromOtherViews("DPD");
                Control start = dpd.Controls.Find("btnStart", true)[0];
                var own = win.Size;
                win.Size = new System.Drawing.Size(own.Width + 400, own.Height + 400);   // as maximizing does
                try
                {
                    // The view's host page must be the tab control's size less 25 px of height,
                    // and the view must fill it.
                    Assert.Equal(new System.Drawing.Size(tabs.Width, tabs.Height - 25), dpd.Parent.Size);
                    Assert.Equal(dpd.Parent.Size, dpd.Size);
                    int top = 0;
                    // Adds each Top from the button up to the view, giving the button's top in
                    // view coordinates, so its bottom must fall inside the view.
                    for (Control c = start; c != dpd; c = c.Parent) top += c.Top;
                    Assert.InRange(top + start.Height, 0, dpd.Height);
                }
                finally { win.Size = own; }
            });
        }

        [Fact]
        public void FftSlidingWindowBoxesShowWholeBesideTheirLabels()
        {
            OnUi(() =>
            {
                foreach (string name in new[] { "Receive Data", "ObsRx Data" })
                {
                    Select(name);
                    Application.DoEvents();
                    // Label, box, label, box of the FFT sliding window, read from each view's
                    // fields.
                    Control[] parts = new[] { "lbMarker1", "nudMk1", "lbMarker2", "nudMk2" }.Select(p => Field<Control>(View(name), p)).ToArray();
                    // Each part must end at or before the next one starts, and each label must be
                    // as wide as its text needs.
                    for (int i = 0; i < 3; i++)
                        Assert.True(parts[i].Right <= parts[i + 1].Left, name + ": " + string.Join(" ", parts.Select(p => p.Name + p.Bounds)));
                    Assert.All(parts.OfType<Label>(), l => Assert.True(l.Width >= l.PreferredWidth, l.Name + " " + l.Width + " < " + l.PreferredWidth));
                }
            });
        }

        [Fact]
        public void RfLoOfTheReceiveGridReachesTheOtherGrids()
        {
            OnUi(() =>
            {
                var rx = ((DataRxPages)View("Receive Data")).dataRxResults1;
                // 2500 MHz goes into the Receive grid's RF LO cell, then the private
                // SetRxPLLFrequency runs; Config must show 2500 MHz and the other two views 2500e6
                // Hz.
                Field<DataGridViewCell>(rx, "nudRFLO").Value = 2500m;
                rx.GetType().GetMethod("SetRxPLLFrequency", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rx, null);
                Assert.Equal(2500, Convert.ToDouble(Config.dgvFreqLO[1, 0].Value));
                Assert.Equal(2500e6, ((DataTxPages)View("Transmit Data")).dataTxResults1.RFLOHz_value);
                Assert.Equal(2500e6, ((DataObsPages)View("ObsRx Data")).dataObsResults1.RFLOHz_value);
            });
        }

        [Fact]
        public void CreateScriptWritesPythonMatlabAndC()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cifr-mainwin")).FullName;
            // Each job names a menu item, the file it writes and a text the script must contain.
            foreach (var job in new[] { ("pythonToolStripMenuItem", "init.py", "Link.hw.Connect"), ("matlabToolStripMenuItem", "init.m", "Link.Talise.InitClearProfiles()"), ("initcFilesToolStripMenuItem", "init.c", "taliseInit_t talInit") })
            {
                string file = Path.Combine(dir, job.Item2);
                // Deleted first so the check reads only this run's output.
                File.Delete(file);
                // Answer is queued before the click so the save dialog is answered with this path.
                OnUi(() => { Answer(file); Item(job.Item1).PerformClick(); });
                Assert.Contains(job.Item3, File.ReadAllText(file));
            }
        }

        [Fact]
        public void RecordedPythonScriptLoadsAndRunsInTheIronPythonTab()
        {
            // The directory was made by the test before, which InOrder runs first.
            string file = Path.Combine(Path.GetTempPath(), "cifr-mainwin", "run.py");
            File.Delete(file);
            ulong pll = 0;
            OnUi(() =>
            {
                Answer(file);
                Item("pythonToolStripMenuItem").PerformClick();
                // The PLL is moved to 1 GHz after the recording, so the final check shows that
                // running the script set it back.
                LanlaNex.Instance.Talise.SetRfPllFrequency(Talise.PllName.RfPll, 1000000000);
                Answer(file);
                Click(Editor, "loadMenuItem_Click");
                Click(Editor, "runToolStripMenuItem_Click");
                Assert.EndsWith("ARM Loaded Successfully", Script.pythonOutput.Text.Trim());
                LanlaNex.Instance.Talise.GetRfPllFrequency(Talise.PllName.RfPll, ref pll);
            });
            // Config's LO in MHz times 1 000 000, e.g. 2500 → 2 500 000 000 Hz.
            Assert.Equal(Convert.ToDecimal(Config.dgvFreqLO[1, 0].Value) * 1000000, pll);
        }

        [Fact]
        public void SetupIsSavedAndLoadedBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "cifr-setup.xml");
            File.Delete(file);
            OnUi(() =>
            {
                Answer(file);
                Item("saveGUISetup").PerformClick();
                // Changed after saving, so the load must restore 2500, the LO in the saved file.
                Config.dgvFreqLO[1, 0].Value = "3000";
                Answer(file);
                Item("loadGUISetup").PerformClick();
                Assert.Equal(2500, Convert.ToDouble(Config.dgvFreqLO[1, 0].Value));
            });
        }

        [Fact]
        public void MemoryDumpWritesTheArmMemory()
        {
            string file = Path.Combine(Path.GetTempPath(), "cifr-dump.bin");
            File.Delete(file);
            OnUi(() => { Answer(file); Item("memoryDumpToolStripMenuItem").PerformClick(); });
            // Any non-empty file passes.
            Assert.True(new FileInfo(file).Length > 0);
        }

        [Fact]
        public void CustomProfileLoadsAndClears()
        {
            string profile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Profiles", "CustomProfile.txt");
            OnUi(() =>
            {
                Answer(profile);
                Item("talLoadCustomProfile").PerformClick();
                Assert.True(Item("talClearCustomProfile").Enabled);
                Assert.Equal("CustomProfile.txt", Field<Label>(Config, "lblProfile").Text);
                Item("programToolStripMenuItem1").PerformClick();
                // Programming with the custom profile gives Fs 245.76 MHz in the Tone Parameters
                // box; after clearing it, programming gives 122.88.
                Assert.Equal("245.76", ToneFs());
                Item("talClearCustomProfile").PerformClick();
                Item("programToolStripMenuItem1").PerformClick();
                Assert.Equal("122.88", ToneFs());
                Assert.False(Item("talClearCustomProfile").Enabled);
                Assert.True(Item("talLoadCustomProfile").Enabled);
            });
        }

        [Fact]
        public void LogOptionsAboutAndHelpOpen()
        {
            OnUi(() =>
            {
                Item("toolStripMenuItem11").PerformClick();
                Assert.True(Telritix.LogWindow.Log.Instance.Visible);
                Telritix.LogWindow.Log.Instance.Hide();
                string labels = "";
                foreach (string item in new[] { "optionsToolStripMenuItem1", "aboutToolStripMenuItem" })
                {
                    Form shown = null;
                    // Each dialog is recorded, its controls' texts are gathered for the version
                    // check, and it is closed with Cancel, or with Accept when it has no cancel
                    // button.
                    Answer(d => { shown = d; labels += string.Concat(All(d).Select(c => c.Text)); ((Button)(d.CancelButton ?? d.AcceptButton)).PerformClick(); });
                    Item(item).PerformClick();
                    Assert.NotNull(shown);
                }
                // About, while connected, names the board's command server and FPGA versions
                Assert.Contains("Cmd Server Version: " + LanlaNex.Instance.Version().Trim() + "\nFpga Version: " + LanlaNex.Instance.FpgaTalise.ReadFpgaVersion().ToString("X"), labels);
                // Help starts hh.exe with the .chm: here the stand-in stubs/hh (tests/run puts it on PATH)
                Item("helpFileToolStripMenuItem").PerformClick();
                Item("dLLHelpFileToolStripMenuItem").PerformClick();
                // The help items must leave the main window up.
                Assert.True(win.Visible);
            });
        }

        [Fact]
        public void RebootShutdownAndDisconnectReachTheBoard()
        {
            LanlaNex link = LanlaNex.Instance;
            OnUi(() =>
            {
                // A register value that must be gone once the board has restarted.
                link.SpiWrite(0x0301, 0x5A);
                // Accepts the confirmation that the reboot item asks for.
                Answer(d => d.AcceptButton.PerformClick());
                Item("rebootZynqPlatformToolStripMenuItem1").PerformClick();
                Assert.Equal("Connect", Item("connectToolStripMenuItem").Text);
                ConnectTo(board.Port);
                Assert.Equal(0, link.SpiRead(0x0301));   // the board restarted

                Answer(d => d.AcceptButton.PerformClick());
                Item("shutdownZynqPlatformToolStripMenuItem1").PerformClick();
                // After shutdown the link is down, so Program is disabled; Start waits for the old
                // process to exit before launching a new one on the same port.
                Assert.False(Item("programToolStripMenuItem1").Enabled);
                board.Start();
                ConnectTo(board.Port);

                // Clicked while connected, the item disconnects.
                Item("connectToolStripMenuItem").PerformClick();
                Assert.False(link.hw.Connected);
                Assert.Equal("Connect", Item("connectToolStripMenuItem").Text);
                ConnectTo(board.Port);
            });
            // The API log must record the shutdown call made by the menu.
            Assert.Contains("Link.FpgaTalise.ShutdownFpga", File.ReadAllText(Path.Combine(link.GetLogPath(), "apiLogs.log")));
        }

        [Fact]
        public void ExitAsksWithTheShutdownDialogAndCancelsOrShutsTheBoardDown()
        {
            Form asked = null;
            // Answers the exit dialog with the named button, then clicks the exit item.
            void Exit(string choice) => OnUi(() =>
            {
                Answer(d => { asked = d; d.Controls.OfType<Button>().Single(b => b.Text == choice).PerformClick(); });
                Item("toolStripMenuItem12").PerformClick();
            });
            var rx = (DataRxPages)View("Receive Data");
            // Programs the device and starts a capture, so the cancelled exit can be seen to keep
            // it running.
            OnUi(() => { Item("programToolStripMenuItem1").PerformClick(); Select("Receive Data"); RxPlay(rx); });
            Exit("Cancel");
            Assert.IsType<SolroVel.Shutdown>(asked);
            Assert.False(win.IsDisposed);
            Assert.True(Field<ToolStripButton>(rx, "toolStripStop").Enabled);   // a cancelled exit keeps the capture
            OnUi(() => RxStop(rx));
            Exit("Shutdown Zynq");
            // Waits up to 100 × 50 ms for the window to close.
            for (int i = 0; i < 100 && !win.IsDisposed; i++) Thread.Sleep(50);
            Assert.True(win.IsDisposed);
            // After the shutdown nothing listens on the board's port.
            Assert.False(LanlaNex.Instance.hw.Connect("127.0.0.1", board.Port));
        }

        /// <summary>What the GUI's error log gained while `job` ran.</summary>
        static string NewErrors(Action job)
        {
            string log = Path.Combine(LanlaNex.Instance.GetLogPath(), "errorLogs.log");
            // The log's current length, or 0 if it does not exist yet, marks where this job's
            // errors begin.
            long start = File.Exists(log) ? new FileInfo(log).Length : 0;
            job();
            // Shared read and write access lets it read while the GUI may hold the log open;
            // OpenOrCreate gives an empty read when nothing was ever logged.
            using (var f = new FileStream(log, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)) { f.Position = start; return new StreamReader(f).ReadToEnd(); }
        }
    }

    /// <summary>Runs a class's tests in the order they are written.</summary>
    public class InOrder : ITestCaseOrderer
    {
        /// <summary>
        /// Sorts by metadata token, which follows the order the methods are declared in.
        /// </summary>
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase =>
            cases.OrderBy(c => ((IReflectionMethodInfo)c.TestMethod.Method).MethodInfo.MetadataToken);
    }
}
