/*
 * Drives the transceiver, its FPGA and link.Ad9528 through the shared LanlaNex link, or turns the
 * same calls into a recorded Python script or C init-structure text. PlaceHolder.ProgramDevice
 * picks the path: in UserInitScript mode most methods return at once or append C text to
 * PlaceHolder strings, and in the other modes they take apiLock and call link.Talise,
 * link.FpgaTalise or link.Ad9528, adding Python around the link's record with AddString and
 * AddHeader. Most methods log exceptions through link.AddError and return defaults. The
 * clock-chip, initialise, ARM-load, calibration-wait and link-status steps rethrow so a sequence
 * stops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using DorreRex;
using Telritix.Generic;

namespace TaliseApiCommands
{
    public class Api
    {
        #region DATA MEMBERS
        public static object rxOrxLock = new object();
        /// <summary>
        /// Shared instance returned by Instance. Code that uses it shares apiLock, FHLock,
        /// checkHeader and the FIR lists below, so their state carries over from one call sequence
        /// to the next.
        /// </summary>
        public static readonly Api ApiInstance = new Api();
        /// <summary>
        /// Shared board state read and written here. BoardType picks the SYSREF source through a
        /// "CE" substring test, TxDataProgrammed follows the transmit start and the ARM load, and
        /// TxSyncStatus and RxSyncStatus hold the result of the last link checks.
        /// </summary>
        private Telritix.Generic.Variables taliseVariables = Telritix.Generic.Variables.Instance;
        /// <summary>
        /// Source of ProgramDevice, which most methods test first. It also holds the C fragments
        /// (ReplaceInitTaliseStructures, ReplaceFramer, ReplaceInitCals and others) that
        /// init-script mode builds up across many calls.
        /// </summary>
        private Telritix.Generic.PlaceHolder replaceText = Telritix.Generic.PlaceHolder.Instance;
        /// <summary>
        /// The hardware link and script recorder. Its DllScriptAction decides whether a device call
        /// is recorded, executed or both, and this class reads and sets hw.Connected and
        /// hw.ReceiveTimeout.
        /// </summary>
        private LanlaNex link = LanlaNex.Instance;
        private byte write = 1;

        /// <summary>
        /// Rx FIR coefficients, set by callers through RxFirCoeffs. In init-script mode
        /// API_InitClocks writes them out as the rxFirCoefs array and API_InitRxProfiles writes
        /// their Count as numFirCoefs. The list must therefore not change between those two calls,
        /// or the declared size and the count disagree.
        /// </summary>
        private List<double> privateRxFirCoeffs = new List<double>();
        /// <summary>
        /// Inserted verbatim after ".gain_dB = " in the generated C; a null value leaves the field
        /// blank.
        /// </summary>
        private String privateRxFilterGain;
        /// <summary>
        /// Stored and returned by RxNumCoeffs only; the generated C takes its count from the list.
        /// </summary>
        private int privateRxNumCoeffs;

        /// <summary>
        /// Tx counterpart of the Rx FIR fields, read by API_InitClocks for txFirCoefs and by
        /// API_InitTxProfiles for numFirCoefs and gain_dB.
        /// </summary>
        private List<double> privateTxFirCoeffs = new List<double>();
        private String privateTxFilterGain;
        private int privateTxNumCoeffs;

        /// <summary>
        /// ORx counterpart, read by API_InitClocks and API_InitObsProfiles; the C array it becomes
        /// is named obsrxFirCoefs.
        /// </summary>
        private List<double> privateOrxFirCoeffs = new List<double>();
        private String privateOrxFilterGain;
        private int privateOrxNumCoeffs;

        #region TDD_16Mar16_SP
        /// <summary>
        /// Toggled by each hardware-mode API_InitFramer call so that one "Init Jesd" header covers
        /// a pair of framer inits.
        /// </summary>
        private bool checkHeader = false;
        #endregion
        /// <summary>
        /// Most device calls in this class run inside this lock. Monitor locks are re-entrant, so a
        /// method that already holds it can take it again on the same thread. Examples are the hop
        /// methods calling RunFhmCals and the attenuation reads calling API_SpiRead.
        /// </summary>
        public object apiLock =new object();
        /// <summary>
        /// Held for a whole hopping run, so the two hop methods cannot overlap. Each board step
        /// inside still takes apiLock on its own, so other callers can reach the link between hops
        /// and during the dwell sleeps.
        /// </summary>
        public object FHLock = new object();

        /// <summary>
        /// log4net logger named GuiErrorLogger; in this file only API_LogGUIException writes to it.
        /// </summary>
        private static readonly log4net.ILog logError = log4net.LogManager.GetLogger("GuiErrorLogger");
        #endregion

        #region ACCESSORS
        /// <summary>
        /// Returns the same object as ApiInstance.
        /// </summary>
        public static Api Instance
        {
            get { return ApiInstance; }
        }
        /// <summary>
        /// The setter swaps in a new list object. The init-script writers read whichever list is
        /// current at the moment they run.
        /// </summary>
        public List<double> RxFirCoeffs
        {
            get { return privateRxFirCoeffs; }
            set { privateRxFirCoeffs = value; }
        }
        /// <summary>
        /// Text for the Rx gain_dB field in the generated C.
        /// </summary>
        public String RxFilterGain
        {
            get { return privateRxFilterGain; }
            set { privateRxFilterGain = value; }
        }

        #region TDD_16Mar16_SP
        /// <summary>
        /// Setting this false before a pair of framer inits makes the first init of the pair add
        /// the header.
        /// </summary>
        public bool CheckHeader
        {
            get { return checkHeader; }
            set { checkHeader = value; }
        }
        #endregion

        /// <summary>
        /// The generator does not read this; numFirCoefs comes from RxFirCoeffs.Count.
        /// </summary>
        public int RxNumCoeffs
        {
            get { return privateRxNumCoeffs; }
            set { privateRxNumCoeffs = value; }
        } 

        /// <summary>
        /// Read by API_InitClocks for txFirCoefs and by API_InitTxProfiles for the Tx numFirCoefs.
        /// </summary>
        public List<double> TxFirCoeffs
        {
            get { return privateTxFirCoeffs; }
            set { privateTxFirCoeffs = value; }
        }
        /// <summary>
        /// Text for the Tx gain_dB field in the generated C.
        /// </summary>
        public String TxFilterGain
        {
            get { return privateTxFilterGain; }
            set { privateTxFilterGain = value; }
        }
        /// <summary>
        /// Stored only, like RxNumCoeffs.
        /// </summary>
        public int TxNumCoeffs
        {
            get { return privateTxNumCoeffs; }
            set { privateTxNumCoeffs = value; }
        }

        /// <summary>
        /// Read by API_InitClocks for obsrxFirCoefs and by API_InitObsProfiles for the ORx
        /// numFirCoefs.
        /// </summary>
        public List<double> OrxFirCoeffs
        {
            get { return privateOrxFirCoeffs; }
            set { privateOrxFirCoeffs = value; }
        }
        /// <summary>
        /// Text for the ORx gain_dB field in the generated C.
        /// </summary>
        public String OrxFilterGain
        {
            get { return privateOrxFilterGain; }
            set { privateOrxFilterGain = value; }
        }
        /// <summary>
        /// Stored only, like RxNumCoeffs.
        /// </summary>
        public int OrxNumCoeffs
        {
            get { return privateOrxNumCoeffs; }
            set { privateOrxNumCoeffs = value; }
        } 
        #endregion

        #region PUBLIC FUNCTIONS
        /// <summary>
        /// Starts a recording, sets how the following calls are handled for the current
        /// ProgramDevice mode, then writes the version header. address and portNum are only written
        /// into the Python prelude's Connect line; this method does not connect to a board.
        /// </summary>
        public void API_StartScript(String address, int portNum)
        {
            // Recording starts before the mode branch, so the prelude lines added below land at
            // the top of the new script.
            link.StartCreateScript();
            
            // The MATLAB, Python and init-script modes all record calls rather than sending them.
            // Only UserProgramDevice with a connected board drives the hardware directly.
            if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.UserCreateMatlabScript)
            {
                link.DllScriptAction = LanlaNex.DllScriptActions.LogOnly;
            }
            else if(replaceText.ProgramDevice == PlaceHolder.UserInstruction.UserCreatePythonScript)
            {
                link.DllScriptAction = LanlaNex.DllScriptActions.LogOnly;
                API_PythonStartOfFile(address, portNum);
            }
            else if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.UserInitScript)
            {
                // clearStrings runs before any call of this run appends its C fragments.
                replaceText.clearStrings();
                link.DllScriptAction = LanlaNex.DllScriptActions.LogOnly;
            }
            else if (replaceText.ProgramDevice == PlaceHolder.UserInstruction.UserProgramDevice)
            {
                // Without a connected board, device mode still yields a complete recorded script,
                // because LogOnly records without executing.
                if (link.hw.Connected == true)
                {
                    link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
                }
                else
                {
                    link.DllScriptAction = LanlaNex.DllScriptActions.LogOnly;
                }
                // Both the Python and device modes start the recorded file with the Python
                // prelude, which connects to the board.
                API_PythonStartOfFile(address, portNum);
            }
            // Added in every mode. A mode not listed above keeps its earlier DllScriptAction and
            // gets only this header.
            link.AddHeader(AutoUpdate.Instance.VersionStmt);
            
        }
        /// <summary>
        /// Counterpart of API_StartScript. The epilogue's "if(Connect == 1)" relies on the Connect
        /// variable that API_PythonStartOfFile defines. The reset of DllScriptAction below depends
        /// only on hw.Connected, whatever mode was active.
        /// </summary>
        public void API_StopScript()
        {
            // MATLAB scripts get no Python epilogue.
            if (replaceText.ProgramDevice != PlaceHolder.UserInstruction.UserCreateMatlabScript)
            {
                API_PythonEndOfFile();
            }
            // The epilogue is added before recording stops, so the disconnect lines end up inside
            // the recorded file.
            link.StopCreateScript();

            // After a script is finished, calls go to hardware if a board is connected and are
            // otherwise recorded.
            if (link.hw.Connected == true)
            {
                link.DllScriptAction = LanlaNex.DllScriptActions.LogExecute;
            }
            else
            {
                link.DllScriptAction = LanlaNex.DllScriptActions.LogOnly;
            }
        }
        /// <summary>
        /// Adds a header to the recording. There is no mode check and no exception handling, so a
        /// link error reaches the caller.
        /// </summary>
        public void API_AddHeader(String header)
        {
            link.AddHeader(header);
        }
        /// <summary>
        /// Returns the link's log path, or an empty string if GetLogPath throws. That exception is
        /// not logged.
        /// </summary>
        public String API_GetLogPath()
        {
            string API_LogPath = string.Empty;
            try
            {
                API_LogPath = link.GetLogPath();
            }
            catch (Exception e)
            {

            }
            return API_LogPath;
        }
        /// <summary>
        /// Stops FPGA transmit data. TxDataProgrammed is left as it was, unlike API_StartTxData,
        /// which sets it.
        /// </summary>
        public void API_StopTxData()
        {
            try
            {

                // Init-script mode returns before taking the lock, as most methods here do, so no
                // device call or recording happens.
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                    return;
                lock (apiLock)
                {
                    link.FpgaTalise.StopTxData();
                }
            }
            catch (Exception ex)
            {
                link.AddError(ex.ToString());
            }
        }
        /// <summary>
        /// Brings up link.Ad9528 from the given VCXO, reference and output frequencies. In
        /// init-script mode only the C PLL structure is written. The reset, init, sleep and enable
        /// steps return at once and the lock wait reports true, so the sequence completes without a
        /// device.
        /// </summary>
        public void API_InitAD9528(uint vcxoClk, uint refClk, uint clockFreqOut)
        {
            try
            {
                // Steps run in order: structure, reset, init, 500 ms settle, PLL-lock wait, then
                // outputs enabled. Errors are logged and rethrown so the caller stops programming.
                API_InitDeviceDataStructureFor9369CE02A(vcxoClk, refClk, clockFreqOut);
                API_ResetAd9528();
                API_InitAd9528();
                API_Sleep(500);
                // API_Ad9528WaitPllLock logs and swallows its own exceptions, so false here means
                // either no lock or a failed wait. Both end in the InvalidOperationException
                // below.
                Boolean pllLockSuccess = API_Ad9528WaitPllLock();
                if (!pllLockSuccess)
                {
                    throw new InvalidOperationException("AD9528 PLL did not lock");
                }
                API_EnableAd9528ClockOutputs();
            }
            catch (Exception exception)
            {
                link.AddError(exception.ToString());
                throw exception;
            }
        }
        /// <summary>
        /// Resets the FPGA side and clears device profiles in this order: SPI channel, FPGA
        /// registers, FPGA IP clear-all reset, profile clear. Each helper logs and swallows its own
        /// errors, so later steps still run after an earlier one fails. In init-script mode every
        /// step returns at once.
        /// </summary>
        public void API_ClearProfiles()
        {
            try
            {
                API_SetSpiChannel();
                API_ResetFpgaRegisters();
                API_ResetFpgaIp(FpgaTalise.FpgaResets.ClearAllRst);
                API_InitClearProfiles();
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// True when the link's PCB description contains "B0", for example a description ending in
        /// "Rev B0". A null description or any read failure is logged and gives false.
        /// </summary>
        public bool API_CheckB0()
        {
            string pcbDescript = string.Empty;
            bool check = false;
            try
            {
                pcbDescript = link.GetPcbDescript();
                if(pcbDescript.Contains("B0"))
                {
                    check = true;
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return check;
        }
        /// <summary>
        /// Acts only in init-script mode, where it appends the .clocks member of the C init
        /// structure; other modes do nothing. Enums are written with DorreRex.Enums.ToApiEnum, and
        /// externalLo as its number.
        /// </summary>
        public void API_InitClocksScript(uint deviceClock_kHz, uint clkPllVcoFreq_kHz, Talise.HsDiv clkPllHsDiv, Byte externalLo, Talise.RfPllMcs rfpllSyncMode)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    // The text ends in "}," because it is one member of a larger C initializer;
                    // other methods append further members to the same string.
                    replaceText.ReplaceInitTaliseStructures += "    /* Digital Clock Settings */\n";
                    replaceText.ReplaceInitTaliseStructures += "    .clocks = \n    {\n";
                    replaceText.ReplaceInitTaliseStructures += "        .deviceClock_kHz = " + deviceClock_kHz.ToString() + ",            /* CLKPLL and device reference clock frequency in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .clkPllVcoFreq_kHz = " + clkPllVcoFreq_kHz.ToString() + ",        /* CLKPLL VCO frequency in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .clkPllHsDiv = " + DorreRex.Enums.ToApiEnum(clkPllHsDiv) + ",            /* CLKPLL high speed clock divider */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .rfPllUseExternalLo = " + externalLo + ",                /* 1= Use external LO for RF PLL, 0 = use internal LO generation for RF PLL */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .rfPllPhaseSyncMode = " + DorreRex.Enums.ToApiEnum(rfpllSyncMode) + "                /* RFPLL MCS (Phase sync) mode */\n    },\n\n";
                    
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Init-script only: opens the .jesd204Settings block. API_InitFramer and API_InitDeframer
        /// append their members after it. API_JesdEndScript must follow to write the serializer
        /// fields and close the brace.
        /// </summary>
        public void API_JesdStartScript()
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    replaceText.ReplaceInitTaliseStructures += "    /* JESD204B settings */\n    .jesd204Settings = \n    {\n";
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Init-script only: writes the serializer, deserializer and SYSREF LVDS members with fixed
        /// values, and the closing brace of the block that API_JesdStartScript opened. None of
        /// these values come from parameters.
        /// </summary>
        public void API_JesdEndScript()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    replaceText.ReplaceInitTaliseStructures += "        .serAmplitude = 15,                    /* Serializer amplitude setting. Default = 15. Range is 0..15 */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .serPreEmphasis = 1,                /* Serializer pre-emphasis setting. Default = 1 Range is 0..4 */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .serInvertLanePolarity = 0,            /* Serializer Lane PN inversion select. Default = 0. Where, bit[0] = 1 will invert lane [0], bit[1] = 1 will invert lane 1, etc. */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .desInvertLanePolarity = 0,            /* Deserializer Lane PN inversion select.  bit[0] = 1 Invert PN of Lane 0, bit[1] = Invert PN of Lane 1, etc */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .desEqSetting = 1,                    /* Deserializer Equalizer setting. Applied to all deserializer lanes. Range is 0..4 */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .sysrefLvdsMode = 1,                /* Use LVDS inputs on Talise for SYSREF */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .sysrefLvdsPnInvert = 0              /*0= Do not PN invert SYSREF */\n";
                    replaceText.ReplaceInitTaliseStructures += "    }";
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// In hardware mode this programs the clock settings on the device. In init-script mode it
        /// writes no clock values, since API_InitClocksScript does that, and emits the three FIR
        /// coefficient arrays instead.
        /// </summary>
        public void API_InitClocks(uint deviceClock_kHz, uint clkPllVcoFreq_kHz, byte clkPllVcoDiv, Talise.HsDiv clkPllHsDiv)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    // In init-script mode this call emits the three FIR coefficient arrays as C
                    // int16 arrays, each sized from the current list count.
                    replaceText.ReplaceInitScriptStructures += CreateInitScript("int16_t txFirCoefs[" + privateTxFirCoeffs.Count + "] = {", privateTxFirCoeffs.ToArray());
                    replaceText.ReplaceInitScriptStructures += CreateInitScript("int16_t rxFirCoefs[" + privateRxFirCoeffs.Count + "] = {", privateRxFirCoeffs.ToArray());
                    replaceText.ReplaceInitScriptStructures += CreateInitScript("int16_t obsrxFirCoefs[" + privateOrxFirCoeffs.Count + "] = {", privateOrxFirCoeffs.ToArray());
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.InitClocks(deviceClock_kHz, clkPllVcoFreq_kHz, clkPllVcoDiv, clkPllHsDiv);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Passes the Rx profile to API_InitRxProfiles, then the channel and framer to
        /// API_InitRxSettings. In init-script mode the first call opens the .rx member and the
        /// second closes it, so they must run in this order. In hardware mode only
        /// API_InitRxSettings reaches the device.
        /// </summary>
        public void API_InitRxStructure(Talise.RxChannel rxChannel, Talise.FramerSelect framerId, TaliseProfileData rxProfile, UInt16[] rxAdcProfile, String firPath, int BandACenterFreq,
                                        UInt32 BandAInputBw, int BandANco1Freq, int BandANco2Freq, bool doNotPrint)
        {
            try
            {
                // DdcMode is cast to Talise.RxDdcMode. Only band A NCO values are passed, because
                // API_InitRxProfiles writes band B as zeros.
                API_InitRxProfiles(rxProfile.FirDecimation, rxProfile.Dec5Int5, rxProfile.Hb1Decimation, rxProfile.IqRate_kHz, rxProfile.RfBw_Hz,
                                rxProfile.BaseBandFilter3dB_kHz, rxAdcProfile, (Talise.RxDdcMode)rxProfile.DdcMode, BandACenterFreq, BandAInputBw, BandANco1Freq, BandANco2Freq);
                // doNotPrint matters only in init-script mode, where it suppresses the framer
                // enable and status code.
                API_InitRxSettings(rxChannel, framerId, doNotPrint);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Tx counterpart of API_InitRxStructure: the profile call opens .tx and the settings call
        /// closes it. rxAdcProfile is written as the Tx loopback ADC profile.
        /// </summary>
        public void API_InitTxStructure(Talise.TxAttenStepSize txStepSize, Talise.TxChannel txChannels, Talise.DeframerSelect deframerId, UInt16 tx1Atten_mdB,
                                        UInt16 tx2Atten_mdB, String firPath, UInt16[] rxAdcProfile, TaliseProfileData txProfile)
        {
            try
            {
                // The profile's FirDecimation is passed as the FIR interpolation, Dec5Int5 as the
                // Int5 interpolation, and TxDacFilter3dB_kHz as the DAC 3 dB corner.
                API_InitTxProfiles(txProfile.AdcDacDiv, txProfile.FirDecimation, txProfile.Hb1Decimation, txProfile.Hb2Interpolation, txProfile.Hb3Interpolation, 
                                txProfile.Dec5Int5, txProfile.IqRate_kHz, txProfile.PrimarySigBw_Hz, txProfile.RfBw_Hz, txProfile.TxDacFilter3dB_kHz,             
                                txProfile.BaseBandFilter3dB_kHz, rxAdcProfile);
                API_InitTxSettings(txStepSize, txChannels, tx1Atten_mdB, tx2Atten_mdB, deframerId);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// ORx counterpart: API_InitObsProfiles opens .obsRx and API_InitObsRxSettings closes it.
        /// Both ADC profiles and the merge filter are passed through. In init-script mode the merge
        /// filter must hold at least twelve taps.
        /// </summary>
        public void API_InitObsRxStructure(Talise.ObsRxChannel obsRxChannel, Talise.ObsRxLoSource obsRxLoSource, Talise.FramerSelect framerId, String firPath, 
                                        UInt16[] orxAdcLowPassProfile, UInt16[] orxAdcBandPassProfile, TaliseProfileData obsProfile, Int16[] orxMergeFilter)
        {
            try
            {
                API_InitObsProfiles(obsProfile.AdcDacDiv, obsProfile.FirDecimation, obsProfile.Dec5Int5, obsProfile.Hb1Decimation, obsProfile.IqRate_kHz,
                                    obsProfile.RfBw_Hz, obsProfile.BaseBandFilter3dB_kHz, orxAdcLowPassProfile, orxAdcBandPassProfile, (Talise.OrxDdcMode)obsProfile.DdcMode, orxMergeFilter);
                API_InitObsRxSettings(obsRxChannel, obsRxLoSource, framerId);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Init-script mode writes a .deframerA or .deframerB member inside the JESD block that
        /// API_JesdStartScript opened. Other modes call InitJesd204bDeframer under apiLock.
        /// </summary>
        public void API_InitDeframer(Talise.DeframerSelect deframerId, Byte deviceID, Byte laneID, Byte bankID, Byte m, Byte k, Byte s, Byte scramble, Byte externalSysref,
                                    Byte deserializerLanesEnabled, Byte deserializerLaneCrossbar, Byte lmfcOffset, Byte newSysrefOnRelink, Byte syncbOutSelect, Byte np)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    if (deframerId == Talise.DeframerSelect.DeframerA)
                    {
                        replaceText.ReplaceInitTaliseStructures += "        /* Deframer A settings */\n";
                        replaceText.ReplaceInitTaliseStructures += "        .deframerA = \n        {\n";
                    }
                    else if (deframerId == Talise.DeframerSelect.DeframerB)
                    {
                        replaceText.ReplaceInitTaliseStructures += "        /* Deframer B settings */\n";
                        replaceText.ReplaceInitTaliseStructures += "        .deframerB = \n        {\n";
                    }
                    // Each member line carries its own C comment text. Values are decimal, except
                    // the two lane fields below.
                    replaceText.ReplaceInitTaliseStructures += "            .bankId = " + bankID.ToString() + ",                    /* bankId extension to Device ID (Valid 0..15) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .deviceId = " + deviceID.ToString() + ",                    /* deviceId  link identification number. (Valid 0..255) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .lane0Id = " + laneID.ToString() + ",                    /* lane0Id Lane0 ID. (Valid 0..31) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .M = " + m.ToString() + ",                            /* M  number of DACss (0, 2, or 4) - 2 DACs per transmit chain */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .K = " + k.ToString() + ",                        /* K  #frames in a multiframe (default=32), F*K=multiple of 4. (F=2*M/numberOfLanes) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .scramble = " + scramble.ToString() + ",                    /* scramble  scrambling off if scramble= 0 */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .externalSysref = " + externalSysref.ToString() + ",            /* externalSysref  0= use internal SYSREF, 1= external SYSREF */\n";
                    // Lane masks are written as two-digit hex; for example, 3 becomes 0x03 and 15
                    // becomes 0x0F.
                    replaceText.ReplaceInitTaliseStructures += "            .deserializerLanesEnabled = 0x" + deserializerLanesEnabled.ToString("X2") + ",    /* deserializerLanesEnabled  bit per lane, [0] = Lane0 enabled */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .deserializerLaneCrossbar = 0x" + deserializerLaneCrossbar.ToString("X2") + ",    /* deserializerLaneCrossbar */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .lmfcOffset = " + lmfcOffset.ToString() + ",                /* lmfcOffset	 LMFC offset value to adjust deterministic latency */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .newSysrefOnRelink = " + newSysrefOnRelink.ToString() + ",            /* newSysrefOnRelink */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .syncbOutSelect = " + syncbOutSelect.ToString() + ",                /* SYNCBOUT0/1 select */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .Np = " + np.ToString() + ",                /* Np (converter sample resolution) */\n";
                    // These members have no parameters and are written with fixed values.
                    replaceText.ReplaceInitTaliseStructures += "            .syncbOutLvdsMode = 1,\n";
                    replaceText.ReplaceInitTaliseStructures += "            .syncbOutLvdsPnInvert = 0,\n";
                    replaceText.ReplaceInitTaliseStructures += "            .syncbOutCmosSlewRate = 0,\n";
                    replaceText.ReplaceInitTaliseStructures += "            .syncbOutCmosDriveLevel = 0,\n";
                    replaceText.ReplaceInitTaliseStructures += "            .enableManualLaneXbar = 0 /* 0=auto, 1=manual */\n        },\n";
                }
                else
                {
                    lock (apiLock)
                    {
                        // The device call takes deviceID, laneID and bankID in that order, which
                        // differs from the C member order above. Fixed bytes follow np.
                        link.Talise.InitJesd204bDeframer(deframerId, deviceID, laneID, bankID, m, k, scramble, externalSysref, deserializerLanesEnabled, deserializerLaneCrossbar,
                                                        lmfcOffset, newSysrefOnRelink, syncbOutSelect, np, 0x01, 0x00, 0x00, 0x00, 0x00);
                    }
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Same split as API_InitDeframer, for framer A or B. f is written only into the generated
        /// C, and s is passed only to the device call.
        /// </summary>
        public void API_InitFramer(Talise.FramerSelect framerId, Byte bankID, Byte deviceID, Byte laneID, Byte framerM, Byte k, Byte s, Byte np, Byte scramble, Byte externalSysref,
                                    Byte serializerLanesEnabled, Byte serializerLaneCrossbar, Byte framerLmcfOffset, Byte framerNewSysrefOnRelink, Byte framerObsRxSyncbSelect, Byte framerOverSample, Byte f)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    if (framerId == Talise.FramerSelect.FramerA)
                    {
                        replaceText.ReplaceInitTaliseStructures += "        /* Framer A settings */\n";
                        replaceText.ReplaceInitTaliseStructures += "        .framerA = \n        {\n";
                    }
                    else if (framerId == Talise.FramerSelect.FramerB)
                    {
                        replaceText.ReplaceInitTaliseStructures += "        /* Framer B settings */\n";
                        replaceText.ReplaceInitTaliseStructures += "        .framerB = \n        {\n";
                    }
                    replaceText.ReplaceInitTaliseStructures += "            .bankId = " + bankID.ToString() + ",                    /* JESD204B Configuration Bank ID -extension to Device ID (Valid 0..15) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .deviceId = " + deviceID.ToString() + ",                    /* JESD204B Configuration Device ID - link identification number. (Valid 0..255) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .lane0Id = " + laneID.ToString() + ",                    /* JESD204B Configuration starting Lane ID.  If more than one lane used, each lane will increment from the Lane0 ID. (Valid 0..31) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .M = " + framerM.ToString() + ",                            /* number of ADCs (0, 2, or 4) - 2 ADCs per receive chain */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .K = " + k.ToString() + ",                        /* number of frames in a multiframe (default=32), F*K must be a multiple of 4. (F=2*M/numberOfLanes) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .F = " + f.ToString() + ",                            /* F (number of bytes per frame) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .Np = " + np.ToString() + ",                            /* Np (converter sample resolution) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .scramble = " + scramble.ToString() + ",                    /* scrambling off if framerScramble= 0, if framerScramble>0 scramble is enabled. */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .externalSysref = " + externalSysref.ToString() + ",            /* 0=use internal SYSREF, 1= use external SYSREF */\n";
                    // Written as two-digit hex, as in API_InitDeframer.
                    replaceText.ReplaceInitTaliseStructures += "            .serializerLanesEnabled = 0x" + serializerLanesEnabled.ToString("X2") + ",    /* serializerLanesEnabled - bit per lane, [0] = Lane0 enabled, [1] = Lane1 enabled */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .serializerLaneCrossbar = 0x" + serializerLaneCrossbar.ToString("X2") + ",    /* serializerLaneCrossbar */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .lmfcOffset = " + framerLmcfOffset.ToString() + ",                /* lmfcOffset - LMFC offset value for deterministic latency setting */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .newSysrefOnRelink = " + framerNewSysrefOnRelink.ToString() + ",            /* newSysrefOnRelink */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .syncbInSelect = " + framerObsRxSyncbSelect.ToString() + ",                /* syncbInSelect; */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .overSample = " + framerOverSample.ToString() + ",                    /* 1=overSample, 0=bitRepeat */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .syncbInLvdsMode = 1,\n";
                    replaceText.ReplaceInitTaliseStructures += "            .syncbInLvdsPnInvert = 0,\n";
                    replaceText.ReplaceInitTaliseStructures += "            .enableManualLaneXbar = 0 /* 0=auto, 1=manual */\n        },\n";
                }
                else
                {
                    lock (apiLock)
                    {
                        #region TDD_16Mar16_SP
                        // This flag toggles on every framer init. The "Init Jesd" header is added
                        // on the first call of a pair and skipped on the second, so one header
                        // covers framer A and framer B.
                        if (!checkHeader)
                        {
                            link.AddHeader("Init Jesd");
                            checkHeader = true;
                        }
                        else
                        {
                            checkHeader = false;
                        }
                        #endregion
                        // The header is added before this call, so the recorded framer line
                        // appears under it.
                        link.Talise.InitJesd204bFramer(framerId, bankID, deviceID, laneID, framerM, k, s, np, scramble, externalSysref,
                                                        serializerLanesEnabled, serializerLaneCrossbar, framerLmcfOffset, framerNewSysrefOnRelink, framerObsRxSyncbSelect, framerOverSample, 0x01, 0x00, 0x00);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Resets and initializes the device, sets DAC full scale unless it is an Rx device, and
        /// returns the PLL lock byte. Only the initialise step rethrows. Reset, DAC boost and the
        /// lock read log their errors and continue, so a failed reset still leads to an initialise
        /// attempt.
        /// </summary>
        public byte API_InitTalise(Boolean dacEnable, Boolean isRxDevice)
        {
            byte talPllLockStatus = 0x00;
            try
            {
                API_ResetDevice();
                API_TaliseInitialise();
                if (!isRxDevice)
                {
                    API_DacBoost(dacEnable);
                }
                // In init-script mode this returns 0; the check below then replaces it with 1.
                talPllLockStatus = API_GetTalisePllLockStatus();
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw;
            }

            if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
            {
                // In init-script mode no device exists, so lock status is reported as locked (1)
                // and generation can continue.
                talPllLockStatus = 0x01;
            }

            return talPllLockStatus;
        }
        /// <summary>
        /// Returns the device PLL lock byte. It gives 0 in init-script mode and 0 when the read
        /// throws. The "pllStatus" variable it records is what API_InitArm's Python test reads.
        /// </summary>
        public byte API_GetTalisePllLockStatus()
        {
            byte pllLockStatus = 0x00;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                    return 0x00;

                lock (apiLock)
                {
                    // The AddString calls before and after wrap the generated device call into
                    // "pllStatus = ..." plus a print line in the recorded Python.
                    link.AddString("pllStatus = ");
                    pllLockStatus = link.Talise.GetPllsLockStatus();
                    link.AddString("print('Talise pllStatus =', hex(pllStatus))\n");
                }
                // In script-creation modes the real lock status is replaced with 1, so the script
                // is always written as if the PLLs had locked.
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserCreatePythonScript)
                {
                    pllLockStatus = 0x01;
                }
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserCreateMatlabScript)
                {
                    pllLockStatus = 0x01;
                }
                return pllLockStatus;
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return 0x00;
        }
        /// <summary>
        /// Runs multichip sync: enable, three SYSREF pulses from the board's source, a 100 ms
        /// pause, then a status read. The byte from that read is returned. In init-script mode
        /// every device step returns early and 0 comes back.
        /// </summary>
        public byte API_MultiChipSync()
        {
            byte mcsStatus = 0x00;
            try
            {
                // The first call enables sync; the status read below overwrites its mcsStatus
                // output.
                API_EnableMultichipSync(0x01, ref mcsStatus);

                // Any BoardType containing "CE" takes the link.Ad9528 SYSREF path; the others use
                // the FPGA.
                if (taliseVariables.BoardType.Contains("CE"))
                {
                    // Three SYSREF pulses are sent while MCS is enabled. The second
                    // EnableMultichipSync call, with 0, then reads back the sync status into
                    // mcsStatus.
                    API_RequestSysRefAd9528();
                    API_RequestSysRefAd9528();
                    API_RequestSysRefAd9528();
                }
                else
                {
                    API_RequestFpgaSysRef();
                    API_RequestFpgaSysRef();
                    API_RequestFpgaSysRef();
                }
                // This delay lets the last SYSREF pulse settle before the MCS status is read.
                API_Sleep(100);
                link.AddString("mcsStatus = ");
                // With enable = 0 this call only reports the status. The AddString calls around it
                // put "mcsStatus = " and a print statement around the generated Python call.
                API_EnableMultichipSync(0x00, ref mcsStatus);
                link.AddString("print('MCS Status = ', hex(mcsStatus))\n\n");
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return mcsStatus;
        }
        /// <summary>
        /// Hardware only: sends both bands' NCO shifter settings after a fixed 0x01. The values go
        /// by ref into this method's own copies only, so the caller does not see values the link
        /// writes back.
        /// </summary>
        public void API_InitNco(UInt32 bandAInputBandwidth_kHz, int bandAInputCenterFreq_kHz, int bandANco1Freq_kHz, int bandANco2Freq_kHz,
                                UInt32 bandBInputBandwidth_kHz, int bandBInputCenterFreq_kHz, int bandBNco1Freq_kHz, int bandBNco2Freq_kHz)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.InitRxNcoShiftCfg(0x01, ref bandAInputBandwidth_kHz, ref bandAInputCenterFreq_kHz, ref bandANco1Freq_kHz, ref bandANco2Freq_kHz,
                        ref bandBInputBandwidth_kHz, ref bandBInputCenterFreq_kHz, ref bandBNco1Freq_kHz, ref bandBNco2Freq_kHz);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Loads the stream processor and ARM images, verifies the checksum and returns the result.
        /// It also records Python that prints the outcome, refreshes the application's ARM and
        /// stream version text, and clears TxDataProgrammed. Load failures are logged and rethrown.
        /// </summary>
        public Boolean API_ProgramTalise(String fileName, String streamFile)
        {
            try
            {
                Boolean talPass = false;
                // The timeout is disabled while the stream and ARM images load and is restored to
                // 3000 ms at the end. Log level is muted to 0 during the load and restored to
                // 0x3F.
                API_ReceiveTimeOut(0);
                API_SetLogLevel(0x00);
                // The MATLAB branch opens an if block on pllStatus. It is closed by the else/end
                // appended after the ARM load.
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserCreateMatlabScript)
                {
                    replaceText.Block0DataToWrite += "if pllStatus && hex2dec('01')\n";
                }
                else
                {

                }

                // API_InitArm records "if pllStatus & 0x01:" and a tab. That is why each load
                // below is preceded by its own tab string.
                API_InitArm();
                try
                {
                    link.AddString("\t");
                    API_LoadStreamProcessor(streamFile);
                    link.AddString("\t");
                    API_LoadARM(fileName);
                }
                catch
                {
                    throw;
                }
                // The ARM checksum result is captured into isArmGood in the generated Python, and
                // the following lines print the outcome of the pll-status if-block opened in
                // API_InitArm.
                link.AddString("\tisArmGood = ");
                // In init-script mode this reports true without touching the device.
                talPass = API_VerifyArmChecksum();

                link.AddString("\tprint('isArmGood =', hex(isArmGood))\n");
                link.AddString("\tif isArmGood & 1:\n");
                link.AddString("\t\tprint(\"ARM Loaded Successfully\")\n");
                link.AddString("\telse:\n");
                link.AddString("\t\tprint(\"ARM File not loaded correctly\")\n");
                link.AddString("else:\n");
                link.AddString("\tprint(\"pll Lock Status is Incorrect\")\n");

                // Reads the version from the device in every mode, and falls back to "0.0.0" when
                // the read throws.
                API_GetArmVersion();

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserCreateMatlabScript)
                {
                    replaceText.Block0DataToWrite += "else\n";
                    replaceText.Block0DataToWrite += "fprintf('ARM File not loaded correctly');\n";
                    replaceText.Block0DataToWrite += "end\n";
                }
                API_SetLogLevel(0x3f);
                API_ReceiveTimeOut(3000);
                // A fresh ARM load invalidates any transmit data programmed earlier.
                taliseVariables.TxDataProgrammed = false;
                return talPass;
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw;
            }
        }
        /// <summary>
        /// Prepares the FPGA JESD204 links in order: receive timeout lifted, FPGA IP master reset,
        /// 500 ms pause, clear-all reset, then every rate, lane and framing value passed to
        /// FpgaTalise.SetupJesd204. Errors are logged, not rethrown.
        /// </summary>
        public void API_SetupJesd(UInt32 deviceClock_kHz, UInt32 rxIqRate_kHz, Byte framerAM, Byte rxLanes, Byte rxK, Byte framerAScrambling, Byte rxS, Byte rxFramerNp,
                                    UInt32 txIqRate_kHz, Byte txM, Byte txLanes, Byte deframerAK, Byte deframerAScrambling, Byte txFramerNp, 
                                    UInt32 obsRxIqRate_kHz, Byte obsFramerM, Byte obsLanes, Byte framerBK, Byte framerBScrambling, Byte obsRxS, Byte obsFramerNp,
                                    FpgaTalise.FpgaFramerSelect txFramer, FpgaTalise.FpgaDeframerSelect rxDeframer, FpgaTalise.FpgaDeframerSelect obsRxDeframer, bool rxRealIf)
        {
            try
            {
                API_ReceiveTimeOut(0);
                API_InitArmGpioStructure();
                // In init-script mode both resets and the pause return at once.
                API_ResetFpgaIp(FpgaTalise.FpgaResets.MasterRst);
                API_Sleep(500);
                API_ResetFpgaIp(FpgaTalise.FpgaResets.ClearAllRst);
                API_SetupJesd204(deviceClock_kHz, rxIqRate_kHz, framerAM, rxLanes, rxK, framerAScrambling, rxS, rxFramerNp,
                                txIqRate_kHz, txM, txLanes, deframerAK, deframerAScrambling, txFramerNp,
                                obsRxIqRate_kHz, obsFramerM, obsLanes, framerBK, framerBScrambling, obsRxS, obsFramerNp,
                                txFramer, rxDeframer, obsRxDeframer, rxRealIf);
                API_ReceiveTimeOut(3000);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Picks the RF PLL loop-filter value from the LO frequency in Hz. Init-script mode stores
        /// it as text in ReplaceRfPllLoopFilter. Other modes send it to the RF PLL with a fixed
        /// last argument of 0x03. The boundary is inclusive, so exactly 3000000000 takes 300.
        /// </summary>
        public void API_SetRfPllLoopFilter(UInt64 frequency)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    // At or above 3 GHz the RF PLL loop filter uses 300; below 3 GHz it uses 50.
                    // For example, 2.6 GHz gives 50 and 3.5 GHz gives 300.
                    if (frequency >= 3000000000)
                    {
                        replaceText.ReplaceRfPllLoopFilter = "300";
                    }
                    else
                    {
                        replaceText.ReplaceRfPllLoopFilter = "50";
                    }
                }
                else
                {
                    lock (apiLock)
                    {
                        if (frequency >= 3000000000)
                        {
                            link.Talise.SetPllLoopFilter(Talise.PllName.RfPll, 300, 0x03);
                        }
                        else
                        {
                            link.Talise.SetPllLoopFilter(Talise.PllName.RfPll, 50, 0x03);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Changes a PLL frequency, optionally resetting the Tx LO-leakage history on both channels
        /// first. Each step logs its own errors, so when enableRadio is set the radio still comes
        /// back on after a failed frequency change.
        /// </summary>
        public void API_SetRFPLLFrequencyHelper(Talise.PllName pllName, ulong frequency, Boolean enableRadio, Boolean resetLoHistory)
        {
            try
            {
                // When enableRadio is set, the radio is switched off around the frequency change
                // and back on afterwards.
                if (enableRadio)
                {
                    API_RadioOff();
                }
                if (resetLoHistory)
                {
                    API_ResetExtTxLOLChannel(Talise.TxChannel.Tx1Tx2);
                }
                API_SetRFPLLFrequency(pllName, frequency);
                if (enableRadio)
                {
                    API_RadioOn();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Aborts running cals, runs initCalMask and returns the wait result: 0 on success, or the
        /// device error flag times 256. In init-script mode the mask only becomes C names in
        /// ReplaceInitCals, and 0 is returned. Wait errors are logged and rethrown.
        /// </summary>
        public int API_InitCals(UInt32 initCalMask)
        {
            int initCalError = 0;
            try
            {
                API_ReceiveTimeOut(0);
                // Any calibration still running is aborted before the new mask is started.
                API_AbortInitCals();
                API_RunInitCals(initCalMask);
                // For example, an error flag of 0x05 returns 0x500 (1280).
                initCalError = API_WaitInitCals();
                API_ReceiveTimeOut(3000);
                return initCalError;
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw e;
            }
        }
        /// <summary>
        /// Sets the Rx HD2 positive-sideband select. The "#" before the device call turns the line
        /// the link records for it into a Python comment, and the lines after it write equivalent
        /// Python explicitly. There is no mode check, so the call reaches the link in every mode.
        /// </summary>
        public void API_HD2PosNeg(Boolean enable)
        {
            try
            {
                Talise.RxHd2Config hd2 = new Talise.RxHd2Config();
                if (enable)
                {
                    hd2.PosSideBandSel = 0x01;
                }
                else
                {
                    hd2.PosSideBandSel = 0x00;
                }
                lock (apiLock)
                {
                    link.AddString("#");
                    link.Talise.SetRxHd2Config(hd2);
                    link.AddString("rxHd2Config = Talise.RxHd2Config()\n");
                    if (enable)
                    {
                        link.AddString("rxHd2Config.PosSideBandSel = 1\n");
                    }
                    else
                    {
                        link.AddString("rxHd2Config.PosSideBandSel = 0\n");
                    }
                    link.AddString("Link.Talise.SetRxHd2Config(rxHd2Config)\n");
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }

        /// <summary>
        /// Enables a tracking-cal mask with the receive timeout lifted. Init-script mode skips the
        /// wait and writes the mask as C names through API_EnableTrackingCals.
        /// </summary>
        public void API_TrackingCals(UInt16 trackingCalMask)
        {
            try
            {
                API_ReceiveTimeOut(0);
                API_Sleep(1000);
                API_EnableTrackingCals(trackingCalMask);
                API_ReceiveTimeOut(3000);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        public UInt32 API_EnableRxLink(String boardType)
        {
          return 0;
        }
        public UInt32 API_EnableTxLink(String boardType)
        {
            return 0;
        }
        /// <summary>
        /// Returns the frequency read for pllName, or 0 in init-script mode or when the read
        /// throws.
        /// </summary>
        public ulong API_GetRFPLLFrequency(Talise.PllName pllName)
        {
            UInt64 rfPllFrequency = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return rfPllFrequency;
                }
                lock (apiLock)
                {
                    link.Talise.GetRfPllFrequency(pllName, ref rfPllFrequency);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return rfPllFrequency;
        }
        /// <summary>
        /// Reads Tx1 attenuation in dB directly from two registers rather than through a Talise
        /// call, and returns 0.0 in init-script mode. API_SpiRead returns 0 for a failed read, so a
        /// failure shows as a low value rather than an exception.
        /// </summary>
        public double API_GetTx1Attenuation()
        {
            int attenTemp = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0.0;
                }
                lock (apiLock)
                {
                    // Attenuation is a 10-bit count. Two bits come from the high register and
                    // eight from the low one, at 0.05 dB per step. For example, high 0x01 and low
                    // 0x2C give 300, which is 15.0 dB, and the maximum of 1023 gives 51.15 dB.
                    attenTemp = (API_SpiRead(0x0E01, true) & 0x03) << 8;
                    attenTemp += API_SpiRead(0x0E00, true);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return attenTemp * 0.05;
        }
        /// <summary>
        /// Same conversion as Tx1. For example, high 0x00 and low 0x64 give 100 steps, which is 5.0
        /// dB.
        /// </summary>
        public double API_GetTx2Attenuation()
        {
            int attenTemp = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0.0;
                }
                lock (apiLock)
                {
                    // This is the same 10-bit layout as Tx1, read at the Tx2 register pair.
                    attenTemp = (API_SpiRead(0x0E04, true) & 0x03) << 8;
                    attenTemp += API_SpiRead(0x0E03, true);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return attenTemp * 0.05;
        }
        /// <summary>
        /// Returns the Rx1 gain index. It gives 0 in init-script mode, and 0xFF if the read throws
        /// before writing the value.
        /// </summary>
        public byte API_GetRx1Gain()
        {
            byte rx1Gain = 0xFF;

            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }

                lock (apiLock)
                {
                    link.Talise.GetRxGain(Talise.RxChannel.Rx1, ref rx1Gain);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return rx1Gain;
        }
        /// <summary>
        /// Rx2 counterpart of API_GetRx1Gain.
        /// </summary>
        public byte API_GetRx2Gain()
        {
            byte rx2Gain = 0xFF;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }
                lock (apiLock)
                {
                    link.Talise.GetRxGain(Talise.RxChannel.Rx2, ref rx2Gain);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return rx2Gain;
        }
        /// <summary>
        /// Calls SetupRxAgc under apiLock with no init-script check, so the call reaches the link
        /// in every mode.
        /// </summary>
        public void API_SetupRxAgc()
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.SetupRxAgc();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Sets the Rx gain control mode under apiLock, with no init-script check.
        /// </summary>
        public void API_SetRxGainControlMode(Talise.GainMode rxGainMode)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.SetRxGainControlMode(rxGainMode);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// The AGC Init/Get pairs below pass a structure to the link under apiLock, with no mode
        /// check. The Get forms fill the caller's structure through ref.
        /// </summary>
        public void API_InitAgcCtrlRegisters(RxAgcControlClass AgcStructure)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.InitAgcCtrlRegisters(AgcStructure);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        public void API_GetAgcCtrlRegisters(ref RxAgcControlClass AgcStructure)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.GetAgcCtrlRegisters(ref AgcStructure);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Power-register counterpart of API_InitAgcCtrlRegisters.
        /// </summary>
        public void API_InitAgcPowerRegisters(RxAgcPowerClass AgcPowerStructure)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.InitAgcPowerRegisters(AgcPowerStructure);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        public void API_GetAgcPowerRegisters(ref RxAgcPowerClass AgcPowerStructure)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.GetAgcPowerRegisters(ref AgcPowerStructure);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Peak-register counterpart of API_InitAgcCtrlRegisters.
        /// </summary>
        public void API_InitAgcPeakRegisters(RxAgcPeakClass AgcPeakStructure)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.InitAgcPeakRegisters(AgcPeakStructure);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        public void API_GetAgcPeakRegisters(ref RxAgcPeakClass AgcPeakStructure)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.GetAgcPeakRegisters(ref AgcPeakStructure);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        public byte API_GetObsRxGain(Talise.ObsRxChannel obsChannel)
        {
            byte obsRxGain = 0xFF;

            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                obsRxGain = 0xFF;
                link.AddError(e.ToString());
            }
            return obsRxGain;
        }
        /// <summary>
        /// Reads the init-cal status but returns none of the values read. The result is "" after a
        /// successful read or in init-script mode, and the exception message when the read fails,
        /// so a non-empty string signals an error.
        /// </summary>
        public String API_GetInitCals()
        {
            String result = string.Empty;
            try
            {
                UInt32 currentCalsPowerUp = 0;
                UInt32 currentCalsRun = 0;
                UInt32 minCals = 0;
                Byte initErrCal = 0;
                Byte initErrCode = 0;
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return result;
                }

                lock (apiLock)
                {
                    link.Talise.GetInitCalStatus(ref currentCalsPowerUp, ref currentCalsRun, ref minCals, ref initErrCal, ref initErrCode);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                result = e.Message.ToString();
            }
            return result;
        }
        /// <summary>
        /// Hardware only. Only this Rx1 setter adds the "Set Gain &amp; Attenuation" header. Rx2,
        /// ORx and Tx setter calls made after it therefore fall under that header in the recording
        /// until another header is added.
        /// </summary>
        public void API_SetRx1Gain(byte gainValue)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.AddHeader("Set Gain & Attenuation");
                        link.Talise.SetRxManualGain(Talise.RxChannel.Rx1, gainValue);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Rx2 counterpart of API_SetRx1Gain, without the header.
        /// </summary>
        public void API_SetRx2Gain(byte gainValue)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.SetRxManualGain(Talise.RxChannel.Rx2, gainValue);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Sets the manual gain index of one ORx channel; hardware only.
        /// </summary>
        public void API_SetObsGain(Talise.ObsRxChannel channel, byte gainValue)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.SetObsRxManualGain(channel, gainValue);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Passes the attenuation for Tx1 to the device unchanged. API_GetTx1Attenuation reads it
        /// back in 0.05 dB steps.
        /// </summary>
        public void API_SetTx1Attenuation(double attenuation)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.SetTxAttenuation(Talise.TxChannel.Tx1, attenuation);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables RF PLL phase sync in the given mode. sync goes by ref, so any value the link
        /// writes back stays in this method's copy.
        /// </summary>
        public void API_InitRfPLLPhaseSync(Talise.RfPllMcs sync)
        {
           try
           {
              if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                  return;

              lock (apiLock)
              {
                 link.Talise.InitRfPllEnablePhaseSync(0x01, ref sync);                                           
              }
           }
           catch (Exception ex)
           {
              link.AddError(ex.ToString());
           }         
        }
        /// <summary>
        /// Tx2 counterpart of API_SetTx1Attenuation.
        /// </summary>
        public void API_SetTx2Attenuation(double attenuation)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.SetTxAttenuation(Talise.TxChannel.Tx2, attenuation);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Sets the FPGA JESD oversampler decimation on deframer B only; hardware only.
        /// </summary>
        public void API_SetupObsRxOverSampler(FpgaTalise.FpgaSampleDecimation decimateValue, UInt32 phase)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    link.FpgaTalise.SetupJesd204bOversampler(FpgaTalise.FpgaDeframerSelect.DeframerB, decimateValue);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Hardware only. API_SetRFPLLFrequencyHelper, API_Tracking, API_RxInitCals and
        /// API_TxInitCals turn the radio off and back on around their changes.
        /// </summary>
        public void API_RadioOn()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.RadioOn();
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Counterpart of API_RadioOn; init-script mode does nothing.
        /// </summary>
        public void API_RadioOff()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.RadioOff();
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Reads one device register over SPI. It returns 0 in init-script mode and when the read
        /// throws, so a 0 result cannot tell a failure from a zero register.
        /// </summary>
        public byte API_SpiRead(UInt16 addrToRead, bool log)
        {
            byte valueToRead = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }
                else
                {
                    lock (apiLock)
                    {
                        valueToRead = link.SpiRead(addrToRead);
                    }
                    return valueToRead;
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return 0;
        }
        /// <summary>
        /// Writes one device register over SPI. Init-script mode does nothing, and a failed write
        /// is only logged.
        /// </summary>
        public void API_SpiWrite(UInt16 addrToWrite, byte valueToWrite)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.SpiWrite(addrToWrite, valueToWrite);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Reads one 32-bit FPGA register at a 16-bit address. It returns 0 in init-script mode and
        /// on error.
        /// </summary>
        public UInt32 API_FpgaRead(UInt16 addrToRead)
        {
            UInt32 valueToRead = 0;
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }
                else
                {
                    lock (apiLock)
                    {
                        valueToRead = link.FpgaRead((uint)addrToRead);
                    }
                }
                return valueToRead;
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return 0;
        }
        /// <summary>
        /// Writes one FPGA register; init-script mode does nothing.
        /// </summary>
        public void API_FpgaWrite(UInt16 addrToWrite, UInt32 valueToWrite)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaWrite((uint)addrToWrite, valueToWrite);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Fills the four Rx gain limits from the device in every mode, including init-script mode.
        /// GetRxGainRange returns max before min, the reverse of this method's parameter order.
        /// </summary>
        public void API_InitRxGain(ref byte rx1MinGain, ref byte rx1MaxGain, ref byte rx2MinGain, ref byte rx2MaxGain) 
        {
            Talise.GainMode rxGainmode = Talise.GainMode.Mgc;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                lock (apiLock)
                {
                    link.Talise.GetRxGainRange(out rxGainmode, out rx1MaxGain, out rx1MinGain, out rx2MaxGain, out rx2MinGain);
                }
                    return;
                }
                else
                { 
                    lock (apiLock)
                    {
                       link.Talise.GetRxGainRange(out rxGainmode, out rx1MaxGain, out rx1MinGain, out rx2MaxGain, out rx2MinGain);
                     
                    }
                }
            }
            catch (Exception e)
            {
                // Fallback range used when the device read throws: 0 to 0xFF for both channels.
                rx1MaxGain = 0xFF;
                rx1MinGain = 0;
                rx2MaxGain = 0xFF;
                rx2MinGain = 0;
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables the selected FPGA Rx data paths; hardware only.
        /// </summary>
        public void API_EnableRxDataPaths(FpgaTalise.RxDataPath dataPath)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.EnableRxDataPaths(dataPath);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Returns the device radio state, or 0 if the read throws. There is no init-script check.
        /// </summary>
        public UInt32 API_GetRadioState()
        {
            UInt32 radioState = 0;
            try
            {
                lock (apiLock)
                {
                    link.Talise.GetRadioState(ref radioState);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return radioState;
        }
        /// <summary>
        /// Returns the enabled tracking-cal mask, read through an ARM command and a memory read. It
        /// gives 0 in UserCreateMatlabScript and init-script modes and when the read throws.
        /// </summary>
        public UInt16 API_ReadTrackingCals()
        {
            UInt16 trackingCalMask = 0;
            if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserCreateMatlabScript)
            {
                return trackingCalMask;
            }
            else
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return trackingCalMask;
                }
                try
                {
                    byte[] tempData = new byte[2];
                    lock (apiLock)
                    {
                        // The ARM command must come first: it makes the tracking-cal mask readable
                        // at 0x20000000 before the two-byte read.
                        link.Talise.SendArmCommand(0x08, new byte[] { 0x83, 0x00, 0x00, 0x02 }, 0x04);
                        link.Talise.ReadArmMem(0x20000000, 2, 0x01, ref tempData);
                    }
                    // The two bytes read from ARM memory are little-endian. For example,
                    // tempData[0] = 0x34 and tempData[1] = 0x12 give 0x1234.
                    trackingCalMask = (UInt16)((tempData[1] << 8) + tempData[0]);
                }
                catch (Exception e)
                {
                    link.AddError(e.ToString());
                }
                return trackingCalMask;
            }
        }
        /// <summary>
        /// Sets or clears bits in the device's enabled tracking mask and re-enables the result;
        /// UserCreateMatlabScript and init-script modes do nothing. For example, setting with a
        /// current mask of 0x03 and trackingMask 0x10 gives 0x13.
        /// </summary>
        public void API_Tracking(Boolean setTracking, Talise.TrackingCalMask trackingMask)
        {
            if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserCreateMatlabScript)
            {
                return;
            }

            if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
            {
                return;
            }
            try
            {
                // Tracking cals are changed with the radio off and the radio is turned back on
                // afterwards. API_TrackingCals itself waits one second before enabling them.
                API_RadioOff();
                UInt32 trackingCalMask1 = 0;
                // API_GetTrackingCals returns 0 when its read fails. A set then enables only the
                // new bits, and a clear enables none.
                trackingCalMask1 = API_GetTrackingCals();

                if (setTracking)
                {
                    // Setting ORs the chosen bits into the mask currently enabled on the device.
                    trackingCalMask1 |= (ushort)trackingMask;
                }
                else
                {
                    // Clearing keeps only the ten defined tracking bits. For example, trackingMask
                    // 0x10 gives ~0x10 & 0x3FF = 0x3EF, which clears Tx1 LOL and leaves the rest
                    // unchanged.
                    trackingCalMask1 &= Convert.ToUInt16(~Convert.ToUInt16(trackingMask) & 0x3FF);
                }
                // The cast keeps the low 16 bits of the combined mask.
                API_TrackingCals((ushort)trackingCalMask1);
                API_RadioOn();
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Runs Rx init cals with the radio off and the receive timeout lifted. Unlike
        /// API_InitCals, it does not abort running cals first and it discards the wait result. A
        /// wait error is logged here.
        /// </summary>
        public void API_RxInitCals(UInt32 calMask)
        {
            try
            {
                API_RadioOff();
                API_ReceiveTimeOut(0);
                API_RunInitCals(calMask);
                API_WaitInitCals();
                API_ReceiveTimeOut(3000);
                API_RadioOn();
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Calls the GP interrupt handler, which fills interruptStatus and gpIntDiag through ref.
        /// Returns "" when the call completes. When it throws, returns the fifteenth
        /// comma-separated field of the message if there are more than fourteen fields, or the
        /// whole message otherwise.
        /// </summary>
        public String API_GpIntHandler(ref UInt32 interruptStatus, ref Talise.GpIntInformation gpIntDiag)
        {
            String gpIntStatus = string.Empty;
            String[] errMsg = new string[14];
            try
            {
                link.Talise.GpIntHandler(ref interruptStatus, ref gpIntDiag);
                
                }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                errMsg = e.Message.Split(new char[] { ',' });
                gpIntStatus = errMsg.Length > 14 ? errMsg[14] : e.Message;
            }
            return gpIntStatus;
        }
        public void API_SetObsPath(Talise.ObsRxChannel obsPath)
        {
        }
        /// <summary>
        /// Sets the FPGA capture sample count for rxChannel; hardware only.
        /// </summary>
        public void API_SetRxCaptures(FpgaTalise.RxCapture rxChannel, UInt32 numSamples)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetRxCaptureSamples(rxChannel, numSamples);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Selects the FPGA Rx capture trigger; hardware only.
        /// </summary>
        public void API_SetRxTrigger(FpgaTalise.RxTrigger rxTrigger)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetRxTrigger(rxTrigger);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Selects the FPGA Tx trigger; hardware only.
        /// </summary>
        public void API_SetTxTrigger(FpgaTalise.TxTrigger txTrigger)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetTxTrigger(txTrigger);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Starts an FPGA Rx capture; API_WaitRxCapture waits for it to finish.
        /// </summary>
        public void API_CaptureRxData()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.CaptureRxData();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Writes hand-built Python that sets each Rx data-format field by its enum name, prefixes
        /// the link's own record of the call with "#", then sets the format on the device. There is
        /// no mode check, so the call reaches the link in every mode.
        /// </summary>
        public void API_SetFloatingPointFormatter(TaliseRxDataFormat rxDataFormatter)
        {
            try
            {
                String scriptData = String.Empty;
                link.AddHeader("GainWithFloatingPoint or GainWithNoCompensation");
                link.AddString("#Ensure Stream File has been set to receive Floating Point Data\n");
                scriptData = "rxDataFormatter = TaliseRxDataFormat()\n";
                scriptData += "rxDataFormatter.FormatSelect = (rxDataFormatter.FormatSelect." + rxDataFormatter.FormatSelect + ")\n";
                scriptData += "rxDataFormatter.FpNumExpBits = (rxDataFormatter.FpNumExpBits." + rxDataFormatter.FpNumExpBits + ")\n";
                scriptData += "rxDataFormatter.FpRoundMode = (rxDataFormatter.FpRoundMode." + rxDataFormatter.FpRoundMode + ")\n";
                scriptData += "rxDataFormatter.FpRx1Atten = (rxDataFormatter.FpRx1Atten." + rxDataFormatter.FpRx1Atten + ")\n";
                scriptData += "rxDataFormatter.FpRx2Atten = (rxDataFormatter.FpRx2Atten." + rxDataFormatter.FpRx2Atten + ")\n";
                scriptData += "rxDataFormatter.FpHideLeadingOne = (" + rxDataFormatter.FpHideLeadingOne + ")\n";
                scriptData += "rxDataFormatter.IntEmbeddedBits = (rxDataFormatter.IntEmbeddedBits." + rxDataFormatter.IntEmbeddedBits + ")\n";
                scriptData += "rxDataFormatter.IntSampleResolution = (rxDataFormatter.IntSampleRes." + rxDataFormatter.IntSampleResolution + ")\n";
                // The hand-built lines already end with the SetRxDataFormat call, which is why the
                // link's own line for that call is commented out below.
                scriptData += "Link.Talise.SetRxDataFormat(rxDataFormatter)\n";
                link.AddString(scriptData);
                scriptData = "#";
                link.AddString(scriptData);
                link.Talise.SetRxDataFormat(rxDataFormatter);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Returns the device Rx data format, or a default-constructed one if the read throws.
        /// </summary>
        public TaliseRxDataFormat API_GetRxDataFormat()
        {
            TaliseRxDataFormat rxDataFormatter = new TaliseRxDataFormat();
            try
            {
                // The capture loop calls it while the gain sweep's worker sets gains: it holds the board like those calls.
                lock (apiLock)
                {
                    link.Talise.GetRxDataFormat(ref rxDataFormatter);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return rxDataFormatter;
        }
        /// <summary>
        /// Converts raw capture arrays to scaled values through the link. An empty list comes back
        /// on error.
        /// </summary>
        public List<double[]> API_ScaleRxCaptureData(List<int[]> YData)
        {
            List<double[]> scaledData = new List<double[]>();
            try
            {
                // It reads the data format from the board too.
                lock (apiLock)
                {
                    scaledData = link.ScaleRxCaptureData(YData);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return scaledData;
        }
        /// <summary>
        /// Captures up to 1000 samples on the channels in captureChMask and returns the link's list
        /// of sample arrays, or an empty list on error. The timeout is set back to 3000 after the
        /// capture whether or not it failed. There is no init-script check.
        /// </summary>
        public List<int[]> API_PerformRxCapture(Double captureTime_ms, FpgaTalise.RxTrigger fpgaTrigger, UInt16 captureChMask)
        {
            List<int[]> performRxCapture = new List<int[]>();

            // The sample cap passed to the capture is fixed at 1000.
            UInt16 maxSamples = 1000;
            API_ReceiveTimeOut(0);
            try
            {
                lock (apiLock)
                {
                    // The current script action is saved and the capture runs parse-only, so bulk
                    // sample transfers are not written into the generated script. The saved action
                    // is restored after the call.
                    LanlaNex.DllScriptActions cache = link.DllScriptAction;
                    if (link.DllScriptAction == LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        cache = LanlaNex.DllScriptActions.ExecuteOnly;
                    }
                    else if (link.DllScriptAction == LanlaNex.DllScriptActions.LogExecute)
                    {
                        cache = LanlaNex.DllScriptActions.LogExecute;
                    }
                    else if (link.DllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    {
                        cache = LanlaNex.DllScriptActions.LogOnly;
                    }
                    link.DllScriptAction = LanlaNex.DllScriptActions.ExecuteOnly;
                    try
                    {
                        performRxCapture = link.PerformRxCapture((UInt16)captureChMask, fpgaTrigger, captureTime_ms, (uint)maxSamples);
                    }
                    finally
                    {
                        // The finally block restores the action even if the capture throws, so a
                        // failure does not leave the link in ExecuteOnly.
                        link.DllScriptAction = cache;
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }

            API_ReceiveTimeOut(3000);
            return performRxCapture;
        }
        /// <summary>
        /// Waits for the FPGA capture with a fixed argument of 1000; hardware only.
        /// </summary>
        public void API_WaitRxCapture()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.WaitRxCapture(1000);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Reads numSamples values from FPGA RAM for rxChannel, starting at 0x00, and keeps them
        /// out of the recording as the capture does. An empty array comes back on error. There is
        /// no init-script check.
        /// </summary>
        public Int16[] API_ReadRAM(FpgaTalise.FpgaChannel rxChannel, int numSamples)
        {
            Int16[] readDataBlock0;
            try
            {
                lock (apiLock)
                {
                    LanlaNex.DllScriptActions cache = link.DllScriptAction;
                    if (link.DllScriptAction == LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        cache = LanlaNex.DllScriptActions.ExecuteOnly;
                    }
                    else if (link.DllScriptAction == LanlaNex.DllScriptActions.LogExecute)
                    {
                        cache = LanlaNex.DllScriptActions.LogExecute;
                    }
                    else if (link.DllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    {
                        cache = LanlaNex.DllScriptActions.LogOnly;
                    }
                    link.DllScriptAction = LanlaNex.DllScriptActions.ExecuteOnly;
                    try
                    {
                        readDataBlock0 = link.ReadRam(rxChannel, 0x00, numSamples);
                    }
                    finally
                    {
                        link.DllScriptAction = cache;
                    }
                }
            }
            catch (Exception e)
            {
                readDataBlock0 = new short[0];
                link.AddError(e.ToString());
            }
            return readDataBlock0;
        }
        /// <summary>
        /// Sets max 0xFF and min 0xC3 for both ORx channels. The init-script and hardware branches
        /// assign the same numbers, and no device call is made.
        /// </summary>
        public void API_GetObsRxGainRange(ref byte orx1MaxGain, ref byte orx1MinGain, ref byte orx2MaxGain, ref byte orx2MinGain)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    orx1MaxGain = 0xFF;
                    orx1MinGain = 0xC3;
                    orx2MaxGain = 0xFF;
                    orx2MinGain = 0xC3;
                    return;
                }
                lock (apiLock)
                {
                    orx1MaxGain = 0xFF;
                    orx1MinGain = 0xC3;
                    orx2MaxGain = 0xFF;
                    orx2MinGain = 0xC3;

                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Dumps ARM memory to the file openFile through the link; hardware only.
        /// </summary>
        public void API_DumpMemory(String openFile)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.DumpArmMemory(openFile);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables the selected FPGA Tx data paths; hardware only.
        /// </summary>
        public void API_EnableTxDataPaths(FpgaTalise.TxDataPath dataPath)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

                lock (apiLock)
                {
                    link.FpgaTalise.EnableTxDataPaths(dataPath);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Writes txTempData into FPGA RAM for txChannel, starting at 0x00. The finally block
        /// restores the 3000 timeout and the saved action even when WriteRam throws.
        /// </summary>
        public void API_WriteRAM(FpgaTalise.FpgaChannel txChannel, Int16[] txTempData)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    // This has the same save/parse-only/restore pattern as the capture. It keeps
                    // the RAM contents out of any script being recorded, and the receive timeout
                    // is lifted for the transfer.
                    LanlaNex.DllScriptActions cache = LanlaNex.DllScriptActions.LogExecute;
                    if (link.DllScriptAction == LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        cache = LanlaNex.DllScriptActions.ExecuteOnly;
                    }
                    else if (link.DllScriptAction == LanlaNex.DllScriptActions.LogExecute)
                    {
                        cache = LanlaNex.DllScriptActions.LogExecute;
                    }
                    else if (link.DllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    {
                        cache = LanlaNex.DllScriptActions.LogOnly;
                    }
                    link.DllScriptAction = LanlaNex.DllScriptActions.ExecuteOnly;
                    API_ReceiveTimeOut(0);
                    try
                    {
                        link.WriteRam(txChannel, 0x00, txTempData);
                    }
                    finally
                    {
                        API_ReceiveTimeOut(3000);
                        link.DllScriptAction = cache;
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Passes txDataToneSize to SetTxTransmitSamples for txChannel; hardware only.
        /// </summary>
        public void API_SetTxSamples(FpgaTalise.TxBuffer txChannel, int txDataToneSize)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetTxTransmitSamples(txChannel, txDataToneSize);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Sets the FPGA transmit mode byte; hardware only.
        /// </summary>
        public void API_SetTxTransmitMode(byte mode)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetTxTransmitMode(mode);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Starts FPGA transmit. TxDataProgrammed becomes true only after StartTxData returns, and
        /// false if it throws; API_ProgramTalise also clears it.
        /// </summary>
        public void API_StartTxData()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.StartTxData();
                    taliseVariables.TxDataProgrammed = true;
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                taliseVariables.TxDataProgrammed = false;
            }
        }
        /// <summary>
        /// Chooses 3 dB DAC full scale when enable is true and 0 dB otherwise. The choice is made
        /// before the mode check but is only sent outside init-script mode.
        /// </summary>
        public void API_DacBoost(Boolean enable)
        {
            try
            {
                Talise.DacFullScale gain = Talise.DacFullScale.DacFs0dB;
                if (enable == true)
                {
                    gain = Talise.DacFullScale.DacFs3dB;
                }
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetDacFullScale(gain);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        public void API_TxTracking(Boolean setTracking, Talise.TrackingCalMask rxChannel)
        {

        }
        /// <summary>
        /// Same sequence as API_RxInitCals, for a Tx cal mask.
        /// </summary>
        public void API_TxInitCals(UInt32 calMask)
        {
            try
            {
                
                API_RadioOff();
                API_ReceiveTimeOut(0);
                API_RunInitCals(calMask);
                API_WaitInitCals();
                API_ReceiveTimeOut(3000);
                API_RadioOn();



            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        public void API_StopTrackingCals()
        {
        }
        /// <summary>
        /// Sets the link log level under apiLock; init-script mode does nothing.
        /// </summary>
        public void API_SetLogLevel(Byte level)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.SetLogLevel(level);

                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Writes the exception text to the GuiErrorLogger and to DorreRex.Logging. It bypasses
        /// link.AddError and needs no device.
        /// </summary>
        public void API_LogGUIException(Exception ex)
        {
            logError.Error(ex.ToString());
            DorreRex.Logging.LogError(ex.ToString());
        }
        /// <summary>
        /// Records hand-written Python for the ORx LO configuration, prefixes the link's own line
        /// with "#", then applies the configuration. There is no mode check or lock, and errors
        /// reach the caller.
        /// </summary>
        public void API_SetOrxLoCfg(Talise.OrxLoCfg orxLoCfg)
        {
            try
            {
                string scriptData = String.Empty;
                link.AddHeader("orxLoCfg");
                scriptData = "orxLoCfg = Link.Talise.OrxLoCfg()\n";
                scriptData = scriptData + "orxLoCfg.DisableAuxPllRelocking = " + orxLoCfg.DisableAuxPllRelocking.ToString() + "\n";
                scriptData = scriptData + "orxLoCfg.GpioSelect = GpioSel." + orxLoCfg.GpioSelect + "\n";
                scriptData = scriptData + "Link.Talise.SetOrxLoCfg(orxLoCfg)\n";
                link.AddString(scriptData);
                scriptData = "#";
                link.AddString(scriptData);
                link.Talise.SetOrxLoCfg(orxLoCfg);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Sets the ORx LO source directly, with no mode check, lock or logging; errors reach the
        /// caller.
        /// </summary>
        public void API_SetOrxLoSource(Talise.ObsRxLoSource pll)
        {
           try {
             link.Talise.SetOrxLoSource(pll);
           } catch (Exception e) { throw e; }
        }
        #region TDD_16Mar16_SP
        /// <summary>
        /// Brings up the transmit JESD path: the FPGA framer side first, then the device deframers.
        /// Each helper logs and swallows its own errors. In init-script mode every step returns at
        /// once.
        /// </summary>
        public void API_SetupTalDeframer(Talise.DeframerSelect deframer, FpgaTalise.FpgaFramerSelect framer)
        {
            try
            {
                API_ReceiveTimeOut(0);
                // The FPGA framer is disabled and the FPGA IP is reset before the chosen framer is
                // enabled. Each chip deframer is then toggled 0→1, and SYSREF is enabled last.
                // Unknown selections fall back to A.
                API_EnableJesd204bFramer(FpgaTalise.FpgaFramerSelect.DisableAll);
                API_ResetFpgaIp(FpgaTalise.FpgaResets.MasterRst);
                API_ResetFpgaIp(FpgaTalise.FpgaResets.ClearAllRst);
                switch (framer)
                {
                    case FpgaTalise.FpgaFramerSelect.FramerA:
                        API_EnableJesd204bFramer(FpgaTalise.FpgaFramerSelect.FramerA);
                        break;
                    case FpgaTalise.FpgaFramerSelect.FramerB:
                        API_EnableJesd204bFramer(FpgaTalise.FpgaFramerSelect.FramerB);
                        break;
                    case FpgaTalise.FpgaFramerSelect.FramerAandB:
                        API_EnableJesd204bFramer(FpgaTalise.FpgaFramerSelect.FramerAandB);
                        break;
                    default:
                        API_EnableJesd204bFramer(FpgaTalise.FpgaFramerSelect.FramerA);
                        break;
                }
                switch (deframer)
                {
                    case Talise.DeframerSelect.DeframerA:
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerA, 0x00);
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerA, 0x01);
                        API_EnableSysRefToDeframer(Talise.DeframerSelect.DeframerA, 0x01);
                        break;
                    case Talise.DeframerSelect.DeframerB:
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerB, 0x00);
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerB, 0x01);
                        API_EnableSysRefToDeframer(Talise.DeframerSelect.DeframerB, 0x01);
                        break;
                    case Talise.DeframerSelect.DeframerAandB:
                        // For A and B, the two deframers are toggled one at a time, but SYSREF is
                        // enabled with the combined selector in a single call.
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerA, 0x00);
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerA, 0x01);
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerB, 0x00);
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerB, 0x01);
                        API_EnableSysRefToDeframer(Talise.DeframerSelect.DeframerAandB, 0x01);
                        break;
                    default:
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerA, 0x00);
                        API_EnableDeframerLink(Talise.DeframerSelect.DeframerA, 0x01);
                        API_EnableSysRefToDeframer(Talise.DeframerSelect.DeframerA, 0x01);
                        break;
                }
                API_ReceiveTimeOut(3000);
            }
            catch (Exception e)
            {
                throw e;
            }
    }
        /// <summary>
        /// Reads a deframer status. Unless the link is in LogOnly mode, it stores TxSyncStatus and
        /// throws when the link is down. API_ReadDeframerStatus returns 0 after a failed read, and
        /// 0 fails the 0x86 test. In LogOnly mode TxSyncStatus keeps its old value.
        /// </summary>
        void readDeframerStatus(Talise.DeframerSelect deframerSel)
        {
            try
            {
                UInt16 DeframerStatus;
                DeframerStatus = API_ReadDeframerStatus(deframerSel);
                if (link.DllScriptAction != LanlaNex.DllScriptActions.LogOnly)
                {
                    // A link counts as up when the masked status equals 0x86. Bit 3 is masked out,
                    // so 0x8E also passes.
                    if ((DeframerStatus & 0xF7) == 0x86)
                    {
                        taliseVariables.TxSyncStatus = true;
                    }
                    else
                    {
                        taliseVariables.TxSyncStatus = false;
                    }

                    if (taliseVariables.TxSyncStatus == false)
                    {
                        // A down link is raised as an exception so that API_FinalSysref stops and
                        // reports it. Script-creation mode skips the check, since no real status
                        // exists there.
                        throw new Exception("Transmit JESD Links did not come up. Please set the Jesd Setup");
                    }
                    Console.WriteLine("DeframerStatus: 0x" + DeframerStatus.ToString("X2"));
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Selects a framer's test-data source and injection point; hardware only.
        /// </summary>
        public void API_EnableFramerTestData(Talise.FramerSelect framerId, Talise.FramerDataSource framerDataSource, Talise.FramerInjectPoint framerInjectPoint)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.EnableFramerTestData(framerId, framerDataSource, framerInjectPoint);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #region TDD_16Mar16_SP
        /// <summary>
        /// Receive counterpart of API_SetupTalDeframer: the FPGA deframer side first, then the
        /// device framers. Errors from the helpers are logged and swallowed.
        /// </summary>
        public void API_SetupTalFramer(Talise.FramerSelect framer, FpgaTalise.FpgaDeframerSelect deframer)
        {
            try
            {
                API_ReceiveTimeOut(0);
                // Both chip framers are put on PRBS test data after the scrambler, and the FPGA IP
                // is soft-reset before the link is brought up.
                API_EnableJesd204bDeframer(FpgaTalise.FpgaDeframerSelect.DisableAll);
                API_EnableFramerTestData(Talise.FramerSelect.FramerA, Talise.FramerDataSource.FtdPrbs7, Talise.FramerInjectPoint.FtdSerializer);
                API_EnableFramerTestData(Talise.FramerSelect.FramerB, Talise.FramerDataSource.FtdPrbs7, Talise.FramerInjectPoint.FtdSerializer);
                // The Rx JESD reset sits between two clear-all resets; in init-script mode all
                // three return at once.
                API_ResetFpgaIp(FpgaTalise.FpgaResets.ClearAllRst);
                API_ResetFpgaIp(FpgaTalise.FpgaResets.RxJesdRst);
                API_ResetFpgaIp(FpgaTalise.FpgaResets.ClearAllRst);
                switch (deframer)
                {
                    case FpgaTalise.FpgaDeframerSelect.DeframerA:
                        API_EnableJesd204bDeframer(FpgaTalise.FpgaDeframerSelect.DeframerA);
                        break;
                    case FpgaTalise.FpgaDeframerSelect.DeframerB:
                        API_EnableJesd204bDeframer(FpgaTalise.FpgaDeframerSelect.DeframerB);
                        break;
                    case FpgaTalise.FpgaDeframerSelect.DeframerAandB:
                        API_EnableJesd204bDeframer(FpgaTalise.FpgaDeframerSelect.DeframerAandB);
                        break;
                    default:
                        API_EnableJesd204bDeframer(FpgaTalise.FpgaDeframerSelect.DeframerA);
                        break;
                }

                switch (framer)
                {
                    case Talise.FramerSelect.FramerA:
                        API_EnableFramerLink(Talise.FramerSelect.FramerA, 0x00);
                        API_EnableFramerLink(Talise.FramerSelect.FramerA, 0x01);
                        API_EnableSysRefToFramer(Talise.FramerSelect.FramerA, 0x01);
                        break;
                    case Talise.FramerSelect.FramerB:
                        API_EnableFramerLink(Talise.FramerSelect.FramerB, 0x00);
                        API_EnableFramerLink(Talise.FramerSelect.FramerB, 0x01);
                        API_EnableSysRefToFramer(Talise.FramerSelect.FramerB, 0x01);
                        break;
                    case Talise.FramerSelect.FramerAandB:
                        // Unlike the deframer case, FramerAandB is passed straight to the link and
                        // SYSREF calls rather than handled one framer at a time.
                        API_EnableFramerLink(Talise.FramerSelect.FramerAandB, 0x00);
                        API_EnableFramerLink(Talise.FramerSelect.FramerAandB, 0x01);
                        API_EnableSysRefToFramer(Talise.FramerSelect.FramerAandB, 0x01);
                        break;
                    default:
                        API_EnableFramerLink(Talise.FramerSelect.FramerA, 0x00);
                        API_EnableFramerLink(Talise.FramerSelect.FramerA, 0x01);
                        API_EnableSysRefToFramer(Talise.FramerSelect.FramerA, 0x01);
                        break;
                }
                API_ReceiveTimeOut(3000);
            }
            catch (Exception e)
            {
                throw e;
            }
        } 
        #endregion
        #endregion

        /// <summary>
        /// Issues one SYSREF pulse, then checks the named framer and deframer links and throws if a
        /// checked link is down. Names are compared exactly, so "framerA" in lower case checks both
        /// framers.
        /// </summary>
        public void API_FinalSysref(String framer, String deframer)
        {
            try
            {
                // CE boards get SYSREF from the clock chip; the other boards get it from the FPGA.
                if (taliseVariables.BoardType.Contains("CE"))
                {
                    API_RequestSysRefAd9528();
                }
                else
                {
                    API_RequestFpgaSysRef();
                }
                if (framer != null)
                {
                    // Any framer string other than "FramerA" or "FramerB" checks both framers. A
                    // null string skips the framer check entirely.
                    if (framer == "FramerA")
                    {
                        readFramerStatus(Talise.FramerSelect.FramerA);
                    }
                    else if (framer == "FramerB")
                    {
                        readFramerStatus(Talise.FramerSelect.FramerB);
                    }
                    else
                    {
                        readFramerStatus(Talise.FramerSelect.FramerA);
                        readFramerStatus(Talise.FramerSelect.FramerB);
                    }
                }
                if (deframer != null)
                {
                    if (deframer == "DeframerA")
                    {
                        readDeframerStatus(Talise.DeframerSelect.DeframerA);
                    }
                    else if (deframer == "DeframerB")
                    {
                        readDeframerStatus(Talise.DeframerSelect.DeframerB);
                    }
                    else
                    {
                        readDeframerStatus(Talise.DeframerSelect.DeframerA);
                        readDeframerStatus(Talise.DeframerSelect.DeframerB);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error during API_FinalSysref:" + e.Message);
                throw e;
            }
        }

        #region TDD_16Mar16_SP
        /// <summary>
        /// Receive counterpart of readDeframerStatus; it stores RxSyncStatus. A failed read returns
        /// 0, which fails the 0x05 test and throws outside LogOnly mode.
        /// </summary>
        void readFramerStatus(Talise.FramerSelect framerSel)
        {
            try
            {

                Byte FramerStatus;
                FramerStatus = API_ReadFramerStatus(framerSel);
                if (link.DllScriptAction != LanlaNex.DllScriptActions.LogOnly)
                {
                    // A receive link counts as up when the low three status bits are 0x05. The
                    // upper bits are ignored, so both 0x05 and 0xFD pass.
                    if ((FramerStatus & 0x07) == 0x05)
                    {
                        taliseVariables.RxSyncStatus = true;
                    }
                    else
                    {
                        taliseVariables.RxSyncStatus = false;
                    }
                    if (taliseVariables.RxSyncStatus == false)
                    {
                        throw new Exception("Receive JESD Links did not come up. Please set the Jesd Setup");
                    }
                    Console.WriteLine("FramerStatus: 0x" + FramerStatus.ToString("X2"));
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Passes enable by ref after a fixed 0x01, with no init-script check.
        /// </summary>
        public void API_InitRfPllUserExternalLO(byte enable)
        {
            try
            {
                lock (apiLock)
                {
                    link.Talise.InitRfPllUseExternalLo(0x01, ref enable);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #region TDD_16Mar16_SP
        /// <summary>
        /// Reads which Rx/ORx and Tx channels are enabled into the ref arguments. Init-script mode
        /// leaves them as passed.
        /// </summary>
        public void API_GetEnableRxTx(ref Talise.RxOrxChannel rxOrxChannel, ref Talise.TxChannel txChannel)
        {
             try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.GetRxTxEnable(ref rxOrxChannel, ref txChannel);  
                    }
                }
              
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables the given Rx/ORx and Tx channels, with the receive timeout lifted for the call.
        /// </summary>
        public void API_PowerUpRxTx(Talise.RxOrxChannel rxOrxChannel, Talise.TxChannel txChannel)
        {
            try
            {
                API_ReceiveTimeOut(0);
                API_SetEnableRxTx(rxOrxChannel, txChannel);
                API_ReceiveTimeOut(3000);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        #region TDD_16Mar16_SP
        /// <summary>
        /// Records a Python ProgramRxGainTable line with the file path and channel, then loads the
        /// table on the device. The link's own record of that call follows a "#". Hardware only.
        /// </summary>
        public void API_LoadGainTable(String fileName,Talise.RxChannel rxGainTableName)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        string scriptData = string.Empty;
                        scriptData += "Link.Talise.ProgramRxGainTable(\"" + fileName + "\", Talise.RxChannel." + rxGainTableName + ")";
                        // Backslashes in the file path are doubled so the path survives inside a
                        // Python string literal.
                        scriptData = scriptData.Replace("\\", "\\\\");
                        link.AddString(scriptData);
                        scriptData = "\n#";
                        link.AddString(scriptData);
                        link.Talise.ProgramRxGainTable(fileName, rxGainTableName);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        #region TDD_16Mar16_SP
        /// <summary>
        /// Sends ARM command 0x02 with extraCalsToRun as the third payload byte; hardware only.
        /// </summary>
        public void API_InitHarmonicDistortionCal(byte extraCalsToRun)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SendArmCommand(0x02, new byte[] { 0x00, 0x00, extraCalsToRun }, 0x03);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        #region TDD_16Mar16_SP
        /// <summary>
        /// Writes a fixed register sequence over SPI, with a 10 ms pause after the first write to
        /// register 646. Each API_SpiWrite logs its own errors, so the sequence continues past a
        /// failed write. In init-script mode every write and the pause are skipped.
        /// </summary>
        public void API_RxSetup()
        {
            try
            {
                // Register numbers here are decimal, unlike the hex addresses elsewhere in this
                // file; the writes must stay in this order.
                API_SpiWrite(771, 0x60);
                API_SpiWrite(772, 0x00);
                API_SpiWrite(773, 0x00);
                API_SpiWrite(3730, 0x01);
                API_SpiWrite(5592, 0x01);
                API_SpiWrite(774, 0x00);
                API_SpiWrite(648, 0x03);
                API_SpiWrite(646, 0x08);
                API_Sleep(10);
                // Register 646 gets 0x08 and then 0x09 around the pause; register 647 gets the
                // same pair below with no pause between them.
                API_SpiWrite(646, 0x09);
                API_SpiWrite(772, 0x60);
                API_SpiWrite(650, 0x00);
                API_SpiWrite(647, 0x08);
                API_SpiWrite(647, 0x09);
                API_SpiWrite(4996, 0x00);
             }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion

        #region TDD_16Mar16_SP
        /// <summary>
        /// Writes 0x03 to register 648, the same write API_RxSetup makes.
        /// </summary>
        public void API_InitTx1StreamProcessor()
        {
            try
            {
                API_SpiWrite(648, 0x03);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion

        #region TDD_16Mar16_SP
        /// <summary>
        /// Runs a fixed ARM sequence under one apiLock hold: write two bytes at ARM address
        /// 0x20000000, send command 0x06, send command 0x02, then wait on command 0x02's status.
        /// There is no init-script check.
        /// </summary>
        public void API_InitTx1ExternalLoLeakage()
        {
            byte armCmdStatus = 0;
            byte[] armMemWriteData = new byte[] { 0x01, 0x00 };
            byte[] armSendData = new byte[] { 0x09, 0x3E, 0x00, 0x02 };
            byte[] armCalData = new byte[] { 0x00, 0x02, 0x00 };
            try
            {
                lock (apiLock)
                {
                    link.Talise.WriteArmMem(0x20000000, 2, armMemWriteData);
                    link.Talise.SendArmCommand(0x06, armSendData, 0x04);
                    link.Talise.SendArmCommand(0x02, armCalData, 0x03);
                    link.Talise.WaitArmCmdStatus(0x02, ref armCmdStatus, 5000, 100000);

                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion

        #region TDD_16Mar16_SP
        /// <summary>
        /// Same sequence as the Tx1 version; only the first byte written to ARM memory differs,
        /// 0x02 instead of 0x01.
        /// </summary>
        public void API_InitTx2ExternalLoLeakage()
        {
            byte armCmdStatus = 0;
            byte[] armMemWriteData = new byte[] { 0x02, 0x00 };
            byte[] armSendData = new byte[] { 0x09, 0x3E, 0x00, 0x02 };
            byte[] armCalData = new byte[] { 0x00, 0x02, 0x00 };
            try
            {
                lock (apiLock)
                {
                    link.Talise.WriteArmMem(0x20000000, 2, armMemWriteData);
                    link.Talise.SendArmCommand(0x06, armSendData, 0x04);
                    link.Talise.SendArmCommand(0x02, armCalData, 0x03);
                    link.Talise.WaitArmCmdStatus(0x02, ref armCmdStatus, 5000, 100000);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }

        #endregion 

        #region TDD_16Mar16_SP
        /// <summary>
        /// Sends ARM command 0x0A with the two-byte payload {0x61, bitMask}, with no init-script
        /// check.
        /// </summary>
        public void API_InternalOrxRouting(byte bitMask)
        {
            byte[] internalORxMask = { 0x61, bitMask };
            try
            {
                lock (apiLock)
                {
                    link.Talise.SendArmCommand(0x0A, internalORxMask, 0x02);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        #region TDD_16Mar16_SP
        /// <summary>
        /// Sets the FPGA Tx converter crossbar for a framer, with no init-script check.
        /// </summary>
        public void API_SetupTxCrossbar(FpgaTalise.FpgaFramerSelect framer, UInt32 xBarValue)
        {
            try
            {
                lock (apiLock)
                {
                    link.FpgaTalise.SetupTxConvXbar(framer, xBarValue);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion

        #region TDD_16Mar16_SP
        /// <summary>
        /// Sets the Tx-to-ORx mapping for both ORx channels, with no init-script check.
        /// </summary>
        public void API_SetTxToOrxMapping(byte txCalEnable, Talise.TxToOrxMapping orx1Map, Talise.TxToOrxMapping orx2Map)
        {
            try
            {

                lock (apiLock)
                {
                    link.Talise.SetTxToOrxMapping(txCalEnable, orx1Map, orx2Map);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Loads a named profile from fileName for deviceClock and returns it, or a default profile
        /// on error. A null profileName is not equal to String.Empty, so it still reaches
        /// LoadProfile.
        /// </summary>
        public TaliseProfileData API_SetupProfile(String fileName, String profileName, UInt32 deviceClock)
        {
            TaliseProfileData profileInfo = new TaliseProfileData();
            try
            {
                // An empty profile name skips loading and returns a default profile.
                if (profileName != String.Empty)
                {
                    // false is passed in the third position here; API_LoadCustomProfile passes its
                    // clearProfiles argument there instead.
                    profileInfo = link.Talise.LoadProfile(fileName, profileName, false, deviceClock);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return profileInfo;
        }
        #region TDD_16Mar16_SP
        /// <summary>
        /// Starts from a default that names Tx_Only_9378_2; a non-empty file replaces it with what
        /// the link reads. Errors are printed and rethrown as a new Exception whose message begins
        /// "Error reading channel information from customProfile".
        /// </summary>
        public TaliseProfileData.DeviceInfo API_readCustomProfileChannelsInfo(String fileName)
        {
            TaliseProfileData.DeviceInfo devInfo = new TaliseProfileData.DeviceInfo();
            devInfo.deviceName = TaliseProfileData.DeviceID.Tx_Only_9378_2;
            try
            {
                if (fileName != String.Empty)
                {
                    devInfo = link.Talise.readDeviceNChannelsInfo(fileName);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                throw new Exception("Error reading channel information from customProfile\n" + e.Message.ToString());
            }
            return devInfo;
        }
        /// <summary>
        /// pass becomes true only after a successful load and false on error. With an empty file
        /// name it is left unchanged and a default profile is returned. Errors are rethrown with a
        /// prefixed message.
        /// </summary>
        public TaliseProfileData API_LoadCustomProfile(String fileName, String profileType, Boolean clearProfiles, ref Boolean pass)
        {
            TaliseProfileData customProfileInfo = new TaliseProfileData();
            try
            {
                if (fileName != String.Empty)
                {
                    customProfileInfo = link.Talise.LoadProfile(fileName, profileType, clearProfiles);
                    pass = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                pass = false;
                throw new Exception("Error loading customProfile\n" + e.Message.ToString());
            }
            return customProfileInfo;
        }
        /// <summary>
        /// Fills the eight NCO values from the file through ref. On error they keep the caller's
        /// values, and the error goes only to the console.
        /// </summary>
        public void API_ReadCustomNCO(String fileName, ref UInt32 bandAInputBW_kHz, ref int bandAInputCenterFreq_kHz, ref int bandANco1Freq_kHz, ref int bandANco2Freq_kHz,
                                      ref UInt32 bandBInputBW_kHz, ref int bandBInputCenterFreq_kHz, ref int bandBNco1Freq_kHz, ref int bandBNco2Freq_kHz)
        {
            try
            {
                link.Talise.readCustomNCO(fileName, ref bandAInputBW_kHz, ref bandAInputCenterFreq_kHz, ref bandANco1Freq_kHz, ref bandANco2Freq_kHz,
                        ref bandBInputBW_kHz, ref bandBInputCenterFreq_kHz, ref bandBNco1Freq_kHz, ref bandBNco2Freq_kHz);
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// Computes Rx DDC response curves with the static Talise.GetRxDdcResponse, without the
        /// link or a lock. An empty list comes back on error.
        /// </summary>
        public List<DoubleWaveform> API_RxDdcWaveforms(UInt32 rxOutputRate_kHz, UInt32 rxRfBw_kHz, Talise.RxDdcMode rxDdcMode,
                                                      UInt32 bandAInputBandwidth_kHz, int bandAInputCenterFreq_kHz, int bandANco1, int bandANco2,
                                                      UInt32 bandBInputBandwidth_kHz, int bandBInputCenterFreq_kHz, int bandBNco1, int bandBNco2)
        {
            List<DoubleWaveform> RxWavefroms = new List<DoubleWaveform>();
            try
            {
                RxWavefroms = Talise.GetRxDdcResponse(rxOutputRate_kHz, rxRfBw_kHz, rxDdcMode, bandAInputBandwidth_kHz, bandAInputCenterFreq_kHz, bandANco1, bandANco2,
                                                        bandBInputBandwidth_kHz, bandBInputCenterFreq_kHz, bandBNco1, bandBNco2);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return RxWavefroms;
        }

        /// <summary>
        /// Forwards text to link.AddError and ignores any exception that call throws.
        /// </summary>
        public void API_AddError(String errorToAdd)
        {
            try
            {
                link.AddError(errorToAdd);
            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// Adds the "Init TDD" header and disables FPGA TDD; hardware only.
        /// </summary>
        public void API_DisableTDD()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.AddHeader("Init TDD");
                        link.FpgaTalise.DisableTdd();
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
         }

        public void API_GateDataTDD(byte enable)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }

        #region TDD_16Mar16_SP
        /// <summary>
        /// Passes a GPIO feature selection and a direction word to the FPGA; hardware only.
        /// </summary>
        public void API_SetupFpgaGPIO(FpgaTalise.GpioFeatures tddMode, uint dir)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.FpgaTalise.SetupFpgaGpio(tddMode, dir);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        #region TDD_16Mar16_SP
        public void API_SetupTx1ArmAckGPIO(uint gpioPin)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        } 
        #endregion

        #region TDD_16Mar16_SP
        public void API_SetupTx2ArmAckGPIO(uint gpioPin)
        {

            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        } 
        #endregion
        /// <summary>
        /// Resets the external Tx LO-leakage state for txChan. API_SetRFPLLFrequencyHelper calls it
        /// with Tx1Tx2.
        /// </summary>
        public void API_ResetExtTxLOLChannel(Talise.TxChannel txChan)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.ResetExtTxLolChannel(txChan);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }

        #region TDD_16Mar16_SP
        public void API_SetupRx1ArmAckGPIO(uint gpioPin)
        {

            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        } 
        #endregion

        #region TDD_16Mar16_SP
        void API_InitArmGpioStructure()
        {


        } 
        #endregion
        /// <summary>
        /// The GPIO, monitor and gain-pin setters and getters below share one pattern. They do
        /// nothing in init-script mode, and otherwise make one link call under apiLock and log any
        /// error. The getters leave their ref arguments as passed when they return early.
        /// </summary>
        public void API_SetGpioPinLevel(uint gpioPinLevel)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetGpioPinLevel(gpioPinLevel);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Fills gpioPinLevel from the device.
        /// </summary>
        public void API_GetGpioPinLevel(ref uint gpioPinLevel)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.GetGpioPinLevel(ref gpioPinLevel);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Sets GPIO output enables for the pins in gpioUsedMask.
        /// </summary>
        public void API_SetGpioOe(uint gpioOe, uint gpioUsedMask)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetGpioOe(gpioOe, gpioUsedMask);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Reads the GPIO output-enable word into gpioOe.
        /// </summary>
        public void API_GetGpioOe(ref uint gpioOe)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.GetGpioOe(ref gpioOe);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Selects a monitor output index and mask.
        /// </summary>
        public void API_SetGpioMonitorOut(byte monitorIndex, byte monitorMask)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetGpioMonitorOut(monitorIndex, monitorMask);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Reads back the monitor index and mask.
        /// </summary>
        public void API_GetGpioMonitorOut(ref byte monitorIndex, ref byte monitorMask)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.GetGpioMonitorOut(ref monitorIndex, ref monitorMask);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Assigns gain-control pins to an Rx channel.
        /// </summary>
        public void API_SetRxGainCtrlPin(Talise.RxChannel rxChannel, RxGainCtrlPin rxGainCtrlPin)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetRxGainCtrlPin(rxChannel,rxGainCtrlPin);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Reads an Rx channel's gain-control pin settings into rxGainCtrlPin.
        /// </summary>
        public void API_GetRxGainCtrlPin(Talise.RxChannel rxChannel, ref RxGainCtrlPin rxGainCtrlPin)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.GetRxGainCtrlPin(rxChannel, ref rxGainCtrlPin);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #region TDD_16Mar16_SP
        public void API_SetupRx2ArmAckGPIO(uint gpioPin)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion

        #region TDD_16Mar16_SP
        public void API_SetupOrxArmAckGPIO(uint gpioPin)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Sets the GPIO source-control mask.
        /// </summary>
        public void API_SetGpioSourceCtrl(uint mask)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetGpioSourceCtrl(mask);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Reads the GPIO source-control mask.
        /// </summary>
        public void API_GetGpioSourceCtrl(ref uint mask)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.GetGpioSourceCtrl(ref mask);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #region TDD_16Mar16_SP
        public void API_EnableArmAckOutputs(byte enable)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
        #region TDD_16Mar16_SP
        /// <summary>
        /// Programs FPGA TDD timing from microsecond parameters, passing 0x01 first and tddParam_us
        /// by ref; hardware only.
        /// </summary>
        public void API_InitTddUs(UInt32 deviceClock_kHz, TddFsmParams_us tddParam_us)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.InitTdd_us(0x01, deviceClock_kHz, ref tddParam_us);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        } 
        #endregion
        /// <summary>
        /// Sets the FPGA Tx external trigger pin direction and source; hardware only.
        /// </summary>
        public void API_SetupTxExtTrigPin(FpgaTalise.FpgaTriggerDirection output, FpgaTalise.FpgaExtTriggerSource triggerSource)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetupTxExtTrigPin(output, triggerSource);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Rx counterpart of API_SetupTxExtTrigPin.
        /// </summary>
        public void API_SetupRxExtTrigPin(FpgaTalise.FpgaTriggerDirection output, FpgaTalise.FpgaExtTriggerSource triggerSource)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetupRxExtTrigPin(output, triggerSource);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Sets the radio control pin mode, with cfg1 cast to its byte value; hardware only.
        /// </summary>
        public void API_SetRadioCtlPinMode(Talise.RadioCtlCfg1 cfg1, Talise.RadioCtlCfg2 cfg2)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                link.Talise.SetRadioCtlPinMode((byte)cfg1, cfg2);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #region TDD_16Mar16_SP
        /// <summary>
        /// Applies an ARM GPIO pin configuration; hardware only.
        /// </summary>
        public void API_SetArmGpioPins(TaliseArmGpioConfig armGpio)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                link.Talise.SetArmGpioPins(armGpio);

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        } 
        #endregion

        public void API_SetDacXbar(Talise.DeframerSelect talDeframer)
        {
            DacSampleXbar dacCrossbarSel = new DacSampleXbar();
            try
            {
                // Deframer A maps DAC I/Q to serdes 0/1; any other value maps them to serdes 4/5.
                // The same crossbar is applied to both Tx channels.
                if (talDeframer == Talise.DeframerSelect.DeframerA)
                {
                    dacCrossbarSel.dacChanI = DacSampleXbar.DacSampleXbarSelect.DeframerAOut0;
                    dacCrossbarSel.dacChanQ = DacSampleXbar.DacSampleXbarSelect.DeframerAOut1;
                }
                else
                {
                    dacCrossbarSel.dacChanI = DacSampleXbar.DacSampleXbarSelect.DeframerBOut0;
                    dacCrossbarSel.dacChanQ = DacSampleXbar.DacSampleXbarSelect.DeframerBOut1;
                }
                link.Talise.SetupDacSampleXbar(Talise.TxChannel.Tx1, dacCrossbarSel);
                link.Talise.SetupDacSampleXbar(Talise.TxChannel.Tx2, dacCrossbarSel);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #region TDD_16Mar16_SP
        /// <summary>
        /// Enables FPGA TDD; API_DisableTDD is its counterpart.
        /// </summary>
        public void API_EnableTdd()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                else
                {
                    lock (apiLock)
                    {
                        link.FpgaTalise.EnableTdd();
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        } 
        #endregion
        /// <summary>
        /// Applies an FPGA TDD GPIO configuration; hardware only.
        /// </summary>
        public void API_SetFpgaTddGpio(FpgaTddGpioConfig tddGpioConfig)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetFpgaTddGpio(tddGpioConfig);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Records Python assignments for tddParam_us by reflection over pObject's public
        /// properties. A property whose value has no public properties, such as an int, is written
        /// as one line; for example, a value of 10 gives "tddParam_us.X = 10;".
        /// </summary>
        public void GetPropertiesNameOfClass(Object pObject)
        {
            System.Reflection.PropertyInfo[] childPropertyInfos = null;
            System.Reflection.PropertyInfo[] parentPropertyInfos = null;

            parentPropertyInfos = (System.Reflection.PropertyInfo[])pObject.GetType().GetProperties();
            link.AddString("tddParam_us = DorreRex.TddFsmParams_us()\n");
            foreach (System.Reflection.PropertyInfo pInfo in parentPropertyInfos)
            {
                // Property values that are null are printed as "(null)", so the recorded listing
                // shows every field.
                object pValue = pInfo.GetValue(pObject, null) ?? "(null)";
                if (!pInfo.Name.Contains("Fpga"))
                {
                    childPropertyInfos = (System.Reflection.PropertyInfo[])(pValue.GetType().GetProperties());

                    if (childPropertyInfos.Count() != 0)
                    {
                        foreach (System.Reflection.PropertyInfo cInfo in childPropertyInfos)
                        {
                            // Only the pointer and data-path-delay members of nested objects are
                            // written. Properties whose names contain "Fpga" are skipped entirely.
                            if (cInfo.Name.Contains("OffPtr") | cInfo.Name.Contains("OnPtr") | cInfo.Name.Contains("DataPathDel"))
                            {
                                object cValue = cInfo.GetValue(pValue, null) ?? "(null)";
                                // Nested lines take the form "tddParam_us.Parent.Child = value;",
                                // one per matching child property.
                                link.AddString("tddParam_us." + pInfo.Name + "." + cInfo.Name + " = " + cValue.ToString() + ";\n");
                            }
                        }
                    }
                    else
                    {
                        link.AddString("tddParam_us." + pInfo.Name + " = " + pValue.ToString() + ";\n");
                    }

                }
            }
        
        }     
        /// <summary>
        /// Writes the reflection listing as its own recording between two headers. It calls
        /// StartCreateScript and StopCreateScript directly and leaves DllScriptAction as it is.
        /// </summary>
        public void API_WriteTimesToLogFile(TddFsmParams_us tddParams_us)
        {
            try
            {
                link.StartCreateScript();
                link.AddHeader("tddParam_us Timings Start");
                GetPropertiesNameOfClass(tddParams_us);
                link.AddHeader("tddParam_us Timings End");
                link.StopCreateScript();
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Passes the write flag and the divider values by ref to SetupFpgaMmcm, so values the link
        /// writes reach the caller's variables. The write parameter hides the class field of the
        /// same name.
        /// </summary>
        public void API_SetupFpgaMmcm(byte write, ref UInt32 m, ref UInt32 rx0LaneRateDiv40, ref UInt32 rx1LaneRateDiv40, 
                                    ref UInt32 rx2LaneRateDiv40, ref UInt32 rx3LaneRateDiv40, ref UInt32 rxDeframerDiv40, 
                                    ref UInt32 obsRxDeframerDiv40, ref UInt32 txFramerDiv40, ref UInt32 txLaneRateDiv40_Hz)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.SetupFpgaMmcm(write, ref m, ref rx0LaneRateDiv40, ref rx1LaneRateDiv40, ref rx2LaneRateDiv40, ref rx3LaneRateDiv40, 
                                                ref rxDeframerDiv40, ref obsRxDeframerDiv40, ref txFramerDiv40, ref txLaneRateDiv40_Hz);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Requests one SYSREF from link.Ad9528 with argument 0x01. The CE path of
        /// API_MultiChipSync and API_FinalSysref uses it.
        /// </summary>
        public void API_RequestSysRefAd9528()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Ad9528.RequestSysref(0x01);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        
        /// <summary>
        /// GetArmVersion is called once per field. A shorter string, or a non-digit at those
        /// positions, throws from Substring or int.Parse, and the hop methods' catch prints that
        /// error.
        /// </summary>
        private Boolean IsFhmSupportedInArmVersion()
        {
            int ARM_A = 0;
            int ARM_B = 0;
            int ARM_C = 0;


            //Check ARM Version.
            lock (apiLock)
            {
                // Each field of the ARM version string is read as a single character at positions
                // 0, 2 and 4. This assumes the form "A.B.C" with one digit per field.
                ARM_A = int.Parse(link.Talise.GetArmVersion().Substring(0, 1));
                ARM_B = int.Parse(link.Talise.GetArmVersion().Substring(2, 1));
                ARM_C = int.Parse(link.Talise.GetArmVersion().Substring(4, 1));
            }

            // Frequency hopping needs ARM version 3.2.2 or later. For example, 3.2.1 gives false,
            // while 3.3.0 and 4.0.0 give true.
            if (ARM_A > 3)
                return true;
            else if (ARM_A == 3)
            {
                if (ARM_B > 2)
                    return true;
                else if (ARM_B == 2)
                {
                    if (ARM_C >= 2)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Runs the fixed cal mask with a 30000 wait and prints diagnostics if a step throws. It
        /// does not rethrow the caught exception, so the hop methods go on after a failed
        /// calibration. It sets hw.ReceiveTimeout directly to 0 and then to 5000, not the 3000 the
        /// API_ helpers restore.
        /// </summary>
        private void RunFhmCals()
        {
            // This is the fixed init-cal mask run after every hopping config change. It is
            // independent of the caller's calibration choices.
            UInt32 Cals = 0x8F7DCF;
            byte initErrorFlag = 0x00;
            byte initCalsCompleted = 0x00;
            byte cpuErrorFlags = 0x00;
            UInt32 ArmRadioState = 0x00;
            try
            {
                lock (apiLock)
                {
                    // The radio-state and completion values read around the run only reach the
                    // console in the failure path; they do not change the flow.
                    link.Talise.GetRadioState(ref ArmRadioState);
                    link.Talise.CheckInitCalComplete(ref initCalsCompleted, ref cpuErrorFlags);

                    // Start the Init Cals.
                    link.Talise.RunInitCals(Cals);
                }

                //Wait for Init Cals.
                link.hw.ReceiveTimeout = 0;
                lock (apiLock)
                {
                    link.Talise.CheckInitCalComplete(ref initCalsCompleted, ref cpuErrorFlags);
                }

                lock (apiLock)
                {
                    // The wait can run up to its 30000 argument, which is why the receive timeout
                    // stays 0 until it returns.
                    link.Talise.WaitInitCals(30000, ref initErrorFlag);

                    link.hw.ReceiveTimeout = 5000;
                }

                // A non-zero error flag is only printed; the method carries on.
                if (initErrorFlag > 0)
                {
                    Console.WriteLine("ARM Init Cal: errorFlag=" + initErrorFlag.ToString("X"));
                }

                lock (apiLock)
                {
                    link.Talise.GetRadioState(ref ArmRadioState);
                    link.Talise.CheckInitCalComplete(ref initCalsCompleted, ref cpuErrorFlags);
                }
            }
            catch (Exception e)
            {
                // On failure this gathers diagnostics (cal status, radio state, completion flags)
                // and then aborts the calibrations. Each step has its own try, so one failed read
                // does not stop the rest.
                if (initErrorFlag > 0)
                {
                    Console.WriteLine("ARM Init Cal: errorFlag=" + initErrorFlag.ToString("X"));
                }

                UInt32 calsSincePowerUp = 0;
                UInt32 calsLastRun = 0;
                UInt32 calsMinimum = 0;
                byte initErrCal = 0;
                byte initErrCode = 0;
                try
                {
                    lock (apiLock)
                    {
                        link.Talise.GetInitCalStatus(ref calsSincePowerUp, ref calsLastRun, ref calsMinimum, ref initErrCal, ref initErrCode);
                    }
                }
                catch (InvalidRespException ex)
                {
                    // These values are printed only when GetInitCalStatus itself throws
                    // InvalidRespException; a successful status read prints nothing.
                    Console.WriteLine("Init Cals failed: " + e.Message);
                    Console.WriteLine("calsSincePowerUp:" + calsSincePowerUp.ToString("X"));
                    Console.WriteLine("calsLastRun:" + calsLastRun.ToString("X"));
                    Console.WriteLine("calsMinimum:" + calsMinimum.ToString("X"));
                    Console.WriteLine("initErrCal:" + initErrCal);
                    Console.WriteLine("initErrCode:" + initErrCode);
                    Console.WriteLine("Init Cal Error Message: " + ex.Message);
                }
                Console.WriteLine("ARM Init Cal: errorFlag=" + initErrorFlag.ToString("X"));

                lock (apiLock)
                {
                    link.Talise.GetRadioState(ref ArmRadioState);
                }
                Console.WriteLine("ARM Radio state: " + ArmRadioState);

                try
                {
                    lock (apiLock)
                    {
                        link.Talise.CheckInitCalComplete(ref initCalsCompleted, ref cpuErrorFlags);
                    }
                }
                catch { Console.WriteLine("CheckInitCalComplete(): areCalsRunning: " + initCalsCompleted + " ErrFlag: " + cpuErrorFlags); }

                uint AbortCode = 0;
                try
                {
                    lock (apiLock)
                    {
                        // AbortCode and register 0x0D34 are printed only if the abort throws. The
                        // register is read directly through link.SpiRead.
                        link.Talise.AbortInitCals(ref AbortCode);
                    }
                }
                catch
                {
                    Console.WriteLine("Aborting Init Cals: Error code: 0x" + AbortCode.ToString("X"));
                    Console.WriteLine("xD34: " + link.SpiRead(0x0D34).ToString("X"));

                }
            }
        }
        /// <summary>
        /// Prints the hop status counters. If the read fails, the default-constructed status is
        /// printed after the error line.
        /// </summary>
        private void PrintConsoleFHMStatus()
        {
            Talise.FhmStatus FhmStatus = new Talise.FhmStatus();
            try
            {
                lock (apiLock)
                {
                    link.Talise.GetFhmStatus(ref FhmStatus);
                }
            }
            catch (Exception err)
            {
                Console.WriteLine("Error reading FHM Cals status: Error code: 0x" + err.Message);
            }
            Console.WriteLine("GET OBJID_GS_FAST_HOP_MODE: fhm_cmd_error_status = " + FhmStatus.CurrentFhmCmdErrorStatus + " fhm_hop_errors = " + FhmStatus.CurrentFhmHopErrorStatus + " hops = " + FhmStatus.NumFhmHops);
            Console.WriteLine("FHM_RT_ERR_NO_ERROR:        counter = " + FhmStatus.NumFhmNoErrorEvents + " freq = " + FhmStatus.LastFhmNoErrorFreq_Hz);
            Console.WriteLine("FHM_RT_FREQ_OUTSIDE_SR:     counter = " + FhmStatus.NumFhmHopsOutsideScanRange + " freq = " + FhmStatus.LastFreqOutsideScanRange_Hz);
            Console.WriteLine("FHM_RT_INVALID_FREQ:        counter = " + FhmStatus.NumInvalidFhmHopFrequencies + " freq = " + FhmStatus.LastInvalidHopFreq_Hz);
            Console.WriteLine("FHM_RT_PLL_COMPUTE_PARAM:   counter = " + FhmStatus.CompPllError + " freq = " + FhmStatus.CompPllErrorFreq_Hz);
            Console.WriteLine("FHM_RT_RF_PLL_LOCK_TIMEOUT: counter = " + FhmStatus.RfPllLockFailed + " freq = " + FhmStatus.RfPllLockFailedFreq_Hz);
        }
        /// <summary>
        /// Runs software-triggered hopping over HopFrequencyList in Hz under FHLock. Config, cals
        /// and mode are set with the radio off and then on; then each hop is commanded, held for
        /// dwelltime ms and read back. Below ARM 3.2.2 a message box is shown instead. Errors go
        /// only to the console.
        /// </summary>
        public void API_SetFhmHopNonGpioMode(Talise_enum.FH_RUN_MODE runMode, 
                                byte EnableMcsSync, 
                                List<UInt64> HopFrequencyList,
                                int dwelltime)
        {
            try
            {
                    lock (FHLock)
                    {
                        Talise.FhmConfig FhmConfig = new Talise.FhmConfig();
                        Talise.FhmMode FhmMode = new Talise.FhmMode();

                        //Check ARM Version.
                        if (IsFhmSupportedInArmVersion())
                    {
                                // TAL_GPIO_INVALID leaves hopping without a trigger pin. The 255
                                // to 6000 MHz bounds are fixed here.
                                FhmConfig.FhmGpioPin = GpioSel.TAL_GPIO_INVALID;
                                FhmConfig.FhmMinFreq_MHz = 255;
                                FhmConfig.FhmMaxFreq_MHz = 6000;
                                FhmMode.FhmEnable = 0x01;
                                FhmMode.EnableMcsSync = 0x00;
                                // The first list entry is the initial frequency programmed into
                                // the mode structure. The hop loop below therefore starts at index
                                // 1, and the list must hold at least one entry.
                                FhmMode.FhmInitFrequency_Hz = HopFrequencyList[0];
                                FhmMode.FhmTriggerMode = Talise.FhmTriggerMode.FhmNonGpioMode;

                                FhmMode.FhmExitMode = Talise.FhmExitMode.FhmQuickExit;

                                // The order is required: the radio goes off before the hop config
                                // is written and the cals are run, and back on before the mode is
                                // enabled.
                                lock (apiLock)
                                    {
                                        //Turn off radio
                                        link.Talise.RadioOff();
                                        //Set FHM Pin Config
                                        link.Talise.SetFhmConfig(FhmConfig);
                                        // Called with apiLock already held; RunFhmCals takes the
                                        // lock again re-entrantly and manages the receive timeout
                                        // itself.
                                        RunFhmCals();
                                        //Turn on radio
                                        link.Talise.RadioOn();                         
                                        // Set the FHM mode
                                        link.Talise.SetFhmMode(FhmMode);

                                    }
                                //Implement Frequency hopping
                                do
                                {
                                    // One pass hops through entries 1..n-1 and then returns to
                                    // entry 0. In continuous mode the pass repeats and this method
                                    // does not return.
                                    UInt64 freqToHop = HopFrequencyList[0];
                                    UInt64 rfPllFrequency = 0;
                                    // For example, with {2400000000, 2500000000, 2600000000} a
                                    // pass hops to 2.5 GHz, then 2.6 GHz, then back to 2.4 GHz,
                                    // with three dwells.
                                    for (int freq = 1; freq < HopFrequencyList.Count(); freq++)
                                    {
                                         freqToHop = HopFrequencyList[freq];
                                        lock (apiLock)
                                        {
                                            // Hop the device to the frequency in Hertz
                                            link.Talise.SetFhmHop(freqToHop);
                                        }

                                            // The dwell time is in milliseconds and is held
                                            // between the hop command and the PLL read-back.
                                            System.Threading.Thread.Sleep(dwelltime);
                                        
                                        lock (apiLock)
                                        {
                                            // Read RF Frequency from the ARM.
                                            link.Talise.GetFhmRfPllFrequency(ref rfPllFrequency);
                                        }
                                        Console.WriteLine("RF PLL Frequency set to" + rfPllFrequency);


                                    }

                                    lock (apiLock)
                                    {
                                        // Hop the device to the first frequency that was hopped in the List
                                        link.Talise.SetFhmHop(HopFrequencyList[0]);
                                    }

                                        System.Threading.Thread.Sleep(dwelltime);

                                    rfPllFrequency = 0;
                                    lock (apiLock)
                                    {
                                        // Read RF Frequency from the ARM.
                                        link.Talise.GetFhmRfPllFrequency(ref rfPllFrequency);
                                    }
                                    Console.WriteLine("RF PLL Frequency set to" + rfPllFrequency);
                                } while (runMode == Talise_enum.FH_RUN_MODE.CONTINUOUS);
                                // Reached only after a single pass; continuous mode does not get
                                // here.
                                PrintConsoleFHMStatus();

                                // Hopping is disabled with the same FhmMode object, with FhmEnable
                                // cleared.
                                FhmMode.FhmEnable = 0x00;
                                FhmMode.FhmExitMode = Talise.FhmExitMode.FhmQuickExit;
                                lock (apiLock)
                                {
                                    // Disable FHM Mode
                                    link.Talise.SetFhmMode(FhmMode);
                                }

                            }
                        else
                        {
                            Console.WriteLine("Skipping Frequency Hopping. Minimum Arm Build Vesion required is 3.2.2");
                            // MessageBox.Show blocks this thread until it is dismissed, while
                            // FHLock is still held.
                            System.Windows.Forms.MessageBox.Show("Skipping Frequency Hopping. Minimum Arm Build Vesion required is 3.2.2", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error running Non GPIO mode Frequency Hopping: Error code: 0x" + e.Message);
            }
        }

        /// <summary>
        /// GPIO-triggered counterpart of API_SetFhmHopNonGpioMode. Hops are staged here and take
        /// effect on the selected pin; afterwards the mode is disabled and the pin released. With a
        /// single list entry no hop is sent.
        /// </summary>
        public void API_SetFhmHopGpioMode(Talise_enum.FH_RUN_MODE runMode,
                                List<UInt64> HopFrequencyList, byte EnableMcsSync,GpioSel GpioSelect)
        {
            try
            {
                                        
                lock (FHLock)
                {
                    bool freqAchieved = false;

                    Talise.FhmConfig FhmConfig1 = new Talise.FhmConfig();
                    Talise.FhmConfig FhmConfig2 = new Talise.FhmConfig();
                    Talise.FhmMode FhmMode = new Talise.FhmMode();

                        //Check ARM Version.
                        if (IsFhmSupportedInArmVersion())
                        {
                                FhmConfig1.FhmGpioPin = GpioSelect;
                                FhmConfig1.FhmMinFreq_MHz = 255;
                                FhmConfig1.FhmMaxFreq_MHz = 6000;
                                FhmMode.FhmEnable = 0x01;
                                FhmMode.EnableMcsSync = 0x00;
                                FhmMode.FhmInitFrequency_Hz = HopFrequencyList[0];
                                // In GPIO mode each hop command is only staged. The PLL changes
                                // frequency on the pin trigger, so the read-back below waits for
                                // the previous list entry rather than the one just sent.
                                FhmMode.FhmTriggerMode = Talise.FhmTriggerMode.FhmGpioMode;
                                // Set to its zero value here, where the non-GPIO method uses
                                // FhmQuickExit.
                                FhmMode.FhmExitMode = 0x00;
                                
                                Console.WriteLine("Setting FHM Config with FhmGpioPin = " + FhmConfig1.FhmGpioPin + " FhmMinFreq = " + FhmConfig1.FhmMinFreq_MHz + "MHz FhmMaxFreq = " + FhmConfig1.FhmMaxFreq_MHz + "MHz");

                                // Same order as the non-GPIO method: radio off, config, cals,
                                // radio on, mode.
                                lock (apiLock)
                                {
                                    //Turn off radio
                                    link.Talise.RadioOff();
                                    //Set FHM Pin Config
                                    link.Talise.SetFhmConfig(FhmConfig1);

                                    Console.WriteLine("**********************************************");
                                    Console.WriteLine("Running FHM Cals");
                                    Console.WriteLine("**********************************************");
                                    // Run FHM Cals.
                                    RunFhmCals();
                                    Console.WriteLine("FHM Cals completed successfully");

                                    Console.WriteLine("Setting FHM mode with the following parameters fhmEnable = " + FhmMode.FhmEnable + " EnableMcsSync = " + FhmMode.EnableMcsSync + " FhmInitFrequency_Hz = " + FhmMode.FhmInitFrequency_Hz + " FhmTriggerMode = " + FhmMode.FhmTriggerMode);

                                    //Turn on radio
                                    link.Talise.RadioOn();

                                    // Set the FHM mode
                                    link.Talise.SetFhmMode(FhmMode);

                                }
                                //Implement Frequency hopping. The Hop starts at the frequency specified in the Fhm Mode Structure (InitFrequency).
                                for (int freq = 1; freq < HopFrequencyList.Count(); freq++)
                                {

                                    // Hop the device to the frequency in Hertz
                                    lock (apiLock)
                                        link.Talise.SetFhmHop(HopFrequencyList[freq]);

                                    freqAchieved = false;
                                    UInt64 rfPllFrequency = 0;
                                    // This polls every 100 ms until the PLL reports the awaited
                                    // frequency. There is no timeout, so the call blocks until the
                                    // device reaches it.
                                    while (freqAchieved == false)
                                    {
                                        // For example, after entry 2 is staged, the poll waits for
                                        // entry 1, the hop that the previous pin trigger applied.
                                        UInt64 freqToCheck = HopFrequencyList[freq - 1];
                                        // Read RF Frequency from the ARM.
                                        lock (apiLock)
                                            link.Talise.GetFhmRfPllFrequency(ref rfPllFrequency);

                                        freqAchieved = (rfPllFrequency == freqToCheck);

                                        System.Threading.Thread.Sleep(100);
                                    }
                                    Console.WriteLine("RF PLL Frequency set to" + rfPllFrequency);


                                    // In continuous mode, on the last entry, this wraps to entry
                                    // 0. After the loop's increment, the next iteration hops to
                                    // entry 1 again, so the loop never ends.
                                    if ((runMode == Talise_enum.FH_RUN_MODE.CONTINUOUS) && (freq == HopFrequencyList.Count - 1))
                                    {
                                        freq = 0;
                                        lock (apiLock)
                                            link.Talise.SetFhmHop(HopFrequencyList[freq]);
                                        
                                        freqAchieved = false;
                                        while (freqAchieved == false)
                                        {
                                            rfPllFrequency = 0;
                                            // Because the hop to entry 0 has only been staged, the
                                            // PLL is still expected to sit at the last list entry.
                                            UInt64 freqToCheck = HopFrequencyList[HopFrequencyList.Count - 1];
                                            // Read RF Frequency from the ARM.
                                            lock (apiLock)
                                                link.Talise.GetFhmRfPllFrequency(ref rfPllFrequency);

                                            freqAchieved = (rfPllFrequency == freqToCheck);

                                            System.Threading.Thread.Sleep(100);
                                        }
                                        Console.WriteLine("RF PLL Frequency set to" + rfPllFrequency);

                                    }
                                }
                                PrintConsoleFHMStatus();


                                FhmMode.FhmEnable = 0x00;
                                FhmMode.FhmExitMode = 0x00;

                                lock (apiLock)
                                {
                                    // Disable FHM Mode
                                    link.Talise.SetFhmMode(FhmMode);

                                }

                                // The FHM GPIO pin is released after hopping, and the radio must
                                // be off while this config is rewritten.
                                FhmConfig1.FhmGpioPin = GpioSel.TAL_GPIO_INVALID;

                                Console.WriteLine("Attempting to unassign FHM GPIO Pin");

                                lock (apiLock)
                                {
                                    
                                    //Turn off radio to unassign the FHM GPIO Pin
                                    link.Talise.RadioOff();
                                    link.Talise.SetFhmConfig(FhmConfig1);
                                    //Turn on radio
                                    link.Talise.RadioOn();
                                    link.Talise.GetFhmConfig(ref FhmConfig2);
                                }
                                Console.WriteLine("FHM GPIO pin unassigned from RF PLL FREQ Hop trigger functionality");

                            }
                        else
                        {
                            Console.WriteLine("Skipping Frequency Hopping Tests. Minimum Arm Build Vesion required is 3.2.2");
                            System.Windows.Forms.MessageBox.Show("Skipping Frequency Hopping. Minimum Arm Build Vesion required is 3.2.2", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                }       
            }
            catch (Exception e)
            {
                Console.WriteLine("Error running GPIO mode Frequency Hopping: Error code: 0x" + e.Message);

            }
        }

        /// <summary>
        /// Single FPGA SYSREF request, used for boards whose BoardType does not contain "CE".
        /// </summary>
        public void API_RequestFpgaSysRef()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.RequestSysref();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #region TDD_16Mar16_SP
        public void API_InitArmGpioStructure(ref Byte useRx2EnablePin, ref Byte useTx2EnablePin, ref Byte txRxPinMode, ref Byte orxPinMode, ref Byte orxTriggerPin, ref Byte orxMode2Pin, ref Byte orxMode1Pin, 
                                            ref Byte orxMode0Pin, ref Byte rx1EnableAck, ref Byte rx2EnableAck, ref Byte tx1EnableAck, ref Byte tx2EnableAck, ref Byte orx1EnableAck, ref Byte orx2EnableAck, ref Byte srxEnableAck, ref Byte txObsSelect)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        } 
        #endregion
        /// <summary>
        /// Returns the enabled tracking-cal mask from the device, or 0 on error. Unlike
        /// API_ReadTrackingCals, it has no mode check.
        /// </summary>
        public UInt32 API_GetTrackingCals()
        {
            UInt32 trackingCalMask1 = 0;

            try
            {
                lock (apiLock)
                {
                    link.Talise.GetEnabledTrackingCals(ref trackingCalMask1);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return trackingCalMask1;
        }
        /// <summary>
        /// Builds "\n", then the text of every argument but the last, then the last one. An array
        /// becomes a comma list closed by "};\n", and anything else is followed by "\n}\n". No
        /// arguments give "". For example, ("int16_t a[2] = {", new double[] {1, 2}) gives
        /// "\nint16_t a[2] = {1, 2};\n".
        /// </summary>
        private String CreateInitScript(params Object[] param)
        {
            String scriptData = String.Empty;

            StringBuilder sb = new StringBuilder();
            if (param != null && param.Length > 0)
            {
                int idx = 0;
                sb.Append("\n");
                // Every argument except the last is concatenated as text. The last one, if it is
                // an array, becomes a comma-separated list closed with "};".
                for (; idx < param.Length - 1; ++idx)
                {
                    // A null argument throws here, and the caller's catch logs it.
                    sb.Append(param[idx].ToString());
                }
                if (param[idx].GetType().IsArray)
                {
                    sb.Append(ConvertArrayToString(param[idx]));
                }
                else
                {
                    sb.Append(param[idx].ToString()).Append("\n}\n");
                }
            }
            return sb.ToString();
        }
        private String ConvertArrayToString(Object arr)
        {
            String loopString = String.Empty;
            if (arr.GetType().IsArray)
            {
                // Elements are converted with ToString, so doubles follow the current culture; 1.5
                // becomes "1,5" under a culture with a decimal comma.
                String[] array = Enumerable.Cast<Object>((System.Collections.IEnumerable)arr).Select(x => x.ToString()).ToArray();
                StringBuilder sb2 = null;
                String arrayLength = arr.GetType().ToString();
                arrayLength += "y";
                sb2 = new StringBuilder(array.Length);
                if (arr != null && array.Length > 0)
                {
                    int idx = 0;
                    for (; idx < array.Length - 1; ++idx)
                    {
                        sb2.Append(array[idx]).Append(", ");
                    }
                    // The last element gets the closing "};\n" instead of a separator. An empty
                    // array yields an empty string.
                    sb2.Append(array[idx]).Append("};\n");
                }
                loopString = sb2.ToString();
            }
            return loopString;
        }
        /// <summary>
        /// Writes the Rx/ORx droop pair to the ARM config. Converting the decimal to byte throws
        /// OverflowException outside 0 to 255, so only droops from 0 down to -2.55 are written. For
        /// example, 0.5 gives -50 and throws, which is logged, and nothing is sent.
        /// </summary>
        public void API_SetRxORxDroop(decimal? droop)
        {
            try
            {
                lock (apiLock)
                {
                    // A null droop disables the feature for both channels and writes 0. Otherwise
                    // the value is negated and scaled by 100; for example, -0.5 becomes 50. The
                    // same enable/value pair is written twice, once per channel.
                    var enable = (byte)(droop != null ? 1 : 0);
                    var value = droop != null ? (byte)Math.Round(-(droop.Value) * 100) : (byte)0;
                    link.Talise.WriteArmConfig(2, 2, new[] { enable, value, enable, value }, 4);
                }
            }
            catch(Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion

        #region PRIVATE FUNCTIONS
        /// <summary>
        /// Sets hw.ReceiveTimeout under apiLock; init-script mode leaves it untouched.
        /// </summary>
        private void API_ReceiveTimeOut(Int32 timeout)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.hw.ReceiveTimeout = timeout;
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// In init-script mode writes the clockPll1Settings C initializer from clockIn, clockOut
        /// and fixed values. Otherwise passes all three values to link.Ad9528. Errors are logged
        /// and rethrown so API_InitAD9528 stops.
        /// </summary>
        private void API_InitDeviceDataStructureFor9369CE02A(UInt32 vcxoFreq, UInt32 clockIn, UInt32 clockOut)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    // The nine values are written by position with no member names, so their order
                    // must follow the C structure's field order.
                    replaceText.ReplacePllClockStructures += "ad9528pll1Settings_t clockPll1Settings = \n{\n";
                    replaceText.ReplacePllClockStructures += "    " + clockIn.ToString() + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + 1 + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + 3 + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + 0 + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + 1 + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + 0 + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + clockOut.ToString() + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + 2 + ",\n";
                    replaceText.ReplacePllClockStructures += "    " + 4 + "\n};";
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Ad9528.InitDeviceDataStructureFor9369CE02A(vcxoFreq, clockIn, clockOut);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw e;
            }
        }
        /// <summary>
        /// Resets link.Ad9528; errors are rethrown so API_InitAD9528 stops.
        /// </summary>
        private void API_ResetAd9528()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Ad9528.ResetDevice();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw e;
            }
        }
        /// <summary>
        /// Initializes link.Ad9528; errors are rethrown, as in API_ResetAd9528.
        /// </summary>
        private void API_InitAd9528()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Ad9528.Initialize();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw e;
            }
        }
        /// <summary>
        /// Init-script mode neither records nor waits.
        /// </summary>
        private void API_Sleep(int time)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                // The delay is also written into the recorded Python in seconds. For example, 500
                // ms becomes time.sleep(0.5).
                double ts = time / 1000.0;
                // ts.ToString follows the current culture, so 0.5 is written as "0,5" under a
                // culture with a decimal comma.
                String scriptText = "time.sleep(" + ts.ToString() + ")\n";
                link.AddString(scriptText);
                System.Threading.Thread.Sleep(time);
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Returns true in init-script mode, the link result otherwise, and false if the wait
        /// throws. The recorded Python stores and prints arePllsLocked.
        /// </summary>
        private Boolean API_Ad9528WaitPllLock()
        {
            Boolean success = false;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return true;
                }
                lock (apiLock)
                {
                    link.AddString("arePllsLocked = ");
                    success = link.Ad9528.WaitForPllLock();
                    link.AddString("print('Ad9528 arePllsLocked =', hex(arePllsLocked))\n\n");
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return success;
        }
        /// <summary>
        /// Enables clock outputs with the fixed mask 0x300A. Unlike the other link.Ad9528 steps, it
        /// logs errors without rethrowing.
        /// </summary>
        private void API_EnableAd9528ClockOutputs()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Ad9528.EnableClockOutputs(0x300A);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Selects SPI channel 0x01 on the link; API_ClearProfiles calls it before the FPGA resets.
        /// </summary>
        private void API_SetSpiChannel()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.SetSpiChannel(0x01);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Resets the FPGA registers; hardware only.
        /// </summary>
        private void API_ResetFpgaRegisters()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.ResetFpgaRegisters();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Applies one FPGA IP reset; callers in this file pass MasterRst, ClearAllRst or
        /// RxJesdRst.
        /// </summary>
        private void API_ResetFpgaIp(FpgaTalise.FpgaResets resetValue)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.ResetFpgaIp(resetValue);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Adds the "Init Structures" header, then clears device profiles; hardware only.
        /// </summary>
        private void API_InitClearProfiles()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.AddHeader("Init Structures");
                    link.Talise.InitClearProfiles();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        private void API_HashHeader(String header, Char symbol, String newLine)
        {
            // The header block is a line of 35 symbols, then "symbol header", then another
            // 35-symbol line and a blank line.
            StringBuilder sb = new StringBuilder();
            sb.Append(newLine);
            sb.Append(symbol, 35);
            sb.Append(newLine);
            sb.Append(symbol);
            sb.Append(" ");
            sb.Append(header);
            sb.Append(newLine);
            sb.Append(symbol, 35);
            sb.Append("\n\n");
            replaceText.Block0DataToWrite += sb.ToString();
        }
        /// <summary>
        /// In init-script mode writes the C that enables and checks the Rx framer, unless
        /// doNotPrint is set, then the framerSel, rxGainCtrl and rxChannels members that close .rx.
        /// Other modes call InitRxSettings.
        /// </summary>
        private void API_InitRxSettings(Talise.RxChannel rxChannel, Talise.FramerSelect framerId, Boolean doNotPrint)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    Talise.GainMode rxGainMode = Talise.GainMode.Mgc;
                    byte rx1MinGain = 0, rx1MaxGain = 0;
                    byte rx2MinGain = 0, rx2MaxGain = 0;
                    byte currRx1GainIdx = 0, currRx2GainIdx = 0;
                    // The C enum name of framerId, shared by the enable, SYSREF and status code
                    // below.
                    String framerSel = DorreRex.Enums.ToApiEnum(framerId);
                    if (doNotPrint == false)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(@"/***************************************************/");
                        sb.AppendLine(@"	/**** Enable Talise JESD204B Framer ***/");
                        sb.AppendLine(@"	/***************************************************/" + "\n");
                        sb.AppendLine(@"	talAction = TALISE_enableFramerLink(&talDevice, " + framerSel + ", 0);");
                        sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                        sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}" + "\n");
                        sb.AppendLine(@"	talAction |= TALISE_enableFramerLink(&talDevice, " + framerSel + ", 1);");
                        sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                        sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}" + "\n");
                        sb.AppendLine(@"	/*************************************************/");
                        sb.AppendLine(@"	/**** Enable SYSREF to Talise JESD204B Framer ***/");
                        sb.AppendLine(@"	/*************************************************/");
                        sb.AppendLine(@"	/*** < User: Make sure SYSREF is stopped/disabled > ***/" + "\n");
                        sb.AppendLine(@"	talAction = TALISE_enableSysrefToFramer(&talDevice, " + framerSel + ", 1);");
                        sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                        sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}");
                        // The ObsRx framer text is cleared here and refilled by
                        // API_InitObsRxSettings, so the ORx structure has to be initialized after
                        // the Rx one for its framer code to remain.
                        replaceText.ReplaceFramer = sb.ToString();
                        replaceText.ReplaceObsFramer = String.Empty;
                        sb.Clear();
                        sb.AppendLine(@"/************************************/");
                        sb.AppendLine(@"	/**** Check Talise Framer Status ***/");
                        sb.AppendLine(@"	/************************************/");
                        sb.AppendLine(@"	talAction = TALISE_readFramerStatus(&talDevice, " + framerSel + ", &framerStatus);");
                        sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                        sb.AppendLine("{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}");
                        replaceText.ReplaceFramer2 = sb.ToString();
                        replaceText.ReplaceObsFramer2 = String.Empty;
                    }
                    // Written even when doNotPrint suppresses the framer code.
                    replaceText.ReplaceInitTaliseStructures += "        .framerSel = " + DorreRex.Enums.ToApiEnum(framerId) + ",            /* Rx JESD204b framer configuration */\n";
                    // This reads from the board even while building the C init script. The emitted
                    // gain fields then match the live device when one is connected.
                    lock (apiLock)
                    {
                        try
                        {
                            // GetRxGainRange's outputs give max before min.
                            link.Talise.GetRxGainRange(out rxGainMode, out rx1MaxGain, out rx1MinGain, out rx2MaxGain, out rx2MinGain);
                            link.Talise.GetRxGain(Talise.RxChannel.Rx1, ref currRx1GainIdx);
                            link.Talise.GetRxGain(Talise.RxChannel.Rx2, ref currRx2GainIdx);
                        }
                        catch
                        {
                            // These fallback values are used when no board answers. They give a
                            // gain range of 0xC3..0xFF for both channels, and the current index is
                            // set to the maximum.
                            rx1MaxGain = 0xFF;
                            rx1MinGain = 0xC3;
                            rx2MaxGain = 0xFF;
                            rx2MinGain = 0xC3;
                            currRx1GainIdx = rx1MaxGain;
                            currRx2GainIdx = rx2MaxGain;
                        }
                    }

                    // A zero index means the board reported nothing usable, so it is replaced with
                    // the top of the gain table. The generated C structure then never carries a
                    // zero gain index.
                    if (currRx1GainIdx == 0)
                        currRx1GainIdx = 0xFF;
                    if (currRx2GainIdx == 0)
                        currRx2GainIdx = 0xFF;
                    // The limits get the same treatment; for example, a reported minimum of 0 is
                    // written as 195 (0xC3).
                    if (rx1MaxGain == 0)
                        rx1MaxGain = 0xFF;
                    if (rx1MinGain == 0)
                        rx1MinGain = 0xC3;
                    if (rx2MaxGain == 0)
                        rx2MaxGain = 0xFF;
                    if (rx2MinGain == 0)
                        rx2MinGain = 0xC3;

                    replaceText.ReplaceInitTaliseStructures += "        .rxGainCtrl = \n        {\n";
                    replaceText.ReplaceInitTaliseStructures += "            .gainMode = " + DorreRex.Enums.ToApiEnum(rxGainMode) + ",            /* taliserxGainMode_t gainMode */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rx1GainIndex = " + currRx1GainIdx.ToString() + ",            /* uint8_t rx1GainIndex */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rx2GainIndex = " + currRx2GainIdx.ToString() + ",            /* uint8_t rx2GainIndex */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rx1MaxGainIndex = " + rx1MaxGain.ToString() + ",            /* uint8_t rx1MaxGainIndex */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rx1MinGainIndex = " + rx1MinGain.ToString() + ",            /* uint8_t rx1MinGainIndex */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rx2MaxGainIndex = " + rx2MaxGain.ToString() + ",            /* uint8_t rx2MaxGainIndex */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rx2MinGainIndex = " + rx2MinGain.ToString() + "            /* uint8_t rx2MinGainIndex */\n";
                    replaceText.ReplaceInitTaliseStructures += "        },\n";
                    replaceText.ReplaceInitTaliseStructures += "        .rxChannels = " + DorreRex.Enums.ToApiEnum(rxChannel) + ",                /* The desired Rx Channels to enable during initialization */\n";
                    replaceText.ReplaceInitTaliseStructures += "    },\n\n";
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.InitRxSettings(rxChannel, framerId);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// In init-script mode writes the deframer enable and SYSREF code into ReplaceDeframer, the
        /// status check into ReplaceDeframer2, and the members that close .tx. Other modes call
        /// InitTxSettings. TxDataIfPllUnlock is TxNotDisabled in both paths.
        /// </summary>
        private void API_InitTxSettings(Talise.TxAttenStepSize txStepSize, Talise.TxChannel txChannels, UInt16 tx1Atten_mdB, UInt16 tx2Atten_mdB, Talise.DeframerSelect deframerId)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    // The C enum name of deframerId, shared by the enable, SYSREF and status code
                    // below.
                    String deframerSel = DorreRex.Enums.ToApiEnum(deframerId);
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(@"/***************************************************/");
                    sb.AppendLine(@"	/**** Enable  Talise JESD204B Deframer ***/");
                    sb.AppendLine(@"	/***************************************************/" + "\n");
                    sb.AppendLine(@"	talAction = TALISE_enableDeframerLink(&talDevice, " + deframerSel + ", 0);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}" + "\n");
                    sb.AppendLine(@"	talAction |= TALISE_enableDeframerLink(&talDevice, " + deframerSel + ", 1);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}");
                    sb.AppendLine(@"	/***************************************************/");
                    sb.AppendLine(@"	/**** Enable SYSREF to Talise JESD204B Deframer ***/");
                    sb.AppendLine(@"	/***************************************************/");
                    sb.AppendLine(@"	talAction = TALISE_enableSysrefToDeframer(&talDevice, " + deframerSel + ", 1);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}");
                    replaceText.ReplaceDeframer = sb.ToString();
                    sb.Clear();
                    sb.AppendLine(@"/**************************************/");
                    sb.AppendLine(@"	/**** Check Talise Deframer Status ***/");
                    sb.AppendLine(@"	/**************************************/");
                    sb.AppendLine(@"	talAction = TALISE_readDeframerStatus(&talDevice, " + deframerSel + ", &deframerStatus);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}");
                    replaceText.ReplaceDeframer2 = sb.ToString();
                    replaceText.ReplaceInitTaliseStructures += "        .deframerSel = " + DorreRex.Enums.ToApiEnum(deframerId) + ",                    /* Talise JESD204b deframer config for the Tx data path */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .txChannels = " + DorreRex.Enums.ToApiEnum(txChannels) + ",                            /* The desired Tx channels to enable during initialization */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .txAttenStepSize = " + DorreRex.Enums.ToApiEnum(txStepSize) + ",            /* Tx Attenuation step size */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .tx1Atten_mdB = " + tx1Atten_mdB.ToString() + ",                            /* Initial Tx1 Attenuation */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .tx2Atten_mdB = " + tx2Atten_mdB.ToString() + ",                            /* Initial Tx2 Attenuation */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .disTxDataIfPllUnlock = " + DorreRex.Enums.ToApiEnum(Talise.TxDataIfPllUnlock.TxNotDisabled) + "    /* Options to disable the transmit data when the RFPLL unlocks. */\n";
                    replaceText.ReplaceInitTaliseStructures += "    },\n\n";
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.InitTxSettings(txStepSize, txChannels, tx1Atten_mdB, tx2Atten_mdB, deframerId, Talise.TxDataIfPllUnlock.TxNotDisabled);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        private void API_InitFirFilters(Talise.FilterName filterName, String firPath)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.InitFirFilters(write, filterName, firPath);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Init-script mode stores the frequency as text in ReplaceRfPllFreq, so the last call
        /// before generation wins and pllName is not recorded.
        /// </summary>
        private void API_SetRFPLLFrequency(Talise.PllName pllName, UInt64 frequency)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    replaceText.ReplaceRfPllFreq = frequency.ToString();
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetRfPllFrequency(pllName, frequency);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Init-script only: opens .rx and writes rxProfile. Its coefs field points at rxFirCoefs,
        /// the array that API_InitClocks emits.
        /// </summary>
        private void API_InitRxProfiles(byte rxFirDecimation, byte rxDec5Decimation, byte rhb1Decimation, UInt32 rxIqRate_kHz, UInt32 rfBandwidth_Hz, UInt32 rxBbf3dBCorner_kHz, UInt16[] adcProfile, Talise.RxDdcMode rxDdcMode, int BandACenterFreq, UInt32 BandAInputBw, int BandANco1Freq, int BandANco2Freq)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    String adcValue = String.Empty;
                    int idx = 0;
                    // The ADC profile values are written comma-separated with no trailing comma.
                    // For example, {1, 2, 3} becomes "1, 2, 3".
                    for (; idx < adcProfile.Length; idx++)
                    {
                        adcValue += adcProfile[idx].ToString();
                        if (idx < adcProfile.Length - 1)
                        {
                            adcValue += ", ";
                        }
                    }
                    // The advice text goes into its own PlaceHolder slot and does not depend on
                    // the parameters.
                    replaceText.ReplaceRxAdvice = "/*** < User: Open any switches on the Rx input (if used) to isolate Rx input and provide required VSWR at input > ***/";
                    replaceText.ReplaceInitTaliseStructures += "\n    /* Rx settings */";
                    replaceText.ReplaceInitTaliseStructures += "\n    .rx = \n    {\n        .rxProfile =\n        {\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxFir = \n            {\n";
                    replaceText.ReplaceInitTaliseStructures += "                .gain_dB = " + RxFilterGain + ",                /* filter gain */\n";
                    replaceText.ReplaceInitTaliseStructures += "                .numFirCoefs = " + privateRxFirCoeffs.Count + ",            /* number of coefficients in the FIR filter */\n";
                    replaceText.ReplaceInitTaliseStructures += "                .coefs = &rxFirCoefs[0]\n            },\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxFirDecimation = " + rxFirDecimation.ToString() + ",            /* Rx FIR decimation (1,2,4) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxDec5Decimation = " + rxDec5Decimation.ToString() + ",            /* Decimation of Dec5 or Dec4 filter (5,4) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rhb1Decimation = " + rhb1Decimation.ToString() + ",            /* RX Half band 1 decimation (1 or 2) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxOutputRate_kHz = " + rxIqRate_kHz.ToString() + ",            /* Rx IQ data rate in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rfBandwidth_Hz = " + rfBandwidth_Hz.ToString() + ",    /* The Rx RF passband bandwidth for the profile */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxBbf3dBCorner_kHz = " + rxBbf3dBCorner_kHz.ToString() + ",    /* Rx BBF 3dB corner in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxAdcProfile = {" + adcValue + "},            /* pointer to custom ADC profile */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxDdcMode = " + DorreRex.Enums.ToApiEnum(rxDdcMode) + ",   /* Rx DDC mode */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxNcoShifterCfg =\n            {\n";
                    replaceText.ReplaceInitTaliseStructures += "                .bandAInputBandWidth_kHz = " + BandAInputBw.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "                .bandAInputCenterFreq_kHz = " + BandACenterFreq.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "                .bandANco1Freq_kHz = " + BandANco1Freq.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "                .bandANco2Freq_kHz = " + BandANco2Freq.ToString() + ",\n";
                    // Band B of the NCO shifter is always written as zero in the generated C.
                    replaceText.ReplaceInitTaliseStructures += "                .bandBInputBandWidth_kHz = 0,\n";
                    replaceText.ReplaceInitTaliseStructures += "                .bandBInputCenterFreq_kHz = 0,\n";
                    replaceText.ReplaceInitTaliseStructures += "                .bandBNco1Freq_kHz = 0,\n";
                    replaceText.ReplaceInitTaliseStructures += "                .bandBNco2Freq_kHz = 0\n            }\n        },\n";
                }

            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Writes the Python prelude: a clr reference to DorreRex.dll, the imports, Link =
        /// LanlaNex.Instance, a conditional connect and a version print.
        /// </summary>
        private void API_PythonStartOfFile(String address, int portNum)
        {
            // Application.StartupPath puts this machine's folder into the script, so the script
            // expects DorreRex.dll at the same location when it runs.
            String path = System.IO.Path.Combine(Application.StartupPath, "DorreRex.dll");
            // The DLL path is escaped for the same reason, and the prelude only disconnects at the
            // end if it made the connection itself.
            path = path.Replace("\\", "\\\\");
            link.AddString("import clr\n");
            link.AddString("import System\n");
            link.AddString("import time\n");
            link.AddString("clr.AddReferenceToFileAndPath(\"" + path + "\")\n");
            link.AddString("from DorreRex import LanlaNex\n");
            link.AddString("from DorreRex import Talise\n");
            link.AddString("from DorreRex import FpgaTalise\n");
            link.AddString("from DorreRex import FpgaTddGpioConfig\n");
            link.AddString("from DorreRex import TaliseArmGpioConfig\n");
            link.AddString("from DorreRex import DacSampleXbar\n");
            link.AddString("from DorreRex import TaliseRxDataFormat\n");
            link.AddString("from DorreRex import GpioSel\n");
            link.AddString("from System import Array\n\n");
            link.AddString("#Create an Instance of the Class\n");
            link.AddString("Link = LanlaNex.Instance\n");
            link.AddString("#Connect to the Zynq Platform\n");
            // Connect = 1 marks that this script opened the connection.
            link.AddString("if(Link.hw.Connected == 1):\n");
            link.AddString("\tConnect = 0\n");
            link.AddString("else:\n");
            link.AddString("\tConnect = 1\n");

            // Indented with a tab so it runs only in the else branch. address is written inside
            // quotes and portNum as a bare number.
            link.AddString("\tLink.hw.Connect(\"" + address + "\", " + portNum.ToString() + ")\n");
            link.AddString("#Read the Version\n");
            link.AddString("print(Link.Version())\n");
        }
        private void API_PythonEndOfFile()
        {
            link.AddHeader("Disconnect from the Zynq");
            link.AddString("if(Connect == 1):\n");
            link.AddString("\tLink.hw.Disconnect()\n");
        }
        /// <summary>
        /// Init-script only: opens .tx and writes txProfile, with gain and count from the Tx FIR
        /// fields and coefs pointing at txFirCoefs.
        /// </summary>
        private void API_InitTxProfiles(byte txDACDiv, byte txFirInterpolation, byte thb1Interpolation, byte thb2Interpolation, byte thb3Interpolation, byte txInt5Interpolation, UInt32 txIqRate_kHz, UInt32 primarySigBw_Hz, UInt32 txrfBandwidth_Hz, UInt32 txDac3dBCorner_kHz, UInt32 txBbf3dBCorner_kHz, UInt16[] rxAdcProfile)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    String adcValue = String.Empty;
                    int idx = 0;
                    // Same comma join as the Rx ADC profile, here for the loopback profile.
                    for (; idx < rxAdcProfile.Length; idx++)
                    {
                        adcValue += rxAdcProfile[idx].ToString();
                        if (idx < rxAdcProfile.Length - 1)
                        {
                            adcValue += ", ";
                        }
                    }
                    // Fixed advice text, stored in its own PlaceHolder slot.
                    replaceText.ReplaceTxAdvice = "/*** < User: Turn ON the PA (if any), and open any switches on ORx input used to isolate it for calibrations > ***/";
                    replaceText.ReplaceInitTaliseStructures += "\n    /* Tx settings */";
                    replaceText.ReplaceInitTaliseStructures += "\n    .tx = \n    {\n        .txProfile =\n        {\n";
                    replaceText.ReplaceInitTaliseStructures += "            .dacDiv = " + txDACDiv.ToString() + ",                        /* The divider used to generate the DAC clock */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .txFir = \n            {\n";
                    replaceText.ReplaceInitTaliseStructures += "                .gain_dB = " + TxFilterGain + ",                        /* filter gain */\n";
                    replaceText.ReplaceInitTaliseStructures += "                .numFirCoefs = " + privateTxFirCoeffs.Count + ",                    /* number of coefficients in the FIR filter */\n";
                    replaceText.ReplaceInitTaliseStructures += "                .coefs = &txFirCoefs[0]\n            },\n";
                    replaceText.ReplaceInitTaliseStructures += "            .txFirInterpolation = " + txFirInterpolation.ToString() + ",                    /* The Tx digital FIR filter interpolation (1,2,4) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .thb1Interpolation = " + thb1Interpolation.ToString() + ",                    /* Tx Halfband1 filter interpolation (1,2) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .thb2Interpolation = " + thb2Interpolation.ToString() + ",                    /* Tx Halfband2 filter interpolation (1,2)*/\n";
                    replaceText.ReplaceInitTaliseStructures += "            .thb3Interpolation = " + thb3Interpolation.ToString() + ",                    /* Tx Halfband3 filter interpolation (1,2)*/\n";
                    replaceText.ReplaceInitTaliseStructures += "            .txInt5Interpolation = " + txInt5Interpolation.ToString() + ",                    /* Tx Int5 filter interpolation (1,5) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .txInputRate_kHz = " + txIqRate_kHz.ToString() + ",                    /* Primary Signal BW */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .primarySigBandwidth_Hz = " + primarySigBw_Hz.ToString() + ",    /* The Rx RF passband bandwidth for the profile */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rfBandwidth_Hz = " + txrfBandwidth_Hz.ToString() + ",            /* The Tx RF passband bandwidth for the profile */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .txDac3dBCorner_kHz = " + txDac3dBCorner_kHz.ToString() + ",                /* The DAC filter 3dB corner in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .txBbf3dBCorner_kHz = " + txBbf3dBCorner_kHz.ToString() + ",                /* The BBF 3dB corner in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .loopBackAdcProfile = {" + adcValue + "}\n        },\n";
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// In init-script mode writes the ORx framer code into ReplaceObsFramer and
        /// ReplaceObsFramer2, then orxGainCtrl and the remaining members that close .obsRx. Other
        /// modes call InitObsRxSettings.
        /// </summary>
        private void API_InitObsRxSettings(Talise.ObsRxChannel obsRxChannel, Talise.ObsRxLoSource obsRxLoSource, Talise.FramerSelect framerId)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    Talise.GainMode rxGainMode = Talise.GainMode.Mgc;
                    byte orx1MinGain = 0, orx1MaxGain = 0;
                    byte orx2MinGain = 0, orx2MaxGain = 0;
                    byte curOrx1GainIdx = 0, curOrx2GainIdx = 0;
                    var framerSel = DorreRex.Enums.ToApiEnum(framerId);
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(@"/***************************************************/");
                    sb.AppendLine(@"	/**** Enable Talise JESD204B Framer ***/");
                    sb.AppendLine(@"	/***************************************************/" + "\n");
                    sb.AppendLine(@"	talAction = TALISE_enableFramerLink(&talDevice, " + framerSel + ", 0);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}" + "\n");
                    sb.AppendLine(@"	talAction |= TALISE_enableFramerLink(&talDevice, " + framerSel + ", 1);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}" + "\n");
                    sb.AppendLine(@"	/*************************************************/");
                    sb.AppendLine(@"	/**** Enable SYSREF to Talise JESD204B Framer ***/");
                    sb.AppendLine(@"	/*************************************************/");
                    sb.AppendLine(@"	/*** < User: Make sure SYSREF is stopped/disabled > ***/" + "\n");
                    sb.AppendLine(@"	talAction = TALISE_enableSysrefToFramer(&talDevice, " + framerSel + ", 1);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("	{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}");
                    replaceText.ReplaceObsFramer = sb.ToString();
                    sb.Clear();
                    sb.AppendLine(@"/************************************/");
                    sb.AppendLine(@"	/**** Check Talise Framer Status ***/");
                    sb.AppendLine(@"	/************************************/");
                    sb.AppendLine(@"	talAction = TALISE_readFramerStatus(&talDevice, " + framerSel + ", &framerStatus);");
                    sb.AppendLine(@"	if (talAction != TALACT_NO_ACTION)");
                    sb.AppendLine("{" + "\n		" + @"/*** < User: decide what to do based on Talise recovery action returned > ***/" + "\n" + "	}");
                    replaceText.ReplaceObsFramer2 = sb.ToString();
                    lock (apiLock)
                    {
                        try
                        {
                            // In every mode this returns the fixed range 0xC3..0xFF. No board read
                            // is involved.
                            API_GetObsRxGainRange(ref orx1MaxGain, ref orx1MinGain, ref orx2MaxGain, ref orx2MinGain);
                            // Reads the board even in init-script mode. For example, a read of
                            // 0x80 is below 0xC3 and is written as 0xFF.
                            link.Talise.GetObsRxGain(Talise.ObsRxChannel.ObsRx1, ref curOrx1GainIdx);
                            // An index below the minimum is treated as unread and replaced with
                            // the maximum gain. This keeps the emitted orx gain index inside the
                            // range written just below.
                            if (curOrx1GainIdx < orx1MinGain)
                                curOrx1GainIdx = orx1MaxGain;
                            link.Talise.GetObsRxGain(Talise.ObsRxChannel.ObsRx2, ref curOrx2GainIdx);
                            if (curOrx2GainIdx < orx2MinGain)
                                curOrx2GainIdx = orx2MaxGain;
                        }
                        catch
                        {
                            curOrx1GainIdx = orx1MaxGain;
                            curOrx2GainIdx = orx2MaxGain;
                        }
                    }
                    replaceText.ReplaceInitTaliseStructures += "        .orxGainCtrl = \n        {\n";
                    // rxGainMode is set to Mgc above and not read from the board, so the ORx gain
                    // mode is written as Mgc.
                    replaceText.ReplaceInitTaliseStructures += "            .gainMode = " + DorreRex.Enums.ToApiEnum(rxGainMode) + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orx1GainIndex = " + curOrx1GainIdx.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orx2GainIndex = " + curOrx2GainIdx.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orx1MaxGainIndex = " + orx1MaxGain.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orx1MinGainIndex = " + orx1MinGain.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orx2MaxGainIndex = " + orx2MaxGain.ToString() + ",\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orx2MinGainIndex = " + orx2MinGain.ToString() + "\n";
                    replaceText.ReplaceInitTaliseStructures += "        },\n";
                    replaceText.ReplaceInitTaliseStructures += "        .framerSel = " + DorreRex.Enums.ToApiEnum(framerId) + ",                /* ObsRx JESD204b framer configuration */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .obsRxChannelsEnable = " + DorreRex.Enums.ToApiEnum(obsRxChannel) + ",        /* The desired ObsRx Channels to enable during initialization */\n";
                    replaceText.ReplaceInitTaliseStructures += "        .obsRxLoSource = " + DorreRex.Enums.ToApiEnum(obsRxLoSource) + "                /* The ORx mixers can use the TX_PLL */\n";
                    replaceText.ReplaceInitTaliseStructures += "    },\n\n";
                }
                else
                {
                    lock (apiLock)
                    {
                        link.Talise.InitObsRxSettings(obsRxChannel, obsRxLoSource, framerId);
                    }
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Init-script only: opens .obsRx and writes orxProfile with both ADC profiles, the DDC
        /// mode and the merge-filter taps.
        /// </summary>
        private void API_InitObsProfiles(byte obsRxAdcDiv, byte obsRxFirDecimation, byte obsDec5Decimation, byte obsRxrhb1Decimation, UInt32 obsRxIqRate_kHz, UInt32 obsRxrfBandwidth_Hz, UInt32 obsRxBbf3dBCorner_kHz, UInt16[] orxAdcLowPassProfile, UInt16[] orxAdcBandPassProfile, Talise.OrxDdcMode orxDdcMode, Int16[] orxMergeFilter)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    String lpValue = String.Empty;
                    String bpValue = String.Empty;
                    String mergeValue = String.Empty;
                    int idx = 0;
                    #region convert values for obsvrx profile
                    // The low-pass and band-pass profiles are joined with ", ", as the Rx ADC
                    // profile is.
                    for (; idx < orxAdcLowPassProfile.Length; idx++)
                    {
                        lpValue += orxAdcLowPassProfile[idx].ToString();
                        if (idx < orxAdcLowPassProfile.Length - 1)
                        {
                            lpValue += ", ";
                        }
                    }
                    for (idx = 0; idx < orxAdcBandPassProfile.Length; idx++)
                    {
                        bpValue += orxAdcBandPassProfile[idx].ToString();
                        if (idx < orxAdcBandPassProfile.Length - 1)
                        {
                            bpValue += ", ";
                        }
                    }
                    // Exactly twelve merge-filter taps are emitted, so orxMergeFilter must hold at
                    // least twelve entries.
                    for (idx = 0; idx < 12; idx++)
                    {
                        mergeValue += orxMergeFilter[idx].ToString();
                        if (idx < 11)
                        {
                            mergeValue += ", ";
                        }
                    }
                    #endregion
                    replaceText.ReplaceInitTaliseStructures += "\n    /* ObsRx settings */";
                    replaceText.ReplaceInitTaliseStructures += "\n    .obsRx = \n    {\n        .orxProfile =\n        {\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxFir = \n            {\n";
                    // Gain and count come from the ORx FIR fields, and coefs points at
                    // obsrxFirCoefs from API_InitClocks.
                    replaceText.ReplaceInitTaliseStructures += "                .gain_dB = " + OrxFilterGain + ",                /* filter gain */\n";
                    replaceText.ReplaceInitTaliseStructures += "                .numFirCoefs = " + privateOrxFirCoeffs.Count + ",            /* number of coefficients in the FIR filter */\n";
                    replaceText.ReplaceInitTaliseStructures += "                .coefs = &obsrxFirCoefs[0]\n            },\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxFirDecimation = " + obsRxFirDecimation.ToString() + ",            /* Rx FIR decimation (1,2,4) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxDec5Decimation = " + obsDec5Decimation.ToString() + ",            /* Decimation of Dec5 or Dec4 filter (5,4) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rhb1Decimation = " + obsRxrhb1Decimation.ToString() + ",            /* RX Half band 1 decimation (1 or 2) */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orxOutputRate_kHz = " + obsRxIqRate_kHz.ToString() + ",            /* Rx IQ data rate in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rfBandwidth_Hz = " + obsRxrfBandwidth_Hz.ToString() + ",    /* The Rx RF passband bandwidth for the profile */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .rxBbf3dBCorner_kHz = " + obsRxBbf3dBCorner_kHz.ToString() + ",    /* Rx BBF 3dB corner in kHz */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orxLowPassAdcProfile = {" + lpValue + "},\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orxBandPassAdcProfile = {" + bpValue + "},\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orxDdcMode = " + DorreRex.Enums.ToApiEnum(orxDdcMode) + ",   /* ORx DDC mode */\n";
                    replaceText.ReplaceInitTaliseStructures += "            .orxMergeFilter  = {" + mergeValue + "}\n        },\n";
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Adds the "Program Talise" header and resets the device. Errors are logged, not rethrown.
        /// </summary>
        private void API_ResetDevice()
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.AddHeader("Program Talise");
                    link.Talise.ResetDevice();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Initializes the device. Errors are logged and rethrown so API_InitTalise fails.
        /// </summary>
        private void API_TaliseInitialise()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.Initialize();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw;
            }
        }
        /// <summary>
        /// Prints the status byte after each call. In init-script mode mcsStatus is left unchanged.
        /// </summary>
        private void API_EnableMultichipSync(byte enable, ref byte mcsStatus)
        {
            try
            {

                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.EnableMultichipSync(enable, ref mcsStatus);
                }
                Console.WriteLine("MCS Status: 0x" + mcsStatus.ToString("X2"));
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Records "if pllStatus &amp; 0x01:" and a tab before InitArm, so InitArm's recorded line
        /// sits inside that Python block. Errors are logged without rethrowing, so
        /// API_ProgramTalise goes on to the image loads.
        /// </summary>
        private void API_InitArm()
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.AddString("if pllStatus & 0x01:\n");
                    link.AddString("\t");

                    link.Talise.InitArm();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Loads the stream processor image. Errors are rethrown so API_ProgramTalise stops.
        /// </summary>
        private void API_LoadStreamProcessor(String streamFile)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.LoadStreamProcessor(streamFile);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw;
            }
        }
        /// <summary>
        /// Stores the device ARM version followed by AutoUpdate's build type in AppArmVersion, and
        /// refreshes AppStreamVersion. There is no mode check.
        /// </summary>
        private void API_GetArmVersion()
        {
            String armVersion = String.Empty;
            String armBuildType = String.Empty;
            try
            {
                armVersion = link.Talise.GetArmVersion();
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                armVersion = "0.0.0";
            }
            // The build type is appended directly after the version, with no separator.
            armBuildType = AutoUpdate.Instance.getArmVersion();
            AutoUpdate.Instance.AppArmVersion = armVersion + armBuildType;
            AutoUpdate.Instance.AppStreamVersion = AutoUpdate.Instance.getStreamVersion();
        }
        /// <summary>
        /// Loads the ARM image. Errors are rethrown, as in the stream load.
        /// </summary>
        private void API_LoadARM(String fileName)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.LoadArm(fileName);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
                throw;
            }
        }
        /// <summary>
        /// Returns true in init-script mode, the checksum result otherwise, and false if the check
        /// throws.
        /// </summary>
        private Boolean API_VerifyArmChecksum()
        {
            Boolean talPass = false;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return true;
                }
                lock (apiLock)
                {
                    talPass = link.Talise.VerifyArmChecksum();
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return talPass;
        }
        /// <summary>
        /// Passes every JESD parameter to FpgaTalise.SetupJesd204 under apiLock, with no
        /// init-script check.
        /// </summary>
        private void API_SetupJesd204(UInt32 deviceClock_kHz, UInt32 rxIqRate_kHz, Byte framerAM, Byte rxLanes, Byte rxK, Byte framerAScrambling, Byte rxS, Byte rxFramerNp,
                                    UInt32 txIqRate_kHz, Byte txM, Byte txLanes, Byte deframerAK, Byte deframerAScrambling, Byte txDeframerNp,
                                    UInt32 obsRxIqRate_kHz, Byte obsFramerM, Byte obsLanes, Byte framerBK, Byte framerBScrambling, Byte obsRxS, Byte obsRxFramerNp,
                                    FpgaTalise.FpgaFramerSelect txFramer, FpgaTalise.FpgaDeframerSelect rxDeframer, FpgaTalise.FpgaDeframerSelect obsRxDeframer, bool rxRealIf)
        {
            try
            {
                lock (apiLock)
                {
                    link.FpgaTalise.SetupJesd204(deviceClock_kHz, rxIqRate_kHz, framerAM, rxLanes, rxK, framerAScrambling, rxS, rxFramerNp,
                                                txIqRate_kHz, txM, txLanes, deframerAK, deframerAScrambling, txDeframerNp,
                                                obsRxIqRate_kHz, obsFramerM, obsLanes, framerBK, framerBScrambling, obsRxS, obsRxFramerNp,
                                                txFramer, rxDeframer, obsRxDeframer, rxRealIf);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Aborts running init cals; hardware only.
        /// </summary>
        private void API_AbortInitCals()
        {
            UInt32 abortTaliseInitCal = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.AbortInitCals(ref abortTaliseInitCal);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Init-script mode turns the mask into C names. Otherwise the mask is recorded as
        /// commented symbolic lines and then run.
        /// </summary>
        private void API_RunInitCals(UInt32 initCalMask)
        {
            try
            {
                #region TDD_16_MARCH_SP
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    HeadlessInitCals(initCalMask);
                    return;
                }
                lock (apiLock)
                {
                    // The symbolic lines are recorded first, so they sit just above the numeric
                    // RunInitCals line in the script.
                    InitCalEnumStrings(initCalMask);
                    link.Talise.RunInitCals(initCalMask);
                } 
                #endregion
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Rebuilds ReplaceInitCals from scratch, one TAL_ name per set flag, in a fixed order. For
        /// example, the TX_BB_FILTER and TX_DAC flags give "TAL_TX_BB_FILTER | TAL_TX_DAC", and
        /// mask 0 leaves it empty.
        /// </summary>
        private void HeadlessInitCals(UInt32 initCalMask)
        {
            replaceText.ReplaceInitCals = string.Empty;
            string cals = string.Empty;
            if ((initCalMask & Talise_enum.TAL_TX_BB_FILTER) == Talise_enum.TAL_TX_BB_FILTER) { CreateCalString(@"TAL_TX_BB_FILTER"); }
            if ((initCalMask & Talise_enum.TAL_ADC_TUNER) == Talise_enum.TAL_ADC_TUNER) { CreateCalString(@"TAL_ADC_TUNER"); }
            if ((initCalMask & Talise_enum.TAL_TIA_3DB_CORNER) == Talise_enum.TAL_TIA_3DB_CORNER) { CreateCalString(@"TAL_TIA_3DB_CORNER"); }
            if ((initCalMask & Talise_enum.TAL_DC_OFFSET) == Talise_enum.TAL_DC_OFFSET) { CreateCalString(@"TAL_DC_OFFSET"); }
            if ((initCalMask & Talise_enum.TAL_TX_ATTENUATION_DELAY) == Talise_enum.TAL_TX_ATTENUATION_DELAY) { CreateCalString(@"TAL_TX_ATTENUATION_DELAY"); }
            if ((initCalMask & Talise_enum.TAL_RX_GAIN_DELAY) == Talise_enum.TAL_RX_GAIN_DELAY) { CreateCalString(@"TAL_RX_GAIN_DELAY"); }
            if ((initCalMask & Talise_enum.TAL_FLASH_CAL) == Talise_enum.TAL_FLASH_CAL) { CreateCalString(@"TAL_FLASH_CAL"); }
            if ((initCalMask & Talise_enum.TAL_PATH_DELAY) == Talise_enum.TAL_PATH_DELAY) { CreateCalString(@"TAL_PATH_DELAY"); }
            if ((initCalMask & Talise_enum.TAL_TX_LO_LEAKAGE_INTERNAL) == Talise_enum.TAL_TX_LO_LEAKAGE_INTERNAL) { CreateCalString(@"TAL_TX_LO_LEAKAGE_INTERNAL"); }
            if ((initCalMask & Talise_enum.TAL_TX_LO_LEAKAGE_EXTERNAL) == Talise_enum.TAL_TX_LO_LEAKAGE_EXTERNAL) { CreateCalString(@"TAL_TX_LO_LEAKAGE_EXTERNAL"); }
            if ((initCalMask & Talise_enum.TAL_TX_QEC_INIT) == Talise_enum.TAL_TX_QEC_INIT) { CreateCalString(@"TAL_TX_QEC_INIT"); }
            if ((initCalMask & Talise_enum.TAL_LOOPBACK_RX_LO_DELAY) == Talise_enum.TAL_LOOPBACK_RX_LO_DELAY) { CreateCalString(@"TAL_LOOPBACK_RX_LO_DELAY"); }
            if ((initCalMask & Talise_enum.TAL_LOOPBACK_RX_RX_QEC_INIT) == Talise_enum.TAL_LOOPBACK_RX_RX_QEC_INIT) { CreateCalString(@"TAL_LOOPBACK_RX_RX_QEC_INIT"); }
            if ((initCalMask & Talise_enum.TAL_RX_LO_DELAY) == Talise_enum.TAL_RX_LO_DELAY) { CreateCalString(@"TAL_RX_LO_DELAY"); }
            if ((initCalMask & Talise_enum.TAL_RX_QEC_INIT) == Talise_enum.TAL_RX_QEC_INIT) { CreateCalString(@"TAL_RX_QEC_INIT"); }
            if ((initCalMask & Talise_enum.TAL_ORX_LO_DELAY) == Talise_enum.TAL_ORX_LO_DELAY) { CreateCalString(@"TAL_ORX_LO_DELAY"); }
            if ((initCalMask & Talise_enum.TAL_ORX_QEC_INIT) == Talise_enum.TAL_ORX_QEC_INIT) { CreateCalString(@"TAL_ORX_QEC_INIT"); }
            if ((initCalMask & Talise_enum.TAL_TX_DAC) == Talise_enum.TAL_TX_DAC) { CreateCalString(@"TAL_TX_DAC"); }
            if ((initCalMask & Talise_enum.TAL_ADC_STITCHING) == Talise_enum.TAL_ADC_STITCHING) { CreateCalString(@"TAL_ADC_STITCHING"); }
        }
        private void CreateCalString(String cal)
        {
            // The names are joined with " | " to form a C bitmask expression, for example
            // "TAL_ADC_TUNER | TAL_DC_OFFSET".
            if (replaceText.ReplaceInitCals != string.Empty)
            {
                replaceText.ReplaceInitCals += @" | ";
            }
            replaceText.ReplaceInitCals += cal;
        }
        private void InitCalEnumStrings(UInt32 initCalMask)
        {
            // These lines go into the recorded script as comments, listing the cal mask in
            // symbolic form next to the numeric call.
            link.AddString("#initCalMask = 0" +"\n");
            if ((initCalMask & Talise_enum.TAL_TX_BB_FILTER) == Talise_enum.TAL_TX_BB_FILTER) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.TxBaseBandFilter)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_ADC_TUNER) == Talise_enum.TAL_ADC_TUNER) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.AdcTuner)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_TIA_3DB_CORNER) == Talise_enum.TAL_TIA_3DB_CORNER) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.Tia3dBCorner)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_DC_OFFSET) == Talise_enum.TAL_DC_OFFSET) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.DcOffset)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_TX_ATTENUATION_DELAY) == Talise_enum.TAL_TX_ATTENUATION_DELAY) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.TxAttenuationDelay)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_RX_GAIN_DELAY) == Talise_enum.TAL_RX_GAIN_DELAY) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.RxGainDelay)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_FLASH_CAL) == Talise_enum.TAL_FLASH_CAL) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.FlashCal)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_PATH_DELAY) == Talise_enum.TAL_PATH_DELAY) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.PathDelay)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_TX_LO_LEAKAGE_INTERNAL) == Talise_enum.TAL_TX_LO_LEAKAGE_INTERNAL) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.TxLoLeakageInternal)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_TX_LO_LEAKAGE_EXTERNAL) == Talise_enum.TAL_TX_LO_LEAKAGE_EXTERNAL) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.TxLoLeakageExternal)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_TX_QEC_INIT) == Talise_enum.TAL_TX_QEC_INIT) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.TxQecInit)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_LOOPBACK_RX_LO_DELAY) == Talise_enum.TAL_LOOPBACK_RX_LO_DELAY) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.LoopbackRxLoDelay)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_LOOPBACK_RX_RX_QEC_INIT) == Talise_enum.TAL_LOOPBACK_RX_RX_QEC_INIT) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.LoopbackRxRxQecInit)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_RX_LO_DELAY) == Talise_enum.TAL_RX_LO_DELAY) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.RxLoDelay)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_RX_QEC_INIT) == Talise_enum.TAL_RX_QEC_INIT) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.RxQecInit)" + "\n"); }

            if ((initCalMask & Talise_enum.TAL_RX_PHASE_CORRECTION) == Talise_enum.TAL_RX_PHASE_CORRECTION) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.RxPhaseCorrection)" + "\n"); }

            if ((initCalMask & Talise_enum.TAL_ORX_LO_DELAY) == Talise_enum.TAL_ORX_LO_DELAY) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.ORxLoDelay)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_ORX_QEC_INIT) == Talise_enum.TAL_ORX_QEC_INIT) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.ORxQecInit)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_TX_DAC) == Talise_enum.TAL_TX_DAC) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.TxDac)" + "\n"); }
            if ((initCalMask & Talise_enum.TAL_ADC_STITCHING) == Talise_enum.TAL_ADC_STITCHING) { link.AddString("#initCalMask |= int(Link.Talise.CalMask.AdcStitching)" + "\n"); }
        }       
        /// <summary>
        /// Returns 0 in init-script mode; errors propagate to the caller.
        /// </summary>
        private int API_WaitInitCals()
        {
            Byte initErrFlag = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }
                lock (apiLock)
                {
                    // This waits up to 60 s. Callers set the receive timeout to 0 first so the
                    // link does not time out sooner.
                    link.Talise.WaitInitCals(60000, ref initErrFlag);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            // The error flag is returned shifted into the upper byte. For example, a flag of 0x03
            // gives 0x300, and 0 means no error.
            return (initErrFlag << 8);
        }
        /// <summary>
        /// Init-script mode builds ReplaceTrackingCals. Otherwise the mask is recorded as commented
        /// symbolic lines, then enabled after widening to 32 bits.
        /// </summary>
        private void API_EnableTrackingCals(UInt16 trackingCalMask)
        {
            try
            {
                #region TDD_16_MARCH_SP
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    HeadlessTrackingCals(trackingCalMask);
                    return;
                }
                lock (apiLock)
                {
                    TrackingCalEnumStrings(trackingCalMask);
                    link.Talise.EnableTrackingCals((UInt32)trackingCalMask);
                }
                #endregion
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// For example, mask 0x11 gives "TAL_TRACK_RX1_QEC | TAL_TRACK_TX1_LOL".
        /// </summary>
        private void HeadlessTrackingCals(UInt16 trackingCalMask)
        {
            replaceText.ReplaceTrackingCals = string.Empty;
            string trackCals = string.Empty;
            // An empty mask is written as TAL_TRACK_NONE, because a blank expression would not
            // compile in C.
            if (trackingCalMask == 0) { CreateTrackingCalString(@"TAL_TRACK_NONE"); }
            else
            {
                // These bit positions, 0x01 through 0x200, cover the ten tracking cals. The same
                // layout is used by the 0x3FF mask in API_Tracking.
                if ((trackingCalMask & 0x01) == 0x01) { CreateTrackingCalString(@"TAL_TRACK_RX1_QEC"); }
                if ((trackingCalMask & 0x02) == 0x02) { CreateTrackingCalString(@"TAL_TRACK_RX2_QEC"); }
                if ((trackingCalMask & 0x04) == 0x04) { CreateTrackingCalString(@"TAL_TRACK_ORX1_QEC"); }
                if ((trackingCalMask & 0x08) == 0x08) { CreateTrackingCalString(@"TAL_TRACK_ORX2_QEC"); }
                if ((trackingCalMask & 0x10) == 0x10) { CreateTrackingCalString(@"TAL_TRACK_TX1_LOL"); }
                if ((trackingCalMask & 0x20) == 0x20) { CreateTrackingCalString(@"TAL_TRACK_TX2_LOL"); }
                if ((trackingCalMask & 0x40) == 0x40) { CreateTrackingCalString(@"TAL_TRACK_TX1_QEC"); }
                if ((trackingCalMask & 0x80) == 0x80) { CreateTrackingCalString(@"TAL_TRACK_TX2_QEC"); }
                if ((trackingCalMask & 0x100) == 0x100) { CreateTrackingCalString(@"TAL_TRACK_RX1_HD2"); }
                if ((trackingCalMask & 0x200) == 0x200) { CreateTrackingCalString(@"TAL_TRACK_RX2_HD2"); }
            }
        }
        /// <summary>
        /// Same joining as CreateCalString, into ReplaceTrackingCals.
        /// </summary>
        private void CreateTrackingCalString(String cal)
        {
            if (replaceText.ReplaceTrackingCals != string.Empty)
            {
                replaceText.ReplaceTrackingCals += @" | ";
            }
            replaceText.ReplaceTrackingCals += cal;
        }
        /// <summary>
        /// Recorded-script counterpart of HeadlessTrackingCals, using the same ten bits.
        /// </summary>
        private void TrackingCalEnumStrings(UInt16 trackingCalMask)
        {
            link.AddString("#trackingCalMask = 0" + "\n");
            if ((trackingCalMask & 0x01) == 0x01) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Rx1Qec)" + "\n"); }
            if ((trackingCalMask & 0x02) == 0x02) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Rx2Qec)" + "\n"); }
            if ((trackingCalMask & 0x04) == 0x04) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.ORx1Qec)" + "\n"); } 
            if ((trackingCalMask & 0x08) == 0x08) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.ORx2Qec)" + "\n"); } 
            if ((trackingCalMask & 0x10) == 0x10) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Tx1Lol)" + "\n"); }
            if ((trackingCalMask & 0x20) == 0x20) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Tx2Lol)" + "\n"); } 
            if ((trackingCalMask & 0x40) == 0x40) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Tx1Qec)" + "\n"); }
            if ((trackingCalMask & 0x80) == 0x80) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Tx2Qec)" + "\n"); } 
            if ((trackingCalMask & 0x100) == 0x100) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Rx1Hd2)" + "\n"); }
            if ((trackingCalMask & 0x200) == 0x200) { link.AddString("#trackingCalMask |= int(Link.Talise.TrackingCalMask.Rx2Hd2)" + "\n"); }
        }
        /// <summary>
        /// Enables the selected FPGA JESD framer; hardware only.
        /// </summary>
        private void API_EnableJesd204bFramer(FpgaTalise.FpgaFramerSelect framer)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.EnableJesd204bFramer(framer);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables or disables a device deframer link; API_SetupTalDeframer toggles it 0 then 1.
        /// </summary>
        private void API_EnableDeframerLink(Talise.DeframerSelect deframer, byte enable)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.EnableDeframerLink(deframer, enable);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables SYSREF to a device deframer; hardware only.
        /// </summary>
        private void API_EnableSysRefToDeframer(Talise.DeframerSelect deframer, byte enable)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.EnableSysrefToDeframer(deframer, enable);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Returns 0 in init-script mode and after a failed read.
        /// </summary>
        private UInt16 API_ReadDeframerStatus(Talise.DeframerSelect deframer)
        {
            UInt16 deframerStatus = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }
                lock (apiLock)
                {
                    deframerStatus = link.Talise.ReadDeframerStatus(deframer);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return deframerStatus;
        }
        /// <summary>
        /// Enables the selected FPGA JESD deframer; hardware only.
        /// </summary>
        private void API_EnableJesd204bDeframer(FpgaTalise.FpgaDeframerSelect deframer)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.FpgaTalise.EnableJesd204bDeframer(deframer);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables or disables a device framer link; API_SetupTalFramer toggles it 0 then 1.
        /// </summary>
        private void API_EnableFramerLink(Talise.FramerSelect framer, byte enable)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.EnableFramerLink(framer, enable);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Enables SYSREF to a device framer; hardware only.
        /// </summary>
        private void API_EnableSysRefToFramer(Talise.FramerSelect framer, byte enable)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.EnableSysrefToFramer(framer, enable);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        /// <summary>
        /// Returns 0 in init-script mode and after a failed read.
        /// </summary>
        private byte API_ReadFramerStatus(Talise.FramerSelect framer)
        {
            byte framerStatus = 0;
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return 0;
                }
                lock (apiLock)
                {
                    framerStatus = link.Talise.ReadFramerStatus(framer);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
            return framerStatus;
        }
        /// <summary>
        /// Enables the given Rx/ORx and Tx channels on the device; hardware only.
        /// </summary>
        private void API_SetEnableRxTx(Talise.RxOrxChannel rxOrxChannel, Talise.TxChannel txChannel)
        {
            try
            {
                if (replaceText.ProgramDevice == Telritix.Generic.PlaceHolder.UserInstruction.UserInitScript)
                {
                    return;
                }
                lock (apiLock)
                {
                    link.Talise.SetRxTxEnable(rxOrxChannel, txChannel);
                }
            }
            catch (Exception e)
            {
                link.AddError(e.ToString());
            }
        }
        #endregion
    }
}
