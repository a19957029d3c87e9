/*
 * Holds six lists of doubles in frequency/level pairs for peak, DC offset and image readings,
 * shared through the one static instance that Instance returns. Each getter hands out the live
 * list rather than a copy, so anything a caller adds is seen by every other reader of the shared
 * object. Each setter swaps in whatever reference it is given. Nothing here keeps a frequency list
 * and its level list the same length, so matching entries by index is left to the code that fills
 * them.
 */
namespace TxSweep
{
    using System.Collections.Generic;

    public class SaveParametersFromSpectrumAnalyser
    {
        /// <summary>
        /// Created once, when the class is first used. Instance returns this same object on every
        /// call.
        /// </summary>
        public static readonly SaveParametersFromSpectrumAnalyser Parameters = new SaveParametersFromSpectrumAnalyser();

        public static SaveParametersFromSpectrumAnalyser Instance
        {
            get
            {
                return Parameters;
            }
        }

        private List<double> _peakValueFreq = new List<double>();
        /// <summary>
        /// Every field initializer runs before this body, including those declared further down
        /// such as _peakValueLevel. The Clear calls therefore act on lists that already exist and
        /// are already empty. The constructor is public, so separate instances can be created apart
        /// from the shared one.
        /// </summary>
        public SaveParametersFromSpectrumAnalyser()
        {
            _peakValueFreq.Clear();

            _peakValueLevel.Clear();

            _dcOffsetFreq.Clear();

            _dcOffsetLevel.Clear();

            _imageValueFreq.Clear();

            _imageValueLevel.Clear();
        }

        /// <summary>
        /// The setter takes any reference, null included, and later readers of this property then
        /// get that value.
        /// </summary>
        public List<double> PeakValueFreq
        {
            get
            {
                return _peakValueFreq;
            }

            set
            {
                _peakValueFreq = value;
            }
        }

        private List<double> _peakValueLevel = new List<double>();

        public List<double> PeakValueLevel
        {
            get
            {
                return _peakValueLevel;
            }

            set
            {
                _peakValueLevel = value;
            }
        }

        private List<double> _dcOffsetFreq = new List<double>();

        public List<double> DcOffsetFreq
        {
            get
            {
                return _dcOffsetFreq;
            }

            set
            {
                _dcOffsetFreq = value;
            }
        }

        private List<double> _dcOffsetLevel = new List<double>();

        public List<double> DcOffsetLevel
        {
            get
            {
                return _dcOffsetLevel;
            }

            set
            {
                _dcOffsetLevel = value;
            }
        }

        private List<double> _imageValueFreq = new List<double>();

        public List<double> ImageValueFreq
        {
            get
            {
                return _imageValueFreq;
            }

            set
            {
                _imageValueFreq = value;
            }
        }

        private List<double> _imageValueLevel = new List<double>();

        public List<double> ImageValueLevel
        {
            get
            {
                return _imageValueLevel;
            }

            set
            {
                _imageValueLevel = value;
            }
        }
    }
}
