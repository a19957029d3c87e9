/*
 * Builds per-channel I/Q sample frames that hold the sum of up to three sine tones as 16-bit
 * integers. The caller sets NumTxChannels, TxSamplingRate, InterfaceRes, DacRes and ArrayFactor.
 * It then calls InitialiseToneLists to derive the scaling fields and allocate one zeroed
 * IQDataPoint per channel, fills SigFreqHz, SigAmpDB and SigPhase with one inner list per channel,
 * and calls GenerateSignal for each channel. GenerateSignal validates that channel's tones, asks
 * CalculateSamples for each tone's peak amplitude and phase step, and adds the rounded, clipped
 * samples into the channel's arrays. CalculateSamples and GenerateSignal both read the frame size
 * and resolution fields, which only InitialiseToneLists sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telritix.Com.Enums;

namespace Telritix.Com.GenerateSignal
{
    public class Signal
    {
        private double _txSamplingRate;
        /// <summary>
        /// _interfaceResolution and _dacResolution hold half the code range (2^bits / 2), and
        /// _maxFrameSize holds the samples per frame; all three stay zero until InitialiseToneLists
        /// runs.
        /// </summary>
        private double _interfaceResolution;
        private double _dacResolution;
        private int _maxFrameSize;
        private int _numTxChannels;
        private TRxEnums.TransmissionResolutionEnum _interfaceRes;
        private TRxEnums.DacResolutionEnum _dacRes;
        private TRxEnums.ArraySizeEnum _arrayFactor;

        /// <summary>
        /// The outer index is the Tx channel and the inner index is the tone. For each channel the
        /// three lists must have the same length, and the caller fills them; InitialiseToneLists
        /// does not.
        /// </summary>
        private List<List<double>> _sigFreqHz = new List<List<double>>();
        private List<List<double>> _sigAmpDB = new List<List<double>>();
        private List<List<double>> _sigPhase = new List<List<double>>();

        /// <summary>
        /// Holds one sample buffer per channel; InitialiseToneLists rebuilds it and GenerateSignal
        /// adds into it.
        /// </summary>
        private List<IQDataPoint> _iqPoint = new List<IQDataPoint>();

        #region Public Methods   
        public Signal()
        {
            _sigFreqHz.Clear();
            _sigAmpDB.Clear();
            _sigPhase.Clear();
            _txSamplingRate = 0;
            _maxFrameSize = 0;
            _interfaceResolution = 0;
            _dacResolution = 0;
            _numTxChannels = 0;
            _interfaceRes = TRxEnums.TransmissionResolutionEnum.NOT_SET;
            _dacRes = TRxEnums.DacResolutionEnum.NOT_SET;
            _arrayFactor = TRxEnums.ArraySizeEnum.NOT_SET;
        }

        public List<List<double>> SigFreqHz
        {
            get { return _sigFreqHz; }
            set { _sigFreqHz = value; }
        }

        public List<List<double>> SigAmpDB
        {
            get { return _sigAmpDB; }
            set { _sigAmpDB = value; }
        }

        public List<List<double>> SigPhase
        {
            get { return _sigPhase; }
            set { _sigPhase = value; }
        }

        public List<IQDataPoint> IQPoint
        {
            get { return _iqPoint; }
            set { _iqPoint = value; }
        }

        public double TxSamplingRate
        {
            get { return _txSamplingRate; }
            set { _txSamplingRate = value; }
        }

        public int NumTxChannels
        {
            get { return _numTxChannels; }
            set { _numTxChannels = value; }
        }
               
        public TRxEnums.TransmissionResolutionEnum InterfaceRes
        {
            get { return _interfaceRes; }
            set { _interfaceRes = value; }
        }

        public TRxEnums.DacResolutionEnum DacRes
        {
            get { return _dacRes; }
            set { _dacRes = value; }
        }

        public TRxEnums.ArraySizeEnum ArrayFactor
        {
            get { return _arrayFactor; }
            set { _arrayFactor = value; }
        }

        /// <summary>
        /// Validates the configuration, derives the scaling fields and allocates a fresh zeroed
        /// buffer per channel. It must run before GenerateSignal, and again to reset the buffers,
        /// because GenerateSignal only adds to existing samples.
        /// </summary>
        public void InitialiseToneLists()
        {
            if (NumTxChannels == 0)
            {
                throw new Exception
                    ("The number of tx Channels cannot be zero. Please set this value before calling Initialise Tones");
            }
            if (TxSamplingRate == 0)
            {
                throw new Exception
                    ("The sampling rate cannot be zero. Please set this value before calling Initialise Tones e.g. 491520000");
            }
            if (InterfaceRes == TRxEnums.TransmissionResolutionEnum.NOT_SET)
            {
                throw new Exception
                    ("The InterfaceResolution must be set. Please set this value before calling Initialise Tones");
            }
            if (DacRes == TRxEnums.DacResolutionEnum.NOT_SET)
            {
                throw new Exception
                    ("The Dac Resolution must be set. Please set this value before calling Initialise Tones");
            }
            if (ArrayFactor == TRxEnums.ArraySizeEnum.NOT_SET)
            {
                throw new Exception
                    ("The Array Size must be set. Please set this value before calling Initialise Tones");
            }

            // Gives half the full range of a signed code of that width, e.g. 16 bits gives 65536 /
            // 2 = 32768.
            _interfaceResolution = Convert.ToInt32(Math.Pow(2, (double)InterfaceRes)) / 2;
            _dacResolution = Convert.ToInt32(Math.Pow(2, (double)DacRes)) / 2;
            // Samples per frame is the rate in MHz times the array factor, rounded up, e.g.
            // 491520000 Hz with a factor of 100 gives 491.52 × 100 = 49152.
            _maxFrameSize = Convert.ToInt32(Math.Ceiling(TxSamplingRate / 1e6 * (int)ArrayFactor));

            // Clearing first keeps the buffer count equal to NumTxChannels when this is called
            // again.
            IQPoint.Clear();
            for (int i = 0; i < NumTxChannels; i++)
            {
                CreateList();
            }
        }

        public void GenerateSignal(int txChannelNum)
        {
            double fullScale = 0;
            double phaseStep = 0;
            double ph = 0;
            double sinValue = 0;
            double cosValue = 0;
            double roundSinValue = 0;
            double roundCosValue = 0;
            int toneCounter = 0;

            if (SigFreqHz[txChannelNum].Count == 0)
            {
                throw new Exception("There are no frequencies setup for the Tx Signal");
            }
            if (SigAmpDB[txChannelNum].Count == 0)
            {
                throw new Exception("There are no amplitudes setup for the Tx Signal");
            }
            if (SigPhase[txChannelNum].Count == 0)
            {
                throw new Exception("There are no phases setup for the Tx Signal");
            }
            if ((SigFreqHz[txChannelNum].Count == SigAmpDB[txChannelNum].Count) && (SigFreqHz[txChannelNum].Count == SigPhase[txChannelNum].Count) && (SigAmpDB[txChannelNum].Count == SigPhase[txChannelNum].Count))
            {
                if (txChannelNum < SigFreqHz.Count)
                {
                    if (SigFreqHz[txChannelNum].Count <= 3)
                    {
                        for (int i = 0; i < SigFreqHz[txChannelNum].Count; i++)
                        {
                            // Each frequency must lie strictly inside ±TxSamplingRate/2. Negative
                            // values pass and give a negative phase step, which reverses the I/Q
                            // rotation.
                            if (Math.Abs(SigFreqHz[txChannelNum][i]) >= TxSamplingRate / 2)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb = GetErrorMessage(i + 1, (txChannelNum + 1), "frequency", "NOTE: The maximum frequency can not be greater than the TxSamplingRate/2");
                                throw new Exception(sb.ToString());
                            }
                        }
                        for (int i = 0; i < SigAmpDB[txChannelNum].Count; i++)
                        {
                            // Amplitude is in dB relative to full scale, so 0 gives the full-scale
                            // value; -200 or below is rejected.
                            if (SigAmpDB[txChannelNum][i] <= -200)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb = GetErrorMessage(i + 1, (txChannelNum + 1), "amplitude", "NOTE: The minimum amplitude can not be less than -200dB");
                                throw new Exception(sb.ToString());
                            }
                        }
                        for (int i = 0; i < SigPhase[txChannelNum].Count; i++)
                        {
                            // Only an upper bound on phase is checked, so negative phases in
                            // degrees pass.
                            if (SigPhase[txChannelNum][i] >= 90)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb = GetErrorMessage(i + 1, (txChannelNum + 1), "phase", "NOTE: The maximum phase can not be more than 90 degrees");
                                throw new Exception(sb.ToString());
                            }
                        }
                        do
                        {
                            CalculateSamples(SigFreqHz[txChannelNum][toneCounter], SigAmpDB[txChannelNum][toneCounter], out fullScale, out phaseStep);
                            for (int i = 0; i < _maxFrameSize; i++)
                            {
                                // Phase in radians is the tone's per-sample step times the sample
                                // index, plus the start phase converted from degrees, e.g. 45
                                // degrees adds π/4.
                                ph = phaseStep * i + SigPhase[txChannelNum][toneCounter] * Math.PI / 180;
                                sinValue = Math.Sin(ph) * fullScale;
                                cosValue = Math.Cos(ph + Math.PI) * fullScale;
                                // Each component is rounded to a multiple of 4 using Math.Round's
                                // default half-to-even rule, e.g. 10 → 2.5 → 2 → 8 and 14 → 3.5 →
                                // 4 → 16.
                                roundSinValue = Math.Round(sinValue / 4.0, 0) * 4;
                                roundCosValue = Math.Round(cosValue / 4.0, 0) * 4;
                                // Tones are summed in place into short arrays; the sum of up to
                                // three tones is clipped to the multiples of 4 a short holds.
                                IQPoint[txChannelNum].IArray[i] = (short)Math.Max(Math.Min(IQPoint[txChannelNum].IArray[i] + roundSinValue, 32764), -32768);
                                IQPoint[txChannelNum].QArray[i] = (short)Math.Max(Math.Min(IQPoint[txChannelNum].QArray[i] + roundCosValue, 32764), -32768);
                            }                            
                            toneCounter++;
                        }
                        while (toneCounter != SigFreqHz[txChannelNum].Count);
                    }
                    else
                    {
                        throw new Exception("You have entered too many tones in your lists.\nThe maximum allowed is 3");
                    }
                }
                else
                {
                    throw new Exception("You have entered an incorrect number of tones");
                }
            }
            else
            {
                throw new Exception("Some of the signals do not have a freq, amplitude or phase set");
            }
        }        

        #endregion

        #region Private Methods
        private void CreateList()
        {
            // SizeofArray must be set before SetupArrays, which allocates zero-filled arrays of
            // that length.
            IQDataPoint tx = new IQDataPoint();
            tx.SizeofArray = _maxFrameSize;
            tx.SetupArrays();
            IQPoint.Add(tx);
        }

        private StringBuilder GetErrorMessage(int tone, int txChannel, string firstString, string secondString)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("You have entered an incorrect " + firstString + " on Tx Channel" + txChannel + " in Tone" + tone + "\n\n");
            sb.Append(secondString);
            return sb;
        }

        /// <summary>
        /// Returns the peak amplitude and per-sample phase increment for one tone. The frequency is
        /// snapped to a whole number of cycles per frame, so the frame repeats without a phase
        /// jump.
        /// </summary>
        private void CalculateSamples(double freq, double db, out double fullScale, out double phaseStep)
        {
            double step = 0;
            double frames = 0;
            double div = 0;
            try
            {
                // Takes the ratio of the two half-ranges, e.g. a 16-bit interface and a 14-bit DAC
                // give 32768 / 8192 = 4.
                div = _interfaceResolution / _dacResolution;
            }
            catch
            {
                div = 4;
            }
            // Finds the largest multiple of div below the interface half-range: with div 4,
            // floor(32767 / 4) × 4 = 32764, which matches the positive clip limit in
            // GenerateSignal.
            int real = Convert.ToInt32(Math.Floor((_interfaceResolution - 1) / div) * div);
            // Converts dB to a linear amplitude, e.g. -6 dB gives about 0.501 × 32764 ≈ 16421.
            fullScale = real * Math.Pow(10, db / 20);
            // Gives the samples per cycle of the tone, e.g. 491.52 MHz / 10 MHz = 49.152.
            step = ((TxSamplingRate / 1e6) / (freq / 1e6));
            // Gives the whole cycles in the frame, e.g. 49152 / 49.152 = 1000. A request of 10.001
            // MHz also rounds to 1000, so frequencies land on a grid of rate / frame size (10 kHz
            // here). A 0 Hz tone gives 0 cycles and a constant output.
            frames = Math.Round(_maxFrameSize / step, 0);
            // The constant is 2π, so the phase advances exactly frames × 2π over the whole frame.
            phaseStep = (6.283185307179586 * frames) / _maxFrameSize;
        }        
        #endregion

    }

    public class IQDataPoint
    {
        private short[] iArray;
        private short[] qArray;
        private int _sizeOfArray;

        public IQDataPoint()
        {
            _sizeOfArray = 0;
        }

        public short[] IArray
        {
            get { return iArray; }
            set { iArray = value; }
        }

        public short[] QArray
        {
            get { return qArray; }
            set { qArray = value; }
        }

        public int SizeofArray
        {
            get { return _sizeOfArray; }
            set { _sizeOfArray = value; }
        }

        public void SetupArrays()
        {
            iArray = new short[_sizeOfArray];
            qArray = new short[_sizeOfArray];
        }        
    }
}
