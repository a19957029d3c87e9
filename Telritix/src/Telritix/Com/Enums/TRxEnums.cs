/*
 * Defines the option sets used to set up signal generation: bit widths for the transmit interface
 * and the DAC, a frame-length multiplier, and a file layout choice.
 */
namespace Telritix.Com.Enums
{
    public class TRxEnums
    {
        /// <summary>
        /// Each member's value is its bit count. Signal computes 2^value / 2 from it, so
        /// SIXTEEN_BIT gives 65536 / 2 = 32768.
        /// </summary>
        public enum TransmissionResolutionEnum : int
        {
            NOT_SET = 0,
            EIGHT_BIT = 8,
            TEN_BIT = 10,
            TWELVE_BIT = 12,
            FOURTEEN_BIT = 14,
            SIXTEEN_BIT = 16,
            EIGHTEEN_BIT = 18,
            TWENTY_BIT = 20,
            TWENTYTWO_BIT = 22,
            TWENTYFOUR_BIT = 24
        };

        public enum DacResolutionEnum : int
        {
            NOT_SET = 0,
            EIGHT_BIT = 8,
            TEN_BIT = 10,
            TWELVE_BIT = 12,
            FOURTEEN_BIT = 14,
            SIXTEEN_BIT = 16,
            EIGHTEEN_BIT = 18,
            TWENTY_BIT = 20,
            TWENTYTWO_BIT = 22,
            TWENTYFOUR_BIT = 24
        };

        /// <summary>
        /// Signal multiplies these values by the sample rate in MHz to get the frame length, e.g.
        /// 491.52 MHz × 100 = 49152 samples.
        /// </summary>
        public enum ArraySizeEnum : int
        {
            NOT_SET = 0,
            ONE_HUNDRED = 100,
            TWO_HUNDRED = 200,
            THREE_HUNDRED = 300,
            FOUR_HUNDRED = 400,
            FIVE_HUNDRED = 500
        };

        public enum FileOptionEnum : int
        {
            AddHeader = 1,
            NoHeader_TabDelimited = 2,
            NoHeader_CommaDelimited = 3
        };
    }
}
