/*
 * Holds the pin-driven Tx attenuation step size, increment and decrement pins, and an enable byte,
 * and saves them to a comma-separated line and reads them back in the same order.
 */
using System;
using System.Linq;
using DorreRex;

namespace DorreRex
{
    public class TxAttenCtrlPin
    {
        public byte StepSize;
        public GpioSel TxAttenIncPin;
        public GpioSel TxAttenDecPin;
        public byte Enable;

        /// <summary>
        /// Constructor
        /// </summary>
        public TxAttenCtrlPin()
        {
            StepSize = 0;
            TxAttenIncPin = GpioSel.TAL_GPIO_00;
            TxAttenDecPin = GpioSel.TAL_GPIO_00;
            Enable = 0;
        }

        /// <summary>
        /// Convert structure members to a string
        /// </summary>
        public override string ToString()
        {
            // StepSize 4, pins TAL_GPIO_05 and TAL_GPIO_06, Enable 1 give "4,5,6,1".
            return StepSize.ToString() + "," +
                   (uint)TxAttenIncPin + "," +
                   (uint)TxAttenDecPin + "," +
                   Enable.ToString();
        }

        /// <summary>
        /// Convert from a string
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] values = stringToParse.Split(',');

            // Exactly four values are needed; five, as from an RxGainCtrlPin line, throw before
            // any field is set.
            if (values.Length != 4)
            {
                throw new InvalidNumArgsException("Incorrect number of comma separated values");
            }

            int i = 0;

            // Fields are assigned in turn, so a parse failure leaves the earlier ones updated.
            StepSize = byte.Parse(values[i++]);
            TxAttenIncPin = (GpioSel)uint.Parse(values[i++]);
            TxAttenDecPin = (GpioSel)uint.Parse(values[i++]);
            Enable = byte.Parse(values[i++]);
        }
    }
}
