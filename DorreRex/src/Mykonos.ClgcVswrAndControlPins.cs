using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.IO.Ports;

using System.IO;

namespace DorreRex
{          
    public sealed partial class Mykonos
    {
        /**
        * \brief Command to read the CLGC configuration
        */

        public void getClgcConfig(out MykClgcConfig clgcConfig) 
        {

            // The index passed to init_clgcConfigStruct is always 0 here.
            byte i = 0;

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getClgcConfig");
                // Set and structure commands require the exact ack; a reply that merely lacks
                // "ERROR" still fails.
                if (resp != ack) throw new Exception("ERROR during Mykonos.getClgcConfig: " + resp);
                clgcConfig = new MykClgcConfig();
                // The configuration is built by init_clgcConfigStruct from index 0; the ack reply
                // itself carries no fields.
                init_clgcConfigStruct(i, ref clgcConfig);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        public void resetDpd(TXCHANNEL txChannel, DPD_RESET_MODES_TYPE reset)
        {
            if (hw.Connected)
            {
                // The reset mode is sent as its GetHashCode value, which for an enum is its
                // underlying integer.
                resp = hw.Query("runapifunction MYKONOS_resetDpd," + (uint)txChannel + "," + reset.GetHashCode());
                if (resp != ack) throw new Exception("ERROR during Mykonos.resetDpd: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        public void getClgcStatus(TXCHANNEL txChannel, out MykClgcStatus clgcStatus)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getClgcStatus," + (uint)txChannel);
                // Only replies containing "ERROR" are rejected; the reply is otherwise expected to
                // be a comma-separated list.
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.getClgcStatus: " + resp);
                string[] token = resp.Split(',');
                // At least seven fields are needed; extra fields are ignored. Example:
                // "0,12,-300,-295,20,1500,1480" fills all seven members in order.
                if (token.Length >= 7)
                {
                    clgcStatus = new MykClgcStatus();
                    // Fields are parsed with the current culture and throw FormatException on
                    // non-numeric text.
                    clgcStatus.ErrorStatus = uint.Parse(token[0]);
                    clgcStatus.TrackCount = uint.Parse(token[1]);
                    clgcStatus.DesiredGain = Int32.Parse(token[2]);
                    clgcStatus.CurrentGain = Int32.Parse(token[3]);
                    clgcStatus.TxGain = uint.Parse(token[4]);
                    clgcStatus.TxRms = Int32.Parse(token[5]);
                    clgcStatus.OrxRms = Int32.Parse(token[6]);
                }
                else throw new InvalidDataException("Error parsing returned CLGC status");
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        public void setClgcGain(TXCHANNEL txChannel, Int16 gain)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setClgcGain," + (uint)txChannel + "," + gain);
                if (resp != ack) throw new Exception("ERROR during setting of MYKONOS_setClgcGain: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Sets the VSWR Configuration.  
        * \pre none
        * \retval none
        */
        public void configVswr()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_configVswr");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.configVswr: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Calls the Mykonos_getVswrConfig function on the target to get the
        *        VSWR Configuration structure.
        *
        * \param Pointer to VSWR structure
        */
        public void getVswrConfig(out MykVswrConfig vswrConfig)
        {
            // The index passed to init_vswrConfigStruct is always 0 here.
            byte i = 0;

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getVswrConfig");
                if (resp != ack) throw new Exception("ERROR during Mykonos.getVswrConfig: " + resp);
                vswrConfig = new MykVswrConfig();
                init_vswrConfigStruct(i, ref vswrConfig);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");

        }

        /**
        * \brief Command to read VSWR status
        */
        public void getVswrStatus(TXCHANNEL txChannel, out MykVswrStatus vswrStatus)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getVswrStatus," + (uint)txChannel);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.getVswrStatus: " + resp);
                vswrStatus = new MykVswrStatus();
                // Parsing of the reply is left entirely to MykVswrStatus.FromString.
                vswrStatus.FromString(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Command to enable/disable Rx Framer.
        */
        public void enableRxFramerLink(byte enable)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_enableRxFramerLink," + enable);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.enableRxFramerLink: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Command to enable/disable ORx Framer.
        */
        public void enableObsRxFramerLink(byte enable)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_enableObsRxFramerLink," + enable);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.enableObsRxFramerLink: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to enable the Tx NCOs.
        */
        public void enableTxNco(byte enable, int tx1ToneFreq_kHz, int tx2ToneFreq_kHz)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_enableTxNco," + enable + "," + tx1ToneFreq_kHz + "," + tx2ToneFreq_kHz);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.enableTxNco: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to selecet Mykonos Gpio monitor mode.
        */
        public void setGpioMonitorOut(byte monitorIndex, byte monitorMask)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setGpioMonitorOut," + monitorIndex + "," + monitorMask);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.setGpioMonitorOut: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Gpio monitor index and mask.
        */
        public void getGpioMonitorOut(ref byte monitorIndex, ref byte monitorMask)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getGpioMonitorOut");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.getGpioMonitorOut: " + resp);
                // Decimal fields; the reply needs at least two, and any value above 255 throws
                // OverflowException.
                List<byte> t = resp.Split(',').Select(n => byte.Parse(n)).ToList();
                monitorIndex = t[0];
                monitorMask = t[1];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set Mykonos Rx1 gain control pin register.
        */
        public void setRx1GainCtrlPin(byte incStep, byte decStep, uint gainInc, uint gainDec, byte enCh)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setRx1GainCtrlPin," + incStep + "," + decStep + "," + gainInc + "," + gainDec + "," + enCh);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.setRx1GainCtrlPin: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Mykonos Rx1 gain control pin register.
        */
        public void getRx1GainCtrlPin(ref byte incStep, ref byte decStep, ref uint gainInc, ref uint gainDec, ref byte enCh)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getRx1GainCtrlPin");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos getRx1GainCtrlPin: " + resp);
                // Fields are parsed as uint and the step and enable values are truncated to their
                // low byte, so 300 becomes 44.
                List<uint> t = resp.Split(',').Select(n => uint.Parse(n)).ToList();
                incStep = (byte)t[0];
                decStep = (byte)t[1];
                gainInc = t[2];
                gainDec = t[3];
                enCh = (byte)t[4];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set Mykonos Rx2 gain control pin register.
        */
        public void setRx2GainCtrlPin(byte incStep, byte decStep, uint gainInc, uint gainDec, byte enCh)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setRx2GainCtrlPin," + incStep + "," + decStep + "," + gainInc + "," + gainDec + "," + enCh);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos setRx2GainCtrlPin: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Mykonos Rx2 gain control pin register.
        */
        public void getRx2GainCtrlPin(ref byte incStep, ref byte decStep, ref uint gainInc, ref uint gainDec, ref byte enCh)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getRx2GainCtrlPin");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos getRx2GainCtrlPin: " + resp);
                // Same field order as the Rx1 reply: incStep, decStep, gainInc, gainDec, enCh.
                List<uint> t = resp.Split(',').Select(n => uint.Parse(n)).ToList();
                incStep = (byte)t[0];
                decStep = (byte)t[1];
                gainInc = t[2];
                gainDec = t[3];
                enCh = (byte)t[4];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set Mykonos Tx1 attenuation control pin register.
        */
        public void setTx1AttenCtrlPin(byte stepSize, uint tx1AttenIncPin, uint tx1AttenDecPin, byte enable, byte useTx1ForTx2)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setTx1AttenCtrlPin," + stepSize + "," + tx1AttenIncPin + "," + tx1AttenDecPin + "," + enable + "," + useTx1ForTx2);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.setTx1AttenCtrlPin: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Mykonos Tx1 attenuation control pin register.
        */
        public void getTx1AttenCtrlPin(ref byte stepSize, ref uint tx1AttenIncPin, ref uint tx1AttenDecPin,
            ref byte enable, ref byte useTx1ForTx2)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getTx1AttenCtrlPin");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.getTx1AttenCtrlPin: " + resp);
                // Field order is stepSize, inc pin, dec pin, enable, useTx1ForTx2; at least five
                // fields are required.
                List<uint> t = resp.Split(',').Select(n => uint.Parse(n)).ToList();
                stepSize = (byte)t[0];
                tx1AttenIncPin = t[1];
                tx1AttenDecPin = t[2];
                enable = (byte)t[3];
                useTx1ForTx2 = (byte)t[4];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set Mykonos Tx2 attenuation control pin register.
        */
        public void setTx2AttenCtrlPin(byte stepSize, uint tx2AttenIncPin, uint tx2AttenDecPin, byte enable)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setTx2AttenCtrlPin," + stepSize + "," + tx2AttenIncPin + "," + tx2AttenDecPin + "," + enable);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.setTx2AttenCtrlPin: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Setup SPI2 to set GPIOs based  Rx ADRV9009 pin GPIO settings.
        */
        public void spi2GpioSetup(byte enable, byte updateTxAttenPinSelect)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_spi2GpioSetup," + enable + "," + updateTxAttenPinSelect);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during MYKONOS_spi2GpioSetup: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Mykonos Tx2 attenuation control pin register.
        */
        public void getTx2AttenCtrlPin(ref byte stepSize, ref uint tx2AttenIncPin, ref uint tx2AttenDecPin, 
            ref byte enable, ref byte useTx1ForTx2)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getTx2AttenCtrlPin");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.getTx2AttenCtrlPin: " + resp);
                // The Tx2 reply also carries useTx1ForTx2 as a fifth field, though the matching
                // setter sends only four values.
                List<uint> t = resp.Split(',').Select(n => uint.Parse(n)).ToList();
                stepSize = (byte)t[0];
                tx2AttenIncPin = t[1];
                tx2AttenDecPin = t[2];
                enable = (byte)t[3];
                useTx1ForTx2 = (byte)t[4];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Mykonos Rx1 Decoder Power in mdBFS.
        * (only applicable for gain modes with decoder enabled)
        */
        public void getRx1DecPower(ref ushort rx1DecPower_mdBFS)
        {
            if (hw.Connected)
            {
                // A local resp is used here, so the shared resp field is left unchanged.
                string resp = hw.Query("runapifunction mykonos_getRx1DecPower");
                if (resp.Contains("ERROR")) throw new Exception("ERROR reading Mykonos Rx1 Dec Power: " + resp);
                // The power is an unsigned decimal in mdB; a negative or non-numeric reply throws.
                rx1DecPower_mdBFS = UInt16.Parse(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Mykonos Rx2 Decoder Power in mdBFS.
        * (only applicable for gain modes with decoder enabled)
        */
        public void getRx2DecPower(ref ushort rx2DecPower_mdBFS)
        {
            if (hw.Connected)
            {
                string resp = hw.Query("runapifunction mykonos_getRx2DecPower");
                if (resp.Contains("ERROR")) throw new Exception("ERROR reading Mykonos Rx2 Dec Power: " + resp);
                rx2DecPower_mdBFS = UInt16.Parse(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get Mykonos ORx Decoder Power in mdBFS.
        * (only applicable for gain modes with decoder enabled)
        */
        public void getObsRxDecPower(ref ushort obsRxDecPower_mdBFS)
        {
            if (hw.Connected)
            {
                string resp = hw.Query("runapifunction mykonos_getObsRxDecPower");
                if (resp.Contains("ERROR")) throw new Exception("ERROR reading Mykonos ObsRx Dec Power: " + resp);
                obsRxDecPower_mdBFS = UInt16.Parse(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get the message text for a Mykonos error code.
        */
        public string getMykonosErrorMessage(uint errorCode)
        {
            if (hw.Connected)
            {
                // The reply text is returned as is, with no ERROR check.
                return hw.Query("runapifunction getMykonosErrorMessage," + errorCode);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        ///**
        //* \brief Function to set the Mykonos GPIO 3.3v source controls
        //*
        //*
        //* \param gpio3v3Src Desired GPIO 3.3v source control bits to set
        //*/
        public void setGpio3v3SourceCtrl(ushort gpio3v3Src)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setGpio3v3SourceCtrl," + gpio3v3Src);
                // The source control bits are sent in decimal, while the read-back below parses
                // hex.
                if (resp != ack) throw new Exception("ERROR during setting GPIO 3v3 source control: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        ///**
        //* \brief Function to read the Mykonos GPIO 3.3v source controls
        //*
        //* \param Address of variable to obtain the GPIO 3v3 source control bits val
        //*/
        public void getGpio3v3SourceCtrl(ref ushort gpio3v3Src)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_getGpio3v3SourceCtrl");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during getting GPIO pin set level: " + resp);
                // The reply is parsed as hex, e.g. "1F" gives 31.
                gpio3v3Src = UInt16.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set the floating point soft formatter in
        *        the Mykonos Arm processor.
        *
        * \param floatFrmt floating point formatter settings
        */
        public void setFloatPointFrmt(MykFloatPntFrmt floatFrmt)
        {
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                {
                    resp = hw.Query("runapifunction MYKONOS_setFloatPointFrmt");
                    if (!resp.Equals(ack)) throw new Exception("Error set floating point formatter error in API structure : " + resp);

                    // The formatter structure goes as hex only after the server acks the bare
                    // command; the closing Read then carries the final status, so the three steps
                    // must stay in this order.
                    hw.WriteBinary(floatFrmt.serialize());
                    // The timeout is saved and written back unchanged, so this Read uses whatever
                    // ReceiveTimeout was already set.
                    int timeout = hw.ReceiveTimeout;
                    resp = hw.Read();
                    hw.ReceiveTimeout = timeout;

                    if (resp.Contains("ERROR")) throw new Exception("Error Flaoting point formatter: " + resp);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }


        /**
        * \brief Function to read the floating point soft formatter in
        *        the Mykonos Arm processor.
        *
        * \param floatFrmt floating point formatter settings to fill
        */
        public void getFloatPointFrmt(MykFloatPntFrmt floatFrmt)
        {
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                int size;
                resp = hw.Query("runapifunction MYKONOS_getFloatPointFrmt");
                // The server's first reply is the byte count of the structure that follows; any
                // non-numeric reply, including an ERROR text, is treated as failure before
                // anything is read.
                if (!Int32.TryParse(resp, out size))
                {
                    size = 0;
                    throw new Exception("Error in get floating point formatter: " + resp);
                }
                byte[] frmt = new byte[size];

                /* Receive the formatter structure */
                frmt = hw.ReadBinary(size);
                // deserialize fills the caller's object in place, so the caller must pass a
                // constructed instance rather than expect a new one.
                floatFrmt.deserialize(frmt);
                int timeout = hw.ReceiveTimeout;
                // The trailing status read is given 15000 ms, and the caller's timeout is restored
                // afterwards so later queries keep their own setting.
                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = timeout;
                // A status that does not contain "ERROR" is accepted, so the deserialized data is
                // kept even if this text is something other than the ack.
                if (resp.Contains("ERROR")) throw new Exception("Error Flaoting point formatter: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");

        }
        /**
        * \brief Function to set the floating point soft formatter Rx 1 and Rx 2 enable channels
        *        the Mykonos Arm processor.
        *
        * \param [in] rx1Att     Rx 1 attenuation channel enable: 0 - disabled, 1 - enabled
        * \param [in] rx2Att     Rx 2 attenuation channel enable: 0 - disabled, 1 - enabled
        * \param [in] en        Floating point formatter general enable: 0 - disable, 1 - enable
        */
        public void setRxEnFloatPntFrmt(byte rx1Att, byte rx2Att, byte en)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setRxEnFloatPntFrmt," + rx1Att + "," + rx2Att + "," + en);
                if (!resp.Equals(ack)) throw new Exception("Error set floating point formatter enables: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to read the floating point soft formatter Rx 1 and Rx 2 enable channels
        *        from the Mykonos Arm processor.
        *
        * \param [out] rx1Att     Rx 1 attenuation channel enable: 0 - disabled, 1 - enabled
        * \param [out] rx2Att     Rx 2 attenuation channel enable: 0 - disabled, 1 - enabled
        * \param [out] en        Floating point formatter general enable: 0 - disable, 1 - enable
        */
        public void getRxEnFloatPntFrmt(ref byte rx1Att, ref byte rx2Att, ref byte en)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_getRxEnFloatPntFrmt");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during getting Rx floating point settings: " + resp);

                // Fields are hex, so "A" parses as 10; the reply needs at least three fields.
                List<byte> t = resp.Split(',').Select(n => byte.Parse(n, System.Globalization.NumberStyles.HexNumber)).ToList();

                rx1Att = t[0];
                rx2Att = t[1];
                en = t[2];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set the floating point soft formatter Observation Rx channels
        *        the Mykonos Arm processor.
        *
        * \param [in] orxAtt     Observation Rx attenuation channel enable: 0 - disabled, 1 - enabled
        * \param [in] en        Floating point formatter general enable: 0 - disable, 1 - enable
        */

        public void setOrxEnFloatPntFrmt(byte orxAtt, byte en)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setOrxEnFloatPntFrmt," + orxAtt + "," + en);
                if (!resp.Equals(ack)) throw new Exception("Error set floating point formatter enables: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        /**
        * \brief Function to read the floating point soft formatter Observation Rx channels
        *        from the Mykonos Arm processor.
        *
        * \param [out] orxAtt     Observation Rx attenuation channel enable: 0 - disabled, 1 - enabled
        * \param [out] en        Floating point formatter general enable: 0 - disable, 1 - enable
        */
        public void getOrxEnFloatPntFrmt(ref byte orxAtt, ref byte en)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_getOrxEnFloatPntFrmt");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during getting ORx floating point settings: " + resp);

                // Hex fields in the order orxAtt, en.
                List<byte> t = resp.Split(',').Select(n => byte.Parse(n, System.Globalization.NumberStyles.HexNumber)).ToList();

                orxAtt = t[0];
                en = t[1];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
         * \brief Function to set the Rx gain compensation
         *        in the Mykonos Arm processor.
         *
         * \pre This function is called with each needed Rx gain compensation
         * \post
         *
         * \param [in] gainComp rx gain compensation settings
         */
        public void setRxGainCompensation(MykGainComp gainComp)
        {
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                {
                    resp = hw.Query("runapifunction MYKONOS_setRxGainCompensation");
                    if (!resp.Equals(ack)) throw new Exception("Error set Rx Gain Compensation error in API structure : " + resp);

                    // Same handshake as the formatter write: ack to the command, then the hex
                    // structure, then one status line.
                    hw.WriteBinary(gainComp.serialize());
                    int timeout = hw.ReceiveTimeout;
                    resp = hw.Read();
                    hw.ReceiveTimeout = timeout;

                    if (resp.Contains("ERROR")) throw new Exception("Error Gain compensation enable: " + resp);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        /**
       * \brief Function to read the Rx gain compensation
       *        in the Mykonos Arm processor.
       *
       * \pre This function is called with each needed Rx gain compensation
       * \post
       *
       * \param [out] gainComp rx gain compensation settings to fill
       */
        public void getRxGainCompensation(MykGainComp gainComp)
        {
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                int size;
                resp = hw.Query("runapifunction MYKONOS_getRxGainCompensation");
                // The first reply is the structure length; a reply that is not an integer aborts
                // before any hex is read.
                if (!Int32.TryParse(resp, out size))
                {
                    size = 0;
                    throw new Exception("Error in get Rx Gain Compensation: " + resp);
                }
                byte[] frmt = new byte[size];

                /* Receive the gain compensation structure */
                frmt = hw.ReadBinary(size);
                gainComp.deserialize(frmt);
                int timeout = hw.ReceiveTimeout;
                // Unlike the formatter read, this status read keeps the current ReceiveTimeout.
                resp = hw.Read();
                hw.ReceiveTimeout = timeout;
                if (resp.Contains("ERROR")) throw new Exception("Error in get Rx Gain Compensation: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");

        }
        /**
         * \brief Function to set the Obs Rx gain compensation
         *        in the Mykonos Arm processor.
         *
         * \pre This function is called with each needed Rx gain compensation
         * \post
         *
         * \param [in] gainComp obs rx gain compensation settings
         */
        public void setObsRxGainCompensation(MykObsRxGainComp gainComp)
        {
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                {
                    resp = hw.Query("runapifunction MYKONOS_setObsRxGainCompensation");
                    if (!resp.Equals(ack)) throw new Exception("Error set Obs Rx Gain Compensation error in API structure : " + resp);

                    // Sent only after the command is acked; the server then answers once with the
                    // final status.
                    hw.WriteBinary(gainComp.serialize());
                    int timeout = hw.ReceiveTimeout;
                    resp = hw.Read();
                    hw.ReceiveTimeout = timeout;

                    if (resp.Contains("ERROR")) throw new Exception("Error Gain compensation enable: " + resp);
                }
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
       * \brief Function to read the Obs Rx gain compensation
       *        in the Mykonos Arm processor.
       *
       * \pre This function is called with each needed Rx gain compensation
       * \post
       *
       * \param [out] gainComp obs rx gain compensation settings to fill
       */
        public void getObsRxGainCompensation(MykObsRxGainComp gainComp)
        {

            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                int size;
                resp = hw.Query("runapifunction MYKONOS_getObsRxGainCompensation");
                // The reply must be the byte count of the structure that follows; otherwise the
                // call fails before reading.
                if (!Int32.TryParse(resp, out size))
                {
                    size = 0;
                    throw new Exception("Error in get Obs Rx Gain Compensation: " + resp);
                }
                byte[] frmt = new byte[size];

                /* Receive the gain compensation structure */
                frmt = hw.ReadBinary(size);
                // The caller's instance is filled in place.
                gainComp.deserialize(frmt);
                int timeout = hw.ReceiveTimeout;
                resp = hw.Read();
                hw.ReceiveTimeout = timeout;
                if (resp.Contains("ERROR")) throw new Exception("Error in get Obs Rx Gain Compensation: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");

        }

        /**
        * \brief Function to set the Rx slicer register
        *
        * \param [in] slicerStep slicer amount based on rx slicer step [0:5]
        * \param [in] rx1Pins slicer value based on rx channel 1 slicer step 
        *        if slicer step [0:3] passed else slicer value based on slicer step
        *         (not rx channel 1 pins). 0: Slicer step 0 or 6dB. 1: Slicer step 1,
        *         2:Slicer step 2 or 1.5dB, 3: reserved. 
        * \param [in] rx2Pins slicer value based on rx channel 2 slicer step 
        *        if slicer step [0:3] passed else slicer value based on slicer step
        *         (not rx channel 1 pins)
        * \param [in] en slicer enable 
        *        
        * \pre 
        * \post
        */
        public void setRxSlicerCtrl(byte slicerStep, byte rx1Pins, byte rx2Pins, byte en)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setRxSlicerCtrl," + slicerStep + "," + rx1Pins + "," + rx2Pins + "," + en);
                if (!resp.Equals(ack)) throw new Exception("Error set Rx Slicer Ctrl: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get the Rx slicer register
        *
        * \param [out] rx1Pins slicer value based on rx channel 1 slicer step 
        *        if slicer step [0:3] passed else slicer value based on slicer step
        *         (not rx channel 1 pins)
        * \param [out] rx2Pins slicer value based on rx channel 2 slicer step 
        *        if slicer step [0:3] passed else slicer value based on slicer step
        *         (not rx channel 1 pins)
        * \param [out] en slicer enable 
        *        
        * \param [out] slicerStep Rx slicer setting 
        * \pre 
        * \post
        */
        public void getRxSlicerCtrl(ref byte slicerStep, ref byte rx1Pins, ref byte rx2Pins, ref byte en)
        {

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_getRxSlicerCtrl");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during getting Slicer settings: " + resp);

                // Hex fields in the order slicerStep, rx1Pins, rx2Pins, en.
                List<byte> t = resp.Split(',').Select(n => byte.Parse(n, System.Globalization.NumberStyles.HexNumber)).ToList();

                slicerStep = t[0];
                rx1Pins = t[1];
                rx2Pins = t[2];
                en = t[3];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set the Observation Rx slicer register
        *
        * \param [in] slicerStep slicer amount based on Tx slicer step [0:6]
        * \param [in] obsRxPins Obs Rx slicer value based on Obs channel 1 slicer step 
        * \param [in] en slicer enable 
        *        
        * \pre 
        * \post
        */
        public void setObsRxSlicerCtrl(byte slicerStep, byte obsRxPins, byte en)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setObsRxSlicerCtrl," + slicerStep + "," + obsRxPins + "," + en);
                if (!resp.Equals(ack)) throw new Exception("Error set Obs Rx Slicer Ctrl: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to get the Observation Rx slicer register
        *
        * \param [out] obsRxPins slicer value based on Obs channel 1 slicer step 
        * \param [out] en slicer enable 
        *        
        * \param [out] slicerStep Obs Rx slicer setting 
        * \pre 
        * \post
        */
        public void getObsRxSlicerCtrl(ref byte slicerStep, ref byte obsRxPins, ref byte en)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_getObsRxSlicerCtrl");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during getting Obs Rx Slicersettings: " + resp);

                // Hex fields in the order slicerStep, obsRxPins, en.
                List<byte> t = resp.Split(',').Select(n => byte.Parse(n, System.Globalization.NumberStyles.HexNumber)).ToList();

                slicerStep = t[0];
                obsRxPins = t[1];
                en = t[2];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        /**
        * \brief Sets up the temperature sensor configuration
        *
        * \pre none
        * \retval none
        */
        public void setupTempSensor(ref MykTempSensorConfig tempSensor)
        {

            if (hw.Connected)
            {
                // Fields go in the order decimation, offset, override flag, window, matching the
                // order parsed by getTempSensorConfig.
                resp = hw.Query("runapifunction MYKONOS_setupTempSensor," + tempSensor.TempDecimation + "," + tempSensor.Offset + ","
                + tempSensor.OverrideFusedOffset + "," + tempSensor.TempWindow);
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.setupTempSensor: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Obtains the temperature sensor configuration
        *
        * \pre none
        * \retval none
        */
        public void getTempSensorConfig(out MykTempSensorConfig tempSensor)
        {
            // The out value is assigned before the connection check so it is set even though the
            // disconnected path throws.
            tempSensor = new MykTempSensorConfig();

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getTempSensorConfig");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.getTempSensorConfig: " + resp);

                // Decimal fields, each 0 to 255; at least four are required.
                List<byte> t = resp.Split(',').Select(n => byte.Parse(n)).ToList();
                tempSensor.TempDecimation = t[0];
                tempSensor.Offset = t[1];
                tempSensor.OverrideFusedOffset = t[2];
                tempSensor.TempWindow = t[3];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Starts a new temperature measurement by writing
        *        a one bit to temperature sensor start measurement bit
        *
        * \pre none
        * \retval none
        */
        public void startTempMeasurement()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_startTempMeasurement");
                // Only the exact ack counts as success.
                if (resp != ack) throw new Exception("ERROR during Mykonos.startTempMeasurement: " + resp); ;
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        /**
        * \brief Reads the temperature sensor
        *
        * \pre none
        * \retval none
        */
        public void readTempSensor(out MykTempSensorStatus tempStatus)
        {

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_readTempSensor");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during Mykonos.readTempSensor: " + resp);

                // Every field is parsed as Int16, so the temperature code may be negative; the
                // three flags are then narrowed to bytes.
                List<Int16> t = resp.Split(',').Select(n => Int16.Parse(n)).ToList();

                tempStatus = new MykTempSensorStatus();
                tempStatus.TempCode = (Int16)t[0];
                tempStatus.WindowExceeded = (byte)t[1];
                tempStatus.WindowHiLo = (byte)t[2];
                tempStatus.TempValid = (byte)t[3];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        /**
        * \brief Function to set the Rx Hybrid gain change pin
        *
        * \param [in] rx1GainChangePin rx1 gain change pin selected
        *        (only applicable for rx gain modes with hybrid gain control enabled)
        * \param [in] rx2GainChangePin rx2 gain change pin selected
        *        (only applicable for rx gain modes with hybrid gain control
        *        enabled)
        */

        public void setRxHybridGainChangePin(uint rx1GainChangePin, uint rx2GainChangePin)
        {

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setRxHybridGainChangePin," + rx1GainChangePin + "," + rx2GainChangePin);
                if (resp != ack) throw new Exception("ERROR during setting Rx Hybrid Gain Change Pin: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");

        }

        /**
        * \brief Function to Get the Rx Hybrid gain change pin
        *
        * \param [out] rx1GainChangePin rx1 gain change pin selected
        *        (only applicable for rx gain modes with hybrid gain control enabled)
        * \param [out] rx2GainChangePin rx2 gain change pin selected
        *        (only applicable for rx gain modes with hybrid gain control
        *        enabled)
        */
        public void getRxHybridGainChangePin(ref uint rx1GainChangePin, ref uint rx2GainChangePin)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_getRxHybridGainChangePin");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during getting get Rx Hybrid Gain Change Pin: " + resp);

                // Decimal fields in the order rx1, rx2.
                List<uint> t = resp.Split(',').Select(n => uint.Parse(n)).ToList();

                rx1GainChangePin = t[0];
                rx2GainChangePin = t[1];
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }

        /**
        * \brief Function to set the Observation Rx Hybrid gain change pin
        *
        * \param [in] obsRxGainChangePin obs rx gain change pin selected
        *        (only applicable for rx gain modes with hybrid gain control enabled)
        */

        public void setObsRxHybridGainChangePin(uint obsRxGainChangePin)
        {

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setObsRxHybridGainChangePin," + obsRxGainChangePin);
                if (resp != ack) throw new Exception("ERROR during setting Orx Hybrid Gain Change Pin: " + resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
        /**
       * \brief Function to get  the Observation Rx Hybrid gain change pin
       *
       * \param [out] obsRxGainChangePin obs rx gain change pin selected
       *        (only applicable for rx gain modes with hybrid gain control enabled)
       */
        public void getObsRxHybridGainChangePin(ref uint obsRxGainChangePin)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction Mykonos_getObsRxHybridGainChangePin");
                if (resp.Contains("ERROR")) throw new Exception("ERROR during getting get Orx Hybrid Gain Change Pin: " + resp);

                // The whole reply must be a single unsigned decimal.
                obsRxGainChangePin = uint.Parse(resp);
            }
            else
                throw new InvalidOperationException("No Hardware Connection");
        }
    }
}
