using System;
using System.Collections.Generic;
using static DorreRex.LanlaNex;
using System.Linq;
using System.Globalization;

namespace DorreRex {
     /// <summary>
     /// Talise class used to execute Talise API commands
     /// </summary>
    public sealed partial class Talise  {

	/// <summary>
    /// sets the Radio Control GPIO pin assignment and operational mode. The pin mode can be a combination of pin modes.
        /// <para>Pins not Explicitly configured for RadioCtrl are left in their current state.</para>
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="pinOptionsMask">Controls which pins are explicit assigned. Pins that are not included in the
	/// 	mask are left their current pin modes.<para>NOTE: This parameter is
	/// 	expected to be combined (bit-wise and) with the results of
	/// 	Talise_setGpioTelritixSource() or Talise_setGpio3v3Sources() to complete the full
	/// 	pin source and pin mode cfg</para></param>
        /// <param name="orxEnGpioPinSel">Controls which gpio pin is used as ORX_EN if enabled.<para>Refer to user manual for
	/// 	valid pin assignments</para></param>
    public void SetRadioCtlPinMode(byte pinOptionsMask,  Talise.RadioCtlCfg2 orxEnGpioPinSel)
    {
        // The guard pattern runs the same way in every method: any mode other than ExecuteOnly
        // logs the call, LogOnly returns before any hardware access, and the remaining modes also
        // query the device.
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetRadioCtlPinMode", pinOptionsMask, "Talise.RadioCtlCfg2." + orxEnGpioPinSel );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	// Without a connection the method throws instead of failing silently, so a script never
	// mistakes an absent device for one that succeeded.
	if (hw.Connected)
        {

            // The mask is sent as a decimal number, and the pin selection is sent as its numeric
            // enum value.
            resp = hw.Query("runapifunction TALISE_setRadioCtlPinMode," +
                pinOptionsMask  + "," +
                ((uint)(orxEnGpioPinSel)));

            // Any reply containing "ERROR" anywhere is treated as a failure. The message is logged
            // only in the logging modes but is always thrown.
            if (resp.Contains("ERROR"))
            {
                string errMsg = "TALISE_setRadioCtlPinMode threw error: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
                throw new InvalidRespException(errMsg);
            }
	}
	else throw new InvalidOperationException("No Hardware Connection");
    }

	/// <summary>
    /// gets the Radio Control GPIO pin assignment and operational mode.  The pin mode can be a combination of pin modes.
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="pinOptionsMask">Describes which pins are configured for RadioCtrl functions</param>
        /// <param name="orxEnGpioPinSel">Describes which GPIO pin is assigned to the ORX_EN pin if enabled.</param>
    public void GetRadioCtlPinMode(ref byte pinOptionsMask, ref  Talise.RadioCtlCfg2 orxEnGpioPinSel)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetRadioCtlPinMode");
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    // The shared resp field is overwritten by every call, so interleaved calls on one instance
	    // would overwrite each other's replies.
	    resp = hw.Query("runapifunction TALISE_getRadioCtlPinMode");
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "TALISE_getRadioCtlPinMode threw error: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }

	    // The reply is expected to be two comma-separated decimal bytes, mask first and pin
	    // selection second. Fewer than two values throws ArgumentOutOfRangeException, and a value
	    // above 255 throws OverflowException.
	    List<byte> respList = resp.Split(',').Select(n => byte.Parse(n)).ToList();
	    pinOptionsMask = respList[0];
		// The byte is cast to the enum without any range check, so a value with no named member is
		// passed through unchanged.
		orxEnGpioPinSel = (Talise.RadioCtlCfg2) respList[1];
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
    /// turns on the Radio - both observation and receiver
        /// <para>NOTE: The receive and observation path are not enabled until the SetRxTxEnable is called to enable
        /// select Rx/ORx/Tx channels.</para>
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
    public void RadioOn()
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.RadioOn");
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_radioOn");
	    if( resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR TALISE_radioOn: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
    /// turns off the Radio, both observation and receive paths
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
    public void RadioOff()
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.RadioOff");
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_radioOff");
	    if( resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_radioOff: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
    /// determines if the Radio is on or off
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="radioStatus">Radio is either on (1) or off (0)</param>
    public void GetRadioState(ref uint radioStatus)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            // This logs the caller's current value of radioStatus, which is an input value, not
            // the state that is read back from the device.
            Logging.LogApi("Link.Talise.GetRadioState",radioStatus);
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	    if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_getRadioState");
	    if( resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_getRadioState: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
        // The reply is parsed as hexadecimal, not decimal as in the other getters, so "1" means on
        // and "0" means off. A "0x" prefix is not accepted by NumberStyles.HexNumber.
        radioStatus = uint.Parse(resp, NumberStyles.HexNumber);
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
    /// This public function enables or disables the Talise ADC receive or observation and DAC transmit channels. To turn off all channels, the parameters should passed in as TALISE_RXOFF for the rxOrxChannel parameter and as TALISE_TXOFF for the txChannel parameter.
	///
	/// The Talise device supports 2 Tx and 2 ADC's. While Talise has 4 The device can support up to 4 receive channels (2 of which are observation 
	/// Receive (ORx) channels).  Each ADC's can be assigned to a Rx or ORx channel by the user based on the SetRxTxMapping function call. Thus where 
	/// the number of receive or ORx channels could be 0 to 4 only a total of 2 of these can be enabled at any given time because of the limited number of ADCs. This figure
	///	illustrates all possible combinations of Rx / ORx channels which can be enabled along with the Tx channels. RALDAREN recommends that the user save the
	///	appropriate enumerations as a bitwise OR'd Rx/ORx channel and Tx Channel to flash; and the user should call the radioOn(), setRxTxEnable(state) and radioOff()
	///	functions at the beginning and end of code execution. This allows multiple channel combinations to be changed with one function call and eliminates common
	///	errors such as not turning off a channel or in the proper sequence.  Attempting to set a channel combination in the unsupported regions (darker shaded boxes)
	///	of the figure will result in an error.
	///
	///	Once Tx and Rx/ORx channels are enabled, the functions should be able to retrieve any status or pass in any command to the Talise device. Attempts to 
	///	change states or call functions which change the hardware configuration on disabled parts of the hardware will result in an error 
	///	(see Talise_getErrorMessage function for details).  It is recommended that the HMC testMode is disabled to avoid potentially oscillating the device and damaging the hardware when the
	///	HMC GPIO's are used for external LO0 and LO1 selection (see the BBIC ManagedFunctionRfPll[LO1|LO2]Int documentation for details).
	///
	///NOTE! It is recommended that the Talise_shutdown function is called prior to calling Talise_enable or Talise_disable because the Tx enable GPIO signals can exit in an 
	/// unknown state.  This can initialize a Tx observation power monitor calibration routine and the function will potentially error or timeout.  Tx observations through the 
	/// Tx Observation path are not possible unless the Talise_shutdown function is called prior to the Talise_enable function which enables the Rx ObsRx or Tx channels.
        ///
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="rxOrxChannel">enumeration to enable a specific Rx,Orx or combination of receive (Rx) and observation (ORx) channels.<para>Recommended to set this as TALISE_RXOFF to disable all channels</para></param>
	/// <param name="txChannel">enumeration to enable a specific Tx or combination of transmit (Tx) channels. <para>Recommended to set this as TALISE_TXOFF to disable all channels	</para></param>
    public void SetRxTxEnable(Talise.RxOrxChannel rxOrxChannel, Talise.TxChannel txChannel)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetRxTxEnable", "Talise.RxOrxChannel." + rxOrxChannel, "Talise.TxChannel." + txChannel );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    // The enums are sent as their numeric values, so a bitwise-OR combination of channels goes
	    // out as a single number.
	    resp = hw.Query("runapifunction TALISE_setRxTxEnable," +
                ((uint)(rxOrxChannel)) + "," +
                ((uint)(txChannel)));
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR setting Talise SetRxTxEnable: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }
	/// <summary>
    /// This function gets the Talise rx/ORx and tx channel enable status.
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="rxOrxChannel">Pointer that the Talise_RxOrxChannels will be written to for the current Talise Rx/ORx channel enable state (TALISE_RX1_ENABLE, TALISE_RX2_ENABLE.  TALISE_ORX1_ENABLE, TALISE_ORX2_ENABLE).  To test if a particular Rx or ORx channel is enabled, the calling function should bit wise AND the return value with the channel of interest enum (TALISE_RX1_ENABLE, TALISE_RX2_ENABLE, TLAISE_ORX1_ENABLE, or TALISE_ORX2_ENABLE) to determine the Rx or ORx channel status.</param>
	/// <param name="txChannel">Pointer that the Talise_TxChannels will be written to for the current Talise transmit (Tx) channel enable state (TALISE_TX1_ENABLE, TALISE_TX2_ENABLE).  To test if a particular Tx channel is enabled, the calling function should bit wise AND the return value with the channel of interest enum(TALISE_TX1_ENABLE, or TALISE_TX2_ENABLE) to determine the Tx channel status.</param>
    public void GetRxTxEnable(ref Talise.RxOrxChannel rxOrxChannel, ref Talise.TxChannel txChannel)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            // This logs the caller's incoming enum values, not the values that are read back from
            // the device.
            Logging.LogApi("Link.Talise.GetRxTxEnable", "Talise.RxOrxChannel." + rxOrxChannel, "Talise.TxChannel." + txChannel );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_getRxTxEnable");
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR setting Talise GetRxTxEnable: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }

	    // Each comma-separated field must parse as a decimal uint, or the whole call throws before
	    // the count check is reached.
	    List<uint> respList = resp.Split(',').Select(n => uint.Parse(n)).ToList();
	    // With fewer than two values, both ref arguments are left unchanged and no error is
	    // raised.
	    if (respList.Count >= 2)
	    {
		    rxOrxChannel = (Talise.RxOrxChannel) respList[0];
		    txChannel = (Talise.TxChannel) respList[1];
	    }
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
    /// Sets the ORx1 and ORx2 Tx Observation path mappings
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="txCalEnable">The TAL_setup() CMB4 Table1 global configuration may override the txCalEnable setting. The CMB4 Table1 setting will not be overwritten by this call.<para>0: Tx Closed Loop Observation Path receivers will be powered off. The pad power detectors and then the AUXADC are used for Tx readback<para>1: Tx Closed Loop Observation Path receivers are powered on and connected to the ORx1 and ORx2 ADCs</para></para></param>
	/// <param name="oRx1Map">Selects the Tx channel that feeds the ORx1 ADC</param>
	/// <param name="oRx2Map">selects the Tx channel that feeds the ORx2 ADC</param>
    public void SetTxToOrxMapping(byte txCalEnable, Talise.TxToOrxMapping oRx1Map, Talise.TxToOrxMapping oRx2Map)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetTxToOrxMapping", txCalEnable, "Talise.TxToOrxMapping."+ oRx1Map, "Talise.TxToOrxMapping."+oRx2Map );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }
	if (hw.Connected)
        {
            // The arguments are sent in the order txCalEnable, ORx1 map, ORx2 map, and the server
            // matches them by position.
            resp = hw.Query("runapifunction TALISE_setTxToORxMapping," +
                txCalEnable + "," +
                ((uint)(oRx1Map)) + "," +
                ((uint)(oRx2Map)));

            if (resp.Contains("ERROR"))
            {
                string errMsg = "TALISE_setTxToORxMapping threw error: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
                throw new InvalidRespException(errMsg);
            }
	}
	else throw new InvalidOperationException("No Hardware Connection");
    }

	/// <summary>
    /// waits for, locks and verifies the Radio PLL(s). The Phase Locked Loop(s) are specified by the Talise_PllName enum for Rx, Tx, or ORx.
        /// <para>During Tx DAC output power ramp up, the caller of this function must ensure the Tx DAC current and Tx attenuation are set to levels which provide sufficient power at the converter output to avoid degrading PLL phase noise.</para>
        /// <para>During Tx DAC output power ramp down, the caller of this function must ensure the Tx DAC current and Tx attenuation are set to levels which provide sufficient power at the converter output to avoid degrading PLL phase noise.</para>
        /// <para>During Rx ADC input power ramp up, the caller of this function must ensure the desired input level at the ADC is achieved. The Rx PLL needs time to lock after a frequency change.</para>
        /// <para>During Rx ADC input power ramp down, the caller of this function must ensure the reduction in power at the converter input does not degrade the Rx PLL lock status.</para>
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="pllName">Speficies PLL to configure. Either Rx, ORx or Tx</param>
        /// <param name="rfPllFrequency_Hz">LO frequency in hertz (Hz)</param>
    public void SetRfPllFrequency(Talise.PllName pllName, ulong rfPllFrequency_Hz)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetRfPllFrequency", "Talise.PllName." + pllName, rfPllFrequency_Hz);
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                // The SwTest value is consumed by exactly one call, so it is cleared even when the
                // call is only logged; otherwise a value meant for this call would be sent with a
                // later one.
                SwTest = 0;
                return;
            }
        }

	if (hw.Connected)
        {
	    // The command is the function name followed by comma-separated arguments in a fixed order:
	    // PLL enum as a number, frequency in Hz, then SwTest. For example, PLL value 1 at 2.4 GHz
	    // with SwTest 0 is sent as "runapifunction TALISE_setRfPllFrequency,1,2400000000,0".
	    resp = hw.Query("runapifunction TALISE_setRfPllFrequency," +
				((uint)(pllName)) + "," +
                rfPllFrequency_Hz +
                "," + SwTest);
        	// SwTest is cleared before the error check so that a failed call still consumes it and
        	// the next command is sent without it.
        	SwTest = 0;
            if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_setRfPllFrequency: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	}
        else
        {
            // SwTest is cleared on the no-connection path as well, so a thrown exception never
            // leaves a pending value behind for a later call.
            SwTest = 0;
            throw new InvalidOperationException("No Hardware Connection");
        }

    }

	/// <summary>
    /// gets the current Radio PLL(s) frequency in Hz specified by the Talise_PllName enum
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="pllName">Speficies the PLL to read the frequency of. Either Rx, ORx or Tx</param>
	/// <param name="rfPllFrequency_Hz">Pointer that the current LO frequency of the selected PLL will be written to in Hz</param>
    public void GetRfPllFrequency( Talise.PllName pllName,  ref ulong rfPllFrequency_Hz)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetRfPllFrequency", "Talise.PllName."+pllName);
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                SwTest = 0;
                return;
            }
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_getRfPllFrequency," +
				((uint)(pllName)) + "," + SwTest);
	    // SwTest is cleared right after the query, before the error check, so it is consumed
	    // whether or not the call succeeds.
	    SwTest = 0;
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_getRfPllFrequency: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	    // The reply must be a plain decimal number; any other text makes ulong.Parse throw a
	    // FormatException instead of an InvalidRespException.
	    rfPllFrequency_Hz = ulong.Parse(resp);
	}
        else
        {
            SwTest = 0;
            throw new InvalidOperationException("No Hardware Connection");
        }

    }

	/// <summary>
    /// gets the radio PLL(s) lock status
        /// <para>Contains a bit position to identify the lock status for both ORx (optional Receive), Rx, and Tx PLLs.
        /// Not available on TRX devices.
        /// A bit value of 1 indicates a PLL is locked and a bit value of 0 indicates a PLL is unlocked.
        /// Bit0 - Tx LO lock status
        /// Bit1 - Rx LO lock status
        /// Bit2 - ORx LO lock status
        ///NOTE: TRX devices contain a single LO for both Tx+Rx or Tx+ORx</para>
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
    public byte GetPllsLockStatus()
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetPllsLockStatus");
            // In log-only mode this returns 0, which reads the same as a device reporting every
            // PLL as unlocked.
            if (dllScriptAction == DllScriptActions.LogOnly)
                return 0;
        }
	byte pllLockStatus = 0;
	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_getPllsLockStatus");
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_getPllsLockStatus: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }

	    // The reply must be a decimal byte from 0 to 255. Per the summary, bit 0 is Tx, bit 1 is
	    // Rx and bit 2 is ORx, so 5 means the Tx and ORx PLLs are locked.
	    pllLockStatus = byte.Parse(resp);
	}
	else throw new InvalidOperationException("No Hardware Connection");

	return pllLockStatus;
    }

	/// <summary>
	/// Sets the frequency discriminator bandwidth and frequency stability of the 3 LO PLLs
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
	/// <param name="loopBandwidth_kHz">The frequency discriminator bandwidth in kHz</param>
        /// <param name="stability">The frequency stability value used for the discriminator bandwidthEnable </param>
	[Obsolete("Talise.SetPllLoopFilter should be used instead")]
    public void SetRfPllLoopFilter(ushort loopBandwidth_kHz, byte stability)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetRfPllLoopFilter", loopBandwidth_kHz, stability);
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_setRfPllLoopFilter," +
			loopBandwidth_kHz + "," + stability);
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_setRfPllLoopFilter: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }
	/// <summary>
	/// gets the frequency discriminator bandwidth and frequency stability for the 3 LO PLLs . These values have no meaning if the LO PLLs are configured for automatic bandwidth selection during the SetRfPllFrequency function call.
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
	/// <param name="loopBandwidth_kHz">The frequency discriminator bandwidth in kHz</param>
        /// <param name="stability">The frequency stability value used for the discriminator bandwidthEnable </param>
	[Obsolete("Talise.GetPllLoopFilter should be used instead")]
    public void GetRfPllLoopFilter(ref ushort loopBandwidth_kHz, ref byte stability)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetRfPllLoopFilter");
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_getRfPllLoopFilter");
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_getRfPllLoopFilter: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }

	    // Every field is parsed as a ushort before the count check, so a malformed field throws a
	    // FormatException or OverflowException rather than an InvalidNumArgsException.
	    List<ushort> respList = resp.Split(',').Select(n => ushort.Parse(n)).ToList();
	    if (respList.Count() != 2)
	    {
		    string errMsg = "Error parsing TALISE_getRfPllLoopFilter response";
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidNumArgsException(errMsg);
	    }
	    loopBandwidth_kHz = respList[0];
	    // The stability value is narrowed from ushort to byte without a check, so a reply of 300
	    // is stored as 44.
	    stability = (byte) respList[1];

	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
	/// Sets the frequency discriminator bandwidth and frequency stability of the 3 LO PLLs
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
    /// <param name="pllName">selects the PLL which to set the loop filter on (only going to be available to the Rx, Tx, or OR</param>
	/// <param name="loopBandwidth_kHz">The frequency discriminator bandwidth in kHz</param>
        /// <param name="stability">The frequency stability value used for the discriminator bandwidthEnable </param>
    public void SetPllLoopFilter(Talise.PllName pllName,ushort loopBandwidth_kHz, byte stability)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetPllLoopFilter", "Talise.PllName." + pllName,  loopBandwidth_kHz,  stability);
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

        if (hw.Connected)
        {
            resp = hw.Query("runapifunction TALISE_setPllLoopFilter," +
            ((uint)(pllName)) + "," + loopBandwidth_kHz.ToString() + "," + stability.ToString());
            if (resp.Contains("ERROR"))
            {
                string errMsg = "ERROR during TALISE_setPllLoopFilter: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
                throw new InvalidRespException(errMsg);
            }
        }
        else throw new InvalidOperationException("No Hardware Connection");

    }
	/// <summary>
	/// gets the frequency discriminator bandwidth and frequency stability for a selected LO PLL . These values have no meaning if the LO PLLs are configured for automatic bandwidth selection during the SetRfPllFrequency function call.
        /// <para>Note: some platforms do not support a separate ORx PLL since they use the same Tx PLL for ORx observation</para>
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
    /// <param name="pllName">selects the PLL which to set the loop filter on (only going to be available to the Rx, Tx, or OR</param>
	/// <param name="loopBandwidth_kHz">The frequency discriminator bandwidth in kHz</param>
        /// <param name="stability">The frequency stability value used for the discriminator bandwidthEnable </param>
    public void GetPllLoopFilter(Talise.PllName pllName,ref ushort loopBandwidth_kHz, ref byte stability)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetPllLoopFilter", "Talise.PllName." +pllName);
            // Only some methods clear SwTest in log-only mode. The setters that have no such
            // branch leave a pending value in place for the next call.
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                SwTest = 0;
                return;
            }
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_getPllLoopFilter,"+ ((uint)(pllName)) + ","+SwTest );
		SwTest = 0;
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_getPllLoopFilter: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }

	    List<ushort> respList = resp.Split(',').Select(n => ushort.Parse(n)).ToList();
	    if (respList.Count() != 2)
	    {
		    string errMsg = "Error parsing TALISE_getPllLoopFilter response";
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidNumArgsException(errMsg);
	    }
	    loopBandwidth_kHz = respList[0];
	    // The stability value is narrowed to byte without a check, and values above 255 wrap
	    // around.
	    stability = (byte) respList[1];

	}
	else
        {
            SwTest = 0;
            throw new InvalidOperationException("No Hardware Connection");
        }

    }

	/// <summary>
	/// sets the ORx LO Source for the serial port observation path or the Obs Rx jesd observation paths. The setting must also match the orxLoChannel setting to ensure proper synthesizer and filter cfgs occur within the transceiver.
	/// Not valid or used on a TRX type device WITHOUT an Obs Rx PLL. This configuration has no meaning for TRX devices. The ORx dataformat should be set according to adxcvrGetOrxDataformatSel
	///
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="orxLoSource">selects orx lo source</param>
   public void SetOrxLoSource(Talise.ObsRxLoSource orxLoSource)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetOrxLoSource", "Talise.ObsRxLoSource."+ orxLoSource );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    resp = hw.Query("runapifunction TALISE_setOrxLoSource,"+
				((uint)(orxLoSource))+","+SwTest);
		// SwTest is not cleared when there is no hardware connection, so a pending value stays set
		// for a later call.
		SwTest = 0;
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_setOrxLoSource: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
	/// gets the current ORx LO Source for the serial port observation path or the Obs Rx and the CMB3 (Obs Rx secondary) jesd observation paths. The setting must also match the orxLoChannel setting to ensure proper synthesizer and filter cfgs occur within the transceiver.
	/// Not valid or used on a TRX type device WITHOUT an Obs Rx PLL. This configuration has no meaning for TRX devices.The ORx dataformat should be a set according to adxcvrGetOrxDataformatSel
	/// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="orx1LoSource">The current ORx1 jesd and serial port observation LO select enumeration</param>
	/// <param name="orx2LoSource">The current ORx2 (CMB3/4) jesd observation LO select enumeration</param>
    public void GetOrxLoSource(ref Talise.ObsRxLoSource orx1LoSource, ref Talise.ObsRxLoSource orx2LoSource)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetOrxLoSource");
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	if (hw.Connected)
        {
	    // The only argument sent is SwTest. The reply must hold exactly two values, ORx1 source
	    // first and ORx2 source second.
	    resp = hw.Query("runapifunction TALISE_getOrxLoSource,"+SwTest);

		SwTest = 0;
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_getOrxLoSource: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }

	    List<uint> respList = resp.Split(',').Select(n => uint.Parse(n)).ToList();
	    // An empty reply parses to one failing field and throws a FormatException before this
	    // count check is reached.
	    if (respList.Count() != 2)
	    {
		    string errMsg = "Error parsing TALISE_getOrxLoSource response";
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidNumArgsException(errMsg);
	    }
	    orx1LoSource = (Talise.ObsRxLoSource) respList[0];
	    orx2LoSource =  (Talise.ObsRxLoSource) respList[1];
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }

	/// <summary>
    /// Configures the Disable Auxillary PLL Relocking feature and GPIO pin configuration.  .
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="orxLoCfg">the orx lo configuration structure containing the Disable Auxillary PLL Relocking feature and GPIO pin configuration. Refer to the APIs for further information</param>
    public void SetOrxLoCfg(Talise.OrxLoCfg orxLoCfg)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetOrxLoCfg", orxLoCfg );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

        if (hw.Connected)
        {
            // The structure's ToString output supplies the leading arguments, and its field order
            // must match what the server expects; SwTest is appended last.
            string loCfgParms = orxLoCfg.ToString() + "," + SwTest;

            resp = hw.Query("runapifunction TALISE_setOrxLoCfg,"+ loCfgParms );
            SwTest = 0;

            if (resp.Contains("ERROR"))
            {
                string errMsg = "ERROR during TALISE_setOrxLoCfg: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
                throw new InvalidRespException(errMsg);
            }
        }
        else throw new InvalidOperationException("No Hardware Connection");

    }

    /// <summary>
    /// Configures the Disable Auxillary PLL Relocking feature and GPIO pin configuration.  .
    /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
    /// </summary>
    /// <param name="DisableAuxPllRelocking">the Disable Auxillary PLL Relocking feature setting</param>
    /// <param name="GpioSelect">the GPIO pin selection</param>
    public void SetOrxLoCfg(byte DisableAuxPllRelocking, byte GpioSelect)
    {
        // This convenience overload wraps the two raw values and delegates to the structure
        // overload, so logging, SwTest handling and error checks happen only once.
        Talise.OrxLoCfg loCfg = new OrxLoCfg();
        loCfg.DisableAuxPllRelocking = DisableAuxPllRelocking;
        // The byte is cast to GpioSel without a range check, and any out-of-range value goes
        // straight to the device.
        loCfg.GpioSelect = (GpioSel)GpioSelect;
        SetOrxLoCfg(loCfg);
    }

    /// <summary>
    /// Gets the Disable Auxillary PLL Relocking feature and GPIO pin configuration.  .
        /// <para>Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
        /// </summary>
        /// <param name="orxLoCfg">the orx lo configuration structure containing the Disable Auxillary PLL Relocking feature and GPIO pin configuration. Refer to the APIs for further information</param>
    public void GetOrxLoCfg(ref Talise.OrxLoCfg orxLoCfg)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetOrxLoCfg");
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }
	if (hw.Connected)
    {
	    resp = hw.Query("runapifunction TALISE_getOrxLoCfg,"+SwTest );
		SwTest = 0;
	    if (resp.Contains("ERROR"))
	    {
		    string errMsg = "ERROR during TALISE_getOrxLoCfg: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	    }
	    // The reply is parsed by the structure itself, so the field order must match that
	    // structure's ToString output.
	    orxLoCfg.FromString(resp);
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }
/// <summary>
/// sets the radio into Fast Hopping Mode (FHM) mode. Triggering this API enables the FHM mode configuration requested by the FHM configuration.
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="fhmConfig">the fast hopping mode configuration structure containing the fhm mode and trigger pin, as well as holdoff time.  Refer to the APIs for further details</param>
    public void SetFhmConfig(Talise.FhmConfig fhmConfig)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetFhmConfig", fhmConfig);
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                SwTest = 0;
                return;
            }
        }

	    if (hw.Connected)
        {
                // The structure's ToString must produce the comma-separated fields in the order
                // the server expects, followed by SwTest.
                string additionalParms = fhmConfig.ToString() + "," + SwTest;
                resp = hw.Query("runapifunction TALISE_setFhmConfig,"+ additionalParms );
                SwTest = 0;
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during TALISE_setFhmConfig: " + resp;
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
/// gets the current Fast Hopping Mode Config.
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="fhmConfig">the fast hopping mode configuration structure containing the fhm mode and trigger pin, as well as holdoff time.  Refer to the APIs for further details</param>
    public void GetFhmConfig(ref Talise.FhmConfig fhmConfig)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetFhmConfig");
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                SwTest = 0;
                return;
            }
        }

	if (hw.Connected)
        {
                resp = hw.Query("runapifunction TALISE_getFhmConfig,"+SwTest);
                SwTest = 0;
                if (resp.Contains("ERROR"))
                {
                    string errMsg = "ERROR during TALISE_getFhmConfig: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errMsg);
                    }
                    throw new InvalidRespException(errMsg);
                }
	    // The structure is filled in place from the reply, so how it reacts to a short or
	    // malformed reply is decided by FromString.
	    fhmConfig.FromString(resp);

	}
 	else
        {
            SwTest = 0;
            throw new InvalidOperationException("No Hardware Connection");
        }

    }

/// <summary>
/// sets the radio into Fast Hopping Mode (FHM) MODE
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="fhmMode">selects the fast hopping mode to enable. Refer to the APIs for further information</param>
    public void SetFhmMode(Talise.FhmMode fhmMode)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetFhmMode",fhmMode);
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                SwTest = 0;
                return;
            }
        }

	    if (hw.Connected)
        {
        // The FhmMode ToString output supplies the fields sent to the server, followed by SwTest.
        string additionalParms = fhmMode.ToString() + "," + SwTest;
	    resp = hw.Query("runapifunction TALISE_setFhmMode,"+ additionalParms );
        SwTest = 0;

        if (resp.Contains("ERROR"))
	    {
		    // This error text names setFhmConfig although the command sent is setFhmMode, so log
		    // searches should use both names.
		    string errMsg = "ERROR during TALISE_setFhmConfig: " + resp;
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
/// gets the current Fast Hopping MODE.
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="fhmMode">structure containing the current fast hopping mode.  Refer to the APIs for further information</param>
    public void GetFhmMode(ref Talise.FhmMode fhmMode)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetFhmMode");
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                SwTest = 0;
                return;
            }
        }

	if (hw.Connected)
        {
            resp = hw.Query("runapifunction TALISE_getFhmMode,"+SwTest);
            SwTest = 0;
            if (resp.Contains("ERROR"))
            {
                string errMsg = "ERROR during TALISE_getFhmMode: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
		    throw new InvalidRespException(errMsg);
	    }
	    // The FromString parse fills the ref structure in place from the reply text.
	    fhmMode.FromString(resp);

	}
	else
        {
            SwTest = 0;
            throw new InvalidOperationException("No Hardware Connection");
        }

    }

/// <summary>
/// triggers the chip to jump to the next pre loaded frequency. This API can be run both through the SPI directly as well as through a gpio (spi takes priority of the gpio), depending on what is selected in the FhmStatus structure.
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="nextRfPllFrequency_Hz">The LO value the chip is to go to in Hz</param>
    public void SetFhmHop(ulong nextRfPllFrequency_Hz)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetFhmHop", nextRfPllFrequency_Hz );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	    if (hw.Connected)
        {
            // No SwTest value is appended here, so a pending value survives this call and is sent
            // with the next call that uses it.
            string additionalParms = nextRfPllFrequency_Hz.ToString();
            resp = hw.Query("runapifunction TALISE_setFhmHop," + additionalParms );
            if (resp.Contains("ERROR"))
            {
                string errMsg = "ERROR during TALISE_setFhmHop: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
                throw new InvalidRespException(errMsg);
            }
	    }
	    else throw new InvalidOperationException("No Hardware Connection");

    }
/// <summary>
/// gets the current fast hopping mode Rf Frequency.
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="rfPllFrequency_Hz">Pointer that the Talise_Pllframequency will be written to for specifying the LO frequency in Hz</param>
	public void GetFhmRfPllFrequency(ref ulong rfPllFrequency_Hz)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetFhmRfPllFrequency");
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

	    if (hw.Connected)
        {
            // This query takes no arguments and leaves SwTest untouched.
            resp = hw.Query("runapifunction TALISE_getFhmRfPllFrequency");
            if (resp.Contains("ERROR"))
            {
                string errMsg = "ERROR during TALISE_getFhmRfPllFrequency: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
                throw new InvalidRespException(errMsg);
            }
            // The reply must be a plain decimal ulong, or ulong.Parse throws a FormatException.
            rfPllFrequency_Hz = ulong.Parse(resp);
	    }
	    else throw new InvalidOperationException("No Hardware Connection");

    }

/// <summary>
/// gets the radio fast hopping mode num saved/loaded frequencies (both spi and pin), and next index (both spi and pin).
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="fhmStatus">structure containing the current FHM status.  Refer to the APIs for further details</param>
	public void GetFhmStatus(ref Talise.FhmStatus fhmStatus)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.GetFhmStatus");
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                SwTest = 0;
                return;
            }
        }

	if (hw.Connected)
        {
            resp = hw.Query("runapifunction TALISE_getFhmStatus,"+SwTest);
            SwTest = 0;
            if (resp.Contains("ERROR"))
            {
                string errMsg = "ERROR during TALISE_getFhmStatus: " + resp;
                if (dllScriptAction != DllScriptActions.ExecuteOnly)
                {
                    Logging.LogError(errMsg);
                }
                throw new InvalidRespException(errMsg);
            }
            // The FhmStatus FromString parse fills the structure in place from the reply.
            fhmStatus.FromString(resp);

	}
	else
        {
            SwTest = 0;
            throw new InvalidOperationException("No Hardware Connection");
        }

    }
/// <summary>
/// enables or disables the external LO output signals. These signals are internal signals (I-MOD_LO and Q-MOD_LO) available for processing or a replica of the internal Rx, Tx or ObsRx LO frequencies which is available externally (achieved by setting enableExtLoOutput to TRUE and setting location to 2 (GPO Pins)). This may be used for additional signal processing or to synchronize other devices.
///<para> Returns: Talise_ErrorActionOptions (Talise_SUCCESS, Talise_RECOVER_ACTION, Talise_RESET_ACTION, Talise_INITIALIZE_ACTION)</para>
/// </summary>
/// <param name="enableExtLoOutput"> boolean value to enable (TRUE) or disable (FALSE) the external LO output signals.</param>
/// <param name="extLoOutDivide"> selects the clock divide ratio for the external LO output (IMOD_EXTLO & QMOD_EXTLO), and to the Tx Gpio (if right sideband mirroring is enabled). This divide ratio is only valid if enableExtLoOutput is TRUE and location is set to 2. Refer to the APIs for further information</param>
    public void SetExtLoOutCfg(byte enableExtLoOutput, Talise.ExtLoDiv extLoOutDivide)
    {
        if (dllScriptAction != DllScriptActions.ExecuteOnly)
        {
            Logging.LogApi("Link.Talise.SetExtLoOutCfg",enableExtLoOutput, "Talise.ExtLoDiv."+ extLoOutDivide );
            if (dllScriptAction == DllScriptActions.LogOnly)
                return;
        }

    	if (hw.Connected)
        {
            // Arguments are sent as the enable byte followed by the divide enum's numeric value.
            resp = hw.Query("runapifunction TALISE_setExtLoOutCfg," +
                enableExtLoOutput + "," +
                ((uint)(extLoOutDivide)));

	        if (resp.Contains("ERROR"))
	        {
		    string errMsg = "ERROR during TALISE_setExtLoOutCfg: " + resp;
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogError(errMsg);
            }
		    throw new InvalidRespException(errMsg);
	        }
	}
	else throw new InvalidOperationException("No Hardware Connection");

    }
    }

}
