/*
 * Drives a Talise device's JESD deframer and framer controls over a text command channel, and
 * loads signal-path profiles into the device setup. Each hardware method logs the call unless
 * dllScriptAction is ExecuteOnly and sends a "runapifunction" query through hw unless it is
 * LogOnly. The reply is kept in the shared resp member, and a reply containing "ERROR" becomes
 * InvalidRespException. The profile loaders parse either a user profile file or one line of
 * profileLUT.txt into a TaliseProfileData. They then read its ADC profile through
 * readAdcProfileFile and pass the values to InitRxProfiles, InitTxProfiles or InitObsProfiles,
 * followed by InitFirFilters, optionally after InitClearProfiles and InitClocks.
 */
using System;
using System.Linq;
using static DorreRex.LanlaNex;
using System.IO;
using System.Text.RegularExpressions;

namespace DorreRex
{
    /// <summary>
    /// API Level Talise device controls, additional controls can be
    /// added using the "Generic" talise methods below. They can be used 
    /// to send apiruntestfunction commands to the Server
    /// 
    /// This API class defines command that are related to the base Talise device,
    /// Other utility API classes exist that contain more specific functions for Transmit
    /// Receiver and ORx paths within, however they usually have to interface with this
    /// class as well.
    /// 
    /// Before using this class, the hardware, device, platform are justed configured
    /// using the corresponding API commands
    /// 
    /// Full out documentation using these command objects is located in the root
    /// LanlaNexDocs folder and called index.chm (windows help file). In 
    /// addition pdf versions of these documents will be placed in here once they've
    /// been properly configured.
    /// </summary>
    public sealed partial class Talise
    {
        /// <summary>
        /// Reads the deframer mismatch from the talise framer.
        /// Can be used as an alternative to irq monitoring only retrieving the
        /// mismatch and not the other deframer status
        /// </summary>
        /// <param name="deframerSel">Talise.DeframerSelect.Deframer0 or Talise.DeframerSelect.Deframer1</param>
        /// <param name="mismatch">Return value for the Deframer Mismatch from a talise device</param>
        /// <param name="dfrmCfg">Current deframer configuration from the talise device</param>
        /// <param name="dfrmIlas">Current deframer ilas configuration from received sysref packet</param>
        public void GetDfrmIlasMismatch(DeframerSelect deframerSel, 
            ref UInt32 mismatch,
            ref TaliseJesd204bLane0Config dfrmCfg,
            ref TaliseJesd204bLane0Config dfrmIlas)
        {
            string[] splresult = new string[100];
            int temp = 0;
            // Each 19-byte buffer receives 18 parsed fields, one for each lane-0 config member
            // assigned below.
            Byte[] dfrmcfgBytes = new Byte[19];
            Byte[] dfrmIlasBytes = new Byte[19];
            // Logging and execution are separate gates: LogOnly records the call without touching
            // hardware, ExecuteOnly runs it without logging, and any other mode does both.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetDfrmIlasMismatch", "Talise.DeframerSelect." + deframerSel);
            }
            if (dllScriptAction != DllScriptActions.LogOnly)
            {
                // When the link is down the method throws InvalidOperationException and leaves the
                // ref outputs as the caller passed them; in LogOnly mode this check is never
                // reached.
                if (hw.Connected)
                {
                    // The deframer enum is sent as its numeric value, so an enum value of 1
                    // produces "runapifunction TALISE_getDfrmIlasMismatch,1".
                    resp = hw.Query("runapifunction TALISE_getDfrmIlasMismatch," + (UInt32)deframerSel);
                    // Any reply containing the substring "ERROR" counts as a failure; it is logged
                    // unless ExecuteOnly and then thrown, so the caller sees the device's reply
                    // text in the exception message.
                    if (resp.Contains("ERROR"))
                    {
                        string msg = "ERROR during TALISE_getDfrmIlasMismatch: " + resp;
                        if (dllScriptAction != DllScriptActions.ExecuteOnly) { Logging.LogError(msg); }
                        throw new InvalidRespException(msg);
                    }
                    else
                    {
                        // The reply is a comma-separated list of hex fields: field 0 is the
                        // mismatch word, fields 1 to 18 are the deframer's configured lane-0
                        // values, and fields 19 to 36 are the values received in the ILAS. A reply
                        // with fewer than 37 fields makes the indexing below throw
                        // IndexOutOfRangeException.
                        splresult = resp.Split(',');
                        // Parsed as bare hex, so "1F" yields 31; NumberStyles.HexNumber does not
                        // accept a "0x" prefix.
                        mismatch = UInt32.Parse(splresult[0], System.Globalization.NumberStyles.HexNumber);
                        for (temp = 1; temp < 19; temp++)
                        {
                            // Field temp is stored in byte temp-1, and each field must fit in a
                            // byte, so a field such as "1FF" raises OverflowException.
                            dfrmcfgBytes[temp - 1] = Byte.Parse(splresult[temp], System.Globalization.NumberStyles.HexNumber);
                        }
                        // The 18 bytes map in a fixed order, DID first and FCHK3 last; the ILAS
                        // block below uses the same order, so dfrmCfg and dfrmIlas can be compared
                        // member by member.
                        dfrmCfg.DID = dfrmcfgBytes[0];
                        dfrmCfg.BID = dfrmcfgBytes[1];
                        dfrmCfg.LID0 = dfrmcfgBytes[2];
                        dfrmCfg.L = dfrmcfgBytes[3];
                        dfrmCfg.SCR = dfrmcfgBytes[4];
                        dfrmCfg.F = dfrmcfgBytes[5];
                        dfrmCfg.K = dfrmcfgBytes[6];
                        dfrmCfg.M = dfrmcfgBytes[7];
                        dfrmCfg.N = dfrmcfgBytes[8];
                        dfrmCfg.CS = dfrmcfgBytes[9];
                        dfrmCfg.NP = dfrmcfgBytes[10];
                        dfrmCfg.S = dfrmcfgBytes[11];
                        dfrmCfg.CF = dfrmcfgBytes[12];
                        dfrmCfg.HD = dfrmcfgBytes[13];
                        dfrmCfg.FCHK0 = dfrmcfgBytes[14];
                        dfrmCfg.FCHK1 = dfrmcfgBytes[15];
                        dfrmCfg.FCHK2 = dfrmcfgBytes[16];
                        dfrmCfg.FCHK3 = dfrmcfgBytes[17];
                        // Fields 19 to 36 shift down by 19 into the ILAS buffer, so field 19
                        // becomes DID and field 36 becomes FCHK3.
                        for (temp = 19; temp < 37; temp++)
                        {
                            dfrmIlasBytes[temp - 19] = Byte.Parse(splresult[temp], System.Globalization.NumberStyles.HexNumber);
                        }
                        dfrmIlas.DID = dfrmIlasBytes[0];
                        dfrmIlas.BID = dfrmIlasBytes[1];
                        dfrmIlas.LID0 = dfrmIlasBytes[2];
                        dfrmIlas.L = dfrmIlasBytes[3];
                        dfrmIlas.SCR = dfrmIlasBytes[4];
                        dfrmIlas.F = dfrmIlasBytes[5];
                        dfrmIlas.K = dfrmIlasBytes[6];
                        dfrmIlas.M = dfrmIlasBytes[7];
                        dfrmIlas.N = dfrmIlasBytes[8];
                        dfrmIlas.CS = dfrmIlasBytes[9];
                        dfrmIlas.NP = dfrmIlasBytes[10];
                        dfrmIlas.S = dfrmIlasBytes[11];
                        dfrmIlas.CF = dfrmIlasBytes[12];
                        dfrmIlas.HD = dfrmIlasBytes[13];
                        dfrmIlas.FCHK0 = dfrmIlasBytes[14];
                        dfrmIlas.FCHK1 = dfrmIlasBytes[15];
                        dfrmIlas.FCHK2 = dfrmIlasBytes[16];
                        dfrmIlas.FCHK3 = dfrmIlasBytes[17];

                    }
                }
                else
                {
                    throw new InvalidOperationException("No Hardware Connection");
                }
            }
        }
         
        /// <summary>
        /// Sets the individual deframer interrupt mask bits so that 
        /// TALISE_getDfrmIrqStatus will report the corresponding interrupt status 
        /// bits to reflect those individual errors. Alternatively user can use 
        /// TALISE_setDfrmIrqMask
        /// </summary>
        /// <param name="deframerSelect">Talise.DeframerSelect.Deframer0 or Talise.DeframerSelect.Deframer1</param>
        /// <param name="irqMask">The "Talise.DeframerIrq.*" enums must be used. 
        /// Multiple DeframerIrq's also can be "OR"ed together to get a single
        /// unsigned code</param>
        public void SetDfrmIrqMask(DeframerSelect deframerSelect, UInt16 irqMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetDfrmIrqMask", "Talise.DeframerSelect." + deframerSelect, irqMask);
            }
            if (dllScriptAction != DllScriptActions.LogOnly)
            {
                if (hw.Connected)
                {
                    // Both arguments are sent in decimal: deframer value 0 with mask 0x0005 gives
                    // "runapifunction talise_setDfrmIrqMask,0,5". Apart from the "ERROR" check,
                    // the reply is only kept in resp.
                    resp = hw.Query("runapifunction talise_setDfrmIrqMask," + (UInt32)deframerSelect + "," + irqMask);
                    if (resp.Contains("ERROR"))
                    {
                        string msg = "ERROR during TALISE_setDfrmIrqMask: " + resp;
                        if (dllScriptAction != DllScriptActions.ExecuteOnly) { Logging.LogError(msg); }
                        throw new InvalidRespException(msg);
                    }
                }
                else
                {
                    throw new InvalidOperationException("No Hardware Connection");
                }
            }
        }

        /// <summary>
        /// Clears all of the deframer's interrupts using TALISE_CLEARDFRMIRQ_ALL.
        /// </summary>
        /// <param name="deframerSelect">Talise.DeframerSelect.Deframer0 or Talise.DeframerSelect.Deframer1</param>
        public void ClearDfrmIrq(DeframerSelect deframerSelect)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ClearDfrmIrq", "Talise.DeframerSelect." + deframerSelect);
            }
            if (dllScriptAction != DllScriptActions.LogOnly)
            {
                if (hw.Connected)
                {
                    // Clears every interrupt of the selected deframer in one command; no mask
                    // argument is sent, and the content of a successful reply is not examined.
                    resp = hw.Query("runapifunction talise_clearDfrmIrq," + (UInt32)deframerSelect);
                    if (resp.Contains("ERROR"))
                    {
                        string msg = "ERROR during TALISE_clearDfrmIrq: " + resp;
                        if (dllScriptAction != DllScriptActions.ExecuteOnly) { Logging.LogError(msg); }
                        throw new InvalidRespException(msg);
                    }
                }
                else
                {
                    throw new InvalidOperationException("No Hardware Connection");
                }
            }
        }

        /// <summary>
        /// Retrieves  the Individual Deframer IRQ masks. This function reads the Deframer 
        /// IRQ mask registers within the device. The user is allowed to select which Deframer 
        /// instance they want to retrieve the mask register for, since two deframers exist in the Talise family. 
        /// </summary>
        /// <param name="deframerSelect">Talise.DeframerSelect of GettingIrqMask</param>
        /// <param name="irqMask">Individualmask bits corresponding to deframer irq's in device </param> 
        public void GetDfrmIrqMask(DeframerSelect deframerSelect,ref UInt16 irqMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // irqMask is logged with the value the caller passed in, before the device is
                // read.
                Logging.LogApi("Link.Talise.GetDfrmIrqMask", "Talise.DeframerSelect." + deframerSelect, irqMask);
            }
            if (dllScriptAction != DllScriptActions.LogOnly)
            {
                if (hw.Connected)
                {
                    // SwTest is sent as a third argument and reset to 0 right after the query,
                    // before the reply is checked for errors. A value set before the call
                    // therefore applies to this one query only, even when the reply is an error.
                    resp = hw.Query("runapifunction talise_getDfrmIrqMask," + (UInt32)deframerSelect + "," + SwTest);
                    SwTest = 0;
                    if (resp.Contains("ERROR"))
                    {
                        string msg = "ERROR during TALISE_getDfrmIrqMask: " + resp;
                        if (dllScriptAction != DllScriptActions.ExecuteOnly) { Logging.LogError(msg); }
                        throw new InvalidRespException(msg);
                    }
                    // The reply must be a decimal number, optionally surrounded by whitespace;
                    // other text gives FormatException, and values above 65535 give
                    // OverflowException.
                    irqMask = UInt16.Parse(resp);
                }
                else
                {
                    throw new InvalidOperationException("No Hardware Connection");
                }
            }
        }

        
 
        /// <summary>
        /// Toggle Syncb from the Jesd receive deframer.
        /// </summary>
        /// <param name="framerSelect">Talise.FramerSelect</param>
        public void FramerSyncbToggle(FramerSelect framerSelect)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.FramerSyncbToggle", "Talise.FramerSelect." + framerSelect);
            }
            if (dllScriptAction != DllScriptActions.LogOnly)
            {
                if (hw.Connected)
                {
                    // Sends the framer selection as its numeric value; the reply is only checked
                    // for "ERROR".
                    resp = hw.Query("runapifunction TALISE_framerSyncbToggle," + (UInt32)framerSelect);
                    if (resp.Contains("ERROR"))
                    {
                        string msg = "ERROR during TALISE_framerSyncbToggle: " + resp;
                        if (dllScriptAction != DllScriptActions.ExecuteOnly) { Logging.LogError(msg); }
                        throw new InvalidRespException(msg);
                    }
                }
                else
                {
                    throw new InvalidOperationException("No Hardware Connection");
                }
            }
        }

        /// <summary>
        /// Removes the temp profile files needed for IADC, TAX and ORX
        /// </summary>
        private void removeTempProfileFiles()
        {
            // Deletes each of the six ADC-profile and FIR files in the user temp folder if
            // present. These are the file names that the file-based LoadProfile assigns to
            // AdcProfileFileName and FirFilterFileName and reads from that folder.
            if (File.Exists(Path.Combine(Path.GetTempPath(), "ADCcodes_TxLb.txt")))
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "ADCcodes_TxLb.txt"));
            }
            if (File.Exists(Path.Combine(Path.GetTempPath(), "ADCcodes_Rx.txt")))
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "ADCcodes_Rx.txt"));
            }
            if (File.Exists(Path.Combine(Path.GetTempPath(), "ADCcodes_Orx.txt")))
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "ADCcodes_Orx.txt"));
            }
            if (File.Exists(Path.Combine(Path.GetTempPath(), "TX_FIR.txt")))
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "TX_FIR.txt"));
            }
            if (File.Exists(Path.Combine(Path.GetTempPath(), "ORX_FIR.txt")))
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "ORX_FIR.txt"));
            }
            if (File.Exists(Path.Combine(Path.GetTempPath(), "RX_FIR.txt")))
            {
                File.Delete(Path.Combine(Path.GetTempPath(), "RX_FIR.txt"));
            }
        }

        /// <summary>
        /// Loads user created profile from XML File
        /// </summary>
        /// <param name="profileFileName">Absolute path to profile file name</param>
        /// <param name="profileType">"Rx", "ObsRx" or "Tx"</param>
        /// <param name="clearProfiles">boolean to clear profiles</param>
        /// <returns>Fully formatted profile</returns>
        public TaliseProfileData LoadProfile(string profileFileName, string profileType, bool clearProfiles)
        {
            TaliseProfileData returnProfile;

            // A missing profile file skips all parsing and raises FileNotFoundException from the
            // else branch.
            if (File.Exists(profileFileName))
            {
                returnProfile = null;
                // The clock values stay 0 until a <clocks> block is parsed, and each profile
                // section copies whatever they hold at that moment. The clocks block therefore has
                // to come before the rx, obsRx or tx section, or that profile gets zero clocks.
                int deviceClock_kHz = 0;
                int clockPll = 0;
                int vcoDiv = 0;
                Talise.HsDiv hsDiv = 0;

                // lineCount counts the lines read so far, header included, and is passed by ref to
                // the section parsers, so the FormatException messages below report the line where
                // parsing stopped.
                int lineCount = 0;
                //Get profiles from Profile File
                using (StreamReader r = new StreamReader(profileFileName))
                {
                    string line;

                    line = r.ReadLine();
                    lineCount++;
                    // The pattern is anchored only at the end of the line. Text before "<profile"
                    // is tolerated, but anything after the closing '>' fails the match; "<profile
                    // Talise version=0 name=Custom>" matches.
                    Regex ex = new Regex("<profile Talise version=(\\d+) name=(.*)>$");
                    Match m = ex.Match(line);

                    if (!m.Success)
                    {
                        throw new FormatException("Provided profile file is not formatted correctly, or is wrong type of file");
                    }

                    // Reading stops at the first line containing </profile> or at end of file, and
                    // that closing line is not counted.
                    while ((line = r.ReadLine()) != null)
                    {
                        string attribute;
                        if (line.Contains("</profile>"))
                        {
                            break;
                        }

                        lineCount++;

                        // Blank lines and lines that start with '#', a carriage return or NUL are
                        // skipped, but they have already been counted.
                        if (line == null || line.Length == 0 || line[0] == '#' || line[0] == '\r' || line[0] == '\0')
                            continue;

                        // A <clocks> line hands the reader to parseClocks, which fills the four
                        // clock values by ref; a false return aborts with FormatException. This
                        // check comes before the profile-type branches, so clocks are recognised
                        // whatever profileType is requested.
                        if (line.Contains("<clocks>"))
                        {
                            if (!parseClocks(r, ref lineCount, ref deviceClock_kHz, ref clockPll, ref vcoDiv, ref hsDiv))
                            {
                                throw new FormatException("Error Parsing clock settings in line number " + lineCount.ToString());
                            }
                        }
                        else if (profileType == "Rx")
                        {
                            // An Rx request only reacts to rx name lines, and lines from obsRx or
                            // tx sections match nothing here. Each "<rx name=" line starts a new
                            // object, so the last rx section in the file is the one returned.
                            if (line.Contains("<rx name="))
                            {
                                returnProfile = new TaliseProfileData();
                                // The name is extracted by removing the tag prefix and every '>'
                                // and then trimming, so "  <rx name=LTE20>" gives "LTE20".
                                attribute = line.Replace("<rx name=", "");
                                attribute = attribute.Replace(">", "");
                                returnProfile.ProfileName = attribute.Trim();
                                returnProfile.ProfileType = TaliseProfileData.ProfileTypes.Rx;
                                // The device clock parsed so far becomes the profile's only valid
                                // device clock, and the PLL frequency and dividers are copied from
                                // the same locals.
                                returnProfile.ValidDeviceClocks_kHz = new uint[] { (uint)deviceClock_kHz };
                                returnProfile.ClkPllFrequency_kHz = (uint)clockPll;
                                returnProfile.ClkPllHsDiv = hsDiv;
                                returnProfile.ClkPllVcoDiv = Convert.ToByte(vcoDiv);
                                // Lines that parseRxProfile reads from r are not seen again by
                                // this loop, which resumes with the next unread line.
                                if (!parseRxProfile(r, ref lineCount, returnProfile))
                                {
                                    throw new FormatException("Error Parsing Rx profile in line number " + lineCount.ToString());
                                }
                                // These fixed file names are resolved against the user temp folder
                                // when the ADC and FIR data are loaded below.
                                returnProfile.AdcProfileFileName = "ADCcodes_Rx.txt";
                                returnProfile.FirFilterFileName = "RX_FIR.txt";
                            }
                        }
                        else if (profileType == "ObsRx")
                        {
                            if (line.Contains("<obsRx name="))
                            {
                                // Same steps as the Rx branch, applied to the obsRx section;
                                // parseRxProfile is reused, and the ORx type set here later
                                // selects InitObsProfiles and the stitching handling.
                                returnProfile = new TaliseProfileData();
                                attribute = line.Replace("<obsRx name=", "");
                                attribute = attribute.Replace(">", "");
                                returnProfile.ProfileName = attribute.Trim();
                                returnProfile.ProfileType = TaliseProfileData.ProfileTypes.ORx;
                                returnProfile.ValidDeviceClocks_kHz = new uint[] { (uint)deviceClock_kHz };
                                returnProfile.ClkPllFrequency_kHz = (uint)clockPll;
                                returnProfile.ClkPllHsDiv = hsDiv;
                                returnProfile.ClkPllVcoDiv = Convert.ToByte(vcoDiv);
                                if (!parseRxProfile(r, ref lineCount, returnProfile))
                                {
                                    throw new FormatException("Error Parsing ORx profile in line number " + lineCount.ToString());
                                }
                                returnProfile.AdcProfileFileName = "ADCcodes_Orx.txt";
                                returnProfile.FirFilterFileName = "ORX_FIR.txt";
                            }
                        }
                        else if (profileType == "Tx")
                        {
                            // For Tx, one profile object is created on the first non-clock line
                            // and reused, so the loopback filter data and the tx section are kept.
                            if (returnProfile == null) { returnProfile = new TaliseProfileData(); }
                            returnProfile.ProfileType = TaliseProfileData.ProfileTypes.Tx;

                            // Each line containing "</filter" makes parseLpBkProfile read further
                            // from r into the same object that the tx section later fills.
                            if (line.Contains("</filter"))//Find the filter section, if Tx section is in file 
                            {
                                parseLpBkProfile(r, ref lineCount, returnProfile);
                            }

                            // Name and clock values are set the same way as for Rx, then
                            // parseTxProfile reads the tx section from r into the object.
                            if (line.Contains("<tx name="))
                            {
                                attribute = line.Replace("<tx name=", "");
                                attribute = attribute.Replace(">", "");
                                returnProfile.ProfileName = attribute.Trim();
                                returnProfile.ValidDeviceClocks_kHz = new uint[] { (uint)deviceClock_kHz };
                                returnProfile.ClkPllFrequency_kHz = (uint)clockPll;
                                returnProfile.ClkPllHsDiv = hsDiv;
                                returnProfile.ClkPllVcoDiv = Convert.ToByte(vcoDiv);
                                if (!parseTxProfile(r, ref lineCount, returnProfile))
                                {
                                    throw new FormatException("Error Parsing ORx profile in line number " + lineCount.ToString());
                                }
                                returnProfile.AdcProfileFileName = "ADCcodes_TxLb.txt";
                                returnProfile.FirFilterFileName = "TX_FIR.txt";
                            }
                        }
                    }
                    //Close out the input reader
                }

                // From here on, returnProfile must be non-null. The file has to contain the
                // section matching profileType, and profileType must be "Rx", "ObsRx" or "Tx";
                // otherwise it is still null when its members are read below.
                string tempPath = Path.GetTempPath();

                // The settings are copied into locals because the Init methods take every argument
                // by ref and properties cannot be passed by ref. Tx-only and DDC values keep these
                // defaults unless the profile type matches.
                byte adcDacDiv = 1;
                byte hb2Interpolation = 0;
                byte hb3Interpolation = 0;
                UInt32 primarySigBw_Hz = 0;
                UInt32 txDacFilter3dB_kHz = 0;

                Talise.RxDdcMode rxDdccMode = Talise.RxDdcMode.RxDdcBypass;
                Talise.OrxDdcMode orxDdccMode = Talise.OrxDdcMode.OrxDdcDisabled;

                //Get Common Profile settings
                byte firDecimation = returnProfile.FirDecimation;
                byte dec5Int5 = returnProfile.Dec5Int5;
                byte hb1Decimation = returnProfile.Hb1Decimation;
                UInt32 iqRate_kHz = returnProfile.IqRate_kHz;
                UInt32 rfBw_Hz = returnProfile.RfBw_Hz;
                UInt32 baseBandFilter3dB_kHz = returnProfile.BaseBandFilter3dB_kHz;
                // The clock PLL frequency read from the file is passed to InitClocks as the device
                // data rate.
                UInt32 deviceDataRate_kHz = returnProfile.ClkPllFrequency_kHz;

                //Get Tx Specific profile settings
                if (returnProfile.ProfileType == TaliseProfileData.ProfileTypes.Tx)
                {
                    adcDacDiv = returnProfile.AdcDacDiv;
                    hb2Interpolation = returnProfile.Hb2Interpolation;
                    hb3Interpolation = returnProfile.Hb3Interpolation;
                    primarySigBw_Hz = returnProfile.PrimarySigBw_Hz;
                    txDacFilter3dB_kHz = returnProfile.TxDacFilter3dB_kHz;
                }

                //Get RX or ORX DDC modes
                if (returnProfile.ProfileType == TaliseProfileData.ProfileTypes.Rx)
                {
                    // DdcMode is cast straight to the enum with no range check, so its numeric
                    // value must correspond to a member of RxDdcMode (or OrxDdcMode below).
                    rxDdccMode = (Talise.RxDdcMode)returnProfile.DdcMode;
                }

                if (returnProfile.ProfileType == TaliseProfileData.ProfileTypes.ORx)
                {
                    orxDdccMode = (Talise.OrxDdcMode)returnProfile.DdcMode;
                }

                //Clear profiles if the user desires
                if (clearProfiles)
                {
                    // InitClearProfiles runs first, then InitClocks, and both run before the
                    // profile init below, so the cleared setup gets the new clocks before the
                    // single new profile is applied.
                    InitClearProfiles();
                    // In this overload the VCO divider is the value read from the clocks section.
                    InitClocks((uint)deviceClock_kHz, deviceDataRate_kHz, Convert.ToByte(vcoDiv), hsDiv);
                }

                // Each case reads the profile's ADC file from the temp folder, passes the settings
                // to the matching Init method, then loads the FIR file; any other profile type
                // configures nothing.
                switch (returnProfile.ProfileType)
                {
                    case TaliseProfileData.ProfileTypes.Rx:
                        string adcFileName = Path.Combine(tempPath, returnProfile.AdcProfileFileName);
                        ushort[] rxAdcProfile;
                        ushort[] notUsed;
                        short[] notUsed2;
                        // Rx reads only the first line of the ADC file, and the two extra outputs
                        // come back empty and are not passed on.
                        readAdcProfileFile(adcFileName, false, out rxAdcProfile, out notUsed, out notUsed2);
                        InitRxProfiles(1, ref firDecimation, ref dec5Int5, ref hb1Decimation, ref iqRate_kHz, ref rfBw_Hz,
                            ref baseBandFilter3dB_kHz, ref rxAdcProfile, ref rxDdccMode);
                        InitFirFilters(1, FilterName.Rx, Path.Combine(tempPath, returnProfile.FirFilterFileName));
                        break;
                    case TaliseProfileData.ProfileTypes.Tx:
                        string adcFileName_Tx = Path.Combine(tempPath, returnProfile.AdcProfileFileName);
                        ushort[] rxAdcProfile_Tx;
                        ushort[] notUsed_Tx;
                        short[] notUsed2_Tx;
                        // Tx reads its ADC file the same way as Rx, and that first-line profile
                        // becomes the final argument of InitTxProfiles.
                        readAdcProfileFile(adcFileName_Tx, false, out rxAdcProfile_Tx, out notUsed_Tx, out notUsed2_Tx);
                        InitTxProfiles(1, ref adcDacDiv, ref firDecimation, ref hb1Decimation, ref hb2Interpolation, ref hb3Interpolation, ref dec5Int5,
                            ref iqRate_kHz, ref primarySigBw_Hz, ref rfBw_Hz, ref txDacFilter3dB_kHz, ref baseBandFilter3dB_kHz, ref rxAdcProfile_Tx);
                        InitFirFilters(1, FilterName.Tx, Path.Combine(tempPath, returnProfile.FirFilterFileName));
                        break;
                    case TaliseProfileData.ProfileTypes.ORx:
                        string adcFileName_Orx = Path.Combine(tempPath, returnProfile.AdcProfileFileName);
                        ushort[] orxPrimaryAdcProfile;
                        ushort[] orxBandpassAdcProfile;
                        short[] orxMergeFilter;
                        // Whether the second and third lines are read depends on
                        // AdcStitchingEnabled as the profile parse left it. When it is false, the
                        // bandpass profile and merge filter are empty arrays.
                        readAdcProfileFile(adcFileName_Orx, returnProfile.AdcStitchingEnabled, out orxPrimaryAdcProfile, out orxBandpassAdcProfile, out orxMergeFilter);

                        // Above 200 MHz RF bandwidth the flag is recomputed from the merge filter.
                        // A nonzero coefficient sum sets it true: {4, -1, 0, ...} sums to 3, while
                        // {2, -2, 0, ...} sums to 0 and clears it, and an empty filter also gives
                        // 0. The arrays were already read, so only the returned profile's flag
                        // changes.
                        if (returnProfile.RfBw_Hz > 200E06)
                        {
                            int sum = 0;
                            for (int i = 0; i < orxMergeFilter.Length; i++)
                            {
                                sum = sum + orxMergeFilter[i];
                            }
                            returnProfile.AdcStitchingEnabled = sum == 0 ? false : true;
                        }

                        // The bandpass profile and merge filter go to InitObsProfiles exactly as
                        // read, which means empty arrays when stitching was off.
                        InitObsProfiles(1, ref firDecimation, ref dec5Int5, ref hb1Decimation, ref iqRate_kHz, ref rfBw_Hz,
                            ref baseBandFilter3dB_kHz, ref orxPrimaryAdcProfile, ref orxBandpassAdcProfile, ref orxDdccMode, ref orxMergeFilter);
                        InitFirFilters(1, FilterName.ORx, Path.Combine(tempPath, returnProfile.FirFilterFileName));
                        break;
                }
            }
            else
            {
                throw new FileNotFoundException("File does not exist");
            }

            return returnProfile;
        }

        /// <summary>
        /// Reads the custom NCO parameters from the provided custom profile XML file
        /// </summary>
        /// <param name="profileFileName">String name</param>
        /// <param name="bandAInputBW_kHz">Int kHz</param>
        /// <param name="bandAInputCenterFreq_kHz">Int kHz</param>
        /// <param name="bandANco1Freq_kHz">Int kHz</param>
        /// <param name="bandANco2Freq_kHz">Int kHz</param>
        /// <param name="bandBInputBW_kHz">Int kHz</param>
        /// <param name="bandBInputCenterFreq_kHz">Int kHz</param>
        /// <param name="bandBNco1Freq_kHz">Int kHz</param>
        /// <param name="bandBNco2Freq_kHz">Int kHz</param>
        public void readCustomNCO(string profileFileName, ref UInt32 bandAInputBW_kHz, ref Int32 bandAInputCenterFreq_kHz, ref Int32 bandANco1Freq_kHz, ref Int32 bandANco2Freq_kHz,
            ref UInt32 bandBInputBW_kHz, ref Int32 bandBInputCenterFreq_kHz, ref Int32 bandBNco1Freq_kHz, ref Int32 bandBNco2Freq_kHz
            )
        {
            // Throws FileNotFoundException when the file is missing; when no NCO block is found,
            // the ref arguments keep the caller's values.
            if (File.Exists(profileFileName))
            {
                using (StreamReader r = new StreamReader(profileFileName))
                {
                    string line;

                    // The first line is read and discarded without checking it is a profile
                    // header. Every later <rxNcoShifterCfg> line starts a block, and a later block
                    // overwrites values from an earlier one.
                    line = r.ReadLine();
                    while ((line = r.ReadLine()) != null)
                    {
                        if (line.Contains("<rxNcoShifterCfg>"))
                        {
                            // The eight values come from the next eight lines in this fixed order,
                            // with no check of which tag each line holds. A line with a different
                            // tag leaves text that fails to convert, so that value becomes 0.
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandAInputBandWidth_kHz=", ref bandAInputBW_kHz);
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandAInputCenterFreq_kHz=", ref bandAInputCenterFreq_kHz);
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandANco1Freq_kHz=", ref bandANco1Freq_kHz);
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandANco2Freq_kHz=", ref bandANco2Freq_kHz);
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandBInputBandWidth_kHz=", ref bandBInputBW_kHz);
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandBInputCenterFreq_kHz=", ref bandBInputCenterFreq_kHz);
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandBNco1Freq_kHz=", ref bandBNco1Freq_kHz);
                            line = r.ReadLine();
                            parseNcoStructure(line, "<bandBNco2Freq_kHz=", ref bandBNco2Freq_kHz);
                        }


                    }
                    //Close out the input reader
                }

            }
            else
            {
                throw new FileNotFoundException("File does not exist");
            }
        }

        /// <summary>
        /// Reads the Device type and active RX/TX paths from the provided custom profile XML file
        /// </summary>
        /// <param name="profileFileName">String name</param>
        /// <returns>Device Name type</returns>
        public TaliseProfileData.DeviceInfo readDeviceNChannelsInfo(string profileFileName)
        {
            TaliseProfileData.DeviceInfo returnDeviceInfo;

            if (File.Exists(profileFileName))
            {
                try
                {
                    // Any channel tag absent from the file leaves the matching member of
                    // returnDeviceInfo at its initial value.
                    returnDeviceInfo = new TaliseProfileData.DeviceInfo();

                    using (StreamReader r = new StreamReader(profileFileName))
                    {
                        string line;

                        // The first line is skipped unchecked, as in readCustomNCO.
                        line = r.ReadLine();
                        while ((line = r.ReadLine()) != null)
                        {
                            // A channel setting is only picked up from the line directly after its
                            // section's name line; the same tag anywhere else is ignored.
                            if (line.Contains("<rx name="))
                            {
                                line = r.ReadLine();
                                if (line.Contains("<rxChannels="))
                                {
                                    // The tag prefix and '>' are removed and the rest is trimmed,
                                    // so "<rxChannels=Rx1Rx2>" gives "Rx1Rx2", which
                                    // Enums.ToDLLEnum converts to the RxChannel value.
                                    string attribute = System.Text.RegularExpressions.Regex.Replace(line, "<rxChannels=", "");
                                    attribute = System.Text.RegularExpressions.Regex.Replace(attribute, ">", "");
                                    attribute = attribute.Trim();
                                    returnDeviceInfo.RxChannel = Enums.ToDLLEnum<Talise.RxChannel>(attribute);
                                }
                            }
                            else if (line.Contains("<tx name="))
                            {
                                line = r.ReadLine();
                                if (line.Contains("<txChannels="))
                                {
                                    string attribute = System.Text.RegularExpressions.Regex.Replace(line, "<txChannels=", "");
                                    attribute = System.Text.RegularExpressions.Regex.Replace(attribute, ">", "");
                                    attribute = attribute.Trim();
                                    returnDeviceInfo.TxChannel = Enums.ToDLLEnum<Talise.TxChannel>(attribute);
                                }
                            }
                            else if (line.Contains("<obsRx name="))
                            {
                                line = r.ReadLine();
                                if (line.Contains("<obsRxChannelsEnable="))
                                {
                                    string attribute = System.Text.RegularExpressions.Regex.Replace(line, "<obsRxChannelsEnable=", "");
                                    attribute = System.Text.RegularExpressions.Regex.Replace(attribute, ">", "");
                                    attribute = attribute.Trim();
                                    returnDeviceInfo.ObsRxChannelMask = Enums.ToDLLEnum<Talise.ObsRxChannel>(attribute);
                                }
                            }
                        }
                        //Close out the input reader
                    }

                    // The device type depends only on the Rx and ObsRx settings; the Tx channel
                    // plays no part. Rx1 with ObsRx1 or ObsRx1Rx2 gives Tx_Only_9378_2, Rx1Rx2
                    // with ObsRxOff gives Rx_Only_9378_1, Rx1Rx2 with ObsRx1 or ObsRx1Rx2 gives
                    // TDD_9379, and every other pairing gives UNKNOWN_DEVICE.
                    if ((returnDeviceInfo.RxChannel == Talise.RxChannel.Rx1) && ((returnDeviceInfo.ObsRxChannelMask == Talise.ObsRxChannel.ObsRx1Rx2) || (returnDeviceInfo.ObsRxChannelMask == Talise.ObsRxChannel.ObsRx1)))
                    {
                        returnDeviceInfo.deviceName = TaliseProfileData.DeviceID.Tx_Only_9378_2;
                    }
                    else if ((returnDeviceInfo.RxChannel == Talise.RxChannel.Rx1Rx2) && (returnDeviceInfo.ObsRxChannelMask == Talise.ObsRxChannel.ObsRxOff))
                    {
                        returnDeviceInfo.deviceName = TaliseProfileData.DeviceID.Rx_Only_9378_1;
                    }
                    else if ((returnDeviceInfo.RxChannel == Talise.RxChannel.Rx1Rx2) && ((returnDeviceInfo.ObsRxChannelMask == Talise.ObsRxChannel.ObsRx1Rx2) || (returnDeviceInfo.ObsRxChannelMask == Talise.ObsRxChannel.ObsRx1)))
                    {
                        returnDeviceInfo.deviceName = TaliseProfileData.DeviceID.TDD_9379;
                    }
                    else
                    {
                        returnDeviceInfo.deviceName = TaliseProfileData.DeviceID.UNKNOWN_DEVICE;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading, converting or classifying is rethrown as
                    // FormatException carrying the original message text.
                    throw new FormatException("Error Parsing custom profile channel information with error:" + ex.Message);
                }
            }
            else
            {
                throw new FileNotFoundException("File does not exist");
            }

            return returnDeviceInfo;
        }

        /// <summary>
        /// Removes the given tag prefix and every '&gt;' from the line, then converts the trimmed
        /// rest as a decimal number. Any conversion failure sets result to 0, and so does a
        /// negative value here: "&lt;bandAInputBandWidth_kHz=20000&gt;" gives 20000, while "-5"
        /// gives 0.
        /// </summary>
        public void parseNcoStructure(string line, string comparison, ref UInt32 result)
        {
            string attribute;
            attribute = line.Replace(comparison, "");
            attribute = attribute.Replace(">", "");
            try
            {
                result = Convert.ToUInt32(attribute.Trim());
            }
            catch
            {
                result = 0;
            }
        }

        /// <summary>
        /// Signed form of the same parse, so "&lt;bandANco1Freq_kHz=-1500&gt;" gives -1500; text
        /// that does not convert sets result to 0.
        /// </summary>
        public void parseNcoStructure(string line, string comparison, ref Int32 result)
        {
            string attribute;
            attribute = line.Replace(comparison, "");
            attribute = attribute.Replace(">", "");
            try
            {
                result = Convert.ToInt32(attribute.Trim());
            }
            catch
            {
                result = 0;
            }
        }

        /// <summary>
        /// Loads a profile from the profile lookup table in the resource folder
        /// </summary>
        /// <param name="resourceFolderPath">path to the "resource" folder </param>
        /// <param name="profile">string of profile lut string associated with the profile formatted as Channel.tx</param>
        /// <param name="clearProfiles">Determines weather or not the profiles need to be cleared or not</param>
        /// <param name="deviceClock_kHz">deviceClock_kHz used a reference for the base clocks</param>
        /// <returns>TaliseProfileData with all information inside or FileNotFound exception</returns>
        public TaliseProfileData LoadProfile(string resourceFolderPath, string profile, bool clearProfiles, UInt32 deviceClock_kHz)
        {
            // The lookup table is profileLUT.txt in the resource folder, and ADC profiles and FIR
            // files come from its ADCProfiles and DigitalFilters subfolders rather than from the
            // user temp folder.
            string path = Path.Combine(resourceFolderPath, "profileLUT.txt");
            string tempPath = resourceFolderPath;

            byte adcDacDiv = 1;
            byte hb2Interpolation = 0;
            byte hb3Interpolation = 0;
            UInt32 primarySigBw_Hz = 0;
            UInt32 txDacFilter3dB_kHz = 0;

            Talise.RxDdcMode rxDdccMode = Talise.RxDdcMode.RxDdcBypass;
            Talise.OrxDdcMode orxDdccMode = Talise.OrxDdcMode.OrxDdcDisabled;

            TaliseProfileData profileData = null;

            //Validate LUT file exists
            if (File.Exists(path))
            {
                //Load in the profile
                foreach (string line in File.ReadAllLines(path))
                {
                    // A line matches when, after trimming, it contains the profile string followed
                    // by a tab. Scanning continues to the end, so the last matching line is the
                    // one handed to the TaliseProfileData constructor.
                    if (line.Trim().Contains(profile + "\t"))
                    {
                        profileData = new TaliseProfileData(line);
                    }
                }

                // No matching line raises ArgumentException before any device call is made.
                if (profileData == null)
                {
                    throw new ArgumentException("The profile requested was not found in the profileLUT.txt file. Check the spelling of the profile parameter string.");
                }

                //Get Common Profile settings
                byte firDecimation = profileData.FirDecimation;
                byte dec5Int5 = profileData.Dec5Int5;
                byte hb1Decimation = profileData.Hb1Decimation;
                UInt32 iqRate_kHz = profileData.IqRate_kHz;
                UInt32 rfBw_Hz = profileData.RfBw_Hz;
                UInt32 baseBandFilter3dB_kHz = profileData.BaseBandFilter3dB_kHz;
                UInt32 deviceDataRate_kHz = profileData.ClkPllFrequency_kHz;
                Talise.HsDiv hsDiv = profileData.ClkPllHsDiv;

                //Get Tx Specific profile settings
                if (profileData.ProfileType == TaliseProfileData.ProfileTypes.Tx)
                {
                    adcDacDiv = profileData.AdcDacDiv;
                    hb2Interpolation = profileData.Hb2Interpolation;
                    hb3Interpolation = profileData.Hb3Interpolation;
                    primarySigBw_Hz = profileData.PrimarySigBw_Hz;
                    txDacFilter3dB_kHz = profileData.TxDacFilter3dB_kHz;
                }

                //Get RX or ORX DDC modes
                if (profileData.ProfileType == TaliseProfileData.ProfileTypes.Rx)
                {
                    rxDdccMode = (Talise.RxDdcMode)profileData.DdcMode;
                }

                if (profileData.ProfileType == TaliseProfileData.ProfileTypes.ORx)
                {
                    orxDdccMode = (Talise.OrxDdcMode)profileData.DdcMode;
                }

                //Clear profiles if the user desires
                if (clearProfiles)
                {
                    InitClearProfiles();
                    // Here the device clock is the caller's deviceClock_kHz, while the data rate,
                    // VCO divider and HS divider all come from the table line.
                    InitClocks(deviceClock_kHz, deviceDataRate_kHz, profileData.ClkPllVcoDiv, hsDiv);
                }

                // tempPath is simply the resource folder here, so an ADC file name "a.txt"
                // resolves to resourceFolderPath/ADCProfiles/a.txt.
                string filterDir = Path.Combine(tempPath, "DigitalFilters");
                string adcProfilesDir = Path.Combine(tempPath, "ADCProfiles");

                switch (profileData.ProfileType)
                {
                    case TaliseProfileData.ProfileTypes.Rx:

                        string adcFileName = Path.Combine(adcProfilesDir, profileData.AdcProfileFileName);
                        ushort[] rxAdcProfile;
                        ushort[] notUsed;
                        short[] notUsed2;
                        readAdcProfileFile(adcFileName, false, out rxAdcProfile, out notUsed, out notUsed2);

                        InitRxProfiles(1, ref firDecimation, ref dec5Int5, ref hb1Decimation, ref iqRate_kHz, ref rfBw_Hz,
                            ref baseBandFilter3dB_kHz, ref rxAdcProfile, ref rxDdccMode);
                        InitFirFilters(1, FilterName.Rx, Path.Combine(filterDir, profileData.FirFilterFileName));
                        break;
                    case TaliseProfileData.ProfileTypes.Tx:
                        string adcFileName_Tx = Path.Combine(adcProfilesDir, profileData.AdcProfileFileName);
                        ushort[] txAdcProfile;
                        ushort[] notUsed_Tx;
                        short[] notUsed2_Tx;
                        readAdcProfileFile(adcFileName_Tx, false, out txAdcProfile, out notUsed_Tx, out notUsed2_Tx);

                        InitTxProfiles(1, ref adcDacDiv, ref firDecimation, ref hb1Decimation, ref hb2Interpolation, ref hb3Interpolation, ref dec5Int5,
                            ref iqRate_kHz, ref primarySigBw_Hz, ref rfBw_Hz, ref txDacFilter3dB_kHz, ref baseBandFilter3dB_kHz, ref txAdcProfile);
                        InitFirFilters(1, FilterName.Tx, Path.Combine(filterDir, profileData.FirFilterFileName));
                        break;
                    case TaliseProfileData.ProfileTypes.ORx:
                        string adcFileName_Orx = Path.Combine(adcProfilesDir, profileData.AdcProfileFileName);
                        ushort[] orxPrimaryAdcProfile;
                        ushort[] orxBandpassAdcProfile;
                        short[] orxMergeFilter;
                        // ORx reads the bandpass profile and merge filter lines only when the
                        // table entry has stitching enabled.
                        readAdcProfileFile(adcFileName_Orx, profileData.AdcStitchingEnabled, out orxPrimaryAdcProfile, out orxBandpassAdcProfile, out orxMergeFilter);

                        // Same 200 MHz recheck of the stitching flag as in the file-based
                        // overload; only the returned profile's flag changes.
                        if (profileData.RfBw_Hz > 200E06)
                        {
                            int sum = 0;
                            for (int i = 0; i < orxMergeFilter.Length; i++)
                            {
                                sum = sum + orxMergeFilter[i];
                            }
                            profileData.AdcStitchingEnabled = sum == 0 ? false : true;
                        }

                        InitObsProfiles(1, ref firDecimation, ref dec5Int5, ref hb1Decimation, ref iqRate_kHz, ref rfBw_Hz,
                            ref baseBandFilter3dB_kHz, ref orxPrimaryAdcProfile, ref orxBandpassAdcProfile, ref orxDdccMode, ref orxMergeFilter);
                        InitFirFilters(1, FilterName.ORx, Path.Combine(filterDir, profileData.FirFilterFileName));
                        break;
                }

                return profileData;
            }
            else
            {
                throw new FileNotFoundException("File does not exist");
            }
        }

        private void readAdcProfileFile(string absolutePath, bool hasAdcStitchingProfile, out ushort[] adcProfile, out ushort[] orxBandpassAdcProfile, out short[] orxMergeFilter)
        {
            // Every output is assigned before any check, so each path leaves them defined: a
            // 42-entry ADC profile, plus bandpass and merge arrays that stay empty unless
            // stitching data is read.
            adcProfile = new ushort[42];
            orxBandpassAdcProfile = new ushort[0];
            orxMergeFilter = new short[0];
            if (File.Exists(absolutePath))
            {


                // The whole file is read at once; lines beyond the ones needed are ignored.
                string[] allLines = File.ReadAllLines(absolutePath);

                if (allLines.Length >= 1)
                {
                    string[] lineArray = allLines[0].Split('\t');
                    if (lineArray.Length != 42)
                    {
                        throw new InvalidNumArgsException("Rx ADC Profile file is not formatted correctly. Must have 42 elements tab delimited on first line");
                    }
                    for (int i = 0; i < lineArray.Length; i++)
                    {
                        adcProfile[i] = (ushort.Parse(lineArray[i].Trim()));
                    }
                }
                else
                {
                    // An empty file ends here with FormatException.
                    throw new FormatException("Rx ADC Profile file is not formatted correctly. Must have 42 elements tab delimited on first line");
                }

                if (hasAdcStitchingProfile == true)
                {
                    if (allLines.Length >= 2)
                    {
                        orxBandpassAdcProfile = new ushort[42];

                        string[] lineArray = allLines[1].Split('\t');
                        if (lineArray.Length != 42)
                        {
                            throw new InvalidNumArgsException("ORx ADC Stitching Profile file is not formatted correctly. Must have 42 elements tab delimited on first and second lines");
                        }
                        for (int i = 0; i < lineArray.Length; i++)
                        {
                            orxBandpassAdcProfile[i] = (ushort.Parse(lineArray[i].Trim()));
                        }
                    }
                    else
                    {
                        throw new FormatException("ORx ADC Stitching Profile file is not formatted correctly. Must have 42 elements tab delimited on first and second lines");
                    }

                    if (allLines.Length >= 3)
                    {
                        orxMergeFilter = new short[12];

                        string[] lineArray = allLines[2].Split('\t');
                        if (lineArray.Length != 12)
                        {
                            throw new InvalidNumArgsException("ORx merge filter Profile file is not formatted correctly. Must have 42 elements tab delimited on first and second lines, and 12 elements on third line");
                        }
                        // Merge coefficients must fit a signed 16-bit value, -32768 to 32767, and
                        // any parse failure is reported as ArgumentOutOfRangeException naming the
                        // file.
                        try
                        {
                            for (int i = 0; i < lineArray.Length; i++)
                            {
                                orxMergeFilter[i] = (short.Parse(lineArray[i].Trim()));
                            }
                        }
                        catch
                        {
                            throw new ArgumentOutOfRangeException("Unable to parse ORx merge filter: " + absolutePath + ". Verify filter coefs are less than 32767");
                        }
                    }
                    else
                    {
                        throw new FormatException("ORx Merge filter Profile file is not formatted correctly. Must have 42 elements tab delimited on first and second lines, and 12 elements on third line");
                    }
                }
            }
            else
            {
                // A missing ADC file raises ArgumentException here, whereas the profile loaders
                // use FileNotFoundException for their own input files.
                throw new ArgumentException("Provided ADC profile filename does not exist: " + absolutePath.ToString());
            }
        }
    }
}
