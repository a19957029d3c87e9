/*
 * Holds the two pin-driven Rx gain steps, the increment and decrement pins, and an enable byte. It
 * saves them to one comma-separated line and reads them back in the same order.
 */
using System;
using System.Linq;
using DorreRex;

namespace DorreRex
{
    public class RxGainCtrlPin
    {
        public byte IncStep;
        public byte DecStep;
        public GpioSel RxGainIncPin;
        public GpioSel RxGainDecPin;
        public byte Enable;

        /// <summary>
        /// Constructor
        /// </summary>
        public RxGainCtrlPin()
        {
            IncStep = 0;
            DecStep = 0;
            RxGainIncPin = GpioSel.TAL_GPIO_00;
            RxGainDecPin = GpioSel.TAL_GPIO_00;
            Enable = 0;
        }

        /// <summary>
        /// Convert structure members to a string
        /// </summary>
        public override string ToString()
        {
            // Pins are written as numbers, not names: IncStep 2, DecStep 1, pins TAL_GPIO_03 and
            // TAL_GPIO_04, Enable 1 gives "2,1,3,4,1", and the defaults give "0,0,0,0,0".
            return IncStep.ToString() + "," +
                   DecStep.ToString() + "," +
                   (uint)RxGainIncPin + "," +
                   (uint)RxGainDecPin + "," +
                   Enable.ToString();
        }

        /// <summary>
        /// Convert from a string
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] values = stringToParse.Split(',');

            // A trailing comma or a blank string gives the wrong count, so both throw before any
            // field changes.
            if (values.Length != 5)
            {
                throw new InvalidNumArgsException("Incorrect number of comma separated values");
            }

            int i = 0;

            // Fields are set one by one, so a value that fails byte.Parse (text, or above 255)
            // throws after the earlier fields are already overwritten.
            IncStep = byte.Parse(values[i++]);
            DecStep = byte.Parse(values[i++]);
            RxGainIncPin = (GpioSel)uint.Parse(values[i++]);
            RxGainDecPin = (GpioSel)uint.Parse(values[i++]);
            Enable = byte.Parse(values[i++]);
        }
    }
}
