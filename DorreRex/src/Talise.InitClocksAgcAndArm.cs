/*
 * Wraps the transceiver's setup calls as text commands sent through hw to a command server, and
 * checks each reply. Most public methods share one gate. Unless dllScriptAction is ExecuteOnly,
 * the call is first recorded with Logging.LogApi, and in LogOnly mode the method returns right
 * after logging without touching hardware. Otherwise a missing connection raises
 * InvalidOperationException. Most setters take an rw byte: 1 writes the given values, and 0 sends
 * placeholder zeros and parses the reply back into the ref arguments. Bulk transfers run under
 * hw.ExchangeLock as a command query, then a raw binary write or read, then a final text read that
 * must equal Ack, with every reply kept in the shared resp field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DorreRex
{
    public sealed partial class Talise
    {
        /// <summary>
        /// Convenience entry that derives K_in from the lane mask and the converter parameters,
        /// then forwards everything to the ref-based overload with a leading 1, so it always issues
        /// a write. K_in = (Np * M * S) / (8 * lanes) using integer division, cast to byte, which
        /// keeps only the low 8 bits. For example, Np=16, M=4, S=1 with lane mask 0x3 (2 lanes)
        /// gives 64 / 16 = 4.
        /// </summary>
        public void InitJesd204bFramer(FramerSelect framerSelect, byte bankId, byte deviceId, byte laneId, byte M, byte K, byte S, byte Np, byte scramble,
            byte externalSysref, byte serializerLanesEnabled, byte serializerLaneCrossbar, byte lmfcOffset, byte newSysrefOnRelink, byte syncbInSelect,
            byte overSample, byte syncbInLvdsMode, byte syncbInLvdsPnInvert, byte enableManualLaneXbar)
        {
            byte K_in = 1;
            byte lanes = 0;
            /* Convert boolean lane settings to lane count */
            int serializerLanesEnabled_Int = serializerLanesEnabled;
            // Only bits 0 to 3 of serializerLanesEnabled are counted, and higher bits are ignored.
            // Since >> binds tighter than &, the test reads bit i. A mask of 0x05 counts 2 lanes,
            // and 0xFF counts 4.
            for (int i = 0; i < 4; i++)
            {
                if ((serializerLanesEnabled_Int >> i & 1) > 0)
                {
                    lanes++;
                }
            }

            // With no lane bits set the division is skipped, so K_in keeps its starting value of 1
            // instead of dividing by zero.
            if (lanes > 0)
                K_in = (byte)((Np * M * S) / (8 * lanes));

            /* Pass to normal function */
            InitJesd204bFramer(1, framerSelect, ref bankId, ref deviceId, ref laneId, ref M, ref K, ref K_in, ref Np, ref scramble,
                ref externalSysref, ref serializerLanesEnabled, ref serializerLaneCrossbar, ref lmfcOffset, ref newSysrefOnRelink,
                ref syncbInSelect, ref overSample, ref syncbInLvdsMode, ref syncbInLvdsPnInvert, ref enableManualLaneXbar);
        }

        /// <summary>
        /// Writes (rw=1) or reads (rw=0) the SYSREF input LVDS mode and polarity-invert flag as two
        /// comma-separated values. A write must get exactly Ack back. A read fills both ref bytes
        /// from the first two reply fields.
        /// </summary>
        public void InitSysrefConfiguration(byte rw,
            ref byte sysrefLvdsMode, ref byte sysrefLvdsPnInvert)
        {
            // Outside ExecuteOnly the call is logged first. LogOnly stops here, so the ref
            // arguments come back unchanged and nothing reaches the hardware.
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {  
                Logging.LogApi("Link.Talise.InitSysrefConfiguration", rw, sysrefLvdsMode, sysrefLvdsPnInvert);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }
                    
            if( hw.Connected)
            {
                // Unlike the other read paths here, a read also sends the caller's current values
                // rather than zero placeholders.
                resp = hw.Query("runapifunction TALISE_init_sysrefConfiguration," + rw.ToString() + "," + 
                                sysrefLvdsMode.ToString() + "," + 
                                sysrefLvdsPnInvert.ToString());
                // A reply containing "ERROR" is rejected before the rw checks, for reads and
                // writes alike, and is thrown without a LogError entry.
                if (resp.Contains("ERROR"))
                    throw new InvalidRespException("Error parsing response from cmd_server: " + resp);
                if(rw==1)
                {
                    if( resp != Ack )   
                    {
                        string msg = "Error loading SysRef settings to cmd_server: " + resp;
                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new InvalidRespException("Error loading SysRef settings to cmd_server: " + resp);
                    }
                }
                // On read, each comma-separated field of the server reply is parsed with byte.Parse,
                // so a field that is not a number from 0 to 255 throws FormatException or OverflowException.
                if(rw==0)
                {
                    string[] vals1 = resp.Split(',');
                    sysrefLvdsMode = byte.Parse(vals1[0]);   
                    sysrefLvdsPnInvert = byte.Parse(vals1[1]);    
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Exchanges the SPI settings object in its string form. On write, the reply must be
        /// exactly Ack. On read, the reply text is handed to spiSettings.FromString to load it back
        /// into the settings.
        /// </summary>
        public void InitSpiSettings(byte rw, ref TaliseSpiSettings spiSettings)
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitSpiSettings", rw, "TaliseSpiSettings." + spiSettings);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if(hw.Connected)
            {
                // The settings' string form is sent for reads too, so the read command always
                // carries the caller's current values.
                resp = hw.Query("runapifunction TALISE_init_spiSettings," + rw.ToString() + "," + spiSettings.ToString());
                if (resp.Contains("ERROR"))
                {
                    string msg = "Error parsing response from cmd_server: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
                if(rw==1)
                {
                    if( resp != Ack )   
                    {
                        string msg = "Error loading SPI settings to cmd_server: " + resp;

                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new InvalidRespException(msg);
                    }
                }
                if(rw==0)
                {
                    spiSettings.FromString(resp);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Tells the server to clear loaded profiles. Only after an exact Ack does it reset the
        /// cached Rx and ORx capture state held on this object. If the reply differs, an
        /// InvalidRespException is thrown and the cached fields keep their old values.
        /// </summary>
        public void InitClearProfiles()
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitClearProfiles");
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if(hw.Connected)
            {
                resp = hw.Query("runapifunction init_clearProfiles" );
                if (resp != Ack)
                {
                    string msg = "ERROR during init Clear profiles: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                // Reset all Radio settings that were made valid by profiles
                this.RxCaptureSettingsValid = false;
                this.OrxCaptureSettingsValid = false;
                this.RxOutputRate_kHz = 0;
                this.RxNprime = 16;
                this.OrxOutputRate_kHz = 0;
                this.OrxNprime = 16;
                this.RxChannelsConfigured = RxChannel.RxOff;
                this.OrxChannelsConfigured = ObsRxChannel.ObsRxOff;
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Asks the server to verify the loaded profiles. Anything other than an exact Ack becomes
        /// an InvalidRespException carrying the reply text. No local state changes.
        /// </summary>
        public void VerifyProfiles()
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.VerifyProfiles");
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if(hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_verifyProfiles" );
                if (resp != Ack)
                {
                    string msg = "ERROR during Verify profiles: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Reads or sets whether the RF PLL uses an external LO. Any rw above 0 is treated as a
        /// write and sends "1,enable", while only rw 0 parses a reply. A write is accepted on any
        /// reply without "ERROR" rather than requiring Ack. A read parses the whole reply as one
        /// byte, so a reply that is not a single number from 0 to 255 throws from byte.Parse.
        /// </summary>
        public void InitRfPllUseExternalLo(byte rw, ref byte enable)
        {
            string vals = "0,0";
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitRfPllUseExternalLo", rw, enable);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if(hw.Connected)
            {
                // Only a write builds a real payload; a read keeps the "0,0" placeholder set
                // above.
                if (rw > 0)
                    vals = "1," + enable;

                resp = hw.Query("runapifunction TALISE_init_rfPllUseExternalLo," + vals  );

                if (resp.Contains("ERROR"))
                {
                    string msg = "ERROR during InitRfPllUseExternalLo: " + resp;

                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                if (rw == 0)
                {
                        enable = byte.Parse(resp);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        /// <summary>
        /// Same read/write pattern for the RF PLL phase-sync mode. On write the enum is sent as its
        /// uint value, and a read casts the parsed uint back to RfPllMcs. The cast does not check
        /// that the number is a defined RfPllMcs member.
        /// </summary>
        public void InitRfPllEnablePhaseSync(byte rw, ref RfPllMcs rfPllPhaseSyncMode)
        {
            string vals = "0,0";
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitRfPllEnablePhaseSync", 1, "Talise.RfPllMcs." + rfPllPhaseSyncMode);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if(hw.Connected)
            {
                if (rw > 0)
                    vals = "1," + (uint)rfPllPhaseSyncMode;

                resp = hw.Query("runapifunction TALISE_initRfPllEnablePhaseSync," + vals  );

                if (resp.Contains("ERROR"))
                {
                    string msg = "ERROR during TALISE_initRfPllEnablePhaseSync: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                if(rw==0)
                {
                    rfPllPhaseSyncMode = (RfPllMcs)uint.Parse(resp);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Write-only shortcut that passes its arguments by reference to the full overload with
        /// rw=1, so ClkPllVcoDiv must be 2 or an ArgumentException results. Because the parameters
        /// are local copies, nothing the overload assigns reaches the caller.
        /// </summary>
        public void InitClocks(uint deviceClock_kHz, uint clkPllVcoFrequency_kHz, byte ClkPllVcoDiv, HsDiv clkPllHsDiv)
        {
            InitClocks( 1, ref deviceClock_kHz, ref clkPllVcoFrequency_kHz, ref ClkPllVcoDiv, ref clkPllHsDiv);
        }

        //rw = 0 read  rw=1 write
        public void InitClocks( byte rw,
            ref uint deviceClock_kHz, ref uint clkPllVcoFrequency_kHz, ref  byte ClkPllVcoDiv, ref HsDiv clkPllHsDiv)
        {
            // The read request is "0,0,0,0,0". On write (any rw above 0) the divider is checked
            // and the five fields become, for example, "1,245760,9830400,2,<HsDiv value>" for a
            // 245760 kHz device clock and a 9830400 kHz VCO. The divider check runs only when
            // hardware is connected and not in LogOnly mode, so a logged-only call never rejects a
            // bad divider.
            string vals = "0,0,0,0,0";
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitClocks", rw, deviceClock_kHz, clkPllVcoFrequency_kHz, ClkPllVcoDiv, "Talise.HsDiv." + clkPllHsDiv);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if(hw.Connected)
            {
                if (rw > 0)
                {
                    if (ClkPllVcoDiv != 2)
                    {
                        string msg = "Clock PLL VCO Divider should always be 2";
                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new ArgumentException(msg);
                    }

                    vals = "1," + deviceClock_kHz.ToString() + "," + clkPllVcoFrequency_kHz.ToString() + "," +
                        ClkPllVcoDiv + "," + (uint)clkPllHsDiv;
                }
                // For a read, the placeholder zeros are sent and the caller's values play no part
                // in the command.
                resp = hw.Query("runapifunction TALISE_init_clocks," + vals  );

                if (resp.Contains("ERROR"))
                {
                    string msg = "InitClocks : Error from cmd_server : " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                if(rw==1)
                {
                    if( resp != Ack)
                    {
                        string msg = "InitClocks : Error writing configuration : " + resp;
                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new InvalidRespException(msg);
                    }
                }
                if(rw==0)
                {
                    // Every field is parsed as uint before indexing, so a non-numeric field throws
                    // FormatException, fields past the fourth are parsed but ignored, and fewer
                    // than four throw on indexing. The divider and HsDiv are narrowed by cast
                    // without range checks: a returned 258 becomes divider 2.
                    List<uint> retVals = (resp.Split(',')).Select(n => uint.Parse(n)).ToList();
                    deviceClock_kHz = retVals[0];
                    clkPllVcoFrequency_kHz = retVals[1];
                    ClkPllVcoDiv = (byte)retVals[2];
                    clkPllHsDiv = (HsDiv)retVals[3];
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Reads or writes five JESD204B serializer/deserializer settings. Only rw exactly 1 builds
        /// a write string. Any other rw sends six zeros, and only rw 0 parses the reply. A write
        /// succeeds on any reply without "ERROR".
        /// </summary>
        public void InitJesd204bSerDes(byte rw, ref byte serAmplitude,
            ref byte serPreEmphasis, ref byte serInvertLanePolarity,
            ref byte desInvertLanePolarity, ref byte desEqSetting)
        {
            if(dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitJesd204bSerDes", rw, serAmplitude, serPreEmphasis, serInvertLanePolarity,
                    desInvertLanePolarity, desEqSetting);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }
            
            if(hw.Connected)
            {
                string vals = "0,0,0,0,0,0";
                if( rw == 1)
                {
                    vals = rw.ToString() + "," +
                    serAmplitude.ToString() + "," +
                    serPreEmphasis.ToString() + "," +
                    (serInvertLanePolarity).ToString() + "," +
                    (desInvertLanePolarity).ToString() + "," +
                    desEqSetting.ToString();
                }
                resp = hw.Query("runapifunction TALISE_init_jesd204SerDes," + vals  );
                if (resp.Contains("ERROR"))
                {
                    string msg = "TALISE_init_jesd204SerDes threw error " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                if( rw == 0)
                {
                    // All fields are parsed as bytes before the count is checked, so a non-numeric
                    // field throws FormatException ahead of the InvalidNumArgsException for a
                    // wrong field count. Exactly five values are required, assigned in the same
                    // order they are sent.
                    List<byte> retVals = (resp.Split(',')).Select(n => byte.Parse(n)).ToList();

                    if (retVals.Count() != 5)
                    {
                        string msg = "Error parsing TALISE_init_jesd204SerDes response";
                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new InvalidNumArgsException(msg);
                    }

                    serAmplitude = retVals[0];
                    serPreEmphasis = retVals[1];
                    serInvertLanePolarity = retVals[2];
                    desInvertLanePolarity = retVals[3];
                    desEqSetting = retVals[4];
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Same read/write pattern for the Rx NCO shift setup of two bands, A and B. Each band has
        /// an input bandwidth, an input center frequency and two NCO frequencies, all in kHz.
        /// Bandwidths are unsigned, while center and NCO frequencies are signed ints, so negative
        /// values travel through the text format and parse back with int.Parse.
        /// </summary>
        public void InitRxNcoShiftCfg(byte rw,
            ref uint bandAInputBandwidth_kHz, ref int bandAInputCenterFreq_kHz,
            ref int bandANco1Freq_kHz, ref int bandANco2Freq_kHz,
            ref uint bandBInputBandwidth_kHz, ref int bandBInputCenterFreq_kHz,
            ref int bandBNco1Freq_kHz, ref int bandBNco2Freq_kHz)
        {
            if(dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitRxNcoShiftCfg", rw, bandAInputBandwidth_kHz, bandAInputCenterFreq_kHz,
                                bandANco1Freq_kHz, bandANco2Freq_kHz, bandBInputBandwidth_kHz, 
                                bandBInputCenterFreq_kHz, bandBNco1Freq_kHz, bandBNco2Freq_kHz);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }
            
            if(hw.Connected)
            {
                string vals = "0,0,0,0,0,0,0,0,0";
                if( rw == 1)
                {
                    vals = rw.ToString() + "," +
                    bandAInputBandwidth_kHz.ToString() + "," +
                    bandAInputCenterFreq_kHz.ToString() + "," +
                    bandANco1Freq_kHz.ToString() + "," +
                    bandANco2Freq_kHz.ToString() + "," +
                    bandBInputBandwidth_kHz.ToString() + "," +
                    bandBInputCenterFreq_kHz.ToString() + "," +
                    bandBNco1Freq_kHz.ToString() + "," +
                    bandBNco2Freq_kHz.ToString();
                }
                resp = hw.Query("runapifunction TALISE_initRxNcoShiftCfg," + vals  );
                if (resp.Contains("ERROR"))
                {
                    string msg = "TALISE_initRxNcoShiftCfg threw error " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                if( rw == 0)
                {
                    // Here the field count is checked before any parsing, so a reply with the
                    // wrong number of fields fails with InvalidNumArgsException even if its fields
                    // are not numbers. Exactly eight are required.
                    string[] vals1 = resp.Split(',');

                    if (vals1.Count() != 8)
                    {
                        string msg = "Error parsing TALISE_initRxNcoShiftCfg response";
                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new InvalidNumArgsException(msg);
                    }

                    bandAInputBandwidth_kHz = uint.Parse(vals1[0]);
                    bandAInputCenterFreq_kHz = int.Parse(vals1[1]);
                    bandANco1Freq_kHz = int.Parse(vals1[2]);
                    bandANco2Freq_kHz = int.Parse(vals1[3]);
                    bandBInputBandwidth_kHz = uint.Parse(vals1[4]);
                    bandBInputCenterFreq_kHz = int.Parse(vals1[5]);
                    bandBNco1Freq_kHz = int.Parse(vals1[6]);
                    bandBNco2Freq_kHz = int.Parse(vals1[7]);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Uploads an AGC peak settings structure in three steps: announce it with a query, send
        /// AgcPeak.serialize() as raw bytes, then wait up to 15 seconds for a final Ack. A non-Ack
        /// first reply throws before any bytes are sent, and in this variant it is not written to
        /// the error log.
        /// </summary>
        public void InitAgcPeakRegisters(RxAgcPeakClass AgcPeak)
        {
            if(dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitAgcPeakRegisters");
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }
       
            // Without braces, the lock's body is the entire if/else below, including the throw for
            // a missing connection. Holding hw.ExchangeLock across the query, payload and final
            // read keeps other code that takes the same lock from slipping a command in between.
            lock (hw.ExchangeLock)
            if(hw.Connected)
            {
                string vals = string.Empty;
                vals = "runapifunction TALISE_initAgcPeakRegisters";
                resp = hw.Query(vals);

                if (!(resp.Equals(Ack))) 
                    throw new InvalidRespException("Error AGC Initialization no AGC Peak structure : " + resp);

                hw.WriteBinary(AgcPeak.serialize());

                // The receive timeout is raised only for the read that follows the binary write,
                // then put back; the first query runs with the normal timeout.
                int originalTimeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;  //Setting ARM loading timeout to 15 seconds since
                //cmd_server does not respond correctly on ARM Programming Error
                resp = hw.Read();
                hw.ReceiveTimeout = originalTimeout;

                if (resp != Ack)
                {
                    string msg = "Error AGC Initialization: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);

                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Same three-step, lock-held upload for the AGC control structure. Here a non-Ack first
        /// reply is also written to the error log before throwing.
        /// </summary>
        public void InitAgcCtrlRegisters(RxAgcControlClass AgcStructure)
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitAgcCtrlRegisters");
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }
            
            lock (hw.ExchangeLock)
            if(hw.Connected)
            {
                string vals = string.Empty;
                vals = "runapifunction TALISE_initAgcCtrlRegisters";
                resp = hw.Query(vals);
                if (!(resp.Equals(Ack))) 
                {
                    string msg = "Error AGC Initialization no AGC Control structure : " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                hw.WriteBinary(AgcStructure.serialize());

                int originalTimeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;  //Setting ARM loading timeout to 15 seconds since
                //cmd_server does not respond correctly on ARM Programming Error
                resp = hw.Read();
                hw.ReceiveTimeout = originalTimeout;

                if (resp != Ack)
                {
                    string msg = "Error AGC Initialization: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);

                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Same three-step upload for the AGC power structure, with the same lock, the 15-second
        /// final read and the timeout restore.
        /// </summary>
        public void InitAgcPowerRegisters(RxAgcPowerClass AgcPower)
        {
            if(dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitAgcPowerRegisters");
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }
           
            lock (hw.ExchangeLock)
            if(hw.Connected)
            {
                string vals = string.Empty;
                vals = "runapifunction TALISE_initAgcPowerRegisters";

                resp = hw.Query(vals);

                if (!(resp.Equals(Ack)))
                {
                    string msg = "Error AGC Initialization no AGC Power structure : " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
                hw.WriteBinary(AgcPower.serialize());

                int originalTimeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;  //Setting ARM loading timeout to 15 seconds since
                //cmd_server does not respond correctly on ARM Programming Error
                resp = hw.Read();
                hw.ReceiveTimeout = originalTimeout;

                if (resp != Ack)
                {
                    string msg = "Error AGC Initialization: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);

                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Starts ARM initialization on the server. Only a reply containing "ERROR" fails; any
        /// other text, including an empty reply, is taken as success.
        /// </summary>
        public void InitArm()
        {
            if(dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitArm");
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if(hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_initArm");
                if (resp.Contains("ERROR"))
                {
                    string msg = "Error during Talise ARM initialization: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Sends the ARM profile write command. Unlike InitArm, the reply must equal Ack exactly.
        /// </summary>
        public void WriteArmProfile()
        {
            if(dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.WriteArmProfile");
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }
            
            if(hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_writeArmProfile");
                if (resp != Ack)
                {
                    string msg = "ERROR during writing ARM profile: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Streams an ARM binary file to the server. The file is checked and read fully into memory
        /// before the logging gate, so this happens even in LogOnly mode. The name test only
        /// requires ".bin" somewhere in the path, so a name like image.bin.bak also passes. A
        /// missing file or a name without ".bin" raises InvalidRespException.
        /// </summary>
        public void LoadArm(string fileName)
        {
            byte[] bytes;
            int length = 0;
            if (System.IO.File.Exists(fileName) && fileName.Contains(".bin"))
            {
                System.IO.BinaryReader reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                // Convert.ToInt32 throws OverflowException for a file larger than int.MaxValue
                // bytes. The same length is sent in the command and used to check the server's
                // echo.
                length = Convert.ToInt32(reader.BaseStream.Length);
                bytes = reader.ReadBytes(length);

                reader.Close();

                // Backslashes are doubled so the logged path reads as a quoted string literal;
                // C:\arm\fw.bin is logged as "C:\\arm\\fw.bin".
                string escPathName = fileName.Replace("\\", "\\\\");

                if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                {
                    Logging.LogApi("Link.Talise.LoadArm", "\"" + escPathName + "\"");
                    if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                        return;
                }     

                lock (hw.ExchangeLock)
                if (hw.Connected)
                {
                    // The byte count travels in the command and comes back in the handshake
                    // checked below.
                    string vals = "runapifunction TALISE_loadArmFromBinary," + length;
                    resp = hw.Query(vals);
                    // The server must echo the length as a comma, the number and a newline. A
                    // 98304-byte file sends "...,98304" and expects exactly ",98304\n". Any other
                    // reply throws before the binary is sent.
                    if (resp != "," + length + "\n")
                    {
                        string msg = "ERROR during TALISE_loadArmFromBinary query: " + resp;
                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new InvalidRespException(msg);
                    }

                    int originalTimeout = hw.ReceiveTimeout;
                    // The 15-second timeout is set before the write, so it covers the wait for the
                    // final Ack after the binary has gone out.
                    hw.ReceiveTimeout = 15000;  //Setting ARM loading timeout to 15 seconds since
                    //cmd_server does not respond correctly on ARM Programming Error
                    hw.WriteBinary(bytes);
                    resp = hw.Read();
                    hw.ReceiveTimeout = originalTimeout;

                    if (resp != Ack)
                    {
                        string msg = "ERROR during programming of ARM binary: " + resp;
                        if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                            Logging.LogError(msg);
                        throw new InvalidRespException(msg);
                    }
                }
                else
                    throw new InvalidOperationException("No Hardware Connection");
            }
            else
            {
                string msg = "Incorrect file name and or file path. Must be a binary file with extension .bin";
                if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                    Logging.LogError(msg);
                throw new InvalidRespException(msg);
            }
        }


        /// <summary>
        /// Reads numBytes bytes of ARM memory starting at address, replacing the caller's data
        /// array with the one hw.ReadBinary returns. Any nonzero autoIncrement throws before a
        /// command is sent, so the command always carries 0 in that field. The whole exchange runs
        /// under hw.ExchangeLock with a 30-second receive timeout.
        /// </summary>
        public void ReadArmMem(uint address, int numBytes, byte autoIncrement, ref byte[] data)
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ReadArmMem", address, numBytes, autoIncrement);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            } 

            lock (hw.ExchangeLock)
            if(hw.Connected)
            {
                if (autoIncrement > 0)
                {
                    string msg = "Talise_B0: ReadArmMem with autoIncrement = 1 is not supported";
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                string vals = "runapifunction TALISE_readArmMem," +
                              address.ToString() + "," +
                              numBytes.ToString() + "," +
                              autoIncrement.ToString();

                // Each early throw below restores the saved timeout first, and the normal path
                // restores it at the end.
                int originalTimeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 30000;  //Setting mem reads to 30 seconds (can take longer for larger reads).
                resp = hw.Query(vals);
                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR in TALISE_readArmMem(): " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                //Read returned bytes as binary
                data = hw.ReadBinary(numBytes);

                // After the raw bytes, the server sends a trailing status line that must equal
                // Ack. On failure the data already assigned stays in the caller's ref, but an
                // exception is still thrown.
                resp = hw.Read();
                if (resp != Ack)
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR: TALISE_readArmMem() returned error: " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
                hw.ReceiveTimeout = originalTimeout;
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Writes bytes from dataBytes to ARM memory at address. It sends the address and count in
        /// a query, then the raw bytes, then expects Ack, all under hw.ExchangeLock with a
        /// 30-second timeout. The command is built from numBytes, so the array must match it.
        /// </summary>
        public void WriteArmMem(uint address, uint numBytes, byte[] dataBytes)
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.WriteArmMem", address, numBytes);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            } 

            lock (hw.ExchangeLock)
            if(hw.Connected)
            {
                // The length is matched to numBytes before anything is sent: a shorter array
                // throws, and a longer one is trimmed with Array.Resize. Resize builds a new
                // array, so the caller's array is untouched; 10 bytes with numBytes 4 sends the
                // first 4.
                if (dataBytes.Length < numBytes)
                {
                    string msg = "ERROR in TALISE_writeArmMem(): Number of bytes in byte array are less than numBytes parameter";
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new ArgumentException(msg);
                }
                else if (dataBytes.Length > numBytes)
                {
                    //Resize and trim values to match number of bytes
                    Array.Resize<byte>(ref dataBytes, (int)numBytes);
                }

                int originalTimeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 30000;  // Setting write ARM witth 30 second timeout (mostly for ARM programming)
                string vals = "runapifunction TALISE_writeArmMem," +
                              address.ToString() + "," +
                              numBytes.ToString();
                resp = hw.Query(vals);

                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR executing TALISE_writeArmMem(): " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                // The payload goes out only after the command reply has no "ERROR", and the final
                // reply must then be exactly Ack.
                hw.WriteBinary(dataBytes);
                resp = hw.Read();
                if (resp != Ack)
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR executing TALISE_writeArmMem(): " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
                hw.ReceiveTimeout = originalTimeout;
            }
            else
                throw new InvalidOperationException("No Hardware Connection");

        }
        /// <summary>
        /// Writes byteCount bytes of data into ARM configuration object objectId starting at
        /// byteOffset. It follows the same query, binary write and Ack sequence as WriteArmMem.
        /// byteCount is a byte, so at most 255 bytes go out per call. A longer data array is
        /// trimmed to byteCount, and a shorter one throws ArgumentException. Unlike WriteArmMem,
        /// the log entry includes the data array itself.
        /// </summary>
        public void WriteArmConfig(byte objectId, ushort byteOffset, byte[] data, byte byteCount)
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.WriteArmConfig", objectId, byteOffset, data, byteCount);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                if (data.Length < byteCount)
                {
                    string msg = "ERROR in Talise.WriteArmConfig(): Number of bytes in byte array are less than numBytes parameter";
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new ArgumentException(msg);
                }
                else if (data.Length > byteCount)
                {
                    //Resize and trim values to match number of bytes
                    Array.Resize<byte>(ref data, (int)byteCount);
                }

                int originalTimeout = hw.ReceiveTimeout;
                // The 30-second timeout covers the query, the binary write and the final read, and
                // every exit below restores the previous value.
                hw.ReceiveTimeout = 30000;  // Setting write ARM witth 30 second timeout (mostly for ARM programming)
                string vals = "runapifunction TALISE_writeArmConfig," +
                              objectId + "," +
                              byteOffset + "," +
                              byteCount;
                resp = hw.Query(vals);

                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR in Talise.WriteArmConfig(): " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                hw.WriteBinary(data);
                resp = hw.Read();
                if (resp != Ack)
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR in Talise.WriteArmConfig(): " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
                hw.ReceiveTimeout = originalTimeout;
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Reads byteCount bytes from ARM configuration object objectId at byteOffset, replacing
        /// the caller's data array with what hw.ReadBinary returns, then requires a trailing Ack.
        /// As in ReadArmMem, data is already reassigned when a non-Ack status raises the exception.
        /// In LogOnly mode, data is left as passed in.
        /// </summary>
        public void ReadArmConfig(byte objectId, ushort byteOffset, ref byte[] data, byte byteCount)
        {
            if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ReadArmConfig", objectId, byteOffset, byteCount);
                if (dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                int originalTimeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 30000;  //Setting mem reads to 30 seconds (can take longer for larger reads).
                string vals = "runapifunction TALISE_readArmConfig," +
                              objectId + "," +
                              byteOffset + "," +
                              byteCount;
                resp = hw.Query(vals);
                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR in Talise.ReadArmConfig(): " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }

                //Read returned bytes as binary
                data = hw.ReadBinary(byteCount);

                resp = hw.Read();
                if (resp != Ack)
                {
                    hw.ReceiveTimeout = originalTimeout;
                    string msg = "ERROR in Talise.ReadArmConfig(): " + resp;
                    if (dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                        Logging.LogError(msg);
                    throw new InvalidRespException(msg);
                }
                hw.ReceiveTimeout = originalTimeout;
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
    }
}
