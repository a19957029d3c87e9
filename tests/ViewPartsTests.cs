/*
 * Checks the FFT spectrum routine and the window generator. A synthetic I/Q capture goes through
 * ComplexfftAndScale, and both the returned dBFS array and the FftAnalysis fields are compared
 * with levels worked out from the capture's amplitudes. Window arrays are checked at fixed points,
 * then for symmetry and peak for every WindowConstants value.
 */
using System;
using System.Linq;
using DotNETRoutines;
using DotNETRoutines.Constants;
using RaldarenMathLibrary;
using Xunit;

namespace Telritix.Tests
{
    public class ViewPartsTests
    {
        // 16-bit I/Q: a -6 dBFS tone at `bin`, its image at -bin 20 dB lower, a -40 dBFS DC offset.
        private static int[] Capture(int n, int bin)
        {
            int[] iq = new int[2 * n];
            for (int k = 0; k < n; k++)
            {
                double a = 2 * Math.PI * bin * k / n;
                iq[2 * k] = (int)Math.Round(16384 * Math.Cos(a) + 1638.4 * Math.Cos(a) + 327.68);
                iq[2 * k + 1] = (int)Math.Round(16384 * Math.Sin(a) - 1638.4 * Math.Sin(a));
            }
            return iq;
        }

        [Theory]
        [InlineData(256, 20, true)]
        [InlineData(300, -37, true)]
        [InlineData(256, -9, false)]
        public void FftAnalysisFindsToneImageAndDc(int n, int bin, bool window)
        {
            // fs = n MHz, so bin k is k MHz.
            double[] dBFS = RaldarenMath.ComplexfftAndScale(Capture(n, bin), n, 16, window, out RaldarenMath.FftAnalysis result);

            Assert.Equal(n, dBFS.Length);
            // The peak index is n/2+bin, so DC sits at n/2, e.g. 128+20=148 or 128-9=119.
            Assert.Equal(n / 2 + bin, Array.IndexOf(dBFS, dBFS.Max()));
            Assert.Equal(bin, result.FundamentalFrequencyMHz, 6);
            Assert.Equal(-6.02, result.FundamentalPowerdBFS, 1);
            Assert.Equal(-26.02, result.ImagePowerdBFS, 1);
            Assert.Equal(-20.0, result.ImagePowerdBm, 1);
            Assert.Equal(-40.0, result.DcOffsetdBFS, 1);
        }

        [Fact]
        public void WindowArraysHaveTheirShape()
        {
            double[] hanning = Signal.GetWindowArray(9, WindowConstants.Hanning);
            Assert.Equal(new[] { 0.0, 1.0, 0.0 }, new[] { hanning[0], hanning[4], hanning[8] }, new Close());
            // Hamming's endpoint is 0.54-0.46=0.08.
            Assert.Equal(0.08, Signal.GetWindowArray(9, WindowConstants.HammingWindow)[0], 9);
            Assert.Equal(0.5, Signal.GetWindowArray(9, WindowConstants.SingleUpDown)[2], 9);
            foreach (WindowConstants type in Enum.GetValues(typeof(WindowConstants)))
            {
                double[] w = Signal.GetWindowArray(64, type);
                Assert.Equal(w, Enumerable.Reverse(w), new Close());
                Assert.True(w.Max() <= 1.0 + 1e-12 && w[0] < w[31], type.ToString());
            }
        }

        private class Close : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            /// <summary>
            /// A constant hash keeps values that are equal within tolerance from hashing
            /// differently.
            /// </summary>
            public int GetHashCode(double a) => 0;
        }
    }
}
