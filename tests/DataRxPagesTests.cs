using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Analysis;
using DorreRex;
using Telritix.AxisParam;
using Telritix.Generic;
using Telritix.Views;
using Xunit;
using static Tests.Ui;
using ZedGraph;

namespace Tests
{
    /// <summary>The Receive Data view, opened as ViewsMEFHandler.OpenView opens it, on the board stand-in.</summary>
    [Collection("board")]
    public class DataRxPagesTests : IClassFixture<DataRxPagesTests.UiThread>
    {
        static Form host;   // the main window's stand-in, on its own UI thread

        /// <summary>Runs the host's messages while the class runs, then ends: Mono's X11 code crashes when two
        /// threads take messages at once, and the other view tests take theirs on the test thread.</summary>
        public sealed class UiThread : IDisposable
        {
            public UiThread()
            {
                var ready = new ManualResetEvent(false);
                var ui = new Thread(() => { host = new Form(); host.Controls.Add(new Panel { Dock = DockStyle.Fill }); host.Show(); ready.Set(); Application.Run(); }) { IsBackground = true };
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                ready.WaitOne();
            }

            public void Dispose() => host.Invoke((MethodInvoker)Application.ExitThread);
        }

        public DataRxPagesTests(BoardFixture board)
        {
            if (!LanlaNex.Instance.hw.Connected) board.Connect();
        }

        static void OnUi(Action<DataRxPages> test) { Exception e = null; host.Invoke((MethodInvoker)(() => { try { test(View()); } catch (Exception x) { e = x; } })); if (e != null) throw e; }

        static DataRxPages View()
        {
            // What the Config view's Program leaves behind: link up, both Rx channels, the board's Rx rate.
            Variables v = Variables.Instance;
            v.RxSyncStatus = true;
            v.Rxch = 3;
            LanlaNex.Instance.Talise.GetRxCaptureSettings();
            v.RxSamplingRate = LanlaNex.Instance.Talise.RxOutputRate_kHz / 1000.0;
            v.Bw = 100000000;   // Hz, the Rx profile's RF bandwidth
            Assert.True(ViewsMEFHandler.Instance.OpenView("Receive Data", host, null, (Panel)host.Controls[0]));
            var view = (DataRxPages)ViewsMEFHandler.Instance.GetTransceiverView("Receive Data");
            view.dataRxResults1.RxNumSmpls_value = 0.1;   // ms
            view.UpdateFrequencyInfo_AllViews();
            return view;
        }

        static void Click(object o, string handler, EventArgs e = null) => o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, e ?? EventArgs.Empty });

        static string Stat(Statistics s, int row) => (string)Field<DataGridView>(s, "dgvStatisticsData").Rows[row].Cells[1].Value;

        // Plays (then runs `playing`) until `done`, then stops as the Stop button does: the capture loop ends.
        static void Play(DataRxPages view, Func<bool> done, Action playing = null)
        {
            Click(view, "toolStripPlay_Click");
            playing?.Invoke();
            try { WaitFor(done); }
            finally { Click(view, "toolStripStop_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); WaitFor(() => Field<bool>(view, "bRxThreadNotRunning")); }
        }

        [Fact]
        public void ViewsHandlerFindsReceiveData()
        {
            Assert.Contains("Receive Data", ViewsMEFHandler.Instance.ViewModeNames);
        }

        [Fact]
        public void CapturesRx1AndRx2IntoPlotsAndStatistics()
        {
            OnUi(view =>
            {
                var stats = new[] { Field<Statistics>(view, "statistics1"), Field<Statistics>(view, "statistics2") };
                Click(view, "StartAnalysis");
                Play(view, () => stats.All(s => Stat(s, 0) != null));

                // The board's tone is at fs/32, -10 dBFS, on both channels.
                double fs = Variables.Instance.RxSamplingRate;
                foreach (Statistics s in stats)
                {
                    Assert.True(s.Visible);
                    Assert.Equal((fs / 32).ToString("G4") + " MHz", Stat(s, 0));
                    Assert.Equal("-10", Stat(s, 1).Substring(0, 3));
                }
                foreach (CurveItem c in view.zedGraphfreq.GraphPane.CurveList.Take(2))
                    Assert.Equal(fs / 32, Enumerable.Range(0, c.Points.Count).Select(i => c.Points[i]).OrderBy(p => p.Y).Last().X, 1);
                foreach (int c in new[] { 0, 1, 2, 3 })   // I and Q of Rx1 and Rx2, in ADC codes
                {
                    IPointList p = view.zedGraphTime.GraphPane.CurveList[c].Points;
                    Assert.InRange(Enumerable.Range(0, p.Count).Max(i => p[i].Y), 10300, 10362);
                }
                Click(view, "StartAnalysis");
            });
        }

        [Fact]
        public void SaveWritesTheCaptureToAFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "rxcapture.txt"), rx1 = file.Replace(".txt", "_Rx1.txt"), rx2 = file.Replace(".txt", "_Rx2.txt");
            File.Delete(rx1);
            File.Delete(rx2);
            OnUi(view =>
            {
                DataGridView grid = Field<DataGridView>(view.dataRxResults1, "dgvRxResults");
                grid[1, Row(grid, "RF LO Frequency(MHz)")].Value = 2400m;   // the LO typed into the grid
                Answer(file);
                // a pass may write Rx2 before Rx1: each flag drops once its file is written
                Play(view, () => File.Exists(rx2) && !Field<bool>(view, "bRxTxViewInterfaceSaveOptionRx1") && !Field<bool>(view, "bRxTxViewInterfaceSaveOptionRx2"),
                    () => Click(view, "SaveButton"));
            });
            foreach (string saved in new[] { rx1, rx2 })
            {
                string[] lines = File.ReadAllLines(saved);
                Assert.Equal("InputZoom\tTRUE", lines[0]);
                Assert.Equal(new[] { "InputCenter\t2400000000", "FreqValidMax\t2460000000", "FreqValidMin\t2340000000" },
                    lines.Where(l => l.StartsWith("InputCenter") || l.StartsWith("FreqValid")));   // LO ± 1.2 × Bw / 2
                int y = Array.IndexOf(lines, "Y");
                Assert.Equal(Variables.Instance.RxSamplingRate * 100, lines.Length - y - 1, 0);   // 0.1 ms of I/Q pairs
                Assert.Equal("10362\t0", lines[y + 1]);   // the board's tone starts at I = -10 dBFS, Q = 0
            }
        }

        [Fact]
        public void AxisDialogSetsThePlotRange()
        {
            OnUi(view =>
            {
                GraphPane pane = view.zedGraphfreq.GraphPane;
                Answer(dialog => { var axis = (AxisParamForm)dialog; axis.nudMinValue.Value = -120; axis.nudMaxValue.Value = -20; ((IButtonControl)axis.AcceptButton).PerformClick(); });
                // A click left of the chart, on the dBFS axis.
                var click = new MouseEventArgs(MouseButtons.Left, 1, (int)pane.Chart.Rect.Left - 10, (int)(pane.Chart.Rect.Top + pane.Chart.Rect.Height / 2), 0);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view.zedGraphfreq, new object[] { click });
                Assert.Equal(-120, pane.YAxis.Scale.Min);
                Assert.Equal(-20, pane.YAxis.Scale.Max);
            });
        }

        [Fact]
        public void TrackingCalCheckBoxesSetTheBoardsCals()
        {
            OnUi(view =>
            {
                ClicksFlipTrackingCal(Field<DataGridView>(view.dataRxResults1, "dgvRxResults"), "Rx1 QEC Tracking", 1,
                    () => view.dataRxResults1.UcTrackingCals.TrkCalsRx1QEC_value);
            });
        }

        [Fact]
        public void RxGainSweepStepsTheGain()
        {
            RxSweep.RxSweepDialogBox sweep = RxSweep.RxSweepDialogBox.Instance;
            OnUi(view =>
            {
                Play(view, () => Field<object>(view, "analysisDataRx2") != null);   // a capture for the sweep to record
                sweep.RxGainSweep = sweep.StartSweep = true;   // what its check box and Start button set
                try { Play(view, () => view.dataRxResults1.RX2Gain_value < 253); }
                finally { sweep.StartSweep = false; }
                // Rx1 and Rx2 share the sweep's gain: 254, 253, 252, ... read back from the board.
                Assert.InRange(view.dataRxResults1.RX1Gain_value, view.dataRxResults1.Rx1GainMin, 252);
            });
        }
    }
}
