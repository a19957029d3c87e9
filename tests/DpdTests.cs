/*
 * Builds a DPD view on a bare panel and drives its grid and buttons by invoking the controls'
 * protected On… methods through reflection, then checks what the board and the Log window's
 * private entry list show. Values the view reads back from the ARM are set first by writing ARM
 * memory at the mailbox address.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DorreRex;
using Telritix.LogWindow;
using Telritix.Views;
using Xunit;

namespace Tests
{
    /// <summary>The DPD view driven through its own grid and buttons against the board stand-in.</summary>
    [Collection("board")]
    public class DpdTests
    {
        const uint ArmMailbox = 0x20000000;   // where the view reads ARM command results
        readonly DPD view = new DPD();
        readonly DataGridView grid;

        public DpdTests()
        {
            view.CreateView(null, new Panel());
            grid = Find<DataGridView>("dgvDPD");
        }

        /// <summary>
        /// Searches all descendants and takes the first control with that name.
        /// </summary>
        T Find<T>(string name) where T : Control => (T)view.Controls.Find(name, true)[0];

        // What a user's click does: the control's protected On... method raises the designer's handler.
        static void Raise(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        /// <summary>
        /// Counts the Log window's private static entries list; comparing counts before and after
        /// an action shows whether it logged anything.
        /// </summary>
        static int LoggedErrors() => ((System.Collections.Generic.List<string>)typeof(Log).GetField("entries", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count;

        [Fact]
        public void InitCalRunsOnTheBoardWithoutErrorAndTheGridShowsStopped()
        {
            int errors = LoggedErrors();
            // A content click on column 1 of the first row runs the init cal.
            Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(1, 0));
            Assert.Equal("Stopped", grid.Rows[0].Cells[1].Value);
            Assert.Equal(errors, LoggedErrors());
        }

        [Fact]
        public void EnableTx1TrackingAddsItsBitToTheBoardsTrackingMask()
        {
            // Two mailbox bytes, 0x34 and 0x00, for the cals reported as already on.
            LanlaNex.Instance.Mykonos.writeArmMem(ArmMailbox, 2, new byte[] { 0x34, 0x00 });   // cals already on
            grid.Rows[1].Cells[1].Value = true;
            Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(1, 1));
            // Stops the ORx plotting the click started, if that view exists, before the mask is
            // read.
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data")?.StopThread();   // the click started ORx plotting

            uint mask = 0;
            LanlaNex.Instance.Mykonos.getEnabledTrackingCals(ref mask);
            // 0x34 plus Tx1's bit, 0x100, gives 0x134.
            Assert.Equal(0x134u, mask);
            Assert.True(Find<Button>("btnGetCalStatus1").Enabled);

            LanlaNex.Instance.Mykonos.writeArmMem(ArmMailbox, 2, new byte[] { 0x34, 0x05 });   // and a cal above bit 9
            grid.Rows[1].Cells[1].Value = false;
            Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(1, 1));
            ViewsMEFHandler.Instance.GetViewFromTransceiverViews("ObsRx Data")?.StopThread();
            LanlaNex.Instance.Mykonos.getEnabledTrackingCals(ref mask);
            // The mailbox bytes 0x34, 0x05 read as 0x534 in the same low-byte-first order, and
            // clearing 0x100 leaves 0x434.
            Assert.Equal(0x434u, mask);   // unticking clears only Tx1's bit
        }

        [Fact]
        public void ReadStatusShowsTheDpdErrorReadBack()
        {
            // Four mailbox bytes, which the log checks below read as status code 0x06 and
            // saturation count 0x12.
            LanlaNex.Instance.Mykonos.writeArmMem(ArmMailbox, 4, new byte[] { 0x06, 0x00, 0x12, 0x00 });
            Raise(Find<Button>("btnGetCalStatus1"), "OnClick", EventArgs.Empty);
            Assert.StartsWith("DPD_ERR_RX_SIGNAL_OUT_OF_RANGE (0x06)", Find<RichTextBox>("rtbStatusLog").Text);
            Assert.Contains("Saturation events: 0x12", Find<RichTextBox>("rtbStatusLog").Text);
        }

        [Fact]
        public void StartDrawsTheAmAmAndAmPmCharts()
        {
            // Reading Handle creates the view's window, which the timer's Invoke calls need.
            IntPtr handle = view.Handle;   // the timer's ticks draw through Invoke on this thread
            var charts = new[] { Find<Chart>("AM_AMChart"), Find<Chart>("AM_PMChart") };
            Button start = Find<Button>("btnStart");
            Raise(start, "OnClick", EventArgs.Empty);
            // Pumps messages for up to 100 × 50 ms, about 5 s, until every series of both charts
            // has points.
            for (int i = 0; i < 100 && charts.Any(c => c.Series.Any(s => s.Points.Count == 0)); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // The second click on the same button ends the run before the counts are checked.
            Raise(start, "OnClick", EventArgs.Empty);
            Assert.All(charts, c => Assert.All(c.Series, s => Assert.Equal(64, s.Points.Count)));
            // The first AM/AM point must equal √(227² + 196²) = √89945 ≈ 299.91, to six decimals.
            Assert.Equal(Math.Sqrt(227 * 227 + 196 * 196), charts[0].Series["Series1"].Points[0].YValues[0], 6);
        }
    }
}
