/*
 * Exposes the chip's gain, attenuation, gain-table, data-format, NCO and PA-protection calls by
 * sending text commands of the form "runapifunction name,args" over hw and storing each reply in
 * the shared resp field. Each method first consults dllScriptAction: outside ExecuteOnly it logs
 * the call through Logging.LogApi, and in LogOnly it returns at that point. Connected calls then
 * check the reply, either requiring it to equal Ack or only rejecting text that contains "ERROR",
 * and getters parse values from it into ref parameters. The gain-table loaders add a binary
 * payload and a second acknowledgment, all under hw.ExchangeLock. Some commands append SwTest and
 * reset it to 0.
 */
using static DorreRex.LanlaNex;
using System;
using System.Linq;

namespace DorreRex
{
    /// <summary>
    /// Talise class that provides TelneCommandServerAPI access to the TALISE high level API functions
    /// and structures.
    /// </summary>
    public sealed partial class Talise
    {
        /// <summary>
        /// Reads the external LO output setting into both ref parameters; in LogOnly mode they keep
        /// the caller's values. SwTest is sent as the last command argument and is reset to 0 on
        /// the LogOnly return, after the query and on the no-hardware failure, so a value set
        /// before the call applies to this one command at most.
        /// </summary>
        public void GetExtLoOutCfg(ref byte enableExtLoOutput, ref ExtLoDiv extLoOutDivide)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetExtLoOutCfg");
                // In modes other than ExecuteOnly and LogOnly the call is both logged and sent to
                // the hardware.
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    SwTest = 0;
                    return;
                }
            }
            // Without a connection the call throws InvalidOperationException; in LogOnly mode this
            // check is never reached, so logging alone works with no hardware attached.
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getExtLoOutCfg," + SwTest);

                // SwTest is cleared before the reply is examined, so it does not carry over to the
                // next command even when this call then throws.
                SwTest = 0;

                // Only a reply containing "ERROR" is treated as a failure here; any other text
                // goes on to be parsed.
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during TALISE_getExtLoOutCfg: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
                else
                {
                    string[] respSplit = resp.Split(',');
                    // The reply must hold at least two comma-separated fields, and fields after
                    // the second are ignored. For example "1,2" gives enableExtLoOutput 1 and
                    // extLoOutDivide (ExtLoDiv)2.
                    if (respSplit.Length < 2)
                    {
                        throw new ArgumentException("ERROR during TALISE_getExtLoOutCfg: server response did not have enough comma separated values to correctly parse");
                    }
                    // byte.Parse and uint.Parse throw FormatException or OverflowException for a
                    // field that is not a whole number in range, so a malformed reply surfaces as
                    // those exceptions rather than InvalidRespException. The second field's number
                    // is cast directly to ExtLoDiv.
                    enableExtLoOutput = byte.Parse(respSplit[0]);
                    extLoOutDivide = (ExtLoDiv)uint.Parse(respSplit[1]);
                }
            }
            else
            {
                SwTest = 0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Turns the Rx gain counter sync pulse on or off; being private, it is reached only from
        /// other members of Talise. Only a reply exactly equal to Ack counts as success.
        /// </summary>
        private void EnableRxGainCtrSyncPulse(byte enable)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableRxGainCtrSyncPulse", enable);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                // The 0-or-1 check runs after the connection test, so with no hardware an
                // out-of-range value still produces the InvalidOperationException instead of this
                // one. In LogOnly mode the value is logged and never checked.
                if (enable != 0 && enable != 1)
                {
                    string errMsg = "Talise.enableRxGainCtrSyncPulse enable can only be set for '0' or '1'";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
                resp = hw.Query("runapifunction talise_enableRxGainCtrSyncPulse," + enable);

                if (resp != Ack)
                {
                    string errMsg = "ERROR during setting of Talise Rx slow loop gain counter sync control: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Loads a gain table from a CSV file and streams it to the server for the given Rx
        /// channel. The CSV is loaded before the dllScriptAction check, so LoadFromCsv runs, and
        /// any exception it throws propagates, even in LogOnly mode.
        /// </summary>
        public void ProgramRxGainTable(string gainTableCsvFileName, RxChannel rxGainTableName)
        {
            var rxGainTable = new TaliseRxGainTable();

            rxGainTable.LoadFromCsv(gainTableCsvFileName);

            // Count, NumBytesPerIndex and the channel's numeric value go into the header command;
            // for a table of 10 entries at 4 bytes each on channel value 1, the command ends
            // ",10,4,1".
            string msg = $"runapifunction TALISE_programRxGainTable,{rxGainTable.Count},{rxGainTable.NumBytesPerIndex},{(uint)rxGainTableName}";

            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ProgramRxGainTable", gainTableCsvFileName, $"Talise.RxChannel.{rxGainTableName}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            // Holding hw.ExchangeLock for the whole exchange keeps the header query, the binary
            // write and the final read together, so another thread that takes the same lock cannot
            // interleave its own traffic between them. The lock covers the whole if/else,
            // including the no-hardware throw.
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                resp = hw.Query(msg);
                // The first Ack is required before any payload is written; on any other reply the
                // table is never sent.
                if (resp != Ack)
                {
                    string errMsg = "ERROR Loading Rx Gain Table: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
                // Serialize produces the byte payload, written only once the header has been
                // acknowledged.
                hw.WriteBinary(rxGainTable.Serialize());
                // The receive timeout is raised to 15000 only for reading the final acknowledgment
                // and is then set back to the caller's value, so later exchanges use the earlier
                // timeout again.
                int originalTimeout = hw.ReceiveTimeout;

                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = originalTimeout;

                // The reply that follows the payload must also equal Ack; anything else is logged
                // outside ExecuteOnly and thrown.
                if (resp != Ack)
                {
                    string errMsg = "Error Loading Rx Gain table: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Uses the same three-step exchange as ProgramRxGainTable for a table keyed by
        /// ObsRxChannel. The CSV is again loaded before the mode check, and here the header command
        /// is built inside the lock.
        /// </summary>
        public void ProgramOrxGainTable(string gainTableCsvFileName, ObsRxChannel orxGainTableName)
        {
            var orxGainTable = new TaliseOrxGainTable();

            orxGainTable.LoadFromCsv(gainTableCsvFileName);
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ProgramOrxGainTable", gainTableCsvFileName, $"Talise.ObsRxChannel.{orxGainTableName}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                string msg = $"runapifunction TALISE_programOrxGainTable,{orxGainTable.Count},{orxGainTable.NumBytesPerIndex},{(uint)orxGainTableName}";

                resp = hw.Query(msg);

                if (resp != Ack)
                {
                    string errMsg = "ERROR Loading Talise Orx Gain Table: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                hw.WriteBinary(orxGainTable.Serialize());
                int originalTimeout = hw.ReceiveTimeout;

                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = originalTimeout;

                if (resp != Ack)
                {
                    string errMsg = "Error Loading Orx Gain table: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets a fixed gain index on the channel. Any byte value is forwarded without a range
        /// check, and the reply must be exactly Ack.
        /// </summary>
        public void SetRxManualGain(RxChannel rxChannel, byte gainIndex)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetRxManualGain", $"Talise.RxChannel.{rxChannel}", gainIndex);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                // The channel is sent as its numeric enum value and the gain index in decimal; for
                // example, channel value 1 with index 255 produces "...setRxManualGain,1,255".
                resp = hw.Query("runapifunction talise_setRxManualGain," + (uint)rxChannel + "," + gainIndex);

                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise manual Rx gain setting: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the channel's current gain index into gainIndex; in LogOnly mode the parameter
        /// keeps the caller's value.
        /// </summary>
        public void GetRxGain(RxChannel rxChannel, ref byte gainIndex)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetRxGain", $"Talise.RxChannel.{rxChannel}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_getRxGain," + (uint)rxChannel);

                // Only text containing "ERROR" is rejected; everything else is handed to
                // byte.Parse.
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR reading Talise Rx Gain index: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                // The whole reply must be one number in 0..255. byte.Parse accepts surrounding
                // whitespace, but it throws FormatException for extra fields such as "3,4" and
                // OverflowException for a value like "256".
                gainIndex = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Observation-receiver counterpart of SetRxManualGain, with the same numeric channel
        /// argument and the same exact-Ack requirement.
        /// </summary>
        public void SetObsRxManualGain(ObsRxChannel obsRx, byte gainIndex)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetObsRxManualGain", $"Talise.ObsRxChannel.{obsRx}", gainIndex);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_setObsRxManualGain," + (uint)obsRx + "," + gainIndex);
                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise set Obs Rx Manual Gain: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Observation-receiver counterpart of GetRxGain; it reads the gain index of the given
        /// ObsRxChannel into gainIndex.
        /// </summary>
        public void GetObsRxGain(ObsRxChannel obsRxChannel, ref byte gainIndex)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetObsRxGain", $"Talise.ObsRxChannel.{obsRxChannel}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getObsRxGain," + (uint)obsRxChannel);

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR reading Talise Rx Gain index: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                // Parsed the same way as in GetRxGain: a single byte, or else a FormatException or
                // OverflowException.
                gainIndex = byte.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the numeric value of rxGainMode; the reply must be exactly Ack.
        /// </summary>
        public void SetRxGainControlMode(GainMode rxGainMode)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetRxGainControlMode", $"Talise.GainMode.{rxGainMode}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_setRxGainControlMode," + (uint)rxGainMode);

                if (resp != Ack)
                {
                    string errMsg = "ERROR during setting of Talise Rx gain control mode: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void SetRxDataFormat(TaliseRxDataFormat rxDataFormat)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetRxDataFormat", $"TaliseRxDataFormat.{rxDataFormat}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                // The data format is sent as whatever TaliseRxDataFormat.ToString returns,
                // appended after the comma, so ToString decides the argument layout on the wire.
                resp = hw.Query("runapifunction TALISE_setRxDataFormat," + rxDataFormat.ToString());

                if (resp != Ack)
                {
                    string errMsg = "ERROR during TALISE_setRxDataFormat: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Fills rxDataFormat from the reply text by calling FromString on it; in LogOnly mode it
        /// is left as passed in.
        /// </summary>
        public void GetRxDataFormat(ref TaliseRxDataFormat rxDataFormat)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetRxDataFormat");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getRxDataFormat");

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during TALISE_getRxDataFormat: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
                else
                {
                    // An ArgumentException raised while parsing is logged outside ExecuteOnly and
                    // rethrown as InvalidNumArgsException, carrying both the reply and the
                    // original exception text. Any other exception from FromString passes through
                    // unchanged.
                    try
                    {
                        rxDataFormat.FromString(resp);
                    }
                    catch (ArgumentException e)
                    {
                        string errMsg = $"ERROR: Invalid number of returned arguments from cmd_server for TALISE_getRxDataFormat {resp}{e}";
                        if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        {
                            Logging.LogError(errMsg);
                        }
                        throw new InvalidNumArgsException(errMsg);
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads two slicer positions from a comma-separated reply; for example "3,5" gives
        /// rx1SlicerPosition 3 and rx2SlicerPosition 5.
        /// </summary>
        public void GetSlicerPosition(ref byte rx1SlicerPosition, ref byte rx2SlicerPosition)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetSlicerPosition");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getSlicerPosition");

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_getSlicerPostion threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                // Every field is parsed as a byte, not only the first two, so any non-numeric or
                // out-of-range field throws before either output is assigned.
                var slicerPositions = resp.Split(',').Select(n => byte.Parse(n)).ToList();

                rx1SlicerPosition = slicerPositions[0];
                rx2SlicerPosition = slicerPositions[1];
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the channel's numeric value and the pin configuration's ToString text. Only a
        /// reply containing "ERROR" counts as failure, unlike the exact Ack check used by the gain
        /// setters.
        /// </summary>
        public void SetRxGainCtrlPin(RxChannel rxChannel, RxGainCtrlPin rxGainCtrlPin)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetRxGainCtrlPin", $"Talise.RxChannel.{rxChannel}", $"RxGainCtrlPin.{rxGainCtrlPin}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_setRxGainCtrlPin," + (uint)rxChannel + "," + rxGainCtrlPin.ToString());

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setRxGainCtrlPin threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Fills rxGainCtrlPin from the reply through FromString. Unlike in GetRxDataFormat,
        /// exceptions from that parse are not wrapped.
        /// </summary>
        public void GetRxGainCtrlPin(RxChannel rxChannel, ref RxGainCtrlPin rxGainCtrlPin)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetRxGainCtrlPin", $"Talise.RxChannel.{rxChannel}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getRxGainCtrlPin," + (uint)rxChannel);

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_getRxGainCtrlPin threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                rxGainCtrlPin.FromString(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Convenience overload: loads the CSV into a TaliseDualBandLnaGainTable and passes it to
        /// the table overload, which does the exchange.
        /// </summary>
        public void ProgramDualBandLnaGainTable(string gainTableCsvFileName, RxChannel rxGainTableName)
        {
            var dualBandLnaGainTable = new TaliseDualBandLnaGainTable();

            dualBandLnaGainTable.LoadFromCsv(gainTableCsvFileName);

            ProgramDualBandLnaGainTable(dualBandLnaGainTable, rxGainTableName);
        }

        /// <summary>
        /// Streams a dual-band LNA gain table using the same header, binary payload and
        /// 15000-timeout acknowledgment sequence as ProgramRxGainTable. Neither overload checks
        /// dllScriptAction or calls Logging, so the exchange runs in every mode, LogOnly included,
        /// and failures are thrown without being logged.
        /// </summary>
        public void ProgramDualBandLnaGainTable(TaliseDualBandLnaGainTable gainTable, RxChannel rxGainTableName)
        {
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                string cmd = $"runapifunction TALISE_programDualBandLnaGainTable,{gainTable.Count},{gainTable.NumBytesPerIndex},{(uint)rxGainTableName}";

                resp = hw.Query(cmd);

                if (resp != Ack)
                {
                    throw new InvalidRespException("ERROR Loading External LNA Gain Table: " + resp);
                }

                hw.WriteBinary(gainTable.Serialize());
                int originalTimeout = hw.ReceiveTimeout;

                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = originalTimeout;

                if (resp != Ack)
                {
                    throw new InvalidRespException("Error Loading External LNA Gain table: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }

        }

        /// <summary>
        /// Sends the channel's numeric value, enable3p3vGpios in decimal and SwTest, then resets
        /// SwTest to 0. The reset also happens before the exception when there is no hardware.
        /// </summary>
        public void SetGainTableExtCtrlPins(RxChannel rxChannel, byte enable3p3vGpios)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGainTableExtCtrlPins", $"Talise.RxChannel.{rxChannel}", enable3p3vGpios);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                // Only a reply containing "ERROR" is rejected; any other text is accepted as
                // success.
                resp = hw.Query("runapifunction TALISE_setGainTableExtCtrlPins," + (uint)rxChannel + "," + enable3p3vGpios.ToString() + "," + SwTest);
                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setGainTableExtCtrlPins threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                SwTest = 0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the channel's DecPower value into rxDecPower_mdBFS, with SwTest appended to the
        /// command.
        /// </summary>
        public void GetRxDecPower(RxChannel rxChannel, ref ushort rxDecPower_mdBFS)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetRxDecPower", $"Talise.RxChannel.{rxChannel}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getRxDecPower," + (uint)rxChannel + "," + SwTest);

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during TALISE_getRxDecPower: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
                // ushort.Parse accepts a single whole number in 0..65535, such as "1200"; a
                // negative or larger value throws OverflowException.
                rxDecPower_mdBFS = ushort.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Takes the attenuation in dB and converts it to thousandths of a dB before sending; the
        /// dB value is what gets logged.
        /// </summary>
        public void SetTxAttenuation(TxChannel txChannels, double attenuation_dB)
        {
            ushort attenuation_mdB = 0;

            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetTxAttenuation", $"Talise.TxChannel.{txChannels}", attenuation_dB);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                // Convert.ToUInt16 rounds to the nearest whole number and throws OverflowException
                // outside 0..65535. For example, 10.5 dB gives 10500, while -0.1 dB or 65.536 dB
                // throw. The conversion runs only when connected, so with no hardware the
                // InvalidOperationException comes first.
                attenuation_mdB = Convert.ToUInt16(attenuation_dB * 1000);
                resp = hw.Query("runapifunction talise_setTxAttenuation," + (uint)txChannels + "," + attenuation_mdB);

                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise Tx attenuation setting: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Takes the value already in thousandths of a dB and sends it unchanged; for example,
        /// 10500 matches what the double overload sends for 10.5 dB.
        /// </summary>
        public void SetTxAttenuation(TxChannel txChannels, ushort attenuation_mdB)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetTxAttenuation", $"Talise.TxChannel.{txChannels}", attenuation_mdB);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction talise_setTxAttenuation," + (uint)txChannels + "," + attenuation_mdB);

                if (resp != Ack)
                {
                    string errMsg = "ERROR during Talise Tx attenuation setting: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads the attenuation and returns it in dB by dividing the integer reply by 1000, so
        /// "10500" gives 10.5. SwTest is appended to the command and then reset to 0.
        /// </summary>
        public void GetTxAttenuation(TxChannel txChannel, ref double attenuation_dB)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetTxAttenuation", $"Talise.TxChannel.{txChannel}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getTxAttenuation," + (uint)txChannel + "," + SwTest);
                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR getting Tx Attenuation: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                // The cast to double before dividing keeps the fraction; integer division would
                // turn 10500 into 10.
                attenuation_dB = ((double)ushort.Parse(resp) / 1000);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the same command as the dB overload but returns the parsed reply without scaling,
        /// so no rounding is involved.
        /// </summary>
        public void GetTxAttenuation(TxChannel txChannel, ref ushort attenuation_mdB)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetTxAttenuation", $"Talise.TxChannel.{txChannel}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getTxAttenuation," + (uint)txChannel + "," + SwTest);
                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR getting Tx Attenuation: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                attenuation_mdB = ushort.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the numeric value of dacFullScale; any reply without "ERROR" counts as success.
        /// </summary>
        public void SetDacFullScale(DacFullScale dacFullScale)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetDacFullScale", $"Talise.DacFullScale.{dacFullScale}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_setDacFullScale," + (uint)dacFullScale);
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setDacFullScale threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the test-tone configuration's ToString text followed by SwTest, then resets SwTest
        /// to 0 before the reply is checked.
        /// </summary>
        public void EnableTxNco(TxNcoTestToneCfg txNcoTestToneCfg)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableTxNco", $"TxNcoTestToneCfg.{txNcoTestToneCfg}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_enableTxNco," + txNcoTestToneCfg.ToString() + "," + SwTest);
                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_enableTxNco threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the shifter configuration's ToString text as the arguments; SwTest is reset to 0
        /// after the query.
        /// </summary>
        public void TxNcoShifterSet(TxNcoShifterCfg txNcoShifterCfg)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.TxNcoShifterSet", $"txNcoShifterCfg.{txNcoShifterCfg}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                hw.ReceiveTimeout = 0;
                resp = hw.Query("runapifunction TALISE_txNcoShifterSet," + txNcoShifterCfg.ToString());

                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TTALISE_txNcoShifterSet threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This overload takes a TxNcoTestToneCfg and sends the same TALISE_enableTxNco command as
        /// EnableTxNco, logged under that name, so the two calls have the same effect.
        /// </summary>
        public void TxNcoShifterSet(TxNcoTestToneCfg txNcoTestToneCfg)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableTxNco", $"TxNcoTestToneCfg.{txNcoTestToneCfg}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_enableTxNco," + txNcoTestToneCfg.ToString() + "," + SwTest);
                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_enableTxNco threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the channel's numeric value, the pin configuration's ToString text and SwTest,
        /// then resets SwTest to 0 before checking the reply.
        /// </summary>
        public void SetTxAttenCtrlPin(TxChannel txChannel, TxAttenCtrlPin txAttenCtrlPin)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetTxAttenCtrlPin", $"Talise.TxChannel.{txChannel}", $"TxAttenCtrlPin.{txAttenCtrlPin}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_setTxAttenCtrlPin," + (uint)txChannel + "," + txAttenCtrlPin.ToString() + "," + SwTest);
                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setTxAttenCtrlPin threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Fills txAttenCtrlPin from the reply through FromString, after the same SwTest
        /// append-and-reset as SetTxAttenCtrlPin; in LogOnly mode it is left unchanged.
        /// </summary>
        public void GetTxAttenCtrlPin(TxChannel txChannel, ref TxAttenCtrlPin txAttenCtrlPin)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetTxAttenCtrlPin", $"Talise.TxChannel.{txChannel}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getTxAttenCtrlPin," + (uint)txChannel + "," + SwTest);
                SwTest = 0;

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_getTxAttenCtrlPin threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }

                txAttenCtrlPin.FromString(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sends the PA protection configuration's ToString text with no SwTest appended; any reply
        /// without "ERROR" counts as success.
        /// </summary>
        public void SetPaProtectionCfg(TxPaProtectCfg txPaProtectCfg)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetPaProtectionCfg", $"Talise.TxPaProtectCfg.{txPaProtectCfg}");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_setPaProtectionCfg," + txPaProtectCfg.ToString());

                if (resp.Contains("ERROR"))
                {
                    string errMsg = "TALISE_setPaProtectionCfg threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

    }
}
