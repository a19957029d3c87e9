using DorreRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DorreRex
{
    /** @addtogroup SampleAppsApiWrappers
    * @{*/
    /** 
     * @brief Mykonos wrapper for calling the API
     * via the TCPIP client and raldaren_server.exe
     */
    public sealed partial class Mykonos
    {

        #region Wrapper Functions

        /** @addtogroup PrbsFunctions
        * @{*/        


        /***********************************************************************************************/

        /**
        * \brief Enables/Disables the Phy PRBS generator within the Framer and when enabled sets
        * the PRBS approved polynomial order
        *
        * Lane order means lane 0 is the least significant lane in the Framer that is generating the PRBS
        *
        * \pre This function may be called anytime PRBS is used for the TX or RX JESD204B paths
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param polyOrder Set enum type using list defined for the MYK_PRBS_ORDER enum type
        * \param enable Flag: bit enables the PRBS generator [0 = disable, 1 = enable];
        *
        * \retval MYKONOS_ERR_FRM_PRBS_GEN_INVALID PRBS order was invalid
        * \retval MYKONOS_ERR_FRM_INVALID_STATE Framer in invalid state to conduct enable PRBS
        * \retval MYKONOS_ERR_RADIOSEQ State machine is invalid
        * \retval MYKONOS_ERR_FRM_NULL_PARAM Invalid NULL pointer parameter
        */
        public void enableRxFramerPrbs(MYK_PRBS_ORDER polyOrder, byte enable)
        {
            // Every wrapper in this class follows the same pattern: it fails fast with
            // InvalidOperationException when there is no connection, sends one "runapifunction"
            // text command, and treats any reply other than the exact ack string as a failure. The
            // arguments are appended as comma-separated decimal text, so the enum is cast to int
            // here to send its numeric value rather than its name.
            if (hw.Connected)
            {
                // The order of the fields is fixed: polynomial order first, then the enable flag.
                // For example, an order with value 2 and enable 1 produces "runapifunction
                // mykonos_enableRxFramerPrbs,2,1".
                resp = hw.Query("runapifunction mykonos_enableRxFramerPrbs," + (int)polyOrder + "," + enable);
                // The comparison is an exact string match, so a reply carrying extra text or a
                // different line ending counts as a failure, even if it is not an error.
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos enable Rx Framer Prbs: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Enables/Disables the Phy PRBS generator within the ORx Framer and when enabled sets
        * the PRBS approved polynomial order
        *
        * Lane order means lane 0 is the least significant lane in the Framer that is generating the PRBS
        *
        * \pre This function may be called anytime PRBS is used for the OrxTx JESD204B path
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param polyOrder Set enum type using list defined for the MYK_PRBS_ORDER enum type
        * \param enable Flag: bit enables the PRBS generator [0 = disable, 1 = enable];
        *
        * \retval MYKONOS_ERR_FRM_PRBS_GEN_INVALID PRBS order was invalid
        * \retval MYKONOS_ERR_FRM_INVALID_STATE Framer in invalid state to conduct enable PRBS
        * \retval MYKONOS_ERR_RADIOSEQ State machine is invalid
        * \retval MYKONOS_ERR_FRM_NULL_PARAM Invalid NULL pointer parameter
        */
        public void enableObsRxFramerPrbs(MYK_PRBS_ORDER polyOrder, byte enable)
        {
            if (hw.Connected)
            {
                // The second '+' is a unary plus on the int, so the command text is identical to a
                // single concatenation.
                resp = hw.Query("runapifunction mykonos_enableObsRxFramerPrbs," + +(int)polyOrder + "," + enable);
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos enable Obs Rx Framer Prbs: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Generates a single PRBS error injection to the Framer data path.
        *
        * Lane order means lane 0 is the least significant lane in the Framer that is generating the PRBS
        * This function generates a PRBS bit error outside of the pseduo-random PRBS CRC checker. The
        * Framer PRBS stream generator is set for on-the-fly injection and when the bitError bit
        * is set a single bit error is injected in the on-going PRBS stream. The Phy PRBS checker
        * for the current PRBS setting will record 1 sample with errors per call.
        *
        * \pre A valid polynomial order must have been already selected via call to 
        * PRBS_generator_enable
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void rxInjectPrbsError()
        {
            if (hw.Connected)
            {
                // This only has a visible effect once a PRBS order has been selected. Each call
                // injects one error, so the checker's error count rises by one sample per call.
                resp = hw.Query("runapifunction mykonos_rxInjectPrbsError");
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos Rx Inject Prbs Error: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Generates a single PRBS error injection to the ObsRx Framer data path.
        *
        * Lane order means lane 0 is the least significant lane in the Framer that is generating the PRBS
        * This function generates a PRBS bit error outside of the pseduo-random PRBS CRC checker. The
        * Framer PRBS stream generator is set for on-the-fly injection and when the bitError bit
        * is set a single bit error is injected in the on-going PRBS stream. The Phy PRBS checker
        * for the current PRBS setting will record 1 sample with errors.
        *
        * \pre A valid polynomial order must have been already selected via call to 
        * PRBS_generator_enable
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void obsRxInjectPrbsError()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_obsRxInjectPrbsError");
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos Obs Rx Inject Prbs Error: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Enables/Disables the Phy PRBS checker within the Framer and when enabled sets
        * the PRBS approved polynomial order
        *
        * Lane order means lane 0 is the least significant lane in the Deframer that is receiving the PRBS
        *
        * \pre This function may be called anytime PRBS is used for the TX or RX JESD204B paths
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param enable Flag: bit enables the PRBS generator [0 = disable, 1 = enable];
        * \param polyOrder Set enum type using list defined for the MYK_PRBS_ORDER enum type
        *
        * \retval MYKONOS_ERR_DEFRM_PRBS_CHK_INVALID PRBS order was invalid
        * \retval MYKONOS_ERR_DEFRM_INVALID_STATE Deframer is in invalid state to conduct enable PRBS
        * \retval MYKONOS_ERR_RADIOSEQ State machine is invalid
        * \retval MYKONOS_ERR_DEFRM_NULL_PARAM Invalid NULL pointer parameter
        */
        public void enableDeframerPrbsChecker(byte lane, MYK_PRBS_ORDER polyOrder, byte enable)
        {
            if (hw.Connected)
            {
                // The field order is lane, then polynomial order, then enable flag, which differs
                // from the framer calls where there is no lane field.
                resp = hw.Query("runapifunction mykonos_enableDeframerPrbsChecker," + lane + "," + (int)polyOrder + "," + enable);
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos Enable Deframer Prbs Checker: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }



        /***********************************************************************************************/

        /**
        * \brief Resets the PRBS checker Rx and ObsRx Deframer counters to zero
        *
        * This function clears the Rx and ObsRx Deframer PRBS approved counters to 0
        *
        * \pre This function may be called anytime PRBS is used for the Rx and ObsRx framer
        *
        * \param device Pointer to Mykonos device data structure containing settings
        *
        * \retval MYKONOS_ERR_DEFRM_NULL_PARAM Invalid NULL pointer parameter
        */
        public void clearDeframerPrbsCounters()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_clearDeframerPrbsCounters");
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos clearDeframerPrbsCounters: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Returns the number of valid PRBS samples detected and records the number of PRBS
        * errors
        *
        * This function records the number of PRBS approved samples in a counter and also
        * records the number of PRBS errors in a different counter. This data can be used for
        * debug when debugging an RF PCB board.
        * Lane order means lane 0 is the least significant lane in the Framer that is generating the PRBS
        *
        * \pre This function may be called anytime PRBS is used for the TX or RX JESD204B paths
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param numSamples Pointer to the variable in which the current number of valid samples will
        * be stored for return to the calling function
        * \param numErrors Pointer to the variable in which the current number of PRBS errors recorded
        * will be stored for return to the calling function
        *
        * \retval MYKONOS_ERR_DEFRM_NULL_PARAM Invalid NULL pointer parameter
        */
        public uint readDeframerPrbsCounters(byte laneSelect)
        {
            if (hw.Connected)
            {
                // The reply is a bare hexadecimal number with no "0x" prefix. Any reply containing
                // "ERROR" is rejected before parsing. Any other non-hex text makes UInt32.Parse
                // throw a FormatException rather than the wrapper's own exception.
                string result = hw.Query("runapifunction mykonos_readDeframerPrbsCounters," + laneSelect);
                if (result.Contains("ERROR"))
                {
                    throw new Exception("Mykonos.readDeframerPrbsCounters() returned error: " + result);
                }
                else
                {
                    // Hex parse: a reply of "1A" returns 26.
                    return UInt32.Parse(result, System.Globalization.NumberStyles.HexNumber);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }
        #endregion
        #region JESD Functions

        /** @addtogroup Jesd204bFunctions
        * @{*/

        /*****************************************************************************************************/
        /** 
        * \brief checks ILAS config data received at Rx deserializer against expected content for both FB A and B.
        *
        * Configure the Rx deserializers' expected ILAS content. Check the configured registers against the
        * digital block according to the JESD204B standard. The JESD204B block must be in state 2, and 3 within
        * 500ms. If JESD204b isn't in state 2 or higher within 500ms, an error is returned. There is no wait for
        * ilasCheck.
        *
        * \pre ::mykonos_setupDeserializer needs to be completed before a call of this function
        * \pre SPI mode is recommended for JESD JTX operations
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param mismatch pointer to a variable that will contain a byte indicate the lane(s) checked
        * against the expected answers in the ILAS data
        *
        */
        public void jesd204bIlasCheck(ref ushort mismatch)
        {
            if (hw.Connected)
            {
                // The mismatch value comes back as hex text, so a reply of "FF" sets mismatch to
                // 255. The ref argument is only written on success; on failure the caller's value
                // is left unchanged.
                string result = hw.Query("runapifunction mykonos_jesd204bIlasCheck");
                if (result.Contains("ERROR"))
                {
                    throw new Exception("Mykonos.jesd204bIlasCheck() returned error: " + result);
                }
                else
                {
                    mismatch = UInt16.Parse(result, System.Globalization.NumberStyles.HexNumber);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }
        #endregion
        #region Firmware and ARM functions

        /** @addtogroup FirmwareArmFunctions
        * @{*/

        /*********************************/
        /** 
        * \brief Initialize the ARM core via the data structure passed by host
        *
        * Initializes the ARM core by writing to the ARM Memory using the arm[] data structure.
        * The device->arm data structure consists of the SPI ARM Memory address and ARM byte
        * data.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Init}
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function should be called after mykonos_initialize(), but this dependency is
        * not enforced by software.
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void initArm()
        {
            if (hw.Connected)
            {
                // Callers are expected to run this after initialization. The wrapper itself does
                // not check the order and passes on whatever the server reports.
                resp = hw.Query("runapifunction mykonos_initArm");
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos ARM initialization: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /**********************************/

        /** 
        * \brief Programs the mykonos arm ram memory with the given .bin file.
        *
        * \note The passed in file must be of .bin format.
        *
        * \param *device pointer to mykonos data structure
        * \param *armFileName pointer to the arm .bin formatted file
        *
        */
        public void loadArm(string fileName)
        {
            // The file is read completely before the connection is checked. A missing file
            // therefore raises the file exception even when there is no hardware connection.
            System.IO.FileStream f = System.IO.File.OpenRead(fileName);
            byte[] armFile = new byte[f.Length];
            long length = f.Length;

            // Convert.ToInt32 throws OverflowException for files larger than int.MaxValue bytes,
            // so images must fit in a single array.
            f.Read(armFile, 0, Convert.ToInt32(f.Length));
            // The stream is closed before any network traffic, so the file is not held open during
            // the potentially long transfer.
            if (f != null)
            {
                f.Close();
                f.Dispose();
            }
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                string cmd = "";
                // This is a substring test, not an extension test: any name containing ".bin"
                // anywhere passes. Note that the file has already been read by this point, even
                // when the name is rejected.
                if (fileName.Contains(".bin"))
                {
                    // Only the byte count goes in the command; the image itself follows as a
                    // separate hex write.
                    cmd = "runapifunction mykonos_loadArmFromBinary," + length.ToString();
                }
                else
                {
                    throw new ArgumentException("Invalid filename: Unsupported ARM file format. Need a .bin file.");
                }

                // Handshake: the server echoes the announced length as ",<length>\n". For a
                // 98304-byte file the reply must be exactly ",98304\n" before any data is sent.
                resp = hw.Query(cmd);
                if (resp != "," + length + "\n")
                {
                    throw new Exception("ERROR during Mykonos ARM file load: " + resp);
                }

                // Write hex byte array
                hw.WriteBinary(armFile);
                // Programming can take far longer than a normal reply, so the receive timeout is
                // raised to 15 s just for the final ack and then restored to the caller's value.
                int timeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = timeout;
                // Only the exact ack counts as success; anything else, including a timeout text,
                // is reported as a programming error.
                if (resp != ack)
                {
                    throw new Exception("Error Programming ARM: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /**********************************/

        /** 
        * \brief Programs the mykonos arm ram memory with the given .bin file in concurrent mode.
        *
        * \note The passed in file must be of .bin format.
        *
        * \param *device pointer to mykonos data structure
        * \param *armFileName pointer to the arm .bin formatted file
        *
        */
        public void loadArmConcurrent(string fileName)
        {
            // This follows the same sequence as loadArm: read the file, check the name, announce
            // the length, wait for the length echo, send the data, then wait up to 15 s for the
            // ack. Only the server function name differs.
            System.IO.FileStream f = System.IO.File.OpenRead(fileName);
            byte[] armFile = new byte[f.Length];
            long length = f.Length;

            f.Read(armFile, 0, Convert.ToInt32(f.Length));
            if (f != null)
            {
                f.Close();
                f.Dispose();
            }
            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                string cmd = "";
                if (fileName.Contains(".bin"))
                {
                    cmd = "runapifunction mykonos_loadArmConcurrent," + length.ToString();
                }
                else
                {
                    throw new ArgumentException("Invalid filename: Unsupported ARM file format. Need a .bin file.");
                }

                resp = hw.Query(cmd);
                // The echoed length must match byte-for-byte, e.g. ",98304\n" for a 98304-byte
                // file.
                if (resp != "," + length + "\n")
                {
                    throw new Exception("ERROR during Mykonos ARM file load: " + resp);
                }

                // Write hex byte array
                hw.WriteBinary(armFile);
                int timeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 15000;
                resp = hw.Read();
                hw.ReceiveTimeout = timeout;
                if (resp != ack)
                {
                    throw new Exception("Error Programming ARM: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /** 
        * \brief verifies the pass/fail verification code that is written by ARM after completion of program
        *
        * Function that verifies that the ARM binary loaded and passed verification after the ARM
        * completed its verification was copied to ARM memory Only need to call
        * this function for debug purpose when loading Arm memory. Not needed when ARM is
        * verified.
        *
        * \pre This function is for debug development only. It is not needed for product use
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public bool verifyArmChecksum()
        {
            if (hw.Connected)
            {
                // This returns true on every path that does not throw, so a failed checksum
                // appears only as an exception, never as false.
                resp = hw.Query("runapifunction mykonos_verifyarmchecksum");
                if (resp != ack)
                {
                    throw new Exception("ERROR with Mykonos ARM checksum: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
            return true;
        }

        /***********************************************************************************************/

        /** 
        * \brief wait and verify the ARM has entered the required state
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_Wait_us}
        * \dep_end
        *
        * \pre This function may be called anytime. However, State change requests should be verified
        * after each state request command to the ARM
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param armState Enum: State to check device to be in [Radio Off[Calibrated[Powered Saving
        * [Calibrating[Error[Unknown]]]]
        * 
        * \retval ERR_MYK_ARM_WAIT_SATE Timed-out waiting for ARM State to synchronize with requested 
        * state.
        */
        public bool checkArmState(byte armState)
        {
            if (hw.Connected)
            {
                // As with verifyArmChecksum, the bool result is always true. A wrong state or a
                // timeout surfaces as an exception.
                resp = hw.Query("runapifunction MYKONOS_checkArmState," + armState);
                if (resp != ack)
                {
                    throw new Exception("ERROR with Mykonos ARM check state: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
            return true;
        }

        /***********************************************************************************************/

        /** 
        * \brief returns the ARM binary image version read from the arm binary image file.
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param majorVer pointer to where the major version is stored e.g. the 1 in 1.2.3
        * \param minorVer pointer to where the minor version is stored e.g. the 2 in 1.2.3
        * \param rcVer pointer to where the release candidate version is stored e.g. the 3 in 1.2.3.
        * \param buildType pointer to where the build type is stored
        *
        * \retval MYKONOS_ERR_ARM_BAD_FILE Invalid revision in binary file
        */
        public void getArmVersion(ref byte majorVer, ref byte minorVer, ref byte rcVer, ref BUILD_TYPE buildType)
        {

            if (hw.Connected)
            {
                // The reply is comma-separated decimal bytes in the order major, minor, rc, build
                // type. "1,2,3,0" gives 1.2.3 with build type 0. A field outside 0 to 255, or
                // non-numeric text, makes byte.Parse throw.
                resp = hw.Query("runapifunction MYKONOS_getArmVersion");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR with Mykonos.getArmVersion(): " + resp);
                }
                else
                {
                    // At least four fields are required here. With fewer, the indexing below
                    // throws ArgumentOutOfRangeException after the earlier ref values have already
                    // been written.
                    List<byte> versions = resp.Split(',').Select(n => byte.Parse(n)).ToList<byte>();
                    majorVer = versions[0];
                    minorVer = versions[1];
                    rcVer = versions[2];
                    // The build type is cast directly from the fourth byte, with no check that the
                    // value is a defined BUILD_TYPE member.
                    buildType = (BUILD_TYPE)versions[3];
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }
        public void getArmVersion(ref byte majorVer, ref byte minorVer, ref byte rcVer)
        {

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getArmVersion");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR with Mykonos.getArmVersion(): " + resp);
                }
                else
                {
                    // This overload needs only three fields and ignores any further ones,
                    // including the build type.
                    List<byte> versions = resp.Split(',').Select(n => byte.Parse(n)).ToList<byte>();
                    majorVer = versions[0];
                    minorVer = versions[1];
                    rcVer = versions[2];
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        public string getArmVersion()
        {
            // The values start at zero but are always overwritten or an exception is thrown, so
            // zeros never reach the returned text.
            byte majorVer = 0;
            byte minorVer = 0;
            byte rcVer = 0;

            getArmVersion(ref majorVer, ref minorVer, ref rcVer);

            // Formats as "major.minor.rc", e.g. "1.2.3".
            return majorVer + "." + minorVer + "." + rcVer;
        }


        /***********************************/

        /**
        *  \brief Writes raw data to the ARM microprocessor, starting at input address. 
        *  Depending on input address, it may result in writing to ARM program space or ARM 
        *  Profile space.
        * 
        * \pre The number of bytes in the array must be at least numBytes, otherwise the call is aborted.
        * 
        * \param address The starting address of the ARM memory location to write to; 
		*                Address might need to be converted to decimal form first. 
		*                Check ARM Memory Map.
        *                      
        * \param numBytes The size of data written.     
        *                                          
        * \param dataBytes Byte array where the user data is stored.  
		*          
        */
        public void writeArmMem(uint address, uint numBytes, byte[] dataBytes)
        {

            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                // numBytes decides how much is sent. An array shorter than numBytes is rejected
                // before anything goes on the wire.
                if (dataBytes.Length < numBytes)
                {
                    throw new ArgumentException("writeArmMem: number of bytes in byte array are less than numBytes parameter.");
                }
                else if (dataBytes.Length > numBytes)
                {
                    // A longer array is cut down to its first numBytes bytes. Array.Resize rebinds
                    // only the local parameter, so the caller's array keeps its length. For
                    // example, a 10-byte array with numBytes 4 sends bytes 0 to 3.
                    System.Array.Resize(ref dataBytes, (int)numBytes);
                }
                int timeout = hw.ReceiveTimeout;
                // The timeout is raised to 30 s before the command because the ack for large
                // writes can be slow. Every return and throw after this point puts the saved value
                // back.
                hw.ReceiveTimeout = 30000;
                // The address is sent in decimal, so 0x20000000 goes out as "536870912".
                string writeInfoStr = address.ToString() + "," + numBytes.ToString();
                string cmd = "runapifunction MYKONOS_writeArmMem," + writeInfoStr;
                resp = hw.Query(cmd);
                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.writeArmMem(): " + resp);
                }

                // The payload follows only after the command reply has been checked for "ERROR".
                // The count sent here must equal the numBytes announced in the command.
                hw.WriteBinary(dataBytes);
                resp = hw.Read();
                if (resp != ack)
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.writeArmMem(): " + resp);
                }
                hw.ReceiveTimeout = timeout;
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************/

        public void writeArmConfig(byte objectId, ushort byteOffset, byte[] data, byte byteCount)
        {

            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                // Same contract as writeArmMem: too few bytes is an error, and extra bytes are
                // trimmed to byteCount. The exception text still names writeArmMem.
                if (data.Length < byteCount)
                {
                    throw new ArgumentException("writeArmMem: number of bytes in byte array are less than numBytes parameter.");
                }
                else if (data.Length > byteCount)
                {
                    System.Array.Resize(ref data, (int)byteCount);
                }
                int timeout = hw.ReceiveTimeout;
                hw.ReceiveTimeout = 30000;
                // Field order is object id, byte offset, byte count, all in decimal, e.g.
                // "3,16,4".
                string writeInfoStr = objectId + "," + byteOffset + "," + byteCount;
                string cmd = "runapifunction MYKONOS_writeArmConfig," + writeInfoStr;
                resp = hw.Query(cmd);
                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.writeArmConfig(): " + resp);
                }

                // Exactly byteCount bytes are sent after the command has been accepted.
                hw.WriteBinary(data);
                resp = hw.Read();
                if (resp != ack)
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.writeArmConfig(): " + resp);
                }
                hw.ReceiveTimeout = timeout;
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************/


        /** 
        * \brief reads raw data to the ARM microprocessor, starting at input address. Depending on 
        * input address, it may result in reading from ARM program space or ARM Profile space. 
        *       
        * \param address The starting address of the ARM memory location to read from; 
        *               Address might need to be converted to decimal form first. See ARM Memory 
        *               Map.
        * \param numBytes the size of data read.
        * \param autoIncrement disabled=0/enabled=1. Auto increment address during SPI
        *               transaction.
        * \param data byte array receiving the data read back.
        *
        * \retval ERR_MYK_ARM_LARGE_COUNT Number of bytes to read is too large.
        */
        public void readArmMem(uint address, int numBytes, byte autoIncrement, ref byte[] data)
        {

            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                // Field order is address, count, auto-increment flag, all in decimal, e.g.
                // "536870912,16,1".
                string writeRead = address.ToString() + "," + numBytes.ToString() + "," + autoIncrement.ToString();
                string cmd = "runapifunction MYKONOS_readArmMem," + writeRead;
                // The saved timeout is restored on every exit below. Note that the command itself
                // runs under the caller's timeout; only the data read gets the 30 s allowance.
                int timeout = hw.ReceiveTimeout;
                resp = hw.Query(cmd);
                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.readArmMem(): " + resp);
                }

                hw.ReceiveTimeout = 30000;
                // data is replaced by the array returned from ReadHex, so the caller does not need
                // to pre-size it.
                data = hw.ReadBinary(numBytes);

                // A trailing ack follows the data. Reading it keeps the stream aligned for the
                // next command, even though the data has already been stored.
                resp = hw.Read();
                if (resp != ack)
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.readArmMem(): " + resp);
                }
                hw.ReceiveTimeout = timeout;
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************/

        public void readArmConfig(byte objectId, ushort byteOffset, ref byte[] data, byte byteCount)
        {

            lock (hw.ExchangeLock)
            if (hw.Connected)
            {
                // Field order is object id, byte offset, byte count, e.g. "3,16,4".
                string writeRead = objectId + "," + byteOffset + "," + byteCount;
                string cmd = "runapifunction MYKONOS_readArmConfig," + writeRead;
                int timeout = hw.ReceiveTimeout;
                resp = hw.Query(cmd);
                if (resp.Contains("ERROR"))
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.readArmConfig(): " + resp);
                }

                hw.ReceiveTimeout = 30000;
                // Reads exactly byteCount bytes into a freshly assigned array, then expects the
                // ack after them.
                data = hw.ReadBinary(byteCount);

                resp = hw.Read();
                if (resp != ack)
                {
                    hw.ReceiveTimeout = timeout;
                    throw new Exception("ERROR in Mykonos.readArmConfig(): " + resp);
                }
                hw.ReceiveTimeout = timeout;
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************/


        /**
        * \brief Write an ARM command through the using the SPI
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime after a valid ARM command object is loaded in ARM memory
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param opcode OpCode to write
        * \param dataBytes Array data to write to ARM command
        * \param numBytes Number of bytes contained in array to write as ARM command payload
        *
        * \retval ERR_MYK_ARM_CMD ARM not ready to receive ARM command
        */
        public void sendArmCommand(byte opcode, byte[] dataBytes, byte numBytes)
        {
            if (hw.Connected)
            {
                int i = 0;
                // Wire format is opcode, count, then each payload byte in decimal. Opcode 5 with
                // bytes {1,2} and numBytes 2 gives "5,2,1,2". With numBytes 0 it gives just "5,0".
                string data = opcode.ToString() + "," + numBytes.ToString();
                if (numBytes > 0)
                {
                    // The separator is added only when payload bytes follow, so a zero-length
                    // command has no trailing comma.
                    data += ",";
                }
                // numBytes larger than the array is rejected. A larger array is allowed, and bytes
                // past numBytes are simply not sent.
                if (numBytes > dataBytes.Length)
                {
                    throw new ArgumentException("sendArmCommand numBytes parameter larger than the size of the provided byte array.");
                }
                for (i = 0; i < numBytes; i++)
                {
                    data += dataBytes[i];
                    // This keeps a comma between bytes but not after the last one.
                    if (i + 1 != numBytes)
                    {
                        data += ",";
                    }
                }
                resp = hw.Query("runapifunction MYKONOS_sendArmCommand," + data);
                if (resp != ack)
                {
                    throw new Exception("ERROR during sendArmCommand: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************/

        /**
        * \brief reads back the ARM command status registers
        *
        * Reads back the ARM command ERROR/STATUS register from the SPI RX command. The command error
        * register is used to determine the error status when the command request was not accepted.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function should be called to read back ARM command status after an ARM commands are written at anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param errorWord pointer to a var to contain the CMDERR register value
        * \param statusWord pointer to a var to contain the CMDSTATUS register value
        *
        * \retval MYKONOS_ERR_ARM_CMDSTATUS_INVALID ARM status word not in expected range (e.g. ARM not in SPI control mode)
        */
        public void readArmCmdStatus(ref ushort errorWord, ref ushort statusWord)
        {
            if (hw.Connected)
            {
                // The reply holds two hex words, the error word first and then the status word.
                // "0,1A" gives error 0 and status 26. With fewer than two fields, the indexing
                // throws.
                resp = hw.Query("runapifunction MYKONOS_readArmCmdStatus");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("Error in readArmCmdStatus(): " + resp);
                }
                else
                {
                    List<ushort> cmdStatus = resp.Split(',').Select(n => ushort.Parse(n, System.Globalization.NumberStyles.HexNumber)).ToList<ushort>();
                    errorWord = cmdStatus[0];
                    statusWord = cmdStatus[1];
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************/

        /**
        * \brief Waits for the ARM to finish the command with the given opcode and returns
        * its command status byte.
        *
        * \param opcode OpCode of the ARM command to wait for
        * \param timeOut_ms Time in milliseconds to wait for the command to complete
        * \param statusByte Receives the command status byte returned by the ARM
        */
        public void waitArmCmdStatus(byte opcode, uint timeOut_ms, ref byte statusByte)
        {
            if (hw.Connected)
            {
                // The saved timeout is put back both on success and in the catch block, so a
                // failed wait does not leave the long timeout in place.
                int system_timeout = hw.ReceiveTimeout;
                try
                {
                    string data = opcode.ToString() + "," + timeOut_ms.ToString();
                    // The socket must outlast the device-side wait. A 2000 ms wait gets a 7000 ms
                    // receive timeout. The int cast limits timeOut_ms to roughly int.MaxValue
                    // minus 5000.
                    hw.ReceiveTimeout = (int)timeOut_ms + 5000; //add a few extra seconds to normal timeout
                    resp = hw.Query("runapifunction MYKONOS_waitArmCmdStatus," + data);
                    hw.ReceiveTimeout = system_timeout;
                    if (resp.Contains("ERROR"))
                    {
                        throw new Exception("ERROR: waitArmCmdStatus failed: " + resp);
                    }

                    // The status byte arrives as hex, so "0A" gives 10.
                    statusByte = Byte.Parse(resp, System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    hw.ReceiveTimeout = system_timeout;
                    throw new Exception("Error during Mykonos.waitArmCmdStatus()");
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************/

        #endregion
        #region Filter Functions

        /** @addtogroup FilterFunctions
        * @{*/

        /***********************************/

        /**
        * \brief Loads the FIR filter coefficients from the given file and programs them into
        * the selected FIR of the digital data path.
        *
        * \param fir FIR filter to program (Tx, Rx or ObsRx)
        * \param filename path of the file holding the filter settings
        */
        public void programFir(FIR fir, string filename)
        {
            if (hw.Connected)
            {
                // TX is only a starting value; the switch below always assigns the value that is
                // used.
                FILTERNAME filter = FILTERNAME.TX;
                switch (fir)
                {
                    case FIR.TX1_FIR: filter = FILTERNAME.TX; break;
                    case FIR.TX2_FIR: filter = FILTERNAME.TX; break;
                    case FIR.TX1TX2_FIR: filter = FILTERNAME.TX; break;
                    case FIR.RX1_FIR: filter = FILTERNAME.RX; break;
                    case FIR.RX2_FIR: filter = FILTERNAME.RX; break;
                    case FIR.RX1RX2_FIR: filter = FILTERNAME.RX; break;
                    // Observation channel A maps to ORX, while channel B maps to SNIFFER rather
                    // than a second ORX entry.
                    case FIR.OBSRX_A_FIR: filter = FILTERNAME.ORX; break;
                    case FIR.OBSRX_B_FIR: filter = FILTERNAME.SNIFFER; break;
                    // Values not listed here map to INVALID but are still passed on, so no
                    // exception is raised at this point.
                    default: filter = FILTERNAME.INVALID; break;
                }

                // This step runs before the program command. The server is then told which FIR to
                // program by its numeric enum value.
                init_firfilters(1, filter, filename);

                // The FIR is sent by its unsigned numeric value, not by the mapped FILTERNAME.
                resp = hw.Query("runapifunction MYKONOS_programFir," + (uint)fir);
                if (resp != ack)
                {
                    throw new Exception("ERROR during program FIR: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }


        /***********************************/

        /**
        * \brief Reads back the gain, number of taps and coefficients programmed into the filter
        *
        * If the number of taps is 0, this indicates the filter was not programmed (e.g. good for detecting defaults)
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime
        *
        * \param fir Select which filter to read back
        * \param gain Receives the filter gain
        * \param taps Receives the number of taps programmed into the filter
        * \param coefs Receives the filter coefficients
        */
        public void readFir(FIR fir, ref int gain, ref byte taps, ref short[] coefs)
        {

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_readFir," + (uint)fir);
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during reading FIR: " + resp);
                }
                else
                {
                    // The reply is decimal text laid out as gain, tap count, then one signed
                    // coefficient per tap, e.g. "-6,3,10,-20,10". Fewer fields than the tap count
                    // makes the indexing throw.
                    string[] data = resp.Split(',');
                    gain = Int32.Parse(data[0]);
                    taps = byte.Parse(data[1]);
                    // The caller must allocate coefs with at least taps elements; otherwise an
                    // IndexOutOfRangeException is thrown partway through. A taps value of 0 leaves
                    // coefs untouched.
                    for (byte i = 0; i < taps; i++)
                    {
                        coefs[i] = Int16.Parse(data[2 + i]);
                    }
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }

        }

        #endregion
        #region Gain Functions

        /** @addtogroup GainFunctions
        * @{*/


        /************************************************************************************************************/

        /** 
        * \brief Programs the RX gain table given a properly formated CSV file.
        *
        * Debug use only. Loads speacialized rx gain tables. 
        *
        * \pre This function should be called during initialization. Call after mykonos_initialize, before mykonos_initArm.
        *
        * \param *csvFilename pointer to the csv file containing the gain table.
        * \param rxGainTableName pick the active gain table, which should be programmed by feeding 'RX1', 'RX2' or 'ORX'
        *
        * \retval MYKONOS_ERR_TABLE_LENGTH_INVALID Arm gain table length is zero.
        * \retval MYKONOS_ERR_GAIN_TABLE_INVALID Invalid gain table name input (0, 1/RX1, 2/RX2, 3/ORX)
        */
        public void programRxGainTable(string gainTableCsvFileName, RXGAIN_TABLE rxGainTableName)
        {
            if (hw.Connected)
            {
                int count = 0;
                // Each line becomes one 4-byte gain table row. The file is split only on '\n', and
                // every comma field must parse as a decimal byte from 0 to 255, or byte.Parse
                // throws.
                string[] lines = System.IO.File.ReadAllText(gainTableCsvFileName).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                count = lines.Length;

                // The buffer is sized from the line count, so 3 lines give 12 bytes, whether or
                // not every line supplies four values.
                byte[] buf = new byte[count * 4];
                for (int i = 0; i < count; i++)
                {
                    byte[] parsed = lines[i].Split(',').Select(n => byte.Parse(n)).ToArray();
                    // Lines with fewer than four values leave their 4-byte slot as zeros. Values
                    // beyond the fourth are ignored.
                    if (parsed.Length >= 4)
                    {
                        buf[i * 4] = parsed[0];
                        buf[i * 4 + 1] = parsed[1];
                        buf[i * 4 + 2] = parsed[2];
                        buf[i * 4 + 3] = parsed[3];
                    }
                }
                StringBuilder sb = new StringBuilder();
                foreach (byte val in buf)
                {
                    // Every byte is prefixed with a comma, so the payload joins directly onto the
                    // header: {10,0,0,0} gives ",10,0,0,0".
                    sb.AppendFormat(",{0}", val);
                }
                // The header is the byte count, then the table id as an int, then the data, e.g.
                // "...,8,1,10,0,0,0,11,0,0,0" for two rows.
                string cmdStr = "runapifunction MYKONOS_programRxGainTable," + (count * 4) + "," + (int)rxGainTableName + sb.ToString();
                // The whole command, including the header, must stay within 1000 characters. At
                // several characters per byte, this allows only a small table before the call
                // fails without sending anything.
                if (cmdStr.Length > 1000)
                {
                    throw new Exception("Error loading Mykonos Rx gain table, gain table to big for TCPIP server to handle.");
                }
                resp = hw.Query(cmdStr);
                if (resp != ack)
                {
                    throw new Exception("ERROR Loading Mykonos Gain Table: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }

        }


        /**
        * @}         // end of GainFunctions
        * @addtogroup init
        * @{*/


        /***********************************************************************************************/

        /**
        * \brief Writes only the profileCfg structure within the device->arm structure.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep_end
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void writeArmProfile()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_writeArmProfile");
                if (resp != ack)
                {
                    throw new Exception("ERROR during init Clear profiles: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }
        #endregion

        /**
        * @}         // end of init
        * @addtogroup init
        * @{*/



        /***********************************************************************************************/

        /**
        * \brief Clears the JESD204 and DUC/DDC Phases/profiles and initial Calibration error fields
        *  of the device data structure
        *
        * This function clears the profile data within the device data structure filled from processing 
        * the profile file created in the evaluation SW.
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void init_clearProfiles()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction init_clearProfiles");
                if (resp != ack)
                {
                    throw new Exception("ERROR during init Clear profiles: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Configures the device data structure with the division ratios of the VCOs
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param deviceClock_kHz Master Device Clock
        * \param clkPllVcoFrequency_kHz The VCO ouput of the main PLL.
        * \param clkPllVcoDiv Divider value which divides the clkPllVcoFreq to the value 
        * selected.
        * \param clkPllHsDiv High speed divider value of the clock PLL.
        *
        *
        * \retval MYKONOS_CLOCK_OUT_OF_BOUNDS Invalid clock parameter
        * \retval MYKONOS_ERR_CALC_VCO_INVALID_CLKPLL_VALUE CLKPLL_VCO_DIV was not in range (0<=CLKPLL_VCO_DIV<=3)
        * \retval MYKONOS_ERR_CALC_VCO_OUT_OF_RANGE PLL VCO frequency is not in valid range
        */
        public void init_clocks(uint deviceClock_kHz, uint clkPllVcoFrequency_kHz, VCODIV clkPllVcoDiv, byte clkPllHsDiv)
        {
            if (hw.Connected)
            {
                // For an int-based enum, GetHashCode yields its numeric value, so the divider is
                // sent as a number. The fields are in the order device clock, VCO frequency,
                // divider, HS divider, all in decimal.
                string clocks = deviceClock_kHz.ToString() + "," + clkPllVcoFrequency_kHz.ToString() + "," + clkPllVcoDiv.GetHashCode().ToString() + "," + clkPllHsDiv.ToString();
                resp = hw.Query("runapifunction MYKONOS_init_clocks," + clocks);
                if (resp != ack)
                {
                    throw new Exception("ERROR during init Clocks: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }
        #region Init-Cal Functions

        /** @addtogroup InitCalFunctions
        * @{*/

        /*************************************************************************************************************/

        /**
        * \brief Configures the device to run the initialization calibrations as passed in by calMask
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep{device->spiSettings, HAL_Wait_us}
        * \dep_end
        *
        * \pre This function could be called anytime after initial initialization.
        *
        * The device will also return a valid error mask from mykonos_waitInitCals.
        * This function can be called again to rerun calibrations.
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param calMask This unsigned integer will be used to create a calibration mask byte to be 
        * sent to the ARM based on the enum :: CALIBRATIONS.
        */
        public void runInitCals(uint calMask)
        {
            if (hw.Connected)
            {
                // The mask goes out as uppercase hex with no prefix, so 0x1F is sent as "1F". This
                // differs from the tracking-cal calls, which send decimal.
                string calmask = calMask.ToString("X");
                resp = hw.Query("runapifunction MYKONOS_runInitCals," + calmask);
                if (resp != ack)
                {
                    throw new Exception("ERROR during run_Init_Cals: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*************************************************************************************************************/

        /**
        * \brief Waits for the initialization calibrations to complete and returns the error
        * flag and error code.
        *
        * Calling this function will block the system and poll the status of the initialization 
        * routines for a given timeout passed in.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep{device->spiSettings, HAL_Wait_us}
        * \dep_end
        *
        * \pre This function could be called after mykonos_runInitCals.
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param timeoutMs This value passsed is in milliseconds and is the timeout in which the 
        * function will query the ARM for cal status waiting for  completion.
        * \param errorFlag Pointer to the value showing the different possible cal faults during 
        * the calibration procedure to the higher layer
        * \param errorCode Pointer to the value showing the output from the cal
        * error
        *
        * \retval MYKONOS_ERR_ARM_INIT_STATUS_TIMEOUT Timed-out waiting for ARM Calibration to return a valid response
        * \retval MYKONOS_ERR_ARM_INIT_STATUS_UNKNOWN Read an invalid ARM Extended buffer status
        * \retval MYKONOS_ERR_ARM_INIT_ERROR Encountered an error while running initialization - See MYKONOS_initCalStatus_t
        */
        public void waitInitCals(uint timeoutMs, ref byte errorFlag, ref byte errorCode)
        {
            if (hw.Connected)
            {
                string timeout = timeoutMs.ToString();
                int system_timeout = hw.ReceiveTimeout;

                // The receive timeout must exceed the device-side wait. A 10000 ms wait gets 11000
                // ms. The int cast limits timeoutMs to roughly int.MaxValue minus 1000.
                hw.ReceiveTimeout = (int)timeoutMs + 1000; //add a second to allow for communications delays
                resp = hw.Query("runapifunction MYKONOS_waitInitCals," + timeout);
                // Restored straight after the query. If Query itself throws, the longer timeout
                // stays in place.
                hw.ReceiveTimeout = system_timeout;

                if (resp.Contains("ERROR"))
                {
                    // On an error reply, the flag and code are still parsed from the first two
                    // fields when present. The caller's ref values are updated before the
                    // exception is thrown. Fields that are not hex make byte.Parse throw instead.
                    string[] errSplit = resp.Split(',');
                    if (errSplit.Length >= 2)
                    {
                        errorFlag = byte.Parse(errSplit[0], System.Globalization.NumberStyles.HexNumber);
                        errorCode = byte.Parse(errSplit[1], System.Globalization.NumberStyles.HexNumber);
                    }
                    throw new Exception("Error during waitInitCals: " + resp);
                }

                // On success the reply must be "flag,code" in hex, e.g. "0,0". Anything with fewer
                // fields is treated as unexpected.
                string[] split = resp.Split(',');
                if (split.Length >= 2)
                {
                    errorFlag = byte.Parse(split[0], System.Globalization.NumberStyles.HexNumber);
                    errorCode = byte.Parse(split[1], System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    throw new Exception("ERROR: Mykonos.waitInitCals had unexpected response: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*************************************************************************************************************/

        /**
        * \brief Exit any currently running calibration.  Passes back currently run cals.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep{device->spiSettings, HAL_Wait_us}
        * \dep_end
        *
        * \pre This function could be called after mykonos_runInitCals if RF cals have been
        * initiated
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param calsCompleted the bit mask of cals that were completed
        * prior to the calibration run being terminated
        */
        public void abortInitCals(uint timeoutMs, ref uint calsCompleted)
        {
            if (hw.Connected)
            {
                // The timeoutMs parameter does not go into the command, so the server's own wait
                // applies here.
                resp = hw.Query("runapifunction MYKONOS_abortInitCals");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.abortInitCals: " + resp);
                }
                // The completed-cal mask comes back as hex, so "3F" gives 63.
                calsCompleted = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*************************************************************************************************************/

        /**
        * \brief Returns the status of the ARM intialization calibrations from the last time it
        * ran.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to the device data structure containing instance data for Mykonos device
        * \param initCalStatus Pinter to the output structure containing the initialization calibration status, error word and status word
        * \retval MYKONOS_ERR_ARM_CMD ARM command not ready to receive new ARM command
        * \retval MYKONOS_ERR_ARM_NULL_PARAM Invalid NULL parameter
        */
        public void getInitCalStatus(out MykInitCalStatus initCalStatus)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getInitCalStatus");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.getInitCalStatus: " + resp);
                }
                // The reply is five decimal fields in a fixed order: lifetime, last run, minimum,
                // error cal, error code. Extra fields are ignored. With fewer than five,
                // InvalidDataException is thrown and initCalStatus is left unassigned.
                string[] split = resp.Split(',');
                if (split.Length >= 5)
                {
                    initCalStatus = new MykInitCalStatus();
                    // These fields are decimal, unlike the hex values in waitInitCals, so "63"
                    // means 63, not 99.
                    initCalStatus.CalsDoneLifeTime = UInt32.Parse(split[0]);
                    initCalStatus.CalsDoneLastRun = UInt32.Parse(split[1]);
                    initCalStatus.CalsMinimum = UInt32.Parse(split[2]);
                    initCalStatus.InitErrCal = Byte.Parse(split[3]);
                    initCalStatus.InitErrCode = Byte.Parse(split[4]);
                }
                else
                {
                    throw new System.IO.InvalidDataException("Error parsing returned InitCalStatus information");
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }
        #endregion
        #region Miscellaneous Functions

        /** @addtogroup MiscFunctions
        * @{*/

        /*********************************/
        /** 
        * \brief Clears the Pin settings in ARM memory then sets up ARM side GPIO Pin Control
        *
        * \pre This function may be called anytime
        * \pre Valid ARM GPIO Map is loaded in the device settings structure
        *
        * \param device Pointer to int device data structure containing settings
        */
        public void setArmGpioPins()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setArmGpioPins");
                // This and the following radio calls treat any reply not containing "ERROR" as
                // success, rather than requiring the exact ack.
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.setArmGpioPins: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*********************************/

        /**
        * \brief This function sets the radio control pin mode from the device settings
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to int device data structure containing settings
        */
        public void setRadioControlPinMode()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_setRadioControlPinMode");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.setRadioControlPinMode: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*********************************/
        /**
        * \brief Instructs the ARM to move the radio to the radio on state.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void radioOn()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_radioOn");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.radioOn: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*********************************/

        /**
        * \brief Instructs the ARM to move the radio to the radio off state.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void radioOff()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_radioOff");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.radioOff: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*********************************/

        /**
        * \brief Returns the state of radio transaction
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param radioStatus Pointer to a variable for radio status which is generated within this function.
        */
        public void getRadioState(ref uint radioStatus)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getRadioState");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.getRadioState: " + resp);
                }
                // The radio state arrives as hex, so "3" gives 3 and "1F" gives 31.
                radioStatus = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*********************************/

        /**
        * \brief Enables or disables the Mykonos JESD204B Multi-chip sync function
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param enableMcs Switch setting to either enable or disable McsSync (FALSE = 0)
        * \param mcsStatus Receives the returned MCS status.
        */
        public void enableMultichipSync(byte enableMcs, ref byte mcsStatus)
        {
            if (hw.Connected)
            {
                // The flag is sent in uppercase hex. For 0 and 1 this is the same as decimal, but
                // 10 would go out as "A".
                string enable = enableMcs.ToString("X");
                resp = hw.Query("runapifunction MYKONOS_enableMultichipSync," + enable);
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during Mykonos.enableMultichipSync: " + resp);
                }
                // The MCS status comes back as hex.
                mcsStatus = Byte.Parse(resp, System.Globalization.NumberStyles.HexNumber);
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*********************************/
        #endregion
        /** @addtogroup AgcFunctions
        * @{*/

        /*********************************/

        /**
        * \brief Sets up the Rx AGC from the settings in the device data structure.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void setupRxAgc()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_setupRxAgc");
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos Rx AGC initialization: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Resets all Rx AGC settings back to default values
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void resetRxAgc()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_resetRxAgc");
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos Rx AGC reset: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /**
        * \brief Sets the Rx gain control mode
        *
        * \pre This function may only be called after mykonos_setupRxAgc.
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param rxGainMode Gain control mode to set
        */
        public void setRxGainControlMode(GAINMODE rxGainMode)
        {
            if (hw.Connected)
            {
                // The gain mode goes out by its numeric enum value. Per the header, setupRxAgc
                // must have run first; the wrapper does not check this.
                resp = hw.Query("runapifunction mykonos_setRxGainControlMode," + (uint)rxGainMode);
                if (resp != ack)
                {
                    throw new Exception("ERROR during setting of Mykonos Rx gain control mode: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /*********************************/
        /** 
        * \brief Sets up the ObsRx AGC from the settings in the device data structure.
        *
        * \param device Pointer to Mykonos device data structure containing settings
        */
        public void setupObsRxAgc()
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction mykonos_setupObsRxAgc");
                if (resp != ack)
                {
                    throw new Exception("ERROR during Mykonos ObsRx AGC initialization: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/
        /** 
        * \brief Sets the ObsRx gain control mode
        *
        * \pre This function may only be called after mykonos_setupObsRxAgc
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param obsRxGainMode Gain control mode to set
        */
        public void setObsRxGainControlMode(GAINMODE obsRxGainMode)
        {
            if (hw.Connected)
            {
                // Sent by numeric value. Per the header, setupObsRxAgc must have run first.
                resp = hw.Query("runapifunction mykonos_setObsRxGainControlMode," + (uint)obsRxGainMode);
                if (resp != ack)
                {
                    throw new Exception("ERROR during setting of Mykonos ObsRx gain control mode: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/
        /** 
        * \brief Enables tracking calibrations based on the trackingCalEnableMask.
        *
        * Calling this function disables the current active tracking cal mask and enables
        * only the ones passed in.
        *
        * \pre This function requires mykonos_initArm to be called
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param trackingCalEnableMask Bit mask of all the tracking calibrations to enable
        *
        * \retval MYKONOS_ERR_ARM_CMD_TIMEOUT Timed-out waiting for ARM to accept command
        * \retval MYKONOS_ERR_ARM_CMDSTATUS_INVALID ARM status word not in expected range  (e.g.  ARM not in SPI control mode)
        * \retval MYKONOS_ERR_ARM_CMD ARM not ready to receive ARM command
        * \retval MYKONOS_ERR_ARM_CMD_STATUS ARM command status returned unexpected response
        * \retval MYKONOS_ERR_ARM_CMD_STATUS_TIMEOUT  Timed-out waiting for ARM  to return an ARM command status
        */
        public void enableTrackingCals(uint trackingCalEnableMask)
        {
            if (hw.Connected)
            {
                // The mask is sent in decimal, e.g. 0x13 goes out as "19". Per the header, this
                // replaces the active tracking-cal set rather than adding to it.
                resp = hw.Query("runapifunction MYKONOS_enableTrackingCals," + trackingCalEnableMask.ToString());
                if (resp != ack)
                {
                    throw new Exception("ERROR during setting of enableTrackingCals(): " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /** 
        * \brief Returns the mask of the enabled tracking calibrations
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param enableCalMask Receives the enabled tracking calibrations mask
        */
        public void getEnabledTrackingCals(ref uint enableCalMask)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getEnabledTrackingCals");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("Error in getEnabledTrackingCals(): " + resp);
                }
                else
                {
                    // The mask is parsed as decimal, unlike the hex masks used by the init-cal
                    // calls, so "19" means 0x13.
                    enableCalMask = UInt32.Parse(resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/
        /* 
        * \brief Returns the mask of the pending tracking calibrations.
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param pendingCalMask Receives the pending tracking calibrations mask
        */
        public void getPendingTrackingCals(ref uint pendingCalMask)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getPendingTrackingCals");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("Error in getPendingTrackingCals(): " + resp);
                }
                else
                {
                    // Decimal, as in getEnabledTrackingCals.
                    pendingCalMask = UInt32.Parse(resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /** 
        * \brief Sets the state of all tracking calibrations from the given mask.
        *
        * \pre This function may be called at anytime.
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param trackingCalMask a uint which holds the mask of which cals to enable
        * 
        * \retval MYKONOS_ERR_ARM_CMD_TIMEOUT Timed-out waiting for ARM to accept command
        * \retval MYKONOS_ERR_ARM_CMDSTATUS_INVALID ARM status word not in expected range (e.g. ARM not in SPI control mode)
        * \retval MYKONOS_ERR_ARM_CMD ARM not ready to receive ARM command
        * \retval MYKONOS_ERR_ARM_CMD_STATUS ARM command status returned unexpected response
        * \retval MYKONOS_ERR_ARM_CMD_STATUS_TIMEOUT Timed-out waiting for ARM to return an ARM command status
        */
        public void setAllTrackCalState(uint trackingCalMask)
        {
            if (hw.Connected)
            {
                // Decimal mask, the same encoding as enableTrackingCals.
                resp = hw.Query("runapifunction MYKONOS_setAllTrackCalState," + trackingCalMask.ToString());
                if (resp != ack)
                {
                    throw new Exception("ERROR during setting of MYKONOS_setAllTrackCalState: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }
        }

        /***********************************************************************************************/

        /** 
        * \brief Returns the state of all the tracking calibrations.
        *
        * \pre This function may be called anytime
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param trackState Receives the tracking calibration state read from the device
        */
        public void getAllTrackCalState(ref uint trackState)
        {
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction MYKONOS_getAllTrackCalState,");
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during MYKONOS_getAllTrackCalState: " + resp);
                }
                else
                {
                    // Parsed as decimal. Hex text with letters makes UInt32.Parse throw a
                    // FormatException.
                    trackState = UInt32.Parse(resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }

        }

        /***********************************************************************************************/

        /** 
        * \brief Enables or disables the given tracking calibrations.
        *
        * \pre This function may be called at anytime.
        *
        * \dep_begin
        * \dep{device->spiSettings, HAL_SPI_Read}
        * \dep{device->spiSettings, HAL_SPI_Write}
        * \dep_end
        *
        * \param device Pointer to Mykonos device data structure containing settings
        * \param trackingCal Mask of Tracking Calibrations
        * \param state 0 = disable, 1 = enable
        */
        public void setTrackingCalState(uint trackingCal, byte state)
        {
            if (hw.Connected)
            {
                // The command is the mask then the state, both in decimal, e.g. "19,1" enables
                // cals 0x13. Success is any reply without "ERROR".
                resp = hw.Query("runapifunction MYKONOS_setTrackingCalState," + trackingCal + "," + state);
                if (resp.Contains("ERROR"))
                {
                    throw new Exception("ERROR during MYKONOS_setTrackingCalState: " + resp);
                }
            }
            else { throw new InvalidOperationException("No Hardware Connection"); }

        }
    }
    /**@} // end of SampleAppsApiWrappers*/
}
