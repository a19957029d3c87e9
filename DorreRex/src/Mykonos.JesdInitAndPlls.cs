using System;
using System.Linq;


namespace DorreRex
{
    /// <summary>
    /// Class for interfacing with Mykonos Transceiver
    /// </summary>
    public sealed partial class Mykonos
    {
        #region JESD204B FRAMER / DEFRAMER INIT / LOAD

        /// <summary>
        /// Initialize jesd204b deframer
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="laneID"></param>
        /// <param name="bankID"></param>
        /// <param name="M"></param>
        /// <param name="K"></param>
        /// <param name="scramble"></param>
        /// <param name="externalSysref"></param>
        /// <param name="deserializerLanesEnabled"></param>
        /// <param name="deserializerLaneCrossbar"></param>
        /// <param name="eqSetting"></param>
        /// <param name="invertLanePolarity"></param>
        /// <param name="enableAutoChanXbar"></param>
        /// <param name="lmfcOffset"></param>
        /// <param name="newSysrefOnRelink"></param>
        public void init_jesd204bdeframer(byte deviceID, byte laneID, byte bankID, byte M, byte K, byte scramble,
                                            byte externalSysref, byte deserializerLanesEnabled, byte deserializerLaneCrossbar,
                                            byte eqSetting, byte invertLanePolarity, byte enableAutoChanXbar, byte lmfcOffset,
                                            byte newSysrefOnRelink)
        {
            // Passed by ref only because the full overload needs a variable; its value after the
            // call is not used.
            byte enableManLaneXbar = 0;
            // Writes always go through the full overload with rw set to 1, and the manual lane
            // crossbar flag is always sent as 0 from here, so this overload cannot turn it on.
            init_jesd204bdeframer(1, ref deviceID, ref laneID, ref bankID, ref M, ref K, ref scramble,
                                     ref externalSysref, ref deserializerLanesEnabled, ref deserializerLaneCrossbar,
                                     ref eqSetting, ref invertLanePolarity, ref enableAutoChanXbar, ref lmfcOffset,
                                     ref newSysrefOnRelink, ref enableManLaneXbar);
        }

        /// <summary>
        /// Initialize jesd204b framer
        /// </summary>s
        /// <param name="rw">set 0 to read or 1 to write</param>
        /// <param name="bankId"></param>
        /// <param name="deviceId"></param>
        /// <param name="laneId"></param>
        /// <param name="M"></param>
        /// <param name="K"></param>
        /// <param name="scramble"></param>
        /// <param name="externalSysref"></param>
        /// <param name="serializerLanesEnabled"></param>
        /// <param name="serializerLaneCrossbar"></param>
        /// <param name="serializerAmplitude"></param>
        /// <param name="preEmphasis"></param>
        /// <param name="invertLanePolarity"></param>
        /// <param name="lmfcOffset"></param>
        /// <param name="newSysrefOnRelink"></param>
        /// <param name="enableAutoChanXbar"></param>
        /// <param name="obsRxSyncbSelect"></param>
        /// <param name="overSample"></param>
        public void init_jesd204bframer(byte rw, ref byte bankId, ref byte deviceId, ref byte laneId, ref byte M,
                                            ref byte K, ref byte scramble, ref byte externalSysref, ref byte serializerLanesEnabled,
                                            ref byte serializerLaneCrossbar, ref byte serializerAmplitude, ref byte preEmphasis,
                                            ref byte invertLanePolarity, ref byte lmfcOffset, ref byte newSysrefOnRelink,
                                            ref byte enableAutoChanXbar, ref byte obsRxSyncbSelect, ref byte overSample)
        {
            // This overload has no manual lane crossbar parameter, so a write always sends 0 in
            // the last field, and a value read back into this local is dropped when the method
            // returns.
            byte enableManualLaneXbar = 0;
            if (hw.Connected)
            {
                // A read sends only "0", the rw flag, and no settings; the server is expected to
                // reply with the current framer settings.
                string parmstr = "0";

                //Assemble parameter string for set
                if (rw == 1)
                {
                    // The field order is the wire format and must match what the server unpacks:
                    // rw, 17 framer settings up to obsRxSyncbSelect, a literal "0", then
                    // overSample and the manual lane crossbar flag, 20 fields in all. The literal
                    // "0" sits where the read reply carries a value that this method does not set.
                    // Inserting, removing or reordering a field shifts every later value on the
                    // server side.
                    parmstr = rw.ToString() + "," +
                               bankId.ToString() + ","
                             + deviceId.ToString() + "," +
                               laneId.ToString() + "," +
                               M.ToString() + "," +
                               K.ToString() + "," +
                               scramble.ToString() + "," +
                               externalSysref.ToString() + "," +
                               serializerLanesEnabled.ToString() + ","
                             + serializerLaneCrossbar.ToString() + "," +
                               serializerAmplitude.ToString() + "," +
                               preEmphasis.ToString() + "," +
                               invertLanePolarity.ToString() + "," +
                               lmfcOffset.ToString() + "," +
                               newSysrefOnRelink.ToString() + "," +
                               enableAutoChanXbar.ToString() + ","
                             + obsRxSyncbSelect.ToString() + "," +
                               "0" + "," +
                               overSample.ToString() + ","
                             + enableManualLaneXbar.ToString();
                }

                //Send function request
                resp = hw.Query("runapifunction mykonos_init_jesd204bframer," + parmstr);

                //Parse & return attributes
                if (rw == 0)
                {
                    // byte.Parse throws FormatException on an error text or an empty field, and
                    // OverflowException on any value above 255, so a server error reply surfaces
                    // here instead of as an ERROR check. A reply with fewer than 19 fields throws
                    // ArgumentOutOfRangeException partway through the assignments below, after
                    // some ref parameters have already been overwritten.
                    var Attrs = resp.Split(',').Select(n => byte.Parse(n)).ToList();

                    // Reply indices line up with the write fields without the leading rw flag:
                    // index 0 is bankId, and index 16 is the slot filled by the literal "0" on a
                    // write.
                    bankId = Attrs[0];
                    deviceId = Attrs[1];
                    laneId = Attrs[2];
                    M = Attrs[3];
                    K = Attrs[4];
                    scramble = Attrs[5];
                    externalSysref = Attrs[6];
                    serializerLanesEnabled = Attrs[7];
                    serializerLaneCrossbar = Attrs[8];
                    serializerAmplitude = Attrs[9];
                    preEmphasis = Attrs[10];
                    invertLanePolarity = Attrs[11];
                    lmfcOffset = Attrs[12];
                    newSysrefOnRelink = Attrs[13];
                    enableAutoChanXbar = Attrs[14];
                    obsRxSyncbSelect = Attrs[15];
                    var enManLaneXbar = Attrs[16]; //Note: read only & not used within this function
                    overSample = Attrs[17];
                    // Assigned to a local in this overload, so the caller never sees this value.
                    enableManualLaneXbar = Attrs[18];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Initialize jesd204b framer
        /// </summary>s
        /// <param name="rw">set 0 to read or 1 to write</param>
        /// <param name="bankId"></param>
        /// <param name="deviceId"></param>
        /// <param name="laneId"></param>
        /// <param name="M"></param>
        /// <param name="K"></param>
        /// <param name="scramble"></param>
        /// <param name="externalSysref"></param>
        /// <param name="serializerLanesEnabled"></param>
        /// <param name="serializerLaneCrossbar"></param>
        /// <param name="serializerAmplitude"></param>
        /// <param name="preEmphasis"></param>
        /// <param name="invertLanePolarity"></param>
        /// <param name="lmfcOffset"></param>
        /// <param name="newSysrefOnRelink"></param>
        /// <param name="enableAutoChanXbar"></param>
        /// <param name="obsRxSyncbSelect"></param>
        /// <param name="overSample"></param>
        /// <param name="enableManualLaneXbar"></param>
        public void init_jesd204bframer(byte rw, ref byte bankId, ref byte deviceId, ref byte laneId, ref byte M,
                                           ref byte K, ref byte scramble, ref byte externalSysref, ref byte serializerLanesEnabled,
                                           ref byte serializerLaneCrossbar, ref byte serializerAmplitude, ref byte preEmphasis,
                                           ref byte invertLanePolarity, ref byte lmfcOffset, ref byte newSysrefOnRelink,
                                           ref byte enableAutoChanXbar, ref byte obsRxSyncbSelect, ref byte overSample,
                                           ref byte enableManualLaneXbar)
        {
            // Same protocol as the overload above, except that the manual lane crossbar flag is a
            // ref parameter, so a caller can set it on a write and receive it on a read.
            if (hw.Connected)
            {
                // With rw other than 1, only the rw flag is sent; with rw other than 0, the reply
                // is stored in resp but not parsed.
                string parmstr = "0";

                //Assemble parameter string for set
                if (rw == 1)
                {
                    // Field order is fixed by the server: rw, settings through obsRxSyncbSelect, a
                    // literal "0", overSample, then enableManualLaneXbar. Keep it in step with the
                    // index order used when parsing a read.
                    parmstr = rw.ToString() + "," +
                               bankId.ToString() + ","
                             + deviceId.ToString() + "," +
                               laneId.ToString() + "," +
                               M.ToString() + "," +
                               K.ToString() + "," +
                               scramble.ToString() + "," +
                               externalSysref.ToString() + "," +
                               serializerLanesEnabled.ToString() + ","
                             + serializerLaneCrossbar.ToString() + "," +
                               serializerAmplitude.ToString() + "," +
                               preEmphasis.ToString() + "," +
                               invertLanePolarity.ToString() + "," +
                               lmfcOffset.ToString() + "," +
                               newSysrefOnRelink.ToString() + "," +
                               enableAutoChanXbar.ToString() + ","
                             + obsRxSyncbSelect.ToString() + "," +
                               "0" + "," +
                               overSample.ToString() + ","
                             + enableManualLaneXbar.ToString();
                }

                //Send function request
                resp = hw.Query("runapifunction mykonos_init_jesd204bframer," + parmstr);

                //Parse & return attributes
                if (rw == 0)
                {
                    // Any non-numeric field or value above 255 throws from byte.Parse, and a reply
                    // shorter than 19 fields throws while assigning, leaving earlier ref
                    // parameters already updated.
                    var Attrs = resp.Split(',').Select(n => byte.Parse(n)).ToList();

                    bankId = Attrs[0];
                    deviceId = Attrs[1];
                    laneId = Attrs[2];
                    M = Attrs[3];
                    K = Attrs[4];
                    scramble = Attrs[5];
                    externalSysref = Attrs[6];
                    serializerLanesEnabled = Attrs[7];
                    serializerLaneCrossbar = Attrs[8];
                    serializerAmplitude = Attrs[9];
                    preEmphasis = Attrs[10];
                    invertLanePolarity = Attrs[11];
                    lmfcOffset = Attrs[12];
                    newSysrefOnRelink = Attrs[13];
                    enableAutoChanXbar = Attrs[14];
                    obsRxSyncbSelect = Attrs[15];
                    // Read from the slot that a write fills with "0"; it is not passed back to the
                    // caller.
                    var enManLaneXbar = Attrs[16];
                    overSample = Attrs[17];
                    // Index 18 holds the manual lane crossbar flag, the last field, matching the
                    // last field of a write.
                    enableManualLaneXbar = Attrs[18];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Initializes jesd204bframer with settings as specified
        /// </summary>
        /// <param name="bankId"></param>
        /// <param name="deviceId"></param>
        /// <param name="laneId"></param>
        /// <param name="M"></param>
        /// <param name="K"></param>
        /// <param name="scramble"></param>
        /// <param name="externalSysref"></param>
        /// <param name="serializerLanesEnabled"></param>
        /// <param name="serializerLaneCrossbar"></param>
        /// <param name="serializerAmplitude"></param>
        /// <param name="preEmphasis"></param>
        /// <param name="invertLanePolarity"></param>
        /// <param name="lmfcOffset"></param>
        /// <param name="newSysrefOnRelink"></param>
        /// <param name="enableAutoChanXbar"></param>
        /// <param name="obsRxSyncbSelect"></param>
        /// <param name="overSample"></param>
        public void init_jesd204bframer(byte bankId, byte deviceId, byte laneId, byte M, byte K, byte scramble,
                                            byte externalSysref, byte serializerLanesEnabled, byte serializerLaneCrossbar,
                                            byte serializerAmplitude, byte preEmphasis, byte invertLanePolarity, byte lmfcOffset,
                                            byte newSysrefOnRelink, byte enableAutoChanXbar, byte obsRxSyncbSelect, byte overSample)


        {
            // Always written as 0; this wrapper has no way to enable manual lane crossbar and
            // discards anything the call leaves in this local.
            byte junk = 0;
            // rw is 1, so this call only writes and no ref value is changed from the caller's
            // point of view.
            init_jesd204bframer(1, ref bankId, ref deviceId, ref laneId, ref M, ref K, ref scramble,
                                     ref externalSysref, ref serializerLanesEnabled, ref serializerLaneCrossbar,
                                     ref serializerAmplitude, ref preEmphasis, ref invertLanePolarity, ref lmfcOffset,
                                     ref newSysrefOnRelink, ref enableAutoChanXbar, ref obsRxSyncbSelect, ref overSample,
                                     ref junk);
        }

        /// <summary>
        /// Initializes Observation jesd204bframer with settings as specified
        /// </summary>
        /// <param name="bankId"></param>
        /// <param name="deviceId"></param>
        /// <param name="laneId"></param>
        /// <param name="M"></param>
        /// <param name="K"></param>
        /// <param name="scramble"></param>
        /// <param name="externalSysref"></param>
        /// <param name="serializerLanesEnabled"></param>
        /// <param name="serializerLaneCrossbar"></param>
        /// <param name="serializerAmplitude"></param>
        /// <param name="preEmphasis"></param>
        /// <param name="invertLanePolarity"></param>
        /// <param name="lmfcOffset"></param>
        /// <param name="newSysrefOnRelink"></param>
        /// <param name="enableAutoChanXbar"></param>
        /// <param name="obsRxSyncbSelect"></param>
        /// <param name="overSample"></param>
        public void init_obsRxFramer(byte bankId, byte deviceId, byte laneId, byte M, byte K, byte scramble,
                                            byte externalSysref, byte serializerLanesEnabled, byte serializerLaneCrossbar,
                                            byte serializerAmplitude, byte preEmphasis, byte invertLanePolarity, byte lmfcOffset,
                                            byte newSysrefOnRelink, byte enableAutoChanXbar, byte obsRxSyncbSelect, byte overSample)

        {
            // Always written as 0 as the manual lane crossbar flag for the observation framer.
            byte junk = 0;
            // rw is 1, so this sends the settings to the observation framer command and parses
            // nothing back.
            init_obsRxFramer(1, ref bankId, ref deviceId, ref laneId, ref M, ref K, ref scramble,
                                ref externalSysref, ref serializerLanesEnabled, ref serializerLaneCrossbar,
                                ref serializerAmplitude, ref preEmphasis, ref invertLanePolarity, ref lmfcOffset,
                                ref newSysrefOnRelink, ref enableAutoChanXbar, ref obsRxSyncbSelect, ref overSample,
                                ref junk);
        }

        /// <summary>
        /// Initialize obs jesd204bframer
        /// </summary>s
        /// <param name="rw">set 0 to read or 1 to write</param>
        /// <param name="bankId"></param>
        /// <param name="deviceId"></param>
        /// <param name="laneId"></param>
        /// <param name="M"></param>
        /// <param name="K"></param>
        /// <param name="scramble"></param>
        /// <param name="externalSysref"></param>
        /// <param name="serializerLanesEnabled"></param>
        /// <param name="serializerLaneCrossbar"></param>
        /// <param name="serializerAmplitude"></param>
        /// <param name="preEmphasis"></param>
        /// <param name="invertLanePolarity"></param>
        /// <param name="lmfcOffset"></param>
        /// <param name="newSysrefOnRelink"></param>
        /// <param name="enableAutoChanXbar"></param>
        /// <param name="obsRxSyncbSelect"></param>
        /// <param name="overSample"></param>
        public void init_obsRxFramer(byte rw, ref byte bankId, ref byte deviceId, ref byte laneId, ref byte M,
                                            ref byte K, ref byte scramble, ref byte externalSysref, ref byte serializerLanesEnabled,
                                            ref byte serializerLaneCrossbar, ref byte serializerAmplitude, ref byte preEmphasis,
                                            ref byte invertLanePolarity, ref byte lmfcOffset, ref byte newSysrefOnRelink,
                                            ref byte enableAutoChanXbar, ref byte obsRxSyncbSelect, ref byte overSample)
        {
            // This overload has no manual lane crossbar parameter: a write sends 0 for it, and a
            // read stores the value only in this local.
            byte enableManualLaneXbar = 0;
            if (hw.Connected)
            {
                // A read sends only the rw flag "0".
                string parmstr = "0";

                //Assemble parameter string for set
                if (rw == 1)
                {
                    // Same 20-field layout as the Rx framer command, sent to the observation
                    // framer function instead; the literal "0" holds the slot between
                    // obsRxSyncbSelect and overSample.
                    parmstr = rw.ToString() + "," +
                               bankId.ToString() + ","
                             + deviceId.ToString() + "," +
                               laneId.ToString() + "," +
                               M.ToString() + "," +
                               K.ToString() + "," +
                               scramble.ToString() + "," +
                               externalSysref.ToString() + "," +
                               serializerLanesEnabled.ToString() + ","
                             + serializerLaneCrossbar.ToString() + "," +
                               serializerAmplitude.ToString() + "," +
                               preEmphasis.ToString() + "," +
                               invertLanePolarity.ToString() + "," +
                               lmfcOffset.ToString() + "," +
                               newSysrefOnRelink.ToString() + "," +
                               enableAutoChanXbar.ToString() + ","
                             + obsRxSyncbSelect.ToString() + "," +
                               "0" + "," +
                               overSample.ToString() + ","
                             + enableManualLaneXbar.ToString();
                }

                //Send function request
                resp = hw.Query("runapifunction mykonos_init_obsRxFramer," + parmstr);

                //Parse & return attributes
                if (rw == 0)
                {
                    // Throws FormatException or OverflowException on a non-numeric field or one
                    // above 255, and ArgumentOutOfRangeException on a reply shorter than 19 fields
                    // after some ref values have already been set.
                    var Attrs = resp.Split(',').Select(n => byte.Parse(n)).ToList();

                    bankId = Attrs[0];
                    deviceId = Attrs[1];
                    laneId = Attrs[2];
                    M = Attrs[3];
                    K = Attrs[4];
                    scramble = Attrs[5];
                    externalSysref = Attrs[6];
                    serializerLanesEnabled = Attrs[7];
                    serializerLaneCrossbar = Attrs[8];
                    serializerAmplitude = Attrs[9];
                    preEmphasis = Attrs[10];
                    invertLanePolarity = Attrs[11];
                    lmfcOffset = Attrs[12];
                    newSysrefOnRelink = Attrs[13];
                    enableAutoChanXbar = Attrs[14];
                    obsRxSyncbSelect = Attrs[15];
                    var enManLaneXbar = Attrs[15];
                    overSample = Attrs[17];
                    // Index 18 is the last of the 19 reply fields; here it only reaches a local.
                    enableManualLaneXbar = Attrs[18];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Initialize obs jesd204bframer
        /// </summary>s
        /// <param name="rw">set 0 to read or 1 to write</param>
        /// <param name="bankId"></param>
        /// <param name="deviceId"></param>
        /// <param name="laneId"></param>
        /// <param name="M"></param>
        /// <param name="K"></param>
        /// <param name="scramble"></param>
        /// <param name="externalSysref"></param>
        /// <param name="serializerLanesEnabled"></param>
        /// <param name="serializerLaneCrossbar"></param>
        /// <param name="serializerAmplitude"></param>
        /// <param name="preEmphasis"></param>
        /// <param name="invertLanePolarity"></param>
        /// <param name="lmfcOffset"></param>
        /// <param name="newSysrefOnRelink"></param>
        /// <param name="enableAutoChanXbar"></param>
        /// <param name="obsRxSyncbSelect"></param>
        /// <param name="overSample"></param>
        /// <param name="enableManualLaneXbar"></param>
        public void init_obsRxFramer(byte rw, ref byte bankId, ref byte deviceId, ref byte laneId, ref byte M,
                                           ref byte K, ref byte scramble, ref byte externalSysref, ref byte serializerLanesEnabled,
                                           ref byte serializerLaneCrossbar, ref byte serializerAmplitude, ref byte preEmphasis,
                                           ref byte invertLanePolarity, ref byte lmfcOffset, ref byte newSysrefOnRelink,
                                           ref byte enableAutoChanXbar, ref byte obsRxSyncbSelect, ref byte overSample,
                                           ref byte enableManualLaneXbar)
        {
            // Full observation framer overload; enableManualLaneXbar travels both ways: sent last
            // on a write, returned from index 18 on a read.
            if (hw.Connected)
            {
                // Reads send only "0"; writes replace this with the full parameter list.
                string parmstr = "0";

                //Assemble parameter string for set
                if (rw == 1)
                {
                    // Field order must match the server exactly; one field more or less shifts
                    // every later value.
                    parmstr = rw.ToString() + "," +
                               bankId.ToString() + ","
                             + deviceId.ToString() + "," +
                               laneId.ToString() + "," +
                               M.ToString() + "," +
                               K.ToString() + "," +
                               scramble.ToString() + "," +
                               externalSysref.ToString() + "," +
                               serializerLanesEnabled.ToString() + ","
                             + serializerLaneCrossbar.ToString() + "," +
                               serializerAmplitude.ToString() + "," +
                               preEmphasis.ToString() + "," +
                               invertLanePolarity.ToString() + "," +
                               lmfcOffset.ToString() + "," +
                               newSysrefOnRelink.ToString() + "," +
                               enableAutoChanXbar.ToString() + ","
                             + obsRxSyncbSelect.ToString() + "," +
                               "0" + "," +
                               overSample.ToString() + ","
                             + enableManualLaneXbar.ToString();
                }

                //Send function request
                resp = hw.Query("runapifunction mykonos_init_obsRxFramer," + parmstr);

                //Parse & return attributes
                if (rw == 0)
                {
                    // A reply with fewer than 19 numeric fields, or one above 255, throws here or
                    // during the assignments.
                    var Attrs = resp.Split(',').Select(n => byte.Parse(n)).ToList();

                    bankId = Attrs[0];
                    deviceId = Attrs[1];
                    laneId = Attrs[2];
                    M = Attrs[3];
                    K = Attrs[4];
                    scramble = Attrs[5];
                    externalSysref = Attrs[6];
                    serializerLanesEnabled = Attrs[7];
                    serializerLaneCrossbar = Attrs[8];
                    serializerAmplitude = Attrs[9];
                    preEmphasis = Attrs[10];
                    invertLanePolarity = Attrs[11];
                    lmfcOffset = Attrs[12];
                    newSysrefOnRelink = Attrs[13];
                    enableAutoChanXbar = Attrs[14];
                    obsRxSyncbSelect = Attrs[15];
                    var enManLaneXbar = Attrs[15];
                    overSample = Attrs[17];
                    // Returned to the caller through ref, unlike the overload without this
                    // parameter.
                    enableManualLaneXbar = Attrs[18];
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }


        #endregion

        #region INITIALIZATION



        /// <summary>
        /// Load setup file
        /// </summary>
        /// <param name="iniFilename">Path to header file</param>
        public void loadsetup_file(string iniFilename)
        {
            if (hw.Connected)
            {
                // The path is appended as is after a comma, so it is passed as the last field of
                // the command text.
                resp = hw.Query("runapifunction mykonos_loadsetup_file," + iniFilename);

                // Success means the reply equals ack exactly; any other text, including ack with
                // extra characters, is reported as a failure.
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos setup file load: " + resp);
                }

            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Runs device initialization script, as structured in the device header file. 
        /// </summary>
        public void initialize()
        {
            if (hw.Connected)
            {
                // Device initialization takes no arguments; any reply other than ack throws with
                // the reply text included.
                resp = hw.Query("runapifunction mykonos_initialize");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos device initialization: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Resets the device through the SPI reset pin 
        /// </summary>
        public void resetDevice()
        {
            if (hw.Connected)
            {
                // Any reply other than exactly ack throws, so a caller never continues past a
                // failed reset.
                resp = hw.Query("runapifunction mykonos_resetDevice");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos device reset: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the device revision from the Mykonos device.
        /// </summary>
        /// <param name="deviceRev">Reference to return device rev value</param>
        public void getDeviceRev(ref byte deviceRev)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getDeviceRev");

                // A reply containing ERROR throws; anything else must parse as a byte from 0 to
                // 255, or byte.Parse throws.
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR reading Mykonos device rev: " + resp);
                }

                // Non-numeric text that does not contain ERROR throws FormatException here.
                deviceRev = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the product ID from the Mykonos device
        /// </summary>
        /// <param name="productId">Reference to return device product ID</param>
        public void getProductId(ref byte productId)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getProductId");

                // Error replies are recognised by the substring ERROR; other replies must be a
                // number from 0 to 255.
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR in Mykonos getProductId: " + resp);
                }

                productId = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function allows for a wait operation until a particular internal event has been asserted. 
        /// The event could either have been asserted already or it might assert in the future. 
        /// 
        /// Functions such as this one (that wait for a particular event in the BBIC) typically have a 
        /// timeout parameter.
        /// </summary>
        /// <param name="mykonosEvent">Assigns the event to wait for</param>
        /// <param name="timeout_us">Sets the timeout for the event to complete, after which an 
        /// error will be returned (if timeout_us is zero then no timeout checking will occur)</param>
        public void waitForEvent(WAIT_EVENT mykonosEvent, uint timeout_us)
        {
            if (hw.Connected)
            {
                // The enum is sent as its numeric value, and timeout_us is passed on unchanged, so
                // 0 disables the timeout on the device side.
                resp = hw.Query("runapifunction MYKONOS_waitForEvent," + (uint)mykonosEvent + "," + timeout_us);

                // Any reply other than ack throws, including a timeout reported by the server.
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos device reset: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Gets processed event status from a queue. Any subsequent calls would return the event status 
        /// of another event that is stored in the queue. This function can be used to check the status of 
        /// various processed events in an asynchronous fashion.
        /// </summary>
        /// <param name="mykonosEvent"></param>
        /// <param name="eventDone"></param>
        public void readEventStatus(WAIT_EVENT mykonosEvent, ref byte eventDone)
        {
            if (hw.Connected)
            {
                // The event is sent as its numeric enum value.
                resp = hw.Query("runapifunction MYKONOS_readEventStatus," + (uint)mykonosEvent);

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos readEventStatus: " + resp);
                }

                // eventDone is only written after the ERROR check passes; on any exception the
                // caller's value is left as it was.
                eventDone = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Initializes the digital clocks after clocks/config are setup and SYSREF received.
        /// </summary>
        public void initDigitalClocks()
        {
            if (hw.Connected)
            {
                // Any reply other than exactly ack throws with the reply text.
                resp = hw.Query("runapifunction mykonos_initDigitalClocks");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos digital clock initialization: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region PLL CONTROL

        /// <summary>
        /// Sets the RF frequency of the LO1 or LO2 PLL. Valid frequencies of the phase locked loops
        /// are 650Mhz to 1.344Ghz, but may require different frequency band defined in VCO Cal 
        /// Config in HDL.
        /// </summary>
        /// <param name="pllName">Enum BBPLL/RX1/RX2/OBS/TX1/TX2</param>
        /// <param name="rfPllFrequency_Hz">uint64_t value for frequency in Hz</param>
        public void setRfPllFrequency(PLLNAME pllName, ulong rfPllFrequency_Hz)
        {
            if (hw.Connected)
            {
                // The PLL enum is sent as its numeric value, and the frequency as a whole number
                // of Hz; for example, 2.6 GHz goes out as 2600000000.
                resp = hw.Query("runapifunction mykonos_setRfPllFrequency," + (uint)pllName + "," + rfPllFrequency_Hz);

                // Range checking is left to the server; anything but ack throws.
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos RF PLL frequency setup: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Sets the RF frequency of the LO1 or LO2 PLL. Valid frequencies of the phase locked loops
        /// are 650Mhz to 1.344Ghz, but may require different frequency band defined in VCO Cal 
        /// Config in HDL.
        /// </summary>
        /// <param name="pllName">Enum BBPLL/RX1/RX2/OBS/TX1/TX2</param>
        /// <param name="rfPllFrequency_Hz">Reference to uint64_t value for frequency in Hz</param>
        public void getRfPllFrequency(PLLNAME pllName, ref ulong rfPllFrequency_Hz)
        {
            if (hw.Connected)
            {
                // Only the PLL number is sent; the reply is expected to be one decimal Hz value.
                resp = hw.Query("runapifunction mykonos_getRfPllFrequency," + (uint)pllName);

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during reading Mykonos RF PLL frequency: " + resp);
                }

                // ulong.Parse throws on a negative sign, non-numeric text or a value beyond the
                // ulong range.
                rfPllFrequency_Hz = ulong.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets loop bandwidth in kHz and a stability value for one PLL; both are sent as decimal
        /// numbers after the PLL's enum value, and any reply other than ack throws.
        /// </summary>
        public void setRfPllLoopFilter(PLLNAME pllName, ushort loopBandwidth_kHz, byte stability)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_setRfPllLoopFilter," + (uint)pllName + "," +
                                loopBandwidth_kHz + "," + stability);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos RF PLL loop filter bandwidth and stability: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads loop bandwidth and stability for one PLL from a two-field reply, bandwidth first.
        /// </summary>
        public void getRfPllLoopFilter(PLLNAME pllName, ref ushort loopBandwidth_kHz, ref byte stability)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_getRfPllLoopFilter," + (uint)pllName);

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during reading Mykonos RF PLL loop filter bandwidth and stability: " + resp);
                }

                // Both fields are parsed as ushort, so each must be from 0 to 65535, and the reply
                // needs at least two fields or indexing throws.
                var attrs = resp.Split(',').Select(n => ushort.Parse(n)).ToList();
                loopBandwidth_kHz = attrs[0];
                // The cast to byte keeps only the low 8 bits, so a stability of 256 would arrive
                // as 0.
                stability = (byte)attrs[1];
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Function to check the lock status of the BB PLL, the TX LO1 PLL, the TX LO2 PLL, the RX LO1 PLL, and 
        /// the RX LO2 PLL and return the values back as a byte. The returned value can be checked in the 
        /// following ways:
        /// If Bit[6] (value = 0x40) of pllStatus is SET => BB PLL is LOCKED
        /// If Bit[5] (value = 0x20) of pllStatus is SET => TX LO1 PLL is LOCKED
        /// If Bit[4] (value = 0x10) of pllStatus is SET => TX LO2 PLL is LOCKED
        /// If Bit[3] (value = 0x08) of pllStatus is SET => RX LO1 PLL is LOCKED
        /// If Bit[2] (value = 0x04) of pllStatus is SET => RX LO2 PLL is LOCKED
        /// </summary>
        /// <returns>returns bitfield of 5 values indicating the lock statuses of PLLs as described above</returns>
        public byte checkPllsLockStatus()
        {
            if (hw.Connected)
            {
                // The reply is a lock bitmask; for example, 0x7C, or 124, means all five PLLs
                // listed above are locked.
                resp = hw.Query("runapifunction mykonos_checkPllsLockStatus");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR checking PLL lock status: " + resp);
                }

                // Parsed as decimal text, so the server must send 124 rather than 0x7C.
                return byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region GAIN / ATTENUATION CONTROL

        /// <summary>
        /// This function overrides AGC mode for indicated Rx channel, sets receiver manual gain 
        /// index from previously stored Rx1 gain table value, provided it is within the min gain Index and max 
        /// gain Index for the corresponding channel.
        /// </summary>
        /// <param name="gainIndex">manual gain index for indicated Rx channel.</param>
        public void setRx1ManualGain(byte gainIndex)
        {
            if (hw.Connected)
            {
                // The index is sent as a decimal byte; range checking against the gain table
                // happens on the device side, and any reply other than ack throws.
                resp = hw.Query("runapifunction mykonos_setRx1ManualGain," + gainIndex);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos manual Rx1 gain setting: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function overrides AGC mode for indicated Rx channel, sets receiver manual gain 
        /// index from previously stored Rx1 gain table value, provided it is within the min gain Index and max 
        /// gain Index for the corresponding channel.
        /// </summary>
        /// <param name="gainIndex">manual gain index for indicated Rx channel.</param>
        public void setRx2ManualGain(byte gainIndex)
        {
            if (hw.Connected)
            {
                // Same as the Rx1 setter, sent to the Rx2 gain function.
                resp = hw.Query("runapifunction mykonos_setRx2ManualGain," + gainIndex);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos manual Rx2 gain setting: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets which channel the Observation Path Crossbar directs into the Sniffer receiver
        /// </summary>
        /// <param name="snifferChannel">Enum SNIFFER/RX1/RX2</param>
        public void setSnifferChannel(SNIFFER_CHANNEL snifferChannel)
        {
            if (hw.Connected)
            {
                // The enum is sent as its numeric value.
                resp = hw.Query("runapifunction MYKONOS_setSnifferChannel," + (uint)snifferChannel);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos setSnifferChannel: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets which TxLO would be passed as default to the Sniffer LO MUX before any PLL lock occurs
        /// </summary>
        /// <param name="defaultObsRxPath">enum TXLO1/TXLO2</param>
        public void setDefaultObsRxPath(OBSRXCHANNEL defaultObsRxPath)
        {
            if (hw.Connected)
            {
                // The enum is sent as its numeric value; any reply other than ack throws.
                resp = hw.Query("runapifunction MYKONOS_setDefaultObsRxPath," + (uint)defaultObsRxPath);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos setDefaultObsRxPath: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// This function sets the Obs Rx source to the indicated source. This function messes 
        /// with the obs mixer (if the obs mixer is enabled) based on obs mixer look up table for the observation Rx 
        /// source. This function sets the obs path crossbar register and also affects receiver input muxes. This 
        /// function only works if obs mixer mode is disabled, but the obs mixer will be put on when it calls the 
        /// setObsRxMixerGain1 function
        /// </summary>
        /// <param name="obsRxOn">Radio receiver ON / Tx1 / Tx2</param>
        public void setObsRxPathSource(OBSRXCHANNEL obsRxOn)
        {
            if (hw.Connected)
            {
                // The source is sent as its numeric enum value.
                resp = hw.Query("runapifunction mykonos_setObsRxPathSource," + (uint)obsRxOn);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos setObsRxPathSource: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Returns the currently setup Observation Rx source. 
        /// </summary>
        /// <param name="obsRxChannel">Radio receiver ON / Tx1 / Tx2</param>
        public void getObsRxPathSource(ref OBSRXCHANNEL obsRxChannel)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_getObsRxPathSource");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos getObsRxPathSource: " + resp);
                }

                // The reply number is cast to the enum without checking, so an unknown number
                // gives an enum value with no name.
                obsRxChannel = (OBSRXCHANNEL)(uint.Parse(resp));
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Attenuation setting for Tx1 Channel
        /// </summary>
        /// <param name="attenuation_dB">Resolution is 50 millibels so 10000 is 10dB attenuation.  Values 
        /// greater than 41950 will be set to 41950 (clipped at 41.950dB).</param>
        public void setTx1Attenuation(double attenuation_dB)
        {
            // Holds attenuation in thousandths of a dB.
            int val = 0;
            if (hw.Connected)
            {
                //Convert attenuation value to unsigned int for use by API
                val = Convert.ToUInt16(attenuation_dB * 1000);

                //Send query request
                resp = hw.Query("runapifunction mykonos_setTx1Attenuation," + val);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos Tx1 attenuation setting: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");

            }
        }

        /// <summary>
        ///  Attenuation setting for Tx2 Channel
        /// </summary>
        /// <param name="attenuation_dB">Resolution is 50 millibels so 10000 is 10dB attenuation.  Values 
        /// greater than 41950 will be set to 41950 (clipped at 41.950dB).</param>
        public void setTx2Attenuation(double attenuation_dB)
        {
            // Same scaling as Tx1: thousandths of a dB in a 16-bit unsigned range.
            var val = 0;
            if (hw.Connected)
            {
                //Convert attenuation value to unsigned int for use by API
                val = Convert.ToUInt16(attenuation_dB * 1000);

                //Send query request
                resp = hw.Query("runapifunction mykonos_setTx2Attenuation," + val);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos Tx2 attenuation setting: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");

            }
        }

        /// <summary>
        /// Attenuation setting for Tx1 Channel
        /// </summary>
        /// <param name="attenuation_dB">Resolution is 50 millibels so 10000 is 10dB attenuation.  Values 
        /// greater than 41950 will be set to 41950 (clipped at 41.950dB).</param>
        public void getTx1Attenuation(ref double attenuation_dB)
        {
            // The device value is in thousandths of a dB.
            UInt16 val = 0;
            if (hw.Connected)
            {
                //Send query request
                resp = hw.Query("runapifunction MYKONOS_getTx1Attenuation");

                // A reply containing ERROR throws before parsing; other replies must be from 0 to
                // 65535.
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during reading Tx1 attenuation setting: " + resp);
                }

                //Convert attenuation value to unsigned int for use by API
                val = UInt16.Parse(resp);
                // Dividing by 1000.0 rather than 1000 keeps the fraction; for example, 10500 reads
                // back as 10.5, not 10.
                attenuation_dB = (val / 1000.0);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");

            }
        }

        /// <summary>
        /// Attenuation setting for Tx2 Channel
        /// </summary>
        /// <param name="attenuation_dB">Resolution is 50 millibels so 10000 is 10dB attenuation.  Values 
        /// greater than 41950 will be set to 41950 (clipped at 41.950dB).</param>
        public void getTx2Attenuation(ref double attenuation_dB)
        {
            // The device value is in thousandths of a dB, the inverse of the setter's scaling.
            UInt16 val = 0;
            if (hw.Connected)
            {
                //Send query request
                resp = hw.Query("runapifunction MYKONOS_getTx2Attenuation");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during reading Tx2 attenuation setting: " + resp);
                }

                //Convert attenuation value to unsigned int for use by API
                val = UInt16.Parse(resp);
                // Floating-point division keeps the fraction: 41950 reads back as 41.95.
                attenuation_dB = (val / 1000.0);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");

            }
        }

        /// <summary>
        /// Configures whether interrupt 0 is driven high when indicated pin detects unmasked Deframer sync status 
        /// transitions from high to low. Description is: 
        /// Bit  Function
        ///  15  Deframer SYNCB Transition Group - On deframer sync status change from high to low (pending a masked 
        ///      Deframer SYNCB transition, bit 15 status in the gpIntStatus word indicates the cause of the interrupt)
        /// 1-14 Unused reserved for future use
        ///  0   Deframer SYNCB Transition Clear - not used at this time, so must be zero
        /// </summary>
        /// <param name="gpMask">Set to '1' to enable interrupt call, '0' to suppress</param>
        public void configGpInterrupt(ushort gpMask)
        {
            if (hw.Connected)
            {
                // The mask is sent as a decimal number; for example, enabling only bit 15 sends
                // 32768.
                resp = hw.Query("runapifunction MYKONOS_configGpInterrupt," + gpMask);

                if (resp != ack)
                {
                    throw new Exception("ERROR during setting General Purpose Int mask: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads, stores, and returns general purpose interrupt status
        /// 
        /// Reports unmasked deframer SYNCB transition status.  Status is cleared when the register is read.
        /// Bit  Function
        /// 15   Deframer SYNCB Transition - Indicates deframer sync status transition from high to low caused the 
        ///      interrupt call.  If bit 0 is set, the deframer SYNCB status is high (sync locked, if all lanes are 
        ///      sync locked). If bit 0 is not set, then the bit 15 response is cleared.
        /// 1-14 Unused - Reserved for future use
        ///  0   Deframer SYNCB Status - Reports deframer SYNCB status, where 1 indicates an SYNCB is high and 0 
        ///      indicates SYNCB is low. This readback is classified as the status of the link.
        /// </summary>
        /// <param name="status"></param>
        public void readGpInterruptStatus(ref ushort status)
        {
            if (hw.Connected)
            {
                // Reading clears the status on the device, so a second call may not see the same
                // bits.
                resp = hw.Query("runapifunction MYKONOS_readGpInterruptStatus");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during reading General Purpose Int status: " + resp);
                }

                // Parsed as decimal; for example, 32769 means bits 15 and 0 are both set.
                status = UInt16.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region JESD204B REARM

        /// <summary>
        /// Triggers deframer resynchronization flow. The observation rx framer is not impacted by this function.
        /// </summary>
        public void resetDeframer()
        {
            if (hw.Connected)
            {
                // Affects only the deframer; the observation Rx framer is untouched. Any reply
                // other than ack throws.
                resp = hw.Query("runapifunction mykonos_resetDeframer");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos deframer reset: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region SERIALIZER / DESERIALIZER Configuration

        /// <summary>
        /// Runs serializer setup function.  Device must be in disabled state to run this 
        /// script. If both lanes are being used, then SerializerCrossbar, and serializerControlRegister 
        /// arrays should be sized to 2 bytes in jesd204fsetup.h to read back the correct register 
        /// values.
        /// </summary>
        public void setupSerializers()
        {
            if (hw.Connected)
            {
                // Any reply other than exactly ack throws with the reply text.
                resp = hw.Query("runapifunction mykonos_setupSerializers");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos serializer setup: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Runs deserializer setup function.  Device must be in disabled state to run 
        /// this script.
        /// </summary>
        public void setupDeserializers()
        {
            if (hw.Connected)
            {
                // Any reply other than exactly ack throws.
                resp = hw.Query("runapifunction mykonos_setupDeserializers");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos deserializer setup: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region FRAMER / DEFRAMER SETUP

        /// <summary>
        /// Runs Rx framer setup function for Rx path only. Device must be in disabled state to run this script. 
        /// If both lanes are being used, then LaneXbar and laneControlRegister arrays should be sized to 2 bytes 
        /// in jesd204fsetup.h to read back the correct register values.
        /// </summary>
        public void setupJesd204bFramer()
        {
            if (hw.Connected)
            {
                // Rx path framer only; the observation framer has its own setup call below.
                resp = hw.Query("runapifunction mykonos_setupJesd204bFramer");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos framer setup: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Runs Rx framer setup function for observation path only. Device must be in disabled state to run this 
        /// script. If both lanes are being used, then LaneXbar and laneControlRegister arrays should be sized to 2 
        /// bytes in jesd204fsetup.h to read back the correct register
        /// values.
        /// </summary>
        public void setupJesd204bObsRxFramer()
        {
            if (hw.Connected)
            {
                // Observation path framer only; any reply other than ack throws.
                resp = hw.Query("runapifunction mykonos_setupJesd204bObsRxFramer");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos OBSRX framer setup: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Runs deframer setup function. Device must be in disabled state to run this script
        /// </summary>
        public void setupJesd204bDeframer()
        {
            if (hw.Connected)
            {
                // Any reply other than exactly ack throws.
                resp = hw.Query("runapifunction mykonos_setupJesd204bDeframer");

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos deframer setup: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region SYSREF ENABLE

        /// <summary>
        /// Enables SYSREF to Rx framer.  Device must be in disabled state to run this script.
        /// </summary>
        /// <param name="enable">Set '1' to enable or '0' to disable</param>
        public void enableSysrefToRxFramer(byte enable)
        {
            if (hw.Connected)
            {
                // enable is sent as a decimal byte; the documented values are 1 and 0, and any
                // reply other than ack throws.
                resp = hw.Query("runapifunction mykonos_enableSysrefToRxFramer," + enable);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos RX framer SYSREF enable: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// SYSREF to the observation Rx Framer enable. The observation Rx framer is enable after sub-class 0 init 
        /// job.
        /// </summary>
        /// <param name="enable">Set '1' to enable or '0' to disable</param>
        public void enableSysrefToObsRxFramer(byte enable)
        {
            if (hw.Connected)
            {
                // Same protocol as the Rx framer SYSREF enable, sent to the observation framer
                // function.
                resp = hw.Query("runapifunction mykonos_enableSysrefToObsRxFramer," + enable);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos OBSRX framer SYSREF enable: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Enables SYSREF to Deframer.  Device must be in disabled state to run this script. 
        /// </summary>
        /// <param name="enable">Set '1' to enable or '0' to disable</param>
        public void enableSysrefToDeframer(byte enable)
        {
            if (hw.Connected)
            {
                // Any reply other than exactly ack throws.
                resp = hw.Query("runapifunction mykonos_enableSysrefToDeframer," + enable);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos deframer SYSREF enable: " + resp);
                }

            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

        #region GAIN CONTROL

        /// <summary>
        /// Reads and returns the JSON data file representing Rx1 gain table.
        /// </summary>
        /// <returns>Mykonos, rx1GainTable</returns>
        public string getRx1Gain()
        {
            if (hw.Connected)
            {
                // The raw reply is returned unchecked, so an error text reaches the caller as the
                // returned string.
                return hw.Query("runapifunction mykonos_getRx1Gain");
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the registers and returns the index of the gain currently applied
        /// </summary>
        /// <param name="gainIndex">Returned value of current gain index read from device</param>
        public void getRx1Gain(ref byte gainIndex)
        {
            if (hw.Connected)
            {
                // This local shadows the shared resp field, so this call leaves the field holding
                // the previous reply.
                string resp = hw.Query("runapifunction mykonos_getRx1Gain");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR reading Mykonos Rx1 Gain index: " + resp);
                }

                // The same command as the string overload, parsed here as one byte; anything else
                // throws.
                gainIndex = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads and returns the JSON data file representing Rx2 gain table.
        /// </summary>
        /// <returns>Mykonos, rx2GainTable</returns>
        public string getRx2Gain()
        {
            if (hw.Connected)
            {
                // The raw reply is returned without any ERROR check.
                return hw.Query("runapifunction mykonos_getRx2Gain");
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the registers and returns the index of the gain currently applied
        /// </summary>
        /// <param name="gainIndex">Returned value of current gain index read from device</param>
        public void getRx2Gain(ref byte gainIndex)
        {
            if (hw.Connected)
            {
                // This local shadows the shared resp field.
                string resp = hw.Query("runapifunction mykonos_getRx2Gain");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR reading Mykonos Rx2 Gain index: " + resp);
                }

                // Must be a decimal value from 0 to 255.
                gainIndex = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function overrides AGC mode for indicated obs rx channel, sets receiver manual gain index 
        /// from previously stored obs rx gain table value, provided it is within the min gain index and max gain index 
        /// for the corresponding channel.
        /// </summary>
        /// <param name="obsRx">To specify which obsRx mixer to set: INIT/TXLO1/TXLO2</param>
        /// <param name="gainIndex">manual gain index for indicated obs rx channel.</param>
        public void setObsRxManualGain(OBSRXCHANNEL obsRx, byte gainIndex)
        {
            if (hw.Connected)
            {
                // Sends the obs Rx channel number, then the gain index.
                resp = hw.Query("runapifunction mykonos_setObsRxManualGain," + (uint)obsRx + "," + gainIndex);

                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos set Obs Rx Manual Gain: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads and returns the JSON data file representing Obs gain table.
        /// </summary>
        /// <returns>Mykonos, rx2GainTable</returns>
        public string getObsRxGain()
        {
            if (hw.Connected)
            {
                // The raw reply is returned without any ERROR check.
                return hw.Query("runapifunction mykonos_getObsRxGain");
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the registers and returns the index of the gain currently applied
        /// </summary>
        /// <param name="gainIndex">Returned value of current gain index read from device</param>
        public void getObsRxGain(ref byte gainIndex)
        {
            if (hw.Connected)
            {
                // This local shadows the shared resp field.
                string resp = hw.Query("runapifunction mykonos_getObsRxGain");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR reading Mykonos Observation Gain index: " + resp);
                }

                gainIndex = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function gets TX pre-DPD and post-DPD attenuation control from the Mykonos tx filter and returns 
        /// it as a string.
        /// </summary>
        /// <returns>string containing comma separated pre and post DPD readings</returns>
        public string getTxFilterOverRangeStatus()
        {
            if (hw.Connected)
            {
                // Returned as received, without any ERROR check; the caller splits the
                // comma-separated readings.
                return hw.Query("runapifunction mykonos_getTxFilterOverRangeStatus");
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }


        #endregion

        #region STATUS / DIAGNOSTICS

        /// <summary>
        /// Returns the RX framer status register with lsbit = PLL LOSS OF LOCK STATUS 
        /// bit 6:2 = LANE FIFO EMPTY[4:0] bit 1 = LANE FIFO ERROR[0]
        /// </summary>
        /// <returns>Lock 0=locked 1=unlocked
        /// Fifo Empty, Fifo Error</returns>
        public byte readRxFramerStatus()
        {
            if (hw.Connected)
            {
                // There is no ERROR check here; an error reply throws FormatException from
                // byte.Parse instead.
                return byte.Parse(hw.Query("runapifunction mykonos_readRxFramerStatus"));
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Returns the ORx framer status register with lsbit = PLL LOSS OF LOCK STATUS bit 1 = LANE FIFO ERROR[0]
        /// </summary>
        /// <returns>status</returns>
        public byte readOrxFramerStatus()
        {
            if (hw.Connected)
            {
                // The command text uses ORx, unlike this method's name; an error reply throws from
                // byte.Parse.
                return byte.Parse(hw.Query("runapifunction mykonos_readORxFramerStatus"));
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function reads the FIFO depth and gets the deframer's finite state machine status.
        /// </summary>
        /// <param name="fifoDepth">Returned value of FIFO depth value read from device</param>
        /// <param name="readEnLmfcCount">Returned value of Read Enable LMFC Count (between 0 and 15)</param>
        public void getDeframerFifoDepth(ref byte fifoDepth, ref byte readEnLmfcCount)
        {
            if (hw.Connected)
            {
                // Expects two decimal fields, depth first, then the count; fewer fields or values
                // above 255 throw.
                var attrs = hw.Query("runapifunction MYKONOS_getDeframerFifoDepth").Split(',').Select(n => byte.Parse(n)).ToList();

                fifoDepth = attrs[0];
                readEnLmfcCount = attrs[1];
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Returns the Deframer status register with lsbit = PLL LOSS OF LOCK STATUS 
        /// bit 5 = FIFO UNDER FLOW bit 4:1 = BAD DISPARITY[4:1] bit 0 = NOT IN TABLE[0]
        /// </summary>
        public byte readDeframerStatus()
        {
            if (hw.Connected)
            {
                // This local shadows the shared resp field.
                string resp = hw.Query("runapifunction mykonos_readDeframerStatus");

                if (resp.Contains("ERROR"))
                {
                    throw new Exception("Error reading Mykonos Deframer Status: " + resp);
                }

                // An ERROR reply has already thrown; any other non-byte text throws here.
                return byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #endregion

    }
}
