using System;
using System.Globalization;
using System.Linq;
using static DorreRex.LanlaNex;

namespace DorreRex
{
  /// <summary>
  ///   This class acts as a C# Wrapper for a Talise object for interacting with the Command
  ///   Server running on some sort of RALDAREN Hardware or test stand.  It is very similar to
  ///   the C API, but implemented here as a class with accessors and mutators instead of the
  ///   default constructor being use, simply calling the Mykonos C API directly will work
  ///   but that isn't exactly Object Oriented.
  /// </summary>
  public sealed partial class Talise
  {
    /// <summary>
    ///   C wrapper function to read the ARM Command Status/Error registers
    /// </summary>
    /// <param name="errorWord"> Pass by reference value that is the Error Word from the Command Status Register</param>
    /// <param name="statusWord"> Pass by reference value that is the Status Word from the Command Status Register</param>
    public void ReadArmCmdStatus(ref ushort errorWord, ref ushort statusWord)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.ReadArmCmdStatus");
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }

      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_readArmCmdStatus");
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "Error in TALISE_readArmCmdStatus(): " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // The reply is two comma-separated hex words, error word first then status word; fewer
        // than two fields makes the indexing below throw.
        var tmpList = resp.Split(',').Select(n => ushort.Parse(n, NumberStyles.HexNumber)).ToList();
        errorWord = tmpList[0];
        statusWord = tmpList[1];
      }
      else
        throw new InvalidOperationException("No Hardware Connection");
    }

    /// <summary>
    ///   C wrapper function to read ARM Error/Status word
    /// </summary>
    /// <param name="opCode"> Error Flag register lower 4 bits of returned Error/Status word</param>
    /// <param name="statusByte"> Pass by reference, value returned from the Command Status register</param>
    /// <p>Note that if an error occurred in the command processing (i.e. the UPPER 4 bits are not all 0)
    /// the function will return TALACT_ERROR indicating that to get the specific error, the error registers
    /// will need to be read manually</p>
    public void ReadArmCmdStatByte(byte opCode, ref byte statusByte)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.ReadArmCmdStatByte", opCode);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_readArmCmdStatByte," + opCode.ToString());
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "Error in TALISE_readArmCmdStatByte(): " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // The status byte comes back as hex text, so a reply of "1A" gives 26.
        statusByte = byte.Parse(resp, NumberStyles.HexNumber);
      }
      else
        throw new InvalidOperationException("No Hardware Connection");
    }

    /// <summary>
    ///   C wrapper function to wait until the ARM Error/Status word for a command changes
    /// </summary>
    /// <param name="opCode"> Opcode for the ARM command later being checked</param>
    /// <param name="statusByte"> Pass by reference parameter that contains the command status check result</param>
    /// <param name="timeOut_ms">
    ///   Timeout in milliseconds if the value in readCmdStatus() is set and doesn't change before
    ///   reaching the timeout error will trigger
    /// </param>
    /// <param name="waitInterval_us">
    ///   Time in micro seconds, delay, to wail between read check of readCmdStatus() until it is
    ///   set or timeout is reached
    /// </param>
    /// <remarks>
    ///   This function causes blocking in the software and is not recommended for use in most
    ///   applications. It is recommended this function only be used during development and not in
    ///   production code.  The interval-2 timer will not start until the first time the error/status byte
    ///   is checked, so the first check is not on a strict interval.
    /// </remarks>
    public void WaitArmCmdStatus(byte opCode, ref byte statusByte, uint timeOut_ms, uint waitInterval_us)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.WaitArmCmdStatus", opCode, timeOut_ms, waitInterval_us);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        var original = hw.ReceiveTimeout;
        // Server-side wait plus a 5000 ms margin, so the socket read does not time out before the
        // server's own timeout reports back. For example, timeOut_ms 2000 gives a receive timeout
        // of 7000 ms.
        hw.ReceiveTimeout = (int) timeOut_ms + 5000; //override the timeout to a minimum 5s buffer
        var cmd = opCode + "," + timeOut_ms + "," + waitInterval_us;
        resp = hw.Query("runapifunction TALISE_waitArmCmdStatus," + cmd);
        if (resp.Contains("ERROR"))
        {
          // The original receive timeout is put back on the error path too, before any parsing
          // that could throw, so one failed wait does not leave the longer timeout on later
          // queries.
          hw.ReceiveTimeout = original;
          var respSplit = resp.Split(',');
          // On error the first comma-separated field is still the status byte, parsed as decimal
          // here, unlike the hex parse in ReadArmCmdStatByte.
          statusByte = byte.Parse(respSplit[0]);
          var exceptionMessage = "ERROR: TALISE_waitArmCmdStatus() failed: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // The original timeout is put back on the success path too; it is not put back if Query
        // itself throws.
        hw.ReceiveTimeout = original;
        statusByte = byte.Parse(resp);
      }
      else
        throw new InvalidOperationException("No Hardware Connection");
    }

    /// <summary>
    ///   This function sends ARM commands to the device. This function starts by checking that the device
    ///   opcode and data are within range. A command packet is assembled then sent to the ARM command
    ///   mailbox registers. The LOAD_CMD register is then toggled high and low and the SPI status word
    ///   is checked after each read/write to the command registers
    /// </summary>
    /// <param name="opcode">OpCode of command to be sent to the ARM processor</param>
    /// <param name="dataBytes">Pointer to array of bytes for ARM command data field</param>
    /// <param name="numBytes">Number of bytes in dataByte</param>
    /// <remarks>
    ///   Any bytes that are to be transmitted, but not contain useful data to the command should be
    ///   set to 0xFF. This write command should be followed by a poll to the command status byte to make
    ///   sure the residue status from another command is not returned. See Also:
    ///   <see cref="WaitArmCmdStatus">WaitArmCmdStatus</see>
    /// </remarks>
    public void SendArmCommand(byte opcode, byte[] dataBytes, byte numBytes)
    {
      // The argument string is built before the script check, so recorded and executed calls carry
      // the same opcode, count and data list.
      int ii = 0;
      // Format is "opcode,numBytes[,b0,b1,...]"; with numBytes 0 there is no trailing comma, and
      // an opcode of 0x0A with bytes {1,2} gives "10,2,1,2".
      var dataArg = opcode + "," + numBytes;
      if (numBytes > 0)
      {
        dataArg += ",";
      }

      // The bounds check runs before any logging or query, so a short array is rejected even in
      // RecordOnly mode. Only the first numBytes entries are sent; extra array bytes are ignored.
      if (numBytes > dataBytes.Length)
      {
        throw new ArgumentException(
          "Talise.SendArmCommand numBytes parameter larger than the size of the provided byte array");
      }

      for (ii = 0; ii < numBytes; ii++)
      {
        // Bytes are written in decimal, with a comma between entries but not after the last one.
        dataArg = dataArg + dataBytes[ii];
        if ((ii + 1) != numBytes)
        {
          dataArg += ",";
        }
      }
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        // The whole assembled argument string is logged as one value, not as separate opcode and
        // data arguments.
        Logging.LogApi("Link.Talise.SendArmCommand", dataArg);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }

      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_sendArmCommand," + dataArg);
        if (resp.Contains("ERROR"))
        {
          var message = "Talise.SendArmCommand ERROR: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(message);
          throw new InvalidRespException(message);
        }
      }
      else
        throw new InvalidOperationException("No Hardware Connection");

    }

    /// <summary>
    ///   This function reads the 7 bytes of configuration information associated with the ARM code
    /// </summary>
    /// <param name="talArmVersionInfo">The struct that will hold all of the various versions of the ARM</param>
    public void GetArmVersion(ref TaliseArmVersionInfo talArmVersionInfo)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetArmVersion");
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          // SwTest is a one-shot value passed to the next server call. Every path below clears it,
          // including the RecordOnly return, so it never carries over into a later call.
          SwTest = 0;
          return;
        }
      }

      if (hw.Connected)
      {
        // SwTest is sent as the last argument and cleared right after the query, before the reply
        // is checked, so an error reply still uses up the value.
        resp = hw.Query("runapifunction TALISE_getArmVersion," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR with TALISE_getArmVersion(): " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }

      // Parsing happens outside the connected branch. It is reached only after a successful query,
      // because every other path has already returned or thrown.
      talArmVersionInfo.FromString(resp);
    }

    /// <summary>
    /// Gets the string representation of the arm version by calling its own function to GetArmVersion(info) then calling ToString.
    /// </summary>
    /// <returns></returns>
    public string GetArmVersion()
    {
      // This builds a fresh struct for the ref overload to fill. In RecordOnly mode it is left
      // unfilled and its default ToString result is returned.
      var info = new TaliseArmVersionInfo();

      GetArmVersion(ref info);

      return info.ToString();
    }

    /// <summary>
    ///   This function verifies the checksum of the binary when it was last loaded into the
    ///   ARM memory.  The ARM calculates a CRC of the binary as it's loaded into the ARM's
    ///   program memory and then the crc is compared with a value embedded into the binary
    ///   file. This function only work after the init calibrations have run.
    /// </summary>
    /// <returns>True if checksum CRC check are match, false if they do not</returns>
    public bool VerifyArmChecksum()
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.VerifyArmChecksum");
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          // In RecordOnly mode nothing is checked and true is returned, so callers cannot tell a
          // recorded call from a passing checksum.
          return true;
        }
      }

      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_verifyArmChecksum");
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR: TALISE_verifyArmChecksum: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // Any reply without "ERROR" counts as a match; the reply text itself is not examined.
        return true;
      }
      
      throw new InvalidOperationException("No Hardware Connection");

    }

    /// <summary>
    ///   This function will configure the pfir, and call the ARM binary with the select init calibration mask
    /// </summary>
    /// <param name="calMask">
    ///   32-Bit mask corresponding to the calibrations to run. Combination Macros
    ///    <para>
    ///   <see cref="TalInitCalMask.CAL_MASK_ALL_CALS">CAL_MASK_ALL_CALS</see>
    /// </para>
    ///   Mask is match to ARM_INITCAL_MASKS:
    /// </param>
    public void RunInitCals(uint calMask)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        // The mask is logged in hex for readability but sent in decimal below; 0x1F logs as "0x1F"
        // and goes out as "31".
        Logging.LogApi("Link.Talise.RunInitCals", "0x" + calMask.ToString("X"));
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_runInitCals," + calMask);
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_runInitCals: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This functions polls the init cals status to determine when ARM signals status complete
    /// </summary>
    /// <param name="timeoutMs">
    ///   Timeout in milliseconds if function doesn't see that calibs end before
    ///   reaching the timeout error will trigger
    /// </param>
    /// <param name="errorFlag">
    ///   Bit field indicating status of ARM operations:
    ///    <para>
    ///   0x00 = ARM idle; normal operation
    ///   0x01 = ARM buffer overflow
    ///   0x02 = Cals currently running
    ///   0x04 = Tone not transmitted
    ///   0x08 = Data not received on DDC0, DDC1, or ORx
    ///   0x10 - 0x80 = (Reserved in ARM code for potential expansion)
    /// </para>
    /// </param>
    public void WaitInitCals(uint timeoutMs, ref byte errorFlag)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        // The incoming errorFlag is logged even though it only serves as an output.
        Logging.LogApi("Link.Talise.WaitInitCals", timeoutMs, errorFlag);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        var original = hw.ReceiveTimeout;
        // Server timeout plus a 1000 ms margin; a timeoutMs of 60000 gives a 61000 ms socket read.
        // Casting a uint above int.MaxValue to int makes this negative.
        hw.ReceiveTimeout = (int) timeoutMs + 1000; //override the timeout to a minimum 1s buffer

        resp = hw.Query("runapifunction TALISE_waitInitCals," + timeoutMs + "," + SwTest);
        SwTest = 0;
        // The receive timeout is put back before the reply is examined, so both parse paths below
        // run with the original value.
        hw.ReceiveTimeout = original;
        if (resp.Contains("ERROR"))
        {
          var respSplit = resp.Split(',');
          // An error reply still carries the error flag as its first decimal field, so errorFlag
          // is set before the exception is thrown.
          errorFlag = byte.Parse(respSplit[0]);
          var exceptionMessage = "Initialization calibration timed out with an error: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
        else
        {
          errorFlag = byte.Parse(resp);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function polls the SPI status to check if calibration is to completed
    ///   Prior to checking if complete, call this function with ZERO value first This
    ///   clears any waiting status in SPI
    /// </summary>
    /// <param name="areCalsRunning">
    ///   Flag indicating whether any calibrations are still running.<p>
    ///   0x00:== All calibrations are completed
    ///   0x01:== At least one calibration is still running
    /// </p></param>
    /// <param name="errorFlag">
    ///   Bit field indicating status of ARM operations:
    ///    <p>0x00 == ARM idle; normal operation</p>
    ///   <p>0x01 == ARM buffer overflow</p>
    ///   <p>0x02 == Cals currently running</p>
    ///   <p>0x04 == Tone not transmitted</p>
    ///   <p>0x08 == Data not received on DDC0, DDC1, or ORx</p>
    ///   0x10 - 0x80 == (Reserved in ARM code for potential expansion)
    /// 
    /// </param>
    public void CheckInitCalComplete(ref byte areCalsRunning, ref byte errorFlag)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.CheckInitCalComplete");
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        // The reply is "areCalsRunning,errorFlag" in decimal on both success and error; fewer than
        // two fields makes the indexing throw.
        resp = hw.Query("runapifunction TALISE_checkInitCalComplete," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var respSplit = resp.Split(',');
          // The out values are filled before the throw so a caller that catches the exception can
          // still read them.
          areCalsRunning = byte.Parse(respSplit[0]);
          errorFlag = byte.Parse(respSplit[1]);
          var exceptionMessage = "Error during TALISE_checkInitCalComplete: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
        else
        {
          var respSplit = resp.Split(',');
          areCalsRunning = byte.Parse(respSplit[0]);
          errorFlag = byte.Parse(respSplit[1]);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function will abort any currently running calibrations and return to the
    ///   ARM idle state. The mask provided is bitwise mask of the calibrations that have completed up to the
    ///   point where this abort was called
    /// </summary>
    /// <param name="calsCompleted">
    ///   The mask is match to
    ///   sACal_Status_t:
    /// </param>
    public void AbortInitCals(ref uint calsCompleted)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        // The logged value is the caller's input. The real completed mask is only known after the
        // query.
        Logging.LogApi("Link.Talise.AbortInitCals", calsCompleted);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_abortInitCals," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_abortInitCals: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // The completed-cals mask is returned as a plain decimal uint.
        calsCompleted = uint.Parse(resp);
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function executes the ARM command 0x51: GetCalStat and returns the
    ///   Initialization and tracking calibration history stored in the ARM. Check the calsLastRun
    ///   parameter to check which calibrations may have errored
    /// </summary>
    /// <param name="calsSincePowerUp">
    ///   Uint32 of the following format:
    /// 
    ///   Uint32 B31-B24: -Reserved
    ///   Uint32 B23-B16: Future expansion / Reserved
    ///   Uint32 B15-B8: Future expansion / Reserved
    ///   Uint32 B7-B4: Reserved
    ///   Uint32 B3: == Tx1 Attenuation Calibration has occurred since initialization and power up
    ///   Uint32 B2: == ORx LO-to-TxLO Delay calibration has occurred since initialization and power up
    ///   Uint32 B1: == Rx1 Gain Compensation calibration has occurred since initialization and power up
    ///   Uit32 B0: == Rx1 Quadrature Error Correction has occurred since initialization and power up
    /// </param>
    /// <param name="calsLastRun">
    ///   Uint32 of the following format (see TAL_getCalStat test mode):
    /// 
    ///   Uint32 B31-B16: -Reserved
    ///   Uint32 B15: == Future expansion / Reserved
    ///   Uint32 B14: == SerDesVco: Error during a Serial Interface VCO Calibration
    ///   Uint32 B13: == CalClkGen: Error during the Clock Generator calibration
    ///   Uint32 B12: == LolGen: Error during a Rx LO/Tx LO Phase Synchronization Calibration
    ///   Uint32 B11: == RxSysDemExt: Error during ADC gain stage (Rx System Demodulator External Calibration)
    ///   Uint32 B10: == ORxTxAtten: Error during the ORx Tx Attenuation Calibration
    ///   Uint32 B9: == OrxLoDelay: Error during the Loopback ORx LO-to-Tx LO Delay Calibration
    ///   Uint32 B8: == TxAtten: Error during the Tx1 Attenuation Calibration
    ///   Uint32 B7: == RxGainComp: Error during the Rx1 Gain Compensation Calibration
    ///   Uint32 B6:  == Rx2Qec:    Error during the Rx2 Quadrature Error Correction (QEC) Calibration
    ///   Uint32 B5: == Tx2Qec:    Error during the Observation Receiver QEC Calibration
    ///   Uint32 B4: == RxQec:    Error during the Rx QEC Calibration
    ///   Uint32 B3-B0: -Reserved
    /// 
    /// </param>
    /// <param name="calsMinimum">Minimum uint32 of the following format:
    ///   Uint32 B31-B24: == Reserved
    ///   Uint32 B23-B16: == Reserved
    ///   Uint32 B15: == Reserved
    ///   Uint32 B14 == INIT_SERDES_VCO: A Serial Interface VCO Calibration must be run
    ///   Uint32 B13 == INIT_CAL_CLK_GEN: A Clock Generator Calibration must be run
    ///   Uint32 B12 == INIT_LOL_GEN: A Rx LO/Tx LO Phase Synchronization Calibration must be run
    ///   Uint32 B11 == INIT_RXSYSDEMEXT_CLGN: An ADC External calibration must be run
    ///   Uint32 B10 == INIT_ORXTXATTEN: An ORx Tx Attenuation Calibration must be run
    ///   Uint32 B9 == INIT_ORXLODELAY: An Observation-LO-to-Tx-LO Delay Calibration must be run
    ///   Uint32 B8 == INIT_TXATTEN: A Tx Attenuation Calibration must be run
    ///   Uint32 B7 == INIT_RXGAINCOMP: An Rx GainComp Calibration must be run
    ///   Uint32 B6 == N/A Reserved
    ///   Uint32 B5 == INIT_TXQEC: An ORx QEC Calibration must be run
    ///   Uint32 B4 == INIT_RXQEC: An Rx Quadrature Calibration must be run
    ///   Uint32 B3-B0: == Reserved
    /// </param>
    /// <param name="initErrCal">
    ///   Uint8 indicating the initialization calibration that caused the initialization error:
    ///    <p>0x01– 0x0E == Calibration name (for error calibrations not listed in the ARM Specification document)</p>
    ///   <p>0xFF== No error</p>
    /// 
    /// </param>
    /// <param name="initErrCode">
    ///   Uint8 error code relevant to the specific initialization code that was executed:
    ///   Combination Macros:
    ///   <see cref="CalStatInitErrorCode">CalStatInitErrorCode</see>
    /// </param>
    public void GetInitCalStatus(ref uint calsSincePowerUp, ref uint calsLastRun, ref uint calsMinimum, ref byte initErrCal,
      ref byte initErrCode)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetInitCalStatus");
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getInitCalStatus,"+SwTest);
        SwTest = 0;
        // The length check comes before the ERROR check because even an error reply carries all
        // six fields, and the message built below needs them.
        var respSplit = resp.Split(',');
        var initErrMsg = string.Empty;
        // Six fields are expected: three uint masks, two byte codes and a message. A shorter reply
        // is reported as a format error, not as a calibration error.
        if (respSplit.Length < 6)
        {
          var exceptionMessage = "ERROR: TALISE_getInitCalStatus did not return all expected parameters: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
                      
        // All numeric fields are decimal, and they are written to the ref outputs before the ERROR
        // check so the caller still sees them when the exception is raised.
        calsSincePowerUp = uint.Parse(respSplit[0]);
        calsLastRun = uint.Parse(respSplit[1]);
        calsMinimum = uint.Parse(respSplit[2]);
        initErrCal = byte.Parse(respSplit[3]);
        initErrCode = byte.Parse(respSplit[4]);
        initErrMsg = respSplit[5];
        if (resp.Contains("ERROR"))
        {
          // This message is built from the parsed fields rather than the raw reply.
          var exceptionMessage = "ERROR: initErrCal=" + initErrCal + ", initErrCode=" + initErrCode + ", initErrMsg=" + initErrMsg;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   To prepare the device for system tracking calibration collection within the application
    ///   software, the use of this function will select the appropriate calibrations.
    /// </summary>
    /// <param name="trackingCalEnableMask">
    ///   Combination of Macros used to indicate which calibrations that are to be run:
    ///   <see cref="TalTrackingCalMask">TalTrackingCalMask</see>
    /// </param>
    public void EnableTrackingCals(uint trackingCalEnableMask)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.EnableTrackingCals", trackingCalEnableMask);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_enableTrackingCals," + trackingCalEnableMask + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_enableTrackingCals: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function executes the ARM command 0x81: GetTrackingCalMask and returns the
    ///   tracking calibrations that are currently enabled.
    /// </summary>
    /// <param name="enableMask">
    ///   pointer to 4-bit mask of the calibrations that are currently enabled:
    ///    bit(3) 0x8 == ORx1 I/Q Path Phase Mismatch Calibration
    ///    bit(2) 0x4 == ORx1 I/Q Path Atten Mismatch Calibration
    ///   bit(1) 0x2 == Tx1 Attenuation Calibration
    ///   bit(0) 0x1 == Rx1 Gain Compensation Calibration
    /// </param>
    public void GetEnabledTrackingCals(ref uint enableMask)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetEnabledTrackingCals");
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getEnabledTrackingCals," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_getEnableTrackingCals: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
        // The enabled mask comes back in decimal.
        enableMask  = uint.Parse(resp, NumberStyles.Integer);
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   The GetPendingTrackingCals command (opcode 0x83) allows the application layer to determine which
    ///   calibrations are approaching an overrun state and are assigned the highest priority. The ARM
    ///   has a built-in priority handler that shall elevate a tracking calibration to “high priority” if
    ///   the SchedulerOverrun bit that relates to this calibration becomes set.
    /// </summary>
    /// <param name="pendingCalMask">
    ///   8-bit of the following format. A value of 1 indicates that the indexed calibration is pending, 0
    ///   indicates idol:
    ///   <p>bit(7) 0x80 == Future expansion / Reserved</p>
    ///   <p>bit(6) 0x40 == Future expansion / Reserved</p>
    ///   <p>bit(5) 0x20 == ORx QEC Calibration</p>
    ///   <p>bit(4) 0x10 == Rx QEC Calibration</p>
    ///   <p>bit(3) 0x08 == ORx1 IQ Path Phase Mismatch Calibration</p>
    ///   <p>bit(2) 0x04 == ORx1 IQ Path Atten Mismatch Calibration</p>
    ///   <p>bit(1) 0x02 == Tx1 Attenuation Calibration</p>
    ///   bit(0) 0x01 == Rx1 Gain Compensation Calibration
    /// </param>
    public void GetPendingTrackingCals(ref uint pendingCalMask)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetPendingTrackingCals");
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        // The caller's current pendingCalMask value is sent as an argument, so it must hold a
        // defined value before the call.
        resp = hw.Query("runapifunction TALISE_getPendingTrackingCals," + pendingCalMask+","+SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_getPendingTrackingCals: " + resp;
          if (dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // Unlike the enabled-mask query, the pending mask is parsed as hex, so a reply of "20"
        // gives 0x20.
        pendingCalMask = uint.Parse(resp, NumberStyles.HexNumber);

      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   The RescheduleTrackingCal command (opcode 0x82) allows the application layer to prioritize 
    ///   system tracking calibrations.
    /// </summary>
    /// <param name="trackingCal">
    ///   8-bit of the following format. A value of 1 indicates that the indexed calibration is pending, 0
    ///   indicates idol:
    ///   bit(7) 0x80 == Future expansion / Reserved; Must be 0
    ///   bit(6) 0x40 == Future expansion / Reserved; Must be 0
    ///   bit(5) 0x20 == Reschedule TRACK_ORX_QEC
    ///   bit(4) 0x10 == Reschedule TRACK_RX_QEC
    ///   bit(3) 0x08 == Reschedule ORx1 I/Q Phase Mismatch Calibration
    ///   bit(2) 0x04 == Reschedule ORx1 I/Q Path Atten Mismatch Calibration
    ///   bit(1) 0x02 == Reschedule Tx1 Attenuation Calibration
    ///   bit(0) 0x01 == Reschedule Rx1 Gain Compensation Calibration
    /// </param>
    public void RescheduleTrackingCal(TrackingCalMask trackingCal)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        // The enum is logged with a "Talise.TrackingCalMask." prefix so a replayed script names
        // the enum member; it is sent to the server as its numeric value.
        Logging.LogApi("Link.Talise.RescheduleTrackingCal", "Talise.TrackingCalMask."+trackingCal);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_rescheduleTrackingCal," + (uint)trackingCal + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_rescheduleTrackingCal: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function retrieves the Tx PLL lock status
    /// </summary>
    /// <param name="txChannels">
    ///   The Tx channels to have their LO lock status read
    /// </param>
    public void GetTxLolStatus(TxChannel txChannels, out TxLolStatus txLolStatus)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetTxLolStatus", "Talise.TxChannel."+txChannels);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          // In RecordOnly mode the out parameter still has to be assigned, so an empty status
          // object is returned.
          txLolStatus = new TxLolStatus();
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getTxLolStatus,"+(uint)txChannels + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_getTxLolStatus: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // A new object is made for each call and filled from the reply text.
        txLolStatus = new TxLolStatus();
        txLolStatus.FromString(resp);

      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function retrieves the most recent status of the ARM init and tracking calibrations for Tx channels.
    /// </summary>
    /// <param name="txChannels">
    ///   The Tx channels to have their Quadrature Error Correction (QEC) status read
    /// </param>
    public void GetTxQecStatus(TxChannel txChannels, out TxQecStatus txQecStatus)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetTxQecStatus", "Talise.TxChannel."+txChannels);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          txQecStatus = new TxQecStatus();
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getTxQecStatus," + (uint)txChannels + ","+SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_getTxQecStatus: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        txQecStatus = new TxQecStatus();
        txQecStatus.FromString(resp);

      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function retrieves the most recent status of the ARM init and tracking calibrations for Rx channels.
    /// </summary>
    /// <param name="rxChannels">
    ///   The Rx channels to have their Quadrature Error Correction (QEC) status read
    /// </param>
    public void GetRxQecStatus(RxChannel rxChannels, out RxQecStatus rxQecStatus)
    {

      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetRxQecStatus", "Talise.RxChannel."+rxChannels);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          rxQecStatus = new RxQecStatus();
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getRxQecStatus," + (uint)rxChannels + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_getRxQecStatus: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        rxQecStatus = new RxQecStatus();
        rxQecStatus.FromString(resp);
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function retrieves the most recent status of the ARM init and tracking calibrations for ORx channels.
    /// </summary>
    /// <param name="orxChannels">
    ///   The OBS Rx channels to have their Quadrature Error Correction (QEC) status read
    /// </param>
    public void GetOrxQecStatus(ObsRxChannel orxChannels, out OrxQecStatus orxQecStatus)
    {

      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetOrxQecStatus", "Talise.ObsRxChannel."+orxChannels);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          orxQecStatus = new OrxQecStatus();
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getOrxQecStatus," + (uint)orxChannels + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_getOrxQecStatus: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        orxQecStatus = new OrxQecStatus();
        orxQecStatus.FromString(resp);
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function retrieves the most recent status of the ARM calibrations and tones that correct for Rx HD2
    /// </summary>
    /// <param name="rxChannels">
    ///   The Rx channels to get the HB2 calibration status for.
    /// </param>
    public void GetRxHd2Status(RxChannel rxChannels, ref RxHd2Status rxHd2Status)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetRxHd2Status", "Talise.RxChannel."+rxChannels);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          // RecordOnly leaves the caller's struct unchanged because it is passed by ref, not out.
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getRxHd2Status,"+(uint)rxChannels + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR during TALISE_getRxHd2Status: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
        // Parse failures are turned into InvalidRespException so callers only need to handle one
        // exception type for bad replies.
        try
        {
          rxHd2Status.FromString(resp);
        }
        catch (Exception ex)
        {
          var errText = "Error parsing TALISE_getRxHd2Status cmd_server response" + ex;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(errText);
          throw new InvalidRespException(errText);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function blocks code until the ARM processor has enabled the GPIO based on the
    ///   status of either SPI0 with SPI1 internal ARM calibration code.  The event status must be
    ///   cleared before this function is called. The ReadEventStatus function reports the cached events.
    /// </summary>
    /// <param name="waitEvent">
    ///   Mask of the event to wait for:
    /// </param>
    /// <param name="timeout_us">
    ///   Timeout in micro seconds if the event state doesn't happen before
    ///   reaching the timeout, error will trigger
    /// </param>
    public void WaitForEvent(WaitEvent waitEvent, uint timeout_us)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.WaitForEvent", "Talise.WaitEvent."+waitEvent, timeout_us);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_waitForEvent," + (uint)waitEvent + "," + timeout_us + "," + SwTest);
        SwTest = 0;
        // Success here needs an exact match with Ack, not just the absence of "ERROR", so any
        // other reply text, including an empty one, is treated as a failure.
        if (resp != Ack)
        {
          var exceptionMessage = "ERROR with Talise ARM checksum: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    /// This function reads the status of the active and cached event bits from most recent WaitForEvent call
    /// </summary>
    /// <param name="waitEvent">
    ///     Takes events from WaitEvent combination Event Mask Macros
    /// </param>
    /// <param name="status">
    ///    reports 0 if event wasn't seen by the most recent call to WaitForEvent, 
    ///    bit0 returns whether this event bit was seen by the most recent call to 
    ///    WaitForEvent, if it's zero then this event was not actively waited on, bit1 returns
    ///    whether or not this event was seen by the WaitForEvent function, if it's zero
    ///    this means the event timed out
    /// </param>
    public void ReadEventStatus(WaitEvent waitEvent, ref byte status)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.ReadEventStatus", waitEvent);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }

      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_readEventStatus," + (uint)waitEvent + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "ERROR reading event status: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }

        // The event status is parsed as a decimal byte. Bit 0 and bit 1 are defined in the
        // parameter description above.
        status = byte.Parse(resp);
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function resets the external LO leakage calibrations for Tx channels (external LO
    ///   monitoring feature), causing them to recalibrate at the next WaitEvents evTIME call.
    /// </summary>
    /// <param name="channelSelect">
    ///   Choose channel to calibrate with enum constants:
    /// </param>
    public void ResetExtTxLolChannel(TxChannel channelSelect)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.ResetExtTxLolChannel", "Talise.TxChannel."+channelSelect);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_resetExtTxLolChannel," + (uint)channelSelect+","+SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "TALISE_resetExtTxLolChannel threw error: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    /// This function writes the Rx HD2 tracking calibration and tone configuration parameters to the ARM
    /// </summary>
    /// <param name="hd2CalConfig">
    ///     To enable all of the Rx HD2 tracking calibration and tone parameters
    ///     for all channels in the system, use the RxHd2Config_t::allChEnable =
    ///     0x0F and enable with granularity. 
    ///     Similarly, only one channel can be read back at a time. Perform a load
    ///     of the configuration structure for each channel you wish to program.
    ///     Use the Enum ta_RxHd2DelayStepReg_t to select a delay step register. Acceptable values are as follows:
    ///     0 = Both Rx paths are assumed to have the same delay and the TONE PLL-Rx path delay-match is
    ///         invariant to a change in tone frequency. Do not use that ta_RxHd2DelayStepReg_t value; use one
    ///         of the next two settings instead.
    ///     1 = A path separation register value is utilized depending on the tone frequency central to the
    ///         calibration.
    ///     2 = One register value is utilized to set the separtion of the Rx paths at the TONE PLL. A single
    ///         tone or Main Tone + Delay Tone mode. 
    ///     Normally, the algorithm automatically optimizes the enabling of HD2 - cals based on the width of the Pfir.
    ///     If the user wishes to test and read out the convergence of a single tracking cal,turn on the verboseModeon bit to verbosity on debug print outs.
    ///     Or, the user may wanta quick estimate of the steady - state RFPLL frequency.Notice
    ///     in the steady - state at 1 - Hz update rate, the calibration will converge to its optimal point in hydra call • iterThresh, for example.This means that it will tend to track at a 200 - Hz update rate, but bias estimate will be fixed for much quicker HD2 cancellation.In all cases, use onlyRxHd2Control_t::doEnHdCancelTrackin bit[0] as the safe procedure to turn on the tracking.DoCancelTrackingSettings for Tracking Main(RF) TonedoCancelTrackingSettings = 0x4EDoCancelTrackingSettings for Tracking Delay Tone ONLYdoCancelTrackingSettings = 0x40
    /// </param>
    public void SetRxHd2Config(RxHd2Config hd2CalConfig)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.SetRxHd2Config", "Talise.RxHd2Config."+hd2CalConfig);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        // The config is inserted through its string conversion, so the wire format is whatever
        // RxHd2Config produces as text.
        resp = hw.Query("runapifunction TALISE_setRxHd2Config," + hd2CalConfig + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "TALISE_setRxHd2Config threw error: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    ///   This function reads the status of the ARM Rx HD2 tracking cals
    /// </summary>
    /// <param name="hd2CalConfig">
    ///  The struct of the home config that will be filled in with the information that was read back from hw
    /// </param>
    public void GetRxHd2Config(ref RxHd2Config hd2CalConfig)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        // The config's current string form is logged even though the object is only an output
        // here.
        Logging.LogApi("Link.Talise.GetRxHd2Config", "Talise.RxHd2Config."+hd2CalConfig);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getRxHd2Config," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "TALISE_getRxHd2Config threw error: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
        // The reply is parsed straight into the caller's struct through the ref parameter.
        hd2CalConfig.FromString(resp);
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    /// To prepare the device for system tracking calibration collection within the application software.
    /// </summary>
    /// <param name="calSubsetMask">
    ///     <p>To select specific calibrations to set, use Talise_TrackingCalMask_t. </p> 
    ///      In this case the bits B6 and B7 have no effect.
    ///     A preprocessor directive can be chosen to mask out the reserved B6 and B7.For example< / p>
    ///      TalInitCalMask(uint32 calSubsetMask)(calSubsetMask & 0X0F3F)
    ///     Which settings resume or suspend happens in a bitwise fashion.bit[0] of resumeCalMask indicates
    ///     whether Rx quadrature resumes or suspends, bit[1] indicates whether ExtLol
    ///     resumes or suspends for previously set TX channels and bit[2] indicates whether ExtLol
    ///     resumes or suspends for previously set ORX channels.All other bits are ignored in
    ///     this mode.
    /// </param>
    public void SetAllTrackCalState(uint calSubsetMask, uint resumeCalMask)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.SetAllTrackCalState", calSubsetMask, resumeCalMask);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        // Both masks are sent in decimal, followed by SwTest.
        resp = hw.Query("runapifunction TALISE_setAllTrackCalState," + calSubsetMask + "," + resumeCalMask + "," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "TALISE_setAllTrackCalState threw error: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    /// To return the state of resumeCalMask for the ARM tracking calibrations.
    /// <see cref="SetAllTrackCalState"/>
    /// </summary>
    /// <param name="resumeCalMask"><seealso cref="SetAllTrackCalState"/></param>
    public void GetAllTrackCalState(ref uint resumeCalMask)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.GetAllTrackCalState", resumeCalMask);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction TALISE_getAllTrackCalState," + SwTest);
        SwTest = 0;
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "TALISE_getAllTrackCalState threw error: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
        // The resume mask comes back as a plain decimal uint.
        resumeCalMask = uint.Parse(resp);
      }
      else
      {
        SwTest = 0;
        throw new InvalidOperationException("No Hardware Connection");

      }
    }

    /// <summary>
    /// This function configures the DC offset M shift on the transmit observation receiver output and txAtten output
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="mShift"></param>
    public void SetDigDcOffsetMShift(DcOffsetChannels channel, byte mShift)
    {
      if (dllScriptAction != DllScriptActions.ExecuteOnly)
      {
        Logging.LogApi("Link.Talise.SetDigDcOffsetMShift", "Talise.DcOffsetChannels."+channel, mShift);
        if (dllScriptAction == DllScriptActions.LogOnly)
        {
          return;
        }
      }
      if (hw.Connected)
      {
        // Unlike most calls in this class, this one sends no SwTest argument and leaves SwTest
        // unchanged.
        resp = hw.Query("runapifunction TALISE_setDigDcOffsetMShift," + (uint)channel + "," + mShift);
        if (resp.Contains("ERROR"))
        {
          var exceptionMessage = "TALISE_setDigDcOffsetMShift threw error: " + resp;
          if(dllScriptAction != DllScriptActions.ExecuteOnly)
            Logging.LogError(exceptionMessage);
          throw new InvalidRespException(exceptionMessage);
        }
      }
      else
        throw new InvalidOperationException("No Hardware Connection");
    }
  }
}
