/*
 * Drives the Transmit Data view on a connected board. Each test sets tones or loads an I/Q file
 * and presses Play, then reads the Tx1 RAM back over the link and measures tones with a single-bin
 * DFT, or checks the view's graphs, grids and toolbar. One view instance is opened once and shared
 * by all tests, so a test that changes tones, Np or the loaded file restores Tone 1 (10 MHz, -6
 * dB) in a finally block or by Undo. Dispose stops any running transmit after each test. Dialogs
 * that block the UI thread are answered from a Forms timer that ticks inside the dialog's own
 * message loop.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using DorreRex;
using Telritix.Generic;
using Telritix.Views;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    /// <summary>
    /// Shares the BoardFixture with the other board tests, and xUnit runs the tests of one
    /// collection one after another, so two tests never drive the board at once.
    /// </summary>
    [Collection("board")]
    public class DataTxPagesTests : IDisposable
    {
        /// <summary>
        /// At this rate 10 MHz is exactly 1000 cycles a frame (10 / 245.76 × 24576), so every tone
        /// the tests use sits on a whole bin and ToneAmplitude picks up no leakage from the others.
        /// </summary>
        const double Fs = 245.76;   // MHz; one frame is 100 × Fs = 24576 samples
        /// <summary>
        /// Static because xUnit builds a new instance for each test: the first constructor opens
        /// the view, every later test reuses it, and so each test must restore what it changes.
        /// </summary>
        static DataTxPages view;
        readonly LanlaNex link = LanlaNex.Instance;

        public DataTxPagesTests(BoardFixture board)
        {
            // Connects only once; later instances find the link already up.
            if (!link.hw.Connected) board.Connect();
            link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
            // what the Config view's Program leaves behind: Tx rate, channels, JESD link up
            Variables.Instance.TxSamplingRate = Fs;
            Variables.Instance.Txch = 1;
            Variables.Instance.TxSyncStatus = true;
            if (view == null) view = OpenView<DataTxPages>("Transmit Data");
        }

        /// <summary>
        /// Runs after every test. Play() waits for Stop to be enabled, so a test left playing would
        /// make the next test's Play() return before new data is written.
        /// </summary>
        public void Dispose()
        {
            if (Button("toolStripStop").Enabled) Button("toolStripStop").PerformClick();
        }

        /// <summary>
        /// Reads a private toolbar button field of the shared view by name.
        /// </summary>
        static ToolStripButton Button(string name) => Field<ToolStripButton>(view, name);

        // Play, then wait until the worker has written the board and drawn (it enables Stop).
        static void Play()
        {
            Button("toolStripPlay").PerformClick();
            WaitFor(() => Button("toolStripStop").Enabled);
        }

        // Load Tx1: the Open dialog comes up with the code's own name "signal.txt": give it the file and accept
        static void LoadTx1(string file)
        {
            // A Forms timer ticks on this thread, and its ticks are still delivered while the load
            // button's click below is blocked in the modal Open dialog's loop.
            var accept = new System.Windows.Forms.Timer { Interval = 200 };
            accept.Tick += (s, e) =>
            {
                // Waits for a modal form that has an accept button; a tick that comes before the
                // dialog appears returns and tries again 200 ms later.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.AcceptButton != null);
                if (dialog == null) return;
                accept.Stop();
                // The file-name box is found by its default text and gets the full path of the
                // temp file.
                All(dialog).OfType<ComboBox>().First(c => c.Text == "signal.txt").Text = file;
                dialog.AcceptButton.PerformClick();
            };
            accept.Start();
            Button("toolStripBtnLoadSignalSettingsTx1").PerformClick();
            // Reached only after the dialog has closed and the load click has returned.
            accept.Dispose();
        }

        static string TempFile()
        {
            // A fresh directory for each call keeps runs apart while the file keeps the name
            // signal.txt; the tests delete the whole directory afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "txview" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "signal.txt");
        }

        Talise.TxChannel TxEnabled()
        {
            // Only the Tx half of the reply is returned.
            var rx = Talise.RxOrxChannel.RxOff;
            var tx = Talise.TxChannel.TxOff;
            lock (TaliseApiCommands.Api.Instance.apiLock)   // the view's capture thread queries the board too
                link.Talise.GetRxTxEnable(ref rx, ref tx);
            return tx;
        }

        // |mean of x[n]·e^(-j2πfn/Fs)|: the amplitude of the tone at f MHz in the I/Q samples.
        static double ToneAmplitude(short[] iq, double f)
        {
            // iq holds interleaved I, Q pairs, so one frame of 24576 samples is 49152 shorts.
            // Worked: for a 10 MHz tone of peak 16421, each product is a constant of magnitude
            // 16421, so the mean is 16421, while a tone at any other whole-cycle frequency sums to
            // zero over the frame.
            Complex sum = 0;
            for (int n = 0; n < iq.Length / 2; n++)
                sum += new Complex(iq[2 * n], iq[2 * n + 1]) * Complex.FromPolarCoordinates(1, -2 * Math.PI * f / Fs * n);
            return sum.Magnitude / (iq.Length / 2);
        }

        [Fact]
        public void ViewsHandlerFindsTransmitData()
        {
            // Checks that the MEF handler found this view under its display name.
            Assert.Contains("Transmit Data", ViewsMEFHandler.Instance.ViewModeNames);
        }

        [Fact]
        public void PlayTransmitsTheToneParametersAndPlotsThem()
        {
            // The tone grid lives inside the private ToneParameters control and is reached through
            // two private fields.
            var tones = Field<DataGridView>(Field<ToneParameters>(view, "toneParameters1"), "dataGridTones");
            // Values go in column order: name, Enable, frequency in MHz, level in dB, then the
            // last column at 0. The -30 MHz tone lies in the negative half of the spectrum.
            tones.Rows[1].SetValues("Tone 2", true, -30.0, -12.0, 0.0);
            Play();
            // Switched off only after Play has returned, so the board already holds both tones
            // while later tests find Tone 2 off.
            tones.Rows[1].Cells[1].Value = false;

            // One frame: 24576 I/Q pairs read from address 0.
            short[] ram = link.ReadRam(FpgaTalise.FpgaChannel.Tx1, 0, 2 * 24576);
            // Tone 1 is not set in this test; the check relies on it being at 10 MHz and -6 dB,
            // which is about 16421 codes, within 2 codes.
            Assert.Equal(32764 * Math.Pow(10, -6 / 20.0), ToneAmplitude(ram, 10), 2.0);
            // -12 dB of 32764 is about 8230.
            Assert.Equal(32764 * Math.Pow(10, -12 / 20.0), ToneAmplitude(ram, -30), 2.0);
            // Play must also have enabled the Tx1 channel on the transceiver.
            Assert.Equal(Talise.TxChannel.Tx1, TxEnabled());

            var spectrum = view.zedGraphfreq.GraphPane.CurveList[0].Points;
            // The curve's points are copied out by index into an array so they can be filtered.
            var points = Enumerable.Range(0, spectrum.Count).Select(k => spectrum[k]).ToArray();
            // The highest point in each half of the spectrum must be that half's tone: -30 MHz
            // below zero and 10 MHz above it, within 0.1 MHz.
            Assert.Equal(-30.0, points.Where(p => p.X < 0).OrderBy(p => p.Y).Last().X, 0.1);
            Assert.Equal(10.0, points.Where(p => p.X > 0).OrderBy(p => p.Y).Last().X, 0.1);
        }

        [Fact]
        public void ToneEnableClickAddsTheTone()
        {
            var dialog = Field<ToneParameters>(view, "toneParameters1");
            var tones = Field<DataGridView>(dialog, "dataGridTones");
            // Tone 2 is set up but off, so only the mouse click below can turn it on.
            tones.Rows[1].SetValues("Tone 2", false, 20.0, -12.0, 0.0);
            // The dialog must be on screen so the grid can give ClickCell a display rectangle; a
            // cell that is not displayed has an empty one.
            dialog.Show();
            try { ClickCell(tones, 1, 1); Play(); }   // Tone 2's Enable box, by mouse
            finally { dialog.Hide(); tones.Rows[1].Cells[1].Value = false; }
            // Measured after the dialog is hidden; 20 MHz is 2000 cycles a frame.
            Assert.Equal(32764 * Math.Pow(10, -12 / 20.0), ToneAmplitude(link.ReadRam(FpgaTalise.FpgaChannel.Tx1, 0, 2 * 24576), 20), 2.0);
        }

        [Fact]
        public void TrackingCalCheckBoxesSetTheBoardsCalsAfterAnAttenuationEdit()
        {
            var grid = Field<DataGridView>(view.dataTxResults1, "dgvTxResults");
            grid.CurrentCell = grid[1, 3];   // Tx1 Attenuation(dB): its editor comes and goes
            // Opening and closing the editor first is the point of the test: the check-box clicks
            // must still reach the board after an attenuation edit has come and gone.
            grid.BeginEdit(true);
            grid.EndEdit();
            // Each of the two clicks must flip the Tx1 LOL bit in the board's tracking-cal mask.
            ClicksFlipTrackingCal(grid, "Tx1 LOL Tracking", (uint)Talise.TrackingCalMask.Tx1Lol);
        }

        [Fact]
        public void TwelveBitTwoTonesKeepTheirLevels()
        {
            var tones = Field<DataGridView>(Field<ToneParameters>(view, "toneParameters1"), "dataGridTones");
            // Two equal tones at 5 and 15 MHz, which are 500 and 1500 cycles a frame.
            tones.Rows[0].SetValues("Tone 1", true, 5.0, -10.0, 0.0);
            tones.Rows[1].SetValues("Tone 2", true, 15.0, -10.0, 0.0);
            // With Np at 12 the assertions expect each tone at 1/16 of its 16-bit level: 32764 ×
            // 10^(-10/20) / 16 is about 647.6, within 1 code.
            view.dataTxResults1.NpValue = 12;
            try { Play(); }
            finally { tones.Rows[0].SetValues("Tone 1", true, 10.0, -6.0, 0.0); tones.Rows[1].Cells[1].Value = false; view.dataTxResults1.NpValue = 16; }

            short[] ram = link.ReadRam(FpgaTalise.FpgaChannel.Tx1, 0, 2 * 24576);
            Assert.Equal(32764 * Math.Pow(10, -10 / 20.0) / 16, ToneAmplitude(ram, 5), 1.0);
            Assert.Equal(32764 * Math.Pow(10, -10 / 20.0) / 16, ToneAmplitude(ram, 15), 1.0);
        }

        [Fact]
        public void AttenuationEditsReachTheBoardEachTime()
        {
            var grid = Field<DataGridView>(view.dataTxResults1, "dgvTxResults");
            // Each pair is the text typed and the attenuation read back: 50 comes back as 41.95,
            // while in-range values such as 3.25 return unchanged, to 3 decimal places.
            foreach (var (typed, dB) in new[] { ("50", 41.95), ("3.25", 3.25), ("7", 7.0) })
            {
                grid.CurrentCell = grid[1, 3];   // Tx1 Attenuation(dB)
                grid.BeginEdit(true);
                // The editing control is a container, and its single TextBox takes the typed text.
                Control editor = grid.EditingControl;
                editor.Controls.OfType<TextBox>().Single().Text = typed;
                grid.EndEdit();
                // The editor must be hidden once the edit ends.
                Assert.False(editor.Visible);
                double onBoard = 0;
                // Holds the API lock while reading, as TxEnabled does.
                lock (TaliseApiCommands.Api.Instance.apiLock)
                    link.Talise.GetTxAttenuation(Talise.TxChannel.Tx1, ref onBoard);
                // Checked after every edit, not only the last, so a single edit that fails to
                // reach the board is caught.
                Assert.Equal(dB, onBoard, 3);
            }
        }

        /// <summary>
        /// The four cases are tab-separated codes, comma-separated codes, the view's own header
        /// before tab-separated codes, and that header with each value divided by 32767.
        /// </summary>
        [Theory]
        [InlineData("\t", false, false)]
        [InlineData(",", false, false)]
        [InlineData("\t", true, false)]
        [InlineData("\t", true, true)]   // as this view saves it: within ±1, without the normalise box
        public void LoadTx1SendsTheFileAndUndoReturnsToTones(string separator, bool vsaHeader, bool normalised)
        {
            // 64 samples of a tone at 8 cycles a frame (30.72 MHz), in DAC codes
            short[] iq = new short[128];
            // Each value is rounded and then multiplied by 4, so every code is a multiple of 4 and
            // the peak is 8000. For n = 1, 2000 × cos(π/4) rounds to 1414, which gives 5656.
            for (int n = 0; n < 64; n++)
            {
                iq[2 * n] = (short)(4 * Math.Round(2000 * Math.Cos(2 * Math.PI * 8 * n / 64)));
                iq[2 * n + 1] = (short)(4 * Math.Round(2000 * Math.Sin(2 * Math.PI * 8 * n / 64)));
            }
            string file = TempFile();
            // Normalised values use round-trip formatting in the invariant culture, so each value
            // keeps all its digits and uses a dot as the decimal point on any machine.
            Func<short, string> value = v => normalised ? (v / 32767.0).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : v.ToString();
            var lines = Enumerable.Range(0, 64).Select(n => value(iq[2 * n]) + separator + value(iq[2 * n + 1]));
            if (vsaHeader)
            {
                var writer = new StreamWriter(file);
                // The header comes from the view's own writer, so the loader is tested against
                // what the view itself saves; the sample lines are appended after it.
                view.WriteIQDataFileOpen(writer, DataTxPages.FileOptionEnum.AddHeader, Fs);
                writer.Close();
            }
            File.AppendAllLines(file, lines);

            LoadTx1(file);
            Play();
            // The 64 samples must reach the RAM unchanged in every format; for the normalised
            // file, scaling back by 32767 must land on the same codes.
            Assert.Equal(iq, link.ReadRam(FpgaTalise.FpgaChannel.Tx1, 0, 128));

            // Stops before Undo. Undo puts the tones back in place of the file, and the Play that
            // follows must again send Tone 1 at 10 MHz.
            Button("toolStripStop").PerformClick();
            Button("toolStripButtonUndo").PerformClick();
            Play();
            Assert.Equal(32764 * Math.Pow(10, -6 / 20.0), ToneAmplitude(link.ReadRam(FpgaTalise.FpgaChannel.Tx1, 0, 2 * 24576), 10), 2.0);
            // Reached only when every assertion passes; a failing run leaves the directory behind.
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void PlayStopsWhenTheLoadedTx1FileHasGone()
        {
            string file = TempFile();
            // A single tab-separated sample is enough for the file to load.
            File.WriteAllLines(file, new[] { "400\t0" });
            LoadTx1(file);
            // The file is removed after loading but before Play, so the worker finds it gone.
            Directory.Delete(Path.GetDirectoryName(file), true);
            Button("toolStripPlay").PerformClick();
            // Waits on Play, not Stop: the worker must give up and re-enable Play, and Stop must
            // stay disabled.
            WaitFor(() => Button("toolStripPlay").Enabled);
            Assert.False(Button("toolStripStop").Enabled);
            // Returns the view to its tones so later tests do not play the vanished file.
            Button("toolStripButtonUndo").PerformClick();
        }

        [Fact]
        public void AToneBelowTheLoPlays()
        {
            var tones = Field<DataGridView>(Field<ToneParameters>(view, "toneParameters1"), "dataGridTones");
            // 10 × 245.76 × -3.33334 starts the spectrum's sample count at -8192, a power of two
            tones.Rows[0].SetValues("Tone 1", true, -3.33334, -6.0, 0.0);
            try { Play(); }
            finally { tones.Rows[0].SetValues("Tone 1", true, 10.0, -6.0, 0.0); }
            // -333 whole cycles a frame: -3.33 MHz
            Assert.Equal(32764 * Math.Pow(10, -6 / 20.0), ToneAmplitude(link.ReadRam(FpgaTalise.FpgaChannel.Tx1, 0, 2 * 24576), -3.33), 2.0);
        }

        [Fact]
        public void ATimeSpanUnder10UsLeavesTheToneData()
        {
            Play();
            // The private sample array from the last Play, taken by reference; the copy made below
            // is what it is compared against.
            var data = Field<double[]>(view, "txComplexData");
            var before = (double[])data.Clone();
            // logTx1 is private, so it is set by reflection before the redraw.
            typeof(DataTxPages).GetField("logTx1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(view, 0.5);   // as a file played at -6 dB leaves it
            var time = view.zedGraphTime.GraphPane.XAxis.Scale;
            double min = time.Min, max = time.Max;
            // A 5 µs span is a twentieth of the 100 µs frame (24576 samples at 245.76 MHz) and is
            // below the 10 µs limit the test is about.
            time.Min = 0; time.Max = 5;   // µs
            // Calls the private redraw directly; the axis range is restored even if the call
            // throws.
            try { typeof(DataTxPages).GetMethod("TxUpdateGraphTimeView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, null); }
            finally { time.Min = min; time.Max = max; }
            // Compared element by element: the redraw may read the data but must not scale or trim
            // it in place.
            Assert.Equal(before, data);
        }

        [Fact]
        public void StopStopsTransmit()
        {
            Play();
            // Play turns Tx1 on; Stop must turn the channel off and enable Play again.
            Assert.Equal(Talise.TxChannel.Tx1, TxEnabled());
            Button("toolStripStop").PerformClick();
            Assert.Equal(Talise.TxChannel.TxOff, TxEnabled());
            Assert.True(Button("toolStripPlay").Enabled);
        }

        [Fact]
        public void DataViewsToolbarImagesShowAGlyph()
        {
            // the three views' toolbar images and the Stats glyph, as their designers read them (no blank, fully transparent one)
            foreach (string name in new[] { "Telritix.Views.DataRxPages", "Telritix.Views.DataTxPages", "Telritix.Views.DataObsPages", "Telritix.DataObsPage.Properties.Resources" })
                foreach (System.Collections.DictionaryEntry entry in new System.Resources.ResourceManager(name, typeof(DataTxPages).Assembly).GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true))
                {
                    var image = entry.Value as Bitmap;
                    // Entries that are not bitmaps pass; a bitmap passes if at least one of its
                    // pixels has some opacity.
                    Assert.True(image == null || (from x in Enumerable.Range(0, image.Width) from y in Enumerable.Range(0, image.Height) select image.GetPixel(x, y)).Any(c => c.A > 0), name + " " + entry.Key);
                }
        }

        [Fact]
        public void ToneParametersShowsItsLabel()
        {
            var button = Field<Button>(view, "btToneParams");
            using (var image = new Bitmap(button.Width, button.Height))
            {
                // Drawn off screen at the button's own size.
                button.DrawToBitmap(image, new Rectangle(Point.Empty, button.Size));
                // inside the border, the label's dark pixels (Mono drew none in the 21 px high button)
                Assert.Contains(from x in Enumerable.Range(3, image.Width - 6) from y in Enumerable.Range(3, image.Height - 6) select image.GetPixel(x, y), c => c.GetBrightness() < 0.4);
            }
        }
    }
}
