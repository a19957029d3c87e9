namespace DorreRex
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Numerics;
    using static DorreRex.LanlaNex;

    public sealed partial class Talise
    {
        /// <summary>
        /// Reads back the mShift value for the selected DC offset channel
        /// </summary>
        /// <param name="channel">Input channel Talise channel
        /// TALISE_TX1, TALISE_TX2, TALISE_RX1, TALISE_RX2,
        /// TALISE_ORX1, TALISE_ORX2 </param>
        /// <param name="mShift">Talise mShift variable for achieving integer values</param>    
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getDigDcOffsetMShift
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetDigDcOffsetMShift(DcOffsetChannels channel, ref byte mShift)
        {
            // Every method follows the same mode gate. Any mode other than ExecuteOnly logs the
            // call, and LogOnly returns before the board is touched, so ref outputs keep whatever
            // the caller passed in.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetDigDcOffsetMShift", "Talise.DcOffsetChannels." + channel);
            }

            // Unlike the other methods, LogOnly is checked separately here so that SwTest can be
            // cleared on the log-only path as well.
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                // SwTest is cleared even in LogOnly mode, so a value set for one call never
                // carries over to the next API function.
                SwTest = 0;
                return;
            }

            if (this.hw.Connected == true)
            {
                // The channel goes out as its numeric enum value and SwTest is appended as the
                // last argument; the server expects this comma-separated argument order.
                this.resp = this.hw.Query("runapifunction TALISE_getDigDcOffsetMShift," + (uint)channel + "," + SwTest);

                // SwTest is reset right after the query and before the error check, so it is
                // cleared whether or not the call fails.
                SwTest = 0; // maintain Talise commands when changing API funtions

                // Any reply containing the substring "ERROR" is treated as failure; the reply text
                // is included in both the logged message and the exception.
                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_getDigDcOffsetMShift threw error: " + this.resp;
                    // Errors are logged unless the mode is ExecuteOnly; the exception is thrown in
                    // every mode.
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int
                mShift = System.Convert.ToByte(this.resp);
            }
            else
            {
                // SwTest is also cleared when there is no connection, so a failed call does not
                // leave it set for the next call.
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Configures an enable mask to allow each individual DC Offset correction track to be enabled or
        /// disabled. Multiple track bits can be OR'ed together to enable multiple channels/paths simultaneously
        ///</summary>
        /// <param name="enableMask">
        /// uint8_t value representing the combined enabled channels.
        /// TALISE_RX1_TRACK 0x01
        /// TALISE_RX2_TRACK 0x02
        /// TALISE_ORX1_TRACK 0x04
        /// TALISE_ORX2_TRACK 0x08
        /// TALISE_TX1_TRACK 0x10
        /// TALISE_TX2_TRACK 0x20
        /// TALISE_SNIFFER_TRACK 0x40
        /// TALISE_ALL_TRACK 0xFF
        /// </param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setDigDcOffsetEn
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetDigDcOffsetEn(byte enableMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetDigDcOffsetEn", enableMask);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // This set command sends no SwTest argument and leaves SwTest unchanged, so a
                // value set before it is still in force for the next call that sends SwTest.
                this.resp = this.hw.Query("runapifunction TALISE_setDigDcOffsetEn," + enableMask);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_setDigDcOffsetEn threw error: " + this.resp;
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
        /// Reads back the current settings used for the Enable/Disable mask of the DC Offset correction
        ///</summary>
        /// <param name="enableMask">
        /// uint8_t value representing the combined enabled channels.
        /// TALISE_RX1_TRACK 0x01
        /// TALISE_RX2_TRACK 0x02
        /// TALISE_ORX1_TRACK 0x04
        /// TALISE_ORX2_TRACK 0x08
        /// TALISE_TX1_TRACK 0x10
        /// TALISE_TX2_TRACK 0x20
        /// TALISE_SNIFFER_TRACK 0x40
        /// TALISE_ALL_TRACK 0xFF
        /// </param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getDigDcOffsetEn
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetDigDcOffsetEn(ref byte enableMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetDigDcOffsetEn");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getDigDcOffsetEn," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_getDigDcOffsetEn threw error: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int
                enableMask = System.Convert.ToByte(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets the batch size used for running the tracking calibrations
        ///</summary>
        /// <param name="batchSizeUS">Enum TALISE_TrackingCalBatchSize</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setTrackingCalsBatchSize
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetTrackingCalsBatchSize(TrackingCalBatchSize batchSizeUS)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetTrackingCalsBatchSize", "Talise.SetTrackingCalsBatchSize." + batchSizeUS);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // The batch size goes out as its integer enum value, followed by SwTest.
                this.resp = this.hw.Query("runapifunction TALISE_setTrackingCalsBatchSize," + ((int)batchSizeUS).ToString() + "," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_setTrackingCalsBatchSize threw error: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }
        /// <summary>
        /// Gets the batch size used for running the tracking calibrations
        ///</summary>
        /// <param name="batchSizeUS">Enum TALISE_TrackingCalBatchSize</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getTrackingCalsBatchSize
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetTrackingCalsBatchSize(ref TrackingCalBatchSize batchSizeUS)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // Before the query, the logged batch size is the caller's incoming value, not the
                // value read back.
                Logging.LogApi("Link.Talise.GetTrackingCalsBatchSize", "Talise.TrackingCalBatchSize." + batchSizeUS);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getTrackingCalsBatchSize," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_getTrackingCalsBatchSize threw error: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                TrackingCalBatchSize data;
                // The TryParse result is ignored. If the reply is neither a member name nor a
                // number, data becomes the default enum value (0) and that value is returned with
                // no error. A numeric reply parses even when no member matches it.
                Enum.TryParse<TrackingCalBatchSize>(this.resp, out data);
                batchSizeUS = data;
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets the GPIO output enable mask.\nSpecifies whether the Talise device, or an external entity, drives the
        /// Talise GPIO pin
        ///</summary>
        /// <param name="gpioOe">Enter TALISE_GpioPinSelect enum separated by '|'</param>
        /// <param name="gpioUsedMask">All GPIO pins that are being used must be defined by stringing together the GpioPinSelect
        /// enum with the |</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API TALISE_setGpioOe
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpioOe(uint gpioOe, uint gpioUsedMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpioOe", gpioOe, gpioUsedMask);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // Both masks are sent as decimal text in the order output-enable, then used-mask.
                this.resp = this.hw.Query("runapifunction TALISE_setGpioOe," + gpioOe + "," + gpioUsedMask);
                
                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setGpioOe: " + this.resp;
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
        /// Returns the Talise GPIO output enable mask
        ///</summary>
        /// <param name="gpioOe">Output parameter (uint32_t*), 1 bit per pin representing whether the Talise device, or an
        /// external entity, drives the TALISE GPIO pin</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpioOe
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpioOe(ref uint gpioOe)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpioOe");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpioOe," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "Error during TALISE_getGpioOe: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // Convert.ToUInt32 throws FormatException on non-numeric text and
                // OverflowException on negative or too-large values. A null reply yields 0,
                // although a null reply would already have failed the Contains check above.
                gpioOe = System.Convert.ToUInt32(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets the GPIO source control. Specifies whether the Talise device, or an external entity, source controls
        /// the Talise GPIO pin.
        ///</summary>
        /// <param name="gpioSrc">Enter TALISE_GpioPinSelect enum separated by '|'</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setGpioSourceCtrl
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpioSourceCtrl(uint gpioSrc)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpioSourceCtrl", gpioSrc);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_setGpioSourceCtrl," + gpioSrc);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setGpioSourceCtrl: " + this.resp;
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
        /// Gets the Talise GPIO source control setting used.\nSpecifies whether the Talise device, or an external
        /// entity, source controls the Talise GPIO pin
        ///</summary>
        /// <param name="gpioSrc">Output parameter (uint32_t*), 1 bit per pin representing whether the Talise device, or an
        /// external entity, source controls the Talise GPIO pin</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpioSourceCtrl
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpioSourceCtrl(ref uint gpioSrc)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpioSourceCtrl");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpioSourceCtrl," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_getGpioSourceCtrl: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                gpioSrc = System.Convert.ToUInt32(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets the value of the GPIO pin output. Uses the GPIO pin enum for the information
        ///</summary>
        /// <param name="gpioPinLevel">Talise_GPIO_Pins enums separated by '|'</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setGpioPinLevel
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpioPinLevel(uint gpioPinLevel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpioPinLevel", gpioPinLevel);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_setGpioPinLevel," + gpioPinLevel);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setGpioPinLevel: " + this.resp;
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
        /// Read the states of Talise GPIO Pins. Return the TALISE_GPIO_Pins enum
        ///</summary>
        /// <param name="gpioPinLevel">Uint32_t* enum containing the GPIO pin selected by '|'</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpioPinLevel
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpioPinLevel(ref uint gpioPinLevel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpioPinLevel");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpioPinLevel," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_getGpioPinLevel: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                gpioPinLevel = System.Convert.ToUInt32(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads back the level the GPIO pin outputs have been set to
        ///</summary>
        /// <param name="gpioPinSetLevel">Output parameter (uint32_t*), 1 bit per pin representing whether the Gpio Pin
        /// is set high or low.</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpioSetLevel
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpioSetLevel(ref uint gpioPinSetLevel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpioSetLevel");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpioSetLevel," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_getGpioSetLevel: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                gpioPinSetLevel = System.Convert.ToUInt32(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Configures which Talise device status signals are routed to Talise GPIO pins
        ///</summary>
        /// <param name="monitorIndex">GPIO monitor index</param>
        /// <param name="monitorMask">GPIO monitor mask</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setGpioMonitorOut
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpioMonitorOut(byte monitorIndex, byte monitorMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpioMonitorOut", monitorIndex, monitorMask);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_setGpioMonitorOut," + monitorIndex + "," + monitorMask);
                
                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setGpioMonitorOut: " + this.resp;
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
        /// Returns the index and mask settings of the GPIO monitor outputs.
        ///</summary>
        /// <param name="monitorIndex">GPIO monitor index</param>
        /// <param name="monitorMask">GPIO monitor mask</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpioMonitorOut
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpioMonitorOut(ref byte monitorIndex, ref byte monitorMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpioMonitorOut");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpioMonitorOut," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions
                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_getGpioMonitorOut: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }

                // The reply must have at least two comma-separated fields, index then mask.
                // byte.Parse throws on any field outside 0 to 255 or with surrounding non-numeric
                // text, and fewer than two fields gives ArgumentOutOfRangeException.
                List<byte> respArray = resp.Split(',').Select(n => byte.Parse(n)).ToList();
                monitorIndex = respArray[0];
                monitorMask = respArray[1];
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Configures which events should cause a Talise GPIO interrupt\nRefer to TALISE_GpIntMask for the list of
        /// interrupt types
        ///</summary>
        /// <param name="gpIntMask">Combined TALISE_GpIntMask enums generated by '|'</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setGpIntMask
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpIntMask(ushort gpIntMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpIntMask", gpIntMask);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // The 16-bit mask is sent as unsigned decimal text.
                this.resp = this.hw.Query("runapifunction TALISE_setGpIntMask," + gpIntMask);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_setGpIntMask threw error: " + this.resp;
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
        /// Reads back the GP interrupt mask
        ///</summary>
        /// <param name="gpIntMask">Combined TALISE_GpIntMask enums generated by '|'</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpIntMask
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpIntMask(ref ushort gpIntMask)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpIntMask");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpIntMask," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_getGpIntMask threw error: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int
                gpIntMask = System.Convert.ToUInt16(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads back the asserted event that caused a GPIO interrupt.\nRefer to TALISE_GpIntMask for the list of
        /// interrupt types
        ///</summary>
        /// <param name="gpIntStatus">Combined TALISE_GpIntMask enums generated by '|'</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpIntStatus
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpIntStatus(ref ushort gpIntStatus)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The caller's incoming status value is logged here and is also sent to the server
                // as an argument below.
                Logging.LogApi("Link.Talise.GetGpIntStatus", gpIntStatus);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // The incoming gpIntStatus is passed to the command as a decimal string, and the
                // ref parameter is then overwritten with the value read back.
                string gpIntStatusBuffer = gpIntStatus.ToString();
                this.resp = this.hw.Query("runapifunction TALISE_getGpIntStatus," + gpIntStatusBuffer + "," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_getGpIntStatus threw error: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int
                gpIntStatus = System.Convert.ToUInt16(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads back the temperature value
        ///</summary>
        /// <param name="temperatureDegC">Talise Temperature reading</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getTemperature
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetTemperature(ref short temperatureDegC)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetTemperature");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getTemperature," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR with TALISE_getTemperature(): " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int
                temperatureDegC = Convert.ToInt16(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Configures the Talise AuxDACs
        ///</summary>
        /// <param name="auxDacCfg">AuxDAC configuration</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setupAuxDacs
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetupAuxDacs(TaliseAuxDacCfg auxDacCfg)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupAuxDacs", "Talise.TaliseAuxDacCfg." + auxDacCfg);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // The configuration is sent using its ToString() text, so the command carries
                // whatever TaliseAuxDacCfg.ToString produces. The same text is used in the log
                // entry.
                this.resp = this.hw.Query("runapifunction TALISE_setupAuxDacs," + auxDacCfg.ToString() + "," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setupAuxDacs: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Writes a code to an AuxDAC on the Talise device
        ///</summary>
        /// <param name="auxDacIndex">-(uint8_t) Index of the AuxDAC to write to</param>
        /// <param name="auxDacCode">-(uint16_t) AuxDAC code to write</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_writeAuxDac
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void WriteAuxDac(byte auxDacIndex, ushort auxDacCode)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.WriteAuxDac", auxDacIndex, auxDacCode);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // Index and code are sent as decimal text, for example index 3 with code 512 gives
                // "TALISE_writeAuxDac,3,512".
                this.resp = this.hw.Query("runapifunction TALISE_writeAuxDac," + auxDacIndex + "," + auxDacCode);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_writeAuxDac: " + this.resp;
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
        /// Enables or disables the SPI2 interface and selects the GPIO used for its Tx attenuation control
        /// </summary>
        /// <param name="spi2Enable">-(uint8_t) Contains the value 0 or 1\nEnter 1 to enable SPI2</param>
        /// <param name="spi2TxAttenGpioSel">GPIO selection for the SPI2 Tx attenuation control</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setSpi2Enable
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetSpi2Enable(byte spi2Enable, Spi2TxAttenGpioSel spi2TxAttenGpioSel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetSpi2Enable", spi2Enable, "Talise.Spi2TxAttenGpioSel." + spi2TxAttenGpioSel);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // The GPIO selection is sent as its numeric enum value, not its name.
                this.resp = this.hw.Query("runapifunction TALISE_setSpi2Enable," + spi2Enable.ToString() + "," + (uint)spi2TxAttenGpioSel);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_setSpi2Enable threw error: " + this.resp;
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
        /// Gets the SPI2 enable setting and the GPIO selected for its Tx attenuation control
        ///</summary>
        /// <param name="spi2Enable">Output parameter (uint8_t*) containing the spi2Enable bit state</param>
        /// <param name="spi2TxAttenGpioSel">Output parameter containing the Tx attenuation GPIO selection</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getSpi2Enable
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetSpi2Enable(ref byte spi2Enable, ref Spi2TxAttenGpioSel spi2TxAttenGpioSel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetSpi2Enable");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // This query sends neither SwTest nor a reset, so SwTest stays untouched by this
                // call.
                this.resp = this.hw.Query("runapifunction TALISE_getSpi2Enable");

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_getSpi2Enable threw error: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int

                List<uint> respArray = resp.Split(',').Select(n => uint.Parse(n)).ToList();
                // Field 0 is cast to byte and silently truncated: a value of 256 would become 0.
                // Field 1 is cast to the enum with no check that it is a defined member.
                spi2Enable = (byte)respArray[0];
                spi2TxAttenGpioSel = (Spi2TxAttenGpioSel)respArray[1];
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets the GPIO3V3 output enable mask\nSpecifies whether the Talise device, or an external entity, drives
        /// the Talise GPIO3v3 pin
        ///</summary>
        /// <param name="gpio3v3OutEn">The bit-wise OR combination of the TALISE_Gpio3v3PinSel enumerated parameters</param>
        /// <param name="gpio3v3UsedMask">Mask of the GPIO3v3 pins that are used</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setGpio3v3Oe
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpio3v3Oe(ushort gpio3v3OutEn, ushort gpio3v3UsedMask)
        {
            // This method and GetGpio3v3Oe follow the same mode gate as the other methods.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpio3v3Oe", gpio3v3OutEn, gpio3v3UsedMask);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_setGpio3v3Oe," + gpio3v3OutEn + "," + gpio3v3UsedMask);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setGpio3v3Oe: " + this.resp;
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
        /// Returns the masking settings of the GPIO3V3 OE
        ///</summary>
        /// <param name="gpio3v3OutEn">Output parameter (uint16_t*), 1 bit per pin representing whether the Talise device, or an
        /// external entity, drives the TALISE GPIO3v3 pin</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpio3v3Oe
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpio3v3Oe(ref ushort gpio3v3OutEn)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpio3v3Oe");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                // No SwTest argument is sent and SwTest is not reset here.
                this.resp = this.hw.Query("runapifunction TALISE_getGpio3v3Oe");

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "Error during TALISE_getGpio3v3Oe: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int
                gpio3v3OutEn = System.Convert.ToUInt16(this.resp);
            }
            else
            {
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Sets the GPIO3V3 source control. Specifies whether the Talise device, or an external entity, source controls
        /// the Talise device GPIO3V3 pins.
        ///</summary>
        /// <param name="gpio3v3SrcCtrl">Enter TALISE_Gpio3v3PinSel enum separated by '|'</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setGpio3v3SourceCtrl
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpio3v3SourceCtrl(ushort gpio3v3SrcCtrl)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpio3v3SourceCtrl", gpio3v3SrcCtrl);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_setGpio3v3SourceCtrl," + gpio3v3SrcCtrl);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setGpio3v3SourceCtrl: " + this.resp;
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
        /// Returns the Talise GPIO3V3 source control setting used
        ///</summary>
        /// <param name="gpio3v3SrcCtrl">Output parameter (uint16_t*), 1 bit per pin representing whether the Talise device, or an
        /// external entity, source controls the Talise GPIO3v3 pin</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpio3v3SourceCtrl
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpio3v3SourceCtrl(ref ushort gpio3v3SrcCtrl)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpio3v3SourceCtrl");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpio3v3SourceCtrl," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_getGpio3v3SourceCtrl: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // convert the response from string to int
                gpio3v3SrcCtrl = System.Convert.ToUInt16(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Set the GPIO3v3 to desired level.
        ///</summary>
        /// <param name="gpio3v3PinLevel">-(uint16_t - decimal)
        /// This parameter represents the bitwise state of the GPIO3V3 Pins that are OR'ed together</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setGpio3v3PinLevel
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetGpio3v3PinLevel(ushort gpio3v3PinLevel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetGpio3v3PinLevel", gpio3v3PinLevel);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_setGpio3v3PinLevel," + gpio3v3PinLevel);

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_setGpio3v3PinLevel: " + this.resp;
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
        /// Read the states of the Talise Device GPIO3V3 pins.
        ///</summary>
        /// <param name="gpio3v3PinLevel">Output parameter (uint16_t*) with enum bit mask representing the TALISE_GPIO3V3 input
        /// pins</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpio3v3PinLevel
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpio3v3PinLevel(ref ushort gpio3v3PinLevel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpio3v3PinLevel");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpio3v3PinLevel," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_getGpio3v3PinLevel: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                // Convert.ToUInt16 rejects values above 65535 and negative values with
                // OverflowException.
                gpio3v3PinLevel = System.Convert.ToUInt16(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads back the level the GPIO3V3 pin outputs have been set to.
        ///</summary>
        /// <param name="gpio3v3PinSetLevel">Output parameter (uint16_t*) with enum value representing whether the GPIO3V3 is ON or OFF</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_getGpio3v3SetLevel
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GetGpio3v3SetLevel(ref ushort gpio3v3PinSetLevel)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetGpio3v3SetLevel");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {
                this.resp = this.hw.Query("runapifunction TALISE_getGpio3v3SetLevel," + SwTest);

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "ERROR during TALISE_getGpio3v3SetLevel: " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }
                gpio3v3PinSetLevel = System.Convert.ToUInt16(this.resp);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Reads back the GP interrupt status and diagnostic information to determine what caused an interrupt
        ///</summary>
        /// <param name="gpIntStatus">Combined TALISE_GpIntMask enums generated by '|'</param>
        /// <param name="gpIntDiag">GP interrupt diagnostic information</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_gpIntHandler
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void GpIntHandler(ref uint gpIntStatus, ref GpIntInformation gpIntDiag)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GpIntHandler");
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }
            }

            if (this.hw.Connected == true)
            {

                // The response is split before the error check because the error branch also
                // parses it: an error reply is expected to carry 15 comma-separated fields, a
                // normal reply exactly 13. Any other count throws ArgumentException rather than
                // InvalidRespException.
                this.resp = this.hw.Query("runapifunction TALISE_gpIntHandler," + SwTest);
                string[] tmpStrArray = resp.Split(',');

                SwTest = 0; // maintain Talise commands when changing API funtions

                if (this.resp.Contains("ERROR") == true)
                {
                    // On an error reply the status and diagnostic fields are still copied into the
                    // ref parameters before InvalidRespException is thrown, so a caller that
                    // catches the exception can inspect what caused the interrupt. Fields 13 and
                    // 14 of the 15 are not read here.
                    if (tmpStrArray.Length != 15)
                    {
                        throw new ArgumentException("Incorrect number of comma separated values");
                    }

                    // Field layout: index 0 is the status, indices 1 to 9 are the nine diagnostic
                    // data bytes, 10 is the framer, 11 the deframer and 12 the deframer inputs
                    // mask.
                    gpIntStatus = Convert.ToUInt32(tmpStrArray[0]);
                    gpIntDiag.BytePtr = 0;
                    // BytePtr steps 0 to 8 and each pass assigns Data from field BytePtr + 1, so
                    // tmpStrArray[1] through tmpStrArray[9] are consumed in order. BytePtr ends at
                    // 9, and the loop relies on that shared counter, so its order must not change.
                    while (gpIntDiag.BytePtr < 9)
                    {
                        gpIntDiag.Data = Convert.ToByte(tmpStrArray[gpIntDiag.BytePtr + 1]);
                        gpIntDiag.BytePtr++;
                    }
                    gpIntDiag.Framer = (FramerSelect)Convert.ToUInt32(tmpStrArray[10]);
                    gpIntDiag.Deframer = (DeframerSelect)Convert.ToUInt32(tmpStrArray[11]);
                    // Parsed as a signed 16-bit value; a field above 32767 throws
                    // OverflowException.
                    gpIntDiag.DeframerInputsMask = Convert.ToInt16(tmpStrArray[12]);

                    string error = "ERROR with TALISE_gpIntHandler(): " + this.resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(error);
                    }
                    throw new InvalidRespException(error);
                }

                // A reply with no "ERROR" text but the wrong field count is rejected here before
                // any ref parameter is touched.
                if (tmpStrArray.Length != 13)
                {
                    throw new ArgumentException("Incorrect number of comma separated values");
                }
                gpIntStatus = Convert.ToUInt32(tmpStrArray[0]);
                gpIntDiag.BytePtr = 0;
                // Same layout as the error branch: fields 1 to 9 are fed through Data while
                // BytePtr counts from 0 to 9.
                while (gpIntDiag.BytePtr < 9)
                {
                    gpIntDiag.Data = Convert.ToByte(tmpStrArray[gpIntDiag.BytePtr + 1]);
                    gpIntDiag.BytePtr++;
                }
                gpIntDiag.Framer = (FramerSelect)Convert.ToUInt32(tmpStrArray[10]);
                gpIntDiag.Deframer = (DeframerSelect)Convert.ToUInt32(tmpStrArray[11]);
                gpIntDiag.DeframerInputsMask = Convert.ToInt16(tmpStrArray[12]);
            }
            else
            {
                SwTest = 0;
                throw new System.InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Selects the pin mode used for the AuxADC
        ///</summary>
        /// <param name="pinModeGpio">GPIO selection for the AuxADC pin mode</param>
        /// <exception cref="InvalidRespException">Returns an error from Talise API, TALISE_setAuxAdcPinModeGpio
        ///</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when there is no hardware connection</exception>
        public void SetAuxAdcPinModeGpio(GpioSel pinModeGpio)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The log names this enum under the DorreRex namespace, while other methods use a
                // "Talise." prefix.
                Logging.LogApi("Link.Talise.SetAuxAdcPinModeGpio", "DorreRex.GpioSel." + pinModeGpio);
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return;
                }

            }

            if (this.hw.Connected == true)
            {
                // The pin mode is sent as its numeric enum value.
                this.resp = this.hw.Query("runapifunction TALISE_setAuxAdcPinModeGpio," + ((uint)pinModeGpio).ToString());

                if (this.resp.Contains("ERROR") == true)
                {
                    string error = "TALISE_setAuxAdcPinModeGpio threw error: " + this.resp;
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
