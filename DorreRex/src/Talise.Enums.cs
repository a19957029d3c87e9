/*
 * Declares the enums of the partial class Talise, each member tagged with a System.ComponentModel
 * Description attribute holding a TAL_ style name; FilterName and TrackingCalBatchSize carry none.
 * Two kinds of values appear: plain sequential codes, where the number is a selector and not the
 * quantity in the name, and bit masks, where combined members are the bitwise OR of single-bit
 * members. None has the Flags attribute, so a combination without its own member formats as a bare
 * number in ToString. Members with no explicit value count up from the previous one, so inserting
 * or reordering shifts them.
 */
using System.ComponentModel;

namespace DorreRex
{
    public sealed partial class Talise
    {
        #region Enums

        /// <summary>
        /// Not a single-bit mask: each member is a fixed pattern. The six members with Fovr I, Q or
        /// IQ in the name all set bits 2 and 23, and the six with Phm I, Q or IQ set bit 8. For
        /// example, PhmILsbFovrQLsb is 1 + 4 + 0x20 + 0x100 + 0x800000 = 0x800125.
        /// </summary>
        public enum PhmFovrModes
        {
            [Description("TAL_NOPHM_NOFOVR")]
            NoPhmNoFovr = 0,
            [Description("TAL_PHMI_LSB_FOVRQ_LSB")]
            PhmILsbFovrQLsb = (1 << 0) | (1 << 2) | (1 << 5) | (1 << 8) | (1 << 23),
            [Description("TAL_PHMQ_LSB_FOVRI_LSB")]
            PhmQLsbFovrILsb = (1 << 2) | (1 << 5) | (1 << 6) | (1 << 8) | (1 << 23),
            /// <summary>
            /// Unlike the other Fovr members this one lacks bit 5: 2 + 4 + 0x10 + 0x100 + 0x800000
            /// = 0x800116.
            /// </summary>
            [Description("TAL_PHMIQ_LSB_FOVRIQ_LSBPLUS1")]
            PhmIQLsbFovrIQLsbPlus1 = (1 << 1) | (1 << 2) | (1 << 4) | (1 << 8) | (1 << 23),
            [Description("TAL_NOPHM_FOVRI_LSB")]
            NoPhmFovrILsb = (1 << 2) | (1 << 3) | (1 << 5) | (1 << 23),
            [Description("TAL_NOPHM_FOVRQ_LSB")]
            NoPhmFovrQLsb = (1 << 2) | (1 << 5) | (1 << 23),
            [Description("TAL_NOPHM_FOVRIQ_LSB")]
            NoPhmFovrIQLsb = (1 << 2) | (1 << 3) | (1 << 4) | (1 << 5) | (1 << 23),
            [Description("TAL_PHMI_LSB_NOFOVR")]
            PhmILsbNoFovr = (1 << 0) | (1 << 8),
            [Description("TAL_PHMQ_LSB_NOFOVR")]
            PhmQLsbNoFovr = (1 << 8),
            [Description("TAL_PHMIQ_LSB_NOFOVR")]
            PhmIQLsbNoFovr = (1 << 1) | (1 << 8)
        }

        public enum FovrGpioModes
        {
            [Description("TAL_NOGPIO")]
            NoGpio = 0,
            /// <summary>
            /// Four adjacent bits each: Gpio0_3 is 0xF and Gpio8_11 is 0xF00.
            /// </summary>
            [Description("TAL_GPIO0_3")]
            Gpio0_3 = (1 << 0) | (1 << 1) | (1 << 2) | (1 << 3),
            [Description("TAL_GPIO8_11")]
            Gpio8_11 = (1 << 8) | (1 << 9) | (1 << 10) | (1 << 11)
        }

        public enum FovrMeasModes
        {
            [Description("TAL_FOVR_MAX")]
            FovrMax = 0,
            /// <summary>
            /// Single bit 6 (0x40); FovrMax is 0, so the two differ only in that bit.
            /// </summary>
            [Description("TAL_FOVR_MAG")]
            FovrMag = (1 << 6)
        }

        /// <summary>
        /// A plain two-way code, 0 or 1, so OR-ing members has no meaning here.
        /// </summary>
        public enum ObsRxLoSource
        {
            [Description("TAL_OBSLO_RF_PLL")]
            RfPll = 0,
            [Description("TAL_OBSLO_AUX_PLL")]
            AuxPll = 1
        }

        /// <summary>
        /// Values 0 to 4 are selector codes, not divisors: HsDiv2p5 casts to 1 and HsDiv5 to 4.
        /// </summary>
        public enum HsDiv
        {
            [Description("TAL_HSDIV_2")]
            HsDiv2 = 0,
            [Description("TAL_HSDIV_2P5")]
            HsDiv2p5 = 1,
            [Description("TAL_HSDIV_3")]
            HsDiv3 = 2,
            [Description("TAL_HSDIV_4")]
            HsDiv4 = 3,
            [Description("TAL_HSDIV_5")]
            HsDiv5 = 4,
        }

        /// <summary>
        /// Bit mask with Tx in bits 0 and 1, Rx in bits 2 and 3, ObsRx in bits 4 and 5, and
        /// loopback in bit 7; bit 6 has no member.
        /// </summary>
        public enum FIR
        {
            [Description("TAL_TX1_FIR")]
            Tx1Fir = (1 << 0),
            [Description("TAL_TX2_FIR")]
            Tx2Fir = (1 << 1),
            /// <summary>
            /// Shift binds tighter than |, so this is 1 | 2 = 3.
            /// </summary>
            [Description("TAL_TX1TX2_FIR")]
            Tx1Tx2Fir = (1 << 0 | 1 << 1),
            [Description("TAL_RX1_FIR")]
            Rx1Fir = (1 << 2),
            [Description("TAL_RX2_FIR")]
            Rx2Fir = (1 << 3),
            [Description("TAL_RX1RX2_FIR")]
            Rx1Rx2Fir = (1 << 2) | (1 << 3),
            /// <summary>
            /// 4 + 8 + 0x80 = 0x8C; the ObsRx loopback member below is 0x10 + 0x20 + 0x80 = 0xB0.
            /// </summary>
            [Description("TAL_RX1RX2_LOOPBACK_FIR")]
            RX1Rx2LoopbackFir = (1 << 2) | (1 << 3) | (1 << 7),
            [Description("TAL_OBSRX1_FIR")]
            ObsRx1Fir = (1 << 4),
            [Description("TAL_OBSRX2_FIR")]
            ObsRx2Fir = (1 << 5),
            [Description("TAL_OBSRX1RX2_FIR")]
            ObsRx1Rx2Fir = (1 << 4) | (1 << 5),
            [Description("TAL_OBSRX1RX2_LOOPBACK_FIR")]
            ObsRx1Rx2LoopbackFir = (1 << 4) | (1 << 5) | (1 << 7),
            [Description("TAL_LOOPBACK_FIR")]
            LoopbackFir = (1 << 7)
        }

        /// <summary>
        /// The four RealIf members repeat the first four with bit 2 added: RxDdcDec2 is 3 and
        /// RxDdcDec2RealIf is 3 | 4 = 7.
        /// </summary>
        public enum RxDdcMode
        {
            [Description("TAL_RXDDC_BYPASS")]
            RxDdcBypass = 0,
            [Description("TAL_RXDDC_FILTERONLY")]
            RxDdcFilterOnly = 1,
            [Description("TAL_RXDDC_INT2")]
            RxDdcInt2 = 2,
            [Description("TAL_RXDDC_DEC2")]
            RxDdcDec2 = 3,
            [Description("TAL_RXDDC_BYPASS_REALIF")]
            RxDdcBypassRealIf = 4,
            [Description("TAL_RXDDC_FILTERONLY_REALIF")]
            RxDdcFilterOnlyRealIf = 5,
            [Description("TAL_RXDDC_INT2_REALIF")]
            RxDdcInt2RealIf = 6,
            [Description("TAL_RXDDC_DEC2_REALIF")]
            RxDdcDec2RealIf = 7,
        }

        /// <summary>
        /// Two codes, 0 and 1.
        /// </summary>
        public enum OrxDdcMode
        {
            [Description("TAL_ORXDDC_DISABLED")]
            OrxDdcDisabled = 0,
            [Description("TAL_ORXDDC_SUBSAMPLE_BY2")]
            OrxDdcSubsampleBy2 = 1
        }

        /// <summary>
        /// No explicit values after the first, so the members are 0, 1, 2 and 3 in order.
        /// </summary>
        public enum TxAttenStepSize
        {
            [Description("TAL_TXATTEN_0P05_DB")]
            TxAtten0P05DB = 0,
            [Description("TAL_TXATTEN_0P1_DB")]
            TxAtten0P1DB,
            [Description("TAL_TXATTEN_0P2_DB")]
            TxAtten0P2DB,
            [Description("TAL_TXATTEN_0P4_DB")]
            TxAtten0P4DB
        }

        /// <summary>
        /// Bit mask with one bit per calibration, bits 0 to 9; NoCalsEnabled is 0, so any set of
        /// calibrations is the OR of its members.
        /// </summary>
        public enum TrackingCalMask
        {
            [Description("TAL_TRACK_NONE")]
            NoCalsEnabled = 0,
            [Description("TAL_TRACK_RX1_QEC")]
            Rx1Qec = (1 << 0),
            [Description("TAL_TRACK_RX2_QEC")]
            Rx2Qec = (1 << 1),
            [Description("TAL_TRACK_ORX1_QEC")]
            ORx1Qec = (1 << 2),
            [Description("TAL_TRACK_ORX2_QEC")]
            ORx2Qec = (1 << 3),
            [Description("TAL_TRACK_TX1_LOL")]
            Tx1Lol = (1 << 4),
            [Description("TAL_TRACK_TX2_LOL")]
            Tx2Lol = (1 << 5),
            [Description("TAL_TRACK_TX1_QEC")]
            Tx1Qec = (1 << 6),
            [Description("TAL_TRACK_TX2_QEC")]
            Tx2Qec = (1 << 7),
            [Description("TAL_TRACK_RX1_HD2")]
            Rx1Hd2 = (1 << 8),
            [Description("TAL_TRACK_RX2_HD2")]
            Rx2Hd2 = (1 << 9),
            /// <summary>
            /// 0x3FF sets bits 0 to 9, exactly the OR of the ten single-calibration members above.
            /// </summary>
            [Description("TAL_TRACK_ALL")]
            All = 0x3FF
        }

        /// <summary>
        /// Bits 12 down to 1, listed highest first. Neither bit 0 nor the value 0 has a member, and
        /// all twelve together give 0x1FFE, which also has none.
        /// </summary>
        public enum GpIntMask
        {
            [Description("TAL_GP_MASK_STREAM_ERROR")]
            GpMaskStreamError = (1 << 12),
            [Description("TAL_GP_MASK_ARM_CALIBRATION_ERROR")]
            GpMaskArmCalibrationError = (1 << 11),
            [Description("TAL_GP_MASK_ARM_SYSTEM_ERROR")]
            GpMaskArmSystemError = (1 << 10),
            [Description("TAL_GP_MASK_ARM_FORCE_INTERRPUT")]
            GpMaskArmForceInterrput = (1 << 9),
            [Description("TAL_GP_MASK_WATCHDOG_TIMEOUT")]
            GpMaskWatchdogTimeout = (1 << 8),
            [Description("TAL_GP_MASK_PA_PROTECTION_TX2_ERROR")]
            GpMaskPaProtectionTx2Error = (1 << 7),
            [Description("TAL_GP_MASK_PA_PROTECTION_TX1_ERROR")]
            GpMaskPaProtectionTx1Error = (1 << 6),
            [Description("TAL_GP_MASK_JESD_DEFRMER_IRQ")]
            GpMaskJesdDefrmerIrq = (1 << 5),
            [Description("TAL_GP_MASK_JESD_FRAMER_IRQ")]
            GpMaskJesdFramerIrq = (1 << 4),
            [Description("TAL_GP_MASK_CLK_SYNTH_LOCK")]
            GpMaskClkSynthLock = (1 << 3),
            [Description("TAL_GP_MASK_AUX_SYNTH_LOCK")]
            GpMaskAuxSynthLock = (1 << 2),
            [Description("TAL_GP_MASK_RF_SYNTH_LOCK")]
            GpMaskRfSynthLock = (1 << 1)
        }

        /// <summary>
        /// Sequential codes 0 to 6, each with its attribute on the same line; ARMBUSY is 6.
        /// </summary>
        public enum WaitEvent
        {
            [Description("TAL_CLKPLLCP")] CLKPLLCP = 0,
            [Description("TAL_CLKPLL_LOCK")] CLKPLL_LOCK = 1,
            [Description("TAL_RFPLLCP")] RFPLLCP = 2,
            [Description("TAL_RFPLL_LOCK")] RFPLL_LOCK = 3,
            [Description("TAL_AUXPLLCP")] AUXPLLCP = 4,
            [Description("TAL_AUXPLL_LOCK")] AUXPLL_LOCK = 5,
            [Description("TAL_ARMBUSY")] ARMBUSY = 6
        }

        /// <summary>
        /// Stored values run 0 to 5 rather than the divisor in each name; RfPllVcoDiv16 casts to 3.
        /// </summary>
        public enum ExtLoDiv
        {
            [Description("TAL_EXTLO_RFPLLVCO_DIV2")]
            RfPllVcoDiv2 = 0,
            [Description("TAL_EXTLO_RFPLLVCO_DIV4")]
            RfPllVcoDiv4 = 1,
            [Description("TAL_EXTLO_RFPLLVCO_DIV8")]
            RfPllVcoDiv8 = 2,
            [Description("TAL_EXTLO_RFPLLVCO_DIV16")]
            RfPllVcoDiv16 = 3,
            [Description("TAL_EXTLO_RFPLLVCO_DIV32")]
            RfPllVcoDiv32 = 4,
            [Description("TAL_EXTLO_RFPLLVCO_DIV64")]
            RfPllVcoDiv64 = 5,
        }

        public enum FhmExitMode
        {
            [Description("TAL_FHM_QUICK_EXIT")]
            FhmQuickExit = 0,
            [Description("TAL_FHM_FULL_EXIT")]
            FhmFullExit = 1
        }

        public enum FhmTriggerMode
        {
            [Description("TAL_FHM_GPIO_MODE")]
            FhmGpioMode = 0,
            [Description("TAL_FHM_NON_GPIO_MODE")]
            FhmNonGpioMode = 1,
            /// <summary>
            /// Value 2 is a named member, so a cast from 0, 1 or 2 always lands on a defined
            /// member.
            /// </summary>
            [Description("TAL_FHM_INVALID_TRIGGER_MODE")]
            FhmInvalidTriggerMode = 2
        }

        /// <summary>
        /// Implicit values 0, 1 and 2: FramerAandB is 2, not FramerA | FramerB, which is 0 | 1 = 1
        /// = FramerB.
        /// </summary>
        public enum FramerSelect
        {
            [Description("TAL_FRAMER_A")]
            FramerA,
            [Description("TAL_FRAMER_B")]
            FramerB,
            [Description("TAL_FRAMER_A_AND_B")]
            FramerAandB
        }

        /// <summary>
        /// Sequential codes 0 to 8; FtdAdcData is 0, so it is also what default(FramerDataSource)
        /// yields.
        /// </summary>
        public enum FramerDataSource
        {
            [Description("TAL_FTD_ADC_DATA")]
            FtdAdcData = 0,
            [Description("TAL_FTD_CHECKERBOARD")]
            FtdCheckerBoard = 1,
            [Description("TAL_FTD_TOGGLE0_1")]
            FtdToggle01 = 2,
            [Description("TAL_FTD_PRBS31")]
            FtdPrbs31 = 3,
            [Description("TAL_FTD_PRBS23")]
            FtdPrbs23 = 4,
            [Description("TAL_FTD_PRBS15")]
            FtdPrbs15 = 5,
            [Description("TAL_FTD_PRBS9")]
            FtdPrbs9 = 6,
            [Description("TAL_FTD_PRBS7")]
            FtdPrbs7 = 7,
            [Description("TAL_FTD_RAMP")]
            FtdRamp = 8
        }

        /// <summary>
        /// Implicit values 0, 1 and 2 in declaration order.
        /// </summary>
        public enum FramerInjectPoint
        {
            [Description("TAL_FTD_FRAMERINPUT")]
            FtdFramerInput,
            [Description("TAL_FTD_SERIALIZER")]
            FtdSerializer,
            [Description("TAL_FTD_POST_LANEMAP")]
            FtdPostLanemap
        }

        /// <summary>
        /// Plain implicit values 0 to 3 with no Description attributes.
        /// </summary>
        public enum FilterName
        {
            Tx,
            Rx,
            ORx,
            Loopback
        }

        public enum GainMode
        {
            [Description("TAL_MGC")]
            Mgc = 0,
            [Description("TAL_AGCFAST")]
            AgcFast,
            /// <summary>
            /// This member is named Agc but its description is TAL_AGCSLOW, so a lookup by name and
            /// one by description use different text.
            /// </summary>
            [Description("TAL_AGCSLOW")]
            Agc,
            [Description("TAL_HYBRID")]
            Hybrid
        }

        public enum ObsRxChannel
        {
            [Description("TAL_ORXOFF")]
            ObsRxOff = 0,
            [Description("TAL_ORX1")]
            ObsRx1 = 1,
            [Description("TAL_ORX2")]
            ObsRx2 = 2,
            /// <summary>
            /// 3 is 1 | 2, the same encoding RxChannel and TxChannel use for both channels.
            /// </summary>
            [Description("TAL_ORX1ORX2")]
            ObsRx1Rx2 = 3
        }

        public enum RxChannel
        {
            [Description("TAL_RXOFF")]
            RxOff = 0,
            [Description("TAL_RX1")]
            Rx1 = 1,
            [Description("TAL_RX2")]
            Rx2 = 2,
            [Description("TAL_RX1RX2")]
            Rx1Rx2 = 3
        }

        /// <summary>
        /// Bit mask with Rx in bits 0 and 1 and ORx in bits 2 and 3; Rx1Rx2 = 0x3 and Orx1Orx2 =
        /// 0xC are the ORs of their pairs.
        /// </summary>
        public enum RxOrxChannel
        {
            [Description("TAL_RXOFF_EN")]
            RxOff = 0,
            [Description("TAL_RX1_EN")]
            Rx1 = (1 << 0),
            [Description("TAL_RX2_EN")]
            Rx2 = (1 << 1),
            [Description("TAL_RX1RX2_EN")]
            Rx1Rx2 = 0x3,
            [Description("TAL_ORX1_EN")]
            Orx1 = (1 << 2),
            [Description("TAL_ORX2_EN")]
            Orx2 = (1 << 3),
            [Description("TAL_ORX1ORX2_EN")]
            Orx1Orx2 = 0xC
        }

        /// <summary>
        /// RX1_RX2_GT equals RX1_GT | RX2_GT = 3, and ORX1_GT is bit 2. ORX2_GT = 5 and
        /// ORX1_ORX2_GT = 6, however, are set directly and are not ORs of other members.
        /// </summary>
        public enum RxGainTable
        {
            [Description("TAL_RX1_GT")]
            RX1_GT = (1 << 0),
            [Description("TAL_RX2_GT")]
            RX2_GT = (1 << 1),
            [Description("TAL_RX1_RX2_GT")]
            RX1_RX2_GT = (1 << 0 | 1 << 1),
            [Description("TAL_ORX1_GT")]
            ORX1_GT = (1 << 2),
            [Description("TAL_ORX2_GT")]
            ORX2_GT = 5,
            [Description("TAL_ORX1_ORX2_GT")]
            ORX1_ORX2_GT = 6
        }

        /// <summary>
        /// Starts at 1, so the enum's default value 0 has no member.
        /// </summary>
        public enum Gpio3v3Mode
        {
            [Description("TAL_GPIO3V3_LEVELTRANSLATE_MODE")]
            LevelTranslateMode = 1,
            [Description("TAL_GPIO3V3_INVLEVELTRANSLATE_MODE")]
            InverseLevelTranslateMode = 2,
            [Description("TAL_GPIO3V3_BITBANG_MODE")]
            BitBangMode = 3,
            [Description("TAL_GPIO3V3_EXTATTEN_LUT_MODE")]
            ExternalAttenLutMode = 4
        }

        /// <summary>
        /// Two codes, 0 and 1; Rx2 has its own enum with the same two values.
        /// </summary>
        public enum Rx1AttnGpioPinSel
        {
        [Description("TAL_GPIO_10_DOWNTO_8")]
            Gpio10Downto8 = 0,
        [Description("TAL_GPIO_16_DOWNTO_14")]
            Gpio16Downto14 = 1
        }

        public enum Rx2AttnGpioPinSel
        {
            [Description("TAL_GPIO_13_DOWNTO_11")]
            Gpio13Downto11 = 0,
            [Description("TAL_GPIO_7_DOWNTO_5")]
            Gpio7Downto5 = 1
        }

        /// <summary>
        /// Single bits 0, 1, 2, 4, 5 and 6; bit 3 has no member.
        /// </summary>
        public enum RadioCtlCfg1
        {
            [Description("TAL_TXRX_PIN_MODE")]
            TalTxRxPinMode = (1 << 0),
            [Description("TAL_ORX_PIN_MODE")]
            TalOrxPinMode = (1 << 1),
            [Description("TAL_ORX_USES_RX_PINS")]
            TalOrxUsesRxPins = (1 << 2),
            [Description("TAL_ORX_SEL")]
            TalOrxSel = (1 << 4),
            [Description("TAL_ORX_SINGLE_CHANNEL")]
            TalOrxSingleChannel = (1 << 5),
            [Description("TAL_ORX_ENAB_SEL_PIN")]
            TalOrxEnabSelPin = (1 << 6)
        }

        /// <summary>
        /// Codes 0 to 3, with the no-pair choice last at 3.
        /// </summary>
        public enum RadioCtlCfg2
        {
            [Description("TAL_ORX1ORX2_PAIR_01_SEL")]
            TalOrx1Orx2Pair01Select = 0,
            [Description("TAL_ORX1ORX2_PAIR_45_SEL")]
            TalOrx1Orx2Pair45Select = 1,
            [Description("TAL_ORX1ORX2_PAIR_89_SEL")]
            TalOrx1Orx2Pair89Select = 2,
            [Description("TAL_ORX1ORX2_PAIR_NONE_SEL")]
            TalOrx1Orx2PairNoneSelect = 3
        }

        /// <summary>
        /// Codes 0 to 3; NoSync is 0 and therefore the default.
        /// </summary>
        public enum RfPllMcs
        {
            [Description("TAL_RFPLLMCS_NOSYNC")]
            NoSync = 0,
            [Description("TAL_RFPLLMCS_INIT_AND_SYNC")]
            InitAndSync = 1,
            [Description("TAL_RFPLLMCS_INIT_AND_1TRACK")]
            InitAnd1Track = 2,
            [Description("TAL_RFPLLMCS_INIT_AND_CONTTRACK")]
            InitAndContTrack = 3
        }

        /// <summary>
        /// No Description attributes; 0 and 1 are the only values.
        /// </summary>
        public enum TrackingCalBatchSize
        {
            TrackCalBatchSize500US = 0,
            TrackCalBatchSize200US = 1
        }

        /// <summary>
        /// Codes 0 to 2; TxNotDisabled is 0 and therefore the default.
        /// </summary>
        public enum TxDataIfPllUnlock
        {
            [Description("TAL_TXDIS_TX_NOT_DISABLED")]
            TxNotDisabled = 0,
            [Description("TAL_TXDIS_TX_ZERO_DATA")]
            TxZeroData = 1,
            [Description("TAL_TXDIS_TX_RAMP_DOWN_TO_ZERO")]
            TxRampedDownToZero = 2
        }

        public enum TxChannel
        {
            [Description("TAL_TXOFF")]
            TxOff = 0,
            [Description("TAL_TX1")]
            Tx1 = 1,
            [Description("TAL_TX2")]
            Tx2 = 2,
            [Description("TAL_TX1TX2")]
            Tx1Tx2 = 3
        }

        /// <summary>
        /// Codes 0 to 2, not bits, so one value names one PLL only.
        /// </summary>
        public enum PllName
        {
            [Description("TAL_CLK_PLL")]
            ClkPll = 0,
            [Description("TAL_RF_PLL")]
            RfPll = 1,
            [Description("TAL_AUX_PLL")]
            AuxPll = 2
        }

        /// <summary>
        /// Values 0, 2 and 3; 1 has no member, so the members cannot serve as a dense index.
        /// </summary>
        public enum TxToOrxMapping
        {
            [Description("TAL_MAP_NONE")]
            TalMapNone = 0,
            [Description("TAL_MAP_TX1_ORX")]
            TalMapTx1Orx = 2,
            [Description("TAL_MAP_TX2_ORX")]
            TalMapTx2Orx = 3
        }

        public enum Spi2TxAttenGpioSel
        {
            [Description("TAL_SPI2_TXATTEN_GPIO4")]
            Spi2TxAttenGpio4 = 0,
            [Description("TAL_SPI2_TXATTEN_GPIO8")]
            Spi2TxAttenGpio8 = 1,
            [Description("TAL_SPI2_TXATTEN_GPIO14")]
            Spi2TxAttenGpio14 = 2,
            /// <summary>
            /// Disable is the highest code, 3, after the three pin choices 0 to 2.
            /// </summary>
            [Description("TAL_SPI2_TXATTEN_DISABLE")]
            Spi2TxAttenGpioDisable = 3
        }

        #endregion
    }
}
