using System;
using System.Collections.Generic;
using System.Linq;

namespace DorreRex
{
    /// <summary>
    /// Contains Mykonos error codes
    /// </summary>
    public sealed partial class Mykonos
    {
        /// <summary>
        /// Sets the RX1 and Rx2 Sync pin to level sensitive mode, be sure the Rx Channels are enabled and the GPIOs are selected as slice outputs. NOTE Required at running device initialization!!
        /// </summary>
        /// <param name="rx1AgcSyncPin">Slice Out pin for Rx1</param>
        /// <param name="rx2AgcSyncPin">Slice Out pin for Rx2</param>
        public void setRxAgcEnSyncPin(uint rx1AgcSyncPin, uint rx2AgcSyncPin)
        {
            // Every call checks the connection first; with no connection nothing is sent and
            // InvalidOperationException is thrown.
            if (hw.Connected)
            {
                // The command is "runapifunction" plus the API name, followed by comma-joined
                // arguments in the order the server expects. Changing the order changes which pin
                // is assigned to which channel.
                resp = hw.Query(
                    "runapifunction MYKONOS_setRxAgcEnSyncPin," +
                    rx1AgcSyncPin + "," + rx2AgcSyncPin);

                // Setters compare the whole reply with ack, so any reply other than the exact
                // acknowledgement, including one with extra whitespace, is treated as a failure.
                if (resp != ack) { throw new Exception("ERROR during setting Rx Agc En Sync Pin: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /// <summary>
        /// Gets the RX1 and Rx2 Sync pins of level sensitive mode
        /// </summary>
        /// <param name="rx1AgcSyncPin">Slice Out pin for Rx1</param>
        /// <param name="rx2AgcSyncPin">Slice Out pin for Rx2</param>
        public void getRxAgcEnSyncPin(ref uint rx1AgcSyncPin, ref uint rx2AgcSyncPin)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getRxAgcEnSyncPin");

                // Only a reply containing "ERROR" is rejected here; any other text goes on to
                // parsing, so a malformed reply surfaces as a parse exception rather than this
                // message.
                if (resp.Contains("ERROR")) { throw new Exception("ERROR during getting get Rx Agc En Sync Pin: " + resp); }

                // Reply is expected as comma-separated decimals, e.g. "3,5" gives Rx1 pin 3 and
                // Rx2 pin 5. A non-numeric field throws FormatException, and fewer than two fields
                // throws ArgumentOutOfRangeException on the index.
                List<uint> pin = resp.Split(',').Select(n => uint.Parse(n)).ToList();

                rx1AgcSyncPin = pin[0];
                rx2AgcSyncPin = pin[1];
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }




        /// <summary>
        /// Sets the Observation Rx Sync pin to level sensitive mode, be sure the Orx Channels are enabled and the GPIOs are selected as slice outputs. NOTE Required at running device initialization!!
        /// </summary>
        /// <param name="obsRxAgcSyncPin">Slice Out pin for observation Rx</param>
        public void setObsRxAgcEnSyncPin(uint obsRxAgcSyncPin)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setObsRxAgcEnSyncPin," +
                    obsRxAgcSyncPin);

                if (resp != ack) { throw new Exception("ERROR during setting Orx Agc En Sync Pin: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /// <summary>
        /// Gets the Observation Rx Sync pin configured to level sensitive mode
        /// </summary>
        /// <param name="obsRxAgcSyncPin">Slice Out pin for observation Rx</param>
        public void getObsRxAgcEnSyncPin(ref uint obsRxAgcSyncPin)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getObsRxAgcEnSyncPin");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during getting get observation Agc En Sync Pin: " + resp); }
                // The reply must be a bare unsigned decimal; surrounding text other than
                // whitespace makes uint.Parse throw.
                obsRxAgcSyncPin = uint.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }



        /// <summary>
        /// This function configures min and max values for Rx Gain control by writing the corresponding bits in the AGC_MIN_MAX_GAIN_INDEX register.
        /// </summary>
        /// <param name="rxChannelSelect">Rx Channel selection among: RX1, RX2 or RX1|RX2</param>
        /// <param name="maxGainIndex">Maximum value for Rx's internal gain index</param>
        /// <param name="minGainIndex">Minimum value for Rx's internal gain index</param>
        public void setRxAgcMinMaxGainIndex(byte rxChannelSelect, byte maxGainIndex, byte minGainIndex)
        {
            if (hw.Connected)
            {
                // Arguments go out as max before min; swapping them in the command would swap the
                // limits on the board.
                resp = hw.Query(
                    "runapifunction MYKONOS_setRxAgcMinMaxGainIndex," +
                    rxChannelSelect + "," +
                    maxGainIndex + "," +
                    minGainIndex);

                if (!resp.Equals(ack)) { throw new Exception("Error set Rx Agc Min/Max Gain Index: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// This function configures min and max values for ORx Gain control by writing the corresponding bits in the AGC_MIN_MAX_GAIN_INDEX register.
        /// </summary>
        /// <param name="obsRxChannelSelect">Observation Rx Channel selection among: RX1, RX2 or RX1|RX2</param>
        /// <param name="maxGainIndex">Maximum value for Rx's internal gain index</param>
        /// <param name="minGainIndex">Minimum value for Rx's internal gain index</param>
        public void setObsRxAgcMinMaxGainIndex(byte obsRxChannelSelect, byte maxGainIndex, byte minGainIndex)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setObsRxAgcMinMaxGainIndex," +
                    obsRxChannelSelect + "," +
                    maxGainIndex + "," +
                    minGainIndex);

                if (!resp.Equals(ack)) { throw new Exception("Error set Obs Rx Agc Min/Max Gain Index: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Configure RX1 temp30 gain compensation
        /// </summary>
        /// <param name="rx1TempCompGain_mdB">Configurable temperature gain offset value</param>
        public void setRx1TempGainComp(short rx1TempCompGain_mdB)
        {
            if (hw.Connected)
            {
                // The value goes out as a signed decimal in mdB; e.g. -1500 is sent as "-1500",
                // meaning -1.5 dB.
                resp = hw.Query(
                    "runapifunction MYKONOS_setRx1TempGainComp," +
                    rx1TempCompGain_mdB);

                if (!resp.Equals(ack)) { throw new Exception("Error set Rx1 Temp Gain Comp: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Get current Value of Rx1 temperature gain compensation
        /// </summary>
        /// <param name="rx1TempCompGain_mdB">Pointer to Rx1 temperature gain compensation value for readback</param>
        public void getRx1TempGainComp(ref short rx1TempCompGain_mdB)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getRx1TempGainComp");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during getting get Rx1 Temperature Gain Compensation: " + resp); }
                // The reply must be a signed decimal that fits in a short (-32768..32767 mdB),
                // otherwise short.Parse throws OverflowException or FormatException.
                rx1TempCompGain_mdB = short.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        ///  Configure RX2 temp30 gain compensation
        /// </summary>
        public void setRx2TempGainComp(short rx2TempCompGain_mdB)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setRx2TempGainComp," +
                    rx2TempCompGain_mdB);

                if (!resp.Equals(ack)) { throw new Exception("Error set Rx2 Temp Gain Comp: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /// <summary>
        /// Get current Value of Rx2 temperature gain compensation
        /// </summary>
        /// <param name="rx2TempCompGain_mdB">Pointer to Rx2 temperature gain compensation value for readback</param>
        public void getRx2TempGainComp(ref short rx2TempCompGain_mdB)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getRx2TempGainComp");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during getting get Rx2 Temperature Gain Compensation: " + resp); }
                rx2TempCompGain_mdB = short.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Configure Observation RX temp30 gain compensation
        /// </summary>
        /// <param name="obsRxTempCompGain_mdB">Configurable temperature gain offset value</param>
        public void setObsRxTempGainComp(short obsRxTempCompGain_mdB)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setObsRxTempGainComp," +
                    obsRxTempCompGain_mdB);

                if (!resp.Equals(ack)) { throw new Exception("Error set Obs Rx Temp Gain Comp: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Get current value of observation RX temperature gain compensation
        /// </summary>
        /// <param name="obsRxTempCompGain_mdB">Pointer to temperature gain compensation value for readback</param>
        public void getObsRxTempGainComp(ref short obsRxTempCompGain_mdB)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getObsRxTempGainComp");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during getting get Observation Temperature Gain Compensation: " + resp); }
                obsRxTempCompGain_mdB = short.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /// <summary>
        /// Lo Leakage PAGE
        /// Checks the Rx1,Rx2,Obs Lo Oscillator leakage status report. Detects and provides information about lo leakage at the tx
        /// </summary>
        /// <param name="txChannels">Selects the TX to enable of the Channel Listed above</param>
        /// <param name="txLolStatus">TxLolStatus struct</param>
        public void getTxLolStatus(Mykonos.TXCHANNEL txChannels, out TxLolStatus txLolStatus)
        {
            if (hw.Connected)
            {
                // The channel enum is sent as its numeric value, e.g. TXCHANNEL values are cast to
                // uint before being appended.
                resp = hw.Query(
                    "runapifunction MYKONOS_getTxLolStatus," + (uint)txChannels);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getTxLolStatus: " + resp); }

                // A fresh status object is created on every call, so no values carry over from an
                // earlier read; parsing the reply is left to FromString.
                txLolStatus = new TxLolStatus();
                txLolStatus.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Method for reporting the results of the internal calibration, if it is run with or without an external loopback path
        /// </summary>
        /// <param name="txChannels">Selects the TX Channels to Read Back QEC Correction Coefficients</param>
        /// <param name="txQecStatus">TxQecStatus struct</param>
        public void getTxQecStatus(Mykonos.TXCHANNEL txChannels, out TxQecStatus txQecStatus)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getTxQecStatus," + (uint)txChannels);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getTxQecStatus: " + resp); }

                txQecStatus = new TxQecStatus();
                txQecStatus.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Method for reporting the results of the internal calibration, if it is run with or without an external loopback path for Rx paths
        /// </summary>
        /// <param name="rxChannels">Selects the RX to read back Correction Status</param>
        /// <param name="rxQecStatus">RxQecStatus struct</param>
        public void getRxQecStatus(Mykonos.RXCHANNEL rxChannels, out RxQecStatus rxQecStatus)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getRxQecStatus," + (uint)rxChannels);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getRxQecStatus: " + resp); }

                rxQecStatus = new RxQecStatus();
                rxQecStatus.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Method for reporting the results of the internal calibration
        /// </summary>
        /// <param name="orxChannels">Selects the orx to read back the Correction Status</param>
        /// <param name="orxQecStatus">OrxQecStatus struct</param>
        public void getOrxQecStatus(Mykonos.OBSRXCHANNEL orxChannels, out OrxQecStatus orxQecStatus)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getOrxQecStatus," + (uint)orxChannels);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getOrxQecStatus: " + resp); }

                orxQecStatus = new OrxQecStatus();
                orxQecStatus.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Allows for changing the time interval between tracking calibrations for  a configured channel held in a struct
        /// </summary>
        /// <param name="trackingCal">TRACKING_CAL_MASK bits shown above</param>
        public void rescheduleTrackingCal(uint trackingCal)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_rescheduleTrackingCal," + trackingCal);

                // This setter, like the others from here on, only rejects a reply containing
                // "ERROR" instead of requiring ack, so any other reply counts as success.
                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_rescheduleTrackingCal: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /// <summary>
        /// Reads the Mykonos SiVersion API version information version
        /// </summary>
        /// <param name="siVer">Indicates if it is SiVersion</param>
        /// <param name="majorVer">Mayor API HDL Version</param>
        /// <param name="minorVer">Minor API HDL Version</param>
        /// <param name="buildVer">Build API HDL Version</param>
        public void getApiVersion(ref uint siVer, ref uint majorVer, ref uint minorVer, ref uint buildVer)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getApiVersion");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getApiVersion: " + resp); }
                // The reply must hold at least four comma-separated unsigned decimals in the order
                // silicon, major, minor, build; e.g. "1,3,5,2" sets siVer=1, majorVer=3,
                // minorVer=5, buildVer=2. Extra fields are ignored.
                List<uint> version = resp.Split(',').Select(n => uint.Parse(n)).ToList();

                siVer = version[0];
                majorVer = version[1];
                minorVer = version[2];
                buildVer = version[3];
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Method that sets the GPIO driver drive for all GPIOs. Not individual pins.
        /// </summary>
        /// <param name="gpioDrive">bit description for GPIO drive</param>
        public void setGpioDrv(uint gpioDrive)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setGpioDrv," + gpioDrive);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setGpioDrv: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Method that gets the GPIO driver drive for all GPIOs. Not individual pins.
        /// </summary>
        /// <param name="gpioDrive">bit description for GPIO drive</param>
        public void getGpioDrv(ref uint gpioDrive)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getGpioDrv");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getGpioDrv: " + resp); }
                gpioDrive = uint.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Method that sets the GPIO slew rate per GPIO.
        /// </summary>
        /// <param name="gpio">GPIO number, valid numbers are 0 to 8</param>
        /// <param name="slewRate">Bit description of agpio slew rate</param>
        public void setGpioSlewRate(uint gpio, byte slewRate)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setGpioSlewRate," + gpio + "," + slewRate);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setGpioSlewRate: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Method that gets the GPIO slew rate per GPIO.
        /// </summary>
        /// <param name="gpio">GPIO number, valid numbers are 0 to 8</param>
        /// <param name="slewRate">Pointer to GPIO slew rate</param>
        public void getGpioSlewRate(uint gpio, ref byte slewRate)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getGpioSlewRate," + gpio);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getGpioSlewRate: " + resp); }
                // The reply must fit in a byte (0-255), otherwise byte.Parse throws
                // OverflowException.
                slewRate = byte.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Sets all 8 CMOS GPIO drives
        /// </summary>
        /// <param name="gpioDrive">drive setting for all 8 CMOS pins</param>
        public void setCmosDrv(byte gpioDrive)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setCmosDrv," + gpioDrive);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setCmosDrv: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Gets CMOS GPIO drives
        /// </summary>
        /// <param name="cmosDrive">drive setting for all 8 CMOS pins</param>
        public void getCmosDrv(ref byte cmosDrive)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getCmosDrv");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getCmosDrv: " + resp); }
                cmosDrive = byte.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }





        /// <summary>
        /// Method that resets the external tx Lo state machine for a requested tx channel
        /// </summary>
        /// <param name="channel">valid channel inputs, 1 =tx1, 2=tx2</param>
        public void resetExtTxLolChannel(byte channel)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_resetExtTxLolChannel," + channel);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_resetExtTxLolChannel: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// sets the number of cycles to accumulate when making an RF DC Measurement
        /// </summary>
        /// <param name="channel">1 = RX1, 2 = RX2</param>
        /// <param name="measureCount">accumulation count, default to 2^14</param>
        public void setRfDcOffsetCnt(byte channel, ushort measureCount)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setRfDcOffsetCnt," + channel + "," + measureCount);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setRfDcOffsetCnt: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /// <summary>
        /// Gets the number of cycles to accumulate when making an RF DC Measurement
        /// </summary>
        /// <param name="channel">1 = RX1, 2 = RX2</param>
        /// <param name="measureCount">accumulation count, default to 2^14</param>
        public void getRfDcOffsetCnt(byte channel, ref ushort measureCount)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getRfDcOffsetCnt," + channel);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getRfDcOffsetCnt: " + resp); }
                // The count must fit in a ushort (0-65535); the default of 2^14 is 16384.
                measureCount = ushort.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Sets the number of shift bits the digital dc offset calibration will shift the correction factor for making an RF DC Measurement
        /// </summary>
        public void setDigDcOffsetMShift(byte channel, byte mShift)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setDigDcOffsetMShift," + channel + "," + mShift);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setDigDcOffsetMShift: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Gets the number of shift bits the digital dc offset calibration will shift the correction factor for making an RF DC Measurement
        /// </summary>
        /// <param name="channel">1 = RX1, 2 = RX2</param>
        /// <param name="mShift">M shift value between 0-14.</param>
        public void getDigDcOffsetMShift(byte channel, ref byte mShift)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getDigDcOffsetMShift," + channel);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getDigDcOffsetMShift: " + resp); }

                mShift = byte.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Sets the digital DcOffset Enable
        /// </summary>
        /// <param name="enableMask">mask for RX1 &amp; RX2 DC OFfset enable</param>
        public void setDigDcOffsetEn(byte enableMask)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setDigDcOffsetEn," + enableMask);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setDigDcOffsetEn: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Gets the digital DcOffset Enable
        /// </summary>
        /// <param name="enableMask">mask for RX1 &amp; RX2 DC OFfset enable</param>
        public void getDigDcOffsetEn(ref byte enableMask)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getDigDcOffsetEn");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during getDigDcOffsetEn: " + resp); }

                enableMask = byte.Parse(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// configures the DSA attenuation before the DPD receiver blocks
        /// </summary>
        /// <param name="pathDelay">struct containing the the desired DPD feedback DSA atten in mdB, 0-41.75 dB attenuation (0-4175)</param>
        public void setPathDelay(ref MykPathDelay pathDelay)
        {
            if (hw.Connected)
            {
                // The struct is serialized with its own toString, which sets the field order on
                // the wire; that order must match the order its FromString reads back.
                resp = hw.Query(
                    "runapifunction MYKONOS_setPathDelay," + pathDelay.toString());

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setPathDelay: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// returns the current path delay settings for a desired path
        /// </summary>
        /// <param name="select">selects the requested Delay structure</param>
        /// <param name="pathDelay">returns the requested structure containing the the current path delay settings</param>
        public void getPathDelay(byte select, ref MykPathDelay pathDelay)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getPathDelay," + select.ToString());

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getPathDelay: " + resp); }

                // The result is parsed into the caller's existing struct passed by ref, rather
                // than into a new instance.
                pathDelay.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// returns the saturation and low power counter values for a desired dpd channel
        /// </summary>
        /// <param name="txChannel">selects the requested TxDpd channel </param>
        /// <param name="dpdErrCnt">output: error counts for TX, ORX, Obs Rx, and Act paths </param>
        public void getDpdErrorCounters(Mykonos.TXCHANNEL txChannel, ref MykDpdErrorCounters dpdErrCnt)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getDpdErrorCounters," + ((int)txChannel).ToString());

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getDpdErrorCounters: " + resp); }

                dpdErrCnt.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// Sets the DPD bypass configuration
        ///
        /// Mykonos software uses the 'Tx DSA Step Size Cal' block to measure
        /// the actual attenuation step size of the transmitter attenuation block for a given
        /// hardware gain index. 
        ///
        /// To use this function, the user needs to set the DPD Actuator Check for the desired 
        /// checkIndex via the function MYKONOS_setDpdActuatorCheck. This will put Mykonos
        /// in calibration mode, and collect the requested samples. When this block has
        /// concluded, the APPLY_GAIN_STEP_CORRECTION is self-cleared.
        /// 
        /// After this is run, the Tx DPD block can be switched into a bypass mode via the
        /// key DPD_ACTUATOR_BYPASS key. When Tx DPD is bypassed, gain changes are
        /// directly written as changes to the Tx attenuation block. If the 
        /// APPLY_GAIN_STEP_CORRECTION key is then set to 1, the Mykonos
        /// software will apply a correction factor to this implied attenuation changes.
        /// These correction factors are based off the previously cleared txDpdActuator structure
        /// which was measured during the DPD_STEP_SIZE_CAL routine.
        ///
        /// If the DPD is enabled, the APPLY_GAIN_STEP_CORRECTION should be set to 0,
        /// since explicit attenuation shifts are not required during normal operation
        /// </summary>
        /// <param name="dpdBypassConfig">struct containing the New DPD bypass configuration settings</param>
        public void setDpdBypassConfig(ref MykDpdBypassConfig dpdBypassConfig)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setDpdBypassConfig," + dpdBypassConfig.toString());

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setDpdBypassConfig: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /// <summary>
        /// Gets the current DPD bypass configuration settings, see setDpdBypassConfig
        /// </summary>
        /// <param name="dpdBypassConfig">struct containing the current DPD bypass configuration settings</param>
        public void getDpdBypassConfig(ref MykDpdBypassConfig dpdBypassConfig)
        {
            if (hw.Connected)
            {
                // The trailing comma with no argument is part of the command as sent; the server
                // receives an empty argument list.
                resp = hw.Query(
                    "runapifunction MYKONOS_getDpdBypassConfig,");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getDpdBypassConfig: " + resp); }

                dpdBypassConfig.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// configures the DPD actuator gain sweep check
        /// </summary>
        /// <param name="dpdGainCheck">struct containing the DPD gain sweep check settings</param>
        public void setDpdActuatorCheck(ref MykDpdActuatorCheck dpdGainCheck)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setDpdActuatorCheck," + dpdGainCheck.toString());

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setDpdActuatorCheck: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// gets the current DPD actuator check settings
        /// </summary>
        /// <param name="dpdGainCheck">struct containing the current DPD gain sweep check settings</param>
        public void getDpdActuatorCheck(ref MykDpdActuatorCheck dpdGainCheck)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getDpdActuatorCheck,");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getDpdActuatorCheck: " + resp); }

                dpdGainCheck.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// configures the Clgc Attenuation Tuning preset and operational modes
        /// </summary>
        /// <param name="clgcAttenTuning">Clgc Attenuation Tuning configuration structure</param>
        public void setClgcAttenTuningConfig(ref MykClgcAttenTuningConfig clgcAttenTuning)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_setClgcAttenTuningConfig," + clgcAttenTuning.toString());

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_setClgcAttenTuningConfig: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// gets Clgc Attenuation Tuning configuration structure
        /// </summary>
        /// <param name="clgcAttenTuning">Clgc Attenuation Tuning configuration structure</param>
        public void getClgcAttenTuningConfig(ref MykClgcAttenTuningConfig clgcAttenTuning)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_getClgcAttenTuningConfig,");

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during MYKONOS_getClgcAttenTuningConfig: " + resp); }

                clgcAttenTuning.FromString(resp);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }



        /// <summary>
        /// This function enables the Null-Test Function in the Udated API driver base
        /// Null-Test is used for ARM Debug Process Tracking purposes
        /// Note Currently a Boolean Value 1 - Enable, 0 - Disable
        /// </summary>
        public void nullTestEnable(byte enableValue)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_nullTestEnable," + enableValue);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during nullTestEnable: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /// <summary>
        /// This function sets the Null-Test mask in the UdatedAPI driver base
        /// </summary>
        public void nullTestMask(byte mask)
        {
            if (hw.Connected)
            {
                resp = hw.Query(
                    "runapifunction MYKONOS_nullTestMask," + mask);

                if (resp.Contains("ERROR")) { throw new Exception("ERROR during nullTestMask: " + resp); }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        #region Enumerations
        public enum BUILD_TYPE
        {
            /// <summary>
            /// The values are not contiguous (0, 1, 4) and must match the numeric build codes the
            /// device reports.
            /// </summary>
            MYK_BUILD_RELEASE = 0,
            MYK_BUILD_DEBUG = 1,
            MYK_BUILD_TEST_OBJECT = 4
        }

        public enum ENSM_STATE
        {
            WAIT,
            INIT,
            WAITCALS,
            ALERTCALS,
            ALERTLDS,
            ALERT,
            TX_RX,
            FLUSH
        }

        public enum MYKONOS_ARM_STATE
        {
            /// <summary>
            /// The low values 0-4 are plain states, while 64 and 128 are single high bits that can
            /// be ORed onto a status code; e.g. 64|3 = 67 reports a calibration error while the
            /// radio is on.
            /// </summary>
            MYKONOS_ARM_POWERUP = 0,    /* ARM hasn't fully booted yet... */
            MYKONOS_ARM_READY = 1,      /* powerup done, waiting for ARM binary */
            MYKONOS_ARM_IDLE = 2,       /* ARM is loaded and running but radio is either not configured or disabled */
            MYKONOS_ARM_RADIO_ON = 3,   /* ARM is loaded and running and configured and enabled, aka radio on */
            MYKONOS_ARM_PROFILE_ERROR = 4, /* if profile has bad value, arm will idle and set code to 4 or greater */
            MYKONOS_ARM_CAL_ERROR = 64,  /* when a cal fails, use this to set the top bit of the status code */
            MYKONOS_ARM_EXCEPTION = 128, /* if ARM throws an exception, use this as top bit in status code */
        }

        /// <summary>
        /// frequency of JESD sysref.  <b>See also</b>: MykonosTypes.h
        /// </summary>
        public enum DACDIV
        {
            DACDIV_2,      /* device clock = dac clock */
            DACDIV_2p5,    /* device clock = dac clock * 1.25 */
            DACDIV_4       /* device clock = dac clock * 2.00 */
        }

        /// <summary>
        /// The calls for the State and Profiles
        /// </summary>
        public enum CALMASK
        {
            /// <summary>
            /// Each calibration takes its own bit so several can be combined into one mask; e.g.
            /// TX_BB_FILTER|ADC_TUNER|DC_OFFSET = 1+2+8 = 11.
            /// </summary>
            TX_BB_FILTER = (1 << 0),
            ADC_TUNER = (1 << 1),
            TIA_3DB_CORNER = (1 << 2),
            DC_OFFSET = (1 << 3),
            TX_ATTENUATION_DELAY = (1 << 4),
            RX_GAIN_DELAY = (1 << 5),
            FLASH_CAL = (1 << 6),
            PATH_DELAY = (1 << 7),
            TX_LO_LEAKAGE_INTERNAL = (1 << 8),
            TX_LO_LEAKAGE_EXTERNAL = (1 << 9),
            TX_QEC_INIT = (1 << 10),
            LOOPBACK_RX_LO_DELAY = (1 << 11),
            LOOPBACK_RX_RX_QEC_INIT = (1 << 12),
            RX_LO_DELAY = (1 << 13),
            RX_QEC_INIT = (1 << 14),
            DPD_INIT = (1 << 15),
            CLGC_INIT = (1 << 16), //Clgc track
            VSWR_INIT = (1 << 17),  //Vswr track
        }

        public enum CLGC_ATTEN_TUNING_MODES_TYPE
        {
            MYK_CLGC_ATTEN_TUNING_PRESET = 0,
            MYK_CLGC_ATTEN_DISCARD = 1,
            MYK_CLGC_ATTEN_UPDATE = 2,

            /// <summary>
            /// END marks one past the last real mode and is not itself a mode.
            /// </summary>
            MYK_CLGC_ATTEN_END = 3
        }

        public enum DPD_ERRORS_TYPE
        {
            MYK_NO_ERROR,
            MYK_ORX_DISABLED,
            MYK_TX_DISABLED,
            MYK_PATHDELAY_NOT_SETUP,
            MYK_DPD_INIT_NOT_RUN,
            MYK_ORX_SIG_TOO_LOW,
            MYK_ORX_SIG_SATURATED,
            MYK_TX_SIG_TOO_LOW,
            MYK_TX_SIG_SATURATED,
            MYK_MODEL_ERROR_HIGH,
            MYK_AM_AM_OUTLIERS,
            MYK_INVALID_TX_PROFILE,
            MYK_ORX_TRACKING_DISABLED,
            MYK_ERR_DPD_RESERVED_13,
            MYK_ERR_BAD_ACTUATOR_MODEL,
            MYK_ERR_LOW_POWER_ACTUATOR_BYPASS,
            MYK_DPD_ERROR_END
        }


        public enum DPD_RESET_MODES_TYPE
        {
            /// <summary>
            /// The reset values 1, 4 and 8 are separate bits, and END is 9, past the largest of
            /// them.
            /// </summary>
            MYK_DPD_NO_ACTION = (0),
            MYK_DPD_RESET_FULL = (1),
            MYK_DPD_RESET_PRIOR = (4),
            MYK_DPD_RESET_CORRELATOR = (8),
            MYK_DPD_RESET_END = 9
        }

        public enum FILTERNAME
        {
            TX,
            RX,
            ORX,
            SNIFFER,
            INVALID
        }

        public enum DIRECTION
        {
            READ = 0,
            WRITE = 1
        }

        public enum FIR
        {
            TX1_FIR = 0x01,
            TX2_FIR = 0x02,
            /// <summary>
            /// The combined entries are ORs of the single-filter bits, e.g. TX1TX2_FIR = 0x01|0x02
            /// = 0x03 and RX1RX2_FIR = 0x04|0x08 = 0x0C.
            /// </summary>
            TX1TX2_FIR = (TX1_FIR | TX2_FIR),
            RX1_FIR = 0x04,
            RX2_FIR = 0x08,
            RX1RX2_FIR = (RX1_FIR | RX2_FIR),
            OBSRX_A_FIR = 0x10,
            OBSRX_B_FIR = 0x20
        }

        public enum GAINMODE
        {
            /// <summary>
            /// There is no value 1; AGC is 2 and HYBRID is 3, matching the device encoding.
            /// </summary>
            MGC = 0,
            AGC = 0x2,
            HYBRID = 0x3
        }

        public enum GPIO3V3_MODE
        {
            GPIO3V3_LEVELTRANSLATE_MODE = 0x1,
            GPIO3V3_INVLEVELTRANSLATE_MODE = 0x2,
            GPIO3V3_BITBANG_MODE = 0x3,
            GPIO3V3_EXTATTEN_LUT_MODE = 0x4
        }

        public enum GPIO_MODE
        {
            GPIO_MONITOR_MODE = 0x0,
            GPIO_BITBANG_MODE = 0x3,
            GPIO_ARM_OUT_MODE = 0x9,
            GPIO_SLICER_OUT_MODE = 0xA
        }

        public enum MYKONOS_GPIO_SELECT
        {
            /// <summary>
            /// Each GPIO is one bit, 1 &lt;&lt; n for GPIO n, so pins can be ORed into a mask; e.g.
            /// MYKGPIO0|MYKGPIO3 = 1+8 = 9. MYKGPIONAN = 0 selects no pin.
            /// </summary>
            MYKGPIONAN = 0,
            MYKGPIO0 = 1,
            MYKGPIO1 = 2,
            MYKGPIO2 = 4,
            MYKGPIO3 = 8,
            MYKGPIO4 = 16,
            MYKGPIO5 = 32,
            MYKGPIO6 = 64,
            MYKGPIO7 = 128,
            MYKGPIO8 = 256,
            MYKGPIO9 = 512,
            MYKGPIO10 = 1024,
            MYKGPIO11 = 2048,
            MYKGPIO12 = 4096,
            MYKGPIO13 = 8192,
            MYKGPIO14 = 16384,
            MYKGPIO15 = 32768,
            MYKGPIO16 = 65536,
            MYKGPIO17 = 131072,
            MYKGPIO18 = 262144
        }

        public enum MYKONOS_AUXADC_CHANNELS
        {
            MYK_AUXADC_0 = 0x00,
            MYK_AUXADC_1 = 0x01,
            MYK_AUXADC_2 = 0x02,
            MYK_AUXADC_3 = 0x03,
            MYK_AUXADC_0_DIV2 = 0x04,  /* Measures 1/2V when AUXADC_0 is connected to 0-3V Sig. */
            MYK_TEMPSENSOR = 0x10  /* Internal die temperature sensor */
        }

        public enum MYKONOS_GPIO_SLEW_RATE
        {
            MYK_SLEWRATE_NONE = 0,
            MYK_SLEWRATE_LOW = 0x01,
            MYK_SLEWRATE_MEDIUM = 0x02,
            MYK_SLEWRATE_HIGH = 0x03
        }

        public enum MYKONOS_CMOS_DRIVE
        {
            /// <summary>
            /// Each drive step sets one more low bit (0x00, 0x01, 0x03, 0x07, 0x0F), so the values
            /// are cumulative masks rather than a plain count.
            /// </summary>
            MYK_CMOSPAD_DRV_1X = 0x00,
            MYK_CMOSPAD_DRV_2X = 0x01,
            MYK_CMOSPAD_DRV_3X = 0x03,
            MYK_CMOSPAD_DRV_4X = 0x07,
            MYK_CMOSPAD_DRV_5X = 0x0F
        }

        public enum MYK_PRBS_ORDER
        {
            PRBS7 = 0,
            PRBS15 = 1,
            PRBS31 = 2
        }

        public enum OBSRXCHANNEL
        {
            OBS_RXOFF = 0,

            /* Orx X takes input from LODAC[X] carrier feedback path */
            OBS_RX1_TXLO = 1,

            OBS_RX2_TXLO = 2,

            OBS_INTERNALCALS = 3,   /* txloa orx input to rx2 pd */
            OBS_SNIFFER = 4,   /* txloa orx input to sniffer */
            OBS_RX1_SNIFFERLO = 5, /* orx1 select with rx2 as sniffer */
            OBS_RX2_SNIFFERLO = 6, /* orx1 select with rx2 as sniffer */

            /// <summary>
            /// The sniffer selections are spaced 16 apart: A=20, B=36, C=52.
            /// </summary>
            OBS_SNIFFER_A = 20,
            OBS_SNIFFER_B = OBS_SNIFFER_A + 16,
            OBS_SNIFFER_C = OBS_SNIFFER_B + 16
        }

        [Flags()]
        public enum OBSRXCHANNEL_ENABLE
        {
            MYK_OBS_RXOFF = 0,
            MYK_ORX1 = 1,
            MYK_ORX2 = 2,
            /// <summary>
            /// The combined entries are ORs of the single-channel bits: ORX1|ORX2 = 3, and
            /// SNRXA|SNRXB|SNRXC = 4+8+0x10 = 0x1C.
            /// </summary>
            MYK_ORX1_ORX2 = 3,
            MYK_SNRXA = 4,
            MYK_SNRXB = 8,
            MYK_SNRXC = 0x10,
            MYK_SNRXA_B_C = 0x1C
        }

        public enum OBSRX_LO_SOURCE
        {
            OBSLO_TX_PLL,
            OBSLO_SNIFFER_PLL
        }

        public enum PLLNAME
        {
            CLK_PLL,
            RX_PLL,
            TX_PLL,
            SNIFFER_PLL
        }

        public enum RXCHANNEL
        {
            RXOFF = 0,
            RX1 = 0x01,
            RX2 = 0x02,
            /// <summary>
            /// RX1_RX2 is RX1|RX2 = 3; callers passing RXCHANNEL to the status calls can select
            /// both channels with this value.
            /// </summary>
            RX1_RX2 = 0x03
        }

        public enum RXGAIN_TABLE
        {
            RX1_GT = 0x01,
            RX2_GT = 0x02,
            RX1_RX2_GT = 0x03,
            ORX_GT = 0x04,
            /// <summary>
            /// SNRX_GT = 5 is not a separate bit, since 5 = 4|1, so these values cannot be combined
            /// as flags.
            /// </summary>
            SNRX_GT = 0x05
        }
        #endregion
    }
}
