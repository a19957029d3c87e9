/*
 * Loads or reads back the transceiver's Tx, Rx and observation Rx profiles, channel settings, gain
 * ranges and JESD204B framer and deframer setup. It does this by building comma-separated argument
 * strings for runapifunction commands, sending them through hw.Query and parsing the
 * comma-separated replies. Most methods take rw: 1 sends the arguments, and 0 requests the current
 * values and overwrites the ref arguments from fixed reply positions. Most calls are logged unless
 * dllScriptAction is ExecuteOnly and return early in LogOnly mode; past that point a disconnected
 * hw throws InvalidOperationException. Replies land in the shared resp field, and profile and
 * settings calls refresh cached state such as RxOutputRate_kHz and RxChannelsConfigured, while
 * InitJesd204bFramer reads back Rx and observation Rx settings to set RxNprime and OrxNprime.
 */
using static DorreRex.LanlaNex;
using System;
using System.Linq;
using System.Text;

namespace DorreRex
{
    public sealed partial class Talise
    {
        /// <summary>
        /// With rw 1 this sends the Tx profile scalars and the 42-entry loopBackAdcProfile; with rw
        /// 0 it asks for the Tx profile and overwrites every ref argument from the reply. A write
        /// builds 1,0 followed by eleven scalars and 42 profile values, 55 fields in all. An rw
        /// other than 0 or 1 sends the read request but neither checks nor parses the reply.
        /// </summary>
        public void InitTxProfiles(Byte rw, ref Byte txDacDiv, ref Byte txFirInterpolation, ref Byte thb1Interpolation, ref Byte thb2Interpolation,
            ref Byte thb3Interpolation, ref Byte txInt5Interpolation, ref UInt32 txInputRate_kHz, ref UInt32 primarySigBw_Hz, ref UInt32 rfBandwidth_Hz,
            ref UInt32 txDac3dBCorner_kHz, ref UInt32 txBbf3dBCorner_kHz, ref UInt16[] loopBackAdcProfile)
        {
            // Logging happens in every mode except ExecuteOnly and comes before the LogOnly early
            // return, so a LogOnly run records the call without sending anything.
            if (dllScriptAction != DllScriptActions.ExecuteOnly   ) Logging.LogApi("Link.Talise.InitTxProfiles", rw, txDacDiv, txFirInterpolation, thb1Interpolation, thb2Interpolation, thb3Interpolation, txInt5Interpolation, txInputRate_kHz, primarySigBw_Hz, rfBandwidth_Hz, txDac3dBCorner_kHz, txBbf3dBCorner_kHz, loopBackAdcProfile);
            if (dllScriptAction == DllScriptActions.LogOnly) return;

            if (hw.Connected)
            {
                // The second field, 0, sets this call apart from InitRxProfiles (1) and
                // InitObsProfiles (2), which use the same talise_init_profiles command; a read
                // sends only these two fields.
                string parms = "0,0";  // default for read does not matter

                if (rw == 1)  //Write
                {
                    //loopBackAdcProfile is an array of 42 uint16s, so if read/write mode == write, the first 11 values (after rw) are the same as the read case.
                    parms = rw + ",0," + txDacDiv + "," + txFirInterpolation + "," + thb1Interpolation + "," + thb2Interpolation + "," + thb3Interpolation
                        + "," + txInt5Interpolation + "," + txInputRate_kHz + "," + primarySigBw_Hz + "," + rfBandwidth_Hz + "," + txDac3dBCorner_kHz + "," + txBbf3dBCorner_kHz;
                    var parms2 = new StringBuilder();
                    // The length is checked only on a write; a read needs the caller's array to
                    // already hold at least 42 entries, otherwise indexing into it in the parse
                    // loop throws.
                    if (loopBackAdcProfile.Length != 42) //raise exception if arrays of incorrect size are passed
                    {
                        String errMsg = "Parameter loopBackAdcProfile must be an array of 42 elements";
                        if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                        throw new IndexOutOfRangeException(errMsg);
                    }

                    for (int i = 0; i < 42; i++)
                    {
                        // Each value is prefixed with a comma so the block follows
                        // txBbf3dBCorner_kHz directly, e.g. a profile starting {5, 7} adds ",5,7"
                        // and so on.
                        parms2.Append("," + loopBackAdcProfile[i]);
                    }
                    parms = parms + parms2;
                }

                // Form String For PC Server to Execute
                resp = hw.Query("runapifunction talise_init_profiles," + parms); //named pipe cmd + "\n"

                // Only a write checks for Ack; any other reply text, including an error message,
                // raises InvalidRespException carrying that text.
                if ((rw == 1) && ((string)resp) != Ack) //check if command was successful
                {
                    String errMsg = "Error loading Tx Profile to cmd_server: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                else if (rw == 0)    // uController sends back specially formatted CSV for parsing Tx profile
                {
                    // Every field is parsed as UInt32 before any assignment, so a non-numeric or
                    // negative field throws FormatException or OverflowException with the ref
                    // arguments untouched; the byte casts keep only the low eight bits, e.g. 300
                    // becomes 44.
                    var words = ((string)resp).Split(',').Select(n => UInt32.Parse(n)).ToList();
                    txDacDiv = (byte)words[0];
                    txFirInterpolation = (byte)words[1];
                    thb1Interpolation = (byte)words[2];
                    thb2Interpolation = (byte)words[3];
                    thb3Interpolation = (byte)words[4];
                    txInt5Interpolation = (byte)words[5];
                    txInputRate_kHz = (UInt32)words[6];
                    primarySigBw_Hz = (UInt32)words[7];
                    rfBandwidth_Hz = (UInt32)words[8];
                    txDac3dBCorner_kHz = (UInt32)words[9];
                    txBbf3dBCorner_kHz = (UInt32)words[10];

                    // The reply holds eleven scalars and then the profile, so entry index sits at
                    // words[11 + index], ending at words[52]; a reply shorter than 53 fields
                    // throws ArgumentOutOfRangeException after the scalars were already written
                    // back.
                    for (int index = 0; index < 42; index++)
                    {
                        loopBackAdcProfile[index] = (ushort)words[11 + index];
                    }

                }
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Sends or reads the Rx profile through the same command as InitTxProfiles with selector
        /// 1, then records that Rx capture settings are valid along with the output rate. A write
        /// sends 1,1, six scalars, 42 ADC profile values and the DDC mode as an unsigned number, 51
        /// fields.
        /// </summary>
        public void InitRxProfiles(Byte rw, ref Byte rxFirDecimation, ref Byte rxDec5Decimation, ref Byte rhb1Decimation,
            ref UInt32 rxOutputRate_kHz, ref UInt32 rfBandwidth_Hz, ref UInt32 rxBbf3dBCorner_kHz, ref UInt16[] rxAdcProfile, ref RxDdcMode rxDdcMode)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly   ) Logging.LogApi("Link.Talise.InitRxProfiles", rw, rxFirDecimation, rxDec5Decimation, rhb1Decimation, rxOutputRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz, rxAdcProfile, "Talise.RxDdcMode." + rxDdcMode);
            if (dllScriptAction == DllScriptActions.LogOnly) return;

            if (hw.Connected)
            {
                // A read still carries the 42 rxAdcProfile values and the DDC mode appended below,
                // giving 0,1 followed by 43 more fields.
                string parms = "0,1"; // rw always at 0; default for read does not matter

                if (rw == 1)  //Write
                {
                    parms = rw + ",1," + rxFirDecimation + "," + rxDec5Decimation + "," + rhb1Decimation
                        + "," + rxOutputRate_kHz + "," + rfBandwidth_Hz + "," + rxBbf3dBCorner_kHz;
                }
                var parms2 = new StringBuilder();

                // Unlike in InitTxProfiles, this check runs for reads as well, because the profile
                // is appended in both directions; a wrong length throws ArgumentException before
                // anything is sent.
                if (rxAdcProfile.Length != 42) //raise exception if arrays of incorrect size are passed
                {
                    String errMsg = "rxAdcProfile parameter must have 42 elements";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new ArgumentException(errMsg);
                }

                for (int i = 0; i < 42; i++)
                {
                    parms2.Append("," + rxAdcProfile[i]);
                }

                // The DDC mode goes last as its numeric value, e.g. a mode whose value is 2 adds
                // ",2".
                parms = parms + parms2 + "," + (uint)rxDdcMode;

                // Form String For PC Server to Execute
                resp = hw.Query("runapifunction talise_init_profiles," + parms); //named pipe cmd + "\n"

                if ((rw == 1) && ((string)resp) != Ack) //check if command was successful
                {
                    String errMsg = "Error loading Rx Profile to cmd_server: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                else if (rw == 0)    // uController sends back specially formatted CSV for parsing Rx profile
                {
                    // A read reply carries six scalars, 42 profile values at words[6] to words[47]
                    // and the DDC mode at words[48], 49 values in all.
                    var words = ((string)resp).Split(',').Select(n => UInt32.Parse(n)).ToList();
                    rxFirDecimation = (byte)words[0];
                    rxDec5Decimation = (byte)words[1];
                    rhb1Decimation = (byte)words[2];
                    rxOutputRate_kHz = words[3];
                    rfBandwidth_Hz = words[4];
                    rxBbf3dBCorner_kHz = words[5];

                    for (int index = 0; index < 42; index++)
                    {
                        rxAdcProfile[index] = (ushort)words[6 + index];
                    }

                    rxDdcMode = (RxDdcMode)words[48];
                }

                // Reached whenever the query does not throw, so a failed write leaves the cached
                // rate unchanged, while a read caches the rate just parsed.
                RxCaptureSettingsValid = true;
                RxOutputRate_kHz = rxOutputRate_kHz;
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Sends or reads the observation Rx profile with selector 2. It carries a low-pass and a
        /// band-pass ADC profile plus a 12-entry merge filter, and caches ORx capture validity and
        /// output rate the way InitRxProfiles does for Rx.
        /// </summary>
        public void InitObsProfiles(Byte rw, ref Byte rxFirDecimation, ref Byte rxDec5Decimation, ref Byte rhb1Decimation,
            ref UInt32 orxOutputRate_kHz, ref UInt32 rfBandwidth_Hz, ref UInt32 rxBbf3dBCorner_kHz, ref UInt16[] orxLowPassAdcProfile,
            ref UInt16[] orxBandPassAdcProfile, ref OrxDdcMode orxDdcMode, ref Int16[] orxMergeFilter)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly   ) Logging.LogApi("Link.Talise.InitObsProfiles", rw, rxFirDecimation, rxDec5Decimation, rhb1Decimation, orxOutputRate_kHz, rfBandwidth_Hz, rxBbf3dBCorner_kHz, orxLowPassAdcProfile, orxBandPassAdcProfile, "Talise.OrxDdcMode." + orxDdcMode, orxMergeFilter);
            if (dllScriptAction == DllScriptActions.LogOnly) return;

            if (hw.Connected)
            {
                string parms = "0,2"; // rw always at 0; default for read does not matter

                if (rw == 1)  //Write
                {
                    parms = rw + ",2," + rxFirDecimation + "," + rxDec5Decimation + "," + rhb1Decimation
                        + "," + orxOutputRate_kHz + "," + rfBandwidth_Hz + "," + rxBbf3dBCorner_kHz;
                }

                var parms2 = new StringBuilder();
                var parms3 = new StringBuilder();
                var parms4 = new StringBuilder();
                // Band-pass mode needs both an RF bandwidth above 200000000 Hz and merge filter
                // entries that do not sum to zero; e.g. 250000000 Hz with {3, -3, 0, ...} sums to
                // 0 and stays low-pass. The && stops before Sum when the bandwidth is 200000000 or
                // less, so orxMergeFilter may then be null on a write.
                bool bandpassMode = rfBandwidth_Hz > 200000000 && (orxMergeFilter.Sum(e => (int)e) != 0) ? true : false;

                // The band-pass profile and merge filter lengths are only checked in band-pass
                // mode, since low-pass mode never reads them when building the request.
                if (orxLowPassAdcProfile.Length != 42) //raise exception if arrays of incorrect size are passed
                {
                    String errMsg = "orxLowPassAdcProfile parameter must have 42 elements";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new ArgumentException(errMsg);
                }
                else if (bandpassMode && orxBandPassAdcProfile.Length != 42) //raise exception if arrays of incorrect size are passed
                {
                    String errMsg = "orxBandPassAdcProfile parameter must have 42 elements";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new ArgumentException(errMsg);
                }
                else if (bandpassMode && orxMergeFilter.Length != 12) //raise exception if arrays of incorrect size are passed
                {
                    String errMsg = "orxMergeFilterProfile parameter must have 12 elements";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new ArgumentException(errMsg);
                }

                for (int i = 0; i < 42; i++)
                {
                    parms2.Append("," + orxLowPassAdcProfile[i]);
                }

                if (bandpassMode == false)
                {
                    // In low-pass mode the low-pass profile is sent a second time in the band-pass
                    // slot, so the request keeps the same field layout in both modes.
                    for (int i = 0; i < 42; i++)
                    {
                        parms3.Append("," + orxLowPassAdcProfile[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < 42; i++)
                    {
                        parms3.Append("," + orxBandPassAdcProfile[i]);
                    }
                }

                if (bandpassMode == false)
                {
                    // Low-pass mode sends twelve zero coefficients in place of the merge filter,
                    // keeping a write at 105 fields: 1,2, six scalars, 42 plus 42 profile values,
                    // the DDC mode and 12 filter values.
                    for (int i = 0; i < 12; i++)
                    {
                        parms4.Append(",0");
                    }
                }
                else
                {
                    for (int i = 0; i < 12; i++)
                    {
                        parms4.Append("," + orxMergeFilter[i]);
                    }
                }

                // The order is low-pass profile, band-pass slot, DDC mode, then merge filter, the
                // same order the reply below uses after its six scalars.
                parms = parms + parms2 + parms3 + "," + (uint)orxDdcMode + parms4;

                // Form String For PC Server to Execute
                resp = hw.Query("runapifunction talise_init_profiles," + parms); //named pipe cmd + "\n"

                if ((rw == 1) && ((string)resp) != Ack) //check if command was successful
                {
                    String errMsg = "Error loading Rx Profile to cmd_server: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                else if (rw == 0)    // uController sends back specially formatted CSV for parsing ORx profile
                {
                    // Parsed as int because the merge filter entries are signed Int16 values. The
                    // reply has six scalars, the low-pass profile at words[6] to words[47], the
                    // band-pass profile at words[48] to words[89], the DDC mode at words[90] and
                    // the filter at words[91] to words[102], 103 values.
                    var words = ((string)resp).Split(',').Select(n => int.Parse(n)).ToList();
                    rxFirDecimation = (byte)words[0];
                    rxDec5Decimation = (byte)words[1];
                    rhb1Decimation = (byte)words[2];
                    orxOutputRate_kHz = (uint)words[3];
                    rfBandwidth_Hz = (uint)words[4];
                    rxBbf3dBCorner_kHz = (uint)words[5];

                    for (int i = 0; i < 42; i++)
                    {
                        orxLowPassAdcProfile[i] = (ushort)words[6 + i];
                    }

                    for (int i = 0; i < 42; i++)
                    {
                        // A read fills orxBandPassAdcProfile and orxMergeFilter whatever the mode,
                        // so on a read both arrays must be non-null with room for 42 and 12
                        // entries.
                        orxBandPassAdcProfile[i] = (ushort)words[48 + i];
                    }

                    orxDdcMode = (OrxDdcMode)words[90];

                    for (int i = 0; i < 12; i++)
                    {
                        orxMergeFilter[i] = (short)words[91 + i];
                    }
                }

                // As in InitRxProfiles, these are cached only when the query did not throw.
                OrxCaptureSettingsValid = true;
                OrxOutputRate_kHz = orxOutputRate_kHz;
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Asks TALISE_getGainRange for the Rx side (argument 0) and returns the gain mode and the
        /// per-channel max and min gain indices from a five-value reply.
        /// </summary>
        public void GetRxGainRange(out GainMode rxGainMode, out byte rx1MaxGainIndex, out byte rx1MinGainIndex, out byte rx2MaxGainIndex, out byte rx2MinGainIndex)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly   ) Logging.LogApi("Link.Talise.GetRxGainRange", 0);
            // out parameters must be assigned before returning, so LogOnly fills them with Mgc and
            // zero indices without contacting hardware.
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                rxGainMode = GainMode.Mgc;
                rx1MaxGainIndex = 0;
                rx1MinGainIndex = 0;
                rx2MaxGainIndex = 0;
                rx2MinGainIndex = 0;
                return;
            }

            if (hw.Connected)
            {
                string parms = "0"; // rxOrObs = 0

                // Form String For PC Server to Execute
                resp = hw.Query("runapifunction TALISE_getGainRange," + parms);   //named pipe cmd + "\n"

                // uController sends back specially formatted CSV for parsing talise params
                var words = ((string)resp).Split(',').Select(n => UInt32.Parse(n)).ToList();
                // Values are parsed as UInt32 and narrowed by casts, so an index above 255 wraps
                // rather than throwing, e.g. 256 becomes 0.
                rxGainMode = (GainMode)words[0];
                rx1MaxGainIndex = (byte)words[1];
                rx1MinGainIndex = (byte)words[2];
                rx2MaxGainIndex = (byte)words[3];
                rx2MinGainIndex = (byte)words[4];
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Uses the same command with argument 1 for the observation receivers; the reply has four
        /// indices and no gain mode.
        /// </summary>
        public void GetObsRxGainRange(out byte orx1MaxGainIndex, out byte orx1MinGainIndex, out byte orx2MaxGainIndex, out byte orx2MinGainIndex)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly   ) Logging.LogApi("Link.Talise.GetObsRxGainRange", 1);
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                orx1MaxGainIndex = 0;
                orx1MinGainIndex = 0;
                orx2MaxGainIndex = 0;
                orx2MinGainIndex = 0;
                return;
            }

            if (hw.Connected)
            {
                string parms = "1"; // rxOrObs = 1

                // Form String For PC Server to Execute
                resp = hw.Query("runapifunction TALISE_getGainRange," + parms);   //named pipe cmd + "\n"

                // uController sends back specially formatted CSV for parsing talise params
                var words = ((string)resp).Split(',').Select(n => byte.Parse(n)).ToList();
                // Parsed straight to byte, so unlike in GetRxGainRange a field above 255 throws
                // OverflowException instead of wrapping.
                orx1MaxGainIndex = words[0];
                orx1MinGainIndex = words[1];
                orx2MaxGainIndex = words[2];
                orx2MinGainIndex = words[3];
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }

        /// <summary>
        /// Writes or reads the enabled Rx channels and the framer feeding them, then caches the
        /// channel selection in RxChannelsConfigured.
        /// </summary>
        public void InitRxSettings(Byte rw, ref RxChannel rxChannels, ref FramerSelect framerSelect)
        {
            // Only writes are logged and only writes stop in LogOnly mode; a read with rw 0 always
            // goes on to the hardware check, as the read-back in InitJesd204bFramer does.
            if ((rw == 1) && (dllScriptAction != DllScriptActions.ExecuteOnly)) Logging.LogApi("Link.Talise.InitRxSettings", rw, "Talise.RxChannel." + rxChannels, "Talise.FramerSelect." + framerSelect);
            if ((rw == 1) && (dllScriptAction == DllScriptActions.LogOnly)) return;

            if (hw.Connected)
            {
                // A read sends four zero fields; a write sends rw, channels and framer as numbers,
                // e.g. rw 1 with a channel value of 3 and a framer value of 0 gives 1,3,0.
                string parms = "0,0,0,0";
                if (rw == 1)  //Write
                {
                    parms = rw + "," + (uint)rxChannels + "," + (uint)framerSelect;
                }

                // Send Command
                resp = hw.Query("runapifunction talise_init_rxsettings," + parms); // named pipe cmd + "\n"

                if (rw == 0)    // uController sends back specially formatted CSV for parsing Rx settings
                {
                    var words = ((string)resp).Split(',').Select(n => UInt32.Parse(n)).ToList();
                    rxChannels = (RxChannel)words[0];
                    framerSelect = (FramerSelect)words[1];
                }

                // Updated after reads as well as writes, so a read-back refreshes the cache with
                // what the hardware reports.
                RxChannelsConfigured = rxChannels;
            }
            else throw new InvalidOperationException("No Hardware Connection");
        }
        /// <summary>
        /// Write-only shortcut; the ref arguments point at this method's own parameter copies, so
        /// the caller's values are not changed.
        /// </summary>
        public void InitRxSettings(RxChannel rxChannels, FramerSelect framerSelect)
        {
            InitRxSettings(1, ref rxChannels, ref framerSelect);
        }

        /// <summary>
        /// Writes or reads the Tx attenuation step, the enabled Tx channels, both channel
        /// attenuations in mdB, the deframer and the Tx data behaviour on PLL unlock; nothing is
        /// cached here.
        /// </summary>
        public void InitTxSettings(Byte rw, ref TxAttenStepSize txStepSize, ref TxChannel txChannels, ref UInt16 tx1Atten_mdB, ref UInt16 tx2Atten_mdB,
            ref DeframerSelect deframerSelect, ref TxDataIfPllUnlock disTxDataOnPllUnlock)
        {
            if ((rw == 1) && (dllScriptAction != DllScriptActions.ExecuteOnly)) Logging.LogApi("Link.Talise.InitTxSettings", rw, "Talise.TxAttenStepSize." + txStepSize, "Talise.TxChannel." + txChannels, tx1Atten_mdB, tx2Atten_mdB, "Talise.DeframerSelect." + deframerSelect, "Talise.TxDataIfPllUnlock." + disTxDataOnPllUnlock);
            if ((rw == 1) && (dllScriptAction == DllScriptActions.LogOnly)) return;

            if (hw.Connected)
            {
                string parms = "0";  // default for read does not matter
                if (rw == 1)  //Write
                {
                    // A write is seven fields in parameter order, with enums as numeric values and
                    // attenuations as plain integers, e.g. 10000 mdB is sent as 10000.
                    parms = rw.ToString() + "," + (uint)txStepSize + "," + (uint)txChannels + "," + tx1Atten_mdB.ToString() + "," + tx2Atten_mdB.ToString() + "," + (uint)deframerSelect + "," + (uint)disTxDataOnPllUnlock;
                }

                // Form String For PC Server to Execute
                resp = hw.Query("runapifunction talise_init_txsettings," + parms); //named pipe cmd + "\n"

                if (rw == 0)    // uController sends back specially formatted CSV for parsing Tx settings
                {
                    // A read reply has six values; the attenuations are narrowed with UInt16
                    // casts, so a reported 70000 would become 4464.
                    var words = ((string)resp).Split(',').Select(n => UInt32.Parse(n)).ToList();
                    txStepSize = (TxAttenStepSize)words[0];
                    txChannels = (TxChannel)words[1];
                    tx1Atten_mdB = (UInt16)words[2];
                    tx2Atten_mdB = (UInt16)words[3];
                    deframerSelect = (DeframerSelect)words[4];
                    disTxDataOnPllUnlock = (TxDataIfPllUnlock)words[5];
                }
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }
        /// <summary>
        /// Write-only shortcut using local copies, as with the InitRxSettings overload.
        /// </summary>
        public void InitTxSettings(TxAttenStepSize txStepSize, TxChannel txChannels, ushort tx1Atten_mdB, ushort tx2Atten_mdB, DeframerSelect deframerSel, TxDataIfPllUnlock disTxDataOnPllUnlock)
        {
            InitTxSettings(1, ref txStepSize, ref txChannels, ref tx1Atten_mdB, ref tx2Atten_mdB, ref deframerSel, ref disTxDataOnPllUnlock);
        }

        /// <summary>
        /// Writes or reads the observation Rx channel mask, its LO source and framer, and caches
        /// the mask in OrxChannelsConfigured whether it was written or read.
        /// </summary>
        public void InitObsRxSettings(Byte rw, ref ObsRxChannel obsRxChannelsMask, ref ObsRxLoSource obsRxLoSource, ref FramerSelect framerSelect)
        {
            if ((rw == 1) && (dllScriptAction != DllScriptActions.ExecuteOnly)) Logging.LogApi("Link.Talise.InitObsRxSettings", rw, "Talise.ObsRxChannel." + obsRxChannelsMask, "Talise.ObsRxLoSource." + obsRxLoSource, "Talise.FramerSelect." + framerSelect);
            if ((rw == 1) && (dllScriptAction == DllScriptActions.LogOnly)) return;

            if (hw.Connected)
            {
                // A read sends five zero fields; a write sends four: rw, channel mask, LO source
                // and framer.
                string parms = "0,0,0,0,0";
                if (rw == 1)  //Write
                {
                    parms = rw + "," + (uint)obsRxChannelsMask + "," + (uint)obsRxLoSource + "," + (uint)framerSelect;
                }

                // Send Command
                resp = hw.Query("runapifunction talise_init_obssettings," + parms); // named pipe cmd + "\n"

                if (rw == 0)    // uController sends back specially formatted CSV for parsing ObsRx settings
                {
                    var words = ((string)resp).Split(',').Select(n => UInt32.Parse(n)).ToList();
                    obsRxChannelsMask = (ObsRxChannel)words[0];
                    obsRxLoSource = (ObsRxLoSource)words[1];
                    framerSelect = (FramerSelect)words[2];
                }

                OrxChannelsConfigured = obsRxChannelsMask;
            }
            else throw new InvalidOperationException("No Hardware Connection");
        }
        /// <summary>
        /// Write-only shortcut; the caller's arguments stay unchanged.
        /// </summary>
        public void InitObsRxSettings(ObsRxChannel obsRxChannelsMask, ObsRxLoSource obsRxLoSource, FramerSelect framerSel)
        {
            InitObsRxSettings(1, ref obsRxChannelsMask, ref obsRxLoSource, ref framerSel);
        }

        /// <summary>
        /// Writes or reads one JESD204B deframer's link settings. A write sends rw, the deframer as
        /// its decimal value and eighteen byte settings, and a read returns those eighteen settings
        /// in the same order.
        /// </summary>
        public void InitJesd204bDeframer(Byte rw, DeframerSelect deframerSelect, ref byte deviceID, ref byte lane0ID, ref byte bankID, ref byte M, ref byte K,
            ref byte scramble, ref byte externalSysref, ref byte deserializerLanesEnabled, ref byte deserializerLaneCrossbar, ref byte lmfcOffset, ref byte newSysrefOnRelink,
            ref byte syncbOutSelect, ref byte Np, ref byte syncbOutLvdsMode, ref byte syncbOutLvdsPnInvert, ref byte syncbOutCmosSlewRate, ref byte syncbOutCmosDriveLevel, ref byte enableManualLaneXbar)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly   ) Logging.LogApi("Link.Talise.InitJesd204bDeframer", rw, "Talise.DeframerSelect." + deframerSelect, deviceID, lane0ID, bankID, M, K, scramble, externalSysref, deserializerLanesEnabled, deserializerLaneCrossbar, lmfcOffset, newSysrefOnRelink, syncbOutSelect, Np, syncbOutLvdsMode, syncbOutLvdsPnInvert, syncbOutCmosSlewRate, syncbOutCmosDriveLevel, enableManualLaneXbar);
            if (dllScriptAction == DllScriptActions.LogOnly) return;
            if (hw.Connected)
            {
                // A read sends only 0,0, so deframerSelect reaches the server on writes alone.
                string parms = "0,0";  // default for read does not matter

                if (rw == 1)  //Write
                {
                    // ToString("d") gives the enum's integer value, e.g. a member with value 1
                    // formats as 1, matching the numeric casts used by the other methods.
                    parms = rw + "," + deframerSelect.ToString("d") + "," + deviceID + "," + lane0ID + "," + bankID + "," + M + "," + K
                        + "," + scramble + "," + externalSysref + "," + deserializerLanesEnabled + "," + deserializerLaneCrossbar + "," + lmfcOffset
                        + "," + newSysrefOnRelink + "," + syncbOutSelect + "," + Np + "," + syncbOutLvdsMode + "," + syncbOutLvdsPnInvert + "," + syncbOutCmosSlewRate + "," + syncbOutCmosDriveLevel + "," + enableManualLaneXbar;
                }

                // Form String For PC Server to Execute
                resp = hw.Query("runapifunction talise_init_jesd204bdeframer," + parms); // named pipe cmd + "\n"

                // Any reply containing ERROR fails for reads and writes alike, and the check runs
                // before parsing, so an error reply never reaches byte.Parse.
                if (((string)resp).Contains("ERROR"))
                {
                    String errMsg = "InitJesd204bDeframer threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                else if (rw == 0)   // MCU sends back specially formatted CSV for parsing deframer settings
                {
                    // Each field goes straight to byte, so a value above 255 or a non-numeric
                    // field throws before any ref argument is written.
                    var words = ((string)resp).Split(',').Select(n => byte.Parse(n)).ToList();
                    deviceID = words[0];
                    lane0ID = words[1];
                    bankID = words[2];
                    M = words[3];
                    K = words[4];
                    scramble = words[5];
                    externalSysref = words[6];
                    deserializerLanesEnabled = words[7];
                    deserializerLaneCrossbar = words[8];
                    lmfcOffset = words[9];
                    newSysrefOnRelink = words[10];
                    syncbOutSelect = words[11];
                    Np = words[12];
                    syncbOutLvdsMode = words[13];
                    syncbOutLvdsPnInvert = words[14];
                    syncbOutCmosSlewRate = words[15];
                    syncbOutCmosDriveLevel = words[16];
                    enableManualLaneXbar = words[17];
                }
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }
        public void InitJesd204bDeframer(DeframerSelect deframerSelect, byte deviceID, byte lane0ID, byte bankID, byte M, byte K, byte scramble, byte externalSysref, byte deserializerLanesEnabled, byte deserializerLaneCrossbar,
            byte lmfcOffset, byte newSysrefOnRelink, byte syncbOutSelect, byte Np, byte syncbOutLvdsMode, byte syncbOutLvdsPnInvert, byte syncbOutCmosSlewRate, byte syncbOutCmosDriveLevel, byte enableManualLaneXbar)
        {
            InitJesd204bDeframer(1, deframerSelect, ref deviceID, ref lane0ID, ref bankID, ref M, ref K, ref scramble, ref externalSysref, ref deserializerLanesEnabled, ref deserializerLaneCrossbar,
                                        ref lmfcOffset, ref newSysrefOnRelink, ref syncbOutSelect, ref Np, ref syncbOutLvdsMode, ref syncbOutLvdsPnInvert, ref syncbOutCmosSlewRate, ref syncbOutCmosDriveLevel, ref enableManualLaneXbar);
        }

        /// <summary>
        /// Writes or reads one JESD204B framer, then reads back the Rx and observation Rx settings
        /// to record this framer's Np as RxNprime or OrxNprime for whichever receiver path it
        /// feeds.
        /// </summary>
        public void InitJesd204bFramer(Byte rw, FramerSelect framerSelect, ref byte bankId, ref byte deviceId, ref byte lane0Id, ref byte M, ref byte K, ref byte F, ref byte Np, ref byte scramble,
            ref byte externalSysref, ref byte serializerLanesEnabled, ref byte serializerLaneCrossbar, ref byte lmfcOffset, ref byte newSysrefOnRelink, ref byte syncbInSelect, ref byte overSample,
            ref byte syncbInLvdsMode, ref byte syncbInLvdsPnInvert, ref byte enableManualLaneXbar)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly   ) Logging.LogApi("Link.Talise.InitJesd204bFramer", rw, "Talise.FramerSelect." + framerSelect, bankId, deviceId, lane0Id, M, K, F, Np, scramble, externalSysref, serializerLanesEnabled, serializerLaneCrossbar, lmfcOffset, newSysrefOnRelink, syncbInSelect, overSample, syncbInLvdsMode, syncbInLvdsPnInvert, enableManualLaneXbar);
            if (dllScriptAction == DllScriptActions.LogOnly) return;

            if (hw.Connected)
            {
                // Unlike the deframer read, a framer read names the framer, e.g. 0,1 for a framer
                // whose value is 1.
                string parms = "0," + (uint)framerSelect;  // default for read does not matter

                if (rw == 1)  //Write
                {
                    parms = rw + "," + (uint)framerSelect + "," + bankId + "," + deviceId + "," + lane0Id + "," + M + "," + K + "," + F + "," + Np
                        + "," + scramble + "," + externalSysref + "," + serializerLanesEnabled + "," + serializerLaneCrossbar + "," + lmfcOffset
                        + "," + newSysrefOnRelink + "," + syncbInSelect + "," + overSample + "," + syncbInLvdsMode + "," + syncbInLvdsPnInvert + "," + enableManualLaneXbar;
                }

                // Form String For PC Server to Execute

                resp = hw.Query("runapifunction TALISE_init_jesd204bframer," + parms); // named pipe cmd + "\n"

                // Uses the same ERROR substring check as InitJesd204bDeframer, applied to reads
                // and writes.
                if (((string)resp).Contains("ERROR"))
                {
                    String errMsg = "TALISE_init_jesd204bframer threw error " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly) Logging.LogError(errMsg);
                    throw new InvalidRespException(errMsg);
                }
                else if (rw == 0)    // uController sends back specially formatted CSV for parsing talise params
                {
                    // Eighteen byte fields in the same order as the write request after rw and
                    // framer, with Np at words[6].
                    var words = ((string)resp).Split(',').Select(n => byte.Parse(n)).ToList();
                    bankId = words[0];
                    deviceId = words[1];
                    lane0Id = words[2];
                    M = words[3];
                    K = words[4];
                    F = words[5];
                    Np = words[6];
                    scramble = words[7];
                    externalSysref = words[8];
                    serializerLanesEnabled = words[9];
                    serializerLaneCrossbar = words[10];
                    lmfcOffset = words[11];
                    newSysrefOnRelink = words[12];
                    syncbInSelect = words[13];
                    overSample = words[14];
                    syncbInLvdsMode = words[15];
                    syncbInLvdsPnInvert = words[16];
                    enableManualLaneXbar = words[17];
                }

                // The read-backs run after the framer request, so Np holds the value just written
                // or read. The local starting values are overwritten by each read, and each read
                // replaces resp and refreshes RxChannelsConfigured or OrxChannelsConfigured.
                byte rwState = 0;
                RxChannel rxChannels = RxChannel.RxOff;
                FramerSelect rxFrmrSel = FramerSelect.FramerA;
                InitRxSettings(rwState, ref rxChannels, ref rxFrmrSel);
                // A disabled Rx path sets RxNprime to 16, an enabled path on this framer takes Np,
                // and a path on another framer leaves RxNprime as it was; e.g. Rx on FramerA while
                // this call configures FramerA with Np 12 gives RxNprime 12.
                if (rxChannels == RxChannel.RxOff) RxNprime = 16;
                else if (rxFrmrSel == framerSelect) RxNprime = Np;

                ObsRxChannel orxChannels = ObsRxChannel.ObsRxOff;
                ObsRxLoSource obsLoSel = ObsRxLoSource.RfPll;
                FramerSelect obsFrmrSel = FramerSelect.FramerA;
                InitObsRxSettings(rwState, ref orxChannels, ref obsLoSel, ref obsFrmrSel);
                // The observation path follows the same rule, so one framer call can update both
                // RxNprime and OrxNprime when both paths use that framer.
                if (orxChannels == ObsRxChannel.ObsRxOff) OrxNprime = 16;
                else if (obsFrmrSel == framerSelect) OrxNprime = Np;
            }
            else throw new System.InvalidOperationException("No Hardware Connection");
        }
    }
}
