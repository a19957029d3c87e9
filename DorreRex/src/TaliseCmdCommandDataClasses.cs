/*
 * Holds command and status data for a radio device and converts it to and from wire formats.
 * Outgoing settings become comma-separated decimal strings through ToString, or a fixed 21-byte
 * array in the case of the AGC power settings. Incoming calibration status strings are parsed back
 * through FromString, and a profile is built from one tab-delimited lookup-table row. Each class
 * owns only its own fields and shares no state with the others. The order in which each method
 * writes or reads its values defines that format, so reordering fields in one method changes what
 * the other side receives.
 */
using System;
using System.ComponentModel;

namespace DorreRex
{
    #region Command Response Classes ################################################################

    /// <summary>
    /// AGC power-measurement settings with a binary round trip: serialize writes them into a fixed
    /// 21-byte layout and deserialize reads the same offsets back.
    /// </summary>
    public class RxAgcPowerClass
    {
        public byte powerEnableMeasurement;
        public byte powerUseRfirOut;
        public byte powerUseBBDC2;
        public byte underRangeHighPowerThresh;
        public byte underRangeLowPowerThresh;
        public byte underRangeHighPowerGainStepRecovery;
        public byte underRangeLowPowerGainStepRecovery;
        public byte powerMeasurementDuration;
        /// <summary>
        /// These four values are 16-bit and take two bytes each in the serialized layout, at
        /// offsets 8, 10, 12 and 14. Every other field takes one byte.
        /// </summary>
        public ushort rx1TddPowerMeasDuration;
        public ushort rx1TddPowerMeasDelay;
        public ushort rx2TddPowerMeasDuration;
        public ushort rx2TddPowerMeasDelay;
        public byte upper0PowerThresh;
        public byte upper1PowerThresh;
        public byte powerLogShift;
        public byte overRangeLowPowerGainStepAttack;
        public byte overRangeHighPowerGainStepAttack;

        /// <summary>
        /// Sets the default AGC power settings, so a new instance can be serialized as-is. The
        /// measurement enable flag starts at 0.
        /// </summary>
        public RxAgcPowerClass()
        {
            this.powerEnableMeasurement = 0;
            this.powerUseRfirOut = 1;
            this.powerUseBBDC2 = 0;
            this.underRangeHighPowerThresh = 0x09;
            this.underRangeLowPowerThresh = 0x02;
            this.underRangeHighPowerGainStepRecovery = 0x04;
            this.underRangeLowPowerGainStepRecovery = 0x04;
            this.powerMeasurementDuration = 5;
            this.rx1TddPowerMeasDuration = 5;
            this.rx1TddPowerMeasDelay = 1;
            this.rx2TddPowerMeasDuration = 5;
            this.rx2TddPowerMeasDelay = 1;
            this.upper0PowerThresh = 0x2;
            this.upper1PowerThresh = 0;
            this.powerLogShift = 0;
            this.overRangeLowPowerGainStepAttack = 0x04;
            this.overRangeHighPowerGainStepAttack = 0x04;
        }
        /// <summary>
        /// Builds the 21-byte image in field declaration order. Offsets 0–7 hold the first eight
        /// byte fields. Offsets 8–15 hold the four ushort values, each split into two bytes by
        /// BitConverter in the host's byte order. Offsets 16–20 hold the last five byte fields.
        /// Example on a little-endian host: rx1TddPowerMeasDuration = 300 (0x012C) puts 0x2C at
        /// offset 8 and 0x01 at offset 9. The default of 5 gives 0x05, 0x00.
        /// </summary>
        public byte[] serialize()
        {
            byte[] bytes = new byte[21];
            byte[] bytes2 = new byte[4];

            bytes[0] = this.powerEnableMeasurement;
            bytes[1] = this.powerUseRfirOut;
            bytes[2] = this.powerUseBBDC2;
            bytes[3] = this.underRangeHighPowerThresh;
            bytes[4] = this.underRangeLowPowerThresh;
            bytes[5] = this.underRangeHighPowerGainStepRecovery;
            bytes[6] = this.underRangeLowPowerGainStepRecovery;
            bytes[7] = this.powerMeasurementDuration;
            // BitConverter.GetBytes on a ushort returns exactly two bytes, and both are copied.
            // Changing any of these fields to a wider type would need four slots and would shift
            // every later offset.
            bytes2 = BitConverter.GetBytes(this.rx1TddPowerMeasDuration);
            bytes[8] = bytes2[0];
            bytes[9] = bytes2[1];
            bytes2 = BitConverter.GetBytes(this.rx1TddPowerMeasDelay);
            bytes[10] = bytes2[0];
            bytes[11] = bytes2[1];
            bytes2 = BitConverter.GetBytes(this.rx2TddPowerMeasDuration);
            bytes[12] = bytes2[0];
            bytes[13] = bytes2[1];
            bytes2 = BitConverter.GetBytes(this.rx2TddPowerMeasDelay);
            bytes[14] = bytes2[0];
            bytes[15] = bytes2[1];
            bytes[16] = this.upper0PowerThresh;
            bytes[17] = this.upper1PowerThresh;
            bytes[18] = this.powerLogShift;
            bytes[19] = this.overRangeLowPowerGainStepAttack;
            bytes[20] = this.overRangeHighPowerGainStepAttack;

            return bytes;
        }
        /// <summary>
        /// Mirrors serialize offset for offset, so deserialize(serialize()) restores every field.
        /// The array must hold at least 21 bytes. A shorter one throws partway through, after the
        /// fields before the failing offset have already been overwritten. Extra bytes past offset
        /// 20 are ignored.
        /// </summary>
        public void deserialize(byte[] arr)
        {
            this.powerEnableMeasurement = arr[0];
            this.powerUseRfirOut = arr[1];
            this.powerUseBBDC2 = arr[2];
            this.underRangeHighPowerThresh = arr[3];
            this.underRangeLowPowerThresh = arr[4];
            this.underRangeHighPowerGainStepRecovery = arr[5];
            this.underRangeLowPowerGainStepRecovery = arr[6];
            this.powerMeasurementDuration = arr[7];
            // ToUInt16 reads two bytes in host byte order starting at the given offset, which
            // matches how serialize wrote them on the same kind of machine.
            this.rx1TddPowerMeasDuration = BitConverter.ToUInt16(arr, 8);
            this.rx1TddPowerMeasDelay = BitConverter.ToUInt16(arr, 10);
            this.rx2TddPowerMeasDuration = BitConverter.ToUInt16(arr, 12);
            this.rx2TddPowerMeasDelay = BitConverter.ToUInt16(arr, 14);
            this.upper0PowerThresh = arr[16];
            this.upper1PowerThresh = arr[17];
            this.powerLogShift = arr[18];
            this.overRangeLowPowerGainStepAttack = arr[19];
            this.overRangeHighPowerGainStepAttack = arr[20];
        }
    }

    /// <summary>
    /// Dual-band AGC settings that are only sent out as text. There is no parser here, and every
    /// field defaults to 0.
    /// </summary>
    public class AgcDualBandCfg
    {
        public byte AgcDualBandEnable;
        public byte AgcRxDualbandExtTableUpperIndex;
        public byte AgcRxDualbandExtTableLowerIndex;
        public byte AgcDualbandPwrMargin;
        public byte AgcDualbandLnaStep;
        public byte AgcDualbandHighLnaThreshold;
        public byte AgcDualbandLowLnaThreshold;
        public byte DualBandGpioEnable;
        public byte DecPowerDdcMeasurementDuration;

        public AgcDualBandCfg()
        {
            this.AgcDualBandEnable = 0;
            this.AgcRxDualbandExtTableUpperIndex = 0;
            this.AgcRxDualbandExtTableLowerIndex = 0;
            this.AgcDualbandPwrMargin = 0;
            this.AgcDualbandLnaStep = 0;
            this.AgcDualbandHighLnaThreshold = 0;
            this.AgcDualbandLowLnaThreshold = 0;
            this.DualBandGpioEnable = 0;
            this.DecPowerDdcMeasurementDuration = 0;
        }

        /// <summary>
        /// Emits the nine fields as decimal numbers, comma-separated, in declaration order with no
        /// trailing comma. The defaults give "0,0,0,0,0,0,0,0,0".
        /// </summary>
        public override string ToString()
        {
            return
                this.AgcDualBandEnable.ToString() + "," +
                this.AgcRxDualbandExtTableUpperIndex.ToString() + "," +
                this.AgcRxDualbandExtTableLowerIndex.ToString() + "," +
                this.AgcDualbandPwrMargin.ToString() + "," +
                this.AgcDualbandLnaStep.ToString() + "," +
                this.AgcDualbandHighLnaThreshold.ToString() + "," +
                this.AgcDualbandLowLnaThreshold.ToString() + "," +
                this.DualBandGpioEnable.ToString() + "," +
                this.DecPowerDdcMeasurementDuration.ToString();
        }
    }

    /// <summary>
    /// LNA control values for the lower and upper band, filled in from a two-value response string.
    /// </summary>
    public class RxDualBandLnaControls
    {
        public byte RxLowerBandLnaControl;
        public byte RxUpperBandLnaControl;

        public RxDualBandLnaControls()
        {
            this.RxLowerBandLnaControl = 0;
            this.RxUpperBandLnaControl = 0;
        }
        /// <summary>
        /// Parses text such as "3,7" into lower = 3 and upper = 7. The first value always goes to
        /// the lower band.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tempArray = new string[2];
            int i = 0;

            // Splitting an empty string yields one element, and a trailing comma adds an empty
            // element. Both fail the count check below.
            tempArray = stringToParse.Split(',');

            // Exactly two values are required. Otherwise an ArgumentException is thrown and
            // neither field is touched.
            if (tempArray.Length != 2)
            {
                throw new System.ArgumentException("Incorrect number of comma separated values");
            }

            // byte.Parse accepts surrounding whitespace, so "3, 7" also works. Text outside 0–255
            // throws OverflowException, and non-numeric text throws FormatException. If the second
            // value fails, the first has already been stored.
            this.RxLowerBandLnaControl = byte.Parse(tempArray[i++]);
            this.RxUpperBandLnaControl = byte.Parse(tempArray[i++]);
        }
    }

    /// <summary>
    /// Status of the Tx LO leakage calibration, parsed from five comma-separated unsigned integers.
    /// </summary>
    public class TxLolStatus
    {
        public uint ErrorCode { get; set; }

        public uint PercentComplete { get; set; }

        public uint VarianceMetric { get; set; }

        public uint IterCount { get; set; }

        public uint UpdateCount { get; set; }

        public TxLolStatus()
        {
            this.ErrorCode = 0;
            this.PercentComplete = 0;
            this.VarianceMetric = 0;
            this.IterCount = 0;
            this.UpdateCount = 0;
        }
        /// <summary>
        /// Expects exactly five values in the order error code, percent complete, variance metric,
        /// iteration count, update count. For example, "0,100,12,40,3" sets ErrorCode = 0 and
        /// UpdateCount = 3.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tempArray = new string[5];
            int i = 0;

            tempArray = stringToParse.Split(',');

            // Any count other than five, including an empty string or a trailing comma, throws
            // ArgumentException before any property changes.
            if (tempArray.Length != 5)
            {
                throw new System.ArgumentException("Incorrect number of comma separated values");
            }

            // The counter i walks the five positions in order. uint.Parse rejects negative or
            // non-numeric text. A failure leaves the earlier properties already updated.
            this.ErrorCode = uint.Parse(tempArray[i++]);
            this.PercentComplete = uint.Parse(tempArray[i++]);
            this.VarianceMetric = uint.Parse(tempArray[i++]);
            this.IterCount = uint.Parse(tempArray[i++]);
            this.UpdateCount = uint.Parse(tempArray[i++]);
        }
    }
    
    /// <summary>
    /// Status of the Tx QEC calibration. It has the same five-value layout as TxLolStatus, with a
    /// correction metric in the third position.
    /// </summary>
    public class TxQecStatus
    {
        public uint ErrorCode { get; set; }

        public uint PercentComplete { get; set; }

        public uint CorrectionMetric { get; set; }

        public uint IterCount { get; set; }

        public uint UpdateCount { get; set; }

        public TxQecStatus()
        {
            this.ErrorCode = 0;
            this.PercentComplete = 0;
            this.CorrectionMetric = 0;
            this.IterCount = 0;
            this.UpdateCount = 0;
        }
        /// <summary>
        /// Parses exactly five comma-separated uint values into the properties by fixed index 0–4.
        /// A wrong count throws ArgumentException, and bad numeric text throws from uint.Parse
        /// after the earlier values are stored.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tempArray = new string[5];

            tempArray = stringToParse.Split(',');

            if (tempArray.Length != 5)
            {
                throw new System.ArgumentException("Incorrect number of comma separated values");
            }

            this.ErrorCode = uint.Parse(tempArray[0]);
            this.PercentComplete = uint.Parse(tempArray[1]);
            this.CorrectionMetric = uint.Parse(tempArray[2]);
            this.IterCount = uint.Parse(tempArray[3]);
            this.UpdateCount = uint.Parse(tempArray[4]);
        }
    }

    /// <summary>
    /// Status of the Rx QEC calibration. The third value is a self-check image-rejection figure
    /// stored as an unsigned integer, so a negative value in the response would fail to parse.
    /// </summary>
    public class RxQecStatus
    {
        public uint ErrorCode { get; set; }

        public uint PercentComplete { get; set; }

        public uint SelfcheckIrrDb { get; set; }

        public uint IterCount { get; set; }

        public uint UpdateCount { get; set; }

        public RxQecStatus()
        {
            this.ErrorCode = 0;
            this.PercentComplete = 0;
            this.SelfcheckIrrDb = 0;
            this.IterCount = 0;
            this.UpdateCount = 0;
        }
        /// <summary>
        /// Same parsing rules as the other status classes: exactly five comma-separated unsigned
        /// integers, assigned by fixed index in declaration order.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tempArray = new string[5];

            tempArray = stringToParse.Split(',');

            if (tempArray.Length != 5)
            {
                throw new System.ArgumentException("Incorrect number of comma separated values");
            }

            this.ErrorCode = uint.Parse(tempArray[0]);
            this.PercentComplete = uint.Parse(tempArray[1]);
            this.SelfcheckIrrDb = uint.Parse(tempArray[2]);
            this.IterCount = uint.Parse(tempArray[3]);
            this.UpdateCount = uint.Parse(tempArray[4]);
        }
    }

    /// <summary>
    /// Observation-receiver QEC status, with the same shape and field meanings as RxQecStatus.
    /// </summary>
    public class OrxQecStatus
    {
        public uint ErrorCode { get; set; }

        public uint PercentComplete { get; set; }

        public uint SelfcheckIrrDb { get; set; }

        public uint IterCount { get; set; }

        public uint UpdateCount { get; set; }

        public OrxQecStatus()
        {
            this.ErrorCode = 0;
            this.PercentComplete = 0;
            this.SelfcheckIrrDb = 0;
            this.IterCount = 0;
            this.UpdateCount = 0;
        }
        /// <summary>
        /// Needs exactly five values. For example, "0,100,45,12,4" gives SelfcheckIrrDb = 45 and
        /// IterCount = 12. A wrong count throws ArgumentException.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tempArray = new string[5];

            tempArray = stringToParse.Split(',');

            if (tempArray.Length != 5)
            {
                throw new System.ArgumentException("Incorrect number of comma separated values");
            }

            this.ErrorCode = uint.Parse(tempArray[0]);
            this.PercentComplete = uint.Parse(tempArray[1]);
            this.SelfcheckIrrDb = uint.Parse(tempArray[2]);
            this.IterCount = uint.Parse(tempArray[3]);
            this.UpdateCount = uint.Parse(tempArray[4]);
        }
    }

    /// <summary>
    /// Status of the Rx HD2 calibration, with a confidence level in the third position.
    /// </summary>
    public class RxHd2Status
    {
        public uint ErrorCode { get; set; }

        public uint PercentComplete { get; set; }

        public uint ConfidenceLevel { get; set; }

        public uint IterCount { get; set; }

        public uint UpdateCount { get; set; }

        public RxHd2Status()
        {
            this.ErrorCode = 0;
            this.PercentComplete = 0;
            this.ConfidenceLevel = 0;
            this.IterCount = 0;
            this.UpdateCount = 0;
        }
        /// <summary>
        /// Parses exactly five comma-separated unsigned integers by fixed index. A count mismatch
        /// throws ArgumentException, and parse errors propagate from uint.Parse.
        /// </summary>
        public void FromString(string stringToParse)
        {
            string[] tempArray = new string[5];

            tempArray = stringToParse.Split(',');

            if (tempArray.Length != 5)
            {
                throw new System.ArgumentException("Incorrect number of comma separated values");
            }

            this.ErrorCode = uint.Parse(tempArray[0]);
            this.PercentComplete = uint.Parse(tempArray[1]);
            this.ConfidenceLevel = uint.Parse(tempArray[2]);
            this.IterCount = uint.Parse(tempArray[3]);
            this.UpdateCount = uint.Parse(tempArray[4]);
        }
    }

    public class DacSampleXbar
    {
        /// <summary>
        /// Values 0–3 select outputs of deframer A and values 4–7 select outputs of deframer B.
        /// Only the numeric value is sent out.
        /// </summary>
        public enum DacSampleXbarSelect
        {
            [Description("TAL_DEFRAMERA_OUT0")]
            DeframerAOut0 = 0,
            [Description("TAL_DEFRAMERA_OUT1")]
            DeframerAOut1 = 1,
            [Description("TAL_DEFRAMERA_OUT2")]
            DeframerAOut2 = 2,
            [Description("TAL_DEFRAMERA_OUT3")]
            DeframerAOut3 = 3,
            [Description("TAL_DEFRAMERB_OUT0")]
            DeframerBOut0 = 4,
            [Description("TAL_DEFRAMERB_OUT1")]
            DeframerBOut1 = 5,
            [Description("TAL_DEFRAMERB_OUT2")]
            DeframerBOut2 = 6,
            [Description("TAL_DEFRAMERB_OUT3")]
            DeframerBOut3 = 7
        }

        public DacSampleXbarSelect dacChanI { get; set; }

        public DacSampleXbarSelect dacChanQ { get; set; }

        public DacSampleXbar()
        {
            dacChanI = DacSampleXbarSelect.DeframerAOut0;
            dacChanQ = DacSampleXbarSelect.DeframerAOut1;
        }

        /// <summary>
        /// Writes the two selections as their numeric values. The defaults give "0,1".
        /// </summary>
        public override string ToString()
        {
            return ((uint)(this.dacChanI)).ToString() + "," +
                ((uint)(this.dacChanQ)).ToString();
        }
    }

    /// <summary>
    /// Auxiliary DAC settings: an enable mask, a reference voltage and resolution for each of ten
    /// DACs, and twelve output codes.
    /// </summary>
    public class TaliseAuxDacCfg
    {
        public enum AuxDacVref
        {
            [Description("TAL_AUXDACVREF_1V")]
            AuxDacVref1V = 0,
            [Description("TAL_AUXDACVREF_1P5V")]
            AuxDacVref1P5V = 1,
            [Description("TAL_AUXDACVREF_2V")]
            AuxDacVref2V = 2,
            [Description("TAL_AUXDACVREF_2P5V")]
            AuxDacVref2P5V = 3
        }

        public enum AuxDacResolution
        {
            [Description("TAL_AUXDACRES_12BIT")]
            AuxDacRes12Bit = 0,
            [Description("TAL_AUXDACRES_11BIT")]
            AuxDacRes11Bit = 1,
            [Description("TAL_AUXDACRES_10BIT")]
            AuxDacRes10Bit = 2
        }

        /// <summary>
        /// Enable mask for the auxiliary DACs, sent as a single decimal number.
        /// </summary>
        public ushort AuxDacEnables { get; set; }

        AuxDacVref[] vref;
        /// <summary>
        /// The setter only accepts an array of exactly ten entries and throws ArgumentException
        /// otherwise. A null value fails when its Length is read. The array reference itself is
        /// stored, so later changes the caller makes to that array show up here.
        /// </summary>
        public AuxDacVref[] Vref
        {
            get { return this.vref; }
            set
            {
                if (value.Length != 10)
                {
                    throw new System.ArgumentException("Vref must be an array of 10 AuxDacVref ENUM type elements.");
                }
                this.vref = value;
            }
        }

        AuxDacResolution[] resolution;
        /// <summary>
        /// Also limited to exactly ten entries, one per DAC. Like Vref, it keeps the caller's array
        /// reference instead of a copy.
        /// </summary>
        public AuxDacResolution[] Resolution
        {
            get { return this.resolution; }
            set
            {
                if (value.Length != 10)
                {
                    throw new System.ArgumentException("Resolution must be an array of 10 AuxDacResolution ENUM type elements.");
                }
                this.resolution = value;
            }
        }

        private ushort[] auxDacValues;
        /// <summary>
        /// Must hold exactly twelve values, two more than Vref and Resolution. ToString depends on
        /// index 11 existing.
        /// </summary>
        public ushort[] AuxDacValues
        {
            get { return this.auxDacValues; }
            set
            {
                if (value.Length != 12)
                {
                    throw new System.ArgumentException("AuxDacValues must be an array of 12 UInt16 elements.");
                }
                this.auxDacValues = value;
            }
        }

        /// <summary>
        /// Creates the three arrays at their required sizes before filling them through the
        /// getters. Doing it in this order keeps the length checks satisfied and avoids null
        /// arrays.
        /// </summary>
        public TaliseAuxDacCfg()
        {
            this.AuxDacEnables = 0;

            vref = new AuxDacVref[10];
            resolution = new AuxDacResolution[10];
            auxDacValues = new ushort[12];

            // Vref would already be 1V, since that is enum value 0. Resolution has to be set
            // explicitly to 10-bit (value 2) because the array default of 0 would mean 12-bit.
            for (int i = 0; i < 10; i++)
            {
                this.Vref[i] = AuxDacVref.AuxDacVref1V;
                this.Resolution[i] = AuxDacResolution.AuxDacRes10Bit;
            }
            for (int i = 0; i < 12; i++)
            {
                this.AuxDacValues[i] = 0;
            }

        }

        /// <summary>
        /// Writes 33 comma-separated values: the enable mask, ten Vref codes, ten resolution codes,
        /// then twelve DAC values. The defaults give "0," followed by ten "0," entries, ten "2,"
        /// entries, eleven "0," entries and a final "0".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder resultList = new System.Text.StringBuilder();

            resultList.Append(this.AuxDacEnables.ToString() + ",");
            for (int i = 0; i < 10; i++)
            {
                resultList.Append(((uint)(this.Vref[i])) + ",");
            }
            for (int i = 0; i < 10; i++)
            {
                resultList.Append(((uint)(this.Resolution[i])) + ",");
            }
            // The loop stops at 11 and the last value is appended separately so the string has no
            // trailing comma.
            for (int i = 0; i < 11; i++)
            {
                resultList.Append(this.AuxDacValues[i].ToString() + ",");
            }
            resultList.Append(this.AuxDacValues[11].ToString());

            return resultList.ToString();
        }
    }

    /// <summary>
    /// Lane 0 link configuration parameters, each stored as one byte and sent out as text in
    /// declaration order.
    /// </summary>
    public class TaliseJesd204bLane0Config
    {
        public byte DID { get; set; }
        public byte BID { get; set; }
        public byte LID0 { get; set; }
        public byte L { get; set; }
        public byte SCR { get; set; }
        public byte F { get; set; }
        public byte K { get; set; }
        public byte M { get; set; }
        public byte N { get; set; }
        public byte CS { get; set; }
        public byte NP { get; set; }
        public byte S { get; set; }
        public byte CF { get; set; }
        public byte HD { get; set; }
        public byte FCHK0 { get; set; }
        public byte FCHK1 { get; set; }
        public byte FCHK2 { get; set; }
        public byte FCHK3 { get; set; }
        /// <summary>
        /// Starts with every parameter at zero by delegating to ClearSettings.
        /// </summary>
        public TaliseJesd204bLane0Config()
        {
            ClearSettings();
        }

        /// <summary>
        /// Resets all eighteen parameters to zero, which lets one instance be reused without
        /// leftover values.
        /// </summary>
        public void ClearSettings()
        {
            this.DID = 0;
            this.BID = 0;
            this.LID0 = 0;
            this.L = 0;
            this.SCR = 0;
            this.F = 0;
            this.K = 0;
            this.M = 0;
            this.N = 0;
            this.CS = 0;
            this.NP = 0;
            this.S = 0;
            this.CF = 0;
            this.HD = 0;
            this.FCHK0 = 0;
            this.FCHK1 = 0;
            this.FCHK2 = 0;
            this.FCHK3 = 0;
        }

        /// <summary>
        /// Produces eighteen comma-separated decimal values, from DID through FCHK3. A cleared
        /// instance gives eighteen zeros.
        /// </summary>
        public override string ToString()
        {
            return
                this.DID.ToString() + "," +
                this.BID.ToString() + "," +
                this.LID0.ToString() + "," +
                this.L.ToString() + "," +
                this.SCR.ToString() + "," +
                this.F.ToString() + "," +
                this.K.ToString() + "," +
                this.M.ToString() + "," +
                this.N.ToString() + "," +
                this.CS.ToString() + "," +
                this.NP.ToString() + "," +
                this.S.ToString() + "," +
                this.CF.ToString() + "," +
                this.HD.ToString() + "," +
                this.FCHK0.ToString() + "," +
                this.FCHK1.ToString() + "," +
                this.FCHK2.ToString() + "," +
                this.FCHK3.ToString();
        }
    }
    /// <summary>
    /// Assigns a sample source to each of the eight converter slots conv0–conv7.
    /// </summary>
    public class AdcSampleXbar
    {
        /// <summary>
        /// Single-band and dual-band names share numbers: AdcRx1I and AdcDualbandRx1BandAI are both
        /// 0, and so on up to 3. Values 4–7 exist only as dual-band band-B names. Only the number
        /// is emitted, so either name gives the same output.
        /// </summary>
        public enum AdcSampleXbarSelect
        {
            [Description("TAL_ADC_RX1_I")]
            AdcRx1I = 0,
            [Description("TAL_ADC_RX1_Q")]
            AdcRx1Q = 1,
            [Description("TAL_ADC_RX2_I")]
            AdcRx2I = 2,
            [Description("TAL_ADC_RX2_Q")]
            AdcRx2Q = 3,
            [Description("TAL_ADC_DUALBAND_RX1_BAND_A_I")]
            AdcDualbandRx1BandAI = 0,
            [Description("TAL_ADC_DUALBAND_RX1_BAND_A_Q")]
            AdcDualbandRx1BandAQ = 1,
            [Description("TAL_ADC_DUALBAND_RX2_BAND_A_I")]
            AdcDualbandRx2BandAI = 2,
            [Description("TAL_ADC_DUALBAND_RX2_BAND_A_Q")]
            AdcDualbandRx2BandAQ = 3,
            [Description("TAL_ADC_DUALBAND_RX1_BAND_B_I")]
            AdcDualbandRx1BandBI = 4,
            [Description("TAL_ADC_DUALBAND_RX1_BAND_B_Q")]
            AdcDualbandRx1BandBQ = 5,
            [Description("TAL_ADC_DUALBAND_RX2_BAND_B_I")]
            AdcDualbandRx2BandBI = 6,
            [Description("TAL_ADC_DUALBAND_RX2_BAND_B_Q")]
            AdcDualbandRx2BandBQ = 7
        }

        public AdcSampleXbarSelect conv0 { get; set; }

        public AdcSampleXbarSelect conv1 { get; set; }

        public AdcSampleXbarSelect conv2 { get; set; }

        public AdcSampleXbarSelect conv3 { get; set; }

        public AdcSampleXbarSelect conv4 { get; set; }

        public AdcSampleXbarSelect conv5 { get; set; }

        public AdcSampleXbarSelect conv6 { get; set; }

        public AdcSampleXbarSelect conv7 { get; set; }

        public AdcSampleXbar()
        {
            conv0 = AdcSampleXbarSelect.AdcRx1Q;
            conv1 = AdcSampleXbarSelect.AdcRx1I;
            conv2 = AdcSampleXbarSelect.AdcRx2Q;
            conv3 = AdcSampleXbarSelect.AdcRx2I;
            conv4 = AdcSampleXbarSelect.AdcDualbandRx1BandBQ;
            conv5 = AdcSampleXbarSelect.AdcDualbandRx1BandBI;
            conv6 = AdcSampleXbarSelect.AdcDualbandRx2BandBQ;
            conv7 = AdcSampleXbarSelect.AdcDualbandRx2BandBI;
        }

        /// <summary>
        /// Writes the eight slot selections as numbers in conv0 to conv7 order. The defaults give
        /// "1,0,3,2,5,4,7,6".
        /// </summary>
        public override string ToString()
        {
            return ((uint)(this.conv0)).ToString() + "," +
            ((uint)(this.conv1)).ToString() + "," +
            ((uint)(this.conv2)).ToString() + "," +
            ((uint)(this.conv3)).ToString() + "," +
            ((uint)(this.conv4)).ToString() + "," +
            ((uint)(this.conv5)).ToString() + "," +
            ((uint)(this.conv6)).ToString() + "," +
            ((uint)(this.conv7)).ToString();
        }
    }

    #endregion

    #region Talise Initialization Data structures ###################################################

    /// <summary>
    /// Clock, filter and rate settings for one device profile. They come either from defaults or
    /// from one tab-delimited lookup-table row. Frequencies in the row are given in MHz and stored
    /// in Hz or kHz, as the property suffixes show.
    /// </summary>
    public sealed class TaliseProfileData
    {
        /// <summary>
        /// Identifies the device variant, with 0 reserved for the case where no device is defined.
        /// </summary>
        public enum DeviceID
        {
            /// <summary>
            /// Error condition, no device defined.
            /// </summary>
            UNKNOWN_DEVICE = 0,
            Rx_Only_9378_1 = 1,
            Tx_Only_9378_2 = 2,
            TDD_9379 = 3
        }

        // Structure to define Device info binding radio
        public struct DeviceInfo 
        {
            /// <summary>
            /// Binds a device variant to its Tx channel, Rx channel and observation-receiver
            /// channel mask.
            /// </summary>
            public DeviceID deviceName;
            public Talise.TxChannel TxChannel;
            public Talise.RxChannel RxChannel;
            public Talise.ObsRxChannel ObsRxChannelMask;
        }
        /// <summary>
        /// Direction of the profile. The row parser chooses it from column 1 and uses it to decide
        /// which columns are read.
        /// </summary>
        public enum ProfileTypes
        {
            Rx = 0,
            Tx = 1,
            ORx = 2
        }

        /// <summary>
        /// Talise Device Profile Type
        /// </summary>
        public ProfileTypes ProfileType { get; set; }

        /// <summary>
        /// The Talise Device Profile Name.  Used to reference the pre-calculated .cfg files used
        /// for the ARM download and to initialize the CLKPLL which is needed at startup.
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// The Primary Signal Bandwidth in Hz used with the corresponding profile. 
        /// </summary>
        public uint PrimarySigBw_Hz { get; set; }

        /// <summary>
        /// The RF Bandwidth in Hz used with the corresponding profile.
        /// </summary>
        public uint RfBw_Hz { get; set; }

        /// <summary>
        /// The Talise device's JESD IQ Sample Clock Rate.  This rate is also equal to the 
        /// ADC/DAC FS Frequency.
        /// </summary>
        public uint IqRate_kHz { get; set; }

        /// <summary>
        /// The Talise device's Clock PLLs (CLKPLL and CLKPLL_VCO5) Frequency value needed for
        /// the profile
        /// </summary>
        public uint ClkPllFrequency_kHz { get; set; }

        /// <summary>
        /// The Talise device's Clock VCO5 Divider setting need to run the ADC/DAC Clocks at
        /// the same rate as the corresponding profile.
        /// </summary>
        public byte ClkPllVcoDiv { get; set; }

        /// <summary>
        /// The Talise device's Clock PLL High Speed Output Divider setting used for the corresponding
        /// profile.
        /// </summary>
        public Talise.HsDiv ClkPllHsDiv { get; set; }

        /// <summary>
        /// Clock Divider for the Talise device's ADC and DAC Clocks needed for the corresponding profile.
        /// </summary>
        public byte AdcDacDiv { get; set; }

        /// <summary>
        /// The bandwidth of the Talise chip's Rx BB Filter in kHz.  Used to co-optimize the profile 
        /// and the corresponding BBFIR.
        /// </summary>
        public uint BaseBandFilter3dB_kHz { get; set; }

        /// <summary>
        /// The bandwidth of the Talise chip's Tx BB Filter in kHz.  Used to co-optimize the profile 
        /// and the corresponding BBFIR.
        /// </summary>
        public uint TxDacFilter3dB_kHz { get; set; }

        /// <summary>
        /// Talise Device RX DDC Mode Setting needed for corresponding profile. 
        /// </summary>
        public uint DdcMode { get; set; }        

        /// <summary>
        /// Talise Device Tx Input Hb3 Interpolation Ratio setting needed for the corresponding profile. 
        /// </summary>
        public byte Hb3Interpolation { get; set; }

        /// <summary>
        /// Talise Device Tx Input Hb2 Interpolation Ratio setting needed for the corresponding profile. 
        /// </summary>
        public byte Hb2Interpolation { get; set; }

        /// <summary>
        /// Talise Device Rx Dec5 Decimation Ratio setting needed for the corresponding profile. 
        /// </summary>
        public byte Dec5Int5 { get; set; }

        /// <summary>
        /// Talise Device Rx Hb1 Decimation Ratio setting needed for the corresponding profile. 
        /// </summary>
        public byte Hb1Decimation { get; set; }

        /// <summary>
        /// Talise Device FIR Decimation Ratio setting needed for the corresponding profile. 
        /// </summary>
        public byte FirDecimation { get; set; }

        /// <summary>
        /// The .ftr filter file name associated with the corresponding profile.
        /// </summary>
        public string FirFilterFileName { get; set; }

        /// <summary>
        /// Device clock rates in kHz that this profile allows. The row constructor can produce one
        /// or more entries.
        /// </summary>
        public uint[] ValidDeviceClocks_kHz { get; set; }

        /// <summary>
        /// The .cfg file name and relative path for the initialization settings needed by the ADCs associated with the corresponding profile
        /// </summary>
        public string AdcProfileFileName { get; set; }

        /// <summary>
        /// Talise Device Gsm Mode setting needed for the corresponding profile
        /// </summary>
        public byte GsmMode { get; set; }

        /// <summary>
        /// Indicates whether or not the profile uses the Dual ADC Stitching feature.
        /// </summary>
        public bool AdcStitchingEnabled { get; set; }

        /// <summary>
        /// Default profile. All rates and bandwidths are zero, dividers and
        /// interpolation/decimation ratios are at their neutral values (VCO div 2, HS div 2, ratios
        /// 1), and the valid-clock list holds one zero entry rather than being empty.
        /// </summary>
        public TaliseProfileData()
        {
            ProfileName = String.Empty;
            ProfileType = ProfileTypes.Rx;
            PrimarySigBw_Hz = 0;
            RfBw_Hz = 0;
            IqRate_kHz = 0;
            ClkPllFrequency_kHz = 0;
            ClkPllVcoDiv = 2;
            ClkPllHsDiv = Talise.HsDiv.HsDiv2;
            AdcDacDiv = 1;
            BaseBandFilter3dB_kHz = 0;
            TxDacFilter3dB_kHz = 0;
            DdcMode = 0;
            Hb3Interpolation = 1;
            Hb2Interpolation = 1;
            Dec5Int5 = 1;
            Hb1Decimation = 1;
            FirDecimation = 1;
            FirFilterFileName = String.Empty;
            ValidDeviceClocks_kHz = new uint[1] { 0 };
            AdcProfileFileName = String.Empty;
            GsmMode = 0;
            AdcStitchingEnabled = false;
        }

        /// <summary>
        /// Builds a profile from one lookup-table row. The row must have at least 21 tab-separated
        /// columns, because column 20 is read unconditionally, and a shorter row throws
        /// IndexOutOfRangeException. This constructor does not chain to the default one, so any
        /// property it does not set for a given profile type keeps the type default. Examples are
        /// AdcDacDiv, Hb3Interpolation and Hb2Interpolation at 0 for Rx and ORx rows, and DdcMode
        /// at 0 for Tx rows.
        /// </summary>
        public TaliseProfileData(string rowFromProfileLut)
        {
            string[] stringArray = new string[21];
            string[] tempStringArray;

            // split the given string up into tab delimited values
            stringArray = rowFromProfileLut.Split('\t');

            // trim any extra whitespace off of the values
            for (int i = 0; i < stringArray.Length; i++)
            {
                // Trimming matters because the switch statements below compare exact strings. For
                // example, "2 " would not match the VCO divider case "2" and would throw.
                stringArray[i] = stringArray[i].Trim();
            }

            // Column 1 is matched case-insensitively, so "tx", "Rx" and "ORX" are all accepted.
            // Anything else throws ArgumentOutOfRangeException.
            this.ProfileName = stringArray[0];

            // Parse the Profile Type and set or take appropriate action if an invalid value is decoded.
            switch (stringArray[1].ToUpper())
            {
                case "TX":
                    this.ProfileType = ProfileTypes.Tx;
                    break;
                case "RX":
                    this.ProfileType = ProfileTypes.Rx;
                    break;
                case "ORX":
                    this.ProfileType = ProfileTypes.ORx;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid Talise Profile File Type: " + stringArray[1]);
            }

            // Tx rows take the primary signal bandwidth from column 2. Rx and ORx rows reuse
            // column 3, the RF bandwidth, for it.
            if (this.ProfileType == ProfileTypes.Tx)
            {
                // convert from MHz to Hz
                this.PrimarySigBw_Hz = (uint)(decimal.Parse(stringArray[2]) * 1000000);
            }
            else
            {
                // The decimal-to-uint cast drops any fraction and throws OverflowException if the
                // result is above 4294967295. For example, 100 MHz becomes 100000000 Hz, while
                // 5000 MHz would overflow.
                this.PrimarySigBw_Hz = (uint)(decimal.Parse(stringArray[3]) * 1000000);
            }

            // convert from MHz to Hz
            this.RfBw_Hz = (uint)(decimal.Parse(stringArray[3]) * 1000000);

            // convert from MHz to kHz
            this.IqRate_kHz = (uint)(decimal.Parse(stringArray[4]) * 1000);

            // convert from MHz to kHz
            this.ClkPllFrequency_kHz = (uint)(decimal.Parse(stringArray[5]) * 1000);

            // Stitching is switched on only for ORx profiles wider than 200 MHz. An ORx row with
            // 250 in column 3 gives 250000000 Hz and enables it, while exactly 200 does not.
            if( (this.ProfileType == ProfileTypes.ORx) && (this.RfBw_Hz > 200000000) )
            {
                AdcStitchingEnabled = true;
            }

            // Parse the Vco Div value and set or take appropriate action if an invalid value is decoded.
            switch (stringArray[6])
            {
                case "2":
                    this.ClkPllVcoDiv = 2;
                    break;
                // Column 6 must be exactly "2". Any other divider throws.
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid Talise Profile VCO Divider: " + stringArray[6]);
            }

            // Parse the CLKPLL HS Div value and set or take appropriate action if an invalid value is decoded.
            switch (stringArray[7])
            {
                case "2":
                    this.ClkPllHsDiv = Talise.HsDiv.HsDiv2;
                    break;
                // HS divider text is matched literally, so "2.5" must be written with a period.
                // "2.50" or "2,5" would throw in the default branch.
                case "2.5":
                    this.ClkPllHsDiv = Talise.HsDiv.HsDiv2p5;
                    break;
                case "3":
                    this.ClkPllHsDiv = Talise.HsDiv.HsDiv3;
                    break;
                case "4":
                    this.ClkPllHsDiv = Talise.HsDiv.HsDiv4;
                    break;
                case "5":
                    this.ClkPllHsDiv = Talise.HsDiv.HsDiv5;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid Talise Profile CLKPLL HS Divider: " + stringArray[7]);
            }

            // Rx and ORx rows read the baseband filter from column 9 and the DDC mode from column
            // 11, and force the Tx DAC filter to zero.
            if (this.ProfileType != ProfileTypes.Tx)
            {
                // convert from MHz to kHz
                this.BaseBandFilter3dB_kHz = (uint)(decimal.Parse(stringArray[9]) * 1000);

                this.TxDacFilter3dB_kHz = 0;

                // Parse the Rx DDC mode and set or take appropriate action if an invalid value is decoded.
                switch (stringArray[11].ToUpper())
                {                    
                    // "DISABLED", "0" and "RXDDC_BYPASS" all map to mode 0. The text is
                    // upper-cased first, so case does not matter.
                    case "DISABLED":
                    case "0":
                    case "RXDDC_BYPASS":
                        this.DdcMode = 0;
                        break;
                    case "RXDDC_FILTERONLY":
                        this.DdcMode = 1;
                        break;
                    case "RXDDC_INT2":
                        this.DdcMode = 2;
                        break;
                    case "RXDDC_DEC2":
                        this.DdcMode = 3;
                        break;
                    case "RXDDC_BYPASS_REALIF":
                        this.DdcMode = 4;
                        break;
                    case "RXDDC_FILTERONLY_REALIF":
                        this.DdcMode = 5;
                        break;
                    case "RXDDC_INT2_REALIF":
                        this.DdcMode = 6;
                        break;
                    case "RXDDC_DEC2_REALIF":
                        this.DdcMode = 7;
                        break;
                    // SUBSAMPLE_BY2 gives the same code as RXDDC_FILTERONLY, namely 1.
                    case "SUBSAMPLE_BY2":
                        this.DdcMode = 1;
                        break;
                    // An unrecognised DDC mode throws and leaves the profile unfinished.
                    default:
                        throw new System.ArgumentOutOfRangeException("Invalid RX DDC mode in Profile LUT: " + stringArray[11]);
                }
            }
            // Only Tx rows read columns 8, 10, 13 and 14, and column 9 is read here as well. For
            // example, 245.76 in column 10 becomes a TxDacFilter3dB_kHz of 245760.
            if (this.ProfileType == ProfileTypes.Tx)
            {
                this.AdcDacDiv = byte.Parse(stringArray[8]);
                // convert from MHz to kHz
                this.BaseBandFilter3dB_kHz = (uint)(decimal.Parse(stringArray[9]) * 1000);
                // convert from MHz to kHz
                this.TxDacFilter3dB_kHz = (uint)(decimal.Parse(stringArray[10]) * 1000);
                this.Hb3Interpolation = byte.Parse(stringArray[13]);
                this.Hb2Interpolation = byte.Parse(stringArray[14]);
            }
            

            // These columns are parsed for every profile type. Non-numeric text, or a value above
            // 255, throws from byte.Parse.
            this.Dec5Int5 = byte.Parse(stringArray[12]);
            this.Hb1Decimation = byte.Parse(stringArray[15]);
            this.FirDecimation = byte.Parse(stringArray[16]);
            this.FirFilterFileName = stringArray[17];
            // Column 18 lists the valid clocks separated by single spaces. Two spaces in a row
            // produce an empty entry, and decimal.Parse then throws FormatException.
            tempStringArray = stringArray[18].Split(' ');

            // Each listed MHz value becomes one kHz entry. For example, "122.88 245.76" gives
            // {122880, 245760}.
            this.ValidDeviceClocks_kHz = new uint[tempStringArray.Length];

            for (int i = 0; i < tempStringArray.Length; i++)
            {
                // convert from MHz to kHz
                this.ValidDeviceClocks_kHz[i] = (uint)(decimal.Parse(tempStringArray[i]) * 1000);
            }            
            
            // Columns 19 and 20 are the last ones read. Any columns beyond index 20 are ignored.
            this.AdcProfileFileName = stringArray[19];
            this.GsmMode = byte.Parse(stringArray[20]);
        }
    }

    /// <summary>
    /// Settings for one GPIO pin used by the device's embedded processor: which pin, the edge
    /// polarity, and an enable flag.
    /// </summary>
    public class TaliseArmGpioPinSettings
    {
        public GpioSel GpioPinSel { get; set; }

        // Polarity = 1'b1 : Low-to-high transition on inc, decrement signal incremnts/decrements counter.  CW rotation is rotation of I/Q vectors in complex plane as viewed overlooking the the I/Q plane, "on top."
        // Polarity = 1'b0 : High-to-low transition will produce same result as above.
        public byte Polarity { get; set; }

        /// <summary>
        /// Emitted as the third value by ToString, after the pin selection and polarity.
        /// </summary>
        public byte Enable { get; set; }

        /// <summary>
        /// Defaults to GPIO 0 with polarity and enable both cleared.
        /// </summary>
        public TaliseArmGpioPinSettings()
        {
            GpioPinSel = GpioSel.TAL_GPIO_00;
            Polarity = 0;
            Enable = 0;
        }

        /// <summary>
        /// Writes the pin selection as its numeric enum value, followed by the polarity and enable
        /// bytes, for example "5,1,1".
        /// </summary>
        public override string ToString()
        {
            return ((uint)(this.GpioPinSel)).ToString() + "," + this.Polarity.ToString() + "," + this.Enable.ToString();
        }
    }

    /// <summary>
    /// Groups five pin settings: two Tx select pins for each observation receiver, plus the pin
    /// that enables Tx tracking calibrations.
    /// </summary>
    public class TaliseArmGpioConfig
    {
        public TaliseArmGpioPinSettings orx1TxSel0Pin { get; set; }
        public TaliseArmGpioPinSettings orx1TxSel1Pin { get; set; }
        public TaliseArmGpioPinSettings orx2TxSel0Pin { get; set; }
        public TaliseArmGpioPinSettings orx2TxSel1Pin { get; set; }
        public TaliseArmGpioPinSettings enTxTrackingCals { get; set; }
        /// <summary>
        /// Creates a separate settings object for each pin, so changing one pin never changes
        /// another.
        /// </summary>
        public TaliseArmGpioConfig()
        {
            orx1TxSel0Pin = new TaliseArmGpioPinSettings();
            orx1TxSel1Pin = new TaliseArmGpioPinSettings();
            orx2TxSel0Pin = new TaliseArmGpioPinSettings();
            orx2TxSel1Pin = new TaliseArmGpioPinSettings();
            enTxTrackingCals = new TaliseArmGpioPinSettings();
        }

        /// <summary>
        /// Concatenates the five pins' three-value strings into 15 comma-separated values, in the
        /// order orx1 sel0, orx1 sel1, orx2 sel0, orx2 sel1, then tracking enable. If any pin
        /// property has been set to null, this throws NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            return this.orx1TxSel0Pin.ToString() + "," +
            this.orx1TxSel1Pin.ToString() + "," +
            this.orx2TxSel0Pin.ToString() + "," +
            this.orx2TxSel1Pin.ToString() + "," +
            this.enTxTrackingCals.ToString();
        }
    }
    #endregion
}
