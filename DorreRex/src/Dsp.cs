using System;
using System.Linq;
using System.Numerics;

namespace DorreRex
{
    /// <summary>
    /// This class has some simple methods for array manipulation
    /// </summary>
    public static class Dsp
    {
        #region Arithmetic methods
        /// <summary>
        /// Element by element multiply. a * b
        /// </summary>
        /// <param name="c1">One of the args to be mutliplied together</param>
        /// <param name="c2">A constant  that all entries in c1 will be multiplied by</param>
        /// <returns>Result of multiply c1 by c2</returns>
        public static Complex[] Multiply(this Complex[] c1, Complex c2)
        {
            // Scales c1 in place and returns the same array object, not a copy, so any other
            // reference to c1 sees the scaled values. An empty array comes back unchanged.
            for (int i = 0; i < c1.Length; i++)
            {
                c1[i] = (c1[i] * c2);
            }

            return (c1);
        }

        /// <summary>
        /// Element by element multiply. c1 * c2
        /// </summary>
        /// <param name="c1">One of the args to be mutliplied together</param>
        /// <param name="c2">Multiplies each element in c1 by element in c2</param>
        /// <returns>Result of multiply c1 by c2</returns>
        public static Complex[] Multiply(this Complex[] c1, double[] c2)
        {
            // The length check runs before any write, so a mismatch throws with c1 still
            // unmodified.
            if (c1.Length != c2.Length)
            {
                throw new ArgumentException("Arrays must be equal length in order to element by element multiply");
            }

            // Overwrites c1 element by element; the returned array is c1 itself.
            for (int i = 0; i < c1.Length; i++)
            {
                c1[i] = (c1[i] * c2[i]);
            }

            return (c1);
        }

        /// <summary>
        /// Element by element multiply. a * b
        /// </summary>
        /// <param name="c1">One of the args to be mutliplied together</param>
        /// <param name="c2">Multiplies each element in c1 by element in c2</param>
        /// <returns>Result of multiply c1 by c2</returns>
        public static Complex[] Multiply(this Complex[] c1, Complex[] c2)
        {
            // Same in-place rule as the other overloads: c1 is overwritten and returned, and c2 is
            // only read.
            if (c1.Length != c2.Length)
            {
                throw new ArgumentException("Arrays must be equal length in order to element by element multiply");
            }

            for (int i = 0; i < c1.Length; i++)
            {
                c1[i] = (c1[i] * c2[i]);
            }

            return (c1);
        }
        #endregion
        /// <summary>
        /// Builds a new complex array from separate real and imaginary arrays
        /// </summary>
        /// <param name="c">Unused extension target</param>
        /// <param name="real">Real parts</param>
        /// <param name="imaginary">Imaginary parts</param>
        /// <returns>the new complex array</returns>
        public static Complex[] InitComplexArray(this Complex[] c, double[] real, double[] imaginary)
        {
            // The extension target c is never read, so it may be null; only real and imaginary
            // decide the result.
            if (real.Length != imaginary.Length)
            {
                throw new ArgumentException("Parameters real and imaginary must be same length");
            }
            Complex[] tmp = new Complex[real.Length];

            for (int i = 0; i < real.Length; i++)
            {
                tmp[i] = new Complex(real[i], imaginary[i]);
            }

            return ( tmp);
        }

        /// <summary>
        /// Builds a new complex array from a real array
        /// </summary>
        /// <param name="c">Unused extension target</param>
        /// <param name="real">Real parts</param>
        /// <returns>the new complex array</returns>
        public static Complex[] InitComplexArray(this Complex[] c, double[] real)
        {
            // Each entry gets the real value with a zero imaginary part. An empty real array gives
            // an empty result.
            Complex[] tmp = new Complex[real.Length];

            for (int i = 0; i < real.Length; i++)
            {
                tmp[i] = real[i];
            }

            return (tmp);
        }

        /// <summary>
        /// this method quantizes (rounds) a signal in complex array format
        /// </summary>
        /// <param name="c">Input signal to be quantized (rounded)</param>
        /// <param name="scaleValue">Value that the input is multiplied against before rounding. This value is divided out after rounding</param>
        /// <param name="ditherLevel">Amount of random noise to be added to input before rounding. Max value is 1.0. 0 is no Dither levels added</param>
        public static void Quantize(this Complex[] c, double scaleValue, double ditherLevel)
        {
            double qI = 0.0,
                   qQ = 0.0;

            //set up random number generator here so operations below are faster
            Random dither = new Random();
            double ditherI = 0.0,
                   ditherQ = 0.0;

            // Any ditherLevel of zero or below takes the plain rounding branch. In both branches
            // the samples are overwritten in place.
            if (ditherLevel > 0.0)
            {
                for (int i = 0; i < c.Length; i++)
                {
                    // NextDouble is in [0, 1), so each dither term lies in [-ditherLevel,
                    // ditherLevel). It is added after scaling, so it is measured in quantization
                    // steps.
                    ditherI = ((dither.NextDouble() - 0.5) * 2.0) * ditherLevel;
                    ditherQ = ((dither.NextDouble() - 0.5) * 2.0) * ditherLevel;

                    // Math.Round rounds halves to the nearest even integer. With scaleValue 100,
                    // 0.123 becomes 12.3, rounds to 12 and returns as 0.12. 0.125 becomes 12.5 and
                    // rounds to 12, not 13.
                    qI = (Math.Round((c[i].Real * scaleValue) + ditherI) / scaleValue);
                    qQ = (Math.Round((c[i].Imaginary * scaleValue) + ditherQ) / scaleValue);
                    c[i] = new Complex(qI, qQ);
                }
            }
            else //no dither, but still quantize
            {
                for (int i = 0; i < c.Length; i++)
                {

                    // A scaleValue of zero makes every sample 0 / 0, which is NaN.
                    qI = (Math.Round((c[i].Real * scaleValue)) / scaleValue);
                    qQ = (Math.Round((c[i].Imaginary * scaleValue)) / scaleValue);
                    c[i] = new Complex(qI, qQ);
                }
            }

            return;
        }

        /// <summary>
        /// this method adds a random signal to a complex array (Dither)
        /// </summary>
        /// <param name="c">Input signal to be dithered</param>
        /// <param name="ditherValue">Amount of random noise to be added to input</param>
        public static void Dither(this Complex[] c, double ditherValue)
        {
            double qI = 0.0,
                   qQ = 0.0;

            //set up random number generator here so operations below are faster
            Random dither = new Random();
            double ditherI = 0.0,
                   ditherQ = 0.0;

            for (int i = 0; i < c.Length; i++)
            {
                // Unlike Quantize, this noise is added in signal units, not quantization steps:
                // each part moves by up to plus or minus ditherValue.
                ditherI = ((dither.NextDouble() - 0.5) * 2.0) * ditherValue;
                ditherQ = ((dither.NextDouble() - 0.5) * 2.0) * ditherValue;

                qI = c[i].Real + ditherI;
                qQ = c[i].Imaginary + ditherQ;
                c[i] = new Complex(qI, qQ);
            }

            return;
        }

        /// <summary>
        /// This method performs convolution of two input vectors and returns an output vector sized according to the requested shape
        /// </summary>
        /// <param name="x">The input vector to be convolved</param>
        /// <param name="h">The input kernel with which x will be convovled</param>
        /// <param name="shape">Convolution of an M length kernel with an N length vector normally results in an output vector with N + M - 1 samples where the first and last M/2 are full. There are three possible options: Full(0) (all samples); Same(1) num out = num in; Valid(2) only centered samples are output no zero padding removed.</param>
        /// <returns>the convolved vector</returns>
        public static double[] Convolve(double[] x, double[] h, ConvolutionShape shape)
        {
            // Full length is N + M - 1. Example: x of 5 samples and h of 3 give 7 outputs, indices
            // 0 to 6.
            long numOut = x.Length + h.Length - 1;
            long startIndex = 0;
            long stopIndex = numOut - 1;
            double[] y = new double[0];

            if (shape == ConvolutionShape.Full)
            {
                startIndex = 0;
                stopIndex = numOut - 1;
                y = new double[numOut];
            }
            else if (shape == ConvolutionShape.Same)
            {
                // For the same example, startIndex = 3 - 2 = 1 and stopIndex = 5, so the 5 outputs
                // are the middle of the full result starting at index 1.
                startIndex = (numOut / 2) - (x.Length / 2);
                stopIndex = startIndex + x.Length - 1;
                y = new double[x.Length];
            }
            else if (shape == ConvolutionShape.Valid)
            {
                // For the same example, startIndex = 2, stopIndex = 4 and chopLen = 3. Only
                // outputs where h lies wholly inside x are kept.
                startIndex = Math.Min(x.Length, h.Length) - 1;
                stopIndex = numOut - startIndex - 1;
                long chopLen = (x.Length - h.Length + 1);
                // If h is longer than x, no output has full overlap, so an empty array is returned
                // instead of one with a negative length.
                if (chopLen < 1)
                {
                    return new double[0];
                }
                y = new double[chopLen];
            }

            // i walks full-convolution indices; subtracting startIndex maps them to the trimmed
            // output.
            for (long i = startIndex; i <= stopIndex; i++)
            {
                y[i - startIndex] = 0.0;
                for (long j = 0; j < h.Length; j++)
                {
                    // Samples outside x count as zero, which gives the implicit zero padding at
                    // both ends.
                    if (((i - j) >= 0) && ((i - j) <= (x.Length - 1)))
                    {
                        y[i - startIndex] += h[j] * x[i - j];
                    }
                }
            }

            return y;
        }

        /// <summary>
        /// frequency shift a real signal given in the frequency domain
        /// </summary>
        /// <param name="inputFreqData">frequency domain data to be shifted</param>
        /// <param name="deltaF_kHz">deltaX axis of the frequency domain bins in kiloHz</param>
        /// <param name="frequencyShift_kHz">frequency shift in kiloHz</param>
        /// <returns>a shifted version of the input</returns>
        public static double[] DigitalMix(double[] inputFreqData, double deltaF_kHz, double frequencyShift_kHz)
        {
            // Convert.ToInt32 rounds to the nearest bin, halves to even: a 250 kHz shift with 100
            // kHz bins is 2.5 and becomes 2 bins. A zero deltaF_kHz gives an infinite or NaN
            // quotient, and Convert throws OverflowException. An empty inputFreqData makes the
            // modulo below throw DivideByZeroException.
            int shiftElements = Convert.ToInt32(frequencyShift_kHz / deltaF_kHz);

            //reduce the shift as a some multiple of the signal length is redundant
            shiftElements = shiftElements % inputFreqData.Length;

            // A positive shift moves each bin to a higher index and wraps the top bins to the
            // start.
            return CircShift(inputFreqData, shiftElements);
        }

        /// <summary>
        /// frequency shift a I+jQ signal given in the frequency domain
        /// </summary>
        /// <param name="inputFreqData">frequency domain data to be shifted</param>
        /// <param name="deltaF_kHz">deltaX axis of the frequency domain bins in kiloHz</param>
        /// <param name="frequencyShift_kHz">frequency shift in kiloHz</param>
        /// <returns>a shifted version of the input</returns>
        public static Complex[] DigitalMix(Complex[] inputFreqData, double deltaF_kHz, double frequencyShift_kHz)
        {
            // Same rounding, zero and empty-array rules as the double overload.
            int shiftElements = Convert.ToInt32(frequencyShift_kHz / deltaF_kHz);

            //reduce the shift as a some multiple of the signal length is redundant
            shiftElements = shiftElements % inputFreqData.Length;

            return CircShift(inputFreqData, shiftElements);
        }

        /// <summary>
        /// circular shift of a double array by a set number of elements
        /// </summary>
        /// <param name="inputData">array to be shifted</param>
        /// <param name="shiftElements">number of elements to be shifted</param>
        /// <returns>the circ shifted array</returns>
        public static double[] CircShift(double[] inputData, int shiftElements)
        {
            double[] output = new double[inputData.Length];

            // For a zero shift, or a length of 0 or 1, the input array itself is returned, not a
            // copy. All other paths return the new output array.
            if ((shiftElements == 0) || (inputData.Length <= 1))
            {
                return inputData;
            }

            // The negation makes a positive argument rotate toward higher indices. Example: with
            // length 8, a shift of 2 becomes -2 here and the else branch runs. That gives output[i
            // + 2] = input[i], with input[6] and input[7] wrapping to output[0] and output[1].
            shiftElements = (shiftElements % inputData.Length) * -1;

            // Reached for a negative argument: output[i] = input[i + k], rotating toward lower
            // indices.
            if (shiftElements > 0)
            {
                Array.Copy(inputData, shiftElements, output, 0, (inputData.Length - shiftElements));
                Array.Copy(inputData, 0, output, inputData.Length - shiftElements, shiftElements);
            }
            else if (shiftElements < 0)
            {
                shiftElements = -1 * shiftElements;
                Array.Copy(inputData, 0, output, shiftElements, (inputData.Length - shiftElements));
                Array.Copy(inputData, inputData.Length - shiftElements, output, 0, shiftElements);
            }
            else
            {
                Array.Copy(inputData, output, inputData.Length);
            }



            return output;
        }

        /// <summary>
        /// Same rotation rules as the double overload, including returning the input array itself
        /// for a zero shift or a length of at most 1.
        /// </summary>
        public static Complex[] CircShift(Complex[] inputData, int shiftElements)
        {
            Complex[] output = new Complex[inputData.Length];

            if ((shiftElements == 0) || (inputData.Length <= 1))
            {
                return inputData;
            }

            shiftElements = (shiftElements % inputData.Length) * -1;

            if (shiftElements > 0)
            {
                Array.Copy(inputData, shiftElements, output, 0, (inputData.Length - shiftElements));
                Array.Copy(inputData, 0, output, inputData.Length - shiftElements, shiftElements);
            }
            else if (shiftElements < 0)
            {
                shiftElements = -1 * shiftElements;
                Array.Copy(inputData, 0, output, shiftElements, (inputData.Length - shiftElements));
                Array.Copy(inputData, inputData.Length - shiftElements, output, 0, shiftElements);
            }
            else
            {
                Array.Copy(inputData, output, inputData.Length);
            }

            return output;
        }

        /// <summary>
        /// Perform FFT of input double array
        /// </summary>
        /// <param name="realX">Real part of the signal</param>
        /// <param name="imagX">Imaginary part of the signal</param>
        /// <param name="shiftDc">Indicate whether output array is DC centered</param>
        public static void Fft(ref double[] realX, ref double[] imagX, bool shiftDc)
        {
            if (realX.LongLength != imagX.LongLength)
            {
                throw new ArgumentException("realX and imagX are not the same array length");
            }

            // The length must be a power of two. A length of 1 passes, since log2(1) is 0, and
            // leaves the data unchanged.
            if (Math.Log(realX.LongLength, 2) != Math.Floor(Math.Log(realX.LongLength, 2)))
            {
                throw new ArgumentException("FFT input data must be a power of 2");
            }

            // In-place radix-2 transform: a bit-reversal reorder, then log2(n) butterfly stages.
            // The result is not scaled by 1/n; Ifft applies that.
            long n, j, i, l, m, k = 0, le, le2, ip, nm1;
            double ur, ui, sr, si, realTmp, imagTmp;

            nm1 = realX.Length - 1;
            n = realX.Length; //N=2^M
            j = n / 2; //N2=N/2
            m = Convert.ToInt64(Math.Log(realX.Length, 2));
            // j holds the bit-reversed value of i, and swapping only when i < j exchanges each
            // pair once. Indices 0 and n - 1 reverse to themselves, so the loop skips them. For n
            // = 8 the swaps are 1 with 4 and 3 with 6.
            for (i = 1; i <= realX.Length - 2; i++)
            {
                if (i < j)
                {
                    realTmp = realX[j];
                    imagTmp = imagX[j];
                    realX[j] = realX[i];
                    imagX[j] = imagX[i];
                    realX[i] = realTmp;
                    imagX[i] = imagTmp;
                }
                // This adds one to j in reversed bit order: leading ones are cleared from the top
                // bit down, then the first zero bit is set.
                for (k = n / 2; k <= j; )
                {
                    j = j - k; k = k / 2;
                }
                j = j + k;
            }
 
            // Stage l merges pairs of transforms of length le2 into length le = 2^l. The twiddle
            // (ur, ui) starts at 1 and turns by e^(-j*pi/le2) for each j; the minus sign gives the
            // forward transform.
            for (l = 1; l <= m; ++l)
            {
                le = Convert.ToInt64(Math.Pow(2.0, l));   //LE = SIGNAL( (2**L) )
                le2 = le / 2;
                ur = 1;
                ui = 0;
                sr = Math.Cos(Math.PI / le2);
                si = -Math.Sin(Math.PI / le2);
                for (j = 1; j <= le2; ++j)
                {
                    i = j - 1;
                    // For a fixed twiddle, i steps by le to reach the same butterfly position in
                    // every group of this stage.
                    while (i <= nm1)
                    {
                        ip = i + le2;
                        realTmp = realX[ip] * ur - imagX[ip] * ui;
                        imagTmp = realX[ip] * ui + imagX[ip] * ur;
                        realX[ip] = realX[i] - realTmp;
                        imagX[ip] = imagX[i] - imagTmp;
                        realX[i] = realX[i] + realTmp;
                        imagX[i] = imagX[i] + imagTmp;
                        i += le;
                    }
                    // The old ur is kept because ur is overwritten before the ui update needs it.
                    realTmp = ur;
                    ur = realTmp * sr - ui * si;
                    ui = realTmp * si + ui * sr;
                }
            }
            // Swapping the two halves moves bin 0 to index n/2. For n = 8, bins 0 to 3 trade
            // places with bins 4 to 7.
            if (shiftDc)
            {
                imagTmp = 0;
                j = n / 2;
                for (i = 0; i < j; i++)
                {
                    realTmp = realX[i];
                    realX[i] = realX[j + i];
                    realX[j + i] = realTmp;
                    imagTmp = imagX[i];
                    imagX[i] = imagX[j + i];
                    imagX[j + i] = imagTmp;
                }
            }

        }

        ///<inheritDoc />
        public static void Fft(ref Complex[] data, bool shiftDc)
        {
            // Same algorithm as the split-array overload. Values are rebuilt rather than mutated
            // because Complex is immutable.
            if (Math.Log(data.Length, 2) != Math.Floor(Math.Log(data.Length, 2)))
            {
                throw new ArgumentException("FFT input data must be a power of 2");
            }

            long n, j, i, l, m, k = 0, le, le2, ip, nm1;
            double ur, ui, sr, si, realTmp, imagTmp;

            nm1 = data.Length - 1;
            n = data.Length;
            j = n / 2;
            m = Convert.ToInt64(Math.Log(n, 2));
            for (i = 1; i <= data.Length - 2; i++)
            {
                if (i < j)
                {
                    realTmp = data[j].Real;
                    imagTmp = data[j].Imaginary;
                    data[j] = new Complex(data[i].Real, data[i].Imaginary);
                    data[i] = new Complex(realTmp, imagTmp);
                }
                for (k = n / 2; k <= j; )
                {
                    j = j - k; k = k / 2;
                }
                j = j + k;
            }

            for (l = 1; l <= m; ++l)
            {
                le = Convert.ToInt64(Math.Pow(2.0, l));   //LE = SIGNAL( (2**L) )
                le2 = le / 2;
                ur = 1;
                ui = 0;
                sr = Math.Cos(Math.PI / le2);
                si = -Math.Sin(Math.PI / le2);
                for (j = 1; j <= le2; ++j)
                {
                    i = j - 1;
                    while (i <= nm1)
                    {
                        ip = i + le2;
                        realTmp = data[ip].Real * ur - data[ip].Imaginary * ui;
                        imagTmp = data[ip].Real * ui + data[ip].Imaginary * ur;
                        data[ip] = new Complex(data[i].Real - realTmp, data[i].Imaginary - imagTmp);
                        data[i] = new Complex(data[i].Real + realTmp, data[i].Imaginary + imagTmp);

                        i += le;
                    }
                    realTmp = ur;
                    ur = realTmp * sr - ui * si;
                    ui = realTmp * si + ui * sr;
                }
            }

            if (shiftDc)
            {
                imagTmp = 0;
                j = n / 2;
                for (i = 0; i < j; i++)
                {
                    realTmp = data[i].Real;
                    imagTmp = data[i].Imaginary;
                    data[i] = new Complex(data[j + i].Real, data[j + i].Imaginary);
                    data[j + i] = new Complex(realTmp, imagTmp);
                }
            }

        }

        ///<inheritDoc />
        public static void Ifft(ref double[] realX, ref double[] imagX, bool shiftDc)
        {
            long n;
            long m;
            double realTmp = 0,
                   imagTmp = 0;

            n = realX.Length;
            m = (n) / 2;

            // Swapping halves is its own inverse for even n, so this undoes the shift Fft applies
            // when shiftDc is set.
            if (shiftDc)
            {
                imagTmp = 0;
                for (long i = 0; i < m; i++)
                {
                    realTmp = realX[i];
                    realX[i] = realX[m + i];
                    realX[m + i] = realTmp;
                    imagTmp = imagX[i];
                    imagX[i] = imagX[m + i];
                    imagX[m + i] = imagTmp;
                }
            }

            // Inverse by conjugation: conjugate the input, run the forward transform, conjugate
            // again and divide by n. Both arrays are overwritten in place.
            for (long i = 0; i < n; i++)
            {
                imagX[i] = ((imagX[i] * -1));
            }

            Fft(ref realX, ref imagX, false);

            for (long i = 0; i < n; i++)
            {
                // The 1/n here makes Ifft(Fft(x)) return x, since Fft leaves its output unscaled.
                realX[i] = (realX[i] / n);
                imagX[i] = ((imagX[i] * -1)) / n;
            }

            return;
        }

        ///<inheritDoc />
        public static void Ifft(ref Complex[] data, bool shiftDc)
        {
            long n;
            long m;
            double realTmp = 0,
                   imagTmp = 0;

            n = data.Length;
            m = (n) / 2;

            if (shiftDc)
            {
                imagTmp = 0;
                for (long i = 0; i < m; i++)
                {
                    realTmp = data[i].Real;
                    imagTmp = data[i].Imaginary;
                    data[i] = new Complex(data[m + i].Real, data[m + i].Imaginary);
                    data[m + i] = new Complex(realTmp, imagTmp);
                }
            }

            // Same conjugate, transform, conjugate and scale steps as the split-array overload.
            for (long i = 0; i < n; i++)
            {
                data[i] = Complex.Conjugate(data[i]);
            }

            Fft(ref data, false);

            for (long i = 0; i < n; i++)
            {
                data[i] = (new Complex(data[i].Real / n, -data[i].Imaginary / n));
            }

            return;
        }

        ///<inheritDoc />
        public static double[] ZeroPad(double[] inputArray, int newArraySize)
        {
            // Returns a new array holding the input followed by zeros. A newArraySize below the
            // input length makes Array.Copy throw ArgumentException.
            double[] output = new double[newArraySize];

            Array.Copy(inputArray, output, inputArray.Length);

            return output;
        }

        /// <summary>
        /// Takes the absolute value of the input array. If input array is complex input both real and imaginary
        /// arrays need to be supplied. If input is real only input one real array and pass null or empty array
        /// as the other argument
        /// </summary>
        /// <param name="realData">Input array number one</param>
        /// <param name="imagData">Input array number two. Null or empty is real input</param>
        public static void Abs(ref double[] realData, double[] imagData)
        {

            // Results overwrite realData in place; imagData is only read. Example: 3 and 4 give 5.
            if ((imagData == null) || (imagData.Length == 0))
            {
                for (int i = 0; i < realData.Length; i++)
                {
                    realData[i] = Math.Abs(realData[i]);
                }

                return;
            }

            if (realData.Length != imagData.Length)
            {
                throw new ArgumentException("Real and imaginary arrays are not equal length");
            }

            for (int i = 0; i < realData.Length; i++)
            {
                realData[i] = (Math.Sqrt((realData[i] * realData[i]) + (imagData[i] * imagData[i])));
            }
        }

        /// <summary>
        /// Takes the absolute value of the input array. If input array is complex input both real and imaginary
        /// arrays need to be supplied. If input is real only input one real array and pass null or empty array
        /// as the other argument. The results are then returned in the absArray
        /// </summary>
        /// <param name="realData">Input array number one</param>
        /// <param name="imagData">Input array number two. Null or empty is real input</param>
        /// <returns> array containing the results</returns>
        public static double[] Abs(double[] realData, double[] imagData)
        {
            // Unlike the ref overload, the inputs are left untouched and a new array is returned.
            double[] absArray = null;

            if ((imagData == null) || (imagData.Length == 0))
            {
                absArray = new double[realData.Length];
                for (int i = 0; i < realData.Length; i++)
                {
                    absArray[i] = Math.Abs(realData[i]);
                }

                return absArray;
            }

            if (realData.Length != imagData.Length)
            {
                throw new ArgumentException("Real and imaginary arrays are not equal length");
            }

            absArray = new double[realData.Length];

            for (int i = 0; i < realData.Length; i++)
            {
                absArray[i] = (Math.Sqrt((realData[i] * realData[i]) + (imagData[i] * imagData[i])));
            }

            return absArray;
        }

        /// <summary>
        /// Returns an array of the input voltage or comlex input converted to dBv format where
        /// dBv = 20 * log(inputData)
        /// </summary>
        /// <param name="inputData">Array of data to be converted to dBv</param>
        /// <returns>An array of data in dBv. Zero inputs are clipped to -200 dB</returns>
        public static double[] dBv(double[] inputData)
        {
            double[] outputData = new double[inputData.Length];

            for (int i = 0; i < inputData.Length; i++)
            {
                // Only an exact zero is clipped to -200. Example: 10 gives 20 dB and 0.5 gives
                // about -6.02 dB. A negative value gives NaN from Math.Log10.
                if (inputData[i] == 0.0)
                {
                    outputData[i] = -200;
                }
                else
                {
                    outputData[i] = 20 * Math.Log10(inputData[i]);
                }
            }

            return outputData;
        }

        /// <summary>
        /// Returns an array of the input voltage or comlex input converted to dBv format where
        /// dBv = 20 * log(inputData)
        /// </summary>
        /// <param name="inputData">Array of data to be converted to dBv</param>
        /// <returns>An array of data in dBv. Zero inputs are clipped to -200 dB</returns>
        public static double[] dBv(Complex[] inputData)
        {
            double[] outputData = new double[inputData.Length];

            for (int i = 0; i < inputData.Length; i++)
            {

                // Only 0 + 0j is clipped. Other values use the magnitude, so negative real or
                // imaginary parts are fine.
                if (inputData[i] == 0)
                {
                    outputData[i] = -200;
                }
                else
                {
                    outputData[i] = 20 * Math.Log10(inputData[i].Magnitude);
                }
            }

            return outputData;
        }

        /// <summary>
        /// Converts a single value from linear format to db format where
        /// dBv = 20 * log(inputData)
        /// </summary>
        /// <param name="inputData">Value to be converted</param>
        /// <returns>the value in dBv</returns>
        public static double dBv(double inputData)
        {
            if (inputData == 0)
            {
                return (-200); //clip the negative infinity values to -200 dB
            }
            else
            {
                return (20 * Math.Log10(inputData));
            }
        }

        /// <summary>
        /// Converts an array of dB format voltage to linear voltage format. Calculates 10 ^ (input / 20)
        /// </summary>
        /// <param name="inputData_dB">The array to be converted</param>
        /// <returns>the converted array</returns>
        public static double[] dBInv(double[] inputData_dB)
        {
            double[] linear = new double[inputData_dB.Length];

            for (int i = 0; i < inputData_dB.Length; i++)
            {
                // The -200 dB clip value maps back to 1e-10, not 0, so zeros do not survive a dBv
                // and dBInv round trip exactly.
                linear[i] = Math.Pow(10, (inputData_dB[i] / 20));
            }

            return linear;
        }

        /// <summary>
        /// Converts a single value from dB format voltage to linear value. Calculates 10 ^ (input / 20)
        /// </summary>
        /// <param name="inputData_dB">The value to be converted</param>
        /// <returns>the linear value</returns>
        public static double dBInv(double inputData_dB)
        {

            return (Math.Pow(10, (inputData_dB / 20)));
        }

        /// <summary>
        /// Inserts zeros between input samples to provide a simple upsampling function
        /// </summary>
        /// <param name="inputData">Input array to be upsampled by factor n</param>
        /// <param name="n">Oversampling rate. Determines number of zeros inserted and size of output array.
        ///                 if for instance n = 2 then 1 zeros is inserted between each original sample
        ///                 and the output array is twice the size of the input array.</param>
        /// <returns>the up sampled array</returns>
        public static double[] UpSample(double[] inputData, int n)
        {
            // Zero stuffing: for [a, b] and n = 3 the result is [a, 0, 0, b, 0, 0]. No filtering
            // is applied, so spectral images remain. An n of 0 gives an empty array.
            double[] outputData = new double[inputData.Length * n];

            for (UInt32 i = 0; i < inputData.Length; i++)
            {
                outputData[i * n] = inputData[i];
            }

            return outputData;
        }

        /// <summary>
        /// Tiles the spectrum n times, the frequency-domain counterpart of zero stuffing. Example:
        /// 4 bins with n = 2 give 8 bins holding two copies. The output is always in unshifted
        /// order, with DC at index 0.
        /// </summary>
        public static double[] UpSampleFreqDomain(double[] inputFreqData, int n, bool isDcCentered)
        {
            double[] outputData = new double[inputFreqData.Length * n];

            //DSP code, and the sys analyzer server assume input data is unshifted
            //that is DC is not centered in the input data set
            if (isDcCentered)
            {
                // Rotating by minus half the length moves the centered DC bin back to index 0.
                // This also holds for odd lengths, where DC sits at index Length / 2.
                inputFreqData = CircShift(inputFreqData, (inputFreqData.Length / 2) * -1);
            }

            for (int i = 0; i < n; i++)
            {
                Array.Copy(inputFreqData, 0, outputData, i * inputFreqData.Length, inputFreqData.Length);
            }

            return outputData;
        }

        public static Complex[] UpSampleFreqDomain(Complex[] inputFreqData, int n, bool isDcCentered)
        {
            Complex[] outputData = new Complex[inputFreqData.Length * n];

            //DSP code, and the sys analyzer server assume input data is unshifted
            //that is DC is not centered in the input data set
            if (isDcCentered)
            {
                // Same as the double overload: centered input is unshifted first, so DC lands at
                // index 0 before tiling.
                inputFreqData = CircShift(inputFreqData, (inputFreqData.Length / 2) * -1);
            }

            for (int i = 0; i < n; i++)
            {
                Array.Copy(inputFreqData, 0, outputData, i * inputFreqData.Length, inputFreqData.Length);
            }

            return outputData;
        }

        /// <summary>
        /// This method reduces a data set by n. A simple integer decimation without any filtering is performed
        /// there is no bandwidth limiting. The caller must provide that, if necessary.
        /// </summary>
        /// <param name="inputData">Input data</param>
        /// <param name="n">Decimation Factor</param>
        /// <param name="phase">Sample index from which the decimation starts. Must be a value between 0 and n - 1. i.e. for n = 4 phase can be 0, 1, 2, or 3</param>
        /// <returns>the decimated array</returns>
        public static double[] DownSample(double[] inputData, UInt32 n, UInt32 phase)
        {
            double[] outputData;

            // The output holds floor(N / n) samples. An n of 0 throws DivideByZeroException here,
            // before the phase check. Example: 10 samples, n = 4 and phase 1 give indices 1 and 5.
            outputData = new double[(long)(inputData.Length / n)];

            if (phase > n - 1)
            {
                throw new ArgumentException("phase must be less than downsampling rate n");
            }

            // The largest index read is (count - 1) * n + phase, which stays below N for any phase
            // up to n - 1.
            for (UInt32 i = 0; i < outputData.Length; i++)
            {
                outputData[i] = (inputData[(i * (int)n) + phase]);
            }

            return outputData;
        }

        /// <summary>
        /// This method is a decimation that is optimized for frequency domain data where DC is centered in the
        /// the set. It just keeps 2 * N/2n data points.
        /// </summary>
        /// <param name="inputFreqData">Input data</param>
        /// <param name="n">Decimation factor</param>
        /// <param name="isDcCentered">Is DC centered in the data set</param>
        /// <returns>the decimated array</returns>
        public static double[] DownSampleFreqDomain(double[] inputFreqData, int n, bool isDcCentered)
        {
            // Keeps the N / n bins around DC and returns them DC-centered even when the input was
            // not. UpSampleFreqDomain instead returns unshifted data.
            double[] outputData = new double[inputFreqData.Length / n];

            if (isDcCentered == false)
            {
                // Rotating by half the length puts DC at index Length / 2.
                inputFreqData = CircShift(inputFreqData, inputFreqData.Length / 2);
            }

            // Example: 16 bins and n = 4 give startIndex 8 - 2 = 6 and length 4. Bins 6 to 9 are
            // kept, with DC at output index 2.
            uint startIndex = (uint)(inputFreqData.Length / 2 - (inputFreqData.Length / (2 * n)));
            uint length = (uint)(inputFreqData.Length / n);

            Array.Copy(inputFreqData, startIndex, outputData, 0, length);

            return outputData;
        }

        public static Complex[] DownSampleFreqDomain(Complex[] inputFreqData, int n, bool isDcCentered)
        {
            // Same selection as the double overload: the middle N / n bins, DC-centered.
            Complex[] outputData = new Complex[inputFreqData.Length / n];

            if (isDcCentered == false)
            {
                inputFreqData = CircShift(inputFreqData, inputFreqData.Length / 2);
            }

            uint startIndex = (uint)(inputFreqData.Length / 2 - (inputFreqData.Length / (2 * n)));
            uint length = (uint)(inputFreqData.Length / n);

            Array.Copy(inputFreqData, startIndex, outputData, 0, length);

            return outputData;
        }

        /// <summary>
        /// Output shape of a convolution
        /// </summary>
        public enum ConvolutionShape
        {
            /// <summary>
            /// These numeric values match the ones named in the Convolve shape documentation.
            /// </summary>
            Full = 0, Same = 1, Valid = 2
        }
    }
}
