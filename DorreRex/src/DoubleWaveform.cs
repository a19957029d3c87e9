using System;

namespace DorreRex
{
    /// <summary>
    /// Waveform of double samples with X axis start, spacing and name
    /// </summary>
    public class DoubleWaveform
    {
        /// <summary>
        /// Public field. The constructors store the caller's array without copying, so later writes
        /// through either reference are shared.
        /// </summary>
        public double[] Ydata;

        /// <summary>
        /// Waveform X Start Point
        /// </summary>
        public double XStart { get; set; }

        /// <summary>
        /// Waveform X Spacing
        /// </summary>
        public double DeltaX { get; set; }

        /// <summary>
        /// Waveform Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Creates an empty waveform
        /// </summary>
        public DoubleWaveform()
        {
            // Leaves Name null and XStart and DeltaX at 0. The other constructors default DeltaX
            // to 1 and Name to an empty string.
            Ydata = new double[0];
        }

        public DoubleWaveform(double[] yData)
        {
            Ydata = yData;
            XStart = 0.0;
            DeltaX = 1.0;
            Name = "";
        }

        public DoubleWaveform(double[] yData, string name)
        {
            Ydata = yData;
            Name = name;
            XStart = 0.0;
            DeltaX = 1.0;
        }

        public DoubleWaveform(double[] yData, string name, double xStart, double deltaX)
        {
            Ydata = yData;
            Name = name;
            XStart = xStart;
            DeltaX = deltaX;
        }

        /// <summary>
        /// Returns a new waveform with the same name and axis, leaving the operand untouched.
        /// Multiply(double) instead scales in place.
        /// </summary>
        public static DoubleWaveform operator *(DoubleWaveform waveform, double mult)
        {
            DoubleWaveform outWfm = new DoubleWaveform( new double[waveform.Ydata.Length], waveform.Name, waveform.XStart, waveform.DeltaX);

            //must multiple only the Ydata array
            for (int i = 0; i < waveform.Ydata.Length; i++)
            {
                outWfm.Ydata[i] = waveform.Ydata[i] * mult;
            }

            return outWfm;
        }

        public static DoubleWaveform operator *(DoubleWaveform waveform1, double[] waveform2)
        {

            if (waveform1.Ydata.Length != waveform2.Length)
            {
                throw new ArgumentException("Arrays are not the same length");
            }

            DoubleWaveform outWfm = new DoubleWaveform(new double[waveform1.Ydata.Length], waveform1.Name, waveform1.XStart, waveform1.DeltaX);

            //must multiple only the Ydata array
            for (int i = 0; i < waveform1.Ydata.Length; i++)
            {
                outWfm.Ydata[i] = waveform1.Ydata[i] * waveform2[i];
            }

            return outWfm;
        }

        /// <summary>
        /// Multiples each sample in ydata by a factor
        /// </summary>
        /// <param name="m">Factor</param>
        /// <returns>this waveform</returns>
        public DoubleWaveform Multiply(double m)
        {
            // Scales in place and returns this, so the caller gets back the same object, not a
            // copy.
            for (int i = 0; i < Ydata.Length; i++)
            {
                Ydata[i] = Ydata[i] * m;
            }

            return this;
        }

        public void Multiply(double[] m)
        {
            // Checked before any write, so a mismatch leaves Ydata unchanged.
            if (Ydata.Length != m.Length)
            {
                throw new ArgumentException("Array lengths do not match");
            }

            for (int i = 0; i < Ydata.Length; i++)
            {
                Ydata[i] = Ydata[i] * m[i];
            }

            return;
        }

    }
}
