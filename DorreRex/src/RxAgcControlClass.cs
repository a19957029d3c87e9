/*
 * Holds receive gain-control settings as public fields with constructor defaults, and converts
 * them to and from a flat 22-byte array. serialize and deserialize share one layout: each byte
 * field fills one slot in declaration order, and the uint agcGainUpdateCounter_us fills offsets 5
 * to 8 through BitConverter. deserialize overwrites every field, so it can follow construction or
 * replace earlier edits.
 */
namespace DorreRex
{
    //Complex setup blocks
    public class RxAgcControlClass
    {
        public byte agcPeakWaitTime;
        public byte agcRx1MaxGainIndex;
        public byte agcRx1MinGainIndex;
        public byte agcRx2MaxGainIndex;
        public byte agcRx2MinGainIndex;
        /// <summary>
        /// This is the only multi-byte field, and both methods hard-code offsets 5 to 8 for it.
        /// Moving it or changing its type means renumbering every later index in both methods.
        /// </summary>
        public uint agcGainUpdateCounter_us;
        public byte agcRx1AttackDelay;
        public byte agcRx2AttackDelay;
        public byte agcSlowLoopSettlingDelay;
        public byte agcLowThreshPreventGain;
        public byte agcChangeGainIfThreshHigh;
        public byte agcPeakThreshGainControlMode;
        public byte agcResetOnRxon;
        public byte agcEnableSyncPulseForGainCounter;
        public byte agcEnableIp3OptimizationThresh;
        public byte ip3OverRangeThresh;
        public byte ip3OverRangeThreshIndex;
        public byte ip3PeakExceededCnt;
        public byte agcEnableFastRecoveryLoop;

        /// <summary>
        /// Every field gets a value here, so calling serialize on a fresh instance already yields a
        /// full array.
        /// </summary>
        public RxAgcControlClass()
        {
            agcPeakWaitTime = 4;
            agcRx1MaxGainIndex = 255;
            agcRx1MinGainIndex = 195;
            agcRx2MaxGainIndex = 255;
            agcRx2MinGainIndex = 195;
            agcGainUpdateCounter_us = 250;
            agcRx1AttackDelay = 10;
            agcRx2AttackDelay = 10;
            agcSlowLoopSettlingDelay = 16;
            agcLowThreshPreventGain = 0;
            agcChangeGainIfThreshHigh = 1;
            agcPeakThreshGainControlMode = 1;
            agcResetOnRxon = 0;
            agcEnableSyncPulseForGainCounter = 0;
            agcEnableIp3OptimizationThresh = 0;
            ip3OverRangeThresh = 31;
            ip3OverRangeThreshIndex = 246;
            ip3PeakExceededCnt = 4;
            agcEnableFastRecoveryLoop = 0;
        }

        #region Serialization
        public byte[] serialize()
        {
            // 22 is 18 single-byte fields plus 4 bytes for the uint; a new array is built on each
            // call.
            byte[] arr = new byte[22];
            byte[] nTemp;

            arr[0] = this.agcPeakWaitTime;
            arr[1] = this.agcRx1MaxGainIndex;
            arr[2] = this.agcRx1MinGainIndex;
            arr[3] = this.agcRx2MaxGainIndex;
            arr[4] = this.agcRx2MinGainIndex;
            // GetBytes uses the host byte order; on a little-endian machine the default 250 lands
            // as FA 00 00 00 in arr[5] to arr[8].
            nTemp = System.BitConverter.GetBytes(agcGainUpdateCounter_us);
            arr[5] = nTemp[0];
            arr[6] = nTemp[1];
            arr[7] = nTemp[2];
            arr[8] = nTemp[3];
            arr[9] = this.agcRx1AttackDelay;
            arr[10] = this.agcRx2AttackDelay;
            arr[11] = this.agcSlowLoopSettlingDelay;
            arr[12] = this.agcLowThreshPreventGain;
            arr[13] = this.agcChangeGainIfThreshHigh;
            arr[14] = this.agcPeakThreshGainControlMode;
            arr[15] = this.agcResetOnRxon;
            arr[16] = this.agcEnableSyncPulseForGainCounter;
            arr[17] = this.agcEnableIp3OptimizationThresh;
            arr[18] = this.ip3OverRangeThresh;
            arr[19] = this.ip3OverRangeThreshIndex;
            arr[20] = this.ip3PeakExceededCnt;
            arr[21] = this.agcEnableFastRecoveryLoop;
            return arr;
        }

        /// <summary>
        /// There is no length check: an array shorter than 22 throws partway through, after the
        /// earlier fields have already been assigned, and bytes past index 21 are ignored.
        /// </summary>
        public void deserialize(byte[] arr)
        {
            this.agcPeakWaitTime = arr[0];
            this.agcRx1MaxGainIndex = arr[1];
            this.agcRx1MinGainIndex = arr[2];
            this.agcRx2MaxGainIndex = arr[3];
            this.agcRx2MinGainIndex = arr[4];
            // Reads offsets 5 to 8 in host byte order, mirroring GetBytes in serialize, so a round
            // trip on one machine restores the same value.
            this.agcGainUpdateCounter_us = System.BitConverter.ToUInt32(arr, 5);
            this.agcRx1AttackDelay = arr[9];
            this.agcRx2AttackDelay = arr[10];
            this.agcSlowLoopSettlingDelay = arr[11];
            this.agcLowThreshPreventGain = arr[12];
            this.agcChangeGainIfThreshHigh = arr[13];
            this.agcPeakThreshGainControlMode = arr[14];
            this.agcResetOnRxon = arr[15];
            this.agcEnableSyncPulseForGainCounter = arr[16];
            this.agcEnableIp3OptimizationThresh = arr[17];
            this.ip3OverRangeThresh = arr[18];
            this.ip3OverRangeThreshIndex = arr[19];
            this.ip3PeakExceededCnt = arr[20];
            this.agcEnableFastRecoveryLoop = arr[21];
        }

        #endregion
    }
}
