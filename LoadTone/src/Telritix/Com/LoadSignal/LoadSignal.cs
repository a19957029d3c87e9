/*
 * Reads a text file of I/Q sample pairs into 16-bit arrays IData and QData, quantised so that only
 * DacRes bits are used within an InterfaceRes-bit word. FileName, InterfaceRes and DacRes must be
 * set before OpenFile is called. OpenFile parses the file into two temporary double arrays, picks
 * a target peak, normalises both arrays by their shared peak, and quantises each one through
 * TxDataConvertToOriginalData. FindMax serves both the choice of target and the normalisation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telritix.Com.Enums;

namespace Telritix.Com.LoadSignal
{
    public class LoadSignal
    {
        #region Class Variables
        private string _fileName;
        /// <summary>
        /// Parsed samples as doubles; OpenFile refills them on each call, and FindMax and
        /// NomaliseArrays read and rewrite them in place.
        /// </summary>
        private double[] _tempIdata;
        private double[] _tempQdata;
        private Boolean _scalingRequired;
        private double _scalingValue;
        private TRxEnums.TransmissionResolutionEnum _interfaceRes;
        private TRxEnums.DacResolutionEnum _dacRes;

        #endregion Class Variables


        #region defualt Constructor
        /// <summary>
        /// Both resolutions start as NOT_SET, so OpenFile throws until the caller assigns each of
        /// them.
        /// </summary>
        public LoadSignal()
        {
            _fileName = string.Empty;
            _scalingRequired = false;
            _scalingValue = 0;
            _interfaceRes = TRxEnums.TransmissionResolutionEnum.NOT_SET;
            _dacRes = TRxEnums.DacResolutionEnum.NOT_SET;
        }
        #endregion

        #region Class Properties
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        private short[] _iData;

        public short[] IData
        {
            get
            {
                return _iData;
            }
            set
            {
                _iData = value;
            }
        }

        private short[] _qData;

        public short[] QData
        {
            get
            {
                return _qData;
            }
            set
            {
                _qData = value;
            }
        }

        public Boolean ScalingRequired
        {
            get
            {
                return _scalingRequired;
            }
            set
            {
                _scalingRequired = value;
            }
        }

        public double ScalingValue
        {
            get
            {
                return _scalingValue;
            }
            set
            {
                _scalingValue = value;
            }
        }

        public TRxEnums.TransmissionResolutionEnum InterfaceRes
        {
            get
            {
                return _interfaceRes;
            }
            set
            {
                _interfaceRes = value;
            }
        }

        public TRxEnums.DacResolutionEnum DacRes
        {
            get
            {
                return _dacRes;
            }
            set
            {
                _dacRes = value;
            }
        }

        #endregion

        public void OpenFile()
        {
            //we need to open the file/csv and read in the values
            List<Double> IVals = new List<Double>();
            List<Double> QVals = new List<Double>();
            
            if (FileName == null || FileName == string.Empty)
            {
                throw new Exception("File name has not been set in the property FileName");
            }
            if (!File.Exists(FileName))
            {
                throw new Exception("File does not exist");
            }
            if (InterfaceRes == TRxEnums.TransmissionResolutionEnum.NOT_SET)
            {
                throw new Exception("The InterfaceResolution must be set. Please set this value before calling OpenFile");
            }
            if (DacRes == TRxEnums.DacResolutionEnum.NOT_SET)
            {
                throw new Exception("The Dac Resolution must be set. Please set this value before calling OpenFile");
            }
            StreamReader sr = File.OpenText(FileName);


            string lineIn;
            while ((lineIn = sr.ReadLine()) != null)
            {
                try
                {
                    string[] tmp = lineIn.Split('\t', ',');
                    // A line containing InputZoom starts a header block: that line and the next 12
                    // are skipped without parsing.
                    if (lineIn.Substring(0).Contains("InputZoom"))
                    {
                        for (int idx = 0; idx < 12; idx++)
                        {
                            sr.ReadLine();
                        }
                        continue;
                    }
                    // A line with fewer than two fields or a non-numeric field, including an empty
                    // line, throws here and rejects the whole file; parsing follows the current
                    // culture.
                    Double tmpI = Convert.ToDouble(tmp[0]);
                    Double tmpQ = Convert.ToDouble(tmp[1]);
                    IVals.Add(tmpI);
                    QVals.Add(tmpQ);
                }
                catch
                {
                    sr.Close();
                    throw new Exception("File does not contain valid IQ Data");
                }
            }
            sr.Close();
            // Both lists grow together, so their counts are equal; this rejects a file that holds
            // only headers or no lines.
            if (IVals.Count == 0 || QVals.Count == 0)
            {
                throw new Exception("File does not contain valid IQ Data");
            }
            if (IVals.Count > 8388608 || QVals.Count > 8388608)
            {
                throw new Exception("File contains too many samples");
            }
            _tempIdata = new double[IVals.Count];
            _tempQdata = new double[QVals.Count];

            for (int i = 0; i < IVals.Count; i++)
            {
                _tempIdata[i] =  IVals[i];
                _tempQdata[i] = QVals[i];
            }
            Double responseScale = 0;
            Double scale = 0;
            // With scaling, the target peak is 32767 times the dB gain, e.g. ScalingValue -6 gives
            // 32767 × 0.501 ≈ 16422; without scaling, the target is the file's own peak, read
            // before normalising.
            if (ScalingRequired)
            {
                responseScale = 32767;
                scale = Math.Pow(10, (Convert.ToDouble(ScalingValue)/ 20));
            }else{
                responseScale = FindMax();
                 scale = 1;
            }
            
            // This must come after the target is chosen, because afterwards FindMax returns 1 or
            // less.
            NomaliseArrays();

            IData = TxDataConvertToOriginalData(_tempIdata, responseScale * scale);
            QData = TxDataConvertToOriginalData(_tempQdata, responseScale * scale);
        
        }

        /// <summary>
        /// bitWidthScale is the ratio of interface to DAC full scale, e.g. 32768/8192 = 4 for 16
        /// and 14 bits. Each sample is scaled to the DAC range, rounded, clamped and multiplied
        /// back, so every output is a multiple of that ratio.
        /// </summary>
        private short[] TxDataConvertToOriginalData(Double[] data, double maxScale)
        {
            short[] tmpData = new short[data.Length];
            double tmp = 0.0;
            var interfaceMax = Convert.ToInt32(Math.Pow(2, (int)InterfaceRes)) / 2;
            var dacMax = Convert.ToInt32(Math.Pow(2, (int)DacRes)) / 2;
            Double bitWidthScale = 0;
             try
             {
                 bitWidthScale = (double)interfaceMax / ((double)dacMax);
             }
             catch
             {
                 bitWidthScale = 4.0;
                 //system has a 16 bit interface and is using a 14 bit DAC
             }
           
            for (int i = 0; i < data.Length; i++)
            {
                // With ratio 4 and maxScale 32767: 0.5 × floor(32767/4) = 0.5 × 8191 = 4095.5,
                // which Math.Round takes to the even 4096, and 4096 × 4 = 16384.
                tmp = Math.Round(data[i] * Math.Floor(maxScale / bitWidthScale));
                // Clamping to the short range divided by the ratio, [-8192, 8191] for ratio 4,
                // keeps the value inside short range after multiplying back.
                tmp = Math.Max(Math.Min(tmp, Math.Floor(short.MaxValue / bitWidthScale)), Math.Ceiling(short.MinValue / bitWidthScale));
                tmp *= bitWidthScale;
                tmpData[i] = (short)tmp;
            }
            return tmpData;
        }

        private void NomaliseArrays()
        {
            int count = 0;
            Double max;
            max = FindMax();
            if (max > 1)
            {
                for (count = 0; count < _tempIdata.Length; count++)
                {
                    _tempIdata[count] /= max;
                }
            }

            if (max > 1)
            {
                for (count = 0; count < _tempQdata.Length; count++)
                {
                    _tempQdata[count] /= max;
                }
            }
        }

        /// <summary>
        /// Returns the largest absolute value across both arrays, e.g. I {3, -7} and Q {5, 2} give
        /// 7; OpenFile has already made sure the arrays are non-empty, as Max and Min require.
        /// </summary>
        private double FindMax()
        {
            Double iMax = 0;
            Double iMin = 0;
            Double qMax = 0;
            Double qMin = 0;
            Double max = 0;

            iMax = _tempIdata.Max();
            iMin = _tempIdata.Min();
            iMin = Math.Abs(iMin);
            if (iMin > iMax)
                iMax = iMin;

            qMax = _tempQdata.Max();
            qMin = _tempQdata.Min();
            qMin = Math.Abs(qMin);
            if (qMin > qMax)
                qMax = qMin;

            if (iMax > qMax)
                max = iMax;
            else
                max = qMax;
            return max;
        }
    }
}
