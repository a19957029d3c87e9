/*
 * Holds a second block of receive gain-control settings, mostly thresholds, exceeded counts and
 * gain steps, with defaults set in the constructor. serialize packs them into a new 32-byte array
 * and deserialize reads the same layout back. agcUnderRangeLowInterval_ns, the only uint, sits
 * first at offsets 0 to 3 via BitConverter, and the 28 byte fields follow one per slot from offset
 * 4 in declaration order. Neither method checks values, so any byte from 0 to 255 passes through
 * unchanged, and the two methods must agree index for index.
 */
namespace DorreRex
{
    //Complex setup blocks
    public class RxAgcPeakClass
    {
        /// <summary>
        /// Placed first, so the array starts with its four bytes. Each byte field's offset is its
        /// position among the byte fields plus 4; for example, agcUnderRangeMidInterval is first
        /// and lands at 4.
        /// </summary>
        public uint agcUnderRangeLowInterval_ns;
        public byte agcUnderRangeMidInterval;
        public byte agcUnderRangeHighInterval;
        public byte apdHighThresh;
        public byte apdLowGainModeHighThresh;
        public byte apdLowThresh;
        public byte apdLowGainModeLowThresh;
        public byte apdUpperThreshPeakExceededCnt;
        public byte apdLowerThreshPeakExceededCnt;
        public byte apdGainStepAttack;
        public byte apdGainStepRecovery;
        public byte enableHb2Overload;
        public byte hb2OverloadDurationCnt;
        public byte hb2OverloadThreshCnt;
        public byte hb2HighThresh;
        public byte hb2UnderRangeLowThresh;
        public byte hb2UnderRangeMidThresh;
        public byte hb2UnderRangeHighThresh;
        public byte hb2UpperThreshPeakExceededCnt;
        public byte hb2LowerThreshPeakExceededCnt;
        public byte hb2GainStepHighRecovery;
        public byte hb2GainStepLowRecovery;
        public byte hb2GainStepMidRecovery;
        public byte hb2GainStepAttack;
        public byte hb2OverloadPowerMode;
        public byte hb2OvrgSel;
        public byte hb2ThreshConfig;
        public byte hb2UnderRangeLowThreshExceededCnt;
        public byte hb2UnderRangeMidThreshExceededCnt;
        /// <summary>
        /// Defaults for every field, so a fresh instance serializes without further setup.
        /// </summary>
        public RxAgcPeakClass()
        {
            agcUnderRangeLowInterval_ns = 205;
            agcUnderRangeMidInterval = 2;
            agcUnderRangeHighInterval = 4;
            apdHighThresh = 39;
            apdLowGainModeHighThresh = 49;
            apdLowThresh = 27;
            apdLowGainModeLowThresh = 39;
            apdUpperThreshPeakExceededCnt = 6;
            apdLowerThreshPeakExceededCnt = 3;
            apdGainStepAttack = 4;
            apdGainStepRecovery = 2;
            enableHb2Overload = 1;
            hb2OverloadDurationCnt = 1;
            hb2OverloadThreshCnt = 4;
            hb2HighThresh = 181;
            hb2UnderRangeLowThresh = 45;
            hb2UnderRangeMidThresh = 90;
            hb2UnderRangeHighThresh = 128;
            hb2UpperThreshPeakExceededCnt = 6;
            hb2LowerThreshPeakExceededCnt = 3;
            hb2GainStepHighRecovery = 2;
            hb2GainStepLowRecovery = 4;
            hb2GainStepMidRecovery = 8;
            hb2GainStepAttack = 4;
            hb2OverloadPowerMode = 1;
            hb2OvrgSel = 0;
            hb2ThreshConfig = 3;
            hb2UnderRangeLowThreshExceededCnt = 3;
            hb2UnderRangeMidThreshExceededCnt = 3;
        }

        #region Serialization
        public byte[] serialize()
        {
            // 32 is 4 bytes for the uint plus 28 single-byte fields; adding a field means
            // enlarging this and appending matching lines in both methods.
            byte[] arr = new byte[32];
            byte[] nTemp;
            // Uses host byte order: on a little-endian machine the default 205 is written as CD 00
            // 00 00 in arr[0] to arr[3].
            nTemp = System.BitConverter.GetBytes(agcUnderRangeLowInterval_ns);
            arr[0] = nTemp[0];
            arr[1] = nTemp[1];
            arr[2] = nTemp[2];
            arr[3] = nTemp[3];
            arr[4] = this.agcUnderRangeMidInterval;
            arr[5] = this.agcUnderRangeHighInterval;
            arr[6] = this.apdHighThresh;
            arr[7] = this.apdLowGainModeHighThresh;
            arr[8] = this.apdLowThresh;
            arr[9] = this.apdLowGainModeLowThresh;
            arr[10] = this.apdUpperThreshPeakExceededCnt;
            arr[11] = this.apdLowerThreshPeakExceededCnt;
            arr[12] = this.apdGainStepAttack;
            arr[13] = this.apdGainStepRecovery;
            // From here the hb2 settings fill offsets 14 to 31, after the apd block at 6 to 13.
            arr[14] = this.enableHb2Overload;
            arr[15] = this.hb2OverloadDurationCnt;
            arr[16] = this.hb2OverloadThreshCnt;
            arr[17] = this.hb2HighThresh;
            arr[18] = this.hb2UnderRangeLowThresh;
            arr[19] = this.hb2UnderRangeMidThresh;
            arr[20] = this.hb2UnderRangeHighThresh;
            arr[21] = this.hb2UpperThreshPeakExceededCnt;
            arr[22] = this.hb2LowerThreshPeakExceededCnt;
            arr[23] = this.hb2GainStepHighRecovery;
            arr[24] = this.hb2GainStepLowRecovery;
            arr[25] = this.hb2GainStepMidRecovery;
            arr[26] = this.hb2GainStepAttack;
            arr[27] = this.hb2OverloadPowerMode;
            arr[28] = this.hb2OvrgSel;
            arr[29] = this.hb2ThreshConfig;
            arr[30] = this.hb2UnderRangeLowThreshExceededCnt;
            arr[31] = this.hb2UnderRangeMidThreshExceededCnt;

            return arr;
        }

        /// <summary>
        /// Overwrites all fields from arr in the serialize layout without checking the length, so
        /// an array under 32 bytes throws and bytes past index 31 are ignored. Because the uint is
        /// read first, an array under 4 bytes fails before any field changes. A length from 4 to 31
        /// updates the leading fields before the exception.
        /// </summary>
        public void deserialize(byte[] arr)
        {
            // Reads offsets 0 to 3 in host byte order to match GetBytes in serialize; an array
            // written on a machine of the other byte order would read back a different value.
            this.agcUnderRangeLowInterval_ns = System.BitConverter.ToUInt32(arr, 0);
            this.agcUnderRangeMidInterval = arr[4];
            this.agcUnderRangeHighInterval = arr[5];
            this.apdHighThresh = arr[6];
            this.apdLowGainModeHighThresh = arr[7];
            this.apdLowThresh = arr[8];
            this.apdLowGainModeLowThresh = arr[9];
            this.apdUpperThreshPeakExceededCnt = arr[10];
            this.apdLowerThreshPeakExceededCnt = arr[11];
            this.apdGainStepAttack = arr[12];
            this.apdGainStepRecovery = arr[13];
            this.enableHb2Overload = arr[14];
            this.hb2OverloadDurationCnt = arr[15];
            this.hb2OverloadThreshCnt = arr[16];
            this.hb2HighThresh = arr[17];
            this.hb2UnderRangeLowThresh = arr[18];
            this.hb2UnderRangeMidThresh = arr[19];
            this.hb2UnderRangeHighThresh = arr[20];
            this.hb2UpperThreshPeakExceededCnt = arr[21];
            this.hb2LowerThreshPeakExceededCnt = arr[22];
            this.hb2GainStepHighRecovery = arr[23];
            this.hb2GainStepLowRecovery = arr[24];
            this.hb2GainStepMidRecovery = arr[25];
            this.hb2GainStepAttack = arr[26];
            this.hb2OverloadPowerMode = arr[27];
            this.hb2OvrgSel = arr[28];
            this.hb2ThreshConfig = arr[29];
            this.hb2UnderRangeLowThreshExceededCnt = arr[30];
            this.hb2UnderRangeMidThreshExceededCnt = arr[31];
        }

        #endregion
    }
}
