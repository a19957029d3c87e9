using System;
using DotNETRoutines;
using DotNETRoutines.Constants;

namespace RaldarenMathLibrary
{
    /// <summary>
    /// Spectrum and tone analysis of captured I/Q data.
    /// </summary>
    public static class RaldarenMath
    {
        /// <summary>
        /// Tones found in a capture's spectrum.
        /// </summary>
        public class FftAnalysis
        {
            /// <summary>Largest bin outside the DC lobe, signed, in MHz.</summary>
            public double FundamentalFrequencyMHz { get; set; }
            public double FundamentalPowerdBFS { get; set; }
            /// <summary>Power at the mirror frequency -f of the fundamental.</summary>
            public double ImagePowerdBFS { get; set; }
            /// <summary>Image power relative to the fundamental (dBc, as the statistics show it).</summary>
            public double ImagePowerdBm { get; set; }
            public double DcOffsetdBFS { get; set; }
        }

        /// <summary>
        /// FFT of interleaved I/Q codes (I0, Q0, I1, Q1, ...) with np-bit samples (full scale
        /// 2^(np-1); np 0, not yet known, counts as 16). Returns the N = iqData.Length / 2 bin
        /// magnitudes in dBFS, DC centred: index i is (i - N/2) * samplingFreqMHz / N MHz, and a
        /// full-scale complex tone on a bin reads 0 dBFS. With applyWindow a Blackman-Harris
        /// window is applied, and tone powers are summed over the window's main lobe (±3 bins).
        /// </summary>
        public static double[] ComplexfftAndScale(int[] iqData, double samplingFreqMHz, int np, bool applyWindow, out FftAnalysis analysis)
        {
            int n = iqData.Length / 2;
            int centre = n / 2;
            int lobe = applyWindow ? 3 : 0;
            double fullScale = Math.Pow(2, (np > 0 ? np : 16) - 1);
            double[] window = applyWindow ? Signal.GetWindowArray(n, WindowConstants.BlackmanHarris) : null;
            double sum = 0, sumSquares = 0;
            double[] data = new double[2 * n];
            for (int k = 0; k < n; k++)
            {
                double w = applyWindow ? window[k] : 1.0;
                sum += w;
                sumSquares += w * w;
                data[2 * k] = iqData[2 * k] * w;
                data[2 * k + 1] = iqData[2 * k + 1] * w;
            }
            double[] spectrum = Signal.ComplexFFT(data);

            double[] magnitudedBFS = new double[n];
            for (int i = 0; i < n; i++)
            {
                magnitudedBFS[i] = 10 * Math.Log10(Math.Max(BinPower(spectrum, n, i - centre) / (sum * sum * fullScale * fullScale), 1e-20));
            }

            // The fundamental is the largest bin outside the DC lobe; its image sits at -f.
            int fundamental = -1;
            for (int i = 0; i < n; i++)
            {
                if (Math.Abs(i - centre) > lobe && (fundamental < 0 || magnitudedBFS[i] > magnitudedBFS[fundamental]))
                {
                    fundamental = i;
                }
            }
            int offset = fundamental < 0 ? 0 : fundamental - centre;
            double lobeNorm = n * sumSquares * fullScale * fullScale;
            analysis = new FftAnalysis();
            analysis.FundamentalFrequencyMHz = offset * samplingFreqMHz / n;
            analysis.FundamentalPowerdBFS = LobedB(spectrum, n, offset, lobe, lobeNorm);
            analysis.ImagePowerdBFS = LobedB(spectrum, n, -offset, lobe, lobeNorm);
            analysis.ImagePowerdBm = analysis.ImagePowerdBFS - analysis.FundamentalPowerdBFS;
            analysis.DcOffsetdBFS = LobedB(spectrum, n, 0, lobe, lobeNorm);
            return magnitudedBFS;
        }

        // |X|^2 of the bin at signed offset from DC (wraps around the N bins).
        private static double BinPower(double[] spectrum, int n, int offset)
        {
            int b = ((offset % n) + n) % n;
            return spectrum[2 * b] * spectrum[2 * b] + spectrum[2 * b + 1] * spectrum[2 * b + 1];
        }

        // Tone power in dBFS from the bins offset ± lobe (Parseval: a tone of amplitude A gives
        // sum |X|^2 = N * A^2 * sum w^2 over its lobe).
        private static double LobedB(double[] spectrum, int n, int offset, int lobe, double norm)
        {
            double power = 0;
            for (int k = offset - lobe; k <= offset + lobe; k++)
            {
                power += BinPower(spectrum, n, k);
            }
            return 10 * Math.Log10(Math.Max(power / norm, 1e-20));
        }
    }
}
