using System;
using System.Linq;

using System.ComponentModel;

namespace DorreRex
{
    public sealed partial class Talise
    {
        private static readonly Talise _instance = new Talise();

        #region ARM <-> HOST Cmd Structs etc...

        #region Enums

        /// <summary>
        ///   Enumeration for AuxADC Channel Selection 
        /// </summary>
        /// <remarks>
        ///   Maps to taliseAuxAdcChannel_t enumeration in talistest.h
        /// </remarks>
        public enum AuxAdcChannels
        {
            [Description("TAL_AUXADC_CH0")]
            AuxAdcCh0 = 0, //!< TAL_AUXADC_CH0, AuxAdc Channel 0 */
            [Description("TAL_AUXADC_CH1")]
            AuxAdcCh1 = 1, //!< TAL_AUXADC_CH1, AuxAdc Channel 1 */
            [Description("TAL_AUXADC_CH2")]
            AuxAdcCh2 = 2, //!< TAL_AUXADC_CH2, AuxAdc Channel 2 */
            [Description("TAL_AUXADC_CH3")]
            AuxAdcCh3 = 3 //!< TAL_AUXADC_CH3, AuxAdc Channel 3 */
        }

        /// <summary>
        ///   Enumeration for AuxADC Modes - PIN or Non-PIN mode
        /// </summary>
        /// <remarks>
        ///   Maps to taliseAuxAdcMode_t enumeration in talistest.h
        /// </remarks>
        public enum AuxAdcModes
        {
            [Description("TAL_AUXADC_NONPIN_MODE")]
            AuxAdcNonPinMode = 0, //!< TAL_AUXADC_NONPIN_MODE AuxADC Non-PIN mode */
            [Description("TAL_AUXADC_PIN_MODE")]
            AuxAdcPinMode = 1 //!< TAL_AUXADC_PIN_MODE, AuxADC PIN mode 
        }

        public enum DeframerPrbsCheckLocation
        {
            [Description("TAL_PRBSCHECK_LANEDATA")]
            LaneData = 0,
            [Description("TAL_PRBSCHECK_SAMPLEDATA")]
            SampleData = 1
        }
       
        public enum DeframerPrbsOrder
        {
            [Description("TAL_PRBS_DISABLE")]
            Disabled = 0,
            [Description("TAL_PRBS7")]
            Prbs7 = 1,
            [Description("TAL_PRBS15")]
            Prbs15 = 2,
            [Description("TAL_PRBS31")]
            Prbs31 = 3
        }
        public enum DeframerSelect
        {
            [Description("TAL_DEFRAMER_A")]
            DeframerA = 0,
            [Description("TAL_DEFRAMER_B")]
            DeframerB = 1,
            [Description("TAL_DEFRAMER_A_AND_B")]
            DeframerAandB = 2
        }

       
        /// <summary>
        /// Enumeration for Dac Full Scale Current
        /// </summary>
        public enum DacFullScale
        {
            [Description("TAL_DACFS_0DB")]
            DacFs0dB = 0,//!< TAL_DACFS_0DB 0dB Ifs = 28.44 mA*/
            
            [Description("TAL_DACFS_3DB")]
            DacFs3dB = 31//!< TAL_DACFS_3DB 3dB Ifs = 20.0 mA*/
        }
        /// <summary>
        /// Enumeration for TaliseArmVersionInfo.BuildType
        /// </summary>
        public enum ArmBuildType
        {
            [Description("TAL_ARM_BUILD_DEBUG")]
            ArmBuildDebug = 0,

            [Description("TAL_ARM_BUILD_TEST_OBJECT")]
            ArmBuildTestObject = 1,

            [Description("TAL_ARM_BUILD_RELEASE")]
            ArmBuildRelease = 2
        }

        public enum CalMask
        {
              [Description("TAL_TX_BB_FILTER")]
              TxBaseBandFilter = 1,
              [Description("TAL_ADC_TUNER")]
              AdcTuner = 2,
              [Description("TAL_TIA_3DB_CORNER")]
              Tia3dBCorner = 4,
              [Description("TAL_DC_OFFSET")]
              DcOffset = 8,
              [Description("TAL_TX_ATTENUATION_DELAY")]
              TxAttenuationDelay = 16,
              [Description("TAL_RX_GAIN_DELAY")]
              RxGainDelay = 32,
              [Description("TAL_FLASH_CAL")]
              FlashCal = 64,
              [Description("TAL_PATH_DELAY")]
              PathDelay = 128,
              [Description("TAL_TX_LO_LEAKAGE_INTERNAL")]
              TxLoLeakageInternal = 256,
              [Description("TAL_TX_LO_LEAKAGE_EXTERNAL")]
              TxLoLeakageExternal = 512,
              [Description("TAL_TX_QEC_INIT")]
              TxQecInit = 1024, 
              [Description("TAL_LOOPBACK_RX_LO_DELAY")]
              LoopbackRxLoDelay = 2048,
              [Description("TAL_LOOPBACK_RX_RX_QEC_INIT")]
              LoopbackRxRxQecInit = 4096,
              [Description("TAL_RX_LO_DELAY")]
              RxLoDelay = 8192,
              [Description("TAL_RX_QEC_INIT")]
              RxQecInit = 16384,
              [Description("TAL_RX_PHASE_CORRECTION")]
              RxPhaseCorrection = 32768,
              [Description("TAL_ORX_LO_DELAY")]
              ORxLoDelay = 65536, 
              [Description("TAL_ORX_QEC_INIT")]
              ORxQecInit = 131072,
              [Description("TAL_TX_DAC")]
              TxDac = 262144,
              [Description("TAL_ADC_STITCHING")]
              AdcStitching = 524288,
              /// <summary>
              /// These are bit flags, so values can be combined with OR; this one jumps to bit 23.
              /// </summary>
              [Description("TAL_FHM_CALS")]
              FhmCals = 8388608,
        }
        /// <summary>
        /// Enumeration for DacChannels for GetDcOffset and SetDcOffset
        /// </summary>
        public enum DcOffsetChannels
        {
            RxChn = 0,
            OrxChn = 1
        }

        #endregion

        #region Structures

        #region Aux ADC Configurations

        /// <summary>
        ///   TAL_SetAuxAdcConfiguration and TAL_GetAuxAdcConfiguration use taliseAuxAdcConfig_t 
        /// </summary>
        public class AuxAdcConfig
        {
            /// <summary>
            ///   AuxAdc Channel Selection
            /// </summary>
            public AuxAdcChannels AuxAdcChannelSel { get; set; }
            /// <summary>
            ///   AuxAdc Mode (Non-PIN or PIN)
            /// </summary>
            public AuxAdcModes AuxAdcMode { get; set; }
            /// <summary>
            ///   Number of AuxAdc Samples to Average
            /// </summary>
            public ushort NumSamples { get; set; }
            /// <summary>
            ///   auxAdcSamplingPeriod_us stored in taliseAuxAdcConfig_t, converted to microseconds value before sent to DLL
            /// </summary>
            public ushort SamplingPeriod_us { get; set; }

            /// <summary>
            ///   Constructor which sets defaults for members
            /// </summary>
            public AuxAdcConfig()
            {
               AuxAdcChannelSel = AuxAdcChannels.AuxAdcCh0;
               AuxAdcMode = AuxAdcModes.AuxAdcNonPinMode;
               NumSamples = 20;
               SamplingPeriod_us = 100; //microseconds 

            }

            public override string ToString()
            {
               // Enums are written as their numeric values, the same form that FromString methods
               // parse back.
               return ((uint)AuxAdcChannelSel) + "," +
                   ((uint)AuxAdcMode) + "," +
                   NumSamples + "," +
                   SamplingPeriod_us;
            }
         }

         /// <summary>
         ///   Struct returned from asynch AUXADC read 
         /// </summary>
         public class AuxAdcResult
         {
            /// <summary>
            /// Average Aux Adc Code
            /// </summary>
            public ushort AuxAdcCodeAvg { get; set; }
            
            /// <summary>
            /// Number of Aux Adc Samples
            /// </summary>
            public ushort NumSamples { get; set; }
            
            /// <summary>
            /// indicates if read was completed
            /// </summary>
            public byte CompleteIndicator { get; set; }

            /// <summary>
            ///   Send incoming string to parse and set each member accordingly. 
            /// </summary>
            /// <param name="stringToParse">comma separated series of uint's</param>
            public void FromString(string stringToParse)
            {
               // Exactly three values are required: average code, sample count and completion
               // flag.
               string[] words = stringToParse.Split(',');
               if (words.Length != 3)
               {
                  throw new InvalidNumArgsException("Incorrect number of comma separated values");
               }

               int loopIndex = 0;

               AuxAdcCodeAvg = ushort.Parse(words[loopIndex++]);
               NumSamples = ushort.Parse(words[loopIndex++]);
               CompleteIndicator = byte.Parse(words[loopIndex]);
            }
        }
        #endregion

        #region Rx Hd2 Config

        /// <summary>
        ///   Struct for ErrorHandle HandleHd2
        /// </summary>
        public class RxHd2Config
        {
           
           /// <summary>
           /// 0=upper half of spectrum, 1=lower half of spectrum, 2>= ignore upper/lower
           /// </summary>
           public uint PosSideBandSel { get; set; }

           /// <summary>
           ///   Constructor which sets defaults for members
           /// </summary>
           public RxHd2Config()
           {
              PosSideBandSel = 0;
           }

           public override string ToString()
           {
              return PosSideBandSel.ToString();
           }

           /// <summary>
           ///   Send incoming string to parse and set each member accordingly. 
           /// </summary>
           /// <param name="stringToParse">comma separated series of uint32's</param>
           public void FromString(string stringToParse)
           {
              string[] words = stringToParse.Split(',');
              // Exactly one value is required, parsed as uint.
              if (words.Length != 1)
              {
                 throw new ArgumentException("Incorrect number of comma separated values");
              }

              PosSideBandSel = uint.Parse(words[0]);
           }
        }

        #endregion Rx Hd2 Config

        #region GpInt

        public class GpIntInformation // Wrapped TAL_GetGpIntStatus/TAL_GetGpIntStatus
        {
           /// <summary>
           /// Backing store for Data. Data reads and writes Gdata[BytePtr], so BytePtr must stay
           /// within 0..8.
           /// </summary>
           private byte[] Gdata;

           public short BytePtr { get; set; } // use it as index
           public byte Data
           {
              get { return Gdata[BytePtr]; }
              set { Gdata[BytePtr] = value; }
           }

           public FramerSelect Framer { get; set; } // Use FramerSelect Enumeration
           public DeframerSelect Deframer { get; set; } // Use DeframerSelect Enumeration

           public Int16 DeframerInputsMask { get; set; }  // use it as Bits <15:6> not valid, Bit 5: Link 2, Link 1, Link 0 for RX PN , Bits <2:0> similarly for Tx PN


           public GpIntInformation()
           {
              GpIntInformation_LoadDefaults();
           }

           /// <summary>
           ///  Load GD,Deframer and Framer in one method
           /// </summary>
           public void GpIntInformation_LoadDefaults()
           {
              // Nine bytes are allocated; ToString writes all nine before the framer fields.
              int numOfDataEnumerations = 9;
              Gdata = new byte[numOfDataEnumerations];
              BytePtr = 0;
              while (BytePtr < numOfDataEnumerations)
              {
                  // Writes go through the Data setter at the current BytePtr, so the pointer has
                  // to be reset after the loop.
                  Data = 0; // GD data
                  BytePtr++;
              }
              BytePtr = 0; // reset to 0
              // Framer & Deframer
              Framer = FramerSelect.FramerAandB;
              Deframer = DeframerSelect.DeframerAandB;
              DeframerInputsMask = 0;
           }

           public override string ToString()
           {
              return Gdata[0] + "," + Gdata[1] + "," + Gdata[2] + "," + Gdata[3] + "," + Gdata[4] + "," + Gdata[5] +
                  "," + Gdata[6] + "," + Gdata[7] + "," + Gdata[8] + "," + (uint)Framer + "," + (uint)Deframer + "," + DeframerInputsMask;
           }

           /// <summary>
           ///   Send incoming string to parse and set each member accordingly. 
           /// </summary>
           /// <param name="stringToParse">comma separated series of uint's</param>
           public void FromString(string stringToParse)
           {
              string[] words = stringToParse.Split(',');
              if (words.Length != 12) // 12 = 9 data bytes + Framer + Deframer + DeframerInputsMask
              {
                 throw new ArgumentException("Incorrect number of comma separated values");
              }
              BytePtr = 0;
              while (BytePtr < 9)
              {
                  Data = byte.Parse(words[BytePtr]);
                  BytePtr++;
              }
              // BytePtr is reused as the word index after the data loop, so the framer, deframer
              // and mask fields come from the next three words in order.
              Framer = (FramerSelect)uint.Parse(words[BytePtr]);
              Deframer = (DeframerSelect)uint.Parse(words[++BytePtr]);
              DeframerInputsMask = Int16.Parse(words[++BytePtr]);
           }
        }

        #endregion Gp Int

        #region RxParallelAttnCtrlPin

        public class RxParallelAttnCtrlPin
        {
            public byte Rx1GainStep; //!< Number of gain index for each gpio pin toggling, for each count it will toggle 1 bit and will go through all 8 combinations
            public byte Rx2GainStep;  //!< Number of gain index for each gpio pin toggling, for each count it will toggle 1 bit and will go through all 8 combinations
            public byte Rx1GainOffset; //!< Offset applied to the gains indices defined by rxGainStep and sent out on the rx1ParallelAttnGpioPins GPIO pins.
            public byte Rx2GainOffset; //!< Offset applied to the gains indices defined by rxGainStep and sent out on the rx2ParallelAttnGpioPins GPIO pins.
            public Rx1AttnGpioPinSel Rx1ParallelAttnGpioPins;  //!< GPIO pins (3 bits) triggered by parallel RX1 gain control word
            public Rx2AttnGpioPinSel Rx2ParallelAttnGpioPins;  //!< GPIO pins (3 bits) triggered by parallel RX2 gain control word
            public byte enable;  //!< Enables the Alarm/GPIO Pin Mode to trigger external RX gain change

            public RxParallelAttnCtrlPin()
            { 
                Rx1GainStep = 0;
                Rx2GainStep = 0;
                Rx1GainOffset = 0;
                Rx2GainOffset = 0;
                Rx1ParallelAttnGpioPins = Rx1AttnGpioPinSel.Gpio10Downto8;
                Rx2ParallelAttnGpioPins = Rx2AttnGpioPinSel.Gpio13Downto11;
                enable= 0;
            }

            public override string ToString() 
            {
                return Rx1GainStep + "," + Rx2GainStep + "," + Rx1GainOffset + "," +  Rx2GainOffset + "," +  (uint)Rx1ParallelAttnGpioPins + "," +  (uint)Rx2ParallelAttnGpioPins + "," +  enable;
            }

           /// <summary>
           ///   Send incoming string to parse and set each member accordingly. 
           /// </summary>
           /// <param name="stringToParse">comma separated series of uint's</param>
            public void FromString(string stringToParse)
            {
                string[] words;
                words = stringToParse.Split(',');
                // The seven values must match the order written by ToString.
                if (words.Length != 7)
                {
                    throw new InvalidNumArgsException("Incorrect number of comma separated values");
                }

                int index = 0;
                Rx1GainStep = byte.Parse(words[index++]);
                Rx2GainStep = byte.Parse(words[index++]);
                Rx1GainOffset = byte.Parse(words[index++]);
                Rx2GainOffset = byte.Parse(words[index++]);
                // Cast from uint without a range check, so undefined numbers are kept as they are.
                Rx1ParallelAttnGpioPins = (Rx1AttnGpioPinSel)uint.Parse(words[index++]);
                Rx2ParallelAttnGpioPins = (Rx2AttnGpioPinSel)uint.Parse(words[index++]);
                enable = byte.Parse(words[index++]);
            }
            public bool Equals(RxParallelAttnCtrlPin rxParallelAttnCtrlPinToComp)
            {
                return (this.Rx1GainOffset == rxParallelAttnCtrlPinToComp.Rx1GainOffset) &&
                     (this.Rx1GainStep == rxParallelAttnCtrlPinToComp.Rx1GainStep) &&
                     (this.Rx2GainOffset == rxParallelAttnCtrlPinToComp.Rx2GainOffset) &&
                     (this.Rx2GainStep == rxParallelAttnCtrlPinToComp.Rx2GainStep) &&
                     (this.Rx1ParallelAttnGpioPins == rxParallelAttnCtrlPinToComp.Rx1ParallelAttnGpioPins) &&
                     (this.Rx2ParallelAttnGpioPins == rxParallelAttnCtrlPinToComp.Rx2ParallelAttnGpioPins) &&
                     (this.enable == rxParallelAttnCtrlPinToComp.enable);
            }
            /// <summary>
            /// Each single-channel comparison also includes the shared enable byte. Rx1Rx2 compares
            /// every field, and any other channel value returns false.
            /// </summary>
            public bool Equals(RxParallelAttnCtrlPin rxParallelAttnCtrlPinToComp, RxChannel rxChannel)
            {
                if (rxChannel == RxChannel.Rx1)
                {
                    return (this.Rx1GainOffset == rxParallelAttnCtrlPinToComp.Rx1GainOffset) &&
                     (this.Rx1GainStep == rxParallelAttnCtrlPinToComp.Rx1GainStep) &&
                     (this.Rx1ParallelAttnGpioPins == rxParallelAttnCtrlPinToComp.Rx1ParallelAttnGpioPins) &&
                     (this.enable == rxParallelAttnCtrlPinToComp.enable);
                }
                else if (rxChannel == RxChannel.Rx2)
                {
                    return (
                        (this.Rx2GainOffset == rxParallelAttnCtrlPinToComp.Rx2GainOffset) &&
                        (this.Rx2GainStep == rxParallelAttnCtrlPinToComp.Rx2GainStep) &&
                        (this.Rx2ParallelAttnGpioPins == rxParallelAttnCtrlPinToComp.Rx2ParallelAttnGpioPins) &&
                        (this.enable == rxParallelAttnCtrlPinToComp.enable)
                        );
                }
                else if (rxChannel == RxChannel.Rx1Rx2)
                {
                    return this.Equals(rxParallelAttnCtrlPinToComp);
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region Fhm Config
        public class FhmConfig
        {
           public GpioSel FhmGpioPin { get; set; }
           public uint FhmMinFreq_MHz { get; set; }
           public uint FhmMaxFreq_MHz { get; set; }
           public FhmConfig()
           {

              FhmGpioPin = GpioSel.TAL_GPIO_INVALID;
              FhmMinFreq_MHz = 0;
              FhmMaxFreq_MHz = 0;
           }

           public override string ToString()
           {
              return ((uint)FhmGpioPin) + "," + FhmMinFreq_MHz + "," + FhmMaxFreq_MHz;
           }

           /// <summary>
           ///   Parses a comma separated response string and sets each member accordingly.
           ///   
           ///   If the string holds fewer than the expected number of values it will throw
           ///   an exception.
           /// </summary>
           /// <param name="respString"></param>
           public void FromString(string respString)
           {
              string[] words = respString.Split(',');

              // Only the first three values are read; any extra values are ignored.
              if( words.Length < 3 )
              {
                 throw new ArgumentException( "respString parameter did not have enough comma separated values to correctly parse");
              }

              FhmGpioPin = (GpioSel)uint.Parse(words[0]);
              FhmMinFreq_MHz = uint.Parse(words[1] );
              FhmMaxFreq_MHz = uint.Parse(words[2]);
           }
        }
        #endregion

        #region Fhm Mode
        public class FhmMode
        {
           public byte FhmEnable { get; set; } // Boolean: 0 = disable, 1 = enable
           public byte EnableMcsSync { get; set; } // Boolean (0 or 1)

           // fhmTriggerMode_t enumerations
           public FhmTriggerMode FhmTriggerMode { get; set; }
           // fhmExitMode_t enumerations
           public FhmExitMode FhmExitMode { get; set; }

           public ulong FhmInitFrequency_Hz { get; set; }

           public FhmMode()
           {
              FhmEnable = 0;
              EnableMcsSync = 0;
              FhmTriggerMode = FhmTriggerMode.FhmInvalidTriggerMode;
              FhmExitMode = FhmExitMode.FhmQuickExit;
              FhmInitFrequency_Hz = 0;
           }

           public override string ToString()
           {
              return FhmEnable + "," + EnableMcsSync + "," + (uint)FhmTriggerMode + "," + (uint)FhmExitMode + "," + FhmInitFrequency_Hz;
           }

           /// <summary>
           ///   Parses a comma separated response string and sets each member accordingly.
           ///   
           ///   If the string holds fewer than the expected number of values it will throw
           ///   an exception.
           /// </summary>
           /// <param name="respString"></param>
           public void FromString(string respString)
           {
              string[] words = respString.Split(',');

              // Only the first five values are read; any extra values are ignored.
              if (words.Length < 5)
              {
                 throw new ArgumentException("respString parameter did not have enough comma separated values to correctly parse");
              }

              FhmEnable = byte.Parse(words[0]);
              EnableMcsSync = byte.Parse(words[1]);
              FhmTriggerMode = (FhmTriggerMode)(uint.Parse(words[2]));
              FhmExitMode = (FhmExitMode)(uint.Parse(words[3]));
              FhmInitFrequency_Hz = ulong.Parse(words[4]);
           }
        }
        #endregion

        #region Fhm Status

        public class FhmStatus
        {
           public UInt16 CurrentFhmCmdErrorStatus;
           public UInt16 CurrentFhmHopErrorStatus;
           public UInt32 NumFhmHops;
           public UInt32 NumFhmNoErrorEvents;
           public UInt64 LastFhmNoErrorFreq_Hz;
           public UInt32 NumFhmHopsOutsideScanRange;
           public UInt64 LastFreqOutsideScanRange_Hz;
           public UInt32 NumInvalidFhmHopFrequencies;
           public UInt64 LastInvalidHopFreq_Hz;
           public UInt32 CompPllError;
           public UInt64 CompPllErrorFreq_Hz;
           public UInt32 RfPllLockFailed;
           public UInt64 RfPllLockFailedFreq_Hz;

           public FhmStatus()
           {
              CurrentFhmCmdErrorStatus = 0;
              CurrentFhmHopErrorStatus = 0;
              NumFhmHops = 0;
              NumFhmNoErrorEvents = 0;
              LastFhmNoErrorFreq_Hz = 0;
              NumFhmHopsOutsideScanRange = 0;
              LastFreqOutsideScanRange_Hz = 0;
              NumInvalidFhmHopFrequencies = 0;
              LastInvalidHopFreq_Hz = 0;
              CompPllError = 0;
              CompPllErrorFreq_Hz = 0;
              RfPllLockFailed = 0;
              RfPllLockFailedFreq_Hz = 0;
           }

           public void FromString(string respString)
           {
              string[] words = respString.Split(',');

              // The thirteen values must follow the field order below; any extra values are
              // ignored.
              if (words.Length < 13)
              {
                 throw new ArgumentException("respString parameter did not have enough comma separated values to correctly parse");
              }

              CurrentFhmCmdErrorStatus = UInt16.Parse(words[0]);
              CurrentFhmHopErrorStatus = UInt16.Parse(words[1]);
              NumFhmHops = UInt32.Parse(words[2]);
              NumFhmNoErrorEvents = UInt32.Parse(words[3]);
              LastFhmNoErrorFreq_Hz = UInt64.Parse(words[4]);
              NumFhmHopsOutsideScanRange = UInt32.Parse(words[5]);
              LastFreqOutsideScanRange_Hz = UInt64.Parse(words[6]);
              NumInvalidFhmHopFrequencies = UInt32.Parse(words[7]);
              LastInvalidHopFreq_Hz = UInt64.Parse(words[8]);
              CompPllError = UInt32.Parse(words[9]);
              CompPllErrorFreq_Hz = UInt64.Parse(words[10]);
              RfPllLockFailed = UInt32.Parse(words[11]);
              RfPllLockFailedFreq_Hz =  UInt64.Parse(words[12]);
           }
        }
        #endregion

        #region OrxLoConfig


        public class OrxLoCfg
        {
           public byte DisableAuxPllRelocking { get; set; } // Boolean (0 = enable, 1 = disable) Only used for ERROR_FLAGS
           public GpioSel GpioSelect { get; set; } // gpioId_t enumeration for selecting GPIO pin for external LO switching, or TAL_GPIO_INVALID to disable.

           public OrxLoCfg()
           {
              DisableAuxPllRelocking = 0;
              GpioSelect = GpioSel.TAL_GPIO_INVALID;
           }

           public override string ToString()
           {
              return DisableAuxPllRelocking + "," + (uint)GpioSelect;
           }

           /// <summary>
           ///   Parses a comma separated response string and sets each member accordingly.
           ///   
           ///   If the string holds fewer than the expected number of values it will throw
           ///   an exception.
           /// </summary>
           /// <param name="respString"></param>
           public void FromString(string respString)
           {
              string[] words = respString.Split(',');

              // Only the first two values are read; any extra values are ignored.
              if (words.Length < 2)
              {
                 throw new ArgumentException("respString parameter did not have enough comma separated values to correctly parse");
              }

              DisableAuxPllRelocking = byte.Parse(words[0]);
              GpioSelect = (GpioSel)uint.Parse(words[1]);
           }
        }
        #endregion

        #region TxPaProtectCfg

        public class TxPaProtectCfg
        {
            public byte AvgDuration { get; set; }
            public byte TxAttenStep { get; set; }
            public ushort Tx1PowerThreshold { get; set; }
            public ushort Tx2PowerThreshold { get; set; }
            public byte PeakCount { get; set; }
            public byte Tx1PeakThreshold { get; set; }
            public byte Tx2PeakThreshold { get; set; }
            
            public TxPaProtectCfg()
            {
                AvgDuration = 0; 
                TxAttenStep = 0; 
                // 512 / 4096 = 0.125, which is about -9.03 dBFS using the scaling in
                // SetTx1PowerThresholdDbfs.
                Tx1PowerThreshold = 512; // default value, 0x200 = 0.125 in python client
                Tx2PowerThreshold = 512; // default value, 0x200 = 0.125 in python client
                PeakCount = 0; 
                // 32 / 128 = 0.25, which is about -6.02 dBFS using the scaling in
                // SetTx1PeakThresholdDbfs.
                Tx1PeakThreshold = 32; // default value, 0x20 = 0.25 in python client
                Tx2PeakThreshold = 32; // default value, 0x20 = 0.25 in python client
            }

            /// <summary>
            /// Method checks range of inputs, performs calculation to track Power Threshold values
            /// of API.
            /// </summary>
            /// <param name="tx1PowerThreshold_dBFS">Input is double of desired -dbFS value</param>
            public void SetTx1PowerThresholdDbfs(double tx1PowerThreshold_dBFS)
            {
                UInt16 tempTx1Threshold = 0;
                // The threshold is linear power scaled so that 0 dBFS = 4096. For example, -3 dBFS
                // gives 4096 * 10^(-0.3) ≈ 2052.9, which Convert rounds to 2053. An input above
                // about +12 dB overflows UInt16 and Convert throws OverflowException before the
                // range check runs.
                tempTx1Threshold = Convert.ToUInt16(4096 * Math.Pow(10, tx1PowerThreshold_dBFS / 10));

                // The accepted range is 1..8191, which is roughly -36.1 dBFS up to about +3.01
                // dBFS. Inputs small enough to round to 0 are rejected here.
                if(tempTx1Threshold == 0 || tempTx1Threshold > 8191)
                {
                    throw new ArgumentOutOfRangeException("PA Protection Power threshold invalid");
                }
                Tx1PowerThreshold = tempTx1Threshold;
            }

            /// <summary>
            /// Method checks range of inputs, performs calculation to track Power Threshold values
            /// of API.
            /// </summary>
            /// <param name="tx2PowerThreshold_dBFS">Input is double of desired -dbFS value</param>
            public void SetTx2PowerThresholdDbfs(double tx2PowerThreshold_dBFS)
            {
                UInt16 tempTx2Threshold = 0;
                // Same scaling as Tx1: 0 dBFS = 4096, so -3 dBFS gives 2053.
                tempTx2Threshold = Convert.ToUInt16(4096 * Math.Pow(10, tx2PowerThreshold_dBFS / 10));

                if (tempTx2Threshold == 0 || tempTx2Threshold > 8191)
                {
                    throw new ArgumentOutOfRangeException("PA Protection Power threshold invalid");
                }
                Tx2PowerThreshold = tempTx2Threshold;
            }

            public double GetTx1PowerThresholdDbfs()
            {
                if(this.Tx1PowerThreshold == 0)
                {
                    throw new ArithmeticException("PA Protection Tx1PowerThreshold was invalid == 0");
                }
                // This is the inverse of the setter. For example, the default 512 gives 10 *
                // log10(0.125) ≈ -9.03 dBFS. The zero check above keeps Log10 from returning
                // negative infinity.
                return 10 * Math.Log10(this.Tx1PowerThreshold / 4096.0);
            }

            public double GetTx2PowerThresholdDbfs()
            {
                if (this.Tx2PowerThreshold == 0)
                {
                    throw new ArithmeticException("PA Protection Tx2PowerThreshold was invalid == 0");
                }
                return 10 * Math.Log10(this.Tx2PowerThreshold / 4096.0);
            }

            public void SetTx1PeakThresholdDbfs(double tx1PeakThreshold_dBFS)
            {
                byte tempTx1PeakThreshold = 0;
                // Peak thresholds use 0 dBFS = 128. For example, -3 dBFS gives 128 * 10^(-0.3) ≈
                // 64.2, stored as 64. Results above 255 make Convert.ToByte throw
                // OverflowException, and results rounding to 0 are rejected below.
                tempTx1PeakThreshold = Convert.ToByte(128 * Math.Pow(10, tx1PeakThreshold_dBFS / 10));

                if (tempTx1PeakThreshold == 0 || tempTx1PeakThreshold > 0xff)
                {
                    throw new ArgumentOutOfRangeException("PA Protection Tx1 Peak threshold invalid");
                }
                this.Tx1PeakThreshold = tempTx1PeakThreshold;
            }

            public void SetTx2PeakThresholdDbfs(double tx2PeakThreshold_dBFS)
            {
                byte tempTx2PeakThreshold = 0;
                // Same scaling as Tx1: 0 dBFS = 128.
                tempTx2PeakThreshold = Convert.ToByte(128 * Math.Pow(10, tx2PeakThreshold_dBFS / 10));

                if (tempTx2PeakThreshold == 0 || tempTx2PeakThreshold > 0xff)
                {
                    throw new ArgumentOutOfRangeException("PA Protection Tx2 Peak threshold invalid");
                }
                this.Tx2PeakThreshold = tempTx2PeakThreshold;
            }

            public double GetTx1PeakThresholdDbfs()
            {
                if (this.Tx1PeakThreshold == 0)
                {
                    throw new ArithmeticException("PA Protection Tx1PeakThreshold was invalid == 0");
                }
                // The default of 32 gives 10 * log10(0.25) ≈ -6.02 dBFS.
                return 10 * Math.Log10(this.Tx1PeakThreshold / 128.0);
            }

            public double GetTx2PeakThresholdDbfs()
            {
                if (this.Tx2PeakThreshold == 0)
                {
                    throw new ArithmeticException("PA Protection Tx2PeakThreshold was invalid == 0");
                }
                return 10 * Math.Log10(this.Tx2PeakThreshold / 128.0);
            }
            public override string ToString()
            {
                return this.AvgDuration + "," + this.TxAttenStep + "," + this.Tx1PowerThreshold + "," +
                    this.Tx2PowerThreshold + "," + this.PeakCount + "," + this.Tx1PeakThreshold + "," + this.Tx2PeakThreshold;
            }

            /// <summary>
            ///   Send incoming string to parse and set each member accordingly. 
            /// </summary>
            /// <param name="stringToParse">comma separated series of uint's</param>
            public void FromString(string stringToParse)
            {
                string[] words = stringToParse.Split(',');
                // The expected count comes from reflection over the public properties, currently
                // 7. Adding or removing a property changes how many values this accepts, so
                // ToString and the parse order below must change with it.
                if (words.Length != this.GetType().GetProperties().Count())
                {
                    throw new InvalidNumArgsException("Incorrect number of comma separated values");
                }

                int index = 0;

                this.AvgDuration = byte.Parse(words[index++]);
                this.TxAttenStep = byte.Parse(words[index++]);
                this.Tx1PowerThreshold = UInt16.Parse(words[index++]);
                this.Tx2PowerThreshold = UInt16.Parse(words[index++]);
                this.PeakCount = byte.Parse(words[index++]);
                this.Tx1PeakThreshold = byte.Parse(words[index++]);
                this.Tx2PeakThreshold = byte.Parse(words[index++]);
            }

            public bool Equals(TxPaProtectCfg obj)
            {
                if (obj == null)
                    return false;

                if (this.AvgDuration == obj.AvgDuration &&
                    this.TxAttenStep == obj.TxAttenStep &&
                    this.Tx1PowerThreshold == obj.Tx1PowerThreshold &&
                    this.Tx2PowerThreshold == obj.Tx2PowerThreshold &&
                    this.PeakCount == obj.PeakCount)
                {
                    // When PeakCount is 0 the peak thresholds are not compared, so two configs
                    // that differ only in those thresholds count as equal.
                    if (this.PeakCount == 0)
                    {
                        return true;
                    }
                    else if (this.PeakCount > 0 && this.Tx1PeakThreshold == obj.Tx1PeakThreshold &&
                                this.Tx2PeakThreshold == obj.Tx2PeakThreshold)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion TxPaProtectCfg

        #endregion

        #endregion

        /// <summary>
        /// Function reads the PA protection configuration from the device
        /// </summary>
        /// <param name="txPaProtectCfg">This object will be populated with the PA protection configuration</param>
        public void GetPaProtectionCfg(ref TxPaProtectCfg txPaProtectCfg)
        {
            // Log info to TaliseApiQueries
            if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {

                // In every mode except ExecuteOnly the call is first written as a script line, and
                // in ParseOnly the method stops there without touching the hardware or the
                // passed-in object.
                Logging.LogApi("Link.Talise.GetPaProtectionCfg", new object[]{
             "Talise.TxPaProtectCfg." + txPaProtectCfg
         });
                if (this.dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            // Without a connection every hardware call throws InvalidOperationException, but only
            // after the script line has been logged.
            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getPaProtectionCfg");
                // Any response containing "ERROR" is treated as failure. It is logged unless in
                // ExecuteOnly mode and is always thrown as InvalidRespException.
                if (resp.Contains("ERROR"))
                {
                    string errorMsg = "TALISE_getPaProtectionCfg threw error: " + resp;
                    if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errorMsg);
                    }
                    throw new InvalidRespException(errorMsg);
                }
                // The object passed in is filled in place. A response with the wrong number of
                // values throws InvalidNumArgsException.
                txPaProtectCfg.FromString(resp);
                return;
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        /// <summary>
        /// Enables the PA protection feature
        /// </summary>
        public void EnablePaProtection(byte enableTxAttenCtrl)
        {
            // Log info to TaliseApiQueries
            if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {

                Logging.LogApi("Link.Talise.EnablePaProtection", new object[]{
             enableTxAttenCtrl.ToString()
         });
                if (this.dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // The enable byte is appended as a decimal argument after a comma.
                resp = hw.Query("runapifunction TALISE_enablePaProtection," + enableTxAttenCtrl);
                if (resp.Contains("ERROR"))
                {
                    string errorMsg = "TALISE_enablePaProtection threw error: " + resp;
                    if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errorMsg);
                    }
                    throw new InvalidRespException(errorMsg);
                }
                return;
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Method retrieves the Tx power sample
        /// </summary>
        /// <param name="txChannel"></param>
        /// <param name="channelPower"></param>
        public void GetTxSamplePower(TxChannel txChannel, ref UInt16 channelPower)
        {
            // Log info to TaliseApiQueries
            if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {

                Logging.LogApi("Link.Talise.GetTxSamplePower", new object[]{
             "Talise.TxChannel." + txChannel, channelPower.ToString()
         });
                if (this.dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getTxSamplePower," + ((uint)txChannel));
                if (resp.Contains("ERROR"))
                {
                    string errorMsg = "TALISE_getTxSamplePower threw error: " + resp;
                    if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errorMsg);
                    }
                    throw new InvalidRespException(errorMsg);
                }
                // The whole response must be a single unsigned 16-bit integer, otherwise Parse
                // throws.
                channelPower = UInt16.Parse(resp);
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        /// <summary>
        /// Overload of GetTxSamplePower that returns dBFS number instead of a raw sample as UInt16
        /// </summary>
        /// <param name="txChannel"></param>
        /// <param name="channelPowerdBFS"></param>
        public void GetTxSamplePower(TxChannel txChannel, ref double channelPowerdBFS)
        {
            UInt16 txSamplePower = 0;
            // In ParseOnly mode the call returns without a value, so txSamplePower stays 0 and the
            // result below is negative infinity.
            GetTxSamplePower(txChannel, ref txSamplePower);

            // A zero sample maps to negative infinity dBFS instead of going through the logarithm.
            if (txSamplePower == 0)
            {
                channelPowerdBFS = Double.NegativeInfinity;
                return;
            }
            // The raw sample is scaled against 2^15. For example, 16384 gives 10 * log10(0.5) ≈
            // -3.01 dBFS.
            channelPowerdBFS = 10 * Math.Log10(txSamplePower / (Math.Pow(2,15)));
        }
        /// <summary>
        /// Returns the error flags of the PA protection module
        /// </summary>
        /// <param name="errorFlags"></param>
        public void GetPaProtectErrorFlags(ref byte errorFlags)
        {
            // Log info to TaliseApiQueries
            if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {

                Logging.LogApi("Link.Talise.GetPaProtectErrorFlags", new object[]{
             errorFlags.ToString()
         });
                if (this.dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                resp = hw.Query("runapifunction TALISE_getPaProtectErrorFlags");
                if (resp.Contains("ERROR"))
                {
                    string errorMsg = "TALISE_getPaProtectErrorFlags threw error: " + resp;
                    if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errorMsg);
                    }
                    throw new InvalidRespException(errorMsg);
                }
                // The response must fit in a byte, otherwise Parse throws.
                errorFlags = byte.Parse(resp);
                return;
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }
        /// <summary>
        /// Clears the power and peak error flags for the PA Protection module
        /// </summary>
        public void ClearPaProtectErrorFlags()
        {
            // Log info to TaliseApiQueries
            if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
            {

                Logging.LogApi("Link.Talise.ClearPaProtectErrorFlags", new object[]{
         });
                if (this.dllScriptAction == LanlaNex.DllScriptActions.LogOnly)
                    return;
            }

            if (hw.Connected)
            {
                // The call has no arguments and returns nothing beyond the error check.
                resp = hw.Query("runapifunction TALISE_clearPaProtectErrorFlags");
                if (resp.Contains("ERROR"))
                {
                    string errorMsg = "TALISE_clearPaProtectErrorFlags threw error: " + resp;
                    if (this.dllScriptAction != LanlaNex.DllScriptActions.ExecuteOnly)
                    {
                        Logging.LogError(errorMsg);
                    }
                    throw new InvalidRespException(errorMsg);
                }
                return;
            }
            else
            {
                throw new InvalidOperationException("No Hardware Connection");
            }
        }

        #region Arm Binary Version Info

        /// <summary>
        /// A class for structuing TaliseArmVersionInfo, used for checking ARM binary versioning.
        /// </summary>
        public class TaliseArmVersionInfo
        {
            public byte MajorVer { get; set; }
            public byte MinorVer { get; set; }
            public byte RcVer { get; set; }
            public ArmBuildType BuildType { get; set; }

            public TaliseArmVersionInfo()
            {
                MajorVer = 0;
                MinorVer = 0;
                RcVer = 0;
                BuildType = ArmBuildType.ArmBuildDebug;
            }

            public override string ToString()
            {
                // The build type is shown by its API name, not its number, so this text is not in
                // the comma-separated form that FromString reads.
                string tempBuildType = " Build type = " + Enums.ToApiEnum(this.BuildType);

                return this.MajorVer.ToString() + "." + this.MinorVer.ToString() + "." + this.RcVer.ToString() + tempBuildType;
            }

            public void FromString(string respString)
            {

                string[] words = respString.Split(',');
                // Four values in the order major, minor, rc and build type; each version part must
                // fit in a byte.
                if (words.Length != 4)
                {
                    throw new ArgumentException("Invalid number of comma separated values, could not create TaliseArmVersionInfo members.");
                }

                MajorVer = byte.Parse(words[0]);
                MinorVer = byte.Parse(words[1]);
                RcVer = byte.Parse(words[2]);
                BuildType = (ArmBuildType)(uint.Parse(words[3]));
            }
        }

        #endregion
    }
}
