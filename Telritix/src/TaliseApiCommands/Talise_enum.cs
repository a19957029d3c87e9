/*
 * Gives the Talise calibration mask members fixed UInt32 names and defines run-mode and GPIO-mode
 * enums. The constants read their values from Talise.CalMask at compile time and store no state.
 */
using System;
using DorreRex;

namespace TaliseApiCommands
{
    public static class Talise_enum
    {
        /// <summary>
        /// No values are given, so SINGLE is 0 and CONTINUOUS is 1; reordering the members changes
        /// both numbers.
        /// </summary>
        public enum FH_RUN_MODE
        {
            SINGLE,
            CONTINUOUS,
        };

        public enum GPIO_MODE
        {
            /// <summary>
            /// The values are set explicitly and are not contiguous, so an integer cast yields
            /// these codes, e.g. GPIO_SLICER_OUT_MODE becomes 10.
            /// </summary>
            GPIO_MONITOR_MODE = 0x00,
            GPIO_BITBANG_MODE = 0x03,
            GPIO_ARM_OUT_MODE = 0x09,
            GPIO_SLICER_OUT_MODE = 0x0A
        };

        // Init calibration bits under their C names (Talise.CalMask has them by Description).
        public const UInt32 TAL_TX_BB_FILTER = (UInt32)Talise.CalMask.TxBaseBandFilter;
        /// <summary>
        /// Because these are const, their values are compiled into any calling assembly, which must
        /// be rebuilt after a CalMask change.
        /// </summary>
        public const UInt32 TAL_ADC_TUNER = (UInt32)Talise.CalMask.AdcTuner;
        public const UInt32 TAL_TIA_3DB_CORNER = (UInt32)Talise.CalMask.Tia3dBCorner;
        public const UInt32 TAL_DC_OFFSET = (UInt32)Talise.CalMask.DcOffset;
        public const UInt32 TAL_TX_ATTENUATION_DELAY = (UInt32)Talise.CalMask.TxAttenuationDelay;
        public const UInt32 TAL_RX_GAIN_DELAY = (UInt32)Talise.CalMask.RxGainDelay;
        public const UInt32 TAL_FLASH_CAL = (UInt32)Talise.CalMask.FlashCal;
        public const UInt32 TAL_PATH_DELAY = (UInt32)Talise.CalMask.PathDelay;
        public const UInt32 TAL_TX_LO_LEAKAGE_INTERNAL = (UInt32)Talise.CalMask.TxLoLeakageInternal;
        public const UInt32 TAL_TX_LO_LEAKAGE_EXTERNAL = (UInt32)Talise.CalMask.TxLoLeakageExternal;
        public const UInt32 TAL_TX_QEC_INIT = (UInt32)Talise.CalMask.TxQecInit;
        public const UInt32 TAL_LOOPBACK_RX_LO_DELAY = (UInt32)Talise.CalMask.LoopbackRxLoDelay;
        public const UInt32 TAL_LOOPBACK_RX_RX_QEC_INIT = (UInt32)Talise.CalMask.LoopbackRxRxQecInit;
        public const UInt32 TAL_RX_LO_DELAY = (UInt32)Talise.CalMask.RxLoDelay;
        public const UInt32 TAL_RX_QEC_INIT = (UInt32)Talise.CalMask.RxQecInit;
        public const UInt32 TAL_RX_PHASE_CORRECTION = (UInt32)Talise.CalMask.RxPhaseCorrection;
        public const UInt32 TAL_ORX_LO_DELAY = (UInt32)Talise.CalMask.ORxLoDelay;
        public const UInt32 TAL_ORX_QEC_INIT = (UInt32)Talise.CalMask.ORxQecInit;
        public const UInt32 TAL_TX_DAC = (UInt32)Talise.CalMask.TxDac;
        /// <summary>
        /// The cast is evaluated as a checked constant, so a negative or over-range CalMask value
        /// stops the build.
        /// </summary>
        public const UInt32 TAL_ADC_STITCHING = (UInt32)Talise.CalMask.AdcStitching;
    }
}
