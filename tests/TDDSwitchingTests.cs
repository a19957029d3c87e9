/*
 * These tests drive the TDD/FDD Switching view against a connected board. One view is opened once
 * and shared by every test. Each test clicks the view's buttons or sets grid cells, then checks
 * the grid, the chart, Variables, board registers, the API read-backs and the tool's log files.
 * Tests in the "board" collection share BoardFixture and run one after another. State carries over
 * from test to test, so a test first brings the Enable button into the state it needs instead of
 * relying on test order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DorreRex;
using Telritix.Generic;
using Telritix.Views;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    [Collection("board")]
    public class TDDSwitchingTests
    {
        /// <summary>
        /// It is static because xunit builds a new class instance for each test, and the view
        /// should be opened only once.
        /// </summary>
        static TDDSwitching view;
        readonly LanlaNex link = LanlaNex.Instance;

        public TDDSwitchingTests(BoardFixture board)
        {
            // The board fixture is shared, so the connection is made only by the first test that
            // finds it closed.
            if (!link.hw.Connected) board.Connect();
            link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
            // what the Config view's Program and the Transmit Data view leave behind
            Variables.Instance.TxSamplingRate = 245.76;
            Variables.Instance.DeviceClock_KHz = 245760;
            Variables.Instance.Obsch = 1;
            Variables.Instance.TxDataProgrammed = true;
            // OpenView asserts that the handler found and opened the view.
            if (view == null) view = OpenView<TDDSwitching>(TDDSwitching.m_viewName);
        }

        /// <summary>
        /// Private view fields are read by reflection, so renaming them in the view breaks these
        /// tests at run time, not at compile time.
        /// </summary>
        static DataGridView Grid => Field<DataGridView>(view, "dgvTDDSettings");
        static Button Enable => Field<Button>(view, "btnEnable");

        /// <summary>Answers the next file dialog with this file, then any message box with its first button.</summary>
        static void Answer(string file)
        {
            // This class's own Answer hides the one imported from Ui. Its timer ticks on the UI
            // thread while the modal dialog runs its message loop, and it answers from inside that
            // loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null) return;
                ComboBox name = All(dialog).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                // A dialog without a DropDown name box is taken for a message box: the timer stops
                // and the box's first button is clicked. A file dialog leaves the timer running,
                // so a message box that follows is answered too.
                if (name == null) { timer.Stop(); All(dialog).OfType<Button>().First().PerformClick(); return; }
                name.Text = file;
                All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        static string LogTail(string name, ref long from)
        {
            // Returns the text added since offset from and moves from to the file's current
            // length. Calling it once before an action and once after therefore yields only what
            // the action wrote. A missing file reads as empty.
            string path = Path.Combine(LanlaNex.Instance.GetLogPath(), name);
            string all = File.Exists(path) ? File.ReadAllText(path) : "";
            // Min keeps Substring in range if the log has become shorter than the stored offset.
            string tail = all.Substring((int)Math.Min(from, all.Length));
            from = all.Length;
            return tail;
        }

        [Fact]
        public void ViewsHandlerFindsTheView()
        {
            Assert.Contains("TDD/FDD Switching", ViewsMEFHandler.Instance.ViewModeNames);
        }

        [Fact]
        public void AtTheWindowsOwnSizeTheSplitViewFitsItsPageAndTheButtonsItsPanel()
        {
            view.Size = new System.Drawing.Size(1031, 465);   // what the main window gives a view at its own size
            // Lets layout run before the bounds are read.
            Application.DoEvents();
            var split = Field<SplitContainer>(view, "scTDD");
            Assert.True(Field<TabPage>(view, "TDD").ClientRectangle.Contains(split.Bounds), split.Bounds.ToString());
            Assert.All(split.Panel1.Controls.OfType<Button>(), b => Assert.InRange(b.Right, 0, split.Panel1.ClientSize.Width));
        }

        [Fact]
        public void ChoosingAPresetFillsTheGridAndTheChart()
        {
            // Setting the preset cell makes the view fill the rows. Preset 1 gives a frame of 5000
            // and a second-region Tx1 stop of 4900.
            Grid[1, 0].Value = DgvData.TDD_PresetProfiles[1];
            Assert.Equal(5000, Grid[1, 1].Value);
            Assert.Equal(4900, Grid[2, (int)DgvData.dgvRows.Tx1Second].Value);
            Series tx1 = Field<Chart>(view, "TDDChart").Series["1"];
            Assert.Equal(new[] { 0.0, 1500, 4000, 4900 }, tx1.Points.SelectMany(p => p.YValues));
            Grid[1, 0].Value = DgvData.TDD_PresetProfiles[DgvData.TDD_PresetProfiles.Length - 1];   // custom keeps the times
            Assert.Equal(5000, Grid[1, 1].Value);
            Assert.Equal("custom", Grid[1, 0].Value);
        }

        [Fact]
        public void SetUpSendsTheStateMachineSetUp()
        {
            // Starts from the disabled state, so the click below sets TDD up rather than turning
            // it off.
            if (Enable.Text == "Disable TDD") Enable.PerformClick();
            // Clears register 0x200 so that the value read at the end can only come from this
            // set-up.
            link.FpgaWrite(0x200, 0);
            long api = 0, errors = 0;
            // Moves both offsets to the current end of the logs, so that only this click's output
            // is checked.
            LogTail("apiLogs.log", ref api); LogTail("errorLogs.log", ref errors);
            Enable.PerformClick();

            Assert.True(Variables.Instance.TddEnabled);
            Assert.Equal("Disable TDD", Enable.Text);
            // the timing block from the grid went up whole: initTDD,1,319, with no error on the way
            Assert.Contains("Link.FpgaTalise.InitTdd_us(1, 319)", LogTail("apiLogs.log", ref api));
            Assert.Equal("", LogTail("errorLogs.log", ref errors));
            byte mask = 0;
            var pair = Talise.RadioCtlCfg2.TalOrx1Orx2PairNoneSelect;
            link.Talise.GetRadioCtlPinMode(ref mask, ref pair);
            // After set-up, the pin mode reads back as mask 3 with the 8/9 ORx pair.
            Assert.Equal(3, mask);
            Assert.Equal(Talise.RadioCtlCfg2.TalOrx1Orx2Pair89Select, pair);
            Assert.Equal(0x90000000u, link.FpgaRead(0x200));
        }

        [Fact]
        public void SaveTimesToLogPutsEachStatementOnItsOwnLine()
        {
            // Runs with TDD enabled, whichever state the previous test left.
            if (Enable.Text != "Disable TDD") Enable.PerformClick();
            Field<Button>(view, "btnSaveTimings").PerformClick();
            var lines = File.ReadAllLines(Path.Combine(link.GetLogPath(), "script.log")).SkipWhile(l => l != "# tddParam_us Timings Start").ToList();
            int made = lines.IndexOf("tddParam_us = DorreRex.TddFsmParams_us()");
            // The line after the constructor must be the first property assignment on its own
            // line.
            Assert.StartsWith("tddParam_us.EnableSecondRegion = ", lines[made + 1]);
        }

        [Fact]
        public void DisableTurnsTddOff()
        {
            if (Enable.Text != "Disable TDD") Enable.PerformClick();
            long errors = 0;
            LogTail("errorLogs.log", ref errors);
            Enable.PerformClick();
            Assert.Equal("", LogTail("errorLogs.log", ref errors));
            Assert.False(Variables.Instance.TddEnabled);
            Assert.Equal("SetUp TDD Timings", Enable.Text);
            // The mask and pair start at values other than those expected, so the asserts pass
            // only if the call overwrites them.
            byte mask = 9;
            var pair = Talise.RadioCtlCfg2.TalOrx1Orx2Pair01Select;
            link.Talise.GetRadioCtlPinMode(ref mask, ref pair);
            Assert.Equal(0, mask);
            Assert.Equal(Talise.RadioCtlCfg2.TalOrx1Orx2PairNoneSelect, pair);
        }

        [Fact]
        public void SaveWritesTheTimingFileAndLoadReadsItBack()
        {
            // A unique temp name per run keeps runs from reading each other's files.
            string file = Path.Combine(Path.GetTempPath(), "tdd" + Guid.NewGuid().ToString("N") + ".txt");
            Grid[1, 0].Value = DgvData.TDD_PresetProfiles[2];
            // The answer is armed before the click, because the click blocks inside the modal
            // dialog until the timer answers it.
            Answer(file);
            Field<Button>(view, "btnSave").PerformClick();
            Assert.StartsWith("TDD ConfigFile", File.ReadAllText(file));

            // Switching to preset 0 (frame 10000) means the load must visibly bring back preset
            // 2's values.
            Grid[1, 0].Value = DgvData.TDD_PresetProfiles[0];
            Assert.Equal(10000, Grid[1, 1].Value);
            Answer(file);
            Field<Button>(view, "btnLoad").PerformClick();
            Assert.Equal(DgvData.TDD_PresetProfiles[2], Grid[1, 0].Value);
            Assert.Equal(4900, Grid[2, (int)DgvData.dgvRows.Tx1].Value);
            Assert.Equal(5000, Grid[1, (int)DgvData.dgvRows.Rx1].Value);
            File.Delete(file);
        }
    }
}
