using System;

namespace RALDAREN.Signal
{
	/// <summary>
	/// Represents a signal, including the header and data.
	/// </summary>
	public interface ISignalData
	{	
		/// <summary>
		/// Signal header information.
		/// </summary>
		SignalHeader Header
		{
			get;
		}

		/// <summary>
		/// Specifies whether the signal is real or complex.
		/// </summary>
		SignalFormat Format
		{
			get;
		}

		/// <summary>
		/// The frequency that the signal is sampled at.
		/// </summary>
		double SampleFrequency
		{
			get;
		}

		/// <summary>
		/// Signal data.
		/// </summary>
		Array Data 
		{ 
			get; 
		}
	}
}
