/*
 * Tests the Config view's device jobs and the Api and GuiVersions calls behind them against the
 * board fixture shared by the "board" collection. Each test gets a new ConfigPages, but LanlaNex,
 * Variables, Api and PlaceHolder are singletons, so state one test leaves behind is seen by the
 * next. The constructor reconnects the link if an earlier test left it down and sets the script
 * action to LogExecute. Tests that disconnect or point the link elsewhere call board.Connect in
 * finally, so later tests still find the board.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DorreRex;
using Telritix.Generic;
using Telritix.Views;
using TaliseApiCommands;
using Xunit;

namespace Tests
{
    /// <summary>The Config view's device jobs and the Api / GuiVersions paths behind them.</summary>
    [Collection("board")]
    public class ConfigPagesTests
    {
        readonly BoardFixture board;
        readonly LanlaNex link = LanlaNex.Instance;
        readonly ConfigPages config = new ConfigPages();
        /// <summary>
        /// One temp folder is shared by every test here; each test writes its own file name in it
        /// and overwrites what a previous run left.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cifr-config")).FullName;

        public ConfigPagesTests(BoardFixture board)
        {
            this.board = board;
            if (!link.hw.Connected) board.Connect();
            // The RAM test checks that failing calls put this action back, so it must be set
            // before every test.
            link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
        }

        [Fact]
        public void ProgramRunsTheSequenceOnTheBoard()
        {
            Assert.True(config.Program());
            Assert.True(Variables.Instance.DeviceProgrammed);
            // Program reads these values back from the board; the rate is compared to two decimal
            // places.
            Assert.Equal(122.88, Variables.Instance.RxSamplingRate, 2);
            Assert.Equal(3, Variables.Instance.Txch);
            Assert.Equal(3, Variables.Instance.Obsch);
            Assert.Equal(new long[] { 100000000, 200000000 }, new[] { Variables.Instance.Bw, Variables.Instance.ObsRxbw });   // the profiles' RF bandwidths, Hz
        }

        [Fact]
        public void ProgramEnablesTheTickedTrackingCalsAndTheChosenRxDataFormat()
        {
            // The chained assignment ticks both boxes. The mask must equal exactly the OR of these
            // two flags, so any other cal left enabled fails the test.
            config.trackingCals1.TrkCalsRx1QEC_value = config.trackingCals1.TrkCalsTx1LOL_value = true;
            config.floatingPoint1.cbMode.Text = "GainWithFloatingPoint";
            Assert.True(config.Program());
            uint cals = 0;
            var format = new TaliseRxDataFormat();
            link.Talise.GetEnabledTrackingCals(ref cals);
            link.Talise.GetRxDataFormat(ref format);
            Assert.Equal((uint)(Talise.TrackingCalMask.Rx1Qec | Talise.TrackingCalMask.Tx1Lol), cals);
            Assert.Equal(TaliseRxDataFormat.RxDataFormatModes.GainWithFloatingPoint, format.FormatSelect);

            // The combo text and the enum name differ here: "GainWithNoCompensation" must map to
            // GainCompensationDisabled.
            config.floatingPoint1.cbMode.Text = "GainWithNoCompensation";
            Assert.True(config.Program());
            link.Talise.GetRxDataFormat(ref format);
            Assert.Equal(TaliseRxDataFormat.RxDataFormatModes.GainCompensationDisabled, format.FormatSelect);
        }

        [Fact]
        public void RamCallsThatFailRestoreTheScriptActionAndTimeout()
        {
            // A failing read returns an empty result. The link's script action and its 3000
            // receive timeout must then be back as they were before the call.
            Assert.Empty(Api.Instance.API_ReadRAM(FpgaTalise.FpgaChannel.Tx1, 0x4000001));   // past the 128 MiB buffer
            Assert.Equal(LanlaNex.DllScriptActions.LogExecute, link.DllScriptAction);
            Api.Instance.API_WriteRAM((FpgaTalise.FpgaChannel)9, new short[4]);   // the board refuses the channel
            Assert.Equal(LanlaNex.DllScriptActions.LogExecute, link.DllScriptAction);
            Assert.Equal(3000, link.hw.ReceiveTimeout);
        }

        [Fact]
        public void InterruptHandlerReturnsItsFailureAsTheStatus()
        {
            uint status = 0;
            var diag = new Talise.GpIntInformation();
            // With the link down, the handler reports the failure as its returned string instead
            // of throwing.
            link.hw.Disconnect();
            try { Assert.Equal("No Hardware Connection", Api.Instance.API_GpIntHandler(ref status, ref diag)); }
            finally { board.Connect(); }
        }

        [Fact]
        public void ProgramWithoutABoardFails()
        {
            link.hw.Disconnect();
            // Both the return value and the DeviceProgrammed flag must show the failure.
            try { Assert.False(config.Program()); Assert.False(Variables.Instance.DeviceProgrammed); }
            finally { board.Connect(); }
        }

        [Fact]
        public void CustomProfileIsUsedUntilCleared()
        {
            // The custom profile gives a 245.76 Rx rate. Clearing it must bring Program back to
            // the default 122.88.
            config.CustomProfileSelect(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resources", "Profiles", "CustomProfile.txt"));
            Assert.True(config.Program());
            Assert.Equal(245.76, Variables.Instance.RxSamplingRate, 2);
            config.CustomProfileClear();
            Assert.True(config.Program());
            Assert.Equal(122.88, Variables.Instance.RxSamplingRate, 2);
        }

        [Fact]
        public void PythonScriptRecordsTheSequenceWithoutSendingIt()
        {
            string file = Path.Combine(dir, "program.py");
            // 0x00 is written first so the final read proves the scripted 0x5A write never reached
            // the board.
            link.SpiWrite(0x0301, 0x00);
            config.SavePythonScript(file);
            string script = File.ReadAllText(file);
            Assert.Contains("Link.hw.Connect(\"" + config.TCP_Address + "\", " + config.PortNum + ")", script);
            Assert.Contains("LoadArm", script);
            Assert.Contains("RunInitCals", script);

            // In this mode Api calls are only written to script.log. The mode is set back so later
            // tests program the device again.
            PlaceHolder.Instance.ProgramDevice = PlaceHolder.UserInstruction.UserCreatePythonScript;
            Api.Instance.API_StartScript("127.0.0.1", board.Port);
            Api.Instance.API_SpiWrite(0x0301, 0x5A);
            Api.Instance.API_StopScript();
            PlaceHolder.Instance.ProgramDevice = PlaceHolder.UserInstruction.UserProgramDevice;
            Assert.Contains("Link.SpiWrite(0x301, 0x5A)", File.ReadAllText(Path.Combine(link.GetLogPath(), "script.log")));
            Assert.Equal(0, link.SpiRead(0x0301));
        }

        [Fact]
        public void SetupFileRestoresAChangedValue()
        {
            string file = Path.Combine(dir, "setup.xml");
            // Column 1, row 0 of the LO grid is changed after saving so that loading has something
            // to restore.
            config.dgvFreqLO[1, 0].Value = "3500";
            config.SaveSetupFile(file);
            config.dgvFreqLO[1, 0].Value = "2400";
            config.LoadSetupFile(file);
            Assert.Equal("3500", config.dgvFreqLO[1, 0].Value.ToString());

            // a file that is not a setup file changes nothing
            config.dgvFreqLO[1, 0].Value = "2700";
            // Overwriting the file with text that is not a setup file checks that a bad load
            // leaves the grid as it was.
            File.WriteAllText(file, "not a setup file");
            config.LoadSetupFile(file);
            Assert.Equal("2700", config.dgvFreqLO[1, 0].Value.ToString());
        }

        [Fact]
        public void MemoryDumpWritesItsFiles()
        {
            string file = Path.Combine(dir, "dump.bin");
            // The file is deleted first so a file left by an earlier run cannot pass the size
            // check.
            File.Delete(file);
            config.MemoryDump(file);
            Assert.True(new FileInfo(file).Length > 0);
            Assert.True(File.Exists(Path.Combine(link.GetLogPath(), "dump.bin")));
        }

        [Fact]
        public void EveryTrackingCalBoxShowsWithoutScrolling()
        {
            // DoEvents lets layout run at this client size before any bounds are read. Every child
            // of the first control in trackingCals1 must then lie inside that control's client
            // rectangle.
            using (var form = new Form { ClientSize = new System.Drawing.Size(1031, 465) })
            {
                config.Dock = DockStyle.Fill;
                form.Controls.Add(config);
                form.Show();
                Application.DoEvents();
                Control boxes = config.trackingCals1.Controls[0];
                Assert.All(boxes.Controls.Cast<Control>(), c => Assert.True(boxes.ClientRectangle.Contains(c.Bounds), c.Text + " " + c.Bounds));
            }
        }

        [Fact]
        public void EvalBoardIsAcceptedOnlyWithItsPcbInfo()
        {
            DataClass.GuiVersions.Instance.ReadEvalBrdEprom(link);
            Assert.True(DataClass.GuiVersions.Instance.ValidRaldarenEvalBrd);

            // another board: every reply names another maker
            var other = new TcpListener(IPAddress.Loopback, 0);
            other.Start();
            new Thread(() =>
            {
                using (var s = other.AcceptSocket())
                    while (s.Receive(new byte[256]) > 0) s.Send(Encoding.ASCII.GetBytes("PCB:Other Devices\n"));
            }) { IsBackground = true }.Start();
            try
            {
                // The link now talks to this listener instead of the board; finally stops the
                // listener and reconnects the board.
                Assert.True(link.hw.Connect("127.0.0.1", ((IPEndPoint)other.LocalEndpoint).Port));
                DataClass.GuiVersions.Instance.ReadEvalBrdEprom(link);
                Assert.False(DataClass.GuiVersions.Instance.ValidRaldarenEvalBrd);
            }
            finally { other.Stop(); board.Connect(); }
        }
    }
}
