/*
 * Drives the ObsRx Data view against the BoardStub link by clicking its tool buttons and invoking
 * protected handlers through reflection, then polls with WaitFor until the capture thread's
 * results appear in the plots, grids and files. Each test instance first sets Variables and the
 * Talise ORx settings as a programmed board would, on one view shared by all tests. Dispose stops
 * any capture left running, so every test starts from a stopped view.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorreRex;
using Telritix.Generic;
using Telritix.Views;
using Xunit;
using static Tests.Ui;
using ZedGraph;

namespace Tests
{
    /// <summary>The ObsRx Data view, driven through its tool buttons, on the board stand-in.</summary>
    [Collection("board")]
    public class DataObsPagesTests : IDisposable
    {
        const double Fs = 245.76;   // MHz, the ORx rate of the stand-in's profile; its ORx tone is at Fs / 16
        /// <summary>
        /// Static so the view opened by the first test instance serves every test, since xUnit
        /// builds a new class instance per test.
        /// </summary>
        static DataObsPages view;
        readonly LanlaNex link = LanlaNex.Instance;

        public DataObsPagesTests(BoardFixture board)
        {
            // Earlier tests in the collection can leave the link down.
            if (!link.hw.Connected) board.Connect();
            // LogExecute sends each command to the board; in LogOnly mode commands are only
            // logged.
            link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
            // what the Config view's Program leaves behind with a profile of both ORx channels
            link.Talise.InitObsRxSettings(Talise.ObsRxChannel.ObsRx1Rx2, Talise.ObsRxLoSource.RfPll, Talise.FramerSelect.FramerB);
            Variables.Instance.ObsSamplingRate = Fs;
            Variables.Instance.ObsRxbw = 200000000;   // Hz, the ORx profile's RF bandwidth
            Variables.Instance.Obsch = 3;
            Variables.Instance.RxSyncStatus = true;
            if (view == null) view = OpenView<DataObsPages>("ObsRx Data");
            view.dataObsResults1.NumSmpls_value = 0.1;   // ms
            view.Update(view);
        }

        public void Dispose()
        {
            if (Field<ToolStripButton>(view, "toolStripStop").Enabled) Stop();
        }

        static IPointListEdit Curve(ZedGraphControl graph, int i) => (IPointListEdit)graph.GraphPane.CurveList[i].Points;
        static PointPair[] Points(IPointList p) => Enumerable.Range(0, p.Count).Select(k => p[k]).ToArray();

        // Play, then wait until the worker has drawn both spectra.
        static void Play()
        {
            // Emptied first, so the wait below only passes once this Play has drawn fresh spectra.
            Curve(view.zedGraphfreq, 0).Clear();
            Curve(view.zedGraphfreq, 1).Clear();
            Field<ToolStripButton>(view, "toolStripPlay").PerformClick();
            WaitFor(() => Curve(view.zedGraphfreq, 0).Count > 0 && Curve(view.zedGraphfreq, 1).Count > 0);
        }

        // The Stop button acts on MouseUp; the worker then powers down and enables Play.
        static void Stop()
        {
            var stop = Field<ToolStripButton>(view, "toolStripStop");
            // PerformClick raises only Click, so the protected OnMouseUp is invoked to reach the
            // button's MouseUp handler.
            typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(stop, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            WaitFor(() => Field<ToolStripButton>(view, "toolStripPlay").Enabled && view.ThreadRunningStatus());
        }

        Talise.RxOrxChannel RxEnabled()
        {
            var rx = Talise.RxOrxChannel.RxOff;
            var tx = Talise.TxChannel.TxOff;
            // Holding the API lock keeps this query from interleaving with the capture thread's
            // own exchanges with the board.
            lock (TaliseApiCommands.Api.Instance.apiLock)   // the view's capture thread queries the board too
                link.Talise.GetRxTxEnable(ref rx, ref tx);
            return rx;
        }

        static DataGridView Grid => Field<DataGridView>(view.dataObsResults1, "dgvObsResults");

        /// <summary>
        /// The frequency of the strongest bin: the X of the point with the largest Y.
        /// </summary>
        static double Peak(IPointList spectrum) => Points(spectrum).OrderBy(p => p.Y).Last().X;

        [Fact]
        public void ViewsHandlerFindsObsRxData()
        {
            Assert.Contains("ObsRx Data", ViewsMEFHandler.Instance.ViewModeNames);
        }

        [Fact]
        public void PlayCapturesBothOrxAndPlotsThem()
        {
            Play();
            Assert.Equal(Talise.RxOrxChannel.Orx1Orx2, RxEnabled());
            // Fs / 16 = 245.76 / 16 = 15.36 MHz, checked to one decimal place on each ORx
            // spectrum.
            Assert.Equal(Fs / 16, Peak(Curve(view.zedGraphfreq, 0)), 1);
            Assert.Equal(Fs / 16, Peak(Curve(view.zedGraphfreq, 1)), 1);
            // the time plots show the -10 dBFS tone in ADC codes, I and Q of each channel
            WaitFor(() => Curve(view.zedGraphTime, 0).Count > 0 && Curve(view.zedGraphTime, 3).Count > 0);
            // Upper bound 32767 × 10^(-10/20) ≈ 32767 × 0.3162 ≈ 10361.8, plus 1.
            foreach (int i in new[] { 0, 1, 2, 3 })
                Assert.InRange(Points(Curve(view.zedGraphTime, i)).Max(p => p.Y), 9000, 32767 * Math.Pow(10, -10 / 20.0) + 1);
        }

        /// <summary>
        /// Filter is the 1-based position in the Save dialog's format list; for format 1 the
        /// expected text is the XDelta line, 1 / 245.76 MHz ≈ 4.069e-9 s, and for formats 2 and 3
        /// it is a pattern for the first line.
        /// </summary>
        [Theory]
        [InlineData(1, "XDelta\t0.00000000406901041667")]   // VSA: the header at the ORx rate, then tab-separated I Q
        [InlineData(2, "^-?\\d+\t-?\\d+$")]
        [InlineData(3, "^-?\\d+,-?\\d+$")]
        public void SaveWritesTheCaptureInTheChosenFormat(int filter, string expected)
        {
            // An Rx rate unlike the ORx rate, so the XDelta check shows that the file takes its
            // sample period from the ORx rate.
            Variables.Instance.RxSamplingRate = 122.88;
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "obsview" + Guid.NewGuid().ToString("N"))).FullName;
            Grid[1, Row(Grid, "RF LO Frequency(MHz)")].Value = 2300m;   // the LO typed into the grid
            Play();
            // Mono's Save dialog: choose the format and the name, then accept
            var answer = new System.Windows.Forms.Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                // The Save dialog is taken to be the modal open form with an accept button; until
                // it shows, the tick returns and the timer keeps polling.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.AcceptButton != null);
                if (dialog == null) return;
                // Stopped first so the dialog is answered only once.
                answer.Stop();
                var boxes = All(dialog).OfType<ComboBox>().ToArray();
                // The format box is the one with three items, the first starting "VSA"; filter − 1
                // turns the 1-based filter into its index.
                boxes.Single(c => c.Items.Count == 3 && c.Items[0].ToString().StartsWith("VSA")).SelectedIndex = filter - 1;
                boxes.Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.Combine(dir, "cap.txt");
                dialog.AcceptButton.PerformClick();
            };
            answer.Start();
            // PerformClick returns only after the modal dialog closes; meanwhile the timer's ticks
            // are handled by the dialog's message loop on this thread.
            Field<ToolStripButton>(view, "SaveOrxData").PerformClick();
            answer.Dispose();
            // The files are written after the dialog closes; each flag turns false once its
            // channel's file is written.
            WaitFor(() => !Field<bool>(view, "bRxTxViewInterfaceSaveOptionRx1") && !Field<bool>(view, "bRxTxViewInterfaceSaveOptionRx2"));
            foreach (string file in new[] { "cap_Orx1.txt", "cap_Orx2.txt" })
            {
                string[] lines = File.ReadAllLines(Path.Combine(dir, file));
                // In the VSA format the file opens with the header and the XDelta line must be
                // among its lines; in formats 2 and 3 the first line is already a sample.
                Assert.Matches(filter == 1 ? "^InputZoom\tTRUE$" : expected, lines[0]);
                if (filter == 1) Assert.Contains(expected, lines);
                // With LO 2300 MHz and ObsRxbw 200 MHz: 1.2 × 100 MHz = 120 MHz, giving 2420 and
                // 2180 MHz.
                if (filter == 1) Assert.Equal(new[] { "InputCenter\t2300000000", "FreqValidMax\t2420000000", "FreqValidMin\t2180000000" },
                    lines.Where(l => l.StartsWith("InputCenter") || l.StartsWith("FreqValid")));   // LO ± 1.2 × ObsRxbw / 2
                // Formats 1 and 2 end with tab-separated I Q, format 3 with a comma between them.
                Assert.Matches(filter == 3 ? expected : "^-?\\d+\t-?\\d+$", lines.Last());
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FrequencyAxisDialogHasTheOrxRange()
        {
            Variables.Instance.TxSamplingRate = 122.88;   // the Tx rate of the default profiles, half the ORx rate
            GraphPane pane = view.zedGraphfreq.GraphPane;
            decimal top = 0;
            // The handler ignores any other form; it records the upper limit of the maximum box,
            // sets −50 to 50 and accepts.
            Answer(dialog => { if (!(dialog is Telritix.AxisParam.AxisParamForm axis)) return; top = axis.nudMaxValue.Maximum; axis.nudMinValue.Value = -50; axis.nudMaxValue.Value = 50; ((IButtonControl)axis.AcceptButton).PerformClick(); });
            // A click below the chart, on the MHz axis.
            var click = new MouseEventArgs(MouseButtons.Left, 1, (int)(pane.Chart.Rect.Left + pane.Chart.Rect.Width / 2), (int)pane.Chart.Rect.Bottom + 10, 0);
            // The press lands 10 px below the chart's rectangle, where ZedGraphFork.OnMouseDown
            // finds the X axis and calls the control's XAxis_Click handler, which is expected to
            // open the axis dialog.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view.zedGraphfreq, new object[] { click });
            // Fs / 2 = 122.88 MHz, half the ORx rate.
            Assert.Equal((decimal)Fs / 2, top);
            Assert.Equal(new[] { -50.0, 50.0 }, new[] { pane.XAxis.Scale.Min, pane.XAxis.Scale.Max });
        }

        [Fact]
        public void TrackingCalCheckBoxesSetTheBoardsCals()
        {
            ClicksFlipTrackingCal(Grid, "ORx2 QEC Tracking", 8, () => view.dataObsResults1.UcTrackingCals.TrkCalsOrx2QEC_value);
        }

        [Fact]
        public void StatisticsFillsBothPanels()
        {
            // The Stats button toggles, so the finally clicks it again to leave it as it was.
            Field<ToolStripButton>(view, "obsRxStats").PerformClick();
            try
            {
                Play();
                foreach (string panel in new[] { "statistics1", "statistics2" })
                {
                    var grid = Field<DataGridView>(Field<Analysis.Statistics>(view, panel), "dgvStatisticsData");
                    WaitFor(() => grid.RowCount > 0 && grid[1, 0].Value != null);
                    // Fs / 16 in G4 format is "15.36", so each panel's first value must read
                    // "15.36 MHz".
                    Assert.Equal((Fs / 16).ToString("G4", System.Globalization.CultureInfo.InvariantCulture) + " MHz", grid[1, 0].Value);
                }
            }
            finally { Field<ToolStripButton>(view, "obsRxStats").PerformClick(); }
        }

        [Fact]
        public void MarkersSetTheFftWindow()
        {
            view.nudMk1.Value = 10;
            Field<NumericUpDown>(view, "nudMk2").Value = 20;   // µs: 10 µs at Fs is 2457 I/Q pairs
            // The finally puts the markers back at their Minimum and Maximum for later tests.
            try
            {
                Play();
                // (int)(2 × 245.76 × 10) = 4915, halved by integer division to 2457, minus 1 gives
                // 2456 spectrum points.
                Assert.Equal((int)(2 * Fs * 10) / 2 - 1, Curve(view.zedGraphfreq, 0).Count);
            }
            finally { view.nudMk1.Value = view.nudMk1.Minimum; Field<NumericUpDown>(view, "nudMk2").Value = Field<NumericUpDown>(view, "nudMk2").Maximum; }
        }

        [Fact]
        public void SettingsGridShowsEachValueWhole()
        {
            var grid = Field<DataGridView>(view.dataObsResults1, "dgvObsResults");
            // Each value's rendered width in the grid's font must fit within the value column.
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.InRange(
                TextRenderer.MeasureText(r.Cells[1].FormattedValue.ToString(), grid.Font).Width, 0, grid.Columns[1].Width));
        }

        [Fact]
        public void StopPowersTheChannelsDown()
        {
            // Play must power both ORx channels on and Stop must turn them off, both read back
            // from the board.
            Play();
            Assert.Equal(Talise.RxOrxChannel.Orx1Orx2, RxEnabled());
            Stop();
            Assert.Equal(Talise.RxOrxChannel.RxOff, RxEnabled());
        }
    }
}
