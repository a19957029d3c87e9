/*
 * Holds the Rx data output format settings: the format mode, floating-point encoding, internal and
 * external slicer options, external LNA gain and temperature compensation. The constructor sets
 * defaults, ToString writes all fifteen settings as one comma-separated line of numbers, and
 * FromString reads a line in that same order back into the properties. Enums are written as their
 * underlying numbers, so the values given in each enum fix what a saved line means.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DorreRex;
using System.IO.Ports;

namespace DorreRex
{
    /// <summary>
    /// Every setting is a public property with no checks, so any combination can be set and saved.
    /// </summary>
    public class TaliseRxDataFormat
    {
        // Cmos Float Attenuation Settings
        public enum FpAttenSteps
        {
            /// <summary>
            /// The number written is not the decibel value: 0dB is 0, the minus steps are 1 to 3,
            /// and the positive steps are 4 to 7, so FpAtten6dB saves as "7" and FpAtten24dB as
            /// "4".
            /// </summary>
            [Description("TAL_FPATTEN_24DB")]
            FpAtten24dB = 4,
            [Description("TAL_FPATTEN_18DB")]
            FpAtten18dB = 5,
            [Description("TAL_FPATTEN_12DB")]
            FpAtten12dB = 6,
            [Description("TAL_FPATTEN_6DB")]
            FpAtten6dB = 7,
            [Description("TAL_FPATTEN_0DB")]
            FpAtten0dB = 0,
            [Description("TAL_FPATTEN_MINUS6DB")]
            FpAttenMinus6dB = 1,
            [Description("TAL_FPATTEN_MINUS12DB")]
            FpAttenMinus12dB = 2,
            [Description("TAL_FPATTEN_MINUS18DB")]
            FpAttenMinus18dB = 3
        }

        // Embedded Bit Locations
        public enum EmbeddedBits
        {
            /// <summary>
            /// Slicer bits embedded at the MSB use the odd values 1 and 3, and at the LSB use 2 and
            /// 4.
            /// </summary>
            [Description("TAL_NO_EMBEDDED_SLICER_BITS")]
            NoEmbeddedSlicerBits = 0,
            [Description("TAL_EMBED_1_SLICERBIT_AT_MSB")]
            Embed1SlicerBitAtMsb = 1,
            [Description("TAL_EMBED_1_SLICERBIT_AT_LSB")]
            Embed1SlicerBitAtLsb = 2,
            [Description("TAL_EMBED_2_SLICERBITS_AT_MSB")]
            Embed2SlicerBitsAtMsb = 3,
            [Description("TAL_EMBED_2_SLICERBITS_AT_LSB")]
            Embed2SlicerBitsAtLsb = 4
        }

        // Data format modes of Rx output
        public enum RxDataFormatModes
        {
            /// <summary>
            /// Values 0 to 4 are what FormatSelect writes as the first number of the saved line.
            /// </summary>
            [Description("TAL_GAIN_COMPENSATION_DISABLED")]
            GainCompensationDisabled = 0,
            [Description("TAL_GAIN_WITH_FLOATING_POINT")]
            GainWithFloatingPoint = 1,
            [Description("TAL_GAIN_WITH_INTSLICER_NOGPIO")]
            GainWithIntSlicerNoGpio = 2,
            [Description("TAL_GAIN_WITH_INTSLICER")]
            GainWithIntSlicer = 3,
            [Description("TAL_GAIN_WITH_EXTSLICER")]
            GainWithExtSlicer = 4
        }

        /// <summary>
        /// Each resolution has a pair, two's complement then signed, so the even value is two's
        /// complement and the next odd one is signed.
        /// </summary>
        public enum IntSampleRes
        {
            [Description("TAL_INTEGER_12BIT_2SCOMP")]
            Integer12Bit2sComp = 0,
            [Description("TAL_INTEGER_12BIT_SIGNED")]
            Integer12BitSigned = 1,
            [Description("TAL_INTEGER_16BIT_2SCOMP")]
            Integer16Bit2sComp = 2,
            [Description("TAL_INTEGER_16BIT_SIGNED")]
            Integer16BitSigned = 3,
            [Description("TAL_INTEGER_24BIT_2SCOMP")]
            Integer24Bit2sComp = 4,
            [Description("TAL_INTEGER_24BIT_SIGNED")]
            Integer24BitSigned = 5
        }

        public enum ExtGainStepSize
        {
            [Description("TAL_EXTSLICER_STEPSIZE_1DB")]
            ExtSlicerStepsize1dB = 0,
            [Description("TAL_EXTSLICER_STEPSIZE_2DB")]
            ExtSlicerStepsize2dB = 1,
            [Description("TAL_EXTSLICER_STEPSIZE_3DB")]
            ExtSlicerStepsize3dB = 2,
            [Description("TAL_EXTSLICER_STEPSIZE_4DB")]
            ExtSlicerStepsize4dB = 3
        }

        public enum Rx1ExtSlicerGpioSelect
        {
            /// <summary>
            /// The three pins in each name follow the value: 0 selects GPIO 0 to 2, 1 selects 5 to
            /// 7, 2 selects 8 to 10, and 3 disables.
            /// </summary>
            [Description("TAL_EXTSLICER_RX1_GPIO0_1_2")]
            ExtSlicerRx1Gpio0_1_2 = 0,
            [Description("TAL_EXTSLICER_RX1_GPIO5_6_7")]
            ExtSlicerRx1Gpio5_6_7 = 1,
            [Description("TAL_EXTSLICER_RX1_GPIO8_9_10")]
            ExtSlicerRx1Gpio8_9_10 = 2,
            [Description("TAL_EXTSLICER_RX1_GPIO_DISABLE")]
            ExtSlicerRx1GpioDisable = 3
        }

        public enum Rx2ExtSlicerGpioSelect
        {
            [Description("TAL_EXTSLICER_RX2_GPIO11_12_13")]
            ExtSlicerRx2Gpio11_12_13 = 0,
            [Description("TAL_EXTSLICER_RX2_GPIO5_6_7")]
            ExtSlicerRx2Gpio5_6_7 = 1,
            /// <summary>
            /// Value 2 is not defined here, so the disable value is 3, matching the Rx1 disable
            /// value.
            /// </summary>
            [Description("TAL_EXTSLICER_RX2_GPIO_DISABLE")]
            ExtSlicerRx2GpioDisable = 3
        }

        // Define Rounding to use in conjunction with encoding
        public enum FpRoundingModes
        {
            [Description("TAL_ROUND_TO_EVEN")]
            RoundToEven = 0,
            [Description("TAL_ROUNDTOWARDS_POSITIVE")]
            RoundTowardsPositive = 1,
            [Description("TAL_ROUNDTOWARDS_NEGATIVE")]
            RoundTowardsNegative = 2,
            [Description("TAL_ROUNDTOWARDS_ZERO")]
            RoundTowardsZero = 3,
            [Description("TAL_ROUND_FROM_EVEN")]
            RoundFromEven = 4
        }

        // Define Exponent to use in conjunction with floating point output
        public enum FpExponentModes
        {
            /// <summary>
            /// The value is the exponent bit count minus two, so FiveExponentBits saves as "3".
            /// </summary>
            [Description("TAL_2_EXPONENTBITS")]
            TwoExponentBits = 0,
            [Description("TAL_3_EXPONENTBITS")]
            ThreeExponentBits = 1,
            [Description("TAL_4_EXPONENTBITS")]
            FourExponentBits = 2,
            [Description("TAL_5_EXPONENTBITS")]
            FiveExponentBits = 3
        }

        // Properties of TaliseRxDataFormat class
        public RxDataFormatModes FormatSelect { get; set; }

        // Floating Point Settings
        public FpRoundingModes FpRoundMode { get; set; }
        /// <summary>
        /// The byte settings are written as plain decimal and parsed with byte.Parse, so each must
        /// be 0 to 255 in a saved line.
        /// </summary>
        public byte FpDataFormat { get; set; }
        public byte FpEncodeNan { get; set; }
        public FpExponentModes FpNumExpBits { get; set; }
        public byte FpHideLeadingOne { get; set; }
        public FpAttenSteps FpRx1Atten { get; set; }
        public FpAttenSteps FpRx2Atten { get; set; }

        // Internal Q Slicer Settings
        public EmbeddedBits IntEmbeddedBits { get; set; }
        public IntSampleRes IntSampleResolution { get; set; }

        // External Q Slicer Settings
        public ExtGainStepSize ExtPinStepSize { get; set; }
        public Rx1ExtSlicerGpioSelect Rx1GpioSelect { get; set; }
        public Rx2ExtSlicerGpioSelect Rx2GpioSelect { get; set; }

        // External LNA Settings
        public byte ExternalLnaGain { get; set; }

        // Temperature Compenstation
        public byte TempCompensationEnable { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public TaliseRxDataFormat()
        {
            // The defaults serialize to "0,0,0,0,0,0,0,0,0,2,0,3,3,0,0": the 16-bit two's
            // complement resolution is 2 and both slicer GPIO selects are disabled at 3.
            FormatSelect = RxDataFormatModes.GainCompensationDisabled;
            FpRoundMode = FpRoundingModes.RoundToEven;
            FpDataFormat = 0;
            FpEncodeNan = 0;
            FpNumExpBits = FpExponentModes.TwoExponentBits;
            FpHideLeadingOne = 0;
            FpRx1Atten = FpAttenSteps.FpAtten0dB;
            FpRx2Atten = FpAttenSteps.FpAtten0dB;
            IntEmbeddedBits = EmbeddedBits.NoEmbeddedSlicerBits;
            IntSampleResolution = IntSampleRes.Integer16Bit2sComp;
            ExtPinStepSize = ExtGainStepSize.ExtSlicerStepsize1dB;
            Rx1GpioSelect = Rx1ExtSlicerGpioSelect.ExtSlicerRx1GpioDisable;
            Rx2GpioSelect = Rx2ExtSlicerGpioSelect.ExtSlicerRx2GpioDisable;
            ExternalLnaGain = 0;
            TempCompensationEnable = 0;
        }

        /// <summary>
        /// Convert structure members to a string
        /// </summary>
        public override string ToString()
        {
            // This order is the file format; FromString reads position 0 as FormatSelect up to
            // position 14 as TempCompensationEnable, so a field added or moved here must change
            // there too.
            return ((uint)FormatSelect).ToString() + "," +
                ((uint)FpRoundMode).ToString() + "," +
                FpDataFormat.ToString() + "," +
                FpEncodeNan.ToString() + "," +
                ((uint)FpNumExpBits).ToString() + "," +
                FpHideLeadingOne.ToString() + "," +
                ((uint)FpRx1Atten).ToString() + "," +
                ((uint)FpRx2Atten).ToString() + "," +
                ((uint)IntEmbeddedBits).ToString() + "," +
                ((uint)IntSampleResolution).ToString() + "," +
                ((uint)ExtPinStepSize).ToString() + "," +
                ((uint)Rx1GpioSelect).ToString() + "," +
                ((uint)Rx2GpioSelect).ToString() + "," +
                ExternalLnaGain.ToString() + "," +
                TempCompensationEnable.ToString();
        }

        /// <summary>
        /// Convert from a string in the format specified in ToString above.
        /// Used to build a TaliseRxDataFormat object from a settings file
        /// </summary>
        /// <param name="stringToParse"></param>
        public void FromString(string stringToParse)
        {
            // Split keeps empty entries, so "1,,2" gives three values and the empty one makes its
            // Parse throw.
            string[] values = stringToParse.Split(',');

            // This class throws ArgumentException on a wrong count, not the
            // InvalidNumArgsException the pin classes use.
            if (values.Length != 15)
            {
                throw new ArgumentException("stringToParse parameter has incorrect number of comma separated values");
            }

            // Fixed indices are used instead of a counter, so each line matches one position of
            // ToString.
            FormatSelect = (RxDataFormatModes)uint.Parse(values[0]);
            FpRoundMode = (FpRoundingModes)uint.Parse(values[1]);
            FpDataFormat = byte.Parse(values[2]);
            FpEncodeNan = byte.Parse(values[3]);
            FpNumExpBits = (FpExponentModes)uint.Parse(values[4]);
            FpHideLeadingOne = byte.Parse(values[5]);
            FpRx1Atten = (FpAttenSteps)uint.Parse(values[6]);
            FpRx2Atten = (FpAttenSteps)uint.Parse(values[7]);
            IntEmbeddedBits = (EmbeddedBits)uint.Parse(values[8]);
            IntSampleResolution = (IntSampleRes)uint.Parse(values[9]);
            ExtPinStepSize = (ExtGainStepSize)uint.Parse(values[10]);
            Rx1GpioSelect = (Rx1ExtSlicerGpioSelect)uint.Parse(values[11]);
            Rx2GpioSelect = (Rx2ExtSlicerGpioSelect)uint.Parse(values[12]);
            ExternalLnaGain = byte.Parse(values[13]);
            // Properties are set in order, so a bad value throws after earlier properties have
            // already been replaced.
            TempCompensationEnable = byte.Parse(values[14]);
        }
    }
}
