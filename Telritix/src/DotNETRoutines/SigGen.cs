namespace DotNETRoutines
{
    /// <summary>
    /// Signal generator settings.
    /// </summary>
    public static class SigGen
    {
        /// <summary>
        /// One tone: frequency in Hz, amplitude in dB relative to full scale, phase.
        /// </summary>
        public struct GeneratorParameters
        {
            public double freq;
            public double fund_db;
            public double phase;

            public GeneratorParameters(double freq, double amp, double phase)
            {
                this.freq = freq;
                this.fund_db = amp;
                this.phase = phase;
            }
        }
    }
}
