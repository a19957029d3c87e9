using System;
using System.Linq;
using System.Text;

namespace DorreRex
{
    /// <summary>
    /// Holds settings for a specific Gpio pin. Polarity - 0: Active High; 1: Active Low
    /// Enable - Turns pin from GPIO to a specified output directions
    /// </summary>
    public class FpgaTddGpioPinSettings
    {
        public FpgaGpioSel GpioPinSel { get; set; }
        public byte Polarity { get; set; }
        public byte Enable { get; set; }

        /// <summary>
        /// Defaults the GPIO pin select and disables output and sets polarity to active high
        /// </summary>
        public FpgaTddGpioPinSettings()
        {
            GpioPinSel = FpgaGpioSel.FPGA_GPIO_00;
            Polarity = (byte)0;
            Enable = (byte)0;
        }

        /// <summary>
        /// Sets the GPIO pin select, polarity and output enable. Polarity 0: active high 1: active low
        /// Enable: 1 - Enabled for output, 0 - GPIO pin
        /// </summary>
        public FpgaTddGpioPinSettings(FpgaGpioSel gpioPinSel, byte polarity, byte enable)
        {
            GpioPinSel = gpioPinSel;
            Polarity = polarity;
            Enable = enable;
        }

        /// <summary>
        /// Text is "select,polarity,enable", with the select as its numeric enum value. Example:
        /// select 3, active low and enabled gives "3,1,1".
        /// </summary>
        public override string ToString()
        {
            return(((UInt32)GpioPinSel).ToString() + "," +
                   Polarity.ToString() + "," +
                   Enable.ToString());
        }

    }

    public class FpgaTddGpioConfig
    {
        public FpgaTddGpioPinSettings Orx1EnablePin { get; set; }
        public FpgaTddGpioPinSettings Orx2EnablePin { get; set; }
        public FpgaTddGpioPinSettings Orx1TxSel0Pin { get; set; }
        public FpgaTddGpioPinSettings Orx1TxSel1Pin { get; set; }
        public FpgaTddGpioPinSettings Orx2TxSel0Pin { get; set; }
        public FpgaTddGpioPinSettings Orx2TxSel1Pin { get; set; }

        public FpgaTddGpioPinSettings FpgaGpOut0 { get; set; }
        public FpgaTddGpioPinSettings FpgaGpOut1 { get; set; }
        public FpgaTddGpioPinSettings FpgaGpOut2 { get; set; }

        /// <summary>
        /// Every pin starts at the defaults, so ToString meets no null unless a caller assigns one.
        /// </summary>
        public FpgaTddGpioConfig()
        {
            Orx1EnablePin = new FpgaTddGpioPinSettings();
            Orx2EnablePin = new FpgaTddGpioPinSettings();
            Orx1TxSel0Pin = new FpgaTddGpioPinSettings();
            Orx1TxSel1Pin = new FpgaTddGpioPinSettings();
            Orx2TxSel0Pin = new FpgaTddGpioPinSettings();
            Orx2TxSel1Pin = new FpgaTddGpioPinSettings();
            FpgaGpOut0 = new FpgaTddGpioPinSettings();
            FpgaGpOut1 = new FpgaTddGpioPinSettings();
            FpgaGpOut2 = new FpgaTddGpioPinSettings();
        }

        /// <summary>
        /// Nine pins of three values each give 27 comma-separated numbers in this fixed order.
        /// Reordering the terms changes the string.
        /// </summary>
        public override string ToString()
        {
            return (Orx1EnablePin.ToString() + "," +
                    Orx2EnablePin.ToString() + "," +
                    Orx1TxSel0Pin.ToString() + "," +
                    Orx1TxSel1Pin.ToString() + "," +
                    Orx2TxSel0Pin.ToString() + "," +
                    Orx2TxSel1Pin.ToString() + "," +
                    FpgaGpOut0.ToString() + "," +
                    FpgaGpOut1.ToString() + "," +
                    FpgaGpOut2.ToString()) ;
        }
    }

    /// <summary>
    /// This class represents the basic TDD settings for TDD. Timing on/off points are in uS
    /// relative to the TDD frame (Digital Frame Assit Signal).
    /// </summary>
    public class TddTimingBase
    {
        public double OnPtr_us { get; set; }
        public double OffPtr_us { get; set; }
        public byte OffsetFrames { get; set; }
        public byte ActiveFrames { get; set; }
        public byte InactiveFrames { get; set; }

        public TddTimingBase()
        {
            OnPtr_us = 0.0;
            OffPtr_us = 0.0;
            OffsetFrames = 0;
            // ActiveFrames defaults to 1, while the other frame counts default to 0.
            ActiveFrames = 1;
            InactiveFrames = 0;
        }

        /// <summary>
        /// Converts the TDD TX timing settings to array of bytes ordered for a TDD timing update commmand.
        /// Total array size is 11 bytes.
        /// </summary>
        /// <param name="txIqRateDiv4_Hz">The TX path IQ rate in Hz divided by 4. During normal operation this quantity exactly matches the AD9361's digital frame assist signal. The TDD timing is set relative to the frame so this quantity is needed to convert to samples.</param>
        /// <returns>A 11 byte array containing TDD settings ordered for start_set command</returns>
        public virtual byte[] ToBytes(uint txIqRateDiv4_Hz)
        {
            // Layout: bytes 0 to 3 hold the on point in samples and bytes 4 to 7 the off point in
            // samples. Then come the offset, active and inactive frame counts. BitConverter writes
            // in host byte order, little-endian on x86 and x64.
            byte[] rtnBytes = new byte[ 11 ];
            byte[] workingBytes = new byte[4];
            // (2^22) - 1 max 22 bit integer that fits in the FPGA TDD registers
            if (txIqRateDiv4_Hz == 0)
            {
                throw new ArgumentOutOfRangeException("txIqRateDiv4_Hz parameter can not be zero");
            }

            // Microseconds times samples per microsecond gives samples. Example: 30,720,000 Hz is
            // 30.72 samples per us, so an OnPtr_us of 100 becomes 3072.
            double txIqRateMSps = (double)txIqRateDiv4_Hz / 1000000.0;
            // At that rate max_us is 4,194,303 / 30.72, about 136,533.3 us.
            double max_us = (Math.Pow(2.0, 22.0) - 1) / txIqRateMSps;        
   
            if ((OnPtr_us < 0) || (OnPtr_us > max_us))
            {
                throw new ArgumentOutOfRangeException("OnPtr_us parameter is out of range");
            }

            if ((OffPtr_us < 0) || (OffPtr_us > max_us))
            {
                throw new ArgumentOutOfRangeException("OffPtr_us parameter is out of range");
            }

            // Math.Round rounds halves to even. Because the range check caps the count at 2^22 -
            // 1, byte 3 is always 0.
            workingBytes = System.BitConverter.GetBytes((UInt32)Math.Round( OnPtr_us * txIqRateMSps));
            rtnBytes[0] = workingBytes[0];
            rtnBytes[1] = workingBytes[1];
            rtnBytes[2] = workingBytes[2];
            rtnBytes[3] = workingBytes[3];

            workingBytes = System.BitConverter.GetBytes((UInt32)Math.Round(OffPtr_us * txIqRateMSps));
            rtnBytes[4] = workingBytes[0];
            rtnBytes[5] = workingBytes[1];
            rtnBytes[6] = workingBytes[2];
            rtnBytes[7] = workingBytes[3];

            rtnBytes[8] = OffsetFrames;
            rtnBytes[9] = ActiveFrames;
            rtnBytes[10] = InactiveFrames;

            return(rtnBytes);
        }

        /// <summary>
        /// Converts the TDD TX timing from a byte list to a TddTimingBase class. Only
        /// the named parameters in this class are handled.
        /// </summary>
        /// <param name="byteArray">The array of bytes ordered for a set command. Byte array must be 11 bytes</param>
        /// <param name="txIqRateDiv4_Hz">The TX path IQ rate in Hz divided by 4. During normal operation this quantity exactly matches the AD9361's digital frame assist signal. The TDD timing is set relative to the frame so this quantity is needed to convert to samples.</param>
        public virtual void FromBytes(byte[] byteArray, uint txIqRateDiv4_Hz)
        {
            // The rate is converted before the zero check, but nothing divides by it until after
            // the check.
            double txIqRateMSps = (double)txIqRateDiv4_Hz / 1000000.0;

            // Arrays longer than 11 bytes are accepted and the extra bytes are ignored.
            if (byteArray.Length < 11)
            {
                throw new ArgumentOutOfRangeException("byteArray parameter must have 11 bytes");
            }

            if (txIqRateDiv4_Hz == 0)
            {
                throw new ArgumentOutOfRangeException("Paramter txIqRateDiv4_Hz can not be zero");
            }

            // Counts come back divided by the rate, so times snap to the sample grid. Example: at
            // 30.72 samples per us, 100.01 us is sent as 3072 and reads back as 100.0 us.
            OnPtr_us = ((double)BitConverter.ToUInt32(byteArray, 0) / txIqRateMSps);
            OffPtr_us = ((double)BitConverter.ToUInt32(byteArray, 4) / txIqRateMSps);
            OffsetFrames = byteArray[ 8 ];
            ActiveFrames = byteArray[ 9 ];
            InactiveFrames = byteArray[ 10 ];
            
        }
    }

    /// <summary>
    /// This class represents the basic TDD settings for TDD. Timing on/off points are in uS
    /// relative to the TDD frame (Digital Frame Assit Signal). The class also includes the DSP
    /// data path delay in uS. As a positive value increases the interpolator delay, it goes out 
    /// and the TDD on/off point shifts later in time. As a negative value it decreases the interpolator
    /// delay, it move the on/off point later in time.
    /// </summary>
    public class TddTiming : TddTimingBase
    {

        public double DataPathDel_us { get; set; }

        public TddTiming()
        {
            DataPathDel_us = 0.0;
        }

        /// <summary>
        /// Converts the TDD TX timing settings to array of bytes ordered for a TDD timing update commmand.
        /// Total array size is 15 bytes.
        /// </summary>
        /// <param name="txIqRateDiv4_Hz">The TX path IQ rate in Hz divided by 4. During normal operation this quantity exactly matches the AD9361's digital frame assist signal. The TDD timing is set relative to the frame so this quantity is needed to convert to samples.</param>
        /// <returns>A 15 byte array containing TDD settings ordered for start_set command</returns>
        /// <see cref="TddTimingBase.ToBytes"/>
        public override byte[] ToBytes(uint txIqRateDiv4_Hz)
        {
            // The base call runs first, so its rate and on/off range errors surface before the
            // delay check. Its 11 bytes are copied unchanged, and the delay fills bytes 11 to 14.
            byte[] baseBytes = base.ToBytes(txIqRateDiv4_Hz);
            byte[] workingBytes = new byte[4];
            byte[] rtnArray = new byte[baseBytes.Length + workingBytes.Length];
            // -(2^21) to (2^21) - 1 range of a signed 22 bit integer that fits in the FPGA TDD registers

            if (txIqRateDiv4_Hz == 0)
            {
                throw new ArgumentOutOfRangeException("txIqRateDiv4_Hz parameter can not be zero");
            }
            
            double txIqRateMSps = (double)txIqRateDiv4_Hz / 1000000.0;
            // Example: at 30.72 samples per us the delay may range from -2,097,152 / 30.72, about
            // -68,266.7 us, to 2,097,151 / 30.72, about 68,266.6 us.
            double max_us = (Math.Pow(2.0, 21.0) - 1) / txIqRateMSps;
            double min_us = (-1 * Math.Pow(2.0, 21.0) / txIqRateMSps);

            if ((DataPathDel_us > max_us) || (DataPathDel_us < min_us))
            {
                throw new ArgumentOutOfRangeException("DataPathDel_us parameter is out of range");
            }

            for (byte i = 0; i < baseBytes.Length; i++)
            {
                rtnArray[i] = baseBytes[i];
            }

            // The count is signed and written as a full 32-bit two's complement value, so for a
            // negative delay byte 14 is 0xFF.
            workingBytes = System.BitConverter.GetBytes((Int32)Math.Round(DataPathDel_us * txIqRateMSps));
            rtnArray[baseBytes.Length] = workingBytes[0];
            rtnArray[baseBytes.Length + 1] = workingBytes[1];
            rtnArray[baseBytes.Length + 2] = workingBytes[2];
            rtnArray[baseBytes.Length + 3] = workingBytes[3];

            return (rtnArray);
        }

        /// <summary>
        /// Converts the TDD TX timing from a byte list to a TddTiming class. Only
        /// the named parameters in this class are handled.
        /// </summary>
        /// <param name="byteArray">The array of bytes ordered for a set command. Byte array must be 15 bytes</param>
        /// <param name="txIqRateDiv4_Hz">The TX path IQ rate in Hz divided by 4. During normal operation this quantity exactly matches the AD9361's digital frame assist signal. The TDD timing is set relative to the frame so this quantity is needed to convert to samples.</param>
        /// <see cref="TddTimingBase.FromBytes"/>
        public override void FromBytes(byte[] byteArray, uint txIqRateDiv4_Hz)
        {
            double txIqRateMSps = (double)txIqRateDiv4_Hz / 1000000.0;

            // These checks throw ArgumentException, while the base overload throws
            // ArgumentOutOfRangeException. The latter derives from the former, so catching
            // ArgumentException covers both.
            if (byteArray.Length < 15)
            {
                throw new ArgumentException("byteArray parameter must have 15 bytes");
            }

            if (txIqRateDiv4_Hz == 0)
            {
                throw new ArgumentException("Paramter txIqRateDiv4_Hz can not be zero");
            }

            base.FromBytes(byteArray, txIqRateDiv4_Hz);
            // Bytes 11 to 14 are read as signed, so a negative delay written by ToBytes reads back
            // negative.
            DataPathDel_us = ((double)BitConverter.ToInt32(byteArray, 11) / txIqRateMSps);          

        }       
    }
}
