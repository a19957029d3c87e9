/*
 * Declares the enumerations Mykonos uses for dividers, channels, pin modes, wait events, tracking
 * calibrations and attenuation steps; the profile parser maps divider texts onto VCODIV.
 */
namespace DorreRex
{
    public sealed partial class Mykonos
    {
        public enum VCODIV { VCODIV_1, VCODIV_1p5, VCODIV_2, VCODIV_3 };
        public enum TXCHANNEL { TXOFF, TX1, TX2, TX1_TX2 };
        public enum TX_RX_PINMODE { SPI, PIN };
        /// <summary>
        /// Numbering starts at 1, so SNIFFER_B is 2 and SNIFFER_C is 3.
        /// </summary>
        public enum SNIFFER_CHANNEL {SNIFFER_A = 1, SNIFFER_B, SNIFFER_C };
        public enum RX_SLICER {GPIO_0_1_2, GPIO_5_6_7, GPIO_8_9_10, GPIO_11_12_13 };
        public enum WAIT_EVENT {
            CALPLL_LOCK, CLKPLLCP, CLKPLL_LOCK,
            RF_RXPLLCP, RF_RXPLL_LOCK,RF_TXPLLCP,
            RF_TXPLL_LOCK, RF_SNIFFERPLLCP, RF_SNIFFERPLL_LOCK,
            RXBBF_CALDONE, TXBBF_CALDONE, RX_RFDC_CALDONE,
            RX_ADCTUNER_CALDONE, RX1_ADCPROFILE, RX2_ADCPROFILE,
            ORX_ADCPROFILE, RCAL_CALDONE, ARMBUSY, INITARM_DONE
        };
        /// <summary>
        /// Bit flags, one bit per calibration, combined with bitwise OR; the bits 0x4000 and 0x8000
        /// are not assigned here.
        /// </summary>
        public enum TRACKING_CALMASK
        {
            NO_CALS_ENABLED = 0,
            RX1_QEC = 0x0001,
            RX2_QEC = 0x0002,
            ORX1_QEC = 0x0004,
            ORX2_QEC = 0x0008,
            TX1_LOL = 0x0010,
            TX2_LOL = 0x0020,
            TX1_QEC = 0x0040,
            TX2_QEC = 0x0080,
            TX1_DPD = 0x0100,
            TX2_DPD = 0x0200,
            TX1_CLGC = 0x0400,
            TX2_CLGC = 0x0800,
            TX1_VSWR = 0x1000,
            TX2_VSWR = 0x2000,
            ORX1_QEC_SNLO = 0x10000,
            ORX2_QEC_SNLO = 0x20000,
            SRX_QEC = 0x40000
        };
        public enum TXATTENSTEPSIZE {TXATTEN_0P05_DB, TXATTEN_0P1_DB, TXATTEN_0P2_DB, TXATTEN_0P4_DB};        
    }
}
