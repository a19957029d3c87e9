using System;
using System.Linq;

namespace DorreRex
{
    /// <summary>
    /// this class encapsulate single TxNcoTestToneCfg info 
    /// </summary>
    public class TxNcoTestToneCfg
    {
        // Actual parameters
        public byte Enable;
        public Int32 Tx1ToneFreq_kHz;
        public Int32 Tx2ToneFreq_kHz;

        /// <summary>
        /// Constructor
        /// </summary>
        public TxNcoTestToneCfg()
        {
            Enable = 0;
            Tx1ToneFreq_kHz = 0;
            Tx2ToneFreq_kHz = 0;
        }

        /// <summary>
        /// Convert structure members to a string
        /// </summary>
        public override string ToString()
        {
            return Enable.ToString() + "," +
                   Tx1ToneFreq_kHz.ToString() + "," +
                   Tx2ToneFreq_kHz.ToString();
        }

        /// <summary>
        /// Convert from a string
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] values = stringToParse.Split(',');

            // The expected count comes from reflection over public fields, currently three. A new
            // public field raises it, so ToString and the parsing below must gain it too;
            // properties are not counted.
            if (values.Length != this.GetType().GetFields().Count())
            {
                throw new InvalidNumArgsException("Incorrect number of comma separated values");
            }

            int i = 0;
            Enable = byte.Parse(values[i++]);
            // Frequencies are signed kHz values; Int32.Parse accepts negatives.
            Tx1ToneFreq_kHz = Int32.Parse(values[i++]);
            Tx2ToneFreq_kHz = Int32.Parse(values[i++]);
        }
    }
}
