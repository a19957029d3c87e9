/*
 * Holds the data objects for a Mykonos device: a profile record built from one tab-separated
 * lookup-table row, and the status and configuration records for DPD, CLGC, VSWR, init
 * calibration, gain compensation, float format, temperature sensor, path delay and DPD actuator
 * settings. Many of the config and status classes convert to and from comma-separated text. Their
 * FromString methods read tokens by fixed position, so the token order must match the matching
 * string method field for field. The gain-compensation and float-format classes instead pack their
 * fields into byte arrays, one byte per field, and read them back in the same order.
 */
using System;

namespace DorreRex
{
    /// <summary>
    /// One clock and filter profile for a single path type. It is filled either with zero and unit
    /// defaults or by parsing a lookup-table row, where the columns read depend on ProfileType.
    /// </summary>
    public sealed  class MykonosProfileData
    {
        /// <summary>
        /// The row constructor maps the exact upper-case texts "TX", "RX", "ORX" and "SNIFFER" onto
        /// these values.
        /// </summary>
        public enum PROFILE_TYPE {RX, TX, ORX, SNIFFER};
        public string ProfileName {get; set; }
        public PROFILE_TYPE ProfileType { get; set; }
        public uint PrimarySigBw_Hz { get; set; }
        public uint RfBw_Hz {get; set;}
        public uint IqRate_kHz { get; set; }
        public uint ClkPllFrequency_kHz { get; set; }
        public Mykonos.VCODIV ClkPllVcoDiv { get; set; }
        public byte ClkPllHsDiv { get; set; }
        /// <summary>
        /// Stored as a double because TX rows parse this column with Double.Parse and may give a
        /// fractional divider, while the other rows parse it as an integer byte.
        /// </summary>
        public double adcDacDiv { get; set; }
        public Mykonos.DACDIV dacDiv { get; set; }
        public uint BasebandFilter3dB_kHz { get; set; }
        public uint TxDacFilter3dB_kHz { get; set; }
        public byte TxDpdHalfbandInterpolation { get; set; }
        public byte EnableRxDec5HighRejection { get; set; }
        public byte Hb2Decimation { get; set; }
        public byte Hb1Decimation { get; set; }
        public byte FirDecimation { get; set; }
        public string FirFilterFileName { get; set; }
        public short FirFilterGain { get; set; }
        public byte FirFilterNumbTaps { get; set; }
        public short[] FirFilterData { get; set; }  
        public string AdcStfFileName { get; set; }
        public ushort [] ADCData {get; set;}
        public ushort [] LpbkADC {get;set;}
        /// <summary>
        /// Every entry is in kHz, converted from the MHz values in the row's space-separated
        /// column.
        /// </summary>
        public UInt32[] validDeviceClocks_kHz { get; set; }

        /// <summary>
        /// Builds an empty profile with integer fields at zero and the dividers and decimation
        /// factors at their default settings, so it can be filled in field by field.
        /// </summary>
        public MykonosProfileData()
        {
            this.ProfileName = "";
            this.ProfileType = MykonosProfileData.PROFILE_TYPE.RX;
            this.PrimarySigBw_Hz = 0;
            this.RfBw_Hz = 0;
            this.IqRate_kHz = 0;
            this.ClkPllFrequency_kHz = 0;
            this.ClkPllVcoDiv = Mykonos.VCODIV.VCODIV_1;
            this.ClkPllHsDiv = 4;
            this.adcDacDiv = 1;
            this.dacDiv = Mykonos.DACDIV.DACDIV_2;
            this.BasebandFilter3dB_kHz = 0;
            this.TxDacFilter3dB_kHz = 0;
            this.TxDpdHalfbandInterpolation = 1;
            this.EnableRxDec5HighRejection = 0;
            this.Hb2Decimation = 1;
            this.Hb1Decimation = 1;
            this.FirDecimation = 1;
            this.FirFilterFileName = "";
            this.AdcStfFileName = "";
            // One entry, which is zero, rather than an empty array; code that indexes entry 0
            // still finds a value.
            this.validDeviceClocks_kHz = new uint[1];            
            this.FirFilterNumbTaps = 0;
            this.FirFilterGain = 0;
            // The filter and ADC arrays stay null until set elsewhere, so readers must check for
            // null.
            this.FirFilterData = null;
            this.ADCData = null;
            this.LpbkADC = null;            
        }

        /// <summary>
        /// Parses one lookup-table row whose columns are, in order: name, type, TX signal
        /// bandwidth, RF bandwidth, IQ rate, clock PLL frequency, VCO divider, HS divider, ADC/DAC
        /// divider, baseband filter, TX DAC filter, DPD interpolation, Dec5 rejection, three
        /// decimation factors, FIR file, valid clocks and ADC STF file.
        /// </summary>
        public MykonosProfileData (string rowFromProfileLut)
        {
            String[] tokens;
            String[] tmpVal;
            int i;

            // The row must have at least 19 tab-separated columns, since index 18 is read; a
            // shorter row throws IndexOutOfRangeException part way through, with earlier
            // properties already set.
            tmpVal = rowFromProfileLut.Split('\t');

            for (i = 0; i < tmpVal.Length; i++)
            {
                // Trimming lets the exact string matches below succeed when the cells carry
                // padding spaces.
                tmpVal[i] = tmpVal[i].Trim();
            }
            
            ProfileName = tmpVal[0];
            // The match is case-sensitive, so "tx" throws InvalidOperationException just like an
            // unknown type.
            switch (tmpVal[1])
            {
                case "TX":
                    ProfileType = PROFILE_TYPE.TX;
                    break;
                case "RX":
                    ProfileType = PROFILE_TYPE.RX;
                    break;
                case "ORX":
                    ProfileType = PROFILE_TYPE.ORX;
                    break;
                case "SNIFFER":
                    ProfileType = PROFILE_TYPE.SNIFFER;
                    break;
                default:
                    throw new System.InvalidOperationException("Invalid Mykonos Profile File Type: " + tmpVal[1]);                                               
            }

            if(ProfileType == PROFILE_TYPE.TX)
            {
                // Bandwidths in the row are in MHz; the decimal product is truncated toward zero
                // when cast, e.g. "18.5" gives 18.5 × 1,000,000 = 18,500,000 Hz. All Decimal.Parse
                // calls use the current culture's number format.
                PrimarySigBw_Hz = (uint) ((System.Decimal.Parse(tmpVal[2]))*1000000m);
            }
            else
            {
                PrimarySigBw_Hz = (uint)((System.Decimal.Parse(tmpVal[3]))*1000000m);
            }
            RfBw_Hz = (uint)((System.Decimal.Parse(tmpVal[3]))*1000000m);
            // MHz to kHz: "122.88" gives 122,880 kHz. A negative value or a product over
            // uint.MaxValue throws OverflowException, and any fraction of a kHz is dropped.
            IqRate_kHz = (uint) ((System.Decimal.Parse(tmpVal[4]))*1000m);
            ClkPllFrequency_kHz = (uint)((System.Decimal.Parse(tmpVal[5]))*1000m);
            
            // The divider cell must be written exactly as one of these four texts; "1.0" or "2.00"
            // throws InvalidOperationException.
            switch (tmpVal[6])
            {
                case "1":
                    ClkPllVcoDiv = Mykonos.VCODIV.VCODIV_1;
                    break;
                case "1.5":
                    ClkPllVcoDiv = Mykonos.VCODIV.VCODIV_1p5;
                    break;
                case "2":
                    ClkPllVcoDiv = Mykonos.VCODIV.VCODIV_2;
                    break;
                case "3":
                    ClkPllVcoDiv = Mykonos.VCODIV.VCODIV_3;
                    break;
                default:
                    throw new System.InvalidOperationException("Invalid Mykonos Profile VCO Divider: " + tmpVal[6]);
            }
            // Byte.Parse accepts only whole numbers 0 to 255 and throws otherwise.
            ClkPllHsDiv = Byte.Parse(tmpVal[7]);
            // Reset before the branch below, which then sets the value for every row type.
            this.adcDacDiv = 1;
            
            // RX, ORX and SNIFFER rows: columns 10 and 11 are not read, the TX-only values are set
            // to 0 and 1, and column 12 supplies the Dec5 rejection flag.
            if (ProfileType != PROFILE_TYPE.TX)
            {   
                adcDacDiv = Byte.Parse(tmpVal[8]);
                BasebandFilter3dB_kHz = (uint)((System.Decimal.Parse(tmpVal[9])) * 1000m);
                TxDacFilter3dB_kHz = 0;
                TxDpdHalfbandInterpolation = 1;
                EnableRxDec5HighRejection = Byte.Parse(tmpVal[12]);
            }
            else if (ProfileType == PROFILE_TYPE.TX)
            {
                adcDacDiv = Double.Parse(tmpVal[8]);
                BasebandFilter3dB_kHz = (uint)((System.Decimal.Parse(tmpVal[9])) * 1000m);
                TxDacFilter3dB_kHz = (uint)((System.Decimal.Parse(tmpVal[10])) * 1000m);
                // The decimal is truncated by the cast, so "2.7" gives 2; a value outside 0 to 255
                // throws OverflowException.
                TxDpdHalfbandInterpolation = (byte)System.Decimal.Parse(tmpVal[11]);
                EnableRxDec5HighRejection = 0;
            }            
            this.Hb2Decimation = Byte.Parse(tmpVal[13]);
            this.Hb1Decimation = Byte.Parse(tmpVal[14]);
            this.FirDecimation = Byte.Parse(tmpVal[15]);
            this.FirFilterFileName = tmpVal[16];
            // Split on single spaces only: "122.88 245.76" gives {122880, 245760} kHz, but a
            // doubled space leaves an empty token and Decimal.Parse throws FormatException.
            tokens = tmpVal[17].Split(' ');            
            validDeviceClocks_kHz = new uint[tokens.Length];
            for (int n = 0; n < tokens.Length; n++)
            {
                validDeviceClocks_kHz[n] = (uint)((System.Decimal.Parse(tokens[n])) * 1000m);
            }
            this.AdcStfFileName = tmpVal[18];          

        }
        


    }

    /// <summary>
    /// Plain holder for DPD tracking status values; every counter starts at zero until filled in.
    /// </summary>
    public class MykDpdStatus
    {
        public uint ErrorStatus { get; set; }
        public uint TrackCount { get; set; }
        public uint ModelErrorPercent { get; set; }
        public uint ExtPathDelay { get; set; }
        public uint MaxAdaptationCurrent { get; set; }
        public uint MaxAdaptation { get; set; }
        public uint IterCount { get; set; }
        public MykDpdStatus()
        {
            this.ErrorStatus = 0;
            this.TrackCount = 0;
            this.ModelErrorPercent = 0;
            this.ExtPathDelay = 0;
            this.MaxAdaptationCurrent = 0;
            this.MaxAdaptation = 0;
            this.IterCount = 0;
        }
    
    }

    /// <summary>
    /// Plain holder for CLGC tracking status values, all zeroed on construction.
    /// </summary>
    public class MykClgcStatus
    {
        public uint ErrorStatus { get; set; }
        public uint TrackCount { get; set; }
        public float DesiredGain { get; set; }
        public float CurrentGain { get; set; }
        public uint TxGain { get; set; }
        public int TxRms { get; set; }
        public int OrxRms { get; set; }
     
        public MykClgcStatus()
        {
            this.ErrorStatus = 0;
            this.TrackCount = 0;
            this.DesiredGain = 0;
            this.CurrentGain = 0;
            this.TxGain = 0;
            this.TxRms = 0;
            this.OrxRms = 0;
        }
    }


     /// <summary>
     /// Holds the init-calibration counters and the error values of the last run.
     /// </summary>
     public class MykInitCalStatus
   {
       public uint CalsDoneLifeTime { get; set; }
       public uint CalsDoneLastRun { get; set; }
       public uint CalsMinimum { get; set; }
       public byte InitErrCal { get; set; }
       public byte InitErrCode { get; set; }

       /// <summary>
       /// Builds a one-line "name = value" summary for logging.
       /// </summary>
       public string printCalStatus() {
					return "CalsDoneLifeTime = " + CalsDoneLifeTime + 
                        ", CalsDoneLastRun = " + CalsDoneLastRun + 
                        ", CalsMinimum = " + CalsMinimum +
                        ", InitErrCal = " + InitErrCal + 
                        ", InitErrCode = " + InitErrCode;
	   }

       public MykInitCalStatus()
       {
        this.CalsDoneLifeTime = 0;
        this.CalsDoneLastRun = 0;
        this.CalsMinimum = 0;
        this.InitErrCal = 0;
        this.InitErrCode = 0;
       }
   }



    /// <summary>
    /// DPD settings that round-trip through a 16-value comma string: ten scalar fields, then three
    /// real weights and three imaginary weights.
    /// </summary>
    public class MykDpdConfig
    {
        public Byte Damping { get; set; }
        public Byte NumWeights { get; set; }
        public Byte ModelVersion { get; set; }
        public Byte HighPowerModelUpdate { get; set; }
        public Byte ModelPriorWeight { get; set; }
        public Byte RobustModeling { get; set; }
        public UInt16 Samples { get; set; }
        public UInt16 OutlierThreshold { get; set; }
        public Int16 AdditionalDelayOffset { get; set; }
        public UInt16 PathDelayPnSeqLevel { get; set; }
        public SByte[] WeightsReal { get; set; }  //3 entries
        public SByte[] WeightsImag { get; set; }  //3 entries

        
        public MykDpdConfig() 
        {
        this.Damping = 5;
        this.NumWeights = 1;
        this.ModelVersion = 2;
        this.HighPowerModelUpdate = 1;
        this.ModelPriorWeight = 20;
        this.RobustModeling = 0;
        this.Samples = 512;
        this.OutlierThreshold = 4096;
        this.AdditionalDelayOffset = 0;
        this.PathDelayPnSeqLevel = 255;
        // The defaults give one real weight of 64, and zero for every other real and imaginary
        // weight.
        this.WeightsReal = new SByte[] { 64, 0, 0 };
        this.WeightsImag = new SByte[3];
        }



        /// <summary>
        /// Writes the 16 values in the same order that FromString reads them; both weight arrays
        /// must hold at least three entries or the indexing throws.
        /// </summary>
        public override string ToString()
        {
            return this.Damping.ToString() + ","
                + this.NumWeights.ToString() + ","
                + this.ModelVersion.ToString() + ","
                + this.HighPowerModelUpdate.ToString() + ","
                + this.ModelPriorWeight.ToString() + ","
                + this.RobustModeling.ToString() + ","
                + this.Samples.ToString() + ","
                + this.OutlierThreshold.ToString() + ","
                + this.AdditionalDelayOffset.ToString() + ","
                + this.PathDelayPnSeqLevel.ToString() + ","
                + this.WeightsReal[0].ToString() + ","
                + this.WeightsReal[1].ToString() + ","
                + this.WeightsReal[2].ToString() + ","
                + this.WeightsImag[0].ToString() + ","
                + this.WeightsImag[1].ToString() + ","
                + this.WeightsImag[2].ToString();     
        }

        /// <summary>
        /// Parses 16 comma-separated values by position. The weights are written into the existing
        /// arrays, so those arrays must not be null.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tokens;

            tokens = stringToParse.Split(',');
            // The count is checked before any field changes, but a value that later fails to parse
            // still leaves the earlier fields already updated.
            if (tokens.Length != 16)
            {
                throw new ArgumentException("stringToParse does not have correct number of comma separated values");
            }

            this.Damping = Byte.Parse(tokens[0]);
            this.NumWeights = Byte.Parse(tokens[1]);
            this.ModelVersion = Byte.Parse(tokens[2]);
            this.HighPowerModelUpdate = Byte.Parse(tokens[3]);
            this.ModelPriorWeight = Byte.Parse(tokens[4]);
            this.RobustModeling = Byte.Parse(tokens[5]);
            this.Samples = UInt16.Parse(tokens[6]);
            this.OutlierThreshold = UInt16.Parse(tokens[7]);
            this.AdditionalDelayOffset = Int16.Parse(tokens[8]);
            this.PathDelayPnSeqLevel = UInt16.Parse(tokens[9]);
            // Byte.Parse, SByte.Parse and the 16-bit parses throw OverflowException outside each
            // type's range, e.g. "128" for a weight.
            this.WeightsReal[0] = SByte.Parse(tokens[10]);
            this.WeightsReal[1] = SByte.Parse(tokens[11]);
            this.WeightsReal[2] = SByte.Parse(tokens[12]);
            this.WeightsImag[0] = SByte.Parse(tokens[13]);
            this.WeightsImag[1] = SByte.Parse(tokens[14]);
            this.WeightsImag[2] = SByte.Parse(tokens[15]);

        }
    }

    /// <summary>
    /// CLGC settings for both transmit channels, round-tripped as 14 comma-separated values.
    /// </summary>
    public class MykClgcConfig
    {
        public Int16 Tx1DesiredGain { get; set; }
        public Int16 Tx2DesiredGain { get; set; }
        public UInt16 Tx1AttenLimit { get; set; }
        public UInt16 Tx2AttenLimit { get; set; }
        public UInt16 Tx1ControlRatio { get; set; }
        public UInt16 Tx2ControlRatio { get; set; }
        public Byte AllowTx1AttenUpdates { get; set; }
        public Byte AllowTx2AttenUpdates { get; set; }
        public Int16 AdditionalDelayOffset { get; set; }
        public UInt16 PathDelayPnSeqLevel { get; set; }
        public UInt16 Tx1RelThreshold { get; set; }
        public UInt16 Tx2RelThreshold { get; set; }
        public Byte Tx1RelThresholdEn { get; set; }
        public Byte Tx2RelThresholdEn { get; set; }

        public MykClgcConfig() 
        {
            this.Tx1DesiredGain = -2000;
            this.Tx2DesiredGain = -2000;
            this.Tx1AttenLimit = 0;
            this.Tx2AttenLimit = 0;
            this.Tx1ControlRatio = 75;
            this.Tx2ControlRatio = 75;
            this.AllowTx1AttenUpdates = 0;
            this.AllowTx2AttenUpdates = 0;
            this.AdditionalDelayOffset = 0;
            this.PathDelayPnSeqLevel = 255;
            this.Tx1RelThreshold = 600;
            this.Tx2RelThreshold = 600;
            this.Tx1RelThresholdEn = 0;
            this.Tx2RelThresholdEn = 0;        
        }


        /// <summary>
        /// Field order here is the token order FromString expects: the per-channel values in Tx1,
        /// Tx2 pairs, the two delay fields, then the threshold pairs.
        /// </summary>
        public override string ToString()
        {
            return this.Tx1DesiredGain.ToString() + ","
                + this.Tx2DesiredGain.ToString() + ","
                + this.Tx1AttenLimit.ToString() + ","
                + this.Tx2AttenLimit.ToString() + ","
                + this.Tx1ControlRatio.ToString() + ","
                + this.Tx2ControlRatio.ToString() + ","
                + this.AllowTx1AttenUpdates.ToString() + ","
                + this.AllowTx2AttenUpdates.ToString() + ","
                + this.AdditionalDelayOffset.ToString() + ","
                + this.PathDelayPnSeqLevel.ToString() + ","
                + this.Tx1RelThreshold.ToString() + ","
                + this.Tx2RelThreshold.ToString() + ","
                + this.Tx1RelThresholdEn.ToString() + ","
                + this.Tx2RelThresholdEn.ToString();            
        }

        /// <summary>
        /// Requires exactly 14 values; Int16 fields accept signed input such as the default -2000,
        /// while the UInt16 and Byte fields reject negatives.
        /// </summary>
        public void FromString(string stringToParse) 
        {
            string[] tokens;

            tokens = stringToParse.Split(',');
            if(tokens.Length != 14) {
                throw new ArgumentException("stringToParse does not have correct number of comma separated values");
            }

            this.Tx1DesiredGain = Int16.Parse(tokens[0]);
            this.Tx2DesiredGain = Int16.Parse(tokens[1]);
            this.Tx1AttenLimit = UInt16.Parse(tokens[2]);
            this.Tx2AttenLimit = UInt16.Parse(tokens[3]);
            this.Tx1ControlRatio = UInt16.Parse(tokens[4]);
            this.Tx2ControlRatio = UInt16.Parse(tokens[5]);
            this.AllowTx1AttenUpdates = Byte.Parse(tokens[6]);
            this.AllowTx2AttenUpdates = Byte.Parse(tokens[7]);
            this.AdditionalDelayOffset = Int16.Parse(tokens[8]);
            this.PathDelayPnSeqLevel = UInt16.Parse(tokens[9]);
            this.Tx1RelThreshold = UInt16.Parse(tokens[10]);
            this.Tx2RelThreshold = UInt16.Parse(tokens[11]);
            this.Tx1RelThresholdEn = Byte.Parse(tokens[12]);
            this.Tx2RelThresholdEn = Byte.Parse(tokens[13]);

        }
    }

    /// <summary>
    /// VSWR switch and path-delay settings, round-tripped as 8 comma-separated values.
    /// </summary>
    public class MykVswrConfig
    {
        public Int16 AdditionalDelayOffset { get; set; }
        public UInt16 PathDelayPnSeqLevel { get; set; }
        public Byte Tx1VswrSwitchGpio3p3Pin { get; set; }
        public Byte Tx2VswrSwitchGpio3p3Pin { get; set; }
        public Byte Tx1VswrSwitchPolarity { get; set; }
        public Byte Tx2VswrSwitchPolarity { get; set; }
        public Byte Tx1VswrSwitchDelay_us { get; set; }
        public Byte Tx2VswrSwitchDelay_us { get; set; }
        
        public MykVswrConfig() 
        {
           this.AdditionalDelayOffset = 0;
           this.PathDelayPnSeqLevel =255;
           this.Tx1VswrSwitchGpio3p3Pin = 0;
           this.Tx2VswrSwitchGpio3p3Pin = 1;
           this.Tx1VswrSwitchPolarity = 0;
           this.Tx2VswrSwitchPolarity = 0;
           this.Tx1VswrSwitchDelay_us = 50;
           this.Tx2VswrSwitchDelay_us = 50;     
        }

        /// <summary>
        /// Token order matches FromString: delay offset, PN level, then the GPIO pin, polarity and
        /// delay values, each as a Tx1, Tx2 pair.
        /// </summary>
        public override string ToString()
        {
            return this.AdditionalDelayOffset.ToString() + ","
            + this.PathDelayPnSeqLevel.ToString() + ","
            + this.Tx1VswrSwitchGpio3p3Pin.ToString() + ","
            + this.Tx2VswrSwitchGpio3p3Pin.ToString() + ","
            + this.Tx1VswrSwitchPolarity.ToString() + ","
            + this.Tx2VswrSwitchPolarity.ToString() + ","
            + this.Tx1VswrSwitchDelay_us.ToString() + ","
            + this.Tx2VswrSwitchDelay_us.ToString();  
        }

        /// <summary>
        /// Requires exactly 8 values; a parse failure leaves earlier fields already assigned.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string [] tokens;

            tokens = stringToParse.Split(',');

            if (tokens.Length != 8)
            {
                throw new ArgumentException("stringToParse parameter does not contain correct number of comma separated parameters");
            }

            this.AdditionalDelayOffset = Int16.Parse(tokens[0]);
            this.PathDelayPnSeqLevel = UInt16.Parse(tokens[1]);
            this.Tx1VswrSwitchGpio3p3Pin = Byte.Parse(tokens[2]);
            this.Tx2VswrSwitchGpio3p3Pin = Byte.Parse(tokens[3]);
            this.Tx1VswrSwitchPolarity = Byte.Parse(tokens[4]);
            this.Tx2VswrSwitchPolarity = Byte.Parse(tokens[5]);
            this.Tx1VswrSwitchDelay_us = Byte.Parse(tokens[6]);
            this.Tx2VswrSwitchDelay_us = Byte.Parse(tokens[7]);
        }
    }

    /// <summary>
    /// VSWR tracking results. The gain and RMS values are public fields rather than properties, and
    /// the class only parses from text; it has no matching string writer.
    /// </summary>
    public class MykVswrStatus
    {
        public UInt32 ErrorStatus { get; set; }
        public UInt32 TrackCount { get; set; }
        public int forwardGainRms_dB;
        public int forwardGainReal;
        public int forwardGainImag;
        public int reflectedGainRms_dB;
        public int reflectedGainReal;
        public int reflectedGainImag;
        public int vswr_forward_tx_rms;
        public int vswr_forward_orx_rms;
        public int vswr_reflection_tx_rms;
        public int vswr_reflection_orx_rms;


        public MykVswrStatus() 
        {
            this.ErrorStatus = 0;
            this.TrackCount = 0;
            this.forwardGainRms_dB = 0;
            this.forwardGainReal = 0;
            this.forwardGainImag = 0;
            this.reflectedGainRms_dB = 0;
            this.reflectedGainReal = 0;
            this.reflectedGainImag = 0;
            this.vswr_forward_tx_rms = 0;
            this.vswr_forward_orx_rms = 0;
            this.vswr_reflection_tx_rms = 0;
            this.vswr_reflection_orx_rms = 0;

        }

        /// <summary>
        /// Reads exactly 12 values: error status and track count as unsigned, then the ten gain and
        /// RMS values as signed ints in declared field order.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string [] tokens;
            tokens = stringToParse.Split(',');

            if (tokens.Length != 12)
            {
                throw new ArgumentException("stringToParse parameter has incorrect number of comma separated values");
            }

            this.ErrorStatus = UInt32.Parse(tokens[0]);
            this.TrackCount = UInt32.Parse(tokens[1]);
            this.forwardGainRms_dB = int.Parse(tokens[2]);
            this.forwardGainReal = int.Parse(tokens[3]);
            this.forwardGainImag = int.Parse(tokens[4]);
            this.reflectedGainRms_dB = int.Parse(tokens[5]);
            this.reflectedGainReal = int.Parse(tokens[6]);
            this.reflectedGainImag = int.Parse(tokens[7]);
            this.vswr_forward_tx_rms = int.Parse(tokens[8]);
            this.vswr_forward_orx_rms = int.Parse(tokens[9]);
            this.vswr_reflection_tx_rms = int.Parse(tokens[10]);
            this.vswr_reflection_orx_rms = int.Parse(tokens[11]);

        }

    }


    /// <summary>
    /// Rx gain compensation settings for two channels, converted to and from a 4-byte array.
    /// </summary>
    public class MykGainComp
    {
        private Byte rx1Offset;
        private Byte rx2Offset;
        private Byte compStep;
        private Byte enable;

        public Byte Rx1Offset
        {
            get { return rx1Offset; }
            set { rx1Offset = value; }
        }

        public Byte Rx2Offset
        {
            get { return rx2Offset; }
            set { rx2Offset = value; }
        }

        public Byte CompStep
        {
            get { return compStep; }
            set { compStep = value; }
        }

        public Byte Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        public MykGainComp()
        {
            this.rx1Offset = 0;
            this.rx2Offset = 0;
            this.compStep = 0;
            this.enable = 0;

        }

        /// <summary>
        /// Arguments are stored in the same order that serialize writes them.
        /// </summary>
        public MykGainComp(Byte compenRx1Offset, Byte compenrx2Offset, Byte compenStep, Byte en)
        {
            this.rx1Offset = compenRx1Offset;
            this.rx2Offset = compenrx2Offset;
            this.compStep = compenStep;
            this.enable = en;
        }

        /// <summary>
        /// Byte order: Rx1 offset, Rx2 offset, step, enable; deserialize reads the same positions.
        /// </summary>
        public Byte[] serialize()
        {
            Byte[] buffer = new Byte[4];

            buffer[0] = this.rx1Offset;
            buffer[1] = this.rx2Offset;
            buffer[2] = this.compStep;
            buffer[3] = this.enable;
            return buffer;
        }

        /// <summary>
        /// The array needs at least 4 bytes or IndexOutOfRangeException is thrown; extra bytes are
        /// ignored.
        /// </summary>
        public void deserialize(Byte[] arr)
        {
            this.rx1Offset = arr[0];
            this.rx2Offset = arr[1];
            this.compStep = arr[2];
            this.enable = arr[3];
        }
    }

    /// <summary>
    /// Observation-Rx gain compensation settings, converted to and from a 3-byte array.
    /// </summary>
    public class MykObsRxGainComp
    {
        private Byte obsRxoffset;
        private Byte compStep;
        private Byte enable;

        public Byte ObsRxOffset
        {
            get { return obsRxoffset; }
            set { obsRxoffset = value; }
        }

        public Byte CompStep
        {
            get { return compStep; }
            set { compStep = value; }
        }

        public Byte Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        public MykObsRxGainComp()
        {
            this.obsRxoffset = 0;
            this.compStep = 0;
            this.enable = 0;

        }

        public MykObsRxGainComp(Byte compenObsRxOffset, Byte compenStep, Byte en)
        {
            this.obsRxoffset = compenObsRxOffset;
            this.compStep = compenStep;
            this.enable = en;
        }

        /// <summary>
        /// Byte order: offset, step, enable, matching deserialize.
        /// </summary>
        public Byte[] serialize()
        {
            Byte[] buffer = new Byte[3];

            buffer[0] = this.obsRxoffset;
            buffer[1] = this.compStep;
            buffer[2] = this.enable;
            return buffer;
        }

        /// <summary>
        /// Needs at least 3 bytes; any beyond index 2 are ignored.
        /// </summary>
        public void deserialize(Byte[] arr)
        {
            this.obsRxoffset = arr[0];
            this.compStep = arr[1];
            this.enable = arr[2];
        }
    }

    /// <summary>
    /// Floating-point format settings packed as five bytes.
    /// </summary>
    public class MykFloatPntFrmt
    {
        private Byte roundMode;
        private Byte dataFormat;
        private Byte encNan;
        private Byte expBits;
        private Byte leading;

        public Byte RoundMode
        {
            get { return roundMode; }
            set { roundMode = value; }
        }

        public Byte DataFormat
        {
            get { return dataFormat; }
            set { dataFormat = value; }
        }

        public Byte EncNan
        {
            get { return encNan; }
            set { encNan = value; }
        }

        public Byte ExpBits
        {
            get { return expBits; }
            set { expBits = value; }
        }

        public Byte Leading
        {
            get { return leading; }
            set { leading = value; }
        }

        public MykFloatPntFrmt()
        {

            this.dataFormat = 0;
            this.encNan = 0;
            this.expBits = 0;
            this.leading = 0;

            // Set through the property, which writes the same backing field as the direct
            // assignments above.
            this.RoundMode = 0;

        }

        public MykFloatPntFrmt(Byte floatRoundMode, Byte floatDataFormat, Byte floatEncNan, Byte floatExpBits, Byte floatLead)
        {

            this.RoundMode = floatRoundMode;
            this.dataFormat = floatDataFormat;
            this.encNan = floatEncNan;
            this.expBits = floatExpBits;
            this.leading = floatLead;
        }

        /// <summary>
        /// Byte order: round mode, data format, NaN encoding, exponent bits, leading; deserialize
        /// reads the same positions.
        /// </summary>
        public Byte[] serialize()
        {
            Byte[] buffer = new Byte[5];

            buffer[0] = this.roundMode;
            buffer[1] = this.dataFormat;
            buffer[2] = this.encNan;
            buffer[3] = this.expBits;
            buffer[4] = this.leading;

            return buffer;
        }

        /// <summary>
        /// Needs at least 5 bytes; any beyond index 4 are ignored.
        /// </summary>
        public void deserialize(Byte[] arr)
        {
            this.roundMode = arr[0];
            this.dataFormat = arr[1];
            this.encNan = arr[2];
            this.expBits = arr[3];
            this.leading = arr[4];
        }
    }
    /// <summary>
    /// Temperature-sensor settings with nonzero defaults set in the constructor.
    /// </summary>
    public class MykTempSensorConfig
    {
        public byte TempDecimation { get; set; }
        public byte Offset { get; set; }
        public byte OverrideFusedOffset  { get; set; }
        public byte TempWindow { get; set; }

        public MykTempSensorConfig()
        {
             TempDecimation =  7;
             Offset  =  67;
             OverrideFusedOffset  =  1;
             TempWindow  =  15;
        }
    }
    /// <summary>
    /// Temperature-sensor reading and window flags, all zero until filled in.
    /// </summary>
    public class MykTempSensorStatus
    {
        public short TempCode { get; set; }
        public byte WindowExceeded { get; set; }
        public byte WindowHiLo { get; set; }
        public byte TempValid { get; set; }

        public MykTempSensorStatus()
        {
            TempCode = 0;
            WindowExceeded = 0;
            WindowHiLo = 0;
            TempValid = 0;
        }
    }
    /// <summary>
    /// Forward and reverse path delays for two channels, with nonzero defaults.
    /// </summary>
    public class MykPathDelay
    {
        public UInt32 ForwardPathDelayCh1 { get; set; }
        public UInt32 ReversePathDelayCh1 { get; set; }
        public UInt32 ForwardPathDelayCh2 { get; set; }
        public UInt32 ReversePathDelayCh2 { get; set; }

        public MykPathDelay()
        {
            this.ForwardPathDelayCh1 = 1724;
            this.ReversePathDelayCh1 = 1756;
            this.ForwardPathDelayCh2 = 1740;
            this.ReversePathDelayCh2 = 1757;
        }
        /// <summary>
        /// Expects exactly 4 values in the order Ch1 forward, Ch1 reverse, Ch2 forward, Ch2
        /// reverse.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tokens;

            tokens = stringToParse.Split(',');

            if(tokens.Length != 4) {
                throw new ArgumentException("Incorrect number of comma separated values"); 
            }

            this.ForwardPathDelayCh1 = UInt32.Parse(tokens[0]);
            this.ReversePathDelayCh1 = UInt32.Parse(tokens[1]);
            this.ForwardPathDelayCh2 = UInt32.Parse(tokens[2]);
            this.ReversePathDelayCh2 = UInt32.Parse(tokens[3]);
        }

        /// <summary>
        /// Lower-case name, so it is a separate method and does not override Object.ToString;
        /// string concatenation still uses the default type name.
        /// </summary>
        public string toString()
        {
            return this.ForwardPathDelayCh1.ToString() + ","
                + this.ReversePathDelayCh1.ToString() + ","
                + this.ForwardPathDelayCh2.ToString() + ","
                + this.ReversePathDelayCh2.ToString();
        }
    }
    /// <summary>
    /// DPD error total plus a fixed set of per-error counters.
    /// </summary>
    public class MykDpdErrorCounters
    {
        public UInt32 DpdErrorCount { get; set; }
        public UInt32[] ErrorCounter { get; set; }  //16 entries

        public MykDpdErrorCounters()
        {
            DpdErrorCount = 0;
            ErrorCounter = new UInt32[16];
        }

        public void FromString(string stringToParse)
        {
            string [] tokens;

            tokens = stringToParse.Split(',');
            // The expected count follows the array's current length: with 16 counters, 17 values,
            // the total first.
            if(tokens.Length != ErrorCounter.Length+1) {
                throw new ArgumentException("Incorrect number of comma separated values"); 
            }
            DpdErrorCount = UInt32.Parse(tokens[0]);
            for(int i=0;i<ErrorCounter.Length; i++) {
                ErrorCounter[i] = UInt32.Parse(tokens[i+1]);
            }
        }
        /// <summary>
        /// Writes the total, then each counter, with every value followed by a comma.
        /// </summary>
        public string toString() {
            string tempString = "";
            tempString = DpdErrorCount.ToString() + ",";
            for (int i = 0; i < ErrorCounter.Length; i++)
            {
                tempString += ErrorCounter[i].ToString() + ",";
            }         
            return tempString;
        }
    }
    /// <summary>
    /// Actuator gain-check settings, with the mode stored as an enum.
    /// </summary>
    public class MykDpdActuatorCheck
    {
        public UInt32 actuatorGainCheckEn { get; set; }
        public Mykonos.DPD_RESET_MODES_TYPE actuatorGainCheckMode { get; set; }
        public UInt32 actuatorGainCheckLevel { get; set; }

        public MykDpdActuatorCheck() 
        {
            this.actuatorGainCheckEn = 0;
            this.actuatorGainCheckMode = Mykonos.DPD_RESET_MODES_TYPE.MYK_DPD_NO_ACTION;
            this.actuatorGainCheckLevel = 0;
        }

        public void FromString(string stringToParse) 
        {
            string [] tokens;

            tokens = stringToParse.Split(',');
            if(tokens.Length != 3) {
                throw new ArgumentException("Incorrect number of comma separated values"); 
            }

            this.actuatorGainCheckEn = UInt32.Parse(tokens[0]);
            // The number is cast straight to the enum without a range check, so an undefined
            // number is kept as is.
            this.actuatorGainCheckMode = (Mykonos.DPD_RESET_MODES_TYPE) UInt32.Parse(tokens[1]);
            this.actuatorGainCheckLevel = UInt32.Parse(tokens[2]);                                   
        }
        /// <summary>
        /// The mode is written through its GetHashCode result, while FromString reads a number and
        /// casts it back to the enum.
        /// </summary>
        public string toString() 
        {
            return this.actuatorGainCheckEn.ToString() + "," 
				+ this.actuatorGainCheckMode.GetHashCode().ToString() + "," 
				+ this.actuatorGainCheckLevel.ToString();    
        }
        
    }
    /// <summary>
    /// Actuator bypass settings with the same three-value text layout as the gain-check class.
    /// </summary>
    public class MykDpdBypassConfig
    {
        public UInt32 bypassActuatorEn { get; set; }
        public Mykonos.DPD_RESET_MODES_TYPE bypassActuatorMode { get; set; }
        public UInt32 bypassActuatorLevel { get; set; }

        public MykDpdBypassConfig() 
        {
            this.bypassActuatorEn = 0;
            this.bypassActuatorMode = Mykonos.DPD_RESET_MODES_TYPE.MYK_DPD_NO_ACTION;
            this.bypassActuatorLevel = 0;
        }

        public void FromString(string stringToParse) 
        {
            string [] tokens;

            tokens = stringToParse.Split(',');
            if(tokens.Length != 3) {
                throw new ArgumentException("Incorrect number of comma separated values"); 
            }

            this.bypassActuatorEn = UInt32.Parse(tokens[0]);
            // As in the gain-check class, any number is cast to the enum without a range check.
            this.bypassActuatorMode = (Mykonos.DPD_RESET_MODES_TYPE) UInt32.Parse(tokens[1]);
            this.bypassActuatorLevel = UInt32.Parse(tokens[2]);                                   
        }
        public string toString() 
        {
            return this.bypassActuatorEn.ToString() + "," 
				+ this.bypassActuatorMode.GetHashCode().ToString() + "," 
				+ this.bypassActuatorLevel.ToString();    
        }
        
    }

}
