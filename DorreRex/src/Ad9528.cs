/*
 * Drives an AD9528 clock device by sending text commands of the form "RunApiFunction ad9528_..."
 * through a shared TCP client and checking the text reply. Each public method first looks at
 * dllScriptAction. Unless it is ExecuteOnly, the call is logged through Logging.LogApi, and under
 * LogOnly the method returns right after logging without touching hardware, with a fixed value
 * where one is returned. Otherwise the method requires hw.Connected and sends one query. A missing
 * connection raises InvalidOperationException, and a rejected reply raises InvalidRespException,
 * logged first when logging is on. No order between the commands is enforced here.
 */
using System;
using System.Linq;
using static DorreRex.LanlaNex;

namespace DorreRex
{
    /// <summary>
    /// Every command goes through the one client given to the constructor, so all instances built
    /// on the same client share its connection.
    /// </summary>
    public class Ad9528
    {
        /// <summary>
        /// Private controller object
        /// </summary>
        private Zc706TcpipClient hw;

        /// <summary>
        /// Indicates in what way clock script functions are called
        /// </summary>
        public DllScriptActions dllScriptAction;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="hw"> system controller object</param>
        public Ad9528(Zc706TcpipClient hw)
        {
            // The client is stored without a null check, so a null argument only fails later, at
            // the first hw.Connected access.
            this.hw = hw;
        }


        /// <summary>
        /// Initialize the AD9528_Device structure
        /// </summary>
        /// <param name="vcxoFrequency_Hz">VCXO frequency in hz</param>
        /// <param name="refClkAFrequency_Hz">Reference clock frequency in hz</param>
        /// <param name="outputDeviceClock_Hz">Device Clock frequency in hz</param>
        public void InitDeviceDataStructureFor9369CE02A(uint vcxoFrequency_Hz, uint refClkAFrequency_Hz, uint outputDeviceClock_Hz)
        {
            // This wrapper checks the connection before any logging decision, so under LogOnly it
            // still throws when disconnected, whereas calling InitDeviceDataStructure directly
            // would just log and return.
            if (hw.Connected == true)
            {
                InitDeviceDataStructure(vcxoFrequency_Hz, refClkAFrequency_Hz, outputDeviceClock_Hz);
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function initializes the AD9528 device data structure.
        /// </summary>
        public void InitDeviceDataStructure(uint vcxoFrequency_Hz, uint refClkAFrequency_Hz, uint outputDeviceClock_Hz)
        {
            // Logging happens for both LogOnly and the combined mode; only ExecuteOnly skips it.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Ad9528.InitDeviceDataStructure", vcxoFrequency_Hz, refClkAFrequency_Hz, outputDeviceClock_Hz);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected == true)
            {
                // The three frequencies are appended as plain decimal digits, separated by commas;
                // for example 122880000, 30720000 and 122880000 give "RunApiFunction
                // ad9528_initDeviceDataStructure,122880000,30720000,122880000".
                string TxCommand = "RunApiFunction ad9528_initDeviceDataStructure," + vcxoFrequency_Hz.ToString() + "," + refClkAFrequency_Hz.ToString() + "," + outputDeviceClock_Hz.ToString();
                // The command text is echoed to the console on every call, regardless of
                // dllScriptAction.
                System.Console.WriteLine(TxCommand);
                var activeResp = hw.Query(TxCommand);
                // Success needs the reply to be exactly "OK\n"; any other text, including an empty
                // reply or different line endings, is treated as failure.
                if (activeResp != "OK\n")
                {
                    string error = "ERROR during Ad9528_initDeviceDataStructureFor9369CE02A: " + activeResp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    // The exception is thrown in every mode that reaches hardware; ExecuteOnly
                    // only suppresses the error log, not the failure.
                    throw new InvalidRespException(error);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Run Ad9528 Initialize
        /// </summary>
        public void Initialize()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Ad9528.Initialize");
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected == true)
            {
                // The command takes no arguments, so it acts on whatever state the earlier
                // structure initialization left on the remote side.
                var activeResp = hw.Query("RunApiFunction ad9528_initialize");
                if (activeResp != "OK\n")
                {
                    string error = "ERROR during ad9528_initialize: " + activeResp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Read the PLL lock status of the AD9528 clock device.
        /// </summary>
        public byte ReadPllStatus()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Ad9528.ReadPllStatus");
                // Under LogOnly the method reports 0, which a caller cannot tell apart from a real
                // status byte of 0.
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return (0);
            }

            byte stat;
            if (hw.Connected == true)
            {
                try
                {
                    string activeResp = hw.Query("RunApiFunction ad9528_readPllStatus");
                    // Any reply containing "ERROR" is reported with a fixed message, so the reply
                    // text itself is not carried into the exception.
                    if (activeResp.Contains("ERROR"))
                    {
                        string error = "AD9528 REFCLK not detected or PLLs not locked";
                        if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        {
                            Logging.LogError(error);
                        }
                        throw new InvalidRespException(error);
                    }
                    // The reply is read as hexadecimal, and HexNumber allows trailing white space,
                    // so "A5\n" parses to 165. A value above FF raises OverflowException, and
                    // non-hex text raises FormatException.
                    stat = byte.Parse(activeResp, System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    // The bare rethrow keeps the original stack trace, so response and parse
                    // exceptions reach the caller unchanged.
                    throw;
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
            return (stat);
        }

        /// <summary>
        /// Wait for the AD9528 to lock its PLLs.
        /// </summary>
        /// <returns>True if PLLs lock. False if the PLLs do not lock.</returns>
        public bool WaitForPllLock()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Ad9528.WaitForPllLock");
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return (true);
            }

            if (hw.Connected == true)
            {
                try
                {
                    var activeResp = hw.Query("RunApiFunction ad9528_waitForPllLock");

                    // Unlike the other commands, a reply other than "OK\n" is not an exception
                    // here; it is reported as false, and nothing is logged for it.
                    if (activeResp == "OK\n")
                    {
                        return (true);
                    }
                    else
                    {
                        return (false);
                    }
                }
                catch
                {
                    throw;
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Enables the output clocks for the AD9528.
        /// ORed together value representing which output clocks are to be enabled
        /// Ex: Ad9528_enableClockOutputs(CLOCK_ENABLE_SYSREF | CLOCK_ENABLE_DEVCLK)
        /// </summary>
        /// <param name="clockEnables"></param>
        public void EnableClockOutputs(ushort clockEnables)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The log shows the mask in hexadecimal with a "0x" prefix, for example 0x3 for
                // value 3.
                Logging.LogApi("Link.Ad9528.EnableClockOutputs", "0x"+ clockEnables.ToString("X"));
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected == true)
            {
                // The mask is sent in hexadecimal without a prefix, so 0x0003 becomes ",3". The
                // remote side must therefore parse this argument as hexadecimal.
                var query = "RunApiFunction ad9528_enableClockOutputs," + clockEnables.ToString("X");
                var activeResp = hw.Query(query);
                if (activeResp != "OK\n")
                {
                    string error = "ERROR during Ad9528_enableClockOutputs: " + activeResp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function asserts a SYSREF signal to the JESD204 IP when enableSysref equals 1.
        /// It stops the SYSREF signal if enabled SysRef equals 0.
        /// </summary>
        /// <param name="enableSysref"></param>
        public void RequestSysref(byte enableSysref)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Ad9528.RequestSysref", enableSysref);
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected == true)
            {
                string activeResp = string.Empty;
                // The byte is sent in decimal and is not range-checked, so values other than 0 and
                // 1 are passed through as they are, for example 2 becomes ",2".
                var tempStr = "," + enableSysref.ToString();

                if (enableSysref == 1)
                {
                    var query = "RunApiFunction ad9528_requestSysref" + tempStr;
                    activeResp = hw.Query(query);
                }
                else
                {
                    var query = "RunApiFunction ad9528_requestSysref" + tempStr;
                    activeResp = hw.Query(query);
                }

                // Failure is detected by the substring "ERROR" rather than an exact "OK\n", so any
                // other unexpected reply is accepted as success.
                if (activeResp.Contains("ERROR"))
                {
                    string error = "Ad9528_requestSysref threw error: " + activeResp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This function toggles a reset pin connected to the AD9528.
        /// </summary>
        public void ResetDevice()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Ad9528.ResetDevice");
                if (dllScriptAction == DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected == true)
            {
                string activeResp = string.Empty;
                // A reply other than exactly "OK\n" is treated as a failed reset.
                activeResp = hw.Query("RunApiFunction ad9528_resetDevice");
                if (activeResp != "OK\n")
                {
                    string error = "ERROR during Ad9528_resetDevice: " + activeResp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }
    }
}
