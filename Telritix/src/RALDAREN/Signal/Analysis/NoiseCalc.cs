namespace RALDAREN.Signal.Analysis
{
	/// <summary>
	/// Collection of noise calculation information.  Noise power is relative
	/// to full scale.
	/// </summary>
	public struct NoiseCalc
	{
		/// <summary>
		/// The number of bins which composed the noise floor.  
		/// </summary>
		public int NumNoiseBins;

		/// <summary>
		/// The total amount of power in the noise floor.  
		/// </summary>
		public double NoisePower;
		
		/// <summary>
		/// The average amount of noise in each bin of the noise floor.  
		/// This will always be less than the noise floor used to calculate the SNR.
		/// </summary>
		public double AvgBinNoise;
	}
}
