/*
 * Holds a Tx NCO selection and each channel's tone frequency and phase, and saves them to a
 * comma-separated line and reads them back. FromString takes its expected count from the class's
 * public fields through reflection.
 */
using System;
using System.Linq;

namespace DorreRex
{
    /// <summary>
    /// this class encapsulate single TxNcoShifterCfg info 
    /// </summary>
    public class TxNcoShifterCfg
    {
        // Actual parameters
        public TxNCOSelect EnableNco;
        /// <summary>
        /// Frequencies and phases are Int32 and parsed with Int32.Parse, so negative values are
        /// kept.
        /// </summary>
        public Int32 Tx1ToneFreq_kHz;
        public Int32 Tx2ToneFreq_kHz;
        public Int32 tx1TonePhaseDeg;
        public Int32 tx2TonePhaseDeg;

        /// <summary>
        /// Constructor
        /// </summary>
        public TxNcoShifterCfg()
        {
            // The defaults save as "0,0,0,0,0".
            EnableNco = TxNCOSelect.TAL_TXNCO_DISABLE;
            Tx1ToneFreq_kHz = 0;
            Tx2ToneFreq_kHz = 0;
            tx1TonePhaseDeg = 0;
            tx2TonePhaseDeg = 0;
        }

        /// <summary>
        /// Convert structure members to a string
        /// </summary>
        public override string ToString()
        {
            // EnableNco is written as a byte: TX1 enabled, 10000 kHz on Tx1 and 90 degrees gives
            // "1,10000,0,90,0".
            return ((byte)EnableNco).ToString() + "," +
                   Tx1ToneFreq_kHz.ToString() + "," +
                   Tx2ToneFreq_kHz.ToString() + "," +
                   tx1TonePhaseDeg.ToString() + "," +
                   tx2TonePhaseDeg.ToString();
        }

        /// <summary>
        /// Convert from a string
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] values = stringToParse.Split(',');

            // GetFields returns the five public fields, so the count is 5; adding any public field
            // raises it even if ToString and FromString are left unchanged.
            if (values.Length != this.GetType().GetFields().Count())
            {
                throw new InvalidNumArgsException("Incorrect number of comma separated values");
            }

            int i = 0;
            // The selection is parsed as a byte, so text over 255 throws, while 4 to 255 are cast
            // without a check.
            EnableNco = (TxNCOSelect)byte.Parse(values[i++]);
            Tx1ToneFreq_kHz = Int32.Parse(values[i++]);
            Tx2ToneFreq_kHz = Int32.Parse(values[i++]);
            tx1TonePhaseDeg = Int32.Parse(values[i++]);
            tx2TonePhaseDeg = Int32.Parse(values[i++]);
        }
    }
}
