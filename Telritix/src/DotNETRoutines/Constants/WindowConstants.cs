namespace DotNETRoutines.Constants
{
    /// <summary>
    /// Window shapes that Signal.GetWindowArray builds.
    /// </summary>
    public enum WindowConstants
    {
        HammingWindow,
        Hanning,
        BlackmanHarris,
        /// <summary>Triangle: one ramp up to 1 in the middle, one ramp down.</summary>
        SingleUpDown
    }
}
