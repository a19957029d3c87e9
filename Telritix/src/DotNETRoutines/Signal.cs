using System;
using DorreRex;
using DotNETRoutines.Constants;

namespace DotNETRoutines
{
    /// <summary>
    /// Window arrays and the complex FFT of interleaved I/Q data.
    /// </summary>
    public static class Signal
    {
        /// <summary>
        /// Symmetric window of n points (both ends use n - 1 as the span, so Hanning starts and
        /// ends at 0 and Hamming at 0.08).
        /// </summary>
        public static double[] GetWindowArray(int n, WindowConstants window)
        {
            double[] w = new double[n];
            double span = Math.Max(n - 1, 1);
            for (int k = 0; k < n; k++)
            {
                double x = 2 * Math.PI * k / span;
                switch (window)
                {
                    case WindowConstants.HammingWindow: w[k] = 0.54 - 0.46 * Math.Cos(x); break;
                    case WindowConstants.Hanning: w[k] = 0.5 - 0.5 * Math.Cos(x); break;
                    case WindowConstants.BlackmanHarris:
                        w[k] = 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x); break;
                    default: w[k] = 1 - Math.Abs(2 * k / span - 1); break;
                }
            }
            return w;
        }

        /// <summary>
        /// Unscaled forward FFT of interleaved data (re0, im0, re1, im1, ...), returned
        /// interleaved in natural order: bins 0 .. N/2 - 1 are the positive frequencies, the
        /// second half the negative ones. Any N: a power of two runs the radix-2 Dsp.Fft
        /// directly, other lengths go through Bluestein's chirp-z on power-of-two FFTs.
        /// </summary>
        public static double[] ComplexFFT(double[] data)
        {
            int n = data.Length / 2;
            double[] re = new double[n], im = new double[n];
            for (int k = 0; k < n; k++)
            {
                re[k] = data[2 * k];
                im[k] = data[2 * k + 1];
            }
            if ((n & (n - 1)) == 0)
            {
                Dsp.Fft(ref re, ref im, false);
            }
            else
            {
                Bluestein(ref re, ref im);
            }
            double[] result = new double[2 * n];
            for (int k = 0; k < n; k++)
            {
                result[2 * k] = re[k];
                result[2 * k + 1] = im[k];
            }
            return result;
        }

        // X[k] = w[k] * sum_j (x[j] w[j]) conj(w[k - j]) with the chirp w[k] = exp(-i pi k^2 / n);
        // the sum is a circular convolution done with FFTs of a power-of-two length m >= 2n - 1.
        private static void Bluestein(ref double[] re, ref double[] im)
        {
            int n = re.Length, m = 1;
            while (m < 2 * n - 1)
            {
                m <<= 1;
            }
            double[] wr = new double[n], wi = new double[n];
            double[] ar = new double[m], ai = new double[m], br = new double[m], bi = new double[m];
            for (int k = 0; k < n; k++)
            {
                double angle = Math.PI * ((long)k * k % (2L * n)) / n;
                wr[k] = Math.Cos(angle);
                wi[k] = -Math.Sin(angle);
                ar[k] = re[k] * wr[k] - im[k] * wi[k];
                ai[k] = re[k] * wi[k] + im[k] * wr[k];
                br[k] = br[(m - k) % m] = wr[k];
                bi[k] = bi[(m - k) % m] = -wi[k];
            }
            Dsp.Fft(ref ar, ref ai, false);
            Dsp.Fft(ref br, ref bi, false);
            for (int k = 0; k < m; k++)
            {
                double r = ar[k] * br[k] - ai[k] * bi[k];
                ai[k] = ar[k] * bi[k] + ai[k] * br[k];
                ar[k] = r;
            }
            Dsp.Ifft(ref ar, ref ai, false);
            for (int k = 0; k < n; k++)
            {
                re[k] = ar[k] * wr[k] - ai[k] * wi[k];
                im[k] = ar[k] * wi[k] + ai[k] * wr[k];
            }
        }
    }
}
