/*
 * Forwards AuxADC, parallel attenuation pin, JESD204B serializer, framer, deframer and PRBS test
 * requests to the connected hardware as text commands through hw.Query, and caches Rx and ORx
 * capture settings read through the Init* methods. Every hardware method follows the same pattern.
 * If dllScriptAction is not ExecuteOnly, the call is recorded with Logging.LogApi. LogOnly then
 * returns before any hardware access. The reply is stored in the shared resp field and checked
 * either for an "ERROR" substring or for exact equality with Ack. A failed reply is logged (except
 * in ExecuteOnly) and raised as InvalidRespException, and a missing connection raises
 * InvalidOperationException. SwTest is a one-shot value: some commands append it as their last
 * argument and then reset it to zero. The private constructor binds the hardware client singleton,
 * sets the capture defaults and configures log4net.
 */
using System;
using System.Linq;
using static DorreRex.LanlaNex;

namespace DorreRex
{
    public sealed partial class Talise
    {
        #region AuxAdc Support ...


        // Method for Getting AuxADC GPIO Mode Pin
        public void GetAuxAdcPinModeGpio(ref GpioSel pinModeGpio)
        {
            // Any mode other than ExecuteOnly records the call, and LogOnly then returns before
            // the hardware is touched, leaving the caller's pinModeGpio unchanged; the logged
            // argument is the value passed in, not a value read back.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetAuxAdcPinModeGpio", "DorreRex.GpioSel." + pinModeGpio);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }
            // Every hardware method checks hw.Connected before sending, so no command is queued or
            // retried while there is no connection; the caller gets an InvalidOperationException
            // instead.
            if (hw.Connected)
            {
                // The reply overwrites the shared resp field, so resp only ever holds the answer
                // to the most recent command sent by any method of this class.
                resp = hw.Query("runapifunction TALISE_getAuxAdcPinModeGpio");
                // Failure is detected by the substring "ERROR" anywhere in the reply, so a reply
                // that merely contains that text is also treated as an error.
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_getAuxAdcPinModeGpio threw error: " + resp;
                    // In ExecuteOnly mode the error is not written to the log, but the exception
                    // is still thrown, so callers see the failure in every mode that reaches the
                    // hardware.
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                // The reply is parsed as a decimal unsigned integer and cast to GpioSel;
                // non-numeric text throws FormatException, and a number with no named enum member
                // is still cast without a check.
                pinModeGpio = (GpioSel)UInt32.Parse(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        // Method for Starting AUXADC
        public void StartAuxAdc(AuxAdcConfig auxAdcConfig)
        {
            // In LogOnly mode this returns before SwTest is reset, so any pending SwTest value
            // stays set for the next command that sends it.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The configuration appears in the log and in the command through its string
                // conversion, so both show the same text.
                Logging.LogApi("Link.Talise.StartAuxAdc", "Talise.AuxAdcConfig." + auxAdcConfig);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // The command is the function name followed by comma-separated arguments, with
                // SwTest last; with SwTest 0 the line ends in ",<config text>,0".
                resp = hw.Query("runapifunction TALISE_startAuxAdc," + auxAdcConfig + "," + SwTest);
                // SwTest is cleared right after the query and before the error check, so the value
                // applies to exactly one command even when the device reports an error.
                SwTest = (uint)0;
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_startAuxAdc threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                // SwTest is also cleared when there is no connection, so a value set for this call
                // cannot leak into a later command.
                SwTest = (uint)0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        
        // Method for Reading AUXADC
        public void ReadAuxAdc(ref AuxAdcResult auxAdcResult)
        {
            // Unlike StartAuxAdc, the LogOnly path here also clears SwTest, so the one-shot value
            // is consumed even though nothing is sent.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ReadAuxAdc");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    SwTest = (uint)0;
                    return;
                }
            }
            if (hw.Connected)
            {
                // SwTest is the only argument sent; for example, with SwTest 2 the command is
                // "runapifunction TALISE_readAuxAdc,2".
                resp = hw.Query("runapifunction TALISE_readAuxAdc," + SwTest);
                SwTest = (uint)0;
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_readAuxAdc threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                // The reply is parsed into the caller's result through its FromString method; on
                // an error reply or a missing connection the result is left as it was.
                auxAdcResult.FromString(resp);
            }
            else
            {
                SwTest = (uint)0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region Methods to Support Parallel Attenuation Control (PAC) pins ...
        /// <summary>
        /// The channel goes out as the numeric value of the RxChannel enum and the pin
        /// configuration as its ToString text, so that text must be in the form the command handler
        /// parses.
        /// </summary>
        public void SetParallelRxAttnCtrlPins(RxChannel rxChannel, RxParallelAttnCtrlPin rxParallelAttnCtrlPin)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The log entry labels the pin argument "RxGainCtrlPin." rather than with its type
                // name, so the log text differs from the parameter type.
                Logging.LogApi("Link.Talise.SetParallelRxAttnCtrlPins", "Talise.RxChannel." + rxChannel, "RxGainCtrlPin." + rxParallelAttnCtrlPin);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }
            if (hw.Connected)
            {
                // For example, with a channel whose numeric value is 1, the command starts
                // "runapifunction TALISE_setParallelRxAttnCtrlPins,1," and is followed by the pin
                // configuration text.
                resp = hw.Query("runapifunction TALISE_setParallelRxAttnCtrlPins," + (uint)rxChannel + "," + rxParallelAttnCtrlPin.ToString());
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setParallelRxAttnCtrlPins threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Reads back the pin assignment for one channel; in LogOnly mode, or if an exception is
        /// thrown, the caller's structure keeps its incoming contents.
        /// </summary>
        public void GetParallelRxAttnCtrlPins(RxChannel rxChannel, ref RxParallelAttnCtrlPin rxParallelAttnCtrlPin)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetParallelRxAttnCtrlPins", "Talise.RxChannel." + rxChannel);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getParallelRxAttnCtrlPins," + (uint)rxChannel);
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_getParallelRxAttnCtrlPins threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                // The reply text is parsed by the structure's own FromString, which has to match
                // the format used when the same structure is sent by SetParallelRxAttnCtrlPins.
                rxParallelAttnCtrlPin.FromString(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        #endregion 

        #region Support for properties defined by high frequency data capture classes - properties defined here ...

        /// <summary>
        /// Indicates whether the current Rx data capture settings are valid
        /// </summary>
        public bool RxCaptureSettingsValid { get; set; }

        /// <summary>
        /// Indicates whether the current Orx data capture settings are valid
        /// </summary>
        public bool OrxCaptureSettingsValid { get; set; }

        /// <summary>
        /// Summed Rx profiles data rate
        /// </summary>
        public uint RxOutputRate_kHz { get; set; }

        /// <summary>
        /// Rx framer N' value based on current configuration
        /// </summary>
        public byte RxNprime { get; set; }

        /// <summary>
        /// Summed Orx profiles data rate
        /// </summary>
        public uint OrxOutputRate_kHz { get; set; }

        /// <summary>
        /// ORx framer N' value based on current configuration
        /// </summary>
        public byte OrxNprime { get; set; }

        /// <summary>
        /// Keep track of configured Rx channels
        /// </summary>
        public RxChannel RxChannelsConfigured { get; set; }

        /// <summary>
        /// Keep track of configured Orx channels
        /// </summary>
        public ObsRxChannel OrxChannelsConfigured { get; set; }

        #endregion

        #region This method gets the Rx Data Capture Settings ...
        /// <summary>
        /// Reads Talise high speed data capture configuration
        /// </summary>
        public void GetRxCaptureSettings()
        {
            // initialize profile settings
            byte rxRecSampXbar = (byte)0;
            // These locals only receive values: InitRxProfiles overwrites them through ref, and
            // the 42-element portFilter buffer is passed so the callee can fill it.
            byte txRecSampXbar = (byte)0;
            byte tddOnly = (byte)0;
            UInt32 outputRateKhz = (UInt32)0;
            UInt32 bandwidthKhz = (UInt32)0;
            UInt32 profileExpRate = (UInt32)0;
            ushort[] portFilter = new ushort[42];
            RxDdcMode profileFilterMask = RxDdcMode.RxDdcBypass;
            byte rxProfileIndex = 0;
            // Profile index 0 is read, and only outputRateKhz from the results is kept below; the
            // other outputs are discarded when the method returns.
            InitRxProfiles(rxProfileIndex, ref rxRecSampXbar, ref txRecSampXbar, ref tddOnly, ref outputRateKhz, 
                ref bandwidthKhz, ref profileExpRate, ref portFilter, ref profileFilterMask);
            //-- all settings are valid here ...
            this.RxCaptureSettingsValid = true;
            // The valid flag is set without checking any returned value, so RxCaptureSettingsValid
            // becomes true even if the profile reports a zero output rate.
            RxOutputRate_kHz = outputRateKhz;
            
            // initialize settings
            RxChannel rxChannelMask = RxChannel.RxOff;
            FramerSelect framerSel = FramerSelect.FramerA;
            // The same index 0 is used to read the channel mask and the framer that carries Rx
            // data, which decide whether a framer query is needed at all.
            InitRxSettings(rxProfileIndex, ref rxChannelMask, ref framerSel);
            RxChannelsConfigured = rxChannelMask;

            // initialize to default
            if (rxChannelMask == RxChannel.RxOff)
            {
                // With no Rx channel enabled, Nprime falls back to 16, the same default the
                // constructor sets, and the framer is not read.
                this.RxNprime = (byte)16;
                return;
            }

            // all rx channels use 16b16b or 8b8b, so we just grab channel 1 to initialize the framer struct
            byte framer_fchExpOutsideFrame = (byte)0;
            byte framer_pllAdcDivideRatio = (byte)0;
            byte framer_pllClockDivideRatio = (byte)0;
            byte framer_outputNumConverters = (byte)0;
            byte framer_outputSamplesPerFrame = (byte)0;
            byte framer_outputSampleResolution = (byte)0;
            byte framer_outputControlBits = (byte)0;
            byte framer_outputFramerIndex= (byte)0;
            byte framer_mfreamesPerMultiFrame= (byte)0;
            byte framer_channelLaneUseCount= (byte)0;
            byte framer_channelLaneBitMask= (byte)0;
            byte framer_selectFramerOutputPort= (byte)0;
            byte framer_adcIQRatio= (byte)0;
            byte framer_adcQIFirst= (byte)0;
            byte framer_scramble= (byte)0;
            byte framer_lmfcOffset= (byte)0;
            byte framer_testModeUseLmfc= (byte)0;
            byte framer_testPattern= (byte)0;

            // Only one framer query is made for all enabled channels, using the framer chosen by
            // InitRxSettings rather than a fixed one.
            InitJesd204bFramer((byte)0, framerSel, ref framer_fchExpOutsideFrame, ref framer_pllAdcDivideRatio, 
                ref framer_pllClockDivideRatio, ref framer_outputNumConverters, ref framer_outputSamplesPerFrame, 
                ref framer_outputSampleResolution, ref framer_outputControlBits, ref framer_outputFramerIndex, 
                ref framer_mfreamesPerMultiFrame, ref framer_channelLaneUseCount, ref framer_channelLaneBitMask, 
                ref framer_selectFramerOutputPort, ref framer_adcIQRatio, ref framer_adcQIFirst, ref framer_scramble, 
                ref framer_lmfcOffset, ref framer_testModeUseLmfc, ref framer_testPattern);

            // Of all the framer fields, only outputControlBits is kept, and it becomes RxNprime;
            // the rest are discarded.
            this.RxNprime = framer_outputControlBits;
        }
        #endregion

        #region This method gets the ORx capture settings ...
        #endregion

        /// <summary>
        /// Mirrors GetRxCaptureSettings for the observation receiver: it reads ORx profile 0,
        /// caches its output rate, marks the settings valid, records the configured channels and
        /// derives OrxNprime from the framer that carries ORx data.
        /// </summary>
        public void GetOrxCaptureSettings()
        {
            // initialize
            byte orxRecSampXbar = (byte)0;
            byte tddOnly = (byte)0;
            byte rsvd1 = (byte)0;
            UInt32 outputRateKhz = (UInt32)0;
            UInt32 bandwidthKhz = (UInt32)0;
            UInt32 profileExpRate = (UInt32)0;
            ushort[] orxFilterPort = new ushort[42];
            ushort[] orxAgcPort = new ushort[42];
            short[] orxMerlinFrqDiscrimGain = new short[12];
            OrxDdcMode orxProfileFilterMask = OrxDdcMode.OrxDdcDisabled;
            // The two 42-element port buffers and the 12-element gain buffer exist only to satisfy
            // InitObsProfiles' ref parameters; none of them is kept.
            InitObsProfiles(0, ref orxRecSampXbar, ref tddOnly, ref rsvd1, ref outputRateKhz, ref bandwidthKhz, ref profileExpRate, ref orxFilterPort, ref orxAgcPort, ref orxProfileFilterMask, ref orxMerlinFrqDiscrimGain);
            //-- all settings are valid here ...
            this.OrxCaptureSettingsValid = true;
            // As on the Rx side, the valid flag and rate are stored without checking what
            // InitObsProfiles returned.
            this.OrxOutputRate_kHz = outputRateKhz;

            // initialize settings
            ObsRxChannel obsChannelSel = ObsRxChannel.ObsRxOff;
            ObsRxLoSource obsLoSource = ObsRxLoSource.RfPll;
            FramerSelect obsFramerSel = FramerSelect.FramerA;
            // Index 0 selects the ORx settings, which give the channel selection and the framer
            // used for the Nprime lookup; the LO source is read but not kept.
            InitObsRxSettings((byte)0, ref obsChannelSel, ref obsLoSource, ref obsFramerSel);
            this.OrxChannelsConfigured = obsChannelSel;

            // initialize to defaults
            if (obsChannelSel == ObsRxChannel.ObsRxOff)
            {
                // No ORx channel means the framer is not queried and OrxNprime returns to the
                // constructor default of 16.
                this.OrxNprime = (byte)16;
                return;
            }

            // all Orx channels use 16b16b or 8b8b, so we just grab channel 1 to initialize the framer struct
            byte framer_fchExpOutsideFrame = (byte)0;
            byte framer_pllAdcDivideRatio = (byte)0;
            byte framer_pllClockDivideRatio = (byte)0;
            byte framer_outputNumConverters = (byte)0;
            byte framer_outputSamplesPerFrame = (byte)0;
            byte framer_outputSampleResolution = (byte)0;
            byte framer_outputControlBits = (byte)0;
            byte framer_outputFramerIndex = (byte)0;
            byte framer_mfreamesPerMultiFrame = (byte)0;
            byte framer_channelLaneUseCount = (byte)0;
            byte framer_channelLaneBitMask = (byte)0;
            byte framer_selectFramerOutputPort = (byte)0;
            byte framer_adcIQRatio = (byte)0;
            byte framer_adcQIFirst = (byte)0;
            byte framer_scramble = (byte)0;
            byte framer_lmfcOffset = (byte)0;
            byte framer_testModeUseLmfc = (byte)0;
            byte framer_testPattern = (byte)0;

            // obsFramerSel is used here, so the ORx and Rx paths may read different framers even
            // though both pass index 0.
            InitJesd204bFramer((byte)0, obsFramerSel, ref framer_fchExpOutsideFrame, ref framer_pllAdcDivideRatio,
                ref framer_pllClockDivideRatio, ref framer_outputNumConverters, ref framer_outputSamplesPerFrame,
                ref framer_outputSampleResolution, ref framer_outputControlBits, ref framer_outputFramerIndex,
                ref framer_mfreamesPerMultiFrame, ref framer_channelLaneUseCount, ref framer_channelLaneBitMask,
                ref framer_selectFramerOutputPort, ref framer_adcIQRatio, ref framer_adcQIFirst, ref framer_scramble,
                ref framer_lmfcOffset, ref framer_testModeUseLmfc, ref framer_testPattern);

            // OrxNprime takes framer_outputControlBits, the same field RxNprime uses on the Rx
            // side.
            this.OrxNprime = framer_outputControlBits;
        }
        

        #region Methods to Support DMA Memory Capture ...

        /// <summary>
        /// A method to DUMP all GPT DMA ARM memories into a file
        /// </summary>
        /// <param name="binaryFilename">Filename with extension and path (optional)</param>
        public void DumpArmMemory(string binaryFilename)
        {
            // In LogOnly mode no file is created; otherwise an existing file at binaryFilename is
            // replaced once the hardware is connected.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.DumpArmMemory", binaryFilename);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // create a new file (overwrite any existing files)
                System.IO.FileStream fs = new System.IO.FileStream(binaryFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write);

                // The two memory regions are 114688 and 81920 bytes and are written back to back,
                // so a full dump file is 196608 bytes with no header or separator.
                byte[] binaryDataMem0 = new byte[114688];
                byte[] binaryDataMem1 = new byte[81920];

                byte[] rd32BitWordArray = new byte[4];
                byte revTestModise = (byte)0;
                // A 4-byte word is read from a fixed ARM address before the dump; its value
                // decides whether the ARM is asked to act first.
                ReadArmMem(0x0101BFF0u, 4, (byte)0, ref rd32BitWordArray);
                // The bytes are combined little-endian, byte 0 lowest; for example
                // {0x01,0x00,0x00,0x00} gives 1 and {0x00,0x01,0x00,0x00} gives 256.
                uint armBurstCnter = (UInt32)(rd32BitWordArray[0] | (uint)(rd32BitWordArray[1] << 8) | (uint)(rd32BitWordArray[2] << 16) | (uint)(rd32BitWordArray[3] << 24));

                // Only a zero word leads to the busy check and possible command; any nonzero value
                // goes straight to the memory reads.
                if (armBurstCnter == 0)
                {
                    byte armBusyState = 0;
                    // The ARM busy event status is read into armBusyState, and only the value 1
                    // triggers the command and polling below.
                    ReadEventStatus(WaitEvent.ARMBUSY, ref armBusyState);

                    if (armBusyState == (byte)1)
                    {
                        byte[] armData = new byte[] { (byte)0x69 };
                        // A single-byte payload is sent with command 0x0A, after which the code
                        // waits for the word to become nonzero.
                        SendArmCommand((byte)0x0A, armData, 1);

                        System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
                        watch.Start();
                        // The loop re-reads the word with no delay between reads and gives up
                        // after about 5000 ms; after a timeout the dump continues with the word
                        // still zero.
                        while (armBurstCnter == 0)
                        {
                            ReadArmMem(0x0101BFF0u, 4, (byte)0, ref rd32BitWordArray);
                            armBurstCnter = (UInt32)(rd32BitWordArray[0] | (UInt32)(rd32BitWordArray[1] << 8) | (UInt32)(rd32BitWordArray[2] << 16) | (UInt32)(rd32BitWordArray[3] << 24));
                            if (watch.ElapsedMilliseconds > 5000) //-- wait for 5 sec 
                                break;
                        }
                        // revTestModise holds zero on every path through this method, so the
                        // zeroing write after the memory reads always runs.
                        revTestModise = (byte)0;
                        watch.Stop();
                    }
                }

                // Each region is read in a single ReadArmMem call into a buffer sized to that
                // region, starting at its own base address.
                ReadArmMem(0x01000000u, binaryDataMem0.Length, (byte)0, ref binaryDataMem0);
                ReadArmMem(0x20000000u, binaryDataMem1.Length, (byte)0, ref binaryDataMem1);

                // The word read at the start is written back as four zero bytes after both regions
                // are read, including after a poll that timed out.
                if (revTestModise == (byte)0)
                    WriteArmMem(0x0101BFF0u, 4u, new byte[] { (byte)0, (byte)0, (byte)0, (byte)0 });
          
                // putting into the file '32 bit words'
                fs.Write(binaryDataMem0, 0, binaryDataMem0.Length);
                // Region 1 follows region 0 directly in the file, so a reader splits the file at
                // byte offset 114688.
                fs.Write(binaryDataMem1, 0, binaryDataMem1.Length);
                fs.Close();
            }
            else
                throw new InvalidOperationException("No Hardware Connection");

        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Method to configure Log4Net
        /// </summary>
        private void log4netConfig()
        {
            // Configuration happens only while the log4net repository is unconfigured, so later
            // calls do nothing once a configuration is in place.
            try
            {
                //-- configure logging, if possible
                if (!log4net.LogManager.GetRepository().Configured)
                {
                    //-- get the embedded config resource
                    System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
                    // The embedded resource name includes the DorreRex namespace prefix; a name
                    // that does not match leaves the stream null, and the reader then throws.
                    string manifestResource = "DorreRex.log4net.config";
                    string str = string.Empty;
                    // The resource text is read completely and both streams are disposed before
                    // the temp file is written.
                    using (System.IO.Stream s = a.GetManifestResourceStream(manifestResource))
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                        {
                            str = sr.ReadToEnd();
                        }
                    }

                    // The configuration is written to a fixed file name in the user's temp folder,
                    // so it replaces whatever an earlier run left there.
                    string path = System.IO.Path.GetTempPath() + "log4net.Config";
                    //-- save the config to the temp file
                    using (System.IO.StreamWriter outfile = new System.IO.StreamWriter(path))
                    {
                        outfile.Write(str);
                    }

                    System.IO.FileInfo fi = new System.IO.FileInfo(path);
                    // The file is checked after writing it, and a missing file raises
                    // FileLoadException, which ends up in the catch below.
                    if (!fi.Exists)
                        throw new System.IO.FileLoadException(String.Format(@"The configuration file {0} does not exist", fi));
                    //-- tell log4net this config file exists; its log files go to Logging.LogPath
                    log4net.GlobalContext.Properties["LogPath"] = Logging.LogPath;
                    // Configure loads the XML from the file; the LogPath property is set just
                    // before this, so the configuration can use it when it is read.
                    log4net.Config.XmlConfigurator.Configure(fi);
                }
            }
            catch (Exception didNot)
            {
                // Any exception is passed on to the caller; because the constructor calls this
                // method, a logging setup failure makes the constructor fail.
                throw didNot;
            }
        }

        #endregion   

        #region  JESD many high-level methods

        #region Setup JESD Serializer and Deserializer Methods

        /// <summary>
        /// Setup JESD Serializer block
        /// </summary>
        public void SetupSerializers()
        {
            // Sends the serializer setup command with no arguments; the device decides what to set
            // up from its current configuration.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupSerializers");
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // This command name is lower-case, unlike the AuxADC commands, and is sent exactly
                // as written.
                resp = hw.Query("runapifunction talise_setupSerializers");
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during Talise serializer setup: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }

            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Setup JESD Deserializer block
        /// </summary>
        public void SetupDeserializers()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupDeserializers");
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // As with the serializers, a reply without "ERROR" counts as success.
                resp = hw.Query("runapifunction talise_setupDeserializers");
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during Talise deserializer setup: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }

            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Setup JESD TxFramer
        /// </summary>
        /// <param name="framerSelect">Transmit HAL framer struct to setup</param>
        public void SetupJesd204bFramer(FramerSelect framerSelect)
        {
            // Only the framer's numeric value is sent; the framer settings come from the device
            // itself.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupJesd204bFramer", "Talise.FramerSelect." + framerSelect);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // For example, a framer whose numeric value is 0 gives "runapifunction
                // talise_setupJesd204bFramer,0".
                resp = hw.Query("runapifunction talise_setupJesd204bFramer," + (uint)framerSelect);
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during Talise txFramer setup: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Setup JESD RxDeframer
        /// </summary>
        /// <param name="deframerSelect">Receive HAL deframer struct to setup</param>
        public void SetupJesd204bDeframer(DeframerSelect deframerSelect)
        {
            // The LogOnly path clears SwTest, so it is consumed even when nothing is sent, just as
            // in ReadAuxAdc.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupJesd204bDeframer", "Talise.DeframerSelect." + deframerSelect);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    SwTest = (uint)0;
                    return;
                }
            }

            if (hw.Connected)
            {
                // SwTest is appended after the deframer number and cleared right after the query,
                // whatever the reply.
                resp = hw.Query("runapifunction talise_setupJesd204bDeframer," + (uint)deframerSelect + "," + SwTest);
                SwTest = (uint)0;
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during Talise rxDeframer setup: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                // Clearing SwTest here too means a failed call on a missing connection does not
                // leave the value set for the next deframer setup.
                SwTest = (uint)0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Success requires the reply to equal Ack exactly, which is stricter than the "ERROR"
        /// check: any other reply, including an empty string, throws InvalidRespException.
        /// </summary>
        public void EnableFramerLink(FramerSelect framerSel, byte enable)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableFramerLink", "Talise.FramerSelect." + framerSel, enable);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // The enable byte is appended in decimal; for example, a framer whose numeric
                // value is 1 with enable 1 gives "runapifunction TALISE_enableFramerLink,1,1".
                resp = hw.Query("runapifunction TALISE_enableFramerLink," + (uint)framerSel + "," + enable);
                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise txFramer reset: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Unlike EnableFramerLink, this one accepts any reply that does not contain "ERROR", so an
        /// unexpected non-error reply passes.
        /// </summary>
        public void EnableDeframerLink(DeframerSelect deframerSel, byte enable)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableDeframerLink", "Talise.DeframerSelect." + deframerSel, enable);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_enableDeframerLink," + (uint)deframerSel + "," + enable);
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during Talise rxDeframer reset: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// SYSREF gating on a framer needs the exact Ack reply; enable is sent as the raw byte
        /// value.
        /// </summary>
        public void EnableSysrefToFramer(FramerSelect framerSel, byte enable)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableSysrefToFramer", "Talise.FramerSelect." + framerSel, enable);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_enableSysrefToFramer," + (uint)framerSel + "," + enable);
                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise RX txFramer SYSREF enable: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }

            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Uses the same exact-Ack rule as the framer SYSREF method, so both SYSREF calls fail on
        /// any reply other than Ack.
        /// </summary>
        public void EnableSysrefToDeframer(DeframerSelect deframerSel, byte enable)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableSysrefToDeframer", "Talise.DeframerSelect." + deframerSel, enable);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_enableSysrefToDeframer," + (uint)deframerSel + "," + enable);
                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise rxDeframer SYSREF enable: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }

            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// In LogOnly mode this returns 0 without querying, which cannot be told apart from a real
        /// status of 0.
        /// </summary>
        public byte ReadFramerStatus(FramerSelect framerSel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ReadFramerStatus", "Talise.FramerSelect." + framerSel);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return (byte)0;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_readFramerStatus," + (uint)framerSel);
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "Error reading Talise Framer Status: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }

                // The reply is parsed as a decimal byte; a value above 255 throws
                // OverflowException and non-numeric text throws FormatException.
                return (byte)byte.Parse(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// The deframer status is 16 bits wide, twice the width of the framer status, and LogOnly
        /// again returns 0.
        /// </summary>
        public ushort ReadDeframerStatus(DeframerSelect deframerSelect)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ReadDeframerStatus", "Talise.DeframerSelect." + deframerSelect);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return (ushort)0;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_readDeframerStatus," + (uint)deframerSelect);
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "Error reading Talise Deframer Status: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }

                // Decimal parsing limits the reply to 0 through 65535; anything outside that range
                // throws OverflowException.
                return (ushort)ushort.Parse(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Sets up serial data operation to support DAC1 or DAC2, Hi/Lo sample crossbar
        /// </summary>
        public void SetupDacSampleXbar(TxChannel channelSel, DacSampleXbar dacXbar)
        {
            // The Tx channel goes out as a number and the crossbar as its ToString text, so the
            // crossbar type's string form defines the command format.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupDacSampleXbar", "Talise.TxChannel." + channelSel, "DacSampleXbar." + dacXbar);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_setupDacSampleXbar," + (uint)channelSel + "," + dacXbar.ToString());
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setupDacSampleXbar threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Sets up serial data operation to support Jesd204b transmit ADC, Hi/Lo sample crossbar
        /// </summary>
        public void SetupAdcSampleXbar(FramerSelect framerSel, AdcSampleXbar adcXbar)
        {
            // Same pattern as the DAC crossbar, but keyed by framer: framer number first, then the
            // crossbar text.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupAdcSampleXbar", "Talise.FramerSelect." + framerSel, "AdcSampleXbar." + adcXbar);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_setupAdcSampleXbar," + (uint)framerSel + "," + adcXbar.ToString());
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setupAdcSampleXbar threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        #endregion

        #region Framer TestData ...

        /// <summary>
        /// Setup for JESD PRBS Checker
        /// </summary>
        public void EnableFramerTestData(FramerSelect framerSelect, FramerDataSource testDataSource, FramerInjectPoint injectPoint)
        {
            // All three enums are sent as their numeric values in a fixed order: framer, data
            // source, inject point.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableFramerTestData", "Talise.FramerSelect." + framerSelect, "Talise.FramerDataSource." + testDataSource, "Talise.FramerInjectPoint." + injectPoint);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_enableFramerTestData," + (uint)framerSelect + "," + (uint)testDataSource + "," + (uint)injectPoint);
                // Needs the exact Ack reply, like the other framer-side enable commands.
                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise enable Rx Framer Prbs: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Sends only the framer number; a reply other than Ack is thrown as the error message
        /// without a prefix.
        /// </summary>
        public void InjectFramerTestDataError(FramerSelect framerSelect)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InjectFramerTestDataError", "Talise.FramerSelect." + framerSelect);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_injectFramerTestDataError," + (uint)framerSelect);
                if (resp != Ack)
                {
                    string errMsg = resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Polynomial order and check location go out as numbers; the reply must equal Ack.
        /// </summary>
        public void EnableDeframerPrbsChecker(DeframerPrbsOrder polyOrder, DeframerPrbsCheckLocation prbsCheckLocation)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableDeframerPrbsChecker", "Talise.DeframerPrbsOrder." + polyOrder, "Talise.DeframerPrbsCheckLocation." + prbsCheckLocation);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_enableDeframerPrbsChecker," + (uint)polyOrder + "," + (uint)prbsCheckLocation);
                if (resp != Ack)
                {
                    string errMsg = "ERROR calling TALISE_enableDeframerPrbsChecker: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Counter clearing uses the "ERROR" substring check rather than the exact Ack match used
        /// by the PRBS checker enable.
        /// </summary>
        public void ClearDeframerPrbsCounters()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ClearDeframerPrbsCounters");
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_clearDeframerPrbsCounters");
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during Talise.ClearDeframerPrbsCounters: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }

            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Query RxFramer PRBS data error occurence
        /// </summary>
        public void ReadDeframerPrbsCounters(byte lane, ref byte prbsErrorCount, ref byte prbsInvertedStatus)
        {
            // In LogOnly mode both outputs keep the caller's values; the lane goes out as its
            // decimal byte value.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ReadDeframerPrbsCounters", lane);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_readDeframerPrbsCounters," + lane);
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_readDeframerPrbsCounters returned error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                // The reply is expected as two comma-separated hexadecimal fields; for example
                // "1F,01" gives an error count of 31 and an inverted status of 1.
                string[] split = resp.Split(',');
                // A reply with fewer than two fields throws IndexOutOfRangeException, and a
                // non-hex field or a value above FF throws a parse exception.
                prbsErrorCount = byte.Parse(split[0], System.Globalization.NumberStyles.HexNumber);
                prbsInvertedStatus = byte.Parse(split[1], System.Globalization.NumberStyles.HexNumber);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        #endregion

        #endregion


        #region Local variables ...

        /// <summary>
        /// responses are being saved in a variable
        /// </summary>
        private string resp = string.Empty;

        #endregion

        #region Constructor & Instance ...

        /// <summary>
        /// The current instance of the framework used in a singleton pattern
        /// </summary>
        public static Talise Instance { get { return _instance; } }

        /// <summary>
        /// Private since this class is a Singleton
        /// </summary>
        private Talise()
        {
            //-- constructor
            hw = Zc706TcpipClient.Instance;

            // Both valid flags start false and become true only after the matching
            // Get*CaptureSettings method runs.
            RxCaptureSettingsValid = false;
            OrxCaptureSettingsValid = false;
            RxOutputRate_kHz = 0;
            // These starting values match the fallbacks the capture methods use when no channel is
            // configured: Nprime 16, with channels off.
            RxNprime = 16;
            OrxOutputRate_kHz = 0;
            OrxNprime = 16;
            RxChannelsConfigured = RxChannel.RxOff;
            OrxChannelsConfigured = ObsRxChannel.ObsRxOff;

            // config log4net - try an embedded file 
            log4netConfig();
            // SwTest is cleared only after log4net configuration succeeds, since an exception
            // there ends the constructor first.
            SwTest = 0;
        }

        #endregion

        #region Class API Container Instances ...
        /// <summary>
        /// Create RX1 AGC Control Class Instance
        /// </summary>
        public RxAgcControlClass RxAgcControl = new RxAgcControlClass();

        /// <summary>
        /// Create RX1 AGC Peak Class Instance
        /// </summary>
        public RxAgcPeakClass RxAgcPeak = new RxAgcPeakClass();

        /// <summary>
        /// Create RX1 AGC Power Class Instance
        /// </summary>
        public RxAgcPowerClass RxAgcPower = new RxAgcPowerClass();
        #endregion


        #region Test Control Support ...
        /// <summary>
        /// Shared with DAC testing
        /// </summary>
        public uint SwTest { get; set; }
        #endregion

    }
}
