/*
 * Exposes the transceiver's GPIO, 3.3 V GPIO, auxiliary DAC/ADC, PA protection, framer data
 * source, ARM status and DPD/CLGC/VSWR calibration calls as thin wrappers over a text command
 * link. Each wrapper checks hw.Connected, sends "runapifunction <name>,<args>" through hw.Query
 * and stores the reply in the shared resp field, so the next query overwrites it. Setters mostly
 * require the reply to equal ack exactly, while getters reject any reply containing "ERROR" and
 * then parse it as hex or decimal depending on the call. dumpArmMemory and the DPD model load/save
 * go further, mixing memory reads, ARM commands, binary transfers and local files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace DorreRex
{
  public sealed partial class Mykonos
  {
    /// <summary>
    /// Sends the calibration id in decimal and parses the reply as a decimal byte, so a hex reply
    /// such as "0A" would fail to parse here.
    /// </summary>
    public void getTrackingCalState(uint trackingCal, ref byte state)
    {
      if (hw.Connected)
      {

        // The reply is kept in the shared resp field, which any later query in this class
        // overwrites.
        resp = hw.Query("runapifunction MYKONOS_getTrackingCalState," + trackingCal);

        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during MYKONOS_getTrackingCalState: " + resp);
        }
        state = Byte.Parse(resp);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Writes a raw image of two ARM memory regions to a local file: 0x18000 (98304) bytes from
    /// 0x01000000 followed by 0x10000 (65536) bytes from 0x20000000, 163840 bytes in all. Before
    /// reading, it examines a 32-bit word at 0x01017FF0; if that word is zero and the ARM reports
    /// busy, it sends an ARM command and waits for the word to change.
    /// </summary>
    public void dumpArmMemory(String binaryFilename)
    {

      if (hw.Connected)
      {
        // FileMode.Create truncates an existing file, so an earlier dump at the same path is lost
        // as soon as this runs, even if a later hardware read throws.
        FileStream file = new FileStream(binaryFilename, FileMode.Create, FileAccess.Write);/* delete if exists then write to file */

        byte[] romData = new byte[0x00018000];
        byte[] ramExtData = new byte[0x00010000];

        byte[] exceptionRecord = new byte[4];

        readArmMem(0x01017FF0, 4, 1, ref exceptionRecord);

        // The four bytes are combined little-endian: bytes {0x04, 0x03, 0x02, 0x01} give
        // 0x01020304.
        uint value = ((uint)exceptionRecord[0] | ((uint)exceptionRecord[1] << 8) | ((uint)exceptionRecord[2] << 16) | ((uint)exceptionRecord[3] << 24));

        // The wait and command below run only when the word is zero; a nonzero word skips straight
        // to the memory reads and leaves the word untouched afterwards.
        if (value == 0)
        {
          byte state = 0;
          // The ARMBUSY event status decides whether the ARM must first be sent the command; if it
          // is not busy, the dump proceeds without it.
          this.readEventStatus(WAIT_EVENT.ARMBUSY, ref state);
          if (state > 0)
          {
            sendArmCommand(0x0a, new byte[] { 0x69 }, 1);
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Polls the same word until it becomes nonzero, checking the stopwatch on every pass,
            // so the loop throws after about 5000 ms if the word stays zero.
            while (value == 0)
            {
              readArmMem(0x01017FF0, 4, 1, ref exceptionRecord);
              value = ((uint)exceptionRecord[0] | ((uint)exceptionRecord[1] << 8) | ((uint)exceptionRecord[2] << 16) | ((uint)exceptionRecord[3] << 24));
              if (stopwatch.ElapsedMilliseconds > 5000)
              {
                throw new Exception("During Mykonos.dumpArmMemory(), the function timed out waiting for the ARM to force an exception");
              }
            }
            // Resetting value to zero makes the write-back block below run after a successful
            // wait, clearing the word once the dump is taken.
            value = 0;
            stopwatch.Stop();
          }
        }

        readArmMem(0x01000000, romData.Length, 1, ref romData);

        readArmMem(0x20000000, ramExtData.Length, 1, ref ramExtData);

        // Reached with value == 0 either after the wait above or when the word was already zero
        // and the ARM was not busy; in both cases zero is written back to 0x01017FF0 and read
        // again.
        if (value == 0)
        {
          uint writeValue = 0x00000000;
          // Splits writeValue into four bytes, least significant first, matching the little-endian
          // order used when the word is read.
          byte[] buffer = { (byte)(writeValue & 0xff), (byte)((writeValue >> 8) & 0xff), (byte)((writeValue >> 16) & 0xff), (byte)((writeValue >> 24) & 0xff) };
          writeArmMem(0x01017FF0, 4, buffer);
          readArmMem(0x01017FF0, 4, 1, ref exceptionRecord);
        }

        /* Writes the following into the binary file:
        0x01000000 - 0x01018000 as bytes * romData.Length
        0x20000000 - 0x20010000 as bytes * ramExtData.Length*/

        file.Write(romData, 0, romData.Length);
        // The RAM region follows the ROM region directly with no header or padding, so a reader
        // must split the file at offset 98304.
        file.Write(ramExtData, 0, ramExtData.Length);
        file.Close();

      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }



    /// <summary>
    /// Packs the output-enable mask and the three four-pin mode groups into one decimal,
    /// comma-separated argument list; each enum is cast to UInt32 so its numeric value, not its
    /// name, is sent.
    /// </summary>
    public void setupGpio3v3(ushort gpio3v3Oe, GPIO3V3_MODE gpio3v3Mode3_0, GPIO3V3_MODE gpio3v3Mode7_4, GPIO3V3_MODE gpio3v3Mode11_8)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setupGpio3v3," + gpio3v3Oe.ToString() + "," + ((UInt32)gpio3v3Mode3_0).ToString() + "," + ((UInt32)gpio3v3Mode7_4).ToString() + "," + ((UInt32)gpio3v3Mode11_8).ToString());
        // Any reply other than exactly ack counts as failure, so a reply with extra text around
        // ack is also rejected.
        if (resp != ack)
        {
          throw new Exception("ERROR during setting up GPIO3v3: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    public void setGpio3v3Oe(ushort gpio3v3Oe)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setGpio3v3Oe," + gpio3v3Oe.ToString());
        if (resp != ack)
        {
          throw new Exception("ERROR during MYKONOS.setGpio3v3Oe: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// The output-enable reply is parsed as hex, so "1F" yields 31; a reply with a "0x" prefix
    /// would not parse with HexNumber.
    /// </summary>
    public void getGpio3v3Oe(ref ushort gpioOe)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getGpio3v3Oe");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during getting 3v3 GPIO OE: " + resp);
        }
        gpioOe = UInt16.Parse(resp, System.Globalization.NumberStyles.HexNumber);

      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    public void setGpio3v3PinLevel(ushort gpio3v3PinLevel)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setGpio3v3PinLevel," + gpio3v3PinLevel.ToString());
        if (resp != ack)
        {
          throw new Exception("ERROR during setting GPIO3v3 pin level: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Reads the sensed 3.3 V pin levels, while getGpio3v3SetLevel below issues a separate command
    /// for the driven levels; both replies are parsed as hex into a 16-bit mask.
    /// </summary>
    public void getGpio3v3PinLevel(ref ushort gpio3v3PinLevel)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getGpio3v3PinLevel");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during getting GPIO3v3 pin level: " + resp);
        }
        gpio3v3PinLevel = UInt16.Parse(resp, System.Globalization.NumberStyles.HexNumber);

      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    public void getGpio3v3SetLevel(ref ushort gpio3v3PinLevel)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getGpio3v3SetLevel");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during getting GPIO3v3 set level: " + resp);
        }
        gpio3v3PinLevel = UInt16.Parse(resp, System.Globalization.NumberStyles.HexNumber);

      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }







    /// <summary>
    /// Same packing as setupGpio3v3 but with a 32-bit output-enable value and five mode groups, the
    /// last covering pins 18 to 16.
    /// </summary>
    public void setupGpio(uint gpioOe, GPIO_MODE gpioMode3_0, GPIO_MODE gpioMode7_4, GPIO_MODE gpioMode11_8, GPIO_MODE gpioMode15_12, GPIO_MODE gpioMode18_16)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setupGpio," + gpioOe.ToString() + "," + ((UInt32)gpioMode3_0).ToString() + "," + ((UInt32)gpioMode7_4).ToString() + "," + ((UInt32)gpioMode11_8).ToString() + "," + ((UInt32)gpioMode15_12).ToString() + "," + ((UInt32)gpioMode18_16).ToString());
        if (resp != ack)
        {
          throw new Exception("ERROR during setting up GPIO: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    /// <summary>
    /// The level mask is sent in decimal, while the matching getters parse their replies as hex, so
    /// a value written as "255" is read back as "FF".
    /// </summary>
    public void setGpioPinLevel(uint gpioPinLevel)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setGpioPinLevel," + gpioPinLevel.ToString());
        if (resp != ack)
        {
          throw new Exception("ERROR during setting GPIO pin level: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    public void getGpioSetLevel(ref uint gpioPinSetLevel)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getGpioSetLevel");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during getting GPIO pin set level: " + resp);
        }
        gpioPinSetLevel = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    public void getGpioPinLevel(ref uint gpioPinLevel)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getGpioPinLevel");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during getting GPIO pin level: " + resp);
        }
        gpioPinLevel = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }



    /// <summary>
    /// Sends both the enable bits and a mask as decimal values; what the mask selects is decided by
    /// the device-side call.
    /// </summary>
    public void setGpioOe(uint gpioOe, uint mask)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setGpioOe," + gpioOe.ToString() + "," + mask.ToString());
        if (resp != ack)
        {
          throw new Exception("ERROR during setting GPIO Output Enable: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    public void getGpioOe(ref uint gpioOe)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getGpioOe");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during getting GPIO OE: " + resp);
        }
        gpioOe = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }



    public void setGpioSourceCtrl(uint gpioSrc)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setGpioSourceCtrl," + gpioSrc.ToString());
        if (resp != ack)
        {
          throw new Exception("ERROR during setting GPIO source control: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    public void getGpioSourceCtrl(ref uint gpioSrc)
    {
      if (hw.Connected)
      {
        // The command name here is written with "Mykonos_" rather than the "MYKONOS_" used
        // elsewhere in this class.
        resp = hw.Query("runapifunction Mykonos_getGpioSourceCtrl");
        if (resp.Contains("ERROR"))
        {
          // The error text mentions the pin set level although this call reads the source control
          // value.
          throw new Exception("ERROR during getting GPIO pin set level: " + resp);
        }
        gpioSrc = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }



    public void setupAuxDacs()
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setupAuxDacs");
        if (resp != ack)
        {
          throw new Exception("ERROR during setting up AuxDACs: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    /// <summary>
    /// Index and code are sent in decimal; no range check is made on this side, so out-of-range
    /// values are left to the device reply.
    /// </summary>
    public void writeAuxDac(byte auxDacIndex, ushort auxDacCode)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_writeAuxDac," + auxDacIndex.ToString() + "," + auxDacCode.ToString());
        if (resp != ack)
        {
          throw new Exception("ERROR during writing AuxDAC code: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }


    /// <summary>
    /// The local wrapper is singular but the device command is MYKONOS_setupAuxAdcs; decimation and
    /// enable go out as two decimal fields.
    /// </summary>
    public void setupAuxAdc(byte adcDecimation, byte enable)
    {
      if (hw.Connected)
      {
        string myValues = adcDecimation.ToString() + "," + enable.ToString();
        resp = hw.Query("runapifunction MYKONOS_setupAuxAdcs," + myValues);
        if (resp != ack)
        {
          throw new Exception("ERROR during SetupAuxADC: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    public void setAuxAdcChannel(byte auxAdcChannel)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setAuxAdcChannel," + auxAdcChannel);
        if (resp != ack)
        {
          throw new Exception("ERROR during setAuxAdcChannel: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Returns the conversion result directly instead of through a ref parameter; Convert.ToUInt16
    /// parses the reply as decimal and throws on values above 65535.
    /// </summary>
    public UInt16 readAuxAdc()
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_readAuxAdc");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during readAuxAdc: " + resp);
        }
        return Convert.ToUInt16(resp);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Sends the caller's current mismatch value as the argument and then overwrites it with the
    /// hex-parsed reply, so the ref value is both input and output.
    /// </summary>
    [Obsolete("use jesd204bIlasCheck instead")]
    public void TestJesd204bIlasCheck(ref ushort mismatch)
    {
      if (hw.Connected)
      {
        string myValues = mismatch.ToString();

        resp = hw.Query("runapifunction MYKONOS_jesd204bIlasCheck," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.jesd204bIlasCheck: " + resp);
        }
        mismatch = UInt16.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }




    /// <summary>
    /// Unlike the GPIO setters, this accepts any reply that lacks "ERROR" rather than requiring
    /// ack.
    /// </summary>
    public void setRxFramerDataSource(byte dataSource)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setRxFramerDataSource," + dataSource);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.setRxFramerDataSource: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    public void setObsRxFramerDataSource(byte dataSource)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setObsRxFramerDataSource," + dataSource);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.setObsRxFramerDataSource: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Behaves exactly like readArmCmdStatByte below and is kept only under its capitalised name.
    /// </summary>
    [Obsolete("use readArmCmdStatByte instead")]
    public void ReadArmCmdStatByte(byte opCode, ref byte status)
    {
      if (hw.Connected)
      {
        string myValues = opCode.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_readArmCmdStatByte," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.readArmCmdStatByte: " + resp);
        }
        status = Byte.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// The opcode is sent in hex via ToString("X"), so opcode 10 goes out as "A", and the status
    /// reply is parsed back as hex.
    /// </summary>
    public void readArmCmdStatByte(byte opCode, ref byte status)
    {
      if (hw.Connected)
      {
        string myValues = opCode.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_readArmCmdStatByte," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.readArmCmdStatByte: " + resp);
        }
        status = Byte.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Same behaviour as readDeframerPrbsCounters below, including the identical error text.
    /// </summary>
    [Obsolete("use readDeframerPrbsCounters instead")]
    public void ReadDeframerPrbsCounters(byte counterSelect, ref uint errCount)
    {
      if (hw.Connected)
      {
        string myValues = counterSelect.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_readDeframerPrbsCounters," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.ReadDeframerPrbsCounters: " + resp);
        }
        errCount = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// The counter selector is sent in hex and the error count reply is parsed as hex into 32 bits,
    /// so "1F4" yields 500.
    /// </summary>
    public void readDeframerPrbsCounters(byte counterSelect, ref uint errCount)
    {
      if (hw.Connected)
      {
        string myValues = counterSelect.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_readDeframerPrbsCounters," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.ReadDeframerPrbsCounters: " + resp);
        }
        errCount = UInt32.Parse(resp, System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }


    /// <summary>
    /// Identical to enableRxGainCtrSyncPulse apart from the name in the error message.
    /// </summary>
    [Obsolete("use enableRxGainCtrSyncPulse instead")]
    public void EnableRxGainCtrSyncPulse(byte enable)
    {
      if (hw.Connected)
      {
        string myValues = enable.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_enableRxGainCtrSyncPulse," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.EnableRxGainCtrSyncPulse: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// The enable byte is formatted in hex; for 0 and 1 this matches decimal, but 10 would be sent
    /// as "A".
    /// </summary>
    public void enableRxGainCtrSyncPulse(byte enable)
    {
      if (hw.Connected)
      {
        string myValues = enable.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_enableRxGainCtrSyncPulse," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.enableRxGainCtrSyncPulse: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }




    /// <summary>
    /// Identical to enableObsRxGainCtrSyncPulse apart from the name in the error message.
    /// </summary>
    [Obsolete("use enableObsRxGainCtrSyncPulse instead")]
    public void EnableObsRxGainCtrSyncPulse(byte enable)
    {
      if (hw.Connected)
      {
        string myValues = enable.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_enableObsRxGainCtrSyncPulse," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.EnableObsRxGainCtrSyncPulse: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    public void enableObsRxGainCtrSyncPulse(byte enable)
    {
      if (hw.Connected)
      {
        string myValues = enable.ToString("X");
        resp = hw.Query("runapifunction MYKONOS_enableObsRxGainCtrSyncPulse," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.enableObsRxGainCtrSyncPulse: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Identical to setupPaProtection apart from the name in the error message.
    /// </summary>
    [Obsolete("use setupPaProtection instead")]
    public void SetupPaProtection(ushort powerThreshold, byte attenStepSize, byte avgDuration, byte stickyFlagEnable, byte txAttenControlEnable)
    {
      if (hw.Connected)
      {
        string myValues = powerThreshold.ToString() + "," + attenStepSize.ToString()
          + "," + avgDuration.ToString() + "," + stickyFlagEnable.ToString()
          + "," + txAttenControlEnable.ToString();

        resp = hw.Query("runapifunction MYKONOS_setupPaProtection," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.SetupPaProtection: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Sends five decimal fields in this fixed order: threshold, attenuation step, averaging
    /// duration, sticky flag enable and Tx attenuation control enable.
    /// </summary>
    public void setupPaProtection(ushort powerThreshold, byte attenStepSize, byte avgDuration, byte stickyFlagEnable, byte txAttenControlEnable)
    {
      if (hw.Connected)
      {
        string myValues = powerThreshold.ToString() + "," + attenStepSize.ToString()
          + "," + avgDuration.ToString() + "," + stickyFlagEnable.ToString()
          + "," + txAttenControlEnable.ToString();

        resp = hw.Query("runapifunction MYKONOS_setupPaProtection," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.setupPaProtection: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }




    /// <summary>
    /// Identical to enablePaProtection apart from the name in the error message.
    /// </summary>
    [Obsolete("use enablePaProtection instead")]
    public void EnablePaProtection(byte enable)
    {
      if (hw.Connected)
      {
        string myValues = enable.ToString();
        resp = hw.Query("runapifunction MYKONOS_enablePaProtection," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.EnablePaProtection: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    /// <summary>
    /// Unlike the sync-pulse enables, this formats the byte in decimal.
    /// </summary>
    public void enablePaProtection(byte enable)
    {
      if (hw.Connected)
      {
        string myValues = enable.ToString();
        resp = hw.Query("runapifunction MYKONOS_enablePaProtection," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.enablePaProtection: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }


    /// <summary>
    /// Identical to getDacPower apart from the name in the error message.
    /// </summary>
    [Obsolete("use getDacPower instead")]
    public void GetDacPower(TXCHANNEL channel, ref ushort dacPower)
    {
      if (hw.Connected)
      {
        string myValues = ((int)channel).ToString();

        resp = hw.Query("runapifunction MYKONOS_getDacPower," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.GetDacPower: " + resp);
        }
        dacPower = UInt16.Parse(resp);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Sends the channel's integer value and parses the reply as decimal, unlike the hex-parsed
    /// GPIO getters.
    /// </summary>
    public void getDacPower(TXCHANNEL channel, ref ushort dacPower) 
    {
      if (hw.Connected)
      {
        string myValues = ((int)channel).ToString();

        resp = hw.Query("runapifunction MYKONOS_getDacPower," + myValues);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.getDacPower: " + resp);
        }
        dacPower = UInt16.Parse(resp);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Identical to getPaProtectErrorFlagStatus apart from the name in the error message.
    /// </summary>
    [Obsolete("use getPaProtectErrorFlagStatus instead")]
    public void GetPaProtectErrorFlagStatus(ref byte errorFlagStatus)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getPaProtectErrorFlagStatus");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.GetPaProtectErrorFlagStatus: " + resp);
        }
        errorFlagStatus = Byte.Parse(resp);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    /// <summary>
    /// The flag status reply is parsed as a decimal byte.
    /// </summary>
    public void getPaProtectErrorFlagStatus(ref byte errorFlagStatus)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getPaProtectErrorFlagStatus");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.getPaProtectErrorFlagStatus: " + resp);
        }
        errorFlagStatus = Byte.Parse(resp);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Identical to clearPaErrorFlag apart from the name in the error message.
    /// </summary>
    [Obsolete("use clearPaErrorFlag instead")]
    public void ClearPaErrorFlag()
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_clearPaErrorFlag");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.ClearPaErrorFlag: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
    public void clearPaErrorFlag()
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_clearPaErrorFlag");
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.clearPaErrorFlag: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }












    /// <summary>
    /// With rw == 1 the value in enableDpd is written and the reply is only checked for "ERROR";
    /// with rw == 0 the same command is sent, still carrying the caller's current value, and the
    /// decimal reply replaces enableDpd.
    /// </summary>
    public void init_enableDpd(byte rw, ref byte enableDpd)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_init_enableDpd," + rw + "," + enableDpd);
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.init_enableDpd: " + resp);
        }
        if (rw == 0)
        {
          enableDpd = Byte.Parse(resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Write-only convenience form: passes rw = 1, so the local copy is never overwritten.
    /// </summary>
    public void init_enableDpd(byte enableDpd)
    {
      init_enableDpd((byte)1, ref enableDpd);
    }

    /// <summary>
    /// Sends the struct serialised by its ToString; when rw == 0 the reply is parsed back into the
    /// same struct through FromString, so the two formats must stay compatible.
    /// </summary>
    public void init_dpdConfigStruct(byte rw, ref MykDpdConfig dpdConfig)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_init_dpdConfigStruct," + rw + "," + dpdConfig.ToString());
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.init_dpdConfigStruct: " + resp);
        }
        if (rw == 0)
        {
          dpdConfig.FromString(resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Uploads a binary DPD model file to one Tx channel in three steps under the exchange lock:
    /// announce the byte count, stream the bytes, then wait up to 15 s for ack. The local checks
    /// run before the hardware connection is examined, so a missing file fails even when
    /// disconnected.
    /// </summary>
    public void restoreDpdModel(TXCHANNEL TxChannel, String modelFile)
    {
      String RESP = null;
      String cmd = null;
      long iNumBytes = 0;

      /*
      * Check if file exists
      */
      if (File.Exists(modelFile) == false)
      {
        throw new Exception("ERROR Mykonos model file " + modelFile + " not found");
      }

      /*
       * Check if the correct file type is used (.bin of binary array type)
       */
      if (modelFile.Contains(".bin") == false)
      {
        throw new Exception("ERROR Mykonos model file " + modelFile + " not of type binary");
      }

      FileStream fs = new FileStream(modelFile, FileMode.Open);
      BinaryReader BR = new BinaryReader(fs);

      byte[] modelBytes = new byte[BR.BaseStream.Length];
      iNumBytes = BR.BaseStream.Length;

      // The whole file is read into memory in one call; the count is cast to int, so sizes are
      // limited to what fits in an int.
      BR.BaseStream.Read(modelBytes, 0, (int)iNumBytes);
      BR.Close();
      fs.Close();

      // The lock covers the entire if statement that follows, keeping the announce, binary write
      // and final read together so no other exchange holding ExchangeLock can interleave with
      // them.
      lock (hw.ExchangeLock)
      if (hw.Connected)
      {
        /*
        * Send the write command to the hardware and wait for
        * the response.
        */
        cmd = "runapifunction MYKONOS_restoreDpdModel," + (UInt32)TxChannel + "," + iNumBytes;
        RESP = hw.Query(cmd);

        // The device must echo the announced count exactly: for a 1024-byte model the reply has to
        // be ",1024\n", with the leading comma and trailing newline.
        if (RESP != "," + iNumBytes + "\n")
        {
          throw new Exception("ERROR during Mykonos MODEL file load to Tx Channel " + TxChannel + ": " + RESP);
        }

        // The raw bytes are sent only after the count is accepted, so the device knows how many
        // bytes to expect.
        hw.WriteBinary(modelBytes);

        int orig = hw.ReceiveTimeout;
        // Raises the receive timeout to 15000 ms while the device processes the model, then
        // restores the earlier value so later queries keep their normal timeout.
        hw.ReceiveTimeout = 15000;
        RESP = hw.Read();
        hw.ReceiveTimeout = orig;
        if (RESP != ack)
        {
          throw new Exception("ERROR loading MODEL to Tx Channel " + TxChannel + ": " + RESP);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Downloads numBytes of a DPD model from one Tx channel into a local .bin file under the
    /// exchange lock. The file is created, truncating any existing one, before the command is sent,
    /// and the write happens only after the hardware reports the same byte count.
    /// </summary>
    public void saveDpdModel(TXCHANNEL Tx_channel, Int32 numBytes, String fileName)
    {
      FileStream fileHandle = null;
      BinaryWriter BW = null;

      byte[] modelBytes = new byte[numBytes];
      int i = 0;
      string RESP = null;

      lock (hw.ExchangeLock)
      if (hw.Connected)
      {
        string strCmd = "";
        // Only filenames containing ".bin" are accepted; any other name throws before anything is
        // sent to the hardware.
        if (fileName.Contains(".bin"))
        {
          fileHandle = new FileStream(fileName, FileMode.Create);
          BW = new BinaryWriter(fileHandle);
          strCmd = "runapifunction mykonos_saveDpdModel," + (UInt32)Tx_channel + "," + numBytes;
        }
        else
        {
          throw new ArgumentException("Invalid filename: Unsupported MODEL file format. Need a .bin file.");
        }




        RESP = hw.Query(strCmd);

        // Unlike restoreDpdModel, this accepts any reply that contains ",numBytes\n", so extra
        // text around it does not cause a failure.
        if (!RESP.Contains("," + numBytes + "\n"))
        {
          BW.Close();
          fileHandle.Close();
          throw new Exception("ERROR during Mykonos MODEL file read from Tx Channel " + Tx_channel + ": " + RESP);
        }


        // The binary payload is read first, then the textual reply that follows it is read with a
        // 15 s timeout so the link is left ready for the next command.
        modelBytes = hw.ReadBinary(numBytes);
        int orig = hw.ReceiveTimeout;
        hw.ReceiveTimeout = 15000;
        RESP = hw.Read();
        hw.ReceiveTimeout = orig;

        // A short payload is rejected after the trailing reply has already been consumed; for
        // example, asking for 4096 bytes and receiving 4000 throws here.
        if (modelBytes.Length != numBytes)
        {
          throw new Exception("ERROR reading MODEL from Tx Channel " + Tx_channel + ": byte count supplied does not match actual filesize ");
        }
        i = 0;
        // Copies the bytes one at a time straight to the underlying stream, so the output file
        // holds exactly numBytes with no framing.
        for (i = 0; i < numBytes; i++)
        {
          BW.BaseStream.WriteByte(modelBytes[i]);
        }
        BW.Close();
        fileHandle.Close();
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Same read/write pattern as init_dpdConfigStruct: rw == 0 replaces the struct from the reply,
    /// any other rw only sends it.
    /// </summary>
    public void init_clgcConfigStruct(byte rw, ref MykClgcConfig clgcConfig)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_init_clgcConfigStruct," + rw + "," + clgcConfig.ToString());
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.init_clgcConfigStruct: " + resp);
        }
        if (rw == 0)
        {
          clgcConfig.FromString(resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Same read/write pattern as init_dpdConfigStruct, applied to the VSWR configuration.
    /// </summary>
    public void init_vswrConfigStruct(byte rw, ref MykVswrConfig vswrConfig)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_init_vswrConfigStruct," + rw + "," + vswrConfig.ToString());
        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.init_vswrConfigStruct: " + resp);
        }
        if (rw == 0)
        {
          vswrConfig.FromString(resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Takes no arguments, so the configuration applied is whatever was last written through
    /// init_dpdConfigStruct.
    /// </summary>
    public void configDpd()
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_configDpd");

        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.configDpd: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Works in two steps: MYKONOS_getDpdConfig must return ack, then init_dpdConfigStruct with rw
    /// = 0 fetches and parses the values into a fresh struct.
    /// </summary>
    public void getDpdConfig(out MykDpdConfig dpdConfig)
    {
      byte rw = 0; // 0 = read

      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getDpdConfig");

        if (resp != ack)
        {
          throw new Exception("ERROR during Mykonos.getDpdConfig: " + resp);
        }

        dpdConfig = new MykDpdConfig();
        // The new, default struct is still serialised and sent as an argument; only the reply
        // decides what is stored.
        init_dpdConfigStruct(rw, ref dpdConfig);
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    public void getDpdStatus(TXCHANNEL txChannel, out MykDpdStatus dpdStatus)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_getDpdStatus," + (UInt32)txChannel);

        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.getDpdStatus: " + resp);
        }


        // The reply must hold at least seven comma-separated decimal values; "0,12,3,40,5,6,7"
        // gives ErrorStatus 0, TrackCount 12, ModelErrorPercent 3, ExtPathDelay 40,
        // MaxAdaptationCurrent 5, MaxAdaptation 6 and IterCount 7. Fewer fields, or any
        // non-numeric field, throws.
        List<UInt32> responses = resp.Split(',').Select(n => UInt32.Parse(n)).ToList();
        dpdStatus = new MykDpdStatus();
        dpdStatus.ErrorStatus = responses[0];
        dpdStatus.TrackCount = responses[1];
        dpdStatus.ModelErrorPercent = responses[2];
        dpdStatus.ExtPathDelay = responses[3];
        dpdStatus.MaxAdaptationCurrent = responses[4];
        dpdStatus.MaxAdaptation = responses[5];
        dpdStatus.IterCount = responses[6];

      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Channel and state are sent in decimal, and only an exact ack reply counts as success.
    /// </summary>
    public void setDpdActState(TXCHANNEL txChannel, byte actState)
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_setDpdActState," + (UInt32)txChannel + "," + actState);

        if (resp != ack)
        {
          throw new Exception("ERROR during setting of MYKONOS_setDpdActState: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }

    /// <summary>
    /// Like configDpd, this takes no arguments and applies whatever closed-loop gain control
    /// settings were last written through init_clgcConfigStruct.
    /// </summary>
    public void configClgc()
    {
      if (hw.Connected)
      {
        resp = hw.Query("runapifunction MYKONOS_configClgc");

        if (resp.Contains("ERROR"))
        {
          throw new Exception("ERROR during Mykonos.configClgc: " + resp);
        }
      }
      else
      {
        throw new InvalidOperationException("No Hardware Connection");
      }
    }
  }
}
