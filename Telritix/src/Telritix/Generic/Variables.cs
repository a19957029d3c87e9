/*
 * Holds one process-wide set of board and radio settings as plain fields behind get/set
 * properties: a connection string, board names, channel counts, sampling rates, gains, LO
 * frequencies, attenuations, bandwidths and status flags. Callers share this state by going
 * through Instance or VariablesInstance, which both return the single object built when the type
 * is first used. No setter validates, clamps or reports a change, so whatever a caller writes is
 * what every later reader sees, and no call order is enforced.
 */
namespace Telritix.Generic
{
    public class Variables
    {
        /// <summary>
        /// Created once during static initialisation; Instance returns this same reference, so both
        /// names reach the same state.
        /// </summary>
        public static readonly Variables VariablesInstance = new Variables();
        /// <summary>
        /// String fields start empty rather than null, so readers can use them before any setter
        /// runs.
        /// </summary>
        private string privateBoardType = string.Empty;
        private string privatePcbName = string.Empty;
        private string privateTpip = string.Empty;

        /// <summary>
        /// Channel counts start at zero and accept any int, including negatives.
        /// </summary>
        private int privateRxch = 0;
        private int privateTxch = 0;
        private int privateObsch = 0;

        /// <summary>
        /// Sampling rates start at 1.0, not zero, so dividing by one before it is set leaves the
        /// other value unchanged.
        /// </summary>
        private double privateRxSamplingRate = 1.0;
        private double privateTxSamplingRate = 1.0;
        private double privateObsSamplingRate = 1.0;

        /// <summary>
        /// Gains start at 255, the largest value a byte holds. A caller holding an int must cast
        /// it, which keeps only the low eight bits; for example, 300 becomes 44.
        /// </summary>
        private byte privateRx1Gain = 255;
        private byte privateRx2Gain = 255;

        private byte privateObsRx1Gain = 255;
        private byte privateObsRx2Gain = 255;

        /// <summary>
        /// LO frequencies start at 1800.0 and attenuations at 0.0; none of them are range-checked.
        /// </summary>
        private double privateRxLoFreq = 1800.0;
        private double privateTxLoFreq = 1800.0;

        private double privateTx1Attenuation = 0.0;
        private double privateTx2Attenuation = 0.0;

        private bool privateDeviceProgrammed = false;

        private bool privateTxSyncStatus = false;
        private bool privateRxSyncStatus = false;
        private bool privateIronPython = true;
        /// <summary>
        /// Bandwidths are long and start at 100.
        /// </summary>
        private long privateBW = 100;
        private long privateObsRxbw = 100;

        private bool privateTddEnabled = false;

        private bool privateTxDataProgrammed = false;

        /// <summary>
        /// Unsigned, so the clock cannot hold a negative value; it reads 0 until set.
        /// </summary>
        private uint privateDeviceClock = 0;

        private bool privateTDDChip = false;

        /// <summary>
        /// An object made here has its own fields, separate from the shared instance, so settings
        /// written to it are not seen through Instance.
        /// </summary>
        public Variables()
        {
        }

        public static Variables Instance => VariablesInstance;

        /// <summary>
        /// Reads and writes privateTpip; the property and field names differ but hold the same
        /// value.
        /// </summary>
        public string Tcpip
        {
            get => privateTpip;
            set => privateTpip = value;
        }

        public bool IronPython
        {
            set => privateIronPython = value;
            get => privateIronPython;
        }

        public string BoardType
        {
            set => privateBoardType = value;
            get => privateBoardType;
        }

        public string PcbName
        {
            set => privatePcbName = value;
            get => privatePcbName;
        }

        public int Rxch
        {
            set => privateRxch = value;
            get => privateRxch;
        }

        public int Txch
        {
            set => privateTxch = value;
            get => privateTxch;
        }

        public int Obsch
        {
            set => privateObsch = value;
            get => privateObsch;
        }

        public double RxSamplingRate
        {
            set => privateRxSamplingRate = value;
            get => privateRxSamplingRate;
        }

        public double TxSamplingRate
        {
            set => privateTxSamplingRate = value;
            get => privateTxSamplingRate;
        }

        public double ObsSamplingRate
        {
            set => privateObsSamplingRate = value;
            get => privateObsSamplingRate;
        }

        public byte ObsRx1Gain
        {
            set => privateObsRx1Gain = value;
            get => privateObsRx1Gain;
        }

        public byte ObsRx2Gain
        {
            set => privateObsRx2Gain = value;
            get => privateObsRx2Gain;
        }

        public byte Rx1Gain
        {
            set => privateRx1Gain = value;
            get => privateRx1Gain;
        }

        public byte Rx2Gain
        {
            set => privateRx2Gain = value;
            get => privateRx2Gain;
        }

        public double RxloFreq
        {
            set => privateRxLoFreq = value;
            get => privateRxLoFreq;
        }

        public double TxloFreq
        {
            set => privateTxLoFreq = value;
            get => privateTxLoFreq;
        }

        public double Tx1Attenuation
        {
            set => privateTx1Attenuation = value;
            get => privateTx1Attenuation;
        }

        public double Tx2Attenuation
        {
            set => privateTx2Attenuation = value;
            get => privateTx2Attenuation;
        }

        public bool DeviceProgrammed
        {
            set => privateDeviceProgrammed = value;
            get => privateDeviceProgrammed;
        }

        public bool RxSyncStatus
        {
            set => privateRxSyncStatus = value;
            get => privateRxSyncStatus;
        }

        public bool TxSyncStatus
        {
            set => privateTxSyncStatus = value;
            get => privateTxSyncStatus;
        }

        public long Bw
        {
            set => privateBW = value;
            get => privateBW;
        }

        public long ObsRxbw
        {
            set => privateObsRxbw = value;
            get => privateObsRxbw;
        }

        public bool TddEnabled
        {
            get => privateTddEnabled;
            set => privateTddEnabled = value;
        }

        public bool TxDataProgrammed
        {
            get => privateTxDataProgrammed;
            set => privateTxDataProgrammed = value;
        }

        public uint DeviceClock_KHz
        {
            get => privateDeviceClock;
            set => privateDeviceClock = value;
        }

        /// <summary>
        /// Stored in privateTDDChip, apart from TddEnabled; setting one does not change the other.
        /// </summary>
        public bool IsThisATddChip
        {
            set => privateTDDChip = value;
            get => privateTDDChip;
        }

        /// <summary>
        /// Auto-property with no explicit default, so it reads false until set.
        /// </summary>
        public bool calibTxRxRequest { get; set; }
    }
}
