/*
 * Collects the board address, RF LO, JESD Np, floating-point mode and tracking-cal choices, and
 * turns them into the Talise programming sequence run through the shared Api singleton. Program
 * and the three script savers all go through RunSequence. RunSequence puts its instruction into
 * the shared PlaceHolder, so the same ProgramSequence steps either program the board or are
 * recorded, and then puts it back. ProgramSequence loads the default or custom profiles chosen by
 * customProfile and the channel fields. It stops with false when the PLL does not lock or the init
 * cals fail. On success it publishes rates, bandwidths and channels into Variables for the data
 * views. Setup files round-trip five named settings through GuiSettings, while the address and
 * port also persist in the user settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DorreRex;
using Telritix.Generic;
using TaliseApiCommands;

namespace Telritix.Views
{
    /// <summary>
    /// The "Config" view: the board's address, the RF LO and the device setup. Program runs the
    /// device programming sequence of TaliseApiCommands.Api; the Create Script menus record the
    /// same sequence. The controls are built in the constructor, so the data views can read them
    /// before the tab is shown.
    /// </summary>
    [Export(typeof(IConfigInterface))]
    public partial class ConfigPages : UserControl, IConfigInterface
    {
        public delegate void ValueChangedEventHandler(Object sender, ValueChangedArgs e);
        public delegate void PauseStatusMonitorHandler(bool status);
        /// <summary>
        /// value is a progress percentage: ProgramSequence reports steps from 5 up to 100, and 0
        /// when a step fails or RunSequence catches an exception.
        /// </summary>
        public delegate void ProgressUpDateHandler(int value, string text);
        /// <summary>
        /// visible is true when the ARM version string reported after loading the ARM contains
        /// "TEST_OBJECT"; armBuild is that whole version string.
        /// </summary>
        public delegate void ArmTestBuildHandler(bool visible, string armBuild);

        /// <summary>
        /// Carries no data, so handlers must read whatever state they need themselves.
        /// </summary>
        public class ValueChangedArgs : EventArgs { }

        /// <summary>Raised when the RF LO in dgvFreqLO changes.</summary>
        public event ValueChangedEventHandler ValueChanged;
        /// <summary>
        /// RunSequence raises this with true before a run and with false in its finally block, so
        /// every pause is paired with a resume even when a step throws.
        /// </summary>
        public event PauseStatusMonitorHandler PauseStatusMonitor;
        public event ProgressUpDateHandler ProgressUpDate;
        public event ArmTestBuildHandler ArmTestBuild;

        // Default profiles of Resources\profileLUT.txt and the ARM and stream images.
        private const string RxProfileName = "Rx 100MHz IQrate 122.88MHz";
        private const string TxProfileName = "Tx 100MHz IQrate 122.88MHz";
        private const string ObsRxProfileName = "ORx 200MHz IQrate 245.76MHz";
        /// <summary>
        /// 122880 kHz, i.e. 122.88 MHz; passed in kHz to the profile, clock and JESD setup, and
        /// multiplied by 1000 (122,880,000 Hz) for the AD9528 on CE boards.
        /// </summary>
        private const uint DeviceClock_kHz = 122880;
        private const uint InitCalMask = 0x37DFF;   // all init cals but external LOL, TxDac and ADC stitching

        /// <summary>
        /// Process-wide singletons shared with the other views: values written into Variables here
        /// are what the data views read after programming.
        /// </summary>
        private Api apiCalls = Api.Instance;
        private PlaceHolder replaceText = PlaceHolder.Instance;
        private Variables taliseVariables = Variables.Instance;
        private ClosingView mClosingDelegate = null;
        private ViewsMEFHandler mViews = null;
        /// <summary>
        /// Empty means the default profiles from Resources; otherwise the path of the selected
        /// custom profile, which switches both LoadProfiles and ProfileFile to the custom sources.
        /// </summary>
        private string customProfile = string.Empty;
        /// <summary>
        /// Both channels are enabled until a custom profile supplies its own channel info;
        /// CustomProfileClear restores these defaults.
        /// </summary>
        private Talise.RxChannel rxChannel = Talise.RxChannel.Rx1Rx2;
        private Talise.TxChannel txChannel = Talise.TxChannel.Tx1Tx2;
        private Talise.ObsRxChannel obsRxChannel = Talise.ObsRxChannel.ObsRx1Rx2;
        /// <summary>
        /// Filled only by LoadProfiles, so they stay null until the first Program, script save or
        /// custom profile selection.
        /// </summary>
        private TaliseProfileData rxProfile, txProfile, obsRxProfile;

        public ConfigPages()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the address text box and the
            // port control created there.
            LoadSettings();
        }

        #region IViewsInterface
        public bool b_SignalFFT { get; set; }
        public int PortNum { get { return (int)nudPortNum.Value; } }
        public string TCP_Address { get { return tbIpAddress.Text; } }
        public ClosingView ClosingDelegate { get { return mClosingDelegate; } set { mClosingDelegate = value; } }
        public ViewsMEFHandler ViewHandler { get { return mViews; } set { mViews = value; } }
        public string GetName { get { return "Config"; } }

        /// <summary>Lower edge of the Rx spectrum plots: minus half the Rx IQ rate, in MHz.</summary>
        public decimal graphMinValue { get { return -(decimal)(taliseVariables.RxSamplingRate / 2.0); } }

        /// <summary>
        /// Hosts this control inside the given panel and always reports success.
        /// </summary>
        public bool CreateView(Form owner, Panel panel)
        {
            panel.Controls.Add(this);
            return true;
        }

        /// <summary>The controls stay: the data views hold trackingCals1 and read the others.</summary>
        public bool DestroyView(bool final = false)
        {
            return true;
        }

        public void UpdateFrequencyInfo_AllViews()
        {
            // Rx and Tx share the single LO cell: a grid value of 3500 sets both RxloFreq and
            // TxloFreq to 3500.0 MHz.
            taliseVariables.RxloFreq = taliseVariables.TxloFreq = (double)RfLo_MHz;
        }

        public void LockDisplay(bool screenEnabled)
        {
            // Disabling the UserControl disables all of its child controls too.
            Enabled = screenEnabled;
        }

        public void Update(object obj)
        {
            // Re-enables the page whatever obj is.
            Enabled = true;
        }

        public void DisconnectClicked()
        {
        }
        #endregion

        #region IConfigInterface
        /// <summary>Programs the device; false when a step fails (reported to the log).</summary>
        public bool Program()
        {
            // UserProgramDevice makes RunSequence act on the board; DeviceProgrammed is also
            // cleared when the run fails.
            bool pass = RunSequence(PlaceHolder.UserInstruction.UserProgramDevice);
            taliseVariables.DeviceProgrammed = pass;
            // The data views take up what was programmed: rates (Tone Parameters' Fs), RF LO, channels.
            if (pass && mViews != null)
                foreach (string view in new[] { "Receive Data", "Transmit Data", "ObsRx Data" })
                {
                    // A view that is not found gives null and is skipped; Update receives this
                    // page so the data view can read the settings from it.
                    ITransceiverInterface data = mViews.GetViewFromTransceiverViews(view);
                    data?.Update(this);
                    data?.UpdateFrequencyInfo_AllViews();
                }
            return pass;
        }

        /// <summary>The board's address and port from the user settings.</summary>
        public void LoadSettings()
        {
            tbIpAddress.Text = DataClass.Properties.Settings.Default.TCP_IPAddress;
            nudPortNum.Value = DataClass.Properties.Settings.Default.TCP_IPPort;
        }

        /// <summary>
        /// AskFile returns null when the dialog is cancelled, and every overload called here
        /// returns at once on null, so a cancel does nothing.
        /// </summary>
        public void SavePythonScript() { SavePythonScript(AskFile(true, "Python (*.py)|*.py")); }
        public void SaveMatlabScript() { SaveMatlabScript(AskFile(true, "Matlab (*.m)|*.m")); }
        public void SaveCScript() { SaveCScript(AskFile(true, "C (*.c)|*.c")); }
        public void SaveSetupFile() { SaveSetupFile(AskFile(true, "Setup (*.xml)|*.xml")); }
        public void LoadSetupFile() { LoadSetupFile(AskFile(false, "Setup (*.xml)|*.xml")); }
        public void MemoryDump() { MemoryDump(AskFile(true, "Binary (*.bin)|*.bin")); }

        /// <summary>Parses the custom profile and loads it to the board; Program uses it from then on.</summary>
        public void CustomProfileSelect(string FileLocation)
        {
            // customProfile is set before LoadProfiles so that the profiles load from the new
            // file. On any exception it is cleared again, so later runs fall back to the default
            // profiles, and the exception still reaches the caller. The channels and label change
            // only after everything succeeds.
            try
            {
                TaliseProfileData.DeviceInfo info = apiCalls.API_readCustomProfileChannelsInfo(FileLocation);
                customProfile = FileLocation;
                // true is passed only to the Rx load, the first of the three, so the profile store
                // is cleared once before the new profile goes in.
                LoadProfiles(true);
                rxChannel = info.RxChannel;
                txChannel = info.TxChannel;
                obsRxChannel = info.ObsRxChannelMask;
                lblProfile.Text = Path.GetFileName(FileLocation);
            }
            catch
            {
                customProfile = string.Empty;
                throw;
            }
        }

        public void CustomProfileClear()
        {
            apiCalls.API_ClearProfiles();
            customProfile = string.Empty;
            rxChannel = Talise.RxChannel.Rx1Rx2;
            txChannel = Talise.TxChannel.Tx1Tx2;
            obsRxChannel = Talise.ObsRxChannel.ObsRx1Rx2;
            // The label goes back to the default Rx profile name, matching what LoadProfiles will
            // use now that customProfile is empty.
            lblProfile.Text = RxProfileName;
        }
        #endregion

        #region Files
        public void SavePythonScript(string fileName) { SaveScript(fileName, PlaceHolder.UserInstruction.UserCreatePythonScript); }
        public void SaveMatlabScript(string fileName) { SaveScript(fileName, PlaceHolder.UserInstruction.UserCreateMatlabScript); }
        /// <summary>
        /// The C script is chosen by UserInitScript; SaveScript writes it from the PlaceHolder
        /// structures instead of copying script.log.
        /// </summary>
        public void SaveCScript(string fileName) { SaveScript(fileName, PlaceHolder.UserInstruction.UserInitScript); }

        public void SaveSetupFile(string fileName)
        {
            if (fileName == null) return;
            GuiSettings guiParams = GuiSettings.Instance;
            guiParams.FileName = fileName;
            // Every value is stored as a string under a fixed name, and LoadSetupFile matches on
            // these same five names.
            guiParams.PageSettings.ConfigSetting = new List<Setting>
            {
                new Setting("System.String", "TCP_Address", TCP_Address),
                new Setting("System.String", "PortNum", PortNum.ToString()),
                new Setting("System.String", "RfLo_MHz", RfLo_MHz.ToString()),
                new Setting("System.String", "Np", ucJesdConfig1.nudNp.Value.ToString()),
                new Setting("System.String", "FloatingPoint", floatingPoint1.cbMode.Text),
            };
            guiParams.SaveGuiParams();
        }

        public void LoadSetupFile(string fileName)
        {
            if (fileName == null) return;
            GuiSettings guiParams = GuiSettings.Instance;
            guiParams.FileName = fileName;
            guiParams.LoadGuiSettings();
            // A file without config settings is treated as empty. Unknown names are ignored and
            // missing names leave their controls unchanged. Non-numeric PortNum or Np text throws
            // FormatException, and an out-of-range port or Np throws from the NumericUpDown.
            foreach (Setting s in guiParams.PageSettings.ConfigSetting ?? new List<Setting>())
            {
                switch (s.Name)
                {
                    case "TCP_Address": tbIpAddress.Text = s.Value; break;
                    case "PortNum": nudPortNum.Value = Convert.ToDecimal(s.Value); break;
                    case "RfLo_MHz": dgvFreqLO[1, 0].Value = s.Value; break;
                    case "Np": ucJesdConfig1.nudNp.Value = Convert.ToDecimal(s.Value); break;
                    case "FloatingPoint": floatingPoint1.cbMode.Text = s.Value; break;
                }
            }
            // Reached only when every setting was applied without throwing.
            guiParams.FileLoadedOk = true;
        }

        /// <summary>Dumps the ARM memory to the file and a copy beside the logs.</summary>
        public void MemoryDump(string fileName)
        {
            if (fileName == null) return;
            apiCalls.API_DumpMemory(fileName);
            // The copy overwrites any same-named file in the log folder and is skipped when the
            // dump produced no file.
            if (File.Exists(fileName))
                File.Copy(fileName, Path.Combine(apiCalls.API_GetLogPath(), Path.GetFileName(fileName)), true);
        }

        private static string AskFile(bool save, string filter)
        {
            // The cast gives both branches of the conditional the common FileDialog type.
            FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            dialog.Filter = filter;
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        /// <summary>Records the programming sequence; the script log or, for C, the init structures.</summary>
        private void SaveScript(string fileName, PlaceHolder.UserInstruction instruction)
        {
            if (fileName == null) return;
            // The file below is written whether or not the sequence passed.
            RunSequence(instruction);
            if (instruction != PlaceHolder.UserInstruction.UserInitScript)
            {
                // Python and Matlab both take the script.log that the recorded run left in the Api
                // log folder.
                File.Copy(Path.Combine(apiCalls.API_GetLogPath(), "script.log"), fileName, true);
                return;
            }
            // Builds a C source from the strings PlaceHolder holds after the recorded run: the
            // init structures, a talInit initializer, the PLL clock structures, then the init cal
            // mask, tracking cal mask and RF PLL frequency as variables.
            File.WriteAllText(fileName, replaceText.ReplaceInitScriptStructures
                + "\ntaliseInit_t talInit =\n{\n" + replaceText.ReplaceInitTaliseStructures + "\n};\n\n"
                + replaceText.ReplacePllClockStructures + "\n\nuint32_t initCalMask = " + replaceText.ReplaceInitCals
                + ";\nuint32_t trackingCalMask = " + replaceText.ReplaceTrackingCals
                + ";\nuint64_t rfPllFrequency_Hz = " + replaceText.ReplaceRfPllFreq + ";\n");
        }
        #endregion

        #region Programming sequence
        /// <summary>
        /// Column 1 of row 0. An empty cell (null) converts to 0, and non-numeric text throws
        /// FormatException.
        /// </summary>
        private decimal RfLo_MHz { get { return Convert.ToDecimal(dgvFreqLO[1, 0].Value); } }

        private string Resources(params string[] names)
        {
            // Resources() with no names gives the Resources folder itself; Resources("ArmFiles",
            // "TaliseArm.bin") gives <app base>\Resources\ArmFiles\TaliseArm.bin.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", Path.Combine(names));
        }

        /// <summary>Runs the sequence as the instruction says: on the board, or recorded as a script.</summary>
        private bool RunSequence(PlaceHolder.UserInstruction instruction)
        {
            bool pass = false;
            // The instruction lives in the shared PlaceHolder for the length of the run. The
            // finally block restores UserProgramDevice, so a failed recording cannot leave later
            // Program calls in recording mode.
            replaceText.ProgramDevice = instruction;
            PauseStatusMonitor?.Invoke(true);
            try
            {
                // Every run is opened with API_StartScript, and the finally block always closes it
                // with API_StopScript, even after an exception.
                apiCalls.API_StartScript(TCP_Address, PortNum);
                pass = ProgramSequence();
            }
            catch (Exception ex)
            {
                // Exceptions do not propagate: they are logged, shown, and progress drops to 0,
                // while pass stays false so the caller just sees a failed run.
                apiCalls.API_LogGUIException(ex);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, ToolModeTest.Instance.ToolMode);
                ProgressUpDate?.Invoke(0, "Programming failed");
            }
            finally
            {
                apiCalls.API_StopScript();
                replaceText.ProgramDevice = PlaceHolder.UserInstruction.UserProgramDevice;
                PauseStatusMonitor?.Invoke(false);
            }
            return pass;
        }

        /// <summary>
        /// Profiles, structures, clocks, FPGA JESD, device init with the PLL check, MCS, ARM and
        /// stream images, RF PLL, init cals, JESD links, tracking cals, radio on.
        /// </summary>
        private bool ProgramSequence()
        {
            // Read once so the two framers, the deframer and the FPGA JESD setup all use the same
            // Np.
            byte np = ucJesdConfig1.NpValue;
            ProgressUpDate?.Invoke(5, "Loading profiles");
            apiCalls.API_ClearProfiles();
            // The profile store was just cleared, so a custom profile is loaded here without a
            // second clear.
            LoadProfiles(false);

            ProgressUpDate?.Invoke(15, "Init structures");
            string gain;
            // ReadFir hands back the filter gain through the shared gain local, which each line
            // copies out before the next call overwrites it.
            apiCalls.RxFirCoeffs = ReadFir(rxProfile, out gain); apiCalls.RxFilterGain = gain;
            apiCalls.TxFirCoeffs = ReadFir(txProfile, out gain); apiCalls.TxFilterGain = gain;
            apiCalls.OrxFirCoeffs = ReadFir(obsRxProfile, out gain); apiCalls.OrxFilterGain = gain;
            apiCalls.API_InitRxStructure(rxChannel, Talise.FramerSelect.FramerA, rxProfile, ReadAdc(rxProfile),
                ProfileFile(rxProfile.FirFilterFileName, "DigitalFilters"), 0, 0, 0, 0, false);
            apiCalls.API_InitTxStructure(Talise.TxAttenStepSize.TxAtten0P05DB, txChannel, Talise.DeframerSelect.DeframerA, 10000, 10000,
                ProfileFile(txProfile.FirFilterFileName, "DigitalFilters"), ReadAdc(txProfile), txProfile);
            apiCalls.API_InitObsRxStructure(obsRxChannel, Talise.ObsRxLoSource.RfPll, Talise.FramerSelect.FramerB,
                ProfileFile(obsRxProfile.FirFilterFileName, "DigitalFilters"), ReadAdc(obsRxProfile), new UInt16[42], obsRxProfile, new Int16[12]);
            apiCalls.API_InitClocks(DeviceClock_kHz, rxProfile.ClkPllFrequency_kHz, rxProfile.ClkPllVcoDiv, rxProfile.ClkPllHsDiv);
            apiCalls.API_InitClocksScript(DeviceClock_kHz, rxProfile.ClkPllFrequency_kHz, rxProfile.ClkPllHsDiv, 0, Talise.RfPllMcs.NoSync);
            // The framer and deframer setup is bracketed by the JESD start and end script calls.
            apiCalls.API_JesdStartScript();
            apiCalls.API_InitFramer(Talise.FramerSelect.FramerA, 0, 0, 0, 4, 32, 1, np, 1, 1, 0x03, 0xE4, 0, 0, 0, 0, 4);
            apiCalls.API_InitFramer(Talise.FramerSelect.FramerB, 0, 0, 0, 2, 32, 1, np, 1, 1, 0x0C, 0xE4, 0, 0, 1, 0, 2);
            apiCalls.API_InitDeframer(Talise.DeframerSelect.DeframerA, 0, 0, 0, 4, 32, 1, 1, 1, 0x0F, 0xE4, 0, 0, 0, np);
            apiCalls.API_JesdEndScript();

            ProgressUpDate?.Invoke(30, "Clocks and JESD set-up");
            // CE boards have the clock chip; the others take their clocks from the FPGA (see Api.API_FinalSysref).
            if (taliseVariables.BoardType.Contains("CE"))
                apiCalls.API_InitAD9528(122880000, 30720000, DeviceClock_kHz * 1000);
            // The Rx, Tx and ObsRx IQ rates come from the loaded profiles, so the FPGA links
            // follow whichever profile set is active.
            apiCalls.API_SetupJesd(DeviceClock_kHz, rxProfile.IqRate_kHz, 4, 0x03, 32, 1, 1, np,
                txProfile.IqRate_kHz, 4, 0x0F, 32, 1, np, obsRxProfile.IqRate_kHz, 2, 0x0C, 32, 1, 1, np,
                FpgaTalise.FpgaFramerSelect.FramerA, FpgaTalise.FpgaDeframerSelect.DeframerA, FpgaTalise.FpgaDeframerSelect.DeframerB, false);

            ProgressUpDate?.Invoke(45, "Initializing the device");
            // Bit 0 of the result signals PLL lock: for example a result of 0x02 has bit 0 clear
            // and fails. Returning here skips MCS, the ARM load and everything after it.
            if ((apiCalls.API_InitTalise(false, false) & 0x01) == 0)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Talise PLL did not lock", ToolModeTest.Instance.ToolMode);
                ProgressUpDate?.Invoke(0, "Talise PLL did not lock");
                return false;
            }
            apiCalls.API_MultiChipSync();

            ProgressUpDate?.Invoke(55, "Loading the ARM");
            // Both images are read from Resources\ArmFiles whatever profile is in use.
            apiCalls.API_ProgramTalise(Resources("ArmFiles", "TaliseArm.bin"), Resources("ArmFiles", "TaliseStream.bin"));
            ArmTestBuild?.Invoke(AutoUpdate.Instance.AppArmVersion.Contains("TEST_OBJECT"), AutoUpdate.Instance.AppArmVersion);

            ProgressUpDate?.Invoke(65, "RF PLL");
            // MHz to Hz: 3500.5 MHz gives 3,500,500,000 Hz. Sub-hertz fractions are truncated, and
            // a negative LO throws OverflowException on the ulong cast.
            ulong rfLo_Hz = (ulong)(RfLo_MHz * 1000000);
            apiCalls.API_SetRfPllLoopFilter(rfLo_Hz);
            apiCalls.API_SetRFPLLFrequencyHelper(Talise.PllName.RfPll, rfLo_Hz, false, false);

            ProgressUpDate?.Invoke(75, "Init calibrations");
            // Any non-zero result stops the sequence, and the code is reported in hex: 64 appears
            // as 0x40.
            int calError = apiCalls.API_InitCals(InitCalMask);
            if (calError != 0)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Init calibrations failed: 0x" + calError.ToString("X"), ToolModeTest.Instance.ToolMode);
                ProgressUpDate?.Invoke(0, "Init calibrations failed");
                return false;
            }

            ProgressUpDate?.Invoke(85, "JESD links");
            apiCalls.API_SetupTalFramer(Talise.FramerSelect.FramerA, FpgaTalise.FpgaDeframerSelect.DeframerA);
            apiCalls.API_SetupTalDeframer(Talise.DeframerSelect.DeframerA, FpgaTalise.FpgaFramerSelect.FramerA);
            apiCalls.API_FinalSysref("FramerA", "DeframerA");

            ProgressUpDate?.Invoke(95, "Tracking calibrations, radio on");
            // Only the exact text "GainWithFloatingPoint" selects that mode; any other text
            // selects GainCompensationDisabled.
            apiCalls.API_SetFloatingPointFormatter(new TaliseRxDataFormat { FormatSelect = floatingPoint1.cbMode.Text == "GainWithFloatingPoint"
                ? TaliseRxDataFormat.RxDataFormatModes.GainWithFloatingPoint : TaliseRxDataFormat.RxDataFormatModes.GainCompensationDisabled });
            TrackingCals t = trackingCals1;   // the ticked boxes, in Talise.TrackingCalMask's bit order
            bool[] ticked = { t.TrkCalsRx1QEC_value, t.TrkCalsRx2QEC_value, t.TrkCalsOrx1QEC_value, t.TrkCalsOrx2QEC_value, t.TrkCalsTx1LOL_value,
                t.TrkCalsTx2LOL_value, t.TrkCalsTx1QEC_value, t.TrkCalsTx2QEC_value, t.TrkCalsRx1Hd2_value, t.TrkCalsRx2Hd2_value };
            UInt16 trackingMask = 0;
            // Bit i is set when ticked[i] is true: Rx1 QEC (bit 0) plus Tx1 LOL (bit 4) gives
            // 0x11. All ten bits fit in the UInt16.
            for (int bit = 0; bit < ticked.Length; bit++) if (ticked[bit]) trackingMask |= (UInt16)(1 << bit);
            apiCalls.API_TrackingCals(trackingMask);
            apiCalls.API_RadioOn();

            // kHz to MHz: 122880 becomes 122.88. These values are published only on success, so a
            // failed run leaves the previous ones in place.
            taliseVariables.RxSamplingRate = rxProfile.IqRate_kHz / 1000.0;
            taliseVariables.TxSamplingRate = txProfile.IqRate_kHz / 1000.0;
            taliseVariables.ObsSamplingRate = obsRxProfile.IqRate_kHz / 1000.0;
            taliseVariables.Bw = rxProfile.RfBw_Hz;
            taliseVariables.ObsRxbw = obsRxProfile.RfBw_Hz;
            taliseVariables.DeviceClock_KHz = DeviceClock_kHz;
            taliseVariables.Rxch = (int)rxChannel;
            taliseVariables.Txch = (int)txChannel;
            taliseVariables.Obsch = (int)obsRxChannel;
            // Finally copies the grid's RF LO into both the Rx and Tx LO, as the data views expect
            // after programming.
            UpdateFrequencyInfo_AllViews();
            ProgressUpDate?.Invoke(100, "Device programmed");
            return true;
        }

        /// <summary>The default profiles from Resources\profileLUT.txt, or the selected custom profile.</summary>
        private void LoadProfiles(bool clearProfiles)
        {
            bool pass = false;
            // Default profiles are looked up by name in the Resources folder, each set up for the
            // fixed device clock.
            if (customProfile.Length == 0)
            {
                rxProfile = apiCalls.API_SetupProfile(Resources(), RxProfileName, DeviceClock_kHz);
                txProfile = apiCalls.API_SetupProfile(Resources(), TxProfileName, DeviceClock_kHz);
                obsRxProfile = apiCalls.API_SetupProfile(Resources(), ObsRxProfileName, DeviceClock_kHz);
                return;
            }
            // Loaded in the order Rx, ObsRx, Tx, and only the Rx call may clear the store.
            rxProfile = apiCalls.API_LoadCustomProfile(customProfile, "Rx", clearProfiles, ref pass);
            obsRxProfile = apiCalls.API_LoadCustomProfile(customProfile, "ObsRx", false, ref pass);
            txProfile = apiCalls.API_LoadCustomProfile(customProfile, "Tx", false, ref pass);
        }

        /// <summary>A profile's ADC or FIR file: under Resources, or in the temp folder where a custom profile puts them.</summary>
        private string ProfileFile(string name, string folder)
        {
            // Custom profile files are expected in the temp folder under their bare file names.
            return customProfile.Length == 0 ? Resources(folder, name) : Path.Combine(Path.GetTempPath(), name);
        }

        private UInt16[] ReadAdc(TaliseProfileData profile)
        {
            // Only the first line is used, split on tabs: "12\t34" gives {12, 34}. An empty file
            // throws IndexOutOfRangeException, and an empty or non-numeric field, such as one left
            // by a trailing tab, throws FormatException.
            return Array.ConvertAll(File.ReadAllLines(ProfileFile(profile.AdcProfileFileName, "ADCProfiles"))[0].Split('\t'), UInt16.Parse);
        }

        /// <summary>FIR coefficients and gain of a filter file (for the C init script).</summary>
        private List<double> ReadFir(TaliseProfileData profile, out string gain)
        {
            List<double> coefs = new List<double>();
            double coef;
            // The gain stays "0" when no FIR_GAIN line exists. A line "FIR_GAIN=-6 dB" gives "-6",
            // and when there are several such lines the last one wins.
            gain = "0";
            foreach (string line in File.ReadAllLines(ProfileFile(profile.FirFilterFileName, "DigitalFilters")))
            {
                if (line.Contains("FIR_GAIN="))
                    gain = line.Split('=')[1].Replace("dB", "").Trim();
                else if (double.TryParse(line, out coef))
                    coefs.Add(coef);
            }
            return coefs;
        }

        private void dgvFreqLO_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Raised for a change to any cell of the grid, not only the LO cell; listeners read
            // the new value themselves.
            ValueChanged?.Invoke(this, new ValueChangedArgs());
        }

        private void SaveAddress(object sender, EventArgs e)
        {
            // Stores the current address and port as the user defaults that LoadSettings reads
            // back when the page is next built.
            DataClass.Properties.Settings.Default.TCP_IPAddress = TCP_Address;
            DataClass.Properties.Settings.Default.TCP_IPPort = PortNum;
            DataClass.Properties.Settings.Default.Save();
        }
        #endregion
    }
}
