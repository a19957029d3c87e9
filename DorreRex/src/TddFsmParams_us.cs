/*
 * Holds the settings of a TDD state machine, given in microseconds, and turns them into a byte
 * array whose time values are counts of clock ticks at a rate the caller supplies. ToBytes writes
 * the three flag bytes and the frame length itself, then appends the output of each nested timing
 * object's own ToBytes in a fixed order. The offsets in the property comments hold only while that
 * order matches the declaration order. The constructor gives every nested timing a fresh instance,
 * so a new object can be serialized without further setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DorreRex
{
    /// <summary>
    /// Settings for the TDD state machine in microseconds, serialized by ToBytes into a fixed
    /// 319-byte layout (each TddTiming 15 bytes, each TddTimingBase 11).
    /// </summary>
    public class TddFsmParams_us
    {
        /// <summary>
        /// 0-disable TDD FSM second (X2) region. 1-enable second (X2) region.
        /// </summary>
        public byte EnableSecondRegion { get; set; }        // Byte 0

        /// <summary>
        /// Written unchanged as byte 1; its only limit is the range of the byte type.
        /// </summary>
        public byte LoopCount { get; set; }                 // Byte 1
        
        /// <summary>
        /// 0-TDD FSM operation ignores dgpio_trigger. 1-TDD FSM operation waits for dgpio_trigger at end of each TDD frame.
        /// </summary>
        public byte SyncExtTrig { get; set; }               // Byte 2

        /// <summary>
        /// Length of time for which the TDD FSM operation repeats. unit:us
        /// </summary>
        public double FrameCount_us { get; set; }           // Bytes 3:6

        /// <summary>
        /// The six first-region timings are appended in the same order they are declared here,
        /// which is what the trailing offsets assume.
        /// </summary>
        public TddTiming FirstTx1Timing { get; set; }       // Bytes 7:21
        public TddTiming FirstTx2Timing { get; set; }       // Bytes 22:36
        public TddTiming FirstRx1Timing { get; set; }       // Bytes 37:51
        public TddTiming FirstRx2Timing { get; set; }       // Bytes 52:66
        public TddTiming FirstOrx1Timing { get; set; }      // Bytes 67:81
        public TddTiming FirstOrx2Timing { get; set; }      // Bytes 82:96    

        /// <summary>
        /// The four TX-to-ORX pairings use the smaller base type and follow straight after the six
        /// full first-region timings.
        /// </summary>
        public TddTimingBase FirstTx1ToOrx1Timing { get; set; }     // Bytes 97:107
        public TddTimingBase FirstTx2ToOrx1Timing { get; set; }     // Bytes 108:118
        public TddTimingBase FirstTx1ToOrx2Timing { get; set; }     // Bytes 119:129
        public TddTimingBase FirstTx2ToOrx2Timing { get; set; }     // Bytes 130:140

        /// <summary>
        /// The second-region block repeats the first-region layout. Its bytes are always written,
        /// whatever EnableSecondRegion holds.
        /// </summary>
        public TddTiming SecondTx1Timing { get; set; }      // Bytes 141:155
        public TddTiming SecondTx2Timing { get; set; }      // Bytes 156:170
        public TddTiming SecondRx1Timing { get; set; }      // Bytes 171:185
        public TddTiming SecondRx2Timing { get; set; }      // Bytes 186:200
        public TddTiming SecondOrx1Timing { get; set; }     // Bytes 201:215
        public TddTiming SecondOrx2Timing { get; set; }     // Bytes 216:230

        public TddTimingBase SecondTx1ToOrx1Timing { get; set; }    // Bytes 231:241
        public TddTimingBase SecondTx2ToOrx1Timing { get; set; }    // Bytes 242:252
        public TddTimingBase SecondTx1ToOrx2Timing { get; set; }    // Bytes 253:263
        public TddTimingBase SecondTx2ToOrx2Timing { get; set; }    // Bytes 264:274

        /// <summary>
        /// The three FPGA general-purpose outputs and ExtTrig fill the tail of the array after both
        /// regions.
        /// </summary>
        public TddTimingBase FpgaGpOut0 { get; set; }       // Bytes 275:285
        public TddTimingBase FpgaGpOut1 { get; set; }       // Bytes 286:296
        public TddTimingBase FpgaGpOut2 { get; set; }       // Bytes 297:307

        public TddTimingBase ExtTrig { get; set; }          // Bytes 308:318

        /// <summary>
        /// The defaults are second region off, no loop count, no external-trigger wait and a 10000
        /// µs frame.
        /// </summary>
        public TddFsmParams_us()
        {
            EnableSecondRegion = 0;
            LoopCount = 0;
            SyncExtTrig = 0;
            FrameCount_us = 10000.0;

            FirstTx1Timing = new TddTiming();
            FirstTx2Timing = new TddTiming();
            FirstRx1Timing = new TddTiming();
            FirstRx2Timing = new TddTiming();
            FirstOrx1Timing = new TddTiming();
            FirstOrx2Timing = new TddTiming();

            FirstTx1ToOrx1Timing = new TddTimingBase();
            FirstTx2ToOrx1Timing = new TddTimingBase();
            FirstTx1ToOrx2Timing = new TddTimingBase();
            FirstTx2ToOrx2Timing = new TddTimingBase();

            SecondTx1Timing = new TddTiming();
            SecondTx2Timing = new TddTiming();
            SecondRx1Timing = new TddTiming();
            SecondRx2Timing = new TddTiming();
            SecondOrx1Timing = new TddTiming();
            SecondOrx2Timing = new TddTiming();

            SecondTx1ToOrx1Timing = new TddTimingBase();
            SecondTx2ToOrx1Timing = new TddTimingBase();
            SecondTx1ToOrx2Timing = new TddTimingBase();
            SecondTx2ToOrx2Timing = new TddTimingBase();

            FpgaGpOut0 = new TddTimingBase();
            FpgaGpOut1 = new TddTimingBase();
            FpgaGpOut2 = new TddTimingBase();

            ExtTrig = new TddTimingBase();
            // This is the only nested value changed from its own default. Every other timing keeps
            // whatever its constructor sets.
            ExtTrig.OffPtr_us = 100.0;
        }

        /// <summary>
        /// The rate is the divided-by-four TX IQ rate in Hz. Every microsecond value, here and in
        /// the nested objects, is converted with it.
        /// </summary>
        public Byte[] ToBytes(uint txIqRateDiv4_Hz)
        {
            List<byte> outBytes = new List<byte>();
            Byte[] tempBytes = new Byte[4];

            // A zero rate would give a converter of zero. The frame maximum would then divide by
            // zero, and every tick count would collapse, so the call is rejected first.
            if (txIqRateDiv4_Hz == 0)
            {
                throw new ArgumentOutOfRangeException("txIqRateDiv4_Hz parameter can not be zero");
            }

            // Ticks per microsecond. For example, 30,720,000 Hz gives 30.72.
            double converter = (double)txIqRateDiv4_Hz / 1000000.0;
            // The frame counter is limited to 22 bits even though four bytes are written. At 30.72
            // ticks/µs, (2^22 − 1) / 30.72 ≈ 136533.3 µs is the largest frame accepted.
            double FrameCount_us_max = ((Math.Pow(2, 22) - 1) / converter);


            outBytes.Add(EnableSecondRegion);
            outBytes.Add(LoopCount);
            outBytes.Add(SyncExtTrig);

            // The check runs after the three flag bytes are added, but a throw discards the whole
            // list, so no partial array is returned.
            if ((FrameCount_us < 0) || (FrameCount_us > FrameCount_us_max))
            {
                throw new ArgumentOutOfRangeException("FrameCount_us member is out of range");
            }
            // The value is stored as ticks minus one. A 10000 µs frame at 30.72 ticks/µs gives
            // 307200 − 1 = 307199. BitConverter writes it in the host's byte order.
            tempBytes = BitConverter.GetBytes((uint)Math.Round(FrameCount_us * converter - 1));
            outBytes.AddRange(tempBytes);

            // Each nested object gets the same rate and does its own microsecond-to-tick
            // conversion and range checks.
            outBytes.AddRange(FirstTx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstTx2Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstRx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstRx2Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstOrx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstOrx2Timing.ToBytes(txIqRateDiv4_Hz));

            outBytes.AddRange(FirstTx1ToOrx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstTx2ToOrx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstTx1ToOrx2Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FirstTx2ToOrx2Timing.ToBytes(txIqRateDiv4_Hz));

            outBytes.AddRange(SecondTx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondTx2Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondRx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondRx2Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondOrx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondOrx2Timing.ToBytes(txIqRateDiv4_Hz));

            outBytes.AddRange(SecondTx1ToOrx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondTx2ToOrx1Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondTx1ToOrx2Timing.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(SecondTx2ToOrx2Timing.ToBytes(txIqRateDiv4_Hz));

            outBytes.AddRange(FpgaGpOut0.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FpgaGpOut1.ToBytes(txIqRateDiv4_Hz));
            outBytes.AddRange(FpgaGpOut2.ToBytes(txIqRateDiv4_Hz));

            outBytes.AddRange(ExtTrig.ToBytes(txIqRateDiv4_Hz));

            // The result is a new array. Later changes to the properties do not alter it.
            return outBytes.ToArray();
        }
    }
}
