using static DorreRex.LanlaNex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


namespace DorreRex
{
    public sealed partial class Talise
    {
        /// <summary>
        /// The TCP connection to the command server. Every hardware call below checks Connected
        /// first and throws InvalidOperationException when it is false.
        /// </summary>
        private Zc706TcpipClient hw = null;
        /// <summary>
        /// Commands that must succeed exactly compare the reply with this string. Others only look
        /// for "ERROR" in the reply and accept anything else.
        /// </summary>
        private const string Ack = "OK\n";
        /// <summary>
        /// Controls both logging and execution. ExecuteOnly runs commands without logging.
        /// DoNotExecuteOrLogScriptValues logs the call and then returns before touching the
        /// hardware, leaving any ref outputs unchanged.
        /// </summary>
        public DllScriptActions dllScriptAction = DllScriptActions.LogExecute;

        /*!
         * \brief Resets the device so that it has a known valid state
         *
         * Adidrv wrapper of Talise_resetDevice() Function.
         *
         * \pre This function is the second step in the sequence required to properly initialize
         *      a TALISE JESD204B capable ADC or transceiver.
         * \pre The device should have been opened prior to calling this function.
         *
         * \dep_begin
         * \dep{device->devHalInfo}
         * \dep_end
         *
         * \returns None
         * \sa
         */
        public void ResetDevice()
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi( "Link.Talise.ResetDevice" );
            }
            // some things have to be reset
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                // Success requires the reply to be exactly "OK\n". Any other text, even a reply
                // without "ERROR", is treated as a failure.
                resp = hw.Query( "runapifunction talise_resetDevice");
                if( resp != Ack)
                {
                    string msg = "ERROR during Talise device reset: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            // user has now resetted the talise device.  Reset and clear capture settings
            RxCaptureSettingsValid      = false;
            // These settings are cleared only after the reset is acknowledged. If the reset
            // throws, the previous capture state is kept.
            OrxCaptureSettingsValid     = false;
            RxOutputRate_kHz            = 0;
            // Decimation N' goes back to 16 for both Rx and ORx, matching the value used after a
            // reset.
            RxNprime                    = 16;
            OrxOutputRate_kHz           = 0;
            OrxNprime                   = 16;
            RxChannelsConfigured        = RxChannel.RxOff;
            OrxChannelsConfigured       = ObsRxChannel.ObsRxOff;
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end ResetDevice Function

        /*!
         * \brief Initializes the TALISE device
         *
         * Adidrv wrapper of Talise_initialize() Function.
         *
         * \pre This function is the third step in the sequence required to properly initialize or reset a TALISE JESD204B capable transceiver.
         * \pre The device should be opened prior to calling this function.
         *
         * \returns None
         */
        public void Initialize()
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi( "Link.Talise.Initialize" );
            }
            // some things have to be reset
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                resp = hw.Query( "runapifunction talise_initialize");
                // Initialize only fails on a reply containing "ERROR", unlike ResetDevice, which
                // demands an exact "OK\n".
                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "TALISE_initialize threw error: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException( msg );
                }
                return;
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end Initialize function

        /*!
         * \brief Shuts down the Talise device
         *
         * Adidrv wrapper of Talise_shutdown() Function.
         *
         * \pre The device should have been opened and configured prior to calling this function.
         *
         * \returns None
         */
        public void Shutdown()
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly )
            {
                Logging.LogApi( "Link.Talise.Shutdown" );
            }
            // some things have to be reset
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                resp = hw.Query( "runapifunction TALISE_shutdown");
                if( resp != Ack)
                {

                    string msg = "ERROR during Talise device shutdown: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end Shutdown Function

        /*!
         * \brief Gets multi-chip sync status
         *
         *    Bit 0 = SYSREF detect
         *    Bit 1 = obsRx SYSREF phase
         *    Bit 2 = Rx SYSREF phase
         *    Bit 3 = Tx SYSREF phase
         *
         * \return Multi-chip sync status from above
         */
        public void GetMultiChipSyncStatus(
            ref byte mcsStatus)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly )
            {
                Logging.LogApi(
                    "Link.Talise.GetMultiChipSyncStatus");
            }
            // some things have to be reset
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                // SwTest is appended to the command and then cleared straight away, so it applies
                // to a single call only. It is also cleared on the disconnected path.
                resp = hw.Query( "runapifunction TALISE_getMultiChipSyncStatus," + SwTest );
                SwTest = 0;     // reset the software test
                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "ERROR during TALISE_getMultiChipSyncStatus: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
                // return the received value
                mcsStatus = byte.Parse(resp);
            }
            // else there is a connection error
            else
            {
                SwTest = 0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end GetMultiChipSyncStatus

        /*!
         * \brief Set JTx and framer config to enable multichip sync
         *
         * \pre This function is step (1) in the sequence required to perform multichip sync.
         * \pre This function must be called as close as possible after a SYSREF event.
         * \pre The device should have been opened and configured prior to calling this function.
         *
         * \returns None
         */
        public void EnableMultichipSync(
            byte enableMcs,
            ref byte mcsStatus)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.EnableMultichipSync",
                                "0x" + enableMcs.ToString("X"),
                                "0x" + mcsStatus.ToString("X"));
            }
            // some things have to be reset
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                // The enable flag is sent in hex without a prefix; for example 1 is sent as "1"
                // and 255 as "FF".
                string tmp = enableMcs.ToString("X");
                resp = hw.Query( "runapifunction TALISE_enableMultichipSync," +
                                tmp);
                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "ERROR during Talise.enableMultichipSync: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
                // return the received value
                mcsStatus = byte.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end EnableMultichipSync

        /*!
         * \brief Configures Rx chip to perform multichip LO phase synchronization via JESD204B SYSREF
         *
         * \pre This function is step (3) in the sequence required to perform multichip RF LO phase sync.
         * \pre Depends on declaration or TALISE_prepareMultichipRfLOPhaseSync().
         *
         * \returns None
         */
        public void enableMultichipRfLOPhaseSync(
            byte enableDigTestClk)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.enableMultichipRfLOPhaseSync",
                                "0x" + enableDigTestClk.ToString("X"));
            }

            // some things have to be reset
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }

            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                // prepare the arguements for the function
                string tmp = enableDigTestClk.ToString("X");
                // send the command string to the server
                resp = hw.Query( "runapifunction TALISE_enableMultichipRfLOPhaseSync," +
                                tmp);

                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "ERROR during Talise.enableMultichipRfLOPhaseSync: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end enableMultichipRfLOPhaseSync

        /*!
         * \brief Resets the JESD204 framer, deframer, or transport layer
         *
         * This function is step (1) in the sequence required to properly initialize the JESD204 framer, deframer
         * or transport layer using the TALISE_jesd204FramerConfig(), TALISE_jesd204DeframerConfig(),
         * TALISE_jesd204TxFramerConfig(), TALISE_jesd204TxDeframerConfig(), TALISE_jesd204ObsRxFramerConfig(),
         * TALISE_jesd204ObsRxDeframerConfig(), or TALISE_jesd204LoopbackDefrmAdcToObsrx()
         * functions.
         *
         * \pre This function may be called from a "hot" or warm reboot of the framers/deframers or link layers.
         * \pre The device should have been opened and initialized prior to calling this function.
         *
         * \returns None
         */
        public void SerializerReset()
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SerializerReset" );
            }
            // some things have to be reset
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                resp = hw.Query( "runapifunction TALISE_serializerReset" );
                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "ERROR during Talise.TALISE_serializerReset: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end SerializerReset

        /*!
         * \brief Programs Tx or Rx FIR filters
         *
         * This function is used to program the Tx, Rx, and ORx profile filters to the settings
         * generated by the TES or some other tool.  The filter programming that is done in this
         * function is on the digital filters and is done on the serial data path.
         *
         * \pre This function may called after device initialization and DAC cal(s)
         *
         * \returns None
         */
        public void ProgramFir(
            FIR         fir,
            string      fileName)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ProgramFir",
                                "Talise.FIR." + fir,
                                fileName);
            }
            // should we continue with this function
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                // Several FIR selections map onto one filter file type; the original FIR value
                // still goes to the server unchanged.
                FilterName filter = FilterName.Tx;
                // translate the selected FIR to the correct filter
                switch( fir)
                {
                    case FIR.Tx1Fir:
                        filter = FilterName.Tx;
                        break;

                    case FIR.Tx2Fir:
                        filter = FilterName.Tx;
                        break;

                    case FIR.Tx1Tx2Fir:
                        filter = FilterName.Tx;
                        break;

                    case FIR.Rx1Fir:
                        filter = FilterName.Rx;
                        break;

                    case FIR.Rx2Fir:
                        filter = FilterName.Rx;
                        break;

                    case FIR.Rx1Rx2Fir:
                        filter = FilterName.Rx;
                        break;

                    case FIR.RX1Rx2LoopbackFir:
                        filter = FilterName.Rx;
                        break;

                    case FIR.ObsRx1Rx2Fir:
                        filter = FilterName.ORx;
                        break;

                    case FIR.ObsRx1Rx2LoopbackFir:
                        filter = FilterName.ORx;
                        break;

                    case FIR.LoopbackFir:
                        filter = FilterName.Loopback;
                        break;

                    default:
                        throw new ArgumentException("programFir() requested invalid FIR filter name.");
                }

                // initialize the filters first
                InitFirFilters( 1, filter, fileName);


                // The FIR is sent as its underlying enum integer.
                resp = hw.Query( "runapifunction TALISE_programFir," + ((int)fir));
                if( resp != Ack)
                {
                    string msg = "ERROR during program FIR: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }

            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end Program Fir

        /*!
         * \brief Configure the SPI setting
         *
         * \pre This function must be called after TALISE_openHw() and TALISE_initialize()
         *
         *
         * \returns None
         */
        public void SetSpiSettings( )
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetSpiSettings");
            }
            // abort the function if needed, after connection tests
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {

                resp = hw.Query( "runapifunction TALISE_setSpiSettings");
                if( resp != Ack)
                {
                    string msg = "Error during Talise SPI settings initialization: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end SetSpiSettings Function

        /*!
         * \brief Verify REG_SCRATCH_PAD int the SPI space by writing hex values 0xAB, 0xCD, 0xEF to that location.
         *
         * \pre This function must be called after TALISE_openHw() and TALISE_initialize()
         *
         * \returns None
         */
        public void VerifySpiReadWrite( )
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.VerifySpiReadWrite");
            }
            // abort the function if needed, after connection tests
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {

                resp = hw.Query( "runapifunction TALISE_verifySpiReadWrite");
                if( resp != Ack)
                {
                    string msg = "ERROR during TALISE_verifySpiReadWrite: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end VerifySpiReadWrite

        /*!
         * \brief Configure the Talise digital CLKPLL and CLKPLL Divider
         *
         * \pre This function must be called after TALISE_openHw() and TALISE_initialize()
         *
         * \returns None
         */
        public void InitDigitalClocks( )
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitDigitalClocks");
            }
            // abort the function if needed, after connection tests
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }

            // check to make sure hardware is connected
            if( hw.Connected == true)
            {

                resp = hw.Query( "runapifunction talise_initDigitalClocks");
                if( resp != Ack)
                {
                    string msg = "ERROR during Talise digital clock initialization: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end InitDigitalClocks


        public void GetApiVersion(
            ref uint siVer,
            ref uint majorVer,
            ref uint minorVer,
            ref uint buildVer)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetApiVersion");
            }
            // abort the function if needed, after connection tests
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                resp = hw.Query( "runapifunction TALISE_getApiVersion");
                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "TALISE_getApiVersion threw error: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
                // parse the message returned from the server so it can be properly displayed
                List<uint> lst = resp.Split(',').Select(n => uint.Parse(n)).ToList();
                siVer = lst[0];
                majorVer = lst[1];
                minorVer = lst[2];
                buildVer = lst[3];
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end GetApiVersion Function

        /*!
         * \brief Returns the API version in string format "siVer.major.minor.build"
         *
         * \returns string - version information
         */
        public string GetApiVersion()
        {
            uint siVer      = 0;
            uint majorVer   = 0;
            uint minorVer   = 0;
            uint buildVer   = 0;
            GetApiVersion( ref siVer, ref majorVer, ref minorVer, ref buildVer);
            return siVer.ToString() + "." + majorVer + "." +
                   minorVer + "." + buildVer;
        }
        // end GetApiVersion Fucntion

        public void GetDeviceRev(
            ref byte revision)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetDeviceRev");
            }
            // abort the function if needed, after connection tests
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                resp = hw.Query( "runapifunction TALISE_getDeviceRev");
                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "TALISE_getDeviceRev threw error: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
                // return the received value
                revision = byte.Parse(resp);
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end GetDeviceRev Function

        public string GetDeviceRev()
        {
            byte revision = 0;
            GetDeviceRev(ref revision);
            // In the no-execute mode this returns "0".
            return revision.ToString("X");
        }
        // end GetDeviceRev Function

        /*!
         * \brief Returns the product ID of the device
         *
         * \returns None
         */
        public void GetProductId(
            ref byte productId)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetProductId");
            }
            // abort the function if needed, after connection tests
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                resp = hw.Query( "runapifunction TALISE_getProductId");
                if( resp.Contains( "ERROR") == true)
                {
                    string msg = "TALISE_getProductId threw error: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
                // return the received value
                productId = byte.Parse(resp);
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        // end GetProductId

        public string GetProductId()
        {
            byte productId = 0;
            GetProductId(ref productId);
            return productId.ToString("X");
        }

        public void SetupRxAgc()
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetupRxAgc");
            }

            // should we continue with this function
            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            if( hw.Connected == true)
            {
                resp = hw.Query( "runapifunction talise_setupRxAgc");
                if( resp != Ack)
                {
                    string msg = "ERROR during Talise Rx AGC initialization: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Protocol: the server first replies with a byte count, then sends that many raw bytes,
        /// then a final "OK\n". All three parts must be read in order to keep the stream in step.
        /// </summary>
        public void GetAgcCtrlRegisters(
            ref RxAgcControlClass   AgcCtrlStructure)
        {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetAgcCtrlRegisters");
            }

            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            lock (hw.ExchangeLock)
            if( hw.Connected == true)
            {
                string callString = string.Empty;

                {
                int     Count;
                callString = ("runapifunction TALISE_getAgcCtrlRegisters");
                resp = hw.Query( callString );

                // A non-numeric first reply means the server sent no structure. That reply is
                // reported and no binary read is attempted.
                if (!int.TryParse(resp, out Count))
                {
                    Count = 0;
                    string msg = "Error AGC Initialization no AGC structure : " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }

                byte[] data = new byte[Count];
                // The array allocated above is replaced by the one ReadBinary returns; Count only
                // controls how many bytes are read.
                data = hw.ReadBinary(Count);
                AgcCtrlStructure.deserialize(data);

                // The trailing acknowledgement may arrive late, so the timeout is raised to 15000
                // for this read only. It is restored only if Read returns normally.
                int timeoutCopy = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = timeoutCopy;
                if( resp != Ack)
                {
                    string msg = "Error Setting AGC Registers: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }

                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Same count, binary data and "OK\n" exchange as GetAgcCtrlRegisters.
        /// </summary>
        public void GetAgcPeakRegisters(
            ref RxAgcPeakClass  rxAgcPeak)
       {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetAgcPeakRegisters");
            }

            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            lock (hw.ExchangeLock)
            if( hw.Connected == true)
            {
                string callString = string.Empty;

                {
                int     Count;
                callString = ("runapifunction TALISE_getAgcPeakRegisters");
                resp = hw.Query( callString );

                if (!int.TryParse(resp, out Count))
                {
                    Count = 0;
                    string msg = "Error AGC Initialization no Peak structure : " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }

                byte[] data = new byte[Count];
                data = hw.ReadBinary(Count);
                rxAgcPeak.deserialize(data);

                // Timeout raised to 15000 just for the closing acknowledgement and restored
                // afterwards, unless Read throws.
                int timeoutCopy = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = timeoutCopy;
                if( resp != Ack)
                {
                    string msg = "Error Setting AGC Registers: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }

                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

       /// <summary>
       /// Same count, binary data and "OK\n" exchange as GetAgcCtrlRegisters.
       /// </summary>
       public void GetAgcPowerRegisters(
            ref RxAgcPowerClass  rxAgcPower)
       {
            //Log the api call to the log window
            if( dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetAgcPowerRegisters");
            }

            if( dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }
            // check to make sure hardware is connected
            lock (hw.ExchangeLock)
            if( hw.Connected == true)
            {
                string callString = string.Empty;

                {
                int     Count;
                callString = ("runapifunction TALISE_getAgcPowerRegisters");
                resp = hw.Query( callString );

                if (!int.TryParse(resp, out Count))
                {
                    Count = 0;
                    string msg = "Error AGC Initialization no AGC structure : " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }

                byte[] data = new byte[Count];
                data = hw.ReadBinary(Count);
                rxAgcPower.deserialize(data);

                // Timeout raised to 15000 just for the closing acknowledgement and restored
                // afterwards, unless Read throws.
                int timeoutCopy = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = timeoutCopy;
                if( resp != Ack)
                {
                    string msg = "Error Setting AGC Registers: " + resp;
                    if( dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError( msg );
                    }
                    throw new InvalidRespException(msg);
                }

                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This method ignores dllScriptAction. It neither logs nor skips execution, whatever the
        /// mode.
        /// </summary>
        public void SetupDualBandRxAgc(RxChannel rxChannel, AgcDualBandCfg agcDualBandCfg)
        {
            if (hw.Connected == true)
            {
                // The config is sent through its ToString output, so that text must match the
                // field order the server expects.
                resp = hw.Query("runapifunction TALISE_setupDualBandRxAgc," +
                    (UInt32)rxChannel + "," +
                    agcDualBandCfg.ToString());

                if (resp.Contains("ERROR"))
                {
                    throw new InvalidRespException("TALISE_setupDualBandRxAgc threw error: " + resp);
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// This method ignores dllScriptAction, like SetupDualBandRxAgc. The reply text is passed
        /// to FromString for parsing.
        /// </summary>
        public void GetDualBandLnaControls(RxChannel rxChannel, ref RxDualBandLnaControls rxDualBandLnaControls)
        {
            if (hw.Connected == true)
            {
                resp = hw.Query("runapifunction TALISE_getDualBandLnaControls," + (UInt32)rxChannel);
                if (resp.Contains("ERROR"))
                {
                    throw new InvalidRespException("TALISE_getDualBandLnaControls threw error: " + resp);
                }

                rxDualBandLnaControls.FromString(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }        
        }

        public void SetRxAgcMinMaxGainIndex(RxChannel rxChannel, byte maxGainIndex, byte minGainIndex)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetRxAgcMinMaxGainIndex",
                                "Talise.RxChannel." + rxChannel,
                                maxGainIndex,
                                minGainIndex);
            }

            // should we continue with this function
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }

            // check to make sure hardware is connected
            if (hw.Connected == true)
            {
                // Channel and gain indices are sent as decimal integers in the order channel, max,
                // min.
                resp = hw.Query("runapifunction TALISE_setRxAgcMinMaxGainIndex," +
                                (UInt32)rxChannel + ","+
                                maxGainIndex + "," +
                                minGainIndex);
                if (resp.Contains("ERROR"))
                {
                    string msg = "TALISE_setRxAgcMinMaxGainIndex threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void ResetRxAgc()
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.ResetRxAgc");
            }

            // should we continue with this function
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }

            // check to make sure hardware is connected
            if (hw.Connected == true)
            {
                resp = hw.Query(
                "runapifunction TALISE_resetRxAgc");
                if (resp.Contains("ERROR"))
                {
                    string msg = "TALISE_resetRxAgc threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public string GetErrorMessage(UInt32 errSrc, UInt32 errCode)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.GetErrorMessage", errSrc, errCode);
            }

            // should we continue with this function
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                // In the no-execute mode the empty string is returned instead of a message.
                return string.Empty;
            }

            // check to make sure hardware is connected
            if (hw.Connected == true)
            {
                resp = hw.Query("runapifunction getTaliseErrorMessage," + errSrc + "," + errCode);
                if (resp.Contains("ERROR"))
                {
                    string msg = "ERROR during Talise.getTaliseErrorMessage: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }
                // Newlines are removed so the message fits on a single line.
                return resp.Replace("\n", string.Empty);
            }
            // else there is a connection error
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void SetPhmFastOverRange(PhmFovrModes phmFovrMode, FovrMeasModes fovrMeasMode,
                                        UInt16 fovrThreshold, FovrGpioModes gpioMode)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.SetPhmFastOverRange",
                                "Talise.PhmFovrModes." + phmFovrMode,
                                "Talise.FovrMeasModes." + fovrMeasMode,
                                fovrThreshold,
                                "Talise.FovrGpioModes." + gpioMode);
            }

            // should we continue with this function
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }

            // check to make sure hardware is connected
            if (hw.Connected == true)
            {
                resp = hw.Query("runapifunction TALISE_setPhmFastOverRange," +
                (uint)phmFovrMode + "," +
                (uint)fovrMeasMode + "," +
                fovrThreshold + "," +
                (uint)gpioMode + "," +
                SwTest);
                // SwTest applies to this one call only; it is cleared before the reply is checked
                // and also on the disconnected path.
                SwTest = 0;
                if (resp.Contains("ERROR"))
                {
                    string msg = "TALISE_setPhmFastOverRange threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }
            }
            else
            {
                SwTest = 0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        public void GetPhmFastOverRange(ref PhmFovrModes phmFovrMode, ref FovrMeasModes fovrMeasMode,
                                        ref UInt16 fovrThreshold, ref FovrGpioModes gpioMode)
        {
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                // The log records the values passed in, not the values read back.
                Logging.LogApi("Link.Talise.GetPhmFastOverRange",
                                "Talise.PhmFovrModes." + phmFovrMode,
                                "Talise.FovrMeasModes." + fovrMeasMode,
                                fovrThreshold,
                                "Talise.FovrGpioModes." + gpioMode);
            }

            // should we continue with this function
            if (dllScriptAction == DllScriptActions.LogOnly)
            {
                return;
            }

            // check to make sure hardware is connected
            if (hw.Connected == true)
            {
                resp = hw.Query("runapifunction TALISE_getPhmFastOverRange," + SwTest);
                SwTest = 0;
                if (resp.Contains("ERROR"))
                {
                    string msg = "TALISE_getPhmFastOverRange threw error: " + resp;
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidRespException(msg);
                }
                string[] respSplit = resp.Split(',');
                // Exactly four fields are required: mode, measure mode, threshold and GPIO mode,
                // in that order.
                if (respSplit.Count() != 4)
                {
                    string msg = "Error parsing TALISE_getPhmFastOverRange response";
                    if (dllScriptAction != DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(msg);
                    }
                    throw new InvalidNumArgsException(msg);
                }
                phmFovrMode     = (PhmFovrModes)uint.Parse(respSplit[0]);
                fovrMeasMode    = (FovrMeasModes)uint.Parse(respSplit[1]);
                // The threshold must fit 0..65535.
                fovrThreshold   = ushort.Parse(respSplit[2]);
                gpioMode        = (FovrGpioModes)uint.Parse(respSplit[3]);
            }
            else
            {
                SwTest = 0;
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Loads FIR settings from a filter file when rw is 1 (write); any other rw sends only
        /// "0,&lt;filter code&gt;" and returns the server reply. In the write case the file must
        /// contain a coefficient header line and a matching end line; if either is absent, the line
        /// scan runs off the end of the list and throws ArgumentOutOfRangeException.
        /// </summary>
        public string InitFirFilters(byte rw, FilterName name, string fileName)
        {
            string line = null;
            int index = 0;
            string coefficientsHeaderType = null;
            string coefficientsHeaderEnd = null;
            string gainHeaderType = null;
            List<int> coefficient = new List<int>();
            SByte digitalGain = 0;

            string fileNameEsc = fileName.Replace("\\", "\\\\");
            // The early return for DoNotExecuteOrLogScriptValues sits inside the logging check, so
            // that mode still stops here. ExecuteOnly skips both the log and the early return.
            if (dllScriptAction != DllScriptActions.ExecuteOnly)
            {
                Logging.LogApi("Link.Talise.InitFirFilters",
                                rw,
                                "Talise.FilterName." + name,
                                "\"" + fileNameEsc + "\"");
                // should we continue with this function
                if (dllScriptAction == DllScriptActions.LogOnly)
                {
                    return string.Empty;
                }
            }
            // check to make sure hardware is connected
            if (hw.Connected == true)
            {
                // The filter is sent as its enum hash code, which equals the enum's underlying
                // integer value, so the server sees the numeric FilterName.
                string buffer = "0," + name.GetHashCode();
                if (rw == 1) // write
                {
                    string path = fileName;
                    if (name == FilterName.Tx)
                    {
                        gainHeaderType = "TXFIR_GAIN";
                        coefficientsHeaderType = "TXFIR";
                        coefficientsHeaderEnd = "TXFIR_END";
                    }
                    else if (name == FilterName.Rx)
                    {
                        gainHeaderType = "RXFIR_GAIN";
                        coefficientsHeaderType = "RXFIR";
                        coefficientsHeaderEnd = "RXFIR_END";
                    }
                    else if (name == FilterName.ORx)
                    {
                        // ORx and Loopback filter files use the same RXFIR headers as Rx; only the
                        // filter code sent to the server differs.
                        gainHeaderType = "RXFIR_GAIN";
                        coefficientsHeaderType = "RXFIR";
                        coefficientsHeaderEnd = "RXFIR_END";
                    }
                    else if (name == FilterName.Loopback)
                    {
                        gainHeaderType = "RXFIR_GAIN";
                        coefficientsHeaderType = "RXFIR";
                        coefficientsHeaderEnd = "RXFIR_END";
                    }

                    // The whole file is read into memory first, so the header scans below can
                    // index lines directly.
                    List<string> lines = new List<string>();
                    using (StreamReader reader = new StreamReader(path))
                    {
                        while ((line = reader.ReadLine()) != null)
                            lines.Add(line);
                    }
                    index = 0;
                    // Gain lines are only looked for before the coefficient header. A gain line
                    // after it is parsed as a coefficient, and int.Parse fails on it.
                    while (lines[index].Trim().Equals(coefficientsHeaderType) == false)
                    {
                        // Contains is used, so a gain line with surrounding text still matches. If
                        // there is no gain line, digitalGain stays 0.
                        if (lines[index].Contains(gainHeaderType))
                        {
                            // The gain is the text between '=' and the first 'd'. For example
                            // "RXFIR_GAIN=-6dB" gives -6. The value must fit a signed byte
                            // (-128..127), otherwise SByte.Parse throws OverflowException.
                            digitalGain = SByte.Parse(lines[index].Split('=')[1].Split('d')[0]);
                        }
                        index++;
                    }
                    // Skips the header line itself, so the first coefficient is read from the next
                    // line.
                    index++;
                    while (lines[index].Trim().Equals(coefficientsHeaderEnd) == false)
                    {
                        // Every line between the header and the end marker must be a bare integer;
                        // blank lines or comments here throw FormatException.
                        coefficient.Add(int.Parse(lines[index]));
                        index++;
                    }

                    // Wire format is "rw,filter,gain,count,c0,c1,...". For example, write to
                    // filter 1 with gain -6 and coefficients 2 and 5 gives "1,1,-6,2,2,5".
                    buffer = rw + "," + name.GetHashCode() + "," + digitalGain + ","
                        + coefficient.Count + ",";
                    index = 0;

                    for (index = 0; index < coefficient.Count; index++)
                    {
                        buffer += coefficient[index];
                        if (index < coefficient.Count - 1)
                            buffer += ",";
                    }
                }
                resp = hw.Query("runapifunction talise_init_firfilters," + buffer);
                if (rw == 1) // write
                {
                    if (resp != Ack)
                    {
                        string msg = "Error initializing talise firfilters: " + resp;
                        if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        {
                            Logging.LogError(msg);
                        }
                        throw new InvalidRespException(msg);
                    }
                    return string.Empty;
                }
                else // read
                {
                    // A read is accepted only when the reply is exactly the acknowledgement, so
                    // the string returned here is always "OK\n".
                    if (resp != Ack)
                    {
                        string msg = "Error reading talise firfilters: " + resp;
                        if (dllScriptAction != DllScriptActions.ExecuteOnly)
                        {
                            Logging.LogError(msg);
                        }
                        throw new InvalidRespException(msg);
                    }
                    return resp;
                }
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
    }
}
